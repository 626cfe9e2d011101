/*
 * Builds monthly and quarterly counts of report cards from thirteen card tables for the selected
 * reporting departments, optionally narrowed by card-number prefixes. The Cards union gives every
 * table the same seven columns. GetReportDept lists the departments found there. Every public
 * count method is a one-line call into the private Count with a fixed month range and column name.
 * Count returns a single-row table whose YEAR is the requested year, so the plain and Old
 * variants, called with different years, give rows that can sit side by side.
 */
using System.Data;
using ZYDAL.SummaryStatistics;
using ZYHISDAL;

namespace ZYDAL.ISummaryStatisticsDept
{
    /// <summary>
    /// 科室月报：所选科室上报的各类报告卡（作废的、暂存的不计）按上报日期的月份、季度计数；
    /// reportDeptSelDels 为 'a','b' 形式的上报科室ID，FcCardType 为卡号前缀（如 ME、NE，逗号分隔，空为全部），
    /// FcCardTypeChild 为护理不良事件所带分类明细卡（NURSE_EVENT_CHILD_CARD_NO）的卡号前缀（如 FEN，空为不限）
    /// </summary>
    public interface ISummaryStatisticsDept
    {
        /// <summary>
        /// 上报过卡片的科室：DEPT_ID、DEPT_NAME（科室名取最近一张卡片的）
        /// </summary>
        DataTable GetReportDept();

