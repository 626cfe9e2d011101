/*
 * Records the fall details of a nursing adverse event card: environmental factors, fall scores and
 * injury, and patient factors. It is a data holder with no behaviour. Its numeric key is CARD_ID
 * rather than the AUTO_ID used by FALL_BED_EVENT, and its score fields have no underscores, unlike
 * those in FALL_BED_EVENT.
 */
using System;

namespace Model
{
    /// <summary>
    /// 跌倒事件（护理不良事件报告卡的跌倒子表单），表 FALL_EVENT；护理卡片的 NURSE_EVENT_CHILD_CARD_NO 为其卡号
    /// </summary>
    public class FALL_EVENT
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREAT_DATE { get; set; }

        //环境因素
        public string GROUND_SITUATION { get; set; }
        public string OTHER_GROUND_SITUATION { get; set; }
        public string LIGHT_BRIGHT_NESS { get; set; }
        public string CALLING_DEVICE_POSITION { get; set; }
        public string CLOTHES { get; set; }
        public string AUXILIARY_NEANS { get; set; }
        public string AUXILIARY_NEANS_OBJECT { get; set; }

        //跌倒评分、陪护及伤害程度
        public string FALLCOST { get; set; }
        public string FALLCOSTTOTAL { get; set; }
        public string ACCOMPANY { get; set; }
        public string INJURYLEVEL { get; set; }
        public string FALLCOSTHAD { get; set; }
        public string FALLCOSTHADTOTAL { get; set; }

        //患者因素
        public string DRUG_FACTORS { get; set; }
        public string OTHER_DRUG_FACTORS { get; set; }
        public string TREATMENT { get; set; }
        public string ANESTHETIC_REACTION { get; set; }
        public string PASTHISTORY { get; set; }
        public string CONSCIOUSNESS_STATE { get; set; }
        public string SENSORY_ORGANS { get; set; }
        public string PHYSICAL_CONDITION { get; set; }
        public string OTHER { get; set; }
    }
}
