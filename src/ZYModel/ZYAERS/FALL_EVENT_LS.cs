/*
 * Holds one fall report as flat properties without logic: patient fields, then fall details, then
 * the reporting nurses. Reason, place, finding and handling each have a main string and an OTHER_
 * string, stored independently.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 病人跌倒报告（隆生），表 FALL_EVENT_LS；卡号 FLS+日期+序号
    /// </summary>
    public class FALL_EVENT_LS
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_INHOS_CODE { get; set; }
        public string DEPT_NAME { get; set; }
        public string PAT_NAME { get; set; }
        public string SEX_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string BED_NO { get; set; }
        /// <summary>
        /// Admission, fall and report times are nullable DateTime values; each stays null until
        /// set, and none is checked against the others.
        /// </summary>
        public DateTime? PAT_INHOS_TIME { get; set; }
        public string GRADE { get; set; }
        public string IS_HIGH { get; set; }
        public DateTime? FALL_EVENTDATE { get; set; }
        public string FALL_EVENTREASON { get; set; }
        public string OTHER_FALLEVENTREASON { get; set; }
        public string DIAGNOSE { get; set; }
        public string HEALTH_REASON { get; set; }
        /// <summary>
        /// FALL_EVENT_PART and FALL_EVENT_PARTTXT are two separate strings; nothing here derives
        /// one from the other.
        /// </summary>
        public string FALL_EVENT_PART { get; set; }
        public string FALL_EVENT_PARTTXT { get; set; }
        public string FALL_EVENTPLACE { get; set; }
        public string OTHER_FALL_EVENTPLACE { get; set; }
        public string FALL_EVENT_INJURYDGREE { get; set; }
        public string FALL_EVENTFIND { get; set; }
        public string OTHER_FIND { get; set; }
        public string DEAL_FALLEVENT { get; set; }
        public string OTHER_DEAL_FALLEVENT { get; set; }
        public string NURSE { get; set; }
        public string NURSE_MANAGE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
    }
}
