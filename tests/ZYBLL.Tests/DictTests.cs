/*
 * Exercises DictAjax.aspx, where the action travels in a type field (select or insert) under an
 * empty action name. It also covers the charge-class and profession option lists, and the
 * dictionary event log, which is reached by calling TelbeTo.EventForDictionary directly. Replies
 * are XML whose root holds option elements, read in document order by Options. Names and input
 * codes carry a random tag so prefix searches match only this run's rows.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// DictAjax.aspx（TelbeTo.DictBLL）：按输入码选择 HIS 字典、新增地址/工作单位/籍贯、费别与职业列表；字典维护事件记录
    /// </summary>
    public class DictTests
    {
        static DictTests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        private static string Post(string para, params string[] fields)
        {
            return Site.Post("DictAjax.aspx", para, "", fields);
        }

        /// <summary>
        /// &lt;complete&gt; 中各选项的文本
        /// </summary>
        private static string[] Options(string reply)
        {
            // Returns the text of each option in the order the reply lists it.
            return XDocument.Parse(reply).Root.Elements("option").Select(o => o.Value).ToArray();
        }

        private static string[] Select(string table, string inputCode)
        {
            // The action name stays empty. The table and the input code select which dictionary is
            // searched.
            return Options(Post("", "type", "select", "table", table, "InputCode", inputCode));
        }

        private static string Insert(string table, string name)
        {
            return Post("", "type", "insert", "table", table, "InputCode", name);
        }

        [Fact]
        public void DictionariesAreSelectedByInputCodeOrName()
        {
            //输入码前缀匹配，不分大小写；也可输入名称开头
            Assert.Equal(new[] { "汉族", "回族", "赫哲族" }, Select("Nation", "hz"));
            // A single letter is enough for a prefix match.
            Assert.Equal(new[] { "美国" }, Select("Country", "M"));
            Assert.Equal(new[] { "河南省", "湖南省", "海南省" }, Select("Province", "HN"));
            Assert.Equal(new[] { "南京市", "南昌市", "南宁市" }, Select("City", "n"));
            Assert.Equal(new[] { "河北省", "湖北省" }, Select("NativePlace", "hb"));
            Assert.Equal(new[] { "城镇职工医保" }, Select("ChargeClass", "城镇"));
            //门诊不可用的费别不列出
            Assert.Empty(Select("ChargeClass", "XNH"));
            Assert.Empty(Select("Nation", "QQQ"));

            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The test supplies TOWNID itself as the current maximum plus one, computed inside the
            // insert.
            Site.Sql("INSERT INTO TOWN (TOWNID, TOWNNAME, INPUT_CODE) VALUES ((SELECT COALESCE(MAX(TOWNID), 0) + 1 FROM TOWN), '城关镇', 'CGZ" + tag + "')");
            Assert.Equal(new[] { "城关镇" }, Select("Town", "cgz" + tag));
        }

        [Fact]
        public void AddressCompanyAndNativePlaceAreInsertedOnceWithTheirInputCode()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string table in new[] { "Address", "Company", "NativePlace" })
            {
                //输入码：汉字取拼音首字母，字母数字大写，其他字符略去
                string name = "测试单位-" + table + tag;
                // An insert replies with the row id as text.
                string id = Insert(table, name);
                Assert.True(int.Parse(id) > 0, table);
                // Inserting the same name again returns the existing id instead of adding a
                // duplicate.
                Assert.Equal(id, Insert(table, name));
                // Worked example for table Company: the characters for "test unit" give CSDW, the
                // hyphen is dropped, and Company plus the hex tag are uppercased. The search here
                // uses the lowercase form of that code.
                string options = Post("", "type", "select", "table", table, "InputCode", "csdw" + table.ToLower() + tag);
                Assert.Equal(new[] { name }, Options(options));
                // Each option carries its row id in the value attribute.
                Assert.Contains("value=\"" + id + "\"", options);
            }
            //名称为空的不新增
            Assert.Equal("0", Insert("Address", " "));
            Assert.Equal("0", Insert("Company", ""));
            // An empty native place returns an empty string, not 0.
            Assert.Equal("", Insert("NativePlace", ""));
        }

        [Fact]
        public void ChargeClassAndProfessionOptionLists()
        {
            // Charge classes come in a fixed order.
            Assert.Equal(new[] { "自费", "城镇职工医保", "城乡居民医保", "公费医疗", "商业保险" }, Options(Post("GetChargeClass")));
            string[] professions = Options(Post("GetProfession"));
            // Only the first and last professions are checked.
            Assert.Equal(new[] { "国家公务员", "其他" }, new[] { professions.First(), professions.Last() });
        }

        [Fact]
        public void DictionaryEventIsSavedWithOldAndNewValues()
        {
            HISDataObj data = new HISDataObj(DateTime.Now);
            string describe = "修改民族" + Guid.NewGuid().ToString("N");

            //随字典修改的事务回滚时不留记录
            Transfer rollback = new Transfer();
            // This constructor takes the event type, operate type, operator, address, description
            // and a Transfer. SaveEvent then only writes once the Transfer commits.
            TelbeTo.EventForDictionary cancelled = new TelbeTo.EventForDictionary(3, 2, "1", "127.0.0.1", describe, rollback, data);
            cancelled.SaveEvent();
            rollback.RollbackTran();
            // COUNT(*) comes back as a long, hence 0L.
            Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM EVENT_DICT WHERE DESCRIBE = '" + describe + "'"));

            // Built without a Transfer, so SaveEvent writes at once.
            TelbeTo.EventForDictionary saved = new TelbeTo.EventForDictionary(data) { EventTypeId = 3, OperateTypeId = 2, OperatorId = "1", Ip = "127.0.0.1", Describe = describe };
            saved.AddNewItemToOldValue("NATIONNAME", "汉");
            saved.AddNewItemToDataValue("NATIONNAME", "汉族");
            saved.AddNewItemToDataValue("INPUT_CODE", "HZ");
            saved.SaveEvent();
            // The old and new values are each stored as an XML document with one element per added
            // item, in the order added. The columns are joined with bars in the query.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><root><NATIONNAME>汉</NATIONNAME></root>|<?xml version=\"1.0\" encoding=\"utf-8\"?><root><NATIONNAME>汉族</NATIONNAME><INPUT_CODE>HZ</INPUT_CODE></root>|3|2",
                Site.Sql("SELECT OLD_VALUE || '|' || DATA_VALUE || '|' || EVENT_TYPE_ID || '|' || OPERATE_TYPE_ID FROM EVENT_DICT WHERE DESCRIBE = '" + describe + "'"));
        }
    }
}
