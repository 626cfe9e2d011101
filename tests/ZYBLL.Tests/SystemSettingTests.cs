/*
 * Signs in a fresh user, posts actions to the system-setting and popedom pages, and checks the
 * toolbar, menu bar and right-click XML, the quick-menu HTML and the system-selector HTML that
 * come back. Items flattens any menu XML into parent/name paths, so the menu tests compare one
 * string array. Every request carries the query captured when the test class is built.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// SystemSettingAjax.aspx：按系统用户的角色权限生成工具栏、快捷菜单、菜单栏和右键菜单；PopedomAjax.aspx：系统选择
    /// </summary>
    public class SystemSettingTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test signs in its own new user and
        /// passes that query to every post.
        /// </summary>
        private readonly string query = LoginTests.SignInNewUser();

        /// <summary>
        /// 返回的 xml 中每个菜单项的 "上级/名称"
        /// </summary>
        private string[] Items(string para)
        {
            string xml = Site.Value(Site.Post("SystemSettingAjax.aspx", para, query, "systemuserid", "1"), "xml");
            // Descendants also reaches nested items. When an item's parent has no text attribute
            // the prefix is empty, so a top-level item gives "/首页" and an item under "系统维护" gives
            // "系统维护/版本发布".
            return XDocument.Parse(xml).Root.Descendants("item").Select(i => (i.Parent.Attribute("text") == null ? "" : i.Parent.Attribute("text").Value) + "/" + i.Attribute("text").Value).ToArray();
        }

        [Fact]
        public void ToolBarNestsTheRolesItemsAndFastMenuHasTheFastOnes()
        {
            string xml = Site.Value(Site.Post("SystemSettingAjax.aspx", "QueryToolBarXML", query, "systemuserid", "1"), "xml");
            XElement toolbar = XDocument.Parse(xml).Root;
            Assert.Equal("toolbar", toolbar.Name.LocalName);
            Assert.Equal(new[] { "/首页", "/系统维护", "系统维护/版本发布" }, Items("QueryToolBarXML"));
            // Only top-level elements are searched here; the item that holds children has type
            // buttonSelect.
            Assert.Equal("buttonSelect", toolbar.Elements("item").Single(i => i.Attribute("text").Value == "系统维护").Attribute("type").Value);

            string html = Site.Value(Site.Post("SystemSettingAjax.aspx", "QueryHTMLForFastMenu", query), "html");
            Assert.Contains("<a href=\"/WebIndex.aspx\" title=\"首页\"><img src=\"home.gif\" />首页</a>", html);
            Assert.Contains("版本发布", html);
            // The quick menu lists the leaf items but not the group heading that holds them.
            Assert.DoesNotContain("系统维护", html);
        }

        [Fact]
        public void MenuBarHasAllItemsAndRightClickMenuTheFastOnes()
        {
            Assert.Equal(new[] { "/首页", "/系统维护", "系统维护/版本发布" }, Items("QueryMenuBarXML"));
            // The right-click menu is flat: 版本发布 appears at the top level, without its parent.
            Assert.Equal(new[] { "/首页", "/版本发布" }, Items("QueryRightMenuBarXML"));
        }

        [Fact]
        public void SystemSelectorShowsEverySystemWithItsNote()
        {
            string sysId = VersonTests.CreateSystem("localtimestamp");
            // The created system's name is read back from the table because the HTML cell shows
            // that name.
            string name = Site.Sql("SELECT SYSNAME FROM SYSTEMS WHERE SYSID = " + sysId).ToString();
            string html = Site.Value(Site.Post("PopedomAjax.aspx", "GetSystemSelectHtml", query), "html");
            Assert.StartsWith("<table><tr><td title=", html);
            // A system with an empty note gets an empty title attribute.
            Assert.Contains("<td title=''>医疗不良事件上报系统</td>", html);
            Assert.Contains("<td title='测试说明'>" + name + "</td>", html);
            Assert.EndsWith("</table>", html);
        }
    }
}
