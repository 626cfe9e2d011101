/*
 * Builds and searches XmlDocument trees: a new document holding only a declaration, child text
 * elements, and a lookup by attribute value.
 */
using System.Xml;

namespace ZYUtilTools
{
    public static class XMLHelper
    {
        /// <summary>
        /// 新的XML文档，只有声明，根节点由调用者添加
        /// </summary>
        public static XmlDocument GetXMLObject()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched.
            doc.XmlResolver = null;
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            return doc;
        }

        /// <summary>
        /// 在 parent 下加 &lt;name&gt;value&lt;/name&gt;
        /// </summary>
        public static void CreateSingleElement(XmlNode parent, string name, string value)
        {
            // The parent may be the document itself, whose OwnerDocument is null, so this can also
            // add the root element.
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement element = doc.CreateElement(name);
            element.InnerText = value ?? "";
            parent.AppendChild(element);
        }

        /// <summary>
        /// 在 root 下查找属性 attribute 等于 value 的 tag 节点
        /// </summary>
        public static XmlElement GetElementByAttribute(XmlElement root, string tag, string attribute, string value, bool ignoreCase)
        {
            foreach (XmlElement element in root.GetElementsByTagName(tag))
            {
                // GetAttribute returns "" for a missing attribute, so a value of "" also matches
                // elements without it; the first match in document order is returned.
                if (string.Compare(element.GetAttribute(attribute), value, ignoreCase) == 0)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
