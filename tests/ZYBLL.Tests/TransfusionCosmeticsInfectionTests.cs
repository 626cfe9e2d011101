/*
 * Exercises three report-card pages (transfusion reaction, cosmetics reaction, hospital infection)
 * over HTTP through Site, then checks the replies and reads database rows directly with Site.Sql
 * to confirm what the server stored. Each test creates its cards through an Add helper and then
 * loads, searches, edits, voids or counts them. State and Opinion read the card state and the
 * workflow log, so a test can show whether a card entered the workflow. Review drives the initial
 * examination on ProcessPageAjax.aspx, and a card has to be submitted (state 2) before the tests
 * expect it to move to state 3.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// AdverseTransfusionReacteAjax.aspx（输血反应 TF）、CosmeticsBadResponseAjax.aspx（化妆品不良反应 CM）、HospitaInfectionAjax.aspx（医院感染 HI）：
    /// 上报、按卡号查看、查询、修改、状态、作废、预览、讨论记录、字典、统计，及经 ProcessPageAjax.aspx 审核
    /// </summary>
    public class TransfusionCosmeticsInfectionTests
    {
        /// <summary>
        /// The page constants pair with the card-number prefixes TF, CM and HI that State switches
        /// on.
        /// </summary>
        private const string Tf = "AdverseTransfusionReacteAjax.aspx";
        private const string Cm = "CosmeticsBadResponseAjax.aspx";
        private const string Hi = "HospitaInfectionAjax.aspx";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test signs in once here; Post sends
        /// this sign-in with every request that does not use Site.SignInAs.
        /// </summary>
        private readonly string query = Site.SignIn();

        //每个测试用自己的上报人和科室名，查询与统计只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Twelve hex characters of a fresh GUID give a 13-character name; dept is sent as the
        /// report or infection department name, which is what keeps each test's counts down to its
        /// own cards.
        /// </summary>
        private readonly string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// The fields are alternating name and value strings, so every helper below builds arrays
        /// in name, value, name, value order.
        /// </summary>
        private string Post(string page, string para, params string[] fields)
        {
            return Site.Post(page, para, query, fields);
        }

        /// <summary>
        /// Reads the reply's "result" value; the pages answer "ok", "notok", "ok,&lt;card
        /// number&gt;", "1" or "0" depending on the action.
        /// </summary>
        private static string Result(string reply)
        {
            return Site.Value(reply, "result");
        }

        /// <summary>
        /// For actions that return their list as a JSON array string; Rows reads replies whose
        /// lists are XML rows instead.
        /// </summary>
        private static JArray Json(string reply)
        {
            return JArray.Parse(Site.Value(reply, "list"));
        }

        /// <summary>
        /// Infection cards are keyed by INFECT_NO, so those callers pass that column instead of the
        /// CARD_NO default.
        /// </summary>
        private static string[] CardNos(string reply, string column = "CARD_NO")
        {
            return Json(reply).Select(r => (string)r[column]).ToArray();
        }

        /// <summary>
        /// Parses the whole reply as XML and returns the "row" children of the named element under
        /// the root; if that element is absent, Element returns null and the call throws, failing
        /// the test.
        /// </summary>
        private static XElement[] Rows(string reply, string name)
        {
            return XDocument.Parse(reply).Root.Element(name).Elements("row").ToArray();
        }

        /// <summary>
        /// Only cards that entered the workflow have a log row; the tests expect null for a card
        /// that was saved but not submitted.
        /// </summary>
        private static object Opinion(string cardNo)
        {
            return Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        /// <summary>
        /// Picks the table from the first two characters of the card number, so the number needs at
        /// least two characters; any prefix other than TF or CM reads the infection table. The
        /// tests compare the result with decimal literals such as 2m, so equality holds only if the
        /// value comes back as a decimal.
        /// </summary>
        private static object State(string cardNo)
        {
            switch (cardNo.Substring(0, 2))
            {
                case "TF":
                    return Site.Sql("SELECT REPORT_CARD_STATE FROM ADVERSE_TRANSFUSION_REACTER WHERE CARD_NO = '" + cardNo + "'");
                case "CM":
                    return Site.Sql("SELECT REPORT_CARD_STATE FROM COSMETICS_BAD_RESPONSE WHERE CARD_NO = '" + cardNo + "'");
                default:
                    return Site.Sql("SELECT CARD_TYPE FROM HOSPITAL_INFECTION_MODEL WHERE INFECT_NO = '" + cardNo + "'");
            }
        }

        /// <summary>
        /// 报卡医生（服务器上的登录用户，权限0）查询本人上报的卡片：输血与化妆品卡片的条件字段相同
        /// </summary>
        private string Search(string page, params string[] fields)
        {
            // Signs in separately as this test's own user with permission 0, so searches run as
            // the reporting doctor; any extra conditions are appended after Permission and
            // userSysId.
            return Site.Post(page, "SearchEventData", Site.SignInAs(user, "0", "D" + user), new[] { "Permission", "0", "userSysId", user }.Concat(fields).ToArray());
        }

        /// <summary>
        /// 职能科室初审：通过并完成
        /// </summary>
        private string Review(string cardNo)
        {
            // Posts the initial examination with the result "pass and complete" under permission
            // 10; the tests expect "ok" back and card state 3 afterwards.
            return Result(Post("ProcessPageAjax.aspx", "AddProcessData", "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10", "fristExaminResult", "通过并完成",
                "txtFirstExaminOption", "同意", "div_DutyDeptment", "内科;1003", "IsCollaboration", "1", "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1"));
        }

        #region 输血反应

        /// <summary>
        /// CreportUserSysId and ReportDeptName tie the card to this test's user and department;
        /// cardState is "Submit" or "SaveNotSubmit".
        /// </summary>
        private string[] TransfusionFields(string cardState, string patName, string reaction)
        {
            return new[] { "HospitalId", "1", "CardState", cardState, "hidPermissionId", "0", "patName", patName, "patSex", "男", "BloodTypeABO", "A", "Reacter", reaction,
                "ClinicalReporter", "医师甲", "CreportUserSysId", user, "ReportDeptId", "1003", "ReportDeptName", dept, "isqualified", "1" };
        }

        /// <summary>
        /// A successful add answers "ok,&lt;card number&gt;"; the test fails on any other reply,
        /// and Substring(3) drops the three-character "ok," prefix.
        /// </summary>
        private string AddTransfusion(string cardState, string patName, string reaction)
        {
            string result = Result(Post(Tf, "AddAdverseTransfusionReacte", TransfusionFields(cardState, patName, reaction)));
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        [Fact]
        public void TransfusionCardsAreSubmittedLoadedAndSearched()
        {
            string submitted = AddTransfusion("Submit", "张三", "发热");
            string saved = AddTransfusion("SaveNotSubmit", "李四", "发热");
            // Card numbers begin with TF followed by today's date in yyyyMMdd form.
            Assert.StartsWith("TF" + DateTime.Now.ToString("yyyyMMdd"), submitted);
            Assert.NotEqual(submitted, saved);
            //只有提交的卡片进入流程
            Assert.Equal(2m, State(submitted));
            // A saved card has state 10 and no workflow log row.
            Assert.Equal(10m, State(saved));
            Assert.Equal("提交不良事件处理单，请及时处理", Opinion(submitted));
            Assert.Null(Opinion(saved));

            Assert.Equal("张三", Rows(Post(Tf, "GetReportCardDataByCardNo", "cardNo", submitted), "list").Single().Element("PAT_NAME").Value);
            Assert.Equal("李四", (string)Json(Post(Tf, "InFectionDetailData", "card_no", saved)).Single()["PAT_NAME"]);
            Assert.StartsWith("ok,", Result(Post(Tf, "ReviewPage", TransfusionFields("Submit", "王五", "发热"))));

            // Results list the newest card first, so the saved card comes before the submitted
            // one.
            Assert.Equal(new[] { saved, submitted }, CardNos(Search(Tf)));
            Assert.Equal(new[] { saved }, CardNos(Search(Tf, "CardState", "10")));
            // The card number with its two-letter prefix removed still finds the card.
            Assert.Equal(new[] { submitted }, CardNos(Search(Tf, "report_card_no_mh", submitted.Substring(2))));
            //超时处置：过了要求处理日期仍未完成
            Site.Sql("INSERT INTO DATA_PROCESSING_LOG (CARD_NO, CARD_TYPE, PROCESSE_DATE, REQUIRE_DATE) VALUES ('" + saved + "', 2, now(), now() - interval '1 day')");
            Assert.Equal(new[] { saved }, CardNos(Search(Tf, "OverTimeDeal", "overTime")));

            //统计查看详细：按上报时间或处理时间的月份、上报科室、上报人；保存未提交的卡片不在其中；按所输血液制品
            string[] detail = { "query_type_page", "CheckDetail", "select_Type", "0", "query_type", "1", "query_term", DateTime.Now.ToString("yyyy-MM"), "detail_dept_id", "1003", "reportUserSysId", user };
            Assert.Equal(new[] { submitted }, CardNos(Post(Tf, "SearchEventData", detail)));
            detail[3] = "1";
            Assert.Equal(new[] { submitted }, CardNos(Post(Tf, "SearchEventData", detail)));
            // Filtering by blood product finds nothing until a TRANSFUSION_NAME_CONTENT row links
            // the card to that product.
            Assert.Empty(CardNos(Post(Tf, "SearchEventData", detail.Concat(new[] { "transf_name", "血浆" }).ToArray())));
            Site.Sql("INSERT INTO TRANSFUSION_NAME_CONTENT (CARD_NO, BLOOD_NAME) VALUES ('" + submitted + "', '血浆')");
            Assert.Equal(new[] { submitted }, CardNos(Post(Tf, "SearchEventData", detail.Concat(new[] { "transf_name", "血浆" }).ToArray())));
        }

        [Fact]
        public void TransfusionEditSubmitsASavedCardIntoTheWorkflowUnlessItIsVoided()
        {
            string cardNo = AddTransfusion("SaveNotSubmit", "李四", "发热");
            // edit[1] holds the card number; LoginUserSysId "1" is a different user from the
            // reporter.
            string[] edit = { "CARD_NO", cardNo, "LoginUserSysId", "1", "patName", "李四丰", "ClinicalReporter", "医师甲", "CreportUserSysId", user, "ReportDeptName", dept, "isqualified", "1" };
            // CardState 2 on a saved card submits it, moves it to state 2 and writes the workflow
            // log.
            Assert.Equal("ok," + cardNo, Result(Post(Tf, "UpdateAdverseTransfusionReacte", edit.Concat(new[] { "CardState", "2" }).ToArray())));
            Assert.Equal(2m, State(cardNo));
            Assert.Equal("李四丰", Site.Sql("SELECT PAT_NAME FROM ADVERSE_TRANSFUSION_REACTER WHERE CARD_NO = '" + cardNo + "'"));
            Assert.Equal("提交不良事件处理单，请及时处理", Opinion(cardNo));
            Assert.Equal("ok", Review(cardNo));
            Assert.Equal(3m, State(cardNo));

            //作废的卡片只能保存，不能再提交
            Assert.Equal("ok", Result(Post(Tf, "CancelEventData", "str_cardNo", cardNo)));
            // After voiding, an attempt to submit answers "notok", but a plain save still
            // succeeds.
            Assert.Equal("notok", Result(Post(Tf, "UpdateAdverseTransfusionReacte", edit.Concat(new[] { "CardState", "2" }).ToArray())));
            Assert.Equal("ok," + cardNo, Result(Post(Tf, "UpdateAdverseTransfusionReacte", edit.Concat(new[] { "CardState", "SaveNotSubmit" }).ToArray())));

            //上报人以外的登录用户以 23 修改：记流程日志
            edit[1] = AddTransfusion("SaveNotSubmit", "王五", "发热");
            Assert.Equal("ok," + edit[1], Result(Post(Tf, "UpdateAdverseTransfusionReacte", edit.Concat(new[] { "CardState", "23" }).ToArray())));
            Assert.Equal("提交不良事件处理单，请及时处理", Opinion(edit[1]));
        }

        [Fact]
        public void TransfusionStateIsSetAndVoidedCardsLeaveTheSearch()
        {
            string first = AddTransfusion("Submit", "张三", "发热");
            string second = AddTransfusion("Submit", "李四", "发热");
            Assert.Equal("ok", Result(Post(Tf, "UpdateCardState", "CARD_NO", first, "CARD_STATE", "22")));
            Assert.Equal(22m, State(first));
            //没有新状态或没有该卡片
            Assert.Equal("notok", Result(Post(Tf, "UpdateCardState", "CARD_NO", first)));
            Assert.Equal(22m, State(first));
            Assert.Equal("notok", Result(Post(Tf, "UpdateCardState", "CARD_NO", "TF-NONE", "CARD_STATE", "22")));

            Assert.Equal("ok", Result(Post(Tf, "CancelEventData", "str_cardNo", first)));
            // Only the voided card drops out; the second card is still returned.
            Assert.Equal(new[] { second }, CardNos(Search(Tf)));
            Assert.Equal("notok", Result(Post(Tf, "CancelEventData", "str_cardNo", "TF-NONE")));
        }

        [Fact]
        public void TransfusionDiscussionIsSavedAndLoaded()
        {
            string cardNo = AddTransfusion("Submit", "张三", "发热");
            // Saving a discussion answers "ok," plus the card number.
            Assert.Equal("ok," + cardNo, Result(Post(Tf, "Save", "CARD_NO", cardNo, "DiscussDept", "内科", "DiscussDate", DateTime.Today.ToString("yyyy-MM-dd"),
                "DiscussHost", "主任甲", "DiscussMeasures", "双人核对")));
            string reply = Post(Tf, "GetCardDataByCardIdTL", "cardNo", cardNo);
            Assert.Equal("1", Result(reply));
            XElement row = Rows(reply, "list").Single();
            Assert.Equal("主任甲", row.Element("DISCUSS_HOST").Value);
            Assert.Equal("双人核对", row.Element("DISCUSS_MEASURES").Value);
            // Saving a discussion leaves the card's own patient name unchanged.
            Assert.Equal("张三", Site.Sql("SELECT PAT_NAME FROM ADVERSE_TRANSFUSION_REACTER WHERE CARD_NO = '" + cardNo + "'"));

            Assert.Equal("0", Result(Post(Tf, "GetCardDataByCardIdTL", "cardNo", "0")));
            Assert.Equal("notok", Result(Post(Tf, "Save", "CARD_NO", "TF-NONE", "DiscussDate", DateTime.Today.ToString("yyyy-MM-dd"))));
        }

        [Fact]
        public void TransfusionStatisticsCountReportedCardsByDeptAndReaction()
        {
            AddTransfusion("Submit", "张三", "发热");
            string done = AddTransfusion("Submit", "李四", "过敏");
            AddTransfusion("SaveNotSubmit", "王五", "发热");
            // Setting state 3 directly marks this card as completed for the processing-time count
            // below.
            Site.Sql("UPDATE ADVERSE_TRANSFUSION_REACTER SET REPORT_CARD_STATE = 3 WHERE CARD_NO = '" + done + "'");
            // query_type 4 selects a whole year, given by query_year.
            string[] thisYear = { "ReportDeptName", dept, "query_type", "4", "query_year", DateTime.Now.Year.ToString() };

            string reply = Post(Tf, "LoadingTransfusionData", thisYear.Concat(new[] { "Query_HosType", "1", "selectType", "0" }).ToArray());
            // Two submitted cards are counted and the saved one is left out; they share department
            // 1003, so there is one row.
            Assert.Equal("2", Site.Value(reply, "sum_infect_area"));
            Assert.Equal("1003", (string)Json(reply).Single()["CLINICAL_REPORT_DEPT_ID"]);
            reply = Post(Tf, "LoadingTransfusionData", thisYear.Concat(new[] { "Query_HosType", "2", "selectType", "0" }).ToArray());
            // Query_HosType 2 groups by reaction, which gives one fever card and one allergy card.
            Assert.Equal(new[] { "发热:1", "过敏:1" }, Json(reply).Select(r => r["TRANSFUSION_REACTER_CONTENT"] + ":" + r["NUM"]).OrderBy(s => s));
            //按处理时间只统计已完成的卡片
            reply = Post(Tf, "LoadingTransfusionData", thisYear.Concat(new[] { "Query_HosType", "2", "selectType", "1" }).ToArray());
            // Counting by processing time, only the card set to state 3 remains.
            Assert.Equal("过敏", (string)Json(reply).Single()["TRANSFUSION_REACTER_CONTENT"]);
        }

        #endregion

        #region 化妆品不良反应

        /// <summary>
        /// Each cosmetic adds CoseName{i} and Category{i} after CoseCount; for example ("面霜",
        /// "洗发水") gives CoseCount 2, CoseName0 面霜 and CoseName1 洗发水, both with 护肤类, while 口红 alone
        /// gets 彩妆类.
        /// </summary>
        private string[] CosmeticsFields(string cardState, string patName, params string[] cosmetics)
        {
            string[] fields = { "HospitalId", "1", "CardState", cardState, "hidPermissionId", "0", "ReportDate", DateTime.Today.ToString("yyyy-MM-dd"), "hidLoginUserDeptName", dept,
                "hidLoginUserDeptId", "1003", "hidLoginUserSysId", user, "ReportName", "医师甲", "isqualified", "1", "PatName", patName, "CoseCount", cosmetics.Length.ToString() };
            return fields.Concat(cosmetics.SelectMany((c, i) => new[] { "CoseName" + i, c, "Category" + i, c == "口红" ? "彩妆类" : "护肤类" })).ToArray();
        }

        /// <summary>
        /// Same "ok,&lt;card number&gt;" contract as AddTransfusion.
        /// </summary>
        private string AddCosmetics(string cardState, string patName, params string[] cosmetics)
        {
            string result = Result(Post(Cm, "AddCosmeticsBadResponse", CosmeticsFields(cardState, patName, cosmetics)));
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        [Fact]
        public void CosmeticsCardsAreSubmittedWithTheirCosmeticsLoadedAndSearched()
        {
            string submitted = AddCosmetics("Submit", "张三", "面霜", "洗发水");
            string saved = AddCosmetics("SaveNotSubmit", "李四");
            Assert.StartsWith("CM" + DateTime.Now.ToString("yyyyMMdd"), submitted);
            Assert.NotEqual(submitted, saved);
            Assert.Equal(2m, State(submitted));
            Assert.Equal(10m, State(saved));
            // The cosmetics workflow log uses different wording from the transfusion one.
            Assert.Equal("提交不良事件处理单，请 初审", Opinion(submitted));

            string reply = Post(Cm, "GetReportCardDataByCardNo", "cardNo", submitted);
            Assert.Equal("张三", Rows(reply, "list").Single().Element("PAT_NAME").Value);
            // Child rows come back in the order the cosmetics were posted.
            Assert.Equal(new[] { "面霜", "洗发水" }, Rows(reply, "list_CosmeticsBadChild").Select(r => r.Element("COSE_NAME").Value));
            Assert.Empty(Rows(Post(Cm, "GetReportCardDataByCardNo", "cardNo", saved), "list_CosmeticsBadChild"));
            Assert.Equal("李四", (string)Json(Post(Cm, "InFectionDetailData", "card_no", saved)).Single()["PAT_NAME"]);
            Assert.StartsWith("ok,", Result(Post(Cm, "ReviewPage", CosmeticsFields("Submit", "王五", "面霜"))));

            Assert.Equal(new[] { saved, submitted }, CardNos(Search(Cm)));
            // The state condition and the partial number both have to match.
            Assert.Equal(new[] { submitted }, CardNos(Search(Cm, "CardState", "2", "report_card_no_mh", submitted.Substring(2))));
            //他人的卡片查不到，请求里写的权限、用户不算
            Assert.Empty(CardNos(Site.Post(Cm, "SearchEventData", Site.SignInAs("O" + user, "0", "DO" + user), "Permission", "10", "userSysId", user)));
            //统计查看详细：按月、上报科室、状态
            string[] detail = { "query_type_page", "CheckDetail", "select_Type", "0", "query_type_select", "1", "query_term", DateTime.Now.ToString("yyyy-MM"), "detail_dept_id", "1003" };
            // DeCardState 2 keeps the submitted card and leaves out the saved card in state 10.
            Assert.Contains(submitted, CardNos(Post(Cm, "SearchEventData", detail.Concat(new[] { "DeCardState", "2" }).ToArray())));
            Assert.DoesNotContain(saved, CardNos(Post(Cm, "SearchEventData", detail.Concat(new[] { "DeCardState", "2" }).ToArray())));
        }

        [Fact]
        public void CosmeticsEditReplacesTheCosmeticsAndTheCardGoesThroughTheWorkflow()
        {
            string cardNo = AddCosmetics("Submit", "张三", "面霜", "洗发水");
            // The edit saves without submitting, renames the patient and sends a single cosmetic;
            // CARD_NO is appended to choose the card.
            string[] edit = CosmeticsFields("SaveNotSubmit", "张三丰", "口红").Concat(new[] { "CARD_NO", cardNo }).ToArray();
            Assert.Equal("ok," + cardNo, Result(Post(Cm, "UpdateCosmeticsBadResponse", edit)));
            Assert.Equal("张三丰", Site.Sql("SELECT PAT_NAME FROM COSMETICS_BAD_RESPONSE WHERE CARD_NO = '" + cardNo + "'"));
            // The earlier two cosmetics are replaced, not added to, so only 口红 remains.
            Assert.Equal(new[] { "口红" }, Rows(Post(Cm, "GetReportCardDataByCardNo", "cardNo", cardNo), "list_CosmeticsBadChild").Select(r => r.Element("COSE_NAME").Value));
            Assert.Equal("notok", Result(Post(Cm, "UpdateCosmeticsBadResponse", CosmeticsFields("Submit", "王五").Concat(new[] { "CARD_NO", "CM-NONE" }).ToArray())));

            // Setting state 2 puts the card back into the workflow, so Review can then bring it to
            // state 3.
            Assert.Equal("ok", Result(Post(Cm, "UpdateCardState", "CARD_NO", cardNo, "CARD_STATE", "2")));
            Assert.Equal("notok", Result(Post(Cm, "UpdateCardState", "CARD_NO", cardNo)));
            Assert.Equal("ok", Review(cardNo));
            Assert.Equal(3m, State(cardNo));

            Assert.Equal("ok", Result(Post(Cm, "CancelEventData", "str_cardNo", cardNo)));
            // This user's only cosmetics card is voided, so the search comes back empty.
            Assert.Empty(CardNos(Search(Cm)));
            Assert.Equal("notok", Result(Post(Cm, "CancelEventData", "str_cardNo", "CM-NONE")));
        }

        [Fact]
        public void CosmeticsStatisticsAndSearchColumns()
        {
            AddCosmetics("Submit", "张三", "面霜", "洗发水");
            AddCosmetics("Submit", "李四", "口红");
            AddCosmetics("SaveNotSubmit", "王五", "香水");
            string[] thisYear = { "ReportDeptName", dept, "selectType", "0", "query_type", "4", "query_year", DateTime.Now.Year.ToString() };
            string reply = Post(Cm, "LoadingTransfusionData", thisYear.Concat(new[] { "Query_HosType", "1" }).ToArray());
            // The two submitted cards are counted and the saved 香水 card is not.
            Assert.Equal("2", Site.Value(reply, "sum_infect_area"));
            reply = Post(Cm, "LoadingTransfusionData", thisYear.Concat(new[] { "Query_HosType", "2" }).ToArray());
            // Categories count child cosmetics, not cards: 口红 gives 彩妆类 1, and 面霜 with 洗发水 gives
            // 护肤类 2.
            Assert.Equal(new[] { "彩妆类:1", "护肤类:2" }, Json(reply).Select(r => r["CATEGORY"] + ":" + r["NUM"]).OrderBy(s => s));

            //查询分析：可选的列按注释中的顺序，及保存的各卡片类型的列
            XElement[] columns = Rows(Post(Cm, "SeacrhCosMeticsColumn"), "list");
            Assert.Equal("CARD_NO", columns[0].Element("column_name").Value);
            Assert.Equal("报告编号", columns[0].Element("comments").Value);
            // Column orders run 1, 2, 3 and so on, matching each row's position.
            Assert.Equal(Enumerable.Range(1, columns.Length).Select(i => i.ToString()), columns.Select(c => c.Element("orders").Value));
            // ON CONFLICT DO NOTHING leaves any CM row that already exists in place, so the insert
            // cannot fail on a repeat.
            Site.Sql("INSERT INTO SEARCH_DICT (CARD_TYPE, COLUMN_NAME) VALUES ('CM', 'CARD_NO,PAT_NAME') ON CONFLICT (CARD_TYPE) DO NOTHING");
            Assert.Contains(Rows(Post(Cm, "GetSearchDict"), "list"), r => r.Element("CARD_TYPE").Value == "CM");
        }

        #endregion

        #region 医院感染

        /// <summary>
        /// The area text holds entries of the form area_date separated by ';'; the second entry has
        /// an empty date. Putting dept in the first area name makes that area unique to this test.
        /// </summary>
        private string[] InfectionFields(string patName)
        {
            return new[] { "HospitalId", "1", "patName", patName, "sexName", "男", "infectTime", DateTime.Today.ToString("yyyy-MM-dd"), "infectDept", dept,
                "reporterName", "医师甲", "reporterUserSysId", user, "reporterDeptId", "1003", "reporterDeptName", "内科",
                "infectAreaAndTimeTextArea", "部位" + dept + "_" + DateTime.Today.ToString("yyyy-MM-dd") + ";泌尿道_;" };
        }

        /// <summary>
        /// 上报两张卡片，返回本人的卡号（新的在前）
        /// </summary>
        private string[] AddTwoInfections()
        {
            // Saving answers a bare "ok" without a card number, so Mine recovers the numbers by
            // searching.
            Assert.Equal("ok", Result(Post(Hi, "SaveHospitaInfectionData", InfectionFields("张三"))));
            Assert.Equal("ok", Result(Post(Hi, "SaveHospitaInfectionData", InfectionFields("李四"))));
            // Newest first, so element 0 is 李四 and element 1 is 张三.
            return Mine();
        }

        /// <summary>
        /// 报卡医生（服务器上的登录用户，权限0）本人的感染卡片
        /// </summary>
        private string[] Mine()
        {
            // Runs as the reporting doctor, so only this user's infection cards are returned.
            return CardNos(Site.Post(Hi, "SearchHospitalInfectData", Site.SignInAs(user, "0", "D" + user), "hidPermissionId", "0", "hidLoginUserSysId", user), "INFECT_NO");
        }

        [Fact]
        public void InfectionCardsAreSavedLoadedAndSearched()
        {
            string[] cards = AddTwoInfections();
            Assert.Equal(2, cards.Length);
            Assert.All(cards, c => Assert.StartsWith("HI" + DateTime.Now.ToString("yyyyMMdd"), c));
            Assert.NotEqual(cards[0], cards[1]);
            // Saved infection cards go straight into the workflow with state 2.
            Assert.Equal(2m, State(cards[0]));
            Assert.Equal("提交不良事件处理单，请求审核", Opinion(cards[0]));

            string reply = Post(Hi, "GetObjectByCardId", "cardId", cards[1], "queryType", "1");
            Assert.Equal("1", Result(reply));
            Assert.Equal("张三", Rows(reply, "list").Single().Element("PAT_NAME").Value);
            Assert.Equal("0", Result(Post(Hi, "GetObjectByCardId", "cardId", "HI-NONE", "queryType", "1")));

            //按感染日期、感染科室
            string tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            // These searches use the shared sign-in with permission 9; a begin date of tomorrow
            // leaves out today's cards, and an end date of tomorrow keeps both.
            Assert.Empty(Json(Post(Hi, "SearchHospitalInfectData", "hidPermissionId", "9", "query_type", "2", "text_begin_date", tomorrow, "InfectDeptId", dept)));
            Assert.Equal(cards, CardNos(Post(Hi, "SearchHospitalInfectData", "hidPermissionId", "9", "query_type", "1", "text_end_date", tomorrow, "InfectDeptId", dept), "INFECT_NO"));
            //统计查看详细：按月、感染科室、上报科室、上报人
            Assert.Equal(cards, CardNos(Post(Hi, "SearchHospitalInfectData", "pageType", "CheckDetail", "query_type_mx", "1", "query_term", DateTime.Now.ToString("yyyy-MM"),
                "detail_dept_id", dept, "report_dept_id", "1003", "reportUserSysId", user), "INFECT_NO"));
            // Report department 1002 does not match the 1003 the cards were saved with, so nothing
            // is found.
            Assert.Empty(Json(Post(Hi, "SearchHospitalInfectData", "pageType", "CheckDetail", "detail_dept_id", dept, "report_dept_id", "1002")));
        }

        [Fact]
        public void InfectionEditVoidAndWorkflow()
        {
            string[] cards = AddTwoInfections();
            // Updates need the row's AUTO_ID, which only comes from loading the card.
            string autoId = Rows(Post(Hi, "GetObjectByCardId", "cardId", cards[0], "queryType", "1"), "list").Single().Element("AUTO_ID").Value;
            string[] edit = InfectionFields("李四丰").Concat(new[] { "auto_id", autoId, "reportTime", DateTime.Today.ToString("yyyy-MM-dd") }).ToArray();
            Assert.Equal("ok", Result(Post(Hi, "UdateHospitaInfectionData", edit.Concat(new[] { "cardId", cards[0] }).ToArray())));
            Assert.Equal("李四丰", Site.Sql("SELECT PAT_NAME FROM HOSPITAL_INFECTION_MODEL WHERE INFECT_NO = '" + cards[0] + "'"));
            // An unknown card number makes the update answer "notok".
            Assert.Equal("notok", Result(Post(Hi, "UdateHospitaInfectionData", edit.Concat(new[] { "cardId", "HI-NONE" }).ToArray())));

            Assert.Equal("ok", Review(cards[0]));
            Assert.Equal(3m, State(cards[0]));

            // After deletion, only the other card is still among this user's cards.
            Assert.Equal("ok", Result(Post(Hi, "DeleteInvalidFectiousDataById", "cardId", cards[1])));
            Assert.Equal(new[] { cards[0] }, Mine());
            Assert.Equal("notok", Result(Post(Hi, "DeleteInvalidFectiousDataById", "cardId", "HI-NONE")));
        }

        [Fact]
        public void InfectionStatisticsAreasAndDictionaries()
        {
            //感染部位及日期随卡片保存
            string[] cards = AddTwoInfections();
            string area = "部位" + dept;
            string reply = Post(Hi, "GetInfectAreaAndDate", "cardId", cards[1]);
            Assert.Equal("1", Result(reply));
            // The areas come back in the order they appear in the saved text.
            Assert.Equal(new[] { area, "泌尿道" }, Rows(reply, "list").Select(r => r.Element("HOS_INFECT_AREA").Value));
            Assert.Equal("0", Result(Post(Hi, "GetInfectAreaAndDate", "cardId", "HI-NONE")));

            //按感染科室（报卡日期）、按感染部位（生成时间）；状态条件
            string[] thisYear = { "query_type", "4", "query_year", DateTime.Now.Year.ToString() };
            // Both cards are in state 2, so this test's department counts 2.
            reply = Post(Hi, "LoadingHosInfectData", thisYear.Concat(new[] { "Query_HosType", "1", "CardState", "2" }).ToArray());
            Assert.Equal("2", (string)Json(reply).Single(r => (string)r["INFECT_DEPT"] == dept)["NUM"]);
            reply = Post(Hi, "LoadingHosInfectData", thisYear.Concat(new[] { "Query_HosType", "2" }).ToArray());
            Assert.Equal("2", (string)Json(reply).Single(r => (string)r["HOS_INFECT_AREA"] == area)["NUM"]);
            // sum_infect_area has to equal the total of the per-area NUM values.
            Assert.Equal(Json(reply).Sum(r => (int)r["NUM"]).ToString(), Site.Value(reply, "sum_infect_area"));
            //同一期间（出院日期）的出院人数
            int year = 1700 + new Random(Guid.NewGuid().GetHashCode()).Next(100);
            Site.Sql("INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, OUT_HOS_DATE) SELECT left(md5(random()::text), 20), d FROM unnest(ARRAY['" + year + "-03-01', '"
                + year + "-12-31 23:00', '" + (year + 1) + "-01-01']::timestamp[]) d");
            Assert.Equal("2", Site.Value(Post(Hi, "LoadingHosInfectData", "query_type", "4", "query_year", year.ToString(), "Query_HosType", "2"), "pat_out_hos_count"));
            // State 6 matches neither card, so this department must be absent from the result.
            reply = Post(Hi, "LoadingHosInfectData", thisYear.Concat(new[] { "Query_HosType", "1", "CardState", "6" }).ToArray());
            Assert.DoesNotContain(Json(reply), r => (string)r["INFECT_DEPT"] == dept);

            // The dictionaries are expected to list these entries first.
            Assert.Equal("金黄色葡萄球菌", Rows(Post(Hi, "GetCausateAgentList"), "list")[0].Element("CAUSATIVE_AGENT_NAME").Value);
            Assert.Equal("头孢曲松", Rows(Post(Hi, "GetAntibioticName"), "list")[0].Element("ANTIBIOTIC_NAME").Value);
            Assert.Contains(Rows(Post(Hi, "GetInfectAreaNameFromDict"), "list"), r => r.Element("INFECT_AREA_NAME").Value == "手术部位");
        }

        #endregion
    }
}
