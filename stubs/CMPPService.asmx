<%@ WebService Language="C#" Class="CMPPService" %>
// 替身：短信平台（CMPP 短信网关）的 WebService，Web.config 的 system.serviceModel/client 终结点 CMPPServiceSoap 指向它。
// BCMPPService.SendMessage 经 CMPPServiceSoapClient 调用 SplitAddSMS（SOAP 1.1，http://tempuri.org/SplitAddSMS）；
// 收到的调用存于内存，Received 读回。
using System;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class CMPPService : WebService
{
    /// <summary>
    /// 群发短信：Mobile 为逗号分隔的手机号，按号码拆成多条，返回提交的条数
    /// </summary>
    [WebMethod]
    public int SplitAddSMS(string UserName, string UserPwd, string Mobile, string Message)
    {
        StubCalls.Add("CMPPService", "SplitAddSMS", UserName, UserPwd, Mobile, Message);
        return ("" + Mobile).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
    }

    /// <summary>
    /// 已收到的调用（JSON）
    /// </summary>
    [WebMethod]
    public string Received()
    {
        return StubCalls.Get("CMPPService");
    }
}
