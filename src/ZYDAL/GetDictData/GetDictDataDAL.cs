/*
 * Maintains the basic lookup dictionaries, such as staff types, shifts, event environment states,
 * catheter names, pressure sites, positions and blood products. Each has its own table, except
 * nursing measures and patient states, which share one table told apart by TYPE. The dictionaries
 * follow one pattern: a read returning rows with FLAG_INVALID = 0, an insert that leaves the id to
 * the database, an update by decimal id, and a cancel that marks rows invalid through CancelByIds
 * instead of deleting them. Blank order numbers become null through Num, which the permission and
 * maintenance methods also use.
 */
using System;
using System.Data;
using ZYHISDAL;

namespace ZYDAL.GetDictData
{
    /// <summary>
    /// 基础数据字典：医护类型、班次、事发环境状况、导管名称、压疮部位、护理管理措施、工作年限、职位、人员状态、处理结果、血制品
    /// </summary>
    public partial class GetDictDataDAL : AbstractDAL, IGetDictData
    {
        /// <summary>
        /// 数字参数：空串为null
        /// </summary>
        private static object Num(string value)
        {
            // Blank or null gives null, so the column is stored as a database null. Any other text
            // is parsed by Convert.ToDecimal under the current culture, so "12" gives 12 and "abc"
            // throws FormatException.
            return string.IsNullOrEmpty(value) ? null : (object)Convert.ToDecimal(value);
        }

        /// <summary>
        /// 作废：strId 为逗号分隔的编号串
        /// </summary>
        private bool CancelByIds(string table, string idColumn, string strId)
        {
            // Wrapping both the id list and each row's id in commas makes only whole ids match.
            // With strId "3,15" the list becomes ",3,15,", so id 15 finds ",15," while id 1 does
            // not, because ",1," is absent. Spaces count as characters, so "3, 15" flags only 3.
            // True when at least one row was flagged, including rows that were already invalid.
            return ExecuteSql("UPDATE " + table + " SET FLAG_INVALID = 1 WHERE instr(',' || :ids || ',', ',' || " + idColumn + " || ',') > 0", P("ids", strId)) > 0;
        }

        public decimal GetMaxId(string name, string table)
        {
            // Column and table names are placed into the SQL text. COALESCE makes an empty table
            // return 0 instead of null, so adding 1 to the result gives 1 for the first row.
            return Convert.ToDecimal(GetSingle("SELECT COALESCE(MAX(" + name + "), 0) FROM " + table));
        }

