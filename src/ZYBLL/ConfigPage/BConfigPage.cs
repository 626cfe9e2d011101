/*
 * Handles one Ajax request per page instance for the configuration screens. The constructor reads
 * the para request value and dispatches to one handler. Each handler reads its inputs through
 * ZYXmlAjaxGet, calls a ConfigPageBLL built over the inherited hisDataObj, and writes its reply to
 * the captured response through ZYXmlAjaxSend. Most replies are either a result flag of ok or
 * notok, or the first result table serialized to JSON under the list key. Only the configuration
 * update handler gives the business layer a Transfer, so that its writes can be committed or
 * rolled back together. Exceptions from any handler are logged in the constructor and get no
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using ZYDAL;
using ZYHISDAL;
using ZYUtilTools;
using System.Data;
using TelbeTo;
using System.Xml;
using ZYUtilTools.JsonTools;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZYBLL.ConfigPage
{
    /// <summary>
    /// 表示 配置页面中的相关信息 的业务逻辑层
    /// </summary>
    public class BConfigPage : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Captured from the page in the constructor before dispatch. Every handler reads its
        /// inputs from this request and writes its reply to the response below.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        /// <summary>
        /// 表示 BConfigPage 类的构造函数
        /// </summary>
        /// <param name="page">引用的页面</param>
        public BConfigPage(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // The para value selects one handler. A missing or unmatched value falls through
                // the switch, so this class writes nothing to the response.
                string para = page.Request.Params["para"];
                switch (para)
                {
                    case "GetConfigValueByName":
                        GetConfigValueByName();
                        break;
                    case "UpdateConfigValueByName":
                        UpdateConfigValueByName();
                        break;
                    case "GetXmlConfigValueByNameAndNodeName":
                        GetXmlConfigValueByNameAndNodeName();
                        break;
                    case "SearchFormTitleData":
                        SearchFormTitleData();
                        break;
                    case "SearchFormContentData":
                        SearchFormContentData();
                        break;
                    case "SearchLeftTreeData":
                        SearchLeftTreeData();
                        break;
                    case "SearchLeftTreeDataById":
                        SearchLeftTreeDataById();
                        break;
                    case "UpdateFormListData":
                        UpdateFormListData();
                        break;
                    case "SelectDataTableField":
                        SelectDataTableField();
                        break;
                    case "InsertFormDsData":
                        InsertFormDsData();
                        break;
                    case "InsertFormData":
                        InsertFormData();
                        break;
                    case "GetFormTypeIdSelect":
                        GetFormTypeIdSelect();
                        break;
                    case "getDictionariesByTypeId":
                        getDictionariesByTypeId();
                        break;
                    case "getDictionaryTypeByCode":
                        getDictionaryTypeByCode();
                        break;
                    case "AddAuToCardDate":
                        AddAuToCardDate();
                        break;
                    case "SearchAutoCardData":
                        SearchAutoCardData();
                        break;
                    case "ModifyAuToCardDate":
                        ModifyAuToCardDate();
                        break;
                    case "GetFormType":
                        GetFormType();
                        break;

                }
            }
            catch (Exception e)
            {
                // Exceptions are logged with the code "4" and this class name, then swallowed, so
                // a handler that throws part way sends no reply. This covers the rethrow in
                // UpdateConfigValueByName and a JObject.Parse failure in the card handlers.
                ZYHISDAL.ErrorLog.AddErrorLog("4", e, this.GetType().Name);
            }
        }



        /// <summary>
        /// Returns one stored configuration XML by name. Only paraType GetConfigXmlValue queries
        /// the store, and GetConfigManagementValue forces null and so notok. Any other paraType
        /// leaves result as the empty string, which is not null, so the reply is ok?? with nothing
        /// after it.
        /// </summary>
        public void GetConfigValueByName()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            string paraType = xmlAjaxGet.GetTextValue("paraType");
            string configName = xmlAjaxGet.GetTextValue("configName");
            string result = string.Empty;
            if (paraType == "GetConfigXmlValue")
            {

                result = bll.ConfigXmlSelect(configName);
            }
            else if (paraType == "GetConfigManagementValue")
            {

                result = null;
            }
            if (result == null)
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            else
            {
                // The ok?? prefix differs from the ok| prefix used by
                // GetXmlConfigValueByNameAndNodeName, so the client has to split each reply on its
                // own separator.
                xmlAjaxSend.AddTextParam("result", "ok??" + result);
            }
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Saves one configuration XML, then updates menu rows from three BasisConfig node values
        /// plus SusType. All of this goes through one Transfer so the writes are committed or
        /// rolled back as a group.
        /// </summary>
        public void UpdateConfigValueByName()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            Transfer transfer = new Transfer();
            // The Transfer is handed to the business layer, so each DAL call below is made through
            // it, and nothing is committed until ExecuteAll runs.
            ConfigPageBLL bll = new ConfigPageBLL(transfer, hisDataObj);
            string paraType = xmlAjaxGet.GetTextValue("paraType");
            string configName = xmlAjaxGet.GetTextValue("configName");
            string configValue = xmlAjaxGet.GetTextValue("configValue");
            string configDesc = xmlAjaxGet.GetTextValue("configDesc");
            bool result = false;
            bool resultMenu = false;
            bool resultMenu1 = false;
            bool resultMenu2 = false;
            try
            {

                if (paraType == "GetConfigXmlValue")
                {

                    result = bll.UpdateConfigXmlData(configName, configValue, configDesc);
                    // These node values are read after UpdateConfigXmlData, through the same
                    // transfer-bound business object, and they drive the menu updates below.
                    string resultMenu3 = bll.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
                    string resultMenu4 = bll.ConfigXmlSelectNode("BasisConfig", "WebDrugBadActionType");
                    string resultMenu5 = bll.ConfigXmlSelectNode("BasisConfig", "WebSusMedInsBadType");
                    string resultMenu6 = bll.ConfigXmlSelectNode("BasisConfig", "SusType");
                    // Only the value "1" is passed through, and any other value, including null
                    // for a missing node, is replaced by "2". For example, a MedicalAndNurseType
                    // of "3" leads to UpdateMenuListFlag("2") and UpdateMenuListName("2").
                    if (resultMenu3 == "1")
                    {
                        resultMenu = bll.UpdateMenuListFlag(resultMenu3);
                        resultMenu = bll.UpdateMenuListName(resultMenu3);

                    }
                    else
                    {
                        resultMenu = bll.UpdateMenuListFlag("2");
                        resultMenu = bll.UpdateMenuListName("2");
                    }
                    if (resultMenu4 == "2")
                    {
                        // WebDrugBadActionType is forwarded exactly as read, null included, rather
                        // than being normalized like MedicalAndNurseType.
                        resultMenu1 = bll.UpdateMenuListFlag1(resultMenu4);
                        resultMenu1 = bll.UpdateMenuListFlag2(resultMenu4);
                    }
                    else
                    {
                        resultMenu1 = bll.UpdateMenuListFlag1(resultMenu4);
                        resultMenu1 = bll.UpdateMenuListFlag2(resultMenu4);
                    }
                    if (resultMenu5 == "2")
                    {
                        // WebSusMedInsBadType is forwarded as read, with SusType as the second
                        // argument to both menu updates.
                        resultMenu2 = bll.UpdateMenuListFlag3(resultMenu5, resultMenu6);
                        resultMenu2 = bll.UpdateMenuListFlag4(resultMenu5, resultMenu6);
                    }
                    else
                    {
                        resultMenu2 = bll.UpdateMenuListFlag3(resultMenu5, resultMenu6);
                        resultMenu2 = bll.UpdateMenuListFlag4(resultMenu5, resultMenu6);
                    }


                }
                else if (paraType == "GetConfigManagementValue")
                {
                    // This paraType makes no write, so result stays false, the transfer is rolled
                    // back below, and the reply is notok.
                    result = false;
                }

                // A commit happens only when the configuration write and every menu flag came back
                // true. Any false leaves the queued work uncommitted and rolls it back.
                if (result && resultMenu != false && resultMenu1 != false && resultMenu2 != false)
                {
                    // A failed commit throws into the catch below, which rolls back and rethrows
                    // to the constructor, so no reply is sent.
                    if (!transfer.ExecuteAll())
                    {
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    
                }
            }
            catch (Exception )
            {
                transfer.RollbackTran();
                // The rethrow replaces the caught exception with a fixed message, so the
                // constructor's error log records this text and not the underlying cause.
                throw new Exception("提交事务时未知程序错误,请联系管理员");
            }
            // The reply uses the same four flags as the commit test, and a failed commit never
            // reaches this line, so ok is sent only after ExecuteAll succeeded.
            xmlAjaxSend.AddTextParam("result", result && resultMenu && resultMenu1 && resultMenu2 ? "ok" : "notok");
            xmlAjaxSend.Send(response);
        }
        /// <summary>
        /// Reads one node from a named configuration XML. A null from the business layer maps to
        /// notok, and anything else to ok| followed by the node text.
        /// </summary>
        public void GetXmlConfigValueByNameAndNodeName()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            string configName = xmlAjaxGet.GetTextValue("configName");
            string configNodeName = xmlAjaxGet.GetTextValue("configNodeName");
            string result = bll.ConfigXmlSelectNode(configName, configNodeName);
            if (result == null)
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "ok|" + result);
            }
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Returns the inner text of root/strNodeName from the CONFIG_VALUE of the first row found
        /// for config_name. It returns an empty string when no row comes back or the node is
        /// absent. For example, a CONFIG_VALUE of &lt;root&gt;&lt;A&gt;5&lt;/A&gt;&lt;/root&gt;
        /// with strNodeName A gives 5.
        /// </summary>
        public string OtbainSpecifiedConfigItems(string config_name, string strNodeName)
        {
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            DataSet ds = bll.OtbainSpecifiedConfigItemsForPage(config_name);
            XmlDocument doc = new XmlDocument();
            // Setting XmlResolver to null stops LoadXml from fetching any external DTD or entity
            // that the stored XML refers to.
            doc.XmlResolver = null;
            string strRecord = "";
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                return "";
            }
            else
            {
                doc.LoadXml(ds.Tables[0].Rows[0]["CONFIG_VALUE"].ToString());
                // strNodeName is appended to the XPath unchanged, so a value such as A/B selects a
                // deeper node, and only the first match is read.
                XmlNode node = doc.SelectSingleNode("//root/" + strNodeName);
                if (node != null)
                {
                    strRecord = node.InnerText;
                }

                return strRecord;
            }
        }

        /// <summary>
        /// 表单标题列表
        /// </summary>
        public void SearchFormTitleData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();



            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);

            DataSet ds = bll.SearchFormTitleData();


            // Only the first result table is serialized. The JSON string goes under the list key,
            // and the DataSet is disposed once the string exists.
            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();

            xmlAjaxSend.Send(response);
        }
        /// <summary>
        /// 表单内容列表
        /// </summary>
        public void SearchFormContentData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();



            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);

            // Takes no request input. The whole first table of the DAL result is handed to the
            // JSON converter.
            DataSet ds = bll.SearchFormContentData();


            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();

            xmlAjaxSend.Send(response);
        }
        /// <summary>
        /// 左侧树
        /// </summary>
        public void SearchLeftTreeData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            // Column names handed to GetMenuTreeJson as its parent and key column arguments when
            // the tree JSON is built from the DataSet.
            string parentKey = "FORM_TYPE_ID";
            string keyID = "PARANT_ID";



            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            DataSet ds = new DataSet();
            ds = bll.SearchLeftTreeData();
            DataTable table = new DataTable();
            if (ds != null)
            {
                table = ds.Tables[0];
            }

            if (parentKey == "" || keyID == "")
            {
                xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(table));
            }
            else
            {
                xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetMenuTreeJson(ds, parentKey, keyID));
            }
            ds.Dispose();

            table.Dispose();
            xmlAjaxSend.Send(response);
        }
        /// <summary>
        /// 左侧树
        /// </summary>
        public void SearchLeftTreeDataById()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            // id selects the form whose row is read. Rows[0] is read directly below, so this
            // handler expects at least one row.
            string id = xmlAjaxGet.GetTextValue("id");


            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);

            DataSet dsrs = bll.SearchLeftTreeDataById(id);

            // RS_INPUT_TEMPLATE_BACK is sent on its own as jsonList and then removed from the
            // table. The list JSON therefore carries only the other columns, and the stored text
            // is not sent twice.
            string jsonList = dsrs.Tables[0].Rows[0]["RS_INPUT_TEMPLATE_BACK"].ToString();
            dsrs.Tables[0].Columns.Remove("RS_INPUT_TEMPLATE_BACK");
            xmlAjaxSend.AddTextParam("jsonList", jsonList);
            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dsrs.Tables[0]));
            dsrs.Dispose();


            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Serializes the first table from GetFormTypeIdSelect under list. It reads no request
        /// values.
        /// </summary>
        public void GetFormTypeIdSelect()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);

            DataSet ds = bll.GetFormTypeIdSelect();


            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();

            xmlAjaxSend.Send(response);
        }

        public void getDictionariesByTypeId()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            string typeId = xmlAjaxGet.GetTextValue("typeId");
            DataSet ds = bll.getDictionariesByTypeId(typeId);


            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();

            xmlAjaxSend.Send(response);
        }

        public void getDictionaryTypeByCode()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            // Both dictionary handlers read the same typeId request key. Here it is passed to
            // getDictionaryTypeByCode as its code argument.
            string typeId = xmlAjaxGet.GetTextValue("typeId");
            DataSet ds = bll.getDictionaryTypeByCode(typeId);


            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));

            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Saves a form's layout, then runs up to two column updates. The layout save is reported
        /// as result and the column work as resultColumn. An empty column skips the physical table
        /// update, and an empty jsonListColumn skips the form column update. Each skip adds the
        /// resultresultColumn message instead.
        /// </summary>
        private void UpdateFormListData()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            string bodyStr = xmlAjaxGet.GetTextValue("bodyStr");
            string content = xmlAjaxGet.GetTextValue("content");
            string formId = xmlAjaxGet.GetTextValue("formId");
            string headerStr = xmlAjaxGet.GetTextValue("headerStr");
            string column = xmlAjaxGet.GetTextValue("column");
            string physicalTable = xmlAjaxGet.GetTextValue("physicalTable");
            string jsonListColumn = xmlAjaxGet.GetTextValue("jsonListColumn");



            ConfigPageBLL bllsa = new ConfigPageBLL(hisDataObj);
            Boolean result = false;
            Boolean resultColumn = false;

            result = bllsa.UpdateFormListData(bodyStr, content, formId, headerStr);
            if (column == "")
            {
                xmlAjaxSend.AddTextParam("resultresultColumn", "无可更新字段！！");
            }
            else
            {
                resultColumn = bllsa.UpdateFormListDataColumn(column, physicalTable);
            }

            if (jsonListColumn == "")
            {
                xmlAjaxSend.AddTextParam("resultresultColumn", "无可更新字段！！");
            }
            else
            {
                // When both column inputs are present, this result replaces the earlier one, so
                // resultColumn reports UpdateFormListColumn. When both inputs are empty,
                // resultColumn stays false and notok is sent.
                resultColumn = bllsa.UpdateFormListColumn(jsonListColumn, formId);

            }

            if (result)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            if (resultColumn)
            {
                xmlAjaxSend.AddTextParam("resultColumn", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("resultColumn", "notok");
            }
            xmlAjaxSend.Send(response);
        }



        /// <summary>
        /// Runs two queries for the same physicalTable name and returns them as list and listDs,
        /// each the JSON of its first table.
        /// </summary>
        public void SelectDataTableField()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();




            string physicalTable = xmlAjaxGet.GetTextValue("physicalTable");
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            DataSet ds = bll.SelectDataTableField(physicalTable);
            DataSet ds1 = bll.SelectDataTableFieldDs(physicalTable);

            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlAjaxSend.AddTextParam("listDs", JsonTools.CCSSearch.GetJsonByDataTable(ds1.Tables[0]));
            ds.Dispose();

            xmlAjaxSend.Send(response);
        }



        /// <summary>
        /// Collects each request value under a key of the same name and passes the dictionary to
        /// InsertFormDsData, so these key strings form the contract with the data layer.
        /// Dictionary.Add throws on a repeated key, so the keys must stay distinct.
        /// </summary>
        private void InsertFormDsData()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            string dataName = xmlAjaxGet.GetTextValue("dataName");
            string columnName = xmlAjaxGet.GetTextValue("columnName");
            string rsTable = xmlAjaxGet.GetTextValue("rsTable");
            string visible = xmlAjaxGet.GetTextValue("visible");
            string tableTitle = xmlAjaxGet.GetTextValue("tableTitle");
            string formTypeId = xmlAjaxGet.GetTextValue("formTypeId");

            string colDataType = xmlAjaxGet.GetTextValue("colDataType");
            string colDataLength = xmlAjaxGet.GetTextValue("colDataLength");


            string htmlStr = xmlAjaxGet.GetTextValue("htmlStr");
            string dataDictionaryCode = xmlAjaxGet.GetTextValue("dataDictionaryCode");
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            Boolean result = false;
            Dictionary<string, string> myDictionary = new Dictionary<string, string>();
            myDictionary.Add("dataName", dataName);
            myDictionary.Add("columnName", columnName);
            myDictionary.Add("rsTable", rsTable);
            myDictionary.Add("visible", visible);
            myDictionary.Add("tableTitle", tableTitle);
            myDictionary.Add("formTypeId", formTypeId);
            myDictionary.Add("colDataType", colDataType);
            myDictionary.Add("colDataLength", colDataLength);

            myDictionary.Add("htmlStr", htmlStr);
            myDictionary.Add("dataDictionaryCode", dataDictionaryCode);

            result = bll.InsertFormDsData(myDictionary);

            if (result)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Creates a form record from FormName and formTypeId, passed as a two-entry dictionary
        /// keyed like the request values.
        /// </summary>
        private void InsertFormData()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            string FormName = xmlAjaxGet.GetTextValue("FormName");
            string formTypeId = xmlAjaxGet.GetTextValue("formTypeId");
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            Boolean result = false;
            Dictionary<string, string> myDictionary = new Dictionary<string, string>();
            myDictionary.Add("FormName", FormName);
            myDictionary.Add("formTypeId", formTypeId);
            result = bll.InsertFormData(myDictionary);

            if (result)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// Parses JsonStr into a JObject and adds a card for formId. JObject.Parse throws on
        /// malformed JSON or on a root that is not an object, such as an array; the constructor
        /// then logs the error and no reply is sent.
        /// </summary>
        private void AddAuToCardDate()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            Dictionary<string, string> myDictionary = new Dictionary<string, string>();
            string JsonStr = xmlAjaxGet.GetTextValue("JsonStr");
            string formId = xmlAjaxGet.GetTextValue("formId");
            JObject obj = JObject.Parse(JsonStr);
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            Boolean result = false;

            result = bll.AddAuToCardDate(obj, formId);

            if (result)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);


        }
        /// <summary>
        /// Same flow as AddAuToCardDate, except that the parsed JSON updates the card named by
        /// cardId.
        /// </summary>
        private void ModifyAuToCardDate()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            Dictionary<string, string> myDictionary = new Dictionary<string, string>();
            string JsonStr = xmlAjaxGet.GetTextValue("JsonStr");
            string cardId = xmlAjaxGet.GetTextValue("cardId");
            JObject obj = JObject.Parse(JsonStr);
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            Boolean result = false;

            result = bll.ModifyAuToCardDate(obj, cardId);

            if (result)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);


        }

        /// <summary>
        /// Sends the table under deptmentData as a collection rather than as JSON text, together
        /// with result ok. A null table produces only result notok.
        /// </summary>
        private void GetFormType()
        {

            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();

            ConfigPageBLL deptmentLiseRegisterBLL = new ConfigPageBLL(hisDataObj);
            DataTable dtsource = deptmentLiseRegisterBLL.GetFormType();
            if (dtsource != null)
            {
                xmlAjaxSend.AddTextParam("result", "ok");
                xmlAjaxSend.AddCollectParam("deptmentData", dtsource);
            }
            else
            {
                xmlAjaxSend.AddTextParam("result", "notok");
            }
            xmlAjaxSend.Send(response);
        }

        /// <summary>
        /// 表单自动生成卡片
        /// </summary>
        public void SearchAutoCardData()
        {
            StringBuilder sb = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            string formId = xmlAjaxGet.GetTextValue("formId");
            string cardId = xmlAjaxGet.GetTextValue("cardId");
            string columName = "";
            // columName is filled by the data layer through the out parameter and is sent
            // alongside the rows.
            DataSet ds = bll.SearchAutoCardData(formId, cardId, out columName);


            xmlAjaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlAjaxSend.AddTextParam("columName", columName);
            // ExcelDataTable and ExcelColumns are static members of AbstractSubPage. This table
            // and the client's excelColumns value therefore stay set after the request and are
            // shared by every request in the application, with the latest call overwriting them.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = xmlAjaxGet.GetTextValue("excelColumns");


            ds.Dispose();
            xmlAjaxSend.Send(response);
        }


    }
}
