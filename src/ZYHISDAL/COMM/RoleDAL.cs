/*
 * Reads and writes roles in the ROLE table, where ROLEID is supplied by the caller rather than
 * generated. SelectRoleId reports the current maximum id.
 */
using System;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 角色，表 ROLE；ROLEGROUPID 1 为护理角色
    /// </summary>
    public interface IRoleDAL
    {
        Role SelectRoleById(int roleId);
        bool InsertNewRole(Role role);
        bool UpdateRole(Role role);
        DataSet SelectRoleInfo();
        DataSet SelectNurseRoleInfo();
        int SelectRoleId();
    }

    public class RoleDAL : AbstractDAL, IRoleDAL
    {
        public Role SelectRoleById(int roleId)
        {
            return GetModel<Role>(Query("SELECT * FROM ROLE WHERE ROLEID = :id", P("id", roleId)));
        }

        public bool InsertNewRole(Role role)
        {
            // ROLEID comes from the model, and no sequence is used.
            return ExecuteSql("INSERT INTO ROLE (ROLEID, ROLENAME, ROLEGROUPID) VALUES (:id, :name, :groupId)",
                P("id", role.RoleId), P("name", role.RoleName), P("groupId", role.RoleGroupId)) > 0;
        }

        public bool UpdateRole(Role role)
        {
            // ROLEID picks the row and is never changed; returns false when no role has that id.
            return ExecuteSql("UPDATE ROLE SET ROLENAME = :name, ROLEGROUPID = :groupId WHERE ROLEID = :id",
                P("id", role.RoleId), P("name", role.RoleName), P("groupId", role.RoleGroupId)) > 0;
        }

        public DataSet SelectRoleInfo()
        {
            return Query("SELECT * FROM ROLE ORDER BY ROLEID");
        }

        public DataSet SelectNurseRoleInfo()
        {
            // Same listing as SelectRoleInfo, kept to group 1.
            return Query("SELECT * FROM ROLE WHERE ROLEGROUPID = 1 ORDER BY ROLEID");
        }

        public int SelectRoleId()
        {
            // coalesce turns an empty table into 0 instead of null.
            return Convert.ToInt32(GetSingle("SELECT coalesce(max(ROLEID), 0) FROM ROLE"));
        }
    }
}
