/*
 * Checks that ProcessPageBLL and the review page call the stub services with the expected method
 * names and with JSON or XML arguments. Each stub keeps a growing record of the calls it receives.
 * Tests read its count first and then inspect only the entries after it, because earlier tests'
 * calls stay in the record. The on/off switches and the YXJKurl address live in the BasisConfig
 * XML row. They are changed by text replacement and restored in finally.
 */
using System;
using System.Data;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;
using ZYUtilTools;
using ZYUtilTools.JsonTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 打开外部平台开关的测试不与其他测试同时运行：开关打开时，其他测试的处理流程也会调用外部平台
    /// </summary>
    [CollectionDefinition("Services", DisableParallelization = true)]
    public class ServicesCollection
    {
    }

    /// <summary>
    /// 外部 WebService（质控平台、移信消息平台、物资组系统）：ProcessPageBLL 经 WebServiceProxy 调用 stubs/ 的替身
    /// </summary>
    [Collection("Services")]
    public class ServicesTests
    {
        /// <summary>
        /// A new instance per test, so each test gets a fresh HISDataObj.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now);

        static ServicesTests()
        {
            // Uses the same database as Site before any BLL runs.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// 替身服务收到的全部调用：[{"method":..,"args":[..]}]
        /// </summary>
        private static JArray Received(string service)
        {
            // The stub's Received reply is XML whose root text is the JSON array; Root.Value takes
            // that text out.
            return JArray.Parse(XDocument.Parse(Site.Get("/stubs/" + service + ".asmx/Received")).Root.Value);
        }

        /// <summary>
        /// 打开或关闭 BasisConfig 中的开关（新站点为 0）
        /// </summary>
        private static void Switch(string name, bool on)
        {
            // Replaces the opposite value, for example "<isOpenYX>0<" becomes "<isOpenYX>1<" when
            // turning on. The closing "<" means only a one-digit value of exactly 0 or 1 matches.
            // A switch already in the wanted state is left unchanged.
            Site.Sql("UPDATE SYSCONFIG_PAGE SET CONFIG_VALUE = replace(CONFIG_VALUE, '<" + name + ">" + (on ? 0 : 1) + "<', '<" + name + ">" + (on ? 1 : 0) + "<') WHERE CONFIG_NAME = 'BasisConfig'");
        }

        [Fact]
        public void QualityControlPlatformGetsTheEventCodeOfTheCardTypeAndTheCardJson()
        {
            DataTable card = new DataTable();
            card.Columns.Add("CARD_NO");
            card.Columns.Add("EVENT_PROCESS");
            // Quotes, angle brackets and an ampersand check that the card JSON reaches the stub
            // unchanged.
            card.Rows.Add("DE202601010001", "皮疹 \"加重\" <停药> & 好转");
            int before = Received("DzkService").Count;
            ProcessPageBLL bll = new ProcessPageBLL(data);
            // Card type DE with sex "1" and card JSON. The next two calls use MEE and SM, with sex
            // "2" and "1", and send no card data.
            bll.SendMessageToZK("7", "张医生", "8", "", "李四", "1", "45", "M01", "Z01", "ZY001", "MZ001", "DE", CCSSearch.GetJsonByDataTableDZK(card));
            bll.SendMessageToZK("7", "张医生", "8", "", "王五", "2", "30", "", "", "", "", "MEE", "");
            bll.SendMessageToZK("7", "张医生", "8", "", "赵六", "1", "60", "", "", "", "", "SM", "");

            JArray calls = Received("DzkService");
            // Exactly three new calls, one for each SendMessageToZK, recorded in call order.
            Assert.Equal(before + 3, calls.Count);
            Assert.Equal("LinkQualityControl", (string)calls[before]["method"]);
            JArray args = (JArray)calls[before]["args"];
            // From these checks, DE maps to event code YPBLFY01, MEE to BLSJ02 and SM to BLSJ01.
            // Sex "1" and "2" become 男 and 女 in the body.
            Assert.Equal("YPBLFY01", (string)args[0]);
            JObject body = JObject.Parse((string)args[1]);
            Assert.Equal("男", (string)body["patSex"]);
            Assert.Equal("ZY001", (string)body["patInHosCode"]);
            Assert.Equal("0", (string)args[2]);
            Assert.Equal("张医生", (string)JObject.Parse((string)args[3])["userName"]);
            Assert.Equal("1.0.2", (string)args[4]);
            // The sixth argument is the JSON from GetJsonByDataTableDZK, with the special
            // characters kept.
            Assert.Equal("皮疹 \"加重\" <停药> & 好转", (string)JArray.Parse((string)args[5])[0]["EVENT_PROCESS"]);
            Assert.Equal("BLSJ02", (string)calls[before + 1]["args"][0]);
            Assert.Equal("女", (string)JObject.Parse((string)calls[before + 1]["args"][1])["patSex"]);
            Assert.Equal("BLSJ01", (string)calls[before + 2]["args"][0]);
        }

        [Fact]
        public void MessagePlatformGetsAMessagePerDeptAndTheCodeReadsIsSuccWhileNoAddressSendsNothing()
        {
            DataSet depts = new DataSet();
            DataTable table = depts.Tables.Add();
            table.Columns.Add("DEPT_CODE");
            table.Columns.Add("DEPT_NAME");
            table.Rows.Add("101", "内科");
            table.Rows.Add("102", "外科");
            int before = Received("YxService").Count;
            ProcessPageBLL bll = new ProcessPageBLL(data);
            // With an address set, both methods return the text "True". SendMessageToYX sends one
            // call per row of depts (101, 102). SendMessageToTwoYX sends a single call, to the
            // second department 104.
            Assert.Equal("True", bll.SendMessageToYX("7", "张医生", "ZY001", "骨科", "103", depts, "新上报一条不良事件"));
            Assert.Equal("True", bll.SendMessageToTwoYX("7", "张医生", "ZY001", "骨科", "103", "药剂科", "104", "新上报一条不良事件"));

            JArray calls = Received("YxService");
            Assert.Equal(before + 3, calls.Count);
            JObject first = JObject.Parse((string)calls[before]["args"][0]);
            Assert.Equal("160014", (string)first["RequestType"]);
            Assert.Equal("101", (string)first["RequestParam"][0]["recieveDeptId"]);
            Assert.Equal("ZY001", (string)first["RequestParam"][0]["patInHosId"]);
            // The message content is the sending department's name followed directly by the
            // message text.
            Assert.Equal("骨科新上报一条不良事件", (string)first["RequestParam"][0]["messageContent"]);
            Assert.Equal("102", (string)JObject.Parse((string)calls[before + 1]["args"][0])["RequestParam"][0]["recieveDeptId"]);
            Assert.Equal("104", (string)JObject.Parse((string)calls[before + 2]["args"][0])["RequestParam"][0]["recieveDeptId"]);

            // Saves the configured address so finally can put it back.
            string url = new ConfigPageBLL(data).ConfigXmlSelectNode("BasisConfig", "YXJKurl");
            // Empties the address by turning the element into a self-closing tag.
            Site.Sql("UPDATE SYSCONFIG_PAGE SET CONFIG_VALUE = replace(CONFIG_VALUE, '<YXJKurl>" + url + "</YXJKurl>', '<YXJKurl/>') WHERE CONFIG_NAME = 'BasisConfig'");
            try
            {
                // Without an address, both methods return "1" and the stub's count stays the same.
                Assert.Equal("1", bll.SendMessageToYX("7", "张医生", "ZY001", "骨科", "103", depts, "新上报一条不良事件"));
                Assert.Equal("1", bll.SendMessageToTwoYX("7", "张医生", "ZY001", "骨科", "103", "药剂科", "104", "新上报一条不良事件"));
                Assert.Equal(before + 3, Received("YxService").Count);
            }
            finally
            {
                Site.Sql("UPDATE SYSCONFIG_PAGE SET CONFIG_VALUE = replace(CONFIG_VALUE, '<YXJKurl/>', '<YXJKurl>" + url + "</YXJKurl>') WHERE CONFIG_NAME = 'BasisConfig'");
            }
        }

        /// <summary>
        /// ProcessPageAjax.aspx 审核处理一张卡片（处理人为管理员）
        /// </summary>
        private static string Review(string query, string cardNo, string result)
        {
            // Posts AddProcessData for one card as system user 1 in department 1001. It returns
            // the reply's result value, which is "ok" on success.
            return Site.Value(Site.Post("ProcessPageAjax.aspx", "AddProcessData", query, "divId", "divOtherPageProcess", "CardNo", cardNo, "CardName", "行政后勤",
                "hidPermissionId", "3", "userId", "1", "reviewResult", result, "txtFirstExaminOption", result, "hidDeptName", "信息科", "hidDeptId", "1001",
                "hidLoginUserName", "管理员", "UserSysId", "1", "IsCollaboration", "1"), "result");
        }

        private static string AddLogisticsCard(string dept)
        {
            // A timestamp down to the millisecond keeps card numbers apart between calls.
            string cardNo = "AL" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // A card of type 22, reported by user 5 under the given department name. The review
            // message names that department.
            Site.Sql("INSERT INTO ADMIN_ADVERSE_EVENT (CARD_NO, CARD_TYPE, REPORT_DEPT_NAME, REPORT_DEPT_ID, USER_SYS_ID, REPORTER, PAT_NAME, INOROUT_PAT, PAT_IN_HOS_CODE)"
                + " VALUES ('" + cardNo + "', 22, '" + dept + "', '103', '5', '张医生', '李四', '2', 'Z01')");
            return cardNo;
        }

        [Fact]
        public void ReviewingACardCallsTheOutsidePlatformsWhoseSwitchesAreOn()
        {
            // One sign-in is used for every review in this test.
            string query = Site.SignIn();
            // A random department name makes the expected message text unique to this run.
            string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int messages = Received("YxService").Count;
            int wjz = Received("WjzService").Count;
            int dzk = Received("DzkService").Count;
            //开关关闭（新站点）：不发送
            Assert.Equal("ok", Review(query, AddLogisticsCard(dept), "退回修改"));
            // With both switches off, the review sends nothing to the message or supplies stubs.
            Assert.Equal(messages, Received("YxService").Count);
            Assert.Equal(wjz, Received("WjzService").Count);

            //移信、物资组开启：退回的卡片通知上报人，并发给物资组系统
            string cardNo = AddLogisticsCard(dept);
            // The switches are on only during the review, and finally turns them off even if the
            // review fails.
            Switch("isOpenYX", true);
            Switch("isOpenWJZ", true);
            try
            {
                Assert.Equal("ok", Review(query, cardNo, "退回修改"));
            }
            finally
            {
                Switch("isOpenYX", false);
                Switch("isOpenWJZ", false);
            }
            JArray sent = Received("YxService");
            // One message, sent to reporter 5, with the department name and the return in its
            // text.
            Assert.Equal(messages + 1, sent.Count);
            JToken message = JObject.Parse((string)sent[messages]["args"][0])["RequestParam"][0];
            Assert.Equal("5", (string)message["recieverId"]);
            Assert.Equal(dept + "科室，上报的行政后勤事件，被退回", (string)message["messageContent"]);
            Assert.Equal("管理员", (string)message["operatorName"]);
            JArray calls = Received("WjzService");
            // Two supplies calls: findscvms, whose KeynoGroup is compared after Trim, then
            // synchronizationType, compared as it is.
            Assert.Equal(wjz + 2, calls.Count);
            Assert.Equal("findscvms", (string)calls[wjz]["method"]);
            XElement card = XDocument.Parse((string)calls[wjz]["args"][0]).Root;
            Assert.Equal("张医生", card.Element("DoctorName").Value);
            Assert.Equal(cardNo, card.Element("KeynoGroup").Value.Trim());
            Assert.Equal("synchronizationType", (string)calls[wjz + 1]["method"]);
            Assert.Equal(cardNo, XDocument.Parse((string)calls[wjz + 1]["args"][0]).Root.Element("KeynoGroup").Value);

            //质控平台开启：通过的医疗不良事件发给质控平台
            string medical = "ME" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // A medical card in state 22 with a female patient. Reviewing it with "通过并提交" should
            // reach the quality-control stub.
            Site.Sql("INSERT INTO MEDICAL_ADVERSE_EVENT (CARD_ID, CARD_NO, PAGE_TYPE, REPORT_CARD_STATE, REPORT_DEPT_NAME, REPORT_DEPT_ID, REPORT_USER_SYS_ID, REPORTER, PAT_NAME, PAT_SEXNAME, PAT_AGE, PAT_IN_HOS_ID, REPORT_DATE)"
                + " VALUES (nextval('SEQ_MEDICAL_ADVERSE_EVENT'), '" + medical + "', 1, 22, '" + dept + "', '103', '5', '张医生', '王五', '女', '30', 'Z02', now())");
            Switch("isOpenDZK", true);
            try
            {
                Assert.Equal("ok", Review(query, medical, "通过并提交"));
            }
            finally
            {
                Switch("isOpenDZK", false);
            }
            calls = Received("DzkService");
            // One call, using code BLSJ02 for the medical card and carrying this card's patient
            // name.
            Assert.Equal(dzk + 1, calls.Count);
            Assert.Equal("BLSJ02", (string)calls[dzk]["args"][0]);
            Assert.Equal("王五", (string)JObject.Parse((string)calls[dzk]["args"][1])["patName"]);
        }
    }
}
