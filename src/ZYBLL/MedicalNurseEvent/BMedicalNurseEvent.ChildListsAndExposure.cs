/*
 * Turns the form fields of an XML ajax request into report-card records and answers save and query
 * calls for occupational exposure and infection cards. Each Get…List helper reads a count field,
 * then reads fields whose names end in the index 0..count-1, and returns one child record per
 * index. AddOccupationalExposureInInfectData builds the card, picks its review state from config
 * switches, the login permission id and the submit target, inserts it, reloads it by card number,
 * may forward it to other systems, and replies with a result string. The query methods build an
 * SQL condition fragment, run the select, keep the table and column list on AbstractSubPage for a
 * later Excel export, and reply with JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZYModel;
using ZYHISDAL;
using System.Data;
using ZYDAL;
using TelbeTo;
using ZYUtilTools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using ZYBLL.ConfigPage;
using Model;
using ZYUtilTools.JsonTools;
using ZYBLL.ProcessPage;
using ZYModel.ZYAERS;
using System.Collections;

namespace ZYBLL.MedicalNurseEvent
{
    public partial class BMedicalNurseEvent : AbstractBound
    {

        /// <summary>
        /// 得到药品
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<ERROR_RELATED_DRUGS> GetErrorRelaredDrugsList(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<ERROR_RELATED_DRUGS> drugsList = new List<ERROR_RELATED_DRUGS>();
            // Convert.ToInt32 turns a missing (null) count into 0, but an empty string throws
            // FormatException. This method has no IsNullOrEmpty guard, unlike the helpers further
            // down.
            int drugsCount = Convert.ToInt32(ajaxGet.GetTextValue("SuspectedDrugNum"));
            for (int i = 0; i < drugsCount; i++)
            {
                ERROR_RELATED_DRUGS errorRelatedDrugs = new ERROR_RELATED_DRUGS();

                // Each field name is the base name plus the loop index. With SuspectedDrugNum "2",
                // this reads GenericName0 and GenericName1, and the other four fields follow the
                // same pattern.
                errorRelatedDrugs.GENERIC_NAME = ajaxGet.GetTextValue("GenericName" + i + "");

                errorRelatedDrugs.TRADE_NAME = ajaxGet.GetTextValue("TradeName" + i + "");

                errorRelatedDrugs.DOSAGE_FORM = ajaxGet.GetTextValue("DosageForm" + i + "");

                errorRelatedDrugs.SPECIFICATION = ajaxGet.GetTextValue("Specification" + i + "");

                errorRelatedDrugs.MANUFACTURER = ajaxGet.GetTextValue("Manufacturer" + i + "");

                drugsList.Add(errorRelatedDrugs);
            }
            return drugsList;
        }
        /// <summary>
        /// 得到跟踪记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<NURSE_TRACK_REMARK> trackRecordList = new List<NURSE_TRACK_REMARK>();
            // The count is parsed as a decimal and compared with an int index. A count of "2.5"
            // therefore runs i = 0, 1, 2, because 2 < 2.5. A null count gives 0 rows, and an empty
            // string throws.
            decimal trackRecordCount =  Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            for (int i = 0; i < trackRecordCount; i++)
            {
                NURSE_TRACK_REMARK TrackRecord = new NURSE_TRACK_REMARK();

                // A missing or empty date becomes a null REMARK_DATE instead of going to
                // Convert.ToDateTime, which would throw on an empty string.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i + "") == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i + "") == "")
                {
                    TrackRecord.REMARK_DATE = null;
                }
                else
                {
                    TrackRecord.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i + ""));
                }
                TrackRecord.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i + ""); ;

                TrackRecord.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i + ""); ;
                // The remarker system id is not read from the request. It is always stored as an
                // empty string.
                TrackRecord.REMARKER_SYS_ID = "";

                // A second, parallel set of fields, whose names end in "s", fills the plural
                // properties. It uses the same null/empty date rule as the first set.
                if (ajaxGet.GetTextValue("TrackRecordDateTimes" + i + "") == null || ajaxGet.GetTextValue("TrackRecordDateTimes" + i + "") == "")
                {
                    TrackRecord.REMARK_DATES = null;
                }
                else
                {
                    TrackRecord.REMARK_DATES = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTimes" + i + ""));
                }

                TrackRecord.REMARK_CONTENTS = ajaxGet.GetTextValue("TrackRecordTextareas" + i + ""); ;

                TrackRecord.REMARKERS = ajaxGet.GetTextValue("TrackRecordNames" + i + ""); ;


                trackRecordList.Add(TrackRecord);
            }
            return trackRecordList;
        }

        /// <summary>
        /// 得到患者状态变化
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<MEDICAL_EVENT_PAT_STATE> GetMedicalEventPatState(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<MEDICAL_EVENT_PAT_STATE> eventPatState = new List<MEDICAL_EVENT_PAT_STATE>();

            // A missing or empty count is treated as 0, so the method returns an empty list
            // instead of throwing.
            int eventPatStateCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatStateCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatStateCount"));

            for (int i = 0; i < eventPatStateCount; i++)
            {
                MEDICAL_EVENT_PAT_STATE MedicalEventPatState = new MEDICAL_EVENT_PAT_STATE();

                // A blank parent id is stored as 0. Non-numeric text still throws FormatException,
                // and the error reaches the caller.
                MedicalEventPatState.PAT_STATE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatState" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatState" + i + ""));

                MedicalEventPatState.PAT_STATE_CHILD = ajaxGet.GetTextValue("PatStateChild" + i + "");

                MedicalEventPatState.PAT_STATE_OTHER = ajaxGet.GetTextValue("otherPatState" + i + "");

                eventPatState.Add(MedicalEventPatState);
            }
            return eventPatState;
        }
        /// <summary>
        /// 得到事件过程
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<MEDICAL_EVENT_CASE> GetMedicalEventCase(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<MEDICAL_EVENT_CASE> eventCase = new List<MEDICAL_EVENT_CASE>();

            // Follows the same count-and-index pattern as the patient-state reader. A blank
            // EventCaseCount yields an empty list.
            int eventCaseCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCaseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCaseCount"));

            for (int i = 0; i < eventCaseCount; i++)
            {
                MEDICAL_EVENT_CASE MedicalEventCas = new MEDICAL_EVENT_CASE();

                // A blank parent id is stored as 0. Any other value must be an integer string.
                MedicalEventCas.EVENT_CASE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCase" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCase" + i + ""));

                MedicalEventCas.EVENT_CASE_CHILD = ajaxGet.GetTextValue("EventCaseChild" + i + "");

                MedicalEventCas.EVENT_CASE_OTHER = ajaxGet.GetTextValue("otherEventCase" + i + "");

                eventCase.Add(MedicalEventCas);
            }
            return eventCase;
        }
        /// <summary>
        /// 得到医护人员
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<MEDICAL_ADVERSE_EVENT_PERSON> GetMedicalPerson(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<MEDICAL_ADVERSE_EVENT_PERSON> person = new List<MEDICAL_ADVERSE_EVENT_PERSON>();

            // A blank personCount yields no persons. Each person is read from about sixteen fields
            // that end in the same index.
            int personCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("personCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("personCount"));

            for (int i = 0; i < personCount; i++)
            {
                MEDICAL_ADVERSE_EVENT_PERSON MedicalPerson = new MEDICAL_ADVERSE_EVENT_PERSON();

                MedicalPerson.PERSON_NAME = ajaxGet.GetTextValue("personName" + i + "");

                MedicalPerson.NRSELEVENT = ajaxGet.GetTextValue("NurseLevent" + i + "");

                MedicalPerson.PERSON_DEPT_NAME = ajaxGet.GetTextValue("personDeptName" + i + "");

                MedicalPerson.PERSON_DEPT_ID = ajaxGet.GetTextValue("personDeptId" + i + "");

                // Numeric columns (position, title parent, state, order) default to 0 when blank.
                // All other columns are copied as raw text, which may be null.
                MedicalPerson.PERSON_POSITION_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("PersonPosition" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("PersonPosition" + i + ""));

                MedicalPerson.PERSON_POSITION_OTHER = ajaxGet.GetTextValue("OtherPersonPosition" + i + "");

                MedicalPerson.PERSON_TITLE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("personTitleParentId" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("personTitleParentId" + i + ""));

                MedicalPerson.PERSON_TITLE_CHILD = ajaxGet.GetTextValue("PersonTitleChild" + i + "");

                MedicalPerson.PERSON_TITLE_OTHER = ajaxGet.GetTextValue("PersonTitleOther" + i + "");

                MedicalPerson.PERSON_WORK_AGE = ajaxGet.GetTextValue("PersonWorkAge" + i + "");

                MedicalPerson.NURSE_WORK_YEARSH = ajaxGet.GetTextValue("NurseWorkYearSh" + i + "");

                MedicalPerson.NURSE_WORKYEAR_HERESH = ajaxGet.GetTextValue("NurseWorkYearHereSh" + i + "");

                MedicalPerson.DOCTOR_WORK_YEARSH = ajaxGet.GetTextValue("DoctorWorkYearSh" + i + "");

                MedicalPerson.NURSE_LEVENTSH = ajaxGet.GetTextValue("NurseLeventSh" + i + "");

                MedicalPerson.PERSON_STATE_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("ThePartyState" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("ThePartyState" + i + ""));

                // The free-text state is kept only when the state id is 11 or 18. Any other id
                // stores an empty string, so text left in the form for other states is dropped.
                if (MedicalPerson.PERSON_STATE_ID == 11 || MedicalPerson.PERSON_STATE_ID == 18)
                {

                    MedicalPerson.PERSON_STATE_OTHER = ajaxGet.GetTextValue("PersonStateOther" + i + "");
                }
                else
                {
                    MedicalPerson.PERSON_STATE_OTHER = "";
                }
                MedicalPerson.PERSON_SYS_ID = ajaxGet.GetTextValue("personSysId" + i + "");
                // ORDER_INDEX is taken from the "PersonLiable" field, with 0 when it is blank.
                MedicalPerson.ORDER_INDEX = string.IsNullOrEmpty(ajaxGet.GetTextValue("PersonLiable" + i + "")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("PersonLiable" + i + ""));
                person.Add(MedicalPerson);
            }
            return person;
        }
        /// <summary>
        /// 添加暴露影响和感染信息数据
        /// </summary>
        public void AddOccupationalExposureInInfectData()
        {
             // Reads the request, builds the card, sets REPORT_DATE and EXAMINE_VERIFY_RESULT,
             // inserts it, and writes a "result" text parameter to the response.
             ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            // The card model is filled by the shared model builder in its "Save" mode before any
            // of the overrides below.
            OCCUPATION_IN_INFECT OceIn = GetOccupationalExposureInInfectDataModel(ajaxGet, "Save");
            MedicalNurseEventBLL Bmne = new MedicalNurseEventBLL(hisDataObj);
            // A second instance of the same BLL over the same hisDataObj. Only the ZYHIMS copy
            // goes through it, while Bmne does the insert and the reload.
            ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL MNEBll = new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            ZYBLL.ConfigPage.ConfigPageBLL configbll = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string cardState = ajaxGet.GetTextValue("CardState");
            string strPermissionId = LoginPermissionId;
            // Config switches are read from the BasisConfig node and are only ever compared as
            // strings, such as "0", "1" or "2".
            string strOIERadio = configbll.ConfigXmlSelectNode("BasisConfig", "OIERadio");
            string strSubmitTo = ajaxGet.GetTextValue("SubmitTo");
            string strOIEDirector = configbll.ConfigXmlSelectNode("BasisConfig", "OIEDirector");
            string strNurseTypeProcess = configbll.ConfigXmlSelectNode("BasisConfig", "NurseTypeProcess");
            string userId = ajaxGet.GetTextValue("userId");
            string ZyCode = ajaxGet.GetTextValue("ZYCODE");
            string ZyId = ajaxGet.GetTextValue("ZYID");
            string MzId = ajaxGet.GetTextValue("MZID");
            string MzCode = ajaxGet.GetTextValue("MZCODE");
            string strIsOpenDZK = configbll.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            string strSendMessageToZYHIMS = configbll.ConfigXmlSelectNode("BasisConfig", "SendMessageToZYHIMS");




            // REPORT_DATE is overwritten from ReportDateTY only when NurseTypeProcess is "0". A
            // blank field then clears it to null. Otherwise the builder's value stays.
            if (strNurseTypeProcess == "0" )
            {
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDateTY")))
                {
                    OceIn.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDateTY"));
                }
                else
                {
                    OceIn.REPORT_DATE = null;
                }
            }
            // When OIERadio is "0", the state depends on OIEDirector, SubmitTo and the permission
            // id. For example, OIEDirector "2", SubmitTo "1" and permission "2" give
            // TheInfectedCardVerifierReturnToTheSupervisor. Any other OIERadio value always gives
            // supervisor.
            if (strOIERadio == "0")
            {
                // The director "2" with submit "1" branch and the director "1" branch set the same
                // three values.
                if (strOIEDirector == "2" && strSubmitTo == "1")
                {
                    if (strPermissionId == "7")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationTrackBackToSupervisor);
                    }
                    else if (strPermissionId == "2")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.TheInfectedCardVerifierReturnToTheSupervisor);
                    }
                    else
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationSubmitToSupervisor);
                    }
                }
                else if (strOIEDirector == "1")
                {
                    if (strPermissionId == "7")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationTrackBackToSupervisor);
                    }
                    else if (strPermissionId == "2")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.TheInfectedCardVerifierReturnToTheSupervisor);
                    }
                    else
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationSubmitToSupervisor);
                    }
                }
                else
                {
                    // The fallback branch covers any other director or submit combination. It
                    // differs from the two branches above only for permissions other than "7" and
                    // "2", which get TrackBackToSupervisor instead of SubmitToSupervisor.
                    if (strPermissionId == "7")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationTrackBackToSupervisor);
                    }
                    else if (strPermissionId == "2")
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.TheInfectedCardVerifierReturnToTheSupervisor);
                    }
                    else
                    {
                        OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.OccupationalInlectionVerificationTrackBackToSupervisor);
                    }
                }
            }
            else
            {
                OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.supervisor);
            }
            // A "SaveNotSubmit" card state overrides whatever was chosen above and stores the card
            // in the input state. This check must stay after the branching, or the override would
            // be lost.
            if (cardState == "SaveNotSubmit")
            {
                OceIn.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.input);
            }
            string dynamicCode = string.Empty;
            try
            {
                
                // The insert result decides the reply. The card is reloaded by CARD_NO right after
                // the insert, before the result is checked, and the reloaded table is used only
                // for the DZK message below.
                bool result = Bmne.AddOccupationalExposureInInfectData(OceIn);
                DataTable dtNX = (Bmne.SelectOccupationalExposureInInfectData("AND T.CARD_NO='" + EscapeSqlValue(OceIn.CARD_NO) + "' "));
                if (result == true)
                {
                    // The inner try/catch swallows any failure while forwarding the card. A card
                    // that was saved still answers "ok" even if forwarding throws.
                    try
                    {
                        // A copy is written to ZYHIMS only when SendMessageToZYHIMS is "0". The
                        // returned flag is not used.
                        if (strSendMessageToZYHIMS == "0")
                        {
                            bool ISAdd = MNEBll.AddZyhimsExposureInInfectData(OceIn);
                        }
                        ProcessPageBLL processPageBll = new ProcessPageBLL(hisDataObj);
                        // The DZK message is sent only when isOpenDZK is "1", the card state is
                        // "Submit" and the patient name is not the empty string.
                        if (strIsOpenDZK == "1")
                        {
                            if (cardState == "Submit")
                            {
                                if (OceIn.PAT_NAME != "")
                                { 
                                    string strDC = "";
                                    if (dtNX != null)
                                    {
                                        // The reloaded row is converted to the JSON payload of the
                                        // message. If the reload returned null, an empty payload
                                        // is sent.
                                        strDC= ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(dtNX);
                                    }
                                    // The message carries the reporter, the request's userId,
                                    // patient name, sex and age, and the outpatient and inpatient
                                    // ids and codes, with type code "OC".
                                    processPageBll.SendMessageToZK(OceIn.REPORTER_USER_ID, OceIn.REPORTER, userId, "", OceIn.PAT_NAME, OceIn.SEX_NAME, OceIn.PAT_AGE, MzId, ZyId, ZyCode, MzCode, "OC", strDC);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // The success reply is "ok," followed by the card number, for example
                    // "ok,<CARD_NO>". The client can split on the comma to get the saved card.
                    dynamicCode = "ok," + OceIn.CARD_NO;
                }
                else
                {
                    dynamicCode = "notok";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the insert or the reload gives "notok", the same reply as a
                // false insert result.
                dynamicCode = "notok";
            }
            xmlSend.AddTextParam("result", dynamicCode);
            xmlSend.Send(response);

        }
        /// <summary>
        /// 查询暴露影响和感染信息数据
        /// </summary>
        public void SelectOccupationalExposureInInfectData()
        {
             // Runs the card select with a condition fragment that depends on pageType, then keeps
             // the table for export and returns it as JSON.
             ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            MedicalNurseEventBLL Bmne = new MedicalNurseEventBLL(hisDataObj);
            DataTable dataTable = null;
            string pageType = ajaxGet.GetTextValue("pageType");
            // The "CheckDetailData" page uses the statistics filter built below. Every other page
            // type uses GetAjaxToNewsSql.
            if (pageType == "CheckDetailData")
            {
                dataTable = Bmne.SelectOccupationalExposureInInfectData(GetAjaxToNewsSqlCheck(ajaxGet));
            }
            else
            {
                dataTable = Bmne.SelectOccupationalExposureInInfectData(GetAjaxToNewsSql(ajaxGet));
            }
            // The table and the requested column list are kept on AbstractSubPage so that a later
            // export request can reuse this result without querying again.
            AbstractSubPage.ExcelDataTable = dataTable;
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dataTable));
            xmlSend.Send(response);
        }

        /// <summary>
        /// 统计搜索
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private string GetAjaxToNewsSqlCheck(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {

            // This BLL is used only by the permission "7" branch, to map the user code to a
            // department.
            ProcessPageBLL ppBll = new ProcessPageBLL(hisDataObj);

            

            StringBuilder strinBuild = new StringBuilder();

            string queryType = ajaxGet.GetTextValue("QueryType");
              
            string query_term = ajaxGet.GetTextValue("query_term");

            string query_type_select = ajaxGet.GetTextValue("query_type_select");

            // QueryType "0" filters on REPORT_TIME. Any other value filters on the processing log
            // date L.PROCESSE_DATE and also limits the result states.
            if (queryType == "0")
            {

                // For "undefined", only a lower bound from the part before '_' is added. The if
                // chain below is separate and matches none of its cases.
                if (query_type_select == "undefined")
                {
                    // query_term is expected as "start_end". Split('_')[0] is the start, and
                    // Convert.ToDateTime throws if that part is empty here.
                    strinBuild.Append(" AND REPORT_TIME>=to_date('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (query_type_select == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                    {

                        strinBuild.Append(" AND REPORT_TIME>=to_date('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                    }
                    // Reading index 1 throws IndexOutOfRangeException when query_term contains no
                    // '_'.
                    if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                    {
                        // One day is added to the end date and compared with a strict '<', so the
                        // whole end day is included. An end day D gives REPORT_TIME < D+1
                        // 00:00:00.
                        strinBuild.Append(" AND REPORT_TIME<to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");


                    }
                }
                else if (query_type_select == "Month")
                {
                    string monthly = query_term;
                    if (!string.IsNullOrEmpty(monthly))
                    {
                        // The Month term is compared as text with TO_CHAR 'yyyy-MM', so it must be
                        // a four-digit year, a dash and a two-digit month.
                        strinBuild.Append(" AND TO_CHAR(REPORT_TIME, 'yyyy-MM') = '" + EscapeSqlValue(monthly) + "'");
                    }
                }
                else if (query_type_select == "Quarter")
                {
                    // The Quarter term is "year_quarter". Both parts must be non-empty, and the
                    // quarter is matched against TO_CHAR 'Q', which gives 1 to 4.
                    string year = query_term.Split('_')[0];
                    string quarter = query_term.Split('_')[1];
                    if (!string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(quarter))
                    {
                        strinBuild.Append(" AND TO_CHAR(REPORT_TIME, 'Q') = '" + EscapeSqlValue(quarter) + "'");
                        strinBuild.Append(" AND TO_CHAR(REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(year) + "'");
                    }
                }
                else if (query_type_select == "Year")
                {
                    string yearly = query_term;
                    if (!string.IsNullOrEmpty(yearly))
                    {
                        // The Year term is the whole query_term, matched against the four-digit
                        // year text.
                        strinBuild.Append(" AND TO_CHAR(REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(yearly) + "'");
                    }
                }
            }
            else
            {
                if (query_type_select == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(query_term.Split('_')[0]))
                    {

                        strinBuild.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                    }
                    if (!string.IsNullOrEmpty(query_term.Split('_')[1]))
                    {
                        // The same +1 day upper bound as the REPORT_TIME case, this time applied
                        // to the processing log date.
                        strinBuild.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");


                    }
                }
                else if (query_type_select == "Month")
                {
                    string monthly = query_term;
                    if (!string.IsNullOrEmpty(monthly))
                    {
                        strinBuild.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + EscapeSqlValue(monthly) + "'");
                    }
                }
                else if (query_type_select == "Quarter")
                {
                    string year = query_term.Split('_')[0];
                    string quarter = query_term.Split('_')[1];
                    if (!string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(quarter))
                    {
                        strinBuild.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + EscapeSqlValue(quarter) + "'");
                        strinBuild.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + EscapeSqlValue(year) + "'");
                    }
                }
                else if (query_type_select == "Year")
                {

                    string yearly = query_term;
                    if (!string.IsNullOrEmpty(yearly))
                    {
                        strinBuild.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + EscapeSqlValue(yearly) + "'");
                    }

                }
                // In the processing-date mode, only states 3 and 6 with a non-null duty department
                // are returned, whatever period was chosen.
                strinBuild.Append(" AND EXAMINE_VERIFY_RESULT IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }
            //护理人名
            ZYHISModel.User loginUser = LoginUser;
            string ReportName = loginUser.UserName;
            //登录科室
            string strPermissionId = LoginPermissionId;
            string LoginDeptName = ajaxGet.GetTextValue("LoginDeptName");
            string LoginDeptId = hisDataObj.DeptId;
            string LoginUserCode = loginUser.UserCode;
            // Visibility depends on the permission id. "9" and "10" add no condition. "1" and "0"
            // see only their own reports. "7" sees its department. "2" and "11" see everything
            // when IsDept is true. Any other id adds nothing here.
            if (strPermissionId == "9" || strPermissionId == "10")
            {
                //所有
            }
            else if (strPermissionId == "1" || strPermissionId == "0")
            {
                //填报人(护士)
                if (!string.IsNullOrEmpty(ReportName))
                {
                    // Reporter filtering compares the stored reporter name with the login user's
                    // name, not the user code. An empty name adds no filter.
                    strinBuild.Append(" AND  REPORTR_NAME='" + EscapeSqlValue(ReportName) + "'");
                }
            }
            else if (strPermissionId == "7")
            {
                //科室主任
                string strDeptId = ppBll.GetDeptMaoppingHarm(LoginUserCode);
                if (!string.IsNullOrEmpty(strDeptId))
                {
                    LoginDeptId = strDeptId;
                }
                // The subquery also matches cards whose processing log names the department as
                // processing, head processing or duty department with CARD_TYPE >= 2.
                string strTable  = " OR T.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID " +
                                    " IN ('" + EscapeSqlValue(LoginDeptId) + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + EscapeSqlValue(LoginDeptId) + "') OR DUTY_DEPTMENT_ID IN ('" + EscapeSqlValue(LoginDeptId) + "'))" +
                                    " AND CARD_TYPE >= 2) ";

                
                // The parentheses make the clause AND (REPORTR_DEPT_ID IN(...) OR CARD_NO IN
                // (...)), so the OR does not escape the other AND conditions.
                strinBuild.Append(" AND (REPORTR_DEPT_ID IN('" + EscapeSqlValue(LoginDeptId) + "')").Append(strTable.ToString()).Append(")");


            }
            else if (strPermissionId == "2" || strPermissionId == "11")
            {
                {
                    // When IsDept accepts the login department, no visibility condition is added.
                    if (IsDept(LoginDeptId))
                    {
                        //都可以看
                    }
                    else
                    {

                        string strTable = " OR T.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID " +
                                    "= '" + EscapeSqlValue(LoginDeptId) + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + EscapeSqlValue(LoginDeptId) + "' OR DUTY_DEPTMENT_ID = '" + EscapeSqlValue(LoginDeptId) + "')" +
                                    " AND CARD_TYPE >= 2) ";

                        // Otherwise the user sees cards reported under their own name, or cards
                        // whose processing log names the login department, grouped in one
                        // parenthesised OR as above.
                        strinBuild.Append(" AND (  REPORTR_NAME='" + EscapeSqlValue(ReportName) + "'").Append(strTable.ToString()).Append(")");
                    }
                }
            }
            //性别
            string sexName = ajaxGet.GetTextValue("sexName");
            if (!string.IsNullOrEmpty(sexName))
            {
                strinBuild.Append(" AND  SEX_NAME='" + EscapeSqlValue(sexName) + "'");
            }
            //年龄
            string PatAge = ajaxGet.GetTextValue("patAge");
            string PatAgeNum = ajaxGet.GetTextValue("patAgeNum");
            if (!string.IsNullOrEmpty(PatAge))
            {
                // "大于" needs a number before it adds a condition. "小于等于" is appended even when the
                // number is blank. PAT_AGE is compared with a quoted value.
                if (PatAge == "大于" && !string.IsNullOrEmpty(PatAgeNum))
                {
                    strinBuild.Append(" AND  PAT_AGE>'" + EscapeSqlValue(PatAgeNum) + "'");

                }
                else if (PatAge == "小于等于")
                {
                    strinBuild.Append(" AND  PAT_AGE<='" + EscapeSqlValue(PatAgeNum) + "'");

                }
            }
            //选择方式
            if (ajaxGet.GetTextValue("OccupationMethod") == "2")
            {
                string strJobcategory = ajaxGet.GetTextValue("Jobcategory");
                if (!string.IsNullOrEmpty(strJobcategory))
                {
                    strinBuild.Append(" AND  JOB_CATEGORY='" + EscapeSqlValue(strJobcategory) + "'");
                }
            }
            else if (ajaxGet.GetTextValue("OccupationMethod") == "1")
            {
                string strOpenAssemblyType = ajaxGet.GetTextValue("OpenAssemblyType");
                // The four listed values are searched in OPENASSEMBLYTYPE_OTHER. Any other value,
                // including empty, is searched in OPENASSEMBLY_TYPE, and an empty value gives LIKE
                // '%%', which matches any non-null text.
                if (!string.IsNullOrEmpty(strOpenAssemblyType) && (strOpenAssemblyType=="抓伤" || strOpenAssemblyType=="咬伤" || strOpenAssemblyType=="破损" ||strOpenAssemblyType=="出血"))
                {
                    strinBuild.Append(" AND  OPENASSEMBLYTYPE_OTHER LIKE '%" + EscapeSqlValue(strOpenAssemblyType) + "%'");
                }
                else
                {
                    strinBuild.Append(" AND  OPENASSEMBLY_TYPE LIKE '%" + EscapeSqlValue(strOpenAssemblyType) + "%'");
                }
            }
            else 
            {

                string strSharpExposureTypes = ajaxGet.GetTextValue("SharpExposureTypes");
                if (!string.IsNullOrEmpty(strSharpExposureTypes))
                {
                    strinBuild.Append(" AND  SHARP_EXPOSURE_TYPES LIKE '%" + EscapeSqlValue(strSharpExposureTypes) + "%'");
                }
            }


            string strVaccinationBeforeExposure = ajaxGet.GetTextValue("VaccinationBeforeExposure");
            if (!string.IsNullOrEmpty(strVaccinationBeforeExposure))
            {
                strinBuild.Append(" AND  VACCINATION_BEFORE='" + EscapeSqlValue(strVaccinationBeforeExposure) + "'");
            }

            //暴露时间
            string OpenAssemblyTimeBegin = ajaxGet.GetTextValue("OpenAssemblyTimeBegin");
            if (!string.IsNullOrEmpty(OpenAssemblyTimeBegin))
            {
                // A blank begin time adds no lower bound. A non-blank value must parse as a date,
                // or Convert.ToDateTime throws.
                strinBuild.Append(" AND OPENASSEMBLY_TIME>=to_date('" + Convert.ToDateTime(OpenAssemblyTimeBegin).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }

            string OpenAssemblyTimeEnd = ajaxGet.GetTextValue("OpenAssemblyTimeEnd");
            if (!string.IsNullOrEmpty(OpenAssemblyTimeEnd))
            {
                // The exposure end date also gets +1 day with '<', so the entire end day is
                // included.
                strinBuild.Append(" AND OPENASSEMBLY_TIME<to_date('" + Convert.ToDateTime(OpenAssemblyTimeEnd).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }

            string strExposureDegree = ajaxGet.GetTextValue("ExposureDegree");
            if (!string.IsNullOrEmpty(strExposureDegree))
            {
                strinBuild.Append(" AND  EXPOSURE_DEGREE = '" + EscapeSqlValue(strExposureDegree) + "'");
            }

            string strBloodBodyFluidPollution = ajaxGet.GetTextValue("BloodBodyFluidPollution");
            if (!string.IsNullOrEmpty(strBloodBodyFluidPollution))
            {
                strinBuild.Append(" AND  BLOOD_BODY_FLUID_POLLUTION =  '" + EscapeSqlValue(strBloodBodyFluidPollution) + "'");
            }

            string strWhatOperationPerformedWhenExposureOccurs = ajaxGet.GetTextValue("WhatOperationPerformedWhenExposureOccurs");
            if (!string.IsNullOrEmpty(strWhatOperationPerformedWhenExposureOccurs))
            {
                // The operation and the treatment filters below use LIKE '%…%', so they match
                // substrings. The degree, pollution and preventive filters match exact values.
                strinBuild.Append(" AND  OTHER_WHAT_OPERATION_PERFORMED LIKE '%" + EscapeSqlValue(strWhatOperationPerformedWhenExposureOccurs) + "%'");
            }
            string strLocalTreatmentAfterExposure = ajaxGet.GetTextValue("LocalTreatmentAfterExposure");
            if (!string.IsNullOrEmpty(strLocalTreatmentAfterExposure))
            {
                strinBuild.Append(" AND  LOCAL_TREATMENT_AFTER_EXPOSURE LIKE '%" + EscapeSqlValue(strLocalTreatmentAfterExposure) + "%'");
            }
            string strWhetherNotReceivePreventiveTreatment = ajaxGet.GetTextValue("WhetherNotReceivePreventiveTreatment");
            if (!string.IsNullOrEmpty(strWhetherNotReceivePreventiveTreatment))
            {
                strinBuild.Append(" AND  WHETHER_RECEIVE_PREVENTIVE = '" + EscapeSqlValue(strWhetherNotReceivePreventiveTreatment) + "'");
            }
            string strASourceBloodBorneDiseaseExposure = ajaxGet.GetTextValue("ASourceBloodBorneDiseaseExposure");
            if (!string.IsNullOrEmpty(strASourceBloodBorneDiseaseExposure))
            {
                strinBuild.Append(" AND  SOURCE_BLOOD_BORNE LIKE '%" + EscapeSqlValue(strASourceBloodBorneDiseaseExposure) + "%'");
            }
            // Cards in state 10 are always excluded, whatever the page, permission or filters.
            strinBuild.Append(" AND T.EXAMINE_VERIFY_RESULT<>10");
            return strinBuild.ToString();
        }
        /// <summary>
        /// 查询暴露影响和感染信息数据
        /// </summary>
        public void SelectOccupationalExposureInInfectData2()
        {
            StringBuilder strinBuild = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            // OverTimeDeal is passed to the BLL select together with the condition from
            // GetQueryTOccupational.
            string OverTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");
              MedicalNurseEventBLL Bmne = new MedicalNurseEventBLL(hisDataObj);
              System.Data.DataTable dataTable = (Bmne.SelectOccupationalExposureInInfectData2(GetQueryTOccupational(ajaxGet),OverTimeDeal));
              // As in the other select, the result and the column list are kept on AbstractSubPage
              // for a later export before the JSON reply is sent.
              AbstractSubPage.ExcelDataTable = dataTable;
              AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
              xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dataTable));
              xmlSend.Send(response);
              
          
          
        }
    }
    
}
