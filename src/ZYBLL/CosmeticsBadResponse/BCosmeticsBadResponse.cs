/*
 * Handles one AJAX request per construction for cosmetic adverse-reaction report cards. The
 * constructor reads the "para" request parameter and runs one handler, which reads posted fields
 * through ZYXmlAjaxGet, calls CosmeticsBadResponseBLL, and writes its reply through ZYXmlAjaxSend
 * to the page's response. Saving and editing build a Model.COSMETICS_BAD_RESPONSE, with its
 * indexed child cosmetic rows, from the posted fields. The BLL writes for these run inside a
 * Transfer that is either committed with ExecuteAll or rolled back. Search and statistics handlers
 * build SQL condition text out of " AND …" clauses from request values and the login user's
 * permission and department, then pass that text to the BLL. Several handlers also fill the static
 * ExcelDataTable, ExcelColumns and ExcelDataSet members of TelbeTo.AbstractSubPage, which are
 * shared outside this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Collections;
using ZYUtilTools;

namespace ZYBLL.CosmeticsBadResponse
{
    /// <summary>
    /// 化妆品不良反应报告——BLL类
    /// </summary>
    public class BCosmeticsBadResponse : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Set from the page in the constructor before any handler runs; every handler builds its
        /// ZYXmlAjaxGet from this request.
        /// </summary>
        private System.Web.HttpRequest request;
        /// <summary>
        /// Every handler sends its reply to this response; a handler that throws before calling
        /// Send leaves it unwritten by this class.
        /// </summary>
        private System.Web.HttpResponse response;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">页面对象</param>
        public BCosmeticsBadResponse(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            // Any exception thrown by a handler lands in the catch below and is logged, not
            // rethrown, so constructing this object does not fail because of a bad request.
            try
            {
                // The value selects exactly one handler. A null value or one that matches no case
                // runs nothing, so this class sends no reply for it.
                string classAction = page.Request.Params["para"];
                switch (classAction)
                {
                    case "AddCosmeticsBadResponse":
                        this.AddCosmeticsBadResponse();
                        break;

                    case "GetReportCardDataByCardNo":
                        this.GetReportCardDataByCardNo();
                        break;

                    case "SearchEventData":
                        // The export members are cleared before the search. If SearchEventData
                        // throws before it reassigns them, they stay empty instead of still
                        // holding the previous search's rows.
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        this.SearchEventData();
                        break;

                    case "UpdateCosmeticsBadResponse":
                        this.UpdateCosmeticsBadResponse();
                        break;

                    case "CancelEventData":
                        this.CancelEventData();
                        break;

                    case "UpdateCardState":
                        this.UpdateCardState();
                        break;

                    case "ReviewPage":
                        this.ReviewPage();
                        break;

                    case "InFectionDetailData":
                        this.InFectionDetailData();
                        break;
                    case "LoadingTransfusionData":
                        this.LoadingTransfusionData();
                        break;

                    case "GetSearchDict":
                        this.GetSearchDict();
                        break;

                    case "SeacrhCosMeticsColumn":
                        this.SeacrhCosMeticsColumn();
                        break;
                }
            }
            catch (Exception e)
            {
                // Logs with the fixed code "1" and this class's runtime type name as the source.
                ZYHISDAL.ErrorLog.AddErrorLog("1", e, GetType().Name);
            }
        }

        /// <summary>
        /// 将文本中的单引号转义，用于拼接到SQL字符串常量中
        /// </summary>
        /// <param name="value">原始文本</param>
        /// <returns>转义后的文本</returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value stays inside a quoted SQL literal; for
            // example, ab'c becomes ab''c. A null input gives null. Nothing else in the text is
            // changed or checked.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 搜索列表
        /// <summary>
        /// 搜索列表
        /// </summary>
        public void SeacrhCosMeticsColumn()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);

            //获取数据字典
            DataTable dtSearDict = bllCall.SeacrhCosMeticsColumn();
            TelbeTo.AbstractSubPage.ExcelDataTable = dtSearDict;
            ajaxSend.AddCollectParam("list", dtSearDict);
            ajaxSend.Send(this.response);
        }
        #endregion

        #region 获取搜索的数据字典
        /// <summary>
        /// 获取搜索的数据字典
        /// </summary>
        public void GetSearchDict()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);

            //获取数据字典
            DataSet dsSearDict = bllCall.GetSearchDict();
            TelbeTo.AbstractSubPage.ExcelDataSet = dsSearDict;
            ajaxSend.AddCollectParam("list", dsSearDict.Tables[0]);
            ajaxSend.Send(this.response);
        }
        #endregion

        #region 添加化妆品不良反应报告

        /// <summary>
        /// 添加化妆品不良反应报告
        /// </summary>
        public void AddCosmeticsBadResponse()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);
            // The model is built before the try, so a malformed date or integer field throws here.
            // That exception reaches the constructor's catch, and no "result" is sent.
            Model.COSMETICS_BAD_RESPONSE cosmeticsBadResponseModel = GetCosmeticsBadResponseModel(ajaxGet);


            // The BLL constructed with tf queues its writes on this Transfer. Nothing is committed
            // until tf.ExecuteAll succeeds, and every failure path below calls RollbackTran.
            Transfer tf = new Transfer();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(tf, this.hisDataObj);

            // A config value of "1" enables the internal message sent on submit, further down.
            String configValue = configPage.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");   //是否采用电子卡
            string strResult = string.Empty;//电子卡中获取返回值
            string userSysCode = ajaxGet.GetTextValue("userId");
            string patCode = ajaxGet.GetTextValue("ZYCODE");
            string inpatCode = ajaxGet.GetTextValue("ZYID");
            string outpatCode = ajaxGet.GetTextValue("MZID");
            string outCode = ajaxGet.GetTextValue("MZCODE");
            string cardState = ajaxGet.GetTextValue("CardState");
            try
            {
                // GetCosmeticsBadResponseModel never sets CARD_NO, so the card number used from
                // here on is whatever the model holds after AddCosmeticsBadResponseDatas returns.
                bool rstFlag = bllCall.AddCosmeticsBadResponseDatas(cosmeticsBadResponseModel);
                // The card is read back by number before the commit. This DataSet is used only as
                // the payload of the internal message.
                DataSet ds = bllCall.GetCosmeticsBadResponseDataByCardNo(cosmeticsBadResponseModel.CARD_NO);
               
                // A false result from the BLL means nothing is committed: the transaction is
                // rolled back and the reply is "notok".
                if (rstFlag)
                {
                    //仓储服务结束，执行数据
                    if (tf.ExecuteAll())
                    {
                        // The client gets "ok," followed by the card number, so it can split the
                        // reply on the comma to learn the new card's number.
                        strResult = "ok," + cosmeticsBadResponseModel.CARD_NO;
                        // The notifications run after the commit inside their own try. A failure
                        // in them is swallowed, so a card that is already saved still reports
                        // "ok".
                        try {
                            //点击提交的时候发送短信
                            ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                            // Sent with the fixed code "9" on every successful save, whether the
                            // card was submitted or only saved.
                            processPageBLL.SendMessageToPhone("9");
                            //点击提交发送医院内刊消息
                            if (configValue == "1") {
                                // The message is sent only when three conditions hold: the
                                // electronic-card config is "1", CardState is "Submit", and the
                                // patient name is not the empty string. A null name passes the !=
                                // "" test.
                                if (cardState == "Submit")
                                {
                                    if (cosmeticsBadResponseModel.PAT_NAME != "")
                                    {
                                        // The first table of the read-back card is turned into
                                        // JSON as the message content. If the table is null, an
                                        // empty string is sent instead.
                                        DataTable dt = ds.Tables[0];
                                        string dtjontent = "";
                                        if (dt != null)
                                        {
                                            dtjontent = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(dt);
                                        }
                                        // Passes the reporter's system id and name, the current
                                        // user id, the patient's name, sex and age, the outpatient
                                        // and inpatient identifiers, and the fixed type code "CM".
                                        processPageBLL.SendMessageToZK(cosmeticsBadResponseModel.REPORT_USER_SYS_ID,cosmeticsBadResponseModel.REPORTER,userSysCode, "", cosmeticsBadResponseModel.PAT_NAME, cosmeticsBadResponseModel.PAT_SEX, cosmeticsBadResponseModel.PAT_AGE,
                                            outpatCode, inpatCode, patCode, outCode, "CM", dtjontent);
                                    }

                                }
                            }
                        } catch (Exception e) { }
                    }
                    else
                    {
                        // This sets "notok" and throws. The catch below then rolls back and sets
                        // "notok" again, so the exception text never reaches the client.
                        strResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tf.RollbackTran();
                    strResult = "notok";
                }
            }
            catch (Exception e)
            {
                // Catches any failure in the block, including the throw above, and rolls the
                // Transfer back.
                tf.RollbackTran();
                strResult = "notok";
            }
            // Every path through the try sets strResult, so the reply always carries a "result"
            // value of either "ok,<card number>" or "notok".
            ajaxSend.AddTextParam("result", strResult);
            ajaxSend.Send(this.response);
        }

        #endregion

        #region 修改化妆品不良反应报告

        /// <summary>
        /// 修改化妆品不良反应报告
        /// </summary>
        public void UpdateCosmeticsBadResponse()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Model.COSMETICS_BAD_RESPONSE cosmeticsBadResponseModel = GetCosmeticsBadResponseModel(ajaxGet);
            // GetCosmeticsBadResponseModel leaves CARD_NO unset, so the card to update is
            // identified only by the posted "CARD_NO" field.
            cosmeticsBadResponseModel.CARD_NO = ajaxGet.GetTextValue("CARD_NO");

            Transfer tf = new Transfer();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(tf, this.hisDataObj);

            string strResult = string.Empty;
            try
            {
                // Uses the same commit-or-rollback pattern as AddCosmeticsBadResponse, but sends
                // no notifications and returns the posted card number on success.
                bool rstFlag = bllCall.UpdateCosmeticsBadResponseByCardNo(cosmeticsBadResponseModel);
                if (rstFlag)
                {
                    //仓储服务结束，执行数据
                    if (tf.ExecuteAll())
                    {
                        strResult = "ok," + cosmeticsBadResponseModel.CARD_NO;
                    }
                    else
                    {
                        strResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tf.RollbackTran();
                    strResult = "notok";
                }
            }
            catch (Exception e)
            {
                tf.RollbackTran();
                strResult = "notok";
            }
            ajaxSend.AddTextParam("result", strResult);
            ajaxSend.Send(this.response);
        }

        #endregion

        #region 通过报表卡编号查询报表卡

        /// <summary>
        /// 通过报表卡编号查询报表卡
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            StringBuilder strFlagSql = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // The main card and its child cosmetic rows are fetched with two separate BLL calls
            // for the same card number.
            DataSet dsReportCard = bllCall.GetCosmeticsBadResponseDataByCardNo(cardNo);

            DataSet dsChild = bllCall.GetCosmeticsBadResponseChild(cardNo);
            // If the child table is missing, the reply carries ds_CosmeticsBadChild=notok and no
            // child list. Otherwise it carries result_CosmeticsBadChild=ok and
            // list_CosmeticsBadChild. The client must read different keys in each case.
            if (dsChild.Tables[0] == null || dsChild == null)
            {
                ajaxSend.AddTextParam("ds_CosmeticsBadChild", "notok");
            }
            else
            {
                ajaxSend.AddTextParam("result_CosmeticsBadChild", "ok");
                ajaxSend.AddCollectParam("list_CosmeticsBadChild", dsChild.Tables[0]);
            }

            // The main card's first table is always sent as "list", whatever the child result was.
            ajaxSend.AddCollectParam("list", dsReportCard.Tables[0]);
            dsChild.Dispose();
            dsReportCard.Dispose();

            ajaxSend.Send(this.response);
        }

        #endregion

        #region 查询上报事件记录

        /// <summary>
        /// 查询上报事件记录
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder strSql = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);

            // Both "CheckDetail" and "CheckDetailData" use the statistics conditions from
            // QueryDetailTerm. Any other value, including empty, uses the record-management
            // conditions from QueryCommonTerm.
            string strQueryPage = ajaxGet.GetTextValue("query_type_page");
            if (strQueryPage == "CheckDetail")//查看统计
            {
                strSql = QueryDetailTerm(ajaxGet);
            }
            else if (strQueryPage == "CheckDetailData")//查看统计
            {
                strSql = QueryDetailTerm(ajaxGet);
            }
            else
            {
                strSql = QueryCommonTerm(ajaxGet);
            }

            // The built text is a series of AND clauses, or empty, and is passed to the BLL as the
            // search condition.
            DataSet ds = bllCall.SearchCosmeticsBadResponseData(strSql.ToString());

            // The rows go to the client as JSON text, not as a collection. The same table and the
            // client-supplied excelColumns are stored in the static export members.
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ds.Dispose();

            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 查询的条件 （统计模块 --> 上报记录管理 页面）
        /// </summary>
        /// <param name="ajaxGet">ajax请求</param>
        /// <returns>搜索条件</returns>
        public StringBuilder QueryCommonTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the record-management conditions from three inputs: card state, a substring
            // of the card number, a report date range, and a permission-based visibility rule. An
            // empty input adds no clause, except for the permission rule, which always adds one.
            StringBuilder strFlagSql = new StringBuilder();//查询条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");//开始时间
            string end_date = ajaxGet.GetTextValue("text_end_date");//结束时间

            // Quote-escaped because it is inserted into string literals in the permission clauses
            // below.
            string userSysId = SqlText(hisDataObj.UserSysId);//用户ID
            // Converting to decimal and back to a string normalizes the id before the switch, so
            // "07" matches case "7". A value such as "9.0" stays "9.0" and falls to the default
            // case. An empty or non-numeric id throws a FormatException.
            decimal Permission = Convert.ToDecimal(LoginPermissionId);//权限Id
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");//用户部门名称,目前在此方法中无用

            string userBelongToDeptId = SqlText(hisDataObj.DeptId);//用户部门Id


            string reportCardNo_mh = SqlText(ajaxGet.GetTextValue("report_card_no_mh"));//报表卡模糊编码
            // Used only as the argument to GetDeptMaoppingHarm under permission "7"; it is never
            // placed into the SQL text directly.
            string userCode = LoginUser.UserCode;//登录人编码
            string cardState = SqlText(ajaxGet.GetTextValue("CardState"));

            #region 报表卡状态条件
            // A requested state of "6" matches cards in state 3 or 6. Any other non-empty state
            // must match exactly.
            if (!string.IsNullOrEmpty(cardState))
            {
                //退回，弃审的报表卡都放在退回里面
                if (cardState == "6")
                {
                    strFlagSql.Append(" AND ( A.REPORT_CARD_STATE ='3' OR  A.REPORT_CARD_STATE ='6')");
                }
                else
                {
                    strFlagSql.Append(" AND A.REPORT_CARD_STATE ='" + cardState + "'");
                }
            }
            #endregion

            #region 模糊查询条件
            if (!string.IsNullOrEmpty(reportCardNo_mh))
            {
                // Matches the fragment anywhere in the card number; for example, "123" finds every
                // card number that contains 123.
                strFlagSql.Append("AND A.CARD_NO LIKE '%" + reportCardNo_mh + "%'");
            }
            #endregion


            #region 日期范围条件
            if (!string.IsNullOrEmpty(begin_date))
            {
                // The start date is inclusive. Convert.ToDateTime parses it with the server
                // culture, and a value it cannot read throws a FormatException.
                strFlagSql.Append(" AND a.REPORT_DATE>=to_date('" + Convert.ToDateTime(begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }

            if (!string.IsNullOrEmpty(end_date))
            {
                // One day is added and a strict < is used, so the whole end day is included: an
                // end date of day D becomes REPORT_DATE < D+1 at 00:00:00.
                strFlagSql.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            #endregion

            #region 权限条件

            // Exactly one visibility clause is added. For 9 and 10, the OR (1=1) makes the clause
            // always true, so these permissions see every card. For 1 and 0, only the user's own
            // cards are visible. For 2 and 11, the user sees their own cards plus cards logged
            // against their department. For 7, the user sees their department's cards plus cards
            // logged against it. Any other permission gets 1=5, which matches no rows.
            switch (Permission.ToString())
            {
                //通过（处理、审核、评价）
                case "9"://处理、评价、复评、科室复评、审核
                case "10"://通过（处理、审核、评价）科主任、被检人科主任、被检人超管
                    strFlagSql.Append(" AND ((A.REPORT_CARD_STATE='22' AND A.REPORT_USER_SYS_ID='" + userSysId + "') OR( 1=1))");
                    break;
                //只查看本人上报的报表卡
                case "1":
                case "0":
                    strFlagSql.Append(" AND a.REPORT_USER_SYS_ID='" + userSysId + "' ");
                    break;
                //处理意见
                case "2":
                case "11":
                    // A card qualifies if any processing-log row with CARD_TYPE >= 2 names the
                    // user's department in any one of three department columns.
                    string where11 = " OR a.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID = '"
                                   + userBelongToDeptId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + userBelongToDeptId + "' OR DUTY_DEPTMENT_ID = '" + userBelongToDeptId + "')  AND CARD_TYPE >= 2) ";
                    strFlagSql.Append(" AND (a.REPORT_USER_SYS_ID='" + userSysId + "'").Append(where11.ToString()).Append(")");

                    break;
                //医务科
                case "7":
                    ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                    // When GetDeptMaoppingHarm returns a non-empty value, it replaces the user's
                    // own department id in every clause of this case.
                    string strGetDeptMaoppingHarm = processPageBLL.GetDeptMaoppingHarm(userCode);
                    if (!string.IsNullOrEmpty(strGetDeptMaoppingHarm))
                    {
                        userBelongToDeptId = strGetDeptMaoppingHarm;
                    }
                    string where7 = " OR a.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID IN('"
                                  + userBelongToDeptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + userBelongToDeptId + "') OR DUTY_DEPTMENT_ID IN ('" + userBelongToDeptId + "'))  AND CARD_TYPE >= 2) ";
                    // The department is matched both as the card's reporting department and
                    // through the processing log; the two tests are joined with OR inside one
                    // parenthesized AND clause.
                    strFlagSql.Append(" AND (a.REPORT_DEPT_ID IN ('" + userBelongToDeptId + "')").Append(where7.ToString()).Append(")");

                    break;
                default:
                    strFlagSql.Append(" AND 1=5 ");
                    break;
            }
            #endregion

            return strFlagSql;
        }

        /// <summary>
        /// 查询的条件（统计模块 --> 统计结果展示 页面）
        /// </summary>
        /// <param name="ajaxGet">ajax请求</param>
        /// <returns>搜索条件</returns>
        public StringBuilder QueryDetailTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the statistics-page conditions from five kinds of input: card state, a time
            // period whose shape depends on query_type_select, filling and reporting department,
            // event grade, and the result-column selector. It always ends with a default exclusion
            // of some states.
            StringBuilder strFlagSql = new StringBuilder();
            string query_term = SqlText(ajaxGet.GetTextValue("query_term"));//时间范围选择区域
            string detail_dept_id = SqlText(ajaxGet.GetTextValue("detail_dept_id"));//填报科室
            string report_dept_id = SqlText(ajaxGet.GetTextValue("report_dept_id"));//报告科室
            string query_type = ajaxGet.GetTextValue("query_type");//页面查询类型（按月统计，按季度统计，按半年统计，按年统计，按日期统计）
            string transf_name = ajaxGet.GetTextValue("transf_name");//未使用
            string event_grate = SqlText(ajaxGet.GetTextValue("event_grate"));//事件分级
            string grate_title_name = ajaxGet.GetTextValue("grate_title_name");//统计结果-新的（后面两列--全部|严重|一般 数据）
            string detailCardState = SqlText(ajaxGet.GetTextValue("DeCardState"));//报表卡状态（10 保存但未提交, 11 保存但被退回, 20 未接收, 21 弃审(保存未提交), 30 正常接收, 22 处理意见提交）
            string selectType = ajaxGet.GetTextValue("select_Type");//选项类型判定（页面传过来的 0 ：上报时间，其他：处理时间）
            string query_type_select = ajaxGet.GetTextValue("query_type_select");//统计方式（0 按日期，1 按月，2 按季度，3 按半年，4 按年）

            #region 报表卡状态条件
            // Skips both empty values and the literal text "undefined", which the client can post
            // when no state is chosen.
            if (!string.IsNullOrEmpty(detailCardState) && detailCardState!="undefined")
            {
                strFlagSql.Append(" AND A.REPORT_CARD_STATE='" + detailCardState + "'");
            }
            #endregion

            #region 时间范围选择区域
            // A value of "0" filters on the card's REPORT_DATE. Any other value, including empty,
            // filters on L.PROCESSE_DATE instead.
            if (selectType == "0")
            {//上报时间
                switch (query_type_select)
                {
                    case "0"://按日期查询
                        // For a date range, query_term is "from_to" joined by an underscore, and
                        // either side may be empty. Indexing [1] throws if the text contains no
                        // underscore.
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            strFlagSql.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            strFlagSql.Append(" AND REPORT_DATE<TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1": //按月查询
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            // query_term must match Oracle's TO_CHAR 'yyyy-MM' output exactly: a
                            // four-digit year, a hyphen, and a two-digit month.
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'yyyy-MM') = '" + query_term + "'");
                        }
                        break;
                    case "2"://按季度查询
                        // query_term is "year_quarter", with a quarter digit from 1 to 4 compared
                        // against TO_CHAR 'Q'. No clause is added unless both parts are present.
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]) && !string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'Q') = '" + query_term.Split('_')[1] + "'");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }

                        break;
                    case "3"://按半年查询
                        // query_term is "year_half". A half of "1" restricts to months 01–06, and
                        // "2" restricts to 07–12. Any other half adds only the year clause.
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && (query_term.Split('_')[1] == "1"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=1");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && (query_term.Split('_')[1] == "2"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=7");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=12");
                        }

                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            // The year clause is added on its own, so "year_" with an empty half
                            // filters by the whole year.
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "4"://按年查询
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term + "'");
                        }
                        break;
                }
            }
            else
            {//处理时间
                switch (query_type_select)
                {
                    case "0"://按日期查询
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            strFlagSql.Append(" AND L.PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            strFlagSql.Append(" AND L.PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1": //按月查询
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + query_term + "'");
                        }
                        break;
                    case "2"://按季度查询
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]) && !string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + query_term.Split('_')[1] + "'");
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }

                        break;
                    case "3"://按半年查询
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && (query_term.Split('_')[1] == "1"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=1");
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && (query_term.Split('_')[1] == "2"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=7");
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=12");
                        }

                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "4"://按年查询
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            strFlagSql.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term + "'");
                        }
                        break;
                }
            }
            #endregion

            #region 科室判定
            //填报科室
            if (!string.IsNullOrEmpty(detail_dept_id))
            {
                // A department matches either W.DEPT_ID_SYS or CLINICAL_REPORT_DEPT_ID. If both
                // department inputs are given, both clauses are ANDed.
                strFlagSql.Append(" AND  (W.DEPT_ID_SYS='" + detail_dept_id + "' OR A.CLINICAL_REPORT_DEPT_ID='" + detail_dept_id + "')");
            }

            //报告科室
            if (!string.IsNullOrEmpty(report_dept_id))
            {
                strFlagSql.Append(" AND  (W.DEPT_ID_SYS='" + report_dept_id + "' OR A.CLINICAL_REPORT_DEPT_ID='" + report_dept_id + "')");
            }

            // A report department of "-1" is non-empty, so it has already added its clause above.
            // In this case event_grate is matched against REPORT_POSITION, and the grade and
            // column filters in the else branch are skipped.
            if (report_dept_id == "-1")
            {
                if (!string.IsNullOrEmpty(event_grate))
                {
                    strFlagSql.Append(" AND a.REPORT_POSITION='" + event_grate + "'");
                }
            }
            else
            {
                #region 事件分级
                // Grades 6, 7 and 8 are all collapsed to EVENT_GRATE='2'. Any other non-empty
                // grade must match EVENT_GRATE exactly.
                if (!string.IsNullOrEmpty(event_grate) && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {
                    strFlagSql.Append(" AND EVENT_GRATE='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        strFlagSql.Append(" AND EVENT_GRATE='" + event_grate + "'");
                    }
                }
                #endregion


                #region 统计结果-新的（后面两列--全部|严重|一般）

                // The column selector narrows further. "all" adds nothing, "1" means positions 1
                // or 2, "2" means position 3, and the labels 轻度/中度/重度 mean sub-grades 6/7/8. For
                // example, event_grate "7" with the label 中度 gives EVENT_GRATE='2' AND
                // EVENT_GRATE_CHILD='7'.
                if (grate_title_name == "all")//全部
                {
                }
                else if (grate_title_name == "1")//严重
                {
                    strFlagSql.Append(" AND (a.REPORT_POSITION=1 OR a.REPORT_POSITION=2) ");
                }
                else if (grate_title_name == "2")//一般
                {
                    strFlagSql.Append(" AND a.REPORT_POSITION=3 ");
                }
                else
                {
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "轻度")
                    {
                        strFlagSql.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "中度")
                    {
                        strFlagSql.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "重度")
                    {
                        strFlagSql.Append(" AND EVENT_GRATE_CHILD='8'");
                    }
                }
                #endregion
            }
            #endregion

            // States 21 and 30 are excluded unless the requested state is exactly "30". In that
            // case only the equality clause from the top of the method applies.
            if (detailCardState != "30")
            {
                strFlagSql.Append("AND A.REPORT_CARD_STATE NOT IN (21,30)");
            }

            return strFlagSql;
        }
        #endregion

        #region 报表卡作废

        /// <summary>
        /// 报表卡作废
        /// </summary>
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);
            // The card number is passed to the BLL unchanged, and the reply is a bare "ok" or
            // "notok" based on the returned flag.
            string strCardNo = ajaxGet.GetTextValue("str_cardNo");
            bool flag = bllCall.CancelCosmeticsBadResponseData(strCardNo);
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(this.response);
        }

        #endregion

        #region 跳转到预览页面

        /// <summary>
        /// 跳转到预览页面
        /// </summary>
        public void ReviewPage()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The preview uses the same field mapping as a save, so the card state, dates and
            // child rows are derived exactly as they are on submit.
            Model.COSMETICS_BAD_RESPONSE cosmeticsBadResponseModel = GetCosmeticsBadResponseModel(ajaxGet);
            if (cosmeticsBadResponseModel != null)
            {
                // The GUID in "N" format, 32 hex digits, makes each key unique even when two
                // requests fall in the same second.
                string cacheKey = DateTime.Now.ToString("yyyyMMddHHmmsss") + Guid.NewGuid().ToString("N");
                // The model is kept for an absolute 30 seconds, with no sliding renewal.
                // NotRemovable keeps memory pressure from evicting it earlier. The client must use
                // the returned key to fetch the preview within that window.
                HttpRuntime.Cache.Add(cacheKey, cosmeticsBadResponseModel, null, DateTime.Now.AddSeconds(30),
                    System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                ajaxSend.AddTextParam("result", "ok," + cacheKey);
            }
            else
            {
                ajaxSend.AddTextParam("result", "notok");
            }
            ajaxSend.Send(this.response);
        }

        #endregion

        #region 修改报表卡状态

        /// <summary>
        /// 修改报表卡状态
        /// </summary>
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string strCardNo = ajaxGet.GetTextValue("CARD_NO");
            // An empty CARD_STATE becomes the sentinel -1. A non-numeric value throws here,
            // outside the try, so it reaches the constructor's catch and no reply is sent.
            decimal CardState = !string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE")) : (decimal)-1;

            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);
            string result = "notok";
            try
            {
                // The && short-circuits, so the -1 sentinel never reaches the BLL. The BLL
                // receives 0 and two empty strings as its other arguments.
                bool flag = CardState != (decimal)-1 && bllCall.UpdateCardState(strCardNo, (decimal)0, CardState, string.Empty, string.Empty);
                if (flag && CardState != (decimal)-1)
                {
                    result = "ok";
                }
            }
            catch (Exception) { }
            // Any exception from the BLL leaves result as "notok", so the client always gets a
            // "result" once this line is reached.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);

        }

        #endregion


        #region 获取一次的页面信息为实体对象

        /// <summary>
        /// 获取一次的页面信息为实体对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.COSMETICS_BAD_RESPONSE GetCosmeticsBadResponseModel(ZYXmlAjaxGet ajaxGet)
        {
            // Maps the posted form fields onto a new model, one field per property. It derives
            // REPORT_CARD_STATE from the CardState action, two BasisConfig values, the SubmitTo
            // field and the login permission. Empty date fields become null, and empty integer
            // fields become 0.
            Model.COSMETICS_BAD_RESPONSE cosmeticsBadResponseModel = new Model.COSMETICS_BAD_RESPONSE();
            //医院编码
            cosmeticsBadResponseModel.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);
            // Both config values are read again each time a model is built, so a config change
            // takes effect on the next save or preview.
            string selectValue = configPage.ConfigXmlSelectNode("BasisConfig", "CMRadio");//获取流转配置(0，正常流转，1，强制流转)
            string configValue = configPage.ConfigXmlSelectNode("BasisConfig", "CMDirector");//获取配置(0，团队人，1，药剂科主任，2，医务科主任)
            string SubmitPath = ajaxGet.GetTextValue("SubmitTo");//1,提交到主任人 0,提交到药剂科
            string hidPermissionId = LoginPermissionId;//权限
            string CardState = ajaxGet.GetTextValue("CardState");

            //报表卡状态（10 保存但未提交, 11 保存但被退回, 20 未接收, 30 正常接收, 21 未处理超时, 22 处理意见提交）
            if (CardState == "SaveNotSubmit")//保存但未提交
            {
                // Any CardState other than "SaveNotSubmit" or "Submit" leaves REPORT_CARD_STATE at
                // the model's default value.
                cosmeticsBadResponseModel.REPORT_CARD_STATE = 10;
            }
            else if (CardState == "Submit")
            {
                //1.未开启强制流转
                if (selectValue == "0")
                {
                    // With CMRadio "0", permission "7" always gives 22, and "2" always gives 5.
                    // Other permissions get 43 when CMDirector is "1", or when it is "2" and
                    // SubmitTo is "1"; in every remaining case they get 22. For example,
                    // CMDirector "2" with SubmitTo "0" and permission "3" gives 22.
                    if (configValue == "2" && SubmitPath == "1")
                    {
                        if (hidPermissionId == "7")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 22;
                        }
                        else if (hidPermissionId == "2")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 5;
                        }
                        else
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 43;
                        }

                    }
                    else if (configValue == "1")
                    {
                        if (hidPermissionId == "7")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 22;
                        }
                        else if (hidPermissionId == "2")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 5;
                        }
                        else
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 43;
                        }

                    }
                    else
                    {
                        if (hidPermissionId == "7")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 22;
                        }
                        else if (hidPermissionId == "2")
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 5;
                        }
                        else
                        {
                            cosmeticsBadResponseModel.REPORT_CARD_STATE = 22;
                        }

                    }

                }
                //开启强制流转
                else
                {
                    // Any CMRadio value other than "0", including empty, sets state 2 regardless
                    // of permission or SubmitTo.
                    cosmeticsBadResponseModel.REPORT_CARD_STATE = 2;
                }
            }

            //报告日期
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                // Parsed with Convert.ToDateTime using the server culture. Text it cannot read
                // throws a FormatException, which fails the whole save or preview.
                cosmeticsBadResponseModel.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                cosmeticsBadResponseModel.REPORT_DATE = null;
            }

            //隶属科室名称
            cosmeticsBadResponseModel.REPORT_DEPT_NAME = ajaxGet.GetTextValue("hidLoginUserDeptName");

            //隶属科室id
            cosmeticsBadResponseModel.REPORT_DEPT_ID = ajaxGet.GetTextValue("hidLoginUserDeptId");

            //填报人系统编码
            cosmeticsBadResponseModel.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("hidLoginUserSysId");

            //报告人
            cosmeticsBadResponseModel.REPORTER = ajaxGet.GetTextValue("ReportName");

            //是否合格
            cosmeticsBadResponseModel.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));

            //首次报告|跟踪报告
            cosmeticsBadResponseModel.REPORT_TYPE = ajaxGet.GetTextValue("ReportType");

            //严重|一般
            cosmeticsBadResponseModel.REPORT_SERIOUS = ajaxGet.GetTextValue("ReportSerious");

            //'供应商|经营企业|生产企业|个人
            cosmeticsBadResponseModel.REPORT_SOURCE = ajaxGet.GetTextValue("ReportSource");

            //其它
            cosmeticsBadResponseModel.REPORT_SOURCE_OT = ajaxGet.GetTextValue("ReportSourceOther");

            //患者姓名
            cosmeticsBadResponseModel.PAT_NAME = ajaxGet.GetTextValue("PatName");

            //性别
            cosmeticsBadResponseModel.PAT_SEX = ajaxGet.GetTextValue("PatSex");

            //年龄
            cosmeticsBadResponseModel.PAT_AGE = ajaxGet.GetTextValue("PatAge");

            //民族
            cosmeticsBadResponseModel.PAT_NATION = ajaxGet.GetTextValue("PatNation");

            //电话
            cosmeticsBadResponseModel.PAT_TEL = ajaxGet.GetTextValue("PatTel");

            //联系地址
            cosmeticsBadResponseModel.PAT_ADDR = ajaxGet.GetTextValue("PatAddr");

            //化妆品
            cosmeticsBadResponseModel.PTS_ACR_COS = ajaxGet.GetTextValue("pts_acr_cos");
            cosmeticsBadResponseModel.PTS_ACR_COS_DIY = ajaxGet.GetTextValue("pts_acr_cos_diy");
            cosmeticsBadResponseModel.PTS_ACR_DRUG = ajaxGet.GetTextValue("pts_acr_drug");
            cosmeticsBadResponseModel.PTS_ACR_DRUG_DIY = ajaxGet.GetTextValue("pts_acr_drug_diy");
            cosmeticsBadResponseModel.PTS_ACR_FOOD = ajaxGet.GetTextValue("pts_acr_food");
            cosmeticsBadResponseModel.PTS_ACR_FOOD_DIY = ajaxGet.GetTextValue("pts_acr_food_diy");
            cosmeticsBadResponseModel.PTS_ACR_ELSE = ajaxGet.GetTextValue("pts_acr_else");
            cosmeticsBadResponseModel.PTS_ACR_ELSE_DIY = ajaxGet.GetTextValue("pts_acr_else_diy");

            //使用日期
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DateUse")))
            {
                // Follows the same null-on-empty rule as the report date. The happen and end dates
                // below do the same, and none of them is checked against the others.
                cosmeticsBadResponseModel.DATE_USE = Convert.ToDateTime(ajaxGet.GetTextValue("DateUse"));
            }
            else
            {
                cosmeticsBadResponseModel.DATE_USE = null;
            }

            //'反应发生时间
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DateHappen")))
            {
                cosmeticsBadResponseModel.DATE_HAPPEN = Convert.ToDateTime(ajaxGet.GetTextValue("DateHappen"));
            }
            else
            {
                cosmeticsBadResponseModel.DATE_HAPPEN = null;
            }

            //反应结束时间
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DateEnd")))
            {
                cosmeticsBadResponseModel.DATE_END = Convert.ToDateTime(ajaxGet.GetTextValue("DateEnd"));
            }
            else
            {
                cosmeticsBadResponseModel.DATE_END = null;
            }

            //事件发生后处理措施
            cosmeticsBadResponseModel.ADR_PROC1 = ajaxGet.GetTextValue("adr_proc1");
            cosmeticsBadResponseModel.ADR_PROC1_TN = ajaxGet.GetTextValue("adr_proc1_tn");
            cosmeticsBadResponseModel.ADR_PROC1_TU = ajaxGet.GetTextValue("adr_proc1_tu");

            cosmeticsBadResponseModel.ADR_PROC_TWO_2 = ajaxGet.GetTextValue("adr_proc_two_2");
            cosmeticsBadResponseModel.ADR_PROC_TWO_2_DIY = ajaxGet.GetTextValue("adr_proc_two_2_diy");
            cosmeticsBadResponseModel.ADR_PROC_TWO_3 = ajaxGet.GetTextValue("adr_proc_two_3");
            cosmeticsBadResponseModel.ADR_PROC_TWO_3_DIY = ajaxGet.GetTextValue("adr_proc_two_3_diy");
            cosmeticsBadResponseModel.ADR_PROC_TWO_4 = ajaxGet.GetTextValue("adr_proc_two_4");
            cosmeticsBadResponseModel.ADR_PROC_TWO_4_DIY = ajaxGet.GetTextValue("adr_proc_two_4_diy");
            cosmeticsBadResponseModel.ADR_PROC_TWO_5 = ajaxGet.GetTextValue("adr_proc_two_5");
            cosmeticsBadResponseModel.ADR_PROC_TWO_5_DIY = ajaxGet.GetTextValue("adr_proc_two_5_diy");

            //其他备注信息
            cosmeticsBadResponseModel.ADD_REMARKS = ajaxGet.GetTextValue("AddRemarks");

            //初步判定
            cosmeticsBadResponseModel.ADR_INITDECIDE = ajaxGet.GetTextValue("adr_initdecide");
            cosmeticsBadResponseModel.ADR_INITDECIDE_DIY = ajaxGet.GetTextValue("adr_initdecide_diy");

            //结果
            cosmeticsBadResponseModel.ADR_RESULT = ajaxGet.GetTextValue("adr_result");
            cosmeticsBadResponseModel.ADR_RESULT_DIY1 = ajaxGet.GetTextValue("adr_result_diy1");
            cosmeticsBadResponseModel.ADR_RESULT_DIY2 = ajaxGet.GetTextValue("adr_result_diy2");

            cosmeticsBadResponseModel.ADR_ADICHECK = ajaxGet.GetTextValue("adr_adicheck");
            cosmeticsBadResponseModel.ADR_ADICHECK_HASNAME = ajaxGet.GetTextValue("adr_adicheck_hasname");
            cosmeticsBadResponseModel.ADR_ADICHECK_HASRESULT = ajaxGet.GetTextValue("adr_adicheck_hasresult");

            //过敏反应检测
            cosmeticsBadResponseModel.COS_PATCHTEST = ajaxGet.GetTextValue("cos_patchtest");
            cosmeticsBadResponseModel.COS_EE = ajaxGet.GetTextValue("cos_ee");
            cosmeticsBadResponseModel.COS_EEPOS = ajaxGet.GetTextValue("cos_eepos");

            //评价
            cosmeticsBadResponseModel.EVALUATE_1 = ajaxGet.GetTextValue("evaluate_1");
            cosmeticsBadResponseModel.EVALUATE_2 = ajaxGet.GetTextValue("evaluate_2");
            cosmeticsBadResponseModel.EVALUATE_3 = ajaxGet.GetTextValue("evaluate_3");
            cosmeticsBadResponseModel.EVALUATE_4 = ajaxGet.GetTextValue("evaluate_4");
            cosmeticsBadResponseModel.EVALUATE_5 = ajaxGet.GetTextValue("evaluate_5");
            cosmeticsBadResponseModel.EVALUATE = ajaxGet.GetTextValue("evaluate");
            cosmeticsBadResponseModel.EVALUATE_BC = ajaxGet.GetTextValue("evaluate_bc");

            //联系电话
            cosmeticsBadResponseModel.REPORT_TEL = ajaxGet.GetTextValue("ReportTel");

            //职业
            cosmeticsBadResponseModel.REPORT_JOB = ajaxGet.GetTextValue("ReportJob");
            cosmeticsBadResponseModel.REPORT_JOB_DIY = ajaxGet.GetTextValue("ReportJobDiy");

            //单位名称
            cosmeticsBadResponseModel.REPORT_UNIT = ajaxGet.GetTextValue("ReportUnit");

            //备注
            cosmeticsBadResponseModel.REMARKS = ajaxGet.GetTextValue("Remarks");

            //在院|出院
            cosmeticsBadResponseModel.INOROUT_PAT = ajaxGet.GetTextValue("codeType");

            //病案号
            cosmeticsBadResponseModel.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosCode");

            //化妆品子项
            cosmeticsBadResponseModel.COSMETICS_BAD_CHILD = GetCoseInfo(ajaxGet);
            return cosmeticsBadResponseModel;
        }

        #endregion

        #region 一次性不良事件患者状态列表数据集

        /// <summary>
        /// 一次性不良事件患者状态列表数据集
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<Model.MEDICAL_EVENT_PAT_STATE> GetCosmeticsBadResponsePatState(ZYXmlAjaxGet ajaxGet)
        {
            // The rows come from indexed fields. A count of 2 reads EventPrePatState0/1,
            // PatStateChild0/1 and otherPatState0/1. A missing parent id becomes 0, while missing
            // text fields stay as GetTextValue returns them.
            IList<Model.MEDICAL_EVENT_PAT_STATE> evnetPatStatus = new List<Model.MEDICAL_EVENT_PAT_STATE>();
            // An empty count gives zero rows. A non-integer count throws from Convert.ToInt32.
            decimal patStatusCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatStateCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatStateCount"));
            for (int patStatusIndex = 0; patStatusIndex < patStatusCount; patStatusIndex++)
            {
                Model.MEDICAL_EVENT_PAT_STATE patStatus = new Model.MEDICAL_EVENT_PAT_STATE();
                patStatus.PAT_STATE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatState" + patStatusIndex)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatState" + patStatusIndex));
                patStatus.PAT_STATE_CHILD = ajaxGet.GetTextValue("PatStateChild" + patStatusIndex);
                patStatus.PAT_STATE_OTHER = ajaxGet.GetTextValue("otherPatState" + patStatusIndex);
                evnetPatStatus.Add(patStatus);
            }
            return evnetPatStatus;
        }

        #endregion

        #region 一次性不良事件分类列表数据集

        /// <summary>
        /// 一次性不良事件分类列表数据集
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<Model.MEDICAL_EVENT_CASE> GetCosmeticsBadResponseCase(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.MEDICAL_EVENT_CASE> cosmeticsBadResponseCaseList = new List<Model.MEDICAL_EVENT_CASE>();
            // Follows the same indexed pattern as the patient-state list: a count of N reads
            // EventCase0..EventCaseN-1, with matching EventCaseChild and otherEventCase fields.
            decimal caseCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCaseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCaseCount"));
            for (int caseIndex = 0; caseIndex < caseCount; caseIndex++)
            {
                Model.MEDICAL_EVENT_CASE patCase = new Model.MEDICAL_EVENT_CASE();
                patCase.EVENT_CASE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCase" + caseIndex)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCase" + caseIndex));
                patCase.EVENT_CASE_CHILD = ajaxGet.GetTextValue("EventCaseChild" + caseIndex);
                patCase.EVENT_CASE_OTHER = ajaxGet.GetTextValue("otherEventCase" + caseIndex);
                cosmeticsBadResponseCaseList.Add(patCase);
            }
            return cosmeticsBadResponseCaseList;
        }

        #endregion

        #region 搜索不良事件感染部位详情

        /// <summary>
        /// 搜索不良事件感染部位详情
        /// </summary>
        public void InFectionDetailData()
        {
            StringBuilder strTime = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);

            //获取传输过来的值
            string card_no = ajaxGet.GetTextValue("card_no");

            // The card number is passed to the BLL unchanged, and the first table is returned to
            // the client as JSON text under "list".
            DataSet ds = bllCall.InFectionDetailData(card_no);
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();

            ajaxSend.Send(this.response);
        }

        #endregion

        #region 报表上报统计新卡

        /// <summary>
        /// 报表上报统计新卡
        /// </summary>
        public void LoadingTransfusionData()
        {
            // Stays 0 unless Query_HosType is "1", in which case it becomes the sum of the NUM
            // column.
            int sum_infect_area = 0;//NUM 列合计

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CosmeticsBadResponseBLL bllCall = new CosmeticsBadResponseBLL(this.hisDataObj);
            // The condition text is built by TermAssemblage from the same request, before the
            // query type is checked, and is used by either BLL call.
            string strFlagSql = TermAssemblage(ajaxGet);//时间拼接的条件
            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");//统计类型
            // "1" selects the main statistics query. Any other value, including empty, selects the
            // child statistics query, and no NUM total is computed for it.
            DataSet ds = Query_HosType == "1" ? bllCall.LoadingTransfusionData(strFlagSql) : bllCall.LoadingTransfusionChildData(strFlagSql);
            string strResult = JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]);
            if (Query_HosType == "1" && ds != null)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row's NUM must convert to an Int32. A DBNull value makes
                    // Convert.ToInt32 throw an InvalidCastException.
                    sum_infect_area += Convert.ToInt32(ds.Tables[0].Rows[i]["NUM"]);
                }
            }
            ajaxSend.AddTextParam("sum_infect_area", sum_infect_area.ToString());
            ajaxSend.AddTextParam("list", strResult);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// Builds the statistics condition text from an optional department name and a time period.
        /// Unlike QueryDetailTerm, it reads selectType and reads the period from separate fields:
        /// text_begin_date/text_end_date, query_month, query_year, query_quarter and
        /// query_halfyear.
        /// </summary>
        public string TermAssemblage(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strFlagSql = new StringBuilder();
            strFlagSql = strFlagSql.Remove(0, strFlagSql.Length);

            //科室
            string dept_name = SqlText(ajaxGet.GetTextValue("ReportDeptName"));

            if (!string.IsNullOrEmpty(dept_name))
            {
                // The department is matched by its display name, not by id, against
                // CLINICAL_REPORT_DEPT_NAME.
                strFlagSql.Append(" AND CLINICAL_REPORT_DEPT_NAME='" + dept_name + "' ");
            }


            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");
            string query_type = ajaxGet.GetTextValue("query_type");
            string selectType = ajaxGet.GetTextValue("selectType");//选项类型判定（页面传过来的 0 ：上报时间，其他：处理时间）

            #region 时间范围选择区域
            // The field read here is "selectType", not the "select_Type" that QueryDetailTerm
            // reads. "0" filters on REPORT_DATE, and any other value filters on PROCESSE_DATE.
            if (selectType == "0")
            {//上报时间
                string begin_date;
                string end_date;
                switch (query_type)
                {

                    case "0"://按日期查询
                        begin_date = ajaxGet.GetTextValue("text_begin_date");
                        end_date = ajaxGet.GetTextValue("text_end_date");

                        if (!string.IsNullOrEmpty(begin_date))
                        {
                            strFlagSql.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(end_date))
                        {
                            // As in the other builders, one day is added and a strict < is used,
                            // so the whole end day is counted.
                            strFlagSql.Append(" AND REPORT_DATE<TO_DATE('" + Convert.ToDateTime(end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1"://按月查询
                        string query_month = SqlText(ajaxGet.GetTextValue("query_month"));
                        if (!string.IsNullOrEmpty(query_month))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'yyyy-MM') = '" + query_month + "'");
                        }
                        break;
                    case "2"://按季度查询
                        string query_year = SqlText(ajaxGet.GetTextValue("query_year"));
                        string query_quarter = SqlText(ajaxGet.GetTextValue("query_quarter"));
                        if (!string.IsNullOrEmpty(query_quarter) && !string.IsNullOrEmpty(query_year))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'Q') = '" + query_quarter + "'");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_year + "'");
                        }

                        break;
                    case "3":
                        string year = SqlText(ajaxGet.GetTextValue("query_year"));
                        // The half-year value is compared only with "1" and "2" and is never
                        // inserted into the SQL, so it is not quote-escaped.
                        string half_year = ajaxGet.GetTextValue("query_halfyear");
                        if (!string.IsNullOrEmpty(half_year) && (half_year == "1"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=1");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(half_year) && (half_year == "2"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=7");
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=12");
                        }


                        if (!string.IsNullOrEmpty(year))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + year + "'");
                        }
                        break;
                    case "4":
                        string year2 = SqlText(ajaxGet.GetTextValue("query_year"));
                        if (!string.IsNullOrEmpty(year2))
                        {
                            strFlagSql.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + year2 + "'");
                        }
                        break;
                    // Query type "5", or any unlisted value, adds no time clause.
                    case "5":
                        break;
                }
            }
            else
            {//处理时间
                string begin_date;
                string end_date;
                switch (query_type)
                {

                    case "0"://按日期查询
                        begin_date = ajaxGet.GetTextValue("text_begin_date");
                        end_date = ajaxGet.GetTextValue("text_end_date");

                        if (!string.IsNullOrEmpty(begin_date))
                        {
                            strFlagSql.Append(" AND PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(end_date))
                        {
                            strFlagSql.Append(" AND PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1"://按月查询
                        string query_month = SqlText(ajaxGet.GetTextValue("query_month"));
                        if (!string.IsNullOrEmpty(query_month))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'yyyy-MM') = '" + query_month + "'");
                        }
                        break;
                    case "2"://按季度查询
                        string query_year = SqlText(ajaxGet.GetTextValue("query_year"));
                        string query_quarter = SqlText(ajaxGet.GetTextValue("query_quarter"));
                        if (!string.IsNullOrEmpty(query_quarter) && !string.IsNullOrEmpty(query_year))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'Q') = '" + query_quarter + "'");
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + query_year + "'");
                        }

                        break;
                    case "3":
                        string year = SqlText(ajaxGet.GetTextValue("query_year"));
                        string half_year = ajaxGet.GetTextValue("query_halfyear");
                        if (!string.IsNullOrEmpty(half_year) && (half_year == "1"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=1");
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(half_year) && (half_year == "2"))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=7");
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=12");
                        }


                        if (!string.IsNullOrEmpty(year))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + year + "'");
                        }
                        break;
                    case "4":
                        string year2 = SqlText(ajaxGet.GetTextValue("query_year"));
                        if (!string.IsNullOrEmpty(year2))
                        {
                            strFlagSql.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + year2 + "'");
                        }
                        break;
                    case "5":
                        break;
                }
                // The processing-time branch always limits results to card states 3 and 6, even
                // when no time clause was added. The report-time branch adds no state clause.
                strFlagSql.Append(" AND REPORT_CARD_STATE IN (3,6)");
            }
            #endregion

            return strFlagSql.ToString();
        }
        #endregion

        #region 获取不良事件感染部位（单条记录）

        /// <summary>
        /// 获取不良事件感染部位集列表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<Model.COSMETICS_BAD_CHILD> GetCoseInfo(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the child cosmetic rows from indexed fields. A CoseCount of 2 reads HyOrBy0,
            // ApprovalNo0 … CoseLiable0, then the same names with suffix 1. Text fields are copied
            // as returned, and an empty CoseLiable becomes 0.
            IList<Model.COSMETICS_BAD_CHILD> coseIn = new List<Model.COSMETICS_BAD_CHILD>();
            // An empty count gives an empty list. A non-integer count throws from Convert.ToInt32,
            // which fails the whole model build.
            decimal caseCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("CoseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("CoseCount"));
            for (int caseIndex = 0; caseIndex < caseCount; caseIndex++)
            {
                Model.COSMETICS_BAD_CHILD cosmeticsData = new Model.COSMETICS_BAD_CHILD();
                cosmeticsData.HY_OR_BY = ajaxGet.GetTextValue("HyOrBy" + caseIndex);
                cosmeticsData.APPROVAL_NO = ajaxGet.GetTextValue("ApprovalNo" + caseIndex);

                cosmeticsData.COSE_NAME = ajaxGet.GetTextValue("CoseName" + caseIndex);

                cosmeticsData.TRADEMARK_NAME = ajaxGet.GetTextValue("TrademarkName" + caseIndex);
                cosmeticsData.COMMON_NAME = ajaxGet.GetTextValue("CommonName" + caseIndex);
                cosmeticsData.ATTR_NAME = ajaxGet.GetTextValue("AttrName" + caseIndex);
                cosmeticsData.PRODUCT_NO = ajaxGet.GetTextValue("ProductNo" + caseIndex);
                cosmeticsData.CATEGORY = ajaxGet.GetTextValue("Category" + caseIndex);
                cosmeticsData.FACTORY = ajaxGet.GetTextValue("Factory" + caseIndex);
                cosmeticsData.PRODUCT_SOURCE = ajaxGet.GetTextValue("ProductSource" + caseIndex);
                cosmeticsData.BUY_ADRR = ajaxGet.GetTextValue("BuyAdrr" + caseIndex);
                cosmeticsData.IS_SPOTTED = ajaxGet.GetTextValue("IsSpotted" + caseIndex);

                cosmeticsData.IS_POSITIVE1 = ajaxGet.GetTextValue("IsPositive1" + caseIndex);
                cosmeticsData.IS_POSITIVE2 = ajaxGet.GetTextValue("IsPositive2" + caseIndex);
                cosmeticsData.POSITIVE1 = ajaxGet.GetTextValue("Positive1" + caseIndex);
                cosmeticsData.POSITIVE2 = ajaxGet.GetTextValue("Positive2" + caseIndex);

                cosmeticsData.SPOTTED_TEST = ajaxGet.GetTextValue("SpottedTest" + caseIndex);

                // A non-empty CoseLiable must parse as an Int32, or building the model throws.
                cosmeticsData.COSE_LIABLE = string.IsNullOrEmpty(ajaxGet.GetTextValue("CoseLiable" + caseIndex)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("CoseLiable" + caseIndex));
                coseIn.Add(cosmeticsData);
            }
            return coseIn;
        }
        #endregion
    }
}
