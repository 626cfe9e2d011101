/*
 * Answers the desktop page's ajax requests. The constructor reads the request's "para" value and
 * runs one handler. Each handler takes the user, department and permission values from the page
 * and the request, queries EricMyDeskTopBLL or MyDesktopBLL, and writes the result through
 * ZYXmlAjaxSend. Count handlers pass "NUM", loop over a comma-separated list of card types and
 * collect one NUM/NAME/ENAME row per type through DataTableAddDt. Data handlers pass "DATA" for a
 * single card type, send the rows as JSON, and leave the table plus the requested column list in
 * AbstractSubPage.ExcelDataTable and ExcelColumns for a later export. Most handlers first replace
 * the login sys id with the value from ProcessPageBLL.GetAllUserSysId, while GetMyDutyData,
 * GetMyRelatedData and the CombinationQuery methods build SQL condition text themselves and hand
 * it to MyDesktopBLL.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using TelbeTo;
using System.Web;
using ZYDAL.MyDesktop;
using ZYDAL;
using ZYUtilTools;
using Newtonsoft.Json.Linq;
using ZYModel;
using Newtonsoft.Json;
using ZYDAL.ZYAERS;
using ZYBLL.ZYAERS;
using ZYUtilTools.JsonTools;
using NPOI.HSSF.UserModel;
using Newtonsoft.Json;
using ZYBLL.ProcessPage;
using NPOI.SS.UserModel;

namespace ZYBLL.MyDesktop
{
    /// <summary>
    /// 我的桌面【BLL】
    /// </summary>
    public class BMyDesktop : AbstractBound
    {
        /// <summary>
        /// Set once in the constructor from the page, so every handler builds its ZYXmlAjaxGet from
        /// this same request.
        /// </summary>
        HttpRequest request;
        /// <summary>
        /// The single response every handler writes to through ZYXmlAjaxSend.Send; a handler that
        /// returns before calling Send leaves it unwritten.
        /// </summary>
        HttpResponse response;
        /// <summary>
        /// Does the whole request inside construction: the base constructor runs first, then the
        /// request and response are captured, and then the handler chosen by "para" runs right
        /// away.
        /// </summary>
        public BMyDesktop(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            // Any exception thrown by a handler, including data access errors and failed
            // conversions, is caught and replaced by a new Exception carrying only a fixed
            // message, so the original exception type and stack trace are not passed on to the
            // caller.
            try
            {
                // A missing or unknown "para" value matches no case, so no handler runs and
                // nothing is sent. Several keys run methods with other names:
                // "GetMyDutyEventNumber" runs GetEricMyDutyEventNumber, "GetMyDutyData" runs
                // GetEricMyDutyData and "GetMyRelatedEvent" runs GetEricMyRelatedNUM.
                switch (page.Request.Params["para"])
                {
                    case "GetMyDutyEventNumber":
                        GetEricMyDutyEventNumber();
                        break;
                    case "GetMyDutyData":
                        // ExcelDataTable and ExcelColumns are reached through the type name, so
                        // they are shared state and not tied to this instance. Clearing them
                        // before the data handler runs means that if the handler throws before its
                        // own assignment, a later export finds null instead of the table from an
                        // earlier request.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetEricMyDutyData();
                        break;
                    case "GetMyRelatedEvent":
                        GetEricMyRelatedNUM();
                        break;
                    // Each "S" key runs a variant that also looks up the viewing user's permission
                    // id through SystemUserForAersBLL and passes it as an extra final argument.
                    case "GetMyRelatedEventS":
                        GetEricMyRelatedNUMS();
                        break;
                    case "GetMyRelatedData":
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetEricMyRelatedData();
                        break;
                    case "GetMyRelatedDataS":
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetEricMyRelatedDataS();
                        break;
                    case "GetMyPendingEvent":
                        GetMyPendingEvent();
                        break;
                    case "GetMyPendingEventS":
                        GetMyPendingEventS();
                        break;
                    case "GetMyPengingData":
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetMyPengingData();
                        break;
                    case "GetMyPengingDataS":
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetMyPengingDataS();
                        break;
                    case "GetUrgentImportanceEvent":
                        GetUrgentImportanceEvent();
                        break;
                    case "GetUnfinishedEvents":
                        GetUnfinishedEvents();
                        break;
                    // Unlike the other data keys, this one does not clear the export fields first;
                    // GetUnfinishedData overwrites them only when it reaches its own assignment.
                    case "GetUnfinishedData":
                        GetUnfinishedData();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;
                    case "GetDeptReportSituation":
                        GetDeptReportSituation();
                        break;
                    case "GetEventGrateInfo":
                        GetEventGrateInfo();
                        break;
                    case "GetEventTypeInfo":
                        GetEventTypeInfo();
                        break;
                }
            }
            catch (Exception)
            {
                throw new Exception("出现错误");
            }
        }
        /// <summary>
        /// 事件类型
        /// </summary>
        private void GetEventTypeInfo()
        {
            // Sends event type statistics as a JSON string under "list". The client's "selectType"
            // value is passed to ReturnEventTypeInfoData unchanged.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string selectType = ajaxGet.GetTextValue("selectType");

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            // The login sys id is replaced by the GetAllUserSysId result only when both strings
            // are non-empty. For example, login id "u1" with an empty result keeps "u1", and a
            // non-empty result replaces it for the query below. The same pattern appears in most
            // handlers that follow.
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            // The table is turned into JSON by CCSSearch.GetJsonByDataTable and sent as a text
            // parameter, whereas the count handlers send their table with AddCollectParam.
            DataTable dt = eric.ReturnEventTypeInfoData(enterSysId, enterDeptId, perId, belong_to_dept, enterCode, selectType);
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 等級數量
        /// </summary>
        private void GetEventGrateInfo()
        {
            // Sends per-grade counts. The client field is read under the spelling
            // "GrateSlectType", and that key must match what the page posts.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string sec_selete_Type = ajaxGet.GetTextValue("GrateSlectType");
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }
            // The grade selector is the last argument; the other arguments follow the same order
            // as in GetEventTypeInfo.
            DataTable dt = eric.ReturnEventGrateInfoData(enterSysId, enterDeptId, perId, belong_to_dept, enterCode, sec_selete_Type);
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 科室上报情况
        /// </summary>
        private void GetDeptReportSituation()
        {
            // Sends only the department rows whose COUNT_B is greater than COUNT, chosen from the
            // full result of ReturnDeptReportSituationData.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }
            // The result must contain COUNT and COUNT_B columns, because the filter below indexes
            // them by name.
            DataTable dt = eric.ReturnDeptReportSituationData(enterSysId, enterDeptId, perId, belong_to_dept, enterCode);

            //筛选出 本科室上报 < 其他科室接收的
            DataTable dtResult = dt.Clone();
            // Clone copies only the schema, so dtResult already has the same columns and no rows;
            // ImportRow below can copy matching rows into it.
            dtResult.Clear();
            // Walks every row and keeps only those where COUNT_B is strictly greater. For example,
            // COUNT=3 with COUNT_B=5 is kept, and COUNT=5 with COUNT_B=5 is dropped.
            for (int s = 0; s < dt.Rows.Count; s++)
            {
                // Convert.ToInt32 throws on a DBNull or non-numeric cell, and the constructor's
                // catch then turns that into its fixed-message exception.
                if (Convert.ToInt32(dt.Rows[s]["COUNT_B"]) > Convert.ToInt32(dt.Rows[s]["COUNT"]))
                {
                    // ImportRow copies the row's values and row state into dtResult; the row in dt
                    // is left where it is.
                    dtResult.ImportRow(dt.Rows[s]);
                }
            }

            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dtResult));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 根据卡号获取上报表信息
        /// </summary>
        private void GetDataByCardNo()
        {
            // Looks up report data by card number. It uses the single-argument EricMyDeskTopBLL
            // constructor, so no Transfer is passed to the query object here.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(hisDataObj);
            string cardId = ajaxGet.GetTextValue("cardNo");
            string cardType = ajaxGet.GetTextValue("_card_name");
            // The card number and the card type come from the client as they are; no sys id
            // widening or permission value is involved.
            DataSet ds = eric.GetList(cardId, cardType);
            // The checks run left to right, so a null DataSet stops the test before Tables is
            // touched. A missing or empty first table also counts as no result.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                // With "result" set to "0", no "list" parameter is added, so the client has to
                // check "result" before reading "list".
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                // Only the first table of the DataSet is sent; any other tables are ignored.
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Sends the unfinished-event rows for one card type as JSON and keeps them for export,
        /// using the same user widening as the other data handlers.
        /// </summary>
        private void GetUnfinishedData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限
            string cardType = ajaxGet.GetTextValue("_card_name");

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            // "DATA" asks the query for detail rows, while the count handlers pass "NUM" to the
            // same family of methods.
            string type = "DATA";
            DataTable dt = eric.ReturnUnfinishedDataTableByCardNameAndType(cardType, enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);
            // The export state gets this table and the client's "excelColumns" list, replacing
            // whatever an earlier request left in the shared fields.
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Builds one count row per card type. Unlike the other count handlers, it skips empty card
        /// types with continue, so the loop always finishes and the response is always sent.
        /// </summary>
        private void GetUnfinishedEvents()
        {
            // These three columns must exist because DataTableAddDt writes NUM, NAME and ENAME
            // into each new row.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限
            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");
            // The comma-separated "enentObject" field sets the loop. For example, "ME,AL,HI" gives
            // three queries and up to three result rows, and an empty field still gives one entry,
            // the empty string.
            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // In "NUM" mode each call is expected to return a table whose first row holds that
                // card type's NUM, NAME and ENAME; DataTableAddDt reads only that row.
                DataTable dt_me = eric.ReturnUnfinishedEventsDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);

                // Skipping here keeps DataTableAddDt from returning null, so dt stays a table for
                // the next pass and for the send below.
                if (dt_me == null || dt_me.Rows.Count == 0) continue;
                dt = DataTableAddDt(dt, dt_me);
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }

         /// <summary>
        /// 重点关注
        /// </summary>
        public void GetUrgentImportanceEvent()
        {
            // Builds one row per card type for the key-attention counts, using the same loop and
            // table shape as the other count handlers.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限
            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");
            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // Takes the same arguments as the unfinished count query, with the sys id that may
                // have been widened above.
                DataTable dt_me = eric.ReturnUrgentImportanceDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);

                // DataTableAddDt returns null for a card type with no rows. The next line then
                // returns, so the types after it are not queried and no response is sent.
                dt = DataTableAddDt(dt, dt_me);
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }
         /// <summary>
        /// 我的桌面我的职责
        /// </summary>
        public void GetEricMyDutyEventNumber()
        {

            // Builds the duty counts per card type. The sys id, permission id and user code are
            // read from the hidden form fields, but the query is given only the card type, the
            // session department id, "NUM" and two empty strings.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = ajaxGet.GetTextValue("hidLoginUserSysId");
            string perId = ajaxGet.GetTextValue("hidPermissionId");//权限
            string enterCode = ajaxGet.GetTextValue("hidLoginUserCode");
            // The split works as in the other count handlers: one query per comma-separated name,
            // including an empty name when the field is empty.
            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // The two empty strings fill the positions where GetEricMyDutyData passes
                // begaintime and endtime, so counts here are taken with no time bounds from this
                // side.
                DataTable dt_me = eric.ReturnMyDutyDataTableByCardNameAndType(cardType[i], enterDeptId, type, "", "");

                dt = DataTableAddDt(dt, dt_me);
                // A card type with no rows makes DataTableAddDt return null, and the method then
                // returns without calling Send.
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 我的职责（暂时不作实际用途）
        /// </summary>
        public void GetMyDutyEventNumber()
        {
            // Sends the duty counts from one MyDesktopBLL query keyed by department only. The
            // constructor's switch runs GetEricMyDutyEventNumber for this key instead.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = ajaxGet.GetTextValue("hidLoginUserSysId");
            string perId = ajaxGet.GetTextValue("hidPermissionId");//权限
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL bll = new MyDesktopBLL(trans, hisDataObj);
            // The whole table from GetMyDutyEventNumber is sent as it is, with no per-card loop or
            // DataTableAddDt step.
            DataTable dt = bll.GetMyDutyEventNumber(enterDeptId);
            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 我的待处理
        /// </summary>
        public void GetMyPendingEvent()
        {
            // Builds one pending-count row per card type, using the session user and
            // LoginPermissionId and the sys id widened through GetAllUserSysId.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // Passes the permission id and the client's "userBelongToDept" value along with
                // the card type, so the counts depend on both.
                DataTable dt_me = eric.ReturnMyPendingDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);

                dt = DataTableAddDt(dt, dt_me);
                // One empty card type ends the method early without sending, as in the other count
                // loops that do not skip.
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);

        }

        public void GetMyPendingEventS()
        {
            // Same as GetMyPendingEvent, except that it also passes the permission id looked up
            // for the viewing user as a final argument.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);

            //获取浏览人的权限
            ZYBLL.ZYAERS.SystemUserForAersBLL userBLL = new SystemUserForAersBLL(hisDataObj);
            // The lookup runs before enterSysId is widened below, so it uses the single login sys
            // id and never the value returned by GetAllUserSysId. Moving it after the widening
            // would change the id it is given.
            string scanUserPermissionId = userBLL.GetPermissionIdByUserSysId(enterSysId);



            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // The extra scanUserPermissionId argument selects the overload with eight
                // parameters; perId still carries LoginPermissionId.
                DataTable dt_me = eric.ReturnMyPendingDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode, scanUserPermissionId);

                dt = DataTableAddDt(dt, dt_me);
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);

        }

        public void GetEricMyRelatedNUM()
        {
            // Builds one related-event count row per card type, using the session values and the
            // widened sys id.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // In "NUM" mode only the first row of each result is used, through DataTableAddDt.
                DataTable dt_me = eric.ReturnMyRelateDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);

                dt = DataTableAddDt(dt, dt_me);
                // An empty result for any card type returns before Send, so later card types are
                // not queried.
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);

        }

        public void GetEricMyRelatedNUMS()
        {
            // Same as GetEricMyRelatedNUM, plus the viewing user's permission id as a final
            // argument.
            DataTable dt = new DataTable();

            dt.Columns.Add("NUM", typeof(string));
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("ENAME", typeof(string));

            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = hisDataObj.DeptId;
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string[] cardType = ajaxGet.GetTextValue("enentObject").Split(',');//获取各类事件名称
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();

            ZYBLL.ZYAERS.SystemUserForAersBLL userBLL = new SystemUserForAersBLL(hisDataObj);
            // Looked up before the widening below, so it is keyed by the single login sys id.
            string scanUserPermissionId = userBLL.GetPermissionIdByUserSysId(enterSysId);

            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "NUM";
            for (int i = 0; i < cardType.Length; i++)
            {
                // The eight-argument call adds scanUserPermissionId after enterCode; the other
                // arguments match the non-S variant.
                DataTable dt_me = eric.ReturnMyRelateDataTableByCardNameAndType(cardType[i], enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode, scanUserPermissionId);

                dt = DataTableAddDt(dt, dt_me);
                if (dt == null) return;
            }

            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 我的相关
        /// </summary>
        public void GetMyRelatedEvent()
        {
            // Sends related events from one MyDesktopBLL query keyed by sys id. The constructor's
            // switch routes "GetMyRelatedEvent" to GetEricMyRelatedNUM instead of this method.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string enterDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string enterSysId = hisDataObj.UserSysId;
            string perId = ajaxGet.GetTextValue("hidPermissionId");//权限
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL bll = new MyDesktopBLL(trans, hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL bllDEL = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bllDEL.GetAllUserSysId(enterSysId);
            // Here the sys id is replaced whenever the login sys id is non-empty, even if
            // GetAllUserSysId returned an empty string or null, unlike the double check used in
            // the other handlers.
            if (!string.IsNullOrEmpty(enterSysId))
            {
                enterSysId = all_user_sysId;
            }
            // Only the sys id is passed; the department id and permission id read above do not
            // reach this query.
            DataTable dt = bll.GetMyRelatedEvent(enterSysId);
            ajaxSend.AddCollectParam("list", dt);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 我的职责——数据按卡类别传送
        /// </summary>
        public void GetMyDutyData()
        {
            // Builds a condition that selects cards whose processing log names the session
            // department, then lets MyDesktopBLL.GetDataByTerm run it for the requested card type.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            // The department id has each single quote doubled before it is put inside the quoted
            // LIKE pattern below.
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string cardName = ajaxGet.GetTextValue("_card_name");
            // The fragment is appended after a key column and " IN ". For department "D01" the ME
            // result reads " A.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG T
            // WHERE T.DUTY_DEPTMENT_ID LIKE '%D01%' ) AND CANCEL_DATA = 0 ". Because of the LIKE
            // with both wildcards, the department id may appear anywhere inside DUTY_DEPTMENT_ID.
            string copyUserDeptPro = "(SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG T WHERE T.DUTY_DEPTMENT_ID LIKE '%" + enterDeptId + "%' ) AND CANCEL_DATA = 0 ";
            // The card type decides which key column is compared with the log's CARD_NO. A card
            // name not listed leaves sbTerm empty, and GetDataByTerm receives an empty string.
            switch (cardName)
            {
                case "ME"://不良反应
                case "AL"://药品使用问题
                case "TF"://输血不良事件
                    sbTerm.Append(" A.CARD_NO IN ").Append(copyUserDeptPro);
                    break;
                case "HI"://医院感染
                    sbTerm.Append(" INFECT_NO IN ").Append(copyUserDeptPro);
                    break;
                case "DE":
                case "SM":
                    sbTerm.Append(" CARD_ID IN ").Append(copyUserDeptPro);
                    break;
            }
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL bll = new MyDesktopBLL(trans, hisDataObj);
            // The card name is passed along with the condition so that MyDesktopBLL can choose
            // what to query; the condition refers to columns such as A.CARD_NO that this query
            // must provide.
            DataTable dt = bll.GetDataByTerm(cardName, sbTerm.ToString());
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 我的职责——数据按卡类别传送
        /// </summary>
        public void GetEricMyDutyData()
        {
            // Sends the duty rows for one card type between the client's begin and end times and
            // keeps them for export. No sys id widening is done, because the query takes only the
            // department.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterDeptId = hisDataObj.DeptId;
            string cardType = ajaxGet.GetTextValue("_card_name");

            string type = "DATA";

            // Both time values are forwarded as the raw text the client posted; this method does
            // not parse or check them.
            string begaintime = ajaxGet.GetTextValue("begaintime");
            string endtime = ajaxGet.GetTextValue("endtime");
            DataTable dt = eric.ReturnMyDutyDataTableByCardNameAndType(cardType, enterDeptId, type, begaintime, endtime);
            // The export state is replaced with this result and the client's "excelColumns" list.
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 我的相关数据
        /// </summary>
        public void GetMyRelatedData()
        {
            // Builds a condition that selects cards the user reported or that appear in the
            // processing log under the user's id, then runs it through MyDesktopBLL.GetDataByTerm.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            string enterSysId = hisDataObj.UserSysId;
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            // As in GetMyRelatedEvent, any non-empty login sys id is replaced, even by an empty or
            // null result.
            if (!string.IsNullOrEmpty(enterSysId))
            {
                enterSysId = all_user_sysId;
            }
            string cardName = ajaxGet.GetTextValue("_card_name");
            // The trailing "))" closes both the IN subquery and the "(" that each case below opens
            // before its reporter column, so the case prefix and this text must stay in step.
            string term_List = " IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE PROCESSE_USER_ID='" + enterSysId + "' )) ";
            // For ME with sys id "u1", sbTerm becomes " (REPORT_USER_SYS_ID IN('u1')OR A.CARD_NO
            // IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE PROCESSE_USER_ID='u1' ))
            // ". Each card type uses its own reporter column and key column, and an unlisted card
            // name leaves the condition empty.
            switch (cardName)
            {
                case "ME"://不良反应
                    sbTerm.Append(" (REPORT_USER_SYS_ID IN('" + enterSysId + "')OR A.CARD_NO ").Append(term_List);
                    break;
                case "AL"://药品使用问题
                    sbTerm.Append(" (USER_SYS_ID IN('" + enterSysId + "') OR A.CARD_NO ").Append(term_List);
                    break;
                case "TF"://输血不良事件
                    sbTerm.Append(" (CLINICAL_REPORT_USER_SYS_ID IN('" + enterSysId + "') OR A.CARD_NO ").Append(term_List);
                    break;
                case "HI"://医院感染
                    sbTerm.Append(" (USER_SYS_ID IN('" + enterSysId + "') OR INFECT_NO ").Append(term_List);
                    break;
                case "DE":
                    sbTerm.Append(" (USER_SYS_ID IN('" + enterSysId + "')OR CARD_ID ").Append(term_List);
                    break;
                case "SM":
                    sbTerm.Append(" (REPORTER_USER_ID IN('" + enterSysId + "')OR CARD_ID ").Append(term_List);
                    break;
            }
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL bllmy = new MyDesktopBLL(trans, hisDataObj);
            // Unlike the duty condition, this one adds no CANCEL_DATA test; any such filter has to
            // come from GetDataByTerm.
            DataTable dt = bllmy.GetDataByTerm(cardName, sbTerm.ToString());
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 我的相关数据
        /// </summary>
        public void GetEricMyRelatedData()
        {
            // Sends the related rows for one card type as JSON and keeps them for export, using
            // the sys id widened through GetAllUserSysId.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            // LoginPermissionId is stored as enterUserId and passed in the same position where the
            // other handlers pass perId.
            string enterUserId = LoginPermissionId;

            string cardType = ajaxGet.GetTextValue("_card_name");

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string type = "DATA";
            // "DATA" mode returns detail rows, and the whole table is sent, not just its first
            // row.
            DataTable dt_me = eric.ReturnMyRelateDataTableByCardNameAndType(cardType, enterSysId, enterDeptId, enterUserId, belong_to_dept, type, enterCode);
            AbstractSubPage.ExcelDataTable = dt_me;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt_me));
            ajaxSend.Send(response);


        }

        /// <summary>
        /// 我的相关数据
        /// </summary>
        public void GetEricMyRelatedDataS()
        {
            // Same as GetEricMyRelatedData, plus a permission id looked up for the viewing user
            // and passed as the final argument.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;

            ZYBLL.ZYAERS.SystemUserForAersBLL userBU = new SystemUserForAersBLL(hisDataObj);
            // This lookup runs before the widening below, so it uses the single login sys id. Its
            // result goes last in the call, while the permission position still receives
            // LoginPermissionId.
            string perId = userBU.GetPermissionIdByUserSysId(enterSysId);

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string enterUserId = LoginPermissionId;

            string cardType = ajaxGet.GetTextValue("_card_name");

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string type = "DATA";
            // The eight-argument overload receives both LoginPermissionId (as enterUserId) and the
            // looked-up perId.
            DataTable dt_me = eric.ReturnMyRelateDataTableByCardNameAndType(cardType, enterSysId, enterDeptId, enterUserId, belong_to_dept, type, enterCode, perId);
            AbstractSubPage.ExcelDataTable = dt_me;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt_me));
            ajaxSend.Send(response);


        }

        /// <summary>
        /// 我的待处理——数据按卡类别传送
        /// </summary>
        public void GetMyPengingData()
        {
            // Sends the pending rows for one card type as JSON and keeps them for export. The key
            // and method name use the "Penging" spelling, which must match the page's "para"
            // value.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限
            string cardType = ajaxGet.GetTextValue("_card_name");

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }

            string type = "DATA";
            // Takes the same arguments as the pending count query, with "DATA" in place of "NUM".
            DataTable dt = eric.ReturnMyPendingDataTableByCardNameAndType(cardType, enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode);
            // On success the export fields hold this table and the client's column list,
            // overwriting the values the constructor cleared.
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 我的待处理——数据按卡类别传送
        /// </summary>
        public void GetMyPengingDataS()
        {
            // Same as GetMyPengingData, plus the viewing user's permission id as a final argument.
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            EricMyDeskTopBLL eric = new EricMyDeskTopBLL(trans, hisDataObj);
            string enterSysId = hisDataObj.UserSysId;
            string enterCode = LoginUser.UserCode;
            string enterDeptId = hisDataObj.DeptId;
            string perId = LoginPermissionId;//权限
            string cardType = ajaxGet.GetTextValue("_card_name");

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            ZYBLL.ProcessPage.ProcessPageBLL bll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);

            ZYBLL.ZYAERS.SystemUserForAersBLL userBLL = new SystemUserForAersBLL(hisDataObj);
            // Looked up from the single login sys id, before enterSysId may be replaced with the
            // GetAllUserSysId value.
            string scanUserPermissionId = userBLL.GetPermissionIdByUserSysId(enterSysId);



            string all_user_sysId = bll.GetAllUserSysId(enterSysId);
            if (!string.IsNullOrEmpty(enterSysId))
            {
                if (!string.IsNullOrEmpty(all_user_sysId))
                {
                    enterSysId = all_user_sysId;
                }
            }
            string type = "DATA";
            // Selects the eight-argument overload; perId and scanUserPermissionId are passed
            // separately.
            DataTable dt = eric.ReturnMyPendingDataTableByCardNameAndType(cardType, enterSysId, enterDeptId, perId, belong_to_dept, type, enterCode,scanUserPermissionId);
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 新增DataTable
        /// </summary>
        public DataTable DataTableAddDt(DataTable dt, DataTable dt_me)
        {
            // Adds one summary row from dt_me to dt and returns dt. If dt_me is null or has no
            // rows, it returns null and leaves dt as it was, which is why callers either skip
            // empty results first or return when they get null back.
            if (dt_me == null || dt_me.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // dt must already have NUM, NAME and ENAME columns, as every count handler sets
                // up; without them the indexers below throw ArgumentException.
                DataRow newRow = dt.NewRow();
                // Only the first row of dt_me is read and any later rows are ignored. ToString
                // turns a DBNull cell into an empty string. For example, a first row of NUM=3,
                // NAME="x", ENAME="ME" adds the row ("3","x","ME").
                newRow["NUM"] = dt_me.Rows[0]["NUM"].ToString();
                newRow["NAME"] = dt_me.Rows[0]["NAME"].ToString();
                newRow["ENAME"] = dt_me.Rows[0]["ENAME"].ToString();
                dt.Rows.Add(newRow);

                // The same table instance that was passed in is returned, so the caller's
                // reassignment still refers to the table that already holds the earlier rows.
                return dt;
            }


        }

        /// <summary>
        /// SQL字符串中的单引号转义
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal. For
            // example, "a'b" becomes "a''b", and null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 组合查询ME
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQueryME(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the ME pending condition from LoginPermissionId and runs it through
            // MyDesktopBLL.GetMyPendingEvent. The same permission groups, "0"/"1", "2" and
            // "9"/"10", are used in every CombinationQuery method.
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            // Both ids have their quotes doubled before they go into the quoted comparisons below.
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string testStr = perId;
            // A permission id outside the listed cases leaves sbTerm empty, so the final text is
            // only " AND CANCEL_DATA=0 ", which starts with AND.
            switch (testStr)
            {
                case "0":
                case "1":
                    // For "0" and "1", the condition matches cards in the listed REPORT_CARD_STATE
                    // values that were reported by this user.
                    sbTerm.Append(" REPORT_CARD_STATE IN (1,10,23,4) AND REPORT_USER_SYS_ID='" + enterSysId + "'");
                    break;
                case "2":
                    // For "2", the outer parenthesis opened here is closed by the lone " )" two
                    // appends later. The result matches the user's own cards in states 1 or 10, or
                    // state 4 cards whose B.HEAD_PROCESSE_DEPTMENT_ID is the session department.
                    sbTerm.Append(" ((REPORT_CARD_STATE IN (1,10) AND REPORT_USER_SYS_ID='" + enterSysId + "')");
                    sbTerm.Append(" OR (REPORT_CARD_STATE=4 AND  B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "')");
                    sbTerm.Append(" )");
                    break;
                case "9":
                case "10":
                    // For "9" and "10", states 2 and 5 match for every user, and states 1 and 10
                    // only for the user's own reports.
                    sbTerm.Append(" (REPORT_CARD_STATE IN (2,5) OR (REPORT_CARD_STATE IN (1,10) AND REPORT_USER_SYS_ID='" + enterSysId + "'))");
                    break;
            }
            // Added after every case, so CANCEL_DATA=0 is always part of the condition.
            sbTerm.Append(" AND CANCEL_DATA=0 ");
            // The card code "ME" tells GetMyPendingEvent which report type the condition applies
            // to; the condition refers to the alias B, which that query must provide.
            return Bll.GetMyPendingEvent("ME", sbTerm.ToString());
        }
        /// <summary>
        /// 组合查询AL
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQueryAL(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Works like CombinationQueryME, but tests CARD_TYPE and USER_SYS_ID in place of
            // REPORT_CARD_STATE and REPORT_USER_SYS_ID.
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string testStr = perId;
            switch (testStr)
            {
                case "0":
                case "1":
                    // Unlike ME, this list leaves out 4, so for "0" and "1" only 1, 10 and 23
                    // match.
                    sbTerm.Append(" CARD_TYPE IN (1,10,23) AND USER_SYS_ID='" + enterSysId + "'");
                    break;
                case "2":
                    // The parenthesis opened here is closed by the lone " )" appended after the OR
                    // branch.
                    sbTerm.Append(" ((CARD_TYPE IN (1,10) AND USER_SYS_ID='" + enterSysId + "')");
                    sbTerm.Append(" OR (CARD_TYPE=4 AND  B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "')");
                    sbTerm.Append(" )");
                    break;
                case "9":
                case "10":
                    // States 2 and 5 match for every user with this permission, and 1 and 10 only
                    // for the user's own cards.
                    sbTerm.Append(" (CARD_TYPE IN (2,5) OR (CARD_TYPE IN (1,10) AND USER_SYS_ID='" + enterSysId + "'))");
                    break;
            }
            sbTerm.Append(" AND CANCEL_DATA=0 ");
            // The same trailing CANCEL_DATA filter is added, and the query runs for card code
            // "AL".
            return Bll.GetMyPendingEvent("AL", sbTerm.ToString());
        }
        /// <summary>
        /// 组合查询HI
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQueryHI(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the HI pending condition. For permission "2" it adds an extra CARD_TYPE=22
            // branch when the client says the user belongs to "IMC".
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string testStr = perId;
            switch (testStr)
            {
                case "0":
                case "1":
                    // For "0" and "1", this user's cards with CARD_TYPE 10, 21 or 23 match.
                    sbTerm.Append(" CARD_TYPE IN (10,21,23) AND USER_SYS_ID='" + enterSysId + "'");
                    break;
                case "2":
                    // Both branches open one parenthesis, which the final "))" below closes. With
                    // "IMC" the text is " (CARD_TYPE=22 OR  (CARD_TYPE IN (4,23) AND ...) OR
                    // (CARD_TYPE IN (10,21) AND ...))"; without it, the same text without the
                    // CARD_TYPE=22 branch.
                    if (belong_to_dept == "IMC")
                    {
                        sbTerm.Append(" (CARD_TYPE=22 OR ");
                    }
                    else
                    {
                        sbTerm.Append(" (");
                    }
                    // The head-department branch and the user's own branch are joined by OR inside
                    // the parenthesis opened above.
                    sbTerm.Append(" (CARD_TYPE IN (4,23) AND B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "') OR (CARD_TYPE IN (10,21) AND USER_SYS_ID='" + enterSysId + "'))");
                    break;
                case "9":
                case "10":
                    // Type 5 matches for every user with this permission; types 10 and 21 only for
                    // the user's own cards.
                    sbTerm.Append(" (CARD_TYPE=5 OR (CARD_TYPE IN (10,21) AND USER_SYS_ID='" + enterSysId + "'))");
                    break;
            }
            sbTerm.Append(" AND CANCEL_DATA=0");
            // The condition ends with CANCEL_DATA=0 and runs for card code "HI".
            return Bll.GetMyPendingEvent("HI", sbTerm.ToString());
        }
        /// <summary>
        /// 组合查询DE
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQueryDE(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the DE pending condition from EXAMINE_VERIFY_RESULT and USER_SYS_ID. For
            // permission "2" it adds a value-22 branch when the user belongs to "MS".
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");
            string testStr = perId;
            switch (testStr)
            {
                case "0":
                case "1":
                    // Here the "0"/"1" condition is wrapped in its own parentheses, so the AND
                    // CANCEL_DATA appended later applies to the whole group.
                    sbTerm.Append(" (EXAMINE_VERIFY_RESULT IN (10,21,23) AND USER_SYS_ID='" + enterSysId + "')");
                    break;
                case "2":
                    // Each branch opens one parenthesis, and the append below closes it with its
                    // final "))".
                    if (belong_to_dept == "MS")
                    {
                        sbTerm.Append(" (EXAMINE_VERIFY_RESULT=22 OR ");
                    }
                    else
                    {
                        sbTerm.Append(" (");
                    }
                    // With no spaces around OR, the parentheses alone keep the two branches apart
                    // in the SQL text.
                    sbTerm.Append("(EXAMINE_VERIFY_RESULT IN (4,23) AND B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "')OR(EXAMINE_VERIFY_RESULT IN (10,21) AND USER_SYS_ID='" + enterSysId + "'))");
                    break;
                case "9":
                case "10":
                    // Value 5 matches for every user with this permission; 10 and 21 only for the
                    // user's own records.
                    sbTerm.Append(" (EXAMINE_VERIFY_RESULT=5 OR (EXAMINE_VERIFY_RESULT IN(10,21) AND USER_SYS_ID='" + enterSysId + "'))");
                    break;
            }
            sbTerm.Append(" AND CANCEL_DATA=0");
            // Runs the condition for card code "DE" with CANCEL_DATA=0 added.
            return Bll.GetMyPendingEvent("DE", sbTerm.ToString());
        }
        /// <summary>
        /// 组合查询SM
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQuerySM(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the SM pending condition using REPORTER_USER_ID as the user column. For
            // permission "2" it adds a value-22 branch when the user belongs to "PO".
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");
            string testStr = perId;
            switch (testStr)
            {
                case "0":
                case "1":
                    // For "0" and "1", this reporter's records with 10, 21 or 23 match.
                    sbTerm.Append(" EXAMINE_VERIFY_RESULT IN (10,21,23) AND REPORTER_USER_ID='" + enterSysId + "'");
                    break;
                case "2":
                    // The opening text has no trailing space after OR, and the next append starts
                    // with a space, so the SQL words stay apart.
                    if (belong_to_dept == "PO")
                    {
                        sbTerm.Append(" (EXAMINE_VERIFY_RESULT=22 OR");
                    }
                    else
                    {
                        sbTerm.Append(" (");
                    }
                    // Closes the opened parenthesis with its final "))", joining the
                    // head-department branch and the reporter's own branch.
                    sbTerm.Append(" (EXAMINE_VERIFY_RESULT IN (4,23) AND B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "') OR (EXAMINE_VERIFY_RESULT IN (10,21) AND REPORTER_USER_ID='" + enterSysId + "'))");

                    break;
                case "9":
                case "10":
                    // Value 5 matches for every user with this permission; 10 and 21 only for the
                    // user's own reports.
                    sbTerm.Append(" (EXAMINE_VERIFY_RESULT =5 OR (EXAMINE_VERIFY_RESULT IN (10,21) AND REPORTER_USER_ID='" + enterSysId + "'))");
                    break;
            }
            sbTerm.Append(" AND CANCEL_DATA=0");
            // Runs the condition for card code "SM" with CANCEL_DATA=0 added.
            return Bll.GetMyPendingEvent("SM", sbTerm.ToString());
        }
        /// <summary>
        /// 组合查询TF
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable CombinationQueryTF(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the TF pending condition using REPORT_CARD_STATE and
            // CLINICAL_REPORT_USER_SYS_ID. For permission "2" it adds a state-22 branch when the
            // user belongs to "BB".
            StringBuilder sbTerm = new StringBuilder();
            ZYUtilTools.Transfer trans = new ZYUtilTools.Transfer();
            MyDesktopBLL Bll = new MyDesktopBLL(trans, hisDataObj);
            string enterDeptId = EscapeSqlText(hisDataObj.DeptId);
            string enterSysId = EscapeSqlText(hisDataObj.UserSysId);
            string perId = LoginPermissionId;//权限

            string belong_to_dept = ajaxGet.GetTextValue("userBelongToDept");

            string testStr = perId;
            switch (testStr)
            {
                case "0":
                case "1":
                    // For "0" and "1", this clinical reporter's cards in states 10, 21 or 23
                    // match.
                    sbTerm.Append(" REPORT_CARD_STATE IN (10,21,23) AND CLINICAL_REPORT_USER_SYS_ID='" + enterSysId + "'");
                    break;
                case "2":
                    // Each branch opens one parenthesis, closed by the "))" at the end of the
                    // append below.
                    if (belong_to_dept == "BB")
                    {
                        sbTerm.Append("  (REPORT_CARD_STATE=22  OR ");
                    }
                    else
                    {
                        sbTerm.Append(" (");
                    }
                    // Matches state 4 or 23 cards for the session's head department, or the user's
                    // own cards in states 10 or 21.
                    sbTerm.Append(" (REPORT_CARD_STATE IN (4,23) AND B.HEAD_PROCESSE_DEPTMENT_ID='" + enterDeptId + "')OR(REPORT_CARD_STATE IN (10,21) AND CLINICAL_REPORT_USER_SYS_ID='" + enterSysId + "' ))");

                    break;
                case "9":
                case "10":
                    // State 5 matches for every user with this permission; states 10 and 21 only
                    // for the user's own cards.
                    sbTerm.Append(" (REPORT_CARD_STATE=5 OR (REPORT_CARD_STATE IN (10,21) AND CLINICAL_REPORT_USER_SYS_ID='" + enterSysId + "'))");
                    break;
            }
            sbTerm.Append(" AND CANCEL_DATA=0");
            // Runs the condition for card code "TF" with CANCEL_DATA=0 added.
            return Bll.GetMyPendingEvent("TF", sbTerm.ToString());
        }
    }
}
