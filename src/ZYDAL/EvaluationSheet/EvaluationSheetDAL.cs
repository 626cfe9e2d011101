/*
 * Stores catheter-slip and fall risk assessment sheets, each as one main row per inpatient code
 * plus one child row per assessment. The save methods insert single rows, and the update methods
 * match the main row by PAT_IN_HOS_CODE. The delete methods clear all child rows for a list of
 * inpatient codes, so a patient's assessment list can be deleted and then inserted again. Reads
 * return the main row, or the child rows ordered by ID. GetHighAssessPeople combines both kinds
 * into one result, with an ASSESS_TYPE column naming the sheet.
 */
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.EvaluationSheet
{
    /// <summary>
    /// 评估单：管路滑脱风险评估单（CATHETER_RISK_ASSESS 及各次评估 CATHETER_RISK_ASSESS_COLUMN）、
    /// 跌倒坠床风险评估单（FALL_EVENT_RISK_ASSESS 及各次评分 FALL_EVENT_RISK_ASSESS_C），均按住院号（PAT_IN_HOS_CODE）每个患者一张
    /// </summary>
    public interface IEvaluationSheet
    {
        /// <summary>
        /// 高风险患者：最近一次跌倒坠床评分不低于4分或最近一次管路滑脱评估不低于12分的患者，ASSESS_TYPE 为评估单类型
        /// </summary>
        DataSet GetHighAssessPeople();

        #region 管路滑脱风险评估单
        /// <summary>
        /// 评估单的最大 CARD_ID，还没有评估单时为空
        /// </summary>
        string GetMaxId();
        bool SaveMainTableData(CATHETER_RISK_ASSESS model);
        bool Savecolumnlists(CATHETER_RISK_ASSESS_COLUMN model);

        /// <summary>
        /// 按住院号修改评估单
        /// </summary>
        bool UpdateCatheterAssessMain(CATHETER_RISK_ASSESS model);

        /// <summary>
        /// 删除各次评估：patInhosCode 为 'a','b' 形式的住院号；没有评估时也返回true
        /// </summary>
        bool DeleteUsedCatheterAssessChild(string patInhosCode);
        DataSet SelectCatheterAssess(string patInhosCode);
        DataSet SelectCatheterAssessChild(string patInhosCode);
        #endregion

        #region 跌倒坠床风险评估单
        bool SaveMainTableData(FALL_EVENT_RISK_ASSESS model);
        bool SaveChildData(FALL_EVENT_RISK_ASSESS_C model);

        /// <summary>
        /// 按住院号修改评估单
        /// </summary>
        bool ModifyMainFallEventAssess(FALL_EVENT_RISK_ASSESS model);

        /// <summary>
        /// 删除各次评分：patInHosCode 为 'a','b' 形式的住院号；没有评分时也返回true
        /// </summary>
        bool DeleteChildFallEventAssess(string patInHosCode);
        DataSet GetFallEventAssessData(string patInHosCode);
        DataSet GetFallEventAssessChildData(string patInHosCode);
        #endregion
    }

    public class EvaluationSheetDAL : AbstractDAL, IEvaluationSheet
    {
        //高风险分值：跌倒坠床风险评估总分≥4分、管路滑脱风险评估总分≥12分为高危
        private const int FallHighScore = 4;
        private const int CatheterHighScore = 12;

        /// <summary>
        /// 分值列的数值，不是数字时为空
        /// </summary>
        private static string Score(string column)
        {
            // PostgreSQL regex match, then cast: "12" or "4.5" become numbers, while "4分", "-1", "
            // 4" or an empty value give NULL. A NULL comparison drops the row instead of failing
            // the cast.
            return "CASE WHEN " + column + " ~ '^[0-9]+(\\.[0-9]+)?$' THEN " + column + "::numeric END";
        }

        public DataSet GetHighAssessPeople()
        {
            // DISTINCT ON keeps one child row per patient, the first in its ORDER BY: the latest
            // date, with undated rows sorted after dated ones and equal dates broken by the higher
            // ID. The threshold is tested only on that latest row, so a patient whose earlier
            // score was high but latest is low is not listed. The inner join drops patients
            // lacking a main row or any child row. Column names come from the first SELECT, and
            // ORDER BY 1, 2 sorts by sheet type, then inpatient code.
            return Query("SELECT '跌倒坠床' AS ASSESS_TYPE, M.PAT_IN_HOS_CODE, M.PAT_NAME, M.PAT_DEPT AS DEPT_NAME, M.BED_NO, C.TOTAL_SCORE AS SCORE, C.SCORE_DATE AS ASSESS_DATE"
                + " FROM FALL_EVENT_RISK_ASSESS M JOIN (SELECT DISTINCT ON (PAT_IN_HOS_CODE) * FROM FALL_EVENT_RISK_ASSESS_C ORDER BY PAT_IN_HOS_CODE, SCORE_DATE DESC NULLS LAST, ID DESC) C"
                + " ON C.PAT_IN_HOS_CODE = M.PAT_IN_HOS_CODE WHERE " + Score("C.TOTAL_SCORE") + " >= " + FallHighScore
                + " UNION ALL"
                + " SELECT '管路滑脱', M.PAT_IN_HOS_CODE, M.PAT_NAME, M.DEPT_NAME, M.BED_NO, C.SCORE, C.ASSESS_TIME"
                + " FROM CATHETER_RISK_ASSESS M JOIN (SELECT DISTINCT ON (PAT_IN_HOS_CODE) * FROM CATHETER_RISK_ASSESS_COLUMN ORDER BY PAT_IN_HOS_CODE, ASSESS_TIME DESC NULLS LAST, ID DESC) C"
                + " ON C.PAT_IN_HOS_CODE = M.PAT_IN_HOS_CODE WHERE " + Score("C.SCORE") + " >= " + CatheterHighScore
                + " ORDER BY 1, 2");
        }

        public string GetMaxId()
        {
            // The cast makes the comparison numeric, so "10" beats "9"; a CARD_ID that is not a
            // number makes the cast raise a database error.
            object maxId = GetSingle("SELECT max(CARD_ID::numeric) FROM CATHETER_RISK_ASSESS");
            // An empty table gives a NULL maximum. It ends as an empty string whether it arrives
            // as null or as DBNull, whose ToString is empty, so callers must read "" as no sheet
            // yet.
            return maxId == null ? "" : maxId.ToString();
        }

        public bool SaveMainTableData(CATHETER_RISK_ASSESS model)
        {
            return Insert("CATHETER_RISK_ASSESS", model) > 0;
        }

        public bool Savecolumnlists(CATHETER_RISK_ASSESS_COLUMN model)
        {
            return Insert("CATHETER_RISK_ASSESS_COLUMN", model) > 0;
        }

        public bool UpdateCatheterAssessMain(CATHETER_RISK_ASSESS model)
        {
            // Matches on PAT_IN_HOS_CODE, so every main row with that inpatient code is
            // overwritten; returns false when no sheet exists for that code.
            return Update("CATHETER_RISK_ASSESS", model, "PAT_IN_HOS_CODE") > 0;
        }

        public bool DeleteUsedCatheterAssessChild(string patInhosCode)
        {
            // CardNoList turns the quoted list into an array matched with ANY, so one call clears
            // child rows for several patients. The affected count is ignored, and true comes back
            // even when nothing matched.
            ExecuteSql("DELETE FROM CATHETER_RISK_ASSESS_COLUMN WHERE PAT_IN_HOS_CODE = ANY(:codes)", P("codes", CardNoList(patInhosCode)));
            return true;
        }

        public DataSet SelectCatheterAssess(string patInhosCode)
        {
            return Query("SELECT * FROM CATHETER_RISK_ASSESS WHERE PAT_IN_HOS_CODE = :code", P("code", patInhosCode));
        }

        public DataSet SelectCatheterAssessChild(string patInhosCode)
        {
            // Ordered by ID, not by assessment time.
            return Query("SELECT * FROM CATHETER_RISK_ASSESS_COLUMN WHERE PAT_IN_HOS_CODE = :code ORDER BY ID", P("code", patInhosCode));
        }

        public bool SaveMainTableData(FALL_EVENT_RISK_ASSESS model)
        {
            return Insert("FALL_EVENT_RISK_ASSESS", model) > 0;
        }

        public bool SaveChildData(FALL_EVENT_RISK_ASSESS_C model)
        {
            return Insert("FALL_EVENT_RISK_ASSESS_C", model) > 0;
        }

        public bool ModifyMainFallEventAssess(FALL_EVENT_RISK_ASSESS model)
        {
            return Update("FALL_EVENT_RISK_ASSESS", model, "PAT_IN_HOS_CODE") > 0;
        }

        public bool DeleteChildFallEventAssess(string patInHosCode)
        {
            // Works like the catheter child delete: several quoted codes at once, and always true.
            ExecuteSql("DELETE FROM FALL_EVENT_RISK_ASSESS_C WHERE PAT_IN_HOS_CODE = ANY(:codes)", P("codes", CardNoList(patInHosCode)));
            return true;
        }

        public DataSet GetFallEventAssessData(string patInHosCode)
        {
            return Query("SELECT * FROM FALL_EVENT_RISK_ASSESS WHERE PAT_IN_HOS_CODE = :code", P("code", patInHosCode));
        }

        public DataSet GetFallEventAssessChildData(string patInHosCode)
        {
            // Ordered by ID, not by SCORE_DATE.
            return Query("SELECT * FROM FALL_EVENT_RISK_ASSESS_C WHERE PAT_IN_HOS_CODE = :code ORDER BY ID", P("code", patInHosCode));
        }
    }
}
