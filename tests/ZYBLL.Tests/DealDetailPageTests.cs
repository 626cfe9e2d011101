/*
 * Integration tests for three business layers, driven either through the DealDetailPageAjax.aspx
 * endpoint or by calling the BLL classes directly against the database whose connection string the
 * static constructor sets. Each test makes its own card numbers and user IDs from a random tag, so
 * rows left by earlier runs are unlikely to clash with the ones it asserts on. The reminder test
 * seeds rows with AddDealDetail, reads them back through GetDealDetailPage and marks them through
 * UpdateDealDetailPage. The message test reads its inserted MESSAGE_RECORD rows back with raw SQL,
 * and the track-record test runs delete, add, list and delete on one card.
 */
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.DealDetailPage;
using ZYBLL.NurseTrackRemark;
using ZYBLL.ProcessPage;
using ZYModel.ZYAERS;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// DealDetailPageAjax.aspx：退回、补充拟制卡片的消息提醒；消息记录与护理追踪记录
    /// </summary>
    public class DealDetailPageTests
    {
        /// <summary>
        /// Sign-in value from Site.SignIn, taken once per test instance and passed with every
        /// request that Post sends.
        /// </summary>
        private readonly string signIn = Site.SignIn();
        /// <summary>
        /// Context object handed to each BLL constructor, stamped with the time the test instance
        /// was created.
        /// </summary>
        private readonly HISDataObj hisDataObj = new HISDataObj(DateTime.Now);

        static DealDetailPageTests()
        {
            // Runs once before any test, so the direct BLL calls use the same connection string as
            // the Site helper.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        private string Post(string para, params string[] fields)
        {
            return Site.Post("DealDetailPageAjax.aspx", para, signIn, fields);
        }

        private static string Tag()
        {
            // First 8 hex digits of a new GUID, prefixed below with ME, O, D or FEN to make card
            // numbers and user IDs unique to one test.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Inserts a reminder row directly through DealDetailPageBll with card type 1 and a fixed
        /// card name, and fails the test at once if the insert returns false.
        /// </summary>
        private void AddDealDetail(string cardNo, string cardState, string reportUserSysId)
        {
            MESSAGE_DEAL_DETAIL model = new MESSAGE_DEAL_DETAIL();
            model.CARD_NO = cardNo;
            model.CARD_NAME = "医疗不良事件";
            model.CARD_STATE = cardState;
            model.CARD_TYPE = "1";
            model.REPORT_USER_SYS_ID = reportUserSysId;
            Assert.True(new DealDetailPageBll(hisDataObj).AddDealDetail(model));
        }

        private string[] ListedCardNos()
        {
            // Returns the CARD_NO of every row the page lists for the current login; the list
            // field holds a JSON string that is parsed again.
            string reply = Post("GetDealDetailPage", "hidLoginUserSysId", "1");
            return JArray.Parse(Site.Value(reply, "list")).Select(t => (string)t["CARD_NO"]).ToArray();
        }

        [Fact]
        public void ReturnedCardsOfTheUserAreListedUntilMarkedRead()
        {
            // Four fresh cards: states 23 and 1 are expected in the list, state 4 is expected to
            // be left out, and the last one belongs to another user.
            string returned = "ME" + Tag(), redraft = "ME" + Tag(), processing = "ME" + Tag(), other = "ME" + Tag();
            AddDealDetail(returned, "23", "1");
            AddDealDetail(redraft, "1", "1");
            AddDealDetail(processing, "4", "1");
            string otherUser = "O" + Tag();
            // The returned sign-in is discarded; Post keeps sending the readonly signIn taken when
            // the instance was built.
            Site.SignInAs(otherUser, "0", "D" + otherUser);
            AddDealDetail(other, "23", otherUser);
            string[] listed = ListedCardNos();
            //请求里写的他人ID不算，只列登录用户的
            Assert.DoesNotContain(other, JArray.Parse(Site.Value(Post("GetDealDetailPage", "hidLoginUserSysId", otherUser), "list")).Select(t => (string)t["CARD_NO"]));
            Assert.Contains(returned, listed);
            Assert.Contains(redraft, listed);
            Assert.DoesNotContain(processing, listed);
            Assert.DoesNotContain(other, listed);

            // Marking the returned card read takes it off the list, while the card in state 1
            // stays.
            Assert.Equal("ok", Site.Value(Post("UpdateDealDetailPage", "cardId", returned), "result"));
            Assert.DoesNotContain(returned, ListedCardNos());
            Assert.Contains(redraft, ListedCardNos());
            //已读或没有提醒的卡片
            Assert.Equal("notok", Site.Value(Post("UpdateDealDetailPage", "cardId", returned), "result"));
            // An empty card ID is rejected the same way.
            Assert.Equal("notok", Site.Value(Post("UpdateDealDetailPage", "cardId", ""), "result"));
        }

        [Fact]
        public void MessageRecordGivesItsNewIdAndGoesToTheNamedDept()
        {
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            int first, second;
            // The first message's new AUTO_ID comes back through the out parameter and must be
            // positive.
            Assert.True(bll.SendMessageContent("内科", "3", "1", "请注意", "1001", "1", out first));
            // SendDrug writes a second message with fixed text; its ID must differ from the first,
            // and its content out value is not checked.
            Assert.True(bll.SendDrug("1003", out second, out string content));
            Assert.True(first > 0);
            Assert.NotEqual(first, second);
            // The query joins the three columns with '|', so one string check covers DEPT_ID 1003,
            // SOURCE_DEPT 1001 and MESSAGE_TO_TYPE 10.
            Assert.Equal("1003|1001|10", Site.Sql("SELECT DEPT_ID || '|' || SOURCE_DEPT || '|' || MESSAGE_TO_TYPE FROM MESSAGE_RECORD WHERE AUTO_ID = " + first));
            Assert.Equal("科室药品不良反应上报数量未达标,请及时上报", Site.Sql("SELECT MESSAGE_CONTENT FROM MESSAGE_RECORD WHERE AUTO_ID = " + second));
        }

        [Fact]
        public void TrackRecordsOfACardAreReplacedByDeleteAndAdd()
        {
            NurseTrackRemarkBLL bll = new NurseTrackRemarkBLL(hisDataObj);
            string cardNo = "FEN" + Tag();
            //没有追踪记录的卡片删除也成功（修改卡片时先删后加）
            Assert.True(bll.DeleteNurseTrackRemarkData(cardNo));
            foreach (string content in new[] { "第一次追踪", "第二次追踪" })
            {
                Model.NURSE_TRACK_REMARK remark = new Model.NURSE_TRACK_REMARK();
                remark.CARD_NO = cardNo;
                // Both remarks share a fixed date and an empty remarker ID, and only their content
                // differs.
                remark.REMARK_DATE = new DateTime(2026, 1, 2);
                remark.REMARK_CONTENT = content;
                remark.REMARKER = "护士";
                remark.REMARKER_SYS_ID = "";
                remark.CREAT_DATE = DateTime.Now;
                Assert.True(bll.AddNurseTrackRemarkData(remark));
            }
            // The array comparison needs the rows back in the order they were added.
            DataTable rows = bll.GetNurseTrackRemarkDataList(cardNo).Tables[0];
            Assert.Equal(new[] { "第一次追踪", "第二次追踪" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["REMARK_CONTENT"]).ToArray());
            // DeleteRecordPressureSoresDiscussion also removes this card's track records, so the
            // list is empty afterwards.
            Assert.True(bll.DeleteRecordPressureSoresDiscussion(cardNo));
            Assert.Empty(bll.GetNurseTrackRemarkDataList(cardNo).Tables[0].Rows);
        }
    }
}
