/*
 * Web request handler for OUT_ADVERSE_EVENT report cards. The constructor reads the para request
 * parameter and runs the matching action. Each action reads posted fields through ZYXmlAjaxGet,
 * calls OutSiteHospitalAdverseEventBLL and writes its reply through ZYXmlAjaxSend. Add and modify
 * share GetOutAdverseEventModel to build the entity. Search builds an AND-prefixed WHERE fragment
 * from a date range and stores the result table and column list in AbstractSubPage's static Excel
 * fields for other code to read. An unknown para value does nothing, and exceptions that escape an
 * action are logged rather than rethrown.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using TelbeTo;
using ZYHISDAL;
using Model;

namespace ZYBLL.OutSiteHospitalAdverseEvent
{
    public class BOutSiteHospitalAdverseEvent : AbstractBound
    {
        /// <summary>
        /// Captured from the page so the action methods can read posted fields and write their
        /// reply.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;

        public BOutSiteHospitalAdverseEvent(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            // Any exception escaping an action is logged with code "1" and this class's name; this
            // handler writes nothing to the response.
            try
            {
                string para = page.Request.Params["para"];
                switch (para)
                {
                    case "AddOutAdverseData":
                        AddOutAdverseData();
                        break;
                    case "ModifyOutAdverseData":
                        ModifyOutAdverseData();
                        break;
                    case "UpdateCardState":
                        UpdateCardState();
                        break;
                    case "SearchOutAdverseEventData":
                        // The static Excel fields are cleared first, so a search that throws
                        // leaves no table from an earlier search behind.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchOutAdverseEventData();
                        break;
                    case "CancelOutAdverseEventData":
                        CancelOutAdverseEventData();
                        break;
                    case "GetReportCardDataByCardNo":
                        GetReportCardDataByCardNo();
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }

        private void AddOutAdverseData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            OUT_ADVERSE_EVENT model = GetOutAdverseEventModel(ajaxGet);
            // Starts as notok and changes only when the BLL returns true; exceptions from the BLL
            // call are swallowed so a result is still sent, though GetOutAdverseEventModel above
            // runs outside this try.
            string strResult = "notok";
            try
            {
                OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
                var flag = rrjBLL.AddOutAdverseData(model);
                if (flag)
                {
                    strResult = "ok";
                }
            }
            catch (Exception)
            {
            }
            xmlAjaxSend.AddTextParam("result", strResult);
            xmlAjaxSend.Send(response);
        }

        private void ModifyOutAdverseData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            OUT_ADVERSE_EVENT model = GetOutAdverseEventModel(ajaxGet);
            // The model is built exactly as for an add, then CARD_NO from the request picks the
            // row to change, since editing allocates no new number.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            bool flag = false;
            try
            {
                OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
                flag = rrjBLL.UpdateOutAdverseData(model);
            }
            catch (Exception)
            {
            }
            xmlAjaxSend.AddTextParam("result", (flag == true) ? "ok" : "notok");
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// 更新单据状态
        /// </summary>
        private void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            // A missing CARD_STATE becomes -1, which the check below treats as invalid;
            // non-numeric text throws here, outside the try, and lands in the constructor's catch.
            decimal cardState = String.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));
            // The BLL always receives an empty LAST_UPDATE_BY from this handler.
            string LAST_UPDATE_BY = "";
            OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
            string strResult = "notok";
            try
            {
                // The short-circuit means a -1 state never reaches the BLL.
                if ((cardState != -1) && rrjBLL.UpdateCardState(CARD_NO, cardState, LAST_UPDATE_BY))
                {
                    strResult = "ok";
                }
            }
            catch (Exception)
            {
            }
            xmlAjaxSend.AddTextParam("result", strResult);
            xmlAjaxSend.Send(response);
        }

        private void SearchOutAdverseEventData()
        {
            StringBuilder sbWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
            String strBeginDate = ajaxGet.GetTextValue("text_begin_date");
            String strEndDate = ajaxGet.GetTextValue("text_end_date");
            String pageName = ajaxGet.GetTextValue("pageName");
            if (!string.IsNullOrEmpty(strBeginDate))
            {
                // Single quotes in the begin date are doubled before the text is placed in the
                // to_date literal, whose format is yyyy-mm-dd hh24:mi:ss.
                sbWhere.Append(" AND REPORT_DATE>=to_date('" + strBeginDate.Replace("'", "''") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(strEndDate))
            {
                // The end date is parsed and moved forward one day, and a strict less-than is
                // used, so an end date of day D selects reports before the midnight that starts
                // day D+1, covering all of day D. Convert.ToDateTime throws on unparsable text.
                sbWhere.Append(" AND REPORT_DATE<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Ordering is appended last, after the AND conditions, with the highest CARD_ID first.
            sbWhere.Append(" ORDER BY CARD_ID DESC ");
            DataSet dt = rrjBLL.GetOutAdverseDataList(sbWhere.ToString());
            xmlAjaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt.Tables[0]));

            // The first table and the requested column list are kept in static fields, which every
            // request in the process shares until the next search clears them.
            AbstractSubPage.ExcelDataTable = dt.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            dt.Dispose();

            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// 作废
        /// </summary>
        private void CancelOutAdverseEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
            string strCardId = ajaxGet.GetTextValue("str_cardNo");
            // There is no try here; an exception goes to the constructor's catch and no result is
            // sent.
            bool isOk= rrjBLL.CancelOutAdverseDataData(strCardId);
            xmlAjaxSend.AddTextParam("result", (isOk == true) ? "ok" : "notok");
            xmlAjaxSend.Send(response);
        }
        private void GetReportCardDataByCardNo()
        {

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            OutSiteHospitalAdverseEventBLL rrjBLL = new OutSiteHospitalAdverseEventBLL(hisDataObj);
            // Null is treated as empty and quotes are doubled, so input AB'C gives AND
            // CARD_NO='AB''C'.
            var strWhere = " AND CARD_NO='" + (ajaxGet.GetTextValue("CardNo") ?? "").Replace("'", "''") + "'";
            var dt = rrjBLL.GetOutAdverseDataList(strWhere);
            // A first table with no rows still reports ok with an empty list; indexing Tables[0]
            // on a DataSet with no tables throws.
            if (dt != null && dt.Tables[0] != null)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
                xmlAjaxSend.AddCollectParam("list",dt.Tables[0]);
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);
        }
        /// <summary>
        /// Builds the entity from request fields; CardState, when present, must be numeric and
        /// eventDate must parse as a date, otherwise Convert throws.
        /// </summary>
        private OUT_ADVERSE_EVENT GetOutAdverseEventModel(ZYXmlAjaxGet ajaxGet)
        {
            OUT_ADVERSE_EVENT outAdverseEventModel = new OUT_ADVERSE_EVENT();
            string STATE = ajaxGet.GetTextValue("CardState");
            if (!string.IsNullOrEmpty(STATE))
            {
                outAdverseEventModel.REPORT_STATE = Convert.ToDecimal(STATE);
            }
            //事件信息
            outAdverseEventModel.EVENT_NAME = ajaxGet.GetTextValue("eventName");
            if (String.IsNullOrEmpty(ajaxGet.GetTextValue("eventDate")))
            {
                outAdverseEventModel.EVENT_DATE = null;
            }
            else
            {
                outAdverseEventModel.EVENT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("eventDate"));
            }
            outAdverseEventModel.EVENT_PLACE_NAME = ajaxGet.GetTextValue("eventPlaceName");
            outAdverseEventModel.BAD_RESULT = ajaxGet.GetTextValue("selBadResult");
            outAdverseEventModel.BAD_RESULT_OTHER = ajaxGet.GetTextValue("txtBadResult");
            outAdverseEventModel.EVENT_PASS = ajaxGet.GetTextValue("txtEventPass");
            //报告人信息
            outAdverseEventModel.REPORTER = ajaxGet.GetTextValue("Reporter");//报告人
            outAdverseEventModel.REPORTER_PHONE = ajaxGet.GetTextValue("ReportPhone");
            outAdverseEventModel.REPORTER_ADDRESS = ajaxGet.GetTextValue("ReportAddress");
            //登记信息
            outAdverseEventModel.LAST_UPDATE_BY = "";//修改者
            // REPORT_DATE comes from the web server clock, while CREAT_DATE and LAST_UPDATE_DATE
            // share a single database-clock reading.
            outAdverseEventModel.REPORT_DATE = DateTime.Now;
            DateTime dateTimeNow = DataBaseInfo.GetDataBaseNow();    //数据库中的DATETIME
            outAdverseEventModel.CREAT_DATE = dateTimeNow;//创建时间
            outAdverseEventModel.LAST_UPDATE_DATE = dateTimeNow;//修改时间
            return outAdverseEventModel;
        }
    }
}
