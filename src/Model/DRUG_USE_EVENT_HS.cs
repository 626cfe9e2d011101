/*
 * Holds one HS-layout medication-use adverse event report: the patient, which stages of the
 * medication process went wrong, the contributing factors, and the reporter. Its members are plain
 * auto-properties with no checks. Unlike DRUG_ERROR, it has no card state, review opinions or
 * reporter name.
 */
using System;

namespace Model
{
    /// <summary>
    /// 用药不良事件报告卡（HS版），表 DRUG_USE_EVENT_HS
    /// </summary>
    public class DRUG_USE_EVENT_HS
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_PHONE { get; set; }
        public string DIAGNOSE_NAME { get; set; }

        //事件经过
        public string HAPPEN_TIME { get; set; }
        /// <summary>
        /// Each stage from DOCTOR_ORDER_ERROR to UNKNOW is its own string, so several stages can be
        /// flagged at once, and no member marks one of them as primary.
        /// </summary>
        public string DOCTOR_ORDER_ERROR { get; set; }
        public string DOCTOR_INPUT_ERROR { get; set; }
        public string DRUG_DISPENSING_ERROR { get; set; }
        public string TRANSOPRT_ERROR { get; set; }
        public string GIVE_DRUG_ERROR { get; set; }
        public string UNKNOW { get; set; }
        public string GIVE_DRUG_TYPE { get; set; }
        /// <summary>
        /// HAVE and NOHAVE are independent strings, so nothing here stops both, or neither, from
        /// being set.
        /// </summary>
        public string HAVE { get; set; }
        public string NOHAVE { get; set; }
        /// <summary>
        /// OTHER_ONE to OTHER_NINE are nine fixed positional text slots, so a tenth value would
        /// need a new property.
        /// </summary>
        public string OTHER_ONE { get; set; }
        public string OTHER_TWO { get; set; }
        public string OTHER_THREE { get; set; }
        public string OTHER_FOUR { get; set; }
        public string OTHER_FIVE { get; set; }
        public string OTHER_SIX { get; set; }
        public string OTHER_SEVEN { get; set; }
        public string OTHER_EIGHT { get; set; }
        public string OTHER_NINE { get; set; }

        //相关因素
        public string PAT_BEHAVIOR_RELEVANT { get; set; }
        public string WORK_STATE_RELEVANT { get; set; }
        public string PERSON_RELEVANT { get; set; }
        public string DRUG_RELEVANT { get; set; }
        public string COMMUNICATE_RELEVANT { get; set; }
        public string EVENT_AFTER_REASON { get; set; }

        //上报信息
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
    }
}
