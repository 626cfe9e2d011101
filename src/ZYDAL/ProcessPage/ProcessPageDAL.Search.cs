/*
 * Cross-card search and statistics for the process page, built as PostgreSQL strings. CardSource
 * maps an event type name to a subquery over one card table that renames its columns to a shared
 * set, so the warning, qualified, undetermined-event and department queries keep one SQL shape for
 * every card type. The stage searches instead join the medical or the public card table directly
 * with dictionary lookups and optional process-log joins, and they bind department ids as Npgsql
 * parameters. Caller condition strings are appended as written, so they must start with AND and
 * use the aliases each query defines.
 */
using System.Data;
using System.Text;
using Npgsql;

namespace ZYDAL.ProcessPage
{
    /// <summary>
    /// 跨卡片的查询统计：按阶段查询、报警、合格、未明确事件、未上报科室、上报科室统计
    /// </summary>
    public partial class ProcessPageDAL
    {
        #region 各类卡片的统一列

        /// <summary>
        /// 事件类型名称对应的卡片表（子查询，别名由调用者加）：原表的列，另加统一的列
        /// CARD_STATE、REPORT_DATE、REPORT_DEPT_ID、REPORT_DEPT_NAME、REPORT_USER_SYS_ID、REPORTER、EVENT_GRATE、QUALIFIED、EVENT_CLASS_ID（已明确的事件类型）
        /// 中原表没有的那些（职业暴露卡没有作废标志，CANCEL_DATA 为0）；查询条件中的列名按各卡片表原来的列名
        /// </summary>
        private static string CardSource(string EventType)
        {
            // Null is treated as empty, which falls through to the medical adverse event table.
            EventType = EventType ?? "";
            // The checks run in this order and the first match wins, so a name containing two
            // keywords gets the earlier table.
            if (EventType.Contains("医疗器械"))
            {
                // Besides the shared columns, REPORT_DAPT_NAME and REPORT_DAPT_ID are added as
                // copies of the report department columns; TYPE_NAME is the same constant on every
                // row.
                return "(SELECT T.*, T.EXAMINE_VERIFY_RESULT AS CARD_STATE, T.REPORTER_USER_ID AS REPORT_USER_SYS_ID, T.REPORT_DEPT_NAME AS REPORT_DAPT_NAME,"
                    + " T.REPORT_DEPT_ID AS REPORT_DAPT_ID, T.ISQUALIFIED AS QUALIFIED, T.EVENT_GRATE AS EVENT_CLASS_ID, '可疑医疗器械不良事件' AS TYPE_NAME FROM SUS_MED_INS_BAD_EVT T)";
            }
            if (EventType.Contains("药品不良") || EventType.Contains("药物不良"))
            {
                // The department, user and reporter columns of this table are exposed under the
                // shared names.
                return "(SELECT T.*, T.EXAMINE_VERIFY_RESULT AS CARD_STATE, T.DEPT_ID AS REPORT_DEPT_ID, T.DEPT_NAME AS REPORT_DEPT_NAME, T.USER_SYS_ID AS REPORT_USER_SYS_ID,"
                    + " T.REPORTER_NAME AS REPORTER, T.ISQUALIFIED AS QUALIFIED, T.EVENT_GRATE AS EVENT_CLASS_ID, '药物不良反应/事件' AS TYPE_NAME FROM DRUG_BAD_ACTION T)";
            }
            if (EventType.Contains("输血"))
            {
                // CREAT_DATE is exposed as REPORT_DATE, so date conditions and sorting on
                // REPORT_DATE use the creation time for transfusion cards.
                return "(SELECT T.*, T.REPORT_CARD_STATE AS CARD_STATE, T.CREAT_DATE AS REPORT_DATE, T.CLINICAL_REPORT_DEPT_ID AS REPORT_DEPT_ID, T.CLINICAL_REPORT_DEPT_NAME AS REPORT_DEPT_NAME,"
                    + " T.CLINICAL_REPORT_USER_SYS_ID AS REPORT_USER_SYS_ID, T.CLINICAL_REPORTER AS REPORTER, T.ISQUALIFIED AS QUALIFIED, T.EVENT_GRATE AS EVENT_CLASS_ID,"
                    + " '输血不良事件' AS TYPE_NAME FROM ADVERSE_TRANSFUSION_REACTER T)";
            }
            if (EventType.Contains("行政后勤") || EventType.Contains("治安"))
            {
                // One table holds both logistics and public-order events. nvl takes the logistics
                // type when it is set and otherwise the public-order type, and the same expression
                // looks up TYPE_NAME, compared as text.
                return "(SELECT T.*, T.CARD_TYPE AS CARD_STATE, T.USER_SYS_ID AS REPORT_USER_SYS_ID, T.EVENT_LEVEL AS EVENT_GRATE, T.ISQUALIFIED AS QUALIFIED,"
                    + " nvl(T.ALOGISTICS_EVENT_TYPE, T.PUBLIC_ORDER_EVENT_TYPE) AS EVENT_CLASS_ID, E.TYPE_NAME"
                    + " FROM ADMIN_ADVERSE_EVENT T LEFT JOIN ALOGISTICS_EVENT_TYPE E ON E.TYPE_ID::text = nvl(T.ALOGISTICS_EVENT_TYPE, T.PUBLIC_ORDER_EVENT_TYPE))";
            }
            if (EventType.Contains("医院感染"))
            {
                // Infection cards carry NULL as QUALIFIED, and their REPORT_DATA column is read as
                // REPORT_DATE.
                return "(SELECT T.*, T.CARD_TYPE AS CARD_STATE, T.REPORT_DATA AS REPORT_DATE, T.DEPT_ID AS REPORT_DEPT_ID, T.DEPT_NAME AS REPORT_DEPT_NAME,"
                    + " T.USER_SYS_ID AS REPORT_USER_SYS_ID, T.REPORT_NAME AS REPORTER, NULL AS QUALIFIED, T.EVENT_GRATE AS EVENT_CLASS_ID, '医院感染病例' AS TYPE_NAME FROM HOSPITAL_INFECTION_MODEL T)";
            }
            if (EventType.Contains("职业暴露"))
            {
                // CANCEL_DATA is the constant 0 here, so the callers' a.CANCEL_DATA = 0 filters
                // keep every occupational exposure card.
                return "(SELECT T.*, T.EXAMINE_VERIFY_RESULT AS CARD_STATE, T.REPORTR_DEPT_ID AS REPORT_DEPT_ID, T.REPORTR_DEPT_NAME AS REPORT_DEPT_NAME,"
                    + " T.REPORTER_USER_ID AS REPORT_USER_SYS_ID, NULL AS QUALIFIED, T.EVENT_GRATE AS EVENT_CLASS_ID, 0 AS CANCEL_DATA, '感染性职业暴露' AS TYPE_NAME FROM OCCUPATION_IN_INFECT T)";
            }
            // Default branch: medical adverse events, with TYPE_NAME looked up in EVENT_TYPE_DICT
            // by EVENT_TYPE_PARENT_ID; a parent type missing from the dictionary gives a null
            // TYPE_NAME.
            return "(SELECT T.*, T.REPORT_CARD_STATE AS CARD_STATE, T.IS_QUALIFIED AS QUALIFIED, T.EVENT_TYPE_PARENT_ID AS EVENT_CLASS_ID, E.TYPE_NAME"
                + " FROM MEDICAL_ADVERSE_EVENT T LEFT JOIN EVENT_TYPE_DICT E ON E.TYPE_ID = T.EVENT_TYPE_PARENT_ID)";
        }

