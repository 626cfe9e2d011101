/*
 * Serves the AJAX calls of a medical-device adverse-event report page. The constructor reads the
 * "para" request value and runs one handler. Each handler reads fields through ZYXmlAjaxGet, calls
 * SusMedInsBadEvtNewBLL, and writes its reply through ZYXmlAjaxSend or AjaxSelectSender. The save
 * and modify handlers fill a SUS_MED_INS_BAD_EVT model with AddDataToModel, which also picks the
 * starting EXAMINE_VERIFY_RESULT from BasisConfig settings, the page name and the login
 * permission. The search handler builds a string of " AND ..." SQL conditions from request fields
 * and the login's permission, passes it to IntegratedQuery, and keeps the resulting table in
 * AbstractSubPage's static export fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ZYHISDAL;
using ZYUtilTools;
using TelbeTo;
using ZYMODEL = Model;
using ZYUtilTools.JsonTools;
using System.Data.SqlClient;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using ZYBLL.PublicClass;
using ZYBLL.MedicalNurseEvent;

namespace ZYBLL.SusMedInsBadEvtNew
{
    /// <summary>
    /// One instance is built per request. The constructor does all the work, so a handler runs only
    /// as a side effect of construction.
    /// </summary>
    public class BSusMedInsBadEvtNew:AbstractBound
    {
        /// <summary>
        /// The current request and response, stored so that every handler can build its
        /// ZYXmlAjaxGet and send its reply without being passed the page.
        /// </summary>
        private System.Web.HttpRequest request = null;
        private System.Web.HttpResponse response = null;
        public BSusMedInsBadEvtNew(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            // These two fields must be set before the switch below, because every handler reads
            // request and writes to response as soon as it starts.
            request = page.Request;
            response = page.Response;
            // An exception from any handler is caught here and logged under this class's name. If
            // a handler throws before it calls Send, the client gets no result value; ModifyData
            // does this when ExecuteAll fails.
            try
            {
                // A missing or unknown "para" value matches no case, so nothing runs and nothing
                // is written to the response.
                switch (page.Request.Params["para"])
                {
                    case "SaveData":
                        SaveData();
                        break;
                    case "SearchData":
                        // ExcelDataTable and ExcelColumns are static, so they are shared across
                        // the application domain. They are cleared before SearchData refills them,
                        // so a search that throws leaves them empty rather than holding the
                        // previous search's table.
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        SearchData();//查询数据
                        break;
                    case "GetCardDataByCardId"://根据cardid获取数据
                         GetCardDataByCardId();
                        break;
                    case "ModifyData":
                        ModifyData();//修改数据
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                    case "Save":
                        Save();
                        break;
                    case "GetCardDataByCardIdTL":
                         GetCardDataByCardIdTL();
                        break;
                    case "GetEquipmentName":
                        GetEquipmentName();
                        break;
                }
            }
            catch (Exception ee)
            {
                // The arguments are passed to the log exactly as they stand. The exception is not
                // rethrown, so the request ends normally.
                ZYHISDAL.ErrorLog.AddErrorLog("1", ee, this.GetType().Name);
            }

        }

        //不良事件上报模块注册证号自联想功能
        public void GetEquipmentName()
        {
            string result = "";
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            // inputstr is the registration-number text typed so far. It is passed unchanged to the
            // BLL lookup that backs the auto-complete list.
            string RegNum = ajaxGet.GetTextValue("inputstr");

            ZYUtilTools.ZYXmlAjaxSend senderDept = new ZYUtilTools.ZYXmlAjaxSend();

            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);

            DataSet ds = null;
            ds = bll.GetEquipmentName(RegNum);

            // The DataSet goes straight to AjaxSelectSender, which writes the reply itself. There
            // is no null or row check here, so whatever the lookup returns is what gets sent.
            AjaxSelectSender ajaxSender = new AjaxSelectSender(ds, 4, false);
            ajaxSender.Response(response);
        }
        public void GetCardDataByCardIdTL()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend senderDept = new ZYUtilTools.ZYXmlAjaxSend();
            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
            // This handler reads the card number from the "cardNo" key, while GetCardDataByCardId
            // reads "cardId". It also calls a different BLL lookup.
            string CARD_ID = ajaxGet.GetTextValue("cardNo");
             
            DataSet ds = null;
            // A blank card number, or the value "0", skips the query. ds then stays null and the
            // reply is result "0".
            if (!string.IsNullOrEmpty(CARD_ID.Trim()) && CARD_ID != "0")
            {
                ds = bll.GetCardDataByCardIdTL(CARD_ID);
            }
            // Only the first table is checked. If it has rows, the reply is result "1" plus those
            // rows as the "list" collection; otherwise it is result "0".
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                senderDept.AddTextParam("result", "1");
                senderDept.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                senderDept.AddTextParam("result", "0");
            }
            senderDept.Send(response);

        }

        public void Save()
        {
            string result = string.Empty;
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend senderDept = new ZYUtilTools.ZYXmlAjaxSend();

            // Save fills only the discussion-record fields from GetDiscussModel and CARD_ID from
            // the "CARD_NO" field. It does not call AddDataToModel, so the report fields and
            // EXAMINE_VERIFY_RESULT keep the model's defaults.
            ZYMODEL.SUS_MED_INS_BAD_EVT model = GetDiscussModel(ajaxGet);
            model.CARD_ID = ajaxGet.GetTextValue("CARD_NO");
            Transfer tran = new Transfer();
            // The BLL receives the same Transfer that is executed or rolled back below. This ties
            // AddData's outcome to that transfer rather than to a separate write.
            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(tran, hisDataObj);
            try
            {
                // The transfer is run only when AddData reports success. A false result rolls it
                // back and sends "notok".
                bool isSave = bll.AddData(model);
                if (isSave)
                {
                    if (tran.ExecuteAll())
                    {
                        // The reply carries the card id after a comma. For example, CARD_ID "K1"
                        // gives "ok,K1", which the page can split to recover the id.
                        result = "ok," + model.CARD_ID;
                    }
                    else
                    {
                        result = "notok";
                        // This throw is caught by the catch just below it. The transfer is rolled
                        // back there and "notok" is still sent, so Save always answers the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                tran.RollbackTran();
                result = "notok";
            }
            senderDept.AddTextParam("result", result);
            senderDept.Send(response);
        }
        //【医疗器械不良事件监测管理】撤销功能（所有用户操作）
        public void CancelData()   //暂存或提交时取消
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend senderDept = new ZYUtilTools.ZYXmlAjaxSend();

            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
            // The card id comes from the "strCardId" field.
            string cardId = ajaxGet.GetTextValue("strCardId");

            bool result = false;

            // A blank id never reaches the BLL, and the reply is "notok". Otherwise the reply
            // mirrors the bool that CancelData returns.
            if (!string.IsNullOrEmpty(cardId.Trim()))
            {
                result = bll.CancelData(cardId);
            }

            senderDept.AddTextParam("result", result ? "ok" : "notok");
            senderDept.Send(response);
        }

        private void ModifyData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend sender = new ZYUtilTools.ZYXmlAjaxSend();


            // trans is never passed to the BLL below. The modify, state-update and process-log
            // calls in this method are therefore not tied to it.
            ZYUtilTools.Transfer trans = new Transfer();
            String result = string.Empty;
            ZYMODEL.SUS_MED_INS_BAD_EVT modelDiscuss = new ZYMODEL.SUS_MED_INS_BAD_EVT();
            // AddDataToModel runs before the CardState checks. It sets the starting
            // EXAMINE_VERIFY_RESULT from configuration, which may then be replaced for CardState
            // "2".
            AddDataToModel(modelDiscuss, ajaxGet);
            string CardState = ajaxGet.GetTextValue("CardState");
            string LoginUserSysId = ajaxGet.GetTextValue("LoginUserSysId");

            bool isUpdate = false;
            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
            // Without a CARD_ID there is no update, so isUpdate stays false. The reply is then
            // "notok", even if the state steps below still run.
            if (!string.IsNullOrEmpty(modelDiscuss.CARD_ID))
            {
                isUpdate = bll.ModifyData(modelDiscuss, CardState);
            }

            #region
            /*厂家不良事件修改流程 查询*/
            bool cjState = false;
            bool cjAdd = false;
            // Only CardState "10" or "2" enters the state-update block. CardState "23" skips that
            // block but can still add process data below.
            if (!string.IsNullOrEmpty(CardState))
            {
                //如果是暂存,则直接跳到下一环节，
                if (CardState == "10" || CardState == "2")
                {
                    //【SM】【暂存模式】0:不启用；1：启用。为 1 时,点击暂存直接页面挑转到部门负责人
                    ConfigPageBLL config = new ConfigPageBLL(hisDataObj);
                    string SMRadio = config.ConfigXmlSelectNode("BasisConfig", "SMRadio");
                    string SubmitTo = ajaxGet.GetTextValue("SubmitTo");
                    //【SM】【管理者】1:药剂科，2:医务科
                    string SMDirector = config.ConfigXmlSelectNode("BasisConfig", "SMDirector");

                    // When SMRadio is "0" and CardState is "2", the state is chosen again.
                    // SMDirector "2" with SubmitTo "1", or SMDirector "1", gives 待单位科主任审核;
                    // anything else gives 待科室主管处理. For CardState "10", or when SMRadio is not "0",
                    // the value from AddDataToModel is kept.
                    if (SMRadio == "0" && CardState == "2")
                    {
                        if (SMDirector == "2" && SubmitTo == "1") //医务科处理
                        {
                            modelDiscuss.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                        else if (SMDirector == "1")//药剂科处理
                        {
                            modelDiscuss.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                        else
                        {
                            modelDiscuss.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                    }

                    // The card id, the value 10, the chosen state and two empty strings are passed
                    // as they stand. cjState records whether the update succeeded.
                    cjState = bll.UpdateCardState(modelDiscuss.CARD_ID, 10, Convert.ToDecimal(modelDiscuss.EXAMINE_VERIFY_RESULT), "", "");
                }

                // Process data is added only after a successful modify. Worked cases: CardState
                // "23" adds it whatever cjState is; CardState "2" adds it only when
                // UpdateCardState succeeded; CardState "10" never adds it.
                if (isUpdate && (cjState || CardState == "23") && (CardState == "23" || CardState == "2"))
                {
                    cjAdd = bll.AddProcessDataWhenAddCard(modelDiscuss);

                }

            }

            #endregion

            // The outcome depends only on isUpdate. cjState and cjAdd do not change the reply.
            if (isUpdate)
            {
                if (trans.ExecuteAll())
                {
                    result = "ok";
                }
                else
                {
                    result = "notok";
                    // Unlike the throw in Save, this one is not caught inside the method. It
                    // reaches the constructor's catch, is logged there, and the Send below never
                    // runs.
                    throw new Exception("提交事务时未知程序错误,请联系管理员");
                }
            }
            else
            {
                trans.RollbackTran();
                result = "notok";
            }
            // The reply uses isUpdate directly: "ok" or "notok", with no card id attached.
            sender.AddTextParam("result", isUpdate ? "ok" : "notok");
            sender.Send(response);
        }

        public void GetCardDataByCardId()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend senderDept = new ZYUtilTools.ZYXmlAjaxSend();
            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
            // The card id comes from the "cardId" field. The same blank-or-"0" check and the same
            // result "1"/"0" reply are used as in GetCardDataByCardIdTL.
            string CARD_ID = ajaxGet.GetTextValue("cardId");
            DataSet ds = null;
            if (!string.IsNullOrEmpty(CARD_ID.Trim()) && CARD_ID != "0")
            {
                // The BLL receives the id without escaping. Any filtering of the value is left to
                // the BLL.
                ds = bll.GetCardDataByCardId(CARD_ID);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                senderDept.AddTextParam("result", "1");
                senderDept.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                senderDept.AddTextParam("result", "0");
            }
            senderDept.Send(response);
        }

        private void SearchData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend sender = new ZYUtilTools.ZYXmlAjaxSend();
            string pageType = ajaxGet.GetTextValue("pageType");

            string overTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");
            SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
            DataTable dt = null;
            // A pageType of "CheckDetailData" chooses the statistics-detail condition builder; any
            // other value chooses the stage-list builder. OverTimeDeal is passed to
            // IntegratedQuery separately from the condition string.
            if (pageType == "CheckDetailData")
            {
                dt = bll.IntegratedQuery(JudgeQueryTermForDetailData(ajaxGet).ToString(), overTimeDeal).Tables[0];
            }
            else
            {
                dt = bll.IntegratedQuery(JudgeQueryTermForStage(ajaxGet).ToString(), overTimeDeal).Tables[0];
            }
            string list = "";
            if (dt != null)
            {
                // The table is turned into JSON text. If dt is null, the "list" field is sent as
                // an empty string.
                list = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt);
            }

            // The static export fields are overwritten with this search's table and the column
            // list sent by the client. They are replaced on every search.
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            sender.AddTextParam("list", list);
            sender.Send(response);
        }

        /// <summary>
        /// Returns a string of conditions, each starting with " AND", for the report-stage list.
        /// Request filters are added first, then a permission clause built from the login, then the
        /// statistics state and the page type. The permission values come from LoginPermissionId
        /// and hisDataObj, not from the request.
        /// </summary>
        public string JudgeQueryTermForStage(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {

            System.Text.StringBuilder sbquery_term = new System.Text.StringBuilder();
            //科室
            string DeptName = EscapeSqlText(ajaxGet.GetTextValue("deptName"));
            if (!string.IsNullOrEmpty(DeptName))
            {
                // The "deptName" field is compared against the reporting department id column, so
                // the client sends an id here, not a display name.
                sbquery_term.Append(" AND A.REPORT_DAPT_ID = '" + DeptName + "'");
            }

            //产品
            string productName = EscapeSqlText(ajaxGet.GetTextValue("productName"));
            string CardStateTj = "";
            //状态
            string CardStateUSE = ajaxGet.GetTextValue("CardStateUSE");
            // The statistics state is kept only when CardStateUSE is "tongji". It is applied after
            // the permission clause, further down.
            if (CardStateUSE == "tongji")
            {
                CardStateTj = ajaxGet.GetTextValue("CardStateTj");
            }
            else
            {
                CardStateTj = "";
            }


            if (!string.IsNullOrEmpty(productName))
            {
                // The text is matched as a substring of either the product name or the goods name.
                // For example, "pump" matches rows where either column contains "pump".
                sbquery_term.Append(" AND ( A.PRODUCT_NAME LIKE '%" + productName + "%'" + "OR A.GOODS_NAME LIKE '%" + productName + "%' )");
            }
            //姓名
            string patName = EscapeSqlText(ajaxGet.GetTextValue("patName"));
            if (!string.IsNullOrEmpty(patName))
            {
                sbquery_term.Append(" AND ( A.PAT_NAME LIKE '%" + patName + "%' )");
            }
            //时间
            string query_begin_date = EscapeSqlText(ajaxGet.GetTextValue("text_begin_date"));
            string query_end_date = EscapeSqlText(ajaxGet.GetTextValue("text_end_date"));
            // The login's own system id is quoted for SQL here. For permissions "0" and "1" it may
            // later be replaced by the string returned from GetAllUserSysId.
            string hidLoginUserSysId = EscapeSqlText(hisDataObj.UserSysId);
            string Page_Permission = LoginPermissionId;
            string userBelongToDeptId = ajaxGet.GetTextValue("userBelongToDept");
            string hidLoginUserDeptId = EscapeSqlText(hisDataObj.DeptId);
            string report_card_no_mh = EscapeSqlText(ajaxGet.GetTextValue("report_card_no_mh"));
            string CardState = EscapeSqlText(ajaxGet.GetTextValue("CardState"));
            string dateSelectType = ajaxGet.GetTextValue("select_Type");
            string spLoginUserCode = LoginUser.UserCode;
            string PageTypeSelect = ajaxGet.GetTextValue("PageTypeSelect");

            //根据报告状态查询数据
            if (!string.IsNullOrEmpty(CardState))
            {
                // State "6" matches both 3 and 6. Any other non-empty state is matched exactly as
                // a quoted value.
                if (CardState == "6")
                {
                    sbquery_term.Append(" AND (EXAMINE_VERIFY_RESULT='3' OR EXAMINE_VERIFY_RESULT='6')");
                }
                else
                {
                    sbquery_term.Append(" AND EXAMINE_VERIFY_RESULT='" + CardState + "'");
                }

            }
            //是否审核的院内编号
            if (!string.IsNullOrEmpty(report_card_no_mh))
            {
                // A partial report number matches any CARD_ID that contains it.
                sbquery_term.Append(" AND CARD_ID LIKE '%" + report_card_no_mh + "%'");
            }
            //批量查询单号
            string ifoewer_report_card_no_mh = ajaxGet.GetTextValue("rowsIndex");
            if (!string.IsNullOrEmpty(ifoewer_report_card_no_mh))
            {
                // rowsIndex is placed between the parentheses exactly as received, so the client
                // has to send it already formatted as a SQL value list.
                sbquery_term.Append(" AND CARD_ID IN (" + ifoewer_report_card_no_mh + ")");
            }


            // A select_Type of "0" or empty filters REPORT_DATE. Any other type filters
            // L.PROCESSE_DATE and also keeps only states 3 and 6. When both dates are given, that
            // state condition appears twice, which gives the same rows.
            if (!string.IsNullOrEmpty(query_begin_date))
            {
                if (dateSelectType == "0" || dateSelectType == "")
                {
                    // The begin date gets " 00:00:00" appended, so it must be in yyyy-mm-dd form
                    // and the whole begin day is included.
                    sbquery_term.Append(" AND A.REPORT_DATE >= to_date('" + query_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    sbquery_term.Append(" AND L.PROCESSE_DATE >= to_date('" + query_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
                    sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT IN (3,6)");

                }

            }
            if (!string.IsNullOrEmpty(query_end_date))
            {
                if (dateSelectType == "0" || dateSelectType == "")
                {
                    // The end date gets " 23:59:59", which makes the end day inclusive. For
                    // example, begin D1 and end D2 cover D1 00:00:00 through D2 23:59:59.
                    sbquery_term.Append(" AND A.REPORT_DATE <= to_date('" + query_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                }
                else
                {
                    sbquery_term.Append(" AND L.PROCESSE_DATE <= to_date('" + query_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
                    sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT IN (3,6)");

                }
            }
            // The permission id limits which cards the login may see. Values "0" and "1" see only
            // their own reports, "9" and "10" see every report, "2" and "7" are limited by
            // department, and any other value sees nothing.
            switch (Page_Permission)
            {
                //超级管理员(系统维护用户只能查看到自己上报给自己并审核的的数据),
                case "0":
                //系统设置
                case "1":
                    ProcessPageBLL userBLL = new ProcessPageBLL(hisDataObj);
                    // If GetAllUserSysId returns a non-empty string, it replaces the login id. It
                    // is placed inside IN ('...') exactly as returned.
                    string allUserSysId = userBLL.GetAllUserSysId(hidLoginUserSysId);
                    if (!string.IsNullOrEmpty(allUserSysId))
                    {
                        hidLoginUserSysId = allUserSysId;
                    }
                    // Along with the reporter filter, states 10 and 30 are hidden from these
                    // permissions.
                    sbquery_term.Append(" AND A.REPORTER_USER_ID IN ('" + hidLoginUserSysId + "') AND EXAMINE_VERIFY_RESULT<>10 AND EXAMINE_VERIFY_RESULT<>30");
                    break;
                //有药剂科、器械科、护理部等科室权限的人员【事件报告】
                case "9":
                case "10":
                    // These permissions have no reporter or department filter; only states 10 and
                    // 30 are hidden.
                    sbquery_term.Append(" AND EXAMINE_VERIFY_RESULT<>10 AND EXAMINE_VERIFY_RESULT<>30 ");
                    break;
                //医院临床
                case "2"://如果用户是属于医生或护士,他可以查询自己及其属于的科的所上报的数据
                    // A clinical user whose department is in the configured SmDeptId list gets no
                    // extra clause. Anyone else sees cards they reported, plus cards whose
                    // processing log names their department as processing, head-processing or duty
                    // department with CARD_TYPE 2 or higher.
                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string deptStr = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "'"
                              + " OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId + "'"
                              + " OR  DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "')  AND CARD_TYPE >= 2) ";
                        sbquery_term.Append(" AND (A.REPORTER_USER_ID IN ('" + hidLoginUserSysId + "') ").Append(deptStr.ToString()).Append(")");
                    }
                    break;
                //【医疗器械不良事件监测工作平台】
                case "7":
                    ProcessPageBLL proBLL = new ProcessPageBLL(hisDataObj);
                    // The department id is replaced by the one mapped from the login's user code
                    // when a mapping exists; otherwise the login's own department id is used.
                    string deptNewId = proBLL.GetDeptMaoppingHarm(spLoginUserCode);
                    if (!string.IsNullOrEmpty(deptNewId))
                    {
                        hidLoginUserDeptId = deptNewId;
                    }

                    string deptStr1 = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')"
                                                                     + " OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "')"
                                                                     + " OR  DUTY_DEPTMENT_ID  IN('" + hidLoginUserDeptId + "'))  AND CARD_TYPE >= 2) ";
                    // These users see cards reported by that department, plus cards whose
                    // processing log names it in any of the three department columns.
                    sbquery_term.Append(" AND (A.REPORT_DAPT_ID IN('" + hidLoginUserDeptId + "')").Append(deptStr1.ToString()).Append(")");
                    break;
                default:
                    // 1=5 is never true. An unrecognised permission therefore gets an empty result
                    // instead of unfiltered data.
                    sbquery_term.Append(" AND 1=5 ");

                    break;
            }

            if (!string.IsNullOrEmpty(CardStateTj))
            {
                if (CardStateUSE == "tongji")
                {
                    // Statistics states group several real states together. "6" means 3 or 6, "23"
                    // means 1, 21 or 44, and "4" means 23 or 4. Any other value is matched exactly
                    // after escaping.
                    if (CardStateTj == "6")
                    {
                        sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (3,6)");
                    }
                    else if (CardStateTj == "23")
                    {
                        sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (1,21,44)");
                    }
                    else if (CardStateTj == "4")
                    {
                        sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (23,4)");
                    }
                    else
                    {
                        sbquery_term.Append("  AND A.EXAMINE_VERIFY_RESULT='" + EscapeSqlText(CardStateTj) + "'");
                    }
                }
            }

            if (!string.IsNullOrEmpty(PageTypeSelect))
            {
                // "1" matches PAGE_TYPE 1 or null; every other non-empty value matches PAGE_TYPE
                // 2. AddDataToModel stores 1 for the "Sus" page or an empty page name, and 2 for
                // any other page.
                if (PageTypeSelect == "1")
                {
                    sbquery_term.Append(" AND ( A.PAGE_TYPE=1 or A.PAGE_TYPE IS NULL)");
                }
                else
                {
                    sbquery_term.Append(" AND A.PAGE_TYPE=2");
                }
            }

            return sbquery_term.ToString();
        }

        //判断是否是部门用户
        public bool IsDept(string hidLoginUserDeptId)
        {
            bool result = false;
            ConfigPageBLL configBLL = new ConfigPageBLL(hisDataObj);
            string smDeptId = "";
            //基础配置药剂科-设置项：【启用新模式】：0：不启用；1：启用。（默认不启用）
            if (configBLL.ConfigXmlSelectNode("BasisConfig", "SMRadio") == "0")
            {
                smDeptId = configBLL.ConfigXmlSelectNode("BasisConfig", "SmDeptId");
            }

            string[] mohc;

            char[] splitstr = new char[1] { ';' };
            // The setting is split on ';' and only the second segment is used, as a comma list of
            // ids. For example, "X;A,B" gives ["A","B"], and "X;A,B;C" also uses only "A,B".
            mohc = smDeptId.Split(splitstr);
            if (mohc.Length > 1)
            {
                string tts = mohc[1];
                splitstr = new char[1] { ',' };
                mohc = tts.Split(splitstr);
            }
            else
            {
                // With no ';' in the value, including an empty value, Split gives a single element
                // and the method returns false.
                return false;
            }

            for (int i = 0; i < mohc.Length; i++)
            {
                // The comparison is exact and ordinal, with no trimming. " B" does not match "B".
                if (hidLoginUserDeptId == mohc[i])
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns " AND" conditions for the statistics detail list. The time value in query_term
        /// is read according to query_type_select. Range is "start_end", month is one yyyy-MM
        /// value, quarter is "year_quarter", half-year is "year_half" with half "1" or "2", and
        /// year is one value. Every form except month and year must contain '_'.
        /// </summary>
        public string JudgeQueryTermForDetailData(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            System.Text.StringBuilder sbquery_term = new System.Text.StringBuilder();
            //查询时间值
            string zdkz = EscapeSqlText(ajaxGet.GetTextValue("query_term"));
            //查询时间类型
            string query_type_select = ajaxGet.GetTextValue("query_type_select");
            //科室
            string report_dept_id = EscapeSqlText(ajaxGet.GetTextValue("report_dept_id"));
            //严重程度
            string event_grate = EscapeSqlNumber(ajaxGet.GetTextValue("event_grate"));
            //严重程度:总体
            string grate_title_name = ajaxGet.GetTextValue("grate_title_name");

            string hidLoginUserSysId = ajaxGet.GetTextValue("userSysId").Trim();
            string Page_Permission = ajaxGet.GetTextValue("Permission").Trim();
            string userBelongToDeptId = ajaxGet.GetTextValue("userBelongToDept");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");

            //查询条件 类型 0为按报告时间查询
            string dateSelectType = ajaxGet.GetTextValue("select_Type");

            string DeCardState = EscapeSqlText(ajaxGet.GetTextValue("DeCardState"));
            string overTimeDeal = ajaxGet.GetTextValue("OverTime");
            string unpassReason = EscapeSqlText(ajaxGet.GetTextValue("UnPassReason"));
            string reportUserSysId = EscapeSqlText(ajaxGet.GetTextValue("reportUserSysId"));
            string PageTypeSelect = ajaxGet.GetTextValue("PageTypeSelect");
            string pageName = ajaxGet.GetTextValue("pageName");
            string pageType = ajaxGet.GetTextValue("pageType");

            // The text "undefined" from the client is treated as no state filter.
            if (!string.IsNullOrEmpty(DeCardState) && DeCardState != "undefined")
            {
                sbquery_term.Append(" AND A.EXAMINE_VERIFY_RESULT='" + DeCardState + "'");
            }

            // Only "0" selects report-date filtering here. An empty select_Type falls into the
            // processing-date branch, unlike JudgeQueryTermForStage, where empty counts as report
            // date.
            if (dateSelectType == "0")
            {
                switch (query_type_select)
                {
                    case "undefined":
                        // When the client sends "undefined" as the type, only a lower bound from
                        // the part before '_' is applied. Convert.ToDateTime throws on text it
                        // cannot parse, and that exception reaches the constructor's catch.
                        sbquery_term.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(zdkz.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        break;
                    //按日期范围查询
                    case "0":
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]))
                        {
                            sbquery_term.Append(" AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(zdkz.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[1]))
                        {
                            // The end date is moved forward one day and compared with a strict
                            // "<", so the whole end day is included. For example, an end part of
                            // day D gives REPORT_DATE < D+1 00:00:00. Without '_' in the value,
                            // index 1 does not exist and an exception is thrown.
                            sbquery_term.Append(" AND REPORT_DATE<TO_DATE('" + Convert.ToDateTime(zdkz.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    //按月份查询
                    case "1":
                        if (!string.IsNullOrEmpty(zdkz))
                        {
                            // The whole value is compared with TO_CHAR(REPORT_DATE, 'yyyy-MM'), so
                            // it must be a four-digit year, a hyphen and a two-digit month.
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'yyyy-MM') = '" + zdkz + "'");
                        }
                        break;
                    //按季度查询
                    case "2":
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]) && !string.IsNullOrEmpty(zdkz.Split('_')[1]))
                        {
                            // Oracle's 'Q' format gives the quarter as 1 to 4. The part after '_'
                            // must therefore be one of those digits, and the part before '_' is
                            // the year.
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'Q') = '" + zdkz.Split('_')[1] + "'");
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + zdkz.Split('_')[0] + "'");
                        }

                        break;
                    //按半年查询
                    case "3":
                        // Half "1" keeps months 1 to 6 and half "2" keeps months 7 to 12. Any
                        // other half adds no month limit, and the year part is applied either way.
                        if (zdkz.Split('_')[1] == "1")
                        {
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=1");
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=6");
                        }
                        else if (zdkz.Split('_')[1] == "2")
                        {
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=7");
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=12");
                        }

                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]))
                        {
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + zdkz.Split('_')[0] + "'");
                        }
                        break;
                    //按年查询
                    case "4":
                        if (!string.IsNullOrEmpty(zdkz))
                        {
                            sbquery_term.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + zdkz + "'");
                        }
                        break;
                }
            }
            else
            {
                switch (query_type_select)
                {
                    //按日期范围查询
                    case "0":
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]))
                        {
                            sbquery_term.Append(" AND L.PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(zdkz.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[1]))
                        {
                            sbquery_term.Append(" AND L.PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(zdkz.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    //按月份查询
                    case "1":
                        if (!string.IsNullOrEmpty(zdkz))
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + zdkz + "'");
                        }
                        break;
                    //按季度查询
                    case "2":
                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]) && !string.IsNullOrEmpty(zdkz.Split('_')[1]))
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + zdkz.Split('_')[1] + "'");
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + zdkz.Split('_')[0] + "'");
                        }

                        break;
                    //按半年查询
                    case "3":
                        if (zdkz.Split('_')[1] == "1")
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=1");
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=6");
                        }
                        else if (zdkz.Split('_')[1] == "2")
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=7");
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=12");
                        }

                        if (!string.IsNullOrEmpty(zdkz.Split('_')[0]))
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + zdkz.Split('_')[0] + "'");
                        }
                        break;
                    //按年查询
                    case "4":
                        if (!string.IsNullOrEmpty(zdkz))
                        {
                            sbquery_term.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + zdkz + "'");
                        }
                        break;
                }
                // Processing-date searches keep only states 3 and 6 and require a duty department
                // on the log row, whichever time type was chosen.
                sbquery_term.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }

            //科室类型

            if (report_dept_id == "-1")
            {
                if (!string.IsNullOrEmpty(event_grate))
                {
                    sbquery_term.Append(" AND A.REPORT_POSITION=" + event_grate);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    // The department matches either W.DEPT_ID_SYS or the card's reporting
                    // department.
                    sbquery_term.Append(" AND  (W.DEPT_ID_SYS = '" + report_dept_id + "' OR A.REPORT_DAPT_ID='" + report_dept_id + "' ) ");
                }
                //严重程度
                if (!string.IsNullOrEmpty(event_grate) && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {
                    sbquery_term.Append(" AND EVENT_GRATE='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        sbquery_term.Append(" AND EVENT_GRATE=" + event_grate);
                    }
                }
                //严重程度:总体
                if (grate_title_name == "all")
                {
                    //所有
                }
                else if (grate_title_name == "1")
                {
                    sbquery_term.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                }
                else if (grate_title_name == "2")
                {
                    sbquery_term.Append(" AND A.REPORT_POSITION=3 ");
                }
                else
                {
                    //严重程度：轻度
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "轻度")
                    {
                        sbquery_term.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    //严重程度：中度
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "中度")
                    {
                        sbquery_term.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    //严重程度：重度
                    if (!string.IsNullOrEmpty(grate_title_name) && grate_title_name == "重度")
                    {
                        sbquery_term.Append(" AND EVENT_GRATE_CHILD='8'");
                    }
                }
            }
            // States 10 and 30 are hidden unless the requested state is itself "30".
            if (DeCardState != "30")
            {
                sbquery_term.Append("   AND A.EXAMINE_VERIFY_RESULT not in (10,30)");
            }
            if (!string.IsNullOrEmpty(overTimeDeal))
            {
                if (overTimeDeal == "1")
                {
                    // In Oracle, subtracting two dates gives days. Multiplying by 86400 gives
                    // seconds, which are rounded and divided by 3600 to give hours. For example, a
                    // gap of 1.5 days gives 129600 seconds, or 36 hours, which passes the over-24
                    // test but not the over-48 test.
                    sbquery_term.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (overTimeDeal == "2")
                {
                    sbquery_term.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_HAPPEN_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }

            // The strings "undefined" and "null" sent by the client are treated as empty.
            if (!string.IsNullOrEmpty(unpassReason) && unpassReason != "undefined" && unpassReason != "null")
            {
                sbquery_term.Append(" and X.UNPASS_REASON LIKE '%" + unpassReason + "%'");
            }

            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                sbquery_term.Append(" AND A.REPORTER_USER_ID= '" + reportUserSysId + "'");
            }

            //器械科查询页面,添加页面区分
            if (pageType == "CheckDetailData")
            {
                if (!string.IsNullOrEmpty(pageName) && pageName != "undefined" && pageName != "null")
                {
                    if (pageName == "SM")
                    {
                        sbquery_term.Append(" AND ( A.PAGE_TYPE=1 or A.PAGE_TYPE IS NULL)");
                    }
                    else
                    {
                        sbquery_term.Append(" AND A.PAGE_TYPE=2");
                    }
                }
            }
            else
            {
                // For other callers, PageTypeSelect is applied with the same 1-or-null versus 2
                // rule used by the stage builder.
                if (!string.IsNullOrEmpty(PageTypeSelect) && PageTypeSelect != "undefined" && PageTypeSelect != "null")
                {
                    if (PageTypeSelect == "1")
                    {
                        sbquery_term.Append(" AND ( A.PAGE_TYPE=1 or A.PAGE_TYPE IS NULL)");
                    }
                    else
                    {
                        sbquery_term.Append(" AND A.PAGE_TYPE=2");
                    }
                }
            }

            return sbquery_term.ToString();
        }



        public void SaveData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend sender = new ZYUtilTools.ZYXmlAjaxSend();

            ZYMODEL.SUS_MED_INS_BAD_EVT modelDiscuss = new ZYMODEL.SUS_MED_INS_BAD_EVT();
            bool isAdd = false;
            //创建唯一编码
            ConfigPageBLL bllConfigPage = new ConfigPageBLL(hisDataObj);
            // An empty id means no serial number was available. In that case nothing is saved and
            // the reply is "notok".
            string cardID = GetCardId("8");

            string pageName = ajaxGet.GetTextValue("pageName");
            string cardState = ajaxGet.GetTextValue("CardState");
            string userId = ajaxGet.GetTextValue("userId");
            string ZYCODE = ajaxGet.GetTextValue("ZYCODE");
            string ZYID = ajaxGet.GetTextValue("ZYID");
            string MZID = ajaxGet.GetTextValue("MZID");
            string MZCODE = ajaxGet.GetTextValue("MZCODE");
            // The two notification switches and SMRadio are read once, before saving, and used
            // only after a successful save.
            string isOpenDZK = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            string isOpenYX = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "isOpenYX");

            string SMRadio = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "SMRadio");
            if (cardID != "")
            {
                // CARD_ID is set before AddDataToModel runs, so AddDataToModel keeps this new id
                // instead of reading "cardId" from the request.
                modelDiscuss.CARD_ID = cardID;
                AddDataToModel(modelDiscuss, ajaxGet);
                // The report date is taken from the web server's clock, while GetCardId takes its
                // date from the database clock.
                modelDiscuss.REPORT_DATE = DateTime.Now;//修改时须改为上报时间
                SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNewBLL(hisDataObj);
                //医疗器械不良事件监测管理流程优化
                if (cardState == "SaveNotSubmit")
                {
                    modelDiscuss.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待提交);
                }
                isAdd = bll.SaveData(modelDiscuss);
                // The stored card row is read back whether or not the save succeeded. It is used
                // only as the payload of the notification sent on submit.
                DataSet SusCardData = bll.GetCardDataByCardId(modelDiscuss.CARD_ID);
                if (isAdd)
                {
                    // Any failure while sending notifications is swallowed. A card that was saved
                    // still returns "ok" with its id.
                    try
                    {
                        //********************短信通知开始*******************************
                        ProcessPageBLL bllProcessPage = new ProcessPageBLL(hisDataObj);
                        // "9" is passed as it stands to the SMS notification call.
                        bllProcessPage.SendMessageToPhone("9");
                        //********************短信通知结束*******************************

                        //【SM-不良事件】事件上报后，点击提交时弹出通知框
                        if (isOpenDZK == "1")
                        {
                            if (cardState == "Submit")
                            {
                                // The notification goes out only when isOpenDZK is "1", the action
                                // is "Submit" and a patient name was entered. It carries the card
                                // row as JSON plus the patient and visit identifiers sent by the
                                // page.
                                if(modelDiscuss.PAT_NAME!=""){
                                    DataTable dataSus = SusCardData.Tables[0];
                                    string datastr = "";
                                    if (dataSus != null)
                                    {
                                        datastr = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(dataSus);
                                    }
                                    bllProcessPage.SendMessageToZK(modelDiscuss.REPORTER_USER_ID, modelDiscuss.REPORTER, userId, "", modelDiscuss.PAT_NAME, modelDiscuss.SEX_NAME, modelDiscuss.PAT_AGE, MZID, ZYID, ZYCODE, MZCODE, "SM", datastr);
                                }
                            }
                        }
                        //优学院，不良事件提交时，发消息提示
                        if (isOpenYX == "1")
                        {
                            if (cardState == "Submit")
                            {
                                //发送消息--优学院
                                Transfer trans = new Transfer();
                                MedicalNurseEventBLL MedicalNurseEventBLl = new MedicalNurseEventBLL(hisDataObj);
                                string infor = "";
                                // When SMRadio is "0", the recipients are found from the MeDeptId
                                // setting. The part after ';' is split on ',' and turned into a
                                // quoted list by getDeptId. A setting without ';' makes mohc[1]
                                // throw, and the catch below then skips the message.
                                if (SMRadio == "0")
                                {
                                    string SmDeptID = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
                                    string[] mohc;
                                    string[] mohd;
                                    char[] splitstr = new char[1] { ';' };

                                    mohc = SmDeptID.Split(splitstr);
                                    splitstr = new char[1] { ',' };

                                    mohd = mohc[1].Split(splitstr);
                                    string deptCode = getDeptId(mohd);
                                    DataSet DeptData = MedicalNurseEventBLl.SearchDeptName(deptCode);
                                    infor = "新上报一条【可疑医疗器械】不良事件";
                                    bllProcessPage.SendMessageToYX(modelDiscuss.REPORTER_USER_ID, modelDiscuss.REPORTER_AUTOGRAPH, modelDiscuss.PAT_IN_HOS_CODE, modelDiscuss.REPORT_DEPT_NAME, modelDiscuss.REPORT_DEPT_ID, DeptData, infor);
                                }
                                else if (SMRadio == "1")
                                {
                                    // When SMRadio is "1", the recipients come from SearchDeptUser
                                    // instead of a configured department list. Any other SMRadio
                                    // value sends nothing.
                                    DataSet DeptData = MedicalNurseEventBLl.SearchDeptUser();
                                    infor = "新上报一条【可疑医疗器械】不良事件";
                                    bllProcessPage.SendMessageToYX(modelDiscuss.REPORTER_USER_ID, modelDiscuss.REPORTER_AUTOGRAPH, modelDiscuss.PAT_IN_HOS_CODE, modelDiscuss.REPORT_DEPT_NAME, modelDiscuss.REPORT_DEPT_ID, DeptData, infor);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }


            // The reply matches Save's format: "ok," plus the new card id, or "notok".
            sender.AddTextParam("result", isAdd? "ok,"+modelDiscuss.CARD_ID : "notok");
            sender.Send(response);
        }

        /// <summary>
        /// Fills the model from request fields and sets PAGE_TYPE and the starting
        /// EXAMINE_VERIFY_RESULT. Both SaveData and ModifyData call it, so a change to the state
        /// rules affects new and edited reports alike.
        /// </summary>
        public void AddDataToModel(ZYMODEL.SUS_MED_INS_BAD_EVT model, ZYUtilTools.ZYXmlAjaxGet ajax)
        {

            ConfigPageBLL bllConfigPage = new ConfigPageBLL(hisDataObj);
            //【医疗器械不良事件监测管理】上报初始状态【此处判断非常重要，谨慎修改】
            string SMRadio = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "SMRadio");
            string EsRadio = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "EsRadio");
            string SubmitTo = ajax.GetTextValue("SubmitTo");
            string hidPermissionId = LoginPermissionId;

            string SMDirector = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "SMDirector");
            //【SM】【管理者】1:药剂科，2:医务科
            string EsDirector = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "EsDirector");
            string pageName = ajax.GetTextValue("pageName");

           

            // An empty or "Sus" page name uses the SM settings (SMRadio, SMDirector) and PAGE_TYPE
            // 1. Any other page name uses the Es settings and PAGE_TYPE 2.
            if (pageName == "" || pageName == "Sus")
            {
                model.PAGE_TYPE = 1;
                // When the radio setting is not "0", the state is always 待药剂科器械科处理. When it is
                // "0", permission "7" gives 待科室主管处理 and permission "2" gives 待科室处理. Any other
                // permission gets 待单位科主任审核 when the director is "2" with SubmitTo "1", or when the
                // director is "1"; otherwise it gets 待科室主管处理.
                if (SMRadio == "0")
                {
                    if (SMDirector == "2" && SubmitTo == "1") //医务科处理
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                    }
                    else if (SMDirector == "1")//药剂科处理
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                    }
                    else
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                    }
                }
                else
                {
                    model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待药剂科器械科处理);
                }
            }
            else
            {
                model.PAGE_TYPE = 2;
                // Worked example: EsRadio "0", EsDirector "2", SubmitTo "0" and permission "5"
                // match neither director branch, so the last else sets 待科室主管处理.
                if (EsRadio == "0")
                {
                    if (EsDirector == "2" && SubmitTo == "1") //医务科处理
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                    }
                    else if (EsDirector == "1")//药剂科处理
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待单位科主任审核);
                        }
                    }
                    else
                    {
                        if (hidPermissionId == "7")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                        else if (hidPermissionId == "2")
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室处理);
                        }
                        else
                        {
                            model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待科室主管处理);
                        }
                    }
                }
                else
                {
                    model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.待药剂科器械科处理);
                }
            }
            // The request's "cardId" is used only when the caller has not already set an id.
            // SaveData sets a new id first; ModifyData does not, so edits use the id sent by the
            // page.
            if (string.IsNullOrEmpty(model.CARD_ID))
            {
                model.CARD_ID = ajax.GetTextValue("cardId");
            }
            model.INOROUT_PAT = ajax.GetTextValue("inoroutpat");
            model.PAT_IN_HOS_CODE = ajax.GetTextValue("patInHosCode");
            model.PAT_NAME = ajax.GetTextValue("PatName");
            model.SEX_NAME = ajax.GetTextValue("SexName");
            model.PAT_AGE = ajax.GetTextValue("PatAge");
            model.EXPECTED_TO_TREAT_DISEASE = ajax.GetTextValue("ExpectedToTreatDisease");
            model.EVENT_MAIN_PERFORMANCE = ajax.GetTextValue("MainPerforEvent");
            model.EVENT_MAIN_HURT = ajax.GetTextValue("MainHurt");
            // Each date is parsed only when its field is non-empty. Convert.ToDateTime throws on
            // unparsable text, which aborts the whole handler.
            if (ajax.GetTextValue("HappenEventTime") != "")
            {
                model.EVENT_HAPPEN_DATE = Convert.ToDateTime(ajax.GetTextValue("HappenEventTime"));
            }
            if (ajax.GetTextValue("FindOrLearnTime") != "")
            {
                model.FIND_OR_LEARN_DATE = Convert.ToDateTime(ajax.GetTextValue("FindOrLearnTime"));
            }
            model.MEDICAL_APPARATUS_USE_PLACE = ajax.GetTextValue("MedicalApparatusUsePlace");
            model.ACCIDENT_CONSEQUENSE = ajax.GetTextValue("AccidentConsequense");
            model.PRODUCT_NAME = ajax.GetTextValue("ProductName");
            model.REGISTER_NO = ajax.GetTextValue("RegisterNo");
            model.TYPE_SPECIFICATE = ajax.GetTextValue("TypeSpecificate");
            model.PRODUCT_ID = ajax.GetTextValue("ProductID");
            model.PRODUCT_CODE = ajax.GetTextValue("ProductCode");
            if (ajax.GetTextValue("ValidDate") != "")
            {
                model.VALID_DATE = Convert.ToDateTime(ajax.GetTextValue("ValidDate"));
            }
            if (ajax.GetTextValue("ProductDate") != "")
            {
                model.PRODUCT_DATE = Convert.ToDateTime(ajax.GetTextValue("ProductDate"));
            }
            model.EVENT_PRELI_ROOT_CAUSE_ANALY = ajax.GetTextValue("EventPreliRootCauseAnaly");
            model.EVENT_HANDING_SITUATION = ajax.GetTextValue("EventHandingSituation");
            // A blank grade field becomes 0. Non-numeric text makes Convert.ToDecimal throw.
            model.EVENT_GRATE = string.IsNullOrEmpty(ajax.GetTextValue("EventGrate")) ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrate"));
            model.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajax.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrateChild"));
            model.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajax.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajax.GetTextValue("EventGrateChildNodes"));
            model.CARD_CODE = ajax.GetTextValue("CardCode");
            model.HAPPEN_ADDR = ajax.GetTextValue("HappenAddr");
            model.REPORTER = ajax.GetTextValue("Reporter");
            if (ajax.GetTextValue("BirthDate") != "")
            {
                model.BIRTH_DATE = Convert.ToDateTime(ajax.GetTextValue("BirthDate"));
            }
            model.HISTORY_DISEASE = ajax.GetTextValue("HistoryDisease");
            if (ajax.GetTextValue("UseDate") != "")
            {
                model.USE_DATE = Convert.ToDateTime(ajax.GetTextValue("UseDate"));
            }
            model.PLACE_NAME = ajax.GetTextValue("PlaceName");
            model.USE_PROCESS = ajax.GetTextValue("UseProcess");
            model.SPECIFICATE = ajax.GetTextValue("Specificate");
            model.PRODUCT_CODE = ajax.GetTextValue("ProductCode");
            model.UDI = ajax.GetTextValue("UDI");
            model.LICENSE_NAME = ajax.GetTextValue("LicenseName");
            model.EVENT_CAUSE = ajax.GetTextValue("EventCause");
            model.AGE_TYPE = ajax.GetTextValue("AgeType");
            model.COMBINED_MEDICATION = ajax.GetTextValue("CombinedMedication");
            model.HOSPITAL_ID = ajax.GetTextValue("HospitalId");
            model.REPORTER_AUTOGRAPH = ajax.GetTextValue("ReportAutoGraph");
            model.REPORT_DEPT_NAME = ajax.GetTextValue("reportDeptName");
            model.REPORT_DEPT_ID = ajax.GetTextValue("reportDeptId");
            model.REPORTER_USER_ID = ajax.GetTextValue("reporterId");
            model.CONTACTS = ajax.GetTextValue("Contacts");
            model.CONTACT_NUM = ajax.GetTextValue("ContactNum");


        }

        //讨论记录
        public ZYMODEL.SUS_MED_INS_BAD_EVT GetDiscussModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Only the discussion-record fields are filled here. Save adds the card id afterwards.
            ZYMODEL.SUS_MED_INS_BAD_EVT modelDiscuss = new ZYMODEL.SUS_MED_INS_BAD_EVT();

            modelDiscuss.DISCUSS_DEPT = ajaxGet.GetTextValue("DiscussDept");
            if (ajaxGet.GetTextValue("DiscussDate") != "")
            {
                // The discussion date is parsed only when the field is non-empty, so it otherwise
                // keeps the model's default.
                modelDiscuss.DISCUSS_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("DiscussDate"));
            }
            modelDiscuss.DISCUSS_HOST = ajaxGet.GetTextValue("DiscussHost");
            modelDiscuss.DISCUSS_TAKER = ajaxGet.GetTextValue("DiscussTaker");
            modelDiscuss.DISCUSS_PARTICIPANTS = ajaxGet.GetTextValue("DiscussParticipants");
            modelDiscuss.DISCUSS_EVENT_COURSE = ajaxGet.GetTextValue("DiscussEventCourse");
            modelDiscuss.DISCUSS_SCIENTIFIC_COMMITTEE = ajaxGet.GetTextValue("DiscussScientificCommittee");
            modelDiscuss.DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions");
            modelDiscuss.DISCUSS_MEASURES = ajaxGet.GetTextValue("DiscussMeasures");

            return modelDiscuss;
        }

        //--------产生唯一cardId----------
        public string GetCardId(string SerialListAutoId)
        {
            // The date in the id comes from the database clock. The daily serial is fetched for
            // that same date and the given serial-list id.
            DateTime time = DataBaseInfo.GetDataBaseNow();
            string serialnumber = ZYAERSPubClass.GetSerialNumberByAutoId(time.ToString("yyyy-MM-dd"), SerialListAutoId);
            string postSusCardId = "";
            // The marker "nohas" means no serial was available, and an empty id is returned.
            // Otherwise the id is the device report-type prefix, then the date as yyyyMMdd, then
            // the serial.
            if (serialnumber != "nohas")
            {
                postSusCardId = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.器械) + time.ToString("yyyyMMdd") + serialnumber;
            }
            return postSusCardId;
        }

        /// <summary>
        /// Quotes each code and joins them with commas. For example, ["A","B"] gives 'A','B'. The
        /// trailing comma is removed with Substring, so an empty array would throw; a string split
        /// always yields at least one element.
        /// </summary>
        public string getDeptId(string[] deptCode)
        {
            string deptStr = "";
            for (int i = 0; i < deptCode.Length; i++)
            {
                deptStr += "'" + deptCode[i] + "',";
            }
            deptStr = deptStr.Substring(0, deptStr.Length - 1);
            return deptStr;
        }

        //SQL文本值转义
        private static string EscapeSqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL string. For
            // example, a'b becomes a''b. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        //SQL数值校验,非数值时返回空
        private static string EscapeSqlNumber(string value)
        {
            decimal number;
            // Returns the original text when it parses as a decimal; otherwise it returns empty,
            // and the caller then skips the filter. For example, "12" is kept and "12x" becomes
            // "".
            return decimal.TryParse(value, out number) ? value : string.Empty;
        }
    }
}
