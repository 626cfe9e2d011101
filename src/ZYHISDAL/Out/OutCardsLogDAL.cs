/*
 * Inserts, updates, deletes and lists OUT_CARDS_LOG rows. Insert and update share the Values
 * placeholder list and the Parameters array, so the column lists in both statements must keep the
 * order of Values; the insert puts :id first for CARD_LOG_ID, while the update uses it in WHERE.
 */
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.Out
{
    /// <summary>
    /// 门诊读卡器卡的操作记录：OUT_CARDS_LOG 表
    /// </summary>
    public interface IOutCardsLogDAL
    {
        /// <summary>
        /// 新增记录，CardLogId 取序列 SEQ_OUT_CARDS_LOG 的下一个值
        /// </summary>
        bool InserOutCardsLog(OutCardsLog model);
        bool UpdateOutCardsLog(OutCardsLog model);

        /// <summary>
        /// 按条件删除，条件为 WHERE 之后的部分
        /// </summary>
        bool DeleteList(string strWhere);

        /// <summary>
        /// 按条件查询，条件为 WHERE 之后的部分，为空时查询全部
        /// </summary>
        DataSet GetList(string strWhere);
    }

    public class OutCardsLogDAL : AbstractDAL, IOutCardsLogDAL
    {
        /// <summary>
        /// Eleven placeholders, one per column after CARD_LOG_ID, in the order of the column lists.
        /// </summary>
        private const string Values = ":createTime, :cardId, :cardNo, :operatorId, :operatorDeptId, :logType, :oldCardType, :cardStatus, :oldCardStatus, :oldCardNo, :bankCode";

        public bool InserOutCardsLog(OutCardsLog model)
        {
            // The id is set on the model before Parameters reads it, so :id carries the new value
            // and the caller sees it afterwards.
            model.CardLogId = NextVal("SEQ_OUT_CARDS_LOG");
            return ExecuteSql("INSERT INTO OUT_CARDS_LOG (CARD_LOG_ID, CREATE_TIME, OUT_CARD_ID, OUT_CARD_NO, OPERATOR_ID, OPERATOR_DEPT_ID, LOG_TYPE, OLD_CARD_TYPE,"
                + " CARD_STATUS, OLD_CARD_STATUS, OLD_OUT_CARD_NO, SIGN_BANK_CARD_CODE) VALUES (:id, " + Values + ")", Parameters(model)) > 0;
        }

        public bool UpdateOutCardsLog(OutCardsLog model)
        {
            // Uses PostgreSQL's SET (columns) = (values) form so the shared Values string fits;
            // the row is found by CardLogId.
            return ExecuteSql("UPDATE OUT_CARDS_LOG SET (CREATE_TIME, OUT_CARD_ID, OUT_CARD_NO, OPERATOR_ID, OPERATOR_DEPT_ID, LOG_TYPE, OLD_CARD_TYPE,"
                + " CARD_STATUS, OLD_CARD_STATUS, OLD_OUT_CARD_NO, SIGN_BANK_CARD_CODE) = (" + Values + ") WHERE CARD_LOG_ID = :id", Parameters(model)) > 0;
        }

        public bool DeleteList(string strWhere)
        {
            return ExecuteSql("DELETE FROM OUT_CARDS_LOG WHERE " + strWhere) > 0;
        }

        public DataSet GetList(string strWhere)
        {
            // A null or empty condition lists all rows, in ascending CARD_LOG_ID order.
            return Query("SELECT * FROM OUT_CARDS_LOG" + (string.IsNullOrEmpty(strWhere) ? "" : " WHERE " + strWhere) + " ORDER BY CARD_LOG_ID");
        }

        private static Npgsql.NpgsqlParameter[] Parameters(OutCardsLog model)
        {
            // Twelve parameters, :id included, serve both statements.
            return new[]
            {
                P("id", model.CardLogId), P("createTime", model.CreateTime), P("cardId", model.OutCardId), P("cardNo", model.OutCardNo),
                P("operatorId", model.OperatorId), P("operatorDeptId", model.OperatorDeptId), P("logType", model.LogType), P("oldCardType", model.OldCardType),
                P("cardStatus", model.CardStatus), P("oldCardStatus", model.OldCardStatus), P("oldCardNo", model.OldOutCardNo), P("bankCode", model.SignBankCardCode)
            };
        }
    }
}
