/*
 * Carries one unplanned extubation report card as a plain property bag; its key is CARD_ID rather
 * than AUTO_ID, and it has no cancel flag.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 非计划性拔管报告卡，表 UPLAN_EXTUBATION；CARD_ID 流水号，卡号 UE+日期+序号
    /// </summary>
    public class UPLAN_EXTUBATION
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREATE_TIME { get; set; }
        public string PAGE_TYPE { get; set; }
        public string HAPPEN_DEPT_NAME { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string EXTUBATION_COUNT { get; set; }
        public DateTime? HAPPEN_DATE { get; set; }
        /// <summary>
        /// The time of day is a separate string next to the nullable HAPPEN_DATE, so a full
        /// timestamp needs both to be parsed and joined.
        /// </summary>
        public string HAPPEN_TIME { get; set; }
        public string HAPPEN_PLACE { get; set; }
        public string EXTUBATION_ANALY { get; set; }
        public string IS_REPEAT { get; set; }
        public string IS_BOUND { get; set; }
        public string PAT_STATUS { get; set; }
        public string SPRIT { get; set; }
        public string ISQUIET { get; set; }
        public string TOOL { get; set; }
        /// <summary>
        /// Scores and counts from here down to PAT_COUNT are strings, so sums and range checks need
        /// parsing first.
        /// </summary>
        public string RASS { get; set; }
        public string SAS { get; set; }
        public string GRADE { get; set; }
        public string WORK_YEAR { get; set; }
        public string PEOPLE_COUNT { get; set; }
        public string PAT_COUNT { get; set; }
    }
}
