/*
 * Builds PostgreSQL statistics queries over the adverse-event report tables and returns the first
 * table of each result as a DataTable. Callers pass SQL condition fragments that are appended
 * verbatim, so each fragment has to start with AND or be empty. Fragments may contain placeholder
 * tokens, which each method replaces with the matching column of the table it queries. Most of the
 * work sits in five private builders. MedicalCards feeds the dictionary LEFT JOINs for the place
 * and title trees. EventTimes makes one-row hour-band counts, MedicalSc and Sc make per-event-type
 * counts with an optional type filter, and Exposure makes single-count occupational exposure
 * queries.
 */
using System.Data;
using System.Text;
using ZYDAL.SummaryStatistics;
using ZYHISDAL;

namespace ZYDAL.OtherStatistical
{
    /// <summary>
    /// 其他统计分析：事件发生场所、上报人职称、事件发生时间段、药品不良反应结果、职业暴露方式及护理不良事件分项统计；
    /// 作废的、暂存的卡片不计。条件中的 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0（或没有 selectType）时换为卡片的上报日期、上报科室，
    /// 否则为流程记录的处理日期、责任科室；REPLACE_EVENT_DATE 换为卡片的事件发生时间
    /// </summary>
    public interface IOtherStatistical
    {
        /// <summary>
        /// 事发地点（EVENT_PLACE_DICT）树的各节点：PLACE_ID、PARANT_ID、PLACE_NAME、COUNT（事发地点大类或小类为该节点的医护不良事件卡片数，没有卡片为0）；
        /// 条件中的 PAGE_TYPE 为卡片的；eventTypeId、CardState 不为空时只计该事件类型、该卡片状态的卡片
        /// </summary>
        DataTable GetEventPlaceStatistical(string strWhere, string selectType, string eventTypeId, string CardState);

        /// <summary>
        /// 职称（HOSPITAL_PROFESSION_DICT）树的各节点：HOSPITAL_PROFESSION_ID、PARENT_ID、HOSPITAL_PROFESSION_NAME、COUNT（上报人职称大类或小类为该节点的医护不良事件卡片数）；
        /// 条件中的 PAGE_TYPE 为卡片的，HOSPITAL_PROFESSION_NAME 为职称的（名称不符的职称计0）；CardState 同上
        /// </summary>
        DataTable GetHospitalProfessionStatistical(string strWhere, string selectType, string CardState);

        /// <summary>
        /// 按事件发生时间（时：早 6-12、中 12-18、晚 18-6）统计，各一行：医疗医技（PAGE_TYPE 1、11）ME、护理（2）NE、用药差错（8）MDE、用药临界差错（9）CEE
        /// 各有 前缀+COUNT、ZAO、ZHONG、WAN 四列；CardState 不为空时只计该卡片状态的
        /// </summary>
        DataTable GetEventTimeStatisticForMedicalAndNurse(string sqlWhere, string CardState);

        /// <summary>
        /// 护理不良事件按班次（事件发生时间，时）：DYB 大夜班 0-8、ZCB 正常班 8-12 与 14-17、ZWB 中午班 12-14、XYB 小夜班 17-24
        /// </summary>
        DataTable GetEventTimeStatisticForMedicalAndNurseWd(string sqlWhere);

        /// <summary>
        /// 同 GetEventTimeStatisticForMedicalAndNurse：行政后勤 AL、治安 PS（事件发生时间 HAPPEN_DATE）
        /// </summary>
        DataTable GetEventTimeStatisticForAdminAdverse(string sqlWhere, string CardState);

        /// <summary>
        /// 同上：药品不良反应 DE（不良反应发生时间）
        /// </summary>
        DataTable GetEventTimeStatisticForDrug(string sqlWhere, string CardState);

        /// <summary>
        /// 同上：可疑医疗器械 SM（事件发生日期）
        /// </summary>
        DataTable GetEventTimeStatisticForSusMedical(string sqlWhere, string CardState);

        /// <summary>
        /// 同上：职业暴露 OIC（暴露时间）
        /// </summary>
        DataTable GetEventTimeStatisticForOccupational(string sqlWhere, string CardState);

        /// <summary>
        /// 同上：输血反应 TF（反应时间）
        /// </summary>
        DataTable GetEventTimeStatisticForTranFustionReacte(string sqlWhere, string CardState);

        /// <summary>
        /// 同上：医院感染 HI（感染日期）
        /// </summary>
        DataTable GetEventTimeStatisticForHospitalInfection(string sqlWhere, string CardState);

        /// <summary>
        /// 按事件发生时间（时：凌晨 0-6 LC、早 6-11 ZAO、中 11-13 ZHONG、下午 13-18 XIA、晚 18-24 WAN）统计，一行：ME、NE、MDE、CEE 各有 前缀+COUNT 及各时段列
        /// </summary>
        DataTable GetNewEventTimeStatisticForMedicalAndNurse(string sqlWhere);

        /// <summary>
        /// 同上：AL、PS
        /// </summary>
        DataTable GetNewEventTimeStatisticForAdminAdverse(string sqlWhere);

        /// <summary>
        /// 同上：DE
        /// </summary>
        DataTable GetNewEventTimeStatisticForDrug(string sqlWhere);

        /// <summary>
        /// 同上：SM
        /// </summary>
        DataTable GetNewEventTimeStatisticForSusMedical(string sqlWhere);

        /// <summary>
        /// 同上：职业暴露 OIE
        /// </summary>
        DataTable GetNewEventTimeStatisticForOccupational(string sqlWhere);

        /// <summary>
        /// 同上：TF
        /// </summary>
        DataTable GetNewEventTimeStatisticForTranFustionReacte(string sqlWhere);

