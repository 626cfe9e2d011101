/*
 * 功能：BLL层，用户查看系统升级，每次系统更新一次版本
 */
using System;
using ZYUtilTools;
using ZYHISModel;
using ZYHISModel.Event;
using ZYHISModel.BrariBex;
using System.Web;
using Newtonsoft.Json;


namespace TelbeTo
{
    /// <summary>
    /// Ajax endpoint that shows the latest change of one system. Its constructor runs
    /// QueryUpdateSystem when para is "QueryUpdateSystem" and otherwise writes nothing.
    /// </summary>
    public class BVersonUpdateShow : AbstractBound
    {

        public BVersonUpdateShow(AbstractSubPage page)
            : base(page)
        {
            HttpRequest request = page.Request;
            HttpResponse response = page.Response;

            string para = request.QueryString["para"];

            switch (para)
            {
                case "QueryUpdateSystem":       //查询系统更新
                    QueryUpdateSystem(request, response);
                    break;

            }
        }

        public void QueryUpdateSystem(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            // The key here is lower-case sysId, unlike SysId in the editing endpoint.
            decimal sysId = Convert.ToDecimal(zxag.GetTextValue("sysId"));
            VersonBl bl = new VersonBl(hisDataObj);

            EventVerson event1 = bl.GetEventVersonBySysId(sysId);

            // With no version event, the system's own record is used and described as a newly
            // added module; "0" is returned only when neither exists.
            if (event1 == null)
            {
                SystemModel model = bl.GetSystemModelById(sysId);

                if (model == null)
                {
                    zxas.AddTextParam("result", "0");
                }
                else
                {
                    zxas.AddTextParam("result", "1");

                    zxas.AddTextParam("verson", model.SysVersion);
                    zxas.AddTextParam("memo", model.SysMemo);
                    zxas.AddTextParam("html", "新增系统模块：" + model.SysName);
                    zxas.AddTextParam("name", model.SysName);
                    // StartTime is sent under createtime in the same format as the event branch.
                    zxas.AddTextParam("createtime", model.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                // Both branches send the same keys, verson, memo, html, name and createtime, so
                // the client reads one shape.
                zxas.AddTextParam("result", "1");
                zxas.AddTextParam("verson", event1.SysVersion);
                zxas.AddTextParam("memo", event1.Memo);
                zxas.AddTextParam("html", event1.Html);
                zxas.AddTextParam("name", event1.SysName);
                zxas.AddTextParam("createtime", event1.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            zxas.Send(response);
        }
    }
}
