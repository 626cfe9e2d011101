/*
 * Handles the browser's AJAX requests for high-risk pressure sore report cards: adding, updating,
 * auditing, cancelling, changing a card's state, loading a card, searching and reading a patient's
 * report history. The constructor keeps the page's request and response, then runs one handler
 * chosen by the "para" parameter. Each handler reads form values through ZYXmlAjaxGet, calls
 * HighRiskPressureSoresBLL and writes its reply through ZYXmlAjaxSend. Add, update and audit share
 * one pattern: the BLL queues its statements on a Transfer, ExecuteAll commits them, and
 * RollbackTran undoes them when the BLL returns false or anything throws. The search also stores
 * its result table and requested columns on AbstractSubPage for a later Excel export.
 */
using System;
using TelbeTo;
using ZYHISDAL;
using System.Data;
using System.Web;
using ZYUtilTools;
using Newtonsoft.Json;
using System.Text;
using System.Linq;
using ZYUtilTools.JsonTools;

namespace ZYBLL.HighRiskPressureSores
{
    /// <summary>
    /// 处理高危压疮操作
    /// </summary>
    public class BHighRiskPressureSores : AbstractBound
    {
        /// <summary>
        /// Set by the constructor before any handler runs; every handler reads its input from
        /// request and writes its reply to response.
        /// </summary>
        private HttpRequest request = null;
        private HttpResponse response = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">后台页面</param>
        public BHighRiskPressureSores(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // Only one handler runs per request. A missing or unknown "para" sends nothing. An
                // exception that escapes a handler is logged here and not rethrown, so if it
                // happens before Send the client gets no reply.
                switch (page.Request.Params["para"])
                {
                    case "AddHighRiskPressureSores":
                        AddHighRiskPressureSores();
                        break;
                    case "GetReportCardDataByCardNo":
                        GetReportCardDataByCardNo();
                        break;
                    case "SearchEventData":
                        // The cached export data is cleared before searching, so a search that
                        // throws leaves the cache empty rather than holding an earlier result.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchEventData();
                        break;
                    case "UpdateHighRiskPressureSores":
                        UpdateHighRiskPressureSores();
                        break;
                    case "CancelEventData":
                        CancelEventData();
                        break;
                    case "UpdateCardState":
                        UpdateCardState();
                        break;

                    case "AuditeHighRiskPressureSores":
                        AuditeHighRiskPressureSores();
                        break;
                    case "GetReportHistory":
                        GetReportHistory();
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }
        }

