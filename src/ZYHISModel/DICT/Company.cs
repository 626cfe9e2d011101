namespace ZYHISModel.DICT
{
    /// <summary>
    /// 工作单位，表 COMPANY
    /// </summary>
    public class Company
    {
        public decimal CompanyId { get; set; }
        public string CompanyName { get; set; }
    }
}
