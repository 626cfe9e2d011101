/*
 * Builds the detail statistics tables for adverse-event report cards: grouped counts by event
 * type, nurse level, suspected drug, route or reporter, complaint and outpatient type, event
 * level, event cause and fall attributes. It also produces per-quarter, per-month and per-year
 * nursing card counts and the rows of the quarterly nursing analysis report. Most queries combine
 * a card source, the shared StatisticCards.Valid condition, ProcessLogJoin joins and the caller's
 * strWhere passed through StatisticCards.Where with selectType, so caller conditions must use the
 * aliases A, L and X. The quarterly report methods take no strWhere and bind only a year and a
 * quarter.
 */
using System.Data;
using ZYDAL.SummaryStatistics;
using ZYHISDAL;

namespace ZYDAL.DetailStatisticForCard
{
    /// <summary>
    /// 各类报告卡的明细统计（作废的、暂存的不计）；strWhere 中的 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0 或空时为上报日期、上报科室，
    /// 否则为流程记录的处理日期、责任科室（没有 selectType 的按上报日期、上报科室），L、X 为流程记录（见 ProcessLogJoin）
    /// </summary>
    public interface IDetailStatisticForCard
    {
        /// <summary>
        /// 医护卡片（A 为 MEDICAL_ADVERSE_EVENT，条件可用 PAGE_TYPE、EVENT_GRATE、REPORT_CARD_STATE）按一级事件类型：TYPE_ID、TYPE_NAME、PARENT_ID、MECOUNT，多的在前
        /// </summary>
        DataTable GetMeidcalAndNurseDataByEventType(string strWhere, string selectType, string NurseSearchType, string NurseTypeProcess);

        /// <summary>
        /// 医护卡片按事件类型（一级 EVENT_TYPE_PARENT_ID 及二级 EVENT_TYPE_CHILD，G 为 EVENT_TYPE_DICT）：TYPE_ID、TYPE_NAME、PARENT_ID、MECOUNT
        /// </summary>
        DataTable GetMedicalAndNurseDataByDetailEventType(string strWhere, string selectType);

        /// <summary>
        /// 护理卡片按当事护士的层级（MEDICAL_ADVERSE_EVENT_PERSON.NRSELEVENT）：NURSELEVENT、PARENT_ID（0）、MECOUNT
        /// </summary>
        DataTable GetNurseLevenData(string strWhere);

        /// <summary>
        /// 药物不良反应卡片（A，见 StatisticCards.Drug）按怀疑药品（D）的通用名：DRUG_NAME、COUNTS；SelectDrug 为药品名（含），年龄段的条件已在 strWhere 中
        /// </summary>
        DataTable GetDrugStatisticDataByDrug(string strWhere, string selectType, string SelectAge, string SelectDrug);

        /// <summary>
        /// 药物不良反应卡片（A）、怀疑药品（B）、卡片（M）：StatisticalType 为 1 时按药品通用名（selectType 为药品名，含，按上报日期），
        /// 2 时按给药途径（B.DOSAGE_TYPE），3 时按报告人职业（M.REPORTER_PROFESSION）和报告类型（REPORT_TYPE）；STATISTICAL_NAME、（REPORT_TYPE、）COUNTS
        /// </summary>
        DataTable GetStatisticalTypeList(string strWhere, string StatisticalType, string selectType);

        /// <summary>
        /// 投诉卡片（A 为 COMPLAINT_EVENT）按投诉类型：EVENT_TYPE、COUNTS
        /// </summary>
        DataTable GetComPlaintAnaly(string strWhere, string selectType);

        /// <summary>
        /// 门诊卡片（A 为 OUT_PATIENT_BADEVENT）按事件类型：EVENT_TYPE、COUNTS
        /// </summary>
        DataTable GetOutPatientBadEvent(string strWhere, string selectType);

        /// <summary>
        /// 一类卡片（a）按一级事件级别：GRATE_TITLE_NAME、COUNTS，每个级别一行；eventType 为 医疗医技、护理不良（MEDICAL_ADVERSE_EVENT）、行政后勤、治安事件（ADMIN_ADVERSE_EVENT）、
        /// 医疗器械（SUS_MED_INS_BAD_EVT）、药物不良（DRUG_BAD_ACTION）、输血不良（ADVERSE_TRANSFUSION_REACTER）、医院感染（HOSPITAL_INFECTION_MODEL，REPORT_DATE 为其上报日期）
        /// </summary>
        DataTable GetEventLevelStatic(string strWhere, string eventType);

