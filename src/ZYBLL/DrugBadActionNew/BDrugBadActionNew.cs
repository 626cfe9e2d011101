/*
 * Handles one AJAX request per construction for the adverse drug reaction report card pages. The
 * constructor reads the "para" request value and calls exactly one handler. Each handler reads
 * form fields through ZYXmlAjaxGet, calls DrugBadActionNewBLL, and writes its reply to the shared
 * response through ZYXmlAjaxSend or AjaxSelectSender. Write handlers give the BLL a Transfer and
 * then either commit it with ExecuteAll or discard it with RollbackTran. SearchData builds SQL
 * condition text from the form and the login permission, and stores the result table on
 * AbstractSubPage for a later Excel export. The card review state comes from the config nodes
 * DERadio and DEDirector, the form value SubmitTo and the login permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using ZYBLL.ConfigPage;
using TelbeTo;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using ZYHISDAL;
using Model;
using System.Data;
using ZYBLL.ProcessPage;
using ZYBLL.MedicalNurseEvent;
using System.Web;
using System.Web.Services;
using System.Collections;

namespace ZYBLL.DrugBadActionNew
{
    /// <summary>
    /// 作用：药物不良反应-业务逻辑操作类
    /// 项目名称：药物滥用伤害症状监测系统
    /// 内容摘要：负责药物不良反应页面上的所有服务器端处理动作
    /// </summary>
    public class BDrugBadActionNew : AbstractBound
    {


        /// <summary>
        /// Set once by the constructor before dispatch; every handler builds its ZYXmlAjaxGet from
        /// this request.
        /// </summary>
        HttpRequest request;//定义服务器请求

        /// <summary>
        /// The handlers write their XML or select-list reply here. A handler that throws before
        /// sending leaves it untouched.
        /// </summary>
        HttpResponse response;//定义服务器响应

        /// <summary>
        /// All work happens during construction: the dispatch switch runs inside the constructor,
        /// so creating the object processes the request and writes the reply.
        /// </summary>
        public BDrugBadActionNew(AbstractSubPage page)
            : base(page)
        {

            // Both fields are assigned before the try block, so every handler called from the
            // switch can rely on them.
            request = page.Request;

            response = page.Response;

            // One try covers the dispatch. Handlers that do not catch their own exceptions end up
            // in the catch below.
            try
            {

                // The "para" value has the form "<action>" or "<action>|<argument>". For example,
                // "GetDrugName|1_X" selects GetDrugName with the argument "1_X". If "para" is
                // absent, Params returns null and the Split call throws into the catch below.
                string[] paras = page.Request.Params["para"].Split('|');

                // An action name that is not listed reaches the default branch, and no reply is
                // written for it.
                switch (paras[0])
                {
                    case "SaveData"://保存
                        SaveData();
                        break;
                    case "ModifyData"://修改
                        ModifyData();
                        break;
                    case "GetCardDataByCardId":
                        GetCardDataByCardId();
                        break;
                    case "SearchData"://查询
                        // The export table and column list are cleared before searching, so an
                        // exception inside SearchData leaves nothing stale for the export to pick
                        // up.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = String.Empty;
                        SearchData();
                        break;
                    case "CancelData"://作废
                        CancelData();
                        break;
                    case "GetDrugBadActionName":
                        GetDrugBadActionName();
                        break;
                    case "GetDrugBadActionNameList":
                        GetDrugBadActionNameList();
                        break;
                    case "GetDrugName":
                        // Only this action reads a second segment. If "para" has no '|', paras[1]
                        // throws IndexOutOfRangeException, which is logged below, and no reply is
                        // sent.
                        GetDrugName(paras[1]);
                        break;
                    case "GetCardIdByPatInHosId":
                        GetCardIdByPatInHosId();
                        break;
                    case "Save":
                        Save();
                        break;
                    case "GetCardDataByCardIdTL":
                        GetCardDataByCardIdTL();
                        break;
                    case "UpdateFileInfo":
                        UpdateFileInfo();
                        break;
                    case "DeleteArticleReportOther":
                        DeleteArticleReportOther();
                        break;
                    default:
                        break;
                }


            }

            catch (Exception ee)
            {

                // Exceptions are only logged here, tagged with the class name. No "result" value
                // is sent, so the page receives no reply text from this class.
                ZYHISDAL.ErrorLog.AddErrorLog("1", ee, this.GetType().Name);

            }


        }

        #region 转义SQL字符串
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">待拼接的值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal. For
            // example, a'b becomes a''b. A null input is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion

        #region 删除上传附件
        /// <summary>
        /// Deletes one uploaded attachment by the form value ArticleOtherId. The BLL delete is
        /// queued on a Transfer and committed only when the BLL reports success.
        /// </summary>
        private void DeleteArticleReportOther()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string strOtherId = ajaxGet.GetTextValue("ArticleOtherId");
            Transfer tran = new Transfer();
            // The BLL receives the Transfer, so its delete joins the unit of work that ExecuteAll
            // commits or RollbackTran discards.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(tran, this.hisDataObj);
            bool flag = false;
            try
            {
                flag = drugBad.DeleteArticleReportOther(strOtherId);
                if (flag)
                {
                    // The commit is attempted only after a true BLL result. A false ExecuteAll is
                    // written to the error log.
                    if (!tran.ExecuteAll())
                    {
                        ErrorLog.AddErrorLog("DeleteArticleReportOther、删除附件", "", "提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false BLL result discards whatever the BLL queued on the Transfer.
                    tran.RollbackTran();
                }
            }
            catch (Exception ee)
            {
                // Any exception during delete or commit also discards the queued work and is
                // logged with the full type name.
                tran.RollbackTran();
                ErrorLog.AddErrorLog("DeleteArticleReportOther-删除附件", ee, this.GetType().FullName);
            }
            // The reply carries "ok" when the BLL delete call returned true, and "notok" otherwise
            // or after an exception raised by that call.
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        #endregion

        #region 更改文件类型
        /// <summary>
        /// 更改文件类型
        /// </summary>
        public void UpdateFileInfo()
        {
            //获取前台传值
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);

            // Updates the type, type text and remark of one uploaded file identified by
            // strOtherId.
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string strOtherId = ajaxGet.GetTextValue("strOtherId");

            string strFileType = ajaxGet.GetTextValue("FileType");

            string strFileTypeText = ajaxGet.GetTextValue("FileTypeText");

            string strUpLoadRemark = ajaxGet.GetTextValue("UpLoadRemark");

            // This BLL is built without a Transfer, unlike the save, modify and delete paths, so
            // this method performs no commit or rollback of its own.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            int result = 0;

            // The BLL's boolean result alone decides the suffix of the reply.
            bool flag = drugBad.UpdateFileInfo(strOtherId, strFileType, strFileTypeText, strUpLoadRemark);

            // result is never changed from 0, so the reply text is always "0,ok" or "0,notok"
            // depending on flag.
            string strresult = result + ",";

            if (flag)
            {

                strresult += "ok";
            }
            else
            {

                strresult += "notok";
            }

            ajaxSend.AddTextParam("getresult", strresult);

            ajaxSend.Send(response);

        }
        #endregion

        #region 根据卡号查询
        /// <summary>
        /// 根据卡号查询
        /// </summary>
        public void GetCardDataByCardIdTL()
        {
            // Loads one card by the form value cardNo through the BLL's TL query and returns its
            // first table.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);
            string cardId = ajaxGet.GetTextValue("cardNo");
            DataSet ds = null;
            // A blank or "0" card number skips the query, so ds stays null and the reply is result
            // "0".
            if (!string.IsNullOrEmpty(cardId.Trim()) && cardId != "0")
            {


                ds = drugBad.GetCardDataByCardIdTL(cardId);



            }

            // Only the first table is inspected. Rows go back under "list" with result "1", and an
            // empty table gives result "0".
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {

                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }

            ajaxSend.Send(response);


        }


        #endregion

        #region 保存方法
        /// <summary>
        /// 保存方法
        /// </summary>
        public void Save()
        {
            // Stores the discussion (review meeting) fields of a card and replies "ok,<cardId>"
            // after a successful commit.
            string strResult = string.Empty;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //添加点评Model
            Model.DRUG_BAD_ACTION drugBadAction = GetDiscussModel(ajaxGet);

            // The card key comes from the form value CARD_NO here, not from cardId as in
            // AddDataToModel.
            drugBadAction.CARD_ID = ajaxGet.GetTextValue("CARD_NO");
            Transfer tran = new Transfer();
            // The BLL shares this Transfer, so AddData only queues work until ExecuteAll runs.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(tran, this.hisDataObj);

            try
            {

                bool flag = drugBad.AddData(drugBadAction);
                if (flag)
                {
                    // Committing turns the result into "ok," followed by the card id. For example,
                    // card id "C1" gives "ok,C1".
                    if (tran.ExecuteAll())
                    {
                        strResult = "ok," + drugBadAction.CARD_ID;
                    }
                    else
                    {
                        strResult = "notok";
                        // A failed commit is thrown so that the catch below rolls the Transfer
                        // back. The "notok" set just before is what gets sent.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");

                    }
                }
                else
                {
                    tran.RollbackTran();
                    strResult = "notok";
                }
            }
            catch (Exception ee)
            {
                // Any exception from AddData or the commit is swallowed after rollback, without
                // logging, and the reply is "notok".
                tran.RollbackTran();
                strResult = "notok";
            }
            ajaxSend.AddTextParam("result", strResult);
            ajaxSend.Send(response);
        }
        #endregion

        #region 作废方法
        /// <summary>
        /// 作废方法
        /// </summary>
        public void CancelData()
        {

            // Cancels a card by the form value strCardId and replies "ok" or "notok".
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // No Transfer is passed, so the cancel is not wrapped in a commit or rollback here.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            string strCardId = ajaxGet.GetTextValue("strCardId");
            bool flag = false;

            // A blank id skips the BLL call and leaves flag false, so the reply is "notok".
            if (!string.IsNullOrEmpty(strCardId.Trim()))
            {

                flag = drugBad.CancelData(strCardId);

            }

            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);

        }
        #endregion

        #region 修改方法
        /// <summary>
        /// 修改方法
        /// </summary>
        private void ModifyData()
        {

            // Updates an existing card from the full form. Depending on CardState, it also updates
            // the card state and writes a processing-log entry, all within one Transfer.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool flag = false;
            //添加药物不良反应监测卡

            DRUG_BAD_ACTION drugBadAction = new DRUG_BAD_ACTION();

            // CardState drives three things: whether the state is forced, whether UpdateCardState
            // runs ("10" or "2"), and whether the process log is written ("23" or "2").
            string CardStateCopy = ajaxGet.GetTextValue("CardState");//CardStateCopy表示用于判断是否存储数据库的状态


            // The login permission id from the base class selects the state inside the DERadio "0"
            // branch below.
            string hidPermissionId = LoginPermissionId;//hidPermissionId用于判断是科室用户还是药剂科科长

            // AddDataToModel copies the form into the model. When DERadio is "0", it also sets
            // EXAMINE_VERIFY_RESULT from the config and permission.
            AddDataToModel(drugBadAction, ajaxGet);

            string strOtherId = ajaxGet.GetTextValue("strOtherId");

            // For "10" or "2", the state set by AddDataToModel is replaced by the CardState number
            // itself. For example, CardState "10" gives EXAMINE_VERIFY_RESULT 10.
            if (CardStateCopy == "10" || CardStateCopy == "2")
            {
                drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(CardStateCopy);
            }

            Transfer tran = new Transfer();

            // Every BLL write in this method goes through this one Transfer, so the update, the
            // state change and the process log commit together or not at all.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(tran, this.hisDataObj);

            // Without a card id nothing is written, flag stays false, and the reply is "notok".
            if (!string.IsNullOrEmpty(drugBadAction.CARD_ID))
            {

                try
                {

                    // The form update is queued first. Its result is then ANDed with the later
                    // steps through flag.
                    flag = drugBad.ModifyData(drugBadAction, strOtherId);

                    bool updateState = false;

                    bool addTranFlag = false;

                    if (!string.IsNullOrEmpty(CardStateCopy))
                    {
                        // The state update runs only for CardState "10" or "2". For "23", flag is
                        // just the ModifyData result.
                        if (CardStateCopy == "10" || CardStateCopy == "2")
                        {
                            // 更新卡片状态
                            //取到配置文件，看用何种审核流程

                            ConfigPageBLL conBLL = new ConfigPageBLL(this.hisDataObj);

                            // These config values are re-read here because the state is recomputed
                            // for CardState "2" with the same rules that AddDataToModel applies.
                            string radioValue = conBLL.ConfigXmlSelectNode("BasisConfig", "DERadio");//用来判断是否直接进入药剂科审核；

                            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");//用来判断是否跳过科长提交，二级审核
                            string director = conBLL.ConfigXmlSelectNode("BasisConfig", "DEDirector");//用来判断是临床科室还是药剂的科长审核
                            // The recomputation applies only when DERadio is "0" and CardState is
                            // "2". For CardState "10", or when DERadio is not "0", the forced
                            // value from above stays.
                            if (radioValue == "0" && CardStateCopy == "2")
                            {
                                // Trace: with DEDirector "2" and SubmitTo "1", permission "7"
                                // gives twoVerify, permission "2" gives deptAlreadyVerify, and
                                // anything else gives toPhaVerify. DEDirector "2" with another
                                // SubmitTo falls to the last branch.
                                if (director == "2" && SubmitTo == "1")
                                {
                                    if (hidPermissionId == "7")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                                    }
                                    else
                                    {
                                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                                    }

                                }
                                else if (director == "1")
                                {
                                    // This branch uses the same permission mapping as the
                                    // DEDirector "2" case: "7" → twoVerify, "2" →
                                    // deptAlreadyVerify, otherwise toPhaVerify.
                                    if (hidPermissionId == "7")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                                    }
                                    else
                                    {
                                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                                    }


                                }
                                else//直接到药剂科
                                {
                                    // This branch covers any DEDirector other than "1", and "2"
                                    // without SubmitTo "1". It differs only in giving twoVerify to
                                    // the remaining permissions instead of toPhaVerify.
                                    if (hidPermissionId == "7")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                                    }
                                    else
                                    {
                                        // 双层次审核，并且卡片由药剂科上报，状态应为已通过
                                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);
                                    }
                                }

                            }

                            // Queues the state change. The literal 10 and the computed state are
                            // passed alongside the card id, with empty strings for the last two
                            // arguments.
                            updateState = drugBad.UpdateCardState(drugBadAction.CARD_ID, 10, Convert.ToDecimal(drugBadAction.EXAMINE_VERIFY_RESULT), "", "");

                            // flag stays true only if both the form update and the state update
                            // succeeded.
                            flag = flag ? updateState : false;


                        }
                        // The processing-log row is added only for CardState "23" or "2", and only
                        // while every earlier step has succeeded.
                        if (flag && (CardStateCopy == "23" || CardStateCopy == "2"))
                        {

                            // 插入数据处理流程表
                            addTranFlag = drugBad.AddProcessDataWhenAddCard(drugBadAction);
                            flag = flag ? addTranFlag : false;
                        }
                    }
                    // One commit covers all queued steps. Any false step instead rolls back
                    // everything queued on the Transfer.
                    if (flag)
                    {
                        flag = tran.ExecuteAll();
                        if (!flag)
                        {
                            // Throwing on a failed commit sends control to the catch, which rolls
                            // back and forces "notok".
                            throw new Exception("提交事务时未知程序错误,请联系管理员");

                        }
                    }
                    else
                    {
                        tran.RollbackTran();
                    }
                }
                catch (Exception ee)
                {
                    // Exceptions are not logged here. They only turn the reply into "notok" after
                    // the rollback.
                    flag = false;

                    tran.RollbackTran();
                }

            }

            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 查询方法
        /// </summary>
        private void SearchData()
        {

            // Runs one of three searches chosen by pageType, returns the rows as JSON under
            // "list", and keeps the table for the Excel export.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);

            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            StringBuilder sbCondition = new StringBuilder();

            // "CheckDetail" and "CheckDetailDataDrug" use DetailPageToAskQuery. Any other value,
            // including empty, uses StageOfCommonQuery and IntegratedQuery.
            string pageType = ajaxGet.GetTextValue("pageType");


            string cardState = ajaxGet.GetTextValue("cardState");

            string OverTime = ajaxGet.GetTextValue("OverTime");//超时上报类型

            // UnPassReason is escaped here because it is pasted into a LIKE literal in the
            // CheckDetailDataDrug branch.
            string UnPassReason = EscapeSql(ajaxGet.GetTextValue("UnPassReason"));//不通过原因

            string OverTimeDeal = ajaxGet.GetTextValue("OverTimeDeal");

            DataTable dt = null;
            if (pageType == "CheckDetail")
            {
                // DetailPageToAskQuery returns "<condition>|<max condition>". This branch keeps
                // only the first part.
                sbCondition.Append(DetailPageToAskQuery(ajaxGet, pageType).ToString().Split('|')[0]);//查询药物不良反应明细记录

                // The sex filter is an exact match on SEX_NAME, added only when SelectSex is
                // non-empty.
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("SelectSex")))//只有药物不良反应明细记录的点击查询中，才需要性别查询
                {
                    sbCondition.Append(" AND A.SEX_NAME='" + EscapeSql(ajaxGet.GetTextValue("SelectSex")) + "'");

                }
                string SelectAge = ajaxGet.GetTextValue("SelectAge");
                // Age buckets on PAT_AGE: "1" is under 20, "2" is 20–39, "3" is 40–59, "4" is 60
                // and over. For example, age 40 falls only in "3". Any other value adds no age
                // filter.
                switch (SelectAge)
                {
                    case "1":
                        sbCondition.Append("  AND A.PAT_AGE<20 ");
                        break;
                    case "2":
                        sbCondition.Append("  AND A.PAT_AGE>=20 AND  A.PAT_AGE<40");

                        break;
                    case "3":

                        sbCondition.Append("  AND A.PAT_AGE>=40 AND  A.PAT_AGE<60");
                        break;
                    case "4":
                        sbCondition.Append("  AND A.PAT_AGE>=60 ");
                        break;
                    default:
                        break;

                }

                // SelectAge is also passed to the BLL overload along with the finished condition
                // text.
                dt = drugBad.DetailPageToAskQueryDataTable(sbCondition.ToString(), SelectAge).Tables[0];
            }
            else if (pageType == "CheckDetailDataDrug")
            {
                // Both halves of the returned condition are used in this branch, one for the table
                // query and one for the second condition.
                string conditionstr = DetailPageToAskQuery(ajaxGet, pageType).ToString();

                string where = "";
                // Rows in state 30 are excluded unless that exact state is requested.
                if (cardState != "30")
                {
                    where = "  AND A.EXAMINE_VERIFY_RESULT <> '30'";
                }
                string tablewhere = conditionstr.Split('|')[0] + where;

                // The second half gets its own overtime and reason filters, which compare against
                // EVENT_DATE rather than DRUG_BAD_ACTION_TIME.
                string conditionstrforPDCDD = conditionstr.Split('|')[1];

                if (!string.IsNullOrEmpty(OverTime))
                {
                    if (OverTime == "1")
                    {
                        // Oracle date subtraction yields days, and × 86400 then ÷ 3600 turns that
                        // into hours. For example, a 1.5-day gap is 36 hours, so it matches
                        // OverTime "1" (>24) but not "2" (>48).
                        conditionstrforPDCDD += " and (ROUND(TO_NUMBER(REPORT_DATE - A.EVENT_DATE) * 24 * 60 * 60))/3600>24 ";

                    }
                    if (OverTime == "2")
                    {
                        conditionstrforPDCDD += " and (ROUND(TO_NUMBER(REPORT_DATE - A.EVENT_DATE) * 24 * 60 * 60))/3600>48   ";

                    }
                }

                // The literal strings "undefined" and "null", which the browser may send, are
                // treated as no filter.
                if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined"&&UnPassReason!="null")
                {
                    conditionstrforPDCDD += " and UNPASS_REASON LIKE '%" + UnPassReason + "%'";

                }

                // The four-argument overload takes the two condition texts plus cardState and
                // OverTimeDeal.
                dt = drugBad.DetailPageToAskQueryDataTable(tablewhere, conditionstrforPDCDD, cardState, OverTimeDeal).Tables[0];
            }

            else
            {


                // StageOfCommonQuery adds the date, card, department, drug, state and permission
                // filters.
                sbCondition.Append(StageOfCommonQuery(ajaxGet).ToString());//查询药物不良反应分中统计记录

                dt = drugBad.IntegratedQuery(sbCondition.ToString()).Tables[0];

            }

            string jsonStr = "";
            // When dt is null, the reply sends an empty "list" string.
            if (dt != null)
            {
                int rows = dt.Rows.Count;//查询总记录数

                // The whole table is serialized, so the client receives every row the BLL query
                // returned.
                jsonStr = JsonTools.CCSSearch.GetJsonByDataTable(dt);//将查询数据转换为Json格式，用于前台显示

            }

            // These are assigned through the type, so the latest search's table and column list
            // replace the previous ones for the export.
            AbstractSubPage.ExcelDataTable = dt;
            // excelColumns is stored as sent by the page and not validated here.
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            ajaxSend.AddTextParam("list", jsonStr);
            ajaxSend.Send(response);

        }


        #region 常规_查询条件
        /// <summary>
        /// 界面--》查询条件按钮的拼接语句
        /// </summary>
        /// <returns>sb字符串</returns>
        public StringBuilder StageOfCommonQuery(ZYXmlAjaxGet ajaxGet)
        {

            // Builds the condition for the general search. Each fragment starts with " AND", so
            // the text is appended after an existing WHERE condition.
            StringBuilder sb = new StringBuilder();

            // Both dates are expected as yyyy-mm-dd because they are pasted in front of a time and
            // parsed with to_date.
            string strBeginData = EscapeSql(ajaxGet.GetTextValue("text_begin_date"));

            string strEndData = EscapeSql(ajaxGet.GetTextValue("text_end_date"));

            string strReportId = EscapeSql(ajaxGet.GetTextValue("card_no"));

            string strReportDepName = EscapeSql(ajaxGet.GetTextValue("deptName"));

            string strDrugName = EscapeSql(ajaxGet.GetTextValue("drugName"));

            // The user id and department id are escaped because they are pasted into IN and
            // equality literals below.
            string strUserId = EscapeSql(hisDataObj.UserSysId);

            string strPermission = LoginPermissionId;

            string hidLoginUserDeptId = EscapeSql(hisDataObj.DeptId);

            string strUserBelongToDept = ajaxGet.GetTextValue("userBelongToDept");

            string strUserCode = LoginUser.UserCode;


            if (!string.IsNullOrEmpty(strBeginData))
            {
                // The begin day starts at 00:00:00 and the end day ends at 23:59:59, so both
                // chosen days are included.
                sb.Append(" AND A.REPORT_DATE >= to_date('" + strBeginData + " 00:00:00','yyyy-mm-dd hh24:mi:ss')");
            }
            if (!string.IsNullOrEmpty(strEndData))
            {
                sb.Append(" AND A.REPORT_DATE <= to_date('" + strEndData + " 23:59:59','yyyy-mm-dd hh24:mi:ss')");
            }

            if (!string.IsNullOrEmpty(strReportId))
            {
                // The card number filter is a substring match anywhere in CARD_ID.
                sb.Append(" AND A.CARD_ID LIKE'%" + strReportId + "%'");
            }
            if (!string.IsNullOrEmpty(strReportDepName))
            {
                // The value read from the form key deptName is matched exactly against A.DEPT_ID.
                sb.Append("  AND A.DEPT_ID= '" + strReportDepName + "'");
            }

            if (!string.IsNullOrEmpty(strDrugName))
            {
                // DB is a table alias that must exist in the query the BLL builds around this
                // text.
                sb.Append("  AND DB.TRADE_NAME LIKE  '%" + strDrugName + "%'");

            }

            string cardState = EscapeSql(ajaxGet.GetTextValue("CardState"));

            if (!string.IsNullOrEmpty(cardState))
            {

                // CardState "6" matches states 3 and 6 together. Any other non-empty value must
                // match exactly.
                if (cardState == "6")//合并审核中与审核没通过的
                {
                    sb.Append(" AND ( A.EXAMINE_VERIFY_RESULT='3' OR  A.EXAMINE_VERIFY_RESULT='6')");
                }
                else
                {
                    sb.Append(" AND A.EXAMINE_VERIFY_RESULT='" + cardState + "'");
                }
            }

            // The login permission limits which cards are visible. An unlisted permission gets an
            // always-false condition.
            switch (strPermission)
            {
                case "0":
                case "1":
                    //获得对应部门的所有员
                    ProcessPageBLL pageBll = new ProcessPageBLL(this.hisDataObj);
                    // For permissions "0" and "1", the user's own id is replaced by the list from
                    // GetAllUserSysId when that list is non-empty. The text is placed between the
                    // quotes of IN ('...'), so a list must already carry its inner ',' separators.
                    string users = pageBll.GetAllUserSysId(strUserId);
                    if (!string.IsNullOrEmpty(users))
                    {
                        strUserId = users;
                    }
                    sb.Append(" AND A.USER_SYS_ID  IN ('" + strUserId + "')");
                    break;
                case "2":

                    // Permission "2" is restricted only when IsDept is false. Then a user sees
                    // their own cards plus cards whose processing log names the login department
                    // with CARD_TYPE of 2 or more. When IsDept is true, nothing is added.
                    if (!IsDept(hidLoginUserDeptId))
                    {
                        string strTranCardString = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID = '"
                                               + hidLoginUserDeptId + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + hidLoginUserDeptId
                                               + "' OR  DUTY_DEPTMENT_ID = '" + hidLoginUserDeptId + "')  AND CARD_TYPE >= 2) ";

                        sb.Append(" AND (A.USER_SYS_ID IN('" + strUserId + "')").Append(strTranCardString.ToString()).Append(")");
                    }
                    break;
                case "7"://药剂科

                    ProcessPageBLL pageBll1 = new ProcessPageBLL(this.hisDataObj);
                    // For permission "7", the department ids mapped from the user code replace the
                    // login department when the mapping is non-empty.
                    string deptNames = pageBll1.GetDeptMaoppingHarm(strUserCode);
                    if (!string.IsNullOrEmpty(deptNames))
                    {
                        hidLoginUserDeptId = deptNames;
                    }
                    // Cards are visible when they belong to one of those departments or when the
                    // processing log names one of them with CARD_TYPE of 2 or more.
                    string strFarmacyCardString1 = " OR A.CARD_ID IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "') OR  DUTY_DEPTMENT_ID IN ('" + hidLoginUserDeptId + "'))  AND CARD_TYPE >= 2) ";
                    sb.Append(" AND (A.DEPT_ID IN('" + hidLoginUserDeptId + "')").Append(strFarmacyCardString1.ToString()).Append(")");
                    break;
                case "9"://药剂科科长                    
                case "8":
                case "10":
                    // Permissions "9", "8" and "10" get 1=1, which adds no restriction.
                    sb.Append(" AND 1=1 ");
                    break;

                default:
                    // 1=5 is never true, so an unknown permission matches no rows.
                    sb.Append(" and  1=5");
                    break;

            }

            return sb;
        }
        #endregion

        #region 科长权限判断
        /// <summary>
        /// 科长权限判断
        /// </summary>
        /// <returns>判断后的结果</returns>
        public bool IsDept(string hidLoginUserDeptId)
        {

            // Returns true when the given department id appears in the config list DeDeptId. The
            // list is read only while DERadio is "0".
            bool isDeptFlag = false;
            ConfigPageBLL conBLL = new ConfigPageBLL(this.hisDataObj);

            string radioValue = "";
            if (conBLL.ConfigXmlSelectNode("BasisConfig", "DERadio") == "0")
            {
                // DeDeptId is expected as "<anything>;<id>,<id>,...". Only the part after the
                // first ';' is used.
                radioValue = conBLL.ConfigXmlSelectNode("BasisConfig", "DeDeptId");
            }

            // When DERadio is not "0", radioValue stays empty, Split gives a single element, and
            // the method returns false.
            string[] array = radioValue.Split(';');

            if (array.Length > 1)
            {
                // Example: "x;11,12" gives ["11","12"], so department "12" returns true and "13"
                // returns false.
                array = array[1].Split(',');
            }
            else
            {
                return false;
            }

            // Exact, case-sensitive string comparison, stopping at the first match.
            for (int i = 0; i < array.Length; i++)
            {

                if (hidLoginUserDeptId == array[i])
                {
                    isDeptFlag = true;

                    break;
                }

            }

            return isDeptFlag;

        }
        #endregion

        #region ADR-W2-药物警戒-药物滥用伤害：药物滥用伤害监测明细记录查询的拼接语句
        /// <summary>
        /// DetailPage的Ask查询的拼接语句(药物不良反应医院明细记录查询分两块来写：一个是药物不良反应医院明细记录总的查询和药物不良反应医院明细记录数据明细查询的)
        /// </summary>
        /// <param name="ajaxGet">ajaxGet</param>
        /// <param name="pageType">pageType</param>
        /// <returns>拼接好的SQL语句</returns>
        public string DetailPageToAskQuery(ZYXmlAjaxGet ajaxGet, string pageType)
        {
            // The first condition filters against EXAMINE_VERIFY_RESULT and DEPT_ID columns for
            // the table query.
            StringBuilder strbCondition = new StringBuilder();//药物不良反应医院明细记录查询总的sb
            // The second condition mirrors the first but uses REPORT_CARD_STATE and
            // REPORT_DEPT_ID. Both are returned joined by '|'.
            StringBuilder strbForMaxCon = new StringBuilder();//SE000001-查询条件-->SE00000101选择最高查询条件的分中统计

            #region 声明一些查询所需变量
            // StaticsPageName and card_type_name together decide the extra blocking conditions
            // near the end.
            string strPageName = ajaxGet.GetTextValue("StaticsPageName");//模糊查询的菜单名称

            string cardType = ajaxGet.GetTextValue("card_type_name");//表格的类型

            // query_term has the form "<kind>_<part1>_<part2>"; see the switches below for how
            // each kind uses the parts.
            string strQueryTerm = EscapeSql(ajaxGet.GetTextValue("query_term"));//查询时间类型

            string strDrugName = EscapeSql(ajaxGet.GetTextValue("drug_name"));//药物名称

            string strReportDepName = EscapeSql(ajaxGet.GetTextValue("reportDeptName"));//上报单位名称

            string report_dept_id = EscapeSql(ajaxGet.GetTextValue("report_dept_id"));//归属科室id

            string event_grate = EscapeSql(ajaxGet.GetTextValue("event_grate"));//事件分类

            string strRationalName = ajaxGet.GetTextValue("grate_title_name");//不良反应不合理用药名称

            string strUserId = ajaxGet.GetTextValue("LoginUserId").Trim();

            string strPermission = ajaxGet.GetTextValue("LoginUserPermision").Trim();

            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");

            string strUserBelongToDept = ajaxGet.GetTextValue("userBelongToDept");

            #region 药物不良反应---添加上报时间查询条件，这部分其实可以用新加字段作为区分
            // select_Type "0" filters on A.REPORT_DATE. Any other value filters on the processing
            // date L.PROCESSE_DATE and limits to states 3 and 6.
            string strselect_Type = ajaxGet.GetTextValue("select_Type");

            string cardState = EscapeSql(ajaxGet.GetTextValue("cardState"));

            string OverTime = ajaxGet.GetTextValue("OverTime");

            string UnPassReason = EscapeSql(ajaxGet.GetTextValue("UnPassReason"));
            #endregion

            #endregion

            #region 药物不良反应(添加审核状态->驳回的卡片)
            // The state filter goes to both strings but compares different columns in each.
            if (!string.IsNullOrEmpty(cardState) && cardState != "undefined")
            {
                strbCondition.Append(" AND A.EXAMINE_VERIFY_RESULT='" + cardState + "'");

                strbForMaxCon.Append(" AND A.REPORT_CARD_STATE='" + cardState + "'");
            }

            #endregion

            //查询条件--->选择最高查询条件时的sb字符串
            #region 查询时间，时间类型
            if (strselect_Type == "0")//查询条件
            {
                // A query_term with fewer parts than its kind reads makes Split()[n] throw
                // IndexOutOfRangeException, and an unparseable date makes Convert.ToDateTime
                // throw. Both propagate to the constructor's catch.
                switch (strQueryTerm.Split('_')[0])
                {
                    // The kind "undefined" still carries a start date in part 1 and gets only a
                    // lower bound.
                    case "undefined":
                        strbCondition.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                        strbForMaxCon.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                        break;
                    case "SelfDate":

                        // SelfDate: part 1 is an inclusive start and part 2 an end day. Either
                        // part may be empty to leave that side open.
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            strbCondition.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                            strbForMaxCon.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                        }
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[2]))
                        {
                            // The end day is moved forward one day and compared with <, so every
                            // time on the end day is included. For example, an end day D gives
                            // REPORT_DATE < D+1 00:00:00.
                            strbCondition.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");//+1是为了转换时间.AddDays(1)

                            strbForMaxCon.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");//+1是为了转换时间.AddDays(1)

                        }
                        break;
                    case "Month":
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            // Month expects part 1 as yyyy-MM, because it is compared with
                            // TO_CHAR(REPORT_DATE, 'yyyy-MM').
                            strbCondition.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + strQueryTerm.Split('_')[1] + "'");

                            strbForMaxCon.Append(" AND TO_CHAR(A.REPORT_DATE, 'yyyy-MM') = '" + strQueryTerm.Split('_')[1] + "'");

                        }
                        break;
                    case "Quarter":
                        // Quarter needs both parts: part 1 is the year and part 2 the quarter
                        // digit, which Oracle's 'Q' format renders as 1 to 4.
                        if ((!string.IsNullOrEmpty(strQueryTerm.Split('_')[1])) && (!string.IsNullOrEmpty(strQueryTerm.Split('_')[2])))
                        {
                            strbCondition.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + strQueryTerm.Split('_')[2] + "'");

                            strbCondition.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");

                            strbForMaxCon.Append(" AND TO_CHAR(A.REPORT_DATE, 'Q') = '" + strQueryTerm.Split('_')[2] + "'");

                            strbForMaxCon.Append("  AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");
                        }
                        break;
                    case "Year":
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            strbCondition.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");

                            strbForMaxCon.Append("  AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");
                        }
                        break;
                    default:
                        // An unknown kind blocks both strings with 1=5, so no rows match.
                        strbCondition.Append(" AND 1=5");
                        strbForMaxCon.Append(" AND 1=5");
                        break;
                }
            }
            else//done条件
            {
                // In this branch "undefined" has no case and therefore falls to the blocking
                // default.
                switch (strQueryTerm.Split('_')[0])
                {
                    case "SelfDate":

                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            strbCondition.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                            strbForMaxCon.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[1]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                        }
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[2]))
                        {
                            strbCondition.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                            strbForMaxCon.Append("  AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(strQueryTerm.Split('_')[2]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                        }
                        break;
                    case "Month":
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            strbCondition.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + strQueryTerm.Split('_')[1] + "'");


                            strbForMaxCon.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + strQueryTerm.Split('_')[1] + "'");

                        }
                        break;
                    case "Quarter":
                        if ((!string.IsNullOrEmpty(strQueryTerm.Split('_')[1])) && (!string.IsNullOrEmpty(strQueryTerm.Split('_')[2])))
                        {
                            strbCondition.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + strQueryTerm.Split('_')[2] + "'");

                            strbCondition.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");

                            strbForMaxCon.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + strQueryTerm.Split('_')[2] + "'");

                            strbForMaxCon.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");
                        }
                        break;
                    case "Year":
                        if (!string.IsNullOrEmpty(strQueryTerm.Split('_')[1]))
                        {

                            strbCondition.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");


                            strbForMaxCon.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + strQueryTerm.Split('_')[1] + "'");
                        }
                        break;
                    default:
                        strbCondition.Append(" AND 1=5");
                        strbForMaxCon.Append(" AND 1=5 ");
                        break;
                }
                // The processing-date search is also limited to states 3 and 6 with a responsible
                // department set on the log row.
                strbCondition.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");

                strbForMaxCon.Append(" AND A.REPORT_CARD_STATE IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
            }
            #endregion

            #region 添加查询条件--》药物不良反应---》点击药物不良反应监测卡的药物详细情况
            // The drug name is a substring match on B.GENERIC_NAME in both strings.
            if (!string.IsNullOrEmpty(strDrugName))
            {
                strbCondition.Append(" AND B.GENERIC_NAME LIKE '%" + strDrugName + "%' ");

                strbForMaxCon.Append(" AND B.GENERIC_NAME LIKE '%" + strDrugName + "%' ");
            }
            #endregion

            if (!string.IsNullOrEmpty(strReportDepName))
            {
                strbCondition.Append(" AND A.DEPT_NAME='" + strReportDepName + "'");

                strbForMaxCon.Append(" AND A.DEPT_NAME='" + strReportDepName + "'");
            }

            // Cancelled cards (CANCEL_DATA other than 0) are excluded from both strings.
            strbCondition.Append(" AND A.CANCEL_DATA=0   ");//过滤作废的卡，防止上报数加1

            strbForMaxCon.Append(" AND A.CANCEL_DATA=0   ");

            // report_dept_id "-1" applies only event_grate, as a REPORT_POSITION filter. Any other
            // value takes the department, grade and severity filters below.
            if (report_dept_id == "-1")
            {//一级科室
                if (!string.IsNullOrEmpty(event_grate))
                {
                    strbCondition.Append(" AND A.REPORT_POSITION='" + event_grate + "'");

                    strbForMaxCon.Append(" AND A.REPORT_POSITION='" + event_grate + "'");
                }
            }
            else//二级科室
            {

                #region 归属科室

                if (!string.IsNullOrEmpty(report_dept_id))
                {
                    // The department filter compares DEPT_ID in the first string and
                    // REPORT_DEPT_ID in the second.
                    strbCondition.Append(" AND ( A.DEPT_ID='" + report_dept_id + "') ");

                    strbForMaxCon.Append(" AND ( A.REPORT_DEPT_ID='" + report_dept_id + "') ");
                }
                #endregion

                #region 事件分类
                // event_grate "6", "7" or "8" is filtered as EVENT_GRATE '2'. Other non-empty
                // values are matched as given.
                if (!string.IsNullOrEmpty(event_grate) && (event_grate == "6" || event_grate == "7" || event_grate == "8"))
                {
                    strbCondition.Append(" AND A.EVENT_GRATE='2'");

                    strbForMaxCon.Append(" AND A.EVENT_GRATE='2'");

                }
                else
                {
                    if (!string.IsNullOrEmpty(event_grate))
                    {
                        strbCondition.Append(" AND A.EVENT_GRATE='" + event_grate + "'");

                        strbForMaxCon.Append("  AND A.EVENT_GRATE='" + event_grate + "'");
                    }
                }
                #endregion

                #region 不良反应不合理用药

                // "all" adds nothing, "1" keeps REPORT_POSITION 1 or 2, and "2" keeps
                // REPORT_POSITION 3.
                if (strRationalName == "all")
                {



                }
                else if (strRationalName == "1")
                {
                    strbCondition.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                    strbForMaxCon.Append("   AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
                }
                else if (strRationalName == "2")
                {
                    strbCondition.Append(" AND A.REPORT_POSITION=3 ");
                    strbForMaxCon.Append(" AND A.REPORT_POSITION=3 ");
                }
                else
                {


                    // The three Chinese severity labels map to EVENT_GRATE_CHILD 6, 7 and 8 in
                    // that order. Any other label adds nothing.
                    if (!string.IsNullOrEmpty(strRationalName) && strRationalName == "轻度")
                    {
                        strbCondition.Append(" AND A.EVENT_GRATE_CHILD='6'");
                        strbForMaxCon.Append("  AND A.EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(strRationalName) && strRationalName == "中度")
                    {
                        strbCondition.Append(" AND A.EVENT_GRATE_CHILD='7'");
                        strbForMaxCon.Append(" AND A.EVENT_GRATE_CHILD='7'");

                    }
                    if (!string.IsNullOrEmpty(strRationalName) && strRationalName == "重度")
                    {
                        strbCondition.Append(" AND A.EVENT_GRATE_CHILD='8'");
                        strbForMaxCon.Append("  AND A.EVENT_GRATE_CHILD='8'");
                    }
                }


                #region 如果是点击不良反应的医院明细记录的话，加载相对应的查询条件
                // Rows without a generic drug name are dropped, except for pageType
                // CheckDetailDataDrug, and only from the first string.
                if (ajaxGet.GetTextValue("pageType") != "CheckDetailDataDrug")//点击药物不良反应的第二块查询，医院明细记录的时候不能加这个条件，因为这个药物不能重复
                {
                    strbCondition.Append("AND B.GENERIC_NAME IS NOT NULL ");
                }

                #endregion


                #endregion
            }

            #region 条件判断

            // For the EventGrateStatisitcs page, the card type blocks one string. DE blocks the
            // second; MDE and CEE block the first and limit the second to PAGE_TYPE 8 or 9.
            if (strPageName == "EventGrateStatisitcs")
            {
                switch (cardType)
                {
                    case "DE":
                        strbForMaxCon.Append(" AND 1=5 ");
                        break;
                    case "MDE":
                        strbCondition.Append(" AND 1=5 ");
                        strbForMaxCon.Append(" AND PAGE_TYPE=8 ");
                        break;
                    case "CEE":
                        strbCondition.Append(" AND 1=5 ");
                        strbForMaxCon.Append(" AND PAGE_TYPE=9 ");
                        break;
                    default:
                        break;
                }
            }

            // The first string always excludes state 30 unless state 30 itself was requested.
            if (cardState != "30")
            {
                strbCondition.Append("   AND A.EXAMINE_VERIFY_RESULT NOT IN (30)");
            }

            //添加超时上报的下拉框功能
            if (!string.IsNullOrEmpty(OverTime))
            {
                if (OverTime == "1")
                {
                    // Same hours arithmetic as in SearchData, but measured from
                    // DRUG_BAD_ACTION_TIME: more than 24 hours for "1", more than 48 for "2".
                    strbCondition.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - DRUG_BAD_ACTION_TIME) * 24 * 60 * 60))/3600>24   ");
                }
                if (OverTime == "2")
                {
                    strbCondition.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - DRUG_BAD_ACTION_TIME) * 24 * 60 * 60))/3600>48   ");
                }
            }

            // The unpass reason is a substring match, added only to the first string.
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                strbCondition.Append(" and UNPASS_REASON LIKE '%" + UnPassReason + "%'");

            }
            #endregion

            // The '|' separator is what SearchData splits on to get index 0 and index 1.
            return strbCondition.ToString() + "|" + strbForMaxCon.ToString();

        }
        #endregion




        #endregion

        #region 根据cardId
        /// <summary>
        /// 根据cardId
        /// </summary>
        public void GetCardDataByCardId()
        {
            // Loads a card with its child event rows and its attached documents, and sends each
            // set with its own flag.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);
            string cardId = ajaxGet.GetTextValue("cardId");

            DataSet ds = null;
            
            // A blank or "0" card id skips every query, and the reply is result "0".
            if (!string.IsNullOrEmpty(cardId.Trim()) && cardId != "0")
            {


                ds = drugBad.GetCardDataByCardId(cardId);

             

            }

            // The child data and documents are loaded only after the main card was found.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {

                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);

                //不良事件信息
                DataSet dsDrugBadActionChild = drugBad.GetDrugBadActionChildData(cardId);

                // The first two characters of the card id are dropped and the rest is parsed as a
                // decimal key. For example, "AB00012" gives 12. A non-numeric remainder throws
                // FormatException into the constructor's catch.
                DataTable dtOtherReport = drugBad.GetArticleReportOtherList(Convert.ToDecimal(cardId.Remove(0,2)), "1");

                // result_child is "1" whenever the child query returned a first table, even an
                // empty one.
                if (dsDrugBadActionChild != null && dsDrugBadActionChild.Tables[0] != null)
                {

                    ajaxSend.AddTextParam("result_child", "1");

                    ajaxSend.AddCollectParam("list_child", dsDrugBadActionChild.Tables[0]);

                }
                else
                {
                    ajaxSend.AddTextParam("result_child", "0");
                }
                //不良事件相关文档
                if (dtOtherReport != null)
                {
                    // The document table is sent whenever it is non-null. The "1" passed with it
                    // is a fixed argument to the BLL.
                    ajaxSend.AddTextParam("articleOtherReportDt", "1");
                    ajaxSend.AddCollectParam("articleOtherReportDtList", dtOtherReport);
                }
                else
                {
                    ajaxSend.AddTextParam("articleOtherReportDt", "0");
                }
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            if (ds != null)
            {
                // The card DataSet is disposed only after its table has been added to the reply.
                ds.Dispose();
            }
            // One Send writes all the flags and tables collected above.
            ajaxSend.Send(response);

        }

        #endregion

        #region 根据住院号获得cardId
        /// <summary>
        /// 根据住院号获得cardId
        /// </summary>
        public void GetCardIdByPatInHosId()
        {

            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            // Looks up the card id for an inpatient code and sends whatever string the BLL returns
            // under "cardId".
            string strPatInHosId = ajaxGet.GetTextValue("patInHosCode");

            string strCardId = drugBad.GetCardIdByPatInHosId(strPatInHosId);

            ajaxSend.AddTextParam("cardId", strCardId);

            ajaxSend.Send(response);
        }

        #endregion

        #region  获得根据文本框输入查询输出关键词
        /// <summary>
        /// 获得根据文本框输入查询输出关键词
        /// </summary>
        public void GetDrugBadActionNameList()
        {
            //获取前台传值
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            // Keyword search for reaction names. The "1" overload's first table is returned as
            // JSON under "list".
            string txtKey = ajaxGet.GetTextValue("txtKey");
            //按XML构建回发封装对象
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //业务逻辑代码
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            DataSet ds = drugBad.GetDrugBadActionName(txtKey, "1");

            // ds.Tables[0] is read without a null check, so a null DataSet from the BLL throws
            // into the constructor's catch.
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));

            ajaxSend.Send(response);
        }
        #endregion

        #region  获得根据文本框输入查询输出关键词
        /// <summary>
        /// 获得根据文本框输入查询输出关键词
        /// </summary>
        public void GetDrugBadActionName()
        {
            //获取前台传值
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            // Feeds the typed text to the single-argument name lookup for a select-style dropdown.
            string strInputStr = ajaxGet.GetTextValue("inputstr");
            //按XML构建回发封装对象
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //业务逻辑代码
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);

            DataSet ds = drugBad.GetDrugBadActionName(strInputStr);

            // AjaxSelectSender writes the reply itself, so the ajaxSend created above is never
            // sent.
            AjaxSelectSender selectSender = new AjaxSelectSender(ds, 2, false, null);
            //输出流
            selectSender.Response(response);
        }
        #endregion

        #region  获得药品名称
        /// <summary>
        /// 获得药品名称
        /// </summary>
        /// <param name="arrayoutOrInHos">0门诊药品，1_1住院药品编码，2门诊药品编码</param>
        public void GetDrugName(string arrayoutOrInHos)
        {
            // The argument comes from the second '|' segment of "para" and is split on '_'. The
            // first part selects outpatient ("0") or inpatient ("1").
            string[] array = arrayoutOrInHos.Split('_');
            string str;
            string strDeptCode = "";
            //获取前台传值
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            string strInputStr = ajaxGet.GetTextValue("inputstr");
            //按XML构建回发封装对象
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //业务逻辑代码
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(this.hisDataObj);
            DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
            DataSet ds = null;
			#region 高值耗材
            DataSet dsMssCon = null;
            //MASS是否开启
            string strMssCon = "";
            // The MASS config row is read for every call, though only the inpatient branch passes
            // it on.
            dsMssCon = bll.GetMASSUN();
            // Reads CONFIG_VALUE from the first row of the first table. An empty result throws
            // IndexOutOfRangeException.
            strMssCon = dsMssCon.Tables[0].Rows[0]["CONFIG_VALUE"].ToString();
			#endregion
            if (array[0] == "0")//门诊药品--》根据编码
            {
                // The outpatient branch needs at least three parts and uses the third. For
                // example, "0_x_C" gives "C".
                str = array[2];

                // The outpatient lookup takes the typed text and that code.
                ds = drugBad.GetMzDrugName(strInputStr, str);
            }
            else if (array[0] == "1")//住院药品
            {
                // ->截取数组的下标值为1的数据 
                strDeptCode = array[1];

                // The inpatient branch uses the second part as department code. For example,
                // "1_D01" gives "D01", passed along with the MASS config value.
                ds = drugBad.GetDrugName(strInputStr, strDeptCode, strMssCon);
            }

            // Any other first part leaves ds null, and that null is handed to the select sender.
            AjaxSelectSender selectSender = new AjaxSelectSender(ds, 4, false, null);
            //输出流
            selectSender.Response(response);
        }
        #endregion

        #region 保存方法
        /// <summary>
        /// 保存方法
        /// </summary>
        public void SaveData()
        {

            // Saves a new or edited card and sets its review state. After a successful commit it
            // sends notifications, and it replies with the result and the card id.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            bool flag = false;
            //添加药物不良反应监测卡

            DRUG_BAD_ACTION drugBadAction = new DRUG_BAD_ACTION();

            // AddDataToModel copies the form fields. Its state choice is recomputed below with an
            // extra fallback.
            AddDataToModel(drugBadAction, ajaxGet);
            //获得配置文件是否启用线下审核，以及是临床科室审核还是药剂科科长
            ConfigPageBLL conBLL = new ConfigPageBLL(this.hisDataObj);

            string radioValue = conBLL.ConfigXmlSelectNode("BasisConfig", "DERadio");//用来判断是否直接进入药剂科审核；
            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");//用来判断是否跳过科长提交，二级审核
            string hidPermissionId = LoginPermissionId;//hidPermissionId用于判断是科室用户还是药剂科科长
            string director = conBLL.ConfigXmlSelectNode("BasisConfig", "DEDirector");//用来判断是临床科室还是药剂的科长审核

            string isOpenDZK = conBLL.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");//判断是否需要电子看板

            // CardState "SaveNotSubmit" saves without submitting; "Submit" enables the dashboard
            // and messaging pushes after the commit.
            string cardState = ajaxGet.GetTextValue("CardState");//用于判断是保存，还是提交

            string strOtherId = ajaxGet.GetTextValue("strOtherId");

            // userId, the ward codes and the ward ids are used only for the dashboard message.
            string userId = ajaxGet.GetTextValue("userId");
            //住院科别编码
            string zyCode = ajaxGet.GetTextValue("ZYCODE");
            //住院科别ID
            string zyId = ajaxGet.GetTextValue("ZYID");

            string mzId = ajaxGet.GetTextValue("MZID");
            //门诊科别编码
            string mzCode = ajaxGet.GetTextValue("MZCODE");

            // isOpenYX "1" enables the messaging push after a submitted save.
            string strOpenYX = conBLL.ConfigXmlSelectNode("BasisConfig", "isOpenYX");

            #region 判断卡片状态
            // Never read after being set here.
            int isSendMessageFlag = 0;
            // The same permission mapping as in AddDataToModel. Unlike there, DERadio other than
            // "0" falls back to sureSubmit.
            if (radioValue == "0")
            {
                // Trace: DERadio "0", DEDirector "2", SubmitTo "1", permission "2" gives
                // deptAlreadyVerify. The same inputs with SubmitTo "0" fall through to the last
                // branch.
                if (director == "2" && SubmitTo == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                    }

                }
                else if (director == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                    }
                }
                else//直接到药剂科
                {
                    if (hidPermissionId == "7")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为已通过
                        drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);
                    }
                }




            }
            else//没有选择线下审核
            {
                // When DERadio is anything other than "0", every card is stored as sureSubmit
                // regardless of permission.
                drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.sureSubmit);
            }
            // "SaveNotSubmit" overrides every rule above, storing noSubmitVerify.
            if (cardState == "SaveNotSubmit")
            {//保存不提交的话是未提交
                drugBadAction.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.noSubmitVerify);

            }
            #endregion

            // REPORT_DATE is replaced with the server time, discarding any ReportDate value
            // AddDataToModel read from the form.
            drugBadAction.REPORT_DATE = System.DateTime.Now;//用于表明上报时间
            Transfer tran = new Transfer();

            // The save is queued on this Transfer and stays uncommitted until ExecuteAll.
            DrugBadActionNewBLL drugBad = new DrugBadActionNewBLL(tran, this.hisDataObj);

            try
            {

                // strOtherId is passed with the model for the BLL to handle.
                flag = drugBad.SaveData(drugBadAction, strOtherId);
                // The card is read back through the same BLL before the commit. This DataSet is
                // used only for the dashboard JSON below.
                DataSet ds = drugBad.GetCardDataByCardId(drugBadAction.CARD_ID);

                if (flag)
                {
                    // Committing decides the reply. A failed commit is thrown so the outer catch
                    // rolls back and sets "notok".
                    flag = tran.ExecuteAll();
                    if (!flag)
                    {
                        throw new Exception("提交事务时未知程序错误,请联系管理员");

                    }
                    #region 事物提交成功后发送消息
                    // Notifications run only after a successful commit, so a failed save never
                    // notifies.
                    if (flag)
                    {

                        // Messaging failures are swallowed here, so a committed save still replies
                        // "ok" even if every push throws.
                        try
                        {
                            #region 网络上报，触发发送消息 提交向药剂科科长 发送消息
                            ProcessPageBLL pbl = new ProcessPageBLL(this.hisDataObj);
                            // The phone message goes out on every successful save, whatever
                            // CardState is.
                            pbl.SendMessageToPhone("9");
                            #endregion

                            // The dashboard message needs isOpenDZK "1", a "Submit" CardState and
                            // a non-empty patient name.
                            if (isOpenDZK == "1")
                            {
                                if (cardState == "Submit")
                                {
                                    if (drugBadAction.PAT_NAME != "")
                                    {
                                        // ds.Tables[0] is read before the null check on the table.
                                        // A null ds throws here and lands in the swallowing catch.
                                        DataTable dtFanAlert = ds.Tables[0];
                                        //把更新后的字符串放入Json
                                        string strJsonAlert = "";
                                        //拼接Json字符串
                                        if (dtFanAlert != null)
                                        {
                                            strJsonAlert = JsonTools.CCSSearch.GetJsonByDataTableDZK(dtFanAlert);
                                        }
                                        // "DE" is passed as a fixed argument along with the
                                        // reporter, patient and ward values and the card JSON.
                                        pbl.SendMessageToZK(drugBadAction.USER_SYS_ID, drugBadAction.REPORTER_NAME, userId, "", drugBadAction.PAT_NAME, drugBadAction.SEX_NAME, drugBadAction.PAT_AGE, mzId, zyId, zyCode, mzCode, "DE", strJsonAlert);
                                    }
                                }
                            }


                            #region 网络上报的时候推送医心
                            // The messaging push needs isOpenYX "1" and a "Submit" CardState. Only
                            // DEDirector "0" and "1" choose recipients, and any other value sends
                            // nothing.
                            if (strOpenYX == "1")
                            {
                                if (cardState == "Submit")
                                {
                                    Transfer server = new Transfer();
                                    // This local bll is a MedicalNurseEventBLL and is distinct
                                    // from the DrugBadActionNewBLL used above.
                                    MedicalNurseEventBLL bll = new MedicalNurseEventBLL(hisDataObj);
                                    string receiveName = "";

                                    if (director == "0")
                                    {
                                        // 获得临床科室配置文件
                                        string strDept = conBLL.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
                                        // MeDeptId is expected as "<anything>;<id>,<id>,...".
                                        // Without a ';', [1] throws and the swallowing catch ends
                                        // the push.
                                        string[] array = strDept.Split(';')[1].Split(',');
                                        // getDeptId turns the ids into a quoted list for the
                                        // department lookup. For example, ["11","12"] becomes
                                        // "'11','12'".
                                        string deptId = getDeptId(array);
                                        DataSet DSuser = bll.SearchDeptName(deptId);
                                        receiveName = "新上报一条【药物不良反应】不良事件";
                                        pbl.SendMessageToYX(drugBadAction.USER_SYS_ID, drugBadAction.REPORTER_NAME
                                , drugBadAction.PAT_IN_HOS_ID
                                , drugBadAction.DEPT_NAME
                                , drugBadAction.DEPT_ID
                                , DSuser, receiveName);
                                    }
                                    else if (director == "1")
                                    {
                                        // For DEDirector "1", the recipients come from
                                        // SearchDeptUser instead of the department list.
                                        DataSet DSRemind = bll.SearchDeptUser();//根据主任的TypeId查询content表的数据

                                        receiveName = "新上报一条【药物不良反应】不良事件";
                                        pbl.SendMessageToYX(drugBadAction.USER_SYS_ID, drugBadAction.REPORTER_NAME
                                , drugBadAction.PAT_IN_HOS_ID
                                , drugBadAction.DEPT_NAME
                                , drugBadAction.DEPT_ID
                                , DSRemind, receiveName);
                                    }
                                }
                            }
                            #endregion
                        }
                        catch (Exception ee)
                        {
                        }
                    } 
                    #endregion
                }
                else
                {
                    tran.RollbackTran();
                }
            }
            catch (Exception ee)
            {
                // Exceptions from the save or commit are not logged here. They only set "notok"
                // after rollback.
                flag = false;

                tran.RollbackTran();
            }


            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            // The card id is returned even when the save failed, taken from the model as filled
            // from the form.
            ajaxSend.AddTextParam("cardId", drugBadAction.CARD_ID);
            ajaxSend.Send(response);
        }
        #endregion

        #region 添加数据到Model
        /// <summary>
        /// 添加数据到Model
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="ajaxGet">ajaxGet</param>
        private void AddDataToModel(DRUG_BAD_ACTION model, ZYXmlAjaxGet ajaxGet)
        {
            #region 判断卡片的状态
            // Copies all card fields from the form into model. When DERadio is "0", it also sets
            // EXAMINE_VERIFY_RESULT; otherwise the model's state is left as it was.
            ConfigPageBLL conBLL = new ConfigPageBLL(this.hisDataObj);

            string radioValue = conBLL.ConfigXmlSelectNode("BasisConfig", "DERadio");//用来判断是否直接进入药剂科审核；
            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");//用来判断是否跳过科长提交，二级审核
            string director = conBLL.ConfigXmlSelectNode("BasisConfig", "DEDirector");//用来判断是临床科室还是药剂的科长审核
            string hidPermissionId = LoginPermissionId;//hidPermissionId用于判断是科室用户还是药剂科科长
            // The mapping matches SaveData and ModifyData: permission "7" → twoVerify, "2" →
            // deptAlreadyVerify, others → toPhaVerify, or twoVerify in the last branch.
            if (radioValue == "0")
            {
                // DEDirector "2" counts only with SubmitTo "1". Otherwise, DEDirector values other
                // than "1" use the last branch.
                if (director == "2" && SubmitTo == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                    }

                }
                else if (director == "1")
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为被其它科室转到药剂科审核
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.toPhaVerify);
                    }

                }
                else//直接到药剂科
                {
                    if (hidPermissionId == "7")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);

                    }
                    else if (hidPermissionId == "2")
                    {
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.deptAlreadyVerify);

                    }
                    else
                    {
                        // 双层次审核，并且卡片由药剂科上报，状态应为已通过
                        model.EXAMINE_VERIFY_RESULT = Convert.ToDecimal(ReportCardState.twoVerify);
                    }
                }




            }//if (radioValue == "0")

            #endregion

            #region 添加字段
            // CARD_ID comes from the form key cardId and is also copied into each drug row below.
            model.CARD_ID = ajaxGet.GetTextValue("cardId");//卡片序列号

            model.USER_SYS_ID = ajaxGet.GetTextValue("userSysId");

            model.DEPT_ID = ajaxGet.GetTextValue("deptId");//科室ID

            model.DEPT_NAME = ajaxGet.GetTextValue("DeptName");//科室名称

            //报告人或报告单位
            model.REPORTER_NAME = ajaxGet.GetTextValue("ReporterName");//报告人姓名



            #region 添加内部报告传入数据

            //公共门诊号，门诊明细单号，门诊质控号
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");//门诊号

            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");//门诊ID

            model.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");//所属医疗机构编码

            model.CARD_TYPE = ajaxGet.GetTextValue("CardType");//卡片类型

            model.ENCODE = ajaxGet.GetTextValue("Encode");//卡片代码

            model.NEW_REPORT = ajaxGet.GetTextValue("NewReport");//新的还是待访

            model.REPORT_TYPE = ajaxGet.GetTextValue("ReportType");//报告卡类型

            model.REPORT_UNIT_TYPE = ajaxGet.GetTextValue("ReportUnitType");//报告单位类型

            model.OTHER_REPORT_UNIT_TYPE = ajaxGet.GetTextValue("OtherReportUnitType");//其它报告单位类型的录入值

            model.PAT_NAME = ajaxGet.GetTextValue("PatName");//患者姓名

            model.SEX_NAME = ajaxGet.GetTextValue("SexName");//患者性别

            model.PAT_AGE = ajaxGet.GetTextValue("PatAge");//患者年龄

            model.NATION = ajaxGet.GetTextValue("Nation");//民族

            // Optional numbers and dates follow one rule: an empty form value stores null, and
            // anything else is parsed, with unparseable text throwing FormatException.
            if (ajaxGet.GetTextValue("PatWeight") == "")
            {
                model.PAT_WEIGHT = null;//患者体重

            }
            else
            {
                model.PAT_WEIGHT = Convert.ToDecimal(ajaxGet.GetTextValue("PatWeight"));//患者体重
            }

            model.CONTACT_PHONE = ajaxGet.GetTextValue("PersonalContactPhone");//上报人联系电话
            model.PAST_DIAGNOSE_NAME = ajaxGet.GetTextValue("PastDiagnoseName");//疾病名称
            model.HOSPITAL_NAME = ajaxGet.GetTextValue("HospitalName");//医院名称
            #endregion

            model.PAST_DRUG_BAD_ACTION = ajaxGet.GetTextValue("PastDrugBadAction");//既往药物不良反应应经历

            model.PAST_DRUG_BAD_ACTION_DES = ajaxGet.GetTextValue("PastDrugBadActionDes");//既往药物不良反应情况描述

            model.FAMILY_DRUG_BAD_ACTION = ajaxGet.GetTextValue("FamilyDrugBadAction");//家族药物不良反应应经历

            model.FAMILY_DRUG_BAD_ACTION_DES = ajaxGet.GetTextValue("FamilyDrugBadActionDes");//家族药物不良反应情况描述

            //公共用药是否大于等于5种，滥用和误用

            model.DRUG_BAD = ajaxGet.GetTextValue("DrugBad");//用药史中是否有“滥用”

            model.DRUG_BAD1 = ajaxGet.GetTextValue("DrugBad1");//用药史中是否有“误用”

            model.DRUG_EVENT = ajaxGet.GetTextValue("DrugEvent");//用药史中是否有“不良事件”

            model.DRUG_EVENT1 = ajaxGet.GetTextValue("DrugEvent1");//用药史中是否有“不良事件”

            //公共病情注记，以及伪滥用和伪误用

            model.JZ_BAD = ajaxGet.GetTextValue("JZBad");//病程记录注记中是否有“滥用”

            model.JZ_BAD1 = ajaxGet.GetTextValue("JZBad1");//病程记录注记中是否有“伪滥用”

            model.JZ_DRUG = ajaxGet.GetTextValue("JZDrug");//病程记录注记中是否有“误用”

            model.JZ_DRUG1 = ajaxGet.GetTextValue("JZDrug1");//病程记录注记中是否有“伪误用”

            //公共相关重要信息，过敏史

            model.RELATED_IMPORT_INFO = ajaxGet.GetTextValue("RelationImportInFo");//相关重要信息——>合并症和原患疾病Select中的文本值

            model.ALLERGIC_HISTORY = ajaxGet.GetTextValue("AllergicHistory");//过敏史

            model.OTHER_RELATED_IMPORT_INFO = ajaxGet.GetTextValue("OtherRelationImportInFo");//如果相关重要信息Select中选择了其它，则要添加用户自定义的内容

            //不良事件发生情况

            model.DRUG_BAD_ACTION_NAME = ajaxGet.GetTextValue("DrugBadActionName");//不良事件——>药物不良反应名称

            //药物不良反应发生时间
            if (ajaxGet.GetTextValue("DrugBadActionTime") == "")
            {
                model.DRUG_BAD_ACTION_TIME = null;//药物不良反应发生时间

            }
            else
            {
                model.DRUG_BAD_ACTION_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DrugBadActionTime"));//药物不良反应发生时间
            }



            model.DRUG_BAD_ACTION_PROCESS = ajaxGet.GetTextValue("DrugBadActionProcess");//药物不良反应发生过程

            #region（添加严重情况格子和其子项）


            // The three grade fields store 0 instead of null when their form value is null or
            // empty.
            model.EVENT_GRATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrate"));

            model.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));


            model.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));

            #endregion

            model.DRUG_BAD_ACTION_RESULT = ajaxGet.GetTextValue("DrugBadActionReasult");//药物不良反应发生时的转归情况

            model.DRUG_BAD_ACTION_SEQUELA = ajaxGet.GetTextValue("DrugBadActionSequela");//后遗症表现

            model.DEATH_REASON = ajaxGet.GetTextValue("DeathReason");//死亡原因

            if (ajaxGet.GetTextValue("DeathTime") == "")
            {
                model.DEATH_TIME = null;//死亡时间

            }
            else
            {
                model.DEATH_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("DeathTime"));//死亡时间
            }



            model.SYMPTOM_ALLEVIATE = ajaxGet.GetTextValue("SymptomAlleviate");//药物引发的症状是否减轻或消失

            model.AGAIN_USE_DRUG_SHOW_BAD = ajaxGet.GetTextValue("AgainUseDrugShowBad");//再次使用使用可疑药物是否再次出现同样反应

            model.AFFECT_PAST_DIAGNOSE = ajaxGet.GetTextValue("AffectPastDiagnose");//不良事件影响

            model.REPORTER_APPRAISE = ajaxGet.GetTextValue("ReporterAppraise");//报告人评价


            model.REPORTER_AUTOGRAPH = ajaxGet.GetTextValue("ReporterAutograph");//报告人签名

            model.REPORT_UNIT_APPRAISE = ajaxGet.GetTextValue("ReportUnitAppraise");//报告单位评价

            model.REPORT_UNIT_AUTOGRAPH = ajaxGet.GetTextValue("ReportUnitAutograph");//报告单位签名

            //报告人信息

            model.REPORTER_CONTACT_PHONE = ajaxGet.GetTextValue("ReporterContactPhone");//联系电话

            model.REPORTER_PROFESSION = ajaxGet.GetTextValue("ReporterProfession");//职业

            model.OTHER_REPORTER_PROFESSION = ajaxGet.GetTextValue("OtherReporterProfession");//其它职业

            model.MAIL_BOX = ajaxGet.GetTextValue("MailBox");//邮箱

            model.REPORTER_INFO_AUTOGRAPH = ajaxGet.GetTextValue("ReporterInFoAutograph");//报告人信息签字

            model.REPORT_UNIT_NAME = ajaxGet.GetTextValue("ReportUnitName");//报告单位名称

            model.REPORT_UNIT_CONTACTER = ajaxGet.GetTextValue("ReportUnitContacts");//报告单位联系人

            model.REPORT_UNIT_PHONE = ajaxGet.GetTextValue("ReportUnitPhone");//报告单位联系电话

            // This ReportDate is replaced by the current time in SaveData, but kept in ModifyData.
            if (ajaxGet.GetTextValue("ReportDate") == "")
            {
                model.REPORT_DATE = null;//报告日期

            }
            else
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));//报告日期
            }



            model.MANUFACTURE_MESSAGE_SOURCE = ajaxGet.GetTextValue("ManufacturerEnterpriseMessage");//药品生产厂家和企业信息来源

            model.OTHER_MESSAGE_SOURCE = ajaxGet.GetTextValue("OtherManufacturerEnterpriseMessage");//药品生产厂家和企业信息来源输入框中输入的其它的值

            model.REMARK = ajaxGet.GetTextValue("Remark");//备注

            // The suspected and concomitant drug lists are built from indexed form keys. A missing
            // count key makes either builder throw.
            model.SUSPECTED_DRUG_LIST = GetSuspectedDrugList(ajaxGet);//存储怀疑药物的List

            model.COMBINED_DRUG_LIST = GetCombinedDrugList(ajaxGet);//存储并用药物的List
            #region 添加的---->新21版的时候没有的注记字段
            model.AGE = ajaxGet.GetTextValue("Age");//产生不良反应时的年龄

            model.SERIOUS_ADVERSE_REACTE = ajaxGet.GetTextValue("SeriousAdverseReactions");//重要不良反应个数

            // Only the exact value "yes" stores "1". Any other value, including empty, stores "0".
            model.IS_HAVE_OTHER = ajaxGet.GetTextValue("isHaveOther") == "yes" ? "1" : "0"; //是否有其它注记

            model.ONLINE_REPORT = ajaxGet.GetTextValue("OnlineReport");//是否纸质上报

            model.IS_IN_COURSE_RECORD = ajaxGet.GetTextValue("IsInCourseRecord");//病程记录里面是否有过敏或者危机生命的反应 


            //患者出生日期
            if (ajaxGet.GetTextValue("BrthTime") == "")
            {
                model.BIRTH_TIME = null;//出生日期

            }
            else
            {
                model.BIRTH_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("BrthTime"));//出生日期
            }

            model.DOSAGE_TYPE = ajaxGet.GetTextValue("DosageType");//剂型Id

            #endregion

            #endregion

        }
        #endregion

        #region 获得怀疑药品的数据集合
        /// <summary>
        /// 获得怀疑药品的数据集合
        /// </summary>
        /// <param name="ajaxGet">传入的ajaxGet</param>
        /// <returns>怀疑药品的集合</returns>
        private IList<DRUG_BAD_ACTION_USED_DRUG> GetSuspectedDrugList(ZYXmlAjaxGet ajaxGet)
        {
            // Builds one row per suspected drug from keys suffixed with a zero-based index. For
            // example, SuspectedDrugNum "2" reads SusTradeName0 and SusTradeName1.
            IList<DRUG_BAD_ACTION_USED_DRUG> suspectedDrugList = new List<DRUG_BAD_ACTION_USED_DRUG>();

            // Convert.ToInt32 throws FormatException for empty or non-numeric text. A count of 0
            // returns an empty list.
            int suspectedDrugNum = Convert.ToInt32(ajaxGet.GetTextValue("SuspectedDrugNum"));

            for (int i = 0; i < suspectedDrugNum; i++)
            {
                DRUG_BAD_ACTION_USED_DRUG item = new DRUG_BAD_ACTION_USED_DRUG();
                // Every row takes the card id of the main card so the rows are tied to it.
                item.CARD_ID = ajaxGet.GetTextValue("cardId");

                // The fixed Chinese label marks these rows as suspected drugs, as opposed to the
                // concomitant label used in GetCombinedDrugList.
                item.USED_DRUG_TYPE = "怀疑药品";//使用药品类型

                item.VALIDATE_ID = ajaxGet.GetTextValue("SusValidateId" + i);//批准文号

                item.TRADE_NAME = ajaxGet.GetTextValue("SusTradeName" + i);//药品商品名称

                item.GENERIC_NAME = ajaxGet.GetTextValue("SusGenericName" + i);//药品通用名称

                item.MANUFACTURER = ajaxGet.GetTextValue("SusManufactruer" + i);//生产厂家

                item.PRODUCT_BATCH_ID = ajaxGet.GetTextValue("SusProductBatchId" + i);//生产批号              

                item.USAGE_AND_MEASUREMENT = ajaxGet.GetTextValue("SusUsageAndMeasurement" + i);//用法用量
                item.UNIT = ajaxGet.GetTextValue("SusUnit" + i);//单位
                item.DAY = ajaxGet.GetTextValue("SusDay" + i);//天数
                item.SECOND = ajaxGet.GetTextValue("SusSecond" + i);//次数
                // Empty start or end dates are stored as null. Any other text must parse as a date
                // or the whole request fails.
                if (ajaxGet.GetTextValue("SusDrugStartDate" + i) == "")
                {
                    item.DRUG_START_DATE = null;//开始日期

                }
                else
                {
                    item.DRUG_START_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("SusDrugStartDate" + i));//开始日期
                }

                if (ajaxGet.GetTextValue("SusDrugEndDate" + i) == "")
                {
                    item.DRUG_END_DATE = null;//结束日期


                }
                else
                {
                    item.DRUG_END_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("SusDrugEndDate" + i));//结束日期

                }

                item.USE_DRUG_REASON = ajaxGet.GetTextValue("SusUseDrugReason" + i);//用药原因  现修改为 原患基础疾病

                item.DOSAGE_FORM = ajaxGet.GetTextValue("SusDosageForm" + i);//剂型

                item.ADMINISTRATION_ROUTE = ajaxGet.GetTextValue("SusAdministrationRoute" + i);//给药途径

                suspectedDrugList.Add(item);
            }

            return suspectedDrugList;
        }
        #endregion

        #region 获得并用药物的数据集合
        /// <summary>
        /// 获得并用药物的数据集合
        /// </summary>
        /// <param name="ajaxGet">传入的ajaxGet</param>
        /// <returns>并用药物的集合</returns>
        private IList<DRUG_BAD_ACTION_USED_DRUG> GetCombinedDrugList(ZYXmlAjaxGet ajaxGet)
        {

            // Same structure as GetSuspectedDrugList, but reading the count from CombinedDrugNum
            // and keys prefixed with Com.
            IList<DRUG_BAD_ACTION_USED_DRUG> combinedDrugList = new List<DRUG_BAD_ACTION_USED_DRUG>();

            // An empty or non-numeric count throws FormatException. A count of 0 gives an empty
            // list.
            int combinedDrugNum = Convert.ToInt32(ajaxGet.GetTextValue("CombinedDrugNum"));


            for (int i = 0; i < combinedDrugNum; i++)
            {
                DRUG_BAD_ACTION_USED_DRUG item = new DRUG_BAD_ACTION_USED_DRUG();

                item.CARD_ID = ajaxGet.GetTextValue("cardId");

                // The fixed Chinese label marks these rows as concomitant drugs.
                item.USED_DRUG_TYPE = "并用药品";//使用药品类型

                item.VALIDATE_ID = ajaxGet.GetTextValue("ComValidateId" + i);//批准文号

                item.TRADE_NAME = ajaxGet.GetTextValue("ComTradeName" + i);//药品商品名称

                item.GENERIC_NAME = ajaxGet.GetTextValue("ComGenericName" + i);//药品通用名称

                item.MANUFACTURER = ajaxGet.GetTextValue("ComManufactruer" + i);//生产厂家

                item.PRODUCT_BATCH_ID = ajaxGet.GetTextValue("ComProductBatchId" + i);//生产批号              

                item.USAGE_AND_MEASUREMENT = ajaxGet.GetTextValue("ComUsageAndMeasurement" + i);//用法用量
                item.UNIT = ajaxGet.GetTextValue("ComUnit" + i);//单位
                item.DAY = ajaxGet.GetTextValue("ComDay" + i);//天数
                item.SECOND = ajaxGet.GetTextValue("ComSecond" + i);//次数
                if (ajaxGet.GetTextValue("ComDrugStartDate" + i) == "")
                {
                    item.DRUG_START_DATE = null;//开始日期

                }
                else
                {
                    item.DRUG_START_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ComDrugStartDate" + i));//开始日期
                }

                if (ajaxGet.GetTextValue("ComDrugEndDate" + i) == "")
                {
                    item.DRUG_END_DATE = null;//结束日期


                }
                else
                {
                    item.DRUG_END_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ComDrugEndDate" + i));//结束日期

                }

                item.USE_DRUG_REASON = ajaxGet.GetTextValue("ComUseDrugReason" + i);//用药原因  现修改为 原患基础疾病

                item.DOSAGE_FORM = ajaxGet.GetTextValue("ComDosageForm" + i);//剂型

                item.ADMINISTRATION_ROUTE = ajaxGet.GetTextValue("ComAdministrationRoute" + i);//给药途径

                combinedDrugList.Add(item);
            }
            return combinedDrugList;
        }
        #endregion

        #region 获取药物不良反应监测卡点评页表格中Model的属性值
        /// <summary>
        /// 添加方法，得到要上报的数据，并封装成药物不良反应监测卡点评的model
        /// </summary>
        /// <returns></returns>
        public DRUG_BAD_ACTION GetDiscussModel(ZYXmlAjaxGet ajaxGet)
        {
            // Returns a new model with only the discussion fields set. Save then adds CARD_ID
            // before storing it.
            DRUG_BAD_ACTION drugAdverseReaction = new DRUG_BAD_ACTION();

            drugAdverseReaction.DISCUSS_DEPT = ajaxGet.GetTextValue("DiscussDept");

            // An empty DiscussDate stores null. Otherwise the text must parse as a date.
            drugAdverseReaction.DISCUSS_DATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("DiscussDate")) ? (DateTime?)null : Convert.ToDateTime(ajaxGet.GetTextValue("DiscussDate"));

            drugAdverseReaction.DISCUSS_HOST = ajaxGet.GetTextValue("DiscussHost");

            drugAdverseReaction.DISCUSS_TAKER = ajaxGet.GetTextValue("DiscussTaker");
            //参加人员
            drugAdverseReaction.DISCUSS_PARTICIPANTS = ajaxGet.GetTextValue("DiscussParticipants");

            drugAdverseReaction.DISCUSS_EVENT_COURSE = ajaxGet.GetTextValue("DiscussEventCourse");

            drugAdverseReaction.DISCUSS_SCIENTIFIC_COMMITTEE = ajaxGet.GetTextValue("DiscussScientificCommittee");

            drugAdverseReaction.DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions");

            drugAdverseReaction.DISCUSS_MEASURES = ajaxGet.GetTextValue("DiscussMeasures");

            return drugAdverseReaction;
        }
        #endregion
        #region 由科室代码转换为科室ID字符串
        /// <summary>
        /// 由科室代码转换为科室ID字符串
        /// </summary>
        /// <param name="deptCode">科室代码的集合</param>
        /// <returns>转换后的字符串</returns>
        public string getDeptId(string[] deptCode)
        {
            // Wraps each code in single quotes and joins them with commas, for use inside an SQL
            // IN list.
            string deptId = "";
            for (int i = 0; i < deptCode.Length; i++)
            {
                deptId += "'" + deptCode[i] + "',";

            }
            // Substring drops the trailing comma. An empty array leaves "" here, so Substring(0,
            // -1) throws ArgumentOutOfRangeException.
            deptId = deptId.Substring(0, deptId.Length - 1);

            return deptId;
        }
        #endregion


    }




}
