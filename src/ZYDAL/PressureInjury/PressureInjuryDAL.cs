/*
 * Data access for pressure injury cards in PRESSURE_INJURY. Each method is a single call to a
 * helper inherited from AbstractDAL, with the table name fixed and CARD_NO as the key for update,
 * print and cancel.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.PressureInjury
{
    /// <summary>
    /// 压力性损伤（压疮）报告卡（PRESSURE_INJURY）
    /// </summary>
    public interface IPressureInjury
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_PRESSURE_INJURY 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(Model.PRESSURE_INJURY model);

        /// <summary>
        /// 按卡号修改，模型中有值的列写入
        /// </summary>
        bool UpdateData(Model.PRESSURE_INJURY model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询卡片：条件直接接在卡片表的 WHERE 之后（可带 ORDER BY）
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);
    }

    public class PressureInjuryDAL : AbstractDAL, IPressureInjury
    {
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_PRESSURE_INJURY").ToString();
        }

        public bool AddData(Model.PRESSURE_INJURY model)
        {
            // True only when Insert returns a positive count.
            return Insert("PRESSURE_INJURY", model) > 0;
        }

        public bool UpdateData(Model.PRESSURE_INJURY model)
        {
            return Update("PRESSURE_INJURY", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            // The card number is bound as :cardNo, and cancelled cards are returned too.
            return Query("SELECT * FROM PRESSURE_INJURY WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // No CANCEL_DATA filter is added, so cancelled cards appear unless strWhere excludes
            // them; 1=1 lets strWhere begin with AND, and an empty strWhere returns the whole
            // table.
            return Query("SELECT * FROM PRESSURE_INJURY WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("PRESSURE_INJURY", "CARD_NO", CardNo);
        }
    }
}
