/*
 * Exercises the nursing-event ajax page end to end for the nine card types by driving each
 * operation through the per-type command names in Types, then checking replies and, for ledgers
 * and review, the database itself. The helpers Add, Load and Search share the signed-in query
 * string and the per-instance day and dept, so each test sees only the cards it created. Because
 * xUnit builds a new instance for each test case, every test case gets fresh day and dept values.
 * Cards must be added before they are loaded, edited, voided or counted in a ledger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// NurseEventTypeAjax.aspx：九种护理类卡片（非计划再次手术 UNP、跌倒评估 SNF、护理投诉 NCS、意外伤害 AIR、输血反应 TRA、
    /// 压力性损伤认定 PIF、跌倒报告 FLS、非计划性拔管 UE、非计划住院 UHR）的上报、查询、加载、修改、作废，压力性损伤、跌倒、导管台账
    /// </summary>
    public class NurseEventTypeTests
    {
        /// <summary>
        /// Signed-in query string, passed with every post so the page accepts the calls.
        /// </summary>
        private readonly string query = Site.SignIn();

        //每个测试用自己的日期和科室名，查询与台账只看到本测试的卡片
        private readonly DateTime day = new DateTime(1901, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(36000));
        /// <summary>
        /// Twelve hex characters of a new GUID make the department name unique per test, so the
        /// ledger queries filtered by ReportDeptName count only this test's cards.
        /// </summary>
        private readonly string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Computed once per run; the tests assume cards get a number built from the type prefix
        /// and this yyyyMMdd string, so a run that crosses midnight could fail the prefix checks.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        //卡号前缀：上报、加载、加载时卡号字段、修改、作废、查询、日期字段、姓名字段、姓名列
        private static readonly Dictionary<string, string[]> Types = new Dictionary<string, string[]>
        {
            { "UNP", new[] { "AddData", "GetDataByCardNo", "cardNo", "UpdateData", "CancelData", "SearchData", "FirstOperationDate", "patName", "PAT_NAME" } },
            { "SNF", new[] { "AddFallEventRalriNia", "GetFallEventByCardNo", "CARD_NO", "UpdateFallEventRalriNia", "CancelDataFallEventRalriNia", "SearchDataNurseEventType", "ReportDate", "patName", "PAT_NAME" } },
            { "NCS", new[] { "AddNursingComplaint", "GetNursingComPlaintByCardNo", "CARD_NO", "UpdateNursingComplaint", "CancelDataNursingComplaiint", "SearchDataNursingComplaint", "ComPlaintDate", "patName", "PAT_NAME" } },
            { "AIR", new[] { "AddAccidentalInjuryReport", "GetAccidentalInjuryReportByCardNo", "cardNo", "UpdateAccidentalInjuryReportByCardNo", "CancelAccidentalData", "SearchDataSn", "reportTime", "patName", "PAT_NAME" } },
            { "TRA", new[] { "AddDataTR", "GetDataByCardNoTR", "cardNo", "UpdateDataTR", "CancelDataTR", "SearchDataTR", "reportDate", "patName", "PAT_NAME" } },
            { "PIF", new[] { "AddIdentification", "GetPressureIdentificationByCardNo", "CARD_NO", "UpdateIdentification", "CancelDataPressureIdentification", "SearchPressureIdentification", "ReportData", "patName", "PAT_NAME" } },
            { "FLS", new[] { "AddFallEventLsData", "GetFallEventLsDataByCardNo", "cardNo", "UpdateFallEventLsData", null, null, "ReportDate", "patName", "PAT_NAME" } },
            { "UE", new[] { "AddExtubation", "GetExtubation", "CARD_NO", "UpdateExtubation", null, null, "HappenDate", "PatInHosId", "PAT_IN_HOS_ID" } },
            { "UHR", new[] { "AddUnplannedHospital", "GetUnplannedHospitalByCardNo", "cardNo", "UpdateUnplannedHospital", null, null, "admissionTime", "patName", "PAT_NAME" } }
        };

        /// <summary>
        /// Every event-type command goes to the same page; para picks the command and fields are
        /// name/value pairs.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("NurseEventTypeAjax.aspx", para, query, fields);
        }

        /// <summary>
        /// Dates are sent in yyyy-MM-dd form, the form the search and ledger date fields are given
        /// throughout.
        /// </summary>
        private static string Date(DateTime value)
        {
            return value.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 上报一张卡片（fields 在前，同名字段以其为准；跟踪记录条数默认为0），返回卡号
        /// </summary>
        private string Add(string type, string name, DateTime date, params string[] fields)
        {
            // Indexes into Types: 0 add command, 6 date field, 7 name field; the department and a
            // zero track-record count are always appended after the caller's fields.
            string[] t = Types[type];
            // For UE, index 7 is the in-hospital id field, so the name argument is stored there
            // rather than as a patient name.
            string result = Site.Value(Post(t[0], fields.Concat(new[] { t[7], name, t[6], Date(date), "deptName", dept, "tableObjectlength", "0" }).ToArray()), "result");
            Assert.StartsWith("ok,", result);
            // A reply such as "ok,UNP" followed by today and a serial becomes the card number by
            // dropping the three characters "ok,".
            return result.Substring(3);
        }

        private string[] Load(string type, string cardNo)
        {
            string[] t = Types[type];
            // The load reply is XML; an unknown card number yields a document without a list
            // element.
            XElement list = XDocument.Parse(Post(t[1], t[2], cardNo)).Root.Element("list");
            // Returns the name column (index 8) of each row, or an empty array when no list came
            // back, which is what the unknown-card assertions rely on.
            return list == null ? new string[0] : list.Elements("row").Select(r => r.Element(t[8]).Value).ToArray();
        }

        private string[] Search(string type)
        {
            string[] t = Types[type];
            // Searches a single day (begin and end both equal day) and keeps the server's order,
            // which the search test expects to be newest first; notOperation 0 selects the
            // first-operation date for UNP.
            return JArray.Parse(Site.Value(Post(t[5], "text_begin_date", Date(day), "text_end_date", Date(day), "notOperation", "0"), "list")).Select(r => (string)r["CARD_NO"]).ToArray();
        }

        private static string[] CardNos(string reply)
        {
            // Sorting makes the ledger assertions independent of the order the server returns rows
            // in.
            return JArray.Parse(Site.Value(reply, "list")).Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray();
        }

        [Theory]
        [InlineData("UNP")]
        [InlineData("SNF")]
        [InlineData("NCS")]
        [InlineData("AIR")]
        [InlineData("TRA")]
        [InlineData("PIF")]
        [InlineData("FLS")]
        [InlineData("UE")]
        [InlineData("UHR")]
        public void EachTypeIsSubmittedUnderItsPrefixAndLoadedByCardNo(string type)
        {
            // Both cards use the same day, so the only difference between them is the serial part
            // of the generated number.
            string first = Add(type, "张三", day);
            string second = Add(type, "李四", day);
            Assert.StartsWith(type + Today, first);
            Assert.StartsWith(type + Today, second);
            Assert.NotEqual(first, second);
            Assert.Equal(new[] { "张三" }, Load(type, first));
            // A number built from the type plus "-NONE" cannot match the type+yyyyMMdd pattern, so
            // it is a card number that is never issued.
            Assert.Empty(Load(type, type + "-NONE"));
        }

        [Theory]
        [InlineData("UNP")]
        [InlineData("SNF")]
        [InlineData("NCS")]
        [InlineData("AIR")]
        [InlineData("TRA")]
        [InlineData("PIF")]
        [InlineData("FLS")]
        [InlineData("UE")]
        [InlineData("UHR")]
        public void EditChangesTheCardAndRefusesAnUnknownCardNo(string type)
        {
            string[] t = Types[type];
            string cardNo = Add(type, "张三", day);
            // The date is resent with the new name so the card stays on the test's day; the
            // track-record count of zero is also required here as in Add.
            Assert.StartsWith("ok", Site.Value(Post(t[3], t[2], cardNo, t[7], "张三丰", t[6], Date(day), "tableObjectlength", "0"), "result"));
            Assert.Equal(new[] { "张三丰" }, Load(type, cardNo));
            // Editing a card number that does not exist must report notok rather than insert a new
            // card.
            Assert.Equal("notok", Site.Value(Post(t[3], t[2], type + "-NONE", t[7], "王五", "tableObjectlength", "0"), "result"));
        }

        [Theory]
        [InlineData("UNP")]
        [InlineData("SNF")]
        [InlineData("NCS")]
        [InlineData("AIR")]
        [InlineData("TRA")]
        [InlineData("PIF")]
        public void SearchFindsTheCardsOfThePeriodUntilTheyAreVoided(string type)
        {
            // Only the six types with a cancel and search command (indexes 4 and 5 not null) are
            // listed for this test.
            string[] t = Types[type];
            string first = Add(type, "张三", day);
            string second = Add(type, "李四", day);
            // Filed on the following day, so the single-day search must leave it out.
            Add(type, "王五", day.AddDays(1));
            // second comes before first, so results are expected newest first.
            Assert.Equal(new[] { second, first }, Search(type));

            // Every cancel command takes the number in a field named cardNo, whatever the type's
            // load field is called.
            Assert.Equal("ok", Site.Value(Post(t[4], "cardNo", first), "result"));
            Assert.Equal(new[] { second }, Search(type));
            //跌倒评估表按卡号加载时不看作废标记
            Assert.Equal(type == "SNF" ? new[] { "张三" } : new string[0], Load(type, first));
            Assert.Equal("notok", Site.Value(Post(t[4], "cardNo", type + "-NONE"), "result"));
        }

        /// <summary>
        /// 非计划再次手术按 notOperation 查首次手术日期（0）或另一版表单的手术时间
        /// </summary>
        [Fact]
        public void ReoperationSearchUsesTheFirstOperationOrTheOtherFormsOperationTime()
        {
            // The other form's operation time is three days after the first operation date, so
            // each notOperation value can be told apart by the day searched.
            string cardNo = Add("UNP", "张三", day, "pYOperationTime", Date(day.AddDays(3)));
            Func<string, DateTime, string[]> search = (notOperation, date) => JArray.Parse(Site.Value(Post("SearchData", "text_begin_date", Date(date), "text_end_date", Date(date),
                "notOperation", notOperation), "list")).Select(r => (string)r["CARD_NO"]).ToArray();
            // With notOperation 0 the search matches day (the FirstOperationDate set by Add); with
            // 1 it ignores that date and matches only day+3.
            Assert.Equal(new[] { cardNo }, search("0", day));
            Assert.Empty(search("1", day));
            Assert.Equal(new[] { cardNo }, search("1", day.AddDays(3)));
        }

        /// <summary>
        /// 跌倒评估表的追踪记录随卡片保存，修改时整体替换
        /// </summary>
        [Fact]
        public void FallAssessmentKeepsItsTrackRecordsAndEditReplacesThem()
        {
            // tableObjectlength gives how many indexed track-record field groups (suffix 0, 1,
            // ...) the page reads; here one group with suffix 0.
            string cardNo = Add("SNF", "张三", day, "tableObjectlength", "1", "TrackRecordDateTime0", Date(day), "TrackRecordTextarea0", "已复查", "TrackRecordName0", "护士甲");
            XElement root = XDocument.Parse(Post("GetFallEventByCardNo", "CARD_NO", cardNo)).Root;
            // resultNurse carries the count of track records stored with the card.
            Assert.Equal("1", root.Element("resultNurse").Value);
            Assert.Equal("已复查", root.Element("listNurse").Element("row").Element("REMARK_CONTENT").Value);

            // The update reply repeats the card number after "ok,", unlike the plain "ok" checked
            // in the generic edit test.
            Assert.Equal("ok," + cardNo, Site.Value(Post("UpdateFallEventRalriNia", "CARD_NO", cardNo, "patName", "张三", "tableObjectlength", "2",
                "TrackRecordTextarea0", "一", "TrackRecordTextarea1", "二"), "result"));
            root = XDocument.Parse(Post("GetFallEventByCardNo", "CARD_NO", cardNo)).Root;
            // Exactly the two new records remain, so the record "已复查" saved at submit was replaced
            // rather than kept alongside.
            Assert.Equal(new[] { "一", "二" }, root.Element("listNurse").Elements("row").Select(r => r.Element("REMARK_CONTENT").Value).ToArray());
        }

        /// <summary>
        /// 台账：按上报日期和科室（QueryType 0），选中的护理方法、受伤程度、导管名称；作废的卡片不计
        /// </summary>
        [Fact]
        public void LedgersListTheCardsOfThePeriodDeptAndSelectedItems()
        {
            // QueryType 0 selects report date and report department; the pairs after it are shared
            // by all three ledgers below.
            string[] period = { "QueryType", "0", "statisticalDate", "SelfDate", "BeginDate", Date(day), "EndDate", Date(day), "ReportDeptName", dept };
            string turn = Add("PIF", "张三", day, "NursingMethod", "翻身");
            string bed = Add("PIF", "李四", day, "NursingMethod", "气垫床");
            // A card voided straight after submission, which the ledger must not count.
            Post("CancelDataPressureIdentification", "cardNo", Add("PIF", "王五", day, "NursingMethod", "翻身"));
            // Filed on the next day, outside the one-day period.
            Add("PIF", "赵六", day.AddDays(1), "NursingMethod", "翻身");
            // Expect turn and bed only: 王五 is voided and 赵六 is outside the period.
            Assert.Equal(new[] { turn, bed }.OrderBy(c => c), CardNos(Post("GetPressureData", period)));
            Assert.Equal(new[] { bed }, CardNos(Post("GetPressureData", period.Concat(new[] { "pressureMethoS", "气垫床" }).ToArray())));
            //按处理日期、责任科室：这些卡片不经审核流程
            Assert.Empty(CardNos(Post("GetPressureData", new[] { "QueryType", "1" }.Concat(period.Skip(2)).ToArray())));

            string light = Add("FLS", "张三", day, "FallEventInjuryDgree", "轻度");
            string heavy = Add("FLS", "李四", day, "FallEventInjuryDgree", "重度");
            // Both injury degrees appear without a filter; the FallEventLsd filter then narrows to
            // the heavy one.
            Assert.Equal(new[] { light, heavy }.OrderBy(c => c), CardNos(Post("GetFallEventLs", period)));
            Assert.Equal(new[] { heavy }, CardNos(Post("GetFallEventLs", period.Concat(new[] { "FallEventLsd", "重度" }).ToArray())));

            // A random prefix keeps these directly inserted card numbers unique across runs.
            string prefix = "CS" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Each row is suffix, catheter name, cancel flag; row 3 is a voided urinary catheter
            // that must never appear.
            foreach (string[] row in new[] { new[] { "1", "导尿管", "0" }, new[] { "2", "胃管", "0" }, new[] { "3", "导尿管", "1" } })
            {
                // Catheter slip cards are inserted straight into the table with the test's date
                // and department rather than through a page command.
                Site.Sql("INSERT INTO CATHETER_SLIPPAGE (AUTO_ID, CARD_NO, SLIP_NAME, CANCEL_DATA, REPORT_DATE, REPORT_DEPT_NAME) VALUES (nextval('SEQ_CATHETER_SLIPPAGE'), '"
                    + prefix + row[0] + "', '" + row[1] + "', " + row[2] + ", '" + Date(day) + "', '" + dept + "')");
            }
            // Filtering on one name gives only card 1, since card 3 with the same name is voided.
            Assert.Equal(new[] { prefix + "1" }, CardNos(Post("GetCatherterSlipLs", period.Concat(new[] { "SlipNames", "导尿管" }).ToArray())));
            // A comma-separated list matches any listed name, giving cards 1 and 2.
            Assert.Equal(new[] { prefix + "1", prefix + "2" }, CardNos(Post("GetCatherterSlipLs", period.Concat(new[] { "SlipNames", "导尿管,胃管" }).ToArray())));
        }

        /// <summary>
        /// 这些卡号前缀不在 ProcessPageBLL.AddProcessDataAndUpdateCard 的分支中：审核处理不成功，也不留处理记录
        /// </summary>
        [Fact]
        public void ReviewCannotMoveTheseCards()
        {
            string cardNo = Add("UNP", "张三", day);
            // A full approve-and-submit request; the expected notok shows this card prefix is not
            // handled by the review step.
            Assert.Equal("notok", Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", query, "divId", "divOtherPageProcess", "CardNo", cardNo, "hidPermissionId", "10",
                "reviewResult", "通过并提交", "txtFirstExaminOption", "通过", "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1", "IsCollaboration", "1"), "result"));
            // Site.Sql returns the scalar as a long here; zero rows confirms no processing log was
            // written for the refused review.
            Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "'"));
        }
    }
}
