/*
 * Carries one administrative, security or other adverse-event card as plain get/set properties
 * with no behavior, grouped as event course, patient, reporter and discussion. Numeric and date
 * columns use nullable types, so a blank column reads as null. A lifted test such as CARD_TYPE ==
 * 2 is then simply false, while reading .Value throws InvalidOperationException. EVENT_PERSONS
 * starts as null and stays so until something assigns it, so callers must check it before
 * iterating.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 行政后勤（AL）、治安（PS）、其他（OE）不良事件报告卡，表 ADMIN_ADVERSE_EVENT；卡片状态为 CARD_TYPE
    /// </summary>
    public class ADMIN_ADVERSE_EVENT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string CARD_NAME { get; set; }
        /// <summary>
        /// Card state is nullable, so branching code needs a separate null case: with null,
        /// CARD_TYPE == 1 is false but CARD_TYPE != 1 is true, so a card without state passes every
        /// inequality test.
        /// </summary>
        public decimal? CARD_TYPE { get; set; }
        /// <summary>
        /// 不良事件类型：3行政后勤、4治安、5其他
        /// </summary>
        public decimal? ADVERSE_EVENT_TYPE { get; set; }
        public string HOSPITAL_ID { get; set; }
        public string CONVERT_CARD_FROM { get; set; }

        //事件经过
        public DateTime? HAPPEN_DATE { get; set; }
        public string DATE_TYPE { get; set; }
        public string BAN_CI { get; set; }
        public string EVENT_TOOK_PLACE { get; set; }
        public string EVENT_TOOK_PLACE_CHILD { get; set; }
        public string OTHER_EVENT_TOOK_PLACE { get; set; }
        public string AFTER_EVENT { get; set; }
        /// <summary>
        /// The grade is spread over three independent nullable decimals, so a card can hold a level
        /// with null child values; nothing here keeps the three consistent.
        /// </summary>
        public decimal? EVENT_LEVEL { get; set; }
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string CASE_EVENT_HAPPEN { get; set; }
        public string BAD_EVENT_RESULT { get; set; }
        public string BAD_EVENT_DETAILED { get; set; }
        public string MDEICAL_TANGLE { get; set; }
        public string REMEDIAL_MEASURE { get; set; }
        /// <summary>
        /// ISQUALIFIED is a nullable decimal, not a bool, so it can hold null or any number, and
        /// readers must decide how to treat values they do not expect.
        /// </summary>
        public decimal? ISQUALIFIED { get; set; }
        public string ALOGISTICS_EVENT_TYPE { get; set; }
        public string ALOGISTICS_EVENT_TYPE_CHILD { get; set; }
        public string OTHER_ALOGISTICS_EVENT_TYPE { get; set; }
        public string PUBLIC_ORDER_EVENT_TYPE { get; set; }
        public string OTHER_PUBLIC_ORDER_EVENT_TYPE { get; set; }
        public string OTHER_ADVERSE_EVENT_NAME { get; set; }
        public string OTHER_EVENT { get; set; }
        public string INPEOPLE { get; set; }
        public string INFORMPEOPLE { get; set; }
        public string RELEVANT_FACTOR { get; set; }
        public string JTRELEVANT_FACTOR { get; set; }
        public string MANAGE_CASE { get; set; }

        //患者信息
        public string INOROUT_PAT { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string SEX_NAME { get; set; }
        /// <summary>
        /// Age is text, so numbers and non-numeric entries both fit; sorting or comparing ages
        /// numerically needs parsing first, which fails on non-numeric text.
        /// </summary>
        public string PAT_AGE { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_IN_DEPT_NAME { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string HEAD_NAME { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string PRSFESSIONAL_LIST { get; set; }
        public string OTHER_PRSFESSIONAL_LIST { get; set; }

        //上报人
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        /// <summary>
        /// The department id and name are separate strings with nothing here tying them together,
        /// so a change to one must be matched in the other.
        /// </summary>
        public string REPORT_DEPT_ID { get; set; }
        public string REPORT_POSITION { get; set; }
        public string OTHER_REPORT_POSITION { get; set; }
        public string REPORT_TITLE { get; set; }
        public string REPORT_TITLE_CHILD { get; set; }
        public string OTHER_REPORT_TITLE { get; set; }
        public string USER_SYS_ID { get; set; }
        public string REPORTER { get; set; }

        //讨论记录
        public string DISCUSS_DEPT { get; set; }
        /// <summary>
        /// The discussion block uses the same nine column names as ADVERSE_TRANSFUSION_REACTER and
        /// DRUG_BAD_ACTION, with DISCUSS_DATE the only non-string, so values copy across these
        /// cards field for field.
        /// </summary>
        public DateTime? DISCUSS_DATE { get; set; }
        public string DISCUSS_HOST { get; set; }
        public string DISCUSS_TAKER { get; set; }
        public string DISCUSS_PARTICIPANTS { get; set; }
        public string DISCUSS_EVENT_COURSE { get; set; }
        public string DISCUSS_SCIENTIFIC_COMMITTEE { get; set; }
        public string DISCUSS_DEPT_OPINIONS { get; set; }
        public string DISCUSS_MEASURES { get; set; }

        /// <summary>
        /// 事件相关人员（表 MEDICAL_ADVERSE_EVENT_PERSON）
        /// </summary>
        public IList<MEDICAL_ADVERSE_EVENT_PERSON> EVENT_PERSONS { get; set; }
    }
}
