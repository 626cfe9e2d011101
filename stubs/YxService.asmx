<%@ WebService Language="C#" Class="YxService" %>
// 替身：移信（YX）消息平台的 WebService，BasisConfig/YXJKurl 指向它（isOpenYX = 1 时调用）。
// ProcessPageBLL 的 SendMessageToYX、SendMessageToTwoYX、InsertsendYxToMessage... 调用 SaveMessage，按 JSON 读 IsSucc；
// 收到的调用存于内存，Received 读回。
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class YxService : WebService
{
    /// <summary>
    /// 保存一条消息（JSON：RequestType、RequestParam），返回 {"IsSucc":true}
    /// </summary>
    [WebMethod]
    public string SaveMessage(string message)
    {
        StubCalls.Add("YxService", "SaveMessage", message);
        return "{\"IsSucc\":true}";
    }

    /// <summary>
    /// 已收到的调用（JSON）
    /// </summary>
    [WebMethod]
    public string Received()
    {
        return StubCalls.Get("YxService");
    }
}
