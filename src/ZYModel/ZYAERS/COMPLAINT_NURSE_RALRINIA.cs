/*
 * Holds one nursing complaint form as flat properties in sign-off stages. After the complaint
 * itself come the department's situation, its handling opinion and a final opinion. Each stage is
 * followed by its own principal and date.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 护理投诉单（遂宁），表 COMPLAINT_NURSE_RALRINIA；卡号 NCS+日期+序号，作废标记 CANCEL_DATA（表中默认0）
    /// </summary>
    public class COMPLAINT_NURSE_RALRINIA
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string DEPT_NAME { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string DIAGNOSE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PARTYPERSON { get; set; }
        public string COMPLAINTPERSON { get; set; }
        public string RELATION_PAT { get; set; }
        public string COMPLAINT_JOBUNIT { get; set; }
        public string TELEPHONE { get; set; }
        public string COMPLAINT_CONTENT { get; set; }
        public string RECEPTIONIST { get; set; }
        /// <summary>
        /// Each stage date is a nullable DateTime, so a stage not yet signed leaves it null.
        /// </summary>
        public DateTime? COMPLAINT_DATE { get; set; }
        public string DEPTSITUATION { get; set; }
        public string PRINCIPAL { get; set; }
        public DateTime? PRINCIPAL_DATE { get; set; }
        public string DEPTDEAL_OPNION { get; set; }
        public string PRINCIPALH { get; set; }
        public DateTime? PRINCIPALH_DATE { get; set; }
        public string HLB_OPNION { get; set; }
        public string PRINCIPALHLB { get; set; }
        public DateTime? PRINCIPALHB_DATE { get; set; }
    }
}
