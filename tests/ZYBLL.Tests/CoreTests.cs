/*
 * Calls library code directly instead of over HTTP: the XML request reader, the XML reply writer,
 * the menu tree builder, card number generation, and the Transfer transaction wrapper. The static
 * constructor points the data layer at the test database before any test runs. The Transfer test
 * reuses one random config name across three fresh Transfer objects. This shows that a write made
 * through a Transfer only persists after ExecuteAll succeeds.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.ConfigPage;
using ZYUtilTools;
using ZYUtilTools.JsonTools;

namespace ZYBLL.Tests
{
    public class CoreTests
    {
        static CoreTests()
        {
            // ConfigPageBLL in the Transfer test reads and writes through this connection string,
            // so it must be set first.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        private static ZYXmlAjaxGet Request(string body)
        {
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(body));
            // The stream is left positioned at its end, so the reader only finds the fields if it
            // rewinds before parsing.
            stream.Position = stream.Length;
            return new ZYXmlAjaxGet(stream);
        }

        [Fact]
        public void XmlReaderRewindsTheBodyAndGivesEmptyForMissingFields()
        {
            ZYXmlAjaxGet get = Request("<?xml version=\"1.0\" encoding=\"utf-8\"?><root><cardNo>ME1</cardNo><memo>a &amp; b</memo></root>");
            Assert.Equal("ME1", get.GetTextValue("cardNo"));
            Assert.Equal("a & b", get.GetTextValue("memo"));
            // A field missing from the XML gives an empty string, and an empty body does the same
            // instead of throwing.
            Assert.Equal("", get.GetTextValue("CardState"));
            Assert.Equal("", Request("").GetTextValue("cardNo"));
        }

        [Fact]
        public void XmlWriterEscapesTextAndWritesEveryRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("CARD_NO");
            table.Columns.Add("CREAT_DATE", typeof(DateTime));
            table.Rows.Add("ME1", new DateTime(2026, 12, 10, 8, 5, 0));
            // A DBNull cell becomes an empty element. The DateTime cell is written as yyyy-MM-dd
            // HH:mm:ss.
            table.Rows.Add("ME2", DBNull.Value);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            send.AddTextParam("result", "<b>ok</b>");
            send.AddCollectParam("list", table);
            StringWriter writer = new StringWriter();
            // An HttpResponse over a StringWriter captures the written XML so the test can search
            // it.
            send.Send(new HttpResponse(writer));
            string xml = writer.ToString();
            Assert.Contains("<result>&lt;b&gt;ok&lt;/b&gt;</result>", xml);
            Assert.Contains("<list><row><CARD_NO>ME1</CARD_NO><CREAT_DATE>2026-12-10 08:05:00</CREAT_DATE></row><row><CARD_NO>ME2</CARD_NO><CREAT_DATE></CREAT_DATE></row></list>", xml);
        }

        [Fact]
        public void MenuTreeNestsRowsUnderTheirParents()
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add();
            table.Columns.Add("FORM_TYPE_ID");
            table.Columns.Add("PARANT_ID");
            // The child row comes before its parent. The tree therefore cannot depend on row
            // order: the row whose parent id 0 matches no row becomes the single root, with 2 and
            // then 3 nested under it.
            table.Rows.Add("2", "1");
            table.Rows.Add("1", "0");
            table.Rows.Add("3", "2");
            JArray tree = JArray.Parse(CCSSearch.GetMenuTreeJson(ds, "FORM_TYPE_ID", "PARANT_ID"));
            Assert.Single(tree);
            Assert.Equal("3", (string)tree[0]["children"][0]["children"][0]["FORM_TYPE_ID"]);
            // A null table gives an empty JSON array instead of an exception.
            Assert.Equal("[]", CCSSearch.GetJsonByDataTable(null));
        }

        [Fact]
        public void NewCardNoIsTypeCodeDateAndSequence()
        {
            DateTime now = new DateTime(2026, 12, 10);
            // The number is the type code, then the given day as yyyyMMdd, then the sequence
            // padded to four digits. Sequence 15 ends in 0015, and 7 ends in 0007. The first
            // element echoes the sequence.
            Assert.Equal(new[] { "15", "ME202612100015" }, ZYComm.GetNewCardNo(ReportCardNameType.ME, "15", now));
            //与编码类型相同的卡用同一前缀
            Assert.Equal("SM202612100007", ZYComm.GetNewCardNo(ReportCardNameType.器械, "7", now)[1]);
            // An empty sequence gives "0" and an empty card number.
            Assert.Equal(new[] { "0", "" }, ZYComm.GetNewCardNo(ReportCardNameType.ME, "", now));
        }

        [Fact]
        public void TransferCommitsOnExecuteAllAndRollsBack()
        {
            HISDataObj data = new HISDataObj(DateTime.Now);
            string name = "TransferTest" + Guid.NewGuid().ToString("N");

            Transfer rollback = new Transfer();
            // The update reports success, but RollbackTran leaves nothing behind, so the write was
            // held by the Transfer.
            Assert.True(new ConfigPageBLL(rollback, data).UpdateConfigXmlData(name, "<root><a>1</a></root>", ""));
            rollback.RollbackTran();
            Assert.Null(new ConfigPageBLL(data).ConfigXmlSelect(name));

            Transfer failed = new Transfer();
            new ConfigPageBLL(failed, data).UpdateConfigXmlData(name, "<root><a>1</a></root>", "");
            // Marking the last operation as failed makes ExecuteAll return false and write
            // nothing.
            failed.LastOperationSuccess = false;
            Assert.False(failed.ExecuteAll());
            Assert.Null(new ConfigPageBLL(data).ConfigXmlSelect(name));

            Transfer commit = new Transfer();
            new ConfigPageBLL(commit, data).UpdateConfigXmlData(name, "<root><a>1</a></root>", "");
            // ExecuteAll commits the write, and node a of the saved document reads back as "1".
            Assert.True(commit.ExecuteAll());
            Assert.Equal("1", new ConfigPageBLL(data).ConfigXmlSelectNode(name, "a"));
        }
    }
}
