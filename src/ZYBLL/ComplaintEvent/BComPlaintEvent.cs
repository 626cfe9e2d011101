/*
 * Serves the AJAX requests of the complaint adverse-event report card: the constructor picks one
 * handler from the "para" request value, and each handler reads posted fields through ZYXmlAjaxGet
 * and answers through ZYXmlAjaxSend. Adding and modifying build a COMPLAINT_EVENT with
 * GetComplaintEventModel and choose REPORT_CARD_STATE from the BasisConfig nodes CLERadio and
 * CLEDirector, plus the login permission when adding. Those writes go through a Transfer that is
 * committed with ExecuteAll only when every step returned true, and is rolled back otherwise.
 * Searching turns request fields into SQL condition text, doubling quotes with SqlText, and keeps
 * the result table in the static AbstractSubPage Excel members for a later export.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Text;
using ZYUtilTools;
using ZYModel.ZYAERS;
using ZYDAL.ComPlaintEvent;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using ZYUtilTools.JsonTools;
using Model;
using ZYDAL.MedicalNurseEvent;
using TelbeTo;

namespace ZYBLL.ComplaintEvent
{
    //投诉不良事件类
    public class BComPlaintEvent : AbstractBound
    {
        /// <summary>
        /// Copied from the page in the constructor so that every handler can read the request and
        /// write its reply without taking parameters.
        /// </summary>
        private System.Web.HttpRequest request;
        private System.Web.HttpResponse response;

        public BComPlaintEvent(AbstractSubPage page)
            : base(page)
        {
            // These fields must be set before the dispatch below, because each handler builds its
            // ZYXmlAjaxGet and sends its reply through them.
            this.request = page.Request;
            this.response = page.Response;

            try
            {
                // A missing or unknown "para" value falls to the default case, so the request does
                // nothing and this class writes no reply.
                switch (page.Request.Params["para"])
                {
                    case "AddComPlaintEventData":
                        AddComPlaintEventData();
                        break;
                    case "GetReportCardDataByCardNo":
                        GetReportCardDataByCardNo();//根据卡片编码取得主表数据
                        break;
                    case "ModifyComPlaintEventData":
                        ModifyComPlaintEventData();
                        break;
                    case "SearchData":
                        // The Excel members are static and shared across requests; they are
                        // cleared before the search so that a search that throws cannot leave an
                        // earlier result behind for the export.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches anything a handler lets escape, such as a date or decimal that fails to
                // parse. The steps after the throw, including the reply, are skipped, and the
                // error is only logged under this class's name.
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }
        }

        /// <summary>
        /// 作废不良事件
        /// </summary>
        public void CancelData()
        {
            // Cancels one card by id and replies "ok" or "notok".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // No Transfer is passed to this ComPlaintEventBll, so this handler does no commit or
            // rollback of its own.
            ComPlaintEventBll bLLComplussion = new ComPlaintEventBll(hisDataObj);
            string strCardId = ajaxGet.GetTextValue("strCardId");
            bool rs = false;

            // A blank or whitespace-only strCardId skips the call, and the reply is "notok".
            if (!string.IsNullOrEmpty(strCardId.Trim()))
            {
                rs = bLLComplussion.CancelData(strCardId);
            }

            ajaxSend.AddTextParam("result", rs ? "ok" : "notok");
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 新增投诉不良事件
        /// </summary>
        public void AddComPlaintEventData()
        {
            // Saves a new card in one transaction and replies with the result and the model's
            // CARD_NO.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool boolResule = false;

            // The permission id is compared below as text ("7", "2"); it affects the new card's
            // state only when CLERadio is "0".
            string uType = LoginPermissionId;

            // The model already has a config-derived REPORT_CARD_STATE, but the branches below
            // always overwrite it, so that earlier value never reaches SaveData.
            COMPLAINT_EVENT model = GetComplaintEventModel(ajaxGet);

            string CardState = ajaxGet.GetTextValue("CardState");
            ConfigPageBLL coB = new ConfigPageBLL(hisDataObj);
            string SelectDept = coB.ConfigXmlSelectNode("BasisConfig", "CLERadio");
            string CLEDirector = coB.ConfigXmlSelectNode("BasisConfig", "CLEDirector");

            // Worked cases. If CLERadio is not "0", the state is Submitted whatever the
            // permission. If it is "0", permission "7" gives ReportFillInOK and "2" gives
            // DeptSubmitted under either CLEDirector branch. Any other permission gives
            // CardFinishSubDept when CLEDirector is "1" and ReportFillInOK otherwise.
            if (SelectDept == "0")
            {
                if (CLEDirector == "1")
                {
                    if (uType == "7")
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportFillInOK);//上报填制完成
                    }
                    else if (uType == "2")
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeptSubmitted);//已经提交
                    }
                    else
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.CardFinishSubDept);
                    }
                }
                else
                {
                    if (uType == "7")
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportFillInOK);//上报填制完成
                    }
                    else if (uType == "2")
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeptSubmitted);//已经提交
                    }
                    else
                    {
                        model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportFillInOK);//填制完成
                    }
                }
            }
            else
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submitted);
            }
            //保存未提交，状态值为10
            if (CardState == "SaveNotSubmit")
            {
                // This check comes after the tree above, so a draft save overrides every
                // permission- and config-based state.
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Save);
            }

            //上报日期
            model.REPORT_DATE = DateTime.Now;
            //创建事务
            Transfer tranfer = new Transfer();
            // The transaction is handed to the BLL; this method commits it with ExecuteAll only
            // after SaveData reports true, and rolls it back otherwise.
            ComPlaintEventBll comb = new ComPlaintEventBll(tranfer, hisDataObj);

            try
            {
                // The reply's cardNo is read from the model after this call, so it is sent even
                // when the result is "notok".
                boolResule = comb.SaveData(model);

                if (boolResule == true)
                {
                    boolResule = tranfer.ExecuteAll();
                    if (!boolResule)
                    {
                        // Thrown into this method's own catch, which turns it into a rollback and
                        // a "notok" reply.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }

                }
                else
                {
                    tranfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                // The exception is absorbed here, so the constructor's error log never sees
                // failures of the save or commit.
                boolResule = false;
                tranfer.RollbackTran();
            }

            ajaxSend.AddTextParam("result", boolResule ? "ok" : "notok");
            ajaxSend.AddTextParam("cardNo", model.CARD_NO);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 修改投诉不良事件
        /// </summary>
        public void ModifyComPlaintEventData()
        {
            // Updates an existing card and may also update its state and write a process-log
            // entry, all in one transaction.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool boolResule = false;

            // Unless CardState is "10" or "2", the state the model carries is the config-derived
            // one from GetComplaintEventModel, which also turns "SaveNotSubmit" into Save.
            COMPLAINT_EVENT model = GetComplaintEventModel(ajaxGet);
            string CardState = ajaxGet.GetTextValue("CardState");

            //获取主表卡号
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            // CARD_NO comes from the client and selects the row to change. An empty value skips
            // all database work, and the reply is "notok".
            model.CARD_NO = CARD_NO;

            // Only these two literal values are copied as the state. For example, CardState "23"
            // keeps the config-derived state but still triggers the process log below.
            if (CardState == "10" || CardState == "2") //打回查看是否有问题
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(CardState);
            }

            //创建事务
            Transfer tranfer = new Transfer();
            ComPlaintEventBll comb = new ComPlaintEventBll(tranfer, hisDataObj);
            if (!string.IsNullOrEmpty(model.CARD_NO))
            {
                try
                {
                    //修改主表数据
                    boolResule = comb.ModifyComPlaintEventData(model);

                    // Each later step can only keep or lower the success flag; a step that returns
                    // true never turns an earlier failure into success.
                    bool rs1 = false;
                    bool rs2 = false;
                    if (!string.IsNullOrEmpty(CardState))
                    {
                        // The card-state update runs only for "10" and "2". Any other non-empty
                        // value skips straight to the log check.
                        if (CardState == "10" || CardState == "2")
                        {
                            ConfigPageBLL coB = new ConfigPageBLL(hisDataObj);
                            string SelectDept = coB.ConfigXmlSelectNode("BasisConfig", "CLERadio");
                            string CLEDirector = coB.ConfigXmlSelectNode("BasisConfig", "CLEDirector");
                            // With CLERadio "0" and CardState "2", the state becomes
                            // CardFinishSubDept when CLEDirector is "1" or "2", and ReportFillInOK
                            // otherwise. With CardState "10" the state stays 10.
                            if (SelectDept == "0" && CardState == "2")
                            {
                                if (CLEDirector == "2")
                                {
                                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.CardFinishSubDept);
                                }
                                else if (CLEDirector == "1")//科室主任
                                {
                                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.CardFinishSubDept);
                                }
                                else
                                {
                                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportFillInOK);
                                }
                            }
                            //修改卡片状态
                            rs1 = comb.UpdateCardState(model.CARD_NO, 10, Convert.ToDecimal(model.REPORT_CARD_STATE), string.Empty, string.Empty);
                            // If the main-table update failed, the state update's result is
                            // ignored and the flag stays false.
                            boolResule = boolResule ? rs1 : false;
                        }
                        //写入流程日志
                        if (boolResule && (CardState == "23" || CardState == "2"))
                        {
                            // The log is written only when everything before it succeeded and
                            // CardState is "23" or "2". So "10" changes the state but writes no
                            // log, and "23" writes the log without the state update.
                            rs2 = comb.AddProcessDataWhenAddCard(model);
                            boolResule = boolResule ? rs2 : false;
                        }
                    }
                    // When CardState is empty, only the main-table update decides whether the
                    // transaction commits.
                    if (boolResule == true)
                    {
                        boolResule = tranfer.ExecuteAll();
                        if (!boolResule)
                        {
                            // Caught just below, where the transaction is rolled back and the
                            // reply becomes "notok".
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }

                    }
                    else
                    {
                        tranfer.RollbackTran();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is absorbed here, so the constructor never logs it and the
                    // client only sees "notok".
                    boolResule = false;
                    tranfer.RollbackTran();
                }
            }

            ajaxSend.AddTextParam("result", boolResule ? "ok" : "notok");
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 根据卡片编码取得主表数据
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            // Returns the main-table row or rows for one card as "list", with result "1", or
            // result "0" when there is nothing.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ComPlaintEventBll comb = new ComPlaintEventBll(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet reportCardDs1 = null;

            // A blank card number or the literal "0" is treated as "no card", and no query is run.
            if (!string.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")
            {
                reportCardDs1 = comb.GetReportCardDataByCardNo(cardNo);
            }

            // Only the first table is looked at. A null DataSet or an empty first table both give
            // result "0" with no list.
            if (reportCardDs1 != null && reportCardDs1.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", reportCardDs1.Tables[0]);
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            if (reportCardDs1 != null)
            {
                // The DataSet is disposed after its table has been added to the reply and before
                // Send.
                reportCardDs1.Dispose();
            }
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 获取主表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public COMPLAINT_EVENT GetComplaintEventModel(ZYXmlAjaxGet ajaxGet)
        {
            // Maps the posted form fields onto a new COMPLAINT_EVENT and sets an initial state
            // from config. Both add and modify use it, and each may overwrite the state
            // afterwards.
            COMPLAINT_EVENT model = new COMPLAINT_EVENT();
            string CardState = ajaxGet.GetTextValue("CardState");
            ConfigPageBLL coB = new ConfigPageBLL(hisDataObj);
            string SelectDept = coB.ConfigXmlSelectNode("BasisConfig", "CLERadio");
            string CLEDirector = coB.ConfigXmlSelectNode("BasisConfig", "CLEDirector");
            // This is the add-handler's tree without the permission checks: CLERadio "0" with
            // CLEDirector "1" gives CardFinishSubDept, CLERadio "0" with any other CLEDirector
            // gives ReportFillInOK, and any other CLERadio gives Submitted.
            if (SelectDept == "0")
            {
                if (CLEDirector == "1")
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.CardFinishSubDept);
                }
                else
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportFillInOK);
                }
            }
            else
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submitted);
            }
            //保存未提交，状态值为10
            if (CardState == "SaveNotSubmit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Save);
            }

            model.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId").ToString();

            //住院
            model.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat").ToString();
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");

            model.PAT_SEXNAME = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");

            model.PROFESSION = ajaxGet.GetTextValue("Profession");
            model.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");

            #region 事件过程
            string EventDate = ajaxGet.GetTextValue("EventDate");//发生日期
            // An empty date is stored as null. Other text is parsed with Convert.ToDateTime in the
            // current culture, so unparseable text throws out of the handler before any reply is
            // sent.
            if (!string.IsNullOrEmpty(EventDate))
            {
                model.EVENT_DATE = Convert.ToDateTime(EventDate);
            }
            else
            {
                model.EVENT_DATE = null;
            }
            model.EVENT_DATETYPE = ajaxGet.GetTextValue("EventDateType");//发生日期类型
            //发生地点
            model.EVENT_PLACE_CHILD = ajaxGet.GetTextValue("EventPlace");
            model.EVENT_PLACE_OTHER = ajaxGet.GetTextValue("OtherEventPlace");
            model.EVENT_PASS = ajaxGet.GetTextValue("EventPass");
            model.EVENT_LEVEL = ajaxGet.GetTextValue("EventLevel");
            //不良事件分类
            model.EVENT_TYPE = ajaxGet.GetTextValue("EventTypeKind");
            model.EVENT_TYPE_OTHER = ajaxGet.GetTextValue("OtherEventType");
            model.BAD_CONSEQUENCE = ajaxGet.GetTextValue("BadConsequence");//不良后果
            model.HAS_BAD_CONSEQUENCE = ajaxGet.GetTextValue("HasBadConsequence");//是否发生不良后果
            model.ISQUALIFIED = ajaxGet.GetTextValue("isqualified");//符合
            model.REMEDY_METHOD = ajaxGet.GetTextValue("RemedyMethod");//处理措施
            #endregion

            #region 患者情况
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");

            #endregion

            model.IN_PEOPLE = ajaxGet.GetTextValue("InPeople");
            model.ELEVANT_FACTOR = ajaxGet.GetTextValue("RelevantFactor");//相关因素

            #region 报表人
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDept");// 报告科室
            model.REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");// 报告科室ID
            // An empty position becomes 0. Non-numeric text makes Convert.ToDecimal throw, with
            // the same result as an unparseable date.
            model.REPORT_POSITION = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportPosition")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportPosition"));//填报人职务
            model.REPORT_POSITION_OTHER = ajaxGet.GetTextValue("OtherReporterPostType");//填报人岗位类别
            // Same empty-to-0 rule as the position field above.
            model.REPORT_TITLE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportTitle")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportTitle"));//技术职称
            model.REPORT_TITLE_CHILD = ajaxGet.GetTextValue("ReportTitleChild");
            model.REPORT_TITLE_OTHER = ajaxGet.GetTextValue("otherReportTitle");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");//报告人ID
            model.REPORTER = ajaxGet.GetTextValue("Reporter");//填报人
            #endregion

            model.PAT_IDCARD = ajaxGet.GetTextValue("PatIdCard");
            return model;
        }

        //查询数据
        private void SearchData()
        {
            // Runs the integrated query with conditions built from the request, sends the rows as
            // JSON in "list", and keeps the table for Excel export.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string pageType = ajaxGet.GetTextValue("pageType");
            string OverTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");
            //主表
            ComPlaintEventBll comb = new ComPlaintEventBll(hisDataObj);
            DataTable jSearch = null;

            // Only pageType "CheckDetail" uses the detail conditions; any other value, including
            // empty, uses the stage conditions.
            if (pageType == "CheckDetail")
            {
                // Only the first table of the returned DataSet is used; OverTimeDeal is passed to
                // the query unchanged.
                jSearch = comb.IntegratedQuery(JudgeQueryTermForDetailData(ajaxGet).ToString(), OverTimeDeal).Tables[0];
            }
            else
            {
                jSearch = comb.IntegratedQuery(JudgeQueryTermForStage(ajaxGet).ToString(), OverTimeDeal).Tables[0];
            }

            string jsonstr = "";
            // A null table sends an empty "list" string rather than an empty JSON array.
            if (jSearch != null)
            {
                jsonstr = JsonTools.CCSSearch.GetJsonByDataTable(jSearch);
            }

            //导出Excel使用
            AbstractSubPage.ExcelDataTable = jSearch;
            // Stored together with the table so that a later export request can use both; any
            // other search overwrites them, because they are static.
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            ajaxSend.AddTextParam("list", jsonstr);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 用于判断 不良事件呈报卡 查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string JudgeQueryTermForStage(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the condition text for the report-card list. Each clause starts with " AND",
            // so inputs that are empty add nothing. The text uses the aliases A and L, so it only
            // fits a query that defines both.
            StringBuilder conditions = new StringBuilder();
            string deptName = ajaxGet.GetTextValue("deptName");
            if (!string.IsNullOrEmpty(deptName))
            {
                conditions.Append(" AND A.REPORT_DAPT_ID = '" + SqlText(deptName) + "'");
            }

            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");

            //权限信息
            string userId = SqlText(hisDataObj.UserSysId);
            // The permission id is taken from the login, not from the request, so it cannot be
            // chosen by the posted form.
            string permission = LoginPermissionId;
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            // The login department id has its quotes doubled because it is pasted into SQL text
            // inside quotes.
            string HidLoginUserDeptId = SqlText(hisDataObj.DeptId);

            //卡片编号
            string cardNo = ajaxGet.GetTextValue("card_no");
            //卡片状态
            string cardState = ajaxGet.GetTextValue("CardState");
            //日期选择
            string selectType = ajaxGet.GetTextValue("select_Type");
            //用户工号
            string userCode = LoginUser.UserCode;

            #region 状态，卡号，上报日期
            if (!string.IsNullOrEmpty(cardState))
            {
                // Filtering on "6" matches cards in state 3 or 6; any other value must match
                // exactly.
                if (cardState == "6")//待科本调查问题
                {
                    conditions.Append(" AND (REPORT_CARD_STATE='3' OR REPORT_CARD_STATE='6')");
                }
                else
                {
                    conditions.Append(" AND REPORT_CARD_STATE='" + SqlText(cardState) + "'");
                }
            }
            if (!string.IsNullOrEmpty(cardNo))
            {
                // Matches the number anywhere in CARD_ID; for example, "12" also finds "0120".
                conditions.Append(" AND CARD_ID LIKE '%" + SqlText(cardNo) + "%'");
            }
            //时间段
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                // For a begin date in yyyy-mm-dd form, " 00:00:00" is appended so the whole first
                // day is included. A select_Type other than "0" or empty filters on the process
                // date instead and limits cards to states 3 and 6.
                if ((selectType == "0") || (selectType == ""))
                {
                    conditions.Append(" AND A.REPORT_DATE >= to_date('" + SqlText(text_begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    conditions.Append(" AND L.PROCESSE_DATE >= to_date('" + SqlText(text_begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                    conditions.Append("  AND A.REPORT_CARD_STATE IN (3,6)");
                }
            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                if ((selectType == "0") || (selectType == ""))
                {
                    // " 23:59:59" makes the end day inclusive. If both dates use the process date,
                    // the state limit is added twice, which does not change the result.
                    conditions.Append(" AND A.REPORT_DATE <= to_date('" + SqlText(text_end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    conditions.Append(" AND L.PROCESSE_DATE <= to_date('" + SqlText(text_end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                    conditions.Append("  AND A.REPORT_CARD_STATE IN (3,6)");
                }
            }

            #endregion
            #region 权限
            // Adds a visibility rule by permission id. "0" and "1" see only cards they reported.
            // "9" and "10" see all cards except states 10 and 30. "2" and "7" see cards tied to a
            // department. Any other id gets a condition that is always false, so no rows are
            // returned.
            switch (permission)
            {
                case "0":
                case "1": //仅限自我查询
                    ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
                    // A non-empty result replaces the user id placed inside the IN list below; an
                    // empty result keeps the login user id.
                    string SysUserId = processPageBLL.GetAllUserSysId(userId);
                    if (!string.IsNullOrEmpty(SysUserId))
                    {
                        userId = SysUserId;
                    }
                    conditions.Append(" AND A.REPORT_USER_SYS_ID IN ('" + userId + "') ");
                    break;
                case "9":
                case "10":
                    conditions.Append(" AND REPORT_CARD_STATE<>10 AND REPORT_CARD_STATE<>30 ");
                    break;
                case "2"://部门 主任/护士长
                    // A department listed by IsDept gets no extra condition here, so its users see
                    // every card the other filters allow.
                    if (!IsDept(HidLoginUserDeptId))//不是质管办
                    {
                        // Cards whose process log names the login department as processing,
                        // head-processing or duty department, and whose CARD_TYPE is at least 2,
                        // are added to the user's own cards with OR.
                        string Supervise = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + HidLoginUserDeptId
                                                         + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + HidLoginUserDeptId
                                                         + "' OR  DUTY_DEPTMENT_ID = '" + HidLoginUserDeptId
                                                         + "')  AND CARD_TYPE >= 2) ";
                        conditions.Append(" AND (A.REPORT_USER_SYS_ID IN ('" + userId + "') ").Append(Supervise.ToString()).Append(")");
                    }
                    break;
                case "7"://质量目标管理员(质管办)
                    ProcessPageBLL process = new ProcessPageBLL(hisDataObj);
                    // A non-empty mapped department replaces the login department in both the
                    // reporting-department test and the log subquery.
                    string userDeptId = process.GetDeptMaoppingHarm(userCode);
                    if (!string.IsNullOrEmpty(userDeptId))
                    {
                        HidLoginUserDeptId = userDeptId;
                    }

                    string department = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + HidLoginUserDeptId
                                                     + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + HidLoginUserDeptId
                                                     + "') OR  DUTY_DEPTMENT_ID  IN('" + HidLoginUserDeptId
                                                     + "'))  AND CARD_TYPE >= 2) ";
                    conditions.Append(" AND (A.REPORT_DAPT_ID IN('" + HidLoginUserDeptId + "')").Append(department.ToString()).Append(")");
                    break;
                default://非法
                    // 1=5 is never true, so an unknown permission gets an empty result instead of
                    // unfiltered data.
                    conditions.Append(" AND 1=5 ");
                    break;
            }
            #endregion

            return conditions.ToString();
        }

        /// <summary>
        /// 用于判断 不良事件详细信息 查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string JudgeQueryTermForDetailData(ZYXmlAjaxGet ajaxGet)
        {
            // Builds the condition text for the detail list from request fields. Most filters skip
            // empty values, and some also skip the literal text "undefined" or "null".
            StringBuilder conditions = new StringBuilder();
            string query_term = ajaxGet.GetTextValue("query_term");
            string report_dept_id = ajaxGet.GetTextValue("report_dept_id");

            //权限信息
            string userId = ajaxGet.GetTextValue("LoginUserId").Trim();
            string permission = ajaxGet.GetTextValue("LoginUserPermision").Trim();
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string HidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");

            //日期选择
            string selectType = ajaxGet.GetTextValue("select_Type");

            string CardState = ajaxGet.GetTextValue("CardState");
            string OverTime = ajaxGet.GetTextValue("OverTime");
            string UnPassReason = ajaxGet.GetTextValue("UnPassReason");
            string reportUserSysId = ajaxGet.GetTextValue("reportUserSysId");
            #region 状态、科室、超时、未通过原因、上报人
            // The literal "undefined" is skipped as well as empty text, so that value adds no
            // state filter.
            if (!string.IsNullOrEmpty(CardState) && CardState != "undefined")
            {
                conditions.Append(" AND A.REPORT_CARD_STATE='" + SqlText(CardState) + "'");
            }

            // "-1" adds no department filter. Any other non-empty id matches either W.DEPT_ID_SYS
            // or the card's reporting department.
            if (report_dept_id == "-1")//查询所有
            {

            }
            else
            {
                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    conditions.Append(" AND  (W.DEPT_ID_SYS = '" + SqlText(report_dept_id) + "' OR A.REPORT_DAPT_ID='" + SqlText(report_dept_id) + "' ) ");
                }
            }
            // Unless CardState is "30", states 10 and 30 are always excluded. Combined with the
            // filter above, asking for state "10" matches no rows.
            if (CardState != "30")//已无效卡片
            {
                conditions.Append("   AND A.REPORT_CARD_STATE not in (10,30)");
            }
            //超时方式
            if (!string.IsNullOrEmpty(OverTime))
            {
                // The date difference is in days; times 86400 gives seconds and divided by 3600
                // gives hours. For example, a report 1.25 days after the event is 30 hours, so it
                // matches OverTime "1" (over 24) but not "2" (over 48).
                if (OverTime == "1")//超24小时
                {
                    conditions.Append(@" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (OverTime == "2")//超48小时
                {
                    conditions.Append(@" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }
            //审核未通过的原因
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                conditions.Append(" and X.UNPASS_REASON LIKE '%" + SqlText(UnPassReason) + "%'");
            }
            // Same placeholder skipping; the reporter id must match exactly.
            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                conditions.Append(" AND A.REPORTER_USER_ID= '" + SqlText(reportUserSysId) + "'");
            }

            #endregion
            return conditions.ToString();
        }

        ///判断当前部门是否为质量控制科
        // return : true 是
        public bool IsDept(string hidLoginUserDeptId)
        {
            // True only when CLERadio is "0" and the login department appears in the part of
            // CLEDeptId after the first ';', split on ','. For example, "x;D1,D2" with department
            // "D2" gives true.
            bool rTn = false;
            ConfigPageBLL coB = new ConfigPageBLL(hisDataObj);
            string selectDept = "";
            if (coB.ConfigXmlSelectNode("BasisConfig", "CLERadio") == "0")
            {
                selectDept = coB.ConfigXmlSelectNode("BasisConfig", "CLEDeptId");
            }

            // When CLERadio is not "0", selectDept stays empty, splitting gives a single element,
            // and the method returns false.
            string[] arrSelectDept = selectDept.Split(';');
            if (arrSelectDept.Length > 1)
            {
                // Only the part between the first and second ';' is searched; anything after a
                // second ';' is ignored.
                arrSelectDept = arrSelectDept[1].Split(',');
            }
            else
            {
                return false;
            }

            for (int i = 0; i < arrSelectDept.Length; i++)
            {
                // Exact, case-sensitive comparison; ids with spaces around them in the config will
                // not match.
                if (hidLoginUserDeptId == arrSelectDept[i])
                {
                    rTn = true;
                    break;
                }
            }
            return rTn;
        }

        //SQL字符串转义
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside one SQL string literal; for
            // example, a'b becomes a''b. Null is returned as null, which appends as nothing.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
