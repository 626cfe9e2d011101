/*
 * Exposes ADR statistical queries as a thin business layer. Every public method asks the base
 * class for an IOtherStatistical data-access object, passes its arguments to the method of the
 * same name on that object, and returns that call's DataTable unchanged. No filtering, validation
 * or caching happens here, so only the data layer interprets strWhere, the type selectors and the
 * JObject conditions. The class keeps no fields of its own, and its only state is whatever the
 * HISDataObj given to the constructor supplies to the base class.
 */
using System.Data;
using Newtonsoft.Json.Linq;
using ZYDAL.ADR.BOtherStatistical;
using ZYUtilTools;

namespace ZYBLL.BOtherStatistical
{
    /// <summary>
    /// Each method resolves its data-access object again on every call instead of storing it, so a
    /// new query added here should follow the same two-step pattern rather than rely on a shared
    /// instance field.
    /// </summary>
    public class OtherStatisticalBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// The HISDataObj is only forwarded to the base constructor, and nothing in this class
        /// reads it directly.
        /// </summary>
        public OtherStatisticalBLL(HISDataObj o)
            : base(o)
        {
        }


        /// <summary>
        /// 统计分析=》ADR=》其他统计分析=》接触方式、流程统计分析
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetExposureModeStatistical(string strWhere)
        {
            // strWhere is passed on unchanged, so an empty or null condition reaches the data
            // layer as it is, and the data layer decides how to treat it.
            IOtherStatistical dalOtherStatistical = GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetExposureModeStatistical(strWhere);
        }

        /// <summary>
        /// 统计分析=》职业统计分析
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetExposureModeStatisticalGb(string strWhere, string selType)
        {
            // selType is forwarded without any check, so the data layer handles an unrecognised
            // value.
            IOtherStatistical dalOtherStatistical = GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetExposureModeStatisticalGb(strWhere, selType);
        }



        /// <summary>
        /// 统计分析=》其他统计分析=》残留处置不良事件发生情况分布
        /// </summary>
        /// <returns>一个datatable结果集</returns>
        public DataTable GetDrugBadActionResultsStatistical(string strWhere)
        {
            IOtherStatistical dalOtherStatistical = GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetDrugBadActionResultsStatistical(strWhere);
        }



        /// <summary>
        ///  统计分析=》其他统计分析=》事件发生场所统计
        ///  <param name="strWhere">查询条件区间条件</param>
        ///  <param name="selectType">区分查询类型是按场所来筛选还是按不良事件类型来筛选</param>
        ///  <param name="eventTypeId">不良事件类型</param>
        ///  <param name="cardType">区分主/随访报告类型</param>
        ///  <returns>返回结果集</returns>
        /// </summary>
        public DataTable GetEventPlaceStatistical(string strWhere, string selectType, string eventTypeId, string cardType)
        {
            // The four strings go through in the same order as the signature. Swapping selectType
            // and eventTypeId would still compile, because both are plain strings, but would send
            // each value to the wrong parameter.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetEventPlaceStatistical(strWhere, selectType, eventTypeId, cardType);
        }




        /// <summary>
        /// 统计分析=》其他统计分析=》医疗机构、科室统计
        /// </summary>
        /// <param name="strWhere">查询条件区间条件</param>
        /// <param name="selectType">区分查询类型是医疗机构还是2级医疗机构</param>
        /// <param name="cardType">区分随访进度类型</param>
        /// <returns>返回结果集</returns>
        public DataTable GetHospitalProfessionStatistical(string strWhere, string selectType, string cardType)
        {
            // Argument order matters here too, since strWhere, selectType and cardType are all
            // strings and the compiler cannot catch a mix-up.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetHospitalProfessionStatistical(strWhere, selectType, cardType);
        }



        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计
        /// </summary>
        /// <param name="strWhere">查询条件区间条件</param>
        /// <param name="jo">查询条件</param>
        /// <returns>返回结果集</returns>
        public DataTable GetEventTimeStatistic(string strWhere, JObject jo)
        {
            // The JObject is handed over as a reference and not copied here, so if the data layer
            // changes it, the caller sees the change.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetEventTimeStatistic(strWhere, jo);
        }



        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计（所有）
        /// </summary>
        /// <param name="strWhere">查询条件区间条件</param>
        /// <param name="jo">查询条件</param>
        /// <returns>返回结果集</returns>
        public DataTable GetEventTimeStatisticWd(string strWhere, JObject jo)
        {
            // This wrapper differs from its neighbours only in which data-layer method it calls,
            // so the caller chooses between the event-time variants.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetEventTimeStatisticWd(strWhere, jo);
        }

        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计
        /// </summary>
        /// <param name="strWhere">查询条件区间条件</param>
        /// <param name="jo">查询条件</param>
        /// <returns>返回结果集</returns>
        public DataTable GetNewEventTimeStatistic(string strWhere, JObject jo)
        {
            // The arguments are the same as for GetEventTimeStatistic, so switching between the
            // two needs no change to how callers build strWhere or jo.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetNewEventTimeStatistic(strWhere, jo);
        }

        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计
        /// </summary>
        /// <param name="strWhere">查询条件区间条件</param>
        /// <param name="jo">查询条件</param>
        /// <returns>返回结果集</returns>
        public DataTable GetNewEventTimeStatisticSc(string strWhere, JObject jo, string selType, string eventType)
        {
            // selType and eventType follow jo in the call in the same order as in the signature,
            // and null values pass straight through.
            IOtherStatistical dalOtherStatistical = this.GetDALInstance<IOtherStatistical>();
            return dalOtherStatistical.GetNewEventTimeStatisticSc(strWhere, jo, selType, eventType);
        }



    }
}
