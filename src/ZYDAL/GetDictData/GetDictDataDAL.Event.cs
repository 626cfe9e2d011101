/*
 * Maintains the tree-shaped dictionaries used on event cards: places, patient states, event
 * grades, event cases, event types, logistics event types and a general basis dictionary. The
 * readers keep only rows with FLAG_INVALID = 0. Inserts and updates bind each value as a
 * parameter, and cancels mark rows invalid instead of deleting them. Order numbers, ids and limits
 * arrive as strings and go through Num before binding. Batch updates and cancels take a
 * comma-separated id list matched against each row's id.
 */
using System.Data;

namespace ZYDAL.GetDictData
{
    /// <summary>
    /// 树形字典：事发地点、病人状况、事件级别、事件种类、事件类型、后勤不良事件类型、通用基础字典；parentId 为 -1 时取全部
    /// </summary>
    public partial class GetDictDataDAL
    {
        public DataSet GetEventPlace(int parentId)
        {
            // -1 returns every level, 0 the top level, and any other value the direct children of
            // that place. This table's parent column is PARANT_ID, unlike PARENT_ID in the other
            // dictionaries.
            return Query("SELECT * FROM EVENT_PLACE_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARANT_ID = :pid) ORDER BY ORDER_NO", P("pid", parentId));
        }