        #region 护理卡片（A 为 MEDICAL_ADVERSE_EVENT，PAGE_TYPE 2）按季度、月、年的数量，一行；EventTypeSc 为事件类型（编号或名称，空为不限）

        /// <summary>
        /// 第一至四季度：FIRSTQUARTERCOUNT、SECONDQUARTERCOUNT、THIRDQUARTERCOUNT、FOURQUARTERCOUNT
        /// </summary>
        DataTable GetNurseFirstQuarterData(string strWhere, string EventTypeSc);
        DataTable GetNurseSecondQuarterData(string strWhere, string EventTypeSc);
        DataTable GetNurseThirdQuarterData(string strWhere, string EventTypeSc);
        DataTable GetNurseFourQuarterData(string strWhere, string EventTypeSc);

        /// <summary>
        /// quarterYear 前年、去年、当年：BEFORELASTYEARCOUNT、LASTYEARCOUNT、THISYEARCOUNT（strWhere 只有当年的条件，不用）
        /// </summary>
        DataTable GetNurseBeforeLastYearData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseLastYearData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseThisYearData(string strWhere, string quarterYear, string EventTypeSc);

        /// <summary>
        /// 一至十二月（年的条件在 strWhere 中）：JANCOUNT、FEBCOUNT、MARCOUNT、APRCOUNT、MAYCOUNT、JUNCOUNT、JULCOUNT、AUGCOUNT、SEPTCOUNT、OCTCOUNT、NOVCOUNT、DECCOUNT
        /// </summary>
        DataTable GetNurseJanuaryData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseFebruaryData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseMarchData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseAprilData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseMayData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseJuneData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseJulyData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseAugustData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseSeptemberData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseOctoberData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseNovemberData(string strWhere, string quarterYear, string EventTypeSc);
        DataTable GetNurseDecemberData(string strWhere, string quarterYear, string EventTypeSc);

        #endregion

        /// <summary>
        /// 卡片（A，见 StatisticCards.All）的事件原因（MEDICAL_EVENT_CASE，C 为 EVENT_CASE_DICT，卡片计入其一级原因及所选的二级原因）：CASE_ID、CASE_NAME、PARENT_ID、ECCOUNT；
        /// CardType 为卡号前缀（逗号分隔，空为全部），flag 为 1 时只统计一级原因，FcCardTypeChild 为护理卡片所带分类明细卡的卡号前缀（空为不限）
        /// </summary>
        DataTable GetEventCauseData(string strWhere, string CardType, string CardState, string flag, string FcCardTypeChild);

        /// <summary>
        /// 跌倒坠床卡片（A 为 FALL_EVENT_NEW，REPORT_DEPT_ID 为其上报科室）按 FiveYuanType（POSITION 跌倒地点、LEVEL 伤害级别、PERMANENT 伤害程度）：TYPE_NAME、COUNTS
        /// </summary>
        DataTable GetFiveYuanFallDropOfBedListType(string FiveYuanType, string StrWhere, string selectType);

        #region 护理不良事件季度分析报告：quarterYear 年第 quarter 季度上报的护理卡片、跌倒坠床卡片（FALL_EVENT_NEW），str 为报告名称

        /// <summary>
        /// 护理卡片：REPORT_DEPT_NAME、REPORTER、EVENT_DATE、TYPE_NAME、TYPE_NAME_CHILD、EVENT_TYPE_OTHER、GRATE_TITLE_NAME
        /// </summary>
        DataTable GetAnalysisReportData(string quarterYear, string quarter, string str);

        /// <summary>
        /// 按一级事件类型：TYPE_NAME、COUNTS，多的在前
        /// </summary>
        DataTable GetNurseEventTye(string quarterYear, string quarter, string str);

        /// <summary>
        /// 按上报科室：REPORT_DEPT_NAME、COUNTS，多的在前
        /// </summary>
        DataTable GetNurseDeptType(string quarterYear, string quarter, string str);

        /// <summary>
        /// 按一级事件级别：GRATE_TITLE_NAME、NECOUNT，每个级别一行
        /// </summary>
        DataTable GetGrateType(string quarterYear, string quarter, string str);

