/*
 * Serves the menu page's AJAX calls. The constructor reads the para request value and runs the
 * matching handler. Each handler reads XML request fields through ZYXmlAjaxGet, calls LoginMenuBLL
 * (and GetDictDataBLL for department permissions), and writes an XML reply with ZYXmlAjaxSend. The
 * menu builders turn DataSet rows into HTML markup despite their Json names. GetTopMenuJson lists
 * the top-level entries, GetMenuTreeJson makes one list item per group, and GetMenuTreeJson1 nests
 * child links recursively by PAREN_TMENU_ID. An exception escaping a handler is caught and logged
 * in the constructor, and that handler then sends no reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Data;
using System.Web;
using TelbeTo;
using ZYHISDAL;
using ZYUtilTools;
using ZYBLL.GetDictData;
using ZYBLL.LoginMenu;

namespace ZYBLL
{
    public class BLeftMenu : AbstractBound
    {
        /// <summary>
        /// Request and response are kept from the page because the handlers take no parameters and
        /// reach the request data through these fields.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;
        /// <summary>
        /// All work happens during construction. A missing or unknown para value matches no case,
        /// and the object then does nothing.
        /// </summary>
        public BLeftMenu(AbstractSubPage page) : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // Matching against the case labels is exact and case-sensitive.
                String strPara = page.Request.Params["para"];
                switch (strPara)
                {
                   
                    case "GetLeftMenuList":
                        GetLeftMenuList();
                        break;
                    case "GetTopMenuList":
                        GetTopMenuList();
                        break;
                   
                    case "JudgeSQLHasThisValue":
                        JudgeSQLHasThisValue();
                        break;
                    case "UpdateSQLHasThisValue":
                        UpdateSQLHasThisValue();
                        break;
                    case "GetAdverseEventType":
                        GetAdverseEventType();
                        break;
                    case "GetVersionData":
                        GetVersionData();
                        break;
                    case "GetHelp":
                        GetHelp();
                        break;
                    case "ReadMessage":
                        ReadMessage();
                        break;
                    case "LoadingParentMenuList":
                        LoadingParentMenuList();
                        break;
                    case "LoadingChildMenuList":
                        LoadingChildMenuList();
                        break;
                }
            }catch(Exception ex)
            {
                // The first argument is "1" and the short type name is used here. The catch blocks
                // in the menu builders pass an empty string and the full type name.
                ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }
       
       
        /// <summary>
        /// 读取消息
        /// </summary>
        public void ReadMessage()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            string message_no = reqXML.GetTextValue("messageNo");
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            // The reply's result is ok when marking messageNo as read reports success, and notok
            // otherwise.
            bool ret = listBll.UpdateReadMessage(message_no);
            resXML.AddTextParam("result", ret ? "ok" : "notok");
             
            resXML.Send(response);
        }
        /// <summary>
        /// 加载学科菜单
        /// </summary>
        public void GetTopMenuList()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            string userSysId = reqXML.GetTextValue("userSysId");
            string permision = reqXML.GetTextValue("permision");
            string CurrentDeptId = reqXML.GetTextValue("userDeptId");
            LoginMenuBLL menulistBll = new LoginMenuBLL(hisDataObj);
            GetDictDataBLL GetDictData = new GetDictDataBLL(hisDataObj);
            // Only permision and userSysId reach the query. The reply carries the top-level entry
            // markup under TopMenuJson.
            DataSet ds = menulistBll.GetTopMenuList(permision, userSysId);

            string TopMenuJson = GetTopMenuJson(ds);
            resXML.AddTextParam("TopMenuJson", TopMenuJson);
            resXML.Send(response);
        }
        /// <summary>
        /// 加载左侧菜单列表
        /// </summary>
        public void GetLeftMenuList()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            string userSysId = reqXML.GetTextValue("userSysId");
            string permision = reqXML.GetTextValue("permision");
            string CurrentDeptId = reqXML.GetTextValue("userDeptId");
            string ParenMenuId = reqXML.GetTextValue("ParenMenuId");
            // An empty ParenMenuId falls back to parent 1001, whose child entries become the menu
            // groups.
            if (ParenMenuId == "")
            {
                ParenMenuId = "1001";
            }
            LoginMenuBLL menulistBll = new LoginMenuBLL(hisDataObj);
            GetDictDataBLL GetDictData = new GetDictDataBLL(hisDataObj);
            // ds holds the entries under the chosen parent and supplies both the groups and the
            // deeper nesting. ds1 is loaded without a parent filter and supplies each group's
            // direct children in GetMenuTreeJson.
            DataSet ds = menulistBll.GetLeftMenuList(permision, userSysId, ParenMenuId);
            DataSet ds1 = menulistBll.GetLeftMenuList(permision, userSysId);
            DataSet dst = GetDictData.SearchDeptPermList(CurrentDeptId);
            string menuTreeJson = GetMenuTreeJson(ds,ds1);
            // tree_list carries the MENU_CODE of the first permission row found for the
            // department. It is "not" when the department has no rows.
            if (dst.Tables[0].Rows.Count > 0)
            {
                resXML.AddTextParam("tree_list", dst.Tables[0].Rows[0]["MENU_CODE"].ToString());
            }
            else
            {
                resXML.AddTextParam("tree_list", "not");
            }
             
            resXML.AddTextParam("MenuTreeJson", menuTreeJson);
            resXML.Send(response);
        }
        /// <summary>
        /// 加载使用帮助
        /// </summary>
        public void GetHelp()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            LoginMenuBLL menulistBll = new LoginMenuBLL(hisDataObj);
            // Help content is the set of menu entries under parent 1005000, loaded with permission
            // 9 and an empty user id. A null set, a null table or zero rows yields result=notok.
            DataSet ds = menulistBll.GetLeftMenuList("9", "", "1005000");
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                resXML.AddTextParam("result", "notok");
            }
            else
            {
                resXML.AddTextParam("result", "ok");
                resXML.AddCollectParam("HelpInfo", ds.Tables[0]);
            }
            resXML.Send(response);
        }
        /// <summary>
        /// 拼接左侧菜单数据
        /// </summary>
        /// <param name="SecondMenu"></param>
        /// <param name="ThirdMenu"></param>
        /// <returns></returns>
        public string GetMenuTreeJson(DataSet SecondMenu,DataSet ThirdMenu)
        {
            // Groups are SecondMenu rows whose MENU_URL is null. Each group becomes an li with an
            // h4 header, followed by its children from ThirdMenu. A group with no children is left
            // out entirely. Example: a group row with MENU_CODE 1002 and two ThirdMenu rows whose
            // PAREN_TMENU_ID is 1002 gives one li holding two list-item divs.
            StringBuilder OAMenuTree = new StringBuilder("");
            try
            {
                if (SecondMenu != null && SecondMenu.Tables[0].Rows.Count > 0)
                {
                    DataRow[] drs = SecondMenu.Tables[0].Select("MENU_URL IS NULL");
                    foreach (DataRow dr in drs)
                    {
                        // The code is joined into the filter unquoted here, while GetMenuTreeJson1
                        // quotes it.
                        DataRow[] ChildDrs = ThirdMenu.Tables[0].Select("PAREN_TMENU_ID = " + dr["MENU_CODE"]);
                        if (ChildDrs.Length > 0)
                        {
                            OAMenuTree.Append("<li><h4><i class='iconfont icon-" + dr["IMAGE"] + "'/>" + dr["MENU_TITLE"] + "<i class='arrow iconfont icon-icon1'></i></h4>");
                            OAMenuTree = GetMenuTreeJson1(SecondMenu, ChildDrs, OAMenuTree);
                            OAMenuTree.Append("</li>");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error caught here, the partial markup is dropped, so the caller gets an
                // empty string rather than half a tree.
                OAMenuTree.Clear();
                ErrorLog.AddErrorLog("", ex, this.GetType().FullName);
            }
            // A result of at most one character is treated as no menu and returned empty.
            if (OAMenuTree.Length <= 1)
                OAMenuTree.Clear();
            return OAMenuTree.ToString();
        }
     
        /// <summary>
        /// Appends one list-item div with a link for each row. It then recurses into the ds rows
        /// whose PAREN_TMENU_ID equals that row's MENU_CODE, so descendants follow their parent as
        /// sibling divs rather than nested ones. Recursion stops at rows with no children. This
        /// catch swallows the error and returns the builder as is, so the clearing in
        /// GetMenuTreeJson's catch does not apply to failures raised here.
        /// </summary>
        public StringBuilder GetMenuTreeJson1(DataSet ds, DataRow[] drs, StringBuilder OAMenuTree)
        {
            try
            {
                if (drs.Length > 0)
                {
                    foreach (DataRow dr in drs)
                    {
                        OAMenuTree.Append("<div class='list-item none'>");
                        // The name attribute carries MENU_URL, the url attribute carries
                        // MENU_TITLE and the id carries MENU_CODE; page script reads the link
                        // through these attributes.
                        OAMenuTree.Append("<a name='"+dr["MENU_URL"]+"' url = '"+dr["MENU_TITLE"]+"' id='" + dr["MENU_CODE"] + "'>"+dr["MENU_TITLE"]+"</a></div>");
                        DataRow[] drs2 = ds.Tables[0].Select("PAREN_TMENU_ID = '" + dr["MENU_CODE"] + "'");

                        OAMenuTree = GetMenuTreeJson1(ds, drs2, OAMenuTree);

                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("", ex, this.GetType().FullName);
            }
            return OAMenuTree;
        } 
        /// <summary>
        /// 拼接学科菜单数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public string GetTopMenuJson(DataSet ds)
        {
            StringBuilder OAMenuTree = new StringBuilder("");
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Top-level entries are rows with PAREN_TMENU_ID 0. Each becomes an li whose
                    // id is its MENU_CODE, and any error yields an empty string.
                    DataRow[] drs = ds.Tables[0].Select("PAREN_TMENU_ID = 0");
                    foreach (DataRow dr in drs)
                    {
                        OAMenuTree.Append("<li id='"+dr["MENU_CODE"]+"' ><a><i class='iconfont icon-" + dr["IMAGE"] + "'/><p>" + dr["MENU_TITLE"] + "</p></a></li>");
                    }
                }

            }
            catch (Exception ex)
            {
                OAMenuTree.Clear();
                ErrorLog.AddErrorLog("", ex, this.GetType().FullName);
            }

            return OAMenuTree.ToString();
        }
        /// <summary>
        /// 判断当前SQL的值是否正确，目的问题排查SQL数据有问题的
        /// </summary>
        public void JudgeSQLHasThisValue()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            string PromptMessage = reqXML.GetTextValue("PromptMessage");
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            // The string from the data layer for the prompt message is sent back unchanged as
            // result.
            string result = listBll.JudgeSQLHasThisValue(PromptMessage);
            resXML.AddTextParam("result", result);
            resXML.Send(response);
        }
        /// <summary>
        /// 查询不良事件类型列表
        /// </summary>
        public void GetAdverseEventType()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            DataSet data = listBll.GetAdverseEventType();
            // Missing or empty data gives result 0 and no list. Otherwise only list is sent, with
            // no result field.
            if (data == null || data.Tables[0] == null || data.Tables[0].Rows.Count <= 0)
            {
                resXML.AddTextParam("result", "0");
            }
            else
            {
                resXML.AddCollectParam("list", data.Tables[0]);
            }
            resXML.Send(response);
        }
        /// <summary>
        /// 查询产品版本号
        /// </summary>
        public void GetVersionData()
        {
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            DataSet data = listBll.GetVersionNummber();
            // An empty table still counts as ok here; only a null set or a null table gives notok.
            if (data == null || data.Tables[0] == null)
            {
                resXML.AddTextParam("result", "notok");
            }
            else
            {
                resXML.AddTextParam("result", "ok");
                resXML.AddCollectParam("versionData", data.Tables[0]);
            }
            resXML.Send(response);
        }
        /// <summary>
        /// 更新数据库当前SQL的值
        /// 对过滤掉功能赋值
        /// </summary>
        public void UpdateSQLHasThisValue()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            string PromptMessage = reqXML.GetTextValue("PromptMessage");
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            // result is ok when the data layer reports that the update succeeded.
            bool ret = listBll.UpdateSQLHasThisValue(PromptMessage);
            resXML.AddTextParam("result", ret ? "ok" : "notok");
            resXML.Send(response);
        }
        /// <summary>
        /// 加载父节点菜单列表
        /// </summary>
        public void LoadingParentMenuList()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            DataSet dsSecondMenu = listBll.LoadingParentMenuList();
            // The same set is passed as both the group source and the child source, so groups and
            // their children come from one query.
            string menuTreeJson = GetMenuTreeJson(dsSecondMenu, dsSecondMenu);
            resXML.AddTextParam("list", menuTreeJson);
            resXML.Send(response);
        }
        /// <summary>
        /// 加载子节点菜单列表
        /// </summary>
        public void LoadingChildMenuList()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            LoginMenuBLL listBll = new LoginMenuBLL(hisDataObj);
            string loginDeptId = reqXML.GetTextValue("LoginDeptId");
            DataSet dsChildMenu = listBll.LoadingChildMenuList(loginDeptId);
            // The first table is converted to JSON text and sent under list.
            resXML.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dsChildMenu.Tables[0]));
            resXML.Send(response);
        }
    }
}
