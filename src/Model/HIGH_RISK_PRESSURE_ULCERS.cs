/*
 * Holds one high-risk pressure ulcer registration: the patient and department, the declarant and
 * head nurse, the scores and qualifying conditions, preventive measures and outcome, review,
 * follow-up and sign-off. It is a data holder with no behaviour. Each condition, such as COMA or
 * HEART_FAILURE, is its own named string rather than a numbered slot as in
 * HIGH_RISK_PRESSURE_SORES.
 */
using System;

namespace Model
{
    /// <summary>
    /// 高风险压疮登记卡（高危压力性损伤风险评估表）：卡号为类型 高风险压疮登记卡+日期+序号
    /// </summary>
    public class HIGH_RISK_PRESSURE_ULCERS
    {
        /// <summary>
        /// CARD_ID is a nullable decimal key alongside CARD_NO; HIGH_RISK_PRESSURE_SORES names the
        /// equivalent key AUTO_ID.
        /// </summary>
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREAT_DATE { get; set; }
        public decimal? REPORT_CARD_STATE { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string PAT_SEXNAME { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NAME { get; set; }
        public string DECLARANT { get; set; }
        /// <summary>
        /// PAT_IN_HOS_ID is text here, while HIGH_RISK_PRESSURE_SORES types a property of the same
        /// name as decimal?, so copying "1024" across means parsing it first.
        /// </summary>
        public string PAT_IN_HOS_ID { get; set; }
        public string HEAD_NURSE { get; set; }
        public string ACCEPT_ANCEREQUIRMENTS { get; set; }
        public string DIAGNOSE { get; set; }
        /// <summary>
        /// NORTON_GRADE and BRADEN_SOCE are both text, and nothing here picks one based on
        /// PRESSURE_TOOL, so both can be filled at once.
        /// </summary>
        public string NORTON_GRADE { get; set; }
        public DateTime? ACCEPT_DATE { get; set; }
        public string FPRSLOT { get; set; }
        public string COMA { get; set; }
        public string HEPATIC_FAILURE { get; set; }
        public string HEART_FAILURE { get; set; }
        public string RESPIRATORY_FAILURE { get; set; }
        public string HEMIPLEGIA { get; set; }
        public string HEAD_HEMIPLEGIA { get; set; }
        public string HIGH_PARAPLEGIA { get; set; }
        public string PELVICFRACTURE { get; set; }
        public string UNSTABL_EVITAL_SIGNS { get; set; }
        public string OTHER_ESSENTIALREASON { get; set; }
        public string ADVANCE_AGE { get; set; }
        public string ALBUMIN { get; set; }
        public string SKELE_TONIZE { get; set; }
        public string HIGH_TEDEMA { get; set; }
        /// <summary>
        /// GATISM and GATISMS are two distinct properties, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public string GATISM { get; set; }
        public string GATISMS { get; set; }
        public string OTHER_OPTIONAL { get; set; }
        public string PRECAUTION_ARYMEASURES { get; set; }
        public string OUTCOME_STATUS { get; set; }
        public string ELIGIBILITY { get; set; }
        public string OPTIONAL_CONDITION { get; set; }
        public string REVIEW_SIGNATURSE { get; set; }
        public DateTime? SIGNATURE_DATE { get; set; }
        public string DECLARANT_USER_ID { get; set; }
        public string REVIEW_USER_ID { get; set; }
        public DateTime? ADMISSION_TIME { get; set; }
        /// <summary>
        /// The acceptance, signature, admission, follow-up and LARGE_HEADNURSE times are each
        /// DateTime?, so any of them can stay null on its own.
        /// </summary>
        public string NURSELEVEL_TOPAT { get; set; }
        public string NURSING_MANAGEMENT { get; set; }
        public string PRESSURE_TOOL { get; set; }
        public string REVIEW { get; set; }
        public string FOLLOW { get; set; }
        public DateTime? FOLLOW_DATE { get; set; }
        public string BED_NO { get; set; }
        public string NURSING_MANAGEMENT_OTHER { get; set; }
        public string LARGE_HEADNURSE { get; set; }
        public DateTime? LARGE_HEADNURSE_TIME { get; set; }
        public string ADDITIONAL_CONDITIONS { get; set; }
        public string BRADEN_SOCE { get; set; }
    }
}
