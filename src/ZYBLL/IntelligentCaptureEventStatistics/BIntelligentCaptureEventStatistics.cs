/*
 * Answers two AJAX search requests for captured events, chosen in the constructor by the para
 * request value. Both handlers build the same SQL condition fragment from the date range and the
 * report flag, and one of them also adds an IDENTIFICATION filter for the event type. The fragment
 * is handed to IntelligentCaptureEventStatisticsBLL, and the resulting table is sent as JSON under
 * list. Errors are logged in the constructor, and the failing handler then sends no reply.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using TelbeTo;
using ZYHISDAL;
using ZYUtilTools;

namespace ZYBLL.IntelligentCaptureEventStatistics
{
    public class BIntelligentCaptureEventStatistics : AbstractBound
    {
        private readonly HttpRequest _request;
        private readonly HttpResponse _response;
        public BIntelligentCaptureEventStatistics(AbstractSubPage page) : base(page)
        {
            _request = page.Request;
            _response = page.Response;
            try
            {
                String strPara = page.Request.Params["para"];
                switch (strPara)
                {
                    case "IntelligentCaptureEventSearch":
                        IntelligentCaptureEventSearch();
                        break;
                    case "SearchIntelligentCaptureEventData":
                        SearchIntelligentCaptureEventData();
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }
        /// <summary>
        /// 查询不良事件列表
        /// </summary>
        public void SearchIntelligentCaptureEventData()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            StringBuilder strWhere = new StringBuilder();
            IntelligentCaptureEventStatisticsBLL bll = new IntelligentCaptureEventStatisticsBLL(hisDataObj);
            string eventTypeId = reqXML.GetTextValue("event_type_id_item");
            string beginDate = reqXML.GetTextValue("begindate");
            string endDate = reqXML.GetTextValue("enddate");
            string isReport = reqXML.GetTextValue("isReport");
            if (!string.IsNullOrEmpty(beginDate))
            {
                // Each clause starts with AND, so the fragment has to follow an existing condition
                // in the data layer. The date is parsed with Convert.ToDateTime and reformatted
                // for Oracle's to_date. An unparseable date throws, and the constructor logs it.
                strWhere.Append(" AND INSTER_DATE>=to_date('" + Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                // The end bound is exclusive and one day later, so the whole end day is included.
                // For example, an enddate D with no time part gives INSTER_DATE < D plus one day
                // at 00:00:00.
                strWhere.Append(" AND INSTER_DATE<to_date('" + Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(isReport))
            {
                // isReport 1 keeps reported rows and 2 keeps unreported ones. Any other value adds
                // no filter.
                if (isReport == "1")
                {
                    strWhere.Append(" AND IS_REPORT_YES=1");
                }
                else if (isReport == "2")
                {
                    strWhere.Append(" AND IS_REPORT_YES=0");
                }
            }
            // The event-type clause is always added, even for an empty id. Single quotes are
            // doubled so the value stays inside the SQL literal.
            strWhere.Append(" AND IDENTIFICATION='" + (eventTypeId ?? "").Replace("'", "''") + "'");
            DataTable dt = bll.SearchIntelligentCaptureEventData(strWhere.ToString());
            resXML.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                // The table is disposed only after its JSON text has been produced.
                dt.Dispose();
            }
            resXML.Send(_response);
        }
        /// <summary>
        /// 管理员查询
        /// </summary>
        public void IntelligentCaptureEventSearch()
        {
            ZYXmlAjaxGet reqXML = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend resXML = new ZYXmlAjaxSend();
            StringBuilder strWhere = new StringBuilder();
            IntelligentCaptureEventStatisticsBLL bll = new IntelligentCaptureEventStatisticsBLL(hisDataObj);
            string permission = reqXML.GetTextValue("Permission").Trim();
            string loginUserCode = reqXML.GetTextValue("hidLoginUserCode");
            string loginUserDeptId = reqXML.GetTextValue("hidLoginUserDeptId");
            string beginDate = reqXML.GetTextValue("begindate");
            string endDate = reqXML.GetTextValue("enddate");
            string isReport = reqXML.GetTextValue("isReport");
            if (!string.IsNullOrEmpty(beginDate))
            {
                strWhere.Append(" AND INSTER_DATE>=to_date('" + Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                // The end date is handled the same way as in SearchIntelligentCaptureEventData,
                // with an exclusive bound one day later.
                strWhere.Append(" AND INSTER_DATE<to_date('" + Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(isReport))
            {
                if (isReport == "1")
                {
                    strWhere.Append(" AND IS_REPORT_YES=1");
                }
                else if (isReport == "2")
                {
                    strWhere.Append(" AND IS_REPORT_YES=0");
                }
            }
            // This search applies only the date and report filters, with no event-type clause.
            DataTable dt = bll.IntelligentCaptureEventSearch(strWhere.ToString());
            resXML.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            resXML.Send(_response);
        }
    }
}
