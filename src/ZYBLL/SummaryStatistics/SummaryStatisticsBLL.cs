/*
 * Merges rows from several query results into one DataTable and builds department statistics
 * tables from data-access results. SetDataTable matches rows on one or more key columns, fills
 * only blank cells of a matched row and appends unmatched rows. SetDataTableAndSumColumns matches
 * on one key and adds up decimal columns instead. GetDeptSummaryStatisticByArr merges seven
 * queries into one table keyed by REPORT_DEPT_ID. GetDeptEventTypeSummaryStatistic adds a count
 * column per department and returns the department names ordered by column total. Each statistics
 * method gets its data-access object from GetDALInstance with transfer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZYUtilTools;
using ZYDAL.SummaryStatistics;
using System.Data;

namespace ZYBLL.SummaryStatistics
{
    /// <summary>
    /// 科室统计rank分析
    /// </summary>
    public partial class SummaryStatisticsBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// 合并数据
        /// </summary>
        /// <param name="newDt">汇总查询出的数据</param>
        /// <param name="oldDt">查询数据</param>
        /// <param name="strId">联合字段</param>
        /// <param name="outPatCountStrWhere">传出门诊量的条件DataRow[]数组</param>
        /// <returns></returns>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt, string strId, string outPatCountStrWhere)
        {
            // Declared outside the row loop, so every row of oldDt sees the same value; null means
            // no out-patient source is available.
            DataTable outPatCountDt = null;//传出门诊量的数据源

            // A null oldDt returns newDt unchanged; an empty oldDt also returns it unchanged,
            // because the loop never runs.
            if (oldDt == null)//判断数据是否有值
            {
                return newDt;
            }
            foreach (DataRow dr in oldDt.Rows)//遍历数据源
            {
                string strWhere = "";

                // Builds a filter such as "A='x' AND B='y'"; each key name is trimmed for the row
                // lookup but inserted untrimmed into the filter text.
                if (!string.IsNullOrEmpty(strId))
                {
                    string[] strIdArr = strId.Split(',');
                    for (int i = 0; i < strIdArr.Length; i++)
                    {
                        strWhere += strIdArr[i].ToString() + "='" + dr[strIdArr[i].ToString().Trim()] + "' AND ";
                    }
                    // Cuts the trailing " AND " (5 characters), e.g. "TYPE_ID='5' AND " becomes
                    // "TYPE_ID='5'".
                    strWhere = strWhere.Substring(0, strWhere.Length - 5);
                }

                // An empty strId leaves the filter empty, and Select then returns every row;
                // SingleOrDefault throws if more than one row matches, so keys must be unique in
                // newDt.
                DataRow findDataRowArr = newDt.Select(strWhere).SingleOrDefault();

                if (findDataRowArr != null)
                {
                    foreach (DataColumn column in oldDt.Columns)
                    {
                        // Only cells that are DBNull or empty are filled, so a value placed by an
                        // earlier merge is kept and the first source wins; every oldDt column must
                        // exist in newDt.
                        if (string.IsNullOrEmpty(findDataRowArr[column.ColumnName].ToString()))
                        {
                            findDataRowArr[column.ColumnName] = dr[column.ColumnName];
                        }
                    }
                }
                else
                {
                    // Unmatched rows copy every oldDt column, so newDt must already define all of
                    // them.
                    var dataRow = newDt.NewRow();

                    foreach (DataColumn column in oldDt.Columns)
                    {
                        dataRow[column.ColumnName] = dr[column.ColumnName];
                    }

                    //如果传出量的条件不为空则添加传出量
                    if (!string.IsNullOrEmpty(outPatCountStrWhere))
                    {
                        ZYBLL.GetOtherSystemData.OtherSystemDataBLL novarconfigSystemData = new ZYBLL.GetOtherSystemData.OtherSystemDataBLL(hisDataObj);

                        if (outPatCountDt == null)
                        {
                            try
                            {
                            }
                            catch (Exception)
                            {
                                outPatCountDt = null;
                            }
                        }
                        // Reached only when outPatCountStrWhere is non-empty, so newDt then needs
                        // an OUTPATCOUNT column; PAT_LEAVE_NUM is summed over rows whose DEPT_NAME
                        // equals the trimmed REPORT_DEPT_NAME, e.g. 3 and 4 give 7.
                        if (outPatCountDt != null)
                        {
                            var OutPatCount = outPatCountDt.Select("DEPT_NAME='" + dr["REPORT_DEPT_NAME"].ToString().Trim() + "'");
                            if (OutPatCount.Length > 0)
                            {
                                int patCount = 0;

                                for (int i = 0; i < OutPatCount.Length; i++)
                                {
                                    patCount += Convert.ToInt32(OutPatCount[i]["PAT_LEAVE_NUM"]);
                                }
                                dataRow["OUTPATCOUNT"] = patCount;
                            }
                            else
                            {
                                // No matching department, or no source table, gives 0 rather than
                                // leaving the cell blank.
                                dataRow["OUTPATCOUNT"] = 0;
                            }
                        }
                        else
                        {
                            dataRow["OUTPATCOUNT"] = 0;
                        }
                    }
                    // The row is added only after it is filled, and later rows of oldDt with the
                    // same key will match it and fill only its blanks.
                    newDt.Rows.Add(dataRow);
                }
                i_out_pat_num++;
            }
            return newDt;
        }

        /// <summary>
        /// 合并数据并累加相同的值
        /// </summary>
        /// <param name="newDt"></param>
        /// <param name="oldDt"></param>
        /// <param name="strId"></param>
        /// <param name="outPatCountStrWhere"></param>
        /// <returns></returns>
        public DataTable SetDataTableAndSumColumns(DataTable newDt, DataTable oldDt, string strId, string outPatCountStrWhere)
        {
            if (oldDt == null)//判断数据是否有值
            {
                return newDt;
            }
            foreach (DataRow dr in oldDt.Rows)//遍历数据源
            {
                // A single key column only; unlike SetDataTable the key is not split on commas or
                // trimmed.
                var findDataRowArr = newDt.Select(strId + "='" + dr[strId] + "'").SingleOrDefault();
                if (findDataRowArr != null)
                {
                    foreach (DataColumn column in newDt.Columns)
                    {
                        // Sums only Decimal-typed columns of newDt whose names do not contain
                        // COMMON_NAME; blanks count as 0, and Convert.ToInt32 rounds to the
                        // nearest integer, e.g. 2.6 + 1.7 = 4.3 gives 4.
                        if (column.DataType.Name == "Decimal" && !column.ColumnName.Contains("COMMON_NAME"))
                        {
                            findDataRowArr[column.ColumnName] = Convert.ToInt32(Convert.ToDecimal(findDataRowArr[column.ColumnName].ToString() == "" ? "0" : findDataRowArr[column.ColumnName].ToString()) + Convert.ToDecimal(dr[column.ColumnName].ToString() == "" ? "0" : dr[column.ColumnName].ToString()));
                        }
                    }
                }
                else
                {
                    // Unmatched rows are copied as they are, without rounding.
                    var dataRow = newDt.NewRow();

                    foreach (DataColumn column in oldDt.Columns)
                    {
                        dataRow[column.ColumnName] = dr[column.ColumnName];
                    }

                    newDt.Rows.Add(dataRow);
                }
            }
            return newDt;
        }
        /// <summary>
        /// 二科室不良事件统计
        /// </summary>
        /// <returns></returns>
        public DataTable SummaryStatisEventSecond()
        {
            // Passes the call straight to the data-access layer.
            ISummaryStatistics isummaryStatistics = this.GetDALInstance<ISummaryStatistics>(transfer);
            return isummaryStatistics.SummaryStatisEventSecond();
        }
        /// <summary>
        /// 科室类别统计
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable GetDeptEventTypeSummaryStatistic(string strWhere, out string strdeptNames, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Stays empty when no departments are found.
            strdeptNames = string.Empty;
            IList<string> deptNames = new List<string>();

            ISummaryStatistics isummaryStatistics = this.GetDALInstance<ISummaryStatistics>(transfer);
            DataTable dt = new DataTable();
            dt.Columns.Add("TYPE_ID");
            dt.Columns.Add("TYPE_NAME");
            dt.Columns.Add("PARENT_ID");
            dt.Columns.Add("MECOUNT", typeof(Int32));
            dt.Columns.Add("REPORT_DEPT_NAME");

            // The table starts empty, so each distinct TYPE_ID becomes one row; a later source row
            // with the same TYPE_ID only fills blank cells, so the first department wins.
            dt = SetDataTable(dt, isummaryStatistics.GetDeptEventTypeSummaryStatistic(strWhere), "TYPE_ID", null);
            // For each row, a "<department>MECOUNT" column is added the first time that department
            // is seen; the MECOUNT of the first row with the same TYPE_NAME is then copied into
            // it, e.g. type "Fall", department "ICU", MECOUNT 3 sets ICUMECOUNT to 3.
            foreach (DataRow dr in dt.Rows)
            {
                string deptName = dr["REPORT_DEPT_NAME"].ToString();
                string typeName = dr["TYPE_NAME"].ToString();
                if (!deptNames.Contains(deptName))
                {
                    dt.Columns.Add(deptName + "MECOUNT", typeof(Int32));
                    deptNames.Add(deptName);
                }
                DataRow drow = dt.Select("TYPE_NAME='" + typeName + "'").FirstOrDefault();
                if (drow != null)
                {
                    drow[deptName + "MECOUNT"] = Convert.ToInt32(drow["MECOUNT"]);
                }
                else
                {
                    DataRow drow1 = dt.NewRow();
                    drow1["TYPE_NAME"] = typeName;
                    drow1[deptName + "MECOUNT"] = drow1[deptName + "MECOUNT"];
                    dt.Rows.Add(drow1);
                }
            }
            // MECOUNT is typed Int32, so the descending sort is numeric rather than textual.
            DataView dtView = dt.DefaultView;
            dtView.Sort = "MECOUNT DESC";
            DataTable dtTmp = dtView.ToTable();

            // Maps each column total to a comma-joined list of department names, so equal totals
            // share one entry, e.g. ICU and ER both at 5 give "ICU,ER".
            Hashtable ht = new Hashtable();
            foreach (string deptName in deptNames)
            {
                int heightTotal;
                try
                {
                    // SUM skips empty cells; when the whole column is empty, Compute yields DBNull
                    // and Convert throws, so the total falls back to 0.
                    heightTotal = Convert.ToInt32(dtTmp.Compute("SUM(" + deptName + "MECOUNT)", ""));
                }
                catch (Exception)
                {
                    heightTotal = 0;
                }
                if (ht.Contains(heightTotal))
                {
                    string depName = ht[heightTotal].ToString();
                    depName = depName + "," + deptName;
                    ht.Remove(heightTotal);
                    ht.Add(heightTotal, depName);
                }
                else
                    //添加刚求出的总高度和列名
                    ht.Add(heightTotal, deptName);
            }
            //取出总高度并排序
            ArrayList lst = new ArrayList(ht.Keys);
            // Totals are sorted ascending and each name list is prepended, so the result is in
            // descending order: totals 2, 5, 9 for A, B, C build "C,B,A," before the trailing
            // comma is removed.
            lst.Sort();
            foreach (int h in lst)
            {
                strdeptNames = ht[h] + "," + strdeptNames;
            }
            if (!string.IsNullOrEmpty(strdeptNames))
            {
                strdeptNames = strdeptNames.Remove(strdeptNames.Length - 1, 1);
            }
            // Returns the sorted copy, not the working table.
            return dtTmp;
        }
        /// <summary>
        /// 事发科室统计分析数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="reportDeptCode">上报科室</param>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable GetDeptSummaryStatisticByArr(string strWhere, string reportDeptCode, string reportUserCode, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {

            // Cleared before each call, so every query receives strWhere alone.
            StringBuilder StrWhereCreate = new StringBuilder();
            ISummaryStatistics isummaryStatistics = this.GetDALInstance<ISummaryStatistics>(transfer);

            // All nine columns are untyped strings; each NEACOUNT column is filled by whichever
            // query returns it.
            DataTable dt = new DataTable();

            dt.Columns.Add("REPORT_DEPT_NAME");
            dt.Columns.Add("REPORT_DEPT_ID");
            dt.Columns.Add("NEACOUNT1");
            dt.Columns.Add("NEACOUNT2");
            dt.Columns.Add("NEACOUNT3");
            dt.Columns.Add("NEACOUNT4");
            dt.Columns.Add("NEACOUNT5");
            dt.Columns.Add("NEACOUNT6");
            dt.Columns.Add("NEACOUNT7");

            StrWhereCreate.Clear();
            // The seven results are merged in order on REPORT_DEPT_ID. The first non-empty value
            // for a department's cell is kept, departments missing from earlier results are
            // appended, and every column a query returns must exist in dt.
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr2(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr3(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr4(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr5(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr6(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);
            StrWhereCreate.Clear();
            dt = SetDataTable(dt, isummaryStatistics.GetDeptSummaryStatisticByArr7(strWhere + StrWhereCreate.ToString()), "REPORT_DEPT_ID", null);

            return dt;
        }
    }
}
