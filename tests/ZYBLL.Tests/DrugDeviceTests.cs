/*
 * Runs end-to-end checks against the drug use event, drug abuse survey, drug abuse list and
 * suspicious device pages. Each test adds cards through an ajax action, then reads them back by
 * card number, searches, edits and voids them, checking both the page replies and direct SQL
 * reads. Every page call goes through Post, which sends the current signIn value, so reassigning
 * signIn changes the server-side user for every later call in that test. The per-instance user,
 * dept and day fields keep each test's cards apart, since xUnit builds a new instance for each
 * test. The device tests also drive the review step on ProcessPageAjax.aspx and call the BLL Print
 * methods directly, one of them by reflection.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// DrugUseEventHSAjax.aspx、DrugAbuseSurveyNewAjax.aspx、DrugAbuseSurveyListAjax.aspx：用药不良事件（HS版）、吸毒报表新修订、药物滥用登记表；
    /// SusMedInsBadEvtAjax.aspx、SusMedInsBadEvtNewAjax.aspx：可疑医疗器械（及卫生材料）不良事件卡片，经 ProcessPageAjax.aspx 审核；
    /// 上报、按卡号读取、查询、修改、作废，器械卡片的统计查询、讨论记录和器械目录联想
    /// </summary>
    public class DrugDeviceTests
    {
        /// <summary>
        /// Starts as the default login. Tests reassign it through Site.SignInAs before searches
        /// whose results depend on the server-side permission and department, and that login then
        /// holds for the rest of the test.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人、科室和日期，查询只看到本测试的卡片
        private readonly string user = "U" + Tag();
        private readonly string dept = "D" + Tag();
        /// <summary>
        /// Adds 0 to 35999 days to the base date, so the report date lies far in the past and
        /// date-range searches only see this instance's cards unless two instances draw the same
        /// day. Seeding from a Guid hash keeps instances created in the same tick from sharing a
        /// seed. For example, Next returning 365 gives the base date plus one year.
        /// </summary>
        private readonly DateTime day = new DateTime(1901, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(36000));

        /// <summary>
        /// Computed once per run. Generated card numbers are checked to end with this yyyyMMdd text
        /// followed by four digits.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        private static string Tag()
        {
            // The "N" format is 32 hex digits without hyphens, so this keeps the first 10. It is
            // lower-case, which the device dictionary test relies on when it upper-cases it.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string page, string para, params string[] fields)
        {
            // The page is a base name, so "DrugUseEventHS" is posted to "DrugUseEventHSAjax.aspx".
            // The para value names the server action, and fields are alternating name/value pairs.
            return Site.Post(page + "Ajax.aspx", para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            // In these tests the result is "ok,<card>" after an add, "ok" or "notok" after an edit
            // or void, and "0" when a lookup finds no card.
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// SearchData 返回的 list（JSON）中 column 列的值，排序后
        /// </summary>
        private string[] Found(string page, string column, params string[] fields)
        {
            // Always runs the SearchData action and reads the JSON array under "list". Sorting
            // makes the comparison independent of the server's row order, and Sorted builds the
            // expected side the same way.
            return JArray.Parse(Site.Value(Post(page, "SearchData", fields), "list")).Select(r => (string)r[column]).OrderBy(c => c).ToArray();
        }

        private static string[] Sorted(params string[] cardNos)
        {
            return cardNos.OrderBy(c => c).ToArray();
        }

        private static string CardNo(string result)
        {
            // Fails the test unless the add succeeded, then drops the three characters of "ok,":
            // "ok,ABC" yields "ABC".
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        private static object Sql(string sql)
        {
            // Used both for scalar reads (COUNT, a single column) and for inserts whose return
            // value is ignored.
            return Site.Sql(sql);
        }

        #region 用药不良事件（HS版）

        private string AddDrugUse(string patName)
        {
            // The report date is this instance's day at 10:00, and the dept and user are this
            // instance's own, which the date and dept searches below depend on. GiveDrugError "1"
            // is read back as GIVE_DRUG_ERROR.
            return CardNo(Result("DrugUseEventHS", "AddData", "patName", patName, "patInHosCode", "Z001", "DiagnoseName", "肺炎", "GiveDrugError", "1",
                "ReportDate", day.ToString("yyyy-MM-dd 10:00:00"), "ReportDeptCode", dept, "ReportDeptName", "内科", "ReportUserSysId", user));
        }

        private JArray DrugUse(string cardNo)
        {
            // Returns the rows under "list"; callers use Single() because one card number maps to
            // one row.
            return Site.Rows(Post("DrugUseEventHS", "GetDataByCardNo", "cardNo", cardNo), "list");
        }

        [Fact]
        public void DrugUseCardsAreNumberedLoadedAndFoundByDateAndDept()
        {
            string first = AddDrugUse("张三");
            string second = AddDrugUse("李四");
            // The pattern is anchored only at the end, so just the date-plus-four-digit tail is
            // checked.
            Assert.Matches(Today + "\\d{4}$", first);
            Assert.NotEqual(first, second);
            Assert.Equal("1", (string)DrugUse(first).Single()["GIVE_DRUG_ERROR"]);
            // An unknown card number answers with result "0" instead of an empty list.
            Assert.Equal("0", Result("DrugUseEventHS", "GetDataByCardNo", "cardNo", "NONE"));

            //临床用户（1）只查本科室上报的，管理者（2、9、10、11）不限科室；按上报日期
            string date = day.ToString("yyyy-MM-dd");
            //权限、科室取服务器上的登录用户
            signIn = Site.SignInAs(user, "1", dept);
            // A clinical user signed in to the card's dept finds both cards of that day.
            Assert.Equal(Sorted(first, second), Found("DrugUseEventHS", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "1", "hidDeptCode", dept));
            // Only a begin date of the next day is given, with no end date, and nothing is found.
            Assert.Empty(Found("DrugUseEventHS", "CARD_NO", "text_begin_date", day.AddDays(1).ToString("yyyy-MM-dd"), "hidPermissionId", "1", "hidDeptCode", dept));
            signIn = Site.SignInAs("X" + user, "1", "1003");
            // A clinical user of another dept (1003) sees neither card, even though they share the
            // day.
            Assert.Empty(Found("DrugUseEventHS", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "1", "hidDeptCode", "1003"));
            // Still signed in as the 1003 clinical user: posting manager permission 2 with the
            // card's dept code finds nothing.
            Assert.Empty(Found("DrugUseEventHS", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "2", "hidDeptCode", dept));
            signIn = Site.SignInAs("P" + user, "2", "1003");
            // A manager (permission 2) signed in to another dept finds both cards.
            Assert.Equal(Sorted(first, second), Found("DrugUseEventHS", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "2", "hidDeptCode", "1003"));
        }

        [Fact]
        public void DrugUseCardsAreEditedAndVoided()
        {
            string first = AddDrugUse("张三");
            string second = AddDrugUse("李四");
            // ReportDeptCode is posted again with the edit so the card stays in this test's dept.
            Assert.Equal("ok", Result("DrugUseEventHS", "UpdateData", "cardNo", first, "patName", "张三丰", "ReportDeptCode", dept));
            Assert.Equal("张三丰", (string)DrugUse(first).Single()["PAT_NAME"]);
            // Editing an unknown card answers "notok".
            Assert.Equal("notok", Result("DrugUseEventHS", "UpdateData", "cardNo", "NONE", "patName", "王五"));

            Assert.Equal("ok", Result("DrugUseEventHS", "CancelData", "cardNo", second));
            // A voided card is no longer returned by number.
            Assert.Equal("0", Result("DrugUseEventHS", "GetDataByCardNo", "cardNo", second));
            signIn = Site.SignInAs(user, "1", dept);
            // No date range is given here, so only the dept scope limits the search, and the
            // voided second card is gone.
            Assert.Equal(new[] { first }, Found("DrugUseEventHS", "CARD_NO", "hidPermissionId", "1", "hidDeptCode", dept));
        }

        #endregion

        #region 吸毒报表新修订、药物滥用登记表

        private string AddAbuse(string name, params string[] drugs)
        {
            // CoseCount carries the number of drugs that follow. With no drugs it is "0" and no
            // drug fields are sent.
            string[] fields = { "FillFormDate", day.ToString("yyyy-MM-dd"), "PName", name, "PSex", "男", "Brithday", "1990-01-01", "ReportDept", dept, "CoseCount", drugs.Length.ToString() };
            // Each drug at index i adds DrugName{i} and FirstUseTime{i}. Two drugs give DrugName0,
            // FirstUseTime0, DrugName1 and FirstUseTime1.
            return CardNo(Result("DrugAbuseSurveyNew", "AddData", fields.Concat(drugs.SelectMany((d, i) => new[] { "DrugName" + i, d, "FirstUseTime" + i, "2020-01-01" })).ToArray()));
        }

        private string[] AbuseDrugs(string cardNo)
        {
            // Posts card_no, not cardNo, to InFectionDetailData. Names keep the server's order
            // unsorted, so callers check drug order as well.
            return JArray.Parse(Site.Value(Post("DrugAbuseSurveyNew", "InFectionDetailData", "card_no", cardNo), "list")).Select(r => (string)r["DRUG_NAME"]).ToArray();
        }

        [Fact]
        public void DrugAbuseSurveysAreSavedWithTheirDrugsAndFoundByFillDate()
        {
            string first = AddAbuse("王五", "曲马多", "氯胺酮");
            string second = AddAbuse("赵六");
            Assert.Matches(Today + "\\d{4}$", first);
            string reply = Post("DrugAbuseSurveyNew", "GetDataByCardNo", "cardNo", first);
            Assert.Equal("王五", (string)Site.Rows(reply, "list").Single()["P_NAME"]);
            // The same GetDataByCardNo reply also carries the drugs under list_CosmeticsBadChild,
            // in entry order.
            Assert.Equal(new[] { "曲马多", "氯胺酮" }, Site.Rows(reply, "list_CosmeticsBadChild").Select(r => (string)r["DRUG_NAME"]));
            Assert.Equal(new[] { "曲马多", "氯胺酮" }, AbuseDrugs(first));

            string date = day.ToString("yyyy-MM-dd");
            Assert.Equal(Sorted(first, second), Found("DrugAbuseSurveyNew", "CARD_NO", "text_begin_date", date, "text_end_date", date));
            // A range covering only the next day returns nothing.
            Assert.Empty(Found("DrugAbuseSurveyNew", "CARD_NO", "text_begin_date", day.AddDays(1).ToString("yyyy-MM-dd"), "text_end_date", day.AddDays(1).ToString("yyyy-MM-dd")));

            //缺出生日期、首次用药时间也保存
            CardNo(Result("DrugAbuseSurveyNew", "AddData", "FillFormDate", date, "PName", "缺生日" + user, "CoseCount", "1", "DrugName0", "美沙酮", "FirstUseTime0", ""));
            // The name includes this instance's user, so the count is 1 only if this test's row
            // was stored with a NULL BIRTH_DATE.
            Assert.Equal(1L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM DRUG_ABUSE_SURVEY_NEW WHERE P_NAME = '缺生日" + user + "' AND BIRTH_DATE IS NULL")));
        }

        [Fact]
        public void EditingADrugAbuseSurveyReplacesItsDrugsAndVoidedOnesLeaveTheSearch()
        {
            string first = AddAbuse("王五", "曲马多", "氯胺酮");
            string second = AddAbuse("赵六");
            // Unlike the other forms, UpdateData here answers "ok," followed by the card number.
            Assert.Equal("ok," + first, Result("DrugAbuseSurveyNew", "UpdateData", "cardNo", first, "PName", "王五改", "Brithday", "1990-01-01",
                "CoseCount", "1", "DrugName0", "美沙酮", "FirstUseTime0", "2022-01-01"));
            // The edit replaces the two drugs with the single new one instead of adding to them.
            Assert.Equal(new[] { "美沙酮" }, AbuseDrugs(first));
            //没有药物的报表也能修改
            Assert.Equal("ok," + second, Result("DrugAbuseSurveyNew", "UpdateData", "cardNo", second, "PName", "赵六改", "Brithday", "1991-01-01"));
            // An unknown card answers "notok".
            Assert.Equal("notok", Result("DrugAbuseSurveyNew", "UpdateData", "cardNo", "NONE", "Brithday", "1991-01-01"));

            Assert.Equal("ok", Result("DrugAbuseSurveyNew", "CancelData", "cardNo", first));
            string date = day.ToString("yyyy-MM-dd");
            // Searching by P_NAME shows only the edited second survey, so the voided first one is
            // gone from the date search.
            Assert.Equal(new[] { "赵六改" }, Found("DrugAbuseSurveyNew", "P_NAME", "text_begin_date", date, "text_end_date", date));
            // A voided survey answers GetDataByCardNo with an empty list, not "0" as the drug use
            // page does.
            Assert.Empty(Site.Rows(Post("DrugAbuseSurveyNew", "GetDataByCardNo", "cardNo", first), "list"));
        }

        private string AddAbuseList(string name, string deptCode)
        {
            // FormNum is a hand-filled number, and hidDeptCode sets the dept that scopes later
            // searches.
            return CardNo(Result("DrugAbuseSurveyList", "AddData", "FormNum", "手填号", "FillFormDate", day.ToString("yyyy-MM-dd"), "patName", name, "patSex", "男",
                "Brithday", "1990-01-01", "AbuseDuge1", "海洛因", "FristAbuseAge1", "20", "Reporter", "医师甲", "hidDeptCode", deptCode));
        }

        [Fact]
        public void DrugAbuseListCardsAreNumberedSearchedEditedAndVoided()
        {
            string first = AddAbuseList("钱七", "1003");
            string second = AddAbuseList("孙八", "1002");
            //填写的编号不作卡号
            Assert.Matches(Today + "\\d{4}$", first);
            // The first abuse drug is stored in MAIN_ABUSE_DRUG_ONE.
            Assert.Equal("海洛因", (string)Site.Rows(Post("DrugAbuseSurveyList", "GetDataByCardNo", "cardNo", first), "list").Single()["MAIN_ABUSE_DRUG_ONE"]);

            //管理者（9、10）按填表日期查询；其他用户只查本科室（填表时的 hidDeptCode）的
            string date = day.ToString("yyyy-MM-dd");
            // Permission 10 in the fields finds the cards of both depts.
            Assert.Equal(Sorted(first, second), Found("DrugAbuseSurveyList", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "10"));
            Site.Rights("2", "1003");
            // After Site.Rights("2", "1003") only the 1003 card is found.
            Assert.Equal(new[] { first }, Found("DrugAbuseSurveyList", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "2", "hidDeptCode", "1003"));
            // Posting permission 10 still finds only the 1003 card, so the scope follows the
            // rights set through Site.Rights, not the posted value. Site.Rights("10") is then
            // called before the edits.
            Assert.Equal(new[] { first }, Found("DrugAbuseSurveyList", "CARD_NO", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "10"));
            Site.Rights("10");

            Assert.Equal("ok", Result("DrugAbuseSurveyList", "UpdateData", "cardNo", first, "FillFormDate", date, "patName", "钱七改"));
            Assert.Equal("notok", Result("DrugAbuseSurveyList", "UpdateData", "cardNo", "NONE", "patName", "钱七改"));
            Assert.Equal("ok", Result("DrugAbuseSurveyList", "CancelData", "cardNo", second));
            Assert.Equal("0", Result("DrugAbuseSurveyList", "GetDataByCardNo", "cardNo", second));
            // Searching the UNAME column with permission 9 shows the edited name and not the
            // voided second card.
            Assert.Equal(new[] { "钱七改" }, Found("DrugAbuseSurveyList", "UNAME", "text_begin_date", date, "text_end_date", date, "hidPermissionId", "9"));
        }

        #endregion

        #region 可疑医疗器械不良事件（旧版、新版）

        /// <summary>
        /// Base page names for the two report pages. DeviceState reads cards from both through the
        /// same SUS_MED_INS_BAD_EVT table.
        /// </summary>
        private const string Old = "SusMedInsBadEvt";
        private const string New = "SusMedInsBadEvtNew";

        private string[] DeviceFields(string patName)
        {
            // The event time is 30 hours before now, so a card reported now is over 24 but under
            // 48 hours late, which the OverTime filters rely on. reportDeptId is fixed at 1003
            // while reportDeptName carries the per-test dept tag, and both are read back
            // separately.
            return new[] { "isqualified", "1", "PatName", patName, "PatInHosCode", "Z001", "patInHosCode", "Z001", "ProductName", "输液泵", "RegisterNo", "国械注准001",
                "HappenEventTime", DateTime.Now.AddHours(-30).ToString("yyyy-MM-dd HH:mm:ss"), "reporterId", user, "reportDeptId", "1003", "reportDeptName", dept,
                "ReportAutoGraph", "护士甲", "Reporter", "护士甲" };
        }

        /// <summary>
        /// 像上报页面一样保存卡片（cardState：Submit 提交，SaveNotSubmit 保存未提交），返回卡号
        /// </summary>
        private string SaveDevice(string page, string cardState, string patName, params string[] more)
        {
            // CardState comes first, then the common fields, then any extra pairs such as
            // pageName.
            return CardNo(Result(page, "SaveData", new[] { "CardState", cardState }.Concat(DeviceFields(patName)).Concat(more).ToArray()));
        }

        private static object DeviceState(string cardNo)
        {
            // Returns the raw scalar. Tests compare it with decimals (2m, 10m, 3m), so the column
            // comes back as decimal.
            return Sql("SELECT EXAMINE_VERIFY_RESULT FROM SUS_MED_INS_BAD_EVT WHERE CARD_ID = '" + cardNo + "'");
        }

        private static long Logs(string cardNo)
        {
            // Counts the process log rows written for a card. Submitting adds one, and completing
            // a review adds another.
            return Convert.ToInt64(Sql("SELECT COUNT(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "'"));
        }

        /// <summary>
        /// 上报人（服务器上的登录用户，权限0）查自己上报的卡片
        /// </summary>
        private string[] Reported(string page, params string[] fields)
        {
            // Signs in again on every call, so the test stays signed in as the reporter
            // afterwards.
            signIn = Site.SignInAs(user, "0", dept);
            return Found(page, "CARD_ID", new[] { "Permission", "0", "userSysId", user }.Concat(fields).ToArray());
        }

        [Fact]
        public void DeviceCardsAreNumberedAndOnlySubmittedOnesAreLogged()
        {
            string first = SaveDevice(Old, "Submit", "张三");
            string second = SaveDevice(Old, "SaveNotSubmit", "李四");
            // Device card numbers are anchored at both ends with an "SM" prefix, unlike the drug
            // forms.
            Assert.Matches("^SM" + Today + "\\d{4}$", first);
            //本站点的配置：提交即待质管办初审（2）并记录流程；保存未提交为 10，不记录
            Assert.Equal(2m, DeviceState(first));
            Assert.Equal(10m, DeviceState(second));
            Assert.Equal("提交不良事件处理单，请质管办初审", Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + first + "'"));
            // The unsubmitted card has no process log row.
            Assert.Equal(0L, Logs(second));

            //流程页读取的上报科室、住院号
            JObject card = (JObject)Site.Rows(Post(Old, "GetCardDataByCardId", "cardId", first), "list").Single();
            Assert.Equal("输液泵", (string)card["PRODUCT_NAME"]);
            // The fixed department code and the tagged department name sent with the card come
            // back in separate columns.
            Assert.Equal("1003", (string)card["REPORT_DAPT_ID"]);
            Assert.Equal(dept, (string)card["REPORT_DAPT_NAME"]);
            Assert.Equal("Z001", (string)card["PAT_IN_HOS_ID"]);
            // An unknown card id answers "0".
            Assert.Equal("0", Result(Old, "GetCardDataByCardId", "cardId", "0"));
        }

        [Fact]
        public void DeviceSearchFindsTheReportersCardsAndTheDetailOfADept()
        {
            string first = SaveDevice(Old, "Submit", "张三");
            string second = SaveDevice(Old, "SaveNotSubmit", "李四");
            // The product name matches on a fragment, and the reporter's search includes the
            // unsubmitted card.
            Assert.Equal(Sorted(first, second), Reported(Old, "productName", "输液"));
            Assert.Equal(new[] { second }, Reported(Old, "patName", "李"));
            Assert.Empty(Reported(Old, "productName", "呼吸机"));

            //统计查看详细：按上报日期、上报科室，不含保存未提交的；上报超过24小时、48小时
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // query_term holds the start and end dates joined by "_", both today here. select_Type
            // 0 selects by report date (see the comment above).
            string[] detail = { "pageType", "CheckDetailData", "select_Type", "0", "query_type_select", "0", "query_term", today + "_" + today, "report_dept_id", "1003", "reportUserSysId", user };
            // The second card is not submitted, so it is left out of the detail.
            Assert.Equal(new[] { first }, Found(Old, "CARD_ID", detail));
            // OverTime 1 (over 24 hours) matches, because the event was set 30 hours back.
            Assert.Equal(new[] { first }, Found(Old, "CARD_ID", detail.Concat(new[] { "OverTime", "1" }).ToArray()));
            // OverTime 2 (over 48 hours) does not match the same card.
            Assert.Empty(Found(Old, "CARD_ID", detail.Concat(new[] { "OverTime", "2" }).ToArray()));
        }

        [Fact]
        public void ModifyingASavedDeviceCardSubmitsItOnce()
        {
            string saved = SaveDevice(Old, "SaveNotSubmit", "张三");
            string draft = SaveDevice(Old, "SaveNotSubmit", "李四");
            // Submits by posting CardState "2" instead of "Submit".
            string[] submit = new[] { "cardId", saved, "CardState", "2" }.Concat(DeviceFields("张三丰")).ToArray();
            Assert.Equal("ok", Result(Old, "ModifyData", submit));
            JObject card = (JObject)Site.Rows(Post(Old, "GetCardDataByCardId", "cardId", saved), "list").Single();
            Assert.Equal("张三丰", (string)card["PAT_NAME"]);
            //页面没有给的日期不变
            Assert.NotEqual("", (string)card["REPORT_DATE"]);
            // Submitting the saved card moves it from 10 to 2 and writes exactly one log row.
            Assert.Equal(2m, DeviceState(saved));
            Assert.Equal(1L, Logs(saved));
            //再次提交：卡片已不是保存状态，状态和流程记录不变
            Assert.Equal("ok", Result(Old, "ModifyData", submit));
            // The second submit leaves the log count at 1.
            Assert.Equal(1L, Logs(saved));

            //修改后仍保存不提交
            Assert.Equal("ok", Result(Old, "ModifyData", new[] { "cardId", draft, "CardState", "SaveNotSubmit" }.Concat(DeviceFields("李四")).ToArray()));
            // The card keeps state 10 after the edit.
            Assert.Equal(10m, DeviceState(draft));
            //以 23 修改：记流程
            Assert.Equal("ok", Result(Old, "ModifyData", new[] { "cardId", draft, "CardState", "23" }.Concat(DeviceFields("李四")).ToArray()));
            // Modifying with state 23 writes one log row.
            Assert.Equal(1L, Logs(draft));
            // An unknown card id answers "notok".
            Assert.Equal("notok", Result(Old, "ModifyData", new[] { "cardId", "SM-NONE", "CardState", "2" }.Concat(DeviceFields("王五")).ToArray()));
        }

        [Fact]
        public void VoidedDeviceCardsLeaveTheSearch()
        {
            string first = SaveDevice(Old, "Submit", "张三");
            string second = SaveDevice(New, "Submit", "李四");
            string third = SaveDevice(New, "Submit", "王五");
            // strCardId is a comma-separated list of quoted ids passed as one string.
            Assert.Equal("ok", Result(Old, "CancelData", "strCardId", "'" + first + "'"));
            // Answers "ok" when at least one id matches; the unknown one is ignored.
            Assert.Equal("ok", Result(New, "CancelData", "strCardId", "'" + second + "','SM-NONE'"));
            // A card saved through the new page is found through the old page, so both pages
            // search the same cards. The two voided cards are gone.
            Assert.Equal(new[] { third }, Reported(Old));
            // A blank list answers "notok".
            Assert.Equal("notok", Result(Old, "CancelData", "strCardId", " "));
            // A list where no id matches answers "notok".
            Assert.Equal("notok", Result(New, "CancelData", "strCardId", "'SM-NONE'"));
        }

        [Fact]
        public void NewDeviceAndSanitaryCardsAreTypedByPageAndModified()
        {
            // pageName picks the card type: "Sus" for a device card and "ES" for a sanitary
            // material card.
            string device = SaveDevice(New, "Submit", "张三", "pageName", "Sus");
            string sanitary = SaveDevice(New, "Submit", "李四", "pageName", "ES");
            string saved = SaveDevice(New, "SaveNotSubmit", "王五", "pageName", "ES");
            Assert.Matches("^SM" + Today + "\\d{4}$", sanitary);
            // An ES card is stored with PAGE_TYPE "2".
            Assert.Equal("2", (string)Site.Rows(Post(New, "GetCardDataByCardId", "cardId", sanitary), "list").Single()["PAGE_TYPE"]);
            Assert.Equal(2m, DeviceState(device));
            Assert.Equal(1L, Logs(sanitary));
            // A saved but unsubmitted card of either type has no log row.
            Assert.Equal(0L, Logs(saved));

            //上报人查询不含保存未提交的；按页面类型（1 医疗器械，2 卫生材料）
            Assert.Equal(Sorted(device, sanitary), Reported(New));
            // PageTypeSelect narrows the reporter's search to one card type.
            Assert.Equal(new[] { device }, Reported(New, "PageTypeSelect", "1"));
            Assert.Equal(new[] { sanitary }, Reported(New, "PageTypeSelect", "2"));

            //保存的卡片修改后提交
            Assert.Equal("ok", Result(New, "ModifyData", new[] { "cardId", saved, "CardState", "2", "pageName", "ES", "UDI", "UDI-01" }.Concat(DeviceFields("王五")).ToArray()));
            // Submitting the saved ES card through ModifyData writes its first log row and stores
            // the UDI field.
            Assert.Equal(2m, DeviceState(saved));
            Assert.Equal(1L, Logs(saved));
            Assert.Equal("UDI-01", (string)Site.Rows(Post(New, "GetCardDataByCardId", "cardId", saved), "list").Single()["UDI"]);
            // After submission the card joins the type 2 search.
            Assert.Equal(Sorted(sanitary, saved), Reported(New, "PageTypeSelect", "2"));
            // An unknown card id answers "notok".
            Assert.Equal("notok", Result(New, "ModifyData", new[] { "cardId", "SM-NONE", "CardState", "2" }.Concat(DeviceFields("王五")).ToArray()));
        }

        [Fact]
        public void DeviceDiscussionIsSavedOnTheCard()
        {
            string cardNo = SaveDevice(New, "Submit", "张三");
            // Before a discussion is saved, the discussion lookup answers "0".
            Assert.Equal("0", Result(New, "GetCardDataByCardIdTL", "cardNo", cardNo));
            Assert.Equal("ok," + cardNo, Result(New, "Save", "CARD_NO", cardNo, "DiscussDept", "设备科", "DiscussDate", "2026-01-05", "DiscussHost", "主任甲",
                "DiscussParticipants", "护士甲,工程师乙", "DiscussMeasures", "停用该批次"));
            JObject discussion = (JObject)Site.Rows(Post(New, "GetCardDataByCardIdTL", "cardNo", cardNo), "list").Single();
            // The discussion fields come back under DISCUSS_* columns of the discussion lookup.
            Assert.Equal("设备科", (string)discussion["DISCUSS_DEPT"]);
            Assert.Equal("停用该批次", (string)discussion["DISCUSS_MEASURES"]);
            //讨论不改变卡片内容
            Assert.Equal("输液泵", (string)Site.Rows(Post(New, "GetCardDataByCardId", "cardId", cardNo), "list").Single()["PRODUCT_NAME"]);
            // Saving a discussion for an unknown card answers "notok".
            Assert.Equal("notok", Result(New, "Save", "CARD_NO", "SM-NONE", "DiscussDate", "2026-01-05"));
        }

        [Fact]
        public void EquipmentNamesComeFromTheHisDeviceListByRegisterNoNameOrInputCode()
        {
            string tag = Tag();
            // Two dictionary rows share the tag. Their register numbers differ only in the last
            // character, and their input codes are upper-cased.
            Sql("INSERT INTO HIS.DEVICE_DICT (DEVICE_CODE, DEVICE_NAME, DEVICE_SPEC, FIRM_NAME, INPUT_CODE, REGISTER_NO) VALUES"
                + " ('A" + tag + "', '输液泵" + tag + "', 'A型', '甲厂', 'SYB" + tag.ToUpper() + "', '国械注准" + tag + "1'),"
                + " ('B" + tag + "', '输液器" + tag + "', 'B型', '乙厂', 'SYQ" + tag.ToUpper() + "', '国械注准" + tag + "2')");
            // A register-number prefix matches both rows.
            string reply = Post(New, "GetEquipmentName", "inputstr", "国械注准" + tag);
            // The reply's showIndex is "4" for this lookup.
            Assert.Equal("4", Site.Value(reply, "showIndex"));
            // Both rows come back in register-number order.
            Assert.Equal(new[] { "国械注准" + tag + "1", "国械注准" + tag + "2" }, Site.Rows(reply, "list").Select(r => (string)r["REGISTER_NO"]));
            // Looking up by device name finds only the matching row.
            Assert.Equal("乙厂", (string)Site.Rows(Post(New, "GetEquipmentName", "inputstr", "输液器" + tag), "list").Single()["FIRM_NAME"]);
            // The lower-case "syb" plus tag finds the row whose input code was stored upper-cased,
            // so the match ignores case.
            Assert.Equal("A" + tag, (string)Site.Rows(Post(New, "GetEquipmentName", "inputstr", "syb" + tag), "list").Single()["DEVICE_CODE"]);
        }

        /// <summary>
        /// 流程页初审（质控科）“通过并完成”，指定责任科室
        /// </summary>
        private string Complete(string cardNo, string dutyDept, string reviewer)
        {
            // Posts straight to ProcessPageAjax.aspx with the current signIn, bypassing Post's
            // page suffix. The duty dept is sent after "设备科;", and reviewer is the UserSysId
            // recorded for the review, which the print test uses to find the signature.
            return Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", signIn, "divId", "divInitialExamine", "CardNo", cardNo, "CardName", "可疑医疗器械不良事件",
                "hidPermissionId", "10", "fristExaminResult", "通过并完成", "div_DutyDeptment", "设备科;" + dutyDept, "txtFirstExaminOption", "同意",
                "hidDeptName", "质控科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", reviewer), "result");
        }

        /// <summary>
        /// 两版页面上报的卡片经流程页初审“通过并完成”，按完成日期、责任科室统计，并按状态统计
        /// </summary>
        [Fact]
        public void DeviceCardsAreCompletedThroughTheProcessPageAndCountedForTheDutyDept()
        {
            string old = SaveDevice(Old, "Submit", "张三");
            string sanitary = SaveDevice(New, "Submit", "李四", "pageName", "ES");
            string dutyDept = "D" + Tag();
            foreach (string cardNo in new[] { old, sanitary })
            {
                // Completing the review moves each card to state 3 and adds a second log row after
                // the submit's.
                Assert.Equal("ok", Complete(cardNo, dutyDept, "1"));
                Assert.Equal(3m, DeviceState(cardNo));
                Assert.Equal(2L, Logs(cardNo));
            }

            //按完成日期统计：只算已完成、有责任科室的；器械、卫生材料分开；上报超过24小时
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // select_Type 1 selects by completion date. Here report_dept_id filters on the duty
            // dept given at completion.
            string[] detail = { "pageType", "CheckDetailData", "select_Type", "1", "query_type_select", "0", "query_term", today + "_" + today, "report_dept_id", dutyDept };
            // The old page counts the completed cards of both pages.
            Assert.Equal(Sorted(old, sanitary), Found(Old, "CARD_ID", detail));
            // On the new page, pageName "SM" keeps the device card only.
            Assert.Equal(new[] { old }, Found(New, "CARD_ID", detail.Concat(new[] { "pageName", "SM" }).ToArray()));
            // pageName "ES" together with OverTime 1 keeps only the sanitary card.
            Assert.Equal(new[] { sanitary }, Found(New, "CARD_ID", detail.Concat(new[] { "pageName", "ES", "OverTime", "1" }).ToArray()));
            //按状态统计：6 为已完成（3、6），23 为补充拟制（1、21、44）
            Assert.Equal(Sorted(old, sanitary), Reported(New, "CardStateUSE", "tongji", "CardStateTj", "6"));
            // Neither completed card falls under status 23.
            Assert.Empty(Reported(New, "CardStateUSE", "tongji", "CardStateTj", "23"));
        }

        /// <summary>
        /// 打印（PrintReportBLL 按卡号调用各BLL）：卡片及其药物，器械卡片初审处理人的签名图片
        /// </summary>
        [Fact]
        public void PrintDataHoldsTheCardItsDrugsAndTheReviewersSignature()
        {
            // The DAL connection string is static, so it must be set before any BLL below is
            // built, and it stays set for the rest of the process.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
            HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };
            string drugUse = AddDrugUse("张三");
            // Print returns a DataSet whose first table holds the card row.
            Assert.Equal("张三", new DrugUseEventHS.DrugUseEventHSBLL(data).Print(drugUse).Tables[0].Rows[0]["PAT_NAME"]);

            //DrugAbuseSurveyNewBLL 只在程序集内可见
            string abuse = AddAbuse("王五", "曲马多");
            // Loads the type by name from the same assembly as the public BLL; passing true makes
            // a missing type throw instead of returning null.
            object bll = Activator.CreateInstance(typeof(DrugUseEventHS.DrugUseEventHSBLL).Assembly.GetType("ZYBLL.DrugAbuseSurveyNew.DrugAbuseSurveyNewBLL", true), data);
            // Print is a non-public instance method here, so it is found with NonPublic binding
            // flags and invoked with the card number.
            DataSet print = (DataSet)bll.GetType().GetMethod("Print", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bll, new object[] { abuse });
            Assert.Equal("王五", print.Tables[0].Rows[0]["P_NAME"]);
            // The second table holds the survey's drugs.
            Assert.Equal("曲马多", print.Tables[1].Rows[0]["DRUG_NAME"]);

            string device = SaveDevice(New, "Submit", "李四");
            string reviewer = "R" + Tag();
            // Stores a signature row for a fresh reviewer id so the lookup below can match only
            // this test's review.
            Sql("INSERT INTO USER_BLACK_PIC (USER_SYS_ID, BLACK_PIC) VALUES ('" + reviewer + "', 'sign-" + reviewer + "')");
            SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL deviceBll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(data);
            // No signature comes back before the card is reviewed.
            Assert.Empty(deviceBll.GETPICHLB(device).Tables[0].Rows);
            Assert.Equal("ok", Complete(device, "D" + Tag(), reviewer));
            // After completion the reviewer's signature is returned as HLB_BLACK_PIC.
            Assert.Equal("sign-" + reviewer, deviceBll.GETPICHLB(device).Tables[0].Rows[0]["HLB_BLACK_PIC"]);
            Assert.Equal("李四", deviceBll.Print(device).Tables[0].Rows[0]["PAT_NAME"]);
        }

        #endregion
    }
}
