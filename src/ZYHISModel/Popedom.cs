/*
 * Turns a POPEDOM permission row into UI markup: ToXMLNode builds a toolbar item element in a
 * given XML document, and ToToolBarHTML builds an HTML link with an icon for a shortcut entry.
 */
using System.Web;
using System.Xml;

namespace ZYHISModel
{
    /// <summary>
    /// 权限项，表 POPEDOM；POPEDOMTYPE 1菜单 2按钮，ISFAST 1快捷菜单
    /// </summary>
    public class Popedom
    {
        public decimal PopedomId { get; set; }
        public decimal SysId { get; set; }
        public decimal ParentId { get; set; }
        public string PopedomName { get; set; }
        public string Url { get; set; }
        public string Img { get; set; }
        public int IsFast { get; set; }
        public int PopedomType { get; set; }
        public decimal OrderNo { get; set; }

        /// <summary>
        /// 工具栏（dhtmlx toolbar）的 item 节点；没有网址的一级项为下拉按钮
        /// </summary>
        public XmlElement ToXMLNode(XmlDocument doc)
        {
            // The element is created by doc but not attached to it; the caller must append it.
            XmlElement item = doc.CreateElement("item");
            item.SetAttribute("id", PopedomId.ToString());
            item.SetAttribute("popedomid", PopedomId.ToString());
            // ParentId 0 with a null or empty Url gives "buttonSelect"; ParentId 0 with a Url, or
            // any child item, gives "button".
            item.SetAttribute("type", ParentId == 0 && string.IsNullOrEmpty(Url) ? "buttonSelect" : "button");
            item.SetAttribute("text", PopedomName);
            item.SetAttribute("img", Img ?? "");
            item.SetAttribute("url", Url ?? "");
            return item;
        }

        /// <summary>
        /// 快捷菜单的一项
        /// </summary>
        public string ToToolBarHTML()
        {
            // Every value is HTML-encoded: attribute values with HtmlAttributeEncode and the link
            // text with HtmlEncode.
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(Url) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(PopedomName) + "\"><img src=\""
                + HttpUtility.HtmlAttributeEncode(Img) + "\" />" + HttpUtility.HtmlEncode(PopedomName) + "</a>";
        }
    }
}