        //统一列，各类卡片的查询结果相同
        private const string CardColumns = "a.CARD_NO, a.TYPE_NAME, a.CARD_STATE, a.REPORT_DATE, a.REPORT_DEPT_ID, a.REPORT_DEPT_NAME, a.REPORT_USER_SYS_ID, a.REPORTER, a.EVENT_GRATE,"
            + " G.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, a.QUALIFIED";

        /// <summary>
        /// Both sides are cast to text, so the grade joins whatever the column types are;
        /// CardColumns reads G.GRATE_TITLE_NAME and so needs this join in the same query.
        /// </summary>
        private const string GrateJoin = " LEFT JOIN EVENT_GRATE_DICT G ON G.GRATE_ID::text = a.EVENT_GRATE::text";

        /// <summary>
        /// 是否修改过（退回补充、修改过）：isAlter 1 修改过，0 没有修改过，其他不限
        /// </summary>
        private static string AlterTerm(string isAlter)
        {
            // A card counts as modified when any of its log rows records 补充拟制 or 退回修改 as the
            // first-trial result.
            string returned = " EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG L WHERE L.CARD_NO = a.CARD_NO AND L.FIRST_TRIAL_RESULT IN ('补充拟制', '退回修改'))";
            // Example: "1" gives " AND EXISTS (...)" and "0" gives " AND NOT EXISTS (...)"; any
            // other value, null included, adds nothing. The text is appended after strWhere.
            if (isAlter == "1")
            {
                return " AND" + returned;
            }
            if (isAlter == "0")
            {
                return " AND NOT" + returned;
            }
            return "";
        }