        /// <summary>
        /// 事件类型统计，每个事件类型一行 EVENT_TYPE_PARENT_ID、TYPE_NAME 及卡片数：Sc1 医疗医技 MECOUNT、Sc2 护理 NECOUNT（EVENT_TYPE_DICT），
        /// Sc3 行政后勤 ALCOUNT、Sc4 治安 PSCOUNT（ALOGISTICS_EVENT_TYPE，编号前加 AL、PS），Sc5 药品不良反应 DECOUNT（编号 DE）；
        /// 以下各项统计护理不良事件卡片（PAGE_TYPE 2）中符合各档的卡片数，数量、年数取值中的数字；
        /// 条件中 A 为卡片，EventTypeSc 不为空时只要该编号的事件类型
        /// </summary>
        DataTable GetNewEventTimeStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Same shape as Sc1, for nursing cards (page type 2), with the count column NECOUNT.
        /// </summary>
        DataTable GetNewEventTimeStatisticSc2(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Admin-logistics type ids come back with the AL prefix, so an EventTypeSc filter has to
        /// carry that prefix as well.
        /// </summary>
        DataTable GetNewEventTimeStatisticSc3(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Public-order cards, counted as PSCOUNT, with PS-prefixed type ids.
        /// </summary>
        DataTable GetNewEventTimeStatisticSc4(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Returns one DE row only when at least one drug reaction card matches, otherwise no rows
        /// at all.
        /// </summary>
        DataTable GetNewEventTimeStatisticSc5(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 患者年龄（岁，带“月”“天”的为不满1岁）：XYYCOUNT 不满1、YYSCOUNT 1-14、YWSLCOUNT 15-40、SYLLCOUNT 41-60、LYQLCOUNT 61-70、QYBLCOUNT 71-80、DYBLCOUNT 80以上
        /// </summary>
        DataTable GetPatAgeStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc2 to Sc7 follow the band order in the summary above, each with its own count column.
        /// All bounds are inclusive.
        /// </summary>
        DataTable GetPatAgeStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetPatAgeStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetPatAgeStatisticSc4(string sqlWhere, string EventTypeSc);
        DataTable GetPatAgeStatisticSc5(string sqlWhere, string EventTypeSc);
        DataTable GetPatAgeStatisticSc6(string sqlWhere, string EventTypeSc);
        DataTable GetPatAgeStatisticSc7(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 当事护士工作年限 WORKING_LIFE：XYYNCPUNT 不满1年（新入院）、YDWNCOUNT 1-5年、LDSNCOUNT 6-10年、DYSNCOUNT 10年以上
        /// </summary>
        DataTable GetNurseYearStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc2 to Sc4 continue the working-life bands with inclusive whole-number bounds.
        /// </summary>
        DataTable GetNurseYearStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetNurseYearStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetNurseYearStatisticSc4(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 在岗人数 WORK_NUM：YICOUNT 1人及以下、ERCOUNT 2人、SDWRCOUNT 3-5人、LDSRCOUNT 6-10人、SYSRCOUNT 10人以上
        /// </summary>
        DataTable GetWorkNumStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc2 to Sc5 continue the on-duty bands, with 2 as a band of its own.
        /// </summary>
        DataTable GetWorkNumStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetWorkNumStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetWorkNumStatisticSc4(string sqlWhere, string EventTypeSc);
        DataTable GetWorkNumStatisticSc5(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 患者数 PAT_NUM：YICOUNT 1及以下、ERCOUNT 2、SDWRCOUNT 3-5、LDSRCOUNT 6及以上
        /// </summary>
        DataTable GetPatientsNumStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc2 to Sc4 continue the patient-count bands, the last one open-ended from 6.
        /// </summary>
        DataTable GetPatientsNumStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetPatientsNumStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetPatientsNumStatisticSc4(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 危重患者数 CRITICAL_PAT_NUM：分档同患者数
        /// </summary>
        DataTable GetDangerNumStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Uses the same band edges and column names as the patient-count methods, applied to
        /// CRITICAL_PAT_NUM.
        /// </summary>
        DataTable GetDangerNumStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetDangerNumStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetDangerNumStatisticSc4(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 护士人数 NURSER_NUM：YICOUNT 1及以下、ERCOUNT 2、SDWRCOUNT 3-5、LDSRCOUNT 6-10、SICOUNT 11-20、WUCOUNT 20以上
        /// </summary>
        DataTable GetYNurseStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc2 to Sc6 continue the nurse-count bands, the last one open-ended from 21.
        /// </summary>
        DataTable GetYNurseStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetYNurseStatisticSc3(string sqlWhere, string EventTypeSc);
        DataTable GetYNurseStatisticSc4(string sqlWhere, string EventTypeSc);
        DataTable GetYNurseStatisticSc5(string sqlWhere, string EventTypeSc);
        DataTable GetYNurseStatisticSc6(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 是否投诉 IS_COMPLAINT：YICOUNT 有投诉（1、是、有）、ERCOUNT 无投诉（0、否、无）
        /// </summary>
        DataTable GetIsTSStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Counts the negative forms. Values in neither list fall in neither count.
        /// </summary>
        DataTable GetIsTSStatisticSc2(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 当事护士职称 PROFESSION_RANKS：YICOUNT 护士、ERCOUNT 护师、SDWRCOUNT 主管护师、LDSRCOUNT 副主任护师、主任护师
        /// </summary>
        DataTable GetTitleStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Sc12, Sc13 and Sc14 map to the second, third and fourth rank bands.
        /// </summary>
        DataTable GetTitleStatisticSc12(string sqlWhere, string EventTypeSc);
        DataTable GetTitleStatisticSc13(string sqlWhere, string EventTypeSc);
        DataTable GetTitleStatisticSc14(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 当事护士学历 EDUCATION：YICOUNT 中专、ERCOUNT 大专、SDWRCOUNT 本科及以上（本科、硕士、博士、研究生）
        /// </summary>
        DataTable GetEducationStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Education bands match whole texts exactly.
        /// </summary>
        DataTable GetEducationStatisticSc2(string sqlWhere, string EventTypeSc);
        DataTable GetEducationStatisticSc3(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 是否培训 IS_TRAIN：YICOUNT 是（1、是、有）、ERCOUNT 否（0、否、无）
        /// </summary>
        DataTable GetTrainStatisticSc1(string sqlWhere, string EventTypeSc);
        /// <summary>
        /// Counts the negative forms of the training flag.
        /// </summary>
        DataTable GetTrainStatisticSc2(string sqlWhere, string EventTypeSc);

        /// <summary>
        /// 药品不良反应结果：RESULT_TYPE（1痊愈 2好转 3未好转 4不详 5有后遗症 6死亡 9其他）、DRUG_BAD_ACTION_RESULT、COUNT，只列卡片中有的结果；条件中 A 为卡片
        /// </summary>
        DataTable GetDrugBadActionResultsStatistical(string strWhere);

        /// <summary>
        /// 职业暴露方式的卡片数，各一行一列：JCBL 接触暴露（暴露方式含“接触”）MECOUNT、ZC 针刺或锐器伤（含“针刺”或“锐器”）ALCOUNT、
        /// ZS 抓伤（其他方式含“抓伤”）DECOUNT、YS 咬伤 SMCOUNT、PS 破损（接触暴露情况含“破损”）HICOUNT、CX 出血（含“出血”）TFCOUNT
        /// </summary>
        DataTable GetExposureModeStatisticalJCBL(string sqlWhere);
        /// <summary>
        /// Each of these returns exactly one row with a single count column, named as listed in the
        /// summary above.
        /// </summary>
        DataTable GetExposureModeStatisticalZC(string sqlWhere);
        DataTable GetExposureModeStatisticalZS(string sqlWhere);
        DataTable GetExposureModeStatisticalYS(string sqlWhere);
        DataTable GetExposureModeStatisticalPS(string sqlWhere);
        DataTable GetExposureModeStatisticalCX(string sqlWhere);

        /// <summary>
        /// 职业暴露按一项分组的卡片数 CARD_NAME、COUNT：OccupationMethod 2 职业类别、3 暴露部位、4 暴露程度，其他为暴露方式；未填的不计
        /// </summary>
        DataTable GetExposureModeStatisticalGb(string sqlWhere, string OccupationMethod);
    }

    /// <summary>
    /// Implements IOtherStatistical with no instance state. Each call builds a new SQL string and
    /// runs it through the inherited Query.
    /// </summary>
    public class OtherStatisticalDAL : AbstractDAL, IOtherStatistical
    {
        #region 事发地点、职称

        /// <summary>
        /// 医护不良事件卡片（子查询 C）：所在的事发地点、上报人职称、上报日期、上报科室、处理日期、责任科室
        /// </summary>
        private static string MedicalCards(string eventTypeId, string CardState)
        {
            // Subquery C carries the card columns together with the processing-log columns from
            // the join. This lets ReplaceReportNames switch a caller's date and department filters
            // between card and log without changing the query. StatisticCards.Valid is
            // concatenated directly after WHERE. Both optional filters compare the text form of
            // their column with a parameter, so ids can be passed as strings.
            return "(SELECT A.CARD_NO, A.PAGE_TYPE, A.EVENT_PLACE_PARENT_ID, A.EVENT_PLACE_CHILD, A.REPORT_TITLE_PARENT_ID, A.REPORT_TITLE_CHILD,"
                + " A.REPORT_DATE, A.REPORT_DEPT_NAME, L.PROCESSE_DATE, L.DUTY_DEPTMENT FROM MEDICAL_ADVERSE_EVENT A" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE" + StatisticCards.Valid + (string.IsNullOrEmpty(eventTypeId) ? "" : " AND A.EVENT_TYPE_PARENT_ID::text = :eventTypeId")
                + (string.IsNullOrEmpty(CardState) ? "" : " AND A.REPORT_CARD_STATE::text = :cardState") + ") C";
        }

        /// <summary>
        /// Only swaps the two placeholders. A null, empty or "0" selectType picks the card's report
        /// date and department. Any other value, such as "1", picks PROCESSE_DATE and
        /// DUTY_DEPTMENT. Both targets use the alias C, so the result only fits queries that join
        /// MedicalCards.
        /// </summary>
        private static string ReplaceReportNames(string strWhere, string selectType)
        {
            return strWhere.Replace("REPLACE_REPORT_DATE_NAME", string.IsNullOrEmpty(selectType) || selectType == "0" ? "C.REPORT_DATE" : "C.PROCESSE_DATE")
                .Replace("REPLACE_REPORT_DEPT_NAME", string.IsNullOrEmpty(selectType) || selectType == "0" ? "C.REPORT_DEPT_NAME" : "C.DUTY_DEPTMENT");
        }

        public DataTable GetEventPlaceStatistical(string strWhere, string selectType, string eventTypeId, string CardState)
        {
            // The caller's condition lands inside the LEFT JOIN's ON clause, not in WHERE, so it
            // narrows which cards join while every valid dictionary node stays in the result.
            // COUNT(C.CARD_NO) skips the nulls of unmatched nodes, giving 0. A card matches
            // through its parent id or any id in its comma list: parent 3 with children "7,9" adds
            // one to nodes 3, 7 and 9. A null child list makes ANY null, so only the parent
            // counts.
            return Query("SELECT D.PLACE_ID, D.PARANT_ID, D.PLACE_NAME, COUNT(C.CARD_NO) AS COUNT FROM EVENT_PLACE_DICT D LEFT JOIN " + MedicalCards(eventTypeId, CardState)
                + " ON (C.EVENT_PLACE_PARENT_ID = D.PLACE_ID OR D.PLACE_ID::text = ANY(string_to_array(C.EVENT_PLACE_CHILD, ','))) " + ReplaceReportNames(strWhere, selectType)
                + " WHERE D.FLAG_INVALID = 0 GROUP BY D.PLACE_ID, D.PARANT_ID, D.PLACE_NAME",
                P("eventTypeId", eventTypeId), P("cardState", CardState)).Tables[0];
        }

        public DataTable GetHospitalProfessionStatistical(string strWhere, string selectType, string CardState)
        {
            // Same join pattern as the place tree, keyed on the reporter title columns.
            // eventTypeId is passed as null, so only card state and the caller's condition narrow
            // the cards.
            return Query("SELECT D.HOSPITAL_PROFESSION_ID, D.PARENT_ID, D.HOSPITAL_PROFESSION_NAME, COUNT(C.CARD_NO) AS COUNT FROM HOSPITAL_PROFESSION_DICT D LEFT JOIN " + MedicalCards(null, CardState)
                + " ON (C.REPORT_TITLE_PARENT_ID = D.HOSPITAL_PROFESSION_ID OR D.HOSPITAL_PROFESSION_ID::text = ANY(string_to_array(C.REPORT_TITLE_CHILD, ','))) " + ReplaceReportNames(strWhere, selectType)
                + " WHERE D.FLAG_INVALID = 0 GROUP BY D.HOSPITAL_PROFESSION_ID, D.PARENT_ID, D.HOSPITAL_PROFESSION_NAME",
                P("cardState", CardState)).Tables[0];
        }

        #endregion

        #region 事件发生时间段

        //时段名及其条件（h 为事件发生时间的时）
        private static readonly string[] Bands = { "ZAO", "h >= 6 AND h < 12", "ZHONG", "h >= 12 AND h < 18", "WAN", "(h >= 18 OR h < 6)" };
        /// <summary>
        /// Each band array alternates a column suffix and a condition on h. NewBands splits the day
        /// at 6, 11, 13 and 18, so 11:30 is ZHONG here but ZAO in Bands, and 05:59 is LC here but
        /// WAN in Bands. Conditions must not use a lowercase h except as that variable, because
        /// EventTimes replaces every h.
        /// </summary>
        private static readonly string[] NewBands = { "LC", "h < 6", "ZAO", "h >= 6 AND h < 11", "ZHONG", "h >= 11 AND h < 13", "XIA", "h >= 13 AND h < 18", "WAN", "h >= 18" };

        /// <summary>
        /// 一个表中各类卡片按时段的卡片数，一行：kinds 为 前缀、该类卡片的条件 成对；cards 为表及其条件（别名 A），time 为事件发生时间列，
        /// state 为卡片状态列（暂存的 10、30 不计），CardState 不为空时只计该状态的
        /// </summary>
        private DataTable EventTimes(string cards, string time, string state, string CardState, string sqlWhere, string[] bands, params string[] kinds)
        {
            // Builds a single aggregate with no GROUP BY, so the result always has exactly one
            // row, with zeros when nothing matches. For the pair "NE", "A.PAGE_TYPE = 2" with
            // Bands, the columns are NECOUNT, NEZAO, NEZHONG and NEWAN. NEZAO counts page type 2
            // cards whose hour is at least 6 and below 12.
            StringBuilder sql = new StringBuilder("SELECT ");
            // kinds is read in pairs, so an odd length makes kinds[i + 1] throw
            // IndexOutOfRangeException on the last prefix.
            for (int i = 0; i < kinds.Length; i += 2)
            {
                // The total column has no hour test, so a card with a null time counts in the
                // total but in no band. Every band set here covers hours 0 to 23, so the bands add
                // up to the total only when all times are present.
                sql.Append(i == 0 ? "" : ", ").Append("COUNT(*) FILTER (WHERE " + kinds[i + 1] + ") AS " + kinds[i] + "COUNT");
                for (int j = 0; j < bands.Length; j += 2)
                {
                    // Every h in the band condition becomes the hour expression, and the result is
                    // ANDed with the kind condition. The Wd ZCB band keeps its own outer
                    // parentheses, so its OR stays inside that AND.
                    sql.Append(", COUNT(*) FILTER (WHERE " + kinds[i + 1] + " AND " + bands[j + 1].Replace("h", "EXTRACT(HOUR FROM " + time + ")") + ") AS " + kinds[i] + bands[j]);
                }
            }
            // cards must end in an open WHERE clause, such as "WHERE A.CANCEL_DATA = 0" or "WHERE
            // 1=1", because this step continues it with AND. States 10 and 30 are dropped through
            // whichever state column the caller names.
            sql.Append(" FROM " + cards + " AND " + state + " NOT IN (10, 30)");
            if (!string.IsNullOrEmpty(CardState))
            {
                // Casting the state column to text lets the string parameter compare with it
                // directly.
                sql.Append(" AND " + state + "::text = :cardState");
            }
            // REPLACE_EVENT_DATE becomes the same time column the bands read, so date filters and
            // hour bands use one value. sqlWhere must not be null, since Replace is called on it.
            sql.Append(" " + sqlWhere.Replace("REPLACE_EVENT_DATE", time));
            return Query(sql.ToString(), P("cardState", CardState)).Tables[0];
        }

        /// <summary>
        /// Splitting on '|' yields prefix and condition pairs, so conditions must not contain '|'.
        /// Page types 1 and 11 both count under ME.
        /// </summary>
        private const string MedicalKinds = "ME|A.PAGE_TYPE IN (1, 11)|NE|A.PAGE_TYPE = 2|MDE|A.PAGE_TYPE = 8|CEE|A.PAGE_TYPE = 9";
        /// <summary>
        /// Both admin kinds share one table and differ only by ADVERSE_EVENT_TYPE, 3 for AL and 4
        /// for PS.
        /// </summary>
        private const string AdminKinds = "AL|A.ADVERSE_EVENT_TYPE = 3|PS|A.ADVERSE_EVENT_TYPE = 4";

        public DataTable GetEventTimeStatisticForMedicalAndNurse(string sqlWhere, string CardState)
        {
            // Medical cards keep their state in REPORT_CARD_STATE and their event time in
            // EVENT_DATE.
            return EventTimes("MEDICAL_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0", "A.EVENT_DATE", "A.REPORT_CARD_STATE", CardState, sqlWhere, Bands, MedicalKinds.Split('|'));
        }

        public DataTable GetEventTimeStatisticForMedicalAndNurseWd(string sqlWhere)
        {
            // The pair "" and "TRUE" gives unprefixed columns COUNT, DYB, ZCB, ZWB and XYB, so the
            // page type filter sits in the table clause instead. Hours 12 and 13 are ZWB, 14 to 16
            // return to ZCB, and 17 to 23 are XYB. CardState is null, so only states 10 and 30 are
            // dropped.
            return EventTimes("MEDICAL_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0 AND A.PAGE_TYPE = 2", "A.EVENT_DATE", "A.REPORT_CARD_STATE", null, sqlWhere,
                new[] { "DYB", "h < 8", "ZCB", "(h >= 8 AND h < 12 OR h >= 14 AND h < 17)", "ZWB", "h >= 12 AND h < 14", "XYB", "h >= 17" }, "", "TRUE");
        }

        public DataTable GetEventTimeStatisticForAdminAdverse(string sqlWhere, string CardState)
        {
            // Admin cards keep their state in CARD_TYPE and their time in HAPPEN_DATE.
            return EventTimes("ADMIN_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0", "A.HAPPEN_DATE", "A.CARD_TYPE", CardState, sqlWhere, Bands, AdminKinds.Split('|'));
        }

        public DataTable GetEventTimeStatisticForDrug(string sqlWhere, string CardState)
        {
            // Drug reaction cards keep their state in EXAMINE_VERIFY_RESULT. The single pair "DE",
            // "TRUE" gives DECOUNT, DEZAO, DEZHONG and DEWAN.
            return EventTimes("DRUG_BAD_ACTION A WHERE A.CANCEL_DATA = 0", "A.DRUG_BAD_ACTION_TIME", "A.EXAMINE_VERIFY_RESULT", CardState, sqlWhere, Bands, "DE", "TRUE");
        }

        public DataTable GetEventTimeStatisticForSusMedical(string sqlWhere, string CardState)
        {
            return EventTimes("SUS_MED_INS_BAD_EVT A WHERE A.CANCEL_DATA = 0", "A.EVENT_HAPPEN_DATE", "A.EXAMINE_VERIFY_RESULT", CardState, sqlWhere, Bands, "SM", "TRUE");
        }

        public DataTable GetEventTimeStatisticForOccupational(string sqlWhere, string CardState)
        {
            // This table gets no cancel filter. WHERE 1=1 only opens the clause that EventTimes
            // continues with AND.
            return EventTimes("OCCUPATION_IN_INFECT A WHERE 1=1", "A.OPENASSEMBLY_TIME", "A.EXAMINE_VERIFY_RESULT", CardState, sqlWhere, Bands, "OIC", "TRUE");
        }

        public DataTable GetEventTimeStatisticForTranFustionReacte(string sqlWhere, string CardState)
        {
            return EventTimes("ADVERSE_TRANSFUSION_REACTER A WHERE A.CANCEL_DATA = 0", "A.REACTER_TIME", "A.REPORT_CARD_STATE", CardState, sqlWhere, Bands, "TF", "TRUE");
        }

        public DataTable GetEventTimeStatisticForHospitalInfection(string sqlWhere, string CardState)
        {
            // Infection cards use CARD_TYPE as the state column and INFECT_DATE for the hour.
            return EventTimes("HOSPITAL_INFECTION_MODEL A WHERE A.CANCEL_DATA = 0", "A.INFECT_DATE", "A.CARD_TYPE", CardState, sqlWhere, Bands, "HI", "TRUE");
        }

        public DataTable GetNewEventTimeStatisticForMedicalAndNurse(string sqlWhere)
        {
            // The New variants pass a null CardState, so only states 10 and 30 are excluded, and
            // they use the five bands of NewBands.
            return EventTimes("MEDICAL_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0", "A.EVENT_DATE", "A.REPORT_CARD_STATE", null, sqlWhere, NewBands, MedicalKinds.Split('|'));
        }

        public DataTable GetNewEventTimeStatisticForAdminAdverse(string sqlWhere)
        {
            return EventTimes("ADMIN_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0", "A.HAPPEN_DATE", "A.CARD_TYPE", null, sqlWhere, NewBands, AdminKinds.Split('|'));
        }

        public DataTable GetNewEventTimeStatisticForDrug(string sqlWhere)
        {
            return EventTimes("DRUG_BAD_ACTION A WHERE A.CANCEL_DATA = 0", "A.DRUG_BAD_ACTION_TIME", "A.EXAMINE_VERIFY_RESULT", null, sqlWhere, NewBands, "DE", "TRUE");
        }

        public DataTable GetNewEventTimeStatisticForSusMedical(string sqlWhere)
        {
            return EventTimes("SUS_MED_INS_BAD_EVT A WHERE A.CANCEL_DATA = 0", "A.EVENT_HAPPEN_DATE", "A.EXAMINE_VERIFY_RESULT", null, sqlWhere, NewBands, "SM", "TRUE");
        }

        public DataTable GetNewEventTimeStatisticForOccupational(string sqlWhere)
        {
            // The prefix here is OIE, unlike OIC in the three-band method, so the columns are
            // OIECOUNT, OIELC and so on.
            return EventTimes("OCCUPATION_IN_INFECT A WHERE 1=1", "A.OPENASSEMBLY_TIME", "A.EXAMINE_VERIFY_RESULT", null, sqlWhere, NewBands, "OIE", "TRUE");
        }

        public DataTable GetNewEventTimeStatisticForTranFustionReacte(string sqlWhere)
        {
            return EventTimes("ADVERSE_TRANSFUSION_REACTER A WHERE A.CANCEL_DATA = 0", "A.REACTER_TIME", "A.REPORT_CARD_STATE", null, sqlWhere, NewBands, "TF", "TRUE");
        }

        #endregion

        #region 事件类型及护理不良事件分项

        /// <summary>
        /// 只留编号为 EventTypeSc 的事件类型（为空时全留）
        /// </summary>
        private DataTable Sc(string sql, string EventTypeSc)
        {
            // Wrapping the query as S lets the filter test the computed EVENT_TYPE_PARENT_ID,
            // prefix included for admin types. A null EventTypeSc becomes "", so the first test is
            // true and all rows stay. The same named parameter serves both tests.
            return Query("SELECT * FROM (" + sql + ") S WHERE :eventType = '' OR S.EVENT_TYPE_PARENT_ID = :eventType", P("eventType", EventTypeSc ?? "")).Tables[0];
        }

        /// <summary>
        /// 医护不良事件卡片按事件类型的卡片数（列名 column）：page 为卡片种类的条件，term 为分项的条件
        /// </summary>
        private DataTable MedicalSc(string column, string page, string term, string sqlWhere, string EventTypeSc)
        {
            // The parent id is cast to text so it can match the text parameter in Sc. The LEFT
            // JOIN keeps cards whose type is missing from the dictionary, with a null TYPE_NAME.
            // Rows come from grouping cards, so only types with at least one matching card appear.
            // sqlWhere follows term directly and must start with AND or be empty.
            return Sc("SELECT A.EVENT_TYPE_PARENT_ID::text AS EVENT_TYPE_PARENT_ID, E.TYPE_NAME, COUNT(*) AS " + column
                + " FROM MEDICAL_ADVERSE_EVENT A LEFT JOIN EVENT_TYPE_DICT E ON E.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " WHERE" + StatisticCards.Valid + " AND " + page + " AND " + term + " " + sqlWhere + " GROUP BY A.EVENT_TYPE_PARENT_ID, E.TYPE_NAME", EventTypeSc);
        }

        /// <summary>
        /// 护理不良事件卡片按事件类型的卡片数
        /// </summary>
        private DataTable NurseSc(string column, string term, string sqlWhere, string EventTypeSc)
        {
            // Fixes page type 2, so every band method below counts nursing cards only.
            return MedicalSc(column, "A.PAGE_TYPE = 2", term, sqlWhere, EventTypeSc);
        }

        /// <summary>
        /// 列值中的（第一个）数
        /// </summary>
        private static string Num(string column)
        {
            // PostgreSQL substring with a capture group returns the first run of digits: "3年"
            // gives 3, "5.5" gives 5, and a value without digits gives null. A null makes every
            // band comparison unknown, so such a card falls in no band.
            return "substring(A." + column + " from '([0-9]+)')::numeric";
        }

        /// <summary>
        /// 列值中的数在 low 与 high 之间（为 null 时不限）
        /// </summary>
        private static string Between(string column, int? low, int? high)
        {
            // A null bound becomes TRUE, so Between("WORK_NUM", null, 1) counts everything read as
            // 1 or less, and Between(.., 11, null) counts 11 and up. Bounds are inclusive, and Num
            // yields whole numbers, so adjacent bands such as 1-5 and 6-10 leave no gap.
            return "(" + (low == null ? "TRUE" : Num(column) + " >= " + low) + " AND " + (high == null ? "TRUE" : Num(column) + " <= " + high) + ")";
        }

        public DataTable GetNewEventTimeStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            // Term TRUE counts every medical card, page types 1 and 11, per event type.
            return MedicalSc("MECOUNT", "A.PAGE_TYPE IN (1, 11)", "TRUE", sqlWhere, EventTypeSc);
        }

        public DataTable GetNewEventTimeStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            // Term TRUE counts every nursing card per event type.
            return NurseSc("NECOUNT", "TRUE", sqlWhere, EventTypeSc);
        }

        public DataTable GetNewEventTimeStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            // The type column is compared as text, so the dictionary id is cast for the join.
            // Prefixing 'AL' sets these ids apart from medical type ids in Sc's filter. Each
            // distinct stored type value gets its own row, and draft states are dropped here
            // through CARD_TYPE.
            return Sc("SELECT 'AL' || A.ALOGISTICS_EVENT_TYPE AS EVENT_TYPE_PARENT_ID, E.TYPE_NAME, COUNT(*) AS ALCOUNT FROM ADMIN_ADVERSE_EVENT A"
                + " LEFT JOIN ALOGISTICS_EVENT_TYPE E ON E.TYPE_ID::text = A.ALOGISTICS_EVENT_TYPE WHERE A.CANCEL_DATA = 0 AND A.CARD_TYPE NOT IN (10, 30) AND A.ADVERSE_EVENT_TYPE = 3 " + sqlWhere
                + " GROUP BY A.ALOGISTICS_EVENT_TYPE, E.TYPE_NAME", EventTypeSc);
        }

        public DataTable GetNewEventTimeStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            // Same as Sc3 for public-order cards. PUBLIC_ORDER_EVENT_TYPE is looked up in the same
            // dictionary and prefixed with PS.
            return Sc("SELECT 'PS' || A.PUBLIC_ORDER_EVENT_TYPE AS EVENT_TYPE_PARENT_ID, E.TYPE_NAME, COUNT(*) AS PSCOUNT FROM ADMIN_ADVERSE_EVENT A"
                + " LEFT JOIN ALOGISTICS_EVENT_TYPE E ON E.TYPE_ID::text = A.PUBLIC_ORDER_EVENT_TYPE WHERE A.CANCEL_DATA = 0 AND A.CARD_TYPE NOT IN (10, 30) AND A.ADVERSE_EVENT_TYPE = 4 " + sqlWhere
                + " GROUP BY A.PUBLIC_ORDER_EVENT_TYPE, E.TYPE_NAME", EventTypeSc);
        }

        public DataTable GetNewEventTimeStatisticSc5(string sqlWhere, string EventTypeSc)
        {
            // Without HAVING, this aggregate would always return one row with DECOUNT 0. HAVING
            // drops that row when nothing matches, as grouping does for the other Sc methods.
            return Sc("SELECT 'DE' AS EVENT_TYPE_PARENT_ID, '药品不良反应' AS TYPE_NAME, COUNT(*) AS DECOUNT FROM DRUG_BAD_ACTION A WHERE A.CANCEL_DATA = 0 AND A.EXAMINE_VERIFY_RESULT NOT IN (10, 30) " + sqlWhere
                + " HAVING COUNT(*) > 0", EventTypeSc);
        }

        //患者年龄：带“月”“天”的为0岁
        private const string Age = "(CASE WHEN A.PAT_AGE LIKE '%月%' OR A.PAT_AGE LIKE '%天%' THEN 0 ELSE substring(A.PAT_AGE from '([0-9]+)')::numeric END)";

        /// <summary>
        /// Age reads as 0 when the value contains 月 or 天, otherwise as its first digits: "8个月"
        /// gives 0, and "45岁" gives 45, which falls in Sc4's 41 to 60 band. BETWEEN is inclusive,
        /// so 80 belongs to Sc6 and only values over 80 reach Sc7. A value with no digits falls in
        /// no band.
        /// </summary>
        public DataTable GetPatAgeStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("XYYCOUNT", Age + " < 1", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YYSCOUNT", Age + " BETWEEN 1 AND 14", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YWSLCOUNT", Age + " BETWEEN 15 AND 40", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SYLLCOUNT", Age + " BETWEEN 41 AND 60", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc5(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("LYQLCOUNT", Age + " BETWEEN 61 AND 70", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc6(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("QYBLCOUNT", Age + " BETWEEN 71 AND 80", sqlWhere, EventTypeSc);
        }

        public DataTable GetPatAgeStatisticSc7(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("DYBLCOUNT", Age + " > 80", sqlWhere, EventTypeSc);
        }

        public DataTable GetNurseYearStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            // Values such as "0.5" read as 0 through Num and count here, while "1年" already falls
            // in Sc2.
            return NurseSc("XYYNCPUNT", Num("WORKING_LIFE") + " < 1", sqlWhere, EventTypeSc);
        }

        public DataTable GetNurseYearStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YDWNCOUNT", Between("WORKING_LIFE", 1, 5), sqlWhere, EventTypeSc);
        }

        public DataTable GetNurseYearStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("LDSNCOUNT", Between("WORKING_LIFE", 6, 10), sqlWhere, EventTypeSc);
        }

        public DataTable GetNurseYearStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            // Starts at 11, so with whole numbers this band follows 6 to 10 without overlap.
            return NurseSc("DYSNCOUNT", Between("WORKING_LIFE", 11, null), sqlWhere, EventTypeSc);
        }

        public DataTable GetWorkNumStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            // The open lower bound makes 0 and anything read as 1 or less count here.
            return NurseSc("YICOUNT", Between("WORK_NUM", null, 1), sqlWhere, EventTypeSc);
        }

        public DataTable GetWorkNumStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", Between("WORK_NUM", 2, 2), sqlWhere, EventTypeSc);
        }

        public DataTable GetWorkNumStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SDWRCOUNT", Between("WORK_NUM", 3, 5), sqlWhere, EventTypeSc);
        }

        public DataTable GetWorkNumStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("LDSRCOUNT", Between("WORK_NUM", 6, 10), sqlWhere, EventTypeSc);
        }

        public DataTable GetWorkNumStatisticSc5(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SYSRCOUNT", Between("WORK_NUM", 11, null), sqlWhere, EventTypeSc);
        }

        public DataTable GetPatientsNumStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", Between("PAT_NUM", null, 1), sqlWhere, EventTypeSc);
        }

        public DataTable GetPatientsNumStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", Between("PAT_NUM", 2, 2), sqlWhere, EventTypeSc);
        }

