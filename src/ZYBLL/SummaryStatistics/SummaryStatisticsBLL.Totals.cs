/*
 * Builds the adverse-event summary report by asking the summary-statistics data layer for
 * per-category counts and merging them into one table. Each public or private getter resolves an
 * ISummaryStatistics instance through the base class's transfer and forwards part of its
 * arguments. GetSummaryStatisticTotalDataTable is the only caller of the getters in this file that
 * combines results. It reads three settings from the BasisConfig section and two request values.
 * For each category it runs the matching getter three times, with the current, Tb and Hb filters,
 * and appends one row per category to a five-column table. The AnalySisAll, MedicalAndNurseType
 * and SusType settings decide which categories appear, in what order, and which counts are added
 * together.
 */
using System;
using System.Text;
using ZYUtilTools;
using System.Data;

namespace ZYBLL.SummaryStatistics
{
    public partial class SummaryStatisticsBLL : TelbeTo.AbstractBLL
    {
        private int i_out_pat_num = 0; //门诊不良总例数
        /// <summary>
        /// Both constructors only hand their arguments to the base class. The getters below rely on
        /// the base-class members transfer and hisDataObj.
        /// </summary>
        public SummaryStatisticsBLL(HISDataObj hisDataObj) : base(hisDataObj) { }
        public SummaryStatisticsBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj) { }

