/*
 * Drives the fall, fall-out-of-bed, catheter slippage, VTE and risk assessment handlers over HTTP
 * through Site.Post. AddNurseCard also calls MedicalNurseEventBLL directly against the database
 * set up in the static constructor. Replies are read in two ways: Json parses the "list" field as
 * a JSON array, and Rows turns a named element of an XML reply into JObjects, so search and load
 * results can both be compared by CARD_NO. Each instance gets fresh user and dept tags, so
 * searches see only its own cards. signIn is switched with Site.SignInAs to change the server-side
 * login, and each later call depends on which login is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.MedicalNurseEvent;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 跌倒坠床（FallEventNewAjax FEN、FallEventNewHSAjax FEH 及 BLYQ）、跌倒与VTE（FallEventAjax）、离床坠床（FallOutBedEventAjax）、
    /// 导管滑脱（CatheterSlippageAjax CS、CatheterSlippageHSAjax）报告卡，风险评估单（EvaluationSheetAjax）；FEN、CS 经 ProcessPageAjax 审核
    /// </summary>
    public class FallCatheterTests
    {
        static FallCatheterTests()
        {
            // A static constructor runs once, before the first instance, so the data layer used by
            // AddNurseCard already points at the test database.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Each test starts with the default sign-in and may replace it mid-test.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人、科室，查询只看到本测试的卡片
        private readonly string user = "U" + Tag();
        /// <summary>
        /// A unique department lets department-scoped searches return only this test's cards.
        /// </summary>
        private readonly string dept = "D" + Tag();
        private readonly string today = DateTime.Today.ToString("yyyy-MM-dd");

        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string page, string para, params string[] fields)
        {
            return Site.Post(page, para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// 上报返回 ok,卡号：取卡号
        /// </summary>
        private string Add(string page, string para, params string[] fields)
        {
            // Unlike the export tests, only the "ok,number" shape is accepted here; the number is
            // everything after the first three characters.
            string result = Result(page, para, fields);
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        private JArray Json(string page, string para, params string[] fields)
        {
            // Expects the reply's "list" field to hold a JSON array; every search in this class is
            // read this way.
            return JArray.Parse(Site.Value(Post(page, para, fields), "list"));
        }

        /// <summary>
        /// 返回中某个表的行；没有这个表（result 为 0）时为空
        /// </summary>
        private static JArray Rows(string reply, string name)
        {
            // The reply is XML whose root holds one element per table, each with "row" children.
            JArray rows = new JArray();
            System.Xml.Linq.XElement table = System.Xml.Linq.XDocument.Parse(reply).Root.Element(name);
            // A missing table element yields an empty enumeration, so callers can assert Empty
            // instead of handling null.
            foreach (System.Xml.Linq.XElement row in table == null ? Enumerable.Empty<System.Xml.Linq.XElement>() : table.Elements("row"))
            {
                // Every child element becomes a string property named after the element, so
                // numbers come back as text, such as "4" or "45".
                rows.Add(new JObject(row.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value))));
            }
            return rows;
        }

        private static string[] CardNos(JArray rows)
        {
            // A row without CARD_NO maps to null rather than throwing.
            return rows.Select(r => (string)r["CARD_NO"]).ToArray();
        }

        /// <summary>
        /// 质管办初审分配相关部门：卡片由 2 变为 4
        /// </summary>
        private string Examine(string cardNo)
        {
            // Returns the result rather than asserting it, so callers choose what to expect.
            return Result("ProcessPageAjax.aspx", "AddProcessData", "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10", "fristExaminResult", "相关部门处理",
                "div_tHeadDeptmentLs", "护理部;1002", "IsCollaboration", "1", "txtRequireDate", DateTime.Today.AddDays(7).ToString("yyyy-MM-dd"),
                "txtFirstExaminOption", "请护理部处理", "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1");
        }

        #region 跌倒坠床（FEN）、导管滑脱（CS）

        private string[] Reporter(params string[] fields)
        {
            // The common reporter fields come first, and the caller's pairs are appended after
            // them.
            return new[] { "ReportDate", today + " 10:00:00", "ReportDeptCode", "1003", "ReportDeptName", "内科", "ReportUserSysId", user, "ReportUserName", "护士甲" }.Concat(fields).ToArray();
        }

        [Theory]
        [InlineData("FallEventNewAjax.aspx", "FEN", "FallPlace", "FALL_PLACE")]
        [InlineData("CatheterSlippageAjax.aspx", "CS", "SlipName", "SLIP_NAME")]
        public void CardsAreSubmittedFoundEditedReviewedAndVoided(string page, string prefix, string field, string column)
        {
            // Both cards are submitted under the default sign-in with user as reporter; reportType
            // "2" is sent with each.
            string first = Add(page, "AddData", Reporter("patName", "张三", field, "病房", "reportType", "2"));
            string second = Add(page, "AddData", Reporter("patName", "李四", field, "病房", "reportType", "2"));
            // Card numbers start with the page prefix followed by today as yyyyMMdd.
            Assert.StartsWith(prefix + DateTime.Today.ToString("yyyyMMdd"), first);
            // Submitting also writes a processing log row with CARD_TYPE 0 for the card.
            Assert.Equal("提交不良事件处理单，请质管办初审", Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + first + "'"));

            //本人（权限0）按上报日期查询，新卡在前；院感环安护理（权限7）的屏蔽查询按上报科室：权限、本人、科室取服务器上的登录用户
            string[] mine = { "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "LoginUserId", user };
            // From here, searches run as user with permission 0, and the server applies that login
            // rather than the fields in the request.
            signIn = Site.SignInAs(user, "0", "D" + user);
            Assert.Equal(new[] { second, first }, CardNos(Json(page, "SearchData", mine)));
            // A range in 1900 matches nothing, so the date filter is really applied.
            Assert.Empty(Json(page, "SearchData", "text_begin_date", "1900-01-01", "text_end_date", "1900-01-02", "hidPermissionId", "0", "LoginUserId", user));
            //他人上报的不列，请求里写的权限不算
            Add(page, "AddData", new[] { "ReportDate", today + " 10:00:00", "ReportDeptCode", "1003", "ReportUserSysId", "O" + user, "patName", "王五", field, "病房", "reportType", "2" });
            // The request claims permission 10, but the login's permission 0 still limits the list
            // to user's own two cards.
            Assert.Equal(new[] { second, first }, CardNos(Json(page, "SearchData", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "10")));
            // A permission-7 login in dept 1003 sees cards by reporting department, so first,
            // reported from 1003, shows up in both searches.
            signIn = Site.SignInAs("P" + user, "7", "1003");
            Assert.Contains(first, CardNos(Json(page, "SearchData", "hidPermissionId", "7", "hidDeptCode", "1003")));
            Assert.Contains(first, CardNos(Json(page, "SearchDataPy", "hidPermissionId", "7", "hidDeptCode", "1003")));
            // Switches back to user so the edits and voids below run as the reporter.
            signIn = Site.SignInAs(user, "0", "D" + user);

            // The update resends all reporter fields together with the changed values.
            Assert.Equal("ok", Result(page, "UpdateData", Reporter("cardNo", first, "patName", "张三丰", field, "卫生间", "reportType", "2")));
            JObject card = (JObject)Rows(Post(page, "GetDataByCardNo", "cardNo", first), "list").Single();
            Assert.Equal("张三丰", (string)card["PAT_NAME"]);
            Assert.Equal("卫生间", (string)card[column]);
            // Updating a card number that does not exist returns "notok".
            Assert.Equal("notok", Result(page, "UpdateData", Reporter("cardNo", prefix + "-none", "reportType", "2")));

            Assert.Equal("ok", Examine(first));
            // After the initial review the card state reads "4".
            Assert.Equal("4", (string)Rows(Post(page, "GetDataByCardNo", "cardNo", first), "list").Single()["REPORT_CARD_STATE"]);

            Assert.Equal("ok", Result(page, "CancelData", "cardNo", second));
            // The voided card disappears from search, and loading it by number returns no rows.
            Assert.Equal(new[] { first }, CardNos(Json(page, "SearchData", mine)));
            Assert.Empty(Rows(Post(page, "GetDataByCardNo", "cardNo", second), "list"));
            // Voiding a card number that does not exist returns "notok".
            Assert.Equal("notok", Result(page, "CancelData", "cardNo", prefix + "-none"));
        }

        [Fact]
        public void CatheterCardsKeepTrackRecordsOnlyWhenReportedWithTracking()
        {
            // tableObjectlength gives the number of indexed rows. Row 1 has only its text, without
            // a time or name, and is still stored.
            string[] track = { "reportType", "1", "tableObjectlength", "2", "TrackRecordDateTime0", today + " 11:00", "TrackRecordTextarea0", "电话随访一次", "TrackRecordName0", "护士甲", "TrackRecordTextarea1", "电话随访二次" };
            string tracked = Add("CatheterSlippageAjax.aspx", "AddData", Reporter(track));
            // With reportType "2" the posted row is ignored, so no track records are kept.
            string later = Add("CatheterSlippageAjax.aspx", "AddData", Reporter("reportType", "2", "tableObjectlength", "1", "TrackRecordTextarea0", "补录不记跟踪"));

            string reply = Post("CatheterSlippageAjax.aspx", "GetDataByCardNo", "cardNo", tracked);
            // resultNurse is "1" when the card has track records and "0" when it has none.
            Assert.Equal("1", Site.Value(reply, "resultNurse"));
            Assert.Equal(new[] { "电话随访一次", "电话随访二次" }, Rows(reply, "listNurse").Select(r => (string)r["REMARK_CONTENT"]));
            Assert.Equal("0", Site.Value(Post("CatheterSlippageAjax.aspx", "GetDataByCardNo", "cardNo", later), "resultNurse"));

            //修改时追加页面上新的追踪记录
            Assert.Equal("ok", Result("CatheterSlippageAjax.aspx", "UpdateData", Reporter("cardNo", tracked, "reportType", "1", "tableObjectlength", "1", "TrackRecordTextarea0", "电话随访三次")));
            // The update adds its one new row to the two existing ones, giving 3, instead of
            // replacing them.
            Assert.Equal(3, Rows(Post("CatheterSlippageAjax.aspx", "GetDataByCardNo", "cardNo", tracked), "listNurse").Count);
        }

        [Fact]
        public void FiveHospitalFallCardsAreAddedLoadedAndEditedWithoutAProcessLog()
        {
            // This variant takes its own field set and does not need reporter fields.
            string cardNo = Add("FallEventNewAjax.aspx", "AddDataWuYuan", "patName", "赵六", "fallsNumber", "1", "walkAssistance", "拐杖", "ReportDate", today);
            Assert.StartsWith("FEN", cardNo);
            // Site.Sql returns null when no row matches, which shows this variant writes no
            // processing log.
            Assert.Null(Site.Sql("SELECT CARD_NO FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "'"));
            Assert.Equal("ok", Result("FallEventNewAjax.aspx", "UpdateDataWuYuan", "cardNo", cardNo, "patName", "赵六", "walkAssistance", "轮椅"));
            string reply = Post("FallEventNewAjax.aspx", "GetDataByCardNoWuYuan", "cardNo", cardNo);
            // The WuYuan load reports "1" when the card is found and "0" for an unknown number.
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Equal("轮椅", (string)Rows(reply, "list").Single()["WALK_ASSISTANCE"]);
            Assert.Equal("0", Site.Value(Post("FallEventNewAjax.aspx", "GetDataByCardNoWuYuan", "cardNo", "FEN-none"), "result"));
        }

        #endregion

        #region 护理卡片的跌倒、坠床子表单，VTE

        /// <summary>
        /// 护理不良事件卡片（上报人 user）指向子表单 childCardNo
        /// </summary>
        private void AddNurseCard(string childCardNo)
        {
            // The collections are set to empty lists rather than left null, so the BLL has no
            // child rows to store. NURSE_EVENT_CHILD_CARD_NO links this nursing card to the child
            // form.
            MEDICAL_ADVERSE_EVENT model = new MEDICAL_ADVERSE_EVENT
            {
                PAGE_TYPE = 2, REPORT_CARD_STATE = 2, PAT_NAME = "钱七", NURSE_EVENT_CHILD_CARD_NO = childCardNo, EVENT_TYPE_PARENT_ID = 1,
                REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = "内科", REPORTER = "护士甲", REPORT_USER_SYS_ID = user,
                EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE>(), EVENT_CASES = new List<MEDICAL_EVENT_CASE>(), EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>(),
                TRACK_RECORD = new List<NURSE_TRACK_REMARK>(), GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS>()
            };
            Transfer transfer = new Transfer();
            // Runs as hospital 1, dept 1003, user sys id 1, but REPORT_USER_SYS_ID on the model is
            // user, which is the field child-form searches use.
            Assert.True(new MedicalNurseEventBLL(transfer, new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" }).AddMedicalAdverseEventDataAndChildDatas(model, "", ""));
            // ExecuteAll runs on the same Transfer after the add, and both must return true.
            Assert.True(transfer.ExecuteAll());
        }

        /// <summary>
        /// 跌倒、坠床子表单按所属护理卡片的上报人查询：eventType 1 跌倒，其他为坠床
        /// </summary>
        private JArray SearchChildForms(string eventType)
        {
            // hidLoginUserSysId is sent, but the tests below show that the server uses the login's
            // own id.
            return Json("FallEventAjax.aspx", "SearchEventData", "eventType", eventType, "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "hidLoginUserSysId", user);
        }

        [Fact]
        public void FallFormsOfNursingCardsAreSubmittedFoundEditedAndVoided()
        {
            // The fall form is submitted under user's login, but it has no reporter until a
            // nursing card points at it.
            signIn = Site.SignInAs(user, "0", dept);
            string cardNo = Add("FallEventAjax.aspx", "AddFallEventData", "GroundSituation", "湿滑", "FallCost", "3", "InjuryLevel", "轻度");
            Assert.StartsWith("fallEvent" + DateTime.Today.ToString("yyyyMMdd"), cardNo);
            // Before a nursing card links it, the form is not found by reporter.
            Assert.Empty(SearchChildForms("1"));
            AddNurseCard(cardNo);
            //请求里写的他人ID不算
            signIn = Site.SignInAs("O" + user, "0", "D" + user);
            // Another login finds nothing, even though the request still names user.
            Assert.Empty(SearchChildForms("1"));
            signIn = Site.SignInAs(user, "0", dept);
            JObject row = (JObject)SearchChildForms("1").Single();
            Assert.Equal(cardNo, (string)row["CARD_NO"]);
            Assert.Equal("钱七", (string)row["PAT_NAME"]);
            // eventType "2" covers the fall-out-of-bed forms, so a fall form is not listed there.
            Assert.Empty(SearchChildForms("2"));

            Assert.Equal("ok", Result("FallEventAjax.aspx", "UpdateFallEventData", "CARD_NO", cardNo, "GroundSituation", "干燥", "InjuryLevel", "中度"));
            JObject card = (JObject)Rows(Post("FallEventAjax.aspx", "GetFallEventDataByCardNo", "CARD_NO", cardNo), "list").Single();
            Assert.Equal("干燥", (string)card["GROUND_SITUATION"]);
            Assert.Equal("中度", (string)card["INJURYLEVEL"]);
            // Updating a card number that does not exist returns "notok".
            Assert.Equal("notok", Result("FallEventAjax.aspx", "UpdateFallEventData", "CARD_NO", "fallEvent-none"));

            // This cancel takes the number in str_cardNo, unlike the cardNo field used by the
            // other pages.
            Assert.Equal("ok", Result("FallEventAjax.aspx", "CancelEventData", "str_cardNo", cardNo));
            Assert.Empty(SearchChildForms("1"));
            Assert.Empty(Rows(Post("FallEventAjax.aspx", "GetFallEventDataByCardNo", "CARD_NO", cardNo), "list"));
        }

        [Fact]
        public void FallOutOfBedFormsAreNumberedBySerialFoundAndEdited()
        {
            string cardNo = Add("FallOutBedEventAjax.aspx", "AddData", "SickbedBrake", "是", "FallScore", "3", "InjuryLevel", "无");
            //卡号：日期时间 + 当天的4位流水号
            Assert.Matches("^" + DateTime.Today.ToString("yyyyMMdd") + "[0-9]{6}[0-9]{4}$", cardNo);
            // This search takes only a date range, with no permission or login id.
            Assert.Contains(cardNo, CardNos(Json("FallOutBedEventAjax.aspx", "SearchData", "text_begin_date", today, "text_end_date", today)));
            AddNurseCard(cardNo);
            // Once linked to a nursing card by user, the form appears under eventType "2", and it
            // is the only one found.
            Assert.Equal(new[] { cardNo }, CardNos(SearchChildForms("2")));

            Assert.Equal("ok", Result("FallOutBedEventAjax.aspx", "UpdateData", "cardNo", cardNo, "SickbedBrake", "否", "InjuryLevel", "轻度", "FallScoreHadTotal", "45"));
            string reply = Post("FallOutBedEventAjax.aspx", "GetDataByCardNo", "cardNo", cardNo);
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Equal("否", (string)Rows(reply, "list").Single()["SICKBED_BRAKE"]);
            Assert.Equal("45", (string)Rows(reply, "list").Single()["FALL_SCORE_HAD_TOTAL"]);
            Assert.Equal("notok", Result("FallOutBedEventAjax.aspx", "UpdateData", "cardNo", "none"));
            // An unknown number gives result "0" on load and "notok" on update.
            Assert.Equal("0", Site.Value(Post("FallOutBedEventAjax.aspx", "GetDataByCardNo", "cardNo", "none"), "result"));
        }

        [Fact]
        public void VteCardsAreSubmittedFoundEditedAndVoided()
        {
            // reportName carries the unique dept, which is what SearchVteEventData filters on
            // through ReportDeptName.
            string cardNo = Add("FallEventAjax.aspx", "AddVteEventData", "patName", "孙八", "patInHosCode", "Z1", "vteDate", today, "report", "护士甲", "reportName", dept);
            Assert.StartsWith("vteEvent", cardNo);
            string[] search = { "text_begin_date", today, "text_end_date", today, "ReportDeptName", dept };
            Assert.Equal(new[] { cardNo }, CardNos(Json("FallEventAjax.aspx", "SearchVteEventData", search)));
            // With only an end date in 1900, nothing matches.
            Assert.Empty(Json("FallEventAjax.aspx", "SearchVteEventData", "text_end_date", "1900-01-01", "ReportDeptName", dept));

            Assert.Equal("ok", Result("FallEventAjax.aspx", "UpdateVteEventDataCardNo", "CARD_NO", cardNo, "patName", "孙八", "thrombosis", "下肢深静脉", "reportName", dept));
            Assert.Equal("下肢深静脉", (string)Rows(Post("FallEventAjax.aspx", "GetVteDataByCardNo", "CARD_NO", cardNo), "list").Single()["THROMBOSIS"]);

            Assert.Equal("ok", Result("FallEventAjax.aspx", "CancelVteEventData", "str_cardNo", cardNo));
            Assert.Empty(Json("FallEventAjax.aspx", "SearchVteEventData", search));
            // Voiding a VTE number that does not exist returns "notok".
            Assert.Equal("notok", Result("FallEventAjax.aspx", "CancelVteEventData", "str_cardNo", "vteEvent-none"));
        }

        #endregion

        #region HS版跌倒坠床（FEH）及 BLYQ，HS版导管滑脱

        [Theory]
        [InlineData("FallEventNewHSAjax.aspx", "FEH", "FallPlace", "FALL_PLACE")]
        [InlineData("CatheterSlippageHSAjax.aspx", "ModuleTongYongGeWei", "PipingType", "PIPING_TYPE")]
        public void HsCardsAreFoundByTheReportingDepartment(string page, string prefix, string field, string column)
        {
            // The reporting department is the unique dept, which the ward search filters on;
            // HappenTime is set an hour before ReportDate.
            string[] reporter = { "ReportDate", today + " 10:00:00", "HappenTime", today + " 09:00:00", "ReportDeptCode", dept, "ReportDeptName", "内科", "ReportUserSysId", user };
            string first = Add(page, "AddData", reporter.Concat(new[] { "patName", "张三", field, "病房" }).ToArray());
            string second = Add(page, "AddData", reporter.Concat(new[] { "patName", "李四", field, "病房" }).ToArray());
            Assert.StartsWith(prefix + DateTime.Today.ToString("yyyyMMdd"), first);

            //病区（权限0）只看上报科室的卡片，护理部（权限2、9、10、11）看全部
            string[] ward = { "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "hidDeptCode", dept };
            signIn = Site.SignInAs(user, "0", dept);
            // Permission 0 in the card's own department lists both cards, newest first.
            Assert.Equal(new[] { second, first }, CardNos(Json(page, "SearchData", ward)));
            signIn = Site.SignInAs("X" + user, "0", dept + "X");
            // A login in another department sees none of these cards.
            Assert.Empty(Json(page, "SearchData", "hidPermissionId", "0", "hidDeptCode", dept + "X"));
            // Claiming permission 10 in the request does not widen a permission-0 login's results.
            Assert.Empty(Json(page, "SearchData", "text_begin_date", today, "hidPermissionId", "10", "hidDeptCode", dept));
            signIn = Site.SignIn();
            // The default sign-in, asked with permission 10, lists cards from every department,
            // first among them.
            Assert.Contains(first, CardNos(Json(page, "SearchData", "text_begin_date", today, "hidPermissionId", "10")));
            signIn = Site.SignInAs(user, "0", dept);

            Assert.Equal("ok", Result(page, "UpdateData", reporter.Concat(new[] { "cardNo", first, "patName", "张三丰", field, "卫生间" }).ToArray()));
            JObject card = (JObject)Rows(Post(page, "GetDataByCardNo", "cardNo", first), "list").Single();
            Assert.Equal("张三丰", (string)card["PAT_NAME"]);
            Assert.Equal("卫生间", (string)card[column]);

            Assert.Equal("ok", Result(page, "CancelData", "cardNo", second));
            Assert.Equal(new[] { first }, CardNos(Json(page, "SearchData", ward)));
            // A voided card loads with result "0".
            Assert.Equal("0", Site.Value(Post(page, "GetDataByCardNo", "cardNo", second), "result"));
        }

        [Fact]
        public void BlyqFormsShareTheHsFallCardNumbers()
        {
            // The BLYQ form is numbered with the FEH prefix.
            string cardNo = Add("FallEventNewHSAjax.aspx", "AddDataBLYQ", "patName", "周九", "HappenEventCompany", "家属", "pendantT", "36.5");
            Assert.StartsWith("FEH", cardNo);
            JObject form = (JObject)Rows(Post("FallEventNewHSAjax.aspx", "GetBlyqByCardNo", "cardNo", cardNo), "list").Single();
            Assert.Equal("家属", (string)form["HAPPEN_EVENT_COMPANY"]);
            Assert.Equal("ok", Result("FallEventNewHSAjax.aspx", "UpdateBlyqData", "cardNo", cardNo, "patName", "周九", "pendantT", "37.2"));
            Assert.Equal("37.2", (string)Rows(Post("FallEventNewHSAjax.aspx", "GetBlyqByCardNo", "cardNo", cardNo), "list").Single()["PENDANT_T"]);
            // An unknown number loads with result "0".
            Assert.Equal("0", Site.Value(Post("FallEventNewHSAjax.aspx", "GetBlyqByCardNo", "cardNo", "FEH-none"), "result"));
        }

        [Fact]
        public void HsCatheterCardsAreExportedByDepartmentNameAndVoidedFromThePressureInjuryForm()
        {
            //登录科室（名称同科室ID）取服务器上的登录用户
            string deptName = dept;
            // The department name is set equal to the department id, so the name filter below
            // matches only this card.
            string cardNo = Add("CatheterSlippageHSAjax.aspx", "AddData", "patName", "吴十", "ReportDate", today + " 10:00:00", "ReportDeptName", deptName, "ReportDeptCode", dept);
            signIn = Site.SignInAs(user, "0", dept);
            //病区导出只看本科室名称的卡片；护理模式3只导出 PelvoZa 版
            Assert.Equal(new[] { cardNo }, CardNos(Json("CatheterSlippageHSAjax.aspx", "SearchDataList", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "deptName", deptName)));
            // With NurseModel 3 the export returns no rows, even though the card matches the
            // department name.
            Assert.Empty(Json("CatheterSlippageHSAjax.aspx", "SearchDataList", "hidPermissionId", "0", "deptName", deptName, "NurseModel", "3"));
            // The card is voided through the pressure-injury cancel method, and it then drops out
            // of the export list.
            Assert.Equal("ok", Result("CatheterSlippageHSAjax.aspx", "CancelDataPressureSkinInjuryCardNO", "cardNo", cardNo));
            Assert.Empty(Json("CatheterSlippageHSAjax.aspx", "SearchDataList", "hidPermissionId", "0", "deptName", deptName));
            // An unknown number returns "notok".
            Assert.Equal("notok", Result("CatheterSlippageHSAjax.aspx", "CancelDataPressureSkinInjuryCardNO", "cardNo", "none"));
        }

        #endregion

        #region 风险评估单

        private JArray HighRiskOf(string patInHosCode)
        {
            // Filters the high-risk list, which is shared by all patients, down to one patient;
            // the result is empty when that patient is not high risk.
            return new JArray(Json("EvaluationSheetAjax.aspx", "GetHighAssessPeople").Where(r => (string)r["PAT_IN_HOS_CODE"] == patInHosCode));
        }

        [Fact]
        public void FallAssessmentsAreSavedOncePerPatientLoadedAndRescored()
        {
            string patient = "Z" + Tag();
            string[] sheet = { "patInHosCode", patient, "patName", "张三", "patDept", "内科", "bedNo", "12", "reportDate", today };
            // FallEventAssessNum gives the number of indexed score rows: 2 yesterday and 5 today.
            // A successful save replies "ok," plus the patient code.
            Assert.Equal("ok," + patient, Result("EvaluationSheetAjax.aspx", "SaveFallEventAssessData", sheet.Concat(new[] { "FallEventAssessNum", "2",
                "Age0", "1", "TotalScore0", "2", "ScoreDate0", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "Age1", "1", "FallHistory1", "1", "TotalScore1", "5", "ScoreDate1", today }).ToArray()));
            //每个住院患者一张评估单
            Assert.Equal("notok", Result("EvaluationSheetAjax.aspx", "SaveFallEventAssessData", sheet.Concat(new[] { "FallEventAssessNum", "0" }).ToArray()));

            string reply = Post("EvaluationSheetAjax.aspx", "GetFallEventAssessData", "patInHosCode", patient);
            Assert.Equal("12", (string)Rows(reply, "list").Single()["BED_NO"]);
            // The child rows come back in score-date order: 2, then 5.
            Assert.Equal(new[] { "2", "5" }, Rows(reply, "list_child").Select(r => (string)r["TOTAL_SCORE"]));
            // An unknown patient code gives result "0".
            Assert.Equal("0", Site.Value(Post("EvaluationSheetAjax.aspx", "GetFallEventAssessData", "patInHosCode", "0"), "result"));

            //最近一次评分不低于4分为高危
            Assert.Equal("5", (string)HighRiskOf(patient).Single()["SCORE"]);
            // The modify replaces the child rows with the single score 3; the load shows only "3"
            // and the patient leaves the high-risk list.
            Assert.Equal("ok", Result("EvaluationSheetAjax.aspx", "ModifyFallEventAssessData", "patInHosCode", patient, "bedNo", "13", "FallEventAssessNum", "1", "TotalScore0", "3", "ScoreDate0", today));
            reply = Post("EvaluationSheetAjax.aspx", "GetFallEventAssessData", "patInHosCode", patient);
            Assert.Equal("13", (string)Rows(reply, "list").Single()["BED_NO"]);
            Assert.Equal(new[] { "3" }, Rows(reply, "list_child").Select(r => (string)r["TOTAL_SCORE"]));
            Assert.Empty(HighRiskOf(patient));
            // Modifying an unknown patient returns "notok".
            Assert.Equal("notok", Result("EvaluationSheetAjax.aspx", "ModifyFallEventAssessData", "patInHosCode", "Z-none", "FallEventAssessNum", "0"));
        }

        [Fact]
        public void CatheterAssessmentsAreNumberedLoadedAndRescored()
        {
            string patient = "Z" + Tag();
            // ts gives the number of indexed rows; one row with score 13 is saved.
            Assert.Equal("ok", Result("EvaluationSheetAjax.aspx", "SaveCatheterAssess", "patInHosCode", patient, "patName", "李四", "PatdeptName", "外科", "bedNo", "3",
                "ts", "1", "OneLine0", today + " 08:00", "TwoLine0", "3", "EighteenLine0", "3", "score0", "13"));
            string next = "Z" + Tag();
            // A second sheet with no rows is saved, to check that sheet numbers follow one
            // another.
            Assert.Equal("ok", Result("EvaluationSheetAjax.aspx", "SaveCatheterAssess", "patInHosCode", next, "patName", "王五", "ts", "0"));

            // The key here is patInhosCode, with a lowercase h, unlike the other assessment calls.
            string reply = Post("EvaluationSheetAjax.aspx", "SelectCatheterAssess", "patInhosCode", patient);
            JObject sheet = (JObject)Rows(reply, "list").Single();
            Assert.Equal("外科", (string)sheet["DEPT_NAME"]);
            // The next sheet's CARD_ID must be exactly one more than this sheet's, for example 41
            // and then 42.
            Assert.Equal(Convert.ToDecimal((string)sheet["CARD_ID"]) + 1, Convert.ToDecimal((string)Rows(Post("EvaluationSheetAjax.aspx", "SelectCatheterAssess", "patInhosCode", next), "list").Single()["CARD_ID"]));
            JObject assess = (JObject)Rows(reply, "list_child").Single();
            // The value 3 sent as TwoLine0 comes back in TRACHEA_CANNULA.
            Assert.Equal("3", (string)assess["TRACHEA_CANNULA"]);
            Assert.Equal(patient, (string)assess["PAT_IN_HOS_CODE"]);
            // An unknown patient gives result "0".
            Assert.Equal("0", Site.Value(Post("EvaluationSheetAjax.aspx", "SelectCatheterAssess", "patInhosCode", "Z-none"), "result"));

            //最近一次评估不低于12分为高危
            Assert.Equal("管路滑脱", (string)HighRiskOf(patient).Single()["ASSESS_TYPE"]);
            // Updating with one row scored 8 replaces the saved assessment, and the patient leaves
            // the high-risk list.
            Assert.Equal("ok", Result("EvaluationSheetAjax.aspx", "UpdateCatheterAssess", "patInHosCode", patient, "patName", "李四", "bedNo", "5", "ts", "1", "score0", "8"));
            Assert.Equal("8", (string)Rows(Post("EvaluationSheetAjax.aspx", "SelectCatheterAssess", "patInhosCode", patient), "list_child").Single()["SCORE"]);
            Assert.Empty(HighRiskOf(patient));
            // An update that names no patient returns "notok".
            Assert.Equal("notok", Result("EvaluationSheetAjax.aspx", "UpdateCatheterAssess", "ts", "0"));
        }

        #endregion
    }
}
