/*
 * Serves the browser's AJAX calls for catheter slippage and dislodgement report cards. The
 * constructor reads the "para" request value and runs one action: add, search, masked search,
 * fetch by card number, update or cancel. Each action reads form values through ZYXmlAjaxGet,
 * calls CatheterSlippageBLL, and writes its reply to the captured response through ZYXmlAjaxSend.
 * The search actions build a SQL condition fragment from a date range and the login permission id.
 * They also leave the result table and the requested column list in static AbstractSubPage fields.
 * Add and update both build their record through GetCatheterSlippageModel, which sets the card's
 * starting state from configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelbeTo;
using System.Web;

using Model;
using System.Data;

using ZYUtilTools;
using ZYBLL.CatheterSlippage;

namespace ZYBLL.CatheterSlippage
{
    /// <summary>
    /// Members used here but not declared in this class (hisDataObj, LoginUser, LoginPermissionId)
    /// come from AbstractBound. The constructor needs the page passed to the base constructor
    /// before it dispatches.
    /// </summary>
    public class BCatheterSlippage : AbstractBound
    {
        /// <summary>
        /// Set once in the constructor before any action runs. Every action reads its form data
        /// from request and writes its reply to response.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
         
        /// <summary>
        /// The constructor does all the work of the request. When "para" is missing or matches no
        /// case, nothing runs and no reply is sent. An exception from any action is logged under
        /// category "8" with this class name, and the client gets no reply from this handler.
        /// </summary>
        public BCatheterSlippage(AbstractSubPage page) : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;

            try
            {
                switch (page.Request.Params["para"])
                {
                    case "AddData":
                        AddData();
                        break;

                    case "SearchData":
                        SearchData();
                        break;

                    case "SearchDataPy":
                        // The export cache is cleared before the masked search refills it. If
                        // SearchDataPy throws before it stores its own table, the cache holds
                        // nothing rather than the rows of an earlier search.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchDataPy();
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
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }
        #region 导管滑脱上报

        /// <summary>
        /// 录入数据, 提交数据库
        /// </summary>
        public void AddData()
        {
            string sResult = string.Empty;

            // The same Transfer is handed to the BLL and later either committed with ExecuteAll or
            // undone with RollbackTran. This way the parent and child writes of one report are
            // finished or abandoned as a unit.
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            CatheterSlippageBLL bll = new CatheterSlippageBLL(transfer, hisDataObj);

            // The model is built outside the try block. A date field that Convert.ToDateTime
            // cannot parse therefore throws out of AddData to the constructor's handler, and the
            // client receives no "result" at all.
            CATHETER_SLIPPAGE model = GetCatheterSlippageModel(ajaxGet);
            string reportType = ajaxGet.GetTextValue("reportType");

            try
            {
                // reportType chooses which child data the BLL writes. GetCatheterSlippageModel
                // reads the same value to decide whether the type "1" fields and track records are
                // filled in.
                bool result = bll.AddDataParentAndChild(model, reportType);

                if (result)
                {
                    if (transfer.ExecuteAll())
                    {
                        // GetCatheterSlippageModel never sets CARD_NO, so the number sent back
                        // here is the one AddDataParentAndChild placed on the model. The client
                        // splits the reply on the comma, for example "ok,<card number>".
                        sResult = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        sResult = "notok";
                        // This throw is caught just below, which rolls the transaction back and
                        // leaves the reply as "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false result from the BLL means nothing is committed. The pending work is
                    // rolled back so no partial report remains.
                    transfer.RollbackTran();
                    sResult = "notok";
                }               
            }
            catch (Exception)
            {
                // This catches both BLL failures and the commit failure thrown above. In every
                // failing path the client sees only "notok"; the exception details are dropped.
                transfer.RollbackTran();
                sResult = "notok";

            }

            ajaxSend.AddTextParam("result", sResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 导管滑脱\脱出显示信息查询
        /// </summary>
        public void SearchData()
        {
            // The fragment is passed whole to GetList. In this search, alias B supplies the report
            // date, reporting user and reporting department columns. Both A and B carry their own
            // CANCEL_DATA flag.
            StringBuilder sqlWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            CatheterSlippageBLL bll = new CatheterSlippageBLL(hisDataObj);
           
            // Both dates are optional. Blank or missing values add no bound, so the search covers
            // all dates.
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");           
            string sPermissionId = LoginPermissionId;
            string sUserSysId = hisDataObj.UserSysId;

            //新权限代码
            string sUserCode = LoginUser.UserCode; 
            //存储护理部科室code
            string sDeptCode = hisDataObj.DeptId;

            // The begin day is padded to 00:00:00 and the end day to 23:59:59. Given D for both,
            // the search covers the whole day D. The dates are expected in yyyy-mm-dd form to
            // match the to_date format.
            if (beginDate != "" && beginDate != null)
            {
                sqlWhere.Append(" AND B.REPORT_DATE>=to_date('" + EscapeSql(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }

            if (endDate != "" && endDate != null)
            {
                sqlWhere.Append(" AND B.REPORT_DATE<=to_date('" + EscapeSql(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }            

            // LoginPermissionId picks the row filter. Ids 9 and 10 see everything; 0 and 1 see the
            // reporting users' cards; 2 and 11 see their own plus department-processed cards; 7
            // sees mapped departments; anything else gets 1=5.
            switch (sPermissionId)
            {
                case "0":
                case "1":     //(上报人、不良事件管理小组副组长/科护士长、上报人所在的病区护士长)
                    //获取科内查询
                    ProcessPage.ProcessPageBLL processPageBll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // GetAllUserSysId widens the filter from the login user to a group of users.
                    // Its non-empty result is placed between the quotes of IN ('...') as it
                    // stands. Several ids fit only if they are joined as x','y, which gives IN
                    // ('x','y').
                    string sAllUserSysId = processPageBll.GetAllUserSysId(sUserSysId);
                    if (!string.IsNullOrEmpty(sAllUserSysId))
                    {
                        sUserSysId = sAllUserSysId;
                    }                        
                    // When no group is returned, the filter falls back to the login user's own id,
                    // with its quotes doubled by EscapeSql.
                    sUserSysId = string.IsNullOrEmpty(sAllUserSysId) ? EscapeSql(sUserSysId) : sUserSysId;
                    sqlWhere.Append(" AND B.REPORT_USER_SYS_ID  IN ('" + sUserSysId + "')");
                    break;

                // Case "2" has no body, so it shares case "11"'s code.
                case "2":    //(上报科室、终止科室、整改科室)

                case "11":   //(不良事件管理科护士长)                   
                    // If the login department is in the configured list checked by IsDept, no row
                    // restriction is added. Otherwise the user sees cards they reported plus cards
                    // whose processing log names their department with CARD_TYPE of 2 or more.
                    if (!IsDept(sDeptCode))
                    {
                        // The department can appear in the log as processing, head processing or
                        // duty department; any of the three qualifies the card.
                        string sProcessWhere = " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "' OR  DUTY_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "')  AND CARD_TYPE >= 2) ";
                        sqlWhere.Append(" AND (B.REPORT_USER_SYS_ID IN('" + EscapeSql(sUserSysId) + "')").Append(sProcessWhere).Append(")");
                    }
                    break;

                case "9":
                case "10":               
                    // Permissions 9 and 10 get the neutral 1=1, so only the date and cancellation
                    // conditions limit the rows.
                    sqlWhere.Append(" AND 1=1 ");
                    break;

                case "7":
                    //新权限
                    ProcessPage.ProcessPageBLL processPageBllh = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);                   
                    // Permission 7 maps the user code to department codes through
                    // GetDeptMaoppingHarm. A non-empty result replaces the login department and is
                    // inserted inside IN ('...') as returned.
                    string sDeptCodeh = processPageBllh.GetDeptMaoppingHarm(sUserCode);
                    if (!string.IsNullOrEmpty(sDeptCodeh))
                    {
                        sDeptCode = sDeptCodeh;
                    }    
                    sDeptCode = string.IsNullOrEmpty(sDeptCodeh) ? EscapeSql(sDeptCode) : sDeptCode;
                    // A card qualifies if its reporting department is one of the codes, or if any
                    // of the codes appears in its processing log with CARD_TYPE of 2 or more.
                    sqlWhere.Append(" AND (B.REPORT_DEPT_ID IN('" + sDeptCode + "')" + " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + sDeptCode + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + sDeptCode + "') OR  DUTY_DEPTMENT_ID IN ('" + sDeptCode + "'))  AND CARD_TYPE >= 2) " + ")");
                    break;

                default:
                    // Any other permission id, including a missing one, appends the comparison
                    // 1=5, which never holds.
                    sqlWhere.Append(" 1=5");
                    break;
            }
            
            // This always goes last because ORDER BY must end the statement. Cancelled rows are
            // dropped from both tables, and the newest AUTO_ID comes first.
            sqlWhere.Append("  AND B.CANCEL_DATA=0  AND A.CANCEL_DATA=0  ORDER BY A.AUTO_ID DESC");

            DataSet ds = bll.GetList(sqlWhere.ToString());
            // The table and the column list sent by the client are kept in static fields. They
            // stay available to other code after this request ends, until the next search replaces
            // them.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            // The first table is serialized to JSON and returned under "list".
            string sJson = JsonTools.CCSSearch.GetJsonByDataTable(ds == null?null:ds.Tables[0]);
            ajaxSend.AddTextParam("list", sJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 屏蔽查询
        /// </summary>
        public void SearchDataPy()
        {
            // Same flow as SearchData, but every filter uses alias A only. This search checks only
            // A.CANCEL_DATA, and its permission 7 branch matches A.REPORT_DEPT_CODE rather than
            // B.REPORT_DEPT_ID.
            StringBuilder sqlWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            CatheterSlippageBLL bll = new CatheterSlippageBLL(hisDataObj);

            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string sPermissionId = LoginPermissionId;
            string sUserSysId = hisDataObj.UserSysId;

            //老权限代码
            string sUserCode = LoginUser.UserCode;
            //存储护理部科室code(老权限)
            string sDeptCode = hisDataObj.DeptId;

            if (beginDate != "" && beginDate != null)
            {
                // The day-boundary padding matches SearchData: a whole begin day through a whole
                // end day.
                sqlWhere.Append(" AND A.REPORT_DATE>=to_date('" + EscapeSql(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }

            if (endDate != "" && endDate != null)
            {
                sqlWhere.Append(" AND A.REPORT_DATE<=to_date('" + EscapeSql(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }

            switch (sPermissionId)
            {
                case "0":
                case "1":     //(上报人、不良事件管理小组副组长/科护士长、上报人所在的病区护士长)
                    //获取科内查询
                    ProcessPage.ProcessPageBLL processPageBll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // Same widening to a group of reporting users as in SearchData. The same x','y
                    // joining is needed for several ids.
                    string sAllUserSysId = processPageBll.GetAllUserSysId(sUserSysId);
                    if (!string.IsNullOrEmpty(sAllUserSysId))
                    {
                        sUserSysId = sAllUserSysId;
                    }                        
                    sUserSysId = string.IsNullOrEmpty(sAllUserSysId) ? EscapeSql(sUserSysId) : sUserSysId;
                    sqlWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + sUserSysId + "')");
                    break;

                case "2":    //(上报科室、终止科室、整改科室)

                case "11":
                    // Cases "2" and "11" share this block. Users of a department in IsDept's
                    // configured list get no restriction here.
                    if (!IsDept(sDeptCode))
                    {
                        string sProcessWhere = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "' OR  DUTY_DEPTMENT_ID = '" + EscapeSql(sDeptCode) + "')  AND CARD_TYPE >= 2) ";
                        sqlWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + EscapeSql(sUserSysId) + "')").Append(sProcessWhere).Append(")");
                    }
                    break;

                case "9":
                case "10":
                    //工作流查看权限                    
                    sqlWhere.Append(" AND 1=1 ");
                    break;

                case "7":
                    //新权限
                    ProcessPage.ProcessPageBLL processPageBllh = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    // The mapped department codes replace the login department when the mapping is
                    // not empty.
                    string sDeptCodeh = processPageBllh.GetDeptMaoppingHarm(sUserCode);
                    if (!string.IsNullOrEmpty(sDeptCodeh))
                    {
                        sDeptCode = sDeptCodeh;
                    }    
                    sqlWhere.Append(" AND (A.REPORT_DEPT_CODE IN('" + sDeptCode + "')" + " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + sDeptCode + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + sDeptCode + "') OR  DUTY_DEPTMENT_ID IN ('" + sDeptCode + "'))  AND CARD_TYPE >= 2) " + ")");
                    break;

                default:
                    // Unknown permission ids append the never-true 1=5.
                    sqlWhere.Append(" 1=5");
                    break;
            }

            // Only A's cancellation flag is checked, and ORDER BY is appended last as the
            // statement requires.
            sqlWhere.Append("  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC");

            DataSet ds = bll.GetList(sqlWhere.ToString());
            // This refills the static export fields that the constructor cleared before calling
            // this method.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            string sJson = JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", sJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 按单号查询导管滑脱\脱出单
        /// </summary>
        public void GetDataByCardNo()
        {
            // Returns one card plus its nurse tracking remarks. The client gets "list",
            // "resultNurse" and, when remarks exist, "listNurse".
            StringBuilder sqlWhere = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            CatheterSlippageBLL bll = new CatheterSlippageBLL(hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL nursetrackbll = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");

            // A blank or missing card number adds no card condition. The query then returns every
            // non-cancelled row, newest first.
            if (cardNo != "" && cardNo != null)
            {
                sqlWhere.Append(" AND A.CARD_NO='" + EscapeSql(cardNo) + "'");
            }
            sqlWhere.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet ds = bll.GetList(sqlWhere.ToString());
            // The tracking remarks are looked up by the card number exactly as received, without
            // the blank check above.
            DataSet dsNurseTradTrack = nursetrackbll.GetNurseTrackRemarkDataList(cardNo);//护士跟踪记录查询
            // "resultNurse" tells the client whether "listNurse" is present. It is "0" when the
            // set is null, its first table is null or has no rows, and "1" otherwise.
            if (dsNurseTradTrack == null || dsNurseTradTrack.Tables[0] == null || dsNurseTradTrack.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
                ajaxSend.AddCollectParam("listNurse", dsNurseTradTrack.Tables[0]);
            }
            // The card rows are added as a collection, not JSON text as in the search actions.
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改导管滑脱\脱出
        /// </summary>
        public void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The model is built from the same form fields as in AddData. A bad date text throws
            // here, before the try, and escapes to the constructor's handler.
            CATHETER_SLIPPAGE model = GetCatheterSlippageModel(ajaxGet);

            string reportType = ajaxGet.GetTextValue("reportType");
            // CARD_NO identifies the card to update. It comes from the form, unlike AddData, where
            // the BLL supplies it.
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            
            // The reply stays "notok" unless the BLL reports success. Exceptions inside the try
            // are swallowed, so the client sees only "notok".
            string sResult = "notok";

            try
            {
                // No Transfer is passed here, unlike AddData.
                CatheterSlippageBLL CatheterSlippageBLL = new CatheterSlippageBLL(hisDataObj);
                if (CatheterSlippageBLL.UpdateDataParentAndChild(model, reportType))
                {
                    sResult = "ok";
                }
            }
            catch (Exception)
            {
                
            }

            ajaxSend.AddTextParam("result", sResult);
            ajaxSend.Send(response);
        }

        #region 获取导管滑脱/脱出新增或修改页面电话跟踪记录

        /// <summary>
        /// 获取导管滑脱/脱出新增或修改页面电话跟踪记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            // Builds one tracking remark per indexed row of the form. The row count and the row
            // fields come from keys suffixed 0, 1, 2 and so on.
            IList<NURSE_TRACK_REMARK> nursetrackList = new List<NURSE_TRACK_REMARK>();
            // A null count converts to 0, giving an empty list. An empty or non-numeric string
            // throws. Any fraction is kept.
            decimal traceCount = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength")); //为了明确转换类型，需采用decimal

            // The loop runs while i is below the decimal count. "3" reads rows 0, 1 and 2. "2.5"
            // also reads rows 0, 1 and 2, because 2 < 2.5.
            for (int i = 0; i < traceCount; i++)
            {
                NURSE_TRACK_REMARK nursetrackModel = new NURSE_TRACK_REMARK();
                
                // A blank row date becomes null. Any other text goes through Convert.ToDateTime
                // and throws if it cannot be parsed.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    nursetrackModel.REMARK_DATE = null;
                }
                else
                {
                    nursetrackModel.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }                
                nursetrackModel.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                nursetrackModel.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The remarker is stored only by the name typed on the form; the system id is set
                // to an empty string.
                nursetrackModel.REMARKER_SYS_ID = "";
               
                nursetrackList.Add(nursetrackModel);
            }

            return nursetrackList;
        }

        #endregion

        /// <summary>
        /// 装配导管滑脱/脱出Model表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public CATHETER_SLIPPAGE GetCatheterSlippageModel(ZYXmlAjaxGet ajaxGet)
        {
            // Copies the form fields onto a new model. A field missing from the form is stored as
            // whatever GetTextValue returns for it. CARD_NO is never set here.
            CATHETER_SLIPPAGE model = new CATHETER_SLIPPAGE();

            // Two settings set the starting workflow state. NeRadio "0" with NeDirector "1" gives
            // ReportCardHeadChecking. NeRadio "0" with any other NeDirector gives WaitingForDept.
            // Any NeRadio other than "0" gives ReportCardChecking.
            ConfigPage.ConfigPageBLL configBllna = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string remark = configBllna.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            string remarkNa = configBllna.ConfigXmlSelectNode("BasisConfig", "NeDirector");
            //（0护士长开启1护士开启） 0检查是否开启护士长审核
            if (remark == "0")
            {
                //1检查是否开启不良事件管理委员会主任审核
                if (remarkNa == "1")
                {
                    //（护士长审核确认状态）
                    model.REPORT_CARD_STATE = Convert.ToDecimal((ReportCardState)Enum.ToObject(typeof(ReportCardState), Convert.ToInt32(ReportCardState.ReportCardHeadChecking)));
                }
                else
                {
                    // The Enum.ToObject round trip yields the same enum member it starts from. The
                    // stored decimal is that member's numeric value.
                    model.REPORT_CARD_STATE = Convert.ToDecimal((ReportCardState)Enum.ToObject(typeof(ReportCardState), Convert.ToInt32(ReportCardState.WaitingForDept)));
                }
            }
            else
            {
                //未开启护士长直接上报到不良事件管理员，由不良事件管理员处理工作流
                model.REPORT_CARD_STATE = Convert.ToDecimal((ReportCardState)Enum.ToObject(typeof(ReportCardState), Convert.ToInt32(ReportCardState.ReportCardChecking)));
            }
                       
            // Most fields are plain text copied as received. Only the date fields are converted
            // and checked.
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");            
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.EDUCATE_LEVEL = ajaxGet.GetTextValue("EducateLevel");
            model.PAT_PHONE = ajaxGet.GetTextValue("PatPhone");
            model.DIAGNOSE_NAME=ajaxGet.GetTextValue("DiagnoseName");
            model.SLIP_NAME = ajaxGet.GetTextValue("SlipName");
            model.CATHETER_SCORE = ajaxGet.GetTextValue("CatheterScore");
            model.ICATHETER_SCORE = ajaxGet.GetTextValue("ICatheterScore");
            model.IICATHETER_SCORE = ajaxGet.GetTextValue("IICatheterScore");
            model.IIICATHETER_SCORE = ajaxGet.GetTextValue("IIICatheterScore");
            model.SENSE_SCORE = ajaxGet.GetTextValue("SenseScore");
            model.OTHER_SCORE=ajaxGet.GetTextValue("OtherScore");
            model.TOTAL_SCORE=ajaxGet.GetTextValue("TotalScore");

            // Each optional date follows this pattern. An empty or missing value becomes null; any
            // other text must parse or Convert.ToDateTime throws, stopping the whole model build.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));
            }
            else
            {
                model.REPORT_DATE = null;
            }
               
            
            model.HAPPEN_TIME = ajaxGet.GetTextValue("HappenTime");
            model.UNPLANNED_METHOD = ajaxGet.GetTextValue("UnplannedMethod");
            model.RESET_TUBE = ajaxGet.GetTextValue("ResetTube");
            model.IS_CALM = ajaxGet.GetTextValue("IsCalm");
            model.NURSE_NEARBY = ajaxGet.GetTextValue("NurseNearby");
            model.UNPLANNED_METHOD = ajaxGet.GetTextValue("UnplannedMethod");
            model.IS_BOUND = ajaxGet.GetTextValue("IsBound");
            model.ACTIVITY_STATUS = ajaxGet.GetTextValue("ActivityStatus");
            model.IS_COMPLAIN = ajaxGet.GetTextValue("IsComplain");
            model.GCS_SCORE = ajaxGet.GetTextValue("GCSScore");
            model.OPEN_EYES = ajaxGet.GetTextValue("OpenEyes");
            model.LANGUAGE = ajaxGet.GetTextValue("Language");
            model.SPORTS = ajaxGet.GetTextValue("Sports");
            model.PATIENT_FACTORS = ajaxGet.GetTextValue("PatientFactors");
            model.HEALTH_FACTORS = ajaxGet.GetTextValue("HealthFactors");
            model.MANAGE_FACTORS = ajaxGet.GetTextValue("ManageFactors");
            model.COMMUNICATE_FACTORS = ajaxGet.GetTextValue("CommunicateFactors");
            model.DUTY_NURSE = ajaxGet.GetTextValue("DutyNurse");
            model.WORK_LIFE = ajaxGet.GetTextValue("WorkLife");
            model.PROFESSIONAL_RANKS = ajaxGet.GetTextValue("ProfessionalRanks");
            model.EDUCATION = ajaxGet.GetTextValue("Education");
            model.RELATE_TRAIN = ajaxGet.GetTextValue("RelateTrain");
            model.PAT_NUM = ajaxGet.GetTextValue("PatNum");
            model.GRAVE_PAT_NUM = ajaxGet.GetTextValue("GravePatNum");
            model.NURSE_NUM = ajaxGet.GetTextValue("NurseNum");
            model.WORKER_NUM = ajaxGet.GetTextValue("WorkerNum");
            model.IMPROVE_MEASURES = ajaxGet.GetTextValue("ImproveMeasures");
            model.HEAD_NURSE_OPINION = ajaxGet.GetTextValue("HeadNurseOpinion");

            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("HeadNurseTime")))
            {
                model.HEAD_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HeadNurseTime"));
            }
            else
            {
                model.HEAD_NURSE_TIME = null;
            }

            model.DEPT_NURSE_OPINION = ajaxGet.GetTextValue("DeptNurseOpinion");

            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DeptNurseTime")))
            {
                model.DEPT_NURSE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DeptNurseTime"));
            }
            else
            {
                model.DEPT_NURSE_TIME = null;
            }

            model.CONTROL_OPIONION = ajaxGet.GetTextValue("ControlOpionion");

            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ControlTime")))
            {
                model.CONTROL_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("ControlTime"));
            }
            else
            {
                model.CONTROL_TIME = null;
            }

            model.HL_APPRAISE = ajaxGet.GetTextValue("HLAppraise");
            model.ZG_APPRAISE = ajaxGet.GetTextValue("ZGAppraise");
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            model.EVENT_PASS= ajaxGet.GetTextValue("txtEventPass");
            model.REPORT_USER_NAME = ajaxGet.GetTextValue("ReportUserName");

            #region 新增15个页面控件

            // The extra fields below, including the tracking records, are filled only when
            // reportType is "1". For any other type they keep the model's defaults.
            string reportType = ajaxGet.GetTextValue("reportType");
            if (reportType == "1")
            {
                //滑脱

                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("TubeTime")))
                {
                    model.TUBE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("TubeTime"));
                }
                else
                {
                    model.TUBE_TIME = null;
                }
                
                model.OT_UNPLANNED_METHOD = ajaxGet.GetTextValue("OtUnplannedMethod");
                
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ResetTubeTime")))
                {
                    model.RESET_TUBE_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("ResetTubeTime"));
                }
                else
                {
                    model.RESET_TUBE_TIME = null;
                }

                model.SCORE_TOOL = ajaxGet.GetTextValue("ScoreTool");
                model.CALM_SCORE = ajaxGet.GetTextValue("CalmScore");               
                model.SELF_CARE_ABILITY = ajaxGet.GetTextValue("SelfCareAbility");
                model.IS_OPERATION = ajaxGet.GetTextValue("IsOperation");
                model.OPERATION_NAME = ajaxGet.GetTextValue("OperationName");

                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("OperationTime")))
                {
                    model.OPERATION_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("OperationTime"));
                }
                else
                {
                    model.OPERATION_TIME = null;
                }

                model.OT_ACTIVITY_STATUS = ajaxGet.GetTextValue("OtActivityStatus");
                model.EXTUBATION_REASON = ajaxGet.GetTextValue("ExtubationReason");
                model.OT_EXTUBATION_REASON = ajaxGet.GetTextValue("OtExtubationReason");
                model.TUBE_COUNT = ajaxGet.GetTextValue("TubeCount");
                model.PAT_DEPT_NAME = ajaxGet.GetTextValue("PatDeptName");
                
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatInTime")))
                {
                    model.PAT_IN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("PatInTime"));
                }
                else
                {
                    model.PAT_IN_TIME = null;
                }

                model.NURSE_RANK = ajaxGet.GetTextValue("NurseRank");
                model.NURSE_WORK_LIFE = ajaxGet.GetTextValue("NurseWorkLife");
                model.WORK_NURSE_RANK = ajaxGet.GetTextValue("WorkNurseRank");
                model.WORK_DOCTOR_LIFE = ajaxGet.GetTextValue("WorkDoctorLife");
                model.IN_DUTY_NURSE = ajaxGet.GetTextValue("InDutyNurse");
                model.OT_ICATHETER_SCORE = ajaxGet.GetTextValue("OtICatheterScore");
                model.OT_IICATHETER_SCORE = ajaxGet.GetTextValue("OtIICatheterScore");
                
                model.FIXED_METHOD = ajaxGet.GetTextValue("FixedMethod");
                model.OT_FIXED_METHOD = ajaxGet.GetTextValue("OtFixedMethod");
                
                model.SYNDROME = ajaxGet.GetTextValue("Syndrome");
                model.OT_SYNDROME = ajaxGet.GetTextValue("OtSyndrome");
                model.OT_SYNDROME1 = ajaxGet.GetTextValue("OtSyndrome1");
                model.UN_PLAN_TREATMENT = ajaxGet.GetTextValue("UnPlanTreatment");
                model.OTHER_UN_PLAN_TREATMENT = ajaxGet.GetTextValue("OtherUnPlanTreatment");
                model.OT_UNPLAN_TREATMENT1 = ajaxGet.GetTextValue("OtUnPlanTreatment1");
                model.OT_UNPLAN_TREATMENT2 = ajaxGet.GetTextValue("OtUnPlanTreatment2");
                // GetTrackRecord reads the indexed rows from the same form, so it needs
                // "tableObjectlength" to be present or null-convertible.
                model.TRACK_RECORD = GetTrackRecord(ajaxGet);
            }
           
            #endregion

            // These free-text "other" inputs are read for every report type, outside the
            // reportType branch.
            model.CATHETER_OTHERTYPE = ajaxGet.GetTextValue("CatheterOthertype"); //新增导管其他自定义输入框

            model.ICATHETER_OTHER = ajaxGet.GetTextValue("ICatheterOther");//评估表-导管其他自定义输入框
            model.IICATHETER_OTHER = ajaxGet.GetTextValue("IICatheterOther");//分析-滑脱/脱出的原因其他自定义输入框           
            model.PATIENT_STATUS_OTHER = ajaxGet.GetTextValue("patientStatusOther");//患者情况其他自定义输入框
            model.PATIENT_FACTORS_OTHER = ajaxGet.GetTextValue("patientFactorsOther");//患者
            model.HEALTH_FACTORS_OTHER = ajaxGet.GetTextValue("healthFactorsOther");//人员
            model.MANAGE_FACTORS_OTHER = ajaxGet.GetTextValue("manageFactorsOther");//管理
            model.COMMUNICATE_FACTORS_OTHER = ajaxGet.GetTextValue("communicateFactorsOther");//沟通

            // The returned model has no card number; callers that need one set it themselves, as
            // UpdateData does.
            return model;
        }

        /// <summary>
        /// 取消报卡
        /// </summary>
        public void CancelData()
        {
            // Cancels a card by number and replies "ok" or "notok".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The card number goes to the BLL as received; a blank value is not checked here.
            string sCardNo = ajaxGet.GetTextValue("cardNo");

            string sResult = "notok";

            try
            {
                // Any exception from the BLL is swallowed, so failures show up to the client only
                // as "notok".
                CatheterSlippageBLL bll = new CatheterSlippageBLL(hisDataObj);
                if (bll.CancelData(sCardNo))
                {
                    sResult = "ok";
                }
            }
            catch (Exception)
            {

            }

            ajaxSend.AddTextParam("result", sResult);
            ajaxSend.Send(response);
        }

        #endregion

        #region 导管滑脱通用查询

        /// <summary>
        /// 导管滑脱通用查询Sql语句
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public StringBuilder StageOfCommonQuery(ZYXmlAjaxGet ajaxGet)
        {
            // Returns a condition fragment for the general catheter slippage query instead of
            // sending a reply. It adds no cancellation filter or ORDER BY, so those are left to
            // the code that uses the fragment.
            StringBuilder sbsqlWhere = new StringBuilder();

            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            // This card number filter matches any part of CARD_NO through LIKE '%...%'.
            string cardNo = ajaxGet.GetTextValue("card_no");
            // Despite its key, the "deptName" value is compared with REPORT_DEPT_CODE.
            string deptName = ajaxGet.GetTextValue("deptName");

            //老权限代码
            string sLoginUserId = hisDataObj.UserSysId;
            string sUserDept = LoginPermissionId;
            string hidLoginUserDeptId = hisDataObj.DeptId;

            //新权限代码
            string sUserCode = LoginUser.UserCode;           

            if (!string.IsNullOrEmpty(beginDate))
            {
                sbsqlWhere.Append(" AND A.REPORT_DATE >= to_date('" + EscapeSql(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
            }

            if (!string.IsNullOrEmpty(endDate))
            {
                sbsqlWhere.Append(" AND A.REPORT_DATE <= to_date('" + EscapeSql(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
            }

            if (!string.IsNullOrEmpty(cardNo))
            {
                sbsqlWhere.Append(" AND A.CARD_NO LIKE'%" + EscapeSql(cardNo) + "%'");
            }

            if (!string.IsNullOrEmpty(deptName))
            {
                sbsqlWhere.Append("  AND A.REPORT_DEPT_CODE= '" + EscapeSql(deptName) + "'");
            }

            string cardState = ajaxGet.GetTextValue("CardState");
            if (!string.IsNullOrEmpty(cardState))
            {
                // Selecting state "6" also matches state "3", so one choice covers both stored
                // states. Any other value matches its exact state.
                if (cardState == "6")
                {
                    sbsqlWhere.Append(" AND ( A.REPORT_CARD_STATE='3' OR  A.REPORT_CARD_STATE='6')");
                }
                else
                {
                    sbsqlWhere.Append(" AND A.REPORT_CARD_STATE='" + EscapeSql(cardState) + "'");
                }
            }

            // Permission handling follows SearchData, with two differences: case "2" stands alone
            // without "11", and cases 0 and 1 insert the login id as it stands when no user group
            // is found.
            switch (sUserDept)
            {
                case "0":
                case "1":     //(上报人、不良事件管理小组副组长/科护士长、上报人所在的病区护士长)
                    //获取科内查询
                    ProcessPage.ProcessPageBLL processPageBll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                    string sAllUserSysId = processPageBll.GetAllUserSysId(sLoginUserId);
                    if (!string.IsNullOrEmpty(sAllUserSysId))
                    {
                        sLoginUserId = sAllUserSysId;
                    }
                    sbsqlWhere.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + sLoginUserId + "')");
                    break;

                case "2":    //(上报科室、终止科室、整改科室)                   
                    // Users of a department in IsDept's configured list get no restriction. Others
                    // see their own reports plus cards their department processed with CARD_TYPE
                    // of 2 or more.
                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string sProcessWhere = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + EscapeSql(hidLoginUserDeptId) + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + EscapeSql(hidLoginUserDeptId) + "' OR  DUTY_DEPTMENT_ID = '" + EscapeSql(hidLoginUserDeptId) + "')  AND CARD_TYPE >= 2) ";
                        sbsqlWhere.Append(" AND (A.REPORT_USER_SYS_ID IN('" + sLoginUserId + "')").Append(sProcessWhere).Append(")");
                    }
                    break;

                case "9":
                case "10":
                    // Permissions 9 and 10 add only the neutral 1=1.
                    sbsqlWhere.Append(" AND 1=1 ");
                    break;

                case "7":
                    ProcessPage.ProcessPageBLL processPageBllh = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);                   
                    // The mapped codes replace the login department when GetDeptMaoppingHarm
                    // returns any. Otherwise the login department is used with its quotes doubled.
                    string sDeptCodeh = processPageBllh.GetDeptMaoppingHarm(sUserCode);
                    if (!string.IsNullOrEmpty(sDeptCodeh))
                    {
                        hidLoginUserDeptId = sDeptCodeh;
                    }    
                    hidLoginUserDeptId = string.IsNullOrEmpty(sDeptCodeh) ? EscapeSql(hidLoginUserDeptId) : hidLoginUserDeptId;
                    sbsqlWhere.Append(" AND (A.REPORT_DEPT_CODE IN('" + hidLoginUserDeptId + "')" + " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  DUTY_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "'))  AND CARD_TYPE >= 2) " + ")");
                    break;

                default:
                    // Unmatched permission ids append the never-true 1=5.
                    sbsqlWhere.Append(" 1=5");
                    break;
            }        
            
            return sbsqlWhere;
        }

        #endregion

        /// <summary>
        /// 检验科室存在于当前人所在责任护理单元
        /// </summary>
        /// <param name="hidLoginUserDeptId"></param>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            // Returns true only when the department id equals an entry of the configured ward
            // list. A NeRadio value other than "0" leaves the setting empty, so the result is
            // false.
            bool result = false;
            ConfigPage.ConfigPageBLL configBll = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string remarkNeDept = ""; //检查科室是否开启科内过滤
             //检查是否开启护士长审核（0护士长开启1护士开启） 0是护士长开启
            if (configBll.ConfigXmlSelectNode("BasisConfig", "NeRadio") == "0")
            {
                remarkNeDept = configBll.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            // The setting is read as two parts split by ';', and only the part after the first ';'
            // is used as the comma-separated ward list. Given "X;D1,D2", department "D2" gives
            // true and "D3" gives false.
            string[] str = remarkNeDept.Split(';');
            if (str.Length > 1)
            {
                // The match is exact and case-sensitive; there is no trimming, so " D2" does not
                // match "D2".
                string[] strNeWard = str[1].Split(',');
                for (int i = 0; i < strNeWard.Length; i++)
                {
                    if (hidLoginUserDeptId == strNeWard[i])
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                // A setting with no ';', including the empty default, never matches.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value stays inside one SQL string literal: a'b
            // becomes a''b. Null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
