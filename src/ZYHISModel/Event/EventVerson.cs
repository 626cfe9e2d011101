/*
 * Carries one EVENT_VERSON row; InsertEventVerson overwrites AutoId from a sequence, and
 * CreateTime is DateTime.MinValue unless it is set.
 */
using System;

namespace ZYHISModel.Event
{
    /// <summary>
    /// 事件版本（系统更新动态）
    /// </summary>
    public class EventVerson
    {
        public decimal AutoId { get; set; }
        public decimal SysId { get; set; }
        public string SysName { get; set; }
        public string SysVersion { get; set; }
        public string OldVerson { get; set; }
        public string UserName { get; set; }
        public string Memo { get; set; }
        public string Html { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
