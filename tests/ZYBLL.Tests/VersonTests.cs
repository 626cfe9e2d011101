/*
 * Exercises the version pages over HTTP. Each test creates its own system row directly in the
 * SYSTEMS table, then drives VersonEditAjax.aspx and VersonUpdateShowAjax.aspx with the signed-in
 * user's query and reads the XML replies. Publish creates a version note when autoId is "0" and
 * edits the note with that id otherwise. The tests read each result back through the listing and
 * last-update actions. SystemRow picks one system out of a listing reply, so listings are checked
 * per system rather than by row position.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// VersonEditAjax.aspx：系统与版本列表、发布和修改版本说明；VersonUpdateShowAjax.aspx：最近的更新说明
    /// </summary>
    public class VersonTests
    {
        /// <summary>
        /// 新建系统（版本 1.0.0，启用时间为 SQL 表达式 startTime），返回系统ID
        /// </summary>
        public static string CreateSystem(string startTime)
        {
            // The new id is one past the current maximum but never below 100, and a GUID in the
            // name keeps rows from separate runs apart. startTime is spliced in as raw SQL, so
            // callers pass an expression such as a to_date call, not a quoted value.
            return Site.Sql("INSERT INTO SYSTEMS (SYSID, SYSNAME, SYSVERSION, SYSMEMO, STARTTIME, ISSHOW, ORDERNO) SELECT greatest(max(SYSID) + 1, 100), '测试系统"
                + Guid.NewGuid().ToString("N") + "', '1.0.0', '测试说明', " + startTime + ", 1, 99 FROM SYSTEMS RETURNING SYSID").ToString();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test signs in its own new user and
        /// sends that query with each request.
        /// </summary>
        private readonly string query = LoginTests.SignInNewUser();

        /// <summary>
        /// para names the server action; fields are name/value pairs posted with it.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("VersonEditAjax.aspx", para, query, fields);
        }

        private static XElement SystemRow(string reply, string sysId)
        {
            // Returns null when no row has that SYS_ID, which the tests use to assert that a
            // system is absent; SingleOrDefault throws if two rows share the id.
            return XDocument.Parse(reply).Root.Element("list").Elements("row").SingleOrDefault(r => r.Element("SYS_ID").Value == sysId);
        }

        private string Publish(string sysId, string autoId, string verson, string memo, string html)
        {
            // OldVerson is always sent as 1.0.0, the version CreateSystem gives the system; the
            // returned result is "1" on success.
            return Site.Value(Post("UpdateSystem", "SysId", sysId, "autoId", autoId, "SysName", "测试系统", "OldVerson", "1.0.0", "Verson", verson,
                "UserName", "管理员", "Memo", memo, "Html", html), "result");
        }

        [Fact]
        public void SystemsAreListedWithTheVersionToInstall()
        {
            string sysId = CreateSystem("to_date('2020-01-01', 'yyyy-mm-dd')");
            //系统7的新版本为 1.0.0.1
            Site.Sql("INSERT INTO SYSTEMS (SYSID, SYSNAME, SYSVERSION, STARTTIME, ORDERNO) VALUES (7, '测试系统7', '1.0.0.0', to_date('2020-01-01', 'yyyy-mm-dd'), 99) ON CONFLICT (SYSID) DO UPDATE SET SYSVERSION = '1.0.0.0'");

            string all = Post("QuerySystemDS");
            Assert.Equal("1", Site.Value(all, "result"));
            Assert.Equal("1.0.0", SystemRow(all, sysId).Element("newVerson").Value);
            Assert.Equal("测试说明", SystemRow(all, sysId).Element("SYS_MEMO").Value);
            Assert.Equal("1.0.0.1", SystemRow(all, "7").Element("newVerson").Value);

            string updates = Post("QuerySystemNewDS");
            Assert.Equal("1", Site.Value(updates, "result"));
            Assert.Equal("1.0.0.1", SystemRow(updates, "7").Element("newVerson").Value);
            // The update listing holds system 7 but neither the fresh system nor system 1.
            Assert.Null(SystemRow(updates, sysId));
            Assert.Null(SystemRow(updates, "1"));
        }

        [Fact]
        public void VersionNotesArePublishedAndEdited()
        {
            string sysId = CreateSystem("to_date('2020-01-01', 'yyyy-mm-dd')");
            // Before any note exists for the system, the last-version query answers result 0.
            Assert.Equal("0", Site.Value(Post("QueryLastVerson", "SysId", sysId), "result"));

            Assert.Equal("1", Publish(sysId, "0", "1.1.0", "修复问题", "<p>1.1.0</p>"));
            string last = Post("QueryLastSysUpdate", "SysId", sysId);
            Assert.Equal("1", Site.Value(last, "result"));
            Assert.Equal("1.1.0", Site.Value(last, "SysVersion"));
            Assert.Equal("1.0.0", Site.Value(last, "OldVerson"));
            Assert.Equal("修复问题", Site.Value(last, "Memo"));
            // Publishing also moves the system's own SYS_VERSION to the published version.
            Assert.Equal("1.1.0", SystemRow(Post("QuerySystemDS"), sysId).Element("SYS_VERSION").Value);
            string autoId = Site.Value(last, "AutoId");

            //已有说明时修改这条说明
            Assert.Equal("1", Publish(sysId, autoId, "1.1.1", "修复更多问题", "<p>1.1.1</p>"));
            last = Post("QueryLastSysUpdate", "SysId", sysId);
            // Sending the existing AutoId rewrites that note in place instead of adding a second
            // one.
            Assert.Equal(autoId, Site.Value(last, "AutoId"));
            Assert.Equal("1.1.1", Site.Value(last, "SysVersion"));
            Assert.Equal("修复更多问题", Site.Value(last, "Memo"));

            // ModifyUpdateDesc changes only the HTML; the user name stored when publishing is
            // kept, as the next asserts show.
            Assert.Equal("1", Site.Value(Post("ModifyUpdateDesc", "AutoId", autoId, "Html", "<p>改过的说明</p>"), "result"));
            last = Post("QueryLastVerson", "SysId", sysId);
            Assert.Equal("<p>改过的说明</p>", Site.Value(last, "html"));
            Assert.Equal("管理员", Site.Value(last, "userName"));

            //再发布一版，最近的是新的一条
            Assert.Equal("1", Publish(sysId, "0", "1.2.0", "新功能", "<p>1.2.0</p>"));
            // Publishing with autoId "0" adds a new note, and the last-version query then returns
            // it rather than the edited one.
            Assert.NotEqual(autoId, Site.Value(Post("QueryLastVerson", "SysId", sysId), "autoId"));
        }

        [Fact]
        public void LatestNotesAreShown()
        {
            string sysId = CreateSystem("to_date('2020-01-02', 'yyyy-mm-dd')");
            //没有版本说明时显示系统本身
            string shown = Site.Post("VersonUpdateShowAjax.aspx", "QueryUpdateSystem", query, "sysId", sysId);
            // Without notes, the show page falls back to the system row itself: its version, its
            // memo, a generated html line built from the name, and the start time as createtime in
            // yyyy-MM-dd HH:mm:ss form.
            Assert.Equal("1", Site.Value(shown, "result"));
            Assert.Equal("1.0.0", Site.Value(shown, "verson"));
            Assert.Equal("测试说明", Site.Value(shown, "memo"));
            Assert.Equal("新增系统模块：" + Site.Value(shown, "name"), Site.Value(shown, "html"));
            Assert.Equal("2020-01-02 00:00:00", Site.Value(shown, "createtime"));

            Publish(sysId, "0", "1.1.0", "第一版", "<p>1.1.0</p>");
            Publish(sysId, "0", "1.2.0", "第二版", "<p>1.2.0</p>");
            shown = Site.Post("VersonUpdateShowAjax.aspx", "QueryUpdateSystem", query, "sysId", sysId);
            // With two published notes, the later one is shown.
            Assert.Equal("1.2.0", Site.Value(shown, "verson"));
            Assert.Equal("第二版", Site.Value(shown, "memo"));
            Assert.Equal("<p>1.2.0</p>", Site.Value(shown, "html"));

            // An id with no system answers result 0.
            Assert.Equal("0", Site.Value(Site.Post("VersonUpdateShowAjax.aspx", "QueryUpdateSystem", query, "sysId", "99999999"), "result"));
        }
    }
}
