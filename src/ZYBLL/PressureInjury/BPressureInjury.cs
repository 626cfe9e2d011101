/*
 * Handles AJAX requests for pressure injury report cards: the constructor reads the "para" request
 * value and runs one handler that adds, searches, fetches by card number, updates or cancels
 * cards. Each handler reads form fields through ZYXmlAjaxGet, calls PressureInjuryBLL with the
 * inherited hisDataObj, and writes a reply through ZYXmlAjaxSend. Add and update both build their
 * model with GetPressureInjuryModel. Adding runs on a shared Transfer object that is either
 * executed or rolled back. Search builds a SQL filter string from the input, with quotes doubled
 * by EscapeSqlValue, and also stores the result table in static fields on AbstractSubPage.
 */
using System;
using System.Text;
using System.Collections;

using System.Web;
using System.Collections.Generic;

using ZYHISDAL;
using TelbeTo;
using ZYUtilTools;

using Newtonsoft.Json;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;



namespace ZYBLL.PressureInjury
{
    /// <summary>
    /// 压疮（获得压疮报告卡，添加压疮报告卡，修改压疮报告卡，报告卡分页查询）
    /// </summary>
    public class BPressureInjury : AbstractBound
    {
        /// <summary>
        /// Taken from the page in the constructor before dispatch, because every handler reads the
        /// request and writes the reply through these two fields.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BPressureInjury(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // HttpRequest.Params merges query string, form, cookies and server variables, so
                // "para" may come from any of them.
                string strType = page.Request.Params["para"];
                // A missing or unknown value matches no case, so nothing runs and no reply is
                // written.
                switch (strType)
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
            catch (Exception error)
            {
                // Exceptions that escape a handler end here, such as a FormatException thrown
                // while building the model before a handler's own try block; they are logged and
                // no reply is sent.
                ErrorLog.AddErrorLog("8", error, this.GetType().Name);
            }
        }

       

