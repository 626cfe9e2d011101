/*
 * Serves the AJAX requests behind the administrative-logistics, public-security and "other"
 * adverse event report cards. The constructor reads the "para" request value and runs one handler.
 * Each handler reads form fields through ZYXmlAjaxGet, calls ALogisticsAdverseBLL, and writes its
 * reply through ZYXmlAjaxSend to the stored response. Submit and update fill an
 * ADMIN_ADVERSE_EVENT model, derive its CARD_TYPE from BasisConfig switches and the login
 * permission id, and commit through a Transfer. The search handlers build SQL condition fragments
 * that start with " AND " and pass them to the BLL; SearchData also parks its result in static
 * AbstractSubPage members for Excel export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TelbeTo;
using ZYHISDAL;
using ZYModel;
using ZYBLL.PublicClass;
using System.Data;
using System.Web;
using System.Web.Security;
using ZYUtilTools;
using Model;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using Newtonsoft.Json.Linq;

namespace ZYBLL.ALogisticsAdverse
{
	/// <summary>
	/// One instance handles one request, and all of its work runs from the constructor. Public
	/// handlers can also be called directly, but only after the constructor has set request and
	/// response.
	/// </summary>
	public class BALogisticsAdverse : TelbeTo.AbstractBound
	{
        /// <summary>
        /// Taken from the page in the constructor. Every handler builds its ZYXmlAjaxGet from
        /// request and sends its reply to response, so both must be set before any handler runs.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;


        /// <summary>
        /// base(page) runs before the body, so hisDataObj and LoginPermissionId inherited from
        /// AbstractBound are available to the handlers. The constructor never returns a value to
        /// the caller; replies go out only through response.
        /// </summary>
        public BALogisticsAdverse(AbstractSubPage page)
            : base(page)
		{
            request = page.Request;
            response = page.Response;

			try
			{
				// A missing "para" or a value that matches no case falls through silently, and the
				// client gets no reply at all.
				switch (page.Request.Params["para"])
				{
                    // 提交行政后勤、治安或其他事件
                    case "SubmitData":
                        this.SubmitData();
                        break;

                    // 查询数据
                    case "SearchData":
                        // The static export slots are cleared before searching. If SearchData
                        // throws before it stores a new table, a later export then finds nothing
                        // rather than an earlier search's rows.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        this.SearchData();
                        break;

                    // 作废数据
                    case "CancelData":
                        this.CancelData();
                        break;

                    // 根据卡片编号查询行政后勤、治安或其他事件数据
                    case "SearchDataById":
                        this.SearchDataById();
                        break;

                    // 修改数据
                    case "UpdateData":
                        this.UpdateData();
                        break;

                    // 获取公共秩序类型
                    case "GetPublicOrderEventType":
                        this.GetPublicOrderEventType();
                        break;

                    case "LoadingLogisticsData":
                        this.LoadingLogisticsData();
                        break;
                    case "ALogisticsData":
                        this.ALogisticsData();
                        break;
                    case "GetChildEventType":
                        this.GetChildEventType();
                        break;

                    case "Save":
                        this.Save();
                        break;

                    // 根据卡片编号查询卡片
                    case "GetCardDataByCardIdTL":
                        this.GetCardDataByCardIdTL();
                        break;
				}
			}
			catch (Exception ex)
			{
                // Any exception that escapes a handler is only logged here, with category "2" and
                // this class's name. If the handler had not yet called Send, the client receives
                // no reply.
                ZYHISDAL.ErrorLog.AddErrorLog("2", ex, this.GetType().Name);
			}
		}

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a single-quoted SQL literal,
            // for example a'b becomes a''b. Null passes through as null. Values run through
            // Convert.ToDateTime and re-formatted are not escaped, because their text is rebuilt
            // by the format string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        public void SubmitData()
        {
            // The transaction holder. ExecuteAll decides whether the card is committed, and
            // RollbackTran is called on every failure path below. The BLL here is created without
            // it, unlike in Save.
            Transfer ts = new Transfer();
            IList<MEDICAL_ADVERSE_EVENT_PERSON> list_person = new List<MEDICAL_ADVERSE_EVENT_PERSON>();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            Model.ADMIN_ADVERSE_EVENT modelAdverse = new Model.ADMIN_ADVERSE_EVENT();
            // The new card's key is fetched up front from the BLL, so it is fixed before the model
            // is stored.
            modelAdverse.AUTO_ID = Convert.ToDecimal(bll.GetMaxIdentityKey());
            // The database clock, not the web server clock, gives the day used for both the
            // serial-number lookup and the eight-digit yyyyMMdd part of CARD_NO.
            DateTime serviceTime = DataBaseInfo.GetDataBaseNow();
            string strSerialNumber = string.Empty;
            // "SaveNotSubmit" later overrides whatever state the routing rules pick. "Submit" is
            // the only value that lets the director-control and YX notifications fire.
            string CardState = ajaxGet.GetTextValue("CardState");
            string strLoginUserSysID = ajaxGet.GetTextValue("userId");


            // These four patient identifiers are used only as arguments to SendMessageToZK; they
            // are not stored on the model.
            var zycode = ajaxGet.GetTextValue("ZYCODE");
            var zyid = ajaxGet.GetTextValue("ZYID");
            var mzid = ajaxGet.GetTextValue("MZID");
            var mzcode = ajaxGet.GetTextValue("MZCODE");
            // 配置文件
            var configPageBll = new ConfigPageBLL(this.hisDataObj);
            // ALRadio and PSRadio equal to "0" mean the card goes through the review flow; any
            // other value means a direct report. ALDirector and PSDirector ("2" or "1") pick the
            // sub-rule inside the review flow.
            var _alradio = configPageBll.ConfigXmlSelectNode("BasisConfig", "ALRadio");
            var _psradio = configPageBll.ConfigXmlSelectNode("BasisConfig", "PSRadio");
            var submitTo = ajaxGet.GetTextValue("SubmitTo");
            // Only "7" and "2" get special handling in the routing below; every other permission
            // id is treated as the third group.
            var permissionId = LoginPermissionId;
            var _aldirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "ALDirector");
            var _psdirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "PSDirector");
            // Each of these switches enables its notification only when it is exactly "1".
            var isOpenDzk = configPageBll.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            var isOpenYX = configPageBll.ConfigXmlSelectNode("BasisConfig", "isOpenYX");
            // pageName picks the event type: "ALogistics" gives 3, "PubSecAdverse" gives 4,
            // "OtherAdverse" gives 5. Any other value stores nothing and returns "notok".
            if (ajaxGet.GetTextValue("pageName") == "ALogistics")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 3;//不良事件类型：3行政后勤、4治安、5其他
                // The serial number is requested per day and per event type "3". CARD_NO is the
                // type's prefix, then the date, then this serial, so each type numbers its cards
                // separately each day.
                strSerialNumber = ZYAERSPubClass.GetSerialNumberByAutoId(serviceTime.ToString("yyyy-MM-dd"),"3");
                modelAdverse.CARD_NO = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.行政后勤) + serviceTime.ToString("yyyyMMdd") + strSerialNumber;
                modelAdverse.CARD_NAME = "行政后勤";

                // In the review flow, permission "7" always gets 护士提交 and "2" always gets 科主任待审.
                // Other roles get 护士长待科主任指派 under either of the first two director rules, and 护士提交
                // when neither rule matches. When ALDirector is "2" but SubmitTo is not "1",
                // control falls through to the last branch.
                if (_alradio == "0") // 走审核流程
                {
                    if (_aldirector == "2" && submitTo == "1")  // 提交至科主任审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else if (_aldirector == "1")//如果科主任不审核，护士长提交的卡片直接进入总务处待审核状态,医生提交的卡片直接变为待总务处审核状态
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else//不审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                    }
                }
                else  // 直接上报
                {
                    // With the review flow off, every role gets the direct-report state and no
                    // config value is consulted beyond ALRadio.
                    modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.直接上报);
                }
             
            }
            else if(ajaxGet.GetTextValue("pageName") == "PubSecAdverse")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 4;//不良事件类型：3行政后勤、4治安、5其他
                strSerialNumber = ZYAERSPubClass.GetSerialNumberByAutoId(serviceTime.ToString("yyyy-MM-dd"),"4");
                modelAdverse.CARD_NO = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.治安事件) + serviceTime.ToString("yyyyMMdd") + strSerialNumber;
                modelAdverse.CARD_NAME = "治安事件";

                // Same routing table as the logistics branch, driven by PSRadio and PSDirector
                // instead.
                if (_psradio == "0")
                {
                    if (_psdirector == "2" && submitTo == "1")  // 提交至科主任审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else if (_psdirector == "1")//如果科主任不审核，护士长提交的卡片直接进入总务处待审核状态,医生提交的卡片直接变为待总务处审核状态
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else//不审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                    }
                }
                else  // 直接上报
                {
                    modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.直接上报);
                }
            }
            else if (ajaxGet.GetTextValue("pageName") == "OtherAdverse")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 5;//不良事件类型：其他事件
                strSerialNumber = ZYAERSPubClass.GetSerialNumberByAutoId(serviceTime.ToString("yyyy-MM-dd"),"5");
                modelAdverse.CARD_NO = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.其他事件) + serviceTime.ToString("yyyyMMdd") + strSerialNumber;
                modelAdverse.CARD_NAME = "其他事件";
                // "Other" events ignore both the config switches and the permission id and are
                // always reported directly.
                modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.直接上报);
            }
            else
            {
                // The "nohas" serial is a sentinel checked just below. It skips all field mapping
                // and storage and sends "notok".
                modelAdverse.ADVERSE_EVENT_TYPE = 10000;
                strSerialNumber = "nohas";
            }
            // Runs after routing, so a save-only request ends in 已保存未提交 whatever state the
            // pageName branch chose, including direct report.
            if(CardState=="SaveNotSubmit"){
                modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.已保存未提交);
                modelAdverse.REPORT_DATE = null;
            }
            string strReturn = string.Empty;
            if (strSerialNumber == "nohas")
            {
                strReturn = "notok";

            }
            else
            {
                // An empty or missing HappenDate stores null. Any other text must parse as a date,
                // or Convert.ToDateTime throws before the try below, and the constructor only logs
                // it without sending a reply.
                if (ajaxGet.GetTextValue("HappenDate") == "" || ajaxGet.GetTextValue("HappenDate") == null)
                {
                    modelAdverse.HAPPEN_DATE = null;
                }
                else
                {
                    modelAdverse.HAPPEN_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("HappenDate"));
                }
                modelAdverse.BAN_CI = ajaxGet.GetTextValue("BanCi");
                modelAdverse.HEAD_NAME = ajaxGet.GetTextValue("HeadName");
                // Numeric fields treat an empty value as 0. Non-numeric text throws the same way
                // as a bad HappenDate, before the storage try block.
                modelAdverse.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));
                // The report time comes from the web server clock, while CARD_NO's date came from
                // the database clock.
                modelAdverse.REPORT_DATE = DateTime.Now;
                modelAdverse.DATE_TYPE = ajaxGet.GetTextValue("DateType");
                modelAdverse.EVENT_TOOK_PLACE = ajaxGet.GetTextValue("EventPlaceKind");
                modelAdverse.AFTER_EVENT = ajaxGet.GetTextValue("AfterTheEvents");
                modelAdverse.EVENT_LEVEL = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventLevel")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventLevel"));
                modelAdverse.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));
                modelAdverse.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));
                modelAdverse.CASE_EVENT_HAPPEN = ajaxGet.GetTextValue("CaseOfEventHappen");
                modelAdverse.BAD_EVENT_RESULT = ajaxGet.GetTextValue("BadConsequence");
                modelAdverse.BAD_EVENT_DETAILED = ajaxGet.GetTextValue("HasBadConsequence");
                modelAdverse.MDEICAL_TANGLE = ajaxGet.GetTextValue("MedicalTangle");
                modelAdverse.REMEDIAL_MEASURE = ajaxGet.GetTextValue("RemedialMeasure");
                modelAdverse.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");
                modelAdverse.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");
                modelAdverse.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");
                // The related-person list is rebuilt from the indexed personName0..n fields on
                // every submit. See GetMedicalPerson.
                modelAdverse.EVENT_PERSONS = GetMedicalPerson(ajaxGet);
                modelAdverse.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
                modelAdverse.REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");
                modelAdverse.REPORT_POSITION = ajaxGet.GetTextValue("ReportPosition");
                modelAdverse.OTHER_REPORT_POSITION = ajaxGet.GetTextValue("OtherReporterPostType");
                modelAdverse.REPORT_TITLE = ajaxGet.GetTextValue("ReportTitle");
                modelAdverse.USER_SYS_ID = ajaxGet.GetTextValue("LoginUserSysId");
                modelAdverse.REPORTER = ajaxGet.GetTextValue("LoginUserName");
                modelAdverse.EVENT_TOOK_PLACE_CHILD = ajaxGet.GetTextValue("EventPlaceChild");
                modelAdverse.OTHER_EVENT_TOOK_PLACE = ajaxGet.GetTextValue("otherEventPlace");
                modelAdverse.REPORT_TITLE_CHILD = ajaxGet.GetTextValue("ReportTitleChild");
                modelAdverse.OTHER_REPORT_TITLE = ajaxGet.GetTextValue("otherReportTitle");
                modelAdverse.PAT_IN_DEPT_NAME = ajaxGet.GetTextValue("patInDeptName");
                modelAdverse.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");
                modelAdverse.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
                modelAdverse.SEX_NAME = ajaxGet.GetTextValue("sexName");
                modelAdverse.PAT_AGE = ajaxGet.GetTextValue("patAge");
                modelAdverse.PRSFESSIONAL_LIST = ajaxGet.GetTextValue("professionList");
                modelAdverse.OTHER_PRSFESSIONAL_LIST = ajaxGet.GetTextValue("otherProfessionList");
                modelAdverse.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
                modelAdverse.PUBLIC_ORDER_EVENT_TYPE = ajaxGet.GetTextValue("publicOrderEventType");
                modelAdverse.OTHER_PUBLIC_ORDER_EVENT_TYPE = ajaxGet.GetTextValue("OtherPublicOrderEventType");
                modelAdverse.OTHER_ADVERSE_EVENT_NAME = ajaxGet.GetTextValue("OtherAdverseEventName");
                modelAdverse.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
                modelAdverse.ALOGISTICS_EVENT_TYPE = ajaxGet.GetTextValue("alogistics_event_type_parent");
                modelAdverse.ALOGISTICS_EVENT_TYPE_CHILD = ajaxGet.GetTextValue("select_alogistics_event_type");
                modelAdverse.OTHER_ALOGISTICS_EVENT_TYPE = ajaxGet.GetTextValue("other_alogistics_event_type_parent");
                modelAdverse.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");
                modelAdverse.PAT_NAME = ajaxGet.GetTextValue("patName");
                modelAdverse.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
                modelAdverse.OTHER_EVENT = ajaxGet.GetTextValue("OtherEvent");
                modelAdverse.INPEOPLE = ajaxGet.GetTextValue("InPeople");
                modelAdverse.INFORMPEOPLE = ajaxGet.GetTextValue("InformPeople");
                modelAdverse.RELEVANT_FACTOR = ajaxGet.GetTextValue("RelevantFactor");
                modelAdverse.JTRELEVANT_FACTOR = ajaxGet.GetTextValue("JTRelevantFactor");
                modelAdverse.MANAGE_CASE = ajaxGet.GetTextValue("ManageCase");
				// Both values go to AddAlogAndChildData unchanged, so the BLL sees the conversion
				// context even when the branch below does not fire.
				var pageType = ajaxGet.GetTextValue("pageType");
				var historyCardNo = ajaxGet.GetTextValue("history_card_no");
                // Converting a card from an earlier one needs both pageType
                // "TransferCardTypeByCardNo" and a non-empty history_card_no. CONVERT_CARD_FROM
                // then records the source number and the conversion time. REPORT_DATE is taken
                // from the request's ReportDate, or set to null when that is empty, replacing the
                // current time set above.
                if(ajaxGet.GetTextValue("pageType") == "TransferCardTypeByCardNo" && !string.IsNullOrEmpty(ajaxGet.GetTextValue("history_card_no")))
                {
                    //原卡UPDATE添加原上报时间
                    modelAdverse.CONVERT_CARD_FROM = "由" + ajaxGet.GetTextValue("history_card_no") + "转成,转换时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    string reportDate = ajaxGet.GetTextValue("ReportDate");
                    if (!string.IsNullOrEmpty(reportDate))
                    {
                        modelAdverse.REPORT_DATE = Convert.ToDateTime(reportDate);
                    }
                    else
                    {
                        modelAdverse.REPORT_DATE = null;
                    }
                }
                else
                {
                    // An ordinary submission stores an empty string rather than null in
                    // CONVERT_CARD_FROM.
                    modelAdverse.CONVERT_CARD_FROM = "";
                }

                bool _Result;
                DataSet sentryDataSet; //卡片信息
                try
                {
                    // The card is stored first, then read back by CARD_NO with "all". The reread
                    // DataSet is used only to build the JSON for SendMessageToZK. If either call
                    // throws, the outer catch rolls back and sends "notok".
                    _Result = bll.AddAlogAndChildData(modelAdverse, pageType, historyCardNo);
                    sentryDataSet = bll.GetList(" AND A.CARD_NO='" + modelAdverse.CARD_NO + "'", "all");
                    if (_Result)
                    {
                        // Only a successful ExecuteAll counts as success. The reply "ok,<CARD_NO>"
                        // hands the generated number back to the client.
                        if (ts.ExecuteAll())
                        {
                            strReturn = "ok," + modelAdverse.CARD_NO;
                            // Notifications run inside their own try with an empty catch. A
                            // failure while messaging, such as a malformed AlDeptId value, leaves
                            // the reply as "ok" and does not undo the committed card.
                            try
                            {
                                ProcessPageBLL processPageBll = new ProcessPageBLL(hisDataObj);
                                // The phone message with code "9" goes out after every committed
                                // insert, including save-only cards. The messages below also
                                // require CardState "Submit".
                                processPageBll.SendMessageToPhone("9"); //处置组短信提醒
                                if (isOpenDzk == "1")
                                {
                                    //上报送医务科，涉及到医生并且有患者信息的单子才发消息给导子控
                                    if (CardState == "Submit")
                                    {
                                        // A director-control message needs isOpenDZK "1", a real
                                        // submission and a non-empty patient name. The reread card
                                        // table is converted with GetJsonByDataTableDZK and sent
                                        // tagged "AL".
                                        if (modelAdverse.PAT_NAME != "")
                                        {
                                            // Tables[0] of the reread DataSet. If the table is
                                            // null, an empty JSON string is sent instead.
                                            DataTable sentryDataTable = sentryDataSet.Tables[0];
                                            string strJsonDZK = "";
                                            if (sentryDataTable != null)
                                            {
                                                strJsonDZK = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(sentryDataTable);
                                            }

                                            processPageBll.SendMessageToZK(modelAdverse.USER_SYS_ID,
                                                modelAdverse.REPORTER,
                                                strLoginUserSysID,
                                                "",
                                                modelAdverse.PAT_NAME,
                                                modelAdverse.SEX_NAME,
                                                modelAdverse.PAT_AGE,
                                                mzid,
                                                zyid,
                                                zycode,
                                                mzcode,
                                                "AL",
                                                strJsonDZK);
                                        }
                                    }


                                }
                                if (isOpenYX == "1")
                                {
                                    //上报送医务科，或者给预设的科长提交到总务处，给预设的科长提交到科室
                                    if (CardState == "Submit")
                                    {
                                        Transfer reTs = new Transfer();
                                        MedicalNurseEvent.MedicalNurseEventBLL bll1 = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                                        DataSet dsMen = null;
                                        string strMessaggeType = "";
                                        // Recipients depend on the page and the review switch. In
                                        // the review flow the AlDeptId config value is split on
                                        // ';' and its second segment on ',', so a value "a;11,12"
                                        // yields the ids "11" and "12" for getDeptId and
                                        // SearchDeptName. Otherwise SearchDeptUser supplies the
                                        // recipients.
                                        if (ajaxGet.GetTextValue("pageName") == "ALogistics")
                                        {
                                            if (_alradio == "0")
                                            {
                                                string strDept1 = configPageBll.ConfigXmlSelectNode("BasisConfig", "AlDeptId");
                                                string[] sArry = strDept1.Split(';');
                                                string strRes = sArry[1];
                                                string[] sArry1 = strRes.Split(',');
                                                string myDeptId = bll1.getDeptId(sArry1);
                                                dsMen = bll1.SearchDeptName(myDeptId);
                                                strMessaggeType = "新上报一条【行政后勤】不良事件";
                                            }
                                            else
                                            {
                                                dsMen = bll1.SearchDeptUser();
                                                strMessaggeType = "新上报一条【行政后勤】不良事件";
                                            }
                                        }
                                        else if (ajaxGet.GetTextValue("pageName") == "PubSecAdverse")
                                        {
                                            if (_psradio == "0")
                                            {
                                                // The public-security review branch reads the same
                                                // AlDeptId key as the logistics branch. A value
                                                // without ';' throws here, and the empty catch above
                                                // absorbs it.
                                                string strDept1 = configPageBll.ConfigXmlSelectNode("BasisConfig", "AlDeptId");
                                                string[] sArry = strDept1.Split(';');
                                                string strRes = sArry[1];
                                                string[] sArry1 = strRes.Split(',');
                                                string myDeptId = bll1.getDeptId(sArry1);
                                                dsMen = bll1.SearchDeptName(myDeptId);
                                                strMessaggeType = "新上报一条【治安】不良事件";
                                            }
                                            else
                                            {
                                                dsMen = bll1.SearchDeptUser();
                                                strMessaggeType = "新上报一条【治安】不良事件";
                                            }
                                        }
                                        else if (ajaxGet.GetTextValue("pageName") == "OtherAdverse")
                                        {
                                            // "Other" events always go to the SearchDeptUser
                                            // recipients, whatever the config switches say.
                                            dsMen = bll1.SearchDeptUser();
                                            strMessaggeType = "新上报一条【其他】不良事件";
                                        }
                                        else
                                        {
                                            modelAdverse.ADVERSE_EVENT_TYPE = 10000;
                                            strSerialNumber = "nohas";
                                        }
                                        // The recipient DataSet and message text chosen above are
                                        // passed on together with the reporter and department
                                        // taken from the model.
                                        processPageBll.SendMessageToYX(
                                            modelAdverse.USER_SYS_ID,
                                            modelAdverse.REPORTER,
                                            modelAdverse.PAT_IN_HOS_CODE,
                                            modelAdverse.REPORT_DEPT_NAME,
                                            modelAdverse.REPORT_DEPT_ID,
                                            dsMen,
                                            strMessaggeType);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else
                        {
                            // A failed commit sets "notok" and then throws, so the outer catch
                            // also runs RollbackTran. The reply stays "notok".
                            strReturn = "notok";
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        // When the BLL reports failure without throwing, the transaction is rolled
                        // back and no notification is sent.
                        ts.RollbackTran();
                        strReturn = "notok";
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from storing, rereading or committing ends in a rollback and
                    // "notok". The exception itself is not logged here.
                    ts.RollbackTran();
                    strReturn = "notok";
                }
            }
            // Every path that reaches this line sends exactly one "result" value: "ok,<card no>"
            // or "notok".
            ajaxSend.AddTextParam("result", strReturn);
            ajaxSend.Send(response);

        }



        /// <summary>
        /// 行政后勤、治安和其他不良事件查询
        /// </summary>
        public void SearchData()
        {
            StringBuilder strSB = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            // pageType picks the condition builder: "CheckDetail" uses QueryDetailTerm,
            // "CheckDetailData" uses CheckDetailDataForAllHos, and anything else uses
            // QueryCommonTerm.
            var type = ajaxGet.GetTextValue("pageType");
			// Passed as the second argument of GetList, where other callers in this class pass
			// "all".
			var overTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");
			if (type == "CheckDetail")
            {
                strSB = QueryDetailTerm(ajaxGet);
            }
            else if (type == "CheckDetailData")
            {
                strSB = this.CheckDetailDataForAllHos(ajaxGet);
            }
            else
            {
                strSB = QueryCommonTerm(ajaxGet);
            }
            // The builder's fragment, which starts with " AND ", is handed straight to GetList as
            // extra conditions.
            DataSet ds = bll.GetList(strSB.ToString(),overTimeDeal);
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]);
            // The table and the client's excelColumns list are stored in static AbstractSubPage
            // members, so each search replaces what an export would return.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", strJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// The date bounds are inclusive whole days. Each bound gets its own time part, 00:00:00
        /// for the begin date and 23:59:59 for the end date, before to_date. An empty or null bound
        /// adds no condition. An unknown pageName adds no type filter, so all event types match.
        /// </summary>
        public StringBuilder QueryCommonTerm(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strSB = new StringBuilder();
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string strPageName = ajaxGet.GetTextValue("pageName");
            if (beginDate != "" && beginDate != null)
            {
                strSB.Append(" AND A.REPORT_DATE>=to_date('" + EscapeSql(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endDate != "" && endDate != null)
            {
                strSB.Append(" AND A.REPORT_DATE<=to_date('" + EscapeSql(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (strPageName == "ALogistics")
            {
                strSB.Append("  AND A.ADVERSE_EVENT_TYPE=3");
            }
            if (strPageName == "PubSecAdverse")
            {
                strSB.Append("  AND A.ADVERSE_EVENT_TYPE=4");
            }
            if (strPageName == "OtherAdverse")
            {
                strSB.Append("  AND A.ADVERSE_EVENT_TYPE=5");
            }
            // The fragment ends with ORDER BY, so it must remain the last part of any WHERE clause
            // it is appended to. Cancelled cards (CANCEL_DATA not 0) are always excluded.
            strSB.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            return strSB;
        }

        public StringBuilder QueryDetailTerm(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strSB = new StringBuilder();
            // Escaped once here and reused by every query_type_select case below. The other
            // request values are escaped, or parsed as dates, where they are used.
            string common_value = EscapeSql(ajaxGet.GetTextValue("detail_common_value"));
            // The query_term format depends on query_type: "begin_end" for 0, "yyyy-MM" for 1,
            // "year_quarter" for 2, "year_half" for 3, and a bare year for 4.
            string text_value = ajaxGet.GetTextValue("query_term");
            string query_type = ajaxGet.GetTextValue("query_type");
            string query_type_select = ajaxGet.GetTextValue("query_type_select");
            string pageName = ajaxGet.GetTextValue("pageName");
            switch (pageName)
            {
                case "ALogistics":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=3");
                    break;
                case "PubSecAdverse":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=4");
                    break;
                case "OtherAdverse":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=5");
                    break;
            }
            switch (query_type)
            {
                // Types 0, 2 and 3 split query_term on '_' and read index 1, so a term with no
                // underscore throws IndexOutOfRange. The end bound is applied only when the
                // separate text_end_date field is non-empty, yet its value comes from the term's
                // second part.
                case "0":
                    if (!string.IsNullOrEmpty(text_value.Split('_')[0]))
                    {
                        strSB.Append("  AND A.REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(text_value.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                    }
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("text_end_date")))
                    {
                        // The end date is moved forward one day and compared with '<', so the
                        // whole end day is included. An end part X gives REPORT_DATE < X+1 at
                        // 00:00:00.
                        strSB.Append("  AND A.REPORT_DATE<TO_DATE('" + Convert.ToDateTime(text_value.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                    }
                    break;
                case "1":
                    if (!string.IsNullOrEmpty(text_value))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + EscapeSql(text_value) + "'");
                    }
                    break;
                case "2":
                    // A quarter filter needs both the year and the quarter. If either part is
                    // empty, no date condition is added at all.
                    bool IsQuarterNullValue =string.IsNullOrEmpty(text_value.Split('_')[0]) || string.IsNullOrEmpty(text_value.Split('_')[1]);
                    if (!IsQuarterNullValue)
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + EscapeSql(text_value.Split('_')[1]) + "'");
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSql(text_value.Split('_')[0]) + "'");
                    }
                    break;
                case "3":
                    // Half "1" limits the months to 1–6 and half "2" to 7–12; any other value adds
                    // no month limit. The year, when present, is added on its own, so "Y_2" yields
                    // months 7–12 of year Y.
                    bool IshalfYearNullValue = string.IsNullOrEmpty(text_value.Split('_')[1]) || text_value.Split('_')[1] != "1";
                    if (!IshalfYearNullValue)
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'MM') >=1");
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'MM') <=6");
                    }
                    else if (!string.IsNullOrEmpty(text_value.Split('_')[1]) && text_value.Split('_')[1] == "2")
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'MM') >=7");
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'MM') <=12");
                    }
                    if (!string.IsNullOrEmpty(text_value.Split('_')[0]))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSql(text_value.Split('_')[0]) + "'");
                    }
                    break;
                case "4":
                    if (!string.IsNullOrEmpty(text_value))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSql(text_value) + "'");
                    }
                    break;
            }
            // Only one extra column is filtered, chosen by query_type_select. An empty
            // common_value adds nothing. For "7" the column depends on pageName, and any page
            // other than logistics or public security uses OTHER_ADVERSE_EVENT_NAME.
            switch (query_type_select)
            {
                case "1":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.REPORT_DEPT_ID='" + common_value + "'");
                    }
                    break;
                case "2":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.DATE_TYPE='" + common_value + "'");
                    }
                    break;
                case "3":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.EVENT_TOOK_PLACE='" + common_value + "'");
                    }
                    break;
                case "4":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.EVENT_LEVEL='" + common_value + "'");
                    }
                    break;
                case "5":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.BAD_EVENT_RESULT='" + common_value + "'");
                    }
                    break;
                case "6":
                    if (!string.IsNullOrEmpty(common_value))
                    {
                        strSB.Append(" AND A.MDEICAL_TANGLE='" + common_value + "'");
                    }
                    break;
                case "7":
                    if (pageName == "ALogistics")
                    {
                        if (!string.IsNullOrEmpty(common_value))
                        {
                            strSB.Append(" AND A.ALOGISTICS_EVENT_TYPE='" + common_value + "'");
                        }
                    }
                    else if (pageName == "PubSecAdverse")
                    {
                        if (!string.IsNullOrEmpty(common_value))
                        {
                            strSB.Append(" AND A.PUBLIC_ORDER_EVENT_TYPE='" + common_value + "'");
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(common_value))
                        {
                            strSB.Append(" AND A.OTHER_ADVERSE_EVENT_NAME='" + common_value + "'");
                        }
                    }
                    break;
            }
            strSB.Append(" AND A.CANCEL_DATA=0");
            // 补记的卡片不查询（行政后勤、治安）
            strSB.Append(" AND A.CARD_TYPE NOT IN (10,30) ");
            return strSB;

        }


        /// <summary>
        /// Builds the drill-down conditions for a statistics cell. The filters combine the card
        /// state, a date window on either the report date or the processing date, the event type,
        /// the reporting department or position, the event grade, the overdue reporting time, the
        /// rejection reason and the reporter. All values come from the request.
        /// </summary>
        public StringBuilder CheckDetailDataForAllHos(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strSB = new StringBuilder();
            string pageName = ajaxGet.GetTextValue("pageName");
            string textValue = ajaxGet.GetTextValue("query_term");
            string queryTypeSelect = ajaxGet.GetTextValue("query_type_select");
            string repDeptId = ajaxGet.GetTextValue("hid_report_dept_id");
            string eventGrate = ajaxGet.GetTextValue("event_grate");
            string grateTitleName = ajaxGet.GetTextValue("grate_title_name");
            string selectType = ajaxGet.GetTextValue("select_Type");
            string cardState = ajaxGet.GetTextValue("cardState");
            string strOverTime = ajaxGet.GetTextValue("OverTime");
            string strUnPassReason = ajaxGet.GetTextValue("UnPassReason");
            string strLoginUserSysId = ajaxGet.GetTextValue("reportUserSysId");

            //判断是否有卡片状态这个搜索项
            if (!string.IsNullOrEmpty(cardState) && cardState != "undefined")
            {
                if (cardState == "6")  // 处理完毕
                {
                    strSB.Append(" AND A.CARD_TYPE IN (3,6)");
                }
                else
                {
                    strSB.Append(" AND A.CARD_TYPE='" + EscapeSql(cardState) + "'");
                }
            }
            // 判断时间类型
            if (selectType == "0")  // 发卡日期
            {
                // 自定义日期
                if (queryTypeSelect == "undefined")
                {
                    strSB.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(textValue.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (queryTypeSelect == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(textValue.Split('_')[0]))
                    {
                        strSB.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(textValue.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(textValue.Split('_')[1]))
                    {
                        strSB.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(textValue.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                // 月
                else if (queryTypeSelect == "Month")
                {
                    string queryMonth = textValue;
                    if (!string.IsNullOrEmpty(queryMonth))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + EscapeSql(queryMonth) + "'");
                    }
                }
                // 季度
                else if (queryTypeSelect == "Quarter")
                {
                    string queryYear = textValue.Split('_')[0];
                    string queryQuarter = textValue.Split('_')[1];
                    if (!string.IsNullOrEmpty(queryYear) && !string.IsNullOrEmpty(queryQuarter))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + EscapeSql(queryQuarter) + "'");
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSql(queryYear) + "'");
                    }
                } // 判断年 
                else if (queryTypeSelect == "Year")
                {
                    string queryYear = textValue;
                    if (!string.IsNullOrEmpty(queryYear))
                    {
                        strSB.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSql(queryYear) + "'");
                    }
                }
            }
            // 已完结
            else
            {
                // The period cases mirror the report-date branch but use L.PROCESSE_DATE. An
                // "undefined" selector adds no date condition in this branch.
                if (queryTypeSelect == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(textValue.Split('_')[0]))
                    {
                        strSB.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textValue.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(textValue.Split('_')[1]))
                    {
                        strSB.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textValue.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                // 月
                else if (queryTypeSelect == "Month")
                {
                    string queryMonth = textValue;
                    if (!string.IsNullOrEmpty(queryMonth))
                    {
                        strSB.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + EscapeSql(queryMonth) + "'");
                    }
                }
                // 季度
                else if (queryTypeSelect == "Quarter")
                {
                    string queryYear = textValue.Split('_')[0];
                    string queryQuarter = textValue.Split('_')[1];
                    if (!string.IsNullOrEmpty(queryYear) && !string.IsNullOrEmpty(queryQuarter))
                    {
                        strSB.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + EscapeSql(queryQuarter) + "'");
                        strSB.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + EscapeSql(queryYear) + "'");
                    }
                } // 判断年 
                else if (queryTypeSelect == "Year")
                {
                    string queryYear = textValue;
                    if (!string.IsNullOrEmpty(queryYear))
                    {
                        strSB.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + EscapeSql(queryYear) + "'");
                    }
                }

                strSB.Append(" AND A.CARD_TYPE IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }

            // 上报类表
            switch (pageName)
            {
                case "ALogistics":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=3");
                    break;
                case "PubSecAdverse":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=4");
                    break;
                case "OtherAdverse":
                    strSB.Append(" AND A.ADVERSE_EVENT_TYPE=5");
                    break;
            }
            // 上报科室
            if (repDeptId == "-1")  // 表示上报职业
            {
                if (!string.IsNullOrEmpty(eventGrate))
                {
                    strSB.Append(" AND A.REPORT_POSITION='" + EscapeSql(eventGrate) + "'");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(repDeptId))
                {
                    strSB.Append("  AND A.REPORT_DEPT_ID='" + EscapeSql(repDeptId) + "'");
                }
                // 事件等级$根节点,即Ⅰ^Ⅱ^Ⅲ
                if (!string.IsNullOrEmpty(eventGrate) && (eventGrate == "6" || eventGrate == "7" || eventGrate == "8"))
                {
                    strSB.Append(" AND A.EVENT_LEVEL='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(eventGrate))
                    {
                        strSB.Append(" AND A.EVENT_LEVEL='" + EscapeSql(eventGrate) + "'");
                    }
                }
                // 事件等级$子节点,即轻、中、重
                if (grateTitleName == "all")
                {
                    // 不需要加条件
                }
                else if (grateTitleName == "1")
                {
                    strSB.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                }
                else if (grateTitleName == "2")
                {
                    strSB.Append(" AND A.REPORT_POSITION=3 ");
                }
                else
                {
                    if (!string.IsNullOrEmpty(grateTitleName) && grateTitleName == "轻度")
                    {
                        strSB.Append(" AND A.EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grateTitleName) && grateTitleName == "中度")
                    {
                        strSB.Append(" AND A.EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grateTitleName) && grateTitleName == "重度")
                    {
                        strSB.Append(" AND A.EVENT_GRATE_CHILD='8'");
                    }
                }
            }
            // Only when the state filter asks for 30 are types 10 and 30 kept. Every other request
            // excludes them.
            if (cardState != "30")
            {
                strSB.Append("  AND A.CARD_TYPE NOT IN (10,30)");
            }
            //查询逾期
            if (!string.IsNullOrEmpty(strOverTime))
            {
                // (REPORT_DATE - HAPPEN_DATE) is a day count. Times 86400 and rounded, it gives
                // seconds, and divided by 3600 it gives hours. A gap of 1.5 days gives 129600 s
                // and 36 h, which matches OverTime "1" (more than 24 h) but not "2" (more than 48
                // h).
                if (strOverTime == "1")
                {
                    strSB.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - HAPPEN_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (strOverTime == "2")
                {
                    strSB.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - HAPPEN_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }
            // The rejection reason is a substring match against alias X. The client placeholders
            // "undefined" and "null" are ignored.
            if (!string.IsNullOrEmpty(strUnPassReason) && strUnPassReason != "undefined" && strUnPassReason != "null")
            {
                strSB.Append(" and X.UNPASS_REASON LIKE '%" + EscapeSql(strUnPassReason) + "%'");
            }
            strSB.Append("  AND A.CANCEL_DATA = 0  ");
            //按填卡人查
            if (!string.IsNullOrEmpty(strLoginUserSysId) && strLoginUserSysId != "undefined" && strLoginUserSysId != "null")
            {
                strSB.Append(" AND A.USER_SYS_ID= '" + EscapeSql(strLoginUserSysId) + "'");
            }
            return strSB;

        }


        /// <summary>
        /// 作废卡片
        /// </summary>
        public void CancelData()
        {
            StringBuilder strSB = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            // The card id is passed to DeleteList unchanged. The reply carries only "ok" or
            // "notok" from the BLL's boolean result.
            var cardId = ajaxGet.GetTextValue("cardId");
            bool isSuccess = bll.DeleteList(cardId);
            ajaxSend.AddTextParam("result", isSuccess ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据卡片编号查询行政后勤、治安或其他事件数据
        /// </summary>
        public void SearchDataById()
        {
            StringBuilder strSB = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            MedicalNurseEvent.MedicalNurseEventBLL bllPerson = new MedicalNurseEvent.MedicalNurseEventBLL(this.hisDataObj);
            string strCardId = ajaxGet.GetTextValue("cardId");
            // An empty id appends the always-false "1=5", so GetList returns no rows and the reply
            // is result "0" instead of every card.
            if (strCardId != "" && strCardId != null)
            {
                strSB.Append(" AND A.CARD_NO='" + EscapeSql(strCardId) + "'");
            }
            else
            {
                strSB.Append(" AND 1=5");
            }
            DataSet ds = bll.GetList(strSB.ToString(), "all");

            // result "0" means the card was not found. In that case the person lookup is skipped
            // and no lists are sent.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                // Related persons are looked up through MedicalNurseEventBLL by MEDICAL_CARD_NO.
                // Their presence is reported separately in result_client (0 or 1), so a card with
                // no persons still answers result "1".
                DataSet dsPerson = bllPerson.GetPersonList(" AND MEDICAL_CARD_NO='" + EscapeSql(strCardId) + "'");
                if (dsPerson == null || dsPerson.Tables[0] == null || dsPerson.Tables[0].Rows.Count <= 0)
                {
                    ajaxSend.AddTextParam("result_client", "0");
                }
                else
                {
                    ajaxSend.AddTextParam("result_client", "1");
                    ajaxSend.AddCollectParam("list_client", dsPerson.Tables[0]);
                }
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public void UpdateData()
        {
            string strReturn = string.Empty;
            Transfer ts = new Transfer();
            IList<MEDICAL_ADVERSE_EVENT_PERSON> list_person = new List<MEDICAL_ADVERSE_EVENT_PERSON>();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            Model.ADMIN_ADVERSE_EVENT modelAdverse = new Model.ADMIN_ADVERSE_EVENT();
            // In this handler CardState carries a numeric state code rather than the "Submit" or
            // "SaveNotSubmit" words that SubmitData uses.
            string CardState = ajaxGet.GetTextValue("CardState");
            string permissionId = LoginPermissionId;
            // Compared with LoginUserSysId further down. A state "23" update adds process data
            // only when this id differs from the card's stored reporter id.
            var userSysId = ajaxGet.GetTextValue("userId");

            if (ajaxGet.GetTextValue("pageName") == "ALogistics")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 3;//不良事件类型：3行政后勤、4治安、5其他
                modelAdverse.CARD_NAME = "行政后勤";
            }
            else if (ajaxGet.GetTextValue("pageName") == "PubSecAdverse")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 4;//不良事件类型：3行政后勤、4治安、5其他
                modelAdverse.CARD_NAME = "治安事件";
            }
            else if (ajaxGet.GetTextValue("pageName") == "OtherAdverse")
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 5;//不良事件类型：3行政后勤、4治安、5其他
                modelAdverse.CARD_NAME = "其他事件";
            }
            else
            {
                modelAdverse.ADVERSE_EVENT_TYPE = 10000;//不良事件类型：3行政后勤、4治安、5其他
            }
            // The existing card number identifies the row to update. No new number or serial is
            // generated.
            modelAdverse.CARD_NO = ajaxGet.GetTextValue("cardId");
            if (ajaxGet.GetTextValue("HappenDate") == "" || ajaxGet.GetTextValue("HappenDate") == null)
            {
                modelAdverse.HAPPEN_DATE = null;
            }
            else
            {
                modelAdverse.HAPPEN_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("HappenDate"));
            }
            modelAdverse.BAN_CI = ajaxGet.GetTextValue("BanCi");
            modelAdverse.HEAD_NAME = ajaxGet.GetTextValue("HeadName");
            // The requested state becomes CARD_TYPE unless the routing below replaces it. Empty or
            // non-numeric text throws here, before the try, so the constructor logs the error and
            // no reply is sent.
            modelAdverse.CARD_TYPE = Convert.ToDecimal(ajaxGet.GetTextValue("CardState"));
            modelAdverse.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");
            modelAdverse.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");
            modelAdverse.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");
            modelAdverse.DATE_TYPE = ajaxGet.GetTextValue("DateType");
            modelAdverse.EVENT_TOOK_PLACE = ajaxGet.GetTextValue("EventPlaceKind");
            modelAdverse.AFTER_EVENT = ajaxGet.GetTextValue("AfterTheEvents");
            modelAdverse.EVENT_LEVEL = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventLevel")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventLevel"));
            modelAdverse.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));
            modelAdverse.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));
            modelAdverse.CASE_EVENT_HAPPEN = ajaxGet.GetTextValue("CaseOfEventHappen");
            modelAdverse.BAD_EVENT_RESULT = ajaxGet.GetTextValue("BadConsequence");
            modelAdverse.BAD_EVENT_DETAILED = ajaxGet.GetTextValue("HasBadConsequence");
            modelAdverse.MDEICAL_TANGLE = ajaxGet.GetTextValue("MedicalTangle");
            modelAdverse.REMEDIAL_MEASURE = ajaxGet.GetTextValue("RemedialMeasure");
            modelAdverse.EVENT_PERSONS = GetMedicalPerson(ajaxGet);
            modelAdverse.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            modelAdverse.REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");
            modelAdverse.REPORT_POSITION = ajaxGet.GetTextValue("ReportPosition");
            modelAdverse.OTHER_REPORT_POSITION = ajaxGet.GetTextValue("OtherReporterPostType");
            modelAdverse.REPORT_TITLE = ajaxGet.GetTextValue("ReportTitle");
            modelAdverse.PAT_NAME = ajaxGet.GetTextValue("patName");
            modelAdverse.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
            modelAdverse.OTHER_EVENT = ajaxGet.GetTextValue("OtherEvent");
            modelAdverse.INPEOPLE = ajaxGet.GetTextValue("InPeople");
            modelAdverse.INFORMPEOPLE = ajaxGet.GetTextValue("InformPeople");
            modelAdverse.RELEVANT_FACTOR = ajaxGet.GetTextValue("RelevantFactor");
            modelAdverse.JTRELEVANT_FACTOR = ajaxGet.GetTextValue("JTRelevantFactor");
            modelAdverse.MANAGE_CASE = ajaxGet.GetTextValue("ManageCase");
            modelAdverse.EVENT_TOOK_PLACE_CHILD = ajaxGet.GetTextValue("EventPlaceChild");
            modelAdverse.OTHER_EVENT_TOOK_PLACE = ajaxGet.GetTextValue("otherEventPlace");
            modelAdverse.REPORT_TITLE_CHILD = ajaxGet.GetTextValue("ReportTitleChild");
            modelAdverse.OTHER_REPORT_TITLE = ajaxGet.GetTextValue("otherReportTitle");
            modelAdverse.PAT_IN_DEPT_NAME = ajaxGet.GetTextValue("patInDeptName");
            modelAdverse.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            modelAdverse.SEX_NAME = ajaxGet.GetTextValue("sexName");
            modelAdverse.PAT_AGE = ajaxGet.GetTextValue("patAge");
            modelAdverse.PRSFESSIONAL_LIST = ajaxGet.GetTextValue("professionList");
            modelAdverse.OTHER_PRSFESSIONAL_LIST = ajaxGet.GetTextValue("otherProfessionList");
            modelAdverse.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            modelAdverse.PUBLIC_ORDER_EVENT_TYPE = ajaxGet.GetTextValue("publicOrderEventType");
            modelAdverse.OTHER_PUBLIC_ORDER_EVENT_TYPE = ajaxGet.GetTextValue("OtherPublicOrderEventType");
            modelAdverse.OTHER_ADVERSE_EVENT_NAME = ajaxGet.GetTextValue("OtherAdverseEventName");
            modelAdverse.ALOGISTICS_EVENT_TYPE = ajaxGet.GetTextValue("alogistics_event_type_parent");
            modelAdverse.ALOGISTICS_EVENT_TYPE_CHILD = ajaxGet.GetTextValue("select_alogistics_event_type");
            modelAdverse.OTHER_ALOGISTICS_EVENT_TYPE = ajaxGet.GetTextValue("other_alogistics_event_type_parent");
            modelAdverse.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");
            modelAdverse.REPORTER = ajaxGet.GetTextValue("LoginUserName");
            // The report time is reset to the web server's current time on every update.
            modelAdverse.REPORT_DATE = DateTime.Now;
            modelAdverse.USER_SYS_ID = ajaxGet.GetTextValue("LoginUserSysId");

            // 配置文件
            var configPageBll = new ConfigPageBLL(this.hisDataObj);
            var _alradio = configPageBll.ConfigXmlSelectNode("BasisConfig", "ALRadio");
            var _psradio = configPageBll.ConfigXmlSelectNode("BasisConfig", "PSRadio");
            var submitTo = ajaxGet.GetTextValue("SubmitTo");
            var _aldirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "ALDirector");
            var _psdirector = configPageBll.ConfigXmlSelectNode("BasisConfig", "PSDirector");

            if (ajaxGet.GetTextValue("pageName") == "ALogistics")
            {
                // Routing is recomputed only when the review flow is on and the requested state is
                // "2"; otherwise the requested state stands. Unlike SubmitData, the
                // no-director-rule branch gives every role 护士提交.
                if (_alradio == "0" && CardState == "2") // 走审核流程
                {
                    if (_aldirector == "2" && submitTo == "1")  // 提交至科主任审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else if (_aldirector == "1")//如果科主任不审核，护士长提交的卡片直接进入总务处待审核状态,医生提交的卡片直接变为待总务处审核状态
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else//不审核
                    {
                        modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                    }
                }
            }
            else if (ajaxGet.GetTextValue("pageName") == "PubSecAdverse")
            {
               
                // Same rule for public-security cards, driven by PSRadio and PSDirector. "Other"
                // cards never have their requested state changed.
                if (_psradio == "0" && CardState == "2")
                {
                    if (_psdirector == "2" && submitTo == "1")  // 提交至科主任审核
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else if (_psdirector == "1")//如果科主任不审核，护士长提交的卡片直接进入总务处待审核状态,医生提交的卡片直接变为待总务处审核状态
                    {
                        if (permissionId == "7")
                        {
                            // 如果是护士提交的，不良事件报告卡状态为护士提交
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                        }
                        else if (permissionId == "2")
                        {
                            //涉及医生提交的卡片状态变为科主任待审核状态
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.科主任待审);
                        }
                        else
                        {
                            //其他人员提交的卡片状态变为待科主任指派
                            modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士长待科主任指派);
                        }
                    }
                    else//不审核
                    {
                        modelAdverse.CARD_TYPE = Convert.ToDecimal(ReportCardState.护士提交);
                    }
                }
            }
            try
            {
                // 更新行政后勤、治安、其他不良卡片
                bool _Result = bll.UpdateAlogAndChildData(modelAdverse);
                bool upRes = false;
                bool addProRes = false;
                if (!string.IsNullOrEmpty(CardState))  //补记
                {
                    //主要针对点击补报的时候，进行状态的修改;旧卡作废,并记录该卡片作废;没有处理状态

                    if (CardState == "10" || CardState == "2")
                    {
                        upRes = bll.UpdateCardState(modelAdverse.CARD_NO, 10, Convert.ToDecimal(modelAdverse.CARD_TYPE), ajaxGet.GetTextValue("LoginUserName"), "", "");
                    }


                    // Process data is added only after a successful update, and then only in two
                    // cases: state "23" where the request's userId differs from the card's
                    // LoginUserSysId, or state "2" where the state update succeeded.
                    if (_Result && ((CardState == "23" && modelAdverse.USER_SYS_ID != userSysId) || (CardState=="2" && upRes)))     //只有专科科长报告不良事件，此部分才执行
                    {
                        addProRes = bll.AddProcessDataWhenAddCard(modelAdverse);
                    }
                }
                // The state-change and process-data results do not affect the reply; a failure
                // there can still answer "ok".
                if (_Result)
                {
                    if (ts.ExecuteAll())
                    {
                        strReturn = "ok";
                    }
                    else
                    {
                        strReturn = "notok";
                        // Throwing after "notok" sends control to the catch below, which rolls
                        // back the transaction.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    ts.RollbackTran();
                    strReturn = "notok";
                }
            }
            catch (Exception )
            {
                ts.RollbackTran();
                strReturn = "notok";
            }
            ajaxSend.AddTextParam("result", strReturn);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取事件相关人员信息
        /// </summary>
        private IList<MEDICAL_ADVERSE_EVENT_PERSON> GetMedicalPerson(ZYXmlAjaxGet ajaxGet)
        {
            // Rows come from indexed fields 0..personCount-1. A count of 2 reads personName0 and
            // personName1, and so on. An empty count gives an empty list; non-numeric text throws.
            IList<MEDICAL_ADVERSE_EVENT_PERSON> list_person = new List<MEDICAL_ADVERSE_EVENT_PERSON>();
            decimal countPerson = string.IsNullOrEmpty(ajaxGet.GetTextValue("personCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("personCount"));
            for (int i = 0; i < countPerson; i++)
            {
                MEDICAL_ADVERSE_EVENT_PERSON model = new MEDICAL_ADVERSE_EVENT_PERSON();
                model.PERSON_NAME = ajaxGet.GetTextValue("personName" + i);
                model.NRSELEVENT = ajaxGet.GetTextValue("NurseLevent" + i);
                model.PERSON_DEPT_NAME = ajaxGet.GetTextValue("personDeptName" + i);
                model.PERSON_DEPT_ID = ajaxGet.GetTextValue("personDeptId" + i);
                // The numeric person fields default to 0 when empty. PERSON_STATE_ID and
                // PERSON_STATE_OTHER are always reset to 0 and "" rather than read from the
                // request.
                model.PERSON_POSITION_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("PersonPosition" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("PersonPosition" + i));
                model.PERSON_POSITION_OTHER = ajaxGet.GetTextValue("OtherPersonPosition" + i);
                model.PERSON_TITLE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("personTitleParentId" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("personTitleParentId" + i));
                model.PERSON_TITLE_CHILD = ajaxGet.GetTextValue("PersonTitleChild" + i);
                model.PERSON_TITLE_OTHER = ajaxGet.GetTextValue("PersonTitleOther" + i);
                model.PERSON_WORK_AGE = ajaxGet.GetTextValue("PersonWorkAge" + i);
                model.PERSON_STATE_ID = 0;
                // The order index is read from the PersonLiable field.
                model.ORDER_INDEX = string.IsNullOrEmpty(ajaxGet.GetTextValue("PersonLiable" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("PersonLiable" + i));
                model.PERSON_STATE_OTHER = "";
                model.PERSON_SYS_ID = ajaxGet.GetTextValue("personSysId" + i);
                list_person.Add(model);
            }
            return list_person;
        }

        /// <summary>
        /// 获取公共秩序类型
        /// </summary>
        public void GetPublicOrderEventType()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            DataSet ds = bll.GetPublicOrderEventType();
            // result "0" means no rows; result "1" comes with the rows as the "list" collection.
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

        public void ALogisticsData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            // The shared helper supplies the date-window conditions. The card-state filter and
            // event type are appended to what it returns.
            System.Text.StringBuilder strTJ = ZYAERSPubClass.GetStrWhereByDateType(ajaxGet);
            string strPageType = ajaxGet.GetTextValue("pageType");
            string strQueryType = ajaxGet.GetTextValue("QueryType");
            string strCardState = ajaxGet.GetTextValue("CardState");
            System.Data.DataTable newDt = null;
            // State "6" matches 3 and 6, "23" matches 1, 21 and 44, "4" matches 23 and 4, and any
            // other value is matched exactly. TermAssemblage maps these codes differently ("1" and
            // "23" there).
            if (!string.IsNullOrEmpty(strCardState))
            {
                if (strCardState == "6")
                {
                    strTJ.Append("  AND T.CARD_TYPE  IN (3,6)");
                }
                else if (strCardState == "23")
                {
                    strTJ.Append("  AND T.CARD_TYPE  IN (1,21,44)");
                }
                else if (strCardState == "4")
                {
                    strTJ.Append("  AND T.CARD_TYPE IN (23,4)");
                }
                else
                {
                    strTJ.Append("  AND T.CARD_TYPE='" + EscapeSql(strCardState) + "'");
                }
            }
            // Logistics types come back as a tree built from TYPE_ID and PARENT_ID;
            // public-security types come back as a flat list. Any other pageType sends no "list"
            // at all.
            if (strPageType == "ALogistics")
            {
                strTJ.Append(" AND ADVERSE_EVENT_TYPE=3");
                newDt = bll.ALogisticsData(strTJ.ToString(), strPageType, strQueryType);
                System.Data.DataSet   ds = new System.Data.DataSet();
                ds.Tables.Add(newDt);
                ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetMenuTreeJson(ds, "TYPE_ID", "PARENT_ID"));

            }
            else if (strPageType == "PubSecAdverse")
            {
                strTJ.Append(" AND ADVERSE_EVENT_TYPE=4");
                newDt = bll.ALogisticsData(strTJ.ToString(), strPageType, strQueryType);
                ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(newDt));

            }
            // The table is disposed once its JSON has been built, because only the string is
            // needed for the reply.
            if (newDt != null)
            {
                newDt.Dispose();
            }
            ajaxSend.Send(response);
        }

        public void GetChildEventType()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            System.Text.StringBuilder strTJ = ZYAERSPubClass.GetStrWhereByDateType(ajaxGet);
            string strPageType = ajaxGet.GetTextValue("pageType");
            string strQueryType = ajaxGet.GetTextValue("QueryType");
            string strParentId = ajaxGet.GetTextValue("parentId");
            System.Data.DataTable newDt = null;
            // The children of a single parent type are selected with the escaped parentId. An
            // empty parentId matches the literal ''.
            if (strPageType == "ALogistics")
            {
                strTJ.Append(" AND ADVERSE_EVENT_TYPE=3 AND PARENT_ID='" + EscapeSql(strParentId) + "' ");
                newDt = bll.ALogisticsData(strTJ.ToString(), strPageType, strQueryType);
                ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(newDt));
            }
            else if (strPageType == "PubSecAdverse")
            {
                strTJ.Append(" AND ADVERSE_EVENT_TYPE=4 AND PARENT_ID= '" + EscapeSql(strParentId) + "'");
                newDt = bll.ALogisticsData(strTJ.ToString(), strPageType, strQueryType);
                ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(newDt));
            }

            if (newDt != null)
            {
                newDt.Dispose();
            }
            ajaxSend.Send(response);
        }

        public void LoadingLogisticsData()
        {
            Int32 total = 0;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            string strTermAssemblage = TermAssemblage(ajaxGet);
            string page = ajaxGet.GetTextValue("page_name");
            string query_type = ajaxGet.GetTextValue("query_type_select");
            // The period selector and page name are joined with the 'Ψ' character into one
            // argument. For example, "1" and "ALogistics" give "1ΨALogistics".
            string pageType = query_type + "Ψ" + page;
            string Type = ajaxGet.GetTextValue("selectType");//按照申报科室（0）和按照责任科室（1）统计
            DataSet ds = bll.LoadingLogisticsData(strTermAssemblage, pageType,Type);
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]);
            // sum_count is the sum of the NUM column only when query_type_select is "1". Rows with
            // NUM 3 and 5 give "8". For every other selector it stays "0".
            if (query_type == "1")
            {
                for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    total += Convert.ToInt32(ds.Tables[0].Rows[i]["NUM"].ToString());
                }
            }
            ajaxSend.AddTextParam("sum_count", total.ToString());
            ajaxSend.AddTextParam("list", strJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Builds the conditions for the statistics load. Unlike QueryDetailTerm, it reads the
        /// period from separate fields (query_month, query_quarter, query_year, query_halfyear),
        /// and selectType "0" picks REPORT_DATE while any other value picks PROCESSE_DATE. The
        /// columns are unqualified except CANCEL_DATA and CARD_TYPE on T.
        /// </summary>
        public string TermAssemblage(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strSB = new StringBuilder();
            //上报科室
            string deptName = ajaxGet.GetTextValue("ReportDeptName");
            string selectType = ajaxGet.GetTextValue("selectType");
            string CardState = ajaxGet.GetTextValue("CardState");
            
            // The department is matched by trimmed name, not by id.
            if (!string.IsNullOrEmpty(deptName))
            {
                strSB.Append(" AND REPORT_DEPT_NAME='" + EscapeSql(deptName.Trim()) + "'");
            }
            //不良事件类型
            string pageName = ajaxGet.GetTextValue("page_name");
            switch (pageName)
            {
                case "ALogistics":
                    strSB.Append(" AND ADVERSE_EVENT_TYPE=3");
                    break;
                case "PubSecAdverse":
                    strSB.Append(" AND ADVERSE_EVENT_TYPE=4");
                    break;
                case "OtherAdverse":
                    strSB.Append(" AND ADVERSE_EVENT_TYPE=5");
                    break;
            }

            //时间查询类型
            string strQueryType = ajaxGet.GetTextValue("query_type");
            switch (strQueryType)
            {
                case "0":
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("text_begin_date")))
                    {
                        if (selectType == "0")
                        {
                            // The begin bound is inclusive from midnight. The end bound below is
                            // moved forward one day and compared with '<', so the whole end day
                            // counts.
                            strSB.Append("  AND REPORT_DATE>=TO_DATE('" + Convert.ToDateTime(ajaxGet.GetTextValue("text_begin_date")).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                        }
                        else
                        {
                            strSB.Append("  AND PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(ajaxGet.GetTextValue("text_begin_date")).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                        }
                    }
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("text_end_date")))
                    {
                        if (selectType == "0")
                        {

                            strSB.Append("  AND REPORT_DATE<TO_DATE('" + Convert.ToDateTime(ajaxGet.GetTextValue("text_end_date")).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                        }
                        else
                        {
                            strSB.Append("  AND PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(ajaxGet.GetTextValue("text_end_date")).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                        }
                    }
                    break;
                //月份查询
                case "1":
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_month")))
                    {
                        if (selectType == "0")
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'yyyy-MM') = '" + EscapeSql(ajaxGet.GetTextValue("query_month")) + "'");
                        else
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'yyyy-MM') = '" + EscapeSql(ajaxGet.GetTextValue("query_month")) + "'");
                    }
                    break;
                //季度查询
                case "2":
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_quarter")) && !string.IsNullOrEmpty(ajaxGet.GetTextValue("query_year")))
                    {
                        if (selectType == "0")
                        {
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'Q') = '" + EscapeSql(ajaxGet.GetTextValue("query_quarter")) + "'");
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                        else
                        {
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'Q') = '" + EscapeSql(ajaxGet.GetTextValue("query_quarter")) + "'");
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                    }
                    break;
                //半年度查询
                case "3":
                    // The first half needs query_year to be present, while the second half is
                    // applied without that check. The year condition is added separately either
                    // way.
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_halfyear")) && ajaxGet.GetTextValue("query_halfyear") == "1" && !string.IsNullOrEmpty(ajaxGet.GetTextValue("query_year")))
                    {
                        if (selectType == "0")
                        {
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=1");
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=6");
                        }
                        else
                        {
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=1");
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=6");
                        }
                    }
                    else if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_halfyear")) && ajaxGet.GetTextValue("query_halfyear") == "2")
                    {
                        if (selectType == "0")
                        {
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'MM') >=7");
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'MM') <=12");
                        }
                        else
                        {
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=7");
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=12");
                        }
                    }
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_year")))
                    {
                        if (selectType == "0")
                        {
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                        else
                        {
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                    }
                    break;
                //年查询
                case "4":
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("query_year")))
                    {
                        if (selectType == "0")
                        {
                            strSB.Append(" AND TO_CHAR(REPORT_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                        else
                        {
                            strSB.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + EscapeSql(ajaxGet.GetTextValue("query_year")) + "'");
                        }
                    }
                    break;
            }
            // The selectType card-type filter and the optional CardState filter are joined with
            // AND. A CardState can therefore only narrow within the set that selectType already
            // allows.
            strSB.Append("  AND T.CANCEL_DATA=0");
            if (selectType == "0")
            {
                // 补记的卡片不查询（行政后勤、治安）
                strSB.Append("  AND T.CARD_TYPE NOT IN (10,30)");
            }
            else
            {
                strSB.Append("  AND T.CARD_TYPE  IN (3,6)");
            }

            // Here "1" matches 1, 21 and 44 and "23" matches 23 and 4, while "6" matches 3 and 6
            // as in the other builders.
            if (!string.IsNullOrEmpty(CardState))
            {
                if (CardState == "6")
                {
                    strSB.Append("  AND T.CARD_TYPE  IN (3,6)");
                }
                else if (CardState == "1")
                {
                    strSB.Append("  AND T.CARD_TYPE  IN (1,21,44)");
                }
                else if (CardState == "23")
                {
                    strSB.Append("  AND T.CARD_TYPE  IN (23,4)");
                }
                else
                {
                    strSB.Append("  AND T.CARD_TYPE='" + EscapeSql(CardState) + "'");
                }

            }
            return strSB.ToString();
        }

        /// <summary>
        /// 保存卡片
        /// </summary>
        public void Save()
        {
            string strReturn = string.Empty;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Only the discussion fields and CARD_NO are filled. Every other column of the model
            // stays at its default when passed to AddData.
            ADMIN_ADVERSE_EVENT model = GetDiscussModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer ts = new Transfer();
            // This BLL overload receives the same Transfer whose ExecuteAll and RollbackTran
            // decide the outcome below.
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(ts, this.hisDataObj);
            try
            {
                bool _Result = bll.AddData(model);
                if (_Result)
                {
                    if (ts.ExecuteAll())
                    {
                        // The reply echoes the card number that came in with the request.
                        strReturn = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        strReturn = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    ts.RollbackTran();
                    strReturn = "notok";
                }
            }
            catch (Exception)
            {
                ts.RollbackTran();
                strReturn = "notok";
            }
            ajaxSend.AddTextParam("result", strReturn);
            ajaxSend.Send(response);
        }

        public void GetCardDataByCardIdTL()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(this.hisDataObj);
            var cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = null;

            // A blank number or "0" skips the lookup, so the reply is result "0".
            if (!string.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")
            {
                ds = bll.GetCardDataByCardIdTL(cardNo);
            }

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取讨论录对象参数
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.ADMIN_ADVERSE_EVENT GetDiscussModel(ZYXmlAjaxGet ajaxGet)
        {
            // An empty DiscussDate stores null. Any other text must parse as a date, or the
            // exception reaches the constructor's log before Save enters its try.
            Model.ADMIN_ADVERSE_EVENT model = new Model.ADMIN_ADVERSE_EVENT()
            {
                DISCUSS_DEPT = ajaxGet.GetTextValue("DiscussDept"),
                DISCUSS_DATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("DiscussDate")) ? (DateTime?)null : Convert.ToDateTime(ajaxGet.GetTextValue("DiscussDate")),
                DISCUSS_HOST = ajaxGet.GetTextValue("DiscussHost"),
                DISCUSS_TAKER = ajaxGet.GetTextValue("DiscussTaker"),
                DISCUSS_PARTICIPANTS = ajaxGet.GetTextValue("DiscussParticipants"),
                DISCUSS_EVENT_COURSE = ajaxGet.GetTextValue("DiscussEventCourse"),
                DISCUSS_SCIENTIFIC_COMMITTEE = ajaxGet.GetTextValue("DiscussScientificCommittee"),
                DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions"),
                DISCUSS_MEASURES = ajaxGet.GetTextValue("DiscussMeasures")
            };
            return model;
        }
    }
}
