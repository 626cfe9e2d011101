/*
 * Holds one occupational-exposure card as plain settable properties with no behavior; the nullable
 * decimal and date let an unfilled column stay null rather than 0 or DateTime.MinValue. Being in
 * Maticsoft.Model, it is not reachable by bare name from namespace Model.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>
    /// 职业暴露（职业接触史）报告卡，表 PROFESSION_REVEAL_REPORT；护理不良事件卡片以 NURSE_EVENT_CHILD_CARD_NO 指向本卡
    /// </summary>
    public class PROFESSION_REVEAL_REPORT
    {
        /// <summary>
        /// CARD_ID is decimal? here, while DRUG_BAD_ACTION keeps CARD_ID as a string, so values
        /// moved between them need converting.
        /// </summary>
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREAT_DATE { get; set; }
        public string REVEAL_NAME { get; set; }
        public string GROUND_SITUATION { get; set; }
        public string OTHER_GROUND_SITUATION { get; set; }
        public string INJURE_IF_CONCERN { get; set; }
        public string SPREAD_DISEASE { get; set; }
        public string ELSE_SPREAD_DISEASE { get; set; }
        public string WORK_AGE { get; set; }
        public decimal? REPORT_TITLE_PARENT_ID { get; set; }
        public string REPORT_TITLE_CHILD { get; set; }
        public string REPORT_TITLE_OTHER { get; set; }
    }
}
