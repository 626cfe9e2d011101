<%@ WebService Language="C#" Class="WjzService" %>
// 替身：物资组系统（WJZ）的 WebService，BasisConfig/JKUrl 指向它（isOpenWJZ = 1 时调用）。
// ProcessPageBLL.SendMessageToWjz 调用 findscvms，DealMessageToWjz 调用 synchronizationType；收到的调用存于内存，Received 读回。
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class WjzService : WebService
{
    /// <summary>
    /// 接收流程处理消息
    /// </summary>
    [WebMethod]
    public string findscvms(string str)
    {
        StubCalls.Add("WjzService", "findscvms", str);
        return "";
    }

    /// <summary>
    /// 接收流程处理结果的同步
    /// </summary>
    [WebMethod]
    public string synchronizationType(string str)
    {
        StubCalls.Add("WjzService", "synchronizationType", str);
        return "";
    }

    /// <summary>
    /// 已收到的调用（JSON）
    /// </summary>
    [WebMethod]
    public string Received()
    {
        return StubCalls.Get("WjzService");
    }
}
