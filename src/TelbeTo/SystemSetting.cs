/*
 * Serves role-based menu data for a system user. Each handler looks the user up by the id passed
 * in, takes the user's role, and asks PopedomBL for menu markup for that role and the SystemID
 * application setting. The Ajax handlers write the markup back as the "xml" text parameter, while
 * QueryHTMLForFastMenu returns HTML to its caller.
 */
using System;
using System.Xml;
using System.Web;
using System.Configuration;
using ZYUtilTools;
using ZYHISModel;

namespace TelbeTo
{
	/// <summary>
    ///系统设置
	/// </summary>
	public class BSystemSetting : AbstractBound
	{
		public BSystemSetting(AbstractSubPage page):base(page)
		{
		}
		
        /// <summary>
        /// 查询工具条菜单信息
        /// </summary>
		public void QueryToolBarXML(HttpRequest request, HttpResponse response)
        {
           string sysUserId = "";

            // SystemID is read from appSettings and passed with the role id to select the menu.
            String systemId = ConfigurationManager.AppSettings["SystemID"];

            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            sysUserId = zxag.GetTextValue("systemuserid");

            SystemUserBL sysUserBlt = new SystemUserBL(this.hisDataObj);
            SystemUser sysUser = sysUserBlt.GetSystemUserById(sysUserId);

            PopedomBL popBlt = new PopedomBL(this.hisDataObj);

            // QueryToolBarXML and QueryMenuBarXML both call GetdhtmlxXML, so they return the same
            // XML for the same user.
            XmlDocument xmlDoc = popBlt.GetdhtmlxXML(sysUser.RoleId,systemId);

             zxas.AddTextParam("xml", xmlDoc.OuterXml);

            zxas.Send(response);
        }

        /// <summary>
        /// 查询菜单信息
        /// </summary>
        public void QueryMenuBarXML(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();
            SystemUser sysUser = new SystemUserBL(this.hisDataObj).GetSystemUserById(new ZYXmlAjaxGet(request).GetTextValue("systemuserid"));
            zxas.AddTextParam("xml", new PopedomBL(this.hisDataObj).GetdhtmlxXML(sysUser.RoleId, ConfigurationManager.AppSettings["SystemID"]).OuterXml);
            zxas.Send(response);
        }

        /// <summary>
        /// 查询菜单信息--查询快捷菜单
        /// </summary>
        public string QueryHTMLForFastMenu(string userSysId)
        {
            string sysUserId = "";
            String systemId = ConfigurationManager.AppSettings["SystemID"];

            sysUserId = userSysId;
            SystemUserBL sysUserBlt = new SystemUserBL(this.hisDataObj);
            SystemUser sysUser = sysUserBlt.GetSystemUserById(sysUserId);

            PopedomBL popBlt = new PopedomBL(this.hisDataObj);

            // Returns the HTML as a string instead of writing the response, so the caller decides
            // where it goes.
            string html = popBlt.GetHMTLForFastMenu(sysUser.RoleId, systemId);

            return html;
        }

        /// <summary>
        /// 查询右键菜单信息
        /// </summary>
        public void QueryRightMenuBarXML(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();
            SystemUser sysUser = new SystemUserBL(this.hisDataObj).GetSystemUserById(new ZYXmlAjaxGet(request).GetTextValue("systemuserid"));
            // Differs from the menu bar handler only by calling GetFastdhtmlxXML.
            zxas.AddTextParam("xml", new PopedomBL(this.hisDataObj).GetFastdhtmlxXML(sysUser.RoleId, ConfigurationManager.AppSettings["SystemID"]).OuterXml);
            zxas.Send(response);
        }
		
	}
}
