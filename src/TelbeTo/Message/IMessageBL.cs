using System;
using System.Collections.Generic;
using ZYHISModel.COMM;
using ZYDAL;
using System.Data;

namespace TelbeTo.Message
{
    /// <summary>
    /// Contract for message classes and message records. MessageBL also has
    /// GetMessageRecordByStatusAndClass and ReadMsgByAutoIds, which are not part of this contract
    /// and need a MessageBL reference. Id types vary between members: messageClassId is an int in
    /// most methods but a string in ModifyMessageRecordByUserSysIdAndIdList and GetOAMessageDs, and
    /// several id lists are single strings. In GetMessgaeBySomeWhereInZYYSZ the implementation
    /// passes otherWhere to the DAL unchanged, so it must start with its own and or or.
    /// </summary>
    public interface IMessageBL : IBLL
    {
        /// <summary>
        /// 记录一条消息类别
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        bool AddMessageClass(MessageClass model);
        /// <summary>
        /// 修改一条消息类别
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        bool ModifyMessageClass(MessageClass model);
        /// <summary>
        /// 删除一条消息类别
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <returns></returns>
        bool RemoveMessageClassById(int messageClassId);
        /// <summary>
        /// 通过ID获取一条消息类别
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <returns></returns>
        MessageClass GetMessageClassById(int messageClassId);
        /// <summary>
        /// 获取所有消息类别
        /// </summary>
        /// <returns></returns>
        DataSet GetAllMessageClasses();

        /// <summary>
        /// 记录一条消息纪录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        bool AddMessageRecord(MessageRecord model);

        /// <summary>
        /// 修改一条消息纪录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        bool ModifyMessageRecord(MessageRecord model);

        /// <summary>
        /// 将此科并且消息类别的所有消息类别置成同一状态
        /// </summary>
        /// <param name="idList">所有纪录的ID</param>
        /// <param name="userSysId">读取消息用户(可能不是某个科室的人，比如消息类别为科内名醒，则门诊的护士可能查看并修改他的状态)</param>
        /// <param name="messageClassId"></param>
        /// <param name="oraStatus"></param>
        /// <param name="Modstatus"></param>
        /// <returns></returns>
        bool ModifyMessageRecordByUserSysIdAndIdList(string idList, string userSysId, string messageClassId, string oraStatus, string Modstatus);

        /// <summary>
        /// 将此科并且消息类别的所有消息类别置成同一状态
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="deptOrWardId"></param>
        /// <param name="oraStatus"></param>
        /// <param name="Modstatus"></param>
        /// <returns></returns>
        bool ModifyMessageRecordStatusByMessageClassId(int messageClassId, string deptOrWardId, string oraStatus, string Modstatus);
        /// <summary>
        /// 通过ID修改一条消息的状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="oraStatus"></param>
        /// <param name="Modstatus"></param>
        /// <returns></returns>
        bool ModifyMessageRecordStatusById(decimal id, string oraStatus, string Modstatus);

        /// <summary>
        /// 将此病区并且消息类别的ID和ParaIdVarchar符合条件的消息变为已经处理状态：主要用于新病人住院提示
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="wardId"></param>
        /// <param name="paramId"></param>
        /// <param name="oraStatus"></param>
        /// <param name="Modstatus"></param>
        /// <returns></returns>
        bool ModifyMessageRecordStatusByMessageClassIdWardIdPara(int messageClassId, string wardId,string paramId, string oraStatus, string Modstatus);

        /// <summary>
        /// 将此病区并且消息类别的ID和ParaIdVarchar符合条件的消息变为已经处理状态：主要用于新病人住院提示
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="wardId"></param>
        /// <param name="paramId"></param>
        /// <param name="oraStatus"></param>
        /// <param name="Modstatus"></param>
        /// <returns></returns>
        bool ModifyMessageRecordStatusByMessageClassIdWardIdAndWhereSql(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus);

        /// <summary>
        /// 删除一条消息记录,如果消息记录ID为空则删除消息类ID和ContentID记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        bool RemoveMessageRecordById(decimal id);

        /// <summary>
        /// 通过某一个科室和消息类别删除相应的消息
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="deptOrWardId"></param>
        /// <returns></returns>
        bool RemoveMessageRecordByDeptIdMessageClassId(int messageClassId, string deptOrWardId);

