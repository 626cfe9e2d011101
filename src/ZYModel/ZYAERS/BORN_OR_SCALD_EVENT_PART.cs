/*
 * Holds one injured part as plain strings; only CARD_NO ties it to a parent, and nothing here
 * enforces that link.
 */
namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 灼烫事件的烫伤部位，按 CARD_NO 属于一张灼烫事件报告
    /// </summary>
    public class BORN_OR_SCALD_EVENT_PART
    {
        public string CARD_NO { get; set; }
        public string INJURY_PART { get; set; }
        public string INJURY_AREA { get; set; }
        public string ZZ_INJURY { get; set; }
        public string PART_SHOW { get; set; }
        public string BORN_LEVEL { get; set; }
    }
}
