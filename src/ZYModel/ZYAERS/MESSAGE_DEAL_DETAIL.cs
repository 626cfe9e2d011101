/*
 * Holds one card-handling notice keyed by card number and the reporter's system user id, all
 * strings like SystemUser.UserSysId.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 卡片处理消息提醒：卡片被处理后提醒原上报人，IS_READ 1已读
    /// </summary>
    public class MESSAGE_DEAL_DETAIL
    {
        public string CARD_NO { get; set; }
        public string CARD_NAME { get; set; }
        public string CARD_STATE { get; set; }
        public string CARD_TYPE { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
    }
}
