/*
 * Searches departments, system users and event types through DeptMentAjax.aspx, parsing the XML
 * reply's list/row elements. Inserted departments use a random uppercase code as the prefix of
 * their id and input code, so only this run's rows can match. Users come from
 * LoginTests.CreateUser, and the sign-in query from LoginTests.SignInNewUser.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// DeptMentAjax.aspx：按输入码（拼音码开头或名称中的文字）查科室、人员、事件类型
    /// </summary>
    public class DeptMentTests
    {
        private readonly string query = LoginTests.SignInNewUser();

        /// <summary>
        /// 返回的下拉列表中每行某列的值
        /// </summary>
        private string[] Lookup(string para, string inputstr, string column)
        {
            // This page replies with XML, not JSON. The rows sit under root/list/row, and the
            // column is read by element name.
            XElement list = XDocument.Parse(Site.Post("DeptMentAjax.aspx", para, query, "inputstr", inputstr)).Root.Element("list");
            return list.Elements("row").Select(r => r.Element(column).Value).ToArray();
        }

        [Fact]
        public void ValidDepartmentsAreFoundByCodeOrName()
        {
            string code = "K" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // Three departments share the code prefix. The second has FLAG_INVALID 1, and each
            // input code adds a letter after the code.
            Site.Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, INPUT_CODE, FLAG_INVALID) VALUES ('" + code + "1', '测试科" + code + "', '1', '" + code + "A', 0), ('"
                + code + "2', '停用科" + code + "', '1', '" + code + "B', 1), ('" + code + "3', '测试二科" + code + "', '1', '" + code + "C', 0)");
            // Lowercase input matches the uppercase input code prefix, and the disabled department
            // is left out.
            Assert.Equal(new[] { code + "1", code + "3" }, Lookup("GetDeptListByInputCode", code.ToLower(), "DEPT_ID"));
            // A name fragment from the middle of the name finds only the department that contains
            // it.
            Assert.Equal(new[] { "测试二科" + code }, Lookup("GetDeptListByInputCode", "二科" + code, "DEPT_NAME"));
            Assert.Contains("信息科", Lookup("GetDeptListByInputCode", "XX", "DEPT_NAME"));
            // Searching by the disabled department's exact name still returns nothing.
            Assert.Empty(Lookup("GetDeptListByInputCode", "停用科" + code, "DEPT_NAME"));
        }

        [Fact]
        public void ValidSystemUsersAreFoundWithTheirDepartments()
        {
            string[] user = LoginTests.CreateUser("pw1", "1001", "1003", "1002");
            // Marking user[3] invalid removes it from the results, leaving user[1] and user[2].
            // Both results are sorted because the order is not checked.
            Site.Sql("UPDATE SYSTEM_USER SET ISSYSINVALID = 1 WHERE USERSYSID = '" + user[3] + "'");
            Assert.Equal(new[] { user[1], user[2] }, Lookup("GetUserListByInputCode", user[0].ToLower(), "USER_SYS_ID").OrderBy(s => s));
            // Each returned user carries the name of its department.
            Assert.Equal(new[] { "信息科", "内科" }.OrderBy(s => s), Lookup("GetUserListByInputCode", "测试" + user[0], "DEPT_NAME").OrderBy(s => s));
        }

        [Fact]
        public void EventTypesAreFoundByName()
        {
            Assert.Equal(new[] { "跌倒/坠床" }, Lookup("GetEventTypeByInputCode", "跌倒", "TYPE_NAME"));
            string[] types = Lookup("GetEventTypeByInputCode", "事件", "TYPE_NAME");
            // Every known name that contains the word is returned, and nothing without it is.
            Assert.Subset(types.ToHashSet(), new[] { "诊疗事件", "手术事件", "医患沟通事件" }.ToHashSet());
            Assert.All(types, t => Assert.Contains("事件", t));
            Assert.Empty(Lookup("GetEventTypeByInputCode", "没有这种事件", "TYPE_NAME"));
        }
    }
}
