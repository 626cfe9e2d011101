namespace ZYHISModel.DICT
{
    /// <summary>
    /// 地址，表 ADDRESS
    /// </summary>
    public class Address
    {
        public decimal AddressId { get; set; }
        public string AddressName { get; set; }
    }
}
