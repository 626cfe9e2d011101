/*
 * Drives the running site over HTTP and seeds its PostgreSQL database for tests. Post wraps
 * name/value pairs in an XML body and sends it to an AjaxServer page. It keeps an x-csrf-token for
 * each page and user and a session cookie for each user, so later calls for the same user send
 * them back. SignIn and SignInAs prepare rows through Sql, log in via LoginAjax.aspx and return a
 * query fragment. Callers pass that fragment to Post, and the user part of it keys the stored
 * token and cookie. Both dictionaries are static and shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Npgsql;

namespace ZYBLL.Tests
{
    /// <summary>
    /// scripts/start.sh 启动的站点：按浏览器的方式调用 AjaxServer 页面
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Base address of the site, taken from ZYAERS_URL when that variable is set.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("ZYAERS_URL") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// Only the database name can be changed, through ZYAERS_DB; host and credentials stay
        /// fixed.
        /// </summary>
        public static readonly string ConnectionString = "Host=127.0.0.1;Database=" + (Environment.GetEnvironmentVariable("ZYAERS_DB") ?? "zyaers") + ";Username=zyaers;Password=zyaers";

        //各页面、各用户自己的 x-csrf-token
        private static readonly Dictionary<string, string> csrfTokens = new Dictionary<string, string>();

        //各用户的会话 Cookie：导出取本会话最近一次的查询
        private static readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

        /// <summary>
        /// Gives the last session cookie seen for the query's user, or an empty string before that
        /// user has had a reply that set one.
        /// </summary>
        public static string Cookie(string query)
        {
            string cookie;
            return cookies.TryGetValue(UserOf(query), out cookie) ? cookie : "";
        }

        /// <summary>
        /// Returns the whole "userSysId=..." segment, not just the id. For
        /// "&amp;userSysId=1&amp;tsCheck=9" the split gives "", "userSysId=1" and "tsCheck=9", so
        /// the result is "userSysId=1". Queries without it all share the key "".
        /// </summary>
        private static string UserOf(string query)
        {
            return query.Split('&').FirstOrDefault(p => p.StartsWith("userSysId=")) ?? "";
        }

        /// <summary>
        /// 以工号 userCode（默认管理员）登录（LoginAjax.aspx），返回 "&amp;userSysId=..&amp;tsCheck=.." 供之后的请求使用
        /// </summary>
        public static string SignIn(string userCode = "admin")
        {
            // Resets the admin's role, department and name before logging in, so changes made by
            // an earlier test do not carry over.
            Rights("10");
            // The query is empty, so the token and cookie for this call are stored under the page
            // name alone with no user.
            string reply = Post("LoginAjax.aspx", "ExecCheckLogin", "", "userCode", userCode, "password", "123456");
            // Expects root/info/row with sysid and ts children; a reply without them throws here.
            XElement info = XDocument.Parse(reply).Root.Element("info").Element("row");
            return "&userSysId=" + info.Element("sysid").Value + "&tsCheck=" + info.Element("ts").Value;
        }

        /// <summary>
        /// 管理员在服务器上的权限（角色）、科室、姓名：查询范围按这些定，不按请求里的字段；SignIn 恢复为 10、1001、管理员
        /// </summary>
        public static void Rights(string permissionId, string deptId = "1001", string userName = "管理员")
        {
            // The role insert is skipped if the role already exists, so repeated calls work.
            // permissionId goes into the SQL unquoted, so it must be numeric.
            Sql("INSERT INTO ROLE (ROLEID, ROLENAME) VALUES (" + permissionId + ", '权限" + permissionId + "') ON CONFLICT DO NOTHING;"
                + " UPDATE SYSTEM_USER SET ROLEID = " + permissionId + ", DEPTID = '" + deptId + "' WHERE USERSYSID = '1';"
                + " UPDATE USERS SET USERNAME = '" + userName + "' WHERE USERID = '1'");
        }

        /// <summary>
        /// 以系统用户 userSysId（工号、姓名同 ID，密码 123456）登录，它在服务器上的权限为 permissionId、科室为 deptId；没有的先建上
        /// </summary>
        public static string SignInAs(string userSysId, string permissionId, string deptId)
        {
            // Runs as one command. Each insert either skips or updates on conflict, so a second
            // call with the same ids only changes department, role and password.
            Sql("INSERT INTO ROLE (ROLEID, ROLENAME) VALUES (" + permissionId + ", '权限" + permissionId + "') ON CONFLICT DO NOTHING;"
                + " INSERT INTO ROLE_SYSTEM (ROLESYSID, ROLEID, SYSID) SELECT nextval('SEQ_ROLE_SYSTEM'), " + permissionId + ", 1 WHERE NOT EXISTS (SELECT 1 FROM ROLE_SYSTEM WHERE ROLEID = " + permissionId + ");"
                + " INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID) VALUES ('" + deptId + "', '" + deptId + "', '1') ON CONFLICT DO NOTHING;"
                + " INSERT INTO USERS (USERID, USERCODE, USERNAME, PASSWORD) VALUES ('" + userSysId + "', '" + userSysId + "', '" + userSysId + "', 'E10ADC3949BA59ABBE56E057F20F883E') ON CONFLICT (USERID) DO UPDATE SET PASSWORD = EXCLUDED.PASSWORD;"
                + " INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES ('" + userSysId + "', '" + userSysId + "', '" + deptId + "', " + permissionId + ")"
                + " ON CONFLICT (USERSYSID) DO UPDATE SET DEPTID = EXCLUDED.DEPTID, ROLEID = EXCLUDED.ROLEID");
            // Logs in with the USERCODE read back from the row just written, which the insert set
            // equal to userSysId.
            return SignIn(Convert.ToString(Sql("SELECT USERCODE FROM USERS WHERE USERID = '" + userSysId + "'")));
        }

        /// <summary>
        /// POST /AjaxServer/{page}?para={para}{query}，请求体为 &lt;root&gt; 下每个字段一个节点；
        /// 带上本页对本用户最近一次返回的 x-csrf-token
        /// </summary>
        public static string Post(string page, string para, string query, params string[] fields)
        {
            StringBuilder body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><root>");
            // fields alternate name and value; an odd count makes fields[i + 1] run past the end.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Only the value is escaped; the name is used as the element name unchanged, so it
                // must be a valid XML name.
                body.Append("<" + fields[i] + ">" + SecurityElement.Escape(fields[i + 1]) + "</" + fields[i] + ">");
            }
            body.Append("</root>");
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers[HttpRequestHeader.Referer] = Url + "/";
                // Key is page plus user segment, e.g. "SummaryStatisticsAjax.aspx" +
                // "userSysId=1".
                string key = page + UserOf(query);
                string csrfToken;
                // On the first request for a key no token is known yet, so an empty header is
                // sent.
                client.Headers["x-csrf-token"] = csrfTokens.TryGetValue(key, out csrfToken) ? csrfToken : "";
                client.Headers[HttpRequestHeader.Cookie] = Cookie(query);
                string reply = client.UploadString(Url + "/AjaxServer/" + page + "?para=" + para + query, body.ToString());
                // When the reply carries no token, the previous one is kept for the next call.
                csrfTokens[key] = client.ResponseHeaders["x-csrf-token"] ?? csrfToken;
                if (client.ResponseHeaders[HttpResponseHeader.SetCookie] != null)
                {
                    // Keeps only the name=value part before the first ';' and drops the cookie
                    // attributes.
                    cookies[UserOf(query)] = client.ResponseHeaders[HttpResponseHeader.SetCookie].Split(';')[0];
                }
                return reply;
            }
        }

        /// <summary>
        /// 返回中某个参数的文本
        /// </summary>
        public static string Value(string reply, string name)
        {
            // Gives null when the reply has no child with that name.
            XElement node = XDocument.Parse(reply).Root.Element(name);
            return node == null ? null : node.Value;
        }

        /// <summary>
        /// 返回中某个表（AddCollectParam）的各行
        /// </summary>
        public static JArray Rows(string reply, string name)
        {
            JArray rows = new JArray();
            // Each row's child elements become string properties of a JObject. A missing table
            // element throws here.
            foreach (XElement row in XDocument.Parse(reply).Root.Element(name).Elements("row"))
            {
                rows.Add(new JObject(row.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value))));
            }
            return rows;
        }

        /// <summary>
        /// Plain GET with a Referer header; it sends no cookie or csrf token.
        /// </summary>
        public static string Get(string path)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.Referer] = Url + "/";
                return client.DownloadString(Url + path);
            }
        }

        /// <summary>
        /// Opens a new connection per call. ExecuteScalar runs every statement in the string and
        /// returns the first column of the first row, or null when there is none.
        /// </summary>
        public static object Sql(string sql)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            {
                conn.Open();
                return new NpgsqlCommand(sql, conn).ExecuteScalar();
            }
        }
    }
}
