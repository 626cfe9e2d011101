/*
 * Integration tests for the desktop page MyDesktopAjax.aspx. Each test creates medical and drug
 * adverse-event cards through the business layer, sometimes moves a card one step through
 * ProcessPageAjax.aspx, then signs in as a chosen user and checks the counts and card lists the
 * desktop commands return. Every instance gets a fresh department with two role-1 users, so exact
 * counts only cover cards this test made in that department. The mutable query field carries the
 * current sign-in: As replaces it, and every later Post runs as that user until the next As.
 * Counts reads XML rows, while List and Rows read a JSON array held in the reply's "list" value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.MedicalNurseEvent;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// MyDesktopAjax.aspx：我的桌面的待处理、相关、职责、重点关注、未完成事件的数量及列表，按卡号取卡片，科室上报情况、事件等级、事件类型缩略图；
    /// 各权限的计数规则
    /// </summary>
    public class MyDesktopTests
    {
        /// <summary>
        /// Points the data layer's shared connection string at the test site's database once,
        /// before any instance is built.
        /// </summary>
        static MyDesktopTests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Business-layer context handed to every BLL constructor here; it always acts as hospital
        /// 1, department 1003, user 1, whichever user a card is reported for.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };
        /// <summary>
        /// Starts as the default sign-in; As overwrites it, and each Post sends whatever value was
        /// set last.
        /// </summary>
        private string query = Site.SignIn();

        //每个测试一个新科室及其中的两个普通用户，计数只含本测试的卡片
        private readonly string dept = NewId();
        /// <summary>
        /// Two users of the test's own department with role 1; a colleague's card lets a test show
        /// that a count covers the whole department and not only the signed-in user.
        /// </summary>
        private readonly string reporter;
        private readonly string colleague;

        public MyDesktopTests()
        {
            // ON CONFLICT DO NOTHING lets every test instance run this insert even when the roles
            // already exist; roles 2 and 7 are needed by the per-permission tests.
            Site.Sql("INSERT INTO ROLE (ROLEID, ROLENAME) VALUES (2, '科主任'), (7, '处置人员') ON CONFLICT DO NOTHING");
            Site.Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, DEPT_CLASS_ID) VALUES ('" + dept + "', '科" + dept + "', '1', 2)");
            reporter = User(dept, 1);
            colleague = User(dept, 1);
        }

        private static string NewId()
        {
            // Twelve hex characters of a fresh GUID, used as department and user ids and as name
            // suffixes, so rows from earlier runs do not collide with this one.
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// 新用户在科室中以某角色（权限）使用系统，返回系统用户ID（工号同此）
        /// </summary>
        private static string User(string deptId, int role)
        {
            // The same id is stored as USERID, USERCODE and USERSYSID, which is why As can pass
            // one value as both the system-user id and the user code.
            string id = NewId();
            Site.Sql("INSERT INTO USERS (USERID, USERCODE, USERNAME) VALUES ('" + id + "', '" + id + "', '用户" + id + "')");
            Site.Sql("INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES ('" + id + "', '" + id + "', '" + deptId + "', " + role + ")");
            return id;
        }

        #region 卡片经各自的BLL上报，经 ProcessPageAjax.aspx 处理

        /// <summary>
        /// Builds a medical card in the given state with empty child lists and saves it through
        /// MedicalNurseEventBLL. The card number is read from the model afterwards, so the save
        /// must fill CARD_NO. deptId defaults to the test's department; passing "1003" files the
        /// card outside it.
        /// </summary>
        private string Medical(string user, decimal state, decimal pageType = 1, string emergency = null, decimal grate = 1, DateTime? reportDate = null, string deptId = null)
        {
            MEDICAL_ADVERSE_EVENT model = new MEDICAL_ADVERSE_EVENT
            {
                PAGE_TYPE = pageType, REPORT_CARD_STATE = state, PAT_NAME = "张三", PAT_IN_HOS_ID = "Z001", EVENT_TYPE_PARENT_ID = 1, EVENT_GRATE = grate, EMERGENCY = emergency,
                EVENT_DATE = DateTime.Now.AddHours(-2), REPORT_DATE = reportDate ?? DateTime.Now, REPORT_DEPT_ID = deptId ?? dept, REPORT_DEPT_NAME = "科" + (deptId ?? dept),
                REPORTER = "医师甲", REPORT_USER_SYS_ID = user,
                EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE>(), EVENT_CASES = new List<MEDICAL_EVENT_CASE>(), EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>(),
                TRACK_RECORD = new List<NURSE_TRACK_REMARK>(), GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS>()
            };
            Transfer transfer = new Transfer();
            // The add and the ExecuteAll on the same transfer must both return true before the
            // card number is handed back.
            Assert.True(new MedicalNurseEventBLL(transfer, data).AddMedicalAdverseEventDataAndChildDatas(model, "", ""));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        //DrugBadActionBLL 只在程序集内可见
        private string Drug(string user, decimal state)
        {
            // The drug BLL is not visible here, so its type is fetched by name from the assembly
            // that holds ProcessPageBLL. It is constructed with (transfer, data) and SaveData is
            // invoked by name. GetType with true throws if the name is not found, and the card
            // number comes from CARD_ID, not CARD_NO.
            DRUG_BAD_ACTION drug = new DRUG_BAD_ACTION
            {
                EXAMINE_VERIFY_RESULT = state, PAT_NAME = "张三", SEX_NAME = "男", PAT_IN_HOS_ID = "Z001", INOROUT_PAT = "1", DEPT_ID = dept, DEPT_NAME = "科" + dept, EVENT_GRATE = 1,
                USER_SYS_ID = user, REPORTER_NAME = "医师甲", REPORT_DATE = DateTime.Now, DRUG_BAD_ACTION_NAME = "皮疹",
                SUSPECTED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG>(), COMBINED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG>()
            };
            Transfer transfer = new Transfer();
            object bll = Activator.CreateInstance(typeof(ProcessPage.ProcessPageBLL).Assembly.GetType("ZYBLL.DrugBadAction.DrugBadActionBLL", true), transfer, data);
            Assert.True((bool)bll.GetType().GetMethod("SaveData").Invoke(bll, new object[] { drug }));
            Assert.True(transfer.ExecuteAll());
            return drug.CARD_ID;
        }

        /// <summary>
        /// 质控办处理一步：divId 为处理页面，其余为该页面的字段（在前的字段优先）
        /// </summary>
        private void Process(string cardNo, string divId, params string[] fields)
        {
            // These fields go after the caller's fields, so a caller can override any of them; the
            // related-events test passes UserSysId = reporter to record the processing step under
            // that user instead of "1".
            string[] common = { "divId", divId, "CardNo", cardNo, "CardName", "", "hidPermissionId", "10", "userId", "1", "hidDeptName", "信息科", "hidDeptId", "1001",
                "hidLoginUserName", "管理员", "UserSysId", "1", "IsCollaboration", "1", "txtFirstExaminOption", "意见" };
            // Any reply other than result "ok" fails the calling test at this step.
            Assert.Equal("ok", Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", query, fields.Concat(common).ToArray()), "result"));
        }

        /// <summary>
        /// 初审的卡片（2）分配给本测试的科室处理（4）
        /// </summary>
        private string Assigned()
        {
            // The card is reported by user 1 in department 1003 with state 2, then sent for
            // department processing with the "name;id" pair of this test's department.
            string cardNo = Medical("1", 2, deptId: "1003");
            Process(cardNo, "divInitialExamine", "fristExaminResult", "相关部门处理", "div_tHeadDeptmentLs", "科" + dept + ";" + dept);
            return cardNo;
        }

        #endregion

        #region 调用

        /// <summary>
        /// Every desktop command goes to the same page with the current query, so the identity used
        /// is the one from the last As.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("MyDesktopAjax.aspx", para, query, fields);
        }

        //登录用户：系统用户ID、工号、科室、权限；查询按服务器上的登录用户，故以它登录
        private string[] As(string user, string deptId, string permission)
        {
            // The returned field array is meant to go in front of a command's own fields; Counts,
            // for example, appends enentObject after it.
            query = Site.SignInAs(user, permission, deptId);
            return new[] { "hidLoginUserSysId", user, "hidLoginUserCode", user, "hidLoginUserDeptId", deptId, "hidPermissionId", permission };
        }

        /// <summary>
        /// 计数：页签编码及数量
        /// </summary>
        private Dictionary<string, int> Counts(string para, string[] user, string tabs)
        {
            // tabs is a comma-separated list of tab codes sent as enentObject. ToDictionary throws
            // if a tab appears twice in the reply, and indexing a tab the reply omits throws
            // KeyNotFoundException in the test.
            XElement list = XDocument.Parse(Post(para, user.Concat(new[] { "enentObject", tabs }).ToArray())).Root.Element("list");
            return list.Elements("row").ToDictionary(r => r.Element("ENAME").Value, r => int.Parse(r.Element("NUM").Value));
        }

        private static JArray Rows(string reply)
        {
            return JArray.Parse(Site.Value(reply, "list"));
        }

        /// <summary>
        /// 页签的列表中的卡号（排序）
        /// </summary>
        private string[] List(string para, string[] user, string tab, params string[] fields)
        {
            // The tab goes as _card_name and the extra fields follow it; card numbers are sorted
            // so that comparing with Sorted ignores the server's row order.
            return Rows(Post(para, user.Concat(new[] { "_card_name", tab }).Concat(fields).ToArray())).Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray();
        }

        private static string[] Sorted(params string[] cardNos)
        {
            return cardNos.OrderBy(c => c).ToArray();
        }

        #endregion

        /// <summary>
        /// Expects the reporter's pending ME count to hold two cards: one in state 10 and one in
        /// state 22 that was sent back. The plain state-22 card is left out. DE holds the drug card
        /// in state 10 and the medical card created with page type 8.
        /// </summary>
        [Fact]
        public void PendingCountsAndListsTheCardsTheDepartmentsReportersMustFillIn()
        {
            string draft = Medical(reporter, 10);
            string returned = Medical(colleague, 22);
            Process(returned, "divOtherPageProcess", "reviewResult", "退回修改", "UnPassReason", "资料不全");
            Medical(reporter, 22);
            string drugDraft = Drug(reporter, 10);
            //用药错误卡片在药品页签
            string drugError = Medical(reporter, 10, 8);

            // The pageType-8 card is created with state 10, just above.
            string[] me = As(reporter, dept, "0");
            Dictionary<string, int> counts = Counts("GetMyPendingEvent", me, "ME,DE");
            Assert.Equal(2, counts["ME"]);
            Assert.Equal(2, counts["DE"]);
            Assert.Equal(Sorted(draft, returned), List("GetMyPengingData", me, "ME"));
            JArray drugs = Rows(Post("GetMyPengingData", me.Concat(new[] { "_card_name", "DE" }).ToArray()));
            Assert.Equal(Sorted(drugDraft, drugError), drugs.Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray());
            //按卡号取明细时用医护页签
            Assert.Equal("ME", (string)drugs.Single(r => (string)r["CARD_NO"] == drugError)["ENAME"]);
            Assert.Equal("用药错误事件", (string)drugs.Single(r => (string)r["CARD_NO"] == drugError)["NAME"]);
        }

        /// <summary>
        /// Three cards are expected: the reporter's state-22 card, the colleague's state-10 card,
        /// and a card from department 1003 whose initial exam was recorded under the reporter. The
        /// second 1003 card, never touched by this department, is not counted.
        /// </summary>
        [Fact]
        public void RelatedCountsCardsReportedOrProcessedByTheDepartmentsUsers()
        {
            string submitted = Medical(reporter, 22);
            string draft = Medical(colleague, 10);
            //他科的卡片由本科室用户处理过
            string processed = Medical("1", 2, deptId: "1003");
            // UserSysId is placed before the common fields, so it overrides the default "1".
            Process(processed, "divInitialExamine", "fristExaminResult", "补充拟制", "UserSysId", reporter);
            Medical("1", 22, deptId: "1003");

            string[] me = As(reporter, dept, "0");
            Assert.Equal(3, Counts("GetMyRelatedEvent", me, "ME")["ME"]);
            Assert.Equal(Sorted(submitted, draft, processed), List("GetMyRelatedData", me, "ME"));
        }

        /// <summary>
        /// The card becomes this department's duty only through the div_DutyDeptment field of a
        /// "通过并完成" initial exam; the reporter's own state-22 card is not a duty card.
        /// </summary>
        [Fact]
        public void DutyCountsAndListsCardsTheDepartmentIsResponsibleForWithinTheDates()
        {
            string cardNo = Medical("1", 2, deptId: "1003");
            Process(cardNo, "divInitialExamine", "fristExaminResult", "通过并完成", "div_DutyDeptment", "科" + dept + ";" + dept);
            Medical(reporter, 22);

            string[] me = As(reporter, dept, "0");
            Assert.Equal(1, Counts("GetMyDutyEventNumber", me, "ME,DE")["ME"]);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // A range of today to today includes a card processed today, and a range of yesterday
            // to yesterday returns nothing.
            Assert.Equal(new[] { cardNo }, List("GetMyDutyData", me, "ME", "begaintime", today, "endtime", today));
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            Assert.Empty(List("GetMyDutyData", me, "ME", "begaintime", yesterday, "endtime", yesterday));
        }

        /// <summary>
        /// UI counts the two urgent cards in the department, including the colleague's state-10
        /// card. NUI counts the non-urgent one. The urgent card from department 1003 is outside the
        /// department and not counted.
        /// </summary>
        [Fact]
        public void UrgentCountsMatchTheUrgentImportanceList()
        {
            string urgent = Medical(reporter, 22, emergency: "紧急重要事件");
            Medical(colleague, 10, emergency: "紧急重要事件");
            Medical(colleague, 22, emergency: "非紧急重要事件");
            Medical("1", 22, emergency: "紧急重要事件", deptId: "1003");

            Dictionary<string, int> counts = Counts("GetUrgentImportanceEvent", As(reporter, dept, "0"), "UI,NUI,UNI,NUNI");
            Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { counts["UI"], counts["NUI"], counts["UNI"], counts["NUNI"] });
            // The urgent-importance list page, queried with the department code, must return
            // exactly the two cards the UI count reports.
            JArray list = Rows(Site.Post("UrgentImportanceAjax.aspx", "SearchDataUI", query, "hidPermissionId", "0", "hidLoginUserSysId", reporter, "hidLoginUserCode", reporter,
                "hidDeptCode", dept, "CheckType", "UI"));
            Assert.Equal(2, list.Count);
            Assert.Contains(urgent, list.Select(r => (string)r["CARD_NO"]));
        }

        /// <summary>
        /// Only the state-22 card and the state-22 card sent back count as unfinished; the cards in
        /// states 10, 3 and 30 are not.
        /// </summary>
        [Fact]
        public void UnfinishedCountsTheDepartmentsSubmittedCardsNotYetClosed()
        {
            string submitted = Medical(reporter, 22);
            string returned = Medical(colleague, 22);
            Process(returned, "divOtherPageProcess", "reviewResult", "退回修改");
            Medical(reporter, 10);
            Medical(reporter, 3);
            Medical(colleague, 30);

            string[] me = As(reporter, dept, "0");
            Assert.Equal(2, Counts("GetUnfinishedEvents", me, "ME,DE")["ME"]);
            Assert.Equal(Sorted(submitted, returned), List("GetUnfinishedData", me, "ME"));
        }

        [Fact]
        public void ACardLoadsByItsNumberUntilItIsVoided()
        {
            string medical = Medical(reporter, 22);
            string drug = Drug(reporter, 22);
            // No As here, so these lookups run under the default sign-in; result "1" means a row
            // was found.
            string reply = Post("GetDataByCardNo", "cardNo", medical, "_card_name", "ME");
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Equal(reporter, XDocument.Parse(reply).Root.Element("list").Element("row").Element("REPORT_USER_SYS_ID").Value);
            Assert.Equal("1", Site.Value(Post("GetDataByCardNo", "cardNo", drug, "_card_name", "DE"), "result"));
            //卡号与页签不符、作废的卡片取不到
            Assert.Equal("0", Site.Value(Post("GetDataByCardNo", "cardNo", drug, "_card_name", "ME"), "result"));
            // Cancelling goes through a BLL built from data alone, with no Transfer, and must
            // return true; afterwards the same lookup returns "0".
            Assert.True(new MedicalNurseEventBLL(data).CancelMedicalAdverseEventData(medical));
            Assert.Equal("0", Site.Value(Post("GetDataByCardNo", "cardNo", medical, "_card_name", "ME"), "result"));
        }

        /// <summary>
        /// Medical cards are created in states 22, 2, 22 dated seven days back, and 10, plus one
        /// drug card in state 22. The expected numbers below all leave out the state-10 card.
        /// </summary>
        [Fact]
        public void ChartsCountTheSubmittedCardsByTypeGradeAndWeek()
        {
            Medical(reporter, 22, grate: 1);
            Medical(colleague, 2, grate: 2);
            Medical(reporter, 22, grate: 1, reportDate: DateTime.Today.AddDays(-7));
            Medical(reporter, 10, grate: 1);
            Drug(reporter, 22);
            //另一科室上周多于本周
            string quiet = NewId();
            Site.Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, DEPT_CLASS_ID) VALUES ('" + quiet + "', '科" + quiet + "', '1', 2)");
            Medical(User(quiet, 1), 22, reportDate: DateTime.Today.AddDays(-7), deptId: quiet);

            string[] me = As(reporter, dept, "0");
            JArray types = Rows(Post("GetEventTypeInfo", me));
            // ME 3 is the two state-22 cards plus the state-2 card, and the drug card makes 1; the
            // expected array also fixes the row order.
            Assert.Equal(new[] { "医疗不良事件:3", "药品不良反应/事件:1" }, types.Select(r => r["NAME"] + ":" + r["NUM"]).ToArray());
            // With selectType 1 the ME count falls from 3 to 2; of the three counted cards, only
            // the one dated seven days back differs in a way this test controls.
            Assert.Equal("2", (string)Rows(Post("GetEventTypeInfo", me.Concat(new[] { "selectType", "1" }).ToArray())).Single(r => (string)r["ENAME"] == "ME")["NUM"]);

            Dictionary<string, string> grates = Rows(Post("GetEventGrateInfo", me)).ToDictionary(r => (string)r["GRATE_ID"], r => (string)r["NUM"]);
            // Grade 1 counts two medical cards plus the grade-1 drug card, grade 2 counts the
            // colleague's card, and grades 3 and 4 come back as rows with 0.
            Assert.Equal(new[] { "3", "1", "0", "0" }, new[] { grates["1"], grates["2"], grates["3"], grates["4"] });
            Assert.Equal("2", (string)Rows(Post("GetEventGrateInfo", me.Concat(new[] { "GrateSlectType", "1" }).ToArray())).Single(r => (string)r["GRATE_ID"] == "1")["NUM"]);

            //本周多于上周的科室：普通用户只看本科室，管理员看全院
            JToken mine = Rows(Post("GetDeptReportSituation", me)).Single();
            // COUNT_B 3 matches the three counted cards dated today and COUNT 1 matches the single
            // card from seven days back.
            Assert.Equal(new[] { dept, "3", "1" }, new[] { (string)mine["DEPT_ID"], (string)mine["COUNT_B"], (string)mine["COUNT"] });
            // The quiet department has one card seven days back and none today, so it must not
            // appear even in the hospital-wide list.
            string[] depts = Rows(Post("GetDeptReportSituation", As("1", "1001", "10"))).Select(r => (string)r["DEPT_ID"]).ToArray();
            Assert.Contains(dept, depts);
            Assert.DoesNotContain(quiet, depts);
        }

        [Fact]
        public void PendingPerPermissionAddsDirectorReviewsAssignedCardsAndQualityReviews()
        {
            // The head user has stored role 2 in this department and signs in with permission "2"
            // below.
            string head = User(dept, 2);
            string director = Medical(reporter, 43);
            string assigned = Assigned();
            string review = Medical(reporter, 22);
            string draft = Medical(colleague, 10);

            //普通用户只有补充、提交的卡片
            Assert.Equal(new[] { draft }, List("GetMyPengingData", As(reporter, dept, "0"), "ME"));
            //科主任另有本科室待科主任审核及分配给本科室处理的卡片
            Assert.Equal(Sorted(draft, director, assigned), List("GetMyPengingData", As(head, dept, "2"), "ME"));
            //处置人员按权限中的责任科室
            string handlerDept = NewId();
            // The handler's department is a new class-4 department, and the handler is linked to
            // the test's department only through the USER_PERMISSION row.
            Site.Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, DEPT_CLASS_ID) VALUES ('" + handlerDept + "', '科" + handlerDept + "', '1', 4)");
            string handler = User(handlerDept, 7);
            Site.Sql("INSERT INTO USER_PERMISSION (USER_ID, PERMISSION_ID, PER_DEPT) VALUES ('" + handler + "', 7, '" + dept + "')");
            // The count and the list for the handler must agree: only the assigned card, never the
            // director-state card.
            Assert.Equal(1, Counts("GetMyPendingEvent", As(handler, handlerDept, "7"), "ME")["ME"]);
            Assert.Equal(new[] { assigned }, List("GetMyPengingData", As(handler, handlerDept, "7"), "ME"));
            //质控办有待审核的卡片，没有他人未提交的
            string[] admin = List("GetMyPengingData", As("1", "1001", "10"), "ME");
            // Permission 10 sees the state-22 card but not the colleague's state-10 card or the
            // state-43 card.
            Assert.Contains(review, admin);
            Assert.DoesNotContain(draft, admin);
            Assert.DoesNotContain(director, admin);

            //带 S 的命令按系统中保存的权限计医护卡片
            string quality = User(dept, 10);
            // The quality user is stored with role 10 in this department and signs in with the
            // same permission.
            Assert.Contains(review, List("GetMyPengingDataS", As(quality, dept, "10"), "ME"));
        }

        /// <summary>
        /// The department head also sees the card assigned to the department, while the reporter
        /// sees only the own submitted card.
        /// </summary>
        [Fact]
        public void RelatedPerPermissionAddsTheDepartmentsProcessingForDirectorsAndAllForQuality()
        {
            string head = User(dept, 2);
            string assigned = Assigned();
            string mine = Medical(reporter, 22);
            string othersDraft = Medical("1", 10, deptId: "1003");

            Assert.Equal(new[] { mine }, List("GetMyRelatedData", As(reporter, dept, "0"), "ME"));
            Assert.Equal(Sorted(mine, assigned), List("GetMyRelatedData", As(head, dept, "2"), "ME"));
            // The S variant of the count must agree with the head's list of two cards.
            Assert.Equal(2, Counts("GetMyRelatedEventS", As(head, dept, "2"), "ME")["ME"]);
            // The colleague's stored role is 1, but the sign-in permission is 10; the result
            // includes the assigned card and excludes another department's state-10 card.
            string[] all = List("GetMyRelatedData", As(colleague, dept, "10"), "ME");
            Assert.Contains(assigned, all);
            Assert.DoesNotContain(othersDraft, all);
        }
    }
}
