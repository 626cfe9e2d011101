namespace ZYHISModel.DICT
{
    /// <summary>
    /// 城市，表 CITY
    /// </summary>
    public class City
    {
        public decimal CityId { get; set; }
        public string CityName { get; set; }
    }
}