        /// <summary>
        /// 跌倒坠床按跌倒地点：FALL_PLACE、COUNTS；按上报科室：REPORT_DEPT_NAME、COUNTS；按伤害级别：INJURY_LEVEL、COUNTS，多的在前
        /// </summary>
        DataTable GetFallEvnetPlace(string quarterYear, string quarter, string str);
        DataTable GetFallEvnetDept(string quarterYear, string quarter, string str);
        DataTable GetFallEvnetInjury(string quarterYear, string quarter, string str);

        #endregion
    }

    /// <summary>
    /// NurseCards limits MEDICAL_ADVERSE_EVENT to PAGE_TYPE 2 and already opens the WHERE clause,
    /// so anything appended after it must start with AND. Quarter compares TO_CHAR text, so :year
    /// must be four digits and :quarter a single digit 1 to 4 as text, for example "3" and not
    /// "03".
    /// </summary>
    public class DetailStatisticForCardDAL : AbstractDAL, IDetailStatisticForCard
    {
        //护理卡片
        private const string NurseCards = " FROM MEDICAL_ADVERSE_EVENT A WHERE A.PAGE_TYPE = 2 AND" + StatisticCards.Valid;

        //某年某季度
        private const string Quarter = " AND TO_CHAR(A.REPORT_DATE, 'YYYY') = :year AND TO_CHAR(A.REPORT_DATE, 'Q') = :quarter";

        /// <summary>
        /// Exposes REPORT_DEPT_CODE under the name REPORT_DEPT_ID, so shared conditions that name
        /// A.REPORT_DEPT_ID also work on fall cards.
        /// </summary>
        private const string FallCards = "(SELECT T.*, T.REPORT_DEPT_CODE AS REPORT_DEPT_ID FROM FALL_EVENT_NEW T) A";

        /// <summary>
        /// 事件类型条件：EVENT_TYPE_DICT 的编号或名称
        /// </summary>
        private static string EventType(string EventTypeSc)
        {
            // Null or empty means no event-type restriction.
            if (string.IsNullOrEmpty(EventTypeSc))
            {
                return "";
            }
            // Single quotes are doubled because this condition is built as literal SQL text rather
            // than bound.
            string type = EventTypeSc.Replace("'", "''");
            // Matches the parent type either by its number written as text or by the ids of types
            // with exactly that name. For example, "5" matches EVENT_TYPE_PARENT_ID 5, and a type
            // name matches every id that carries it.
            return " AND (CAST(A.EVENT_TYPE_PARENT_ID AS varchar) = '" + type + "' OR A.EVENT_TYPE_PARENT_ID IN (SELECT TYPE_ID FROM EVENT_TYPE_DICT WHERE TYPE_NAME = '" + type + "'))";
        }

        public DataTable GetMeidcalAndNurseDataByEventType(string strWhere, string selectType, string NurseSearchType, string NurseTypeProcess)
        {
            // The inner join leaves out cards whose EVENT_TYPE_PARENT_ID has no EVENT_TYPE_DICT
            // row. COUNT(*) counts joined rows, so extra process-log rows for a card raise its
            // type's count. Ties are ordered by TYPE_ID.
            return Query("SELECT G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID, COUNT(*) AS MECOUNT FROM MEDICAL_ADVERSE_EVENT A JOIN EVENT_TYPE_DICT G ON G.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE" + StatisticCards.Valid + " " + StatisticCards.Where(strWhere, selectType)
                + " GROUP BY G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID ORDER BY COUNT(*) DESC, G.TYPE_ID").Tables[0];
        }

        public DataTable GetMedicalAndNurseDataByDetailEventType(string strWhere, string selectType)
        {
            // A card joins every dictionary type that is its parent or appears in the
            // comma-separated EVENT_TYPE_CHILD. A card with parent 3 and children "5,7" therefore
            // adds one to types 3, 5 and 7. COUNT(DISTINCT CARD_NO) keeps that at one per type,
            // however many joined rows repeat the card.
            return Query("SELECT G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID, COUNT(DISTINCT A.CARD_NO) AS MECOUNT FROM MEDICAL_ADVERSE_EVENT A"
                + " JOIN EVENT_TYPE_DICT G ON (G.TYPE_ID = A.EVENT_TYPE_PARENT_ID OR CAST(G.TYPE_ID AS varchar) = ANY(string_to_array(A.EVENT_TYPE_CHILD, ',')))"
                + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE" + StatisticCards.Valid + " " + StatisticCards.Where(strWhere, selectType)
                + " GROUP BY G.TYPE_ID, G.TYPE_NAME, G.PARENT_ID ORDER BY G.TYPE_ID").Tables[0];
        }

