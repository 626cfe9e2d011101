/*
 * Handles the ajax requests for transfusion adverse reaction report cards. The constructor reads
 * the "para" request parameter and runs one handler. Each handler reads posted fields through
 * ZYXmlAjaxGet, calls AdverseTransfusionReacteBLL, and writes a result or a list back through
 * ZYXmlAjaxSend. Add, update and director save share one pattern: the BLL is built around a
 * Transfer that is committed with ExecuteAll, or undone with RollbackTran on a false result or an
 * exception, and the reply is "ok," plus the card number only after a successful commit. The
 * search handlers build SQL condition fragments, each starting with AND, from request values, the
 * login user and BasisConfig settings. The main search also stores its result table in static
 * AbstractSubPage fields for export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZYUtilTools;
using ZYBLL.AdverseTransfusionReacte;



namespace ZYBLL.AdverseTransfusionReacte
{
    /// <summary>
    /// 输血反应
    /// </summary>
    public class BAdverseTransfusionReacte : TelbeTo.AbstractBound
    {
        /// <summary>
        /// HttpRequest对象
        /// </summary>
        private HttpRequest request;

        /// <summary>
        /// HttpResponse对象
        /// </summary>
        private HttpResponse response;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="page"></param>
        public BAdverseTransfusionReacte(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            // The request and response are stored before the switch because the constructor runs
            // the chosen handler itself, and every handler reads its parameters from this pair and
            // sends its reply through it.
            this.request = page.Request;
            this.response = page.Response;

            // An exception from any handler lands in the catch below and is written to the error
            // log with the class name. If the handler threw before calling Send, no reply is
            // written.
            try
            {
                // The "para" value picks at most one handler. A missing or unknown value matches
                // no case, so the request ends without any reply being sent.
                switch (page.Request.Params["para"])
                {
                    // Each case only calls its handler; every handler calls Send on the response
                    // itself, so nothing is written after the switch.
                    case "AddAdverseTransfusionReacte": this.AddAdverseTransfusionReacte(); break;
                    case "GetReportCardDataByCardNo": this.GetReportCardDataByCardNo(); break;
                    // ExcelDataTable and ExcelColumns are static fields on AbstractSubPage, so
                    // they are shared by every request in the process. Clearing them first means a
                    // search that throws leaves no rows from an earlier search behind for export.
                    case "SearchEventData":
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        SearchEventData();
                        break;
                    case "UpdateAdverseTransfusionReacte": this.UpdateAdverseTransfusionReacte(); break;
                    // Cancelling takes only the card number from str_cardNo; the reply is "ok" or
                    // "notok".
                    case "CancelEventData": this.CancelEventData(); break;//删除上报信息
                    case "UpdateCardState": this.UpdateCardState(); break;
                    // Review stores the posted form in the cache instead of saving it, and returns
                    // the cache key.
                    case "ReviewPage": this.ReviewPage(); break;//审核页面
                    case "InFectionDetailData": this.InFectionDetailData(); break;
                    case "LoadingTransfusionData": this.LoadingTransfusionData(); break;//统计菜单_输血不良反应统计
                    // The director save writes only the discussion fields, built by
                    // GetDiscussModel, onto the card named by CARD_NO.
                    case "Save": this.Save(); break;//院长审核保存
                    case "GetCardDataByCardIdTL": this.GetCardDataByCardIdTL(); break;//获取输血流水号下面的上报单
                }
            }
            catch (Exception e)
            {
                // The first argument is passed through unchanged; the exception object and this
                // class's name go with it into the log.
                ZYHISDAL.ErrorLog.AddErrorLog("1",e,this.GetType().Name);
            }
        }

        /// <summary>
        /// 添加输血反应上报
        /// </summary>
        public void AddAdverseTransfusionReacte()
        {
            // The handler reads all of its input from the posted ajax fields and answers with a
            // single "result" text param.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The configuration reader is used here for the three BasisConfig switches that
            // control notifications, and GetAdverseTransfusionReacteModel uses it again for the
            // state rules.
            ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);

            // The model's REPORT_CARD_STATE comes from CardState, TfRadio, TfDirector, SubmitTo
            // and the login permission, as GetAdverseTransfusionReacteModel works out. The
            // clinical report time is then overwritten with the server clock, whatever
            // ClinicalReportTime was posted.
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = this.GetAdverseTransfusionReacteModel(ajaxGet);
            adverseTransfusionReacte.CLINICAL_REPORT_TIME = DateTime.Now;

            // The BLL is built with this Transfer, which is later either committed with ExecuteAll
            // or undone with RollbackTran. This puts the insert and anything else the BLL adds to
            // it into one unit.
            ZYUtilTools.Transfer transfer = new Transfer();
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(transfer, this.hisDataObj);

            // The result stays empty only until one of the branches below assigns "ok,<card>" or
            // "notok"; every path assigns one of them.
            string result = string.Empty;

            // These ids are only passed on to the electronic card message sent after a successful
            // submit; the save itself does not use them.
            string hrefUserSysId = ajaxGet.GetTextValue("userId");
            string MZID = ajaxGet.GetTextValue("MZID");
            string MZCODE = ajaxGet.GetTextValue("MZCODE");
            string ZYID = ajaxGet.GetTextValue("ZYID");
            string ZYCODE = ajaxGet.GetTextValue("ZYCODE");
            string _cardState = ajaxGet.GetTextValue("CardState");

            // Both switches are compared with the exact string "1"; any other value, including
            // empty, turns that notification off.
            string isOpenDZK = configPage.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            string isOpenYX = configPage.ConfigXmlSelectNode("BasisConfig", "isOpenYX");//开启医学不良事件

            // TfRadio "0" sends the medical event message to the configured departments and "1" to
            // department staff, as the existing note says; any other value sends no such message.
            string TfRadio = configPage.ConfigXmlSelectNode("BasisConfig", "TfRadio");//判断科室还是科室人员
            try
            {
                // The add result is checked only after the card is read back by CARD_NO, and that
                // read happens before ExecuteAll. CARD_NO is not filled from the request here, so
                // the number used for the read-back and the reply is whatever
                // AddAdverseTransfusionReacteDatas leaves on the model.
                bool operateResult = adverseTransfusionReacteBLL.AddAdverseTransfusionReacteDatas(adverseTransfusionReacte);
                // Only the first table of this read-back is used, and only as the JSON payload of
                // the electronic card message.
                DataSet ds = adverseTransfusionReacteBLL.GetAdverseTransfusionReacteDataByCardNo(adverseTransfusionReacte.CARD_NO);//点击上报，详细信息展示              
                if (operateResult)
                {
                    // Commits everything queued on the Transfer. A false return is turned into an
                    // exception so that the catch below rolls back and replies notok.
                    if (transfer.ExecuteAll())
                    {
                        // For example, a card numbered X produces the reply "ok,X".
                        result = "ok," + adverseTransfusionReacte.CARD_NO;//给前台传递
                        
                        #region     给电子卡函传值 注释

                        // The notifications run in their own try block after the commit. A failing
                        // message therefore cannot turn an already saved card into a notok reply.
                        try
                        {
                            // The same ProcessPageBLL instance sends the initial message and both
                            // optional notifications.
                            ZYBLL.ProcessPage.ProcessPageBLL processPage = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                            // This call is made after every successful commit, before either
                            // switch is checked, so it runs even when both notifications are off.
                            processPage.SendMessageToPhone("9");//启机服务

                            // The electronic card message goes out only when isOpenDZK is "1", the
                            // button was Submit (not SaveNotSubmit), and the patient name is not
                            // empty.
                            if (isOpenDZK == "1")//电子卡函开启
                            {
                                //提交,上一步弹出
                                if (_cardState == "Submit")
                                {
                                    if (adverseTransfusionReacte.PAT_NAME != "")//患者姓名是为空的情况下不传值
                                    {
                                        #region
                                        // The first table of the card read back after the add is
                                        // turned into JSON with GetJsonByDataTableDZK; if that
                                        // table is null, the message carries an empty string.
                                        DataTable dt = ds.Tables[0];
                                        string transferJson = "";
                                        if (dt != null)
                                        {
                                            // This serialiser is a different one from the
                                            // GetJsonByDataTable used by the search handlers.
                                            transferJson = JsonTools.CCSSearch.GetJsonByDataTableDZK(dt);
                                        }
                                        //医生提交--电子卡函提示,读取医生提交--最终还是医生展示
                                        //参数一 医生id，参数二 医生名字，参数三 发送卡函科室id ，参数四 发送卡函的科室Code，参数五 住院号，参数六 住院号，参数七 门诊号，参数八住院ID
                                        //参数九 住院code名,参数十 业务类型值字符串
                                        processPage.SendMessageToZK(adverseTransfusionReacte.CLINICAL_REPORT_USER_SYS_ID, adverseTransfusionReacte.CLINICAL_REPORTER, hrefUserSysId, "", adverseTransfusionReacte.PAT_NAME, adverseTransfusionReacte.PAT_SEXNAME, adverseTransfusionReacte.PAT_AGE, MZID, ZYID, ZYCODE, MZCODE, "AT", transferJson);

                                        #endregion
                                    }
                                }
                            }

                            // Medical event messages likewise go out only for a Submit, and only
                            // when isOpenYX is "1".
                            if (isOpenYX == "1")//医学不良事件开启
                            {
                                if (_cardState == "Submit")
                                {
                                    Transfer trans = new Transfer();
                                    ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL bll = new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(this.hisDataObj);
                                    string messageTitle = "";
                                    // Both branches send the same title and the same card fields
                                    // and differ only in the DataSet handed to SendMessageToYX.
                                    if (TfRadio == "0")//科室
                                    {
                                        // TfDeptId holds text before a semicolon and a comma list
                                        // of department codes after it. For example, "x;A,B"
                                        // yields the array {A,B}, which getDeptId turns into
                                        // 'A','B'. A value without a semicolon has no second part,
                                        // and the outer catch then ends the notifications.
                                        string deptId = configPage.ConfigXmlSelectNode("BasisConfig", "TfDeptId");
                                        string[] type = deptId.Split(';')[1].Split(',');
                                        string deptIds = getDeptId(type);
                                        // The department lookup takes the quoted list as is, and
                                        // its DataSet goes to SendMessageToYX along with the
                                        // reporter, the inpatient number and the reporting
                                        // department of the card.
                                        DataSet Dataset = bll.SearchDeptName(deptIds);
                                        messageTitle = "新上报一条【输血（不良）反应】不良事件";
                                        processPage.SendMessageToYX(adverseTransfusionReacte.CLINICAL_REPORT_USER_SYS_ID, adverseTransfusionReacte.CLINICAL_REPORTER, adverseTransfusionReacte.PAT_IN_HOS_ID, adverseTransfusionReacte.CLINICAL_REPORT_DEPT_NAME, adverseTransfusionReacte.CLINICAL_REPORT_DEPT_ID, Dataset, messageTitle);//系统消息
                                    }
                                    else if (TfRadio == "1")//科室人员
                                    {
                                        // In staff mode the DataSet comes from SearchDeptUser,
                                        // with no filter taken from the configuration.
                                        DataSet Dataset = bll.SearchDeptUser();
                                        messageTitle = "新上报一条【输血（不良）反应】不良事件";
                                        processPage.SendMessageToYX(adverseTransfusionReacte.CLINICAL_REPORT_USER_SYS_ID, adverseTransfusionReacte.CLINICAL_REPORTER, adverseTransfusionReacte.PAT_IN_HOS_ID, adverseTransfusionReacte.CLINICAL_REPORT_DEPT_NAME, adverseTransfusionReacte.CLINICAL_REPORT_DEPT_ID, Dataset, messageTitle);//系统消息
                                    }
                                }
                            }
                        }
                        catch (Exception ep)
                        {
 
                        }
                  
                        
                        #endregion
                    }
                    else
                    {
                        // A failed commit is turned into an exception on purpose, so the catch
                        // below rolls back.
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false add result rolls back whatever was already queued and replies notok
                    // without throwing.
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception se)
            {
                // Any exception reaches this catch, including a failing read-back, a bad date in
                // the form, or the exception thrown for a failed commit. It rolls back and forces
                // notok.
                transfer.RollbackTran();
                result = "notok";
            }

            // Every path above sets result, so the reply always carries exactly one text param
            // named "result".
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 更新卡片信息
        /// </summary>
        public void UpdateAdverseTransfusionReacte()
        {
            // The update reads the same form fields as the add, plus CARD_NO, CardState, SubmitTo
            // and LoginUserSysId.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // Here CardState carries a numeric state such as "10", "2" or "23". The model builder
            // matches only "SaveNotSubmit" and "Submit", so it leaves REPORT_CARD_STATE unset
            // until the block below sets it. CARD_NO from the request then names the row to
            // update.
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = this.GetAdverseTransfusionReacteModel(ajaxGet);
            adverseTransfusionReacte.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            string _cardState = ajaxGet.GetTextValue("CardState");
            // The logged-in user id is compared with the card's reporter id only in the rule for
            // state "23".
            string loginUserId = ajaxGet.GetTextValue("LoginUserSysId");
            ZYUtilTools.Transfer transfer = new Transfer();
            // The field update, the state change and the process rows all go through this one
            // Transfer, so ExecuteAll or RollbackTran covers all of them.
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(transfer, this.hisDataObj);

            string result = string.Empty;
            try
            {
                // The field update decides the commit: its result alone chooses between ExecuteAll
                // and rollback further down.
                bool operateResult = adverseTransfusionReacteBLL.UpdateAdverseTransfusionReacteByCardNo(adverseTransfusionReacte);
                bool operateResult2 = false;
                bool operateResult3 = false;

                #region
                // An empty CardState skips all state and process handling, so only the field
                // update is committed.
                if (!string.IsNullOrEmpty(_cardState))
                {
                    // Only "10" and "2" change the card state here. A card in any other state,
                    // "23" included, keeps its current state.
                    if (_cardState == "10" || _cardState == "2")//如果是更新状态为保存或者提交则跟新审批流程数据库
                    {
                        // The posted value is the starting point. For "10" it is kept as is, and
                        // for "2" it may be rerouted just below.
                        adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(_cardState);

                        #region   判断是否要走科内审核

                        ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);

                        string TfRadio = configPage.ConfigXmlSelectNode("BasisConfig", "TfRadio");
                        // SubmitTo "1" matters only together with TfDirector "2".
                        string isSelf = ajaxGet.GetTextValue("SubmitTo");
                        string TfDirector = configPage.ConfigXmlSelectNode("BasisConfig", "TfDirector");
                      
                        // With department review (TfRadio "0"), a submit is rerouted. TfDirector
                        // "1", or TfDirector "2" with SubmitTo "1", gives DepartmentReporter;
                        // anything else gives DeputyDirector. For example, TfDirector "2" with
                        // SubmitTo "0" gives DeputyDirector.
                        if (TfRadio == "0" && _cardState == "2")
                        {
                            if (TfDirector == "2" && isSelf == "1")
                            {
                                adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DepartmentReporter);
                            }
                            else if (TfDirector == "1")
                            {
                                adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DepartmentReporter);
                            }
                            else
                            {
                                adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeputyDirector);
                            }
                        }

                        #endregion

                        // The state change goes through UpdateCardState with 10 as the second
                        // argument and two empty strings. Its boolean result is what allows a "2"
                        // submit to add process rows below.
                        operateResult2 = adverseTransfusionReacteBLL.UpdateCardState(adverseTransfusionReacte.CARD_NO, 10, Convert.ToDecimal(adverseTransfusionReacte.REPORT_CARD_STATE), "", "");

                        #region 提交--保存两个按钮都走的update方法，只有状态为提交或者院长未审批的情况下执行如下方法
                    }

                    // Process rows are added only when the field update succeeded and one of two
                    // cases holds. Either the state is "23" and the card's reporter differs from
                    // the logged-in user, or the state is "2" and the state change succeeded. For
                    // example, a reporter re-saving their own "23" card adds no process row, while
                    // a different user doing the same does.
                    if (operateResult && ((_cardState == "23" && adverseTransfusionReacte.CLINICAL_REPORT_USER_SYS_ID != loginUserId) || (_cardState == "2" && operateResult2)))
                    {
                        // The process rows are built from the same model, which now carries the
                        // card number and the computed state.
                        operateResult3 = adverseTransfusionReacteBLL.AddProcessDataWhenAddCard(adverseTransfusionReacte);
                    }

                    #endregion
                }
                #endregion

                // The results of the state change and of the process rows do not enter the reply;
                // only the field update result decides between commit and rollback.
                if (operateResult)
                {
                    if (transfer.ExecuteAll())
                    {
                        // The reply echoes the posted card number, so a successful update returns
                        // "ok,X" for card X.
                        result = "ok," + adverseTransfusionReacte.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false field update rolls back anything the state and process steps had
                    // queued.
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception se)
            {
                // Any exception in the update, the state change or the process rows rolls back the
                // whole Transfer and replies notok.
                transfer.RollbackTran();
                result = "notok";
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据卡片号获取卡片信息
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            StringBuilder query = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(this.request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();

            // This read-only handler builds the BLL without a Transfer.
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            // The card number comes from the lower-case "cardNo" parameter, unlike the "CARD_NO"
            // read by the update handlers.
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet odsAdverseTransfusionReacte = adverseTransfusionReacteBLL.GetAdverseTransfusionReacteDataByCardNo(cardNo);
            // The first table goes out as a collection param named "list", not as a JSON string as
            // in the search handlers.
            ajaxSend.AddCollectParam("list", odsAdverseTransfusionReacte.Tables[0]);
            odsAdverseTransfusionReacte.Dispose();
            ajaxSend.Send(this.response);
        }

        /// <summary>
        ///  查询方法
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder query = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The search needs no Transfer because it only reads.
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);
            // query_type_page picks the filter builder. Both detail views, "CheckDetail" and
            // "CheckDetailDataHI", use QueryDetailTerm; every other value, including empty, uses
            // QueryCommonTerm.
            string str = ajaxGet.GetTextValue("query_type_page");
            string overTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");
            if (str == "CheckDetail")//当跳转到查看详细时候，进行此判断，用于重新拼写Sql
            {
                //通过
                query = QueryDetailTerm(ajaxGet);
            }
            else if (str == "CheckDetailDataHI")//当跳转为统计--审批流程查看详细时候，需要重新拼写Sql
            {
                //可能是条件查询上报情况统计中的查看
                query = QueryDetailTerm(ajaxGet);
            }
            else //用于输血反应主页面的条件查询，此处不需要重新拼写Sql
            {
                query = QueryCommonTerm(ajaxGet);
            }
            // The assembled condition string and the raw OverTimeDeal value are both handed to the
            // BLL, which runs the search.
            DataSet odsEventData = adverseTransfusionReacteBLL.SearchAdverseTransfusionReacteData(query.ToString(), overTimeDeal);

            // The rows are sent as a single JSON string in the "list" text param.
            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(odsEventData.Tables[0]));

            //导出
            TelbeTo.AbstractSubPage.ExcelDataTable = odsEventData.Tables[0];
            // The result table and the posted excelColumns stay in the static export fields after
            // the reply. Because the fields are static, they hold whichever search ran last in the
            // process.
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            odsEventData.Dispose();
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 条件检索
        /// </summary>
        /// <returns></returns>
        public StringBuilder QueryCommonTerm(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // The conditions are returned for appending to an existing WHERE clause; each fragment
            // begins with AND.
            StringBuilder query = new StringBuilder();
            string qrStr;

            // The begin and end dates are parsed with Convert.ToDateTime, so they are not escaped
            // but must be valid dates or the search throws.
            string beginDate = ajaxGet.GetTextValue("text_begin_date");//起始时间
            string endDate = ajaxGet.GetTextValue("text_end_date");//截止时间
            // The user and department used for row scope come from hisDataObj on the server.
            // Values placed inside quotes go through EscapeSqlValue, which doubles single quotes.
            string userSysId = EscapeSqlValue(hisDataObj.UserSysId);//当前登录人的ID
            // LoginPermissionId is converted to decimal and back to a string for the switch below,
            // so a stored value of "07" is matched as "7".
            decimal Permission = Convert.ToDecimal(LoginPermissionId);//当前登录人的权限
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");//当前登录人的科室ID--界面传值
            string deptId = EscapeSqlValue(hisDataObj.DeptId);//当前登录人的科室ID--后台获取
            string cardNo = EscapeSqlValue(ajaxGet.GetTextValue("report_card_no_mh"));//上报单编码
            string hidLoginUserCode = LoginUser.UserCode;
            string cardState = EscapeSqlValue(ajaxGet.GetTextValue("CardState"));

            // State "6" also matches state 3. For example, CardState 6 gives ( A.REPORT_CARD_STATE
            // ='3' OR A.REPORT_CARD_STATE ='6'); any other state is matched exactly.
            if (!string.IsNullOrEmpty(cardState))
            {
                if (cardState == "6")
                {
                    query.Append(" AND ( A.REPORT_CARD_STATE ='3' OR  A.REPORT_CARD_STATE ='6')");
                }
                else
                {
                    query.Append(" AND A.REPORT_CARD_STATE ='" + cardState + "'");
                }
            }

            // The card number is a substring match: "12" finds every card whose number contains
            // 12.
            if (!string.IsNullOrEmpty(cardNo))//是否含上报卡号条件
            {
                query.Append("AND A.CARD_NO LIKE '%" + cardNo + "%'");
            }

            if (!string.IsNullOrEmpty(beginDate))
            {
                // The date is reformatted as yyyy-MM-dd HH:mm:ss to match the Oracle TO_DATE mask
                // that follows, whatever format the client sent.
                query.Append(" AND a.CLINICAL_REPORT_TIME>=to_date('" + Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                // The end date gets one day added and is compared with <. An end date of day D
                // therefore includes every report made on D, up to the next midnight.
                query.Append(" AND a.CLINICAL_REPORT_TIME<to_date('" + Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }

            

            // The permission id decides which rows the user may see. Ids without a case get AND
            // 1=5, which is never true, so such users see nothing.
            switch (Permission.ToString())
            {
                // Ids 9 and 10 see every card except those in states 10 and 30.
                case "9":
                    query.Append(" AND (REPORT_CARD_STATE <> 10 and  REPORT_CARD_STATE <> 30)");
                    break;
                case "10":
                    query.Append(" AND (REPORT_CARD_STATE <> 10 and  REPORT_CARD_STATE <> 30)");
                    break;
                // Ids 1 and 0 see only cards reported by themselves, or by the users
                // GetAllUserSysId returns for them.
                case "1":
                case "0":
                    ZYBLL.ProcessPage.ProcessPageBLL processDAL = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                    // The returned string replaces the single id inside IN('...'). To cover
                    // several users it must already hold the inner quotes and commas: for example
                    // u1','u2 gives IN('u1','u2').
                    String strUserSysId = processDAL.GetAllUserSysId(userSysId);
                    if (!string.IsNullOrEmpty(strUserSysId))
                    {
                        userSysId = strUserSysId;
                    }

                    query.Append(" AND a.CLINICAL_REPORT_USER_SYS_ID IN('" + userSysId + "') ");
                    break;
                // For ids 2 and 11, a user whose department is in the configured TfDeptId list
                // gets no scope filter and sees all cards.
                case "2":
                case "11":
                    //判断是否是科室
                    if (!this.IsDept(deptId))
                    {
                        // Other users with ids 2 or 11 see their own reports, plus any card whose
                        // processing log names their department as processing, head processing or
                        // duty department with CARD_TYPE 2 or more.
                        qrStr = " OR a.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID = '" + deptId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + deptId + "' OR DUTY_DEPTMENT_ID = '" + deptId + "')  AND CARD_TYPE >= 2) ";
                        query.Append(" AND (a.CLINICAL_REPORT_USER_SYS_ID IN ('" + userSysId + "')").Append(qrStr.ToString()).Append(")");
                    }
                    break;
                case "7":
                    ZYBLL.ProcessPage.ProcessPageBLL processDAL2 = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
                    // For id 7, deptId is replaced by the mapping GetDeptMaoppingHarm returns for
                    // the login user code, if that mapping is not empty. Like the user list above,
                    // it goes inside IN('...'), so several departments must arrive as a'...','b.
                    string strDept2 = processDAL2.GetDeptMaoppingHarm(hidLoginUserCode);
                    if (!string.IsNullOrEmpty(strDept2))
                    {
                        deptId = strDept2;
                    }

                    // Users with id 7 see cards reported from those departments, their own
                    // reports, and cards whose processing log entries name those departments.
                    qrStr = " OR a.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID IN('" + deptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + deptId + "') OR DUTY_DEPTMENT_ID IN ('" + deptId + "'))  AND CARD_TYPE >= 2) ";
                    query.Append(" AND (A.CLINICAL_REPORT_DEPT_ID IN('" + deptId + "') or a.CLINICAL_REPORT_USER_SYS_ID IN ('" + userSysId + "')").Append(qrStr.ToString()).Append(")");
                    break;
                default:
                    query.Append(" AND 1=5 ");
                    break;
            }

            return query;
        }

        /// <summary>
        /// 详细检索
        /// </summary>
        /// <returns></returns>
        public StringBuilder QueryDetailTerm(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder query = new StringBuilder();

            // query_term carries the period, with an underscore between parts where two are
            // needed. By query_type: "0" is begin_end dates, "1" a yyyy-MM month, "2"
            // year_quarter, "3" year_half with half 1 or 2, and "4" a year.
            string queryTerm = EscapeSqlValue(ajaxGet.GetTextValue("query_term"));
            string deptId = EscapeSqlValue(ajaxGet.GetTextValue("detail_dept_id"));
            string reportDeptId = EscapeSqlValue(ajaxGet.GetTextValue("report_dept_id"));
            string queryType = ajaxGet.GetTextValue("query_type");
            string transfName = EscapeSqlValue(ajaxGet.GetTextValue("transf_name"));
            string eventGrate = ajaxGet.GetTextValue("event_grate");
            string grateName = ajaxGet.GetTextValue("grate_title_name");
            string DeCardState = EscapeSqlValue(ajaxGet.GetTextValue("DeCardState"));
            string selectType = ajaxGet.GetTextValue("select_Type");
            string overTime = ajaxGet.GetTextValue("OverTime");
            string unPassReason = EscapeSqlValue(ajaxGet.GetTextValue("UnPassReason"));
            string reportUserSysId = EscapeSqlValue(ajaxGet.GetTextValue("reportUserSysId"));
            // event_grate is appended below without quotes. A value that does not parse as a
            // decimal is reset to empty, which skips both grade filters.
            decimal eventGrateValue;
            if (!string.IsNullOrEmpty(eventGrate) && !decimal.TryParse(eventGrate, out eventGrateValue))
            {
                eventGrate = string.Empty;
            }
            // The literal string "undefined" counts as no state, the same as empty.
            if (!string.IsNullOrEmpty(DeCardState) && DeCardState != "undefined")
            {
                query.Append(" AND A.REPORT_CARD_STATE='" + DeCardState + "'");
            }

            // select_Type "0" filters on the card's report time. Any other value filters on
            // L.PROCESSE_DATE, which needs a processing log aliased L in the BLL's query.
            if (selectType == "0")
            {
                switch (queryType)
                {
                    case "undefined":
                        // An "undefined" query_type still sets a lower bound from the first part
                        // of query_term, and that part must parse as a date.
                        query.Append(" AND CLINICAL_REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(queryTerm.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        break;
                    case "0":
                        // Either end may be left empty. For example, "D1_" sets only the lower
                        // bound. The upper bound adds a day and uses <, so day D2 is included in
                        // full.
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]))
                        {
                            query.Append(" AND CLINICAL_REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(queryTerm.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]))
                        {
                            query.Append(" AND CLINICAL_REPORT_TIME<TO_DATE('" + Convert.ToDateTime(queryTerm.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        if (!string.IsNullOrEmpty(queryTerm))
                        {
                            // The month is compared as text with TO_CHAR(..., 'yyyy-MM'), so the
                            // term must be a four-digit year, a dash and a two-digit month.
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'yyyy-MM') = '" + queryTerm + "'");
                        }
                        break;
                    case "2":
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]) && !string.IsNullOrEmpty(queryTerm.Split('_')[1]))
                        {
                            // The quarter and year must both be present. For example, a term of
                            // Y_2 keeps reports from the second quarter of year Y.
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'Q') = '" + queryTerm.Split('_')[1] + "'");
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryTerm.Split('_')[0] + "'");
                        }
                        break;
                    case "3":
                        // Half "1" keeps months 1 to 6 and half "2" months 7 to 12; any other half
                        // applies only the year filter. TO_CHAR gives text such as '03', which
                        // Oracle converts to a number for these comparisons.
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]) && queryTerm.Split('_')[1] == "1")
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') >=1");
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]) && queryTerm.Split('_')[1] == "2")
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') >=7");
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]))
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryTerm.Split('_')[0] + "'");
                        }
                        break;
                    case "4":
                        if (!string.IsNullOrEmpty(queryTerm))
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryTerm + "'");
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The same period rules apply to the processing log date. This switch has no
                // "undefined" case, so that value adds no date filter here.
                switch (queryType)
                {
                    case "0":
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]))
                        {
                            query.Append(" AND L.PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(queryTerm.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]))
                        {
                            query.Append(" AND L.PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(queryTerm.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        if (!string.IsNullOrEmpty(queryTerm))
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + queryTerm + "'");
                        }
                        break;
                    case "2":
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]) && !string.IsNullOrEmpty(queryTerm.Split('_')[1]))
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + queryTerm.Split('_')[1] + "'");
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + queryTerm.Split('_')[0] + "'");
                        }
                        break;
                    case "3":
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]) && queryTerm.Split('_')[1] == "1")
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=1");
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(queryTerm.Split('_')[1]) && queryTerm.Split('_')[1] == "2")
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') >=7");
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(queryTerm.Split('_')[0]))
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + queryTerm.Split('_')[0] + "'");
                        }
                        break;
                    case "4":
                        if (!string.IsNullOrEmpty(queryTerm))
                        {
                            query.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + queryTerm + "'");
                        }
                        break;
                    default:
                        break;
                }
            }

            // detail_dept_id and report_dept_id each match either W.DEPT_ID_SYS or the card's
            // reporting department, and both filters can apply together.
            if (!string.IsNullOrEmpty(deptId))
            {
                query.Append(" AND  (W.DEPT_ID_SYS='" + deptId + "' OR A.CLINICAL_REPORT_DEPT_ID='" + deptId + "')");
            }

            // report_dept_id "-1" adds no department filter and instead changes how the grade
            // filter below is read.
            if (!string.IsNullOrEmpty(reportDeptId) && reportDeptId != "-1")
            {
                query.Append(" AND  (W.DEPT_ID_SYS='" + reportDeptId + "' OR A.CLINICAL_REPORT_DEPT_ID='" + reportDeptId + "')");
            }

            // With report_dept_id "-1", event_grate is compared with the reporter position
            // REPORT_POSITION instead of EVENT_GRATE.
            if (reportDeptId == "-1")
            {
                if (!string.IsNullOrEmpty(eventGrate))
                {
                    query.Append(" AND a.REPORT_POSITION=" + eventGrate);
                }
            }
            else
            {
                // Grades 6, 7 and 8 all map to EVENT_GRATE '2'; only grate_title_name can then
                // narrow the child level. Other numeric grades are compared directly with
                // EVENT_GRATE.
                if (!string.IsNullOrEmpty(eventGrate) && (eventGrate == "6" || eventGrate == "7" || eventGrate == "8"))
                {
                    query.Append(" AND EVENT_GRATE='2'");
                }
                else
                {
                    if (!string.IsNullOrEmpty(eventGrate))
                    {
                        query.Append(" AND EVENT_GRATE=" + eventGrate);
                    }
                }

                // grate_title_name "all" adds nothing, "1" keeps positions 1 and 2, and "2" keeps
                // position 3. The mild, moderate and severe labels map to EVENT_GRATE_CHILD 6, 7
                // and 8.
                if (grateName == "all")
                {

                }
                else if (grateName == "1")//点击一级时
                {
                    query.Append(" AND (a.REPORT_POSITION=1 OR a.REPORT_POSITION=2) ");
                }
                else if (grateName == "2")//点击二级时
                {
                    query.Append(" AND a.REPORT_POSITION=3 ");
                }
                else
                {
                    if (!string.IsNullOrEmpty(grateName) && grateName == "轻度")
                    {
                        query.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(grateName) && grateName == "中度")
                    {
                        query.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(grateName) && grateName == "重度")
                    {
                        query.Append(" AND EVENT_GRATE_CHILD='8'");
                    }
                }

            }

            if (!string.IsNullOrEmpty(transfName))
            {
                // The blood product filter uses a subquery on TRANSFUSION_NAME_CONTENT, so a card
                // with several products matches if any of them has the requested name.
                query.Append("  AND A.CARD_NO IN (SELECT CARD_NO FROM TRANSFUSION_NAME_CONTENT WHERE BLOOD_NAME='" + transfName + "' )");
            }



            // Cards in states 10 and 30 are left out unless the requested DeCardState is exactly
            // "30".
            if (DeCardState != "30")
            {
                //审核界面的查看详细
                query.Append("AND A.REPORT_CARD_STATE NOT IN (10,30)");
            }

            // In Oracle, subtracting two dates gives days, so multiplying by 86400 and dividing by
            // 3600 gives the rounded hours between the reaction and the report. "1" keeps gaps
            // over 24 hours and "2" over 48. For example, a reaction reported 30 hours later
            // passes "1" but not "2".
            if (!string.IsNullOrEmpty(overTime))
            {
                //--判断是否超时处理 --超过24小时处理
                if (overTime == "1")
                {
                    query.Append(" and (ROUND(TO_NUMBER(CLINICAL_REPORT_TIME - REACTER_TIME) * 24 * 60 * 60))/3600>24   ");
                }
                //--超过48小时处理
                if (overTime == "2")
                {
                    query.Append(" and (ROUND(TO_NUMBER(CLINICAL_REPORT_TIME - REACTER_TIME) * 24 * 60 * 60))/3600>48   ");
                }
            }
            // UnPassReason and reportUserSysId both treat the literal strings "undefined" and
            // "null" as absent. The reason is a substring match on X.UNPASS_REASON, so the BLL's
            // query needs an alias X.
            if (!string.IsNullOrEmpty(unPassReason) && unPassReason != "undefined" && unPassReason != "null")
            {
                query.Append(" and X.UNPASS_REASON LIKE '%" + unPassReason + "%'");
            }
            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                // The reporter filter is an exact match on the reporting user id.
                query.Append(" AND A.CLINICAL_REPORT_USER_SYS_ID= '" + reportUserSysId + "'");
            }
            return query;
        }

        /// <summary>
        /// 删除卡片信息
        /// </summary>
        public void CancelEventData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(this.request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Unlike the add and update handlers, this BLL is built without a Transfer.
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            string cardNo = ajaxGet.GetTextValue("str_cardNo");

            // The cancel result is the BLL's boolean, turned into "ok" or "notok" without any
            // rollback step here.
            bool a = adverseTransfusionReacteBLL.CancelAdverseTransfusionReacteData(cardNo);

            ajaxSend.AddTextParam("result", a ? "ok" : "notok");

            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 审核界面
        /// </summary>
        public void ReviewPage()
        {
            // Review stores nothing in the database; the posted form only goes into the ASP.NET
            // cache.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The model is built by the same routine as on add, so it carries the same state rules
            // and date parsing; a bad date in the form throws into the constructor's catch.
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = this.GetAdverseTransfusionReacteModel(ajaxGet);

            if (adverseTransfusionReacte != null)
            {
                //将卡片信息存储在cache中 
                string cacheKey = DateTime.Now.ToString("yyyyMMddHHmmsss") + Guid.NewGuid().ToString("N");
                // The entry expires 30 seconds from now with no sliding window, so the review page
                // has to read it within that time. NotRemovable stops the cache from evicting it
                // earlier under memory pressure.
                HttpRuntime.Cache.Add(cacheKey, adverseTransfusionReacte, null, DateTime.Now.AddSeconds(30), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);


                // The client receives "ok," followed by the cache key.
                ajaxSend.AddTextParam("result", "ok," + cacheKey);
            }
            else
            {
                ajaxSend.AddTextParam("result", "notok");
            }

            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 更新卡片状态
        /// </summary>
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // An empty CARD_STATE becomes -1, which skips the update and leaves the reply notok. A
            // non-numeric value throws here, before the try, and only the constructor's catch logs
            // it; no reply is sent.
            decimal cardState = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            string result = "notok";

            try
            {
                // Here 0 is passed as the second argument, where the update handler passes 10. A
                // false return or an exception leaves the reply "notok".
                if (cardState != -1 && adverseTransfusionReacteBLL.UpdateCardState(cardNo, 0, cardState, "", ""))
                {
                    result = "ok";
                }
            }
            catch (Exception se)
            {
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        #region 公共方法

        #region 获取卡片信息

        /// <summary>
        /// 获取不良事件model
        /// </summary>
        /// <returns></returns>
        public Model.ADVERSE_TRANSFUSION_REACTER GetAdverseTransfusionReacteModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // The posted form is copied onto a new card model with no database write. Empty
            // optional dates become null and empty numbers become 0, while a non-empty value that
            // does not parse throws from Convert.
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = new Model.ADVERSE_TRANSFUSION_REACTER();

            // The hospital id comes from the form as posted, with no check against the login.
            adverseTransfusionReacte.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");


            ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);

            // The configuration is read again on each call, not cached in the class.
            string TfRadio = configPage.ConfigXmlSelectNode("BasisConfig", "TfRadio");
            string isSelf = ajaxGet.GetTextValue("SubmitTo");
            string permissionId = LoginPermissionId;
            string TfDirector = configPage.ConfigXmlSelectNode("BasisConfig", "TfDirector");

            string _cardState = ajaxGet.GetTextValue("CardState");


            // "SaveNotSubmit" gives UnSubmit. "Submit" without department review (TfRadio other
            // than "0") gives Submit. With department review, permission 7 gives DeputyDirector
            // and permission 2 gives Depute whatever TfDirector is. Other permissions get
            // DepartmentReporter for TfDirector "1", or for "2" with SubmitTo "1", and
            // DeputyDirector otherwise. Any other CardState leaves the state unset.
            if (_cardState == "SaveNotSubmit")
            {
                adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.UnSubmit);
            }
            else if (_cardState == "Submit")
            {
                // For example, TfRadio "0", TfDirector "2", SubmitTo "0" and permission "5" fall
                // through to the last inner branch and give DeputyDirector.
                if (TfRadio == "0")
                {
                    if (TfDirector == "2" && isSelf == "1")
                    {
                        if (permissionId == "7")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeputyDirector);
                        }
                        else if (permissionId == "2")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Depute);
                        }
                        else
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DepartmentReporter);
                        }
                    }
                    else if (TfDirector == "1")
                    {
                        if (permissionId == "7")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeputyDirector);
                        }
                        else if (permissionId == "2")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Depute);
                        }
                        else
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DepartmentReporter);
                        }
                    }
                    else
                    {
                        if (permissionId == "7")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeputyDirector);
                        }
                        else if (permissionId == "2")
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Depute);
                        }
                        else
                        {
                            adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DeputyDirector);
                        }
                    }
                }
                else
                {
                    adverseTransfusionReacte.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submit);
                }
            }

            #region 卡片信息
            adverseTransfusionReacte.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");//门诊患者或住院患者
            adverseTransfusionReacte.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");//特殊患者
            adverseTransfusionReacte.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");//特殊患者，选择其他时候，具体内容
            adverseTransfusionReacte.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");//特殊患者，选择其他时候，具体内容
            adverseTransfusionReacte.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");//当前科别
            adverseTransfusionReacte.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");//当前科别Id
            adverseTransfusionReacte.PAT_SEXNAME = ajaxGet.GetTextValue("patSex");//性别
            adverseTransfusionReacte.PAT_AGE = ajaxGet.GetTextValue("patAge");//年龄
            adverseTransfusionReacte.PAT_NAME = ajaxGet.GetTextValue("patName");//姓名
            adverseTransfusionReacte.PAT_NATION = ajaxGet.GetTextValue("patNation");//民族
            adverseTransfusionReacte.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");//住院号
            adverseTransfusionReacte.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");//床号
            adverseTransfusionReacte.PAT_MARRY = ajaxGet.GetTextValue("patMarry");//婚姻
            adverseTransfusionReacte.PAT_PREGNANCY = ajaxGet.GetTextValue("patPregnancy");//怀孕
            adverseTransfusionReacte.PAT_PRODUCE = ajaxGet.GetTextValue("patProduce");//生育
            adverseTransfusionReacte.BLOOD_TYPE_ABO = ajaxGet.GetTextValue("BloodTypeABO");//血型ABO
            adverseTransfusionReacte.BLOOD_TYPE_RHD = ajaxGet.GetTextValue("BloodTypeRHD");//血型RHD
            adverseTransfusionReacte.IRREGULAR_ANTIBODY_SIEVE = ajaxGet.GetTextValue("IrregularAntiBody");//不规则抗体筛查--输血（不良）反应
            adverseTransfusionReacte.CLINICAL_DIAGNOSE = ajaxGet.GetTextValue("ClinicalDiagnose");//临床诊断
            adverseTransfusionReacte.FORMERLY_TRANSFUSION = ajaxGet.GetTextValue("FormerlyTransfusion");//既往输血史
            adverseTransfusionReacte.TRANSFUSION_FREQUENCY = ajaxGet.GetTextValue("TransfusionFrequency");//输血频次
            string transfusionBTime = ajaxGet.GetTextValue("TransfusionBTime");
            // Each optional date is parsed with Convert.ToDateTime under the server's current
            // culture; an empty field stores null instead of a default date.
            if (!string.IsNullOrEmpty(transfusionBTime))
            {
                adverseTransfusionReacte.TRANSFUSION_BTIME = Convert.ToDateTime(transfusionBTime);//输血起始时间
            }
            else
            {
                adverseTransfusionReacte.TRANSFUSION_BTIME = null;
            }
            string transfusionETime = ajaxGet.GetTextValue("TransfusionETime");
            if (!string.IsNullOrEmpty(transfusionETime))
            {
                adverseTransfusionReacte.TRANSFUSION_ETIME = Convert.ToDateTime(transfusionETime);//输血终止时间
            }
            else
            {
                adverseTransfusionReacte.TRANSFUSION_ETIME = null;
            }
            adverseTransfusionReacte.BLOOD_INFO = ajaxGet.GetTextValue("BloodInfo");//血袋型号及编号
            adverseTransfusionReacte.TRANSFUSION_REACTER_CONTENT = ajaxGet.GetTextValue("Reacter");//反应情况
            adverseTransfusionReacte.TRANSFUSION_REACTER_REST = ajaxGet.GetTextValue("qtReacter");//反应情况其他
            string reacterTime = ajaxGet.GetTextValue("ReacterTime");
            // The reaction time is what the detail search subtracts from the report time to find
            // overdue reports.
            if (!string.IsNullOrEmpty(reacterTime))
            {
                adverseTransfusionReacte.REACTER_TIME = Convert.ToDateTime(reacterTime);//发生时间
            }
            else
            {
                adverseTransfusionReacte.REACTER_TIME = null;
            }
            adverseTransfusionReacte.REACTER_SYMPTOM = ajaxGet.GetTextValue("ReacterSymptom");//症状及发生时间
            adverseTransfusionReacte.REACTER_CURE_MEASURE = ajaxGet.GetTextValue("ReacterCureMeasure");//处理措施
            adverseTransfusionReacte.T_BTRANSFUSION = ajaxGet.GetTextValue("TBTransfusion");//体温（输血前）
            adverseTransfusionReacte.T_ETRANSFUSION = ajaxGet.GetTextValue("TETransfusion");//体温（输血后）
            // The severity levels default to 0 when empty. The detail search expects mild,
            // moderate and severe cards to carry EVENT_GRATE 2 with EVENT_GRATE_CHILD 6, 7 and 8.
            adverseTransfusionReacte.EVENT_GRATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrate"));//严重程度等级，主
            adverseTransfusionReacte.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));//严重程度等级，子级
            adverseTransfusionReacte.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));//严重程度等级，子级子级
            adverseTransfusionReacte.REST = ajaxGet.GetTextValue("Rest");//严重程度等级，子级其他
            // This posted report time is kept by the update handler, but the add handler replaces
            // it with the current server time.
            string clinicalReportTime = ajaxGet.GetTextValue("ClinicalReportTime");
            if (!string.IsNullOrEmpty(clinicalReportTime))
            {
                adverseTransfusionReacte.CLINICAL_REPORT_TIME = Convert.ToDateTime(clinicalReportTime);//临床上报科室时间
            }
            else
            {
                adverseTransfusionReacte.CLINICAL_REPORT_TIME = null;
            }
            // The reporter and reporting department come from the form, not from the login. The
            // update handler compares CLINICAL_REPORT_USER_SYS_ID with the logged-in user for
            // state "23", and both notification senders use these fields.
            adverseTransfusionReacte.CLINICAL_REPORTER = ajaxGet.GetTextValue("ClinicalReporter");//临床上报科室人
            adverseTransfusionReacte.CLINICAL_REPORT_USER_SYS_ID = ajaxGet.GetTextValue("CreportUserSysId");
            adverseTransfusionReacte.CLINICAL_REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");
            adverseTransfusionReacte.CLINICAL_REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            #endregion
            #region 输血科反馈结果

            // The transfusion department feedback fields are plain text copied as posted, with no
            // parsing.
            adverseTransfusionReacte.BLOOD_TYPE_ABO_OFFER = ajaxGet.GetTextValue("ABOOffer");//输血科反馈结果，血型ABO_供血者
            adverseTransfusionReacte.BLOOD_TYPE_ABO_ACCEPT = ajaxGet.GetTextValue("ABOAccept");//输血科反馈结果，血型ABO_受血者
            adverseTransfusionReacte.BLOOD_TYPE_RHD_OFFER = ajaxGet.GetTextValue("RHDOffer");//输血科反馈结果，血型RHD_供血者
            adverseTransfusionReacte.BLOOD_TYPE_RHD_ACCEPT = ajaxGet.GetTextValue("RHDAccept");//输血科反馈结果，血型RHD_受血者
            adverseTransfusionReacte.IRREGULAR_ANTIBODY_OFFER = ajaxGet.GetTextValue("IrregularOffer");//输血科反馈结果，不规则抗体筛查_供血者
            adverseTransfusionReacte.IRREGULAR_ANTIBODY_ACCEPT = ajaxGet.GetTextValue("IrregularAccept");//输血科反馈结果，不规则抗体筛查_受血者
            adverseTransfusionReacte.MATCH_BLOOD_WAY = ajaxGet.GetTextValue("MatchBloodWay");//交叉配血方法
            adverseTransfusionReacte.MATCH_BLOOD_RESULT = ajaxGet.GetTextValue("MatchBloodResult");//交叉配血结果
            adverseTransfusionReacte.EYE_WATCH_RESULT = ajaxGet.GetTextValue("EyeWatchResult");//目测结果
            adverseTransfusionReacte.OTHER_OPTIONS = ajaxGet.GetTextValue("OtherOptions");//其它

            #endregion
            #region 输血科

            // The transfusion department and the blood office each have a report time, a reporter
            // name and a user id; their times follow the same rule that an empty value means null.
            string TransfusionDeptReportTime = ajaxGet.GetTextValue("TransfusionDeptReportTime");//输血科上报时间
            if (!string.IsNullOrEmpty(TransfusionDeptReportTime))
            {
                adverseTransfusionReacte.TRANSFUSION_DEPT_REPORT_TIME = Convert.ToDateTime(TransfusionDeptReportTime);
            }
            else
            {
                adverseTransfusionReacte.TRANSFUSION_DEPT_REPORT_TIME = null;
            }
            adverseTransfusionReacte.TRANSFUSION_DEPT_REPORTER = ajaxGet.GetTextValue("TransfusionDeptReporter");//输血科上报人
            adverseTransfusionReacte.TRANSFUSION_USER_SYS_ID = ajaxGet.GetTextValue("TreportUserSysId");
            #endregion
            #region 血液管理办公室

            adverseTransfusionReacte.BLOOD_STATION_OPTIONS = ajaxGet.GetTextValue("BloodStationOptions");//血液管理办公室意见
            string BloodStationReportTime = ajaxGet.GetTextValue("BloodStationReportTime");//血液管理办公室上报时间
            if (!string.IsNullOrEmpty(BloodStationReportTime))
            {
                adverseTransfusionReacte.BLOOD_STATION_REPORT_TIME = Convert.ToDateTime(BloodStationReportTime);
            }
            else
            {
                adverseTransfusionReacte.BLOOD_STATION_REPORT_TIME = null;
            }
            adverseTransfusionReacte.BLOOD_STATION_REPORTER = ajaxGet.GetTextValue("BloodStationReporter");//血液管理办公室上报人
            adverseTransfusionReacte.BLOOD_STATION_USER_SYS_ID = ajaxGet.GetTextValue("BreportUserSysId");

            #endregion

            #region Xml里的添加
            // REPORT_POSITION is what the detail search compares with grate_title_name 1 and 2,
            // and with event_grate when report_dept_id is "-1".
            adverseTransfusionReacte.REPORT_POSITION = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportPosition")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportPosition"));//上报人职务
            adverseTransfusionReacte.REPORT_POSITION_OTHER = ajaxGet.GetTextValue("OtherReporterPostType");//上报人职务其他类别
            //添加字段用于保存红白区信息
            adverseTransfusionReacte.BAN_CI = ajaxGet.GetTextValue("BanCi");

            // ISQUALIFIED uses Convert.ToInt32, so a decimal string such as "1.0" throws here,
            // where the decimal fields would accept it.
            adverseTransfusionReacte.ISQUALIFIED = string.IsNullOrEmpty(ajaxGet.GetTextValue("isqualified")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("isqualified"));//检查是否合格


            adverseTransfusionReacte.DAGT_OFFER = ajaxGet.GetTextValue("DagtOffer");//血型DAGT--供血者
            adverseTransfusionReacte.DAGT_ACCEPT = ajaxGet.GetTextValue("DagtAccept");//血型DAGT--受血者
            adverseTransfusionReacte.TRANSFUSION_OPTIONS = ajaxGet.GetTextValue("TransfusionOptions");//输血科审批意见
            adverseTransfusionReacte.RE_RESULT = ajaxGet.GetTextValue("ReResult");//复查结果
            adverseTransfusionReacte.ZK_OPTIONS = ajaxGet.GetTextValue("ZKOptions");//专科医生复审意见
            adverseTransfusionReacte.OTHER_EYE_WATCH_RESULT = ajaxGet.GetTextValue("otherEyeWatchResult");//目测结果其他
            //用于专家讨论结果----科室审核意见
            adverseTransfusionReacte.CHECK_EXPERIMENT_RECORD = ajaxGet.GetTextValue("CheckExperimentRecord");//主检等检验情况
            adverseTransfusionReacte.CHECK_BLOOD_TYPE = ajaxGet.GetTextValue("CheckBloodType");//ABO血型等血型鉴定
            adverseTransfusionReacte.HEAD_DEPT_CHECK = ajaxGet.GetTextValue("headDeptCheck");//科室领导意见
            adverseTransfusionReacte.BLOOD_STATION_LY = ajaxGet.GetTextValue("BloodStationLy");//血液办意见
            #endregion

            return adverseTransfusionReacte;
        }

        /// <summary>
        /// 获取不良事件患者状态信息信息
        /// </summary>
        /// <returns></returns>
        private IList<Model.MEDICAL_EVENT_PAT_STATE> GetMedicalEventPatState(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // The client posts a count and then indexed fields EventPrePatState0, PatStateChild0,
            // otherPatState0 and so on. With a count of 2 the loop reads indexes 0 and 1, and an
            // empty count gives an empty list.
            IList<Model.MEDICAL_EVENT_PAT_STATE> medicalEventPatStateList = new List<Model.MEDICAL_EVENT_PAT_STATE>();
            decimal medicalEventPatStateCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatStateCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatStateCount"));

            for (int i = 0; i < medicalEventPatStateCount; i++)
            {
                Model.MEDICAL_EVENT_PAT_STATE medicalEventPatState = new Model.MEDICAL_EVENT_PAT_STATE();
                // An empty parent id becomes 0; the child and other texts are copied as posted.
                medicalEventPatState.PAT_STATE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatState" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatState" + i));
                medicalEventPatState.PAT_STATE_CHILD = ajaxGet.GetTextValue("PatStateChild" + i);
                medicalEventPatState.PAT_STATE_OTHER = ajaxGet.GetTextValue("otherPatState" + i);
                medicalEventPatStateList.Add(medicalEventPatState);
            }

            return medicalEventPatStateList;
        }

        /// <summary>
        /// 获取不良事件发生情况
        /// </summary>
        /// <returns></returns>
        private IList<Model.MEDICAL_EVENT_CASE> GetMedicalEventCase(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Case entries use the same scheme as the patient states: a count in EventCaseCount,
            // then EventCase, EventCaseChild and otherEventCase with the index appended.
            IList<Model.MEDICAL_EVENT_CASE> medicalEventCaseList = new List<Model.MEDICAL_EVENT_CASE>();
            decimal medicalEventCaseCount = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCaseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCaseCount"));

            for (int i = 0; i < medicalEventCaseCount; i++)
            {
                Model.MEDICAL_EVENT_CASE medicalEventCase = new Model.MEDICAL_EVENT_CASE();
                medicalEventCase.EVENT_CASE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCase" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCase" + i));
                medicalEventCase.EVENT_CASE_CHILD = ajaxGet.GetTextValue("EventCaseChild" + i);
                medicalEventCase.EVENT_CASE_OTHER = ajaxGet.GetTextValue("otherEventCase" + i);
                medicalEventCaseList.Add(medicalEventCase);
            }

            return medicalEventCaseList;
        }

        #endregion

        #endregion

        #region 统计菜单_输血不良反应统计
        /// <summary>
        /// 查看详细方法
        /// </summary>
        public void InFectionDetailData()
        {
            StringBuilder query = new StringBuilder();

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            // The card number comes from the "card_no" parameter, and the first table is returned
            // as a JSON string in "list".
            string cardNo = ajaxGet.GetTextValue("card_no");

            DataSet odsInfectionDetailData = adverseTransfusionReacteBLL.InFectionDetailData(cardNo);

            ajaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(odsInfectionDetailData.Tables[0]));
            odsInfectionDetailData.Dispose();
            ajaxSend.Send(this.response);
        }
        /// <summary>
        /// 输血不良反应统计
        /// </summary>
        public void LoadingTransfusionData()
        {
            int num_total = 0;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            // The conditions come from TermAssemblage. Query_HosType "1" loads the summary rows,
            // and any other value loads the child-level breakdown with the same conditions.
            string pathTmp = TermAssemblage(ajaxGet);

            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");//汇总类型
            DataSet ds = Query_HosType == "1" ? adverseTransfusionReacteBLL.LoadingTransfusionData(pathTmp) : adverseTransfusionReacteBLL.LoadingTransfusionChildData(pathTmp);
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]);
            // Only the summary has its NUM column summed into sum_infect_area; for example, rows
            // with NUM 3 and 4 give 7. For the breakdown the total stays 0.
            if (Query_HosType == "1" && ds != null)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    num_total += Convert.ToInt32(ds.Tables[0].Rows[i]["NUM"]);
                }
            }
            ajaxSend.AddTextParam("sum_infect_area", num_total.ToString());
            ajaxSend.AddTextParam("list", strJson);
            ajaxSend.Send(this.response);
        }
        /// <summary>
        /// Builds the statistics conditions: an optional reporting department name, a period on
        /// CLINICAL_REPORT_TIME when selectType is "0" or on PROCESSE_DATE otherwise, and a state
        /// filter. Unlike QueryDetailTerm, each period part arrives in its own parameter:
        /// text_begin_date, text_end_date, query_month, query_year, query_quarter and
        /// query_halfyear.
        /// </summary>
        public string TermAssemblage(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder query = new StringBuilder();
            query = query.Remove(0, query.Length);
            string reportDeptName = EscapeSqlValue(ajaxGet.GetTextValue("ReportDeptName"));//填报科室
            if (!string.IsNullOrEmpty(reportDeptName))
            {
                // The department filter is an exact match on the department name, not on its id.
                query.Append(" AND CLINICAL_REPORT_DEPT_NAME='" + reportDeptName + "' ");
            }

            string Query_HosType = ajaxGet.GetTextValue("Query_HosType");
            string query_type = ajaxGet.GetTextValue("query_type");
            string selectType = ajaxGet.GetTextValue("selectType");
            string cardState = EscapeSqlValue(ajaxGet.GetTextValue("CardState"));
            // This handler reads "selectType", while the detail search reads "select_Type"; the
            // two names are not interchangeable.
            if (selectType == "0")
            {
                //selectType==0,按照结算日期查询
                string beginDate;//登记日期--起始时间
                string endDate;//登记日期--截止时间
                string queryMonth;//月份--这个月
                string queryQuarter;//年--第几季度
                string queryHalfyear;//年--上半年或者下半年
                string queryYear;//年份--年
                switch (query_type)
                {
                    case "0":
                        beginDate = ajaxGet.GetTextValue("text_begin_date");
                        endDate = ajaxGet.GetTextValue("text_end_date");
                        if (!string.IsNullOrEmpty(beginDate))
                        {
                            query.Append(" AND CLINICAL_REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // The end date gets one day added and is compared with <, so the whole
                            // end day is counted.
                            query.Append(" AND CLINICAL_REPORT_TIME<TO_DATE('" + Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        queryMonth = EscapeSqlValue(ajaxGet.GetTextValue("query_month"));
                        if (!string.IsNullOrEmpty(queryMonth))
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'yyyy-MM') = '" + queryMonth + "'");
                        }
                        break;
                    case "2":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        queryQuarter = EscapeSqlValue(ajaxGet.GetTextValue("query_quarter"));
                        // A quarter filter is added only when both the quarter and the year are
                        // present; otherwise this period adds nothing.
                        if (!string.IsNullOrEmpty(queryQuarter))
                        {
                            if (!string.IsNullOrEmpty(queryYear))
                            {
                                query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'Q') = '" + queryQuarter + "'");
                                query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryYear + "'");
                            }
                        }
                        break;
                    case "3":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        queryHalfyear = ajaxGet.GetTextValue("query_halfyear");
                        // Half "1" needs a year before it adds months 1 to 6, while half "2" adds
                        // months 7 to 12 even without one. The year filter is then added
                        // separately whenever a year is present.
                        if (!string.IsNullOrEmpty(queryHalfyear) && queryHalfyear == "1")
                        {
                            if (!string.IsNullOrEmpty(queryYear))
                            {
                                query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') >=1");
                                query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') <=6");
                            }
                        }
                        else if (!string.IsNullOrEmpty(queryHalfyear) && queryHalfyear == "2")
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') >=7");
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(queryYear))
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryYear + "'");
                        }
                        break;
                    case "4":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        if (!string.IsNullOrEmpty(queryYear))
                        {
                            query.Append(" AND TO_CHAR(CLINICAL_REPORT_TIME, 'YYYY') = '" + queryYear + "'");
                        }
                        break;
                    // query_type "5" and unknown values add no period filter.
                    case "5":
                        break;
                    default:
                        break;
                }
            }
            else
            {
                //selectType=1,按照报告日期查询
                string beginDate;//登记日期--起始时间
                string endDate;//登记日期--截止时间
                string queryMonth;//月份--这个月
                string queryQuarter;//年--第几季度
                string queryHalfyear;//年--上半年或者下半年
                string queryYear;//年份--年
                switch (query_type)
                {
                    case "0":
                        beginDate = ajaxGet.GetTextValue("text_begin_date");
                        endDate = ajaxGet.GetTextValue("text_end_date");
                        if (!string.IsNullOrEmpty(beginDate))
                        {
                            query.Append(" AND PROCESSE_DATE>=TO_DATE('" + Convert.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            query.Append(" AND PROCESSE_DATE<TO_DATE('" + Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        queryMonth = EscapeSqlValue(ajaxGet.GetTextValue("query_month"));
                        if (!string.IsNullOrEmpty(queryMonth))
                        {
                            query.Append(" AND TO_CHAR(PROCESSE_DATE, 'yyyy-MM') = '" + queryMonth + "'");
                        }
                        break;
                    case "2":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        queryQuarter = EscapeSqlValue(ajaxGet.GetTextValue("query_quarter"));
                        if (!string.IsNullOrEmpty(queryQuarter))
                        {
                            if (!string.IsNullOrEmpty(queryYear))
                            {
                                query.Append(" AND TO_CHAR(PROCESSE_DATE, 'Q') = '" + queryQuarter + "'");
                                query.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + queryYear + "'");
                            }
                        }
                        break;
                    case "3":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        queryHalfyear = ajaxGet.GetTextValue("query_halfyear");
                        if (!string.IsNullOrEmpty(queryHalfyear) && queryHalfyear == "1")
                        {
                            if (!string.IsNullOrEmpty(queryYear))
                            {
                                query.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=1");
                                query.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=6");
                            }
                        }
                        else if (!string.IsNullOrEmpty(queryHalfyear) && queryHalfyear == "2")
                        {
                            query.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') >=7");
                            query.Append(" AND TO_CHAR(PROCESSE_DATE, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(queryYear))
                        {
                            query.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + queryYear + "'");
                        }
                        break;
                    case "4":
                        queryYear = EscapeSqlValue(ajaxGet.GetTextValue("query_year"));
                        if (!string.IsNullOrEmpty(queryYear))
                        {
                            query.Append(" AND TO_CHAR(PROCESSE_DATE, 'YYYY') = '" + queryYear + "'");
                        }
                        break;
                    case "5":
                        break;
                    default:
                        break;
                }
                // The processing-date branch always keeps only states 3 and 6, in addition to any
                // state filter added below.
                query.Append(" AND REPORT_CARD_STATE IN (3,6)");
            }



            // The state parameter selects groups: "6" means 3 or 6, "23" means 1, 21 or 44, and
            // "4" means 23 or 4. Any other value is matched exactly, so CardState 23 yields
            // REPORT_CARD_STATE IN (1,21,44).
            if (!string.IsNullOrEmpty(cardState))
            {
                if (cardState == "6")
                {
                    query.Append("  AND REPORT_CARD_STATE  IN (3,6)");
                }
                else if (cardState == "23")
                {
                    query.Append("  AND REPORT_CARD_STATE  IN (1,21,44)");
                }
                else if (cardState == "4")
                {
                    query.Append("  AND REPORT_CARD_STATE  IN (23,4)");
                }
                else
                {
                    query.Append("  AND REPORT_CARD_STATE='" + cardState + "'");
                }
            }
            return query.ToString();
        }
        /// <summary>
        /// 判断是否是科室
        /// </summary>
        /// <returns></returns>
        public bool IsDept(string hidLoginUserDeptId)
        {
            bool flag = false;
            ZYBLL.ConfigPage.ConfigPageBLL configPage = new ZYBLL.ConfigPage.ConfigPageBLL(this.hisDataObj);
            //判断科室还是科室人员
            string temp = "";
            // TfDeptId is read only when TfRadio is "0". Otherwise temp stays empty, Split gives a
            // single part, and the method returns false.
            if (configPage.ConfigXmlSelectNode("BasisConfig", "TfRadio") == "0")
            {
                temp = configPage.ConfigXmlSelectNode("BasisConfig", "TfDeptId");
            }
            // The department codes are the comma list after the first semicolon; for example
            // "x;D1,D2" makes D1 and D2 match.
            string[] type = temp.Split(';');
            if (type.Length > 1)
            {
                type = type[1].Split(',');
            }
            else
            {
                return false;
            }

            // Each configured code is compared with an exact, case-sensitive string equality, and
            // the loop stops at the first match.
            for (int i = 0; i < type.Length; i++)
            {
                if (hidLoginUserDeptId == type[i])
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        #endregion

        #region  院长审核保存

        /// <summary>
        ///院长审核保存 方法
        /// </summary>
        public void Save()
        {
            string result = string.Empty;
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(this.request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Only the discussion fields and CARD_NO are filled, so AddData receives a model whose
            // other fields are left at their defaults.
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = this.GetDiscussModel(ajaxGet); //保存卡片信息

            //赋值
            adverseTransfusionReacte.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            ZYUtilTools.Transfer transfer = new Transfer();
            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(transfer, this.hisDataObj);

            try
            {
                // This follows the add handler's commit pattern. A false result rolls back; a
                // failed commit throws into the catch, which rolls back and replies notok.
                bool operateResult = adverseTransfusionReacteBLL.AddData(adverseTransfusionReacte);
                if (operateResult)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + adverseTransfusionReacte.CARD_NO;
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
            catch (Exception se)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 获取保存model实体
        /// </summary>
        public void GetCardDataByCardIdTL()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(this.request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();

            AdverseTransfusionReacteBLL adverseTransfusionReacteBLL = new AdverseTransfusionReacteBLL(this.hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");//获取cardNo

            DataSet ds = null;
            // The card number is trimmed only for the emptiness test, and "0" counts as no number;
            // in both cases no read happens.
            if (!string.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")//判断输血流水单号是否为空
            {
                ds = adverseTransfusionReacteBLL.GetCardDataByCardIdTL(cardNo);
            }

            // An empty or missing result gives result "0" with no list. Otherwise the reply is "1"
            // plus the first table as the collection "list".
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");//result设为1
                ajaxSend.AddCollectParam("list", ds.Tables[0]);

            }
            else
            {
                ajaxSend.AddTextParam("result", "0");//result设为0
            }
            ajaxSend.Send(this.response);
        }
        /// <summary>
        /// 获取专家意见model
        /// </summary>
        /// <returns></returns>
        public Model.ADVERSE_TRANSFUSION_REACTER GetDiscussModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            Model.ADVERSE_TRANSFUSION_REACTER adverseTransfusionReacte = new Model.ADVERSE_TRANSFUSION_REACTER();
            adverseTransfusionReacte.DISCUSS_DEPT = ajaxGet.GetTextValue("DiscussDept");//讨论科室
            // An empty DiscussDate stays null. The cast to DateTime? lets the conditional combine
            // null with a parsed date.
            adverseTransfusionReacte.DISCUSS_DATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("DiscussDate")) ? (DateTime?)null : Convert.ToDateTime(ajaxGet.GetTextValue("DiscussDate"));//讨论日期
            adverseTransfusionReacte.DISCUSS_HOST = ajaxGet.GetTextValue("DiscussHost");//讨论主持人
            adverseTransfusionReacte.DISCUSS_TAKER = ajaxGet.GetTextValue("DiscussTaker");//记录人
            adverseTransfusionReacte.DISCUSS_PARTICIPANTS = ajaxGet.GetTextValue("DiscussParticipants");//参与讨论人员
            adverseTransfusionReacte.DISCUSS_EVENT_COURSE = ajaxGet.GetTextValue("DiscussEventCourse");//事件过程
            adverseTransfusionReacte.DISCUSS_SCIENTIFIC_COMMITTEE = ajaxGet.GetTextValue("DiscussScientificCommittee");//科室医务委员会资源及效果评价
            adverseTransfusionReacte.DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions"); ;//科室审核意见
            adverseTransfusionReacte.DISCUSS_MEASURES = ajaxGet.GetTextValue("DiscussMeasures"); ;//拟采取的整改防范措施

            return adverseTransfusionReacte;
        }


        #endregion

        /// <summary>
        /// Wraps each code in single quotes and joins them with commas, then cuts the trailing
        /// comma with Substring; for example {A,B} gives 'A','B'. The shown caller passes a Split
        /// result, which always has at least one element, so there is always a comma to cut.
        /// </summary>
        public string getDeptId(string[] deptCode)
        {
            string deptCodes = "";
            for (int i = 0; i < deptCode.Length; i++)
            {
                deptCodes += "'" + deptCode[i] + "'" + ",";
            }
            deptCodes = deptCodes.Substring(0, deptCodes.Length - 1);
            return deptCodes;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal it is
            // concatenated into; for example a'b becomes a''b. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
