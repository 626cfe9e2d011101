/*
 * Plain holder for one infection site and its date on a report card; the date and ORDER_INDEX stay
 * null when unset.
 */
using System;

namespace Model
{
    /// <summary>
    /// 医院感染报告卡的感染部位及感染时间，表 HOS_INFECT_AREA_DATE（CARD_NO 为报告卡 INFECT_NO）
    /// </summary>
    public class HOS_INFECT_AREA_DATE
    {
        public string CARD_NO { get; set; }
        public string HOS_INFECT_AREA { get; set; }
        public DateTime? HOS_INFECT_DATE { get; set; }
        public decimal? ORDER_INDEX { get; set; }
    }
}