        public DataTable GetNurseLevenData(string strWhere)
        {
            // A card with several persons of one level counts once for that level, but it counts
            // once for each distinct level among them. Empty levels are excluded, and NULL levels
            // also fail <> ''. strWhere always goes through StatisticCards.Where with selectType
            // "0".
            return Query("SELECT P.NRSELEVENT AS NURSELEVENT, '0' AS PARENT_ID, COUNT(DISTINCT A.CARD_NO) AS MECOUNT FROM MEDICAL_ADVERSE_EVENT A"
                + " JOIN MEDICAL_ADVERSE_EVENT_PERSON P ON P.MEDICAL_CARD_NO = A.CARD_NO" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE A.PAGE_TYPE = 2 AND P.NRSELEVENT <> '' AND" + StatisticCards.Valid + " " + StatisticCards.Where(strWhere, "0")
                + " GROUP BY P.NRSELEVENT ORDER BY P.NRSELEVENT").Tables[0];
        }

        public DataTable GetDrugStatisticDataByDrug(string strWhere, string selectType, string SelectAge, string SelectDrug)
        {
            // Only suspected-drug rows count. A null SelectDrug becomes "", turning the LIKE into
            // '%%', which matches every non-null generic name. Each card counts once per drug
            // name; the most-reported names come first, with ties ordered by name.
            return Query("SELECT D.GENERIC_NAME AS DRUG_NAME, COUNT(DISTINCT A.CARD_NO) AS COUNTS FROM (" + StatisticCards.Drug + ") A"
                + " JOIN DRUG_BAD_ACTION_USED_DRUG D ON D.CARD_ID = A.CARD_NO AND D.USED_DRUG_TYPE = '怀疑药品'" + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE" + StatisticCards.Valid + " AND D.GENERIC_NAME LIKE '%' || :drug || '%' " + StatisticCards.Where(strWhere, selectType)
                + " GROUP BY D.GENERIC_NAME ORDER BY COUNT(DISTINCT A.CARD_NO) DESC, D.GENERIC_NAME", P("drug", SelectDrug ?? "")).Tables[0];
        }

        public DataTable GetStatisticalTypeList(string strWhere, string StatisticalType, string selectType)
        {
            string drug = "";
            string group = "B.GENERIC_NAME";
            // Any StatisticalType other than "1", "2" or "3", including null, keeps the defaults:
            // grouping by generic name with no drug-name filter.
            if (StatisticalType == "1")
            {
                // For type "1", selectType carries the drug name. It is moved into the bound drug
                // filter and replaced with "0" before StatisticCards.Where sees it.
                drug = selectType ?? "";
                selectType = "0";
            }
            else if (StatisticalType == "2")
            {
                group = "B.DOSAGE_TYPE";
            }
            else if (StatisticalType == "3")
            {
                group = "M.REPORTER_PROFESSION, M.REPORT_TYPE";
            }
            // Type 3 groups by two columns, so both are selected: profession as STATISTICAL_NAME
            // and REPORT_TYPE as its own column. The other types alias their single group column.
            string columns = StatisticalType == "3" ? "M.REPORTER_PROFESSION AS STATISTICAL_NAME, M.REPORT_TYPE" : group + " AS STATISTICAL_NAME";
            // B and M both join on CARD_ID. COUNT(DISTINCT A.CARD_NO) keeps a card at one per
            // group even when several suspected drugs multiply its rows. With drug "" the LIKE
            // still requires a non-null generic name, so drug rows without one are left out for
            // every type.
            return Query("SELECT " + columns + ", COUNT(DISTINCT A.CARD_NO) AS COUNTS FROM (" + StatisticCards.Drug + ") A"
                + " JOIN DRUG_BAD_ACTION_USED_DRUG B ON B.CARD_ID = A.CARD_NO AND B.USED_DRUG_TYPE = '怀疑药品' JOIN DRUG_BAD_ACTION M ON M.CARD_ID = A.CARD_NO"
                + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE" + StatisticCards.Valid + " AND B.GENERIC_NAME LIKE '%' || :drug || '%' "
                + StatisticCards.Where(strWhere, selectType) + " GROUP BY " + group + " ORDER BY COUNT(DISTINCT A.CARD_NO) DESC", P("drug", drug)).Tables[0];
        }

