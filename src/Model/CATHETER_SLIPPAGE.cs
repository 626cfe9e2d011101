/*
 * Describes one unplanned-extubation card as plain properties in form order: patient, catheter
 * scoring, event course, cause analysis, staffing, review opinions and reporter. The class has no
 * behavior. AUTO_ID, the card state and the admission, tube, reset, operation, review and report
 * times are the only nullable value types. Every other answer, scores and HAPPEN_TIME included, is
 * a string. TRACK_RECORD holds the nurse follow-up rows and is null until assigned, so it must be
 * checked before use.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 导管滑脱/非计划性拔管不良事件报告卡，表 CATHETER_SLIPPAGE
    /// </summary>
    public class CATHETER_SLIPPAGE
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public decimal? REPORT_CARD_STATE { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string EDUCATE_LEVEL { get; set; }
        public string PAT_PHONE { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public DateTime? PAT_IN_TIME { get; set; }

        //导管及评分
        public string SLIP_NAME { get; set; }
        public string CATHETER_OTHERTYPE { get; set; }
        /// <summary>
        /// Scores are stored as text and TOTAL_SCORE is not computed from the parts here. Part
        /// scores of "2", "3" and "1" do not become "6" unless some caller parses and sums them.
        /// </summary>
        public string CATHETER_SCORE { get; set; }
        public string ICATHETER_SCORE { get; set; }
        public string OT_ICATHETER_SCORE { get; set; }
        public string ICATHETER_OTHER { get; set; }
        public string IICATHETER_SCORE { get; set; }
        public string OT_IICATHETER_SCORE { get; set; }
        public string IICATHETER_OTHER { get; set; }
        public string IIICATHETER_SCORE { get; set; }
        public string SENSE_SCORE { get; set; }
        public string OTHER_SCORE { get; set; }
        public string TOTAL_SCORE { get; set; }

        //事件经过
        public string HAPPEN_TIME { get; set; }
        public DateTime? TUBE_TIME { get; set; }
        /// <summary>
        /// The count is a string, so arithmetic on it needs parsing, and an empty value fails
        /// int.Parse.
        /// </summary>
        public string TUBE_COUNT { get; set; }
        public string FIXED_METHOD { get; set; }
        public string OT_FIXED_METHOD { get; set; }
        public string UNPLANNED_METHOD { get; set; }
        public string OT_UNPLANNED_METHOD { get; set; }
        public string RESET_TUBE { get; set; }
        /// <summary>
        /// Nothing here keeps RESET_TUBE and RESET_TUBE_TIME consistent; a time may be present
        /// whatever RESET_TUBE holds, so readers should check RESET_TUBE first.
        /// </summary>
        public DateTime? RESET_TUBE_TIME { get; set; }
        public string IS_CALM { get; set; }
        public string SCORE_TOOL { get; set; }
        public string CALM_SCORE { get; set; }
        public string NURSE_NEARBY { get; set; }
        public string IS_BOUND { get; set; }
        public string ACTIVITY_STATUS { get; set; }
        public string OT_ACTIVITY_STATUS { get; set; }
        public string SELF_CARE_ABILITY { get; set; }
        public string IS_OPERATION { get; set; }
        public string OPERATION_NAME { get; set; }
        public DateTime? OPERATION_TIME { get; set; }
        public string EXTUBATION_REASON { get; set; }
        public string OT_EXTUBATION_REASON { get; set; }
        public string IS_COMPLAIN { get; set; }
        /// <summary>
        /// GCS_SCORE and the three component strings after it are stored separately; the total is
        /// not derived from them here, so a mismatch is possible.
        /// </summary>
        public string GCS_SCORE { get; set; }
        public string OPEN_EYES { get; set; }
        public string LANGUAGE { get; set; }
        public string SPORTS { get; set; }
        public string PATIENT_STATUS_OTHER { get; set; }
        public string SYNDROME { get; set; }
        public string OT_SYNDROME { get; set; }
        public string OT_SYNDROME1 { get; set; }
        public string UN_PLAN_TREATMENT { get; set; }
        public string OTHER_UN_PLAN_TREATMENT { get; set; }
        public string OT_UNPLAN_TREATMENT1 { get; set; }
        public string OT_UNPLAN_TREATMENT2 { get; set; }
        public string EVENT_PASS { get; set; }

        //原因分析
        public string PATIENT_FACTORS { get; set; }
        public string PATIENT_FACTORS_OTHER { get; set; }
        public string HEALTH_FACTORS { get; set; }
        public string HEALTH_FACTORS_OTHER { get; set; }
        public string MANAGE_FACTORS { get; set; }
        public string MANAGE_FACTORS_OTHER { get; set; }
        public string COMMUNICATE_FACTORS { get; set; }
        public string COMMUNICATE_FACTORS_OTHER { get; set; }
        public string IMPROVE_MEASURES { get; set; }

        //当班人员及科室人力
        public string DUTY_NURSE { get; set; }
        public string WORK_LIFE { get; set; }
        public string PROFESSIONAL_RANKS { get; set; }
        public string EDUCATION { get; set; }
        public string RELATE_TRAIN { get; set; }
        public string NURSE_RANK { get; set; }
        public string NURSE_WORK_LIFE { get; set; }
        public string WORK_NURSE_RANK { get; set; }
        public string WORK_DOCTOR_LIFE { get; set; }
        public string IN_DUTY_NURSE { get; set; }
        /// <summary>
        /// Headcounts are strings, so ratios such as patients per nurse need parsing first. PAT_NUM
        /// "12" and NURSE_NUM "3" give 4 only after both are converted to numbers.
        /// </summary>
        public string PAT_NUM { get; set; }
        public string GRAVE_PAT_NUM { get; set; }
        public string NURSE_NUM { get; set; }
        public string WORKER_NUM { get; set; }

        //审核意见
        public string HEAD_NURSE_OPINION { get; set; }
        public DateTime? HEAD_NURSE_TIME { get; set; }
        public string DEPT_NURSE_OPINION { get; set; }
        public DateTime? DEPT_NURSE_TIME { get; set; }
        public string CONTROL_OPIONION { get; set; }
        public DateTime? CONTROL_TIME { get; set; }
        public string HL_APPRAISE { get; set; }
        public string ZG_APPRAISE { get; set; }

        //上报信息
        public DateTime? REPORT_DATE { get; set; }
        /// <summary>
        /// The report department is stored as code and name strings, with nothing here deriving one
        /// from the other.
        /// </summary>
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORT_USER_NAME { get; set; }

        /// <summary>
        /// 护士跟踪记录（表 NURSE_TRACK_REMARK）
        /// </summary>
        public IList<NURSE_TRACK_REMARK> TRACK_RECORD { get; set; }
    }
}
