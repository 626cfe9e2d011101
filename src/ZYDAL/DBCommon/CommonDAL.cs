/*
 * Exposes ZYComm.GetNewCardNo to data-layer callers, passing the card type, maximum key and
 * current time through unchanged.
 */
using System;
using ZYUtilTools;

namespace ZYDAL.DBCommon
{
    /// <summary>
    /// 数据层的公共方法
    /// </summary>
    public static class CommonDAL
    {
        /// <summary>
        /// 生成新的卡片编号，同 ZYUtilTools.ZYComm.GetNewCardNo
        /// </summary>
        /// <returns>[0]新的ID，[1]卡号</returns>
        public static string[] GetNewCardNo(ReportCardNameType cardType, string maxKey, DateTime now)
        {
            return ZYComm.GetNewCardNo(cardType, maxKey, now);
        }
    }
}
