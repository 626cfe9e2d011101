/*
 * Serves the hospital-infection report-card pages. The constructor reads the request's "para"
 * value and runs one handler. That handler reads the posted values through ZYXmlAjaxGet, calls
 * HospitaInfectionBLL and writes its reply through ZYXmlAjaxSend to the captured response. Save
 * and update build a HOSPITAL_INFECTION_MODEL from the posted fields, then run the BLL write and
 * then ExecuteAll or RollbackTran on one shared Transfer. Searches and the hospital overview build
 * SQL condition fragments that each start with " AND ", pass many text inputs through SqlText, and
 * hand the fragment to the BLL. The card search also stores its result table and column list in
 * static AbstractSubPage fields for a later Excel export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZYUtilTools;
using TelbeTo;
using System.Web.UI;
using System.Data;
using System.Web;
using Model;
using ZYUtilTools.JsonTools;
using ZYHISDAL;
using ZYBLL.PublicClass;
using ZYBLL.ProcessPage;
using System.Collections;
using ZYBLL.GetOtherSystemData;
namespace ZYBLL.HospitaInfection
{
    /// <summary>
    /// 医院感染事务处理类
    /// </summary>
    public class BHospitaInfection : AbstractBound
    {
        #region 初始化
        //工具方法定义
        HttpRequest request;
        /// <summary>
        /// Request and response are captured once in the constructor, before dispatch, so every
        /// handler below can read posted values from request and send its reply on response without
        /// taking parameters.
        /// </summary>
        HttpResponse response;

        //构造函数
        public BHospitaInfection(AbstractSubPage page) : base(page)
        {

            request = page.Request;
            response = page.Response;
            // Every handler runs inside this try. An exception that escapes a handler is only
            // logged, and no reply is written after it. If the throw happens before that handler's
            // Send call, the client gets no result value at all.
            try
            {
                // Exactly one handler runs per request, chosen by the "para" value. An unknown or
                // missing value matches no case, so the constructor returns without touching the
                // response.
                switch (page.Request.Params["para"])
                {
                    //获取病种
                    case "GetCausateAgentList":
                        GetCausateAgentList();
                        break;
                    //获取抗菌药物名称
                    case "GetAntibioticName":
                        GetAntibioticName();
                        break;
                    //获取医院感染名称  
                    case "GetInfectAreaNameFromDict":
                        GetInfectAreaNameFromDict();
                        break;
                    //保存卡片
                    case "SaveHospitaInfectionData":
                        SaveHospitaInfectionData();
                        break;
                    //查询卡片
                    case "SearchHospitalInfectData":
                        // Both static export fields are cleared before searching. If the search
                        // then throws, a later export finds no table rather than the rows of an
                        // earlier search.
                        AbstractSubPage.ExcelDataTable = null; AbstractSubPage.ExcelColumns = string.Empty;
                        SearchHospitalInfectData();
                        break;
                    //根据报卡编码查询卡片
                    case "GetObjectByCardId":
                        GetObjectByCardId();
                        break;
                    //根据报卡编码查询感染发生部位及时间
                    case "GetInfectAreaAndDate":
                        GetInfectAreaAndDate();
                        break;
                    //修改
                    case "UdateHospitaInfectionData":
                        UdateHospitaInfectionData();
                        break;
                    //删除无效务卡
                    case "DeleteInvalidFectiousDataById":
                        DeleteInvalidFectiousDataById();
                        break;
                    //查询医院概况
                    case "LoadingHosInfectData":
                        LoadingHosInfectData();
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }
        }
        #endregion

        #region 获取病种数据
        /// <summary>
        /// 获取病种
        /// </summary>
        public void GetCausateAgentList()
        {
            // The three dictionary handlers share one shape: load a DataSet from the BLL and reply
            // "result"="0" when it is null or its first table has no rows, otherwise send that
            // table as "list". The ajaxGet instance is built but no value is read from it.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            DataSet dSet = tmp.GetCausateAgentList();
            // The conditions are checked left to right with short-circuit ||, so Tables[0] is only
            // read once dSet is known to be non-null.
            if ((dSet == null) || (dSet.Tables[0] == null) || (dSet.Tables[0].Rows.Count <= 0))
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {

                // On success only "list" is sent and no "result" parameter is added. The client
                // therefore tells success from failure by whether "list" is present.
                ajaxSend.AddCollectParam("list", dSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取抗生素名称数据
        /// <summary>
        /// 获取抗生素名称
        /// </summary>
        public void GetAntibioticName()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            DataSet dSet = tmp.GetAntibioticName();
            // Same empty check as the disease list: a null DataSet or an empty first table gives
            // "result"="0", and anything else sends the whole first table as "list".
            if ((dSet == null) || (dSet.Tables[0] == null) || (dSet.Tables[0].Rows.Count <= 0))
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {

                ajaxSend.AddCollectParam("list", dSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取医院感染数据
        /// <summary>
        /// 获取医院感染名称
        /// </summary>
        public void GetInfectAreaNameFromDict()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            DataSet dSet = tmp.GetInfectAreaNameFromDict();
            // A null or empty infection-site dictionary replies "result"="0". Otherwise the rows
            // go out as "list" with no result flag, exactly as in the other two dictionary
            // handlers.
            if ((dSet == null) || (dSet.Tables[0] == null) || (dSet.Tables[0].Rows.Count <= 0))
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {

                ajaxSend.AddCollectParam("list", dSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        #endregion

        #region 保存医院感染上报卡
        /// <summary>
        /// 保存医院感染上报卡
        /// </summary>
        public void SaveHospitaInfectionData()
        {
            // result starts empty and is only set inside the else branch below. When no serial
            // number is available, the client therefore receives an empty "result" rather than
            // "ok" or "notok".
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The BLL is built with the same Transfer that is later committed or rolled back. This
            // is what lets the model save and the ExecuteAll/RollbackTran calls below act on one
            // unit of work.
            HospitaInfectionBLL hospitaInfectionBLL =
                new HospitaInfectionBLL(tran, hisDataObj);
            Model.HOSPITAL_INFECTION_MODEL hospitaInfection = new HOSPITAL_INFECTION_MODEL();

            // The new card's AUTO_ID is whatever GetMaxIdentityKey returns, converted to decimal.
            // It is taken before the serial-number check, so it is read even when the card is not
            // saved.
            hospitaInfection.AUTO_ID = Convert.ToDecimal(hospitaInfectionBLL.GetMaxIdentityKey());
            // The report date and the date part of the card number both come from the database
            // clock, not the web server clock, so one saved card always carries matching values.
            DateTime dateNow = TelbeTo.DataBaseInfo.GetDataBaseNow();//获取当前时间
            string CardTypeNum = "6"; //卡片类型
            bool isgetnum = Convert.ToBoolean("true");
            // A serial number is requested for today's date and card type "6". The literal "nohas"
            // means none is available, in which case no model fields are filled and nothing is
            // saved.
            string temp_num = ZYBLL.PublicClass.ZYAERSPubClass.GetSerialNumberByAutoId(dateNow.ToString("yyyy-MM-dd"), (string)CardTypeNum);
            if (temp_num == "nohas")
            {
                isgetnum = false;
            }//医院感染
            else
            {
                // The card number is the report-type prefix, then the database date as yyyyMMdd,
                // then the serial. For a prefix P, day D and serial S this gives P + D + S.
                hospitaInfection.INFECT_NO = ZYBLL.PublicClass.ZYAERSPubClass.GetGetReportNameType
                (ReportCardNameType.HospitalInfectionReport) + dateNow.ToString("yyyyMMdd") + temp_num;
                hospitaInfection.PAT_NAME = ajaxGet.GetTextValue("patName");
                // Each optional date is assigned only when its posted text is non-empty, so the
                // model keeps its default for blank fields. Text that Convert.ToDateTime cannot
                // parse throws here, outside the save try, and ends in the constructor's log.
                if ((ajaxGet.GetTextValue("patInHosTime") != "") && (ajaxGet.GetTextValue("patInHosTime") != null))
                {
                    hospitaInfection.PAT_IN_HOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("patInHosTime"));
                }
                hospitaInfection.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
                if ((ajaxGet.GetTextValue("patOutHosTime") != "") && (ajaxGet.GetTextValue("patOutHosTime") != null))
                {
                    hospitaInfection.PAT_OUT_HOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("patOutHosTime"));

                }
                hospitaInfection.SEX_NAME = ajaxGet.GetTextValue("sexName");
                hospitaInfection.PAT_IN_HOS_DAYS = ajaxGet.GetTextValue("patInHosDays");
                hospitaInfection.PAT_AGE = ajaxGet.GetTextValue("patAges");
                hospitaInfection.DIAGNOSE_NAME = ajaxGet.GetTextValue("diagnoseName");
                hospitaInfection.HOSPITAL_EXPENSES = ajaxGet.GetTextValue("hospitalExpense");
                hospitaInfection.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");
                hospitaInfection.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");
                hospitaInfection.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");
                hospitaInfection.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
                if ((ajaxGet.GetTextValue("infectTime") != "") && (ajaxGet.GetTextValue("infectTime") != null))
                {
                    hospitaInfection.INFECT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("infectTime")); ;
                }
                hospitaInfection.REPORT_DATA = dateNow;
                hospitaInfection.INFECT_DEPT = ajaxGet.GetTextValue("infectDept");
                hospitaInfection.REPORT_NAME = ajaxGet.GetTextValue("reporterName");
                hospitaInfection.PROGNOSIS = ajaxGet.GetTextValue("prognosis"); ;
                // The site/date pairs are parsed from the same text area that is stored whole in
                // INFECT_AREA_TIME on the next line. The card therefore keeps both the raw text
                // and the structured child rows built by GetObjectModels.
                hospitaInfection.HOSPITAL_INFECT_AREA_DATE = GetObjectModels(ajaxGet);
                hospitaInfection.INFECT_AREA_TIME = ajaxGet.GetTextValue("infectAreaAndTimeTextArea");
                hospitaInfection.INFECT_DISEASE_PROGNOSIS = ajaxGet.GetTextValue("infectDiseasePrognosis");
                hospitaInfection.URINARY_CATHE = ajaxGet.GetTextValue("urinaryCatheterizate");
                hospitaInfection.ARTERIOVENOUS_INTUBATE = ajaxGet.GetTextValue("arteriovenousIntubation");
                hospitaInfection.BREATH_MACHINE = ajaxGet.GetTextValue("breathingMachine");
                hospitaInfection.IMMUNO_SUPPRE_SU = ajaxGet.GetTextValue("ImmunosuppressiveSu");
                hospitaInfection.CHEMOTHERAPY_RADIOTHER = ajaxGet.GetTextValue("ChemotherapyRadiotherapy");
                hospitaInfection.OPERATOR_NAME = ajaxGet.GetTextValue("operatorName");
                hospitaInfection.ACT_OPERATOR = ajaxGet.GetTextValue("actOperator");
                if ((ajaxGet.GetTextValue("dateSurgery") != "") && (ajaxGet.GetTextValue("dateSurgery") != null))
                {
                    hospitaInfection.DATE_OF_SURGERY = Convert.ToDateTime(ajaxGet.GetTextValue("dateSurgery"));
                }
                hospitaInfection.OPERATOR_TIME = ajaxGet.GetTextValue("operaatorTime");
                hospitaInfection.ANAESTHESIA_TYPE = ajaxGet.GetTextValue("anaesthesiaType");
                hospitaInfection.AOUNDS_TYPE = ajaxGet.GetTextValue("aoundsType");
                hospitaInfection.EMERGENCY_OPERATOR = ajaxGet.GetTextValue("emergencyOperator");
                hospitaInfection.ETIOLOG_EXAMINATE = ajaxGet.GetTextValue("etiologExaminate");
                if ((ajaxGet.GetTextValue("sendTime") != "") && (ajaxGet.GetTextValue("sendTime") != null))
                {
                    hospitaInfection.SEND_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("sendTime"));
                }
                hospitaInfection.SAMPLE_NAME = ajaxGet.GetTextValue("sampleName");
                hospitaInfection.CHECK_METHOD = ajaxGet.GetTextValue("checkMethod");
                hospitaInfection.DRUG_SENSITE_TEST = ajaxGet.GetTextValue("DrugSensiteTest");
                hospitaInfection.DRUG_SENSITE_TEST_SPECIFIC = ajaxGet.GetTextValue("ParentDrugSensiteTestResult");
                hospitaInfection.USER_SYS_ID = ajaxGet.GetTextValue("reporterUserSysId");

                hospitaInfection.DEPT_ID = ajaxGet.GetTextValue("reporterDeptId");
                hospitaInfection.DEPT_NAME = ajaxGet.GetTextValue("reporterDeptName");
                // Blank grade values become "0" before conversion, so an unanswered grade is
                // stored as 0. Non-numeric text throws a FormatException outside the save try.
                hospitaInfection.EVENT_GRATE = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? "0" : ajaxGet.GetTextValue("EventGrate"));
                hospitaInfection.EVENT_GRATE_CHILD = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? "0" : ajaxGet.GetTextValue("EventGrateChild"));
                hospitaInfection.EVENT_GRATE_CHILD_NODES = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? "0" : ajaxGet.GetTextValue("EventGrateChildNodes"));

                hospitaInfection.BAN_CI = ajaxGet.GetTextValue("BanCi");
                hospitaInfection.BLMS = ajaxGet.GetTextValue("Blms");
                hospitaInfection.BLYYFX = ajaxGet.GetTextValue("Blyyfx");
                hospitaInfection.GJCS = ajaxGet.GetTextValue("Gjcs");
                hospitaInfection.HEADNAME = ajaxGet.GetTextValue("HeadName");
                hospitaInfection.YGOPTION = ajaxGet.GetTextValue("YgOption");
                if ((ajaxGet.GetTextValue("OptionTime") != "") && (ajaxGet.GetTextValue("OptionTime") != null))
                {
                    hospitaInfection.OPTIONTIME = Convert.ToDateTime(ajaxGet.GetTextValue("OptionTime"));

                }
                if ((ajaxGet.GetTextValue("OptionTimeo") != "") && (ajaxGet.GetTextValue("OptionTimeo") != null))
                {
                    hospitaInfection.OPTIONTIMEO = Convert.ToDateTime(ajaxGet.GetTextValue("OptionTimeo"));

                }
                hospitaInfection.OPTIONN = ajaxGet.GetTextValue("Option");
                hospitaInfection.OPTIONO = ajaxGet.GetTextValue("Optiono");
                hospitaInfection.OPTIONERNAME = ajaxGet.GetTextValue("OptionerName");
                hospitaInfection.OPTIONERNAMEO = ajaxGet.GetTextValue("OptionerNameo");

                // Inside this try every path ends as "ok" or "notok". A BLL result of false rolls
                // back, and any exception, including the one thrown below when ExecuteAll fails,
                // is caught and also rolls back.
                try
                {
                    // isgetnum is reused here to hold the BLL save result, replacing the
                    // serial-number flag set above.
                    isgetnum = hospitaInfectionBLL.SaveHospitaInfectionAndChildData(hospitaInfection);
                    if (isgetnum)
                    {
                        // "ok" is set only when the BLL save returned true and ExecuteAll also
                        // returned true. Both checks must pass.
                        if (tran.ExecuteAll())
                        {
                            result = "ok";
                            // The text message is sent only after a successful commit. Its failure
                            // is swallowed so that it cannot turn an already committed save into
                            // "notok".
                            try
                            {
                                ProcessPageBLL processPageBLL = new ProcessPageBLL(hisDataObj);//上报成功发送短信
                                processPageBLL.SendMessageToPhone("9");
                            }
                            catch (Exception ex)
                            {
                                //不显示
                            }
                        }
                        else
                        {
                            result = "notok";
                            // This throw deliberately lands in the catch below, so a failed
                            // ExecuteAll also reaches RollbackTran instead of leaving the Transfer
                            // as it is.
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        tran.RollbackTran();
                        result = "notok";
                    }
                }
                catch (System.Exception ex)
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }

            // The reply carries the single "result" value: "ok", "notok", or empty when no serial
            // number was available.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 修改医院感染上报卡
        /// <summary>
        /// 修改医院感染上报卡
        /// </summary>
        public void UdateHospitaInfectionData()
        {
            // Update mirrors the save, but the card number, AUTO_ID and report date come from the
            // client instead of being generated. It does not read HospitalId, the reporter id and
            // department fields, HeadName or the option fields that the save reads.
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL hospitaInfectionBLL =
                new HospitaInfectionBLL(tran, hisDataObj);
            Model.HOSPITAL_INFECTION_MODEL hospitaInfection = new HOSPITAL_INFECTION_MODEL();

            // The existing card is identified by the posted "cardId". No new number is generated,
            // so INFECT_NO keeps whatever value the client sends.
            hospitaInfection.INFECT_NO = ajaxGet.GetTextValue("cardId");
            hospitaInfection.PAT_NAME = ajaxGet.GetTextValue("patName");
            if ((ajaxGet.GetTextValue("patInHosTime") != "") && (ajaxGet.GetTextValue("patInHosTime") != null))
            {
                hospitaInfection.PAT_IN_HOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("patInHosTime"));
            }
            hospitaInfection.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            if ((ajaxGet.GetTextValue("patOutHosTime") != "") && (ajaxGet.GetTextValue("patOutHosTime") != null))
            {
                hospitaInfection.PAT_OUT_HOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("patOutHosTime"));
            }
            hospitaInfection.SEX_NAME = ajaxGet.GetTextValue("sexName");
            hospitaInfection.PAT_IN_HOS_DAYS = ajaxGet.GetTextValue("patInHosDays");
            hospitaInfection.PAT_AGE = ajaxGet.GetTextValue("patAges");
            hospitaInfection.DIAGNOSE_NAME = ajaxGet.GetTextValue("diagnoseName");
            hospitaInfection.HOSPITAL_EXPENSES = ajaxGet.GetTextValue("hospitalExpense");
            if ((ajaxGet.GetTextValue("infectTime") != "") && (ajaxGet.GetTextValue("infectTime") != null))
            {
                hospitaInfection.INFECT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("infectTime")); ;
            }
            // Unlike the save, the report date is taken from the posted "reportTime" when it is
            // non-empty, instead of the database clock.
            if ((ajaxGet.GetTextValue("reportTime") != "") && (ajaxGet.GetTextValue("reportTime") != null))
            {
                hospitaInfection.REPORT_DATA = Convert.ToDateTime(ajaxGet.GetTextValue("reportTime")); ;
            }
            hospitaInfection.INFECT_DEPT = ajaxGet.GetTextValue("infectDept");
            hospitaInfection.REPORT_NAME = ajaxGet.GetTextValue("reporterName");
            hospitaInfection.PROGNOSIS = ajaxGet.GetTextValue("prognosis"); ;
            hospitaInfection.INFECT_AREA_TIME = ajaxGet.GetTextValue("infectAreaAndTimeTextArea");
            // The site/date list is rebuilt from the text area on every update, with ORDER_INDEX
            // renumbered from 1 in text order.
            hospitaInfection.HOSPITAL_INFECT_AREA_DATE = GetObjectModels(ajaxGet);
            hospitaInfection.INFECT_DISEASE_PROGNOSIS = ajaxGet.GetTextValue("infectDiseasePrognosis");
            hospitaInfection.URINARY_CATHE = ajaxGet.GetTextValue("urinaryCatheterizate");
            hospitaInfection.ARTERIOVENOUS_INTUBATE = ajaxGet.GetTextValue("arteriovenousIntubation");
            hospitaInfection.BREATH_MACHINE = ajaxGet.GetTextValue("breathingMachine");
            hospitaInfection.IMMUNO_SUPPRE_SU = ajaxGet.GetTextValue("ImmunosuppressiveSu");
            hospitaInfection.CHEMOTHERAPY_RADIOTHER = ajaxGet.GetTextValue("ChemotherapyRadiotherapy");
            hospitaInfection.OPERATOR_NAME = ajaxGet.GetTextValue("operatorName");
            hospitaInfection.ACT_OPERATOR = ajaxGet.GetTextValue("actOperator");
            if ((ajaxGet.GetTextValue("dateSurgery") != "") && (ajaxGet.GetTextValue("dateSurgery") != null))
            {
                hospitaInfection.DATE_OF_SURGERY = Convert.ToDateTime(ajaxGet.GetTextValue("dateSurgery"));
            }
            hospitaInfection.OPERATOR_TIME = ajaxGet.GetTextValue("operaatorTime");
            hospitaInfection.ANAESTHESIA_TYPE = ajaxGet.GetTextValue("anaesthesiaType");
            hospitaInfection.AOUNDS_TYPE = ajaxGet.GetTextValue("aoundsType");
            hospitaInfection.EMERGENCY_OPERATOR = ajaxGet.GetTextValue("emergencyOperator");
            hospitaInfection.ETIOLOG_EXAMINATE = ajaxGet.GetTextValue("etiologExaminate");
            if ((ajaxGet.GetTextValue("sendTime") != "") && (ajaxGet.GetTextValue("sendTime") != null))
            {
                hospitaInfection.SEND_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("sendTime"));
            }
            hospitaInfection.SAMPLE_NAME = ajaxGet.GetTextValue("sampleName");
            hospitaInfection.CHECK_METHOD = ajaxGet.GetTextValue("checkMethod");
            hospitaInfection.DRUG_SENSITE_TEST = ajaxGet.GetTextValue("DrugSensiteTest");
            hospitaInfection.DRUG_SENSITE_TEST_SPECIFIC = ajaxGet.GetTextValue("ParentDrugSensiteTestResult");

            // AUTO_ID is converted straight from the posted "auto_id" with no blank default. An
            // empty string makes Convert.ToDecimal throw outside the try, so the reply is never
            // sent.
            hospitaInfection.AUTO_ID = Convert.ToDecimal(ajaxGet.GetTextValue("auto_id"));
            hospitaInfection.EVENT_GRATE = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? "0" : ajaxGet.GetTextValue("EventGrate"));
            hospitaInfection.EVENT_GRATE_CHILD = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? "0" : ajaxGet.GetTextValue("EventGrateChild"));
            hospitaInfection.EVENT_GRATE_CHILD_NODES = Convert.ToDecimal(string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? "0" : ajaxGet.GetTextValue("EventGrateChildNodes"));
            hospitaInfection.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");
            hospitaInfection.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");
            hospitaInfection.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");

            hospitaInfection.BAN_CI = ajaxGet.GetTextValue("BanCi");
            hospitaInfection.BLMS = ajaxGet.GetTextValue("Blms");
            hospitaInfection.BLYYFX = ajaxGet.GetTextValue("Blyyfx");
            hospitaInfection.GJCS = ajaxGet.GetTextValue("Gjcs");
            // The initial true is always overwritten by the BLL result before it is tested.
            bool isSavedData = true;
            try
            {
                // Same commit rule as the save: "ok" only when both the BLL update and ExecuteAll
                // succeed. Every other outcome rolls back the Transfer and replies "notok".
                isSavedData = hospitaInfectionBLL.UdateHospitaInfectionAndChildData(hospitaInfection);
                if (isSavedData)
                {
                    if (tran.ExecuteAll())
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
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (System.Exception ex)
            {
                tran.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 查询医院感染界面
        /// <summary>
        /// 查询医院感染数据
        /// </summary>
        public void SearchHospitalInfectData()
        {
            // The card search chooses its condition builder from "pageType", runs GetList with it
            // and replies with JSON in "list". It also stores the table and requested columns for
            // the Excel export.
            StringBuilder sql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);

            string pageType = ajaxGet.GetTextValue("pageType");
            // Both detail page types use the statistics detail conditions. Any other pageType,
            // including an empty one, uses the permission-filtered search conditions.
            if (pageType=="CheckDetail")
            {
                sql = GetSearchDetailTerm(ajaxGet);
            }
            else if (pageType=="CheckDetailDataHI")
            {
                sql = GetSearchDetailTerm(ajaxGet);
            }
            else
            {
                sql = GetSearchTerm(ajaxGet);
            }
            DataSet infectiousDataSet = tmp.GetList(sql.ToString());
            // The JSON is built from the first result table, or from an empty table when the
            // DataSet is null, so "list" is always a JSON string.
            string jsonString =
                ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable((infectiousDataSet == null) ? new DataTable() : infectiousDataSet.Tables[0]);
            //导出Excle需要
            AbstractSubPage.ExcelDataTable = infectiousDataSet.Tables[0];
            // The column list for the export is stored exactly as posted. It is kept alongside the
            // table from this same search.
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", jsonString);
            ajaxSend.Send(response);
        }
        #region 组装查询条件
        /// <summary>
        /// 组装查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public System.Text.StringBuilder GetSearchTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Returns a condition fragment in which every clause starts with " AND ". The BLL
            // appends it to its own query. Department filters come first, then an optional date
            // range, then a permission clause.
            StringBuilder queryTerm = new StringBuilder();
            string queryType = ajaxGet.GetTextValue("query_type");
            // These department values are matched inside quoted SQL literals, so they pass through
            // SqlText first. Note that the value posted as "reportDeptId" is compared against
            // A.DEPT_NAME.
            string reportDeptId = SqlText(ajaxGet.GetTextValue("reportDeptId"));
            string InfectDeptId = SqlText(ajaxGet.GetTextValue("InfectDeptId"));
            if (!string.IsNullOrEmpty(reportDeptId))
            {
                queryTerm.Append(" AND A.DEPT_NAME='" + reportDeptId + "' ");
            }
            if (!string.IsNullOrEmpty(InfectDeptId))
            {
                queryTerm.Append(" AND A.INFECT_DEPT='" + InfectDeptId + "' ");
            }
            string reportBeginDate = ajaxGet.GetTextValue("text_begin_date");
            string reportEndDate = ajaxGet.GetTextValue("text_end_date");
            // The user id and department come from hisDataObj, not from the request, and are
            // escaped the same way because they too end up inside quoted literals.
            string CurrUserSysId = SqlText(hisDataObj.UserSysId);
            string PermissionId = LoginPermissionId;
            string CurrUserDeptId = SqlText(hisDataObj.DeptId);
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string logincode = LoginUser.UserCode;

            // query_type "1" filters on the report date and "2" on the infection date. Any other
            // value adds no date condition at all.
            if (queryType == "1")
            {
                if ((reportBeginDate != "") && (reportBeginDate != null))
                {
                    // The posted text goes through Convert.ToDateTime and is re-formatted, so only
                    // a parsed date reaches the SQL. Unparseable text throws a FormatException.
                    queryTerm.Append(" AND A.REPORT_DATA>=to_date('" + Convert.ToDateTime(reportBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "', 'yyyy-mm-dd hh24:mi:ss')");
                }
                if ((reportEndDate != "") && (reportEndDate != null))
                {
                    // The end bound adds one day and uses <, which makes the whole end day
                    // inclusive. An end date D becomes "< D+1 00:00:00", so a card reported at
                    // 23:59 on D is still included.
                    queryTerm.Append(" AND A.REPORT_DATA<to_date('" + Convert.ToDateTime(reportEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                }
            }
            else if (queryType == "2")
            {
                if ((reportBeginDate != "") && (reportBeginDate != null))
                {
                    queryTerm.Append(" AND A.INFECT_DATE>=to_date('" + Convert.ToDateTime(reportBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "', 'yyyy-mm-dd hh24:mi:ss')");
                }
                if ((reportEndDate != "") && (reportEndDate != null))
                {
                    queryTerm.Append(" AND A.INFECT_DATE<to_date('" + Convert.ToDateTime(reportEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                }
            }
            // The permission id decides how far the search reaches. An id not listed here falls to
            // the default case and gets a clause that is always false.
            switch (PermissionId)
            {
                //院方、超级用户
                case "9":
                // Ids "9" and "10" add no restriction, so these users see every card that matches
                // the date and department filters.
                case "10":
                    {
                        break;
                    }
                //报卡医生
                case "0":
                // Ids "0" and "1" see only cards they reported themselves, matched on
                // A.USER_SYS_ID.
                case "1":
                    {
                        queryTerm.Append(" AND A.USER_SYS_ID='" + CurrUserSysId + "'");
                        break;
                    }
                //科室审核医生 查询上级科室医生上报的卡片
                case "2":
                    {
                        // A department reviewer whose posted department is not "IMC" sees their
                        // own cards plus any card that appears in DATA_PROCESSING_LOG with
                        // CARD_TYPE >= 2 for their department in any of the three department
                        // columns. With "IMC" no clause is added, so all cards are visible.
                        if (userBelongToDept != "IMC")
                        {
                            //非院感科审核医生可以查看本科室处理过的卡片
                            string param = " OR A.INFECT_NO IN " +
                                           "(SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG " +
                                           " WHERE (PROCESSE_DEPTMENT_ID = '" + CurrUserDeptId + "' OR " +
                                           " HEAD_PROCESSE_DEPTMENT_ID = '" + CurrUserDeptId + "' OR " +
                                           " DUTY_DEPTMENT_ID = '" + CurrUserDeptId + "') " +
                                           " AND CARD_TYPE >= 2) ";
                            // The parentheses around the USER_SYS_ID test and the OR sub-query
                            // keep the OR from escaping the surrounding AND chain.
                            queryTerm.Append(" AND (A.USER_SYS_ID='" + CurrUserSysId + "'").Append(param.ToString()).Append(")");
                        }
                        break;
                    }
                //院感报告人（查看科室所有上报医生上报的卡片）
                case "7":
                    {
                        //查询本科室+配置科室的卡片
                        ProcessPageBLL ProcessPageBLL = new ProcessPageBLL(hisDataObj);
                        // When a mapping is found for the login code, it replaces the user's own
                        // department id and is placed unchanged between the quotes of the IN lists
                        // below. When no mapping is found, the escaped department id from
                        // hisDataObj is used.
                        string deptMapping = ProcessPageBLL.GetDeptMaoppingHarm(logincode);
                        if (!string.IsNullOrEmpty(deptMapping))
                        {
                            CurrUserDeptId = deptMapping;
                        }
                        string param = " OR A.INFECT_NO IN " +
                                       "(SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG " +
                                       " WHERE (PROCESSE_DEPTMENT_ID IN ('" + CurrUserDeptId + "') OR " +
                                       " HEAD_PROCESSE_DEPTMENT_ID IN ('" + CurrUserDeptId + "') OR " +
                                       " DUTY_DEPTMENT_ID IN ('" + CurrUserDeptId + "')) " +
                                       " AND CARD_TYPE >= 2) ";
                        // Id "7" sees cards whose A.DEPT_ID is in the department set, or whose
                        // number is logged for that set with CARD_TYPE >= 2. The whole condition
                        // is again wrapped in parentheses.
                        queryTerm.Append(" AND (A.DEPT_ID IN('" + CurrUserDeptId + "')").Append(param.ToString()).Append(")");
                        break;
                    }
                default:
                    {
                        // "1=5" is never true, so a user with an unlisted permission gets an empty
                        // result instead of an error.
                        queryTerm.Append(" AND 1=5");
                        break;
                    }
            }
            return queryTerm;
        }
        #endregion
        #region 组装统计详细信息查询条件
        /// <summary>
        /// 组装统计详细信息查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public System.Text.StringBuilder GetSearchDetailTerm(ZYXmlAjaxGet ajaxGet)
        {
            // Builds conditions for the statistics drill-down. The period comes from "query_term",
            // whose shape depends on query_type_mx: "begin_end" for a range, a "yyyy-MM" month,
            // "year_quarter", "year_half" or a plain year. Department, grade, severity and
            // reporter filters follow.
            StringBuilder queryTerm = new StringBuilder();
            string queryTypeMX = ajaxGet.GetTextValue("query_type_mx");//查询类型
            string queryTerm_mx = SqlText(ajaxGet.GetTextValue("query_term"));//时间参数
            // The names are crossed over: report_dept_id holds the posted "detail_dept_id" and
            // filters INFECT_DEPT, while detail_dept_id holds "report_dept_id" and filters
            // A_C.DEPT_ID_SYS.
            string report_dept_id = SqlText(ajaxGet.GetTextValue("detail_dept_id"));//科室名称
            string detail_dept_id = SqlText(ajaxGet.GetTextValue("report_dept_id"));//科室名称
            string event_grate = SqlText(ajaxGet.GetTextValue("event_grate"));//事件级别
            string titleName = ajaxGet.GetTextValue("grate_title_name");
            string selectType = ajaxGet.GetTextValue("select_Type");
            string reportUserSysId = SqlText(ajaxGet.GetTextValue("reportUserSysId"));
            switch (queryTypeMX)
            {
                //按时间段
                case "0":
                    {
                        // The range form needs an underscore. "B_E" yields two parts, and either
                        // side may be empty to leave that bound open. A term with no underscore
                        // makes index [1] throw an IndexOutOfRangeException when the end bound is
                        // read.
                        if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[0]))
                        {
                            queryTerm.Append(" AND A.REPORT_DATA>=to_date('" + Convert.ToDateTime(queryTerm_mx.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "', 'yyyy-mm-dd hh24:mi:ss')");
                        }
                        if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[1]))
                        {
                            // As in the card search, the end date is pushed one day later and
                            // compared with <, so the end day is fully included.
                            queryTerm.Append(" AND A.REPORT_DATA<to_date('" + Convert.ToDateTime(queryTerm_mx.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "', 'yyyy-mm-dd hh24:mi:ss')");
                        }
                    } break;
                //按月
                case "1":
                    {
                        if (!string.IsNullOrEmpty(queryTerm_mx))
                        {
                            // The month text is compared to TO_CHAR(REPORT_DATA, 'yyyy-MM'), so it
                            // must be posted in that exact form, for example a four-digit year, a
                            // hyphen and a two-digit month.
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'yyyy-MM') = '" + queryTerm_mx + "'");
                        }
                    } break;
                //按季度
                case "2":
                    {
                        // The quarter form is "year_quarter". The second part is compared with
                        // Oracle's 'Q' format, whose values run from 1 to 4, and the first with
                        // the four-digit year. Both parts must be non-empty, or no period filter
                        // is added.
                        if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[0]) && !string.IsNullOrEmpty(queryTerm_mx.Split('_')[1]))
                        {
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'Q') = '" + queryTerm_mx.Split('_')[1] + "'");
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'YYYY') = '" + queryTerm_mx.Split('_')[0] + "'");
                        }
                    } break;
                //按半年
                case "3":
                    {
                        // For the half-year form "year_1", months 1 to 6 are kept. For "year_2" in
                        // the else branch, months 7 to 12 are kept. The year is added separately
                        // below, so a half with an empty year filters months across every year.
                        if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[0]) && !string.IsNullOrEmpty(queryTerm_mx.Split('_')[1]) && queryTerm_mx.Split('_')[1] == "1")
                        {
                            //上半年
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'MM') >=1");
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'MM') <=6");
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[1]) && queryTerm_mx.Split('_')[1] == "2")
                            {
                                //下半年
                                queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'MM') >=7");
                                queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'MM') <=12");
                            }
                        }

                        if (!string.IsNullOrEmpty(queryTerm_mx.Split('_')[0]))
                        {
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'YYYY') = '" + queryTerm_mx.Split('_')[0] + "'");
                        }
                    } break;
                //按年
                case "4":
                    {
                        // The year form compares the whole term with the four-digit year of
                        // REPORT_DATA. An empty term leaves the period open.
                        if (!string.IsNullOrEmpty(queryTerm_mx))
                        {
                            queryTerm.Append(" AND TO_CHAR(REPORT_DATA, 'YYYY') = '" + queryTerm_mx + "'");
                        }
                    } break;
            }
            //科室名称
            if ((!string.IsNullOrEmpty(report_dept_id)) && (report_dept_id != null))
            {
                queryTerm.Append(" AND INFECT_DEPT='" + report_dept_id + "'");
            }
            //科室名称
            if ((!string.IsNullOrEmpty(detail_dept_id)) && (detail_dept_id != null))
            {
                queryTerm.Append(" AND A_C.DEPT_ID_SYS ='" + detail_dept_id + "'");
            }
            //事件级别
            if ((!string.IsNullOrEmpty(event_grate)) && (event_grate != null))
            {
                queryTerm.Append(" AND EVENT_GRATE='" + event_grate + "'");
            }
            // The severity title maps to a child grade code: "轻度" gives '6', "中度" gives '7' and
            // "重度" gives '8'. Any other title adds nothing.
            if (!string.IsNullOrEmpty(titleName) && titleName == "轻度")
            {
                queryTerm.Append(" AND A.EVENT_GRATE_CHILD='6'");
            }
            if (!string.IsNullOrEmpty(titleName) && titleName == "中度")
            {
                queryTerm.Append(" AND A.EVENT_GRATE_CHILD='7'");
            }
            if (!string.IsNullOrEmpty(titleName) && titleName == "重度")
            {
                queryTerm.Append(" AND A.EVENT_GRATE_CHILD='8'");
            }
            // The client may post the literal strings "undefined" or "null" for a missing
            // reporter. These are treated like an empty value and add no filter.
            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" &&
                reportUserSysId != "null")
            {
                queryTerm.Append(" AND A.USER_SYS_ID= '" +
                                 reportUserSysId + "'");
            }
            return queryTerm;
        }
        #endregion
        #endregion

        #region 根据报卡编码查询卡片
        /// <summary>
        /// 根据报卡编码查询卡片
        /// </summary>
        public void GetObjectByCardId()
        {
            // Fetches cards through GetList and replies "result" "1" with the rows as "list", or
            // "0" when there are none.
            StringBuilder query = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            string cardId = SqlText(ajaxGet.GetTextValue("cardId"));
            string queryType = ajaxGet.GetTextValue("queryType");
            // The card-number condition is added only when queryType is "1". With any other value
            // the fragment stays empty, and GetList receives no condition from this handler.
            if (queryType == "1" && queryType != "")
            {
                query.Append(" AND INFECT_NO='" + cardId + "'");
            }

            DataSet listDataSet = tmp.GetList(query.ToString());
            if ((listDataSet == null) || (listDataSet.Tables[0] == null) ||
                (listDataSet.Tables[0].Rows.Count <= 0))
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", listDataSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        #endregion

        #region 删除无效医院感染卡片
        /// <summary>
        /// 根据报卡编码删除无效医院感染卡片
        /// </summary>
        public void DeleteInvalidFectiousDataById()
        {
            // Deletes by the posted card number through DeleteList and maps its boolean result to
            // "ok" or "notok". The card number is passed as posted, without SqlText.
            StringBuilder query = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            string cardId = ajaxGet.GetTextValue("cardId");
            bool result = tmp.DeleteList(cardId);
            ajaxSend.AddTextParam("result", result ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取发生部位及感染时间
        /// <summary>
        /// Parses the infection-site text area into child rows. The text is a list of "site_date;"
        /// entries, each ending in a semicolon. For "A_d1;B_;" the trailing ";" is cut, the split
        /// gives "A_d1" and "B_", and the rows become (A, d1, 1) and (B, null, 2).
        /// </summary>
        public IList<Model.HOS_INFECT_AREA_DATE> GetObjectModels(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.HOS_INFECT_AREA_DATE> dateIList = new List<Model.HOS_INFECT_AREA_DATE>();
            string infectArea = ajaxGet.GetTextValue("infectAreaAndTimeTextArea");//发生日期
            // An empty text area returns an empty list, so the card is saved with no site/date
            // child rows.
            if (infectArea == "")
            {

            }
            else
            {
                // Line breaks are removed first so that entries typed on separate lines join into
                // one string, then the last character is dropped on the assumption that it is the
                // final ";". Without that cut, Split would produce a trailing empty entry.
                infectArea = infectArea.Replace("\r\n", "");
                infectArea = infectArea.Substring(0, infectArea.Length - 1);
                string[] dates = infectArea.Split(';');
                for (int i = 0; i < dates.Length; i++)
                {
                    Model.HOS_INFECT_AREA_DATE date = new HOS_INFECT_AREA_DATE();
                    date.HOS_INFECT_AREA = dates[i].Split('_')[0];
                    // Split('_') on an entry with no underscore yields one element, so reading [1]
                    // throws an IndexOutOfRangeException. An entry like "B_" yields an empty
                    // second part and stores a null date.
                    if ((dates[i].Split('_')[1] == null) || (dates[i].Split('_')[1] == ""))
                    {
                        date.HOS_INFECT_DATE = null;
                    }
                    else
                    {
                        date.HOS_INFECT_DATE = Convert.ToDateTime(dates[i].Split('_')[1]);
                    }
                    // ORDER_INDEX is 1-based and follows the order in which entries appear in the
                    // text.
                    date.ORDER_INDEX = i + 1;
                    dateIList.Add(date);
                }
            }
            return dateIList;
        }
        #endregion


        #region 根据报卡编码查询感染时间
        /// <summary>
        /// 根据报卡编码查询卡片
        /// </summary>
        public void GetInfectAreaAndDate()
        {
            // Loads the stored site/date rows for one card by CARD_NO. It replies "1" with the
            // rows or "0" when none are found, using the same reply shape as the lookup by card
            // number.
            StringBuilder query = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            string cardId = SqlText(ajaxGet.GetTextValue("cardId"));
            query.Append(" AND CARD_NO='" + cardId + "'");
            DataSet listDataSet = tmp.GetInfectAreaAndDate(query.ToString());
            if ((listDataSet == null) || (listDataSet.Tables[0] == null) ||
                (listDataSet.Tables[0].Rows.Count <= 0))
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", listDataSet.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        #endregion     

        #region 医院概况
        /// <summary>
        /// 医院概况
        /// </summary>
        public void LoadingHosInfectData()
        {
            // Produces the hospital overview: the grouped infection rows as JSON, the sum of their
            // NUM column as the total number of infection cases, and a discharge count for the
            // same period.
            int sum_infect_area = 0;//医院感染总例次
            int pat_out_hos_count = 0;//住院人数
            //  查询条件
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HospitaInfectionBLL tmp = new HospitaInfectionBLL(hisDataObj);
            OtherSystemDataBLL bllOtherSystem = new OtherSystemDataBLL(hisDataObj);
            //查询条件拼接

            string sql_searchterm = TermAssemblage(ajaxGet);
            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");//早晚报

            // Query_HosType "1" loads the report-date grouping and every other value loads the
            // infection-area grouping. The condition fragment from TermAssemblage is built for the
            // same type, so the date column it uses matches the query chosen here.
            DataSet ds = Query_HosType == "1" ? tmp.LoadingHosInfectData(sql_searchterm) : tmp.LoadingHosInfectAreaData(sql_searchterm);
            string stJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The total adds the NUM column of every row of the first table. Three rows with
                // NUM 2, 0 and 5 give sum_infect_area 7.
                sum_infect_area += Convert.ToInt32(ds.Tables[0].Rows[i]["NUM"]);
            }
            //同一期间的出院人数：期间条件（卡片状态条件之前）中的日期列换为出院日期
            string outHosWhere = System.Text.RegularExpressions.Regex.Replace(sql_searchterm.Split(new[] { "  AND CARD_TYPE" }, StringSplitOptions.None)[0], @"(T\.)?(REPORT_DATA|CREATE_TIME)", "OUT_HOS_DATE");
            pat_out_hos_count = Convert.ToInt32(bllOtherSystem.GetPatOutHosCount(outHosWhere));

            // The two counts are sent as separate text values next to the JSON list, so the client
            // can work out a rate from them.
            ajaxSend.AddTextParam("sum_infect_area", sum_infect_area.ToString());
            ajaxSend.AddTextParam("pat_out_hos_count", pat_out_hos_count.ToString());
            ajaxSend.AddTextParam("list", stJson);
            ajaxSend.Send(response);
        }
        #endregion

        #region 组装查询条件
        /// <summary>
        /// 组装查询条件
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string TermAssemblage(ZYXmlAjaxGet ajaxGet)
        {
            //医院概况统计查询条件拼接
            StringBuilder sql_searchterm = new StringBuilder();
            sql_searchterm = sql_searchterm.Remove(0, sql_searchterm.Length);
            //时间类型
            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");
            string query_type = ajaxGet.GetTextValue("query_type");//查询类型
            string cardstate = SqlText(ajaxGet.GetTextValue("CardState")); //当前状态

            // query_type picks the period: "0" for a posted begin/end range, "1" for a month, "2"
            // for a quarter, "3" for a half-year and "4" for a year. The range case uses
            // unqualified column names and the others prefix "T.", which the overview's regex
            // accepts either way.
            switch (query_type)
            {
                //按时间段
                case "0":
                    {
                        if (Query_HosType == "2")
                        {
                            //生成时间
                            string begin_date_c = ajaxGet.GetTextValue("text_begin_date");
                            string end_date_c = ajaxGet.GetTextValue("text_end_date");

                            if ((begin_date_c != "") && (begin_date_c != null))
                            {
                                sql_searchterm.Append(" AND CREATE_TIME>=to_date('" + Convert.ToDateTime(begin_date_c).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            }
                            if ((end_date_c != "") && (end_date_c != null))
                            {
                                // The end of the range is moved one day later and compared with <,
                                // so the chosen end day is included in full for CREATE_TIME as
                                // well.
                                sql_searchterm.Append(" AND CREATE_TIME<to_date('" + Convert.ToDateTime(end_date_c).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            }
                        }
                        else if (Query_HosType == "1")
                        {
                            //报卡日期
                            string begin_date = ajaxGet.GetTextValue("text_begin_date");
                            string end_date = ajaxGet.GetTextValue("text_end_date");
                            if ((begin_date != "") && (begin_date != null))
                            {
                                sql_searchterm.Append(" AND REPORT_DATA>=to_date('" + Convert.ToDateTime(begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')");
                            }
                            if ((end_date != "") && (end_date != null))
                            {
                                sql_searchterm.Append(" AND REPORT_DATA<to_date('" + Convert.ToDateTime(end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                            }
                        }
                    }
                    break;
                    
                //按月
                case "1":
                    {
                        string query_month = SqlText(ajaxGet.GetTextValue("query_month"));//月份
                        if (Query_HosType == "1")
                        {
                            if (!string.IsNullOrEmpty(query_month))
                            {
                                // The month must be posted in 'yyyy-MM' form to match the TO_CHAR
                                // output. An empty month adds no condition.
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'yyyy-MM') = '" + query_month + "'");
                            }
                        }
                        else if (Query_HosType == "2")
                        {
                            if (!string.IsNullOrEmpty(query_month))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'yyyy-MM') = '" + query_month + "'");
                            }
                        }
                    }
                    break;
                //按季度
                case "2":
                    {
                        string query_year = SqlText(ajaxGet.GetTextValue("query_year"));//年份
                        string query_quarter = SqlText(ajaxGet.GetTextValue("query_quarter"));//季度
                        if (Query_HosType == "1")
                        {
                            // The quarter and year are applied only together. If either is empty,
                            // no period condition is added for this query type.
                            if (!string.IsNullOrEmpty(query_quarter) && !string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'Q') = '" + query_quarter + "'");
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'YYYY') = '" + query_year + "'");
                            }
                        }
                        else if (Query_HosType == "2")
                        {
                            if (!string.IsNullOrEmpty(query_quarter) && !string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'Q') = '" + query_quarter + "'");
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'YYYY') = '" + query_year + "'");
                            }
                        }
                    }
                    break;
                //按半年
                case "3":
                    {
                        string query_year = SqlText(ajaxGet.GetTextValue("query_year"));//年份
                        string query_halfyear = ajaxGet.GetTextValue("query_halfyear");//半年
                        if (Query_HosType == "1")
                        {
                            // For report dates the first half also requires a non-empty year,
                            // while the second half does not. For CREATE_TIME below, neither half
                            // checks the year. The year itself is appended separately whenever it
                            // is non-empty.
                            if (!string.IsNullOrEmpty(query_halfyear) && query_halfyear == "1" && !string.IsNullOrEmpty(query_year))//上半年
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'MM') >=1");
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'MM') <=6");
                            }
                            else if (!string.IsNullOrEmpty(query_halfyear) && query_halfyear == "2")//下半年
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'MM') >=7");
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'MM') <=12");
                            }
                            if (!string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'YYYY') = '" + query_year + "'");
                            }
                        }
                        else if (Query_HosType == "2")
                        {
                            if (!string.IsNullOrEmpty(query_halfyear) && query_halfyear == "1")//上半年
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'MM') >=1");
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'MM') <=6");
                            }
                            else if (!string.IsNullOrEmpty(query_halfyear) && query_halfyear == "2")//下半年
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'MM') >=7");
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'MM') <=12");
                            }
                            if (!string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'YYYY') = '" + query_year + "'");
                            }
                        }
                    }
                    break;
                //按年
                case "4":
                    {
                        string query_year = SqlText(ajaxGet.GetTextValue("query_year"));//年份
                        if (Query_HosType == "1")
                        {
                            if (!string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.REPORT_DATA, 'YYYY') = '" + query_year + "'");
                            }
                        }
                        else if (Query_HosType == "2")
                        {
                            if (!string.IsNullOrEmpty(query_year))
                            {
                                sql_searchterm.Append(" AND TO_CHAR(T.CREATE_TIME, 'YYYY') = '" + query_year + "'");
                            }
                        }
                    }
                    break;
            }

            // The card-state filter always comes last and always starts with two spaces.
            // LoadingHosInfectData depends on that prefix to cut the filter off before it counts
            // discharges.
            if ((cardstate != "") && (cardstate != null))
            {
                // Some posted states stand for a group of card types: "6" becomes 3 or 6, "23"
                // becomes 1, 21 or 44, and "4" becomes 23 or 4. Any other non-empty value is
                // matched exactly as a quoted CARD_TYPE.
                if (cardstate == "6")//已上报
                {
                    sql_searchterm.Append("  AND CARD_TYPE  IN (3,6)");
                }
                else if (cardstate == "23")//已审核
                {
                    sql_searchterm.Append("  AND CARD_TYPE  IN (1,21,44)");
                }
                else if (cardstate == "4")//退回
                {
                    sql_searchterm.Append("  AND CARD_TYPE  IN (23,4)");
                }
                else
                {
                    sql_searchterm.Append("  AND CARD_TYPE='" + cardstate + "'");
                }
            }
            return sql_searchterm.ToString();
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so that a value placed between quotes in the SQL stays
            // one literal: "a'b" becomes "a''b". Null is returned as null, and callers test it
            // with IsNullOrEmpty or != "".
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
