/*
 * Carries a suspicious medical-device adverse event card as a flat set of settable properties,
 * grouped by the section comments into patient, event, device, relevance evaluation, reporter and
 * discussion. The class holds no logic. Status, page type, the grading fields and the position
 * fields are nullable decimals, and most other answers are strings, so codes and validation are
 * decided by the callers. A null in any nullable field means that no value was supplied.
 */
using System;

namespace Model
{
    /// <summary>
    /// 可疑医疗器械不良事件报告卡，表 SUS_MED_INS_BAD_EVT；卡号为 CARD_ID，卡片状态为 EXAMINE_VERIFY_RESULT；
    /// 新版卡片另有 PAGE_TYPE（1 医疗器械，2 卫生材料）和讨论记录 DISCUSS_*
    /// </summary>
    public class SUS_MED_INS_BAD_EVT
    {
        public string CARD_ID { get; set; }
        /// <summary>
        /// EXAMINE_VERIFY_RESULT is nullable, so a card with no recorded status reads null rather
        /// than any status code, and callers should check HasValue before comparing it.
        /// </summary>
        public decimal? EXAMINE_VERIFY_RESULT { get; set; }
        public string HOSPITAL_ID { get; set; }
        public string REPORT_SOURCE { get; set; }
        public string HOSPITAL_NAME { get; set; }
        public string CONTACT_ADDRESS { get; set; }
        public string POST_CODE { get; set; }
        public string CONTACT_PHONE { get; set; }
        public string SERIOUS_ADVERSE_REACTE { get; set; }
        public string REPORT_TYPE { get; set; }
        /// <summary>
        /// PAGE_TYPE is nullable, so code that branches on the values 1 and 2 also needs a path for
        /// null.
        /// </summary>
        public decimal? PAGE_TYPE { get; set; }

