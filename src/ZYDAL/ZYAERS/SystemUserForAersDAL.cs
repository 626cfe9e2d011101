/*
 * Reads the logged-in user's record and role from the SYSTEM_USER_INFO view by user ID. For an
 * unknown user, SelectSystemUserInfoById gives null and SelectPermissionIdByUserSysId gives an
 * empty string.
 */
using System;
using Model;
using ZYHISDAL;

namespace ZYDAL.ZYAERS
{
    /// <summary>
    /// 不良事件系统的登录用户：视图 SYSTEM_USER_INFO（有效的系统用户，PERMISSION_ID 即角色ID）
    /// </summary>
    public interface ISystemUserForAersDAL
    {
        SYSTEM_USER_INFO SelectSystemUserInfoById(string userSysId);
        string SelectPermissionIdByUserSysId(string userSysId);
    }

    public class SystemUserForAersDAL : AbstractDAL, ISystemUserForAersDAL
    {
        public SYSTEM_USER_INFO SelectSystemUserInfoById(string userSysId)
        {
            // GetModel maps the first row by matching upper-cased property names to columns.
            return GetModel<SYSTEM_USER_INFO>(Query("SELECT * FROM SYSTEM_USER_INFO WHERE USER_SYS_ID = :id", P("id", userSysId)));
        }

        public string SelectPermissionIdByUserSysId(string userSysId)
        {
            return Convert.ToString(GetSingle("SELECT PERMISSION_ID FROM SYSTEM_USER_INFO WHERE USER_SYS_ID = :id", P("id", userSysId)));
        }
    }
}
