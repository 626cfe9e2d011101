/*
 * Serves the hospital-wide annual adverse-event report, the combined statistics and drug
 * adverse-reaction monitoring. Each method resolves an ISummaryStatistics from transfer and
 * returns its table or DataSet. Only GetAnalysisReportData reshapes a result, renaming its columns
 * by position. GetOldYear reuses it for the previous year, so both years come back with identical
 * column names. Report methods take a year string, the combined statistics take a DateTime range,
 * and the monitoring methods take a condition string built by the caller.
 */
using System;
using System.Data;
using ZYDAL.SummaryStatistics;

namespace ZYBLL.SummaryStatistics
{
    /// <summary>
    /// 全院不良事件年度分析报告、综合统计分析、药品不良反应上报监测
    /// </summary>
    public partial class SummaryStatisticsBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// 年度分析报告每月数据的列名（Word 报告以列名为系列名）
        /// </summary>
        private static readonly string[] AnalysisColumns = { "月份", "医疗医技", "护理", "药品", "器械", "输血", "院感", "行政后勤" };

        /// <summary>
        /// 合并数据（不统计门诊量）
        /// </summary>
        /// <param name="newDt">汇总查询出的数据</param>
        /// <param name="oldDt">查询数据</param>
        /// <param name="strId">联合字段</param>
        /// <returns></returns>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt, string strId)
        {
            // The four-argument overload does the merging; this one fixes its last argument to
            // null.
            return SetDataTable(newDt, oldDt, strId, null);
        }

        #region 全院不良事件年度分析报告

        /// <summary>
        /// year 年每月各系列上报的不良事件数：12行，列为 月份、医疗医技、护理、药品、器械、输血、院感、行政后勤
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="str">报告名称</param>
        /// <returns></returns>
        public DataTable GetAnalysisReportData(string year, string str)
        {
            // A DAL instance is resolved on every call rather than kept in a field, and each
            // method below repeats this pattern.
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // The renaming loop below needs at least eight columns in this table, or Columns[i]
            // throws.
            DataTable dt = dal.GetAnalysisReportData(year);
            for (int i = 0; i < AnalysisColumns.Length; i++)
            {
                // Renaming is positional and in place: column 0 becomes 月份 and column 7 becomes
                // 行政后勤, whatever the DAL called them, and any later columns keep their names.
                // Because the Word report reads these names as series names, the column order from
                // the DAL and the order of AnalysisColumns must match.
                dt.Columns[i].ColumnName = AnalysisColumns[i];
            }
            return dt;
        }

        /// <summary>
        /// 上一年每月各系列上报的不良事件数，同 GetAnalysisReportData
        /// </summary>
        public DataTable GetOldYear(string year, string str)
        {
            // The year is parsed, decremented and turned back into text, so year N queries N-1. A
            // non-numeric year throws FormatException, and a null year parses as 0 and queries -1.
            return GetAnalysisReportData((Convert.ToInt32(year) - 1).ToString(), str);
        }

        /// <summary>
        /// 事件级别：GRATE_TITLE_NAME、COUNT
        /// </summary>
        public DataTable GetAnaLysisGrate(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // year reaches the DAL as the raw string, so unlike GetOldYear this layer does not
            // reject a non-numeric year.
            return dal.GetAnaLysisGrate(year);
        }

        /// <summary>
        /// 科室汇总：REPORT_DEPT_NAME、SUMS
        /// </summary>
        public DataTable GetAnalysisDept(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetAnalysisDept(year);
        }

        /// <summary>
        /// 事件类型数量：TYPE_NAME、SUMS
        /// </summary>
        public DataTable GetEventTypeCount(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetEventTypeCount(year);
        }

        /// <summary>
        /// 医疗类事件级别：GRATE_TITLE_NAME、MECOUNT
        /// </summary>
        public DataTable GetMedicalGrate(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetMedicalGrate(year);
        }

        /// <summary>
        /// 医疗类事件科室上报：REPORT_DEPT_NAME、MECOUNT
        /// </summary>
        public DataTable GetMedicalDept(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetMedicalDept(year);
        }

        /// <summary>
        /// 医疗类事件类型上报：TYPE_NAME、COUNT
        /// </summary>
        public DataTable GetMedicalEventType(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetMedicalEventType(year);
        }

        /// <summary>
        /// 护理近三年的数据：REPORT_DATE（年份）、COUNTS
        /// </summary>
        public DataTable GetThreeYearCount(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetThreeYearCount(year);
        }

        /// <summary>
        /// 护理不良事件分类：TYPE_NAME、COUNTS
        /// </summary>
        public DataTable GetNurseEventTye(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetNurseEventTye(year);
        }

        /// <summary>
        /// 护理不良事件明细分类：TYPE_ID、TYPE_NAME、PARENT_ID、MECOUNT
        /// </summary>
        public DataTable GetNurseEventTypeDetail(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // Returning PARENT_ID alongside TYPE_ID lets the caller nest detail rows under their
            // parent types.
            return dal.GetNurseEventTypeDetail(year);
        }

        /// <summary>
        /// 不良事件发生时间段统计：BAN_CI、COUNTS
        /// </summary>
        public DataTable GetHappenTime(string year, string str)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            return dal.GetHappenTime(year);
        }

        /// <summary>
        /// 全年/去年药品不良反应例数：YEARCOUNT、LASTYEARCOUNT
        /// </summary>
        public DataTable GetDrugBadCount(string year)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // Unlike the report methods above, this one takes only the year.
            return dal.GetDrugBadCount(year);
        }

        #endregion

        /// <summary>
        /// 不良事件综合统计分析：各上报科室的事件数及Ⅰ～Ⅳ级事件数
        /// </summary>
        public DataSet SearchEmphasisPartsForUrinaryTractReportStatistic(DateTime BeginDate, DateTime EndDate)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // The range goes to the DAL as DateTime values rather than as text inside a condition
            // string.
            return dal.SearchEmphasisPartsForUrinaryTractReportStatistic(BeginDate, EndDate);
        }

        /// <summary>
        /// 不良事件综合统计分析：各科室作为责任科室的事件数
        /// </summary>
        public DataSet SearchEmphasisPartsForUrinaryTractReportStatisticDeptCount(DateTime BeginDate, DateTime EndDate)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // Takes the same range as the reporting-department statistic above, so both can be run
            // for one period.
            return dal.SearchEmphasisPartsForUrinaryTractReportStatisticDeptCount(BeginDate, EndDate);
        }

        #region 药品不良反应上报监测

        /// <summary>
        /// 药物不良反应/不良事件统计：各科室的药物不良反应、用药错误、用药临界差错数
        /// </summary>
        public DataSet SearchReportDrugEvent(string strWhere)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // strWhere is passed through untouched; this layer adds no condition of its own.
            return dal.SearchReportDrugEvent(strWhere);
        }

        /// <summary>
        /// 各科室出院病人数及其住院号
        /// </summary>
        public DataSet GetOutPatCount(string strWhere)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // The inpatient numbers returned here are the kind GetDeptCount takes in strPatno,
            // once the caller quotes and comma-joins them.
            return dal.GetOutPatCount(strWhere);
        }

        /// <summary>
        /// 各科室为这些出院病人上报的药物不良反应数
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="strPatno">'a','b' 形式的住院号</param>
        public DataSet GetDeptCount(string strWhere, string strPatno)
        {
            ISummaryStatistics dal = GetDALInstance<ISummaryStatistics>(transfer);
            // Both arguments are forwarded unchanged; this layer neither quotes nor splits the
            // numbers.
            return dal.GetDeptCount(strWhere, strPatno);
        }

        #endregion
    }
}
