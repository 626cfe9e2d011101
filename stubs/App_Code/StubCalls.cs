// 替身服务（stubs/*.asmx）共用：收到的调用按服务名存于内存，供测试以各服务的 Received 方法读回
using System.Collections.Generic;
using System.Web.Script.Serialization;

/// <summary>
/// 替身服务收到的调用
/// </summary>
public static class StubCalls
{
    private static readonly Dictionary<string, List<object>> calls = new Dictionary<string, List<object>>();

    /// <summary>
    /// 记下一次调用：方法名与参数
    /// </summary>
    public static void Add(string service, string method, params string[] args)
    {
        lock (calls)
        {
            if (!calls.ContainsKey(service))
            {
                calls[service] = new List<object>();
            }
            Dictionary<string, object> call = new Dictionary<string, object>();
            call["method"] = method;
            call["args"] = args;
            calls[service].Add(call);
        }
    }

    /// <summary>
    /// 该服务收到的全部调用，按先后：[{"method":"..","args":["..",..]},..]
    /// </summary>
    public static string Get(string service)
    {
        lock (calls)
        {
            List<object> list = calls.ContainsKey(service) ? calls[service] : new List<object>();
            return new JavaScriptSerializer().Serialize(list);
        }
    }
}
