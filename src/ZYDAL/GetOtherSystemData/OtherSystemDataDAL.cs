/*
 * Reads patient, registration, diagnosis, operation, device, drug, department and staff data from
 * tables in the HIS schema. It also copies departments, staff and pressure-injury records into
 * this system's own tables. The patient queries share the column lists InPatientSql and
 * OutPatientSql, and each caller completes them with its own FROM or WHERE text. Pressure-injury
 * records are pulled per table: the local maximum ID goes into the matching Get…ByMoveNurse, and
 * the returned table into the matching Update…ByMoveNurse. A new staff member gets a SYSTEM_USER
 * row only if their department is already local, so UpdateHisDeptList must run before
 * UpdateUserInfoFromHIS.
 */
using System;
using System.Data;
using System.Linq;
using ZYHISDAL;

namespace ZYDAL.GetOtherSystemData
{
    /// <summary>
    /// 其他系统（HIS、移动护理）的数据：读 HIS 模式下的表，科室、人员、压疮记录同步到本系统
    /// </summary>
    public interface IOtherSystemData
    {
        DataSet LoadingOutPatientsInFo(string registerId, string outPatId, string userSysId);
        DataSet LoadingInPatientsInFo(string inPatId, string patInHosId, string patInHosCode);
        DataSet GetPatInFoByPatInHosCode(string patInHosCode);
        DataSet GetPatInFoByOutPatCode(string outPatCode);
        DataSet GetICDListByInputCode(string inputCode);
        DataSet GetICDListByInputCode(string inputCode, string validFlag);
        DataSet GetHisDeptList();
        bool UpdateHisDeptList();
        DataSet GetUserInfoList();
        DataTable GetOAUserList();
        bool UpdateUserInfoFromHIS(string strSql);
        string GetMaxIdByMoveNurse();
        DataTable GetPressureSkinInjuryDataByMoveNurse(string maxId);
        string GetChildMaxIdByMoveNurse();
        DataTable GetChildPressureSkinInjuryDataByMoveNurse(string childMaxId);
        bool UpdatePressureSkinInjuryDataByMoveNurse(DataTable dt);
        bool UpdatePressureSkinInjuryChildDataByMoveNurse(DataTable dt);
        DataSet GetMedicalApparatus(string inputCode);
        DataSet GetMedicalApparatus(string inputCode, string validFlag);
        DataSet GetDrugNameDictList(string inputCode, string patCode);
        DataTable GetOutPatCount(string strWhere);
        string GetPatOutHosCount(string strWhere);
    }

    public class OtherSystemDataDAL : AbstractDAL, IOtherSystemData
    {
        /// <summary>
        /// The text ends in WHERE, so every caller appends a bare condition. PAT_AGE is the whole
        /// years that age() gives from the birthday to now, so a patient one day short of a 30th
        /// birthday shows 29.
        /// </summary>
        private const string InPatientSql = "SELECT H.PAT_IN_HOS_ID, H.PAT_IN_HOS_CODE, H.OUT_PAT_ID, P.OUT_PAT_CODE, P.PAT_NAME, P.PAT_SEX, P.PAT_BIRTHDAY,"
            + " EXTRACT(YEAR FROM age(P.PAT_BIRTHDAY)) AS PAT_AGE, P.ID_CARD, P.PHONE, P.ADDRESS, H.DEPT_ID, H.DEPT_NAME, H.BED_NO, H.IN_HOS_DATE, H.OUT_HOS_DATE, H.DIAGNOSE"
            + " FROM HIS.PAT_IN_HOSPITAL H JOIN HIS.PATIENT P ON P.OUT_PAT_ID = H.OUT_PAT_ID WHERE ";
        /// <summary>
        /// There is no FROM clause, so a caller may first append more columns, each starting with a
        /// comma, and then supply a FROM that defines aliases P and R.
        /// </summary>
        private const string OutPatientSql = "SELECT P.OUT_PAT_ID, P.OUT_PAT_CODE, P.PAT_NAME, P.PAT_SEX, P.PAT_BIRTHDAY, EXTRACT(YEAR FROM age(P.PAT_BIRTHDAY)) AS PAT_AGE,"
            + " P.ID_CARD, P.PHONE, P.ADDRESS, R.REGISTER_ID, R.DEPT_ID, R.DEPT_NAME, R.DOCTOR_NAME, R.REGISTER_DATE, R.DIAGNOSE";
        //新同步的人员为普通用户（权限1）
        private const int NewUserRoleId = 1;

