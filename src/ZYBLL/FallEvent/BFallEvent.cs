/*
 * Serves the asynchronous requests of the fall-event and VTE-event pages. The constructor reads
 * the request parameter "para" and runs the one matching handler. Each handler reads fields
 * through ZYXmlAjaxGet, calls FallEventBLL with the inherited hisDataObj, and writes its reply
 * through ZYXmlAjaxSend. Add and update handlers first build a FALL_EVENT or VTE_EVENT model from
 * form fields, run the BLL call on a new Transfer, and then either call ExecuteAll or
 * RollbackTran, replying "ok" or "notok". Search handlers build SQL condition text from dates and
 * the user's permission and pass it to the BLL as a string. Any exception that escapes a handler
 * is caught and logged in the constructor, and no reply is written in that case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using TelbeTo;
using System.Data;
using System.Data.SqlClient;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using ZYModel;
using ZYModel.ZYAERS;
using Model;
using ZYDAL;
using Newtonsoft.Json;
using ZYHISDAL;
using System.Collections;


namespace ZYBLL.FallEvent
{
    /// <summary>
    /// 不良事件业务层
    /// </summary>
    public class BFallEvent : AbstractBound
    {
        /// <summary>
        /// The constructor captures these from the page before dispatching, and every handler reads
        /// its input from request and writes its reply to response.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;

        /// <summary>
        ///构造函数 
        /// </summary>
        public BFallEvent(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            // The selected handler runs inside this one try, so a failed date conversion or BLL
            // call in any handler ends in the catch below. It is logged under the current type
            // name, and nothing is sent to the client.
            try
            {
                // A missing or unrecognised para value falls through to the default branch, so no
                // handler runs and no reply is written.
                switch (page.Request.Params["para"])
                {
                    case "AddFallEventData":
                        this.AddFallEventData();
                        break;
                    case "GetFallEventDataByCardNo":
                        this.GetFallEventDataByCardNo();
                        break;
                    case "SearchEventData":
                        this.SearchEventData();
                        break;
                    case "UpdateFallEventData":
                        this.UpdateFallEventData();
                        break;

                    case "CancelEventData":
                        this.CancelEventData();
                        break;
                    case "AddVteEventData":
                        this.AddVteEventData();
                        break;
                    case "SearchVteEventData":
                        this.SearchVteEventData();
                        break;
                    case "GetVteDataByCardNo":
                        this.GetVteDataByCardNo();
                        break;
                    case "UpdateVteEventDataCardNo":
                        this.UpdateVteEventDataCardNo();
                        break;
                    case "CancelVteEventData":
                        this.CancelVteEventData();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("7", ex,this.GetType().Name );
            }
        }

        /// <summary>
        /// 取消VTC数据
        /// </summary>
        public void CancelVteEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // Unlike the add and update handlers, cancellation uses a FallEventBLL built without a
            // Transfer, and its boolean result maps straight to "ok" or "notok".
            FallEventBLL bll = new FallEventBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool result = bll.CancelVteEventData(cardNo);
            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 修改VTE
        /// </summary>
        public void UpdateVteEventDataCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built from the same form fields as in AddVteEventData, including
            // CANCLE_DATA set to "0". GetVteEventDataModel leaves the card number unset, so it is
            // taken from the CARD_NO field here.
            VTE_EVENT model = GetVteEventDataModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            FallEventBLL bll = new FallEventBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                // The BLL is given this Transfer. ExecuteAll is called only after the BLL call
                // returns true, and RollbackTran is called when it returns false or anything
                // throws.
                if (bll.UpdateVteEventDataCardNo(model))
                {
                    // When ExecuteAll returns false, the exception thrown below is caught by this
                    // method's own catch, which rolls back and keeps "notok". The exception
                    // message is never sent.
                    if (transfer.ExecuteAll())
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
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                // Any exception from the BLL call, ExecuteAll or the throw above ends here, so
                // this try block only ever yields "ok" or "notok".
                transfer.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Sends the VTE rows for one card number: the first table of the BLL's DataSet goes out as
        /// the collection parameter "list", whereas SearchVteEventData sends its table as JSON
        /// text.
        /// </summary>
        public void GetVteDataByCardNo()
        {
            StringBuilder sbWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FallEventBLL bll = new FallEventBLL(hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL NurseTrackRemarkBLL = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = bll.GetVteDataByCardNo(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);


            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void SearchVteEventData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FallEventBLL bll = new FallEventBLL(hisDataObj);

            string BeginDate = ajaxGet.GetTextValue("text_begin_date");
            string EndDate = ajaxGet.GetTextValue("text_end_date");
            string user_code = ajaxGet.GetTextValue("hidLoginUserCode").Trim();
            string ReportName = ajaxGet.GetTextValue("ReportDeptName");//报告人科室
            // Each date bound is added only when its field is not empty, so an empty field leaves
            // that side open. The end date is moved forward one day and compared with a strict
            // less-than, so reports anywhere on the chosen end day are kept: an end day D gives
            // the bound midnight at the start of D+1.
            if (!string.IsNullOrEmpty(BeginDate))
            {
                sb.Append(" AND REPORT_TMIE>=to_date('" + Convert.ToDateTime(BeginDate) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                sb.Append(" AND REPORT_TMIE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The reporting-department filter is an exact match. EscapeSqlValue doubles any single
            // quote so the value stays inside the quoted literal.
            if (!string.IsNullOrEmpty(ReportName))
            {
                sb.Append(" AND REPORT_NAME='" + EscapeSqlValue(ReportName) + "'");
            }
            // When none of the three fields is filled, the condition text is empty and adds
            // nothing to the BLL's query.
            DataSet ds = bll.SearchVteEventData(sb.ToString());

            // The first table is turned into JSON text by JsonTools.CCSSearch and sent under
            // "list".
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 添加VTE事件数据
        /// </summary>
        public void AddVteEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The model is built before the try block. A date field that Convert.ToDateTime cannot
            // parse therefore throws out of this method to the constructor's catch, and no reply
            // is sent.
            VTE_EVENT model = GetVteEventDataModel(ajaxGet);

            Transfer transfer = new Transfer();
            FallEventBLL bll = new FallEventBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                if (bll.AddVteEventDate(model))
                {
                    if (transfer.ExecuteAll())
                    {
                        // On success the reply is "ok," followed by CARD_NO. GetVteEventDataModel
                        // never sets that field, so the reply carries whatever value the model
                        // holds after AddVteEventDate returns.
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
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Maps the VTE form fields onto a new VTE_EVENT by fixed key names. Text fields are copied
        /// as GetTextValue returns them. The two date fields are parsed only when non-empty and set
        /// to null otherwise. CARD_NO is not set here, so an update caller has to assign it
        /// afterwards.
        /// </summary>
        public VTE_EVENT GetVteEventDataModel(ZYXmlAjaxGet ajaxGet)
        {
            //创建model
            VTE_EVENT model = new VTE_EVENT();

            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_SEX = ajaxGet.GetTextValue("patSex");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");
            model.BED_CODE = ajaxGet.GetTextValue("BedCode");
            string AdmissionDate = ajaxGet.GetTextValue("AdmissionDate");
            // A null or empty date string stores null without calling Convert.ToDateTime. A
            // non-empty string that is not a valid date throws FormatException to the caller.
            if (!string.IsNullOrEmpty(AdmissionDate))
            {
                model.ADMISSION_DATE = Convert.ToDateTime(AdmissionDate);
            }
            else
            {
                model.ADMISSION_DATE = null;
            }
            string vteDate = ajaxGet.GetTextValue("vteDate");
            // vteDate follows the same empty-to-null rule as AdmissionDate.
            if (!string.IsNullOrEmpty(vteDate))
            {
                model.VTE_DATE = Convert.ToDateTime(vteDate);
            }
            else
            {
                model.VTE_DATE = null;
            }
            model.CARE_LEVEL = ajaxGet.GetTextValue("careLevel");
            model.PATIENT_TELEPHONE = ajaxGet.GetTextValue("patientTelephone");
            model.CULTURAL_DEGREE = ajaxGet.GetTextValue("culturalDegree");
            model.ADMISSION_VTE = ajaxGet.GetTextValue("admissionVte");
            model.LAST_VTE = ajaxGet.GetTextValue("lastVte");
            model.CONSULTATION = ajaxGet.GetTextValue("consultation");
            model.VTE_DEPTNAME = ajaxGet.GetTextValue("vteDeptName");
            model.VTEDEPTNAME_OTHER = ajaxGet.GetTextValue("vteDeptNameOther");
            model.PE_DEATH = ajaxGet.GetTextValue("peDeath");
            model.THROMBOSIS = ajaxGet.GetTextValue("thrombosis");
            model.THROMBOSIS_OTHER = ajaxGet.GetTextValue("thrombosisOther");
            model.CAUSE_OF_THROMBOSIS = ajaxGet.GetTextValue("causeOfThrombosis");
            model.CAUSEOFTHROMBOSIS_A = ajaxGet.GetTextValue("causeOfThrombosisA");
            model.CAUSEOFTHROMBOSIS_B = ajaxGet.GetTextValue("causeOfThrombosisB");
            model.CAUSEOFTHROMBOSIS_C = ajaxGet.GetTextValue("causeOfThrombosisC");
            model.CAUSEOFTHROMBOSIS_D = ajaxGet.GetTextValue("causeOfThrombosisD");
            model.CAUSEOFTHROMBOSIS_E = ajaxGet.GetTextValue("causeOfThrombosisE");
            model.PASS_THROUGH = ajaxGet.GetTextValue("passThrough");

            model.REPORT = ajaxGet.GetTextValue("report");
            model.REPORT_NAME = ajaxGet.GetTextValue("reportName");
            model.PASS_THROUGH = ajaxGet.GetTextValue("passThrough");
            // CANCLE_DATA is fixed at "0" for every model built here, for adds and updates alike.
            model.CANCLE_DATA = "0";
            return model;
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        public void AddFallEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // GetHighRiskPressureUlcersModel copies every field as text without parsing, so
            // building the model here cannot fail on a bad date the way the VTE builder can.
            FALL_EVENT model = GetHighRiskPressureUlcersModel(ajaxGet);

            Transfer transfer = new Transfer();
            FallEventBLL bll = new FallEventBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                // Same commit pattern as AddVteEventData: ExecuteAll runs only after
                // AddFallEventDate returns true, RollbackTran runs on false or on any exception,
                // and success replies "ok," plus the model's CARD_NO.
                if (bll.AddFallEventDate(model))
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
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void UpdateFallEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FALL_EVENT model = GetHighRiskPressureUlcersModel(ajaxGet);
            // The builder leaves CARD_NO unset, so the card number from the CARD_NO field is
            // assigned here before the model goes to UpdateFallEventData.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            FallEventBLL bll = new FallEventBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                if (bll.UpdateFallEventData(model))
                {
                    if (transfer.ExecuteAll())
                    {
                        // Unlike the add handlers, a successful update replies with plain "ok" and
                        // no card number appended.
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
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 取数据
        /// </summary>
        public void GetFallEventDataByCardNo()
        {
            StringBuilder sbWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FallEventBLL bll = new FallEventBLL(hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL NurseTrackRemarkBLL = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // Looks up the fall data for one card number and sends the first table as the
            // collection parameter "list", the same way as GetVteDataByCardNo.
            DataSet ds = bll.GetFallEventDataByCardNo(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);


            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询单据
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            FallEventBLL bll = new FallEventBLL(hisDataObj);

            // select_zyks and eventType come from the form, while the permission id, system id,
            // user code and department id come from the logged-in session objects. The system id
            // and department id are escaped because they are placed inside quoted literals below.
            String deptCode = ajaxGet.GetTextValue("select_zyks");//当前登录科室
            string eventType = ajaxGet.GetTextValue("eventType");//事件类型
            string BeginDate = ajaxGet.GetTextValue("text_begin_date");
            string EndDate = ajaxGet.GetTextValue("text_end_date");
            string hidPermissionId = LoginPermissionId;
            string hidLoginUserSysId = EscapeSqlValue(hisDataObj.UserSysId);
            string user_code = LoginUser.UserCode;
            string hidDeptCode = EscapeSqlValue(hisDataObj.DeptId);

            DataSet listDs = new DataSet();
           
            // Each date is formatted as yyyy-MM-dd HH:mm:ss to match the to_date pattern. The end
            // bound is one day after the chosen end date and uses a strict less-than, so the whole
            // end day is included.
            if (!string.IsNullOrEmpty(BeginDate))
            {
                sb.Append(" AND b.creat_date>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                sb.Append(" AND b.creat_date<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The permission id decides which rows the user may see by appending one more
            // condition after the date filters.
            switch (hidPermissionId)
            {
                case "0"://护士
                case "1"://护士长
                    ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // When GetAllUserSysId returns a non-empty value, it replaces the user's own
                    // system id and is placed as-is between the quotes of IN ('...'). Otherwise
                    // the single escaped own id is used, giving IN ('id').
                    string allUserSysId = processPageBLL.GetAllUserSysId(hidLoginUserSysId);
                    if (!string.IsNullOrEmpty(allUserSysId))
                    {
                        hidLoginUserSysId = allUserSysId;
                    }
                    sb.Append(" AND B.REPORT_USER_SYS_ID  IN ('" + hidLoginUserSysId + "')");
                    break;
                case "2"://科主任
                case "11"://副院长
                    // For permissions 2 and 11, a restriction is added only when IsDept returns
                    // false. It keeps rows reported by the user, plus rows whose card number
                    // appears in DATA_PROCESSING_LOG with CARD_TYPE at least 2 and this department
                    // as processing, head-processing or duty department. When IsDept returns true,
                    // nothing beyond the dates is added.
                    if (!IsDept(hidDeptCode))//非临床科室
                    {
                        string processCondition = " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO "
                            + " FROM DATA_PROCESSING_LOG "
                            + " WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "' OR "
                            + " HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode + "' OR "
                            + " DUTY_DEPTMENT_ID = '" + hidDeptCode + "') "
                            + " AND CARD_TYPE >= 2) ";
                        sb.Append(" AND (B.REPORT_USER_SYS_ID IN('" + hidLoginUserSysId + "')").Append(processCondition).Append(")");
                    }
                    break;
                case "9"://质管员
                case "10"://安全员
                    // Permissions 9 and 10 add an always-true condition, so only the date filters
                    // restrict the result.
                    sb.Append(" AND 1=1 ");
                    break;
                case "7":
                    ZYBLL.ProcessPage.ProcessPageBLL mappingProcessPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // For permission 7, the result of GetDeptMaoppingHarm for the user's code
                    // replaces the department code when it is non-empty. That value then fills
                    // every IN ('...') below, matched against the reporting department and the
                    // three department columns of DATA_PROCESSING_LOG.
                    string mappedDeptCode = mappingProcessPageBLL.GetDeptMaoppingHarm(user_code);
                    if (!string.IsNullOrEmpty(mappedDeptCode))
                    {
                        hidDeptCode = mappedDeptCode;
                    }
                    string mappedCondition = " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO "
                        + " FROM DATA_PROCESSING_LOG "
                        + " WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "') OR "
                        + " HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode + "') OR "
                        + " DUTY_DEPTMENT_ID IN ('" + hidDeptCode + "')) "
                        + " AND CARD_TYPE >= 2) ";
                    sb.Append(" AND (B.REPORT_DEPT_ID IN('" + hidDeptCode + "')").Append(mappedCondition).Append(")");
                    break;
                default:
                    sb.Append(" 1=5");
                    break;
            }

            // eventType is passed to the BLL separately from the condition text.
            listDs = bll.SearchFallEventData(sb.ToString(), eventType);

            ajaxSend.AddTextParam("list", listDs == null ? "" : JsonTools.CCSSearch.GetJsonByDataTable(listDs.Tables[0]));
            // The first table and the requested excelColumns are also stored in AbstractSubPage's
            // static ExcelDataTable and ExcelColumns, which are shared by all instances rather
            // than kept per request.
            AbstractSubPage.ExcelDataTable = listDs.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            
            listDs.Dispose();

            ajaxSend.Send(response);
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // Cancels by the str_cardNo field without a Transfer, and the BLL's boolean result
            // becomes "ok" or "notok".
            FallEventBLL bll = new FallEventBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool result = bll.CancelFallEventData(cardNo);
            ajaxSend.AddTextParam("result", result == true ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 判断科室是否在配置科室内
        /// </summary>
        /// <param name="hidLoginUserDeptId">科室ID</param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // Returns true only when the BasisConfig setting NeRadio is "0" and the given
            // department id appears in the comma-separated list after the first ';' of NeDeptId.
            // For example, NeDeptId "X;A,B" with department "B" gives true, while "C", or a value
            // with no ';', gives false.
            bool result = false;
            ZYBLL.ConfigPage.ConfigPageBLL ConfigPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);

            string neDeptId = "";
            // When NeRadio is anything but "0", neDeptId stays empty. Splitting it gives a single
            // element, so the method returns false at the else branch.
            if (ConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio") == "0")//临床科室可见
            {
                neDeptId = ConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            string[] Dept = neDeptId.Split(';');
            if (Dept.Length > 1)
            {
                // Only the second ';' segment is read, and any later segments are ignored. Ids are
                // compared exactly with no trimming, so "X;A, B" does not match "B" because of the
                // space after the comma.
                string[] DeptCode = Dept[1].Split(',');
                for (int i = 0; i < DeptCode.Length; i++)
                {
                    if (hidLoginUserDeptId == DeptCode[i])
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// 获取model
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public FALL_EVENT GetHighRiskPressureUlcersModel(ZYXmlAjaxGet ajaxGet)
        {
            //创建model
            FALL_EVENT model = new FALL_EVENT()
            {               
                GROUND_SITUATION = ajaxGet.GetTextValue("GroundSituation"),
                OTHER_GROUND_SITUATION = ajaxGet.GetTextValue("OtherGroundSituation"),
                LIGHT_BRIGHT_NESS = ajaxGet.GetTextValue("LightBrightness"),
                CALLING_DEVICE_POSITION = ajaxGet.GetTextValue("CallingDevicePosition"),
                CLOTHES = ajaxGet.GetTextValue("Clothes"),
                AUXILIARY_NEANS = ajaxGet.GetTextValue("AuxiliaryNeans"),
                AUXILIARY_NEANS_OBJECT = ajaxGet.GetTextValue("AuxiliaryNeansObject"),
                FALLCOST = ajaxGet.GetTextValue("FallCost"),
                FALLCOSTTOTAL = ajaxGet.GetTextValue("FallCostTotal"),
                ACCOMPANY = ajaxGet.GetTextValue("Accompany"),
                INJURYLEVEL = ajaxGet.GetTextValue("InjuryLevel"),
                FALLCOSTHAD = ajaxGet.GetTextValue("FallCostHad"),
                FALLCOSTHADTOTAL = ajaxGet.GetTextValue("FallCostHadTotal"),
                DRUG_FACTORS = ajaxGet.GetTextValue("DrugFactors"),
                OTHER_DRUG_FACTORS = ajaxGet.GetTextValue("OtherDrugFactors"),
                TREATMENT = ajaxGet.GetTextValue("Treatment"),
                ANESTHETIC_REACTION = ajaxGet.GetTextValue("AnestheticReaction"),
                PASTHISTORY = ajaxGet.GetTextValue("PastHistory"),
                CONSCIOUSNESS_STATE = ajaxGet.GetTextValue("ConsciousnessState"),
                SENSORY_ORGANS = ajaxGet.GetTextValue("SensoryOrgans"),
                PHYSICAL_CONDITION = ajaxGet.GetTextValue("PhysicalCondition"),
                OTHER = ajaxGet.GetTextValue("Other")
            };
            // Every fall-event field is copied as text exactly as GetTextValue returns it, and
            // CARD_NO is left unset for the caller to fill.
            return model;
        }


        /// <summary>
        /// 获取护理追踪过程记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            // Reads tableObjectlength as a decimal count n and builds one NURSE_TRACK_REMARK for
            // each index from 0 to n-1, using fields suffixed with that index. A count of "2"
            // reads TrackRecordDateTime0 and TrackRecordDateTime1. A null count converts to 0 and
            // gives an empty list, an empty string makes Convert.ToDecimal throw, and "1.5" still
            // runs for indexes 0 and 1.
            IList<NURSE_TRACK_REMARK> NURSE_TRACK_REMARK_LIST = new List<NURSE_TRACK_REMARK>();
            //将追踪记录的个数赋值到tableObjectlength
            decimal tableObjectlengthNumber = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            //循环追踪记录的个数,
            for (int i = 0; i < tableObjectlengthNumber; i++)
            {
                //创建实例
                NURSE_TRACK_REMARK NURSE_TRACK_REMARK = new NURSE_TRACK_REMARK();

                //时间
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    // A null or empty date field stores a null REMARK_DATE instead of being
                    // parsed. A non-empty invalid date makes Convert.ToDateTime throw.
                    NURSE_TRACK_REMARK.REMARK_DATE = null;
                }
                else
                {
                    NURSE_TRACK_REMARK.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                //内容
                NURSE_TRACK_REMARK.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                //记录人
                NURSE_TRACK_REMARK.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                //记录人系统编码
                NURSE_TRACK_REMARK.REMARKER_SYS_ID = "";
                // REMARKER_SYS_ID is always empty here; only the date, content and recorder name
                // come from the request.
                NURSE_TRACK_REMARK_LIST.Add(NURSE_TRACK_REMARK);
            }


            return NURSE_TRACK_REMARK_LIST;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles every single quote so the value stays inside a quoted SQL literal: a'b
            // becomes a''b. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
