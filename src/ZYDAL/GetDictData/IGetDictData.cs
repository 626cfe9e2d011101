/*
 * Declares the contract for maintaining and reading the basic dictionaries, grouped by dictionary.
 * Most groups follow one pattern: a Get that returns a DataSet, an Add, an Update keyed by a
 * decimal id, and a Cancel that takes a string of several ids. Tree-shaped dictionaries read
 * children by an int parentId but write with a decimal parent_id, so callers convert between the
 * two. The later groups cover user and department permissions, SMS recipients, message texts and
 * report-form fields, and most of these pass their ids as strings.
 */
using System.Data;

namespace ZYDAL.GetDictData
{
    /// <summary>
    /// 基础数据字典的维护与查询；作废方法的 strId 为逗号分隔的编号串
    /// </summary>
    public interface IGetDictData
    {
        /// <summary>
        /// Takes two strings, the second named table, and returns a decimal, the same type as the
        /// id parameters of the Update methods.
        /// </summary>
        decimal GetMaxId(string name, string table);

        //医护类型、班次、事发环境状况、导管名称
        DataSet GetProfessionList();
        /// <summary>
        /// Profession entries carry an input code and a full code besides the name. Here and in
        /// most groups, order_no is passed as a string.
        /// </summary>
        bool AddProfessionData(string name, string input_code, string full_code, string order_no);
        bool UpdateProfessionData(decimal id, string name, string input_code, string full_code, string order_no);
        bool CancelProfessionData(string strId);
        bool AddBanCi(string name, string order_no);
        bool UpdateBanCi(decimal id, string name, string order_no);
        DataSet GetBanCi();
        bool CancelBanCi(string strId);
        DataSet GetEventEnrironmentState();
        bool AddEventEnrironmentStateData(string name, string order_no);
        bool UpdateEventEnrironmentStateData(decimal id, string name, string order_no);
        bool CancelEventEnrironmentStateData(string strId);
        DataSet GetCatheterName();
        /// <summary>
        /// CatheterType is passed to both Add and Update, so an entry's catheter type can be
        /// changed after it is added.
        /// </summary>
        bool AddCatheterNameDict(string name, string order_no, string CatheterType);
        bool UpdateCatheterNameDict(decimal id, string name, string order_no, string CatheterType);
        bool CancelCatheterNameDict(string strId);

        //压疮部位、护理管理措施与病人状态、工作年限
        bool AddPressureSite(string SITE_NAME, string SITE_ORDERNO);
        bool UpdatePressureSite(decimal ID, string SITE_NAME, string SITE_ORDERNO);
        DataSet GetPressureSite();
        bool CancelPressureSite(string strId);
        /// <summary>
        /// Type separates the kinds of entries that share this dictionary and is the filter of
        /// GetNursingManagement. UpdateNursing takes no Type, so an entry's type cannot change
        /// through Update.
        /// </summary>
        bool AddNursingManagementDict(string NURSING_NAME, string NURSING_ORDERNO, string Type);
        DataSet GetNursingManagement(string Type);
        bool UpdateNursing(decimal ID, string NURSING_NAME, string NURSING_ORDERNO);
        bool CancelNursingManagement(string strId);
        /// <summary>
        /// Patient-state and work-age entries take their type on both Add and Update.
        /// </summary>
        bool AddPatientState(string PatientStateName, string PatientStateOrderNo, string PatientType);
        bool UpdatePatientState(decimal ID, string PatientStateName, string PatientStateOrderNo, string PatientType);
        bool CancelPatientState(string strId);
        bool AddWorkAgeSelect(string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType);
        bool UpdateWorkAgeSelect(decimal ID, string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType);
        DataSet GetWorkAgeSelect();
        bool CancelWorkAgeSelect(string strId);

        //医务人员职位、院内职位、人员状态、不良事件分类、处理结果、血制品名称
        DataSet GetPersonPosition();
        bool AddPersonPositionData(string name, string order_no);
        bool UpdatePersonPositionData(decimal id, string name, string order_no);
        bool CancelPersonPositionData(string strId);
        /// <summary>
        /// parentId selects the level to list. The write methods take parent_id as a decimal, so
        /// moving an entry to another parent goes through Update.
        /// </summary>
        DataSet GetHospitalPosition(int parentId);
        bool AddHospitalPositionData(string name, decimal parent_id, string order_no);
        bool UpdateHospitalPositionData(decimal id, string name, decimal parent_id, string order_no);
        bool CancelHospitalPositionData(string strId);
        DataSet GetPersonState();
        bool AddPersonStateData(string name, string order_no);
        bool UpdatePersonStateData(decimal id, string name, string order_no);
        bool CancelPersonStateData(string strId);
        DataSet GetAdverseEventDict();
        bool AddAdverseEventDictData(string name, string input_code, string order_no);
        bool UpdateAdverseEventDictData(decimal id, string name, string input_code, string order_no);
        bool CancelAdverseEventDictData(string strId);
        DataSet GetProcessResult();
        /// <summary>
        /// Processing results have only a name: neither Add nor Update takes an order number or
        /// input code.
        /// </summary>
        bool AddProcessResultData(string name);
        bool UpdateProcessResultData(decimal id, string name);
        bool CancelProcessResultData(string strId);
        DataSet GetBloodPreparationNameDict();
        /// <summary>
        /// Add takes only the name, while Update also sets input_code and order_no.
        /// </summary>
        bool AddBloodPreparationNameData(string name);
        bool UpdateBloodPreparationNameData(decimal id, string name, string input_code, string order_no);
        bool CancelBloodPreparationNameData(string strId);

