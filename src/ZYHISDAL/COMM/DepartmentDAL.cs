/*
 * Looks up and filters departments (DEPARTMENT) and hospitals (HOSPITALS). Most queries are built
 * from DeptSql plus a condition and sorted by DEPTID. The InputCodeSql fragment is reused for
 * prefix lookups on valid departments. Several filters treat a sentinel such as '*', '' or -1 as
 * "no filter" by comparing the parameter itself inside the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 科室：DEPARTMENT 表，DEPT_CLASS_ID 科室分类 1门诊 2住院 3药剂 4职能
    /// </summary>
    public interface IDepartmentDAL
    {
        Department SelectDepartmentById(string deptId);
        DataSet GetDepartmentById(string deptId);

        /// <summary>
        /// hospitalId 为 * 时查询所有医院
        /// </summary>
        DataSet SelectDepartmentByHospitalId(string hospitalId);
        Department SelectDepartmentByCode(string code);
        DataSet SelectRegisterDepartmentByInputCode(string inputCode);

        /// <summary>
        /// 药品出入库科室对应：本科室某出入库方式对应的某分类科室，逗号分隔
        /// </summary>
        string SelectIODeptVsDept(int typeIO, int classId, string deptId);
        DataSet SelectDeptsForStockIO(string hospitalId, string deptIds, string inputCode);
        DataSet SelectAllDeptCompare(string inputStr);
        DataSet SelectDeptMain();
        DataSet SelectDeptMain(string hospitalId);

        /// <summary>
        /// 条件为-1（字符串为空）时不过滤
        /// </summary>
        DataSet SelectDeptMain(string deptName, int deptClassId, string hospitalId);
        DataSet SelectDeptMain(string deptId, int deptClassId, string hospitalId, string flagInvalid, string flagRegedit);
        DataSet SelectDeptMainByDeptInfo(string deptName, string hospitalId);
        DataSet SelectDeptByDeptInfo(string deptName, string hospitalId);
        DataSet SelectDeptByDeptFlagInvalidIsTrueInfo(string deptName, string hospitalId);
        DataSet SelectDeptByDrugDeptIdAndDeptClassId(string drugDeptId, int deptClassId);
        bool DeleteDeptMain(string deptId);
        Dictionary<string, string> SelectHosIdList();
        int SelectHosCount();
        DataSet SelectDeptAll(Department model);
        DataSet SelectClinicDepartmentByInputCode(string inputCode, string hospitalId);
        DataSet SelectAllDeptByInputCode(string inputCode);
        DataSet SelectAllDeptByInputCode(string inputCode, int flag);
        DataSet SelectDeptDsByDeptClassID(string deptClassId);
        DataSet SelectDeptDsByHospitalIdAddDeptClassID(string hospitalId, int deptClassId);
        DataSet SelectPharmacyDeptByHospitalId(string hospitalId);
    }

    public class DepartmentDAL : AbstractDAL, IDepartmentDAL
    {
        /// <summary>
        /// Ends with WHERE, so every use must append a condition.
        /// </summary>
        private const string DeptSql = "SELECT * FROM DEPARTMENT WHERE ";
        /// <summary>
        /// A case-insensitive prefix match on valid departments, bound to :code: e.g. "nk" matches
        /// NK01 and nkx, and an empty code matches every valid department.
        /// </summary>
        private const string InputCodeSql = "FLAG_INVALID = 0 AND upper(INPUT_CODE) LIKE upper(:code) || '%'";

        public Department SelectDepartmentById(string deptId)
        {
            // Reuses the DataSet query and maps its first row, giving null when the ID is unknown.
            return GetModel<Department>(GetDepartmentById(deptId));
        }

        public DataSet GetDepartmentById(string deptId)
        {
            // Tables[0] is always present, empty when no department has that ID.
            return Query(DeptSql + "DEPTID = :deptId", P("deptId", deptId));
        }

        public DataSet SelectDepartmentByHospitalId(string hospitalId)
        {
            // '*' makes the first test true for every row, so departments of all hospitals are
            // listed.
            return Query(DeptSql + "(:hospitalId = '*' OR HOSPITALID = :hospitalId) ORDER BY DEPTID", P("hospitalId", hospitalId));
        }

        public Department SelectDepartmentByCode(string code)
        {
            // If several departments share the code, only the first row returned is mapped.
            return GetModel<Department>(Query(DeptSql + "upper(INPUT_CODE) = upper(:code)", P("code", code)));
        }

        public DataSet SelectRegisterDepartmentByInputCode(string inputCode)
        {
            // Adds FLAG_REGEDIT = 1 to the valid input-code match.
            return Query(DeptSql + InputCodeSql + " AND FLAG_REGEDIT = 1 ORDER BY DEPTID", P("code", inputCode));
        }

        public string SelectIODeptVsDept(int typeIO, int classId, string deptId)
        {
            // The join keeps only mapped departments whose own class is classId.
            DataSet ds = Query("SELECT V.VS_DEPT_ID FROM IO_DEPT_VS_DEPT V JOIN DEPARTMENT D ON D.DEPTID = V.VS_DEPT_ID"
                + " WHERE V.TYPE_IO = :typeIO AND D.DEPT_CLASS_ID = :classId AND V.DEPT_ID = :deptId",
                P("typeIO", typeIO), P("classId", classId), P("deptId", deptId));
            List<string> ids = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ids.Add(row["VS_DEPT_ID"].ToString());
            }
            // The IDs are joined with commas and no quotes, e.g. "12,15", and no match gives an
            // empty string.
            return string.Join(",", ids.ToArray());
        }

        public DataSet SelectDeptsForStockIO(string hospitalId, string deptIds, string inputCode)
        {
            // Both sides are wrapped in commas so only whole IDs match: "1,12" becomes ",1,12,",
            // which contains ",12," but not ",2,". The IDs must not contain spaces.
            return Query(DeptSql + InputCodeSql + " AND HOSPITALID = :hospitalId AND instr(',' || :ids || ',', ',' || DEPTID || ',') > 0",
                P("code", inputCode), P("hospitalId", hospitalId), P("ids", deptIds));
        }

        public DataSet SelectAllDeptCompare(string inputStr)
        {
            // Matches either an input-code prefix or a name substring, with no FLAG_INVALID or
            // hospital filter.
            return Query(DeptSql + "upper(INPUT_CODE) LIKE upper(:s) || '%' OR DEPTNAME LIKE '%' || :s || '%' ORDER BY DEPTID", P("s", inputStr));
        }

        public DataSet SelectDeptMain()
        {
            return Query("SELECT * FROM DEPARTMENT ORDER BY HOSPITALID, DEPTID");
        }

        public DataSet SelectDeptMain(string hospitalId)
        {
            // Includes invalid departments, since no FLAG_INVALID filter is applied.
            return Query(DeptSql + "HOSPITALID = :hospitalId ORDER BY DEPTID", P("hospitalId", hospitalId));
        }

        public DataSet SelectDeptMain(string deptName, int deptClassId, string hospitalId)
        {
            // -1 disables the class filter. An empty name matches every name, while a null name
            // makes the LIKE pattern NULL and returns no rows.
            return Query(DeptSql + "HOSPITALID = :hospitalId AND (:classId = -1 OR DEPT_CLASS_ID = :classId) AND DEPTNAME LIKE '%' || :name || '%' ORDER BY DEPTID",
                P("hospitalId", hospitalId), P("classId", deptClassId), P("name", deptName));
        }

        public DataSet SelectDeptMain(string deptId, int deptClassId, string hospitalId, string flagInvalid, string flagRegedit)
        {
            // Empty strings disable their filters. The flags are compared as text, so "0" or "1"
            // selects by FLAG_INVALID or FLAG_REGEDIT.
            return Query(DeptSql + "HOSPITALID = :hospitalId AND (:deptId = '' OR DEPTID = :deptId) AND (:classId = -1 OR DEPT_CLASS_ID = :classId)"
                + " AND (:invalid = '' OR CAST(FLAG_INVALID AS varchar(1)) = :invalid) AND (:regedit = '' OR CAST(FLAG_REGEDIT AS varchar(1)) = :regedit) ORDER BY DEPTID",
                P("hospitalId", hospitalId), P("deptId", deptId), P("classId", deptClassId), P("invalid", flagInvalid), P("regedit", flagRegedit));
        }

        public DataSet SelectDeptMainByDeptInfo(string deptName, string hospitalId)
        {
            return Query(DeptSql + "HOSPITALID = :hospitalId AND DEPTNAME LIKE '%' || :name || '%' ORDER BY DEPTID", P("hospitalId", hospitalId), P("name", deptName));
        }

        public DataSet SelectDeptByDeptInfo(string deptName, string hospitalId)
        {
            // Same as SelectDeptMainByDeptInfo, but only valid departments (FLAG_INVALID = 0).
            return Query(DeptSql + "FLAG_INVALID = 0 AND HOSPITALID = :hospitalId AND DEPTNAME LIKE '%' || :name || '%' ORDER BY DEPTID", P("hospitalId", hospitalId), P("name", deptName));
        }

        public DataSet SelectDeptByDeptFlagInvalidIsTrueInfo(string deptName, string hospitalId)
        {
            // Only departments flagged invalid.
            return Query(DeptSql + "FLAG_INVALID = 1 AND HOSPITALID = :hospitalId AND DEPTNAME LIKE '%' || :name || '%' ORDER BY DEPTID", P("hospitalId", hospitalId), P("name", deptName));
        }

        public DataSet SelectDeptByDrugDeptIdAndDeptClassId(string drugDeptId, int deptClassId)
        {
            // Valid departments of one class that are tied to the given DRUG_DEPT_ID.
            return Query(DeptSql + "FLAG_INVALID = 0 AND DRUG_DEPT_ID = :drugDeptId AND DEPT_CLASS_ID = :classId ORDER BY DEPTID",
                P("drugDeptId", drugDeptId), P("classId", deptClassId));
        }

        public bool DeleteDeptMain(string deptId)
        {
            // True when the department row existed and was deleted.
            return ExecuteSql("DELETE FROM DEPARTMENT WHERE DEPTID = :deptId", P("deptId", deptId)) > 0;
        }

        public Dictionary<string, string> SelectHosIdList()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (DataRow row in Query("SELECT HOSPITALID, HOSPITALNAME FROM HOSPITALS ORDER BY HOSPITALID").Tables[0].Rows)
            {
                // The indexer is used, so a repeated HOSPITALID keeps the last name instead of
                // throwing.
                result[row["HOSPITALID"].ToString()] = row["HOSPITALNAME"].ToString();
            }
            return result;
        }

        public int SelectHosCount()
        {
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM HOSPITALS"));
        }

        public DataSet SelectDeptAll(Department model)
        {
            // A null HospitalId or DeptName becomes an empty string, which disables that filter,
            // so a blank model lists all departments.
            return Query(DeptSql + "(:hospitalId = '' OR HOSPITALID = :hospitalId) AND DEPTNAME LIKE '%' || :name || '%' ORDER BY HOSPITALID, DEPTID",
                P("hospitalId", model.HospitalId ?? ""), P("name", model.DeptName ?? ""));
        }

        public DataSet SelectClinicDepartmentByInputCode(string inputCode, string hospitalId)
        {
            // Limited to class 1 in the given hospital.
            return Query(DeptSql + InputCodeSql + " AND DEPT_CLASS_ID = 1 AND HOSPITALID = :hospitalId ORDER BY DEPTID", P("code", inputCode), P("hospitalId", hospitalId));
        }

        public DataSet SelectAllDeptByInputCode(string inputCode)
        {
            // Searches across all hospitals, unlike SelectClinicDepartmentByInputCode.
            return Query(DeptSql + InputCodeSql + " ORDER BY DEPTID", P("code", inputCode));
        }

        public DataSet SelectAllDeptByInputCode(string inputCode, int flag)
        {
            // flag selects by FLAG_REGEDIT, e.g. 1 gives the same set as
            // SelectRegisterDepartmentByInputCode.
            return Query(DeptSql + InputCodeSql + " AND FLAG_REGEDIT = :flag ORDER BY DEPTID", P("code", inputCode), P("flag", flag));
        }

        public DataSet SelectDeptDsByDeptClassID(string deptClassId)
        {
            // The string class ID is converted first, so a non-numeric value throws
            // FormatException before any query runs.
            return Query(DeptSql + "FLAG_INVALID = 0 AND DEPT_CLASS_ID = :classId ORDER BY DEPTID", P("classId", Convert.ToInt32(deptClassId)));
        }

        public DataSet SelectDeptDsByHospitalIdAddDeptClassID(string hospitalId, int deptClassId)
        {
            return Query(DeptSql + "FLAG_INVALID = 0 AND HOSPITALID = :hospitalId AND DEPT_CLASS_ID = :classId ORDER BY DEPTID",
                P("hospitalId", hospitalId), P("classId", deptClassId));
        }

        public DataSet SelectPharmacyDeptByHospitalId(string hospitalId)
        {
            // Delegates with class 3.
            return SelectDeptDsByHospitalIdAddDeptClassID(hospitalId, 3);
        }
    }
}