        #endregion

        #region 报警、合格、未明确事件、未上报科室、上报科室统计

        /// <summary>
        /// 报警列表：期间内同一事件类型、同一级别发生次数达到 EventHappendNum 的
        /// </summary>
        public DataSet WarningList(string strWhere, string EventType, string EventHappendNum)
        {
            string having = "";
            decimal num;
            // A count that does not parse (null, empty, "abc") leaves out HAVING, so every type
            // and grade group is listed; "3" gives HAVING count(*) >= 3.
            if (decimal.TryParse(EventHappendNum, out num))
            {
                having = " HAVING count(*) >= " + num;
            }
            // Groups by the shared TYPE_NAME and grade, so the logistics table yields one group
            // per event type and grade, while single-type tables yield one group per grade; the
            // largest counts come first.
            return Query("SELECT a.TYPE_NAME, a.EVENT_GRATE, G.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, count(*) AS HAPPEN_NUM, min(a.REPORT_DATE) AS FIRST_REPORT_DATE, max(a.REPORT_DATE) AS LAST_REPORT_DATE"
                + " FROM " + CardSource(EventType) + " a" + GrateJoin + " WHERE a.CANCEL_DATA = 0 " + strWhere
                + " GROUP BY a.TYPE_NAME, a.EVENT_GRATE, G.GRATE_TITLE_NAME" + having + " ORDER BY HAPPEN_NUM DESC, a.TYPE_NAME");
        }

        /// <summary>
        /// 报警的明细：某事件类型、某级别的卡片
        /// </summary>
        public DataSet SelectWarningList(string strWhere, string EVENT_GRATE, string TYPE_NAME, string PAGE_TYPE)
        {
            // The grade is compared as text, so the grade string taken from a warning row matches
            // whatever the column type is; PAGE_TYPE chooses the table the same way EventType does
            // in WarningList.
            return Query("SELECT " + CardColumns + " FROM " + CardSource(PAGE_TYPE) + " a" + GrateJoin
                + " WHERE a.CANCEL_DATA = 0 AND a.TYPE_NAME = :typeName AND a.EVENT_GRATE::text = :grate " + strWhere + " ORDER BY a.REPORT_DATE DESC",
                P("typeName", TYPE_NAME), P("grate", EVENT_GRATE));
        }

        /// <summary>
        /// 上报科室统计：期间内各科室上报的卡片数
        /// </summary>
        public DataSet SelectData(string strWhere, string EventType)
        {
            // Cards with a null REPORT_DEPT_ID are grouped by that null and their department name
            // rather than dropped.
            return Query("SELECT a.REPORT_DEPT_ID, a.REPORT_DEPT_NAME, count(*) AS REPORT_NUM, min(a.REPORT_DATE) AS FIRST_REPORT_DATE, max(a.REPORT_DATE) AS LAST_REPORT_DATE"
                + " FROM " + CardSource(EventType) + " a WHERE a.CANCEL_DATA = 0 " + strWhere
                + " GROUP BY a.REPORT_DEPT_ID, a.REPORT_DEPT_NAME ORDER BY REPORT_NUM DESC, a.REPORT_DEPT_NAME");
        }

        /// <summary>
        /// 合格上报：卡片及其被退回修改的次数（ALTER_NUM）、是否合格；isAlter 1 修改过，0 没有修改过
        /// </summary>
        public DataSet SelectIsQualifiedList(string strWhere, string EventType, string isAlter)
        {
            // ALTER_NUM counts the same log rows that AlterTerm tests, so isAlter "1" returns
            // exactly the cards with ALTER_NUM > 0 and "0" those with 0.
            return Query("SELECT " + CardColumns + ", (SELECT count(*) FROM DATA_PROCESSING_LOG L WHERE L.CARD_NO = a.CARD_NO AND L.FIRST_TRIAL_RESULT IN ('补充拟制', '退回修改')) AS ALTER_NUM"
                + " FROM " + CardSource(EventType) + " a" + GrateJoin + " WHERE a.CANCEL_DATA = 0 " + strWhere + AlterTerm(isAlter) + " ORDER BY a.REPORT_DATE DESC");
        }

