/*
 * Serves the AJAX requests of the pressure-sore report card pages. The constructor reads the
 * "para" request parameter and runs one handler. Each handler reads form fields through
 * ZYXmlAjaxGet, calls OutHosPressureReportBLL and writes a single reply through ZYXmlAjaxSend. The
 * save, update and audit handlers give the BLL a Transfer and reply "ok" only when both the BLL
 * call and Transfer.ExecuteAll succeed; otherwise they roll back. The search handlers turn filter
 * fields into a string of extra SQL conditions, with quotes doubled by EscapeSql. A search result
 * is also kept in AbstractSubPage's static Excel members for a later export request.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using ZYUtilTools;
using System.Data;
using ZYHISDAL;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using ZYUtilTools.JsonTools;
using TelbeTo;
using Model;

namespace ZYBLL.OutHosPressureReport
{
    /// <summary>
    /// The page goes to AbstractBound first. hisDataObj and LoginPermissionId, which the handlers
    /// use for the logged-in user, are not declared here and come through that base.
    /// </summary>
    public class BOutHosPressureReport : AbstractBound
    {
        /// <summary>
        /// Both fields are copied from the page before dispatch, because every handler reads its
        /// input from request and writes its reply to response.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;
        public BOutHosPressureReport(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // Each request runs at most one handler. A missing or unknown "para" matches no
                // case, so nothing is written to the response.
                switch (page.Request.Params.Get("para"))
                {
                    case "AddOutHosPressureReport":
                        AddOutHosPressureReport();
                        break;
                    case "GetReportCardDataByCardNo":
                        GetReportCardDataByCardNo();
                        break;
                    case "SearchEventData":
                        // The static export members are cleared before the search. If
                        // SearchEventData throws, a later export therefore cannot pick up the
                        // table from an earlier search.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchEventData();
                        break;
                    case "UpdateOutHosPressureReport":
                        UpdateOutHosPressureReport();
                        break;
                    case "CancelEventData":
                        CancelEventData();
                        break;
                    case "UpdateCardState":
                        UpdateCardState();
                        break;
                    case "AuditeOutHosPressureReport":
                        AuditeOutHosPressureReport();
                        break;
                    case "GetAllInHospitalDeptMentForNurse":
                        GetAllInHospitalDeptMentForNurse();
                        break;
                    case "GetReportHistory":
                        GetReportHistory();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception a handler lets escape ends up here. It is logged, and because it
                // was thrown before ajaxSend.Send, the client gets no result field at all.
                ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }
        }

        #region 添加上报卡数据

        /// <summary>
        /// 添加上报卡节点的方法
        /// </summary>
        public void AddOutHosPressureReport()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built outside the try. A malformed date or number in the form therefore
            // throws to the constructor's catch instead of producing "notok".
            OUT_HOS_PRESSURE_REPORT outHosPressureReport = GetOutHosPressureReportModel(ajaxGet);
            // The Transfer handed to the BLL is committed below with ExecuteAll, or undone with
            // RollbackTran on every failure path.
            Transfer transfer = new Transfer();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                // A false return skips ExecuteAll and goes straight to the rollback branch.
                bool isSave = outHosPressureReportBLL.AddOutHosPressureReportDatas(outHosPressureReport);
                //如果添加添加数据成功
                if (isSave)
                {
                    if (transfer.ExecuteAll())
                    {
                        // GetOutHosPressureReportModel never sets CARD_NO. The number sent back
                        // after "ok," is whatever the entity holds once
                        // AddOutHosPressureReportDatas has run.
                        result = "ok," + outHosPressureReport.CARD_NO;
                        // The phone message is sent only after a successful commit, and its errors
                        // are swallowed. A failed message never turns an already saved card into
                        // "notok".
                        try
                        {
                            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
                            bll.SendMessageToPhone("9");
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    else
                    {
                        result = "notok";
                        // This throw lands in the catch below, which rolls the transfer back;
                        // result is already "notok" on that path.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // The BLL reported failure without throwing, so the rollback has to be called
                    // here explicitly.
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            // Exactly one reply is sent whatever happened above: result holds either "ok,<card
            // number>" or "notok".
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 更新上报卡节点的方法
        /// </summary>
        public void UpdateOutHosPressureReport()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //初始化上报卡的实体
            OUT_HOS_PRESSURE_REPORT outHosPressureReport = GetOutHosPressureReportModel(ajaxGet);
            // The model builder leaves CARD_NO unset, so the update takes the card number from the
            // request to identify the card.
            outHosPressureReport.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(transfer, hisDataObj);
            string result = string.Empty;
            bool isSave = false;
            try
            {
                //判断是否提交审核
                if (ajaxGet.GetTextValue("examineAndVerify") == "2")
                {
                    // When examineAndVerify is "2", the update and an audit call with state "3"
                    // run on the same transfer and are committed together. The && skips the audit
                    // call when the update returns false. Every auditor detail is passed as null
                    // on this path.
                    isSave = outHosPressureReportBLL.UpdateOutHosPressureReportByCardNo(outHosPressureReport)
                        && outHosPressureReportBLL.AuditeOutHosPressureReport(outHosPressureReport.CARD_NO.ToString(), "3",
                            null, null, null, null, null, null);

                }
                else
                {
                    isSave = outHosPressureReportBLL.UpdateOutHosPressureReportByCardNo(outHosPressureReport);
                }
                //修改是否成功?
                if (isSave)
                {
                    // Nothing is reported as saved until ExecuteAll returns true. A false return
                    // throws into the catch, which rolls back and keeps "notok".
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + outHosPressureReport.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 通过上报卡号查询上报卡节点的方法
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Read-only handlers build the BLL without a Transfer, so there is nothing to commit
            // or roll back.
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet data = outHosPressureReportBLL.GetOutHosPressureReportDataByCardNo(cardNo);
            // Only the first table of the returned DataSet is sent, as the collection parameter
            // "list".
            ajaxSend.AddCollectParam("list", data.Tables[0]);
            data.Dispose();
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 上报卡数据检索 
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);
            // The empty builder created above is replaced by the one QueryCommonTerm returns.
            sb = QueryCommonTerm(ajaxGet);
            DataSet data = outHosPressureReportBLL.SearchOutHosPressureReportData(sb.ToString());
            // The rows go to the client as JSON text. The same DataTable is kept in
            // AbstractSubPage's static members, together with the column list the client sent, for
            // an export request to read later.
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(data.Tables[0]));
            AbstractSubPage.ExcelDataTable = data.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            data.Dispose();
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 查询条件
        /// </summary>
        public StringBuilder QueryCommonTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Returns only a run of extra conditions, each beginning with AND, never a whole WHERE
            // clause. A request with no filters gives an empty builder, apart from the permission
            // scope added at the end. Free-text fields pass through EscapeSql so each value stays
            // inside its quoted literal. The dates are instead reformatted through
            // Convert.ToDateTime, and the audit state is checked with decimal.TryParse.
            StringBuilder sb = new StringBuilder();
            // The dates are only read here. They are parsed below with Convert.ToDateTime, which
            // throws on text it cannot read; the exception leaves SearchEventData for the
            // constructor's catch.
            string startTime = ajaxGet.GetTextValue("text_begin_date");
            string endTime = ajaxGet.GetTextValue("text_end_date");
            string skinUlcerSource = EscapeSql(ajaxGet.GetTextValue("skinUlcerSource"));
            string xmOrzyh = EscapeSql(ajaxGet.GetTextValue("input_xmOrzyh"));
            string lapseTo = EscapeSql(ajaxGet.GetTextValue("lapseTo"));
            string dateType = ajaxGet.GetTextValue("DateType");
            string PressureSoreStage = EscapeSql(ajaxGet.GetTextValue("PressureSoreStage"));
            string Position = EscapeSql(ajaxGet.GetTextValue("Position"));
            string Score = EscapeSql(ajaxGet.GetTextValue("input_Score"));
            if (!string.IsNullOrEmpty(xmOrzyh))
            {
                // One input is matched as a substring against both the patient name and the
                // inpatient code, so the user can type either.
                sb.Append(" and (PAT_NAME like '%" + xmOrzyh + "%' or PAT_IN_HOS_CODE like '%" + xmOrzyh + "%')");
            }
            if (!string.IsNullOrEmpty(lapseTo))
            {
                sb.Append(" and CUT_LAPSE='" + lapseTo + "'");
            }
            if (!string.IsNullOrEmpty(skinUlcerSource))
            {
                sb.Append(" and PRESSURE_SOURCE='" + skinUlcerSource + "'");
            }
            //判断查询的时间不为空并且不能以ZY为查询的条件
            if (!string.IsNullOrEmpty(startTime) && string.IsNullOrEmpty(xmOrzyh.Trim()))
            {
                // Date limits apply only when no name or code was typed. A name field holding only
                // spaces still adds the LIKE filter above, but it is empty after Trim, so the
                // dates still apply. dateType "2" filters on HAPPEN_TIME and any other value
                // filters on REPORT_DATE. The C# format yyyy-MM-dd HH:mm:ss lines up with the
                // to_date mask, and the start bound is inclusive.
                if (dateType == "2")
                {
                    sb.Append(" AND A.HAPPEN_TIME>=to_date('" + Convert.ToDateTime(startTime).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    sb.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(startTime).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
            }
            if (!string.IsNullOrEmpty(endTime) && string.IsNullOrEmpty(xmOrzyh.Trim()))
            {
                if (dateType == "2")
                {
                    // The end date is moved one day on and compared with <, so the whole end day
                    // is included. An end of day D becomes D+1 00:00:00, so a record at 23:59 on
                    // day D still matches.
                    sb.Append(" AND a.HAPPEN_TIME<to_date('" + Convert.ToDateTime(endTime).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    sb.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(endTime).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }

            }
            if (!string.IsNullOrEmpty(PressureSoreStage))
            {
                // A stage matches if any of PRESSURE_CLASS1 to PRESSURE_CLASS4 holds it.
                // PRESSURE_CLASS5, which the model also fills, is not part of this test.
                sb.Append(" and (PRESSURE_CLASS1='" + PressureSoreStage + "' or PRESSURE_CLASS2='" + PressureSoreStage + "' or PRESSURE_CLASS3='" + PressureSoreStage + "' or PRESSURE_CLASS4='" + PressureSoreStage + "')");
            }
            if (!string.IsNullOrEmpty(Position))
            {
                // A body site likewise matches if any of PRESSURE_PLACE1 to PRESSURE_PLACE4 holds
                // it.
                sb.Append(" and (PRESSURE_PLACE1='" + Position + "' or PRESSURE_PLACE2='" + Position + "' or PRESSURE_PLACE3='" + Position + "' or PRESSURE_PLACE4='" + Position + "')");
            }
            if (!string.IsNullOrEmpty(Score))
            {
                sb.Append(" and BRADON_SORE='" + Score + "'");
            }
            //判断审核状态
            string auditState = Convert.ToString(ajaxGet.GetTextValue("select_sh"));
            decimal auditStateValue;
            // The state is written into the SQL without quotes. It is added only when it is
            // non-blank, not "all", and parses as a decimal; "all" or an empty choice leaves every
            // audit state in the result.
            if (!string.IsNullOrEmpty(auditState.Trim()) && auditState != "all" && decimal.TryParse(auditState, out auditStateValue))
            {

                sb.Append(" AND EXAMINE_VERIFY  = " + auditState + " ");
            }
            //判断查询的权限
            string permissionStr = LoginPermissionId;
            // LoginPermissionId sets the scope. "2" uses the department picked in the request, or
            // no department if none was picked. "1" is pinned to the logged-in user's department.
            // "0" sees only the reports filed by that user. Any other value adds no scope
            // condition.
            switch (permissionStr)
            {
                case "2":
                    {
                        string reportDeptIdReplaStr = EscapeSql(ajaxGet.GetTextValue("select_ZyDept"));
                        if (!string.IsNullOrEmpty(reportDeptIdReplaStr))
                        {
                            sb.Append(" AND REPORT_DEPT_ID='" + reportDeptIdReplaStr + "'");
                        }
                    }
                    break;
                case "1":
                    {
                        // Here the department comes from hisDataObj, so any select_ZyDept sent in
                        // the request is ignored.
                        string reportDeptIdReplaStr = EscapeSql(hisDataObj.DeptId);
                        sb.Append(" AND REPORT_DEPT_ID='" + reportDeptIdReplaStr + "'");
                    }
                    break;
                case "0":
                    {
                        string reportUserSysIdReplaStr = EscapeSql(hisDataObj.UserSysId);
                        sb.Append(" AND REPORT_USER_SYS_ID='" + reportUserSysIdReplaStr + "'");
                    }
                    break;
            }
            return sb;
        }
        /// <summary>
        /// Runs without a Transfer: the BLL's boolean alone decides between "ok" and "notok".
        /// Exceptions are not caught here and reach the constructor's catch, so no reply is sent.
        /// </summary>
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool flag = outHosPressureReportBLL.CancelOutHosPressureReportData(cardNo);
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        #endregion

        #region 上报卡状态修改管理
        /// <summary>
        /// Changes only the state of one card, given by CARD_NO and CARD_STATE.
        /// </summary>
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // An empty CARD_STATE becomes the sentinel -1, which skips the BLL call and leaves
            // "notok". Text that is not a number makes Convert.ToDecimal throw before the try, so
            // the constructor logs it and no reply is sent.
            decimal cardState = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);
            string result = "notok";
            try
            {
                // The && keeps the BLL from being called for the -1 sentinel. The fixed 0 and
                // empty strings are passed as they stand. An exception from the BLL is swallowed
                // and the reply stays "notok".
                if (cardState != -1 && outHosPressureReportBLL.UpdateCardState(cardNo, 0, cardState, "", ""))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {

            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 上报卡实体 赋值
        /// <summary>
        /// 通过xml上报卡节点 实例化上报卡实体的方法
        /// </summary>
        /// <param name="ajaxGet">客户端传过来的xml对象</param>
        /// <returns></returns>
        public OUT_HOS_PRESSURE_REPORT GetOutHosPressureReportModel(ZYXmlAjaxGet ajaxGet)
        {
            //实例化上报卡的实体
            OUT_HOS_PRESSURE_REPORT outHosPressureReport = new OUT_HOS_PRESSURE_REPORT();
            // Builds the entity for both insert and update straight from form fields, without
            // reading the database. Text fields are copied as received. Empty date fields become
            // null and empty numeric fields become 0, while non-empty ones go through Convert,
            // which throws on malformed text.
            outHosPressureReport.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            ZYBLL.ConfigPage.ConfigPageBLL configPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            // IS_AUDIT is fixed at "1" here, so a "Submit" card always gets 提交未审核. The 已审核上报待归档
            // branch is reached only if this value changes.
            string IS_AUDIT = "1";
            //获取客户端传过来的上报卡状态,根据上报卡的状态来  储存上报卡的数据
            string cardState = ajaxGet.GetTextValue("CardState");
            // Any CardState other than SaveNotSubmit or Submit leaves REPORT_CARD_STATE at the
            // entity's default value.
            if (cardState == "SaveNotSubmit")
            {
                outHosPressureReport.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.提交待归档);
            }
            else if (cardState == "Submit")
            {
                if (IS_AUDIT == "0")
                {
                    outHosPressureReport.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.已审核上报待归档);
                }
                else
                {
                    outHosPressureReport.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.提交未审核);
                }
            }
            //住院号
            outHosPressureReport.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            //性别
            outHosPressureReport.PAT_SEX = ajaxGet.GetTextValue("PatSex");
            //年龄
            outHosPressureReport.PAT_AGE = ajaxGet.GetTextValue("PatAge");
            //上报日期//日期转换
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                // Convert.ToDateTime reads the text with the server's current culture and throws
                // FormatException on text it cannot parse. The same pattern repeats for every date
                // field below.
                outHosPressureReport.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                // A missing date is stored as null rather than a default date, so an update built
                // from a form with an empty date field carries null for that column.
                outHosPressureReport.REPORT_DATE = null;
            }
            //上报科室名称
            outHosPressureReport.REPORT_DEPT_NAME = ajaxGet.GetTextValue("hidLoginUserDeptName");
            //上报科室编码
            outHosPressureReport.REPORT_DEPT_ID = ajaxGet.GetTextValue("hidLoginUserDeptId");
            //上报用户主键
            outHosPressureReport.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("hidLoginUserSysId");
            //患者科室(登记时的科室)
            outHosPressureReport.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            //患者科室编号(登记时的科室)
            outHosPressureReport.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");

            //作废数据
            outHosPressureReport.CANCEL_DATA = "0";
            //最后修改时间
            outHosPressureReport.LAST_UPDATE_DATE = null;
            //最后修改人
            outHosPressureReport.LAST_UPDATE_BY = "";

            //上报人
            outHosPressureReport.REPORTER = ajaxGet.GetTextValue("hidLoginUserName");
            // An empty isqualified stores 0. Otherwise Convert.ToInt32 must parse it, so "1" gives
            // 1 and non-numeric text throws.
            outHosPressureReport.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));

            //患者来源
            outHosPressureReport.INOROUT_PAT = ajaxGet.GetTextValue("codeType");
            //床号
            outHosPressureReport.PAT_BED_CODE = ajaxGet.GetTextValue("PatBedCode");
            //姓名
            outHosPressureReport.PAT_NAME = ajaxGet.GetTextValue("PatName");
            //患者主要诊断
            outHosPressureReport.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            //压疮危险度评分
            outHosPressureReport.BRADON_SORE = ajaxGet.GetTextValue("BradonSore");
            //等级
            outHosPressureReport.PRESSURE_RANK = ajaxGet.GetTextValue("PressureRank");
            //患者状态
            outHosPressureReport.PAT_STATUS = ajaxGet.GetTextValue("PatStatus");
            //患者状态-其他
            outHosPressureReport.PAT_STATUS_OT = ajaxGet.GetTextValue("PatStatusOt");
            //压疮来源
            outHosPressureReport.PRESSURE_SOURCE = ajaxGet.GetTextValue("PressureSource");
            //入院来源
            outHosPressureReport.OUT_HOS_SOURCE = ajaxGet.GetTextValue("OutHosSource");
            //入院来源其它
            outHosPressureReport.OUT_HOS_SOURCE_OT = ajaxGet.GetTextValue("OutHosSourceOt");
            outHosPressureReport.IN_HOS_SOURCE = ajaxGet.GetTextValue("InHosSource");
            //来源地址
            outHosPressureReport.IN_HOS_SOURCE_ADDR = ajaxGet.GetTextValue("InHosSourceAddr");
            //产生时间
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("HappenTime")))
            {
                outHosPressureReport.HAPPEN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HappenTime"));
            }
            else
            {
                outHosPressureReport.HAPPEN_TIME = null;
            }
            //压疮部位
            outHosPressureReport.PRESSURE_PLACE1 = ajaxGet.GetTextValue("PressurePlace1");
            // Sites are numbered 1 to 4, while stages, wound descriptions, other-wound text and
            // areas are numbered 1 to 5, with three area values per number. Each field is copied
            // independently and they are tied together only by their numeric suffix.
            outHosPressureReport.PRESSURE_PLACE2 = ajaxGet.GetTextValue("PressurePlace2");
            outHosPressureReport.PRESSURE_PLACE3 = ajaxGet.GetTextValue("PressurePlace3");
            outHosPressureReport.PRESSURE_PLACE4 = ajaxGet.GetTextValue("PressurePlace4");
            //压疮部位分期
            outHosPressureReport.PRESSURE_CLASS1 = ajaxGet.GetTextValue("PressureClass1");
            outHosPressureReport.PRESSURE_CLASS2 = ajaxGet.GetTextValue("PressureClass2");
            outHosPressureReport.PRESSURE_CLASS3 = ajaxGet.GetTextValue("PressureClass3");
            outHosPressureReport.PRESSURE_CLASS4 = ajaxGet.GetTextValue("PressureClass4");
            outHosPressureReport.PRESSURE_CLASS5 = ajaxGet.GetTextValue("PressureClass5");
            //创面描述
            outHosPressureReport.PRESSURE_WOUND1 = ajaxGet.GetTextValue("PressureWound1");
            outHosPressureReport.PRESSURE_WOUND2 = ajaxGet.GetTextValue("PressureWound2");
            outHosPressureReport.PRESSURE_WOUND3 = ajaxGet.GetTextValue("PressureWound3");
            outHosPressureReport.PRESSURE_WOUND4 = ajaxGet.GetTextValue("PressureWound4");
            outHosPressureReport.PRESSURE_WOUND5 = ajaxGet.GetTextValue("PressureWound5");
            //创面面积
            outHosPressureReport.PRESSURE_AREA1_1 = ajaxGet.GetTextValue("PressureArea1_1");
            outHosPressureReport.PRESSURE_AREA1_2 = ajaxGet.GetTextValue("PressureArea1_2");
            outHosPressureReport.PRESSURE_AREA1_3 = ajaxGet.GetTextValue("PressureArea1_3");
            outHosPressureReport.PRESSURE_AREA2_1 = ajaxGet.GetTextValue("PressureArea2_1");
            outHosPressureReport.PRESSURE_AREA2_2 = ajaxGet.GetTextValue("PressureArea2_2");
            outHosPressureReport.PRESSURE_AREA2_3 = ajaxGet.GetTextValue("PressureArea2_3");
            outHosPressureReport.PRESSURE_AREA3_1 = ajaxGet.GetTextValue("PressureArea3_1");
            outHosPressureReport.PRESSURE_AREA3_2 = ajaxGet.GetTextValue("PressureArea3_2");
            outHosPressureReport.PRESSURE_AREA3_3 = ajaxGet.GetTextValue("PressureArea3_3");
            outHosPressureReport.PRESSURE_AREA4_1 = ajaxGet.GetTextValue("PressureArea4_1");
            outHosPressureReport.PRESSURE_AREA4_2 = ajaxGet.GetTextValue("PressureArea4_2");
            outHosPressureReport.PRESSURE_AREA4_3 = ajaxGet.GetTextValue("PressureArea4_3");
            outHosPressureReport.PRESSURE_AREA5_1 = ajaxGet.GetTextValue("PressureArea5_1");
            outHosPressureReport.PRESSURE_AREA5_2 = ajaxGet.GetTextValue("PressureArea5_2");
            outHosPressureReport.PRESSURE_AREA5_3 = ajaxGet.GetTextValue("PressureArea5_3");
            outHosPressureReport.PRESSURE_STATUS_OT = ajaxGet.GetTextValue("PressureStatusOt");
            outHosPressureReport.NURSE_MEASURE = ajaxGet.GetTextValue("NurseMeasure");
            outHosPressureReport.FAMILY_NAME = ajaxGet.GetTextValue("FamilyName");
            outHosPressureReport.RELATIONSHIP = ajaxGet.GetTextValue("Relationship");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatDate")))
            {
                outHosPressureReport.PAT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("PatDate"));
            }
            else
            {
                outHosPressureReport.PAT_DATE = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DirectorDate")))
            {
                outHosPressureReport.DIRECTOR_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("DirectorDate"));
            }
            else
            {
                outHosPressureReport.DIRECTOR_DATE = null;
            }
            outHosPressureReport.NURSE_MEASURE = ajaxGet.GetTextValue("NurseMeasure");
            outHosPressureReport.NURSE_SIGNATURE = ajaxGet.GetTextValue("NurseSignature");
            outHosPressureReport.HEAD_NURSE_SIGNATURE = ajaxGet.GetTextValue("HeadNurseSignature");
            outHosPressureReport.TRACE_RECORD = ajaxGet.GetTextValue("TraceRecord");
            outHosPressureReport.PAT_WHERE = ajaxGet.GetTextValue("PatWhere");
            outHosPressureReport.TO_DEPT1 = ajaxGet.GetTextValue("ToDept1");
            outHosPressureReport.TO_DEPT2 = ajaxGet.GetTextValue("ToDept2");
            outHosPressureReport.TO_DEPT3 = ajaxGet.GetTextValue("ToDept3");
            outHosPressureReport.TO_DEPT4 = ajaxGet.GetTextValue("ToDept4");
            outHosPressureReport.TO_DEPT5 = ajaxGet.GetTextValue("ToDept5");
            outHosPressureReport.TO_OUT_HOS = ajaxGet.GetTextValue("ToOutHos");
            outHosPressureReport.TO_DEATH = ajaxGet.GetTextValue("ToDeath");
            // CUT_LAPSE is the column the lapseTo filter in QueryCommonTerm compares against.
            outHosPressureReport.CUT_LAPSE = ajaxGet.GetTextValue("CutLapse");
            outHosPressureReport.CUT_PART1 = ajaxGet.GetTextValue("CutPart1");
            outHosPressureReport.CUT_PART2 = ajaxGet.GetTextValue("CutPart2");
            outHosPressureReport.CUT_PART3 = ajaxGet.GetTextValue("CutPart3");
            outHosPressureReport.CUT_PART4 = ajaxGet.GetTextValue("CutPart4");
            // The seven PatWhereTime fields and four CutTime fields all follow the same rule: an
            // empty value gives null, otherwise Convert.ToDateTime.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime1")))
            {
                outHosPressureReport.PAT_WHERE_TIME1 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime1"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME1 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime2")))
            {
                outHosPressureReport.PAT_WHERE_TIME2 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime2"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME2 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime3")))
            {
                outHosPressureReport.PAT_WHERE_TIME3 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime3"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME3 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime4")))
            {
                outHosPressureReport.PAT_WHERE_TIME4 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime4"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME4 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime5")))
            {
                outHosPressureReport.PAT_WHERE_TIME5 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime5"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME5 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime6")))
            {
                outHosPressureReport.PAT_WHERE_TIME6 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime6"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME6 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatWhereTime7")))
            {
                outHosPressureReport.PAT_WHERE_TIME7 = Convert.ToDateTime(ajaxGet.GetTextValue("PatWhereTime7"));
            }
            else
            {
                outHosPressureReport.PAT_WHERE_TIME7 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime1")))
            {
                outHosPressureReport.CUT_TIME1 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime1"));
            }
            else
            {
                outHosPressureReport.CUT_TIME1 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime2")))
            {
                outHosPressureReport.CUT_TIME2 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime2"));
            }
            else
            {
                outHosPressureReport.CUT_TIME2 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime3")))
            {
                outHosPressureReport.CUT_TIME3 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime3"));
            }
            else
            {
                outHosPressureReport.CUT_TIME3 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("CutTime4")))
            {
                outHosPressureReport.CUT_TIME4 = Convert.ToDateTime(ajaxGet.GetTextValue("CutTime4"));
            }
            else
            {
                outHosPressureReport.CUT_TIME4 = null;
            }
            //责任护士签名
            outHosPressureReport.CHARGE_PERSON_NAME = ajaxGet.GetTextValue("ChargePersonName");
            //主任签名
            outHosPressureReport.DIRECTOR_NAME = ajaxGet.GetTextValue("DirectorName");
            //转科到科室
            outHosPressureReport.CHANGE_DEPT_NAME = ajaxGet.GetTextValue("ChangeDeptName");

            outHosPressureReport.CHANGE_DEPT = ajaxGet.GetTextValue("ChangeDept");

            outHosPressureReport.OT_PRESSURE_WOUND1 = ajaxGet.GetTextValue("OtPressureWound1");
            outHosPressureReport.OT_PRESSURE_WOUND2 = ajaxGet.GetTextValue("OtPressureWound2");
            outHosPressureReport.OT_PRESSURE_WOUND3 = ajaxGet.GetTextValue("OtPressureWound3");
            outHosPressureReport.OT_PRESSURE_WOUND4 = ajaxGet.GetTextValue("OtPressureWound4");
            outHosPressureReport.OT_PRESSURE_WOUND5 = ajaxGet.GetTextValue("OtPressureWound5");
            //保存住院序号
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("inPatId")))
            {
                // IN_PAT_ID and PAT_IN_HOS_ID get 0, not null, when the form leaves them empty.
                // GetReportHistory can find a card by IN_PAT_ID.
                outHosPressureReport.IN_PAT_ID = Convert.ToDecimal(ajaxGet.GetTextValue("inPatId"));
            }
            else
            {
                outHosPressureReport.IN_PAT_ID = 0;
            }
            //保存就诊序号
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("patInHosId")))
            {
                outHosPressureReport.PAT_IN_HOS_ID = Convert.ToDecimal(ajaxGet.GetTextValue("patInHosId"));
            }
            else
            {
                outHosPressureReport.PAT_IN_HOS_ID = 0;
            }
            // Returned without CARD_NO. The update handler sets it from the request, and the add
            // handler reads it back after the BLL insert.
            return outHosPressureReport;
        }
        #endregion

        #region 对上报卡进行审核 并修改上报卡数据的状态
        /// <summary>
        /// 对上报卡进行审核 并修改上报卡数据的状态的方法
        /// </summary>
        public void AuditeOutHosPressureReport()
        {
            // Applies one audit decision inside a Transfer. ExamineAndVerify carries the decision.
            // The auditor's id, name, department, department name and time are all taken from
            // request fields and handed unchanged to the BLL.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer transfer = new Transfer();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(transfer, hisDataObj);
            //通过cardid,审核状态,审核不通过的原因,登陆用户的id,登录用户的科室,登录用户姓名,登录用户科室名称 审核的时间 来审核上报卡的记录
            string cardId = ajaxGet.GetTextValue("cardId");
            string examineAndVerify = ajaxGet.GetTextValue("ExamineAndVerify");
            string noPassReason = ajaxGet.GetTextValue("NotPassReason");
            string result = string.Empty;
            string hidLoginUserSysId = ajaxGet.GetTextValue("hidLoginUserSysId");
            string examineVerifyMan = ajaxGet.GetTextValue("examineVerifyManShow");
            string examineVerifyDept = ajaxGet.GetTextValue("examineVerifyDeptShow");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string examineVerifyTime = ajaxGet.GetTextValue("examineVerifyTime");
            try
            {
                //调用审核上报卡的方法对指定的上报卡进行审核
                bool flag = outHosPressureReportBLL.AuditeOutHosPressureReport(cardId, examineAndVerify,
                    noPassReason, hidLoginUserSysId, examineVerifyMan, hidLoginUserDeptId, examineVerifyDept, examineVerifyTime);
                // A false return, a failed ExecuteAll and any exception all end in RollbackTran
                // with "notok"; only a true flag followed by a successful commit replies "ok".
                if (flag)
                {
                    //修改数据成功
                    if (transfer.ExecuteAll())
                    {
                        result = "ok";
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                // Unlike the add and update handlers, this catch logs the exception before
                // replying "notok".
                ErrorLog.AddErrorLog("", ex, GetType().FullName);
                result = "notok";
            }
            ajaxSend.AddTextParam("result", string.IsNullOrEmpty(result) ? "notok" : result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取所有的在院 住院号非空的科室
        /// <summary>
        /// 获取所有的在院 住院号非空的科室
        /// </summary>
        public void GetAllInHospitalDeptMentForNurse()
        {
            // No request field is read. The reply is result "0" with no list when the query
            // returns nothing; otherwise it is "1" plus the first table as "list". The client must
            // therefore check result before reading list.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);
            DataSet data = outHosPressureReportBLL.GetAllInHospitalDeptMentForNurse();
            if (data == null || data.Tables[0].Rows.Count <= 0 || data.Tables[0] == null)
            {
                ajaxSend.AddTextParam("result", "0");
                ajaxSend.Send(response);
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", data.Tables[0]);
                ajaxSend.Send(response);
            }
        }
        #endregion

        #region 上报历史记录
        /// <summary>
        /// 上报历史记录
        /// </summary>
        private void GetReportHistory()
        {
            // Finds the earlier report cards of one patient. Without a PatInHosCode it appends AND
            // (1 =2), which no row meets, so the reply is result "0" instead of every card. With
            // code A1 and inPatId 12, the fragment reads AND ( PAT_IN_HOS_CODE = 'A1'  OR
            // IN_PAT_ID = 12 ), so a card stored under either identifier matches.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            StringBuilder sbSearchSql = new StringBuilder();

            string strPatInHosCode = EscapeSql(ajaxGet.GetTextValue("PatInHosCode"));

            if (!string.IsNullOrEmpty(strPatInHosCode))
            {
                sbSearchSql.Append("AND ( PAT_IN_HOS_CODE = '" + strPatInHosCode + "' ");
                string inPatId = ajaxGet.GetTextValue("inPatId");
                decimal inPatIdValue;
                // inPatId goes into the SQL unquoted, so it is added only if it parses as a
                // decimal. Otherwise the parenthesis is closed with the code test alone.
                if (!string.IsNullOrEmpty(inPatId) && decimal.TryParse(inPatId, out inPatIdValue))
                {
                    sbSearchSql.Append(" OR IN_PAT_ID = " + inPatId + " )");
                }
                else
                {
                    sbSearchSql.Append(")");
                }
            }
            else
            {
                sbSearchSql.Append("AND (1 =2) ");
            }

            OutHosPressureReportBLL outHosPressureReportBLL = new OutHosPressureReportBLL(hisDataObj);

            // This uses IntegratedQuery with the history fragment only, so none of the permission
            // scope built by QueryCommonTerm is applied here.
            DataTable dt = outHosPressureReportBLL.IntegratedQuery(sbSearchSql.ToString()).Tables[0];

            // Zero rows reply result "0" without a list, the same reply as a request with no
            // patient code.
            if (dt != null && dt.Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
                dt.Dispose();
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            ajaxSend.Send(response);
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted SQL literal: a'b becomes
        /// a''b. Null stays null, which the callers' IsNullOrEmpty checks treat as no filter.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