        //事发地点、病人状况、事件级别、事件种类
        DataSet GetEventPlace(int parentId);
        bool AddEventPlaceData(string name, decimal parent_id, string order_no);
        bool UpdateEventPlaceData(decimal id, string name, decimal parent_id, string order_no);
        bool CancelEventPlaceData(string strId);
        DataSet GetEventPatState(int parentId);
        bool AddEventPatStateData(string name, decimal parent_id, string order_no);
        bool UpdateEventPatStateData(decimal id, string name, decimal parent_id, string order_no);
        bool CancelEventPatStateData(string strId);
        DataSet GetAllGrate();
        DataSet GetEventGrate();
        /// <summary>
        /// Takes the parent id as a string, unlike the int parentId of the other tree reads.
        /// </summary>
        DataSet GetChildTextByParentId(string ParentId);
        /// <summary>
        /// Event grades carry a title, content, a remark with its show-remark switch, and a time
        /// limit, all as strings apart from the Update id.
        /// </summary>
        bool AddEventGrateData(string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit);
        bool UpdateEventGrateData(decimal id, string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit);
        bool CancelEventGrateData(string strId);
        DataSet GetEventCase(int parentId);
        bool AddEventCaseData(string name, decimal parent_id, string order_no);
        bool UpdateEventCaseData(decimal id, string name, decimal parent_id, string order_no);
        bool CancelEventCaseData(string strId);

        //事件类型
        DataSet GetEventType(int parentId, string selCardType);
        /// <summary>
        /// Both event-type reads take selCardType along with the parent id, so the listing depends
        /// on the card type as well as the level.
        /// </summary>
        DataSet GetEventTypeParent(int parentId, string selCardType);
        DataSet GetEventTypeCardRoute(string eventTypeId);
        /// <summary>
        /// Add and Update take the card type as selCardTypeHtml, plus the processing department's
        /// name and id and CardRoute. GetEventTypeCardRoute takes an event type id as a string.
        /// </summary>
        bool AddEventTypeData(string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute);
        bool UpdateEventTypeData(decimal id, string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute);
        /// <summary>
        /// Applies one card type and one processing department to all ids in strId at once, with
        /// oldSelCardType passed alongside the new selCardType.
        /// </summary>
        bool UpdateEventTypeDataPL(string strId, string selCardType, string processDeptNameS, string processDeptIdS, string oldSelCardType);
        /// <summary>
        /// Unlike the other Cancel methods, this one also takes a card type.
        /// </summary>
        bool CancelEventTypeData(string strId, string selCardTypeHtml);

