/*
 * Drives the adverse event Ajax page end to end: tests post form fields through the Site helpers,
 * then check both the JSON reply and the database rows. Each test instance gets a fresh sign-in, a
 * random reporter id, a random department name and a random report day, so searches filtered on
 * those values return only the cards that test made. Submit and AddExposure build a full report
 * form and return the new card number. State, Logs and ExposureState read the database to check a
 * card's status and its count of workflow log rows. Each test chains dependent calls on the same
 * card: submit, load, search, edit, process, void and count.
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
    /// MedicalNurseEventAjax.aspx：医护不良事件（ME、MT、NE、MDE、CEE）卡片的上报、读取、查询、修改、作废、状态、预览及流程，
    /// 职业暴露（OIE）卡片及其跟踪记录，案例讨论、事件处理、连续质量改进，统计
    /// </summary>
    public class MedicalNurseEventPageTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test signs in anew. The exposure
        /// test swaps this field to sign in as the reporter and then restores it, and Post always
        /// sends whichever value is current.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人、上报科室和上报日期，查询只看到本测试的卡片
        private readonly string user = "U" + Tag();
        /// <summary>
        /// Tag returns 10 hex characters, so the reporter and department look like "U" or "科"
        /// followed by those 10 characters and differ on every run.
        /// </summary>
        private readonly string dept = "科" + Tag();
        /// <summary>
        /// Adds 0 to 35999 days to the first day of 1901, so the report day falls somewhere between
        /// 1901 and 1999. The Random is seeded from a Guid hash so that instances created at the
        /// same moment still get different days.
        /// </summary>
        private readonly DateTime day = new DateTime(1901, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(36000));

        private static string Tag()
        {
            // The "N" format gives 32 hex digits with no hyphens, and only the first 10 are kept.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string para, params string[] fields)
        {
            // Every call goes to the same page, with para as the action name and fields as
            // alternating name and value pairs.
            return Site.Post("MedicalNurseEventAjax.aspx", para, signIn, fields);
        }

        private string Result(string para, params string[] fields)
        {
            // Callers compare this value with "ok", "notok", "0" or "ok," followed by the card
            // number, depending on the action.
            return Site.Value(Post(para, fields), "result");
        }

        /// <summary>
        /// 返回中 list 的 JSON 的卡号，按卡号排序
        /// </summary>
        private string[] Found(string para, params string[] fields)
        {
            // The reply's list is itself a JSON string, so it is parsed a second time. Sorting
            // lets tests compare it with expected arrays that are also sorted.
            return JArray.Parse(Site.Value(Post(para, fields), "list")).Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray();
        }

        /// <summary>
        /// 同名字段以 more 中的为准
        /// </summary>
        private static string[] Merge(string[] fields, string[] more)
        {
            // Fields are flat pairs: names sit at even indexes and values at odd ones. The more
            // array must have an even length, or reading more[i + 1] goes out of range.
            List<string> all = new List<string>(fields);
            for (int i = 0; i < more.Length; i += 2)
            {
                int at = all.IndexOf(more[i]);
                // The even-index check stops a value that happens to equal a field name from being
                // overwritten. For example, merging a,1,b,2 with b,9,c,3 yields a,1,b,9,c,3.
                if (at >= 0 && at % 2 == 0)
                {
                    all[at + 1] = more[i + 1];
                }
                else
                {
                    all.Add(more[i]);
                    all.Add(more[i + 1]);
                }
            }
            return all.ToArray();
        }

        /// <summary>
        /// 像上报页面一样提交卡片：一条患者状态、事件情况、当事人、追踪记录和相关药品，返回卡号
        /// </summary>
        private string Submit(string pageName, string cardState, string patName, params string[] more)
        {
            // Each indexed field (suffix 0) is paired with a count field that tells the server how
            // many rows to read. The event time is 08:00 and the report time is 10:00 on the same
            // day, so the default card counts as reported on time.
            string[] fields = { "CardState", cardState, "pageName", pageName, "hidPermissionId", "1", "patName", patName,
                "ReportData", day.ToString("yyyy-MM-dd 10:00:00"), "EventDate", day.ToString("yyyy-MM-dd 08:00:00"),
                "ReportDept", dept, "ReportDeptId", "1003", "Reporter", "护士甲", "ReportUserSysId", user, "EventTypeParent", "1",
                "EventPrePatStateCount", "1", "EventPrePatState0", "1", "PatStateChild0", "11", "EventCaseCount", "1", "EventCase0", "1", "EventCaseChild0", "11,12",
                "personCount", "1", "personName0", "张三", "tableObjectlength", "1", "TrackRecordDateTime0", day.ToString("yyyy-MM-dd"), "TrackRecordTextarea0", "已随访",
                "SuspectedDrugNum", "1", "GenericName0", "阿莫西林" };
            string result = Result("AddMedicalNurseEventData", Merge(fields, more));
            Assert.StartsWith("ok,", result);
            // Strips the three-character "ok," prefix, leaving only the card number.
            return result.Substring(3);
        }

        private static object State(string cardNo)
        {
            // Callers compare the result with decimal values such as 2m, so the state column comes
            // back as a decimal.
            return Site.Sql("SELECT REPORT_CARD_STATE FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = '" + cardNo + "'");
        }

        private static long Logs(string cardNo)
        {
            // Convert.ToInt64 accepts whichever numeric type the COUNT query returns.
            return Convert.ToInt64(Site.Sql("SELECT COUNT(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "'"));
        }

        #region 医护不良事件卡片

        [Fact]
        public void SubmittedAndSavedCardsAreLoadedWithTheirChildrenAndFoundByStage()
        {
            string medical = Submit("Medical", "Submit", "病人甲");
            string nurse = Submit("Nurse", "SaveNotSubmit", "病人乙");
            //本站点的配置：医师、护士报告直接上报（2）并记录流程日志；保存未提交为 10，不记录
            Assert.Equal(2m, State(medical));
            Assert.Equal(10m, State(nurse));
            Assert.Equal(1L, Logs(medical));
            Assert.Equal(0L, Logs(nurse));

            // A single load returns the card's parent row and each kind of child row in separate
            // lists.
            string reply = Post("GetReportCardDataByCardNo", "cardNo", nurse);
            Assert.Equal("病人乙", (string)Site.Rows(reply, "list_MedicalEventData").Single()["PAT_NAME"]);
            Assert.Equal("11", (string)Site.Rows(reply, "list_PatStateData").Single()["PAT_STATE_CHILD"]);
            Assert.Equal("11,12", (string)Site.Rows(reply, "list_EventCaseData").Single()["EVENT_CASE_CHILD"]);
            Assert.Equal("张三", (string)Site.Rows(reply, "list_EventPersonData").Single()["PERSON_NAME"]);
            // The follow-up note sent as TrackRecordTextarea0 comes back in listNurse as
            // REMARK_CONTENT.
            Assert.Equal("已随访", (string)Site.Rows(reply, "listNurse").Single()["REMARK_CONTENT"]);
            Assert.Equal("0", Site.Value(reply, "resultError"));

            //按阶段查询：上报日期和页面类型
            string date = day.ToString("yyyy-MM-dd");
            string[] found = Found("SearchMedicalAdverseEventData", "text_begin_date", date, "text_end_date", date, "pageName", "Medical");
            Assert.Contains(medical, found);
            Assert.DoesNotContain(nurse, found);
            Assert.Contains(nurse, Found("SearchMedicalAdverseEventData", "text_begin_date", date, "text_end_date", date, "pageName", "Nurse"));
            // With the next day as the begin date and no end date, the search no longer matches
            // the card.
            Assert.DoesNotContain(medical, Found("SearchMedicalAdverseEventData", "text_begin_date", day.AddDays(1).ToString("yyyy-MM-dd"), "pageName", "Medical"));
            //处理中的卡片：按卡片类型
            Assert.Contains(medical, Found("SearchDataProcessThing", "CheckType", "1", "text_begin_date", date, "text_end_date", date));

            //漏填上报日期：不保存，不回复
            Assert.Equal("", Post("AddMedicalNurseEventData", "CardState", "Submit", "pageName", "Medical", "patName", "病人丙" + user, "tableObjectlength", "0", "SuspectedDrugNum", "0"));
            // The patient name includes the unique user tag, so this count only sees rows from the
            // rejected post: zero means nothing was saved.
            Assert.Equal(0L, Convert.ToInt64(Site.Sql("SELECT COUNT(*) FROM MEDICAL_ADVERSE_EVENT WHERE PAT_NAME = '病人丙" + user + "'")));
        }

        [Fact]
        public void CardNumberPrefixFollowsThePageNameAndOnlyDrugErrorsKeepTheirDrugs()
        {
            // Each page name maps to its expected card number prefix and its stored PAGE_TYPE.
            Dictionary<string, string[]> pages = new Dictionary<string, string[]>
            {
                { "Medical", new[] { "ME", "1" } }, { "MedicalTechnician", new[] { "MT", "11" } }, { "Nurse", new[] { "NE", "2" } },
                { "MedicalError", new[] { "MDE", "8" } }, { "CriticalErrorEvent", new[] { "CEE", "9" } }
            };
            foreach (KeyValuePair<string, string[]> page in pages)
            {
                string cardNo = Submit(page.Key, "Submit", "病人甲");
                // The number is built from the prefix, today's date in yyyyMMdd form from the
                // clock (not the random report day), and then four or more digits.
                Assert.Matches("^" + page.Value[0] + DateTime.Now.ToString("yyyyMMdd") + "\\d{4,}$", cardNo);
                string reply = Post("GetReportCardDataByCardNo", "cardNo", cardNo);
                Assert.Equal(page.Value[1], (string)Site.Rows(reply, "list_MedicalEventData").Single()["PAGE_TYPE"]);
                // Submit sends one suspected drug for every page, yet resultError reads "1" only
                // for the MDE page.
                Assert.Equal(page.Value[0] == "MDE" ? "1" : "0", Site.Value(reply, "resultError"));
            }
        }

        [Fact]
        public void EditingASavedCardReplacesItsChildrenAndSubmitsItOnce()
        {
            string cardNo = Submit("Nurse", "SaveNotSubmit", "病人甲");
            // This edit sends the numeric state "2" instead of "Submit". It sends no
            // EventCaseCount and zero track and drug rows, so the card's child rows are rewritten
            // from this form.
            string[] edit = { "CARD_NO", cardNo, "CardState", "2", "pageName", "Nurse", "patName", "病人乙", "ReportData", day.ToString("yyyy-MM-dd 11:00:00"),
                "ReportDept", dept, "ReportDeptId", "1003", "Reporter", "护士乙", "ReportUserSysId", user,
                "personCount", "2", "personName0", "李四", "personName1", "王五", "tableObjectlength", "0", "SuspectedDrugNum", "0" };
            Assert.Equal("ok", Result("UpdateMedicalAdverseEventData", edit));
            string reply = Post("GetReportCardDataByCardNo", "cardNo", cardNo);
            Assert.Equal("病人乙", (string)Site.Rows(reply, "list_MedicalEventData").Single()["PAT_NAME"]);
            Assert.Equal(new[] { "李四", "王五" }, Site.Rows(reply, "list_EventPersonData").Select(r => (string)r["PERSON_NAME"]));
            // The event case rows from the first save are gone because the edit sent none.
            Assert.Empty(Site.Rows(reply, "list_EventCaseData"));
            Assert.Equal(2m, State(cardNo));
            // Moving the card from saved (10) to 2 writes exactly one workflow log row.
            Assert.Equal(1L, Logs(cardNo));

            //再次提交：卡片已不是保存状态，状态和流程日志不变
            Assert.Equal("ok", Result("UpdateMedicalAdverseEventData", edit));
            Assert.Equal(1L, Logs(cardNo));
            // An unknown card number makes the update report notok.
            Assert.Equal("notok", Result("UpdateMedicalAdverseEventData", "CARD_NO", "NE-none", "CardState", "2", "tableObjectlength", "0", "SuspectedDrugNum", "0"));

            //上报人以外的登录用户（管理员）以 23 修改：记流程日志
            string other = Submit("Nurse", "SaveNotSubmit", "病人丙");
            // Merge reuses the whole edit form and overrides only the card number and the state.
            Assert.Equal("ok", Result("UpdateMedicalAdverseEventData", Merge(edit, new[] { "CARD_NO", other, "CardState", "23" })));
            Assert.Equal(1L, Logs(other));
        }

        [Fact]
        public void StateChangesVoidingAndPreview()
        {
            string first = Submit("Medical", "Submit", "病人甲"), second = Submit("Medical", "Submit", "病人乙"), kept = Submit("Medical", "Submit", "病人丙");
            // UpdateCardState writes the value sent straight into the card's state column.
            Assert.Equal("ok", Result("UpdateCardState", "CARD_NO", first, "CARD_STATE", "22"));
            Assert.Equal(22m, State(first));
            Assert.Equal("notok", Result("UpdateCardState", "CARD_NO", "ME-none", "CARD_STATE", "22"));

            //作废一张，或以 'a','b' 形式作废多张；作废的卡片不再被查到
            Assert.Equal("ok", Result("CancelMedicalAdverseEventData", "str_cardNo", first));
            // Voiding a quoted, comma-separated list returns ok even when one of its numbers does
            // not exist. A single unknown number on its own returns notok.
            Assert.Equal("ok", Result("CancelMedicalAdverseEventData", "str_cardNo", "'" + second + "','ME-none'"));
            Assert.Equal("notok", Result("CancelMedicalAdverseEventData", "str_cardNo", "ME-none"));
            string date = day.ToString("yyyy-MM-dd");
            // This search omits pageName, so it covers all page types for the day.
            string[] found = Found("SearchMedicalAdverseEventData", "text_begin_date", date, "text_end_date", date);
            Assert.Contains(kept, found);
            Assert.DoesNotContain(first, found);
            Assert.DoesNotContain(second, found);

            //打印预览：未保存的卡片缓存起来，返回其键；预览页按键取回卡片（XML）
            string review = Result("ReviewPage", "CardState", "Submit", "pageName", "Medical", "patName", "病人丁", "tableObjectlength", "0", "SuspectedDrugNum", "0");
            // The returned key is 14 digits followed by 32 lowercase hex characters.
            Assert.Matches("^ok,\\d{14}[0-9a-f]{32}$", review);
            // The key goes to a separate page with an empty action. Comparing on LocalName matches
            // the element whatever namespace the XML carries.
            XElement card = XElement.Parse(Site.Value(Site.Post("ReviewPageAjax.aspx", "", signIn, "key", review.Substring(3)), "result"));
            Assert.Equal("病人丁", card.Elements().Single(e => e.Name.LocalName == "PAT_NAME").Value);
            // A key with no cached card returns notok.
            Assert.Equal("notok", Site.Value(Site.Post("ReviewPageAjax.aspx", "", signIn, "key", "none"), "result"));
        }

        /// <summary>
        /// ProcessPageAjax.aspx 初审
        /// </summary>
        private static string Process(string signIn, string cardNo, string result, params string[] more)
        {
            // Posts the initial examination with permission 10 and the administrator as reviewer.
            // Extra fields are appended with Concat rather than Merge, so a repeated name would be
            // sent twice.
            string[] fields = { "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10", "fristExaminResult", result, "txtFirstExaminOption", "意见",
                "hidDeptName", "质控办", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1" };
            return Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", signIn, fields.Concat(more).ToArray()), "result");
        }

        [Fact]
        public void SubmittedCardsGoThroughTheWorkflowAndCountForTheDutyDepartment()
        {
            // A unique duty department id means the statistics search below can match only this
            // test's card.
            string dutyDeptId = "D" + Tag();
            string passed = Submit("Medical", "Submit", "病人甲");
            // The duty department is sent as "name;id".
            Assert.Equal("ok", Process(signIn, passed, "通过并完成", "div_DutyDeptment", dept + ";" + dutyDeptId));
            Assert.Equal(3m, State(passed));
            //科室统计：已完成的卡片按最后处理日期和责任科室
            Assert.Equal(new[] { passed }, Found("SearchMedicalAdverseEventData", "hidpageType", "CheckDetailData", "select_Type", "1", "hidstatisticalDate", "Year",
                "hidquery_type", DateTime.Now.Year.ToString(), "hid_report_dept_id", dutyDeptId, "pageName", "Medical"));

            //补充拟制退回填报人：清除护理部签名
            string redraft = Submit("Nurse", "Submit", "病人乙", "nursingDepartmentsigNature", "护理部甲");
            Assert.Equal("ok", Process(signIn, redraft, "补充拟制", "UnPassReason", "资料不全"));
            // Sending the card back to the reporter sets its state to 1.
            Assert.Equal(1m, State(redraft));
            // DBNull.Value means the row still exists but the signature column is now null.
            Assert.Equal(DBNull.Value, Site.Sql("SELECT NURSING_DEPARTMENTSIG_NATURE FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = '" + redraft + "'"));
        }

        [Fact]
        public void DetailStatisticsFilterByPeriodPageTypeReporterAndLateReports()
        {
            string onTime = Submit("Medical", "Submit", "病人甲");
            // The event date is three days before the report date, so this card exceeds the
            // 24-hour limit.
            string late = Submit("Medical", "Submit", "病人乙", "EventDate", day.AddDays(-3).ToString("yyyy-MM-dd 08:00:00"));
            string nurse = Submit("Nurse", "Submit", "病人丙");
            // Filtering on the month of the random day and on this reporter limits the results to
            // the three cards above.
            string[] month = { "hidpageType", "CheckDetailData", "select_Type", "0", "hidstatisticalDate", "Month", "hidquery_type", day.ToString("yyyy-MM"), "reportUserSysId", user };
            Assert.Equal(new[] { late, onTime }.OrderBy(c => c), Found("SearchMedicalAdverseEventData", month.Concat(new[] { "pageName", "Medical" }).ToArray()));
            Assert.Equal(new[] { nurse }, Found("SearchMedicalAdverseEventData", month.Concat(new[] { "pageName", "Nurse" }).ToArray()));
            //事件日期后超过24小时上报；已完成；事件类型
            Assert.Equal(new[] { late }, Found("SearchMedicalAdverseEventData", month.Concat(new[] { "OverTime", "1" }).ToArray()));
            Assert.Empty(Found("SearchMedicalAdverseEventData", month.Concat(new[] { "cardState", "6" }).ToArray()));
            Assert.Empty(Found("SearchMedicalAdverseEventData", month.Concat(new[] { "event_type_id_item", "2" }).ToArray()));
            // All three cards carry Submit's default EventTypeParent of 1, so type 1 finds three
            // cards and type 2 finds none.
            Assert.Equal(3, Found("SearchMedicalAdverseEventData", month.Concat(new[] { "event_type_id_item", "1" }).ToArray()).Length);
        }

        #endregion

        #region 职业暴露

        /// <summary>
        /// 上报职业暴露卡片，带一条持续改进，返回卡号
        /// </summary>
        private string AddExposure(string cardState, DateTime openTime)
        {
            // The indexed Analy fields each become a quality improvement row, and SuspectedDrugNum
            // gives their count. The login user fields are set to the random user so the lists and
            // statistics can filter on that user.
            string result = Result("AddOccupationalExposureInInfectData", "CardState", cardState, "hidPermissionId", "1", "userName", "护士乙", "patInDeptName", dept,
                "Jobcategory", "护理人员", "OpenAssemblyTime", openTime.ToString("yyyy-MM-dd HH:mm:ss"), "OpenAssemblyType", "针刺伤",
                "hidLoginUserName", user, "hidLoginUserDeptName", dept, "hidLoginUserSysId", user, "hidLoginUserDeptId", "1003",
                "SuspectedDrugNum", "1", "AnalyDate0", "2024-05-02", "AnalyOpion0", "加强培训", "AnalyResult0", "有效");
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        private static object ExposureState(string cardNo)
        {
            // For exposure cards the state lives in EXAMINE_VERIFY_RESULT, which uses the same 2
            // and 10 values as the adverse event cards.
            return Site.Sql("SELECT EXAMINE_VERIFY_RESULT FROM OCCUPATION_IN_INFECT WHERE CARD_NO = '" + cardNo + "'");
        }

        [Fact]
        public void OccupationalExposureCardIsSubmittedLoadedFoundEditedAndDeleted()
        {
            // The submitted card opens two hours before now and the saved card three days before,
            // so only the saved one counts as late.
            string submitted = AddExposure("Submit", DateTime.Now.AddHours(-2));
            string saved = AddExposure("SaveNotSubmit", DateTime.Now.AddDays(-3));
            Assert.Matches("^OIE" + DateTime.Now.ToString("yyyyMMdd") + "\\d{4,}$", submitted);
            Assert.Equal(2m, ExposureState(submitted));
            Assert.Equal(10m, ExposureState(saved));
            // Submitting writes one workflow log row.
            Assert.Equal(1L, Logs(submitted));

            string reply = Post("SelectOccupationalExposureInInfectDataByCardNo", "card_no", submitted);
            Assert.Equal("护士乙", (string)Site.Rows(reply, "list").Single()["USER_NAME"]);
            Assert.Equal("加强培训", (string)Site.Rows(reply, "listNurse").Single()["ANALY_OPION"]);

            //列表：填报人（服务器上的登录用户）只看到自己的，保存未提交的不列出
            signIn = Site.SignInAs(user, "1", "D" + user);
            // Signed in as the reporter, the list returns the submitted card but not the saved
            // one. The same result holds for permission 10.
            Assert.Equal(new[] { submitted }, Found("SelectOccupationalExposureInInfectData", "hidPermissionId", "1", "LoginUserSysName", user));
            Assert.Equal(new[] { submitted }, Found("SelectOccupationalExposureInInfectData", "hidPermissionId", "10"));
            // Restores the default sign-in for the rest of the test.
            signIn = Site.SignIn();
            //统计：职业类别取前两个字（3 护理），暴露后超过24小时上报
            string[] year = { "select_Type", "0", "query_type_select", "Year", "query_term", DateTime.Now.Year.ToString(), "reportUserSysId", user };
            Assert.Equal(new[] { saved, submitted }.OrderBy(c => c), Found("SelectOccupationalExposureInInfectData2", year.Concat(new[] { "report_dept_id", "-1", "event_grate", "3" }).ToArray()));
            Assert.Empty(Found("SelectOccupationalExposureInInfectData2", year.Concat(new[] { "report_dept_id", "-1", "event_grate", "1" }).ToArray()));
            Assert.Equal(new[] { saved }, Found("SelectOccupationalExposureInInfectData2", year.Concat(new[] { "OverTime", "1" }).ToArray()));

            //修改并提交保存的卡片：进入流程
            Assert.Equal("ok", Result("UpdateOccupationalExposureInInfectData", "card_no", saved, "CardState", "2", "userName", "护士丙", "hidLoginUserName", user,
                "hidLoginUserSysId", user, "hidLoginUserDeptId", "1003", "SuspectedDrugNum", "0"));
            Assert.Equal(2m, ExposureState(saved));
            Assert.Equal(1L, Logs(saved));
            Assert.Equal("护士丙", Site.Sql("SELECT USER_NAME FROM OCCUPATION_IN_INFECT WHERE CARD_NO = '" + saved + "'"));
            // After the update sent SuspectedDrugNum 0, the reply's resultNurse reads "0".
            Assert.Equal("0", Site.Value(Post("SelectOccupationalExposureInInfectDataByCardNo", "card_no", saved), "resultNurse"));

            Assert.Equal("ok", Result("DeleteOccupationalExposureInInfectData", "card_no", submitted));
            // Deleting the same card a second time finds nothing and returns notok.
            Assert.Equal("notok", Result("DeleteOccupationalExposureInInfectData", "card_no", submitted));
            // A null result shows the row itself is gone.
            Assert.Null(ExposureState(submitted));
        }

        [Fact]
        public void ExposureFollowUpRecordsAreAddedListedAndChangedByDay()
        {
            string cardNo = AddExposure("Submit", DateTime.Now);
            foreach (string days in new[] { "0", "30" })
            {
                // Each added record returns "ok," followed by the card number. Day 0 and day 30
                // are two separate records on the same card.
                Assert.Equal("ok," + cardNo, Result("AddOccupationalExposureTrackingRecord", "cardNo", cardNo, "contact_days", days, "hbv_antigen", "阴性", "inspect_date", "2024-05-03"));
            }
            JArray records = JArray.Parse(Site.Value(Post("SearchOccupationalExposureTrackingRecord", "cardNo", cardNo), "list"));
            // The records list back in order of contact day.
            Assert.Equal(new[] { "0", "30" }, records.Select(r => (string)r["CONTACT_DAYS"]));

            // An update is found by card number and contact day. Day 90 has no record, so that
            // update returns notok.
            Assert.Equal("ok", Result("updateOccupationalExposureTrackingRecord", "cardNo", cardNo, "contact_days", "30", "hbv_antigen", "阳性"));
            Assert.Equal("notok", Result("updateOccupationalExposureTrackingRecord", "cardNo", cardNo, "contact_days", "90", "hbv_antigen", "阳性"));
            // The detail search by day returns only the day 30 record, now showing the new antigen
            // value.
            JArray detail = JArray.Parse(Site.Value(Post("SearchDataDetail", "cardNo", cardNo, "ContactDays", "30"), "list"));
            Assert.Equal("阳性", (string)detail.Single()["HBV_ANTIGEN"]);
        }

        #endregion

        [Fact]
        public void DiscussionHandlingAndQualityImprovementAreKeptWithTheCard()
        {
            string cardNo = Submit("Nurse", "Submit", "病人甲");
            // A successful discussion save returns "ok," followed by the card number.
            Assert.Equal("ok," + cardNo, Result("Save", "CARD_NO", cardNo, "DiscussDept", dept, "DiscussDate", "2024-05-10", "DiscussHost", "主任甲", "DiscussMeasures", "加强查对"));
            Assert.Equal("主任甲", (string)Site.Rows(Post("GetCardDataByCardId", "cardNo", cardNo), "list").Single()["DISCUSS_HOST"]);
            // A discussion save for an unknown card returns notok.
            Assert.Equal("notok", Result("Save", "CARD_NO", "NE-none", "DiscussDate", "2024-05-10"));
            // Looking up card "0" returns "0" in result instead of a list.
            Assert.Equal("0", Result("GetCardDataByCardId", "cardNo", "0"));

            // The handling record is saved and read back through its own pair of actions.
            Assert.Equal("ok," + cardNo, Result("SaveDealContent", "CARD_NO", cardNo, "TraceDept", "质控办", "TraceMan", "质控员", "TraceDate", "2024-05-11", "IsDeal", "1", "DealContent", "已整改"));
            Assert.Equal("已整改", (string)Site.Rows(Post("GetDealContent", "cardNo", cardNo), "list").Single()["DEAL_CONTENT"]);

            //连续质量改进：再次保存时替换原有的
            Assert.Equal("ok," + cardNo, Result("SaveMedicalTrack", "CARD_NO", cardNo, "SuspectedDrugNum", "2", "AnalyDate0", "2024-05-12", "AnalyOpion0", "意见一", "AnalyOpion1", "意见二"));
            // The second save sends one row where the first sent two. The Single check below
            // confirms the old rows were replaced.
            Assert.Equal("ok," + cardNo, Result("SaveMedicalTrack", "CARD_NO", cardNo, "SuspectedDrugNum", "1", "AnalyOpion0", "意见三"));
            Assert.Equal("意见三", (string)Site.Rows(Post("SearchMedicalTrack", "cardNo", cardNo), "listNurse").Single()["ANALY_OPION"]);
            //保存失败时原有的不丢
            Assert.Equal("notok", Result("SaveMedicalTrack", "CARD_NO", cardNo, "SuspectedDrugNum", "2", "AnalyOpion0", "意见四", "AnalyOpion1", new string('长', 4001)));
            Assert.Equal("意见三", (string)Site.Rows(Post("SearchMedicalTrack", "cardNo", cardNo), "listNurse").Single()["ANALY_OPION"]);
        }

        [Fact]
        public void StatisticsCountCardsByCauseTypeMonthDepartmentAndPatients()
        {
            //鱼骨图：卡片的事件情况按上级归类，以事件类型（ALL 时为“原因分析”）为头
            DateTime june = new DateTime(day.Year, 6, 15);
            // The card is reported on June 15 of the random year, with its event date one month
            // earlier in May, so report month and event month differ.
            string medical = Submit("Medical", "Submit", "病人甲", "EventTypeParent", "3", "ReportData", june.ToString("yyyy-MM-dd 10:00:00"), "EventDate", june.AddMonths(-1).ToString("yyyy-MM-dd"));
            // The reply is a string made of a head, a '- ' line for each category and a '-- ' line
            // for each item, with every line ending in '|'.
            Assert.Equal("医患沟通事件|- 人员因素|-- 未执行查对制度|-- 技术不熟练|", Site.Value(Post("SelectFishChat", "cardNo", medical), "list"));
            // Prefixing the card number with ALL changes only the head, not the lines beneath it.
            Assert.Equal("原因分析|- 人员因素|-- 未执行查对制度|-- 技术不熟练|", Site.Value(Post("SelectFishChat", "cardNo", "ALL" + medical), "list"));

            //事件类型各月例数：按上报日期或事件日期
            foreach (string[] by in new[] { new[] { "0", "06" }, new[] { "1", "05" } })
            {
                // statisticalDate 0 counts by report date, so the card falls in month 06. Mode 1
                // counts by event date, so it falls in month 05.
                JArray counts = JArray.Parse(Site.Value(Post("GetEventTypeChildData", "EventType", "ME", "txtYear", june.Year.ToString(), "statisticalDate", by[0]), "list"));
                Assert.Equal(new[] { by[1] }, counts.Where(r => (string)r["TYPE_ID"] == "3" && (string)r["COUNT"] == "1").Select(r => (string)r["MONTH"]));
            }

            //科室的护理不良事件，可按事件类型
            string nurse = Submit("Nurse", "Submit", "病人乙", "EventTypeParent", "4");
            // Department searches use the department name from the reporter form.
            string date = day.ToString("yyyy-MM-dd");
            Assert.Equal(new[] { nurse }, Found("SearchNurseDeptNameList", "personDeptName", dept, "text_begin_date", date, "text_end_date", date));
            // Filtering by source 4 matches the EventTypeParent of 4 given to this card, while
            // source 5 finds nothing.
            Assert.Equal(new[] { nurse }, Found("SearchNurseDeptNameList", "personDeptName", dept, "source", "4"));
            Assert.Empty(Found("SearchNurseDeptNameList", "personDeptName", dept, "source", "5"));

            //病区在院病人数
            string ward = "W" + Tag();
            // Inserts three patients in a unique ward. The third has a discharge time, which
            // leaves two patients in hospital.
            Site.Sql("INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, DEPT_ID, DEPT_NAME, OUT_HOS_DATE) VALUES ('A" + ward + "', '" + ward + "', '一病区', NULL),"
                + " ('B" + ward + "', '" + ward + "', '一病区', NULL), ('C" + ward + "', '" + ward + "', '一病区', now())");
            string reply = Post("GetNumberPatients", "deptCode", ward);
            Assert.Equal("2", (string)Site.Rows(reply, "list").Single()["PAT_NUM"]);
            // An unknown ward returns "0" in result instead of a list.
            Assert.Equal("0", Result("GetNumberPatients", "deptCode", "W-none"));
        }
    }
}
