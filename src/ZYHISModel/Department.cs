/*
 * Holds a department's id, name and hospital id, all stored as strings.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 科室，表 DEPARTMENT
    /// </summary>
    public class Department
    {
        public string DeptId { get; set; }
        public string DeptName { get; set; }
        public string HospitalId { get; set; }
    }
}
