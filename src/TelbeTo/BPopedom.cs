/*
 * Answers an AJAX request with an HTML table of systems. The constructor keeps the page's request
 * and response. ExecRePopedomSetting reads the "para" query value and dispatches to
 * GetSystemSelectHtml. That method loads the first table from SystemBL.GetSystemsDs and writes one
 * cell per row, with SYS_NAME as the text and SYS_MEMO as the title. It then sends either that
 * markup as "html" or an error text as "errMsg".
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace TelbeTo
{
    public class BPopedom : AbstractBound
    {
        protected HttpResponse response = null;
        protected HttpRequest request = null;

        public BPopedom(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
        }

        public void ExecRePopedomSetting()
        {

            String para;

            para = request.QueryString["para"];
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);

            // Only "GetSystemSelectHtml" is handled; any other para value writes nothing to the
            // response.
            switch (para)
            {
                case "GetSystemSelectHtml": this.GetSystemSelectHtml(); break;
            }
        }

        private void GetSystemSelectHtml()
        {
            SystemBL bll = new SystemBL(hisDataObj);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            DataTable dt = new DataTable();
            string errorStr = "";

            // A null DataSet sets a message, and an exception appends its own message. Either way,
            // a non-empty errorStr makes the method send only errMsg and return before any HTML is
            // built.
            try
            {
                DataSet ds = bll.GetSystemsDs();
                if (ds != null)
                {
                    dt = ds.Tables[0];
                }
                else
                    errorStr = "获取系统信息时出错\n";
            }
            catch (Exception e)
            {
                errorStr += e.Message;
            }

            if (errorStr != "")
            {
                ajaxSend.AddTextParam("errMsg", errorStr);
                ajaxSend.Send(this.response);
                return;
            }

            StringBuilder str = new StringBuilder();
            str.Append("<table>");
            // Traced grouping: index 0 opens a row, and every index divisible by 7 closes the
            // current row. Except at 28, it then opens the next one, so rows end after indexes 0,
            // 7, 14, 21 and 28.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == 0)
                {
                    str.Append("<tr>");
                }
                str.Append("<td title='" + dt.Rows[i]["SYS_MEMO"].ToString() + "'>");
                str.Append(dt.Rows[i]["SYS_NAME"].ToString());
                str.Append("</td>");
                if (i % 7 == 0)
                {
                    str.Append("</tr>");
                    if (i != 28)
                    {
                        str.Append("<tr>");
                    }
                }
            }
            str.Append("</table>");
            ajaxSend.AddTextParam("html", str.ToString());
            ajaxSend.Send(this.response);
        }
    }
}
