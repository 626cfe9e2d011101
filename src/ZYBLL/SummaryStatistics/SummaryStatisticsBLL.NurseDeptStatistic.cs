/*
 * Builds a per-department summary table for one nurse adverse-event report form and, for most
 * forms, one field of that form. CardTypeNurse picks the form and CardField picks the field, each
 * by exact string equality against fixed Chinese labels, so at most one branch runs. That branch
 * first declares the table's columns and then runs a fixed series of data-access queries, all with
 * the same filter text and QUERY_TYPE. Each query result goes to SetDataTable together with the
 * current table, keyed on REPORT_DEPT_ID, and SetDataTable's return value replaces dtResult before
 * the next query. If no label matches, the caller gets back a table with no columns and no rows.
 */
using System;
using System.Text;
using TelbeTo;
using ZYDAL.SummaryStatistics;
using System.Data;
using ZYUtilTools;
using System.Data.Common;

namespace ZYBLL.SummaryStatistics
{
    public partial class SummaryStatisticsBLL : AbstractBLL
    {
        /// <summary>
        /// 获取护理部科室的统计
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <param name="CardTypeNurse"></param>
        /// <param name="CardField"></param>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable GetDeptStatisticTotalDataTableForNurse(string sqlWhere, string CardTypeNurse, string CardField, ZYXmlAjaxGet ajaxGet)
        {
            // Its text is appended right after sqlWhere in every query filter. Each query line
            // clears it first, so nothing left from earlier work can reach a later query. The
            // filter for any query is therefore sqlWhere, then this builder's current text, then
            // strBuilder1's text, in that order.
            StringBuilder strBuilder = new StringBuilder();
            // Also appended to every filter, after strBuilder. Nothing in this method clears it,
            // so whatever it holds would reach every query of the branch that runs, not just one.
            StringBuilder strBuilder1 = new StringBuilder();
            StringBuilder strBuilder2 = new StringBuilder();
            // Gets the data-access object for the summary queries from this instance's transfer
            // member. The same object serves every query made during this call, so all of them go
            // through one transfer object in a single sequence.
            ISummaryStatistics SummaryStatisticsDAL = GetDALInstance<ISummaryStatistics>(this.transfer);
            // Starts with no columns and no rows. Every branch below declares its columns before
            // its first query. If CardTypeNurse matches no form label, or a form that checks
            // CardField gets an unlisted field, this empty table is returned unchanged. From the
            // first SetDataTable call on, the variable holds whatever that call returned, which
            // need not be this same object.
            DataTable dtResult = new DataTable();
            //条件参数
            string userSysId = ajaxGet.GetTextValue("userSysId").Trim();
            // The Permission value is trimmed, like userSysId above, so leading or trailing spaces
            // sent with the request are stripped before the value is stored.
            string cardTypes = ajaxGet.GetTextValue("Permission").Trim();
            // This department code and the login department id on the next line are stored exactly
            // as sent, without trimming, unlike the two values above.
            string userBelongToDeptCode = ajaxGet.GetTextValue("userBelongToDept");
            string loginUserDeptID = ajaxGet.GetTextValue("hidLoginUserDeptId");
            //查询类型
            string QUERY_TYPE = ajaxGet.GetTextValue("QueryType");

            // Form branches use C# string ==, which is exact and case-sensitive and returns false
            // for null without throwing. A label with an extra space or a different character
            // therefore selects nothing. The branches are separate if statements, not an else-if
            // chain, but each tests a different literal, so at most one runs for any
            // CardTypeNurse.
            if (CardTypeNurse == "给药类错误上报表")
            {
                // Inside the medication-error form, each field label has its own if rather than an
                // else-if. The labels all differ, so at most one fires, and a field not listed
                // here leaves the table with no columns. This field declares a yes/no layout of
                // five columns and runs two queries, one for each side of the answer.
                if (CardField == "错误药品是否发给患者")
                {
                    // Columns.Add with only a name creates a column of type string, and its
                    // ordinal follows the order of the Add calls. Here that gives ISCOUNT at 0,
                    // REPORT_DEPT_ID at 1, REPORT_DEPT_NAME at 2, NOCOUNT at 3 and OUTPATCOUNT at
                    // 4, so the key column is not first in this layout.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    // The same Clear comes before every query in every branch. It keeps the
                    // per-query suffix free of anything appended while preparing an earlier query.
                    strBuilder.Clear();
                    // Runs the first query with the combined filter and QUERY_TYPE. It then passes
                    // the current table, the query result, the key column name REPORT_DEPT_ID and
                    // sqlWhere to SetDataTable. The return value becomes dtResult, so the next
                    // call works on the table this one produced. Reordering the calls changes what
                    // each SetDataTable call receives.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorIS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Runs only after the first call's result is stored in dtResult. No try block
                    // surrounds any query or SetDataTable call in this method. An exception from
                    // either leaves the method at once, and the partly built table is never
                    // returned.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorNO(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                // Uses the same five-column layout and the same ISCOUNT and NOCOUNT names as the
                // previous field, with the ISUSE and NOUSE queries in their place. Different
                // fields can reuse column names because one call builds the table for only one
                // field, so two fields never share a table.
                if (CardField == "是否使用")
                {
                    // Column order matches the previous field exactly: ISCOUNT, REPORT_DEPT_ID,
                    // REPORT_DEPT_NAME, NOCOUNT, OUTPATCOUNT. Code reading columns by ordinal sees
                    // the same shape for both yes/no fields of this form.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The ISUSE query goes first and the NOUSE query second, following the order
                    // of the IS and NO sides used by the previous field.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorISUSE(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorNOUSE(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Declares seven count columns, then REPORT_DEPT_ID, REPORT_DEPT_NAME and
                // OUTPATCOUNT, and runs seven queries. The query method names follow the same
                // order as the count columns, from SXS to HZJS. Here the key column comes after
                // all the count columns, unlike the yes/no layouts above, where it follows the
                // first count column.
                if (CardField == "发生错误人员")
                {
                    // Every branch in the method declares REPORT_DEPT_ID, REPORT_DEPT_NAME and
                    // OUTPATCOUNT alongside its own count columns. REPORT_DEPT_ID is also the key
                    // name passed to every SetDataTable call.
                    dtResult.Columns.Add("SXSCOUNT");
                    dtResult.Columns.Add("LZSCOUNT");
                    dtResult.Columns.Add("HSCOUNT");
                    dtResult.Columns.Add("hsCOUNT");
                    dtResult.Columns.Add("ZGCOUNT");
                    dtResult.Columns.Add("JXHSCOUNT");
                    dtResult.Columns.Add("HZJSCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // Each of the seven queries is a separate trip through the same data-access
                    // object, with identical filter text and QUERY_TYPE. Choosing this field
                    // therefore costs seven queries per request.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorSXS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorLZS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorHS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorhs(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorZG(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorJXHS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Last query for this field. Control then falls through the form's remaining
                    // field tests, none of which can match the same CardField, and past every
                    // other form's test to the return.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDrugErrorHZJS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // The largest medication-error field after the next one: sixteen count columns
                // plus the three shared ones make nineteen columns, and sixteen queries follow in
                // the same order as the count columns. Because each SetDataTable call receives the
                // table produced by all earlier calls, a query inserted mid-sequence sees every
                // earlier call's output.
                if (CardField == "给药类错误类型")
                {
                    // The count columns take ordinals 0 to 15 in the order listed, so LGYCOUNT is
                    // 0 and JMBFZCOUNT is 15. REPORT_DEPT_ID, REPORT_DEPT_NAME and OUTPATCOUNT
                    // follow at 16, 17 and 18.
                    dtResult.Columns.Add("LGYCOUNT");
                    dtResult.Columns.Add("GYPZCWCOUNT");
                    dtResult.Columns.Add("GYJLCWCOUNT");
                    dtResult.Columns.Add("GYSJCWCOUNT");
                    dtResult.Columns.Add("GYDXCWCOUNT");
                    dtResult.Columns.Add("GYTJCWCOUNT");
                    dtResult.Columns.Add("HLYWWSCOUNT");
                    dtResult.Columns.Add("FHLYWWSCOUNT");
                    dtResult.Columns.Add("CFGYCOUNT");
                    dtResult.Columns.Add("GYSXCWCOUNT");
                    dtResult.Columns.Add("CZPWJJCOUNT");
                    dtResult.Columns.Add("JJZSCOUNT");
                    dtResult.Columns.Add("GYPCCWCOUNT");
                    dtResult.Columns.Add("RMCWCOUNT");
                    dtResult.Columns.Add("GYJSCWCOUNT");
                    dtResult.Columns.Add("JMBFZCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of sixteen queries. The key name REPORT_DEPT_ID is the same in
                    // every call, and the Add calls above declare that column before this first
                    // query runs.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLGYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYPZCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYJLCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYSJCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYDXCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYTJCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHLYWWSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFHLYWWSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCFGYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYSXCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCZPWJJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJJZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYPCCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForRMCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYJSCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Sixteenth and last query for this field. It is paired by position with
                    // JMBFZCOUNT, the last declared count column, and its output is what the
                    // method returns for this field.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJMBFZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }

                // The longest sequence in the method: twenty count columns plus the three shared
                // ones make twenty-three columns, and twenty queries follow. If this field and the
                // medication-error form are chosen, one request makes twenty separate queries
                // before returning.
                if (CardField == "引发错误原因")
                {
                    // Count columns take ordinals 0 to 19, from YMXSCOUNT to QTCOUNT.
                    // REPORT_DEPT_ID is at 20, REPORT_DEPT_NAME at 21 and OUTPATCOUNT at 22.
                    dtResult.Columns.Add("YMXSCOUNT");
                    dtResult.Columns.Add("WGXSCOUNT");
                    dtResult.Columns.Add("CFBRBQCOUNT");
                    dtResult.Columns.Add("SXCOUNT");
                    dtResult.Columns.Add("HWXLCOUNT");
                    dtResult.Columns.Add("KTYZCOUNT");
                    dtResult.Columns.Add("FZCWCOUNT");
                    dtResult.Columns.Add("XSBCDCOUNT");
                    dtResult.Columns.Add("BQMHCOUNT");
                    dtResult.Columns.Add("ZCCWCOUNT");
                    dtResult.Columns.Add("DKSJZCOUNT");
                    dtResult.Columns.Add("HJCOUNT");
                    dtResult.Columns.Add("HSPLCOUNT");
                    dtResult.Columns.Add("ZSQQCOUNT");
                    dtResult.Columns.Add("PXBZCOUNT");
                    dtResult.Columns.Add("JSBSLCOUNT");
                    dtResult.Columns.Add("SBGZCOUNT");
                    dtResult.Columns.Add("CDZDZXBYGCOUNT");
                    dtResult.Columns.Add("SFSBZDZXBYGCOUNT");
                    // QTCOUNT is declared in many branches. Each branch fills it from its own
                    // query method: QTCOUNT here, QTCOUNT1 in the specimen form, and so on up to
                    // QTCOUNT17 in the catheter form. The column name is shared while the query
                    // behind it differs.
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The queries run in the same order as the count columns above, so the nth
                    // query here lines up by position with the nth declared count column.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYMXSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWGXSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCFBRBQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHWXLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForKTYZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFZCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXSBCDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // This call and the next use DAL method names that lack the For segment used
                    // elsewhere. They still run in the sequence position that matches the
                    // BQMHCOUNT and ZCCWCOUNT columns.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticBQMHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticZCCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDKSJZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHSPLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZSQQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForPXBZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJSBSLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSBGZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCDZDZXBYGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSFSBZDZXBYGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Twentieth and last query for this field. Its QTCOUNT method carries no
                    // numeric suffix, unlike the QTCOUNT queries of every other form.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
            }

            // This form has no CardField test, so the field argument has no effect here: any
            // CardField, even null or an empty string, gives the same nine columns. The branch
            // declares six count columns plus the three shared ones and runs six queries.
            if (CardTypeNurse == "标本类护理不良事件")
            {
                // DXCWCOUNT is also declared in the blood and infusion form. Each form fills it
                // from its own query, DXCWCOUNT here and DXCWCOUNT1 there, so the same column name
                // can hold results from different queries depending on the form.
                dtResult.Columns.Add("DXCWCOUNT");
                dtResult.Columns.Add("CJSJCWCOUNT");
                dtResult.Columns.Add("TMTCCOUNT");
                dtResult.Columns.Add("BBYSHDSCOUNT");
                dtResult.Columns.Add("JCXMLJCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");


                strBuilder.Clear();
                // The first of six queries. Each is preceded by its own Clear, and all get the
                // same filter text, so only the DAL method called differs from one line to the
                // next.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDXCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCJSHCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTMTCCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBBYSHDSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJCXMLJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                // The last query of this form uses the QTCOUNT1 variant, matching the QTCOUNT
                // column declared as the last count column above.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }

            // The smallest form branch: three count columns plus the three shared ones, and three
            // queries. CardField is not read. For example, this form with CardField set to a
            // medication-error label still yields these six columns and makes exactly three
            // queries.
            if (CardTypeNurse == "沟通类护理不良事件")
            {
                // Ordinals run YYHSTGJCOUNT 0, HZTSCOUNT 1, QTCOUNT 2, then REPORT_DEPT_ID 3,
                // REPORT_DEPT_NAME 4 and OUTPATCOUNT 5.
                dtResult.Columns.Add("YYHSTGJCOUNT");
                dtResult.Columns.Add("HZTSCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");

                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYYHSTGJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHZTSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                // Uses the QTCOUNT2 variant for the last count column, following the suffix
                // numbering the forms use for their QTCOUNT queries.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }

            // CardField is not read for this form either. It declares eight count columns plus the
            // three shared ones, eleven in all, and runs eight queries in the order of the count
            // columns, ending with QTCOUNT3.
            if (CardTypeNurse == "输血输液类护理不良事件")
            {
                // This DXCWCOUNT column shares its name with the specimen form's column but is
                // filled through the DXCWCOUNT1 query just below.
                dtResult.Columns.Add("DXCWCOUNT");
                dtResult.Columns.Add("JXHJLCWCOUNT");
                dtResult.Columns.Add("BZDPSCOUNT");
                dtResult.Columns.Add("YTHXYZPBWRCOUNT");
                dtResult.Columns.Add("YYWSHYCCOUNT");
                dtResult.Columns.Add("JMYCOUNT");
                dtResult.Columns.Add("GLDSPSYWCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");

                strBuilder.Clear();
                // The first of eight queries. Its method name carries the suffix 1 to set it apart
                // from the specimen form's DXCWCOUNT query, while the column name stays
                // unsuffixed.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDXCWCOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJXHJLCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBZDPSCOUNTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYTHXYZPBWRCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYYWSHYCCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJMYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGLDSPSYWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                // The last query here uses QTCOUNT3, paired with QTCOUNT, the eighth and last
                // declared count column.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }

            // CardField is not read for this form. It declares eight count columns plus the three
            // shared ones and runs eight queries, from SHTSCOUNT to QTCOUNT4, in column order.
            if (CardTypeNurse == "意外事件类护理不良事件")
            {
                // The count columns take ordinals 0 to 7, and the three shared columns follow at
                // 8, 9 and 10, the same tail layout as the blood and infusion form.
                dtResult.Columns.Add("SHTSCOUNT");
                dtResult.Columns.Add("YSYWCOUNT");
                dtResult.Columns.Add("ZCHZSCOUNT");
                dtResult.Columns.Add("ZSCOUNT");
                dtResult.Columns.Add("YPTWBCOUNT");
                dtResult.Columns.Add("WXHZXCOUNT");
                dtResult.Columns.Add("ZYBLCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");

                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHTSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYSYWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZCHZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYPTWBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWXHZXCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZYBLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                // Uses the QTCOUNT4 variant. Each single-table form has its own numbered QTCOUNT
                // query, so these queries cannot be swapped between forms.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }

            // CardField is not read for this form. It declares five count columns plus the three
            // shared ones and runs five queries, ending with QTCOUNT5.
            if (CardTypeNurse == "手术类护理不良事件")
            {
                dtResult.Columns.Add("TNYLSSWPQXCOUNT");
                dtResult.Columns.Add("SSWPQXQDCWCOUNT");
                dtResult.Columns.Add("DDZSCOUNT");
                dtResult.Columns.Add("SQZBBCFZYCSSCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");

                strBuilder.Clear();
                // The first of five queries, all with the filter built from sqlWhere and the two
                // builders, and all with the same QUERY_TYPE.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTNYLSSWPQXCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSSWPQXQDCWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDDZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSQZBBCFZYCSSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT5(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }


            // CardField is not read for this form. It declares five count columns plus the three
            // shared ones and runs five queries, ending with QTCOUNT6. This form label is
            // unrelated to the CardField label meaning other in the catheter form; the two are
            // compared against different arguments.
            if (CardTypeNurse == "其他类护理不良事件")
            {
                dtResult.Columns.Add("XDWPQXDDWJBZCOUNT");
                dtResult.Columns.Add("YLQXYQGZCOUNT");
                dtResult.Columns.Add("SYBWLBCZBDCOUNT");
                dtResult.Columns.Add("HLWJDSCOUNT");
                dtResult.Columns.Add("QTCOUNT");
                dtResult.Columns.Add("REPORT_DEPT_ID");
                dtResult.Columns.Add("REPORT_DEPT_NAME");
                dtResult.Columns.Add("OUTPATCOUNT");

                strBuilder.Clear();
                // The first of five queries. The order follows the declared count columns, from
                // XDWPQXDDWJBZCOUNT to QTCOUNT.
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXDWPQXDDWJBZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYLQXYQGZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSYBWLBCZBDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHLWJDSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                strBuilder.Clear();
                dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT6(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

            }
            // Unlike the other multi-field forms, the fall form tests CardField through an else-if
            // chain of twenty-seven labels. The first match runs and the rest are skipped.
            // Matching is exact, so the shorter label for gait does not match the longer label for
            // unsteady gait that comes earlier in the chain. A field matching none of the labels
            // leaves the table with no columns.
            if (CardTypeNurse == "跌倒坠床上报表")
            {
                // A yes/no field with the five-column layout: ISCOUNT, REPORT_DEPT_ID,
                // REPORT_DEPT_NAME, NOCOUNT, OUTPATCOUNT. Its two queries use the unsuffixed
                // ISCOUNT and NOCOUNT methods. Later yes/no fields in this chain use the suffixes
                // 1 to 8.
                if (CardField == "健康宣教")
                {
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // Yes side first, then no side on the following call, the same order every
                    // yes/no field in the method keeps.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "跌倒地点")
                {
                    // The fall-location field: fourteen count columns plus the three shared ones
                    // make seventeen columns, and fourteen queries follow in column order, ending
                    // with the QTCOUNT7 variant.
                    dtResult.Columns.Add("CBCOUNT");
                    dtResult.Columns.Add("BFNCOUNT");
                    dtResult.Columns.Add("XSJCOUNT");
                    dtResult.Columns.Add("ZLCOUNT");
                    dtResult.Columns.Add("DTCOUNT");
                    dtResult.Columns.Add("SFDTCOUNT");
                    dtResult.Columns.Add("LTCOUNT");
                    dtResult.Columns.Add("KSJCOUNT");
                    dtResult.Columns.Add("JDQCOUNT");
                    dtResult.Columns.Add("BQBGSCOUNT");
                    dtResult.Columns.Add("BQWYNTDCOUNT");
                    dtResult.Columns.Add("JYKCOUNT");
                    dtResult.Columns.Add("STCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");

                    // Queries start here and continue one per count column. For example, the fifth
                    // query, DTCOUNT, matches DTCOUNT, the fifth declared column, at ordinal 4.
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBFNCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXSJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSFDTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForKSJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJDQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBQBGSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBQWYNTDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJYKCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Fourteenth and last query for this field. After it the else-if chain is
                    // done, and control moves on to the pressure-injury form's test.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT7(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "从事何活动中")
                {
                    // The activity-at-the-time field: fifteen count columns plus the three shared
                    // ones make eighteen columns. The fifteen queries run in column order, ending
                    // with QTCOUNT8. It has the most queries of any field in the fall form.
                    dtResult.Columns.Add("SXCYWSCOUNT");
                    dtResult.Columns.Add("JCXSJSCOUNT");
                    dtResult.Columns.Add("SXJCSCOUNT");
                    dtResult.Columns.Add("SXLYSCOUNT");
                    dtResult.Columns.Add("XZSCOUNT");
                    dtResult.Columns.Add("GYSCOUNT");
                    dtResult.Columns.Add("WCXXSCOUNT");
                    dtResult.Columns.Add("XJSCOUNT");
                    dtResult.Columns.Add("JCDTSCOUNT");
                    dtResult.Columns.Add("SXFTSCOUNT");
                    dtResult.Columns.Add("SXLTSCOUNT");
                    dtResult.Columns.Add("JZSCOUNT");
                    dtResult.Columns.Add("CSKFHDSCOUNT");
                    dtResult.Columns.Add("BZDCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of fifteen queries, each a separate trip through the same DAL
                    // object with the same filter and QUERY_TYPE.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXCYWSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJCXSJSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXJCSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXLYSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGYSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWCXXSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXJSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJCDTSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXFTSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXLTSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJZSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCSKFHDSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBZDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Fifteenth and last query for this field. It uses QTCOUNT8, the suffix that
                    // follows the location field's QTCOUNT7.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT8(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                else if (CardField == "体能虚弱")
                {
                    // A yes/no field with the ISCOUNT and NOCOUNT layout, filled by the TNXRIS and
                    // TNXRNO queries instead of a numbered ISCOUNT pair. The column names are
                    // still ISCOUNT and NOCOUNT.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The IS query runs before the NO query, the same order as every other yes/no
                    // field.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTNXRIS(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTNXRNO(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "视觉障碍")
                {
                    // Uses HAVECOUNT and NOHAVECOUNT in place of ISCOUNT and NOCOUNT, in the same
                    // positions: HAVECOUNT at 0, REPORT_DEPT_ID at 1, REPORT_DEPT_NAME at 2,
                    // NOHAVECOUNT at 3, OUTPATCOUNT at 4. This field and the next four share this
                    // layout and differ only in their query pair's suffix: none here, then 1, 2, 3
                    // and 4.
                    dtResult.Columns.Add("HAVECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOHAVECOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The HAVE query runs first and the NOHAVE query second. The unsuffixed
                    // methods belong to this field only.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHAVECOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOHAVECOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "睡眠障碍")
                {
                    // Same layout as the field above. The HAVECOUNT1 and NOHAVECOUNT1 queries set
                    // this field's results apart from the other HAVE/NOHAVE fields.
                    dtResult.Columns.Add("HAVECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOHAVECOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHAVECOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOHAVECOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "意识障碍")
                {
                    // Same layout again, with the HAVECOUNT2 and NOHAVECOUNT2 query pair.
                    dtResult.Columns.Add("HAVECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOHAVECOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHAVECOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOHAVECOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "肢体活动障碍或偏瘫")
                {
                    // Same HAVE/NOHAVE layout, with the HAVECOUNT3 and NOHAVECOUNT3 query pair.
                    dtResult.Columns.Add("HAVECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOHAVECOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHAVECOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOHAVECOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "家人或其他人员陪伴")
                {
                    // Last of the HAVE/NOHAVE fields, using the HAVECOUNT4 and NOHAVECOUNT4 pair.
                    dtResult.Columns.Add("HAVECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOHAVECOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHAVECOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOHAVECOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "24小时内有手术镇静史")
                {
                    // A yes/no field using the ISCOUNT1 and NOCOUNT1 queries. The label contains
                    // ASCII digits, so a request carrying full-width digits in their place would
                    // not match and would get an empty table.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "近一年曾有不明原因的跌倒经验")
                {
                    // Yes/no layout with the ISCOUNT2 and NOCOUNT2 pair. The numbered pairs
                    // continue in chain order through ISCOUNT8 and NOCOUNT8 below.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "步态不稳")
                {
                    // The unsteady-gait yes/no field, using ISCOUNT3 and NOCOUNT3. It is tested
                    // before the plain gait label further down, but exact equality keeps the two
                    // apart whatever their order.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "血糖异常")
                {
                    // Yes/no layout with the ISCOUNT4 and NOCOUNT4 pair.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "跌倒史")
                {
                    // Yes/no layout with the ISCOUNT5 and NOCOUNT5 pair.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT5(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT5(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "超过一个医学诊断")
                {
                    // Yes/no layout with the ISCOUNT6 and NOCOUNT6 pair.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT6(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT6(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "使用降压药镇静药物等特殊药物或麻醉反应")
                {
                    // Yes/no layout with the ISCOUNT7 and NOCOUNT7 pair. The label is one long
                    // literal that must match exactly, including every character.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT7(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT7(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "静脉输液中使用静脉留置针")
                {
                    // Last yes/no field of the fall form, using ISCOUNT8 and NOCOUNT8. The
                    // catheter form goes on from ISCOUNT9.
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT8(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT8(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "活动能力")
                {
                    // A three-way field: HDZRCOUNT at 0, REPORT_DEPT_ID at 1, REPORT_DEPT_NAME at
                    // 2, XFZQCOUNT at 3, WCBQCOUNT at 4 and OUTPATCOUNT at 5. Three queries run in
                    // the order of those count columns.
                    dtResult.Columns.Add("HDZRCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("XFZQCOUNT");
                    dtResult.Columns.Add("WCBQCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHDZRCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXFZQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWCBQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "患者携带导管")
                {
                    // Four count columns plus the three shared ones make seven columns, with four
                    // queries. WUCOUNT here is filled by the unsuffixed WUCOUNT query. Later
                    // fields reuse the WUCOUNT column name with the WUCOUNT1 to WUCOUNT4 queries.
                    dtResult.Columns.Add("YGCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("LGCOUNT");
                    dtResult.Columns.Add("SGCOUNT");
                    dtResult.Columns.Add("WUCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The queries follow column order YG, LG, SG, WU. The key column sits second
                    // among the declared columns, as in the three-way layout above.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "排泄改变")
                {
                    // Four count columns and four queries, from SHIJINCOUNT to ZHENGCCOUNT.
                    // REPORT_DEPT_ID and REPORT_DEPT_NAME sit after the first count column, and
                    // OUTPATCOUNT comes last.
                    dtResult.Columns.Add("SHIJINCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("JPHPFDPXCOUNT");
                    dtResult.Columns.Add("SJQJPHPFDPXCOUNT");
                    dtResult.Columns.Add("ZHENGCCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHIJINCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJPHPFDPXCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSJQJPHPFDPXCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHENGCCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "服用影响意识或活动的药物")
                {
                    // Six count columns plus the three shared ones make nine columns, with six
                    // queries. WUCOUNT here is filled by the WUCOUNT1 query, not the unsuffixed
                    // one used for the catheter-carrying field.
                    dtResult.Columns.Add("STJCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("ZJAMJCOUNT");
                    dtResult.Columns.Add("JYLNJCOUNT");
                    dtResult.Columns.Add("ZJKFJCOUNT");
                    dtResult.Columns.Add("MZZTJCOUNT");
                    dtResult.Columns.Add("WUCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSTJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZJAMJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJYLNJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZJKFJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForMZZTJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Sixth and last query for this field, paired with WUCOUNT, the last declared
                    // count column.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUCOUNT1(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "头晕眩晕体位性低血压")
                {
                    // Four count columns and four queries. WUCOUNT here is filled by the WUCOUNT2
                    // variant.
                    dtResult.Columns.Add("TOUYCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("XUANYCOUNT");
                    dtResult.Columns.Add("TWXDXYCOUNT");
                    dtResult.Columns.Add("WUCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTOUYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXUANYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTWXDXYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUCOUNT2(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "既往史")
                {
                    // Five count columns and five queries, ending with WUCOUNT3 for the WUCOUNT
                    // column.
                    dtResult.Columns.Add("GXYSCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("TNBSCOUNT");
                    dtResult.Columns.Add("XZBSCOUNT");
                    dtResult.Columns.Add("NXGYWSCOUNT");
                    dtResult.Columns.Add("WUCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGXYSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTNBSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXZBSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNXGYWSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUCOUNT3(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "行走辅助")
                {
                    // Three count columns plus the three shared ones make six columns, with three
                    // queries in column order.
                    dtResult.Columns.Add("WCXHSZGCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("SYSZGZCOUNT");
                    dtResult.Columns.Add("FKJJXZCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWCXHSZGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSYSZGZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFKJJXZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "步态")
                {
                    // The plain gait field: three count columns and three queries. Unsteady gait,
                    // tested earlier in the chain, is a different label and never reaches this
                    // branch.
                    dtResult.Columns.Add("ZCWCBNHDCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("SXZXRWLCOUNT");
                    dtResult.Columns.Add("CJHGNZACOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZCWCBNHDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSXZXRWLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForCJHGNZACOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "认知状态")
                {
                    // Two count columns, ZHENGCHCOUNT and GGZJHDNLHWJZJSXZCOUNT, with
                    // REPORT_DEPT_ID and REPORT_DEPT_NAME between them and OUTPATCOUNT last. Two
                    // queries follow. This layout has the same shape as a yes/no field but
                    // different column names.
                    dtResult.Columns.Add("ZHENGCHCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("GGZJHDNLHWJZJSXZCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHENGCHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGGZJHDNLHWJZJSXZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                else if (CardField == "跌倒原因")
                {
                    // Last label in the fall form's chain: four count columns and four queries. A
                    // CardField that got this far without matching leaves the table without
                    // columns.
                    dtResult.Columns.Add("YHZJKZKCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("YZLYWHMZFYCOUNT");
                    dtResult.Columns.Add("YHJZDWXYZCOUNT");
                    dtResult.Columns.Add("YQTYSCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYHZJKZKCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYZLYWHMZFYCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYHJZDWXYZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYQTYSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
            }

            // The pressure-injury form tests its fields with separate if statements. The labels
            // differ, so at most one runs. An unlisted field leaves the table with no columns.
            if (CardTypeNurse == "压力性损伤上报表")
            {
                if (CardField == "群体类型")
                {
                    // Eight count columns plus the three shared ones make eleven columns. The key
                    // sits at ordinal 1, after FPHZCOUNT, and eight queries run in column order.
                    dtResult.Columns.Add("FPHZCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("ZZHZCOUNT");
                    dtResult.Columns.Add("SSHZCOUNT");
                    dtResult.Columns.Add("GXZLHZCOUNT");
                    dtResult.Columns.Add("EKHZCOUNT");
                    dtResult.Columns.Add("DDBXZCOUNT");
                    dtResult.Columns.Add("GPGZCOUNT");
                    dtResult.Columns.Add("LNSSHZCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of eight queries. The sequence ends with LNSSHZCOUNT, the last
                    // count column before OUTPATCOUNT.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFPHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZZHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSSHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGXZLHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForEKHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDDBXZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGPGZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLNSSHZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }

                // Two count columns and two queries, with the key column between them as in the
                // yes/no layouts.
                if (CardField == "压力损伤来源")
                {
                    dtResult.Columns.Add("YWDRCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("YNFSCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYWDRCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYNFSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                // The largest pressure-injury field: eighteen count columns plus the three shared
                // ones make twenty-one columns, with the key at ordinal 18. Eighteen queries run
                // in column order.
                if (CardField == "压力损伤部位")
                {
                    dtResult.Columns.Add("ZHENBCOUNT");
                    dtResult.Columns.Add("JIANJBCOUNT");
                    dtResult.Columns.Add("SHOUZCOUNT");
                    dtResult.Columns.Add("DIWBCOUNT");
                    dtResult.Columns.Add("ZUGCOUNT");
                    dtResult.Columns.Add("ERDCOUNT");
                    dtResult.Columns.Add("JIANFCOUNT");
                    dtResult.Columns.Add("LEIBCOUNT");
                    dtResult.Columns.Add("KUANBCOUNT");
                    dtResult.Columns.Add("NEIHCOUNT");
                    dtResult.Columns.Add("WAIHCOUNT");
                    dtResult.Columns.Add("ERTCOUNT");
                    dtResult.Columns.Add("MIANJCOUNT");
                    dtResult.Columns.Add("RUFCOUNT");
                    dtResult.Columns.Add("YINNCOUNT");
                    dtResult.Columns.Add("XIGCOUNT");
                    dtResult.Columns.Add("ZUZCOUNT");
                    dtResult.Columns.Add("QITBWCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of eighteen queries, from ZHENBCOUNT to QITBWCOUNT, each sharing
                    // the same filter and QUERY_TYPE.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHENBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJIANJBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHOUZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDIWBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZUGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForERDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJIANFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLEIBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForKUANBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNEIHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWAIHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForERTCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForMIANJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForRUFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYINNCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXIGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZUZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Eighteenth and last query for this field, paired with QITBWCOUNT, the final
                    // count column.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQITBWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Seven count columns plus the three shared ones make ten columns, and seven
                // queries run in column order. The key follows all count columns, at ordinal 7.
                if (CardField == "压力性损伤分期")
                {
                    dtResult.Columns.Add("YIQCOUNT");
                    dtResult.Columns.Add("ERQCOUNT");
                    dtResult.Columns.Add("SANQCOUNT");
                    dtResult.Columns.Add("SIQCOUNT");
                    dtResult.Columns.Add("BUKFQCOUNT");
                    dtResult.Columns.Add("SHENBZZSSQCOUNT");
                    dtResult.Columns.Add("YILQXXGYLSSCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of seven queries. The sequence ends with YILQXXGYLSSCOUNT,
                    // declared last among the count columns.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYIQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForERQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSANQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSIQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBUKFQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHENBZZSSQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYILQXXGYLSSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Ten count columns plus the three shared ones make thirteen columns, with ten
                // queries in column order. The key sits at ordinal 10.
                if (CardField == "面积")
                {
                    dtResult.Columns.Add("YIFCOUNT");
                    dtResult.Columns.Add("ERFCOUNT");
                    dtResult.Columns.Add("SANFCOUNT");
                    dtResult.Columns.Add("SIFCOUNT");
                    dtResult.Columns.Add("WUFCOUNT");
                    dtResult.Columns.Add("LIUFCOUNT");
                    dtResult.Columns.Add("QIFCOUNT");
                    dtResult.Columns.Add("BAFCOUNT");
                    dtResult.Columns.Add("JIUFCOUNT");
                    dtResult.Columns.Add("SHIFCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The first of ten queries. Their order matches the count columns from
                    // YIFCOUNT to SHIFCOUNT.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYIFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForERFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSANFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSIFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLIUFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQIFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBAFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJIUFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHIFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Five count columns plus the three shared ones make eight columns, with five
                // queries in column order.
                if (CardField == "创面组织类型")
                {
                    dtResult.Columns.Add("BIHCOUNT");
                    dtResult.Columns.Add("SHANGPZZCOUNT");
                    dtResult.Columns.Add("ROUYZZCOUNT");
                    dtResult.Columns.Add("FURCOUNT");
                    dtResult.Columns.Add("HUAISZZCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForBIHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHANGPZZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForROUYZZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFURCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHUAISZZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Four count columns plus the three shared ones make seven columns, with four
                // queries. WUCOUNT here is filled by the WUCOUNT4 variant, the last numbered
                // WUCOUNT query in the method.
                if (CardField == "渗液量")
                {
                    dtResult.Columns.Add("WUCOUNT");
                    dtResult.Columns.Add("SHAOLCOUNT");
                    dtResult.Columns.Add("ZHONGLCOUNT");
                    dtResult.Columns.Add("DALCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    // The WUCOUNT4 query runs first, matching WUCOUNT's place as the first
                    // declared count column in this field.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUCOUNT4(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHAOLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHONGLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDALCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
            }

            // The catheter form tests fifteen field labels with separate if statements. The labels
            // differ, so at most one runs, and an unlisted field leaves the table with no columns.
            // Its QTCOUNT queries continue the numbering from QTCOUNT9 to QTCOUNT17.
            if (CardTypeNurse == "导管滑脱上报表")
            {
                // Exact equality keeps this label apart from the next two, which contain it as a
                // substring. A request for the second catheter class does not match here. The
                // field has seven count columns plus the three shared ones, ten in all, and seven
                // queries ending with QTCOUNT9.
                if (CardField == "I类导管")
                {
                    dtResult.Columns.Add("KOUBQGCGCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("QIGQKDGCOUNT");
                    dtResult.Columns.Add("DONGJMDGCOUNT");
                    dtResult.Columns.Add("NAOSYLDGCOUNT");
                    dtResult.Columns.Add("XIONGQYLGCOUNT");
                    dtResult.Columns.Add("TIXGCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForKOUBQGCGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQIGQKDGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDONGJMDGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNAOSYLDGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXIONGQYLGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForTIXGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT9(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Six count columns plus the three shared ones make nine columns, with six queries
                // ending with QTCOUNT10. The key sits at ordinal 1, after SHENJMDGCOUNT.
                if (CardField == "II类导管")
                {
                    dtResult.Columns.Add("SHENJMDGCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("SANQGCOUNT");
                    dtResult.Columns.Add("SHUANGTGCOUNT");
                    dtResult.Columns.Add("FUYYLCOUNT");
                    dtResult.Columns.Add("GELZLGCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHENJMDGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSANQGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHUANGTGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFUYYLCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGELZLGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT10(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }
                // Five count columns plus the three shared ones make eight columns, with five
                // queries ending with QTCOUNT11.
                if (CardField == "III类导管")
                {
                    dtResult.Columns.Add("XIYGCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("SHUYGCOUNT");
                    dtResult.Columns.Add("DAONGCOUNT");
                    dtResult.Columns.Add("WEIGCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXIYGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHUYGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDAONGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWEIGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT11(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);

                }

                // Five count columns plus the three shared ones make seven columns, with five
                // queries in column order.
                if (CardField == "意识")
                {
                    dtResult.Columns.Add("ZHONGDFZCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("ZHONGDUFZCOUNT");
                    dtResult.Columns.Add("QINGDFZCOUNT");
                    dtResult.Columns.Add("YISBQCOUNT");
                    dtResult.Columns.Add("WUYSZACOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHONGDFZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHONGDUFZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQINGDFZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYISBQCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUYSZACOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // This short label is a CardField value checked only inside the catheter form. It
                // has four count columns, seven columns in all, and four queries.
                if (CardField == "其他")
                {
                    dtResult.Columns.Add("YOUECOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("ENHQKCOUNT");
                    dtResult.Columns.Add("FEIPCOUNT");
                    dtResult.Columns.Add("WUTSQKCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYOUECOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForENHQKCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFEIPCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWUTSQKCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                // Six count columns plus the three shared ones make nine columns. QTCOUNT is the
                // third count column here, so the QTCOUNT12 query is the third of the six queries.
                if (CardField == "非计划拔管方式")
                {
                    dtResult.Columns.Add("ZIBCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("HUATCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("ZUSZTQBGCOUNT");
                    dtResult.Columns.Add("GANRZTQBGCOUNT");
                    dtResult.Columns.Add("DGCZYYZTQBGCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZIBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForHUATCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    // Third query, matching QTCOUNT's position among this field's count columns.
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT12(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZUSZTQBGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGANRZTQBGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDGCZYYZTQBGCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Yes/no layout using the ISCOUNT9 and NOCOUNT9 pair, which continues the
                // numbering from the fall form.
                if (CardField == "是否重新置管")
                {
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT9(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT9(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Yes/no layout using the ISCOUNT10 and NOCOUNT10 pair.
                if (CardField == "是否镇静")
                {
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT10(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT10(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // The label uses ASCII parentheses. A request carrying full-width parentheses
                // would not match and would get an empty table. The field uses the ISCOUNT11 and
                // NOCOUNT11 pair.
                if (CardField == "护士(家属)在旁")
                {
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT11(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT11(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Last yes/no field in the method, using the ISCOUNT12 and NOCOUNT12 pair.
                if (CardField == "是否约束")
                {
                    dtResult.Columns.Add("ISCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("NOCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForISCOUNT12(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForNOCOUNT12(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                // Six count columns plus the three shared ones make nine columns, with six queries
                // ending with QTCOUNT13.
                if (CardField == "患者活动状态")
                {
                    dtResult.Columns.Add("FANSSCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("GUOCSCOUNT");
                    dtResult.Columns.Add("ZHUANYSCOUNT");
                    dtResult.Columns.Add("WOCSCOUNT");
                    dtResult.Columns.Add("JIANCSCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForFANSSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForGUOCSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZHUANYSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForWOCSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForJIANCSCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT13(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }
                // Three count columns plus the three shared ones make six columns, with three
                // queries ending with QTCOUNT14.
                if (CardField == "患者因素")
                {
                    dtResult.Columns.Add("ZAODCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("YUESZBCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForZAODCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYUESZBCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT14(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Four count columns plus the three shared ones make seven columns, with four
                // queries ending with QTCOUNT15.
                if (CardField == "医护因素")
                {
                    dtResult.Columns.Add("YUESBDWCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("DAOGGDBDCOUNT");
                    dtResult.Columns.Add("SHUHCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYUESBDWCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForDAOGGDBDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForSHUHCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT15(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // Five count columns plus the three shared ones make eight columns, with five
                // queries ending with QTCOUNT16.
                if (CardField == "管理因素")
                {
                    dtResult.Columns.Add("YUESQFGFCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("QUEFGDGDGFHLCCOUNT");
                    dtResult.Columns.Add("LINCPXBZCOUNT");
                    dtResult.Columns.Add("QUEFGDPGHBGGFCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYUESQFGFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQUEFGDGDGFHLCCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForLINCPXBZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQUEFGDPGHBGGFCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT16(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

                // The last field tested in the method: four count columns, seven columns in all,
                // and four queries ending with QTCOUNT17.
                if (CardField == "沟通因素")
                {
                    dtResult.Columns.Add("YIHRYWJXCPXJCOUNT");
                    dtResult.Columns.Add("REPORT_DEPT_ID");
                    dtResult.Columns.Add("REPORT_DEPT_NAME");
                    dtResult.Columns.Add("XUANJFSBDCOUNT");
                    dtResult.Columns.Add("YIHZJGTBZCOUNT");
                    dtResult.Columns.Add("QTCOUNT");
                    dtResult.Columns.Add("OUTPATCOUNT");
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYIHRYWJXCPXJCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForXUANJFSBDCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForYIHZJGTBZCOUNT(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                    strBuilder.Clear();
                    dtResult = SetDataTable(dtResult, SummaryStatisticsDAL.GetDeptStatisticForQTCOUNT17(sqlWhere + strBuilder.ToString() + strBuilder1.ToString(), QUERY_TYPE), "REPORT_DEPT_ID", sqlWhere);
                }

            }

            // Returns whatever the last SetDataTable call produced in the chosen branch. If
            // nothing matched, it returns the table created at the start, which still has no
            // columns and no rows.
            return dtResult;
        }


    }

}
