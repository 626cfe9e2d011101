/*
 * Serves AJAX requests for drug-use event records by reading the "para" request parameter and
 * dispatching to one handler per request. Each handler reads its inputs through ZYXmlAjaxGet,
 * calls DrugUseEventHSBLL, and writes a result through ZYXmlAjaxSend to the response. The
 * constructor stores the request and response in fields before dispatching, and every handler
 * depends on that order. Add and update build the record with GetDrugUseEventModel; add also hands
 * the business layer a Transfer, which is executed or rolled back here. Search and card-number
 * lookup assemble SQL condition text that is passed to the business layer's list query.
 */
using System;
using System.Text;
using System.Data;
using ZYUtilTools.JsonTools;
using System.Web;
using ZYUtilTools;

namespace ZYBLL.DrugUseEventHS
{
    public class BDrugUseEventHS : TelbeTo.AbstractBound
    {

        /// <summary>
        /// Set in the constructor before any handler runs; the handlers read and write only through
        /// these two fields.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BDrugUseEventHS(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // A missing or unrecognised "para" value matches no case, so nothing is written to
                // the response by this class.
                string paraValue = page.Request.Params["para"];

                switch (paraValue)
                {
                    case "AddData":
                        AddData();
                        break;
                    case "SearchData":
                        SearchData();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;
                    case "UpdateData":
                        UpdateData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions that escape a handler end up here and are only logged with code "8",
                // so the client receives no result text for that request.
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, GetType().Name);
            }
        }

        /// <summary>
        /// Replies "ok" only when the business layer's CancelData returns true for the posted card
        /// number. A false return or any exception inside the try leaves the reply as "notok".
        /// </summary>
        private void CancelData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string CardNo = ajaxGet.GetTextValue("cardNo");
            string result = "notok";
            try
            {
                ZYBLL.DrugUseEventHS.DrugUseEventHSBLL drugUseEventHSBLL = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(hisDataObj);
                if (drugUseEventHSBLL.CancelData(CardNo))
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

        # region 根据ID及卡号查询

        /// <summary>
        /// Returns the non-cancelled rows for one card number, newest AUTO_ID first. The reply's
        /// "result" is "0" when nothing is found and "1" when rows are found, with the rows sent as
        /// "list". If cardNo is empty or null, only the CANCEL_DATA filter applies, so every
        /// non-cancelled record is returned.
        /// </summary>
        private void GetDataByCardNo()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.DrugUseEventHS.DrugUseEventHSBLL drugUseEventHSBLL = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(hisDataObj);

            string strCardNo = ajaxGet.GetTextValue("cardNo");
            if (strCardNo != "" && strCardNo != null)
            {
                // Single quotes are doubled so the value stays inside the SQL literal; for
                // example, a card number A'1 becomes 'A''1'.
                strWhere.Append(" AND A.CARD_NO='" + strCardNo.Replace("'", "''") + "'");
            }
            // The ORDER BY closes the fragment, so any new condition must be appended before this
            // line.
            strWhere.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");

            DataSet dataSet = drugUseEventHSBLL.GetList(strWhere.ToString());

            if (dataSet == null || dataSet.Tables[0] == null || dataSet.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", dataSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        # endregion

        #region 修改记录

        /// <summary>
        /// The model is built outside the try, so an unparseable ReportDate throws into the
        /// constructor's catch and no reply is sent. CARD_NO, taken from cardNo, is set on the
        /// model before the update call.
        /// </summary>
        private void UpdateData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            Model.DRUG_USE_EVENT_HS drugUseEvent = GetDrugUseEventModel(ajaxGet);
            drugUseEvent.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string result = "notok";
            try
            {
                ZYBLL.DrugUseEventHS.DrugUseEventHSBLL drugUseEventHSBLL = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(hisDataObj);
                if (drugUseEventHSBLL.UpdateDataParentAndChild(drugUseEvent))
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
        # endregion

        #region 添加记录

        /// <summary>
        /// The business layer receives the Transfer, so the parent and child inserts run inside it
        /// until ExecuteAll is called here. On success the reply is "ok," followed by whatever
        /// CARD_NO the model holds after the add call.
        /// </summary>
        private void AddData()
        {
            string result = string.Empty;

            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYBLL.DrugUseEventHS.DrugUseEventHSBLL drugUseEventHSBLL = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(transfer, hisDataObj);
            Model.DRUG_USE_EVENT_HS drugUseEvent = GetDrugUseEventModel(ajaxGet);
            try
            {
                bool b = drugUseEventHSBLL.AddDataParentAndChild(drugUseEvent);
                if (b)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + drugUseEvent.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // This throw is caught just below, where the transaction is rolled back
                        // and the reply stays "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false return from the add call also rolls back, so no partial parent or
                    // child rows are kept.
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
        #endregion

        #region 查询记录

        /// <summary>
        /// Filters reports by date range and department, sends the rows as JSON under "list", and
        /// keeps the table for an Excel export.
        /// </summary>
        public void SearchData()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ZYBLL.DrugUseEventHS.DrugUseEventHSBLL drugUseEventHSBLL = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(hisDataObj);

            string strBegin_Date = ajaxGet.GetTextValue("text_begin_date");
            string strEnd_Date = ajaxGet.GetTextValue("text_end_date");
            string userSysId = LoginPermissionId;
            string userDeptId = hisDataObj.DeptId;

            if (strBegin_Date != "" && strBegin_Date != null)
            {
                // The begin date is padded to 00:00:00 and the end date to 23:59:59, so both
                // bounds take in whole days. Sending the same day as both bounds returns every
                // report from that day.
                strWhere.Append(" AND B.REPORT_DATE>=to_date(\'" + strBegin_Date.Replace("'", "''") + " 00:00:00\'" + ",'yyyy-mm-dd hh24:mi:ss'" + ") ");
            }
            if (strEnd_Date != "" && strEnd_Date != null)
            {
                strWhere.Append(" AND B.REPORT_DATE<=to_date(\'" + strEnd_Date.Replace("'", "''") + " 23:59:59\'" + ",'yyyy-mm-dd hh24:mi:ss'" + ") ");
            }
            # region 按用户权限过滤上报科室

            // Users whose LoginPermissionId is 9, 10, 2 or 11 see every department's reports. Any
            // other user sees only reports whose REPORT_DEPT_ID equals their own DeptId; a null
            // DeptId compares against an empty string.
            if (userSysId == "9" || userSysId == "10" || userSysId == "2" || userSysId == "11")
            {
                strWhere.Append(" AND 1=1 ");
            }
            else
            {
                strWhere.Append(" AND  B.REPORT_DEPT_ID='" + (userDeptId ?? "").Replace("'", "''") + "'");
            }
            # endregion
            strWhere.Append("  AND B.CANCEL_DATA=0 AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");

            DataSet dataSet = drugUseEventHSBLL.GetList(strWhere.ToString());

            // ExcelDataTable and ExcelColumns are static members of AbstractSubPage, so each
            // search replaces the export data held for every page.
            TelbeTo.AbstractSubPage.ExcelDataTable = dataSet.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            string strJson = CCSSearch.GetJsonByDataTable((dataSet == null ? null : dataSet.Tables[0]));
            ajaxSend.AddTextParam("list", strJson);
            ajaxSend.Send(response);
        }
        # endregion

        #region 通过request对象获取添加用的model对象

        /// <summary>
        /// Copies the posted form fields onto a new record model. Form field names do not always
        /// follow property names: for example, OTHER_SEVEN comes from "Text4" and UNKNOW comes from
        /// "OtEventReason14". Any renaming on either side must keep this mapping in step with the
        /// client form.
        /// </summary>
        public Model.DRUG_USE_EVENT_HS GetDrugUseEventModel(ZYXmlAjaxGet ajaxGet)
        {
            Model.DRUG_USE_EVENT_HS model = new Model.DRUG_USE_EVENT_HS();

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
            // An empty or missing ReportDate stores null. Any other text goes through
            // Convert.ToDateTime, which throws on text it cannot parse; that exception reaches the
            // caller.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.HAPPEN_TIME = ajaxGet.GetTextValue("HappenTime");
            model.DOCTOR_ORDER_ERROR = ajaxGet.GetTextValue("DoctorOrderError");

            model.OTHER_ONE = ajaxGet.GetTextValue("OtEventReason1");
            model.OTHER_TWO = ajaxGet.GetTextValue("OtEventReason12");
            model.OTHER_THREE = ajaxGet.GetTextValue("OtEventReason13");
            model.OTHER_FOUR = ajaxGet.GetTextValue("OtEventReason15");
            model.OTHER_FIVE = ajaxGet.GetTextValue("OtEventReason16");
            model.OTHER_SIX = ajaxGet.GetTextValue("OtEventReason17");
            model.OTHER_SEVEN = ajaxGet.GetTextValue("Text4");
            model.OTHER_EIGHT = ajaxGet.GetTextValue("OtEventReason18");
            model.OTHER_NINE = ajaxGet.GetTextValue("OtEventReason19");
            model.DOCTOR_INPUT_ERROR = ajaxGet.GetTextValue("DoctorInputError");
            model.DRUG_DISPENSING_ERROR = ajaxGet.GetTextValue("DrugDispensingError");
            model.TRANSOPRT_ERROR = ajaxGet.GetTextValue("TransoprtError");
            model.GIVE_DRUG_ERROR = ajaxGet.GetTextValue("GiveDrugError");
            model.UNKNOW = ajaxGet.GetTextValue("OtEventReason14");
            model.GIVE_DRUG_TYPE = ajaxGet.GetTextValue("GiveDrugType");
            model.HAVE = ajaxGet.GetTextValue("Have");
            model.NOHAVE = ajaxGet.GetTextValue("NoHave");
            model.PAT_BEHAVIOR_RELEVANT = ajaxGet.GetTextValue("PatBehaviorRelevant");
            model.WORK_STATE_RELEVANT = ajaxGet.GetTextValue("WorkStateRelevant");
            model.PERSON_RELEVANT = ajaxGet.GetTextValue("PersonRelevant");
            model.DRUG_RELEVANT = ajaxGet.GetTextValue("DrugRelevant");
            model.COMMUNICATE_RELEVANT = ajaxGet.GetTextValue("CommunicateRelevant");
            model.EVENT_AFTER_REASON = ajaxGet.GetTextValue("EventAfterReason");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            return model;
        }
        #endregion


    }
}
