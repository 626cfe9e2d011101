/*
 * Exposes the message-class, message-record and OA-message operations as a single object that
 * other layers can call. It keeps no state of its own beyond the transfer and hisDataObj it
 * inherits from AbstractBLL. Each method builds a new MessageBL from those two values, calls the
 * method of the same or a similar name through IMessageBL, and returns that result unchanged. No
 * call needs to come before another, and no argument is checked or changed at this layer, so every
 * rule on ids, lists and statuses is enforced further down.
 */
using System.Data;
using TelbeTo.Message;
using ZYHISModel.COMM;
using ZYUtilTools;

namespace TelbeTo
{
    public class FaceMessage: AbstractBLL
    {
        /// <summary>
        /// The one-argument form passes only hisDataObj to the base, so each MessageBL created
        /// later gets whatever transfer the base holds for this instance.
        /// </summary>
        public FaceMessage(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
            
        }

        /// <summary>
        /// The two-argument form supplies the transfer explicitly, so every operation made through
        /// this instance runs on that same transfer.
        /// </summary>
        public FaceMessage(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }

        #region MessageClasses

        public bool AddMessageClass(MessageClass model)
        {
            // A new MessageBL is built on every call and nothing is cached, so two calls share
            // only the transfer and hisDataObj they were given.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.AddMessageClass(model);
        }

        public bool ModifyMessageClass(MessageClass model)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageClass(model);
        }

        public bool RemoveMessageClassById(int messageClassId)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.RemoveMessageClassById(messageClassId);
        }

        public MessageClass GetMessageClassById(int messageClassId)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetMessageClassById(messageClassId);
        }

        public DataSet GetAllMessageClasses()
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetAllMessageClasses();
        }

        #endregion

        #region MessageRecord

        /// <summary>
        /// The result is only the bool from MessageBL; the id filled in by the data layer during
        /// the insert is not passed back to this caller.
        /// </summary>
        public bool AddMessageRecord(MessageRecord model)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.AddMessageRecord(model);
        }

        public bool ModifyMessageRecord(MessageRecord model)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecord(model);
        }
        public bool ModifyMessageRecordByUserSysIdAndIdList(string idList, string userSysId, string messageClassId, string oraStatus, string Modstatus)
        {
            // Every argument reaches IMessageRecordDAL.UpdateMessageRecordByUserSysIdAndIdList
            // unchanged through MessageBL, with no parsing or validation at either level.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecordByUserSysIdAndIdList(idList, userSysId, messageClassId, oraStatus, Modstatus);
        }
        public bool ModifyMessageRecordStatusByMessageClassId(int messageClassId, string deptOrWardId, string oraStatus, string Modstatus)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecordStatusByMessageClassId(messageClassId, deptOrWardId, oraStatus, Modstatus);
        }
        public bool ModifyMessageRecordStatusById(decimal id, string oraStatus, string Modstatus)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecordStatusById(id, oraStatus, Modstatus);
        }

        public bool ModifyMessageRecordStatusByMessageClassIdWardIdPara(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecordStatusByMessageClassIdWardIdPara(messageClassId, wardId, paramId, oraStatus, Modstatus);
        }

        public bool ModifyMessageRecordStatusByMessageClassIdWardIdByWhereSql(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus)
        {
            // The name here ends in ByWhereSql, but the call goes to
            // MessageBL.ModifyMessageRecordStatusByMessageClassIdWardIdAndWhereSql with the
            // arguments in the same order.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyMessageRecordStatusByMessageClassIdWardIdAndWhereSql(messageClassId, wardId, paramId, oraStatus, Modstatus);
        }

        public bool RemoveMessageRecordById(decimal id)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.RemoveMessageRecordById(id);
        }
        public bool RemoveMessageRecordDeptIdMessageClassId(int messageClassId, string deptIdOrWardId)
        {
            // This forwards to MessageBL.RemoveMessageRecordByDeptIdMessageClassId, which takes
            // the class id first and the dept or ward id second.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.RemoveMessageRecordByDeptIdMessageClassId(messageClassId, deptIdOrWardId);
        }
        public MessageRecord GetMessageRecordById(decimal id)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetMessageRecordById(id);
        }
        public DataSet GetMessageRecordByMessgeClassID(int messageClassId)
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetMessageRecordByMessgeClassID(messageClassId);
        }
        public DataSet GetMessageRecordsByCompare(MessageRecord limitModel, string messageClassIdList, bool isLimitCreateTime, System.DateTime endCreateTime, bool isLimitReadTime, System.DateTime endReadTime)
        {
            // The time flags and the class id list are only passed on. MessageBL documents the
            // list as comma-separated and both end times as exclusive.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetMessageRecordsByCompare(limitModel, messageClassIdList, isLimitCreateTime, endCreateTime, isLimitReadTime, endReadTime);
        }

        public DataSet GetAllMessageRecords()
        {
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetAllMessageRecords();
        }

        #endregion

        #region 获取OA消息 OA医生消息 OA护士消息
        /// <summary>
        /// 获取OA消息DataSet
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="deptId"></param>
        /// <param name="userSysId"></param>
        /// <returns></returns>
        public DataSet GetOAMessageDs(string messageClassId, string deptId, string userSysId)
        {
            // Here messageClassId is a string, while ModifyOAMsgStatus below takes it as an int.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.GetOAMessageDs(messageClassId, deptId, userSysId);
        }
        /// <summary>
        /// 修改OA消息
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="deptId"></param>
        /// <param name="userSysId"></param>
        /// <param name="paramId50001"></param>
        /// <param name="oraStatus"></param>
        /// <param name="modStatus"></param>
        /// <returns></returns>
        public bool ModifyOAMsgStatus(int messageClassId, string deptId, string userSysId, string paramId50001, string oraStatus, string modStatus)
        {
            // All six values go unchanged through MessageBL to
            // IMessageRecordDAL.UpdateOAMsgStatus.
            IMessageBL bl = new MessageBL(this.transfer, hisDataObj);
            return bl.ModifyOAMsgStatus(messageClassId, deptId, userSysId, paramId50001, oraStatus, modStatus);
        }

        #endregion
    }
}
