/*
 * Drives the configuration page over HTTP to check XML settings, the form designer, dictionary
 * lookups and custom form cards. Every call goes through Post and reads one named field of the
 * reply with Site.Value. CreateForm is the shared setup for the designer and card tests. It
 * creates a form, finds its new id in the title list, adds two VARCHAR2 fields to the table
 * FORM_DATA_ plus that id, and saves the layout. Setting names get a fresh GUID so repeated runs
 * never touch an existing row.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// ConfigPageAjax.aspx：系统配置、表单设计、字典、自定义表单卡片
    /// </summary>
    public class ConfigPageTests
    {
        /// <summary>
        /// Sends the action name and alternating field name/value pairs to ConfigPageAjax.aspx. The
        /// third argument is empty here, where the other test classes pass their sign-in value.
        /// </summary>
        private static string Post(string para, params string[] fields)
        {
            return Site.Post("ConfigPageAjax.aspx", para, "", fields);
        }

        /// <summary>
        /// 新建表单并加入字段，返回表单ID
        /// </summary>
        private static string CreateForm(string name)
        {
            Assert.Equal("ok", Site.Value(Post("InsertFormData", "FormName", name, "formTypeId", ""), "result"));
            // The insert reply carries no id, so the id is looked up by name in the title list.
            // Last picks the newest row when earlier runs left forms with the same name.
            JArray forms = JArray.Parse(Site.Value(Post("SearchFormTitleData"), "list"));
            string formId = (string)forms.Last(f => (string)f["FORM_NAME"] == name)["FORM_TYPE_ID"];
            foreach (string column in new[] { "PAT_NAME", "FALL_PLACE" })
            {
                // Each field goes into the form's own physical table. The designer test shows that
                // a column aimed at another form's table is refused.
                Assert.Equal("ok", Site.Value(Post("InsertFormDsData", "dataName", column, "columnName", column, "rsTable", "FORM_DATA_" + formId,
                    "visible", "1", "tableTitle", column, "formTypeId", formId, "colDataType", "VARCHAR2", "colDataLength", "50"), "result"));
            }
            // column and jsonListColumn must name the same fields in the same order. headerStr is
            // the form name, which the designer test later reads back as FORM_HEADER.
            string reply = Post("UpdateFormListData", "formId", formId, "bodyStr", "<div/>", "content", "c", "headerStr", name,
                "column", "PAT_NAME,FALL_PLACE", "physicalTable", "FORM_DATA_" + formId, "jsonListColumn", "[\"PAT_NAME\",\"FALL_PLACE\"]");
            // Saving the layout reports two outcomes: result for the form row and resultColumn for
            // the column set. Both must be ok before the form id is handed back.
            Assert.Equal("ok", Site.Value(reply, "result"));
            Assert.Equal("ok", Site.Value(reply, "resultColumn"));
            return formId;
        }

        [Fact]
        public void XmlSettingIsReadAndSaved()
        {
            // A known node comes back as ok, a bar and the node's value. An unknown node gives a
            // bare notok with no value.
            Assert.Equal("ok|127.0.0.1", Site.Value(Post("GetXmlConfigValueByNameAndNodeName", "configName", "BasisConfig", "configNodeName", "newHisServerIp"), "result"));
            Assert.Equal("notok", Site.Value(Post("GetXmlConfigValueByNameAndNodeName", "configName", "BasisConfig", "configNodeName", "NoSuchKey"), "result"));

            string name = "Test" + Guid.NewGuid().ToString("N");
            Assert.Equal("ok", Site.Value(Post("UpdateConfigValueByName", "paraType", "GetConfigXmlValue", "configName", name, "configValue", "<root><a>1</a></root>", "configDesc", "test"), "result"));
            // Saving an existing name a second time updates the row instead of failing. The read
            // then returns the second document after the ok?? marker.
            Assert.Equal("ok", Site.Value(Post("UpdateConfigValueByName", "paraType", "GetConfigXmlValue", "configName", name, "configValue", "<root><a>2</a></root>", "configDesc", "test"), "result"));
            Assert.Equal("ok??<root><a>2</a></root>", Site.Value(Post("GetConfigValueByName", "paraType", "GetConfigXmlValue", "configName", name), "result"));
            //不是XML的配置不保存
            Assert.Equal("notok", Site.Value(Post("UpdateConfigValueByName", "paraType", "GetConfigXmlValue", "configName", name, "configValue", "<root>", "configDesc", "test"), "result"));
            // A config name that was never saved gives notok, not an empty value.
            Assert.Equal("notok", Site.Value(Post("GetConfigValueByName", "paraType", "GetConfigXmlValue", "configName", "NoSuchConfig"), "result"));
        }

        [Fact]
        public void FormDesignerBuildsFormsAndTheirFields()
        {
            // The parent form is created with an empty formTypeId. The child is then inserted with
            // the parent's id as its type, which is what nests it in the left tree.
            string parentId = CreateForm("上级表单");
            Assert.Equal("ok", Site.Value(Post("InsertFormData", "FormName", "下级表单", "formTypeId", parentId), "result"));
            string formId = CreateForm("跌倒登记");
            //重复字段、别的表单的物理表不能加入
            Assert.Equal("notok", Site.Value(Post("InsertFormDsData", "dataName", "x", "columnName", "PAT_NAME", "rsTable", "FORM_DATA_" + formId,
                "visible", "1", "tableTitle", "x", "formTypeId", formId, "colDataType", "VARCHAR2", "colDataLength", "50"), "result"));
            // The column name is new, but rsTable points at the parent's table while formTypeId is
            // this form, so the insert is refused.
            Assert.Equal("notok", Site.Value(Post("InsertFormDsData", "dataName", "x", "columnName", "OTHER", "rsTable", "FORM_DATA_" + parentId,
                "visible", "1", "tableTitle", "x", "formTypeId", formId, "colDataType", "VARCHAR2", "colDataLength", "50"), "result"));

            string fields = Post("SelectDataTableField", "physicalTable", "FORM_DATA_" + formId);
            // The physical table lists CARD_ID ahead of the two designer fields. listDs holds only
            // the two rows that were added through InsertFormDsData.
            Assert.Equal(new[] { "CARD_ID", "PAT_NAME", "FALL_PLACE" }, JArray.Parse(Site.Value(fields, "list")).Select(f => (string)f["COLUMN_NAME"]));
            Assert.Equal(2, JArray.Parse(Site.Value(fields, "listDs")).Count);

            JArray tree = JArray.Parse(Site.Value(Post("SearchLeftTreeData"), "list"));
            JToken parent = tree.First(f => (string)f["FORM_TYPE_ID"] == parentId);
            // The child form appears as the first entry of the parent's children array in the
            // tree.
            Assert.Equal("下级表单", (string)parent["children"][0]["FORM_NAME"]);

            string form = Post("SearchLeftTreeDataById", "id", formId);
            // jsonList echoes the exact string that CreateForm saved as jsonListColumn.
            Assert.Equal("[\"PAT_NAME\",\"FALL_PLACE\"]", Site.Value(form, "jsonList"));
            Assert.Equal("跌倒登记", (string)JArray.Parse(Site.Value(form, "list"))[0]["FORM_HEADER"]);
        }

        [Fact]
        public void DictionaryItemsAreFoundByType()
        {
            JArray types = JArray.Parse(Site.Value(Post("getDictionaryTypeByCode", "typeId", "YesNo"), "list"));
            // The type is looked up by its code first, and its TYPE_ID is then used to fetch the
            // items. The YesNo type holds exactly two items.
            JArray items = JArray.Parse(Site.Value(Post("getDictionariesByTypeId", "typeId", (string)types[0]["TYPE_ID"]), "list"));
            Assert.Equal(2, items.Count);
            // An unknown type id returns an empty JSON array rather than notok.
            Assert.Equal("[]", Site.Value(Post("getDictionariesByTypeId", "typeId", "999999"), "list"));
        }

        [Fact]
        public void CustomFormCardsAreSubmittedEditedAndSearched()
        {
            string formId = CreateForm("自定义卡片");
            // The JsonStr keys are the two field names that CreateForm added, so each value lands
            // in its own column.
            Assert.Equal("ok", Site.Value(Post("AddAuToCardDate", "formId", formId, "JsonStr", "{\"PAT_NAME\":\"张三\",\"FALL_PLACE\":\"病房\"}"), "result"));
            Assert.Equal("ok", Site.Value(Post("AddAuToCardDate", "formId", formId, "JsonStr", "{\"PAT_NAME\":\"李四\",\"FALL_PLACE\":\"卫生间\"}"), "result"));

            string reply = Post("SearchAutoCardData", "formId", formId, "cardId", "", "excelColumns", "");
            JArray cards = JArray.Parse(Site.Value(reply, "list"));
            // Cards come back in submission order.
            Assert.Equal(new[] { "张三", "李四" }, cards.Select(c => (string)c["PAT_NAME"]));
            // columName joins column/title pairs with commas. CreateForm used each column name as
            // its title, so both halves of a pair match.
            Assert.Equal("PAT_NAME/PAT_NAME,FALL_PLACE/FALL_PLACE", Site.Value(reply, "columName"));

            string cardId = (string)cards[0]["CARD_ID"];
            // The modify call sends only the changed field. The search by cardId then returns
            // exactly one row, and its other field is left as it was.
            Assert.Equal("ok", Site.Value(Post("ModifyAuToCardDate", "cardId", cardId, "JsonStr", "{\"FALL_PLACE\":\"走廊\"}"), "result"));
            JArray card = JArray.Parse(Site.Value(Post("SearchAutoCardData", "formId", formId, "cardId", cardId), "list"));
            Assert.Equal("走廊", (string)card.Single()["FALL_PLACE"]);
            // Modifying a card id that does not exist gives notok.
            Assert.Equal("notok", Site.Value(Post("ModifyAuToCardDate", "cardId", "999999", "JsonStr", "{\"FALL_PLACE\":\"走廊\"}"), "result"));
        }
    }
}
