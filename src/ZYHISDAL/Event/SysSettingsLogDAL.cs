/*
 * Adds, counts, lists and deletes SYS_SETTINGS_LOG rows; every read and delete passes its optional
 * condition through Where to build the WHERE clause.
 */
using System.Data;
using ZYHISModel.Event;

namespace ZYHISDAL.Event
{
    /// <summary>
    /// 系统参数修改日志 SYS_SETTINGS_LOG
    /// </summary>
    public interface ISysSettingsLogDAL
    {
        bool AddLog(SysSettingsLog model);
        bool Exists(string where);
        DataTable GetLogList(string strWhere);
        bool DeleteList(string strWhere);
    }

    public class SysSettingsLogDAL : AbstractDAL, ISysSettingsLogDAL
    {
        private static string Where(string strWhere)
        {
            // Null or empty gives no clause, so "SETTING_NAME = 'A'" becomes " WHERE SETTING_NAME
            // = 'A'" and "" selects all rows.
            return string.IsNullOrEmpty(strWhere) ? "" : " WHERE " + strWhere;
        }

        public bool AddLog(SysSettingsLog model)
        {
            // LOG_ID and LOG_TIME come from the database sequence and clock, so the model carries
            // only the four values.
            return ExecuteSql("INSERT INTO SYS_SETTINGS_LOG (LOG_ID, SETTING_NAME, OLD_VALUE, NEW_VALUE, USER_SYS_ID, LOG_TIME) VALUES (nextval('SEQ_SYS_SETTINGS_LOG'), :name, :oldValue, :newValue, :userSysId, now())",
                P("name", model.SETTING_NAME), P("oldValue", model.OLD_VALUE), P("newValue", model.NEW_VALUE), P("userSysId", model.USER_SYS_ID)) > 0;
        }

        public bool Exists(string where)
        {
            // The count is compared as text, so any non-zero count gives true.
            return GetSingle("SELECT count(1) FROM SYS_SETTINGS_LOG" + Where(where)).ToString() != "0";
        }

        public DataTable GetLogList(string strWhere)
        {
            return Query("SELECT LOG_ID, SETTING_NAME, OLD_VALUE, NEW_VALUE, USER_SYS_ID, LOG_TIME FROM SYS_SETTINGS_LOG" + Where(strWhere) + " ORDER BY LOG_TIME DESC").Tables[0];
        }

        public bool DeleteList(string strWhere)
        {
            // An empty condition deletes every row in the table.
            ExecuteSql("DELETE FROM SYS_SETTINGS_LOG" + Where(strWhere));
            return true;
        }
    }
}
