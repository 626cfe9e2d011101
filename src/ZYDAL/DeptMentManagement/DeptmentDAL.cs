/*
 * Serves type-ahead lookups for departments, lead departments, staff, event types and complication
 * codes. Most of them share one condition that matches the input code as a case-insensitive prefix
 * of INPUT_CODE or as text inside the name. strWhere is a flag here, not SQL, and its meaning
 * differs by method: it picks the table, drops the input-code filter, or narrows to lead
 * departments.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.DeptMentManagement
{
    /// <summary>
    /// 科室、人员、事件类型的输入码查询；输入码匹配拼音码开头或名称中的文字
    /// </summary>
    public interface IDeptment
    {
        DataSet GetDeptListByInputCode(string inputCode);

        /// <summary>
        /// strWhere 0全部科室，1三甲（牵头）科室
        /// </summary>
        DataSet GetDeptListByInputCode(string inputCode, string strWhere);

        /// <summary>
        /// 同 GetDeptListByInputCode，只查住院科室（压疮）
        /// </summary>
        DataSet GetDeptListByInputCodeByPressure(string inputCode, string strWhere);
        DataSet GetHeadDeptment(string inputCode);
        DataSet GetEventTypeByInputCode(string inputCode);

        /// <summary>
        /// strWhere 0全部，其他按输入码
        /// </summary>
        DataSet GetEventByLigerCom(string inputCode, string strWhere);
        DataSet GetUserListByInputCode(string inputCode);

        /// <summary>
        /// 有效的系统用户；strWhere 0全部，其他按输入码
        /// </summary>
        DataSet GetUserListByInputCode(string inputCode, string strWhere);

        /// <summary>
        /// 全部人员（含未分配系统的）
        /// </summary>
        DataSet GetAllUserListByInputCode(string inputCode);
        DataSet GetComplicatCode(string inputCode);
        DataSet SearchDeptClassId(string deptId);
    }

    public class DeptmentDAL : AbstractDAL, IDeptment
    {
        private static string Match(string name)
        {
            // The code is bound, but % and _ typed by the user still act as LIKE wildcards, and
            // only INPUT_CODE is compared case-insensitively. Example: the code ab matches
            // INPUT_CODE ABX by prefix, and also matches any name containing ab. An empty code
            // matches every row whose INPUT_CODE or name is non-null.
            return "(upper(INPUT_CODE) LIKE upper(:code) || '%' OR " + name + " LIKE '%' || :code || '%')";
        }

        public DataSet GetDeptListByInputCode(string inputCode)
        {
            // The one-argument form lists valid DEPARTMENT rows. Here "0" picks the table and does
            // not switch off the input-code filter.
            return GetDeptListByInputCode(inputCode, "0");
        }

        public DataSet GetDeptListByInputCode(string inputCode, string strWhere)
        {
            // Only the exact value "1" selects the lead-department table; any other value,
            // including null, falls through to DEPARTMENT.
            if (strWhere == "1")
            {
                return Query("SELECT DEPT_NAME, DEPT_CODE AS DEPT_ID, INPUT_CODE FROM HEAD_DEPTMENT WHERE " + Match("DEPT_NAME") + " ORDER BY ORDER_NO", P("code", inputCode));
            }
            return Query("SELECT DEPTNAME AS DEPT_NAME, DEPTID AS DEPT_ID, INPUT_CODE FROM DEPARTMENT WHERE FLAG_INVALID = 0 AND " + Match("DEPTNAME") + " ORDER BY DEPTID", P("code", inputCode));
        }

        public DataSet GetDeptListByInputCodeByPressure(string inputCode, string strWhere)
        {
            // The input-code filter applies in both cases. With strWhere '0', any valid
            // DEPT_CLASS_ID 2 department is allowed; any other value keeps only those whose DEPTID
            // appears among the HEAD_DEPTMENT codes.
            return Query("SELECT DEPTNAME AS DEPT_NAME, DEPTID AS DEPT_ID, INPUT_CODE FROM DEPARTMENT WHERE FLAG_INVALID = 0 AND DEPT_CLASS_ID = 2 AND " + Match("DEPTNAME")
                + " AND (:strWhere = '0' OR DEPTID IN (SELECT DEPT_CODE FROM HEAD_DEPTMENT)) ORDER BY DEPTID", P("code", inputCode), P("strWhere", strWhere));
        }

        public DataSet GetHeadDeptment(string inputCode)
        {
            return Query("SELECT DEPT_CODE AS DEPT_ID, INPUT_CODE, DEPT_NAME FROM HEAD_DEPTMENT WHERE " + Match("DEPT_NAME") + " ORDER BY ORDER_NO", P("code", inputCode));
        }

        public DataSet GetEventTypeByInputCode(string inputCode)
        {
            return GetEventByLigerCom(inputCode, "1");
        }

        public DataSet GetEventByLigerCom(string inputCode, string strWhere)
        {
            // Event types match by name only, never by INPUT_CODE. With strWhere '0' the code is
            // ignored and every valid type is returned, grouped by PARENT_ID.
            return Query("SELECT TYPE_NAME, TYPE_ID, PARENT_ID FROM EVENT_TYPE_DICT WHERE FLAG_INVALID = 0 AND (:strWhere = '0' OR TYPE_NAME LIKE '%' || :code || '%') ORDER BY PARENT_ID, ORDER_NO",
                P("code", inputCode), P("strWhere", strWhere));
        }

        public DataSet GetUserListByInputCode(string inputCode)
        {
            return GetUserListByInputCode(inputCode, "1");
        }

        public DataSet GetUserListByInputCode(string inputCode, string strWhere)
        {
            return Query("SELECT USERNAME AS USER_NAME, USERSYSID AS USER_SYS_ID, DEPTNAME AS DEPT_NAME, INPUT_CODE FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0 AND (:strWhere = '0' OR "
                + Match("USERNAME") + ") ORDER BY USERCODE", P("code", inputCode), P("strWhere", strWhere));
        }

        public DataSet GetAllUserListByInputCode(string inputCode)
        {
            // Reads USERS directly with no invalid-flag condition, unlike the VIEW_SYSTEM_USER
            // lookups.
            return Query("SELECT USERNAME AS USER_NAME, USERID AS USER_ID, USERCODE AS USER_CODE, INPUT_CODE FROM USERS WHERE " + Match("USERNAME") + " ORDER BY USERCODE", P("code", inputCode));
        }

        public DataSet GetComplicatCode(string inputCode)
        {
            return Query("SELECT COMPLICAT_NAME, COMPLICAT_CODE, INPUT_CODE FROM COMPLICAT_CODE_DICT WHERE FLAG_INVALID = 0 AND " + Match("COMPLICAT_NAME") + " ORDER BY COMPLICAT_CODE", P("code", inputCode));
        }

        public DataSet SearchDeptClassId(string deptId)
        {
            return Query("SELECT DEPT_CLASS_ID FROM DEPARTMENT WHERE DEPTID = :deptId", P("deptId", deptId));
        }
    }
}