        /// <summary>
        /// 未明确事件：EventClass 0 未明确事件类型（没有或为0），1 已明确，其他不限；isAlter 同合格上报
        /// </summary>
        public DataSet SelectEventIndeterminary(string strWhere, string EventType, string EventClass, string isAlter)
        {
            string classTerm = "";
            if (EventClass == "0")
            {
                // coalesce maps a null class to '0', so null and 0 both count as undetermined; the
                // text cast lets one comparison serve every card table.
                classTerm = " AND coalesce(a.EVENT_CLASS_ID::text, '0') = '0'";
            }
            else if (EventClass == "1")
            {
                classTerm = " AND coalesce(a.EVENT_CLASS_ID::text, '0') <> '0'";
            }
            return Query("SELECT " + CardColumns + ", a.EVENT_CLASS_ID FROM " + CardSource(EventType) + " a" + GrateJoin
                + " WHERE a.CANCEL_DATA = 0 " + strWhere + classTerm + AlterTerm(isAlter) + " ORDER BY a.REPORT_DATE DESC");
        }

        /// <summary>
        /// 期间内没有上报的（有效的门诊、住院）科室；查询条件的结束日期之后带有子查询的右括号
        /// </summary>
        public DataSet NoReportDepts(string strWhere, string EventType)
        {
            // Only valid departments of classes 1 and 2 are listed. strWhere filters the cards
            // inside the NOT IN, not the departments. The IS NOT NULL filter matters: one null in
            // a NOT IN list makes the test unknown for every department, and none would be
            // returned.
            return Query("SELECT D.DEPTID AS DEPT_ID, D.DEPTNAME AS DEPT_NAME FROM DEPARTMENT D WHERE D.FLAG_INVALID = 0 AND D.DEPT_CLASS_ID IN (1, 2)"
                + " AND D.DEPTID NOT IN (SELECT a.REPORT_DEPT_ID FROM " + CardSource(EventType) + " a WHERE a.CANCEL_DATA = 0 AND a.REPORT_DEPT_ID IS NOT NULL " + strWhere
                + " ORDER BY D.DEPTID");
        }

        #endregion

        #region 医疗、护理与公共（行政后勤、治安）不良事件按阶段查询

        /// <summary>
        /// 医疗（护理、用药、医技）不良事件：A 卡片，F/G 上报人职称，H 上报人职务，POP 第一个当事人，EVE 事件类型；
        /// 查询结果的列与 SelectPublicAdvenseEventData 相同
        /// </summary>
        private static string MedicalSelect(string newadd, string IsFinishOntime)
        {
            // F, G, H and POP are joined but none of their columns is selected, so they matter
            // only to conditions in strSqlT.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT A.CARD_NO, A.PAGE_TYPE, A.REPORT_CARD_STATE, A.CANCEL_DATA, A.PAT_IN_HOS_ID, A.PAT_NAME, A.PAT_SEXNAME, A.PAT_AGE, A.EVENT_DATE,");
            sql.Append(" A.EVENT_GRATE, EG.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, A.EVENT_TYPE_PARENT_ID AS EVENT_TYPE_ID, EVE.TYPE_NAME AS EVENT_TYPE_NAME,");
            sql.Append(" A.REPORT_DATE, A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, A.REPORT_USER_SYS_ID, A.REPORTER");
            // The inner subquery adds OTHER_REPORT_POSITION and OTHER_REPORT_TITLE, the names the
            // public card table has, so a condition written with those names runs on either
            // search.
            sql.Append(" FROM (SELECT M.*, M.REPORT_POSITION_OTHER AS OTHER_REPORT_POSITION, M.REPORT_TITLE_OTHRT AS OTHER_REPORT_TITLE FROM MEDICAL_ADVERSE_EVENT M) A");
            sql.Append(" LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) F ON F.HOSPITAL_PROFESSION_ID = A.REPORT_TITLE_PARENT_ID");
            sql.Append(" LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) G ON G.HOSPITAL_PROFESSION_ID::text = A.REPORT_TITLE_CHILD");
            sql.Append(" LEFT JOIN (SELECT POSITION_ID, POSITION_NAME AS PERSON_POSITION_NAME FROM PERSON_POSITION_DICT) H ON H.POSITION_ID = A.REPORT_POSITION");
            // LATERAL with ORDER BY ORDER_INDEX LIMIT 1 keeps at most the first party of each
            // card, so the card row is not repeated per person.
            sql.Append(" LEFT JOIN LATERAL (SELECT P.PERSON_WORK_AGE FROM MEDICAL_ADVERSE_EVENT_PERSON P WHERE P.MEDICAL_CARD_NO = A.CARD_NO ORDER BY P.ORDER_INDEX LIMIT 1) POP ON TRUE");
            sql.Append(" LEFT JOIN (SELECT TYPE_ID, TYPE_NAME, CARD_TYPE_ID, PROCESS_DEPT_ID FROM EVENT_TYPE_DICT) EVE ON EVE.TYPE_ID = A.EVENT_TYPE_PARENT_ID");
            sql.Append(" LEFT JOIN (SELECT GRATE_ID, GRATE_TITLE_NAME FROM EVENT_GRATE_DICT) EG ON EG.GRATE_ID = A.EVENT_GRATE");
            // The process-log joins are added only when IsFinishOntime is non-empty, so conditions
            // on CC, BB, EE or DD work only then.
            if (!string.IsNullOrEmpty(IsFinishOntime))
            {
                sql.Append(FinishOntimeJoin("A"));
            }
            if (!string.IsNullOrEmpty(newadd))
            {
                // BT is the same table on the same key, so each card matches itself; newadd
                // follows the ON clause and is what narrows the rows, for example with AND terms
                // on NURSE_EVENT_CHILD_CARD_NO.
                sql.Append(" JOIN (SELECT CARD_NO AS BT_CARD_NO, NURSE_EVENT_CHILD_CARD_NO FROM MEDICAL_ADVERSE_EVENT) BT ON BT.BT_CARD_NO = A.CARD_NO ").Append(newadd);
            }
            return sql.ToString();
        }

