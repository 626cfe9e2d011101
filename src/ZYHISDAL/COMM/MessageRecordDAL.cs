using System;
using System.Data;
using Npgsql;
using ZYHISModel.COMM;
using ZYHISModel.Message;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 消息记录：MESSAGE_RECORD 表（OA消息也在此表，带 COMM_AUTO_ID 等列）；消息接收人；待发送短信 PHONE_MESSAGE 表
    /// </summary>
    public interface IMessageRecordDAL
    {
        /// <summary>
        /// 新增消息，id 返回新消息的 AUTO_ID
        /// </summary>
        bool InsertMessageRecord(MessageRecord model, ref int id);

        /// <summary>
        /// 新增OA消息
        /// </summary>
        bool InsertMessageRecordOA(MessageRecord model);

        /// <summary>
        /// 系统用户对应的HIS人员：USER_ID、DEPT_ID、UESR_NAME、DEPT_NAME
        /// </summary>
        DataSet getHisUesrId(string userSysId);

        /// <summary>
        /// HIS科室：DEPT_ID、DEPT_NAME
        /// </summary>
        DataSet getHisDeptId(string deptId);

        /// <summary>
        /// 某角色的有效系统用户所在科室：DEPT_ID
        /// </summary>
        DataSet getHisDeptIdS(string roleId);

        /// <summary>
        /// 消息接收人：某权限的有效系统用户，deptId（逗号分隔）、userId 为空时不过滤；USER_ID、DEPT_CODE、USER_NAME、USER_SYS_ID
        /// </summary>
        DataSet getSendMessageInfo(string deptId, string userId, string permissionId);

        /// <summary>
        /// 质控办（管理员所在科室）：DEPT_CODE、DEPT_NAME
        /// </summary>
        DataSet getQualityControlOffice();

        /// <summary>
        /// 按科室名称查科室：DEPT_ID
        /// </summary>
        DataSet GetDeptId(string deptName);

        /// <summary>
        /// 短信接收人（MAINTE_TELEPHONE）：科室为 deptIdOrUserType 或接收此类消息的人员，USER_TELPHONE
        /// </summary>
        DataTable SelectPhoneUserMessage(string deptIdOrUserType);

        /// <summary>
        /// 短信内容（SEND_MESSAGE_CONTENT）：按名称（上报、分配、退回、关闭、处理完提交），MESSAGE_CONTENT
        /// </summary>
        DataTable GetmessageContent(string messageName);

        bool insertPhoneMessage(PhoneMessageModel model);
    }

    public class MessageRecordDAL : AbstractDAL, IMessageRecordDAL
    {
        private const string InsertSql = "INSERT INTO MESSAGE_RECORD (AUTO_ID, MESSAGE_CLASS_ID, MESSAGE_TITLE, MESSAGE_CONTENT, MESSAGE_CONTENT_ID_VARCHAR, MESSAGE_STATUS,"
            + " MESSAGE_TO_TYPE, USER_SYS_ID, DEPT_ID, CREATE_TIME, READER, READ_TIME, SOURCE_USER, SOURCE_DEPT, USER_ID,"
            + " COMM_AUTO_ID, FLAG_AUDIT, CLEAR_STATUS, MESSAGE_KEYWORD, MESSAGE_KEYID, MESSAGE_RESULT, MESSAGE_RELA_ID, DELFLAG)"
            + " VALUES (:auto_id, :class_id, :title, :content, :content_id, :status, :to_type, :user_sys_id, :dept_id, :create_time, :reader,"
            + " :read_time, :source_user, :source_dept, :user_id, :comm_auto_id, :flag_audit, :clear_status, :keyword, :keyid, :result, :rela_id, :delflag)";

        private static NpgsqlParameter[] Parameters(MessageRecord model, decimal autoId)
        {
            return new NpgsqlParameter[]
            {
                P("auto_id", autoId), P("class_id", model.MessageClassId), P("title", model.MessageTitle), P("content", model.MessageContent),
                P("content_id", model.MessageContentIdVarchar), P("status", model.MessageStatus), P("to_type", model.MessageToType),
                P("user_sys_id", model.UserSysId), P("dept_id", model.DeptId), P("create_time", model.CreateTime), P("reader", model.Reader),
                P("read_time", model.ReadTime), P("source_user", model.SourceUser), P("source_dept", model.SourceDept), P("user_id", model.USER_ID),
                P("comm_auto_id", model.COMM_AUTO_ID), P("flag_audit", model.FLAG_AUDIT), P("clear_status", model.CLEAR_STATUS),
                P("keyword", model.MESSAGE_KEYWORD), P("keyid", model.MESSAGE_KEYID), P("result", model.MESSAGE_RESULT),
                P("rela_id", model.MESSAGE_RELA_ID), P("delflag", model.DELFLAG)
            };
        }

        public bool InsertMessageRecord(MessageRecord model, ref int id)
        {
            id = Convert.ToInt32(NextVal("SEQ_MESSAGE_RECORD"));
            return ExecuteSql(InsertSql, Parameters(model, id)) > 0;
        }

        public bool InsertMessageRecordOA(MessageRecord model)
        {
            return ExecuteSql(InsertSql, Parameters(model, NextVal("SEQ_MESSAGE_RECORD"))) > 0;
        }

        public DataSet getHisUesrId(string userSysId)
        {
            return Query("SELECT USERID AS USER_ID, DEPTID AS DEPT_ID, USERNAME AS UESR_NAME, DEPTNAME AS DEPT_NAME FROM VIEW_SYSTEM_USER WHERE USERSYSID = :id",
                P("id", userSysId));
        }

        public DataSet getHisDeptId(string deptId)
        {
            return Query("SELECT DEPTID AS DEPT_ID, DEPTNAME AS DEPT_NAME FROM DEPARTMENT WHERE DEPTID = :id", P("id", deptId));
        }

        public DataSet getHisDeptIdS(string roleId)
        {
            return Query("SELECT DISTINCT DEPTID AS DEPT_ID FROM SYSTEM_USER WHERE ISSYSINVALID = 0 AND CAST(ROLEID AS varchar) = :role ORDER BY DEPTID",
                P("role", roleId));
        }

        public DataSet getSendMessageInfo(string deptId, string userId, string permissionId)
        {
            return Query("SELECT USERID AS USER_ID, DEPTID AS DEPT_CODE, USERNAME AS USER_NAME, USERSYSID AS USER_SYS_ID FROM VIEW_SYSTEM_USER"
                + " WHERE ISSYSINVALID = 0 AND CAST(ROLEID AS varchar) = :permission"
                + " AND (:dept = '' OR DEPTID = ANY(string_to_array(:dept, ','))) AND (:user_id = '' OR USERID = :user_id) ORDER BY USERSYSID",
                P("permission", permissionId), P("dept", deptId ?? ""), P("user_id", userId ?? ""));
        }

        public DataSet getQualityControlOffice()
        {
            return Query("SELECT DISTINCT DEPTID AS DEPT_CODE, DEPTNAME AS DEPT_NAME FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0 AND ROLEID = 10 ORDER BY DEPTID");
        }

        public DataSet GetDeptId(string deptName)
        {
            return Query("SELECT DEPTID AS DEPT_ID FROM DEPARTMENT WHERE DEPTNAME = :name", P("name", deptName));
        }

        public DataTable SelectPhoneUserMessage(string deptIdOrUserType)
        {
            return Query("SELECT USER_ID, USER_NAME, DEPT_ID, DEPT_NAME, USER_TELPHONE FROM MAINTE_TELEPHONE WHERE DEPT_ID = :id OR CAST(USER_TYPE AS varchar) = :id ORDER BY USER_ID",
                P("id", deptIdOrUserType)).Tables[0];
        }

        public DataTable GetmessageContent(string messageName)
        {
            return Query("SELECT MESSAGE_NAME, MESSAGE_CONTENT, MESSAGE_TYPE FROM SEND_MESSAGE_CONTENT WHERE MESSAGE_NAME = :name ORDER BY ID",
                P("name", messageName)).Tables[0];
        }

        public bool insertPhoneMessage(PhoneMessageModel model)
        {
            return ExecuteSql("INSERT INTO PHONE_MESSAGE (SEND_PHONENUM, MESSAGE_CONTENT, SEND_FLAG, SEND_TIME, CREATE_TIME, EXPECT_TIME, SOURSE)"
                + " VALUES (:phone, :content, :flag, :send_time, :create_time, :expect_time, :sourse)",
                P("phone", model.SendPhonenum), P("content", model.MessageContent), P("flag", model.SendFlag), P("send_time", model.SendTime),
                P("create_time", model.CreateTime), P("expect_time", model.ExpectTime), P("sourse", model.Sourse)) > 0;
        }
    }
}
