/*
 * Data access for NURSE_EVENT_ARR nursing-event detail cards. A new card number comes from a
 * sequence; cards are inserted, and updated keyed by CARD_NO, through Insert and Update. The class
 * also reads cards by number or condition, and handles cancellation and state changes keyed by
 * CARD_NO.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.NurseEventArr
{
    /// <summary>
    /// 护理不良事件的分类明细卡（压力性损伤、沟通、输血反应、手术并发症等）
    /// </summary>
    public interface INurseEventArr
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_NURSE_EVENT_ARR 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(ZYModel.ZYAERS.NURSE_EVENT_ARR model);
        bool UpdateData(ZYModel.ZYAERS.NURSE_EVENT_ARR model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询卡片：条件中 A 为本卡，B 为指向本卡的护理不良事件卡片（REPORT_DATE、REPORT_USER_SYS_ID、REPORT_DEPT_ID、CANCEL_DATA），还没有时为空
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);
    }

    public class NurseEventArrDAL : AbstractDAL, INurseEventArr
    {
        public string GetMaxIdentityKey()
        {
            // Each call consumes a sequence value even if the card is never saved, so card numbers
            // may skip.
            return NextVal("SEQ_NURSE_EVENT_ARR").ToString();
        }

        public bool AddData(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        {
            // True only when the insert wrote at least one row.
            return Insert("NURSE_EVENT_ARR", model) > 0;
        }

        public bool UpdateData(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        {
            // CARD_NO is the key column; returns false when no row was updated, for example for an
            // unknown card number.
            return Update("NURSE_EVENT_ARR", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            return Query("SELECT * FROM NURSE_EVENT_ARR WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // The LEFT JOIN keeps cards that no medical event points to yet, with the B columns
            // null, and repeats a card once for each event that points to it. strWhere follows
            // WHERE 1=1, so it is either empty or begins with AND.
            return Query("SELECT A.*, B.REPORT_DATE, B.REPORT_DEPT_ID, B.REPORT_DEPT_NAME, B.REPORT_USER_SYS_ID, B.REPORTER"
                + " FROM NURSE_EVENT_ARR A LEFT JOIN MEDICAL_ADVERSE_EVENT B ON B.NURSE_EVENT_CHILD_CARD_NO = A.CARD_NO WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("NURSE_EVENT_ARR", "CARD_NO", CardNo);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("NURSE_EVENT_ARR", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }
    }
}
