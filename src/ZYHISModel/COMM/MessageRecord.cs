/*
 * Carries one MESSAGE_RECORD row. Every value-type property is nullable, so a field left unset
 * stays null rather than becoming 0 or DateTime.MinValue. MessageClassId has the same int? type as
 * MessageClass.MessageClassId.
 */
using System;

namespace ZYHISModel.COMM
{
    /// <summary>
    /// 消息记录，表 MESSAGE_RECORD（列名为属性名按单词加下划线，如 MessageClassId 为 MESSAGE_CLASS_ID）
    /// </summary>
    public class MessageRecord
    {
        public decimal? AutoId { get; set; }
        public int? MessageClassId { get; set; }
        public string MessageTitle { get; set; }
        public string MessageContent { get; set; }
        public string MessageContentIdVarchar { get; set; }
        /// <summary>
        /// 消息状态：1未处理
        /// </summary>
        public string MessageStatus { get; set; }
        /// <summary>
        /// 发送对象：1用户 10科室 100护士站 1000所有人
        /// </summary>
        public int? MessageToType { get; set; }
        public string UserSysId { get; set; }
        public string DeptId { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Reader { get; set; }
        public DateTime? ReadTime { get; set; }
        public string SourceUser { get; set; }
        public string SourceDept { get; set; }
        /// <summary>
        /// 接收人的HIS用户ID（多个逗号分隔）
        /// </summary>
        public string USER_ID { get; set; }
        /// <summary>
        /// OA消息：对应的消息记录ID
        /// </summary>
        public decimal? COMM_AUTO_ID { get; set; }
        /// <summary>
        /// These and the two properties above keep upper-case, column-style names, unlike the
        /// Pascal-case properties earlier.
        /// </summary>
        public decimal? FLAG_AUDIT { get; set; }
        public decimal? CLEAR_STATUS { get; set; }
        public string MESSAGE_KEYWORD { get; set; }
        public decimal? MESSAGE_KEYID { get; set; }
        public string MESSAGE_RESULT { get; set; }
        public decimal? MESSAGE_RELA_ID { get; set; }
        public string DELFLAG { get; set; }
    }
}
