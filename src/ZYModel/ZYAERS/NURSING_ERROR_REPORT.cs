/*
 * Holds one nursing error report as flat properties, with the cancel flag exposed directly as a
 * string property.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 护理不良事件（差错）报告卡，表 NURSING_ERROR_REPORT；卡号 NET+日期+序号，作废标记 CANCLE_DATA（字符 0/1）
    /// </summary>
    public class NURSING_ERROR_REPORT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// A string, so code that tests for cancellation compares text values, not numbers.
        /// </summary>
        public string CANCLE_DATA { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        /// <summary>
        /// Happen and report times are nullable and never compared here, so a report time earlier
        /// than the happen time is accepted.
        /// </summary>
        public DateTime? HAPPEN_TIME { get; set; }
        public DateTime? REPORT_TIME { get; set; }
        public string PARTY_NAME { get; set; }
        public string PROFESSIONAL { get; set; }
        public string WORK_YEARS { get; set; }
        public string DISCOVERER { get; set; }
        /// <summary>
        /// ERROR_TYPE and NATURE_ERRORS are separate strings with no link between them.
        /// </summary>
        public string ERROR_TYPE { get; set; }
        public string DEPT_MANAGEMENT { get; set; }
        public string PERSONAL_ELEMENT { get; set; }
        public string RECTIFICATION_MEASURES { get; set; }
        public string NATURE_ERRORS { get; set; }
        public string NURSING_OPINION { get; set; }
    }
}
