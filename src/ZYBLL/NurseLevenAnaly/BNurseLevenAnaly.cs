/*
 * Handles an AJAX request for the nursing adverse event analysis page. The constructor reads the
 * para request value and, for SearchData, clears the Excel export slots and runs the search.
 * SearchData reads the filter fields through ZYXmlAjaxGet and appends an AND condition for each
 * non-empty one, with single quotes doubled. It asks NurseLevenAnalyBll for rows of the chosen
 * page type, keeps the first table in AbstractSubPage.ExcelDataTable and sends it back as JSON. An
 * exception anywhere in that path is logged by the constructor's catch, and no reply is sent.
 */
using System;
using System.Linq;
using System.Text;
using ZYHISDAL;
using TelbeTo;
using System.Web;
using ZYDAL.NurseLevenAnaly;
using ZYUtilTools;
using System.Data;

namespace ZYBLL.NurseLevenAnaly
{
    public class BNurseLevenAnaly : AbstractBound
    {
        private HttpRequest request;
        private HttpResponse response;

        public BNurseLevenAnaly(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;

            try
            {
                string cmdName = page.Request.Params["para"];
                // Only the value SearchData is handled; any other or missing para does nothing and
                // sends no reply.
                switch (cmdName)
                {
                    case "SearchData":
                        // Both export slots are reset before searching, so if the search throws,
                        // ExcelDataTable stays null instead of holding an earlier result.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchData();
                        break;

                }
            }
            catch (Exception exError)
            {
                ErrorLog.AddErrorLog("1", exError, GetType().Name);
            }

        }

        private void SearchData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseLevenAnalyBll bll = new NurseLevenAnalyBll(hisDataObj);
            StringBuilder strBuild = new StringBuilder();

            string pageType = ajaxGet.GetTextValue("pageType");
            string card_no = ajaxGet.GetTextValue("card_no");
            string personDeptName = ajaxGet.GetTextValue("personDeptName");
            string CardState = ajaxGet.GetTextValue("CardState");
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");

            DataSet dt = null;
            if (!string.IsNullOrEmpty(personDeptName))
            {
                // Each condition begins with AND, so this text only forms valid SQL when appended
                // after an existing condition.
                strBuild.Append(" AND A.REPORT_DEPT_NAME= '" + SqlEscape(personDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                strBuild.Append(" AND A.REPORT_CARD_STATE='" + SqlEscape(CardState) + "'");
            }
            if (!string.IsNullOrEmpty(beginDate))
            {
                // beginDate is expected as text matching the yyyy-mm-dd mask; the start of that
                // day becomes the inclusive lower bound, and endDate is likewise joined to a time
                // of day for the upper bound.
                strBuild.Append(" AND A.REPORT_DATE>=to_date('" + SqlEscape(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                strBuild.Append(" AND A.REPORT_DATE< to_date('" + SqlEscape(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
            }
            if (!string.IsNullOrEmpty(card_no))
            {
                strBuild.Append(" AND A.CARD_NO='" + SqlEscape(card_no) + "'");
            }
            dt = bll.SearchData(strBuild.ToString(), pageType);
            // dt.Tables[0] throws if the returned set has no table, and the constructor's catch
            // then logs it.
            AbstractSubPage.ExcelDataTable = dt.Tables[0];
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt.Tables[0]));
            dt.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(string value)
        {
            // Doubles every single quote, so a'b becomes a''b inside a quoted literal; a null
            // value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
