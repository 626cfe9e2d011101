/*
 * Builds a report card number from the card type, a new serial and the database date.
 */
using System;
using ZYBLL.PublicClass;

namespace ZYUtilTools
{
    public static class ZYComm
    {
        /// <summary>
        /// 生成新的卡片编号
        /// </summary>
        /// <param name="cardType">报告卡类型</param>
        /// <param name="maxKey">DAL取得的新序列号</param>
        /// <param name="now">当前数据库时间</param>
        /// <returns>[0]新的ID，[1]卡号：类型编码 + yyyyMMdd + 4位序号；失败时为 {"0",""}</returns>
        public static string[] GetNewCardNo(ReportCardNameType cardType, string maxKey, DateTime now)
        {
            decimal id;
            // Text that is not a number, 0, and negative values all count as failure.
            if (!decimal.TryParse(maxKey, out id) || id <= 0)
            {
                return new string[] { "0", "" };
            }
            string prefix = ZYAERSPubClass.GetGetReportNameType(cardType);
            if (prefix == "")
            {
                prefix = cardType.ToString();
            }
            // Example: id 37 gives prefix + date + "0037"; 12345 keeps all five digits, and "37.0"
            // keeps its scale as "37.0".
            return new string[] { id.ToString(), prefix + now.ToString("yyyyMMdd") + id.ToString().PadLeft(4, '0') };
        }
    }
}
