/*
 * Integration tests for the nursing detail card, profession-exposure card, three registration
 * forms, analysis-article upload and urgent-event pages, each driven through its Ajax handler.
 * Post appends "Ajax.aspx" to the page name, and the query field holds the current sign-in, which
 * tests switch with Site.SignInAs before commands that filter by the logged-in user. Each instance
 * has its own random user and department ids, so filtered or intersected searches see only this
 * test's data. NurseCard inserts a parent nursing card by SQL, through which detail cards,
 * exposure cards and urgent events are found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 护理分类明细卡（NurseEventArrAjax.aspx）、职业暴露报告卡（ProfessionRevealReportAjax.aspx）、
    /// 锐器伤/给药差错/跌倒坠床登记表（PrickingWoundReportAjax.aspx）、分析文章上传（UpLoadAnalyAjax.aspx）、
    /// 紧急重要事件（UrgentImportanceAjax.aspx）
    /// </summary>
    public class NurseOtherTests
    {
        /// <summary>
        /// Sets the data layer's connection string once for the class, because the urgent-event
        /// test calls a DAL class directly.
        /// </summary>
        static NurseOtherTests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Replaced by SignInAs in tests that filter by the logged-in user; most such tests switch
        /// back before calls that need the previous identity.
        /// </summary>
        private string query = Site.SignIn();

        //每个测试用自己的上报人和科室，查询只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// The "U" and "D" prefixes plus twelve hex characters keep ids unique per instance; user
        /// also serves as a title suffix and a temp folder name.
        /// </summary>
        private readonly string dept = "D" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Computed once when the class loads, in the yyyyMMdd form that card-number prefixes are
        /// checked against.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        private string Post(string page, string para, params string[] fields)
        {
            return Site.Post(page + "Ajax.aspx", para, query, fields);
        }

        private static string Result(string reply)
        {
            return Site.Value(reply, "result");
        }

        /// <summary>
        /// JSON 列表中某列的值
        /// </summary>
        private static string[] Json(string reply, string name, string column)
        {
            // The named reply value must hold a JSON array; each row's column is cast to string.
            return JArray.Parse(Site.Value(reply, name)).Select(r => (string)r[column]).ToArray();
        }

        /// <summary>
        /// 集合参数 list 中某列的值
        /// </summary>
        private static string[] Rows(string reply, string column)
        {
            // Reads the XML reply's list/row elements; a column missing from a row throws a
            // NullReferenceException.
            return XDocument.Parse(reply).Root.Element("list").Elements("row").Select(r => r.Element(column).Value).ToArray();
        }

        /// <summary>
        /// 护理不良事件卡片（页面上报时带上分类明细卡的卡号），返回卡号
        /// </summary>
        private static string NurseCard(string childCardNo, string userSysId, string deptId, int daysAgo, string emergency)
        {
            // A single INSERT … SELECT takes one sequence value N and uses it both as CARD_ID and
            // in the card number. For example, N = 57 gives "NE", then today's date, then "0057".
            // The report date is daysAgo days before now, and RETURNING makes Site.Sql yield the
            // new card number.
            return (string)Site.Sql("INSERT INTO MEDICAL_ADVERSE_EVENT (CARD_ID, CARD_NO, PAGE_TYPE, CANCEL_DATA, NURSE_EVENT_CHILD_CARD_NO, EVENT_TYPE_PARENT_ID,"
                + " REPORT_DATE, REPORT_DEPT_ID, REPORT_USER_SYS_ID, EMERGENCY) SELECT N, 'NE' || to_char(now(), 'yyyymmdd') || lpad(N::text, 4, '0'), 2, 0, '"
                + childCardNo + "', 2, now() - interval '" + daysAgo + " day', '" + deptId + "', '" + userSysId + "', '" + emergency + "'"
                + " FROM (SELECT nextval('SEQ_MEDICAL_ADVERSE_EVENT') AS N) S RETURNING CARD_NO");
        }

        #region 护理分类明细卡

        /// <summary>
        /// Creates a detail card whose reply result is "ok," followed by the card number;
        /// Substring(3) strips that prefix.
        /// </summary>
        private string AddArr(string groupType)
        {
            string reply = Post("NurseEventArr", "AddData", "reportCardType", "1", "GroupType", groupType, "PressureInjuryNum", "2", "StressRank", "2期");
            Assert.StartsWith("ok,NurseEventArr" + Today, Result(reply));
            return Result(reply).Substring(3);
        }

        [Fact]
        public void NurseEventArrCardsAreSubmittedLoadedEditedAndVoided()
        {
            string first = AddArr("压力性损伤");
            string second = AddArr("沟通");
            Assert.NotEqual(first, second);

            // A found card returns result "1" and its row; an unknown number returns "0".
            string loaded = Post("NurseEventArr", "GetDataByCardNo", "cardNo", first);
            Assert.Equal("1", Result(loaded));
            Assert.Equal(new[] { "压力性损伤" }, Rows(loaded, "GROUP_TYPE"));
            Assert.Equal("0", Result(Post("NurseEventArr", "GetDataByCardNo", "cardNo", "NurseEventArr-NONE")));

            // The update replaces StressRank 2期 with 3期, checked by reloading; updating or
            // cancelling an unknown number returns "notok".
            Assert.Equal("ok", Result(Post("NurseEventArr", "UpdateData", "cardNo", first, "reportCardType", "1", "GroupType", "压力性损伤", "StressRank", "3期")));
            Assert.Equal(new[] { "3期" }, Rows(Post("NurseEventArr", "GetDataByCardNo", "cardNo", first), "STRESS_RANK"));
            Assert.Equal("notok", Result(Post("NurseEventArr", "UpdateData", "cardNo", "NurseEventArr-NONE", "GroupType", "沟通")));

            Assert.Equal("ok", Result(Post("NurseEventArr", "CancelData", "cardNo", second)));
            // Cancelling marks the row instead of deleting it; Site.Sql returns the numeric column
            // as a decimal, hence 1m.
            Assert.Equal(1m, Site.Sql("SELECT CANCEL_DATA FROM NURSE_EVENT_ARR WHERE CARD_NO = '" + second + "'"));
            Assert.Equal("notok", Result(Post("NurseEventArr", "CancelData", "cardNo", "NurseEventArr-NONE")));
        }

        [Fact]
        public void NurseEventArrSearchGoesByTheNursingCardThatPointsToIt()
        {
            string recent = AddArr("压力性损伤");
            string older = AddArr("输血");
            string otherDept = AddArr("手术");
            string unlinked = AddArr("意外");
            // Three detail cards get a parent nursing card; unlinked gets none and so must never
            // be found.
            NurseCard(recent, user, dept, 0, "");
            NurseCard(older, user, dept, 10, "");
            NurseCard(otherDept, "U-OTHER", dept + "X", 0, "");

            // Each search returns the detail-card numbers from the JSON list.
            Func<string[], string[]> search = fields => Json(Post("NurseEventArr", "SearchData", fields), "list", "CARD_NO");
            string[] all = search(new[] { "hidPermissionId", "10" });
            // Permission 10 finds linked cards of any department but not the detail card without a
            // parent.
            Assert.Contains(recent, all);
            Assert.Contains(otherDept, all);
            Assert.DoesNotContain(unlinked, all);
            //上报人本人、日期
            //上报人本人、日期：权限、本人、科室取服务器上的登录用户
            query = Site.SignInAs("U-OTHER", "1", dept + "X");
            // U-OTHER is the same id in every run, so the result is intersected with this test's
            // cards before comparing.
            Assert.Equal(new[] { otherDept }, search(new[] { "hidPermissionId", "1", "LoginUserId", "U-OTHER" }).Intersect(new[] { recent, older, otherDept }));
            query = Site.SignInAs(user, "0", dept);
            // The older card is expected before the recent one in the reply.
            Assert.Equal(new[] { older, recent }, search(new[] { "hidPermissionId", "0", "LoginUserId", user }));
            // Sending permission 10 changes nothing while signed in with permission 0; the sign-in
            // decides.
            Assert.Equal(new[] { older, recent }, search(new[] { "hidPermissionId", "10" }));
            // A begin date five days back drops the parent card dated ten days ago.
            Assert.Equal(new[] { recent }, search(new[] { "hidPermissionId", "0", "LoginUserId", user, "text_begin_date", DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") }));
            //科室
            query = Site.SignInAs("P" + user, "7", dept);
            // With permission 7 the cards are found by department and compared after sorting.
            Assert.Equal(new[] { older, recent }.OrderBy(c => c), search(new[] { "hidPermissionId", "7", "hidDeptCode", dept }).OrderBy(c => c));
            //自定义权限查不到
            query = Site.SignInAs("X" + user, "5", dept);
            // The sign-in used just above has permission 5, so nothing is found even with
            // permission 10 and the user id in the request.
            Assert.Empty(search(new[] { "hidPermissionId", "10", "LoginUserId", user }));
            query = Site.SignInAs(user, "0", dept);

            // The test signs back in as the reporter first, so the search after cancelling still
            // filters by this user.
            Assert.Equal("ok", Result(Post("NurseEventArr", "CancelData", "cardNo", older)));
            Assert.Equal(new[] { recent }, search(new[] { "hidPermissionId", "0", "LoginUserId", user }));
        }

        #endregion

        #region 职业暴露报告卡

        [Fact]
        public void ProfessionRevealReportIsSubmittedLoadedEditedAndFoundThroughItsNursingCard()
        {
            // Only the first card carries SpreadDisease and personTitleParentId, which the load
            // below checks under other column names.
            string first = Result(Post("ProfessionRevealReport", "AddData", "RevealName", "张护士", "GroundSituation", "针刺", "SpreadDisease", "HBV", "personTitleParentId", "5"));
            string second = Result(Post("ProfessionRevealReport", "AddData", "RevealName", "李医生", "GroundSituation", "喷溅"));
            Assert.StartsWith("ok,ProfessionContactReport" + Today, first);
            Assert.NotEqual(first, second);
            first = first.Substring(3);

            string loaded = Post("ProfessionRevealReport", "GetProfessionRevealReportByCardNo", "CARD_NO", first);
            Assert.Equal(new[] { "HBV" }, Rows(loaded, "SPREAD_DISEASE"));
            Assert.Equal(new[] { "5" }, Rows(loaded, "REPORT_TITLE_PARENT_ID"));

            string situation = "割伤" + user;
            // The situation includes the user id so that the ProcessPage query below can match it
            // to this test alone.
            Assert.Equal("ok", Result(Post("ProfessionRevealReport", "UpdateData", "CARD_NO", first, "RevealName", "张护士", "GroundSituation", situation)));
            Assert.Equal(new[] { situation }, Rows(Post("ProfessionRevealReport", "GetProfessionRevealReportByCardNo", "CARD_NO", first), "GROUND_SITUATION"));
            // Updating an unknown card number returns "notok".
            Assert.Equal("notok", Result(Post("ProfessionRevealReport", "UpdateData", "CARD_NO", "NONE", "RevealName", "x")));

            //按阶段查询护理事件时按职业暴露卡的内容筛选
            string nurseCard = NurseCard(first, user, dept, 0, "");
            // EventTypeKind is sent with its quotes. The search starts from nursing cards and
            // filters on the exposure card's GroundSituation, so it returns the parent card's
            // number.
            Assert.Equal(new[] { nurseCard }, Json(Site.Post("ProcessPageAjax.aspx", "QueryData", query, "hidPermissionId", "10", "EventTypeKind", "'2'",
                "detailedNurseEvent", "职业暴露", "GroundSituation", situation), "list", "CARD_NO"));
        }

        #endregion

        #region 锐器伤、给药差错、跌倒坠床登记表

        [Fact]
        public void PrickingWoundDosingErrorAndFallCardsAreSubmittedLoadedAndEdited()
        {
            //上报、按卡号读取、修改的命令，卡号前缀为报告卡类型名，读取与修改用的字段
            string[][] cards =
            {
                new[] { "AddPrickingWoundReportAjax", "GetPrickingWoundReporCardNotList", "UpdatePrickingWoundReport", "医护人员扎伤_针刺_破损_体液喷溅登记", "workType", "WORK_TYPE" },
                new[] { "AddInpatientDosingErrors", "GetInpatientDosingErrorsCardNotList", "UpdateInpatientDosingErrorsCardNo", "视患者用药疏忽差错", "drugType", "DRUG_TYPE" },
                new[] { "AddTumbleDropBedReport", "GetTumbleDropBedReportCardNotList", "UpdateTumbleDropBedReportCardNoList", "住院患者跌倒_坠床评估", "damageLevel", "DAMAGE_LEVEL" }
            };
            // Each row holds, in order: the add, load and update commands, the card-number prefix,
            // the request field, and the column it loads into.
            foreach (string[] card in cards)
            {
                string first = Result(Post("PrickingWoundReport", card[0], card[4], "甲"));
                string second = Result(Post("PrickingWoundReport", card[0], card[4], "乙"));
                Assert.StartsWith("ok," + card[3] + Today, first);
                Assert.NotEqual(first, second);
                first = first.Substring(3);
                // Loading an unknown number yields no rows here, not a "0" result.
                Assert.Equal(new[] { "甲" }, Rows(Post("PrickingWoundReport", card[1], "CARD_NO", first), card[5]));
                Assert.Empty(Rows(Post("PrickingWoundReport", card[1], "CARD_NO", "NONE"), card[5]));

                // A successful update echoes the card number after "ok,".
                Assert.Equal("ok," + first, Result(Post("PrickingWoundReport", card[2], "CARD_NO", first, card[4], "丙")));
                Assert.Equal(new[] { "丙" }, Rows(Post("PrickingWoundReport", card[1], "CARD_NO", first), card[5]));
                Assert.Equal("notok", Result(Post("PrickingWoundReport", card[2], "CARD_NO", "NONE", card[4], "丁")));
            }
        }

        #endregion

        #region 分析文章上传

        /// <summary>
        /// 上传的附件：像上传页一样把文件放在目录下并登记（附件还没有归到文章）
        /// </summary>
        private static decimal Attachment(string folder, string name)
        {
            // The file's content is its own name. FILE_FULL_PATH is the folder with a trailing
            // separator, and the returned id is read as a decimal.
            File.WriteAllText(Path.Combine(folder, name), name);
            return (decimal)Site.Sql("INSERT INTO ANNEX_WORD_OTHER (ID, TITLE, EXTENT_NAME, FILE_PATH, FILE_FULL_PATH) VALUES (nextval('SEQ_ANNEX_WORD_OTHER'), '"
                + name + "', '" + Path.GetExtension(name) + "', 'UpLoadFile/" + name + "', '" + folder + Path.DirectorySeparatorChar + "') RETURNING ID");
        }

        [Fact]
        public void ArticleIsSavedWithItsAttachmentsWhichAreListedAndDeletedWithTheirFiles()
        {
            // The folder is named after the instance's user id, so runs do not share attachment
            // files.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), user)).FullName;
            decimal doc = Attachment(folder, "分析.docx");
            decimal pdf = Attachment(folder, "附表.pdf");
            // strOtherId lists attachment ids separated by commas; an unknown id (-1) makes the
            // save return "notok".
            Assert.Equal("ok", Result(Post("UpLoadAnaly", "AddContent", "Titles", "跌倒根因分析" + user, "ArticleLevel", "All", "deptNames", dept,
                "LoadTime", "2026-01-05", "strOtherId", doc + "," + pdf)));
            //附件不存在时不保存文章
            Assert.Equal("notok", Result(Post("UpLoadAnaly", "AddContent", "Titles", "压疮分析" + user, "strOtherId", "-1")));

            // Searching by the user id finds only this test's article, whose ID is then used to
            // list its attachments.
            string found = Post("UpLoadAnaly", "SearchData", "hidPermissionId", "10", "title", user);
            Assert.Equal(new[] { "跌倒根因分析" + user }, Json(found, "list", "TITLE"));
            string articleId = Json(found, "list", "ID")[0];
            Assert.Equal(new[] { "分析.docx", "附表.pdf" }, Json(Post("UpLoadAnaly", "GetUploadfile", "ArticleId", articleId), "otherList", "TITLE"));

            // Deleting one attachment removes its file and its list entry but leaves the other;
            // deleting it again returns "notok".
            Assert.Equal("ok", Result(Post("UpLoadAnaly", "DeleteArticleReportOther", "ArticleOtherId", doc.ToString())));
            Assert.False(File.Exists(Path.Combine(folder, "分析.docx")));
            Assert.True(File.Exists(Path.Combine(folder, "附表.pdf")));
            Assert.Equal(new[] { "附表.pdf" }, Json(Post("UpLoadAnaly", "GetUploadfile", "ArticleId", articleId), "otherList", "TITLE"));
            Assert.Equal("notok", Result(Post("UpLoadAnaly", "DeleteArticleReportOther", "ArticleOtherId", doc.ToString())));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ArticlesAreSeenByTheirDeptTheAppointedDeptOrEveryone()
        {
            // Articles are published for the department, for all, for another department with this
            // one appointed, and for another department only.
            string[] titles = { "本科" + user, "全院" + user, "指定" + user, "他科" + user };
            Post("UpLoadAnaly", "AddContent", "Titles", titles[0], "ArticleLevel", "Dept", "deptNames", dept);
            Post("UpLoadAnaly", "AddContent", "Titles", titles[1], "ArticleLevel", "All", "deptNames", dept + "X");
            Post("UpLoadAnaly", "AddContent", "Titles", titles[2], "ArticleLevel", "Dept", "deptNames", dept + "X", "appointDept", dept);
            Post("UpLoadAnaly", "AddContent", "Titles", titles[3], "ArticleLevel", "Dept", "deptNames", dept + "X");

            //本科、指定科室取服务器上的登录科室（名称、ID 同为 dept）
            query = Site.SignInAs(user, "1", dept);
            // The signed-in user should see the first three articles but not the other
            // department's Dept-level one; Intersect keeps the titles' order.
            string[] seen = Json(Post("UpLoadAnaly", "SearchData", "hidPermissionId", "1", "hidLoginUserDeptName", dept, "hidLoginUserDeptId", user), "list", "TITLE");
            Assert.Equal(titles.Take(3), titles.Intersect(seen));
            //其中按标题、发布科室查询
            string[] mine = { "hidPermissionId", "1", "hidLoginUserDeptName", dept, "hidLoginUserDeptId", user };
            // Filtering by publishing department dept + "X" leaves the All article and the
            // appointed one.
            Assert.Equal(new[] { titles[0] }, Json(Post("UpLoadAnaly", "SearchData", mine.Concat(new[] { "title", titles[0] }).ToArray()), "list", "TITLE"));
            Assert.Equal(titles.Skip(1).Take(2), titles.Intersect(Json(Post("UpLoadAnaly", "SearchData", mine.Concat(new[] { "title", user, "DeptName", dept + "X" }).ToArray()), "list", "TITLE")));
            // Permission 9 sent while signed in with permission 1 still sees only three articles;
            // after the default sign-in it sees all four.
            Assert.Equal(titles.Take(3), titles.Intersect(Json(Post("UpLoadAnaly", "SearchData", "hidPermissionId", "9"), "list", "TITLE")));
            query = Site.SignIn();
            Assert.Equal(titles, titles.Intersect(Json(Post("UpLoadAnaly", "SearchData", "hidPermissionId", "9"), "list", "TITLE")));
        }

        #endregion

        #region 紧急重要事件

        [Fact]
        public void UrgentEventsAreListedByEmergencyAndPermissionAndLoadedWithTheirPersons()
        {
            // Parent cards with no detail card, differing in emergency value, report day and
            // department.
            string urgent = NurseCard("", user, dept, 0, "紧急重要事件");
            string notUrgent = NurseCard("", user, dept, 1, "非紧急重要事件");
            string otherDept = NurseCard("", "U-OTHER", dept + "X", 0, "紧急重要事件");
            Site.Sql("INSERT INTO MEDICAL_ADVERSE_EVENT_PERSON (MEDICAL_CARD_NO, PERSON_NAME) VALUES ('" + urgent + "', '当事人甲'), ('" + urgent + "', '当事人乙')");
            string[] mine = { urgent, notUrgent, otherDept };

            // Results are intersected with this test's cards, so the comparisons ignore other
            // runs' data and follow mine's order.
            Func<string[], string[]> search = fields => mine.Intersect(Json(Post("UrgentImportance", "SearchDataUI", fields), "list", "CARD_NO")).ToArray();
            // Under the default sign-in, permission 10 separates UI from NUI across departments.
            Assert.Equal(new[] { urgent, otherDept }, search(new[] { "hidPermissionId", "10", "CheckType", "UI" }));
            Assert.Equal(new[] { notUrgent }, search(new[] { "hidPermissionId", "10", "CheckType", "NUI" }));
            //本人、科室、权限取服务器上的登录用户
            query = Site.SignInAs(user, "1", dept);
            // Signed in with permission 1, only this user's two cards are returned, whichever
            // permission the request sends.
            Assert.Equal(new[] { urgent, notUrgent }, search(new[] { "hidPermissionId", "1", "hidLoginUserSysId", user }));
            Assert.Equal(new[] { urgent, notUrgent }, search(new[] { "hidPermissionId", "10" }));
            query = Site.SignInAs("P" + user, "2", dept + "X");
            // Permission 2 goes by department, so only the other department's card is returned;
            // permission 4 in this department finds none.
            Assert.Equal(new[] { otherDept }, search(new[] { "hidPermissionId", "2", "hidDeptCode", dept + "X" }));
            query = Site.SignInAs("X" + user, "4", dept);
            Assert.Empty(search(new[] { "hidPermissionId", "4", "hidDeptCode", dept }));
            query = Site.SignIn();
            //护理部托管科室看到全部护理事件
            string[] supervised = new ZYDAL.UrgentImportance.UrgentImportanceDAL().EricUIForMedicalAndNurseEvent("AND A.EMERGENCY='紧急重要事件'", "", user, "4", "1", "", "2;" + user, "", "", "")
                .Select().Select(r => r["CARD_NO"].ToString()).ToArray();
            // The DAL is called directly with an emergency filter clause and permission "4"; the
            // urgent cards of both departments are expected.
            Assert.Equal(new[] { urgent, otherDept }, mine.Intersect(supervised));

            // The loaded card carries one row per person, in insertion order; an unknown number
            // returns "0".
            string loaded = Post("UrgentImportance", "GetDataByCardNo", "cardNo", urgent);
            Assert.Equal("1", Result(loaded));
            Assert.Equal(new[] { "当事人甲", "当事人乙" }, Rows(loaded, "PERSON_NAME"));
            Assert.Equal("0", Result(Post("UrgentImportance", "GetDataByCardNo", "cardNo", "NONE")));
        }

        #endregion
    }
}
