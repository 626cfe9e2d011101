/*
 * Holds one sharps injury report as strings with a nullable id and a nullable occurrence time.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 护士针刺伤报告卡，表 NURSE_SHARP_REPORT；卡号 NSR+日期+序号，作废标记 CANCEL_DATA（表中默认0）
    /// </summary>
    public class NURSE_SHARP_REPORT
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string HOSPITALIZATION_CATEGORY { get; set; }
        public string DISEASE_NAME { get; set; }
        public string NONHOSPITALIZATION_NAME { get; set; }
        public string PERSONNEL_CATEGORY { get; set; }
        public string WORKING_LIFE { get; set; }
        /// <summary>
        /// Nullable; an unknown occurrence time stays null.
        /// </summary>
        public DateTime? OCCUR_TIME { get; set; }
        public string ACUTE_INJURY { get; set; }
        public string SHARP_INJURY { get; set; }
        public string ACUTE_OPERATION { get; set; }
        public string SHARP_DAMAGE { get; set; }
        public string SOURCE_TYPE { get; set; }
        public string BLOOD_WOUND { get; set; }
        public string BLOOD_TYPE { get; set; }
        /// <summary>
        /// TRACKING_TESTING and NO_TRACKING_TESTING are separate strings; nothing keeps them
        /// mutually exclusive.
        /// </summary>
        public string TRACKING_TESTING { get; set; }
        public string NO_TRACKING_TESTING { get; set; }
        /// <summary>
        /// CONFIRMED_INFECTION and INFECTION_TYPE are stored independently.
        /// </summary>
        public string CONFIRMED_INFECTION { get; set; }
        public string INFECTION_TYPE { get; set; }
    }
}
