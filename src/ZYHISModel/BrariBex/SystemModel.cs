/*
 * Holds one SYSTEMS row; StartTime is a non-nullable DateTime, so an unset value is
 * DateTime.MinValue.
 */
using System;

namespace ZYHISModel.BrariBex
{
    /// <summary>
    /// 系统（模块），表 SYSTEMS
    /// </summary>
    public class SystemModel
    {
        public decimal SysId { get; set; }
        public string SysName { get; set; }
        public string SysVersion { get; set; }
        public string SysMemo { get; set; }
        public DateTime StartTime { get; set; }
        public bool IsShow { get; set; }
        public decimal OrderNo { get; set; }
    }
}
