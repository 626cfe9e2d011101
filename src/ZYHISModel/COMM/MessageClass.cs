namespace ZYHISModel.COMM
{
    /// <summary>
    /// 消息类别
    /// </summary>
    public class MessageClass
    {
    }
}
