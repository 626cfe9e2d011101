/*
 * Holds one category detail card for a nursing event as strings plus a nullable id.
 * REPORT_CARD_TYPE sits beside one type field for each category, and nothing here clears the
 * fields of other categories.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 护理不良事件的分类明细卡（压力性损伤、沟通、输血反应、手术并发症、意外、标本等），表 NURSE_EVENT_ARR；
    /// 护理不良事件卡片以 NURSE_EVENT_CHILD_CARD_NO 指向本卡
    /// </summary>
    public class NURSE_EVENT_ARR
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string REPORT_CARD_TYPE { get; set; }
        /// <summary>
        /// The pressure injury fields run from this count to PUSH_SORE; they are independent
        /// strings with no validation.
        /// </summary>
        public string PRESSURE_INJURY_NUM { get; set; }
        public string GROUP_TYPE { get; set; }
        public string PRESSURE_SOURCE { get; set; }
        public string PRESSURE_PLACE { get; set; }
        public string PLACE_DESCRIPTION { get; set; }
        public string STRESS_RANK { get; set; }
        public string INJURY_AREA { get; set; }
        public string INJURY_TYPE { get; set; }
        public string SEEPAGE_VOLUME { get; set; }
        public string PUSH_SORE { get; set; }
        public string COMMUNICATE_TYPE { get; set; }
        /// <summary>
        /// Transfusion, operation, accident, other and specimen types are each a separate string,
        /// so any number of them may be set at once.
        /// </summary>
        public string TRANSFUSION_TYPE { get; set; }
        public string OPERATION_TYPE { get; set; }
        public string ACCIDENT_TYPE { get; set; }
        public string OTHER_CLASSES_TYPE { get; set; }
        public string SPECIMEN_TYPE { get; set; }
    }
}
