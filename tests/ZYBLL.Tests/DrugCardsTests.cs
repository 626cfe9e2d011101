/*
 * Integration tests that post form fields to the old and new adverse drug reaction pages, the drug
 * error page and the review workflow page, then check the JSON replies and, with direct SQL, the
 * rows left in the database. Each test instance gets its own reporter ID and department name from
 * a random tag, so searches filtered by that reporter or department see only that test's cards.
 * Helpers build form fields as flat name/value pairs, save a card and return its number, and read
 * a card's state and workflow opinion by card number. Several tests sign in again as other users
 * or permissions by replacing signIn, which every later Post and Upload sends.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// DrugBadActionAjax.aspx、DrugBadActionNewAjax.aspx：药物不良反应/事件报告卡旧版、新版（卡号前缀都为 DE，同在 DRUG_BAD_ACTION），
    /// 新版的附件（DrugBadActionNewUpLoadAjax.aspx 上传）和讨论记录；DrugErrorAjax.aspx：给药错误卡片（DER）；
    /// 上报、按卡号读取、查询、修改、经 ProcessPageAjax.aspx 审核、作废，统计明细、药品联想、未上报病人和查询列设置
    /// </summary>
    public class DrugCardsTests
    {
        /// <summary>
        /// Not readonly: tests replace it with the result of Site.SignInAs to switch user and
        /// permission, and each request sends the value held at that moment.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人和科室名，查询只看到本测试的卡片
        private readonly string user = "U" + Tag();
        /// <summary>
        /// Department name used as DeptName on adverse reaction cards, as ReportDeptCode on drug
        /// error cards, as the reportDeptName statistics filter and as the department given to
        /// SignInAs.
        /// </summary>
        private readonly string dept = "D" + Tag();

        /// <summary>
        /// Taken once when the class is first used; new card numbers are checked to start with DE
        /// or DER followed by this date.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        //上传页的 x-csrf-token（首次访问后每次都要带）
        private static string uploadToken = "";

        private static string Tag()
        {
            // Ten hex digits of a new GUID, used for user IDs, department names, patient codes,
            // drug codes and card types.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string page, string para, params string[] fields)
        {
            // Page names are given without the Ajax.aspx suffix, which is added here.
            return Site.Post(page + "Ajax.aspx", para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            // Reads only the result field of the reply.
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// 返回的 list（JSON）中 column 列的值
        /// </summary>
        private string[] Found(string page, string para, string column, params string[] fields)
        {
            // The list field holds a JSON string, which is parsed again before the column is
            // picked out.
            return JArray.Parse(Site.Value(Post(page, para, fields), "list")).Select(r => (string)r[column]).ToArray();
        }

        private static string[] Sorted(params string[] values)
        {
            // Sorting both sides lets the set of cards be compared whatever order a search returns
            // them in.
            return values.OrderBy(v => v).ToArray();
        }

        private static object Sql(string sql)
        {
            // Returns a single value; the tests compare numeric columns with decimals, counts with
            // longs and a missing row with null.
            return Site.Sql(sql);
        }

        private static object State(string cardNo)
        {
            // A card number starting with DER is read from DRUG_ERROR.REPORT_CARD_STATE; any other
            // number is looked up as a CARD_ID in DRUG_BAD_ACTION.EXAMINE_VERIFY_RESULT.
            return Sql(cardNo.StartsWith("DER") ? "SELECT REPORT_CARD_STATE FROM DRUG_ERROR WHERE CARD_NO = '" + cardNo + "'"
                : "SELECT EXAMINE_VERIFY_RESULT FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + cardNo + "'");
        }

        private static object Opinion(string cardNo)
        {
            // Opinion logged for the card under CARD_TYPE 0; null when no such row exists, as for
            // a card saved but not submitted.
            return Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        #region 药物不良反应（旧版）

        /// <summary>
        /// Old-form fields with one suspected drug and one concomitant drug; any extra pairs such
        /// as cardId are appended after them.
        /// </summary>
        private string[] OldCard(string patName, string patCode, string age, string drug, string cardState, params string[] more)
        {
            return new[]
            {
                "userSysId", user, "deptId", "1003", "DeptName", dept, "ReporterName", "医师甲", "PatName", patName, "SexName", "男", "PatAge", age, "Age", age,
                "patInHosCode", patCode, "patInHosId", patCode, "DrugBadActionName", "皮疹", "EventGrate", "1", "isqualified", "1", "CardState", cardState,
                "SuspectedDrugNum", "1", "SusGenericName0", drug, "SusTradeName0", drug + "片", "CombinedDrugNum", "1", "ComGenericName0", "维生素C", "ComTradeName0", "维C片"
            }.Concat(more).ToArray();
        }

        private string SaveOld(string patName, string patCode, string age = "45", string drug = "阿莫西林")
        {
            // Saves with CardState -1, fails the test unless result is ok, and returns the new
            // cardId from the reply.
            string reply = Post("DrugBadAction", "SaveData", OldCard(patName, patCode, age, drug, "-1"));
            Assert.Equal("ok", Site.Value(reply, "result"));
            return Site.Value(reply, "cardId");
        }

        [Fact]
        public void OldCardsAreSubmittedLoadedAndEditedWithTheirDrugs()
        {
            string patCode = "P" + Tag();
            string first = SaveOld("张三", patCode);
            string second = SaveOld("李四", patCode);
            Assert.StartsWith("DE" + Today, first);
            Assert.NotEqual(first, second);
            //不经科室审核（DERadio 1）：上报即为2，流程记录请质管办初审
            Assert.Equal(2m, State(first));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(first));

            string card = Post("DrugBadAction", "GetCardDataByCardId", "cardId", first);
            Assert.Equal("张三", (string)Site.Rows(card, "list").Single()["PAT_NAME"]);
            // Drug rows come back suspected first, then concomitant, each labelled by
            // USED_DRUG_TYPE.
            Assert.Equal(new[] { "怀疑药品:阿莫西林", "并用药品:维生素C" }, Site.Rows(card, "list_child").Select(r => r["USED_DRUG_TYPE"] + ":" + r["GENERIC_NAME"]));
            // With two cards for one patient code, the lookup returns the later one, second.
            Assert.Equal(second, Site.Value(Post("DrugBadAction", "GetCardIdByPatInHosId", "patInHosCode", patCode), "cardId"));
            // An unknown card ID gives result 0 rather than notok.
            Assert.Equal("0", Result("DrugBadAction", "GetCardDataByCardId", "cardId", "DE-NONE"));

            //修改：页面带卡号和卡片状态，药品整体替换；每次保存留一份历史，SelectData 比较最近两份
            Assert.Equal("ok", Result("DrugBadAction", "ModifyData", OldCard("张三丰", patCode, "45", "头孢曲松", "2", "cardId", first)));
            card = Post("DrugBadAction", "GetCardDataByCardId", "cardId", first);
            Assert.Equal("张三丰", (string)Site.Rows(card, "list").Single()["PAT_NAME"]);
            Assert.Equal(new[] { "头孢曲松", "维生素C" }, Site.Rows(card, "list_child").Select(r => (string)r["GENERIC_NAME"]));
            string versions = Post("DrugBadAction", "SelectData", "cardNo", first);
            Assert.Equal("1", Site.Value(versions, "result"));
            // The newest history row comes first.
            Assert.Equal(new[] { "张三丰", "张三" }, JArray.Parse(Site.Value(versions, "list")).Select(r => (string)r["PAT_NAME"]));
            Assert.Equal(2L, Sql("SELECT count(*) FROM DRUG_BAD_ACTION_HISTORY WHERE CARD_ID = '" + first + "'"));
            //没有卡号不能修改
            Assert.Equal("notok", Result("DrugBadAction", "ModifyData", OldCard("王五", patCode, "45", "头孢曲松", "2")));
        }

        [Fact]
        public void OldSearchFindsTheReportersCardsByDrugAndPermissionUntilVoided()
        {
            string first = SaveOld("张三", "Z1");
            // The second card gets a different suspected drug so the drugName filter can tell the
            // two apart.
            string second = SaveOld("李四", "Z2", drug: "头孢曲松");
            //权限、报卡人取服务器上的登录用户
            signIn = Site.SignInAs(user, "0", dept);
            Assert.Equal(Sorted(first, second), Sorted(Found("DrugBadAction", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user)));
            Assert.Equal(new[] { first }, Found("DrugBadAction", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user, "drugName", "阿莫西林"));
            //未知权限查不到卡片，请求里写的权限不算
            signIn = Site.SignInAs("X" + user, "5", dept);
            Assert.Empty(Found("DrugBadAction", "SearchData", "CARD_ID", "LoginUserPermision", "10", "LoginUserId", user));
            signIn = Site.SignInAs(user, "0", dept);

            // Voiding drops the card from the reporter's search; voiding an unknown card gives
            // notok.
            Assert.Equal("ok", Result("DrugBadAction", "CancelData", "strCardId", first));
            Assert.Equal(new[] { second }, Found("DrugBadAction", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user));
            Assert.Equal("notok", Result("DrugBadAction", "CancelData", "strCardId", "DE-NONE"));
        }

        [Fact]
        public void OldStatisticsDetailListsCardsBySuspectedDrugAgeBandAndMedicationErrors()
        {
            string first = SaveOld("张三", "Z1", "45");
            string second = SaveOld("李四", "Z2", "70");
            // Shared statistics filter for the current calendar year and this test's department,
            // reused below with different pageType values.
            string[] year = { "select_Type", "0", "query_term", "Year_" + DateTime.Now.Year, "reportDeptName", dept };
            Assert.Equal(Sorted(first, second), Sorted(Found("DrugBadAction", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetail" }).ToArray())));
            // SelectAge 3 keeps the 45-year-old patient's card and drops the 70-year-old's.
            Assert.Equal(new[] { first }, Found("DrugBadAction", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetail", "SelectAge", "3" }).ToArray()));
            //超时上报的筛选：两张都是当时上报的
            Assert.Empty(Found("DrugBadAction", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetail", "OverTime", "1" }).ToArray()));

            //药品明细连同同科室的用药错误卡片及其药品
            string mde = "MDE" + Tag();
            // A drug-related medical adverse event is inserted directly with PAGE_TYPE 8, state 22
            // and this test's department, and the next insert links one drug to it.
            Sql("INSERT INTO MEDICAL_ADVERSE_EVENT (CARD_ID, CARD_NO, PAGE_TYPE, REPORT_CARD_STATE, REPORT_DEPT_NAME, PAT_NAME, REPORT_DATE) VALUES (nextval('SEQ_MEDICAL_ADVERSE_EVENT'), '" + mde + "', 8, 22, '" + dept + "', '王五', now())");
            Sql("INSERT INTO ERROR_RELATED_DRUGS (CARD_NO, GENERIC_NAME) VALUES ('" + mde + "', '阿莫西林')");
            // Both old cards used the default drug 阿莫西林, so the drug detail returns them together
            // with the MDE card.
            Assert.Equal(Sorted(first, second, mde), Sorted(Found("DrugBadAction", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetailDataDrug", "drug_name", "阿莫西林" }).ToArray())));
        }

        [Fact]
        public void OldFormLooksUpReactionNamesAndHisDrugs()
        {
            // The input pz matches only 皮疹, and showIndex 2 is the column the dropdown shows.
            string reply = Post("DrugBadAction", "GetDrugBadActionName", "inputstr", "pz");
            Assert.Equal("2", Site.Value(reply, "showIndex"));
            Assert.Equal("皮疹", (string)Site.Rows(reply, "list").Single()["ACTION_NAME"]);
            Assert.Contains("过敏性休克", Found("DrugBadAction", "GetDrugBadActionNameList", "ACTION_NAME", "txtKey", "休克"));

            string code = "Y" + Tag();
            // A uniquely coded drug is added to the HIS dictionary so each lookup below has
            // exactly one hit.
            Sql("INSERT INTO HIS.DRUG_DICT (DRUG_CODE, DRUG_NAME, DRUG_SPEC, INPUT_CODE) VALUES ('" + code + "', '阿司匹林" + code + "', '100mg', '" + code + "')");
            //住院（1_出入院状态）、门诊（0_x_科室）都查药品目录，下拉显示第4列药名
            foreach (string para in new[] { "GetDrugName|1_0", "GetDrugName|0_0_1003" })
            {
                // Lower-casing turns the leading Y into y, so the lookup must match input codes
                // regardless of case.
                reply = Post("DrugBadAction", para, "inputstr", code.ToLower());
                Assert.Equal("4", Site.Value(reply, "showIndex"));
                Assert.Equal("阿司匹林" + code, (string)Site.Rows(reply, "list").Single()["DRUG_NAME"]);
            }
        }

        [Fact]
        public void UnreportedPatientsAreFoundForPharmacyAndTheirDeptIsReminded()
        {
            string reported = "P" + Tag();
            string unreported = "P" + Tag();
            // Two inpatients of dept 1003, each with a drug order; only the first is then given a
            // card.
            foreach (string pat in new[] { reported, unreported })
            {
                Sql("INSERT INTO HIS.PATIENT (OUT_PAT_ID, PAT_NAME) VALUES ('" + pat + "', '病人" + pat + "')");
                Sql("INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, PAT_IN_HOS_CODE, OUT_PAT_ID, DEPT_ID, DEPT_NAME, IN_HOS_DATE) VALUES ('" + pat + "', '" + pat + "', '" + pat + "', '1003', '内科', now())");
                Sql("INSERT INTO HIS.DRUG_ORDER (PAT_CODE, DRUG_CODE) VALUES ('" + pat + "', 'X1')");
            }
            SaveOld("已报告", reported);
            // Both ends of the date range are today, the day the admissions were inserted.
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            //有医嘱用药、没有卡片的住院病人，只给管理员、药剂科（权限9、10）查
            string[] patients = Found("DrugBadAction", "SearchNoReport", "PAT_IN_HOS_ID", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "10");
            Assert.Contains(unreported, patients);
            Assert.DoesNotContain(reported, patients);
            signIn = Site.SignInAs(user, "0", dept);
            // Signed in as a permission-0 user, the same request still claiming 10 finds nothing,
            // so the permission is taken from the login.
            Assert.Empty(Found("DrugBadAction", "SearchNoReport", "PAT_IN_HOS_ID", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "10"));

            // Reminder for the unreported patient, sent while the request claims login department
            // 1001.
            Assert.Equal("ok", Result("DrugBadAction", "ReportByRegisterId", "deptName", "内科", "deptId", "1003", "patName", "病人" + unreported, "patHosCode", unreported,
                "hidLoginUserDeptId", "1001"));
            // The message is found by the patient code in its content and goes to the patient's
            // dept 1003, not to 1001.
            Assert.Equal("1003", Sql("SELECT DEPT_ID FROM MESSAGE_RECORD WHERE MESSAGE_CONTENT LIKE '%" + unreported + "%'"));
        }

        [Fact]
        public void SearchColumnsComeFromTheColumnCommentsAndAreSavedPerCardType()
        {
            // The column list pairs each column name with its comment, with CARD_ID first and
            // PAT_NAME second.
            JArray columns = Site.Rows(Post("DrugBadAction", "SeacrhDrugBadActionColumn"), "list");
            Assert.Equal("CARD_ID", (string)columns[0]["column_name"]);
            Assert.Equal("报告卡编号", (string)columns[0]["comments"]);
            Assert.Equal("PAT_NAME", (string)columns[1]["column_name"]);

            // A fresh card type keeps these settings apart from other tests.
            string type = "T" + Tag();
            Assert.Equal("ok", Result("DrugBadAction", "SetDrugBadActionColumn", "columns", "CARD_ID,PAT_NAME", "card_type", type));
            // Saving again for the same card type replaces the earlier choice, so Single finds
            // exactly one row, PAT_NAME.
            Assert.Equal("ok", Result("DrugBadAction", "SetDrugBadActionColumn", "columns", "PAT_NAME", "card_type", type));
            Assert.Equal("PAT_NAME", (string)Site.Rows(Post("DrugBadAction", "GetSearchDict"), "list").Single(r => (string)r["CARD_TYPE"] == type)["COLUMN_NAME"]);
        }

        #endregion

        #region 药物不良反应（新版）

        private string[] NewCard(string patName, string patCode, string age, string cardState, params string[] more)
        {
            // New-form fields: one suspected drug with trade name, unit, days and route, the
            // dosage type on the card, and no concomitant drugs; extra pairs are appended.
            return new[]
            {
                "userSysId", user, "deptId", "1003", "DeptName", dept, "ReporterName", "医师乙", "PatName", patName, "SexName", "女", "PatAge", age,
                "patInHosCode", patCode, "patInHosId", patCode, "DrugBadActionName", "皮疹", "EventGrate", "1", "DosageType", "针剂", "CardState", cardState,
                "SuspectedDrugNum", "1", "SusGenericName0", "头孢曲松", "SusTradeName0", "罗氏芬", "SusUnit0", "g", "SusDay0", "3", "SusAdministrationRoute0", "静滴",
                "CombinedDrugNum", "0"
            }.Concat(more).ToArray();
        }

        private string SaveNew(string patName, string patCode, string age, string cardState, params string[] more)
        {
            // cardState goes through as the form's CardState, for example SaveNotSubmit or Submit.
            string reply = Post("DrugBadActionNew", "SaveData", NewCard(patName, patCode, age, cardState, more));
            Assert.Equal("ok", Site.Value(reply, "result"));
            return Site.Value(reply, "cardId");
        }

        [Fact]
        public void NewCardsAreSavedOrSubmittedAndSavedOnesAreSubmittedByEditing()
        {
            string patCode = "P" + Tag();
            // SaveNotSubmit leaves state 10 and no workflow log; Submit gives state 2 and the
            // first-review log entry.
            string saved = SaveNew("张三", patCode, "30", "SaveNotSubmit");
            string submitted = SaveNew("李四", patCode, "70", "Submit");
            Assert.StartsWith("DE" + Today, saved);
            Assert.Equal(10m, State(saved));
            Assert.Null(Opinion(saved));
            Assert.Equal(2m, State(submitted));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(submitted));

            string card = Post("DrugBadActionNew", "GetCardDataByCardId", "cardId", submitted);
            Assert.Equal("李四", (string)Site.Rows(card, "list").Single()["PAT_NAME"]);
            JToken drug = Site.Rows(card, "list_child").Single();
            // DosageType is posted on the card but comes back on the drug row.
            Assert.Equal(new[] { "头孢曲松", "g", "3", "静滴", "针剂" }, new[] { "GENERIC_NAME", "UNIT", "DAY", "ADMINISTRATION_ROUTE", "DOSAGE_TYPE" }.Select(c => (string)drug[c]));
            // No attachments were linked to this card.
            Assert.Empty(Site.Rows(card, "articleOtherReportDtList"));
            Assert.Equal(submitted, Site.Value(Post("DrugBadActionNew", "GetCardIdByPatInHosId", "patInHosCode", patCode), "cardId"));

            //保存未提交（10）的卡片修改时提交：改为2并记录流程；只能从10提交
            Assert.Equal("ok", Result("DrugBadActionNew", "ModifyData", NewCard("张三丰", patCode, "30", "2", "cardId", saved)));
            Assert.Equal(2m, State(saved));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(saved));
            Assert.Equal("张三丰", Sql("SELECT PAT_NAME FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + saved + "'"));
            // A second submit of the same card is rejected and the patient name is left as the
            // first edit set it.
            Assert.Equal("notok", Result("DrugBadActionNew", "ModifyData", NewCard("张三", patCode, "30", "2", "cardId", saved)));
            Assert.Equal("张三丰", Sql("SELECT PAT_NAME FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + saved + "'"));
            //其他修改不改状态
            Assert.Equal("ok", Result("DrugBadActionNew", "ModifyData", NewCard("李四四", patCode, "70", "", "cardId", submitted)));
            Assert.Equal(2m, State(submitted));
            Assert.Equal("李四四", Sql("SELECT PAT_NAME FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + submitted + "'"));
        }

        [Fact]
        public void NewSearchAndStatisticsFindTheCardsUntilVoided()
        {
            string first = SaveNew("张三", "Z1", "30", "Submit");
            string second = SaveNew("李四", "Z2", "70", "Submit");
            signIn = Site.SignInAs(user, "0", dept);
            // 罗氏芬 is the suspected drug's trade name, so drugName matches trade names; 阿莫仙 matches
            // neither card.
            Assert.Equal(Sorted(first, second), Sorted(Found("DrugBadActionNew", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user, "drugName", "罗氏芬")));
            Assert.Empty(Found("DrugBadActionNew", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user, "drugName", "阿莫仙"));

            //统计明细按年龄（PAT_AGE）段；药品明细按怀疑药品名的一部分
            string[] year = { "select_Type", "0", "query_term", "Year_" + DateTime.Now.Year, "reportDeptName", dept };
            // SelectAge 2 keeps the 30-year-old patient's card and drops the 70-year-old's.
            Assert.Equal(new[] { first }, Found("DrugBadActionNew", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetail", "SelectAge", "2" }).ToArray()));
            // 头孢 is the start of the suspected generic name 头孢曲松 on both cards.
            Assert.Equal(Sorted(first, second), Sorted(Found("DrugBadActionNew", "SearchData", "CARD_NO", year.Concat(new[] { "pageType", "CheckDetailDataDrug", "drug_name", "头孢" }).ToArray())));

            Assert.Equal("ok", Result("DrugBadActionNew", "CancelData", "strCardId", first));
            Assert.Equal(new[] { second }, Found("DrugBadActionNew", "SearchData", "CARD_ID", "LoginUserPermision", "0", "LoginUserId", user));
            Assert.Equal("notok", Result("DrugBadActionNew", "CancelData", "strCardId", "DE-NONE"));
        }

        /// <summary>
        /// 像页面的上传控件一样上传一个文件，返回附件ID
        /// </summary>
        private string Upload(string name, string text)
        {
            // Random boundary that marks the single file part of the multipart body.
            string boundary = Guid.NewGuid().ToString("N");
            // One form part named file carrying the given file name and text, closed by the
            // boundary followed by two dashes.
            byte[] body = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + name + "\"\r\nContent-Type: text/plain\r\n\r\n"
                + text + "\r\n--" + boundary + "--\r\n");
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
                // Referer is the site root.
                client.Headers[HttpRequestHeader.Referer] = Site.Url + "/";
                // Empty on the first upload; afterwards, the token the server returned last.
                client.Headers["x-csrf-token"] = uploadToken;
                // File type 1 and its text 病历 go in the query string, followed by the signIn
                // value.
                string reply = Encoding.UTF8.GetString(client.UploadData(Site.Url + "/AjaxServer/DrugBadActionNewUpLoadAjax.aspx?FileType=1&FileTypeText=" + Uri.EscapeDataString("病历") + signIn, body));
                // Keeps the previous token when the reply carries none.
                uploadToken = client.ResponseHeaders["x-csrf-token"] ?? uploadToken;
                Assert.Equal("ok", Site.Value(reply, "result"));
                // strOtherId is the attachment ID, later passed to SaveData in a comma-separated
                // list.
                return Site.Value(reply, "strOtherId");
            }
        }

        [Fact]
        public void AttachmentsAreUploadedLinkedToTheCardEditedAndDeletedWithTheirFiles()
        {
            string first = Upload("病历.txt", "病历内容");
            string second = Upload("检查单.txt", "检查");
            // Both attachment IDs with isHaveOther yes link the two uploads to the new card.
            string cardNo = SaveNew("张三", "Z1", "30", "Submit", "strOtherId", first + "," + second, "isHaveOther", "yes");
            Func<JArray> files = () => Site.Rows(Post("DrugBadActionNew", "GetCardDataByCardId", "cardId", cardNo), "articleOtherReportDtList");
            JToken file = files().Single(f => (string)f["ID"] == first);
            // Attachments come back in upload order.
            Assert.Equal(new[] { first, second }, files().Select(f => (string)f["ID"]));
            // ARTICLE_REPORT_ID holds the card number without its two-letter DE prefix.
            Assert.Equal(cardNo.Substring(2), (string)file["ARTICLE_REPORT_ID"]);
            Assert.Equal("病历", (string)file["FILE_TYPE_TEXT"]);
            //文件存于站点 UpLoadFile/DrugBadAction/ 下，文件名为上传时刻 + 原文件名
            string path = (string)file["FILE_FULL_PATH"] + file["DATE_STR_NAME"] + file["NAME"];
            Assert.EndsWith("UpLoadFile/DrugBadAction/" + file["DATE_STR_NAME"] + "病历.txt", path);
            Assert.Equal("病历内容", File.ReadAllText(path));

            // getresult is 0,ok for a known attachment and 0,notok for ID -1.
            Assert.Equal("0,ok", Site.Value(Post("DrugBadActionNew", "UpdateFileInfo", "strOtherId", first, "FileType", "2", "FileTypeText", "检查单", "UpLoadRemark", "补充"), "getresult"));
            Assert.Equal("检查单", (string)files().Single(f => (string)f["ID"] == first)["FILE_TYPE_TEXT"]);
            Assert.Equal("0,notok", Site.Value(Post("DrugBadActionNew", "UpdateFileInfo", "strOtherId", "-1", "FileType", "2"), "getresult"));

            //删除附件连同文件；最后一个附件删除后卡片不再有附件
            Assert.Equal("ok", Result("DrugBadActionNew", "DeleteArticleReportOther", "ArticleOtherId", first));
            Assert.False(File.Exists(path));
            // IS_HAVE_OTHER stays 1 while one attachment is left and becomes 0 after the last;
            // deleting one already gone gives notok.
            Assert.Equal("1", Sql("SELECT IS_HAVE_OTHER FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + cardNo + "'"));
            Assert.Equal("ok", Result("DrugBadActionNew", "DeleteArticleReportOther", "ArticleOtherId", second));
            Assert.Empty(files());
            Assert.Equal("0", Sql("SELECT IS_HAVE_OTHER FROM DRUG_BAD_ACTION WHERE CARD_ID = '" + cardNo + "'"));
            Assert.Equal("notok", Result("DrugBadActionNew", "DeleteArticleReportOther", "ArticleOtherId", second));
        }

        [Fact]
        public void DiscussionIsSavedOnTheCardAndLoaded()
        {
            string cardNo = SaveNew("张三", "Z1", "30", "Submit");
            // Saving a discussion replies ok followed by the card number.
            Assert.Equal("ok," + cardNo, Result("DrugBadActionNew", "Save", "CARD_NO", cardNo, "DiscussDept", "药剂科", "DiscussDate", "2024-05-01", "DiscussHost", "主任甲",
                "DiscussParticipants", "药师甲,医师乙", "DiscussMeasures", "用药前询问过敏史"));
            JToken discussion = Site.Rows(Post("DrugBadActionNew", "GetCardDataByCardIdTL", "cardNo", cardNo), "list").Single();
            Assert.Equal(new[] { "张三", "主任甲", "药师甲,医师乙", "用药前询问过敏史" },
                new[] { "PAT_NAME", "DISCUSS_HOST", "DISCUSS_PARTICIPANTS", "DISCUSS_MEASURES" }.Select(c => (string)discussion[c]));
            // The date may come back with a time part, so only its start is compared.
            Assert.StartsWith("2024-05-01", (string)discussion["DISCUSS_DATE"]);
            // For an unknown card, saving gives notok and loading gives 0.
            Assert.Equal("notok", Result("DrugBadActionNew", "Save", "CARD_NO", "DE-NONE", "DiscussDate", "2024-05-01"));
            Assert.Equal("0", Result("DrugBadActionNew", "GetCardDataByCardIdTL", "cardNo", "DE-NONE"));
        }

        [Fact]
        public void NewFormLooksUpReactionNamesAndDrugsOfTheCatalogueOrOfThePatientsOrders()
        {
            // Upper-case PZ matches 皮疹 too.
            Assert.Equal("皮疹", (string)Site.Rows(Post("DrugBadActionNew", "GetDrugBadActionName", "inputstr", "PZ"), "list").Single()["ACTION_NAME"]);
            // sy finds 瘙痒 in the full-list search.
            Assert.Contains("瘙痒", Found("DrugBadActionNew", "GetDrugBadActionNameList", "ACTION_NAME", "txtKey", "sy"));

            string code = "Y" + Tag();
            string patCode = "P" + Tag();
            // Two drugs share one input code so one lookup returns both; only the second goes into
            // the patient's orders.
            Sql("INSERT INTO HIS.DRUG_DICT (DRUG_CODE, DRUG_NAME, INPUT_CODE) VALUES ('" + code + "1', '布洛芬', '" + code + "'), ('" + code + "2', '对乙酰氨基酚', '" + code + "')");
            Sql("INSERT INTO HIS.DRUG_ORDER (PAT_CODE, DRUG_CODE) VALUES ('" + patCode + "', '" + code + "2')");
            // Returns the drug names listed for the given action suffix and this test's input
            // code.
            Func<string, string[]> drugs = para => Site.Rows(Post("DrugBadActionNew", para, "inputstr", code), "list").Select(r => (string)r["DRUG_NAME"]).ToArray();
            // With the default setting an inpatient lookup lists both catalogue drugs.
            Assert.Equal(new[] { "布洛芬", "对乙酰氨基酚" }, drugs("GetDrugName|1_" + patCode));
            //MASSUN 为1时住院药品只列病人医嘱中的
            Sql("UPDATE ZYXT.SYSCONFIG_DRUG SET CONFIG_VALUE = '1' WHERE CONFIG_NAME = 'MASSUN'");
            try
            {
                Assert.Equal(new[] { "对乙酰氨基酚" }, drugs("GetDrugName|1_" + patCode));
                // The outpatient form 0_0_ still lists the whole catalogue.
                Assert.Equal(new[] { "布洛芬", "对乙酰氨基酚" }, drugs("GetDrugName|0_0_" + patCode));
            }
            finally
            {
                Sql("UPDATE ZYXT.SYSCONFIG_DRUG SET CONFIG_VALUE = '0' WHERE CONFIG_NAME = 'MASSUN'");
            }
        }

        #endregion

        #region 给药错误

        /// <summary>
        /// Drug error fields with the report time set to now and the rank passed in, so an edit can
        /// be checked by rank.
        /// </summary>
        private string[] DrugErrorCard(string patName, string rank)
        {
            return new[]
            {
                "patName", patName, "patInHosCode", "Z1", "patSexName", "男", "DrugErrorType", "剂量错误", "ErrorRank", rank, "ReportDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                "ReportDeptName", "内科", "ReportDeptCode", dept, "ReportUserSysId", user, "ReportUserName", "护士甲"
            };
        }

        private string AddDrugError(string patName)
        {
            // AddData replies ok, followed by the card number, so the first three characters are
            // cut off.
            string result = Result("DrugError", "AddData", DrugErrorCard(patName, "B"));
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        [Fact]
        public void DrugErrorCardsAreAddedLoadedSearchedEditedAndVoided()
        {
            string first = AddDrugError("张三");
            string second = AddDrugError("李四");
            Assert.StartsWith("DER" + Today, first);
            Assert.Equal(2m, State(first));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(first));

            string card = Post("DrugError", "GetDataByCardNo", "cardNo", first);
            Assert.Equal("1", Site.Value(card, "result"));
            Assert.Equal("剂量错误", (string)Site.Rows(card, "list").Single()["DRUGE_RROR_TYPE"]);

            //报卡人（权限0）的卡片、药剂科等（权限7）上报科室的卡片，新的在前；明天起的查不到；未知权限查不到：权限、报卡人、科室取服务器上的登录用户
            signIn = Site.SignInAs(user, "0", dept);
            Assert.Equal(new[] { second, first }, Found("DrugError", "SearchData", "CARD_NO", "hidPermissionId", "0", "LoginUserId", user));
            Assert.Empty(Found("DrugError", "SearchData", "CARD_NO", "hidPermissionId", "0", "LoginUserId", user, "text_begin_date", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
            // A permission-7 user in the same department sees both cards, though someone else
            // reported them.
            signIn = Site.SignInAs("P" + user, "7", dept);
            Assert.Equal(new[] { second, first }, Found("DrugError", "SearchData", "CARD_NO", "hidPermissionId", "7", "hidLoginUserCode", "nobody", "hidDeptCode", dept));
            signIn = Site.SignInAs("X" + user, "5", dept);
            Assert.Empty(Found("DrugError", "SearchData", "CARD_NO", "hidPermissionId", "10", "LoginUserId", user));
            signIn = Site.SignInAs(user, "0", dept);

            // cardNo comes first, then the full card again with rank C.
            Assert.Equal("ok", Result("DrugError", "UpdateData", new[] { "cardNo", first }.Concat(DrugErrorCard("张三", "C")).ToArray()));
            Assert.Equal("C", Sql("SELECT ERROR_RANK FROM DRUG_ERROR WHERE CARD_NO = '" + first + "'"));
            Assert.Equal("notok", Result("DrugError", "UpdateData", new[] { "cardNo", "DER-NONE" }.Concat(DrugErrorCard("张三", "C")).ToArray()));

            Assert.Equal("ok", Result("DrugError", "CancelData", "cardNo", first));
            // A voided card can no longer be loaded and gives 0.
            Assert.Equal("0", Result("DrugError", "GetDataByCardNo", "cardNo", first));
            Assert.Equal(new[] { second }, Found("DrugError", "SearchData", "CARD_NO", "hidPermissionId", "0", "LoginUserId", user));
            Assert.Equal("notok", Result("DrugError", "CancelData", "cardNo", "DER-NONE"));
        }

        #endregion

        /// <summary>
        /// 旧版、新版药物不良反应卡片（前缀 DE）和给药错误卡片（DER）经 ProcessPageAjax.aspx 初审通过并完成
        /// </summary>
        [Fact]
        public void EachDrugCardIsReviewedThroughTheWorkflow()
        {
            // One card of each kind: old form, new form submitted, and drug error.
            string[] cards = { SaveOld("张三", "Z1"), SaveNew("李四", "Z2", "30", "Submit"), AddDrugError("王五") };
            foreach (string cardNo in cards)
            {
                // Initial review with result 通过并完成 by a permission-10 user, naming 药剂科 with ID
                // 1004 as the responsible department.
                Assert.Equal("ok", Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", signIn, "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10",
                    "fristExaminResult", "通过并完成", "div_DutyDeptment", "药剂科;1004", "txtFirstExaminOption", "同意", "hidDeptName", "质控科", "hidDeptId", "1001",
                    "hidLoginUserName", "管理员", "UserSysId", "1"), "result"));
                // The same review sets each card to state 3, whichever table holds it, and logs
                // the responsible department under CARD_TYPE 2.
                Assert.Equal(3m, State(cardNo));
                Assert.Equal("药剂科", Sql("SELECT DUTY_DEPTMENT FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "' AND CARD_TYPE = 2"));
            }
        }
    }
}
