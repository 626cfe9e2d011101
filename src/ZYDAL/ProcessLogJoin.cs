/*
 * Builds SQL text that attaches per-card summaries of DATA_PROCESSING_LOG to a card query. Each
 * method is a LEFT JOIN on a card-number column the caller names, so cards without log rows are
 * kept. L and W both derive from the DutyDept grouping, while OverTime returns a condition to
 * append rather than a join.
 */
namespace ZYDAL
{
    /// <summary>
    /// 卡片查询条件中按流程记录（DATA_PROCESSING_LOG）联接的别名，每张卡片至多一行：
    /// L 最近处理日期 PROCESSE_DATE 及最近指定的责任科室 DUTY_DEPTMENT_ID、DUTY_DEPTMENT，W 责任科室 DEPT_ID_SYS，X 审核未通过原因 UNPASS_REASON
    /// </summary>
    internal static class ProcessLogJoin
    {
        /// <summary>
        /// Grouping by CARD_NO gives one row per card. array_agg ordered by PROCESSE_DATE DESC and
        /// indexed [1] takes the newest row with a DUTY_DEPTMENT_ID, and both arrays are filtered
        /// on the ID so the name matches it. Example: a row at t1 with dept 5 and a later row at t2
        /// with none give PROCESSE_DATE t2 and DUTY_DEPTMENT_ID 5.
        /// </summary>
        private const string DutyDept = "SELECT CARD_NO, MAX(PROCESSE_DATE) AS PROCESSE_DATE,"
            + " (array_agg(DUTY_DEPTMENT_ID ORDER BY PROCESSE_DATE DESC) FILTER (WHERE DUTY_DEPTMENT_ID IS NOT NULL))[1] AS DUTY_DEPTMENT_ID,"
            + " (array_agg(DUTY_DEPTMENT ORDER BY PROCESSE_DATE DESC) FILTER (WHERE DUTY_DEPTMENT_ID IS NOT NULL))[1] AS DUTY_DEPTMENT"
            + " FROM DATA_PROCESSING_LOG GROUP BY CARD_NO";

        /// <param name="cardNo">卡片的卡号列，如 A.CARD_NO</param>
        public static string L(string cardNo)
        {
            return " LEFT JOIN (" + DutyDept + ") L ON L.CARD_NO = " + cardNo;
        }

        public static string W(string cardNo)
        {
            return " LEFT JOIN (SELECT CARD_NO, DUTY_DEPTMENT_ID AS DEPT_ID_SYS FROM (" + DutyDept + ") D) W ON W.CARD_NO = " + cardNo;
        }

        public static string X(string cardNo)
        {
            // string_agg joins every non-null reason of the card with commas; no ORDER BY is
            // given, so the order is not fixed.
            return " LEFT JOIN (SELECT CARD_NO, string_agg(UNPASS_REASON, ',') AS UNPASS_REASON FROM DATA_PROCESSING_LOG WHERE UNPASS_REASON IS NOT NULL GROUP BY CARD_NO) X ON X.CARD_NO = " + cardNo;
        }

        /// <summary>
        /// 超时处置：OverTimeDeal 为 all 或空时不限，否则只查超过要求处理日期（流程记录的 REQUIRE_DATE）仍未处理完毕（状态 3、6）的卡片
        /// </summary>
        /// <param name="cardNo">卡片的卡号列</param>
        /// <param name="state">卡片的状态列</param>
        public static string OverTime(string OverTimeDeal, string cardNo, string state)
        {
            if (string.IsNullOrEmpty(OverTimeDeal) || OverTimeDeal == "all")
            {
                return "";
            }
            // Starts with AND, so it is appended after an existing condition. A card counts as
            // overdue when any of its log rows has a REQUIRE_DATE before now() and its state is
            // not 3 or 6.
            return " AND " + state + " NOT IN (3,6) AND EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG G WHERE G.CARD_NO = " + cardNo + " AND G.REQUIRE_DATE < now())";
        }
    }
}
