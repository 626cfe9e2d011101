/*
 * Handles the outpatient adverse-event page's AJAX calls. The constructor reads the "para" request
 * value and runs one handler. Each handler reads posted fields through ZYXmlAjaxGet, calls
 * OutPatientBadEventBll and sends an XML reply through ZYXmlAjaxSend. Create and modify build the
 * record with GetOutPatientBadEventModel and pick a card state from the BasisConfig switches
 * MZRadio and MZDirector, plus the login role or the posted state. They stage their writes on one
 * Transfer, then commit with ExecuteAll or call RollbackTran. SearchData gets an SQL condition
 * fragment from one of two builders, replies with the rows as JSON and keeps the table in static
 * AbstractSubPage fields for Excel export.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using ZYHISDAL;
using System.Data;
using ZYModel.ZYAERS;
using ZYUtilTools.JsonTools;
using Newtonsoft.Json;
using ZYBLL.ProcessPage;
using ZYUtilTools;
using ZYBLL.ConfigPage;
using TelbeTo;

namespace ZYBLL.OutPatientBadEvent
{
    /// <summary>
    /// 门诊不良事件主业务类
    /// </summary>
    public class BOutPatientBadEvent : AbstractBound
    {
        #region 成员变量
        /// <summary>
        /// Set once from the page in the constructor; every handler reads its input from request
        /// and writes its reply to response, so handlers must not run before these are assigned.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;
        #endregion

        #region 构造方法
        /// <summary>
        /// All work happens while the object is constructed, so creating it answers the request; a
        /// "para" value that matches no case, including a missing one, runs nothing and sends no
        /// reply.
        /// </summary>
        public BOutPatientBadEvent(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                string para = page.Request.Params["para"];
                switch (para)
                {
                    //新增不良事件门诊数据              
                    case "AddOutBadEventData":
                        AddOutBadEventData();
                        break;
                    //根据卡片号查询不良事件报表数据
                    case "GetReportCardDataByCardNo":
                        GetReportCardDataByCardNo();
                        break;
                    //修改不良事件报表卡片方法
                    case "ModifyOutPatientEventData":
                        ModifyOutPatientEventData();
                        break;
                    case "SearchData":
                        // The static export fields are cleared before the search, so if SearchData
                        // throws before refilling them, a later export finds nothing instead of
                        // the previous search's table.
                        AbstractSubPage.ExcelDataTable = null;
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
                // Any exception from a handler is logged here and not rethrown; handlers call Send
                // as their last step, so a failing handler leaves the client without a reply.
                ErrorLog.AddErrorLog("1",ex, this.GetType().Name);
            }

        }
        #endregion
        #region 修改不良事件报表卡片方法
        /// <summary>
        /// Replies "ok" only when the bll's CancelData returns true for the posted strCardId; a
        /// blank or all-space id skips the call and replies "notok". Unlike create and modify, the
        /// bll here is built without a Transfer.
        /// </summary>
        public void CancelData()
        {
            
            //报表卡号
            ZYXmlAjaxGet ajaxGetRequest = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSendResponse = new ZYXmlAjaxSend();
            OutPatientBadEventBll outBadEventBll = new OutPatientBadEventBll(hisDataObj);
            string cardId = ajaxGetRequest.GetTextValue("strCardId");
            bool  bol = false;
            if (!string.IsNullOrEmpty(cardId.Trim()))
            {
                bol = outBadEventBll.CancelData(cardId);
            }
            ajaxSendResponse.AddTextParam("result", bol ? "ok" : "notok");
            ajaxSendResponse.Send(response);
        }

        /// <summary>
        /// 新增不良事件门诊数据
        /// </summary>
        public void AddOutBadEventData()
        {
            ZYXmlAjaxGet ajaxGetRequest = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSendResponse = new ZYXmlAjaxSend();

            bool result = false;
            
            // Login role code; in the branches below, "7" and "2" get their own starting states
            // and every other role falls to the last branch.
            string postType = LoginPermissionId;
            
            //不良事件Model
            OUT_PATIENT_BADEVENT badEventModel = GetOutPatientBadEventModel(ajaxGetRequest);
            //是否直出
            ConfigPageBLL conBLL = new ConfigPageBLL(hisDataObj);
            string SwitchBasis = conBLL.ConfigXmlSelectNode("BasisConfig", "MZRadio");
            string SwitchRadio = conBLL.ConfigXmlSelectNode("BasisConfig", "MZDirector");
            string cardState = ajaxGetRequest.GetTextValue("CardState");
            // With MZRadio "0", role "7" always gets 审核中 and role "2" gets 科室已审核 whatever
            // MZDirector is; other roles get 已上报 when MZDirector is "1" and the raw state 22
            // otherwise. Any other MZRadio gives 科室整改中. Example: MZRadio "0", MZDirector "2", role
            // "5" ends with state 22.
            if (SwitchBasis =="0")  //门诊不良事件制卡不启用主办单位审核
            {
                if (SwitchRadio =="1")  //启用省局直接审核
                {
                    if (postType == "7")
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.审核中);
                    }
                    else if (postType == "2")
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.科室已审核);
                    }
                    else
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.已上报);
                    }

                }
                else
                {
                    if (postType == "7")
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.审核中);
                    }
                    else if (postType == "2")
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.科室已审核);
                    }
                    else
                    {
                        badEventModel.REPORT_CARD_STATE = Convert.ToDecimal(22);
                    }
                }
                

            }
            else
            {
                badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.科室整改中);

            }

            // Saving without submitting overrides all of the branches above with 填报中, whatever the
            // config or role.
            if (cardState == "SaveNotSubmit")
            {
                badEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.填报中);
            }
            // The report date is the server time at save, not a posted value.
            badEventModel.REPORT_DATE = DateTime.Now;
            // The same Transfer is handed to the bll so that SaveData's work and the later
            // ExecuteAll or RollbackTran act on one unit. The reply is "ok" only when both
            // SaveData and ExecuteAll return true.
            ZYUtilTools.Transfer tansfer = new ZYUtilTools.Transfer();
            OutPatientBadEventBll outBadEventBll = new OutPatientBadEventBll(tansfer, hisDataObj);
            try
            {
                result = outBadEventBll.SaveData(badEventModel);
                
                if (result)
                {
                    result = tansfer.ExecuteAll();
                    if (!result)
                    {
                        // A false commit is turned into an exception so the catch below rolls back
                        // and reports "notok"; the message text is not sent to the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    //回滚事务
                    tansfer.RollbackTran();
                }
            }
            catch (Exception)
            { 
                result = false;
                tansfer.RollbackTran();
            }
            ajaxSendResponse.AddTextParam("result", result ? "ok" : "notok");
            // CARD_NO is never filled from the request by GetOutPatientBadEventModel, so any value
            // here was set on the model after it was built; it is sent even when result is
            // "notok".
            ajaxSendResponse.AddTextParam("cardNo", badEventModel.CARD_NO);
            ajaxSendResponse.Send(response);
        }

        /// <summary>
        /// 修改不良事件门诊数据
        /// </summary>
        public void ModifyOutPatientEventData()
        {
            // Updates an existing card named by the posted CARD_NO; an empty card number skips all
            // database work and the reply is "notok".
            ZYXmlAjaxGet ajaxGetRequest = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSendResponse = new ZYXmlAjaxSend();

            bool result = false;
            //不良事件报表Model
            OUT_PATIENT_BADEVENT bodEventModel = GetOutPatientBadEventModel(ajaxGetRequest);
            //接收修改了的报表卡片状态
            string cardState = ajaxGetRequest.GetTextValue("CardState");
            //制卡号
            string CardNo = ajaxGetRequest.GetTextValue("CARD_NO");
            //将制卡号加载到对象中
            bodEventModel.CARD_NO = CardNo;
            // Only posted states "10" and "2" are copied into the model. Any other CardState keeps
            // the default from GetOutPatientBadEventModel: for example "23" keeps the
            // config-derived state, and "SaveNotSubmit" keeps 填报中.
            if (cardState == "10" || cardState == "2")
            {
                bodEventModel.REPORT_CARD_STATE = Convert.ToDecimal(cardState);
            }
            ZYUtilTools.Transfer tansfer = new ZYUtilTools.Transfer();
            OutPatientBadEventBll outBadEventBll = new OutPatientBadEventBll(tansfer, hisDataObj);
            if (!string.IsNullOrEmpty(bodEventModel.CARD_NO))
            {
                try
                {
                    // The field update result seeds result, and each later step is folded in with
                    // result ? step : false. A later call still runs after an earlier failure, but
                    // the first false decides the outcome and leads to rollback.
                    result = outBadEventBll.ModifyOutPatientEventData(bodEventModel);
                    //修改报表状态
                    bool updateState=false;
                    //插入流程表
                    bool addProcess = false;
                    if (!string.IsNullOrEmpty(cardState))
                    {
                        if (cardState == "10" || cardState == "2")
                        {
                            ConfigPageBLL conBLL = new ConfigPageBLL(hisDataObj);
                            string SwitchBasis = conBLL.ConfigXmlSelectNode("BasisConfig", "MZRadio");
                            string SwitchRadio = conBLL.ConfigXmlSelectNode("BasisConfig", "MZDirector");
                            // Config only changes the state when CardState is "2" and MZRadio is
                            // "0": MZDirector "1" or "2" gives 已上报, anything else gives 审核中. For
                            // state "10", or when MZRadio is not "0", the posted number is kept.
                            // Example: CardState "2", MZRadio "0", MZDirector "0" gives 审核中.
                            if (SwitchBasis == "0")  //门诊不良事件制卡不启用主办单位审核
                            {
                                if (cardState == "2")
                                {//门诊不良事件 科长职别为2 作为登录去制卡
                                    if (SwitchRadio =="2")
                                    {
                                        bodEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.已上报);

                                    }
                                    else if (SwitchRadio =="1")
                                    {
                                        bodEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.已上报);
                                    }
                                    else
                                    {
                                       bodEventModel.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.审核中);  
                                    }
                                }
                            }
                            // Writes the chosen state for this card through UpdateCardState on the
                            // same Transfer, so it is committed or rolled back together with the
                            // field update.
                            updateState = outBadEventBll.UpdateCardState(bodEventModel.CARD_NO, 10, Convert.ToDecimal(bodEventModel.REPORT_CARD_STATE), "", "");
                            result = result ? updateState : false;
                        }

                        // Process rows are added only while all earlier steps succeeded, and only
                        // for states "23" and "2". State "23" reaches here without the state
                        // update above, while "10" gets the state update but no process row.
                        if (result&&(cardState == "23" || cardState == "2"))
                        {
                            addProcess = outBadEventBll.AddProcessDataWhenAddCard(bodEventModel);
                            result = result ? addProcess : false;
                        }

                    }
                    
                    if (result)
                    {
                        result = tansfer.ExecuteAll();
                        if (!result)
                        {
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        //回滚事务
                        tansfer.RollbackTran();
                    }
                }
                catch (Exception)
                {
                    result = false;
                    tansfer.RollbackTran();
                }
            }
            // Modify replies with result only; unlike create, it returns no card number.
            ajaxSendResponse.AddTextParam("result", result ? "ok" : "notok");
            ajaxSendResponse.Send(response);
        }


        /// <summary>
        /// 根据卡片号查询卡片数据
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            // Replies result "1" with the first table's rows as "list" when the card is found,
            // otherwise "0". A blank card number or "0" skips the lookup and counts as not found.
            ZYXmlAjaxGet ajaxGetRequest = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSendResponse = new ZYXmlAjaxSend();
            OutPatientBadEventBll outBadEventBll = new OutPatientBadEventBll(hisDataObj);
            string cardNo = ajaxGetRequest.GetTextValue("cardNo");
            DataSet ds = null;
            if (!string.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")
            {
                ds = outBadEventBll.GetReportCardDataByCardNo(cardNo);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSendResponse.AddTextParam("result", "1");
                ajaxSendResponse.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                ajaxSendResponse.AddTextParam("result", "0");
            }
            //释放资源
            if (ds != null)
            {
                ds.Dispose();
            }
            ajaxSendResponse.Send(response);
        }
        #endregion
        #region 获取门诊不良事件对象
        
        /// <summary>
        /// 获取门诊事件报表对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public OUT_PATIENT_BADEVENT GetOutPatientBadEventModel(ZYXmlAjaxGet ajaxGet)
        {
            // Builds an unsaved record from the posted form fields and a default card state; both
            // create and modify start from it and may overwrite the state.
            OUT_PATIENT_BADEVENT outBadEventModle = new OUT_PATIENT_BADEVENT();

            string cardState = ajaxGet.GetTextValue("CardState");
            
            ConfigPageBLL conBLL = new ConfigPageBLL(hisDataObj);
            string SwitchBasis = conBLL.ConfigXmlSelectNode("BasisConfig", "MZRadio");
            string SwitchRadio = conBLL.ConfigXmlSelectNode("BasisConfig", "MZDirector");
            // Uses the same config switches as create but ignores the role. MZRadio "0" with
            // MZDirector "1" gives 已上报, MZRadio "0" with anything else gives 22, and any other
            // MZRadio gives 科室整改中; a "SaveNotSubmit" post then becomes 填报中.
            if (SwitchBasis == "0")  //门诊不良事件制卡不启用主办单位审核
            {
                if (SwitchRadio=="1") //启用省局直接审核
                {
                    outBadEventModle.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.已上报);  
                }
                else
                {
                    outBadEventModle.REPORT_CARD_STATE = Convert.ToDecimal(22);  
                }
                

            }
            else
            {
                outBadEventModle.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.科室整改中);

            }

            if (cardState == "SaveNotSubmit")
            {
                outBadEventModle.REPORT_CARD_STATE = Convert.ToDecimal((int)ReportCardState.填报中);
            }
            outBadEventModle.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            outBadEventModle.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosCode");
            outBadEventModle.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            outBadEventModle.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");
            outBadEventModle.PAT_SEXNAME = ajaxGet.GetTextValue("patSexName");
            outBadEventModle.PAT_AGE = ajaxGet.GetTextValue("patAge");
            outBadEventModle.PROFESSION = ajaxGet.GetTextValue("Profession");
            outBadEventModle.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            outBadEventModle.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            // An empty EventDate stores null. A non-empty text that Convert.ToDateTime cannot
            // parse throws; since both callers build the model outside their try blocks, the
            // constructor logs the error and no reply is sent.
            string happenDateStr = ajaxGet.GetTextValue("EventDate");
            if (!string.IsNullOrEmpty(happenDateStr))
            {
                outBadEventModle.EVENT_DATE = Convert.ToDateTime(happenDateStr);
            }
            else
            {
                outBadEventModle.EVENT_DATE = null;
            }
            outBadEventModle.EVENT_DATETYPE = ajaxGet.GetTextValue("EventDateType");
            outBadEventModle.EVENT_PLACE_CHILD = ajaxGet.GetTextValue("EventPlace");
            outBadEventModle.EVENT_PLACE_OTHER = ajaxGet.GetTextValue("OtherEventPlace");
            outBadEventModle.EVENT_PASS = ajaxGet.GetTextValue("EventPass");
            // Numeric fields map an empty string to 0 and otherwise use Convert.ToDecimal, so "3"
            // becomes 3, while non-numeric text throws out of the handler to the constructor's
            // log.
            outBadEventModle.EVENT_GRATE = Convert.ToString(ajaxGet.GetTextValue("EventGrate")) == "" ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrate"));
            outBadEventModle.EVENT_GRATE_CHILD = Convert.ToString(ajaxGet.GetTextValue("EventGrateChild")) == "" ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));
            outBadEventModle.EVENT_GRATE_CHILD_NODES = Convert.ToString(ajaxGet.GetTextValue("EventGrateChildNodes")) == "" ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));
            outBadEventModle.EVENT_TYPE = ajaxGet.GetTextValue("EventTypeKind");
            outBadEventModle.EVENT_TYPE_OTHER = ajaxGet.GetTextValue("OtherEventType");
            outBadEventModle.BAD_CONSEQUENCE = ajaxGet.GetTextValue("BadConsequence");
            outBadEventModle.HAS_BAD_CONSEQUENCE = ajaxGet.GetTextValue("HasBadConsequence");
            outBadEventModle.ISQUALIFIED = ajaxGet.GetTextValue("isqualified");
            outBadEventModle.REMEDY_METHOD = ajaxGet.GetTextValue("RemedyMethod");
            outBadEventModle.PAT_NAME = ajaxGet.GetTextValue("patName");
            outBadEventModle.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
            outBadEventModle.IN_PEOPLE = ajaxGet.GetTextValue("InPeople");
            outBadEventModle.ELEVANT_FACTOR = ajaxGet.GetTextValue("RelevantFactor");
            outBadEventModle.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDept");
            outBadEventModle.REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");
            outBadEventModle.REPORT_POSITION = Convert.ToString(ajaxGet.GetTextValue("ReportPosition")) == "" ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportPosition"));
            outBadEventModle.REPORT_POSITION_OTHER = ajaxGet.GetTextValue("OtherReporterPostType");
            outBadEventModle.REPORT_TITLE_PARENT_ID = Convert.ToString(ajaxGet.GetTextValue("ReportTitle")) == "" ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportTitle"));
            outBadEventModle.REPORT_TITLE_CHILD = ajaxGet.GetTextValue("ReportTitleChild");
            outBadEventModle.REPORT_TITLE_OTHER = ajaxGet.GetTextValue("otherReportTitle");
            outBadEventModle.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            outBadEventModle.REPORTER = ajaxGet.GetTextValue("Reporter");
            return outBadEventModle;
        }
        #endregion

        #region 查询流程数据
        /// <summary>
        /// The detail builder is used only when pageType is exactly "CheckDetailData"; any other
        /// value, including none, uses the stage builder. OverTimeDeal is passed on unchanged.
        /// </summary>
        private void SearchData()
        {
            ZYXmlAjaxGet ajaxGetRequest = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSendResponse = new ZYXmlAjaxSend();
            string pageType = ajaxGetRequest.GetTextValue("pageType");
            string overTimeDeal = ajaxGetRequest.GetTextValue("OverTimeDeal");
            OutPatientBadEventBll badBLL = new OutPatientBadEventBll(hisDataObj);
            DataTable dt = null;
            if (pageType == "CheckDetailData")
            {
                // Tables[0] is read straight from the query result, so IntegratedQuery has to
                // return at least one table for this line to succeed.
                dt = badBLL.IntegratedQuery(JudgeQueryTermForDetailData(ajaxGetRequest).ToString(),overTimeDeal).Tables[0];
            }
            else
            {
                dt = badBLL.IntegratedQuery(JudgeQueryTermForStage(ajaxGetRequest).ToString(),overTimeDeal).Tables[0];
            
            } 
            string json = "";
            if (dt != null)
            {
                //通过DataTables得到json数据
                json = CCSSearch.GetJsonByDataTable(dt);
            }

            //用于导出Excel
            AbstractSubPage.ExcelDataTable = dt;
            // The table and the posted column list stay in static AbstractSubPage fields for a
            // later Excel export. Every search replaces them, and static fields are shared by all
            // requests in the application.
            AbstractSubPage.ExcelColumns = ajaxGetRequest.GetTextValue("excelColumns");

            //追加返回的文本参数
            ajaxSendResponse.AddTextParam("list", json);
            //推送XML数据到浏览器
            ajaxSendResponse.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside its quoted SQL literal, for example
            // it's becomes it''s. Null is returned as null, so the callers' IsNullOrEmpty checks
            // still treat it as absent.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取阶段汇总分析页面的查询条件
        /// </summary>
        public string JudgeQueryTermForStage(ZYXmlAjaxGet ajaxGet)
        {
            // Each piece starts with " AND ", so the caller must append the result after an
            // existing WHERE condition. Even with no form filters set, the role switch below still
            // adds a condition.
            StringBuilder queryTerm = new StringBuilder();

            string deptName = EscapeSql(ajaxGet.GetTextValue("deptName"));//上报科室ID

            if (!string.IsNullOrEmpty(deptName))
            {
                queryTerm.Append(" AND A.REPORT_DAPT_ID = '" + deptName + "'");
            }
            string text_begin_date = EscapeSql(ajaxGet.GetTextValue("text_begin_date"));//报表开始时间
            string text_end_date = EscapeSql(ajaxGet.GetTextValue("text_end_date"));//报表结束时间
            // This builder takes the user id, department and user code from the login session,
            // whereas the detail builder reads the user from the posted form.
            string LoginUserId = EscapeSql(hisDataObj.UserSysId);  //护士用户编号 SSign
            string LoginUserPermision = LoginPermissionId;  //护士工作角色编码
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");  //上报者所在部门ID
            string hidLoginUserDeptId = EscapeSql(hisDataObj.DeptId); //登陆用户科室ID
            string card_no = EscapeSql(ajaxGet.GetTextValue("card_no"));//制卡号
            string CardState = EscapeSql(ajaxGet.GetTextValue("CardState"));
            string select_Type = ajaxGet.GetTextValue("select_Type");
            string hidLoginUserCode = EscapeSql(LoginUser.UserCode);  //登录用户工号
            // Asking for state "6" also matches state 3; any other value must match exactly.
            if (!string.IsNullOrEmpty(CardState))
            {
                if (CardState == "6")
                {
                    queryTerm.Append(" AND (REPORT_CARD_STATE='3' OR REPORT_CARD_STATE='6')");
                }
                else
                {
                    queryTerm.Append(" AND REPORT_CARD_STATE='" + CardState + "'");
                }
            }

            if (!string.IsNullOrEmpty(card_no))
            {
                queryTerm.Append(" AND CARD_ID LIKE '%" + card_no + "%'");
            }
            // select_Type "0" or empty filters on the report date; any other value filters on the
            // process log date L.PROCESSE_DATE and limits cards to states 3 and 6. The start date
            // gets 00:00:00 and the end date 23:59:59, so both end days are fully included.
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                if (select_Type=="0" ||select_Type=="")
                {
                    queryTerm.Append(" AND A.REPORT_DATE >= to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    queryTerm.Append(" AND L.PROCESSE_DATE >= to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                    queryTerm.Append("  AND A.REPORT_CARD_STATE IN (3,6)");
                }
            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                if (select_Type=="0" || select_Type=="")
                {
                    queryTerm.Append(" AND A.REPORT_DATE <= to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    queryTerm.Append(" AND L.PROCESSE_DATE <= to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                    queryTerm.Append("  AND A.REPORT_CARD_STATE IN (3,6)");
                }
            }
            // The login role decides which cards are visible. "0" and "1" see their own reports,
            // "9" and "10" see everything except states 10 and 30, "2" and "7" are limited by
            // department, and any other role gets 1=5, which matches no row.
            switch (LoginUserPermision)
            {
                case "0":
                case "1":
                    ProcessPageBLL processpageBLL = new ProcessPageBLL(hisDataObj);
                    // When non-empty, the merged result replaces the single id inside IN ('...').
                    // For several ids to match, the returned text must already hold them joined
                    // with ','.
                    string mergeSysStrs = processpageBLL.GetAllUserSysId(LoginUserId);
                    if (!string.IsNullOrEmpty(mergeSysStrs))
                    {
                        LoginUserId = mergeSysStrs;
                    }
                    queryTerm.Append(" AND A.REPORT_USER_SYS_ID IN ('" + LoginUserId + "') ");
                    break;
                case "9":
                case "10":
                    queryTerm.Append(" AND REPORT_CARD_STATE<>10 AND REPORT_CARD_STATE<>30 ");
                    break;
                case "2":
                    // A role "2" user whose department is in the MZDeptId list gets no extra
                    // condition. Other role "2" users see cards they reported, or cards whose
                    // process log names their department as processing, head processing or duty
                    // department with CARD_TYPE of at least 2.
                    if (IsDept(hidLoginUserDeptId) == false)
                    {

                        queryTerm.Append(" AND (A.REPORTER_USER_ID IN ('" + LoginUserId + "') "
                        + " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO "
                        + " FROM DATA_PROCESSING_LOG "
                        + " WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "'"
                        + " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "'"
                        + " OR  DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "')"
                        + "  AND CARD_TYPE >= 2) " + ")");
                    }
                    break;
                case "7":
                    ProcessPageBLL processpageBLL2 = new ProcessPageBLL(hisDataObj);

                    // Role "7" widens from the login department to the departments mapped to the
                    // user's code, and uses the same IN ('...') form as role "0" and "1".
                    string mergeDeptStrs = processpageBLL2.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(mergeDeptStrs))
                    {
                        hidLoginUserDeptId = mergeDeptStrs;
                    }
                    queryTerm.Append(" AND (A.REPORT_DAPT_ID IN('" + hidLoginUserDeptId + "')"
                         + " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO "
                        + " FROM DATA_PROCESSING_LOG "
                        + " WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')"
                         + " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')"
                         + " OR  DUTY_DEPTMENT_ID  IN('" + hidLoginUserDeptId + "'))"
                         + "  AND CARD_TYPE >= 2) " + ")");
                    break;
                default:
                    // Any other role gets a condition that is always false, so the search returns
                    // no rows.
                    queryTerm.Append(" AND 1=5 ");
                    break;
            }
            return queryTerm.ToString();
        }

        /// <summary>
        /// 获取明细分析页面的查询条件
        /// </summary>
        public string JudgeQueryTermForDetailData(ZYXmlAjaxGet ajaxGet)
        {
            #region 接受参数值
            // Builds the detail page filter from posted values. The reporter filter at the end
            // uses the posted LoginUserId, not the session user.
            StringBuilder queryTerm = new StringBuilder();
            #region 接收页面参数
            string query_term = ajaxGet.GetTextValue("query_term");
            string report_dept_id = EscapeSql(ajaxGet.GetTextValue("report_dept_id"));//（科室筛选）
            string event_grate = EscapeSql(ajaxGet.GetTextValue("event_grate"));//（不良事件表级筛选, 输入1、2、3、4、5、6、7分别对应不良事件的Ⅰ级、Ⅱ级、Ⅲ级、Ⅳ级、一般不良事件、较大不良事件、重大不良事件）
            string grate_title_name = ajaxGet.GetTextValue("grate_title_name");//（报表职称筛选 严重类型 输入all—全部、1—医生、2—护士、3—“药师、技师、医技、研究生及以上学历”、4—“管理人员”、5—“工人、后勤服务”）
            string LoginUserId = ajaxGet.GetTextValue("LoginUserId").Trim();  //护士用户编号 SSign
            string LoginUserPermision = ajaxGet.GetTextValue("LoginUserPermision").Trim();  //护士工作角色编码
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");  //上报者所在部门ID
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId"); //登陆用户科室ID
            string select_Type = ajaxGet.GetTextValue("select_Type");   //（时间筛选）
            string CardState = EscapeSql(ajaxGet.GetTextValue("CardState"));
            string OverTime = ajaxGet.GetTextValue("OverTime");   //（时限筛选）
            string UnPassReason = EscapeSql(ajaxGet.GetTextValue("UnPassReason")); //（退卡原因）
            string ReportUserId = EscapeSql(ajaxGet.GetTextValue("LoginUserId")); //（上报人员SSign）
            #endregion
            #region 拼接SQL条件
            // The text "undefined" counts as no state filter.
            if (!string.IsNullOrEmpty(CardState) && CardState != "undefined")
            {
                queryTerm.Append(" AND A.REPORT_CARD_STATE='" + CardState + "'");
            }
            // Any select_Type other than "0", including an empty one, keeps only states 3 and 6
            // that have a duty department in the process log. In the stage builder, by contrast,
            // an empty value means filtering by report date.
            if(select_Type!="0")
            {
                queryTerm.Append(" AND A.REPORT_CARD_STATE IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }
            // report_dept_id "-1" skips the department filter. event_grate is then matched against
            // REPORT_POSITION instead of EVENT_GRATE, and the severity and title filters below are
            // not applied.
            if (report_dept_id == "-1")
            {
                if (!string.IsNullOrEmpty(event_grate))
                {
                    queryTerm.Append(" AND A.REPORT_POSITION='" + event_grate + "'");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    queryTerm.Append(" AND  (W.DEPT_ID_SYS = '" + report_dept_id + "' OR A.REPORT_DAPT_ID='" + report_dept_id + "' ) ");
                }
                
                // event_grate values 6, 7 and 8 all match EVENT_GRATE 2; any other non-empty value
                // matches EVENT_GRATE directly.
                if (!string.IsNullOrEmpty(event_grate)
                   && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {
                    queryTerm.Append(" AND EVENT_GRATE='2'");

                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        queryTerm.Append(" AND EVENT_GRATE='" + event_grate + "'");
                    }
                }
                //报表卡级别是1-3   运用 报表职称筛选
                if (grate_title_name == "all")
                {
                }
                else if (grate_title_name == "1")
                {
                    // Title "1" matches positions 1 and 2, "2" matches position 3, and "all" adds
                    // nothing. The words 轻度, 中度 and 重度 instead filter EVENT_GRATE_CHILD to 6, 7
                    // and 8, and any other text adds no condition.
                    queryTerm.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                }
                else if (grate_title_name == "2")
                {
                    queryTerm.Append(" AND A.REPORT_POSITION=3 ");
                }
                else
                {
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "轻度")
                    {
                        queryTerm.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "中度")
                    {
                        queryTerm.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "重度")
                    {
                        queryTerm.Append(" AND EVENT_GRATE_CHILD='8'");
                    }
                }
            }


            // States 10 and 30 are excluded unless state "30" itself was requested; together with
            // a requested state "10", this condition leaves no rows.
            if (CardState != "30")
            {
                queryTerm.Append("   AND A.REPORT_CARD_STATE not in (10,30)");
            }
            if (!string.IsNullOrEmpty(OverTime))
            {
                //OverTime=1 查询上报超时(事发时间-上报时间超过24)的报表
                if (OverTime == "1")
                {
                    // The date difference is in days; multiplying to seconds, rounding, then
                    // dividing by 3600 gives hours. Example: 1.5 days is 129600 seconds, or 36
                    // hours, which passes the >24 test but not the >48 one.
                    queryTerm.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                //OverTime=2 查询上报超时(事发时间-上报时间超过48)的报表
                if (OverTime == "2")
                {
                    queryTerm.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }
            // The texts "undefined" and "null" count as no filter, like an empty value.
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                queryTerm.Append(" and X.UNPASS_REASON LIKE '%" + UnPassReason + "%'");
            }

            if (!string.IsNullOrEmpty(ReportUserId) && ReportUserId != "undefined" && ReportUserId != "null")
            {
                // Limits the detail query to a single reporter whenever the page posts a
                // LoginUserId.
                queryTerm.Append(" AND A.REPORT_USER_SYS_ID= '" + ReportUserId + "'");
            }
            #endregion
            #endregion

            return queryTerm.ToString();
        }

        /// <summary>
        /// Returns true when the department id appears in the MZDeptId config value, which is read
        /// only when MZRadio is "0". Only the part after the first ';' is used, as a comma list,
        /// compared exactly with no trimming. For example "x;12,15" matches "12" or "15"; a value
        /// with no ';', or MZRadio not "0", gives false.
        /// </summary>
        public bool IsDept(string hidLoginUserDeptId)
        {
            bool result = false;
            //判断是否开通质控科室
            string Qlevel4 = "";

            ConfigPageBLL conBLL = new ConfigPageBLL(hisDataObj);
            if (conBLL.ConfigXmlSelectNode("BasisConfig", "MZRadio") == "0")
            {
                Qlevel4 = conBLL.ConfigXmlSelectNode("BasisConfig", "MZDeptId");
            }
            string[] ResultArrayIds = Qlevel4.Split(';');
            string[] qualityIds;
            if (ResultArrayIds.Length > 1)
            {
                qualityIds = ResultArrayIds[1].Split(',');
            }
            else
            {
                return false;
            }
            for (int i = 0; i < qualityIds.Length; i++)
            {
                if (hidLoginUserDeptId == qualityIds[i])
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}
