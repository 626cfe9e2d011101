/*
 * Flat holder for one out-of-hospital adverse-event card, covering event details, reporter contact
 * and registration dates, all as auto-properties with no validation.
 */
using System;

namespace Model
{
    /// <summary>
    /// 院外不良事件报告卡，表 OUT_ADVERSE_EVENT；CARD_ID 流水号，卡片状态为 REPORT_STATE
    /// </summary>
    public class OUT_ADVERSE_EVENT
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// Named REPORT_STATE here, not REPORT_CARD_STATE as on the other cards, so shared
        /// state-handling code must read this property by its own name.
        /// </summary>
        public decimal? REPORT_STATE { get; set; }

        //事件信息
        public string EVENT_NAME { get; set; }
        public DateTime? EVENT_DATE { get; set; }
        public string EVENT_PLACE_NAME { get; set; }
        public string BAD_RESULT { get; set; }
        public string BAD_RESULT_OTHER { get; set; }
        public string EVENT_PASS { get; set; }

        //报告人信息
        public string REPORTER { get; set; }
        public string REPORTER_PHONE { get; set; }
        public string REPORTER_ADDRESS { get; set; }

        //登记信息
        public DateTime? REPORT_DATE { get; set; }
        public DateTime? CREAT_DATE { get; set; }
        public DateTime? LAST_UPDATE_DATE { get; set; }
        public string LAST_UPDATE_BY { get; set; }
    }
}
