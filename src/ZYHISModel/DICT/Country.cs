namespace ZYHISModel.DICT
{
    /// <summary>
    /// 国家，表 COUNTRY
    /// </summary>
    public class Country
    {
        public decimal CountryId { get; set; }
        public string CountryName { get; set; }
    }
}
