/*
 * Carries one unplanned reoperation report card as a plain property bag; it holds two sets of form
 * fields side by side, the unprefixed ones and the PY_ ones, and nothing in the class keeps the
 * two sets in step.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 非计划再次手术报告卡，表 UNPLANNED_REOPERATION_REPORT；卡号 UNP+日期+序号，作废标记 CANCLE_DATA
    /// </summary>
    public class UNPLANNED_REOPERATION_REPORT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// Nullable decimal, so null and 0 are different states for code that reads the flag.
        /// </summary>
        public decimal? CANCLE_DATA { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public DateTime? PAT_IN_TIME { get; set; }
        public string PAT_AGE { get; set; }
        public string SEX_NAME { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        /// <summary>
        /// Both dates are nullable, so a card may carry the first operation date without the
        /// reoperation date, or the other way round.
        /// </summary>
        public DateTime? FIRST_OPERATION_DATE { get; set; }
        public DateTime? REOPERATION_DATE { get; set; }
        public string FIRST_OPERATION { get; set; }
        public string FIRST_OPERATION_CONDITION { get; set; }
        public string REOPERATION_REASON { get; set; }
        public string REOPERATION { get; set; }
        public string RECTIFICATION { get; set; }
        public string SUMMARY { get; set; }
        public string REPORTED_PHYSICIAN { get; set; }
        public string DIRECTOR_DEPARTMENT { get; set; }

        //PY_ 开头为另一版表单的字段
        public DateTime? PY_OPERATION_TIME { get; set; }
        /// <summary>
        /// Either field set may be filled on a given card; the other set then stays at its
        /// defaults, which is null for every property here.
        /// </summary>
        public string PY_FIRST_PERFORMER { get; set; }
        public string PY_POSTOPERATIVE_DIAGNOSIS { get; set; }
        public string PY_PATHOLOGIC_DIAGNOSIS { get; set; }
        public string PY_INTRAOPERATIVE_SITUATION { get; set; }
        public string PY_POSTOPERATIVE_SITUATION { get; set; }
        /// <summary>
        /// This time and REOPERATION_DATE are separate properties; setting one does not change the
        /// other.
        /// </summary>
        public DateTime? PY_REOPERATION_TIME { get; set; }
        public string PY_AGAIN_PERFORMER { get; set; }
        public string PY_PURPOSE_REOPERATION { get; set; }
        public string PY_PREOPERATIVE_PREPARATION { get; set; }
        public string PY_CONDITION_REOPERATION { get; set; }
        public string PY_INTRAOPERATIVE { get; set; }
        public string PY_REMARK { get; set; }
        public string PY_COMPETENT_PHYSICIAN { get; set; }
        public string PY_OFFICES_DIRECTOR { get; set; }
        public string PY_MEDICAL_DEPARTMENT { get; set; }
        public string PY_MEDICAL_NAME { get; set; }
        public DateTime? PY_MEDICAL_TIME { get; set; }
        public DateTime? PY_REPORT_TIME { get; set; }
    }
}
