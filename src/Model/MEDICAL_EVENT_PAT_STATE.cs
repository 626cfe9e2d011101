using System;

namespace Model
{
    /// <summary>
    /// 不良事件发生前患者状态，按 MEDICAL_CARD_NO 属于一张卡片
    /// </summary>
    public class MEDICAL_EVENT_PAT_STATE
    {
        /// <summary>
        /// 所属卡片的卡号
        /// </summary>
        public string MEDICAL_CARD_NO { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        /// <summary>
        /// 病人状况（EVENT_PAT_STATE_DICT 的上级项）
        /// </summary>
        public decimal? PAT_STATE_PARENT_ID { get; set; }
        /// <summary>
        /// 选中的下级项
        /// </summary>
        public string PAT_STATE_CHILD { get; set; }
        public string PAT_STATE_OTHER { get; set; }
    }
}
