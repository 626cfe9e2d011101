/*
 * Carries one transfusion reaction report card as a plain property bag: every member is an
 * auto-implemented property with no checks or logic, so validation, card numbering and defaults
 * happen in the code that fills or stores it.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 输血反应报告卡，表 TRANSFUSION_REACTION_REPORT；卡号 TRA+日期+序号，作废标记 CANCLE_DATA（表中默认0）
    /// </summary>
    public class TRANSFUSION_REACTION_REPORT
    {
        /// <summary>
        /// Nullable decimal key; null means no value has been assigned yet.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string BED_NO { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        /// <summary>
        /// Both dates are nullable, so an unfilled date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? HAPPEN_DATE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string REPORTER { get; set; }
        /// <summary>
        /// The answer fields are plain strings; the class checks neither their content nor their
        /// length.
        /// </summary>
        public string INPUT_LIQUID { get; set; }
        public string LIQUID_NAME { get; set; }
        public string LIQUID_FACTOR { get; set; }
        public string BLOOD_SOURCE { get; set; }
        public string DRUG_NAME { get; set; }
        public string DRUG_FACTOR { get; set; }
        public string INFUSION_FACTOR { get; set; }
        public string RELIQUID_VOLUME { get; set; }
        public string INFUSION_SYMPTOMS { get; set; }
        public string EVENT_PASS { get; set; }
        public string SUBMIT_INSPECTION { get; set; }
        public string TRANSFUSION_REACTION_CAUSE { get; set; }
        public string OTHER_REACTION_CAUSE { get; set; }
        public string DEPARTMENT_MEASURES { get; set; }
        public string OTHER_DEPARTMENT_MEASURES { get; set; }
        public string FOR_DEPT_ASSESS { get; set; }
        public string RESULTS { get; set; }
    }
}
