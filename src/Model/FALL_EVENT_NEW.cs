/*
 * Holds one fall and bed-fall adverse event report in the newer layout: card identity and state,
 * patient details, the event narrative and risk factors, the risk assessment, staff on shift and
 * ward staffing, review opinions, fields for the fifth-hospital variant, and reporter details. It
 * is a flat set of auto-properties with no methods, and it enforces no rule on required fields,
 * allowed codes or score ranges. Only the identity, card state, admission time, review times and
 * report date are typed as nullable numbers or dates. Everything else is text, including scores
 * and counts.
 */
using System;

namespace Model
{
    /// <summary>
    /// 跌倒、坠床不良事件报告卡（新版，含五院版字段），表 FALL_EVENT_NEW
    /// </summary>
    public class FALL_EVENT_NEW
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// REPORT_CARD_STATE is a nullable decimal with no limit on its values here, so it can hold
        /// null or any number.
        /// </summary>
        public decimal? REPORT_CARD_STATE { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_PHONE { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        /// <summary>
        /// PAT_IN_TIME is a DateTime?, while HAPPEN_TIME below is text, so the two cannot be
        /// compared without first parsing HAPPEN_TIME.
        /// </summary>
        public DateTime? PAT_IN_TIME { get; set; }
        public string JOB_NAME { get; set; }
        public string EDUCATION_DEGREE { get; set; }

        //事件经过
        public string HAPPEN_TIME { get; set; }
        public string DIMIAN { get; set; }
        public string LIGHT { get; set; }
        public string BOUND { get; set; }
        public string HEALTH_EDUCATION { get; set; }
        public string FALL_PLACE { get; set; }
        public string MEDICAL_FALL_PLACE { get; set; }
        public string OT_FALL_PLACE { get; set; }
        public string ACTIVITY { get; set; }
        public string OT_ACTIVITY { get; set; }
        public string WEAKNESS { get; set; }
        public string ACTIVITY_ABILITY { get; set; }
        public string SELF_CARE { get; set; }
        public string SEE_OBSTACLE { get; set; }
        public string SLEEP_OBSTACLE { get; set; }
        public string SENSE_OBSTACLE { get; set; }
        public string ACTIVITY_OBSTACLE { get; set; }
        public string HAVE_CATHETER { get; set; }
        public string RISK_ASSESSMENT { get; set; }
        public string EXCRETION_CHANGE { get; set; }
        /// <summary>
        /// USE_DRUGS1 and USE_DRUGS2 are two fixed slots, so a third drug would need another
        /// property.
        /// </summary>
        public string USE_DRUGS1 { get; set; }
        public string USE_DRUGS2 { get; set; }
        public string IS_OPERATION { get; set; }
        public string PAIN { get; set; }
        public string IS_DIZZY { get; set; }
        public string IS_FALL { get; set; }
        public string UNSTEADY_GAIT { get; set; }
        public string PATHOGLYCEMIA { get; set; }
        public string BMI { get; set; }
        public string HHB { get; set; }
        public string ACCOMPANY { get; set; }
        public string PAST_HISTORY { get; set; }
        public string EVENT_PROCESS { get; set; }
        /// <summary>
        /// SCORE, PERSON_MORSE and CHILD_HUMPTY are strings, so no range check or arithmetic
        /// applies to them; added as strings, "45" and "25" give "4525", not 70.
        /// </summary>
        public string SCORE { get; set; }
        public string FALL_HISTORY { get; set; }
        public string MORE_DIAGNOSIS { get; set; }
        public string WALK_ASSISTANCE { get; set; }
        public string VENOUS_TRANSFUSION { get; set; }
        public string GAIT { get; set; }
        public string COGNITIVE_STATE { get; set; }
        public string HYPOTENSOR { get; set; }
        public string FALL_REASON { get; set; }
        /// <summary>
        /// OT_FALL_REASON1 and OT_FALL_REASON2 are free-text fields beside FALL_REASON, and nothing
        /// here links them to any particular FALL_REASON value.
        /// </summary>
        public string OT_FALL_REASON1 { get; set; }
        public string OT_FALL_REASON2 { get; set; }
        public string FALL_DEAL { get; set; }
        public string INJURY_DEGREE { get; set; }
        public string INJURY_LEVEL { get; set; }
        public string BAD_EVENT_RANK { get; set; }
        public string ENVIRONMENT_FACTORS { get; set; }
        public string EXPLAIN { get; set; }

        //风险评估
        public string IS_RISK_ASSESSMENT { get; set; }
        public string INTERVAL_TIME { get; set; }
        public string PERSON_MORSE { get; set; }
        public string CHILD_HUMPTY { get; set; }
        public string RISK_DEGREE { get; set; }

        //当班人员及科室人力
        public string WORK_NURSE { get; set; }
        public string WORKING_LIFE { get; set; }
        public string PROFESSION_RANKS { get; set; }
        public string EDUCATION { get; set; }
        public string NURSE_RANK { get; set; }
        public string NURSE_WORK_LIFE { get; set; }
        public string WORK_NURSE_RANK { get; set; }
        public string WORK_DOCTOR_LIFE { get; set; }
        public string IN_DUTY_NURSE { get; set; }
        /// <summary>
        /// Staffing counts are text, as in DRUG_ERROR, and must be parsed before working out any
        /// ratio such as patients per nurse.
        /// </summary>
        public string PAT_NUM { get; set; }
        public string CRITICAL_PAT_NUM { get; set; }
        public string NURSER_NUM { get; set; }
        public string OPERATION_NUM { get; set; }

        //审核意见
        public string HEAD_NURSE_OPINION { get; set; }
        public DateTime? HEAD_NURSE_TIME { get; set; }
        public string DEPT_NURSE_OPINION { get; set; }
        public DateTime? DEPT_NURSE_TIME { get; set; }
        public string DDYFZK_OPINION { get; set; }
        public DateTime? DDYFZK_TIME { get; set; }
        public string HL_APPRAISE { get; set; }
        public string ZG_APPRAISE { get; set; }

        //五院版
        public string FALLS_NUMBER { get; set; }
        public string STUMBLE { get; set; }
        public string CAUSE_TYPE { get; set; }
        public string RISK_TOOL { get; set; }
        public string GRADE { get; set; }
        public string FILL_CONSTRAIN { get; set; }
        public string NURSE_NUMBER { get; set; }
        public string HOSPITAL_NUMBER { get; set; }

        //上报信息
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORT_USER_NAME { get; set; }
    }
}
