/*
 * Carries one medication-administration error report: the card's identity and state, the patient,
 * how the event unfolded, the staff on shift and ward staffing, review opinions with their times,
 * and the reporter. It is a flat set of auto-properties with no behaviour or validation. Nullable
 * numbers and dates can tell "not set" apart from a value, while yes/no answers, counts and
 * ratings are all held as free text.
 */
using System;

namespace Model
{
    /// <summary>
    /// 给药错误不良事件报告卡，表 DRUG_ERROR
    /// </summary>
    public class DRUG_ERROR
    {
        /// <summary>
        /// AUTO_ID and REPORT_CARD_STATE are nullable decimals, so either can be null until
        /// assigned; CARD_NO is a separate text key.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public decimal? REPORT_CARD_STATE { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_PHONE { get; set; }
        public string DIAGNOSE_NAME { get; set; }

        //事件经过
        public string HAPPEN_TIME { get; set; }
        public string DRUGE_RROR_TYPE { get; set; }
        public string SENT_TO_PAT { get; set; }
        public string IS_USE { get; set; }
        public string EVENT_PROCESS { get; set; }
        public string ERROR_RANK { get; set; }
        public string INJURY_DEGREE { get; set; }
        public string DEATH_REASON { get; set; }
        public string DISABILITY_PART { get; set; }
        public string DISABILITY_DEGREE { get; set; }
        public string HURT_PART { get; set; }
        public string HURT_DEGREE { get; set; }
        public string ERROR_REASON { get; set; }
        public string ERROR_PERSON { get; set; }
        public string IS_COMPLAINT { get; set; }
        public string IMPROVEMENT_MEASURES { get; set; }

        //当班人员及科室人力
        public string WORK_NURSE { get; set; }
        public string WORKING_LIFE { get; set; }
        public string PROFESSION_RANKS { get; set; }
        public string EDUCATION { get; set; }
        public string IS_TRAIN { get; set; }
        /// <summary>
        /// Ward counts such as PAT_NUM and NURSER_NUM are text and must be parsed before any
        /// arithmetic; added as strings, "12" and "3" give "123", not 15.
        /// </summary>
        public string PAT_NUM { get; set; }
        public string CRITICAL_PAT_NUM { get; set; }
        public string NURSER_NUM { get; set; }
        public string WORK_NUM { get; set; }

        //审核意见
        public string HEAD_NURSE_OPINION { get; set; }
        public DateTime? HEAD_NURSE_TIME { get; set; }
        public string DEPT_NURSE_OPINION { get; set; }
        public DateTime? DEPT_NURSE_TIME { get; set; }
        public string DRUG_SAFETY_OPINION { get; set; }
        public DateTime? DRUG_SAFETY_TIME { get; set; }
        public string HL_APPRAISE { get; set; }
        public string ZG_APPRAISE { get; set; }

        //上报信息
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORT_USER_NAME { get; set; }
    }
}
