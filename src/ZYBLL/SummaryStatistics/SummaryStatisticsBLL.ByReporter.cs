/*
 * Builds a per-reporter summary table of adverse-event report counts by running six card-type
 * queries through the ISummaryStatistics DAL and feeding each result into one DataTable.
 * SummaryStatisByReporterDataTable first lays out the table's columns, some of which depend on two
 * BasisConfig settings. For each card type it then refills one shared StringBuilder with a SQL
 * condition fragment: a report-time or latest-disposal-time window, plus optional department,
 * card-state and hospital filters. Each fragment goes to a type-specific DAL query, and the result
 * goes to SetDataTable with the keys DEPT_NAME,REPORT_USER_ID; its return becomes the working
 * table for the next pass.
 */
using System;
using System.Linq;
using System.Data;
using System.Text;
using TelbeTo;
using ZYDAL.SummaryStatistics;
using ZYBLL.ConfigPage;

namespace ZYBLL.SummaryStatistics
{
    public partial class SummaryStatisticsBLL:AbstractBLL
    {
        /// <summary>
        /// Resolves the summary DAL through transfer and returns what GetSummaryStatisticForCm
        /// gives back for the card state, selection mode and condition text passed in.
        /// </summary>
        private DataTable GetSummaryStatisticForCm(string cardState, string selectType, string sqlWhere,
            string reportDeptCode, string reportUserCode)
        {
            ISummaryStatistics ss = GetDALInstance<ISummaryStatistics>(transfer);
            return ss.GetSummaryStatisticForCm(cardState, selectType, sqlWhere);
        }

