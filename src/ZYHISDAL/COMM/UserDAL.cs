/*
 * Looks up, lists, counts and updates staff in USERS, and stamps login timestamps on their
 * SYSTEM_USER rows. Single-person lookups read USERS directly. Filtered lists and counts all go
 * through the private Select and Count, which share one filter over VIEW_SYSTEM_USER, so a page
 * and its total agree. The public list overloads differ only in which filters they switch off and
 * whether they page. CreateTS writes the timestamp that GetCurrentTs reads back.
 */
using System;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 人员，表 USERS；按科室、医院、角色查询时用视图 VIEW_SYSTEM_USER
    /// </summary>
    public interface IUserDAL
    {
        User SelectUserByUserCode(string userCode);
        User SelectUserByUserId(string userId);
        User SelectUserByUserSysId(string userSysId);
        DataSet SelectAllUserInfoDs();
        DataSet GetUserByDeptId(string deptId);

        /// <summary>
        /// 条件为-1（字符串为空）时不过滤；userName 匹配工号、输入码或姓名
        /// </summary>
        DataSet SelectAllUserInfoDs(string userName, int userClassId, string hospitalId, string deptId);
        DataSet SelectAllUserInfoDs(string userName, int userClassId, string hospitalId, string deptId, int roleId);

        /// <summary>
        /// goToPage 从1开始，perPageCount 不大于0时不分页
        /// </summary>
        DataSet SelectAllUserInfo(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid, int perPageCount, int goToPage);
        int SelectAllUserCountInfo(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid, int perPageCount, int goToPage);
        DataSet SelectUserKssjbList(string name, string hospitalId, int userPerPageCount, int userGoToPage);
        DataSet SelectUserKssjbList(string name, string deptId, string hospitalId, int userPerPageCount, int userGoToPage);
        int SelectUserCountKssjbList(string name, string hospitalId);
        int SelectUserCountKssjbList(string name, string deptId, string hospitalId);
        bool InsertNewUser(User user);
        DataSet SelectCodeName(string name);
        bool UpdateUser(User user);
        bool UpdateUserWithOutPassWord(User user);

        /// <summary>
        /// 登录：人员的全部系统用户记下新的时间戳（数据库时间距 DateTime.MinValue 的秒数）
        /// </summary>
        string CreateTS(User user);
        string GetCurrentTs(string userId);
        string SelectUserCode();
    }

    public class UserDAL : AbstractDAL, IUserDAL
    {
        /// <summary>
        /// Column list for single-person lookups; callers append the WHERE condition. PASSWORD is
        /// part of the result.
        /// </summary>
        private const string UserSql = "SELECT USERID, USERCODE, USERNAME, PASSWORD, INPUT_CODE FROM USERS WHERE ";
        /// <summary>
        /// Each filter has the form "sentinel OR match", so -1 for a number or an empty string for
        /// text turns it off. The name matches a USERCODE prefix, an INPUT_CODE prefix ignoring
        /// case, or any part of USERNAME.
        /// </summary>
        private const string FilterSql = " FROM VIEW_SYSTEM_USER WHERE (:name = '' OR USERCODE LIKE :name || '%' OR upper(INPUT_CODE) LIKE upper(:name) || '%' OR USERNAME LIKE '%' || :name || '%')"
            + " AND (:userClassId = -1 OR USER_CLASS_ID = :userClassId) AND (:hospitalId = '' OR HOSPITALID = :hospitalId)"
            + " AND (:deptId = '' OR DEPTID = :deptId) AND (:roleId = -1 OR ROLEID = :roleId) AND (:invalid = -1 OR ISSYSINVALID = :invalid)";

        /// <summary>
        /// Pages only when perPageCount &gt; 0, skipping perPageCount * (goToPage - 1) rows.
        /// Example: 20 per page and page 3 skip 40 rows and return rows 41 to 60.
        /// </summary>
        private DataSet Select(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid, int perPageCount, int goToPage)
        {
            string page = perPageCount > 0 ? " OFFSET :skip ROWS FETCH NEXT :size ROWS ONLY" : "";
            // USERSYSID after USERCODE breaks ties between rows sharing a code, so page boundaries
            // do not shift between calls.
            return Query("SELECT *" + FilterSql + " ORDER BY USERCODE, USERSYSID" + page,
                P("name", userName), P("userClassId", userClassId), P("hospitalId", hospitalId), P("deptId", deptId), P("roleId", roleId), P("invalid", invalid),
                P("skip", perPageCount * (goToPage - 1)), P("size", perPageCount));
        }

        /// <summary>
        /// Uses the same filter as Select without paging, which gives the total behind a paged
        /// list.
        /// </summary>
        private int Count(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid)
        {
            return Convert.ToInt32(GetSingle("SELECT count(*)" + FilterSql,
                P("name", userName), P("userClassId", userClassId), P("hospitalId", hospitalId), P("deptId", deptId), P("roleId", roleId), P("invalid", invalid)));
        }

        public User SelectUserByUserCode(string userCode)
        {
            return GetModel<User>(Query(UserSql + "USERCODE = :code", P("code", userCode)));
        }

        public User SelectUserByUserId(string userId)
        {
            return GetModel<User>(Query(UserSql + "USERID = :id", P("id", userId)));
        }

        public User SelectUserByUserSysId(string userSysId)
        {
            // Finds the person through the USERID stored on the given SYSTEM_USER row.
            return GetModel<User>(Query(UserSql + "USERID = (SELECT USERID FROM SYSTEM_USER WHERE USERSYSID = :id)", P("id", userSysId)));
        }

        public DataSet SelectAllUserInfoDs()
        {
            return Query("SELECT USERID, USERCODE, USERNAME, INPUT_CODE, POST_TITLE_ID, USER_CLASS_ID FROM USERS ORDER BY USERCODE");
        }

        public DataSet GetUserByDeptId(string deptId)
        {
            // Sets only the department filter, fixes invalid to 0 and turns paging off.
            return Select("", -1, "", deptId, -1, 0, 0, 1);
        }

        public DataSet SelectAllUserInfoDs(string userName, int userClassId, string hospitalId, string deptId)
        {
            // Invalid and role filters are off, and the result is unpaged.
            return Select(userName, userClassId, hospitalId, deptId, -1, -1, 0, 1);
        }

        public DataSet SelectAllUserInfoDs(string userName, int userClassId, string hospitalId, string deptId, int roleId)
        {
            return Select(userName, userClassId, hospitalId, deptId, roleId, -1, 0, 1);
        }

        public DataSet SelectAllUserInfo(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid, int perPageCount, int goToPage)
        {
            return Select(userName, userClassId, hospitalId, deptId, roleId, invalid, perPageCount, goToPage);
        }

        public int SelectAllUserCountInfo(string userName, int userClassId, string hospitalId, string deptId, int roleId, int invalid, int perPageCount, int goToPage)
        {
            // The paging arguments are ignored; the count covers all matching rows.
            return Count(userName, userClassId, hospitalId, deptId, roleId, invalid);
        }

        public DataSet SelectUserKssjbList(string name, string hospitalId, int userPerPageCount, int userGoToPage)
        {
            // The Kssjb lists always keep invalid = 0 and leave class and role unfiltered.
            return Select(name, -1, hospitalId, "", -1, 0, userPerPageCount, userGoToPage);
        }

        public DataSet SelectUserKssjbList(string name, string deptId, string hospitalId, int userPerPageCount, int userGoToPage)
        {
            return Select(name, -1, hospitalId, deptId, -1, 0, userPerPageCount, userGoToPage);
        }

        public int SelectUserCountKssjbList(string name, string hospitalId)
        {
            // Uses the same filters as the matching SelectUserKssjbList overload, so it returns
            // that list's total.
            return Count(name, -1, hospitalId, "", -1, 0);
        }

        public int SelectUserCountKssjbList(string name, string deptId, string hospitalId)
        {
            return Count(name, -1, hospitalId, deptId, -1, 0);
        }

        public bool InsertNewUser(User user)
        {
            return ExecuteSql("INSERT INTO USERS (USERID, USERCODE, USERNAME, PASSWORD, INPUT_CODE) VALUES (:id, :code, :name, :password, :inputCode)",
                P("id", user.UserId), P("code", user.UserCode), P("name", user.UserName), P("password", user.Password), P("inputCode", user.INPUT_CODE)) > 0;
        }

        public DataSet SelectCodeName(string name)
        {
            // Matches only INPUT_CODE, as a prefix ignoring case, and renames the columns to NAME,
            // CODE and INPUTCODE.
            return Query("SELECT USERNAME AS NAME, USERCODE AS CODE, INPUT_CODE AS INPUTCODE FROM USERS WHERE upper(INPUT_CODE) LIKE upper(:name) || '%' ORDER BY USERCODE", P("name", name));
        }

        public bool UpdateUser(User user)
        {
            return ExecuteSql("UPDATE USERS SET USERCODE = :code, USERNAME = :name, PASSWORD = :password, INPUT_CODE = :inputCode WHERE USERID = :id",
                P("id", user.UserId), P("code", user.UserCode), P("name", user.UserName), P("password", user.Password), P("inputCode", user.INPUT_CODE)) > 0;
        }

        public bool UpdateUserWithOutPassWord(User user)
        {
            // Leaves PASSWORD untouched, unlike UpdateUser.
            return ExecuteSql("UPDATE USERS SET USERCODE = :code, USERNAME = :name, INPUT_CODE = :inputCode WHERE USERID = :id",
                P("id", user.UserId), P("code", user.UserCode), P("name", user.UserName), P("inputCode", user.INPUT_CODE)) > 0;
        }

        public string CreateTS(User user)
        {
            // Takes the time from the database clock, not the client's.
            DateTime now = Convert.ToDateTime(GetSingle("SELECT localtimestamp"));
            // Whole seconds from DateTime.MinValue to that time, as text. For example, a time
            // exactly one day after MinValue gives "86400".
            string tss = ((long)(now - DateTime.MinValue).TotalSeconds).ToString();
            // Every SYSTEM_USER row of the person gets the same value in TSS and NEW_LOGIN_TSS,
            // and TSS_APPEND is cleared. The value is returned whether or not any row was updated.
            ExecuteSql("UPDATE SYSTEM_USER SET TSS = :tss, NEW_LOGIN_TSS = :tss, TSS_APPEND = NULL WHERE USERID = :id", P("tss", tss), P("id", user.UserId));
            return tss;
        }

        public string GetCurrentTs(string userId)
        {
            // Returns the highest TSS across the person's system users. With no rows the max is
            // null, which Convert.ToString turns into an empty string.
            return Convert.ToString(GetSingle("SELECT max(TSS) FROM SYSTEM_USER WHERE USERID = :id", P("id", userId)));
        }

        public string SelectUserCode()
        {
            // Returns the largest USERCODE as text; an empty table gives an empty string.
            return Convert.ToString(GetSingle("SELECT max(USERCODE) FROM USERS"));
        }
    }
}
