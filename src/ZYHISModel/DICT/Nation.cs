namespace ZYHISModel.DICT
{
    /// <summary>
    /// 民族，表 NATION
    /// </summary>
    public class Nation
    {
        public decimal NationId { get; set; }
        public string NationName { get; set; }
    }
}
