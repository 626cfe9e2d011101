/*
 * Answers AJAX searches for four kinds of adverse-event report cards, picking one as soon as the
 * object is built, based on the request's "para" value. Each search reads a date range (and, for
 * the pump search, a card type) from the posted XML and doubles its quotes. It then builds a WHERE
 * fragment from those values plus a row filter chosen by the login user's permission id. The
 * fragment goes to the matching EventTypeDetailSearchSCBLL method. The first result table is left
 * in AbstractSubPage's static Excel members and returned as JSON under "list". IsDept reads
 * configuration to decide whether permission ids 2 and 11 skip the row filter.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data;

using TelbeTo;
using ZYModel;
using ZYBLL;
using ZYBLL.ProcessPage;
using ZYBLL.ConfigPage;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYHISDAL;


namespace ZYBLL.EventTypeDetailSearchSC
{
    public class BEventTypeDetailSearchSC : AbstractBound
    {
        /// <summary>
        /// Captured from the page in the constructor before dispatch, because every search method
        /// reads the posted XML from request and writes its reply to response.
        /// </summary>
        private HttpRequest request = null;
        private HttpResponse response = null;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">页面类</param>
        public BEventTypeDetailSearchSC(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;

            // Any exception from a search is only logged, so the client gets no "list" reply when
            // one is thrown; an unmatched "para" value also sends nothing.
            try
            {
                string strType = page.Request.Params["para"];
                switch (strType)
                {
                    case "SearchDataDrugError":
                        this.SearchDataDrugError(); //不良事件药物错误上报卡
                        break;
                    case "SearchDataArr"://不良事件自控镇痛泵上报卡
                        this.SearchDataArr();
                        break;
                    case "SearchDataFallEvent"://跌倒/坠床上报卡
                        this.SearchDataFallEvent();
                        break;
                    case "SearchDataCatheter"://导管滑脱或非计划拔除上报卡
                        this.SearchDataCatheter();
                        break;

                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }


        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 不良事件上报之导管滑脱或非计划拔除

        /// <summary>
        /// 不良事件上报之导管滑脱或非计划拔除
        /// </summary>
        private void SearchDataCatheter()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet xmlGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();

            // Each search builds its own BLL, input values and WHERE text, so the four methods
            // share no per-request state except the request and response fields.
            EventTypeDetailSearchSCBLL EtypedeBLL = new EventTypeDetailSearchSCBLL(this.hisDataObj);
            string text_begin_date = EscapeSql(xmlGet.GetTextValue("text_begin_date"));
            string text_end_date = EscapeSql(xmlGet.GetTextValue("text_end_date"));
            // Only the user id, department id and dates go through EscapeSql here; the permission
            // id and user code are used as read.
            string hidPermissionId = LoginPermissionId;
            string hidLoginUserId = EscapeSql(hisDataObj.UserSysId);
            string hidLoginUserCode = LoginUser.UserCode;
            string hidDeptCode = EscapeSql(hisDataObj.DeptId);

            // Empty and null dates both mean no bound; the begin date gets 00:00:00 and the end
            // date 23:59:59, so a 'yyyy-mm-dd' pair covers both whole days inclusively.
            if (text_begin_date != "" && text_begin_date != null)
            {
                strWhere.Append(" AND a.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                strWhere.Append(" AND A.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            // Chooses which rows the user may see: ids 0 and 1 see their own or mapped reports, 2
            // and 11 a department filter, 7 a mapped department set, 9 and 10 everything, and any
            // other id nothing.
            switch (hidPermissionId)
            {
                case "0"://主管领导
                case "1": //科室PDCA监控人员
                    // If GetAllUserSysId returns a non-empty string, it replaces the login id and
                    // is placed between the IN list's quotes exactly as returned.
                    ProcessPageBLL userBLL = new ProcessPageBLL(this.hisDataObj);
                    string sqlUserId = userBLL.GetAllUserSysId(hidLoginUserId);
                    if (!string.IsNullOrEmpty(sqlUserId))
                    {
                        hidLoginUserId = sqlUserId;
                    }
                    strWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + hidLoginUserId + "')");
                    break;
                case "2":
                case "11":  //科室PDCA登记人员
                    // When IsDept returns true, nothing is appended, so the department sees every
                    // row within the date range.
                    if (!IsDept(hidDeptCode))
                    {
                        // Otherwise a row qualifies if the user reported it, or if its card number
                        // appears in DATA_PROCESSING_LOG with this department in any of the three
                        // department columns and CARD_TYPE of at least 2.
                        strWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + hidLoginUserId + "')")
                         .Append(" OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  DUTY_DEPTMENT_ID = '" + hidDeptCode + "')" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    }
                    break;
                case "7": //科室投诉咨询管理人(科室主任)  
                    ProcessPageBLL BLL = new ProcessPageBLL(this.hisDataObj);
                    // A non-empty mapping result replaces the login department and is used as the
                    // contents of every IN list below; an empty one keeps the single login
                    // department.
                    string myDeptsCode = BLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(myDeptsCode))
                    {
                        hidDeptCode = myDeptsCode;
                    }
                    // Rows match on the reporting department of table B, or through the same
                    // DATA_PROCESSING_LOG card lookup as ids 2 and 11, but with IN lists instead
                    // of equality.
                    strWhere.Append(" AND (B.REPORT_DEPT_CODE IN('" + hidDeptCode + "')" +
                                " OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  DUTY_DEPTMENT_ID IN ('" + hidDeptCode + "'))" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    break;
                case "9":
                case "10": //上报卡科管理人登记人 上报卡科管理人监控人
                    // Adds no restriction, so these roles see all rows that pass the date and
                    // cancel filters.
                    strWhere.Append(" AND 1=1 ");
                    break;
                default:
                    // A condition that is never true, so unknown permission ids get an empty
                    // result rather than an error.
                    strWhere.Append(" AND 1=5");
                    break;
            }

            // Every fragment starts with AND, so the text only works after an existing condition;
            // the ORDER BY means it must also be the last part of the query, with the newest
            // AUTO_ID first.
            strWhere.Append("  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC");
            DataSet ds = EtypedeBLL.SearchDataCatheter(strWhere.ToString());

            
            // The table and the requested column list are stored before the reply is built, where
            // other code using these static members can read them.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = xmlGet.GetTextValue("excelColumns");
            // The JSON for the first table is sent as the "list" text parameter in the XML reply.
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            xmlSend.AddTextParam("list", strJson);
            xmlSend.Send(response);

        }
        #endregion

        #region 不良事件上报之跌倒/坠床上报卡事件
        /// <summary>
        /// 不良事件上报之跌倒/坠床上报卡事件
        /// </summary>
        private void SearchDataFallEvent()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet xmlGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();

            // Same flow as SearchDataCatheter, differing only in the BLL method that runs the
            // fragment.
            EventTypeDetailSearchSCBLL EtypedeBLL = new EventTypeDetailSearchSCBLL(this.hisDataObj);
            string text_begin_date = EscapeSql(xmlGet.GetTextValue("text_begin_date"));
            string text_end_date = EscapeSql(xmlGet.GetTextValue("text_end_date"));
            string hidPermissionId = LoginPermissionId;
            string hidLoginUserId = EscapeSql(hisDataObj.UserSysId);
            string hidLoginUserCode = LoginUser.UserCode;
            string hidDeptCode = EscapeSql(hisDataObj.DeptId);

            // Same whole-day date bounds on A.REPORT_DATE as the catheter search.
            if (text_begin_date != "" && text_begin_date != null)
            {
                strWhere.Append(" AND a.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                strWhere.Append(" AND A.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            // Same permission filter as the catheter search; a change to one branch has to be
            // repeated in all four methods to keep them consistent.
            switch (hidPermissionId)
            {
                case "0"://主管领导
                case "1": //科室PDCA监控人员
                    ProcessPageBLL userBLL = new ProcessPageBLL(this.hisDataObj);
                    string sqlUserId = userBLL.GetAllUserSysId(hidLoginUserId);
                    if (!string.IsNullOrEmpty(sqlUserId))
                    {
                        hidLoginUserId = sqlUserId;
                    }
                    strWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + hidLoginUserId + "')");
                    break;
                case "2":
                case "11":  //科室PDCA登记人员
                    if (!IsDept(hidDeptCode))
                    {
                        strWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + hidLoginUserId + "')")
                         .Append(" OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  DUTY_DEPTMENT_ID = '" + hidDeptCode + "')" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    }
                    break;
                case "7": //科室投诉咨询管理人(科室主任)  
                    ProcessPageBLL BLL = new ProcessPageBLL(this.hisDataObj);
                    string myDeptsCode = BLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(myDeptsCode))
                    {
                        hidDeptCode = myDeptsCode;
                    }
                    strWhere.Append(" AND (B.REPORT_DEPT_CODE IN('" + hidDeptCode + "')" +
                                " OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  DUTY_DEPTMENT_ID IN ('" + hidDeptCode + "'))" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    break;
                case "9":
                case "10": //上报卡科管理人登记人 上报卡科管理人监控人
                    strWhere.Append(" AND 1=1 ");
                    break;
                default:
                    strWhere.Append(" AND 1=5");
                    break;
            }

            // Excludes cancelled rows and sorts newest first, as in the catheter and drug-error
            // searches.
            strWhere.Append("  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC");
            DataSet ds = EtypedeBLL.SearchDataFallEvent(strWhere.ToString());


            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = xmlGet.GetTextValue("excelColumns");
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            xmlSend.AddTextParam("list", strJson);
            xmlSend.Send(response);

        }
        #endregion

        #region 不良事件上报之自控镇痛泵
        /// <summary>
        /// 不良事件上报之自控镇痛泵
        /// </summary>
        private void SearchDataArr()
        {
            // Unlike the other three searches, this one also filters on a card type and bounds the
            // dates on B.REPORT_DATE instead of A.REPORT_DATE.
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet xmlGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();

            EventTypeDetailSearchSCBLL EtypedeBLL = new EventTypeDetailSearchSCBLL(this.hisDataObj);
            string text_begin_date = EscapeSql(xmlGet.GetTextValue("text_begin_date"));
            string text_end_date = EscapeSql(xmlGet.GetTextValue("text_end_date"));
            string hidPermissionId = LoginPermissionId;
            string hidLoginUserId = EscapeSql(hisDataObj.UserSysId);
            string hidLoginUserCode = LoginUser.UserCode;
            string ReportCardType = EscapeSql(xmlGet.GetTextValue("ReportCardType"));
            string hidDeptCode = EscapeSql(hisDataObj.DeptId);


            //自控镇痛泵所有需要过滤的类型
            //过滤类型
            if (ReportCardType != "" && ReportCardType != null)
            {
                // Empty and null card types both leave the card-type filter off.
                strWhere.Append(" AND A.REPORT_CARD_TYPE= '" + ReportCardType + "'");
            }
            if (text_begin_date != "" && text_begin_date != null)
            {
                // The date bounds use table B here, so the date columns come from whichever table
                // the GetListArr query aliases as B.
                strWhere.Append(" AND B.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                strWhere.Append(" AND B.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            // Same permission filter as the other searches.
            switch (hidPermissionId)
            {
                case "0"://主管领导
                case "1": //科室PDCA监控人员
                    ProcessPageBLL userBLL = new ProcessPageBLL(this.hisDataObj);
                    string sqlUserId = userBLL.GetAllUserSysId(hidLoginUserId);
                    if (!string.IsNullOrEmpty(sqlUserId))
                    {
                        hidLoginUserId = sqlUserId;
                    }
                    strWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + hidLoginUserId + "')");
                    break;
                case "2":
                case "11":  //科室PDCA登记人员
                    if (!IsDept(hidDeptCode))
                    {
                        strWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + hidLoginUserId + "')")
                         .Append(" OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  DUTY_DEPTMENT_ID = '" + hidDeptCode + "')" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    }
                    break;
                case "7": //科室投诉咨询管理人(科室主任)  
                    ProcessPageBLL BLL = new ProcessPageBLL(this.hisDataObj);
                    string myDeptsCode = BLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(myDeptsCode))
                    {
                        hidDeptCode = myDeptsCode;
                    }
                    strWhere.Append(" AND (B.REPORT_DEPT_CODE IN('" + hidDeptCode + "')" +
                                " OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  DUTY_DEPTMENT_ID IN ('" + hidDeptCode + "'))" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    break;
                case "9":
                case "10": //上报卡科管理人登记人 上报卡科管理人监控人
                    strWhere.Append(" AND 1=1 ");
                    break;
                default:
                    strWhere.Append(" AND 1=5");
                    break;
            }

            // No CANCEL_DATA condition is appended here, unlike the other three searches, so only
            // the ORDER BY follows the permission filter.
            strWhere.Append("    ORDER BY A.AUTO_ID DESC");
            // GetListArr runs this fragment; the reply is built the same way as in the other
            // searches.
            DataSet ds = EtypedeBLL.GetListArr(strWhere.ToString());


            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = xmlGet.GetTextValue("excelColumns");
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            xmlSend.AddTextParam("list", strJson);
            xmlSend.Send(response);
        }

        #endregion

        #region 不良事件上报之药物错误
        /// <summary>
        /// 不良事件上报之药物错误
        /// </summary>
        private void SearchDataDrugError()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet xmlGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();

            // Same flow as SearchDataCatheter, with GetListDrugError running the fragment.
            EventTypeDetailSearchSCBLL EtypedeBLL = new EventTypeDetailSearchSCBLL(this.hisDataObj);
            string text_begin_date = EscapeSql(xmlGet.GetTextValue("text_begin_date"));
            string text_end_date = EscapeSql(xmlGet.GetTextValue("text_end_date"));
            string hidPermissionId = LoginPermissionId;
            string hidLoginUserId = EscapeSql(hisDataObj.UserSysId);
            string hidLoginUserCode = LoginUser.UserCode;
            string hidDeptCode = EscapeSql(hisDataObj.DeptId);

            if (text_begin_date != "" && text_begin_date != null)
            {
                strWhere.Append(" AND a.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                strWhere.Append(" AND A.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            // Same permission filter as the other searches.
            switch (hidPermissionId)
            {
                case "0"://主管领导
                case "1": //科室PDCA监控人员
                    ProcessPageBLL userBLL = new ProcessPageBLL(this.hisDataObj);
                    string sqlUserId = userBLL.GetAllUserSysId(hidLoginUserId);
                    if (!string.IsNullOrEmpty(sqlUserId))
                    {
                        hidLoginUserId = sqlUserId;
                    }
                    strWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + hidLoginUserId + "')");
                    break;
                case "2":
                case "11":  //科室PDCA登记人员
                    if (!IsDept(hidDeptCode))
                    {
                        strWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + hidLoginUserId + "')")
                         .Append(" OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "'" +
                                " OR  DUTY_DEPTMENT_ID = '" + hidDeptCode + "')" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    }
                    break;
                case "7": //科室投诉咨询管理人(科室主任)  
                    ProcessPageBLL BLL = new ProcessPageBLL(this.hisDataObj);
                    string myDeptsCode = BLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(myDeptsCode))
                    {
                        hidDeptCode = myDeptsCode;
                    }
                    strWhere.Append(" AND (B.REPORT_DEPT_CODE IN('" + hidDeptCode + "')" +
                                " OR A.CARD_NO IN" +
                                " (SELECT DISTINCT CARD_NO" +
                                "  FROM DATA_PROCESSING_LOG" +
                                "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "')" +
                                " OR  DUTY_DEPTMENT_ID IN ('" + hidDeptCode + "'))" +
                                "  AND CARD_TYPE >= 2) ").Append(")");
                    break;
                case "9":
                case "10": //上报卡科管理人登记人 上报卡科管理人监控人
                    strWhere.Append(" AND 1=1 ");
                    break;
                default:
                    strWhere.Append(" AND 1=5");
                    break;
            }

            // Excludes cancelled rows and sorts newest first before GetListDrugError runs the
            // query.
            strWhere.Append("  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC");
            DataSet ds = EtypedeBLL.GetListDrugError(strWhere.ToString());


            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = xmlGet.GetTextValue("excelColumns");
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            xmlSend.AddTextParam("list", strJson);
            xmlSend.Send(response);
        }
        #endregion

        /// <summary>
        /// Returns true only if the department id appears in the configured list, which also
        /// requires the NeRadio setting to be "0"; ids 2 and 11 then skip their row filter.
        /// </summary>
        public bool IsDept(string hidLoginUserDeptId)
        {
            bool b = false;

            ConfigPageBLL bllConfig = new ConfigPageBLL(this.hisDataObj);
            string value = "";
            // With any other NeRadio value, value stays empty, its split has one element, and the
            // method returns false.
            if (bllConfig.ConfigXmlSelectNode("BasisConfig", "NeRadio") == "0")
            {
                value = bllConfig.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }

            // Only the part after the first ';' is used, as a comma-separated id list; for
            // example, "x;D1,D2" checked with "D2" returns true, and with "D3" returns false.
            String[] arra = value.Split(';');
            if (arra.Length > 1)
            {
                String[] arr = arra[1].Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    // The match is exact and case-sensitive string equality, so spaces around the
                    // commas would stop a match.
                    if (hidLoginUserDeptId == arr[i])
                    {
                        b = true; //代表当前科室可以搜索所有不良事件
                        break;
                    }
                }
            }
            else
            {
                // No ';' in the value means no department list, so no department skips the filter.
                b = false;
            }
            return b;
        }
        
    }

}
