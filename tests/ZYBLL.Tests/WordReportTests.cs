/*
 * Tests the Word export of statistical reports end to end: each test submits cards through the
 * reporting endpoints, asks WordReportAjax.aspx for a report, then checks tables, paragraph text
 * and chart values in the downloaded .docx. Submit posts one card and returns its card number.
 * Export requests a report, downloads it, collects the chart parts, removes drawings from
 * document.xml and opens the rest with NPOI. Cells, Values and Text then flatten the document for
 * assertions. Each test works inside its own random year, so counts include only the cards that
 * test submitted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NPOI.OpenXml4Net.OPC;
using NPOI.XWPF.UserModel;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// WordReportAjax.aspx：统计分析报告导出 Word（WordUtil），下载的文档用 NPOI 读回
    /// </summary>
    public class WordReportTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test signs in once and reuses this
        /// session for all its posts.
        /// </summary>
        private readonly string signIn = Site.SignIn();

        //每个测试用自己的上报年份（2100～2999，其他测试的卡片在 1901～1999 年）
        private readonly int year = 2100 + new Random(Guid.NewGuid().GetHashCode()).Next(900);

        /// <summary>
        /// 像上报页面一样提交一张医护不良事件卡片（pageName 为 Medical 或 Nurse），返回卡号
        /// </summary>
        private string Submit(string pageName, DateTime date, string dept, string eventType, params string[] more)
        {
            // Name/value pairs alternate; ReportData keeps the date but fixes the time at
            // 10:00:00, and the zero counts leave the patient, case, person and drug sub-tables
            // empty.
            string[] fields = { "CardState", "Submit", "pageName", pageName, "hidPermissionId", "1", "patName", "病人" + dept,
                "ReportData", date.ToString("yyyy-MM-dd 10:00:00"), "EventDate", date.ToString("yyyy-MM-dd HH:mm:ss"),
                "ReportDept", dept, "ReportDeptId", "1003", "Reporter", "护士甲", "ReportUserSysId", "1", "EventTypeParent", eventType,
                "EventPrePatStateCount", "0", "EventCaseCount", "0", "personCount", "0", "tableObjectlength", "0", "SuspectedDrugNum", "0" };
            // Pairs from more are appended after the defaults; a successful reply reads like
            // "ok,123", and Substring(3) returns "123".
            string result = Site.Value(Site.Post("MedicalNurseEventAjax.aspx", "AddMedicalNurseEventData", signIn, fields.Concat(more).ToArray()), "result");
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        /// <summary>
        /// 导出并下载报告；图表另读（NPOI 2.4.1 的 XWPFDocument 读不了含图表的段落，读文档前去掉图表位置）
        /// </summary>
        private XWPFDocument Export(string para, List<XDocument> charts, params string[] fields)
        {
            // The reply carries result and a relative url, which is joined to Site.Url for the
            // download.
            string reply = Site.Post("WordReportAjax.aspx", para, signIn, fields);
            Assert.Equal("ok", Site.Value(reply, "result"));
            byte[] docx;
            using (WebClient client = new WebClient())
            {
                docx = client.DownloadData(Site.Url + Site.Value(reply, "url"));
            }
            OPCPackage package = OPCPackage.Open(new MemoryStream(docx));
            // Chart parts are collected before document.xml is edited, in the order the package
            // returns them.
            foreach (PackagePart part in package.GetPartsByContentType("application/vnd.openxmlformats-officedocument.drawingml.chart+xml"))
            {
                charts.Add(XDocument.Load(part.GetInputStream()));
            }
            PackagePart document = package.GetPart(PackagingUriHelper.CreatePartName("/word/document.xml"));
            string xml = new StreamReader(document.GetInputStream()).ReadToEnd();
            // Each chart is referenced by one "<c:chart " element, so the reference count must
            // match the chart parts found.
            Assert.Equal(charts.Count, Regex.Matches(xml, "<c:chart ").Count);
            // Disposing the writer flushes the edited XML into the part; this must happen before
            // XWPFDocument parses the package.
            using (StreamWriter writer = new StreamWriter(document.GetOutputStream()))
            {
                writer.Write(Regex.Replace(xml, "<w:drawing>.*?</w:drawing>", ""));
            }
            return new XWPFDocument(package);
        }

        /// <summary>
        /// 表格各行的单元格文字
        /// </summary>
        private static string[][] Cells(XWPFTable table)
        {
            // Row by row, with each row's own cell count; a header row is row 0.
            return table.Rows.Select(r => r.GetTableCells().Select(c => c.GetText()).ToArray()).ToArray();
        }

        /// <summary>
        /// 图表的数值（各系列的值）
        /// </summary>
        private static string[] Values(XDocument chart)
        {
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            // Only c:val numbers are read, so category labels are skipped; values of all series
            // are concatenated, e.g. one series over seven age groups gives seven strings.
            return chart.Descendants(c + "val").Descendants(c + "v").Select(v => v.Value).ToArray();
        }

        private static string Text(XWPFDocument document)
        {
            // Paragraph text only; text inside tables is not included.
            return string.Join("\n", document.Paragraphs.Select(p => p.Text));
        }

        [Fact]
        public void NurseStatisticReportHoldsTheCountsOfTheSubmittedNurseCards()
        {
            // The same day is used as BeginDate and EndDate.
            DateTime day = new DateTime(year, 3, 5, 9, 0, 0);
            Submit("Nurse", day, "内科", "4", "patAge", "35岁");
            Submit("Nurse", day, "外科", "5", "patAge", "38岁");
            Submit("Nurse", day, "外科", "5", "patAge", "72岁");
            // The Medical card must not count in the nurse report: ages 35 and 38 give 2 of 3
            // (66.67%) in 15-40, and 72 gives 1 of 3 (33.33%) in 71-80.
            Submit("Medical", day, "内科", "1", "patAge", "5岁");

            List<XDocument> charts = new List<XDocument>();
            XWPFDocument document = Export("OutWord", charts, "wordName", "护理不良事件病人年龄统计",
                "BeginDate", day.ToString("yyyy-MM-dd"), "EndDate", day.ToString("yyyy-MM-dd"));
            string[][] rows = Cells(document.Tables.Single());
            Assert.Equal(new[] { "病人年龄", "人数", "所占比例" }, rows[0]);
            Assert.Equal(new[] { "<1岁", "0", "0.00%" }, rows[1]);
            Assert.Equal(new[] { "15-40岁", "2", "66.67%" }, rows[3]);
            Assert.Equal(new[] { "71-80岁", "1", "33.33%" }, rows[6]);
            Assert.Contains("由图可见：发生最多的是15-40岁,数量为2例。", Text(document));
            //饼图和柱状图
            Assert.Equal(2, charts.Count);
            // Seven age groups; the third holds 2 and the sixth holds 1, and both charts carry the
            // same values.
            Assert.All(charts, chart => Assert.Equal(new[] { "0", "0", "2", "0", "0", "1", "0" }, Values(chart)));

            //学历统计的各行为中专、大专、本科及以上
            Submit("Nurse", day, "内科", "4", "Education", "大专");
            // Only the card with Education counts, so 1 of 1 gives 100.00%.
            document = Export("OutWord", new List<XDocument>(), "wordName", "护理不良事件学历统计", "BeginDate", day.ToString("yyyy-MM-dd"), "EndDate", day.ToString("yyyy-MM-dd"));
            Assert.Equal(new[] { "大专", "1", "100.00%" }, Cells(document.Tables.Single())[2]);
        }

        [Fact]
        public void HospitalStatisticReportHoldsTheYearCountsByCardKind()
        {
            Submit("Medical", new DateTime(year, 4, 1, 9, 0, 0), "内科", "1");
            Submit("Nurse", new DateTime(year, 4, 2, 9, 0, 0), "内科", "4");
            Submit("Nurse", new DateTime(year, 4, 3, 9, 0, 0), "外科", "5");

            List<XDocument> charts = new List<XDocument>();
            // QueryType 0 with statisticalDate Year covers the whole test year: 1 Medical of 3
            // (33.33%) and 2 Nurse (66.67%).
            XWPFDocument document = Export("OutWord", charts, "wordName", "全院不良事件统计分析", "QueryType", "0", "statisticalDate", "Year", "txtYear", year.ToString());
            string[][] rows = Cells(document.Tables.Single());
            Assert.Equal(new[] { "事件类型", "例数", "占比" }, rows[0]);
            // Contains compares the arrays by content, so the test does not fix the row order.
            Assert.Contains(new[] { "医疗不良事件", "1", "33.33%" }, rows);
            Assert.Contains(new[] { "护理不良事件", "2", "66.67%" }, rows);
            Assert.Contains("由图可见：发生最多的是护理不良事件,数量为2例。", Text(document));
            Assert.Equal(2, charts.Count);
        }

        [Fact]
        public void NurseQuarterReportListsTheQuarterNurseCardsAndTheFalls()
        {
            DateTime day = new DateTime(year, 5, 10, 9, 0, 0);
            Submit("Nurse", day, "内科", "4");
            Submit("Nurse", day.AddDays(1), "内科", "4");
            Submit("Nurse", day, "外科", "5");
            // AddMonths(3) moves this card to August, in the third quarter.
            Submit("Nurse", day.AddMonths(3), "外科", "6");
            // A fall report filed on the same day; its answer must also begin with "ok,".
            string fall = Site.Value(Site.Post("FallEventNewAjax.aspx", "AddData", signIn, "ReportDate", day.ToString("yyyy-MM-dd 10:00:00"), "ReportDeptCode", "1003",
                "ReportDeptName", "内科", "ReportUserSysId", "1", "ReportUserName", "护士甲", "patName", "病人", "FallPlace", "病房", "InjuryLevel", "轻度伤害", "reportType", "2"), "result");
            Assert.StartsWith("ok,", fall);

            List<XDocument> charts = new List<XDocument>();
            XWPFDocument document = Export("OutWordNurseAll", charts, "txtQuarter", year.ToString(), "selQuarter", "2");
            string text = Text(document);
            Assert.StartsWith(year + "年第2季度护理不良事件案例原因分析报告", text);
            //第二季度的三张护理卡片，第三季度的不在内
            string[][] rows = Cells(document.Tables.Single());
            // One header row plus the three second-quarter cards.
            Assert.Equal(4, rows.Length);
            // Sorted because the order of the rows is not asserted.
            Assert.Equal(new[] { "内科", "内科", "外科" }, rows.Skip(1).Select(r => r[0]).OrderBy(d => d));
            // Column 4 holds the event type; the two type 4 cards show as 跌倒/坠床.
            Assert.Equal(2, rows.Count(r => r[4] == "跌倒/坠床"));
            Assert.Contains("由上图可以看出：跌倒/坠床 有2 例。给药错误 有1 例。", text);
            Assert.Contains("从上图表看出，跌倒高发地点是病房,跌倒伤害以轻度伤害为主。", text);
            Assert.Contains("现将我院" + year + "年第2季度护理不良事件报告统计分析如下", text);
            Assert.Contains("由事件类型统计来看，跌倒/坠床类事件最多", text);
            //事件类型、科室、级别的饼图和柱状图，跌倒的三个柱状图
            Assert.Equal(6, charts.Count);
            // The first two charts hold 2 for 跌倒/坠床 and 1 for 给药错误.
            Assert.Equal(new[] { "2", "1" }, Values(charts[0]));
            Assert.Equal(new[] { "2", "1" }, Values(charts[1]));
        }

        [Fact]
        public void YearReportCountsTheYearCardsBySeriesMonthAndDepartment()
        {
            //五个科室各一种事件类型，科一、诊疗事件最多；护理卡片两个班次
            Submit("Medical", new DateTime(year, 1, 8, 9, 0, 0), "科一", "1", "EventGrate", "3");
            // Both January cards are in 科一 with EventGrate 3, so 科一, 诊疗事件 and Ⅲ级 lead.
            Submit("Medical", new DateTime(year, 1, 9, 9, 0, 0), "科一", "1", "EventGrate", "3");
            Submit("Medical", new DateTime(year, 2, 3, 9, 0, 0), "科三", "3");
            Submit("Nurse", new DateTime(year, 2, 4, 9, 0, 0), "科四", "4", "BanCi", "白班");
            Submit("Nurse", new DateTime(year, 3, 1, 9, 0, 0), "科五", "5", "BanCi", "大夜班");
            Submit("Nurse", new DateTime(year, 3, 2, 9, 0, 0), "科六", "6", "BanCi", "白班");
            // Previous-year card: this year has 6 against 1, an increase of 5.
            Submit("Nurse", new DateTime(year - 1, 6, 1, 9, 0, 0), "科六", "6", "BanCi", "白班");

            List<XDocument> charts = new List<XDocument>();
            XWPFDocument document = Export("OutWordAll", charts, "txtYear", year.ToString());
            string text = Text(document);
            Assert.Contains(year + "年医疗（安全）不良事件汇总分析报告", text);
            Assert.Contains("（一）上报例数：" + year + "年全年全院共上报不良事件6例,与" + (year - 1) + " 年全年相比增加5例。", text);
            //前五位从最多的一行起
            Assert.Contains("上报前五位科室（按上报数从高向低排序）依次为科一,", text);
            Assert.Contains("前五位（按从高向低排序）类型分别是诊疗事件、", text);
            Assert.Contains("从图5可以看出,Ⅲ级事件数量最多", text);
            //表1：各系列1-12月份
            string[][] months = Cells(document.Tables[0]);
            // Column 1 counts Medical cards and column 2 counts Nurse cards, and the last cell is
            // the month total; January has 2 Medical.
            Assert.Equal(new[] { "1月", "2", "0", "0", "0", "0", "0", "0", "2" }, months[1]);
            Assert.Equal(new[] { "2月", "1", "1", "0", "0", "0", "0", "0", "2" }, months[2]);
            // Row 13 follows the header and the twelve months; only the first eight cells are
            // compared, giving 3 Medical and 3 Nurse.
            Assert.Equal(new[] { "合计", "3", "3", "0", "0", "0", "0", "0" }, months[13].Take(8));
            Assert.NotEmpty(charts);
        }

        [Fact]
        public void ReportsThatCannotBeMadeAnswerNotok()
        {
            //报告名不是可导出的统计、年份不是数
            Assert.Equal("notok", Site.Value(Site.Post("WordReportAjax.aspx", "OutWord", signIn, "wordName", "../护理事件"), "result"));
            Assert.Equal("notok", Site.Value(Site.Post("WordReportAjax.aspx", "OutWordAll", signIn, "txtYear", "../2024"), "result"));
        }
    }
}