        /// <summary>
        /// 投诉、门诊卡片按事件类型
        /// </summary>
        private DataTable EventTypeCount(string table, string strWhere, string selectType)
        {
            // table is spliced into the SQL and comes only from the two fixed names below. Counts
            // are per EVENT_TYPE value, with the largest first and ties ordered by type.
            return Query("SELECT A.EVENT_TYPE, COUNT(*) AS COUNTS FROM " + table + " A" + ProcessLogJoin.L("A.CARD_NO") + " WHERE" + StatisticCards.Valid
                + " " + StatisticCards.Where(strWhere, selectType) + " GROUP BY A.EVENT_TYPE ORDER BY COUNT(*) DESC, A.EVENT_TYPE").Tables[0];
        }

        public DataTable GetComPlaintAnaly(string strWhere, string selectType)
        {
            return EventTypeCount("COMPLAINT_EVENT", strWhere, selectType);
        }

        public DataTable GetOutPatientBadEvent(string strWhere, string selectType)
        {
            return EventTypeCount("OUT_PATIENT_BADEVENT", strWhere, selectType);
        }

        public DataTable GetEventLevelStatic(string strWhere, string eventType)
        {
            // Default source for 医疗医技, 护理不良 and any other eventType value, including null:
            // MEDICAL_ADVERSE_EVENT without cancelled cards or states 10 and 30.
            string cards = "MEDICAL_ADVERSE_EVENT a WHERE a.CANCEL_DATA = 0 AND a.REPORT_CARD_STATE NOT IN (10, 30)";
            // Every source reads the level from EVENT_GRATE except 行政后勤 and 治安事件, which use
            // EVENT_LEVEL.
            string grate = "EVENT_GRATE";
            switch (eventType)
            {
                case "行政后勤":
                case "治安事件":
                    cards = "ADMIN_ADVERSE_EVENT a WHERE a.CANCEL_DATA = 0 AND a.CARD_TYPE NOT IN (10, 30)";
                    grate = "EVENT_LEVEL";
                    break;
                case "医疗器械":
                    cards = "SUS_MED_INS_BAD_EVT a WHERE a.CANCEL_DATA = 0 AND a.EXAMINE_VERIFY_RESULT NOT IN (10, 30)";
                    break;
                case "药物不良":
                    cards = "DRUG_BAD_ACTION a WHERE a.CANCEL_DATA = 0 AND a.EXAMINE_VERIFY_RESULT NOT IN (10, 30)";
                    break;
                case "输血不良":
                    cards = "ADVERSE_TRANSFUSION_REACTER a WHERE a.CANCEL_DATA = 0 AND a.REPORT_CARD_STATE NOT IN (10, 30)";
                    break;
                case "医院感染":
                    // REPORT_DATA is exposed as REPORT_DATE so that date conditions written for
                    // the other sources also fit infection cards.
                    cards = "(SELECT T.*, T.REPORT_DATA AS REPORT_DATE FROM HOSPITAL_INFECTION_MODEL T) a WHERE a.CANCEL_DATA = 0 AND a.CARD_TYPE NOT IN (10, 30)";
                    break;
            }
            // strWhere is appended after the source's own WHERE, so it must be empty or start with
            // AND and use the alias a. Starting from EVENT_GRATE_DICT with a LEFT JOIN keeps every
            // valid first-level level, and COUNT(a.CARD_NO) gives 0 where no card matches.
            return Query("SELECT G.GRATE_TITLE_NAME, COUNT(a.CARD_NO) AS COUNTS FROM EVENT_GRATE_DICT G LEFT JOIN (SELECT a.CARD_NO, a." + grate + " AS GRATE FROM " + cards
                + " " + strWhere + ") a ON a.GRATE = G.GRATE_ID WHERE G.PARENT_ID = 0 AND G.FLAG_INVALID = 0 GROUP BY G.GRATE_ID, G.GRATE_TITLE_NAME, G.ORDER_NO ORDER BY G.ORDER_NO").Tables[0];
        }

