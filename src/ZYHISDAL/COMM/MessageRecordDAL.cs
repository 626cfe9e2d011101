/*
 * Stores, queries and changes messages in MESSAGE_RECORD, looks up the users and departments to
 * address them to, and queues text messages into PHONE_MESSAGE, all on PostgreSQL through Npgsql
 * parameters and the AbstractDAL helpers. Recipients are held as comma-separated lists in DEPT_ID
 * and USER_SYS_ID. The filters on those columns split them with string_to_array, so an id must
 * equal a whole element. Most status changes also name the current status, so only rows still in
 * that state move and a repeated call changes nothing. InsertSql, Parameters and
 * UpdateMessageRecord share one set of parameter names, and SomeWhere builds SQL and parameters
 * that two query methods extend.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;
using ZYHISModel.COMM;
using ZYHISModel.Message;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 消息记录：MESSAGE_RECORD 表（MESSAGE_STATUS 1未读 2已读，两者都是未处理；OA消息也在此表，带 COMM_AUTO_ID 等列）；消息接收人；待发送短信 PHONE_MESSAGE 表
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

        /// <summary>
        /// 按 AUTO_ID 修改一条消息（全部列）
        /// </summary>
        bool UpdateMessageRecord(MessageRecord model);

        /// <summary>
        /// idList（逗号分隔）中该类别、状态为 oraStatus 的消息改为 Modstatus，记下阅读人 userSysId 和阅读时间
        /// </summary>
        bool UpdateMessageRecordByUserSysIdAndIdList(string idList, string userSysId, string messageClassId, string oraStatus, string Modstatus);

        /// <summary>
        /// 发给科室（病区）deptOrWardId 的该类别、状态为 oraStatus 的消息改为 Modstatus
        /// </summary>
        bool UpdateMessageRecordStatusByMessageClassId(int messageClassId, string deptOrWardId, string oraStatus, string Modstatus);

        bool UpdateMessageRecordStatusById(decimal id, string oraStatus, string Modstatus);

        /// <summary>
        /// 同 UpdateMessageRecordStatusByMessageClassId，且 MESSAGE_CONTENT_ID_VARCHAR 等于 paramId
        /// </summary>
        bool UpdateMessageRecordStatusByMessageClassIdWardIdPara(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus);

        /// <summary>
        /// 同 UpdateMessageRecordStatusByMessageClassId，且 MESSAGE_CONTENT_ID_VARCHAR 中含有 paramId
        /// </summary>
        bool UpdateMessageRecordStatusByMessageClassIdWardIdAndWhereSql(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus);

        bool DeleteMessageRecordById(decimal id);
        bool DeleteMessageRecordByDeptIdMessageClassId(int messageClassId, string deptOrWardId);

        /// <summary>
        /// 删除该类别、MESSAGE_CONTENT_ID_VARCHAR 为 ContentId 的消息
        /// </summary>
        bool DeleteMessageRecordByWhere(int messageClassId, string ContentId);

        MessageRecord SelectMessageRecordById(decimal id);
        DataSet SelectMessageRecordsByMessageClassId(int messageClassId);

        /// <summary>
        /// 按 limitModel 中给出的条件查消息（-1、空串、DateTime 默认值为不限）：AUTO_ID、MESSAGE_CLASS_ID（或 messageClassIdList 逗号分隔）、
        /// MESSAGE_STATUS（逗号分隔）、MESSAGE_TO_TYPE、DEPT_ID（科室为其中之一）、UserSysId 为查看人（发给个人的消息须发给他），标题、内容等相等；
        /// isLimitCreateTime 时 CREATE_TIME 从 limitModel.CreateTime 到 endCreateTime（不包含），ReadTime 同
        /// </summary>
        DataSet SelectMessageRecordsByCompare(MessageRecord limitModel, string messageClassIdList, bool isLimitCreateTime, DateTime endCreateTime, bool isLimitReadTime, DateTime endReadTime);

        DataSet SelectAllMessageRecords();

        /// <summary>
        /// 消息列表（表别名 recode），strWhere 为条件（可带 order by）
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// AutoIds（逗号分隔）的消息状态改为 Status，记下阅读时间
        /// </summary>
        bool ReadMsgByAutoIds(string AutoIds, int Status);

        /// <summary>
        /// 病区 wardId 该类别的未读（1）消息改为已读（2）
        /// </summary>
        bool UpdateCopyedDocOrderToReaded(int messageClassId, string wardId);

        /// <summary>
        /// 删除该类别、MESSAGE_CONTENT_ID_VARCHAR 为住院流水号 patInHosId 的消息
        /// </summary>
        bool DeleteMessageRecordByPatInHosId(decimal patInHosId, int messageClassId);

        /// <summary>
        /// 类别、状态为逗号分隔的列表；发给 uSysId 或科室 deptId 的消息；contentIdVarchar 不为空时 MESSAGE_CONTENT_ID_VARCHAR 相等；CREATE_TIME 在 startDate 与 endDate 之间
        /// </summary>
        DataTable GetMessgaeBySomeWhere(string msgClassId, string msgStatus, string uSysId, string deptId, string contentIdVarchar, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 同 GetMessgaeBySomeWhere（不限内容和时间），otherWhere 自带 and 或 or 接在条件后
        /// </summary>
        DataTable GetMessgaeBySomeWhereInZYYSZ(string msgClassId, string msgStatus, string uSysId, string deptId, string otherWhere);

        /// <summary>
        /// 消息 msgAutoId 置为已读（2），记下阅读人和阅读时间
        /// </summary>
        bool ReadMzEmrQualityMessge(string msgAutoId, string readerId, DateTime readTime);

        bool ReadInMessge(string msgAutoId, string readerId, DateTime readTime);

        /// <summary>
        /// 病区 wardId 近 limitHour 小时标题为 msgTitle 的未读消息的住院流水号（MESSAGE_CONTENT_ID_VARCHAR）：PAT_IN_HOS_ID
        /// </summary>
        DataSet GetLISMsgPatInHosId(string wardId, string msgTitle, int limitHour);

        /// <summary>
        /// 未处理（1）的OA消息：类别 messageClassId（空为 50001），接收科室中有 deptId 或接收人中有 userSysId
        /// </summary>
        DataSet SelectOAMessageDs(string messageClassId, string deptId, string userSysId);

        /// <summary>
        /// 接收科室中有 deptId 或接收人中有 userSysId、MESSAGE_CONTENT_ID_VARCHAR 为 paramId50001 的OA消息，状态 oraStatus 改为 modStatus
        /// </summary>
        bool UpdateOAMsgStatus(int messageClassId, string deptId, string userSysId, string paramId50001, string oraStatus, string modStatus);
    }

    /// <summary>
    /// Holds no fields besides constant SQL text; every method builds its statement and parameters
    /// per call.
    /// </summary>
    public class MessageRecordDAL : AbstractDAL, IMessageRecordDAL
    {
        /// <summary>
        /// Lists twenty-three columns in one fixed order. Parameters supplies a value for each
        /// placeholder, and UpdateMessageRecord reuses the same names, so adding a column here also
        /// needs a parameter there and a SET entry.
        /// </summary>
        private const string InsertSql = "INSERT INTO MESSAGE_RECORD (AUTO_ID, MESSAGE_CLASS_ID, MESSAGE_TITLE, MESSAGE_CONTENT, MESSAGE_CONTENT_ID_VARCHAR, MESSAGE_STATUS,"
            + " MESSAGE_TO_TYPE, USER_SYS_ID, DEPT_ID, CREATE_TIME, READER, READ_TIME, SOURCE_USER, SOURCE_DEPT, USER_ID,"
            + " COMM_AUTO_ID, FLAG_AUDIT, CLEAR_STATUS, MESSAGE_KEYWORD, MESSAGE_KEYID, MESSAGE_RESULT, MESSAGE_RELA_ID, DELFLAG)"
            + " VALUES (:auto_id, :class_id, :title, :content, :content_id, :status, :to_type, :user_sys_id, :dept_id, :create_time, :reader,"
            + " :read_time, :source_user, :source_dept, :user_id, :comm_auto_id, :flag_audit, :clear_status, :keyword, :keyid, :result, :rela_id, :delflag)";

        /// <summary>
        /// Builds the bind list from the model, with autoId passed separately because inserts take
        /// it from the sequence and updates take it from model.AutoId.
        /// </summary>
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
            // The id is assigned before the insert runs, so the caller holds a consumed sequence
            // value even when the insert returns false. A sequence value beyond int range makes
            // Convert.ToInt32 throw.
            id = Convert.ToInt32(NextVal("SEQ_MESSAGE_RECORD"));
            // model.AutoId is not updated here; the new id reaches the caller only through the ref
            // argument.
            return ExecuteSql(InsertSql, Parameters(model, id)) > 0;
        }

        public bool InsertMessageRecordOA(MessageRecord model)
        {
            // Runs the same statement as InsertMessageRecord, but the new AUTO_ID is not returned
            // and any AutoId already on the model is ignored.
            return ExecuteSql(InsertSql, Parameters(model, NextVal("SEQ_MESSAGE_RECORD"))) > 0;
        }

        public DataSet getHisUesrId(string userSysId)
        {
            // The aliases fix the result column names callers read, including UESR_NAME as
            // written.
            return Query("SELECT USERID AS USER_ID, DEPTID AS DEPT_ID, USERNAME AS UESR_NAME, DEPTNAME AS DEPT_NAME FROM VIEW_SYSTEM_USER WHERE USERSYSID = :id",
                P("id", userSysId));
        }

        public DataSet getHisDeptId(string deptId)
        {
            return Query("SELECT DEPTID AS DEPT_ID, DEPTNAME AS DEPT_NAME FROM DEPARTMENT WHERE DEPTID = :id", P("id", deptId));
        }

        public DataSet getHisDeptIdS(string roleId)
        {
            // ROLEID is cast to text to compare with the string argument, so "7" matches role 7
            // but "07" does not. DISTINCT lists each department once, however many users it has.
            return Query("SELECT DISTINCT DEPTID AS DEPT_ID FROM SYSTEM_USER WHERE ISSYSINVALID = 0 AND CAST(ROLEID AS varchar) = :role ORDER BY DEPTID",
                P("role", roleId));
        }

        public DataSet getSendMessageInfo(string deptId, string userId, string permissionId)
        {
            // Only valid users with the role given by permissionId are returned. An empty deptId
            // or userId switches its filter off through the = '' test, and null is turned into ""
            // first so it does the same. deptId "0101,0203" is split by string_to_array and
            // matches users in either department.
            return Query("SELECT USERID AS USER_ID, DEPTID AS DEPT_CODE, USERNAME AS USER_NAME, USERSYSID AS USER_SYS_ID FROM VIEW_SYSTEM_USER"
                + " WHERE ISSYSINVALID = 0 AND CAST(ROLEID AS varchar) = :permission"
                + " AND (:dept = '' OR DEPTID = ANY(string_to_array(:dept, ','))) AND (:user_id = '' OR USERID = :user_id) ORDER BY USERSYSID",
                P("permission", permissionId), P("dept", deptId ?? ""), P("user_id", userId ?? ""));
        }

        public DataSet getQualityControlOffice()
        {
            // DISTINCT gives one row per department even when several valid users there have this
            // role.
            return Query("SELECT DISTINCT DEPTID AS DEPT_CODE, DEPTNAME AS DEPT_NAME FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0 AND ROLEID = 10 ORDER BY DEPTID");
        }

        public DataSet GetDeptId(string deptName)
        {
            // This is an exact name match, so departments that share a name all come back.
            return Query("SELECT DEPTID AS DEPT_ID FROM DEPARTMENT WHERE DEPTNAME = :name", P("name", deptName));
        }

        public DataTable SelectPhoneUserMessage(string deptIdOrUserType)
        {
            // One value is tried against both DEPT_ID and the text form of USER_TYPE, so a value
            // equal to a department id and a user type returns both groups. Only the DataSet's
            // first table is returned.
            return Query("SELECT USER_ID, USER_NAME, DEPT_ID, DEPT_NAME, USER_TELPHONE FROM MAINTE_TELEPHONE WHERE DEPT_ID = :id OR CAST(USER_TYPE AS varchar) = :id ORDER BY USER_ID",
                P("id", deptIdOrUserType)).Tables[0];
        }

        public DataTable GetmessageContent(string messageName)
        {
            // Rows come back in ID order, and only the DataSet's first table is returned.
            return Query("SELECT MESSAGE_NAME, MESSAGE_CONTENT, MESSAGE_TYPE FROM SEND_MESSAGE_CONTENT WHERE MESSAGE_NAME = :name ORDER BY ID",
                P("name", messageName)).Tables[0];
        }

        public bool insertPhoneMessage(PhoneMessageModel model)
        {
            // No key column is supplied here. The flag, the three times and SOURSE are stored
            // exactly as the model gives them.
            return ExecuteSql("INSERT INTO PHONE_MESSAGE (SEND_PHONENUM, MESSAGE_CONTENT, SEND_FLAG, SEND_TIME, CREATE_TIME, EXPECT_TIME, SOURSE)"
                + " VALUES (:phone, :content, :flag, :send_time, :create_time, :expect_time, :sourse)",
                P("phone", model.SendPhonenum), P("content", model.MessageContent), P("flag", model.SendFlag), P("send_time", model.SendTime),
                P("create_time", model.CreateTime), P("expect_time", model.ExpectTime), P("sourse", model.Sourse)) > 0;
        }

        /// <summary>
        /// 消息记录的列，别名为 MessageRecord 的属性名（转为模型用）
        /// </summary>
        private const string ModelColumns = "AUTO_ID AS AUTOID, MESSAGE_CLASS_ID AS MESSAGECLASSID, MESSAGE_TITLE AS MESSAGETITLE, MESSAGE_CONTENT AS MESSAGECONTENT,"
            + " MESSAGE_CONTENT_ID_VARCHAR AS MESSAGECONTENTIDVARCHAR, MESSAGE_STATUS AS MESSAGESTATUS, MESSAGE_TO_TYPE AS MESSAGETOTYPE, USER_SYS_ID AS USERSYSID,"
            + " DEPT_ID AS DEPTID, CREATE_TIME AS CREATETIME, READER, READ_TIME AS READTIME, SOURCE_USER AS SOURCEUSER, SOURCE_DEPT AS SOURCEDEPT, USER_ID,"
            + " COMM_AUTO_ID, FLAG_AUDIT, CLEAR_STATUS, MESSAGE_KEYWORD, MESSAGE_KEYID, MESSAGE_RESULT, MESSAGE_RELA_ID, DELFLAG";

        /// <summary>
        /// 科室（病区）为 DEPT_ID 中的一个
        /// </summary>
        private const string InDept = " AND :dept = ANY(string_to_array(DEPT_ID, ','))";

        public bool UpdateMessageRecord(MessageRecord model)
        {
            // Every column is overwritten from the model, so unset model fields are written too. A
            // null AutoId binds 0, so only a row whose AUTO_ID is 0 could change.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_CLASS_ID = :class_id, MESSAGE_TITLE = :title, MESSAGE_CONTENT = :content, MESSAGE_CONTENT_ID_VARCHAR = :content_id,"
                + " MESSAGE_STATUS = :status, MESSAGE_TO_TYPE = :to_type, USER_SYS_ID = :user_sys_id, DEPT_ID = :dept_id, CREATE_TIME = :create_time, READER = :reader,"
                + " READ_TIME = :read_time, SOURCE_USER = :source_user, SOURCE_DEPT = :source_dept, USER_ID = :user_id, COMM_AUTO_ID = :comm_auto_id, FLAG_AUDIT = :flag_audit,"
                + " CLEAR_STATUS = :clear_status, MESSAGE_KEYWORD = :keyword, MESSAGE_KEYID = :keyid, MESSAGE_RESULT = :result, MESSAGE_RELA_ID = :rela_id, DELFLAG = :delflag"
                + " WHERE AUTO_ID = :auto_id", Parameters(model, model.AutoId ?? 0)) > 0;
        }

        public bool UpdateMessageRecordByUserSysIdAndIdList(string idList, string userSysId, string messageClassId, string oraStatus, string Modstatus)
        {
            // AUTO_ID is cast to text for the ANY test, so the ids in idList must be written
            // exactly: "12,15" matches ids 12 and 15. Only rows still in oraStatus change, so
            // READER and the database-clock READ_TIME are set once. A second identical call
            // returns false unless the two statuses are equal.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod, READER = :reader, READ_TIME = now()"
                + " WHERE CAST(AUTO_ID AS varchar) = ANY(:ids) AND CAST(MESSAGE_CLASS_ID AS varchar) = :class AND MESSAGE_STATUS = :ora",
                P("mod", Modstatus), P("reader", userSysId), P("ids", CardNoList(idList)), P("class", messageClassId), P("ora", oraStatus)) > 0;
        }

        public bool UpdateMessageRecordStatusByMessageClassId(int messageClassId, string deptOrWardId, string oraStatus, string Modstatus)
        {
            // Every message of the class addressed to the department, alone or among others in
            // DEPT_ID, moves from oraStatus to Modstatus.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_STATUS = :ora" + InDept,
                P("mod", Modstatus), P("class", messageClassId), P("ora", oraStatus), P("dept", deptOrWardId)) > 0;
        }

        public bool UpdateMessageRecordStatusById(decimal id, string oraStatus, string Modstatus)
        {
            // The oraStatus guard makes the change conditional: if the row has already left that
            // state, nothing is updated and false is returned.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod WHERE AUTO_ID = :id AND MESSAGE_STATUS = :ora",
                P("mod", Modstatus), P("id", id), P("ora", oraStatus)) > 0;
        }

        public bool UpdateMessageRecordStatusByMessageClassIdWardIdPara(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus)
        {
            // Requires an exact match on MESSAGE_CONTENT_ID_VARCHAR, unlike the strpos test in the
            // next method.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_STATUS = :ora" + InDept
                + " AND MESSAGE_CONTENT_ID_VARCHAR = :param",
                P("mod", Modstatus), P("class", messageClassId), P("ora", oraStatus), P("dept", wardId), P("param", paramId)) > 0;
        }

        public bool UpdateMessageRecordStatusByMessageClassIdWardIdAndWhereSql(int messageClassId, string wardId, string paramId, string oraStatus, string Modstatus)
        {
            // strpos finds paramId anywhere in the text, so "12" also matches content ids "3120"
            // and "12,40". An empty paramId gives strpos 1 and matches every row with a non-null
            // value.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_STATUS = :ora" + InDept
                + " AND strpos(MESSAGE_CONTENT_ID_VARCHAR, :param) > 0",
                P("mod", Modstatus), P("class", messageClassId), P("ora", oraStatus), P("dept", wardId), P("param", paramId)) > 0;
        }

        public bool DeleteMessageRecordById(decimal id)
        {
            return ExecuteSql("DELETE FROM MESSAGE_RECORD WHERE AUTO_ID = :id", P("id", id)) > 0;
        }

        public bool DeleteMessageRecordByDeptIdMessageClassId(int messageClassId, string deptOrWardId)
        {
            // A message listing several departments is deleted as a whole, so it also disappears
            // for the other departments named alongside deptOrWardId.
            return ExecuteSql("DELETE FROM MESSAGE_RECORD WHERE MESSAGE_CLASS_ID = :class" + InDept, P("class", messageClassId), P("dept", deptOrWardId)) > 0;
        }

        public bool DeleteMessageRecordByWhere(int messageClassId, string ContentId)
        {
            // Removes every row of the class with that content id, whatever its recipients.
            return ExecuteSql("DELETE FROM MESSAGE_RECORD WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_CONTENT_ID_VARCHAR = :content_id",
                P("class", messageClassId), P("content_id", ContentId)) > 0;
        }

        public MessageRecord SelectMessageRecordById(decimal id)
        {
            // The ModelColumns aliases let GetModel fill the MessageRecord; SELECT * would return
            // underscore names instead.
            return GetModel<MessageRecord>(Query("SELECT " + ModelColumns + " FROM MESSAGE_RECORD WHERE AUTO_ID = :id", P("id", id)));
        }

        public DataSet SelectMessageRecordsByMessageClassId(int messageClassId)
        {
            // Returns raw column names, newest first; AUTO_ID orders rows that share a
            // CREATE_TIME.
            return Query("SELECT * FROM MESSAGE_RECORD WHERE MESSAGE_CLASS_ID = :class ORDER BY CREATE_TIME DESC, AUTO_ID DESC", P("class", messageClassId));
        }

        public DataSet SelectMessageRecordsByCompare(MessageRecord limitModel, string messageClassIdList, bool isLimitCreateTime, DateTime endCreateTime, bool isLimitReadTime, DateTime endReadTime)
        {
            // WHERE 1 = 1 lets every optional filter start with AND. The parameter list grows in
            // step with the SQL text.
            StringBuilder sql = new StringBuilder("SELECT * FROM MESSAGE_RECORD WHERE 1 = 1");
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            // For the numeric fields, both -1 and null mean no filter.
            if (limitModel.AutoId != null && limitModel.AutoId != -1)
            {
                sql.Append(" AND AUTO_ID = :auto_id");
                parameters.Add(P("auto_id", limitModel.AutoId));
            }
            if (limitModel.MessageClassId != null && limitModel.MessageClassId != -1)
            {
                sql.Append(" AND MESSAGE_CLASS_ID = :class_id");
                parameters.Add(P("class_id", limitModel.MessageClassId));
            }
            // Applies together with MessageClassId; both must hold, so a class outside the list
            // returns nothing.
            if (!string.IsNullOrEmpty(messageClassIdList))
            {
                sql.Append(" AND CAST(MESSAGE_CLASS_ID AS varchar) = ANY(:classes)");
                parameters.Add(P("classes", CardNoList(messageClassIdList)));
            }
            if (!string.IsNullOrEmpty(limitModel.MessageStatus))
            {
                // A MessageStatus of "1,2" returns unread and read messages together.
                sql.Append(" AND MESSAGE_STATUS = ANY(:status)");
                parameters.Add(P("status", CardNoList(limitModel.MessageStatus)));
            }
            if (limitModel.MessageToType != null && limitModel.MessageToType != -1)
            {
                sql.Append(" AND MESSAGE_TO_TYPE = :to_type");
                parameters.Add(P("to_type", limitModel.MessageToType));
            }
            if (!string.IsNullOrEmpty(limitModel.DeptId))
            {
                sql.Append(InDept);
                parameters.Add(P("dept", limitModel.DeptId));
            }
            if (!string.IsNullOrEmpty(limitModel.UserSysId))
            {
                // Only messages with MESSAGE_TO_TYPE 1 must name the user in USER_SYS_ID. Messages
                // of any other type pass this filter whatever their recipients.
                sql.Append(" AND (MESSAGE_TO_TYPE <> 1 OR :user_sys_id = ANY(string_to_array(USER_SYS_ID, ',')))");
                parameters.Add(P("user_sys_id", limitModel.UserSysId));
            }
            // Each pair holds a column and its limit. The column name also names the parameter, so
            // a title limit adds AND MESSAGE_TITLE = :MESSAGE_TITLE. Matching is exact equality,
            // not LIKE.
            string[,] texts = { { "MESSAGE_TITLE", limitModel.MessageTitle }, { "MESSAGE_CONTENT", limitModel.MessageContent },
                { "MESSAGE_CONTENT_ID_VARCHAR", limitModel.MessageContentIdVarchar }, { "READER", limitModel.Reader },
                { "SOURCE_USER", limitModel.SourceUser }, { "SOURCE_DEPT", limitModel.SourceDept } };
            for (int i = 0; i < texts.GetLength(0); i++)
            {
                if (!string.IsNullOrEmpty(texts[i, 1]))
                {
                    sql.Append(" AND " + texts[i, 0] + " = :" + texts[i, 0]);
                    parameters.Add(P(texts[i, 0], texts[i, 1]));
                }
            }
            if (isLimitCreateTime)
            {
                // The range is half-open: it starts at limitModel.CreateTime inclusive and ends at
                // endCreateTime exclusive. Midnight to the next midnight therefore covers exactly
                // one day.
                sql.Append(" AND CREATE_TIME >= :create_begin AND CREATE_TIME < :create_end");
                parameters.Add(P("create_begin", limitModel.CreateTime));
                parameters.Add(P("create_end", endCreateTime));
            }
            if (isLimitReadTime)
            {
                // Rows with a null READ_TIME fail both comparisons, so unread messages drop out
                // when this filter is on.
                sql.Append(" AND READ_TIME >= :read_begin AND READ_TIME < :read_end");
                parameters.Add(P("read_begin", limitModel.ReadTime));
                parameters.Add(P("read_end", endReadTime));
            }
            sql.Append(" ORDER BY CREATE_TIME DESC, AUTO_ID DESC");
            // Every value travels as a parameter; the only text spliced in is the literal column
            // names from the texts array.
            return Query(sql.ToString(), parameters.ToArray());
        }

        public DataSet SelectAllMessageRecords()
        {
            return Query("SELECT * FROM MESSAGE_RECORD ORDER BY AUTO_ID");
        }

        public DataSet GetList(string strWhere)
        {
            string sql = "SELECT recode.* FROM MESSAGE_RECORD recode";
            // strWhere is required: null throws at Trim, and a blank string returns every message.
            // The text follows WHERE unchanged, and the alias recode lets it qualify columns as
            // recode.X.
            if (strWhere.Trim() != "")
            {
                sql += " WHERE " + strWhere;
            }
            return Query(sql);
        }

        public bool ReadMsgByAutoIds(string AutoIds, int Status)
        {
            // Status is written as text to match the string statuses used elsewhere. There is no
            // current-status guard and no READER, so every listed id changes and READ_TIME is
            // reset on repeat calls.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :status, READ_TIME = now() WHERE CAST(AUTO_ID AS varchar) = ANY(:ids)",
                P("status", Status.ToString()), P("ids", CardNoList(AutoIds))) > 0;
        }

        public bool UpdateCopyedDocOrderToReaded(int messageClassId, string wardId)
        {
            // Applies a fixed transition from '1' to '2'; rows already read keep their first
            // READ_TIME.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = '2', READ_TIME = now() WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_STATUS = '1'" + InDept,
                P("class", messageClassId), P("dept", wardId)) > 0;
        }

        public bool DeleteMessageRecordByPatInHosId(decimal patInHosId, int messageClassId)
        {
            // decimal.ToString supplies the stored text form. 123 becomes "123", but a value
            // carrying a scale, such as 123.0, becomes "123.0" and does not match "123".
            return ExecuteSql("DELETE FROM MESSAGE_RECORD WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_CONTENT_ID_VARCHAR = :pat_in_hos_id",
                P("class", messageClassId), P("pat_in_hos_id", patInHosId.ToString())) > 0;
        }

        /// <summary>
        /// 类别、状态在列表中，发给用户 uSysId 或科室 deptId 的消息的条件
        /// </summary>
        private static string SomeWhere(string msgClassId, string msgStatus, string uSysId, string deptId, List<NpgsqlParameter> parameters)
        {
            // The four parameters go into the caller's list, which must then be passed to Query
            // with the returned SQL. This makes the names classes, status, user_sys_id and dept
            // unavailable to callers.
            parameters.Add(P("classes", CardNoList(msgClassId)));
            parameters.Add(P("status", CardNoList(msgStatus)));
            // Null becomes "" so the tests compare with an empty string rather than NULL. A
            // message matches when either the user or the department is among its recipients.
            parameters.Add(P("user_sys_id", uSysId ?? ""));
            parameters.Add(P("dept", deptId ?? ""));
            return "SELECT * FROM MESSAGE_RECORD WHERE CAST(MESSAGE_CLASS_ID AS varchar) = ANY(:classes) AND MESSAGE_STATUS = ANY(:status)"
                + " AND (:user_sys_id = ANY(string_to_array(USER_SYS_ID, ',')) OR :dept = ANY(string_to_array(DEPT_ID, ',')))";
        }

        public DataTable GetMessgaeBySomeWhere(string msgClassId, string msgStatus, string uSysId, string deptId, string contentIdVarchar, DateTime startDate, DateTime endDate)
        {
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            // BETWEEN includes both ends, unlike the half-open ranges in
            // SelectMessageRecordsByCompare.
            string sql = SomeWhere(msgClassId, msgStatus, uSysId, deptId, parameters) + " AND CREATE_TIME BETWEEN :start_date AND :end_date";
            parameters.Add(P("start_date", startDate));
            parameters.Add(P("end_date", endDate));
            if (!string.IsNullOrEmpty(contentIdVarchar))
            {
                sql += " AND MESSAGE_CONTENT_ID_VARCHAR = :content_id";
                parameters.Add(P("content_id", contentIdVarchar));
            }
            // Only the DataSet's first table is returned.
            return Query(sql + " ORDER BY CREATE_TIME DESC, AUTO_ID DESC", parameters.ToArray()).Tables[0];
        }

        public DataTable GetMessgaeBySomeWhereInZYYSZ(string msgClassId, string msgStatus, string uSysId, string deptId, string otherWhere)
        {
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            // otherWhere is placed between the conditions and ORDER BY. Because AND binds tighter
            // than OR, text starting with "or X" returns any row satisfying X, whatever its class,
            // status or recipients.
            return Query(SomeWhere(msgClassId, msgStatus, uSysId, deptId, parameters) + " " + otherWhere + " ORDER BY CREATE_TIME DESC, AUTO_ID DESC", parameters.ToArray()).Tables[0];
        }

        public bool ReadMzEmrQualityMessge(string msgAutoId, string readerId, DateTime readTime)
        {
            // Sets status '2' whatever the current status, using the caller's readTime rather than
            // the database clock. AUTO_ID is compared as text, so "007" does not match 7.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = '2', READER = :reader, READ_TIME = :read_time WHERE CAST(AUTO_ID AS varchar) = :id",
                P("reader", readerId), P("read_time", readTime), P("id", msgAutoId)) > 0;
        }

        public bool ReadInMessge(string msgAutoId, string readerId, DateTime readTime)
        {
            // Performs the same update as ReadMzEmrQualityMessge.
            return ReadMzEmrQualityMessge(msgAutoId, readerId, readTime);
        }

        public DataSet GetLISMsgPatInHosId(string wardId, string msgTitle, int limitHour)
        {
            // make_interval counts limitHour hours back from the database clock, so 24 means the
            // last 24 hours. DISTINCT returns each patient id once, even when several messages
            // match.
            return Query("SELECT DISTINCT MESSAGE_CONTENT_ID_VARCHAR AS PAT_IN_HOS_ID FROM MESSAGE_RECORD WHERE MESSAGE_STATUS = '1' AND MESSAGE_TITLE = :title"
                + " AND CREATE_TIME >= now() - make_interval(hours => :hours)" + InDept, P("title", msgTitle), P("hours", limitHour), P("dept", wardId));
        }

        public DataSet SelectOAMessageDs(string messageClassId, string deptId, string userSysId)
        {
            // Only an empty messageClassId falls back to "50001". Null recipient keys are turned
            // into "", and only status '1' rows come back.
            return Query("SELECT * FROM MESSAGE_RECORD WHERE CAST(MESSAGE_CLASS_ID AS varchar) = :class AND MESSAGE_STATUS = '1'"
                + " AND (:dept = ANY(string_to_array(DEPT_ID, ',')) OR :user_sys_id = ANY(string_to_array(USER_SYS_ID, ','))) ORDER BY CREATE_TIME DESC, AUTO_ID DESC",
                P("class", messageClassId == "" ? "50001" : messageClassId), P("dept", deptId ?? ""), P("user_sys_id", userSysId ?? ""));
        }

        public bool UpdateOAMsgStatus(int messageClassId, string deptId, string userSysId, string paramId50001, string oraStatus, string modStatus)
        {
            // Unlike SelectOAMessageDs, deptId and userSysId are bound as given. READ_TIME comes
            // from the database clock, and READER is left unchanged.
            return ExecuteSql("UPDATE MESSAGE_RECORD SET MESSAGE_STATUS = :mod, READ_TIME = now() WHERE MESSAGE_CLASS_ID = :class AND MESSAGE_STATUS = :ora"
                + " AND (:dept = ANY(string_to_array(DEPT_ID, ',')) OR :user_sys_id = ANY(string_to_array(USER_SYS_ID, ','))) AND MESSAGE_CONTENT_ID_VARCHAR = :param",
                P("mod", modStatus), P("class", messageClassId), P("ora", oraStatus), P("dept", deptId), P("user_sys_id", userSysId), P("param", paramId50001)) > 0;
        }
    }
}
