/*
 * Turns posted form values, read one by one through ajaxGet.GetTextValue, into an
 * OCCUPATION_IN_INFECT record, and builds its list of OCCUPATION_CONTINUOUS_IMPROVEMENT rows from
 * numbered fields. The record's review state comes from two places: the OIERadio node of the
 * BasisConfig settings, which ConfigPageBLL reads, and the posted CardState field. IsDept reads
 * the same OIERadio node to decide whether a department id appears in the configured OIEDeptId
 * list. The remaining members turn an existing event's state into the next processing-log row,
 * join department ids into a quoted comma-separated string, and pass an image URL update on to
 * MedicalNurseEventBLL.
 */
using System;
using Model;
using TelbeTo;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;
using ZYDAL;
using ZYUtilTools;
using Newtonsoft.Json.Linq;
using ZYModel.ZYAERS;
using ZYBLL.ConfigPage;


namespace ZYBLL.MedicalNurseEvent
{
    public partial class BMedicalNurseEvent : AbstractBound
    {
        /// <summary>
        /// 获取医务人员职业暴露及医院感染事件表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public OCCUPATION_IN_INFECT GetOccupationalExposureInInfectDataModel(ZYXmlAjaxGet ajaxGet, string type)
        {
            // nursetype is read once here and used only near the end, where it picks which pair of
            // form fields fills REPORTER and REPORT_DEPT.
            string nursetype = ajaxGet.GetTextValue("NurseTypeProcess");

            OCCUPATION_IN_INFECT occupationalexpose = new OCCUPATION_IN_INFECT();
            occupationalexpose.USER_DEPT_NAME = ajaxGet.GetTextValue("patInDeptName");
            occupationalexpose.USER_NAME = ajaxGet.GetTextValue("userName");
            occupationalexpose.SEX_NAME = ajaxGet.GetTextValue("sexName");
            occupationalexpose.PAT_AGE = ajaxGet.GetTextValue("patAge");
            occupationalexpose.TELPHONE = ajaxGet.GetTextValue("telPhone");
            // When Jobcategory is exactly "其他", JOB_CATEGORY is not assigned and keeps the model's
            // default value. Any other value, including an empty string, is copied as it is.
            var jobCat = ajaxGet.GetTextValue("Jobcategory");
            if (jobCat != "其他")
            {
                occupationalexpose.JOB_CATEGORY = jobCat;
            }
            occupationalexpose.VACCINATION_BEFORE = ajaxGet.GetTextValue("VaccinationBeforeExposure");
            occupationalexpose.INOCULATION_TIME = ajaxGet.GetTextValue("InoculationTime");
            occupationalexpose.HIV_INFECT = ajaxGet.GetTextValue("HIVInfect");
            occupationalexpose.HEPATITIS_B_VIRUS = ajaxGet.GetTextValue("HepatitisBVirusInfectionCarry");
            occupationalexpose.HEPATITIS_C_VIRUS = ajaxGet.GetTextValue("HepatitisCVirusInfectionCarry");
            occupationalexpose.SYPHILIS = ajaxGet.GetTextValue("Syphilis");
            occupationalexpose.OTHER_INFECT_HISTORY = ajaxGet.GetTextValue("other_infect_history");

            // Every optional date in this method follows the same pattern: null or empty text
            // stores null, and any other text goes through Convert.ToDateTime. That call throws
            // FormatException on text it cannot parse, so one malformed date stops the whole model
            // from being built.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("OpenAssemblyTime")))
            {
                occupationalexpose.OPENASSEMBLY_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("OpenAssemblyTime"));
            }
            else
            { occupationalexpose.OPENASSEMBLY_TIME = null; }
            occupationalexpose.OPENASSEMBLY_PLACE = ajaxGet.GetTextValue("OpenassemblyPlace");
            occupationalexpose.OPENASSEMBLY_PART = ajaxGet.GetTextValue("OpenAssemblyPart");
            occupationalexpose.OPENASSEMBLY_TYPE = ajaxGet.GetTextValue("OpenAssemblyType");
            occupationalexpose.OPENASSEMBLYTYPE_JCBL = ajaxGet.GetTextValue("OpenAssemblyType_jcbl");
            occupationalexpose.OPENASSEMBLYTYPE_OTHER = ajaxGet.GetTextValue("OpenAssemblyType_other");
            occupationalexpose.OPENASSEMBLYTYPE_OTHER_CX = ajaxGet.GetTextValue("OpenAssemblyType_other_cx");
            occupationalexpose.EXPOSURE_DEGREE = ajaxGet.GetTextValue("ExposureDegree");
            occupationalexpose.SHARP_EXPOSURE_TYPES = ajaxGet.GetTextValue("SharpExposureTypes");
            occupationalexpose.OTHER_SHARP_EXPOSURE_TYPES = ajaxGet.GetTextValue("OtherSharpExposureTypes");
            occupationalexpose.BLOOD_BODY_FLUID_POLLUTION = ajaxGet.GetTextValue("BloodBodyFluidPollution");
            occupationalexpose.WHAT_OPERATION_PERFORMED = ajaxGet.GetTextValue("WhatOperationPerformedWhenExposureOccurs");
            occupationalexpose.OTHER_WHAT_OPERATION_PERFORMED = ajaxGet.GetTextValue("OtherWhatOperationPerformedWhenExposureOccurs");
            occupationalexpose.BLOOD_BORNE_DISEASES = ajaxGet.GetTextValue("BloodBorneDiseases");
            occupationalexpose.LOCAL_TREATMENT_AFTER_EXPOSURE = ajaxGet.GetTextValue("LocalTreatmentAfterExposure");
            occupationalexpose.WHETHER_RECEIVE_PREVENTIVE = ajaxGet.GetTextValue("WhetherNotReceivePreventiveTreatment");
            occupationalexpose.PAT_NAME = ajaxGet.GetTextValue("patName");
            occupationalexpose.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            occupationalexpose.SOURCE_BLOOD_BORNE = ajaxGet.GetTextValue("ASourceBloodBorneDiseaseExposure");
            occupationalexpose.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            occupationalexpose.OTHER_SOURCE_BLOOD_BORNE = ajaxGet.GetTextValue("OtherASourceBloodBorneDiseaseExposure");
            // REPORT_TIME is the server clock at the moment the model is built, not a posted
            // value, so the same form submitted twice gets two different times.
            occupationalexpose.REPORT_TIME = DateTime.Now;
            occupationalexpose.REPORTR_NAME = ajaxGet.GetTextValue("hidLoginUserName");
            occupationalexpose.REPORTR_DEPT_NAME = ajaxGet.GetTextValue("hidLoginUserDeptName");
            occupationalexpose.REPORTER_USER_ID = ajaxGet.GetTextValue("hidLoginUserSysId");
            occupationalexpose.REPORTR_DEPT_ID = ajaxGet.GetTextValue("hidLoginUserDeptId");
            // An empty EventGrate or EventGrateChild is stored as "0". GetTextValue is called
            // twice. Only an exact "" counts as empty: a null result fails the comparison and is
            // stored as null.
            occupationalexpose.EVENT_GRATE = ajaxGet.GetTextValue("EventGrate") == "" ? "0" : ajaxGet.GetTextValue("EventGrate");
            occupationalexpose.EVENT_GRATE_CHILD = ajaxGet.GetTextValue("EventGrateChild") == "" ? "0" : ajaxGet.GetTextValue("EventGrateChild");
            occupationalexpose.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");
            occupationalexpose.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");
            occupationalexpose.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");
            occupationalexpose.BAN_CI = ajaxGet.GetTextValue("BanCi");
            occupationalexpose.OTHER_OPENASSEMBLY_TYPE = ajaxGet.GetTextValue("OtherOpenAssemblyType");
            occupationalexpose.NM = ajaxGet.GetTextValue("Nm");
            occupationalexpose.OTHER_NM = ajaxGet.GetTextValue("otherNm");
            occupationalexpose.PREVENTION = ajaxGet.GetTextValue("Prevention");
            occupationalexpose.OTHER_PREVENTION = ajaxGet.GetTextValue("otherPrevention");
            occupationalexpose.TREATMENT_MEASURES = ajaxGet.GetTextValue("TreatmentMeasures");
            occupationalexpose.OTHER_TREATMENT_MEASURES = ajaxGet.GetTextValue("otherTreatmentMeasures");
            // The config reader is built on the same hisDataObj as the rest of this class, so it
            // reads the settings of the current data context.
            ConfigPageBLL cf = new ConfigPageBLL(base.hisDataObj);
            string cardState = ajaxGet.GetTextValue("CardState");
            //根据配置判断当前上报完成之后的状态： 上报完成和上报医务科中间会节点
            var OIERadio = cf.ConfigXmlSelectNode("BasisConfig", "OIERadio");
            // When OIERadio is "0" the submitted card stops at the 上报医务科 state. Any other value,
            // including empty or missing, marks the card 上报完成 straight away.
            if (OIERadio == "0")
            {
                occupationalexpose.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.上报医务科);
            }
            else
            {
                occupationalexpose.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.上报完成);
            }

            // This check has to come after the config branch. A card saved as "SaveNotSubmit" is
            // forced to 暂存 whatever OIERadio says. If the two steps were swapped, the config
            // branch would overwrite the draft state.
            if (cardState == "SaveNotSubmit")
            {
                occupationalexpose.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.暂存);
            }

            occupationalexpose.HEAD_NAME = ajaxGet.GetTextValue("headName");
            occupationalexpose.EXPOSURE_PROCESS = ajaxGet.GetTextValue("ExposureProcess");
            occupationalexpose.NAME = ajaxGet.GetTextValue("Name");
            occupationalexpose.TDSEXNAME = ajaxGet.GetTextValue("tdSexName");
            occupationalexpose.WORK_AGE_YEAR = ajaxGet.GetTextValue("WorkAgeYear");
            occupationalexpose.WORK_AGE_MONTH = ajaxGet.GetTextValue("WorkAgeMonth");
            occupationalexpose.DEPT_NAME = ajaxGet.GetTextValue("DeptName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("InjuryTime")))
            {
                occupationalexpose.INJURY_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("InjuryTime"));
            }
            else
            { occupationalexpose.INJURY_TIME = null; }
            occupationalexpose.INJURY_WEEK = ajaxGet.GetTextValue("InjuryWeek");
            occupationalexpose.EDUCATION_SC = ajaxGet.GetTextValue("EducationSc");
            occupationalexpose.TITLE_SC = ajaxGet.GetTextValue("TitleSc");
            occupationalexpose.TELEPHONE = ajaxGet.GetTextValue("Telephone");
            occupationalexpose.RESULT = ajaxGet.GetTextValue("Result");
            occupationalexpose.RELATED_TRAIN = ajaxGet.GetTextValue("RelatedTrain");
            occupationalexpose.PAT_NAME_SC = ajaxGet.GetTextValue("Pat_Name");
            occupationalexpose.PAT_TEL_SC = ajaxGet.GetTextValue("Pat_Tel");
            occupationalexpose.PAT_IN_HOS_NUM_SC = ajaxGet.GetTextValue("patInHosNum");
            occupationalexpose.USER_IN_HOS_CODE = ajaxGet.GetTextValue("userInHosCode");
            occupationalexpose.WHETHER_HEPATITIS_BVACCINE = ajaxGet.GetTextValue("WhetherHepatitisBVaccine");
            occupationalexpose.INJECTION_TIME = ajaxGet.GetTextValue("InjectionTime");
            occupationalexpose.HEPATITIS_BVACCINE = ajaxGet.GetTextValue("HepatitisBVaccine");
            occupationalexpose.WORK_CATEGORY = ajaxGet.GetTextValue("WorkCategory");
            occupationalexpose.INJURY_PLACE = ajaxGet.GetTextValue("InjuryPlace");
            occupationalexpose.SHARP_SPECIES = ajaxGet.GetTextValue("SharpSpecies");
            occupationalexpose.INJURY_REASON = ajaxGet.GetTextValue("InjuryReason");
            occupationalexpose.WHETHER_USER = ajaxGet.GetTextValue("WhetherUser");
            occupationalexpose.SHARP_PURPOSE = ajaxGet.GetTextValue("SharpPurpose");
            occupationalexpose.WHETHER_RIGHT_OPERATION = ajaxGet.GetTextValue("WhetherRightOperation");
            occupationalexpose.WHETHER_SHARP_BLOOD_POLLUTION = ajaxGet.GetTextValue("WhetherSharpBloodPollution");
            occupationalexpose.WHETHER_BLOOD_DISEASE = ajaxGet.GetTextValue("WhetherBloodDisease");
            occupationalexpose.WHETHER_WITH_PAT = ajaxGet.GetTextValue("WhetherWithPat");
            occupationalexpose.WHETHER_HEPATITISB = ajaxGet.GetTextValue("WhetherHepatitisB");
            occupationalexpose.WHETHER_HEPATITIS_BSURFACE_SC = ajaxGet.GetTextValue("WhetherHepatitisBSurfaceAntigen");
            occupationalexpose.WHETHER_HEPATITISC = ajaxGet.GetTextValue("WhetherHepatitisC");
            occupationalexpose.WHETHER_AIDS = ajaxGet.GetTextValue("WhetherAIDS");
            occupationalexpose.WHETHER_SYPHILIS = ajaxGet.GetTextValue("WhetherSyphilis");
            occupationalexpose.WHETHER_SYPHILIS_RPR = ajaxGet.GetTextValue("WhetherSyphilisRPR");
            occupationalexpose.WHETHER_SYPHILIS_TPPOSITIVE = ajaxGet.GetTextValue("WhetherSyphilisTPPositive");
            occupationalexpose.BLOODTESTRESULT = ajaxGet.GetTextValue("BloodTestResult");
            occupationalexpose.EXPOSURE_SOURCE_INSPECTION = ajaxGet.GetTextValue("ExposureSourceInspection");
            occupationalexpose.EXPOSED_PERSON_INSPECTION = ajaxGet.GetTextValue("ExposedPersonInspection");
            occupationalexpose.BEFORE_OPERATION = ajaxGet.GetTextValue("BeforeOperation");
            occupationalexpose.WOUND_TREATMENT_CHECK = ajaxGet.GetTextValue("WoundTreatmentCheck");
            occupationalexpose.SHARP_SITE = ajaxGet.GetTextValue("SharpSite");
            occupationalexpose.HAND_SHARP = ajaxGet.GetTextValue("HandSharp");
            occupationalexpose.INJURY_EXTENT = ajaxGet.GetTextValue("InjuryExtent");
            occupationalexpose.SHARP_USER = ajaxGet.GetTextValue("SharpUser");
            occupationalexpose.USER_CHECK_COST = ajaxGet.GetTextValue("UserCheckCost");
            occupationalexpose.PAT_CHECK_COST = ajaxGet.GetTextValue("PatCheckCost");
            occupationalexpose.USER_PREVENT_TREAT_COST = ajaxGet.GetTextValue("UserPreventTreatCost");
            occupationalexpose.PAT_PREVENT_TREAT_COST = ajaxGet.GetTextValue("PatPreventTreatCost");
            occupationalexpose.OTHER_COST = ajaxGet.GetTextValue("OtherCost");
            occupationalexpose.TOTAL_COST = ajaxGet.GetTextValue("TotalCost");
            occupationalexpose.OFF_JOB_DAYS = ajaxGet.GetTextValue("OffJobDays");
            occupationalexpose.INJURY_PROCESS = ajaxGet.GetTextValue("InjuryProcess");
            // When nursetype is "1", the Reporter and ReportDept fields are used. Any other value,
            // including empty, takes the ReportNameWy and ReportDeptNameWy fields. Only one of the
            // two field pairs ever reaches the model.
            if (nursetype == "1")
            {
                occupationalexpose.REPORTER = ajaxGet.GetTextValue("Reporter");
                occupationalexpose.REPORT_DEPT = ajaxGet.GetTextValue("ReportDept");
            }
            else
            {
                occupationalexpose.REPORTER = ajaxGet.GetTextValue("ReportNameWy");
                occupationalexpose.REPORT_DEPT = ajaxGet.GetTextValue("ReportDeptNameWy");
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                occupationalexpose.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            { occupationalexpose.REPORT_DATE = null; }
            occupationalexpose.MANGER_NAME = ajaxGet.GetTextValue("MangerName");
            occupationalexpose.REMARK = ajaxGet.GetTextValue("Remark");
            occupationalexpose.TREATMENT_MEASURES_SC = ajaxGet.GetTextValue("TreatmentMeasuresSc");
            occupationalexpose.BADTHING_NAME = ajaxGet.GetTextValue("BadThingName");
            occupationalexpose.EVENT_PROCESS_PASS = ajaxGet.GetTextValue("EventProcessPass");
            occupationalexpose.REPORT_POSTIONWY = ajaxGet.GetTextValue("ReportPostionWy");
            occupationalexpose.BADEVENT_CLASS = ajaxGet.GetTextValue("BadEventClass");
            occupationalexpose.GIVE_DEAL_METHOD = ajaxGet.GetTextValue("GiveDealMethod");
            occupationalexpose.REASON_AND_DEAL = ajaxGet.GetTextValue("ReasonAndDeal");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReadDate")))
            {
                occupationalexpose.READ_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReadDate"));
            }
            else
            { occupationalexpose.READ_DATE = null; }
            occupationalexpose.READ_MAN = ajaxGet.GetTextValue("ReadMan");
            occupationalexpose.HEADER = ajaxGet.GetTextValue("header");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDateWy")))
            {
                occupationalexpose.REPORT_DATEWY = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDateWy"));
            }
            else
            { occupationalexpose.REPORT_DATEWY = null; }
            occupationalexpose.PAT_DEPT = ajaxGet.GetTextValue("patDept");
            occupationalexpose.PAT_SEX = ajaxGet.GetTextValue("patSex");
            occupationalexpose.PAT_AGE_PAT = ajaxGet.GetTextValue("patAgepat");
            occupationalexpose.CONTACT_VOLUME = ajaxGet.GetTextValue("ContactVolume");
            occupationalexpose.CONTACT_TIME = ajaxGet.GetTextValue("ContactTime");
            occupationalexpose.EXPOSED_BODY_FLUIDS = ajaxGet.GetTextValue("ExposedBodyFluids");
            occupationalexpose.EXPOSED_OCCUR_ACTIONS = ajaxGet.GetTextValue("ExposedOccurActions");
            occupationalexpose.OTHER_EXPOSED_OCCUR_ACTIONS = ajaxGet.GetTextValue("otherExposedOccurActions");
            // The improvement rows are read from the same ajaxGet. Any exception thrown while
            // parsing their count or dates comes out of this method too, and then no model is
            // returned.
            occupationalexpose.SUSPECTED_CONTINUOUS_LIST = GetSuspectedContinuousList(ajaxGet);
            return occupationalexpose;
        }
        /// <summary>
        /// 获取持续改进表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<OCCUPATION_CONTINUOUS_IMPROVEMENT> GetSuspectedContinuousList(ZYXmlAjaxGet ajaxGet)
        {
            IList<OCCUPATION_CONTINUOUS_IMPROVEMENT> list = new List<OCCUPATION_CONTINUOUS_IMPROVEMENT>();
            // The row count comes from SuspectedDrugNum. Convert.ToInt32 turns null into 0 and
            // throws FormatException on empty or non-numeric text. A count of 0 or less returns an
            // empty list. For example, "2" reads AnalyDate0, AnalyOpion0 and AnalyResult0, then
            // the same three fields with suffix 1.
            int num = Convert.ToInt32(ajaxGet.GetTextValue("SuspectedDrugNum"));
            for (int i = 0; i < num; i++)
            {

                OCCUPATION_CONTINUOUS_IMPROVEMENT suspectedContinuous = new OCCUPATION_CONTINUOUS_IMPROVEMENT();
                // Only an exact empty string gives a null ANALY_DATE. A missing field that comes
                // back as null goes to Convert.ToDateTime, which turns null into DateTime.MinValue
                // rather than null.
                if (ajaxGet.GetTextValue("AnalyDate" + i) == "")
                {
                    suspectedContinuous.ANALY_DATE = null;
                }
                else
                {
                    suspectedContinuous.ANALY_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("AnalyDate" + i));
                }
                suspectedContinuous.ANALY_OPION = ajaxGet.GetTextValue("AnalyOpion" + i);
                suspectedContinuous.ANALY_RESULT = ajaxGet.GetTextValue("AnalyResult" + i);
                // Rows are added in index order, so the list keeps the order in which the form
                // numbered them.
                list.Add(suspectedContinuous);
            }
            return list;

        }
        /// <summary>
        /// 该科室编辑数据的权限
        /// </summary>
        /// <param name="hidLoginUserDeptId"></param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // The method returns true only if hidLoginUserDeptId is one of the configured
            // department ids. It returns false in every other case, including a missing or badly
            // shaped config value.
            bool flage = false;
            ConfigPageBLL cf = new ConfigPageBLL(hisDataObj); 
              string   DeptCode = "";
            var OIERadio = cf.ConfigXmlSelectNode("BasisConfig", "OIERadio"); //选择的是哪个配置方案
            //配置方案0走这个方法去验证权限
            if (OIERadio == "0")
            {
               // OIEDeptId is read only under OIERadio "0". With any other setting DeptCode stays
               // "", splitting it gives a single element, and the method returns false. Under
               // those settings no department gets this permission.
               DeptCode = cf.ConfigXmlSelectNode("BasisConfig", "OIEDeptId");
            }

            // The value must contain at least one ';'. Only the part between the first and second
            // ';' is used, split on ','. For example, "X;12,15;Y" gives ["12","15"], so department
            // "15" returns true. "X" and "Y" are ignored.
            string[] s = DeptCode.Split(';');
            if (s.Length>1)
            {  s = s[1].Split(','); }
            else
            { return false; }
            for (int i = 0; i < s.Length; i++)
            {
                // The match is exact, case-sensitive string equality with no trimming. A
                // configured "12, 15" yields " 15", which does not match "15".
                if (hidLoginUserDeptId == s[i])//如果在配置表中存在科室ID和登录人的科室ID一致就返回true
                { flage = true;
                    break;
                }
            }
            return flage;
        }

        /// <summary>
        /// 获取下一步状态日志表Model(医务人员职业暴露及医院感染事件表提交)
        /// </summary>
        /// <param name="medicalModel"></param>
        /// <returns></returns>
        public DATA_PROCESSING_LOG GetAddPrepareModel(MEDICAL_ADVERSE_EVENT medicalModel)
        {
            // Builds the log row for the step that follows a submitted event. It is only filled in
            // here, not saved, so the caller has to persist it.
            DATA_PROCESSING_LOG log = new DATA_PROCESSING_LOG();

            //根据卡片当前状态决定下一步状态
            if (medicalModel.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.上报医务科))
            {

                //向数据日志表中添加下一步日志
                log.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.通知医务科);
            }
            else
            {
                log.NEXT_STEP_STATE = Convert.ToDecimal(ReportCardState.上报医政科);

            }

            log.PROCESSE_OPINION = "";
            log.CARD_NO = medicalModel.CARD_NO;
            // CARD_TYPE is filled with the card's current state value, not a separate type code.
            // The row therefore carries both the present state and the NEXT_STEP_STATE chosen
            // above.
            log.CARD_TYPE = Convert.ToDecimal(medicalModel.REPORT_CARD_STATE);

            // The handling person, department and their ids are copied from the event's reporter
            // fields, and the time is the server clock. The log therefore names the reporter, not
            // whoever is logged in when this runs.
            log.PROCESSE_DATE = DateTime.Now;
            log.PROCESSE_DEPTMENT = medicalModel.REPORT_DEPT_NAME;
            log.PROCESSE_DEPTMENT_ID = medicalModel.REPORT_DEPT_ID;
            log.PROCESSE_NAME = medicalModel.REPORTER;
            log.PROCESSE_USER_ID = medicalModel.REPORT_USER_SYS_ID;


            return log;
        }
        /// <summary>
        /// 拼接成一个字符串
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public string getDeptId(string[] deptCode)
        {

            // Wraps each id in single quotes and adds a comma after it, then drops the last comma.
            // For example, ["a","b"] builds "'a','b'," and returns "'a','b'". Callers must pass at
            // least one element: for an empty array the Substring length is -1, which throws
            // ArgumentOutOfRangeException.
            string deptId = "";
            for (int i = 0; i < deptCode.Length; i++)
            {
                // Ids are inserted exactly as given, with no trimming or escaping, and repeated
                // string concatenation builds a new string on each pass.
                deptId = deptId + "'" + deptCode[i] + "',";
            }
            deptId = deptId.Substring(0, deptId.Length - 1);
            return deptId;
        }

        /// <summary>
        /// 修改imageURL字段
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="imageURL"></param>
        /// <returns></returns>
        public bool UpdateImageURL(string cardNo, string imageURL,string type)
        {
            // Builds a new MedicalNurseEventBLL on this class's hisDataObj and returns its result
            // unchanged. cardNo, imageURL and type are passed on as they are, so whatever that
            // class does with type decides which record or field gets updated.
            MedicalNurseEventBLL mb = new MedicalNurseEventBLL(hisDataObj);
            return mb.UpdateImageURL(cardNo, imageURL,type);
        }
    }
}
