/*
 * Reads and writes medication-error report cards in table DRUG_ERROR through the AbstractDAL
 * helpers. A new card takes its number from GetMaxIdentityKey. AddData stores it and UpdateData
 * later changes it, matched on CARD_NO. GetList and Print read cards back. CancelData and
 * UpdateCardState change a card's flags in place, so rows are never deleted here. GetList callers
 * pass raw SQL that may use alias A for the card and alias B for its report columns.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.DrugError
{
    /// <summary>
    /// 给药错误不良事件报告卡
    /// </summary>
    public interface IDrugError
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_DRUG_ERROR 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        /// <summary>
        /// True when the insert affected at least one row.
        /// </summary>
        bool AddData(Model.DRUG_ERROR model);
        /// <summary>
        /// Matches on CARD_NO, so the model must carry an existing card number; an unknown number
        /// updates nothing and returns false.
        /// </summary>
        bool UpdateData(Model.DRUG_ERROR model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询卡片：条件中 A 为卡片，B 为卡片的上报信息（REPORT_DATE、REPORT_USER_SYS_ID、REPORT_DEPT_CODE 又名 REPORT_DEPT_ID、CANCEL_DATA）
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

    public class DrugErrorDAL : AbstractDAL, IDrugError
    {
        //查询条件中的 B：同一张卡片的上报信息（上报科室同时名为 REPORT_DEPT_ID）
        private const string ReportInfo = " JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, REPORT_DEPT_CODE AS REPORT_DEPT_ID, CANCEL_DATA FROM DRUG_ERROR) B ON B.CARD_NO = A.CARD_NO";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_DRUG_ERROR").ToString();
        }

        public bool AddData(Model.DRUG_ERROR model)
        {
            return Insert("DRUG_ERROR", model) > 0;
        }

        public bool UpdateData(Model.DRUG_ERROR model)
        {
            return Update("DRUG_ERROR", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            //流程发消息时按 REPORT_DEPT_ID、REPORTER 读上报科室和上报人
            return Query("SELECT A.*, A.REPORT_DEPT_CODE AS REPORT_DEPT_ID, A.REPORT_USER_NAME AS REPORTER FROM DRUG_ERROR A WHERE A.CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // The condition is appended after "WHERE 1=1", so it must start with AND (or ORDER BY)
            // and is used as raw SQL text. An empty string lists every card, cancelled ones
            // included.
            return Query("SELECT A.* FROM DRUG_ERROR A" + ReportInfo + " WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("DRUG_ERROR", "CARD_NO", CardNo);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            // A null old state is passed through, so the change applies whatever state the card is
            // in; the new value goes into REPORT_CARD_STATE.
            return SetCardState("DRUG_ERROR", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }
    }
}
