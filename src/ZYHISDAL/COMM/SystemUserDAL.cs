/*
 * Data access for system users, where each SYSTEM_USER row gives a USERID one department and role
 * under its own USERSYSID. Lookups read the VIEW_SYSTEM_USER view or SYSTEM_USER joined to USERS,
 * and rows are mapped to SystemUser through ToList or GetModel. Optional filters are bound as
 * parameters and switched off inside the SQL by -1 or an empty string, so each statement text is
 * fixed. A login uses three columns: CreateTSS sets TSS and NEW_LOGIN_TSS and clears TSS_APPEND,
 * UpdateNewLoginTssByUserSysId clears NEW_LOGIN_TSS once, and UpdateTssAppend fills TSS_APPEND.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 系统用户：SYSTEM_USER 表，查询用视图 VIEW_SYSTEM_USER（带人员、科室、角色信息）
    /// </summary>
    public interface ISystemUserDAL
    {
        SystemUser SelectSystemUserById(string systemUserId);
        SystemUser SelectSystemUserByUserIdAddDeptIdAndRoleId(string userId, string deptId, int roleId);
        DataSet SelectInCollectionByRoleIdAndDepId(string deptId, string hospitalId);
        SystemUser SelectSystemUserByIdWithFullInfo(string systemUserId);
        IList<SystemUser> SelectSystemUserByUserId(string userId);
        DataSet SelectSystemUserDsByUserId(string userId);
        DataSet SelectSystemUserListByUserId(string userId, string type);
        bool InsertNewSystemUser(SystemUser systemUser);
        bool UpdateSystemUser(SystemUser systemUser);
        bool ModiSystemUserInvalid(string userId);

        /// <summary>
        /// 批量修改权限，userIdList 形如 ('2000000','2000001')
        /// </summary>
        bool UpdateSystemUserPower(bool isAnesthesia, bool isBlood, bool isExpensiveMed, bool isPoisonMed, bool isOperation, bool isPrescribe, bool isRegister, string userIdList);
        DataSet SelectOneUserPowerInfoByUserSysId(string userSysId);
        DataSet SelectDoctorByInputCode(string inputCode);
        DataSet SelectInDocByInputCode(string inputCode);
        DataSet SelectInDocByInputCode(string inputCode, string deptId);
        DataSet SelectSysUsersByDeptId(string deptId);

        /// <summary>
        /// 条件为-1（字符串为空）时不过滤
        /// </summary>
        DataSet SelectSystemUserDsByCompare(string inputStr, string deptId, int roleId, int postTitleId, int userClassId, int flagInvalid);
        IList<SystemUser> SelectSystemUserListByDeptId(string deptId);
        DataSet SelectPrescribeDoctorByInputCode(string inputCode, string hospitalId);

        /// <summary>
        /// config：1全院，2本科室；roleGroup为-1时不过滤
        /// </summary>
        DataSet SelectSysUsersByHosIdOrDeptIdAndConfig(int config, string sysUserId, string deptId, string hospitalId, int roleGroup);
        DataSet SelectDocRoleUserByUserSysId(string userSysId);
        DataSet SelectSystemUserByInputCodeAndDeptId(string inputCode, string deptId);

        /// <summary>
        /// idStr 为逗号分隔的人员ID
        /// </summary>
        bool SetUserKssjb(string idStr, int kssjb);
        bool SetUserOperGrade(string idStr, int operGrade);
        string SelectUserOrderDrugSelectSetting(string userSysId);

        /// <summary>
        /// 登录后首次打开系统时核对的时间戳，核对一次后清空
        /// </summary>
        string GetNewLoginTssByUserSysId(string userSysId);
        bool UpdateNewLoginTssByUserSysId(string userSysId, string tsCheck);

        /// <summary>
        /// 当前登录时间戳：登录时间距 DateTime.MinValue 的秒数
        /// </summary>
        string GetCurrentTss(string userSysId);
        string CreateTSS(string userSysId);
        bool UpdateTssAppend(string userSysId, string tssAppend);

        /// <summary>
        /// 本次登录后是否已记录附加字段
        /// </summary>
        bool TsVsAppend(string userSysId);
        string GetTsAppend(string userSysId);
        DataSet GetAllSysIndex();

        /// <summary>
        /// 网址属于某权限项时，角色（权限ID）须分配了该权限项
        /// </summary>
        bool CheckViresAccess(string url, string permissionId);
    }

    public class SystemUserDAL : AbstractDAL, ISystemUserDAL
    {
        /// <summary>
        /// The string ends in WHERE, so each caller appends its own condition. The view supplies
        /// the columns the filters below use, such as INPUT_CODE, HOSPITALID and ROLEGROUPID.
        /// </summary>
        private const string ViewSql = "SELECT * FROM VIEW_SYSTEM_USER WHERE ";
        /// <summary>
        /// This is an inner join, so a SYSTEM_USER row with no matching USERS row is not returned.
        /// </summary>
        private const string UserSql = "SELECT S.*, U.USERCODE, U.USERNAME, U.PASSWORD FROM SYSTEM_USER S JOIN USERS U ON U.USERID = S.USERID WHERE ";
        /// <summary>
        /// The shared input-code filter keeps valid users only and upper-cases both sides of a
        /// prefix match, so 'zs' matches 'ZSF'.
        /// </summary>
        private const string InputCodeSql = "ISSYSINVALID = 0 AND upper(INPUT_CODE) LIKE upper(:code) || '%'";

        /// <summary>
        /// Maps every row of the first result table in query order; an empty table gives an empty
        /// list.
        /// </summary>
        private static IList<SystemUser> ToList(DataSet ds)
        {
            IList<SystemUser> list = new List<SystemUser>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(DataRowToModel<SystemUser>(row));
            }
            return list;
        }

        public SystemUser SelectSystemUserById(string systemUserId)
        {
            // Takes USERCODE, USERNAME and PASSWORD from USERS, unlike
            // SelectSystemUserByIdWithFullInfo, which maps the view row.
            return GetModel<SystemUser>(Query(UserSql + "S.USERSYSID = :id", P("id", systemUserId)));
        }

        public SystemUser SelectSystemUserByUserIdAddDeptIdAndRoleId(string userId, string deptId, int roleId)
        {
            return GetModel<SystemUser>(Query("SELECT * FROM SYSTEM_USER WHERE USERID = :userId AND DEPTID = :deptId AND ROLEID = :roleId",
                P("userId", userId), P("deptId", deptId), P("roleId", roleId)));
        }

        public DataSet SelectInCollectionByRoleIdAndDepId(string deptId, string hospitalId)
        {
            return Query(ViewSql + "ACCEPT_ROLE = 2 AND ISSYSINVALID = 0 AND DEPTID = :deptId AND HOSPITALID = :hospitalId",
                P("deptId", deptId), P("hospitalId", hospitalId));
        }

        public SystemUser SelectSystemUserByIdWithFullInfo(string systemUserId)
        {
            return GetModel<SystemUser>(SelectOneUserPowerInfoByUserSysId(systemUserId));
        }

        public IList<SystemUser> SelectSystemUserByUserId(string userId)
        {
            // Returns one SystemUser per department and role assignment of this USERID, ordered by
            // USERSYSID.
            return ToList(Query(UserSql + "S.USERID = :userId ORDER BY USERSYSID", P("userId", userId)));
        }

        public DataSet SelectSystemUserDsByUserId(string userId)
        {
            return Query(ViewSql + "USERID = :userId ORDER BY USERSYSID", P("userId", userId));
        }

        public DataSet SelectSystemUserListByUserId(string userId, string type)
        {
            // An empty type turns off the role-group filter. Otherwise ROLEGROUPID is compared as
            // text, so type '3' matches group 3 but ' 3' matches nothing.
            return Query(ViewSql + "USERID = :userId AND ISSYSINVALID = 0 AND (:type = '' OR CAST(ROLEGROUPID AS varchar(10)) = :type)",
                P("userId", userId), P("type", type));
        }

        public bool InsertNewSystemUser(SystemUser systemUser)
        {
            // The new id is written into the caller's object before the insert, so it stays set
            // even if no row is inserted. No other columns are supplied by this statement.
            systemUser.UserSysId = NextVal("SEQ_SYSTEM_USER").ToString();
            return ExecuteSql("INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES (:id, :userId, :deptId, :roleId)",
                P("id", systemUser.UserSysId), P("userId", systemUser.UserId), P("deptId", systemUser.DeptId), P("roleId", systemUser.RoleId)) > 0;
        }

        public bool UpdateSystemUser(SystemUser systemUser)
        {
            return ExecuteSql("UPDATE SYSTEM_USER SET USERID = :userId, DEPTID = :deptId, ROLEID = :roleId WHERE USERSYSID = :id",
                P("id", systemUser.UserSysId), P("userId", systemUser.UserId), P("deptId", systemUser.DeptId), P("roleId", systemUser.RoleId)) > 0;
        }

        public bool ModiSystemUserInvalid(string userId)
        {
            // The key is USERID, so every department and role row of that user is marked invalid
            // at once. The result is false when the user has none.
            return ExecuteSql("UPDATE SYSTEM_USER SET ISSYSINVALID = 1 WHERE USERID = :userId", P("userId", userId)) > 0;
        }

        public bool UpdateSystemUserPower(bool isAnesthesia, bool isBlood, bool isExpensiveMed, bool isPoisonMed, bool isOperation, bool isPrescribe, bool isRegister, string userIdList)
        {
            // userIdList loses surrounding whitespace and its outer parentheses before CardNoList,
            // so ('2000000','2000001') arrives as '2000000','2000001'. USERID = ANY then matches
            // any element of the list. Each flag is stored as 1 for true and 0 for false.
            return ExecuteSql("UPDATE SYSTEM_USER SET IS_ANESTHESIA = :a, IS_BLOOD = :b, IS_EXPENSIVE_MED = :e, IS_POISON_MED = :p, IS_OPERATION = :o, IS_PRESCRIBE = :pr, IS_REGISTER = :r WHERE USERID = ANY(:ids)",
                P("a", Convert.ToInt32(isAnesthesia)), P("b", Convert.ToInt32(isBlood)), P("e", Convert.ToInt32(isExpensiveMed)), P("p", Convert.ToInt32(isPoisonMed)),
                P("o", Convert.ToInt32(isOperation)), P("pr", Convert.ToInt32(isPrescribe)), P("r", Convert.ToInt32(isRegister)),
                P("ids", CardNoList(userIdList.Trim().Trim('(', ')')))) > 0;
        }

        public DataSet SelectOneUserPowerInfoByUserSysId(string userSysId)
        {
            return Query(ViewSql + "USERSYSID = :id", P("id", userSysId));
        }

        public DataSet SelectDoctorByInputCode(string inputCode)
        {
            return Query(ViewSql + InputCodeSql, P("code", inputCode));
        }

        public DataSet SelectInDocByInputCode(string inputCode)
        {
            return SelectInDocByInputCode(inputCode, "");
        }

        public DataSet SelectInDocByInputCode(string inputCode, string deptId)
        {
            // Besides the input-code filter, rows need DEPT_CLASS_ID = 2. A deptId of '' keeps
            // every department, which is how the one-argument overload calls this.
            return Query(ViewSql + InputCodeSql + " AND DEPT_CLASS_ID = 2 AND (:deptId = '' OR DEPTID = :deptId)", P("code", inputCode), P("deptId", deptId));
        }

        public DataSet SelectSysUsersByDeptId(string deptId)
        {
            return Query(ViewSql + "DEPTID = :deptId ORDER BY USERSYSID", P("deptId", deptId));
        }

        public DataSet SelectSystemUserDsByCompare(string inputStr, string deptId, int roleId, int postTitleId, int userClassId, int flagInvalid)
        {
            // inputStr matches an input-code prefix case-insensitively or any part of USERNAME.
            // Each numeric filter is off at -1, and deptId is off when empty. For example, roleId
            // -1 with flagInvalid 0 lists valid users of any role.
            return Query(ViewSql + "(upper(INPUT_CODE) LIKE upper(:s) || '%' OR USERNAME LIKE '%' || :s || '%') AND (:deptId = '' OR DEPTID = :deptId)"
                + " AND (:roleId = -1 OR ROLEID = :roleId) AND (:postTitleId = -1 OR POST_TITLE_ID = :postTitleId)"
                + " AND (:userClassId = -1 OR USER_CLASS_ID = :userClassId) AND (:invalid = -1 OR ISSYSINVALID = :invalid) ORDER BY USERSYSID",
                P("s", inputStr), P("deptId", deptId), P("roleId", roleId), P("postTitleId", postTitleId), P("userClassId", userClassId), P("invalid", flagInvalid));
        }

        public IList<SystemUser> SelectSystemUserListByDeptId(string deptId)
        {
            // This reads SYSTEM_USER directly, so the models lack the view's extra columns, and
            // invalid rows are left out.
            return ToList(Query("SELECT * FROM SYSTEM_USER WHERE DEPTID = :deptId AND ISSYSINVALID = 0 ORDER BY USERSYSID", P("deptId", deptId)));
        }

        public DataSet SelectPrescribeDoctorByInputCode(string inputCode, string hospitalId)
        {
            return Query(ViewSql + InputCodeSql + " AND IS_PRESCRIBE = 1 AND HOSPITALID = :hospitalId", P("code", inputCode), P("hospitalId", hospitalId));
        }

        public DataSet SelectSysUsersByHosIdOrDeptIdAndConfig(int config, string sysUserId, string deptId, string hospitalId, int roleGroup)
        {
            // The caller's own sysUserId is always excluded. config 1 ignores the department; any
            // other value, not only 2, requires DEPTID = deptId. For example, config 2 with
            // roleGroup -1 lists the other valid users of deptId in that hospital.
            return Query(ViewSql + "ISSYSINVALID = 0 AND USERSYSID <> :id AND HOSPITALID = :hospitalId AND (:config = 1 OR DEPTID = :deptId)"
                + " AND (:roleGroup = -1 OR ROLEGROUPID = :roleGroup) ORDER BY USERSYSID",
                P("id", sysUserId), P("hospitalId", hospitalId), P("config", config), P("deptId", deptId), P("roleGroup", roleGroup));
        }

        public DataSet SelectDocRoleUserByUserSysId(string userSysId)
        {
            // An empty set means this USERSYSID is not flagged IS_PRESCRIBE = 1.
            return Query(ViewSql + "USERSYSID = :id AND IS_PRESCRIBE = 1", P("id", userSysId));
        }

        public DataSet SelectSystemUserByInputCodeAndDeptId(string inputCode, string deptId)
        {
            return Query(ViewSql + InputCodeSql + " AND DEPTID = :deptId", P("code", inputCode), P("deptId", deptId));
        }

        public bool SetUserKssjb(string idStr, int kssjb)
        {
            // Wrapping both the list and the id in commas lets only whole ids match. For example,
            // '12,345' becomes ',12,345,', which contains ',345,' but not ',34,'. An id written
            // after a comma and a space does not match.
            return ExecuteSql("UPDATE SYSTEM_USER SET KSSJB = :kssjb WHERE instr(',' || :ids || ',', ',' || USERID || ',') > 0",
                P("kssjb", kssjb), P("ids", idStr)) > 0;
        }

        public bool SetUserOperGrade(string idStr, int operGrade)
        {
            return ExecuteSql("UPDATE SYSTEM_USER SET OPER_GRADE = :grade WHERE instr(',' || :ids || ',', ',' || USERID || ',') > 0",
                P("grade", operGrade), P("ids", idStr)) > 0;
        }

        public string SelectUserOrderDrugSelectSetting(string userSysId)
        {
            // If GetSingle yields null or DBNull, Convert.ToString turns it into an empty string.
            return Convert.ToString(GetSingle("SELECT ORDER_DRUG_SELECT FROM SYSTEM_USER WHERE USERSYSID = :id", P("id", userSysId)));
        }

        public string GetNewLoginTssByUserSysId(string userSysId)
        {
            // Within this class, NEW_LOGIN_TSS is set only by CreateTSS and cleared only by
            // UpdateNewLoginTssByUserSysId.
            return Convert.ToString(GetSingle("SELECT NEW_LOGIN_TSS FROM SYSTEM_USER WHERE USERSYSID = :id", P("id", userSysId)));
        }

        public bool UpdateNewLoginTssByUserSysId(string userSysId, string tsCheck)
        {
            // The value is cleared only while it still equals tsCheck. A second call, or a stamp
            // from an earlier login, changes no row and returns false.
            return ExecuteSql("UPDATE SYSTEM_USER SET NEW_LOGIN_TSS = NULL WHERE USERSYSID = :id AND NEW_LOGIN_TSS = :tss",
                P("id", userSysId), P("tss", tsCheck)) > 0;
        }

        public string GetCurrentTss(string userSysId)
        {
            return Convert.ToString(GetSingle("SELECT TSS FROM SYSTEM_USER WHERE USERSYSID = :id", P("id", userSysId)));
        }

        public string CreateTSS(string userSysId)
        {
            // The time comes from the database rather than the calling machine's clock.
            DateTime now = Convert.ToDateTime(GetSingle("SELECT localtimestamp"));
            // Gives whole seconds since DateTime.MinValue, with the cast dropping the fraction: a
            // time one day and 1.7 seconds after MinValue gives '86401'.
            string tss = ((long)(now - DateTime.MinValue).TotalSeconds).ToString();
            // One value goes to both TSS and NEW_LOGIN_TSS, and clearing TSS_APPEND makes
            // TsVsAppend false until UpdateTssAppend runs. The row count is not checked, so the
            // stamp is returned even when no row has this USERSYSID.
            ExecuteSql("UPDATE SYSTEM_USER SET TSS = :tss, NEW_LOGIN_TSS = :tss, TSS_APPEND = NULL WHERE USERSYSID = :id",
                P("tss", tss), P("id", userSysId));
            return tss;
        }

        public bool UpdateTssAppend(string userSysId, string tssAppend)
        {
            return ExecuteSql("UPDATE SYSTEM_USER SET TSS_APPEND = :append WHERE USERSYSID = :id", P("append", tssAppend), P("id", userSysId)) > 0;
        }

        public bool TsVsAppend(string userSysId)
        {
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM SYSTEM_USER WHERE USERSYSID = :id AND TSS_APPEND IS NOT NULL", P("id", userSysId))) > 0;
        }

        public string GetTsAppend(string userSysId)
        {
            return Convert.ToString(GetSingle("SELECT TSS_APPEND FROM SYSTEM_USER WHERE USERSYSID = :id", P("id", userSysId)));
        }

        public DataSet GetAllSysIndex()
        {
            return Query("SELECT SYSID, SYSNAME, SYS_INDEX FROM SYSTEMS ORDER BY ORDERNO");
        }

        public bool CheckViresAccess(string url, string permissionId)
        {
            // Counts permission items whose URL occurs, ignoring case, inside url and that are not
            // granted to the role whose ROLEID equals permissionId. Access holds only when that
            // count is 0: a url matching no POPEDOM.URL passes, and a url matching two items needs
            // both granted.
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM POPEDOM P WHERE instr(lower(:url), lower(P.URL)) > 0"
                + " AND NOT EXISTS (SELECT 1 FROM ROLE_SYS_POPEDOM RP JOIN ROLE_SYSTEM RS ON RS.ROLESYSID = RP.ROLESYSID"
                + " WHERE RP.POPEDOMID = P.POPEDOMID AND CAST(RS.ROLEID AS varchar(10)) = :permissionId)",
                P("url", url), P("permissionId", permissionId))) == 0;
        }
    }
}
