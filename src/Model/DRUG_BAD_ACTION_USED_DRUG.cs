/*
 * Holds one drug entry on an adverse drug reaction report card, where several entries can share
 * one CARD_ID. Every member is a plain auto-property, and the class enforces no rule on any value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 药物不良反应报告卡的怀疑药品、并用药品，按 CARD_ID 属于一张卡片
    /// </summary>
    public class DRUG_BAD_ACTION_USED_DRUG
    {
        /// <summary>
        /// CARD_ID is text, and it is the only member here that ties the entry to its card.
        /// </summary>
        public string CARD_ID { get; set; }
        /// <summary>
        /// 怀疑药品、并用药品
        /// </summary>
        public string USED_DRUG_TYPE { get; set; }
        /// <summary>
        /// 批准文号
        /// </summary>
        public string VALIDATE_ID { get; set; }
        public string TRADE_NAME { get; set; }
        public string GENERIC_NAME { get; set; }
        public string MANUFACTURER { get; set; }
        public string PRODUCT_BATCH_ID { get; set; }
        public string USAGE_AND_MEASUREMENT { get; set; }
        public string COUNTRY_DRUG { get; set; }
        /// <summary>
        /// Both dates are nullable, so either can be missing, and nothing here requires
        /// DRUG_END_DATE to fall after DRUG_START_DATE.
        /// </summary>
        public DateTime? DRUG_START_DATE { get; set; }
        public DateTime? DRUG_END_DATE { get; set; }
        public string USE_DRUG_REASON { get; set; }

        //新版卡片
        public string DOSAGE_TYPE { get; set; }
        public string DOSAGE_FORM { get; set; }
        public string ADMINISTRATION_ROUTE { get; set; }
        public string UNIT { get; set; }
        public string DAY { get; set; }
        public string SECOND { get; set; }
    }
}