        #region 护理卡片按季度、月、年

        /// <summary>
        /// 护理卡片的数量，一行，列名为 name
        /// </summary>
        private DataTable NurseCount(string name, string strWhere, string EventTypeSc, string period, params Npgsql.NpgsqlParameter[] parameters)
        {
            // Fragments are joined in the order NurseCards, strWhere, event-type condition,
            // period, so strWhere must be empty or begin with AND. The parameters are passed on
            // only for the :year placeholder that YearCount adds.
            return Query("SELECT COUNT(*) AS " + name + NurseCards + " " + strWhere + EventType(EventTypeSc) + period, parameters).Tables[0];
        }

        private DataTable QuarterCount(string name, int quarter, string strWhere, string EventTypeSc)
        {
            // quarter is an int, so only digits are concatenated. For example, 2 counts reports
            // with REPORT_DATE in April to June.
            return NurseCount(name, strWhere, EventTypeSc, " AND EXTRACT(QUARTER FROM A.REPORT_DATE) = " + quarter);
        }

        private DataTable MonthCount(string name, int month, string strWhere, string EventTypeSc)
        {
            // month 1 to 12 is compared with EXTRACT(MONTH). The year comes only from strWhere;
            // without it, every year is counted.
            return NurseCount(name, strWhere, EventTypeSc, " AND EXTRACT(MONTH FROM A.REPORT_DATE) = " + month);
        }

        private DataTable YearCount(string name, int yearsBefore, string quarterYear, string EventTypeSc)
        {
            // Takes no strWhere and binds quarterYear as text cast to integer, so a non-numeric
            // year makes the query fail. For a year Y, yearsBefore 2 counts reports whose year is
            // Y − 2.
            return NurseCount(name, "", EventTypeSc, " AND EXTRACT(YEAR FROM A.REPORT_DATE) = CAST(:year AS integer) - " + yearsBefore, P("year", quarterYear));
        }

        public DataTable GetNurseFirstQuarterData(string strWhere, string EventTypeSc)
        {
            // Quarter 1 covers reports dated January to March.
            return QuarterCount("FIRSTQUARTERCOUNT", 1, strWhere, EventTypeSc);
        }

        public DataTable GetNurseSecondQuarterData(string strWhere, string EventTypeSc)
        {
            return QuarterCount("SECONDQUARTERCOUNT", 2, strWhere, EventTypeSc);
        }

        public DataTable GetNurseThirdQuarterData(string strWhere, string EventTypeSc)
        {
            return QuarterCount("THIRDQUARTERCOUNT", 3, strWhere, EventTypeSc);
        }

        public DataTable GetNurseFourQuarterData(string strWhere, string EventTypeSc)
        {
            return QuarterCount("FOURQUARTERCOUNT", 4, strWhere, EventTypeSc);
        }

        public DataTable GetNurseBeforeLastYearData(string strWhere, string quarterYear, string EventTypeSc)
        {
            // yearsBefore values of 2, 1 and 0 give the year before last, last year, and
            // quarterYear itself.
            return YearCount("BEFORELASTYEARCOUNT", 2, quarterYear, EventTypeSc);
        }

        public DataTable GetNurseLastYearData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return YearCount("LASTYEARCOUNT", 1, quarterYear, EventTypeSc);
        }

