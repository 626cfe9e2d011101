namespace ZYHISModel.DICT
{
    /// <summary>
    /// 乡镇，表 TOWN
    /// </summary>
    public class Town
    {
        public decimal TownId { get; set; }
        public string TownName { get; set; }
    }
}
