namespace ZYHISModel.COMM
{
    /// <summary>
    /// 消息类别，表 MESSAGE_CLASS（MessageRecord.MessageClassId 的取值，如 80003 不良事件提示消息、50001 OA消息）
    /// </summary>
    public class MessageClass
    {
        public int? MessageClassId { get; set; }
        public string MessageClassName { get; set; }
    }
}
