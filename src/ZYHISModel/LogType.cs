/*
 * Numbers the card log operation types 1 to 3, stored as int in OutCardsLog.LogType.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 门诊读卡器卡的操作类型（OutCardsLog.LogType）
    /// </summary>
    public enum LogType
    {
        锁定卡 = 1,
        作废 = 2,
        退卡 = 3
    }
}