        #region 处理客户端请求
        //增加一张卡
        public void AddHighRiskPressureSores()
        {
            // The model is built before the try block, so a bad date or number in the form throws
            // out to the constructor's catch and no "result" is sent.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            Model.HIGH_RISK_PRESSURE_SORES model = GetHighRiskPressureSoresModel(ajaxGet);
            ZYUtilTools.Transfer transfer = new Transfer();
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(transfer, hisDataObj);
            string returnData = string.Empty;
            bool b;
            try
            {
                // The BLL only queues work on the transfer here. A false return means the card was
                // not accepted, and the queued work is rolled back.
                b = bll.AddHighRiskPressureSoresDatas(model);
                if (b)
                {
                    // ExecuteAll commits the queued statements. GetHighRiskPressureSoresModel
                    // never sets CARD_NO, so the number sent back after "ok," is whatever the add
                    // call left on the model.
                    if (transfer.ExecuteAll())
                    {
                        returnData ="ok,"+ model.CARD_NO;
                        //加入发送短信队列
                        try
                        {
                            // The text message is queued only after the commit. Its exceptions are
                            // swallowed, so a messaging failure cannot turn a saved card into a
                            // "notok" reply.
                            ZYBLL.ProcessPage.ProcessPageBLL MesBll = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                            MesBll.SendMessageToPhone("9");
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        returnData = "notok";
                        // The throw goes to the catch below, which rolls back and keeps the
                        // "notok" reply. The message text is not sent to the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    returnData = "notok";
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from ExecuteAll, rolls back and replies "notok".
                // Nothing is logged here, unlike the audit handler.
                transfer.RollbackTran();
                returnData = "notok";
            }
            // The client receives a single text parameter, "result": "ok,<card number>" or
            // "notok".
            xmlAjaxSend.AddTextParam("result", returnData);
            xmlAjaxSend.Send(response);
        }

        //更新数据
        public void UpdateHighRiskPressureSores()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            
            Model.HIGH_RISK_PRESSURE_SORES model = GetHighRiskPressureSoresModel(ajaxGet);
            // CARD_NO must be set here because the shared model builder leaves it empty, and the
            // update finds its row by this number.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(transfer, hisDataObj);
            string returnData = string.Empty;
            bool b = false;
            try
            {
                //传入的参数为2时则表示审核直接通过
                if (ajaxGet.GetTextValue("examineAndVerify") == "2")
                {
                    // Both calls queue on the same transfer, so the update and the audit to state
                    // "3" commit together or not at all. The && skips queuing the audit when the
                    // update returns false. The reviewer, reason, department and time are passed
                    // as null.
                    b = bll.UpdateHighRiskPressureSoresByCardNo(model) && bll.AuditeHighRiskPressureSores(model.CARD_NO.ToString(), "3", null, null, null, null, null, null);
                }
                else
                {
                    b = bll.UpdateHighRiskPressureSoresByCardNo(model);
                }
                if (b)
                {
                    // On failure this follows the add handler: a false return or a failed commit
                    // rolls back and replies "notok".
                    if (transfer.ExecuteAll())
                    {
                        returnData = "ok,"+ model.CARD_NO;
                    }
                    else
                    {
                        returnData = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    returnData = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                returnData = "notok";
            }
            xmlAjaxSend.AddTextParam("result", returnData);
            xmlAjaxSend.Send(response);
        }
        //根据卡号查找其信息
        public void GetReportCardDataByCardNo()
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            // This is a read-only call, so the BLL is built without a Transfer. Only the first
            // table of the result goes back, as the collection "list".
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(this.hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = bll.GetHighRiskPressureSoresDataByCardNo(cardNo);
            xmlAjaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            xmlAjaxSend.Send(response);
        }
        public void SearchEventData() 
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(this.hisDataObj);
            // The fragment returned begins with " AND" conditions, and the BLL attaches it to its
            // own query.
            strSql = QueryCommonTerm(ajaxGet);             
            DataSet ds = bll.SearchHighRiskPressureSoresData(strSql.ToString());
            // The client receives the rows as JSON text, not as an XML collection.
            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            // AbstractSubPage members are reached through the type name, so they are static. They
            // hold the table from the most recent search for any later export, along with the
            // client's column list.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ds.Dispose();            
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// 组装查询语句
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public StringBuilder QueryCommonTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Each condition is appended with a leading AND. With no filters the fragment is empty
            // and the caller's query runs unrestricted except for the permission scope below.
            StringBuilder sb = new StringBuilder();
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string loginUser = ajaxGet.GetTextValue("userSysId");
            // Convert.ToDecimal throws FormatException on an empty or non-numeric Permission
            // value, which aborts the whole search.
            decimal permission = Convert.ToDecimal(ajaxGet.GetTextValue("Permission"));
            string deptId = ajaxGet.GetTextValue("userBelongToDept");
            string localDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string localAccount = ajaxGet.GetTextValue("hidLoginUserCode");
            string cardState = ajaxGet.GetTextValue("CardState");
            string xmOrzyh = ajaxGet.GetTextValue("input_xmOrzyh");
 
            if (!string.IsNullOrEmpty(cardState))
            {
                // Single quotes are doubled before the value goes inside a SQL string literal.
                sb.Append(" AND A.EXAMINE_VERIFY ='"+EscapeSqlValue(cardState)+"'");
            }

            // The date range is applied only when there is no name or inpatient-code search text,
            // so a text search covers all report dates.
            if (!string.IsNullOrEmpty(beginDate) && string.IsNullOrEmpty(xmOrzyh))
            {
                // The date is parsed and reformatted to match the Oracle mask 'yyyy-mm-dd
                // hh24:mi:ss'. Text that will not parse throws here.
                sb.Append(" AND a.REPORT_DATE>=to_date('"+Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss")+"','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(endDate) && string.IsNullOrEmpty(xmOrzyh))
            {
                // The end bound is exclusive at the start of the next day. An end of day D
                // 00:00:00 becomes REPORT_DATE < D+1 00:00:00, so every report made on day D is
                // included.
                endDate = Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
                sb.Append(" AND a.REPORT_DATE<to_date('" + endDate + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(xmOrzyh))
            {
                // A substring match on either the patient name or the inpatient code: input "12"
                // matches any code or name containing "12".
                sb.Append(" and (PAT_NAME like '%"+EscapeSqlValue(xmOrzyh)+"%' or PAT_IN_HOS_CODE like '%"+EscapeSqlValue(xmOrzyh)+"%')");
            }
            // The row scope comes from the logged-in user's LoginPermissionId, not from the
            // Permission form value. "0" limits rows to the user's own reports, "1" to the user's
            // department, and "2" to an optional department chosen in the form. Any other value
            // adds no scope condition.
            string permissionStr = LoginPermissionId;
            switch (permissionStr)
            {
                case "0"://个人
                    string loginUserSysId = hisDataObj.UserSysId;
                    sb.Append(" AND REPORT_USER_SYS_ID='" + EscapeSqlValue(loginUserSysId) + "'");
                    break;
                case "1"://科室
                    string loginUserDeptId = hisDataObj.DeptId;
                    sb.Append(" AND REPORT_DEPT_ID='" + EscapeSqlValue(loginUserDeptId) + "'");
                    break;
                case "2"://科室
                    string selectZydept = ajaxGet.GetTextValue("select_ZyDept");
                    if (!string.IsNullOrEmpty(selectZydept))
                    {
                        sb.Append(" AND REPORT_DEPT_ID='" + EscapeSqlValue(selectZydept) + "'");
                    }
                    break;
            }
            
            return sb;
        }

        //作废数据
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            HighRiskPressureSoresBLL CBusiness = new HighRiskPressureSoresBLL(this.hisDataObj);
            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            // This runs directly, without a Transfer. A false return replies "notok". An exception
            // goes to the constructor's catch and no reply is sent.
            bool b = CBusiness.CancelHighRiskPressureSoresData(cardNo);
            xmlAjaxSend.AddTextParam("result", b ? "ok" : "notok");
            xmlAjaxSend.Send(response);
        }

        //修改卡的状态
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            //操作卡状态前，判断前段传过来的卡状态是否为空，如果为空则将卡状态赋值为-1
            decimal cardStatus = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(hisDataObj);
            string result = "notok";
            try
            {
                // The BLL receives 0 and two empty strings for its other arguments. Any exception
                // is swallowed, and the reply stays "notok".
                if (cardStatus != -1 && bll.UpdateCardState(cardNo, 0, cardStatus, "", ""))
                {
                    result = "ok";
                }
            }
            catch (Exception)
            {
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 根据ajax请求的cond对象封装成一个Model   HIGH_RISK_PRESSURE_SORES  对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.HIGH_RISK_PRESSURE_SORES GetHighRiskPressureSoresModel(ZYXmlAjaxGet ajaxGet)
        {
            // The add and update handlers both use this builder. It copies form fields into a new
            // model and never sets CARD_NO.
            Model.HIGH_RISK_PRESSURE_SORES model = new Model.HIGH_RISK_PRESSURE_SORES();     
            model.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            ZYBLL.ConfigPage.ConfigPageBLL configBLL = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);
            // With this value held at "1", a "Submit" card state maps to 已上报.
            string isCodeHighRiskPressureEvent = "1";
            string cardState = ajaxGet.GetTextValue("CardState");
            //卡状态
            if (cardState == "SaveNotSubmit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.暂存);
            }
            else if (cardState == "Submit")
            {
                if (isCodeHighRiskPressureEvent == "0")
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.科护士长已签收);
                }
                else
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.已上报);
                }

            }
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");          
            model.PAT_SEX = ajaxGet.GetTextValue("PatSex");
            model.PAT_AGE = ajaxGet.GetTextValue("PatAge");
            // Optional dates follow one pattern: empty becomes null, and anything else goes
            // through Convert.ToDateTime, which throws on text it cannot parse.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("hidLoginUserDeptName");
            model.REPORT_DEPT_ID = ajaxGet.GetTextValue("hidLoginUserDeptId");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("hidLoginUserSysId");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");
            // Every model built here, on update as well as add, carries CANCEL_DATA "0" and
            // cleared last-update fields.
            model.CANCEL_DATA ="0";
            model.LAST_UPDATE_DATE = null;
            model.LAST_UPDATE_BY = "";
            model.REPORTER = ajaxGet.GetTextValue("hidLoginUserName");
            // An empty isqualified means 0. Non-numeric text throws from Convert.ToInt32.
            model.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));
            model.INOROUT_PAT = ajaxGet.GetTextValue("codeType");
            model.PAT_BED_CODE = ajaxGet.GetTextValue("PatBedCode");
            model.PAT_NAME = ajaxGet.GetTextValue("PatName");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            model.BRADON_SORE = ajaxGet.GetTextValue("BradonSore");
            model.PRESSURE_RANK = ajaxGet.GetTextValue("PressureRank");
            model.ESSENTIAL_CONDITION0 = ajaxGet.GetTextValue("EssentialCondition0");
            model.ESSENTIAL_CONDITION1 = ajaxGet.GetTextValue("EssentialCondition1");
            model.ESSENTIAL_CONDITION2 = ajaxGet.GetTextValue("EssentialCondition2");
            model.ESSENTIAL_CONDITION3 = ajaxGet.GetTextValue("EssentialCondition3");
            model.ESSENTIAL_CONDITION4 = ajaxGet.GetTextValue("EssentialCondition4");
            model.ESSENTIAL_CONDITION5 = ajaxGet.GetTextValue("EssentialCondition5");
            model.ESSENTIAL_CONDITION6 = ajaxGet.GetTextValue("EssentialCondition6");
            model.ESSENTIAL_CONDITION7 = ajaxGet.GetTextValue("EssentialCondition7");
            model.ESSENTIAL_CONDITION_OT = ajaxGet.GetTextValue("EssentialConditionOt");
            model.ADD_CONDITION1 = ajaxGet.GetTextValue("AddCondition1");
            model.ADD_CONDITION2 = ajaxGet.GetTextValue("AddCondition2");
            model.ADD_CONDITION3 = ajaxGet.GetTextValue("AddCondition3");
            model.ADD_CONDITION4 = ajaxGet.GetTextValue("AddCondition4");
            model.ADD_CONDITION5 = ajaxGet.GetTextValue("AddCondition5");
            model.ADD_CONDITION_OT = ajaxGet.GetTextValue("AddConditionOt");
            model.NURSE_MEASURE = ajaxGet.GetTextValue("NurseMeasure");
            model.NURSE_SIGNATURE = ajaxGet.GetTextValue("NurseSignature");
            model.HEAD_NURSE_SIGNATURE = ajaxGet.GetTextValue("HeadNurseSignature");
            model.IS_ACCORD = ajaxGet.GetTextValue("IsAccord");
            model.ACCORD_NUM = ajaxGet.GetTextValue("AccordNum");
            model.EXAMINE_NAME = ajaxGet.GetTextValue("ExamineName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ExamineTime")))
            {
                model.EXAMINE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("ExamineTime"));
            }
            else
            {
                model.EXAMINE_TIME = null;
            }
            model.HAVE_PRESSURE = ajaxGet.GetTextValue("HavePressure");
            model.PAT_WHERE = ajaxGet.GetTextValue("PatWhere");
            model.TO_DEPT1 = ajaxGet.GetTextValue("ToDept1");
            model.TO_DEPT2 = ajaxGet.GetTextValue("ToDept2");
            model.TO_DEPT3 = ajaxGet.GetTextValue("ToDept3");
            model.TO_DEPT4 = ajaxGet.GetTextValue("ToDept4");
            model.TO_DEPT5 = ajaxGet.GetTextValue("ToDept5");
            model.TO_OUT_HOS = ajaxGet.GetTextValue("ToOutHos");
            model.TO_DEATH = ajaxGet.GetTextValue("ToDeath");
            model.CUT_LAPSE = ajaxGet.GetTextValue("CutLapse");
            model.CUT_PART1 = ajaxGet.GetTextValue("CutPart1");
            model.CUT_PART2 = ajaxGet.GetTextValue("CutPart2");
            model.CUT_PART3 = ajaxGet.GetTextValue("CutPart3");
            model.CUT_PART4 = ajaxGet.GetTextValue("CutPart4");
            // The seven transfer times and the four cut times below all follow the same
            // empty-becomes-null date rule.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime1")))
            {
                model.PAT_WHERE_TIME1 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime1"));
            }
            else
            {
                model.PAT_WHERE_TIME1 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime2")))
            {
                model.PAT_WHERE_TIME2 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime2"));
            }
            else
            {
                model.PAT_WHERE_TIME2 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime3")))
            {
                model.PAT_WHERE_TIME3 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime3"));
            }
            else
            {
                model.PAT_WHERE_TIME3 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime4")))
            {
                model.PAT_WHERE_TIME4 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime4"));
            }
            else
            {
                model.PAT_WHERE_TIME4 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime5")))
            {
                model.PAT_WHERE_TIME5 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime5"));
            }
            else
            {
                model.PAT_WHERE_TIME5 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime6")))
            {
                model.PAT_WHERE_TIME6 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime6"));
            }
            else
            {
                model.PAT_WHERE_TIME6 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime7")))
            {
                model.PAT_WHERE_TIME7 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime7"));
            }
            else
            {
                model.PAT_WHERE_TIME7 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime1")))
            {
                model.CUT_TIME1 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime1"));
            }
            else
            {
                model.CUT_TIME1 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime2")))
            {
                model.CUT_TIME2 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime2"));
            }
            else
            {
                model.CUT_TIME2 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime3")))
            {
                model.CUT_TIME3 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime3"));
            }
            else
            {
                model.CUT_TIME3 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime4")))
            {
                model.CUT_TIME4 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime4"));
            }
            else
            {
                model.CUT_TIME4 = null;
            }
            model.CHARGE_PERSON_NAME = ajaxGet.GetTextValue("ChargePersonName");
            model.DIRECTOR_NAME = ajaxGet.GetTextValue("DirectorName");
            model.PRESSURE_ULCER_CONTENT = ajaxGet.GetTextValue("PressureUlcerContent");
            // Both patient ids default to 0 when absent. Non-numeric text throws from
            // Convert.ToDecimal.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("inPatId")))
            {
                model.IN_PAT_ID = Convert.ToDecimal(ajaxGet.GetTextValue("inPatId"));
            }
            else
            {
                model.IN_PAT_ID = 0;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("patInHosId")))
            {
                model.PAT_IN_HOS_ID = Convert.ToDecimal(ajaxGet.GetTextValue("patInHosId"));
            }
            else
            {
                model.PAT_IN_HOS_ID = 0;
            }
            model.REMARK_IS_ACCORD = ajaxGet.GetTextValue("RemarkIsAccord");
            model.REMARK_ISACCORD_OT = ajaxGet.GetTextValue("RemarkIsAccordOt");
            return model;
        }

        /// <summary>
        /// Records a reviewer's decision on a card, using the same queue, commit and rollback
        /// pattern as the add handler. Unlike the others, it logs the exception before replying
        /// "notok".
        /// </summary>
        public void AuditeHighRiskPressureSores()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            Transfer transfer = new Transfer();
            HighRiskPressureSoresBLL bll = new HighRiskPressureSoresBLL(transfer, hisDataObj);
            string cardId = ajaxGet.GetTextValue("cardId");
            string ExamineAndVerify = ajaxGet.GetTextValue("ExamineAndVerify");
            string NotPassReason = ajaxGet.GetTextValue("NotPassReason");
            string returnData = string.Empty;
            string loginUserSysId = ajaxGet.GetTextValue("hidLoginUserSysId");
            string loginUserName = ajaxGet.GetTextValue("examineVerifyManShow");
            string loginUserDeptName = ajaxGet.GetTextValue("examineVerifyDeptShow");
            string loginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string ExamineVerifyTime = ajaxGet.GetTextValue("examineVerifyTime");
            try
            {
                // The reviewer's name and department are the display values sent from the form.
                // The review time is passed on as the raw text string.
                bool b = bll.AuditeHighRiskPressureSores(cardId, ExamineAndVerify, NotPassReason, loginUserSysId, loginUserName, loginUserDeptId, loginUserDeptName, ExamineVerifyTime);
                if (b)
                {
                    if (transfer.ExecuteAll())
                    {
                        returnData = "ok";
                    }
                    else
                    {
                        returnData = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    returnData = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                ErrorLog.AddErrorLog("", e, this.GetType().FullName);
                returnData = "notok";
            }
            // An empty returnData can only remain if no branch set it; it is reported as "notok".
            xmlAjaxSend.AddTextParam("result", string.IsNullOrEmpty(returnData) ? "notok" : returnData);
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// 表单完成后退回作废重建，系统需要将原来表单上的信息带到新表单上，并提供查询功能 
        /// </summary>
        private void GetReportHistory()
        {
            // A card counts as history when it shares the inpatient code or, if given, the visit
            // id. Code "X" with inPatId 5 gives "AND ( PAT_IN_HOS_CODE = 'X'  OR IN_PAT_ID = 5 )".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            StringBuilder strWhere = new StringBuilder();
            //基本查询条件1：关联住院号
            string patInHosCode = ajaxGet.GetTextValue("PatInHosCode");
            if (!string.IsNullOrEmpty(patInHosCode))
            {
                strWhere.Append("AND ( PAT_IN_HOS_CODE = '" + EscapeSqlValue(patInHosCode) + "' ");
                //基本查询条件2：关联诊次Id
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("inPatId")))
                {
                    // The id is parsed as a decimal and written unquoted. Text that will not parse
                    // throws, and with no surrounding try the constructor's catch logs it and no
                    // reply is sent.
                    strWhere.Append(" OR IN_PAT_ID = " + Convert.ToDecimal(ajaxGet.GetTextValue("inPatId")) + " )");
                }
                else
                {
                    strWhere.Append(" )");
                }
            }
            else
            {
                // Without an inpatient code the condition matches no rows, so an inPatId alone
                // finds nothing and the reply is "0".
                strWhere.Append("AND (1 =2) ");
            }
            HighRiskPressureSoresBLL ppcBll = new HighRiskPressureSoresBLL(this.hisDataObj);
            DataTable dt = ppcBll.IntegratedQuery(strWhere.ToString()).Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                // "1" comes with the JSON rows in "list". "0" means no matching history and
                // carries no list.
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
                dt.Dispose();
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal: a'b
            // becomes a''b. Null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
