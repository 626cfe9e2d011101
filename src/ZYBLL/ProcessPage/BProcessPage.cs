/*
 * Handles the AJAX calls of the adverse-event processing pages. The constructor reads the request
 * parameter "para" and runs one matching handler; that handler reads form values through
 * ZYXmlAjaxGet, calls ProcessPageBLL or another BLL, and writes its answer through ZYXmlAjaxSend
 * to the captured response. Write handlers build the BLL around a new Transfer, commit with
 * ExecuteAll when the BLL reports success, and call RollbackTran on a false result, a failed
 * commit or an exception. Search handlers build Oracle WHERE fragments as strings and several
 * store their result in the static AbstractSubPage export slots. The Get…Model builders turn a
 * submitted processing step into a DATA_PROCESSING_LOG record holding its current and next card
 * state.
 */
#region namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using ZYBLL.ConfigPage;
using ZYHISDAL;
using TelbeTo;
using ZYModel;
using ZYUtilTools;
using Model;
using ZYModel.ZYAERS;

#endregion

namespace ZYBLL.ProcessPage
{
    /// <summary>
    /// The object is created for one request and does its whole job inside the constructor.
    /// Handlers take the logged-in user's ids from hisDataObj and the user's permission from
    /// LoginPermissionId and LoginUser, and use them to scope searches and to stamp records.
    /// </summary>
    public class BProcessPage : AbstractBound
    {
        /// <summary>
        /// Taken from the page in the constructor before dispatch. Each handler builds its
        /// ZYXmlAjaxGet from this request.
        /// </summary>
        private HttpRequest request;
        /// <summary>
        /// Each handler sends its single answer, such as "ok"/"notok" or a "list" payload, to this
        /// response through ZYXmlAjaxSend.Send.
        /// </summary>
        private HttpResponse response;

        #region 构造函数