        /// <summary>
        /// 按时完成的比较：CC/EE 要求完成日期（USER_DATE_W），BB 完成（处理结束）时间、DD 相关部门处理时间（USER_DATE_D）
        /// </summary>
        private static string FinishOntimeJoin(string alias)
        {
            // CC takes the latest requirement date from rows without a head department and EE from
            // rows with one, each cut to a date. BB is the last processing time of rows whose next
            // state is 3 or 6. DD is the latest processing time of a row whose department was
            // named as head department by an earlier row (smaller ID) of the same card.
            return " LEFT JOIN (SELECT CARD_NO, max(REQUIRE_DATE)::date AS USER_DATE_W FROM DATA_PROCESSING_LOG WHERE HEAD_PROCESSE_DEPTMENT_ID IS NULL GROUP BY CARD_NO) CC ON CC.CARD_NO = " + alias + ".CARD_NO"
                + " LEFT JOIN (SELECT CARD_NO, max(PROCESSE_DATE) AS USER_DATE_D FROM DATA_PROCESSING_LOG WHERE NEXT_STEP_STATE IN (3, 6) GROUP BY CARD_NO) BB ON BB.CARD_NO = " + alias + ".CARD_NO"
                + " LEFT JOIN (SELECT CARD_NO, max(REQUIRE_DATE)::date AS USER_DATE_W FROM DATA_PROCESSING_LOG WHERE HEAD_PROCESSE_DEPTMENT_ID IS NOT NULL GROUP BY CARD_NO) EE ON EE.CARD_NO = " + alias + ".CARD_NO"
                + " LEFT JOIN (SELECT L.CARD_NO, max(L.PROCESSE_DATE) AS USER_DATE_D FROM DATA_PROCESSING_LOG L JOIN DATA_PROCESSING_LOG H ON H.CARD_NO = L.CARD_NO AND H.ID < L.ID"
                + " AND L.PROCESSE_DEPTMENT_ID = H.HEAD_PROCESSE_DEPTMENT_ID GROUP BY L.CARD_NO) DD ON DD.CARD_NO = " + alias + ".CARD_NO";
        }

        /// <summary>
        /// 责任科室、相关（处理）部门的条件：卡片的流程记录中有该科室
        /// </summary>
        private static string DeptTerm(string column, string name)
        {
            // The value must be bound by the caller under the same name, as MedicalTerms and
            // SelectPublicAdvenseEventData do.
            return " AND A.CARD_NO IN (SELECT CARD_NO FROM DATA_PROCESSING_LOG WHERE " + column + " = :" + name + ")";
        }

        public DataSet SelectMedicalAdvenseEventData(string strSqlT, string EventTypeKindOther, string dutyDeptId, string newadd, string IsFinishOntime, string headDeptId)
        {
            // MedicalSelect ends with its joins, so the WHERE goes directly after it; strSqlT must
            // start with AND.
            StringBuilder sql = new StringBuilder(MedicalSelect(newadd, IsFinishOntime));
            sql.Append(" WHERE 1=1 ").Append(strSqlT);
            // The terms go after strSqlT and before ORDER BY, which is appended last.
            NpgsqlParameter[] parameters = MedicalTerms(sql, EventTypeKindOther, dutyDeptId, headDeptId);
            sql.Append(" ORDER BY A.REPORT_DATE DESC");
            return Query(sql.ToString(), parameters);
        }

