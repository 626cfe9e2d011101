/*
 * Builds and runs the SQL for the adverse-event report statistics screens: one-row totals, counts
 * per reporting department, per event level, per reporter position, per reporter, by month or
 * year, and nursing detail cards per department. Most public methods only choose count columns and
 * card kinds, then hand off to one of four private builders (Total, Dept, Grate, Position). Those
 * builders join the StatisticCards fragments with the caller's condition and return the first
 * table of the Query result. The per-reporter methods instead query each card table directly and
 * pass the caller's whole condition through Report. Each call runs exactly one query and keeps
 * nothing between calls.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.SummaryStatistics
{
    /// <summary>
    /// 汇总统计：各类报告卡（StatisticCards.All，别名 A，作废的、暂存的不计）按类别、科室、级别、职务、报告人计数；
    /// sqlWhere 中的 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0 或空时为上报日期、上报科室，否则为流程记录的处理日期、责任科室，
    /// 还可用 A.REPORT_CARD_STATE、A.REPORT_POSITION、UNPASS_REASON（X）；cardState 为空不限，6 为待处理（3、6）；
    /// MedicalAndNurseType 为 2 时医技卡片计入医疗（MECOUNT，没有 MTCOUNT），SusType 为 2 时卫材卡片计入器械（SMCOUNT，没有 ESCOUNT）
    /// </summary>
    public partial interface ISummaryStatistics
    {
        #region 汇总：一行，各类卡片数

        /// <summary>
        /// page_type 为 1 时 MECOUNT、MTCOUNT、NECOUNT，为 2 时用药错误 MDECOUNT、用药临界差错 CEECOUNT；TB 为同比条件，查法相同
        /// </summary>
        DataTable GetSummaryStatisticForMedicalAndNurse(string cardState, string selectType, string sqlWhere, string page_type, string MedicalAndNurseType);
        DataTable GetSummaryStatisticForMedicalAndNurseTB(string cardState, string selectType, string sqlWhere, string page_type, string MedicalAndNurseType);

        /// <summary>
        /// 行政后勤 ALCOUNT、治安 PSCOUNT、其他 OECOUNT；Tb 为同比条件，查法相同
        /// </summary>
        DataTable GetSummaryStatisticForAdminAdverse(string cardState, string selectType, string sqlWhere);
        DataTable GetSummaryStatisticForAdminAdverseTb(string cardState, string selectType, string sqlWhere);

        /// <summary>
        /// 药物不良反应 DECOUNT（第一列）；条件还可用 A.SEX_NAME、A.AGE、A.REPORTER_PROFESSION、A.EXAMINE_VERIFY_RESULT 及怀疑药品 D.DOSAGE_TYPE，
        /// 年龄段（SelectAge）的条件已在 sqlWhere 中
        /// </summary>
        DataTable GetSummaryStatisticForDrug(string cardState, string selectType, string sqlWhere, string SelectAge);

        /// <summary>
        /// 医院感染 HICOUNT（按上报日期）
        /// </summary>
        DataTable GetSummaryStatisticForHospitalInfection(string cardState, string sqlWhere);

        /// <summary>
        /// 医疗器械 SMCOUNT、医疗卫材 ESCOUNT
        /// </summary>
        DataTable GetSummaryStatisticForSusMedical(string cardState, string selectType, string sqlWhere, string SusType);

        /// <summary>
        /// 输血 TFCOUNT
        /// </summary>
        DataTable GetSummaryStatisticTranFustionReacte(string cardState, string selectType, string sqlWhere);

        /// <summary>
        /// 职业暴露 OICCOUNT
        /// </summary>
        DataTable GetSummaryStatisticForOccupationalExposureInInfect(string cardState, string selectType, string sqlWhere);

        /// <summary>
        /// 门诊 OPBCOUNT
        /// </summary>
        DataTable GetMenZhen(string cardState, string selectType, string sqlWhere);

        /// <summary>
        /// 投诉 CPECOUNT
        /// </summary>
        DataTable GetSummaryComplaints(string cardState, string selectType, string sqlWhere);

        /// <summary>
        /// 化妆品 CMCOUNT
        /// </summary>
        DataTable GetSummaryStatisticForCm(string cardState, string selectType, string sqlWhere);

        #endregion

        /// <summary>
        /// 历史数据：按上报日期的月（statisticalDate 为 Month）或年分行，STATISTICAL_DATE（yyyy-MM 或 yyyy）、COUNTS；
        /// eventType 为卡号前缀（逗号分隔，空为全部）
        /// </summary>
        DataTable GetHistorySummaryStatistic(string sqlwhere, string eventType, string statisticalDate, string cardState);

        #region 按科室：REPORT_DEPT_ID、REPORT_DEPT_NAME 及计数列，_Deal 另按超时处置（OverTimeDeal，见 ProcessLogJoin.OverTime）

        /// <summary>
        /// 职业暴露 OICCOUNT
        /// </summary>
        DataTable GetDeptStatisticForOCCUPATION(string sqlWhere, string selectType);
        /// <summary>
        /// Adds OverTimeDeal to the query through ProcessLogJoin.OverTime; the plain variant passes
        /// an empty string in that place.
        /// </summary>
        DataTable GetDeptStatisticForOCCUPATION_Deal(string sqlWhere, string selectType, string OverTimeDeal);

        /// <summary>
        /// pageType 为 1 时 MECOUNT、MTCOUNT、NECOUNT，为 2 时 MDECOUNT、CEECOUNT；EventTypeSc 为事件类型（EVENT_TYPE_DICT 的编号或名称，空为不限）
        /// </summary>
        DataTable GetDeptStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string EventTypeSc, string MedicalAndNurseType);
        /// <summary>
        /// Unlike the plain variant, this one takes no event-type filter, so any event-type
        /// condition has to be in sqlWhere.
        /// </summary>
        DataTable GetDeptStatisticForMedicalAndNurse_Deal(string sqlWhere, string pageType, string selectType, string OverTimeDeal, string MedicalAndNurseType);

        /// <summary>
        /// ALCOUNT、PSCOUNT、OECOUNT
        /// </summary>
        DataTable GetDeptStatisticForAdminAdverse(string sqlWhere, string selectType);
        DataTable GetDeptStatisticForAdminAdverse_Deal(string sqlWhere, string selectType, string OverTimeDeal);

        /// <summary>
        /// DECOUNT
        /// </summary>
        DataTable GetDeptStatisticForDrug(string sqlWhere, string selectType);
        DataTable GetDeptStatisticForDrug_Deal(string sqlWhere, string selectType, string OverTimeDeal);

        /// <summary>
        /// SMCOUNT、ESCOUNT
        /// </summary>
        DataTable GetDeptStatisticForSusMedical(string sqlWhere, string selectType, string SusType);
        DataTable GetDeptStatisticForSusMedical_Deal(string sqlWhere, string selectType, string OverTimeDeal, string SusType);

        /// <summary>
        /// HICOUNT
        /// </summary>
        DataTable GetDeptStatisticForHospitalInfection(string sqlWhere, string selectType);

        /// <summary>
        /// 投诉 CPEPATCOUNT
        /// </summary>
        DataTable GetDeptComplaint(string sqlWhere, string selectType);

        /// <summary>
        /// 门诊 OPBPATCOUNT
        /// </summary>
        DataTable GetMenZhenDeptComplaints(string sqlWhere, string selectType);

        /// <summary>
        /// TFCOUNT
        /// </summary>
        DataTable GetDeptStatisticTranFustionReacte(string sqlWhere, string selectType);
        DataTable GetDeptStatisticTranFustionReacte_Deal(string sqlWhere, string selectType, string OverTimeDeal);

        #endregion

        #region 按事件级别：EVENT_GRATE（级别编号）、GRATE_TITLE_NAME、PARENT_ID 及计数列，卡片计入其级别和子级别

        /// <summary>
        /// The count column produced here is named OIECOUNT, not the OICCOUNT returned by the
        /// summary and department methods, so callers reading it must use that name.
        /// </summary>
        DataTable GetEventGrateStatisticForOCCUPATION(string sqlWhere, string selectType, string cardState);

        /// <summary>
        /// pageType 为 1 时 MECOUNT、MTCOUNT、NECOUNT，为 2 时 MDECOUNT、CEECOUNT
        /// </summary>
        DataTable GetEventGrateStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string cardState, string MedicalAndNurseType);
        /// <summary>
        /// Returns the same ALCOUNT, PSCOUNT and OECOUNT columns as the one-row administrative
        /// summary, with one row per level.
        /// </summary>
        DataTable GetEventGrateStatisticForAdminAdverse(string sqlWhere, string selectType, string cardState);
        DataTable GetEventGrateStatisticForDrug(string sqlWhere, string selectType, string cardState);
        /// <summary>
        /// SusType "2" yields a single SMCOUNT that includes supply cards; any other value yields
        /// separate SMCOUNT and ESCOUNT.
        /// </summary>
        DataTable GetEventGrateStatisticForSusMedical(string sqlWhere, string selectType, string cardState, string SusType);
        /// <summary>
        /// Unlike the one-row infection summary, which always uses report date and department, this
        /// method honours selectType.
        /// </summary>
        DataTable GetEventGrateStatisticForHospitalInfection(string sqlWhere, string selectType, string cardState);
        DataTable GetEventGrateStatisticTranFustionReacte(string sqlWhere, string selectType, string cardState);

        #endregion

        #region 按上报人职务（PERSON_POSITION_DICT）：REPORT_POSITION_ID、REPORT_POSITION（职务名）及计数列，医技计入 MECOUNT，卫材计入 SMCOUNT

        /// <summary>
        /// As with the level counts, the count column is named OIECOUNT.
        /// </summary>
        DataTable GetPositionStatisticForOCCUPATION(string sqlWhere, string selectType, string cardState);
        /// <summary>
        /// There is no MedicalAndNurseType parameter: technician cards are always merged, so
        /// pageType 1 gives MECOUNT and NECOUNT with no MTCOUNT.
        /// </summary>
        DataTable GetPositionStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string cardState);
        DataTable GetPositionStatisticForAdminAdverse(string sqlWhere, string selectType, string cardState);
        DataTable GetPositionStatisticForDrug(string sqlWhere, string selectType, string cardState);
        /// <summary>
        /// There is no SusType parameter; supply cards are always merged into a single SMCOUNT.
        /// </summary>
        DataTable GetPositionStatisticForSusMedical(string sqlWhere, string selectType, string cardState);
        DataTable GetPositionStatisticTranFustionReacte(string sqlWhere, string selectType, string cardState);

        #endregion

        #region 按报告人：whereSql 为完整的条件（以 WHERE 或流程记录的 LEFT JOIN 开头；职业暴露、输血的 EventGrate 以 AND 开头），卡片表别名见各方法

        /// <summary>
        /// ME（MEDICAL_ADVERSE_EVENT）：DEPT_NAME、REPORT_DEPT_ID、REPORT_NAME、REPORT_USER_ID，医疗 CASE_YLYJ、医技 CASE_YJ、护理 CASE_HL、用药错误 CASE_YYCC、用药临界差错 CASE_YLLJCC
        /// </summary>
        DataTable GetSummaryStatisticForMedicalAndNurseByReport(string whereSql, string MedicalAndNurseType);

        /// <summary>
        /// AD（ADMIN_ADVERSE_EVENT）：DEPT_NAME、REPORT_DEPT_ID、REPORT_NAME、REPORT_USER_ID，行政后勤 CASE_XZHQ、治安 CASE_ZA
        /// </summary>
        DataTable GetSummaryStatisticForAdminAdverseByReport(string whereSql);

        /// <summary>
        /// B（DRUG_BAD_ACTION）：DEPT_NAME、DEPT_ID、REPORT_NAME、REPORT_USER_ID、CASE_DRUG
        /// </summary>
        DataTable GetSummaryStatisticForDrugByReport(string whereSql);

        /// <summary>
        /// A（SUS_MED_INS_BAD_EVT，另有 REPORT_DAPT_ID、REPORT_DAPT_NAME、REPORT_CARD_STATE）：DEPT_NAME、REPORT_DAPT_ID、REPORT_NAME、REPORT_USER_ID，器械 CASE_SUS、卫材 CASE_ES
        /// </summary>
        DataTable GetSummaryStatisticForSusMedicalByReport(string whereSql, string SusType);

        /// <summary>
        /// A（ADVERSE_TRANSFUSION_REACTER）：DEPT_NAME、REPORT_DEPT_ID、REPORT_NAME、REPORT_USER_ID、CASE_SX
        /// </summary>
        DataTable GetSummaryStatisticTranFustionReacteByReport(string whereSql);

        /// <summary>
        /// A（OCCUPATION_IN_INFECT）：DEPT_NAME、REPORTR_DEPT_ID、REPORT_NAME、REPORT_USER_ID、CASE_OCCU
        /// </summary>
        DataTable GetSummaryStatisticForOccupationalExposureInInfectByReport(string whereSql);

        /// <summary>
        /// 各报告人Ⅰ～Ⅳ级（EVENT_GRATE 1～4）事件数：DEPT_NAME、REPORT_NAME、REPORT_USER_ID、CASE_JXSJ、CASE_BLHGSJ、CASE_WZCHGSJ、CASE_LJCCSJ，别名同上
        /// </summary>
        DataTable GetSummaryStatisticForMedicalAndNurseEventGrateByReport(string whereSql);
        /// <summary>
        /// Administrative cards take their level from EVENT_LEVEL rather than EVENT_GRATE.
        /// </summary>
        DataTable GetSummaryStatisticForAdminAdverseEventGrateByReport(string whereSql);
        DataTable GetSummaryStatisticForDrugEventGrateByReport(string whereSql);
        /// <summary>
        /// Reads the same derived table as the device per-reporter count, so conditions may use
        /// REPORT_DAPT_ID, REPORT_DAPT_NAME and REPORT_CARD_STATE.
        /// </summary>
        DataTable GetSummaryStatisticForSusMedicalEventGrateByReport(string whereSql);
        DataTable GetSummaryStatisticTranFustionReacteEventGrateByReport(string whereSql);
        DataTable GetSummaryStatisticForOccupationalExposureInInfectEventGrateByReport(string whereSql);

        #endregion

        /// <summary>
        /// 全部卡片按上报科室的数量：REPORT_DEPT_ID、REPORT_DEPT_NAME、COUNTS，多的在前
        /// </summary>
        DataTable SummaryStatisEventSecond();

        /// <summary>
        /// 医护卡片（条件中 A 为 MEDICAL_ADVERSE_EVENT，按上报日期、上报科室）各科室各一级事件类型的数量：TYPE_ID、TYPE_NAME、PARENT_ID、MECOUNT、REPORT_DEPT_NAME
        /// </summary>
        DataTable GetDeptEventTypeSummaryStatistic(string strWhere);

        /// <summary>
        /// 护理不良事件的分类明细卡（NURSE_EVENT_ARR 的 REPORT_CARD_TYPE 为 1～7）按指向它的护理卡片上报科室的数量：REPORT_DEPT_ID、REPORT_DEPT_NAME、NEACOUNT1～NEACOUNT7
        /// </summary>
        DataTable GetDeptSummaryStatisticByArr(string strWhere);
        /// <summary>
        /// Variants 2 to 7 differ only in the detail-card type they request. Each returns its count
        /// column as NEACOUNT followed by that digit, so the seven tables can be merged side by
        /// side by department.
        /// </summary>
        DataTable GetDeptSummaryStatisticByArr2(string strWhere);
        DataTable GetDeptSummaryStatisticByArr3(string strWhere);
        DataTable GetDeptSummaryStatisticByArr4(string strWhere);
        DataTable GetDeptSummaryStatisticByArr5(string strWhere);
        DataTable GetDeptSummaryStatisticByArr6(string strWhere);
        DataTable GetDeptSummaryStatisticByArr7(string strWhere);
    }

    public partial class SummaryStatisticsDAL : AbstractDAL, ISummaryStatistics
    {
        /// <summary>
        /// 一行的计数：columns 为计数列，条件见接口说明
        /// </summary>
        private DataTable Total(string columns, string cardState, string selectType, string sqlWhere)
        {
            // Has no GROUP BY, so the aggregate columns collapse into one row. Nothing here
            // restricts CARD_KIND, so the columns alone decide which kinds are counted. The
            // statement is assembled in a fixed order: card source, WHERE, the validity filter,
            // the card-state filter, then the date/department condition chosen by selectType.
            // Reordering these pieces would break the SQL text.
            return Query("SELECT " + columns + StatisticCards.From(StatisticCards.All) + " WHERE" + StatisticCards.Valid
                + StatisticCards.State(cardState) + " " + StatisticCards.Where(sqlWhere, selectType)).Tables[0];
        }

        /// <summary>
        /// 按上报科室的计数，kinds 为统计的卡片类别
        /// </summary>
        private DataTable Dept(string columns, string kinds, string sqlWhere, string selectType, string OverTimeDeal)
        {
            // Unlike Total and the other builders, this one applies no card-state filter. The only
            // state-related restriction comes from the over-time join, which receives the card
            // number and state columns. The CARD_KIND IN list keeps other kinds out of the groups,
            // so a department appears only if it has at least one card of these kinds. For
            // example, kinds "'DE'" gives one row per department that reported a drug card.
            return Query("SELECT A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, " + columns + StatisticCards.From(StatisticCards.All)
                + " WHERE" + StatisticCards.Valid + " AND A.CARD_KIND IN (" + kinds + ")" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.REPORT_CARD_STATE")
                + " " + StatisticCards.Where(sqlWhere, selectType) + " GROUP BY A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME ORDER BY A.REPORT_DEPT_ID").Tables[0];
        }

        /// <summary>
        /// 按事件级别的计数：卡片计入其级别（EVENT_GRATE）和子级别（EVENT_GRATE_CHILD）
        /// </summary>
        private DataTable Grate(string columns, string kinds, string sqlWhere, string selectType, string cardState)
        {
            // The join matches a level row when it equals either EVENT_GRATE or EVENT_GRATE_CHILD.
            // A card with a level and a different child level is therefore counted once under
            // each, and the rows can add up to more than the card total. A card whose level is in
            // neither column, or not in the dictionary, drops out through the inner join.
            return Query("SELECT G.GRATE_ID AS EVENT_GRATE, G.GRATE_TITLE_NAME, G.PARENT_ID, " + columns + StatisticCards.From(StatisticCards.All)
                + " JOIN EVENT_GRATE_DICT G ON G.GRATE_ID IN (A.EVENT_GRATE, A.EVENT_GRATE_CHILD) WHERE" + StatisticCards.Valid + " AND A.CARD_KIND IN (" + kinds + ")"
                + StatisticCards.State(cardState) + " " + StatisticCards.Where(sqlWhere, selectType)
                + " GROUP BY G.GRATE_ID, G.GRATE_TITLE_NAME, G.PARENT_ID ORDER BY G.GRATE_ID").Tables[0];
        }

        /// <summary>
        /// 按上报人职务的计数
        /// </summary>
        private DataTable Position(string columns, string kinds, string sqlWhere, string selectType, string cardState)
        {
            // The position id is cast to text and compared with REPORT_POSITION as text, so the
            // stored value must match exactly. Cards whose position matches no dictionary row are
            // dropped by the inner join and appear in no row.
            return Query("SELECT H.POSITION_ID AS REPORT_POSITION_ID, H.POSITION_NAME AS REPORT_POSITION, " + columns + StatisticCards.From(StatisticCards.All)
                + " JOIN PERSON_POSITION_DICT H ON CAST(H.POSITION_ID AS varchar) = A.REPORT_POSITION WHERE" + StatisticCards.Valid + " AND A.CARD_KIND IN (" + kinds + ")"
                + StatisticCards.State(cardState) + " " + StatisticCards.Where(sqlWhere, selectType)
                + " GROUP BY H.POSITION_ID, H.POSITION_NAME ORDER BY H.POSITION_ID").Tables[0];
        }

        /// <summary>
        /// 医疗、医技、护理的计数列（MedicalAndNurseType 为 2 时医技计入医疗），pageType 为 2 时为用药错误、用药临界差错
        /// </summary>
        private static string MedicalColumns(string pageType, string MedicalAndNurseType)
        {
            // pageType "2" returns before MedicalAndNurseType is read. Medication-error columns
            // are therefore the same whatever merge setting is passed.
            if (pageType == "2")
            {
                return StatisticCards.Count("MDECOUNT", "MDE") + ", " + StatisticCards.Count("CEECOUNT", "CEE");
            }
            // With pageType other than "2" and type "2", technician cards are folded into MECOUNT.
            // The result has two columns, MECOUNT over ME and MT, and NECOUNT, with no MTCOUNT.
            if (MedicalAndNurseType == "2")
            {
                return StatisticCards.Count("MECOUNT", "ME", "MT") + ", " + StatisticCards.Count("NECOUNT", "NE");
            }
            // Any other value, including null, keeps the three separate columns MECOUNT, MTCOUNT
            // and NECOUNT.
            return StatisticCards.Count("MECOUNT", "ME") + ", " + StatisticCards.Count("MTCOUNT", "MT") + ", " + StatisticCards.Count("NECOUNT", "NE");
        }

        private static string MedicalKinds(string pageType)
        {
            // The result is inserted verbatim into an SQL IN list, which is why each kind carries
            // its own quotes. Any pageType other than "2", null included, selects the three
            // medical, technician and nursing kinds.
            return pageType == "2" ? "'MDE','CEE'" : "'ME','MT','NE'";
        }

        private static string SusColumns(string SusType)
        {
            // SusType "2" gives one column counting both SM and ES cards. Anything else gives
            // SMCOUNT and ESCOUNT separately.
            return SusType == "2" ? StatisticCards.Count("SMCOUNT", "SM", "ES") : StatisticCards.Count("SMCOUNT", "SM") + ", " + StatisticCards.Count("ESCOUNT", "ES");
        }

        /// <summary>
        /// Written out with FILTER rather than built through StatisticCards.Count. Each column
        /// counts only rows of its own CARD_KIND, so applying it to all cards in Total still gives
        /// correct per-kind counts.
        /// </summary>
        private const string AdminColumns = "COUNT(*) FILTER (WHERE A.CARD_KIND = 'AL') AS ALCOUNT, COUNT(*) FILTER (WHERE A.CARD_KIND = 'PS') AS PSCOUNT,"
            + " COUNT(*) FILTER (WHERE A.CARD_KIND = 'OE') AS OECOUNT";

        #region 汇总

        public DataTable GetSummaryStatisticForMedicalAndNurse(string cardState, string selectType, string sqlWhere, string page_type, string MedicalAndNurseType)
        {
            return Total(MedicalColumns(page_type, MedicalAndNurseType), cardState, selectType, sqlWhere);
        }

        /// <summary>
        /// Shares the column choice and query shape with the plain method; the two differ only in
        /// the condition the caller passes.
        /// </summary>
        public DataTable GetSummaryStatisticForMedicalAndNurseTB(string cardState, string selectType, string sqlWhere, string page_type, string MedicalAndNurseType)
        {
            return Total(MedicalColumns(page_type, MedicalAndNurseType), cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticForAdminAdverse(string cardState, string selectType, string sqlWhere)
        {
            return Total(AdminColumns, cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticForAdminAdverseTb(string cardState, string selectType, string sqlWhere)
        {
            return Total(AdminColumns, cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticForDrug(string cardState, string selectType, string sqlWhere, string SelectAge)
        {
            // Suspect drugs are left-joined so sqlWhere can filter on D.DOSAGE_TYPE. A card with
            // several suspect drugs yields several joined rows, and COUNT(DISTINCT A.CARD_NO)
            // counts it once. Cards with no suspect drug stay in the count unless the condition
            // filters on D.
            return Query("SELECT COUNT(DISTINCT A.CARD_NO) AS DECOUNT" + StatisticCards.From(StatisticCards.Drug)
                + " LEFT JOIN DRUG_BAD_ACTION_USED_DRUG D ON D.CARD_ID = A.CARD_NO AND D.USED_DRUG_TYPE = '怀疑药品' WHERE" + StatisticCards.Valid
                + StatisticCards.State(cardState) + " " + StatisticCards.Where(sqlWhere, selectType)).Tables[0];
        }

        public DataTable GetSummaryStatisticForHospitalInfection(string cardState, string sqlWhere)
        {
            // selectType is fixed to "0", so the condition's date and department placeholders
            // always mean report date and reporting department.
            return Total(StatisticCards.Count("HICOUNT", "HI"), cardState, "0", sqlWhere);
        }

        public DataTable GetSummaryStatisticForSusMedical(string cardState, string selectType, string sqlWhere, string SusType)
        {
            return Total(SusColumns(SusType), cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticTranFustionReacte(string cardState, string selectType, string sqlWhere)
        {
            return Total(StatisticCards.Count("TFCOUNT", "TF"), cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticForOccupationalExposureInInfect(string cardState, string selectType, string sqlWhere)
        {
            return Total(StatisticCards.Count("OICCOUNT", "OIE"), cardState, selectType, sqlWhere);
        }

        public DataTable GetMenZhen(string cardState, string selectType, string sqlWhere)
        {
            return Total(StatisticCards.Count("OPBCOUNT", "OPB"), cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryComplaints(string cardState, string selectType, string sqlWhere)
        {
            return Total(StatisticCards.Count("CPECOUNT", "CPE"), cardState, selectType, sqlWhere);
        }

        public DataTable GetSummaryStatisticForCm(string cardState, string selectType, string sqlWhere)
        {
            return Total(StatisticCards.Count("CMCOUNT", "CM"), cardState, selectType, sqlWhere);
        }

        public DataTable GetHistorySummaryStatistic(string sqlwhere, string eventType, string statisticalDate, string cardState)
        {
            // The comparison is case-sensitive: only "Month" gives monthly buckets in YYYY-MM
            // form. Any other value, null included, gives yearly YYYY buckets.
            string period = statisticalDate == "Month" ? "TO_CHAR(A.REPORT_DATE, 'YYYY-MM')" : "TO_CHAR(A.REPORT_DATE, 'YYYY')";
            // eventType is bound as a parameter, with null turned into "", which disables the kind
            // filter. "ME,NE" becomes the array {ME,NE}, and CARD_KIND must equal one of its
            // elements. Spaces are kept, so "ME, NE" would look for " NE". ORDER BY 1 sorts the
            // bucket text, which for these formats is chronological. selectType is fixed to "0",
            // so the report date and reporting department apply.
            return Query("SELECT " + period + " AS STATISTICAL_DATE, COUNT(*) AS COUNTS" + StatisticCards.From(StatisticCards.All) + " WHERE" + StatisticCards.Valid
                + " AND (:eventType = '' OR A.CARD_KIND = ANY(string_to_array(:eventType, ',')))" + StatisticCards.State(cardState) + " " + StatisticCards.Where(sqlwhere, "0")
                + " GROUP BY " + period + " ORDER BY 1", P("eventType", eventType ?? "")).Tables[0];
        }

        #endregion

        #region 按科室

        public DataTable GetDeptStatisticForOCCUPATION(string sqlWhere, string selectType)
        {
            // An empty OverTimeDeal is passed here, while the _Deal variant passes the caller's
            // value. The two methods otherwise build the same query.
            return Dept(StatisticCards.Count("OICCOUNT", "OIE"), "'OIE'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticForOCCUPATION_Deal(string sqlWhere, string selectType, string OverTimeDeal)
        {
            return Dept(StatisticCards.Count("OICCOUNT", "OIE"), "'OIE'", sqlWhere, selectType, OverTimeDeal);
        }

        public DataTable GetDeptStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string EventTypeSc, string MedicalAndNurseType)
        {
            // Stays empty when no event type is given, so sqlWhere is used unchanged.
            string eventType = "";
            if (!string.IsNullOrEmpty(EventTypeSc))
            {
                // EventTypeSc may be either an EVENT_TYPE id or a type name. It is compared with
                // the id as text and also looked up by TYPE_NAME in the dictionary. Single quotes
                // are doubled so the value stays inside one SQL string literal.
                eventType = " AND (CAST(A.EVENT_TYPE AS varchar) = '" + EventTypeSc.Replace("'", "''") + "' OR A.EVENT_TYPE IN (SELECT TYPE_ID FROM EVENT_TYPE_DICT WHERE TYPE_NAME = '"
                    + EventTypeSc.Replace("'", "''") + "'))";
            }
            // The event-type clause is appended to the end of sqlWhere, so it only works if
            // sqlWhere ends where an AND condition can follow.
            return Dept(MedicalColumns(pageType, MedicalAndNurseType), MedicalKinds(pageType), sqlWhere + eventType, selectType, "");
        }

        public DataTable GetDeptStatisticForMedicalAndNurse_Deal(string sqlWhere, string pageType, string selectType, string OverTimeDeal, string MedicalAndNurseType)
        {
            return Dept(MedicalColumns(pageType, MedicalAndNurseType), MedicalKinds(pageType), sqlWhere, selectType, OverTimeDeal);
        }

        public DataTable GetDeptStatisticForAdminAdverse(string sqlWhere, string selectType)
        {
            return Dept(AdminColumns, "'AL','PS','OE'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticForAdminAdverse_Deal(string sqlWhere, string selectType, string OverTimeDeal)
        {
            return Dept(AdminColumns, "'AL','PS','OE'", sqlWhere, selectType, OverTimeDeal);
        }

        public DataTable GetDeptStatisticForDrug(string sqlWhere, string selectType)
        {
            return Dept(StatisticCards.Count("DECOUNT", "DE"), "'DE'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticForDrug_Deal(string sqlWhere, string selectType, string OverTimeDeal)
        {
            return Dept(StatisticCards.Count("DECOUNT", "DE"), "'DE'", sqlWhere, selectType, OverTimeDeal);
        }

        public DataTable GetDeptStatisticForSusMedical(string sqlWhere, string selectType, string SusType)
        {
            return Dept(SusColumns(SusType), "'SM','ES'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticForSusMedical_Deal(string sqlWhere, string selectType, string OverTimeDeal, string SusType)
        {
            return Dept(SusColumns(SusType), "'SM','ES'", sqlWhere, selectType, OverTimeDeal);
        }

        public DataTable GetDeptStatisticForHospitalInfection(string sqlWhere, string selectType)
        {
            return Dept(StatisticCards.Count("HICOUNT", "HI"), "'HI'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptComplaint(string sqlWhere, string selectType)
        {
            return Dept(StatisticCards.Count("CPEPATCOUNT", "CPE"), "'CPE'", sqlWhere, selectType, "");
        }

        public DataTable GetMenZhenDeptComplaints(string sqlWhere, string selectType)
        {
            return Dept(StatisticCards.Count("OPBPATCOUNT", "OPB"), "'OPB'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticTranFustionReacte(string sqlWhere, string selectType)
        {
            return Dept(StatisticCards.Count("TFCOUNT", "TF"), "'TF'", sqlWhere, selectType, "");
        }

        public DataTable GetDeptStatisticTranFustionReacte_Deal(string sqlWhere, string selectType, string OverTimeDeal)
        {
            return Dept(StatisticCards.Count("TFCOUNT", "TF"), "'TF'", sqlWhere, selectType, OverTimeDeal);
        }

        #endregion

        #region 按事件级别

        public DataTable GetEventGrateStatisticForOCCUPATION(string sqlWhere, string selectType, string cardState)
        {
            // Uses the OIECOUNT column name, while the department methods use OICCOUNT for the
            // same OIE kind.
            return Grate(StatisticCards.Count("OIECOUNT", "OIE"), "'OIE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string cardState, string MedicalAndNurseType)
        {
            // Both pageType and MedicalAndNurseType are forwarded, so the level rows carry the
            // same columns as the department rows for the same inputs.
            return Grate(MedicalColumns(pageType, MedicalAndNurseType), MedicalKinds(pageType), sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticForAdminAdverse(string sqlWhere, string selectType, string cardState)
        {
            return Grate(AdminColumns, "'AL','PS','OE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticForDrug(string sqlWhere, string selectType, string cardState)
        {
            return Grate(StatisticCards.Count("DECOUNT", "DE"), "'DE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticForSusMedical(string sqlWhere, string selectType, string cardState, string SusType)
        {
            // Both kinds are always selected. SusType only decides whether supply cards get their
            // own column.
            return Grate(SusColumns(SusType), "'SM','ES'", sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticForHospitalInfection(string sqlWhere, string selectType, string cardState)
        {
            return Grate(StatisticCards.Count("HICOUNT", "HI"), "'HI'", sqlWhere, selectType, cardState);
        }

        public DataTable GetEventGrateStatisticTranFustionReacte(string sqlWhere, string selectType, string cardState)
        {
            return Grate(StatisticCards.Count("TFCOUNT", "TF"), "'TF'", sqlWhere, selectType, cardState);
        }

        #endregion

        #region 按上报人职务

        public DataTable GetPositionStatisticForOCCUPATION(string sqlWhere, string selectType, string cardState)
        {
            return Position(StatisticCards.Count("OIECOUNT", "OIE"), "'OIE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetPositionStatisticForMedicalAndNurse(string sqlWhere, string pageType, string selectType, string cardState)
        {
            // Passes "2" as MedicalAndNurseType, which fixes the merge of technician cards into
            // MECOUNT for position counts.
            return Position(MedicalColumns(pageType, "2"), MedicalKinds(pageType), sqlWhere, selectType, cardState);
        }

        public DataTable GetPositionStatisticForAdminAdverse(string sqlWhere, string selectType, string cardState)
        {
            return Position(AdminColumns, "'AL','PS','OE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetPositionStatisticForDrug(string sqlWhere, string selectType, string cardState)
        {
            return Position(StatisticCards.Count("DECOUNT", "DE"), "'DE'", sqlWhere, selectType, cardState);
        }

        public DataTable GetPositionStatisticForSusMedical(string sqlWhere, string selectType, string cardState)
        {
            // Passes "2", so position rows always have a single SMCOUNT covering both device and
            // supply cards.
            return Position(SusColumns("2"), "'SM','ES'", sqlWhere, selectType, cardState);
        }

        public DataTable GetPositionStatisticTranFustionReacte(string sqlWhere, string selectType, string cardState)
        {
            return Position(StatisticCards.Count("TFCOUNT", "TF"), "'TF'", sqlWhere, selectType, cardState);
        }

        #endregion

        #region 按报告人

        //可疑医疗器械卡片：按报告人统计的条件用 REPORT_DAPT_ID、REPORT_DAPT_NAME 及 REPORT_CARD_STATE
        private const string SusCard = "(SELECT T.*, T.REPORT_DEPT_ID AS REPORT_DAPT_ID, T.REPORT_DEPT_NAME AS REPORT_DAPT_NAME, T.EXAMINE_VERIFY_RESULT AS REPORT_CARD_STATE"
            + " FROM SUS_MED_INS_BAD_EVT T) A ";

        /// <summary>
        /// Oracle 的 FROM 子查询可以不写别名（条件中流程记录的 ROW_NUMBER 子查询），PostgreSQL 要写
        /// </summary>
        private static string Report(string whereSql)
        {
            // A null whereSql becomes an empty string, so the query runs without conditions. The
            // leading space keeps the fragment from running into the table alias. Only the exact
            // text "FROM DATA_PROCESSING_LOG TT) WHERE" gets the R alias; a variant with different
            // spacing or case passes through unchanged.
            return " " + (whereSql ?? "").Replace("FROM DATA_PROCESSING_LOG TT) WHERE", "FROM DATA_PROCESSING_LOG TT) R WHERE");
        }

        /// <summary>
        /// Ⅰ～Ⅳ级事件数的四列
        /// </summary>
        private static string GrateColumns(string grate)
        {
            // Each level is cast to text before comparing with '1' to '4', so the same columns
            // work whether the level column is numeric or text. For example, EVENT_LEVEL 2 lands
            // in CASE_BLHGSJ. Levels outside 1 to 4 are counted in no column, though the reporter
            // still gets a row.
            return "COUNT(*) FILTER (WHERE CAST(" + grate + " AS varchar) = '1') AS CASE_JXSJ, COUNT(*) FILTER (WHERE CAST(" + grate + " AS varchar) = '2') AS CASE_BLHGSJ,"
                + " COUNT(*) FILTER (WHERE CAST(" + grate + " AS varchar) = '3') AS CASE_WZCHGSJ, COUNT(*) FILTER (WHERE CAST(" + grate + " AS varchar) = '4') AS CASE_LJCCSJ";
        }

        public DataTable GetSummaryStatisticForMedicalAndNurseByReport(string whereSql, string MedicalAndNurseType)
        {
            // Type "2" merges page types 1 and 11 into CASE_YLYJ and returns no CASE_YJ column.
            // Otherwise the two page types get separate columns.
            string medical = MedicalAndNurseType == "2"
                ? "COUNT(*) FILTER (WHERE ME.PAGE_TYPE IN (1,11)) AS CASE_YLYJ"
                : "COUNT(*) FILTER (WHERE ME.PAGE_TYPE = 1) AS CASE_YLYJ, COUNT(*) FILTER (WHERE ME.PAGE_TYPE = 11) AS CASE_YJ";
            // Rows whose PAGE_TYPE is none of 1, 11, 2, 8 or 9 still form groups. A reporter with
            // only such cards appears with every count at zero. Grouping includes department, so
            // one reporter in two departments gives two rows.
            return Query("SELECT ME.REPORT_DEPT_NAME AS DEPT_NAME, ME.REPORT_DEPT_ID, ME.REPORTER AS REPORT_NAME, ME.REPORT_USER_SYS_ID AS REPORT_USER_ID, " + medical + ","
                + " COUNT(*) FILTER (WHERE ME.PAGE_TYPE = 2) AS CASE_HL, COUNT(*) FILTER (WHERE ME.PAGE_TYPE = 8) AS CASE_YYCC, COUNT(*) FILTER (WHERE ME.PAGE_TYPE = 9) AS CASE_YLLJCC"
                + " FROM MEDICAL_ADVERSE_EVENT ME" + Report(whereSql) + " GROUP BY ME.REPORT_DEPT_NAME, ME.REPORT_DEPT_ID, ME.REPORTER, ME.REPORT_USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForAdminAdverseByReport(string whereSql)
        {
            // Only ADVERSE_EVENT_TYPE 3 and 4 are counted. Reporters with other types appear with
            // zero counts.
            return Query("SELECT AD.REPORT_DEPT_NAME AS DEPT_NAME, AD.REPORT_DEPT_ID, AD.REPORTER AS REPORT_NAME, AD.USER_SYS_ID AS REPORT_USER_ID,"
                + " COUNT(*) FILTER (WHERE AD.ADVERSE_EVENT_TYPE = 3) AS CASE_XZHQ, COUNT(*) FILTER (WHERE AD.ADVERSE_EVENT_TYPE = 4) AS CASE_ZA"
                + " FROM ADMIN_ADVERSE_EVENT AD" + Report(whereSql) + " GROUP BY AD.REPORT_DEPT_NAME, AD.REPORT_DEPT_ID, AD.REPORTER, AD.USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForDrugByReport(string whereSql)
        {
            // Grouping and output use DEPT_ID rather than REPORT_DEPT_ID, so callers reading the
            // department id must use that name.
            return Query("SELECT B.DEPT_NAME, B.DEPT_ID, B.REPORTER_NAME AS REPORT_NAME, B.USER_SYS_ID AS REPORT_USER_ID, COUNT(*) AS CASE_DRUG"
                + " FROM DRUG_BAD_ACTION B" + Report(whereSql) + " GROUP BY B.DEPT_NAME, B.DEPT_ID, B.REPORTER_NAME, B.USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForSusMedicalByReport(string whereSql, string SusType)
        {
            // IS DISTINCT FROM 2 counts a null PAGE_TYPE as a device card. A plain inequality
            // would drop those rows from both columns.
            string columns = SusType == "2"
                ? "COUNT(*) AS CASE_SUS"
                : "COUNT(*) FILTER (WHERE A.PAGE_TYPE IS DISTINCT FROM 2) AS CASE_SUS, COUNT(*) FILTER (WHERE A.PAGE_TYPE = 2) AS CASE_ES";
            // Groups by the renamed REPORT_DAPT_ID, which the derived table copies from
            // REPORT_DEPT_ID, so the grouping is the same as by the original column.
            return Query("SELECT A.REPORT_DEPT_NAME AS DEPT_NAME, A.REPORT_DAPT_ID, A.REPORTER AS REPORT_NAME, A.REPORTER_USER_ID AS REPORT_USER_ID, " + columns
                + " FROM " + SusCard + Report(whereSql) + " GROUP BY A.REPORT_DEPT_NAME, A.REPORT_DAPT_ID, A.REPORTER, A.REPORTER_USER_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticTranFustionReacteByReport(string whereSql)
        {
            // Reporter columns come from the CLINICAL_ fields and are renamed to the common
            // DEPT_NAME, REPORT_DEPT_ID, REPORT_NAME and REPORT_USER_ID names.
            return Query("SELECT A.CLINICAL_REPORT_DEPT_NAME AS DEPT_NAME, A.CLINICAL_REPORT_DEPT_ID AS REPORT_DEPT_ID, A.CLINICAL_REPORTER AS REPORT_NAME,"
                + " A.CLINICAL_REPORT_USER_SYS_ID AS REPORT_USER_ID, COUNT(*) AS CASE_SX FROM ADVERSE_TRANSFUSION_REACTER A" + Report(whereSql)
                + " GROUP BY A.CLINICAL_REPORT_DEPT_NAME, A.CLINICAL_REPORT_DEPT_ID, A.CLINICAL_REPORTER, A.CLINICAL_REPORT_USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForOccupationalExposureInInfectByReport(string whereSql)
        {
            // The query already contains a WHERE clause that excludes states 10 and 30, so a
            // non-empty whereSql must continue it, for example starting with AND.
            return Query("SELECT A.REPORTR_DEPT_NAME AS DEPT_NAME, A.REPORTR_DEPT_ID, A.REPORTR_NAME AS REPORT_NAME, A.REPORTER_USER_ID AS REPORT_USER_ID, COUNT(*) AS CASE_OCCU"
                + " FROM OCCUPATION_IN_INFECT A WHERE A.REPORT_CARD_STATE NOT IN (10, 30)" + Report(whereSql)
                + " GROUP BY A.REPORTR_DEPT_NAME, A.REPORTR_DEPT_ID, A.REPORTR_NAME, A.REPORTER_USER_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForMedicalAndNurseEventGrateByReport(string whereSql)
        {
            // The department id is left out of both select and grouping here, so rows split only
            // by department name and reporter.
            return Query("SELECT ME.REPORT_DEPT_NAME AS DEPT_NAME, ME.REPORTER AS REPORT_NAME, ME.REPORT_USER_SYS_ID AS REPORT_USER_ID, " + GrateColumns("ME.EVENT_GRATE")
                + " FROM MEDICAL_ADVERSE_EVENT ME" + Report(whereSql) + " GROUP BY ME.REPORT_DEPT_NAME, ME.REPORTER, ME.REPORT_USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForAdminAdverseEventGrateByReport(string whereSql)
        {
            // Admin levels are read from EVENT_LEVEL; the other card types use EVENT_GRATE.
            return Query("SELECT AD.REPORT_DEPT_NAME AS DEPT_NAME, AD.REPORTER AS REPORT_NAME, AD.USER_SYS_ID AS REPORT_USER_ID, " + GrateColumns("AD.EVENT_LEVEL")
                + " FROM ADMIN_ADVERSE_EVENT AD" + Report(whereSql) + " GROUP BY AD.REPORT_DEPT_NAME, AD.REPORTER, AD.USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForDrugEventGrateByReport(string whereSql)
        {
            return Query("SELECT B.DEPT_NAME, B.REPORTER_NAME AS REPORT_NAME, B.USER_SYS_ID AS REPORT_USER_ID, " + GrateColumns("B.EVENT_GRATE")
                + " FROM DRUG_BAD_ACTION B" + Report(whereSql) + " GROUP BY B.DEPT_NAME, B.REPORTER_NAME, B.USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForSusMedicalEventGrateByReport(string whereSql)
        {
            // Reads the same aliased derived table as the device per-reporter count, so the same
            // condition text can be reused.
            return Query("SELECT A.REPORT_DEPT_NAME AS DEPT_NAME, A.REPORTER AS REPORT_NAME, A.REPORTER_USER_ID AS REPORT_USER_ID, " + GrateColumns("A.EVENT_GRATE")
                + " FROM " + SusCard + Report(whereSql) + " GROUP BY A.REPORT_DEPT_NAME, A.REPORTER, A.REPORTER_USER_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticTranFustionReacteEventGrateByReport(string whereSql)
        {
            // Cancelled rows and states 10 and 30 are excluded before whereSql, which must
            // therefore continue the existing WHERE clause.
            return Query("SELECT A.CLINICAL_REPORT_DEPT_NAME AS DEPT_NAME, A.CLINICAL_REPORTER AS REPORT_NAME, A.CLINICAL_REPORT_USER_SYS_ID AS REPORT_USER_ID, " + GrateColumns("A.EVENT_GRATE")
                + " FROM ADVERSE_TRANSFUSION_REACTER A WHERE A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30)" + Report(whereSql)
                + " GROUP BY A.CLINICAL_REPORT_DEPT_NAME, A.CLINICAL_REPORTER, A.CLINICAL_REPORT_USER_SYS_ID").Tables[0];
        }

        public DataTable GetSummaryStatisticForOccupationalExposureInInfectEventGrateByReport(string whereSql)
        {
            // As in the occupational per-reporter count, states 10 and 30 are excluded and
            // whereSql is appended after that fixed WHERE.
            return Query("SELECT A.REPORTR_DEPT_NAME AS DEPT_NAME, A.REPORTR_NAME AS REPORT_NAME, A.REPORTER_USER_ID AS REPORT_USER_ID, " + GrateColumns("A.EVENT_GRATE")
                + " FROM OCCUPATION_IN_INFECT A WHERE A.REPORT_CARD_STATE NOT IN (10, 30)" + Report(whereSql)
                + " GROUP BY A.REPORTR_DEPT_NAME, A.REPORTR_NAME, A.REPORTER_USER_ID").Tables[0];
        }

        #endregion

        public DataTable SummaryStatisEventSecond()
        {
            // Has no caller condition and no state filter beyond the validity filter. Departments
            // with equal counts are ordered by department id, so the order is stable.
            return Query("SELECT A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, COUNT(*) AS COUNTS" + StatisticCards.From(StatisticCards.All) + " WHERE" + StatisticCards.Valid
                + " GROUP BY A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME ORDER BY COUNT(*) DESC, A.REPORT_DEPT_ID").Tables[0];
        }

        public DataTable GetDeptEventTypeSummaryStatistic(string strWhere)
        {
            // The inner join on EVENT_TYPE_PARENT_ID drops cards whose parent type is missing from
            // the dictionary. Grouping by type and department name gives one row per pair. For
            // example, two departments reporting under the same parent type give two rows with
            // that TYPE_ID.
            return Query("SELECT G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID, COUNT(*) AS MECOUNT, A.REPORT_DEPT_NAME FROM MEDICAL_ADVERSE_EVENT A"
                + " JOIN EVENT_TYPE_DICT G ON G.TYPE_ID = A.EVENT_TYPE_PARENT_ID" + ProcessLogJoin.L("A.CARD_NO") + " WHERE" + StatisticCards.Valid
                + " " + StatisticCards.Where(strWhere, "0") + " GROUP BY G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID, A.REPORT_DEPT_NAME ORDER BY G.TYPE_ID, A.REPORT_DEPT_NAME").Tables[0];
        }

        /// <summary>
        /// 分类明细卡的数量，卡片按指向它的护理卡片（MEDICAL_ADVERSE_EVENT）的上报日期、上报科室
        /// </summary>
        private DataTable DeptByArr(string reportCardType, string strWhere)
        {
            // Detail cards are counted through the medical card that points at them, so dates,
            // departments and validity come from that card. If several medical cards point at the
            // same detail card, it is counted once for each. The type is bound as a parameter.
            DataTable dt = Query("SELECT A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, COUNT(*) AS NEACOUNT FROM NURSE_EVENT_ARR N"
                + " JOIN MEDICAL_ADVERSE_EVENT A ON A.NURSE_EVENT_CHILD_CARD_NO = N.CARD_NO" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE N.CANCEL_DATA = 0 AND N.REPORT_CARD_TYPE = :type AND" + StatisticCards.Valid + " " + StatisticCards.Where(strWhere, "0")
                + " GROUP BY A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME ORDER BY A.REPORT_DEPT_ID", P("type", reportCardType)).Tables[0];
            // The query always names the count column NEACOUNT, so this lookup finds it. Type "3",
            // for example, returns NEACOUNT3.
            dt.Columns["NEACOUNT"].ColumnName = "NEACOUNT" + reportCardType;
            return dt;
        }

        public DataTable GetDeptSummaryStatisticByArr(string strWhere)
        {
            // Type 1 keeps the same naming rule, so its column is NEACOUNT1.
            return DeptByArr("1", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr2(string strWhere)
        {
            return DeptByArr("2", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr3(string strWhere)
        {
            return DeptByArr("3", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr4(string strWhere)
        {
            return DeptByArr("4", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr5(string strWhere)
        {
            return DeptByArr("5", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr6(string strWhere)
        {
            return DeptByArr("6", strWhere);
        }

        public DataTable GetDeptSummaryStatisticByArr7(string strWhere)
        {
            return DeptByArr("7", strWhere);
        }
    }
}
