namespace TelbeTo.Age
{
    /// <summary>
    /// 年龄单位
    /// </summary>
    public static class AgeUnit
    {
        /// <summary>
        /// 年: 岁
        /// </summary>
        public const string Years = "岁";
        /// <summary>
        /// 月: 月
        /// </summary>
        public const string Month = "月";
        /// <summary>
        /// 天: 天
        /// </summary>
        public const string Day = "天";
        /// <summary>
        /// 时: 小时
        /// </summary>
        public const string Hour = "小时";
        /// <summary>
        /// 分: 分
        /// </summary>
        public const string Minute = "分";
    }
}
