/*
 * Holds one pressure-injury report card as plain settable properties, with no logic or validation
 * of its own. The scores, grades and most answers are strings, and every date is nullable, so a
 * value that was never filled in stays null rather than taking a default.
 */
using System;

namespace Model
{
    /// <summary>
    /// 压力性损伤（压疮）报告卡：卡号为类型 PRESSURE_INJURY+日期+序号，AUTO_ID 为其序号；至多三处压疮
    /// </summary>
    public class PRESSURE_INJURY
    {
        /// <summary>
        /// AUTO_ID is a nullable decimal, so an unset value is null and stays distinct from zero.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NAME { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public DateTime? PAT_IN_TIME { get; set; }
        /// <summary>
        /// ADL_SCORE, RISK_SCORE and PRESSURE_SCORE are stored as text, so any code that compares
        /// or adds them must parse them first and must expect empty or null text.
        /// </summary>
        public string ADL_SCORE { get; set; }
        public string SELF_ABILITY { get; set; }
        public string ACCOMPANY { get; set; }
        public string RISK_SCORE { get; set; }
        public string OT_RISK_SCORE { get; set; }
        public string PRESSURE_SCORE { get; set; }
        public string NURSE_RANK { get; set; }
        /// <summary>
        /// Each of the up to three injury sites uses the same six fields with the suffix 1, 2 or 3:
        /// found date, report time, place, free-text other place, class and area. A site that is
        /// not used keeps all six of its fields null.
        /// </summary>
        public DateTime? FOUND_DATE1 { get; set; }
        public DateTime? REPORT_TIME1 { get; set; }
        public string PRESSURE_PLACE1 { get; set; }
        public string OTHER_PLACE1 { get; set; }
        public string PRESSURE_CLASS1 { get; set; }
        public string PRESSURE_AREA1 { get; set; }
        public DateTime? FOUND_DATE2 { get; set; }
        public DateTime? REPORT_TIME2 { get; set; }
        public string PRESSURE_PLACE2 { get; set; }
        public string OTHER_PLACE2 { get; set; }
        public string PRESSURE_CLASS2 { get; set; }
        public string PRESSURE_AREA2 { get; set; }
        public DateTime? FOUND_DATE3 { get; set; }
        public DateTime? REPORT_TIME3 { get; set; }
        public string PRESSURE_PLACE3 { get; set; }
        public string OTHER_PLACE3 { get; set; }
        public string PRESSURE_CLASS3 { get; set; }
        public string PRESSURE_AREA3 { get; set; }
        /// <summary>
        /// PRESSURE_REASON has four free-text companions, OT_REASON1 to OT_REASON4. These four are
        /// not tied to the three site suffixes.
        /// </summary>
        public string PRESSURE_REASON { get; set; }
        public string OT_REASON1 { get; set; }
        public string OT_REASON2 { get; set; }
        public string OT_REASON3 { get; set; }
        public string OT_REASON4 { get; set; }
        public string NURSE_MEASURE { get; set; }
        public string OT_NURSE_MEASURE { get; set; }
        public string INFLUENCE { get; set; }
        public string HURT { get; set; }
        public string OT_INFLUENCE { get; set; }
        public string BAD_PERSONS { get; set; }
        public string OT_BAD_PERSONS { get; set; }
        public string ANALYSIS { get; set; }
        public string IMPROVE_MEASURES { get; set; }
        public string EVENT_APPRAISE { get; set; }
        /// <summary>
        /// The REPORT_DEPT_* fields and the PAT_DEPT_* fields are kept separately, so the reporting
        /// department and the patient's department can differ on one card.
        /// </summary>
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_USER_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string PRESSURE_RANK { get; set; }
    }
}
