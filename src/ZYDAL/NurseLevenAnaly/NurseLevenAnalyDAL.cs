/*
 * Counts nursing cards per nurse level. The card type chooses the card table and the level column,
 * and the rows are filtered by the shared validity condition plus a caller condition.
 */
using System.Data;
using ZYDAL.SummaryStatistics;
using ZYHISDAL;

namespace ZYDAL.NurseLevenAnaly
{
    /// <summary>
    /// 护士层级分析：护理类卡片按当事护士层级（如 N0-N4）的卡片数
    /// </summary>
    public interface INurseLevenAnaly
    {
        /// <summary>
        /// NURSE_LEVEL、COUNT，按层级排列，未填层级的不计，作废的、暂存的不计；PageType 为卡号前缀：FEN 跌倒坠床、CS 导管滑脱（NURSE_RANK），
        /// 其他为护理不良事件（医护不良事件中 PAGE_TYPE 2 的，NURSE_LEVENT_PY）；条件中 A 为卡片
        /// </summary>
        DataSet SearchData(string strSql, string PageType);
    }

    public class NurseLevenAnalyDAL : AbstractDAL, INurseLevenAnaly
    {
        public DataSet SearchData(string strSql, string PageType)
        {
            string cards;
            string level;
            switch (PageType)
            {
                case "FEN":
                    cards = "FALL_EVENT_NEW";
                    level = "A.NURSE_RANK";
                    break;
                case "CS":
                    cards = "CATHETER_SLIPPAGE";
                    level = "A.NURSE_RANK";
                    break;
                default:
                    // The subquery is aliased A like the plain tables, so level and strSql refer
                    // to A in every case.
                    cards = "(SELECT * FROM MEDICAL_ADVERSE_EVENT WHERE PAGE_TYPE = 2)";
                    level = "A.NURSE_LEVENT_PY";
                    break;
            }
            // level <> '' drops empty levels, and also drops nulls, since a comparison with NULL
            // is not true. strSql follows the validity filter, so it must start with AND.
            return Query("SELECT " + level + " AS NURSE_LEVEL, COUNT(*) AS COUNT FROM " + cards + " A WHERE" + StatisticCards.Valid + " AND " + level + " <> '' " + strSql
                + " GROUP BY " + level + " ORDER BY " + level);
        }
    }
}
