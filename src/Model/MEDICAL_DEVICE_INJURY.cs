/*
 * Flat holder for one device-related pressure injury report, with patient, injury, prevention,
 * opinion and signature fields as auto-properties. Unlike the adverse-event card it has no state,
 * hospital, last-update or child-list members, and only CARD_ID, PAT_IN_HOS_TIME, REPORT_DATE and
 * SIGN_DATE are nullable value types.
 */
using System;

namespace Model
{
    /// <summary>
    /// 医疗器械相关性压力性损伤报告卡：卡号为类型 医疗器械相关性压力性损伤+日期+序号
    /// </summary>
    public class MEDICAL_DEVICE_INJURY
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEXNAME { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string BED_CODE { get; set; }
        public string PAT_AGE { get; set; }
        public string DIAGNOSE { get; set; }
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        /// <summary>
        /// DECLARANT and HEAD_NURSE hold names as text, with no user-ID columns beside them.
        /// </summary>
        public string DECLARANT { get; set; }
        public string HEAD_NURSE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_REASON { get; set; }
        public string INJURY_TYPE { get; set; }
        public string MEDICAL_INJURY { get; set; }
        public string OTHER_MEDICAL_INJURY { get; set; }
        public string WHY_REASON { get; set; }
        public string PREVENT_METHOD { get; set; }
        public string OTHER_PREVENT_METHOD { get; set; }
        /// <summary>
        /// PRESSURE_OPNION and PRESSURE_OPNIONINS are two separate strings; both spellings are kept
        /// as written.
        /// </summary>
        public string PRESSURE_OPNION { get; set; }
        public string PRESSURE_OPNIONINS { get; set; }
        public string SIGN { get; set; }
        public DateTime? SIGN_DATE { get; set; }
        public string HLB_OPNION { get; set; }
        public string SKIN { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
    }
}
