/*
 * Serves AJAX requests for nurse adverse-event records. The constructor reads the "para" request
 * parameter and runs one handler. Each handler reads posted values through ZYXmlAjaxGet, calls
 * NurseEventArrBLL, and writes a text or list result back through ZYXmlAjaxSend. Adding and
 * updating build the record with GetNurseEventArrModel, and adding runs through a Transfer that is
 * executed or rolled back here. The search methods build SQL WHERE fragments from dates, card
 * filters and the login user's permission code, double single quotes with SqlSafe, and pass the
 * fragment to GetList. IsDept decides which department-level filter applies.
 */
#region using

using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZYUtilTools;
using System.Text;
using ZYUtilTools.JsonTools;
using Model;
using System.Collections.Generic;
using System.Transactions;
using TelbeTo;

#endregion

namespace ZYBLL.NurseEventArr
{
    /// <summary>
    /// All request handling starts in the constructor, so creating an instance for a page is what
    /// answers that page's request.
    /// </summary>
    public class BNurseEventArr:AbstractBound
    {
        /// <summary>
        /// Captured in the constructor so each handler can read input without the page being passed
        /// again.
        /// </summary>
        private HttpRequest request;

        /// <summary>
        /// Every handler writes its reply through this response with ajaxSend.Send.
        /// </summary>
        private HttpResponse response;

