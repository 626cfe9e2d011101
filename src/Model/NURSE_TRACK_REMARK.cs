/*
 * One follow-up row for a card, with two entries side by side: the first uses REMARK_DATE,
 * REMARK_CONTENT and REMARKER, and the second uses their S-suffixed twins.
 */
using System;

namespace Model
{
    /// <summary>
    /// 护理追踪记录（卡片的追踪记录、护士意见），按 CARD_NO 属于一张卡片
    /// </summary>
    public class NURSE_TRACK_REMARK
    {
        public string CARD_NO { get; set; }
        public DateTime? REMARK_DATE { get; set; }
        public string REMARK_CONTENT { get; set; }
        public string REMARKER { get; set; }
        public string REMARKER_SYS_ID { get; set; }
        /// <summary>
        /// 第二条追踪记录（医护不良事件）
        /// </summary>
        public DateTime? REMARK_DATES { get; set; }
        /// <summary>
        /// Only the first entry has a system-user ID; the second carries a name only.
        /// </summary>
        public string REMARK_CONTENTS { get; set; }
        public string REMARKERS { get; set; }
        public DateTime? CREAT_DATE { get; set; }
    }
}
