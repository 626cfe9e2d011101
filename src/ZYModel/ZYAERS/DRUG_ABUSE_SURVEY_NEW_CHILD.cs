/*
 * Holds one drug used in a survey. All fields except the first-use time are strings, including
 * dose, duration and payment.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 吸毒报表新修订（子）所用药物，表 DRUG_ABUSE_SURVEY_NEW_CHILD（DRUG_NO 为报表 CARD_NO）
    /// </summary>
    public class DRUG_ABUSE_SURVEY_NEW_CHILD
    {
        public string DRUG_NO { get; set; }
        public string DRUG_NAME { get; set; }
        /// <summary>
        /// Nullable; a drug whose first use is unknown keeps null.
        /// </summary>
        public DateTime? FIRST_USE_DRUG_TIME { get; set; }
        public string DOSAGE_FORM { get; set; }
        public string SPECIFICATIONS { get; set; }
        public string ADMINISTRATION_DOSE { get; set; }
        public string MEDICATION_DURATION { get; set; }
        public string USE_DRUG_REESAON { get; set; }
        public string GET_WAY { get; set; }
        public string EACH_PAY { get; set; }
    }
}
