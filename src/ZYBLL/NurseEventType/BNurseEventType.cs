/*
 * Serves the AJAX calls of the nursing adverse-event report pages: the constructor reads the
 * request's para value and runs one matching handler for reoperation, fall, complaint, accidental
 * injury, transfusion reaction, pressure injury, extubation or readmission reports, or for a
 * statistics table. A handler reads form values through ZYXmlAjaxGet and either builds a model
 * with one of the shared builder methods or builds a WHERE fragment. It then calls
 * NurseEventTypeBLL and writes a single reply through ZYXmlAjaxSend. Adds and several updates hand
 * a Transfer to the BLL and then commit it with ExecuteAll or undo it with RollbackTran. The other
 * updates and all cancels rely on the BLL's boolean result alone. Searches escape quoted text with
 * SqlText, keep only rows whose cancel flag is 0, and store the result table in AbstractSubPage's
 * static Excel fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using TelbeTo;
using ZYHISDAL;
using System.Web;
using System.Data;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using System.Resources;
using ZYModel.ZYAERS;
using ZYModel;

namespace ZYBLL.NurseEventType
{
    /// <summary>
    /// One instance answers one request, and all of its work happens inside the constructor. The
    /// handlers share only the request and response fields and the hisDataObj member. Each handler
    /// creates its own reader, sender and BLL, so no state carries over from one handler call to
    /// the next.
    /// </summary>
    public class BNurseEventType : AbstractBound
    {
        /// <summary>
        /// Set once in the constructor, before dispatch. Every handler wraps it in a fresh
        /// ZYXmlAjaxGet to read the posted form values by key.
        /// </summary>
        private HttpRequest request;
        /// <summary>
        /// Each handler ends with one ZYXmlAjaxSend.Send call on this response, so a request that
        /// reaches a handler's last line gets exactly one reply.
        /// </summary>
        private HttpResponse response;
        public BNurseEventType(AbstractSubPage page)
            : base(page)
        {
            // Both fields must be assigned before the switch below, because the handlers read
            // these fields and not the page object.
            this.request = page.Request;
            this.response = page.Response;
            try
            {
                // The para value chooses exactly one handler. A missing value or one with no
                // matching case falls through the switch, and the constructor returns without
                // writing a reply. Labels are compared exactly, with case, so the page script must
                // send the spelling shown here, for example CancelDataNursingComplaiint.
                switch (page.Request.Params["para"])
                {
                    // The first five cases serve the unplanned reoperation report: add, search,
                    // lookup by card number, update and cancel all use
                    // UNPLANNED_REOPERATION_REPORT through GetUnplannedReoperationReportModel.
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
                    // Builds FALL_EVENT_RALRINIA through GetFaLLEventModel, which also gathers
                    // follow-up track records. The FallEventLs cases further down use the separate
                    // FALL_EVENT_LS model and its own BLL methods.
                    case "AddFallEventRalriNia":       //新增坠床事件摔倒事件
                        AddFallEventRalriNia();
                        break;
                    case "UpdateFallEventRalriNia":    //更新坠床事件摔倒事件
                        UpdateFallEventRalriNia();
                        break;
                    case "SearchDataNurseEventType":    //查询坠床事件摔倒事件
                        SearchDataNurseEventType();
                        break;
                    case "GetFallEventByCardNo":
                        GetFallEventByCardNo();
                        break;
                    case "CancelDataFallEventRalriNia":   //作废坠床事件摔倒事件
                        CancelDataFallEventRalriNia();
                        break;
                    case "AddNursingComplaint":       //新增投诉
                        AddNursingComplaint();
                        break;
                    case "UpdateNursingComplaint":    //更新投诉
                        UpdateNursingComplaint();
                        break;
                    case "SearchDataNursingComplaint":    //查询投诉
                        SearchDataNursingComplaint();
                        break;
                    case "GetNursingComPlaintByCardNo":
                        GetNursingComPlaintByCardNo();
                        break;
                    case "CancelDataNursingComplaiint":   //作废投诉
                        CancelDataNursingComplaiint();
                        break;
                    case "AddAccidentalInjuryReport":   //新增意外伤害的上报
                        AddAccidentalInjuryReport();
                        break;
                    case "SearchDataSn":    //查询意外伤害的上报
                        SearchDataSn();
                        break;
                    case "GetAccidentalInjuryReportByCardNo":
                        GetAccidentalInjuryReportByCardNo();
                        break;
                    case "UpdateAccidentalInjuryReportByCardNo":   // 修改意外伤害上报数据
                        UpdateAccidentalInjuryReportByCardNo();
                        break;
                    case "CancelAccidentalData":
                        CancelAccidentalData();
                        break;
                    case "AddDataTR":         //新增输血反应报告
                        AddDataTR();
                        break;
                    case "SearchDataTR":    //查询输血反应报告
                        SearchDataTR();
                        break;
                    case "GetDataByCardNoTR":
                        GetDataByCardNoTR();
                        break;
                    case "UpdateDataTR":
                        UpdateDataTR();
                        break;
                    case "CancelDataTR":   //作废输血反应报告
                        CancelDataTR();
                        break;
                    case "AddIdentification":   //新增压力性损伤认定数据
                        AddIdentification();
                        break;
                    case "UpdateIdentification":    //更新压力性损伤认定数据
                        UpdateIdentification();
                        break;
                    case "SearchPressureIdentification": //查询压力性损伤认定数据
                        SearchPressureIdentification();
                        break;
                    case "CancelDataPressureIdentification": //作废压力性损伤认定数据
                        CancelDataPressureIdentification();
                        break;
                    case "GetPressureIdentificationByCardNo":              //根据编号查询压力性损伤认定数据
                        GetPressureIdentificationByCardNo();
                        break;
                    // GetPressureData, GetFallEventLs and GetCatherterSlipLs return a statistics
                    // DataTable serialised as JSON text. They build their date condition through
                    // ZYAERSPubClass instead of the inline to_date clauses the searches use.
                    case "GetPressureData":           //获取压力性损伤统计数据
                        GetPressureData();
                        break;
                    case "AddFallEventLsData":       //新增坠床事件摔倒事件
                        AddFallEventLsData();
                        break;
                    case "UpdateFallEventLsData":    //更新坠床事件摔倒事件
                        UpdateFallEventLsData();
                        break;
                    case "GetFallEventLsDataByCardNo":    //根据CardNo查询坠床事件摔倒事件
                        GetFallEventLsDataByCardNo();
                        break;
                    case "GetFallEventLs":                //查询坠床事件摔倒事件
                        GetFallEventLs();
                        break;
                    case "GetCatherterSlipLs":                //查询留置导尿管逾期未拔管统计表
                        GetCatherterSlipLs();
                        break;
                    case "AddExtubation":       //新增非计划性拔管
                        AddExtubation();
                        break;
                    case "UpdateExtubation":    //更新非计划性拔管
                        UpdateExtubation();
                        break;
                    case "GetExtubation":    //查询非计划性拔管
                        GetExtubation();
                        break;
                    case "AddUnplannedHospital":   //新增非计划再住院报告
                        AddUnplannedHospital();
                        break;
                    case "GetUnplannedHospitalByCardNo":     //查询非计划再住院报告
                        GetUnplannedHospitalByCardNo();
                        break;
                    case "UpdateUnplannedHospital":    //更新非计划再住院报告
                        UpdateUnplannedHospital();
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception a handler does not catch ends here, including a parse failure in a
                // model builder that runs before the handler's own try. It is logged with this
                // class's name, and this path sends no reply.
                ErrorLog.AddErrorLog("8", e, this.GetType().Name);
            }
        }

		 
        /// <summary>
        /// 更新非计划再住院报告
        /// </summary>
        public void UpdateUnplannedHospital()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Uses the same builder as AddUnplannedHospital, so add and update save the same set
            // of fields. The report to change is then picked by the cardNo form value written into
            // CARD_NO.
            UNPLANNED_HOSPITAL_REPORT model = GetUnplannedHospital(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            // The Transfer given to the BLL is the same object that is later committed or rolled
            // back here, so the BLL call and its commit succeed or fail as one unit.
            Transfer transfer = new Transfer();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            String updateResult = string.Empty;
            try
            {
                // A false result from the BLL skips the commit, rolls the Transfer back and
                // replies notok.
                bool result = dal.UpdateUnplannedHospital(model);
                if (result)
                {
                    // A false return from ExecuteAll is turned into an exception. That sends
                    // control into the catch below, which performs the same rollback as every
                    // other failure path.
                    if (transfer.ExecuteAll())
                    {
                        // On success the reply is ok, a comma, then the card number; for card
                        // number X the result text is ok,X.
                        updateResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        updateResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    updateResult = "notok";
                }
            }
            catch (Exception e)
            {
                // The caught exception is dropped after rollback, so the page learns only that the
                // result was notok, not why.
                transfer.RollbackTran();
                updateResult = "notok";
            }
            // The reply is written after the try/catch, so success, a false result and an
            // exception all produce exactly one result parameter.
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 根据卡号查询非计划再住院报告
        /// </summary>
        public void GetUnplannedHospitalByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //跟踪记录BLL
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL remarkBLL = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // Unlike the other card-number lookups, no result flag is sent. The first table goes
            // out as list whatever its row count, so an unknown card number yields an empty list.
            DataSet ds = dal.GetUnplannedHospitalByCardNo(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 新增非计划再住院报告
        /// </summary>
        public void AddUnplannedHospital()
        {
            String result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // The model is built before the try. A date value that Convert.ToDateTime cannot read
            // therefore escapes to the constructor's catch, and no reply is sent.
            UNPLANNED_HOSPITAL_REPORT model = GetUnplannedHospital(ajaxGet);
            try
            {
                // The builder never sets CARD_NO, so the number in the ok reply is whatever value
                // the add call has left in the model by the time the commit succeeds.
                bool ok = dal.AddUnplannedHospital(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        } 

        /// <summary>
        /// 接受非计划再住院报告
        /// </summary>
        /// <param name="ajaxGet">未计划再入院报告接受的数据模型</param>
        public UNPLANNED_HOSPITAL_REPORT GetUnplannedHospital(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by AddUnplannedHospital and UpdateUnplannedHospital. CARD_NO is left unset
            // here, and the update handler fills it afterwards.
            UNPLANNED_HOSPITAL_REPORT model = new UNPLANNED_HOSPITAL_REPORT();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            // Every date in these builders is optional. A missing or empty value stores null; any
            // other text is parsed by Convert.ToDateTime under the server's current culture, which
            // throws on text it cannot read.
            string patInTime = ajaxGet.GetTextValue("patInTime");
            if (!string.IsNullOrEmpty(patInTime))
            {
                model.PAT_IN_TIME = Convert.ToDateTime(patInTime);
            }
            else
            {
                model.PAT_IN_TIME = null;
            }
            string admissionTime = ajaxGet.GetTextValue("admissionTime");
            if (!string.IsNullOrEmpty(admissionTime))
            {
                model.ADMISSION_TIME = Convert.ToDateTime(admissionTime);
            }
            else
            {
                model.ADMISSION_TIME = null;
            }
            string initialDischargeTime = ajaxGet.GetTextValue("initialDischargeTime");
            if (!string.IsNullOrEmpty(initialDischargeTime))
            {
                model.INITIAL_DISCHARGE_TIME = Convert.ToDateTime(initialDischargeTime);
            }
            else
            {
                model.INITIAL_DISCHARGE_TIME = null;
            }
            // The remaining fields are copied as raw text with no trimming or validation, so
            // whatever the page posts under each key is what the BLL receives.
            model.REHOSPITALIZATION = ajaxGet.GetTextValue("rehospitalization");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("diagnoseName");
            model.FIVE_HOSPITAL = ajaxGet.GetTextValue("fiveHospital");
            model.THREE_HOSPITAL = ajaxGet.GetTextValue("threeHospital");
            model.SUMMARY = ajaxGet.GetTextValue("summary");
            model.FIRST_OPERATION = ajaxGet.GetTextValue("firstOperation");
            model.FIRST_OPERATION_CONDITION = ajaxGet.GetTextValue("firstOperationCondition");
            model.REPORTED_PHYSICIAN = ajaxGet.GetTextValue("reportedPhysician");
            model.DIRECTOR_DEPARTMENT = ajaxGet.GetTextValue("directorDepartment");
            // Both new and updated reports get the flag 0, the value the searches filter on, so an
            // update also clears any earlier cancel. The flag is text here but numeric in the
            // reoperation builder.
            model.CANCLE_DATA = "0";
            return model;
        }







        #region Extubation 新增非计划性拔管
        /// <summary>
        /// 新增非计划性拔管
        /// </summary>
        public void AddExtubation()
        {

            string addResult = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // The model comes from the GetExtubation overload that takes the reader, not the
            // parameterless query handler of the same name.
            UPLAN_EXTUBATION model = GetExtubation(ajaxGet);
            try
            {
                // Same commit pattern as the other transactional handlers: a true add is followed
                // by ExecuteAll, and any failure ends in rollback with a notok reply.
                bool ok = dal.AddExtubation(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        // The builder leaves CARD_NO unset, so the number returned comes from the
                        // state the model is in after the add call.
                        addResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        addResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    addResult = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                addResult = "notok";
            }
            ajaxSend.AddTextParam("result", addResult);//不良事件最主Id
            ajaxSend.Send(response);
            
        }
        /// <summary>
        /// 更新非计划性拔管
        /// </summary>
        public void UpdateExtubation()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            UPLAN_EXTUBATION model = GetExtubation(ajaxGet);
            // This update takes the card number from the CARD_NO key, while the unplanned-hospital
            // update reads cardNo. The page must post the key each handler expects, or CARD_NO
            // will not identify the report to change.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            String updateResult = string.Empty;
            try
            {
                // The update runs under the Transfer built just above and is committed only when
                // the BLL returns true and ExecuteAll succeeds.
                bool result = dal.UpdateExtubation(model);
                if (result)
                {
                    if (transfer.ExecuteAll())
                    {
                        updateResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        updateResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    updateResult = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                updateResult = "notok";
            }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 查询非计划性拔管
        /// </summary>
        public void GetExtubation()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            // Looks up by the CARD_NO form value and, like GetUnplannedHospitalByCardNo, sends the
            // first table as list with no result flag.
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = dal.GetExtubation(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);            
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 接受非计划性拔管数据
        /// </summary>
        /// <param name="ajaxGet">非计划性拔管接受的数据模型</param>
        public UPLAN_EXTUBATION GetExtubation(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update extubation handlers. It shares its name with the
            // parameterless query handler, and C# tells them apart by the ajaxGet parameter.
            UPLAN_EXTUBATION model = new UPLAN_EXTUBATION();
            model.HAPPEN_DEPT_NAME=ajaxGet.GetTextValue("HappenDeptName");
            model.PAT_IN_HOS_ID=ajaxGet.GetTextValue("PatInHosId");
            string PatInhosTime = ajaxGet.GetTextValue("PatInhosTime");
            if (!string.IsNullOrEmpty(PatInhosTime))
            {
                model.PAT_IN_HOS_TIME = Convert.ToDateTime(PatInhosTime);
            }
            else
            {
                model.PAT_IN_HOS_TIME = null;
            }
            model.PAT_SEX=ajaxGet.GetTextValue("PatSex");
            model.PAT_AGE=ajaxGet.GetTextValue("PatAge");
            // Ages and counts stay as the raw text sent by the page; nothing here converts them to
            // numbers or checks a range.
            model.EXTUBATION_COUNT=ajaxGet.GetTextValue("ExtubationCount");
            
            // HAPPEN_DATE is parsed into a nullable date, while HAPPEN_TIME below stays as text,
            // so the day and the time of day are held in separate fields.
            string HappenDate = ajaxGet.GetTextValue("HappenDate");
            if (!string.IsNullOrEmpty(HappenDate))
            {
                model.HAPPEN_DATE = Convert.ToDateTime(HappenDate);
            }
            else
            {
                model.HAPPEN_DATE = null;
            }
            model.HAPPEN_TIME=ajaxGet.GetTextValue("HappenTime");
            model.HAPPEN_PLACE=ajaxGet.GetTextValue("HappenPlace");
            model.EXTUBATION_ANALY=ajaxGet.GetTextValue("ExtubationAnaly");
            model.IS_REPEAT=ajaxGet.GetTextValue("IsRepeat");
            model.IS_BOUND=ajaxGet.GetTextValue("IsBound");
            model.PAT_STATUS=ajaxGet.GetTextValue("PatStatus");
            model.SPRIT=ajaxGet.GetTextValue("Sprit");
            model.ISQUIET=ajaxGet.GetTextValue("IsQuiet");
            model.TOOL=ajaxGet.GetTextValue("Tool");
            model.RASS=ajaxGet.GetTextValue("Rass");
            model.SAS=ajaxGet.GetTextValue("Sas");
            model.GRADE=ajaxGet.GetTextValue("grade");
            model.WORK_YEAR=ajaxGet.GetTextValue("WorkYear");
            model.PEOPLE_COUNT=ajaxGet.GetTextValue("PeopleCount");
            model.PAT_COUNT=ajaxGet.GetTextValue("PatCount");
            // pageType is saved with the record along with the clinical fields.
            model.PAGE_TYPE = ajaxGet.GetTextValue("pageType");
            return model;
        }
        #endregion

        #region CatherterSlip 查询留置导尿管逾期未拔管统计表
        /// <summary>
        /// 查询留置导尿管逾期未拔管统计表
        /// </summary>
        public void GetCatherterSlipLs()                          
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //获得从页面传过来的权限
            string permission = ajaxGet.GetTextValue("Permission").Trim();
            //获得从页面传过来的登录者CODE
            string hidLoginUserCode = ajaxGet.GetTextValue("hidLoginUserCode");
            //获得从页面传过来的登录者科室编码
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            // The WHERE text for the date range comes from the shared ZYAERSPubClass helper, built
            // from the same reader, rather than from inline to_date clauses.
            StringBuilder sWhere = ZYBLL.PublicClass.ZYAERSPubClass.GetStrWhereByDateType(ajaxGet);

            // QueryType and SlipNames are passed to the BLL unchanged, together with the WHERE
            // text, and the BLL builds the statistics table from them.
            string QueryType = ajaxGet.GetTextValue("QueryType");
            string SlipNames = ajaxGet.GetTextValue("SlipNames");
            DataTable ds = dal.GetCatherterSlipLs(sWhere.ToString(), QueryType, SlipNames);
            // The table goes into the static ExcelDataTable before it is serialised, so the latest
            // statistics query is what remains there. ExcelColumns is not set on this path, unlike
            // in the searches.
            AbstractSubPage.ExcelDataTable = ds;
            // The table is serialised to JSON text by CCSSearch and sent as a text parameter named
            // list, not as a collection parameter.
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds));
            // The null check guards only the Dispose call; serialisation has already happened by
            // this point.
            if (ds!=null)
            {
                ds.Dispose();
            }
            ajaxSend.Send(response);
        }
        #endregion


        #region  查询坠床事件摔倒事件

        /// <summary>
        /// Same flow as GetCatherterSlipLs. The extra value passed to the BLL is FallEventLsd, and
        /// the result also replaces ExcelDataTable.
        /// </summary>
        public void GetFallEventLs()                          
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //获得从页面传过来的权限
            string permission = ajaxGet.GetTextValue("Permission").Trim();
            //获得从页面传过来的登录者CODE
            string hidLoginUserCode = ajaxGet.GetTextValue("hidLoginUserCode");
            //获得从页面传过来的登录者科室编码
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            StringBuilder sWhere = ZYBLL.PublicClass.ZYAERSPubClass.GetStrWhereByDateType(ajaxGet);

            string QueryType = ajaxGet.GetTextValue("QueryType");
            string FallEventLsd = ajaxGet.GetTextValue("FallEventLsd");
            DataTable ds = dal.GetFallEventLs(sWhere.ToString(), QueryType, FallEventLsd);
            AbstractSubPage.ExcelDataTable = ds;
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds));
            if (ds!=null)
            {
                ds.Dispose();
            }
            ajaxSend.Send(response);
        }

        #endregion

        #region 根据卡号查询坠床摔倒事件数据记录
        /// <summary>
        /// 根据卡号查询坠床摔倒事件数据记录
        /// </summary>
        public void GetFallEventLsDataByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = dal.GetFallEventLsDataByCardNo(cardNo);
            // result is 0 when the set or its first table is missing or has no rows, and 1
            // otherwise. Unlike the other lookups, the list parameter is added after the flag in
            // both cases.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
            }
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);
        }
        #endregion




        #region 新增坠床事件摔倒事件事件
        /// <summary>
        /// 新增坠床事件摔倒事件
        /// </summary>
        public void AddFallEventLsData()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // GetFallEventNewLsModel is shared with UpdateFallEventLsData, and CARD_NO stays unset
            // until the add call.
            FALL_EVENT_LS model = GetFallEventNewLsModel(ajaxGet);
            try
            {
                // The add runs on the Transfer-backed BLL and becomes permanent only when
                // ExecuteAll succeeds; otherwise the Transfer is rolled back.
                bool ok = dal.AddFallEventLsData(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }
        #endregion





        #region 更新坠床事件摔倒事件
        /// <summary>
        /// 更新坠床事件摔倒事件
        /// </summary>
        public void UpdateFallEventLsData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built outside the try, so an unreadable date escapes to the
            // constructor's catch instead of producing notok.
            FALL_EVENT_LS model = GetFallEventNewLsModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            // Starting from notok means both a false BLL result and a caught exception leave notok
            // as the reply. Only a true result changes it, and then to plain ok with no card
            // number.
            string updateResult = "notok";
            try
            {
                // This update uses no Transfer; the BLL is built with hisDataObj alone, and its
                // boolean result is the only success signal.
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.UpdateFallEventLsData(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception e)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);

        }
        #endregion




        /// <summary>
        /// 新增坠床摔倒的获取数据，返回model
        /// </summary>
        private FALL_EVENT_LS GetFallEventNewLsModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update handlers for FALL_EVENT_LS. The form keys mix casing,
            // such as patInHosCode, BedNo and PatInHosTime, and each must match the posted name
            // exactly for GetTextValue to find it.
            FALL_EVENT_LS model = new FALL_EVENT_LS();
            //患者住院号
            model.PAT_INHOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            //科室名称
            model.DEPT_NAME = ajaxGet.GetTextValue("deptName");
            //患者姓名
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            //患者性别
            model.SEX_NAME = ajaxGet.GetTextValue("patSex");
            //患者年龄
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            //床号
            model.BED_NO = ajaxGet.GetTextValue("BedNo");
            //住院日期
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatInHosTime")))
            {
                // Each date is read twice, once to test for empty and once to parse. Both reads
                // use the same key, so they see the same value.
                model.PAT_INHOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("PatInHosTime"));
            }
            else
            {
                model.PAT_INHOS_TIME = null;
            }
            //护理级别
            model.GRADE = ajaxGet.GetTextValue("grade");
            //高龄             
            model.IS_HIGH = ajaxGet.GetTextValue("IsHigh");
            //发生时间  
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FallEventDate")))
            {
                // FALL_EVENTDATE is null when FallEventDate is absent; otherwise it is the parsed
                // value, using the same rule as the other optional dates.
                model.FALL_EVENTDATE = Convert.ToDateTime(ajaxGet.GetTextValue("FallEventDate"));
            }
            else
            {
                model.FALL_EVENTDATE = null;
            }
            //主要原因 
            model.FALL_EVENTREASON = ajaxGet.GetTextValue("FallEventReason");
            //原因其它 
            model.OTHER_FALLEVENTREASON = ajaxGet.GetTextValue("OtherFallEventReason");
            //入院诊断 
            model.DIAGNOSE = ajaxGet.GetTextValue("diagnose");
            //患者当时的健康状态 
            model.HEALTH_REASON = ajaxGet.GetTextValue("HealthReason");
            //跌倒受伤部位 
            model.FALL_EVENT_PART = ajaxGet.GetTextValue("FallEventPart");
            //跌倒受伤部位内容 
            model.FALL_EVENT_PARTTXT = ajaxGet.GetTextValue("FallEventPartTxt");
            //事发地点  
            model.FALL_EVENTPLACE = ajaxGet.GetTextValue("FallEventPlace");
            //事发地点其他
            model.OTHER_FALL_EVENTPLACE = ajaxGet.GetTextValue("OtherFallEventPlace");
            //受伤程度 
            model.FALL_EVENT_INJURYDGREE = ajaxGet.GetTextValue("FallEventInjuryDgree");
            //事件查找方式 
            model.FALL_EVENTFIND = ajaxGet.GetTextValue("FallEventFind");
            //发现方式 其他
            model.OTHER_FIND = ajaxGet.GetTextValue("OtherFind");
            //本科室对《跌倒/坠床》事件采取的应急处理 
            model.DEAL_FALLEVENT = ajaxGet.GetTextValue("DealFallEvent");
            //本科室对《跌倒/坠床》事件采取的应急处理—其它 
            model.OTHER_DEAL_FALLEVENT = ajaxGet.GetTextValue("OtherDealFallEvent");
            //报告人类型（1.组长，2.科护士长） 
            model.NURSE = ajaxGet.GetTextValue("Nurse");
            //报告人类型-管理（1.组长，2.科护士长） 
            model.NURSE_MANAGE = ajaxGet.GetTextValue("NurseManage");
            //报告日期 
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                // REPORT_DATE follows the same null-or-parse rule, so a report posted without
                // ReportDate is saved with no report date.
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            return model;
        }






   





        #region  查询压力性损伤统计数据
        /// <summary>
        /// 查询压力性损伤统计数据
        /// </summary>
        public void GetPressureData()                          
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //获得从页面传过来的权限
            string permission = ajaxGet.GetTextValue("Permission").Trim();
            //获得从页面传过来的登录者CODE
            string hidLoginUserCode = ajaxGet.GetTextValue("hidLoginUserCode");
            //获得从页面传过来的登录者科室编码
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            // Same flow as the other statistics handlers. pressureMethoS is the extra value passed
            // to the BLL, and the result also becomes the static ExcelDataTable.
            StringBuilder sWhere = ZYBLL.PublicClass.ZYAERSPubClass.GetStrWhereByDateType(ajaxGet);

            string QueryType = ajaxGet.GetTextValue("QueryType");
            string pressureMethoS = ajaxGet.GetTextValue("pressureMethoS");
            DataTable ds = dal.GetPressureData(sWhere.ToString(), QueryType, pressureMethoS);
            AbstractSubPage.ExcelDataTable = ds;
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds));
            if (ds!=null)
            {
                ds.Dispose();
            }
            ajaxSend.Send(response);
        }
        #endregion




        


        #region 新增压力性损伤认定数据
        /// <summary>
        /// 新增压力性损伤认定数据
        /// </summary>
        public void AddIdentification()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // Shared with UpdateIdentification through GetPressureIdentification, so add and
            // update write the same pressure-injury fields.
            PRESSURE_IDENTIFICATION model = GetPressureIdentification(ajaxGet);
            try
            {
                // A false result or a failed ExecuteAll both end in rollback, with notok as the
                // reply.
                bool ok = dal.AddIdentification(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }
        #endregion



        
        #region 更新压力性损伤认定数据
        /// <summary>
        /// 更新压力性损伤认定数据
        /// </summary>
        private void UpdateIdentification()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            PRESSURE_IDENTIFICATION model = GetPressureIdentification(ajaxGet);
            // Reads the card number from the CARD_NO key, matching
            // GetPressureIdentificationByCardNo but not CancelDataPressureIdentification, which
            // reads cardNo.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            String updateResult = string.Empty;
            try
            {
                // The update and its commit use the Transfer created above, so a false BLL result
                // never reaches ExecuteAll.
                bool result = dal.UpdateIdentification(model);
                if (result)
                {
                    if (transfer.ExecuteAll())
                    {
                        updateResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        updateResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    updateResult = "notok";
                }
            }
            catch (Exception exp)
            {
                transfer.RollbackTran();
                updateResult = "notok";
            }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        #endregion



        #region 查询压力性损伤认定数据
        /// <summary>
        /// 查询压力性损伤认定数据
        /// </summary>
        private void SearchPressureIdentification()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            // A null or empty date skips that bound. With neither date set, only the cancel filter
            // and the ordering remain, and every non-cancelled row is returned.
            if (begin_date != "" && begin_date != null)
            {
                // A day value d becomes the lower bound d 00:00:00 and, below, the upper bound d
                // 23:59:59 in the yyyy-mm-dd hh24:mi:ss format, so both end days are included in
                // full. The text is passed through SqlText so a quote cannot end the literal
                // early.
                sWhere.Append(" AND A.REPORT_DATA>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND A.REPORT_DATA<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Column names differ between report types: this table uses REPORT_DATA, CANCEL_DATA
            // and CARD_ID. Each piece starts with AND and the fragment ends in ORDER BY, so the
            // BLL's query must already have a WHERE condition for the fragment to follow.
            sWhere.Append("  AND A.CANCEL_DATA=0" + "   ORDER BY A.CARD_ID DESC");
            DataSet ds = dal.SearchPressureIdentification(sWhere.ToString());
            // The table and the page's excelColumns value go into AbstractSubPage's static Excel
            // fields, so they always hold whatever the most recent search that set them returned.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            // The rows are sent as JSON text under list, whereas the card-number lookups send a
            // collection parameter.
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }
        #endregion



        
        #region 作废压力性损伤认定数据
        /// <summary>
        /// 作废压力性损伤认定数据
        /// </summary>
        private void CancelDataPressureIdentification()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Reads the lower-case cardNo key. The BLL result alone decides ok or notok, and no
            // Transfer is involved.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelDataPressureIdentification(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        #endregion



        #region 根据编号查询压力性损伤认定数据
        /// <summary>
        /// 根据编号查询压力性损伤认定数据
        /// </summary>
        private void GetPressureIdentificationByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // With an empty or missing card number no card filter is added, so the lookup returns
            // every non-cancelled row, newest CARD_ID first, and result is 1 whenever any row
            // exists.
            if (cardNo != "" && cardNo != null)
            {
                sWhere.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            sWhere.Append("  AND A.CANCEL_DATA=0" + " ORDER BY A.CARD_ID DESC");
            DataSet ds = dal.GetPressureIdentificationByCardNo(sWhere.ToString());
            // result 0 means no row was found and no list parameter is sent; result 1 comes with
            // the full first table as list.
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
        #endregion



        /// <summary>
        /// 压力性损伤认定接受数据，返回model
        /// </summary>
        private PRESSURE_IDENTIFICATION GetPressureIdentification(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by AddIdentification and UpdateIdentification. Every field except the two
            // dates is copied as raw text under its form key.
            PRESSURE_IDENTIFICATION model = new PRESSURE_IDENTIFICATION();
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.DEPT_NAME = ajaxGet.GetTextValue("deptName");
            model.BED_NO = ajaxGet.GetTextValue("bedNo");
            model.PAT_SEX = ajaxGet.GetTextValue("patSex");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("patInHosTime")))
            {
                model.PAT_IN_HOS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("patInHosTime"));
            }
            else
            {
                model.PAT_IN_HOS_TIME = null;
            }
            model.DIAGNOSE = ajaxGet.GetTextValue("diagnose");
            model.PLSSURE_ULCERSSOURCE = ajaxGet.GetTextValue("PlssureUlcersSource");
            model.PLSSURE_ULCERSSOURCE_OUT = ajaxGet.GetTextValue("PlssureUlcersSourceOut");
            model.PLSSURE_ULCERSSOURCE_DEPT = ajaxGet.GetTextValue("PlssureUlcersSourceDept");
            model.PLSSURE_ULCERSSOURCE_DEPTS = ajaxGet.GetTextValue("PlssureUlcersSourceDeptS");
            model.INJURY_AREA = ajaxGet.GetTextValue("InjuryArea");
            model.INJURY_PART = ajaxGet.GetTextValue("InjuryPart");
            model.STAGES = ajaxGet.GetTextValue("Stages");
            model.PAT_ILLNESS = ajaxGet.GetTextValue("PatIllNess");
            // The form key Order feeds the ORDERS property.
            model.ORDERS = ajaxGet.GetTextValue("Order");
            model.SPECIAL_SITUATION = ajaxGet.GetTextValue("SpecialSituation");
            model.PAT_NUTRITURE = ajaxGet.GetTextValue("PatNutriture");
            model.NURSING_RECORD = ajaxGet.GetTextValue("NursingRecord");
            model.IS_INJURY = ajaxGet.GetTextValue("IsInjury");
            model.ARRIVE = ajaxGet.GetTextValue("Arrive");
            model.NURSINGMETHOD = ajaxGet.GetTextValue("NursingMethod");
            model.IS_COMPLETE = ajaxGet.GetTextValue("IsComplete");
            model.HIGH_PRESSURE = ajaxGet.GetTextValue("HighPressure");
            model.IS_NURSEEVENT = ajaxGet.GetTextValue("IsNurseEvent");
            model.OPNION_ANDACESS = ajaxGet.GetTextValue("OpnionAndAcess");
            model.AUTHENTICATE = ajaxGet.GetTextValue("authenticate");
            // REPORT_DATA is the column SearchPressureIdentification filters on. A record saved
            // without ReportData holds null there and matches neither bound of a dated search,
            // since SQL comparisons with null are never true.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportData")))
            {
                model.REPORT_DATA = Convert.ToDateTime(ajaxGet.GetTextValue("ReportData"));
            }
            else
            {
                model.REPORT_DATA = null;
            }
            return model;
        }



        #region

        /// <summary>
        /// 作废锐器伤上报数据
        /// </summary>
        private void CancelNurseSharpReportData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Same cancel pattern as the other reports: the lower-case cardNo key, no Transfer,
            // and ok only when the BLL returns true.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelNurseSharpReportData(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        #endregion

        #region

        /// <summary>
        /// 查询锐器伤上报数据
        /// </summary>
        private void SearchDataNurseSharpReportList()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // Filters on OCCUR_TIME and orders by AUTO_ID. The lower bound uses alias a and
                // the upper bound A, which Oracle treats as the same unquoted name.
                sWhere.Append(" AND a.OCCUR_TIME>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND A.OCCUR_TIME<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Sharp-injury rows are kept only where CANCEL_DATA is 0, the value this report type
            // uses for a record that has not been cancelled.
            sWhere.Append("  AND A.CANCEL_DATA=0" + "   ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.SearchDataNurseSharpReportList(sWhere.ToString());
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }
        #endregion

        #region

        /// <summary>
        /// 修改锐器伤上报数据
        /// </summary>
        private void UpdateNurseSharpReportCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Built through GetNurseSharpReportModel, with the card number taken from the CARD_NO
            // key.
            NURSE_SHARP_REPORT model = GetNurseSharpReportModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                // No Transfer is used; the boolean from the BLL decides between ok and notok.
                if (dal.UpdateNurseSharpReportCardNo(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        #endregion

        #region

        /// <summary>
        /// 根据锐器伤上报编号查询锐器伤上报数据
        /// </summary>
        private void GetNurseSharpReportCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            if (cardNo != "" && cardNo != null)
            {
                sWhere.Append("AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            // Without a card number only the cancel filter and ORDER BY remain, so the lookup then
            // covers every non-cancelled sharp-injury row.
            sWhere.Append("AND A.CANCEL_DATA=0" + " ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.GetNurseSharpReportCardNoList(sWhere.ToString());
            // Same flag convention as the other lookups: 0 with no list, or 1 with the first table
            // as list.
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
        #endregion

        #region

        /// <summary>
        /// 新增锐器伤上报数据
        /// </summary>
        private void AddNurseSharpReport()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // The builder leaves CARD_NO unset, so any number in the ok reply comes from the add
            // call.
            NURSE_SHARP_REPORT model = GetNurseSharpReportModel(ajaxGet);
            try
            {
                bool ok = dal.AddNurseSharpReport(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }
        #endregion

        #region

        /// <summary>
        /// Builds NURSE_SHARP_REPORT from the form for both the add and update sharp-injury
        /// handlers. Only OCCUR_TIME is parsed, and it is the column the sharp-injury search
        /// filters on.
        /// </summary>
        private NURSE_SHARP_REPORT GetNurseSharpReportModel(ZYXmlAjaxGet ajaxGet)
        {
            NURSE_SHARP_REPORT model = new NURSE_SHARP_REPORT();
            model.HOSPITALIZATION_CATEGORY = ajaxGet.GetTextValue("hospitalizationCategory");
            model.DISEASE_NAME = ajaxGet.GetTextValue("diseaseName");
            model.NONHOSPITALIZATION_NAME = ajaxGet.GetTextValue("nonhospitalizationName");
            model.PERSONNEL_CATEGORY = ajaxGet.GetTextValue("personnelCategory");
            model.WORKING_LIFE = ajaxGet.GetTextValue("workingLife");
            // An empty occurTime gives a null OCCUR_TIME, so such a record falls outside any dated
            // sharp-injury search.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("occurTime")))
            {
                model.OCCUR_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("occurTime"));
            }
            else
            {
                model.OCCUR_TIME = null;
            }
            model.ACUTE_INJURY = ajaxGet.GetTextValue("acuteInjury");
            model.SHARP_INJURY = ajaxGet.GetTextValue("sharpInjury");
            model.ACUTE_OPERATION = ajaxGet.GetTextValue("acuteOperation");
            model.SHARP_DAMAGE = ajaxGet.GetTextValue("sharpDamage");
            model.SOURCE_TYPE = ajaxGet.GetTextValue("sourceType");
            model.BLOOD_WOUND = ajaxGet.GetTextValue("bloodWound");
            model.BLOOD_TYPE = ajaxGet.GetTextValue("bloodType");
            model.TRACKING_TESTING = ajaxGet.GetTextValue("trackingTesting");
            model.NO_TRACKING_TESTING = ajaxGet.GetTextValue("noTrackingTesting");
            model.CONFIRMED_INFECTION = ajaxGet.GetTextValue("confirmedInfection");
            model.INFECTION_TYPE = ajaxGet.GetTextValue("infectionType");
            return model;
        }
        #endregion


        /// <summary>
        /// 新增坠床事件摔倒事件
        /// </summary>
        public void AddFallEventRalriNia()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // The model carries TRACK_RECORD rows read by GetTrackRecord. The add call therefore
            // receives the report and its follow-up entries together, under the one Transfer
            // committed below.
            FALL_EVENT_RALRINIA model = GetFaLLEventModel(ajaxGet);
            try
            {
                // A true result is committed with ExecuteAll, and the ok reply carries the CARD_NO
                // held by the model after the add.
                bool ok = dal.AddFallEventRalriNia(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 更新坠床事件摔倒事件
        /// </summary>
        public void UpdateFallEventRalriNia()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FALL_EVENT_RALRINIA model = GetFaLLEventModel(ajaxGet);
            // The card number comes from CARD_NO. The rebuilt model, including its track records,
            // is what the update receives.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            String updateResult = string.Empty;
            try
            {
                // This update runs under a Transfer, like the add, so the report change and any
                // track-record work are committed or rolled back together.
                bool result = dal.UpdateFallEventRalriNia(model);
                if (result)
                {
                    if (transfer.ExecuteAll())
                    {
                        updateResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        updateResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    updateResult = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                updateResult = "notok";
            }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询坠床事件摔倒事件
        /// </summary>
        public void SearchDataNurseEventType()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // This report filters on REPORT_DATE, orders by AUTO_ID, and spells its cancel
                // column CANCEL_DATA.
                sWhere.Append(" AND A.REPORT_DATE>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND A.REPORT_DATE<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            sWhere.Append("  AND A.CANCEL_DATA=0" + "   ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.SearchDataNurseEventType(sWhere.ToString());
            // The result table and the requested export columns replace whatever the static Excel
            // fields held before.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 根据坠床事件摔倒事件编号查询坠床事件摔倒事件
        /// </summary>
        public void GetFallEventByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //跟踪记录BLL
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL remarkBLL = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // Two separate reads share one card number: the fall report itself, and its follow-up
            // remarks from NurseTrackRemarkBLL.
            DataSet ds = dal.GetFallEventByCardNo(cardNo);
            DataSet remarkDs = remarkBLL.GetNurseTrackRemarkDataList(cardNo);
            // resultNurse is 0 with no listNurse when there are no remarks, and 1 with the remark
            // table otherwise. The report list below is sent in both cases, with no flag of its
            // own.
            if (remarkDs == null || remarkDs.Tables[0] == null || remarkDs.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
                ajaxSend.AddCollectParam("listNurse", remarkDs.Tables[0]);
            }
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);
        }



        /// <summary>
        /// 作废摔倒/坠床管理数据
        /// </summary>
        private void CancelDataFallEventRalriNia()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Reads cardNo in lower case, although the lookup and update handlers for this report
            // read CARD_NO.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelDataFallEventRalriNia(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }



        /// <summary>
        /// 新增投诉
        /// </summary>
        public void AddNursingComplaint()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // GetComPlaintModel fills every complaint field except CARD_NO, which stays unset
            // until the add call.
            COMPLAINT_NURSE_RALRINIA model = GetComPlaintModel(ajaxGet);
            try
            {
                // The complaint is committed only when both the add and ExecuteAll succeed; a
                // failure at either step rolls the Transfer back.
                bool ok = dal.AddNursingComplaint(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 更新投诉
        /// </summary>
        public void UpdateNursingComplaint()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            COMPLAINT_NURSE_RALRINIA model = GetComPlaintModel(ajaxGet);
            // The update's card number comes from the CARD_NO key, and the reply repeats it after
            // ok on success.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            String updateResult = string.Empty;
            try
            {
                bool result = dal.UpdateNursingComplaint(model);
                if (result)
                {
                    if (transfer.ExecuteAll())
                    {
                        updateResult = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        updateResult = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    updateResult = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                updateResult = "notok";
            }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询投诉
        /// </summary>
        public void SearchDataNursingComplaint()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // Complaints are filtered by COMPLAINT_DATE, which comes from the form's
                // ComPlaintDate. A complaint saved without that date never appears in a dated
                // search.
                sWhere.Append(" AND A.COMPLAINT_DATE>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND A.COMPLAINT_DATE<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The cancel column for complaints is CANCEL_DATA; the rows are ordered by AUTO_ID,
            // newest first.
            sWhere.Append("  AND A.CANCEL_DATA=0" + "   ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.SearchDataNursingComplaint(sWhere.ToString());
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 根据投诉单号查询投诉
        /// </summary>
        public void GetNursingComPlaintByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // An empty card number adds no card filter, so the lookup returns all non-cancelled
            // complaints and flags 1 if there are any.
            if (cardNo != "" && cardNo != null)
            {
                sWhere.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            sWhere.Append("  AND A.CANCEL_DATA=0" + " ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.GetNursingComPlaintByCardNo(sWhere.ToString());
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
        /// 作废投诉
        /// </summary>
        private void CancelDataNursingComplaiint()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Reads lower-case cardNo, and only a true result from the BLL's cancel gives ok.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelDataNursingComplaiint(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }




        /// <summary>
        /// 新增投诉的获取数据，返回model
        /// </summary>
        private COMPLAINT_NURSE_RALRINIA GetComPlaintModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update complaint handlers. The three sign-off blocks at the
            // end each pair a name with an optional date.
            COMPLAINT_NURSE_RALRINIA model = new COMPLAINT_NURSE_RALRINIA();
            //科室
            model.DEPT_NAME = ajaxGet.GetTextValue("deptName");
            //患者姓名
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            //患者病案号
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");
            //患者诊断
            model.DIAGNOSE = ajaxGet.GetTextValue("diagnose");
            //患者性别
            model.PAT_SEX = ajaxGet.GetTextValue("patSex");
            //当事人 
            model.PARTYPERSON = ajaxGet.GetTextValue("PartyPesron");
            //投诉人 
            model.COMPLAINTPERSON = ajaxGet.GetTextValue("ComPlaintPerson");
            //与患者关系 
            model.RELATION_PAT = ajaxGet.GetTextValue("RelationPat");
            //年龄 
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            //工作单位 
            model.COMPLAINT_JOBUNIT = ajaxGet.GetTextValue("ComPlaintJobUnit");
            //联系电话 
            model.TELEPHONE = ajaxGet.GetTextValue("TelePhone");
            //投诉内容 
            model.COMPLAINT_CONTENT = ajaxGet.GetTextValue("ComPlaintContent");
            //接待人 
            model.RECEPTIONIST = ajaxGet.GetTextValue("Receptionist");
            //接待时间 
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ComPlaintDate")))
            {
                // COMPLAINT_DATE is the column SearchDataNursingComplaint uses for its date range.
                model.COMPLAINT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ComPlaintDate"));
            }
            else
            {
                model.COMPLAINT_DATE = null;
            }

            model.DEPTSITUATION = ajaxGet.GetTextValue("DeptSituation");
            model.PRINCIPAL = ajaxGet.GetTextValue("principal");
            // The date is read once into a local, tested, and parsed from that same local.
            string principalDate = ajaxGet.GetTextValue("principalDate");
            if (!string.IsNullOrEmpty(principalDate))
            {
                model.PRINCIPAL_DATE = Convert.ToDateTime(principalDate);
            }
            else
            {
                model.PRINCIPAL_DATE = null;
            }
            model.DEPTDEAL_OPNION = ajaxGet.GetTextValue("DeptDealOpnion");
            model.PRINCIPALH = ajaxGet.GetTextValue("principalh");
            string principalhDate = ajaxGet.GetTextValue("principalhDate");
            if (!string.IsNullOrEmpty(principalhDate))
            {
                // The test uses the local principalhDate, and the parse re-reads the same key, so
                // both steps see the same text.
                model.PRINCIPALH_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("principalhDate"));
            }
            else
            {
                model.PRINCIPALH_DATE = null;
            }
            model.HLB_OPNION = ajaxGet.GetTextValue("HlbOpnion");
            model.PRINCIPALHLB = ajaxGet.GetTextValue("principalhlb");
            string principalhlbDate = ajaxGet.GetTextValue("principalhlbDate");
            if (!string.IsNullOrEmpty(principalhlbDate))
            {
                // The principalhlbDate value is stored in PRINCIPALHB_DATE.
                model.PRINCIPALHB_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("principalhlbDate"));
            }
            else
            {
                model.PRINCIPALHB_DATE = null;
            }
            return model;
        }

        /// <summary>
        /// 作废护理差错上报
        /// </summary>
        private void CancelNursingErrorData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Same cancel pattern: cardNo key, no Transfer, and ok only on a true result.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelNursingErrorData(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改护理差错上报数据
        /// </summary>
        private void UpdateNursingErrorReportByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The card number comes from lower-case cardNo. Because the builder sets CANCLE_DATA
            // to "0", an update also leaves the record not cancelled.
            NURSING_ERROR_REPORT model = GetAddNursingErrorReportModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.UpdateNursingErrorReportByCardNo(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Looks up nursing error reports by card number. These clauses use bare column names with
        /// no table alias, so they must name columns visible in the query the BLL builds.
        /// </summary>
        private void GetNursingErrorReportByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            if (cardNo != "" && cardNo != null)
            {
                sWhere.Append(" AND CARD_NO='" + SqlText(cardNo) + "'");
            }
            // The nursing error table spells its cancel flag CANCLE_DATA; with no card number the
            // lookup covers every non-cancelled row.
            sWhere.Append("  AND CANCLE_DATA=0" + " ORDER BY AUTO_ID DESC");
            DataSet ds = dal.GetNursingErrorReportByCardNo(sWhere.ToString());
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
        /// 查询护理差错
        /// </summary>
        private void SearchNursingErrorList()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // Nursing errors are filtered on REPORT_TIME, which the builder fills from
                // reportTime or sets to null.
                sWhere.Append(" AND REPORT_TIME>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND REPORT_TIME<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            sWhere.Append("  AND CANCLE_DATA=0" + "   ORDER BY AUTO_ID DESC");
            DataSet ds = dal.SearchNursingErrorList(sWhere.ToString());
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 新增护理差错上报数据
        /// </summary>
        private void AddNursingErrorReport()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // The model enters the add with CANCLE_DATA already "0", so a committed report is
            // visible to SearchNursingErrorList.
            NURSING_ERROR_REPORT model = GetAddNursingErrorReportModel(ajaxGet);
            try
            {
                // A false result or a failed commit both end in rollback, with notok as the reply.
                bool ok = dal.AddNursingErrorReport(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取新增护理差错的数据，返回model
        /// </summary>
        private NURSING_ERROR_REPORT GetAddNursingErrorReportModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update nursing error handlers; the caller sets CARD_NO when
            // updating.
            NURSING_ERROR_REPORT model = new NURSING_ERROR_REPORT();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_SEX_NAME = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("diagnoseName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("happenTime")))
            {
                model.HAPPEN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("happenTime"));
            }
            else
            {
                model.HAPPEN_TIME = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("reportTime")))
            {
                model.REPORT_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("reportTime"));
            }
            else
            {
                model.REPORT_TIME = null;
            }
            model.PARTY_NAME = ajaxGet.GetTextValue("partyName");
            model.PROFESSIONAL = ajaxGet.GetTextValue("professional");
            model.WORK_YEARS = ajaxGet.GetTextValue("workYears");
            model.DISCOVERER = ajaxGet.GetTextValue("discoverer");
            model.ERROR_TYPE = ajaxGet.GetTextValue("errorType");
            model.DEPT_MANAGEMENT = ajaxGet.GetTextValue("deptManagement");
            model.PERSONAL_ELEMENT = ajaxGet.GetTextValue("personalElement");
            model.RECTIFICATION_MEASURES = ajaxGet.GetTextValue("rectificationMeasures");
            model.NATURE_ERRORS = ajaxGet.GetTextValue("natureErrors");
            model.NURSING_OPINION = ajaxGet.GetTextValue("nursingOpinion");
            // Text "0" marks the report as not cancelled, the value the nursing error queries
            // filter on.
            model.CANCLE_DATA = "0";
            return model;
        }

        /// <summary>
        /// 作废意外伤害上报数据
        /// </summary>
        private void CancelAccidentalData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Same cancel pattern as the other reports, keyed by lower-case cardNo.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelAccidentalData(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改意外伤害上报数据
        /// </summary>
        private void UpdateAccidentalInjuryReportByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Update without a Transfer. The card number comes from cardNo, and the reply is plain
            // ok or notok.
            ACCIDENTAL_INJURY_REPORT model = GetAccidentalInjuryReportModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.UpdateAccidentalInjuryReportByCardNo(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据意外伤害编号查询意外伤害数据
        /// </summary>
        private void GetAccidentalInjuryReportByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            if (cardNo != "" && cardNo != null)
            {
                // The accidental injury lookup uses alias A with the CANCLE_DATA spelling,
                // ordering newest AUTO_ID first.
                sWhere.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            sWhere.Append("  AND A.CANCLE_DATA=0" + " ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.GetAccidentalInjuryReportList(sWhere.ToString());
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
        /// 查询意外伤害上报数据
        /// </summary>
        public void SearchDataSn()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // SearchDataSn uses bare REPORT_TIME and CANCLE_DATA with no alias, unlike the
                // lookup above, which qualifies its columns with A.
                sWhere.Append(" AND REPORT_TIME>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND REPORT_TIME<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            sWhere.Append("  AND CANCLE_DATA=0" + "   ORDER BY AUTO_ID DESC");
            DataSet ds = dal.SearchDataSn(sWhere.ToString());
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 新增意外伤害上报数据
        /// </summary>
        public void AddAccidentalInjuryReport()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            ACCIDENTAL_INJURY_REPORT model = GetAccidentalInjuryReportModel(ajaxGet);
            try
            {
                // This add calls AddAccidentalInjuryReportModel; the commit and rollback flow is
                // the same as the other add handlers.
                bool ok = dal.AddAccidentalInjuryReportModel(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取意外伤害上报的数据，返回model
        /// </summary>
        private ACCIDENTAL_INJURY_REPORT GetAccidentalInjuryReportModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update accidental injury handlers. Unlike the nursing error
            // builder, this one sets no cancel flag on the model.
            ACCIDENTAL_INJURY_REPORT model = new ACCIDENTAL_INJURY_REPORT();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_SEX_NAME = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
            model.JOB = ajaxGet.GetTextValue("job");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("diagnoseName");
            model.NURSE_LEVEL = ajaxGet.GetTextValue("nurseLevel");
            // REPORT_TIME is the column SearchDataSn filters on; an empty reportTime leaves it
            // null.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("reportTime")))
            {
                model.REPORT_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("reportTime"));
            }
            else
            {
                model.REPORT_TIME = null;
            }
            model.NURSE_SIGNATURE = ajaxGet.GetTextValue("nurseSignature");
            // Each of the four dates follows the same rule, null when empty and parsed otherwise,
            // so any one of them can be left blank on its own.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("happenTime")))
            {
                model.HAPPEN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("happenTime"));
            }
            else
            {
                model.HAPPEN_TIME = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("hospitalTime")))
            {
                model.HOSPITAL_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("hospitalTime"));
            }
            else
            {
                model.HOSPITAL_TIME = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("surgeryTime")))
            {
                model.SURGERY_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("surgeryTime"));
            }
            else
            {
                model.SURGERY_TIME = null;
            }
            // The remaining fields, including the paired category and place values with their
            // other-text companions, are copied as raw text.
            model.YOU_THOUGH = ajaxGet.GetTextValue("youThough");
            model.YES_YOU_THOUGH = ajaxGet.GetTextValue("yesYouThough");
            model.CATEGORY = ajaxGet.GetTextValue("category");
            model.CATEGORY_OTHER = ajaxGet.GetTextValue("categoryOther");
            model.TAKE_PLACE = ajaxGet.GetTextValue("takePlace");
            model.TAKEPLACE_OTHER = ajaxGet.GetTextValue("takePlaceOther");
            model.WARD_FIELD = ajaxGet.GetTextValue("wardField");      
            model.THE_OUTCOME = ajaxGet.GetTextValue("theOutcome");
            model.THEOUTCOME_OTHER = ajaxGet.GetTextValue("theOutcomeOther");
            model.DISPUTES_CONFLICTS = ajaxGet.GetTextValue("disputesConflicts");
            model.TREATMENT_MEASURES = ajaxGet.GetTextValue("treatmentMeasures");
            return model;
        }

        #region 私有方法
        /// <summary>
        /// 新增坠床摔倒的获取数据，返回model
        /// </summary>
        private FALL_EVENT_RALRINIA GetFaLLEventModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update fall handlers for FALL_EVENT_RALRINIA. Besides the form
            // fields, it also builds the list of follow-up track records.
            FALL_EVENT_RALRINIA model = new FALL_EVENT_RALRINIA();

            model.DEPT_NAME = ajaxGet.GetTextValue("deptName");

            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");

            model.PAT_NAME = ajaxGet.GetTextValue("patName");

            model.PAT_AGE = ajaxGet.GetTextValue("patAge");

            model.DIAGNOSE = ajaxGet.GetTextValue("diagnose");

            // The bed number is read from patBedNo, not the bedNo key some other builders use.
            model.BED_NO = ajaxGet.GetTextValue("patBedNo");

            model.NURSING_CLASS = ajaxGet.GetTextValue("NursingClass");
            model.NURSE_NAME = ajaxGet.GetTextValue("NurseName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.FALL_PASS = ajaxGet.GetTextValue("FallPass");
            model.IS_SCORE = ajaxGet.GetTextValue("IsScore");
            // T, P, R and BP are copied as text from form keys with the same names.
            model.T = ajaxGet.GetTextValue("T");
            model.P = ajaxGet.GetTextValue("P");
            model.R = ajaxGet.GetTextValue("R");
            model.BP = ajaxGet.GetTextValue("BP");
            model.SCRIPT = ajaxGet.GetTextValue("script");
            model.FALL_INJURY = ajaxGet.GetTextValue("FallInjury");
            model.FALL_INJURY_PART = ajaxGet.GetTextValue("FallInjuryPart");
            model.FALL_INJURY_AREA = ajaxGet.GetTextValue("FallInjuryArea");
            model.FALL_INJURY_PARTS = ajaxGet.GetTextValue("FallInjuryPartS");
            model.FALL_INJURY_AREAS = ajaxGet.GetTextValue("FallInjuryAreaS");
            model.FALL_INJURY_PARTG = ajaxGet.GetTextValue("FallInjuryPartG");
            model.FALL_INJURY_AREAG = ajaxGet.GetTextValue("FallInjuryAreaG");
            model.FALL_INJURY_PART_STATE = ajaxGet.GetTextValue("FallInjuryPartState");
            model.FALL_INJURY_PART_DEATH = ajaxGet.GetTextValue("FallInjuryPartDeath");
            model.DEAL_FALL = ajaxGet.GetTextValue("DealFall");
            model.OTHER_DEAL_FALL = ajaxGet.GetTextValue("OtherDealFall");
            model.DEPT_DEAL_METHOD = ajaxGet.GetTextValue("DeptDealMethod");

            model.FALL_ANALY = ajaxGet.GetTextValue("FallAnaly");
            // GetTrackRecord turns the page's numbered track rows into a list stored on the model,
            // so the BLL receives them along with the report.
            model.TRACK_RECORD = this.GetTrackRecord(ajaxGet);
            return model;
        }

        /// <summary>
        /// 获取跟踪记录单
        /// </summary>
        public IList<Model.NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            // Returns an empty list when the count is 0, so a report with no track rows still gets
            // a non-null TRACK_RECORD.
            IList<Model.NURSE_TRACK_REMARK> list = new List<Model.NURSE_TRACK_REMARK>();
            // The row count comes from tableObjectlength. Convert.ToDecimal gives 0 for a null
            // string, so a missing key yields an empty list, while non-numeric text throws.
            decimal listLength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            // Rows are numbered from 0. A count of 2 reads TrackRecordDateTime0,
            // TrackRecordTextarea0 and TrackRecordName0, then the same keys ending in 1. A
            // fractional count such as 2.5 also reads index 2, because 2 < 2.5.
            for (int i = 0; i < listLength; i++)
            {
                Model.NURSE_TRACK_REMARK model = new Model.NURSE_TRACK_REMARK();
                // An empty or missing date leaves REMARK_DATE null; any other text must parse with
                // Convert.ToDateTime.
                if ((ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null) || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    model.REMARK_DATE = null;
                }
                else
                {
                    model.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                model.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                model.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // REMARKER_SYS_ID is always set to an empty string for rows built from the form.
                model.REMARKER_SYS_ID = "";
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 转义拼接到查询条件中的文本
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the text stays inside its SQL string literal; a'b
            // becomes a''b. Callers test for null and empty first, because Replace on a null value
            // throws.
            return value.Replace("'", "''");
        }
        #endregion



        /// <summary>
        /// 作废非计划再次手术上报数据
        /// </summary>
        public void CancelData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Cancels a reoperation report by the lower-case cardNo key. No Transfer is used, and
            // the reply is plain ok or notok.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelData(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询非计划再次手术上报数据
        /// </summary>
        public void SearchData()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");
            // notOperation picks which date column the range applies to, and it is read once for
            // both bounds.
            string notOperation = ajaxGet.GetTextValue("notOperation");

            if (begin_date != "" && begin_date != null)
            {
                // Only the exact text 0 selects FIRST_OPERATION_DATE. Any other value, including
                // empty or missing, filters on PY_OPERATION_TIME instead, and both bounds always
                // use the same column.
                if (notOperation == "0")
                {

                sWhere.Append(" AND a.FIRST_OPERATION_DATE>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    sWhere.Append(" AND a.PY_OPERATION_TIME>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            if (end_date != "" && end_date != null)
            {
                if (notOperation == "0")
                {

                    sWhere.Append(" AND A.FIRST_OPERATION_DATE<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    sWhere.Append(" AND A.PY_OPERATION_TIME<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            // Reoperation rows use CANCLE_DATA, the flag the builder sets to 0, and are ordered
            // newest AUTO_ID first.
            sWhere.Append("  AND A.CANCLE_DATA=0" + "   ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.SearchData(sWhere.ToString());
            // The search result and the page's export column list replace the static Excel fields.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 修改非计划再次手术上报数据
        /// </summary>
        private void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The card number comes from cardNo. Because the builder sets CANCLE_DATA to 0, an
            // update also leaves the record not cancelled.
            UNPLANNED_REOPERATION_REPORT model = GetUnplannedReoperationReportModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                // No Transfer is used here: the BLL is built with hisDataObj alone and its boolean
                // result decides the reply.
                if (dal.UpdateDataUnplannedReoperationReport(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据卡号查询非计划再次手术上报数据
        /// </summary>
        public void GetDataByCardNo()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // An empty card number adds no filter, so GetList then covers every non-cancelled
            // reoperation row.
            if (cardNo != "" && cardNo != null)
            {
                sWhere.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            sWhere.Append("  AND A.CANCLE_DATA=0" + " ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.GetList(sWhere.ToString());
            // result 0 means no row and no list; result 1 comes with the full first table.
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
        /// 新增非计划再次手术上报数据
        /// </summary>
        public void AddData()
        {
            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // GetUnplannedReoperationReportModel sets CANCLE_DATA to 0, so a committed report is
            // visible to SearchData.
            UNPLANNED_REOPERATION_REPORT model = GetUnplannedReoperationReportModel(ajaxGet);
            try
            {
                // A false result rolls back. A true one is committed with ExecuteAll, and the
                // reply carries the CARD_NO held by the model after the add.
                bool ok = dal.AddDataUnplannedReoperationReportModel(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }










        #region TransfusionReactionReport 输血反应报告

        #region 作废
        /// <summary>
        /// 作废
        /// </summary>
        private void CancelDataTR()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Cancels a transfusion reaction report by lower-case cardNo, with the same
            // non-transactional ok or notok reply as the other cancels.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.CancelDataTR(cardNo))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }
        #endregion
        #region 查询输血反应
        /// <summary>
        /// 查询输血反应报告管理
        /// </summary>
        private void SearchDataTR()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            //查询时间条件
            string begin_date = ajaxGet.GetTextValue("text_begin_date");
            string end_date = ajaxGet.GetTextValue("text_end_date");

            if (begin_date != "" && begin_date != null)
            {
                // Transfusion reports filter on REPORT_DATE, which the builder fills from
                // reportDate, and use the CANCLE_DATA spelling.
                sWhere.Append(" AND a.REPORT_DATE>=to_date('" + SqlText(begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (end_date != "" && end_date != null)
            {
                sWhere.Append(" AND A.REPORT_DATE<=to_date('" + SqlText(end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            sWhere.Append("  AND A.CANCLE_DATA=0" + "   ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.SearchDataTR(sWhere.ToString());
            // The table and the excelColumns value become the static Excel fields, replacing those
            // of any earlier search.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            String searchResult = JsonTools.CCSSearch.GetJsonByDataTable((ds == null) ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", searchResult);
            ajaxSend.Send(response);

        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改输血反应
        /// </summary>
        public void UpdateDataTR()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Rebuilt from the form, with the card number from cardNo. This update uses no
            // Transfer, so the BLL's boolean alone decides the reply.
            TRANSFUSION_REACTION_REPORT model = GetTransfusionReactionReportModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            string updateResult = "notok";
            try
            {
                NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
                if (dal.UpdateDataTransfusionReactionReport(model))
                {
                    updateResult = "ok";
                }
            }
            catch (Exception exp)
            { }
            ajaxSend.AddTextParam("result", updateResult);
            ajaxSend.Send(response);
        }


        #endregion

        #region 根据输血反应报告编号查询输血护理记录
        /// <summary>
        /// 根据输血反应报告编号查询输血护理记录
        /// </summary>
        public void GetDataByCardNoTR()
        {
            StringBuilder sWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            if (cardNo != "" && cardNo != null)
            {
                // An empty card number adds no card filter, so GetListTR then covers every
                // non-cancelled transfusion report.
                sWhere.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            sWhere.Append("  AND A.CANCLE_DATA=0" + " ORDER BY A.AUTO_ID DESC");
            DataSet ds = dal.GetListTR(sWhere.ToString());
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
        #endregion

        #region 新增输血反应报告
        /// <summary>
        /// 新增输血反应报告
        /// </summary>
        public void AddDataTR()
        {

            string result = string.Empty;
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            NurseEventTypeBLL dal = new NurseEventTypeBLL(transfer, hisDataObj);
            // GetTransfusionReactionReportModel is shared with UpdateDataTR, so add and update
            // save the same fields.
            TRANSFUSION_REACTION_REPORT model = GetTransfusionReactionReportModel(ajaxGet);
            try
            {
                // Committed only when the add returns true and ExecuteAll succeeds; otherwise the
                // Transfer is rolled back and the reply is notok.
                bool ok = dal.AddDataTransfusionReactionReportModel(model);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok" + "," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);//不良事件最主Id
            ajaxSend.Send(response);
        }
        #endregion

        /// <summary>
        /// 输血反应报告接受数据，返回model
        /// </summary>
        private TRANSFUSION_REACTION_REPORT GetTransfusionReactionReportModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by the add and update transfusion handlers. Only the two dates are parsed,
            // and the rest is copied as raw text.
            TRANSFUSION_REACTION_REPORT model = new TRANSFUSION_REACTION_REPORT();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("PatDeptName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("happenDate")))
            {
                model.HAPPEN_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("happenDate"));
            }
            else
            {
                model.HAPPEN_DATE = null;
            }
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            // reportDate feeds REPORT_DATE, the column SearchDataTR filters on; an empty value
            // leaves the record outside any dated search.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("reportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("reportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.PAT_SEX = ajaxGet.GetTextValue("patSex");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.BED_NO = ajaxGet.GetTextValue("bedNo");
            model.REPORTER = ajaxGet.GetTextValue("reporter");
            model.INPUT_LIQUID = ajaxGet.GetTextValue("InputLiquid");
            model.LIQUID_NAME = ajaxGet.GetTextValue("LiquidName");
            model.LIQUID_FACTOR = ajaxGet.GetTextValue("LiquidFactor");
            model.BLOOD_SOURCE = ajaxGet.GetTextValue("bloodSource");
            model.DRUG_NAME = ajaxGet.GetTextValue("drugName");
            model.DRUG_FACTOR = ajaxGet.GetTextValue("drugFactor");
            model.INFUSION_FACTOR = ajaxGet.GetTextValue("InfusionFactor");
            model.RELIQUID_VOLUME = ajaxGet.GetTextValue("ReliquidVolume");
            model.INFUSION_SYMPTOMS = ajaxGet.GetTextValue("InfusionSymptoms");
            model.EVENT_PASS = ajaxGet.GetTextValue("EventPass");
            model.SUBMIT_INSPECTION = ajaxGet.GetTextValue("SubmitInspection");
            model.TRANSFUSION_REACTION_CAUSE = ajaxGet.GetTextValue("transfusionReactionCause");
            // The other-cause text is read from othertransfusionReactionCause and stored in
            // OTHER_REACTION_CAUSE.
            model.OTHER_REACTION_CAUSE = ajaxGet.GetTextValue("othertransfusionReactionCause");
            model.DEPARTMENT_MEASURES = ajaxGet.GetTextValue("DepartmentMeasures");
            model.OTHER_DEPARTMENT_MEASURES = ajaxGet.GetTextValue("otherDepartmentMeasures");
            model.FOR_DEPT_ASSESS = ajaxGet.GetTextValue("ForDeptAssess");
            model.RESULTS = ajaxGet.GetTextValue("results");
            return model;
        }
        #endregion

        /// <summary>
        /// 获取非计划再次手术上报数据，返回model
        /// </summary>
        private UNPLANNED_REOPERATION_REPORT GetUnplannedReoperationReportModel(ZYXmlAjaxGet ajaxGet)
        {
            // Shared by AddData and UpdateData. It fills both the original report fields and the
            // PY_ fields, and the caller adds CARD_NO for updates.
            UNPLANNED_REOPERATION_REPORT model = new UNPLANNED_REOPERATION_REPORT();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("PatDeptName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatInTime")))
            {
                model.PAT_IN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("PatInTime"));
            }
            else
            {
                model.PAT_IN_TIME = null;
            }
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            // FIRST_OPERATION_DATE and PY_OPERATION_TIME below are the two columns SearchData
            // chooses between, so a report missing the chosen one never matches a dated search.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FirstOperationDate")))
            {
                model.FIRST_OPERATION_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("FirstOperationDate"));
            }
            else
            {
                model.FIRST_OPERATION_DATE = null;
            }
            // ReoperationDate fills REOPERATION_DATE, while the separate reoperationTime key
            // further down fills PY_REOPERATION_TIME; the two are read independently.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReoperationDate")))
            {
                model.REOPERATION_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReoperationDate"));
            }
            else
            {
                model.REOPERATION_DATE = null;
            }
            model.FIRST_OPERATION = ajaxGet.GetTextValue("FirstOperation");
            model.FIRST_OPERATION_CONDITION = ajaxGet.GetTextValue("FirstOperationCondition");
            model.REOPERATION_REASON = ajaxGet.GetTextValue("ReoperationReason");
            model.REOPERATION = ajaxGet.GetTextValue("Reoperation");
            model.RECTIFICATION = ajaxGet.GetTextValue("Rectification");
            model.SUMMARY = ajaxGet.GetTextValue("summary");
            model.REPORTED_PHYSICIAN = ajaxGet.GetTextValue("reportedPhysician");
            model.DIRECTOR_DEPARTMENT = ajaxGet.GetTextValue("directorDepartment");
            // Numeric 0 here, unlike the text "0" used by the unplanned-hospital and nursing error
            // builders; it matches the CANCLE_DATA=0 filter in SearchData and GetDataByCardNo.
            model.CANCLE_DATA = 0;
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.SEX_NAME = ajaxGet.GetTextValue("sexName");
            // The key pYOperationTime fills PY_OPERATION_TIME, the column SearchData uses whenever
            // notOperation is not 0.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("pYOperationTime")))
            {
                model.PY_OPERATION_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("pYOperationTime"));
            }
            else
            {
                model.PY_OPERATION_TIME = null;
            }
            model.PY_FIRST_PERFORMER = ajaxGet.GetTextValue("firstPerformer");
            model.PY_POSTOPERATIVE_DIAGNOSIS = ajaxGet.GetTextValue("postoperativeDiagnosis");
            model.PY_PATHOLOGIC_DIAGNOSIS = ajaxGet.GetTextValue("pathologicDiagnosis");
            model.PY_INTRAOPERATIVE_SITUATION = ajaxGet.GetTextValue("intraoperativeSituation");
            model.PY_POSTOPERATIVE_SITUATION = ajaxGet.GetTextValue("postoperativeSituation");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("reoperationTime")))
            {
                model.PY_REOPERATION_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("reoperationTime"));
            }
            else
            {
                model.PY_REOPERATION_TIME = null;
            }
            model.PY_AGAIN_PERFORMER = ajaxGet.GetTextValue("againPerformer");
            model.PY_PURPOSE_REOPERATION = ajaxGet.GetTextValue("purposeReoperation");
            model.PY_PREOPERATIVE_PREPARATION = ajaxGet.GetTextValue("preoperativePreparation");
            model.PY_CONDITION_REOPERATION = ajaxGet.GetTextValue("conditionReoperation");
            model.PY_INTRAOPERATIVE = ajaxGet.GetTextValue("intraoperativeAndPostoperative");
            model.PY_REMARK = ajaxGet.GetTextValue("remark");
            model.PY_COMPETENT_PHYSICIAN = ajaxGet.GetTextValue("competentPhysician");
            model.PY_OFFICES_DIRECTOR = ajaxGet.GetTextValue("officesDirector");
            model.PY_MEDICAL_DEPARTMENT = ajaxGet.GetTextValue("medicalDepartment");
            model.PY_MEDICAL_NAME = ajaxGet.GetTextValue("medicalName");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("medicalTime")))
            {
                model.PY_MEDICAL_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("medicalTime"));
            }
            else
            {
                model.PY_MEDICAL_TIME = null;
            }
            // reportTime fills PY_REPORT_TIME here, though the same key name fills REPORT_TIME in
            // the accidental injury and nursing error builders.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("reportTime")))
            {
                model.PY_REPORT_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("reportTime"));
            }
            else
            {
                model.PY_REPORT_TIME = null;
            }
            return model;
        }
    }
}
