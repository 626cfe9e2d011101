/*
 * Holds one patient's fall risk sheet with its scoring rounds as a child list that starts null.
 * The sheet and each round share only PAT_IN_HOS_CODE, so rounds are matched to their sheet by
 * that code.
 */
using System;
using System.Collections.Generic;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 跌倒坠床风险评估单，表 FALL_EVENT_RISK_ASSESS：每个住院患者（PAT_IN_HOS_CODE）一张；各次评分在 FALL_EVENT_RISK_ASSESS_C
    /// </summary>
    public class FALL_EVENT_RISK_ASSESS
    {
        public string PAT_IN_HOS_CODE { get; set; }
        /// <summary>
        /// Nullable; stays null until a report date is set.
        /// </summary>
        public DateTime? REPORT_DATE { get; set; }
        public string PAT_DEPT { get; set; }
        public string BED_NO { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string DIAGNOSIS { get; set; }
        public string ILLNESS { get; set; }
        public string NURSE_LEVEL { get; set; }
        /// <summary>
        /// Risk factors and both precaution fields are single strings, with no structure imposed
        /// here.
        /// </summary>
        public string RISK_FACTORS { get; set; }
        public string ROUTINE_PRECAUTIONS { get; set; }
        public string TARGET_PREVENTIVE { get; set; }
        public string RESPONSIBLE_NURSE { get; set; }
        public string HEAD_NURSE { get; set; }

        /// <summary>
        /// 各次评分
        /// </summary>
        public IList<FALL_EVENT_RISK_ASSESS_C> FALL_EVENT_RISK_ASSESS_C { get; set; }
    }
}
