/*
 * Builds the yearly and date-range statistics for adverse event report cards. Most queries read
 * the combined card set from StatisticCards.All, keep the cards that pass StatisticCards.Valid,
 * and group them by month, grade, department, event type, shift or year. Two private helpers,
 * YearGrate and YearGroup, hold the shared SQL for per-grade and per-column counts. The kind list
 * handed to each helper decides which card kinds are counted. GetOutPatCount is the one query that
 * reads discharged patients in HIS.PAT_IN_HOSPITAL instead of cards.
 */
using System;
using System.Data;

namespace ZYDAL.SummaryStatistics
{
    /// <summary>
    /// 全院不良事件年度分析报告、综合统计分析、药品不良反应上报监测；year 为年份（yyyy），卡片按上报日期，系列为：
    /// 医疗医技（ME、MT）、护理（NE）、药品（DE、MDE、CEE）、器械（SM、ES）、输血（TF）、院感（HI、OIE）、行政后勤（AL、PS、OE）
    /// </summary>
    public partial interface ISummaryStatistics
    {
        /// <summary>
        /// 每月各系列的卡片数，12行：MONTH_NAME（1月…12月）、YLYJCOUNT、HLCOUNT、YPCOUNT、QXCOUNT、SXCOUNT、YGCOUNT、XZHQCOUNT
        /// </summary>
        DataTable GetAnalysisReportData(string year);

        /// <summary>
        /// 全部卡片按一级事件级别：GRATE_TITLE_NAME、COUNT，每个级别一行
        /// </summary>
        DataTable GetAnaLysisGrate(string year);

        /// <summary>
        /// 全部卡片按上报科室：REPORT_DEPT_NAME、SUMS，多的在前
        /// </summary>
        DataTable GetAnalysisDept(string year);

        /// <summary>
        /// 全部卡片按事件类型（医护卡片为一级事件类型，其他为卡片类别名）：TYPE_NAME、SUMS，多的在前
        /// </summary>
        DataTable GetEventTypeCount(string year);

        /// <summary>
        /// 医疗类（ME、MT）按一级事件级别：GRATE_TITLE_NAME、MECOUNT；按上报科室：REPORT_DEPT_NAME、MECOUNT；按一级事件类型：TYPE_NAME、COUNT
        /// </summary>
        DataTable GetMedicalGrate(string year);
        DataTable GetMedicalDept(string year);
        DataTable GetMedicalEventType(string year);

        /// <summary>
        /// 护理卡片前年、去年、当年的数量，3行：REPORT_DATE（年份）、COUNTS
        /// </summary>
        DataTable GetThreeYearCount(string year);

        /// <summary>
        /// 护理卡片按一级事件类型：TYPE_NAME、COUNTS，多的在前
        /// </summary>
        DataTable GetNurseEventTye(string year);

        /// <summary>
        /// 护理卡片按事件类型（一级及二级）：TYPE_ID、TYPE_NAME、PARENT_ID、MECOUNT
        /// </summary>
        DataTable GetNurseEventTypeDetail(string year);

        /// <summary>
        /// 护理卡片按发生班次：BAN_CI、COUNTS，多的在前
        /// </summary>
        DataTable GetHappenTime(string year);

        /// <summary>
        /// 药物不良反应卡片当年、去年的数量，一行：YEARCOUNT、LASTYEARCOUNT
        /// </summary>
        DataTable GetDrugBadCount(string year);

        /// <summary>
        /// [BeginDate, EndDate) 上报的全部卡片按上报科室：REPORT_DEPT_NAME、COUNTS 及Ⅰ～Ⅳ级事件数 ICOUNT、IICOUNT、IIICOUNT、IVCOUNT
        /// </summary>
        DataSet SearchEmphasisPartsForUrinaryTractReportStatistic(DateTime BeginDate, DateTime EndDate);

        /// <summary>
        /// [BeginDate, EndDate) 上报的全部卡片按责任科室（流程记录最近指定的）：REPORT_DEPT_NAME、DEPTCOUNT
        /// </summary>
        DataSet SearchEmphasisPartsForUrinaryTractReportStatisticDeptCount(DateTime BeginDate, DateTime EndDate);

