/*
 * Holds the id and name that ProvinceDAL selects from PROVINCES.
 */
namespace ZYHISModel.DICT
{
    /// <summary>
    /// 省份，表 PROVINCES
    /// </summary>
    public class Provinces
    {
        public decimal ProvinceId { get; set; }
        public string ProvinceName { get; set; }
    }
}
