/*
 * Stores and reads occupational exposure report cards in PROFESSION_REVEAL_REPORT through the
 * shared helpers of AbstractDAL. A new card number comes from a database sequence. Update and
 * GetCardDataByCardId both find the card by CARD_NO.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.ProfessionRevealReport
{
    /// <summary>
    /// 职业暴露（职业接触史）报告卡
    /// </summary>
    public interface IProfessionRevealReport
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_PROFESSION_REVEAL_REPORT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        /// <summary>
        /// Returns true only when the insert reports at least one affected row.
        /// </summary>
        bool Add(Maticsoft.Model.PROFESSION_REVEAL_REPORT model);
        /// <summary>
        /// Matches the stored card on CARD_NO and returns false when the update reports no affected
        /// row.
        /// </summary>
        bool Update(Maticsoft.Model.PROFESSION_REVEAL_REPORT model);

        /// <summary>
        /// 按卡号读取卡片
        /// </summary>
        DataSet GetCardDataByCardId(string CARD_NO);
    }

    public class ProfessionRevealReportDAL : AbstractDAL, IProfessionRevealReport
    {
        public string GetMaxAndCardNo()
        {
            // The sequence value comes back as text, so 1052 is returned as "1052".
            return NextVal("SEQ_PROFESSION_REVEAL_REPORT").ToString();
        }

        public bool Add(Maticsoft.Model.PROFESSION_REVEAL_REPORT model)
        {
            return Insert("PROFESSION_REVEAL_REPORT", model) > 0;
        }

        public bool Update(Maticsoft.Model.PROFESSION_REVEAL_REPORT model)
        {
            return Update("PROFESSION_REVEAL_REPORT", model, "CARD_NO") > 0;
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            // The card number is a bound parameter. An unknown number yields a DataSet whose table
            // has no rows.
            return Query("SELECT * FROM PROFESSION_REVEAL_REPORT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }
    }
}
