/*
 * Tests sign-in and user endpoints against real rows. CreateUser inserts a USERS row holding the
 * upper-case MD5 of the password, plus one SYSTEM_USER per department. SignIn then posts the code
 * and the plain password to ExecCheckLogin. Query turns the first info row of a successful reply
 * into the userSysId and tsCheck pair that later UserAjax.aspx calls need, so a sign-in must come
 * before those calls. Sign-in answers 1 on success, 2 for an unknown user, 3 for a wrong password
 * and 5 when there is no system. Every user code is random, so runs do not clash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// LoginAjax.aspx：登录、再次登录、按系统用户验证密码、工号检查、关闭确认、新版本提示；UserAjax.aspx：修改密码、按系统用户取姓名工号
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// 新建人员（密码存大写MD5），在每个科室各有一个管理员角色的系统用户；返回 {工号, 系统用户ID...}
        /// </summary>
        public static string[] CreateUser(string password, params string[] deptIds)
        {
            // "T" plus 12 upper-case hex characters gives a 13-character code. It is also used as
            // INPUT_CODE and inside the user name 测试+code.
            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
            // RETURNING USERID gives back the sequence value, which every SYSTEM_USER row below
            // refers to.
            string userId = Site.Sql("INSERT INTO USERS (USERID, USERCODE, USERNAME, PASSWORD, INPUT_CODE) VALUES (nextval('USER_ID'), '"
                + code + "', '测试" + code + "', upper(md5('" + password + "')), '" + code + "') RETURNING USERID").ToString();
            // Element 0 is the code, and element i (for i ≥ 1) is the system user id for
            // deptIds[i-1]. For example, CreateUser("pw1", "1001", "1003") gives {code, id in
            // 1001, id in 1003}. With no deptIds the user has no system user.
            List<string> result = new List<string> { code };
            foreach (string deptId in deptIds)
            {
                // Every row gets ROLEID 10, and its id comes from SEQ_SYSTEM_USER through
                // RETURNING.
                result.Add(Site.Sql("INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES (nextval('SEQ_SYSTEM_USER'), '"
                    + userId + "', '" + deptId + "', 10) RETURNING USERSYSID").ToString());
            }
            return result.ToArray();
        }

        /// <summary>
        /// 新建人员（信息科管理员）并登录，返回之后请求用的 "&amp;userSysId=..&amp;tsCheck=.."
        /// </summary>
        public static string SignInNewUser()
        {
            // The sign-in test shows department 1001 as 信息科 in the reply.
            string[] user = CreateUser("pw1", "1001");
            return Query(SignIn(user[0], "pw1"));
        }

        private static string SignIn(string userCode, string password)
        {
            // The session part is empty, since no userSysId exists before sign-in.
            return Site.Post("LoginAjax.aspx", "ExecCheckLogin", "", "userCode", userCode, "password", password);
        }

        private static List<XElement> Info(string reply)
        {
            // Refused logins may carry no info element. An empty list lets Assert.Empty check that
            // instead of throwing.
            XElement info = XDocument.Parse(reply).Root.Element("info");
            return info == null ? new List<XElement>() : info.Elements("row").ToList();
        }

        /// <summary>
        /// 登录返回的第一行，作为之后请求的 "&amp;userSysId=..&amp;tsCheck=.."
        /// </summary>
        private static string Query(string reply)
        {
            // Index 0 throws when the reply has no rows, so pass only a successful sign-in reply.
            XElement row = Info(reply)[0];
            return "&userSysId=" + row.Element("sysid").Value + "&tsCheck=" + row.Element("ts").Value;
        }

        [Fact]
        public void SignInListsEachValidSystemUserWithTheNewTimestamp()
        {
            string[] user = CreateUser("pw1", "1001", "1003", "1002");
            // user[3] is the system user in 1002. Once it is marked invalid, the assertion below
            // expects only the 1001 and 1003 rows.
            Site.Sql("UPDATE SYSTEM_USER SET ISSYSINVALID = 1 WHERE USERSYSID = '" + user[3] + "'");

            string reply = SignIn(user[0], "pw1");
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Equal("OK", Site.Value(reply, "resultB"));
            // Rows are kept only when systemId is "1" before they are compared.
            List<XElement> rows = Info(reply).Where(r => r.Element("systemId").Value == "1").ToList();
            // OrderBy sorts the pairs as text, so the expected array must already be in that
            // order, with user[1] before user[2].
            Assert.Equal(new[] { user[1] + "/信息科", user[2] + "/内科" }, rows.Select(r => r.Element("sysid").Value + "/" + r.Element("deptName").Value).OrderBy(s => s));
            XElement row = rows[0];
            Assert.Equal("测试" + user[0], row.Element("name").Value);
            Assert.Equal("医疗不良事件上报系统", row.Element("systemName").Value);
            Assert.Equal("人民医院", row.Element("hospitalName").Value);
            // The reply's ts is compared with the TSS column read after the call.
            Assert.Equal(Site.Sql("SELECT TSS FROM SYSTEM_USER WHERE USERSYSID = '" + row.Element("sysid").Value + "'").ToString(), row.Element("ts").Value);

            //之后的请求带上 userSysId 和 tsCheck
            Assert.Equal("测试" + user[0], Site.Value(Site.Post("UserAjax.aspx", "ExecGetUserNameBysystemUserId", Query(reply), "systemUserId", user[1]), "result"));
        }

        [Fact]
        public void WrongPasswordUnknownUserAndUserWithoutSystemAreRefused()
        {
            // No departments are given, so this user has no SYSTEM_USER rows and sign-in answers
            // 5.
            string[] user = CreateUser("pw1");
            //2 无此用户，3 密码错误，5 无任何系统权限
            //保存的是密码的MD5，拿它当密码也不能登录
            foreach (string[] login in new[]
            {
                new[] { "admin", "1234567", "3", "错误：登陆失败！" },
                new[] { "admin", "E10ADC3949BA59ABBE56E057F20F883E", "3", "错误：登陆失败！" },
                new[] { "NoSuchUser" + Guid.NewGuid().ToString("N"), "123456", "2", "错误：登陆失败！" },
                new[] { user[0], "pw1", "5", "警告：用户无任何系统权限！" }
            })
            {
                // Each case is {code, password, expected result, expected resultB}. Every refusal
                // must also return no info rows.
                string reply = SignIn(login[0], login[1]);
                Assert.Equal(login[2], Site.Value(reply, "result"));
                Assert.Equal(login[3], Site.Value(reply, "resultB"));
                Assert.Empty(Info(reply));
            }
        }

        [Fact]
        public void SignInAgainGivesTheUsersSystemsAndANewTimestamp()
        {
            string[] user = CreateUser("pw1", "1001", "1003");
            // The ts from the first sign-in is kept, and then TSS is overwritten with '1', so the
            // tsCheck sent no longer matches the stored value.
            string ts = Info(SignIn(user[0], "pw1"))[0].Element("ts").Value;
            Site.Sql("UPDATE SYSTEM_USER SET TSS = '1' WHERE USERSYSID = '" + user[1] + "'");

            string reply = Site.Post("LoginAjax.aspx", "ExecCheckReLogin", "", "userSysId", user[1], "tsCheck", ts);
            Assert.Equal("1", Site.Value(reply, "result"));
            // Distinct and sorting make duplicates and reply order irrelevant. Both system users
            // of this person are listed.
            Assert.Equal(new[] { user[1], user[2] }, Info(reply).Select(r => r.Element("sysid").Value).Distinct().OrderBy(s => s));
            // The reply's ts equals TSS as read after re-login.
            Assert.Equal(Site.Sql("SELECT TSS FROM SYSTEM_USER WHERE USERSYSID = '" + user[1] + "'").ToString(), Info(reply)[0].Element("ts").Value);

            // An unknown userSysId gets 2, even with the same ts.
            Assert.Equal("2", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckReLogin", "", "userSysId", "404", "tsCheck", ts), "result"));
        }

        [Fact]
        public void PasswordIsCheckedBySystemUserId()
        {
            // System user 1 accepts 123456 and refuses another password. An unknown id also gives
            // 0, not a separate code.
            Assert.Equal("1", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckLoginForUserSysId", "", "userSysId", "1", "password", "123456"), "result"));
            Assert.Equal("0", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckLoginForUserSysId", "", "userSysId", "1", "password", "654321"), "result"));
            Assert.Equal("0", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckLoginForUserSysId", "", "userSysId", "404", "password", "123456"), "result"));
        }

        [Fact]
        public void UserCodeIsFoundOrNot()
        {
            // admin exists, so CheckUserCode answers 6. A random code answers 2.
            Assert.Equal("6", Site.Value(Site.Post("LoginAjax.aspx", "CheckUserCode", "", "userCode", "admin"), "result"));
            Assert.Equal("2", Site.Value(Site.Post("LoginAjax.aspx", "CheckUserCode", "", "userCode", "NoSuchUser" + Guid.NewGuid().ToString("N")), "result"));
        }

        [Fact]
        public void CloseConfirmSettingIsRead()
        {
            // This setting comes back in reValue rather than result, and the test expects "1".
            Assert.Equal("1", Site.Value(Site.Post("LoginAjax.aspx", "IsOpenSystemCloseConfirm", ""), "reValue"));
        }

        [Fact]
        public void NewVersionNoticeNamesSystemsUpdatedInTheLastThreeDays()
        {
            // The argument is SQL time text. Two days ago falls inside the three-day window and
            // four days ago falls outside it.
            string updated = VersonTests.CreateSystem("localtimestamp - INTERVAL '2 days'");
            string old = VersonTests.CreateSystem("localtimestamp - INTERVAL '4 days'");
            // The reply is one comma-separated string, split here into entries.
            string[] systems = Site.Value(Site.Post("LoginAjax.aspx", "GetHasNewVerson", ""), "result").Split(',');
            Assert.Contains(updated, systems);
            Assert.DoesNotContain(old, systems);
        }

        [Fact]
        public void PasswordIsChangedOnlyWithTheOldPassword()
        {
            string[] user = CreateUser("old1", "1001");
            string query = Query(SignIn(user[0], "old1"));
            // userCode carries the system user id user[1]. A wrong old password gives 2 and leaves
            // the old password working.
            Assert.Equal("2", Site.Value(Site.Post("UserAjax.aspx", "ExecChangePassword", query, "userCode", user[1], "passwordOld", "wrong", "password", "new1"), "result"));
            Assert.Equal("1", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckLoginForUserSysId", "", "userSysId", user[1], "password", "old1"), "result"));

            // After the change, the old password gives 3 (wrong password) and the new one gives 1.
            Assert.Equal("1", Site.Value(Site.Post("UserAjax.aspx", "ExecChangePassword", query, "userCode", user[1], "passwordOld", "old1", "password", "new1"), "result"));
            Assert.Equal("3", Site.Value(SignIn(user[0], "old1"), "result"));
            Assert.Equal("1", Site.Value(SignIn(user[0], "new1"), "result"));
        }

        [Fact]
        public void UserNameAndCodeAreFoundBySystemUserId()
        {
            string[] user = CreateUser("pw1", "1003");
            string query = Query(SignIn(user[0], "pw1"));
            Assert.Equal("测试" + user[0], Site.Value(Site.Post("UserAjax.aspx", "ExecGetUserNameBysystemUserId", query, "systemUserId", user[1]), "result"));
            Assert.Equal(user[0], Site.Value(Site.Post("UserAjax.aspx", "ExecGetUserCodeBysystemUserId", query, "systemUserId", user[1]), "result"));
            // An unknown system user id gives an empty result, not an error code.
            Assert.Equal("", Site.Value(Site.Post("UserAjax.aspx", "ExecGetUserCodeBysystemUserId", query, "systemUserId", "404"), "result"));
        }
    }
}
