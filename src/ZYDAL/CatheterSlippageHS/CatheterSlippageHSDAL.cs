/*
 * Stores the HS catheter slippage reports in CATHETER_SLIPPAGE_HS, in the same shape as the plain
 * catheter-slippage card DAL. Cards are numbered from their own sequence, inserted, updated by
 * CARD_NO and read singly for printing. GetList joins each card to its report fields for
 * filtering. SearchDataList serves exports: it drops voided cards and adds CARD_ID as a copy of
 * AUTO_ID. CancelData and CancelDataPressureSkinInjuryCardNO make the same CancelCards call on the
 * same table, so both void cards in the same way.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.CatheterSlippageHS
{
    /// <summary>
    /// 导管滑脱病情上报（HS版），表 CATHETER_SLIPPAGE_HS
    /// </summary>
    public interface ICatheterSlippageHS
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_CATHETER_SLIPPAGE_HS 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(CATHETER_SLIPPAGE_HS model);
        bool UpdateData(CATHETER_SLIPPAGE_HS model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询卡片：条件中 A 为卡片，B 为卡片的上报信息（REPORT_DATE、REPORT_DEPT_CODE 又名 REPORT_DEPT_ID、CANCEL_DATA）
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);

        /// <summary>
        /// 导出的卡片（不含作废的）：条件中的列为卡片的列，CARD_ID 即 AUTO_ID
        /// </summary>
        DataSet SearchDataList(string strWhere);

        /// <summary>
        /// 作废病理性压力性损伤原因填报的卡片（同为本表的卡片）
        /// </summary>
        bool CancelDataPressureSkinInjuryCardNO(string CardNo);
    }

    public class CatheterSlippageHSDAL : AbstractDAL, ICatheterSlippageHS
    {
        //查询条件中的 B：同一张卡片的上报信息（上报科室同时名为 REPORT_DEPT_ID）
        private const string ReportInfo = " JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, REPORT_DEPT_CODE AS REPORT_DEPT_ID, CANCEL_DATA FROM CATHETER_SLIPPAGE_HS) B ON B.CARD_NO = A.CARD_NO";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_CATHETER_SLIPPAGE_HS").ToString();
        }

        public bool AddData(CATHETER_SLIPPAGE_HS model)
        {
            return Insert("CATHETER_SLIPPAGE_HS", model) > 0;
        }

        public bool UpdateData(CATHETER_SLIPPAGE_HS model)
        {
            return Update("CATHETER_SLIPPAGE_HS", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            // Returns the card's columns as stored, with none of the aliases that the plain
            // catheter print adds.
            return Query("SELECT * FROM CATHETER_SLIPPAGE_HS WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere must be empty or start with AND, and it may filter on A or on B, the same
            // card's report fields matched on CARD_NO.
            return Query("SELECT A.* FROM CATHETER_SLIPPAGE_HS A" + ReportInfo + " WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("CATHETER_SLIPPAGE_HS", "CARD_NO", CardNo);
        }

        public DataSet SearchDataList(string strWhere)
        {
            // The inner select is wrapped so that strWhere can name CARD_ID as well as the table's
            // own columns. CANCEL_DATA = 0 keeps voided cards out, and strWhere must start with
            // AND.
            return Query("SELECT * FROM (SELECT C.*, C.AUTO_ID AS CARD_ID FROM CATHETER_SLIPPAGE_HS C) A WHERE CANCEL_DATA = 0 " + strWhere);
        }

        public bool CancelDataPressureSkinInjuryCardNO(string CardNo)
        {
            // Same table, key column and helper call as CancelData.
            return CancelCards("CATHETER_SLIPPAGE_HS", "CARD_NO", CardNo);
        }
    }
}
