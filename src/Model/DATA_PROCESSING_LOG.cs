using System;

namespace Model
{
    /// <summary>
    /// 卡片处理流程记录，表 DATA_PROCESSING_LOG
    /// </summary>
    public class DATA_PROCESSING_LOG
    {
        /// <summary>
        /// 卡片编号
        /// </summary>
        public string CARD_NO { get; set; }
        /// <summary>
        /// 卡片名称
        /// </summary>
        public string CARD_NAME { get; set; }
        /// <summary>
        /// 处理时卡片所在的状态（处理阶段）
        /// </summary>
        public decimal? CARD_TYPE { get; set; }
        /// <summary>
        /// 处理后卡片的状态（0 不改变卡片状态）
        /// </summary>
        public decimal NEXT_STEP_STATE { get; set; }
        /// <summary>
        /// 处理意见
        /// </summary>
        public string PROCESSE_OPINION { get; set; }
        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime? PROCESSE_DATE { get; set; }
        /// <summary>
        /// 处理科室
        /// </summary>
        public string PROCESSE_DEPTMENT { get; set; }
        public string PROCESSE_DEPTMENT_ID { get; set; }
        /// <summary>
        /// 处理人
        /// </summary>
        public string PROCESSE_NAME { get; set; }
        public string PROCESSE_USER_ID { get; set; }
        /// <summary>
        /// 初审结果
        /// </summary>
        public string FIRST_TRIAL_RESULT { get; set; }
        /// <summary>
        /// 复审结果
        /// </summary>
        public string RETRIAL_RESULT { get; set; }
        /// <summary>
        /// 相关（处理）部门
        /// </summary>
        public string HEAD_PROCESSE_DEPTMENT { get; set; }
        public string HEAD_PROCESSE_DEPTMENT_ID { get; set; }
        /// <summary>
        /// 责任科室
        /// </summary>
        public string DUTY_DEPTMENT { get; set; }
        public string DUTY_DEPTMENT_ID { get; set; }
        /// <summary>
        /// 要求完成时间
        /// </summary>
        public DateTime? REQUIRE_DATE { get; set; }
        /// <summary>
        /// 不通过原因
        /// </summary>
        public string UNPASS_REASON { get; set; }
        /// <summary>
        /// 整改要点
        /// </summary>
        public string IMPROVED_POINT { get; set; }
        /// <summary>
        /// 是否需要协作科室 0：需要
        /// </summary>
        public string IS_COLLABORATION { get; set; }
        /// <summary>
        /// 协作科室
        /// </summary>
        public string TXT_DEPTCOLLABORATION_DEPT { get; set; }
        public string TXT_DEPTCOLLABORATION_DEPTID { get; set; }
        /// <summary>
        /// 协作科室意见
        /// </summary>
        public string TXT_DEPTCOLLABORATION_OPNION { get; set; }
        /// <summary>
        /// 类型 1：临床科室处理
        /// </summary>
        public string TYPE { get; set; }
    }
}
