/*
 * Wraps the INurseTrackRemark DAL for the tracking remarks of fall cards. It can add one remark,
 * list or delete remarks by card number, and delete pressure injury discussion records by card
 * number. Each method gets a fresh DAL from ClassBuilder and returns its result, so the transfer
 * passed to the constructor is not used by these calls. NurseEventTypeBLL uses this class to add
 * remarks for a new fall assessment and to delete and re-add them on update.
 */
using System.Data;
using ZYDAL.NurseTrackRemark;
using ZYHISDAL;
using Model;
using ZYUtilTools;
using TelbeTo;

namespace ZYBLL.NurseTrackRemark
{
    /// <summary>
    /// 跌倒患者追踪记录解释原因
    /// </summary>
    public class NurseTrackRemarkBLL:AbstractBLL
    {
        public NurseTrackRemarkBLL(HISDataObj hisDataObj) : base(hisDataObj) { }
        public NurseTrackRemarkBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj) { }
        /// <summary>
        /// 增加一条新的数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddNurseTrackRemarkData(NURSE_TRACK_REMARK model)
        {
            INurseTrackRemark dal = ClassBuilder.GetInstance().GetClass<INurseTrackRemark>();
            return dal.AddNurseTrackRemarkData(model);
        }

        /// <summary>
        /// 根据卡号删除追踪记录
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public bool DeleteNurseTrackRemarkData(string CARD_NO)
        {
            INurseTrackRemark dal = ClassBuilder.GetInstance().GetClass<INurseTrackRemark>();
            // UpdateFallEventRalriNia calls this before re-adding the remarks, and a false result
            // here makes it skip the re-add.
            return dal.DeleteNurseTrackRemarkData(CARD_NO);
        }
        /// <summary>
        /// 根据卡号查询追踪记录
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetNurseTrackRemarkDataList(string strWhere)
        {
            INurseTrackRemark dal = ClassBuilder.GetInstance().GetClass<INurseTrackRemark>();
            return dal.GetNurseTrackRemarkDataList(strWhere);
        }
        /// <summary>
        /// 根据卡号删除压力性讨论记录
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public bool DeleteRecordPressureSoresDiscussion(string CARD_NO)
        {
            INurseTrackRemark dal = ClassBuilder.GetInstance().GetClass<INurseTrackRemark>();
            return dal.DeleteRecordPressureSoresDiscussion(CARD_NO);
        }
    }
}
