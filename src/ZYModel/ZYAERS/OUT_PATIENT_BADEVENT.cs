/*
 * Holds one outpatient adverse event card as flat properties in three groups: patient, event and
 * reporter. State, grade levels, position and title parent are nullable decimals, while free text
 * and child selections stay strings. Patient department and reporting department each keep a name
 * and an id side by side, which nothing here keeps in step.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 门诊不良事件报告卡，表 OUT_PATIENT_BADEVENT；CARD_ID 流水号，卡片状态为 REPORT_CARD_STATE
    /// </summary>
    public class OUT_PATIENT_BADEVENT
    {
        /// <summary>
        /// CARD_ID is a nullable number and CARD_NO a string; they are set separately.
        /// </summary>
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// Creation date and report date are separate nullable values, and neither is derived from
        /// the other.
        /// </summary>
        public DateTime? CREAT_DATE { get; set; }
        /// <summary>
        /// Nullable; a new card has a null state until one is set.
        /// </summary>
        public decimal? REPORT_CARD_STATE { get; set; }
        public string HOSPITAL_ID { get; set; }

        //患者信息
        public string PAT_IN_HOS_ID { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEXNAME { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_PHONE { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string PROFESSION { get; set; }
        public string DIAGNOSE_NAME { get; set; }

        //事件经过
        public DateTime? EVENT_DATE { get; set; }
        public string EVENT_DATETYPE { get; set; }
        public string EVENT_PLACE_CHILD { get; set; }
        public string EVENT_PLACE_OTHER { get; set; }
        public string EVENT_PASS { get; set; }
        /// <summary>
        /// Grade is split into three nullable decimal levels (grade, child, child node), and each
        /// may be null on its own.
        /// </summary>
        public decimal? EVENT_GRATE { get; set; }
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string EVENT_TYPE { get; set; }
        public string EVENT_TYPE_OTHER { get; set; }
        public string BAD_CONSEQUENCE { get; set; }
        public string HAS_BAD_CONSEQUENCE { get; set; }
        public string ISQUALIFIED { get; set; }
        public string REMEDY_METHOD { get; set; }
        public string IN_PEOPLE { get; set; }
        /// <summary>
        /// 相关因素
        /// </summary>
        public string ELEVANT_FACTOR { get; set; }

        //上报人
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        /// <summary>
        /// Position and title follow a code-plus-other pattern; title also has a decimal parent id
        /// and a string child.
        /// </summary>
        public decimal? REPORT_POSITION { get; set; }
        public string REPORT_POSITION_OTHER { get; set; }
        public decimal? REPORT_TITLE_PARENT_ID { get; set; }
        public string REPORT_TITLE_CHILD { get; set; }
        public string REPORT_TITLE_OTHER { get; set; }
        /// <summary>
        /// A string, the same type as SystemUser.UserSysId.
        /// </summary>
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORTER { get; set; }
    }
}
