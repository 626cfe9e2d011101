/*
 * Reads and writes the SYSTEMS table and the ROLE_SYSTEM links that assign systems to roles.
 * Single-row reads go through GetModel, so a missing row gives null. The version listings share
 * VersonSql, which renames columns to SYS_ID, SYS_NAME, SYS_VERSION and SYS_MEMO. Writes return
 * true when at least one row changed, except UpdateVerson, which ignores the count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISModel.BrariBex;

namespace ZYHISDAL.BrariBex
{
    /// <summary>
    /// 系统：SYSTEMS 表，ROLE_SYSTEM 角色分配的系统
    /// </summary>
    public interface ISystemDAL
    {
        SystemModel SelectSystemModelById(decimal sysId);
        bool UpdateSystem(SystemModel systemModel);

        /// <summary>
        /// 角色系统ID → 系统；角色没有系统时返回null
        /// </summary>
        Dictionary<decimal, SystemModel> SelectRoleSysIdAndSystemsByRoleId(int roleId);
        bool InsertRelationshipRoleSystem(RoleSystem roleSystem);
        bool UpdateRelationshipRoleSystem(RoleSystem roleSystem);
        RoleSystem SelectRoleSystemByRoleIdAndSysId(int roleId, decimal sysId);
        bool DeleteRelationshipRoleSystem(decimal roleSysId);
        int GetSystemRowsCount();

        /// <summary>
        /// 分页查询，pageIndex 从0开始
        /// </summary>
        DataSet GetSystemsDataSetByPage(string strCondition, int pageSize, int pageIndex);
        DataSet GetSystemsDs();

        /// <summary>
        /// 最近 hoursToNew 小时内更新过版本的系统
        /// </summary>
        DataSet GetNewVersonSystem(int hoursToNew);
        void UpdateVerson(decimal sysId, string verson, DateTime time);
    }

    public class SystemDAL : AbstractDAL, ISystemDAL
    {
        /// <summary>
        /// Ends with a space so that ORDER BY or WHERE can be appended directly.
        /// </summary>
        private const string VersonSql = "SELECT SYSID AS SYS_ID, SYSNAME AS SYS_NAME, SYSVERSION AS SYS_VERSION, SYSMEMO AS SYS_MEMO FROM SYSTEMS ";

        public SystemModel SelectSystemModelById(decimal sysId)
        {
            return GetModel<SystemModel>(Query("SELECT * FROM SYSTEMS WHERE SYSID = :id", P("id", sysId)));
        }

        public bool UpdateSystem(SystemModel systemModel)
        {
            // Every listed column is overwritten, with NULL when a model property is null. IsShow
            // is stored as an integer.
            return ExecuteSql("UPDATE SYSTEMS SET SYSNAME = :name, SYSVERSION = :version, SYSMEMO = :memo, STARTTIME = :startTime, ISSHOW = :isShow, ORDERNO = :orderNo WHERE SYSID = :id",
                P("name", systemModel.SysName), P("version", systemModel.SysVersion), P("memo", systemModel.SysMemo), P("startTime", systemModel.StartTime),
                P("isShow", Convert.ToInt32(systemModel.IsShow)), P("orderNo", systemModel.OrderNo), P("id", systemModel.SysId)) > 0;
        }

        public Dictionary<decimal, SystemModel> SelectRoleSysIdAndSystemsByRoleId(int roleId)
        {
            DataSet ds = Query("SELECT RS.ROLESYSID, S.* FROM ROLE_SYSTEM RS JOIN SYSTEMS S ON S.SYSID = RS.SYSID WHERE RS.ROLEID = :roleId ORDER BY S.ORDERNO",
                P("roleId", roleId));
            if (ds.Tables[0].Rows.Count == 0)
            {
                // No rows gives null rather than an empty dictionary, so callers check for null.
                return null;
            }
            Dictionary<decimal, SystemModel> result = new Dictionary<decimal, SystemModel>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Each row maps ROLESYSID to the system built from the joined SYSTEMS columns.
                result.Add(Convert.ToDecimal(row["ROLESYSID"]), DataRowToModel<SystemModel>(row));
            }
            return result;
        }

        public bool InsertRelationshipRoleSystem(RoleSystem roleSystem)
        {
            // The new ID is written back into the passed object before the insert, so it stays set
            // even if the insert fails.
            roleSystem.RoleSysId = NextVal("SEQ_ROLE_SYSTEM");
            return ExecuteSql("INSERT INTO ROLE_SYSTEM (ROLESYSID, ROLEID, SYSID) VALUES (:id, :roleId, :sysId)",
                P("id", roleSystem.RoleSysId), P("roleId", roleSystem.RoleId), P("sysId", roleSystem.SysId)) > 0;
        }

        public bool UpdateRelationshipRoleSystem(RoleSystem roleSystem)
        {
            return ExecuteSql("UPDATE ROLE_SYSTEM SET ROLEID = :roleId, SYSID = :sysId WHERE ROLESYSID = :id",
                P("id", roleSystem.RoleSysId), P("roleId", roleSystem.RoleId), P("sysId", roleSystem.SysId)) > 0;
        }

        public RoleSystem SelectRoleSystemByRoleIdAndSysId(int roleId, decimal sysId)
        {
            // Returns null when the role has no link to that system.
            return GetModel<RoleSystem>(Query("SELECT * FROM ROLE_SYSTEM WHERE ROLEID = :roleId AND SYSID = :sysId", P("roleId", roleId), P("sysId", sysId)));
        }

        public bool DeleteRelationshipRoleSystem(decimal roleSysId)
        {
            return ExecuteSql("DELETE FROM ROLE_SYSTEM WHERE ROLESYSID = :id", P("id", roleSysId)) > 0;
        }

        public int GetSystemRowsCount()
        {
            // Counts all systems; the paged query's condition does not apply here.
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM SYSTEMS"));
        }

        public DataSet GetSystemsDataSetByPage(string strCondition, int pageSize, int pageIndex)
        {
            string sql = "SELECT * FROM SYSTEMS";
            if (!string.IsNullOrEmpty(strCondition))
            {
                // strCondition is used as the WHERE body with no leading AND, and null or empty
                // lists everything.
                sql += " WHERE " + strCondition;
            }
            // e.g. pageSize 10 and pageIndex 2 skip 20 rows and return rows 21 to 30 in ORDERNO
            // order.
            return Query(sql + " ORDER BY ORDERNO OFFSET :skip ROWS FETCH NEXT :size ROWS ONLY", P("skip", pageSize * pageIndex), P("size", pageSize));
        }

        public DataSet GetSystemsDs()
        {
            return Query(VersonSql + "ORDER BY ORDERNO");
        }

        public DataSet GetNewVersonSystem(int hoursToNew)
        {
            // e.g. 24 keeps systems whose STARTTIME falls within the last 24 hours of the database
            // server's local time.
            return Query(VersonSql + "WHERE STARTTIME >= localtimestamp - :hours * INTERVAL '1 hour' ORDER BY ORDERNO", P("hours", hoursToNew));
        }

        public void UpdateVerson(decimal sysId, string verson, DateTime time)
        {
            // Sets both the version and its start time, and GetNewVersonSystem filters on that
            // start time.
            ExecuteSql("UPDATE SYSTEMS SET SYSVERSION = :version, STARTTIME = :time WHERE SYSID = :id", P("version", verson), P("time", time), P("id", sysId));
        }
    }
}
