/*
 * Forms the business layer for message classes and message records between FaceMessage, which
 * calls it through IMessageBL, and the data layer. Most methods fetch IMessageClassDAL or
 * IMessageRecordDAL through GetDALInstance with the inherited transfer and return that object's
 * result unchanged, with a fresh lookup on each call. GetMessageRecordByStatusAndClass does its
 * own work. It builds a WHERE fragment from the session user and department in hisDataObj and from
 * two comma lists normalised by ToQuotedInList, then passes it to GetList. GetLISMsgPatInHosId
 * turns the first table of a DataSet into a list of strings. The class holds no state beyond the
 * base's transfer and hisDataObj.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISDAL.COMM;
using ZYHISModel.COMM;
using ZYUtilTools;

namespace TelbeTo.Message
{
    /// <summary>
    /// FaceMessage holds instances of this class only as IMessageBL.
    /// </summary>
    public class MessageBL : AbstractBLL, IMessageBL, IBLL
    {
        public MessageBL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        public MessageBL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        #region MessageClass Management

        public bool AddMessageClass(MessageClass model)
        {
            // Operations on message classes use IMessageClassDAL. Every operation on records, from
            // Add onward, uses IMessageRecordDAL.
            IMessageClassDAL dal = this.GetDALInstance<IMessageClassDAL>(this.transfer);
            return dal.InsertMessageClass(model);
        }

        public bool ModifyMessageClass(MessageClass model)
        {
            IMessageClassDAL dal = this.GetDALInstance<IMessageClassDAL>(this.transfer);
            return dal.UpdateMessageClass(model);
        }

        public bool RemoveMessageClassById(int messageClassId)
        {
            IMessageClassDAL dal = this.GetDALInstance<IMessageClassDAL>(this.transfer);
            return dal.DeleteMessageClassById(messageClassId);
        }

        public MessageClass GetMessageClassById(int messageClassId)
        {
            IMessageClassDAL dal = this.GetDALInstance<IMessageClassDAL>(this.transfer);
            return dal.SelectMessageClassById(messageClassId);
        }


        public DataSet GetAllMessageClasses()
        {
            IMessageClassDAL dal = this.GetDALInstance<IMessageClassDAL>(this.transfer);
            return dal.SelectAllMessageClasses();
        }

        #endregion

        #region MessageRecord Management

        public bool AddMessageRecord(MessageRecord model)
        {
            // InsertMessageRecord takes the id by ref, but the local id is never read after the
            // call, so only the bool leaves this method.
            int id = 0;
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.InsertMessageRecord(model, ref id);
        }

        public bool ModifyMessageRecord(MessageRecord model)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateMessageRecord(model);
        }
        public bool ModifyMessageRecordByUserSysIdAndIdList(string idList,string userSysId, string messageClassId, string oraStatus, string Modstatus)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // idList, userSysId and messageClassId are passed as strings exactly as received; any
            // splitting of idList happens in the data layer.
            return dal.UpdateMessageRecordByUserSysIdAndIdList(idList,userSysId, messageClassId, oraStatus, Modstatus);
        }
        public bool ModifyMessageRecordStatusByMessageClassId(int messageClassId, string deptOrWardId, string oraStatus, string Modstatus)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateMessageRecordStatusByMessageClassId(messageClassId, deptOrWardId, oraStatus, Modstatus);
        }
        public bool ModifyMessageRecordStatusById(decimal id, string oraStatus, string Modstatus)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateMessageRecordStatusById(id, oraStatus, Modstatus);
        }

        public bool ModifyMessageRecordStatusByMessageClassIdWardIdPara(int messageClassId,string wardId, string paramId, string oraStatus, string Modstatus)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateMessageRecordStatusByMessageClassIdWardIdPara(messageClassId, wardId, paramId, oraStatus, Modstatus);
        }

        public bool ModifyMessageRecordStatusByMessageClassIdWardIdAndWhereSql(int messageClassId,string wardId, string paramId, string oraStatus, string Modstatus)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateMessageRecordStatusByMessageClassIdWardIdAndWhereSql(messageClassId, wardId, paramId, oraStatus, Modstatus);
        }
        public bool RemoveMessageRecordById(decimal id)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.DeleteMessageRecordById(id);
        }
        public bool RemoveMessageRecordByDeptIdMessageClassId(int messageClassId, string deptOrWardId)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.DeleteMessageRecordByDeptIdMessageClassId(messageClassId, deptOrWardId);
        }

        public bool RemoveMessageRecordByWhere(int messageClassId,string ContentId)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // ContentId is forwarded as given along with the class id; this method is not
            // reachable through FaceMessage.
            return dal.DeleteMessageRecordByWhere(messageClassId,ContentId);
        }

        public MessageRecord GetMessageRecordById(decimal id)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.SelectMessageRecordById(id);
        }

        public DataSet GetMessageRecordByMessgeClassID(int messageClassId)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.SelectMessageRecordsByMessageClassId(messageClassId);
        }
        /// <summary>
        /// 根据查询条件检索消息
        /// </summary>
        /// <param name="limitModel"></param>
        /// <param name="messageClassIdList">多个用逗号分隔</param>
        /// <param name="isLimitCreateTime"></param>
        /// <param name="endCreateTime">不包含</param>
        /// <param name="isLimitReadTime"></param>
        /// <param name="endReadTime">不包含</param>
        public DataSet GetMessageRecordsByCompare(MessageRecord limitModel,string messageClassIdList, bool isLimitCreateTime, System.DateTime endCreateTime, bool isLimitReadTime, System.DateTime endReadTime)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // Both time limits and their flags are handed to SelectMessageRecordsByCompare as they
            // are; no filtering happens here.
            return dal.SelectMessageRecordsByCompare(limitModel, messageClassIdList,isLimitCreateTime, endCreateTime, isLimitReadTime, endReadTime);
        }

        public DataSet GetAllMessageRecords()
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.SelectAllMessageRecords();
        }
        /// <summary>
        /// 加载管理者桌面消息显示
        /// </summary>
        /// <returns></returns>
        public DataTable GetMessageRecordByStatusAndClass(string status,string classIdStr)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // Prefixing with "" turns a null UserSysId into an empty string, and doubling single
            // quotes keeps the value inside its SQL literal. For example, O'Neil becomes O''Neil.
            string userSysId = ("" + hisDataObj.UserSysId).Replace("'", "''");
            string deptId = ("" + hisDataObj.DeptId).Replace("'", "''");
            // Both lists are rebuilt so that quoted and unquoted input give the same SQL. For
            // example, "3, '5'" becomes '3','5'.
            string classIdList = ToQuotedInList(classIdStr);
            string statusList = ToQuotedInList(status);
            // The bracketed OR group selects rows sent to this user (type 1), rows sent to this
            // department (types 10 and 100), and rows of type 1000 with no user or department
            // match. The class and status filters apply to all four branches. For example,
            // classIdStr "3,5" and status "0" give MESSAGE_CLASS_ID in ('3','5') and
            // MESSAGE_STATUS in ('0'), newest CREATE_TIME first. Columns are named through the
            // alias recode, and only Tables[0] is returned.
            DataTable dt=dal.GetList(" recode.MESSAGE_CLASS_ID in ("+classIdList+") and  recode.MESSAGE_STATUS in ("+statusList+") and ((recode.USER_SYS_ID='"+userSysId +"' and recode.MESSAGE_TO_TYPE=1)  OR (recode.DEPT_ID ='"+deptId +"' and recode.MESSAGE_TO_TYPE=10) OR (recode.DEPT_ID ='"+deptId +"' and recode.MESSAGE_TO_TYPE=100)  OR recode.MESSAGE_TO_TYPE=1000)   order by recode.CREATE_TIME desc ").Tables[0];
            return dt;
        }

        /// <summary>
        /// This splits on commas, trims each item, removes one pair of enclosing quotes and undoes
        /// doubled quotes inside it, then re-escapes the item and wraps it in quotes. Items stay in
        /// input order and duplicates are kept.
        /// </summary>
        private static string ToQuotedInList(string list)
        {
            List<string> items = new List<string>();
            // A null or empty list still yields one empty item, so the result is '' and never an
            // empty IN list.
            foreach (string part in ("" + list).Split(','))
            {
                string item = part.Trim();
                // The length check keeps a lone ' from being stripped, because Substring(1, -1)
                // would throw; such an item is escaped to ''''.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                {
                    // Unescaping before the re-escape stops already-quoted input from being
                    // escaped twice. For example, 'it''s' becomes it's and then comes back as
                    // 'it''s'.
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                items.Add("'" + item.Replace("'", "''") + "'");
            }
            return string.Join(",", items.ToArray());
        }

        public bool ReadMsgByAutoIds(string AutoIds, int Status)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // AutoIds and Status are forwarded unchanged; the format of the id string is up to
            // IMessageRecordDAL.ReadMsgByAutoIds.
            return dal.ReadMsgByAutoIds(AutoIds, Status);
        }
        /// <summary>
        /// 修改科室会诊申请单 在病历复制成功后将相应消息修改为已读
        /// </summary>
        /// <param name="messageClassId"></param>
        /// <param name="wardId"></param>
        /// <returns></returns>
        public bool ModifyCopyedDocOrderToReaded(int messageClassId, string wardId)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.UpdateCopyedDocOrderToReaded(messageClassId, wardId);
        }


        /// <summary>
        /// 处理出院召回消息 根据住院流水号和消息类型，删除消息
        /// </summary>
        /// <param name="patInHosId"></param>
        /// <param name="messageClassId"></param>
        /// <returns></returns>
        public bool DropMessageRecordByPatInHosId(decimal patInHosId,int messageClassId)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // Both the inpatient id and the message class are passed to the delete, so the delete
            // depends on both values together.
            return dal.DeleteMessageRecordByPatInHosId(patInHosId,messageClassId);
        }

        /// <summary>
        /// 院感消息专用
        /// </summary>
        /// <param name="msgClassId">消息类别</param>
        /// <param name="msgStatus">消息状态</param>
        /// <param name="uSysId">用户</param>
        /// <param name="deptId">科室</param>
        /// <param name="contentIdVarchar">病床号</param>
        /// <param name="startDate">起始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public DataTable GetMessgaeBySomeWhere(string msgClassId, string msgStatus, string uSysId, string deptId, string contentIdVarchar, DateTime startDate, DateTime endDate)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.GetMessgaeBySomeWhere(msgClassId, msgStatus, uSysId, deptId, contentIdVarchar, startDate, endDate);
        }
        /// <summary>
        /// 专门用于获取录制助手提醒 此方法重写 强调 不适用于其他消息
        /// </summary>
        /// <param name="msgClassId">消息类别(此处消息类别无论多少都支持)</param>
        /// <param name="msgStatus">消息状态</param>
        /// <param name="uSysId">用户</param>
        /// <param name="deptId">科室</param>
        /// <param name="otherWhere">其他WHERE 请自行加入 and 或者 or</param>
        /// <returns></returns>
        public DataTable GetMessgaeBySomeWhereInZYYSZ(string msgClassId, string msgStatus, string uSysId, string deptId, string otherWhere)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // otherWhere is handed on as raw text; per the doc comment, the caller writes its
            // leading and or or.
            return dal.GetMessgaeBySomeWhereInZYYSZ(msgClassId, msgStatus, uSysId, deptId, otherWhere);
        }

        public bool ReadMzEmrQualityMessge(string msgAutoId, string readerId, System.DateTime readTime)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.ReadMzEmrQualityMessge(msgAutoId, readerId, readTime);
        }

        /// <summary>
        /// 阅读医生提醒入院消息
        /// </summary>
        /// <param name="msgAutoId"></param>
        /// <param name="readerId"></param>
        /// <param name="readTime"></param>
        /// <returns></returns>
        public bool ReadInMessge(string msgAutoId, string readerId, System.DateTime readTime)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.ReadInMessge(msgAutoId, readerId, readTime);
        }
        /// <summary>
        /// 获取LIS标本消息提醒
        /// </summary>
        /// <param name="wardId"></param>
        /// <param name="msgTitle"></param>
        /// <param name="limitHour"></param>
        /// <returns></returns>
        public List<string> GetLISMsgPatInHosId(string wardId, string msgTitle, int limitHour)
        {
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            DataSet ds = dal.GetLISMsgPatInHosId(wardId, msgTitle, limitHour);
            List<string> piList = new List<string>();
            // Only the first table is read. Each row is visited in order, and duplicate ids are
            // all kept, so rows 1001, null, 1001 give [1001, 1001].
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A DBNull value turns into an empty string under ToString, so rows with no
                // PAT_IN_HOS_ID are skipped by this test.
                if (dr["PAT_IN_HOS_ID"].ToString() != "")
                {
                    piList.Add(dr["PAT_IN_HOS_ID"].ToString());
                }
            }
            return piList;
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
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            return dal.SelectOAMessageDs(messageClassId, deptId, userSysId);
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
            IMessageRecordDAL dal = this.GetDALInstance<IMessageRecordDAL>(this.transfer);
            // UpdateOAMsgStatus receives the int class id and the five strings in the same order
            // as they came in.
            return dal.UpdateOAMsgStatus(messageClassId, deptId, userSysId, paramId50001, oraStatus, modStatus);
        }

        #endregion 获取OA消息 OA医生消息 OA护士消息
    }
}