        /// <summary>
        /// 删除一条消息记录,通过某一条件(主要用于重新抄医嘱)
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="ContentId"></param>
        /// <returns></returns>
        bool RemoveMessageRecordByWhere(int messageClassId, string ContentId);
        /// <summary>
        /// 通过ID得到一条消息记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        MessageRecord GetMessageRecordById(decimal id);
        /// <summary>
        /// Returns every record of one message class as a DataSet. The business layer adds no
        /// status or department filter.
        /// </summary>
        DataSet GetMessageRecordByMessgeClassID(int messageClassId);
        /// <summary>
        /// 比较方式得到消息纪录
        /// </summary>
        /// <param name="limitModel"></param>
        /// <param name="messageClassIdList"></param>
        /// <param name="isLimitCreateTime"></param>
        /// <param name="endCreateTime"></param>
        /// <param name="isLimitReadTime"></param>
        /// <param name="endReadTime"></param>
        /// <returns></returns>
        DataSet GetMessageRecordsByCompare(MessageRecord limitModel, string messageClassIdList, bool isLimitCreateTime, DateTime endCreateTime,
            bool isLimitReadTime, DateTime endReadTime);

        /// <summary>
        /// Takes no filter argument, so the whole set comes back in one DataSet.
        /// </summary>
        DataSet GetAllMessageRecords();

        /// <summary>
        /// 更改拷贝到新科室的医嘱为已读状态
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="wardId"></param>
        /// <returns></returns>
        bool ModifyCopyedDocOrderToReaded(int messageClassId, string wardId);

        /// <summary>
        /// 医嘱核实到消息没有纪录，则删除病人都被转科或者出院了
        /// </summary>
        /// <param name="patInHosId"></param>
        /// <param name="messageClassId"></param>
        bool DropMessageRecordByPatInHosId(decimal patInHosId, int messageClassId);

        /// <summary>
        /// 通过病人住院号获取未读信息,用来控制那个病人来自LIS未读消息
        /// </summary>
        /// <param name="wardId"></param>
        /// <param name="msgTitle"></param>
        /// <param name="limitHour"></param>
        /// <returns></returns>
        List<string> GetLISMsgPatInHosId(string wardId, string msgTitle, int limitHour);

            /// <summary>
        /// 通过输入条件获取MESSAGE信息
        /// </summary>
        /// <param name="msgClassId"></param>
        /// <param name="msgStatus"></param>
        /// <param name="uSysId"></param>
        /// <param name="deptId"></param>
        /// <param name="contentIdVarchar"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        DataTable GetMessgaeBySomeWhere(string msgClassId, string msgStatus, string uSysId, string deptId, string contentIdVarchar, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 获取病历质控消息
        /// </summary>
        /// <param name="msgClassId"></param>
        /// <param name="msgStatus"></param>
        /// <param name="uSysId"></param>
        /// <param name="deptId"></param>
        /// <param name="otherWhere"></param>
        /// <returns></returns>
        DataTable GetMessgaeBySomeWhereInZYYSZ(string msgClassId, string msgStatus, string uSysId, string deptId, string otherWhere);

        /// <summary>
        /// 阅读门诊质控并回复消息.
        /// </summary>
        /// <param name="msgAutoId"></param>
        /// <param name="readerId"></param>
        /// <param name="readTime"></param>
        bool ReadMzEmrQualityMessge(string msgAutoId, string readerId, DateTime readTime);

        /// <summary>
        /// 阅读住院质控并回复消息.
        /// </summary>
        /// <param name="msgAutoId"></param>
        /// <param name="readerId"></param>
        /// <param name="readTime"></param>
        /// <returns></returns>
        bool ReadInMessge(string msgAutoId, string readerId, DateTime readTime);

        /// <summary>
        /// 得到OA的消息Ds
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="deptId"></param>
        /// <param name="userSysId"></param>
        /// <returns></returns>
        DataSet GetOAMessageDs(string messageClassId, string deptId, string userSysId);

        /// <summary>
        /// messageClassId is an int here while GetOAMessageDs takes it as a string. The two status
        /// strings come in the same order as in the other status updates.
        /// </summary>
        bool ModifyOAMsgStatus(int messageClassId, string deptId, string userSysId, string paramId50001, string oraStatus, string modStatus);

        }
}
