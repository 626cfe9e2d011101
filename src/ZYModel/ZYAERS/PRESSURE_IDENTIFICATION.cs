/*
 * Holds one pressure injury assessment as flat properties: patient, injury source, injury details,
 * care, and the verdict. All fields are strings except the nullable id, admission time and report
 * time.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 压力性损伤危险因素评估（认定）表，表 PRESSURE_IDENTIFICATION；CARD_ID 流水号，卡号 PIF+日期+序号，作废标记 CANCEL_DATA（表中默认0）
    /// </summary>
    public class PRESSURE_IDENTIFICATION
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string PAT_NAME { get; set; }
        public string DEPT_NAME { get; set; }
        public string BED_NO { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        public string DIAGNOSE { get; set; }
        /// <summary>
        /// Four source strings record where the injury arose; nothing here requires that only one
        /// be filled.
        /// </summary>
        public string PLSSURE_ULCERSSOURCE { get; set; }
        public string PLSSURE_ULCERSSOURCE_OUT { get; set; }
        public string PLSSURE_ULCERSSOURCE_DEPT { get; set; }
        public string PLSSURE_ULCERSSOURCE_DEPTS { get; set; }
        public string INJURY_AREA { get; set; }
        public string INJURY_PART { get; set; }
        public string STAGES { get; set; }
        public string PAT_ILLNESS { get; set; }
        public string ORDERS { get; set; }
        public string SPECIAL_SITUATION { get; set; }
        public string PAT_NUTRITURE { get; set; }
        public string NURSING_RECORD { get; set; }
        /// <summary>
        /// IS_INJURY, IS_COMPLETE and IS_NURSEEVENT are strings rather than bools, so their allowed
        /// values depend on callers.
        /// </summary>
        public string IS_INJURY { get; set; }
        public string ARRIVE { get; set; }
        public string NURSINGMETHOD { get; set; }
        public string IS_COMPLETE { get; set; }
        public string HIGH_PRESSURE { get; set; }
        public string IS_NURSEEVENT { get; set; }
        public string OPNION_ANDACESS { get; set; }
        public string AUTHENTICATE { get; set; }
        /// <summary>
        /// Holds a nullable DateTime; stays null until set.
        /// </summary>
        public DateTime? REPORT_DATA { get; set; }
    }
}
