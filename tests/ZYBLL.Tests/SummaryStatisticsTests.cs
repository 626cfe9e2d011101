/*
 * Tests the statistics Ajax pages end to end. Cards are added either directly through
 * MedicalNurseEventBLL against the site's database or by posting the pages' forms. Statistics are
 * then queried as the admin signed in through Site.SignIn, and the counts are checked. Every test
 * instance gets its own year, department name and reporter, so queries filtered by these see only
 * its own cards. The last test calls the SummaryStatisticsBLL merge helpers directly on in-memory
 * DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.MedicalNurseEvent;
using ZYBLL.SummaryStatistics;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// SummaryStatisticsAjax.aspx（汇总统计、分析报告、药品不良反应上报监测）、DetailStatisticForCardAjax.aspx（明细统计）
    /// </summary>
    public class SummaryStatisticsTests
    {
        static SummaryStatisticsTests()
        {
            // Points the data layer at the same database as Site, so cards saved by the BLL are
            // the ones the pages count.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        //每个测试用自己的年份（不按科室的统计只看到本测试的卡片）、上报科室名和上报人
        private static int lastYear = new Random().Next(1100, 1800);
        /// <summary>
        /// xUnit creates a new instance for each test, and each one moves the shared counter by 4.
        /// Tests use year-2 through year+1, so those four years never overlap between tests. The
        /// random start, 1104 to 1803 for the first instance, makes a rerun on the same database
        /// unlikely to hit earlier cards.
        /// </summary>
        private readonly int year = Interlocked.Add(ref lastYear, 4);
        /// <summary>
        /// Report department name made from "统计" and ten hex characters of a new GUID.
        /// </summary>
        private readonly string dept = "统计" + Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly string reporter = "R" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Context for the BLL calls: hospital 1, department 1003, system user 1.
        /// </summary>
        private readonly HISDataObj hisDataObj = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };
        /// <summary>
        /// Logs in once per instance; the returned fragment is appended to every Post of this test.
        /// </summary>
        private readonly string signIn = Site.SignIn();

        /// <summary>
        /// 像页面一样上报一张医护卡片：本测试的科室、上报人，事件原因为人员因素（11、12）
        /// </summary>
        private string Add(decimal pageType, DateTime reportDate, decimal grade, decimal eventType, string childType = null, decimal state = 2, string position = "医师")
        {
            // Grade 2 also gets child grade 21, which the grade tree test reads back. Every card
            // has cause 1 with children 11 and 12. The position id is looked up by name.
            MEDICAL_ADVERSE_EVENT model = new MEDICAL_ADVERSE_EVENT
            {
                PAGE_TYPE = pageType, REPORT_CARD_STATE = state, REPORT_DATE = reportDate, EVENT_DATE = reportDate, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept,
                REPORTER = reporter, REPORT_USER_SYS_ID = reporter, EVENT_GRATE = grade, EVENT_GRATE_CHILD = grade == 2 ? 21 : (decimal?)null,
                EVENT_TYPE_PARENT_ID = eventType, EVENT_TYPE_CHILD = childType,
                REPORT_POSITION = Convert.ToDecimal(Site.Sql("SELECT POSITION_ID FROM PERSON_POSITION_DICT WHERE POSITION_NAME = '" + position + "'")),
                EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE>(), EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>(),
                EVENT_CASES = new List<MEDICAL_EVENT_CASE> { new MEDICAL_EVENT_CASE { EVENT_CASE_PARENT_ID = 1, EVENT_CASE_CHILD = "11,12" } },
                TRACK_RECORD = new List<NURSE_TRACK_REMARK>(), GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS>()
            };
            Transfer transfer = new Transfer();
            // The BLL call receives transfer, and the card is only saved once ExecuteAll succeeds;
            // both must return true.
            Assert.True(new MedicalNurseEventBLL(transfer, hisDataObj).AddMedicalAdverseEventDataAndChildDatas(model, "", ""));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        /// <summary>
        /// Date in this test's year, on the 10th unless a day is given.
        /// </summary>
        private DateTime Day(int month, int day = 10)
        {
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// page is the bare name, e.g. "SummaryStatistics" becomes SummaryStatisticsAjax.aspx,
        /// posted with this test's sign-in query.
        /// </summary>
        private string Post(string page, string para, params string[] fields)
        {
            return Site.Post(page + "Ajax.aspx", para, signIn, fields);
        }

        private JArray List(string page, string para, params string[] fields)
        {
            // Parses the text of the reply's "list" element as a JSON array.
            return JArray.Parse(Site.Value(Post(page, para, fields), "list"));
        }

        /// <summary>
        /// 按上报日期统计某年本测试科室的卡片
        /// </summary>
        private string[] Year(int y, params string[] more)
        {
            // Fields for a whole-year query, filtered to this test's department; more adds extra
            // pairs.
            return new[] { "QueryType", "0", "statisticalDate", "Year", "txtYear", y.ToString(), "ReportDeptName", dept }.Concat(more).ToArray();
        }

        private static string[] Values(JToken row, params string[] columns)
        {
            // Reads the named columns as strings in order; a missing column gives null.
            return columns.Select(c => (string)row[c]).ToArray();
        }

        private static JToken Find(JArray rows, string column, string value)
        {
            // Single throws on zero or several matches, so the value must also be unique.
            return rows.Single(r => (string)r[column] == value);
        }

        [Fact]
        public void SummaryByCardTypeDepartmentAndEventTypeCountsTheCardsOfThePeriod()
        {
            // Medical card in March, grade 2, event type 1.
            Add(1, Day(3), 2, 1);
            Add(1, Day(5), 3, 1);
            // Nursing card in May, grade 4, event type 4.
            Add(2, Day(5), 4, 4);
            // State 10 is a draft card and must not be counted.
            Add(1, Day(5), 2, 1, state: 10);
            // Last year's card should appear only as the year-on-year count.
            Add(1, new DateTime(year - 1, 6, 1), 2, 1);

            //医疗：本年2张（暂存的不计），去年1张为同比
            JArray summary = List("SummaryStatistics", "GetSummaryStatistic", Year(year));
            // Medical cards: 2 this year (March and May), 1 last year as TBCOUNT.
            Assert.Equal(new[] { "2", "1" }, Values(Find(summary, "CARD_TYPE_NAME", "ME"), "COUNT", "TBCOUNT"));
            Assert.Equal("1", (string)Find(summary, "CARD_TYPE_NAME", "NE")["COUNT"]);
            // One department row: 2 medical, 0 of the MT kind, 1 nursing.
            Assert.Equal(new[] { dept, "2", "0", "1" }, Values(List("SummaryStatistics", "GetDeptSummaryStatistic", Year(year)).Single(), "REPORT_DEPT_NAME", "MECOUNT", "MTCOUNT", "NECOUNT"));

            JArray types = List("SummaryStatistics", "GetDeptEventTypeSummaryStatistic", Year(year));
            // Columns are named department plus "MECOUNT". Type 1 counts the two medical cards and
            // type 4 counts the nursing card.
            Assert.Equal(new[] { "2", "1" }, new[] { (string)Find(types, "TYPE_ID", "1")[dept + "MECOUNT"], (string)Find(types, "TYPE_ID", "4")[dept + "MECOUNT"] });
            // History from year-1 to year gives 1, then 3 (2 medical + 1 nursing).
            Assert.Equal(new[] { "1", "3" }, List("SummaryStatistics", "GetHistorySummaryStatistic", "statisticalDate", "Year", "BeginYear", (year - 1).ToString(),
                "EndYear", year.ToString(), "ReportDeptName", dept).Select(r => (string)r["COUNTS"]));

            //没有卡片的时段：各类为0，科室没有行
            Assert.All(List("SummaryStatistics", "GetSummaryStatistic", Year(year + 1)), r => Assert.Equal("0", (string)r["COUNT"]));
            // With no cards, the department query returns no rows at all, while the type summary
            // still lists each type with 0.
            Assert.Empty(List("SummaryStatistics", "GetDeptSummaryStatistic", Year(year + 1)));
        }

        [Fact]
        public void GradePositionAndReporterStatisticsCountEachCardOnce()
        {
            Add(1, Day(3), 2, 1);
            Add(1, Day(4), 3, 1);
            // Nursing card reported by a 护士, the other two by the default 医师.
            Add(2, Day(5), 4, 4, position: "护士");

            //级别树：Ⅱ级及其子级别“轻度损害”各计一次
            JArray grades = List("SummaryStatistics", "GetEventGrateStatistics", Year(year));
            JToken second = Find(grades, "EVENT_GRATE", "2");
            // Grade 2 and its single child grade 21 each count the one grade-2 card.
            Assert.Equal(new[] { "1", "1" }, new[] { (string)second["MECOUNT"], (string)second["children"].Single()["MECOUNT"] });
            Assert.Equal(new[] { "1", "1" }, new[] { (string)Find(grades, "EVENT_GRATE", "3")["MECOUNT"], (string)Find(grades, "EVENT_GRATE", "4")["NECOUNT"] });

            JArray positions = List("SummaryStatistics", "GetPositionStatistics", Year(year));
            Assert.Equal(new[] { "2", "1" }, new[] { (string)Find(positions, "REPORT_POSITION", "医师")["MECOUNT"], (string)Find(positions, "REPORT_POSITION", "护士")["NECOUNT"] });

            // Reporter statistics use a date range covering this test's whole year instead of the
            // year fields.
            string[] range = { "text_begin_date", Day(1, 1).ToString("yyyy-MM-dd"), "text_end_date", Day(12, 31).ToString("yyyy-MM-dd"), "QueryType", "0", "ReportDeptName", dept };
            JToken byReporter = List("SummaryStatistics", "SummaryStatisByReporter", range).Single();
            // The reporter's two medical cards count as CASE_YLYJ and the nursing card as CASE_HL.
            Assert.Equal(new[] { reporter, "2", "0", "1" }, Values(byReporter, "REPORT_NAME", "CASE_YLYJ", "CASE_YJ", "CASE_HL"));
            JToken levels = List("SummaryStatistics", "SummaryStatisEventLevelByReporter", range).Single();
            // The cards have grades 2, 3 and 4, so only the first column, with no card, is 0.
            Assert.Equal(new[] { "0", "1", "1", "1" }, Values(levels, "CASE_JXSJ", "CASE_BLHGSJ", "CASE_WZCHGSJ", "CASE_LJCCSJ"));
        }

        [Fact]
        public void AnalysisReportGivesTwelveMonthsBySeriesAndComprehensiveAnalysisByDepartment()
        {
            Add(1, Day(3), 2, 1);
            Add(2, Day(5), 3, 4);
            Add(2, Day(5, 20), 4, 4);

            JArray months = List("SummaryStatistics", "GetAnalysisReportData", Year(year));
            // One row per month, whether or not the month has cards.
            Assert.Equal(12, months.Count);
            Assert.Equal(new[] { "1", "0" }, Values(Find(months, "月份", "3月"), "医疗医技", "护理"));
            Assert.Equal(new[] { "0", "2" }, Values(Find(months, "月份", "5月"), "医疗医技", "护理"));
            // Adding up every property after the month label across all rows gives 3, the number
            // of cards added.
            Assert.Equal(3, months.Sum(m => ((JObject)m).Properties().Skip(1).Sum(p => int.Parse((string)p.Value))));

            string[] range = { "BeginDate", Day(1, 1).ToString("yyyy-MM-dd"), "EndDate", Day(12, 31).ToString("yyyy-MM-dd") };
            JToken row = List("SummaryStatistics", "ComprehensiveStatisticalAnalysisEvents", range).Single();
            Assert.Equal(new[] { dept, "3", "0", "1", "1", "1" }, Values(row, "REPORT_DEPT_NAME", "COUNTS", "ICOUNT", "IICOUNT", "IIICOUNT", "IVCOUNT"));

            Assert.All(List("SummaryStatistics", "GetAnalysisReportData", Year(year + 1)), m => Assert.Equal("0", (string)m["护理"]));
            // A range one year later has no cards, so no department row comes back.
            Assert.Empty(List("SummaryStatistics", "ComprehensiveStatisticalAnalysisEvents", "BeginDate", Day(1, 1).AddYears(1).ToString("yyyy-MM-dd"), "EndDate", Day(12, 31).AddYears(1).ToString("yyyy-MM-dd")));
        }

        /// <summary>
        /// 药物不良反应卡片（旧版页面，上报日期为当天）
        /// </summary>
        private void AddDrugCard(string deptId, string patCode, string sex, string age, string drug)
        {
            // Posts the old drug reaction form with one suspected drug and no combined drugs; the
            // page answers "ok" in result.
            Assert.Equal("ok", Site.Value(Post("DrugBadAction", "SaveData", "userSysId", reporter, "deptId", deptId, "DeptName", dept, "ReporterName", reporter,
                "PatName", "病人", "SexName", sex, "PatAge", age, "Age", age, "patInHosCode", patCode, "DrugBadActionName", "皮疹", "EventGrate", "2", "isqualified", "1", "CardState", "-1",
                "SuspectedDrugNum", "1", "SusGenericName0", drug, "SusTradeName0", drug + "片", "CombinedDrugNum", "0"), "result"));
        }

        [Fact]
        public void AdrMonitorComparesReportsWithDischargesAndSendsReminders()
        {
            // Fresh department code, so the discharge counts cover only this test's patients.
            string deptId = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // Twelve patients discharged now into that department.
            for (int i = 1; i <= 12; i++)
            {
                Site.Sql("INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, PAT_IN_HOS_CODE, DEPT_ID, DEPT_NAME, OUT_HOS_DATE) VALUES ('" + deptId + i + "', '" + deptId + "P" + i
                    + "', '" + deptId + "', '" + dept + "', now())");
            }
            AddDrugCard(deptId, deptId + "P1", "男", "30", "布洛芬");

            //出院12人，应报其十分之一（1），实报1
            JToken monitor = Find(List("SummaryStatistics", "SearchDrugBadActually", "QueryType", "0", "statisticalDate", "SelfDate", "BeginDate", today, "EndDate", today,
                "ReportDeptName", dept), "DEPT_CODE", deptId);
            // 12 discharges, one tenth of that gives 1 expected report, and 1 report was filed.
            Assert.Equal(new[] { dept, "12", "1", "1" }, Values(monitor, "DEPT_NAME", "PAT_OUT_NUM", "SHOULD_COUNT", "ACTUALLY_COUNT"));
            // Drug cards are dated today, so the query uses the current calendar year, not the
            // test's year.
            Assert.Equal(new[] { "1", "0", "0", "1" }, Values(List("SummaryStatistics", "SearchReportDrugEvent", Year(DateTime.Today.Year)).Single(), "DECOUNT", "MDECOUNT", "CEECOUNT", "COUNTS"));

            // Counts reminder messages of class 80003 addressed to department 1003.
            Func<long> reminders = () => Convert.ToInt64(Site.Sql("SELECT COUNT(*) FROM MESSAGE_RECORD WHERE MESSAGE_CLASS_ID = 80003 AND DEPT_ID = '1003'"));
            long before = reminders();
            Assert.Equal("ok", Site.Value(Post("SummaryStatistics", "SendDrug", "strId", "内科"), "result"));
            // SendDrug must add exactly one such message.
            Assert.Equal(before + 1, reminders());
        }

        [Fact]
        public void DetailStatisticsByEventTypeLevelAndCauseDrillDown()
        {
            // Only this card has child event type 11.
            Add(1, Day(3), 2, 1, "11");
            Add(1, Day(4), 3, 1);
            Add(2, Day(5), 4, 4);

            // pageType Medical leaves out the nursing card, so type 1 counts the two medical
            // cards.
            Assert.Equal(new[] { "1", "2" }, Values(List("DetailStatisticForCard", "GetMeidcalAndNurseDataByEventType", Year(year, "pageType", "Medical")).Single(), "TYPE_ID", "MECOUNT"));
            JToken type = Find(List("DetailStatisticForCard", "GetMedicalAndNurseDataByDetailEventType", Year(year, "pageType", "Medical")), "TYPE_ID", "1");
            // Type 1 counts 2, but only the first card has child 11, so the child counts 1.
            Assert.Equal(new[] { "2", "11", "1" }, new[] { (string)type["MECOUNT"], (string)type["children"].Single()["TYPE_ID"], (string)type["children"].Single()["MECOUNT"] });
            Assert.Equal(new[] { "11", "1" }, Values(List("DetailStatisticForCard", "GetChildEventType", Year(year, "pageType", "Medical", "parentId", "1")).Single(), "TYPE_ID", "MECOUNT"));

            JArray levels = List("DetailStatisticForCard", "GetEventLevelStatic", "eventType", "医疗医技", "text_begin_date", Day(1, 1).ToString("yyyy-MM-dd"), "text_end_date", Day(12, 31).ToString("yyyy-MM-dd"));
            // Only medical cards count here: the grade-2 and grade-3 cards give 1 each, and the
            // other two rows give 0.
            Assert.Equal(new[] { "0", "1", "1", "0" }, levels.Select(l => (string)l["COUNTS"]));

            //原因树：人员因素及其两个子原因；下钻只看护理卡片
            JToken cause = Find(List("DetailStatisticForCard", "GetEventCauseData", Year(year, "FcCardType", "ME,NE")), "CASE_ID", "1");
            // Every card from Add has cause 1 with children 11 and 12. With ME and NE both
            // included, the parent and both children count all 3 cards.
            Assert.Equal(new[] { "3", "3", "3" }, new[] { (string)cause["ECCOUNT"] }.Concat(cause["children"].Select(c => (string)c["ECCOUNT"])));
            // Drill-down for NE sees only the one nursing card, so each child cause counts 1.
            Assert.Equal(new[] { "1", "1" }, List("DetailStatisticForCard", "GetChildEventCase", Year(year, "CardType", "NE", "parentId", "1")).Select(c => (string)c["ECCOUNT"]));
        }

        [Fact]
        public void DrugAndNursingFormStatisticsCountTheChosenOptions()
        {
            AddDrugCard("1003", "P1", "男", "30", "布洛芬");
            AddDrugCard("1003", "P2", "女", "70", "阿莫西林");

            string reply = Post("DetailStatisticForCard", "GetDrugStatisticDataByDrug", Year(DateTime.Today.Year));
            // Names are sorted ordinally so the check does not depend on reply order; drugCount is
            // 2.
            Assert.Equal(new[] { "布洛芬", "阿莫西林" }, JArray.Parse(Site.Value(reply, "list")).Select(r => (string)r["DRUG_NAME"]).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("2", Site.Value(reply, "drugCount"));
            // With the sex and age filters, only the second card's drug remains.
            reply = Post("DetailStatisticForCard", "GetDrugStatisticDataByDrug", Year(DateTime.Today.Year, "SelectSex", "女", "SelectAge", "9"));
            Assert.Equal(new[] { "阿莫西林", "1" }, Values(JArray.Parse(Site.Value(reply, "list")).Single(), "DRUG_NAME", "COUNTS"));
            Assert.Equal("1", Site.Value(reply, "drugCount"));

            // ErrorPerson picks two options at once; the page answers with a result starting
            // "ok,".
            Assert.StartsWith("ok,", Site.Value(Post("DrugError", "AddData", "patName", "病人", "ErrorPerson", "护士,护师", "SentToPat", "是", "ReportDate", Day(6).ToString("yyyy-MM-dd HH:mm:ss"),
                "ReportDeptName", dept, "ReportDeptCode", "1003", "ReportUserSysId", reporter, "ReportUserName", reporter), "result"));
            JToken nurse = List("SummaryStatistics", "GetDeptSummaryStatisticForNurse", Year(year, "CardTypeNurse", "给药类错误上报表", "CardField", "发生错误人员")).Single();
            // Each chosen option's column counts 1, and an option nobody chose comes back empty,
            // not 0.
            Assert.Equal(new[] { "1", "1", "" }, Values(nurse, "HSCOUNT", "hsCOUNT", "SXSCOUNT"));
            //跌倒坠床的步态
            foreach (string gait in new[] { "正常或卧床不能活动", "双下肢虚弱无力", "正常或卧床不能活动" })
            {
                // Three fall cards: two with the first gait value, one with the second.
                Assert.StartsWith("ok,", Site.Value(Post("FallEventNew", "AddData", "patName", "病人", "Gait", gait, "ReportDate", Day(6).ToString("yyyy-MM-dd HH:mm:ss"),
                    "ReportDeptName", dept, "ReportDeptCode", "1003", "ReportUserSysId", reporter, "reportType", "2"), "result"));
            }
            nurse = List("SummaryStatistics", "GetDeptSummaryStatisticForNurse", Year(year, "CardTypeNurse", "跌倒坠床上报表", "CardField", "步态")).Single();
            // Gait counts are 2 and 1, and the unused option's column is empty.
            Assert.Equal(new[] { "2", "1", "" }, Values(nurse, "ZCWCBNHDCOUNT", "SXZXRWLCOUNT", "CJHGNZACOUNT"));
        }

        [Fact]
        public void NursingCardsAreGroupedByQuarterMonthAndYear()
        {
            Add(2, Day(2), 4, 4);
            Add(2, Day(5), 4, 4);
            Add(2, Day(5, 20), 4, 4);
            Add(2, Day(11), 4, 4);
            // This card falls two years before the test's year and counts only in the yearly
            // comparison.
            Add(2, new DateTime(year - 2, 7, 1), 4, 4);

            Func<string, string[]> counts = type => List("DetailStatisticForCard", "GetNurseQuarterYearCompare", "txtYear", year.ToString(), "StatisticalType", type)
                .Select(r => (string)r["COUNT"]).ToArray();
            // Type 0 groups by quarter: Q1 has February, Q2 the two May cards, Q3 none, Q4
            // November.
            Assert.Equal(new[] { "1", "2", "0", "1" }, counts("0"));
            // Type 2 gives twelve months: February 1, May 2, November 1.
            Assert.Equal(new[] { "0", "1", "0", "0", "2", "0", "0", "0", "0", "0", "1", "0" }, counts("2"));
            // Type 1 gives three years: year-2 has 1, year-1 has 0, and the test year has 4.
            Assert.Equal(new[] { "1", "0", "4" }, counts("1"));
        }

        /// <summary>
        /// A column name ending in '#' makes a decimal column without the '#', e.g. "CASE_JXSJ#"
        /// becomes decimal CASE_JXSJ; all others are strings.
        /// </summary>
        private static DataTable Table(string[] columns, params object[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string column in columns)
            {
                dt.Columns.Add(column.TrimEnd('#'), column.EndsWith("#") ? typeof(decimal) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                dt.Rows.Add(row);
            }
            return dt;
        }

        [Fact]
        public void MergingFillsEmptyColumnsByKeyAndSummingAddsTheCounts()
        {
            SummaryStatisticsBLL bll = new SummaryStatisticsBLL(hisDataObj);

            //按科室合并：已有的值不改，空的补上，新科室加一行；多列联合键
            DataTable dt = Table(new[] { "REPORT_DEPT_ID", "MECOUNT", "NECOUNT" });
            // Merging into an empty table adds department 1 with MECOUNT 2 and NECOUNT empty.
            bll.SetDataTable(dt, Table(new[] { "REPORT_DEPT_ID", "MECOUNT" }, new object[] { "1", "2" }), "REPORT_DEPT_ID");
            // Department 1 keeps MECOUNT 2 rather than 9 and only fills NECOUNT with 3. Department
            // 2 is new and gets a row with NECOUNT null, hence "2,1,".
            bll.SetDataTable(dt, Table(new[] { "REPORT_DEPT_ID", "MECOUNT", "NECOUNT" }, new object[] { "1", "9", "3" }, new object[] { "2", "1", null }), "REPORT_DEPT_ID");
            Assert.Equal(new[] { "1,2,3", "2,1," }, dt.Select().Select(r => string.Join(",", r.ItemArray)));
            dt = Table(new[] { "DEPT_NAME", "REPORT_USER_ID", "CASE_HL" });
            // The key is both columns together; the rows differ in REPORT_USER_ID, so both stay.
            bll.SetDataTable(dt, Table(new[] { "DEPT_NAME", "REPORT_USER_ID", "CASE_HL" }, new object[] { "内科", "1", "1" }, new object[] { "内科", "2", "4" }), "DEPT_NAME,REPORT_USER_ID", "");
            Assert.Equal(2, dt.Rows.Count);

            //按报告人累加数值列，COMMON_NAME 不累加
            DataTable sum = Table(new[] { "REPORT_NAME", "CASE_JXSJ#", "COMMON_NAME#" });
            // The first sum fills the empty table with 甲's row as is.
            bll.SetDataTableAndSumColumns(sum, Table(new[] { "REPORT_NAME", "CASE_JXSJ#", "COMMON_NAME#" }, new object[] { "甲", 1m, 5m }), "REPORT_NAME", "");
            // 甲's CASE_JXSJ becomes 1 + 2 = 3 while COMMON_NAME keeps 5; 乙 is new and gets its own
            // row.
            bll.SetDataTableAndSumColumns(sum, Table(new[] { "REPORT_NAME", "CASE_JXSJ#", "COMMON_NAME#" }, new object[] { "甲", 2m, 7m }, new object[] { "乙", 1m, 1m }), "REPORT_NAME", "");
            Assert.Equal(new[] { "甲,3,5", "乙,1,1" }, sum.Select().Select(r => string.Join(",", r.ItemArray)));
        }
    }
}
