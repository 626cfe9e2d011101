/*
 * Holds one record for a high-risk patient with a pressure injury: the patient and reporter,
 * BRADON_SORE and PRESSURE_RANK, the qualifying conditions, review, nursing measures, and the
 * patient's moves between departments with their times. It is a flat data holder with no logic.
 * Numbered slots such as ESSENTIAL_CONDITION0 to 7 and TO_DEPT1 to 5 are fixed in count, so a
 * record can hold no more entries than that without a new property.
 */
using System;

namespace Model
{
    /// <summary>
    /// 高危压力性损伤记录（高风险患者发生压力性损伤）：卡号为类型 高危压力性损伤记录+日期+序号，AUTO_ID 为其序号；CANCEL_DATA 作废标志（"0"有效）
    /// </summary>
    public class HIGH_RISK_PRESSURE_SORES
    {
        /// <summary>
        /// AUTO_ID and REPORT_CARD_STATE are nullable decimals, so either can be null until
        /// assigned; CARD_NO is the text key.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string HOSPITAL_ID { get; set; }
        public decimal? REPORT_CARD_STATE { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        /// <summary>
        /// Because CANCEL_DATA is a string, null and an empty string are different from each other
        /// and from the valid marker, so any filter on it must decide how to treat both.
        /// </summary>
        public string CANCEL_DATA { get; set; }
        public DateTime? LAST_UPDATE_DATE { get; set; }
        public string LAST_UPDATE_BY { get; set; }
        public string REPORTER { get; set; }
        /// <summary>
        /// ISQUALIFIED is the only int? in the class, so it can be null or any whole number, with
        /// no range enforced.
        /// </summary>
        public int? ISQUALIFIED { get; set; }
        public string INOROUT_PAT { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string BRADON_SORE { get; set; }
        public string PRESSURE_RANK { get; set; }
        /// <summary>
        /// There are eight essential-condition slots numbered from 0, plus a free-text _OT slot;
        /// the additional conditions run from 1 to 5, with their own _OT slot.
        /// </summary>
        public string ESSENTIAL_CONDITION0 { get; set; }
        public string ESSENTIAL_CONDITION1 { get; set; }
        public string ESSENTIAL_CONDITION2 { get; set; }
        public string ESSENTIAL_CONDITION3 { get; set; }
        public string ESSENTIAL_CONDITION4 { get; set; }
        public string ESSENTIAL_CONDITION5 { get; set; }
        public string ESSENTIAL_CONDITION6 { get; set; }
        public string ESSENTIAL_CONDITION7 { get; set; }
        public string ESSENTIAL_CONDITION_OT { get; set; }
        public string ADD_CONDITION1 { get; set; }
        public string ADD_CONDITION2 { get; set; }
        public string ADD_CONDITION3 { get; set; }
        public string ADD_CONDITION4 { get; set; }
        public string ADD_CONDITION5 { get; set; }
        public string ADD_CONDITION_OT { get; set; }
        /// <summary>
        /// IS_ACCORD and ACCORD_NUM are separate strings, so the stored count is not checked
        /// against the conditions set above.
        /// </summary>
        public string IS_ACCORD { get; set; }
        public string ACCORD_NUM { get; set; }
        public string EXAMINE_NAME { get; set; }
        public DateTime? EXAMINE_TIME { get; set; }
        public string HAVE_PRESSURE { get; set; }
        public string NURSE_MEASURE { get; set; }
        public string NURSE_SIGNATURE { get; set; }
        public string HEAD_NURSE_SIGNATURE { get; set; }
        /// <summary>
        /// There are seven destination slots (TO_DEPT1 to 5, TO_OUT_HOS, TO_DEATH) and seven
        /// PAT_WHERE_TIME slots, but nothing here ties a given time to a given destination.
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
        /// CUT_PART1 to 4 match CUT_TIME1 to 4 in count, but nothing here links each part to its
        /// time.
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
        public string PRESSURE_ULCER_CONTENT { get; set; }
        /// <summary>
        /// IN_PAT_ID and PAT_IN_HOS_ID are nullable decimals, while PAT_IN_HOS_CODE is text.
        /// HIGH_RISK_PRESSURE_ULCERS stores PAT_IN_HOS_ID as a string, so moving values between the
        /// two needs a conversion.
        /// </summary>
        public decimal? IN_PAT_ID { get; set; }
        public decimal? PAT_IN_HOS_ID { get; set; }
        public string REMARK_IS_ACCORD { get; set; }
        public string REMARK_ISACCORD_OT { get; set; }
    }
}
