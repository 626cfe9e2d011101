/*
 * Holds one fall or bed-fall assessment with its tracking notes as a child list of a type from
 * another namespace. The list starts null, so assign one before adding notes. Injury location is
 * spread over three part and area string pairs, with no rule on how many are filled.
 */
using System;
using System.Collections.Generic;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 病人跌倒/坠床评估表（遂宁），表 FALL_EVENT_RALRINIA；卡号 SNF+日期+序号，作废标记 CANCEL_DATA（表中默认0），追踪记录在 NURSE_TRACK_REMARK
    /// </summary>
    public class FALL_EVENT_RALRINIA
    {
        /// <summary>
        /// Nullable, so it reads null until an id is assigned.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public string DEPT_NAME { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string DIAGNOSE { get; set; }
        public string BED_NO { get; set; }
        public string NURSING_CLASS { get; set; }
        public string NURSE_NAME { get; set; }
        /// <summary>
        /// Nullable; a report without a date stays null.
        /// </summary>
        public DateTime? REPORT_DATE { get; set; }
        public string FALL_PASS { get; set; }
        /// <summary>
        /// A string flag, not a bool, so its allowed values are whatever callers write.
        /// </summary>
        public string IS_SCORE { get; set; }
        public string T { get; set; }
        public string P { get; set; }
        public string R { get; set; }
        public string BP { get; set; }
        public string SCRIPT { get; set; }
        /// <summary>
        /// The three part and area pairs that follow are independent strings; nothing keeps a part
        /// and its area consistent.
        /// </summary>
        public string FALL_INJURY { get; set; }
        public string FALL_INJURY_PART { get; set; }
        public string FALL_INJURY_AREA { get; set; }
        public string FALL_INJURY_PARTS { get; set; }
        public string FALL_INJURY_AREAS { get; set; }
        public string FALL_INJURY_PARTG { get; set; }
        public string FALL_INJURY_AREAG { get; set; }
        public string FALL_INJURY_PART_STATE { get; set; }
        public string FALL_INJURY_PART_DEATH { get; set; }
        /// <summary>
        /// DEAL_FALL and OTHER_DEAL_FALL are stored independently.
        /// </summary>
        public string DEAL_FALL { get; set; }
        public string OTHER_DEAL_FALL { get; set; }
        public string DEPT_DEAL_METHOD { get; set; }
        public string FALL_ANALY { get; set; }

        /// <summary>
        /// 追踪记录（不在本表中）
        /// </summary>
        public IList<Model.NURSE_TRACK_REMARK> TRACK_RECORD { get; set; }
    }
}
