/*
 * Carries one pressure-injury report card as a flat object: the patient and reporter header, the
 * injury itself in fixed numbered slots, the PAT_WHERE, TO_ and CUT_ groups, and signatures.
 * Repeated data is spread over numbered properties instead of lists, so each group has a fixed
 * capacity, and code that walks a group must use that group's own count. All members are
 * auto-properties with no validation or derived values; value types are nullable, so unset numbers
 * and dates stay null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 院外带入压力性损伤（压疮）报告卡：卡号为类型 OutHosPressureReport+日期+序号，AUTO_ID 为其序号；CANCEL_DATA 作废标志（"0"有效）
    /// </summary>
    public class OUT_HOS_PRESSURE_REPORT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string HOSPITAL_ID { get; set; }
        public decimal? REPORT_CARD_STATE { get; set; }
        /// <summary>
        /// PAT_IN_HOS_CODE is a string, while PAT_IN_HOS_ID and IN_PAT_ID at the end are nullable
        /// decimals; PAT_IN_HOS_ID is a string on MEDICAL_ADVERSE_EVENT, so copying it between
        /// cards needs conversion.
        /// </summary>
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string CANCEL_DATA { get; set; }
        public DateTime? LAST_UPDATE_DATE { get; set; }
        public string LAST_UPDATE_BY { get; set; }
        public string REPORTER { get; set; }
        /// <summary>
        /// ISQUALIFIED is an int?, the only int property among these models; the other coded values
        /// on the cards are decimal?.
        /// </summary>
        public int? ISQUALIFIED { get; set; }
        public string INOROUT_PAT { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        /// <summary>
        /// BRADON_SORE is spelled as written and stored as a string.
        /// </summary>
        public string BRADON_SORE { get; set; }
        public string PRESSURE_RANK { get; set; }
        public string PAT_STATUS { get; set; }
        public string PAT_STATUS_OT { get; set; }
        public string PRESSURE_SOURCE { get; set; }
        public string OUT_HOS_SOURCE { get; set; }
        public string OUT_HOS_SOURCE_OT { get; set; }
        public string IN_HOS_SOURCE { get; set; }
        public string IN_HOS_SOURCE_ADDR { get; set; }
        public DateTime? HAPPEN_TIME { get; set; }
        /// <summary>
        /// There are four PRESSURE_PLACE slots but five each of PRESSURE_CLASS, PRESSURE_WOUND,
        /// OT_PRESSURE_WOUND and area rows, so a loop over them cannot assume one count for every
        /// group.
        /// </summary>
        public string PRESSURE_PLACE1 { get; set; }
        public string PRESSURE_PLACE2 { get; set; }
        public string PRESSURE_PLACE3 { get; set; }
        public string PRESSURE_PLACE4 { get; set; }
        public string PRESSURE_CLASS1 { get; set; }
        public string PRESSURE_CLASS2 { get; set; }
        public string PRESSURE_CLASS3 { get; set; }
        public string PRESSURE_CLASS4 { get; set; }
        public string PRESSURE_CLASS5 { get; set; }
        public string PRESSURE_WOUND1 { get; set; }
        public string PRESSURE_WOUND2 { get; set; }
        public string PRESSURE_WOUND3 { get; set; }
        public string PRESSURE_WOUND4 { get; set; }
        public string PRESSURE_WOUND5 { get; set; }
        /// <summary>
        /// The area fields form a grid named by two indices, the first 1 to 5 and the second 1 to
        /// 3; index pair 2 and 3, for example, is PRESSURE_AREA2_3, and all fifteen are strings.
        /// </summary>
        public string PRESSURE_AREA1_1 { get; set; }
        public string PRESSURE_AREA1_2 { get; set; }
        public string PRESSURE_AREA1_3 { get; set; }
        public string PRESSURE_AREA2_1 { get; set; }
        public string PRESSURE_AREA2_2 { get; set; }
        public string PRESSURE_AREA2_3 { get; set; }
        public string PRESSURE_AREA3_1 { get; set; }
        public string PRESSURE_AREA3_2 { get; set; }
        public string PRESSURE_AREA3_3 { get; set; }
        public string PRESSURE_AREA4_1 { get; set; }
        public string PRESSURE_AREA4_2 { get; set; }
        public string PRESSURE_AREA4_3 { get; set; }
        public string PRESSURE_AREA5_1 { get; set; }
        public string PRESSURE_AREA5_2 { get; set; }
        public string PRESSURE_AREA5_3 { get; set; }
        public string PRESSURE_STATUS_OT { get; set; }
        public string FAMILY_NAME { get; set; }
        public string RELATIONSHIP { get; set; }
        public DateTime? PAT_DATE { get; set; }
        public DateTime? DIRECTOR_DATE { get; set; }
        public string TRACE_RECORD { get; set; }
        public string NURSE_MEASURE { get; set; }
        public string NURSE_SIGNATURE { get; set; }
        public string HEAD_NURSE_SIGNATURE { get; set; }
        /// <summary>
        /// TO_DEPT1 to TO_DEPT5, TO_OUT_HOS and TO_DEATH make seven string slots, and seven
        /// PAT_WHERE_TIME values follow below; the class itself does not pair them.
        /// </summary>
        public string PAT_WHERE { get; set; }
        public string TO_DEPT1 { get; set; }
        public string TO_DEPT2 { get; set; }
        public string TO_DEPT3 { get; set; }
        public string TO_DEPT4 { get; set; }
        public string TO_DEPT5 { get; set; }
        public string TO_OUT_HOS { get; set; }
        public string TO_DEATH { get; set; }
        /// <summary>
        /// CUT_LAPSE is a single string next to four CUT_PART slots, matched in number by CUT_TIME1
        /// to CUT_TIME4 below; nothing links a part to its time.
        /// </summary>
        public string CUT_LAPSE { get; set; }
        public string CUT_PART1 { get; set; }
        public string CUT_PART2 { get; set; }
        public string CUT_PART3 { get; set; }
        public string CUT_PART4 { get; set; }
        public DateTime? PAT_WHERE_TIME1 { get; set; }
        public DateTime? PAT_WHERE_TIME2 { get; set; }
        public DateTime? PAT_WHERE_TIME3 { get; set; }
        public DateTime? PAT_WHERE_TIME4 { get; set; }
        public DateTime? PAT_WHERE_TIME5 { get; set; }
        public DateTime? PAT_WHERE_TIME6 { get; set; }
        public DateTime? PAT_WHERE_TIME7 { get; set; }
        public DateTime? CUT_TIME1 { get; set; }
        public DateTime? CUT_TIME2 { get; set; }
        public DateTime? CUT_TIME3 { get; set; }
        public DateTime? CUT_TIME4 { get; set; }
        public string CHARGE_PERSON_NAME { get; set; }
        public string DIRECTOR_NAME { get; set; }
        /// <summary>
        /// CHANGE_DEPT_NAME and CHANGE_DEPT are two separate strings, like the REPORT_DEPT_NAME and
        /// REPORT_DEPT_ID pair, and nothing keeps them consistent.
        /// </summary>
        public string CHANGE_DEPT_NAME { get; set; }
        public string CHANGE_DEPT { get; set; }
        /// <summary>
        /// OT_PRESSURE_WOUND1 to 5 sit beside PRESSURE_WOUND1 to 5 as separate text columns with
        /// the same slot numbers.
        /// </summary>
        public string OT_PRESSURE_WOUND1 { get; set; }
        public string OT_PRESSURE_WOUND2 { get; set; }
        public string OT_PRESSURE_WOUND3 { get; set; }
        public string OT_PRESSURE_WOUND4 { get; set; }
        public string OT_PRESSURE_WOUND5 { get; set; }
        public decimal? IN_PAT_ID { get; set; }
        public decimal? PAT_IN_HOS_ID { get; set; }
    }
}
