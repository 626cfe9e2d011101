/*
 * Declares the department business operations. They cover lookups by id, code, system user or
 * input code, listing and deleting main department rows, listing and counting hospital ids, and
 * filtered queries that mostly return DataSets.
 */
using System.Collections.Generic;
using ZYHISModel;
using System.Data;

namespace TelbeTo {
    /// <summary>
    /// Extends IBLL, so an implementation also carries the shared transaction and data object and
    /// the data-access and dictionary accessors.
    /// </summary>
    public interface IDepartmentBL : IBLL {
        Department GetDepartmentById(string deptId);
        Department GetDepartmentByCode(string code);
        Department GetDepartmentBySystemUserID(string ID);

        IList<Department> GetDepartmentByInputCode(string InputCode);
        DataSet GetRegisterDepartmentByInputCode(string InputCode);

        DataSet SelectDeptMain();
        bool DeleteDeptMain(string deptId);
        Dictionary<string, string> SelectHosIdList();

        int SelectHosCount();
        DataSet QueryDeptAll(Department model);

        DataSet GetClinicDepartmentByInputCode(string InputCode);

        DataSet GetAllDeptByInputCode(string inputCode);
        DataSet GetAllDeptByInputCode(string inputCode, int flag);

        DataSet GetDeptDsByDeptClassID(string deptClassId);
    }
}
