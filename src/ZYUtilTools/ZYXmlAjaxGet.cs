/*
 * Reads the XML body that the page posts and hands out the text of the root's child elements by
 * name.
 */
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

namespace ZYUtilTools
{
    /// <summary>
    /// 读取前台以XML方式提交的参数：&lt;root&gt;&lt;name&gt;value&lt;/name&gt;...&lt;/root&gt;
    /// </summary>
    public class ZYXmlAjaxGet
    {
        private XmlDocument xmlDoc = new XmlDocument();

        public ZYXmlAjaxGet(HttpRequest request)
            : this(request.InputStream)
        {
        }

        /// <summary>
        /// Setting Position needs a seekable stream; a body that is blank or only whitespace leaves
        /// an empty document, and malformed XML throws from here.
        /// </summary>
        public ZYXmlAjaxGet(Stream body)
        {
            // Turns off resolving of external DTDs and entities.
            xmlDoc.XmlResolver = null;
            //页面的安全检查可能已经读过请求体
            body.Position = 0;
            string text = new StreamReader(body, Encoding.UTF8).ReadToEnd();
            if (text.Trim().Length > 0)
            {
                xmlDoc.LoadXml(text);
            }
        }

        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
        }

        /// <summary>
        /// 取根节点下名为name的子节点的文本，没有时返回空字符串
        /// </summary>
        public string GetTextValue(string name)
        {
            if (xmlDoc.DocumentElement == null)
            {
                return "";
            }
            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Only direct children are checked, by exact case-sensitive name, and the first
                // match wins.
                if (node.NodeType == XmlNodeType.Element && node.Name == name)
                {
                    return node.InnerText;
                }
            }
            return "";
        }
    }
}
