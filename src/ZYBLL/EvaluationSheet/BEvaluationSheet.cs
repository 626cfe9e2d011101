/*
 * Handles requests for two nursing assessment forms, fall risk and catheter dislodgement risk,
 * plus a list of high-risk patients. The constructor picks a handler from the "para" request
 * value. Each handler reads the posted fields with ZYXmlAjaxGet, builds a parent model whose child
 * rows come from indexed fields, and calls EvaluationSheetBLL. Replies go back through
 * ZYXmlAjaxSend. Saves and the catheter update pass a Transfer to the BLL, commit it with
 * ExecuteAll, and roll back on failure. The fall-risk modify runs without one. Loads return a
 * parent list and, when a parent is found, a child list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using ZYUtilTools;

namespace ZYBLL.EvaluationSheet
{
    /// <summary>
    /// 评估单BLL层系统处理请求
    /// </summary>
    public class BEvaluationSheet : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Set once in the constructor before dispatch; every handler uses these instead of the
        /// page.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BEvaluationSheet(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // An absent or unrecognised "para" value runs nothing, and no answer is written by
                // this class.
                string paraValue = page.Request.Params["para"];

                switch (paraValue)
                {
                    #region 跌倒坠床评估单
                    case "SaveFallEventAssessData":
                        SaveFallEventAssessData();
                        break;
                    case "ModifyFallEventAssessData":
                        ModifyFallEventAssessData();
                        break;
                    case "GetFallEventAssessData":
                        GetFallEventAssessData();
                        break;
                    #endregion

                    #region 管路滑脱风险评估单
                    case "SaveCatheterAssess":
                        SaveCatheterAssess();
                        break;
                    case "SelectCatheterAssess":
                        SelectCatheterAssess();
                        break;
                    case "UpdateCatheterAssess":
                        UpdateCatheterAssess();
                        break;
                    #endregion

                    //获取高风险评估人员名单
                    case "GetHighAssessPeople":
                        GetHighAssessPeople();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs any exception a handler let through, with the tag "8" and this class name;
                // model building and the read-only handlers run outside any try, so parse errors
                // and query errors end up here without a reply being sent.
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// Sends the first table of the high-risk list as a JSON string in "list"; the Transfer is
        /// handed to the BLL but never executed, as this handler only reads.
        /// </summary>
        public void GetHighAssessPeople()
        {
            ZYUtilTools.ZYXmlAjaxSend ajaSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.ZYXmlAjaxGet ajaGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYBLL.EvaluationSheet.EvaluationSheetBLL evalSheetBLL = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(transfer, hisDataObj);

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = evalSheetBLL.GetHighAssessPeople();
            ajaSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            // Safe to dispose here only because the table was already turned into a JSON string on
            // the line above.
            ds.Dispose();
            ajaSend.Send(response);
        }


        /// <summary>
        /// 保存管路滑脱风险评估单
        /// </summary>
        public void SaveCatheterAssess()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string strNum = ajaxGet.GetTextValue("ts");
            bool flag = false;
            //主表
            ZYModel.ZYAERS.CATHETER_RISK_ASSESS catheterOne = new ZYModel.ZYAERS.CATHETER_RISK_ASSESS();
            // Runs before the try, so a bad date or row count in the form throws into the
            // constructor's catch instead of producing "notok".
            AddDataToModel(catheterOne, ajaxGet);
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationbll = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(transfer, hisDataObj);
            try
            {
                flag = evaluationbll.SaveCatheterAssess(catheterOne);
                if (flag)
                {
                    // ExecuteAll commits the work the BLL queued on this Transfer; its result
                    // becomes the reply flag.
                    flag = transfer.ExecuteAll();
                    if (!flag)
                    {
                        // Thrown so the catch rolls back and forces flag to false, making a failed
                        // commit reply "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                flag = false;
                // Reached by any failure in the BLL call or the commit; the queued work is undone
                // and the client gets "notok".
                transfer.RollbackTran();
            }
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 更新评估单数据
        /// </summary>
        public void UpdateCatheterAssess()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string strNum = ajaxGet.GetTextValue("ts");
            bool flag = false;
            //主表
            ZYModel.ZYAERS.CATHETER_RISK_ASSESS catheterOne = new ZYModel.ZYAERS.CATHETER_RISK_ASSESS();
            AddDataToModel(catheterOne, ajaxGet);
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationbll = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(transfer, hisDataObj);
            // Without an admission number there is nothing to match, so the handler replies
            // "notok" without calling the BLL.
            if (!string.IsNullOrEmpty(catheterOne.PAT_IN_HOS_CODE))
            {
                try
                {
                    // Same commit-or-rollback sequence as SaveCatheterAssess, but through
                    // UpdateCatheterAssess.
                    flag = evaluationbll.UpdateCatheterAssess(catheterOne);
                    if (flag)
                    {
                        flag = transfer.ExecuteAll();
                        if (!flag)
                        {
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        transfer.RollbackTran();
                    }
                }
                catch (Exception ex)
                {
                    flag = false;
                    transfer.RollbackTran();
                }
            }
            ajaxSend.AddTextParam("result", flag ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据病人住院号是否存在，存在则查询评估　
        /// </summary>
        public void SelectCatheterAssess()
        {
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            string patInhosCode = ajaxGet.GetTextValue("patInhosCode");
            //主表
            System.Data.DataSet ds = new System.Data.DataSet();
            ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationbll = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(transfer, hisDataObj);
            ds = evaluationbll.SelectCatheterAssess(patInhosCode);
            // result "0" when the DataSet is null or its first table has no rows; the child query
            // is then skipped.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
                //子表
                System.Data.DataSet dsChild = evaluationbll.SelectCatheterAssessChild(patInhosCode);
                // Only null is checked here, so result_child is "1" even when the child table has
                // zero rows.
                if (dsChild != null && dsChild.Tables[0] != null)
                {
                    ajaxSend.AddTextParam("result_child", "1");
                    ajaxSend.AddCollectParam("list_child", dsChild.Tables[0]);
                }
                else
                {
                    ajaxSend.AddTextParam("result_child", "0");
                }
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Fills the passed-in parent model in place from the form; the child rows come from
        /// GetColumnList, so the same "ts" count and indexed fields must be posted.
        /// </summary>
        public void AddDataToModel(ZYModel.ZYAERS.CATHETER_RISK_ASSESS model, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            model.DEPT_NAME = ajaxGet.GetTextValue("PatdeptName");
            model.BED_NO = ajaxGet.GetTextValue("bedNo");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_SEX = ajaxGet.GetTextValue("patSex");
            model.PAT_AGE = ajaxGet.GetTextValue("PatAge");
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_DIAGNOSE = ajaxGet.GetTextValue("diagnose");
            string patInhosTime = ajaxGet.GetTextValue("patInHosTime");
            if (!string.IsNullOrEmpty(patInhosTime))
            {
                // A blank admission time becomes null; text Convert.ToDateTime cannot parse throws
                // to the caller.
                model.PAT_IN_HOS_TIME = Convert.ToDateTime(patInhosTime);
            }
            else
            {
                model.PAT_IN_HOS_TIME = null;
            }
            model.PREVETION = ajaxGet.GetTextValue("prevetion");
            model.OTHER_PREVETION = ajaxGet.GetTextValue("otherprevetion");
            model.IS_HAPPEN = ajaxGet.GetTextValue("IsHappen");
            model.CATHETER_NAME = ajaxGet.GetTextValue("CatheterName");
            model.IS_REPORT = ajaxGet.GetTextValue("IsReport");
            model.NURSE_SIGN = ajaxGet.GetTextValue("NurseSign");
            model.NURSE_MANA = ajaxGet.GetTextValue("NurseMana");
            model.COLUMN_LIST = this.GetColumnList(ajaxGet);
        }

        /// <summary>
        /// 管路滑脱数据获取
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public System.Collections.Generic.IList<ZYModel.ZYAERS.CATHETER_RISK_ASSESS_COLUMN> GetColumnList(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds one child row per index from 0 to ts-1; each field's key is a fixed prefix
            // plus the index, read exactly as spelled, so with ts "2" the rows read OneLine0,
            // TwoLine0, … then OneLine1, TwoLine1, and so on.
            System.Collections.Generic.IList<ZYModel.ZYAERS.CATHETER_RISK_ASSESS_COLUMN> drugList = new System.Collections.Generic.List<ZYModel.ZYAERS.CATHETER_RISK_ASSESS_COLUMN>();
            string strNum = ajaxGet.GetTextValue("ts");
            // Convert.ToInt32 turns a null ts into 0, giving an empty list, while non-numeric text
            // throws; the conversion is repeated on every pass of the loop.
            for (int i = 0; i < Convert.ToInt32(strNum); i++)
            {
                ZYModel.ZYAERS.CATHETER_RISK_ASSESS_COLUMN catheterColumn = new ZYModel.ZYAERS.CATHETER_RISK_ASSESS_COLUMN();
                // An empty or missing OneLine value leaves the assessment time null instead of
                // calling Convert.ToDateTime.
                if (ajaxGet.GetTextValue("OneLine" + i) == null || ajaxGet.GetTextValue("OneLine" + i) == "")
                {
                    catheterColumn.ASSESS_TIME = null;
                }
                else
                {
                    catheterColumn.ASSESS_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("OneLine" + i));
                }
                catheterColumn.TRACHEA_CANNULA = ajaxGet.GetTextValue("TwoLine" + i);
                catheterColumn.TRACHEOTOMY_CANNULA = ajaxGet.GetTextValue("ThreeLine" + i);
                catheterColumn.DRAINAGE_TUBE = ajaxGet.GetTextValue("FourLine" + i);
                catheterColumn.HAD_ANASTOMOTIC = ajaxGet.GetTextValue("FiveLine" + i);
                catheterColumn.DIALYSIS_TUBE = ajaxGet.GetTextValue("SixLine" + i);

                catheterColumn.ARTERY_INTUBATION = ajaxGet.GetTextValue("SevenLine" + i);
                catheterColumn.URETERAL = ajaxGet.GetTextValue("EightLine" + i);
                catheterColumn.DECOMPRESSION_TUBE = ajaxGet.GetTextValue("TenLine" + i);
                catheterColumn.ABDOMINAL_TUBE = ajaxGet.GetTextValue("ElevenLine" + i);
                catheterColumn.PICC = ajaxGet.GetTextValue("TwleveLine" + i);
                catheterColumn.URETHRAL_SUPPORT_TUBE = ajaxGet.GetTextValue("ThirtLine" + i);
                catheterColumn.MAKE_FISTULA = ajaxGet.GetTextValue("FourteenLine" + i);
                catheterColumn.OXYGEN_TUBE = ajaxGet.GetTextValue("SixteenLine" + i);
                catheterColumn.AGITATED = ajaxGet.GetTextValue("EighteenLine" + i);
                catheterColumn.UNCONSCIOUSNESS = ajaxGet.GetTextValue("ninteenLine" + i);
                catheterColumn.YOUNGCHILD = ajaxGet.GetTextValue("twteenLine" + i);
                catheterColumn.NOFIT = ajaxGet.GetTextValue("twteenoLine" + i);
                catheterColumn.SCORE = ajaxGet.GetTextValue("score" + i);
                drugList.Add(catheterColumn);
            }
            return drugList;
        }

        # region 跌倒坠床评估单报表查询

        /// <summary>
        /// 跌倒坠床评估单报表查询
        /// </summary>
        private void GetFallEventAssessData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationSheetBLL = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(hisDataObj);
            string patInHosCode = ajaxGet.GetTextValue("patInHosCode");
            DataSet dataSet = null;
            // A blank code or "0" skips the query, so dataSet stays null and the reply is result
            // "0".
            if (!string.IsNullOrEmpty(patInHosCode.Trim()) && patInHosCode != "0")
            {
                dataSet = evaluationSheetBLL.GetFallEventAssessData(patInHosCode);
            }
            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", dataSet.Tables[0]);
                // Child rows are looked up only after a parent row was found, with the same
                // admission number.
                DataSet dataSetChild = evaluationSheetBLL.GetFallEventAssessChildData(patInHosCode);
                // As in SelectCatheterAssess, an empty but non-null child table still yields
                // result_child "1".
                if (dataSetChild != null && dataSetChild.Tables[0] != null)
                {
                    ajaxSend.AddTextParam("result_child", "1");
                    ajaxSend.AddCollectParam("list_child", dataSetChild.Tables[0]);
                }
                else
                {
                    ajaxSend.AddTextParam("result_child", "0");
                }
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            if (dataSet != null)
            {
                // Disposed before Send; AddCollectParam was given the table itself, not a copy
                // made by this code.
                dataSet.Dispose();
            }
            ajaxSend.Send(response);
        }
        #endregion

        # region 修改最新记录

        /// <summary>
        /// 修改最新记录
        /// </summary>
        private void ModifyFallEventAssessData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS modelFallAssess = GetFallEventAssessModel(ajaxGet);
            // Assigns the admission number from the same key that GetFallEventAssessModel already
            // read.
            modelFallAssess.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            string result = "notok";
            try
            {
                ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationSheetBLL = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(hisDataObj);
                if (evaluationSheetBLL.ModifyFallEventAssessData(modelFallAssess))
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
        # endregion

        # region 添加记录

        /// <summary>
        /// 添加记录
        /// </summary>
        private void SaveFallEventAssessData()
        {
            // Replaced on every path below; it ends as "ok," plus the admission number, or
            // "notok".
            string result = string.Empty;

            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYBLL.EvaluationSheet.EvaluationSheetBLL evaluationSheetBLL = new ZYBLL.EvaluationSheet.EvaluationSheetBLL(transfer, hisDataObj);
            // Built before the try, so a date or row-count parse error reaches the constructor's
            // catch rather than producing "notok".
            ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS modelFallAssess = GetFallEventAssessModel(ajaxGet);
            try
            {
                bool b = evaluationSheetBLL.AddDataFallEventAssess(modelFallAssess);
                if (b)
                {
                    if (transfer.ExecuteAll())
                    {
                        // The value echoed back is the posted admission number, not a generated
                        // key.
                        result = "ok," + modelFallAssess.PAT_IN_HOS_CODE;
                    }
                    else
                    {
                        result = "notok";
                        // Thrown after a failed commit so the catch performs the rollback.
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
            ajaxSend.Send(response);
        }
        # endregion

        # region GetFallEventAssessModel

        /// <summary>
        /// 通过request对象获取model对象
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS GetFallEventAssessModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS modelFallEventRiskAssess = new ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS();
            // Only an empty string gives a null date; a null value goes to Convert.ToDateTime,
            // which returns DateTime.MinValue for null, and unparsable text throws.
            if (ajaxGet.GetTextValue("reportDate") == "")
            {
                modelFallEventRiskAssess.REPORT_DATE = null;
            }
            else
            {
                modelFallEventRiskAssess.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("reportDate"));
            }
            modelFallEventRiskAssess.PAT_DEPT = ajaxGet.GetTextValue("patDept");
            modelFallEventRiskAssess.BED_NO = ajaxGet.GetTextValue("bedNo");
            modelFallEventRiskAssess.PAT_NAME = ajaxGet.GetTextValue("patName");
            modelFallEventRiskAssess.PAT_SEX = ajaxGet.GetTextValue("patSex");
            modelFallEventRiskAssess.PAT_AGE = ajaxGet.GetTextValue("patAge");
            modelFallEventRiskAssess.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            modelFallEventRiskAssess.DIAGNOSIS = ajaxGet.GetTextValue("diagnosis");
            modelFallEventRiskAssess.ILLNESS = ajaxGet.GetTextValue("Illness");
            modelFallEventRiskAssess.NURSE_LEVEL = ajaxGet.GetTextValue("nurseLevel");
            modelFallEventRiskAssess.RISK_FACTORS = ajaxGet.GetTextValue("riskFactors");
            modelFallEventRiskAssess.ROUTINE_PRECAUTIONS = ajaxGet.GetTextValue("routinePrecautions");
            modelFallEventRiskAssess.TARGET_PREVENTIVE = ajaxGet.GetTextValue("targetPreventive");
            modelFallEventRiskAssess.RESPONSIBLE_NURSE = ajaxGet.GetTextValue("responsibleNurse");
            // The key is read as spelled and must match what the page posts.
            modelFallEventRiskAssess.HEAD_NURSE = ajaxGet.GetTextValue("heeadNurse");
            modelFallEventRiskAssess.FALL_EVENT_RISK_ASSESS_C = GetFallEventAssessList(ajaxGet);
            return modelFallEventRiskAssess;
        }
        # endregion

        # region GetFallEventAssessList

        /// <summary>
        /// 获取跌倒坠床评估单列表
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        private IList<ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS_C> GetFallEventAssessList(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds FallEventAssessNum child rows; with a value of 2 it reads Age0, FallHistory0,
            // … then Age1, FallHistory1, …; a null count converts to 0 and non-numeric text
            // throws.
            IList<ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS_C> fallEventAssessList = new List<ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS_C>();
            int strNum = Convert.ToInt32(ajaxGet.GetTextValue("FallEventAssessNum"));
            for (int i = 0; i < strNum; i++)
            {
                ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS_C model = new ZYModel.ZYAERS.FALL_EVENT_RISK_ASSESS_C();
                // Every child row carries the parent's admission number, which is what
                // GetFallEventAssessChildData uses to find them again.
                model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
                model.AGE = ajaxGet.GetTextValue("Age" + i);
                model.FALL_HISTORY = ajaxGet.GetTextValue("FallHistory" + i);
                model.BALANCE_ABILITY = ajaxGet.GetTextValue("BalanceAbility" + i);
                model.MENTALITY = ajaxGet.GetTextValue("Mentality" + i);
                model.NUTRITION_SLEEP = ajaxGet.GetTextValue("NutritionSleep" + i);
                model.VISION = ajaxGet.GetTextValue("Vision" + i);
                model.EXPRESSIVE_ABILITY = ajaxGet.GetTextValue("ExpressiveAbility" + i);
                model.SPECIAL_DRUGS = ajaxGet.GetTextValue("SpecialDrugs" + i);
                model.CHRONIC_DISEASE = ajaxGet.GetTextValue("ChronicDisease" + i);
                model.URINARY_INCONTINENCE = ajaxGet.GetTextValue("UrinaryIncontinence" + i);
                model.OTHER_RISK_FACTORS = ajaxGet.GetTextValue("OtherRIskFactors" + i);
                model.TOTAL_SCORE = ajaxGet.GetTextValue("TotalScore" + i);
                model.ASSESS_NURSE = ajaxGet.GetTextValue("AssessNurse" + i);
                // As with the parent's reportDate, only an empty string gives a null; unparsable
                // text throws.
                if (ajaxGet.GetTextValue("ScoreDate" + i) == "")
                {
                    model.SCORE_DATE = null;
                }
                else
                {
                    model.SCORE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ScoreDate" + i));
                }
                fallEventAssessList.Add(model);
            }
            return fallEventAssessList;
        }
        #endregion
    }
}