        /// <summary>
        /// 药物相关卡片按上报科室：REPORT_DEPT_ID、REPORT_DEPT_NAME、药物不良反应 DECOUNT、用药错误 MDECOUNT、用药临界差错 CEECOUNT、合计 COUNTS（条件按上报日期、上报科室）
        /// </summary>
        DataSet SearchReportDrugEvent(string strWhere);

        /// <summary>
        /// 各科室出院病人（HIS.PAT_IN_HOSPITAL，条件中的 REPLACE_REPORT_DATE_NAME 为出院日期、REPLACE_REPORT_DEPT_NAME 为科室名）：
        /// DEPT_NAME、DEPT_CODE、PAT_IN_HOS_CODES（以 ',' 相连的住院号，两端不带引号）、PAT_OUT_NUM
        /// </summary>
        DataSet GetOutPatCount(string strWhere);

        /// <summary>
        /// 住院号为 strPatno（'a','b' 形式）的病人的药物不良反应卡片按上报科室：DEPT_ID、COUNTS（条件按上报日期、上报科室）
        /// </summary>
        DataSet GetDeptCount(string strWhere, string strPatno);
    }

    public partial class SummaryStatisticsDAL
    {
        //当年上报的有效卡片
        private const string YearCards = " WHERE" + StatisticCards.Valid + " AND EXTRACT(YEAR FROM A.REPORT_DATE) = CAST(:year AS integer)";

        //卡片类别名（医护卡片为其一级事件类型）
        private const string TypeName = "CASE WHEN A.CARD_KIND IN ('ME','MT','NE','MDE','CEE') THEN T.TYPE_NAME ELSE CASE A.CARD_KIND WHEN 'AL' THEN '行政后勤事件'"
            + " WHEN 'PS' THEN '治安事件' WHEN 'OE' THEN '其他事件' WHEN 'DE' THEN '药物不良反应' WHEN 'SM' THEN '医疗器械事件' WHEN 'ES' THEN '医疗卫材事件' WHEN 'TF' THEN '输血不良事件'"
            + " WHEN 'HI' THEN '医院感染事件' WHEN 'OIE' THEN '职业暴露事件' WHEN 'CPE' THEN '投诉事件' WHEN 'OPB' THEN '门诊不良事件' WHEN 'CM' THEN '化妆品事件' END END";

        /// <summary>
        /// 当年 kinds 类卡片按一级事件级别的数量，每个级别一行
        /// </summary>
        private DataTable YearGrate(string kinds, string countColumn, string year)
        {
            // Starts from EVENT_GRATE_DICT and left-joins the year's cards, so every active
            // top-level grade (PARENT_ID 0, FLAG_INVALID 0) gets a row. COUNT(A.CARD_NO) skips the
            // null of an unmatched join, which gives 0 for a grade with no cards. A card whose
            // EVENT_GRATE is not such a grade is counted nowhere. kinds and countColumn are pasted
            // into the SQL text, so they must be a quoted kind list and a plain column name.
            return Query("SELECT G.GRATE_TITLE_NAME, COUNT(A.CARD_NO) AS " + countColumn + " FROM EVENT_GRATE_DICT G LEFT JOIN (SELECT A.CARD_NO, A.EVENT_GRATE FROM (" + StatisticCards.All + ") A"
                + YearCards + " AND A.CARD_KIND IN (" + kinds + ")) A ON A.EVENT_GRATE = G.GRATE_ID WHERE G.PARENT_ID = 0 AND G.FLAG_INVALID = 0"
                + " GROUP BY G.GRATE_ID, G.GRATE_TITLE_NAME, G.ORDER_NO ORDER BY G.ORDER_NO", P("year", year)).Tables[0];
        }

        /// <summary>
        /// 当年 kinds 类卡片按 column 分组的数量，多的在前
        /// </summary>
        private DataTable YearGroup(string column, string name, string kinds, string countColumn, string year)
        {
            // column may be a plain column or an expression such as TypeName, and it is reused in
            // SELECT, WHERE, GROUP BY and ORDER BY. The <> '' test also drops null values, since
            // null <> '' is not true. For example, a kind missing from TypeName's CASE yields null
            // and drops out. Ties in the count are ordered by the value itself.
            return Query("SELECT " + column + " AS " + name + ", COUNT(*) AS " + countColumn + " FROM (" + StatisticCards.All + ") A LEFT JOIN EVENT_TYPE_DICT T ON T.TYPE_ID = A.EVENT_TYPE"
                + YearCards + " AND A.CARD_KIND IN (" + kinds + ") AND " + column + " <> '' GROUP BY " + column + " ORDER BY COUNT(*) DESC, " + column, P("year", year)).Tables[0];
        }

