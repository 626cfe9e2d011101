/*
 * Builds a comparison table of monthly or quarterly counts for the given departments, with up to
 * one row for the chosen year and one for the comparison year. GetSummaryStatisticDept creates
 * empty tables with a YEAR column and one column per period. It then calls a separate data-access
 * query for each period and each year, folding every result into its table with SetDataTable. The
 * comparison-year row is appended before the chosen-year row. GetReportDept passes the department
 * table through from the data layer.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using ZYUtilTools;
using ZYDAL.ISummaryStatisticsDept;
using TelbeTo;


namespace ZYBLL.BSummaryStatisticsDept
{
    /// <summary>
    /// 科室月报实现类
    /// </summary>
    public class SummaryStatisticsDeptBll : AbstractBLL
    {
        /// <summary>
        /// Counts source rows processed by SetDataTable. It is never reset in this class, so it
        /// accumulates over every call on the instance.
        /// </summary>
        int i_out_pat_num = 0;
        public SummaryStatisticsDeptBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        public SummaryStatisticsDeptBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        public DataTable GetReportDept()
        {
            ISummaryStatisticsDept summaryStatisticsDeptDAL = GetDALInstance<ISummaryStatisticsDept>(transfer);
            return summaryStatisticsDeptDAL.GetReportDept();
        }
        /// <summary>
        /// 科室月报报表
        /// </summary>
        /// <param name="SelectYears">月报起始年</param>
        /// <param name="DateType">时间类型：月或者季度</param>
        /// <param name="SelectYearold">月报起始年前一年</param>
        /// <param name="reportDeptSelDels">科室ID</param>
        /// <param name="FcCardTypeChild">同一卡号卡类型</param>
        /// <param name="FcCardType">卡类型</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticDept(int SelectYears, string DateType, int SelectYearold, string reportDeptSelDels,string FcCardTypeChild,string FcCardType)
        {
            StringBuilder strSql = new StringBuilder();
            ISummaryStatisticsDept isummarystatisticsDAL = GetDALInstance<ISummaryStatisticsDept>(transfer);
            DataTable dtnew = new DataTable();
            DataTable dtold = new DataTable();
            DataTable dtAll = new DataTable();
            // Any DateType other than "month" takes the quarterly branch with four period columns.
            if (DateType == "month")
            {
                dtnew.Columns.Add("YEAR");
                dtnew.Columns.Add("JANCOUNT");
                dtnew.Columns.Add("FEBCOUNT");
                dtnew.Columns.Add("MARCOUNT");
                dtnew.Columns.Add("APRCOUNT");
                dtnew.Columns.Add("MAYCOUNT");
                dtnew.Columns.Add("JUNCOUNT");
                dtnew.Columns.Add("JULCOUNT");
                dtnew.Columns.Add("AUGCOUNT");
                dtnew.Columns.Add("SEPCOUNT");
                dtnew.Columns.Add("OCTCOUNT");
                dtnew.Columns.Add("NOVCOUNT");
                dtnew.Columns.Add("DECCOUNT");

                // dtold needs the same columns in the same order as dtnew, because its rows are
                // copied by position into dtAll.
                dtold.Columns.Add("YEAR");
                dtold.Columns.Add("JANCOUNT");
                dtold.Columns.Add("FEBCOUNT");
                dtold.Columns.Add("MARCOUNT");
                dtold.Columns.Add("APRCOUNT");
                dtold.Columns.Add("MAYCOUNT");
                dtold.Columns.Add("JUNCOUNT");
                dtold.Columns.Add("JULCOUNT");
                dtold.Columns.Add("AUGCOUNT");
                dtold.Columns.Add("SEPCOUNT");
                dtold.Columns.Add("OCTCOUNT");
                dtold.Columns.Add("NOVCOUNT");
                dtold.Columns.Add("DECCOUNT");

                strSql.Clear();
                // Each call folds one query result into the running table: the first result
                // creates its row, and later ones only fill columns that are still empty.
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDept(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOld(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                // Clone copies only the schema, so dtAll starts with no rows. SetDataTable never
                // adds columns, so taking it after the first merge gives the same schema.
                dtAll = dtnew.Clone();
                // One buffer is reused for every row; Rows.Add copies its values into a new row,
                // so later overwrites leave added rows unchanged.
                object[] obArray = new object[dtAll.Columns.Count];

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptFeb(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldFeb(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptMAR(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldMAR(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptAPR(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldAPR(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptMAY(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldMAY(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptJUN(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldJUN(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptJUL(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldJUL(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptAUG(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldAUG(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));


                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptSEP(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldSEP(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptOCT(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldOCT(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptNOV(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldNOV(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptDEC(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldDEC(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));
                // The comparison year is added first, then the chosen year, so result rows come in
                // that order.
                for (int j = 0; j < dtold.Rows.Count; j++)
                {
                    // CopyTo needs obArray at least as long as the row, which holds because all
                    // three tables share the same columns.
                    dtold.Rows[j].ItemArray.CopyTo(obArray, 0);
                    dtAll.Rows.Add(obArray);
                }
                for (int j = 0; j < dtnew.Rows.Count; j++)
                {
                    dtnew.Rows[j].ItemArray.CopyTo(obArray, 0);
                    dtAll.Rows.Add(obArray);
                }
            }
            else
            {
                dtnew.Columns.Add("YEAR");
                dtnew.Columns.Add("ONECOUNT");
                dtnew.Columns.Add("TWOCOUNT");
                dtnew.Columns.Add("THREECOUNT");
                dtnew.Columns.Add("FOURCOUNT");

                dtold.Columns.Add("YEAR");
                dtold.Columns.Add("ONECOUNT");
                dtold.Columns.Add("TWOCOUNT");
                dtold.Columns.Add("THREECOUNT");
                dtold.Columns.Add("FOURCOUNT");
                strSql.Clear();
                // The quarterly branch follows the same pattern with four queries per year.
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptOne(SelectYears, reportDeptSelDels, FcCardTypeChild,FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldOne(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtAll = dtnew.Clone();
                object[] obArray = new object[dtAll.Columns.Count];
                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptTwo(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldTwo(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));


                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptThree(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldThree(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));

                strSql.Clear();
                dtnew = SetDataTable(dtnew, isummarystatisticsDAL.GetSummaryStatisticDeptFour(SelectYears, reportDeptSelDels, FcCardTypeChild, FcCardType));
                dtold = SetDataTable(dtold, isummarystatisticsDAL.GetSummaryStatisticDeptOldFour(SelectYearold, reportDeptSelDels, FcCardTypeChild, FcCardType));
                for (int j = 0; j < dtold.Rows.Count; j++)
                {
                    dtold.Rows[j].ItemArray.CopyTo(obArray, 0);
                    dtAll.Rows.Add(obArray);
                }
                for (int j = 0; j < dtnew.Rows.Count; j++)
                {
                    dtnew.Rows[j].ItemArray.CopyTo(obArray, 0);
                    dtAll.Rows.Add(obArray);
                }
            }
            // Each table starts empty and keeps at most one row, so dtAll has zero, one or two
            // rows.
            return dtAll;
        }

        /// <summary>
        /// Merges the rows of a query result (oldDt) into a running table (newDt) and returns
        /// newDt, changed in place. Every column of oldDt must exist in newDt, or the column
        /// indexer throws ArgumentException.
        /// </summary>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt)
        {
            DataTable MergedTable = null;
            // A null query result leaves the table untouched.
            if (oldDt == null) return newDt;

            foreach (DataRow oldDr in oldDt.Rows)
            {
                string filter = "";

                // An empty filter makes Select return every row. SingleOrDefault then yields null
                // for an empty table, the row itself when there is one, and throws
                // InvalidOperationException when there are more. Rows are added only while the
                // table is empty, so a table that starts empty keeps at most one row.
                DataRow newDr = newDt.Select(filter).SingleOrDefault();

                if (newDr != null)
                {
                    foreach (DataColumn oldDc in oldDt.Columns)
                    {

                        // DBNull prints as an empty string, so unset columns count as empty.
                        // Values already present win, and later results cannot overwrite them.
                        if (string.IsNullOrEmpty(newDr[oldDc.ColumnName].ToString()))
                        {
                            // Example: a January result with YEAR and JANCOUNT = 5 creates the
                            // row. A February result with the same YEAR keeps YEAR as it is and
                            // fills FEBCOUNT = 7, leaving one row with both counts.
                            newDr[oldDc.ColumnName] = oldDr[oldDc.ColumnName];
                        }
                    }
                }
                else
                {
                    // Reached only for the first row merged into an empty table; columns absent
                    // from oldDt stay DBNull.
                    DataRow ndr = newDt.NewRow();
                    foreach (DataColumn oldDc in oldDt.Columns)
                    {
                        ndr[oldDc.ColumnName] = oldDr[oldDc.ColumnName];
                    }
                    newDt.Rows.Add(ndr);
                }
                i_out_pat_num++;
            }
            return newDt;
        }


    }
}
