/*
 * Stores bed-fall event forms in FALL_BED_EVENT: new numbers come from SEQ_FALL_BED_EVENT, and
 * rows are inserted, updated by CARD_NO, read by card number and listed with a caller condition.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.FallOutBedEvent
{
    /// <summary>
    /// 离床坠床事件（护理不良事件报告卡的坠床子表单），表 FALL_BED_EVENT
    /// </summary>
    public interface IFallOutBedEvent
    {
        /// <summary>
        /// 新坠床事件的ID（序列 SEQ_FALL_BED_EVENT 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(FALL_BED_EVENT model);

        /// <summary>
        /// 按卡号修改
        /// </summary>
        bool UpdateData(FALL_BED_EVENT model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询：条件中的列为 FALL_BED_EVENT 的列，REPORT_DATE 为填报（创建）时间 CREAT_DATE
        /// </summary>
        DataSet GetList(string strWhere);
    }

    public class FallOutBedEventDAL : AbstractDAL, IFallOutBedEvent
    {
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_FALL_BED_EVENT").ToString();
        }

        public bool AddData(FALL_BED_EVENT model)
        {
            return Insert("FALL_BED_EVENT", model) > 0;
        }

        public bool UpdateData(FALL_BED_EVENT model)
        {
            return Update("FALL_BED_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            return Query("SELECT * FROM FALL_BED_EVENT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // The subquery copies CREAT_DATE into REPORT_DATE so date filters written for other
            // cards also work here. Conditions refer to alias A and must begin with AND, and
            // cancelled rows are not excluded.
            return Query("SELECT * FROM (SELECT F.*, F.CREAT_DATE AS REPORT_DATE FROM FALL_BED_EVENT F) A WHERE 1=1 " + strWhere);
        }
    }
}
