/*
 * Holds one follow-up test row for an exposure card. The test date is nullable, and every serology
 * result and the preventive drug are strings.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 职业暴露接触情况跟踪记录：暴露后第 CONTACT_DAYS 天的检查结果，按 CARD_NO 属于一张职业暴露卡片
    /// </summary>
    public class OCCUPATIONAL_TRACKING_RECORD
    {
        /// <summary>
        /// Rows join their card only by this string; nothing here stops two rows with the same card
        /// and day count.
        /// </summary>
        public string CARD_NO { get; set; }
        /// <summary>
        /// 暴露后天数
        /// </summary>
        public string CONTACT_DAYS { get; set; }
        public string EXPOSURE_TYPE { get; set; }
        public string SHOW_LABELS { get; set; }
        /// <summary>
        /// Nullable, so a row can exist before its test date is set.
        /// </summary>
        public DateTime? INSPECT_DATE { get; set; }
        //乙肝五项、丙肝、艾滋病、梅毒
        public string HBV_ANTIGEN { get; set; }
        public string HBV_ANTIBODY { get; set; }
        public string HBV_E_ANTIGEN { get; set; }
        public string HBV_E_ANTIBODY { get; set; }
        public string HBV_CORE_ANTIBODY { get; set; }
        public string HCV_ANTIBODY { get; set; }
        public string HIV_ANTIBODY { get; set; }
        public string SYPHILIS_ANTIBODY { get; set; }
        /// <summary>
        /// 预防用药
        /// </summary>
        public string DRUG_TYPE { get; set; }
    }
}