        public bool AddEventPlaceData(string name, decimal parent_id, string order_no)
        {
            // PLACE_ID is not supplied in this insert; true when a row was added.
            return ExecuteSql("INSERT INTO EVENT_PLACE_DICT (PLACE_NAME, PARANT_ID, ORDER_NO) VALUES (:name, :pid, :order_no)",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateEventPlaceData(decimal id, string name, decimal parent_id, string order_no)
        {
            // Name, parent and order are all overwritten on each call; an id that matches no row
            // updates nothing and returns false.
            return ExecuteSql("UPDATE EVENT_PLACE_DICT SET PLACE_NAME = :name, PARANT_ID = :pid, ORDER_NO = :order_no WHERE PLACE_ID = :id",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelEventPlaceData(string strId)
        {
            return CancelByIds("EVENT_PLACE_DICT", "PLACE_ID", strId);
        }

        public DataSet GetEventPatState(int parentId)
        {
            // Same -1, 0 and parent rule as the places, on PARENT_ID.
            return Query("SELECT * FROM EVENT_PAT_STATE_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARENT_ID = :pid) ORDER BY ORDER_NO", P("pid", parentId));
        }

        public bool AddEventPatStateData(string name, decimal parent_id, string order_no)
        {
            return ExecuteSql("INSERT INTO EVENT_PAT_STATE_DICT (PAT_STATE_NAME, PARENT_ID, ORDER_NO) VALUES (:name, :pid, :order_no)",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateEventPatStateData(decimal id, string name, decimal parent_id, string order_no)
        {
            return ExecuteSql("UPDATE EVENT_PAT_STATE_DICT SET PAT_STATE_NAME = :name, PARENT_ID = :pid, ORDER_NO = :order_no WHERE PAT_STATE_ID = :id",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelEventPatStateData(string strId)
        {
            return CancelByIds("EVENT_PAT_STATE_DICT", "PAT_STATE_ID", strId);
        }

        public DataSet GetAllGrate()
        {
            // Returns grade rows of every level, while GetEventGrate keeps only top-level rows
            // (PARENT_ID = 0) and GetChildTextByParentId those under one parent.
            return Query("SELECT * FROM EVENT_GRATE_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public DataSet GetEventGrate()
        {
            return Query("SELECT * FROM EVENT_GRATE_DICT WHERE FLAG_INVALID = 0 AND PARENT_ID = 0 ORDER BY ORDER_NO");
        }

        public DataSet GetChildTextByParentId(string ParentId)
        {
            // If Num yields null, PARENT_ID = NULL matches no row and the result is empty.
            return Query("SELECT * FROM EVENT_GRATE_DICT WHERE FLAG_INVALID = 0 AND PARENT_ID = :pid ORDER BY ORDER_NO", P("pid", Num(ParentId)));
        }

        public bool AddEventGrateData(string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit)
        {
            // ORDER_NO and TIME_LIMIT pass through Num, while IS_SHOW_REMARK is bound as text; no
            // PARENT_ID is given.
            return ExecuteSql("INSERT INTO EVENT_GRATE_DICT (GRATE_TITLE_NAME, GRATE_CONTENT, ORDER_NO, REMARK, IS_SHOW_REMARK, TIME_LIMIT) VALUES (:title, :content, :order_no, :remark, :show, :time_limit)",
                P("title", titleName), P("content", content), P("order_no", Num(order_no)), P("remark", remark), P("show", isShowRemark), P("time_limit", Num(timeLimit))) > 0;
        }

        public bool UpdateEventGrateData(decimal id, string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit)
        {
            return ExecuteSql("UPDATE EVENT_GRATE_DICT SET GRATE_TITLE_NAME = :title, GRATE_CONTENT = :content, ORDER_NO = :order_no, REMARK = :remark, IS_SHOW_REMARK = :show, TIME_LIMIT = :time_limit WHERE GRATE_ID = :id",
                P("title", titleName), P("content", content), P("order_no", Num(order_no)), P("remark", remark), P("show", isShowRemark), P("time_limit", Num(timeLimit)), P("id", id)) > 0;
        }

        public bool CancelEventGrateData(string strId)
        {
            return CancelByIds("EVENT_GRATE_DICT", "GRATE_ID", strId);
        }

        public DataSet GetEventCase(int parentId)
        {
            return Query("SELECT * FROM EVENT_CASE_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARENT_ID = :pid) ORDER BY ORDER_NO", P("pid", parentId));
        }

        public bool AddEventCaseData(string name, decimal parent_id, string order_no)
        {
            return ExecuteSql("INSERT INTO EVENT_CASE_DICT (CASE_NAME, PARENT_ID, ORDER_NO) VALUES (:name, :pid, :order_no)",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateEventCaseData(decimal id, string name, decimal parent_id, string order_no)
        {
            return ExecuteSql("UPDATE EVENT_CASE_DICT SET CASE_NAME = :name, PARENT_ID = :pid, ORDER_NO = :order_no WHERE CASE_ID = :id",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelEventCaseData(string strId)
        {
            return CancelByIds("EVENT_CASE_DICT", "CASE_ID", strId);
        }

        /// <summary>
        /// 事件类型：selCardType 为空时不限卡片类别
        /// </summary>
        public DataSet GetEventType(int parentId, string selCardType)
        {
            // An empty or null selCardType makes ":card = ''" true and skips the card filter.
            // Otherwise CARD_TYPE_ID is compared as text, so "3" matches 3 but "03" matches
            // nothing.
            return Query("SELECT * FROM EVENT_TYPE_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARENT_ID = :pid) AND (:card = '' OR CAST(CARD_TYPE_ID AS varchar) = :card) ORDER BY ORDER_NO",
                P("pid", parentId), P("card", selCardType ?? ""));
        }

        /// <summary>
        /// 事件类型的上级
        /// </summary>
        public DataSet GetEventTypeParent(int parentId, string selCardType)
        {
            // parentId is the child's TYPE_ID: for type 15 with PARENT_ID 3 the result is row 3,
            // if still valid and of the requested card type. There is no -1 shortcut here.
            return Query("SELECT * FROM EVENT_TYPE_DICT WHERE FLAG_INVALID = 0 AND TYPE_ID IN (SELECT PARENT_ID FROM EVENT_TYPE_DICT WHERE TYPE_ID = :pid) AND (:card = '' OR CAST(CARD_TYPE_ID AS varchar) = :card)",
                P("pid", parentId), P("card", selCardType ?? ""));
        }

        public DataSet GetEventTypeCardRoute(string eventTypeId)
        {
            // FLAG_INVALID is not checked, so the route is returned even for invalidated types.
            return Query("SELECT TYPE_ID, TYPE_NAME, CARD_ROUTE FROM EVENT_TYPE_DICT WHERE TYPE_ID = :id", P("id", Num(eventTypeId)));
        }

        public bool AddEventTypeData(string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute)
        {
            // selCardTypeHtml goes through Num, so the card type is stored as a number while the
            // readers compare it as text.
            return ExecuteSql("INSERT INTO EVENT_TYPE_DICT (TYPE_NAME, PARENT_ID, ORDER_NO, CARD_TYPE_ID, PROCESS_DEPT_NAME, PROCESS_DEPT_ID, CARD_ROUTE) VALUES (:name, :pid, :order_no, :card, :dept_name, :dept_id, :route)",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("card", Num(selCardTypeHtml)), P("dept_name", processDeptName), P("dept_id", processDeptId), P("route", CardRoute)) > 0;
        }

        public bool UpdateEventTypeData(decimal id, string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute)
        {
            return ExecuteSql("UPDATE EVENT_TYPE_DICT SET TYPE_NAME = :name, PARENT_ID = :pid, ORDER_NO = :order_no, CARD_TYPE_ID = :card, PROCESS_DEPT_NAME = :dept_name, PROCESS_DEPT_ID = :dept_id, CARD_ROUTE = :route WHERE TYPE_ID = :id",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("card", Num(selCardTypeHtml)), P("dept_name", processDeptName), P("dept_id", processDeptId), P("route", CardRoute), P("id", id)) > 0;
        }

        /// <summary>
        /// 批量修改卡片类别与处理科室；未选类别时保留原类别
        /// </summary>
        public bool UpdateEventTypeDataPL(string strId, string selCardType, string processDeptNameS, string processDeptIdS, string oldSelCardType)
        {
            // The list is wrapped in commas so only whole ids match: "3,15" becomes ",3,15,",
            // which contains ",15," but not ",1,". A space after a comma, as in "3, 15", stops 15
            // from matching. An empty selCardType keeps oldSelCardType, and every listed type gets
            // the same card type and department.
            return ExecuteSql("UPDATE EVENT_TYPE_DICT SET CARD_TYPE_ID = :card, PROCESS_DEPT_NAME = :dept_name, PROCESS_DEPT_ID = :dept_id WHERE instr(',' || :ids || ',', ',' || TYPE_ID || ',') > 0",
                P("card", Num(string.IsNullOrEmpty(selCardType) ? oldSelCardType : selCardType)), P("dept_name", processDeptNameS), P("dept_id", processDeptIdS), P("ids", strId)) > 0;
        }

        public bool CancelEventTypeData(string strId, string selCardTypeHtml)
        {
            // Only listed types whose card type equals selCardTypeHtml are invalidated; when it is
            // empty or null, every listed id is.
            return ExecuteSql("UPDATE EVENT_TYPE_DICT SET FLAG_INVALID = 1 WHERE instr(',' || :ids || ',', ',' || TYPE_ID || ',') > 0 AND (:card = '' OR CAST(CARD_TYPE_ID AS varchar) = :card)",
                P("ids", strId), P("card", selCardTypeHtml ?? "")) > 0;
        }

        public DataSet GetALogisticsAdverseEvent()
        {
            // EVENT_KIND 1 rows are top-level logistics types, and EVENT_KIND 2 rows are their
            // children, linked through PARENT_ID.
            return Query("SELECT * FROM ALOGISTICS_EVENT_TYPE WHERE FLAG_INVALID = 0 AND EVENT_KIND = 1 ORDER BY ORDER_NO");
        }

        public DataSet GetALogisticsEventType(string parent_id)
        {
            return Query("SELECT * FROM ALOGISTICS_EVENT_TYPE WHERE FLAG_INVALID = 0 AND EVENT_KIND = 1 AND PARENT_ID = :pid ORDER BY ORDER_NO", P("pid", Num(parent_id)));
        }

        public DataSet GetALogisticsChildEventType(string parent_id)
        {
            return Query("SELECT * FROM ALOGISTICS_EVENT_TYPE WHERE FLAG_INVALID = 0 AND EVENT_KIND = 2 AND PARENT_ID = :pid ORDER BY ORDER_NO", P("pid", Num(parent_id)));
        }

        public bool AddALogisticsAdverseData(string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            // Top-level rows are inserted with EVENT_KIND 1 and no PARENT_ID.
            return ExecuteSql("INSERT INTO ALOGISTICS_EVENT_TYPE (TYPE_NAME, EVENT_KIND, ORDER_NO, PROCESS_DEPT_NAME, PROCESS_DEPT_ID) VALUES (:name, 1, :order_no, :dept_name, :dept_id)",
                P("name", AlogName), P("order_no", Num(AlogOrderNo)), P("dept_name", processDeptName), P("dept_id", processDeptId)) > 0;
        }

        public bool UpdateALogisticsAdverseData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            // Keyed only by TYPE_ID, so it serves both kinds; an AlogId for which Num yields null
            // updates nothing and returns false.
            return ExecuteSql("UPDATE ALOGISTICS_EVENT_TYPE SET TYPE_NAME = :name, ORDER_NO = :order_no, PROCESS_DEPT_NAME = :dept_name, PROCESS_DEPT_ID = :dept_id WHERE TYPE_ID = :id",
                P("name", AlogName), P("order_no", Num(AlogOrderNo)), P("dept_name", processDeptName), P("dept_id", processDeptId), P("id", Num(AlogId))) > 0;
        }

        public bool UpdateALogisticsAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS)
        {
            // Restricted to EVENT_KIND 1, so child ids in the list are skipped; ids match as in
            // UpdateEventTypeDataPL.
            return ExecuteSql("UPDATE ALOGISTICS_EVENT_TYPE SET PROCESS_DEPT_NAME = :dept_name, PROCESS_DEPT_ID = :dept_id WHERE EVENT_KIND = 1 AND instr(',' || :ids || ',', ',' || TYPE_ID || ',') > 0",
                P("dept_name", processDeptNameS), P("dept_id", processDeptIdS), P("ids", strId)) > 0;
        }

        public bool CancelALogisticsAdverseData(string strId)
        {
            // No EVENT_KIND is passed to CancelByIds, and the Xzhq cancel makes the identical
            // call.
            return CancelByIds("ALOGISTICS_EVENT_TYPE", "TYPE_ID", strId);
        }

        public DataSet GetAdverseEventXzhqEvent()
        {
            return Query("SELECT * FROM ALOGISTICS_EVENT_TYPE WHERE FLAG_INVALID = 0 AND EVENT_KIND = 2 ORDER BY ORDER_NO");
        }

        public bool AddALogisticsAdverseXzhqData(string AlogName, string selXzhqParentId, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            // When Num yields null for the parent id, 0 is stored as PARENT_ID.
            return ExecuteSql("INSERT INTO ALOGISTICS_EVENT_TYPE (TYPE_NAME, PARENT_ID, EVENT_KIND, ORDER_NO, PROCESS_DEPT_NAME, PROCESS_DEPT_ID) VALUES (:name, :pid, 2, :order_no, :dept_name, :dept_id)",
                P("name", AlogName), P("pid", Num(selXzhqParentId) ?? 0m), P("order_no", Num(AlogOrderNo)), P("dept_name", processDeptName), P("dept_id", processDeptId)) > 0;
        }

        public bool UpdateALogisticsAdverseXzhqData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            // Delegates because the update is keyed by TYPE_ID alone and sets no EVENT_KIND.
            return UpdateALogisticsAdverseData(AlogId, AlogName, AlogOrderNo, processDeptName, processDeptId);
        }

        public bool UpdateALogisticsXzhqAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS)
        {
            // Same as the top-level batch update, but restricted to EVENT_KIND 2.
            return ExecuteSql("UPDATE ALOGISTICS_EVENT_TYPE SET PROCESS_DEPT_NAME = :dept_name, PROCESS_DEPT_ID = :dept_id WHERE EVENT_KIND = 2 AND instr(',' || :ids || ',', ',' || TYPE_ID || ',') > 0",
                P("dept_name", processDeptNameS), P("dept_id", processDeptIdS), P("ids", strId)) > 0;
        }

        public bool CancelALogisticsXzhqAdverseData(string strId)
        {
            return CancelByIds("ALOGISTICS_EVENT_TYPE", "TYPE_ID", strId);
        }

        /// <summary>
        /// 基础字典的顶级项（字典名称）
        /// </summary>
        public DataSet GetDataDictionaryCodeSelect()
        {
            // Top-level rows (PARENT_ID = 0) are the dictionary names, listed by id.
            return Query("SELECT DICTIONARY_ID, DICTIONARY_NAME FROM BASIS_DICT WHERE FLAG_INVALID = 0 AND PARENT_ID = 0 ORDER BY DICTIONARY_ID");
        }

        public DataSet GetBasisDictAuto(int parentId, string dictionaryName)
        {
            // A null name becomes "", giving LIKE '%%', which matches any non-null name; a % or _
            // inside the name acts as a wildcard.
            return Query("SELECT * FROM BASIS_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARENT_ID = :pid) AND DICTIONARY_NAME LIKE '%' || :name || '%' ORDER BY DICTIONARY_ID",
                P("pid", parentId), P("name", dictionaryName ?? ""));
        }

        public DataSet GetBasisDictAutoParent(int parentId)
        {
            return Query("SELECT * FROM BASIS_DICT WHERE FLAG_INVALID = 0 AND PARENT_ID = :pid ORDER BY DICTIONARY_ID", P("pid", parentId));
        }

        /// <summary>
        /// 指定编号增加
        /// </summary>
        public bool AddBasisDictData(string Did, string Id, string Name, string Pname, string FPname)
        {
            // COALESCE keeps the given DICTIONARY_ID when Num reads Did as a number and otherwise
            // takes the next SEQ_DICT value. An unreadable parent id becomes 0, making the row
            // top-level.
            return ExecuteSql("INSERT INTO BASIS_DICT (DICTIONARY_ID, PARENT_ID, DICTIONARY_NAME, DICTIONARY_VALUE, DEPEND_VALUE) VALUES (COALESCE(:did, nextval('SEQ_DICT')), :pid, :name, :value, :depend)",
                P("did", Num(Did)), P("pid", Num(Id) ?? 0m), P("name", Name), P("value", Pname), P("depend", FPname)) > 0;
        }

        public bool AddBasisDictData(string Id, string name, string Pname)
        {
            // Unlike the five-argument overload, no DICTIONARY_ID or DEPEND_VALUE is written; an
            // unreadable parent id becomes 0.
            return ExecuteSql("INSERT INTO BASIS_DICT (PARENT_ID, DICTIONARY_NAME, DICTIONARY_VALUE) VALUES (:pid, :name, :value)",
                P("pid", Num(Id) ?? 0m), P("name", name), P("value", Pname)) > 0;
        }

        public bool AddBasisDictDataChild(string Id, string name, string Pname, string SP)
        {
            // Same as the three-argument insert, plus DEPEND_VALUE taken from SP.
            return ExecuteSql("INSERT INTO BASIS_DICT (PARENT_ID, DICTIONARY_NAME, DICTIONARY_VALUE, DEPEND_VALUE) VALUES (:pid, :name, :value, :depend)",
                P("pid", Num(Id) ?? 0m), P("name", name), P("value", Pname), P("depend", SP)) > 0;
        }

        public bool UpdateBasisDictData(string Id, string name, string Pname)
        {
            // If Num(Id) yields null, DICTIONARY_ID = NULL matches nothing and false is returned;
            // the parent is never changed here.
            return ExecuteSql("UPDATE BASIS_DICT SET DICTIONARY_NAME = :name, DICTIONARY_VALUE = :value WHERE DICTIONARY_ID = :id",
                P("name", name), P("value", Pname), P("id", Num(Id))) > 0;
        }

        public bool CancelBasisDictData(string strId)
        {
            return CancelByIds("BASIS_DICT", "DICTIONARY_ID", strId);
        }
    }
}
