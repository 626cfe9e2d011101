/*
 * Reads and writes the old drug adverse-reaction card: the DRUG_BAD_ACTION row keyed by CARD_ID,
 * its drugs in DRUG_BAD_ACTION_USED_DRUG, and history copies in DRUG_BAD_ACTION_HISTORY. List and
 * detail queries append a caller-built condition after a fixed WHERE and rely on fixed table
 * aliases (A, B, DB, L, X, H). The detail queries are assembled from the private SQL fragments
 * below. MedicalDrugCard is internal and is also used by the new card's DAL. The HIS catalog, the
 * PostgreSQL column catalog and SEARCH_DICT are read or maintained for the pickers and the search
 * setup.
 */
using System;
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.DrugBadAction
{
    /// <summary>
    /// 药物不良反应/事件报告卡（旧版），表 DRUG_BAD_ACTION 及其药品 DRUG_BAD_ACTION_USED_DRUG、修改历史 DRUG_BAD_ACTION_HISTORY；
    /// 卡号为 CARD_ID，卡片状态为 EXAMINE_VERIFY_RESULT，作废为 CANCEL_DATA = 1
    /// </summary>
    public interface IDrugBadAction
    {
        bool SaveData(DRUG_BAD_ACTION model);
        bool SaveData(DRUG_BAD_ACTION_USED_DRUG model);

        /// <summary>
        /// 保存一份修改历史
        /// </summary>
        bool SaveHistoryData(DRUG_BAD_ACTION model);
        bool ModifyData(DRUG_BAD_ACTION model);

        /// <summary>
        /// 卡片最近的两份修改历史（新的在前）
        /// </summary>
        DataTable SelectData(string cardId);

        /// <summary>
        /// 删除卡片的药品，cardIdStr 为带引号、逗号分隔的卡号
        /// </summary>
        bool DeleteUsedDrugData(string cardIdStr);

        /// <summary>
        /// 查询未作废的卡片：条件中 A 为卡片，DB 为卡片药品的商品名（TRADE_NAME，逗号连接）
        /// </summary>
        DataSet IntegratedQuery(string strSqlT);

        /// <summary>
        /// 明细：每张卡片每个怀疑药品一行；条件中 A 为卡片（AGE 为数值），B 为怀疑药品，L、X 为流程记录（见 ProcessLogJoin）；年龄段条件已在 strSqlT 中
        /// </summary>
        DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge);

        /// <summary>
        /// 药品明细：本卡片（条件 strSqlT，同上）与用药错误、用药临界差错卡片（条件 strWhere，A 为 MEDICAL_ADVERSE_EVENT 中 PAGE_TYPE 8、9 的卡片，
        /// DEPT_NAME 即上报科室，B 为其相关药品）合在一起；card_state 不为 30 时不含状态 10、30 的用药错误卡片
        /// </summary>
        DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal);

        /// <summary>
        /// 作废卡片，strCardId 为带引号、逗号分隔的卡号
        /// </summary>
        bool CancelData(string strCardId);
        DataSet GetCardDataByCardId(string cardId);

        /// <summary>
        /// 打印：卡片及其药品两个表
        /// </summary>
        DataSet Print(string cardId);

        /// <summary>
        /// 药品不良反应名称：ACTION_ID、INPUT_CODE、ACTION_NAME，按输入码或名称
        /// </summary>
        DataSet GetDrugBadActionName(string inputStr);

        /// <summary>
        /// strWhere 为 0 时全部，其他按输入码或名称
        /// </summary>
        DataSet GetDrugBadActionName(string inputStr, string strWhere);

        /// <summary>
        /// HIS 药品目录：DRUG_CODE、INPUT_CODE、DRUG_SPEC、FIRM_NAME、DRUG_NAME，按输入码或名称（目录不分科室、病人）
        /// </summary>
        DataSet GetMzDrugName(string inputStr, string PatId);
        DataSet GetDrugName(string inputStr, string PatId);
        DataSet GetDrugBadActionChildData(string CARD_NO);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);

        /// <summary>
        /// 病人（住院号）最近一张未作废卡片的卡号，没有时为空
        /// </summary>
        string GetCardIdByPatInHosId(string patInHosCode);

        /// <summary>
        /// 未作报告的病人：HIS 中有用药记录、还没有药物不良反应卡片的住院病人；条件中 PAT_IN_TIME 为入院时间
        /// </summary>
        DataSet SearchNoReport(string strSqlT);

        /// <summary>
        /// 卡片表中有注释（“名称_序号”）的列：column_name、comments
        /// </summary>
        DataSet SeacrhDrugBadActionColumn();
        bool SetDrugBadActionColumn(SEARCH_DICT model);
        bool DeleteColumns(string card_type);
        DataSet GetSearchDict();
    }

    public class DrugBadActionDAL : AbstractDAL, IDrugBadAction
    {
        //明细查询中的 A：本卡片（AGE 转为数值）
        private const string DrugCard = " FROM (SELECT CARD_ID, CARD_NO, PAT_NAME, SEX_NAME, PAT_AGE, CASE WHEN AGE ~ '^[0-9]+(\\.[0-9]+)?$' THEN CAST(AGE AS numeric) END AS AGE,"
            + " DEPT_ID, DEPT_NAME, USER_SYS_ID, REPORTER_NAME, REPORT_DATE, DRUG_BAD_ACTION_NAME, DRUG_BAD_ACTION_TIME, EVENT_GRATE, EVENT_GRATE_CHILD, REPORT_POSITION,"
            + " EXAMINE_VERIFY_RESULT, CANCEL_DATA FROM DRUG_BAD_ACTION) A"
            + " LEFT JOIN DRUG_BAD_ACTION_USED_DRUG B ON B.CARD_ID = A.CARD_ID AND B.USED_DRUG_TYPE = '怀疑药品'";

        /// <summary>
        /// The 13 columns line up by position with MedicalDrugCard for the UNION ALL, and the union
        /// takes its column names from here. So CARD_STATE and SEX_NAME also label the other
        /// branch's REPORT_CARD_STATE and PAT_SEXNAME. PAT_AGE is the card's original text; the
        /// numeric AGE built in DrugCard is only there for filtering.
        /// </summary>
        private const string DrugColumns = "SELECT A.CARD_NO, '药物不良反应/事件' AS CARD_NAME, A.PAT_NAME, A.SEX_NAME, A.PAT_AGE, A.DEPT_ID, A.DEPT_NAME, A.USER_SYS_ID, A.REPORT_DATE,"
            + " A.EVENT_GRATE, A.EXAMINE_VERIFY_RESULT AS CARD_STATE, B.GENERIC_NAME, B.TRADE_NAME";

        //药品明细中的用药错误（PAGE_TYPE 8）、用药临界差错（9）卡片
        internal const string MedicalDrugCard = "SELECT A.CARD_NO, CASE A.PAGE_TYPE WHEN 8 THEN '用药错误' ELSE '用药临界差错' END AS CARD_NAME, A.PAT_NAME, A.PAT_SEXNAME, A.PAT_AGE,"
            + " A.REPORT_DEPT_ID, A.DEPT_NAME, A.REPORT_USER_SYS_ID, A.REPORT_DATE, A.EVENT_GRATE, A.REPORT_CARD_STATE, B.GENERIC_NAME, B.TRADE_NAME"
            + " FROM (SELECT CARD_NO, PAGE_TYPE, PAT_NAME, PAT_SEXNAME, PAT_AGE, REPORT_DEPT_ID, REPORT_DEPT_NAME AS DEPT_NAME, REPORT_USER_SYS_ID, REPORT_DATE, EVENT_DATE,"
            + " EVENT_GRATE, EVENT_GRATE_CHILD, REPORT_POSITION, REPORT_CARD_STATE, CANCEL_DATA FROM MEDICAL_ADVERSE_EVENT WHERE PAGE_TYPE IN (8,9)) A"
            + " LEFT JOIN ERROR_RELATED_DRUGS B ON B.CARD_NO = A.CARD_NO";

        /// <summary>
        /// The input code matches as a case-insensitive prefix and the drug name as a substring
        /// anywhere; for input "amx", code "AMXL01" matches. An empty input turns both patterns
        /// into '%'.
        /// </summary>
        private const string HisDrug = "SELECT DRUG_CODE, INPUT_CODE, DRUG_SPEC, FIRM_NAME, DRUG_NAME FROM HIS.DRUG_DICT"
            + " WHERE upper(INPUT_CODE) LIKE upper(:code) || '%' OR DRUG_NAME LIKE '%' || :code || '%' ORDER BY DRUG_CODE";

        public bool SaveData(DRUG_BAD_ACTION model)
        {
            return Insert("DRUG_BAD_ACTION", model) > 0;
        }

        public bool SaveData(DRUG_BAD_ACTION_USED_DRUG model)
        {
            return Insert("DRUG_BAD_ACTION_USED_DRUG", model) > 0;
        }

        public bool SaveHistoryData(DRUG_BAD_ACTION model)
        {
            return Insert("DRUG_BAD_ACTION_HISTORY", model) > 0;
        }

        public bool ModifyData(DRUG_BAD_ACTION model)
        {
            return Update("DRUG_BAD_ACTION", model, "CARD_ID") > 0;
        }

        public DataTable SelectData(string cardId)
        {
            // Sorts by HISTORY_ID descending: with histories 1, 2 and 3 saved, rows 3 then 2 come
            // back. HISTORY_ID is then dropped from the returned table.
            DataTable dt = Query("SELECT * FROM DRUG_BAD_ACTION_HISTORY WHERE CARD_ID = :cardId ORDER BY HISTORY_ID DESC LIMIT 2", P("cardId", cardId)).Tables[0];
            dt.Columns.Remove("HISTORY_ID");
            return dt;
        }

        public bool DeleteUsedDrugData(string cardIdStr)
        {
            // cardIdStr is pasted inside IN (...), so it must already hold at least one quoted id,
            // e.g. 'DE1','DE2'. The ">= 0" test makes a card without drugs count as success.
            return ExecuteSql("DELETE FROM DRUG_BAD_ACTION_USED_DRUG WHERE CARD_ID IN (" + cardIdStr + ")") >= 0;
        }

        public DataSet IntegratedQuery(string strSqlT)
        {
            // Drugs are grouped per CARD_ID in DB, so each card appears once. A card with drugs X
            // and Y gets TRADE_NAME "X,Y"; string_agg has no ORDER BY, so that order is not fixed.
            // A card without drugs gets NULL. Cancelled cards are always excluded before strSqlT.
            return Query("SELECT A.* FROM DRUG_BAD_ACTION A LEFT JOIN (SELECT CARD_ID, string_agg(TRADE_NAME, ',') AS TRADE_NAME FROM DRUG_BAD_ACTION_USED_DRUG GROUP BY CARD_ID) DB"
                + " ON DB.CARD_ID = A.CARD_ID WHERE A.CANCEL_DATA = 0 " + strSqlT + " ORDER BY A.REPORT_DATE DESC");
        }

        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge)
        {
            // DrugCard turns AGE into a number only when it is digits with an optional decimal
            // part: '45' gives 45 and '0.5' gives 0.5, while '3个月' or '' gives NULL. Age ranges in
            // strSqlT therefore skip such cards instead of failing a cast. The suspected-drug test
            // sits in the join's ON clause, so a card with two suspected drugs yields two rows,
            // and one with none still yields one row.
            return Query(DrugColumns + DrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE 1=1 " + strSqlT + " ORDER BY REPORT_DATE DESC");
        }

        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal)
        {
            // The first branch is this card type; the second is MedicalDrugCard, the PAGE_TYPE 8/9
            // cards with their ERROR_RELATED_DRUGS. Each branch gets its own L/X joins, overtime
            // test and condition. OverTime's text follows "WHERE 1=1" with no space, so it must
            // begin with one. The final ORDER BY sorts the whole union. When card_state is "30",
            // the second branch has no state filter; any other value, null included, drops states
            // 10 and 30.
            return Query(DrugColumns + DrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.EXAMINE_VERIFY_RESULT") + " " + strSqlT
                + " UNION ALL " + MedicalDrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.REPORT_CARD_STATE") + (card_state != "30" ? " AND A.REPORT_CARD_STATE NOT IN (10,30)" : "") + " " + strWhere
                + " ORDER BY REPORT_DATE DESC");
        }

        public bool CancelData(string strCardId)
        {
            return CancelCards("DRUG_BAD_ACTION", "CARD_ID", strCardId);
        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            return Query("SELECT A.* FROM DRUG_BAD_ACTION A WHERE A.CARD_ID = :cardId", P("cardId", cardId));
        }

        public DataSet Print(string cardId)
        {
            // Both statements share :cardId, giving the card row and then its drugs ordered by ID.
            DataSet ds = Query("SELECT A.* FROM DRUG_BAD_ACTION A WHERE A.CARD_ID = :cardId;"
                + " SELECT B.* FROM DRUG_BAD_ACTION_USED_DRUG B WHERE B.CARD_ID = :cardId ORDER BY B.ID", P("cardId", cardId));
            // The tables are named, so they can be reached by name as well as by position.
            ds.Tables[0].TableName = "DRUG_BAD_ACTION";
            ds.Tables[1].TableName = "DRUG_BAD_ACTION_USED_DRUG";
            return ds;
        }

        public DataSet GetDrugBadActionName(string inputStr)
        {
            // Any value other than "0" applies the input filter, so "1" means search by inputStr.
            return GetDrugBadActionName(inputStr, "1");
        }

        public DataSet GetDrugBadActionName(string inputStr, string strWhere)
        {
            // FLAG_INVALID = 0 applies in every case. With strWhere "0" both :code tests are
            // bypassed and every valid name returns.
            return Query("SELECT ACTION_ID, INPUT_CODE, ACTION_NAME FROM DRUG_BAD_ACTION_NAME_DICT WHERE FLAG_INVALID = 0"
                + " AND (:strWhere = '0' OR upper(INPUT_CODE) LIKE upper(:code) || '%' OR ACTION_NAME LIKE '%' || :code || '%') ORDER BY ACTION_ID",
                P("code", inputStr), P("strWhere", strWhere));
        }

        public DataSet GetMzDrugName(string inputStr, string PatId)
        {
            return Query(HisDrug, P("code", inputStr));
        }

        public DataSet GetDrugName(string inputStr, string PatId)
        {
            return Query(HisDrug, P("code", inputStr));
        }

        public DataSet GetDrugBadActionChildData(string CARD_NO)
        {
            // The argument named CARD_NO is compared with CARD_ID.
            return Query("SELECT B.* FROM DRUG_BAD_ACTION_USED_DRUG B WHERE B.CARD_ID = :cardId ORDER BY B.ID", P("cardId", CARD_NO));
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("DRUG_BAD_ACTION", "CARD_ID", "EXAMINE_VERIFY_RESULT", CARD_NO, cardOldState, cardNewState, "");
        }

        public string GetCardIdByPatInHosId(string patInHosCode)
        {
            // Matches PAT_IN_HOS_CODE and keeps only the newest non-cancelled card by REPORT_DATE.
            // With no row, Convert.ToString turns null or DBNull into an empty string.
            return Convert.ToString(GetSingle("SELECT CARD_ID FROM DRUG_BAD_ACTION WHERE PAT_IN_HOS_CODE = :code AND CANCEL_DATA = 0 ORDER BY REPORT_DATE DESC LIMIT 1",
                P("code", patInHosCode)));
        }

        public DataSet SearchNoReport(string strSqlT)
        {
            // H exposes IN_HOS_DATE as PAT_IN_TIME for strSqlT. An admission is listed when
            // DRUG_ORDER has a row whose PAT_CODE equals its PAT_IN_HOS_CODE, and no non-cancelled
            // card carries its PAT_IN_HOS_ID; a cancelled card does not count. The LEFT JOIN keeps
            // admissions that lack a PATIENT row.
            return Query("SELECT H.PAT_IN_HOS_ID, H.PAT_IN_HOS_CODE, T.PAT_NAME, T.PAT_SEX, H.DEPT_ID, H.DEPT_NAME, H.BED_NO, H.PAT_IN_TIME"
                + " FROM (SELECT P.*, P.IN_HOS_DATE AS PAT_IN_TIME FROM HIS.PAT_IN_HOSPITAL P) H LEFT JOIN HIS.PATIENT T ON T.OUT_PAT_ID = H.OUT_PAT_ID"
                + " WHERE EXISTS (SELECT 1 FROM HIS.DRUG_ORDER O WHERE O.PAT_CODE = H.PAT_IN_HOS_CODE)"
                + " AND NOT EXISTS (SELECT 1 FROM DRUG_BAD_ACTION D WHERE D.PAT_IN_HOS_ID = H.PAT_IN_HOS_ID AND D.CANCEL_DATA = 0) " + strSqlT + " ORDER BY H.PAT_IN_TIME");
        }

        public DataSet SeacrhDrugBadActionColumn()
        {
            // Reads PostgreSQL's catalog. ATTNUM > 0 skips system columns, NOT ATTISDROPPED skips
            // dropped columns, and only commented columns return, with upper-cased names.
            return Query("SELECT upper(A.ATTNAME) AS column_name, col_description(A.ATTRELID, A.ATTNUM) AS comments FROM pg_attribute A"
                + " WHERE A.ATTRELID = 'drug_bad_action'::regclass AND A.ATTNUM > 0 AND NOT A.ATTISDROPPED AND col_description(A.ATTRELID, A.ATTNUM) IS NOT NULL ORDER BY A.ATTNUM");
        }

        public bool SetDrugBadActionColumn(SEARCH_DICT model)
        {
            return Insert("SEARCH_DICT", model) > 0;
        }

        public bool DeleteColumns(string card_type)
        {
            // The ">= 0" test makes clearing an empty card type succeed. SEARCH_DICT rows are only
            // inserted or deleted in this class, so changing a type's list means deleting it and
            // inserting again.
            return ExecuteSql("DELETE FROM SEARCH_DICT WHERE CARD_TYPE = :cardType", P("cardType", card_type)) >= 0;
        }

        public DataSet GetSearchDict()
        {
            return Query("SELECT CARD_TYPE, COLUMN_NAME FROM SEARCH_DICT ORDER BY CARD_TYPE");
        }
    }
}
