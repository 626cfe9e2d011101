/*
 * Checks that WebIndex.aspx writes the user's ids, department and hospital into the page script
 * only when tsCheck matches the timestamp stored for that user and is recent enough. SignIn writes
 * the timestamp into SYSTEM_USER.TSS for user 1 and returns it, and each test then requests the
 * page through Site.Get with that value. All tests overwrite the same row, so the assembly
 * attribute turns off parallel test runs.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZYBLL.Tests
{
    /// <summary>
    /// 每个页面：userSysId + tsCheck 给出登录用户的科室、医院；lsassExe=1 时核对时间戳和时效
    /// </summary>
    public class SessionTests
    {
        /// <summary>
        /// 管理员（系统用户1）在 hoursAgo 小时前登录，返回 tsCheck
        /// </summary>
        public static string SignIn(double hoursAgo)
        {
            // Whole seconds from DateTime.MinValue to local now minus hoursAgo, with the fraction
            // cut off; SignIn(13) yields a value 46800 smaller than SignIn(0).
            string ts = ((long)(DateTime.Now.AddHours(-hoursAgo) - DateTime.MinValue).TotalSeconds).ToString();
            Site.Sql("UPDATE SYSTEM_USER SET TSS = '" + ts + "' WHERE USERSYSID = '1'");
            return ts;
        }

        [Fact]
        public void SignedInUserGetsDepartmentAndHospital()
        {
            string page = Site.Get("/WebIndex.aspx?userSysId=1&tsCheck=" + SignIn(0));
            Assert.Contains("var ZYCOMMVALUE_USERSYSID=\"1\";var ZYCOMMVALUE_DEPTID=\"1001\";var ZYCOMMVALUE_HOSPITALID=\"1\";", page);
            //工作站号不是数字时同没有工作站号
            Assert.Contains("var ZYCOMMVALUE_DEPTID=\"1001\";", Site.Get("/WebIndex.aspx?userSysId=1&workstationId=abc&tsCheck=" + SignIn(0)));
        }

        [Fact]
        public void UnknownUserIsSignedOut()
        {
            // The timestamp is stored for user 1 but sent with userSysId 404; the page still
            // renders, with empty id variables.
            string page = Site.Get("/WebIndex.aspx?userSysId=404&tsCheck=" + SignIn(0));
            Assert.Contains("var ZYCOMMVALUE_USERSYSID=\"\";var ZYCOMMVALUE_DEPTID=\"\";", page);
        }

        [Fact]
        public void ExpiredOrForeignTimestampIsRefused()
        {
            // A timestamp stored 13 hours back is refused with the 登录超时 text.
            Assert.Contains("登录超时", Site.Get("/WebIndex.aspx?userSysId=1&tsCheck=" + SignIn(13)));
            string current = SignIn(0);
            // Sixty seconds less than the stored value never matches it, so the page must leave
            // out every ZYCOMMVALUE variable.
            string page = Site.Get("/WebIndex.aspx?userSysId=1&tsCheck=" + (long.Parse(current) - 60));
            Assert.Contains("身份认证失败", page);
            Assert.DoesNotContain("ZYCOMMVALUE", page);
        }
    }
}
