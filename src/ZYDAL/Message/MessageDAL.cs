/*
 * Loads the logged-in user's unread desktop messages from MESSAGE_RECORD in one parameterized
 * PostgreSQL query, with the user and department taken from HisDataObj.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.Message
{
    /// <summary>
    /// 桌面消息：MESSAGE_RECORD 表
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// 登录用户未读（1）的消息，OA消息（50001）除外：发给他本人（1）、他的科室（10）或护士站（100）、所有人（1000）的，新的在前
        /// </summary>
        DataTable LoadingMyDesktopInFo();
    }

    public class MessageDAL : AbstractDAL, IMessage
    {
        public DataTable LoadingMyDesktopInFo()
        {
            // USER_SYS_ID and DEPT_ID hold comma-separated ids, so string_to_array with ANY
            // matches whole entries, not substrings. A null user or department is sent as an empty
            // string. AUTO_ID DESC breaks ties between messages with the same CREATE_TIME.
            return Query("SELECT AUTO_ID, MESSAGE_CLASS_ID, MESSAGE_TITLE, MESSAGE_CONTENT, MESSAGE_CONTENT_ID_VARCHAR, MESSAGE_STATUS, MESSAGE_TO_TYPE,"
                + " SOURCE_USER, SOURCE_DEPT, CREATE_TIME FROM MESSAGE_RECORD WHERE MESSAGE_STATUS = '1' AND MESSAGE_CLASS_ID <> 50001"
                + " AND ((MESSAGE_TO_TYPE = 1 AND :user_sys_id = ANY(string_to_array(USER_SYS_ID, ',')))"
                + " OR (MESSAGE_TO_TYPE IN (10, 100) AND :dept = ANY(string_to_array(DEPT_ID, ','))) OR MESSAGE_TO_TYPE = 1000)"
                + " ORDER BY CREATE_TIME DESC, AUTO_ID DESC",
                P("user_sys_id", HisDataObj.UserSysId ?? ""), P("dept", HisDataObj.DeptId ?? "")).Tables[0];
        }
    }
}