        /// <summary>
        /// 保存压疮报告卡
        /// </summary>
        public void AddData()
        {
            string resultValue = string.Empty;

            // The same Transfer is given to the BLL and then executed or rolled back here, so the
            // add and its result depend on this one object.
            var transfer = new ZYUtilTools.Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            var ajaxSend = new ZYXmlAjaxSend();
            var bll = new ZYBLL.PressureInjury.PressureInjuryBLL(transfer, hisDataObj);
            // Built outside the try, so a malformed date in the form escapes to the constructor's
            // catch instead of producing "notok".
            var modelParent = GetPressureInjuryModel(ajaxGet);

            try
            {
                bool ret = bll.AddDataParentAndChild(modelParent);

                if (ret)
                {
                    // "ok" requires both the BLL call and ExecuteAll to return true.
                    if (transfer.ExecuteAll())
                    {
                        // The reply is "ok,<card number>"; GetPressureInjuryModel never sets
                        // CARD_NO, so the value read here is whatever it holds after
                        // AddDataParentAndChild.
                        resultValue = "ok" + "," + modelParent.CARD_NO;
                    }
                    else
                    {
                        resultValue = "notok";
                        // This throw is caught just below, which calls RollbackTran and leaves the
                        // reply "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    resultValue = "notok";
                }
            }
            catch (Exception error)
            {
                transfer.RollbackTran();
                resultValue = "notok";
            }

            ajaxSend.AddTextParam("result", resultValue);
            ajaxSend.Send(response);
        }

       
        /// <summary>
        /// 查询
        /// </summary>
        public void SearchData()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            var bll = new ZYBLL.PressureInjury.PressureInjuryBLL(hisDataObj);

            string beginDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string hidPermissionId = LoginPermissionId;
            string hidDeptCode = hisDataObj.DeptId;

            // The begin date is padded with 00:00:00 and the end date with 23:59:59, so with both
            // set to the same yyyy-mm-dd day, every report from that whole day matches.
            if (beginDate != "" && beginDate != null)
            {
                strWhere.Append(" AND REPORT_DATE>=to_date('" + EscapeSqlValue(beginDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endDate != "" && endDate != null)
            {
                strWhere.Append(" AND REPORT_DATE<=to_date('" + EscapeSqlValue(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Unless the login permission ID is "9" or "10", results are limited to the logged-in
            // department from hisDataObj.DeptId.
            if (hidPermissionId != "9" && hidPermissionId != "10")
            {
                strWhere.Append(" AND  REPORT_DEPT_CODE='" + EscapeSqlValue(hidDeptCode) + "'");
            }
            else
            {
                // Adds no condition; it only keeps both branches appending a fragment.
                strWhere.Append(" AND 1=1 ");
            }

            // Cancelled cards are excluded, and because ORDER BY is appended here, any new filter
            // must be added before this line; every fragment starts with AND.
            strWhere.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");

            DataSet ds = bll.GetList(strWhere.ToString());

            //为了导出数据
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            // These are static fields, so each search replaces the table and column list kept from
            // the previous search.
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            // An empty table still yields a "list" reply; only the JSON content differs.
            string patList = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", patList);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void GetDataByCardNo()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            var bll = new ZYBLL.PressureInjury.PressureInjuryBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");

            if (cardNo != "" && cardNo != null)
            {
                // With no card number there is no card filter, so every non-cancelled card is
                // returned.
                strWhere.Append(" AND CARD_NO='" + EscapeSqlValue(cardNo) + "'");
            }

            strWhere.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");

            DataSet ds = bll.GetList(strWhere.ToString());
            // The reply carries result "0" with no list when nothing matches, else result "1" plus
            // the rows as "list".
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
        /// 更新     
        /// </summary>
        public void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // The form carries the same fields as for adding; the card number is set separately
            // below because GetPressureInjuryModel does not read it.
            Model.PRESSURE_INJURY model = GetPressureInjuryModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");

            string resultValue = "notok";
            // Any exception from the BLL is caught and leaves the reply "notok", the same as a
            // false return.
            try
            {
                var bll = new ZYBLL.PressureInjury.PressureInjuryBLL(hisDataObj);

                if (bll.UpdateDataParentAndChild(model))
                {
                    resultValue = "ok";
                }
            }
            catch (Exception error)
            {
            }

            ajaxSend.AddTextParam("result", resultValue);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 跟踪记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<Model.NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.NURSE_TRACK_REMARK> list = new List<Model.NURSE_TRACK_REMARK>();

            // Convert.ToDecimal returns 0 for a null string, so a missing "tableObjectlength"
            // gives an empty list.
            decimal _TrackRecordCout = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));

            // Reads rows whose field names carry the index as a suffix: a count of 2 reads
            // TrackRecordDateTime0 and TrackRecordDateTime1, and the same for the text and name
            // fields.
            for (int _TrackRecordIndex = 0; _TrackRecordIndex < _TrackRecordCout; _TrackRecordIndex++)
            {
                Model.NURSE_TRACK_REMARK model = new Model.NURSE_TRACK_REMARK();

                // A null or empty date gives REMARK_DATE null; any other text goes to
                // Convert.ToDateTime and throws if it can't be parsed.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + _TrackRecordIndex) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + _TrackRecordIndex) == "")
                {
                    model.REMARK_DATE = null;
                }
                else
                {
                    model.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + _TrackRecordIndex));
                }

                model.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + _TrackRecordIndex);
                model.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + _TrackRecordIndex); ;
                // The remarker's system ID is always set to an empty string, whatever the form
                // sent.
                model.REMARKER_SYS_ID = "";
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Copies the form's text fields into a new PRESSURE_INJURY one-to-one, keeping the text as
        /// sent, and converts only the date fields; CARD_NO is left unset for callers to fill in.
        /// </summary>
        public Model.PRESSURE_INJURY GetPressureInjuryModel(ZYXmlAjaxGet ajaxGet)
        {
            var model = new Model.PRESSURE_INJURY();

            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");//住院号
            model.PAT_SEX = ajaxGet.GetTextValue("patSexName");//性别名称
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");//年龄
            model.PAT_NAME = ajaxGet.GetTextValue("patName");//姓名
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");//初步诊断疾病名称
            // Each date follows the same rule: empty or missing gives null, and any other text
            // must parse with Convert.ToDateTime or a FormatException escapes to the caller.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("PatInTime")))
            {
                model.PAT_IN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("PatInTime"));//患者入院日期
            }
            else
            {
                model.PAT_IN_TIME = null;
            }

