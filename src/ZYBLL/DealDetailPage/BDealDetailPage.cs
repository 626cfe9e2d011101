/*
 * Handles AJAX calls for a deal detail page. The constructor reads the "para" request value and
 * runs one of two handlers. GetDealDetailPage asks ProcessPageBLL for a user-id string built from
 * the logged-in user's id, queries a DataSet with it, and sends the first table as JSON under
 * "list". UpdateDealDetailPage passes a posted cardId to the business layer, commits through a
 * Transfer the layer shares, and sends "ok" or "notok" under "result".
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
using Newtonsoft.Json;
using Model;


namespace ZYBLL.DealDetailPage
{
    /// <summary>
    /// 处理页面的信息
    /// </summary>
    public class BDealDetailPage : TelbeTo.AbstractBound
    {
        /// <summary>
        /// 所有流程显示默认从登录页面 登录
        /// </summary>
        /// <param name="page"></param>
        System.Web.HttpRequest request;
        System.Web.HttpResponse response;
        public BDealDetailPage(TelbeTo.AbstractSubPage page)
            : base(page)
        {

            // Both fields must be set before the switch, because the handlers read these fields
            // rather than the page.
            this.request = page.Request;
            this.response = page.Response;
            try
            {

                string parma = page.Request.Params["para"];
                // A missing or unknown para value matches no case, so no response is written.
                switch (parma)
                {
                    case "GetDealDetailPage":
                        GetDealDetailPage();
                        break;
                    case "UpdateDealDetailPage":
                        UpdateDealDetailPage();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The caught exception's details are not passed on; callers get only this message.
                throw new Exception("出现错误");

            }
        }

        public void GetDealDetailPage()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            string loginSysId = hisDataObj.UserSysId;
            ZYUtilTools.Transfer trans = new Transfer();
            DealDetailPageBll bll = new DealDetailPageBll(trans, hisDataObj);
            //所有符合条件的用户
            ZYBLL.ProcessPage.ProcessPageBLL bll1 = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
            string cc = bll1.GetAllUserSysId(loginSysId);
            // The string from GetAllUserSysId is passed unchanged as the query's filter.
            DataSet set = bll.GetDealDetailPage(cc);
            //注意是哪张表
            zySend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(set.Tables[0]));
            set.Dispose();
            zySend.Send(response);
        }
        
        /// <summary>
        /// 修改消息提醒表中  已读标志
        /// </summary>
        public void UpdateDealDetailPage()
        {
            ZYXmlAjaxGet zyAjax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zySend = new ZYXmlAjaxSend();
            ZYUtilTools.Transfer trans = new Transfer();
            string cardId = zyAjax.GetTextValue("cardId");
            DealDetailPageBll bll = new DealDetailPageBll(trans, hisDataObj);
            string strResult = string.Empty;
            try
            {
                // bll was built with trans, so its work is committed or rolled back through trans
                // below.
                bool bResult = bll.UpdateDealDetailPage(cardId);
                if (bResult)
                {
                    if (!trans.ExecuteAll())
                    {
                        bResult = false;
                        // Throwing here sends control to the catch block, which rolls back and
                        // reports notok.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                    else
                    {
                        strResult = "ok";
                    }
                }
                else
                {
                    // A false result from the update rolls back without calling ExecuteAll.
                    trans.RollbackTran();
                    strResult = "notok";
                }
            }
            catch (Exception ex)
            {
                trans.RollbackTran();
                strResult = "notok";
            }
            // Whenever this line is reached, every path has set strResult to ok or notok.
            zySend.AddTextParam("result", strResult);
            zySend.Send(response);
        }
    }
}
