/*
 * Records the bed-fall details attached to a nursing adverse event card: the bed unit and
 * restraint use, fall scores, accompaniment and injury level. All members are plain
 * auto-properties with no logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 离床坠床事件（护理不良事件报告卡的坠床子表单），表 FALL_BED_EVENT；护理卡片的 NURSE_EVENT_CHILD_CARD_NO 为其卡号
    /// </summary>
    public class FALL_BED_EVENT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREAT_DATE { get; set; }

        //床单位及约束
        public string SICKBED_BRAKE { get; set; }
        public string BED_PROFILE_USE { get; set; }
        public string CALL_DEVICE_POSITION { get; set; }
        public string COMMON_OBJECT_POSITIONN { get; set; }
        public string CONSTRAINTS_USE { get; set; }
        public string CONSTRAINTS_USE_OBJECT { get; set; }
        public string OTHER_CONSTRAINTS_USE { get; set; }
        public string AUXILIARY_NEANS { get; set; }
        public string AUXILIARY_NEANS_OBJECT { get; set; }

        //坠床评分、陪护及伤害程度
        public string FALL_SCORE { get; set; }
        public string FALL_SCORE_TOTAL { get; set; }
        public string FALL_SCORE_HAD { get; set; }
        public string FALL_SCORE_HAD_TOTAL { get; set; }
        public string ACCOMPANY { get; set; }
        public string INJURY_LEVEL { get; set; }
    }
}