        /// <summary>
        /// 门诊挂号病人信息，带上报人（当前用户）的姓名、科室
        /// </summary>
        public DataSet LoadingOutPatientsInFo(string registerId, string outPatId, string userSysId)
        {
            // The user join is a LEFT join keyed only on userSysId. Every row therefore carries
            // the same reporter columns, which are null when no such user exists, and the patient
            // row is still returned. An empty outPatId makes the first half of the OR true and
            // drops the patient filter.
            return Query(OutPatientSql + ", U.USERNAME AS REPORT_USER_NAME, U.DEPTID AS REPORT_DEPT_ID, U.DEPTNAME AS REPORT_DEPT_NAME"
                + " FROM HIS.REGISTER R JOIN HIS.PATIENT P ON P.OUT_PAT_ID = R.OUT_PAT_ID LEFT JOIN VIEW_SYSTEM_USER U ON U.USERSYSID = :userSysId"
                + " WHERE R.REGISTER_ID = :registerId AND (:outPatId = '' OR R.OUT_PAT_ID = :outPatId)",
                P("registerId", registerId), P("outPatId", outPatId), P("userSysId", userSysId));
        }

        /// <summary>
        /// 住院病人信息：按住院ID或住院号，给了病人ID时还须相符
        /// </summary>
        public DataSet LoadingInPatientsInFo(string inPatId, string patInHosId, string patInHosCode)
        {
            // A stay matches on either the in-hospital ID or the in-hospital code. With an empty
            // inPatId, a stay from any patient that matches either value is returned.
            return Query(InPatientSql + "(H.PAT_IN_HOS_ID = :patInHosId OR H.PAT_IN_HOS_CODE = :patInHosCode) AND (:inPatId = '' OR H.OUT_PAT_ID = :inPatId)",
                P("inPatId", inPatId), P("patInHosId", patInHosId), P("patInHosCode", patInHosCode));
        }

        /// <summary>
        /// 按住院号取病人住院信息，最近一次住院在前
        /// </summary>
        public DataSet GetPatInFoByPatInHosCode(string patInHosCode)
        {
            return Query(InPatientSql + "H.PAT_IN_HOS_CODE = :code ORDER BY H.IN_HOS_DATE DESC", P("code", patInHosCode));
        }

        /// <summary>
        /// 按门诊号取病人信息及挂号，最近一次挂号在前
        /// </summary>
        public DataSet GetPatInFoByOutPatCode(string outPatCode)
        {
            // The LEFT JOIN keeps a patient with no registration as one row with null registration
            // columns. A patient with several registrations yields one row per registration.
            return Query(OutPatientSql + " FROM HIS.PATIENT P LEFT JOIN HIS.REGISTER R ON R.OUT_PAT_ID = P.OUT_PAT_ID"
                + " WHERE P.OUT_PAT_CODE = :code ORDER BY R.REGISTER_DATE DESC", P("code", outPatCode));
        }

        /// <summary>
        /// 诊断（ICD）下拉：名称在第一列
        /// </summary>
        public DataSet GetICDListByInputCode(string inputCode)
        {
            // INPUT_CODE is matched as an upper-cased prefix, and ICD_NAME as the prefix exactly
            // as typed, so "gm" matches an input code beginning "GM". An empty inputCode becomes
            // the pattern '%', which lists every row whose INPUT_CODE or ICD_NAME is not null.
            return Query("SELECT ICD_NAME, ICD_CODE FROM HIS.ICD_DICT WHERE INPUT_CODE LIKE upper(:code) || '%' OR ICD_NAME LIKE :code || '%' ORDER BY ICD_CODE",
                P("code", inputCode));
        }

        /// <summary>
        /// 诊断名称选择：只取有效标志为 validFlag 的
        /// </summary>
        public DataSet GetICDListByInputCode(string inputCode, string validFlag)
        {
            // Uses the same prefix rules as the overload above. The parentheses make the
            // VALID_FLAG test apply to both prefix matches, and ICD_CODE comes first in the
            // result.
            return Query("SELECT ICD_CODE, ICD_NAME FROM HIS.ICD_DICT WHERE (INPUT_CODE LIKE upper(:code) || '%' OR ICD_NAME LIKE :code || '%') AND VALID_FLAG = :flag ORDER BY ICD_CODE",
                P("code", inputCode), P("flag", validFlag));
        }

        public DataSet GetHisDeptList()
        {
            return Query("SELECT DEPT_ID, DEPT_NAME, INPUT_CODE, DEPT_CLASS_ID FROM HIS.DEPT_DICT ORDER BY DEPT_ID");
        }

