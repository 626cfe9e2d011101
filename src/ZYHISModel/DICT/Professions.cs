/*
 * Holds the PROFESSIONID and PROFESSIONNAME values that ProfessionsDAL's lookup selects.
 */
namespace ZYHISModel.DICT
{
    /// <summary>
    /// 职业，表 PROFESSIONS
    /// </summary>
    public class Professions
    {
        public decimal ProfessionId { get; set; }
        public string ProfessionName { get; set; }
    }
}
