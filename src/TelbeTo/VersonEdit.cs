/*
 * 功能：BLL层，用户新增修改动态
 */
using System;
using ZYUtilTools;
using ZYHISModel;
using ZYHISModel.Event;
using System.Web;
using System.Data;
using Newtonsoft.Json;

namespace TelbeTo
{
    /// <summary>
    /// Ajax endpoint for editing system version records. All work happens in the constructor, which
    /// runs one handler chosen by the "para" query-string value and writes its reply to the page
    /// response.
    /// </summary>
    public class BVersonEdit : AbstractBound
    {
        public BVersonEdit(AbstractSubPage page)
            : base(page)
        {
            HttpRequest request = page.Request;
            HttpResponse response = page.Response;

            string para = request.QueryString["para"];

            // A missing or unknown para matches no case, so nothing is written.
            switch (para)
            {
                case "QuerySystemDS":       //查询系统
                    QuerySystemDS(request, response);
                    break;
                case "QuerySystemNewDS":       //查询系统
                    QuerySystemNewDS(request, response);
                    break;
                case "UpdateSystem":       //修改动态
                    UpdateSystem(request, response);
                    break;
                case "QueryLastSysUpdate":  //查询最近一次修改
                    QueryLastSysUpdate(request, response);
                    break;
                case "ModifyUpdateDesc":    //修改动态描述
                    ModifyUpdateDesc(request, response);
                    break;
                case "QueryLastVerson":      //查询最近版本
                    QueryLastVerson(request, response);
                    break;

            }
        }

        public void QuerySystemDS(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            VersonBl bl = new VersonBl(hisDataObj);


            DataSet ds = bl.GetAllVersonSystems();
            // "0" means the first table is empty; otherwise "1" is sent with the whole first table
            // as the "list" collection.
            if (ds.Tables != null && ds.Tables[0].Rows.Count == 0)
            {
                zxas.AddTextParam("result", "0");
            }
            else
            {
                zxas.AddTextParam("result", "1");
                zxas.AddCollectParam("list", ds.Tables[0]);
               
            }
            zxas.Send(response);
        }

        public void QuerySystemNewDS(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            VersonBl bl = new VersonBl(hisDataObj);


            // Same reply shape as QuerySystemDS, but the data comes from GetNewVersonSystems.
            DataSet ds = bl.GetNewVersonSystems();
            if (ds.Tables != null && ds.Tables[0].Rows.Count == 0)
            {
                zxas.AddTextParam("result", "0");
            }
            else
            {
                zxas.AddTextParam("result", "1");
                zxas.AddCollectParam("list", ds.Tables[0]);
            }
            zxas.Send(response);

        }

        public void UpdateSystem(HttpRequest request, HttpResponse response)
        {
            bool result = false;

            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            // Convert.ToDecimal turns null into 0 and throws FormatException on non-numeric text;
            // nothing here catches it.
            decimal id = Convert.ToDecimal(zxag.GetTextValue("SysId"));
            decimal autoId = Convert.ToDecimal(zxag.GetTextValue("autoId"));
            string sysName = zxag.GetTextValue("SysName");
            string oldversion = zxag.GetTextValue("OldVerson");
            string version = zxag.GetTextValue("Verson");
            string userName = zxag.GetTextValue("UserName");
            string memo = zxag.GetTextValue("Memo");
            string html = zxag.GetTextValue("Html");
            // One timestamp is used both in the record and in the update call, so the two always
            // agree.
            DateTime createTime = hisDataObj.DateTimeNow;

            // Unlike the read handlers, this business object is built with a new Transfer as well
            // as hisDataObj.
            VersonBl bl = new VersonBl(new Transfer(), hisDataObj);

            EventVerson entityEvent = new EventVerson();
            entityEvent.AutoId = autoId;
            entityEvent.SysId = id;
            entityEvent.SysName = sysName;
            entityEvent.SysVersion = version;
            entityEvent.UserName = userName;
            entityEvent.OldVerson = oldversion;
            entityEvent.Memo = memo;
            entityEvent.CreateTime = createTime;
            entityEvent.Html = html;

            // UpdateVerson receives the full event, plus the system id, new version and time as
            // separate arguments.
            result = bl.UpdateVerson(entityEvent, id, version, createTime);


            // "1" on success, "0" otherwise.
            zxas.AddTextParam("result", result ? "1" : "0");
            zxas.Send(response);
        }

        public void QueryLastSysUpdate(HttpRequest request, HttpResponse response)
        {
            bool result = false;

            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            decimal id = Convert.ToDecimal(zxag.GetTextValue("SysId"));

            VersonBl bl = new VersonBl(hisDataObj);

            // Null means no version event exists for this system and gives "0". Otherwise the
            // stored fields are sent under the same names the UpdateSystem inputs use.
            EventVerson entiyVerString = bl.GetEventVersonBySysId(id);

            if (entiyVerString == null)
            {
                zxas.AddTextParam("result", "0");
            }
            else
            {
                zxas.AddTextParam("result", "1");
                // AutoId goes back as text under the same key that ModifyUpdateDesc reads.
                zxas.AddTextParam("AutoId", entiyVerString.AutoId.ToString());
                zxas.AddTextParam("SysName", entiyVerString.SysName);
                zxas.AddTextParam("SysVersion", entiyVerString.SysVersion);
                zxas.AddTextParam("UserName", entiyVerString.UserName);
                zxas.AddTextParam("OldVerson", entiyVerString.OldVerson);
                zxas.AddTextParam("Memo", entiyVerString.Memo);
                zxas.AddTextParam("Html", entiyVerString.Html);
            }


            zxas.Send(response);
        }

        public void ModifyUpdateDesc(HttpRequest request, HttpResponse response)
        {
            bool result = false;

            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            decimal autoid = Convert.ToDecimal(zxag.GetTextValue("AutoId"));

            string html = zxag.GetTextValue("Html");

            VersonBl bl = new VersonBl(hisDataObj);

            // Assumes an event with this AutoId exists; if null comes back, setting Html on the
            // next line throws.
            EventVerson entiyVerString = bl.GetEventVersonById(autoid);

            // Only Html changes; every other field is saved back as it was read.
            entiyVerString.Html = html;

            result = bl.ModifyEventVerson(entiyVerString);

            if (!result)
            {
                zxas.AddTextParam("result", "0");
            }
            else
            {
                zxas.AddTextParam("result", "1");
            }
            zxas.Send(response);
        }

        public void QueryLastVerson(HttpRequest request, HttpResponse response)
        {

            ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request.InputStream);
            ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

            decimal id = Convert.ToDecimal(zxag.GetTextValue("SysId"));

            VersonBl bl = new VersonBl(hisDataObj);

            // Same lookup as QueryLastSysUpdate, but the reply uses lower-case keys and a smaller
            // set of fields.
            EventVerson entiyVerString = bl.GetEventVersonBySysId(id);

            if (entiyVerString == null)
            {
                zxas.AddTextParam("result", "0");
            }
            else
            {
                zxas.AddTextParam("result", "1");
                zxas.AddTextParam("userName", entiyVerString.UserName);
                zxas.AddTextParam("html", entiyVerString.Html);
                // Sent in yyyy-MM-dd HH:mm:ss form on a 24-hour clock.
                zxas.AddTextParam("createTime", entiyVerString.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                zxas.AddTextParam("autoId", entiyVerString.AutoId.ToString());

            }

            zxas.Send(response);
        }
    }
}