        /// <summary>
        /// Lists seventeen kinds, the same set that TypeName names. The monthly series in
        /// GetAnalysisReportData leave out CPE, OPB and CM, so its totals can be lower than the
        /// grade or department totals built from this list.
        /// </summary>
        private const string AllKinds = "'ME','MT','NE','MDE','CEE','AL','PS','OE','DE','SM','ES','TF','HI','OIE','CPE','OPB','CM'";

        public DataTable GetAnalysisReportData(string year)
        {
            // generate_series(1, 12) supplies all twelve months, and the year's cards are
            // left-joined on the month, so a month without cards still has a row. Each series
            // column comes from StatisticCards.Count with that series' kinds. MONTH_NAME is the
            // month number with 月 appended, so M = 3 gives 3月.
            return Query("SELECT CAST(M AS varchar) || '月' AS MONTH_NAME, " + StatisticCards.Count("YLYJCOUNT", "ME", "MT") + ", " + StatisticCards.Count("HLCOUNT", "NE") + ", "
                + StatisticCards.Count("YPCOUNT", "DE", "MDE", "CEE") + ", " + StatisticCards.Count("QXCOUNT", "SM", "ES") + ", " + StatisticCards.Count("SXCOUNT", "TF") + ", "
                + StatisticCards.Count("YGCOUNT", "HI", "OIE") + ", " + StatisticCards.Count("XZHQCOUNT", "AL", "PS", "OE")
                + " FROM generate_series(1, 12) M LEFT JOIN (SELECT A.CARD_KIND, A.REPORT_DATE FROM (" + StatisticCards.All + ") A" + YearCards
                + ") A ON EXTRACT(MONTH FROM A.REPORT_DATE) = M GROUP BY M ORDER BY M", P("year", year)).Tables[0];
        }

        /// <summary>
        /// A grade with no cards in the year still appears with 0, because YearGrate starts from
        /// the grade dictionary.
        /// </summary>
        public DataTable GetAnaLysisGrate(string year)
        {
            return YearGrate(AllKinds, "COUNT", year);
        }

        public DataTable GetAnalysisDept(string year)
        {
            // Departments whose REPORT_DEPT_NAME is null or empty are dropped by YearGroup's <> ''
            // test. A department without cards has no row at all.
            return YearGroup("A.REPORT_DEPT_NAME", "REPORT_DEPT_NAME", AllKinds, "SUMS", year);
        }

        public DataTable GetEventTypeCount(string year)
        {
            // Grouping on the TypeName expression merges ME, MT, NE, MDE and CEE cards that share
            // a top-level type name into one row. Every other kind collapses to one row per kind,
            // so all TF cards land under 输血不良事件.
            return YearGroup(TypeName, "TYPE_NAME", AllKinds, "SUMS", year);
        }

        /// <summary>
        /// Gives the same grade rows as GetAnaLysisGrate, but only ME and MT cards add to the
        /// counts.
        /// </summary>
        public DataTable GetMedicalGrate(string year)
        {
            return YearGrate("'ME','MT'", "MECOUNT", year);
        }

        /// <summary>
        /// Unlike the grade table, a department with no ME or MT cards in the year gets no row.
        /// </summary>
        public DataTable GetMedicalDept(string year)
        {
            return YearGroup("A.REPORT_DEPT_NAME", "REPORT_DEPT_NAME", "'ME','MT'", "MECOUNT", year);
        }

        /// <summary>
        /// Uses T.TYPE_NAME directly, so a medical card with no matching dictionary type drops out
        /// instead of being named by its kind.
        /// </summary>
        public DataTable GetMedicalEventType(string year)
        {
            return YearGroup("T.TYPE_NAME", "TYPE_NAME", "'ME','MT'", "COUNT", year);
        }

