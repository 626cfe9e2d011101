/*
 * Holds one cosmetics adverse-reaction card as settable properties grouped by form section, with
 * its products in a child list and no behavior. Use, onset and end dates are separate DateTime?
 * values. Many answers are strings paired with a _DIY or _OT text field. The product list shares
 * its element type's name, so its declaration spells the type as Model.COSMETICS_BAD_CHILD. The
 * list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 化妆品不良反应报告卡，表 COSMETICS_BAD_RESPONSE；所用化妆品为子表 COSMETICS_BAD_CHILD
    /// </summary>
    public class COSMETICS_BAD_RESPONSE
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// Nullable card state; a fresh instance holds null, and no lifted comparison with null
        /// matches any state value.
        /// </summary>
        public decimal? REPORT_CARD_STATE { get; set; }
        public string HOSPITAL_ID { get; set; }

        //报告信息
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORTER { get; set; }
        /// <summary>
        /// A nullable decimal rather than a bool, so null and any number can appear here.
        /// </summary>
        public decimal? ISQUALIFIED { get; set; }
        public string REPORT_TYPE { get; set; }
        public string REPORT_SERIOUS { get; set; }
        public string REPORT_SOURCE { get; set; }
        public string REPORT_SOURCE_OT { get; set; }

        //患者信息
        public string PAT_NAME { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NATION { get; set; }
        public string PAT_TEL { get; set; }
        public string PAT_ADDR { get; set; }
        public string INOROUT_PAT { get; set; }
        public string PAT_IN_HOS_ID { get; set; }

        //过敏史
        public string PTS_ACR_COS { get; set; }
        public string PTS_ACR_COS_DIY { get; set; }
        public string PTS_ACR_DRUG { get; set; }
        public string PTS_ACR_DRUG_DIY { get; set; }
        public string PTS_ACR_FOOD { get; set; }
        public string PTS_ACR_FOOD_DIY { get; set; }
        public string PTS_ACR_ELSE { get; set; }
        public string PTS_ACR_ELSE_DIY { get; set; }

        //使用及反应时间
        public DateTime? DATE_USE { get; set; }
        public DateTime? DATE_HAPPEN { get; set; }
        public DateTime? DATE_END { get; set; }

        //处理措施
        public string ADR_PROC1 { get; set; }
        public string ADR_PROC1_TN { get; set; }
        public string ADR_PROC1_TU { get; set; }
        public string ADR_PROC_TWO_2 { get; set; }
        public string ADR_PROC_TWO_2_DIY { get; set; }
        public string ADR_PROC_TWO_3 { get; set; }
        public string ADR_PROC_TWO_3_DIY { get; set; }
        public string ADR_PROC_TWO_4 { get; set; }
        public string ADR_PROC_TWO_4_DIY { get; set; }
        public string ADR_PROC_TWO_5 { get; set; }
        public string ADR_PROC_TWO_5_DIY { get; set; }
        public string ADD_REMARKS { get; set; }

        //初步判定、结果、过敏反应检测
        public string ADR_INITDECIDE { get; set; }
        public string ADR_INITDECIDE_DIY { get; set; }
        public string ADR_RESULT { get; set; }
        public string ADR_RESULT_DIY1 { get; set; }
        public string ADR_RESULT_DIY2 { get; set; }
        public string ADR_ADICHECK { get; set; }
        public string ADR_ADICHECK_HASNAME { get; set; }
        public string ADR_ADICHECK_HASRESULT { get; set; }
        public string COS_PATCHTEST { get; set; }
        public string COS_EE { get; set; }
        public string COS_EEPOS { get; set; }

        //评价
        public string EVALUATE_1 { get; set; }
        public string EVALUATE_2 { get; set; }
        public string EVALUATE_3 { get; set; }
        public string EVALUATE_4 { get; set; }
        public string EVALUATE_5 { get; set; }
        public string EVALUATE { get; set; }
        public string EVALUATE_BC { get; set; }

        //报告人
        public string REPORT_TEL { get; set; }
        public string REPORT_JOB { get; set; }
        public string REPORT_JOB_DIY { get; set; }
        public string REPORT_UNIT { get; set; }
        public string REMARKS { get; set; }

        /// <summary>
        /// 所用化妆品（子表）
        /// </summary>
        public IList<Model.COSMETICS_BAD_CHILD> COSMETICS_BAD_CHILD { get; set; }
    }
}