        /// <summary>
        /// textBeginDate and textEndDate bound a day range that includes the end day. selectType
        /// "0" counts by report time; any other value, including null or empty, counts by the
        /// latest disposal-log date. ReportDeptName and CardState add filters only when non-empty.
        /// The table returned is the one left after all six SetDataTable passes.
        /// </summary>
        public DataTable SummaryStatisByReporterDataTable(DateTime textBeginDate, DateTime textEndDate, string ReportDeptName, string selectType, string CardState)
        {
            StringBuilder sbSql = new StringBuilder();
            // Both settings decide which count columns are added below, and each is also handed to
            // its matching DAL query.
            ConfigPageBLL _bllConfig = new ConfigPageBLL(hisDataObj);
            string MedicalAndNurseType = _bllConfig.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
            string SusType = _bllConfig.ConfigXmlSelectNode("BasisConfig", "SusType");
            // A single DAL instance serves all six queries.
            ISummaryStatistics ss = GetDALInstance<ISummaryStatistics>(transfer);
            //声明统计的表格
            DataTable dt = new DataTable();
            // Columns added without a type hold strings. The several department-id spellings match
            // the department columns that the condition fragments use on the different card
            // tables.
            dt.Columns.Add("DEPT_NAME");
            dt.Columns.Add("REPORT_DEPT_ID");
            dt.Columns.Add("DEPT_ID");
            dt.Columns.Add("REPORT_DAPT_ID");
            dt.Columns.Add("REPORTR_DEPT_ID");
            dt.Columns.Add("REPORT_NAME");
            dt.Columns.Add("REPORT_USER_ID");
            dt.Columns.Add("EVENT_GRATE");
            dt.Columns.Add("GRATE_TITLE_NAME");
            dt.Columns.Add("PARENT_ID");
            //报卡类型为医疗护理
            if (MedicalAndNurseType == "2")
            {
                //使用decimal类型，防止查询时将decimal转成int类型时出现小数点或发生四舍五入
                dt.Columns.Add("CASE_YLYJ", typeof(decimal));//医疗隐私
            }
            else
            {
                // When MedicalAndNurseType is anything other than "2", including null, an extra
                // CASE_YJ count column is added. The same setting is passed to
                // GetSummaryStatisticForMedicalAndNurseByReport below.
                dt.Columns.Add("CASE_YLYJ", typeof(decimal));//医疗隐私
                dt.Columns.Add("CASE_YJ", typeof(decimal));//一级
            }
            dt.Columns.Add("CASE_HL", typeof(decimal));//护理
            dt.Columns.Add("CASE_XZHQ", typeof(decimal));//行政环境
            dt.Columns.Add("CASE_ZA", typeof(decimal));//仪器设备
            dt.Columns.Add("CASE_DRUG", typeof(decimal));//药物   
            if (SusType == "2")
            {
                //使用decimal类型，防止查询时将decimal转成int类型时出现小数点或发生四舍五入
                dt.Columns.Add("CASE_SUS", typeof(decimal));//可疑
            }
            else
            {
                // When SusType is not "2", CASE_ES is added as well. SusType is also passed to
                // GetSummaryStatisticForSusMedicalByReport.
                dt.Columns.Add("CASE_SUS", typeof(decimal));//可疑
                dt.Columns.Add("CASE_ES", typeof(decimal));//二级
            }
            dt.Columns.Add("CASE_SX", typeof(decimal));//输血
            dt.Columns.Add("CASE_YYCC", typeof(decimal));//药源髓查
            dt.Columns.Add("CASE_YLLJCC", typeof(decimal));//医疗器械
            dt.Columns.Add("CASE_OCCU", typeof(decimal));//职业暴露
            dt.Columns.Add("COMMON_NAME", typeof(decimal));//传染病

            // Clearing the builder here has no effect because it is still empty. Each later block
            // clears it again so one card table's fragment never carries into the next.
            sbSql.Clear();
            //1.根据报告时间统计
            if (selectType == "0")
            {
                //按报告科室过滤，避免报告科室为空而业务科室不为空导致人员丢失
                sbSql.Append("  WHERE ME.CANCEL_DATA = 0 AND ME.REPORT_DEPT_ID IS NOT NULL AND ME.REPORT_CARD_STATE NOT IN (10, 30)");
                // The format string matches the Oracle to_date mask. The end bound is the end date
                // plus one day with a strict <, so the whole end day counts: an end value at 00:00
                // of day D gives a bound of 00:00 on D+1, and a report at 23:59 on D is included.
                // Any time part on textEndDate is kept and moves the bound with it.
                sbSql.Append(" AND ME.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append(" AND ME.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            //2.根据处置时间统计
            else
            {
                // Joins each card to its newest DATA_PROCESSING_LOG row. ROW_NUMBER partitions by
                // CARD_NO and orders by PROCESSE_DATE descending, and RANK = 1 keeps one row per
                // card, so a card with several log entries is counted once. If two entries share
                // the newest date, either one may be kept.
                sbSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                sbSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                sbSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON ME.CARD_NO = L.CARD_NO");
                // Unlike the report-time branch, only states 3 and 6 pass here. A CardState filter
                // outside that set therefore yields no rows in this mode.
                sbSql.Append("  WHERE ME.CANCEL_DATA = 0 AND ME.REPORT_DEPT_ID IS NOT NULL AND ME.REPORT_CARD_STATE IN (3,6)");
                // A card with no log entry gets a null PROCESSE_DATE from the left join. That
                // fails both comparisons, so such cards drop out of disposal-time counts.
                sbSql.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The filter matches on department name, not id. A null or empty name leaves all
            // departments in.
            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                sbSql.Append(" AND ME.REPORT_DEPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND ME.REPORT_CARD_STATE IN (3,6) ");
                }
                else
                {
                    // Any other state is matched as a quoted literal: "3" adds
                    // REPORT_CARD_STATE='3'. In report-time mode states 10 and 30 are already
                    // excluded by the base condition, so asking for either returns no medical
                    // cards.
                    sbSql.Append(" AND ME.REPORT_CARD_STATE='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            // In cloud mode rows are limited to the hospital id held by hisDataObj.
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND ME.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //医疗管理质量报卡 
            dt = SetDataTable(dt, ss.GetSummaryStatisticForMedicalAndNurseByReport(sbSql.ToString(), MedicalAndNurseType), "DEPT_NAME,REPORT_USER_ID", "");
            // The outbreak fragment uses alias AD. Mixing it with the ME conditions left over from
            // the previous pass would break the query, which is why the builder is cleared first.
            sbSql.Clear();
            //1.根据报告时间统计
            if (selectType == "0")
            {
                //医院感染暴发报告卡
                sbSql.Append("    WHERE AD.CANCEL_DATA = 0  AND AD.REPORT_DEPT_ID IS NOT NULL  AND AD.CARD_TYPE NOT IN (10, 30) ");
                sbSql.Append("   AND AD.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND AD.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            //2.根据处置时间统计
            else
            {
                sbSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                sbSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                sbSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON AD.CARD_NO = L.CARD_NO");
                // This table keeps card state in CARD_TYPE, so both the base condition and the
                // CardState filter below test that column.
                sbSql.Append("    WHERE AD.CANCEL_DATA = 0  AND AD.REPORT_DEPT_ID IS NOT NULL  AND AD.CARD_TYPE  IN (3,6) ");
                sbSql.Append("   AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                sbSql.Append("  AND AD.REPORT_DEPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND AD.CARD_TYPE IN (3,6) ");
                }
                else
                {
                    sbSql.Append(" AND AD.CARD_TYPE='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND AD.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //医院感染暴发报告卡
            dt = SetDataTable(dt, ss.GetSummaryStatisticForAdminAdverseByReport(sbSql.ToString()), "DEPT_NAME,REPORT_USER_ID", "");
            sbSql.Clear();
            //1.根据报告时间统计
            if (selectType == "0")
            {
                // The drug table uses alias B, takes its department from DEPT_ID and keeps state
                // in EXAMINE_VERIFY_RESULT. In report-time mode it also excludes 20, which the
                // first two card types do not.
                sbSql.Append("  WHERE B.CANCEL_DATA = 0 AND B.DEPT_ID IS NOT NULL AND B.EXAMINE_VERIFY_RESULT NOT IN (10,20,30)");                
                sbSql.Append("    AND B.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND B.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            //2.根据处置时间统计
            else
            {
                sbSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                sbSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                // The log is matched on B.CARD_ID rather than a CARD_NO column.
                sbSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON B.CARD_ID = L.CARD_NO");
                sbSql.Append("  WHERE B.CANCEL_DATA = 0 AND B.DEPT_ID IS NOT NULL AND B.EXAMINE_VERIFY_RESULT IN (3,6)");
                sbSql.Append("    AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                // Department name comes from B.DEPT_NAME for this table.
                sbSql.Append("  AND B.DEPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND B.EXAMINE_VERIFY_RESULT IN (3,6) ");
                }
                else
                {
                    sbSql.Append(" AND B.EXAMINE_VERIFY_RESULT='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND B.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //药品不良反应反馈记录表
            dt = SetDataTable(dt, ss.GetSummaryStatisticForDrugByReport(sbSql.ToString()), "DEPT_NAME,REPORT_USER_ID", "");

            sbSql.Clear();

            //1.根据报告时间统计
            if (selectType == "0")
            {
                // The suspicious-event fragment uses REPORT_DAPT_ID for the department, with the
                // spelling as stored. State again lives in EXAMINE_VERIFY_RESULT.
                sbSql.Append("  where A.CANCEL_DATA = 0 AND A.REPORT_DAPT_ID IS NOT NULL AND A.EXAMINE_VERIFY_RESULT NOT IN (10,20,30) ");
                sbSql.Append("    AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                
            }
            else
            {
                //2.根据处置时间统计
                sbSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                sbSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                // Like the drug table, the log join goes through A.CARD_ID.
                sbSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON A.CARD_ID = L.CARD_NO");
                sbSql.Append("  where A.CANCEL_DATA = 0 AND A.REPORT_DAPT_ID IS NOT NULL AND A.EXAMINE_VERIFY_RESULT IN (3,6) ");
                sbSql.Append("    AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("   AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }

            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                // This filter tests REPORT_DAPT_NAME, the name column that pairs with
                // REPORT_DAPT_ID.
                sbSql.Append("  AND A.REPORT_DAPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND A.EXAMINE_VERIFY_RESULT IN (3,6) ");
                }
                else
                {
                    sbSql.Append(" AND A.EXAMINE_VERIFY_RESULT='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //可疑不良事件记录表
            dt = SetDataTable(dt, ss.GetSummaryStatisticForSusMedicalByReport(sbSql.ToString(), SusType), "DEPT_NAME,REPORT_USER_ID", "");
            sbSql.Clear();

            //1.根据报告时间统计
            if (selectType == "0")
            {
                // Transfusion cards are windowed on CLINICAL_REPORT_TIME rather than REPORT_DATE,
                // and the department test uses CLINICAL_REPORT_DEPT_ID.
                sbSql.Append("  where A.CANCEL_DATA = 0 AND A.CLINICAL_REPORT_DEPT_ID IS NOT NULL AND a.REPORT_CARD_STATE NOT IN (10,20,30) ");
                sbSql.Append("    AND A.CLINICAL_REPORT_TIME>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("    AND A.CLINICAL_REPORT_TIME<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                
            }
            else
            {
                //2.根据处置时间统计
                sbSql.Append("  LEFT JOIN (SELECT RANK, CARD_NO, DUTY_DEPTMENT, DUTY_DEPTMENT_ID,PROCESSE_DATE");
                sbSql.Append("  FROM (SELECT ROW_NUMBER() OVER(PARTITION BY CARD_NO ORDER BY TT.PROCESSE_DATE DESC) RANK,");
                // This table joins the log on CARD_NO, like the first two.
                sbSql.Append("  CARD_NO,DUTY_DEPTMENT,DUTY_DEPTMENT_ID,PROCESSE_DATE FROM DATA_PROCESSING_LOG TT) WHERE RANK = 1) L ON A.CARD_NO = L.CARD_NO");
                sbSql.Append("  where A.CANCEL_DATA = 0 AND A.CLINICAL_REPORT_DEPT_ID IS NOT NULL AND a.REPORT_CARD_STATE IN (3,6) ");
                sbSql.Append("    AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                sbSql.Append("    AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                sbSql.Append("  AND A.CLINICAL_REPORT_DEPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND A.REPORT_CARD_STATE IN (3,6) ");
                }
                else
                {
                    sbSql.Append(" AND A.REPORT_CARD_STATE='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //输血不良事件记录表
            dt = SetDataTable(dt, ss.GetSummaryStatisticTranFustionReacteByReport(sbSql.ToString()), "DEPT_NAME,REPORT_USER_ID", "");
            // The occupational-exposure pass ignores selectType and always counts by report time.
            // Its fragment has no WHERE, cancel-flag or base state condition and begins with AND,
            // so it forms valid SQL only after a condition already present in the query it is
            // appended to.
            sbSql.Clear();

            //根据报告时间统计
            sbSql.Append("    AND A.REPORT_TIME>=to_date('" + Convert.ToDateTime(textBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            // The window uses REPORT_TIME, with the same one-day extension as the other passes.
            sbSql.Append("    AND A.REPORT_TIME<to_date('" + Convert.ToDateTime(textEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            if (!string.IsNullOrEmpty(ReportDeptName))
            {
                // The department filter for this table tests REPORTR_DEPT_NAME.
                sbSql.Append("  AND A.REPORTR_DEPT_NAME='" + EscapeSqlValue(ReportDeptName) + "' ");
            }
            if (!string.IsNullOrEmpty(CardState))
            {
                //卡片状态为6是待审核卡片，包含未审核和待审核(卡片状态为3,6)
                if (CardState == "6")
                {
                    sbSql.Append(" AND A.REPORT_CARD_STATE IN (3,6) ");
                }
                else
                {
                    // Without a base state condition here, any CardState value other than "6" is
                    // applied as given, including 10 or 30.
                    sbSql.Append(" AND A.REPORT_CARD_STATE='" + EscapeSqlValue(CardState) + "' ");
                }
            }
            if (ZYHISDAL.PubConstant.IsCloud)
            {
                sbSql.Append(" AND A.HOSPITAL_ID='" + this.hisDataObj.HospitalId + "' ");
            }
            //职业暴露与传染病
            dt = SetDataTable(dt, ss.GetSummaryStatisticForOccupationalExposureInInfectByReport(sbSql.ToString()), "DEPT_NAME,REPORT_USER_ID", "");

            // The result holds whatever rows and columns the last SetDataTable call produced.
            return dt;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the surrounding '...' literal: a
        /// department called Ward 'A' becomes Ward ''A''. A null value is returned as null,
        /// although callers only pass non-empty strings.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
