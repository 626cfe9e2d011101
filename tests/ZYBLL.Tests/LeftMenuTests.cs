/*
 * Tests LeftMenuAjax.aspx using a signed-in session. Each test posts an action name and field
 * pairs through Post, which adds the signIn value captured for the test instance, and then checks
 * fields of the reply. The menu test inserts its own permission-controlled menu under a random URL
 * and removes it in finally, so repeated runs start from the same menu rows. Replies are read as
 * XML: Rows walks a list of row elements, and menu markup is wrapped in a ul element so it can be
 * parsed as one tree.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// LeftMenuAjax.aspx：登录后按权限加载的菜单、提示信息标志、帮助、版本、事件类型、消息已读
    /// </summary>
    public class LeftMenuTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so Site.SignIn runs once per test and every
        /// Post below passes its result along.
        /// </summary>
        private readonly string signIn = Site.SignIn();

        /// <summary>
        /// fields alternate between names and values, e.g. ("messageNo", "ME1") is one field named
        /// messageNo with value ME1.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("LeftMenuAjax.aspx", para, signIn, fields);
        }

        /// <summary>
        /// Takes the root's child named list, then the text of column in each row child, in
        /// document order. A missing list or column element throws instead of giving an empty
        /// result.
        /// </summary>
        private static string[] Rows(string reply, string list, string column)
        {
            return XDocument.Parse(reply).Root.Element(list).Elements("row").Select(r => r.Element(column).Value).ToArray();
        }

        [Fact]
        public void MenusFollowThePermissionAndTheDepartment()
        {
            //受权限项控制的菜单：只分配给管理员（角色10）
            string url = "Test/" + Guid.NewGuid().ToString("N") + ".aspx";
            // MENU_CODE is one more than the largest code under parent 1003001, and the POPEDOM
            // row gets MAX+1. The third statement links the newest POPEDOMID to ROLESYSID 1, so
            // the three inserts must run in this order.
            Site.Sql("INSERT INTO MENU_LIST (MENU_CODE, PAREN_TMENU_ID, MENU_TITLE, MENU_URL, MENU_FLAG) VALUES ((SELECT MAX(MENU_CODE) + 1 FROM MENU_LIST WHERE PAREN_TMENU_ID = 1003001), 1003001, '受控菜单', '" + url + "', '1');"
                + "INSERT INTO POPEDOM (POPEDOMID, SYSID, POPEDOMNAME, URL) VALUES ((SELECT MAX(POPEDOMID) + 1 FROM POPEDOM), 1, '受控菜单', '" + url + "');"
                + "INSERT INTO ROLE_SYS_POPEDOM (ROLESYSID, POPEDOMID) VALUES (1, (SELECT MAX(POPEDOMID) FROM POPEDOM))");
            try
            {
                // A random 8-character department id has no DEPT_PERM_LIST rows until the insert
                // further down, so tree_list starts as "not".
                string deptId = Guid.NewGuid().ToString("N").Substring(0, 8);

                string admin = Post("GetLeftMenuList", "permision", "10", "userDeptId", deptId, "ParenMenuId", "1003");
                string menus = Site.Value(admin, "MenuTreeJson");
                Assert.Contains("<h4><i class='iconfont icon-zidian'/>基础数据", menus);
                Assert.Contains("<a name='GetDictData/DictMaintain.aspx' url = '字典维护' id='1003001001'>字典维护</a>", menus);
                Assert.Contains("<a name='" + url + "'", menus);
                //整段菜单是完整的标记
                Assert.NotEmpty(XDocument.Parse("<ul>" + menus + "</ul>").Root.Elements("li"));
                Assert.Equal("not", Site.Value(admin, "tree_list"));
                //普通用户看不到受控菜单；没有下级菜单的组不显示
                Assert.DoesNotContain(url, Site.Value(Post("GetLeftMenuList", "permision", "1", "userDeptId", deptId, "ParenMenuId", "1003"), "MenuTreeJson"));
                Assert.DoesNotContain("基础数据", Site.Value(Post("GetLeftMenuList", "permision", "10", "userDeptId", deptId, "ParenMenuId", "1002"), "MenuTreeJson"));
                //未给 ParenMenuId 时为不良事件菜单；科室菜单权限随之返回
                Site.Sql("INSERT INTO DEPT_PERM_LIST (DEPT_ID, MENU_CODE) VALUES ('" + deptId + "', '1001001001')");
                string report = Post("GetLeftMenuList", "permision", "10", "userDeptId", deptId, "ParenMenuId", "");
                Assert.Contains("医疗不良事件", Site.Value(report, "MenuTreeJson"));
                // tree_list now echoes the one menu code granted to deptId.
                Assert.Equal("1001001001", Site.Value(report, "tree_list"));

                string top = Site.Value(Post("GetTopMenuList", "permision", "10"), "TopMenuJson");
                // Top menu ids are read from each li's id attribute and compared in order.
                Assert.Equal(new[] { "1001", "1002", "1003", "1005" }, XDocument.Parse("<ul>" + top + "</ul>").Root.Elements("li").Select(li => li.Attribute("id").Value));

                //科室菜单权限设置页：全部菜单组，及勾选了的末级菜单
                Assert.Contains("<h4><i class='iconfont icon-shezhi'/>系统管理", Site.Value(Post("LoadingParentMenuList"), "list"));
                JArray children = JArray.Parse(Site.Value(Post("LoadingChildMenuList", "LoginDeptId", deptId), "list"));
                // CHECKED is "1" only for the code granted to deptId. The controlled menu is still
                // listed among the children.
                Assert.Equal(new[] { "1001001001" }, children.Where(c => (string)c["CHECKED"] == "1").Select(c => (string)c["MENU_CODE"]));
                Assert.Contains(children, c => (string)c["MENU_URL"] == url);
            }
            finally
            {
                // Cleanup is keyed on the random URL. The role link is deleted first, while the
                // POPEDOM row it looks up still exists.
                Site.Sql("DELETE FROM ROLE_SYS_POPEDOM WHERE POPEDOMID IN (SELECT POPEDOMID FROM POPEDOM WHERE URL = '" + url + "');"
                    + "DELETE FROM POPEDOM WHERE URL = '" + url + "'; DELETE FROM MENU_LIST WHERE MENU_URL = '" + url + "'");
            }
        }

        [Fact]
        public void PromptMessageIsFlaggedOncePerUser()
        {
            // The random suffix makes the prompt text new to the database, so the first check must
            // read "0".
            string prompt = "提示" + Guid.NewGuid().ToString("N");
            Assert.Equal("0", Site.Value(Post("JudgeSQLHasThisValue", "PromptMessage", prompt), "result"));
            Assert.Equal("ok", Site.Value(Post("UpdateSQLHasThisValue", "PromptMessage", prompt), "result"));
            // The second update still answers ok, but the count below shows a single flag row for
            // USER_SYS_ID 1.
            Assert.Equal("ok", Site.Value(Post("UpdateSQLHasThisValue", "PromptMessage", prompt), "result"));
            Assert.Equal("1", Site.Value(Post("JudgeSQLHasThisValue", "PromptMessage", prompt), "result"));
            Assert.Equal(1L, Site.Sql("SELECT COUNT(*) FROM PROMPT_MESSAGE_FLAG WHERE PROMPT_MESSAGE = '" + prompt + "' AND USER_SYS_ID = '1'"));
        }

        [Fact]
        public void HelpVersionAndEventTypes()
        {
            string help = Post("GetHelp");
            Assert.Equal("ok", Site.Value(help, "result"));
            // Titles are compared in reply order, so the order of the two help rows matters.
            Assert.Equal(new[] { "上报操作说明", "管理员操作说明" }, Rows(help, "HelpInfo", "MENU_TITLE"));

            string version = Post("GetVersionData");
            Assert.Equal("ok", Site.Value(version, "result"));
            Assert.Contains("医疗不良事件上报系统", Rows(version, "versionData", "SYSNAME"));

            // Only the first three event type names are compared, in order. Further rows may
            // follow.
            Assert.Equal(new[] { "医疗事件", "护理事件", "药品事件" }, Rows(Post("GetAdverseEventType"), "list", "ADVERSE_EVENT_NAME").Take(3));
        }

        [Fact]
        public void MessageIsMarkedRead()
        {
            string messageNo = "ME" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The message is inserted without IS_READ, for receiving department 1001.
            Site.Sql("INSERT INTO ZYARES_MESSAGE (MESSAGE_ID, MESSAGE_NO, RECEIVE_DEPT_ID, MESSAGE_CONTENT, SEND_TIME) VALUES (nextval('SEQ_ZYARES_MESSAGE'), '" + messageNo + "', '1001', '新的不良事件', now())");
            Assert.Equal("ok", Site.Value(Post("ReadMessage", "messageNo", messageNo), "result"));
            // IS_READ comes back as a decimal, hence 1m. A number with an extra X gives "notok".
            Assert.Equal(1m, Site.Sql("SELECT IS_READ FROM ZYARES_MESSAGE WHERE MESSAGE_NO = '" + messageNo + "'"));
            Assert.Equal("notok", Site.Value(Post("ReadMessage", "messageNo", messageNo + "X"), "result"));
        }
    }
}
