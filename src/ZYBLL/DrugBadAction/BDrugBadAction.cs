/*
 * Answers AJAX requests about adverse drug reaction report cards. The constructor splits the
 * "para" request parameter on '|' and runs one handler chosen by its first part, logging any
 * exception instead of rethrowing it. Each handler reads form values through ZYXmlAjaxGet, calls
 * DrugBadActionBLL with the base-class hisDataObj, and writes its reply to the captured response
 * through ZYXmlAjaxSend or AjaxSelectSender. SaveData and ModifyData fill a DRUG_BAD_ACTION model
 * through AddDataToModel and its two drug-list helpers, then reply "ok" only when both the BLL
 * write and the Transfer's ExecuteAll succeed. The search handlers build SQL condition strings
 * (DetailPageToAskQuery, StageOfCommonQuery) and keep their results in static members of
 * AbstractSubPage, which every request shares.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZYUtilTools;
using System.Web;
using ZYUtilTools.JsonTools;
using Model;
using ZYBLL.ConfigPage;
using ZYBLL.DrugBadAction;
using System.Collections;
using ZYBLL.ProcessPage;

namespace ZYBLL.DrugBadAction
{
    /// <summary>
    /// Derives from TelbeTo.AbstractBound, which supplies hisDataObj, LoginPermissionId and
    /// LoginUser to the handlers below; all of the work runs inside the constructor.
    /// </summary>
    public class BDrugBadAction : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Set from the page in the constructor before any handler runs; every handler reads its
        /// input through request and writes its reply to response.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BDrugBadAction(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            // An exception in any handler ends here and is logged with ErrorLog.AddErrorLog("1",
            // ...), so the client may get no reply at all if the failure happens before that
            // handler's Send.
            try
            {
                // A value such as "GetDrugName|1_0" gives param[0] "GetDrugName" and param[1]
                // "1_0". If "para" is absent, Params returns null, Split throws, and the catch
                // below logs the error.
                string[] param = page.Request.Params["para"].Split('|');
                // An action name that matches no case writes nothing to the response.
                switch (param[0])
                {
                    case "SaveData":
                        SaveData();
                        break;
                    case "ModifyData":
                        ModifyData();
                        break;
                    case "SelectData":
                        SelectData();
                        break;
                    case "GetCardDataByCardId":
                        GetCardDataByCardId();
                        break;
                    case "SearchData":
                        // The static export state is cleared first, so if SearchData throws before
                        // it reassigns these members, they hold no table or column list left over
                        // from an earlier search.
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        SearchData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                    case "GetDrugBadActionName":
                        GetDrugBadActionName();
                        break;
                    case "GetDrugBadActionNameList":
                        GetDrugBadActionNameList();
                        break;
                    case "GetDrugName":
                        // Only this action reads param[1]; if "para" has no second '|' part, the
                        // index throws and the error is logged.
                        GetDrugName(param[1]);
                        break;
                    case "GetCardIdByPatInHosId":
                        GetCardIdByPatInHosId();
                        break;
                    case "SearchNoReport":
                        SearchNoReport();
                        break;
                    case "ReportByRegisterId":
                        ReportByRegisterId();
                        break;
                    case "SeacrhDrugBadActionColumn":
                        SeacrhDrugBadActionColumn();
                        break;
                    case "SetDrugBadActionColumn":
                        SetDrugBadActionColumn();
                        break;
                    case "GetSearchDict":
                        GetSearchDict();
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so that the value can sit inside a single-quoted SQL
            // literal, e.g. O'Neil becomes O''Neil; null comes back as null. Other characters,
            // including LIKE wildcards, pass through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Sends the first table of the search dictionary as the "list" collection and keeps the
        /// whole DataSet in the static ExcelDataSet.
        /// </summary>
        public void GetSearchDict()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataSet ds = drugBll.GetSearchDict();
            TelbeTo.AbstractSubPage.ExcelDataSet = ds;
            ajaxSend.AddCollectParam("list",ds.Tables[0]);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Saves the column list for one card type as a SEARCH_DICT row and replies "ok" only when
        /// SetDrugBadActionColumn returns true and TsTransfer.ExecuteAll also returns true; every
        /// other path rolls back and replies "notok".
        /// </summary>
        public void SetDrugBadActionColumn()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string columns = ajaxGet.GetTextValue("columns");
            string card_type = ajaxGet.GetTextValue("card_type");
            Model.SEARCH_DICT item = new Model.SEARCH_DICT();
            item.COLUMN_NAME = columns;
            item.CARD_TYPE = card_type;
            Transfer TsTransfer = new Transfer();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            string result = string.Empty;
            try
            {
                bool flag = drugBll.SetDrugBadActionColumn(item);
                if (flag)
                {
                    if (TsTransfer.ExecuteAll())
                    {
                        result = "ok";
                    }
                    else
                    {
                        result = "notok";
                        // This throw goes to the catch below, which rolls back again and keeps the
                        // "notok" reply.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    TsTransfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                TsTransfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Sends the configured column table as "list" and stores it in the static ExcelDataTable.
        /// </summary>
        public void SeacrhDrugBadActionColumn()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataTable dt = drugBll.SeacrhDrugBadActionColumn();
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData()
        {
            // Builds the card from the form, decides its review state from configuration and the
            // login permission, writes it through a Transfer-backed BLL, and after a successful
            // commit sends notifications. The reply holds "ok"/"notok" and the form's cardId.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool flag = false;
            DRUG_BAD_ACTION model = new DRUG_BAD_ACTION();
            // AddDataToModel also sets EXAMINE_VERIFY_RESULT, but the block below always
            // overwrites it, so the saved state comes from this method.
            this.AddDataToModel(model, ajaxGet);
            ConfigPageBLL configPageBll = new ConfigPageBLL(hisDataObj);
            // DERadio, DEDirector and isOpenDZK are read from the BasisConfig section of the
            // configuration for each save.
            string type = configPageBll.ConfigXmlSelectNode("BasisConfig", "DERadio");
            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");
            string permissionId = LoginPermissionId;//权限状态值
            string cardState = ajaxGet.GetTextValue("CardState"); //当前保存操作类型
            string USERID = ajaxGet.GetTextValue("userId");
            string ZYCODE = ajaxGet.GetTextValue("ZYCODE");  //住院uid
            string ZYID = ajaxGet.GetTextValue("ZYID");  //住院id
            string MZID = ajaxGet.GetTextValue("MZID");  //门诊uid
            string MZCODE = ajaxGet.GetTextValue("MZCODE");   //门诊id
            string DEDirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "DEDirector");
            string isOpenDZK = configPageBll.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            // With DERadio "0", permission "7" gives 科长审核中 and "2" gives 副院长审核中. Any other
            // permission gives 药剂科审核中 when DEDirector is "1", or is "2" with SubmitTo "1", and
            // gives 科长审核中 otherwise. Example: DEDirector "2", SubmitTo "0", permission "5" gives
            // 科长审核中. Any DERadio other than "0" gives 开放.
            if (type == "0")
            {
                if (DEDirector == "2" && SubmitTo == "1")
                {
                    if (permissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.科长审核中);
                    }
                    else if (permissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.副院长审核中);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.药剂科审核中);
                    }
                }
                else if (DEDirector == "1")
                {
                    if (permissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.科长审核中);
                    }
                    else if (permissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.副院长审核中);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.药剂科审核中);
                    }
                }
                else
                {
                    if (permissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.科长审核中);
                    }
                    else if (permissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.副院长审核中);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.科长审核中);
                    }
                }
            }
            else
            {
                model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.开放);
            }
            // The server time replaces any ReportDate that AddDataToModel took from the form.
            model.REPORT_DATE = DateTime.Now;
            Transfer tsTransfer = new Transfer();
            // Unlike the read-only handlers, this BLL is built with tsTransfer, so its write is
            // followed by tsTransfer.ExecuteAll or tsTransfer.RollbackTran below.
            DrugBadActionBLL drugBll = new DrugBadActionBLL(tsTransfer, hisDataObj);
            DataSet messageDataSet;
            ProcessPageBLL processBll;
            DataTable toMessageDataTable;
            string message;
            try
            {
                flag = drugBll.SaveData(model);
                // The card data is read before ExecuteAll, using the CARD_ID sent by the form, and
                // its first table later becomes the JSON message for SendMessageToZK.
                messageDataSet = drugBll.GetCardDataByCardId(model.CARD_ID);
                if (flag)
                {
                    // When the commit returns false, the throw below leads to the outer catch,
                    // which rolls back and replies "notok".
                    flag = tsTransfer.ExecuteAll();
                    if (!flag)
                    {
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                    if (flag)
                    {
                        // Notification failures are swallowed here, so a save that has already
                        // committed still replies "ok".
                        try
                        {
                            processBll = new ProcessPageBLL(hisDataObj);
                            // Runs after every committed save, whatever the card state.
                            processBll.SendMessageToPhone("9");
                            // The extra message is sent only when isOpenDZK is "1", the form's
                            // CardState is "-1" and the patient name is not the empty string.
                            if (isOpenDZK == "1")
                            {
                                if ("-1" == cardState)
                                {
                                    if (model.PAT_NAME != "")
                                    {
                                        toMessageDataTable = messageDataSet.Tables[0];
                                        message = "";
                                        if (toMessageDataTable != null)
                                        {
                                            message = JsonTools.CCSSearch.GetJsonByDataTableDZK(toMessageDataTable);
                                        }
                                        // Passes the reporter, the patient, the outpatient and
                                        // inpatient identifiers read from the form, the literal
                                        // "DE" and the JSON built above. If the first table is
                                        // null, the message is empty.
                                        processBll.SendMessageToZK(model.USER_SYS_ID, model.REPORTER_NAME, USERID, "", model.PAT_NAME, model.SEX_NAME, model.PAT_AGE, MZID, ZYID, ZYCODE, MZCODE, "DE", message);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                else
                {
                    tsTransfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                flag = false;
                tsTransfer.RollbackTran();
            }
            // cardId is echoed from the form even when the save failed, so the client should check
            // "result" before using it.
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.AddTextParam("cardId", model.CARD_ID);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        private void ModifyData()
        {
            // Updates an existing card using the same model building and commit rules as SaveData,
            // but leaves the review state as AddDataToModel set it and sends no notifications.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool flag = false;
            DRUG_BAD_ACTION model = new DRUG_BAD_ACTION();
            this.AddDataToModel(model, ajaxGet);
            Transfer tsTransfer = new Transfer();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(tsTransfer, hisDataObj);
            // An empty cardId skips the database completely and replies "notok".
            if (!string.IsNullOrEmpty(model.CARD_ID))
            {
                try
                {
                    flag = drugBll.ModifyData(model);
                    if (flag)
                    {
                        flag = tsTransfer.ExecuteAll();
                        if (!flag)
                        {
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        tsTransfer.RollbackTran();
                    }
                }
                catch (Exception e)
                {
                    flag = false;
                    tsTransfer.RollbackTran();
                }
            }
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        public void SelectData()
        {
            // Returns the rows for one card number as JSON under "list". A blank number or "0"
            // sends an empty list, and "result" is always "1".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            String card_no = ajaxGet.GetTextValue("cardNo");
            DataTable dt = null;
            DataTable selectChildData = null;
            if (!string.IsNullOrEmpty(card_no.Trim()) && card_no != "0")
            {
                dt = drugBll.SelectData(card_no);
                // When at least two rows come back, every column whose values in row 0 and row 1
                // are equal is removed, so only the columns where the first two rows differ
                // remain. i-- is needed because Remove shifts the later columns left. Example: for
                // columns ID, NAME, DRUG with rows (1,A,x) and (1,A,y), ID and NAME go and DRUG
                // stays. Two DBNull values count as equal.
                for (int i = 0; dt != null && dt.Rows.Count > 1 && i < dt.Columns.Count; i++)
                {
                    // 这里只剔除第0和第1行相同的值
                    if (dt.Rows[0][i].Equals(dt.Rows[1][i]))
                    {
                        dt.Columns.Remove(dt.Columns[i]);
                        i--;
                    }
                }
            }
            ajaxSend.AddTextParam("result", "1");
            ajaxSend.AddTextParam("list", dt == null ? "" : JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                // The table is disposed only after it has been turned into the JSON string above.
                dt.Dispose();
            }
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        private void SearchData()
        {
            // Chooses one of three query paths by pageType. Each path returns the first table of a
            // BLL DataSet, and the result goes to the client as JSON and to the static export
            // members.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            StringBuilder sbQuery = new StringBuilder();
            string pageType = ajaxGet.GetTextValue("pageType");
            string cardState = ajaxGet.GetTextValue("cardState"); //报告卡审核状态
            string OverTime = ajaxGet.GetTextValue("OverTime");//超时状态
            string UnPassReason = ajaxGet.GetTextValue("UnPassReason");//未通过理由
            string OverTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");//超时处置
            string reportUserSysId = ajaxGet.GetTextValue("reportUserSysId");//报告人
            DataTable dt = null;
            // Only the record part (before '|') of DetailPageToAskQuery is used here; the sex and
            // age-band conditions are added to it.
            if (pageType == "CheckDetail")
            {
                sbQuery.Append(DetailPageToAskQuery(ajaxGet, pageType).ToString().Split('|')[0]);
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("SelectSex")))
                {
                    // The sex value goes through EscapeSql before it is placed inside the quoted
                    // literal.
                    sbQuery.Append(" AND A.SEX_NAME='" + EscapeSql(ajaxGet.GetTextValue("SelectSex")) + "'");
                }
                string SelectAge = ajaxGet.GetTextValue("SelectAge");
                // The bands split at 20, 40 and 60 with the lower bound inclusive; for example "3"
                // keeps 40 <= AGE < 60. Any other value adds no age condition, and SelectAge is
                // still passed to the BLL.
                switch (SelectAge)
                {
                    case "1":
                        sbQuery.Append("  AND A.AGE<20 ");
                        break;
                    case "2":
                        sbQuery.Append("  AND A.AGE>=20 AND  A.AGE<40");
                        break;
                    case "3":
                        sbQuery.Append("  AND A.AGE>=40 AND  A.AGE<60");
                        break;
                    case "4":
                        sbQuery.Append("  AND A.AGE>=60 ");
                        break;
                    default:
                        break;
                }
                dt = drugBll.DetailPageToAskQueryDataTable(sbQuery.ToString(),SelectAge).Tables[0];
            }
            //药品明细
            else if (pageType == "CheckDetailDataDrug") //从科室基础上改
            {
                // For drug details, the string is split into the record part (sqlPart) and the
                // page part (sqlPart_two). Unless cardState is "30", states 10 and 30 are left out
                // of the record part.
                string sql_drug = DetailPageToAskQuery(ajaxGet, pageType).ToString();
                string sql_drug_excep = "";
                if (cardState != "30")
                {
                    sql_drug_excep = "  AND A.EXAMINE_VERIFY_RESULT not in(10,30)";
                }
                string sqlPart = sql_drug.Split('|')[0] + sql_drug_excep;
                string sqlPart_two = sql_drug.Split('|')[1];
                // The client may send the literal text "undefined" or "null"; these are treated
                // like an empty value.
                if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
                {
                    sqlPart = sqlPart + " AND A.USER_SYS_ID= '" + EscapeSql(reportUserSysId) + "'";
                }
                if (!string.IsNullOrEmpty(OverTime))
                {
                    if (OverTime == "1")
                    {
                        // The date difference in days is multiplied up to seconds, rounded and
                        // divided by 3600 to give hours. For example, 1.5 days gives 129600
                        // seconds, which is 36 hours: it passes the "1" (>24) filter but fails the
                        // "2" (>48) filter. Here the filter compares REPORT_DATE with A.EVENT_DATE
                        // and goes on the page part.
                        sqlPart_two += " and (ROUND(TO_NUMBER(REPORT_DATE - A.EVENT_DATE) * 24 * 60 * 60))/3600>24 ";
                    }
                    if (OverTime == "2")
                    {
                        sqlPart_two += " and (ROUND(TO_NUMBER(REPORT_DATE - A.EVENT_DATE) * 24 * 60 * 60))/3600>48   ";
                    }
                }
                if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
                {
                    // The reason is escaped and wrapped in % wildcards, so any row whose
                    // UNPASS_REASON contains the text matches.
                    sqlPart_two = sqlPart_two + " and UNPASS_REASON LIKE '%" + EscapeSql(UnPassReason) + "%'";
                }
                // The BLL gets both condition parts together with the raw cardState and
                // OverTimeDeal values.
                dt = drugBll.DetailPageToAskQueryDataTable(sqlPart, sqlPart_two, cardState, OverTimeDeal).Tables[0];

            }
            else //原有查询
            {
                // Every other pageType uses the general query, whose conditions include the
                // permission-based row limits from StageOfCommonQuery.
                dt = drugBll.IntegratedQuery(this.StageOfCommonQuery(ajaxGet).ToString()).Tables[0];
            }

            // message stays empty when no table came back, so the client gets an empty "list"
            // text.
            string message = "";
            if (dt != null)
            {
                int rc = dt.Rows.Count;
                message = JsonTools.CCSSearch.GetJsonByDataTable(dt);
            }
            // The table and the client's excelColumns stay in static members of AbstractSubPage,
            // shared by all requests, until the next search replaces them.
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", message);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// Builds two AND-condition strings in parallel and returns them as "record|page". sbRecord
        /// filters on columns such as A.EXAMINE_VERIFY_RESULT and A.DEPT_ID, and sbPage filters on
        /// A.REPORT_CARD_STATE, A.REPORT_DEPT_ID and PAGE_TYPE. Most filters go into both strings,
        /// some into only one, and callers split the result on '|'.
        /// </summary>
        public string DetailPageToAskQuery(ZYXmlAjaxGet ajaxGet, string pageType)
        {
            StringBuilder sbRecord = new StringBuilder();
            StringBuilder sbPage = new StringBuilder();
            string Statics_page_name = ajaxGet.GetTextValue("StaticsPageName");
            string card_type_name = ajaxGet.GetTextValue("card_type_name");
            // query_term has the form kind_arg1_arg2, for example "Quarter_<year>_2" or
            // "SelfDate_<start>_<end>". It is escaped here, and the parts are cut out with
            // Split('_') below.
            string query_term = EscapeSql(ajaxGet.GetTextValue("query_term"));
            string drug_name = EscapeSql(ajaxGet.GetTextValue("drug_name"));
            string report_dept_name = EscapeSql(ajaxGet.GetTextValue("reportDeptName"));
            string report_dept_id = EscapeSql(ajaxGet.GetTextValue("report_dept_id"));
            string event_grate = EscapeSql(ajaxGet.GetTextValue("event_grate"));
            string grate_title_name = ajaxGet.GetTextValue("grate_title_name");
            string login_userid = ajaxGet.GetTextValue("LoginUserId").Trim();
            string login_userPremission = ajaxGet.GetTextValue("LoginUserPermision").Trim();
            string login_userdeptid = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string selectType = ajaxGet.GetTextValue("select_Type");
            string cardState = EscapeSql(ajaxGet.GetTextValue("cardState"));
            string OverTime = ajaxGet.GetTextValue("OverTime");//超时状态
            string UnPassReason = EscapeSql(ajaxGet.GetTextValue("UnPassReason"));//未通过理由
            // cardState "6" matches states 3 and 6 in the record part; any other value matches
            // that exact state. The page part always uses an exact match on REPORT_CARD_STATE.
            if (!string.IsNullOrEmpty(cardState) && cardState != "undefined")
            {
                if(cardState=="6")
                {
                    sbRecord.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6)");
                }
                else 
                {
                    sbRecord.Append(" AND A.EXAMINE_VERIFY_RESULT='" + cardState + "'");
                }
                
                sbPage.Append(" AND A.REPORT_CARD_STATE='" + cardState + "'");
            }
            // select_Type "0" filters on the report date A.REPORT_DATE. Any other value filters on
            // the processing-log date L.PROCESSE_DATE and also limits the cards to states 3 and 6
            // that have a duty department.
            if (selectType == "0")
            {
                switch (query_term.Split('_')[0])
                {
                    // With this prefix, only a lower bound is added from the second part; no upper
                    // bound is applied.
                    case "undefined":
                        sbRecord.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        sbPage.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        break;
                    // The upper bound is the day after the end date at midnight and is exclusive,
                    // so the whole end day is included. This kind needs three '_' parts, or
                    // indexing [2] throws.
                    case "SelfDate":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sbRecord.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            sbPage.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[2]))
                        {
                            sbRecord.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(query_term.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            sbPage.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(query_term.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "Month":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            // Oracle TO_CHAR with 'yyyy-MM' gives text such as "<year>-07", so the
                            // second part must use that form with a two-digit month.
                            sbRecord.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    // The second part is the year and the third part is the quarter number 1 to 4.
                    // Both must be present, otherwise no date condition is added.
                    case "Quarter":
                        if ((!string.IsNullOrEmpty(query_term.Split('_')[1])) && (!string.IsNullOrEmpty(query_term.Split('_')[2])))
                        {
                            sbRecord.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + query_term.Split('_')[2] + "'");
                            sbRecord.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + query_term.Split('_')[2] + "'");
                            sbPage.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    case "Year":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sbRecord.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    // An unknown kind adds "1=5", which is always false, so the query returns no
                    // rows.
                    default:
                        sbRecord.Append(" AND 1=5");
                        sbPage.Append(" AND 1=5");
                        break;
                }
            }
            else
            {
                // This branch has no "undefined" case, so that prefix falls to the default here
                // and returns nothing.
                switch (query_term.Split('_')[0])
                {
                    case "SelfDate":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sbRecord.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            sbPage.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[2]))
                        {
                            sbRecord.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(query_term.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            sbPage.Append("  AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(query_term.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "Month":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sbRecord.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    case "Quarter":
                        if ((!string.IsNullOrEmpty(query_term.Split('_')[1])) && (!string.IsNullOrEmpty(query_term.Split('_')[2])))
                        {
                            sbRecord.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + query_term.Split('_')[2] + "'");
                            sbRecord.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + query_term.Split('_')[2] + "'");
                            sbPage.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    case "Year":
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sbRecord.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                            sbPage.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[1] + "'");
                        }
                        break;
                    default:
                        sbRecord.Append(" AND 1=5");
                        sbPage.Append(" AND 1=5 ");
                        break;
                }
                sbRecord.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
                sbPage.Append(" AND A.REPORT_CARD_STATE IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }
            // LIKE is used without added % wildcards, so the generic name matches exactly unless
            // the value itself contains % or _.
            if (!string.IsNullOrEmpty(drug_name))
            {
                sbRecord.Append(" AND B.GENERIC_NAME LIKE '" + drug_name + "' ");
                sbPage.Append(" AND B.GENERIC_NAME LIKE '" + drug_name + "' ");
            }
            if (!string.IsNullOrEmpty(report_dept_name))
            {
                sbRecord.Append(" AND A.DEPT_NAME='" + report_dept_name + "'");
                sbPage.Append(" AND A.DEPT_NAME='" + report_dept_name + "'");
            }
            // Both parts keep only rows with A.CANCEL_DATA=0.
            sbRecord.Append(" AND A.CANCEL_DATA=0   ");
            sbPage.Append(" AND A.CANCEL_DATA=0   ");
            // report_dept_id "-1" means event_grate is compared with A.REPORT_POSITION. Any other
            // value applies the department, grade and title filters below.
            if (report_dept_id == "-1")
            {
                if (!string.IsNullOrEmpty(event_grate))
                {
                    sbRecord.Append(" AND A.REPORT_POSITION='" + event_grate + "'");
                    sbPage.Append(" AND A.REPORT_POSITION='" + event_grate + "'");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    sbRecord.Append(" AND ( A.DEPT_ID='" + report_dept_id + "') ");
                    sbPage.Append(" AND ( A.REPORT_DEPT_ID='" + report_dept_id + "') ");
                }
                // event_grate values 6, 7 and 8 all become EVENT_GRATE '2'; any other non-empty
                // value is compared as it stands.
                if (!string.IsNullOrEmpty(event_grate) && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {
                    sbRecord.Append(" AND A.EVENT_GRATE='2'");
                    sbPage.Append(" AND A.EVENT_GRATE='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        sbRecord.Append(" AND A.EVENT_GRATE='" + event_grate + "'");
                        sbPage.Append("  AND A.EVENT_GRATE='" + event_grate + "'");
                    }
                }
                // "all" adds nothing. "1" keeps report positions 1 and 2, and "2" keeps position
                // 3. 轻度, 中度 and 重度 map to EVENT_GRATE_CHILD 6, 7 and 8. Any other text adds no
                // condition.
                if (grate_title_name == "all")
                {
                }
                else if (grate_title_name == "1")
                {
                    sbRecord.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                    sbPage.Append("   AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                }
                else if (grate_title_name == "2")
                {
                    sbRecord.Append(" AND A.REPORT_POSITION=3 ");
                    sbPage.Append(" AND A.REPORT_POSITION=3 ");
                }
                else
                {
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "轻度")
                    {
                        sbRecord.Append(" AND A.EVENT_GRATE_CHILD='6'");
                        sbPage.Append("  AND A.EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "中度")
                    {
                        sbRecord.Append(" AND A.EVENT_GRATE_CHILD='7'");
                        sbPage.Append(" AND A.EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "重度")
                    {
                        sbRecord.Append(" AND A.EVENT_GRATE_CHILD='8'");
                        sbPage.Append("  AND A.EVENT_GRATE_CHILD='8'");
                    }
                }
                // The non-null generic name is required only in the record part, and only when
                // pageType is not CheckDetailDataDrug.
                if (ajaxGet.GetTextValue("pageType") != "CheckDetailDataDrug")
                {
                    sbRecord.Append("AND B.GENERIC_NAME IS NOT NULL ");
                }
            }  
            // On the event grade statistics page, "DE" blocks the page part, while "MDE" and "CEE"
            // block the record part and choose page types 8 and 9.
            if (Statics_page_name == "EventGrateStatisitcs")
            {
                switch (card_type_name)
                {
                    case "DE":
                        sbPage.Append(" AND 1=5 ");
                        break;
                    case "MDE":
                        sbRecord.Append(" AND 1=5 ");
                        sbPage.Append(" AND PAGE_TYPE=8 ");
                        break;
                    case "CEE":
                        sbRecord.Append(" AND 1=5 ");
                        sbPage.Append(" AND PAGE_TYPE=9 ");
                        break;
                    default:
                        break;
                }
            }

            // Unless the request asks for state "30", states 10 and 30 are left out of the record
            // part.
            if (cardState != "30")
            {
                sbRecord.Append("   AND A.EXAMINE_VERIFY_RESULT NOT IN (10,30)");
            }

            //超时查询
            if (!string.IsNullOrEmpty(OverTime))
            {
                // The overtime filters go on the record part and compare REPORT_DATE with
                // DRUG_BAD_ACTION_TIME, converted to hours as in SearchData. For example, a
                // difference of 2.5 days gives 60 hours, which passes both "1" and "2".
                if (OverTime == "1")
                {
                    sbRecord.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - DRUG_BAD_ACTION_TIME) * 24 * 60 * 60))/3600>24   ");
                }
                if (OverTime == "2")
                {
                    sbRecord.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - DRUG_BAD_ACTION_TIME) * 24 * 60 * 60))/3600>48   ");
                }
            }
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                sbRecord.Append(" and UNPASS_REASON LIKE '%" +UnPassReason + "%'");
            }
            // Any '|' inside an appended value would also split here, because callers cut at the
            // first '|'.
            return (sbRecord.ToString() + "|" + sbPage.ToString());
        }
        public StringBuilder StageOfCommonQuery(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the conditions for IntegratedQuery from the form filters, then adds a row
            // limit chosen by the login permission. The login user and department come from
            // hisDataObj, not from the form.
            StringBuilder sb = new StringBuilder();
           
                string text_begin_date = EscapeSql(ajaxGet.GetTextValue("text_begin_date"));
                string text_end_date = EscapeSql(ajaxGet.GetTextValue("text_end_date"));
                string card_no = EscapeSql(ajaxGet.GetTextValue("card_no"));
                string txtDeptDesc = EscapeSql(ajaxGet.GetTextValue("deptName"));
                string drug_name = EscapeSql(ajaxGet.GetTextValue("drugName"));
                string login_UserId = EscapeSql(hisDataObj.UserSysId);
                string login_UserPremission = LoginPermissionId;
                string login_UserDeptId = EscapeSql(hisDataObj.DeptId);
                string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
                string login_UserCode = LoginUser.UserCode;
                string JSQueryCardState = EscapeSql(ajaxGet.GetTextValue("OnlineReport"));
                string ISInCourse = EscapeSql(ajaxGet.GetTextValue("IsInCourseRecord"));
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    // The begin date starts at 00:00:00 and the end date ends at 23:59:59, so both
                    // whole days are included; the dates must be text that Oracle reads as
                    // yyyy-mm-dd.
                    sb.Append(" AND A.REPORT_DATE >= to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    sb.Append(" AND A.REPORT_DATE <= to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                }
                if (!string.IsNullOrEmpty(card_no))
                {
                    // Card numbers match as substrings, so "12" finds every card ID that contains
                    // 12.
                    sb.Append(" AND A.CARD_ID LIKE'%" + card_no + "%'");
                }
                if (!string.IsNullOrEmpty(txtDeptDesc))
                {
                    // The value read from "deptName" is compared with A.DEPT_ID.
                    sb.Append("  AND A.DEPT_ID= '" + txtDeptDesc + "'");
                }
                if (!string.IsNullOrEmpty(JSQueryCardState))
                {
                    sb.Append("  AND A.ONLINE_REPORT= '" + JSQueryCardState + "'");
                }
                if (!string.IsNullOrEmpty(ISInCourse))
                {
                    sb.Append("  AND A.IS_IN_COURSE_RECORD= '" + ISInCourse + "'");
                }
                if (!string.IsNullOrEmpty(drug_name))
                {
                    sb.Append("  AND DB.TRADE_NAME LIKE  '%" + drug_name + "%'");
                }
                string cardState = EscapeSql(ajaxGet.GetTextValue("CardState")); //报告卡审核状态
                // As in DetailPageToAskQuery, state "6" also takes in state 3.
                if (!string.IsNullOrEmpty(cardState))
                {
                    if (cardState == "6")
                    {
                        sb.Append(" AND ( A.EXAMINE_VERIFY_RESULT='3' OR  A.EXAMINE_VERIFY_RESULT='6')");
                    }
                    else
                    {
                        sb.Append(" AND A.EXAMINE_VERIFY_RESULT='" + cardState + "'");
                    }

                }
                 // Permissions "0" and "1" see only their own cards, or the user list from
                 // GetAllUserSysId when that list is not empty. "8", "9" and "10" have no limit.
                 // Any permission not listed gets "1=5" and sees nothing.
                 switch (login_UserPremission)
            {
                case "0":
                case "1":
                    ProcessPageBLL processBll = new ProcessPageBLL(hisDataObj);
                    string allUserSysId = processBll.GetAllUserSysId(login_UserId);
                    if (!string.IsNullOrEmpty(allUserSysId))
                    {
                        login_UserId = allUserSysId;
                    }
                    // The user value goes between the quotes of IN ('...') exactly as returned, so
                    // a multi-user list must already carry its own separators.
                    sb.Append(" AND A.USER_SYS_ID  IN ('" + login_UserId + "')");
                    break;
                case "2":
                    // For permission "2", a user whose department is listed by IsDept gets no
                    // limit. Anyone else sees their own cards plus cards whose processing log
                    // names their department in any of the three department columns with CARD_TYPE
                    // >= 2.
                    if (!IsDept(login_UserDeptId))//1.判断是不是药剂科 2.判断是不是科室（包含子科室）3.判断是不是
                    {
                        string sql_dept = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + login_UserDeptId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + login_UserDeptId + "' OR  DUTY_DEPTMENT_ID = '" + login_UserDeptId + "')  AND CARD_TYPE >= 2) ";
                        sb.Append(" AND (A.USER_SYS_ID IN('" + login_UserId + "')" + sql_dept.ToString() + ")");
                    }
                    break;
                case "9":
                case "8":  //多科室查询 开始
                case "10":
                    sb.Append(" AND 1=1 ");
                    break;    //多科室查询 结束
                case "7":
                    ProcessPageBLL processBll1 = new ProcessPageBLL(hisDataObj);
                    // Permission "7" uses the department set from GetDeptMaoppingHarm when it is
                    // not empty, or the login department otherwise, in both the A.DEPT_ID test and
                    // the processing-log subquery.
                    string maoppingHarm = processBll1.GetDeptMaoppingHarm(login_UserCode); //获取上报科室集合
                    if (!string.IsNullOrEmpty(maoppingHarm))
                    {
                        login_UserDeptId = maoppingHarm;
                    }
                    string sql_dept1 = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + login_UserDeptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + login_UserDeptId + "') OR  DUTY_DEPTMENT_ID IN ('" + login_UserDeptId + "'))  AND CARD_TYPE >= 2) ";
                    sb.Append(" AND (A.DEPT_ID IN('" + login_UserDeptId + "')" + sql_dept1.ToString() + ")");
                    break;
                default:
                    sb.Append(" and  1=5");
                    break;
            }

            return sb;
        }
        public void CancelData()
        {
            // Cancels one card by its strCardId. A blank id replies "notok" without calling the
            // BLL, and no Transfer commit is used here.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            string cardId = ajaxGet.GetTextValue("strCardId");
            bool flag = false;
            if (!string.IsNullOrEmpty(cardId.Trim()))
            {
                flag = drugBll.CancelData(cardId);
            }
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据主键id查询
        /// </summary>
        public void GetCardDataByCardId()
        {
            // Replies "result" "1" with the main row table and the child table when the card
            // exists. A blank id, "0", or an empty first table gives "0".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            string card_id = ajaxGet.GetTextValue("cardId");
            DataSet ds = null;
            if (!string.IsNullOrEmpty(card_id.Trim()) && card_id != "0")
            {
                ds = drugBll.GetCardDataByCardId(card_id);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
                DataSet card_child_dataset = drugBll.GetDrugBadActionChildData(card_id);
                // The child result is reported separately, so a card can return "result" "1" with
                // "result_child" "0".
                if (card_child_dataset != null && card_child_dataset.Tables[0] != null)
                {
                    ajaxSend.AddTextParam("result_child", "1");
                    ajaxSend.AddCollectParam("list_child", card_child_dataset.Tables[0]);
                }
                else
                {
                    ajaxSend.AddTextParam("result_child", "0");
                }
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            if (ds != null)
            {
                // The DataSet is disposed after its table has been added to the reply and before
                // Send.
                ds.Dispose();
            }
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 获取药品不良反应名称
        /// </summary>
        public void GetDrugBadActionName()
        {
            // Looks up reaction names that match inputstr; the reply is written by
            // AjaxSelectSender instead of the ZYXmlAjaxSend pattern.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            String inputstr = ajaxGet.GetTextValue("inputstr");
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataSet dataSet = drugBll.GetDrugBadActionName(inputstr);
            AjaxSelectSender ajaxSelectSender = new AjaxSelectSender(dataSet, 2, false);
            ajaxSelectSender.Response(response);
        }
        public void GetDrugBadActionNameList()
        {
            // Uses the same BLL lookup as GetDrugBadActionName, with the extra argument "1", and
            // returns the first table as JSON under "list".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            String txtKey = ajaxGet.GetTextValue("txtKey");
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataSet dataSet = drugBll.GetDrugBadActionName(txtKey, "1");
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dataSet.Tables[0]));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 获取药品名称
        /// </summary>
        public void GetDrugName(string arrayoutOrInHos)
        {
            // The argument is the second part of "para", split on '_'. "0_x_D" searches outpatient
            // drugs for department D and needs three parts. "1_S" searches with admission status
            // S. Any other first part leaves dataSet null, and that null is still passed to
            // AjaxSelectSender.
            string[] param = arrayoutOrInHos.Split('_');
            string deptId;
            string inoutpat = "";
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            String inputstr = ajaxGet.GetTextValue("inputstr");
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataSet dataSet = null;
            if (param[0] == "0") //  门诊
            {
                deptId = param[2]; //获取部门id
                dataSet = drugBll.GetMzDrugName(inputstr, deptId);
            }
            else if (param[0] == "1") //  住院
            {
                inoutpat = param[1]; //获取病人出入院状态
                dataSet = drugBll.GetDrugName(inputstr, inoutpat);
            }
            AjaxSelectSender ajaxSelectSender = new AjaxSelectSender(dataSet, 4,false); //下标4.0、药品
            ajaxSelectSender.Response(response);
        }

        /// <summary>
        /// 基本信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ajaxGet"></param>
        public void AddDataToModel(DRUG_BAD_ACTION model, ZYXmlAjaxGet ajaxGet)
        {
            // Copies the form fields into the model. Empty numeric fields become 0, empty date
            // fields become null, and non-numeric or non-date text makes Convert throw. In
            // SaveData and ModifyData that exception happens outside their try blocks, so it
            // reaches the constructor's log and no reply is sent.
            ConfigPageBLL configPageBll = new ConfigPageBLL(hisDataObj);
            string type = configPageBll.ConfigXmlSelectNode("BasisConfig", "DERadio");
            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");
            string DEDirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "DEDirector");
            if (type == "0")
            {
                if (DEDirector == "2" && SubmitTo == "1")
                {
                    model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.药剂科审核中);
                }
                else if (DEDirector == "1")
                {
                    model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.药剂科审核中);
                }
                else
                {
                    model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.科长审核中);
                }
            }
            model.CARD_ID = ajaxGet.GetTextValue("cardId");//主键ID
            model.USER_SYS_ID = ajaxGet.GetTextValue("userSysId");// 报告人id
            model.DEPT_ID = ajaxGet.GetTextValue("deptId");// 科室id
            model.DEPT_NAME = ajaxGet.GetTextValue("DeptName"); // 上报人科室
            model.REPORTER_NAME = ajaxGet.GetTextValue("ReporterName"); // 上报人姓名
            model.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode"); // 病人id
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId"); // 病人流水号
            model.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");//病人医院号
            model.CARD_TYPE = ajaxGet.GetTextValue("CardType");//报告卡类型
            model.ENCODE = ajaxGet.GetTextValue("Encode");//报告编码
            model.NEW_REPORT = ajaxGet.GetTextValue("NewReport");//新的/跟踪报告
            model.REPORT_TYPE = ajaxGet.GetTextValue("ReportType");//报告类型
            model.SERIOUS_ADVERSE_REACTE = ajaxGet.GetTextValue("SeriousAdverseReactions");//是否严重药品不良发应
            model.REPORT_UNIT_TYPE = ajaxGet.GetTextValue("ReportUnitType");//单位类型
            model.OTHER_REPORT_UNIT_TYPE = ajaxGet.GetTextValue("OtherReportUnitType");//其他类型单位
            model.PAT_NAME = ajaxGet.GetTextValue("PatName"); //病人姓名
            model.SEX_NAME = ajaxGet.GetTextValue("SexName"); //性别
            model.PAT_AGE = ajaxGet.GetTextValue("PatAge"); // 年龄
            model.NATION = ajaxGet.GetTextValue("Nation");//民族
            model.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");//特殊病人
            model.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType"); //其他特殊病人类型
            model.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient"); //其他的特殊病人类型别名

            // Only an exact empty string gives null. A null value would skip this test, and
            // Convert.ToDecimal(null) returns 0.
            if (ajaxGet.GetTextValue("PatWeight") == "")
            {
                model.PAT_WEIGHT = null;
            }
            else
            {
                model.PAT_WEIGHT = Convert.ToDecimal(ajaxGet.GetTextValue("PatWeight")); // 体重
            }
            model.CONTACT_PHONE = ajaxGet.GetTextValue("PersonalContactPhone"); // 本人联系电话
            model.PAST_DIAGNOSE_NAME = ajaxGet.GetTextValue("PastDiagnoseName");//重点人群类型
            model.HOSPITAL_NAME = ajaxGet.GetTextValue("HospitalName"); //医院名称
            model.OUT_OR_IN_CODE = ajaxGet.GetTextValue("OutOrInCode");//门诊/住院号
            model.PAST_DRUG_BAD_ACTION = ajaxGet.GetTextValue("PastDrugBadAction");//既往药品不良反映类型
            model.PAST_DRUG_BAD_ACTION_DES = ajaxGet.GetTextValue("PastDrugBadActionDes");//既往药品不良反应描述
            model.FAMILY_DRUG_BAD_ACTION = ajaxGet.GetTextValue("FamilyDrugBadAction");//家族药品不良反应类型
            model.FAMILY_DRUG_BAD_ACTION_DES = ajaxGet.GetTextValue("FamilyDrugBadActionDes");//家族药品不良反应描述
            model.RELATED_IMPORT_INFO = ajaxGet.GetTextValue("RelationImportInFo"); //相关重要信息
            model.ALLERGIC_HISTORY = ajaxGet.GetTextValue("AllergicHistory");//过敏史
            model.OTHER_RELATED_IMPORT_INFO = ajaxGet.GetTextValue("OtherRelationImportInFo");//其他相关重要信息
            model.DRUG_BAD_ACTION_NAME = ajaxGet.GetTextValue("DrugBadActionName"); //药品不良反应名称
            // The same rule applies to every date on the form: "" gives null, and other text must
            // parse as a DateTime. Convert.ToDateTime(null) returns DateTime.MinValue.
            if (ajaxGet.GetTextValue("DrugBadActionTime") == "") //发生时间
            {
                model.DRUG_BAD_ACTION_TIME = null;
            }
            else
            {
                model.DRUG_BAD_ACTION_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DrugBadActionTime"));
            }
            model.DRUG_BAD_ACTION_PROCESS = ajaxGet.GetTextValue("DrugBadActionProcess"); // 药品不良反映相关经过
            // IsNullOrEmpty covers both null and "" here, so a missing grade becomes 0.
            model.EVENT_GRATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrate")); //事件级别
            model.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild")); //事件级别子类型
            model.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));// 事件级别子类型节点
            model.DRUG_BAD_ACTION_RESULT = ajaxGet.GetTextValue("DrugBadActionReasult");//药品不良反应结果
            model.DRUG_BAD_ACTION_SEQUELA = ajaxGet.GetTextValue("DrugBadActionSequela");//不良反应遗留标志

            model.DEATH_REASON = ajaxGet.GetTextValue("DeathReason"); //死亡原因
            if (ajaxGet.GetTextValue("DeathTime") == "") //死亡时间
            {
                model.DEATH_TIME = null;
            }
            else
            {
                model.DEATH_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DeathTime"));
            }
            model.SYMPTOM_ALLEVIATE = ajaxGet.GetTextValue("SymptomAlleviate"); // 症状缓解情况
            model.AGAIN_USE_DRUG_SHOW_BAD = ajaxGet.GetTextValue("AgainUseDrugShowBad"); //再次应用可疑药品出现大致情况
            model.AFFECT_PAST_DIAGNOSE = ajaxGet.GetTextValue("AffectPastDiagnose"); //对象既往病史诊断
            model.REPORTER_APPRAISE = ajaxGet.GetTextValue("ReporterAppraise"); //报告人评价
            model.REPORTER_AUTOGRAPH = ajaxGet.GetTextValue("ReporterAutograph");//报告人签名
            model.REPORT_UNIT_APPRAISE = ajaxGet.GetTextValue("ReportUnitAppraise");//报告单位评价
            model.REPORT_UNIT_AUTOGRAPH = ajaxGet.GetTextValue("ReportUnitAutograph");//报告单位签名
            model.REPORTER_CONTACT_PHONE = ajaxGet.GetTextValue("ReporterContactPhone"); // 联系电话
            model.REPORTER_PROFESSION = ajaxGet.GetTextValue("ReporterProfession"); // 职业
            model.OTHER_REPORTER_PROFESSION = ajaxGet.GetTextValue("OtherReporterProfession"); //其他职业
            model.MAIL_BOX = ajaxGet.GetTextValue("MailBox"); //邮箱
            model.REPORTER_INFO_AUTOGRAPH = ajaxGet.GetTextValue("ReporterInFoAutograph"); //报告人签名
            model.REPORT_POSITION = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportPosition")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportPosition")); // 报告人类型
            model.REPORT_POSITION_OTHER = ajaxGet.GetTextValue("OtherReporterPostType");//其他职责类型
            model.REPORT_UNIT_NAME = ajaxGet.GetTextValue("ReportUnitName"); //单位名称
            model.REPORT_UNIT_CONTACTER = ajaxGet.GetTextValue("ReportUnitContacts"); //单位联系人
            model.REPORT_UNIT_PHONE = ajaxGet.GetTextValue("ReportUnitPhone"); // 联系电话
            if (ajaxGet.GetTextValue("ReportDate") == "") //报告日期
            {
                model.REPORT_DATE = null;
            }
            else
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            model.MANUFACTURE_MESSAGE_SOURCE = ajaxGet.GetTextValue("ManufacturerEnterpriseMessage"); //生产厂家信息来源 
            model.OTHER_MESSAGE_SOURCE = ajaxGet.GetTextValue("OtherManufacturerEnterpriseMessage"); //其他信息来源
            model.REMARK = ajaxGet.GetTextValue("Remark");//备注

            // Both drug lists are rebuilt from indexed form fields and carry the cardId from the
            // form.
            model.SUSPECTED_DRUG_LIST = this.GetSuspectedDrugList(ajaxGet); //怀疑药品列表
            model.COMBINED_DRUG_LIST = this.GetCombinedDrugList(ajaxGet);  // 并用药品列表
            // The card state becomes the numeric CardState field, replacing the value chosen at
            // the top of this method; SaveData then overwrites it again. An empty CardState makes
            // Convert.ToDecimal throw.
            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ajaxGet.GetTextValue("CardState")); //报告卡状态
            model.BAN_CI = ajaxGet.GetTextValue("BanCi"); //班次
            // ISQUALIFIED is read as an int, not a decimal, and becomes 0 when the field is empty.
            model.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));
            model.HEAD_NAME = ajaxGet.GetTextValue("headName");
            model.AGE = ajaxGet.GetTextValue("Age");
           
     
            model.PATOUT_OR_INHOS_RADIO = ajaxGet.GetTextValue("PatOutOrInHosRadio");
            model.REMARKT = ajaxGet.GetTextValue("RemarkT");
        }
        /// <summary>
        /// 获取怀疑药品列表集合
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<DRUG_BAD_ACTION_USED_DRUG> GetSuspectedDrugList(ZYXmlAjaxGet ajaxGet)
        {
            // SuspectedDrugNum gives the number of rows, and each row's fields are suffixed with
            // its index. With "2", the method reads SusTradeName0 and SusTradeName1, and so on for
            // the other fields. Zero or a negative number gives an empty list, and an empty string
            // makes Convert.ToInt32 throw.
            IList<DRUG_BAD_ACTION_USED_DRUG> suspectedDrugModelList = new List<DRUG_BAD_ACTION_USED_DRUG>();
            int num = Convert.ToInt32(ajaxGet.GetTextValue("SuspectedDrugNum"));
            for (int i = 0; i < num; i++)
            {
                DRUG_BAD_ACTION_USED_DRUG model = new DRUG_BAD_ACTION_USED_DRUG();
                model.CARD_ID = ajaxGet.GetTextValue("cardId");
                // The fixed USED_DRUG_TYPE text is the only thing that separates suspected rows
                // from combined rows, which use the same model type.
                model.USED_DRUG_TYPE = "怀疑药品";
                model.VALIDATE_ID = ajaxGet.GetTextValue("SusValidateId" + i);
                model.TRADE_NAME = ajaxGet.GetTextValue("SusTradeName" + i);
                model.GENERIC_NAME = ajaxGet.GetTextValue("SusGenericName" + i);
                model.MANUFACTURER = ajaxGet.GetTextValue("SusManufactruer" + i);
                model.PRODUCT_BATCH_ID = ajaxGet.GetTextValue("SusProductBatchId" + i);
                model.USAGE_AND_MEASUREMENT = ajaxGet.GetTextValue("SusUsageAndMeasurement" + i);
                model.COUNTRY_DRUG = ajaxGet.GetTextValue("CountryDrug" + i);
                if (ajaxGet.GetTextValue("SusDrugStartDate" + i) == "") //药品开始使用时间
                {
                    model.DRUG_START_DATE = null;
                }
                else
                {
                    model.DRUG_START_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("SusDrugStartDate" + i));
                }
                if (ajaxGet.GetTextValue("SusDrugEndDate" + i) == "") //药品结束使用时间
                {
                    model.DRUG_END_DATE = null;
                }
                else
                {
                    model.DRUG_END_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("SusDrugEndDate" + i));
                }
                model.USE_DRUG_REASON = ajaxGet.GetTextValue("SusUseDrugReason" + i); //用药原因
                suspectedDrugModelList.Add(model);
            }

            return suspectedDrugModelList;
        }
        /// <summary>
        /// 获取并用药品列表集合
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<DRUG_BAD_ACTION_USED_DRUG> GetCombinedDrugList(ZYXmlAjaxGet ajaxGet)
        {
            // Works like GetSuspectedDrugList, using CombinedDrugNum and the Com-prefixed field
            // names.
            IList<DRUG_BAD_ACTION_USED_DRUG> combinedDrugModelList = new List<DRUG_BAD_ACTION_USED_DRUG>();
            int num = Convert.ToInt32(ajaxGet.GetTextValue("CombinedDrugNum"));
            for (int i = 0; i < num; i++)
            {
                DRUG_BAD_ACTION_USED_DRUG model = new DRUG_BAD_ACTION_USED_DRUG();
                model.CARD_ID = ajaxGet.GetTextValue("cardId");
                // Combined rows are marked with this fixed type text.
                model.USED_DRUG_TYPE = "并用药品";
                model.VALIDATE_ID = ajaxGet.GetTextValue("ComValidateId" + i);
                model.TRADE_NAME = ajaxGet.GetTextValue("ComTradeName" + i);
                model.GENERIC_NAME = ajaxGet.GetTextValue("ComGenericName" + i);
                model.MANUFACTURER = ajaxGet.GetTextValue("ComManufactruer" + i);
                model.PRODUCT_BATCH_ID = ajaxGet.GetTextValue("ComProductBatchId" + i);
                model.USAGE_AND_MEASUREMENT = ajaxGet.GetTextValue("ComUsageAndMeasurement" + i);
                model.COUNTRY_DRUG = ajaxGet.GetTextValue("CountryDrug" + i);
                if (ajaxGet.GetTextValue("ComDrugStartDate" + i) == "") // 药品开始使用时间
                {
                    model.DRUG_START_DATE = null;
                }
                else
                {
                    model.DRUG_START_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ComDrugStartDate" + i));
                }
                if (ajaxGet.GetTextValue("ComDrugEndDate" + i) == "") //药品结束使用时间
                {
                    model.DRUG_END_DATE = null;
                }
                else
                {
                    model.DRUG_END_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ComDrugEndDate" + i));
                }
                model.USE_DRUG_REASON = ajaxGet.GetTextValue("ComUseDrugReason" + i); //用药原因
                combinedDrugModelList.Add(model);
            }
            return combinedDrugModelList;
        }
        /// <summary>
        /// 在输入病人的住院号后根据病人在院码获取卡id
        /// </summary>
        public void GetCardIdByPatInHosId()
        {
            // Returns the card id that the BLL finds for the patInHosCode sent by the form, under
            // "cardId".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            string patInHosCode = ajaxGet.GetTextValue("patInHosCode");
            string cardId = drugBll.GetCardIdByPatInHosId(patInHosCode);
            ajaxSend.AddTextParam("cardId", cardId);
            ajaxSend.Send(response);
        }

        //判断是不是药剂科
        /// <summary>
        /// 1.判断登陆人登陆科室为不为药剂科
        /// </summary>
        /// <param name="hidLoginUserDeptId"></param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // DeDeptId is read only when DERadio is "0". The text after the first ';' is split on
            // ',' and compared exactly with the given department. For example, "x;D1,D2" with "D2"
            // gives true. With no ';' at all, or with DERadio not "0", the result is false.
            bool Result = false;
            ConfigPageBLL configPageBll = new ConfigPageBLL(hisDataObj);
            string dept_id = "";
            string type = configPageBll.ConfigXmlSelectNode("BasisConfig", "DERadio"); //类型为ddr 取出来药剂科的id
            if (type == "0") //类型为ddr 取出来药剂科的id
            {
                dept_id = configPageBll.ConfigXmlSelectNode("BasisConfig", "DeDeptId"); 
            }
            string[] dept_id_arr = dept_id.Split(';');
            if (dept_id_arr.Length > 1)
            {
                dept_id_arr = dept_id_arr[1].Split(',');
            }
            else
            {
                return false;
            }
            for (int i = 0; i < dept_id_arr.Length; i++)
            {
                if (hidLoginUserDeptId == dept_id_arr[i])
                {
                    Result = true;
                    break;
                }
            }
            return Result;
        }
        /// <summary>
        /// 未作报告病人查询
        /// </summary>
        public void SearchNoReport()
        {
            // Lists patients without a report, filtered by admission time. Only permissions "9"
            // and "10" get rows; every other permission adds "1=0".
            StringBuilder sbQuery = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBll = new DrugBadActionBLL(hisDataObj);
            DataSet dataSet = new DataSet();
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string permission = LoginPermissionId;
            if (permission == "9" || permission == "10")   //管理员和药剂科可以进行未作报告病人的查询
            {
            }
            else
            {
                sbQuery.Append(" AND  1=0 "); //如果都不是的话，则查询返回空
            }
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                // Both bounds are written as 'yyyy-MM-dd HH:mm:ss' text. The end bound is the next
                // midnight and is exclusive, so the whole end day is included.
                sbQuery.Append(" AND PAT_IN_TIME>= '" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            // The query and the reply happen only when an end date is given; without one, nothing
            // is written to the response.
            if (!string.IsNullOrEmpty(text_end_date))
            {
                sbQuery.Append(" AND PAT_IN_TIME< '" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "'");
                dataSet = drugBll.SearchNoReport(sbQuery.ToString());
                ajaxSend.AddTextParam("list", (dataSet==null?"":JsonTools.CCSSearch.GetJsonByDataTable(dataSet.Tables[0])));
                // As in SearchData, the result table and excelColumns go into the shared static
                // export members.
                TelbeTo.AbstractSubPage.ExcelDataTable = dataSet.Tables[0];
                TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
                dataSet.Dispose();
                ajaxSend.Send(response);
            }
        }
        /// <summary>
        /// 根据挂号Id查询并生成病例报告
        /// </summary>
        public void ReportByRegisterId()
        {
            // Passes the department, patient and login details from the form to the BLL and
            // replies "ok" or "notok" from its boolean result. The cardId it sets is not sent to
            // the client.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionBLL drugBLL = new DrugBadActionBLL(hisDataObj);
            string deptName = ajaxGet.GetTextValue("deptName");//科室名
            string patName = ajaxGet.GetTextValue("patName"); // 姓名
            string deptId = ajaxGet.GetTextValue("deptId"); // 科室id
            string loginUserSysId = ajaxGet.GetTextValue("hidLoginUserSysId"); //登录人sys_id
            string loginUserName = ajaxGet.GetTextValue("hidLoginUserName"); // 登录人名字
            string loginUserDeptName = ajaxGet.GetTextValue("hidLoginUserDeptName"); // 登录人所在科室名
            string loginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");// 登录人科室id
            string patHosCode = ajaxGet.GetTextValue("patHosCode"); // 病人流水号
            int cardId; //判断是否保存的是同一条记录
            bool flag = drugBLL.ReportByRegisterId(deptName, deptId, patName, patHosCode, loginUserSysId, loginUserName, loginUserDeptId, loginUserDeptName, out cardId);
            if (flag)
            {
                ajaxSend.AddTextParam("result", "ok");
                ajaxSend.Send(response);
            }
            else 
            {
                ajaxSend.AddTextParam("result", "notok");
                ajaxSend.Send(response);
            }
        }
    }
}