            model.ADL_SCORE = ajaxGet.GetTextValue("ADLScore");//ADL得分
            model.SELF_ABILITY = ajaxGet.GetTextValue("SelfAbility");//自理能力
            model.ACCOMPANY = ajaxGet.GetTextValue("Accompany");//医陪护
            model.RISK_SCORE = ajaxGet.GetTextValue("RiskScore");//危险评分
            model.OT_RISK_SCORE = ajaxGet.GetTextValue("OtRiskScore");//其他危险评分
            model.PRESSURE_SCORE = ajaxGet.GetTextValue("PressureScore");//压疮得分值
            model.NURSE_RANK = ajaxGet.GetTextValue("NurseRank");//护理等级
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FoundDate1")))
            {
                model.FOUND_DATE1 = Convert.ToDateTime(ajaxGet.GetTextValue("FoundDate1"));//发生日期1
            }
            else
            {
                model.FOUND_DATE1 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportTime1")))
            {
                model.REPORT_TIME1 = Convert.ToDateTime(ajaxGet.GetTextValue("ReportTime1"));//上报时间1
            }else
            {
                model.REPORT_TIME1 = null;
            }
            // Up to three injury sites are recorded in parallel field groups suffixed 1 to 3, each
            // with its own found date, report time, place, other place, class and area.
            model.PRESSURE_PLACE1 = ajaxGet.GetTextValue("PressurePlace1");//压疮部位1
            model.OTHER_PLACE1 = ajaxGet.GetTextValue("OtherPlace1");//其他部位1
            model.PRESSURE_CLASS1 = ajaxGet.GetTextValue("PressureClass1");//压疮分级1
            model.PRESSURE_AREA1 = ajaxGet.GetTextValue("PressureArea1");//压疮面积1
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FoundDate2")))
            {
                model.FOUND_DATE2 = Convert.ToDateTime(ajaxGet.GetTextValue("FoundDate2"));//发生日期2
            }
            else
            {
                model.FOUND_DATE2 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportTime2")))
            {
                model.REPORT_TIME2 = Convert.ToDateTime(ajaxGet.GetTextValue("ReportTime2"));//上报时间2
            }
            else
            {
                model.REPORT_TIME2 = null;
            }

            model.PRESSURE_PLACE2 = ajaxGet.GetTextValue("PressurePlace2");//压疮部位2
            model.OTHER_PLACE2 = ajaxGet.GetTextValue("OtherPlace2");//其他部位2
            model.PRESSURE_CLASS2 = ajaxGet.GetTextValue("PressureClass2");//压疮分级2
            model.PRESSURE_AREA2 = ajaxGet.GetTextValue("PressureArea2");//压疮面积2
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FoundDate3")))
            {
                model.FOUND_DATE3 = Convert.ToDateTime(ajaxGet.GetTextValue("FoundDate3"));//发生日期3
            }
            else
            {
                model.FOUND_DATE3 = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportTime3")))
            {
                model.REPORT_TIME3 = Convert.ToDateTime(ajaxGet.GetTextValue("ReportTime3"));//上报时间3
            }
            else
            {
                model.REPORT_TIME3 = null;
            }

            model.PRESSURE_PLACE3 = ajaxGet.GetTextValue("PressurePlace3");//压疮部位3
            model.OTHER_PLACE3 = ajaxGet.GetTextValue("OtherPlace3");//其他部位3
            model.PRESSURE_CLASS3 = ajaxGet.GetTextValue("PressureClass3");//压疮分级3
            model.PRESSURE_AREA3 = ajaxGet.GetTextValue("PressureArea3");//压疮面积3
            model.PRESSURE_REASON = ajaxGet.GetTextValue("PressureReason");//压疮原因
            model.OT_REASON1 = ajaxGet.GetTextValue("OtReason1");//其他原因1
            model.OT_REASON2 = ajaxGet.GetTextValue("OtReason2");//其他原因2
            model.OT_REASON3 = ajaxGet.GetTextValue("OtReason3");//其他原因3
            model.OT_REASON4 = ajaxGet.GetTextValue("OtReason4");//其他原因4
            model.NURSE_MEASURE = ajaxGet.GetTextValue("NurseMeasure");//护理措施
            model.OT_NURSE_MEASURE = ajaxGet.GetTextValue("OtNurseMeasure");//其他护理措施
            model.INFLUENCE = ajaxGet.GetTextValue("Influence");//影响程度
            model.HURT = ajaxGet.GetTextValue("Hurt");//伤害医疗事件
            model.OT_INFLUENCE = ajaxGet.GetTextValue("OtInfluence");//其他影响程度
            model.BAD_PERSONS = ajaxGet.GetTextValue("BadPersons");//不良事件关系人
            model.OT_BAD_PERSONS = ajaxGet.GetTextValue("OtBadPersons");//其他不良事件关系人
            model.ANALYSIS = ajaxGet.GetTextValue("Analysis");//分析讨论
            model.IMPROVE_MEASURES = ajaxGet.GetTextValue("ImproveMeasures");//改善措施
            model.EVENT_APPRAISE = ajaxGet.GetTextValue("EventAppraise");//事件评估
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");//上报科室名称
            model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");//上报科室代码
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");//上报人系统ID
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));//上报日期
            }
            else
            {
                model.REPORT_DATE = null;
            }
            model.REPORT_USER_NAME = ajaxGet.GetTextValue("ReportUserName");//上报人姓名
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");//患者科室
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");//患者科室ID
            // PRESSURE_RANK comes from its own "PressureRank" field, separate from the per-site
            // PRESSURE_CLASS values.
            model.PRESSURE_RANK = ajaxGet.GetTextValue("PressureRank");//压疮分级
            return model;
        }
        /// <summary>
        /// 作废
        /// </summary>
        public void CancelData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // Passed to the BLL as read, even when it is null or empty.
            var cardNo = ajaxGet.GetTextValue("cardNo");

            string resultValue = "notok";
            try
            {
                var bll = new ZYBLL.PressureInjury.PressureInjuryBLL(hisDataObj);

                // "ok" is sent only when the BLL returns true; a false return or any exception
                // sends "notok".
                if (bll.CancelData(cardNo))
                {
                    resultValue = "ok";
                }
            }
            catch (Exception error)
            {
            }

            ajaxSend.AddTextParam("result", resultValue);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, e.g. a'b
            // becomes a''b; null comes back as null.
            return value == null ? null : value.Replace("'", "''");
        }
      
    }

   
}
