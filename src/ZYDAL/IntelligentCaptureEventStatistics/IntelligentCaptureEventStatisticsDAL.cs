/*
 * Reads intelligent-capture events against their event types for the statistics screens, through
 * AbstractDAL's Query. One query counts events per type, split into reported and not reported. The
 * other lists the matching events themselves, newest first. Both splice the caller's condition
 * text into fixed SQL, so each condition must fit the spot where it lands.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.IntelligentCaptureEventStatistics
{
    /// <summary>
    /// 智能抓取的事件（INTELLIGENT_CAPTURE_EVENT，由抓取程序从 HIS 写入）：IDENTIFICATION 事件种类（INTELLIGENT_CAPTURE_EVENT_TYPE），
    /// INSTER_DATE 抓取时间，IS_REPORT_YES 1 已上报（CARD_NO 为上报的卡片）、0 未上报；条件中的列不带别名
    /// </summary>
    public interface IIntelligentCaptureEventStatistics
    {
        /// <summary>
        /// 各事件种类的抓取数：IDENTIFICATION、TYPE_NAME、CAPTURE_COUNT 抓取数、REPORT_COUNT 已上报数、NOT_REPORT_COUNT 未上报数（符合条件的，没有为0）
        /// </summary>
        DataTable IntelligentCaptureEventSearch(string strWhere);

        /// <summary>
        /// 符合条件的抓取事件及其事件种类名称 TYPE_NAME，新的在前
        /// </summary>
        DataTable SearchIntelligentCaptureEventData(string strWhere);
    }

    public class IntelligentCaptureEventStatisticsDAL : AbstractDAL, IIntelligentCaptureEventStatistics
    {
        public DataTable IntelligentCaptureEventSearch(string strWhere)
        {
            // The LEFT JOIN keeps every type row, and COUNT(E.AUTO_ID) ignores the nulls of an
            // unmatched join, so a type with no events shows 0 in all three counts. strWhere lands
            // in the ON clause, so it must start with AND; it narrows which events join but never
            // removes a type. Renaming the event's IDENTIFICATION to TYPE_ID leaves only T with
            // that column, so an unaliased IDENTIFICATION in strWhere is not ambiguous. Example:
            // three events, two with IS_REPORT_YES = 1, give 3, 2, 1. An event whose flag is null
            // adds only to CAPTURE_COUNT.
            return Query("SELECT T.IDENTIFICATION, T.TYPE_NAME, COUNT(E.AUTO_ID) AS CAPTURE_COUNT,"
                + " COUNT(E.AUTO_ID) FILTER (WHERE E.IS_REPORT_YES = 1) AS REPORT_COUNT, COUNT(E.AUTO_ID) FILTER (WHERE E.IS_REPORT_YES = 0) AS NOT_REPORT_COUNT"
                + " FROM INTELLIGENT_CAPTURE_EVENT_TYPE T LEFT JOIN (SELECT AUTO_ID, IDENTIFICATION AS TYPE_ID, INSTER_DATE, IS_REPORT_YES FROM INTELLIGENT_CAPTURE_EVENT) E"
                + " ON E.TYPE_ID = T.IDENTIFICATION " + strWhere
                + " GROUP BY T.IDENTIFICATION, T.TYPE_NAME, T.ORDER_NO ORDER BY T.ORDER_NO").Tables[0];
        }

        public DataTable SearchIntelligentCaptureEventData(string strWhere)
        {
            // The WHERE 1=1 lets strWhere begin with AND. The scalar subquery gives a null
            // TYPE_NAME when no type row matches the event's IDENTIFICATION.
            return Query("SELECT E.*, (SELECT T.TYPE_NAME FROM INTELLIGENT_CAPTURE_EVENT_TYPE T WHERE T.IDENTIFICATION = E.IDENTIFICATION) AS TYPE_NAME"
                + " FROM INTELLIGENT_CAPTURE_EVENT E WHERE 1=1 " + strWhere + " ORDER BY E.INSTER_DATE DESC").Tables[0];
        }
    }
}