        /// <summary>
        /// If "para" is missing or matches no case, no handler runs and this class sends nothing.
        /// An exception escaping any handler is logged with code "8" and the class name, and no
        /// result is sent for it here.
        /// </summary>
        public BNurseEventArr(AbstractSubPage page) :base(page)
        {
            request = page.Request;
            response = page.Response;
            try {

                // HttpRequest.Params searches the query string, form, cookies and server
                // variables, so "para" may arrive by GET or POST.
                string para = page.Request.Params["para"];
                switch (para)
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
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }
        
        /// <summary>
        /// 增加事件
        /// </summary>
        public void AddData()
        {
            string result = string.Empty;
            // The BLL gets this Transfer, so its parent and child writes are run together by
            // ExecuteAll or discarded by RollbackTran.
            Transfer transfer = new Transfer();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            NurseEventArrBLL bll = new NurseEventArrBLL(transfer,hisDataObj);
 
           // The model is built before the try block, so an exception while reading the form is
           // not caught here. It reaches the constructor's catch, and no result is sent.
           ZYModel.ZYAERS.NURSE_EVENT_ARR model = GetNurseEventArrModel(ajaxGet);
           try
           {

               bool flag = bll.AddDataParentAndChild(model);

               if (flag)
               {
                    //执行事务
                    if (transfer.ExecuteAll())
                    {
                        // GetNurseEventArrModel never sets CARD_NO, so the number sent back is
                        // whatever the model holds after AddDataParentAndChild. An example reply
                        // is "ok,<card number>".
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // The catch below catches this exception, rolls back and sends "notok", so
                        // the message text never reaches the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
               }
               else//如果添加出现错误 
               {
                   // A false return from the BLL still rolls back, so no partial parent or child
                   // rows are committed.
                   transfer.RollbackTran();
                   result = "notok";
               }
           }
           catch (Exception)
           {
               //事务回滚
               transfer.RollbackTran();
               result = "notok";
               //其他未知错误
           }
           
           // Every path reaches this point with either "ok,<card>" or "notok".
           ajaxSend.AddTextParam("result", result);

           ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void SearchData()
        {
            // Each appended piece starts with " AND", so the fragment can be added after GetList's
            // own WHERE clause. Table aliases A and B must match that query.
            StringBuilder str = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            NurseEventArrBLL bll = new NurseEventArrBLL(hisDataObj);

            string hidPermissionId = LoginPermissionId;                                                  //权限
            string LoginUserId = SqlSafe(hisDataObj.UserSysId);                                                      //登录用户编码
            string hidDeptCode = SqlSafe(hisDataObj.DeptId);                                          //登录科室Code
            string hidLoginUserCode = LoginUser.UserCode;                          //登录人Code

            // to_date is given the format 'yyyy-mm-dd hh24:mi:ss' with a time appended, so the
            // posted date text must be in yyyy-mm-dd form.
            string text_begin_date = SqlSafe(ajaxGet.GetTextValue("text_begin_date"));
            string text_end_date = SqlSafe(ajaxGet.GetTextValue("text_end_date"));
            //其他条件
            if (text_begin_date != "" && text_begin_date != null)
            {
                // The begin date is widened to 00:00:00 and the end date to 23:59:59, so both
                // boundary days are included in full.
                str.Append(" AND B.REPORT_DATE>=to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (text_end_date != "" && text_end_date != null)
            {
                str.Append(" AND B.REPORT_DATE<=to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            //权限附加 
            switch (hidPermissionId)
            {
                // For codes "0" and "1", results are limited to the reporting user.
                // GetAllUserSysId may return a value that replaces the login id inside the IN
                // list. An empty return keeps the user's own id.
                case "0":
                case "1":
                    ProcessPage.ProcessPageBLL bllSub = new ProcessPage.ProcessPageBLL(hisDataObj);
                    string userSysId = bllSub.GetAllUserSysId(LoginUserId);
                    if (!string.IsNullOrEmpty(userSysId))
                    {
                        LoginUserId = userSysId;
                    }
                    str.Append(" AND B.REPORT_USER_SYS_ID  IN ('" + LoginUserId + "')");
                    break;
                // For "2" and "11", the restriction is added only when IsDept returns false. That
                // restriction keeps reports by the user, or cards in DATA_PROCESSING_LOG linked to
                // the login department with CARD_TYPE of 2 or more. When IsDept is true, no
                // permission condition is added.
                case "2":
                case "11":
                    //科护士长
                    if (!IsDept(hidDeptCode))
                    {
                        string processedCards = " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + hidDeptCode +
                            "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidDeptCode +
                            "' OR  DUTY_DEPTMENT_ID = '" + hidDeptCode +
                            "')  AND CARD_TYPE >= 2) ";
                        str.Append(" AND (B.REPORT_USER_SYS_ID IN('" + LoginUserId + "')").Append(processedCards).Append(")");
                    }
                    break;
                case "9":
                case "10":
                    //系统管理员
                    str.Append(" AND 1=1 ");
                    break;
                // For "7", the department returned by GetDeptMaoppingHarm replaces the login
                // department when it is non-empty. Rows then match by reporting department or by
                // processing-log department.
                case "7":
                    ProcessPage.ProcessPageBLL bllSubs = new ProcessPage.ProcessPageBLL(hisDataObj);
                    string deptCode = bllSubs.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(deptCode))
                    {
                        hidDeptCode = deptCode;
                    }
                    string deptCards = " OR B.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode +
                        "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidDeptCode +
                        "') OR  DUTY_DEPTMENT_ID IN ('" + hidDeptCode +
                        "'))  AND CARD_TYPE >= 2) ";
                    str.Append(" AND (B.REPORT_DEPT_ID IN('" + hidDeptCode + "')").Append(deptCards).Append(")");
                    break;
                default:
                    //自定义权限
                    str.Append(" AND 1=5");
                    break;
            }
            // Rows where either joined table has CANCEL_DATA set are dropped, and the newest
            // AUTO_ID comes first.
            str.Append("  AND B.CANCEL_DATA=0  AND A.CANCEL_DATA=0  ORDER BY A.AUTO_ID DESC");
            DataSet ds = bll.GetList(str.ToString());

            //保存导出Excel的数据和列
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            string list = JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", list);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询--根据事件编码
        /// </summary>
        public void GetDataByCardNo()
        {
            // An empty cardNo adds no card filter, so only the ORDER BY is appended and GetList's
            // base query decides which rows return.
            StringBuilder str = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            NurseEventArrBLL bll = new NurseEventArrBLL(hisDataObj);
            string cardNo = SqlSafe(ajaxGet.GetTextValue("cardNo"));

            if (cardNo != "" && cardNo != null)
            {
                str.Append(" AND A.CARD_NO='" + cardNo + "'");
            }
            str.Append(" ORDER BY A.AUTO_ID DESC");
            DataSet ds = bll.GetList(str.ToString());          
            // Replies with result "0" when nothing is found. Otherwise it replies "1" and sends
            // the whole table as the "list" collection.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list",ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改事件
        /// </summary>
        public void UpdateData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Unlike AddData, no Transfer is used here. The BLL is built without one, and its
            // update is not wrapped in a transaction in this method.
            ZYModel.ZYAERS.NURSE_EVENT_ARR model =GetNurseEventArrModel(ajaxGet);
            // The posted "cardNo" identifies which existing record UpdateDataParentAndChild
            // changes.
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            
            string result="notok"; 
            // Any exception is swallowed, and the reply stays "notok".
            try
            {               
                NurseEventArrBLL bll = new NurseEventArrBLL(hisDataObj);
                bool flag = bll.UpdateDataParentAndChild(model);
              
                if (flag)
                {
                   result = "ok";
                }
            }
            catch (Exception)
            {
               
            }
           
            ajaxSend.AddTextParam("result",result);

            ajaxSend.Send(response);
        }
        //处理跟踪记录list
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<NURSE_TRACK_REMARK> list = new List<NURSE_TRACK_REMARK>();
            // Rows are posted as numbered fields such as TrackRecordDateTime0 and
            // TrackRecordDateTime1. If this count is null, Convert.ToDecimal gives 0 and the list
            // is empty. Non-numeric text throws.
            decimal tableObjectLength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            // i is compared to a decimal, so a count of 1.5 reads indices 0 and 1 and yields two
            // entries.
            for (int i = 0; i < tableObjectLength; i++)
            {
                NURSE_TRACK_REMARK NURSE_TRACK_REMARK_Temp = new NURSE_TRACK_REMARK();
                // A blank date gives a null REMARK_DATE instead of a failed Convert.ToDateTime.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    NURSE_TRACK_REMARK_Temp.REMARK_DATE = null;
                }
                else
                {
                    NURSE_TRACK_REMARK_Temp.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                NURSE_TRACK_REMARK_Temp.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                NURSE_TRACK_REMARK_Temp.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The remarker's system id is always set to an empty string. Only the posted name
                // is kept.
                NURSE_TRACK_REMARK_Temp.REMARKER_SYS_ID = "";
                list.Add(NURSE_TRACK_REMARK_Temp);
            }
            return list;
        }
        /// <summary>
        /// 从页面取得事件数据
        /// </summary>
        /// <returns></returns>
        public ZYModel.ZYAERS.NURSE_EVENT_ARR GetNurseEventArrModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {

            // Every field is copied as posted text with no conversion or validation. CARD_NO is
            // left unset, so callers must supply it when needed.
            return new ZYModel.ZYAERS.NURSE_EVENT_ARR()
            {
                REPORT_CARD_TYPE = ajaxGet.GetTextValue("reportCardType"),//事件类型：1：患者护理安全不良事件
                PRESSURE_INJURY_NUM = ajaxGet.GetTextValue("PressureInjuryNum"),//压力性损伤数
                GROUP_TYPE = ajaxGet.GetTextValue("GroupType"),//事件类别
                PRESSURE_SOURCE = ajaxGet.GetTextValue("PressureSource"),//压力性损伤来源
                PRESSURE_PLACE = ajaxGet.GetTextValue("PressurePlace"),//压力性损伤部位   
                PLACE_DESCRIPTION = ajaxGet.GetTextValue("PlaceDescription"),//压力性损伤部位说明   
                STRESS_RANK = ajaxGet.GetTextValue("StressRank"),//压力性损伤级别
                 INJURY_AREA = ajaxGet.GetTextValue("InjuryArea"),//损伤面积（cm2）
                INJURY_TYPE = ajaxGet.GetTextValue("InjuryType"),//压力性损伤经历的医疗诊疗活动类型
                SEEPAGE_VOLUME = ajaxGet.GetTextValue("SeepageVolume"),//渗出物的量
                PUSH_SORE = ajaxGet.GetTextValue("PushSore"),//压力性损伤足跟坏死组织
                COMMUNICATE_TYPE = ajaxGet.GetTextValue("CommunicateType"),//沟通不及时
                TRANSFUSION_TYPE = ajaxGet.GetTextValue("TransfusionType"),//输血反应类型
                OPERATION_TYPE = ajaxGet.GetTextValue("OperationType"),//手术并发症类型
                ACCIDENT_TYPE = ajaxGet.GetTextValue("AccidentType"),
                OTHER_CLASSES_TYPE = ajaxGet.GetTextValue("OtherClassesType"),//其他类别:发生部位
                SPECIMEN_TYPE = ajaxGet.GetTextValue("SpecimenType"),
            };
        }
        public void CancelData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            // The card number is passed to the BLL exactly as posted. Any exception is swallowed,
            // and the reply stays "notok".
            string cardNo = ajaxGet.GetTextValue("cardNo");
            string result = "notok";
            try
            {
                NurseEventArrBLL bll = new NurseEventArrBLL(hisDataObj);

                bool flag = bll.CancelData(cardNo);

                if (flag)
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
        #region 公共查询方法（ 5个环节 共用）在子类的 SearchData中加载。
        /// <summary>
        /// 公共查询方法
        /// </summary>
        public StringBuilder StageOfCommonQuery(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the filter shared by the stage searches and returns it for the caller to
            // extend. It uses alias A and REPORT_DEPT_CODE, where SearchData uses B and
            // REPORT_DEPT_ID.
            StringBuilder str = new StringBuilder();

            string text_begin_date = SqlSafe(ajaxGet.GetTextValue("text_begin_date"));
            string text_end_date = SqlSafe(ajaxGet.GetTextValue("text_end_date"));
            string card_no = SqlSafe(ajaxGet.GetTextValue("card_no"));//事件编码
            string deptName = SqlSafe(ajaxGet.GetTextValue("deptName"));
            string LoginUserId = SqlSafe(hisDataObj.UserSysId);
            string LoginUserPermision = LoginPermissionId;
            string hidLoginUserDeptId = SqlSafe(hisDataObj.DeptId);//登录科室Code
            string hidLoginUserCode = LoginUser.UserCode;                          //登录人Code

            if (!string.IsNullOrEmpty(text_begin_date))
            {
                str.Append(" AND A.REPORT_DATE >= to_date('" + text_begin_date + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");

            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                str.Append(" AND A.REPORT_DATE <= to_date('" + text_end_date + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");

            }
            if (!string.IsNullOrEmpty(card_no))
            {
                // This is a partial match, so posting "12" finds every card number that contains
                // "12".
                str.Append(" AND A.CARD_NO LIKE'%" + card_no + "%'");

            }
            if (!string.IsNullOrEmpty(deptName))
            {
                str.Append("  AND A.REPORT_DEPT_CODE= '" + deptName + "'");
            }
            string CardState = SqlSafe(ajaxGet.GetTextValue("CardState"));
            if (!string.IsNullOrEmpty(CardState))
            {
                // State "6" also matches state "3". Any other value must match REPORT_CARD_STATE
                // exactly.
                if (CardState == "6")
                {
                    str.Append(" AND ( A.REPORT_CARD_STATE='3' OR  A.REPORT_CARD_STATE='6')");
                }
                else
                {
                    str.Append(" AND A.REPORT_CARD_STATE='" + CardState + "'");
                }
            }
            //权限附加 
            switch (LoginUserPermision)
            {
                // The permission logic mirrors SearchData, but code "11" has no case here.
                case "0":
                case "1":
                    ProcessPage.ProcessPageBLL bllSub = new ProcessPage.ProcessPageBLL(hisDataObj);
                    string userSysId = bllSub.GetAllUserSysId(LoginUserId);
                    if (!string.IsNullOrEmpty(userSysId))
                    {
                        LoginUserId = userSysId;
                    }

                    str.Append(" AND A.REPORT_USER_SYS_ID  IN ('" + LoginUserId + "')");
                    break;
                case "2":
                    //科护士长
                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string processedCards = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId +
                                "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId +
                                "' OR  DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId +
                                "')  AND CARD_TYPE >= 2) ";
                        str.Append(" AND (A.REPORT_USER_SYS_ID IN('" + LoginUserId + "')").Append(processedCards).Append(")");
                    }
                    break;
                case "9":
                case "10":
                    //系统管理员
                    str.Append(" AND 1=1 ");
                    break;
                case "7":
                    ProcessPage.ProcessPageBLL bllSubs = new ProcessPage.ProcessPageBLL(hisDataObj);
                    string deptSysId = bllSubs.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(deptSysId))
                    {
                        hidLoginUserDeptId = deptSysId;
                    }

                    string deptCards = " OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId +
                                "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId +
                                "') OR  DUTY_DEPTMENT_ID IN ('" + hidLoginUserDeptId +
                                "'))  AND CARD_TYPE >= 2) ";
                    str.Append(" AND (A.REPORT_DEPT_CODE IN('" + hidLoginUserDeptId + "')").Append(deptCards).Append(")");
                    break;
                default:
                    //自定义权限
                    str.Append(" 1=5");
                    break;
            }

            return str;
           
        }
        #endregion
        #region 公共方法
       
        //判断时候是科护士长（本科）
        public bool IsDept(string hidLoginUserDeptId)
        {
            // Returns true only when the login department appears in the NeDeptId setting. That
            // setting is read only when NeRadio is "0"; any other NeRadio value leaves the text
            // empty, and the method returns false.
            bool deptCheck = false;
            //获得"护长施行监管 的 施行监管科室
            ConfigPage.ConfigPageBLL configBll = new ConfigPage.ConfigPageBLL(hisDataObj);
            string basisDeptIdXml = "";
            
            if (configBll.ConfigXmlSelectNode("BasisConfig", "NeRadio") == "0")
            {
                basisDeptIdXml = configBll.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            // The text before the first ';' is ignored, and the part after it is a comma list. For
            // "x;D1,D2", the list is D1 and D2, so "D1" returns true. Text after a second ';' is
            // ignored.
            string[] arrayDeptId = basisDeptIdXml.Split(';');
            if (arrayDeptId.Length > 1)
            {
                string jianguAllDeptIdString = arrayDeptId[1];
                arrayDeptId = jianguAllDeptIdString.Split(',');
            }
            else
            {
                return false;
            }
            for (int i = 0; i < arrayDeptId.Length; i++)
            {
                if (hidLoginUserDeptId == arrayDeptId[i])
                {
                    deptCheck = true;
                    break;
                }
            }
            return deptCheck;
        }

        //转义SQL字符串中的单引号
        private static string SqlSafe(string value)
        {
            // Doubling single quotes keeps a value inside its quoted SQL literal, so a'b becomes
            // a''b. Null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
        
        #endregion
    }
}
