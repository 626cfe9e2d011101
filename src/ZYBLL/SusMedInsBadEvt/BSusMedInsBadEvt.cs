/*
 * Handles AJAX requests for a medical-device adverse event report card. The constructor reads the
 * "para" request value and runs one handler. Each handler reads form values through ZYXmlAjaxGet,
 * calls SusMedInsBadEvtBLL, and writes an XML reply to the response through ZYXmlAjaxSend. Saving
 * and modifying share AddDataToModel, which copies form fields into a SUS_MED_INS_BAD_EVT model
 * and sets its review state from BasisConfig settings and the login permission. Searching builds
 * an SQL condition string with JudgeQueryTermForStage or JudgeQueryTermForDetailData and leaves
 * the resulting table in static AbstractSubPage fields for a later Excel export.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using ZYBLL.PublicClass;
using ZYBLL.ConfigPage;
using TelbeTo;
using ZYHISDAL;
using ZYUtilTools;


namespace ZYBLL.SusMedInsBadEvt
{
    /// <summary>
    /// BSusMedInsBadEvt层
    /// </summary>
    public class BSusMedInsBadEvt : AbstractBound
    {
        /// <summary>
        /// Set in the constructor before dispatch; every handler reads its form values through
        /// request and writes its reply to response, so both must be assigned before the switch
        /// runs.
        /// </summary>
        HttpRequest request;
        HttpResponse response;

        /// <summary>
        /// All work happens during construction. The handler is chosen and run before the
        /// constructor returns, so building this object is the same as serving the request.
        /// </summary>
        public BSusMedInsBadEvt(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                //获得一个请求参数，该参数说明了该请求的目的和相关控制
                string para = page.Request.Params["para"];
                // A "para" value that matches no case, or is missing, falls through the switch; no
                // handler runs and this class writes no reply.
                switch (para)
                {
                    case "SaveData":
                        SaveData();
                        break;
                    case "ModifyData":
                        ModifyData();
                        break;
                    case "GetCardDataByCardId":
                        GetCardDataByCardId();
                        break;
                    // The export fields are static on AbstractSubPage, so every request in the
                    // process shares them. Clearing them before the search means a search that
                    // throws leaves nothing to export, instead of the previous result.
                    case "SearchData":
                        //导出EXCEL时为静态对象，如此不为空，导出的是原来的数据
                        AbstractSubPage.ExcelDataTable = null;
                        //导出EXCEL必须置此值
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from a handler is logged with this class name and is not rethrown.
                // That includes the exception ModifyData throws after a failed commit. When it
                // happens before Send, this class writes no reply.
                ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// 保存首报信息
        /// </summary>
        public void SaveData()
        {
            // Saves a new card. A fresh id comes from GetCardId; if that id is empty, nothing is
            // saved and the reply is "notok". Otherwise the model is filled, the review state may
            // be overridden, and the row is saved. The stored card is then reloaded so
            // notifications can carry it.
            ZYXmlAjaxGet ajax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjax = new ZYXmlAjaxSend();
            Model.SUS_MED_INS_BAD_EVT instence = new Model.SUS_MED_INS_BAD_EVT();

            bool isYes = false;
            ConfigPageBLL config = new ConfigPageBLL(hisDataObj);
            // An empty result means no serial number was available for today. In that case the
            // CardId check below skips the whole save.
            string CardId = GetCardId("8");
            string CardState = ajax.GetTextValue("CardState");
            //登录人姓名
            string loginUserName = ajax.GetTextValue("userId");
            //专业科室uid
            string zkCode_ZS = ajax.GetTextValue("ZYCODE");
            //专业科室Id
            string ZKID_ZS = ajax.GetTextValue("ZYID");
            //门诊科室ID
            string MZID_ZS = ajax.GetTextValue("MZID");
            //门诊科室code
            string MZCODE_ZS = ajax.GetTextValue("MZCODE");
            // Only the value "1" enables the SendMessageToZK call further down. Any other value,
            // including empty, skips it.
            string isOpenZK = config.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");//是否开启掌控手机确认
            //首报卡ID不为空
            if (CardId != "")
            {
                // CARD_ID is set before AddDataToModel runs. Because of this, AddDataToModel's
                // fallback to the "cardId" form value does not apply, and the generated id is
                // kept.
                instence.CARD_ID = CardId;
                AddDataToModel(instence, ajax);
                // This assignment comes after AddDataToModel, so the server clock replaces any
                // ReportDate the page sent.
                instence.REPORT_DATE = DateTime.Now;
                SusMedInsBadEvtBLL bll = new SusMedInsBadEvtBLL(hisDataObj);

                //保存未提交时
                //state=10 未提交
                if (CardState == "SaveNotSubmit")
                {
                    // AddDataToModel always assigns EXAMINE_VERIFY_RESULT, so this override must
                    // come after it. Any CardState other than "SaveNotSubmit" keeps the state
                    // AddDataToModel computed.
                    instence.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.保存未提交);
                }
                isYes = bll.SaveData(instence);
                // The card is reloaded whether or not the save succeeded. Only its first table is
                // used, as the JSON payload for SendMessageToZK.
                DataSet dsCardFirst = bll.GetCardDataByCardId(instence.CARD_ID);
                if (isYes)
                {
                    // Notifications run only after a successful save. Any exception inside this
                    // block is caught and discarded, so a failed notification never changes the
                    // "ok" reply, because isYes is already true.
                    try
                    {
                        ZYBLL.ProcessPage.ProcessPageBLL processBll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                        processBll.SendMessageToPhone("9");//调用短信接口，0 表示增报提示短信，1 终审提示短信，2 不良事件首报短信提示，3直报短信提示9不良事件严重程度Ⅲ级--短信信息
                        // SendMessageToZK is called only when all three checks pass: isOpenZK is
                        // "1", CardState is "Submit", and PAT_NAME is not the empty string.
                        if (isOpenZK == "1")
                        {
                            if (CardState == "Submit")
                            {
                                if (instence.PAT_NAME != "")
                                {
                                    // If GetCardDataByCardId returned no DataSet, this indexing
                                    // throws. The catch above absorbs the exception, so the save
                                    // result is unaffected.
                                    DataTable card = dsCardFirst.Tables[0];
                                    string ZKmessage = "";
                                    if (card != null)
                                    {
                                        ZKmessage = JsonTools.CCSSearch.GetJsonByDataTableDZK(card);
                                    }
                                    // Reporter fields come from the saved model, the department
                                    // ids and codes come straight from the form, and the reloaded
                                    // card JSON is passed last.
                                    processBll.SendMessageToZK(instence.REPORTER_USER_ID, instence.REPORTER, loginUserName, instence.REPORTER_LEVEL, instence.PAT_NAME, instence.SEX_NAME, instence.PAT_AGE, MZID_ZS, ZKID_ZS, zkCode_ZS, MZCODE_ZS, "SM", ZKmessage);
                                }
                            }
                        }


                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // On success the reply carries the new id after a comma, as "ok," followed by CARD_ID,
            // so the page can open the saved card. Any failure gives "notok".
            xmlAjax.AddTextParam("result", isYes ? "ok," + instence.CARD_ID : "notok");
            xmlAjax.Send(response);

        }

        /// <summary>
        /// 修改首报信息
        /// </summary>
        private void ModifyData()
        {
            // Updates an existing card, then depending on CardState moves its state and adds a
            // process log row. At the end it calls ExecuteAll on the Transfer object when the card
            // update succeeded and RollbackTran otherwise. The reply depends only on the card
            // update.
            ZYXmlAjaxGet ajax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjax = new ZYXmlAjaxSend();
            Transfer tfBll = new Transfer();

            string jsonResult = string.Empty;
            Model.SUS_MED_INS_BAD_EVT instence = new Model.SUS_MED_INS_BAD_EVT();
            // The model is new, so AddDataToModel takes CARD_ID from the "cardId" form value. It
            // also computes EXAMINE_VERIFY_RESULT from config and the login permission. The branch
            // below may recompute that state.
            AddDataToModel(instence, ajax);
            string CardState = ajax.GetTextValue("CardState");
            //操作人UserSysid
            string LoginUserSysId = ajax.GetTextValue("LoginUserSysId");

            bool pdSm = false; //true更新卡片成功,false更新卡片失败
            bool pdb = false;

            SusMedInsBadEvtBLL bll = new SusMedInsBadEvtBLL(hisDataObj);
            // Without a card id, ModifyData is never called. pdSm stays false, which leads to the
            // rollback branch and a "notok" reply.
            if (!string.IsNullOrEmpty(instence.CARD_ID))
            {
                pdSm = bll.ModifyData(instence, CardState);
            }
            bool pd = false;  //true更新主表成功
            bool pd_insert = false;//true流转记录添加成功
            // The CardState codes drive two separate steps. "10" and "2" run the state update;
            // "23" and "2" run the process log insert. So "2" runs both, "10" only updates the
            // state, and "23" only inserts the log.
            if (!string.IsNullOrEmpty(CardState))
            {
                //WS提交
                if (CardState == "10" || CardState == "2")
                {
                    //调用Config.xml文档中判断所需的字段
                    ConfigPageBLL config = new ConfigPageBLL(hisDataObj);
                    string sanjiDongshenghe = config.ConfigXmlSelectNode("BasisConfig", "SMRadio");
                    string sanjiDongRadio = ajax.GetTextValue("SubmitTo");
                    string sanjiDongshenheRadio = config.ConfigXmlSelectNode("BasisConfig", "SMDirector");
                    // The state is recomputed only for CardState "2" when SMRadio is "0", and the
                    // login permission is not used here. SMDirector "2" with SubmitTo "1" gives
                    // 待审核, SMDirector "1" gives 待审核, and anything else gives 总待审核. UpdateCardState
                    // then moves the card from state 10 to this value; for CardState "10", the
                    // AddDataToModel value is used.
                    if (sanjiDongshenghe == "0" && CardState == "2")
                    {
                        if (sanjiDongshenheRadio == "2" && sanjiDongRadio == "1")
                        {
                            instence.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待审核);
                        }
                        else if (sanjiDongshenheRadio == "1")
                        {
                            instence.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待审核);
                        }
                        else
                        {
                            instence.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.总待审核);
                        }

                    }
                    //10-->2
                    pd = bll.UpdateCardState(instence.CARD_ID, 10, Convert.ToDecimal(instence.EXAMINE_VERIFY_RESULT), "", "");
                }
                //WS日志插入
                if (pdSm == true && (pd == true || CardState == "23"))
                {
                    // The log row is added only when the card update succeeded, and either the
                    // state update succeeded or CardState is "23". That CardState must also be
                    // "23" or "2".
                    if (CardState == "23" || CardState == "2")
                    {
                        pd_insert = bll.AddProcessDataWhenAddCard(instence);
                    }
                }
            }
            // Commit or rollback depends only on pdSm. A failed state update or log insert still
            // leads to ExecuteAll.
            if (pdSm == true)
            {
                if (tfBll.ExecuteAll() == true)
                {
                    jsonResult = "ok";
                }
                else
                {
                    jsonResult = "notok";
                    // This throw happens before any reply is sent. The constructor's catch logs
                    // it, so the client gets no XML reply for a failed commit.
                    throw new Exception("提交事务时未知程序错误,请联系管理员");
                }
            }
            else
            {
                tfBll.RollbackTran();
                jsonResult = "notok";
            }
            // The reply reflects only the card update (pdSm), not the results of the state update
            // or the log insert.
            xmlAjax.AddTextParam("result", pdSm == true ? "ok" : "notok");
            xmlAjax.Send(response);
        }

        /// <summary>
        /// 查询信息
        /// </summary>
        private void SearchData()
        {
            // pageType "CheckDetailData" selects the detail-page condition builder; any other
            // value uses the stage builder. Both return fragments starting with " AND", which
            // IntegratedQuery combines with the OverTimeDeal value.
            ZYXmlAjaxGet ajax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjax = new ZYXmlAjaxSend();

            string pageType = ajax.GetTextValue("pageType");
            string OverTimeDeal = ajax.GetTextValue("OverTimeDeal");
            SusMedInsBadEvtBLL bll = new SusMedInsBadEvtBLL(hisDataObj);
            DataTable dt = null;
            if (pageType == "CheckDetailData")
            {
                // Tables[0] is read directly, so IntegratedQuery must return a DataSet with at
                // least one table.
                dt = bll.IntegratedQuery(JudgeQueryTermForDetailData(ajax).ToString(), OverTimeDeal).Tables[0];
            }
            else
            {
                dt = bll.IntegratedQuery(JudgeQueryTermForStage(ajax).ToString(), OverTimeDeal).Tables[0];
            }
            string json = "";
            if (dt != null)
            {
                // With a null table the "list" value stays the empty string and no JSON is built.
                json = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt);
            }
            //导出Excel
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            // The table and the page's column list are stored for the Excel export, even when the
            // table is null. They remain until the next SearchData call replaces them.
            TelbeTo.AbstractSubPage.ExcelColumns = ajax.GetTextValue("excelColumns");
            xmlAjax.AddTextParam("list", json);
            xmlAjax.Send(response);
        }
        #region 第一版审核人列表
        /// <summary>
        /// 判断条件(追动态-->1/自己-->0)
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string JudgeQueryTermForStage(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the WHERE fragment for the stage list. Every piece starts with " AND", and
            // aliases A (card) and L (processing log) must exist in IntegratedQuery's SQL. Form
            // values are passed through EscapeSqlValue before being placed inside quotes. The
            // permission switch at the end always appends something, except Permission "2" when
            // IsDept is true.
            StringBuilder sqlTerm = new StringBuilder();
            //部门
            string deptName = EscapeSqlValue(ajaxGet.GetTextValue("deptName"));
            if (!string.IsNullOrEmpty(deptName))
            {
                sqlTerm.Append(" AND A.REPORT_DAPT_ID = '" + deptName + "'");
            }
            //产品名称
            string productName = EscapeSqlValue(ajaxGet.GetTextValue("productName"));
            if (!string.IsNullOrEmpty(productName))
            {
                // One product text matches either the product name or the goods name, both as
                // substrings.
                sqlTerm.Append(" AND ( A.PRODUCT_NAME LIKE '%" + productName + "%'" + "OR A.GOODS_NAME LIKE '%" + productName + "%' )");
            }
            //患者姓名
            string patName = EscapeSqlValue(ajaxGet.GetTextValue("patName"));
            if (!string.IsNullOrEmpty(patName))
            {
                sqlTerm.Append(" AND ( A.PAT_NAME LIKE '%" + patName + "%' )");
            }
            //开始时间
            string textBeginDate = EscapeSqlValue(ajaxGet.GetTextValue("text_begin_date"));
            //结束时间
            string textEndDate = EscapeSqlValue(ajaxGet.GetTextValue("text_end_date"));
            //userSysId
            string userSysId = EscapeSqlValue(hisDataObj.UserSysId);
            //Permission
            string Permission = LoginPermissionId;
            //userBelongToDept
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            //hidLoginUserDeptId
            string hidLoginUserDeptId = EscapeSqlValue(hisDataObj.DeptId);
            //首报卡号
            string txtShouBaoCardId = EscapeSqlValue(ajaxGet.GetTextValue("report_card_no_mh"));
            //卡片状态
            string txtCardState = EscapeSqlValue(ajaxGet.GetTextValue("CardState"));
            //统计方式
            string select_Type = ajaxGet.GetTextValue("select_Type");
            //科室code
            string hidLoginUserCode = EscapeSqlValue(LoginUser.UserCode);

            // State "6" is widened to match 3 or 6; any other non-empty state must match exactly.
            if (!string.IsNullOrEmpty(txtCardState))
            {
                if (txtCardState == "6")
                {
                    sqlTerm.Append(" AND (EXAMINE_VERIFY_RESULT='3' OR EXAMINE_VERIFY_RESULT='6')");
                }
                else
                {
                    sqlTerm.Append(" AND EXAMINE_VERIFY_RESULT='" + txtCardState + "'");
                }
            }
            //首报卡号
            if (!string.IsNullOrEmpty(txtShouBaoCardId))
            {
                sqlTerm.Append(" AND CARD_ID LIKE '%" + txtShouBaoCardId + "%'");
            }

            #region 处理日期
            // Dates are expected as yyyy-mm-dd. The begin date gets 00:00:00 and the end date gets
            // 23:59:59, so both end days are included. select_Type "0" or empty filters on the
            // report date; any other value filters on L.PROCESSE_DATE and also limits states to 3
            // and 6.
            if (!string.IsNullOrEmpty(textBeginDate))
            {
                if (select_Type == "0" || select_Type == "")
                {
                    sqlTerm.Append(" AND A.REPORT_DATE >= to_date('" + textBeginDate + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    sqlTerm.Append(" AND L.PROCESSE_DATE >= to_date('" + textBeginDate + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                    sqlTerm.Append("  AND A.EXAMINE_VERIFY_RESULT IN (3,6)");
                }

            }
            if (!string.IsNullOrEmpty(textEndDate))
            {
                if (select_Type == "0" || select_Type == "")
                {
                    sqlTerm.Append(" AND A.REPORT_DATE <= to_date('" + textEndDate + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    sqlTerm.Append(" AND L.PROCESSE_DATE <= to_date('" + textEndDate + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                    sqlTerm.Append("  AND A.EXAMINE_VERIFY_RESULT IN (3,6)");
                }
            }
            #endregion
            // Permission comes from LoginPermissionId on the server side, not from the form. It
            // decides which cards the user may see.
            switch (Permission)
            {
                case "0":
                case "1":
                    ZYBLL.ProcessPage.ProcessPageBLL write = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // For Permission "0" and "1", a non-empty result from GetAllUserSysId replaces
                    // the user id. The value is placed as-is between the quotes of IN ('...'), so
                    // only cards reported by those ids are shown.
                    string resultUserId1 = write.GetAllUserSysId(userSysId);
                    if (!string.IsNullOrEmpty(resultUserId1))
                    {
                        userSysId = resultUserId1;
                    }

                    sqlTerm.Append(" AND A.REPORTER_USER_ID IN ('" + userSysId + "') ");
                    break;
                case "9":
                case "10":
                    // Permissions "9" and "10" see every card except those in states 10 and 30.
                    sqlTerm.Append(" AND EXAMINE_VERIFY_RESULT<>10 AND EXAMINE_VERIFY_RESULT<>30 ");
                    break;
                case "2":
                    // With Permission "2", a department listed by IsDept gets no extra filter.
                    // Otherwise the user sees their own reports, plus cards whose processing log
                    // names their department as processing, head processing or duty department
                    // with CARD_TYPE >= 2.
                    if (IsDept(hidLoginUserDeptId))
                    {

                    }
                    else
                    {
                        string powerId = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR  DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "')  AND CARD_TYPE >= 2) ";
                        sqlTerm.Append(" AND (A.REPORTER_USER_ID IN ('" + userSysId + "') ").Append(powerId.ToString()).Append(")");
                    }
                    break;
                case "7":
                    //撤销时处理的人也可以查询
                    ZYBLL.ProcessPage.ProcessPageBLL reads = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // For Permission "7", the department id is remapped from the user code when
                    // GetDeptMaoppingHarm returns a non-empty value. The filter is then cards
                    // reported by that department, or logged against it, in the same way as
                    // Permission "2".
                    string resultdeptId = reads.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(resultdeptId))
                    {
                        hidLoginUserDeptId = resultdeptId;
                    }
                    string powerIds = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  DUTY_DEPTMENT_ID  IN('" + hidLoginUserDeptId + "'))  AND CARD_TYPE >= 2) ";

                    sqlTerm.Append(" AND (A.REPORT_DAPT_ID IN('" + hidLoginUserDeptId + "')").Append(powerIds.ToString()).Append(")");
                    break;
                default:
                    // Any other permission, including empty, gets 1=5. That condition is always
                    // false, so the query returns no rows.
                    sqlTerm.Append(" AND 1=5 ");
                    break;
            }
            return sqlTerm.ToString();
        }
        #endregion
        #region 第二版审核人列表以及拿到审核人科室ID条件,在sql中可查询出自身判定的所有信息汇总
        /// <summary>
        /// 判断检查详情查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string JudgeQueryTermForDetailData(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the WHERE fragment for the detail page from the clicked statistics cell.
            // query_term holds parts joined by '_': "start_end" for a range, "year_quarter",
            // "year_half" with half "1" or "2", "yyyy-MM" for a month, and "yyyy" for a year.
            // Query types "0", "2" and "3" need the '_' in query_term; otherwise Split('_')[1]
            // throws.
            StringBuilder sqlTerm = new StringBuilder();
            //查询条件类型
            string query_term = EscapeSqlValue(ajaxGet.GetTextValue("query_term"));
            //列表查询类型 0：时间段 1：月 2：季度(年-季度) 3：半年 4：年
            string query_type_select = ajaxGet.GetTextValue("query_type_select");
            //科室
            string report_dept_id = EscapeSqlValue(ajaxGet.GetTextValue("report_dept_id"));
            //事件等级
            string event_grate = EscapeSqlValue(ajaxGet.GetTextValue("event_grate"));
            //审核通过标题
            string grate_title_name = ajaxGet.GetTextValue("grate_title_name");

            //userSysId
            string userSysId = ajaxGet.GetTextValue("userSysId").Trim();
            //Permission
            string Permission = ajaxGet.GetTextValue("Permission").Trim();
            //userBelongToDept
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            //hidLoginUserDeptId
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");

            //统计方式
            string select_Type = ajaxGet.GetTextValue("select_Type");
            //卡片状态
            string DeCardState = EscapeSqlValue(ajaxGet.GetTextValue("DeCardState"));
            //流转是否超时
            string overTime = ajaxGet.GetTextValue("OverTime");
            //不通过原因
            string UnPassReason = EscapeSqlValue(ajaxGet.GetTextValue("UnPassReason"));
            string reportUserSysId = EscapeSqlValue(ajaxGet.GetTextValue("reportUserSysId"));
            //卡片状态
            if (!string.IsNullOrEmpty(DeCardState) && DeCardState != "undefined")
            {
                // The literal text "undefined" counts as no state, the same as empty.
                sqlTerm.Append(" AND A.EXAMINE_VERIFY_RESULT='" + DeCardState + "'");
            }
            //检索条件
            #region 处理检查详情数据查询条件
            if (select_Type == "0") //按报告日期统计
            {
                switch (query_type_select)
                {
                    case "undefined"://选择时间
                        // The "undefined" query type uses only the first part of query_term, as a
                        // lower bound with no end.
                        sqlTerm.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        break;
                    case "0"://时间段
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            sqlTerm.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            // The end bound is exclusive at midnight of the next day. For example,
                            // an end part that parses to day X gives REPORT_DATE < X+1 00:00:00,
                            // so the whole of day X is included.
                            sqlTerm.Append(" AND REPORT_DATE<TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1"://月
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'yyyy-MM') = '" + query_term + "'");
                        }
                        break;
                    case "2"://季度(年-季度）
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]) && !string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            // Oracle's 'Q' format returns the quarter digit 1 to 4, so the second
                            // part of query_term must be that digit.
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'Q') = '" + query_term.Split('_')[1] + "'");
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "3"://半年
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && query_term.Split('_')[1] == "1")
                        {
                            // Half "1" keeps months 1 to 6 and half "2" keeps months 7 to 12. Any
                            // other half value adds only the year filter.
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=1");
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && query_term.Split('_')[1] == "2")
                        {
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=7");
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "4"://年
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            sqlTerm.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + query_term + "'");
                        }
                        break;
                    default:
                        break;
                }
            }
            else  //按完成日期统计
            {
                // This completion-date branch mirrors the report-date branch on L.PROCESSE_DATE.
                // It has no "undefined" case, so that query type adds no date filter here.
                switch (query_type_select)
                {
                    case "0"://时间段
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            sqlTerm.Append(" AND L.PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sqlTerm.Append(" AND L.PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1"://月
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + query_term + "'");
                        }
                        break;
                    case "2"://季度(年-季度）
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]) && !string.IsNullOrEmpty(query_term.Split('_')[1]))
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + query_term.Split('_')[1] + "'");
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "3"://半年
                        if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && query_term.Split('_')[1] == "1")
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=1");
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(query_term.Split('_')[1]) && query_term.Split('_')[1] == "2")
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=7");
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term.Split('_')[0] + "'");
                        }
                        break;
                    case "4"://年
                        if (!string.IsNullOrEmpty(query_term))
                        {
                            sqlTerm.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + query_term + "'");
                        }
                        break;
                    default:
                        break;
                }
                // Statistics by completion date count only cards in states 3 or 6 that have a duty
                // department in the log.
                sqlTerm.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }

            #endregion
            //科室权限控制
            if (report_dept_id == "-1")
            {
                // When report_dept_id is "-1", there is no department filter, and event_grate is
                // compared with REPORT_POSITION rather than EVENT_GRATE.
                if (!string.IsNullOrEmpty(event_grate))
                {
                    sqlTerm.Append(" AND A.REPORT_POSITION='" + event_grate + "'");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    // One department id matches either W.DEPT_ID_SYS or the card's reporting
                    // department.
                    sqlTerm.Append(" AND  (W.DEPT_ID_SYS = '" + report_dept_id + "' OR A.REPORT_DAPT_ID='" + report_dept_id + "' ) ");
                }
                if (!string.IsNullOrEmpty(event_grate) && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {

                    // Event grades "6", "7" and "8" are all turned into EVENT_GRATE '2'. The title
                    // names below narrow the result to one EVENT_GRATE_CHILD of 6, 7 or 8.
                    sqlTerm.Append(" AND EVENT_GRATE='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        sqlTerm.Append(" AND EVENT_GRATE='" + event_grate + "'");
                    }
                }
                //审核领域控制
                if (grate_title_name == "all")
                {
                }
                else if (grate_title_name == "1")
                {
                    // grate_title_name "all" adds nothing, "1" keeps positions 1 or 2, and "2"
                    // keeps position 3. The three grade labels map to EVENT_GRATE_CHILD 6, 7 and
                    // 8. Any other text adds nothing.
                    sqlTerm.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");

                }
                else if (grate_title_name == "2")
                {
                    sqlTerm.Append(" AND A.REPORT_POSITION=3 ");

                }
                else
                {
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "轻度")
                    {

                        sqlTerm.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "中度")
                    {
                        sqlTerm.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "重度")
                    {
                        sqlTerm.Append(" AND EVENT_GRATE_CHILD='8'");
                    }

                }
            }

            //卡片状态控制
            if (DeCardState != "30")
            {
                // Unless the requested state is "30", states 10 and 30 are always excluded.
                sqlTerm.Append("   AND A.EXAMINE_VERIFY_RESULT not in (10,30)");
            }
            if (!string.IsNullOrEmpty(overTime))
            {
                if (overTime == "1")
                {
                    // In Oracle, subtracting two dates gives days. Times 86400 and rounded, that
                    // is seconds; divided by 3600, hours. For example, 1.5 days gives 129600 s,
                    // which is 36 h: it matches "1" (>24) but not "2" (>48).
                    sqlTerm.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (overTime == "2")
                {
                    sqlTerm.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }
            //不通过原因
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                // The literal strings "undefined" and "null" are treated as no reason. Any other
                // value is matched as a substring.
                sqlTerm.Append(" and X.UNPASS_REASON LIKE '%" + UnPassReason + "%'");
            }
            //谁发布的统计
            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                sqlTerm.Append(" AND A.REPORTER_USER_ID= '" + reportUserSysId + "'");
            }
            return sqlTerm.ToString();
        }
        #endregion

        /// <summary>
        /// 废卡处理
        /// </summary>
        public void CancelData()
        {
            // Trim is used only for the emptiness check; the untrimmed id is passed to CancelData.
            // A blank id gives "notok" without calling the database.
            ZYXmlAjaxGet ajax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjax = new ZYXmlAjaxSend();
            SusMedInsBadEvtBLL bll = new SusMedInsBadEvtBLL(hisDataObj);
            string str_card_id = ajax.GetTextValue("strCardId");
            bool yes_or_no = false;
            if (!string.IsNullOrEmpty(str_card_id.Trim()))
            {
                yes_or_no = bll.CancelData(str_card_id);
            }
            xmlAjax.AddTextParam("result", yes_or_no ? "ok" : "notok");
            xmlAjax.Send(response);
        }

        /// <summary>
        /// 根据首报卡ID取得医疗器械不良事件卡片详细情况
        /// </summary>
        public void GetCardDataByCardId()
        {
            ZYXmlAjaxGet ajax = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjax = new ZYXmlAjaxSend();
            SusMedInsBadEvtBLL bll = new SusMedInsBadEvtBLL(hisDataObj);
            //首报卡ID
            string CardId = ajax.GetTextValue("cardId");
            DataSet ds = null;
            // A blank id or "0" skips the lookup. The reply is "0" in that case, the same as when
            // no row is found.
            if (!string.IsNullOrEmpty(CardId.Trim()) && CardId != "0")
            {
                ds = bll.GetCardDataByCardId(CardId);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // Result "1" is sent only when the first table has at least one row, and that
                // table is sent whole as "list".
                xmlAjax.AddTextParam("result", "1");
                xmlAjax.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                xmlAjax.AddTextParam("result", "0");
            }
            xmlAjax.Send(response);
        }

        /// <summary>
        /// 把从页面上取出的一条记录加入到Mode层
        /// </summary>
        /// <param name="model">Model层实体</param>
        /// <param name="ajax">ajax对象</param>
        public void AddDataToModel(Model.SUS_MED_INS_BAD_EVT model, ZYXmlAjaxGet ajax)
        {
            // Sets the review state, then copies every form field onto the model. When SMRadio is
            // "0", login permission "7" gives 总待审核 and "2" gives 待终审. Any other permission gives
            // 待审核 when SMDirector is "1", or "2" with SubmitTo "1"; otherwise 总待审核. When SMRadio
            // is anything else, the state is always 已提交.
            ConfigPageBLL config = new ConfigPageBLL(hisDataObj);
            string sanjiDongshenghe = config.ConfigXmlSelectNode("BasisConfig", "SMRadio");
            string sanjiDongRadio = ajax.GetTextValue("SubmitTo");
            string hidPermissionId = LoginPermissionId;
            string sanjiDongshenheRadio = config.ConfigXmlSelectNode("BasisConfig", "SMDirector");
            if (sanjiDongshenghe == "0")
            {
                if (sanjiDongshenheRadio == "2" && sanjiDongRadio == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.总待审核);
                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待终审);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待审核);
                    }
                }
                else if (sanjiDongshenheRadio == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.总待审核);
                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待终审);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待审核);
                    }
                }
                else
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.总待审核);
                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.待终审);
                    }
                    else
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.总待审核);
                    }
                }
            }
            else
            {
                model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal((int)ReportCardState.已提交);
            }
            // The form's "cardId" is used only when the caller has not set CARD_ID already;
            // SaveData sets it first.
            if (string.IsNullOrEmpty(model.CARD_ID))
            {

                model.CARD_ID = ajax.GetTextValue("cardId");

            }
            // REPORT_DATE is cleared to null when the form sends nothing. The other optional dates
            // below are simply left unset.
            if (ajax.GetTextValue("ReportDate") != "")
            {
                model.REPORT_DATE = Convert.ToDateTime(ajax.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.HOSPITAL_ID = ajax.GetTextValue("HospitalId");
            model.INOROUT_PAT = ajax.GetTextValue("inoroutpat");
            model.SPECIAL_PATIENT = ajax.GetTextValue("SpecialPatient");
            model.SPECIAL_PATIENT_TYPE = ajax.GetTextValue("SpecialPatientType");
            model.OTHER_SPECIAL_PATIENT = ajax.GetTextValue("otherSpecialPatient");
            model.REPORT_SOURCE = ajax.GetTextValue("ReportSource");
            model.HOSPITAL_NAME = ajax.GetTextValue("HospitalName");
            model.CONTACT_ADDRESS = ajax.GetTextValue("CntachAddress");

            model.POST_CODE = ajax.GetTextValue("PostCode");
            model.CONTACT_PHONE = ajax.GetTextValue("ContachPhone");
            model.PAT_IN_HOS_CODE = ajax.GetTextValue("PatInHosCode");
            model.PAT_NAME = ajax.GetTextValue("PatName");
            model.SEX_NAME = ajax.GetTextValue("SexName");
            model.PAT_AGE = ajax.GetTextValue("PatAge");
            model.PAT_TEL = ajax.GetTextValue("PatTel");
            model.EXPECTED_TO_TREAT_DISEASE = ajax.GetTextValue("ExpectedToTreatDisease");
            model.EXPECTED_TO_DISEASE = ajax.GetTextValue("ExpectedToTreat");
            // Empty numeric fields become 0. Non-numeric text makes Convert throw a
            // FormatException; that reaches the constructor's catch, so the error is logged and no
            // reply is sent.
            model.EVENT_GRATE = string.IsNullOrEmpty(ajax.GetTextValue("EventGrate")) == true ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrate"));
            model.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajax.GetTextValue("EventGrateChild")) == true ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrateChild"));
            model.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajax.GetTextValue("EventGrateChildNodes")) == true ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrateChildNodes"));
            model.PRODUCT_STATE = ajax.GetTextValue("ProductState");
            model.EVENT_MAIN_PERFORMANCE = ajax.GetTextValue("MainPerforEvent");
            model.EVENT_MAIN_HURT = ajax.GetTextValue("MainHurt");
            // Each optional date is parsed only when the form sends non-empty text. Unparseable
            // text throws in the same way as the numeric fields.
            if (ajax.GetTextValue("HappenEventTime") != "")
            {
                model.EVENT_HAPPEN_DATE = Convert.ToDateTime(ajax.GetTextValue("HappenEventTime"));
            }
            if (ajax.GetTextValue("FindOrLearnTime") != "")
            {
                model.FIND_OR_LEARN_DATE = Convert.ToDateTime(ajax.GetTextValue("FindOrLearnTime"));
            }
            model.MEDICAL_APPARATUS_USE_PLACE = ajax.GetTextValue("MedicalApparatusUsePlace");
            model.OTHER_USE_PLACE = ajax.GetTextValue("OtherMedicalApparatusUsePlace");
            model.ACCIDENT_CONSEQUENSE = ajax.GetTextValue("AccidentConsequense");
            if (ajax.GetTextValue("DeathTime") != "")
            {
                model.DEATH_DATE = Convert.ToDateTime(ajax.GetTextValue("DeathTime"));
            }
            model.EVENT_STATEMENT = ajax.GetTextValue("EventStatement");
            model.PRODUCT_NAME = ajax.GetTextValue("ProductName");
            model.OTHER_PRODUCT_NAME = ajax.GetTextValue("OtherProductName");
            model.GOODS_NAME = ajax.GetTextValue("GoodsName");
            model.REGISTER_NO = ajax.GetTextValue("RegisterNo");

            model.MANUFACTURE_NAME = ajax.GetTextValue("ManufacturerEnterPrise");
            model.MANUFACTURE_ADDRESS = ajax.GetTextValue("ManufacturerEnterPriseAddress");
            model.MANUFACTURE_CONTACT_PHONE = ajax.GetTextValue("CompanyContactPhone");
            model.TYPE_SPECIFICATE = ajax.GetTextValue("TypeSpecificate");

            model.PRODUCT_ID = ajax.GetTextValue("ProductID");

            model.PRODUCT_CODE = ajax.GetTextValue("ProductCode");
            model.OPERATOR = ajax.GetTextValue("Operator");
            model.OTHER_OPERATOR = ajax.GetTextValue("OtherOperator");
            if (ajax.GetTextValue("ValidDate") != "")
            {
                model.VALID_DATE = Convert.ToDateTime(ajax.GetTextValue("ValidDate"));
            }
            if (ajax.GetTextValue("ProductDate") != "")
            {
                model.PRODUCT_DATE = Convert.ToDateTime(ajax.GetTextValue("ProductDate"));
            }
            if (ajax.GetTextValue("DisabledDate") != "")
            {
                model.DISABLED_DATE = Convert.ToDateTime(ajax.GetTextValue("DisabledDate"));
            }
            if (ajax.GetTextValue("ImplantDate") != "")
            {
                model.IMPLANT_DATE = Convert.ToDateTime(ajax.GetTextValue("ImplantDate"));
            }
            model.EVENT_PRELI_ROOT_CAUSE_ANALY = ajax.GetTextValue("EventPreliRootCauseAnaly");
            model.EVENT_HANDING_SITUATION = ajax.GetTextValue("EventHandingSituation");
            model.INCIDENT_REPORT_STATUS = ajax.GetTextValue("IncidentReportStatus");
            model.RELEVANSE_EVALUATION_A = ajax.GetTextValue("RelevanseEvaluationA");
            model.RELEVANSE_EVALUATION_B = ajax.GetTextValue("RelevanseEvaluationB");
            model.RELEVANSE_EVALUATION_C = ajax.GetTextValue("RelevanseEvaluationC");
            model.RELEVANSE_EVALUATION_D = ajax.GetTextValue("RelevanseEvaluationD");
            model.PROVINCE_REPORT_IDEAS = ajax.GetTextValue("ProvenceReporeIdeas");
            model.COUNTRY_REPORT_IDEAS = ajax.GetTextValue("CountryReporeIdeas");
            model.REPORTER_LEVEL = ajax.GetTextValue("ReportLevel");
            model.REPORTER_AUTOGRAPH = ajax.GetTextValue("ReportAutoGraph");
            model.REPORT_DEPT_NAME = ajax.GetTextValue("reportDeptName");
            model.REPORT_DEPT_ID = ajax.GetTextValue("reportDeptId");
            model.REPORTER_USER_ID = ajax.GetTextValue("reporterId");
            model.REPORT_POSITION = string.IsNullOrEmpty(ajax.GetTextValue("ReportPosition")) == true ? 0 : Convert.ToDecimal(ajax.GetTextValue("ReportPosition"));
            model.REPORT_POSITION_OTHER = ajax.GetTextValue("OtherReporterPostType");
            model.BAN_CI = ajax.GetTextValue("BanCi");
            // ISQUALIFIED is parsed as Int32, unlike the Decimal fields above, and empty becomes
            // 0.
            model.ISQUALIFIED = string.IsNullOrEmpty(ajax.GetTextValue("isqualified")) == true ? 0 : Convert.ToInt32(ajax.GetTextValue("isqualified"));
            model.SERIOUS_ADVERSE_REACTE = ajax.GetTextValue("SeriousAdverseReactions");
            model.REPORT_TYPE = ajax.GetTextValue("ReportType");
            //家属姓名
            model.HEAD_NAME = ajax.GetTextValue("HeadName");
            //病案号
            model.CARD_CODE = ajax.GetTextValue("CardCode");
            //不良事件发生地点
            model.HAPPEN_ADDR = ajax.GetTextValue("HappenAddr");
            //报告人
            model.REPORTER = ajax.GetTextValue("Reporter");
            //出生日期
            if (ajax.GetTextValue("BirthDate") != "")
            {
                model.BIRTH_DATE = Convert.ToDateTime(ajax.GetTextValue("BirthDate"));
            }
            //既往病史
            model.HISTORY_DISEASE = ajax.GetTextValue("HistoryDisease");
            //使用日期
            if (ajax.GetTextValue("UseDate") != "")
            {
                model.USE_DATE = Convert.ToDateTime(ajax.GetTextValue("UseDate"));
            }
            //使用场所
            model.PLACE_NAME = ajax.GetTextValue("PlaceName");
            //操作过程
            model.USE_PROCESS = ajax.GetTextValue("UseProcess");
            //型号、规格
            model.SPECIFICATE = ajax.GetTextValue("Specificate");
            //产品编码
            model.PRODUCT_CODE = ajax.GetTextValue("ProductCode");
            //医疗器械唯一标识
            model.UDI = ajax.GetTextValue("UDI");
            //受验企业名称
            model.LICENSE_NAME = ajax.GetTextValue("LicenseName");
            //可能的因果关系评价
            model.EVENT_CAUSE = ajax.GetTextValue("EventCause");

        }

        public string GetCardId(string SerialListAutoId)
        {
            // The date comes from the database clock, so ids follow the database day rather than
            // the web server's. The serial number is keyed by that day's yyyy-MM-dd and the given
            // auto id.
            DateTime date = DataBaseInfo.GetDataBaseNow();
            string serialNumber = ZYAERSPubClass.GetSerialNumberByAutoId(date.ToString("yyyy-MM-dd"), SerialListAutoId);
            string cardId = "";
            // "nohas" means no serial was issued, and the method then returns an empty string.
            // Otherwise the id is the SM prefix, then the day as yyyyMMdd, then the serial.
            if (serialNumber != "nohas")
            {
                cardId = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.SM) + date.ToString("yyyyMMdd") + serialNumber;

            }
            return cardId;

        }

        /// <summary>
        /// 判断是否是该部门:返回true则代表是该部门
        /// </summary>
        /// <param name="hidLoginUserDeptId"></param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // The department list is read only when SMRadio is "0"; otherwise DeptName stays empty
            // and the method returns false.
            bool director = false;
            ConfigPageBLL config = new ConfigPageBLL(hisDataObj);
            string DeptName = "";
            if (config.ConfigXmlSelectNode("BasisConfig", "SMRadio") == "0")
            {
                DeptName = config.ConfigXmlSelectNode("BasisConfig", "SmDeptId");
            }

            // The setting is split on ';', and only the second segment is split on ','. For
            // example, "a;12,15" matches department "15". A value with no ';' returns false.
            string[] Dept = DeptName.Split(';');
            if (Dept.Length > 1)
            {
                Dept = Dept[1].Split(',');
            }
            else
            {
                return false;
            }
            for (int i = 0; i < Dept.Length; i++)
            {
                // Ids are compared as exact strings, so spaces around an id in the setting prevent
                // a match.
                if (hidLoginUserDeptId == Dept[i])
                {

                    director = true;
                    break;

                }
            }
            return director;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Each single quote is doubled so a value stays inside its SQL string literal; for
            // example, a'b becomes a''b. A null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
