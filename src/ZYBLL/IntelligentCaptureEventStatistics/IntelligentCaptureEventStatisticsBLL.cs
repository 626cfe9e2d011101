/*
 * Thin business layer over IIntelligentCaptureEventStatistics. Each search gets the data-access
 * object through GetDALInstance with the inherited transfer and returns its DataTable. The
 * caller's condition text is passed through unchanged.
 */
using System.Data;
using ZYHISDAL;
using TelbeTo;
using ZYUtilTools;
using ZYDAL.IntelligentCaptureEventStatistics;

namespace ZYBLL.IntelligentCaptureEventStatistics
{
    public class IntelligentCaptureEventStatisticsBLL :AbstractBLL
    {
        public IntelligentCaptureEventStatisticsBLL(HISDataObj hisDataObj) : base(hisDataObj)
        {

        }
        public IntelligentCaptureEventStatisticsBLL(ITransfer transfer,HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {

        }
        /// <summary>
        /// 管理员查询
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable IntelligentCaptureEventSearch(string strWhere)
        {
            IIntelligentCaptureEventStatistics idal = this.GetDALInstance<IIntelligentCaptureEventStatistics>(transfer);
            // strWhere arrives as built by BIntelligentCaptureEventStatistics, a run of leading
            // AND clauses, and is forwarded as is.
            return idal.IntelligentCaptureEventSearch(strWhere);
        }
        /// <summary>
        /// 查询不良事件列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable SearchIntelligentCaptureEventData(string strWhere)
        {
            IIntelligentCaptureEventStatistics idal = this.GetDALInstance<IIntelligentCaptureEventStatistics>(transfer);
            // This query also receives the IDENTIFICATION clause that the caller appends.
            return idal.SearchIntelligentCaptureEventData(strWhere);
        }
    }
}
