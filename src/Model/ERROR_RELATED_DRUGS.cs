using System;

namespace Model
{
    /// <summary>
    /// 用药错误事件的相关药品，按 CARD_NO 属于一张用药错误卡片
    /// </summary>
    public class ERROR_RELATED_DRUGS
    {
        public string CARD_NO { get; set; }
        /// <summary>
        /// 通用名
        /// </summary>
        public string GENERIC_NAME { get; set; }
        /// <summary>
        /// 商品名
        /// </summary>
        public string TRADE_NAME { get; set; }
        public string DOSAGE_FORM { get; set; }
        public string SPECIFICATION { get; set; }
        public string MANUFACTURER { get; set; }
    }
}
