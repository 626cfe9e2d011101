/*
 * Serves two AJAX queries, one for report-card departments and one for per-department statistics.
 * The constructor saves the page's request and response, then runs GetReportDept or
 * GetSummaryStatisticDept at once according to "para", so the handlers execute during
 * construction. GetSummaryStatisticDept reads the year, date type, card types and a
 * comma-separated department list. getDeptId turns that list into a quoted list, and the method
 * returns the SummaryStatisticsDeptBll result as JSON.
 */
using System;
using System.Data;
using System.Web;


namespace ZYBLL.BSummaryStatisticsDept
{
    /// <summary>
    /// 概括原因 BLL
    /// </summary>
    public class BSummaryStatisticsDept : TelbeTo.AbstractBound
    {
        private readonly HttpRequest _request;
        private readonly HttpResponse _response;

        /// <summary>
        /// BLL构造函数
        /// </summary>
        /// <param name="page"></param>
        public BSummaryStatisticsDept(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            this._request = page.Request;
            this._response = page.Response;
            // Any exception from the dispatched handler, such as a failed year conversion, is
            // logged under this class's name and not rethrown. Because Send is the last step of
            // each handler, no reply is written in that case.
            try
            {
                String para = page.Request.Params["para"];
                switch (para)
                {
                    case "GetReportDept": GetReportDept(); break;
                    case "GetSummaryStatisticDept": GetSummaryStatisticDept(); break;
                }
            }
            catch (Exception err)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", err, this.GetType().Name);
            }
        }

        /// <summary>
        /// 获取病人安全情况 (按科室统计)
        /// </summary>
        public void GetSummaryStatisticDept()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(_request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
           
            SummaryStatisticsDeptBll bll = new SummaryStatisticsDeptBll(hisDataObj);
            // preSelectYears is always one less than the selected year. The query receives the
            // year as its first argument and this predecessor as its third.
            int SelectYears = Convert.ToInt32(ajaxGet.GetTextValue("SelectYears"));
            int preSelectYears = SelectYears - 1;
        
            string dateType = ajaxGet.GetTextValue("DateType");
            string reportDeptsel = ajaxGet.GetTextValue("reportDeptSel");
            string[] reportDeptSelDel = reportDeptsel.Split(',');

            //科室ID
            string dept = getDeptId(reportDeptSelDel);
            string fcCardType = ajaxGet.GetTextValue("FcCardTypeChild");
            string fcType = ajaxGet.GetTextValue("FcCardType");

            DataTable dt = bll.GetSummaryStatisticDept(SelectYears, dateType, preSelectYears, dept, fcCardType, fcType);
            // The result table is stored in the static AbstractSubPage.ExcelDataTable before it is
            // serialized to JSON as the "list" parameter.
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));

            if (dt != null)
            { 
                dt.Dispose(); 
            }
            ajaxSend.Send(_response);
        }

        //将所有的科室Id组装为一个字符串
        public string getDeptId(string[] reportDeptSelDel)
        {
            // Each id is wrapped in single quotes, with embedded quotes doubled and a comma
            // appended, and the final comma is then cut: {"A", "B'C"} gives 'A','B''C'.
            // String.Split always returns at least one element, so when called from
            // GetSummaryStatisticDept there is always a comma to trim.
            string deptId = "";
            for (int i = 0; i < reportDeptSelDel.Length; i++)
            {
                deptId = deptId + "'" + reportDeptSelDel[i].Replace("'", "''") + "',";
            }
            deptId = deptId.Substring(0, deptId.Length - 1);
            return deptId;
        }

        /// <summary>
        /// 获取报卡科室
        /// </summary>
        public void GetReportDept()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(_request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            SummaryStatisticsDeptBll bll = new SummaryStatisticsDeptBll(hisDataObj);
            DataTable dt = bll.GetReportDept(); 

            // A null table answers result "notok". Otherwise the answer is "ok", and the rows are
            // added as the "list" collection before the table is disposed.
            if (dt == null)
            {

                ajaxSend.AddTextParam("result", "notok"); ;
            }
            else
            {
                ajaxSend.AddTextParam("result", "ok");
                ajaxSend.AddCollectParam("list", dt);
                dt.Dispose();
            }
            ajaxSend.Send(_response);

        }

    }
}
