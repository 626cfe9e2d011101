/*
 * Serves the lookup lists behind department, event-type and user pickers. The constructor
 * dispatches on the para request value, and each handler reads one search string, queries a
 * DeptMentBLL built without a transfer, and writes the result. There are two reply formats: some
 * handlers hand the whole DataSet to AjaxSelectSender, while the LigerCom and DictList handlers
 * serialize the first table to JSON under list. Exceptions are logged through ErrorLog and not
 * rethrown, so a failing handler ends without an exception reaching the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ZYUtilTools;
using System.Web.SessionState;
using ZYDAL.DeptMentManagement;
using ZYHISDAL;

namespace ZYBLL.DeptMentManagement
{
    public class BDeptMent : TelbeTo.AbstractBound
    {
        System.Web.HttpRequest request;
        System.Web.HttpResponse response;

        /// <summary>
        /// 所有流程显示默认从登录页面 登录
        /// </summary>
        /// <param name="page"></param>
        public BDeptMent(TelbeTo.AbstractSubPage page)
            : base(page)
        {

            this.request = page.Request;
            this.response = page.Response;
            try
            {
                // An unknown or missing para value matches no case and sends no reply.
                string parma = page.Request.Params["para"];
                switch (parma)
                {
                    case "GetDeptListByInputCode":
                        GetDeptListByInputCode();
                        break;
                    case "GetEventTypeByInputCode":
                        GetEventTypeByInputCode();
                        break;
                    case "GetEventByLigerCom":
                        GetEventByLigerCom();
                        break;
                    case "GetUserListByInputCode"://待办
                        GetUserListByInputCode();
                        break;
                    // The request name differs from the handler name; clients must send
                    // GetHeadDeptmentByInputCode to reach GetHeadDeptment.
                    case "GetHeadDeptmentByInputCode":
                        GetHeadDeptment();
                        break;
                    case "GetDeptListByLigerCom":
                        GetDeptListByLigerCom();
                        break;
                    case "GetDeptListByLigerComByPressure":
                        GetDeptListByLigerComByPressure();
                        break;
                    case "GetUserNameDictList"://所有代办
                        GetUserNameDictList();
                        break;
                    case "GetAllUserNameDictList":
                        GetAllUserNameDictList();
                        break;
                    case "GetComplicatCode":
                        GetComplicatCode();
                        break;
                    case "SearchDeptClassId":
                        SearchDeptClassId();
                        break;
                        
                }
            }
            catch (Exception ex)
            {
                // Logs with the code "6" and this class name, then returns normally.
                ZYHISDAL.ErrorLog.AddErrorLog("6", ex, GetType().Name);
            }
        }

        public void SearchDeptClassId()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            // Built with hisDataObj only; these handlers only read, so no transfer is committed.
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            // The department ID arrives under the deptId key, unlike the other handlers, which
            // read inputstr or txtKey.
            string deptId = zyAjax.GetTextValue("deptId");
            DataSet set = bll.SearchDeptClassId(deptId);
            // AjaxSelectSender writes the reply itself from the DataSet, with the same arguments 0
            // and false as the other InputCode handlers.
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 0, false);
            ajaxSend.Response(response);
        }
        /// <summary>
        /// 不良反应模型获取肝毒性类型字典
        /// </summary>
        public void GetComplicatCode()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            // Clients of the AjaxSelectSender handlers send the search text as inputstr, while the
            // LigerCom and DictList handlers read txtKey.
            string inputstr = zyAjax.GetTextValue("inputstr");
            DataSet set = bll.GetComplicatCode(inputstr);
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 0, false);
            ajaxSend.Response(response);
        }

        /// <summary>
        /// 通过部门的输入码获取部门
        /// </summary>
        public void GetDeptListByInputCode()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            string inputstr = zyAjax.GetTextValue("inputstr");
            // Calls the one-argument overload, which passes no strWhere filter to the DAL.
            DataSet set = bll.GetDeptListByInputCode(inputstr);
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 0, false);
            ajaxSend.Response(response);
        }

        /// <summary>
        /// 通过发生科室获取事件类型
        /// </summary>
        public void GetEventTypeByInputCode()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            string inputstr = zyAjax.GetTextValue("inputstr");
            DataSet set = bll.GetEventTypeByInputCode(inputstr);
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 0, false);
            ajaxSend.Response(response);
        }

        /// <summary>
        /// 通过输入的首字符获取所有用户 待办
        /// </summary>
        public void GetUserListByInputCode()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            string inputstr = zyAjax.GetTextValue("inputstr");
            // One-argument overload, so no strWhere filter is passed, unlike GetUserNameDictList.
            DataSet set = bll.GetUserListByInputCode(inputstr);
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 0, false);
            ajaxSend.Response(response);
        }

        /// <summary>
        /// 建院系统选择已改成自动补全，故之前用此查询的，现在仍然用此查询
        /// 通过输入的首字符获取所有三甲科室
        /// </summary>
        public void GetHeadDeptment()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(this.hisDataObj);
            string inputstr = zyAjax.GetTextValue("inputstr");
            DataSet set = bll.GetHeadDeptment(inputstr);
            // The only handler here that passes 2, not 0, to AjaxSelectSender.
            AjaxSelectSender ajaxSend = new AjaxSelectSender(set, 2, false);
            ajaxSend.Response(response);
        }

        /// <summary>
        /// 三甲科室选择自动补全
        /// </summary>
        public void GetDeptListByLigerCom()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(hisDataObj);
            string inputstr = zyAjax.GetTextValue("txtKey");
            // Uses the two-argument overload with a fixed "1" as strWhere.
            DataSet set = bll.GetDeptListByInputCode(inputstr, "1");
            // Only the first table is sent, as JSON under list, so the DataSet must contain at
            // least one table.
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            zySend.Send(response);

        }
        /// <summary>
        /// 三甲科室选择自动补全 压疮专用
        /// </summary>
        public void GetDeptListByLigerComByPressure()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(hisDataObj);
            string inputstr = zyAjax.GetTextValue("txtKey");
            // Same as GetDeptListByLigerCom except for the DAL query it calls,
            // GetDeptListByInputCodeByPressure.
            DataSet set = bll.GetDeptListByInputCodeByPressure(inputstr, "1");
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            zySend.Send(response);

        }
        /// <summary>
        /// 通过输入的首字符匹配事件类型
        /// </summary>
        public void GetEventByLigerCom()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(hisDataObj);
            string inputstr = zyAjax.GetTextValue("txtKey");
            // Event types are matched on the typed text with the same fixed "1" strWhere as the
            // department pickers.
            DataSet set = bll.GetEventByLigerCom(inputstr, "1");
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            zySend.Send(response);

        }

        /// <summary>
        /// 通过输入的首汉字查用户 所有待办人员
        /// </summary>
        public void GetUserNameDictList()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(hisDataObj);
            string inputstr = zyAjax.GetTextValue("txtKey");
            // Passes the fixed "1" filter, while GetAllUserNameDictList calls a query that takes
            // no filter.
            DataSet set = bll.GetUserListByInputCode(inputstr, "1");
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            zySend.Send(response);

        }
        public void GetAllUserNameDictList()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            DeptMentBLL bll = new DeptMentBLL(hisDataObj);
            string inputstr = zyAjax.GetTextValue("txtKey");
            // GetAllUserListByInputCode takes only the typed text, with no strWhere argument.
            DataSet set = bll.GetAllUserListByInputCode(inputstr);
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            zySend.Send(response);
        }
    }
}