        public DataTable GetThreeYearCount(string year)
        {
            // The years are generated in SQL: for year Y the rows are Y-2, Y-1 and Y. Each row is
            // joined to the valid NE cards reported in that year, so a year with no cards shows
            // COUNTS 0. The year filter is the join condition itself.
            return Query("SELECT CAST(Y AS varchar) AS REPORT_DATE, COUNT(A.CARD_NO) AS COUNTS FROM generate_series(CAST(:year AS integer) - 2, CAST(:year AS integer)) Y"
                + " LEFT JOIN (SELECT A.CARD_NO, A.REPORT_DATE FROM (" + StatisticCards.All + ") A WHERE" + StatisticCards.Valid + " AND A.CARD_KIND = 'NE') A"
                + " ON EXTRACT(YEAR FROM A.REPORT_DATE) = Y GROUP BY Y ORDER BY Y", P("year", year)).Tables[0];
        }

        public DataTable GetNurseEventTye(string year)
        {
            // Nurse cards with no matching dictionary type, or with an empty type name, are left
            // out, so the rows may sum to less than the year's NE cards.
            return YearGroup("T.TYPE_NAME", "TYPE_NAME", "'NE'", "COUNTS", year);
        }

        public DataTable GetNurseEventTypeDetail(string year)
        {
            // Reads MEDICAL_ADVERSE_EVENT with PAGE_TYPE = 2 directly instead of
            // StatisticCards.All. Each card is joined to its parent type and to every id in its
            // comma-separated EVENT_TYPE_CHILD, with ids compared as text. A card with parent 5
            // and children "12,13" adds one each to types 5, 12 and 13. COUNT(DISTINCT) stops one
            // card from counting twice in the same row. The inner join leaves out types that have
            // no cards.
            return Query("SELECT G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID, COUNT(DISTINCT A.CARD_NO) AS MECOUNT FROM MEDICAL_ADVERSE_EVENT A"
                + " JOIN EVENT_TYPE_DICT G ON (G.TYPE_ID = A.EVENT_TYPE_PARENT_ID OR CAST(G.TYPE_ID AS varchar) = ANY(string_to_array(A.EVENT_TYPE_CHILD, ',')))"
                + " WHERE A.PAGE_TYPE = 2 AND" + StatisticCards.Valid + " AND EXTRACT(YEAR FROM A.REPORT_DATE) = CAST(:year AS integer)"
                + " GROUP BY G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID ORDER BY G.PARENT_ID, G.TYPE_ID", P("year", year)).Tables[0];
        }

        public DataTable GetHappenTime(string year)
        {
            // Cards with a null or empty BAN_CI are left out, so the shift rows may sum to less
            // than the year's NE cards.
            return YearGroup("A.BAN_CI", "BAN_CI", "'NE'", "COUNTS", year);
        }

        public DataTable GetDrugBadCount(string year)
        {
            // One pass over the valid DE cards fills both columns through FILTER. For year Y,
            // YEARCOUNT counts cards reported in Y and LASTYEARCOUNT counts those in Y-1. Without
            // a GROUP BY, the single row exists even when there are no cards, and it then holds
            // two zeros.
            return Query("SELECT COUNT(*) FILTER (WHERE EXTRACT(YEAR FROM A.REPORT_DATE) = CAST(:year AS integer)) AS YEARCOUNT,"
                + " COUNT(*) FILTER (WHERE EXTRACT(YEAR FROM A.REPORT_DATE) = CAST(:year AS integer) - 1) AS LASTYEARCOUNT"
                + " FROM (" + StatisticCards.All + ") A WHERE" + StatisticCards.Valid + " AND A.CARD_KIND = 'DE'", P("year", year)).Tables[0];
        }

        public DataSet SearchEmphasisPartsForUrinaryTractReportStatistic(DateTime BeginDate, DateTime EndDate)
        {
            // The range is half-open: a card reported at BeginDate is included and one at EndDate
            // is not, so an EndDate at the start of the next month covers a whole month.
            // EVENT_GRATE 1 to 4 feed ICOUNT to IVCOUNT, and any other grade counts only in
            // COUNTS.
            return Query("SELECT A.REPORT_DEPT_NAME, COUNT(*) AS COUNTS, COUNT(*) FILTER (WHERE A.EVENT_GRATE = 1) AS ICOUNT, COUNT(*) FILTER (WHERE A.EVENT_GRATE = 2) AS IICOUNT,"
                + " COUNT(*) FILTER (WHERE A.EVENT_GRATE = 3) AS IIICOUNT, COUNT(*) FILTER (WHERE A.EVENT_GRATE = 4) AS IVCOUNT FROM (" + StatisticCards.All + ") A"
                + " WHERE" + StatisticCards.Valid + " AND A.REPORT_DATE >= :beginDate AND A.REPORT_DATE < :endDate GROUP BY A.REPORT_DEPT_NAME ORDER BY COUNT(*) DESC, A.REPORT_DEPT_NAME",
                P("beginDate", BeginDate), P("endDate", EndDate));
        }

