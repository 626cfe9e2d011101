/*
 * Builds the count tables behind a statistics dashboard. Each public method starts an empty
 * DataTable with a fixed column layout and walks a list of event categories. For each category it
 * either builds a filter fragment and asks the ISummaryStatistics data-access object for that
 * category's aggregate table, or passes on the caller's filter. It then hands the running table
 * and the category table to SetDataTableAndSumColumns or SetDataTable and keeps the table that
 * comes back. The result is reassigned after every category, so the order of the sections is the
 * order in which the category tables are folded in. Two of the methods sort the finished table
 * before returning it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using ZYUtilTools;
using TelbeTo;
using Newtonsoft.Json.Linq;
using System.Linq;
namespace ZYBLL.SummaryStatistics
{
     public partial class SummaryStatisticsBLL : AbstractBLL
    {
        #region 首页展示

        #region 统计表格

        /// <summary>
        /// 事件统计(上报科室事件类型Sql语句析构)
        /// </summary>
        /// <returns></returns>
        public DataTable SummaryStatisEventLevelByReporter(DateTime textBeginDate, DateTime textEndDate, string ReportDeptName, string selectType, string CardState)
        {
            // One builder is shared by every category section below and cleared at the start of
            // each, so a fragment built for one table alias never leaks into the next category's
            // query.
            StringBuilder whereSql = new StringBuilder();
                // Every category query in this method goes through this one data-access instance,
                // created from the inherited transfer object.
                ZYDAL.SummaryStatistics.ISummaryStatistics ISummaryStatistics = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
                DataTable resDT = new DataTable();
                // The table has three text columns naming the department and reporter, plus
                // decimal columns, COMMON_NAME among them; the key passed below for every category
                // is REPORT_NAME.
                resDT.Columns.Add("DEPT_NAME", typeof(string));
                resDT.Columns.Add("REPORT_NAME", typeof(string));
                resDT.Columns.Add("REPORT_USER_ID", typeof(string));
                resDT.Columns.Add("CASE_JXSJ", typeof(decimal));
                resDT.Columns.Add("CASE_BLHGSJ", typeof(decimal));
                resDT.Columns.Add("CASE_WZCHGSJ", typeof(decimal));
                resDT.Columns.Add("CASE_LJCCSJ", typeof(decimal));
                resDT.Columns.Add("COMMON_NAME", typeof(decimal));

                #region 医疗与护理事件统计

                whereSql.Clear();
                // A selectType of "0" counts reports by their own REPORT_DATE and excludes states
                // 10 and 30. Any other value, including null, switches to the latest
                // processing-log date and keeps only states 3 and 6.
                if (selectType == "0")
                {
                    whereSql.Append("  WHERE ME.CANCEL_DATA = 0 AND ME.REPORT_DEPT_ID IS NOT NULL AND ME.REPORT_CARD_STATE NOT IN (10, 30)");
                    // The .NET pattern yyyy-MM-dd HH:mm:ss and Oracle's yyyy-mm-dd hh24:mi:ss
                    // describe the same 24-hour layout, so the literal text round-trips into a
                    // DATE.
                    whereSql.Append(" AND ME.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    // The upper bound is exclusive and one day past the end date. An end date of
                    // day D at 00:00:00 becomes "< D+1 00:00:00", so every report made during day
                    // D is included.
                    whereSql.Append(" AND ME.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    // In this branch the fragment opens with a join instead of WHERE. ROW_NUMBER
                    // partitioned by CARD_NO and ordered by PROCESSE_DATE descending, filtered to
                    // RANK = 1, keeps one log row per card, the newest. A card with three log
                    // entries therefore joins once, on its latest date.
                    whereSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                    whereSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                    whereSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON ME.CARD_NO = L.CARD_NO");
                    // The join is a LEFT JOIN, but the PROCESSE_DATE range below compares against
                    // NULL for cards with no log row. Both comparisons are then unknown, so such
                    // cards drop out of this count.
                    whereSql.Append("  WHERE ME.CANCEL_DATA = 0 AND ME.REPORT_DEPT_ID IS NOT NULL AND ME.REPORT_CARD_STATE IN (3,6)");
                    whereSql.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                // Quotes in the department name are doubled before it is placed in the literal, so
                // a name A'B is written as 'A''B'.
                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append(" AND ME.REPORT_DEPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                // In cloud mode every category is limited to the current hospital taken from
                // hisDataObj.
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND ME.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                // The literal strings "undefined" and "null" are handled like an empty value, so
                // no state filter is added for them.
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and ME.REPORT_CARD_STATE ='" + CardState.Replace("'", "''") + "'");
                }
                // The empty last argument and the REPORT_NAME key are the same for every category
                // in this method. Reassigning resDT means each later category is applied to the
                // table returned here.
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticForMedicalAndNurseEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");

                #endregion

                #region 管理事件统计

                // Management events use the AD alias, and their state column is CARD_TYPE rather
                // than REPORT_CARD_STATE. The same two date modes and the same 10/30 and 3/6 state
                // sets apply.
                whereSql.Clear();
                if (selectType == "0")
                {
                    whereSql.Append("    WHERE AD.CANCEL_DATA = 0  AND AD.REPORT_DEPT_ID IS NOT NULL  AND AD.CARD_TYPE NOT IN (10, 30) ");
                    whereSql.Append("   AND AD.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND AD.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    whereSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                    whereSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                    whereSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON AD.CARD_NO = L.CARD_NO");
                    whereSql.Append("    WHERE AD.CANCEL_DATA = 0  AND AD.REPORT_DEPT_ID IS NOT NULL  AND AD.CARD_TYPE  IN (3,6) ");
                    whereSql.Append("   AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }

                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append("  AND AD.REPORT_DEPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND AD.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and AD.CARD_TYPE ='" + CardState.Replace("'", "''") + "'");
                }
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticForAdminAdverseEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");
                #endregion

                #region 药品差错事件统计

                // Drug-error reports use alias B, filter on DEPT_ID and DEPT_NAME, and join the
                // log on CARD_ID. In report-date mode they exclude three states (10, 20, 30)
                // rather than two.
                whereSql.Clear();
                if (selectType == "0")
                {
                    whereSql.Append("  WHERE B.CANCEL_DATA = 0 AND B.DEPT_ID IS NOT NULL AND B.EXAMINE_VERIFY_RESULT NOT IN (10,20,30)");
                    whereSql.Append("    AND B.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND B.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    whereSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                    whereSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                    whereSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON B.CARD_ID = L.CARD_NO");
                    whereSql.Append("  WHERE B.CANCEL_DATA = 0 AND B.DEPT_ID IS NOT NULL AND B.EXAMINE_VERIFY_RESULT IN (3,6)");
                    whereSql.Append("    AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append("  AND B.DEPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND B.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and B.EXAMINE_VERIFY_RESULT ='" + CardState.Replace("'", "''") + "'");
                }
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticForDrugEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");
                #endregion

                #region 可疑药品不良反应事件上报统计

                // Suspected adverse drug reaction reports use alias A, with the department columns
                // spelled REPORT_DAPT_ID and REPORT_DAPT_NAME as the fragment requires.
                whereSql.Clear();
                if (selectType == "0")
                {
                    whereSql.Append("  where A.CANCEL_DATA = 0 AND A.REPORT_DAPT_ID IS NOT NULL AND A.EXAMINE_VERIFY_RESULT NOT IN (10,20,30) ");
                    whereSql.Append("    AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                else
                {
                    whereSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                    whereSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                    whereSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON A.CARD_ID = L.CARD_NO");
                    whereSql.Append("  where A.CANCEL_DATA = 0 AND A.REPORT_DAPT_ID IS NOT NULL AND A.EXAMINE_VERIFY_RESULT IN (3,6) ");
                    whereSql.Append("    AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    whereSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append("  AND A.REPORT_DAPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and A.EXAMINE_VERIFY_RESULT ='" + CardState.Replace("'", "''") + "'");
                }
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticForSusMedicalEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");

                #endregion

                #region 医学影像检查不良事件上报

                // This category has no selectType branch: it always filters on
                // CLINICAL_REPORT_TIME. The fragment starts with AND, so it only forms valid SQL
                // after a condition that the query it is appended to already contains.
                whereSql.Clear();
                whereSql.Append("    AND A.CLINICAL_REPORT_TIME>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                whereSql.Append("    AND A.CLINICAL_REPORT_TIME<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");


                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append("  AND A.CLINICAL_REPORT_DEPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and A.REPORT_CARD_STATE ='" + CardState.Replace("'", "''") + "'");
                }
                // This category is fetched through
                // GetSummaryStatisticTranFustionReacteEventGrateByReport, and the same empty-text
                // and REPORT_NAME key arguments are used.
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticTranFustionReacteEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");

                #endregion

                #region 手术员职业暴露事件统计

                // Like the previous section, this one ignores selectType. It filters on
                // REPORT_TIME and REPORTR_DEPT_NAME and uses EXAMINE_VERIFY_RESULT as its state
                // column.
                whereSql.Clear();
                whereSql.Append("    AND A.REPORT_TIME>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                whereSql.Append("    AND A.REPORT_TIME<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");


                if (!string.IsNullOrEmpty(ReportDeptName))
                {
                    whereSql.Append("  AND A.REPORTR_DEPT_NAME='" + ReportDeptName.Replace("'", "''") + "' ");
                }
                if (ZYHISDAL.PubConstant.IsCloud)
                {
                    whereSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
                }
                if ((!string.IsNullOrEmpty(CardState)) && (CardState != "undefined") && (CardState != "null"))
                {
                    whereSql.Append(" and A.EXAMINE_VERIFY_RESULT ='" + CardState.Replace("'", "''") + "'");
                }
                resDT = SetDataTableAndSumColumns(resDT, ISummaryStatistics.GetSummaryStatisticForOccupationalExposureInInfectEventGrateByReport(whereSql.ToString()), "REPORT_NAME", "");

                #endregion
                // The returned table is the one produced by the last SetDataTableAndSumColumns
                // call, not the instance created at the top.
                return resDT;
        }

        /// <summary>
        /// 事件统计(上报科室统计DataTable)
        /// </summary>
        public DataTable GetDeptStatisticTotalDataTable(string sqlWhere, string reportDeptCode, string reportUserCode, ZYUtilTools.ZYXmlAjaxGet ajaxGet, string EventTypeSc)
        {
            // whereSql is cleared before every section, and Medicine633 carries the optional
            // reporter-position condition added to most categories.
            StringBuilder whereSql = new StringBuilder();
            StringBuilder sqlWhereL = new StringBuilder();
            StringBuilder Medicine633 = new StringBuilder();
            ZYDAL.SummaryStatistics.ISummaryStatistics ISummaryStatistics = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            // Two BasisConfig values shape both the column layout and the queries. A value of "2"
            // gives a single MECOUNT or SMCOUNT column. Any other value, including an empty one,
            // adds MTCOUNT or ESCOUNT as well, and the same value is passed on to the matching
            // data-access call.
            ZYBLL.ConfigPage.ConfigPageBLL ObjConfigPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string MedicalAndNurseType = ObjConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
            string SusType = ObjConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "SusType");
            DataTable resDT = new DataTable();
            // These columns are added without a type, so DataTable gives them the string type.
            resDT.Columns.Add("OICCOUNT");
            resDT.Columns.Add("REPORT_DEPT_ID");
            resDT.Columns.Add("REPORT_DEPT_NAME");
            if (MedicalAndNurseType == "2")
            {
                resDT.Columns.Add("MECOUNT");
            }
            else
            {
                resDT.Columns.Add("MECOUNT");
                resDT.Columns.Add("MTCOUNT");
            }
            resDT.Columns.Add("NECOUNT");
            resDT.Columns.Add("ALCOUNT");
            resDT.Columns.Add("PSCOUNT");
            resDT.Columns.Add("OECOUNT");
            resDT.Columns.Add("DECOUNT");
            if (SusType == "2")
            {
                resDT.Columns.Add("SMCOUNT");
            }
            else
            {
                resDT.Columns.Add("SMCOUNT");
                resDT.Columns.Add("ESCOUNT");
            }
            resDT.Columns.Add("HICOUNT");
            resDT.Columns.Add("TFCOUNT");
            resDT.Columns.Add("OUTPATCOUNT");
            resDT.Columns.Add("CPEPATCOUNT");
            resDT.Columns.Add("OPBPATCOUNT");
            string strUserSysId = ajaxGet.GetTextValue("userSysId").Trim();
            string strPermission = ajaxGet.GetTextValue("Permission").Trim();
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string Position_type = ajaxGet.GetTextValue("Position_type");
            string QueryType = ajaxGet.GetTextValue("QueryType");
            string Select_OverTimeDeal_type = ajaxGet.GetTextValue(" Select_OverTimeDeal_type");
            // A Position_type of "1" restricts to report positions 1 or 2, and "2" restricts to
            // position 3. Any other value leaves Medicine633 empty, so no position filter is
            // applied.
            if (Position_type == "1")
            {
                Medicine633.Append(" AND (A.REPORT_POSITION=1 OR A.REPORT_POSITION=2) ");
            }
            if (Position_type == "2")
            {
                Medicine633.Append(" AND A.REPORT_POSITION=3 ");
            }

            #region 职业暴露事件统计

            whereSql.Clear();
            // "all" selects the plain queries. Any other value selects the _Deal variants, which
            // receive that value as an extra argument.
            if (Select_OverTimeDeal_type == "all")
            {
                // This four-argument SetDataTable call is keyed on REPORT_DEPT_ID and also
                // receives the caller's sqlWhere. Occupational exposure is the one category here
                // queried without the position filter.
                resDT = SetDataTable(resDT,
                ISummaryStatistics.GetDeptStatisticForOCCUPATION(sqlWhere + whereSql.ToString(), QueryType),
               "REPORT_DEPT_ID", sqlWhere);
            }
            else
            {
                resDT = SetDataTable(resDT,
                    ISummaryStatistics.GetDeptStatisticForOCCUPATION_Deal(sqlWhere + whereSql.ToString(), QueryType, Select_OverTimeDeal_type),
                   "REPORT_DEPT_ID", sqlWhere);
            }


            #endregion
            #region 医疗、护理事件统计
            whereSql.Clear();
            if (Select_OverTimeDeal_type == "all")
            {
                // This data-access method is called with "1" here and with "2" in the drug
                // section. The "2" result is folded into the drug-error counts rather than added
                // as its own category.
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForMedicalAndNurse(sqlWhere + Medicine633.ToString() + whereSql.ToString(), "1", QueryType, EventTypeSc, MedicalAndNurseType), "REPORT_DEPT_ID", sqlWhere);
            }
            else
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForMedicalAndNurse_Deal(sqlWhere + Medicine633.ToString() + whereSql.ToString(), "1", QueryType, Select_OverTimeDeal_type, MedicalAndNurseType), "REPORT_DEPT_ID", sqlWhere);
            }

            #endregion
            #region 管理事件统计
            whereSql.Clear();
            if (Select_OverTimeDeal_type == "all")
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForAdminAdverse(sqlWhere + Medicine633.ToString() + whereSql.ToString(), QueryType), "REPORT_DEPT_ID", sqlWhere);
            }
            else
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForAdminAdverse_Deal(sqlWhere + Medicine633.ToString() + whereSql.ToString(), QueryType, Select_OverTimeDeal_type), "REPORT_DEPT_ID", sqlWhere);
            }
            #endregion
            #region 药品差错事件统计
            whereSql.Clear();
            if (Select_OverTimeDeal_type == "all")
            {
                // For each department this merges two sources into DECOUNT. The first is the "2"
                // result of the medical-and-nursing query, which carries MDECOUNT and CEECOUNT.
                // The second is the drug-error query. The drug table is then passed to
                // SetDataTable once.
                var dtMedicinedirty = ISummaryStatistics.GetDeptStatisticForMedicalAndNurse(sqlWhere + Medicine633.ToString() + sqlWhereL.ToString(), "2", QueryType, EventTypeSc, MedicalAndNurseType);
                var dtMedicine = ISummaryStatistics.GetDeptStatisticForDrug(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType);
                // The counter is reset for each drug row that finds matches, so sums never carry
                // over from one department to the next.
                int MecountDr = 0;
                foreach (DataRow row in dtMedicine.Rows)
                {
                    // Rows match on department name or department id, so a department whose name
                    // differs between the two sources is still joined by id, and the reverse.
                    DataRow[] dr = dtMedicinedirty.Select(" REPORT_DEPT_NAME='" + row["REPORT_DEPT_NAME"].ToString() + "' OR REPORT_DEPT_ID='" + row["REPORT_DEPT_ID"].ToString() + "'");
                    if (dr.Length > 0)
                    {
                        MecountDr = 0;
                        for (int i = 0; i < dr.Length; i++)
                        {
                            // Each matched row adds its two counts. For example, a drug row with
                            // DECOUNT 4 and one matching row with MDECOUNT 2 and CEECOUNT 1 ends
                            // with DECOUNT 7. A DBNull count becomes an empty string, and
                            // Convert.ToInt32 throws FormatException on it.
                            MecountDr += Convert.ToInt32(dr[i]["MDECOUNT"].ToString()) + Convert.ToInt32(dr[i]["CEECOUNT"].ToString());
                            // Removing the matched row is what stops it being counted again, both
                            // by a later drug row and by the leftover loop below. The loop walks
                            // the selected array, not Rows, so removal does not disturb it.
                            dtMedicinedirty.Rows.Remove(dr[i]);
                        }

                        // The DECOUNT value already in the drug row is added last, so the row's
                        // own drug-error count is kept.
                        row["DECOUNT"] = MecountDr + Convert.ToInt32(row["DECOUNT"].ToString());
                    }
                }
                // Only departments missing from the drug result remain here, and each becomes a
                // new drug row. For example, leftover counts of 0 and 3 give a new row with
                // DECOUNT 3.
                foreach (DataRow row in dtMedicinedirty.Rows)
                {
                    // NewRow leaves every column other than the three set below at its default.
                    DataRow r1 = dtMedicine.NewRow();
                    r1["REPORT_DEPT_NAME"] = row["REPORT_DEPT_NAME"].ToString();
                    r1["REPORT_DEPT_ID"] = row["REPORT_DEPT_ID"].ToString(); ;
                    r1["DECOUNT"] = Convert.ToInt32(row["MDECOUNT"].ToString()) + Convert.ToInt32(row["CEECOUNT"].ToString());
                    dtMedicine.Rows.Add(r1);
                }
                resDT = SetDataTable(resDT, dtMedicine, "REPORT_DEPT_ID", sqlWhere);
            }
            else
            {
                // Same merge as in the "all" branch, using the _Deal variants of both queries,
                // which receive the overtime selection.
                var dtMedicinedirty = ISummaryStatistics.GetDeptStatisticForMedicalAndNurse_Deal(sqlWhere + Medicine633.ToString() + sqlWhereL.ToString(), "2", QueryType, Select_OverTimeDeal_type, MedicalAndNurseType);
                var dtMedicine = ISummaryStatistics.GetDeptStatisticForDrug_Deal(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType, Select_OverTimeDeal_type);
                int MecountDr = 0;
                foreach (DataRow row in dtMedicine.Rows)
                {
                    DataRow[] dr = dtMedicinedirty.Select(" REPORT_DEPT_NAME='" + row["REPORT_DEPT_NAME"].ToString() + "' OR REPORT_DEPT_ID='" + row["REPORT_DEPT_ID"].ToString() + "'");
                    if (dr.Length > 0)
                    {
                        MecountDr = 0;
                        for (int i = 0; i < dr.Length; i++)
                        {
                            MecountDr += Convert.ToInt32(dr[i]["MDECOUNT"].ToString()) + Convert.ToInt32(dr[i]["CEECOUNT"].ToString());
                            dtMedicinedirty.Rows.Remove(dr[i]);
                        }
                        row["DECOUNT"] = MecountDr + Convert.ToInt32(row["DECOUNT"].ToString());
                    }
                }
                foreach (DataRow row in dtMedicinedirty.Rows)
                {
                    DataRow r1 = dtMedicine.NewRow();
                    r1["REPORT_DEPT_NAME"] = row["REPORT_DEPT_NAME"].ToString();
                    r1["REPORT_DEPT_ID"] = row["REPORT_DEPT_ID"].ToString(); 
                    r1["DECOUNT"] = Convert.ToInt32(row["MDECOUNT"].ToString()) + Convert.ToInt32(row["CEECOUNT"].ToString());
                    dtMedicine.Rows.Add(r1);
                }
                resDT = SetDataTable(resDT, dtMedicine, "REPORT_DEPT_ID", sqlWhere);
            }

            #endregion
            #region 可疑药品不良反应事件统计
            //可疑药品不良反应事件统计
            whereSql.Clear();
            // The suspected-reaction query receives SusType, the same value that decided whether
            // ESCOUNT was added to the layout.
            if (Select_OverTimeDeal_type == "all")
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForSusMedical(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType, SusType), "REPORT_DEPT_ID", sqlWhere );
            }
            else
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForSusMedical_Deal(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType, Select_OverTimeDeal_type, SusType), "REPORT_DEPT_ID", sqlWhere);
            }

            #endregion
            #region 医院感染事件上报统计
            whereSql.Clear();
            // Hospital infection, inpatient complaint and outpatient complaint use the same query
            // whatever the overtime selection is, and they do not include the position filter.
            resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticForHospitalInfection(sqlWhere + whereSql.ToString(), QueryType), "REPORT_DEPT_ID", sqlWhere);
            #endregion

            #region 住院病人投诉事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptComplaint(sqlWhere + whereSql.ToString(), QueryType), "REPORT_DEPT_ID", sqlWhere);
            #endregion

            #region 门诊病人投诉事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetMenZhenDeptComplaints(sqlWhere + whereSql.ToString(), QueryType), "REPORT_DEPT_ID", sqlWhere);
            #endregion

            #region 输血不良反应事件统计
            whereSql.Clear();
            // The transfusion-reaction category is the last one applied before the table is
            // returned.
            if (Select_OverTimeDeal_type == "all")
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticTranFustionReacte(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType), "REPORT_DEPT_ID", sqlWhere);
            }
            else
            {
                resDT = SetDataTable(resDT, ISummaryStatistics.GetDeptStatisticTranFustionReacte_Deal(sqlWhere + whereSql.ToString() + Medicine633.ToString(), QueryType, Select_OverTimeDeal_type), "REPORT_DEPT_ID", sqlWhere);
            }

            #endregion
            return resDT;
        }

        /// <summary>
        /// 事件统计(等级统计DataTable)
        /// </summary>
        public DataTable GetEventGrateStatisticTotalDataTable(string sqlWhere, string reportDeptCode, string reportUserCode, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // This method follows the department version, but every category is keyed on
            // GRATE_TITLE_NAME through the three-argument SetDataTable. The CardState taken from
            // the request is passed to each data-access call.
            StringBuilder whereSql = new StringBuilder();
            ZYBLL.ConfigPage.ConfigPageBLL ObjConfigPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            string MedicalAndNurseType = ObjConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
            string SusType = ObjConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "SusType");
            ZYDAL.SummaryStatistics.ISummaryStatistics ISummaryStatistics = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            DataTable resDT = new DataTable();
            // MDECOUNT, CEECOUNT and OIECOUNT are part of the grade layout, along with the
            // config-driven MECOUNT/MTCOUNT and SMCOUNT/ESCOUNT columns.
            resDT.Columns.Add("EVENT_GRATE");
            resDT.Columns.Add("GRATE_TITLE_NAME");
            resDT.Columns.Add("PARENT_ID");
            if (MedicalAndNurseType == "2")
            {
                resDT.Columns.Add("MECOUNT");
            }
            else
            {
                resDT.Columns.Add("MECOUNT");
                resDT.Columns.Add("MTCOUNT");
            }
            resDT.Columns.Add("NECOUNT");
            resDT.Columns.Add("ALCOUNT");
            resDT.Columns.Add("PSCOUNT");
            resDT.Columns.Add("OECOUNT");
            resDT.Columns.Add("DECOUNT");
            if (SusType == "2")
            {
                resDT.Columns.Add("SMCOUNT");
            }
            else
            {
                resDT.Columns.Add("SMCOUNT");
                resDT.Columns.Add("ESCOUNT");
            }
            resDT.Columns.Add("HICOUNT");
            resDT.Columns.Add("TFCOUNT");
            resDT.Columns.Add("MDECOUNT");
            resDT.Columns.Add("CEECOUNT");
            resDT.Columns.Add("OIECOUNT");//手术员职业暴露
            string strUserSysId = ajaxGet.GetTextValue("userSysId").Trim();
            string strPermission = ajaxGet.GetTextValue("Permission").Trim();
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string QueryType = ajaxGet.GetTextValue("QueryType");
            // CardState is passed as read, so the "undefined" and "null" check used in the first
            // method does not happen here.
            string CardState = ajaxGet.GetTextValue("CardState");

            #region 职业暴露统计
            whereSql.Clear();
            resDT = SetDataTable(resDT,
                ISummaryStatistics.GetEventGrateStatisticForOCCUPATION(sqlWhere + whereSql.ToString(), QueryType, CardState),
               "GRATE_TITLE_NAME");
            #endregion

            #region 医疗、护理事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT,
                ISummaryStatistics.GetEventGrateStatisticForMedicalAndNurse(sqlWhere + whereSql.ToString(), "1", QueryType, CardState ,MedicalAndNurseType),
                "GRATE_TITLE_NAME");
            #endregion

            #region 管理事件统计
            whereSql.Clear();
            resDT = SetDataTable(
                resDT,
                ISummaryStatistics.GetEventGrateStatisticForAdminAdverse(sqlWhere + whereSql.ToString(), QueryType, CardState),
                "GRATE_TITLE_NAME");
            #endregion

            #region 药品错误事件统计
            whereSql.Clear();
            // Unlike the department method, the "2" result and the drug-error result are folded in
            // one after the other with no merging into DECOUNT. Each table is applied to resDT on
            // its own.
            var dtMedicinedirty = ISummaryStatistics.GetEventGrateStatisticForMedicalAndNurse(sqlWhere + whereSql.ToString(), "2", QueryType, CardState , MedicalAndNurseType);
            resDT = SetDataTable(resDT, dtMedicinedirty, "GRATE_TITLE_NAME");
            whereSql.Clear();
            var dtMedicine = ISummaryStatistics.GetEventGrateStatisticForDrug(sqlWhere + whereSql.ToString(), QueryType, CardState);
            resDT = SetDataTable(resDT, dtMedicine, "GRATE_TITLE_NAME");
            #endregion

            #region 可疑药品不良反应事件统计
            //可疑药品不良反应事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetEventGrateStatisticForSusMedical(sqlWhere + whereSql.ToString(), QueryType, CardState, SusType), "GRATE_TITLE_NAME");
            #endregion

            #region 医院感染事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetEventGrateStatisticForHospitalInfection(sqlWhere + whereSql.ToString(), QueryType, CardState), "GRATE_TITLE_NAME");
            #endregion

            #region 输血不良反应事件统计
            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetEventGrateStatisticTranFustionReacte(sqlWhere + whereSql.ToString(), QueryType, CardState), "GRATE_TITLE_NAME");
            #endregion
            // EVENT_GRATE has no declared type, so the view sorts it as text. The value "10" sorts
            // before "2". ToTable copies the rows into a new table in view order.
            DataView dv = resDT.DefaultView;
            dv.Sort = "EVENT_GRATE Asc";
            DataTable SortResDT = dv.ToTable();
            return SortResDT;
        }

        /// <summary>
        /// 事件统计(职务统计)
        /// </summary>
        public DataTable GetPositionStatisticTotalDataTable(string sqlWhere, string reportDeptCode, string reportUserCode, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // The position table's layout is fixed: no configuration value changes it, and MTCOUNT
            // and ESCOUNT never appear.
            StringBuilder whereSql = new StringBuilder();
            ZYDAL.SummaryStatistics.ISummaryStatistics ISummaryStatistics = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            DataTable resDT = new DataTable();
            resDT.Columns.Add("REPORT_POSITION_ID");
            resDT.Columns.Add("REPORT_POSITION");
            resDT.Columns.Add("MECOUNT");
            resDT.Columns.Add("NECOUNT");
            resDT.Columns.Add("ALCOUNT");
            resDT.Columns.Add("PSCOUNT");
            resDT.Columns.Add("OECOUNT");
            resDT.Columns.Add("DECOUNT");
            resDT.Columns.Add("SMCOUNT");
            resDT.Columns.Add("HICOUNT");
            resDT.Columns.Add("TFCOUNT");
            resDT.Columns.Add("MDECOUNT");
            resDT.Columns.Add("CEECOUNT");
            resDT.Columns.Add("OIECOUNT");
            string strUserSysId = ajaxGet.GetTextValue("userSysId").Trim();
            string strPermission = ajaxGet.GetTextValue("Permission").Trim();
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");
            string hidLoginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");
            string QueryType = ajaxGet.GetTextValue("QueryType");
            string CardState = ajaxGet.GetTextValue("CardState");

            #region 根据汇报人职位统计

            // Every category here is keyed on REPORT_POSITION. Several calls pass sqlWhere
            // directly instead of appending the empty builder, which yields the same filter text.
            whereSql.Clear();
            resDT = SetDataTable(resDT,
                ISummaryStatistics.GetPositionStatisticForOCCUPATION(sqlWhere + whereSql.ToString(), QueryType, CardState),
               "REPORT_POSITION");

            resDT = SetDataTable(resDT,
                ISummaryStatistics.GetPositionStatisticForMedicalAndNurse(sqlWhere, "1", QueryType, CardState),
               "REPORT_POSITION");


            resDT = SetDataTable(resDT,
                ISummaryStatistics.GetPositionStatisticForAdminAdverse(sqlWhere, QueryType,  CardState),
               "REPORT_POSITION");
            // As in the grade method, the "2" medical-and-nursing result is applied as a separate
            // table rather than merged into DECOUNT.
            DataTable dtMedicinedirty = ISummaryStatistics.GetPositionStatisticForMedicalAndNurse(sqlWhere, "2", QueryType, CardState);
            resDT = SetDataTable(resDT, dtMedicinedirty, "REPORT_POSITION");
            #endregion

            whereSql.Clear();
            DataTable dtMedicine = ISummaryStatistics.GetPositionStatisticForDrug(sqlWhere + whereSql.ToString(), QueryType, CardState);
            resDT = SetDataTable(resDT, dtMedicine, "REPORT_POSITION");

            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetPositionStatisticForSusMedical(sqlWhere + whereSql.ToString(), QueryType, CardState), "REPORT_POSITION");

            whereSql.Clear();
            resDT = SetDataTable(resDT, ISummaryStatistics.GetPositionStatisticTranFustionReacte(sqlWhere + whereSql.ToString(), QueryType, CardState), "REPORT_POSITION");
            // REPORT_POSITION_ID is an untyped text column, so the sort is by string, not by
            // number.
            DataView dv = resDT.DefaultView;
            dv.Sort = "REPORT_POSITION_ID Asc";
            DataTable SortResDT = dv.ToTable();
            return SortResDT;
        }
        #endregion

        #endregion
    }
}
