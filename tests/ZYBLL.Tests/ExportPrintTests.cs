/*
 * Exercises the export, print, void and single sign-on handlers over HTTP, with every request sent
 * through Site.Post under the sign-in string held in signIn. Tests first submit cards through a
 * card page's Ajax handler and take the card number from Add. They then call export, print or
 * cancel handlers and check either the reply's result field or database values read with Site.Sql.
 * Export reads no query from its request body; it relies on an earlier SearchData call made under
 * the same sign-in, and it carries a CSRF token in the static exportToken, which each download
 * refreshes. Several tests switch signIn to another user and back, so the order of calls within a
 * test matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// ExportExcelAjax.aspx：导出最近一次查询（AbstractSubPage.ExcelDataTable/ExcelColumns）为 Excel；PrintReportAjax.aspx：各类卡片的打印数据
    /// （讨论、处理、流程、签名图片）；PublicCommAjax.aspx：按卡号作废任一类卡片，单点登录的一次性令牌
    /// </summary>
    public class ExportPrintTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so reassigning signIn inside a
        /// test changes the identity only for the rest of that test.
        /// </summary>
        private string signIn = Site.SignIn();

        //每个测试用自己的上报人和患者名
        private readonly string user = "U" + Tag();
        /// <summary>
        /// A fresh ten-character suffix per instance keeps one test's patient name from matching
        /// cards submitted by other tests.
        /// </summary>
        private readonly string patName = "患者" + Tag();
        /// <summary>
        /// Used both as the date part of report times (with " 10:00:00" appended) and as both ends
        /// of search ranges, so searches cover only cards dated today.
        /// </summary>
        private readonly string today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// Static, so the token returned by one download is sent with the next, even across test
        /// instances. It starts empty, and the download keeps the previous value when a response
        /// carries no token.
        /// </summary>
        private static string exportToken = "";

        private static string Tag()
        {
            // The "N" format gives 32 hex digits with no hyphens; only the first 10 are kept.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string Post(string page, string para, params string[] fields)
        {
            // Every post carries the current signIn, so after signIn is reassigned, all later
            // calls run as the new identity.
            return Site.Post(page, para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// 上报卡片返回卡号：result 为 "ok,卡号"，或 result 为 ok 时卡号在 cardNo/cardId 中
        /// </summary>
        private string Add(string page, string para, params string[] fields)
        {
            // The whole reply is kept because the card number may sit outside the result field.
            string reply = Post(page, para, fields);
            string result = Site.Value(reply, "result");
            Assert.StartsWith("ok", result);
            // For "ok,CS123", the length is greater than 3, so Substring(3) yields "CS123". For a
            // bare "ok", or for "ok," alone, the number is read from cardNo instead, and from
            // cardId only when cardNo is null.
            return result.Length > 3 ? result.Substring(3) : Site.Value(reply, "cardNo") ?? Site.Value(reply, "cardId");
        }

        private string Print(string para, params string[] fields)
        {
            // Every print goes to PrintReportAjax.aspx, and only the result field is returned;
            // callers treat it as XML text or as an empty string.
            return Result("PrintReportAjax.aspx", para, fields);
        }

        /// <summary>
        /// 像浏览器一样下载导出的 Excel（带上本页上次返回的 x-csrf-token），用 NPOI 读回第一个工作表
        /// </summary>
        private ISheet Export()
        {
            using (WebClient client = new WebClient())
            {
                // The body is the fixed "<root/>", so what is exported depends entirely on the
                // server-side state left by the last search.
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers[HttpRequestHeader.Referer] = Site.Url + "/";
                client.Headers["x-csrf-token"] = exportToken;
                // The cookie is derived from the same sign-in string as the para query value, so
                // the download is tied to the session that ran the search.
                client.Headers[HttpRequestHeader.Cookie] = Site.Cookie(signIn);
                byte[] data = client.UploadData(Site.Url + "/AjaxServer/ExportExcelAjax.aspx?para=" + signIn, Encoding.UTF8.GetBytes("<root/>"));
                exportToken = client.ResponseHeaders["x-csrf-token"] ?? exportToken;
                // The content type is checked first, so an error page fails here rather than
                // inside the NPOI parser.
                Assert.Equal("application/vnd.ms-excel", client.ResponseHeaders[HttpResponseHeader.ContentType]);
                // HSSFWorkbook reads the binary .xls format; only the first sheet is returned.
                return new HSSFWorkbook(new MemoryStream(data)).GetSheetAt(0);
            }
        }

        private static string[] Cells(IRow row)
        {
            // Reads every cell as text, so all exported columns are expected to be string cells.
            return row.Cells.Select(c => c.StringCellValue).ToArray();
        }

        /// <summary>
        /// 上报页面的共有字段（导管滑脱卡片的）
        /// </summary>
        private string[] Card(string name)
        {
            // The fields are flattened as name, value, name, value pairs, the shape Site.Post
            // takes. ReportUserSysId is the test's own user, so a later search signed in as that
            // user finds these cards.
            return new[] { "ReportDate", today + " 10:00:00", "ReportDeptCode", "1003", "ReportDeptName", "内科", "ReportUserSysId", user, "ReportUserName", "护士甲",
                "patName", name, "SlipName", "胃管", "reportType", "2" };
        }

        /// <summary>
        /// 护理不良事件（NE）卡片，上报人 reporter
        /// </summary>
        private string Nurse(string reporter)
        {
            // All the count fields are "0", so the card is submitted with no child rows.
            return Add("MedicalNurseEventAjax.aspx", "AddMedicalNurseEventData", "CardState", "Submit", "pageName", "Nurse", "hidPermissionId", "1", "patName", patName,
                "ReportData", today + " 10:00:00", "ReportDeptId", "1003", "ReportDept", "内科", "Reporter", "护士甲", "ReportUserSysId", reporter,
                "tableObjectlength", "0", "EventPrePatStateCount", "0", "EventCaseCount", "0", "personCount", "0", "SuspectedDrugNum", "0");
        }

        /// <summary>
        /// 质管办（用户1）初审，分配相关部门
        /// </summary>
        private void Examine(string cardNo)
        {
            // Runs as user sys id 1 with permission 10 and a required date one week ahead. It
            // asserts "ok", so a failed review stops the calling test here.
            Assert.Equal("ok", Result("ProcessPageAjax.aspx", "AddProcessData", "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10",
                "fristExaminResult", "相关部门处理", "div_tHeadDeptmentLs", "护理部;1002", "IsCollaboration", "1", "txtRequireDate", DateTime.Today.AddDays(7).ToString("yyyy-MM-dd"),
                "txtFirstExaminOption", "请护理部处理", "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1"));
        }

        private static void Signature(string userSysId, string pic)
        {
            // This is a PostgreSQL upsert keyed on USER_SYS_ID, so calling it again for the same
            // user, such as "1" in several tests, replaces the picture instead of failing on a
            // duplicate key.
            Site.Sql("INSERT INTO USER_BLACK_PIC (USER_SYS_ID, BLACK_PIC) VALUES ('" + userSysId + "', '" + pic + "') ON CONFLICT (USER_SYS_ID) DO UPDATE SET BLACK_PIC = EXCLUDED.BLACK_PIC");
        }

        #region 导出Excel

        [Fact]
        public void TheLastSearchOfAnyCardPageIsExportedInTheChosenColumns()
        {
            // Both cards are submitted under the default sign-in but name user as reporter.
            string first = Add("CatheterSlippageAjax.aspx", "AddData", Card("张三"));
            string second = Add("CatheterSlippageAjax.aspx", "AddData", Card("李四"));
            signIn = Site.SignInAs(user, "0", "D" + user);
            // Each excelColumns entry is "header/COLUMN", and the sheet uses the entries in the
            // order given.
            Post("CatheterSlippageAjax.aspx", "SearchData", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "LoginUserId", user,
                "excelColumns", "卡号/CARD_NO,患者/PAT_NAME,处理状态/REPORT_CARD_STATE");

            //选定的列按选定的顺序，处理状态的编码输出为名称
            ISheet sheet = Export();
            Assert.Equal(new[] { "卡号", "患者", "处理状态" }, Cells(sheet.GetRow(0)));
            // The second card comes first because the search lists newer cards first.
            Assert.Equal(new[] { second, "李四", "初审" }, Cells(sheet.GetRow(1)));
            Assert.Equal(new[] { first, "张三", "初审" }, Cells(sheet.GetRow(2)));
            // LastRowNum is zero-based: 2 means the header row plus two data rows.
            Assert.Equal(2, sheet.LastRowNum);
            //同一查询可再次导出，打印也取这份数据
            Assert.Equal(2, Export().LastRowNum);
            // With no card number, DataHanding prints from the same stored search result that was
            // exported.
            Assert.Contains(first, Print("DataHanding"));
            //他人的查询不影响本用户导出的
            string mine = signIn;
            signIn = Site.SignInAs("O" + user, "0", "DO" + user);
            Post("CatheterSlippageAjax.aspx", "SearchData", "text_begin_date", today, "text_end_date", today, "excelColumns", "卡号/CARD_NO");
            signIn = mine;
            // The other user's search, made under a different sign-in, leaves this user's stored
            // result unchanged.
            Assert.Equal(2, Export().LastRowNum);

            //另一页面的查询取而代之
            string fall = Add("FallEventNewAjax.aspx", "AddData", "patName", patName, "ReportDate", today + " 10:00:00", "ReportUserSysId", user, "reportType", "2");
            // A search on a different card page replaces the stored result, columns included.
            Post("FallEventNewAjax.aspx", "SearchData", "text_begin_date", today, "text_end_date", today, "hidPermissionId", "0", "LoginUserId", user, "excelColumns", "患者/PAT_NAME,卡号/CARD_NO");
            sheet = Export();
            Assert.Equal(new[] { "患者", "卡号" }, Cells(sheet.GetRow(0)));
            Assert.Equal(new[] { patName, fall }, Cells(sheet.GetRow(1)));
            // 1 means the header plus the single fall card.
            Assert.Equal(1, sheet.LastRowNum);
        }

        #endregion

        #region 打印

        /// <summary>
        /// Each row gives the print para, the card page, its add method and extra fields written as
        /// "k=v,k=v".
        /// </summary>
        [Theory]
        [InlineData("CatheterSlippage", "CatheterSlippageAjax.aspx", "AddData", "")]
        [InlineData("CatheterSlippageHS", "CatheterSlippageHSAjax.aspx", "AddData", "")]
        [InlineData("FallEventNew", "FallEventNewAjax.aspx", "AddData", "")]
        [InlineData("FallEventNewHS", "FallEventNewHSAjax.aspx", "AddData", "")]
        [InlineData("GetBlyqByCardNo", "FallEventNewHSAjax.aspx", "AddDataBLYQ", "")]
        [InlineData("FallEvent", "FallEventAjax.aspx", "AddFallEventData", "")]
        [InlineData("FallOutBed", "FallOutBedEventAjax.aspx", "AddData", "")]
        [InlineData("DrugError", "DrugErrorAjax.aspx", "AddData", "")]
        [InlineData("DrugUseEventHS", "DrugUseEventHSAjax.aspx", "AddData", "")]
        [InlineData("DrugAbuseSurveyList", "DrugAbuseSurveyListAjax.aspx", "AddData", "")]
        [InlineData("PrintUnplannedReoperationReport", "NurseEventTypeAjax.aspx", "AddData", "")]
        [InlineData("HighRiskPressureUlcers", "HighRiskPressureUlcersAjax.aspx", "AddHighRiskPressureUlcers", "CardState=Submit")]
        [InlineData("PrintAdverseTransfusionReacte", "AdverseTransfusionReacteAjax.aspx", "AddAdverseTransfusionReacte", "CardState=Submit,HospitalId=1,isqualified=1")]
        [InlineData("PrintCosmeticsBadResponse", "CosmeticsBadResponseAjax.aspx", "AddCosmeticsBadResponse", "CardState=Submit,HospitalId=1,isqualified=1,CoseCount=0")]
        [InlineData("PrintALogisticsAdverseEventCardByNo", "ALogisticsAdverseAjax.aspx", "SubmitData", "CardState=Submit,pageName=ALogistics,isqualified=1,personCount=0")]
        [InlineData("PrintComplaintEvent", "ComPlaintEventAjax.aspx", "AddComPlaintEventData", "CardState=Submit")]
        [InlineData("SusMedInsBadEvt", "SusMedInsBadEvtNewAjax.aspx", "SaveData", "CardState=Submit,isqualified=1")]
        [InlineData("DrugBadActionNew", "DrugBadActionNewAjax.aspx", "SaveData", "CardState=Submit,SuspectedDrugNum=0,CombinedDrugNum=0")]
        [InlineData("DrugBadAction", "DrugBadActionNewAjax.aspx", "SaveData", "CardState=Submit,SuspectedDrugNum=0,CombinedDrugNum=0")]
        public void EachCardTypeIsPrintedByItsCardNumber(string para, string page, string add, string fields)
        {
            // Both patName and PatName are sent because the pages differ in the field's casing.
            string[] card = { "patName", patName, "PatName", patName, "FillFormDate", today };
            // Splitting on both ',' and '=' turns "CardState=Submit,HospitalId=1" into CardState,
            // Submit, HospitalId, 1, which is appended as more pairs. An empty string adds nothing
            // because of RemoveEmptyEntries.
            card = card.Concat(fields.Split(new[] { ',', '=' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            string cardNo = Add(page, add, card);
            string xml = Print(para, "cardNo", cardNo);
            Assert.StartsWith("<NewDataSet>", xml);
            // Matching ">" + cardNo + "<" requires the number to be an element's whole text, not
            // part of a longer value.
            Assert.Contains(">" + cardNo + "<", xml);
            // Appending "0" gives a number with no card, and the print must not echo it back.
            Assert.DoesNotContain(">" + cardNo + "<", Print(para, "cardNo", cardNo + "0"));
        }

        [Fact]
        public void DiscussionHandlingAndWorkflowArePrintedWithTheCard()
        {
            string cardNo = Nurse(user);
            // The discussion and handling saves each reply "ok," plus the card number rather than
            // a bare "ok".
            Assert.Equal("ok," + cardNo, Result("MedicalNurseEventAjax.aspx", "Save", "CARD_NO", cardNo, "DiscussDate", "2024-05-10", "DiscussHost", "主任甲", "DiscussMeasures", "加强查对"));
            Assert.Equal("ok," + cardNo, Result("MedicalNurseEventAjax.aspx", "SaveDealContent", "CARD_NO", cardNo, "TraceMan", "质控员", "TraceDate", "2024-05-11", "IsDeal", "1", "DealContent", "已整改"));
            Examine(cardNo);

            Assert.Contains(patName, Print("PrintMedicalReportCardByNo", "cardNo", cardNo, "NurseTypeProcess", "", "printqx", ""));
            Assert.Contains("<DISCUSS_MEASURES>加强查对</DISCUSS_MEASURES>", Print("AdverseEventDiscussions", "cardNo", cardNo));
            Assert.Contains("<DEAL_CONTENT>已整改</DEAL_CONTENT>", Print("IsDealPrint", "cardNo", cardNo));
            //流程：上报、初审两步
            string steps = Print("PrintLiuCheng", "cardNo", cardNo);
            // Splitting on the CARD_NO element gives n + 1 pieces for n occurrences, so
            // subtracting 1 counts the workflow rows; 2 is expected after the report and one
            // review.
            Assert.Equal(2, steps.Split(new[] { "<CARD_NO>" + cardNo + "</CARD_NO>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("请护理部处理", steps);
        }

        [Fact]
        public void SignaturesOfTheReporterAndTheReviewersArePrinted()
        {
            //上报人为护士长（权限7）
            string headNurse = Tag();
            // ON CONFLICT DO NOTHING lets every run insert role 7 without failing when it already
            // exists. The user rows below use a new tag each time, so they never clash.
            Site.Sql("INSERT INTO ROLE (ROLEID, ROLENAME) VALUES (7, '处置人员') ON CONFLICT DO NOTHING");
            Site.Sql("INSERT INTO USERS (USERID, USERCODE, USERNAME) VALUES ('" + headNurse + "', '" + headNurse + "', '护士长')");
            Site.Sql("INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES ('" + headNurse + "', '" + headNurse + "', '1003', 7)");
            Signature(headNurse, "hsz.png");
            Signature("1", "admin.png");
            string cardNo = Nurse(headNurse);

            Assert.Equal("<BLACK_PIC>hsz.png</BLACK_PIC>", Print("GetReportUserBlackPic", "cardNo", cardNo));
            // Before the review, the reviewer signature print returns an empty string.
            Assert.Equal("", Print("GetHlbNameBlackPic", "cardNo", cardNo));
            Examine(cardNo);
            // After Examine, run as user 1, that user's upserted picture is printed.
            Assert.Equal("<HLB_BLACK_PIC>admin.png</HLB_BLACK_PIC>", Print("GetHlbNameBlackPic", "cardNo", cardNo));
            //护士长签名：上报人是护士长时为上报人的，否则为科主任审核人的（尚无）
            Assert.Equal("<HSZ_BLACK_PIC>hsz.png</HSZ_BLACK_PIC>", Print("GetHszNameBlackPics", "cardNo", cardNo, "reporter", headNurse));
            // With reporter "1" rather than the head nurse, the same query returns an empty
            // string.
            Assert.Equal("", Print("GetHszNameBlackPics", "cardNo", cardNo, "reporter", "1"));
            Assert.Equal("", Print("GetHszNameBlackPic", "cardNo", cardNo));
            // Looks the picture up by userSysId directly, with no card involved.
            Assert.Equal("<ISDEAL_BLACK_PIC>admin.png</ISDEAL_BLACK_PIC>", Print("GetHlbNameBlackPicById", "userSysId", "1"));
        }

        #endregion

        #region 作废、单点登录

        /// <summary>
        /// The columns are passed per table because both the key name and the cancel flag column
        /// differ between tables (CARD_ID, CANCLE_DATA).
        /// </summary>
        [Theory]
        [InlineData("CatheterSlippageAjax.aspx", "AddData", "CATHETER_SLIPPAGE", "CARD_NO", "CANCEL_DATA")]
        [InlineData("HighRiskPressureUlcersAjax.aspx", "AddHighRiskPressureUlcers", "HIGH_RISK_PRESSURE_ULCERS", "CARD_NO", "CANCEL_DATA")]
        [InlineData("DrugBadActionNewAjax.aspx", "SaveData", "DRUG_BAD_ACTION", "CARD_ID", "CANCEL_DATA")]
        [InlineData("NurseEventTypeAjax.aspx", "AddData", "UNPLANNED_REOPERATION_REPORT", "CARD_NO", "CANCLE_DATA")]
        public void AnyCardIsVoidedByItsCardNumber(string page, string add, string table, string key, string cancelColumn)
        {
            // The same extra fields go to every page; pages that do not read them still accept the
            // card.
            string cardNo = Add(page, add, Card(patName).Concat(new[] { "CardState", "Submit", "SuspectedDrugNum", "0", "CombinedDrugNum", "0" }).ToArray());
            Assert.Equal("ok", Result("PublicCommAjax.aspx", "CancelDataByCardNo", "strCardNo", cardNo));
            // Site.Sql returns the scalar as a decimal here, so the flag is compared with 1m.
            Assert.Equal(1m, Site.Sql("SELECT " + cancelColumn + " FROM " + table + " WHERE " + key + " = '" + cardNo + "'"));
        }

        [Fact]
        public void CardNumbersOfNoKnownTypeAreNotVoided()
        {
            string fallOutBed = Add("FallOutBedEventAjax.aspx", "AddData", "InjuryLevel", "无");
            // A fall-out-of-bed number is all digits, with no type prefix, so the void handler
            // cannot route it.
            Assert.Equal("notok", Result("PublicCommAjax.aspx", "CancelDataByCardNo", "strCardNo", fallOutBed));
            // A prefix that no card type uses is rejected.
            Assert.Equal("notok", Result("PublicCommAjax.aspx", "CancelDataByCardNo", "strCardNo", "XX202401010001"));
            // A catheter-style prefix with no matching card is also rejected.
            Assert.Equal("notok", Result("PublicCommAjax.aspx", "CancelDataByCardNo", "strCardNo", "CS209901010001"));
        }

        [Fact]
        public void TheSingleSignOnTokenServesOnce()
        {
            // signIn is '&'-separated; the second part is "userSysId=..." and the third is
            // "tsCheck=...", and the prefixes are cut off by length.
            string userSysId = signIn.Split('&')[1].Substring("userSysId=".Length);
            string tsCheck = signIn.Split('&')[2].Substring("tsCheck=".Length);
            Assert.Equal(tsCheck, Result("PublicCommAjax.aspx", "GetLoginTssByUserSysIdInZYARES", "userSysId", userSysId, "tsCheck", tsCheck));
            // Repeating the same token no longer echoes it; the reply redirects to the common page
            // instead.
            Assert.Equal("returnCommonPage", Result("PublicCommAjax.aspx", "GetLoginTssByUserSysIdInZYARES", "userSysId", userSysId, "tsCheck", tsCheck));
        }

        #endregion
    }
}
