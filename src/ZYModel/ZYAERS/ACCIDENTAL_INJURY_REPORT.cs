/*
 * Holds one accidental injury report as flat auto-implemented properties with no logic. Identity,
 * patient and nurse fields are strings. The report, happen, hospital and surgery times are
 * nullable DateTime values that stay null until set, and nothing here compares them with each
 * other.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 病人意外伤害报告卡，表 ACCIDENTAL_INJURY_REPORT；卡号 AIR+日期+序号，作废标记 CANCLE_DATA（表中默认0）
    /// </summary>
    public class ACCIDENTAL_INJURY_REPORT
    {
        /// <summary>
        /// Nullable, so a newly built report reads null here until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_SEX_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string JOB { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string NURSE_LEVEL { get; set; }
        public DateTime? REPORT_TIME { get; set; }
        public string NURSE_SIGNATURE { get; set; }
        public DateTime? HAPPEN_TIME { get; set; }
        public DateTime? HOSPITAL_TIME { get; set; }
        public DateTime? SURGERY_TIME { get; set; }
        public string YOU_THOUGH { get; set; }
        public string YES_YOU_THOUGH { get; set; }
        /// <summary>
        /// CATEGORY, TAKE_PLACE and THE_OUTCOME each sit beside a same-prefixed string; the two
        /// halves are stored independently and nothing keeps them consistent.
        /// </summary>
        public string CATEGORY { get; set; }
        public string CATEGORY_OTHER { get; set; }
        public string TAKE_PLACE { get; set; }
        public string TAKEPLACE_OTHER { get; set; }
        public string WARD_FIELD { get; set; }
        public string THE_OUTCOME { get; set; }
        public string THEOUTCOME_OTHER { get; set; }
        public string DISPUTES_CONFLICTS { get; set; }
        public string TREATMENT_MEASURES { get; set; }
    }
}
