/*
 * Hands out four-digit serial numbers that restart each day, kept in a counter row of SERIAL_LIST.
 * The row's stored date and count are read and locked, then the count is raised or restarted, both
 * values are written back, and the count is returned padded with zeros.
 */
using System;
using System.Data;
using ZYHISDAL;

namespace ZYDAL.PublicClass
{
    public interface IZYAERSPubClass
    {
        string GetSerialNumberByAutoId(string getDBaseTime, string cardId);
    }

    public class ZYAERSPubClassDAL : AbstractDAL, IZYAERSPubClass
    {
        /// <summary>
        /// 按流水号表的当天序号生成4位流水号，日期变化后从1开始；没有该流水号时返回 nohas
        /// </summary>
        /// <param name="getDBaseTime">当前日期 yyyy-MM-dd</param>
        /// <param name="cardId">流水号表 AUTO_ID</param>
        public string GetSerialNumberByAutoId(string getDBaseTime, string cardId)
        {
            DataSet ds = Query("SELECT SERIAL_DATE, SERIAL_NUMBER FROM SERIAL_LIST WHERE AUTO_ID = :id FOR UPDATE", P("id", cardId));
            // A missing AUTO_ID is reported by the literal "nohas" instead of an exception, so
            // callers must test for that value.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return "nohas";
            }
            DataRow row = ds.Tables[0].Rows[0];
            // Dates are compared as text. With a stored count of 7 and the same day string, the
            // result is 8; any other day string restarts the count at 1.
            decimal number = row["SERIAL_DATE"].ToString() == getDBaseTime ? Convert.ToDecimal(row["SERIAL_NUMBER"]) + 1 : 1;
            ExecuteSql("UPDATE SERIAL_LIST SET SERIAL_DATE = :day, SERIAL_NUMBER = :num WHERE AUTO_ID = :id",
                P("day", getDBaseTime), P("num", number), P("id", cardId));
            // PadLeft only widens a value: 8 becomes "0008", while 12345 stays "12345" with five
            // digits.
            return number.ToString().PadLeft(4, '0');
        }
    }
}
