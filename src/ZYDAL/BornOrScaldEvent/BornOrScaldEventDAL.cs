/*
 * Reads and writes burn/scald event reports (BORN_OR_SCALD_EVENT), their burn-site rows and
 * catheter-slippage reports (PY_CATHETER_SLIPPAGE), with each method making one AbstractDAL call
 * on one table. A new report takes its CARD_NO from GetMaxAndCardNo or GetMaxAndCardNoPy before
 * SaveData or SaveDataCatheter stores it. Site rows carry that same CARD_NO, are saved one at a
 * time with SaveDataPart and are read back in PART_ID order. DeleteChildData clears every site of
 * the given reports, so replacing a report's sites means deleting them and then inserting them
 * again.
 */
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.BornOrScaldEvent
{
    /// <summary>
    /// 灼烫事件报告（BORN_OR_SCALD_EVENT）及其烫伤部位（BORN_OR_SCALD_EVENT_PART，按 CARD_NO 属于一张报告），
    /// 置管滑脱事件报告（PY_CATHETER_SLIPPAGE）
    /// </summary>
    public interface IBornOrScaldEvent
    {
        /// <summary>
        /// 新灼烫事件报告的ID（序列 SEQ_BORN_OR_SCALD_EVENT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        /// <summary>
        /// Success means Insert affected at least one row; the model must already carry its
        /// CARD_NO.
        /// </summary>
        bool SaveData(BORN_OR_SCALD_EVENT model);
        bool SaveDataPart(BORN_OR_SCALD_EVENT_PART model);

        /// <summary>
        /// 按卡号修改，模型中有值的列写入
        /// </summary>
        bool UpdateData(BORN_OR_SCALD_EVENT model);

        /// <summary>
        /// 删除烫伤部位：cardIdStr 为 'a','b' 形式的卡号；没有部位时也返回true
        /// </summary>
        bool DeleteChildData(string cardIdStr);
        DataSet GetBornScaldDataByCardNo(string CARD_NO);
        DataSet GetBornScaldDataPartByCardNo(string CARD_NO);

        /// <summary>
        /// 新置管滑脱事件报告的ID（序列 SEQ_PY_CATHETER_SLIPPAGE 的下一个值）
        /// </summary>
        string GetMaxAndCardNoPy();
        bool SaveDataCatheter(PY_CATHETER_SLIPPAGE model);

        /// <summary>
        /// 按卡号修改，模型中有值的列写入
        /// </summary>
        bool UpdateCatheter(PY_CATHETER_SLIPPAGE model);
        DataSet GetCatheterDataByCardNo(string CARD_NO);
    }

    public class BornOrScaldEventDAL : AbstractDAL, IBornOrScaldEvent
    {
        public string GetMaxAndCardNo()
        {
            // The sequence value is returned as text; a sequence never hands out the same value
            // twice, so a report that is never saved leaves a gap in the numbers.
            return NextVal("SEQ_BORN_OR_SCALD_EVENT").ToString();
        }

        public bool SaveData(BORN_OR_SCALD_EVENT model)
        {
            return Insert("BORN_OR_SCALD_EVENT", model) > 0;
        }

        public bool SaveDataPart(BORN_OR_SCALD_EVENT_PART model)
        {
            return Insert("BORN_OR_SCALD_EVENT_PART", model) > 0;
        }

        public bool UpdateData(BORN_OR_SCALD_EVENT model)
        {
            // CARD_NO is the key column matched in the WHERE clause, so the result is false when
            // no report has the model's card number.
            return Update("BORN_OR_SCALD_EVENT", model, "CARD_NO") > 0;
        }

        public bool DeleteChildData(string cardIdStr)
        {
            // The affected-row count is discarded, so the method succeeds whether or not any site
            // matched; CardNoList turns the quoted, comma-separated card numbers into the single
            // value bound to :cardNos.
            ExecuteSql("DELETE FROM BORN_OR_SCALD_EVENT_PART WHERE CARD_NO = ANY(:cardNos)", P("cardNos", CardNoList(cardIdStr)));
            return true;
        }

        public DataSet GetBornScaldDataByCardNo(string CARD_NO)
        {
            return Query("SELECT * FROM BORN_OR_SCALD_EVENT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetBornScaldDataPartByCardNo(string CARD_NO)
        {
            // Ordering by PART_ID returns the sites in a stable order on every read.
            return Query("SELECT * FROM BORN_OR_SCALD_EVENT_PART WHERE CARD_NO = :cardNo ORDER BY PART_ID", P("cardNo", CARD_NO));
        }

        public string GetMaxAndCardNoPy()
        {
            return NextVal("SEQ_PY_CATHETER_SLIPPAGE").ToString();
        }

        public bool SaveDataCatheter(PY_CATHETER_SLIPPAGE model)
        {
            return Insert("PY_CATHETER_SLIPPAGE", model) > 0;
        }

        public bool UpdateCatheter(PY_CATHETER_SLIPPAGE model)
        {
            return Update("PY_CATHETER_SLIPPAGE", model, "CARD_NO") > 0;
        }

        public DataSet GetCatheterDataByCardNo(string CARD_NO)
        {
            return Query("SELECT * FROM PY_CATHETER_SLIPPAGE WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }
    }
}