        public DataTable GetNurseThisYearData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return YearCount("THISYEARCOUNT", 0, quarterYear, EventTypeSc);
        }

        public DataTable GetNurseJanuaryData(string strWhere, string quarterYear, string EventTypeSc)
        {
            // Each month method differs only in its column name and month number, with January as
            // 1.
            return MonthCount("JANCOUNT", 1, strWhere, EventTypeSc);
        }

        public DataTable GetNurseFebruaryData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("FEBCOUNT", 2, strWhere, EventTypeSc);
        }

        public DataTable GetNurseMarchData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("MARCOUNT", 3, strWhere, EventTypeSc);
        }

        public DataTable GetNurseAprilData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("APRCOUNT", 4, strWhere, EventTypeSc);
        }

        public DataTable GetNurseMayData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("MAYCOUNT", 5, strWhere, EventTypeSc);
        }

        public DataTable GetNurseJuneData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("JUNCOUNT", 6, strWhere, EventTypeSc);
        }

        public DataTable GetNurseJulyData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("JULCOUNT", 7, strWhere, EventTypeSc);
        }

        public DataTable GetNurseAugustData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("AUGCOUNT", 8, strWhere, EventTypeSc);
        }

        public DataTable GetNurseSeptemberData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("SEPTCOUNT", 9, strWhere, EventTypeSc);
        }

        public DataTable GetNurseOctoberData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("OCTCOUNT", 10, strWhere, EventTypeSc);
        }

        public DataTable GetNurseNovemberData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("NOVCOUNT", 11, strWhere, EventTypeSc);
        }

        public DataTable GetNurseDecemberData(string strWhere, string quarterYear, string EventTypeSc)
        {
            return MonthCount("DECCOUNT", 12, strWhere, EventTypeSc);
        }

        #endregion

        public DataTable GetEventCauseData(string strWhere, string CardType, string CardState, string flag, string FcCardTypeChild)
        {
            // Cards join MEDICAL_EVENT_CASE and then every cause that is the row's parent or is
            // listed in its comma-separated EVENT_CASE_CHILD, counted once per card per cause. An
            // empty CardType turns off the kind filter; otherwise A.CARD_KIND must be one of its
            // comma-separated values, and a null argument becomes "" first. The LEFT JOIN to
            // MEDICAL_ADVERSE_EVENT keeps other card types, but a non-empty FcCardTypeChild then
            // keeps only cards whose NURSE_EVENT_CHILD_CARD_NO starts with it. flag "1" keeps
            // first-level causes only.
            return Query("SELECT C.CASE_ID, C.CASE_NAME, C.PARENT_ID, COUNT(DISTINCT A.CARD_NO) AS ECCOUNT" + StatisticCards.From(StatisticCards.All)
                + " JOIN MEDICAL_EVENT_CASE E ON E.MEDICAL_CARD_NO = A.CARD_NO"
                + " JOIN EVENT_CASE_DICT C ON (C.CASE_ID = E.EVENT_CASE_PARENT_ID OR CAST(C.CASE_ID AS varchar) = ANY(string_to_array(E.EVENT_CASE_CHILD, ',')))"
                + " LEFT JOIN MEDICAL_ADVERSE_EVENT M ON M.CARD_NO = A.CARD_NO WHERE" + StatisticCards.Valid
                + " AND (:kinds = '' OR A.CARD_KIND = ANY(string_to_array(:kinds, ','))) AND (:child = '' OR M.NURSE_EVENT_CHILD_CARD_NO LIKE :child || '%')"
                + (flag == "1" ? " AND C.PARENT_ID = 0" : "") + StatisticCards.State(CardState) + " " + StatisticCards.Where(strWhere, "0")
                + " GROUP BY C.CASE_ID, C.CASE_NAME, C.PARENT_ID ORDER BY C.CASE_ID", P("kinds", CardType ?? ""), P("child", FcCardTypeChild ?? "")).Tables[0];
        }

        public DataTable GetFiveYuanFallDropOfBedListType(string FiveYuanType, string StrWhere, string selectType)
        {
            // Any FiveYuanType other than LEVEL or PERMANENT, including null, groups by
            // FALL_PLACE.
            string column = FiveYuanType == "LEVEL" ? "A.INJURY_LEVEL" : FiveYuanType == "PERMANENT" ? "A.INJURY_DEGREE" : "A.FALL_PLACE";
            // Rows whose chosen column is empty or null are left out, and the most frequent values
            // come first.
            return Query("SELECT " + column + " AS TYPE_NAME, COUNT(*) AS COUNTS FROM " + FallCards + ProcessLogJoin.L("A.CARD_NO") + " WHERE" + StatisticCards.Valid
                + " AND " + column + " <> '' " + StatisticCards.Where(StrWhere, selectType) + " GROUP BY " + column + " ORDER BY COUNT(*) DESC, " + column).Tables[0];
        }

        #region 护理不良事件季度分析报告

        public DataTable GetAnalysisReportData(string quarterYear, string quarter, string str)
        {
            // The LEFT JOINs keep cards whose type or level is missing from the dictionaries,
            // showing null names for them. The subquery joins the names of the EVENT_TYPE_CHILD
            // ids with commas, or yields null when none match.
            return Query("SELECT A.REPORT_DEPT_NAME, A.REPORTER, A.EVENT_DATE, T.TYPE_NAME,"
                + " (SELECT string_agg(D.TYPE_NAME, ',') FROM EVENT_TYPE_DICT D WHERE CAST(D.TYPE_ID AS varchar) = ANY(string_to_array(A.EVENT_TYPE_CHILD, ','))) AS TYPE_NAME_CHILD,"
                + " A.EVENT_TYPE_OTHER, G.GRATE_TITLE_NAME FROM MEDICAL_ADVERSE_EVENT A LEFT JOIN EVENT_TYPE_DICT T ON T.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " LEFT JOIN EVENT_GRATE_DICT G ON G.GRATE_ID = A.EVENT_GRATE WHERE A.PAGE_TYPE = 2 AND" + StatisticCards.Valid + Quarter + " ORDER BY A.REPORT_DATE",
                P("year", quarterYear), P("quarter", quarter)).Tables[0];
        }

        public DataTable GetNurseEventTye(string quarterYear, string quarter, string str)
        {
            // The inner join leaves out cards whose parent type is not in EVENT_TYPE_DICT, so
            // these counts can total fewer than the rows of GetAnalysisReportData.
            return Query("SELECT T.TYPE_NAME, COUNT(*) AS COUNTS FROM MEDICAL_ADVERSE_EVENT A JOIN EVENT_TYPE_DICT T ON T.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " WHERE A.PAGE_TYPE = 2 AND" + StatisticCards.Valid + Quarter + " GROUP BY T.TYPE_NAME ORDER BY COUNT(*) DESC, T.TYPE_NAME",
                P("year", quarterYear), P("quarter", quarter)).Tables[0];
        }

        public DataTable GetNurseDeptType(string quarterYear, string quarter, string str)
        {
            // Cards are grouped by the department name stored on each card, with ties ordered by
            // name.
            return Query("SELECT A.REPORT_DEPT_NAME, COUNT(*) AS COUNTS" + NurseCards + Quarter + " GROUP BY A.REPORT_DEPT_NAME ORDER BY COUNT(*) DESC, A.REPORT_DEPT_NAME",
                P("year", quarterYear), P("quarter", quarter)).Tables[0];
        }

        public DataTable GetGrateType(string quarterYear, string quarter, string str)
        {
            // Works like GetEventLevelStatic, but for nursing cards in one quarter: the LEFT JOIN
            // from the level dictionary yields a 0 row for each first-level level with no cards.
            return Query("SELECT G.GRATE_TITLE_NAME, COUNT(A.CARD_NO) AS NECOUNT FROM EVENT_GRATE_DICT G LEFT JOIN (SELECT A.CARD_NO, A.EVENT_GRATE" + NurseCards + Quarter
                + ") A ON A.EVENT_GRATE = G.GRATE_ID WHERE G.PARENT_ID = 0 AND G.FLAG_INVALID = 0 GROUP BY G.GRATE_ID, G.GRATE_TITLE_NAME, G.ORDER_NO ORDER BY G.ORDER_NO",
                P("year", quarterYear), P("quarter", quarter)).Tables[0];
        }

        /// <summary>
        /// 季度内跌倒坠床卡片按某列的数量
        /// </summary>
        private DataTable FallCount(string column, string quarterYear, string quarter)
        {
            // column is spliced into the SQL and comes only from the three fixed names below.
            // Empty and null values are skipped, and the largest groups come first.
            return Query("SELECT A." + column + ", COUNT(*) AS COUNTS FROM " + FallCards + " WHERE" + StatisticCards.Valid + " AND A." + column + " <> ''" + Quarter
                + " GROUP BY A." + column + " ORDER BY COUNT(*) DESC, A." + column, P("year", quarterYear), P("quarter", quarter)).Tables[0];
        }

        public DataTable GetFallEvnetPlace(string quarterYear, string quarter, string str)
        {
            return FallCount("FALL_PLACE", quarterYear, quarter);
        }

        public DataTable GetFallEvnetDept(string quarterYear, string quarter, string str)
        {
            return FallCount("REPORT_DEPT_NAME", quarterYear, quarter);
        }

        public DataTable GetFallEvnetInjury(string quarterYear, string quarter, string str)
        {
            return FallCount("INJURY_LEVEL", quarterYear, quarter);
        }

        #endregion
    }
}
