/*
 * Tests in-site messages and SMS, both through the BL classes and through the pages via Site.Post.
 * Each test instance gets its own random ward code and uses it as department, user list or content
 * id, so queries see only this test's rows. Add writes a record through FaceMessage and finds its
 * AUTO_ID by a unique content string. Status, Rows and Ids read the results back and parse the XML
 * replies. The SMS tests rewrite the shared GetPassWord config row, insert recipients into
 * MAINTE_TELEPHONE, post to CMPPServiceAjax.aspx, and inspect the calls the stub gateway reports
 * through Received.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Model;
using Newtonsoft.Json.Linq;
using TelbeTo;
using TelbeTo.Message;
using Xunit;
using ZYBLL.MedicalNurseEvent;
using ZYHISModel.COMM;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 站内消息：MessageWarningAjax.aspx（护士站查询、改状态）、MessageAjax.aspx（桌面消息）、FaceMessage/MessageBL；
    /// 短信：CMPPServiceAjax.aspx 经 CMPPServiceSoapClient 发往短信平台替身 stubs/CMPPService.asmx
    /// </summary>
    public class MessageTests
    {
        static MessageTests()
        {
            // Sets the data layer's static connection string once, before any BL object in this
            // class is used.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        //管理员（1）在信息科（1001）
        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1001", UserSysId = "1" };
        /// <summary>
        /// The string from Site.SignIn is sent as the query of every page post in this class.
        /// </summary>
        private readonly string query = Site.SignIn();

        //每个测试用自己的病区，查询只看到本测试的消息
        private readonly string ward = "W" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// 经 FaceMessage 记一条消息，返回其 AUTO_ID
        /// </summary>
        private decimal Add(int classId, string status, int toType, string dept, string users, string contentId)
        {
            // A GUID in the content makes the AUTO_ID lookup below match exactly one row.
            string content = "消息" + Guid.NewGuid().ToString("N");
            Assert.True(new FaceMessage(data).AddMessageRecord(new MessageRecord
            {
                MessageClassId = classId, MessageTitle = "检验结果", MessageContent = content, MessageContentIdVarchar = contentId, MessageStatus = status,
                MessageToType = toType, DeptId = dept, UserSysId = users, CreateTime = DateTime.Now
            }));
            // The unboxing cast requires the scalar AUTO_ID to come back as a decimal.
            return (decimal)Site.Sql("SELECT AUTO_ID FROM MESSAGE_RECORD WHERE MESSAGE_CONTENT = '" + content + "'");
        }

        private static string Status(decimal id)
        {
            return (string)Site.Sql("SELECT MESSAGE_STATUS FROM MESSAGE_RECORD WHERE AUTO_ID = " + id);
        }

        private static List<XElement> Rows(string reply)
        {
            // Replies are XML with a list element of row elements. Each row has one child per
            // column, for example AUTO_ID and DEPT_ID.
            return XDocument.Parse(reply).Root.Element("list").Elements("row").ToList();
        }

        private static string[] Ids(IEnumerable<XElement> rows)
        {
            return rows.Select(r => r.Element("AUTO_ID").Value).ToArray();
        }

        #region 站内消息

        [Fact]
        public void NurseStationPollGetsTheWardsPendingMessagesOfTheClassesAskedAndTheUsersOAMessages()
        {
            // Add takes class, status, addressee type, dept list, user list and content id. The
            // rows below vary one of these at a time, so the poll should return only pending and
            // read.
            decimal pending = Add(1, "1", 100, ward, "", "");
            decimal read = Add(4, "2", 100, ward, "", "Z01");
            Add(1, "3", 100, ward, "", "");
            Add(6, "1", 100, ward, "", "");
            Add(1, "1", 10, ward, "", "");
            Add(1, "1", 100, ward + "X", "", "");
            decimal oa = Add(50001, "1", 10, "1002,1001", "", "");
            decimal oaRead = Add(50001, "2", 10, "1001", "", "");

            // ReqSource 1 is the nurse station, which also reads ward messages for the classes in
            // MessageClassStr.
            string reply = Site.Post("MessageWarningAjax.aspx", "CheckIsHaveMsgComm", query, "ReqSource", "1", "WardId", ward, "MessageClassStr", "1,4");
            Assert.Equal("1", Site.Value(reply, "result"));
            List<XElement> rows = Rows(reply);
            //病区消息与OA消息合为一张表，每列一次
            Assert.All(rows, r => Assert.Single(r.Elements("AUTO_ID")));
            // Expected in the ward: the status-2 class-4 message and the status-1 class-1 message,
            // later one first. Left out: status 3, class 6 (not asked), addressee type 10, and the
            // other ward.
            Assert.Equal(new[] { read.ToString(), pending.ToString() }, Ids(rows.Where(r => r.Element("DEPT_ID").Value == ward)));
            Assert.Contains(oa.ToString(), Ids(rows));
            // The OA message to dept 1001 that is already read (status 2) is left out.
            Assert.DoesNotContain(oaRead.ToString(), Ids(rows));

            //医生站、住院日志不查病区消息，只有 OA 消息
            string[] doctor = Ids(Rows(Site.Post("MessageWarningAjax.aspx", "CheckIsHaveMsgComm", query, "ReqSource", "2", "WardId", ward)));
            Assert.Contains(oa.ToString(), doctor);
            Assert.DoesNotContain(pending.ToString(), doctor);
            // An unknown command returns a plain error text, not an XML reply.
            Assert.Equal("错误的参数", Site.Post("MessageWarningAjax.aspx", "NoSuchCommand", query));
        }

        private string Modify(string classId, params string[] fields)
        {
            // Every call moves messages from status 1 to 3 for one class in this ward. Extra
            // fields are appended after the common ones, and the reply's result value is returned.
            string[] common = { "OraStatus", "1", "ModStatus", "3", "MessageClassId", classId, "WardId", ward };
            return Site.Value(Site.Post("MessageWarningAjax.aspx", "ModifyMsgStatus", query, common.Concat(fields).ToArray()), "result");
        }

        [Fact]
        public void StatusIsSetByClassAndWardAndByContentIdOrPatientWhereTheClassNeedsIt()
        {
            decimal first = Add(1, "1", 100, ward, "", "");
            // The dept list "1003,ward" still matches the ward, so this message is updated as
            // well.
            decimal second = Add(1, "1", 100, "1003," + ward, "", "");
            decimal other = Add(1, "1", 100, ward + "X", "", "");
            Assert.Equal("1", Modify("1"));
            // Only the message in the other ward keeps status 1.
            Assert.Equal(new[] { "3", "3", "1" }, new[] { Status(first), Status(second), Status(other) });
            //没有状态为1的消息
            Assert.Equal("0", Modify("1"));

            //病重：消息内容ID相等；排床：消息内容ID含住院流水号
            decimal serious = Add(4, "1", 100, ward, "", "Z01");
            decimal serious2 = Add(4, "1", 100, ward, "", "Z02");
            decimal bed = Add(6, "1", 100, ward, "", "Z03,12床");
            // Class 4 needs the content id to match exactly: Z01 is updated and Z02 is not.
            Assert.Equal("1", Modify("4", "MessageContentVarcharId", "Z01"));
            // For class 6 a content id that contains the patient id is enough: "Z03,12床" contains
            // Z03.
            Assert.Equal("1", Modify("6", "PatInHosId", "Z03"));
            Assert.Equal(new[] { "3", "1", "3" }, new[] { Status(serious), Status(serious2), Status(bed) });

            //OA消息：发给该科室或该用户的
            decimal oaDept = Add(50001, "1", 10, "1002," + ward, "", "OA" + ward);
            // Reaches the ward only through its user list "5,ward". The next row reaches it
            // through neither dept nor user.
            decimal oaUser = Add(50001, "1", 10, "1002", "5," + ward, "OA" + ward);
            decimal oaOther = Add(50001, "1", 10, "1002", "5", "OA" + ward);
            // DeptId and UserSysId are both set to the ward, so one call covers the dept match and
            // the user match.
            Assert.Equal("1", Modify("50001", "DeptId", ward, "UserSysId", ward, "MessageContentVarcharId", "OA" + ward));
            Assert.Equal(new[] { "3", "3", "1" }, new[] { Status(oaDept), Status(oaUser), Status(oaOther) });
        }

        /// <summary>
        /// 管理员上报的卡片被退回修改，管理员桌面上有退回消息
        /// </summary>
        private string ReturnCardOfAdmin(string deptName)
        {
            // A state-22 medical card reported by the admin (user 1, dept 1001). The given dept
            // name ends up in the returned-card message that the desktop test looks for.
            MEDICAL_ADVERSE_EVENT card = new MEDICAL_ADVERSE_EVENT
            {
                PAGE_TYPE = 1, REPORT_CARD_STATE = 22, PAT_NAME = "张三", PAT_IN_HOS_ID = "Z001", EVENT_TYPE_PARENT_ID = 1, EVENT_GRATE = 1,
                EVENT_DATE = DateTime.Now.AddHours(-2), REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = "1001", REPORT_DEPT_NAME = deptName, REPORTER = "管理员", REPORT_USER_SYS_ID = "1",
                EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE>(), EVENT_CASES = new List<MEDICAL_EVENT_CASE>(), EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>(),
                TRACK_RECORD = new List<NURSE_TRACK_REMARK>(), GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS>()
            };
            Transfer transfer = new Transfer();
            Assert.True(new MedicalNurseEventBLL(transfer, data).AddMedicalAdverseEventDataAndChildDatas(card, "", ""));
            Assert.True(transfer.ExecuteAll());
            // The return-for-revision step goes through ProcessPageAjax as the admin with
            // permission 10. The page answers "ok" in its result.
            Assert.Equal("ok", Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", query, "divId", "divOtherPageProcess", "CardNo", card.CARD_NO, "CardName", "",
                "hidPermissionId", "10", "userId", "1", "reviewResult", "退回修改", "UnPassReason", "资料不全", "txtFirstExaminOption", "退回",
                "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1", "IsCollaboration", "1"), "result"));
            return card.CARD_NO;
        }

        [Fact]
        public void DesktopListsTheUsersUnreadMessagesToHimHisDeptAndAllNewestFirst()
        {
            // Made unique by the ward code, so the returned-card message can be counted exactly.
            string deptName = "科" + ward;
            ReturnCardOfAdmin(deptName);
            //科室上报趋势消息发给信息科
            Assert.Equal("ok", Site.Value(Site.Post("ProcessPageAjax.aspx", "SendMessageDocOrNurse", query, "deptName", "信息科", "count", "3", "countb", "5",
                "MessageContent", ward, "hidLoginUserDeptId", "1001", "hidLoginUserSysId", "1"), "result"));
            // Addressed to users "7,1", which includes the admin, so it shows. The next row has no
            // dept and no users and addressee type 1000, and it shows too.
            decimal toUser = Add(80003, "1", 1, "1003", "7,1", ward);
            decimal toAll = Add(80003, "1", 1000, "", "", ward);
            // Hidden cases follow. Users "7" only, dept 1003 while the admin is in 1001, already
            // read (status 2), and class 50001.
            Add(80003, "1", 1, "1001", "7", ward);
            Add(80003, "1", 10, "1003", "1", ward);
            Add(80003, "2", 1, "1001", "1", ward);
            Add(50001, "1", 10, "1001", "1", ward);

            List<XElement> rows = Rows(Site.Post("MessageAjax.aspx", "LoadingMyDesktipInFo", query));
            List<XElement> mine = rows.Where(r => r.Element("MESSAGE_CONTENT_ID_VARCHAR").Value == ward).ToList();
            // Only the type-1000 and type-1 messages remain, the later one first.
            Assert.Equal(new[] { toAll.ToString(), toUser.ToString() }, Ids(mine));
            Assert.Equal(1, rows.Count(r => r.Element("MESSAGE_CONTENT").Value == deptName + "科室，上报的医疗事件，被退回"));
            Assert.Equal(1, rows.Count(r => r.Element("MESSAGE_CONTENT").Value.EndsWith("消息推送:" + ward)));
            // Newest first: this test's messages were added after the trend push, so they come
            // before it in the list.
            Assert.True(rows.IndexOf(mine[0]) < rows.FindIndex(r => r.Element("MESSAGE_CONTENT").Value.EndsWith("消息推送:" + ward)));
        }

        [Fact]
        public void MessageClassesAndRecordsAreKeptThroughTheFace()
        {
            FaceMessage face = new FaceMessage(data);
            // Next excludes its upper bound, so the id lies in 100000 to 999998. The range is far
            // from the seeded classes.
            int classId = new Random().Next(100000, 999999);
            Assert.True(face.AddMessageClass(new MessageClass { MessageClassId = classId, MessageClassName = "测试类别" }));
            Assert.True(face.ModifyMessageClass(new MessageClass { MessageClassId = classId, MessageClassName = "改名类别" }));
            Assert.Equal("改名类别", face.GetMessageClassById(classId).MessageClassName);
            // A seeded class name is expected among all classes.
            Assert.Contains("不良事件提示消息", face.GetAllMessageClasses().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["MESSAGE_CLASS_NAME"]));

            decimal id = Add(classId, "1", 100, ward, "", "Z01");
            MessageRecord saved = face.GetMessageRecordById(id);
            // The object arrays are compared element by element, so MessageClassId and
            // MessageToType have to be int values and the others strings for the boxed values to
            // be equal.
            Assert.Equal(new object[] { ward, classId, 100, "1" }, new object[] { saved.DeptId, saved.MessageClassId, saved.MessageToType, saved.MessageStatus });
            saved.MessageTitle = "危急值";
            Assert.True(face.ModifyMessageRecord(saved));
            // The new class has exactly one record, with the title that was just changed.
            Assert.Equal("危急值", face.GetMessageRecordByMessgeClassID(classId).Tables[0].Rows.Cast<DataRow>().Single()["MESSAGE_TITLE"]);

            //阅读：记下阅读人；已读的不再改
            Assert.True(face.ModifyMessageRecordByUserSysIdAndIdList(id + ",0", "7", classId.ToString(), "1", "2"));
            // The id list "id,0" also names the id 0, and the record still takes reader 7.
            Assert.Equal("7", face.GetMessageRecordById(id).Reader);
            // The record now has status 2, so a change that expects status 1 returns false. The
            // next call, which expects 2, succeeds.
            Assert.False(face.ModifyMessageRecordStatusById(id, "1", "3"));
            Assert.True(face.ModifyMessageRecordStatusById(id, "2", "3"));

            Assert.True(face.RemoveMessageRecordById(id));
            Assert.Null(face.GetMessageRecordById(id));
            Assert.True(face.RemoveMessageClassById(classId));
            // The class is gone after the first removal, so a second removal returns false.
            Assert.False(face.RemoveMessageClassById(classId));
        }

        [Fact]
        public void SearchesLimitByAddresseeStatusTimeAndPatient()
        {
            MessageBL bl = new MessageBL(data);
            // Addressed to users 1 and 7 with content id 5001. The update below moves its
            // CREATE_TIME back three hours.
            decimal early = Add(80003, "1", 1, ward, "1,7", "5001");
            Site.Sql("UPDATE MESSAGE_RECORD SET CREATE_TIME = now() - interval '3 hours' WHERE AUTO_ID = " + early);
            // Already read and addressed only to user 8. The next row is a ward-wide class 80002
            // message, and the one after uses class 80001, which is outside every class list here.
            decimal toOther = Add(80003, "2", 1, ward, "8", "5002");
            decimal toWard = Add(80002, "1", 10, ward, "", "5001");
            Add(80001, "1", 10, ward, "", "5001");

            //发给个人的只给本人看；科室的都看到
            MessageRecord limit = new MessageRecord { AutoId = -1, MessageClassId = -1, MessageToType = -1, MessageStatus = "1,2", DeptId = ward, UserSysId = "7" };
            // byTime turns on the lower bound limit.CreateTime. The upper bound is one minute from
            // now.
            Func<bool, string[]> compare = byTime => bl.GetMessageRecordsByCompare(limit, "80003,80002", byTime, DateTime.Now.AddMinutes(1), false, new DateTime())
                .Tables[0].Rows.Cast<DataRow>().Select(r => r["AUTO_ID"].ToString()).ToArray();
            // For user 7 with no time bound: the ward message and the message to users 1 and 7.
            // The message to user 8 is missing.
            Assert.Equal(new[] { toWard.ToString(), early.ToString() }, compare(false));
            limit.CreateTime = DateTime.Now.AddHours(-1);
            // A one-hour lower bound drops the message that was backdated three hours.
            Assert.Equal(new[] { toWard.ToString() }, compare(true));
            limit.UserSysId = "8";
            limit.CreateTime = DateTime.Now.AddHours(-4);
            // For user 8 over four hours: the ward message and the read message to user 8. The
            // message to 1 and 7 is now hidden.
            Assert.Equal(new[] { toWard.ToString(), toOther.ToString() }, compare(true));

            // Status 1 and content id 5001 leave the two unread 5001 rows. The status-2 row and
            // the class-80001 row drop out.
            DataTable found = bl.GetMessgaeBySomeWhere("80003,80002", "1", "", ward, "5001", DateTime.Now.AddHours(-4), DateTime.Now.AddMinutes(1));
            Assert.Equal(new[] { toWard.ToString(), early.ToString() }, found.Rows.Cast<DataRow>().Select(r => r["AUTO_ID"].ToString()).ToArray());
            // Class 80003, user 7 and content 5001 in this ward leave only the backdated message.
            Assert.Single(bl.GetMessgaeBySomeWhereInZYYSZ("80003", "1,2", "7", "", "AND MESSAGE_CONTENT_ID_VARCHAR = '5001' AND DEPT_ID = '" + ward + "'").Rows);
            //近两小时未读的检验消息的病人
            Assert.Equal(new List<string> { "5001" }, bl.GetLISMsgPatInHosId(ward, "检验结果", 2));

            // Marks the ward message read by reader 9, and its status becomes 2.
            Assert.True(bl.ReadInMessge(toWard.ToString(), "9", DateTime.Now));
            Assert.Equal("2", Status(toWard));
            Assert.True(bl.ModifyCopyedDocOrderToReaded(80003, ward));
            Assert.Equal("2", Status(early));
            // No unread class-80003 message is left in the ward, so a second call returns false.
            Assert.False(bl.ModifyCopyedDocOrderToReaded(80003, ward));
            // Deletes the class-80003 message whose content id is 5002, the one to user 8.
            Assert.True(bl.DropMessageRecordByPatInHosId(5002, 80003));
            Assert.Null(Site.Sql("SELECT AUTO_ID FROM MESSAGE_RECORD WHERE AUTO_ID = " + toOther));
        }

        #endregion

        #region 短信

        /// <summary>
        /// 短信平台配置 GetPassWord：账号、密码、openSendMessage（1 不发送）、eventLevel（这些级别只发给1、2类人员）
        /// </summary>
        private static void SmsConfig(string user, string open)
        {
            // Writes the shared config row in place. The password is "pw" when an account is given
            // and empty otherwise, and eventLevel is always "1,2".
            Site.Sql("UPDATE SYSCONFIG_PAGE SET CONFIG_VALUE = '<root><userId>" + user + "</userId><userPsd>" + (user == "" ? "" : "pw") + "</userPsd><openSendMessage>" + open
                + "</openSendMessage><eventLevel>1,2</eventLevel></root>' WHERE CONFIG_NAME = 'GetPassWord'");
        }

        /// <summary>
        /// 短信平台替身收到的 SplitAddSMS 调用的参数：账号、密码、手机号（逗号分隔）、内容
        /// </summary>
        private static JArray Received()
        {
            // The stub answers with XML whose root text is a JSON array. Each element holds the
            // "args" of one SplitAddSMS call.
            return JArray.Parse(XDocument.Parse(Site.Get("/stubs/CMPPService.asmx/Received")).Root.Value);
        }

        private string Send(string cardName, string level, string eventTypeChild, string cardNo)
        {
            return Site.Value(Site.Post("CMPPServiceAjax.aspx", "GetControlValueToSendMessage", query, "cardName", cardName, "EventLevel", level,
                "eventTypeChild", eventTypeChild, "cardNo", cardNo), "result");
        }

        /// <summary>
        /// 短信接收人（MAINTE_TELEPHONE），返回手机号
        /// </summary>
        private static string Phone(int userType)
        {
            // Seeding from a GUID hash keeps numbers drawn in quick succession apart. The number
            // is 139 plus eight digits and also serves as USER_ID.
            string phone = "139" + new Random(Guid.NewGuid().GetHashCode()).Next(10000000, 99999999);
            // USER_TYPE is the recipient category that the level and event-type rules below filter
            // on.
            Site.Sql("INSERT INTO MAINTE_TELEPHONE (USER_ID, USER_NAME, DEPT_ID, USER_TELPHONE, USER_TYPE) VALUES ('" + phone + "', '接收人', '1003', '" + phone + "', " + userType + ")");
            return phone;
        }

        [Fact]
        public void SmsReachesTheGatewayOnlyWhenTheConfigAllowsIt()
        {
            string manager = Phone(1);
            string nurse = Phone(4);
            // openSendMessage "1" turns sending off, so the reply is empty and the stub's call
            // count stays the same.
            SmsConfig("zyaers", "1");
            int before = Received().Count;
            Assert.Equal("", Send("医疗不良事件", "1", "", "ME" + ward));
            Assert.Equal(before, Received().Count);

            SmsConfig("zyaers", "0");
            string result = Send("医疗不良事件", "1", "", "ME" + ward);
            // The last call's args are account, password, comma-separated mobiles and content.
            JArray args = (JArray)Received().Last()["args"];
            Assert.Equal(new[] { "zyaers", "pw" }, new[] { (string)args[0], (string)args[1] });
            string[] mobiles = ((string)args[2]).Split(',');
            Assert.Contains(manager, mobiles);
            // Level 1 is in eventLevel "1,2", so only type-1 and type-2 recipients are included,
            // and the type-4 nurse is not.
            Assert.DoesNotContain(nurse, mobiles);
            // The reply's result is the number of mobiles sent to.
            Assert.Equal(mobiles.Length.ToString(), result);
            // The expected text uses today's month and day, Roman-numeral level Ⅰ, and the card
            // number in brackets.
            Assert.Equal("本院于" + DateTime.Now.ToString("MM-dd") + "日发生医疗不良事件,级别:Ⅰ级事件,事件编号:[ME" + ward + "],请及时处理。", (string)args[3]);
        }

        [Fact]
        public void SmsRecipientsFollowTheLevelAndNursingEventTypeAndNothingGoesWithoutAccountOrWithALongText()
        {
            string manager = Phone(2);
            string fallNurse = Phone(4);
            string pressureNurse = Phone(6);
            SmsConfig("zyaers", "0");
            int before = Received().Count;

            //级别不在 eventLevel 中：发给所有人
            Send("医疗不良事件", "3", "", "ME" + ward);
            // Superset passes when all three test recipients are among the mobiles of the level-3
            // call.
            Assert.Superset(new HashSet<string> { manager, fallNurse, pressureNurse }, new HashSet<string>(((string)Received().Last()["args"][2]).Split(',')));
            //护理不良事件之跌倒：1、4、100类人员
            Send("护理不良事件", "3", "31", "NE" + ward);
            JArray args = (JArray)Received().Last()["args"];
            string[] mobiles = ((string)args[2]).Split(',');
            Assert.Contains(fallNurse, mobiles);
            Assert.DoesNotContain(manager, mobiles);
            Assert.DoesNotContain(pressureNurse, mobiles);
            Assert.Contains("发生护理不良事件_事件分类：跌倒,级别:Ⅲ级事件", (string)args[3]);
            // Exactly the two calls above reached the stub.
            Assert.Equal(before + 2, Received().Count);

            //内容不少于100字、没有账号：不发送
            Assert.Equal("9", Send(new string('长', 80), "1", "", "ME" + ward));
            SmsConfig("", "0");
            Assert.Equal("9", Send("医疗不良事件", "1", "", "ME" + ward));
            // Neither refused send reached the stub.
            Assert.Equal(before + 2, Received().Count);
        }

        #endregion
    }
}