        /// <summary>
        /// 其他事件类型（EVENT_TYPE_OTHER）、责任科室、相关部门的条件
        /// </summary>
        private static NpgsqlParameter[] MedicalTerms(StringBuilder sql, string EventTypeKindOther, string dutyDeptId, string headDeptId)
        {
            // When EventTypeKindOther is null or empty, the bound value is '' and the test is true
            // for every card, so the SQL text stays the same. Otherwise it is a substring match:
            // "abc" matches any EVENT_TYPE_OTHER containing abc.
            sql.Append(" AND (:other = '' OR A.EVENT_TYPE_OTHER LIKE '%' || :other || '%')");
            if (!string.IsNullOrEmpty(dutyDeptId))
            {
                sql.Append(DeptTerm("DUTY_DEPTMENT_ID", "dutyDeptId"));
            }
            if (!string.IsNullOrEmpty(headDeptId))
            {
                sql.Append(DeptTerm("HEAD_PROCESSE_DEPTMENT_ID", "headDeptId"));
            }
            // Parameters for :other, :dutyDeptId and :headDeptId are returned whether or not the
            // department terms were added.
            return new[] { P("other", EventTypeKindOther ?? ""), P("dutyDeptId", dutyDeptId), P("headDeptId", headDeptId) };
        }

        /// <summary>
        /// 有某诱因（事件原因名称或其他原因中含 EventCaseReason）的医疗不良事件
        /// </summary>
        public DataSet SelectMedicalAdvenseEventCaseData(string strSqlT, string EventTypeKindOther, string EventCaseReason)
        {
            StringBuilder sql = new StringBuilder(MedicalSelect("", ""));
            sql.Append(" WHERE 1=1 ").Append(strSqlT);
            // A card matches when its parent cause name, its free-text other cause, or any child
            // cause listed in EVENT_CASE_CHILD contains the reason.
            sql.Append(" AND A.CARD_NO IN (SELECT C.MEDICAL_CARD_NO FROM MEDICAL_EVENT_CASE C LEFT JOIN EVENT_CASE_DICT D ON D.CASE_ID = C.EVENT_CASE_PARENT_ID");
            sql.Append(" WHERE D.CASE_NAME LIKE '%' || :reason || '%' OR C.EVENT_CASE_OTHER LIKE '%' || :reason || '%'");
            // EVENT_CASE_CHILD is a comma list of cause IDs; wrapping both sides in commas makes
            // instr match whole IDs only. Example: ",1,12," contains ",12," but not ",2,".
            sql.Append(" OR EXISTS (SELECT 1 FROM EVENT_CASE_DICT DC WHERE instr(',' || C.EVENT_CASE_CHILD || ',', ',' || DC.CASE_ID || ',') > 0 AND DC.CASE_NAME LIKE '%' || :reason || '%'))");
            sql.Append(" AND (:other = '' OR A.EVENT_TYPE_OTHER LIKE '%' || :other || '%')");
            sql.Append(" ORDER BY A.REPORT_DATE DESC");
            // :reason appears four times and :other twice, and each is bound once by name. An
            // empty reason turns every LIKE into '%%', which matches any non-null name or other
            // text.
            return Query(sql.ToString(), P("reason", EventCaseReason), P("other", EventTypeKindOther ?? ""));
        }

