/*
 * Builds one XML reply in memory and writes it to the HTTP response: the constructor makes the
 * root, the Add calls append nodes in call order, and Send writes the whole document.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Xml;

namespace ZYUtilTools
{
    /// <summary>
    /// 以XML方式返回给前台：&lt;root&gt;下每个参数一个节点，表格每行一个&lt;row&gt;
    /// </summary>
    public class ZYXmlAjaxSend
    {
        private XmlDocument xmlDoc = new XmlDocument();
        private XmlElement root;

        public ZYXmlAjaxSend()
        {
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            root = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(root);
        }

        public void AddTextParam(string name, string value)
        {
            // The name is used as given, so it must be a valid XML name; repeated names add
            // repeated nodes.
            XmlElement node = xmlDoc.CreateElement(name);
            node.InnerText = value ?? "";
            root.AppendChild(node);
        }

        public void AddCollectParam(string name, DataTable table)
        {
            XmlElement node = xmlDoc.CreateElement(name);
            // A null table still adds an empty element.
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    XmlElement rowNode = xmlDoc.CreateElement("row");
                    foreach (DataColumn column in table.Columns)
                    {
                        // Column names are encoded to legal XML names; for example, "1A" becomes
                        // "_x0031_A" and a space becomes _x0020_.
                        XmlElement cell = xmlDoc.CreateElement(XmlConvert.EncodeLocalName(column.ColumnName));
                        // Cell text follows the CCSSearch rules: DBNull becomes "" and dates
                        // become yyyy-MM-dd HH:mm:ss.
                        cell.InnerText = JsonTools.CCSSearch.GetValueString(row[column]);
                        rowNode.AppendChild(cell);
                    }
                    node.AppendChild(rowNode);
                }
            }
            root.AppendChild(node);
        }

        public void Send(HttpResponse response)
        {
            response.ContentType = "text/xml";
            response.Charset = "utf-8";
            response.ContentEncoding = Encoding.UTF8;
            response.Write(xmlDoc.OuterXml);
        }
    }
}
