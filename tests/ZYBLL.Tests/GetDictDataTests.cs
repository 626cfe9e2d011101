/*
 * These tests exercise the dictionary and maintenance operations of GetDictDataAjax.aspx over HTTP
 * through the Site helpers, using one signed-in session per test. Most tests follow the same
 * pattern: create a record under a name or id made unique by Tag(), read it back through a list
 * operation to learn its generated id, modify it, and delete it twice, where the second delete
 * proves the first one removed it. Replies are read in two ways: Rows treats the reply as XML with
 * row elements, and List parses the "list" value as a JSON array. Some tests seed or check rows
 * directly with Site.Sql. Others rely on fixed seed dictionaries already present in the test
 * database.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// GetDictDataAjax.aspx：基础数据维护、卡片填写用的字典、用户权限、牵头科室、科室菜单权限、短信接收人、各类模板
    /// </summary>
    public class GetDictDataTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each [Fact], so each test signs in once and passes
        /// this session value to every Post.
        /// </summary>
        private readonly string signIn = Site.SignIn();

        /// <summary>
        /// Sends para as the operation name, with fields passed on as alternating name and value
        /// pairs, as every caller supplies them.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("GetDictDataAjax.aspx", para, signIn, fields);
        }

        /// <summary>
        /// Status word of the reply; operations here answer "ok"/"notok", lookups "1"/"0", and a
        /// few have their own words such as "haveAdd" or "nothas".
        /// </summary>
        private static string Result(string reply)
        {
            return Site.Value(reply, "result");
        }

        /// <summary>
        /// Throws if the "list" value is not JSON array text, for example when an operation answers
        /// "notok" in that slot.
        /// </summary>
        private static JArray List(string reply)
        {
            return JArray.Parse(Site.Value(reply, "list"));
        }

        /// <summary>
        /// 返回中 list 各行某列的值
        /// </summary>
        private static string[] Rows(string reply, string column)
        {
            // A reply with no list element yields an empty array, so tests can assert that a
            // lookup returned nothing instead of failing on parse; a row without the requested
            // column throws.
            XElement list = XDocument.Parse(reply).Root.Element("list");
            return list == null ? new string[0] : list.Elements("row").Select(r => r.Element(column).Value).ToArray();
        }

        private static string Tag()
        {
            // The "N" format gives 32 hex digits with no hyphens; eight of them keep names and ids
            // from clashing with earlier runs and other tests sharing the database.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void BasisDataIsAddedAsATreeEditedBatchUpdatedAndVoided()
        {
            string name = "事件类型" + Tag();
            // Re-queries every time because ids only exist after each add; the list for card type
            // 11 is a tree, so the node found here is the top-level parent with its children
            // nested under "children".
            Func<JToken> find = () => List(Post("GetBasisDataByPageType", "pageType", "EventType", "selCardType", "11")).FirstOrDefault(t => (string)t["TYPE_NAME"] == name);
            Assert.Equal("ok", Result(Post("ModifyOrAddBasisData", "pageType", "EventType", "ModifyOrAdd", "Add", "Name", name, "selCardTypeHtml", "11")));
            // The parent's id is read back from the list because the add call only answers "ok".
            string parentId = (string)find()["TYPE_ID"];
            Assert.Equal("ok", Result(Post("ModifyOrAddBasisData", "pageType", "EventType", "ModifyOrAdd", "Add", "Name", "子类", "selParentId", parentId, "selCardTypeHtml", "11")));
            // Taking children[0] relies on the parent having exactly one child at this point.
            string childId = (string)find()["children"][0]["TYPE_ID"];
            //选了下级时加在下级之下
            Assert.Equal("ok", Result(Post("ModifyOrAddBasisData", "pageType", "EventType", "ModifyOrAdd", "Add", "Name", "孙类", "selParentId", parentId,
                "selectChildId" + parentId, childId, "selCardTypeHtml", "11")));
            // The grandchild sits under the child, not the parent, which proves the selectChildId
            // field keyed by the parent id takes precedence.
            string grandchildId = (string)find()["children"][0]["children"][0]["TYPE_ID"];

            // CardRoute "1,2" is stored against the child and read back below through
            // GetEventTypeCardRoute.
            Assert.Equal("ok", Result(Post("ModifyOrAddBasisData", "pageType", "EventType", "ModifyOrAdd", "Modify", "ID", childId, "Name", "子类改",
                "selParentId", parentId, "selCardTypeHtml", "11", "CardRoute", "1,2")));
            // A Modify with an empty ID and no card type must be refused rather than inserting a
            // row.
            Assert.Equal("notok", Result(Post("ModifyOrAddBasisData", "pageType", "EventType", "ModifyOrAdd", "Modify", "ID", "", "Name", "x")));
            // One batch call sets the processing department on both ids listed in strId, which is
            // why both parent and child show it afterwards.
            Assert.Equal("ok", Result(Post("UpdateBasisDataPL", "pageType", "EventType", "strId", parentId + "," + childId, "spanCardTypeS", "",
                "oldSelCardType", "11", "processDeptNameS", "内科", "processDeptIdS", "1003")));
            JToken parent = find();
            Assert.Equal("内科", (string)parent["PROCESS_DEPT_NAME"]);
            Assert.Equal("子类改", (string)parent["children"][0]["TYPE_NAME"]);
            Assert.Equal("1003", (string)parent["children"][0]["PROCESS_DEPT_ID"]);
            // Also confirms the earlier rename of the child kept its card route.
            Assert.Equal(new[] { "1,2" }, Rows(Post("GetEventTypeCardRoute", "eventTypeId", childId), "CARD_ROUTE"));

            // Voiding all three ids removes the parent from the type-11 list and leaves no
            // children under it.
            Assert.Equal("ok", Result(Post("CancelBasisData", "pageType", "EventType", "strId", parentId + "," + childId + "," + grandchildId, "selCardType", "11")));
            Assert.Null(find());
            Assert.Equal(new string[0], Rows(Post("GetEventType", "ParentId", parentId, "pageName", "11"), "TYPE_NAME"));
        }

        [Fact]
        public void CardFormLookupsListTheirItems()
        {
            //无上级的字典：各有数项
            foreach (string para in new[] { "LoadingProfessionList", "GetEventEnrironmentState", "GetCatheterName", "GetEventGrate", "GetPersonPosition", "GetPersonState",
                "GetProcessResult", "GetBloodPreparationName", "GetWorkAgeSelectName" })
            {
                // Each of these lookups needs no parent and must answer "1" with at least two
                // rows; para is passed as the assertion message so a failure names the lookup.
                string reply = Post(para);
                Assert.True(Result(reply) == "1" && XDocument.Parse(reply).Root.Element("list").Elements("row").Count() > 1, para);
            }
            // The exact names and their order come from seed data in the test database, as do all
            // fixed expectations below.
            Assert.Equal(new[] { "病房", "走廊", "卫生间" }, Rows(Post("GetEventPlace", "ParentId", "1"), "PLACE_NAME"));
            // A parent with no children answers "0" instead of an empty list.
            Assert.Equal("0", Result(Post("GetEventPlace", "ParentId", "999999")));
            Assert.Equal(new[] { "清醒", "嗜睡", "昏迷" }, Rows(Post("GetEventPatState", "ParentId", "1"), "PAT_STATE_NAME"));
            Assert.Equal(new[] { "轻度损害", "重度损害" }, Rows(Post("GetEventGrateChild"), "GRATE_TITLE_NAME"));
            Assert.Equal(new[] { "轻度损害", "重度损害" }, Rows(Post("GetChildTextByParentId", "ParentId", "2"), "GRATE_TITLE_NAME"));
            Assert.Equal(new[] { "误诊误治" }, Rows(Post("GetEventType", "ParentId", "1", "pageName", "1"), "TYPE_NAME"));
            Assert.Equal(new[] { "诊疗事件" }, Rows(Post("GetEventTypeParent", "ParentId", "11", "pageName", "1"), "TYPE_NAME"));
            Assert.Equal(new[] { "未执行查对制度", "技术不熟练" }, Rows(Post("GetEventCase", "ParentId", "1"), "CASE_NAME"));
            Assert.Equal(new[] { "护士长", "责任护士" }, Rows(Post("GetHospitalPosition", "ParentId", "2"), "HOSPITAL_PROFESSION_NAME"));
            Assert.Equal(new[] { "水电故障", "设施损坏" }, Rows(Post("GetALogisticsEventType", "ParentId", "-1"), "TYPE_NAME"));
            Assert.Equal(new[] { "盗窃", "打架斗殴" }, Rows(Post("GetALogisticsChildEventType", "ParentId", "3"), "TYPE_NAME"));
            // Only the first two entries are compared because the dictionary can hold more,
            // including items other tests add.
            Assert.Equal(new[] { "高危因素", "伤害程度" }, Rows(Post("GetDataDictionaryCodeSelect"), "DICTIONARY_NAME").Take(2));
            Assert.Equal(new[] { "无伤害", "轻度伤害" }, Rows(Post("GetBasisDictAutoParent", "ParentId", "2"), "DICTIONARY_NAME"));
            Assert.Equal(new[] { "医疗不良事件", "医疗纠纷" }, Rows(Post("GetAdverseEventDefind", "AdverseEventType", "1"), "ADVERSE_EVENT_NAME"));
            Assert.Equal(new[] { "跌倒/坠床", "压力性损伤", "非计划拔管" }, Rows(Post("GetFcCardTypeChildSelect", "FcCardType", "2"), "CARD_TYPE_NAME"));
            // Contains rather than Equal, since searching by the input code "gly" may match other
            // users too.
            Assert.Contains("管理员", Rows(Post("GetPeopleInformation", "inputstr", "gly"), "USERNAME"));
        }

        [Fact]
        public void UserPermissionsAreAddedChangedAndDeleted()
        {
            string id = Tag();
            // The user is inserted directly because this page only manages permissions of existing
            // users.
            Site.Sql("INSERT INTO USERS (USERID, USERCODE, USERNAME, INPUT_CODE) VALUES ('" + id + "', 'U" + id + "', '权限测试', 'QXCS')");
            // Builds the AddData fields for one permission id, so the same user gets two separate
            // permission rows, 1 and 10.
            Func<string, string[]> add = permission => new[] { "pageType", "AddData", "ID", id, "userPermission", permission, "userLeveldisc", "科员", "DEPT_ID", "1003",
                "username", "权限测试", "HOSPITALID", "1", "div_DutyDeptment", "1003;内科", "div_ChargeDeptment", ";", "ChargeNurse", "" };
            Assert.Equal("ok", Result(Post("OperateUserPermission", add("1"))));
            Assert.Equal("ok", Result(Post("OperateUserPermission", add("10"))));
            //改权限（NurseTypeProcess=1 按原权限ID）与改科室信息（NurseTypeProcess=0）
            Assert.Equal("ok", Result(Post("OperateUserPermission", "pageType", "UpdateData", "NurseTypeProcess", "1", "oldPermissionID", "1", "ID", id, "userPermission", "2",
                "userLeveldisc", "护士长", "DEPT_ID", "1003", "username", "权限测试", "div_DutyDeptment", "1003;内科", "div_ChargeDeptment", ";")));
            // With NurseTypeProcess 0 the call changes level and department details; the
            // permission-10 row is expected to end up with level "管理".
            Assert.Equal("ok", Result(Post("OperateUserPermission", "pageType", "UpdateData", "NurseTypeProcess", "0", "ID", id, "userPermission", "10",
                "userLeveldisc", "管理", "DEPT_ID", "1002", "username", "权限测试", "div_DutyDeptment", "1002;护理部", "div_ChargeDeptment", "1003;内科", "ChargeNurse", "张")));
            // The code is padded with spaces, and the search must still find the user; rows come
            // back ordered 2 then 10.
            JArray rows = List(Post("GetUserPermission", "userNameAndCode", " U" + id + " "));
            Assert.Equal(new[] { "2", "10" }, rows.Select(r => (string)r["PERMISSION_ID"]));
            Assert.Equal(new[] { "护士长", "管理" }, rows.Select(r => (string)r["USER_LEVEL_DISC"]));
            // The department code expected here is 1003.
            Assert.Equal("1003", Site.Value(Post("GetDirectorDeptCode", "UserCode", "U" + id), "userDeptCode"));

            // DeleteUserPermissionS removes one permission row, then DeleteUserPermission removes
            // what remains; a second full delete finds nothing and answers "notok".
            Assert.Equal("ok", Result(Post("DeleteUserPermissionS", "userId", id, "permissionId", "10")));
            Assert.Equal("ok", Result(Post("DeleteUserPermission", "userId", id)));
            Assert.Equal("notok", Result(Post("DeleteUserPermission", "userId", id)));
            //没有权限的用户仍列出
            Assert.Equal("", (string)List(Post("GetUserPermission", "userNameAndCode", "U" + id)).Single()["PERMISSION_ID"]);
        }

        [Fact]
        public void LeadDepartmentIsAddedOnce()
        {
            string deptId = Tag();
            // An empty orderNo is accepted on the first add.
            Assert.Equal("ok", Result(Post("AddHeadDeptment", "DeptmentName", "牵头科室" + deptId, "DeptmentId", deptId, "inputCode", "QTKS", "orderNo", "")));
            // Adding the same department id again answers "haveAdd" even though orderNo differs,
            // so duplicates are detected by id or name, not by the whole record.
            Assert.Equal("haveAdd", Result(Post("AddHeadDeptment", "DeptmentName", "牵头科室" + deptId, "DeptmentId", deptId, "inputCode", "QTKS", "orderNo", "1")));
            Assert.Equal("牵头科室" + deptId, (string)List(Post("GetHeadDeptmentData")).Single(d => (string)d["DEPT_CODE"] == deptId)["DEPT_NAME"]);
            Assert.Equal("ok", Result(Post("DeleteHeadDeptment", "deptCode", deptId)));
            // Deleting an already deleted code answers "notok", and the department no longer
            // appears in the list.
            Assert.Equal("notok", Result(Post("DeleteHeadDeptment", "deptCode", deptId)));
            Assert.DoesNotContain(List(Post("GetHeadDeptmentData")), d => (string)d["DEPT_CODE"] == deptId);
        }

        [Fact]
        public void AdverseEventNamesAreRenamedAndDeleted()
        {
            string type = Tag();
            // Two names are seeded under a fresh type value so the lookups below see only these
            // rows.
            Site.Sql("INSERT INTO ADVERSE_EVENT_DEFIND (ADVERSE_EVENT_NAME, ADVERSE_EVENT_TYPE, ORDER_NO) VALUES ('事件甲', '" + type + "', 1), ('事件乙', '" + type + "', 2)");
            // First picks the row listed first for this type; the assertion below shows it is the
            // "事件甲" row, renamed to "事件丙" while keeping its place before "事件乙".
            string id = (string)List(Post("GetAdverseEventGridList")).First(e => (string)e["ADVERSE_EVENT_TYPE"] == type)["ADVERSE_EVENT_ID"];
            Assert.Equal("ok", Result(Post("UpdateAdverseEventName", "AdverseEventId", id, "AdverseEventName", "事件丙")));
            Assert.Equal(new[] { "事件丙", "事件乙" }, Rows(Post("GetAdverseEventDefind", "AdverseEventType", type), "ADVERSE_EVENT_NAME"));
            Assert.Equal("ok", Result(Post("DeleteAdverseEventName", "AdverseEventId", id)));
            Assert.Equal("notok", Result(Post("DeleteAdverseEventName", "AdverseEventId", id)));
            // Only the other name remains after the delete, and a repeated delete answers "notok".
            Assert.Equal(new[] { "事件乙" }, Rows(Post("GetAdverseEventDefind", "AdverseEventType", type), "ADVERSE_EVENT_NAME"));
        }

        [Fact]
        public void DepartmentMenuPermissionsAreReplacedAndDeleted()
        {
            string deptId = Tag();
            // A department with no menu permissions answers "notok" in the list slot itself, not
            // in result.
            Assert.Equal("notok", Site.Value(Post("SearchDeptPermList", "LoginDeptId", deptId), "list"));
            Assert.Equal("ok", Result(Post("InsertDeptPermList", "LoginDeptId", deptId, "str_menu_id", "1001001001,1001001002")));
            // The second insert replaces the first set instead of adding to it, so only 1003001001
            // is listed afterwards.
            Assert.Equal("ok", Result(Post("InsertDeptPermList", "LoginDeptId", deptId, "str_menu_id", "1003001001")));
            Assert.Equal("1003001001", Site.Value(Post("SearchDeptPermList", "LoginDeptId", deptId), "list"));
            Assert.Equal("ok", Result(Post("DeleteDeptPermList", "LoginDeptId", deptId)));
            // Deleting when nothing is stored answers "nothas" rather than "notok".
            Assert.Equal("nothas", Result(Post("DeleteDeptPermList", "LoginDeptId", deptId)));
        }

        [Fact]
        public void SmsPhoneNumbersAreMaintained()
        {
            string userId = Tag();
            Assert.Equal("ok", Result(Post("AddMainteTelephone", "userName", "维修员", "userId", userId, "deptName", "内科", "deptId", "1003", "userTelNo", "13800000000", "userMessageType", "1")));
            // The update is keyed by userId and changes department, phone number and message type
            // together, all checked below.
            Assert.Equal("ok", Result(Post("UpdateMainteTelephone", "userName", "维修员", "userId", userId, "deptName", "护理部", "deptId", "1002", "userTelNo", "13900000000", "userMessageType", "2")));
            JToken user = List(Post("GetUserListTelPhone")).Single(u => (string)u["USER_ID"] == userId);
            Assert.Equal(new[] { "护理部", "13900000000", "2" }, new[] { (string)user["DEPT_NAME"], (string)user["USER_TELPHONE"], (string)user["USER_TYPE"] });
            Assert.Equal("ok", Result(Post("DeleteMainteTelephone", "userId", userId)));
            // The second delete for the same user answers "notok".
            Assert.Equal("notok", Result(Post("DeleteMainteTelephone", "userId", userId)));
        }

        [Fact]
        public void ProcessingIdeasAreMaintainedAndOnlyEnabledOnesOffered()
        {
            string name = "意见" + Tag();
            // An empty ideaid with AddData creates a new idea; usestate 1 marks it enabled, 0
            // disabled.
            Assert.Equal("ok", Result(Post("UpdateProcessingIdea", "pageType", "AddData", "ideaid", "", "ideaname", name, "processideatext", "同意处理", "usestate", "1")));
            Assert.Equal("ok", Result(Post("UpdateProcessingIdea", "pageType", "AddData", "ideaid", "", "ideaname", name + "停", "processideatext", "不用", "usestate", "0")));
            JArray ideas = List(Post("GetProcessingIdea"));
            string enabledId = (string)ideas.Single(i => (string)i["IDEA_NAME"] == name)["IDEA_ID"];
            string disabledId = (string)ideas.Single(i => (string)i["IDEA_NAME"] == name + "停")["IDEA_ID"];
            // Filters by the unique name prefix so ideas from other data are ignored; both the
            // disabled name+"停" and the later name+"启" share that prefix, so their presence or
            // absence here is meaningful.
            Func<string[]> offered = () => Rows(Post("GetProcessingIdeaByDept", "deptName", "内科"), "IDEA_NAME").Where(n => n.StartsWith(name)).ToArray();
            // Only the enabled idea is offered, although the disabled one exists in the full list.
            Assert.Equal(new[] { name }, offered());

            // Renaming and enabling the disabled idea in one update makes it offered, listed after
            // the first.
            Assert.Equal("ok", Result(Post("UpdateProcessingIdea", "pageType", "UpdateData", "ideaid", disabledId, "ideaname", name + "启", "processideatext", "启用", "usestate", "1")));
            Assert.Equal(new[] { name, name + "启" }, offered());
            Assert.Equal("ok", Result(Post("DeleteProcessingIdea", "ideaid", enabledId)));
            Assert.Equal("ok", Result(Post("DeleteProcessingIdea", "ideaid", disabledId)));
            Assert.Equal("notok", Result(Post("DeleteProcessingIdea", "ideaid", disabledId)));
            // Once both are deleted the department offers none of them.
            Assert.Empty(offered());
        }

        [Fact]
        public void MessageTemplatesAreMaintained()
        {
            string name = "提醒" + Tag();
            Assert.Equal("ok", Result(Post("AddMessageContent", "MessageName", name, "MessageContent", "有新的不良事件", "MessageType", "1")));
            // The id is generated on add and found by the unique name.
            string id = (string)List(Post("GetSendMessageContent")).Single(m => (string)m["MESSAGE_NAME"] == name)["ID"];
            Assert.Equal("ok", Result(Post("UpdateMessageContent", "ID", id, "MessageName", name, "MessageContent", "请及时处理", "MessageType", "2")));
            // The update by ID replaced the content of the same row.
            Assert.Equal("请及时处理", (string)List(Post("GetSendMessageContent")).Single(m => (string)m["ID"] == id)["MESSAGE_CONTENT"]);
            Assert.Equal("ok", Result(Post("DeleteMessageContent", "ID", id)));
            Assert.Equal("notok", Result(Post("DeleteMessageContent", "ID", id)));
        }

        [Fact]
        public void RejectionReasonsAreMaintainedAndOffered()
        {
            string name = "原因" + Tag();
            Assert.Equal("ok", Result(Post("AddUnPassReasonName", "UnPassReasonName", name)));
            string id = (string)List(Post("GetUnPassReasonGridList")).Single(r => (string)r["UNPASS_REASON_NAME"] == name)["UNPASS_REASON_ID"];
            Assert.Equal("ok", Result(Post("UpdateUnPassReasonName", "UnPassReasonId", id, "UnPassReasonName", name + "改")));
            // The select lookup answers "1" with rows and must carry the renamed reason.
            string select = Post("GetUnPassReasonSelect");
            Assert.Equal("1", Result(select));
            Assert.Contains(name + "改", Rows(select, "UNPASS_REASON_NAME"));
            Assert.Equal("ok", Result(Post("DeleteUnPassReasonName", "UnPassReasonId", id)));
            Assert.Equal("notok", Result(Post("DeleteUnPassReasonName", "UnPassReasonId", id)));
            // After deletion the reason is gone from the select list too, and a repeated delete
            // answered "notok".
            Assert.DoesNotContain(name + "改", Rows(Post("GetUnPassReasonSelect"), "UNPASS_REASON_NAME"));
        }

        [Fact]
        public void ExposureTraceDictionaryIsMaintained()
        {
            string disease = "传染病" + Tag();
            // Add uses an empty ideaid; ContactDays and ShowTabs are stored as given and read back
            // as strings.
            Assert.Equal("ok", Result(Post("UpdateDictExposedTrace", "pageType", "AddData", "ideaid", "", "DiseaseType", disease, "ContactDays", "30", "ShowTabs", "1,2")));
            string id = (string)List(Post("GetDictExposedTrace")).Single(d => (string)d["DISEASE_TYPE"] == disease)["IDEA_ID"];
            Assert.Equal("ok", Result(Post("UpdateDictExposedTrace", "pageType", "UpdateData", "ideaid", id, "DiseaseType", disease, "ContactDays", "90", "ShowTabs", "1")));
            JToken trace = List(Post("GetDictExposedTrace")).Single(d => (string)d["IDEA_ID"] == id);
            // The update replaced both values on the same row rather than adding another.
            Assert.Equal(new[] { "90", "1" }, new[] { (string)trace["CONTACT_DAYS"], (string)trace["SHOW_TABS"] });
            Assert.Equal("ok", Result(Post("DeleteDictExposedTrace", "ideaid", id)));
            Assert.Equal("notok", Result(Post("DeleteDictExposedTrace", "ideaid", id)));
        }

        [Fact]
        public void CustomFieldsAreDefinedPerReport()
        {
            // A unique table name keeps GetNurseEventField limited to the two fields added here.
            string table = "NURSE_" + Tag();
            foreach (string field in new[] { "FALL_PLACE", "FALL_TIME" })
            {
                // Both fields get orderNo 1; the listing below still expects FALL_PLACE before
                // FALL_TIME.
                Assert.Equal("ok", Result(Post("AddFieldInformation", "FieldName", field, "FieldContent", "字段" + field, "orderNo", "1", "FieldToData", table, "FieldType", "VARCHAR2", "dataLength", "50")));
            }
            string fields = Post("GetNurseEventField", "pageName", table);
            Assert.Equal("1", Result(fields));
            string[] ids = Rows(fields, "ID");
            Assert.Equal(new[] { "FALL_PLACE", "FALL_TIME" }, Rows(fields, "FIELD_NAME"));
            // Two distinct ids are needed because the update and deletes below address each field
            // by id.
            Assert.Equal(2, ids.Distinct().Count());

            // The second field is renamed and changed to DATE with an empty length, then looked up
            // by id in the full field list.
            Assert.Equal("ok", Result(Post("UpdateFieldInformation", "FieldId", ids[1], "FieldName", "FALL_DATE", "FieldContent", "跌倒日期", "orderNo", "2", "FieldToData", table, "FieldType", "DATE", "dataLength", "")));
            Assert.Equal("跌倒日期", (string)List(Post("GetFieldInformationList")).Single(f => (string)f["ID"] == ids[1])["FIELD_CONTENT"]);
            Assert.Equal("ok", Result(Post("DeleteFieldInformation", "Id", ids[0])));
            Assert.Equal("ok", Result(Post("DeleteFieldInformation", "Id", ids[1])));
            Assert.Equal("notok", Result(Post("DeleteFieldInformation", "Id", ids[1])));
            // With both fields deleted the lookup for the table answers "0".
            Assert.Equal("0", Result(Post("GetNurseEventField", "pageName", table)));
        }

        [Fact]
        public void PrintedFlagCardOrderAndTableList()
        {
            string cardId = Tag();
            // IF NOT EXISTS lets reruns reuse the scratch table; each run inserts a fresh card id,
            // so IS_PRINTED starts at its default 0.
            Site.Sql("CREATE TABLE IF NOT EXISTS PRINT_TEST_CARD (CARD_ID varchar(20), IS_PRINTED numeric(1) DEFAULT 0); INSERT INTO PRINT_TEST_CARD (CARD_ID) VALUES ('" + cardId + "')");
            Assert.Equal("ok", Result(Post("ModifyTableFieldsIsPrinted", "cardId", cardId, "table", "PRINT_TEST_CARD", "cardName", "CARD_ID")));
            // Site.Sql returns the scalar, compared with decimal 1 to match the numeric column.
            Assert.Equal(1m, Site.Sql("SELECT IS_PRINTED FROM PRINT_TEST_CARD WHERE CARD_ID = '" + cardId + "'"));
            //表名、列名不是标识符的不执行
            Assert.Equal("notok", Result(Post("ModifyTableFieldsIsPrinted", "cardId", cardId, "table", "PRINT_TEST_CARD SET IS_PRINTED = 0 --", "cardName", "CARD_ID")));
            // A card id that matches no row answers "notok".
            Assert.Equal("notok", Result(Post("ModifyTableFieldsIsPrinted", "cardId", "none", "table", "PRINT_TEST_CARD", "cardName", "CARD_ID")));

            // The card order is shared seed data, so the finally block puts back 1,2 even when the
            // assertion fails.
            try
            {
                Assert.Equal("ok", Result(Post("SaveFirstPageDisplayCardOrder", "checkIds", "2,1")));
                // Reads back the stored order: card types are joined by FIRST_PAGE_ORDER, so "2,1"
                // means type 2 now comes first.
                Assert.Equal("2,1", Site.Sql("SELECT string_agg(CAST(CARD_TYPE_ID AS varchar), ',' ORDER BY FIRST_PAGE_ORDER) FROM CARD_TYPE_DICT WHERE FIRST_PAGE_ORDER IS NOT NULL"));
            }
            finally
            {
                Post("SaveFirstPageDisplayCardOrder", "checkIds", "1,2");
            }

            // The database listing includes the scratch table's columns, which proves it reads
            // live table metadata.
            JArray columns = List(Post("SearchDataForDataBase"));
            Assert.Contains(columns, c => (string)c["TABLE_NAME"] == "PRINT_TEST_CARD" && (string)c["COLUMN_NAME"] == "IS_PRINTED");
        }

        [Fact]
        public void HighRiskItemIsAddedUnderItsFactorAndGradesFormATree()
        {
            string name = "高危" + Tag();
            // selParentId, Pname and SP end up in PARENT_ID, DICTIONARY_VALUE and DEPEND_VALUE, as
            // the next assertion checks.
            Assert.Equal("ok", Result(Post("AddHighRisk", "selParentId", "1", "Name", name, "Pname", "9", "SP", "1")));
            JToken item = List(Post("GetBasisDataByPageType", "pageType", "BasisDict", "dictionaryName", name)).Single();
            Assert.Equal(new[] { "1", "9", "1" }, new[] { (string)item["PARENT_ID"], (string)item["DICTIONARY_VALUE"], (string)item["DEPEND_VALUE"] });
            Assert.Contains(name, Rows(Post("GetBasisDictAutoParent", "ParentId", "1"), "DICTIONARY_NAME"));
            // Voiding through CancelBasisData with the BasisDict page type removes the item from
            // the parent's auto list.
            Assert.Equal("ok", Result(Post("CancelBasisData", "pageType", "BasisDict", "strId", (string)item["DICTIONARY_ID"])));
            Assert.DoesNotContain(name, Rows(Post("GetBasisDictAutoParent", "ParentId", "1"), "DICTIONARY_NAME"));

            // GetGrade returns a tree; grade 2 carries the same two children as the flat lookup in
            // CardFormLookupsListTheirItems.
            JToken grade = List(Post("GetGrade")).Single(g => (string)g["GRATE_ID"] == "2");
            Assert.Equal(new[] { "轻度损害", "重度损害" }, grade["children"].Select(c => (string)c["GRATE_TITLE_NAME"]));
        }

        [Fact]
        public void PageRefusesSignedInUserWithoutThePermission()
        {
            string guard = Tag();
            string name = "越权" + guard;
            // Adds a permission entry whose URL is a unique guard string, with the next free
            // POPEDOMID.
            Site.Sql("INSERT INTO POPEDOM (POPEDOMID, SYSID, POPEDOMNAME, URL) VALUES ((SELECT MAX(POPEDOMID) + 1 FROM POPEDOM), 1, '受控', 'guard=" + guard + "')");
            try
            {
                // Appending guard to the session string makes the request match that entry, and
                // the page is expected to answer with the refusal text instead of running the
                // operation.
                string reply = Site.Post("GetDictDataAjax.aspx", "AddUnPassReasonName", signIn + "&guard=" + guard, "UnPassReasonName", name);
                Assert.Contains("越权访问", reply);
                // Confirms the refused add wrote nothing.
                Assert.DoesNotContain(name, List(Post("GetUnPassReasonGridList")).Select(r => (string)r["UNPASS_REASON_NAME"]));
            }
            finally
            {
                // Removes the entry in finally so it cannot block requests in later tests.
                Site.Sql("DELETE FROM POPEDOM WHERE URL = 'guard=" + guard + "'");
            }
        }
    }
}
