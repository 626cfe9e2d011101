/*
 * Counts occupational-exposure cards grouped by one chosen item. The caller's condition has
 * placeholder names that are swapped for either report columns or processing-log columns.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.OccupationExposoureAnaly
{
    /// <summary>
    /// 职业暴露分析：职业暴露卡片（OCCUPATION_IN_INFECT）按一项分组的卡片数
    /// </summary>
    public interface IOccupationExposoureAnaly
    {
        /// <summary>
        /// OPENASSEMBLY_PARTT_ITEM（该项的值）、COUNT，多的在前，未填的不计：OperatePartDgree 1 暴露部位、2 实施的操作、3 暴露程度、4 暴露方式（其他同 1）；
        /// 条件中 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0 时换为上报时间 REPORT_TIME、上报科室，否则为处理日期、责任科室
        /// </summary>
        DataTable GetWebOccupationExposureAnalyData(string strWhere, string OperatePartDgree, string selectType);
    }

    public class OccupationExposoureAnalyDAL : AbstractDAL, IOccupationExposoureAnaly
    {
        public DataTable GetWebOccupationExposureAnalyData(string strWhere, string OperatePartDgree, string selectType)
        {
            string column;
            // Any value other than 2, 3 or 4, null included, groups by exposure part.
            switch (OperatePartDgree)
            {
                case "2":
                    column = "T.WHAT_OPERATION_PERFORMED";
                    break;
                case "3":
                    column = "T.EXPOSURE_DEGREE";
                    break;
                case "4":
                    column = "T.OPENASSEMBLY_TYPE";
                    break;
                default:
                    column = "T.OPENASSEMBLY_PART";
                    break;
            }
            // This is plain text replacement: selectType '0' uses the card's report time and
            // department, and any other value uses the processing-log date and duty department
            // from alias L. strWhere must not be null; after replacement it follows the empty-item
            // filter, so it must start with AND.
            string where = strWhere.Replace("REPLACE_REPORT_DATE_NAME", selectType == "0" ? "T.REPORT_TIME" : "L.PROCESSE_DATE")
                .Replace("REPLACE_REPORT_DEPT_NAME", selectType == "0" ? "T.REPORTR_DEPT_NAME" : "L.DUTY_DEPTMENT");
            // Items with equal COUNT are ordered by item value.
            return Query("SELECT " + column + " AS OPENASSEMBLY_PARTT_ITEM, COUNT(*) AS COUNT FROM OCCUPATION_IN_INFECT T" + ProcessLogJoin.L("T.CARD_NO")
                + " WHERE " + column + " <> '' " + where + " GROUP BY " + column + " ORDER BY COUNT DESC, OPENASSEMBLY_PARTT_ITEM").Tables[0];
        }
    }
}
