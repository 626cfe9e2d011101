<%@ WebService Language="C#" Class="DzkService" %>
// 替身：质控平台（电子卡函 DZK）的 WebService，BasisConfig/DZKJKurl 指向它（isOpenDZK = 1 时调用）。
// ProcessPageBLL.SendMessageToZK 调用 LinkQualityControl；收到的调用存于内存，Received 读回。
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class DzkService : WebService
{
    /// <summary>
    /// 接收不良事件消息（消息编码、消息体、类型、接收人、版本、业务数据）
    /// </summary>
    [WebMethod]
    public string LinkQualityControl(string msgcode, string msgbody, string msgtype, string msgreceiver, string msgversion, string msgseq_nbr)
    {
        StubCalls.Add("DzkService", "LinkQualityControl", msgcode, msgbody, msgtype, msgreceiver, msgversion, msgseq_nbr);
        return "";
    }

    /// <summary>
    /// 已收到的调用（JSON）
    /// </summary>
    [WebMethod]
    public string Received()
    {
        return StubCalls.Get("DzkService");
    }
}