        //患者信息
        public string INOROUT_PAT { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string SEX_NAME { get; set; }
        /// <summary>
        /// Nothing in this class checks that PAT_AGE, AGE_TYPE and BIRTH_DATE agree with each
        /// other, and the age is kept as text.
        /// </summary>
        public string PAT_AGE { get; set; }
        public string AGE_TYPE { get; set; }
        public DateTime? BIRTH_DATE { get; set; }
        public string PAT_TEL { get; set; }
        public string HEAD_NAME { get; set; }
        /// <summary>
        /// 病案号
        /// </summary>
        public string CARD_CODE { get; set; }
        public string HISTORY_DISEASE { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string EXPECTED_TO_TREAT_DISEASE { get; set; }
        public string EXPECTED_TO_DISEASE { get; set; }

        //不良事件情况
        public decimal? EVENT_GRATE { get; set; }
        /// <summary>
        /// EVENT_GRATE, EVENT_GRATE_CHILD and EVENT_GRATE_CHILD_NODES are three nullable decimals,
        /// and each can be null independently of the others.
        /// </summary>
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string PRODUCT_STATE { get; set; }
        public string EVENT_MAIN_PERFORMANCE { get; set; }
        public string EVENT_MAIN_HURT { get; set; }
        /// <summary>
        /// EVENT_HAPPEN_DATE, FIND_OR_LEARN_DATE, DEATH_DATE and USE_DATE are independent nullable
        /// dates, and this class enforces no order between them.
        /// </summary>
        public DateTime? EVENT_HAPPEN_DATE { get; set; }
        public DateTime? FIND_OR_LEARN_DATE { get; set; }
        public string HAPPEN_ADDR { get; set; }
        public string MEDICAL_APPARATUS_USE_PLACE { get; set; }
        public string OTHER_USE_PLACE { get; set; }
        public string ACCIDENT_CONSEQUENSE { get; set; }
        public DateTime? DEATH_DATE { get; set; }
        public string EVENT_STATEMENT { get; set; }
        public DateTime? USE_DATE { get; set; }
        public string PLACE_NAME { get; set; }
        public string USE_PROCESS { get; set; }
        public string COMBINED_MEDICATION { get; set; }

        //医疗器械情况
        public string PRODUCT_NAME { get; set; }
        /// <summary>
        /// OTHER_PRODUCT_NAME is the free-text companion of PRODUCT_NAME. OTHER_OPERATOR and
        /// OTHER_USE_PLACE follow the same pattern for OPERATOR and MEDICAL_APPARATUS_USE_PLACE.
        /// </summary>
        public string OTHER_PRODUCT_NAME { get; set; }
        public string GOODS_NAME { get; set; }
        public string REGISTER_NO { get; set; }
        public string MANUFACTURE_NAME { get; set; }
        public string MANUFACTURE_ADDRESS { get; set; }
        public string MANUFACTURE_CONTACT_PHONE { get; set; }
        public string TYPE_SPECIFICATE { get; set; }
        public string SPECIFICATE { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_CODE { get; set; }
        public string UDI { get; set; }
        public string LICENSE_NAME { get; set; }
        public string OPERATOR { get; set; }
        public string OTHER_OPERATOR { get; set; }
        /// <summary>
        /// VALID_DATE, PRODUCT_DATE, DISABLED_DATE and IMPLANT_DATE are all nullable, and this
        /// class requires none of them.
        /// </summary>
        public DateTime? VALID_DATE { get; set; }
        public DateTime? PRODUCT_DATE { get; set; }
        public DateTime? DISABLED_DATE { get; set; }
        public DateTime? IMPLANT_DATE { get; set; }

        //关联性评价
        public string EVENT_PRELI_ROOT_CAUSE_ANALY { get; set; }
        public string EVENT_HANDING_SITUATION { get; set; }
        public string INCIDENT_REPORT_STATUS { get; set; }
        public string EVENT_CAUSE { get; set; }
        /// <summary>
        /// The four relevance answers, A to D, are separate string fields rather than one list, so
        /// code that reads all of them must name each one.
        /// </summary>
        public string RELEVANSE_EVALUATION_A { get; set; }
        public string RELEVANSE_EVALUATION_B { get; set; }
        public string RELEVANSE_EVALUATION_C { get; set; }
        public string RELEVANSE_EVALUATION_D { get; set; }
        public string PROVINCE_REPORT_IDEAS { get; set; }
        public string COUNTRY_REPORT_IDEAS { get; set; }

        //报告人
        public DateTime? REPORT_DATE { get; set; }
        public string REPORTER_LEVEL { get; set; }
        public string REPORTER_AUTOGRAPH { get; set; }
        public string REPORTER { get; set; }
        public string REPORTER_USER_ID { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        /// <summary>
        /// REPORT_POSITION is a nullable decimal code, with REPORT_POSITION_OTHER holding free text
        /// beside it. ISQUALIFIED is also a nullable decimal rather than a bool, so reading it as
        /// yes or no depends on the caller's codes.
        /// </summary>
        public decimal? REPORT_POSITION { get; set; }
        public string REPORT_POSITION_OTHER { get; set; }
        public string BAN_CI { get; set; }
        public decimal? ISQUALIFIED { get; set; }
        public string CONTACTS { get; set; }
        public string CONTACT_NUM { get; set; }

        //讨论记录
        public string DISCUSS_DEPT { get; set; }
        /// <summary>
        /// The DISCUSS_* block can be left entirely null. DISCUSS_DATE is the only member of that
        /// block that is not a string.
        /// </summary>
        public DateTime? DISCUSS_DATE { get; set; }
        public string DISCUSS_HOST { get; set; }
        public string DISCUSS_TAKER { get; set; }
        public string DISCUSS_PARTICIPANTS { get; set; }
        public string DISCUSS_EVENT_COURSE { get; set; }
        public string DISCUSS_SCIENTIFIC_COMMITTEE { get; set; }
        public string DISCUSS_DEPT_OPINIONS { get; set; }
        public string DISCUSS_MEASURES { get; set; }
    }
}
