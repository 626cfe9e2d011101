/*
 * Handles the AJAX calls of the nurse fall and bed-fall event form. The constructor reads the
 * "para" request value and runs one handler. That handler reads form fields through ZYXmlAjaxGet,
 * builds either a FALL_EVENT_NEW_HS model or a text of SQL conditions, calls FallEventNewHSBLL,
 * and writes the reply through ZYXmlAjaxSend to the stored response. Inserts share a Transfer
 * object with the BLL and are executed or rolled back here, while updates, cancels and queries use
 * a BLL built from hisDataObj alone. Replies carry "result" as "ok"/"notok" for writes and "1"/"0"
 * for card lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using TelbeTo;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using System.Web;
using System.Web.SessionState;
using System.Collections;
using Model;

namespace ZYBLL.FallEventNewHS
{
    /// <summary>
    /// 护士坠床
    /// </summary>
    public class BFallEventNewHS : AbstractBound
    {
        /// <summary>
        /// Copied from the page in the constructor and read by every handler: request for the
        /// incoming form values, response as the target of each ajaxSend.Send.
        /// </summary>
        private HttpRequest request;     //HttpRequest对象   
        private HttpResponse response;   //HttpResponse对象

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">AbstractSubPage对象</param>
        public BFallEventNewHS(AbstractSubPage page)
            : base(page)
        {
            // These two assignments must stay before the switch, because the handlers it calls
            // read the fields rather than the page.
            this.request = page.Request;
            this.response = page.Response;

            try
            {
                // A missing or unknown "para" value matches no case, so nothing runs and this
                // class writes no reply.
                switch (page.Request.Params["para"])                 //通过传参的方式判断调用的方法
                {
                    case "AddData":
                        AddData();
                        break;
                    case "AddDataBLYQ":
                        AddDataBLYQ();
                        break;
                    case "SearchData":
                        SearchData();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;
                    case "GetBlyqByCardNo":
                        GetBlyqByCardNo();
                        break;
                    case "UpdateData":
                        UpdateData();
                        break;
                    case "UpdateBlyqData":
                        UpdateBlyqData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                }
            }
            catch (Exception ex)
            {
            // Any exception a handler lets escape ends here. It is logged with the code "8" and
            // this class's name, and no reply is written for that request.
            ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted SQL literal it is joined
        /// into. For example, O'Neil becomes O''Neil. Null stays null, and string concatenation
        /// then renders it as nothing.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Updates a BLYQ-variant record. The model comes from GetFallEventNewBLYQModel, and the
        /// BLL is built without a Transfer, so no commit or rollback is decided here. The reply is
        /// "ok" only when the BLL returns true. A false return or any exception inside the try
        /// leaves "notok".
        /// </summary>
        public void UpdateBlyqData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            //普通跌倒坠床实体
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = this.GetFallEventNewBLYQModel(ajaxGet);

            // The builder never sets CARD_NO, so the key of the record to update is taken from
            // "cardNo" here. A date parse error in the builder is raised before the try block and
            // goes to the constructor's catch.
            fallEventNewHSModel.CARD_NO = ajaxGet.GetTextValue("cardNo");

            string result = "notok";
            try
            {
                FallEventNewHSBLL fallBLL = new FallEventNewHSBLL(hisDataObj);
                if (fallBLL.UpdateBlyqData(fallEventNewHSModel))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {

            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// Returns the BLYQ rows for one card. An empty or null cardNo adds no card condition, so
        /// every row with A.CANCEL_DATA=0 comes back, highest AUTO_ID first. The reply is
        /// "result"=0 with no list when nothing is found, or "result"=1 plus the table as "list".
        /// </summary>
        public void GetBlyqByCardNo()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            FallEventNewHSBLL fallBLL = new FallEventNewHSBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");


            if (cardNo != "" && cardNo != null)
            {
                // The condition text starts with " AND", so the BLL can append it after a WHERE
                // clause it already has.
                strWhere.Append(" AND A.CARD_NO='" + EscapeSqlText(cardNo) + "'");
            }
            // ORDER BY is added last because the whole string is used as the tail of the query.
            // Any new condition must be appended before this line.
            strWhere.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet dataSet = fallBLL.GetBlyqList(strWhere.ToString());

            // A null DataSet, a null first table or zero rows all give the same "0" reply.
            if (dataSet == null || dataSet.Tables[0] == null || dataSet.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", dataSet.Tables[0]);
            }
            ajaxSend.Send(this.response);
        }


        /// <summary>
        /// Inserts a BLYQ-variant record under a Transfer shared with the BLL. The order is: the
        /// BLL call returns a flag, then ExecuteAll runs only if the flag is true. A false flag, a
        /// failed ExecuteAll or any exception ends in RollbackTran and "notok". On success the
        /// reply is "ok," followed by the model's CARD_NO, read after the BLL call because the
        /// builder leaves it unset.
        /// </summary>
        public void AddDataBLYQ()
        {
            string result = string.Empty;

            Transfer transfer = new Transfer();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            FallEventNewHSBLL fallEventNewHSBLL = new FallEventNewHSBLL(transfer, hisDataObj);

            //普通跌倒坠床实体
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = this.GetFallEventNewBLYQModel(ajaxGet);


            try
            {
                bool flag = fallEventNewHSBLL.AddDataBLYQ(fallEventNewHSModel);
                if (flag)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + fallEventNewHSModel.CARD_NO;
                    }
                    else
                    {
                        result = "notok";

                        // This throw is caught by the catch below, which rolls back and keeps
                        // "notok". The message text never reaches the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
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
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// Maps the BLYQ form fields onto a new model. Compared with GetFallEventNewHSModel, it
        /// adds the "other" texts, the pendant vital values and the injury-site fields. It leaves
        /// HAPPEN_TIME, the report department fields and CARD_NO unset. Request keys must match the
        /// client's names exactly as written, including mixed case such as "PatOutCode" next to
        /// "patSex".
        /// </summary>
        private Model.FALL_EVENT_NEW_HS GetFallEventNewBLYQModel(ZYXmlAjaxGet ajaxGet)
        {
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = new Model.FALL_EVENT_NEW_HS();



            fallEventNewHSModel.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            fallEventNewHSModel.PAT_OUT_CODE = ajaxGet.GetTextValue("PatOutCode");
            fallEventNewHSModel.PAT_SEX = ajaxGet.GetTextValue("patSex");
            fallEventNewHSModel.PAT_AGE = ajaxGet.GetTextValue("patAge");
            fallEventNewHSModel.PAT_NAME = ajaxGet.GetTextValue("patName");
            fallEventNewHSModel.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            fallEventNewHSModel.BED_CODE = ajaxGet.GetTextValue("BedCode");                                
            fallEventNewHSModel.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");
            // A blank or missing ReportDate gives null. Any other text is parsed with
            // Convert.ToDateTime under the current culture, and text it cannot parse throws
            // FormatException out of the builder.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))                  //日期格式转换
            {
                fallEventNewHSModel.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                fallEventNewHSModel.REPORT_DATE = null;
            }

            fallEventNewHSModel.FALL_TIMES = ajaxGet.GetTextValue("FallTimes");
            fallEventNewHSModel.FALL_TIMES_OTHER = ajaxGet.GetTextValue("fallTimesOther");
            fallEventNewHSModel.FALL_DANGER_CROWD = ajaxGet.GetTextValue("FallDangerCrowd");
            fallEventNewHSModel.FALL_DANGER_OTHER = ajaxGet.GetTextValue("fallDangerOther");              
            fallEventNewHSModel.DEPEND_ACTIVE_ABILITY = ajaxGet.GetTextValue("DependActiveAbility");
            fallEventNewHSModel.DEPEND_ACTIVE_OTHER = ajaxGet.GetTextValue("dependActiveOther"); 
            fallEventNewHSModel.DAILIY_COMPANY_CROWD = ajaxGet.GetTextValue("DailiyCompanyCrowd");
            fallEventNewHSModel.HAPPEN_EVENT_COMPANY = ajaxGet.GetTextValue("HappenEventCompany");
            fallEventNewHSModel.INCIDENT_POSSIBLE_CAUSE = ajaxGet.GetTextValue("IncidentPossibleCause");
            fallEventNewHSModel.HAVE_COMPANY = ajaxGet.GetTextValue("HaveCompany");
            fallEventNewHSModel.HAVE_COMPANY_ILLUSTRATE = ajaxGet.GetTextValue("HaveCompanyIllustrate");
            fallEventNewHSModel.USEOF_DAILY_TOOLS = ajaxGet.GetTextValue("UseOfDailyTools");
            fallEventNewHSModel.HAVE_DAILY_TOOLS = ajaxGet.GetTextValue("HaveDailyTools");
            fallEventNewHSModel.HAVE_DAILY_OTHER = ajaxGet.GetTextValue("haveDailyOther");
            fallEventNewHSModel.HAVE_DAILY_TOOLS_ILLUSTRATE = ajaxGet.GetTextValue("HaveDailyToolsIllustrate");

            fallEventNewHSModel.HAPPEN_ACIVITY_PROCESS = ajaxGet.GetTextValue("HappenAcivityProcess");
            fallEventNewHSModel.HAPPEN_ACIVITY_PROCESS_OTHER = ajaxGet.GetTextValue("HappenAcivityProcessOther");
            fallEventNewHSModel.FALL_PLACE = ajaxGet.GetTextValue("FallPlace");
            fallEventNewHSModel.PATIENT_AWARENESS = ajaxGet.GetTextValue("patientAwareness");
            fallEventNewHSModel.HOSPITAL_STANDARD_PREVENT = ajaxGet.GetTextValue("HospitalStandardPrevent");   
            fallEventNewHSModel.HAVE_STANDARD_PREVENTION = ajaxGet.GetTextValue("HaveStandardPrevention");
            fallEventNewHSModel.OTHER_HAVE_STANDARD_PREVENTION = ajaxGet.GetTextValue("OtherHaveStandardPrevention");
            fallEventNewHSModel.OTHER_STATE_DESIGN = ajaxGet.GetTextValue("OtherStateDesign");   //台阶止滑垫：
            fallEventNewHSModel.PENDANT_T = ajaxGet.GetTextValue("pendantT");//体温

            fallEventNewHSModel.PENDANT_P = ajaxGet.GetTextValue("pendantP");
            fallEventNewHSModel.PENDANT_R = ajaxGet.GetTextValue("pendantR");
            fallEventNewHSModel.PENDANT_BR = ajaxGet.GetTextValue("pendantBR");
                        
            fallEventNewHSModel.OTHER_FACILITY_FACTOR = ajaxGet.GetTextValue("OtherFacilityFactor");

            fallEventNewHSModel.OTHER_DRUG_USE = ajaxGet.GetTextValue("OtherDrugUse");

            fallEventNewHSModel.SCRATCH_SPOT = ajaxGet.GetTextValue("scratchSpot");
            fallEventNewHSModel.SCRATCH_AREA = ajaxGet.GetTextValue("scratchArea");
            fallEventNewHSModel.BLEEDING_SITE = ajaxGet.GetTextValue("bleedingSite");
                        
            fallEventNewHSModel.FOUL_AREA = ajaxGet.GetTextValue("foulArea");
            fallEventNewHSModel.TORN_AREA = ajaxGet.GetTextValue("tornArea");
            fallEventNewHSModel.TEAR_AREA = ajaxGet.GetTextValue("tearArea");
            fallEventNewHSModel.FRACTURE_AREA = ajaxGet.GetTextValue("fractureArea");
            fallEventNewHSModel.HEAD_INJURY = ajaxGet.GetTextValue("headInjury");
            fallEventNewHSModel.DEATH_NOTE = ajaxGet.GetTextValue("deathNote"); 

            fallEventNewHSModel.FALLING_BED = ajaxGet.GetTextValue("fallingBed");
            fallEventNewHSModel.FALLING_BED_OTHER = ajaxGet.GetTextValue("fallingBedOther");
            fallEventNewHSModel.OTHER_DEAL_ANALYSIS = ajaxGet.GetTextValue("OtherDealAnalysis");
            fallEventNewHSModel.PAST_HSTORY_OTHER = ajaxGet.GetTextValue("pastHstoryOther");

            return fallEventNewHSModel;
        }

        /// <summary>
        /// 护士坠床 表格添加数据操作
        /// </summary>
        public void AddData()
        {
            // Inserts a main-form record with the same Transfer flow as AddDataBLYQ. The model
            // comes from GetFallEventNewHSModel, and the BLL call is AddDataParentAndChild. The
            // reply is "ok,<CARD_NO>" after a successful ExecuteAll, otherwise "notok" after a
            // rollback.
            string result = string.Empty;

            Transfer transfer = new Transfer();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            FallEventNewHSBLL fallEventNewHSBLL = new FallEventNewHSBLL(transfer, hisDataObj);
        
            //普通跌倒坠床实体
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = this.GetFallEventNewHSModel(ajaxGet);


            try
            {
                bool flag = fallEventNewHSBLL.AddDataParentAndChild(fallEventNewHSModel);
                if (flag)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + fallEventNewHSModel.CARD_NO;
                    }
                    else
                    {
                        result = "notok";

                        // Caught just below, so the rollback runs and "notok" is sent.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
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
            ajaxSend.Send(this.response);
        }
             

        /// <summary>
        /// 病区跌倒坠床  搜索表单操作
        /// </summary>
        public void SearchData()
        {
            // Builds the filter for the search grid from an optional date range, the login user's
            // permission and department, and the cancel flags. It then sends the rows as JSON and
            // keeps them for Excel export.
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            FallEventNewHSBLL fallEventNewHSBLL = new FallEventNewHSBLL(hisDataObj);

            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string hidPermissionId=LoginPermissionId;    //登录用户权限ID
            string hidDeptCode = hisDataObj.DeptId;    //登录人科室Id

            //SQL语句拼接
            if (text_begin_date != "" && text_begin_date != null)
            {
                // The begin value is expected as yyyy-mm-dd and gets " 00:00:00" appended, so the
                // search starts at the first second of that day.
                strWhere.Append(" AND B.REPORT_DATE>=to_date('" + EscapeSqlText(text_begin_date) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                // The end value gets " 23:59:59" appended, so reports from any time on the end day
                // are still included.
                strWhere.Append(" AND B.REPORT_DATE<=to_date('" + EscapeSqlText(text_end_date) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Permission IDs "9", "10", "2" and "11" see every department: " AND 1=1 " adds no
            // restriction. Every other ID is limited to reports whose REPORT_DEPT_ID equals the
            // login department from hisDataObj.
            if (hidPermissionId == "9" || hidPermissionId == "10" || hidPermissionId == "2" || hidPermissionId == "11")
            {
                strWhere.Append(" AND 1=1 ");
            }
            else 
            {
                strWhere.Append(" AND  B.REPORT_DEPT_ID='" + EscapeSqlText(hidDeptCode) + "'");
            }

            // Rows are returned only when both the A and B aliases have CANCEL_DATA=0, so records
            // marked by CancelData are no longer listed.
            strWhere.Append("  AND B.CANCEL_DATA=0 AND A.CANCEL_DATA=0  ORDER BY A.AUTO_ID DESC");
         
            //DataSet 接收GetList(strWhere)方法返回值
            DataSet dataSet = fallEventNewHSBLL.GetList(strWhere.ToString());
            //Excel用得
            AbstractSubPage.ExcelDataTable = dataSet.Tables[0];
            // With the line above, this stores the result table and the requested column list in
            // static members of AbstractSubPage. They are shared across requests, and the most
            // recent search replaces them.
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            //JSon数据转换 DataSet dataSet.Tables[0]
            string outStr = JsonTools.CCSSearch.GetJsonByDataTable(dataSet == null ? null : dataSet.Tables[0]); 
            // Unlike the card lookups, the search sends its rows as one JSON string under "list"
            // rather than through AddCollectParam.
            ajaxSend.AddTextParam("list", outStr);                                                                     
            ajaxSend.Send(this.response);
        }    

        /// <summary>
        /// 按照CardNo找到的护士坠床住院数据
        /// </summary>
        public void GetDataByCardNo()
        {
            // Works like GetBlyqByCardNo but calls GetList, the same query SearchData uses. It
            // filters only on A.CANCEL_DATA and the optional card. An empty cardNo therefore
            // returns all non-cancelled rows.
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            FallEventNewHSBLL fallEventNewHSBLL = new FallEventNewHSBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");


            if (cardNo != "" && cardNo != null)
            {
                strWhere.Append(" AND A.CARD_NO='" + EscapeSqlText(cardNo) + "'");
            }
            strWhere.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC"); 
            DataSet dataSet = fallEventNewHSBLL.GetList(strWhere.ToString());

            if (dataSet == null || dataSet.Tables[0] == null || dataSet.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", dataSet.Tables[0]);
            }
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 按照CardNo更新护士坠床数据
        /// </summary>
        public void UpdateData()
        {
            // Updates a main-form record. The BLL is built without a Transfer, and the result is
            // "ok" only when UpdateDataParentAndChild returns true. A false return or an exception
            // inside the try gives "notok".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            //普通跌倒坠床实体
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = this.GetFallEventNewHSModel(ajaxGet);

            // As in UpdateBlyqData, the record key comes only from "cardNo", because
            // GetFallEventNewHSModel does not set it.
            fallEventNewHSModel.CARD_NO = ajaxGet.GetTextValue("cardNo");

            string result = "notok";
            try
            {
                FallEventNewHSBLL fallBLL = new FallEventNewHSBLL(hisDataObj);
                if (fallBLL.UpdateDataParentAndChild(fallEventNewHSModel))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {

            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }


        #region ajaxGet
        /// <summary>
        /// 获取坠床调查及追踪记录Model类集合
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            // Builds one track record per index from 0 up to "tableObjectlength". A count of 2
            // reads TrackRecordDateTime0/1, TrackRecordTextarea0/1 and TrackRecordName0/1. Because
            // the count is a decimal, 1.5 also yields two records (i=0 and i=1). A null count
            // converts to 0 and gives an empty list, while an empty string throws.
            IList<NURSE_TRACK_REMARK> nurseTrackRemarkModelList = new List<NURSE_TRACK_REMARK>();
            decimal objectlength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));

            for (int i = 0; i < objectlength; i++)
            {
                Model.NURSE_TRACK_REMARK nurseTrackRemarkModel = new Model.NURSE_TRACK_REMARK();

                // A blank or missing date gives a null REMARK_DATE. Other text goes through
                // Convert.ToDateTime and throws if it cannot be parsed.
                if ((ajaxGet.GetTextValue("TrackRecordDateTime" + i)) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    nurseTrackRemarkModel.REMARK_DATE = null;
                }
                else
                {
                    nurseTrackRemarkModel.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }

                nurseTrackRemarkModel.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                nurseTrackRemarkModel.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // REMARKER_SYS_ID is always set to an empty string. Only the display name from
                // TrackRecordName is taken from the form.
                nurseTrackRemarkModel.REMARKER_SYS_ID = ""; 

                nurseTrackRemarkModelList.Add(nurseTrackRemarkModel);
            }

            return nurseTrackRemarkModelList;
        }
        
        /// <summary>
        /// 填报是否有按床护栏获取可以填报的实体
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.FALL_EVENT_NEW_HS GetFallEventNewHSModel(ZYXmlAjaxGet ajaxGet)
        {
            // Maps the main form onto a new model for AddData and UpdateData. Five optional dates
            // (HAPPEN_TIME, REPORT_DATE, INFORM_DATE, LOOK_DATE, SIGN_DATE) each become null when
            // blank, and any unparsable text throws. CARD_NO is left unset for the caller.
            Model.FALL_EVENT_NEW_HS fallEventNewHSModel = new Model.FALL_EVENT_NEW_HS();

            fallEventNewHSModel.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            fallEventNewHSModel.PAT_OUT_CODE = ajaxGet.GetTextValue("PatOutCode");
            fallEventNewHSModel.PAT_SEX = ajaxGet.GetTextValue("patSex");
            fallEventNewHSModel.PAT_AGE = ajaxGet.GetTextValue("patAge");
            fallEventNewHSModel.PAT_NAME = ajaxGet.GetTextValue("patName");
            fallEventNewHSModel.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            fallEventNewHSModel.BED_CODE = ajaxGet.GetTextValue("BedCode");   
            fallEventNewHSModel.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("HappenTime")))
            {
                fallEventNewHSModel.HAPPEN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HappenTime"));
            }
            else
            {
                fallEventNewHSModel.HAPPEN_TIME = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                fallEventNewHSModel.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                fallEventNewHSModel.REPORT_DATE = null;
            }
            fallEventNewHSModel.FALL_TIMES = ajaxGet.GetTextValue("FallTimes");
            fallEventNewHSModel.FALL_DANGER_CROWD = ajaxGet.GetTextValue("FallDangerCrowd");        
            fallEventNewHSModel.DEPEND_ACTIVE_ABILITY = ajaxGet.GetTextValue("DependActiveAbility");
            fallEventNewHSModel.DAILIY_COMPANY_CROWD = ajaxGet.GetTextValue("DailiyCompanyCrowd");
            fallEventNewHSModel.HAPPEN_EVENT_COMPANY = ajaxGet.GetTextValue("HappenEventCompany");
            fallEventNewHSModel.HAVE_COMPANY = ajaxGet.GetTextValue("HaveCompany");
            fallEventNewHSModel.HAVE_COMPANY_ILLUSTRATE = ajaxGet.GetTextValue("HaveCompanyIllustrate");
            fallEventNewHSModel.USEOF_DAILY_TOOLS = ajaxGet.GetTextValue("UseOfDailyTools");
            fallEventNewHSModel.HAVE_DAILY_TOOLS = ajaxGet.GetTextValue("HaveDailyTools");
            fallEventNewHSModel.HAVE_DAILY_TOOLS_ILLUSTRATE = ajaxGet.GetTextValue("HaveDailyToolsIllustrate");

            fallEventNewHSModel.USEOF_FALL_TOOLS = ajaxGet.GetTextValue("UseOfFallTools");
            fallEventNewHSModel.HAVE_FALL_TOOLS = ajaxGet.GetTextValue("HaveFallTools");
            fallEventNewHSModel.USEOF_FALL_TOOLS_ILLUSTRATE = ajaxGet.GetTextValue("UseOfFallToolsIllustrate");
            fallEventNewHSModel.USEOF_BED_BEFORE_INCIDENT = ajaxGet.GetTextValue("UseOfBedBeforeIncident");

            fallEventNewHSModel.HAPPEN_ACIVITY_PROCESS = ajaxGet.GetTextValue("HappenAcivityProcess");
            fallEventNewHSModel.HAPPEN_ACIVITY_PROCESS_OTHER = ajaxGet.GetTextValue("HappenAcivityProcessOther");
            fallEventNewHSModel.FALL_PLACE = ajaxGet.GetTextValue("FallPlace");
            fallEventNewHSModel.PATIENT_AWARENESS = ajaxGet.GetTextValue("patientAwareness");
            fallEventNewHSModel.HOSPITAL_STANDARD_PREVENT = ajaxGet.GetTextValue("HospitalStandardPrevent");
            fallEventNewHSModel.HAVE_STANDARD_PREVENTION = ajaxGet.GetTextValue("HaveStandardPrevention");
            fallEventNewHSModel.OTHER_HAVE_STANDARD_PREVENTION = ajaxGet.GetTextValue("OtherHaveStandardPrevention");
            fallEventNewHSModel.INCIDENT_POSSIBLE_CAUSE = ajaxGet.GetTextValue("IncidentPossibleCause");
            fallEventNewHSModel.OTHER_INCIDENT_POSSIBLE_CAUSE = ajaxGet.GetTextValue("OtherIncidentPossibleCause");
            fallEventNewHSModel.OTHER_STATE_DESIGN = ajaxGet.GetTextValue("OtherStateDesign");   //台阶止滑垫：

            fallEventNewHSModel.OTHER_FACILITY_FACTOR = ajaxGet.GetTextValue("OtherFacilityFactor");

            fallEventNewHSModel.OTHER_ENVIRONMENT_FACTOR = ajaxGet.GetTextValue("OtherEnvironmentFactor");
            fallEventNewHSModel.OTHER_DRUG_USE = ajaxGet.GetTextValue("OtherDrugUse");
            fallEventNewHSModel.EVENT_POSSIBLE_REASON = ajaxGet.GetTextValue("EventPossibleReason");

            fallEventNewHSModel.IMPACT_DEGREE = ajaxGet.GetTextValue("ImpactDegree");
            fallEventNewHSModel.HAVE_INGURE_IMPACT = ajaxGet.GetTextValue("HaveInjureImpact");
            fallEventNewHSModel.OTHER_HAVE_INGURE_IMPACT = ajaxGet.GetTextValue("OtherHaveInjureImpact");

            fallEventNewHSModel.ADVERSE_HAPPEN_CROWD = ajaxGet.GetTextValue("AdverseHappenCrowd");
            fallEventNewHSModel.OTHER_ADVERSE_HAPPEN_CROWD = ajaxGet.GetTextValue("OtherAdverseHappenCrowd");

            fallEventNewHSModel.INSTANT_DEAL_INCIDENT = ajaxGet.GetTextValue("InstantDealIncident");
            fallEventNewHSModel.OTHER_INSTANT_DEAL_INCIDENT = ajaxGet.GetTextValue("OtherInstantDealIncident");

            // INFORM_DATE and LOOK_DATE follow the same rule: a blank value gives null, other text
            // goes through Convert.ToDateTime.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("InformDate")))
            {
                fallEventNewHSModel.INFORM_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("InformDate"));
            }
            else
            {
                fallEventNewHSModel.INFORM_DATE = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("LookDate")))
            {
                fallEventNewHSModel.LOOK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("LookDate"));
            }
            else
            {
                fallEventNewHSModel.LOOK_DATE = null;
            }

            fallEventNewHSModel.OTHER_DEAL_SITUATION = ajaxGet.GetTextValue("OtherDealSituation");
            fallEventNewHSModel.OTHER_IMPORT_ILLUSTRATE = ajaxGet.GetTextValue("OtherImportIllustrate");

            fallEventNewHSModel.OTHER_DEAL_ANALYSIS = ajaxGet.GetTextValue("OtherDealAnalysis");
            fallEventNewHSModel.CONSTANT_IMPROVE_MEASURE = ajaxGet.GetTextValue("ConstantImproveMeasure");

            fallEventNewHSModel.ADVERSE_EVENT_ACCESS = ajaxGet.GetTextValue("AdverseEventAccess");

            fallEventNewHSModel.NURSE_DEPARTMENT_SIGN = ajaxGet.GetTextValue("NurseDepartmentSign");

            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("SignDate")))
            {
                fallEventNewHSModel.SIGN_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("SignDate"));
            }
            else
            {
                fallEventNewHSModel.SIGN_DATE = null;
            }
            // The report department and reporting user are taken from form values, not from
            // hisDataObj. SearchData's department filter, by contrast, compares REPORT_DEPT_ID
            // with the login department.
            fallEventNewHSModel.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            fallEventNewHSModel.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            fallEventNewHSModel.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");

            fallEventNewHSModel.FALL_SCORE = ajaxGet.GetTextValue("FallScore");
            fallEventNewHSModel.INJURY_DEGREE = ajaxGet.GetTextValue("InjuryDegree");
            fallEventNewHSModel.OTHER_FACTORS_HS = ajaxGet.GetTextValue("otherFactorsHS");

            return fallEventNewHSModel;
        }
        #endregion

        #region 作废操作
        /// <summary>
        /// 做废操作
        /// </summary>
        public void CancelData()
        {
            // Passes the "cardNo" text as received to the BLL's CancelData and replies "ok" only
            // when it returns true. The query handlers here list only rows whose CANCEL_DATA is 0.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string CardNo = ajaxGet.GetTextValue("cardNo");

            string result = "notok";
            try
            {
                FallEventNewHSBLL fallBLL = new FallEventNewHSBLL(hisDataObj);
                if (fallBLL.CancelData(CardNo))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            {

            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }
        #endregion
    }

}
