/*
 * Drives the running site as a browser would, and reaches its database directly. Post sends
 * name/value pairs as an XML body to an AjaxServer page. It keeps the returned x-csrf-token per
 * page and per userSysId, so the next post to that page as that user sends it back. Value and Rows
 * read the XML reply, Get fetches a page, and Sql runs one statement.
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
        /// The URL and database name can be set through environment variables. Otherwise a local
        /// default is used.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("ZYAERS_URL") ?? "http://127.0.0.1:8080";
        public static readonly string ConnectionString = "Host=127.0.0.1;Database=" + (Environment.GetEnvironmentVariable("ZYAERS_DB") ?? "zyaers") + ";Username=zyaers;Password=zyaers";

        //各页面、各用户自己的 x-csrf-token
        private static readonly Dictionary<string, string> csrfTokens = new Dictionary<string, string>();

        /// <summary>
        /// 以管理员登录（LoginAjax.aspx），返回 "&amp;userSysId=..&amp;tsCheck=.." 供之后的请求使用
        /// </summary>
        public static string SignIn()
        {
            // Signs in as admin. The reply's info/row holds sysid and ts, which are returned as a
            // query suffix.
            string reply = Post("LoginAjax.aspx", "ExecCheckLogin", "", "userCode", "admin", "password", "123456");
            XElement info = XDocument.Parse(reply).Root.Element("info").Element("row");
            return "&userSysId=" + info.Element("sysid").Value + "&tsCheck=" + info.Element("ts").Value;
        }

        /// <summary>
        /// POST /AjaxServer/{page}?para={para}{query}，请求体为 &lt;root&gt; 下每个字段一个节点；
        /// 带上本页对本用户最近一次返回的 x-csrf-token
        /// </summary>
        public static string Post(string page, string para, string query, params string[] fields)
        {
            StringBuilder body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><root>");
            // fields come in name, value pairs, so the step is 2.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Only the value is escaped; the name is used directly as the element name.
                body.Append("<" + fields[i] + ">" + SecurityElement.Escape(fields[i + 1]) + "</" + fields[i] + ">");
            }
            body.Append("</root>");
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers[HttpRequestHeader.Referer] = Url + "/";
                // The key is the page plus the query's userSysId pair, for example
                // "X.aspxuserSysId=1". With an empty query no pair is found and the key is the
                // page alone.
                string key = page + query.Split('&').FirstOrDefault(p => p.StartsWith("userSysId="));
                string csrfToken;
                // The first post for a key sends an empty token.
                client.Headers["x-csrf-token"] = csrfTokens.TryGetValue(key, out csrfToken) ? csrfToken : "";
                string reply = client.UploadString(Url + "/AjaxServer/" + page + "?para=" + para + query, body.ToString());
                // Keeps the previous token if the reply has none.
                csrfTokens[key] = client.ResponseHeaders["x-csrf-token"] ?? csrfToken;
                return reply;
            }
        }

        /// <summary>
        /// 返回中某个参数的文本
        /// </summary>
        public static string Value(string reply, string name)
        {
            XElement node = XDocument.Parse(reply).Root.Element(name);
            // A missing element returns null instead of throwing.
            return node == null ? null : node.Value;
        }

        /// <summary>
        /// 返回中某个表（AddCollectParam）的各行
        /// </summary>
        public static JArray Rows(string reply, string name)
        {
            JArray rows = new JArray();
            foreach (XElement row in XDocument.Parse(reply).Root.Element(name).Elements("row"))
            {
                // Each row becomes a JSON object of its child element names and text.
                rows.Add(new JObject(row.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value))));
            }
            return rows;
        }

        public static string Get(string path)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.Referer] = Url + "/";
                return client.DownloadString(Url + path);
            }
        }

        public static object Sql(string sql)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            {
                conn.Open();
                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows.
                return new NpgsqlCommand(sql, conn).ExecuteScalar();
            }
        }
    }
}