        /// <summary>
        /// HIS 科室中本系统还没有的，加到当前医院的科室表
        /// </summary>
        public bool UpdateHisDeptList()
        {
            // Inserts only department IDs that are absent from DEPARTMENT, whatever their
            // hospital; existing departments keep their names and codes. The insert's result is
            // not checked, so a run that adds nothing also returns true.
            ExecuteSql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, INPUT_CODE, DEPT_CLASS_ID) SELECT H.DEPT_ID, H.DEPT_NAME, :hospitalId, H.INPUT_CODE, H.DEPT_CLASS_ID"
                + " FROM HIS.DEPT_DICT H WHERE NOT EXISTS (SELECT 1 FROM DEPARTMENT D WHERE D.DEPTID = H.DEPT_ID)", P("hospitalId", HisDataObj.HospitalId));
            return true;
        }

        public DataSet GetUserInfoList()
        {
            return Query("SELECT S.USER_CODE, S.USER_ID, S.USER_NAME, S.USER_SYS_ID, S.INPUT_CODE, S.DEPT_ID, D.DEPT_NAME, S.SORTID"
                + " FROM HIS.STAFF_DICT S LEFT JOIN HIS.DEPT_DICT D ON D.DEPT_ID = S.DEPT_ID ORDER BY S.SORTID, S.USER_SYS_ID");
        }

        public DataTable GetOAUserList()
        {
            // Returns the same columns, in the same order, as GetUserInfoList, taken out of its
            // DataSet.
            return GetUserInfoList().Tables[0];
        }

        /// <summary>
        /// 把 strSql 给出的HIS人员（每行一个 SELECT）中新的加到用户表、系统用户表；科室须已有
        /// </summary>
        public bool UpdateUserInfoFromHIS(string strSql)
        {
            // Null or empty input runs no SQL and returns true.
            if (string.IsNullOrEmpty(strSql))
            {
                return true;
            }
            // strSql becomes the derived table T. It must therefore be one query with columns
            // named USER_ID, USER_CODE, USER_NAME, INPUT_CODE, USER_SYS_ID and DEPT_ID.
            string rows = " FROM (" + strSql + ") T WHERE ";
            // A staff member is skipped when either their user ID or their user code is already in
            // USERS. DISTINCT collapses rows that are identical.
            ExecuteSql("INSERT INTO USERS (USERID, USERCODE, USERNAME, INPUT_CODE) SELECT DISTINCT T.USER_ID, T.USER_CODE, T.USER_NAME, T.INPUT_CODE" + rows
                + "NOT EXISTS (SELECT 1 FROM USERS U WHERE U.USERID = T.USER_ID OR U.USERCODE = T.USER_CODE)");
            // This insert must follow the USERS insert, because it keeps only rows whose user now
            // exists in USERS. A row whose DEPT_ID is not in DEPARTMENT gets a USERS row but no
            // SYSTEM_USER row.
            ExecuteSql("INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) SELECT T.USER_SYS_ID, T.USER_ID, T.DEPT_ID, :roleId" + rows
                + "NOT EXISTS (SELECT 1 FROM SYSTEM_USER S WHERE S.USERSYSID = T.USER_SYS_ID)"
                + " AND EXISTS (SELECT 1 FROM USERS U WHERE U.USERID = T.USER_ID) AND EXISTS (SELECT 1 FROM DEPARTMENT D WHERE D.DEPTID = T.DEPT_ID)",
                P("roleId", NewUserRoleId));
            return true;
        }

        public string GetMaxIdByMoveNurse()
        {
            // coalesce yields 0 for an empty table, so the first pull fetches every source row
            // with a positive ID.
            return GetSingle("SELECT coalesce(max(ID), 0) FROM BADSKIN_RECORDSHEET").ToString();
        }

        /// <summary>
        /// 移动护理中ID大于 maxId 的压疮记录
        /// </summary>
        public DataTable GetPressureSkinInjuryDataByMoveNurse(string maxId)
        {
            // maxId is converted back to decimal, so a value that is not numeric throws before any
            // query runs. SELECT * includes the source ID and InsertRows copies every column, so
            // the next max-ID call returns the last copied ID. Rows already copied are then not
            // fetched again.
            return Query("SELECT * FROM HIS.NURSE_PRESSURE WHERE ID > :maxId ORDER BY ID", P("maxId", Convert.ToDecimal(maxId))).Tables[0];
        }

        public string GetChildMaxIdByMoveNurse()
        {
            return GetSingle("SELECT coalesce(max(ID), 0) FROM BADSKIN_RECORDSHEET_CHILD").ToString();
        }

        public DataTable GetChildPressureSkinInjuryDataByMoveNurse(string childMaxId)
        {
            // Same pull by highest ID as for the parent records, but against the child tables.
            return Query("SELECT * FROM HIS.NURSE_PRESSURE_CHILD WHERE ID > :maxId ORDER BY ID", P("maxId", Convert.ToDecimal(childMaxId))).Tables[0];
        }

        public bool UpdatePressureSkinInjuryDataByMoveNurse(DataTable dt)
        {
            return InsertRows("BADSKIN_RECORDSHEET", dt);
        }

        public bool UpdatePressureSkinInjuryChildDataByMoveNurse(DataTable dt)
        {
            return InsertRows("BADSKIN_RECORDSHEET_CHILD", dt);
        }

        /// <summary>
        /// 逐行插入，列同 dt 的列
        /// </summary>
        private bool InsertRows(string table, DataTable dt)
        {
            // Column names come from dt, so the target table needs columns with the same names.
            // For columns ID and PAT_NAME, the statement becomes INSERT INTO table (ID, PAT_NAME)
            // VALUES (:id, :pat_name).
            DataColumn[] columns = dt.Columns.Cast<DataColumn>().ToArray();
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => c.ColumnName))
                + ") VALUES (" + string.Join(", ", columns.Select(c => ":" + c.ColumnName.ToLower())) + ")";
            // Runs one statement per row, binding that row's values under the lower-cased column
            // names. An empty dt runs nothing and still returns true.
            foreach (DataRow row in dt.Rows)
            {
                ExecuteSql(sql, columns.Select(c => P(c.ColumnName.ToLower(), row[c])).ToArray());
            }
            return true;
        }

        /// <summary>
        /// 器械目录下拉：名称在第一列
        /// </summary>
        public DataSet GetMedicalApparatus(string inputCode)
        {
            // Searches devices with the same prefix rules as the diagnosis lookup. DEVICE_NAME
            // comes first, followed by code, spec and maker.
            return Query("SELECT DEVICE_NAME, DEVICE_CODE, DEVICE_SPEC, FIRM_NAME FROM HIS.DEVICE_DICT WHERE INPUT_CODE LIKE upper(:code) || '%' OR DEVICE_NAME LIKE :code || '%' ORDER BY DEVICE_CODE",
                P("code", inputCode));
        }

        /// <summary>
        /// 手术名称选择：只取有效标志为 validFlag 的
        /// </summary>
        public DataSet GetMedicalApparatus(string inputCode, string validFlag)
        {
            // Despite the shared method name, this reads HIS.OPERATION_DICT and returns code then
            // name for rows whose VALID_FLAG equals validFlag.
            return Query("SELECT OPERATION_CODE, OPERATION_NAME FROM HIS.OPERATION_DICT WHERE (INPUT_CODE LIKE upper(:code) || '%' OR OPERATION_NAME LIKE :code || '%') AND VALID_FLAG = :flag ORDER BY OPERATION_CODE",
                P("code", inputCode), P("flag", validFlag));
        }

        /// <summary>
        /// 药品选择：给了病人的住院号或门诊号时只取该病人用过的药
        /// </summary>
        public DataSet GetDrugNameDictList(string inputCode, string patCode)
        {
            // An empty patCode skips the patient test. Otherwise a drug must also appear in
            // HIS.DRUG_ORDER for that PAT_CODE.
            return Query("SELECT D.DRUG_CODE, D.DRUG_NAME, D.DRUG_SPEC, D.FIRM_NAME FROM HIS.DRUG_DICT D WHERE (D.INPUT_CODE LIKE upper(:code) || '%' OR D.DRUG_NAME LIKE :code || '%')"
                + " AND (:patCode = '' OR D.DRUG_CODE IN (SELECT O.DRUG_CODE FROM HIS.DRUG_ORDER O WHERE O.PAT_CODE = :patCode)) ORDER BY D.DRUG_CODE",
                P("code", inputCode), P("patCode", patCode));
        }

        /// <summary>
        /// 各科室出院人数 PAT_LEAVE_NUM
        /// </summary>
        public DataTable GetOutPatCount(string strWhere)
        {
            // strWhere is placed between the discharge test and GROUP BY, so it must be empty or
            // start with a connective, for example " AND DEPT_ID = '3'". Only stays that have an
            // OUT_HOS_DATE are counted.
            return Query("SELECT DEPT_NAME, COUNT(*) AS PAT_LEAVE_NUM FROM HIS.PAT_IN_HOSPITAL WHERE OUT_HOS_DATE IS NOT NULL " + strWhere + " GROUP BY DEPT_NAME").Tables[0];
        }

        /// <summary>
        /// 出院人数
        /// </summary>
        public string GetPatOutHosCount(string strWhere)
        {
            // Follows the same strWhere rules as GetOutPatCount, but returns one total across all
            // departments, as a string.
            return GetSingle("SELECT COUNT(*) FROM HIS.PAT_IN_HOSPITAL WHERE OUT_HOS_DATE IS NOT NULL " + strWhere).ToString();
        }
    }
}
