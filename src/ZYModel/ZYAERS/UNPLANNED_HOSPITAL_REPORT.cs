/*
 * Carries one unplanned hospitalization report card as a plain property bag with no logic of its
 * own.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 非计划住院事件报告卡，表 UNPLANNED_HOSPITAL_REPORT；卡号 UHR+日期+序号，作废标记 CANCLE_DATA（字符 0/1）
    /// </summary>
    public class UNPLANNED_HOSPITAL_REPORT
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// A string here, while the reoperation card declares CANCLE_DATA as decimal?, so shared
        /// code cannot treat the flag as one type.
        /// </summary>
        public string CANCLE_DATA { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        /// <summary>
        /// The three times are nullable DateTime values; unset ones stay null.
        /// </summary>
        public DateTime? PAT_IN_TIME { get; set; }
        public DateTime? ADMISSION_TIME { get; set; }
        public DateTime? INITIAL_DISCHARGE_TIME { get; set; }
        public string REHOSPITALIZATION { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string FIVE_HOSPITAL { get; set; }
        public string THREE_HOSPITAL { get; set; }
        public string SUMMARY { get; set; }
        public string FIRST_OPERATION { get; set; }
        public string FIRST_OPERATION_CONDITION { get; set; }
        public string REPORTED_PHYSICIAN { get; set; }
        public string DIRECTOR_DEPARTMENT { get; set; }
    }
}
