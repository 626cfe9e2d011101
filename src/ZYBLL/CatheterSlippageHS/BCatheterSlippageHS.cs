/*
 * Serves the catheter slippage report's ajax requests. The constructor reads the "para" request
 * value and runs one handler. Each handler reads form values through ZYXmlAjaxGet, calls
 * CatheterSlippageHSBLL and writes a text or list reply through ZYXmlAjaxSend. The search handlers
 * build an SQL condition fragment from the dates, the login permission id and the department, with
 * quotes escaped by SqlText. They also put the result table and the requested column list into
 * static members of AbstractSubPage. Add and update build the report model with
 * GetCatheterSlippageHSModel, and add commits or rolls back its own Transfer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using ZYUtilTools;
using ZYComm = ZYUtilTools.ZYComm;

namespace ZYBLL.CatheterSlippageHS
{
    public class BCatheterSlippageHS : TelbeTo.AbstractBound
    {
        /// <summary>
        /// The request and response are taken from the page before the switch, so every handler
        /// called from the constructor can read the form and write its reply through these fields.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;

        /// <summary>
        /// All the work happens during construction. A missing or unknown "para" value does
        /// nothing, so no reply is written. An exception that escapes a handler is logged with code
        /// "8" and the class name, and no reply is written after it.
        /// </summary>
        public BCatheterSlippageHS(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            try
            {
                // Request.Params merges the query string, form values, cookies and server
                // variables, so "para" may arrive by any of them.
                switch (page.Request.Params["para"])
                {
                    case "AddData":
                        this.AddData();
                        break;
                    case "SearchData":
                        this.SearchData();
                        break;
                    case "GetDataByCardNo":
                        this.GetDataByCardNo();
                        break;
                    case "UpdateData":
                        this.UpdateData();
                        break;
                    case "CancelData":
                        this.CancelData();
                        break;
                    case "SearchDataList": //导出功能
                        this.SearchDataList();
                        break;
                    case "CancelDataPressureSkinInjuryCardNO":
                        this.CancelDataPressureSkinInjuryCardNO();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// SQL文本转义单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example it's becomes it''s. Null is returned unchanged, and it then concatenates as
            // empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除导管滑脱-病理性压力性损伤原因填报
        /// </summary>
        private void CancelDataPressureSkinInjuryCardNO()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // The result starts as "notok" and becomes "ok" only when the BLL returns true.
            // Exceptions are caught here, so the reply is still sent.
            string result = "notok";
            try
            {
                CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);
                if (bll.CancelDataPressureSkinInjuryCardNO(cardNo))
                {
                    result = "ok";
                }
            }
            catch (Exception ex)
            { }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        ///导出
        /// </summary>
        public void SearchDataList()
        {
            // Each condition starts with " AND " and the fragment ends with ORDER BY. It therefore
            // has to follow a WHERE clause that already holds a condition.
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);

            string startDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string nurseModel = ajaxGet.GetTextValue("NurseModel");
            string soreSource = ajaxGet.GetTextValue("SoreSource");
            string hidPermissionId = LoginPermissionId;
            string deptName = LoginDeptName;
            string version = ajaxGet.GetTextValue("Version");
            // Oracle to_date parses the text with the given mask, so dates must arrive as
            // yyyy-mm-dd. The start date gets 00:00:00 and the end date gets 23:59:59. Giving the
            // same day for both therefore covers that whole day.
            if (startDate != "" && startDate != null)
            {
                where.Append(" AND REPORT_DATE>=to_date('" + SqlText(startDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endDate != "" && endDate != null)
            {
                where.Append(" AND REPORT_DATE<=to_date('" + SqlText(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // An empty or missing SoreSource adds no source filter.
            if (soreSource != "" && soreSource != null)
            {
                where.Append(" AND PRESSURE_ULCERS_SOURCE='" + SqlText(soreSource) + "'");
            }
            // Only permission ids "2", "7", "9" and "10" see every department. Any other id,
            // including null, limits rows to the login department name. SearchData uses a
            // different id set and filters by department id instead.
            if (hidPermissionId != "2" && hidPermissionId != "7" && hidPermissionId != "9" && hidPermissionId != "10")
            {
                where.Append(" AND REPORT_DEPT_NAME='" + SqlText(deptName) + "'");
            }
            // NurseModel "3" forces one fixed VERSION value whatever Version says. Otherwise
            // Version filters only when it equals one of the two listed values, and any other
            // value adds no version filter.
            if (nurseModel == "3")
            {
                where.Append(" AND VERSION='PelvoZa'");
            }
            else
            {
                if (version == "ObtaRa")
                {
                    where.Append(" AND VERSION='ObtaRa'");
                }
                else if (version == "JalleNor")
                {
                    where.Append(" AND VERSION='JalleNor'");
                }
            }

            where.Append(" ORDER BY CARD_ID DESC");

            // This reads REPORT_DATE, PRESSURE_ULCERS_SOURCE and REPORT_DEPT_NAME without a table
            // alias, unlike SearchData. It therefore calls a different BLL query than GetList.
            DataSet ds = bll.SearchDataList(where.ToString());

            // ExcelDataTable and ExcelColumns are static, so one value is shared by every request
            // in the process. The next search handler replaces it.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            // The table goes back as a JSON string in the "list" text parameter.
            string resultJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", resultJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 添加导管滑脱病情上报
        /// </summary>
        public void AddData()
        {
            string result = string.Empty;
            // The BLL receives this Transfer, and its writes are committed here by ExecuteAll or
            // undone by RollbackTran. GetCatheterSlippageHSModel runs before the try, so a bad
            // date in the form escapes to the constructor's catch without a rollback call or a
            // reply.
            Transfer transfer = new Transfer();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //添加导管滑脱
            CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(transfer, hisDataObj);
            Model.CATHETER_SLIPPAGE_HS model = GetCatheterSlippageHSModel(ajaxGet);
            try
            {
                // The parent and child rows are added first. The transaction is committed only
                // when the add returns true, and a false return rolls back.
                bool isAdd = bll.AddDataParentAndChild(model);//添加
                if (isAdd)
                {
                    if (transfer.ExecuteAll())
                    {
                        // GetCatheterSlippageHSModel never sets CARD_NO. The number after "ok," is
                        // therefore whatever the BLL put on the model during the add.
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // This throw lands in the catch below, which rolls back and keeps "notok".
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)//回滚
            {
                // Any exception from the add or the commit, including the one thrown above, rolls
                // the transaction back.
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        public void SearchData()
        {
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);
            //获取变量值
            string startDate = ajaxGet.GetTextValue("text_begin_date");
            string endDate = ajaxGet.GetTextValue("text_end_date");
            string hidPermissionId = LoginPermissionId;
            // The department filter here uses the department id from hisDataObj, not the login
            // department name used by SearchDataList.
            string hidDeptCode = hisDataObj.DeptId;

            if (startDate != "" && startDate != null)
            {
                where.Append(" AND B.REPORT_DATE>=to_date('" + SqlText(startDate) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endDate != "" && endDate != null)
            {
                where.Append(" AND B.REPORT_DATE<=to_date('" + SqlText(endDate) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Ids "9", "10", "2" and "11" see every department. The " AND 1=1 " only keeps the
            // fragment's shape, and any other id limits rows to REPORT_DEPT_ID.
            if (hidPermissionId == "9" || hidPermissionId == "10" || hidPermissionId == "2" || hidPermissionId=="11")
            {
                where.Append(" AND 1=1 ");
            }
            else
            {
                where.Append(" AND  B.REPORT_DEPT_ID='" + SqlText(hidDeptCode) + "'");
            }
            where.Append("  AND B.CANCEL_DATA=0 AND A.CANCEL_DATA=0  ORDER BY AUTO_ID DESC");
            // The query also requires CANCEL_DATA=0 on both aliases A and B, so a record cancelled
            // on either side drops out. Newest AUTO_ID comes first.
            DataSet ds = bll.GetList(where.ToString());

            // Like the export search, this replaces the shared static table and column list.
            TelbeTo.AbstractSubPage.ExcelDataTable = ds.Tables[0];
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");

            string resultJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", resultJson);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 获取导管滑脱病情上报
        /// </summary>
        public void GetDataByCardNo()
        {
            StringBuilder where = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // An empty or missing cardNo adds no card filter. Every row with CANCEL_DATA=0 then
            // comes back.
            if (cardNo != "" && cardNo != null)
            {
                where.Append(" AND A.CARD_NO='" + SqlText(cardNo) + "'");
            }
            where.Append("  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC");
            DataSet ds = bll.GetList(where.ToString());
            // The reply is "0" when nothing matched. Otherwise it is "1" plus the table sent as a
            // collection parameter, not as the JSON string the searches use.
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
        /// 修改导管滑脱病情上报
        /// </summary>
        public void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            //修改导管滑脱
            Model.CATHETER_SLIPPAGE_HS model = GetCatheterSlippageHSModel(ajaxGet);
            // The card number picks the record to update. It is set after the model is built
            // because GetCatheterSlippageHSModel leaves CARD_NO empty.
            model.CARD_NO=ajaxGet.GetTextValue("cardNo");
            // Only a true result from UpdateDataParentAndChild gives "ok". Exceptions inside the
            // try leave "notok" and the reply is still sent.
            string result = "notok";
            try
            {
                CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);
                var isUpdate = bll.UpdateDataParentAndChild(model);
                if (isUpdate)
                {
                    result = "ok";
                }//修改
            }
            catch (Exception ex)
            {
              
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// 从ajax请求中，追踪记录模型对象
        /// </summary>
        public IList<Model.NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            IList<Model.NURSE_TRACK_REMARK> resultList = new List<Model.NURSE_TRACK_REMARK>();
            // Convert.ToDecimal returns 0 for a null string, so a missing row count yields an
            // empty list. Non-numeric text throws FormatException.
            decimal count = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));//所有追踪记录的行数
            // Each row's fields carry the row index as a suffix. A count of 2 reads
            // TrackRecordDateTime0 and TrackRecordDateTime1, and the same for the text and name
            // fields.
            for (int i = 0; i < count; i++)
            {
                Model.NURSE_TRACK_REMARK model = new Model.NURSE_TRACK_REMARK();
                // An empty or missing date becomes null. Any other text goes to
                // Convert.ToDateTime, which throws if it cannot parse it.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null || ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                    model.REMARK_DATE = null;
                else
                    model.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                model.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                model.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // The remarker's system id is always set to an empty string, not read from the
                // form.
                model.REMARKER_SYS_ID = "";
                resultList.Add(model);
            }
            return resultList;
        }

        /// <summary>
        /// 从ajax请求中，导管滑脱模型对象
        /// </summary>
        public Model.CATHETER_SLIPPAGE_HS GetCatheterSlippageHSModel(ZYXmlAjaxGet ajaxGet)
        {
            // Every field is copied as text except ReportDate and HappenTime, which are parsed.
            // CARD_NO is not set, so callers supply it when they need it.
            Model.CATHETER_SLIPPAGE_HS model = new Model.CATHETER_SLIPPAGE_HS();
            model.PAT_IN_HOS_CODE = ajaxGet.GetTextValue("patInHosCode");
            model.PAT_SEX = ajaxGet.GetTextValue("patSexName");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");
            model.PAT_SENSE = ajaxGet.GetTextValue("PatSense");//患者意识状态
            model.IS_CALM = ajaxGet.GetTextValue("IsCalm");//患者是否镇静
            model.IS_BOUND = ajaxGet.GetTextValue("IsBound");//患者是否约束
            model.BG_NUM = ajaxGet.GetTextValue("BgNum");//导管下滑个数
            model.HAVE_ACCOMPANY = ajaxGet.GetTextValue("HaveAccompany");//患者发生气管插管(鼻饲管)事件时是否有人陪护
            model.IS_IN_SCENE = ajaxGet.GetTextValue("IsInScene");//事发时是否是本人在场
            model.OT_SCENE_PERSON = ajaxGet.GetTextValue("OtScenePerson");//除本人外事发时当时在场人员
            model.SCENE_PERSON = ajaxGet.GetTextValue("ScenePerson");//事发时当时在场人员
            model.ACTIVITY = ajaxGet.GetTextValue("Activity");//事发时患者活动情况
            model.ERROR_TYPE = ajaxGet.GetTextValue("ErrorType");//滑脱类型
            model.SLIPPAGE = ajaxGet.GetTextValue("Slippage");//滑脱情况
            model.PIPING_TYPE = ajaxGet.GetTextValue("PipingType");//导管类型
            model.MATERIAL = ajaxGet.GetTextValue("Material");//导管材媒
            model.RE_INTUBATE = ajaxGet.GetTextValue("ReIntubate");//是否重新插管(置管)
            model.HAVE_PROCESS = ajaxGet.GetTextValue("HaveProcess");//是否存在问题环节
            model.STANDARD_PROCESS = ajaxGet.GetTextValue("StandardProcess");//是否标准化流程
            model.OT_PROCESS = ajaxGet.GetTextValue("OtProcess");//其他问题环节
            model.EVENT_REASON = ajaxGet.GetTextValue("EventReason");//发生本事件原因
            model.OT_EVENTREASON1 = ajaxGet.GetTextValue("OtEventReason1");//其他事件原因
            model.OT_EVENTREASON2 = ajaxGet.GetTextValue("OtEventReason2");//其他事件原因
            model.OT_EVENTREASON3 = ajaxGet.GetTextValue("OtEventReason3");//其他事件原因
            model.OT_EVENTREASON4 = ajaxGet.GetTextValue("OtEventReason4");//其他事件原因
            model.OT_EVENTREASON = ajaxGet.GetTextValue("OtEventReason");//其他事件原因
            model.HHB = ajaxGet.GetTextValue("HHB");//HHB
            model.POSSIBLE_REASONS = ajaxGet.GetTextValue("PossibleReasons");//可能原因
            model.INFLUENCE = ajaxGet.GetTextValue("Influence");//事件对患者影响程度
            model.HURT = ajaxGet.GetTextValue("Hurt");//伤害等级
            model.OT_INFLUENCE = ajaxGet.GetTextValue("OtInfluence");//其他影响
            model.BAD_PERSONS = ajaxGet.GetTextValue("BadPersons");//当班护士对不良事件处理情况
            model.OT_BAD_PERSONS = ajaxGet.GetTextValue("OtBadPersons");//当班护士对不良事件其他处理情况
            model.TREAT_MEASURES = ajaxGet.GetTextValue("TreatMeasures");//处理措施
            model.OT_TREAT_MEASURES1 = ajaxGet.GetTextValue("OtTreatMeasures1");//其他处理措施
            model.OT_TREAT_MEASURES2 = ajaxGet.GetTextValue("OtTreatMeasures2");//其他处理措施
            model.OT_TREAT_MEASURES3 = ajaxGet.GetTextValue("OtTreatMeasures3");//其他处理措施
            model.ANALYSIS = ajaxGet.GetTextValue("Analysis");//原因分析
            model.IMPROVE_MEASURES = ajaxGet.GetTextValue("ImproveMeasures");//改进措施
            model.EVENT_APPRAISE = ajaxGet.GetTextValue("EventAppraise");//事件评价
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDeptName");
            model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("ReportDeptCode");
            model.REPORT_USER_SYS_ID = ajaxGet.GetTextValue("ReportUserSysId");
            // A missing or empty date becomes null. Unparsable text makes Convert.ToDateTime
            // throw, and both callers build the model before their try block.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDate")))
            {
                model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDate"));//填报时间
            }
            else
            {
                model.REPORT_DATE = null;
            }
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("HappenTime")))
            {
                model.HAPPEN_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("HappenTime"));
            }
            else
            {
                model.HAPPEN_TIME = null;
            }
            model.REPORT_USER_NAME = ajaxGet.GetTextValue("ReportUserName");
            // Hour and minute are kept as separate strings without range checks. They are not
            // combined into a time value.
            model.TELL_HOUR = ajaxGet.GetTextValue("TellHour");
            model.TELL_MINUTE = ajaxGet.GetTextValue("TellMinute");
            model.VISIT_HOUR = ajaxGet.GetTextValue("VisitHour");
            model.VISIT_MINUTE = ajaxGet.GetTextValue("VisitMinute");
            model.OT_ACTIVITY = ajaxGet.GetTextValue("OtActivity");
            model.OT_PIPING_TYPE = ajaxGet.GetTextValue("OtPipingType");
            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");//患者科室
            // Department name and id are read independently, so nothing here keeps them consistent
            // with each other.
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");//患者科室
            model.SLIPPAGE_SCORE = ajaxGet.GetTextValue("slippageScore");
            model.RASS_SCORE = ajaxGet.GetTextValue("rassScore");
            
            return model;
        }

        /// <summary>
        /// 作废导管滑脱病情上报
        /// </summary>
        public void CancelData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("cardNo");
            // The card number goes to the BLL's CancelData as it is, even when empty. "ok" is sent
            // only when the BLL returns true, and a caught exception leaves "notok".
            string result = "notok";
            try
            {
                CatheterSlippageHSBLL bll = new CatheterSlippageHSBLL(hisDataObj);
                var isCancel = bll.CancelData(cardNo);
                if (isCancel)
                {
                    result = "ok";
                }//删除
            }
            catch (Exception ex)
            {
                
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

    }
}
