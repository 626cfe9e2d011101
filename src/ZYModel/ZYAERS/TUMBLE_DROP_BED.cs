/*
 * Carries one inpatient fall or bed-fall registration as a plain property bag; unlike the report
 * cards, it holds no patient, date or cancel fields, only a key, a card number and string answers.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 住院患者跌倒、坠床登记表，表 TUMBLE_DROP_BED
    /// </summary>
    public class TUMBLE_DROP_BED
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PATIENT_CONSCIOUS { get; set; }
        public string PATIENT_ABILITY { get; set; }
        public string PATIENT_DOWNBED { get; set; }
        public string INPATIENT_WARD { get; set; }
        public string INPATIENT_WARD_WITHIN { get; set; }
        /// <summary>
        /// Several answers have a matching *_OTHER string beside them, such as PATIENT_COURSE and
        /// PATIENT_COURSE_OTHER; nothing here links the pair.
        /// </summary>
        public string IN_PATIENT_WARD_WITHINOTHER { get; set; }
        public string INPATIENT_WARD_OUTER { get; set; }
        public string MEDICAL_LABORATORY { get; set; }
        public string INPATIENT_WARD_OTHER { get; set; }
        public string PATIENT_ACTIVITY { get; set; }
        public string PATIENT_COURSE { get; set; }
        public string PATIENT_COURSE_OTHER { get; set; }
        public string ANY_COMPANY { get; set; }
        public string DAMAGE_LEVEL { get; set; }
        public string TUMBLE_INJURY { get; set; }
        public string TUMBLE_INJURY_OTHER { get; set; }
        public string SHARPS_GOAL { get; set; }
        public string ENVIRONMENTAL_FACTOR { get; set; }
        public string SHARPS_GOAL_OTHER { get; set; }
        /// <summary>
        /// A string, so counting or comparing days needs parsing first.
        /// </summary>
        public string IN_HOSPITAL_DAYS { get; set; }
        public string IN_HOSPITAL_DAYS_OTHER { get; set; }
        public string PRESENCE_CONSTRAINTS { get; set; }
    }
}
