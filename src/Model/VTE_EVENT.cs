/*
 * Holds one VTE event card as plain properties in patient, VTE and reporter sections, with no
 * behaviour of its own. ID is a nullable decimal while CARD_NO is text, and every date is
 * nullable, so missing values stay null.
 */
using System;

namespace Model
{
    /// <summary>
    /// VTE（静脉血栓栓塞症）事件报告卡，表 VTE_EVENT；CANCLE_DATA 作废标志（"0"有效 "1"作废）
    /// </summary>
    public class VTE_EVENT
    {
        public decimal? ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? REPORT_TMIE { get; set; }
        /// <summary>
        /// CANCLE_DATA is a string, not a bool, so filtering cards by it compares text against "0"
        /// or "1", and a null value matches neither of them.
        /// </summary>
        public string CANCLE_DATA { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string DIAGNOSE { get; set; }
        public string BED_CODE { get; set; }
        public DateTime? ADMISSION_DATE { get; set; }
        public string CARE_LEVEL { get; set; }
        public string PATIENT_TELEPHONE { get; set; }
        public string CULTURAL_DEGREE { get; set; }

        //VTE情况
        public DateTime? VTE_DATE { get; set; }
        public string ADMISSION_VTE { get; set; }
        public string LAST_VTE { get; set; }
        public string CONSULTATION { get; set; }
        public string VTE_DEPTNAME { get; set; }
        public string VTEDEPTNAME_OTHER { get; set; }
        public string PE_DEATH { get; set; }
        public string THROMBOSIS { get; set; }
        public string THROMBOSIS_OTHER { get; set; }
        public string CAUSE_OF_THROMBOSIS { get; set; }
        /// <summary>
        /// CAUSE_OF_THROMBOSIS sits beside five separate text fields, CAUSEOFTHROMBOSIS_A to
        /// CAUSEOFTHROMBOSIS_E, and nothing in this class links their values.
        /// </summary>
        public string CAUSEOFTHROMBOSIS_A { get; set; }
        public string CAUSEOFTHROMBOSIS_B { get; set; }
        public string CAUSEOFTHROMBOSIS_C { get; set; }
        public string CAUSEOFTHROMBOSIS_D { get; set; }
        public string CAUSEOFTHROMBOSIS_E { get; set; }
        public string PASS_THROUGH { get; set; }

        //报告人
        public string REPORT { get; set; }
        public string REPORT_NAME { get; set; }
    }
}
