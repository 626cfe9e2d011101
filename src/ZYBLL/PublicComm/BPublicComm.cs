/*
 * Serves two AJAX requests chosen by the request's para value: cancelling data for a card number,
 * and checking a per-user login token when a strict security setting is on. The constructor stores
 * the request and response, then runs the matching handler. Each handler reads its inputs with
 * ZYXmlAjaxGet, calls the business layer with the inherited hisDataObj, and writes one text value
 * named result with ZYXmlAjaxSend.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelbeTo;
using ZYHISDAL;
using ZYModel;
using ZYUtilTools;

namespace ZYBLL.PublicComm
{
    public class BPublicComm : AbstractBound
    {
        /// <summary>
        /// Set in the constructor before dispatch, because both handlers read and reply through
        /// these fields.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BPublicComm(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                String strPara = page.Request.Params["para"];
                // An unknown or missing para runs no handler and sends no reply.
                switch (strPara)
                {
                    case "CancelDataByCardNo":
                        CancelDataByCardNo();
                        break;
                    case "GetLoginTssByUserSysIdInZYARES":
                        GetLoginTssByUserSysIdInZYARES();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from a handler is logged with code text "1" and the class name,
                // and is not rethrown.
                ErrorLog.AddErrorLog("1",ex,GetType().Name);
            }
        }
        public void CancelDataByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PublicCommBLL pcbll = new PublicCommBLL(this.hisDataObj);
            String strCardNo = ajaxGet.GetTextValue("strCardNo");
            Boolean blRes = pcbll.CancelDataByCardNo(strCardNo);
            // The client receives ok or notok.
            ajaxSend.AddTextParam("result", blRes ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        public void GetLoginTssByUserSysIdInZYARES()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            String strUserSysId = ajaxGet.GetTextValue("userSysId");
            String strTssCheck = ajaxGet.GetTextValue("tsCheck");
            SystemUserBL sysUserBL = new SystemUserBL(this.hisDataObj);
            ConfigPage.ConfigPageBLL configBLL = new ConfigPage.ConfigPageBLL(this.hisDataObj);
            String strUseTss = configBLL.GetHISConfigIsWeatherOpen("StrongSecurityCheckNew");
            // Sent back unchanged when the StrongSecurityCheckNew setting is anything but 1.
            String strTsSNew = "notOpenTss";
            if (strUseTss == "1")//开了严格安全首次检查
            {
                strTsSNew = sysUserBL.GetNewLoginTssByUserSysId(strUserSysId);
                if (strTsSNew == strTssCheck)//获得的值 与 之前的相同
                {
                    // When the stored token equals tsCheck, it is written back and the same value
                    // is returned; otherwise the client gets returnCommonPage.
                    Boolean blRes=sysUserBL.UpdateNewLoginTssByUserSysId(strUserSysId, strTssCheck);
                }
                else 
                {
                    strTsSNew = "returnCommonPage";
                }
            }
            ajaxSend.AddTextParam("result", strTsSNew);
            ajaxSend.Send(response);
        }
    }
}
