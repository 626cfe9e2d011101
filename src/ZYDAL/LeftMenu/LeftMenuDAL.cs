/*
 * Serves the post-login shell from the database: it builds menus filtered by role permissions and
 * switches menus on or off. It also keeps per-user "don't show again" prompt flags, marks messages
 * read, and lists dictionaries and system versions. Each menu query shares one SQL core, MenuSql,
 * which takes the :permision and :userSysId parameters and adds its own parent filter and
 * ordering. Every other method is a single Query or ExecuteSql call.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.LeftMenu
{
    /// <summary>
    /// 登录后的菜单（MENU_LIST）、帮助、版本、提示信息标志、消息已读
    /// </summary>
    public interface ILeftMenuFace
    {
        DataSet GetLeftMenuList(string permision, string userSysId, string ParenMenuId);
        DataSet GetLeftMenuList(string permision, string userSysId);
        DataSet GetTopMenuList(string permision, string userSysId);
        DataSet GetAdverseEventType();
        DataSet GetVersionNummber();
        string JudgeSQLHasThisValue(string PromptMessage);
        bool UpdateSQLHasThisValue(string PromptMessage);
        DataSet GetMenuTreeList(string userSysId);
        DataSet getSelectObject(string strSqlT);
        bool UpdateMenuList(string MenuListNode);
        DataSet GetCardNameToChoose();
        DataSet LoadingParentMenuList();
        DataSet LoadingChildMenuList(string LoginDeptId);
        bool UpdateReadMessage(string messageNo);
    }

    /// <summary>
    /// MenuSql keeps shown menus (MENU_FLAG '1') unless some POPEDOM with a non-empty URL appears,
    /// case-insensitively, inside the menu's URL and that popedom has no ROLE_SYS_POPEDOM row for
    /// the role. The role is :permision when it is non-empty, otherwise the ROLEID of :userSysId.
    /// Example: menu URL "/Card/List.aspx" contains popedom URL "card/list"; if the role lacks that
    /// popedom, the menu drops out. A menu whose URL matches no popedom is always kept. Roles are
    /// compared as varchar(10) text.
    /// </summary>
    public class LeftMenuDAL : AbstractDAL, ILeftMenuFace
    {
        //权限可见的菜单：显示的菜单中，去掉URL受权限项控制而该权限（为空时取用户的角色）未分配的
        private const string MenuSql = "SELECT M.MENU_CODE, M.PAREN_TMENU_ID, M.MENU_TITLE, M.MENU_URL, M.IMAGE FROM MENU_LIST M WHERE M.MENU_FLAG = '1'"
            + " AND NOT EXISTS (SELECT 1 FROM POPEDOM P WHERE P.URL <> '' AND instr(lower(M.MENU_URL), lower(P.URL)) > 0"
            + " AND NOT EXISTS (SELECT 1 FROM ROLE_SYS_POPEDOM RP JOIN ROLE_SYSTEM RS ON RS.ROLESYSID = RP.ROLESYSID WHERE RP.POPEDOMID = P.POPEDOMID"
            + " AND CAST(RS.ROLEID AS varchar(10)) = coalesce(nullif(:permision, ''), (SELECT CAST(ROLEID AS varchar(10)) FROM SYSTEM_USER WHERE USERSYSID = :userSysId))))";

        /// <summary>
        /// 某菜单下权限可见的菜单
        /// </summary>
        public DataSet GetLeftMenuList(string permision, string userSysId, string ParenMenuId)
        {
            // decimal.Parse throws on a non-numeric ParenMenuId, and on null, before any SQL runs.
            return Query(MenuSql + " AND M.PAREN_TMENU_ID = :parent ORDER BY M.MENU_CODE",
                P("permision", permision), P("userSysId", userSysId), P("parent", decimal.Parse(ParenMenuId)));
        }

        /// <summary>
        /// 权限可见的全部菜单
        /// </summary>
        public DataSet GetLeftMenuList(string permision, string userSysId)
        {
            return Query(MenuSql + " ORDER BY M.MENU_CODE", P("permision", permision), P("userSysId", userSysId));
        }

        /// <summary>
        /// 权限可见的顶级菜单
        /// </summary>
        public DataSet GetTopMenuList(string permision, string userSysId)
        {
            // A PAREN_TMENU_ID of 0 marks a top-level menu in this table.
            return Query(MenuSql + " AND M.PAREN_TMENU_ID = 0 ORDER BY M.MENU_CODE", P("permision", permision), P("userSysId", userSysId));
        }

        public DataSet GetMenuTreeList(string userSysId)
        {
            // Passing an empty permission makes MenuSql fall back to the role stored for
            // userSysId.
            return GetLeftMenuList("", userSysId);
        }

        /// <summary>
        /// 不良事件类型（分类）列表
        /// </summary>
        public DataSet GetAdverseEventType()
        {
            return Query("SELECT ADVERSE_EVENT_ID, ADVERSE_EVENT_NAME FROM ADVERSE_EVENT_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        /// <summary>
        /// 可选的卡片类别（顶级）
        /// </summary>
        public DataSet GetCardNameToChoose()
        {
            return Query("SELECT CARD_TYPE_ID, CARD_TYPE_NAME, FIRST_PAGE_ORDER FROM CARD_TYPE_DICT WHERE PARENT_ID = 0 ORDER BY CARD_TYPE_ID");
        }

        /// <summary>
        /// 显示的系统及其版本号
        /// </summary>
        public DataSet GetVersionNummber()
        {
            return Query("SELECT SYSID, SYSNAME, SYSVERSION, STARTTIME FROM SYSTEMS WHERE ISSHOW = 1 ORDER BY ORDERNO");
        }

        /// <summary>
        /// 当前用户是否已设置不再显示该提示信息：1是 0否
        /// </summary>
        public string JudgeSQLHasThisValue(string PromptMessage)
        {
            object count = GetSingle("SELECT COUNT(*) FROM PROMPT_MESSAGE_FLAG WHERE PROMPT_MESSAGE = :message AND USER_SYS_ID = :userSysId",
                P("message", PromptMessage), P("userSysId", HisDataObj.UserSysId));
            // Any non-zero count, even from duplicate flag rows, is reported as "1".
            return count.ToString() == "0" ? "0" : "1";
        }

        /// <summary>
        /// 当前用户不再显示该提示信息
        /// </summary>
        public bool UpdateSQLHasThisValue(string PromptMessage)
        {
            // The NOT EXISTS guard makes repeated calls insert at most one flag per prompt and
            // user. The method reports true whatever ExecuteSql affected.
            ExecuteSql("INSERT INTO PROMPT_MESSAGE_FLAG (PROMPT_MESSAGE, USER_SYS_ID) SELECT :message, :userSysId"
                + " WHERE NOT EXISTS (SELECT 1 FROM PROMPT_MESSAGE_FLAG WHERE PROMPT_MESSAGE = :message AND USER_SYS_ID = :userSysId)",
                P("message", PromptMessage), P("userSysId", HisDataObj.UserSysId));
            return true;
        }

        public DataSet getSelectObject(string strSqlT)
        {
            // Runs the caller's SQL text unchanged.
            return Query(strSqlT);
        }

        /// <summary>
        /// 只显示 MenuListNode（逗号分隔的菜单编号）所列的菜单
        /// </summary>
        public bool UpdateMenuList(string MenuListNode)
        {
            // Every MENU_LIST row is rewritten. Wrapping both the list and the code in commas
            // makes matches whole-code only. Example: codes "1,12" become ",1,12,", which contains
            // ",12," and ",1," but not ",2,". An empty list sets every menu to '0'. Spaces after
            // commas ("1, 12") stop ",12," from matching.
            ExecuteSql("UPDATE MENU_LIST SET MENU_FLAG = CASE WHEN instr(',' || :codes || ',', ',' || MENU_CODE || ',') > 0 THEN '1' ELSE '0' END",
                P("codes", MenuListNode));
            return true;
        }

        /// <summary>
        /// 显示的全部菜单（菜单组及其菜单）
        /// </summary>
        public DataSet LoadingParentMenuList()
        {
            return Query("SELECT MENU_CODE, PAREN_TMENU_ID, MENU_TITLE, MENU_URL, IMAGE FROM MENU_LIST WHERE MENU_FLAG = '1' ORDER BY MENU_CODE");
        }

        /// <summary>
        /// 显示的末级菜单，CHECKED 为1的是科室菜单权限中已有的
        /// </summary>
        public DataSet LoadingChildMenuList(string LoginDeptId)
        {
            // The LEFT JOIN keeps every menu even when the department has no DEPT_PERM_LIST row.
            // D.MENU_CODE is checked with the same comma-wrapped whole-code match as
            // UpdateMenuList. Several permission rows for one department would repeat each menu
            // once per row. MENU_URL IS NOT NULL restricts the list to entries that open a page.
            return Query("SELECT M.MENU_CODE, M.PAREN_TMENU_ID, M.MENU_TITLE, M.MENU_URL,"
                + " CASE WHEN instr(',' || D.MENU_CODE || ',', ',' || M.MENU_CODE || ',') > 0 THEN 1 ELSE 0 END AS CHECKED"
                + " FROM MENU_LIST M LEFT JOIN DEPT_PERM_LIST D ON D.DEPT_ID = :deptId WHERE M.MENU_FLAG = '1' AND M.MENU_URL IS NOT NULL ORDER BY M.MENU_CODE",
                P("deptId", LoginDeptId));
        }

        /// <summary>
        /// 来源卡单编号为 messageNo 的消息置为已读；没有该消息时返回false
        /// </summary>
        public bool UpdateReadMessage(string messageNo)
        {
            // The result is false when no message has that MESSAGE_NO.
            return ExecuteSql("UPDATE ZYARES_MESSAGE SET IS_READ = 1, READ_TIME = now() WHERE MESSAGE_NO = :messageNo", P("messageNo", messageNo)) > 0;
        }
    }
}