        /// <summary>
        /// SelectYears 年一月的卡片数：一行，YEAR、JANCOUNT；以下各月同（FEBCOUNT ... DECCOUNT），Old 为上一年的（参数即那一年）
        /// </summary>
        DataTable GetSummaryStatisticDept(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOld(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptFeb(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldFeb(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptMAR(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldMAR(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptAPR(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldAPR(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptMAY(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldMAY(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptJUN(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldJUN(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptJUL(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldJUL(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptAUG(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldAUG(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptSEP(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldSEP(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOCT(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldOCT(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptNOV(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldNOV(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptDEC(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldDEC(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);

        /// <summary>
        /// 第一季度的卡片数：一行，YEAR、ONECOUNT；以下各季度同（TWOCOUNT、THREECOUNT、FOURCOUNT），Old 为上一年的
        /// </summary>
        DataTable GetSummaryStatisticDeptOne(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldOne(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptTwo(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldTwo(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptThree(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldThree(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptFour(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
        DataTable GetSummaryStatisticDeptOldFour(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType);
    }

    /// <summary>
    /// Cards combines the tables with UNION ALL, so the first branch sets the seven column names
    /// for all of them. Each later branch maps its own date, department and state columns into
    /// those positions. Only MEDICAL_ADVERSE_EVENT supplies a child card number; every other branch
    /// yields NULL there. OCCUPATION_IN_INFECT has a missing state read as 0.
    /// </summary>
    public class SummaryStatisticsDeptDAL : AbstractDAL, ISummaryStatisticsDept
    {
        /// <summary>
        /// 各类报告卡的卡号、分类明细卡卡号（CHILD_NO）、上报日期、上报科室、作废标志（职业暴露卡没有作废标志，为0）、卡片状态
        /// </summary>
        private const string Cards = "SELECT CARD_NO, NURSE_EVENT_CHILD_CARD_NO AS CHILD_NO, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM MEDICAL_ADVERSE_EVENT"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, CARD_TYPE FROM ADMIN_ADVERSE_EVENT"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, DEPT_ID, DEPT_NAME, CANCEL_DATA, EXAMINE_VERIFY_RESULT FROM DRUG_BAD_ACTION"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, EXAMINE_VERIFY_RESULT FROM SUS_MED_INS_BAD_EVT"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM COMPLAINT_EVENT"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM OUT_PATIENT_BADEVENT"
            + " UNION ALL SELECT CARD_NO, NULL, CREAT_DATE, CLINICAL_REPORT_DEPT_ID, CLINICAL_REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM ADVERSE_TRANSFUSION_REACTER"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_ID, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM COSMETICS_BAD_RESPONSE"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATA, DEPT_ID, DEPT_NAME, CANCEL_DATA, CARD_TYPE FROM HOSPITAL_INFECTION_MODEL"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_TIME, REPORTR_DEPT_ID, REPORTR_DEPT_NAME, 0, COALESCE(REPORT_CARD_STATE, 0) FROM OCCUPATION_IN_INFECT"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_CODE, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM FALL_EVENT_NEW"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_CODE, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM CATHETER_SLIPPAGE"
            + " UNION ALL SELECT CARD_NO, NULL, REPORT_DATE, REPORT_DEPT_CODE, REPORT_DEPT_NAME, CANCEL_DATA, REPORT_CARD_STATE FROM DRUG_ERROR";

        public DataTable GetReportDept()
        {
            // DISTINCT ON keeps the first row per REPORT_DEPT_ID under the ORDER BY. Null dates
            // sort last, so a dated card beats an undated one. Example: cards from department D
            // named X, then later Y, give the single row D, Y. Only CANCEL_DATA is checked here,
            // not StatisticCards.Valid. A NULL or empty department ID is dropped, because <> '' is
            // not true for either. Rows come back in department-ID order.
            return Query("SELECT DISTINCT ON (C.REPORT_DEPT_ID) C.REPORT_DEPT_ID AS DEPT_ID, C.REPORT_DEPT_NAME AS DEPT_NAME FROM (" + Cards + ") C"
                + " WHERE C.CANCEL_DATA = 0 AND C.REPORT_DEPT_ID <> '' ORDER BY C.REPORT_DEPT_ID, C.REPORT_DATE DESC NULLS LAST").Tables[0];
        }

        /// <summary>
        /// year 年 firstMonth 至 lastMonth 月上报的卡片数：YEAR 及名为 column 的一列
        /// </summary>
        private DataTable Count(int year, int firstMonth, int lastMonth, string column, string depts, string FcCardTypeChild, string FcCardType)
        {
            // Always returns exactly one row, because COUNT(*) without GROUP BY yields 0 when
            // nothing matches. column is spliced in as a name, so it must be one of the fixed
            // names the callers pass. StatisticCards.Valid is joined straight after WHERE, so it
            // must bring its own leading space and use alias A. The month range is inclusive, and
            // a card with a NULL date never matches. Null type filters become '' and are trimmed;
            // '' turns that filter off.
            return Query("SELECT :year AS YEAR, COUNT(*) AS " + column + " FROM (" + Cards + ") A"
                + " WHERE" + StatisticCards.Valid + " AND A.REPORT_DEPT_ID = ANY(:depts)"
                + " AND EXTRACT(YEAR FROM A.REPORT_DATE) = :year AND EXTRACT(MONTH FROM A.REPORT_DATE) BETWEEN :firstMonth AND :lastMonth"
                + " AND (:cardType = '' OR substring(A.CARD_NO from '^[A-Za-z]+') = ANY(regexp_split_to_array(:cardType, '\\s*,\\s*')))"
                + " AND (:childType = '' OR substring(A.CHILD_NO from '^[A-Za-z]+') = ANY(regexp_split_to_array(:childType, '\\s*,\\s*')))",
                P("year", year), P("firstMonth", firstMonth), P("lastMonth", lastMonth), P("depts", CardNoList(depts)),
                P("cardType", (FcCardType ?? "").Trim()), P("childType", (FcCardTypeChild ?? "").Trim())).Tables[0];
        }

        public DataTable GetSummaryStatisticDept(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Type filter example: FcCardType "ME, NE" is split on commas and surrounding spaces
            // into ME and NE. Each card's whole leading run of letters is then compared, so
            // ME00017 counts and MED5 does not. A card number starting with a digit never matches
            // once a filter is set.
            return Count(SelectYears, 1, 1, "JANCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOld(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Same call as GetSummaryStatisticDept; the year counted depends only on the value
            // passed, and that value comes back in YEAR.
            return Count(SelectYearold, 1, 1, "JANCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptFeb(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // A non-empty FcCardTypeChild keeps only rows whose CHILD_NO prefix is listed. Only
            // MEDICAL_ADVERSE_EVENT rows have a CHILD_NO, so every other table drops out of the
            // count.
            return Count(SelectYears, 2, 2, "FEBCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldFeb(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // The department text goes through CardNoList and is matched with = ANY. A department
            // missing from the list, or a card with a NULL department, is not counted.
            return Count(SelectYearold, 2, 2, "FEBCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptMAR(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // EXTRACT reads whichever column each union branch placed in REPORT_DATE, such as
            // CREAT_DATE for transfusion reactions or REPORT_TIME for occupational exposure.
            return Count(SelectYears, 3, 3, "MARCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldMAR(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 3, 3, "MARCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptAPR(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 4, 4, "APRCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldAPR(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 4, 4, "APRCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptMAY(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 5, 5, "MAYCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldMAY(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 5, 5, "MAYCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptJUN(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Single-month calls pass the same number as first and last month, so BETWEEN 6 AND 6
            // tests for that exact month.
            return Count(SelectYears, 6, 6, "JUNCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldJUN(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 6, 6, "JUNCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptJUL(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 7, 7, "JULCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldJUL(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 7, 7, "JULCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptAUG(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 8, 8, "AUGCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldAUG(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 8, 8, "AUGCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptSEP(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // A card number present in two tables is counted twice, because UNION ALL keeps every
            // row from each branch.
            return Count(SelectYears, 9, 9, "SEPCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldSEP(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 9, 9, "SEPCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOCT(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 10, 10, "OCTCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldOCT(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 10, 10, "OCTCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptNOV(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYears, 11, 11, "NOVCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldNOV(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 11, 11, "NOVCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptDEC(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Covers month 12 only; the fourth-quarter call covers months 10 to 12 at once.
            return Count(SelectYears, 12, 12, "DECCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldDEC(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 12, 12, "DECCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOne(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // BETWEEN 1 AND 3 counts January to March together. For the same year, departments and
            // filters, ONECOUNT therefore equals JANCOUNT + FEBCOUNT + MARCOUNT.
            return Count(SelectYears, 1, 3, "ONECOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldOne(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Same call as GetSummaryStatisticDeptOne; only the year passed decides which quarter
            // is counted.
            return Count(SelectYearold, 1, 3, "ONECOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptTwo(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Months 4 to 6. Example: two cards in April and one in June give TWOCOUNT 3.
            return Count(SelectYears, 4, 6, "TWOCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldTwo(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 4, 6, "TWOCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptThree(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Months 7 to 9.
            return Count(SelectYears, 7, 9, "THREECOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldThree(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            return Count(SelectYearold, 7, 9, "THREECOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptFour(int SelectYears, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Months 10 to 12. Every month from 1 to 12 falls in exactly one quarter range, so the
            // four quarter counts for a year add up to all that year's cards that pass the
            // filters.
            return Count(SelectYears, 10, 12, "FOURCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }

        public DataTable GetSummaryStatisticDeptOldFour(int SelectYearold, string reportDeptSelDels, string FcCardTypeChild, string FcCardType)
        {
            // Like every Old variant, this differs from its plain twin only in the parameter name.
            return Count(SelectYearold, 10, 12, "FOURCOUNT", reportDeptSelDels, FcCardTypeChild, FcCardType);
        }
    }
}
