/*
 * Holds one scald report as strings plus a child list of injured parts. Each part ties back only
 * through its own CARD_NO, which this class never copies from the parent.
 */
using System.Collections.Generic;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 灼烫事件报告：卡号为类型 灼烫事件报告+日期+序号；SUSPECTED_DRUG_LIST 为烫伤部位（子表，不在本表中）
    /// </summary>
    public class BORN_OR_SCALD_EVENT
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public string HIGH_DANGER_PERSON { get; set; }
        public string OTHER_HIGH_DANGER_PERSON { get; set; }
        public string PAT_AWAREN_BEFORE { get; set; }
        public string PAT_AWAREN { get; set; }
        public string SELF_ABILITY_BEFORE { get; set; }
        public string SELF_ABILITY { get; set; }
        public string BURN_PLACE { get; set; }
        public string OTHER_BURN_PLACE { get; set; }
        public string HEAT_SOURCE { get; set; }
        public string OTHER_HEAT_SOURCE { get; set; }
        public string BORN_DEAL { get; set; }
        public string OTHER_BORN_DEAL { get; set; }
        public string HAVECOMPANY { get; set; }
        public string INFLUNCE_TODAY { get; set; }
        public string OTHER_INFLUNCE_TODAY { get; set; }
        /// <summary>
        /// Starts null, not empty, because no initializer sets it; assign a list before adding
        /// parts or iterating.
        /// </summary>
        public IList<BORN_OR_SCALD_EVENT_PART> SUSPECTED_DRUG_LIST { get; set; }
    }
}