        /// <summary>
        /// 公共（行政后勤、治安、其他）不良事件：A 卡片，F/G 上报人职称，H 上报人职务，POP 第一个当事人，ALE 后勤事件类型，PSE 治安事件类型
        /// </summary>
        public DataSet SelectPublicAdvenseEventData(string strSqlQ, string dutyDeptId, string IsFinishOntime, string headDeptId)
        {
            StringBuilder sql = new StringBuilder();
            // The columns are aliased to the names MedicalSelect produces, so both searches return
            // the same layout; ADVERSE_EVENT_TYPE becomes PAGE_TYPE and CARD_TYPE becomes
            // REPORT_CARD_STATE.
            sql.Append("SELECT A.CARD_NO, A.ADVERSE_EVENT_TYPE AS PAGE_TYPE, A.CARD_TYPE AS REPORT_CARD_STATE, A.CANCEL_DATA, A.PAT_IN_HOS_CODE AS PAT_IN_HOS_ID, A.PAT_NAME,");
            sql.Append(" A.SEX_NAME AS PAT_SEXNAME, A.PAT_AGE, A.HAPPEN_DATE AS EVENT_DATE, A.EVENT_LEVEL AS EVENT_GRATE, EG.GRATE_TITLE_NAME AS EVENT_GRATE_NAME,");
            // When both are set, the logistics type wins over the public-order type for both the
            // ID and the name.
            sql.Append(" nvl(ALE.TYPE_ID, PSE.TYPE_ID) AS EVENT_TYPE_ID, nvl(ALE.TYPE_NAME, PSE.TYPE_NAME) AS EVENT_TYPE_NAME,");
            sql.Append(" A.REPORT_DATE, A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, A.USER_SYS_ID AS REPORT_USER_SYS_ID, A.REPORTER");
            // The inner subquery adds REPORT_POSITION_OTHER and REPORT_TITLE_OTHRT, the medical
            // table's names, so shared conditions work here too.
            sql.Append(" FROM (SELECT T.*, T.OTHER_REPORT_POSITION AS REPORT_POSITION_OTHER, T.OTHER_REPORT_TITLE AS REPORT_TITLE_OTHRT FROM ADMIN_ADVERSE_EVENT T) A");
            sql.Append(" LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) F ON F.HOSPITAL_PROFESSION_ID::text = A.REPORT_TITLE");
            sql.Append(" LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) G ON G.HOSPITAL_PROFESSION_ID::text = A.REPORT_TITLE_CHILD");
            sql.Append(" LEFT JOIN (SELECT POSITION_ID, POSITION_NAME AS PERSON_POSITION_NAME FROM PERSON_POSITION_DICT) H ON H.POSITION_ID::text = A.REPORT_POSITION");
            // The first party is read from MEDICAL_ADVERSE_EVENT_PERSON by this table's CARD_NO,
            // exactly as in MedicalSelect.
            sql.Append(" LEFT JOIN LATERAL (SELECT P.PERSON_WORK_AGE FROM MEDICAL_ADVERSE_EVENT_PERSON P WHERE P.MEDICAL_CARD_NO = A.CARD_NO ORDER BY P.ORDER_INDEX LIMIT 1) POP ON TRUE");
            sql.Append(" LEFT JOIN (SELECT TYPE_ID, TYPE_NAME, PROCESS_DEPT_ID FROM ALOGISTICS_EVENT_TYPE) ALE ON ALE.TYPE_ID::text = A.ALOGISTICS_EVENT_TYPE");
            sql.Append(" LEFT JOIN (SELECT TYPE_ID, TYPE_NAME, PROCESS_DEPT_ID FROM ALOGISTICS_EVENT_TYPE) PSE ON PSE.TYPE_ID::text = A.PUBLIC_ORDER_EVENT_TYPE");
            sql.Append(" LEFT JOIN (SELECT GRATE_ID, GRATE_TITLE_NAME FROM EVENT_GRATE_DICT) EG ON EG.GRATE_ID = A.EVENT_LEVEL");
            if (!string.IsNullOrEmpty(IsFinishOntime))
            {
                sql.Append(FinishOntimeJoin("A"));
            }
            // Unlike the medical search, no EVENT_TYPE_OTHER term is added, so only strSqlQ and
            // the department ids filter.
            sql.Append(" WHERE 1=1 ").Append(strSqlQ);
            if (!string.IsNullOrEmpty(dutyDeptId))
            {
                sql.Append(DeptTerm("DUTY_DEPTMENT_ID", "dutyDeptId"));
            }
            if (!string.IsNullOrEmpty(headDeptId))
            {
                sql.Append(DeptTerm("HEAD_PROCESSE_DEPTMENT_ID", "headDeptId"));
            }
            sql.Append(" ORDER BY A.REPORT_DATE DESC");
            // Only the two department parameters are bound, since these are the only placeholders
            // this query can contain.
            return Query(sql.ToString(), P("dutyDeptId", dutyDeptId), P("headDeptId", headDeptId));
        }

        /// <summary>
        /// 当事人：A 当事人（另有卡片的作废标志），B 职务，C/D 职称
        /// </summary>
        public DataTable GetLitigantPersonData(string strSql_l)
        {
            // The inner join to MEDICAL_ADVERSE_EVENT drops persons without a card row and adds
            // CANCEL_DATA, so strSql_l can filter on A.CANCEL_DATA; only the first result table is
            // returned.
            return Query("SELECT A.MEDICAL_CARD_NO AS CARD_NO, A.PERSON_NAME, A.PERSON_DEPT_ID, A.PERSON_DEPT_NAME, B.PERSON_POSITION_NAME, C.HOSPITAL_PROFESSION_NAME AS PERSON_TITLE_NAME,"
                + " D.HOSPITAL_PROFESSION_NAME AS PERSON_TITLE_CHILD_NAME, A.PERSON_WORK_AGE, A.CREATE_DATE"
                + " FROM (SELECT P.*, M.CANCEL_DATA FROM MEDICAL_ADVERSE_EVENT_PERSON P JOIN MEDICAL_ADVERSE_EVENT M ON M.CARD_NO = P.MEDICAL_CARD_NO) A"
                + " LEFT JOIN (SELECT POSITION_ID, POSITION_NAME AS PERSON_POSITION_NAME FROM PERSON_POSITION_DICT) B ON B.POSITION_ID = A.PERSON_POSITION_ID"
                + " LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) C ON C.HOSPITAL_PROFESSION_ID = A.PERSON_TITLE_PARENT_ID"
                + " LEFT JOIN (SELECT HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME FROM HOSPITAL_PROFESSION_DICT) D ON D.HOSPITAL_PROFESSION_ID::text = A.PERSON_TITLE_CHILD"
                + " WHERE 1=1 " + strSql_l + " ORDER BY A.CREATE_DATE DESC").Tables[0];
        }

