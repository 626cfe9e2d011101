/*
 * Holds one catheter slippage report as flat properties. The only non-string values are the
 * nullable id and the slip, operation and re-placement dates. Several answers pair a choice with
 * an OTHER_ string, and the two are stored independently.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 置管滑脱事件报告：卡号为类型 置管滑脱事件报告+日期+序号
    /// </summary>
    public class PY_CATHETER_SLIPPAGE
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public string CATHETERTYPE { get; set; }
        public string CATHETER { get; set; }
        public string OTHER_CATHETER { get; set; }
        public DateTime? PUT_SLIPEDATE { get; set; }
        public string CATHETER_DANGER_ANALY { get; set; }
        /// <summary>
        /// ISOPER, OPER_NAME and OPER_DATE are separate; nothing here checks that a name or date
        /// agrees with the flag.
        /// </summary>
        public string ISOPER { get; set; }
        public string OPER_NAME { get; set; }
        public DateTime? OPER_DATE { get; set; }
        /// <summary>
        /// REPUT and RE_PUTDATE are likewise not tied together.
        /// </summary>
        public string REPUT { get; set; }
        public DateTime? RE_PUTDATE { get; set; }
        public string SECOND { get; set; }
        public string AWAREN { get; set; }
        public string SELFAB { get; set; }
        public string PAT_STATE { get; set; }
        public string OTHER_PAT_STATE { get; set; }
        public string BOUND { get; set; }
        public string COMPANY { get; set; }
        public string PAT_QUIET { get; set; }
        public string SCORE_TOOL { get; set; }
        /// <summary>
        /// A string kept next to SCORE_TOOL; no code here computes it.
        /// </summary>
        public string SCORE { get; set; }
        public string MAIN_REASON { get; set; }
        public string OTHER_REASON { get; set; }
        public string METHOD { get; set; }
        public string OTHER_METHOD { get; set; }
        public string TOGETHER_ILL { get; set; }
        public string BLOOD { get; set; }
        public string OTHER_ILL { get; set; }
        public string DEAL_CATHETER { get; set; }
        public string DRUG { get; set; }
        public string RIS { get; set; }
        public string OTHER_DEAL_CATHETER { get; set; }
    }
}
