/*
 * Holds a hospital's id, name and code as strings; HospitalId has the same type as
 * Department.HospitalId.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 医院（医疗机构），表 HOSPITALS
    /// </summary>
    public class Hospitals
    {
        public string HospitalId { get; set; }
        public string HospitalName { get; set; }
        public string HospitalCode { get; set; }
    }
}