        /// <summary>
        /// 事件发生时患者状态：A 患者状态（另有卡片的作废标志），B/C 状态名称
        /// </summary>
        public DataSet GetEventPatStatusData(string strSql_l)
        {
            // Built like GetLitigantPersonData: the child state is matched as text, and the
            // conditions use alias A.
            return Query("SELECT A.MEDICAL_CARD_NO AS CARD_NO, B.PAT_STATE_NAME, C.PAT_STATE_NAME AS PAT_STATE_CHILD_NAME, A.PAT_STATE_OTHER, A.CREATE_DATE"
                + " FROM (SELECT S.*, M.CANCEL_DATA FROM MEDICAL_EVENT_PAT_STATE S JOIN MEDICAL_ADVERSE_EVENT M ON M.CARD_NO = S.MEDICAL_CARD_NO) A"
                + " LEFT JOIN (SELECT PAT_STATE_ID, PAT_STATE_NAME FROM EVENT_PAT_STATE_DICT) B ON B.PAT_STATE_ID = A.PAT_STATE_PARENT_ID"
                + " LEFT JOIN (SELECT PAT_STATE_ID, PAT_STATE_NAME FROM EVENT_PAT_STATE_DICT) C ON C.PAT_STATE_ID::text = A.PAT_STATE_CHILD"
                + " WHERE 1=1 " + strSql_l + " ORDER BY A.CREATE_DATE DESC");
        }

        #endregion

        #region 按卡号（逗号分隔）查询子表

        /// <summary>
        /// 流程记录（strWhere 为 L. 的条件）
        /// </summary>
        public DataSet QueryData(string strWhere)
        {
            // strWhere must use the alias L; rows are grouped by card and kept in log ID order.
            return Query("SELECT L.* FROM DATA_PROCESSING_LOG L WHERE 1=1 " + strWhere + " ORDER BY L.CARD_NO, L.ID");
        }

        private static string InCards(string column)
        {
            // :cards is a comma-separated list of card numbers. Wrapping both the list and the
            // column value in commas matches whole numbers only: "10,25" matches 25 but not 5.
            return " instr(',' || :cards || ',', ',' || " + column + " || ',') > 0";
        }

        public DataSet QueryEventPatState(string arrayList, string strSqlE)
        {
            // strSqlE goes after the card test and must start with AND; the three queries below
            // have the same form.
            return Query("SELECT T.* FROM MEDICAL_EVENT_PAT_STATE T WHERE" + InCards("T.MEDICAL_CARD_NO") + " " + strSqlE + " ORDER BY T.MEDICAL_CARD_NO", P("cards", arrayList));
        }

        public DataSet QueryCaseOfEvent(string arrayList, string strSqlCaseOfEvent)
        {
            return Query("SELECT T.* FROM MEDICAL_EVENT_CASE T WHERE" + InCards("T.MEDICAL_CARD_NO") + " " + strSqlCaseOfEvent + " ORDER BY T.MEDICAL_CARD_NO", P("cards", arrayList));
        }

        public DataSet QueryPartyStateAndDept(string arrayList, string strWhere)
        {
            // The persons of each card keep their ORDER_INDEX order.
            return Query("SELECT T.* FROM MEDICAL_ADVERSE_EVENT_PERSON T WHERE" + InCards("T.MEDICAL_CARD_NO") + " " + strWhere + " ORDER BY T.MEDICAL_CARD_NO, T.ORDER_INDEX", P("cards", arrayList));
        }

        public DataSet QueryProcessLog(string arrayList, string strProgess)
        {
            // Log rows are returned per card in ID order, matching QueryData.
            return Query("SELECT T.* FROM DATA_PROCESSING_LOG T WHERE" + InCards("T.CARD_NO") + " " + strProgess + " ORDER BY T.CARD_NO, T.ID", P("cards", arrayList));
        }

        #endregion
    }
}
