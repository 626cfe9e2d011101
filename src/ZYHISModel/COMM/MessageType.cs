using System.ComponentModel;

namespace ZYHISModel.COMM
{
    /// <summary>
    /// 消息类别（MessageRecord.MessageClassId），说明为消息标题
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 不良事件上报提醒
        /// </summary>
        [Description("不良事件上报提醒")]
        ReportNoticeName = 80001,

        /// <summary>
        /// 按病人住院号提醒科室的消息
        /// </summary>
        [Description("病人不良事件提醒")]
        hosCodeMessageName = 80002
    }
}
