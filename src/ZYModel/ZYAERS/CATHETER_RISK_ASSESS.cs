/*
 * Holds one patient's catheter slippage assessment sheet, with its repeated assessments attached
 * as a child list that starts null. CARD_ID is a string, so ordering or incrementing it as a
 * number needs a conversion first.
 */
using System;
using System.Collections.Generic;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 管路滑脱风险评估单，表 CATHETER_RISK_ASSESS：每个住院患者一张，CARD_ID 为已有最大值加1；
    /// 各次评估在 CATHETER_RISK_ASSESS_COLUMN
    /// </summary>
    public class CATHETER_RISK_ASSESS
    {
        public string CARD_ID { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string DEPT_NAME { get; set; }
        public string BED_NO { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_DIAGNOSE { get; set; }
        /// <summary>
        /// Nullable; an unknown admission time stays null.
        /// </summary>
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        public string PREVETION { get; set; }
        public string OTHER_PREVETION { get; set; }
        /// <summary>
        /// IS_HAPPEN and IS_REPORT are strings rather than bools, so their allowed values are
        /// whatever callers write.
        /// </summary>
        public string IS_HAPPEN { get; set; }
        public string CATHETER_NAME { get; set; }
        public string IS_REPORT { get; set; }
        public string NURSE_SIGN { get; set; }
        public string NURSE_MANA { get; set; }

        /// <summary>
        /// 各次评估
        /// </summary>
        public IList<CATHETER_RISK_ASSESS_COLUMN> COLUMN_LIST { get; set; }
    }
}
