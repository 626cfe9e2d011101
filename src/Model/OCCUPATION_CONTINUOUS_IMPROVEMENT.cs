/*
 * One dated analysis entry with an opinion and a result, all optional; OCCUPATION_IN_INFECT
 * collects these in SUSPECTED_CONTINUOUS_LIST.
 */
using System;

namespace Model
{
    /// <summary>
    /// 持续改进（分析意见），按 CARD_NO 属于一张职业暴露或医护不良事件卡片
    /// </summary>
    public class OCCUPATION_CONTINUOUS_IMPROVEMENT
    {
        public string CARD_NO { get; set; }
        public DateTime? ANALY_DATE { get; set; }
        public string ANALY_OPION { get; set; }
        public string ANALY_RESULT { get; set; }
    }
}
