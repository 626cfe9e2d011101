/*
 * Writes error records to ERROR_LOG through a private AbstractDAL subclass; the Exception overload
 * turns the exception into text and hands it to the string overload, which catches any insert
 * failure and prints it to standard error instead.
 */
using System;

namespace ZYHISDAL
{
    /// <summary>
    /// 错误日志，写入 ERROR_LOG 表，自身不抛出异常
    /// </summary>
    public static class ErrorLog
    {
        public static void AddErrorLog(string type, Exception ex, string source)
        {
            // A null exception is stored as empty text; otherwise ToString supplies type, message
            // and stack trace.
            AddErrorLog(type, ex == null ? "" : ex.ToString(), source);
        }

        public static void AddErrorLog(string type, string exText, string message)
        {
            try
            {
                new ErrorLogDAL().Insert(type, exText, message);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ErrorLog " + type + " " + message + ": " + exText + " / " + e.Message);
            }
        }

        private class ErrorLogDAL : AbstractDAL
        {
            public void Insert(string type, string exText, string message)
            {
                ExecuteSql("INSERT INTO ERROR_LOG(LOG_TYPE, LOG_TEXT, LOG_SOURCE, LOG_DATE) VALUES(:type, :text, :source, now())",
                    P("type", type), P("text", exText), P("source", message));
            }
        }
    }
}
