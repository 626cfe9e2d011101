/*
 * Stores and reads EVENT_VERSON rows through AbstractDAL. Every statement uses the shared Columns
 * list, inserts take their AUTOID from a sequence, and both list queries sort newest first, so the
 * latest version of a system is the first row.
 */
using System.Data;
using ZYHISModel.Event;

namespace ZYHISDAL.Event
{
    /// <summary>
    /// 事件版本 EVENT_VERSON
    /// </summary>
    public interface IEventVersonDAL
    {
        bool InsertEventVerson(EventVerson model);
        bool UpdateEventVerson(EventVerson model);
        EventVerson SelectEventVersonById(decimal id);
        /// <summary>
        /// 系统最近一次的版本
        /// </summary>
        EventVerson SelectEventVersonBySysId(decimal sysId);
        DataSet SelectEventVersonDsBySysId(decimal sysId);
        DataSet SelectEventVersonDS();
    }

    public class EventVersonDAL : AbstractDAL, IEventVersonDAL
    {
        /// <summary>
        /// This order must match the VALUES list in InsertEventVerson.
        /// </summary>
        private const string Columns = "AUTOID, SYSID, SYSNAME, SYSVERSION, OLDVERSON, USERNAME, MEMO, HTML, CREATETIME";

        public bool InsertEventVerson(EventVerson model)
        {
            // Writing the new id back to the model lets the caller read it after the insert.
            model.AutoId = NextVal("SEQ_EVENT_VERSON");
            return ExecuteSql("INSERT INTO EVENT_VERSON (" + Columns + ") VALUES (:id, :sysId, :sysName, :sysVersion, :oldVerson, :userName, :memo, :html, :createTime)",
                P("id", model.AutoId), P("sysId", model.SysId), P("sysName", model.SysName), P("sysVersion", model.SysVersion),
                P("oldVerson", model.OldVerson), P("userName", model.UserName), P("memo", model.Memo), P("html", model.Html),
                P("createTime", model.CreateTime)) > 0;
        }

        public bool UpdateEventVerson(EventVerson model)
        {
            // Overwrites every column, CREATETIME included, of the row with the model's AutoId;
            // returns false when no row has that id.
            return ExecuteSql("UPDATE EVENT_VERSON SET SYSID = :sysId, SYSNAME = :sysName, SYSVERSION = :sysVersion, OLDVERSON = :oldVerson, USERNAME = :userName, MEMO = :memo, HTML = :html, CREATETIME = :createTime WHERE AUTOID = :id",
                P("id", model.AutoId), P("sysId", model.SysId), P("sysName", model.SysName), P("sysVersion", model.SysVersion),
                P("oldVerson", model.OldVerson), P("userName", model.UserName), P("memo", model.Memo), P("html", model.Html),
                P("createTime", model.CreateTime)) > 0;
        }

        public EventVerson SelectEventVersonById(decimal id)
        {
            return GetModel<EventVerson>(Query("SELECT " + Columns + " FROM EVENT_VERSON WHERE AUTOID = :id", P("id", id)));
        }

        public EventVerson SelectEventVersonBySysId(decimal sysId)
        {
            // Reuses the newest-first query, so the model is built from data whose first row is
            // the latest version for that system.
            return GetModel<EventVerson>(SelectEventVersonDsBySysId(sysId));
        }

        public DataSet SelectEventVersonDsBySysId(decimal sysId)
        {
            // AUTOID DESC breaks ties between rows with the same CREATETIME, keeping the order
            // stable.
            return Query("SELECT " + Columns + " FROM EVENT_VERSON WHERE SYSID = :sysId ORDER BY CREATETIME DESC, AUTOID DESC", P("sysId", sysId));
        }

        public DataSet SelectEventVersonDS()
        {
            return Query("SELECT " + Columns + " FROM EVENT_VERSON ORDER BY CREATETIME DESC, AUTOID DESC");
        }
    }
}
