/*
 * Reads, updates and finds the highest card number among OUT_CARDS rows. The select uses Columns,
 * whose aliases drop the underscores so each column name matches an OutCards property apart from
 * letter case, and GetModel builds the model from that data set.
 */
using System;
using ZYHISModel;

namespace ZYHISDAL.Out
{
    /// <summary>
    /// 门诊读卡器的卡：OUT_CARDS 表
    /// </summary>
    public interface IOutCardsDAL
    {
        /// <summary>
        /// 按卡ID取卡，没有时为null
        /// </summary>
        OutCards SelectOutCards(decimal outCardId);
        bool UpdateOutCards(OutCards model);

        /// <summary>
        /// 最大的卡号，没有卡时为空字符串
        /// </summary>
        string SelectMaxCardNo();
    }

    public class OutCardsDAL : AbstractDAL, IOutCardsDAL
    {
        private const string Columns = "OUT_CARD_ID AS OUTCARDID, OUT_CARD_NO AS OUTCARDNO, CARD_TYPE AS CARDTYPE, CARD_STATUS AS CARDSTATUS,"
            + " SIGN_BANK_CARD_CODE AS SIGNBANKCARDCODE, LOCK_OPERATOR_ID AS LOCKOPERATORID, LOCK_WORKSTATION_ID AS LOCKWORKSTATIONID";

        public OutCards SelectOutCards(decimal outCardId)
        {
            return GetModel<OutCards>(Query("SELECT " + Columns + " FROM OUT_CARDS WHERE OUT_CARD_ID = :id", P("id", outCardId)));
        }

        public bool UpdateOutCards(OutCards model)
        {
            // Writes all six non-key columns from the model, keyed by OutCardId; false means no
            // card has that id.
            return ExecuteSql("UPDATE OUT_CARDS SET OUT_CARD_NO = :cardNo, CARD_TYPE = :cardType, CARD_STATUS = :cardStatus, SIGN_BANK_CARD_CODE = :bankCode,"
                + " LOCK_OPERATOR_ID = :lockOperator, LOCK_WORKSTATION_ID = :lockWorkstation WHERE OUT_CARD_ID = :id",
                P("cardNo", model.OutCardNo), P("cardType", model.CardType), P("cardStatus", model.CardStatus), P("bankCode", model.SignBankCardCode),
                P("lockOperator", model.LockOperatorId), P("lockWorkstation", model.LockWorkstationId), P("id", model.OutCardId)) > 0;
        }

        public string SelectMaxCardNo()
        {
            // Convert.ToString turns a null or DBNull result into an empty string, which is the
            // no-cards case.
            return Convert.ToString(GetSingle("SELECT MAX(OUT_CARD_NO) FROM OUT_CARDS"));
        }
    }
}
