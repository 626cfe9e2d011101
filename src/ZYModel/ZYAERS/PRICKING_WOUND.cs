/*
 * Holds one sharps or splash injury record as strings with a nullable id. Several answers pair a
 * choice with an _OTHER string, and the two are stored independently.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 医护人员扎伤/针刺/破损/体液喷溅（锐器伤）登记表，表 PRICKING_WOUND
    /// </summary>
    public class PRICKING_WOUND
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string WORK_TYPE { get; set; }
        public string WORK_TYPE_OTHER { get; set; }
        public string VARIOUS_THINGS { get; set; }
        public string VARIOUS_THINGS_OTHER { get; set; }
        /// <summary>
        /// WHETHER_HBV and HBV_STATUS are separate from the HBV field further down; all three are
        /// independent strings.
        /// </summary>
        public string WHETHER_HBV { get; set; }
        public string HBV_STATUS { get; set; }
        /// <summary>
        /// SHARPS_INITIAL and SHARPS_INITIALLY are two distinct properties, and only the latter has
        /// an _OTHER partner.
        /// </summary>
        public string SHARPS_INITIAL { get; set; }
        public string HURT_INCORRECT { get; set; }
        public string BLOOD_SPREAD { get; set; }
        public string HARM_VENUE { get; set; }
        public string HARM_VENUE_OTHER { get; set; }
        public string HARM_VENUE_CAUSE { get; set; }
        public string SHARPS_INITIALLY { get; set; }
        public string SHARPS_INITIALLY_OTHER { get; set; }
        public string BLOOD_WOUND { get; set; }
        public string INJURED_PATIENTS { get; set; }
        /// <summary>
        /// HBV, HCV, HIV and SYPHILIS each hold one string result, with DISEASE_OTHER and
        /// DISEASE_HAVE beside them.
        /// </summary>
        public string HBV { get; set; }
        public string HCV { get; set; }
        public string HIV { get; set; }
        public string SYPHILIS { get; set; }
        public string DISEASE_OTHER { get; set; }
        public string DISEASE_HAVE { get; set; }
        public string OPERATION_STEP { get; set; }
        public string OPERATION_OTHER { get; set; }
        public string INJURED_PART { get; set; }
        public string INJURY_OCCURS { get; set; }
        public string DEGREE_INJURY { get; set; }
    }
}
