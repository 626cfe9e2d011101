/*
 * Answers the statistics requests of an adverse-event reporting page. The constructor reads the
 * request parameter "para" and runs exactly one handler, so each instance serves a single request.
 * Most handlers read form values through ZYXmlAjaxGet, build a SQL condition fragment (usually
 * with a ZYAERSPubClass helper), get a DataTable from SummaryStatisticsBLL, and send it as JSON
 * under "list" through ZYXmlAjaxSend. Several handlers also store their result in
 * AbstractSubPage.ExcelDataTable, ExcelColumns or ExcelDataSet; these are static, so all requests
 * in the process share them. An exception thrown by the dispatched handler is logged and not
 * rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using ZYDAL;
using TelbeTo;
using ZYHISDAL;
using ZYModel;
using ZYUtilTools;
using System.Text;
using System.Web.Security;
using ZYUtilTools.JsonTools;
using ZYBLL.ProcessPage;

namespace ZYBLL.SummaryStatistics
{
    /// <summary>
    /// Inherits from AbstractBound, whose constructor receives the page before this one runs.
    /// hisDataObj, which every handler passes to its BLL, is inherited and not declared in this
    /// class.
    /// </summary>
    public class BSummaryStatistics : AbstractBound
    {
        /// <summary>
        /// Both fields are filled from the page before dispatch, because every handler reads its
        /// form values from _request and writes its reply to _response.
        /// </summary>
        private readonly HttpRequest _request;
        private readonly HttpResponse _response;

        public BSummaryStatistics(AbstractSubPage page)
            : base(page)
        {
            _request = page.Request;
            _response = page.Response;
            try
            {
                // A missing or unknown "para" value matches no case, so nothing runs and no reply
                // is written.
                switch (page.Request.Params["para"])
                {
                    case "GetHistorySummaryStatistic":
                        //历史数据的汇总统计
                        GetHistorySummaryStatistic();
                        break;
                    case "GetSummaryStatistic":
                        //汇总统计
                        GetSummaryStatistic("");
                        break;
                    case "GetDeptSummaryStatistic":
                        //科室汇总统计
                        GetSummaryStatistic("Dept");
                        break;
                    case "GetEventGrateStatistics":
                        //获取事件级别统计分析
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        GetEventGrateStatistics();
                        break;
                    case "GetPositionStatistics":
                        //获取事件相关岗位统计分析
                        GetPositionStatistics();
                        break;
                    case "SummaryStatisByReporter":
                        //按报告人统计分析
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        SummaryStatisByReporter();
                        break;
                    case "SummaryStatisEventLevelByReporter":
                        //按报告人统计分析
                        TelbeTo.AbstractSubPage.ExcelDataTable = null;
                        TelbeTo.AbstractSubPage.ExcelColumns = string.Empty;
                        SummaryStatisEventLevelByReporter();
                        break;
                    case "SummaryStatisEventSecond":
                        SummaryStatisEventSecond();
                        break;
                    case "GetDeptEventTypeSummaryStatistic":
                        GetDeptEventTypeSummaryStatistic();
                        break;
                    case "GetDeptSummaryStatisticByArr":
                        GetDeptSummaryStatisticByArr();
                        break;
                    case "GetDeptSummaryStatisticForNurse":
                        GetDeptSummaryStatisticForNurse();
                        break;
                    case "ComprehensiveStatisticalAnalysisEvents":
                        ComprehensiveStatisticalAnalysisEvents();
                        break;
                    case "GetAnalysisReportData":
                        GetAnalysisReportData();
                        break;
                    //针对药物不良反应/事件统计的数据导出
                    case "SearchDrugBadActually":
                        SearchDrugBadActually();
                        break;
                    case "SendDrug":
                        SendDrug();
                        break;
                    case "SearchReportDrugEvent":
                        SearchReportDrugEvent();
                        break;
                }

            }
            catch (Exception ex)
            {
                // The error is logged under code "1" and the class name. A handler that throws
                // before its Send call leaves the client without a reply.
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }
        /// <summary>
        /// 药物不良反应/不良事件统计
        /// </summary>
        private void SearchReportDrugEvent()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);
            string logUserCode = get.GetTextValue("hidLoginUserCode");
            string logUserDeptId = get.GetTextValue("hidLoginUserDeptId");

            // The WHERE fragment comes from the shared date-type helper, which reads its own
            // fields from get.
            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            DataSet ds = new DataSet();
            ds = sta.SearchReportDrugEvent(str.ToString());

            // The table is stored for export before it is turned into JSON. The JSON string is
            // complete before the Dispose call below.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            if (ds.Tables[0] != null)
            {
                ds.Tables[0].Dispose();
            }
            send.Send(_response);
        }

        /// <summary>
        /// 传送药品信息给用药系统
        /// </summary>
        private void SendDrug()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);

            // The id list is comma separated. For example, "12,15" gives two lookups, while an
            // empty value gives one empty id, because Split on an empty string returns a single
            // empty element.
            string[] arr = get.GetTextValue("strId").Split(new char[]{','});
            for (int i = 0; i < arr.Length; i++)
            {
                // Each id is first mapped to a department code through ProcessPageBLL, and that
                // code is what SendDrug receives.
                string deptCode = bll.GetDeptId(arr[i].ToString());
                int num;
                string Message;
                bool flag = bll.SendDrug(deptCode, out num, out Message);
                // One "result" entry is added per id, in input order, so two ids produce two
                // "ok"/"notok" entries under the same name.
                send.AddTextParam("result", flag ? "ok" : "notok");
            }
            send.Send(_response);
        }

        private void SearchDrugBadActually()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            string logUserCode = get.GetTextValue("hidLoginUserCode");
            string logUserDeptId = get.GetTextValue("hidLoginUserDeptId");
            //药物不良反应和不良事件的查询
            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            // A second fragment from the outpatient-specific helper filters the patient-count
            // query, while str filters the report count below.
            StringBuilder strDrug = PublicClass.ZYAERSPubClass.GetStrWhereByDateTypedRUG(get);
            //根据条件在门诊信息表中查询到包含的住院号，然后根据住院号在出院病人病案中查询出科室总数
            DataSet ds = sta.GetOutPatCount(strDrug.ToString());
            string pat_no = "";
            // Non-empty values from the third column are joined as a quoted, comma-separated list.
            // For example, rows holding A1, empty and B2 give 'A1','B2', after the trailing comma
            // is trimmed.
            for (int i = 0; i < Convert.ToInt32(ds.Tables[0].Rows.Count); i++)
            {
                if (ds.Tables[0].Rows[i][2].ToString() != "")
                {
                    pat_no = pat_no + "'" + ds.Tables[0].Rows[i][2] + "',";
                }
            }
            // If every value was empty, or there were no rows, an empty string is passed to
            // GetDeptCount.
            string strPatno = pat_no.TrimEnd(',');
            DataSet dsdeptCount = sta.GetDeptCount(str.ToString(), strPatno);

            // The result table has one row per department from the first query. Its columns are
            // the patient total, the expected count and the count actually reported.
            DataTable dt = new DataTable();
            dt.Columns.Add("DEPT_NAME");
            dt.Columns.Add("DEPT_CODE");
            dt.Columns.Add("PAT_OUT_NUM");
            dt.Columns.Add("SHOULD_COUNT");
            dt.Columns.Add("ACTUALLY_COUNT");
            if (ds.Tables[0].Rows.Count != 0)
            {
                for (int i = 0; i < Convert.ToInt32(ds.Tables[0].Rows.Count); i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["PAT_OUT_NUM"] = ds.Tables[0].Rows[i]["PAT_OUT_NUM"].ToString();//科室的病人总数
                    dr["DEPT_NAME"] = ds.Tables[0].Rows[i]["DEPT_NAME"].ToString();//科室名称
                    dr["DEPT_CODE"] = ds.Tables[0].Rows[i]["DEPT_CODE"].ToString();//科室Id
                    // Integer division: 37 patients give an expected count of 3, and 9 give 0. A
                    // PAT_OUT_NUM that is empty or not numeric makes Convert.ToInt32 throw.
                    dr["SHOULD_COUNT"] = Convert.ToInt32(ds.Tables[0].Rows[i]["PAT_OUT_NUM"].ToString()) / 10;//病人总数的十分之一
                    // DEPT_ID from the count query is matched as text against DEPT_CODE. If
                    // several rows match, the last one wins; with no match, ACTUALLY_COUNT stays
                    // DBNull.
                    for (int j = 0; j < Convert.ToInt32(dsdeptCount.Tables[0].Rows.Count); j++)
                    {
                        if (dsdeptCount.Tables[0].Rows[j]["DEPT_ID"].ToString() == ds.Tables[0].Rows[i]["DEPT_CODE"].ToString())
                        {
                            dr["ACTUALLY_COUNT"] = dsdeptCount.Tables[0].Rows[j]["COUNTS"].ToString();
                        }
                    }
                    dt.Rows.Add(dr);
                }
            }

            AbstractSubPage.ExcelDataTable = dt;
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 分析报告数据获取
        /// </summary>
        private void GetAnalysisReportData()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);
            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            // Only the value "Year" produces data. Any other value leaves dt null and the DataSet
            // empty.
            string displayType = get.GetTextValue("statisticalDate");
            string year = get.GetTextValue("txtYear");
            DataTable dt = null;
            DataTable dt1 = null;
            DataTable dt2 = null;
            DataTable dt3 = null;//去年的数据总数
            DataTable dt4 = null;
            DataTable dt5 = null;//医疗事件的级别分析
            DataTable dt6 = null;
            DataTable dt7 = null;
            DataTable dt8 = null;//近三年的数据
            DataTable dt9 = null;//不良事件分类
            DataTable dt10 = null;//护理不良事件分类明细
            DataTable dt11 = null;
            DataSet ds = new DataSet();

            if (displayType == "Year")
            {
                dt = sta.GetAnalysisReportData(year, "全院不良事件");
                dt.TableName = "全院数据";
                // Copies are added because a DataTable can belong to only one DataSet. The DataSet
                // then holds its own thirteen named tables, independent of the originals.
                ds.Tables.Add(dt.Copy());
                dt1 = sta.GetAnaLysisGrate(year, "全院不良事件");
                dt1.TableName = "事件级别";
                ds.Tables.Add(dt1.Copy());
                dt2 = sta.GetAnalysisDept(year, "全院不良事件");
                dt2.TableName = "科室汇总";
                ds.Tables.Add(dt2.Copy());
                dt3 = sta.GetOldYear(year, "全院不良事件");
                dt3.TableName = "上一年数据总数";
                ds.Tables.Add(dt3.Copy());
                dt4 = sta.GetEventTypeCount(year, "全院不良事件");
                dt4.TableName = "事件类型数量";
                ds.Tables.Add(dt4.Copy());
                dt5 = sta.GetMedicalGrate(year, "全院不良事件");
                dt5.TableName = "医疗类事件级别";
                ds.Tables.Add(dt5.Copy());
                dt6 = sta.GetMedicalDept(year, "全院不良事件");
                dt6.TableName = "医疗类事件科室上报";
                ds.Tables.Add(dt6.Copy());
                dt7 = sta.GetMedicalEventType(year, "全院不良事件");
                dt7.TableName = "医疗类事件类型上报";
                ds.Tables.Add(dt7.Copy());
                dt8 = sta.GetThreeYearCount(year, "全院不良事件");
                dt8.TableName = "护理近三年的数据";
                ds.Tables.Add(dt8.Copy());
                dt9 = sta.GetNurseEventTye(year, "全院不良事件");
                dt9.TableName = "护理不良事件分类";
                ds.Tables.Add(dt9.Copy());
                dt10 = sta.GetNurseEventTypeDetail(year, "全院不良事件");
                dt10.TableName = "护理不良事件明细分类";
                ds.Tables.Add(dt10.Copy());
                dt11 = sta.GetHappenTime(year, "全院不良事件");
                dt11.TableName = "不良事件发生时间段统计";
                ds.Tables.Add(dt11.Copy());
                // This query takes only the year, without the category argument the other twelve
                // receive.
                DataTable dt12 = sta.GetDrugBadCount(year);
                dt12.TableName = "全年/去年药品不良反应例数";
                ds.Tables.Add(dt12.Copy());
            }
            if (dt != null && dt1 != null)
            {
                dt.Dispose();
                dt1.Dispose();
            }
            if (ds != null)
            {
                ds.Dispose();
            }

            // The whole set of named tables is exposed for export, while the JSON "list" below
            // carries only the first table.
            AbstractSubPage.ExcelDataSet = ds;
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            send.Send(_response);
        }

        public void ComprehensiveStatisticalAnalysisEvents()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            DataTable docSourc = new DataTable();

            // An empty begin date becomes DateTime.MinValue, so no lower bound applies in
            // practice.
            DateTime BeginDate = (get.GetTextValue("BeginDate") == "") ? DateTime.MinValue : Convert.ToDateTime(get.GetTextValue("BeginDate"));
            // An entered end date is moved to midnight of the following day, so reports from the
            // whole end day fall inside the range. An empty end date becomes the current time.
            DateTime EndDate = (get.GetTextValue("EndDate") == "") ? DateTime.Now : Convert.ToDateTime(get.GetTextValue("EndDate")).AddDays(1);

            // The eight columns are declared up front, so that SetDataTable fills a fixed layout.
            docSourc.Columns.Add("COUNTS");
            docSourc.Columns.Add("REPORT_DEPT_NAME");
            docSourc.Columns.Add("ICOUNT");
            docSourc.Columns.Add("IICOUNT");
            docSourc.Columns.Add("IIICOUNT");
            docSourc.Columns.Add("IVCOUNT");
            docSourc.Columns.Add("DEPTCOUNT");
            docSourc.Columns.Add("OUTPATCOUNT");
            DataSet ds = sta.SearchEmphasisPartsForUrinaryTractReportStatistic(BeginDate, EndDate);
            DataSet ds2 = sta.SearchEmphasisPartsForUrinaryTractReportStatisticDeptCount(BeginDate, EndDate);
            DataTable dt = ds.Tables[0];
            DataTable dtDeptCount = ds2.Tables[0];

            // SetDataTable is called first with the event counts, then with the department counts,
            // both keyed on REPORT_DEPT_NAME. Each call's result replaces docSourc.
            docSourc = sta.SetDataTable(docSourc, dt, "REPORT_DEPT_NAME", "");
            docSourc = sta.SetDataTable(docSourc, dtDeptCount, "REPORT_DEPT_NAME", "");
            send.AddTextParam("list", docSourc != null ? JsonTools.CCSSearch.GetJsonByDataTable(docSourc) : "");
            send.Send(_response);
        }
        private void GetDeptSummaryStatisticForNurse()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            string logUserPer = get.GetTextValue("Permission").Trim();

            string logUserCode = get.GetTextValue("hidLoginUserCode");
            string logUserDeptId = get.GetTextValue("hidLoginUserDeptId");

            // The card type and card field chosen on the nursing form are passed through with the
            // date fragment and get, for the BLL to apply.
            string strCardTypeBuiss
                = get.GetTextValue("CardTypeNurse");
            string strCardField
               = get.GetTextValue("CardField");
            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            DataTable dt = sta.GetDeptStatisticTotalDataTableForNurse(str.ToString(), strCardTypeBuiss, strCardField, get);
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 科室类别统计
        /// </summary>
        private void GetDeptEventTypeSummaryStatistic()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            string strDeptNames;
            // Besides the table, the BLL returns a department-name string through the out
            // parameter. It is sent as a separate "strdeptNames" value.
            DataTable dt = sta.GetDeptEventTypeSummaryStatistic(str.ToString(), out strDeptNames, get);
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            send.AddTextParam("strdeptNames", strDeptNames);
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 按科室统计
        /// </summary>
        private void GetDeptSummaryStatisticByArr()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);


            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            // The two empty strings fill positional parameters that this request does not use.
            DataTable dt = sta.GetDeptSummaryStatisticByArr(str.ToString(), "", "", get);
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }

        public void GetHistorySummaryStatistic()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            // Unlike the other handlers, this one builds its own condition against the REPLACE_
            // columns. Each piece starts with AND, so the text only works appended after an
            // existing condition.
            StringBuilder str = new StringBuilder();


            String strDept = get.GetTextValue("ReportDeptName");

            String dateName = get.GetTextValue("statisticalDate");//报告日期

            if (!String.IsNullOrEmpty(strDept))
            {
                // Single quotes in the value are doubled, so a quote typed by the user stays
                // inside the SQL literal.
                str.Append(" AND REPLACE_REPORT_DEPT_NAME='" + get.GetTextValue("ReportDeptName").ToString().Replace("'", "''") + "'");
            }


            // Any value other than "Month", including an empty one, falls through to year
            // filtering.
            if (dateName == "Month")
            {
                //按月统计
                String strBDate
                     = get.GetTextValue("BeginMonth");
                String strEDate
                    = get.GetTextValue("EndMonth");
                if (!String.IsNullOrEmpty(strBDate))
                {
                    // TO_CHAR gives fixed-width, zero-padded text, so comparing strings orders
                    // months the same way as comparing dates. Either bound can be left empty to
                    // leave that side open.
                    str.Append("  AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY-MM')>= '" + strBDate.Replace("'", "''") + "'");
                }
                if (!String.IsNullOrEmpty(strEDate))
                {
                    str.Append("  AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY-MM')<= '" + strEDate.Replace("'", "''") + "'");
                }
            }
            else
            {
                //按年统计
                String strByear = get.GetTextValue("BeginYear");
                String strEyear = get.GetTextValue("EndYear");
                if (!String.IsNullOrEmpty(strByear))
                {
                    // Four-digit year strings also compare correctly as text, so >= and <= select
                    // an inclusive year range.
                    str.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY')>= '" + strByear.Replace("'", "''") + "'");
                }
                if (!String.IsNullOrEmpty(strEyear))
                {
                    str.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY')<= '" + strEyear.Replace("'", "''") + "'");
                }
            }

            DataTable dt = sta.GetHistorySummaryStatistic(str.ToString(), get);
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// type is "" for the hospital-wide summary and "Dept" for the per-department one. The
        /// constructor calls it with one of these two values.
        /// </summary>
        public void GetSummaryStatistic(string type)
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            string strReason = get.GetTextValue("UnPassReason");
            string strCardState = get.GetTextValue("CardState");
            string logUserPer = get.GetTextValue("Permission").Trim();

            string logUserCode = get.GetTextValue("hidLoginUserCode");
            string logUserDeptId = get.GetTextValue("hidLoginUserDeptId");

            // Three fragments are built. str filters the main query, and strTb and strHb are
            // passed only to the hospital-wide query.
            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            StringBuilder strTb = PublicClass.ZYAERSPubClass.GetStrWhereByDateTypeTb(get);
            StringBuilder strHb = PublicClass.ZYAERSPubClass.GetStrWhereByDateTypeHb(get);
            //科室统计是否有事科室，事件类型，查询条件保留
            string eventTypeSc = get.GetTextValue("EventTypeSc");
            //增加查询条件 时间超时
            if (!String.IsNullOrEmpty(get.GetTextValue("OverTime")))
            {
                // "1" and "2" are the only recognised values. Any other non-empty value adds no
                // time filter.
                if (get.GetTextValue("OverTime") == "1")
                {
                    // REPORT_DATE - EVENT_DATE is in days. It is converted to seconds, rounded,
                    // then divided by 3600 to give hours. For example, 1.5 days gives 36 hours,
                    // which passes the 24-hour filter but not the 48-hour one. strHb gets no time
                    // filter.
                    str.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>24   ");
                    strTb.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (get.GetTextValue("OverTime") == "2")
                {
                    str.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>48   ");
                    strTb.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }

            // The literal strings "undefined" and "null", as sent by the page script for an unset
            // field, are treated like an empty value.
            if (!String.IsNullOrEmpty(strReason) && strReason != "undefined" && strReason != "null")
            {
                str.Append(" and UNPASS_REASON LIKE '%" + strReason.Replace("'", "''") + "%'");
                strTb.Append(" and UNPASS_REASON LIKE '%" + strReason.Replace("'", "''") + "%'");
            }

            if (type == "Dept")
            {
                // The card-state filter applies only to the department summary, and only to str.
                if (!String.IsNullOrEmpty(strCardState) && strCardState != "undefined" && strCardState != "null")
                {
                    str.Append(" and A.REPORT_CARD_STATE ='" + strCardState.Replace("'", "''") + "'");
                }
            }


            // The department query uses str and eventTypeSc. The hospital-wide query uses all
            // three fragments instead and ignores eventTypeSc.
            DataTable dt = type == "Dept"
                               ? sta.GetDeptStatisticTotalDataTable(str.ToString(), "", "", get, eventTypeSc)
                               : sta.GetSummaryStatisticTotalDataTable(str.ToString(), strTb.ToString(), strHb.ToString(), "", "", get);
            AbstractSubPage.ExcelDataTable = dt;
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 获取事件级别统计
        /// </summary>
        public void GetEventGrateStatistics()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            DataTable dt = sta.GetEventGrateStatisticTotalDataTable(str.ToString(), "", "", get);
            AbstractSubPage.ExcelDataTable = dt;

            // DataSet.Tables.Add throws if dt already belongs to another DataSet, so the BLL must
            // return a table that stands alone.
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dt);
            // The rows are sent as a tree instead of a flat list: EVENT_GRATE is passed as the
            // node column and PARENT_ID as the parent link.
            send.AddTextParam("list", JsonTools.CCSSearch.GetMenuTreeJson(dataSet, "EVENT_GRATE", "PARENT_ID"));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }

        /// <summary>
        /// 获取相关岗位统计
        /// </summary>
        public void GetPositionStatistics()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            StringBuilder str = PublicClass.ZYAERSPubClass.GetStrWhereByDateType(get);
            // Same path as the other date-filtered handlers. The result is not stored for export.
            DataTable dt = sta.GetPositionStatisticTotalDataTable(str.ToString(), "", "", get);
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 按报告人统计分析
        /// </summary>
        public void SummaryStatisByReporter()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            // Convert.ToDateTime throws on an empty or invalid value. Both dates are therefore
            // required here, and a failure ends in the constructor's log.
            DateTime dtStart = Convert.ToDateTime(get.GetTextValue("text_begin_date"));
            DateTime dtEnd = Convert.ToDateTime(get.GetTextValue("text_end_date"));
            String ReportName = get.GetTextValue("ReportDeptName");//查询条件:报告人部门
            String queryType = get.GetTextValue("QueryType");//查询条件:报告时间类别
            string strCardState = get.GetTextValue("CardState");
            DataTable dt = sta.SummaryStatisByReporterDataTable(dtStart, dtEnd, ReportName, queryType, strCardState);
            AbstractSubPage.ExcelDataTable = dt;
            // The export column list comes straight from the client's "excelColumns" value, paired
            // with the table stored above.
            AbstractSubPage.ExcelColumns = get.GetTextValue("excelColumns");
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
        /// <summary>
        /// 按报告人统计报告一二三四级事件统计
        /// </summary>
        public void SummaryStatisEventLevelByReporter()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            DateTime dtStart = Convert.ToDateTime(get.GetTextValue("text_begin_date"));
            DateTime dtEnd = Convert.ToDateTime(get.GetTextValue("text_end_date"));
            String ReportName = get.GetTextValue("ReportDeptName");//查询条件:报告人部门
            String queryType = get.GetTextValue("QueryType");//查询条件:报告时间类别
            string strCardState = get.GetTextValue("CardState");
            // Same inputs as SummaryStatisByReporter, with the results grouped by event level.
            DataTable dt = sta.SummaryStatisEventLevelByReporter(dtStart, dtEnd, ReportName, queryType, strCardState);
            AbstractSubPage.ExcelDataTable = dt;
            AbstractSubPage.ExcelColumns = get.GetTextValue("excelColumns");
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }

        public void SummaryStatisEventSecond()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            SummaryStatisticsBLL sta = new SummaryStatisticsBLL(hisDataObj);

            // No form values are read, so every call asks the BLL for the same unfiltered
            // statistics.
            DataTable dt = sta.SummaryStatisEventSecond();
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }
            send.Send(_response);
        }
    }
}
