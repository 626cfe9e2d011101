/*
 * Holds one dated fall risk scoring round. Each factor score and TOTAL_SCORE are strings, and
 * nothing here computes or checks the total.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 跌倒坠床风险评估单的一次评分：各危险因素的分值，TOTAL_SCORE 总分
    /// </summary>
    public class FALL_EVENT_RISK_ASSESS_C
    {
        public string PAT_IN_HOS_CODE { get; set; }
        /// <summary>
        /// Nullable, so ordering rounds by date meets null for rows without a date.
        /// </summary>
        public DateTime? SCORE_DATE { get; set; }
        public string AGE { get; set; }
        public string FALL_HISTORY { get; set; }
        public string BALANCE_ABILITY { get; set; }
        public string MENTALITY { get; set; }
        public string NUTRITION_SLEEP { get; set; }
        public string VISION { get; set; }
        public string EXPRESSIVE_ABILITY { get; set; }
        public string SPECIAL_DRUGS { get; set; }
        public string CHRONIC_DISEASE { get; set; }
        public string URINARY_INCONTINENCE { get; set; }
        public string OTHER_RISK_FACTORS { get; set; }
        public string TOTAL_SCORE { get; set; }
        public string ASSESS_NURSE { get; set; }
    }
}