        public DataTable GetPatientsNumStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SDWRCOUNT", Between("PAT_NUM", 3, 5), sqlWhere, EventTypeSc);
        }

        public DataTable GetPatientsNumStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            // Patient counts end at 6 and above, unlike the on-duty bands, which split again at
            // 11.
            return NurseSc("LDSRCOUNT", Between("PAT_NUM", 6, null), sqlWhere, EventTypeSc);
        }

        public DataTable GetDangerNumStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", Between("CRITICAL_PAT_NUM", null, 1), sqlWhere, EventTypeSc);
        }

        public DataTable GetDangerNumStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", Between("CRITICAL_PAT_NUM", 2, 2), sqlWhere, EventTypeSc);
        }

        public DataTable GetDangerNumStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SDWRCOUNT", Between("CRITICAL_PAT_NUM", 3, 5), sqlWhere, EventTypeSc);
        }

        public DataTable GetDangerNumStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("LDSRCOUNT", Between("CRITICAL_PAT_NUM", 6, null), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", Between("NURSER_NUM", null, 1), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", Between("NURSER_NUM", 2, 2), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SDWRCOUNT", Between("NURSER_NUM", 3, 5), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc4(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("LDSRCOUNT", Between("NURSER_NUM", 6, 10), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc5(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SICOUNT", Between("NURSER_NUM", 11, 20), sqlWhere, EventTypeSc);
        }

        public DataTable GetYNurseStatisticSc6(string sqlWhere, string EventTypeSc)
        {
            // Starts at 21, right after Sc5's 11 to 20.
            return NurseSc("WUCOUNT", Between("NURSER_NUM", 21, null), sqlWhere, EventTypeSc);
        }

        public DataTable GetIsTSStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            // Values outside both lists, null included, fall in neither YICOUNT nor ERCOUNT.
            return NurseSc("YICOUNT", "A.IS_COMPLAINT IN ('1', '是', '有')", sqlWhere, EventTypeSc);
        }

        public DataTable GetIsTSStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", "A.IS_COMPLAINT IN ('0', '否', '无')", sqlWhere, EventTypeSc);
        }

        public DataTable GetTitleStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", "A.PROFESSION_RANKS = '护士'", sqlWhere, EventTypeSc);
        }

        public DataTable GetTitleStatisticSc12(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", "A.PROFESSION_RANKS = '护师'", sqlWhere, EventTypeSc);
        }

        public DataTable GetTitleStatisticSc13(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("SDWRCOUNT", "A.PROFESSION_RANKS = '主管护师'", sqlWhere, EventTypeSc);
        }

        public DataTable GetTitleStatisticSc14(string sqlWhere, string EventTypeSc)
        {
            // Two ranks share this band. Any other text matches none of the four title methods.
            return NurseSc("LDSRCOUNT", "A.PROFESSION_RANKS IN ('副主任护师', '主任护师')", sqlWhere, EventTypeSc);
        }

        public DataTable GetEducationStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", "A.EDUCATION = '中专'", sqlWhere, EventTypeSc);
        }

        public DataTable GetEducationStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("ERCOUNT", "A.EDUCATION = '大专'", sqlWhere, EventTypeSc);
        }

        public DataTable GetEducationStatisticSc3(string sqlWhere, string EventTypeSc)
        {
            // Four texts share the top band. Blank or other values match no education band.
            return NurseSc("SDWRCOUNT", "A.EDUCATION IN ('本科', '硕士', '博士', '研究生')", sqlWhere, EventTypeSc);
        }

        public DataTable GetTrainStatisticSc1(string sqlWhere, string EventTypeSc)
        {
            return NurseSc("YICOUNT", "A.IS_TRAIN IN ('1', '是', '有')", sqlWhere, EventTypeSc);
        }

        public DataTable GetTrainStatisticSc2(string sqlWhere, string EventTypeSc)
        {
            // Accepts the same three forms as the complaint flag.
            return NurseSc("ERCOUNT", "A.IS_TRAIN IN ('0', '否', '无')", sqlWhere, EventTypeSc);
        }

        #endregion

        #region 药品不良反应结果、职业暴露方式

        public DataTable GetDrugBadActionResultsStatistical(string strWhere)
        {
            // Drug cards keep their department in DEPT_NAME, so the placeholders map straight to
            // this table's columns.
            string where = strWhere.Replace("REPLACE_REPORT_DATE_NAME", "A.REPORT_DATE").Replace("REPLACE_REPORT_DEPT_NAME", "A.DEPT_NAME");
            // Grouping is on the text, not the code, so each unlisted text gets its own row with
            // RESULT_TYPE 9. The <> '' test also drops null results, since a comparison with null
            // is not true.
            return Query("SELECT CASE A.DRUG_BAD_ACTION_RESULT WHEN '痊愈' THEN 1 WHEN '好转' THEN 2 WHEN '未好转' THEN 3 WHEN '不详' THEN 4 WHEN '有后遗症' THEN 5 WHEN '死亡' THEN 6 ELSE 9 END AS RESULT_TYPE,"
                + " A.DRUG_BAD_ACTION_RESULT, COUNT(*) AS COUNT FROM DRUG_BAD_ACTION A WHERE A.CANCEL_DATA = 0 AND A.EXAMINE_VERIFY_RESULT NOT IN (10, 30) AND A.DRUG_BAD_ACTION_RESULT <> '' " + where
                + " GROUP BY A.DRUG_BAD_ACTION_RESULT").Tables[0];
        }

        /// <summary>
        /// 职业暴露卡片（A）中符合 term 的卡片数，列名 column；上报日期为 REPORT_TIME，上报科室为 REPORTR_DEPT_NAME
        /// </summary>
        private DataTable Exposure(string column, string term, string sqlWhere)
        {
            // term follows WHERE directly and ExposureWhere begins with AND, so term must be a
            // complete condition. With no GROUP BY, the result is always one row, with 0 when
            // nothing matches.
            return Query("SELECT COUNT(*) AS " + column + " FROM OCCUPATION_IN_INFECT A WHERE " + term + " " + ExposureWhere(sqlWhere)).Tables[0];
        }

        private static string ExposureWhere(string sqlWhere)
        {
            // This table keeps its report date in REPORT_TIME and its department in
            // REPORTR_DEPT_NAME, so the placeholders map to these columns.
            return " AND A.EXAMINE_VERIFY_RESULT NOT IN (10, 30) " + sqlWhere.Replace("REPLACE_REPORT_DATE_NAME", "A.REPORT_TIME").Replace("REPLACE_REPORT_DEPT_NAME", "A.REPORTR_DEPT_NAME");
        }

        public DataTable GetExposureModeStatisticalJCBL(string sqlWhere)
        {
            // A substring match, so any exposure type text containing 接触 counts once.
            return Exposure("MECOUNT", "A.OPENASSEMBLY_TYPE LIKE '%接触%'", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalZC(string sqlWhere)
        {
            // Needle-stick and sharps share one count, and a card mentioning both is still counted
            // once.
            return Exposure("ALCOUNT", "(A.OPENASSEMBLY_TYPE LIKE '%针刺%' OR A.OPENASSEMBLY_TYPE LIKE '%锐器%')", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalZS(string sqlWhere)
        {
            // Scratch and bite counts read the free-text other-type column, not OPENASSEMBLY_TYPE.
            return Exposure("DECOUNT", "A.OPENASSEMBLYTYPE_OTHER LIKE '%抓伤%'", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalYS(string sqlWhere)
        {
            return Exposure("SMCOUNT", "A.OPENASSEMBLYTYPE_OTHER LIKE '%咬伤%'", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalPS(string sqlWhere)
        {
            // Skin-break cases are read from the contact-exposure detail column.
            return Exposure("HICOUNT", "A.OPENASSEMBLYTYPE_JCBL LIKE '%破损%'", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalCX(string sqlWhere)
        {
            return Exposure("TFCOUNT", "A.OPENASSEMBLYTYPE_OTHER_CX LIKE '%出血%'", sqlWhere);
        }

        public DataTable GetExposureModeStatisticalGb(string sqlWhere, string OccupationMethod)
        {
            string column;
            // Any other value, null included, takes the default branch and groups by exposure
            // type.
            switch (OccupationMethod)
            {
                case "2":
                    column = "A.JOB_CATEGORY";
                    break;
                case "3":
                    column = "A.OPENASSEMBLY_PART";
                    break;
                case "4":
                    column = "A.EXPOSURE_DEGREE";
                    break;
                default:
                    column = "A.OPENASSEMBLY_TYPE";
                    break;
            }
            // The <> '' test drops both empty and null values. Ties in COUNT are ordered by
            // CARD_NAME, so rows come back in a fixed order.
            return Query("SELECT " + column + " AS CARD_NAME, COUNT(*) AS COUNT FROM OCCUPATION_IN_INFECT A WHERE " + column + " <> '' " + ExposureWhere(sqlWhere)
                + " GROUP BY " + column + " ORDER BY COUNT DESC, CARD_NAME").Tables[0];
        }

        #endregion
    }
}
