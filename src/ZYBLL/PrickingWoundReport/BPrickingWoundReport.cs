/*
 * Serves AJAX requests for three kinds of incident report cards: sharps injuries, inpatient dosing
 * errors and inpatient falls or bed drops. All the work happens in the constructor. It reads the
 * "para" request parameter and calls one handler; a "para" that matches no case writes nothing to
 * the response. Add and update handlers build a model from the posted text fields and pass it to a
 * PrickingWoundReportBLL that shares a Transfer. They commit with ExecuteAll, roll back on
 * failure, and answer with a "result" of "ok,<card number>" or "notok". Get handlers look up one
 * card by CARD_NO through a BLL built without a Transfer and return its first table as "list".
 */
using System;
using System.Web;
using System.Web.UI;
using TelbeTo;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYHISDAL;

namespace ZYBLL.PrickingWoundReport
{
    #region 锐器伤上报卡相关
    /// <summary>
    /// 锐器伤上报卡Ajax对象类
    /// </summary>
    public class BPrickingWoundReport : AbstractBound
    {
        /// <summary>
        /// Set from the page in the constructor before dispatch. Every handler reads posted fields
        /// through this request and writes its single reply through the response field below.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">控制页面</param>
        public BPrickingWoundReport(AbstractSubPage page)
            : base(page)
        {
            // These two assignments must stay above the switch, because the handlers it calls read
            // these fields rather than the page.
            request = page.Request;
            response = page.Response;
            try
            {
                // The comparison is exact and case-sensitive, so "addTumbleDropBedReport" matches
                // nothing. A missing (null) para also matches no case and leaves the response
                // empty.
                switch (page.Request.Params["para"])
                {
                    //上报锐器伤上报登记表
                    case "AddPrickingWoundReportAjax":
                        // The client must send "AddPrickingWoundReportAjax" here; the para string,
                        // not the method name, is what has to match.
                        AddPrickingWoundReport();
                        break;
                    //修改锐器伤上报登记表
                    case "UpdatePrickingWoundReport":
                        UpdatePrickingWoundReport();
                        break;
                    //获取单表中锐器伤上报登记表记录
                    case "GetPrickingWoundReporCardNotList":
                        GetPrickingWoundReporCardNotList();
                        break;
                   // 上报住院患者给药差错报告登记表
                    case "AddInpatientDosingErrors":
                        AddInpatientDosingErrors();
                        break;
                    // 获取单表中住院患者给药差错报告登记表记录
                    case "GetInpatientDosingErrorsCardNotList":
                        GetInpatientDosingErrorsCardNotList();
                        break;
                    //修改住院患者给药差错报告登记表
                    case "UpdateInpatientDosingErrorsCardNo":
                        UpdateInpatientDosingErrorsCardNo();
                        break;
                    //上报住院患者跌倒、坠床登记表
                    case "AddTumbleDropBedReport":
                        AddTumbleDropBedReport();
                        break;
                    //获取单表中住院患者跌倒、坠床登记表记录
                    case "GetTumbleDropBedReportCardNotList":
                        GetTumbleDropBedReportCardNotList();
                        break;
                    //修改住院患者跌倒、坠床登记表记录
                    case "UpdateTumbleDropBedReportCardNoList":
                        UpdateTumbleDropBedReportCardNoList();
                        break;
                }
            }
            catch (Exception e)
            {
                // Only exceptions that escape a handler reach this catch. They come from building
                // the reader, sender or model outside the handlers' try blocks, or from the get
                // handlers, which have no try of their own. They are logged under the runtime
                // class name, and nothing further is written to the response.
                ErrorLog.AddErrorLog("1", e,this.GetType().Name);
            }
        }

        #region 修改住院患者跌倒、坠床登记表记录

