///修改记录: 2015/4/25
///备    注: 在这个类的内容中不要有静态变量，这个类担负着全部的业务处理，一旦有静态变量，那么就有可能造成内存数据错误

using System;
using System.Data;
using System.Text;

using ZYHISDAL;
using TelbeTo;
namespace ZYBLL.GetDictData
{
    /// <summary>
    /// Answers AJAX calls for dictionary and reference data by running, during construction, the
    /// one handler whose case matches the request's "para" value; a missing or unknown value runs
    /// nothing and writes nothing. Each handler reads its inputs through ZYXmlAjaxGet over the
    /// shared request field, creates its own GetDictDataBLL on the inherited hisDataObj, makes one
    /// query or write call, and sends the outcome to the shared response field, almost always
    /// through ZYXmlAjaxSend. Writes mostly answer a "result" of "ok" or "notok". Lookups either
    /// send a "0"/"1" flag with a row collection, or a "list" of JSON text, flat or built as a tree
    /// from a key column and a parent column. An exception inside a handler skips its remaining
    /// steps and is passed to ErrorLog.AddErrorLog by the constructor.
    /// </summary>
    public class BGetDictData: AbstractBound
    {
        /// <summary>
        /// Holds the page's request, copied in the constructor before dispatch; every handler
        /// builds its ZYXmlAjaxGet reader from it, so it has to be set before any handler runs.
        /// </summary>
        System.Web.HttpRequest request;
        /// <summary>
        /// The page's response, copied alongside request; each handler's final Send, or
        /// AjaxSelectSender.Response in GetPeopleInformation, writes its reply to this object.
        /// </summary>
        System.Web.HttpResponse response;
        /// <summary>
        /// All work runs inside this constructor. The base constructor receives the page first,
        /// then the two fields are copied, then one handler, or none, runs. Creating the object is
        /// therefore the whole request cycle, and no further call is needed to produce the reply.
        /// </summary>
        public BGetDictData(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            // These assignments come before the try and the switch because the handlers read
            // request and response, not page; if they were moved after dispatch, both fields would
            // still be null inside the handlers.
            request = page.Request;
            response = page.Response;
            try
            {
                // Request.Params merges query string, form, cookies and server variables, so
                // "para" can arrive by GET or POST. The comparison is exact and case-sensitive. A
                // null value, or one with no matching label, falls through a switch that has no
                // default, so this class writes nothing to the response.
                switch (page.Request.Params["para"])
                {
                    // Each label is the command name the client sends and calls the method of the
                    // same name. Adding a command needs both a label here and the method, because
                    // nothing else in this class routes requests to the handlers.
                    case "GetBasisDataByPageType":
                        GetBasisDataByPageType();
                        break;
                    case "GetDataDictionaryCodeSelect":
                        GetDataDictionaryCodeSelect();
                        break;
                    case "ModifyOrAddBasisData":
                        ModifyOrAddBasisData();
                        break;
                    case "CancelBasisData":
                        CancelBasisData();
                        break;
                    case "LoadingProfessionList":
                        LoadingProfessionList();
                        break;
                    case "GetEventPlace":
                        GetEventPlace();
                        break;
                    case "GetEventEnrironmentState":
                        GetEventEnrironmentState();
                        break;
                    case "GetCatheterName":
                        GetCatheterName();
                        break;
                    case "GetEventPatState":
                        GetEventPatState();
                        break;
                    case "GetEventGrate":
                        GetEventGrate();
                        break;
                    case "GetEventGrateChild":
                        GetEventGrateChild();
                        break;
                    case "GetChildTextByParentId":
                        GetChildTextByParentId();
                        break;
                    case "GetEventType":
                        GetEventType();
                        break;
                    case "GetEventTypeCardRoute":
                        GetEventTypeCardRoute();
                        break;
                    case "GetEventTypeParent":
                        GetEventTypeParent();
                        break;
                    case "GetEventCase":
                        GetEventCase();
                        break;
                    case "GetPersonPosition":
                        GetPersonPosition();
                        break;
                    case "GetHospitalPosition":
                        GetHospitalPosition();
                        break;
                    case "GetPersonState":
                        GetPersonState();
                        break;
                    case "GetProcessResult":
                        GetProcessResult();
                        break;
                    case "GetUserPermission":
                        GetUserPermission();
                        break;
                    case "GetBloodPreparationName":
                        GetBloodPreparationName();
                        break;
                    case "OperateUserPermission":
                        OperateUserPermission();
                        break;
                    case "DeleteUserPermission":
                        DeleteUserPermission();
                        break;
                    case "DeleteUserPermissionS":
                        DeleteUserPermissionS();
                        break;
                    case "GetALogisticsEventType":
                        GetALogisticsEventType();
                        break;
                    case "GetALogisticsChildEventType":
                        GetALogisticsChildEventType();
                        break;
                    case "GetBasisDictAutoParent":
                        GetBasisDictAutoParent();
                        break;
                    case "UpdateBasisDataPL":
                        UpdateBasisDataPL();
                        break;
                    case "GetWorkAgeSelectName":
                        GetWorkAgeSelectName();
                        break;
                    case "AddHeadDeptment":
                        AddHeadDeptment();
                        break;
                    case "DeleteHeadDeptment":
                        DeleteHeadDeptment();
                        break;
                    case "GetHeadDeptmentData":
                        GetHeadDeptmentData();
                        break;
                    case "GetAdverseEventDefind":
                        GetAdverseEventDefind();
                        break;
                    case "GetAdverseEventGridList":
                        GetAdverseEventGridList();
                        break;
                    case "UpdateAdverseEventName":
                        UpdateAdverseEventName();
                        break;
                    case "DeleteAdverseEventName":
                        DeleteAdverseEventName();
                        break;
                    case "InsertDeptPermList":
                        InsertDeptPermList();
                        break;
                    case "DeleteDeptPermList":
                        DeleteDeptPermList();
                        break;
                    case "SearchDeptPermList":
                        SearchDeptPermList();
                        break;
                    case "AddMainteTelephone":
                        AddMainteTelephone();
                        break;
                    case "GetUserListTelPhone":
                        GetUserListTelPhone();
                        break;
                    case "UpdateMainteTelephone":
                        UpdateMainteTelephone();
                        break;
                    case "DeleteMainteTelephone":
                        DeleteMainteTelephone();
                        break;
                    case "GetProcessingIdeaByDept":
                        GetProcessingIdeaByDept();
                        break;
                    case "GetProcessingIdea":
                        GetProcessingIdea();
                        break;
                    case "UpdateProcessingIdea":
                        UpdateProcessingIdea();
                        break;
                    case "DeleteProcessingIdea":
                        DeleteProcessingIdea();
                        break;
                    case "GetSendMessageContent":
                        GetSendMessageContent();
                        break;
                    case "AddMessageContent":
                        AddMessageContent();
                        break;
                    case "UpdateMessageContent":
                        UpdateMessageContent();
                        break;
                    case "DeleteMessageContent":
                        DeleteMessageContent();
                        break;
                    case "AddUnPassReasonName":
                        AddUnPassReasonName();
                        break;
                    case "GetUnPassReasonGridList":
                        GetUnPassReasonGridList();
                        break;
                    case "UpdateUnPassReasonName":
                        UpdateUnPassReasonName();
                        break;
                    case "DeleteUnPassReasonName":
                        DeleteUnPassReasonName();
                        break;
                    case "GetUnPassReasonSelect":
                        GetUnPassReasonSelect();
                        break;
                    case "ModifyTableFieldsIsPrinted":
                        ModifyTableFieldsIsPrinted();
                        break;
                    case "GetDirectorDeptCode":
                        GetDirectorDeptCode();
                        break;
                    case "GetDictExposedTrace":
                        GetDictExposedTrace();
                        break;
                    case "UpdateDictExposedTrace":
                        UpdateDictExposedTrace();
                        break;
                    case "DeleteDictExposedTrace":
                        DeleteDictExposedTrace();
                        break;
                    case "AddFieldInformation":
                        AddFieldInformation();
                        break;
                    case "UpdateFieldInformation":
                        UpdateFieldInformation();
                        break;
                    case "DeleteFieldInformation":
                        DeleteFieldInformation();
                        break;
                    case "GetFieldInformationList":
                        GetFieldInformationList();
                        break;
                    case "GetNurseEventField":
                        GetNurseEventField();
                        break;
                    case "SaveFirstPageDisplayCardOrder":
                        SaveFirstPageDisplayCardOrder();
                        break;
                    case "SearchDataForDataBase":
                        SearchDataForDataBase();
                        break;
                    case "GetFcCardTypeChildSelect":
                        GetFcCardTypeChildSelect();
                        break;
                    case "GetPeopleInformation":
                        GetPeopleInformation();
                        break;
                    case "AddHighRisk":
                        AddHighRisk();
                        break;
                    case "GetGrade":
                        GetGrade();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the selected handler lands here. The runtime type name of
                // this object and "9" are passed with it to ErrorLog.AddErrorLog. The exception is
                // not rethrown, so the page carries on, and a handler that failed before its Send
                // has written no reply of its own.
                ErrorLog.AddErrorLog("9", ex, this.GetType().Name);
            }
        }
        /// <summary>
        /// Sends every grade row as a tree: GetMenuTreeJson receives GRATE_ID as the key column and
        /// PARENT_ID as the parent column, and its JSON goes out as the text parameter "list", with
        /// no result flag. The "EventGrate" case of GetBasisDataByPageType builds the same tree
        /// from the same GetAllGrate query.
        /// </summary>
        public void GetGrade()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            // GetAllGrate takes no argument, so the whole grade table is loaded on every call and
            // no request field is read.
            DataSet ds = new GetDictDataBLL(hisDataObj).GetAllGrate();
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetMenuTreeJson(ds, "GRATE_ID", "PARENT_ID"));
            xmlSend.Send(response);
        }

