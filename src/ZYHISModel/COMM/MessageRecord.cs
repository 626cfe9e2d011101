namespace ZYHISModel.COMM
{
    /// <summary>
    /// 消息记录
    /// </summary>
    public class MessageRecord
    {
    }
}