        #region 各种统计报表相
        #region 统计科室上报（护理部，医务科）
        /// <summary>
        /// 统计医疗事件和护理事件
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <param name="page_type">判断是要获取医疗事件的信息还是获取护理事件的信息（1代表医疗事件，2代表护理事件）</param>
        /// <param name="MedicalAndNurseType">二级医院配置项(1,代表医疗医技2代表医疗和医技类型分开)</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForMedicalAndNurse(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode, string page_type, string MedicalAndNurseType)
        {
            // Only cardState, selectType, sqlWhere, page_type and MedicalAndNurseType reach the
            // data layer. In the total report, page_type "1" results are read for the MECOUNT,
            // NECOUNT and MTCOUNT columns, and page_type "2" results are read for MDECOUNT and
            // CEECOUNT.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForMedicalAndNurse(cardState, selectType, sqlWhere, page_type, MedicalAndNurseType);
        }
        /// <summary>
        /// 统计医疗事件和护理事件
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <param name="page_type">判断是要获取医疗事件的信息还是获取护理事件的信息（1代表医疗事件，2代表护理事件）</param>
        /// <param name="MedicalAndNurseType">二级医院配置项(1,代表医疗医技2代表医疗和医技类型分开)</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForMedicalAndNurseTB(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode, string page_type, string MedicalAndNurseType)
        {
            // In the total report this variant serves only the Tb filter with page_type "1". The
            // Hb filter and every page_type "2" call go through
            // GetSummaryStatisticForMedicalAndNurse instead.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForMedicalAndNurseTB(cardState, selectType, sqlWhere, page_type, MedicalAndNurseType);
        }
        /// <summary>
        /// 统计行政后勤和治安类
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForAdminAdverse(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // The total report reads both the ALCOUNT and PSCOUNT columns from row 0 of one
            // result, so a single query yields two report rows.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForAdminAdverse(cardState, selectType, sqlWhere);
        }
        /// <summary>
        /// 统计行政后勤和治安类通报表
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForAdminAdverseTb(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // The total report calls this variant only for the Tb filter. The current and Hb
            // periods use GetSummaryStatisticForAdminAdverse.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForAdminAdverseTb(cardState, selectType, sqlWhere);
        }
        /// <summary>
        /// 统计药品不良类
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <param name="SelectAge">年龄统计（如果有关于年龄统计的设置）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForDrug(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode, string SelectAge)
        {
            // SelectAge is passed through unchanged. The total report always passes an empty
            // string here and reads DECOUNT from row 0.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForDrug(cardState, selectType, sqlWhere, SelectAge);

        }
        /// <summary>
        /// 科室统报医院感染不良事件
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForHospitalInfection(string cardState, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // Unlike the other getters, this one takes no date-type argument, so the query type
            // never reaches this query. The total report reads HICOUNT from row 0.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForHospitalInfection(cardState, sqlWhere);
        }
        /// <summary>
        /// 统报器械或卫材
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <param name="SusType">卫材配置</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForSusMedical(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode, string SusType)
        {
            // SusType is forwarded to the data layer, so the same setting that decides between one
            // and two report rows also reaches the query. The total report reads SMCOUNT and, when
            // SusType is not "2", also ESCOUNT.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForSusMedical(cardState, selectType, sqlWhere, SusType);
        }
        /// <summary>
        /// 统计输血不良反应
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticTranFustionReacte(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // The result is read for TFCOUNT. In the AnalySisAll "1" layout that count is added
            // into the medical row; otherwise it gets its own TF row.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticTranFustionReacte(cardState, selectType, sqlWhere);
        }
        /// <summary>
        /// 统计职业暴露的数量类型
        /// </summary>
        /// <param name="cardState">统计类型（院级还是核心）</param>
        /// <param name="selectType">统计日期类型（年统计还是每月统计or其他）</param>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticForOccupationalExposureInInfect(string cardState,string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // The result is read for OICCOUNT. In the AnalySisAll "1" layout it is added to
            // HICOUNT; otherwise it becomes a separate OIE row.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryStatisticForOccupationalExposureInInfect(cardState, selectType, sqlWhere);
        }
        /// <summary>
        /// 查询医疗不良事件历史数据
        /// </summary>
        /// <param name="sqlwhere">根据年或则月统计等条件查询的sql条件</param>
        /// <param name="ajaxget">常用参数</param>
        /// <returns></returns>
        public DataTable GetHistorySummaryStatistic(string sqlwhere, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // The event type, statistical date and card state come from the request by key rather
            // than as parameters. Only sqlwhere is supplied by the caller.
            string eventType = ajaxGet.GetTextValue("EventType");
            string statisticalDate = ajaxGet.GetTextValue("statisticalDate");
            string cardState = ajaxGet.GetTextValue("CardState");
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            // The four values are passed positionally in this order, so the data-layer signature
            // must keep the same order.
            DataTable dt=dal.GetHistorySummaryStatistic(sqlwhere,eventType,statisticalDate,cardState);
            return dt;
        }
        #endregion
        #region 不良事件汇总报表需要的查询（综合各种数据做统计，包括药品、输血、卫材和器械、院感和职业暴露）
        /// <summary>
        /// 统计不良事件汇总报表需要的查询（综合各种数据做统计，包括药品、输血、卫材和器械、院感和职业暴露）
        /// </summary>
        /// <param name="sqlWhere">查询条件</param>
        /// <param name="sqlWhereTb">环比分析时间查询条件</param>
        /// <param name="sqlWhereHb">同比分析时间查询条件</param>
        /// <param name="reportDeptCode">所在科室（核心，默认为-1，不属于任何一个科室）</param>
        /// <param name="reportUserCode">按照部门查询时指定的上报人员（默认空值，查询当前部门人员）</param>
        /// <param name="ajaxGet">ajax后台参数</param>
        /// <returns></returns>
        public DataTable GetSummaryStatisticTotalDataTable(string sqlWhere, string sqlWhereTb, string sqlWhereHb, string reportDeptCode, string reportUserCode, ZYXmlAjaxGet ajaxGet)
        {
            // The three settings are compared below only with the exact strings "1" and "2". Any
            // other returned value, including an absent one, falls into the else branches.
            ConfigPage.ConfigPageBLL configPageBLL = new ConfigPage.ConfigPageBLL(hisDataObj);
            string analySisAll = configPageBLL.ConfigXmlSelectNode("BasisConfig", "AnalySisAll");//院级汇总报表按医院等级统计和不统计（1，统计医疗、医技、护理事件，2，护理通报单独统计）
            string medicalAndNurseType = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");//医疗护理医技配置（1，医疗、医技、护理事件统一统计，2，医疗事件统计、医技事件统计、护理事件统计）
            string susType = configPageBLL.ConfigXmlSelectNode("BasisConfig", "SusType"); ;//器械卫材配置（1器械和卫材统一统计，2器械和卫材分开统计）
            StringBuilder sb = new StringBuilder();
            string userSysId = ajaxGet.GetTextValue("userSysId").Trim();//当前登陆用户ID
            string permission = ajaxGet.GetTextValue("Permission").Trim();
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");//当前登陆登陆用户归属科室ID
            string loginUserDeptId = ajaxGet.GetTextValue("hidLoginUserDeptId");//当前登陆用户所在科室ID
            // queryType is passed as the date-type argument to every getter except
            // GetSummaryStatisticForHospitalInfection, which has no such parameter.
            string queryType = ajaxGet.GetTextValue("QueryType");//查询类型(EM1:年统计、EM2:季度统计、EM3:月统计、EM4:周统计、EM5:日期统计)
            string cardState = ajaxGet.GetTextValue("CardState");//登陆方式（1:科室统计、2:核心小组汇总、3:院級汇总）

            // The five columns are added without a type, so they default to string. Integer sums
            // and raw DAL values are stored as their text form.
            DataTable dtMain = new DataTable();

            dtMain.Columns.Add("CARD_NAME");
            dtMain.Columns.Add("COUNT");
            dtMain.Columns.Add("CARD_TYPE_NAME");
            dtMain.Columns.Add("TBCOUNT");
            dtMain.Columns.Add("HBCOUNT");
            // Only the exact value "1" selects the combined layout. The rows it adds are ME, NE,
            // DE, SM (plus ES when SusType is not "2"), OIE, AL, PS, CPE and OPB, in that order.
            if (analySisAll == "1")//医疗、医技、护理事件统一统计
            {
                #region 医疗医技护理事件统一统计，
                // Each category is queried three times with the same arguments except the filter.
                // The sqlWhere result fills COUNT, the sqlWhereTb result fills TBCOUNT, and the
                // sqlWhereHb result fills HBCOUNT.
                DataTable dtMedical = GetSummaryStatisticTranFustionReacte(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);
                DataTable dtTbMedical = GetSummaryStatisticTranFustionReacte(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbMedical = GetSummaryStatisticTranFustionReacte(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode);
                // The Tb call uses the TB variant while the current and Hb calls use the plain
                // method. All three use page_type "1".
                DataTable dtMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                DataTable dtTbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurseTB(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                DataTable dtHbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                // Only the current-period table is tested for null. The Tb and Hb tables, and the
                // transfusion tables, are read at row 0 without a check, so each must be non-null
                // and hold at least one row.
                if (dtMedicalAndNurse != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "医疗不良事件";
                    // Transfusion reactions are folded into the medical count. For example,
                    // MECOUNT 5 and TFCOUNT 2 give COUNT 7. Convert.ToInt32 throws if either cell
                    // is DBNull.
                    dr["COUNT"] = Convert.ToInt32(dtMedicalAndNurse.Rows[0]["MECOUNT"]) + Convert.ToInt32(dtMedical.Rows[0]["TFCOUNT"]);
                    dr["CARD_TYPE_NAME"] = "ME";
                    dr["TBCOUNT"] = Convert.ToInt32(dtTbMedicalAndNurse.Rows[0]["MECOUNT"]) + Convert.ToInt32(dtTbMedical.Rows[0]["TFCOUNT"]);
                    dr["HBCOUNT"] = Convert.ToInt32(dtHbMedicalAndNurse.Rows[0]["MECOUNT"]) + Convert.ToInt32(dtHbMedical.Rows[0]["TFCOUNT"]);
                    dtMain.Rows.Add(dr);
                }
                // These three calls repeat the arguments of the ME queries above, so NECOUNT comes
                // from the same query repeated rather than from the tables already held.
                DataTable dtNurseMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "1", medicalAndNurseType);//医疗护理医技事件
                DataTable dtNurseTbMedical = GetSummaryStatisticForMedicalAndNurseTB(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                DataTable dtNurseHbMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                if (dtNurseMedical != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "护理不良事件";
                    // Unlike the ME row, NECOUNT is copied as the raw cell value without
                    // conversion, so a DBNull is stored as-is instead of throwing.
                    dr["COUNT"] = dtNurseMedical.Rows[0]["NECOUNT"];
                    dr["CARD_TYPE_NAME"] = "NE";
                    dr["TBCOUNT"] =dtNurseTbMedical.Rows[0]["NECOUNT"];
                    dr["HBCOUNT"] = dtNurseHbMedical.Rows[0]["NECOUNT"];
                    dtMain.Rows.Add(dr);
                }
                // Nothing is appended to sbMenZhenWhere before any ToString call in this method.
                // Each concatenation therefore passes the period filter unchanged, and the Clear
                // calls leave it empty.
                StringBuilder sbMenZhenWhere = new StringBuilder();
                // The earlier ME variables are reused for page_type "2" results, which supply only
                // the drug-related columns MDECOUNT and CEECOUNT. All three periods here use the
                // plain method, with no TB variant.
                dtMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "2", medicalAndNurseType);//护理事件
                dtTbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "2", medicalAndNurseType);
                dtHbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "2", medicalAndNurseType);
                DataTable dtDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, "");//护理、医疗药物事件、医院级的还有药品不良事件
                DataTable dtTbDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, "");
                DataTable dtHbDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, "");
                if (dtDrug != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "药物相关事件";
                    // The drug row sums three sources. For example, DECOUNT 3, MDECOUNT 1 and
                    // CEECOUNT 2 give COUNT 6. The same sum is repeated with the Tb and Hb tables.
                    dr["COUNT"] = Convert.ToInt32(dtDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dr["CARD_TYPE_NAME"] = "DE";
                    dr["TBCOUNT"] = Convert.ToInt32(dtTbDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtTbMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtTbMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dr["HBCOUNT"] = Convert.ToInt32(dtHbDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtHbMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtHbMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dtMain.Rows.Add(dr);
                }

                #endregion

                // When SusType is "2", only an SM row is written. Any other value writes SM and ES
                // rows from the same query results.
                if (susType == "2")//器械卫材分开统计
                {
                    sbMenZhenWhere.Clear();
                    DataTable dtSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, susType);
                    DataTable dtTbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, susType);
                    DataTable dtHbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, susType);
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗器械事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["SMCOUNT"];
                        dr["CARD_TYPE_NAME"] = "SM";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["SMCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["SMCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                }
                else
                {
                    sbMenZhenWhere.Clear();
                    // The query runs once per period. The SM and ES rows below both read from
                    // these same three tables.
                    DataTable dtSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, susType);//器械，卫材事件
                    DataTable dtTbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, susType);
                    DataTable dtHbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, susType);
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗器械事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["SMCOUNT"];
                        dr["CARD_TYPE_NAME"] = "SM";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["SMCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["SMCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                    // This check repeats the one above on the same table, so either both the SM
                    // and ES rows are added or neither is.
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗卫材事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["ESCOUNT"];
                        dr["CARD_TYPE_NAME"] = "ES";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["ESCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["ESCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                }
                // Occupational exposure is queried before hospital infection because its OICCOUNT
                // is merged into the OIE row below, not written on its own.
                DataTable dtOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);//职业暴露
                DataTable dtTbOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode);
                DataTable dtHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhere, reportDeptCode, reportUserCode);//医院感染事件
                DataTable dtTbHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtHospitalInfection != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "院感类不良事件";
                    dr["CARD_TYPE_NAME"] = "OIE";
                    // Hospital infection and occupational exposure share one OIE row. For example,
                    // HICOUNT 4 and OICCOUNT 1 give COUNT 5. Both cells must be convertible to
                    // int.
                    dr["COUNT"] = Convert.ToInt32(dtHospitalInfection.Rows[0]["HICOUNT"]) + Convert.ToInt32(dtOccupationalExposureSumrty.Rows[0]["OICCOUNT"]);
                    dr["TBCOUNT"] = Convert.ToInt32(dtTbHospitalInfection.Rows[0]["HICOUNT"]) + Convert.ToInt32(dtTbOccupationalExposureSumrty.Rows[0]["OICCOUNT"]);
                    dr["HBCOUNT"] = Convert.ToInt32(dtHbHospitalInfection.Rows[0]["HICOUNT"]) + Convert.ToInt32(dtHbOccupationalExposureSumrty.Rows[0]["OICCOUNT"]);
                    dtMain.Rows.Add(dr);
                }
                sbMenZhenWhere.Clear();
                // The Tb period uses the Tb variant, while the current and Hb periods use the
                // plain method.
                DataTable dtAdministrativeLogistics = GetSummaryStatisticForAdminAdverse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);//行政后勤治安类事
                DataTable dtTbAdministrativeLogistics = GetSummaryStatisticForAdminAdverseTb(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbAdministrativeLogistics = GetSummaryStatisticForAdminAdverse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode);
                // One query result supplies two rows, AL from ALCOUNT and PS from PSCOUNT, and
                // both are guarded by the same null check.
                if (dtAdministrativeLogistics != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "行政后勤事件";
                    dr["COUNT"] = dtAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dr["CARD_TYPE_NAME"] = "AL";
                    dr["TBCOUNT"] = dtTbAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dr["HBCOUNT"] = dtHbAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dtMain.Rows.Add(dr);
                    DataRow dr1 = dtMain.NewRow();
                    dr1["CARD_NAME"] = "治安不良事件";
                    dr1["COUNT"] = dtAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dr1["CARD_TYPE_NAME"] = "PS";
                    dr1["TBCOUNT"] = dtTbAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dr1["HBCOUNT"] = dtHbAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dtMain.Rows.Add(dr1);
                }
                // Complaints are queried for the current period only, so TBCOUNT and HBCOUNT stay
                // DBNull in the CPE row.
                DataTable dtComplaintsResult = GetSummaryComplaints(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);//投诉不良事件
                if (dtComplaintsResult != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "投诉不良事件";
                    dr["COUNT"] = dtComplaintsResult.Rows[0]["CPECOUNT"];
                    dr["CARD_TYPE_NAME"] = "CPE";
                    dtMain.Rows.Add(dr);
                }
                // The outpatient row is also current-period only, so its TBCOUNT and HBCOUNT cells
                // are left DBNull.
                DataTable dtMenZhen = GetMenZhen(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);//门诊不良事件数量
                if (dtMenZhen != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "门诊不良事件";
                    dr["COUNT"] = dtMenZhen.Rows[0]["OPBCOUNT"];
                    dr["CARD_TYPE_NAME"] = "OPB";
                    dtMain.Rows.Add(dr);
                }
            }
            else//医疗、医技分开统计
            {
                // In this layout, medical-technology events are handled by MedicalAndNurseType. A
                // value of "2" writes ME (labelled medical and medical-technology) and NE, and any
                // other value writes ME, MT and NE, all from one set of page_type "1" queries.
                if (medicalAndNurseType == "2")//不开启医技心的配置将医疗事件和医技事件统一统计，开启将医疗事件和医技事件分开统计
                {
                    // Both rows in this branch read from these three tables, one page_type "1"
                    // query per period.
                    DataTable dtNurseMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "1", medicalAndNurseType);//护理不良事件
                    DataTable dtNurseTbMedical = GetSummaryStatisticForMedicalAndNurseTB(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                    DataTable dtNurseHbMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                    if (dtNurseMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗医技事件";
                        dr["COUNT"] = dtNurseMedical.Rows[0]["MECOUNT"];
                        dr["CARD_TYPE_NAME"] = "ME";
                        dr["TBCOUNT"] =dtNurseTbMedical.Rows[0]["MECOUNT"];
                        dr["HBCOUNT"] = dtNurseHbMedical.Rows[0]["MECOUNT"];
                        dtMain.Rows.Add(dr);
                        DataRow dr1 = dtMain.NewRow();
                        dr1["CARD_NAME"] = "护理不良事件";
                        dr1["COUNT"] = dtNurseMedical.Rows[0]["NECOUNT"];
                        dr1["CARD_TYPE_NAME"] = "NE";
                        dr1["TBCOUNT"] = dtNurseTbMedical.Rows[0]["NECOUNT"];
                        dr1["HBCOUNT"] = dtNurseHbMedical.Rows[0]["NECOUNT"];
                        dtMain.Rows.Add(dr1);
                    }
                }
                else
                {
                    // This set of queries supplies three rows. MTCOUNT is read here, so the query
                    // result must contain that column whenever MedicalAndNurseType is not "2".
                    DataTable dtNurseMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "1", medicalAndNurseType);//护理不良事件
                    DataTable dtNurseTbMedical = GetSummaryStatisticForMedicalAndNurseTB(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                    DataTable dtNurseHbMedical = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "1", medicalAndNurseType);
                    if (dtNurseMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗不良事件";
                        dr["COUNT"] = dtNurseMedical.Rows[0]["MECOUNT"];
                        dr["CARD_TYPE_NAME"] = "ME";
                        dr["TBCOUNT"] = dtNurseTbMedical.Rows[0]["MECOUNT"];
                        dr["HBCOUNT"] = dtNurseHbMedical.Rows[0]["MECOUNT"];
                        dtMain.Rows.Add(dr);
                        DataRow dr1 = dtMain.NewRow();
                        dr1["CARD_NAME"] = "医技不良事件";
                        dr1["COUNT"] = dtNurseMedical.Rows[0]["MTCOUNT"];
                        dr1["CARD_TYPE_NAME"] = "MT";
                        dr1["TBCOUNT"] = dtNurseTbMedical.Rows[0]["MTCOUNT"];
                        dr1["HBCOUNT"] = dtNurseHbMedical.Rows[0]["MTCOUNT"];
                        dtMain.Rows.Add(dr1);
                        DataRow dr2 = dtMain.NewRow();
                        dr2["CARD_NAME"] = "护理不良事件";
                        dr2["COUNT"] = dtNurseMedical.Rows[0]["NECOUNT"];
                        dr2["CARD_TYPE_NAME"] = "NE";
                        dr2["TBCOUNT"] = dtNurseTbMedical.Rows[0]["NECOUNT"];
                        dr2["HBCOUNT"] = dtNurseHbMedical.Rows[0]["NECOUNT"];
                        dtMain.Rows.Add(dr2);

                    }
                }
                // In this layout, the AL and PS rows come before the drug row, unlike the "1"
                // layout where they follow the infection row.
                DataTable dtAdministrativeLogistics = GetSummaryStatisticForAdminAdverse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode);//行政后勤治安类事
                DataTable dtTbAdministrativeLogistics = GetSummaryStatisticForAdminAdverseTb(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbAdministrativeLogistics = GetSummaryStatisticForAdminAdverse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtAdministrativeLogistics != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "行政后勤事件";
                    dr["COUNT"] = dtAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dr["CARD_TYPE_NAME"] = "AL";
                    dr["TBCOUNT"] = dtTbAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dr["HBCOUNT"] = dtHbAdministrativeLogistics.Rows[0]["ALCOUNT"];
                    dtMain.Rows.Add(dr);
                    DataRow dr1 = dtMain.NewRow();
                    dr1["CARD_NAME"] = "治安不良事件";
                    dr1["COUNT"] = dtAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dr1["CARD_TYPE_NAME"] = "PS";
                    dr1["TBCOUNT"] = dtTbAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dr1["HBCOUNT"] = dtHbAdministrativeLogistics.Rows[0]["PSCOUNT"];
                    dtMain.Rows.Add(dr1);
                }
                // This branch declares its own builder. As in the other branch, nothing is
                // appended to it, so it only contributes an empty prefix.
                StringBuilder sbMenZhenWhere = new StringBuilder();
                // These page_type "2" results are used only for the MDECOUNT and CEECOUNT terms of
                // the drug sum.
                DataTable dtMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhere, reportDeptCode, reportUserCode, "2", medicalAndNurseType);//护理事件
                DataTable dtTbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereTb, reportDeptCode, reportUserCode, "2", medicalAndNurseType);
                DataTable dtHbMedicalAndNurse = GetSummaryStatisticForMedicalAndNurse(cardState, queryType, sqlWhereHb, reportDeptCode, reportUserCode, "2", medicalAndNurseType);
                DataTable dtDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, "");
                DataTable dtTbDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, "");
                DataTable dtHbDrug = GetSummaryStatisticForDrug(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, "");
                if (dtDrug != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "药物相关事件";
                    // The sum is the same as in the combined layout: DECOUNT plus MDECOUNT plus
                    // CEECOUNT per period, converted with Convert.ToInt32.
                    dr["COUNT"] = Convert.ToInt32(dtDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dr["CARD_TYPE_NAME"] = "DE";
                    dr["TBCOUNT"] = Convert.ToInt32(dtTbDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtTbMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtTbMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dr["HBCOUNT"] = Convert.ToInt32(dtHbDrug.Rows[0]["DECOUNT"]) + Convert.ToInt32(dtHbMedicalAndNurse.Rows[0]["MDECOUNT"]) + Convert.ToInt32(dtHbMedicalAndNurse.Rows[0]["CEECOUNT"]);
                    dtMain.Rows.Add(dr);
                }
                // SusType is handled the same way as in the combined layout: "2" writes SM only,
                // and any other value writes SM and ES.
                if (susType == "2")//器械卫材分开统计
                {
                    sbMenZhenWhere.Clear();
                    DataTable dtSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, susType);
                    DataTable dtTbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, susType);
                    DataTable dtHbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, susType);
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗器械事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["SMCOUNT"];
                        dr["CARD_TYPE_NAME"] = "SM";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["SMCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["SMCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                }
                else
                {
                    sbMenZhenWhere.Clear();
                    // A single set of three queries feeds both the SM and ES rows below.
                    DataTable dtSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode, susType);//器械，卫材事件
                    DataTable dtTbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode, susType);
                    DataTable dtHbSusMedical = GetSummaryStatisticForSusMedical(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode, susType);
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗器械事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["SMCOUNT"];
                        dr["CARD_TYPE_NAME"] = "SM";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["SMCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["SMCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                    if (dtSusMedical != null)
                    {
                        DataRow dr = dtMain.NewRow();
                        dr["CARD_NAME"] = "医疗卫材事件";
                        dr["COUNT"] = dtSusMedical.Rows[0]["ESCOUNT"];
                        dr["CARD_TYPE_NAME"] = "ES";
                        dr["TBCOUNT"] = dtTbSusMedical.Rows[0]["ESCOUNT"];
                        dr["HBCOUNT"] = dtHbSusMedical.Rows[0]["ESCOUNT"];
                        dtMain.Rows.Add(dr);
                    }
                }
                // Here hospital infection gets its own HI row and is not summed with occupational
                // exposure.
                DataTable dtHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhere, reportDeptCode, reportUserCode);//院感
                DataTable dtTbHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbHospitalInfection = GetSummaryStatisticForHospitalInfection(cardState, sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtHospitalInfection != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "医院感染事件";
                    dr["COUNT"] = dtHospitalInfection.Rows[0]["HICOUNT"];
                    dr["CARD_TYPE_NAME"] = "HI";
                    dr["TBCOUNT"] = dtTbHospitalInfection.Rows[0]["HICOUNT"];
                    dr["HBCOUNT"] = dtHbHospitalInfection.Rows[0]["HICOUNT"];
                    dtMain.Rows.Add(dr);
                }
                sbMenZhenWhere.Clear();
                // Transfusion gets a separate TF row in this layout instead of being added to the
                // medical count.
                DataTable dtBloodSumrty = GetSummaryStatisticTranFustionReacte(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode);
                DataTable dtTbBloodSumrty = GetSummaryStatisticTranFustionReacte(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbBloodSumrty = GetSummaryStatisticTranFustionReacte(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtBloodSumrty != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "输血不良事件";
                    dr["COUNT"] = dtBloodSumrty.Rows[0]["TFCOUNT"];
                    dr["CARD_TYPE_NAME"] = "TF";
                    dr["TBCOUNT"] = dtTbBloodSumrty.Rows[0]["TFCOUNT"];
                    dr["HBCOUNT"] = dtHbBloodSumrty.Rows[0]["TFCOUNT"];
                    dtMain.Rows.Add(dr);
                }
                sbMenZhenWhere.Clear();
                // Occupational exposure becomes its own OIE row here. Only its COUNT cell passes
                // through Convert.ToInt32; TBCOUNT and HBCOUNT are copied raw.
                DataTable dtOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode);
                DataTable dtTbOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbOccupationalExposureSumrty = GetSummaryStatisticForOccupationalExposureInInfect(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtDrug != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "职业暴露事件";
                    dr["COUNT"] = Convert.ToInt32(dtOccupationalExposureSumrty.Rows[0]["OICCOUNT"]);
                    dr["CARD_TYPE_NAME"] = "OIE";
                    dr["TBCOUNT"] = dtTbOccupationalExposureSumrty.Rows[0]["OICCOUNT"];
                    dr["HBCOUNT"] = dtHbOccupationalExposureSumrty.Rows[0]["OICCOUNT"];
                    dtMain.Rows.Add(dr);
                }
                sbMenZhenWhere.Clear();
                // Cosmetics events appear only in this layout and are read from the CMCOUNT
                // column.
                DataTable dtCmDataTable = GetSummaryStatisticForCm(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhere, reportDeptCode, reportUserCode);//化妆品 
                DataTable dtTbCmDataTable = GetSummaryStatisticForCm(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereTb, reportDeptCode, reportUserCode);
                DataTable dtHbCmDataTable = GetSummaryStatisticForCm(cardState, queryType, sbMenZhenWhere.ToString() + sqlWhereHb, reportDeptCode, reportUserCode);
                if (dtCmDataTable != null)
                {
                    DataRow dr = dtMain.NewRow();
                    dr["CARD_NAME"] = "化妆品事件";
                    dr["COUNT"] = dtCmDataTable.Rows[0]["CMCOUNT"];
                    dr["CARD_TYPE_NAME"] = "CM";
                    // Unlike the other categories, a null Tb or Hb table falls back to the current
                    // count. For example, if the Tb query returns null and CMCOUNT is 3, TBCOUNT
                    // is also 3.
                    dr["TBCOUNT"] = dtTbCmDataTable != null ? dtTbCmDataTable.Rows[0]["CMCOUNT"] : dtCmDataTable.Rows[0]["CMCOUNT"];
                    dr["HBCOUNT"] = dtHbCmDataTable != null ? dtHbCmDataTable.Rows[0]["CMCOUNT"] : dtCmDataTable.Rows[0]["CMCOUNT"];
                    dtMain.Rows.Add(dr);
                }
            }
            // The table holds one row per category in insertion order. In this layout the order is
            // ME, then MT when MedicalAndNurseType is not "2", then NE, AL, PS, DE, SM, ES when
            // SusType is not "2", HI, TF, OIE and CM. Any category whose current-period query
            // returned null is left out.
            return dtMain;
        }
        /// <summary>
        /// 获取门诊不良事件数量
        /// </summary>
        /// <param name="cardState"></param>
        /// <param name="selectType"></param>
        /// <param name="sqlWhere"></param>
        /// <param name="reportDeptCode"></param>
        /// <param name="reportUserCode"></param>
        /// <returns></returns>
        private DataTable GetMenZhen(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // Only cardState, selectType and sqlWhere reach the data layer. The total report reads
            // OPBCOUNT from row 0 of the result.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetMenZhen(cardState, selectType, sqlWhere);
        }
        /// <summary>
        /// 投诉不良事件查询
        /// </summary>
        /// <param name="cardState"></param>
        /// <param name="selectType"></param>
        /// <param name="sqlWhere"></param>
        /// <param name="reportDeptCode"></param>
        /// <param name="reportUserCode"></param>
        /// <returns></returns>
        private DataTable GetSummaryComplaints(string cardState, string selectType, string sqlWhere, string reportDeptCode, string reportUserCode)
        {
            // Only cardState, selectType and sqlWhere are passed on. The total report reads
            // CPECOUNT from row 0 and calls this getter for the current period only.
            ZYDAL.SummaryStatistics.ISummaryStatistics dal = GetDALInstance<ZYDAL.SummaryStatistics.ISummaryStatistics>(transfer);
            return dal.GetSummaryComplaints(cardState, selectType, sqlWhere);
        }
        #endregion

        #endregion
    }
}
