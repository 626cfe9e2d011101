/*
 * Holds a CHARGECLASSFULL row's decimal id and its name.
 */
namespace ZYHISModel.DICT
{
    /// <summary>
    /// 费别，表 CHARGECLASSFULL
    /// </summary>
    public class ChargeClassFull
    {
        public decimal ChargeClassId { get; set; }
        public string ChargeClassName { get; set; }
    }
}
