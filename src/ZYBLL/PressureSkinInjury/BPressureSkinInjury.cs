/*
 * Handles AJAX requests for pressure skin injury report cards. The constructor picks an action
 * from the "para" request value and runs it at once. Each action reads form fields through
 * ZYXmlAjaxGet, calls PressureSkinInjuryBLL (plus the nurse-track and child-site BLLs for the card
 * lookup), and writes its reply to the response through ZYXmlAjaxSend. Save and update actions
 * build a Model.PRESSURE_SKIN_INJURY, hand it to a BLL that shares a Transfer, then commit with
 * ExecuteAll or roll back, replying "ok,<card no>" or "notok". The two search actions build an SQL
 * filter fragment and also leave their result table and requested column list in the static
 * AbstractSubPage.ExcelDataTable and ExcelColumns, so those values are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;
using System.Web;
using ZYBLL.NurseTrackRemark;
using ZYBLL.PressureSkinInjuryChild;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using TelbeTo;
using ZYHISDAL;
using ZYBLL.ProcessPage;


namespace ZYBLL.PressureSkinInjury
{
    /// <summary>
    /// 业务逻辑处理层
    /// </summary>
    public class BPressureSkinInjury : AbstractBound
    {
        /// <summary>
        /// Kept from the page in the constructor because the action methods take no parameters;
        /// each of them reads form values from this request, or sends its reply through the
        /// response below.
        /// </summary>
        private HttpRequest request;											//定义http请求
        private HttpResponse response;										//定义http响应
               
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">页面对象</param>
        public BPressureSkinInjury(AbstractSubPage page)
            : base(page)
        {
            // Both fields must be set before the switch, since every action method ends by sending
            // through response and most of them read request first.
            request = page.Request;
            response = page.Response;
            try
            {
                // The "para" value names the action to run. A missing or unrecognised value
                // matches no case, so this class writes nothing to the response for that request.
                switch (page.Request.Params["para"])
                {
                    //保存
                    case "AddPressureSkinInjuryDate":
                        this.AddPressureSkinInjuryDate();
                        break;
                    case "GetPressureSkinInjuryDataByCardNo":
                        this.GetPressureSkinInjuryDataByCardNo();
                        break;
                    //获取事件列表
                    case "SearchEventData":
                        // The static export table and column list are cleared first. If
                        // SearchEventData then throws before assigning them, they stay empty
                        // rather than holding the previous search's rows and columns.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        this.SearchEventData();
                        break;
                    //修改
                    case "UpdatePressureSkinInjuryData":
                        this.UpdatePressureSkinInjuryData();
                        break;
                    //作废
                    case "CancelEventData":
                        this.CancelEventData();
                        break;
                    case "UpdateCardState":
                        this.UpdateCardState();
                        break;
                    case "ReviewPage":
                        this.ReviewPage();
                        break;
                    case "SelectSkinNewqData":
                        // Same clearing as for SearchEventData, so a failed statistics query
                        // leaves no earlier export data in the static fields.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        this.SelectSkinNewqData();
                        break;
                    case "GetPatMessageByRptId":
                        this.GetPatMessageByRptId();
                        break;
                    case "GetNursingManagement":
                        this.GetNursingManagement();
                        break;
                    case "GetPatientState":
                        this.GetPatientState();
                        break;
                    case "GetCatheterScore":
                        this.GetCatheterScore();
                        break;
                    case "AddRecordPressureSoresDiscussion":
                        this.AddRecordPressureSoresDiscussion();
                        break;
                    case "SavetransferDepartment":
                        this.SavetransferDepartment();
                        break;
                    case "GetTransferDepartmentByCardNo":
                        this.GetTransferDepartmentByCardNo();
                        break;


                }

            }
            catch (Exception ex)
            {
                // Every exception escaping an action ends here. It is logged with the concrete
                // class name and swallowed, so the client receives only what the action had sent
                // before the throw, which is usually nothing.
                ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }

        }

        /// <summary>
        /// 根据卡号获取转科信息
        /// </summary>
        public void GetTransferDepartmentByCardNo()
        {
            // The strSql builder is not used on this path. The card number is read from the
            // camel-case key "cardNo", whereas GetPressureSkinInjuryDataByCardNo reads "CARD_NO".
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);
            string  cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = bll.GetTransferDepartmentByCardNo(cardNo);

            // The resultNurse flag is "1" when the first table has at least one row and "0"
            // otherwise.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
            }
            // Unlike the catheter, patient-state and nursing-management lookups, the list is added
            // in both branches, so the page receives the table under "list" even when it is empty.
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 保存转部门
        /// </summary>
        public void SavetransferDepartment()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built before the try block. A transfer time that Convert.ToDateTime
            // cannot parse therefore throws outside the local catch and ends in the constructor's
            // logging catch, with no "notok" reply.
            Model.PRESSURE_SKIN_INJURY pressureSkin = GettransferDepartmentModel(ajaxGet);
            Transfer trans = new Transfer();
            // The BLL is given the same Transfer, and success is decided only after
            // trans.ExecuteAll runs. A false return from updateDepartmentRemark skips ExecuteAll
            // and rolls the Transfer back instead.
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL pressureSkinBLL = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(trans, hisDataObj);
            string result = string.Empty;
            try
            {
                bool b = pressureSkinBLL.updateDepartmentRemark(pressureSkin);
                if (b)
                {
                    // When the commit fails, result is set to "notok" and an exception is thrown
                    // on purpose. The catch below then runs RollbackTran, so a failed commit and
                    // any other error end on the same rollback path.
                    if (trans.ExecuteAll())
                    {
                        // The reply carries the card number after a comma. A card number of 123
                        // gives "ok,123".
                        result = "ok," + pressureSkin.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        //提交事务时程序错误的处理代码
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    trans.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                // Any exception here, including the one thrown for a failed commit, is caught
                // without logging. The Transfer is rolled back and the client is told "notok".
                trans.RollbackTran();
                result = "notok";
            }
            // The reply is sent after the try/catch, so once the model has been built the client
            // gets an answer on both the success path and the failure path.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);      

        }

        /// <summary>
        /// 获取Model实例
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.PRESSURE_SKIN_INJURY GettransferDepartmentModel(ZYXmlAjaxGet ajaxGet)
        {
            Model.PRESSURE_SKIN_INJURY model = new Model.PRESSURE_SKIN_INJURY();
            // The chosen transfer department goes into REPORT_DEPT_NAME; the model has no separate
            // target-department field on this path. Only the card number, remark and time are
            // filled besides it.
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("transferDepartment");
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            model.DEPARTMENT_REMARK = ajaxGet.GetTextValue("departmentRemark");
            string transferDepartmentTime = ajaxGet.GetTextValue("transferDepartmentTime");
            // An empty or missing time is stored as null. Any other text goes through
            // Convert.ToDateTime, which throws FormatException when it cannot parse the text.
            if (!string.IsNullOrEmpty(transferDepartmentTime))
            {
                model.TRANSFER_DEPARTMENT_TIME = Convert.ToDateTime(transferDepartmentTime);
            }
            else
            {
                model.TRANSFER_DEPARTMENT_TIME = null;
            }            
            return model;

        }

        /// <summary>
        /// 保存压疮讨论记录
        /// </summary>
        public void AddRecordPressureSoresDiscussion()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The discussion model is built outside the try, like the transfer model. An
            // unparseable discussion or track-record date is therefore only logged by the
            // constructor and produces no reply.
            Model.PRESSURE_SKIN_INJURY pressureSkin = GetRecordPressureSoresDiscussionModel(ajaxGet);
            Transfer trans = new Transfer();
            // Same commit pattern as SavetransferDepartment: the BLL works on the shared Transfer,
            // ExecuteAll commits only after AddRecordPressureSoresDiscussion returns true, and
            // every other outcome rolls back.
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL pressureSkinBLL = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(trans, hisDataObj);
            string result = string.Empty;
            try
            {
                bool b = pressureSkinBLL.AddRecordPressureSoresDiscussion(pressureSkin);
                if (b)
                {
                    if (trans.ExecuteAll())
                    {
                        // Success replies "ok," followed by the card number taken from the
                        // request's "cardNo" field.
                        result = "ok," + pressureSkin.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        //提交事务时程序错误的处理代码
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    trans.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                // Exceptions, including the one thrown above when the commit fails, are swallowed
                // after rollback. The page only sees "notok".
                trans.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取Model实例
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.PRESSURE_SKIN_INJURY GetRecordPressureSoresDiscussionModel(ZYXmlAjaxGet ajaxGet)
        {
            Model.PRESSURE_SKIN_INJURY model = new Model.PRESSURE_SKIN_INJURY();
            // The discussion time is optional. Empty text leaves DISCUSSION_TIME null, and other
            // text must be parseable by Convert.ToDateTime.
            string discussionTime = ajaxGet.GetTextValue("discussionTime");
            if (!string.IsNullOrEmpty(discussionTime))
            {
                model.DISCUSSION_TIME = Convert.ToDateTime(discussionTime);
            }
            else
            {
                model.DISCUSSION_TIME = null;
            }
            model.SPOT = ajaxGet.GetTextValue("spot");
            // The five values from nZero to nFour are copied as raw strings with no parsing or
            // range check.
            model.NZERO = ajaxGet.GetTextValue("nZero");
            model.NONE = ajaxGet.GetTextValue("nOne");
            model.NTWO = ajaxGet.GetTextValue("nTwo");
            model.NTHREE = ajaxGet.GetTextValue("nThree");
            model.NFOUR = ajaxGet.GetTextValue("nFour");
            model.PRESSURE_GROUP = ajaxGet.GetTextValue("pressureGroup");
            model.CAUSE_ANALYSIS = ajaxGet.GetTextValue("causeAnalysis");
            model.DISCUSSION = ajaxGet.GetTextValue("discussion");
            model.IMPROVEMENT = ajaxGet.GetTextValue("improvement");
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            // The track records come from GetTrackRecord, so this request must also carry
            // "tableObjectlength" and the indexed TrackRecord fields that method reads.
            model.TRACK_RECORD = GetTrackRecord(ajaxGet);
            return model;

        }

        /// <summary>
        /// 获取导管评分数据
        /// </summary>
        public void GetCatheterScore()
        {
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // No request values are read. The BLL is built with a Transfer, but this method never
            // calls ExecuteAll or RollbackTran on it.
            Transfer transs = new Transfer();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(transs, hisDataObj);

            DataSet ds = bll.GetCatheterScore();
            // An empty or missing first table replies "0" with no list. Otherwise it replies "1"
            // and includes the table as "list", so the page should read "list" only after checking
            // result.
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
        /// 获取患者状态数据
        /// </summary>
        public void GetPatientState()
        {
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer transs = new Transfer();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(transs, hisDataObj);

            // Same reply shape as GetCatheterScore: "0" alone when there are no rows, or "1" plus
            // the table under "list".
            DataSet ds = bll.GetPatientState();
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
        /// 获取护理管理数据
        /// </summary>
        public void GetNursingManagement()
        {
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer transs = new Transfer();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(transs, hisDataObj);

            // Same reply shape as the other lookup methods: result "0" when nothing is found,
            // otherwise "1" with the rows under "list".
            DataSet ds = bll.GetNursingManagement();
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
        /// 保存高危风险评估表
        /// </summary>
        public void AddPressureSkinInjuryDate()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The "Pressure" value is read twice. It is passed to the BLL here, and
            // GetHighRiskPressureUlcersModel reads it again as the report class that decides which
            // fields it fills.
            string parameter = ajaxGet.GetTextValue("Pressure");
            // The mapper never sets CARD_NO. The card number in the "ok," reply is whatever value
            // the model holds after AddPressureSkinInjuryDate returns.
            Model.PRESSURE_SKIN_INJURY pressureSkin = GetHighRiskPressureUlcersModel(ajaxGet);
            Transfer trans = new Transfer();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL pressureSkinBLL = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(trans, hisDataObj);
            string result = string.Empty;
            try
            {
                bool b = pressureSkinBLL.AddPressureSkinInjuryDate(pressureSkin, parameter);
                if (b)
                {
                    // ExecuteAll commits what the BLL queued on the shared Transfer. When it
                    // returns false, the throw below leads to the catch, which rolls back and
                    // sends "notok".
                    if (trans.ExecuteAll())
                    {
                        result = "ok," + pressureSkin.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        //提交事务时程序错误的处理代码
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    trans.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                trans.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 修改高危风险评估表
        /// </summary>
        public void UpdatePressureSkinInjuryData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Model.PRESSURE_SKIN_INJURY pressureSkin = GetHighRiskPressureUlcersModel(ajaxGet);
            // CARD_NO is assigned after mapping because the mapper leaves it unset. The update
            // relies on it to reach the existing card, and it is also echoed in the "ok," reply.
            pressureSkin.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            // The auditor opinion and auditor name are read only on the update path. A new card
            // saved through AddPressureSkinInjuryDate carries neither.
            pressureSkin.ADITOR_OPTION = ajaxGet.GetTextValue("AditorOption");
            pressureSkin.ADITOR = ajaxGet.GetTextValue("aditor");
            string parameter = ajaxGet.GetTextValue("Pressure");
            Transfer trans = new Transfer();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL pressureSkinBLL = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(trans, hisDataObj);
            string result = string.Empty;
            try
            {
                // Same pattern as saving: a false result from the BLL rolls back without trying to
                // commit, and a true result still depends on ExecuteAll.
                bool b = pressureSkinBLL.UpdatePressureSkinInjuryData(pressureSkin, parameter);
                if (b)
                {
                    if (trans.ExecuteAll())
                    {
                        result = "ok,"+ pressureSkin.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        //提交事务时程序错误的处理代码
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    trans.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e)
            {
                trans.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 根据卡号获取压力性损伤数据
        /// </summary>
        public void GetPressureSkinInjuryDataByCardNo()
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL nursebll = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            ZYBLL.PressureSkinInjuryChild.PressureSkinInjuryChildBLL pressureChild = new ZYBLL.PressureSkinInjuryChild.PressureSkinInjuryChildBLL(hisDataObj);
            // Four lookups are made for the same card number: the main card, the nurse track
            // remarks, and the in-hospital and out-of-hospital injury sites. Only the first three
            // are added to the reply.
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = bll.GetPressureSkinInjuryDataByCardNo(cardNo);
            DataSet dsNurse = nursebll.GetNurseTrackRemarkDataList(cardNo);
            DataSet dsPressureChild = pressureChild.GetPressureSkinInjurySite(cardNo);
            DataSet dsPoutPressureChild = pressureChild.GetPOutressureSkinInjurySite(cardNo);
            // The "0" flags are sent when the main card has no rows or the site query returned no
            // table. A card with rows and an empty site table still takes the "1" branch and sends
            // an empty ChildSite table.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0 || dsPressureChild == null || dsPressureChild.Tables[0] == null)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
                // ChildSite is a text "0" here but a table in the other branch, so the page has to
                // accept both forms under the same name.
                ajaxSend.AddTextParam("ChildSite", "0");

            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
                // The nurse remarks are sent only together with the "1" flag. The main card table
                // is sent in both branches just below.
                ajaxSend.AddCollectParam("listNurse", dsNurse.Tables[0]);
                ajaxSend.AddCollectParam("ChildSite", dsPressureChild.Tables[0]);
            }
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);
            ZYBLL.ProcessPage.ProcessPageBLL processPageBll = new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
            // personcode receives the mapped department code but is not read again in this method;
            // the filter below is built only from the login permission, the login names and the
            // request fields.
            string personcode = "";
            ZYHISModel.User loginUser = LoginUser;
            string LoginUserCode = loginUser.UserCode;
            string LoginUserName = loginUser.UserName;
            string NurseModel = ajaxGet.GetTextValue("NurseModel");
            //读取ajax的excelColumns的数据
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            string deptcode = processPageBll.GetDeptMaoppingHarm(LoginUserCode);
            if (!string.IsNullOrEmpty(deptcode))
            {
                personcode = deptcode;
            }
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string source = ajaxGet.GetTextValue("source");
            string loginPermissionId = LoginPermissionId;
            string deptName = LoginDeptName;//当前登录科室名称
            if (!string.IsNullOrEmpty(beginDate))//开始时间
            {
                // Each clause starts with " AND ", so the BLL must append the fragment after a
                // WHERE condition of its own. The parsed date is inserted as text from DateTime's
                // default ToString, so the Oracle mask 'yyyy-mm-dd hh24:mi:ss' only matches when
                // the server culture formats dates that way.
                strSql.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(beginDate) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(endDate))//结束时间
            {
                // One day is added and compared with strict less-than, which makes the end date
                // inclusive. An end date of day D becomes REPORT_DATE < midnight of D+1, so every
                // report made during day D is included.
                strSql.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(endDate).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // NurseModel "3" skips the permission restriction entirely. Every other value,
            // including empty, applies the rules below.
            if (NurseModel != "3")
            {
                // Permission ids 10, 9 and 2 add no restriction. Id 7 limits results to the login
                // department's name. Any other id, for example 5, limits results to cards whose
                // REPROTER equals the login user name.
                if (loginPermissionId == "10" || loginPermissionId == "9" || loginPermissionId == "2")//信息科登陆 和 护理部登录 不做限制
                {

                }
                else if (loginPermissionId == "7")
                {
                    // Quotes in the department name are doubled by EscapeSql, so the value stays
                    // inside the quoted literal. A name such as a'b becomes a''b.
                    strSql.Append(" AND A.REPORT_DEPT_NAME ='" + EscapeSql(deptName) + "'");
                }
                else
                {
                    strSql.Append(" AND A.REPROTER ='" + EscapeSql(LoginUserName) + "'");
                }
            }

            string deptNames = ajaxGet.GetTextValue("personDeptName");//查询时界面选择的科室
            if (!string.IsNullOrEmpty(deptNames) && deptNames != "")
            {
                // The department picked on the screen is ANDed with the permission clause. A
                // permission-7 user who picks another department therefore narrows the results to
                // both names, which can match nothing.
                strSql.Append(" AND A.REPORT_DEPT_NAME='" + EscapeSql(deptNames) + "' ");
            }

            string vests = ajaxGet.GetTextValue("conversion");//界面查询类型类型
            if (!string.IsNullOrEmpty(vests) && vests != "")
            {
                strSql.Append(" AND A.VESTS='" + EscapeSql(vests) + "' ");
            }
            
            string position = ajaxGet.GetTextValue("position");//发生部位
            if (!string.IsNullOrEmpty(position) && position != "")
            {
                // This filter is on alias B, the site table, unlike the other A-table clauses. The
                // same raw position is also passed separately to SearchPressureSkinInjuryData.
                strSql.Append(" AND B.PRESSURE_SKIN_SITE='" + EscapeSql(position) + "' ");
            }
            
            string assessmentLevel = ajaxGet.GetTextValue("assessmentLevel");//评定等级
            if (!string.IsNullOrEmpty(assessmentLevel) && assessmentLevel != "")
            {
                strSql.Append(" AND A.ASSESS_LEVEL='" + EscapeSql(assessmentLevel) + "'");
            }
            
            string patName = ajaxGet.GetTextValue("patName");//患者名
            if (!string.IsNullOrEmpty(patName) && patName != "")
            {
                // The patient name is matched as a substring with LIKE '%...%'. Only quotes are
                // escaped, so % or _ typed by the user still act as wildcards.
                strSql.Append(" AND A.PAT_NAME LIKE '%" + EscapeSql(patName) + "%' ");
            }
            
            string shenhe = ajaxGet.GetTextValue("Shenhe");//界面审核
            if (!string.IsNullOrEmpty(shenhe) && shenhe != "")
            {
                strSql.Append(" AND A.ADITOR_OPTION = '" + EscapeSql(shenhe) + "' ");
            }

            // The first table of the result is sent to the page as JSON text under "list". The
            // same table is kept in the static export field.
            DataSet ds = bll.SearchPressureSkinInjuryData(strSql.ToString(), source, position);
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(ds.Tables[0]));

            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 作废
        /// </summary>
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);
            // The card number text is passed to the BLL unchanged, so any separator for several
            // cards is the BLL's concern. The reply is plain "ok" or "notok" with no card number.
            string str_cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool b = bll.CancelPressureSkinInjuryData(str_cardNo);
            ajaxSend.AddTextParam("result", b ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 预览页面
        /// </summary>
        public void ReviewPage()
        {

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The preview model is built with the same mapper as save and update but is never
            // written to the database. It is only cached for the page to fetch.
            Model.PRESSURE_SKIN_INJURY pressureSkin = GetHighRiskPressureUlcersModel(ajaxGet);
            if (pressureSkin != null)
            {
                // The GUID in "N" format adds 32 hex characters to the timestamp, which keeps two
                // previews started at the same moment from sharing a cache key.
                string key = DateTime.Now.ToString("yyyyMMddHHmmsss") + Guid.NewGuid().ToString("N");
                // The entry has an absolute expiry of 30 seconds and no sliding renewal.
                // NotRemovable keeps memory pressure from evicting it early, so the preview page
                // has 30 seconds to fetch it by the key.
                System.Web.HttpRuntime.Cache.Add(key, pressureSkin, null, DateTime.Now.AddSeconds(30), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                // The key is returned after "ok,", so the page splits on the first comma to get
                // the key.
                ajaxSend.AddTextParam("result", "ok," + key);
            }
            else
            {
                ajaxSend.AddTextParam("result", "notok");
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 批量修改状态
        /// </summary>
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            // An empty or missing CARD_STATE becomes the -1 marker. Non-numeric text throws
            // FormatException here, before the try, and is only logged by the constructor.
            decimal CARD_STATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));

            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);

            string result = "notok";
            try
            {
                // -1 short-circuits the condition, so the BLL is not called and the reply stays
                // "notok". Any exception from UpdateCardState is swallowed by the empty catch
                // below, which also leaves "notok". The third argument is always an empty string.
                if (CARD_STATE != -1 && bll.UpdateCardState(CARD_NO, CARD_STATE, ""))
                {
                    result = "ok";
                }
            }
            catch (Exception e)
            {
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 查询压疮新品发生数量数据
        /// </summary>
        public void SelectSkinNewqData()
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);

            // dateType "1" filters on RPT_DATE and "2" on PAT_HAPPEN_DATE. Any other value adds no
            // date filter, even when begin and end dates are supplied.
            string dateType = ajaxGet.GetTextValue("dateType"); /*时间类型：1为上报时间，2为发生时间*/
            string cardStatus = ajaxGet.GetTextValue("cardStatus");//卡片状态
            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string RptCardType = ajaxGet.GetTextValue("ReportCardType");

            if (dateType == "1")
            {
                if (!string.IsNullOrEmpty(beginDate))//开始时间
                {
                    strSql.Append(" AND RPT_DATE>=to_date('" + Convert.ToDateTime(beginDate) + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(endDate))//结束时间
                {
                    // Like the search, the end date is pushed one day forward with strict
                    // less-than, so the whole end day is included.
                    strSql.Append(" AND RPT_DATE<to_date('" + Convert.ToDateTime(endDate).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else if (dateType == "2")
            {
                if (!string.IsNullOrEmpty(beginDate))//开始时间
                {
                    strSql.Append(" AND PAT_HAPPEN_DATE>=to_date('" + Convert.ToDateTime(beginDate) + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(endDate))//结束时间
                {
                    strSql.Append(" AND PAT_HAPPEN_DATE<to_date('" + Convert.ToDateTime(endDate).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            decimal cardStatusValue;
            // The status is concatenated without quotes, but only after decimal.TryParse accepts
            // it. A value of "2" adds " AND STATUS=2 ", while "x" adds no status filter at all.
            if (!string.IsNullOrEmpty(cardStatus) && decimal.TryParse(cardStatus, out cardStatusValue))//卡片状态
            {
                strSql.Append(" AND STATUS=" + cardStatus + " ");
            }

            if (!string.IsNullOrEmpty(RptCardType))
            {
                // The clauses use unaliased columns, unlike SearchEventData, so they must suit
                // whatever single-table query SelectSkinNewqData wraps them in.
                strSql.Append(" AND RPT_CLASS='" + EscapeSql(RptCardType) + "' ");
            }

            DataSet ds = bll.SelectSkinNewqData(strSql.ToString());
            // Here the export columns are stored after the query, so a failed query leaves both
            // static fields as cleared by the constructor.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Reads "reportCardId", fetches the patient details for that report card and sends the
        /// first table as "list". There is no empty check and no result flag, so an empty table is
        /// sent as it is.
        /// </summary>
        public void GetPatMessageByRptId()
        {
            StringBuilder strSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL bll = new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(hisDataObj);
            string rptId = ajaxGet.GetTextValue("reportCardId");
            DataSet ds = bll.GetPatMessageByRptId(rptId);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取Model实例
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.PRESSURE_SKIN_INJURY GetHighRiskPressureUlcersModel(ZYXmlAjaxGet ajaxGet)
        {
            // "Pressure" is the report class; the values "1", "2" and "6" have their own branches
            // below, and every other value takes the default branch. "Version" selects a second
            // set of fields after that.
            string rptClass = ajaxGet.GetTextValue("Pressure");
            Model.PRESSURE_SKIN_INJURY model = new Model.PRESSURE_SKIN_INJURY();
            string statusss = ajaxGet.GetTextValue("CardState");
            // "SaveNotSubmit" maps to ReportCardState.SAVEANDSUBMIT and "Submit" to
            // ReportCardState.SUBMIT. Any other CardState, including empty, leaves
            // REPORT_CARD_STATE at the model's default value.
            if (statusss == "SaveNotSubmit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.SAVEANDSUBMIT);
            }
            else if (statusss == "Submit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.SUBMIT);
            }
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            // The patient department id is read from the "reportDeptId" key, while the department
            // name comes from "patDeptName".
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("reportDeptId");
            model.PAT_SEXNAME = ajaxGet.GetTextValue("patSex");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");
            model.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");
            model.REPROTER = ajaxGet.GetTextValue("Reporter");
            model.PAT_STATUS = ajaxGet.GetTextValue("patStatusTs");
            model.OTHER_PAT_STATUS = ajaxGet.GetTextValue("OtherpatStatusTs");
            model.PAT_STATUS_OPREATE = ajaxGet.GetTextValue("patStatusOpreate");
            // Every optional date in this mapper follows the same rule: empty text gives null, and
            // other text must be parseable by Convert.ToDateTime or the whole mapping throws.
            string reportDate = ajaxGet.GetTextValue("ReportDate");
            if (!string.IsNullOrEmpty(reportDate))
            {
                model.REPORT_DATE = Convert.ToDateTime(reportDate);
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.NORTON_GRADE = ajaxGet.GetTextValue("NortonGrade");
            // The request keys spelled "Plssure..." must match the page's field names exactly. A
            // corrected spelling on only one side would leave these properties empty.
            model.PRESSURE_ULCERS_SOURCE = ajaxGet.GetTextValue("PlssureUlcersSource");
            model.PRESSURE_ULCERS_SOURCE_OUT = ajaxGet.GetTextValue("PlssureUlcersSourceOut");
            model.PRESSURE_ULCERS_SOURCE_DEPT = ajaxGet.GetTextValue("PlssureUlcersSourceDept");
            string plssureUlcersDate = ajaxGet.GetTextValue("PlssureUlcersDate");
            if (!string.IsNullOrEmpty(plssureUlcersDate))
            {
                model.PRESSURE_ULCERS_DATE = Convert.ToDateTime(plssureUlcersDate);
            }
            else
            {
                model.PRESSURE_ULCERS_DATE = null;
            }
            model.PRESSURE_ULCERS_SITE_OF_MANY = ajaxGet.GetTextValue("PlssureUlcersSiteOfMany");
            model.REASON_ANALYSIS = ajaxGet.GetTextValue("ReasonAnalysis");
            model.OTHER_REASON_ANALYSIS = ajaxGet.GetTextValue("OtherReasonAnalysis");
            model.VESTS = ajaxGet.GetTextValue("Vests");
            model.REPOREER_USER_ID = ajaxGet.GetTextValue("userSysId");
            // The track records are mapped for every report class and version, so every form
            // posting here must send "tableObjectlength".
            model.TRACK_RECORD = GetTrackRecord(ajaxGet);
            model.DECLARE_PRESSURE = ajaxGet.GetTextValue("IsOrPressureSores");
            model.EXPECTED = ajaxGet.GetTextValue("expected");
            string patInhosTime = ajaxGet.GetTextValue("patInhosTime");
            if (!string.IsNullOrEmpty(patInhosTime))
            {
                model.PAT_IN_HOS_TIME = Convert.ToDateTime(patInhosTime);
            }
            else
            {
                model.PAT_IN_HOS_TIME = null;
            }
            model.NURSE_LEVEL = ajaxGet.GetTextValue("NurseLevel");
            // The deal fields are read here for every class. Class "1" reads the same two keys
            // again below, which gives the same values.
            model.DEAL_PRESSURE = ajaxGet.GetTextValue("DealPressure");
            model.OTHER_DEAL_PRESSURE = ajaxGet.GetTextValue("OtherDealPressure");

            // The death or discharge fields and the analysis signatures are always cleared by this
            // mapper, so a save or update through it stores them as empty or null.
            model.PAT_DEATHOROUTHOS = "";
            model.ANALY_NURSE = "";
            model.ANALY_HEADNURSE = "";
            model.DEATH_OROUTTIME = null;


            // Class "1" reads the stealth, surrounding-skin, stage and treatment fields. Class "2"
            // reads the prevention, family and signing fields and blanks the assessment fields.
            // Class "6" reads the treatment opinion plus the assessment fields. Every other class
            // reads the assessment fields and the reporting department.
            if (rptClass == "1")
            {
                model.STEALTH_SAID = ajaxGet.GetTextValue("StealthSaid");
                model.SURROUDING_SKIN = ajaxGet.GetTextValue("SurroudingSkin");
                model.OTHER_SURROUDING_SKIN = ajaxGet.GetTextValue("OtherSurroudingSkin");
                model.STAGES = ajaxGet.GetTextValue("Stages");
                model.TREAT_PRESSURE = ajaxGet.GetTextValue("TreatPressure");
                model.OTHER_TREAT_PRESSURE = ajaxGet.GetTextValue("OtherTreatPressure");
                model.DEAL_PRESSURE = ajaxGet.GetTextValue("DealPressure");
                model.OTHER_DEAL_PRESSURE = ajaxGet.GetTextValue("OtherDealPressure");
                model.STEALTH_SAID_AREA = ajaxGet.GetTextValue("StealthSaidArea");
                model.STEALTH_SAID_ARE = ajaxGet.GetTextValue("StealthSaidAre");
                model.PRESSURE_ULCERS_SITE = ajaxGet.GetTextValue("PlssureUlcersSite");
            }
            else if (rptClass == "2")
            {
                model.PREVENT_STEP = ajaxGet.GetTextValue("PreventStep");
                model.LOCAL_TREATMENT = ajaxGet.GetTextValue("LocalTreatment");
                model.FAMILY_NAME = ajaxGet.GetTextValue("FamilyName");
                model.RELATIONSHIP_PATIENTS = ajaxGet.GetTextValue("RelationshipPatients");
                string signDate = ajaxGet.GetTextValue("SignDate");
                if (!string.IsNullOrEmpty(signDate))
                {
                    model.SIGN_DATE = Convert.ToDateTime(signDate);
                }
                else
                {
                    model.SIGN_DATE = null;
                }
                // Class "2" has no assessment section, so these are blanked rather than left at
                // the model defaults.
                model.IS_ASSESS = "";
                model.ASSESS_TOOLS = "";
                model.OTHER_TOOLS = "";
                model.ASSESS_LEVEL = "";
                model.ASSESS_TIME = "";
                model.LAST_ASSESS_LEVEL = "";
                model.IS_OR_PRESSURE_SORES = "";
            }
            else if (rptClass == "6")
            {
                model.WHETHER_TREAT = ajaxGet.GetTextValue("WhetherTreat");
                model.TREAT_OPNION = ajaxGet.GetTextValue("TreatOpnion");
                model.IS_ASSESS = ajaxGet.GetTextValue("IsAssess");
                model.ASSESS_TOOLS = ajaxGet.GetTextValue("AssessTools");
                model.OTHER_TOOLS = ajaxGet.GetTextValue("otherTools");
                model.ASSESS_LEVEL = ajaxGet.GetTextValue("AssessLevel");
                model.ASSESS_TIME = ajaxGet.GetTextValue("AssessTime");
                model.LAST_ASSESS_LEVEL = ajaxGet.GetTextValue("LastAssessLevel");
            }
            else
            {
                model.IS_ASSESS = ajaxGet.GetTextValue("IsAssess");
                model.ASSESS_TOOLS = ajaxGet.GetTextValue("AssessTools");
                model.OTHER_TOOLS = ajaxGet.GetTextValue("otherTools");
                model.ASSESS_LEVEL = ajaxGet.GetTextValue("AssessLevel");
                model.ASSESS_TIME = ajaxGet.GetTextValue("AssessTime");
                model.LAST_ASSESS_LEVEL = ajaxGet.GetTextValue("LastAssessLevel");
                // Only the default branch sets REPORT_DEPT_NAME, from "hidDeptName". The same key
                // also fills TRANSFER_DEPARTMENT at the end of this method for every class.
                model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("hidDeptName");
            }

            // The in-hospital and out-of-hospital site lists are built for every class except "1"
            // and "3". For those two, ULCER_SITE and OUT_ULCER_SITE keep the model's defaults, and
            // the site count keys are not read.
            if (rptClass != "1" && rptClass != "3")
            {
                model.ULCER_SITE = GetUlcerSite(ajaxGet);
                model.OUT_ULCER_SITE = GetOutUlcerSite(ajaxGet);
            }

            // The version block runs after the class block, so its assignments win. "ObtaRa" fills
            // the sign-off fields. "JalleNor" fills its own fields and blanks most others. Any
            // version other than "LanviZo", including empty, blanks the JalleNor and ObtaRa
            // fields. "LanviZo" changes none of them.
            string version = ajaxGet.GetTextValue("Version");
            if (version == "ObtaRa")
            {
                model.LOCAL_TREATMENT_HJ = ajaxGet.GetTextValue("LocalTreatmentHJ");
                model.OTHER_LOCAL_TREATMENT_HJ = ajaxGet.GetTextValue("OtherLocalTreatmentHJ");
                model.QC_LOCAL_TREATMENT_HJ = ajaxGet.GetTextValue("QCLocalTreatmentHJ");
                model.QC_OTHER_LOCAL_TREATMENT_HJ = ajaxGet.GetTextValue("QCOtherLocalTreatmentHJ");
                model.HEAD_NAME = ajaxGet.GetTextValue("HeadName");
                model.VERSION = version;
                model.ELIGIBILITY = ajaxGet.GetTextValue("eligibility");
                // For "ObtaRa", WHETHER_TREAT and TREAT_OPNION are read here whatever the class,
                // which overwrites the values from the class "6" branch with the same keys.
                model.WHETHER_TREAT = ajaxGet.GetTextValue("WhetherTreat");
                model.TREAT_OPNION = ajaxGet.GetTextValue("TreatOpnion");
                model.GROUP_SIGN = ajaxGet.GetTextValue("groupSign");
                model.ELIGIBILITY_NURSE = ajaxGet.GetTextValue("eligibilityNurse");
                model.NURSING_SIGN = ajaxGet.GetTextValue("NursingSign");
                model.OUT_COME = ajaxGet.GetTextValue("outcome");
                model.HIGH_PRESSURE_OUT_COME = ajaxGet.GetTextValue("HighPressureOutcome");
                model.PRECLIPACH = ajaxGet.GetTextValue("Preclipach");
                string preclipachDate = ajaxGet.GetTextValue("PreclipachDate");
                if (!string.IsNullOrEmpty(preclipachDate))
                {
                    model.PRECLIPACH_DATE = Convert.ToDateTime(preclipachDate);
                }
                else
                {
                    model.PRECLIPACH_DATE = null;
                }

                // Each of the three signing dates is optional: empty text stores null, and other
                // text is parsed with Convert.ToDateTime.
                string nursingSignDate = ajaxGet.GetTextValue("NursingSignDate");
                if (!string.IsNullOrEmpty(nursingSignDate))
                {
                    model.NURSING_SIGN_DATE = Convert.ToDateTime(nursingSignDate);
                }
                else
                {
                    model.NURSING_SIGN_DATE = null;
                }
                string groupSignDate = ajaxGet.GetTextValue("groupSignDate");
                if (!string.IsNullOrEmpty(groupSignDate))
                {
                    model.GROUP_SIGN_DATE = Convert.ToDateTime(groupSignDate);
                }
                else
                {
                    model.GROUP_SIGN_DATE = null;
                }
            }
            else if (version == "JalleNor")
            {
                model.VERSION = version;
                model.SIZES = ajaxGet.GetTextValue("Sizes");
                // These re-read keys that some class branches also read, such as IsAssess and
                // Stages. The blanking further down then clears ASSESS_TOOLS, ASSESS_LEVEL and
                // related fields even when the class branch had filled them.
                model.IS_ASSESS = ajaxGet.GetTextValue("IsAssess");
                model.STAGES = ajaxGet.GetTextValue("Stages");
                model.STEALTH_SAID_AREA = ajaxGet.GetTextValue("StealthSaidArea");
                model.STEALTH_SAID_ARE = ajaxGet.GetTextValue("StealthSaidAre");
                model.STEALTH_SAID = ajaxGet.GetTextValue("StealthSaid");
                model.SEVERE_PATIENTS = ajaxGet.GetTextValue("severePatients");
                model.EXCLUDED_CASES = ajaxGet.GetTextValue("excludedCases");
                model.IS_TRUE = ajaxGet.GetTextValue("isTrue");
                model.IS_TRUE_OHTER = ajaxGet.GetTextValue("isTrueOhter");
                model.THE_CAPA = ajaxGet.GetTextValue("theCapa");
                model.THE_CAPA_OTHER = ajaxGet.GetTextValue("theCapaOhter");
                model.NATURE_JUDGEMENT = ajaxGet.GetTextValue("natureJudgement");
                model.NURSE_RECORD = ajaxGet.GetTextValue("NurseRecord");
                model.NURSE_RECORD_REASON = ajaxGet.GetTextValue("NurseRecodReason");
                model.CURRENT_SITUATION = ajaxGet.GetTextValue("CurrentSituation");
                model.SUGGESTION = ajaxGet.GetTextValue("suggestion");
                model.OTHER_CHARACTER = ajaxGet.GetTextValue("Othercharacter");
                model.GROUP_SIGN_QX = ajaxGet.GetTextValue("groupSignQx");
                // JalleNor also reads the single ulcer site with its "other" text, on top of any
                // site lists built above.
                model.PRESSURE_ULCERS_SITE = ajaxGet.GetTextValue("PlssureUlcersSite");
                model.OTHER_PRESSURE_ULCERS_SITE = ajaxGet.GetTextValue("OtherPlssureSite");
                model.EVALUATION = ajaxGet.GetTextValue("evaluation");
                model.PLSSUREULCERS_DEPTS = ajaxGet.GetTextValue("PlssureUlcersDepts");
                model.HEAD_NURSE = ajaxGet.GetTextValue("headNurse");
                // The master signature is held as a date: empty text stores null, and other text
                // is parsed.
                string masterSignature = ajaxGet.GetTextValue("masterSignature");
                if (!string.IsNullOrEmpty(masterSignature))
                {
                    model.MASTER_SIGNATURE = Convert.ToDateTime(masterSignature);
                }
                else
                {
                    model.MASTER_SIGNATURE = null;
                }

                model.HEAD_NAMETWO = ajaxGet.GetTextValue("headNameTwo");
                string groupSignDateQx = ajaxGet.GetTextValue("groupSignDateQxTwo");
                if (!string.IsNullOrEmpty(groupSignDateQx))
                {
                    model.GROUPSIGNDATE_TWO = Convert.ToDateTime(groupSignDateQx);
                }
                else
                {
                    model.GROUPSIGNDATE_TWO = null;
                }
                model.HEADNURSE_TWO = ajaxGet.GetTextValue("HeadNurseTwo");
                string groupSignDateQxThree = ajaxGet.GetTextValue("groupSignDateQxThree");
                if (!string.IsNullOrEmpty(groupSignDateQxThree))
                {
                    model.GROUPSIGNDATEQX_THREE = Convert.ToDateTime(groupSignDateQxThree);
                }
                else
                {
                    model.GROUPSIGNDATEQX_THREE = null;
                }
                // The fields owned by other classes and versions are blanked so that a JalleNor
                // card stores none of them. This includes every ObtaRa sign-off field and their
                // dates.
                model.OTHER_DESCRIPTION = "";
                model.PRESSURE_SKIN_CHILD_CARD_NO = "";
                model.TREAT_PRESSURE = "";
                model.OTHER_TREAT_PRESSURE = "";
                model.SURROUDING_SKIN = "";
                model.OTHER_SURROUDING_SKIN = "";
                model.ASSESS_TOOLS = "";
                model.OTHER_TOOLS = "";
                model.ASSESS_LEVEL = "";
                model.ASSESS_TIME = "";
                model.LAST_ASSESS_LEVEL = "";
                model.IS_OR_PRESSURE_SORES = "";
                model.PREVENT_STEP = "";
                model.LOCAL_TREATMENT = "";
                model.FAMILY_NAME = "";
                model.RELATIONSHIP_PATIENTS = "";
                model.SIGN_DATE = null;
                model.LOCAL_TREATMENT_HJ = "";
                model.OTHER_LOCAL_TREATMENT_HJ = "";
                model.QC_LOCAL_TREATMENT_HJ = "";
                model.QC_OTHER_LOCAL_TREATMENT_HJ = "";
                model.HEAD_NAME = "";
                model.ELIGIBILITY = "";
                model.WHETHER_TREAT = "";
                model.TREAT_OPNION = "";
                model.GROUP_SIGN = "";
                model.ELIGIBILITY_NURSE = "";
                model.NURSING_SIGN = "";
                model.OUT_COME = "";
                model.HIGH_PRESSURE_OUT_COME = "";
                model.PRECLIPACH = "";
                model.GROUP_SIGN_DATE = null;
                model.NURSING_SIGN_DATE = null;
                model.PRECLIPACH_DATE = null;
            }
            else if (version != "LanviZo")
            {
                // The JalleNor-only fields are blanked for every version other than JalleNor and
                // LanviZo.
                model.SEVERE_PATIENTS = "";
                model.EXCLUDED_CASES = "";
                model.IS_TRUE = "";
                model.IS_TRUE_OHTER = "";
                model.THE_CAPA = "";
                model.THE_CAPA_OTHER = "";
                model.NATURE_JUDGEMENT = "";
                model.NURSE_RECORD = "";
                model.NURSE_RECORD_REASON = "";
                model.CURRENT_SITUATION = "";
                model.SUGGESTION = "";
                model.OTHER_CHARACTER = "";
                model.GROUP_SIGN_QX = "";
                // Each date here is held in a local empty string, so the null branch is taken
                // every time and the field ends up null.
                string groupSignDateQx = "";
                if (!string.IsNullOrEmpty(groupSignDateQx))
                {
                    model.GROUP_SIGN_DATEQX = Convert.ToDateTime(groupSignDateQx);
                }
                else
                {
                    model.GROUP_SIGN_DATEQX = null;
                }
                model.EVALUATION = "";
                // The ObtaRa fields are blanked as well, which clears any treatment opinion that
                // class "6" read above.
                model.ELIGIBILITY = "";
                model.WHETHER_TREAT = "";
                model.TREAT_OPNION = "";
                model.GROUP_SIGN = "";
                model.ELIGIBILITY_NURSE = "";
                model.NURSING_SIGN = "";
                model.OUT_COME = "";
                model.HIGH_PRESSURE_OUT_COME = "";
                model.PRECLIPACH = "";
                string preclipachDate = "";
                if (!string.IsNullOrEmpty(preclipachDate))
                {
                    model.PRECLIPACH_DATE = Convert.ToDateTime(preclipachDate);
                }
                else
                {
                    model.PRECLIPACH_DATE = null;
                }
                string nursingSignDate = "";
                if (!string.IsNullOrEmpty(nursingSignDate))
                {
                    model.NURSING_SIGN_DATE = Convert.ToDateTime(nursingSignDate);
                }
                else
                {
                    model.NURSING_SIGN_DATE = null;
                }
                string groupSignDate = "";
                if (!string.IsNullOrEmpty(groupSignDate))
                {
                    model.GROUP_SIGN_DATE = Convert.ToDateTime(groupSignDate);
                }
                else
                {
                    model.GROUP_SIGN_DATE = null;
                }
                // "PelvoZa" keeps its version name. Any other version reaching this branch,
                // including a missing one, is stored with an empty VERSION.
                if (version == "PelvoZa")
                {
                    model.VERSION = "PelvoZa";
                }
                else
                {
                    model.VERSION = "";
                }
                string groupSignDates = "";
                if (!string.IsNullOrEmpty(groupSignDates))
                {
                    model.GROUP_SIGN_DATE = Convert.ToDateTime(groupSignDates);
                }
                else
                {
                    model.GROUP_SIGN_DATE = null;
                }
                string groupSignDateQxThree = "";
                if (!string.IsNullOrEmpty(groupSignDateQxThree))
                {
                    model.GROUPSIGNDATEQX_THREE = Convert.ToDateTime(groupSignDateQxThree);
                }
                else
                {
                    model.GROUPSIGNDATEQX_THREE = null;
                }
                // The remaining JalleNor signing fields are cleared, so this branch leaves every
                // JalleNor field empty or null.
                model.HEADNURSE_TWO = "";
                model.SIZES = "";
                string groupSignDateQx1 = "";
                if (!string.IsNullOrEmpty(groupSignDateQx1))
                {
                    model.GROUPSIGNDATE_TWO = Convert.ToDateTime(groupSignDateQx1);
                }
                else
                {
                    model.GROUPSIGNDATE_TWO = null;
                }
                model.HEAD_NAMETWO = "";
                string masterSignature = "";
                if (!string.IsNullOrEmpty(masterSignature))
                {
                    model.MASTER_SIGNATURE = Convert.ToDateTime(masterSignature);
                }
                else
                {
                    model.MASTER_SIGNATURE = null;
                }
                model.HEAD_NURSE = "";
                model.PLSSUREULCERS_DEPTS = "";
            }
            // The source, damage, cause and audit-signature fields are read for every class and
            // version.
            model.PLSSURE_ULCERS_SOURCE_IN = ajaxGet.GetTextValue("plssureUlcersSourceIn");
            model.PLSSURE_ULCERS_SOURCEIN_OTHER = ajaxGet.GetTextValue("plssureUlcersSourceInOther");
            model.PLSSURE_ULCERS_SOURCEOUT_OTHER = ajaxGet.GetTextValue("PlssureUlcersSourceOutOther");
            model.DAMAGE_DAY = ajaxGet.GetTextValue("damageDay");
            model.BRIEF_INTRODUCTION = ajaxGet.GetTextValue("briefIntroduction");
            model.CAUSE_PRESSURE = ajaxGet.GetTextValue("causePressure");
            // The audit sign date follows the optional-date rule: empty gives null, and other text
            // must parse.
            string AditorSignDate = ajaxGet.GetTextValue("AditorSignDate");
            if (!string.IsNullOrEmpty(AditorSignDate))
            {
                model.ADITOR_SIGNDATE = Convert.ToDateTime(AditorSignDate);
            }
            else
            {
                model.ADITOR_SIGNDATE = null;
            }
            model.ADITORSIGN = ajaxGet.GetTextValue("AditorSign");
            // TRANSFER_DEPARTMENT comes from the same "hidDeptName" key that the default class
            // branch uses for REPORT_DEPT_NAME.
            model.TRANSFER_DEPARTMENT = ajaxGet.GetTextValue("hidDeptName");

            return model;
        }
        /// <summary>
        /// 获取跟踪记录
        /// </summary>
        /// <param name="ajaxGet">接收前台传过来的数据</param>
        /// <returns></returns>
        public IList<Model.NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.NURSE_TRACK_REMARK> syn = new List<Model.NURSE_TRACK_REMARK>();

            // The row count comes from "tableObjectlength". If GetTextValue yields null,
            // Convert.ToDecimal returns 0 and the list is empty; empty or non-numeric text throws
            // FormatException and fails the whole mapping.
            decimal trackRecordLength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));
            // The int index is compared with the decimal count. A count of "2" reads the suffixes
            // 0 and 1, for example TrackRecordDateTime0 and TrackRecordDateTime1.
            for (int i = 0; i < trackRecordLength; i++)
            {
                Model.NURSE_TRACK_REMARK model = new Model.NURSE_TRACK_REMARK();
                // An empty or null date gives a null REMARK_DATE. Any other text must be parseable
                // by Convert.ToDateTime.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    model.REMARK_DATE = null;
                }
                else
                {
                    model.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                model.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                model.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The remarker's system id is always empty here; only the name from
                // "TrackRecordName" plus the index is kept.
                model.REMARKER_SYS_ID = "";
                syn.Add(model);
            }
            return syn;
        }
        /// <summary>
        /// 获取院内压疮部位
        /// </summary>
        /// <param name="ajaxGet">接收前台传过来的数据</param>
        /// <returns></returns>
        public IList<Model.PRESSURE_SKIN_INJURY_CHILD> GetUlcerSite(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.PRESSURE_SKIN_INJURY_CHILD> syn = new List<Model.PRESSURE_SKIN_INJURY_CHILD>();

            // The site count comes from "tableObjectlengthSite" under the same rules as the
            // track-record count. Each row reads keys with the index appended, so row 0 uses
            // UlcerSites0, UlcerSitesSizes0 and so on.
            decimal trackRecordLength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlengthSite"));
            for (int i = 0; i < trackRecordLength; i++)
            {
                Model.PRESSURE_SKIN_INJURY_CHILD model = new Model.PRESSURE_SKIN_INJURY_CHILD();
                // Every value is copied as raw text, so sizes and stages are not checked here.
                model.PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("UlcerSites" + i);
                model.OTHER_PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("OtherUlcerSites" + i);
                model.SIZES = ajaxGet.GetTextValue("UlcerSitesSizes" + i);
                model.STEALTH_SAID = ajaxGet.GetTextValue("UlcerSitesStealthSaid" + i);
                model.WOUND_COLOR = ajaxGet.GetTextValue("UlcerSitesWoundColor" + i);
                model.PERCOLATE = ajaxGet.GetTextValue("UlcerSitesPercolate" + i);
                model.PERCOLATE_COLOR = ajaxGet.GetTextValue("UlcerSitesPercolateColor" + i);
                model.SURROUDING_SKIN = ajaxGet.GetTextValue("UlcerSitesSurroudingSkin" + i);
                model.SMELLS = ajaxGet.GetTextValue("UlcerSitesSmells" + i);
                model.EDGE = ajaxGet.GetTextValue("UlcerSitesEdge" + i);
                model.PAIN = ajaxGet.GetTextValue("UlcerSitesPain" + i);
                model.MANY_STAGES = ajaxGet.GetTextValue("UlcerSitesManyStages" + i);
                model.STAGES = ajaxGet.GetTextValue("UlcerSitesStages" + i);
                // The colour-size and other-text fields, together with "direct", exist only for
                // in-hospital sites. The out-of-hospital mapper below has no counterpart for them.
                model.COLOR_SIZE = ajaxGet.GetTextValue("ColorSize" + i);
                model.COLOR_SIZEONE = ajaxGet.GetTextValue("ColorSizeOne" + i);
                model.COLOR_SIZETWO = ajaxGet.GetTextValue("ColorSizeTwo" + i);
                model.COLOR_SIZETHREE = ajaxGet.GetTextValue("ColorSizeThree" + i);
                model.COLOR_SIZEFOUR = ajaxGet.GetTextValue("ColorSizeFour" + i);
                model.OTHER_SURROUDING_SKIN = ajaxGet.GetTextValue("OtherSurroudingSkin" + i);
                model.OTHER_SMELL = ajaxGet.GetTextValue("OtherSmells" + i);
                model.OTHER_EDGE = ajaxGet.GetTextValue("OtherEdge" + i);
                model.DIRECT = ajaxGet.GetTextValue("direct" + i);
                syn.Add(model);
            }
            return syn;
        }

        /// <summary>
        /// 获取院外压疮部位
        /// </summary>
        /// <param name="ajaxGet">接收前台传过来的数据</param>
        /// <returns></returns>
        public IList<Model.OUT_PRESSURE_SKIN_INJURY_CHILD> GetOutUlcerSite(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.OUT_PRESSURE_SKIN_INJURY_CHILD> syn = new List<Model.OUT_PRESSURE_SKIN_INJURY_CHILD>();

            // The count comes from "tableObjectlengthOutSite", and each key carries the "Out"
            // prefix plus the row index, so out-of-hospital rows never collide with in-hospital
            // keys such as UlcerSites0.
            decimal trackRecordLength = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlengthOutSite"));
            for (int i = 0; i < trackRecordLength; i++)
            {
                Model.OUT_PRESSURE_SKIN_INJURY_CHILD model = new Model.OUT_PRESSURE_SKIN_INJURY_CHILD();
                // Only the thirteen core site fields are read. The colour sizes, the other smell
                // and edge texts, and "direct" are not set for out-of-hospital sites.
                model.PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("OutUlcerSites" + i);
                model.OTHER_PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("OutOtherUlcerSites" + i);
                model.SIZES = ajaxGet.GetTextValue("OutUlcerSitesSizes" + i);
                model.STEALTH_SAID = ajaxGet.GetTextValue("OutUlcerSitesStealthSaid" + i);
                model.WOUND_COLOR = ajaxGet.GetTextValue("OutUlcerSitesWoundColor" + i);
                model.PERCOLATE = ajaxGet.GetTextValue("OutUlcerSitesPercolate" + i);
                model.PERCOLATE_COLOR = ajaxGet.GetTextValue("OutUlcerSitesPercolateColor" + i);
                model.SURROUDING_SKIN = ajaxGet.GetTextValue("OutUlcerSitesSurroudingSkin" + i);
                model.SMELLS = ajaxGet.GetTextValue("OutUlcerSitesSmells" + i);
                model.EDGE = ajaxGet.GetTextValue("OutUlcerSitesEdge" + i);
                model.PAIN = ajaxGet.GetTextValue("OutUlcerSitesPain" + i);
                model.MANY_STAGES = ajaxGet.GetTextValue("OutUlcerSitesManyStages" + i);
                model.STAGES = ajaxGet.GetTextValue("OutUlcerSitesStages" + i);
                syn.Add(model);
            }
            return syn;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Each single quote is doubled so the value stays inside a quoted SQL literal. For
            // example, a'b becomes a''b. Null passes through as null, which string concatenation
            // then turns into empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