        public DataSet GetProfessionList()
        {
            // Cancelled entries, with FLAG_INVALID = 1, are hidden; every dictionary read in this
            // class applies the same filter.
            return Query("SELECT * FROM PROFESSION_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddProfessionData(string name, string input_code, string full_code, string order_no)
        {
            // FLAG_INVALID is not written, so whether the new row appears in GetProfessionList
            // depends on that column's default.
            return ExecuteSql("INSERT INTO PROFESSION_DICT (PROFESSION_NAME, INPUT_CODE, FULL_CODE, ORDER_NO) VALUES (:name, :input_code, :full_code, :order_no)",
                P("name", name), P("input_code", input_code), P("full_code", full_code), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateProfessionData(decimal id, string name, string input_code, string full_code, string order_no)
        {
            // A blank order_no clears ORDER_NO to null; false when no row has that id.
            return ExecuteSql("UPDATE PROFESSION_DICT SET PROFESSION_NAME = :name, INPUT_CODE = :input_code, FULL_CODE = :full_code, ORDER_NO = :order_no WHERE PROFESSION_ID = :id",
                P("name", name), P("input_code", input_code), P("full_code", full_code), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelProfessionData(string strId)
        {
            // Soft delete: the rows stay in the table with FLAG_INVALID set to 1, which
            // GetProfessionList then filters out.
            return CancelByIds("PROFESSION_DICT", "PROFESSION_ID", strId);
        }

        public bool AddBanCi(string name, string order_no)
        {
            return ExecuteSql("INSERT INTO BANCI_DICT (BANCI_NAME, ORDER_NO) VALUES (:name, :order_no)", P("name", name), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateBanCi(decimal id, string name, string order_no)
        {
            return ExecuteSql("UPDATE BANCI_DICT SET BANCI_NAME = :name, ORDER_NO = :order_no WHERE BANCI_ID = :id", P("name", name), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public DataSet GetBanCi()
        {
            return Query("SELECT * FROM BANCI_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool CancelBanCi(string strId)
        {
            return CancelByIds("BANCI_DICT", "BANCI_ID", strId);
        }

        public DataSet GetEventEnrironmentState()
        {
            return Query("SELECT * FROM EVENT_ENVIRONMENT_STATE_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddEventEnrironmentStateData(string name, string order_no)
        {
            return ExecuteSql("INSERT INTO EVENT_ENVIRONMENT_STATE_DICT (STATE_NAME, ORDER_NO) VALUES (:name, :order_no)", P("name", name), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateEventEnrironmentStateData(decimal id, string name, string order_no)
        {
            return ExecuteSql("UPDATE EVENT_ENVIRONMENT_STATE_DICT SET STATE_NAME = :name, ORDER_NO = :order_no WHERE STATE_ID = :id", P("name", name), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelEventEnrironmentStateData(string strId)
        {
            return CancelByIds("EVENT_ENVIRONMENT_STATE_DICT", "STATE_ID", strId);
        }

        public DataSet GetCatheterName()
        {
            return Query("SELECT * FROM CATHETER_NAME_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddCatheterNameDict(string name, string order_no, string CatheterType)
        {
            // CATHETER_TYPE is stored as the given text, not through Num.
            return ExecuteSql("INSERT INTO CATHETER_NAME_DICT (CATHETER_NAME, ORDER_NO, CATHETER_TYPE) VALUES (:name, :order_no, :type)",
                P("name", name), P("order_no", Num(order_no)), P("type", CatheterType)) > 0;
        }

        public bool UpdateCatheterNameDict(decimal id, string name, string order_no, string CatheterType)
        {
            return ExecuteSql("UPDATE CATHETER_NAME_DICT SET CATHETER_NAME = :name, ORDER_NO = :order_no, CATHETER_TYPE = :type WHERE CATHETER_ID = :id",
                P("name", name), P("order_no", Num(order_no)), P("type", CatheterType), P("id", id)) > 0;
        }

        public bool CancelCatheterNameDict(string strId)
        {
            return CancelByIds("CATHETER_NAME_DICT", "CATHETER_ID", strId);
        }

        public bool AddPressureSite(string SITE_NAME, string SITE_ORDERNO)
        {
            // This table keeps its ordering in SITE_ORDERNO, which GetPressureSite sorts by.
            return ExecuteSql("INSERT INTO PRESSURE_SITE_DICT (SITE_NAME, SITE_ORDERNO) VALUES (:name, :order_no)", P("name", SITE_NAME), P("order_no", Num(SITE_ORDERNO))) > 0;
        }

        public bool UpdatePressureSite(decimal ID, string SITE_NAME, string SITE_ORDERNO)
        {
            return ExecuteSql("UPDATE PRESSURE_SITE_DICT SET SITE_NAME = :name, SITE_ORDERNO = :order_no WHERE SITE_ID = :id", P("name", SITE_NAME), P("order_no", Num(SITE_ORDERNO)), P("id", ID)) > 0;
        }

        public DataSet GetPressureSite()
        {
            return Query("SELECT * FROM PRESSURE_SITE_DICT WHERE FLAG_INVALID = 0 ORDER BY SITE_ORDERNO");
        }

        public bool CancelPressureSite(string strId)
        {
            return CancelByIds("PRESSURE_SITE_DICT", "SITE_ID", strId);
        }

        public bool AddNursingManagementDict(string NURSING_NAME, string NURSING_ORDERNO, string Type)
        {
            // TYPE separates groups within NURSING_MANAGEMENT_DICT, and AddPatientState also
            // writes through this method, so patient states are rows of this table.
            return ExecuteSql("INSERT INTO NURSING_MANAGEMENT_DICT (NURSING_NAME, NURSING_ORDERNO, TYPE) VALUES (:name, :order_no, :type)",
                P("name", NURSING_NAME), P("order_no", Num(NURSING_ORDERNO)), P("type", Type)) > 0;
        }

        public DataSet GetNursingManagement(string Type)
        {
            // Only rows of the requested TYPE come back, so nursing measures and patient states
            // are read by passing different type values.
            return Query("SELECT * FROM NURSING_MANAGEMENT_DICT WHERE FLAG_INVALID = 0 AND TYPE = :type ORDER BY NURSING_ORDERNO", P("type", Type));
        }

        public bool UpdateNursing(decimal ID, string NURSING_NAME, string NURSING_ORDERNO)
        {
            // TYPE is not changed here, whereas UpdatePatientState rewrites it as well.
            return ExecuteSql("UPDATE NURSING_MANAGEMENT_DICT SET NURSING_NAME = :name, NURSING_ORDERNO = :order_no WHERE NURSING_ID = :id",
                P("name", NURSING_NAME), P("order_no", Num(NURSING_ORDERNO)), P("id", ID)) > 0;
        }

        public bool CancelNursingManagement(string strId)
        {
            return CancelByIds("NURSING_MANAGEMENT_DICT", "NURSING_ID", strId);
        }

        public bool AddPatientState(string PatientStateName, string PatientStateOrderNo, string PatientType)
        {
            // Patient states have no table of their own; PatientType is stored in the TYPE column.
            return AddNursingManagementDict(PatientStateName, PatientStateOrderNo, PatientType);
        }

        public bool UpdatePatientState(decimal ID, string PatientStateName, string PatientStateOrderNo, string PatientType)
        {
            return ExecuteSql("UPDATE NURSING_MANAGEMENT_DICT SET NURSING_NAME = :name, NURSING_ORDERNO = :order_no, TYPE = :type WHERE NURSING_ID = :id",
                P("name", PatientStateName), P("order_no", Num(PatientStateOrderNo)), P("type", PatientType), P("id", ID)) > 0;
        }

        public bool CancelPatientState(string strId)
        {
            // Same effect as CancelNursingManagement, since both target the same table and key
            // column.
            return CancelByIds("NURSING_MANAGEMENT_DICT", "NURSING_ID", strId);
        }

        public bool AddWorkAgeSelect(string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType)
        {
            return ExecuteSql("INSERT INTO WORK_AGE_DICT (WORK_AGE_NAME, WORK_AGE_ORDERNO, WORK_AGE_TYPE) VALUES (:name, :order_no, :type)",
                P("name", WorkAgeName), P("order_no", Num(WorkAgeOrderNo)), P("type", WorkAgeType)) > 0;
        }

        public bool UpdateWorkAgeSelect(decimal ID, string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType)
        {
            return ExecuteSql("UPDATE WORK_AGE_DICT SET WORK_AGE_NAME = :name, WORK_AGE_ORDERNO = :order_no, WORK_AGE_TYPE = :type WHERE WORK_AGE_ID = :id",
                P("name", WorkAgeName), P("order_no", Num(WorkAgeOrderNo)), P("type", WorkAgeType), P("id", ID)) > 0;
        }

        public DataSet GetWorkAgeSelect()
        {
            return Query("SELECT * FROM WORK_AGE_DICT WHERE FLAG_INVALID = 0 ORDER BY WORK_AGE_ORDERNO");
        }

        public bool CancelWorkAgeSelect(string strId)
        {
            return CancelByIds("WORK_AGE_DICT", "WORK_AGE_ID", strId);
        }

        public DataSet GetPersonPosition()
        {
            return Query("SELECT * FROM PERSON_POSITION_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddPersonPositionData(string name, string order_no)
        {
            return ExecuteSql("INSERT INTO PERSON_POSITION_DICT (POSITION_NAME, ORDER_NO) VALUES (:name, :order_no)", P("name", name), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdatePersonPositionData(decimal id, string name, string order_no)
        {
            return ExecuteSql("UPDATE PERSON_POSITION_DICT SET POSITION_NAME = :name, ORDER_NO = :order_no WHERE POSITION_ID = :id", P("name", name), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelPersonPositionData(string strId)
        {
            return CancelByIds("PERSON_POSITION_DICT", "POSITION_ID", strId);
        }

        public DataSet GetHospitalPosition(int parentId)
        {
            // A parentId of -1 returns every active entry. Any other value, such as 0, returns
            // only entries whose PARENT_ID equals it.
            return Query("SELECT * FROM HOSPITAL_PROFESSION_DICT WHERE FLAG_INVALID = 0 AND (:pid = -1 OR PARENT_ID = :pid) ORDER BY ORDER_NO", P("pid", parentId));
        }

        public bool AddHospitalPositionData(string name, decimal parent_id, string order_no)
        {
            // PARENT_ID is a decimal bound directly, so it can never be stored as null from here.
            return ExecuteSql("INSERT INTO HOSPITAL_PROFESSION_DICT (HOSPITAL_PROFESSION_NAME, PARENT_ID, ORDER_NO) VALUES (:name, :pid, :order_no)",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateHospitalPositionData(decimal id, string name, decimal parent_id, string order_no)
        {
            return ExecuteSql("UPDATE HOSPITAL_PROFESSION_DICT SET HOSPITAL_PROFESSION_NAME = :name, PARENT_ID = :pid, ORDER_NO = :order_no WHERE HOSPITAL_PROFESSION_ID = :id",
                P("name", name), P("pid", parent_id), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelHospitalPositionData(string strId)
        {
            return CancelByIds("HOSPITAL_PROFESSION_DICT", "HOSPITAL_PROFESSION_ID", strId);
        }

        public DataSet GetPersonState()
        {
            return Query("SELECT * FROM PERSON_STATE_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddPersonStateData(string name, string order_no)
        {
            return ExecuteSql("INSERT INTO PERSON_STATE_DICT (PERSON_STATE_NAME, ORDER_NO) VALUES (:name, :order_no)", P("name", name), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdatePersonStateData(decimal id, string name, string order_no)
        {
            return ExecuteSql("UPDATE PERSON_STATE_DICT SET PERSON_STATE_NAME = :name, ORDER_NO = :order_no WHERE PERSON_STATE_ID = :id", P("name", name), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelPersonStateData(string strId)
        {
            return CancelByIds("PERSON_STATE_DICT", "PERSON_STATE_ID", strId);
        }

        public DataSet GetAdverseEventDict()
        {
            return Query("SELECT * FROM ADVERSE_EVENT_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddAdverseEventDictData(string name, string input_code, string order_no)
        {
            return ExecuteSql("INSERT INTO ADVERSE_EVENT_DICT (ADVERSE_EVENT_NAME, INPUT_CODE, ORDER_NO) VALUES (:name, :input_code, :order_no)",
                P("name", name), P("input_code", input_code), P("order_no", Num(order_no))) > 0;
        }

        public bool UpdateAdverseEventDictData(decimal id, string name, string input_code, string order_no)
        {
            return ExecuteSql("UPDATE ADVERSE_EVENT_DICT SET ADVERSE_EVENT_NAME = :name, INPUT_CODE = :input_code, ORDER_NO = :order_no WHERE ADVERSE_EVENT_ID = :id",
                P("name", name), P("input_code", input_code), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelAdverseEventDictData(string strId)
        {
            return CancelByIds("ADVERSE_EVENT_DICT", "ADVERSE_EVENT_ID", strId);
        }

        public DataSet GetProcessResult()
        {
            // This dictionary is listed by RESULT_ID rather than by an order column.
            return Query("SELECT * FROM PROCESS_RESULT_DICT WHERE FLAG_INVALID = 0 ORDER BY RESULT_ID");
        }

        public bool AddProcessResultData(string name)
        {
            return ExecuteSql("INSERT INTO PROCESS_RESULT_DICT (RESULT_NAME) VALUES (:name)", P("name", name)) > 0;
        }

        public bool UpdateProcessResultData(decimal id, string name)
        {
            return ExecuteSql("UPDATE PROCESS_RESULT_DICT SET RESULT_NAME = :name WHERE RESULT_ID = :id", P("name", name), P("id", id)) > 0;
        }

        public bool CancelProcessResultData(string strId)
        {
            return CancelByIds("PROCESS_RESULT_DICT", "RESULT_ID", strId);
        }

        public DataSet GetBloodPreparationNameDict()
        {
            return Query("SELECT * FROM BLOOD_PREPARATION_NAME_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool AddBloodPreparationNameData(string name)
        {
            // Only the name is inserted; input code and order number are set afterwards through
            // UpdateBloodPreparationNameData.
            return ExecuteSql("INSERT INTO BLOOD_PREPARATION_NAME_DICT (BLOOD_NAME) VALUES (:name)", P("name", name)) > 0;
        }

        public bool UpdateBloodPreparationNameData(decimal id, string name, string input_code, string order_no)
        {
            // Unlike the insert, the update also writes INPUT_CODE and ORDER_NO, and a blank
            // order_no clears ORDER_NO to null.
            return ExecuteSql("UPDATE BLOOD_PREPARATION_NAME_DICT SET BLOOD_NAME = :name, INPUT_CODE = :input_code, ORDER_NO = :order_no WHERE BLOOD_ID = :id",
                P("name", name), P("input_code", input_code), P("order_no", Num(order_no)), P("id", id)) > 0;
        }

        public bool CancelBloodPreparationNameData(string strId)
        {
            return CancelByIds("BLOOD_PREPARATION_NAME_DICT", "BLOOD_ID", strId);
        }
    }
}