        /// <summary>
        /// 修改住院患者跌倒、坠床登记表记录
        /// </summary>
        public void UpdateTumbleDropBedReportCardNoList()
        {
            // Starts empty; each path through the try below sets it to "ok,..." or "notok" before
            // it is sent.
            string result = string.Empty;
            // One Transfer per request. The BLL below is given it, and the outcome is settled only
            // here, by ExecuteAll or RollbackTran.
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // The model is built outside the try. A failure while reading fields therefore escapes
            // to the constructor's catch with no rollback and no "result" reply.
            TUMBLE_DROP_BED model = GetHospitalTumbleDropBedModel(ajaxGet);
            // The model builder never sets CARD_NO, so the record to update is named by the posted
            // CARD_NO. The same value is echoed in the "ok," reply, e.g. a posted 123 gives
            // "ok,123".
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            try
            {
                // A false return is handled without an exception: the else branch rolls back and
                // replies "notok".
                bool flag = bll.UpdateTumbleDropBedReportCardNo(model);
                if (flag)
                {
                    // The client sees "ok,..." only when both the BLL call returned true and
                    // ExecuteAll succeeded.
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
                    else
                    {
                        result = "notok";
                        // This throw only moves control to the catch below so the rollback runs
                        // there. Its message is dropped, and the client still gets "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // Rolls back whatever the BLL did on this Transfer before it reported false.
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                // Any exception from the BLL call or the commit ends here. The Transfer is rolled
                // back and the client gets only "notok", never the exception text.
                tran.RollbackTran();
                result = "notok";
            }
            // Reached on every path that finishes the try or its catch, so once the model is built
            // the client gets exactly one "result" value.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取单表中住院患者跌倒、坠床登记表记录

        /// <summary>
        /// 获取单表中住院患者跌倒、坠床登记表记录
        /// </summary>
        public void GetTumbleDropBedReportCardNotList()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // No Transfer is created for this lookup, so there is no commit or rollback on this
            // path.
            PrickingWoundReportBLL cBLL = new PrickingWoundReportBLL(hisDataObj);
            // The posted CARD_NO is not checked here; an empty value goes straight to the BLL
            // lookup.
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            System.Data.DataSet tmDataSet = cBLL.GetTumbleDropBedReportCardNo(CARD_NO);
            // Only the first table is sent. If the DataSet has no tables, Tables[0] throws, the
            // constructor's catch logs it, and no reply is written.
            ajaxSend.AddCollectParam("list", tmDataSet.Tables[0]);//存储集合数据
            // DataSet.Dispose does not clear the tables' rows, so the table handed to
            // AddCollectParam is still readable when Send runs below.
            tmDataSet.Dispose();
            ajaxSend.Send(response);
        }
        #endregion

        #region 上报住院患者跌倒、坠床登记表

        /// <summary>
        /// 上报住院患者跌倒、坠床登记表
        /// </summary>
        public void AddTumbleDropBedReport()
        {
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // Unlike the update handler, no CARD_NO is read from the request here, and the builder
            // leaves it unset.
            TUMBLE_DROP_BED model = GetHospitalTumbleDropBedModel(ajaxGet);
            try
            {
                // The whole model goes to the BLL on the shared Transfer; nothing is saved unless
                // ExecuteAll below succeeds.
                bool flag = bll.AddTumbleDropBedRepor(model);
                if (flag)
                {
                    // The reply appends whatever CARD_NO the model holds after the BLL call on
                    // this same object, because nothing in this handler assigns it.
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false return from the BLL ends as a rollback and "notok", the same reply a
                    // thrown exception produces.
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                tran.RollbackTran();
                result = "notok";
            }
            // Sent after the try, so success and failure share the one "result" parameter the
            // client reads.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获得住院患者跌倒、坠床登记表MODEL
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public TUMBLE_DROP_BED GetHospitalTumbleDropBedModel(ZYXmlAjaxGet ajaxGet)
        {
            // Each field is copied as text from one request key, with no checking or conversion
            // here. The key names are the contract with the client page, so a key renamed on
            // either side silently leaves its field with whatever GetTextValue returns for an
            // absent key.
            TUMBLE_DROP_BED hospitalArrModel = new TUMBLE_DROP_BED();
            hospitalArrModel.PATIENT_CONSCIOUS = ajaxGet.GetTextValue("patientConscious");//患者意识
            hospitalArrModel.PATIENT_ABILITY = ajaxGet.GetTextValue("patientAbility");//患者能力
            hospitalArrModel.PATIENT_DOWNBED = ajaxGet.GetTextValue("patientDownBed");//摔倒的类型
            hospitalArrModel.INPATIENT_WARD = ajaxGet.GetTextValue("inpatientWard");//病房
            hospitalArrModel.INPATIENT_WARD_WITHIN = ajaxGet.GetTextValue("inpatientWardWithin");//病房内
            // The key is "inpatientWardWithinOther" while the property is
            // IN_PATIENT_WARD_WITHINOTHER; the key must stay in step with the page, not with the
            // property name.
            hospitalArrModel.IN_PATIENT_WARD_WITHINOTHER = ajaxGet.GetTextValue("inpatientWardWithinOther");//病房内其他
            hospitalArrModel.INPATIENT_WARD_OUTER = ajaxGet.GetTextValue("inpatientWardOuter");//病房外
            hospitalArrModel.MEDICAL_LABORATORY = ajaxGet.GetTextValue("medicalLaboratory");//医技科室
            // The key "inpatientWardOhter" must match the client's spelling exactly for
            // INPATIENT_WARD_OTHER to be filled.
            hospitalArrModel.INPATIENT_WARD_OTHER = ajaxGet.GetTextValue("inpatientWardOhter");//其他
            hospitalArrModel.PATIENT_ACTIVITY = ajaxGet.GetTextValue("patientActivity");//活动
            hospitalArrModel.PATIENT_COURSE = ajaxGet.GetTextValue("patientCourse");//活动类型
            hospitalArrModel.PATIENT_COURSE_OTHER = ajaxGet.GetTextValue("patientCourseOther");//活动类型
            hospitalArrModel.ANY_COMPANY = ajaxGet.GetTextValue("anyCompany");//陪护人员
            hospitalArrModel.DAMAGE_LEVEL = ajaxGet.GetTextValue("damageLevel");//损伤等级
            hospitalArrModel.TUMBLE_INJURY = ajaxGet.GetTextValue("tumbleInjury");//摔倒V伤害
            hospitalArrModel.TUMBLE_INJURY_OTHER = ajaxGet.GetTextValue("tumbleInjuryOther");//损伤部位
            hospitalArrModel.SHARPS_GOAL = ajaxGet.GetTextValue("sharpsGoal");//地点
            hospitalArrModel.ENVIRONMENTAL_FACTOR = ajaxGet.GetTextValue("environmentalFactor");//环境因素
            hospitalArrModel.SHARPS_GOAL_OTHER = ajaxGet.GetTextValue("sharpsGoalOther");//地点（其他）
            // Stored as received; nothing here checks that the day count is numeric.
            hospitalArrModel.IN_HOSPITAL_DAYS = ajaxGet.GetTextValue("inHospitalDays");//入院天数
            hospitalArrModel.IN_HOSPITAL_DAYS_OTHER = ajaxGet.GetTextValue("inHospitalDaysOther");//入院天数
            hospitalArrModel.PRESENCE_CONSTRAINTS = ajaxGet.GetTextValue("presenceConstraints");//是否有约束物品
            return hospitalArrModel;
        }
        #endregion

        #region 修改住院患者给药差错报告登记表
        /// <summary>
        /// 修改住院患者给药差错报告登记表
        /// </summary>
        public void UpdateInpatientDosingErrorsCardNo()
        {
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // The dosing-error model is built outside the try, so a field-reading failure goes to
            // the constructor's catch without a rollback or a reply.
            HOSPITAL_GIVE_DRUG_ERROR model = GetHospitalGiveDrugErrorModel(ajaxGet);
            // The record key comes from the posted CARD_NO after the model is built, because the
            // builder below never sets it.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            try
            {
                // The same commit-or-rollback sequence as the fall update: true plus a successful
                // ExecuteAll gives "ok,<card>", anything else gives "notok".
                bool flag = bll.UpdateInpatientDosingErrorsCardNo(model);
                if (flag)
                {
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
                    else
                    {
                        result = "notok";
                        // Thrown only so the catch below performs the rollback; the client never
                        // sees this message.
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
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion

        #region 获取单表中住院患者给药差错报告登记表记录

        /// <summary>
        /// 获取单表中住院患者给药差错报告登记表记录
        /// </summary>
        public void GetInpatientDosingErrorsCardNotList()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL cBLL = new PrickingWoundReportBLL(hisDataObj);
            // An empty or missing CARD_NO is passed to the BLL unchanged; what comes back is
            // whatever that lookup returns.
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            System.Data.DataSet tmDataSet = cBLL.GetInpatientDosingErrorsCardNotList(CARD_NO);
            // Only Tables[0] is sent as "list". Any further tables the BLL returns are ignored,
            // and a DataSet with no tables throws to the constructor's catch.
            ajaxSend.AddCollectParam("list", tmDataSet.Tables[0]);//存储集合数据
            tmDataSet.Dispose();
            ajaxSend.Send(response);
        }
        #endregion

        #region 上报住院患者给药差错报告登记表

        /// <summary>
        /// 上报住院患者给药差错报告登记表
        /// </summary>
        public void AddInpatientDosingErrors()
        {
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // No CARD_NO is taken from the request for a new report, so the "ok," reply carries
            // only what the BLL leaves on this model.
            HOSPITAL_GIVE_DRUG_ERROR model = GetHospitalGiveDrugErrorModel(ajaxGet);
            try
            {
                // The BLL works on the shared Transfer; its true result still needs ExecuteAll
                // below before anything is committed.
                bool flag = bll.AddInpatientDosingError(model);
                if (flag)
                {
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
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
            catch (Exception)
            {
                // Reached by both BLL exceptions and the deliberate throw above, so a failed
                // commit is rolled back here as well.
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获得住院患者给药差错报告登记表MODEL
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public HOSPITAL_GIVE_DRUG_ERROR GetHospitalGiveDrugErrorModel(ZYXmlAjaxGet ajaxGet)
        {
            // Maps one request key to one field, in the same way as the fall-report builder. No
            // value is checked, and a key missing from the post leaves its field with whatever
            // GetTextValue returns.
            HOSPITAL_GIVE_DRUG_ERROR hospitalArrModel = new HOSPITAL_GIVE_DRUG_ERROR();
            hospitalArrModel.FOR_EMPLOYEES = ajaxGet.GetTextValue("forEmployees");//发药给谁
            hospitalArrModel.FOR_EMPLOYEES_OTHER = ajaxGet.GetTextValue("forEmployeesOther");//发药给谁(其他)
            hospitalArrModel.WHO_DISCOVERED = ajaxGet.GetTextValue("whoDiscovered");//发现这个药错误的时候是谁
            hospitalArrModel.WHO_DISCOVERED_OTHER = ajaxGet.GetTextValue("whoDiscoveredOther");//发现这个药错误的时候是谁（其他）
            hospitalArrModel.WHEN_FOUND = ajaxGet.GetTextValue("whenFound");//当时在什么情况下发现的
            hospitalArrModel.ADR = ajaxGet.GetTextValue("adr");//发生了不良反应
            hospitalArrModel.ADMINISTRATION_ROUTE = ajaxGet.GetTextValue("administrationRoute");//给药途径
            hospitalArrModel.ADMINISTRATION_ROUTE_OTHER = ajaxGet.GetTextValue("administrationRouteOther");//给药途径（其他）
            hospitalArrModel.DRUG_SIMILARITY = ajaxGet.GetTextValue("drugSimilarity");//药品是否相似相仿
            hospitalArrModel.DRUG_TYPE = ajaxGet.GetTextValue("drugType");//药品名称及规格 发生给药差错的药
            hospitalArrModel.ERROR_DRUG_TYPE = ajaxGet.GetTextValue("errorDrugType");//其错误属于  
            // The key "errorDrugTypeOther" fills ERROR_DRUG_OTHER; the key and the property name
            // differ, so keep the key matched to the page.
            hospitalArrModel.ERROR_DRUG_OTHER = ajaxGet.GetTextValue("errorDrugTypeOther");//药品类别（其他）
            hospitalArrModel.PROXIMATE_CAUSE = ajaxGet.GetTextValue("proximateCause");//差错直接原因
            hospitalArrModel.PROXIMATE_CAUSE_OTHER = ajaxGet.GetTextValue("proximateCauseOther");//差错直接原因（其他）
            hospitalArrModel.ERROR_PROCESS = ajaxGet.GetTextValue("errorProcess");//事件经过
            hospitalArrModel.GENERAL_RESULT = ajaxGet.GetTextValue("generalResult");//事件后果
            hospitalArrModel.SEVERE_CONSEQUENCE = ajaxGet.GetTextValue("severeConsequence");//严重后果
            return hospitalArrModel;
        }
        #endregion

        #region 获取单表中锐器伤上报登记表记录
        /// <summary>
        /// 获取单表中锐器伤上报登记表记录
        /// </summary>
        public void GetPrickingWoundReporCardNotList()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL cBLL = new PrickingWoundReportBLL(hisDataObj);
            // Read from the posted fields, like the other get handlers; nothing here guards
            // against an empty card number.
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            System.Data.DataSet tmDataSet = cBLL.GetPrickingWoundReporCardNotList(CARD_NO);
            // A DataSet with no tables makes Tables[0] throw; the exception reaches the
            // constructor's catch and no "list" is sent.
            ajaxSend.AddCollectParam("list", tmDataSet.Tables[0]);//存储集合数据
            tmDataSet.Dispose();
            ajaxSend.Send(response);
        }
        #endregion 
        #region 修改锐器伤上报登记表
        /// <summary>
        /// 修改锐器伤上报登记表
        /// </summary>
        public void UpdatePrickingWoundReport()
        {
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // The sharps-injury model comes from GetNurseEventArrModel below; the posted CARD_NO
            // is then set on it to name the record being updated.
            PRICKING_WOUND model = GetNurseEventArrModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            try
            {
                // True alone is not success; the result is "ok," only after ExecuteAll also
                // succeeds.
                bool flag = bll.UpdatePrickingWoundReport(model);
                if (flag)
                {
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // Undoes the BLL's work on this Transfer when it reports false, so a refused
                    // update leaves nothing pending.
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        #endregion
        #region 上报锐器伤上报登记表
        /// <summary>
        /// 上报锐器伤上报登记表
        /// </summary>
        public void AddPrickingWoundReport()
        {
            string result = string.Empty;
            Transfer tran = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PrickingWoundReportBLL bll = new PrickingWoundReportBLL(tran, hisDataObj);
            // The same builder as the update handler, but no CARD_NO is assigned here, so the
            // reply's card number depends on the BLL.
            PRICKING_WOUND model = GetNurseEventArrModel(ajaxGet);
            try
            {
                // The "Ajax"-suffixed BLL method is the add path; its Transfer is committed or
                // rolled back only by this handler.
                bool flag = bll.AddPrickingWoundReportAjax(model);
                if (flag)
                {
                    if (tran.ExecuteAll())
                        result = "ok," + model.CARD_NO;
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
            catch (Exception)
            {
                // Catches both BLL exceptions and the deliberate throw after a failed ExecuteAll,
                // so every failure after the model is built ends in a rollback and "notok".
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获得锐器伤上报登记表MODEL
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public PRICKING_WOUND GetNurseEventArrModel(ZYXmlAjaxGet ajaxGet)
        {
            // Copies each posted key into the sharps-injury model as text, with no checks or
            // conversions here. Any consistency between related answers is left to later code.
            PRICKING_WOUND hospitalArrModel = new PRICKING_WOUND();
            hospitalArrModel.WORK_TYPE = ajaxGet.GetTextValue("workType");//您正在从事的工作是什么
            hospitalArrModel.WORK_TYPE_OTHER = ajaxGet.GetTextValue("workTypeOther");//其他工作是什么
            hospitalArrModel.VARIOUS_THINGS = ajaxGet.GetTextValue("variousThings");//受伤时你正在处理的各种东西是
            hospitalArrModel.VARIOUS_THINGS_OTHER = ajaxGet.GetTextValue("variousThingsOther");//其他（受伤时你正在处理的各种东）
            hospitalArrModel.WHETHER_HBV = ajaxGet.GetTextValue("whetherHbv");//病人是否患有HBV或其他疾病（选择“是”后附和1条纹格保护内容）
            hospitalArrModel.HBV_STATUS = ajaxGet.GetTextValue("hbvStatus");//HBV状态栏是否已知
            hospitalArrModel.SHARPS_INITIAL = ajaxGet.GetTextValue("sharpsInitial");//（附和1  初始情况设备）
            hospitalArrModel.HURT_INCORRECT = ajaxGet.GetTextValue("hurtIncorrect");//是否是受伤不正确的用锐器（带使用后附和1条纹格保护内容）
            hospitalArrModel.BLOOD_SPREAD = ajaxGet.GetTextValue("bloodSpread");//您是否被肉眼可见的血液喷溅
            hospitalArrModel.HARM_VENUE = ajaxGet.GetTextValue("harmVenue");//伤害场地（附和1 事故发生地点）
            hospitalArrModel.HARM_VENUE_OTHER = ajaxGet.GetTextValue("harmVenueOther");//伤害场地其他（附和1系统描述）
            hospitalArrModel.HARM_VENUE_CAUSE = ajaxGet.GetTextValue("harmVenueCause");//导致伤害场地原因（附和1 事故发生背景）
            hospitalArrModel.SHARPS_INITIALLY = ajaxGet.GetTextValue("sharpsInitially");//受伤和锐器初始情况（附和1事发当时情况）
            hospitalArrModel.SHARPS_INITIALLY_OTHER = ajaxGet.GetTextValue("sharpsInitiallyOther");//受伤和锐器初始情况其他（附和1事发当时情况）
            hospitalArrModel.BLOOD_WOUND = ajaxGet.GetTextValue("bloodWound");// 伤口/出血部位（附和1 伤口/出血描述）
            hospitalArrModel.INJURED_PATIENTS = ajaxGet.GetTextValue("injuredPatients");// 受伤者（病人或其他人）描述的纸质记录文本)
            //是否患有HBV或其他疾病（选择“是”后附和）
            hospitalArrModel.HBV = ajaxGet.GetTextValue("hbv");
            // HCV, HIV, SYPHILIS and the other disease fields below are read independently;
            // nothing here ties them to the answer in WHETHER_HBV or HBV_STATUS.
            hospitalArrModel.HCV = ajaxGet.GetTextValue("hcv");
            hospitalArrModel.HIV = ajaxGet.GetTextValue("hiv");
            hospitalArrModel.SYPHILIS = ajaxGet.GetTextValue("syphilis");
            hospitalArrModel.DISEASE_OTHER = ajaxGet.GetTextValue("diseaseOther");
            hospitalArrModel.DISEASE_HAVE = ajaxGet.GetTextValue("diseaseHave");
            // 在执行操作时受伤（操作步骤）（附和1描述操作步骤）
            hospitalArrModel.OPERATION_STEP = ajaxGet.GetTextValue("operationStep");
            // Like the other "...Other" keys, this one is read whether or not OPERATION_STEP is
            // filled.
            hospitalArrModel.OPERATION_OTHER = ajaxGet.GetTextValue("operationOther");
            hospitalArrModel.INJURED_PART = ajaxGet.GetTextValue("injuredPart");
            hospitalArrModel.INJURY_OCCURS = ajaxGet.GetTextValue("injuryOccurs");
            // The last mapped field; CARD_NO is deliberately left for the calling handler to set
            // or leave unset.
            hospitalArrModel.DEGREE_INJURY = ajaxGet.GetTextValue("degreeInjury");
            return hospitalArrModel;
        }
        #endregion
    }
    #endregion
}
