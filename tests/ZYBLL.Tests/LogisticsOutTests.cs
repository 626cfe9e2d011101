/*
 * Integration tests that drive the ajax pages and business classes for several kinds of report
 * cards and for outpatient reader cards. Each test posts alternating name/value fields through
 * Post, Result or Found, using a session from Site.SignIn. It then checks the reply and reads
 * table rows with Site.Sql to confirm card states and DATA_PROCESSING_LOG counts. xUnit builds a
 * new instance for each test, so every test gets its own random user and dept tags, and its
 * queries and statistics see only its own cards. The static constructor must run before any
 * data-access call so that the DAL and Site use the same database.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using TelbeTo.Out;
using Xunit;
using ZYHISModel;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// ALogisticsAdverseAjax.aspx：行政后勤/治安/其他（AL、PS、OE）卡片，含统计、讨论记录；ComPlaintEventAjax.aspx、OutPatientBadEventAjax.aspx：投诉、门诊不良事件卡片；
    /// 三者经 ProcessPageAjax.aspx 审核。OutSiteHospitalAdverseEventAjax.aspx：院外不良事件卡片。门诊读卡器卡的锁定、补卡及操作记录（OutCardsBLL、OutCardsLogBLL）
    /// </summary>
    public class LogisticsOutTests
    {
        static LogisticsOutTests()
        {
            // The static constructor runs once, before the first instance is built, so every BLL
            // call in the outpatient card tests already has the connection string set.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Set once per test instance. OfReporter replaces it partway through a test, and every
        /// later Post in that test uses the replacement session.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人和上报科室名，查询与统计只看到本测试的卡片
        private readonly string user = "U" + Tag();
        /// <summary>
        /// Dept gets its own Tag call, so user and dept are independent random values, for example
        /// "U" or "科" followed by 10 hex digits.
        /// </summary>
        private readonly string dept = "科" + Tag();

        /// <summary>
        /// Formatted to match the date part of new card numbers, such as "AL" + Today or "CPE" +
        /// Today.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// Used for the text_begin_date and text_end_date query filters and for dates sent in card
        /// fields.
        /// </summary>
        private static readonly string Day = DateTime.Now.ToString("yyyy-MM-dd");
        /// <summary>
        /// Static fields are computed once when the class is first used, so every test compares
        /// against the same day and year.
        /// </summary>
        private static readonly string Year = DateTime.Now.Year.ToString();

        private static string Tag()
        {
            // The "N" format gives 32 hex digits with no hyphens, and the first 10 are kept.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string page, string para, params string[] fields)
        {
            // The page name gets "Ajax.aspx" appended, for example "ALogisticsAdverse" becomes
            // "ALogisticsAdverseAjax.aspx". Para selects the handler action.
            return Site.Post(page + "Ajax.aspx", para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            // Returns only the value named "result" from the reply, which the tests compare
            // against "ok", "notok", "0" or "ok,<card>".
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// 查询返回的 list（JSON）中卡号，排序后
        /// </summary>
        private string[] Found(string page, string para, params string[] fields)
        {
            // The rows are sorted so that tests can compare them with Sorted(...) no matter what
            // order the server returns them in.
            return JArray.Parse(Site.Value(Post(page, para, fields), "list")).Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray();
        }

        private static string[] Sorted(params string[] cardNos)
        {
            // Uses the same OrderBy as Found, so both sides of an Assert.Equal are ordered alike.
            return cardNos.OrderBy(c => c).ToArray();
        }

        private static object State(string table, string column, string cardNo)
        {
            // Returns the single column value as an object. The assertions expect numeric state
            // columns as decimal, such as 2m.
            return Site.Sql("SELECT " + column + " FROM " + table + " WHERE CARD_NO = '" + cardNo + "'");
        }

        private static object Logs(string cardNo)
        {
            // The count is compared with long values such as 1L. Each submission or review step
            // that records a workflow entry adds one row here.
            return Site.Sql("SELECT count(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "'");
        }

        #region 行政后勤、治安、其他

        /// <summary>
        /// 提交一张卡片（CardState 为 Submit 或 SaveNotSubmit），事发于上报前 hours 小时，一名当事人；fields 在前，替换或另加字段（同名字段取第一个）
        /// </summary>
        private string SubmitLogistics(string cardState, int hours, params string[] fields)
        {
            // Defaults follow the caller's fields. HappenDate is hours before now, so 30 later
            // counts as reported more than 24 hours after the event, while 1 does not.
            // EventPlaceKind and ReportDeptName are both set to dept, which lets place and dept
            // queries find this test's cards.
            string[] card = { "pageName", "ALogistics", "CardState", cardState, "hidPermissionId", "7", "HappenDate", DateTime.Now.AddHours(-hours).ToString("yyyy-MM-dd HH:mm:ss"),
                "isqualified", "1", "EventLevel", "2", "ReportPosition", "1", "EventPlaceKind", dept, "ReportDeptName", dept, "ReportDeptId", "1003", "LoginUserSysId", user,
                "LoginUserName", "职工甲", "patName", "张三", "alogistics_event_type_parent", "1", "personCount", "1", "personName0", "王师傅", "personDeptName0", "总务科" };
            string result = Result("ALogisticsAdverse", "SubmitData", fields.Concat(card).ToArray());
            // A successful reply looks like "ok,<card number>". Any other reply fails the test
            // here.
            Assert.StartsWith("ok,", result);
            // Strips the three-character "ok," prefix, so "ok,X" returns "X".
            return result.Substring(3);
        }

        private static object LogisticsState(string cardNo)
        {
            // For ADMIN_ADVERSE_EVENT, the card state is read from CARD_TYPE. The tests expect 10
            // for saved-not-submitted cards, 2 for submitted ones and 3 for reviewed ones.
            return State("ADMIN_ADVERSE_EVENT", "CARD_TYPE", cardNo);
        }

        private string[] LogisticsDetail(params string[] fields)
        {
            // Limits the detail query to the current year and this test's reporter. Here the
            // caller's fields come after the defaults, the reverse of SubmitLogistics.
            string[] detail = { "pageType", "CheckDetailData", "pageName", "ALogistics", "query_type_select", "Year", "query_term", Year, "reportUserSysId", user };
            return Found("ALogisticsAdverse", "SearchData", detail.Concat(fields).ToArray());
        }

        [Fact]
        public void LogisticsCardsAreSubmittedLoadedAndFound()
        {
            string first = SubmitLogistics("Submit", 30);
            // The second card's event is only 1 hour old, so only the first card counts as overdue
            // later on.
            string second = SubmitLogistics("Submit", 1, "patName", "李四");
            Assert.StartsWith("AL" + Today, first);
            Assert.NotEqual(first, second);
            //不走审核流程（ALRadio 1）：直接上报，记一条流程
            Assert.Equal(2m, LogisticsState(first));
            Assert.Equal(1L, Logs(first));
            // A request with an empty pageName is rejected with "notok".
            Assert.Equal("notok", Result("ALogisticsAdverse", "SubmitData", "pageName", "", "CardState", "Submit"));

            // The reply carries the card row in "list" and its involved persons in "list_client".
            string reply = Post("ALogisticsAdverse", "SearchDataById", "cardId", first);
            Assert.Equal("张三", (string)Site.Rows(reply, "list").Single()["PAT_NAME"]);
            Assert.Equal("王师傅", (string)Site.Rows(reply, "list_client").Single()["PERSON_NAME"]);
            // An unknown card id gives result "0" instead of an empty list.
            Assert.Equal("0", Result("ALogisticsAdverse", "SearchDataById", "cardId", "AL-NONE"));

            //按上报日期、页面；统计明细按发生地点、按填卡人，逾期为事发 24 小时后上报；超时处置为超过要求日期未处理完的
            string[] found = Found("ALogisticsAdverse", "SearchData", "pageName", "ALogistics", "text_begin_date", Day, "text_end_date", Day);
            Assert.Contains(first, found);
            Assert.Contains(second, found);
            // Filtering by the public-security page excludes logistics cards even when the dates
            // match.
            Assert.DoesNotContain(first, Found("ALogisticsAdverse", "SearchData", "pageName", "PubSecAdverse", "text_begin_date", Day));
            // Query_type 4 with the year and query_type_select 3 filter by event place. Both cards
            // match because their EventPlaceKind is dept.
            Assert.Equal(Sorted(first, second), Found("ALogisticsAdverse", "SearchData", "pageType", "CheckDetail", "pageName", "ALogistics", "query_type", "4", "query_term", Year,
                "query_type_select", "3", "detail_common_value", dept));
            Assert.Equal(Sorted(first, second), LogisticsDetail("select_Type", "0"));
            // OverTime keeps only the card submitted 30 hours after its event.
            Assert.Equal(new[] { first }, LogisticsDetail("select_Type", "0", "OverTime", "1"));
            // Both cards are still within their handling deadline, so the overdue-handling filter
            // returns nothing.
            Assert.Empty(LogisticsDetail("select_Type", "0", "OverTimeDeal", "1"));
        }

        [Fact]
        public void LogisticsCardsAreEditedResubmittedAndVoided()
        {
            string saved = SubmitLogistics("SaveNotSubmit", 1);
            // Saving without submitting gives state 10 and writes no workflow entry.
            Assert.Equal(10m, LogisticsState(saved));
            Assert.Equal(0L, Logs(saved));

            //保存未提交的卡片修改后提交：状态随之改变并记流程，当事人换为新填的；已提交的再提交不再记流程
            string[] edit = { "pageName", "ALogistics", "cardId", saved, "CardState", "2", "hidPermissionId", "7", "ReportDeptName", dept, "ReportDeptId", "1003",
                "LoginUserSysId", user, "LoginUserName", "职工乙", "patName", "张三丰", "personCount", "2", "personName0", "赵师傅", "personName1", "钱师傅" };
            // CardState "2" in an update submits a saved card. The two personName entries replace
            // the single person first stored.
            Assert.Equal("ok", Result("ALogisticsAdverse", "UpdateData", edit));
            Assert.Equal(2m, LogisticsState(saved));
            Assert.Equal("职工乙", State("ADMIN_ADVERSE_EVENT", "LAST_UPDATE_BY", saved));
            string reply = Post("ALogisticsAdverse", "SearchDataById", "cardId", saved);
            Assert.Equal("张三丰", (string)Site.Rows(reply, "list").Single()["PAT_NAME"]);
            Assert.Equal(new[] { "赵师傅", "钱师傅" }, Site.Rows(reply, "list_client").Select(r => (string)r["PERSON_NAME"]).ToArray());
            // Repeating the same update still replies "ok", but the log count below stays at 1.
            Assert.Equal("ok", Result("ALogisticsAdverse", "UpdateData", edit));
            Assert.Equal(1L, Logs(saved));
            // Updating a card that does not exist replies "notok".
            Assert.Equal("notok", Result("ALogisticsAdverse", "UpdateData", "pageName", "ALogistics", "cardId", "AL-NONE", "CardState", "10"));

            //作废的卡片不再被查到，仍可按卡号读取
            Assert.Equal("ok", Result("ALogisticsAdverse", "CancelData", "cardId", saved));
            // After cancellation the card drops out of date searches. The by-id read below still
            // returns it, with CANCEL_DATA "1".
            Assert.DoesNotContain(saved, Found("ALogisticsAdverse", "SearchData", "pageName", "ALogistics", "text_begin_date", Day));
            Assert.Equal("1", (string)Site.Rows(Post("ALogisticsAdverse", "SearchDataById", "cardId", saved), "list").Single()["CANCEL_DATA"]);
            Assert.Equal("notok", Result("ALogisticsAdverse", "CancelData", "cardId", "AL-NONE"));
        }

        [Fact]
        public void LogisticsStatisticsCountTheDeptsCardsByTypeAndItem()
        {
            // Sets up two submitted cards of type 1, one saved-not-submitted card of type 2, and
            // one public-security card of child type 31.
            SubmitLogistics("Submit", 1);
            SubmitLogistics("Submit", 1);
            SubmitLogistics("SaveNotSubmit", 1, "alogistics_event_type_parent", "2");
            SubmitLogistics("Submit", 1, "pageName", "PubSecAdverse", "publicOrderEventType", "31");
            string[] period = { "QueryType", "0", "statisticalDate", "Year", "txtYear", Year, "ReportDeptName", dept };

            //按事件类型：行政后勤为树，治安按上级类型取下级
            JArray types = JArray.Parse(Site.Value(Post("ALogisticsAdverse", "ALogisticsData", period.Concat(new[] { "pageType", "ALogistics" }).ToArray()), "list"));
            // The type-2 card was only saved, yet it is counted here as 设施损坏:1, so this by-type
            // view includes saved cards.
            Assert.Equal(new[] { "水电故障:2", "设施损坏:1" }, types.Select(r => r["TYPE_NAME"] + ":" + r["ALCOUNT"]).ToArray());
            // Asks for the children of public-security parent type 3. The single type-31 card
            // appears as 盗窃 with count 1.
            JArray child = JArray.Parse(Site.Value(Post("ALogisticsAdverse", "GetChildEventType", period.Concat(new[] { "pageType", "PubSecAdverse", "parentId", "3" }).ToArray()), "list"));
            Assert.Equal("盗窃:1", child.Select(r => r["TYPE_NAME"] + ":" + r["ALCOUNT"]).Single());
            Assert.Contains("盗窃", Site.Rows(Post("ALogisticsAdverse", "GetPublicOrderEventType"), "list").Select(r => (string)r["TYPE_NAME"]));

            //分项统计（按年）：保存未提交的不计
            string[] item = { "page_name", "ALogistics", "selectType", "0", "ReportDeptName", dept, "query_type", "4", "query_year", Year };
            // Query_type_select 1 groups by dept. Sum_count is 2 because the saved-not-submitted
            // card is left out, and the PubSec card is on another page.
            string reply = Post("ALogisticsAdverse", "LoadingLogisticsData", item.Concat(new[] { "query_type_select", "1" }).ToArray());
            Assert.Equal("2", Site.Value(reply, "sum_count"));
            Assert.Equal(dept, (string)JArray.Parse(Site.Value(reply, "list")).Single()["NAME"]);
            // Query_type_select 7 groups by event type. Only type 1 remains, with its 2 submitted
            // cards.
            reply = Post("ALogisticsAdverse", "LoadingLogisticsData", item.Concat(new[] { "query_type_select", "7" }).ToArray());
            Assert.Equal("水电故障:2", JArray.Parse(Site.Value(reply, "list")).Select(r => r["NAME"] + ":" + r["NUM"]).Single());
        }

        [Fact]
        public void LogisticsDiscussionIsSavedAndLoaded()
        {
            string cardNo = SubmitLogistics("Submit", 1);
            // Before any discussion is saved, the lookup replies "0".
            Assert.Equal("0", Result("ALogisticsAdverse", "GetCardDataByCardIdTL", "cardNo", cardNo));
            // A successful save echoes the card number after "ok,".
            Assert.Equal("ok," + cardNo, Result("ALogisticsAdverse", "Save", "CARD_NO", cardNo, "DiscussDate", Day, "DiscussHost", "主任甲", "DiscussMeasures", "加强巡查"));
            JToken row = Site.Rows(Post("ALogisticsAdverse", "GetCardDataByCardIdTL", "cardNo", cardNo), "list").Single();
            Assert.Equal("主任甲", (string)row["DISCUSS_HOST"]);
            Assert.Equal("加强巡查", (string)row["DISCUSS_MEASURES"]);
            // Saving a discussion for an unknown card replies "notok".
            Assert.Equal("notok", Result("ALogisticsAdverse", "Save", "CARD_NO", "AL-NONE", "DiscussDate", Day));
        }

        #endregion

        #region 投诉、门诊不良事件

        //页面、新增、修改、统计明细的查询类型、卡片表
        private static readonly string[][] PatientPages =
        {
            new[] { "ComPlaintEvent", "AddComPlaintEventData", "ModifyComPlaintEventData", "CheckDetail", "COMPLAINT_EVENT" },
            new[] { "OutPatientBadEvent", "AddOutBadEventData", "ModifyOutPatientEventData", "CheckDetailData", "OUT_PATIENT_BADEVENT" }
        };

        /// <summary>
        /// 卡片的字段，fields 在前，替换或另加字段
        /// </summary>
        private string[] Patient(string cardState, params string[] fields)
        {
            // Defaults follow the caller's fields. EventDate is one hour ago, and ReportDept and
            // ReportUserSysId tie the card to this test.
            string[] card = { "CardState", cardState, "hidPermissionId", "7", "patName", "张三", "patInHosCode", "Z001", "patDeptName", "内科", "patDeptId", "1003",
                "EventDate", DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), "EventTypeKind", "服务态度", "EventGrate", "2", "ReportDept", dept, "ReportDeptId", "1003",
                "ReportPosition", "1", "ReportUserSysId", user, "Reporter", "护士甲" };
            return fields.Concat(card).ToArray();
        }

        private string AddPatientCard(string[] page, string cardState)
        {
            // Unlike SubmitLogistics, these pages return "ok" and the card number as separate
            // values.
            string reply = Post(page[0], page[1], Patient(cardState));
            Assert.Equal("ok", Site.Value(reply, "result"));
            return Site.Value(reply, "cardNo");
        }

        private string[] OfReporter(string[] page, params string[] fields)
        {
            //权限、报卡人取服务器上的登录用户
            signIn = Site.SignInAs(user, "0", "D" + user);
            // The session now belongs to the test's user, so later Posts in the same test act as
            // that reporter whatever permission fields the request carries.
            return Found(page[0], "SearchData", new[] { "LoginUserPermision", "0", "LoginUserId", user }.Concat(fields).ToArray());
        }

        [Fact]
        public void ComplaintAndOutPatientCardsAreSubmittedLoadedAndFound()
        {
            // Both pages run the same checks. A failure on the complaint page stops the outpatient
            // page from being tested.
            foreach (string[] page in PatientPages)
            {
                string first = AddPatientCard(page, "Submit");
                string second = AddPatientCard(page, "SaveNotSubmit");
                // Card numbers start with "CPE" on the complaint page and "OPB" on the outpatient
                // page, followed by today's date.
                Assert.StartsWith((page[0] == "ComPlaintEvent" ? "CPE" : "OPB") + Today, first);
                Assert.NotEqual(first, second);
                Assert.Equal(2m, State(page[4], "REPORT_CARD_STATE", first));
                Assert.Equal(1L, Logs(first));
                Assert.Equal(10m, State(page[4], "REPORT_CARD_STATE", second));
                Assert.Equal(0L, Logs(second));

                Assert.Equal("张三", (string)Site.Rows(Post(page[0], "GetReportCardDataByCardNo", "cardNo", first), "list").Single()["PAT_NAME"]);
                Assert.Equal("0", Result(page[0], "GetReportCardDataByCardNo", "cardNo", "NONE"));

                //报卡人（权限0）查自己的卡片，按流水号、上报日期；统计明细按上报科室，不含保存未提交的
                Assert.Equal(Sorted(first, second), OfReporter(page, "text_begin_date", Day, "text_end_date", Day));
                // The card_no filter is given the CARD_ID column value of the second card, not its
                // CARD_NO.
                Assert.Equal(new[] { second }, OfReporter(page, "card_no", Site.Sql("SELECT CARD_ID FROM " + page[4] + " WHERE CARD_NO = '" + second + "'").ToString()));
                //他人上报的不列，请求里写的权限不算
                Assert.Equal("ok", Site.Value(Post(page[0], page[1], Patient("Submit", "ReportUserSysId", "O" + user)), "result"));
                // LoginUserPermision is sent as "10", but the reporter session set by OfReporter
                // still limits the result to the reporter's two cards.
                Assert.Equal(Sorted(first, second), Found(page[0], "SearchData", "LoginUserPermision", "10", "text_begin_date", Day, "text_end_date", Day));
                // The statistics-detail query returns only the submitted card. The
                // saved-not-submitted card is excluded.
                Assert.Equal(new[] { first }, Found(page[0], "SearchData", "pageType", page[3], "report_dept_id", "1003", "select_Type", "0", "reportUserSysId", user, "LoginUserId", user));
            }
        }

        [Fact]
        public void ComplaintAndOutPatientCardsAreEditedResubmittedAndVoided()
        {
            foreach (string[] page in PatientPages)
            {
                string saved = AddPatientCard(page, "SaveNotSubmit");
                //只修改内容时状态不变；保存未提交的卡片修改后提交：状态随之改变并记流程；已提交的不能再提交
                Assert.Equal("ok", Result(page[0], page[2], Patient("", "CARD_NO", saved, "patName", "张三丰")));
                Assert.Equal("张三丰", (string)Site.Rows(Post(page[0], "GetReportCardDataByCardNo", "cardNo", saved), "list").Single()["PAT_NAME"]);
                Assert.Equal(10m, State(page[4], "REPORT_CARD_STATE", saved));
                // CardState "2" submits the saved card, which moves it to state 2 and writes one
                // log row.
                Assert.Equal("ok", Result(page[0], page[2], Patient("2", "CARD_NO", saved)));
                Assert.Equal(2m, State(page[4], "REPORT_CARD_STATE", saved));
                Assert.Equal(1L, Logs(saved));
                // A second submit of an already-submitted card replies "notok" and adds no log
                // row.
                Assert.Equal("notok", Result(page[0], page[2], Patient("2", "CARD_NO", saved)));
                Assert.Equal(1L, Logs(saved));
                Assert.Equal("notok", Result(page[0], page[2], Patient("", "CARD_NO", "NONE")));

                // These pages take the card in "strCardId", not "cardId".
                Assert.Equal("ok", Result(page[0], "CancelData", "strCardId", saved));
                // The only card in this pass was cancelled, so the reporter's unfiltered query
                // returns nothing.
                Assert.Empty(OfReporter(page));
                Assert.Equal("notok", Result(page[0], "CancelData", "strCardId", "NONE"));
            }
        }

        #endregion

        [Fact]
        public void CardsSubmittedOnTheirPagesGoThroughTheReviewWorkflow()
        {
            string logistics = SubmitLogistics("Submit", 1);
            string complaint = AddPatientCard(PatientPages[0], "Submit");
            string outPatient = AddPatientCard(PatientPages[1], "Submit");
            foreach (string cardNo in new[] { logistics, complaint, outPatient })
            {
                // Runs the initial-examination step with the result "通过并完成" for each card, under
                // an admin identity with permission 10.
                Assert.Equal("ok", Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", signIn, "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10",
                    "fristExaminResult", "通过并完成", "div_DutyDeptment", "总务科;1003", "txtFirstExaminOption", "同意", "hidDeptName", "质控科", "hidDeptId", "1001",
                    "hidLoginUserName", "管理员", "UserSysId", "1"), "result"));
                // The review adds a second log row to the one written on submission.
                Assert.Equal(2L, Logs(cardNo));
            }
            // After the review, all three card kinds reach state 3.
            Assert.Equal(3m, LogisticsState(logistics));
            Assert.Equal(3m, State("COMPLAINT_EVENT", "REPORT_CARD_STATE", complaint));
            Assert.Equal(3m, State("OUT_PATIENT_BADEVENT", "REPORT_CARD_STATE", outPatient));

            //处理完毕的卡片按处理日期、责任科室查到
            Assert.Equal(new[] { logistics }, LogisticsDetail("select_Type", "1"));
            Assert.Equal(new[] { complaint }, OfReporter(PatientPages[0], "select_Type", "1", "text_begin_date", Day));
            Assert.Equal(new[] { outPatient }, Found("OutPatientBadEvent", "SearchData", "pageType", "CheckDetailData", "select_Type", "1", "LoginUserId", user));
        }

        #region 院外不良事件

        /// <summary>
        /// 按上报日期查询，只取事件名称为 name 的卡片
        /// </summary>
        private JToken[] OutSite(string name, params string[] fields)
        {
            // The search covers all cards. Keeping only rows whose EVENT_NAME equals this test's
            // unique name isolates them from other tests' cards.
            return JArray.Parse(Site.Value(Post("OutSiteHospitalAdverseEvent", "SearchOutAdverseEventData", fields), "list")).Where(r => (string)r["EVENT_NAME"] == name).ToArray();
        }

        private string AddOutSite(string name, string cardState)
        {
            // Out-of-site cards carry no reporter identity of this test, which is why they are
            // told apart by event name instead.
            Assert.Equal("ok", Result("OutSiteHospitalAdverseEvent", "AddOutAdverseData", "CardState", cardState, "eventName", name, "eventDate", Day + " 08:00:00",
                "eventPlaceName", "门口", "selBadResult", "轻伤", "Reporter", "路人甲", "ReportPhone", "123"));
            // Results come newest first, as the ordering checked by the first out-of-site test
            // shows, so First returns the card just added even when two share a name.
            return (string)OutSite(name, "text_begin_date", Day).First()["CARD_NO"];
        }

        [Fact]
        public void OutSiteCardsAreAddedLoadedAndFoundByReportDate()
        {
            string name = "事件" + Tag();
            string first = AddOutSite(name, "1");
            // An empty CardState is accepted as well.
            string second = AddOutSite(name, "");
            // The card number ends with today's date followed by four digits.
            Assert.Matches(Today + "\\d{4}$", first);
            Assert.NotEqual(first, second);
            // With the same report date, the card added later is listed first.
            Assert.Equal(new[] { second, first }, OutSite(name, "text_begin_date", Day, "text_end_date", Day).Select(r => (string)r["CARD_NO"]).ToArray());
            // A start date of tomorrow excludes cards reported today, and an end date of yesterday
            // does the same.
            Assert.Empty(OutSite(name, "text_begin_date", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
            Assert.Empty(OutSite(name, "text_end_date", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));

            JToken row = Site.Rows(Post("OutSiteHospitalAdverseEvent", "GetReportCardDataByCardNo", "CardNo", first), "list").Single();
            Assert.Equal("门口", (string)row["EVENT_PLACE_NAME"]);
            // REPORT_STATE holds the CardState sent on add, here "1".
            Assert.Equal("1", (string)row["REPORT_STATE"]);
        }

        [Fact]
        public void OutSiteCardsAreEditedChangeStateAndAreVoided()
        {
            string name = "事件" + Tag();
            string cardNo = AddOutSite(name, "1");
            // The modify call uses "CARD_NO", and the new place name can be read back through
            // OutSite.
            Assert.Equal("ok", Result("OutSiteHospitalAdverseEvent", "ModifyOutAdverseData", "CARD_NO", cardNo, "CardState", "2", "eventName", name, "eventPlaceName", "院门口"));
            Assert.Equal("院门口", (string)OutSite(name).Single()["EVENT_PLACE_NAME"]);
            Assert.Equal("notok", Result("OutSiteHospitalAdverseEvent", "ModifyOutAdverseData", "CARD_NO", "NONE", "eventName", name));

            // UpdateCardState changes only REPORT_STATE, here from 1 to 3.
            Assert.Equal("ok", Result("OutSiteHospitalAdverseEvent", "UpdateCardState", "CARD_NO", cardNo, "CARD_STATE", "3"));
            Assert.Equal("3", (string)OutSite(name).Single()["REPORT_STATE"]);
            Assert.Equal("notok", Result("OutSiteHospitalAdverseEvent", "UpdateCardState", "CARD_NO", "NONE", "CARD_STATE", "3"));

            Assert.Equal("ok", Result("OutSiteHospitalAdverseEvent", "CancelOutAdverseEventData", "str_cardNo", cardNo));
            // Cancelled cards drop out of the search, so nothing with this name remains.
            Assert.Empty(OutSite(name));
            Assert.Equal("notok", Result("OutSiteHospitalAdverseEvent", "CancelOutAdverseEventData", "str_cardNo", "NONE"));
        }

        #endregion

        #region 门诊读卡器的卡

        /// <summary>
        /// UserSysId "1" and WorkStationId 5 are the values the lock records as operator and
        /// workstation.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { DeptId = "1003", UserSysId = "1", WorkStationId = 5 };

        /// <summary>
        /// 新增一张正常的卡，卡号比已有的都大
        /// </summary>
        private decimal AddOutCard(string cardNo)
        {
            // Takes the next id after the largest one, or 1 when OUT_CARDS is empty. The card is
            // inserted with status 0.
            decimal id = Convert.ToDecimal(Site.Sql("SELECT COALESCE(MAX(OUT_CARD_ID), 0) + 1 FROM OUT_CARDS"));
            Site.Sql("INSERT INTO OUT_CARDS (OUT_CARD_ID, OUT_CARD_NO, CARD_TYPE, CARD_STATUS, SIGN_BANK_CARD_CODE) VALUES (" + id + ", '" + cardNo + "', 2, 0, 'B01')");
            return id;
        }

        [Fact]
        public void OutCardsAreLockedUnlockedVoidedAndReissued()
        {
            // A leading "9" plus the current ticks gives a unique number that the test expects
            // GetMaxOutCardNo to report as the largest.
            string cardNo = "9" + DateTime.Now.Ticks;
            decimal id = AddOutCard(cardNo);
            OutCardsBLL bll = new OutCardsBLL(data);
            Assert.Equal(cardNo, bll.GetMaxOutCardNo());

            //锁定记锁定人和工作站，解锁时清除；每次改状态记一条操作记录
            Assert.True(bll.ChangeCardStatus(id, (int)CardStatus.Lock));
            OutCards card = bll.GetOutCardModel(id);
            Assert.Equal(new object[] { 1, "1", 5 }, new object[] { card.CardStatus, card.LockOperatorId, card.LockWorkstationId });
            Assert.True(bll.ChangeCardStatus(id, (int)CardStatus.Normal));
            card = bll.GetOutCardModel(id);
            // Unlocking clears the operator to "" and the workstation to -1.
            Assert.Equal(new object[] { 0, "", -1 }, new object[] { card.CardStatus, card.LockOperatorId, card.LockWorkstationId });
            Assert.True(bll.ChangeCardStatus(id, (int)CardStatus.Delete));
            // Each entry reads LogType:CardStatus<OldCardStatus. Lock gives 1:1<0, unlock gives
            // 1:0<1 and delete gives 2:2<0, so both lock and unlock use log type 1.
            Assert.Equal(new[] { "1:1<0", "1:0<1", "2:2<0" }, new OutCardsLogBLL(data).GetModelList("OUT_CARD_ID = " + id)
                .Select(l => l.LogType + ":" + l.CardStatus + "<" + l.OldCardStatus).ToArray());

            //补卡换卡号；卡不存在时事务不提交
            card.OutCardNo = cardNo + "B";
            Transfer transfer = new Transfer();
            // With a Transfer, ChangeOutCard only queues its statements. The new number appears
            // after ExecuteAll returns true.
            Assert.True(new OutCardsBLL(transfer, data).ChangeOutCard(card));
            Assert.True(transfer.ExecuteAll());
            Assert.Equal(cardNo + "B", bll.GetOutCardModel(id).OutCardNo);
            transfer = new Transfer();
            // For a card id that does not exist, ChangeOutCard returns false, and ExecuteAll then
            // reports false as well.
            Assert.False(new OutCardsBLL(transfer, data).ChangeOutCard(new OutCards { OutCardId = -1 }));
            Assert.False(transfer.ExecuteAll());
        }

        [Fact]
        public void OutCardLogsAreAddedReadUpdatedAndDeleted()
        {
            decimal id = AddOutCard("8" + DateTime.Now.Ticks);
            OutCardsLogBLL bll = new OutCardsLogBLL(data);
            Assert.True(bll.Add(new OutCardsLog { OutCardId = id, OperatorId = "1", LogType = (int)LogType.锁定卡, CardStatus = 1, CreateTime = DateTime.Today }));
            Assert.True(bll.Add(new OutCardsLog { OutCardId = id, OperatorId = "1", LogType = (int)LogType.退卡, CardStatus = 3, CreateTime = DateTime.Today }));
            // The second log, 退卡, is stored with LOG_TYPE 3. The final listing shows its type as
            // 3.
            OutCardsLog log = bll.GetModel("OUT_CARD_ID = " + id + " AND LOG_TYPE = 3");
            Assert.Equal(DateTime.Today, log.CreateTime);
            log.OperatorId = "2";
            Assert.True(bll.Update(log));
            // Removes the 锁定卡 log (LOG_TYPE 1), which leaves only the updated type-3 row with
            // operator "2".
            Assert.True(bll.DeleteList("OUT_CARD_ID = " + id + " AND LOG_TYPE = 1"));
            Assert.Equal(new[] { "3:2" }, bll.GetModelList("OUT_CARD_ID = " + id).Select(l => l.LogType + ":" + l.OperatorId).ToArray());
            Assert.Equal(1, bll.GetList("OUT_CARD_ID = " + id).Tables[0].Rows.Count);
            // Deleting again matches no rows, and DeleteList returns false.
            Assert.False(bll.DeleteList("OUT_CARD_ID = " + id + " AND LOG_TYPE = 1"));
        }

        #endregion
    }
}
