/*
 * Inserts, lists and deletes NURSE_TRACK_REMARK rows by card number; a deletion removes every
 * remark of the card at once.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.NurseTrackRemark
{
    /// <summary>
    /// 护理追踪记录：NURSE_TRACK_REMARK 表，按卡号属于一张卡片；修改卡片时先按卡号删除再重新添加
    /// </summary>
    public interface INurseTrackRemark
    {
        bool AddNurseTrackRemarkData(NURSE_TRACK_REMARK model);
        bool DeleteNurseTrackRemarkData(string CARD_NO);

        /// <summary>
        /// 卡片的追踪记录（参数为卡号）
        /// </summary>
        DataSet GetNurseTrackRemarkDataList(string cardNo);

        /// <summary>
        /// 压力性损伤讨论记录的护士意见（同为追踪记录），按卡号删除
        /// </summary>
        bool DeleteRecordPressureSoresDiscussion(string CARD_NO);
    }

    public class NurseTrackRemarkDAL : AbstractDAL, INurseTrackRemark
    {
        public bool AddNurseTrackRemarkData(NURSE_TRACK_REMARK model)
        {
            // True only when a row was inserted.
            return Insert("NURSE_TRACK_REMARK", model) > 0;
        }

        /// <summary>
        /// 卡片没有追踪记录时也返回true
        /// </summary>
        public bool DeleteNurseTrackRemarkData(string CARD_NO)
        {
            ExecuteSql("DELETE FROM NURSE_TRACK_REMARK WHERE CARD_NO = :card_no", P("card_no", CARD_NO));
            return true;
        }

        public DataSet GetNurseTrackRemarkDataList(string cardNo)
        {
            // Ordering by REMARK_ID keeps the remarks in the same order across reads.
            return Query("SELECT * FROM NURSE_TRACK_REMARK WHERE CARD_NO = :card_no ORDER BY REMARK_ID", P("card_no", cardNo));
        }

        public bool DeleteRecordPressureSoresDiscussion(string CARD_NO)
        {
            // Runs the same delete on the same table, so it removes every remark of the card, not
            // only the pressure-injury discussion opinions, and likewise always returns true.
            return DeleteNurseTrackRemarkData(CARD_NO);
        }
    }
}
