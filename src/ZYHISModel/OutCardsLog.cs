/*
 * Carries one OUT_CARDS_LOG row for OutCardsLogDAL, which sends every property as a parameter when
 * it inserts or updates a row.
 */
using System;

namespace ZYHISModel
{
    /// <summary>
    /// 门诊读卡器卡的操作记录，表 OUT_CARDS_LOG
    /// </summary>
    public class OutCardsLog
    {
        /// <summary>
        /// InserOutCardsLog sets this from SEQ_OUT_CARDS_LOG before inserting, and
        /// UpdateOutCardsLog uses it to find the row.
        /// </summary>
        public decimal CardLogId { get; set; }
        public DateTime CreateTime { get; set; }
        public decimal OutCardId { get; set; }
        public string OutCardNo { get; set; }
        public string OperatorId { get; set; }
        public string OperatorDeptId { get; set; }

        /// <summary>
        /// 操作类型，见 LogType
        /// </summary>
        public int LogType { get; set; }
        public int OldCardType { get; set; }
        public int CardStatus { get; set; }
        public int OldCardStatus { get; set; }
        public string OldOutCardNo { get; set; }
        public string SignBankCardCode { get; set; }
    }
}
