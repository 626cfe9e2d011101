/*
 * Backs the configuration pages: named XML settings in SYSCONFIG_PAGE, adverse-event menu
 * visibility and titles in MENU_LIST, a form designer, dictionary lookups and the cards entered on
 * designed forms. Each designed form is a FORM_TYPE row with its own table FORM_DATA_<id>.
 * InsertFormDsData first defines fields in FORM_FIELD, and they become real columns only when
 * UpdateFormListDataColumn adds them. Card reads and writes therefore use only defined fields that
 * already exist as columns. Each card is stored in its form's table and registered in FORM_CARD,
 * which is how ModifyAuToCardDate finds the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json.Linq;
using Npgsql;
using NpgsqlTypes;
using ZYHISDAL;

namespace ZYDAL.ConfigPage
{
    /// <summary>
    /// 配置页面：XML配置、菜单显示、表单设计及表单卡片、字典
    /// </summary>
    public interface IConfigPage
    {
        DataSet OtbainSpecifiedConfigItemsForPage(string configName);
        string ConfigXmlSelect(string configName);
        bool ConfigXmlInsert(string configName, string configValue, string configMemo);
        bool ConfigXmlUpdate(string configName, string configValue);
        string ConfigXmlSelectNode(string configName, string nodeName);
        IDictionary<string, string> GetConfigValue();
        string GetHISConfigIsWeatherOpen(string configName);

        bool UpdateMenuListFlag(string flag);
        bool UpdateMenuListName(string menuTitle);
        bool UpdateMenuListFlag1(string flag);
        bool UpdateMenuListFlag2(string flag);
        bool UpdateMenuListFlag3(string flag, string SusType);
        bool UpdateMenuListFlag4(string flag, string SusType);

        DataSet SearchFormTitleData();
        DataSet SearchFormContentData();
        DataSet SearchLeftTreeData();
        DataSet SearchLeftTreeDataById(string id);
        DataSet GetFormTypeIdSelect();
        bool InsertFormData(Dictionary<string, string> myDictionary);
        bool InsertFormDsData(Dictionary<string, string> myDictionary);
        bool UpdateFormListData(string bodyStr, string content, string formId, string headerStr);
        bool UpdateFormListDataColumn(string column, string physicalTable);
        bool UpdateFormListColumn(string jsonListColumn, string formId);
        DataSet SelectDataTableField(string physicalTable);
        DataSet SelectDataTableFieldDs(string physicalTable);

        DataSet getDictionariesByTypeId(string typeId);
        DataSet getDictionaryTypeByCode(string code);

        bool AddAuToCardDate(JObject obj, string formId);
        bool ModifyAuToCardDate(JObject obj, string cardId);
        DataSet SearchAutoCardData(string formId, string cardId, out string columName);
        DataSet Print(string formTypeId, string cardNo, out string columName);
    }

    public class ConfigPageDAL : AbstractDAL, IConfigPage
    {
        //随基础配置显示或隐藏的菜单（MENU_LIST.MENU_CODE）
        private const decimal MenuMedical = 1001001001;          //医疗不良事件（合并时为医疗医技不良事件）
        private const decimal MenuTechnician = 1001001002;       //医技不良事件
        private const decimal MenuDrug = 1001001003;             //药品不良反应/事件
        private const decimal MenuDrugNew = 1001001004;          //药品不良反应/事件（新版）
        private const decimal MenuSusMedIns = 1001001005;        //可疑医疗器械不良事件
        private const decimal MenuSusMedInsNew = 1001001006;     //可疑医疗器械不良事件（新版）
        private const decimal MenuSanitaryMaterial = 1001001007; //医疗卫材不良事件（新版）

        //表单字段可用的数据类型
        private static readonly Dictionary<string, string> ColumnTypes = new Dictionary<string, string>
        {
            { "VARCHAR2", "varchar({0})" },
            { "NUMBER", "numeric" },
            { "DATE", "timestamp" },
            { "CLOB", "text" }
        };

        #region XML配置

        /// <summary>
        /// Returns the name, XML value and memo of the one named configuration.
        /// </summary>
        public DataSet OtbainSpecifiedConfigItemsForPage(string configName)
        {
            return Query("SELECT CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO FROM SYSCONFIG_PAGE WHERE CONFIG_NAME = :name", P("name", configName));
        }

        /// <summary>
        /// 配置的XML，没有该配置时返回null
        /// </summary>
        public string ConfigXmlSelect(string configName)
        {
            // A null result means no configuration has that name, and ConfigXmlSelectNode and
            // GetConfigValue pass this on as null.
            object value = GetSingle("SELECT nvl(CONFIG_VALUE, '') FROM SYSCONFIG_PAGE WHERE CONFIG_NAME = :name", P("name", configName));
            return value == null ? null : value.ToString();
        }

        public bool ConfigXmlInsert(string configName, string configValue, string configMemo)
        {
            // IsXml runs first and && short-circuits, so a value that is not well-formed XML
            // returns false without touching the table.
            return IsXml(configValue) && ExecuteSql("INSERT INTO SYSCONFIG_PAGE (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES (:name, :value, :memo)",
                P("name", configName), P("value", configValue), P("memo", configMemo)) > 0;
        }

        public bool ConfigXmlUpdate(string configName, string configValue)
        {
            // The result is also false when no row has configName, because this method never
            // inserts one.
            return IsXml(configValue) && ExecuteSql("UPDATE SYSCONFIG_PAGE SET CONFIG_VALUE = :value WHERE CONFIG_NAME = :name",
                P("value", configValue), P("name", configName)) > 0;
        }

        /// <summary>
        /// 配置中 root 下节点的值，没有该配置或节点时返回null
        /// </summary>
        public string ConfigXmlSelectNode(string configName, string nodeName)
        {
            string xml = ConfigXmlSelect(configName);
            if (xml == null)
            {
                return null;
            }
            // The indexer returns the first direct child of the root with that name, without
            // searching deeper: <root><Flag>1</Flag></root> gives "1" for Flag. A stored value
            // that is not well-formed XML makes LoadXml throw XmlException out of this method.
            XmlElement node = LoadXml(xml).DocumentElement[nodeName];
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// 安全控制配置 SecureContrl 的各节点
        /// </summary>
        public IDictionary<string, string> GetConfigValue()
        {
            string xml = ConfigXmlSelect("SecureContrl");
            if (xml == null)
            {
                return null;
            }
            IDictionary<string, string> result = new Dictionary<string, string>();
            // SelectNodes("*") takes only element children of the root, skipping text and
            // comments. For a repeated name the last element wins, so <A>1</A><A>2</A> gives A =
            // 2.
            foreach (XmlNode node in LoadXml(xml).DocumentElement.SelectNodes("*"))
            {
                result[node.Name] = node.InnerText;
            }
            return result;
        }

        /// <summary>
        /// HIS平台配置（ZYXT.SYSCONFIG_DRUG）的值
        /// </summary>
        public string GetHISConfigIsWeatherOpen(string configName)
        {
            // Reads from the ZYXT schema rather than the page configuration table; a null result
            // comes back as null.
            object value = GetSingle("SELECT CONFIG_VALUE FROM ZYXT.SYSCONFIG_DRUG WHERE CONFIG_NAME = :name", P("name", configName));
            return value == null ? null : value.ToString();
        }

        private static XmlDocument LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, DTD and external entity references in the XML are not fetched
            // during parsing.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        private static bool IsXml(string xml)
        {
            // Only XmlException counts as "not XML"; any other exception propagates to the caller.
            try
            {
                LoadXml(xml);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        #endregion

        #region 菜单

        /// <summary>
        /// 医疗医技分开（1）时显示医技菜单
        /// </summary>
        public bool UpdateMenuListFlag(string flag)
        {
            // Only "1" shows the technician menu; any other value, null included, hides it.
            return SetMenuFlag(MenuTechnician, flag == "1");
        }

        /// <summary>
        /// 医疗医技分开（1）时为医疗不良事件，否则为医疗医技不良事件
        /// </summary>
        public bool UpdateMenuListName(string menuTitle)
        {
            // The row count is ignored, so the result is true even if no MENU_LIST row has
            // MenuMedical's code.
            ExecuteSql("UPDATE MENU_LIST SET MENU_TITLE = :title WHERE MENU_CODE = :code",
                P("title", menuTitle == "1" ? "医疗不良事件" : "医疗医技不良事件"), P("code", MenuMedical));
            return true;
        }

        /// <summary>
        /// 药品不良反应旧版菜单：WebDrugBadActionType 不为2时显示
        /// </summary>
        public bool UpdateMenuListFlag1(string flag)
        {
            return SetMenuFlag(MenuDrug, flag != "2");
        }

        /// <summary>
        /// 药品不良反应新版菜单：WebDrugBadActionType 为2时显示
        /// </summary>
        public bool UpdateMenuListFlag2(string flag)
        {
            return SetMenuFlag(MenuDrugNew, flag == "2");
        }

        /// <summary>
        /// 器械不良事件旧版菜单：WebSusMedInsBadType 不为2时显示（旧版器械卫材同一菜单）
        /// </summary>
        public bool UpdateMenuListFlag3(string flag, string SusType)
        {
            // SusType plays no part here; flag alone decides.
            return SetMenuFlag(MenuSusMedIns, flag != "2");
        }

        /// <summary>
        /// 器械不良事件新版菜单：WebSusMedInsBadType 为2时显示；器械卫材分开（SusType 不为2）时另显示卫材菜单
        /// </summary>
        public bool UpdateMenuListFlag4(string flag, string SusType)
        {
            // For example, flag "2" with SusType "1" shows both menus, flag "2" with SusType "2"
            // shows only the new device menu, and any other flag hides both. SetMenuFlag always
            // returns true, so both updates run.
            return SetMenuFlag(MenuSusMedInsNew, flag == "2") && SetMenuFlag(MenuSanitaryMaterial, flag == "2" && SusType != "2");
        }

        private bool SetMenuFlag(decimal menuCode, bool show)
        {
            // MENU_FLAG is written as the text "1" or "0". The row count is not checked, so the
            // result is always true.
            ExecuteSql("UPDATE MENU_LIST SET MENU_FLAG = :flag WHERE MENU_CODE = :code", P("flag", show ? "1" : "0"), P("code", menuCode));
            return true;
        }

        #endregion

        #region 表单设计

        public DataSet SearchFormTitleData()
        {
            return Query("SELECT FORM_TYPE_ID, PARANT_ID, FORM_NAME, FORM_HEADER FROM FORM_TYPE ORDER BY FORM_TYPE_ID");
        }

        public DataSet SearchFormContentData()
        {
            return Query("SELECT FORM_TYPE_ID, FORM_NAME, FORM_BODY, FORM_CONTENT FROM FORM_TYPE ORDER BY FORM_TYPE_ID");
        }

        public DataSet SearchLeftTreeData()
        {
            return Query("SELECT FORM_TYPE_ID, PARANT_ID, FORM_NAME FROM FORM_TYPE ORDER BY FORM_TYPE_ID");
        }

        public DataSet SearchLeftTreeDataById(string id)
        {
            // A non-numeric id becomes a null parameter, and = NULL matches no row, so the result
            // is empty rather than an error.
            return Query("SELECT * FROM FORM_TYPE WHERE FORM_TYPE_ID = :id", P("id", ToId(id)));
        }

        public DataSet GetFormTypeIdSelect()
        {
            return Query("SELECT FORM_TYPE_ID, FORM_NAME FROM FORM_TYPE ORDER BY FORM_TYPE_ID");
        }

        /// <summary>
        /// 新建表单（formTypeId 为上级表单）并建立它的物理表 FORM_DATA_表单ID
        /// </summary>
        public bool InsertFormData(Dictionary<string, string> myDictionary)
        {
            // The table name comes from the new sequence value: id 12 gives FORM_DATA_12. Because
            // the name is unquoted, PostgreSQL stores it as form_data_12, which is why the
            // metadata queries compare against lower(PHYSICAL_TABLE).
            decimal id = NextVal("SEQ_FORM_TYPE");
            string table = "FORM_DATA_" + id;
            // A missing or non-numeric parent id falls back to 0, while a key absent from the
            // dictionary throws KeyNotFoundException.
            ExecuteSql("INSERT INTO FORM_TYPE (FORM_TYPE_ID, PARANT_ID, FORM_NAME, PHYSICAL_TABLE) VALUES (:id, :parent, :name, :tab)",
                P("id", id), P("parent", ToId(myDictionary["formTypeId"]) ?? 0), P("name", myDictionary["FormName"]), P("tab", table));
            // The table starts with only the CARD_ID key, and designed fields are added later by
            // UpdateFormListDataColumn. It is created after the FORM_TYPE row is inserted, and the
            // method returns true without checking either row count.
            ExecuteSql("CREATE TABLE " + table + " (CARD_ID numeric PRIMARY KEY)");
            return true;
        }

        /// <summary>
        /// 新增表单字段定义：物理表须是该表单的，字段名为字母数字下划线且在表单中未定义
        /// </summary>
        public bool InsertFormDsData(Dictionary<string, string> myDictionary)
        {
            decimal? formId = ToId(myDictionary["formTypeId"]);
            // Names are trimmed and upper-cased (" remark " becomes REMARK) to match how
            // FORM_FIELD stores them and how the metadata queries compare them.
            string columnName = myDictionary["columnName"].Trim().ToUpper();
            string dataType = myDictionary["colDataType"].Trim().ToUpper();
            int length;
            // A length that does not parse stays 0. That rejects VARCHAR2 in the checks below and
            // is stored as null for the other types.
            int.TryParse(myDictionary["colDataLength"], out length);
            object table = GetSingle("SELECT PHYSICAL_TABLE FROM FORM_TYPE WHERE FORM_TYPE_ID = :id", P("id", formId));
            // Any failing check returns false. rsTable must be this form's own table, and the name
            // must start with a letter and have at most 30 letters, digits or underscores, so 1ABC
            // fails. CARD_ID is reserved for the key, the type must be a ColumnTypes key
            // (VARCHAR2, NUMBER, DATE or CLOB), VARCHAR2 needs a length from 1 to 4000, and the
            // name must not already be defined for the form. These checks matter because the name
            // and type are later written into ALTER TABLE text.
            if (table == null || !table.Equals(myDictionary["rsTable"].Trim().ToUpper())
                || !Regex.IsMatch(columnName, "^[A-Z][A-Z0-9_]{0,29}$") || columnName == "CARD_ID"
                || !ColumnTypes.ContainsKey(dataType) || (dataType == "VARCHAR2" && (length < 1 || length > 4000))
                || GetSingle("SELECT 1 FROM FORM_FIELD WHERE FORM_TYPE_ID = :id AND COLUMN_NAME = :col", P("id", formId), P("col", columnName)) != null)
            {
                return false;
            }
            // FIELD_ID is drawn from SEQ_FORM_FIELD inside the statement. This only records the
            // definition; the physical table is not changed.
            return ExecuteSql(@"INSERT INTO FORM_FIELD (FIELD_ID, FORM_TYPE_ID, RS_TABLE, COLUMN_NAME, DATA_NAME, TABLE_TITLE, VISIBLE,
                COL_DATA_TYPE, COL_DATA_LENGTH, HTML_STR, DATA_DICTIONARY_CODE)
                VALUES (nextval('SEQ_FORM_FIELD'), :id, :tab, :col, :name, :title, :visible, :type, :len, :html, :dict)",
                P("id", formId), P("tab", table), P("col", columnName), P("name", myDictionary["dataName"]),
                P("title", myDictionary["tableTitle"]), P("visible", myDictionary["visible"]), P("type", dataType),
                P("len", length > 0 ? (object)length : null), P("html", myDictionary["htmlStr"]), P("dict", myDictionary["dataDictionaryCode"])) > 0;
        }

        public bool UpdateFormListData(string bodyStr, string content, string formId, string headerStr)
        {
            // The result is false when formId is not numeric or matches no form.
            return ExecuteSql("UPDATE FORM_TYPE SET FORM_BODY = :body, FORM_CONTENT = :content, FORM_HEADER = :header WHERE FORM_TYPE_ID = :id",
                P("body", bodyStr), P("content", content), P("header", headerStr), P("id", ToId(formId))) > 0;
        }

        /// <summary>
        /// 在表单的物理表中加入已定义的字段（column 为逗号分隔的字段名），已有的字段跳过
        /// </summary>
        public bool UpdateFormListDataColumn(string column, string physicalTable)
        {
            // The LEFT JOIN to information_schema gives a null PHYSICAL_COLUMN for fields that are
            // defined but not yet in the table. Names are compared lower-cased because the table
            // and its columns were created unquoted.
            DataTable fields = Query(@"SELECT T.PHYSICAL_TABLE, F.COLUMN_NAME, F.COL_DATA_TYPE, F.COL_DATA_LENGTH, C.COLUMN_NAME AS PHYSICAL_COLUMN
                FROM FORM_FIELD F JOIN FORM_TYPE T ON T.FORM_TYPE_ID = F.FORM_TYPE_ID
                LEFT JOIN information_schema.columns C ON C.TABLE_SCHEMA = current_schema() AND C.TABLE_NAME = lower(T.PHYSICAL_TABLE) AND C.COLUMN_NAME = lower(F.COLUMN_NAME)
                WHERE T.PHYSICAL_TABLE = upper(:tab)", P("tab", physicalTable)).Tables[0];
            // An empty column string splits into one empty name, which matches no field, so the
            // method returns false.
            foreach (string name in column.Split(','))
            {
                DataRow field = null;
                foreach (DataRow row in fields.Rows)
                {
                    if (row["COLUMN_NAME"].ToString() == name.Trim().ToUpper())
                    {
                        field = row;
                    }
                }
                // An undefined name ends the method with false, but columns already added for
                // earlier names stay in place.
                if (field == null)
                {
                    return false;
                }
                // Columns that already exist are skipped, so calling again with the same list only
                // adds what is missing.
                if (field["PHYSICAL_COLUMN"] == DBNull.Value)
                {
                    // ColumnTypes turns the stored type into the column type and fills in the
                    // length: VARCHAR2 with 50 gives ALTER TABLE FORM_DATA_12 ADD REMARK
                    // varchar(50), while NUMBER gives numeric and ignores the length.
                    ExecuteSql("ALTER TABLE " + field["PHYSICAL_TABLE"] + " ADD " + field["COLUMN_NAME"] + " "
                        + string.Format(ColumnTypes[field["COL_DATA_TYPE"].ToString()], field["COL_DATA_LENGTH"]));
                }
            }
            return true;
        }

        /// <summary>
        /// 保存表单的字段列表（JSON）
        /// </summary>
        public bool UpdateFormListColumn(string jsonListColumn, string formId)
        {
            // The JSON is stored exactly as given; nothing here parses it.
            return ExecuteSql("UPDATE FORM_TYPE SET RS_INPUT_TEMPLATE_BACK = :json WHERE FORM_TYPE_ID = :id",
                P("json", jsonListColumn), P("id", ToId(formId))) > 0;
        }

        /// <summary>
        /// 表单物理表中的字段
        /// </summary>
        public DataSet SelectDataTableField(string physicalTable)
        {
            // Joining FORM_TYPE limits this to tables registered for a form. Names are upper-cased
            // to match FORM_FIELD, and DATA_LENGTH is null for types with no character limit.
            return Query(@"SELECT upper(C.COLUMN_NAME) AS COLUMN_NAME, upper(C.DATA_TYPE) AS DATA_TYPE, C.CHARACTER_MAXIMUM_LENGTH AS DATA_LENGTH
                FROM information_schema.columns C JOIN FORM_TYPE T ON C.TABLE_NAME = lower(T.PHYSICAL_TABLE)
                WHERE C.TABLE_SCHEMA = current_schema() AND T.PHYSICAL_TABLE = upper(:tab) ORDER BY C.ORDINAL_POSITION", P("tab", physicalTable));
        }

        /// <summary>
        /// 表单物理表的字段定义
        /// </summary>
        public DataSet SelectDataTableFieldDs(string physicalTable)
        {
            // RS_TABLE was stored upper-cased, so the argument is upper-cased before comparing.
            return Query("SELECT * FROM FORM_FIELD WHERE RS_TABLE = upper(:tab) ORDER BY FIELD_ID", P("tab", physicalTable));
        }

        #endregion

        #region 字典

        public DataSet getDictionariesByTypeId(string typeId)
        {
            // Items come back in SORT_NO order, and a non-numeric typeId yields no rows.
            return Query("SELECT ITEM_ID, TYPE_ID, ITEM_CODE, ITEM_NAME FROM DICTIONARY_ITEM WHERE TYPE_ID = :id ORDER BY SORT_NO", P("id", ToId(typeId)));
        }

        public DataSet getDictionaryTypeByCode(string code)
        {
            return Query("SELECT TYPE_ID, TYPE_CODE, TYPE_NAME FROM DICTIONARY_TYPE WHERE TYPE_CODE = :code", P("code", code));
        }

        #endregion

        #region 表单卡片

        /// <summary>
        /// 新增卡片：JSON中与表单字段同名的属性存入表单的物理表
        /// </summary>
        public bool AddAuToCardDate(JObject obj, string formId)
        {
            // When formId has no physical table (unknown or non-numeric id), nothing is written
            // and the result is false.
            object table = GetSingle("SELECT PHYSICAL_TABLE FROM FORM_TYPE WHERE FORM_TYPE_ID = :id", P("id", ToId(formId)));
            if (table == null)
            {
                return false;
            }
            // The card number is drawn once, before either insert, and used both in the form table
            // and in FORM_CARD.
            decimal cardId = NextVal("SEQ_FORM_CARD");
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter> { P("card", cardId) };
            StringBuilder columns = new StringBuilder("CARD_ID");
            StringBuilder values = new StringBuilder(":card");
            // Column names come from FORM_FIELD, never from the JSON, and each value is bound
            // under a name numbered by the list size. With fields AGE and NAME this builds INSERT
            // INTO FORM_DATA_12 (CARD_ID, AGE, NAME) VALUES (:card, :p1, :p2).
            foreach (KeyValuePair<string, JToken> item in GetCardValues(obj, formId))
            {
                columns.Append(", " + item.Key);
                values.Append(", :p" + parameters.Count);
                parameters.Add(ValueParameter("p" + parameters.Count, item.Value));
            }
            // The form-table row is written first. The result reflects only the FORM_CARD
            // registration that follows, and ModifyAuToCardDate needs that row to find the form.
            ExecuteSql("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")", parameters.ToArray());
            return ExecuteSql("INSERT INTO FORM_CARD (CARD_ID, FORM_TYPE_ID) VALUES (:card, :id)", P("card", cardId), P("id", ToId(formId))) > 0;
        }

        /// <summary>
        /// 修改卡片：按卡片所属表单的字段更新
        /// </summary>
        public bool ModifyAuToCardDate(JObject obj, string cardId)
        {
            // The form and its table are found through FORM_CARD, so only cards registered by
            // AddAuToCardDate can be modified.
            DataTable card = Query("SELECT C.FORM_TYPE_ID, T.PHYSICAL_TABLE FROM FORM_CARD C JOIN FORM_TYPE T ON T.FORM_TYPE_ID = C.FORM_TYPE_ID WHERE C.CARD_ID = :card",
                P("card", ToId(cardId))).Tables[0];
            if (card.Rows.Count == 0)
            {
                return false;
            }
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter> { P("card", ToId(cardId)) };
            StringBuilder sets = new StringBuilder();
            // Numbering works as in AddAuToCardDate, with :card first: fields AGE and NAME give
            // SET AGE = :p1, NAME = :p2.
            foreach (KeyValuePair<string, JToken> item in GetCardValues(obj, card.Rows[0]["FORM_TYPE_ID"].ToString()))
            {
                sets.Append((sets.Length == 0 ? "" : ", ") + item.Key + " = :p" + parameters.Count);
                parameters.Add(ValueParameter("p" + parameters.Count, item.Value));
            }
            // When no JSON property matches a field, no statement runs and the result is false.
            return sets.Length > 0 && ExecuteSql("UPDATE " + card.Rows[0]["PHYSICAL_TABLE"] + " SET " + sets + " WHERE CARD_ID = :card", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 表单的卡片（cardId 为空时为全部卡片）；columName 为列表显示的字段：字段名/名称,...
        /// </summary>
        public DataSet SearchAutoCardData(string formId, string cardId, out string columName)
        {
            return SelectCards(formId, cardId, true, out columName);
        }

        /// <summary>
        /// 打印卡片；columName 为表单全部字段：字段名/名称,...
        /// </summary>
        public DataSet Print(string formTypeId, string cardNo, out string columName)
        {
            return SelectCards(formTypeId, cardNo, false, out columName);
        }

        private DataSet SelectCards(string formId, string cardId, bool onlyVisible, out string columName)
        {
            // onlyVisible keeps the fields with VISIBLE = '1' for the list page, while printing
            // takes every field. Fields are ordered by FIELD_ID, which follows their order of
            // definition.
            DataTable fields = Query("SELECT COLUMN_NAME, DATA_NAME FROM FORM_FIELD WHERE FORM_TYPE_ID = :id" + (onlyVisible ? " AND VISIBLE = '1'" : "") + " ORDER BY FIELD_ID",
                P("id", ToId(formId))).Tables[0];
            List<string> names = new List<string>();
            foreach (DataRow row in fields.Rows)
            {
                names.Add(row["COLUMN_NAME"] + "/" + row["DATA_NAME"]);
            }
            // columName is built before the table lookup, for example AGE/Age,NAME/Name. It is set
            // even for an unknown form and is empty when no field matches.
            columName = string.Join(",", names);
            object table = GetSingle("SELECT PHYSICAL_TABLE FROM FORM_TYPE WHERE FORM_TYPE_ID = :id", P("id", ToId(formId)));
            // An unknown form returns a DataSet holding one empty table, so callers can still read
            // Tables[0].
            if (table == null)
            {
                DataSet ds = new DataSet();
                ds.Tables.Add();
                return ds;
            }
            // A null or empty cardId lists every card ordered by CARD_ID; a non-numeric one
            // matches nothing.
            if (string.IsNullOrEmpty(cardId))
            {
                return Query("SELECT * FROM " + table + " ORDER BY CARD_ID");
            }
            return Query("SELECT * FROM " + table + " WHERE CARD_ID = :card", P("card", ToId(cardId)));
        }

        /// <summary>
        /// JSON中与表单已建字段同名（不分大小写）的属性：字段名 → 值
        /// </summary>
        private IDictionary<string, JToken> GetCardValues(JObject obj, string formId)
        {
            // The inner join to information_schema keeps only fields that are already real columns
            // of the form's table, so values for fields defined but not yet added are dropped.
            DataTable fields = Query(@"SELECT F.COLUMN_NAME FROM FORM_FIELD F JOIN FORM_TYPE T ON T.FORM_TYPE_ID = F.FORM_TYPE_ID
                JOIN information_schema.columns C ON C.TABLE_SCHEMA = current_schema() AND C.TABLE_NAME = lower(T.PHYSICAL_TABLE) AND C.COLUMN_NAME = lower(F.COLUMN_NAME)
                WHERE F.FORM_TYPE_ID = :id", P("id", ToId(formId))).Tables[0];
            IDictionary<string, JToken> result = new Dictionary<string, JToken>();
            // Matching ignores case, but the result key is the stored column name. If the JSON has
            // both age and AGE, the later property overwrites the earlier one, and properties with
            // no matching field are ignored.
            foreach (JProperty property in obj.Properties())
            {
                foreach (DataRow row in fields.Rows)
                {
                    if (string.Equals(row["COLUMN_NAME"].ToString(), property.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        result[row["COLUMN_NAME"].ToString()] = property.Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 卡片值作参数：空串为null，文本由数据库按字段类型转换
        /// </summary>
        private static NpgsqlParameter ValueParameter(string name, JToken token)
        {
            // A plain JSON value gives its raw .NET value (string, number, boolean or null);
            // arrays and objects are passed as their JSON text.
            object value = token is JValue ? ((JValue)token).Value : token.ToString();
            // An empty string becomes null, so clearing an input clears the column.
            NpgsqlParameter parameter = P(name, "".Equals(value) ? null : value);
            if (value is string)
            {
                // Sending text untyped lets PostgreSQL convert it to the column's type, so "30" is
                // accepted by a numeric column.
                parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
            }
            return parameter;
        }

        #endregion

        /// <summary>
        /// 页面传来的ID，不是数字时为null
        /// </summary>
        private static decimal? ToId(string id)
        {
            decimal value;
            // decimal.TryParse returns false for null, empty or non-numeric text, so "12" gives 12
            // and "abc" gives null.
            return decimal.TryParse(id, out value) ? value : (decimal?)null;
        }
    }
}
