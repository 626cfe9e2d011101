/*
 * Query layer over IEventTypeDetailSearchSC for adverse event report cards. Each method fetches
 * the DAL with this.transfer and returns its result unchanged: either the largest identity key, or
 * a DataSet for one report type filtered by a condition string from the caller.
 */
using ZYModel;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYDAL.EventTypeDetailSearchSC;

namespace ZYBLL.EventTypeDetailSearchSC
{
    public class EventTypeDetailSearchSCBLL : TelbeTo.AbstractBLL
    {


        public EventTypeDetailSearchSCBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { 
        }
        
        public EventTypeDetailSearchSCBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 获取最大标识
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            // The key comes back as the DAL's string, with no parsing or increment done in this
            // class.
            IEventTypeDetailSearchSC ies = this.GetDALInstance<IEventTypeDetailSearchSC>(this.transfer);
            return ies.GetMaxIdentityKey();
        }

        /// <summary>
        /// 不良事件上报之药物错误
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public System.Data.DataSet GetListDrugError(string strWhere)
        {
            // strWhere is passed on untouched, so the caller must supply the whole filter text in
            // the form the DAL query expects; each search method below passes it the same way.
            IEventTypeDetailSearchSC ies = this.GetDALInstance<IEventTypeDetailSearchSC>(this.transfer);
            return ies.GetListDrugError(strWhere);

        }

        /// <summary>
        /// 不良事件上报之自控镇痛泵
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public System.Data.DataSet GetListArr(string strWhere)
        {
            IEventTypeDetailSearchSC ies = this.GetDALInstance<IEventTypeDetailSearchSC>(this.transfer);
            return ies.GetListArr(strWhere);
        }

        /// <summary>
        /// 不良事件上报之跌倒/坠床上报卡
        /// </summary>
        public System.Data.DataSet SearchDataFallEvent(string strWhere)
        {
            IEventTypeDetailSearchSC ies = this.GetDALInstance<IEventTypeDetailSearchSC>(this.transfer);
            return ies.SearchDataFallEvent(strWhere);
        }

        /// <summary>
        /// 不良事件上报之导管滑脱或非计划拔除上报卡
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public System.Data.DataSet SearchDataCatheter(string strWhere)
        {
            IEventTypeDetailSearchSC ies = this.GetDALInstance<IEventTypeDetailSearchSC>(this.transfer);
            return ies.SearchDataCatheter(strWhere);
        }
       
    }

    
}
