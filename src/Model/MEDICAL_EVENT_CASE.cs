using System;

namespace Model
{
    /// <summary>
    /// 不良事件发生情况（原因），按 MEDICAL_CARD_NO 属于一张卡片
    /// </summary>
    public class MEDICAL_EVENT_CASE
    {
        /// <summary>
        /// 所属卡片的卡号
        /// </summary>
        public string MEDICAL_CARD_NO { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        /// <summary>
        /// 事件情况（EVENT_CASE_DICT 的上级项）
        /// </summary>
        public decimal? EVENT_CASE_PARENT_ID { get; set; }
        /// <summary>
        /// 选中的下级项，逗号分隔
        /// </summary>
        public string EVENT_CASE_CHILD { get; set; }
        public string EVENT_CASE_OTHER { get; set; }
    }
}
