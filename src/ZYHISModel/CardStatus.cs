namespace ZYHISModel
{
    /// <summary>
    /// 门诊读卡器卡的状态（OutCards.CardStatus）
    /// </summary>
    public enum CardStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 锁定
        /// </summary>
        Lock = 1,

        /// <summary>
        /// 作废
        /// </summary>
        Delete = 2,

        /// <summary>
        /// 已退卡
        /// </summary>
        Refund = 3
    }
}