        //后勤、行政后勤不良事件类型
        DataSet GetALogisticsAdverseEvent();
        DataSet GetALogisticsEventType(string parent_id);
        DataSet GetALogisticsChildEventType(string parent_id);
        /// <summary>
        /// Logistics entries use string ids, including AlogId on Update, and keep a processing
        /// department's name and id.
        /// </summary>
        bool AddALogisticsAdverseData(string AlogName, string AlogOrderNo, string processDeptName, string processDeptId);
        bool UpdateALogisticsAdverseData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId);
        bool UpdateALogisticsAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS);
        bool CancelALogisticsAdverseData(string strId);
        DataSet GetAdverseEventXzhqEvent();
        /// <summary>
        /// Only Add takes selXzhqParentId, so an entry's parent cannot be changed through Update.
        /// </summary>
        bool AddALogisticsAdverseXzhqData(string AlogName, string selXzhqParentId, string AlogOrderNo, string processDeptName, string processDeptId);
        bool UpdateALogisticsAdverseXzhqData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId);
        bool UpdateALogisticsXzhqAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS);
        bool CancelALogisticsXzhqAdverseData(string strId);

        //通用基础字典
        DataSet GetDataDictionaryCodeSelect();
        DataSet GetBasisDictAuto(int parentId, string dictionaryName);
        DataSet GetBasisDictAutoParent(int parentId);
        /// <summary>
        /// The overloads differ by arity. The five-argument form adds Did and FPname to Id, name
        /// and Pname, and AddBasisDictDataChild adds SP instead.
        /// </summary>
        bool AddBasisDictData(string Did, string Id, string Name, string Pname, string FPname);
        bool AddBasisDictData(string Id, string name, string Pname);
        bool AddBasisDictDataChild(string Id, string name, string Pname, string SP);
        bool UpdateBasisDictData(string Id, string name, string Pname);
        bool CancelBasisDictData(string strId);

        //用户权限、科室主任关联科室、人员查询
        DataSet GetUserPermission(string userNameAndCode);
        /// <summary>
        /// Add takes HOSPITALID and the charge-nurse and charge-department fields. The first
        /// OperateUserPermission overload takes those charge fields without HOSPITALID, and the
        /// second replaces them with oldPermissionID.
        /// </summary>
        bool AddDataUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string HOSPITALID, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT);
        bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT);
        bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string oldPermissionID);
        /// <summary>
        /// DeleteUserPermission takes only the user. DeleteUserPermissionS takes the user and one
        /// permission id.
        /// </summary>
        bool DeleteUserPermission(string userId);
        bool DeleteUserPermissionS(string userId, string permissionId);
        /// <summary>
        /// Returns the code as a single string rather than a DataSet.
        /// </summary>
        string GetDirectorDeptCode(string UserCode);
        DataSet GetPeopleInformation(string deptName);

        //牵头科室、科室菜单权限、短信接收人
        DataSet GetHeadDeptmentData();
        /// <summary>
        /// Here orderNo is a decimal, unlike the string order numbers elsewhere. Cancel and Exist
        /// key on deptCode alone.
        /// </summary>
        bool AddHeadDeptment(string deptCode, string deptName, string inputCode, decimal orderNo);
        bool CancelHeadDeptment(string deptCode);
        bool ExistHeadDeptment(string deptCode);
        /// <summary>
        /// The menus for a department arrive as one string, str_menu_id. JudgeExist takes the same
        /// LoginDeptId and returns a DataSet.
        /// </summary>
        bool InsertDeptPermList(string LoginDeptId, string str_menu_id);
        bool DeleteDeptPermList(string LoginDeptId);
        DataSet JudgeExist(string LoginDeptId);
        bool AddMainteTelephone(string userName, string userId, string deptName, string deptId, string userTelNo, string userMessageType);
        DataSet GetUserListTelPhone(string strSql);
        /// <summary>
        /// Update puts userId first, whereas Add puts userName first; both carry userMessageType.
        /// </summary>
        bool UpdateMainteTelephone(string userId, string userName, string deptName, string deptId, string userTelNo, string userMessageType);
        bool DeleteMainteTelephone(string userId);

        //不良事件定义、消息内容、不通过原因、传染病追踪
        DataSet GetAdverseEventDefind(string AdverseEventType);
        DataSet GetAdverseEventGridList();
        bool UpdateAdverseEventName(string AdverseEventId, string AdverseEventName);
        bool DeleteAdverseEventName(string AdverseEventId);
        DataSet SendMessageContent();
        bool AddMessageContent(string MessageName, string MessageContent, string MessageType);
        bool UpdateMessageContent(string ID, string MessageName, string MessageContent, string MessageType);
        bool DeleteMessageContent(string ID);
        bool AddUnPassReasonName(string UnPassReasonName);
        DataSet GetUnPassReasonGridList();
        bool UpdateUnPassReasonName(string UnPassReasonId, string UnPassReasonName);
        bool DeleteUnPassReasonName(string UnPassReasonId);
        DataSet GetDictExposedTrace();
        /// <summary>
        /// Exposure-trace entries use the parameter name ideaid for their key. DiseaseType,
        /// ContactDays and ShowTabs are all strings.
        /// </summary>
        bool AddDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs);
        bool UpdateDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs);
        bool DeleteDictExposedTrace(string ideaid);

        //护理质控报告单自定义字段、打印标志、首页卡片、数据库表列、卡片子类别
        bool AddFieldInformation(decimal Id, string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength);
        bool UpdateFieldInformation(string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength, string FieldId);
        bool DeleteFieldInformation(string Id);
        DataSet GetFieldInformationList();
        DataSet GetNurseEventField(int ParentId, string pageName);
        bool ModifyTableFieldsIsPrinted(string cardName, string cardId, string table);
        /// <summary>
        /// Takes the checked ids as an array instead of the comma-separated string the Cancel
        /// methods use.
        /// </summary>
        bool SaveFirstPageDisplayCardOrder(string[] checkId);
        DataSet SearchDataForDataBase();
        /// <summary>
        /// Takes the card type as a string and returns its child categories as a DataSet.
        /// </summary>
        DataSet GetFcCardTypeChildGridList(string FcCardType);
    }
}
