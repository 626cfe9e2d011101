/*
 * Stores catheter slippage and unplanned extubation report cards in CATHETER_SLIPPAGE. A card
 * takes its number from GetMaxIdentityKey and is written with AddData and UpdateData, both keyed
 * on CARD_NO. State changes and voiding go through the shared AbstractDAL helpers SetCardState and
 * CancelCards, each given this table and its key column. GetList joins each card to its own report
 * fields so that caller filters can use either alias.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.CatheterSlippage
{
    /// <summary>
    /// 导管滑脱/非计划性拔管不良事件报告卡
    /// </summary>
    public interface ICatheterSlippage
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_CATHETER_SLIPPAGE 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(Model.CATHETER_SLIPPAGE model);
        bool UpdateData(Model.CATHETER_SLIPPAGE model);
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

    public class CatheterSlippageDAL : AbstractDAL, ICatheterSlippage
    {
        //查询条件中的 B：同一张卡片的上报信息（上报科室同时名为 REPORT_DEPT_ID）
        private const string ReportInfo = " JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, REPORT_DEPT_CODE AS REPORT_DEPT_ID, CANCEL_DATA FROM CATHETER_SLIPPAGE) B ON B.CARD_NO = A.CARD_NO";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_CATHETER_SLIPPAGE").ToString();
        }

        public bool AddData(Model.CATHETER_SLIPPAGE model)
        {
            return Insert("CATHETER_SLIPPAGE", model) > 0;
        }

        public bool UpdateData(Model.CATHETER_SLIPPAGE model)
        {
            return Update("CATHETER_SLIPPAGE", model, "CARD_NO") > 0;
        }

        /// <summary>
        /// A.* already holds every card column; the two aliases only add copies under the names the
        /// workflow reads.
        /// </summary>
        public DataSet Print(string CARD_NO)
        {
            //流程发消息时按 REPORT_DEPT_ID、REPORTER 读上报科室和上报人
            return Query("SELECT A.*, A.REPORT_DEPT_CODE AS REPORT_DEPT_ID, A.REPORT_USER_NAME AS REPORTER FROM CATHETER_SLIPPAGE A WHERE A.CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere is pasted after WHERE 1=1, so it must be empty or start with AND; an empty
            // string returns every card. B is the same table matched on CARD_NO, so each card row
            // appears once for every row sharing its CARD_NO.
            return Query("SELECT A.* FROM CATHETER_SLIPPAGE A" + ReportInfo + " WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            // CardNo is passed whole to CancelCards, which the complaint and HS card DALs also
            // call with their own table names.
            return CancelCards("CATHETER_SLIPPAGE", "CARD_NO", CardNo);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            // REPORT_CARD_STATE is the column changed; the old and new states and the trailing
            // empty string go to SetCardState unchanged.
            return SetCardState("CATHETER_SLIPPAGE", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }
    }
}
