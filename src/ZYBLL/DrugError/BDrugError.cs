/*
 * Handles the AJAX requests of the drug-error report page. The constructor reads the "para"
 * request value and calls one handler. Each handler reads posted fields through ZYXmlAjaxGet,
 * calls DrugErrorBLL, and writes one XML reply through ZYXmlAjaxSend to the response saved at
 * construction. AddData and UpdateData both build their record with GetDrugErrorModel, which also
 * sets a starting REPORT_CARD_STATE from two BasisConfig settings. SearchData and
 * StageOfCommonQuery join SQL condition fragments into one string and narrow the rows by the login
 * permission id, with IsDept deciding whether the permission-2 branch adds anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZYUtilTools;
using Model;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using System.Data;
using TelbeTo;

namespace ZYBLL.DrugError
{
    /// <summary>
    /// Built on AbstractBound, whose hisDataObj, LoginUser and LoginPermissionId give the database
    /// context and the current user's id, department and permission used by the handlers below.
    /// </summary>
    public class BDrugError : AbstractBound
    {
        /// <summary>
        /// These are set from the page before dispatch, so each handler can read posted fields from
        /// request and write its reply to response.
        /// </summary>
        private System.Web.HttpRequest request;
        private System.Web.HttpResponse response;

        public BDrugError(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            // An exception thrown out of a handler is logged with category "8" and the class name
            // instead of being rethrown, and this class then writes no reply.
            try
            {
                // A missing or unknown para value matches no case, so nothing is called and
                // nothing is written to the response.
                String strPara = page.Request.Params["para"];
                switch (strPara)
                {

                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;

                    case "AddData":

                        AddData();

                        break;
                    case "UpdateData":
                        UpdateData();
                        break;
                    case "SearchData":
                        SearchData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;

                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }

        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL literal, e.g.
        /// a'b becomes a''b; null comes back as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds a new report. DrugErrorBLL is built with the Transfer, and success needs both
        /// AddDataParentAndChild and transfer.ExecuteAll to return true. The reply is "ok," plus
        /// the card number, or "notok" after a rollback.
        /// </summary>
        public void AddData()
        {
            String result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlHand = new ZYXmlAjaxSend();
            DrugErrorBLL drugErrorBLL = new DrugErrorBLL(transfer, base.hisDataObj);
            // The model is built before the try, so an unparsable posted date thrown by
            // Convert.ToDateTime leaves AddData and reaches the constructor's log handler, and no
            // reply is sent.
            Model.DRUG_ERROR model = GetDrugErrorModel(ajaxget);
            try
            {
                bool flag = drugErrorBLL.AddDataParentAndChild(model);
                if (flag)
                {
                    if (transfer.ExecuteAll())
                    {
                        // CARD_NO is read from the model after the add call, so the reply carries
                        // whatever value the model holds once AddDataParentAndChild returns.
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // Throwing here sends control to the catch below, which rolls back the
                        // Transfer and keeps result as "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false return from AddDataParentAndChild rolls back the Transfer without
                    // running ExecuteAll.
                    transfer.RollbackTran();
                    result = "notok";
                }

            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                result = "notok";

            }
            // One "result" parameter is sent whichever branch ran, including after an exception
            // caught here.
            xmlHand.AddTextParam("result", result);
            xmlHand.Send(response);
        }

        //全模糊查询
        public void SearchData()
        {
            StringBuilder sbWhereByTime = new StringBuilder();
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlHand = new ZYXmlAjaxSend();
            DrugErrorBLL drugErrorBLL = new DrugErrorBLL(base.hisDataObj);
            // Dates must be in yyyy-mm-dd form because a time of day is added and parsed with the
            // mask yyyy-mm-dd hh24:mi:ss. The begin date gets 00:00:00 and the end date 23:59:59,
            // so both days are included whole.
            string text_begin_date = EscapeSqlValue(ajaxget.GetTextValue("text_begin_date"));
            string text_end_date = EscapeSqlValue(ajaxget.GetTextValue("text_end_date"));
            // The permission id picks a branch of the switch below. The user code is used only for
            // the GetDeptMaoppingHarm lookup in branch "7".
            string LoginUserPermision = LoginPermissionId;
            string LoginUserId = EscapeSqlValue(hisDataObj.UserSysId);
            string hidLoginUserCode = LoginUser.UserCode;
            string hidLoginUserDeptId = EscapeSqlValue(hisDataObj.DeptId);

            //开始日期
            if (text_begin_date != "" && text_begin_date != null)
            {
                sbWhereByTime.Append(" AND a.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }

            //结束日期
            if (text_end_date != "" && text_end_date != null)
            {
                sbWhereByTime.Append(" AND A.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            // In branches "0" and "1" the filter keeps reports by the login user. If
            // GetAllUserSysId returns a non-empty string, it replaces the id inside IN ('...')
            // unchanged. For several ids, that string must carry its own inner quotes, e.g.
            // u1','u2 gives IN ('u1','u2').
            switch (LoginUserPermision)
            {

                case "0":
                case "1":
                    ProcessPageBLL ProcessPageBll = new ProcessPageBLL(base.hisDataObj);
                    string AllUserSysId = ProcessPageBll.GetAllUserSysId(LoginUserId);
                    if (!string.IsNullOrEmpty(AllUserSysId))
                    {
                        LoginUserId = AllUserSysId;
                    }
                    sbWhereByTime.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + LoginUserId + "')");
                    break;
                // When the login department is not in the IsDept list, these branches keep reports
                // by the user OR cards whose DATA_PROCESSING_LOG rows name the department as
                // processing, head processing or duty department with CARD_TYPE >= 2. When it is
                // in the list, no condition is added.
                case "2":
                case "11":

                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string strSql = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                              " FROM DATA_PROCESSING_LOG " +
                                              " WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR " +
                                              " HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR " +
                                              " DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "') " +
                                              " AND CARD_TYPE >= 2) ";
                        sbWhereByTime.Append(" AND (A.REPORT_USER_SYS_ID IN('" + LoginUserId + "')").Append(strSql.ToString()).Append(")");
                    }
                    break;
                // A condition that is always true, so these permissions see every non-cancelled
                // report in the date range.
                case "9":
                case "10":
                    sbWhereByTime.Append(" AND 1=1 ");
                    break;
                // If GetDeptMaoppingHarm returns a non-empty mapping for the user code, it
                // replaces the department id in the IN lists. The condition names alias B, so it
                // depends on the query in GetList providing a table under that alias.
                case "7":
                    ProcessPageBLL processPageBLL = new ProcessPageBLL(base.hisDataObj);
                    string deptMaoppingHarm = processPageBLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(deptMaoppingHarm))
                    {
                        hidLoginUserDeptId = deptMaoppingHarm;
                    }
                    string strSql1 = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                        " FROM DATA_PROCESSING_LOG " +
                                        " WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR " +
                                        " HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR " +
                                        " DUTY_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')) " +
                                        " AND CARD_TYPE >= 2) ";
                    sbWhereByTime.Append(" AND (B.REPORT_DEPT_CODE IN('" + hidLoginUserDeptId + "')").Append(strSql1.ToString()).Append(")");
                    break;
               
                // 1=5 is always false, so an unrecognised permission gets an empty list.
                default:
                    sbWhereByTime.Append(" AND 1=5");
                    break;

            }
            // Hides cancelled rows (CANCEL_DATA=0) and lists the newest AUTO_ID first.
            sbWhereByTime.Append("  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC");

            DataSet ds = drugErrorBLL.GetList(sbWhereByTime.ToString());
            // The full table and the posted excelColumns go into static members of
            // AbstractSubPage, so they are held by the type and not by this page instance.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxget.GetTextValue("excelColumns");
            // The table is turned into JSON and sent as the single "list" text parameter.
            String list = JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            xmlHand.AddTextParam("list", list);
            xmlHand.Send(response);
        }

        //根据CardNo查询
        public void GetDataByCardNo()
        {
            // An empty or missing cardNo adds no card condition, so the query returns every
            // non-cancelled report.
            StringBuilder sbWhereByTime = new StringBuilder();
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlHand = new ZYXmlAjaxSend();
            DrugErrorBLL drugErrorBLL = new DrugErrorBLL(base.hisDataObj);
            string text_cardNo = EscapeSqlValue(ajaxget.GetTextValue("cardNo"));
            if (text_cardNo != "" && text_cardNo != null)
            {
                sbWhereByTime.Append(" AND A.CARD_NO='" + text_cardNo + "'");
            }
            sbWhereByTime.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet ds = drugErrorBLL.GetList(sbWhereByTime.ToString());
            // The reply is "0" when there are no rows. Otherwise it is "1" with the table attached
            // as the "list" collection parameter.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlHand.AddTextParam("result", "0");
            }
            else
            {
                xmlHand.AddTextParam("result", "1");
                xmlHand.AddCollectParam("list", ds.Tables[0]);
            }

            xmlHand.Send(response);
        }

        //更新数据
        public void UpdateData()
        {
            // Unlike AddData, no Transfer is used. DrugErrorBLL is built from hisDataObj alone,
            // and the return of UpdateDataParentAndChild decides the reply.
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlHand = new ZYXmlAjaxSend();
            // GetDrugErrorModel also fills REPORT_CARD_STATE from the current config, so the model
            // passed to the update carries that value along with the posted fields.
            Model.DRUG_ERROR model = GetDrugErrorModel(ajaxget);
            // GetDrugErrorModel leaves CARD_NO unset, so it is taken from the posted cardNo to
            // name the report being updated.
            model.CARD_NO = ajaxget.GetTextValue("cardNo");
            String result = "notok";
            // A false return or any exception leaves result as "notok".
            try
            {
                DrugErrorBLL drugErrorBLL = new DrugErrorBLL(base.hisDataObj);
                if (drugErrorBLL.UpdateDataParentAndChild(model))
                {
                    result = "ok";
                }

            }
            catch (Exception ex)
            {
            }
            xmlHand.AddTextParam("result", result);
            xmlHand.Send(response);
        }

        //跟踪记录参数收集
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            // Builds one remark per index from fields suffixed 0 to n-1. If tableObjectlength is
            // "2", it reads TrackRecordDateTime0 and TrackRecordDateTime1. A fractional count such
            // as 1.5 also gives two rows, because i < 1.5 holds for 0 and 1. A missing count
            // converts to 0 and gives an empty list.
            IList<NURSE_TRACK_REMARK> cardList = new List<NURSE_TRACK_REMARK>();
            decimal tableObjectlength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            for (var i = 0; i < tableObjectlength; i++)
            {
                NURSE_TRACK_REMARK ctr = new NURSE_TRACK_REMARK();
                // An empty or missing date stays null. Any other text goes to Convert.ToDateTime,
                // which throws if it cannot parse it.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    ctr.REMARK_DATE = null;
                }
                else
                {
                    ctr.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                ctr.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                ctr.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The remarker's system id is always set to an empty string; only the posted name
                // is kept.
                ctr.REMARKER_SYS_ID = "";
                cardList.Add(ctr);
            }
            return cardList;
        }

        //获取model
        public Model.DRUG_ERROR GetDrugErrorModel(ZYXmlAjaxGet ajaxGet)
        {
            // Only CARD_NO is left unset here; the callers set it or read it afterwards.
            Model.DRUG_ERROR model = new Model.DRUG_ERROR();

            // Two BasisConfig nodes choose the starting card state. NeRadio "0" with NeDirector
            // "1" gives ReportCardState.科主任审核. NeRadio "0" with any other NeDirector gives
            // ReportCardState.职能科室审核. Any NeRadio other than "0", including null, gives
            // ReportCardState.质管办初审.
            ConfigPageBLL configPageBll = new ConfigPageBLL(base.hisDataObj);
            string text_radioNe = configPageBll.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            string text_radioNe1 = configPageBll.ConfigXmlSelectNode("BasisConfig", "NeDirector");

            if (text_radioNe == "0")
            {
                if (text_radioNe1 == "1")
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.科主任审核);
                }
                else
                {
                    model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.职能科室审核);
                }
            }
            else
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.质管办初审);
            }

            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            // The three opinion times below follow the same rule as this date: empty or missing
            // becomes null, and other text is parsed by Convert.ToDateTime.
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            // HappenTime is kept as the posted text and is not parsed as a date.
            model.HAPPEN_TIME = ajaxGet.GetTextValue("HappenTime");
            model.DRUGE_RROR_TYPE = ajaxGet.GetTextValue("DrugErrorType");
            model.SENT_TO_PAT = ajaxGet.GetTextValue("SentToPat");
            model.IS_USE = ajaxGet.GetTextValue("IsUse");
            model.EVENT_PROCESS = ajaxGet.GetTextValue("EventProcess");
            model.ERROR_RANK = ajaxGet.GetTextValue("ErrorRank");
            model.INJURY_DEGREE = ajaxGet.GetTextValue("InjuryDegree");
            model.DEATH_REASON = ajaxGet.GetTextValue("DeathReason");
            model.DISABILITY_PART = ajaxGet.GetTextValue("DisabilityPart");
            model.DISABILITY_DEGREE = ajaxGet.GetTextValue("DisabilityDegree");
            model.HURT_PART = ajaxGet.GetTextValue("HurtPart");
            model.HURT_DEGREE = ajaxGet.GetTextValue("HurtDegree");
            model.ERROR_REASON = ajaxGet.GetTextValue("ErrorReason");
            model.ERROR_PERSON = ajaxGet.GetTextValue("ErrorPerson");
            model.IS_COMPLAINT = ajaxGet.GetTextValue("IsComplaint");
            model.WORK_NURSE = ajaxGet.GetTextValue("WorkNurse");
            model.WORKING_LIFE = ajaxGet.GetTextValue("WorkingLife");
            model.PROFESSION_RANKS = ajaxGet.GetTextValue("ProfessionRanks");
            model.EDUCATION = ajaxGet.GetTextValue("Education");
            model.IS_TRAIN = ajaxGet.GetTextValue("IsTrain");
            model.PAT_NUM = ajaxGet.GetTextValue("PatNum");
            model.CRITICAL_PAT_NUM = ajaxGet.GetTextValue("CriticalPatNum");
            model.NURSER_NUM = ajaxGet.GetTextValue("NurserNum");
            model.WORK_NUM = ajaxGet.GetTextValue("WorkNum");
            model.IMPROVEMENT_MEASURES = ajaxGet.GetTextValue("ImprovementMeasures");
            model.HEAD_NURSE_OPINION = ajaxGet.GetTextValue("HeadNurseOpinion");
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("HeadNurseTime")))
            {
                model.HEAD_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HeadNurseTime"));
            }
            else
            {
                model.HEAD_NURSE_TIME = null;
            }
            model.DEPT_NURSE_OPINION = ajaxGet.GetTextValue("DeptNurseOpinion");
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("DeptNurseTime")))
            {
                model.DEPT_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DeptNurseTime"));
            }
            else
            {
                model.DEPT_NURSE_TIME = null;
            }
            model.DRUG_SAFETY_OPINION = ajaxGet.GetTextValue("DrugSafetyOpinion");
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("DrugSafetyTime")))
            {
                model.DRUG_SAFETY_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DrugSafetyTime"));
            }
            else
            {
                model.DRUG_SAFETY_TIME = null;
            }
            model.HL_APPRAISE = ajaxGet.GetTextValue("HLAppraise");
            model.ZG_APPRAISE = ajaxGet.GetTextValue("ZGAppraise");
            // The reporter's department and user fields come from the posted form, not from the
            // login. The permission "0"/"1" and "7" searches filter on these stored values.
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            model.REPORT_USER_NAME = ajaxGet.GetTextValue("ReportUserName");
            return model;
        }

        //作废
        public void CancelData()
        {
            // The posted cardNo is passed to DrugErrorBLL.CancelData as it is.
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlHand = new ZYXmlAjaxSend();
            String cardNo = ajaxget.GetTextValue("cardNo");
            String result = "notok";
            // A false return or any exception leaves result as "notok", and the reply is sent
            // either way.
            try
            {
                DrugErrorBLL drugErrorBLL = new DrugErrorBLL(base.hisDataObj);
                if (drugErrorBLL.CancelData(cardNo))
                {
                    result = "ok";
                }

            }
            catch (Exception ex)
            {
            }
            xmlHand.AddTextParam("result", result);
            xmlHand.Send(response);
        }

        /// <summary>
        ///处理统计查询时的ENUM状态值
        /// </summary>
        public StringBuilder StageOfCommonQuery(ZYXmlAjaxGet ajaxGet)
        {
            // Returns the condition builder to the caller without a cancel filter or ORDER BY,
            // unlike SearchData. The date bounds follow the same 00:00:00 and 23:59:59 rule.
            StringBuilder whereClause = new StringBuilder();
            String sHospitalOccurDateA = EscapeSqlValue(ajaxGet.GetTextValue("text_begin_date"));
            String sHospitalOccurDateB = EscapeSqlValue(ajaxGet.GetTextValue("text_end_date"));
            String cardNo = EscapeSqlValue(ajaxGet.GetTextValue("card_no"));
            String deptName = EscapeSqlValue(ajaxGet.GetTextValue("deptName"));
            string LoginUserId = EscapeSqlValue(hisDataObj.UserSysId);
            String LoginUserPermision = LoginPermissionId;
            String hidLoginUserDeptId = EscapeSqlValue(hisDataObj.DeptId);
            String hidLoginUserCode = LoginUser.UserCode;
     
            //报告时间范围条件
            if (!String.IsNullOrEmpty(sHospitalOccurDateA))
            {
                whereClause.Append(" AND A.REPORT_DATE >= to_date('" + sHospitalOccurDateA + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
            }
            if (!String.IsNullOrEmpty(sHospitalOccurDateB))
            {
                whereClause.Append(" AND A.REPORT_DATE <= to_date('" + sHospitalOccurDateB + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
            }
            //卡片编号条件
            if (!String.IsNullOrEmpty(cardNo))
            {
                // The card number matches as a substring: "12" matches any CARD_NO containing 12.
                whereClause.Append(" AND A.CARD_NO LIKE'%" + cardNo + "%'");
            }

            //卡片科室条件
            if (!String.IsNullOrEmpty(deptName))
            {
                // The posted deptName value is compared with REPORT_DEPT_CODE, so the client must
                // send a department code in this field.
                whereClause.Append("  AND A.REPORT_DEPT_CODE= '" + deptName + "'");
            }

            //自定义条件
            String LoginUserInput = EscapeSqlValue(ajaxGet.GetTextValue("CardState"));
            if (!String.IsNullOrEmpty(LoginUserInput))
            {
                // State "6" matches rows in state 3 or 6. Any other value must match
                // REPORT_CARD_STATE exactly.
                if (LoginUserInput == "6")
                {
                    whereClause.Append(" AND ( A.REPORT_CARD_STATE='3' OR " +
                                       " A.REPORT_CARD_STATE='6')");
                }
                else
                {
                    whereClause.Append(" AND A.REPORT_CARD_STATE='" + LoginUserInput + "'");
                }
            }

            //查询权限条件
            switch (LoginUserPermision)
            {

                case "0":
                case "1":
                    ProcessPageBLL ProcessPageBll = new ProcessPageBLL(base.hisDataObj);
                    string AllUserSysId = ProcessPageBll.GetAllUserSysId(LoginUserId);
                    if (!string.IsNullOrEmpty(AllUserSysId))
                    {
                        LoginUserId = AllUserSysId;
                    }
                    whereClause.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + LoginUserId + "')");
                    break;
                // Only "2" takes this branch here, while SearchData also sends "11" to it. When
                // IsDept is true, no condition is added.
                case "2":
                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string strSql = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                            " FROM DATA_PROCESSING_LOG " +
                                            " WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR " +
                                            " HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "' OR " +
                                            " DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "') " +
                                            " AND CARD_TYPE >= 2) ";
                        whereClause.Append(" AND (A.REPORT_USER_SYS_ID IN('" + LoginUserId + "')").Append(strSql.ToString()).Append(")");
                    }
                    break;
                case "9":
                case "10":
                    whereClause.Append(" AND 1=1 ");
                    break;

                // The same department mapping as in SearchData, except that the condition uses
                // alias A (A.REPORT_DEPT_CODE) instead of B.
                case "7":
                    ProcessPageBLL processPageBLL = new ProcessPageBLL(base.hisDataObj);
                    string deptMaoppingHarm = processPageBLL.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(deptMaoppingHarm))
                    {
                        hidLoginUserDeptId = deptMaoppingHarm;
                    }
                    string strSql2 = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                         " FROM DATA_PROCESSING_LOG " +
                                         " WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR " +
                                         " HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR " +
                                         " DUTY_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')) " +
                                         " AND CARD_TYPE >= 2) ";
                    whereClause.Append(" AND (A.REPORT_DEPT_CODE IN('" + hidLoginUserDeptId + "')").Append(strSql2.ToString()).Append(")");
                    break;
                default:
                    whereClause.Append(" 1=5");
                    break;
            }
            return whereClause;

        }

        /// <summary>
        /// 是否科室
        /// </summary>
        /// <param name="hidLoginUserDeptId"></param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // Returns true only when NeRadio is "0", NeDeptId contains a ';', and the text after
            // the first ';' lists the id among its comma-separated entries. For example,
            // "x;101,102" with "102" gives true, while "101,102" without ';' gives false.
            bool flag = false;

            var configPageBll = new ConfigPageBLL(base.hisDataObj);
            // When NeRadio is not "0", this stays empty. Splitting it gives one part, so the
            // method returns false.
            string deptmentId = "";
            string isRole = configPageBll.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            if (isRole == "0")
            {
                deptmentId = configPageBll.ConfigXmlSelectNode("BasisConfig", "NeDeptId");               
            }
   

            string[] arrDept;
            String deptValues = deptmentId;
            //截取部门名称
            if (deptValues.Split(';').Length > 1)
            {
                // Only the segment after the first ';' is searched. In "a;b;c", only the entries
                // of b are compared.
                arrDept = deptValues.Split(';')[1].Split(',');
            }
            else
            {
                return false;
            }

            for (int i = 0; i < arrDept.Length; i++)
            {
                // The comparison is exact and case-sensitive with no trimming, so " 102" does not
                // match "102".
                if (hidLoginUserDeptId == arrDept[i])
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
    }
}
