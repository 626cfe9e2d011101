/*
 * Describes one cosmetic product listed on a cosmetics reaction card. Rows hold no object
 * reference back to their card, so one card's products are found by matching card-number strings.
 * Every field is a string except the nullable decimal COSE_LIABLE.
 */
namespace Model
{
    /// <summary>
    /// 化妆品不良反应报告卡所用化妆品，表 COSMETICS_BAD_CHILD（COSE_CARD_NO 为报告卡 CARD_NO）
    /// </summary>
    public class COSMETICS_BAD_CHILD
    {
        public string COSE_CARD_NO { get; set; }
        public string HY_OR_BY { get; set; }
        public string APPROVAL_NO { get; set; }
        public string COSE_NAME { get; set; }
        public string TRADEMARK_NAME { get; set; }
        public string COMMON_NAME { get; set; }
        public string ATTR_NAME { get; set; }
        public string PRODUCT_NO { get; set; }
        public string CATEGORY { get; set; }
        public string FACTORY { get; set; }
        public string PRODUCT_SOURCE { get; set; }
        public string BUY_ADRR { get; set; }
        public string IS_SPOTTED { get; set; }
        public string IS_POSITIVE1 { get; set; }
        public string IS_POSITIVE2 { get; set; }
        public string POSITIVE1 { get; set; }
        public string POSITIVE2 { get; set; }
        public string SPOTTED_TEST { get; set; }
        public decimal? COSE_LIABLE { get; set; }
    }
}