        /// <summary>
        /// The switch on "para" picks exactly one handler; a value that matches no case runs
        /// nothing, so this class writes no answer. Any exception that escapes a handler is logged
        /// and swallowed here, and the client then gets no result from this class. That includes a
        /// parse error thrown while a handler reads its input before its own try block.
        /// </summary>
        public BProcessPage(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // HttpRequest.Params merges query string, form fields, cookies and server
                // variables, so "para" may arrive by GET or POST.
                switch (page.Request.Params["para"])
                {
                    //根据最终提交状态进行查询
                    case "QueryData":
                        // The export slots are static and so shared across requests. Clearing them
                        // before the query means that, if the search throws before assigning them,
                        // a later export cannot pick up the table of an earlier search.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        NewQueryDataForStage();
                        break;
                    //增加审核结果
                    case "AddProcessData":
                        AddProcessData();
                        break;
                    //增加审核结果
                    case "AddProcessDataOpnion":
                        AddProcessDataOpnion();
                        break;

                    //上报科室时间统计
                    case "SelectDate":
                        // Cleared for the same reason as in QueryData, since SelectDate also fills
                        // the export slots.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SelectDate();
                        break;
                    //删除无效上报疑染病例
                    case "DeleteInvalidFectiousDataById" :
                        DeleteInvalidFectiousDataById();
                        break;
                    //修改处理科室
                    case "UpdateDutyDeptMentByCardNo":
                        UpdateDutyDeptMentByCardNo();
                        break;
                    //查询报警列表
                    case "WarningList":
                        WarningList();
                        break;
                    //合格列表
                    case "IsQualifiedList":
                        IsQualifiedList();
                        break;
                    //获得最后一条处置数据
                    case "FindLastData":
                        FindLastData();
                        break;
                    //修改审核结果
                    case "UpdateProcessData":
                        UpdateProcessData();
                        break;
                    //未提交上报的科室
                    case "NoReportDept":
                        // Cleared before NoReportDept for the same reason, because it fills the
                        // export slots at its end.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        NoReportDept();
                        break;
                    //未明确事件
                    case "EventIndeterminary":
                        EventIndeterminary();
                        break;
                    //不良事件典型案例
                    case "UpdateClassicCases":
                        UpdateClassicCases();
                        break;
                    //跟踪事典型案例查询件
                    case "GetClassicCasesList":
                        GetClassicCasesList();
                        break;
                    //协助科室 
                    case "SelectDeptCollaboration":
                        SelectDeptCollaboration();
                        break;
                    //不良事件跟踪查询此件
                    case "UpdateTrackEvent":
                        TrackEvent();
                        break;
                    case "GetClassicCasesDiscussTheRecordList":
                        GetClassicCasesDiscussTheRecordList();
                        break;
                    case "CancelClassic":
                        CancelClassic();
                        break;
                    case "SendMessageDocOrNurse":
                        SendMessageDocOrNurse();
                        break;
                    case "SendMessageToZyares":// 调度室向职能科室发送消息
                        SendMessageToZyares();
                        break;
                    case "selectMessageRecord":
                        selectMessageRecord();
                        break;
                    case "GetMyPendingMessage":
                        GetMyPendingMessage();
                        break;
                    case "SearchMessageList":
                        SearchMessageList();
                        break;
                    case "CancelMessageData":
                        CancelMessageData();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The first argument "1" and the class name go to the error log as given; the
                // exception is not rethrown, so the page sees no answer rather than an error.
                ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// Escapes text for use inside a single-quoted SQL literal by doubling every apostrophe;
        /// for example it's becomes it''s. The caller adds the surrounding quotes itself. A null
        /// value comes back as null, and string concatenation then places nothing between the
        /// caller's quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Produces a complete quoted literal: whitespace is trimmed, any leading or trailing
        /// apostrophes are stripped, and the rest is escaped and wrapped. Trace: " 'a'b' " trims to
        /// "'a'b'", strips to "a'b" and returns "'a''b'". Stripping lets the page send values it
        /// already quoted, such as "'2'", without them being quoted twice. A null value throws,
        /// because Trim is called on it.
        /// </summary>
        private static string SqlValue(string value)
        {
            return "'" + SqlText(value.Trim().Trim('\'')) + "'";
        }

        /// <summary>
        /// Turns a comma-separated list into quoted literals for an SQL IN (...) clause, passing
        /// each item through SqlValue. Trace: "1, 2" and "'1','2'" both become "'1','2'". An empty
        /// string gives "''", and an empty item between two commas gives an empty literal in that
        /// position.
        /// </summary>
        private static string SqlInList(string value)
        {
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = SqlValue(items[i]);
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// Accepts only the seven comparison operators listed, compared after trimming. It guards
        /// the age filter in GetJudgeToReturnTerm, where the operator text is placed into the SQL
        /// unquoted, so any other input leaves that filter out entirely.
        /// </summary>
        private static bool IsCompareOperator(string value)
        {
            string op = value.Trim();
            return op == "=" || op == "<" || op == ">" || op == "<=" || op == ">=" || op == "<>" || op == "!=";
        }

        public void CancelMessageData()
        {
            // The rest of this handler runs with no Transfer: the BLL call's boolean alone decides
            // whether the answer is "ok" or "notok".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            string str_cardNo = ajaxGet.GetTextValue("str_cardNo");
            // str_cardNo is handed to the BLL unchanged, so any comma list or escaping is handled
            // there.
            bool b = bll.CancelMessageData(str_cardNo);
            if (b == true)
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

        /// <summary>
        /// 查询消息列表
        /// </summary>
        public void SearchMessageList()
        {
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer mytransfer = new Transfer();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(mytransfer, hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string UserCode = ajaxGet.GetTextValue("UserCode");
            string DeptName = ajaxGet.GetTextValue("DeptName");

            // The begin date keeps its time part. Convert.ToDateTime throws on text it cannot
            // parse, and that exception is caught and logged by the constructor.
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                where.Append(" AND SEND_TIME>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Only the day of the end date is kept, padded with 23:59:59, so an end date D limits
            // SEND_TIME to before D 23:59:59.
            if (!string.IsNullOrEmpty(text_end_date))
            {
                where.Append(" AND SEND_TIME<to_date('" + Convert.ToDateTime(text_end_date).ToString("yyyy-MM-dd") + " 23:59:59 ','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The sender department name must match exactly; SqlValue quotes it and strips any
            // quotes the page added.
            if (!string.IsNullOrEmpty(DeptName))
            {
                where.Append(" AND SENDER_DEPT_NAME=" + SqlValue(DeptName));
            }

            // A null DataSet answers result "0". Otherwise the answer is result "1" plus the first
            // table serialised as JSON text under "list", even when that table holds no rows.
            DataSet ds = processPageBLL.SearchMessageList(where.ToString());
            if (ds == null || ds.Tables[0] == null)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            }

            ajaxSend.Send(response);

        }

        /// <summary>
        /// Loads the messages pending for the user code the page sends. Unlike SearchMessageList,
        /// an empty table also answers "0", and the rows go out as a collection parameter rather
        /// than as JSON text.
        /// </summary>
        private void GetMyPendingMessage()
        {
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string UserCode = ajaxGet.GetTextValue("UserCode");
            DataSet ds = processPageBLL.GetMyPendingMessage(UserCode);
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Loads the records of one message, looked up by the messageNo that SendMessageToZyares
        /// returns. A missing DataSet or an empty first table answers result "0".
        /// </summary>
        private void selectMessageRecord()
        {
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);

            string messageNo = ajaxGet.GetTextValue("messageNo");
            DataSet ds = processPageBLL.selectMessageRecord(messageNo);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }

            ajaxSend.Send(response);

        }

        /// <summary>
        /// 调度室向职能科室发送消息
        /// </summary>
        private void SendMessageToZyares()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);

            string SendDeptName = ajaxGet.GetTextValue("SendDeptName");
            string SendDeptId = ajaxGet.GetTextValue("SendDeptId");
            string Sender = ajaxGet.GetTextValue("Sender");

            string ReceiveDeptName = ajaxGet.GetTextValue("ReceiveDeptName");
            string ReceiveDeptId = ajaxGet.GetTextValue("ReceiveDeptId");
            string SenderCode = ajaxGet.GetTextValue("SenderCode");

            string MessageContent = ajaxGet.GetTextValue("MessageContent");
            // The number is "MS" followed by the server's local time down to the millisecond,
            // which is 17 digits. Two sends in the same millisecond therefore get the same number.
            string messageNo = "MS" + DateTime.Now.ToString("yyyyMMddHHmmssfff");

            bool result = false;
            // This is the commit pattern of the Transfer-based handlers in this class. The BLL
            // writes through myTransfer; a true result is committed by ExecuteAll and a false one
            // is rolled back. A failed commit throws, so the catch rolls back and the answer
            // becomes "notok".
            try
            {
                result = processPageBLL.SendMessageToZyares(SendDeptName, SendDeptId, Sender, ReceiveDeptName, ReceiveDeptId, messageNo, MessageContent, SenderCode);
                if (result)
                {
                    if (myTransfer.ExecuteAll())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        // The thrown message is never sent to the page; it only moves control into
                        // the catch, which rolls back.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                result = false;
            }

            // On success the answer is "ok," followed by the new message number, which
            // selectMessageRecord takes as messageNo.
            ajaxSend.AddTextParam("result", result == true ? ("ok," + messageNo) : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 调度室向医生或护士发送信息
        /// </summary>
        public void SendMessageDocOrNurse()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);
            string deptName = ajaxGet.GetTextValue("deptName");
            string cardNoArr = ajaxGet.GetTextValue("count");
            string cardNoArrb = ajaxGet.GetTextValue("countb");

            string MessageContent = ajaxGet.GetTextValue("MessageContent");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string hidLoginUserSysId = ajaxGet.GetTextValue("hidLoginUserSysId");
            int a = 0;
            bool result = false;
            try
            {   
                // The login user's department id and system id from hidden fields are passed along
                // with the text, so the BLL can record the sender.
                result = processPageBLL.SendMessageContent(deptName, cardNoArrb, cardNoArr, MessageContent, hidLoginUserDeptId, hidLoginUserSysId,out a);
                if (result)
                {
                    if (myTransfer.ExecuteAll())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                result = false;
            }

            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 取消典型审核
        /// </summary>
        public void CancelClassic()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);

            string cardNo = ajaxGet.GetTextValue("id");
            string cardType = ajaxGet.GetTextValue("cardType");

            string messageResult = string.Empty;
            try
            {
                // A false return is rolled back and answered with "notok" without throwing. A
                // failed ExecuteAll throws instead, and the catch does the same rollback.
                if (processPageBLL.CancelClassic(cardNo, cardType))
                {
                    if (myTransfer.ExecuteAll())
                    {
                        messageResult = "ok" + ",";
                    }
                    else
                    {
                        messageResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                    messageResult = "notok";
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                messageResult = "notok";
            }
            ajaxSend.AddTextParam("result", messageResult);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// Lists the discussion records of one classic case under "list". The BLL is built with a
        /// Transfer, but this handler commits nothing. The first table is sent as a collection
        /// parameter, not as JSON text.
        /// </summary>
        public void GetClassicCasesDiscussTheRecordList()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string cardType = ajaxGet.GetTextValue("cardType");

            DataSet ds = processPageBLL.SearchClassicCasesDiscussTheRecordList(cardNo, cardType);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// Records a collaborating department's opinion on one or more cards given as a comma list
        /// in CardNo. One model is built from the form and then changed for each card, so every
        /// AddProcessOpnion call sees that card's number and name plus the shared opinion,
        /// department and time.
        /// </summary>
        public void AddProcessDataOpnion()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string cardState = ajaxGet.GetTextValue("CardState");
            string divId = ajaxGet.GetTextValue("div_id");
            string cardNo = ajaxGet.GetTextValue("CardNo");
            string hidPermissionId = ajaxGet.GetTextValue("hidPermissionId");
            string editUserSysId = ajaxGet.GetTextValue("userId");
            DATA_PROCESSING_LOG model = null;

            // Built before the try block, so an error while reading the form reaches the
            // constructor's catch instead of producing "notok".
            model = GetInitialExamineModelCol(ajaxGet);

            Transfer myTransfer = new Transfer();

            //在处置结果集中增加一条处置结果记录

            DataTable dtHead = new ProcessPageBLL(myTransfer, hisDataObj).SelectLastData(cardNo);

            bool result = false;

            try
            {
                // dtHead was looked up once with the whole CardNo value, so with a comma list
                // every card gets the head department from that single lookup. If dtHead has no
                // rows, Rows[0] throws inside the try and the answer is "notok".
                string[] cardNoArray = cardNo.Split(new char[] { ',' });
                ProcessPageBLL bll = new ProcessPageBLL(myTransfer, hisDataObj);
                for (int i = 0; i < cardNoArray.Length; i++)
                {
                    model.CARD_NO = cardNoArray[i];
                    // The card name is looked up from each card's number rather than taken from
                    // the page, so mixed card types in one list each get their own name.
                    model.CARD_NAME = GetCardNameByCardNo(cardNoArray[i]);
                    model.HEAD_PROCESSE_DEPTMENT=dtHead.Rows[0]["HEAD_PROCESSE_DEPTMENT"].ToString();
                    model.HEAD_PROCESSE_DEPTMENT_ID = dtHead.Rows[0]["HEAD_PROCESSE_DEPTMENT_ID"].ToString();
                    // result is overwritten on every pass, so the commit decision below follows
                    // the last card's return value only.
                    result = bll.AddProcessOpnion(model);
                }

                if (result)
                {
                    if (myTransfer.ExecuteAll())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                result = false;
            }

            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        /// <summary>
        /// Fills the fields that every card in an opinion record shares. CARD_TYPE is fixed at
        /// ReportCardState.CardState58, the time is the server's current time, and department and
        /// user come from hidden page fields. CARD_NO, CARD_NAME and the head department are left
        /// for the caller to set per card.
        /// </summary>
        public DATA_PROCESSING_LOG GetInitialExamineModelCol(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.TXT_DEPTCOLLABORATION_OPNION = ajaxGet.GetTextValue("txtDeptCollaborationOpnion");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState58);

            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        #endregion

        #region 典型案例

        /// <summary>
        /// 查询典型案例
        /// </summary>
        public void GetClassicCasesList()
        {
            StringBuilder strWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();

            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string dept_name = ajaxGet.GetTextValue("dept_name");
            string card_type = ajaxGet.GetTextValue("card_type");
            string TrackEvent = ajaxGet.GetTextValue("TrackEvent");
            DataSet ds;
            if (TrackEvent == "1")
            {
                ds = processPageBLL.SearchClassicCasesList(text_begin_date, text_end_date, dept_name, card_type);
            }
            else
            {
                ds = processPageBLL.SearchTrackingList(text_begin_date, text_end_date, dept_name);
            }
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            string json = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", json);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改典型案例
        /// </summary>
        public void UpdateClassicCases()
        {
            StringBuilder strWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            //返回为true 成功
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);

            DataSet ds = new DataSet();
            var updateValue = "";
            string id = ajaxGet.GetTextValue("id");
            string flag = ajaxGet.GetTextValue("flag");
            string ClassCardName = ajaxGet.GetTextValue("CardTypeName");
            // The id is escaped by SqlText and wrapped in quotes here, so the BLL receives a
            // complete condition.
            strWhere.Append("  CARD_NO='" + SqlText(id) + "' ");

            string messageResult = string.Empty;
            try
            {
                if (processPageBLL.UpdateClassicCases(strWhere.ToString(), flag, id))
                {
                    if (myTransfer.ExecuteAll())
                    {

                        messageResult = "ok" + "," + id;
                    }
                    else
                    {
                        messageResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                    messageResult = "notok";
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                messageResult = "notok";
            }


            ajaxSend.AddTextParam("result", messageResult);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 跟踪事件
        /// </summary>
        public void TrackEvent()
        {
            StringBuilder strWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            //返回为true 成功
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer myTransfer = new Transfer();
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            ProcessPageBLL processPageBLL = new ProcessPageBLL(myTransfer, hisDataObj);

            DataSet ds = new DataSet();
            var updateValue = "";
            string id = ajaxGet.GetTextValue("id");
            string flag = ajaxGet.GetTextValue("flag");
            string ClassCardName = ajaxGet.GetTextValue("CardTypeName");
            // The condition is built exactly as in UpdateClassicCases: one card, with its number
            // escaped and quoted.
            strWhere.Append("  CARD_NO='" + SqlText(id) + "' ");

            string messageResult = string.Empty;
            try
            {
                if (processPageBLL.UpdateTrackEvent(strWhere.ToString(), flag, id))
                {
                    if (myTransfer.ExecuteAll())
                    {

                        messageResult = "ok" + "," + id;
                    }
                    else
                    {
                        messageResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                    messageResult = "notok";
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                messageResult = "notok";
            }


            ajaxSend.AddTextParam("result", messageResult);
            ajaxSend.Send(response);
        }

        #endregion

        #region 协助科室

        /// <summary>
        /// 查询增加审核时协助科室的界面值
        /// </summary>
        public void SelectDeptCollaboration()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataTable dt = processPageBLL.SelectDeptCollaboration(cardNo);
            ajaxSend.AddCollectParam("DeptCollaborationm", dt);
            ajaxSend.Send(response);
        }
        #endregion

        #region 上报科室

        /// <summary>
        /// 根据填报状态进行查询
        /// </summary>
        public void NewQueryDataForStage()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            DataTable dt = NewQueryDataForStageGetSimpleTrem(ajaxGet, bll);
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// When litigantPersonName is given, the search result is narrowed to cards that also
        /// appear in that person search. If the person search finds nothing, the answer is an empty
        /// table, not the unfiltered result. Without a name, the merged search result from
        /// GetDataTableInnerJoin is returned unchanged.
        /// </summary>
        public DataTable NewQueryDataForStageGetSimpleTrem(ZYXmlAjaxGet ajaxGet, ProcessPageBLL bll)
        {
            //显示结果的两张SQL语句
            DataTable _dt_EventCaseAndEventHappen = GetDataTableInnerJoin(ajaxGet, bll);
            DataTable dt_NeedResult = new DataTable();
            //如果输入了法人代表姓名

            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("litigantPersonName")))
            {
                //获取法人代表的表内容
                dt_NeedResult = GetLitigantPersonData(ajaxGet, bll);



                //返回相应的结果
                if (dt_NeedResult != null && dt_NeedResult.Rows.Count > 0)
                {
                    // The tables are copied into new DataSets because a DataTable can belong to
                    // only one DataSet, and GetMainDataAndChildForDt takes DataSets as its inputs.
                    DataSet _ds = new DataSet();
                    _ds.Tables.Add(_dt_EventCaseAndEventHappen.Copy());
                    DataSet _ds_main = new DataSet();
                    _ds_main.Tables.Add(dt_NeedResult.Copy());

                    //从子表中保留，主数据档案中有关系的数据
                    return GetMainDataAndChildForDt(_ds, _ds_main, "CARD_NO", "CARD_NO");
                }
                else return new DataTable();
            }

            else return _dt_EventCaseAndEventHappen;
        }

        /// <summary>
        /// Builds the combined search. The medical/nursing query runs on every call with the first
        /// fragment. The second-table query runs only when no cause or patient-state filter is
        /// given and EventTypeKindOther is empty. The two results are then merged into one table.
        /// </summary>
        public DataTable GetDataTableInnerJoin(ZYXmlAjaxGet ajaxGet, ProcessPageBLL bll)
        {
            string _SelectTerm = GetJudgeToReturnTerm(ajaxGet);
            string _kind = ajaxGet.GetTextValue("EventTypeKindOther");
            string _otherSelectTerm = "";
            // EventTypeKind is compared including its quotes, exactly as the page sends it. For
            // "'2'" or "'12'", an extra INNER JOIN on a nursing sub-event table is built and
            // passed to the medical query.
            if (ajaxGet.GetTextValue("EventTypeKind") == "'2'" || ajaxGet.GetTextValue("EventTypeKind") == "'12'")
            {
                _otherSelectTerm = GetJudgeToReturnTermother(ajaxGet);
            }

            string _EventCaseReasno = ajaxGet.GetTextValue("EventCaseReason");

            DataSet _ds = new DataSet();
            DataSet _ds_main;
            DataSet _ds_main_two;

            // Index 0 of the split is the first-table fragment. This relies on no filter value
            // containing ';', since the fragments are joined with that character.
            _ds_main = bll.SelectMedicalAdvenseEventData(_SelectTerm.Split(';')[0], ajaxGet.GetTextValue("EventTypeKindOther"), ajaxGet.GetTextValue("DutyDeptId"), _otherSelectTerm, ajaxGet.GetTextValue("IsFinishOntime"),ajaxGet.GetTextValue("HeadDeptId"));

            // This call builds the fragments a second time and returns null when neither a cause
            // nor a patient-state filter was entered.
            _ds_main_two = GetDataTbleByEventCaseAndEventHappen(ajaxGet, bll);

            DataTable _dt = null;

            DataSet _resultDataSet = new DataSet();
            // A non-null result means a cause or patient-state filter was given. The medical rows
            // are then kept only where their CARD_NO is in that result, and no second-table rows
            // are added. If the filter result has no rows, the medical result becomes an empty
            // DataSet.
            if (_ds_main_two != null && _ds_main_two.Tables != null)
            {
                if (_ds_main_two.Tables[0].Rows.Count > 0)
                {
                    _dt = GetMainDataAndChildForDt(_ds_main, _ds_main_two, "CARD_NO", "CARD_NO");
                    _ds_main = new DataSet();
                    _ds_main.Tables.Add(_dt);
                }
                else _ds_main = new DataSet();
            }
            else
            {
                //不良事件分类为其他就不查公共事件
                if (string.IsNullOrEmpty(_kind))
                {
                    // Index 1 of the split is the fragment written for the second table's column
                    // names.
                    _resultDataSet = bll.SelectPublicAdvenseEventData(_SelectTerm.Split(';')[1], ajaxGet.GetTextValue("DutyDeptId"), ajaxGet.GetTextValue("IsFinishOntime"), ajaxGet.GetTextValue("HeadDeptId"));
                }
                else
                    _resultDataSet = new DataSet();
            }


            // Empty DataSets become empty tables, so the merge below never reads a missing
            // Tables[0].
            DataTable _dt_one = _ds_main.Tables.Count == 0 ? new DataTable() : _ds_main.Tables[0].Copy();
            _dt_one.TableName = "DataTable1";
            DataTable _dt_two = _resultDataSet.Tables.Count == 0 ? new DataTable() : _resultDataSet.Tables[0].Copy();
            _dt_two.TableName = "DataTable2";

            // The merged table takes its columns from the medical result, and ImportRow appends
            // each second-table row to it. Trace: 3 medical rows and 2 second-table rows give 5
            // rows.
            DataTable _mydt = _dt_one.Copy();

            foreach (DataRow _dr in _dt_two.Rows)
            {
                _mydt.ImportRow(_dr);
            }
            return _mydt;
        }
        /// <summary>
        /// 判断是药品不良事件还是医疗器械不良事件，根据前台输入的值返回对应的查询条件
        /// </summary>
        /// <returns></returns>
        public string GetJudgeToReturnTerm(ZYXmlAjaxGet ajaxGet)
        {
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            StringBuilder _whereFisrt = new StringBuilder();//第一份表
            StringBuilder _whereSceond = new StringBuilder();//第二张表
            string _CardState = ajaxGet.GetTextValue("CardState");

            string _PatInHosId = ajaxGet.GetTextValue("PatInHosId");
            // Inpatient id and card number are substring matches (LIKE '%…%'). Either one also
            // switches off the begin-date filter further down.
            if (!string.IsNullOrEmpty(_PatInHosId))
            {
                _whereFisrt.Append(" AND PAT_IN_HOS_ID LIKE '%" + SqlText(_PatInHosId) + "%'");
                _whereSceond.Append(" AND PAT_IN_HOS_CODE LIKE '%" + SqlText(_PatInHosId) + "%'");

            }

            string _CardNoToQuery = ajaxGet.GetTextValue("CardNoToQuery");
            if (!string.IsNullOrEmpty(_CardNoToQuery))
            {
                _whereFisrt.Append(" AND A.CARD_NO LIKE '%" + SqlText(_CardNoToQuery) + "%'");
                _whereSceond.Append(" AND A.CARD_NO LIKE '%" + SqlText(_CardNoToQuery) + "%'");

            }
            {
                string _cardType = ajaxGet.GetTextValue("cardType");
                if (!string.IsNullOrEmpty(_cardType))
                {
                    // Trace: cardType "1,2" adds " AND PAGE_TYPE IN ('1','2')" to the first
                    // fragment and the same list against ADVERSE_EVENT_TYPE to the second.
                    _whereFisrt.Append(" AND PAGE_TYPE IN (" + SqlInList(_cardType) + ")");
                    _whereSceond.Append(" AND ADVERSE_EVENT_TYPE IN (" + SqlInList(_cardType) + ")");
                }
            }//默认为医疗医技不良事件
            {
                string _EventTypeKind = ajaxGet.GetTextValue("EventTypeKind");
                if (!string.IsNullOrEmpty(_EventTypeKind))
                {
                    // An event kind applies only to the first query, so the second fragment is
                    // made false and the search returns no second-table rows.
                    _whereFisrt.Append(" AND EVENT_TYPE_PARENT_ID IN (" + SqlInList(_EventTypeKind) + ")");
                    _whereSceond.Append(" AND 1=5");
                }
            }
            string _eventLevel = ajaxGet.GetTextValue("eventLevel");
            if (!string.IsNullOrEmpty(_eventLevel))
            {
                // The same level list is applied to EVENT_GRATE in the first query and to
                // EVENT_LEVEL in the second.
                _whereFisrt.Append(" AND EVENT_GRATE IN (" + SqlInList(_eventLevel) + ")");
                _whereSceond.Append(" AND EVENT_LEVEL IN (" + SqlInList(_eventLevel) + ")");
            }
            {
                string eventLevelChild = ajaxGet.GetTextValue("eventLevelChild");
                // The sub-level is applied only when eventLevel is exactly "'2'", quotes included.
                // A list such as "'2','3'" skips it.
                if (_eventLevel == "'2'" && !String.IsNullOrEmpty(eventLevelChild))
                {
                    _whereFisrt.Append(" AND EVENT_GRATE_CHILD = " + SqlValue(eventLevelChild));
                    _whereSceond.Append(" AND EVENT_GRATE_CHILD = " + SqlValue(eventLevelChild));
                }
            }
            {
                string _HasMedicalTangle = ajaxGet.GetTextValue("HasMedicalTangle");
                if (_HasMedicalTangle != "" && _HasMedicalTangle != null)
                {
                    // The dispute flag is MEDICAL_ISSUE in the first query and MDEICAL_TANGLE in
                    // the second; both need an exact value.
                    _whereFisrt.Append(" AND MEDICAL_ISSUE=" + SqlValue(_HasMedicalTangle));
                    _whereSceond.Append(" AND MDEICAL_TANGLE =" + SqlValue(_HasMedicalTangle));
                }
            }
            {
                string _HasBadResult = ajaxGet.GetTextValue("HasBadResult");
                if (_HasBadResult != "" && _HasBadResult != null)
                {
                    // The bad-consequence flag is exact-matched on BAD_CONSEQUENCE in the first
                    // query and on BAD_EVENT_RESULT in the second.
                    _whereFisrt.Append(" AND BAD_CONSEQUENCE ='" + SqlText(_HasBadResult) + "'");
                    _whereSceond.Append(" AND BAD_EVENT_RESULT='" + SqlText(_HasBadResult) + "'");
                }
            }
            {
                // A reporter name is matched exactly against the reporter, two profession names,
                // the free-text position and title, and a position name. Aliases F, G and H belong
                // to the BLL's queries. The free-text columns have different names in the two
                // queries, so each fragment lists its own.
                string _ReportUserName = ajaxGet.GetTextValue("ReportUserName");
                if (!String.IsNullOrEmpty(_ReportUserName))
                {
                    _ReportUserName = SqlText(_ReportUserName);

                    _whereSceond.Append("  AND (A.REPORTER = '" + _ReportUserName + "' OR");
                    _whereSceond.Append("       F.HOSPITAL_PROFESSION_NAME = '" + _ReportUserName + "' OR ");
                    _whereSceond.Append("       A.REPORT_POSITION_OTHER = '" + _ReportUserName + "' OR ");
                    _whereSceond.Append("       A.REPORT_TITLE_OTHRT = '" + _ReportUserName + "' OR ");
                    _whereSceond.Append("       G.HOSPITAL_PROFESSION_NAME = '" + _ReportUserName + "' OR ");
                    _whereSceond.Append("       H.PERSON_POSITION_NAME = '" + _ReportUserName + "')");

                    _whereFisrt.Append("  AND (A.REPORTER = '" + _ReportUserName + "' OR");
                    _whereFisrt.Append("       F.HOSPITAL_PROFESSION_NAME = '" + _ReportUserName + "' OR");
                    _whereFisrt.Append("       A.OTHER_REPORT_POSITION = '" + _ReportUserName + "' OR ");
                    _whereFisrt.Append("       A.OTHER_REPORT_TITLE = '" + _ReportUserName + "' OR ");
                    _whereFisrt.Append("       G.HOSPITAL_PROFESSION_NAME = '" + _ReportUserName + "' OR ");
                    _whereFisrt.Append("       H.PERSON_POSITION_NAME = '" + _ReportUserName + "')");
                }
            }

            {
                string _ReportDeptListId = ajaxGet.GetTextValue("ReportDeptListId");
                if (!String.IsNullOrEmpty(_ReportDeptListId))
                {
                    // Trace: "D1,D2" becomes D1','D2 and then IN( 'D1','D2'). Items are not
                    // trimmed, so a space after a comma stays part of the id.
                    _ReportDeptListId = SqlText(_ReportDeptListId).Replace(",", "','");
                    _whereFisrt.Append(" AND A.REPORT_DEPT_ID IN( '" + _ReportDeptListId + "')");
                    _whereSceond.Append(" AND A.REPORT_DEPT_ID IN( '" + _ReportDeptListId + "')");
                }

            }

            {
                string _CANCEL_DATA = ajaxGet.GetTextValue("cancelData");
                if (!String.IsNullOrEmpty(_CANCEL_DATA))
                {
                    // CANCEL_DATA is matched exactly in both queries, so the page can ask for
                    // cancelled or kept reports.
                    _whereFisrt.Append(" AND A.CANCEL_DATA = '" + SqlText(_CANCEL_DATA) + "'");
                    _whereSceond.Append(" AND A.CANCEL_DATA = '" + SqlText(_CANCEL_DATA) + "'");
                }
            }
            {
                string _WORK_AGE = ajaxGet.GetTextValue("WorkAge");
                if (!String.IsNullOrEmpty(_WORK_AGE))
                {
                    // Work age is compared as text on alias POP in both queries.
                    _whereFisrt.Append(" AND POP.PERSON_WORK_AGE = '" + SqlText(_WORK_AGE) + "'");
                    _whereSceond.Append(" AND POP.PERSON_WORK_AGE = '" + SqlText(_WORK_AGE) + "'");
                }
            }
            string _text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string _text_end_date = ajaxGet.GetTextValue("text_end_date");
            if (!string.IsNullOrEmpty(_text_begin_date))
            {
                // When a number was searched, the begin date is ignored so the card is found
                // whatever its report date. The end date below still applies.
                if (!string.IsNullOrEmpty(_PatInHosId) || !string.IsNullOrEmpty(_CardNoToQuery))
                {
                }
                else
                {
                    _whereFisrt.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(_text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    _whereSceond.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(_text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }

            }
            if (!string.IsNullOrEmpty(_text_end_date))
            {
                // The end date is moved one day forward and compared with <, so the whole end day
                // is included. An end date D becomes REPORT_DATE < (D + 1) 00:00:00.
                _whereSceond.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(_text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                _whereFisrt.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(_text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            string _reportCardArea = ajaxGet.GetTextValue("report_card_area");
            // Scoping uses the login ids from hisDataObj and LoginUser plus the page's
            // report_card_area choice. The department id is escaped once and then reused inside
            // many quoted lists below.
            string _user_sys_id = hisDataObj.UserSysId;
            string _permissionId = LoginPermissionId;
            string _departsId = SqlText(hisDataObj.DeptId);
            string _departCode = ajaxGet.GetTextValue("LoginDeptCode");
            string _userCode = LoginUser.UserCode;
            // Permissions "9", "10" and "11" get no user or department restriction.
            if (_permissionId == "9" || _permissionId == "10" || _permissionId == "11")
            {

            }
            else
            {
                // For "0" and "1", the user id is replaced by the list GetAllUserSysId returns,
                // when that list is not empty. The string goes between the quotes of IN ('…'), so
                // several ids must already be joined by ','. The fallback is the user's own
                // escaped id.
                if (_permissionId == "1" || _permissionId == "0")//如果是科室主任或者一般权限的人则查询条件替换为上报用户的sys_id
                {
                    string dept_list = bll.GetAllUserSysId(_user_sys_id);
                    if (!string.IsNullOrEmpty(dept_list))
                    {
                        _user_sys_id = dept_list;
                    }
                    else
                    {
                        _user_sys_id = SqlText(_user_sys_id);
                    }
                    _whereSceond.Append(" AND  A.USER_SYS_ID IN ('" + _user_sys_id + "')");
                    _whereFisrt.Append(" AND  A.REPORT_USER_SYS_ID IN('" + _user_sys_id + "')");
                    
                }
                else if (_permissionId == "2")//临床科室主任 查看本科室上报和他人上报在该科室的卡片
                {
                    // Selects cards whose DATA_PROCESSING_LOG rows with CARD_TYPE >= 2 name the
                    // user's department as processing, head or duty department.
                    string _cardForCLinical = "  A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + _departsId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + _departsId + "' OR  DUTY_DEPTMENT_ID = '" + _departsId + "')  AND CARD_TYPE >= 2) ";
                    var isDept = true;
                    var _resultPageTypeWhere = new StringBuilder();//用于第一张表的输出
                    var _resultAdverseTypeWhere = new StringBuilder();//用于第二张表的输出
                    #region 查询科室
                    //医疗管理
                    if (IsDept(_departsId, "ME"))
                    {
                        _resultPageTypeWhere.Append(" OR( A.PAGE_TYPE=1  AND A.REPORT_CARD_STATE = 22 AND EVE.CARD_TYPE_ID=1"
                            + "  AND (EVE.PROCESS_DEPT_ID = '" + _departsId + "' OR EVE.PROCESS_DEPT_ID IS NULL ))");
                    }
                    //医技管理
                    if (IsDept(_departsId, "MT"))
                    {
                        _resultPageTypeWhere.Append(" OR( A.PAGE_TYPE=11  AND A.REPORT_CARD_STATE = 22  AND EVE.CARD_TYPE_ID=11"
                            + "  AND (EVE.PROCESS_DEPT_ID = '" + _departsId + "' OR EVE.PROCESS_DEPT_ID IS NULL  ))");
                    }
                    //护理管理
                    if (IsDept(_departsId, "NE"))
                    {
                        _resultPageTypeWhere.Append(" OR( A.PAGE_TYPE=2  AND A.REPORT_CARD_STATE = 22  AND EVE.CARD_TYPE_ID=2"
                            + "  AND (EVE.PROCESS_DEPT_ID = '" + _departsId + "' OR EVE.PROCESS_DEPT_ID IS NULL  ) "
                             + ")OR (PAGE_TYPE='2'"
                             + "AND A.REPORT_CARD_STATE=43 or A.REPORT_CARD_STATE=44 or A.REPORT_CARD_STATE=45)");

                    }
                    //医疗器械
                    if (IsDept(_departsId, "MDE"))
                    {
                        _resultPageTypeWhere.Append(" OR( A.PAGE_TYPE=8  AND A.REPORT_CARD_STATE = 22) OR REPORT_CARD_STATE=43"
                             + " or REPORT_CARD_STATE=44 or REPORT_CARD_STATE=45 ");
                    }
                    //用药临界差错事件
                    if (IsDept(_departsId, "CEE"))
                    {
                        _resultPageTypeWhere.Append(" OR( A.PAGE_TYPE=9  AND A.REPORT_CARD_STATE = 22 AND EVE.CARD_TYPE_ID=9  AND (EVE.PROCESS_DEPT_ID = '" + _departsId + "' OR EVE.PROCESS_DEPT_ID IS NULL ))"
                              + " OR REPORT_CARD_STATE=43"
                              + " or REPORT_CARD_STATE=44 or REPORT_CARD_STATE=45 ");
                    }
                    //总务后勤管理
                    if (IsDept(_departsId, "AL"))
                    {
                        _resultAdverseTypeWhere.Append(" OR( A.adverse_event_type=3  AND A.CARD_TYPE = 22"
                            + " AND (ALE.PROCESS_DEPT_ID='" + _departsId + "' OR ALE.PROCESS_DEPT_ID IS NULL ))");
                    }
                    //公共安全管理科
                    if (IsDept(_departsId, "PS"))
                    {
                        _resultAdverseTypeWhere.Append(" OR( A.adverse_event_type=4  AND A.CARD_TYPE = 22"
                            + " AND (PSE.PROCESS_DEPT_ID='" + _departsId + "' OR  PSE.PROCESS_DEPT_ID IS NULL ))");
                    }
                    #endregion
                    // report_card_area "1" limits results to cards reported by the user's
                    // department. "2" limits them to the user's own cards, using the login id as
                    // is. Any other value uses the clinical subquery plus the hosted-type clauses.
                    if (_reportCardArea == "1")
                    {

                        _whereSceond.Append(" AND ( report_dept_id IN ('" + _departsId + "')").Append(")");
                        _whereFisrt.Append(" AND ( report_dept_id IN ('" + _departsId + "')").Append(")");
                    }
                    else if (_reportCardArea == "2")
                    {
                        _whereSceond.Append(" AND  (USER_SYS_ID IN ('" + _user_sys_id + "')").Append(")");
                        _whereFisrt.Append(" AND  (REPORT_USER_SYS_ID IN ('" + _user_sys_id + "') ").Append(")");
                    }
                    else
                    {
                        // Trace for this branch: " AND (  A.CARD_NO IN (SELECT … ) OR(
                        // A.PAGE_TYPE=1 … ))". With no hosted type, the group holds only the
                        // subquery.
                        _whereSceond.Append(" AND (  ").Append(_cardForCLinical).Append(_resultAdverseTypeWhere).Append(")");
                        _whereFisrt.Append(" AND (  ").Append(_cardForCLinical).Append(_resultPageTypeWhere).Append(")");
                    }
                }
                else if (_permissionId == "7")//如果是处置人员则查询条件替换为负责责任科室
                {
                    // For "7", a department found in the mapping table replaces the login
                    // department. A charge department, when present, is added as a second id in
                    // every list below.
                    string _mappingDept = bll.GetDeptMaoppingHarm(_userCode);
                    string _chargeDept = bll.GetDeptChargeHarm(_userCode);
                    //科室对照表中有内容则替换科室为对照中的
                    if (!String.IsNullOrEmpty(_mappingDept))
                    {
                        _departsId = _mappingDept;
                    }

                    //本身查询责任科室处理条件
                    string cancelTerm;
                    if (_chargeDept == "")
                    {
                        // cancelTerm opens " OR A.CARD_NO IN (SELECT …" and leaves the subquery
                        // open. The "))" appended after it closes the subquery and then the group.
                        // Trace: " AND  (report_dept_id IN ('D') OR A.CARD_NO IN (SELECT … AND
                        // CARD_TYPE >= 2 ))".
                        cancelTerm = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + _departsId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + _departsId + "') OR  DUTY_DEPTMENT_ID  IN ('" + _departsId + "'))  AND CARD_TYPE >= 2 ";
                        // An empty area or "1" gives department scope plus handled cards, and "2"
                        // gives the user's own cards. Any other area value adds no scoping for
                        // this permission.
                        if (_reportCardArea == "1" || _reportCardArea == "")
                        {
                            _whereSceond.Append(" AND  (report_dept_id IN ('" + _departsId + "')").Append(cancelTerm).Append("))");
                            _whereFisrt.Append(" AND  (report_dept_id IN ('" + _departsId + "')").Append(cancelTerm).Append("))");
                        }
                        else if (_reportCardArea == "2")
                        {
                            _whereSceond.Append(" AND  (USER_SYS_ID IN ('" + _user_sys_id + "')").Append(")");
                            _whereFisrt.Append(" AND  (REPORT_USER_SYS_ID IN ('" + _user_sys_id + "') ").Append(")");
                        }
                    }
                    else
                    {
                        // Same shape as the branch above, but every IN list holds both the
                        // department and the charge department.
                        cancelTerm = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + _departsId + "','" + _chargeDept + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + _departsId + "','" + _chargeDept + "') OR  DUTY_DEPTMENT_ID  IN ('" + _departsId + "','" + _chargeDept + "'))  AND CARD_TYPE >= 2 ";
                        if (_reportCardArea == "1" || _reportCardArea == "")
                        {
                            _whereSceond.Append(" AND  (report_dept_id IN ('" + _departsId + "','" + _chargeDept + "')").Append(cancelTerm).Append("))");
                            _whereFisrt.Append(" AND  (report_dept_id IN ('" + _departsId + "','" + _chargeDept + "')").Append(cancelTerm).Append("))");
                        }
                        else if (_reportCardArea == "2")
                        {
                            _whereSceond.Append(" AND  (USER_SYS_ID IN ('" + _user_sys_id + "')").Append(")");
                            _whereFisrt.Append(" AND  (REPORT_USER_SYS_ID IN ('" + _user_sys_id + "') ").Append(")");
                        }
                    }



                }
                else//如果是没有任何其他权限的人 查询条件:1=5
                {
                    // Any permission not handled above makes both fragments false, so the search
                    // returns nothing.
                    _whereSceond.Append("  AND 1=5");
                    _whereFisrt.Append("  AND 1=5");

                }
            }
            {
                string _select_pat_age = ajaxGet.GetTextValue("select_pat_age");
                string _pat_age_num = ajaxGet.GetTextValue("pat_age_num");

                // The filter applies only when both operator and number are present and the
                // operator passes IsCompareOperator. The number is quoted by SqlValue, and Oracle
                // converts the quoted text for the numeric comparison.
                if (!String.IsNullOrEmpty(_select_pat_age) && !string.IsNullOrEmpty(_pat_age_num) && IsCompareOperator(_select_pat_age))
                {
                    _pat_age_num = SqlValue(_pat_age_num);
                    // The CASE turns the free-text age into a number. With 岁 or y after the first
                    // character, it takes the leading digits: for "35岁", the part before 岁 is "35"
                    // and the part before the absent y is null, which Oracle's || ignores. Month
                    // or day ages count as 0 and a null age as 10000. Trace: operator ">=" with 18
                    // appends "… end) >='18'".
                    _whereSceond.Append(" AND (case when instr(a.pat_age, '岁') > 1 or instr(a.pat_age, 'y') > 1 " +
                                        "then to_number(substr(a.pat_age, 1, instr(a.pat_age, '岁') - 1) || substr(a.pat_age, 1, instr(a.pat_age, 'y') - 1)) " +
                                        "when (instr(a.pat_age, '岁') < 1 and instr(a.pat_age, 'y') < 1) and ((instr(a.pat_age, '月') > 1 or instr(a.pat_age, 'm') > 1) " +
                                        "or (instr(a.pat_age, '天') > 1 or instr(a.pat_age, 'd') > 1)) then to_number(0) else to_number(nvl(a.pat_age, 10000)) end) " + _select_pat_age + _pat_age_num);
                    _whereFisrt.Append(" AND (case when instr(a.pat_age, '岁') > 1 or instr(a.pat_age, 'y') > 1 " +
                                        "then to_number(substr(a.pat_age, 1, instr(a.pat_age, '岁') - 1) || substr(a.pat_age, 1, instr(a.pat_age, 'y') - 1)) " +
                                        "when (instr(a.pat_age, '岁') < 1 and instr(a.pat_age, 'y') < 1) and ((instr(a.pat_age, '月') > 1 or instr(a.pat_age, 'm') > 1) " +
                                        "or (instr(a.pat_age, '天') > 1 or instr(a.pat_age, 'd') > 1)) then to_number(0) else to_number(nvl(a.pat_age, 10000)) end) " + _select_pat_age + _pat_age_num);
                }
            }


            {
                string _myeventSource = ajaxGet.GetTextValue("dgcz_sfzc");
                if (!String.IsNullOrEmpty(_myeventSource))
                {
                    // This flag exists only in the first query, so the second fragment is made
                    // false.
                    _whereSceond.Append(" AND 1=5");
                    _whereFisrt.Append(" AND IS_WEATHER_CATHETER_EVENTS='" + SqlText(_myeventSource) + "'");
                }
            }


            {
                string _SimilarEvents = ajaxGet.GetTextValue("SimilarEvents");
                if (!String.IsNullOrEmpty(_SimilarEvents))
                {
                    // Similar-event marking is matched exactly, under the same column name in both
                    // queries.
                    _whereSceond.Append("   AND SIMILAR_EVENTS='" + SqlText(_SimilarEvents) + "'");
                    _whereFisrt.Append("   AND SIMILAR_EVENTS='" + SqlText(_SimilarEvents) + "'");
                }
            }

            //点击卡片查询条件，卡片状态，还是20.4步骤已经完成，
            {

                string _cardType = ajaxGet.GetTextValue("CardState");
                if (!string.IsNullOrEmpty(_cardType))
                {
                    // The exact state from the page filters CARD_TYPE in the second query and
                    // REPORT_CARD_STATE in the first.
                    _whereSceond.Append("  AND  A.CARD_TYPE='" + SqlText(_cardType) + "'");
                    _whereFisrt.Append("  AND REPORT_CARD_STATE='" + SqlText(_cardType) + "'");
                }
            }

            //是否为已删除事件
            {
                string IsDedEvent = ajaxGet.GetTextValue("IsDedEvent");//0:删除事件 其它：非删除事件
                if (!string.IsNullOrEmpty(IsDedEvent))
                {
                    // The code treats "30" as the value that selects only state-30 cards. Any
                    // other non-empty value excludes them, and an empty value keeps both.
                    if (IsDedEvent == "30")
                    {
                        _whereSceond.Append("  AND  CARD_TYPE='" + IsDedEvent + "'");
                        _whereFisrt.Append("  AND REPORT_CARD_STATE='" + IsDedEvent + "'");
                    }
                    else
                    {
                        _whereSceond.Append("  AND  CARD_TYPE!=30");
                        _whereFisrt.Append("  AND REPORT_CARD_STATE!=30");
                    }
                }

            }


            //及时提交状态查询
            {
                string IsFinishOntime = ajaxGet.GetTextValue("IsFinishOntime");
                if (!string.IsNullOrEmpty(IsFinishOntime))
                {
                    if (IsFinishOntime == "1")
                    {
                        // Both branches are limited to states 6 and 3. "1" keeps rows where
                        // CC.USER_DATE_W - 1 < BB.USER_DATE_D, or where the ee/dd pair compares
                        // the same way, and any other value uses >. A row where W - 1 equals D
                        // matches neither choice.
                        _whereSceond.Append(" AND (CC.USER_DATE_W - 1 < BB.USER_DATE_D or ee.user_date_w-1<dd.user_date_d) AND (a.CARD_TYPE=6 OR a.CARD_TYPE=3)");//药品不良反应抄送及时 
                        _whereFisrt.Append(" AND (CC.USER_DATE_W - 1 < BB.USER_DATE_D or ee.user_date_w-1<dd.user_date_d) AND (REPORT_CARD_STATE=6 OR REPORT_CARD_STATE=3)");
                    }
                    else
                    {
                        _whereSceond.Append(" AND (CC.USER_DATE_W - 1 > BB.USER_DATE_D or ee.user_date_w-1>dd.user_date_d) AND (a.CARD_TYPE=6 OR a.CARD_TYPE=3)");//药品不良反应抄送及时 
                        _whereFisrt.Append(" AND (CC.USER_DATE_W - 1 > BB.USER_DATE_D or ee.user_date_w-1>dd.user_date_d) AND (REPORT_CARD_STATE=6 OR REPORT_CARD_STATE=3)");
                    }
                }

            }

            // Callers split on this ';'; index 0 is the first-query fragment.
            return _whereFisrt.ToString() + ";" + _whereSceond.ToString();
        }

        /// <summary>
        /// Builds an INNER JOIN clause for the nursing sub-event search. 跌倒 joins a filtered
        /// sub-select of FALL_EVENT and 职业暴露 one of PROFESSION_REVEAL_REPORT, both on
        /// BT.NURSE_EVENT_CHILD_CARD_NO = Z.CARD_NO, where BT is an alias in the BLL's query. Any
        /// other detailedNurseEvent gives an empty string and no join. Each non-empty detail field
        /// adds an exact-match condition inside the sub-select.
        /// </summary>
        public string GetJudgeToReturnTermother(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder _whereSecond = new StringBuilder();
            string _othterSelect = "";
            string _detailedNurseEvent = ajaxGet.GetTextValue("detailedNurseEvent");
            //1.如果是跌倒事件，跌倒事件条件

            if (_detailedNurseEvent == "跌倒")
            {
                string FallCost = ajaxGet.GetTextValue("FallCost");
                if (FallCost != "")
                {
                    // Conditions follow "where 1=1 ", so the first one needs no special case. Each
                    // later "AND" follows the previous closing quote directly, which Oracle still
                    // parses.
                    _othterSelect = _othterSelect + "AND FALLCOST='" + SqlText(FallCost) + "'";
                }

                string FallCostTotal = ajaxGet.GetTextValue("FallCostTotal");
                if (FallCostTotal != "")
                {
                    _othterSelect = _othterSelect + "AND FallCostTotal='" + SqlText(FallCostTotal) + "'";
                }
                string Accompany = ajaxGet.GetTextValue("Accompany");
                if (Accompany != "")
                {
                    _othterSelect = _othterSelect + "AND Accompany='" + SqlText(Accompany) + "'";
                }
                string injuryLevel = ajaxGet.GetTextValue("InjuryLevel");
                if (injuryLevel != "")
                {
                    _othterSelect = _othterSelect + "AND InjuryLevel='" + SqlText(injuryLevel) + "'";
                }

                // Only the listed columns are exposed through alias Z, so the outer query can
                // refer to these fall-event fields by name.
                _whereSecond.Append("  INNER JOIN ");
                _whereSecond.Append("  (SELECT ");
                _whereSecond.Append("    CARD_ID, ");
                _whereSecond.Append("    CARD_NO, ");
                _whereSecond.Append("    GROUND_SITUATION, ");
                _whereSecond.Append("    OTHER_GROUND_SITUATION, ");
                _whereSecond.Append("    LIGHT_BRIGHT_NESS, ");
                _whereSecond.Append("    CALLING_DEVICE_POSITION, ");
                _whereSecond.Append("    CLOTHES, ");
                _whereSecond.Append("    AUXILIARY_NEANS, ");
                _whereSecond.Append("    AUXILIARY_NEANS_OBJECT, ");
                _whereSecond.Append("    FALLCOST, ");
                _whereSecond.Append("    FALLCOSTTOTAL, ");
                _whereSecond.Append("    ACCOMPANY, ");
                _whereSecond.Append("    INJURYLEVEL, ");
                _whereSecond.Append("    CREAT_DATE, ");
                _whereSecond.Append("    CANCEL_DATA, ");
                _whereSecond.Append("    REPORT_CARD_STATE, ");
                _whereSecond.Append("    FALLCOSTHAD, ");
                _whereSecond.Append("    FALLCOSTHADTOTAL ");
                _whereSecond.Append("  from FALL_EVENT where 1=1 " + _othterSelect + ")Z ");
                _whereSecond.Append(" ON BT.NURSE_EVENT_CHILD_CARD_NO = Z.CARD_NO");
            }
            //2.如果是职业暴露事件的条件
            if (_detailedNurseEvent == "职业暴露")
            {
                string RevealName = ajaxGet.GetTextValue("RevealName");
                if (RevealName != "")
                {
                    _othterSelect = _othterSelect + "AND REVEAL_NAME='" + SqlText(RevealName) + "'";
                }

                string GroundSituation = ajaxGet.GetTextValue("GroundSituation");
                if (GroundSituation != "")
                {
                    _othterSelect = _othterSelect + "AND GROUND_SITUATION='" + SqlText(GroundSituation) + "'";
                }
                string OtherGroundSituation = ajaxGet.GetTextValue("OtherGroundSituation");
                if (OtherGroundSituation != "")
                {
                    _othterSelect = _othterSelect + "AND OTHER_GROUND_SITUATION='" + SqlText(OtherGroundSituation) + "'";
                }
                string InjureIfConcern = ajaxGet.GetTextValue("InjureIfConcern");
                if (InjureIfConcern != "")
                {
                    _othterSelect = _othterSelect + "AND INJURE_IF_CONCERN='" + SqlText(InjureIfConcern) + "'";
                }
                string SpreadDisease = ajaxGet.GetTextValue("SpreadDisease");
                if (SpreadDisease != "")
                {
                    _othterSelect = _othterSelect + "AND SPREAD_DISEASE='" + SqlText(SpreadDisease) + "'";
                }
                string ElseSpreadDisease = ajaxGet.GetTextValue("ElseSpreadDisease");
                if (ElseSpreadDisease != "")
                {
                    _othterSelect = _othterSelect + "AND ELSE_SPREAD_DISEASE='" + SqlText(ElseSpreadDisease) + "'";
                }
                string WorkAge = ajaxGet.GetTextValue("WorkAge");
                if (WorkAge != "")
                {
                    _othterSelect = _othterSelect + "AND WORK_AGE='" + SqlText(WorkAge) + "'";
                }

                // The sub-select is built the same way as the fall branch, naming exposure-report
                // columns and the same ON condition.
                _whereSecond.Append("  INNER JOIN ");
                _whereSecond.Append("  (SELECT ");
                _whereSecond.Append("    CARD_ID, ");
                _whereSecond.Append("    CARD_NO, ");
                _whereSecond.Append("    REVEAL_NAME, ");
                _whereSecond.Append("    REPORT_TITLE_PARENT_ID, ");
                _whereSecond.Append("    REPORT_TITLE_CHILD, ");
                _whereSecond.Append("    REPORT_TITLE_OTHER, ");
                _whereSecond.Append("    GROUND_SITUATION, ");
                _whereSecond.Append("    INJURE_IF_CONCERN, ");
                _whereSecond.Append("    SPREAD_DISEASE, ");
                _whereSecond.Append("    WORK_AGE, ");
                _whereSecond.Append("    CREAT_DATE, ");
                _whereSecond.Append("    REPORT_CARD_STATE, ");
                _whereSecond.Append("    CANCEL_DATA, ");
                _whereSecond.Append("    ELSE_SPREAD_DISEASE, ");
                _whereSecond.Append("    OTHER_GROUND_SITUATION ");
                _whereSecond.Append("  from PROFESSION_REVEAL_REPORT where 1=1 " + _othterSelect + ")Z ");
                _whereSecond.Append(" ON BT.NURSE_EVENT_CHILD_CARD_NO = Z.CARD_NO");
            }



            return _whereSecond.ToString();
        }

        /// <summary>
        /// 根据法人代表的人名进行查询
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <param name="bll"></param>
        /// <returns></returns>
        public DataTable GetLitigantPersonData(ZYXmlAjaxGet ajaxGet, ProcessPageBLL bll)
        {

            StringBuilder _where = new StringBuilder();
            //日期
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                _where.Append(" AND A.CREATE_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                // As in the main search, the end day is included by comparing < end date + 1 day.
                _where.Append(" AND A.CREATE_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            //加载未删除的
            _where.Append(" AND A.CANCEL_DATA=0");

            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("litigantPersonName")))
            {
                _where.Append(" AND (C.HOSPITAL_PROFESSION_NAME = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "' OR  ");
                _where.Append("    D.HOSPITAL_PROFESSION_NAME = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "' OR  ");
                _where.Append("    PERSON_TITLE_OTHER = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "' OR   ");
                _where.Append("    B.PERSON_POSITION_NAME = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "' OR  ");
                _where.Append("    A.PERSON_POSITION_OTHER = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "' OR  ");
                _where.Append("    A.PERSON_DEPT_NAME = '" + SqlText(ajaxGet.GetTextValue("litigantPersonName")) + "')  ");
            }
            return bll.GetLitigantPersonData(_where.ToString());
        }

        /// <summary>
        /// 发生不良事件时患者状态
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <param name="bll"></param>
        /// <returns></returns>
        public DataSet GetEventPatStatusData(ZYXmlAjaxGet ajaxGet, ProcessPageBLL bll)
        {

            StringBuilder _where = new StringBuilder();
            //日期
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                _where.Append(" AND A.CREATE_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                _where.Append(" AND A.CREATE_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            //加载未删除的
            _where.Append(" AND A.CANCEL_DATA=0");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("eventHappenPatStatus")))
            {
                _where.Append(" AND (B.PAT_STATE_NAME LIKE '%" + SqlText(ajaxGet.GetTextValue("eventHappenPatStatus")) + "%' OR  ");
                _where.Append(" C.PAT_STATE_NAME LIKE '%" + SqlText(ajaxGet.GetTextValue("eventHappenPatStatus")) + "%' OR ");
                _where.Append(" A.PAT_STATE_OTHER LIKE '%" + SqlText(ajaxGet.GetTextValue("eventHappenPatStatus")) + "%') ");
            }
            return bll.GetEventPatStatusData(_where.ToString());
        }

        /// <summary>
        /// 根据诱因、发生时的患者状态返回相应的内容
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <param name="bll"></param>
        /// <returns></returns>
        public DataSet GetDataTbleByEventCaseAndEventHappen(ZYXmlAjaxGet ajaxGet, ProcessPageBLL bll)
        {
            string EventTypeKindOther = ajaxGet.GetTextValue("EventTypeKindOther");//判断加入什么条件查询
            string reasno = ajaxGet.GetTextValue("EventCaseReason");
            // Rebuilding the fragments here repeats the permission lookups the caller already
            // made.
            string _SelectTerm = GetJudgeToReturnTerm(ajaxGet);
            string _EventHappenPatStatus = ajaxGet.GetTextValue("eventHappenPatStatus");

            DataSet _ds_eventCaseDataSet = null;
            if (!string.IsNullOrEmpty(reasno))
            {
                // The cause search uses only the first-query fragment plus the other-kind choice
                // and the cause text.
                _ds_eventCaseDataSet = bll.SelectMedicalAdvenseEventCaseData(_SelectTerm.Split(';')[0], ajaxGet.GetTextValue("EventTypeKindOther"), reasno);
            }


            DataSet _ds_eventHappenDataSet = null;
            if (!String.IsNullOrEmpty(_EventHappenPatStatus))
            {
                _ds_eventHappenDataSet = GetEventPatStatusData(ajaxGet, bll);
            }

            DataSet ds = new DataSet();

            //判断那个为空  故意进行了if 写的
            if (_ds_eventCaseDataSet != null && _ds_eventHappenDataSet != null)
            {
                if ((_ds_eventCaseDataSet.Tables[0] != null && _ds_eventCaseDataSet.Tables[0].Rows.Count > 0)
                    && (_ds_eventHappenDataSet.Tables[0] != null && _ds_eventHappenDataSet.Tables[0].Rows.Count > 0))
                {
                    // Keeps the cause rows whose CARD_NO appears in the patient-state result.
                    DataTable _dt = GetMainDataAndChildForDt(_ds_eventCaseDataSet, _ds_eventHappenDataSet, "CARD_NO", "CARD_NO");
                    ds.Tables.Add(_dt.Copy());
                    return ds;
                }
            }

            return _ds_eventCaseDataSet == null ? _ds_eventHappenDataSet : _ds_eventCaseDataSet;

        }

        /// <summary>
        /// Keeps the rows of _ds's first table whose CARD_NO also appears in every non-empty table
        /// of _ds_main; empty tables impose no filter. Trace: cards A, B, C against one table
        /// holding A and C return A and C. Rows are removed from a copy while the loop walks the
        /// original, so the collection being enumerated is never changed.
        /// </summary>
        public DataTable GetMainDataAndChildForDt(DataSet _ds, DataSet _ds_main, string column, string column_main)
        {
            DataTable _dt_Copy = _ds.Tables[0].Copy();
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                foreach (DataTable _dt in _ds_main.Tables)
                {
                    if (_dt.Rows.Count > 0)
                    {
                        // The card number goes into a DataTable.Select filter in quotes. That
                        // filter is evaluated in memory by the DataTable expression engine, not by
                        // the database.
                        DataRow[] _drs = _dt.Select(" " + column + "='" + dr["CARD_NO"].ToString() + "'");
                        if (_drs.Length <= 0)
                        {
                            // Select returns every copy row carrying the card number, so
                            // duplicates are removed together.
                            DataRow[] _drSelect = _dt_Copy.Select(" " + column_main + "='" + dr["CARD_NO"].ToString() + "'");
                            foreach (DataRow _clearDr in _drSelect)
                            {
                                _dt_Copy.Rows.Remove(_clearDr);
                            }
                        }
                    }
                }
            }

            return _dt_Copy;
        }
        #endregion


        #region 多科室增加处理结果

        /// <summary>
        /// 根据卡片类型进行新增数据
        /// </summary>
        public void AddProcessData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string cardState = ajaxGet.GetTextValue("CardState");
            string divId = ajaxGet.GetTextValue("divId");
            string cardNo = ajaxGet.GetTextValue("CardNo");
            string hidPermissionId = ajaxGet.GetTextValue("hidPermissionId");
            string editUserSysId = ajaxGet.GetTextValue("userId");
            DATA_PROCESSING_LOG model = null;

            switch (divId)
            {
                case "divAddPrepare":
                    model = GetAddPrepareModel(ajaxGet);
                    break;
                case "divInitialExamine":
                    model = GetInitialExamineModel(ajaxGet);
                    break;
                case "divProcessing":
                    model = GetProcessingModel(ajaxGet);
                    break;
                case "divRecheck":
                    model = GetRecheckModel(ajaxGet);
                    break;
                case "divOtherPageAgain":
                    model = GetOtherPageProcessAgain(ajaxGet);
                    break;
                case "divOtherPageProcess":
                    model = GetOtherPageProcess(ajaxGet);
                    break;
                case "divClinical":
                    model = GetClinicalDirectorProcess(ajaxGet);
                    break;
                case "divTwoDeptToCliniclDept":
                    model = GetwoDeptToCliniclDeptModel(ajaxGet);
                    break;
                case "divClinicalDiscussionResult":
                    model = GetClinicalDiscussionResultModel(ajaxGet);
                    break;
                case "divAdverseEventsTeam":
                    model = GetAdverseEventsTeamModel(ajaxGet);
                    break;
            }
            if (model == null)
            {
                ajaxSend.AddTextParam("result", "notok");
                ajaxSend.Send(response);
                return;
            }

            // This one Transfer carries the processing records and the message records of every
            // card, so they commit or roll back together.
            Transfer myTransfer = new Transfer();

            //在处置结果集中增加一条处置结果记录

            bool result = false;

            try
            {
                string[] cardNoArray = cardNo.Split(new char[] { ',' });
                ProcessPageBLL bll = new ProcessPageBLL(myTransfer,hisDataObj);
            
                for (int i = 0; i < cardNoArray.Length; i++)
                {
                    // The same model is reused for every card. Only CARD_NO and CARD_NAME change,
                    // and the name comes from the card number rather than the page's CardName.
                    model.CARD_NO = cardNoArray[i];
                    model.CARD_NAME = GetCardNameByCardNo(cardNoArray[i]);
                    result = bll.AddProcessDataAndUpdateCard(model);//新增处理结果

                    #region 站内消息发送接口20150108
                    // The deal-detail record goes through the same myTransfer, so it commits or
                    // rolls back with the processing record. It is queued before result is
                    // checked, and a rollback discards it too.
                    MESSAGE_DEAL_DETAIL dealDetail = new MESSAGE_DEAL_DETAIL();
                    ZYBLL.DealDetailPage.DealDetailPageBll dealDetailPageBll = new DealDetailPage.DealDetailPageBll(myTransfer, hisDataObj);
                    dealDetail.CARD_NO = cardNoArray[i];
                    dealDetail.CARD_NAME = ajaxGet.GetTextValue("CardName");
                    dealDetail.CARD_STATE = Convert.ToString(model.NEXT_STEP_STATE);
                    dealDetail.CARD_TYPE = Convert.ToString(model.CARD_TYPE);
                    string CardNo = cardNoArray[i];

                    // The detail's REPORT_USER_SYS_ID comes from GetFirstId for that card, while
                    // its CARD_NAME is the page's CardName.
                    string sendUserSysId=bll.GetFirstId(CardNo);
                    dealDetail.REPORT_USER_SYS_ID = sendUserSysId;
                    dealDetailPageBll.AddDealDetail(dealDetail);
                    #endregion
                    // The first failed add stops the loop. Later cards are skipped and result
                    // stays false, so the whole batch is rolled back.
                    if (result == false)
                    {
                        break;
                    }

                    int _iType = 0;//按不同的类型分类
                    string errMsg = "";
                    // SendMessage returns a type code and error text through out parameters, which
                    // the OA, YX and WJZ senders reuse. These sends run inside the loop before
                    // ExecuteAll, so they go out even when a later card or the commit fails.
                    bool sendSucceed = bll.SendMessage(divId, model, out _iType, out errMsg);
                    ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
                    // Each channel is switched on only when its BasisConfig value is exactly "1".
                    string isOpenOa = configPageBLL.ConfigXmlSelectNode("BasisConfig", "SendMessageToOa");//是否开启oa消息
                    if (isOpenOa == "1")
                    {
                        bll.SendMessageToOA(model, _iType, errMsg);
                    }
                    string isOpenYX = configPageBLL.ConfigXmlSelectNode("BasisConfig", "isOpenYX");//是否开启移信消息
                    if (isOpenYX == "1")
                    {
                        bll.sendYxToMessage(model, _iType);
                    }
                    // 声明接收结果
                    string resultSMS = bll.SendMessageToPhone(divId, model);

                    ConfigPageBLL configPageBLL_OTHER = new ConfigPageBLL(hisDataObj);
                    string is_open_wjz = configPageBLL_OTHER.ConfigXmlSelectNode("BasisConfig", "isOpenWJZ");
                    // JKUrl is read with isOpenWJZ and handed to both WJZ calls below.
                    string jkUrl = configPageBLL_OTHER.ConfigXmlSelectNode("BasisConfig", "JKUrl");
                    if (is_open_wjz == "1")
                    {
                        bll.SendMessageToWjz(model, _iType, errMsg, jkUrl);  
                    }

                    // For permissions other than "2" and "10", DealMessageToWjz is also called
                    // with the JKUrl value. It depends on the same isOpenWJZ setting read above.
                    if (hidPermissionId != "2" && hidPermissionId != "10")
                    {
                        ConfigPageBLL configPageWJZ = new ConfigPageBLL(hisDataObj);
                        string is_open_wjz_jk = configPageBLL_OTHER.ConfigXmlSelectNode("BasisConfig", "isOpenWJZ");
                        string jkUrl_jk = configPageBLL_OTHER.ConfigXmlSelectNode("BasisConfig", "JKUrl");
                        if (is_open_wjz == "1")
                        {
                           
                            string resultWJZ = bll.DealMessageToWjz(jkUrl_jk, model);
                           
                        }
                    }
                    
                    ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
                    string isOpenDZK=configPageBLL_OTHER.ConfigXmlSelectNode("BasisConfig","isOpenDZK");
                    // When isOpenDZK is "1" and the step result is 通过并提交, the card's data and
                    // patient identifiers are collected and passed to SendMessageToZK.
                    if (isOpenDZK=="1")
                    {
                        if (model.FIRST_TRIAL_RESULT=="通过并提交")
                        {
                            DataSet _ds = new DataSet();
                            DataTable _dtInfect = new DataTable();

                            // The first two characters of the card number pick the data source;
                            // CEE and MDE numbers fall under CE and MD. A number shorter than two
                            // characters throws, and the catch turns that into a rollback.
                            string _strCfacdType = dealDetail.CARD_NO.Substring(0, 2);
                            if (_strCfacdType == "ME" || _strCfacdType == "NE" || _strCfacdType == "CE" || _strCfacdType == "MD")
                            {
                                //医疗不良
                                MedicalNurseEvent.MedicalNurseEventBLL _bll = new MedicalNurseEvent.MedicalNurseEventBLL(myTransfer, hisDataObj);
                                // Medical-type cards are read with the "all" scope and an escaped
                                // card-number condition.
                                _ds = _bll.SearchMedicalAdverseEventData(" AND M.CARD_NO='" + SqlText(dealDetail.CARD_NO) + "'", "all");
                            }
                            else if (_strCfacdType == "DE")
                            {
                                //药品不良
                                DrugBadAction.DrugBadActionBLL _bll = new DrugBadAction.DrugBadActionBLL(myTransfer, hisDataObj);
                                _ds = _bll.GetCardDataByCardId(dealDetail.CARD_NO);
                            }
                            else if (_strCfacdType == "SM")
                            {
                                SusMedInsBadEvt.SusMedInsBadEvtBLL _bll = new SusMedInsBadEvt.SusMedInsBadEvtBLL(hisDataObj);
                                _ds = _bll.GetCardDataByCardId(dealDetail.CARD_NO);
                                
                            }
                            else if (_strCfacdType == "AL" || _strCfacdType == "PL")
                            {
                                ALogisticsAdverse.ALogisticsAdverseBLL _bll = new ALogisticsAdverse.ALogisticsAdverseBLL(hisDataObj);
                                _ds = _bll.GetList(" AND A.CARD_NO='" + SqlText(dealDetail.CARD_NO) + "'", "all");

                            }
                            else if (_strCfacdType == "TF")
                            {
                                AdverseTransfusionReacte.AdverseTransfusionReacteBLL _bll = new AdverseTransfusionReacte.AdverseTransfusionReacteBLL(myTransfer, hisDataObj);
                                _ds = _bll.GetAdverseTransfusionReacteDataByCardNo(dealDetail.CARD_NO);
                            }
                            else if (_strCfacdType == "CM")
                            {
                                CosmeticsBadResponse.CosmeticsBadResponseBLL _bll = new CosmeticsBadResponse.CosmeticsBadResponseBLL(myTransfer, hisDataObj);
                                _ds = _bll.GetCosmeticsBadResponseDataByCardNo(model.CARD_NO);
                            }
                            else if (_strCfacdType == "OI")
                            {
                                // OI cards read a single infection table through
                                // SelectOccupationalExposureInInfectData instead of a DataSet.
                                MedicalNurseEvent.MedicalNurseEventBLL _bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                                _dtInfect = _bll.SelectOccupationalExposureInInfectData("AND T.CARD_NO='" + SqlText(dealDetail.CARD_NO) + "' ");

                            }
                            // GetPatInfo supplies the patient name, sex, age and PAT_IN_HOS_ID
                            // used below.
                            DataSet dsPatInfo = bll.GetPatInfo(model.CARD_NO);

                            DataSet dsPatInfoMZ = new DataSet();
                            DataSet dsPatInfoZY = new DataSet();
                            ZYBLL.GetOtherSystemData.OtherSystemDataBLL bllPatInfo = new GetOtherSystemData.OtherSystemDataBLL(hisDataObj);

                            string strJson;
                            // The JSON comes from the first table of _ds, or from _dtInfect for OI
                            // cards. When neither holds a table, it stays empty.
                            if (_strCfacdType != "OI")
                            {
                                DataTable dtJson = _ds.Tables.Count > 0 ? _ds.Tables[0] : null;
                                strJson = "";
                                if (dtJson != null)
                                {
                                    strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(dtJson);
                                }

                            }
                            else
                            {
                                strJson = "";
                                if (_dtInfect != null) 
                                {
                                    strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(_dtInfect);
                                }
                            }
                            // Patient lookups run only when GetPatInfo returns a row. Its
                            // PAT_IN_HOS_ID drives both the outpatient and the inpatient search,
                            // and a search with no rows leaves its pair of ids empty.
                            if (dsPatInfo.Tables[0].Rows.Count > 0)
                            {
                                //门诊数据
                                dsPatInfoMZ = bllPatInfo.GetPatInFoByOutPatCode(dsPatInfo.Tables[0].Rows[0]["PAT_IN_HOS_ID"].ToString());

                                dsPatInfoZY = bllPatInfo.GetPatInFoByPatInHosCode(dsPatInfo.Tables[0].Rows[0]["PAT_IN_HOS_ID"].ToString());

                                string patId;
                                string patCode;
                                string patInHosCode;
                                string patInHosId ;
                                // The outpatient search fills patId and patInHosId, the outpatient
                                // id and number.
                                if (dsPatInfoMZ.Tables[0].Rows.Count > 0)
                                {
                                    patId = dsPatInfoMZ.Tables[0].Rows[0]["OUT_PAT_ID"].ToString();
                                    patInHosId = dsPatInfoMZ.Tables[0].Rows[0]["OUT_PAT_CODE"].ToString();
                                }
                                else
                                {
                                    patId = "";
                                    patInHosId = "";
                                }
                                // The inpatient search fills patCode and patInHosCode.
                                if (dsPatInfoZY.Tables[0].Rows.Count > 0)
                                {
                                    patCode = dsPatInfoZY.Tables[0].Rows[0]["PAT_IN_HOS_ID"].ToString();
                                    patInHosCode = dsPatInfoZY.Tables[0].Rows[0]["PAT_IN_HOS_CODE"].ToString();
                                }
                                else
                                {
                                    patCode = "";
                                    patInHosCode = "";
                                }



                             
                                //对账科传参
                                if (dealDetail.CARD_NO.Substring(0, 2) == "DE")
                                {
                                    processPageBLL.SendMessageToZK(dealDetail.REPORT_USER_SYS_ID, //原上报人UserSysId
                                            model.PROCESSE_NAME,//当前处理人的姓名
                                            editUserSysId,//当前处理人的SysId
                                            "", //手机号码目前是空
                                            dsPatInfo.Tables[0].Rows[0]["PAT_NAME"].ToString(),//患者姓名
                                            dsPatInfo.Tables[0].Rows[0]["PAT_SEXNAME"].ToString(),//患者性别
                                            dsPatInfo.Tables[0].Rows[0]["PAT_AGE"].ToString(),//患者年龄
                                            patId,//门诊唯一标示
                                            patCode,//住院唯一标示
                                            patInHosCode,//住院号
                                            patInHosId,//门诊号
                                            "DEE",  //事件类型 门诊是M 药剂是Y
                                            ""//json字符串
                                            );
                                }
                                else
                                {
                                    processPageBLL.SendMessageToZK(dealDetail.REPORT_USER_SYS_ID, //原上报人UserSysId
                                            model.PROCESSE_NAME,//当前处理人的姓名
                                            editUserSysId,//当前处理人的SysId
                                            "", //手机号码目前是空
                                            dsPatInfo.Tables[0].Rows[0]["PAT_NAME"].ToString(),//患者姓名
                                            dsPatInfo.Tables[0].Rows[0]["PAT_SEXNAME"].ToString(),//患者性别
                                            dsPatInfo.Tables[0].Rows[0]["PAT_AGE"].ToString(),//患者年龄
                                            patId,//门诊唯一标示
                                            patCode,//住院唯一标示
                                            patInHosCode,//住院号
                                            patInHosId,//门诊号
                                            "MEE",  //事件类型 门诊是M 药剂是Y
                                            ""//json字符串
                                            );
                                }  
                            }   
                        }
                    }
                }

                if (result)
                {
                    // Same commit pattern as SendMessageToZyares, applied once after all cards are
                    // processed.
                    if (myTransfer.ExecuteAll())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                }

            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                result = false;
            }

            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 上报科室时间统计
        /// </summary>
        public void SelectDate()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string eventType = ajaxGet.GetTextValue("eventType");
            string deptName = ajaxGet.GetTextValue("DeptName");
            StringBuilder _where = new StringBuilder();
            switch (eventType)
            {
                case "医疗医技":
                    _where.Append(" AND PAGE_TYPE = 1 ");
                    if (deptName != "")
                    {
                        _where.Append(" AND REPORT_DEPT_NAME = '" + SqlText(deptName) + "'");
                    }
                    break;
                case "护理不良":
                    _where.Append(" AND PAGE_TYPE =2 ");
                    if (deptName != "")
                    {
                        _where.Append(" AND REPORT_DEPT_NAME = '" + SqlText(deptName) + "'");
                    }
                    break;
                case "行政后勤":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    if (deptName != "")
                    {
                        _where.Append(" AND REPORT_DEPT_NAME = '" + SqlText(deptName) + "'");
                    }
                    break;
                case "治安事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =4 ");
                    if (deptName != "")
                    {
                        _where.Append(" AND  REPORT_DEPT_NAME= '" + SqlText(deptName) + "'");
                    }
                    break;
                case "医疗器械":
                    if (deptName != "")
                    {
                        _where.Append(" AND  REPORT_DAPT_NAME= '" + SqlText(deptName) + "'");
                    }
                    break;
                case "药物不良":
                    if (deptName != "")
                    {
                        _where.Append(" AND  DEPT_NAME= '" + SqlText(deptName) + "'");
                    }
                    break;
                case "输血不良":
                    if (deptName != "")
                    {
                        _where.Append(" AND  CLINICAL_REPORT_DEPT_NAME = '" + SqlText(deptName) + "'");
                    }
                    break;
            }
            // Transfusion reports filter on CREAT_DATE, with the end date moved one day forward.
            if (eventType == "输血不良")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND a.CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND a.CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else if (eventType == "医院感染")
            {
                // Infection reports compare REPORT_DATA directly with the page's date strings.
                // There is no to_date conversion and no extra day on the end date.
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND a.REPORT_DATA>=('" + SqlText(text_begin_date) + "') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND a.REPORT_DATA<('" + SqlText(text_end_date) + "') ");
                }
            }
            else if (eventType == "职业暴露")
            {
                // Occupational-exposure reports use REPORT_TIME; every other type uses
                // REPORT_DATE. Both extend the end date by a day.
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND a.REPORT_TIME>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND a.REPORT_TIME<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND a.REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            DataSet ds = null;
            // The BLL picks the table from eventType. The first table fills the export slots and
            // the "list" answer.
            ds = processPageBLL.SelectData(_where.ToString(), eventType);
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        #region GetCardNameByCardNo

        /// <summary>
        /// 查询选中的卡片分类名称
        /// </summary>
        /// <param name="cancel_data_id_array"></param>
        /// <returns></returns>
        public string GetCardNameByCardNo(string cancel_data_id_array)
        {
            string card_name = string.Empty;
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string typeName = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");//医疗及护理不良事件类型
            string cardType = bll.GetCardNoToGetEnglishName(cancel_data_id_array);
            switch (cardType)
            {
                case "ME":
                    if (typeName == "1")
                    {
                        card_name = "医疗";
                    }
                    else
                    {
                        card_name = "医疗医技";
                    }
                    break;
                case "MT":
                    card_name = "医技";
                    break;
                case "NE":
                    card_name = "护理不良";
                    break;
                case "AL":
                    card_name = "行政后勤";
                    break;
                case "PS":
                    card_name = "治安事件";
                    break;
                case "OE":
                    card_name = "其他事件";
                    break;
                case "HI":
                    card_name = "医院感染病例";
                    break;
                case "DE":
                    card_name = "药物不良反应/事件";
                    break;
                case "SM":
                    card_name = "可疑医疗器械不良事件";
                    break;
                case "TF":
                    card_name = "输血不良事件";
                    break;
                case "CEE":
                    card_name = "用药临界差错事件";
                    break;
                case "MDE":
                    card_name = "用药错误事件";
                    break;
                case "OIE":
                    card_name = "感染性职业暴露";
                    break;
                case "CM":
                    card_name = "化妆品不良事件";
                    break;
                case "FEN":
                    card_name = "跌倒坠床";
                    break;
                case "CS":
                    card_name = "非计划性拔管";
                    break;
                case "CPE":
                    card_name = "投诉不良事件";
                    break;
                case "OPB":
                    card_name = "门诊不良事件";
                    break;
            }
            return card_name;
        }

        #endregion


        #region GetInitialExamineModel

        /// <summary>
        /// 处置科室初审
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetInitialExamineModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string flowVersion = configPageBLL.ConfigXmlSelectNode("BasisConfig", "FlowVersion");//判断版本
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("fristExaminResult");

            if (ajaxGet.GetTextValue("fristExaminResult") == "相关部门处理")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState4);
                // With FlowVersion "1", the head department arrives as one "name;id" field;
                // otherwise it comes as two hidden fields. A value without ';' throws
                // IndexOutOfRangeException at [1].
                if (flowVersion == "1")
                {
                    string[] HeadDpt;
                    HeadDpt = ajaxGet.GetTextValue("div_tHeadDeptmentLs").Split(';');
                    model.HEAD_PROCESSE_DEPTMENT = HeadDpt[0];
                    model.HEAD_PROCESSE_DEPTMENT_ID = HeadDpt[1];
                }
                else
                {
                    model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("txtHeadDeptment");
                    model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidHeadDeptment");
                }

                model.IS_COLLABORATION = ajaxGet.GetTextValue("IsCollaboration");
                // IsCollaboration "0" reads a collaborating department as "name;id". Any other
                // value clears both fields.
                if (model.IS_COLLABORATION == "0")
                {
                    string[] deptCollaborationm;
                    deptCollaborationm = ajaxGet.GetTextValue("div_DeptCollaboration").Split(';');

                    model.TXT_DEPTCOLLABORATION_DEPT = deptCollaborationm[0];
                    model.TXT_DEPTCOLLABORATION_DEPTID = deptCollaborationm[1];
                }
                else
                {
                    model.TXT_DEPTCOLLABORATION_DEPT = "";
                    model.TXT_DEPTCOLLABORATION_DEPTID = "";
                }
                
                // The deadline is optional. Convert.ToDateTime throws on text it cannot parse.
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
            }
            else if (ajaxGet.GetTextValue("fristExaminResult") == "补充拟制")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState1);
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
                model.UNPASS_REASON = ajaxGet.GetTextValue("UnPassReason");
            }
            else if (ajaxGet.GetTextValue("fristExaminResult") == "通过并完成")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState3);
                string[] str;
                // div_DutyDeptment holds "name;id" in the same layout as the head department.
                str = ajaxGet.GetTextValue("div_DutyDeptment").Split(';');
                model.DUTY_DEPTMENT = str[0];
                model.DUTY_DEPTMENT_ID = str[1];
            }
            else if (ajaxGet.GetTextValue("fristExaminResult") == "非不良事件关闭")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState30);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtFirstExaminOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState2);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        #endregion

        #region GetAddPrepareModel

        /// <summary>
        /// 补充拟制
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetAddPrepareModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();

            if (ajaxGet.GetTextValue("LC") == "2")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState22);
            }
            else
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState2);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtAddPrepareOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState1);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        #endregion

        #region GetProcessingModel

        /// <summary>
        /// 整改阶段
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetProcessingModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();

            model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState5);
            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtProcessingOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState4);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        #endregion

        /// <summary>
        /// Builds the step where the second department reviews for the clinical department. 临床科室处理
        /// and 退回修改 go to CardState23 with TYPE "1", and the latter keeps the reason. 提交质控办 →
        /// CardState5; 通过并完成 → CardState3 with a duty department; 相关部门处理 or 责任部门处理 → CardState42
        /// with a head department.
        /// </summary>
        public DATA_PROCESSING_LOG GetwoDeptToCliniclDeptModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("CommunicateResults");

            if (model.FIRST_TRIAL_RESULT == "临床科室处理")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState23);
                model.TYPE = "1";
                string requireDate = ajaxGet.GetTextValue("txtRequireDate");
                if (!string.IsNullOrEmpty(requireDate))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
            }
            else if (model.FIRST_TRIAL_RESULT == "退回修改")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState23);
                model.TYPE = "1";
                string requireDate = ajaxGet.GetTextValue("txtRequireDate");
                if (!string.IsNullOrEmpty(requireDate))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
                model.UNPASS_REASON = ajaxGet.GetTextValue("UnPassReason");
            }
            else if (model.FIRST_TRIAL_RESULT == "提交质控办")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState5);
            }
            else if (model.FIRST_TRIAL_RESULT == "通过并完成")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState3);
                string[] HeadDpt;
                HeadDpt = ajaxGet.GetTextValue("div_DutyDeptment").Split(';');
                model.DUTY_DEPTMENT = HeadDpt[0];
                model.DUTY_DEPTMENT_ID = HeadDpt[1];
            }
            else if (model.FIRST_TRIAL_RESULT == "相关部门处理" || model.FIRST_TRIAL_RESULT == "责任部门处理")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState42);
                string requireDate = ajaxGet.GetTextValue("txtRequireDate");
                if (!string.IsNullOrEmpty(requireDate))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
                model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("txtHeadDeptment");
                model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidHeadDeptment");
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("CommunicateExaminOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            // The current state is CardState42 for the two department-handling results and
            // CardState41 for every other result.
            if (model.FIRST_TRIAL_RESULT == "相关部门处理" || model.FIRST_TRIAL_RESULT == "责任部门处理")
            {
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState42);
            }
            else
            {
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState41);
            }
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        #region GetRecheckModel

        /// <summary>
        /// 整改复查
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetRecheckModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();

            model.RETRIAL_RESULT = ajaxGet.GetTextValue("Recheck");

            if (model.RETRIAL_RESULT == "完成")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState6);
                model.IMPROVED_POINT = ajaxGet.GetTextValue("ChangeResult");
                string[] str;
                str = ajaxGet.GetTextValue("div_DutyDeptment").Split(';');
                model.DUTY_DEPTMENT = str[0];
                model.DUTY_DEPTMENT_ID = str[1];
            }
            else if (model.RETRIAL_RESULT == "继续整改")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState4);
                model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("txtHeadDeptment");
                model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidHeadDeptment");
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
            }
            else if (model.RETRIAL_RESULT == "非不良事件关闭")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState30);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtRecheckOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState5);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");

            return model;
        }

        #endregion
        /// <summary>
        /// 其他科室处理补充拟制流程
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetOtherPageProcessAgain(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtAddPrepareOption");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("nextStepState")))
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ajaxGet.GetTextValue("nextStepState"));
            }

            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState21);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        /// <summary>
        /// Builds a review record on another event type's page. The current state is CardState42
        /// for 相关部门处理 and CardState22 otherwise. Collaborating departments are read as in
        /// GetInitialExamineModel.
        /// </summary>
        public DATA_PROCESSING_LOG GetOtherPageProcess(ZYXmlAjaxGet ajaxGet)
        {

            
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string isOpenHLB = configPageBLL.ConfigXmlSelectNode("BasisConfig", "HLBBCNZ");
            string TfDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TfDeptId");
            string TfDeptIds = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TfDeptIds");
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("reviewResult");

            if (model.FIRST_TRIAL_RESULT == "补充拟制" || model.FIRST_TRIAL_RESULT == "退回修改")
            {

                // HLBBCNZ "1" sends a returned card to CardState44; any other setting sends it to
                // CardState21.
                if (isOpenHLB == "1")
                {
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState44);
                }
                else
                {
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState21);
                }
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
                model.UNPASS_REASON = ajaxGet.GetTextValue("UnPassReason");
            }
            else if (model.FIRST_TRIAL_RESULT == "相关部门处理")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState42);
                string requireDate = ajaxGet.GetTextValue("txtRequireDate");
                if (!string.IsNullOrEmpty(requireDate))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(requireDate);
                }
                model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("txtHeadDeptment");
                model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidHeadDeptment");
            }
            else if (model.FIRST_TRIAL_RESULT == "通过并提交")
            {
                string deptname=ajaxGet.GetTextValue("hidDeptName");
                string cardNumber = ajaxGet.GetTextValue("CardNo");
                // For TF cards the next state is CardState59 when TfDeptId starts with the
                // submitting department's name (ordinal compare) and TfDeptIds is longer than one
                // character. Otherwise, and for every other prefix, it is CardState5. Trace: a
                // matching name with TfDeptIds "a,b" gives CardState59.
                if (cardNumber.Substring(0, 2) == "TF")
                {
                    
                    if (TfDeptId.StartsWith(deptname, StringComparison.Ordinal) && TfDeptIds.Length > 1)
                    {
                        model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState59);
                    }
                    else
                    {
                        model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState5);
                    }
                }
                else
                {
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState5);
                }
                
            }
            else if (model.FIRST_TRIAL_RESULT == "提交到职能科室 ")
            {
                // The matched result text ends with a space ("提交到职能科室 "), so the page must send it
                // exactly like that.
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState22);
            }
            else if (model.FIRST_TRIAL_RESULT == "通过并完成")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState3);
                string[] str;
                str = ajaxGet.GetTextValue("div_DutyDeptment").Split(';');
                model.DUTY_DEPTMENT = str[0];
                model.DUTY_DEPTMENT_ID = str[1];
            }
            else if (model.FIRST_TRIAL_RESULT == "非不良事件关闭" || model.FIRST_TRIAL_RESULT == "非感染病例" || model.FIRST_TRIAL_RESULT == "非输血反应病例" || model.FIRST_TRIAL_RESULT == "非药物不良反应病例" || model.FIRST_TRIAL_RESULT == "非器械不良病例")
            {
                // Five "not an event / not a case" results all close the card with CardState30.
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState30);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtFirstExaminOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            if (model.FIRST_TRIAL_RESULT == "相关部门处理")
            {
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState42);
            }
            else
            {
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState22);
            }
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            model.IS_COLLABORATION = ajaxGet.GetTextValue("IsCollaboration");
            if (model.IS_COLLABORATION == "0")
            {
                string[] deptCollaborationm;
                deptCollaborationm = ajaxGet.GetTextValue("div_DeptCollaboration").Split(';');

                model.TXT_DEPTCOLLABORATION_DEPT = deptCollaborationm[0];
                model.TXT_DEPTCOLLABORATION_DEPTID = deptCollaborationm[1];
            }
            else
            {
                model.TXT_DEPTCOLLABORATION_DEPT = "";
                model.TXT_DEPTCOLLABORATION_DEPTID = "";
            }

            return model;
        }

        /// <summary>
        /// 质控办给临床科室下审核结果
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetClinicalDirectorProcess(ZYXmlAjaxGet ajaxGet)
        {
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string flowVersion = configPageBLL.ConfigXmlSelectNode("BasisConfig", "FlowVersion");//判断版本
            string gpExamine = configPageBLL.ConfigXmlSelectNode("BasisConfig", "GpExamine");//奖惩办是否审核           
 
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("reviewResult");
            if (model.FIRST_TRIAL_RESULT == "补充拟制" || model.FIRST_TRIAL_RESULT == "退回修改")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState44);
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
            }
            else if (model.FIRST_TRIAL_RESULT == "提交到职能科室 ")
            {
                if (flowVersion == "1")
                {
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState2);
                }
                else
                {
                    if (gpExamine == "1")
                    {
                        model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState45);
                    }
                    else
                    {
                        model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState22);
                    }
                }

            }
            else if (model.FIRST_TRIAL_RESULT == "非不良事件关闭" || model.FIRST_TRIAL_RESULT == "非感染病例" || model.FIRST_TRIAL_RESULT == "非输血反应病例" || model.FIRST_TRIAL_RESULT == "非药物不良反应病例" || model.FIRST_TRIAL_RESULT == "非器械不良病例")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState30);
            }
            else if (model.FIRST_TRIAL_RESULT == "提交到不良事件小组")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState45);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtFirstExaminOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState43);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }

        /// <summary>
        /// 临床科室讨论结果
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetClinicalDiscussionResultModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string gpExamine = configPageBLL.ConfigXmlSelectNode("BasisConfig", "GpExamine");//奖惩办是否审核
            model.TYPE = "1";
  
                if (gpExamine == "1")
                {
                    //返回到不良事件小组的审核阶段
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState45);
                }
                else
                {
                    //否则直接回到待完成阶段
                    model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState41);
                }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtProcessingOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            ProcessPageBLL processPageBll=new ProcessPageBLL(hisDataObj);
            // The current state comes from the first row GetProcessCardType returns. A card with
            // no such row throws at Rows[0].
            DataSet cardTypeDataSet = processPageBll.GetProcessCardType(model.CARD_NO);
            string cardType = cardTypeDataSet.Tables[0].Rows[0]["CARD_TYPE"].ToString();
            string deptId = cardTypeDataSet.Tables[0].Rows[0]["PROCESSE_DEPTMENT_ID"].ToString();
            string deptName = cardTypeDataSet.Tables[0].Rows[0]["PROCESSE_DEPTMENT"].ToString();

            // State "42" is recorded as CardState41 with result 责任科室处理, and that row's department
            // becomes the head department. Any other state is recorded as CardState23.
            if (cardType == "42")//如果阶段是相关部门处理的
            {
                
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState41);
                model.FIRST_TRIAL_RESULT = "责任科室处理";
                //获取当前科室和卡片号
                model.HEAD_PROCESSE_DEPTMENT_ID = deptId;
                model.HEAD_PROCESSE_DEPTMENT = deptName;
            }
            else
            {
                model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState23);
            }
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            return model;
        }




        /// <summary>
        /// 不良事件小组处理补充拟制流程
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetAdverseEventsTeamModel(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();

            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("reviewResult");
            if (model.FIRST_TRIAL_RESULT == "补充拟制" || model.FIRST_TRIAL_RESULT == "退回修改")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState44);
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("txtRequireDate")))
                {
                    model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("txtRequireDate"));
                }
            }
            else if (model.FIRST_TRIAL_RESULT == "提交到职能科室 ")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState22);
            }
            else if (model.FIRST_TRIAL_RESULT == "非不良事件关闭" || model.FIRST_TRIAL_RESULT == "非感染病例" || model.FIRST_TRIAL_RESULT == "非输血反应病例" || model.FIRST_TRIAL_RESULT == "非药物不良反应病例" || model.FIRST_TRIAL_RESULT == "非器械不良病例")
            {
                model.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.CardState30);
            }

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("txtFirstExaminOption");
            model.CARD_NAME = ajaxGet.GetTextValue("CardName");
            model.CARD_NO = ajaxGet.GetTextValue("CardNo");
            model.CARD_TYPE = Convert.ToDecimal(ReportCardState.CardState45);
            model.PROCESSE_DATE = DateTime.Now;
            model.PROCESSE_DEPTMENT = ajaxGet.GetTextValue("hidDeptName");
            model.PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("hidDeptId");
            model.PROCESSE_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            model.PROCESSE_USER_ID = ajaxGet.GetTextValue("UserSysId");
            
            
            return model;
        }


        #endregion

        /// <summary>
        /// 删除无效的疑是染病例
        /// </summary>
        public void DeleteInvalidFectiousDataById()
        {
            string medicalIds = string.Empty;
            string advenseIds = string.Empty;
            string advenseIdBs = string.Empty;
            string badEventIds = string.Empty;
            string sMIds = string.Empty;
            string useOfIds = string.Empty;
            bool result = true;
            Transfer myTransfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cancel_data_id = ajaxGet.GetTextValue("cancel_data_id");
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            
            string[] cardNo = cancel_data_id.Split(','); 
            for (int i = 0; i < cardNo.Length; i++)
            {
                string cardType = processPageBLL.GetCardNoToGetEnglishName(cardNo[i]);
                switch (cardType)
                {
                    case "ME":
                    case "MT":
                    case "NE":
                    case "CEE":
                    case "MDE":
                        // Trace: ME1 and NE2 give medicalIds "'ME1','NE2',". The trailing comma is
                        // passed to the BLL as built.
                        medicalIds += "'" + cardNo[i] + "',";
                        break;
                    case "AL":
                    case "PS":
                    case "OE":
                        advenseIds += "'" + cardNo[i] + "',";
                        break;
                    case "HI":
                        advenseIdBs += "'" + cardNo[i] + "',";
                        break;
                    case "DE":
                        badEventIds += "'" + cardNo[i] + "',";
                        break;
                    case "SM":
                        sMIds += "'" + cardNo[i] + "',";
                        break;
                    case "TF":
                        useOfIds += "'" + cardNo[i] + "',";
                        break;
                }
            }

            try
            {
                // The BLL receives all six lists in one call, including the empty ones; its
                // boolean then drives the commit-or-rollback step.
                result = processPageBLL.DeleteInvalidFectiousDataById(medicalIds, advenseIds, advenseIdBs, badEventIds, sMIds, useOfIds);
                if (result)
                {
                    if (myTransfer.ExecuteAll())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    myTransfer.RollbackTran();
                    result = false;
                }
            }
            catch (Exception ex)
            {
                myTransfer.RollbackTran();
                result = false;
            }
            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        #region 修改责任科室

        /// <summary>
        /// 修改责任科室
        /// </summary>
        public void UpdateDutyDeptMentByCardNo()
        {
            bool result = true;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cancel_data_id = ajaxGet.GetTextValue("actionCustomerCardNo");
            string dept_name = ajaxGet.GetTextValue("dept_name_array");
            string dept_id = ajaxGet.GetTextValue("dept_id_array");

            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            try
            {
                result = processPageBLL.UpdateDutyDeptMentByCardNo(cancel_data_id, dept_name, dept_id);
            }
            catch (Exception ex)
            {
                result = false;
            }

            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        #endregion

        #region WarningList

        /// <summary>
        /// 查询报警列表
        /// </summary>
        public void WarningList()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string EventType = ajaxGet.GetTextValue("EventType");
            string EventHappendNum = ajaxGet.GetTextValue("EventHappendNum");
            StringBuilder where = new StringBuilder();

            switch (EventType)
            {

                case "医疗医技不良":
                    where.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良事件":
                    where.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "行政后勤不良事件":
                    where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "药品不良反应事件":

                    break;
                case "输血不良反应事件":

                    break;
            }
            if (EventType == "输血不良反应事件")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    where.Append(" AND a.CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    where.Append(" AND a.CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    where.Append(" AND a.REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    where.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            DataSet ds = null;
            // The first table fills the export slots and is sent as JSON under "list".
            ds = processPageBLL.WarningList(where.ToString(), EventType, EventHappendNum);
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 报警次数列表查询
        /// </summary>
        public void SelectWarningList()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            StringBuilder where = new StringBuilder();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string PAGE_TYPE = ajaxGet.GetTextValue("PAGE_TYPE");
            string TYPE_NAME = ajaxGet.GetTextValue("TYPE_NAME");
            string EVENT_GRATE = ajaxGet.GetTextValue("EVENT_GRATE");

            switch (PAGE_TYPE)
            {

                case "医疗医技不良":
                    where.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良事件":
                    where.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "行政后勤不良事件":
                    where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "药品不良反应事件":

                    break;
                case "输血不良反应事件":

                    break;
            }
            if (PAGE_TYPE == "输血不良反应事件")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    where.Append(" AND a.CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    where.Append(" AND a.CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    where.Append(" AND a.REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    where.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            where.Append("  AND  ='" + SqlText(TYPE_NAME) + "'");
            DataSet ds = null;

            ds = processPageBLL.SelectWarningList(where.ToString(), EVENT_GRATE, TYPE_NAME, PAGE_TYPE);
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        #endregion

        #region 合格

        /// <summary>
        /// 查询合格上报
        /// </summary>
        public void IsQualifiedList()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            StringBuilder _where = new StringBuilder();
            string _eventType = ajaxGet.GetTextValue("EventType");
            string _alter = ajaxGet.GetTextValue("isAlter");//用于修改后按条件查询  0:自己 1：本科室及下级科室  2：科室负责人
            string _userSysId = hisDataObj.UserSysId;
            string _deptId = SqlText(hisDataObj.DeptId);
            string _permissionId = LoginPermissionId;
            string _userCode = LoginUser.UserCode;
            switch (_eventType)
            {
                case "医疗医技不良":
                    _where.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良事件":
                    _where.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "用药错误不良事件":
                    _where.Append("AND PAGE_TYPE = 8");
                    break;
                case "用药临界差错事件":
                    _where.Append("AND PAGE_TYPE = 9");
                    break;
                case "行政后勤不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "治安不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =4 ");
                    break;
                case "药品不良反应事件":

                    break;
                case "输血不良反应事件":

                    break;
                case "医疗器械不良事件":

                    break;
            }
            switch (_permissionId)
            {
                case "0":
                    _where.Append(" AND REPORT_USER_SYS_ID = '" + SqlText(_userSysId) + "'");
                    break;
                case "7":
                    //对应的另一个科室
                    ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
                    string _mappingDept = bll.GetDeptMaoppingHarm(_userCode);
                    if (!String.IsNullOrEmpty(_mappingDept))
                    {
                        _deptId = _mappingDept;
                    }
                    // The mapped department string is placed inside IN ('…') as returned, so
                    // several ids must be joined by ','.
                    _where.Append(" AND REPORT_DEPT_ID IN ('" + _deptId + "')");
                    break;
                default: break;
            }
            // Transfusion reports use CREAT_DATE; all other types use REPORT_DATE. In both cases
            // the end date gets the extra day.
            if (_eventType == "输血不良反应事件")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }

            DataSet ds = null;
            ds = processPageBLL.IsQualifiedList(_where.ToString(), _eventType, _alter);
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        #endregion

        #region 未上报科室

        /// <summary>
        /// 未上报科室
        /// </summary>
        public void NoReportDept()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            StringBuilder _where = new StringBuilder();
            string EventType = ajaxGet.GetTextValue("EventType");
            switch (EventType)
            {
                case "医疗医技不良":
                    _where.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良事件":
                    _where.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "用药错误不良事件":
                    _where.Append("AND PAGE_TYPE = 8");
                    break;
                case "用药临界差错事件":
                    _where.Append("AND PAGE_TYPE = 9");
                    break;
                case "行政后勤不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "治安不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =4 ");
                    break;
                case "药品不良反应事件":

                    break;
                case "输血不良反应事件":

                    break;
                case "医疗器械不良事件":

                    break;
            }
            if (EventType == "输血不良反应事件")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')) ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')) ");
                }
            }
            DataSet ds = null;
            // The BLL picks its query from EventType. The first table fills the export slots and
            // the "list" answer.
            ds = processPageBLL.NoReportDepts(_where.ToString(), EventType);
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        #endregion

        #region 未明确事件

        /// <summary>
        /// 查询最后一条处置记录的数据
        /// </summary>
        public void FindLastData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataTable dt = processPageBLL.FindLastData(cardNo);
            ajaxSend.AddCollectParam("LastData", dt);
            ajaxSend.Send(response);
        }
        #endregion

        #region 修改最后一条处置结果

        /// <summary>
        /// 修改最后一步不当前处置结果
        /// </summary>
        public void UpdateProcessData()
        {
            bool result = true;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            DATA_PROCESSING_LOG model = null;
            string CardState = ajaxGet.GetTextValue("CardState");
            string LC = ajaxGet.GetTextValue("LC");//有些修改科室不允许修改
            switch (CardState)
            {
                case "2":
                    model = GetModigyInitialExamine(ajaxGet);
                    break;
                case "5":
                    model = GetModigyRecheck(ajaxGet);
                    break;
                default:
                    model = GetModigyCliniclDept(ajaxGet);
                    break;
            }


            try
            {

                result = processPageBLL.UpdateLastProcessData(model, LC);
            }
            catch (Exception ex)
            {
                result = false;
            }

            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        #region Modigy

        /// <summary>
        /// 修改处置科室初审
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetModigyInitialExamine(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("fristExaminResult");

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("FirstExaminOption");
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("RequireDate")))
            {
                model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("RequireDate"));
            }
            else
            {
                model.REQUIRE_DATE = null;
            }

            switch (ajaxGet.GetTextValue("fristExaminResult"))
            {
                case "相关部门处理":
                    model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("HeadDeptment");
                    model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("HeadDeptmentID");
                    break;
                case "补充拟制":
                    break;
                case "通过并完成":
                    // The value is "name;id" as in GetInitialExamineModel; a value without ';'
                    // throws.
                    string[] str = ajaxGet.GetTextValue("div_DutyDeptment").Split(';');
                    model.DUTY_DEPTMENT = str[0];
                    model.DUTY_DEPTMENT_ID = str[1];
                    break;
                case "非不良事件关闭":
                    break;
            }

            return model;
        }

        /// <summary>
        /// 修改第四步
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetModigyRecheck(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            model.RETRIAL_RESULT = ajaxGet.GetTextValue("Recheck");

            model.PROCESSE_OPINION = ajaxGet.GetTextValue("processoption");
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("FSRequireDate")))
            {
                model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("FSRequireDate"));
            }
            else
            {
                model.REQUIRE_DATE = null;
            }
            switch (ajaxGet.GetTextValue("Recheck"))
            {
                case "完成":
                    string[] str = ajaxGet.GetTextValue("div_DutyDeptment1").Split(';');
                    model.DUTY_DEPTMENT = str[0];
                    model.DUTY_DEPTMENT_ID = str[1];
                    break;
                case "继续整改":
                    model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("HeadDeptment2");
                    model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("HeadDeptmentID2");
                    break;
                case "非不良事件关闭":
                    break;
            }

            return model;
        }

        /// <summary>
        /// 修改最后一条临床科室处置
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetModigyCliniclDept(ZYXmlAjaxGet ajaxGet)
        {
            DATA_PROCESSING_LOG model = new DATA_PROCESSING_LOG();
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            model.FIRST_TRIAL_RESULT = ajaxGet.GetTextValue("CommunicateResults");
            model.PROCESSE_OPINION = ajaxGet.GetTextValue("FirstExaminOption1");
            switch (ajaxGet.GetTextValue("CommunicateResults"))
            {
                case "补充拟制":
                    if (ajaxGet.GetTextValue("LC") == "2")
                    {
                        model.CARD_TYPE = 22;
                        if (ajaxGet.GetTextValue("LTRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("LTRequireDate"));
                        }
                    }
                    else
                    {
                        if (ajaxGet.GetTextValue("TwoDeptRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TwoDeptRequireDate"));
                        }
                    }
                    break;
                case "退回修改":
                    if (ajaxGet.GetTextValue("LC") == "2")
                    {
                        if (ajaxGet.GetTextValue("LTRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("LTRequireDate"));
                        }
                    }
                    else
                    {
                        if (ajaxGet.GetTextValue("TwoDeptRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TwoDeptRequireDate"));
                        }
                    }
                    break;
                case "相关部门处理":
                case "责任部门处理":
                    if (ajaxGet.GetTextValue("LC") == "2")
                    {
                        if (ajaxGet.GetTextValue("LTRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("LTRequireDate"));
                        }
                    }
                    else
                    {
                        if (ajaxGet.GetTextValue("TwoDeptRequireDate") != "")
                        {
                            model.REQUIRE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TwoDeptRequireDate"));
                        }
                    }
                    model.HEAD_PROCESSE_DEPTMENT = ajaxGet.GetTextValue("txtHeadDeptment1");
                    model.HEAD_PROCESSE_DEPTMENT_ID = ajaxGet.GetTextValue("HeadDeptmentID1");
                    break;
                case "提交质控办":
                case "通过并提交":
                    break;
                case "通过并完成":
                    // LTdiv_DutyDept holds "name;id"; a value without ';' throws at [1].
                    string[] str = ajaxGet.GetTextValue("LTdiv_DutyDept").Split(';');
                    model.DUTY_DEPTMENT = str[0];
                    model.DUTY_DEPTMENT_ID = str[1];
                    break;
                case "非不良事件关闭":
                    break;
            }

            return model;
        }
        #endregion

        #region 判断科室托管
        /// <summary>
        /// Tells whether the configuration hands a card type to a department. For the seven known
        /// codes, the type's Radio setting must be "0" and its DeptId setting must hold
        /// "permission;ids" with comma-separated ids. An unknown code returns false.
        /// </summary>
        public bool IsDept(string hidLoginUserDeptId, string CardType)
        {
            ConfigPageBLL configPageBLL = new ConfigPageBLL(hisDataObj);
            string getMeRadio = "";
            string getMeDeptId = "";
            switch (CardType)
            {
                case "ME":

                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeRadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
                    break;
                case "MT":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TeDeptId");
                    break;
                case "NE":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
                    break;
                case "MDE":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MDERadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
                    break;
                case "CEE":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CEERadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
                    break;
                case "AL":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "ALRadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "AlDeptId");
                    break;
                case "PS":
                    getMeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "PSRadio");
                    getMeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "PsDeptId");
                    break;
            }
            bool isRead = false;
            if (getMeRadio == "0" && getMeDeptId != null)
            {
                string[] pa_id = getMeDeptId.Split(';');//取到权限编号和科室id

                string[] dept;

                // Without a ';' part there is no id list, so the answer is false.
                if (pa_id.Length > 1)
                {
                    dept = pa_id[1].Split(',');
                }
                else
                {
                    return false;
                }

                // An exact string match is needed. Trace: "x;D1,D2" with D2 returns true, and with
                // "D1 " (trailing space) returns false.
                for (int i = 0; i < dept.Length; i++)
                {
                    if (hidLoginUserDeptId == dept[i])
                    {
                        isRead = true;
                        break;
                    }
                }

                return isRead;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region EventIndeterminary

        /// <summary>
        /// 事件未明确
        /// </summary>
        public void EventIndeterminary()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            StringBuilder _where = new StringBuilder();
            string EventType = ajaxGet.GetTextValue("EventType");//上报事件类型
            string _EventClass = ajaxGet.GetTextValue("EventClass");//是否已经明确事件
            string _alter = ajaxGet.GetTextValue("isAlter");
            string _userSysId = hisDataObj.UserSysId;
            string _deptId = hisDataObj.DeptId;
            string _permissionId = LoginPermissionId;
            string _userCode = LoginUser.UserCode;
            switch (EventType)
            {
                case "医疗医技不良":
                    _where.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良事件":
                    _where.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "用药错误不良事件"://USE_ERROR_EVENT
                    _where.Append("AND PAGE_TYPE = 8");
                    break;
                case "用药临界差错事件":
                    _where.Append("AND PAGE_TYPE = 9");
                    break;
                case "行政后勤不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "治安不良事件":
                    _where.Append(" AND ADVERSE_EVENT_TYPE =4 ");
                    break;
                case "药品不良反应事件":

                    break;
                case "输血不良反应事件":

                    break;
                case "医疗器械不良事件":

                    break;
            }
            switch (_permissionId)
            {
                case "0":
                    _where.Append(" AND REPORT_USER_SYS_ID = '" + SqlText(_userSysId) + "'");
                    break;
                case "7":
                    //对应的另一个科室
                    ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
                    string _mappingDept = bll.GetDeptMaoppingHarm(_userCode);
                    if (!String.IsNullOrEmpty(_mappingDept))
                    {
                        _deptId = _mappingDept;
                    }
                    _where.Append(" AND REPORT_DEPT_ID IN ('" + _deptId + "')");
                    break;
                default: break;
            }
            if (EventType == "输血不良反应事件")
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND CREAT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND CREAT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(text_begin_date))
                {
                    _where.Append(" AND REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                }
                if (!string.IsNullOrEmpty(text_end_date))
                {
                    _where.Append(" AND REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            DataSet ds = null;
            // The first table fills the export slots and is sent as JSON under "list".
            ds = processPageBLL.EventIndeterminary(_where.ToString(), EventType, _EventClass, _alter); ;
            DataTable dt = ds.Tables[0];
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }
        #endregion
    }
}
