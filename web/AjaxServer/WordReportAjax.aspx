<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Text" %>
<%@ Import Namespace="ZYBLL.PublicClass" %>
<script runat="server">
    /// <summary>
    /// 护理相关统计的报告名对应的统计项目（OtherStatisticalAjax.aspx?para=GetNewEventTimeStatisticSc 的 StatisticalItems）
    /// </summary>
    private static readonly Dictionary<string, string> NurseStatisticalItems = new Dictionary<string, string>
    {
        { "护理不良事件病人年龄统计", "2" },
        { "护理不良事件护士工作年限统计", "3" },
        { "护理不良事件当日上班人数统计", "4" },
        { "护理不良事件病人总数统计", "5" },
        { "护理不良事件危重病人数统计", "6" },
        { "护理不良事件Ⅰ级护理人数统计", "7" },
        { "护理不良事件是否投诉统计", "8" },
        { "护理不良事件护理人员职称统计", "9" },
        { "护理不良事件学历统计", "10" },
        { "护理不良事件相关培训统计", "11" }
    };

    /// <summary>
    /// 统计分析报告导出 Word：按统计分析命令的方式统计，WordUtil 写到站点 doc/ 下的 报告名+时间.docx，返回其地址（url）
    /// OutWordAll：全院年度分析报告（txtYear），同 SummaryStatisticsAjax.aspx?para=GetAnalysisReportData；
    /// OutWordNurseAll：护理不良事件季度分析报告（txtQuarter 年、selQuarter 季度），同 DetailStatisticForCardAjax.aspx?para=GetAnalysisReportData；
    /// OutWord：一项统计（wordName），护理相关统计同 GetNewEventTimeStatisticSc（BeginDate、EndDate、EventTypeSc），全院不良事件统计分析同 GetSummaryStatistic
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ZYUtilTools.ZYXmlAjaxGet get = new ZYUtilTools.ZYXmlAjaxGet(Request);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        try
        {
            string wordName = "";
            string timeType = "";
            string hospitalName = GetHospital().HospitalName;
            string systemCatalogType = Server.MapPath("~");
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(systemCatalogType, "doc"));
            switch (Request.Params["para"])
            {
                case "OutWordAll":
                    string txtYear = Convert.ToInt32(get.GetTextValue("txtYear")).ToString();
                    wordName = "分析报告";
                    timeType = txtYear;
                    ZYBLL.ExportWord.WordUtil.OutWordAll(wordName, timeType, GetAnalysisReportData(txtYear), systemCatalogType, hospitalName, txtYear);
                    break;
                case "OutWordNurseAll":
                    string txtQuarter = Convert.ToInt32(get.GetTextValue("txtQuarter")).ToString();
                    string selQuarter = Convert.ToInt32(get.GetTextValue("selQuarter")).ToString();
                    wordName = "护理不良事件季度统计";
                    timeType = txtQuarter + "年第" + selQuarter + "季度";
                    ZYBLL.ExportWord.WordUtil.OutWordNurseAll(wordName, timeType, GetNurseAnalysisReportData(txtQuarter, selQuarter), systemCatalogType, hospitalName, txtQuarter, timeType);
                    break;
                case "OutWord":
                    wordName = get.GetTextValue("wordName");
                    timeType = DateTime.Now.ToString("yyyyMMddHHmmss");
                    ZYBLL.ExportWord.WordUtil.OutWord(wordName, timeType, GetStatisticData(wordName, get), systemCatalogType);
                    break;
                default:
                    throw new ArgumentException(Request.Params["para"]);
            }
            send.AddTextParam("result", "ok");
            send.AddTextParam("url", ResolveUrl("~/doc/" + wordName + timeType + ".docx"));
        }
        catch (Exception ex)
        {
            ZYHISDAL.ErrorLog.AddErrorLog("WordReport-导出分析报告", ex, GetType().Name);
            send.AddTextParam("result", "notok");
        }
        send.Send(Response);
    }

    /// <summary>
    /// 全院年度分析报告的数据，表名、次序同 BSummaryStatistics.GetAnalysisReportData
    /// </summary>
    private DataSet GetAnalysisReportData(string year)
    {
        ZYBLL.SummaryStatistics.SummaryStatisticsBLL sta = new ZYBLL.SummaryStatistics.SummaryStatisticsBLL(GetHisDataObj());
        DataSet ds = new DataSet();
        AddTable(ds, sta.GetAnalysisReportData(year, "全院不良事件"), "全院数据");
        AddTable(ds, sta.GetAnaLysisGrate(year, "全院不良事件"), "事件级别");
        AddTable(ds, sta.GetAnalysisDept(year, "全院不良事件"), "科室汇总");
        AddTable(ds, sta.GetOldYear(year, "全院不良事件"), "上一年数据总数");
        AddTable(ds, sta.GetEventTypeCount(year, "全院不良事件"), "事件类型数量");
        AddTable(ds, sta.GetMedicalGrate(year, "全院不良事件"), "医疗类事件级别");
        AddTable(ds, sta.GetMedicalDept(year, "全院不良事件"), "医疗类事件科室上报");
        AddTable(ds, sta.GetMedicalEventType(year, "全院不良事件"), "医疗类事件类型上报");
        AddTable(ds, sta.GetThreeYearCount(year, "全院不良事件"), "护理近三年的数据");
        AddTable(ds, sta.GetNurseEventTye(year, "全院不良事件"), "护理不良事件分类");
        AddTable(ds, sta.GetNurseEventTypeDetail(year, "全院不良事件"), "护理不良事件明细分类");
        AddTable(ds, sta.GetHappenTime(year, "全院不良事件"), "不良事件发生时间段统计");
        AddTable(ds, sta.GetDrugBadCount(year), "全年/去年药品不良反应例数");
        return ds;
    }

    /// <summary>
    /// 护理不良事件季度分析报告的数据，表名、次序同 BDetailStatisticForCard.GetAnalysisReportData
    /// </summary>
    private DataSet GetNurseAnalysisReportData(string quarterText, string quarter)
    {
        ZYBLL.DetailStatisticForCard.DetailStatisticForCardBll bll = new ZYBLL.DetailStatisticForCard.DetailStatisticForCardBll(GetHisDataObj());
        DataSet ds = new DataSet();
        AddTable(ds, bll.GetAnalysisReportData(quarterText, quarter, "护理不良事件统计"), "季度数据");
        AddTable(ds, bll.GetNurseEventTye(quarterText, quarter, "护理不良事件统计"), "事件类型统计");
        AddTable(ds, bll.GetNurseDeptType(quarterText, quarter, "护理不良事件统计"), "科室分布统计");
        AddTable(ds, bll.GetGrateType(quarterText, quarter, "护理不良事件统计"), "事件级别统计");
        AddTable(ds, bll.GetFallEvnetPlace(quarterText, quarter, "护理不良事件统计"), "跌倒地点统计");
        AddTable(ds, bll.GetFallEvnetDept(quarterText, quarter, "护理不良事件统计"), "跌倒发生科室统计");
        AddTable(ds, bll.GetFallEvnetInjury(quarterText, quarter, "护理不良事件统计"), "跌倒伤害级别统计");
        return ds;
    }

    /// <summary>
    /// 一项统计的数据：护理相关统计同 BOtherStatistical.GetNewEventTimeStatisticSc，全院不良事件统计分析同 BSummaryStatistics.GetSummaryStatistic
    /// </summary>
    private DataTable GetStatisticData(string wordName, ZYUtilTools.ZYXmlAjaxGet get)
    {
        if (wordName == "全院不良事件统计分析")
        {
            ZYBLL.SummaryStatistics.SummaryStatisticsBLL sta = new ZYBLL.SummaryStatistics.SummaryStatisticsBLL(GetHisDataObj());
            return sta.GetSummaryStatisticTotalDataTable(ZYAERSPubClass.GetStrWhereByDateType(get).ToString(), ZYAERSPubClass.GetStrWhereByDateTypeTb(get).ToString(),
                ZYAERSPubClass.GetStrWhereByDateTypeHb(get).ToString(), "", "", get);
        }
        StringBuilder strWhere = new StringBuilder();
        string BeginDate = get.GetTextValue("BeginDate");
        string EndDate = get.GetTextValue("EndDate");
        if (!string.IsNullOrEmpty(BeginDate))
        {
            strWhere.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
        }
        if (!string.IsNullOrEmpty(EndDate))
        {
            strWhere.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
        }
        ZYBLL.BOtherStatistical.OtherStatisticalBLL otherStatisticalBLL = new ZYBLL.BOtherStatistical.OtherStatisticalBLL(GetHisDataObj());
        return otherStatisticalBLL.GetNewEventTimeStatisticSc(strWhere.ToString(), get, NurseStatisticalItems[wordName], get.GetTextValue("EventTypeSc"));
    }

    private static void AddTable(DataSet ds, DataTable dt, string tableName)
    {
        DataTable table = dt.Copy();
        table.TableName = tableName;
        ds.Tables.Add(table);
    }
</script>
