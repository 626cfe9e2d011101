/*
 * Maintains user permission rows, lead departments, department menu permissions, SMS recipients,
 * message templates, rejection reasons, exposure-trace settings and custom report fields with one
 * SQL statement per call in most methods. Reads hand back the DataSet from Query. Most writes go
 * through ExecuteSql and report true only when at least one row was affected, so an update or
 * delete that matches nothing returns false rather than throwing. Numeric keys and codes arrive as
 * strings and pass through Num, which turns blank into a database null and parses the rest as
 * decimal. InsertDeptPermList and SaveFirstPageDisplayCardOrder clear existing rows before writing
 * new ones.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace ZYDAL.GetDictData
{
    /// <summary>
    /// 用户权限、牵头科室、科室菜单权限、短信接收人、消息内容、不通过原因、传染病追踪、自定义字段等维护
    /// </summary>
    public partial class GetDictDataDAL
    {
        /// <summary>
        /// 按姓名、工号或输入码查用户及其权限（未设权限的用户也列出）
        /// </summary>
        public DataSet GetUserPermission(string userNameAndCode)
        {
            // Users are left-joined to their permission rows, so a user with no permission still
            // yields one row with null permission columns, and a user holding three permissions
            // yields three rows, ordered by work code and then permission id. The name matches
            // anywhere in the text, the work code only as a prefix, and the input code as a prefix
            // after the search text is upper-cased, so "zs" finds an input code beginning "ZS".
            return Query("SELECT U.USERID, U.USERCODE, U.USERNAME, P.* FROM USERS U LEFT JOIN USER_PERMISSION P ON P.USER_ID = U.USERID"
                + " WHERE U.USERNAME LIKE '%' || :s || '%' OR U.USERCODE LIKE :s || '%' OR U.INPUT_CODE LIKE upper(:s) || '%' ORDER BY U.USERCODE, P.PERMISSION_ID", P("s", userNameAndCode));
        }

        /// <summary>
        /// Inserts one row keyed by user and permission id. The permission id goes through Num, so
        /// a blank string stores null, and non-numeric text throws before any SQL is sent.
        /// </summary>
        public bool AddDataUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string HOSPITALID, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT)
        {
            return ExecuteSql("INSERT INTO USER_PERMISSION (USER_ID, PERMISSION_ID, USER_LEVEL_DISC, DEPT_CODE, USER_NAME, HOSPITAL_ID, PER_DEPT_NAME, PER_DEPT, CHARGE_NURSE, CHARGE_DEPT_ID, CHARGE_DEPT_NAME, CHARGET_DEPT)"
                + " VALUES (:user_id, :permission, :level_disc, :dept_code, :user_name, :hospital_id, :per_dept_name, :per_dept, :charge_nurse, :charge_dept_id, :charge_dept_name, :charget_dept)",
                P("user_id", userId), P("permission", Num(userPermission)), P("level_disc", userLeveldisc), P("dept_code", deptcode), P("user_name", userName), P("hospital_id", HOSPITALID),
                P("per_dept_name", PER_DEPT_NAME), P("per_dept", PER_DEPT), P("charge_nurse", ChargeNurse), P("charge_dept_id", CHARGE_DEPT_ID), P("charge_dept_name", CHARGE_DEPT_NAME), P("charget_dept", CHARGET_DEPT)) > 0;
        }

        /// <summary>
        /// 修改用户某权限的科室信息
        /// </summary>
        public bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT)
        {
            // Rewrites the department and charge fields of the single permission identified by
            // user id plus permission id, leaving PERMISSION_ID and HOSPITAL_ID as they are; false
            // when that pair has no row.
            return ExecuteSql("UPDATE USER_PERMISSION SET USER_LEVEL_DISC = :level_disc, DEPT_CODE = :dept_code, USER_NAME = :user_name, PER_DEPT_NAME = :per_dept_name, PER_DEPT = :per_dept,"
                + " CHARGE_NURSE = :charge_nurse, CHARGE_DEPT_ID = :charge_dept_id, CHARGE_DEPT_NAME = :charge_dept_name, CHARGET_DEPT = :charget_dept WHERE USER_ID = :user_id AND PERMISSION_ID = :permission",
                P("level_disc", userLeveldisc), P("dept_code", deptcode), P("user_name", userName), P("per_dept_name", PER_DEPT_NAME), P("per_dept", PER_DEPT), P("charge_nurse", ChargeNurse),
                P("charge_dept_id", CHARGE_DEPT_ID), P("charge_dept_name", CHARGE_DEPT_NAME), P("charget_dept", CHARGET_DEPT), P("user_id", userId), P("permission", Num(userPermission))) > 0;
        }

        /// <summary>
        /// 把用户的原权限改为新权限
        /// </summary>
        public bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string oldPermissionID)
        {
            // Unlike the other overload, this one rewrites PERMISSION_ID itself, finding the row
            // by the old id. For example, old "2" and new "3" turns the user's permission 2 row
            // into permission 3. The charge-nurse and charge-department columns are left
            // untouched.
            return ExecuteSql("UPDATE USER_PERMISSION SET PERMISSION_ID = :permission, USER_LEVEL_DISC = :level_disc, DEPT_CODE = :dept_code, USER_NAME = :user_name, PER_DEPT_NAME = :per_dept_name, PER_DEPT = :per_dept"
                + " WHERE USER_ID = :user_id AND PERMISSION_ID = :old_permission",
                P("permission", Num(userPermission)), P("level_disc", userLeveldisc), P("dept_code", deptcode), P("user_name", userName), P("per_dept_name", PER_DEPT_NAME), P("per_dept", PER_DEPT),
                P("user_id", userId), P("old_permission", Num(oldPermissionID))) > 0;
        }

        /// <summary>
        /// Removes every permission row of the user; false means the user had none.
        /// </summary>
        public bool DeleteUserPermission(string userId)
        {
            return ExecuteSql("DELETE FROM USER_PERMISSION WHERE USER_ID = :user_id", P("user_id", userId)) > 0;
        }

        /// <summary>
        /// Removes only one permission of the user, matched on both the user id and the numeric
        /// permission id.
        /// </summary>
        public bool DeleteUserPermissionS(string userId, string permissionId)
        {
            return ExecuteSql("DELETE FROM USER_PERMISSION WHERE USER_ID = :user_id AND PERMISSION_ID = :permission", P("user_id", userId), P("permission", Num(permissionId))) > 0;
        }

        /// <summary>
        /// 科室主任（工号）权限所在的科室
        /// </summary>
        public string GetDirectorDeptCode(string UserCode)
        {
            // When a user has several permission rows, the ORDER BY puts the smallest
            // PERMISSION_ID first, so the single-value read takes that row's department.
            // Convert.ToString turns a null or DBNull result into an empty string.
            return Convert.ToString(GetSingle("SELECT P.DEPT_CODE FROM USER_PERMISSION P JOIN USERS U ON U.USERID = P.USER_ID WHERE U.USERCODE = :code ORDER BY P.PERMISSION_ID", P("code", UserCode)));
        }

        /// <summary>
        /// 按姓名、输入码或科室名称查人员
        /// </summary>
        public DataSet GetPeopleInformation(string deptName)
        {
            // The parameter is matched as a prefix against user name, upper-cased input code and
            // department name, among users whose ISSYSINVALID is 0. DISTINCT collapses rows that
            // are identical in all four returned columns.
            return Query("SELECT DISTINCT USERNAME, USERCODE, DEPTNAME, DEPTID FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0"
                + " AND (USERNAME LIKE :s || '%' OR INPUT_CODE LIKE upper(:s) || '%' OR DEPTNAME LIKE :s || '%') ORDER BY USERCODE", P("s", deptName));
        }

        public DataSet GetHeadDeptmentData()
        {
            return Query("SELECT * FROM HEAD_DEPTMENT ORDER BY ORDER_NO");
        }

        /// <summary>
        /// Inserts without checking for an existing code; ExistHeadDeptment reports separately
        /// whether a code is already present.
        /// </summary>
        public bool AddHeadDeptment(string deptCode, string deptName, string inputCode, decimal orderNo)
        {
            return ExecuteSql("INSERT INTO HEAD_DEPTMENT (DEPT_CODE, DEPT_NAME, INPUT_CODE, ORDER_NO) VALUES (:code, :name, :input_code, :order_no)",
                P("code", deptCode), P("name", deptName), P("input_code", inputCode), P("order_no", orderNo)) > 0;
        }

        /// <summary>
        /// Hard delete by department code; false when the code was not present.
        /// </summary>
        public bool CancelHeadDeptment(string deptCode)
        {
            return ExecuteSql("DELETE FROM HEAD_DEPTMENT WHERE DEPT_CODE = :code", P("code", deptCode)) > 0;
        }

        public bool ExistHeadDeptment(string deptCode)
        {
            // COUNT(*) always yields one row, so the conversion always sees a number, and the
            // result is true for one or more matches.
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM HEAD_DEPTMENT WHERE DEPT_CODE = :code", P("code", deptCode))) > 0;
        }

        /// <summary>
        /// 保存科室的菜单权限（替换原有的）
        /// </summary>
        public bool InsertDeptPermList(string LoginDeptId, string str_menu_id)
        {
            // The delete result is ignored because a department saving menus for the first time
            // has nothing to delete and gets false there. The delete and the insert are separate
            // calls, so if the insert fails the department is left with no row.
            DeleteDeptPermList(LoginDeptId);
            // The whole menu selection is stored as one MENU_CODE value in a single row per
            // department.
            return ExecuteSql("INSERT INTO DEPT_PERM_LIST (DEPT_ID, MENU_CODE) VALUES (:dept_id, :menu_code)", P("dept_id", LoginDeptId), P("menu_code", str_menu_id)) > 0;
        }

        public bool DeleteDeptPermList(string LoginDeptId)
        {
            return ExecuteSql("DELETE FROM DEPT_PERM_LIST WHERE DEPT_ID = :dept_id", P("dept_id", LoginDeptId)) > 0;
        }

        /// <summary>
        /// An empty table in the result means the department has no saved menu row yet.
        /// </summary>
        public DataSet JudgeExist(string LoginDeptId)
        {
            return Query("SELECT * FROM DEPT_PERM_LIST WHERE DEPT_ID = :dept_id", P("dept_id", LoginDeptId));
        }

        /// <summary>
        /// USER_TYPE goes through Num, so the message type must be numeric text or blank.
        /// </summary>
        public bool AddMainteTelephone(string userName, string userId, string deptName, string deptId, string userTelNo, string userMessageType)
        {
            return ExecuteSql("INSERT INTO MAINTE_TELEPHONE (USER_ID, USER_NAME, DEPT_NAME, DEPT_ID, USER_TELPHONE, USER_TYPE) VALUES (:user_id, :user_name, :dept_name, :dept_id, :tel, :type)",
                P("user_id", userId), P("user_name", userName), P("dept_name", deptName), P("dept_id", deptId), P("tel", userTelNo), P("type", Num(userMessageType))) > 0;
        }

        public DataSet GetUserListTelPhone(string strSql)
        {
            // strSql is appended verbatim after WHERE 1 = 1, so it must be empty or begin with a
            // joiner such as AND. The 1 = 1 keeps the query valid when no filter is given.
            return Query("SELECT * FROM MAINTE_TELEPHONE WHERE 1 = 1 " + strSql + " ORDER BY DEPT_ID, USER_ID");
        }

        public bool UpdateMainteTelephone(string userId, string userName, string deptName, string deptId, string userTelNo, string userMessageType)
        {
            // Rows are located only by USER_ID, so every recipient row of that user receives the
            // same new values.
            return ExecuteSql("UPDATE MAINTE_TELEPHONE SET USER_NAME = :user_name, DEPT_NAME = :dept_name, DEPT_ID = :dept_id, USER_TELPHONE = :tel, USER_TYPE = :type WHERE USER_ID = :user_id",
                P("user_name", userName), P("dept_name", deptName), P("dept_id", deptId), P("tel", userTelNo), P("type", Num(userMessageType)), P("user_id", userId)) > 0;
        }

        public bool DeleteMainteTelephone(string userId)
        {
            return ExecuteSql("DELETE FROM MAINTE_TELEPHONE WHERE USER_ID = :user_id", P("user_id", userId)) > 0;
        }

        public DataSet GetAdverseEventDefind(string AdverseEventType)
        {
            // Definitions of one event type, in display order.
            return Query("SELECT * FROM ADVERSE_EVENT_DEFIND WHERE ADVERSE_EVENT_TYPE = :type ORDER BY ORDER_NO", P("type", AdverseEventType));
        }

        public DataSet GetAdverseEventGridList()
        {
            // All definitions grouped by type, then by ORDER_NO within each type.
            return Query("SELECT * FROM ADVERSE_EVENT_DEFIND ORDER BY ADVERSE_EVENT_TYPE, ORDER_NO");
        }

        public bool UpdateAdverseEventName(string AdverseEventId, string AdverseEventName)
        {
            return ExecuteSql("UPDATE ADVERSE_EVENT_DEFIND SET ADVERSE_EVENT_NAME = :name WHERE ADVERSE_EVENT_ID = :id", P("name", AdverseEventName), P("id", Num(AdverseEventId))) > 0;
        }

        public bool DeleteAdverseEventName(string AdverseEventId)
        {
            return ExecuteSql("DELETE FROM ADVERSE_EVENT_DEFIND WHERE ADVERSE_EVENT_ID = :id", P("id", Num(AdverseEventId))) > 0;
        }

        public DataSet SendMessageContent()
        {
            return Query("SELECT * FROM SEND_MESSAGE_CONTENT ORDER BY ID");
        }

        public bool AddMessageContent(string MessageName, string MessageContent, string MessageType)
        {
            // No ID is written, so its value is left to the database. MESSAGE_TYPE is bound as
            // text, while update and delete bind ID as a number.
            return ExecuteSql("INSERT INTO SEND_MESSAGE_CONTENT (MESSAGE_NAME, MESSAGE_CONTENT, MESSAGE_TYPE) VALUES (:name, :content, :type)",
                P("name", MessageName), P("content", MessageContent), P("type", MessageType)) > 0;
        }

        public bool UpdateMessageContent(string ID, string MessageName, string MessageContent, string MessageType)
        {
            return ExecuteSql("UPDATE SEND_MESSAGE_CONTENT SET MESSAGE_NAME = :name, MESSAGE_CONTENT = :content, MESSAGE_TYPE = :type WHERE ID = :id",
                P("name", MessageName), P("content", MessageContent), P("type", MessageType), P("id", Num(ID))) > 0;
        }

        public bool DeleteMessageContent(string ID)
        {
            return ExecuteSql("DELETE FROM SEND_MESSAGE_CONTENT WHERE ID = :id", P("id", Num(ID))) > 0;
        }

        public bool AddUnPassReasonName(string UnPassReasonName)
        {
            // Only the name is written; the reason id is left to the database, and
            // GetUnPassReasonGridList lists rows by that id.
            return ExecuteSql("INSERT INTO UNPASS_REASON_DICT (UNPASS_REASON_NAME) VALUES (:name)", P("name", UnPassReasonName)) > 0;
        }

        public DataSet GetUnPassReasonGridList()
        {
            return Query("SELECT * FROM UNPASS_REASON_DICT ORDER BY UNPASS_REASON_ID");
        }

        public bool UpdateUnPassReasonName(string UnPassReasonId, string UnPassReasonName)
        {
            return ExecuteSql("UPDATE UNPASS_REASON_DICT SET UNPASS_REASON_NAME = :name WHERE UNPASS_REASON_ID = :id", P("name", UnPassReasonName), P("id", Num(UnPassReasonId))) > 0;
        }

        public bool DeleteUnPassReasonName(string UnPassReasonId)
        {
            return ExecuteSql("DELETE FROM UNPASS_REASON_DICT WHERE UNPASS_REASON_ID = :id", P("id", Num(UnPassReasonId))) > 0;
        }

        public DataSet GetDictExposedTrace()
        {
            return Query("SELECT * FROM DICT_EXPOSED_TRACE ORDER BY IDEA_ID");
        }

        public bool AddDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs)
        {
            // COALESCE uses the caller's id when one is given. A blank ideaid becomes null through
            // Num, so the id is drawn from sequence SEQ_DICT instead: "7" inserts IDEA_ID 7, while
            // "" inserts the sequence's next value.
            return ExecuteSql("INSERT INTO DICT_EXPOSED_TRACE (IDEA_ID, DISEASE_TYPE, CONTACT_DAYS, SHOW_TABS) VALUES (COALESCE(:id, nextval('SEQ_DICT')), :disease, :days, :tabs)",
                P("id", Num(ideaid)), P("disease", DiseaseType), P("days", Num(ContactDays)), P("tabs", ShowTabs)) > 0;
        }

        public bool UpdateDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs)
        {
            // CONTACT_DAYS is numeric, so a blank ContactDays stores null.
            return ExecuteSql("UPDATE DICT_EXPOSED_TRACE SET DISEASE_TYPE = :disease, CONTACT_DAYS = :days, SHOW_TABS = :tabs WHERE IDEA_ID = :id",
                P("disease", DiseaseType), P("days", Num(ContactDays)), P("tabs", ShowTabs), P("id", Num(ideaid))) > 0;
        }

        public bool DeleteDictExposedTrace(string ideaid)
        {
            return ExecuteSql("DELETE FROM DICT_EXPOSED_TRACE WHERE IDEA_ID = :id", P("id", Num(ideaid))) > 0;
        }

        public bool AddFieldInformation(decimal Id, string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength)
        {
            // Here the id already arrives as a decimal and is bound directly. ORDER_NO and
            // DATA_LENGTH are numeric strings where blank means null.
            return ExecuteSql("INSERT INTO NURSE_REPORT_CUSTOMIZATION (ID, FIELD_NAME, FIELD_CONTENT, ORDER_NO, FIELD_TO_DATA, FIELD_TYPE, DATA_LENGTH) VALUES (:id, :name, :content, :order_no, :to_data, :type, :length)",
                P("id", Id), P("name", FieldName), P("content", FieldContent), P("order_no", Num(orderNo)), P("to_data", FieldToData), P("type", FieldType), P("length", Num(dataLength))) > 0;
        }

        public bool UpdateFieldInformation(string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength, string FieldId)
        {
            // FieldId is the last argument but binds the WHERE clause. FIELD_TO_DATA is rewritten
            // too, which can move the field to another report table.
            return ExecuteSql("UPDATE NURSE_REPORT_CUSTOMIZATION SET FIELD_NAME = :name, FIELD_CONTENT = :content, ORDER_NO = :order_no, FIELD_TO_DATA = :to_data, FIELD_TYPE = :type, DATA_LENGTH = :length WHERE ID = :id",
                P("name", FieldName), P("content", FieldContent), P("order_no", Num(orderNo)), P("to_data", FieldToData), P("type", FieldType), P("length", Num(dataLength)), P("id", Num(FieldId))) > 0;
        }

        public bool DeleteFieldInformation(string Id)
        {
            return ExecuteSql("DELETE FROM NURSE_REPORT_CUSTOMIZATION WHERE ID = :id", P("id", Num(Id))) > 0;
        }

        public DataSet GetFieldInformationList()
        {
            return Query("SELECT * FROM NURSE_REPORT_CUSTOMIZATION ORDER BY ORDER_NO");
        }

        /// <summary>
        /// 报告单（数据表 pageName）配置的字段
        /// </summary>
        public DataSet GetNurseEventField(int ParentId, string pageName)
        {
            // Only pageName filters the rows, and fields come back in ORDER_NO order.
            return Query("SELECT * FROM NURSE_REPORT_CUSTOMIZATION WHERE FIELD_TO_DATA = :page ORDER BY ORDER_NO", P("page", pageName));
        }

        /// <summary>
        /// 报告单打印后置打印标志：table 表中 cardName 列等于 cardId 的行
        /// </summary>
        public bool ModifyTableFieldsIsPrinted(string cardName, string cardId, string table)
        {
            // Table and column names cannot be bound as parameters, so they are joined as
            // "table,column" and checked as a whole. The table must be word characters with at
            // most one dotted prefix, and the column word characters only: "nurse.card,CARD_ID"
            // passes, while "card list,ID" fails on the space.
            if (!Regex.IsMatch(table + "," + cardName, @"^\w+(\.\w+)?,\w+$"))
            {
                // A rejected name returns false without touching the database, the same result as
                // a valid update that matched no row.
                return false;
            }
            // Casting the key column to varchar lets the string cardId be compared whether that
            // column holds numbers or text.
            return ExecuteSql("UPDATE " + table + " SET IS_PRINTED = 1 WHERE CAST(" + cardName + " AS varchar) = :id", P("id", cardId)) > 0;
        }

        /// <summary>
        /// 首页表格显示的卡片类别及顺序
        /// </summary>
        public bool SaveFirstPageDisplayCardOrder(string[] checkId)
        {
            // Clearing every card first means any card left out of checkId drops off the first
            // page.
            ExecuteSql("UPDATE CARD_TYPE_DICT SET FIRST_PAGE_ORDER = NULL");
            // Array position becomes the order, starting at 1, so {"5","2"} gives card 5 order 1
            // and card 2 order 2. An empty array leaves all orders null, and a null array throws
            // here after the clear has already run.
            for (int i = 0; i < checkId.Length; i++)
            {
                ExecuteSql("UPDATE CARD_TYPE_DICT SET FIRST_PAGE_ORDER = :order_no WHERE CARD_TYPE_ID = :id", P("order_no", i + 1), P("id", Num(checkId[i])));
            }
            // Individual statement results are not checked, so true is returned whenever no
            // exception was thrown.
            return true;
        }

        /// <summary>
        /// 当前库中各表的列
        /// </summary>
        public DataSet SearchDataForDataBase()
        {
            // Reads the standard information_schema catalog for the current schema only,
            // upper-casing the names. Columns come in each table's declared order.
            return Query("SELECT upper(TABLE_NAME) AS TABLE_NAME, upper(COLUMN_NAME) AS COLUMN_NAME FROM information_schema.columns WHERE table_schema = current_schema() ORDER BY TABLE_NAME, ORDINAL_POSITION");
        }

        public DataSet GetFcCardTypeChildGridList(string FcCardType)
        {
            // The parent id is numeric. A blank FcCardType becomes null, and PARENT_ID = NULL
            // matches no row, so the result is empty.
            return Query("SELECT * FROM CARD_TYPE_DICT WHERE PARENT_ID = :type ORDER BY CARD_TYPE_ID", P("type", Num(FcCardType)));
        }
    }
}
