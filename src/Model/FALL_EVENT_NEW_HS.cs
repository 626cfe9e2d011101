/*
 * Holds one HS-layout fall and bed-fall report: the patient and timing, how the fall happened and
 * what prevention was in place, vital signs, injuries found, handling and follow-up, and the
 * reporter. It has no methods and enforces nothing. Unlike FALL_EVENT_NEW, it keeps HAPPEN_TIME
 * and REPORT_DATE as DateTime? and has no card state or review opinions.
 */
using System;

namespace Model
{
    /// <summary>
    /// 跌倒坠床报告卡（HS版，BLYQ表单同表），表 FALL_EVENT_NEW_HS：卡号 FEH+日期+序号
    /// </summary>
    public class FALL_EVENT_NEW_HS
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        /// <summary>
        /// The class has both an inpatient code and PAT_OUT_CODE; either can be null, and nothing
        /// here requires at least one of them.
        /// </summary>
        public string PAT_OUT_CODE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string BED_CODE { get; set; }
        public string DIAGNOSE { get; set; }
        /// <summary>
        /// HAPPEN_TIME and REPORT_DATE are independent nullable dates, so nothing here stops the
        /// report date from coming before the event.
        /// </summary>
        public DateTime? HAPPEN_TIME { get; set; }
        public DateTime? REPORT_DATE { get; set; }

        //跌倒情况
        public string FALL_TIMES { get; set; }
        public string FALL_TIMES_OTHER { get; set; }
        public string FALL_DANGER_CROWD { get; set; }
        public string FALL_DANGER_OTHER { get; set; }
        public string DEPEND_ACTIVE_ABILITY { get; set; }
        public string DEPEND_ACTIVE_OTHER { get; set; }
        public string DAILIY_COMPANY_CROWD { get; set; }
        public string HAPPEN_EVENT_COMPANY { get; set; }
        public string HAVE_COMPANY { get; set; }
        public string HAVE_COMPANY_ILLUSTRATE { get; set; }
        public string USEOF_DAILY_TOOLS { get; set; }
        public string HAVE_DAILY_TOOLS { get; set; }
        public string HAVE_DAILY_OTHER { get; set; }
        public string HAVE_DAILY_TOOLS_ILLUSTRATE { get; set; }
        public string USEOF_FALL_TOOLS { get; set; }
        public string HAVE_FALL_TOOLS { get; set; }
        public string USEOF_FALL_TOOLS_ILLUSTRATE { get; set; }
        public string USEOF_BED_BEFORE_INCIDENT { get; set; }
        public string HAPPEN_ACIVITY_PROCESS { get; set; }
        public string HAPPEN_ACIVITY_PROCESS_OTHER { get; set; }
        public string FALL_PLACE { get; set; }
        public string PATIENT_AWARENESS { get; set; }
        public string HOSPITAL_STANDARD_PREVENT { get; set; }
        public string HAVE_STANDARD_PREVENTION { get; set; }
        public string OTHER_HAVE_STANDARD_PREVENTION { get; set; }
        public string INCIDENT_POSSIBLE_CAUSE { get; set; }
        public string OTHER_INCIDENT_POSSIBLE_CAUSE { get; set; }
        public string OTHER_STATE_DESIGN { get; set; }
        public string OTHER_FACILITY_FACTOR { get; set; }
        public string OTHER_ENVIRONMENT_FACTOR { get; set; }
        public string OTHER_DRUG_USE { get; set; }
        public string EVENT_POSSIBLE_REASON { get; set; }
        public string PAST_HSTORY_OTHER { get; set; }
        public string OTHER_FACTORS_HS { get; set; }
        public string FALL_SCORE { get; set; }

        //生命体征（BLYQ）
        public string PENDANT_T { get; set; }
        public string PENDANT_P { get; set; }
        public string PENDANT_R { get; set; }
        public string PENDANT_BR { get; set; }

        //伤害情况
        public string IMPACT_DEGREE { get; set; }
        public string HAVE_INGURE_IMPACT { get; set; }
        public string OTHER_HAVE_INGURE_IMPACT { get; set; }
        public string INJURY_DEGREE { get; set; }
        /// <summary>
        /// Each kind of injury has its own area field, so several kinds can be recorded on one
        /// card, and none of them depends on INJURY_DEGREE.
        /// </summary>
        public string SCRATCH_SPOT { get; set; }
        public string SCRATCH_AREA { get; set; }
        public string BLEEDING_SITE { get; set; }
        public string FOUL_AREA { get; set; }
        public string TORN_AREA { get; set; }
        public string TEAR_AREA { get; set; }
        public string FRACTURE_AREA { get; set; }
        public string HEAD_INJURY { get; set; }
        public string DEATH_NOTE { get; set; }
        public string FALLING_BED { get; set; }
        public string FALLING_BED_OTHER { get; set; }

        //处理及改进
        public string ADVERSE_HAPPEN_CROWD { get; set; }
        public string OTHER_ADVERSE_HAPPEN_CROWD { get; set; }
        public string INSTANT_DEAL_INCIDENT { get; set; }
        public string OTHER_INSTANT_DEAL_INCIDENT { get; set; }
        /// <summary>
        /// INFORM_DATE and LOOK_DATE are separate nullable dates with no ordering rule, so a
        /// LOOK_DATE earlier than INFORM_DATE is stored as given.
        /// </summary>
        public DateTime? INFORM_DATE { get; set; }
        public DateTime? LOOK_DATE { get; set; }
        public string OTHER_DEAL_SITUATION { get; set; }
        public string OTHER_IMPORT_ILLUSTRATE { get; set; }
        public string OTHER_DEAL_ANALYSIS { get; set; }
        public string CONSTANT_IMPROVE_MEASURE { get; set; }
        public string ADVERSE_EVENT_ACCESS { get; set; }
        public string NURSE_DEPARTMENT_SIGN { get; set; }
        public DateTime? SIGN_DATE { get; set; }

        //上报人
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
    }
}