        /// <summary>
        /// Adds one child row to the basis dictionary from four request fields and answers "ok" or
        /// "notok" from the boolean that AddBasisDictDataChild returns.
        /// </summary>
        public void AddHighRisk()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            // The arguments go in the order selParentId, Name, Pname, SP, all as raw text with no
            // defaults and no number parsing here, so the parent key reaches the BLL exactly as
            // the client sent it.
            bool operateState = new GetDictDataBLL(hisDataObj).AddBasisDictDataChild(ajax.GetTextValue("selParentId"), ajax.GetTextValue("Name"), ajax.GetTextValue("Pname"), ajax.GetTextValue("SP"));
            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询人员信息（专家查询界面）
        /// 创建时间：2018-06-28
        /// </summary>
        public void GetPeopleInformation()
        {
            // Only "inputstr" is read; it holds the name search text and is passed unchanged to
            // GetPeopleInformation.
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);

            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();


            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string name = ajax.GetTextValue("inputstr");

            // The DataSet is handed on whole, not reduced to its first table as the other lookups
            // do.
            DataSet ds = getDictDataBLL.GetPeopleInformation(name);

            // Unlike the other lookups, the reply is written by AjaxSelectSender from the whole
            // DataSet, through its own Response call and in that helper's own format, rather than
            // through a "result" flag and a "list" parameter.
            ZYUtilTools.AjaxSelectSender select = new ZYUtilTools.AjaxSelectSender(ds);
            select.Response(response);

        }

        /// <summary>
        /// Returns the child entries of the card type named in "FcCardType". A null DataSet answers
        /// "notok"; a non-null one answers "ok" even when its first table is empty, so the client
        /// should look at "list" rather than the flag to learn whether anything was found.
        /// </summary>
        public void GetFcCardTypeChildSelect()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // The card type is passed as sent, with no default for an empty value.
            string fcCardType = ajax.GetTextValue("FcCardType");
            DataSet ds = getDictDataBLL.GetFcCardTypeChildGridList(fcCardType);

            // Begins as an empty table so that "list" is still added, with no rows, when the query
            // returns null; the client therefore always receives both "result" and "list".
            DataTable dt = new DataTable();
            if (ds != null)
            {
                xmlSend.AddTextParam("result", "ok");
                // Only the first table of the DataSet is sent; any further tables the query
                // returns are ignored.
                dt = ds.Tables[0];
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
            }

            // AddCollectParam runs after the branch in both cases, so "list" follows "result" in
            // the reply whichever way the null test went.
            xmlSend.AddCollectParam("list", dt);


            xmlSend.Send(response);
        }

        /// <summary>
        /// 功能：查询表中所具有的部分列名称
        /// 创建时间：2017-09-26
        /// </summary>
        private void SearchDataForDataBase()
        {
            // Sends the first table from SearchDataForDataBase as flat JSON text under "list",
            // with no result flag and no value taken from the request.
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.SearchDataForDataBase();

            // Tables[0] is read directly, so the query has to return a non-null DataSet holding at
            // least one table; otherwise the exception reaches the constructor's catch and no
            // reply is sent.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }

        //保存全局变量中第一页中的第一个表格显示的报表
        /// <summary>
        /// 名称：保存全局变量中第一页中的第一个表格显示的报表
        /// 创建时间：2017-01-17
        /// </summary>
        private void SaveFirstPageDisplayCardOrder()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // "checkIds" is a comma-separated list kept in the order sent, e.g. "3,7,12" becomes
            // {"3","7","12"}. Split drops no empties: an empty value gives one empty element and
            // "3,,7" gives {"3","","7"}. The array reaches SaveFirstPageDisplayCardOrder exactly
            // as split.
            string[] checkIds = ajax.GetTextValue("checkIds").Split(',');

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // The BLL receives the ids as strings and returns one boolean for the whole set, so
            // the reply cannot say which id, if any, failed.
            bool operateState = getDictDataBLL.SaveFirstPageDisplayCardOrder(checkIds);

            // Both branches end in Send; they differ only in the "result" text.
            if (operateState)
            {
                xmlSend.AddTextParam("result", "ok");
                xmlSend.Send(response);
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
                xmlSend.Send(response);
            }
        }

        //护理质控报告单中的标志字段查询
        /// <summary>
        /// 名称：护理质控报告单中的标志字段查询
        /// 创建时间：2016-11-19
        /// </summary>
        private void GetNurseEventField()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // The page name is read from "pageName", not "pageType" as in the basis-data handlers,
            // and is passed as the second argument after the fixed first argument 1.
            string pageType = ajax.GetTextValue("pageName");

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet allField = getDictDataBLL.GetNurseEventField(1, pageType);//查询配置的所有字段
            // The tests short-circuit left to right, so Tables[0] is read only for a non-null
            // DataSet and Rows only for a non-null table. A null DataSet, a null first table or
            // zero rows all answer "0" with no list; otherwise "1" goes out with the first table
            // as the collection "list". Tables[0] on a DataSet with no tables throws rather than
            // giving null, so the query has to supply at least one table.
            if (allField == null || allField.Tables[0] == null || allField.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", allField.Tables[0]);
            }
            xmlSend.Send(response);
        }

        //查询页面配置数据
        /// <summary>
        /// 名称：查询所有页面配置数据
        /// 创建时间：2016-10-26
        /// </summary>
        private void GetFieldInformationList()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Lists every field configuration row with no filter; the reply is JSON text under
            // "list" without a result flag.
            DataSet ds = getDictDataBLL.GetFieldInformationList();

            // The first table is read without a null test, so GetFieldInformationList has to
            // return a DataSet with at least one table for a reply to be sent.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }

        //删除页面配值
        /// <summary>
        /// 名称：删除页面配值
        /// 创建时间：2016-10-26
        /// </summary>
        private void DeleteFieldInformation()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            // The key is read from "Id" and passed as text; no number conversion happens here, so
            // a non-numeric key reaches the BLL unchanged.
            string deleteId = ajax.GetTextValue("Id");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            bool operateState = getDictDataBLL.DeleteFieldInformation(deleteId);

            // "ok" or "notok" mirrors the boolean from DeleteFieldInformation; comparing with true
            // is the same as testing the value directly.
            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        //更新页面配置
        /// <summary>
        /// 名称：更新页面配置
        /// 创建时间：2016-10-26
        /// </summary>
        public void UpdateFieldInformation()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // All seven request values are read as text with no defaults, so an empty field goes
            // to the update as whatever GetTextValue returns for it.
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            //获取从页面传过来的字段
            string fieldName = ajax.GetTextValue("FieldName");
            string fieldContent = ajax.GetTextValue("FieldContent");
            string orderNo = ajax.GetTextValue("orderNo");
            string fieldToData = ajax.GetTextValue("FieldToData");
            string fieldType = ajax.GetTextValue("FieldType");
            string dataLength = ajax.GetTextValue("dataLength");
            string fieldId = ajax.GetTextValue("FieldId");//要修改的那条数据的主键
            // Parameter order is name, content, orderNo, fieldToData, type, length, then the key
            // fieldId last. AddFieldInformation instead takes the numeric id first and has no
            // fieldId, so the two calls cannot be swapped without reordering.
            bool operateState = getDictDataBLL.UpdateFieldInformation(fieldName, fieldContent, orderNo, fieldToData, fieldType, dataLength, fieldId);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        //增加页面配置
        /// <summary>
        /// 名称：增加页面配置
        /// 创建时间：2016-10-26
        /// </summary>
        public void AddFieldInformation()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Reads the same six fields as UpdateFieldInformation but creates the key itself
            // instead of taking FieldId from the client.
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            //获取从页面传过来的字段
            string fieldName = ajax.GetTextValue("FieldName");
            string fieldContent = ajax.GetTextValue("FieldContent");
            string orderNo = ajax.GetTextValue("orderNo");
            string fieldToData = ajax.GetTextValue("FieldToData");
            string fieldType = ajax.GetTextValue("FieldType");
            string dataLength = ajax.GetTextValue("dataLength");
            // The new key is the largest ID in NURSE_REPORT_CUSTOMIZATION plus one, read just
            // before the insert; a largest ID of 41 gives 42. The value is a decimal, matching the
            // first parameter of AddFieldInformation.
            decimal id = getDictDataBLL.GetMaxId("ID", "NURSE_REPORT_CUSTOMIZATION") + 1;//新记录的主键
            // The generated id goes first, followed by the six text fields in the order they were
            // read.
            bool operateState = getDictDataBLL.AddFieldInformation(id, fieldName, fieldContent, orderNo, fieldToData, fieldType, dataLength);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// Deletes one DictExposedTrace entry keyed by the "ideaid" field, the same field name the
        /// processing-idea handlers use for their key, and answers "ok" or "notok".
        /// </summary>
        public void DeleteDictExposedTrace()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            var ideaId = ajax.GetTextValue("ideaid");

            var getDictDataBll = new GetDictDataBLL(hisDataObj);

            // The key is passed as raw text; the BLL's boolean alone decides the reply.
            bool operateState = getDictDataBll.DeleteDictExposedTrace(ideaId);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// Adds or updates one DictExposedTrace entry from four request fields, choosing the call
        /// by pageType, and answers "ok" or "notok".
        /// </summary>
        public void UpdateDictExposedTrace()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            var ideaId = ajax.GetTextValue("ideaid");
            var diseaseType = ajax.GetTextValue("DiseaseType");
            var contactDays = ajax.GetTextValue("ContactDays");
            var showTabs = ajax.GetTextValue("ShowTabs");
            var pageType = ajax.GetTextValue("pageType");

            var getDictDataBll = new GetDictDataBLL(hisDataObj);
            // Starts true, so a pageType that is neither "AddData" nor "UpdateData" writes nothing
            // and still answers "ok".
            var operateState = true;
            // The two tests are separate ifs, but a single pageType value can equal only one of
            // the two strings, so at most one write runs per request.
            if (pageType == "AddData")
            {
                // Both calls take ideaid, DiseaseType, ContactDays and ShowTabs in that order; for
                // an add the client supplies the key itself rather than the server generating it.
                operateState = getDictDataBll.AddDictExposedTrace(ideaId, diseaseType, contactDays, showTabs);
            }
            if (pageType == "UpdateData")
            {
                operateState = getDictDataBll.UpdateDictExposedTrace(ideaId, diseaseType,
                                                                     contactDays, showTabs);
            }

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// Lists all DictExposedTrace rows as flat JSON text under "list"; the DataSet has to hold
        /// at least one table for Tables[0] to succeed.
        /// </summary>
        public void GetDictExposedTrace()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetDictExposedTrace();

            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }

        /// <summary>
        /// Looks up the card route of the event type named by "eventTypeId" and answers the "0"/"1"
        /// flag with the rows as "list". In this method xmlGet reads the request and ajaxGet writes
        /// the reply.
        /// </summary>
        public void GetEventTypeCardRoute()
        {
            ZYUtilTools.ZYXmlAjaxGet xmlGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxGet = new ZYUtilTools.ZYXmlAjaxSend();

            // The id stays text and is passed unparsed to GetEventTypeCardRoute.
            string eventTypeId = xmlGet.GetTextValue("eventTypeId");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventTypeCardRoute(eventTypeId);
            // Same three-step emptiness test as the other flag lookups; an event type with no
            // route rows answers "0" and sends no list.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxGet.AddTextParam("result", "0");
            }
            else
            {
                ajaxGet.AddTextParam("result", "1");
                ajaxGet.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxGet.Send(response);
        }


        //根据表名，查询出相关数据
        /// <summary>
        /// 名称：根据表名，查询出相关数据
        /// 创建时间：2016-03-24
        /// </summary>
        private void GetBasisDataByPageType()
        {
            // Both names stay empty for flat tables. A case sets them only when its table is a
            // hierarchy, and having both set switches the output below from flat JSON to a tree.
            string keyKode = string.Empty;//key值
            string parentCode = string.Empty;//父节点key
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // The value selects a table by a fixed label. The 22 labels accepted here are the same
            // 22 that ModifyOrAddBasisData and CancelBasisData accept, so supporting a new table
            // needs a case in all three switches.
            string pageType = ajax.GetTextValue("pageType");//将要查询的表名
            string hospitalName = ajax.GetTextValue("Content");//医院名称-查询医院岗位基础数据时匹配

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Starts as an empty DataSet with no tables. A pageType matching no case leaves it so,
            // and Tables[0] below then throws; the constructor's catch receives it and no reply is
            // sent.
            DataSet ds = new DataSet();
            switch (pageType)
            {
                case "Profession":
                    // Flat list: neither column name is set, so the output is GetJsonByDataTable
                    // over the first table.
                    ds = getDictDataBLL.GetProfessionList();
                    break;
                case "EventPlaceKind":
                    keyKode = "PLACE_ID";
                    // This case's parent column is PARANT_ID, while the other tree cases use
                    // PARENT_ID or, for BasisDict, parent_id; each name has to match the column
                    // its query returns.
                    parentCode = "PARANT_ID";
                    // The tree cases pass -1 as the parent argument, whereas the single-level
                    // handler GetEventPlace passes the request's ParentId, which defaults to 0.
                    ds = getDictDataBLL.GetEventPlace(-1);
                    break;
                case "EventEnvironmentState":
                    ds = getDictDataBLL.GetEventEnrironmentState();
                    break;
                case "BanCi":
                    ds = getDictDataBLL.GetBanCi();
                    break;
                case "NursingManagement":
                    // NursingManagement and PatientState share GetNursingManagement and differ
                    // only in the argument "1" or "2"; both produce flat lists.
                    ds = getDictDataBLL.GetNursingManagement("1");
                    break;
                case "PatientState":
                    ds = getDictDataBLL.GetNursingManagement("2");
                    break;
                case "PressureSite":
                    ds = getDictDataBLL.GetPressureSite();
                    break;
                case "CatheterNameDict":
                    ds = getDictDataBLL.GetCatheterName();
                    break;
                case "EventPatState":
                    keyKode = "PAT_STATE_ID";
                    parentCode = "PARENT_ID";
                    ds = getDictDataBLL.GetEventPatState(-1);
                    break;
                case "EventGrate":
                    keyKode = "GRATE_ID";
                    parentCode = "PARENT_ID";
                    // Same query and same key and parent columns as GetGrade, so both handlers
                    // produce the same tree.
                    ds = getDictDataBLL.GetAllGrate();
                    break;
                case "EventType":
                    keyKode = "TYPE_ID";
                    parentCode = "PARENT_ID";
                    // Read only in this case; the selected card type narrows GetEventType, which
                    // receives the page name in this position when called from GetEventType below.
                    string selCardType = ajax.GetTextValue("selCardType");
                    ds = getDictDataBLL.GetEventType(-1, selCardType);
                    break;
                case "EventCase":
                    keyKode = "CASE_ID";
                    parentCode = "PARENT_ID";
                    ds = getDictDataBLL.GetEventCase(-1);
                    break;
                case "PersonPosition":
                    ds = getDictDataBLL.GetPersonPosition();
                    break;
                case "AdverseEventXzhq":
                    keyKode = "TYPE_ID";
                    parentCode = "PARENT_ID";
                    // The only tree case whose query takes no parent argument; the tree is still
                    // built from TYPE_ID and PARENT_ID.
                    ds = getDictDataBLL.GetAdverseEventXzhqEvent();
                    break;
                case "HospitalPosition":
                    keyKode = "HOSPITAL_PROFESSION_ID";
                    parentCode = "PARENT_ID";
                    ds = getDictDataBLL.GetHospitalPosition(-1);
                    break;
                case "PersonState":
                    ds = getDictDataBLL.GetPersonState();
                    break;
                case "WorkAgeSelect":
                    ds = getDictDataBLL.GetWorkAgeSelect();
                    break;
                case "AdverseEventDict":
                    ds = getDictDataBLL.GetAdverseEventDict();
                    break;
                case "AdverseProcessResult":
                    ds = getDictDataBLL.GetProcessResult();
                    break;
                case "ALogisticsAdverseEvent":
                    ds = getDictDataBLL.GetALogisticsAdverseEvent();
                    break;
                case "BloodPreparationNameDict":
                    ds = getDictDataBLL.GetBloodPreparationNameDict();
                    break;
                case "BasisDict":
                    keyKode = "DICTIONARY_ID";
                    // The parent column is spelled in lower case here, unlike the upper-case
                    // parent columns of the other tree cases.
                    parentCode = "parent_id";
                    string dictionaryName = ajax.GetTextValue("dictionaryName");

                    // The dictionary name is read only in this case and passed with parent -1 to
                    // GetBasisDictAuto.
                    ds = getDictDataBLL.GetBasisDictAuto(-1, dictionaryName);
                    break;
            }
            DataTable dt = new DataTable();
            // dt is the first table, taken only when the DataSet is non-null; the tree form below
            // ignores dt and is given the DataSet itself.
            if (ds != null)
            {
                dt = ds.Tables[0];
            }
            // Either name empty picks the flat form, so only cases that set both get a tree.
            // "EventGrate" sets GRATE_ID and PARENT_ID and goes to GetMenuTreeJson, while "BanCi"
            // sets neither and gets GetJsonByDataTable over its first table.
            if (keyKode == "" || parentCode == "")
            {
                xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            }
            else
            {
                xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetMenuTreeJson(ds, keyKode, parentCode));
            }
            // Both are disposed after their JSON text has been added, since only that text, not
            // the tables, goes into the reply.
            ds.Dispose();
            dt.Dispose();
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：编辑、修改、新增基础数据
        /// 创建时间：2016-03-24
        /// </summary>
        private void ModifyOrAddBasisData()
        {
            // Saves one row of the table chosen by pageType, adding it or updating the row keyed
            // by "ID" as "ModifyOrAdd" decides, and answers "ok" or "notok".
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string pageType = ajax.GetTextValue("pageType");
            // Only the exact text "Modify" selects an update. Any other value, empty included,
            // adds a new row, except in BasisDict, which only adds and answers "notok" for
            // "Modify".
            string selSubmitType = ajax.GetTextValue("ModifyOrAdd");
            string loginUserSysId = ajax.GetTextValue("loginUserSysId");//登陆用户主键

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Starts false, so an unknown pageType, a Modify without ID, or a BasisDict Modify all
            // answer "notok".
            bool operateState = false;
            switch (pageType)
            {
                case "PressureSite":
                    string pressureName = ajax.GetTextValue("NAME");
                    // An empty ORDERNO becomes "0"; otherwise the text is passed as sent. This
                    // case and BanCi read upper-case NAME and ORDERNO, while the later cases read
                    // Name and OrderNo.
                    string pressureSort = string.IsNullOrEmpty(ajax.GetTextValue("ORDERNO")) ? "0" : ajax.GetTextValue("ORDERNO");
                    if (selSubmitType == "Modify")
                    {
                        // An update needs a non-empty ID; without one no write is attempted and
                        // the reply stays "notok". Convert.ToDecimal parses with the current
                        // culture and throws FormatException on text such as "abc", which ends in
                        // the constructor's catch with no reply.
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal pressureId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdatePressureSite(pressureId, pressureName, pressureSort);
                        }
                    }
                    else
                    {
                        // The add path takes no key; it receives only the name and the sort value.
                        operateState = getDictDataBLL.AddPressureSite(pressureName, pressureSort);
                    }
                    break;
                case "BanCi":
                    string banCiName = ajax.GetTextValue("NAME");
                    string banCiSortId = string.IsNullOrEmpty(ajax.GetTextValue("ORDERNO")) ? "0" : ajax.GetTextValue("ORDERNO");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal banCiId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateBanCi(banCiId, banCiName, banCiSortId);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddBanCi(banCiName, banCiSortId);
                    }
                    break;
                case "NursingManagement":
                    // Type reaches only AddNursingManagement; UpdateNursing is given the id, name
                    // and sort but not the type.
                    string nursingManagementType = ajax.GetTextValue("Type");

                    string nursingManagementName = ajax.GetTextValue("Name");
                    string nursingSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal nursingId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateNursing(nursingId, nursingManagementName, nursingSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddNursingManagement(nursingManagementName, nursingSort, nursingManagementType);
                    }
                    break;
                case "PatientState":
                    string patientName = ajax.GetTextValue("Name");
                    string patientSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    // Unlike NursingManagement, this case passes Type to both the update and the
                    // add.
                    string patType = ajax.GetTextValue("Type");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal patientId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdatePatientState(patientId, patientName, patientSort, patType);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddPatientState(patientName, patientSort, patType);
                    }
                    break;
                case "Profession":
                    string professionName = ajax.GetTextValue("Name");
                    // Both input codes are passed as sent with no default; only OrderNo gets the
                    // "0" default.
                    string professionInputCode = ajax.GetTextValue("InputCode");
                    string professionFullInputCode = ajax.GetTextValue("FullInputCode");
                    string professionOrderNo = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal professionId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateProfessionData(professionId, professionName, professionInputCode,
                                                                       professionFullInputCode, professionOrderNo);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddProfessionData(professionName, professionInputCode,
                                                                       professionFullInputCode, professionOrderNo);
                    }

                    break;
                case "EventPlaceKind":
                    string eventPlaceName = ajax.GetTextValue("Name");
                    // An empty selParentId becomes 0 and a non-empty one has to parse as a
                    // decimal; the same parent value goes to the update and to the add.
                    decimal selParentId = !string.IsNullOrEmpty(ajax.GetTextValue("selParentId")) ? Convert.ToDecimal(ajax.GetTextValue("selParentId")) : 0;
                    string eventPlaceSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal eventPlaceId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateEventPlaceData(eventPlaceId, eventPlaceName, selParentId, eventPlaceSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventPlaceData(eventPlaceName, selParentId, eventPlaceSort);
                    }
                    break;
                case "EventEnvironmentState":
                    string eventState = ajax.GetTextValue("Name");
                    // Same "0" default for an empty OrderNo as the other sort fields; the value
                    // stays text.
                    string eventStateSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal enrironmentId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateEventEnrironmentStateData(enrironmentId, eventState, eventStateSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventEnrironmentStateData(eventState, eventStateSort);
                    }

                    break;
                case "CatheterNameDict":
                    string catheterName = ajax.GetTextValue("Name");
                    string catheterNameSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    // CatheterType is read as sent and passed to both calls after the sort value.
                    string catheterType = ajax.GetTextValue("CatheterType");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal catheterId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateCatheterNameDict(catheterId, catheterName, catheterNameSort, catheterType);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddCatheterNameDict(catheterName, catheterNameSort, catheterType);
                    }

                    break;
                case "EventPatState":
                    string eventPatName = ajax.GetTextValue("Name");
                    // Same parent handling as EventPlaceKind: empty gives 0, otherwise the decimal
                    // parsed from the request.
                    decimal eventPatStateSelParentId = !string.IsNullOrEmpty(ajax.GetTextValue("selParentId")) ? Convert.ToDecimal(ajax.GetTextValue("selParentId")) : 0;
                    string eventPatStateSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal patStateId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateEventPatStateData(patStateId, eventPatName, eventPatStateSelParentId, eventPatStateSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventPatStateData(eventPatName, eventPatStateSelParentId, eventPatStateSort);
                    }
                    break;
                case "EventGrate":
                    string eventGrateName = ajax.GetTextValue("Name");
                    string eventGrateContent = ajax.GetTextValue("Content");
                    // Line breaks in Remark are stored as <br/> tags. Only the "\r\n" pair is
                    // replaced: "a\r\nb" becomes "a<br/>b", while a lone "\n" is left in place.
                    string cardGrate = ajax.GetTextValue("Remark").Replace("\r\n", "<br/>");
                    string cardGrateSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    // An empty ReportTimeLimit defaults to the text "24"; IsShowRemark below gets
                    // no default.
                    string reportTimeLimit = string.IsNullOrEmpty(ajax.GetTextValue("ReportTimeLimit")) ? "24" : ajax.GetTextValue("ReportTimeLimit");
                    string IsCanShowRemark = ajax.GetTextValue("IsShowRemark");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal eventGrateId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            // The order is id, name, content, sort, remark, show flag, time limit;
                            // AddEventGrateData takes the same order without the id.
                            operateState = getDictDataBLL.UpdateEventGrateData(eventGrateId, eventGrateName, eventGrateContent, cardGrateSort, cardGrate, IsCanShowRemark, reportTimeLimit);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventGrateData(eventGrateName, eventGrateContent, cardGrateSort, cardGrate, IsCanShowRemark, reportTimeLimit);
                    }
                    break;
                case "EventType":
                    string eventTypeName = ajax.GetTextValue("Name");
                    // Card type, department name and id, and card route are read as raw text and
                    // passed to both calls after the sort value.
                    string eventTypeCardType = ajax.GetTextValue("selCardTypeHtml");
                    string eventTypeDeptName = ajax.GetTextValue("processDeptName");
                    string eventTypeDeptId = ajax.GetTextValue("processDeptId");
                    string eventTypeCardRoute = ajax.GetTextValue("CardRoute");
                    // The parent comes from a chain of cascading selects: selParentId is the top
                    // choice, and the select below a chosen node is sent as "selectChildId" plus
                    // that node's id. The deepest non-zero choice, at most two levels below
                    // selParentId, becomes the parent. With selParentId 5, selectChildId5 12 and
                    // selectChildId12 30 the parent is 30; with selectChildId12 empty it is 12;
                    // with selectChildId5 empty it stays 5.
                    decimal eventTypeSelParentId = !string.IsNullOrEmpty(ajax.GetTextValue("selParentId")) ? Convert.ToDecimal(ajax.GetTextValue("selParentId")) : 0;
                    decimal eventTypeSelChildId = 0;
                    decimal eventTypeSelChildIdSon = 0;
                    string eventTypeSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");

                    // If the child value is not numeric, Convert.ToDecimal throws before the
                    // parent is replaced. The catch zeroes only the child id, so the parent chosen
                    // so far is kept and the next level is skipped by its own zero test.
                    try
                    {
                        // The key is built from the decimal's text, so it matches only if the
                        // client used the same form; a parent sent as "5.0" keeps its trailing
                        // zero and looks up "selectChildId5.0". A parent of 0 skips the lookup.
                        eventTypeSelChildId = eventTypeSelParentId == 0 ? 0 : !string.IsNullOrEmpty(ajax.GetTextValue("selectChildId" + eventTypeSelParentId)) ? Convert.ToDecimal(ajax.GetTextValue("selectChildId" + eventTypeSelParentId)) : 0;
                        if (eventTypeSelChildId != 0)
                        {
                            eventTypeSelParentId = eventTypeSelChildId;
                        }
                    }
                    catch (Exception)
                    {
                        eventTypeSelChildId = 0;
                    }

                    // Second level, keyed by the child id found above and reached only when that
                    // id is non-zero; a failure here keeps the first-level child as the parent.
                    try
                    {
                        eventTypeSelChildIdSon = eventTypeSelChildId == 0 ? 0 : !string.IsNullOrEmpty(ajax.GetTextValue("selectChildId" + eventTypeSelChildId)) ? Convert.ToDecimal(ajax.GetTextValue("selectChildId" + eventTypeSelChildId)) : 0;
                        if (eventTypeSelChildIdSon != 0)
                        {
                            eventTypeSelParentId = eventTypeSelChildIdSon;
                        }
                    }
                    catch (Exception)
                    {
                        eventTypeSelChildIdSon = 0;
                    }
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal typeId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            // The resolved deepest choice, not the raw selParentId, is saved as
                            // the parent, in the update and in the add alike.
                            operateState = getDictDataBLL.UpdateEventTypeData(typeId, eventTypeName, eventTypeSelParentId, eventTypeSort, eventTypeCardType, eventTypeDeptName, eventTypeDeptId, eventTypeCardRoute);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventTypeData(eventTypeName, eventTypeSelParentId, eventTypeSort, eventTypeCardType, eventTypeDeptName, eventTypeDeptId, eventTypeCardRoute);
                    }

                    break;
                case "EventCase":
                    string eventCaseName = ajax.GetTextValue("Name");
                    // EventCase uses the same two-level cascade as EventType, with the same
                    // "selectChildId" key pattern, and saves the deepest non-zero choice as the
                    // parent.
                    decimal eventCaseSelChildId = 0;
                    decimal eventCaseSelChildIdSon = 0;
                    decimal eventCaseSelParentId = !string.IsNullOrEmpty(ajax.GetTextValue("selParentId")) ? Convert.ToDecimal(ajax.GetTextValue("selParentId")) : 0;
                    string eventCaseSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");

                    try
                    {
                        // Same rules as the EventType step: a parent of 0 skips the lookup, and a
                        // non-numeric child leaves the parent unchanged through the catch.
                        eventCaseSelChildId = eventCaseSelParentId == 0 ? 0 : !string.IsNullOrEmpty(ajax.GetTextValue("selectChildId" + eventCaseSelParentId)) ? Convert.ToDecimal(ajax.GetTextValue("selectChildId" + eventCaseSelParentId)) : 0;
                        if (eventCaseSelChildId != 0)
                        {
                            eventCaseSelParentId = eventCaseSelChildId;
                        }
                    }
                    catch (Exception)
                    {
                        eventCaseSelChildId = 0;
                    }

                    try
                    {
                        eventCaseSelChildIdSon = eventCaseSelChildId == 0 ? 0 : !string.IsNullOrEmpty(ajax.GetTextValue("selectChildId" + eventCaseSelChildId)) ? Convert.ToDecimal(ajax.GetTextValue("selectChildId" + eventCaseSelChildId)) : 0;
                        if (eventCaseSelChildIdSon != 0)
                        {
                            eventCaseSelParentId = eventCaseSelChildIdSon;
                        }
                    }
                    catch (Exception)
                    {
                        eventCaseSelChildIdSon = 0;
                    }
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal typeId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            // Unlike EventType, only the id, name, resolved parent and sort are
                            // saved; no card or department fields are involved.
                            operateState = getDictDataBLL.UpdateEventCaseData(typeId, eventCaseName, eventCaseSelParentId, eventCaseSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddEventCaseData(eventCaseName, eventCaseSelParentId, eventCaseSort);
                    }
                    break;
                case "BasisDict":
                    // The parent id is kept as text and not parsed, unlike the decimal parents of
                    // the other tree cases.
                    string parentSelId = ajax.GetTextValue("selParentId");
                    string dictionaryName = ajax.GetTextValue("Name");
                    string keyValue = ajax.GetTextValue("Pname");

                    string basicType = ajax.GetTextValue("P");
                    string depende = ajax.GetTextValue("FPname");
                    string parentSelName = ajax.GetTextValue("selParentName");

                    // This case has no update branch: only non-"Modify" requests write, so a
                    // Modify leaves operateState false.
                    if (selSubmitType != "Modify")
                    {
                        // P equal to "2" uses the five-argument overload, which also passes the
                        // client-supplied ID and FPname; any other P, empty included, uses the
                        // three-argument overload with parent, name and Pname.
                        if (basicType == "2")
                        {
                            string id = ajax.GetTextValue("ID");
                            operateState = getDictDataBLL.AddBasisDictData(id, parentSelId, dictionaryName, keyValue, depende);

                        }
                        else
                        {
                            operateState = getDictDataBLL.AddBasisDictData(parentSelId, dictionaryName, keyValue);
                        }

                    }
                    break;
                case "PersonPosition":
                    string personName = ajax.GetTextValue("Name");
                    string personSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal personId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdatePersonPositionData(personId, personName, personSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddPersonPositionData(personName, personSort);
                    }
                    break;
                case "HospitalPosition":
                    string hospitalPostionName = ajax.GetTextValue("Name");
                    // Same parent handling as the other tree cases: empty gives 0, other text has
                    // to parse as a decimal.
                    decimal selHospitalParentId = !string.IsNullOrEmpty(ajax.GetTextValue("selParentId")) ? Convert.ToDecimal(ajax.GetTextValue("selParentId")) : 0;
                    string hospitalPostionSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal positionId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateHospitalPositionData(positionId, hospitalPostionName, selHospitalParentId, hospitalPostionSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddHospitalPositionData(hospitalPostionName, selHospitalParentId, hospitalPostionSort);
                    }
                    break;
                case "PersonState":
                    string personnelStatusName = ajax.GetTextValue("Name");
                    string personnelStatusSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal personStateId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdatePersonStateData(personStateId, personnelStatusName, personnelStatusSort);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddPersonStateData(personnelStatusName, personnelStatusSort);
                    }
                    break;
                case "WorkAgeSelect":
                    string textName = ajax.GetTextValue("Name");
                    // Type is passed to both calls after the sort value.
                    string typeValue = ajax.GetTextValue("Type");
                    // JishuValue takes the same "0" default as the other sort fields and is passed
                    // second, between the name and the type.
                    string JishuValue =string.IsNullOrEmpty(ajax.GetTextValue("OrderNo"))? "0" : ajax.GetTextValue("OrderNo");
        
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal id = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateWorkAgeSelect(id, textName, JishuValue, typeValue);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddWorkAgeSelect(textName, JishuValue, typeValue);
                    }
                    break;
                case "AdverseEventDict":
                    string aeName = ajax.GetTextValue("Name");
                    // InputCode is passed as sent, between the name and the sort value, in both
                    // calls.
                    string aeInputCode = ajax.GetTextValue("InputCode");
                    string aeOrderNo = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal aeId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateAdverseEventDictData(aeId, aeName, aeInputCode, aeOrderNo);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddAdverseEventDictData(aeName, aeInputCode, aeOrderNo);
                    }
                    break;
                case "AdverseProcessResult":
                    string processResultName = ajax.GetTextValue("Name");
                    // This table stores only a name; no sort or input code is read.
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal id = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateProcessResultData(id, processResultName);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddProcessResultData(processResultName);
                    }
                    break;
                case "ALogisticsAdverseEvent":
                    // The key stays text here and is passed unconverted to the update; OrderNo
                    // gets no "0" default in this case.
                    string alogisticsAeId = ajax.GetTextValue("ID");
                    string alogisticsAeName = ajax.GetTextValue("Name");
                    string alogisticsAeSort = ajax.GetTextValue("OrderNo");
                    string alogisticsAeDeptName = ajax.GetTextValue("processDeptName");
                    string alogisticsAeDeptId = ajax.GetTextValue("processDeptId");

                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {

                            operateState = getDictDataBLL.UpdateALogisticsAdverseData(alogisticsAeId, alogisticsAeName, alogisticsAeSort, alogisticsAeDeptName, alogisticsAeDeptId);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddALogisticsAdverseData(alogisticsAeName, alogisticsAeSort, alogisticsAeDeptName, alogisticsAeDeptId);
                    }
                    break;
                case "BloodPreparationNameDict":
                    string bpName = ajax.GetTextValue("Name");
                    string bpInputCode = ajax.GetTextValue("InputCode");
                    string bpSort = string.IsNullOrEmpty(ajax.GetTextValue("OrderNo")) ? "0" : ajax.GetTextValue("OrderNo");
                    if (selSubmitType == "Modify")
                    {
                        if (!string.IsNullOrEmpty(ajax.GetTextValue("ID")))
                        {
                            decimal bpId = Convert.ToDecimal(ajax.GetTextValue("ID"));
                            operateState = getDictDataBLL.UpdateBloodPreparationNameData(bpId, bpName, bpInputCode, bpSort);
                        }
                    }
                    else
                    {
                        // The add receives only the name, while the update also receives InputCode
                        // and the sort value.
                        operateState = getDictDataBLL.AddBloodPreparationNameData(bpName);
                    }
                    break;
                case "AdverseEventXzhq":
                    string alogisticsAeXzhqId = ajax.GetTextValue("ID");
                    string alogisticsAeXzhqName = ajax.GetTextValue("Name");
                    string alogisticsAeXzhqSort = ajax.GetTextValue("OrderNo");
                    // The parent from selXzhqParentId reaches only the add call; the update is not
                    // given it.
                    string alogisticsAeXzhqParentId = ajax.GetTextValue("selXzhqParentId");

                    string alogisticsAeXzhqDeptName = ajax.GetTextValue("processDeptName");
                    string alogisticsAeXzhqDeptId = ajax.GetTextValue("processDeptId");

                    if (selSubmitType == "Modify")
                    {
                        // Tests the already-read key instead of reading "ID" again; the outcome is
                        // the same.
                        if (!string.IsNullOrEmpty(alogisticsAeXzhqId))
                        {


                            operateState = getDictDataBLL.UpdateALogisticsAdverseXzhqData(alogisticsAeXzhqId, alogisticsAeXzhqName, alogisticsAeXzhqSort, alogisticsAeXzhqDeptName, alogisticsAeXzhqDeptId);
                        }
                    }
                    else
                    {
                        operateState = getDictDataBLL.AddALogisticsAdverseXzhqData(alogisticsAeXzhqName, alogisticsAeXzhqParentId, alogisticsAeXzhqSort, alogisticsAeXzhqDeptName, alogisticsAeXzhqDeptId);
                    }
                    break;

            }
            // One result for every branch: the boolean of the write that ran, or the initial
            // false, decides "ok" or "notok".
            if (operateState)
            {
                xmlSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
            }
            xmlSend.Send(response);
        }

        //批量更新不良事件的（科室和责任部门）
        /// <summary>
        /// 名称：批量更新不良事件的（科室和责任部门）
        /// 创建时间：2016-05-16
        /// </summary>
        private void UpdateBasisDataPL()
        {
            // Updates many rows of one table in a single BLL call, setting their department fields
            // and, for EventType, their card type, then answers "ok" or "notok".
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string pageType = ajax.GetTextValue("pageType");//将要更改的表名称
            string strId = ajax.GetTextValue("strId");//attr的id的值，例如lstd5
            string selectedCardType = ajax.GetTextValue("spanCardTypeS");//选择的类别名称
            // The card type before the change goes only to the EventType update, together with the
            // newly chosen one.
            string selectedCardTypeOld = ajax.GetTextValue("oldSelCardType");//没有选择之前的事件类别

            string unRepairedDeptName = ajax.GetTextValue("processDeptNameS");//科室名称
            string unRepairedDeptId = ajax.GetTextValue("processDeptIdS");//科室id
            string userSysId = ajax.GetTextValue("loginUserSysId");//用户主键Id
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            bool operateState = false;
            // Only three tables take batch updates; any other pageType leaves operateState false
            // and answers "notok". strId goes to the BLL as the single string the client sent.
            switch (pageType)
            {
                case "EventType":
                    operateState = getDictDataBLL.UpdateEventTypeDataPL(strId, selectedCardType, unRepairedDeptName, unRepairedDeptId, selectedCardTypeOld);
                    break;
                case "ALogisticsAdverseEvent":
                    operateState = getDictDataBLL.UpdateALogisticsAdverseDataPL(strId, unRepairedDeptName, unRepairedDeptId);
                    break;
                case "AdverseEventXzhq":
                    operateState = getDictDataBLL.UpdateALogisticsXzhqAdverseDataPL(strId, unRepairedDeptName, unRepairedDeptId);
                    break;
            }
            if (operateState == true)
            {
                xmlSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：取消基础数据的使用状态
        /// 创建时间：2016-04-24
        /// </summary>
        private void CancelBasisData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string pageType = ajax.GetTextValue("pageType");//将要查询的表名称
            string strId = ajax.GetTextValue("strId");//attr的id的值，例如lstd5
            // Only the EventType cancel takes this card type; every other table receives strId
            // alone.
            string selectedCardType = ajax.GetTextValue("selCardType");//标志当前的事件类别名称
            string userSysId = ajax.GetTextValue("loginUserSysId");//用户主键Id

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            bool operateState = false;
            // Each label calls the Cancel method of the matching table with strId. The labels are
            // the same 22 as in GetBasisDataByPageType and ModifyOrAddBasisData, and a label
            // outside them answers "notok".
            switch (pageType)
            {
                case "Profession":
                    operateState = getDictDataBLL.CancelProfessionData(strId);
                    break;
                case "EventPlaceKind":
                    operateState = getDictDataBLL.CancelEventPlaceData(strId);
                    break;
                case "EventEnvironmentState":
                    operateState = getDictDataBLL.CancelEventEnrironmentStateData(strId);
                    break;
                case "BanCi":
                    operateState = getDictDataBLL.CancelBanCi(strId);
                    break;
                case "NursingManagement":
                    operateState = getDictDataBLL.CancelNursingManagement(strId);
                    break;
                case "PatientState":
                    operateState = getDictDataBLL.CancelPatientState(strId);
                    break;
                case "PressureSite":
                    operateState = getDictDataBLL.CancelPressureSite(strId);
                    break;
                case "CatheterNameDict":
                    operateState = getDictDataBLL.CancelCatheterNameDict(strId);
                    break;
                case "EventPatState":
                    operateState = getDictDataBLL.CancelEventPatStateData(strId);
                    break;
                case "EventGrate":
                    operateState = getDictDataBLL.CancelEventGrateData(strId);
                    break;
                case "EventType":
                    operateState = getDictDataBLL.CancelEventTypeData(strId, selectedCardType);
                    break;
                case "EventCase":
                    operateState = getDictDataBLL.CancelEventCaseData(strId);
                    break;
                case "BasisDict":
                    operateState = getDictDataBLL.CancelBasisDictData(strId);
                    break;
                case "PersonPosition":
                    operateState = getDictDataBLL.CancelPersonPositionData(strId);
                    break;
                case "HospitalPosition":
                    operateState = getDictDataBLL.CancelHospitalPositionData(strId);
                    break;
                case "PersonState":
                    operateState = getDictDataBLL.CancelPersonStateData(strId);
                    break;
                case "AdverseEventDict":
                    operateState = getDictDataBLL.CancelAdverseEventDictData(strId);
                    break;
                case "AdverseProcessResult":
                    operateState = getDictDataBLL.CancelProcessResultData(strId);
                    break;
                case "ALogisticsAdverseEvent":
                    operateState = getDictDataBLL.CancelALogisticsAdverseData(strId);
                    break;
                case "BloodPreparationNameDict":
                    operateState = getDictDataBLL.CancelBloodPreparationNameData(strId);
                    break;
                case "AdverseEventXzhq":
                    operateState = getDictDataBLL.CancelALogisticsXzhqAdverseData(strId);
                    break;
                case "WorkAgeSelect":
                    operateState = getDictDataBLL.CancelWorkAgeSelect(strId);
                    break;



            }
            // Same ok/notok mapping as the save handler; a false from the matched Cancel call and
            // an unknown pageType produce the same reply.
            if (operateState == true)
            {
                xmlSend.AddTextParam("result", "ok");
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：获取岗位下拉框中的数据
        /// 创建时间：2016-03-26
        /// </summary>
        public void LoadingProfessionList()
        {
            // Sends the list from GetProfessionList, the query behind the "Profession" case of
            // GetBasisDataByPageType, but as a row collection with a "0"/"1" flag instead of JSON
            // text.
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetProfessionList();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查看事发地点类别
        /// 创建时间：2016-03-26
        /// </summary>
        public void GetEventPlace()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // An empty ParentId means 0; otherwise Convert.ToInt32 has to parse it, so "1.5" or
            // "abc" throws into the constructor's catch. GetBasisDataByPageType loads the same
            // table as a tree with -1 instead.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));

            DataSet ds = getDictDataBLL.GetEventPlace(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：事发环境临时状态查询
        /// 创建时间：2016-03-27
        /// </summary>
        public void GetEventEnrironmentState()
        {

            // Reads nothing from the request, so no reader is created; the whole table goes out
            // with the usual flag.
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventEnrironmentState();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：导管名称查询
        /// 创建时间：2016-03-27
        /// </summary>
        public void GetCatheterName()
        {

            // Same flag-and-collection reply as GetEventEnrironmentState, over GetCatheterName,
            // with no input.
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetCatheterName();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：病人状况查询
        /// 创建时间：2016-03-28
        /// </summary>
        public void GetEventPatState()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Same ParentId parsing as GetEventPlace: empty gives 0, any other text has to be an
            // integer.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventPatState(parentId);
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询数据字典
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetDataDictionaryCodeSelect()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Takes no filter; the whole code list is sent with the flag.
            DataSet ds = getDictDataBLL.GetDataDictionaryCodeSelect();
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询事件等级
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetEventGrate()
        {

            // Loads through GetEventGrate, not GetAllGrate, and sends a flat collection, whereas
            // GetGrade sends the tree form as JSON text.
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventGrate();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询事件等级
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetEventGrateChild()
        {

            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // The parent is fixed at "2" rather than read from the request, so this is
            // GetChildTextByParentId with a constant argument.
            string parentId = "2";
            DataSet ds = getDictDataBLL.GetChildTextByParentId(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// Returns the child rows under the parent sent in "ParentId", with the "0"/"1" flag and
        /// the rows as "list"; GetEventGrateChild runs the same query with a fixed parent.
        /// </summary>
        public void GetChildTextByParentId()
        {

            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // The parent id is taken as text, with no default and no number check.
            string parentId = ajax.GetTextValue("ParentId");
            DataSet ds = getDictDataBLL.GetChildTextByParentId(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询事件类别
        /// 创建时间：2016-09-21
        /// </summary>
        public void GetEventType()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // ParentId follows the empty-gives-0 rule. The second argument is the page name from
            // "pageName", where GetBasisDataByPageType passes the selected card type with parent
            // -1.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            string pageType = ajax.GetTextValue("pageName");

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventType(parentId, pageType);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
               
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }

            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询事件类别
        /// 创建时间：2016-09-21
        /// </summary>
        public void GetEventTypeParent()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // Same inputs as GetEventType, sent to GetEventTypeParent instead; the reply has the
            // same shape.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            string pageType = ajax.GetTextValue("pageName");

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventTypeParent(parentId, pageType);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {

                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }

            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询事件病例
        /// 创建时间：2016-09-21
        /// </summary>
        public void GetEventCase()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // One parent level at a time; an empty ParentId gives 0, and the loaded rows go out
            // with the flag.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetEventCase(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {

                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }

            xmlSend.Send(response);
        }

        /// <summary>
        /// 获取部门职位信息
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetPersonPosition()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // No input: every person position row is sent as the collection.
            DataSet ds = getDictDataBLL.GetPersonPosition();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 获取医院职位信息
        /// 创建时间：2016-04-20
        /// </summary>
        public void GetHospitalPosition()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // ParentId empty gives 0; GetBasisDataByPageType loads the same table as a tree
            // starting from -1.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetHospitalPosition(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }


        /// <summary>
        /// 获取不良事件相关人员的状态
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetPersonState()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // No input: the whole person state table goes out with the flag.
            DataSet ds = getDictDataBLL.GetPersonState();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }


        /// <summary>
        /// 名称：查询处理结果
        /// 创建时间：2016-03-29
        /// </summary>
        public void GetProcessResult()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // No input: all process results go out with the flag, the same query as the
            // "AdverseProcessResult" basis-data case.
            DataSet ds = getDictDataBLL.GetProcessResult();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }


        /// <summary>
        /// 名称：查询输血类别
        /// 创建时间：2016-08-23
        /// </summary>
        public void GetBloodPreparationName()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Uses GetBloodPreparationNameDict, the same query as the "BloodPreparationNameDict"
            // case of GetBasisDataByPageType.
            DataSet ds = getDictDataBLL.GetBloodPreparationNameDict();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询工龄类别
        /// 创建时间：2016-08-23
        /// </summary>
        public void GetWorkAgeSelectName()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Calls GetGetWorkAgeSelectNameDict, not the GetWorkAgeSelect used by the basis-data
            // page.
            DataSet ds = getDictDataBLL.GetGetWorkAgeSelectNameDict();

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);

            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询药物不良反应所属物流类别
        /// 创建时间：2016-05-13
        /// </summary>
        public void GetALogisticsEventType()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            // -1 is mapped to 0 before the call, and the int becomes text through concatenation
            // with "". So -1 gives "0", 7 gives "7", and an empty ParentId gives "0".
            DataSet ds = getDictDataBLL.GetALogisticsEventType((parentId == -1 ? 0 : parentId) + "");

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询药物不良反应所属物流类别
        /// 创建时间：2016-05-13
        /// </summary>
        public void GetALogisticsChildEventType()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Unlike GetALogisticsEventType, the raw text is passed with no default and no -1
            // mapping.
            string parentId = ajax.GetTextValue("ParentId");
            DataSet ds = getDictDataBLL.GetALogisticsChildEventType(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询父id
        /// 创建时间：2016-05-14
        /// </summary>
        public void GetBasisDictAutoParent()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // An empty ParentId gives 0; the int goes to GetBasisDictAutoParent.
            int parentId = string.IsNullOrEmpty(ajax.GetTextValue("ParentId")) ? 0 : Convert.ToInt32(ajax.GetTextValue("ParentId"));
            DataSet ds = getDictDataBLL.GetBasisDictAutoParent(parentId);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询用户权限
        /// 创建时间：2016-08-15
        /// </summary>

        public void GetUserPermission()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // Trim removes leading and trailing spaces from the search text before the query.
            string userNameAndCode = ajax.GetTextValue("userNameAndCode").Trim();
            DataSet ds = new DataSet();
            ds = getDictDataBLL.GetUserPermission(userNameAndCode);
            DataTable dt = new DataTable();
            if (ds != null)
            {
                dt = ds.Tables[0];
            }

            // The reply is JSON text built from dt, with no result flag.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ds.Dispose();
            dt.Dispose();
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：保存或者更新用户权限
        /// 创建时间：2016-08-15
        /// </summary>

        public void OperateUserPermission()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string id = ajax.GetTextValue("ID");
            string userPermission = ajax.GetTextValue("userPermission");
            string userLevelDescribe = ajax.GetTextValue("userLeveldisc");
            string deptId = ajax.GetTextValue("DEPT_ID");
            string pageType = ajax.GetTextValue("pageType");
            string loginUserName = ajax.GetTextValue("username");

            string hospitalId = ajax.GetTextValue("HOSPITALID");//医院主键
            string chargeDeptId = ajax.GetTextValue("CHARGE_DEPT_ID");//管理科室主键
            string chargeNurse = ajax.GetTextValue("ChargeNurse");//管理护士

            //用分号隔开的对象为科室ID和科室名称
            string[] resultArr_DutyDeptment = ajax.GetTextValue("div_DutyDeptment").Split(';');//分割责任科室
            string[] resultArr_ChargeDeptment = ajax.GetTextValue("div_ChargeDeptment").Split(';');//分割管理科室

            string resultArr_Duty_id;
            string resultArr_Charge_id;
            string resultArr_DutyDeptment_name;
            string resultArr_ChargeDeptment_name;
            // Element 0 is the id and element 1, when present, the name: "12;Ward A" gives "12"
            // and "Ward A", "12" alone gives "12" and an empty name, and an empty value gives two
            // empty strings because Split returns one empty element. Text after a second semicolon
            // is ignored.
            resultArr_Duty_id = resultArr_DutyDeptment[0];
            resultArr_Charge_id = resultArr_ChargeDeptment[0];
            resultArr_DutyDeptment_name = resultArr_DutyDeptment.Length > 1 ? resultArr_DutyDeptment[1] : string.Empty;
            resultArr_ChargeDeptment_name = resultArr_ChargeDeptment.Length > 1 ? resultArr_ChargeDeptment[1] : string.Empty;

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Starts true, so a pageType other than "AddData" or "UpdateData" writes nothing and
            // answers "ok".
            bool operateState = true;
            if (pageType == "AddData")
            {

                // The add is the only call given hospitalId; it also receives both id and name
                // pairs, the charge nurse and the charge department key.
                operateState = getDictDataBLL.AddDataUserPermission(id, userPermission, userLevelDescribe, deptId, loginUserName, hospitalId,
                    resultArr_Duty_id, resultArr_DutyDeptment_name, chargeNurse, chargeDeptId, resultArr_Charge_id, resultArr_ChargeDeptment_name);


            }
            else if (pageType == "UpdateData")
            {
                string nursepetypeProcess = ajax.GetTextValue("NurseTypeProcess");//0是名字，1是id
                // "0" passes the charge nurse, charge department and charge pair; "1" passes
                // oldPermissionID in their place; any other value writes nothing and the reply
                // stays "ok".
                if (nursepetypeProcess == "0")
                {
                    operateState = getDictDataBLL.OperateUserPermission(id, userPermission, userLevelDescribe, deptId,
                        loginUserName, resultArr_Duty_id, resultArr_DutyDeptment_name, chargeNurse, chargeDeptId, resultArr_Charge_id, resultArr_ChargeDeptment_name);
                }
                else if (nursepetypeProcess == "1")
                {
                    string oldPermissionID = ajax.GetTextValue("oldPermissionID");
                    operateState = getDictDataBLL.OperateUserPermission(id, userPermission, userLevelDescribe, deptId,
                        loginUserName, resultArr_Duty_id, resultArr_DutyDeptment_name, oldPermissionID);
                }
            }
            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除用户权限
        /// 创建时间：2016-08-15
        /// </summary>

        public void DeleteUserPermission()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // The key is read from "userId" and passed as text to DeleteUserPermission.
            string id = ajax.GetTextValue("userId");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            bool operateState = getDictDataBLL.DeleteUserPermission(id);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除该用户的某条权限
        /// 创建时间：2016-08-29
        /// </summary>
        public void DeleteUserPermissionS()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string id = ajax.GetTextValue("userId");
            // Two keys are sent: the user from "userId" and the single permission from
            // "permissionId".
            string permissionId = ajax.GetTextValue("permissionId");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            bool operateState = getDictDataBLL.DeleteUserPermissionS(id, permissionId);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：增加科室责任人信息
        /// 创建时间：2016-09-07
        /// </summary>

        public void AddHeadDeptment()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string deptName = ajax.GetTextValue("DeptmentName");
            string deptId = ajax.GetTextValue("DeptmentId");
            string inputCode = ajax.GetTextValue("inputCode");
            // An empty orderNo becomes 0; other text has to parse as a decimal.
            decimal orderNo = string.IsNullOrEmpty(ajax.GetTextValue("orderNo")) ? 0 : Convert.ToDecimal(ajax.GetTextValue("orderNo"));
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // A department already present answers "haveAdd" without inserting, so the client has
            // three outcomes: "haveAdd", "ok" and "notok".
            if (getDictDataBLL.ExistHeadDeptment(deptId))
            {
                xmlSend.AddTextParam("result", "haveAdd");
            }
            else
            {
                bool operateState = getDictDataBLL.AddHeadDeptment(deptId, deptName, inputCode, orderNo);

                xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 功能摘要：查询科室责任人信息
        /// 创建时间:2016-09-07
        /// </summary>
        public void GetHeadDeptmentData()
        {
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetHeadDeptmentData();
            // dt is the first table when the DataSet is non-null; the list goes out as JSON text
            // with no flag.
            DataTable dt = new DataTable();
            if (ds != null)
            {
                dt = ds.Tables[0];
            }
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ds.Dispose();
            dt.Dispose();
            xmlSend.Send(response);
        }

        /// <summary>
        /// 功能描述：删除科室负责人
        /// 创建时间：2016-09-07
        /// </summary>
        public void DeleteHeadDeptment()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string deptCode = ajax.GetTextValue("deptCode");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // Removal goes through CancelHeadDeptment, keyed by the department code the client
            // sent.
            bool operateState = getDictDataBLL.CancelHeadDeptment(deptCode);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称:查询不良反应事件定义
        /// 创建时间：2016-09-08
        /// </summary>
        public void GetAdverseEventDefind()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // The type filter is passed as text; the reply uses the "0"/"1" flag with the rows as
            // "list".
            string adverseEventType = ajax.GetTextValue("AdverseEventType");
            
            DataSet ds = getDictDataBLL.GetAdverseEventDefind(adverseEventType);

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                xmlSend.AddTextParam("result", "0");
            }
            else
            {

                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
            }

            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询不良反应事件
        /// 创建时间：2016-09-08
        /// </summary>
        public void GetAdverseEventGridList()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            DataSet ds = getDictDataBLL.GetAdverseEventGridList();

            // Flat JSON under "list" with no flag; the query has to return a DataSet with a table.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：修改不良反应事件
        /// 创建时间：2016-09-08
        /// </summary>
        public void UpdateAdverseEventName()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string adverseEventId = ajax.GetTextValue("AdverseEventId");
            string adverseEventName = ajax.GetTextValue("AdverseEventName");
            // Id first, then the new name, both as text.
            bool operateState = getDictDataBLL.UpdateAdverseEventName(adverseEventId, adverseEventName);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除不良反应事件
        /// 创建时间：2016-09-08
        /// </summary>
        public void DeleteAdverseEventName()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string adverseEventId = ajax.GetTextValue("AdverseEventId");

            // Deletion by id alone; the reply mirrors the returned boolean.
            bool operateState = getDictDataBLL.DeleteAdverseEventName(adverseEventId);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：写入登录科室菜单表的值
        /// 创建时间：2016-10-31
        /// </summary>
        public void InsertDeptPermList()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string loginDeptId = ajax.GetTextValue("LoginDeptId");
            // The menu ids arrive as one string and are passed unchanged with the department id.
            string str_menu_id = ajax.GetTextValue("str_menu_id");

            bool operateState = getDictDataBLL.InsertDeptPermList(loginDeptId, str_menu_id);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除登录科室菜单表的信息
        /// 创建时间：2016-10-31
        /// </summary>
        public void DeleteDeptPermList()
        {
            bool operateState = true;
            // Stays empty when LoginDeptId is empty, so such a request gets an empty "result"
            // rather than "ok", "notok" or "nothas".
            string result = string.Empty;
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string loginDeptId = ajax.GetTextValue("LoginDeptId");
            if (!string.IsNullOrEmpty(loginDeptId))
            {
                // The lookup runs first so that a department with no stored menu rows answers
                // "nothas" without a delete call.
                DataSet ds = getDictDataBLL.SearchDeptPermList(loginDeptId);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        operateState = getDictDataBLL.DeleteDeptPermList(loginDeptId);
                        if (operateState)
                        {
                            result = "ok";
                        }
                        else
                        {
                            result = "notok";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown after result is set, so Send below is not
                        // reached, this "notok" is never sent, and the constructor's catch
                        // receives the error.
                        result = "notok";
                        throw ex;
                    }
                }
                else//未添加记录，无需删除
                {
                    result = "nothas";
                }
            }
            xmlSend.AddTextParam("result", result);
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：查询科室菜单权限表里的菜单信息
        /// 创建时间：2016-11-8
        /// </summary>
        public void SearchDeptPermList()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string loginDeptId = ajax.GetTextValue("LoginDeptId");
            DataSet ds = getDictDataBLL.SearchDeptPermList(loginDeptId);

            // Only MENU_CODE of the first row is sent, as text under "list"; with no rows the same
            // parameter carries "notok", so the client tells the cases apart by value.
            if (ds.Tables[0].Rows.Count > 0)
            {

                xmlSend.AddTextParam("list", ds.Tables[0].Rows[0]["MENU_CODE"].ToString());
            }
            else
            {
                xmlSend.AddTextParam("list", "notok");
            }


            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：增加维护人信息
        /// 创建时间：2016-09-07
        /// </summary>

        public void AddMainteTelephone()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            string userName = ajax.GetTextValue("userName");
            string userId = ajax.GetTextValue("userId");
            string deptName = ajax.GetTextValue("deptName");
            string deptId = ajax.GetTextValue("deptId");
            string userTelNo = ajax.GetTextValue("userTelNo");
            string userMessageType = ajax.GetTextValue("userMessageType");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // Six fields go to the insert as text, in the order read, with no checks or defaults
            // here.
            bool operateState = getDictDataBLL.AddMainteTelephone(userName, userId, deptName, deptId, userTelNo, userMessageType);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询维护人信息
        /// 创建时间：2016-09-07
        /// </summary>
        public void GetUserListTelPhone()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            StringBuilder whereSql = new StringBuilder();
            string selUserType = "";//查询角色权限
            if (!string.IsNullOrEmpty(selUserType))
            {
                whereSql.Append(" AND USER_TYPE IN (" + selUserType + ") ");
            }
            DataSet ds = getDictDataBLL.GetUserListTelPhone(whereSql.ToString());

            // JSON text under "list"; needs a non-null DataSet with at least one table.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：更新维护人信息
        /// 创建时间：2016-09-07
        /// </summary>

        public void UpdateMainteTelephone()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            string userId = ajax.GetTextValue("userId");
            string userName = ajax.GetTextValue("userName");
            string deptName = ajax.GetTextValue("deptName");
            string deptId = ajax.GetTextValue("deptId");
            string userTelNo = ajax.GetTextValue("userTelNo");
            string userMessageType = ajax.GetTextValue("userMessageType");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // Key first, then the same fields as the add; the add takes userName before userId,
            // the update userId before userName.
            bool operateState = getDictDataBLL.UpdateMainteTelephone(userId, userName, deptName, deptId, userTelNo, userMessageType);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除维护人信息
        /// 创建时间：2016-09-07
        /// </summary>

        public void DeleteMainteTelephone()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            // The key comes from "userId" and is passed as text to DeleteMainteTelephone.
            string ID = ajax.GetTextValue("userId");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            bool operateState = getDictDataBLL.DeleteMainteTelephone(ID);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：根据科室查询登录主体对于的处理意见
        /// 创建时间：2016-10-26
        /// </summary>
        public void GetProcessingIdeaByDept()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Sent as "deptName" and passed unchanged to the query.
            string deptSubjectivity = ajax.GetTextValue("deptName");
            DataSet ds = getDictDataBLL.GetProcessingIdeaByDept(deptSubjectivity);
            DataTable dt = new DataTable();
            // Same shape as GetFcCardTypeChildSelect: null gives "notok" with an empty list,
            // non-null gives "ok" with the first table, even when it has no rows.
            if (ds != null)
            {
                xmlSend.AddTextParam("result", "ok");
                dt = ds.Tables[0];
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
            }
            xmlSend.AddCollectParam("list", dt);
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询所有处理意见
        /// 创建时间：2016-10-26
        /// </summary>
        public void GetProcessingIdea()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            DataSet ds = getDictDataBLL.GetProcessingIdea();

            // Every processing idea goes out as JSON text under "list", without a flag.
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);

        }
        /// <summary>
        /// 名称：新增或更新处理意见
        /// 创建时间：2016-10-26
        /// </summary>
        public void UpdateProcessingIdea()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            string ideaid = ajax.GetTextValue("ideaid");
            string ideaname = ajax.GetTextValue("ideaname");
            string processideatext = ajax.GetTextValue("processideatext");
            // Both texts are passed as empty strings to either call; the calls take overideatext
            // before viceideatext.
            string viceideatext = "";
            string overideatext = "";
            string usestate = ajax.GetTextValue("usestate");
            string pageType = ajax.GetTextValue("pageType");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Starts true, so a pageType other than "AddData" or "UpdateData" answers "ok" without
            // writing.
            var operateState = true;

            if (pageType == "AddData")
            {
                operateState = getDictDataBLL.AddProcessIdea(ideaid, ideaname, processideatext,
                                                                       overideatext, viceideatext, usestate);
            }
            if (pageType == "UpdateData")
            {
                operateState = getDictDataBLL.UpdateProcessingIdea(ideaid, ideaname, processideatext,
                                                                       overideatext, viceideatext, usestate);
            }

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：删除处理意见
        /// 创建时间：2016-10-26
        /// </summary>
        public void DeleteProcessingIdea()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            string ideaid = ajax.GetTextValue("ideaid");
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // The key comes from "ideaid", as in the add and update.
            bool operateState = getDictDataBLL.DeleteProcessingIdea(ideaid);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：获取定时发送信息查询条件的值
        /// 创建时间：2016-11-08
        /// </summary>
        public void GetSendMessageContent()
        {
             
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            // The BLL method is SendMessageContent; its first table goes out as JSON text under
            // "list".
            DataSet ds = getDictDataBLL.SendMessageContent();

            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：增加消息内容信息
        /// 创建时间：2016-11-08
        /// </summary>
        public void AddMessageContent()
        {

            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string messageName = ajax.GetTextValue("MessageName");
            string messageContent = ajax.GetTextValue("MessageContent");
            string messageType = ajax.GetTextValue("MessageType");

            // Name, content and type go to the insert as text; the BLL supplies any key.
            bool operateState = getDictDataBLL.AddMessageContent(messageName, messageContent, messageType);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：修改消息内容信息
        /// 创建时间：2016-11-08
        /// </summary>
        public void UpdateMessageContent()
        {

            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string sendMessageContentId = ajax.GetTextValue("ID");
            string messageName = ajax.GetTextValue("MessageName");
            string messageContent = ajax.GetTextValue("MessageContent");
            string messageType = ajax.GetTextValue("MessageType");

            // The key from "ID" goes first, followed by the same three fields the add takes.
            bool operateState = getDictDataBLL.UpdateMessageContent(sendMessageContentId, messageName, messageContent, messageType);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：删除消息内容信息
        /// 创建时间：2016-11-08
        /// </summary>
        public void DeleteMessageContent()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string SendMessageContentId = ajax.GetTextValue("ID");
            // Deletion by the key from "ID", passed as text.
            bool operateState = getDictDataBLL.DeleteMessageContent(SendMessageContentId);

            xmlSend.AddTextParam("result", operateState ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：增加不通过原因基础数据
        /// 创建时间：2016-02-23
        /// </summary>
        public void AddUnPassReasonName()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string unPassReasonName = ajax.GetTextValue("UnPassReasonName");
            // Only the reason name is sent; the boolean decides the reply.
            bool adverseinsertok = getDictDataBLL.AddUnPassReasonName(unPassReasonName);

            xmlSend.AddTextParam("result", adverseinsertok ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询不通过原因基础数据
        /// 创建时间：2016-2-23
        /// </summary>
        public void GetUnPassReasonGridList()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            // Same query as GetUnPassReasonSelect, sent here as JSON text without a flag.
            DataSet ds = getDictDataBLL.GetUnPassReasonGridList();

            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：修改不通过原因
        /// 创建时间：2016-2-28
        /// </summary>
        public void UpdateUnPassReasonName()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string unPassReasonId = ajax.GetTextValue("UnPassReasonId");
            string unPassReasonName = ajax.GetTextValue("UnPassReasonName");
            // Id first, then the new name, both as text.
            bool operateState = getDictDataBLL.UpdateUnPassReasonName(unPassReasonId, unPassReasonName);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }

        /// <summary>
        /// 名称：删除不通过原因
        /// 创建时间：2016-02-28
        /// </summary>   
        public void DeleteUnPassReasonName()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string unPassReasonId = ajax.GetTextValue("UnPassReasonId");

            // Deletion keyed by "UnPassReasonId".
            bool operateState = getDictDataBLL.DeleteUnPassReasonName(unPassReasonId);

            xmlSend.AddTextParam("result", operateState == true ? "ok" : "notok");
            xmlSend.Send(response);
        }
        /// <summary>
        /// 名称：查询不通过原因基础数据
        /// 创建时间：2016-03-09
        /// </summary>
        public void GetUnPassReasonSelect()
        {

            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            DataSet ds = getDictDataBLL.GetUnPassReasonGridList();

            // Same emptiness test as the other flag lookups, with == 0 in place of <= 0, which is
            // equivalent for a row count.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
            {
                xmlSend.AddTextParam("result", "0");
                xmlSend.Send(response);
            }
            else
            {
                xmlSend.AddTextParam("result", "1");
                xmlSend.AddCollectParam("list", ds.Tables[0]);
                xmlSend.Send(response);
            }
        }

        /// <summary>
        /// 名称：护理质控报告单打印完成后，修改对应的打印状态
        /// 创建时间：2016-06-07
        /// </summary>
        public void ModifyTableFieldsIsPrinted()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);

            string cardId = ajax.GetTextValue("cardId");//获取打印的报告单主键
            string table = ajax.GetTextValue("table");//打印的报告单的表名称
            string cardName = ajax.GetTextValue("cardName");//打印的报告单的id名称
            // Arguments go in the order cardName, cardId, table, not the order in which they are
            // read.
            bool operateState = getDictDataBLL.ModifyTableFieldsIsPrinted(cardName, cardId, table);
            if (operateState)
            {
                xmlSend.AddTextParam("result", "ok");
                xmlSend.Send(response);
            }
            else
            {
                xmlSend.AddTextParam("result", "notok");
                xmlSend.Send(response);
            }
        }

        /// <summary>
        /// 功能：查询科室的部长
        /// 创建时间：2016-08-24
        /// </summary>
        public void GetDirectorDeptCode()
        {
            ZYUtilTools.ZYXmlAjaxGet ajax = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();

            GetDictDataBLL getDictDataBLL = new GetDictDataBLL(hisDataObj);
            string userDeptCode = "";
            string code = ajax.GetTextValue("UserCode");
            // The BLL returns a string that is sent unchanged as "userDeptCode", with no result
            // flag.
            userDeptCode = getDictDataBLL.GetDirectorDeptCode(code);

            xmlSend.AddTextParam("userDeptCode", userDeptCode);
            xmlSend.Send(response);
        }
    }
}
