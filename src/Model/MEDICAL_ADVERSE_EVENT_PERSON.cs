/*
 * One party to an adverse event, held as a flat row; several rows can share a MEDICAL_CARD_NO, and
 * the card's EVENT_PERSONS list is typed to this class. All members are auto-properties with
 * nullable value types, so nothing is checked here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 不良事件当事人，按 MEDICAL_CARD_NO 属于一张卡片（医护不良事件及行政后勤类卡片共用）
    /// </summary>
    public class MEDICAL_ADVERSE_EVENT_PERSON
    {
        /// <summary>
        /// 所属卡片的卡号
        /// </summary>
        public string MEDICAL_CARD_NO { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public string PERSON_NAME { get; set; }
        public string PERSON_SYS_ID { get; set; }
        /// <summary>
        /// 护士层级
        /// </summary>
        public string NRSELEVENT { get; set; }
        public string PERSON_DEPT_NAME { get; set; }
        public string PERSON_DEPT_ID { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        public decimal? PERSON_POSITION_ID { get; set; }
        public string PERSON_POSITION_OTHER { get; set; }
        /// <summary>
        /// 职称
        /// </summary>
        public decimal? PERSON_TITLE_PARENT_ID { get; set; }
        /// <summary>
        /// Same parent/other split as on the card: PERSON_TITLE_PARENT_ID is numeric, while the
        /// child and other values are strings.
        /// </summary>
        public string PERSON_TITLE_CHILD { get; set; }
        public string PERSON_TITLE_OTHER { get; set; }
        /// <summary>
        /// 工作年限
        /// </summary>
        public string PERSON_WORK_AGE { get; set; }
        /// <summary>
        /// The SH-suffixed fields match the card's NURSE_WORK_YEAR, NURSE_YEAR_HERE, DOC_WORK_YEAR
        /// and NURSE_LEVENT_PY in shape but are separate columns; nothing here copies values
        /// between them.
        /// </summary>
        public string NURSE_WORK_YEARSH { get; set; }
        public string NURSE_WORKYEAR_HERESH { get; set; }
        public string DOCTOR_WORK_YEARSH { get; set; }
        public string NURSE_LEVENTSH { get; set; }
        /// <summary>
        /// 当事人状态
        /// </summary>
        public decimal? PERSON_STATE_ID { get; set; }
        public string PERSON_STATE_OTHER { get; set; }
        /// <summary>
        /// 是否主要责任人
        /// </summary>
        public decimal? ORDER_INDEX { get; set; }
    }
}