        public DataSet SearchEmphasisPartsForUrinaryTractReportStatisticDeptCount(DateTime BeginDate, DateTime EndDate)
        {
            // Cards are grouped under L.DUTY_DEPTMENT from the ProcessLogJoin.L join. Cards where
            // that value is null or empty are dropped. Rows are ordered by department name, not by
            // count.
            return Query("SELECT L.DUTY_DEPTMENT AS REPORT_DEPT_NAME, COUNT(*) AS DEPTCOUNT FROM (" + StatisticCards.All + ") A" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE" + StatisticCards.Valid + " AND L.DUTY_DEPTMENT <> '' AND A.REPORT_DATE >= :beginDate AND A.REPORT_DATE < :endDate GROUP BY L.DUTY_DEPTMENT ORDER BY L.DUTY_DEPTMENT",
                P("beginDate", BeginDate), P("endDate", EndDate));
        }

        public DataSet SearchReportDrugEvent(string strWhere)
        {
            // COUNTS counts every row left after the DE, MDE and CEE filter. strWhere reaches the
            // SQL only through StatisticCards.Where, called with "0" as its second argument.
            return Query("SELECT A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, " + StatisticCards.Count("DECOUNT", "DE") + ", " + StatisticCards.Count("MDECOUNT", "MDE") + ", "
                + StatisticCards.Count("CEECOUNT", "CEE") + ", COUNT(*) AS COUNTS" + StatisticCards.From(StatisticCards.All) + " WHERE" + StatisticCards.Valid
                + " AND A.CARD_KIND IN ('DE','MDE','CEE') " + StatisticCards.Where(strWhere, "0") + " GROUP BY A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME ORDER BY A.REPORT_DEPT_ID");
        }

        public DataSet GetOutPatCount(string strWhere)
        {
            // The placeholders let one condition string serve both cards and patients:
            // REPLACE_REPORT_DATE_NAME becomes H.OUT_HOS_DATE and REPLACE_REPORT_DEPT_NAME becomes
            // H.DEPT_NAME. A null strWhere becomes empty, which leaves only the discharged-patient
            // test.
            string where = (strWhere ?? "").Replace("REPLACE_REPORT_DATE_NAME", "H.OUT_HOS_DATE").Replace("REPLACE_REPORT_DEPT_NAME", "H.DEPT_NAME");
            // The SQL literal ''',''' is the three characters ',' so string_agg joins codes A1 and
            // A2 into A1','A2, with no quote at either end. Only rows with OUT_HOS_DATE set are
            // counted.
            return Query("SELECT H.DEPT_NAME, H.DEPT_ID AS DEPT_CODE, string_agg(H.PAT_IN_HOS_CODE, ''',''') AS PAT_IN_HOS_CODES, COUNT(*) AS PAT_OUT_NUM"
                + " FROM HIS.PAT_IN_HOSPITAL H WHERE H.OUT_HOS_DATE IS NOT NULL " + where + " GROUP BY H.DEPT_ID, H.DEPT_NAME ORDER BY H.DEPT_ID");
        }

        public DataSet GetDeptCount(string strWhere, string strPatno)
        {
            // strPatno goes through CardNoList into one bound parameter used with ANY(:pats),
            // instead of being pasted into the SQL. Only DE cards whose PAT_IN_HOS_CODE is in that
            // list are counted.
            return Query("SELECT A.REPORT_DEPT_ID AS DEPT_ID, COUNT(*) AS COUNTS" + StatisticCards.From(StatisticCards.All) + " WHERE" + StatisticCards.Valid
                + " AND A.CARD_KIND = 'DE' AND A.PAT_IN_HOS_CODE = ANY(:pats) " + StatisticCards.Where(strWhere, "0") + " GROUP BY A.REPORT_DEPT_ID ORDER BY A.REPORT_DEPT_ID",
                P("pats", CardNoList(strPatno)));
        }
    }
}
