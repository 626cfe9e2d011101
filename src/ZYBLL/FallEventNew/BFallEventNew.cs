/*
 * Serves Ajax requests for fall and bed-fall adverse event cards. The constructor saves the
 * request and response, reads the "para" request parameter and runs one handler, which reads
 * posted fields through ZYXmlAjaxGet, calls FallEventNewBLL and writes its answer to the response
 * through ZYXmlAjaxSend. The add handlers give the BLL a Transfer and commit it with ExecuteAll,
 * rolling back when the BLL or the commit fails; update, cancel and lookup handlers use a BLL
 * built from hisDataObj alone. The search handlers build a SQL condition fragment from a date
 * range and the login permission, then add a cancel filter and ordering before calling the BLL.
 * Two builder methods map form fields onto FALL_EVENT_NEW, one for the WuYuan form and one for the
 * general form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using ZYUtilTools;
using ZYHISDAL;
using Model;
using System.Web.SessionState;
using ZYBLL.FallEvent;

namespace ZYBLL.FallEventNew
{
    /// <summary>
    /// All work happens inside the constructor: building an instance for a page runs exactly one
    /// handler for that request, and no public method is needed afterwards.
    /// </summary>
    public class BFallEventNew : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Set once in the constructor before dispatch and shared by every handler; ZYXmlAjaxGet
        /// reads posted values from request and ZYXmlAjaxSend writes its reply to response.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BFallEventNew(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            // These two assignments must stay ahead of the switch, because each handler it calls
            // reads request or response straight away.
            request = page.Request;
            response = page.Response;
            // An exception that escapes a handler is logged here with code "8" and this class
            // name. If it happens before the handler calls send.Send, no reply is written. A bad
            // date string in a model builder, which runs outside the handlers' own try blocks,
            // ends up here.
            try
            {
                // A missing or unrecognised "para" value matches no case, so nothing runs and
                // nothing is written to the response.
                switch (page.Request.Params["para"])
                {
                    case "AddData":
                        AddData();//此处用于添加不良事件卡片
                        break;
                    case "SearchData":
                        SearchData();//此处用于查询录入护士个人或科室的所有不良事件卡片
                        break;
                    case "SearchDataPy":
                        SearchDataPy();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();//此处用于查询某一不良事件卡片信息
                        break;
                    case "GetDataByCardNoWuYuan"://此处用于查询某一不良事件卡片信息
                        GetDataByCardNoWuYuan();
                        break;
                    case "UpdateData":
                        UpdateData();
                        break;
                    case "UpdateDataWuYuan":
                        UpdateDataWuYuan();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                    case "AddDataWuYuan":
                        AddDataWuYuan();//此处用于添加五院不良事件卡片
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }
        /// <summary>
        /// 转义拼接到SQL中的字符串值
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value stays inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil. A null input comes back as null, which the callers'
            // null checks then handle.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 修改跌倒、坠床(五院)
        /// </summary>
        public void UpdateDataWuYuan()
        {
            // Flow: build the WuYuan model from the form, attach the card number, ask the BLL to
            // update, and reply "ok" or "notok".
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            // The WuYuan builder never reads cardNo, so the card number is copied on the next
            // line; without it CARD_NO would stay unset on the model sent to the BLL.
            Model.FALL_EVENT_NEW fallEvent = GetFallEventNewWuYuanModel(ajaxGet);
            fallEvent.CARD_NO = ajaxGet.GetTextValue("cardNo");
            // Starts as "notok" and becomes "ok" only when the BLL returns true. An exception from
            // the BLL is caught below and leaves "notok".
            string result = "notok";
            try
            {
                // Built without a Transfer, unlike the add handlers, so nothing here calls
                // ExecuteAll or RollbackTran.
                FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
                if (bllObj.UpdateDataWuYuan(fallEvent))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {
            }
            send.AddTextParam("result", result);
            send.Send(response);
        }
        /// <summary>
        /// 查询是否存在该卡号
        /// </summary>
        public void GetDataByCardNoWuYuan()
        {
            StringBuilder builderSearch = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
            // When the card number is empty or null, no card condition is added, and the fragment
            // holds only the cancel filter and the ordering.
            string cardNo = EscapeSql(ajaxGet.GetTextValue("cardNo"));

            if (cardNo != "" && cardNo != null)
            {
                builderSearch.Append(" AND A.CARD_NO='" + cardNo + "'");
            }

            // Keeps only cards whose CANCEL_DATA is 0, newest AUTO_ID first, so the first row of
            // the reply is the latest matching record.
            builderSearch.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet resultSet = bllObj.GetWuYuanList(builderSearch.ToString());
            // The reply is "0" when no dataset comes back or its first table has no rows.
            // Otherwise it is "1", and the whole table is added as the "list" collection.
            if (resultSet == null || resultSet.Tables[0] == null || resultSet.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", resultSet.Tables[0]);
            }
            send.Send(response);
        }
        /// <summary>
        /// 添加跌倒、坠床(五院)
        /// </summary>
        public void AddDataWuYuan()
        {
            // Same commit pattern as AddData, but it uses the WuYuan model builder and the BLL's
            // AddDataWuYuan method.
            string result = string.Empty;
            // The BLL receives this Transfer, and the save is reported only when ExecuteAll
            // returns true afterwards. Every failure path calls RollbackTran.
            Transfer transObj = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(transObj, hisDataObj);
            Model.FALL_EVENT_NEW fallEventNew = GetFallEventNewWuYuanModel(ajaxGet);
            try
            {
                bool blnResult = bllObj.AddDataWuYuan(fallEventNew);
                if (blnResult)
                {
                    if (transObj.ExecuteAll())
                    {
                        // The reply is "ok," followed by the card number, for example "ok,123".
                        // The builder never sets CARD_NO, so the value is whatever the model holds
                        // after AddDataWuYuan, or empty if nothing set it.
                        result = "ok," + fallEventNew.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // This throw lands in the catch below, which rolls back and keeps "notok";
                        // the message itself is never sent to the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // The BLL reported failure, so any work it registered on the Transfer is
                    // discarded before "notok" is sent.
                    transObj.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transObj.RollbackTran();
                result = "notok";
            }
            send.AddTextParam("result", result);
            send.Send(response);
        }
        /// <summary>
        /// 添加跌倒、坠床
        /// </summary>
        public void AddData()
        {
            // Transactional add for the general form: build the model, have AddDataParentAndChild
            // register the work on the Transfer, commit with ExecuteAll, and roll back on any
            // failure.
            string result = string.Empty;
            Transfer transObj = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(transObj, hisDataObj);
            // The general builder also reads configuration to set REPORT_CARD_STATE, so a new card
            // starts in the state that configuration selects.
            Model.FALL_EVENT_NEW fallEventNew = GetFallEventNewModel(ajaxGet);
            try
            {
                bool blnResult = bllObj.AddDataParentAndChild(fallEventNew);
                if (blnResult)
                {
                    if (transObj.ExecuteAll())
                    {
                        // The reply carries the card number read from the model after the BLL
                        // call, since the builder itself never sets CARD_NO.
                        result = "ok," + fallEventNew.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transObj.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                // Rolls back after both BLL exceptions and the commit-failure throw above, so a
                // half-registered add is never left pending.
                transObj.RollbackTran();
                result = "notok";
            }
            send.AddTextParam("result", result);
            send.Send(response);
        }
        /// <summary>
        /// 查询录入科室（该科室所有录入护士）
        /// </summary>
        public void SearchData()
        {
            // The fragment is built in three parts: optional date bounds, a permission scope, then
            // the cancel filters and ordering. The query uses alias B for report fields and alias
            // A for ordering.
            StringBuilder builderSearch = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
            // Date values are expected as yyyy-mm-dd, because a time is appended and then parsed
            // with the format 'yyyy-mm-dd hh24:mi:ss'.
            string beginTime = EscapeSql(ajaxGet.GetTextValue("text_begin_date"));
            string endTime = EscapeSql(ajaxGet.GetTextValue("text_end_date"));
            string permissionId = LoginPermissionId;
            string loginUserId = EscapeSql(hisDataObj.UserSysId);
            // Used only in case "7", to look up a mapped department; it is never placed in the SQL
            // text directly.
            string loginUserCode = LoginUser.UserCode;   //症状护理里面的权限记录在登陆信息表里面HIDDEN
            string loginUserDeptId = EscapeSql(hisDataObj.DeptId);

            #region 查询时间

            if (beginTime != "" && beginTime != null)
            {
                // The begin bound gets 00:00:00 and the end bound gets 23:59:59, so both the first
                // and the last day are included in full. Either bound is skipped when empty or
                // null.
                builderSearch.Append(" AND B.REPORT_DATE>=to_date('" + beginTime + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endTime != "" && endTime != null)
            {
                builderSearch.Append(" AND B.REPORT_DATE<=to_date('" + endTime + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            #endregion
            //权限 0、1个人权限 2、11科护士长的科室权限 9、10全院权限 7院感环安护理权限
            switch (permissionId)
            {
                case "0":
                case "1":
                    ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // When the lookup returns a non-empty value, that value replaces the login id
                    // inside the IN ('...') list; otherwise only the escaped login id is matched.
                    string userId = processPageBLL.GetAllUserSysId(loginUserId);
                    if (!string.IsNullOrEmpty(userId))
                    {
                        loginUserId = userId;
                    }
                    builderSearch.Append(" AND B.REPORT_USER_SYS_ID  IN ('" + loginUserId + "')");
                    break;
                case "2":
                case "11":
                    //科护士长查询本人录入及事件处理记录中科室(含责任科室)为其所在科室的不良事件记录
                    if (!this.IsDept(loginUserDeptId))
                    {
                        // Matches cards reported by this user, or cards whose number appears in
                        // DATA_PROCESSING_LOG with the login department as processing, head
                        // processing or duty department and a CARD_TYPE of at least 2.
                        builderSearch.Append(" AND (B.REPORT_USER_SYS_ID IN('" + loginUserId + "')" + " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                               " FROM DATA_PROCESSING_LOG " +
                               " WHERE (PROCESSE_DEPTMENT_ID = '" + loginUserDeptId + "' OR " +
                               " HEAD_PROCESSE_DEPTMENT_ID = '" + loginUserDeptId + "' OR " +
                               " DUTY_DEPTMENT_ID = '" + loginUserDeptId + "') " +
                               " AND CARD_TYPE >= 2) " + ")");
                    }
                    break;

                case "9":
                case "10":
                    #region 全院 入科准备添加其权限 使其可查看全部的不良事件
                    // 1=1 adds no restriction, so these permissions see every card that passes the
                    // date and cancel filters.
                    builderSearch.Append(" AND 1=1 ");
                    break;
                #endregion

                case "7":
                    //对应后台院感环安护理权限,查向事件处理记录科室(含责任科室)为他所在科室(部门)的不良事件
                    ProcessPage.ProcessPageBLL processPageBLL1 = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // If a mapped department code exists for the user code, it replaces the
                    // session department in every comparison below; otherwise the escaped session
                    // department is used.
                    string deptCode1 = processPageBLL1.GetDeptMaoppingHarm(loginUserCode);
                    if (!string.IsNullOrEmpty(deptCode1))
                    {
                        loginUserDeptId = deptCode1;
                    }

                    // Like the branch for "2" and "11", but it matches the report department in
                    // B.REPORT_DEPT_ID instead of the reporting user.
                    builderSearch.Append(" AND (B.REPORT_DEPT_ID IN('" + loginUserDeptId + "')" + " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                                                       " FROM DATA_PROCESSING_LOG " +
                                                                       " WHERE (PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                                                       " HEAD_PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                                                       " DUTY_DEPTMENT_ID IN ('" + loginUserDeptId + "')) " +
                                                                       " AND CARD_TYPE >= 2) " + ")");
                    break;
                default:
                    builderSearch.Append(" 1=5");
                    break;
            }

            // This search excludes cards cancelled in either table, A or B; SearchDataPy checks
            // only A.CANCEL_DATA.
            builderSearch.Append("  AND A.CANCEL_DATA=0 AND B.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet dbSearch = bllObj.GetList(builderSearch.ToString());
            // ExcelDataTable and ExcelColumns are static members of AbstractSubPage, so they hold
            // the latest search's table and requested columns at class level, not per page
            // instance.
            TelbeTo.AbstractSubPage.ExcelDataTable = dbSearch.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            // The first table is turned into JSON and sent as the text parameter "list", not as a
            // collection like the card lookups.
            string resultSearch = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dbSearch == null ? null : dbSearch.Tables[0]);
            send.AddTextParam("list", resultSearch);
            send.Send(response);
        }
        /// <summary>
        /// 搜索公用添加权限范围(查询录入科室（拍片填报科室）)
        /// </summary>
        public void SearchDataPy()
        {
            // Same structure as SearchData, but every condition uses alias A: REPORT_DATE,
            // REPORT_USER_SYS_ID and REPORT_DEPT_CODE. Only A.CANCEL_DATA is filtered.
            StringBuilder builderSearch = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
            string beginTime = EscapeSql(ajaxGet.GetTextValue("text_begin_date"));
            string endTime = EscapeSql(ajaxGet.GetTextValue("text_end_date"));
            string permissionId = LoginPermissionId;
            string loginUserId = EscapeSql(hisDataObj.UserSysId);
            string loginUserCode = LoginUser.UserCode;   //症状护理里面的权限记录在登陆信息表里面HIDDEN
            string loginUserDeptId = EscapeSql(hisDataObj.DeptId);
            #region 查询时间

            if (beginTime != "" && beginTime != null)
            {
                // Whole-day bounds, as in SearchData: 00:00:00 on the begin date and 23:59:59 on
                // the end date. Each bound is skipped when its value is empty or null.
                builderSearch.Append(" AND A.REPORT_DATE>=to_date('" + beginTime + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endTime != "" && endTime != null)
            {
                builderSearch.Append(" AND A.REPORT_DATE<=to_date('" + endTime + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            #endregion
            //权限 0、1个人权限 2、11科护士长的科室权限 9、10全院权限 7院感环安护理权限
            switch (permissionId)
            {
                case "0":
                case "1":
                    ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    string userId = processPageBLL.GetAllUserSysId(loginUserId);
                    if (!string.IsNullOrEmpty(userId))
                    {
                        loginUserId = userId;
                    }
                    builderSearch.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + loginUserId + "')");
                    break;
                case "2":
                case "11":
                    //科护士长查询本人录入及事件处理记录中科室(含责任科室)为其所在科室的不良事件记录
                    if (!this.IsDept(loginUserDeptId))
                    {
                        // Reported by this user, or named in DATA_PROCESSING_LOG under the login
                        // department with a CARD_TYPE of at least 2. The branch is skipped when
                        // IsDept returns true.
                        builderSearch.Append(" AND (A.REPORT_USER_SYS_ID IN('" + loginUserId + "')" + " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                              " FROM DATA_PROCESSING_LOG " +
                              " WHERE (PROCESSE_DEPTMENT_ID = '" + loginUserDeptId + "' OR " +
                              " HEAD_PROCESSE_DEPTMENT_ID = '" + loginUserDeptId + "' OR " +
                              " DUTY_DEPTMENT_ID = '" + loginUserDeptId + "') " +
                              " AND CARD_TYPE >= 2) " + ")");
                    }
                    break;

                case "9":
                case "10":
                    #region 全院 入科准备添加其权限 使其可查看全部的不良事件
                    builderSearch.Append(" AND 1=1 ");
                    break;
                #endregion

                case "7":
                    //对应后台院感环安护理权限,查向事件处理记录科室(含责任科室)为他所在科室(部门)的不良事件
                    ProcessPage.ProcessPageBLL processPageBLL1 = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    string deptCode1 = processPageBLL1.GetDeptMaoppingHarm(loginUserCode);
                    if (!string.IsNullOrEmpty(deptCode1))
                    {
                        loginUserDeptId = deptCode1;
                    }

                    // Compares A.REPORT_DEPT_CODE where SearchData compares B.REPORT_DEPT_ID; the
                    // DATA_PROCESSING_LOG subquery is the same.
                    builderSearch.Append(" AND (A.REPORT_DEPT_CODE IN('" + loginUserDeptId + "')" + " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO " +
                                                                       " FROM DATA_PROCESSING_LOG " +
                                                                       " WHERE (PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                                                       " HEAD_PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                                                       " DUTY_DEPTMENT_ID IN ('" + loginUserDeptId + "')) " +
                                                                       " AND CARD_TYPE >= 2) " + ")");
                    break;
                default:
                    builderSearch.Append(" 1=5");
                    break;
            }

            // Only the A table's cancel flag is checked here, newest AUTO_ID first.
            builderSearch.Append("  AND A.CANCEL_DATA=0  ORDER BY A.AUTO_ID DESC");
            DataSet dbSearch = bllObj.GetList(builderSearch.ToString());
            // Overwrites the same static export fields that SearchData sets, so whichever search
            // ran last decides their contents.
            TelbeTo.AbstractSubPage.ExcelDataTable = dbSearch.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            string resultSearch = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dbSearch == null ? null : dbSearch.Tables[0]);
            send.AddTextParam("list", resultSearch);
            send.Send(response);
        }
        /// <summary>
        /// 查询是否存在该卡号
        /// </summary>
        public void GetDataByCardNo()
        {
            // Same lookup as GetDataByCardNoWuYuan, but it queries through GetList instead of
            // GetWuYuanList.
            StringBuilder builderSearch = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
            string cardNo = EscapeSql(ajaxGet.GetTextValue("cardNo"));

            if (cardNo != "" && cardNo != null)
            {
                builderSearch.Append(" AND A.CARD_NO='" + cardNo + "'");
            }

            builderSearch.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            // The reply is "0" for no dataset or no rows, otherwise "1" with the table as the
            // "list" collection.
            DataSet resultSet = bllObj.GetList(builderSearch.ToString());
            if (resultSet == null || resultSet.Tables[0] == null || resultSet.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", resultSet.Tables[0]);
            }
            send.Send(response);
        }
        /// <summary>
        /// 修改跌倒、坠床
        /// </summary>
        public void UpdateData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();

            // Because the general builder also sets REPORT_CARD_STATE from configuration, the
            // model sent for update carries that configured state along with the form fields.
            Model.FALL_EVENT_NEW fallEvent = GetFallEventNewModel(ajaxGet);
            // The builder does not read cardNo, so it is set here before the BLL call.
            fallEvent.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string result = "notok";
            try
            {
                FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
                // "ok" only when UpdateDataParentAndChild returns true; exceptions are caught
                // below and leave "notok".
                if (bllObj.UpdateDataParentAndChild(fallEvent))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {
            }
            send.AddTextParam("result", result);
            send.Send(response);
        }
        /// <summary>
        /// 获取追踪记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            IList<NURSE_TRACK_REMARK> trackRecordList = new List<NURSE_TRACK_REMARK>();
            // Sets how many indexed rows are read. For example, a length of 2 reads the fields
            // with suffixes 0 and 1. Convert.ToDecimal turns a null string into 0, so no rows are
            // read then, while text that is not a number throws.
            decimal tableObjectlength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            for (int i = 0; i < tableObjectlength; i++)
            {
                Model.NURSE_TRACK_REMARK trackRecord = new NURSE_TRACK_REMARK();
                // An empty or null date leaves REMARK_DATE null. Otherwise Convert.ToDateTime
                // parses it and throws on text it cannot read.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    trackRecord.REMARK_DATE = null;
                }
                else
                {
                    trackRecord.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                trackRecord.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                trackRecord.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The form sends no remarker system id, so each record gets an empty string
                // instead.
                trackRecord.REMARKER_SYS_ID = "";
                trackRecordList.Add(trackRecord);
            }
            return trackRecordList;
        }
        /// <summary>
        /// 获取五院的不良事件对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns>五院的不良事件对象</returns>
        public Model.FALL_EVENT_NEW GetFallEventNewWuYuanModel(ZYXmlAjaxGet ajaxGet)
        {
            // Reads the WuYuan form's keys, such as patSex, fallsNumber and causetype. It sets
            // neither CARD_NO nor REPORT_CARD_STATE; callers or the BLL handle those.
            Model.FALL_EVENT_NEW fallEventNew = new FALL_EVENT_NEW();
            fallEventNew.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            fallEventNew.PAT_SEX = ajaxGet.GetTextValue("patSex");
            fallEventNew.PAT_AGE = ajaxGet.GetTextValue("patAge");
            fallEventNew.PAT_NAME = ajaxGet.GetTextValue("patName");
            // An empty or missing report date leaves REPORT_DATE null instead of reaching
            // Convert.ToDateTime.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                fallEventNew.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                fallEventNew.REPORT_DATE = null;
            }
            fallEventNew.FALLS_NUMBER = ajaxGet.GetTextValue("fallsNumber");
            fallEventNew.ACTIVITY_ABILITY = ajaxGet.GetTextValue("activityAbility");
            fallEventNew.ACTIVITY = ajaxGet.GetTextValue("activity");
            fallEventNew.STUMBLE = ajaxGet.GetTextValue("stumble");
            fallEventNew.INJURY_DEGREE = ajaxGet.GetTextValue("injuryDegree");
            fallEventNew.CAUSE_TYPE = ajaxGet.GetTextValue("causetype");
            fallEventNew.IS_RISK_ASSESSMENT = ajaxGet.GetTextValue("isRiskAssessment");
            fallEventNew.RISK_TOOL = ajaxGet.GetTextValue("riskTool");
            fallEventNew.GRADE = ajaxGet.GetTextValue("grade");
            fallEventNew.RISK_DEGREE = ajaxGet.GetTextValue("riskDegree");
            fallEventNew.INTERVAL_TIME = ajaxGet.GetTextValue("intervalTime");
            fallEventNew.FILL_CONSTRAIN = ajaxGet.GetTextValue("fillConstrain");
            fallEventNew.IN_DUTY_NURSE = ajaxGet.GetTextValue("inDutyNurse");
            fallEventNew.NURSE_NUMBER = ajaxGet.GetTextValue("nurseNumber");
            fallEventNew.HOSPITAL_NUMBER = ajaxGet.GetTextValue("hospitalNumber");
            //增加五院独有的字段
            fallEventNew.WALK_ASSISTANCE = ajaxGet.GetTextValue("walkAssistance");

            return fallEventNew;
        }
        /// <summary>
        /// 根据页面提交的数据获取跌倒、坠床不良事件对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.FALL_EVENT_NEW GetFallEventNewModel(ZYXmlAjaxGet ajaxGet)
        {
            Model.FALL_EVENT_NEW fallEventNew = new FALL_EVENT_NEW();
            ConfigPage.ConfigPageBLL cgpgBll = new ConfigPage.ConfigPageBLL(hisDataObj);
            // Worked cases: NeRadio "0" with NeDirector "1" gives ReviewWaiting; NeRadio "0" with
            // any other NeDirector gives QC; any NeRadio other than "0", null included, gives
            // WardDirectorConfirm. The enum value is stored as a decimal.
            string neRadio = cgpgBll.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            string neDirector = cgpgBll.ConfigXmlSelectNode("BasisConfig", "NeDirector");
            //检查设置里面有没有设置总流程开始工作节点
            if (neRadio == "0")
            {
                if (neDirector == "1")
                {
                    fallEventNew.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReviewWaiting);
                }
                else
                {
                    fallEventNew.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.QC);
                }
            }
            else
            {
                fallEventNew.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.WardDirectorConfirm);
            }
            fallEventNew.DIMIAN = ajaxGet.GetTextValue("dimian");
            fallEventNew.LIGHT = ajaxGet.GetTextValue("light");
            fallEventNew.BOUND = ajaxGet.GetTextValue("bound");

            fallEventNew.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            // The general form sends the sex under "patSexName", while the WuYuan builder reads
            // "patSex".
            fallEventNew.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            fallEventNew.PAT_AGE = ajaxGet.GetTextValue("patAge");
            fallEventNew.PAT_NAME = ajaxGet.GetTextValue("patName");
            fallEventNew.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            fallEventNew.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");

            fallEventNew.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            fallEventNew.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            fallEventNew.PAT_AGE = ajaxGet.GetTextValue("patAge");
            fallEventNew.PAT_NAME = ajaxGet.GetTextValue("patName");
            fallEventNew.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            fallEventNew.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            // The same null-or-parse rule is used for ReportDate, HeadNurseTime, DeptNurseTime,
            // DDYFZKTime and PatInTime: empty means null, and any other text must parse as a date
            // or the request fails.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                fallEventNew.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                fallEventNew.REPORT_DATE = null;
            }

            fallEventNew.HAPPEN_TIME = ajaxGet.GetTextValue("HappenTime");
            fallEventNew.JOB_NAME = ajaxGet.GetTextValue("JobName");
            fallEventNew.EDUCATION_DEGREE = ajaxGet.GetTextValue("EducationDegree");
            fallEventNew.HEALTH_EDUCATION = ajaxGet.GetTextValue("HealthEducation");
            fallEventNew.FALL_PLACE = ajaxGet.GetTextValue("FallPlace");
            fallEventNew.ACTIVITY = ajaxGet.GetTextValue("Activity");
            fallEventNew.WEAKNESS = ajaxGet.GetTextValue("Weakness");
            fallEventNew.ACTIVITY_ABILITY = ajaxGet.GetTextValue("ActivityAbility");
            fallEventNew.SEE_OBSTACLE = ajaxGet.GetTextValue("SeeObstacle");
            fallEventNew.SLEEP_OBSTACLE = ajaxGet.GetTextValue("SleepObstacle");

            fallEventNew.SENSE_OBSTACLE = ajaxGet.GetTextValue("SenseObstacle");
            

            fallEventNew.ACTIVITY_OBSTACLE = ajaxGet.GetTextValue("ActivityObstacle");
            fallEventNew.HAVE_CATHETER = ajaxGet.GetTextValue("HaveCatheter");
            fallEventNew.RISK_ASSESSMENT = ajaxGet.GetTextValue("RiskAssessment");
            fallEventNew.EXCRETION_CHANGE = ajaxGet.GetTextValue("ExcretionChange");
            fallEventNew.USE_DRUGS1 = ajaxGet.GetTextValue("UseDrugs1");
            fallEventNew.USE_DRUGS2 = ajaxGet.GetTextValue("UseDrugs2");
            fallEventNew.IS_OPERATION = ajaxGet.GetTextValue("IsOperation");
            fallEventNew.PAIN = ajaxGet.GetTextValue("Pain");
            fallEventNew.IS_DIZZY = ajaxGet.GetTextValue("IsDizzy");
            fallEventNew.IS_FALL = ajaxGet.GetTextValue("IsFall");
            fallEventNew.UNSTEADY_GAIT = ajaxGet.GetTextValue("UnsteadyGait");
            fallEventNew.PATHOGLYCEMIA = ajaxGet.GetTextValue("Pathoglycemia");
            fallEventNew.BMI = ajaxGet.GetTextValue("BMI");
            fallEventNew.ACCOMPANY = ajaxGet.GetTextValue("Accompany");
            fallEventNew.PAST_HISTORY = ajaxGet.GetTextValue("PastHistory");
            fallEventNew.EVENT_PROCESS = ajaxGet.GetTextValue("EventProcess");
            fallEventNew.SCORE = ajaxGet.GetTextValue("Score");
            fallEventNew.FALL_HISTORY = ajaxGet.GetTextValue("FallHistory");
            fallEventNew.MORE_DIAGNOSIS = ajaxGet.GetTextValue("MoreDiagnosis");
            fallEventNew.WALK_ASSISTANCE = ajaxGet.GetTextValue("WalkAssistance");

            fallEventNew.VENOUS_TRANSFUSION = ajaxGet.GetTextValue("VenousTransfusion");
            fallEventNew.GAIT = ajaxGet.GetTextValue("Gait");
            fallEventNew.COGNITIVE_STATE = ajaxGet.GetTextValue("CognitiveState");
            fallEventNew.HYPOTENSOR = ajaxGet.GetTextValue("Hypotensor");
            fallEventNew.FALL_REASON = ajaxGet.GetTextValue("FallReason");
            fallEventNew.FALL_DEAL = ajaxGet.GetTextValue("FallDeal");
            fallEventNew.INJURY_DEGREE = ajaxGet.GetTextValue("InjuryDegree");
            fallEventNew.EXPLAIN = ajaxGet.GetTextValue("Explain");

            fallEventNew.WORK_NURSE = ajaxGet.GetTextValue("WorkNurse");
            fallEventNew.WORKING_LIFE = ajaxGet.GetTextValue("WorkingLife");
            fallEventNew.PROFESSION_RANKS = ajaxGet.GetTextValue("ProfessionRanks");
            fallEventNew.EDUCATION = ajaxGet.GetTextValue("Education");
            fallEventNew.PAT_NUM = ajaxGet.GetTextValue("PatNum");
            fallEventNew.CRITICAL_PAT_NUM = ajaxGet.GetTextValue("CriticalPatNum");
            fallEventNew.NURSER_NUM = ajaxGet.GetTextValue("NurserNum");
            fallEventNew.OPERATION_NUM = ajaxGet.GetTextValue("OperationNum");

            fallEventNew.HHB = ajaxGet.GetTextValue("HHB");
            fallEventNew.HEAD_NURSE_OPINION = ajaxGet.GetTextValue("HeadNurseOpinion");
            // The head nurse opinion and its time are read separately, so an opinion can be saved
            // with a null time.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("HeadNurseTime")))
            {
                fallEventNew.HEAD_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HeadNurseTime"));
            }
            else
            {
                fallEventNew.HEAD_NURSE_TIME = null;
            }
            fallEventNew.DEPT_NURSE_OPINION = ajaxGet.GetTextValue("DeptNurseOpinion");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DeptNurseTime")))
            {
                fallEventNew.DEPT_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DeptNurseTime"));
            }
            else
            {
                fallEventNew.DEPT_NURSE_TIME = null;
            }


            fallEventNew.DDYFZK_OPINION = ajaxGet.GetTextValue("DDYFZKOpinion");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DDYFZKTime")))
            {
                fallEventNew.DDYFZK_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DDYFZKTime"));
            }
            else
            {
                fallEventNew.DDYFZK_TIME = null;
            }

            // Reporter department and user come from posted fields, not from the login session.
            fallEventNew.HL_APPRAISE = ajaxGet.GetTextValue("HLAppraise");
            fallEventNew.ZG_APPRAISE = ajaxGet.GetTextValue("ZGAppraise");
            fallEventNew.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            fallEventNew.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            fallEventNew.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            fallEventNew.REPORT_USER_NAME = ajaxGet.GetTextValue("ReportUserName");
            // Only reportType "1" fills the block below. For any other value, those fields keep
            // their default values on the new object.
            string reportType = ajaxGet.GetTextValue("reportType");
            //个人的
            if (reportType == "1")
            {
                fallEventNew.PAT_DEPT_NAME = ajaxGet.GetTextValue("PatDeptName");
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatInTime")))
                {
                    fallEventNew.PAT_IN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("PatInTime"));
                }
                else
                {
                    fallEventNew.PAT_IN_TIME = null;
                }

                fallEventNew.NURSE_RANK = ajaxGet.GetTextValue("NurseRank");
                fallEventNew.IS_RISK_ASSESSMENT = ajaxGet.GetTextValue("IsRiskAssessment");
                fallEventNew.INTERVAL_TIME = ajaxGet.GetTextValue("IntervalTime");
                fallEventNew.PERSON_MORSE = ajaxGet.GetTextValue("PersonMorse");
                fallEventNew.CHILD_HUMPTY = ajaxGet.GetTextValue("ChildHumpty");
                fallEventNew.RISK_DEGREE = ajaxGet.GetTextValue("RiskDegree");
                fallEventNew.BAD_EVENT_RANK = ajaxGet.GetTextValue("BadEventRank");
                fallEventNew.MEDICAL_FALL_PLACE = ajaxGet.GetTextValue("MedicalFallPlace");
                fallEventNew.OT_FALL_PLACE = ajaxGet.GetTextValue("OtFallPlace");
                fallEventNew.OT_ACTIVITY = ajaxGet.GetTextValue("OtActivity");
                fallEventNew.SELF_CARE = ajaxGet.GetTextValue("SelfCare");
                fallEventNew.OT_FALL_REASON1 = ajaxGet.GetTextValue("OtFallReason1");
                fallEventNew.OT_FALL_REASON2 = ajaxGet.GetTextValue("OtFallReason2");
                fallEventNew.NURSE_WORK_LIFE = ajaxGet.GetTextValue("NurseWorkLife");
                fallEventNew.WORK_NURSE_RANK = ajaxGet.GetTextValue("WorkNurseRank");
                fallEventNew.WORK_DOCTOR_LIFE = ajaxGet.GetTextValue("WorkDoctorLife");
                fallEventNew.IN_DUTY_NURSE = ajaxGet.GetTextValue("InDutyNurse");
            }
            //公用的
            fallEventNew.ENVIRONMENT_FACTORS = ajaxGet.GetTextValue("EnvironmentFactors");
            fallEventNew.INJURY_LEVEL = ajaxGet.GetTextValue("InjuryLevel");

            return fallEventNew;
        }
        /// <summary>
        /// 删除不良事件
        /// </summary>
        public void CancelData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            // The card number is passed to the BLL as received, without EscapeSql.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string result = "notok";
            try
            {
                FallEventNewBLL bllObj = new FallEventNewBLL(hisDataObj);
                // "ok" only when the BLL's CancelData returns true; an exception leaves "notok".
                if (bllObj.CancelData(cardNo))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {
            }
            send.AddTextParam("result", result);
            send.Send(response);
        }
        #region 判断登录科室是否在配置的病区科室中
        /// <summary>
        /// 判断登录科室是否在基础配置NeDeptId所列的科室中(仅NeRadio为0时生效)
        /// </summary>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // The list is read only when NeRadio is "0". Otherwise result stays an empty string,
            // its split gives a single element, and the method returns false.
            bool flag = false;
            ConfigPage.ConfigPageBLL configPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string result = "";
            if (configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio") == "0")
            {
                result = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            // Expected form: text, then ';', then comma-separated department ids. For example,
            // "x;101,102" yields 101 and 102, and department 102 returns true. Only the segment
            // after the first ';' is used.
            string[] cols = result.Split(';');
            if (cols.Length > 1)
            {
                cols = cols[1].Split(',');
            }
            else
            {
                return false;
            }

            // Exact, case-sensitive string match; the loop stops at the first hit.
            for (int i = 0; i < cols.Length; i++)
            {
                if (hidLoginUserDeptId == cols[i])
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        #endregion
    }
}
