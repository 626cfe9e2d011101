/*
 * Carries one OUT_CARDS row for OutCardsDAL, whose column aliases match these property names;
 * UpdateOutCards writes every property back, keyed by OutCardId.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 门诊读卡器的卡，表 OUT_CARDS
    /// </summary>
    public class OutCards
    {
        public decimal OutCardId { get; set; }
        public string OutCardNo { get; set; }
        public int CardType { get; set; }

        /// <summary>
        /// 卡状态，见 CardStatus
        /// </summary>
        public int CardStatus { get; set; }
        public string SignBankCardCode { get; set; }
        public string LockOperatorId { get; set; }
        public int LockWorkstationId { get; set; }
    }
}
