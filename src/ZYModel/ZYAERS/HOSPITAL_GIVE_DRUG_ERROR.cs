/*
 * Holds one medication error report as strings besides a nullable id. Staff, discoverer, route,
 * erroneous drug and proximate cause each pair a choice string with an _OTHER string.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 住院患者给药差错（用药疏忽差错）报告登记表，表 HOSPITAL_GIVE_DRUG_ERROR
    /// </summary>
    public class HOSPITAL_GIVE_DRUG_ERROR
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string FOR_EMPLOYEES { get; set; }
        public string FOR_EMPLOYEES_OTHER { get; set; }
        public string WHO_DISCOVERED { get; set; }
        public string WHO_DISCOVERED_OTHER { get; set; }
        /// <summary>
        /// A string, not a DateTime, so no date checks apply to it.
        /// </summary>
        public string WHEN_FOUND { get; set; }
        public string ADR { get; set; }
        public string ADMINISTRATION_ROUTE { get; set; }
        public string ADMINISTRATION_ROUTE_OTHER { get; set; }
        public string DRUG_SIMILARITY { get; set; }
        public string DRUG_TYPE { get; set; }
        public string ERROR_DRUG_TYPE { get; set; }
        public string ERROR_DRUG_OTHER { get; set; }
        public string PROXIMATE_CAUSE { get; set; }
        public string PROXIMATE_CAUSE_OTHER { get; set; }
        public string ERROR_PROCESS { get; set; }
        /// <summary>
        /// GENERAL_RESULT and SEVERE_CONSEQUENCE are separate strings; nothing ties one to the
        /// other.
        /// </summary>
        public string GENERAL_RESULT { get; set; }
        public string SEVERE_CONSEQUENCE { get; set; }
    }
}
