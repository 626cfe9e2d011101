/*
 * Holds one dated assessment row for a catheter sheet; every item score and the total are strings.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 管路滑脱风险评估单的一次评估：各导管及患者情况的分值，SCORE 总分
    /// </summary>
    public class CATHETER_RISK_ASSESS_COLUMN
    {
        /// <summary>
        /// Both keys of the parent sheet are repeated on each row, so rows can be matched to a
        /// sheet by either.
        /// </summary>
        public string CARD_ID { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public DateTime? ASSESS_TIME { get; set; }
        public string TRACHEA_CANNULA { get; set; }
        public string TRACHEOTOMY_CANNULA { get; set; }
        public string DRAINAGE_TUBE { get; set; }
        public string HAD_ANASTOMOTIC { get; set; }
        public string DIALYSIS_TUBE { get; set; }
        public string ARTERY_INTUBATION { get; set; }
        public string URETERAL { get; set; }
        public string DECOMPRESSION_TUBE { get; set; }
        public string ABDOMINAL_TUBE { get; set; }
        public string PICC { get; set; }
        public string URETHRAL_SUPPORT_TUBE { get; set; }
        public string MAKE_FISTULA { get; set; }
        public string OXYGEN_TUBE { get; set; }
        public string AGITATED { get; set; }
        public string UNCONSCIOUSNESS { get; set; }
        public string YOUNGCHILD { get; set; }
        public string NOFIT { get; set; }
        /// <summary>
        /// A string, not a number: summing the item scores needs parsing, and nothing here checks
        /// that it equals their sum.
        /// </summary>
        public string SCORE { get; set; }
    }
}
