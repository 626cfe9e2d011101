/*
 * Business layer for fall events and VTE events, sitting over the IFallEvent data access
 * interface. Each method gets an IFallEvent from GetDALInstance, passing the inherited transfer
 * object, and forwards to one of its methods. The two add methods do more first: they read the
 * database server's current time and ask ZYComm.GetNewCardNo for a new id and card number, based
 * on that time and the current maximum card number. They stamp both onto the model before
 * inserting it. The ITransfer constructor lets a caller pass in its own transaction object, which
 * every method then hands to GetDALInstance.
 */
using System;
using System.Data;
using ZYDAL.FallEvent;
using Model;
using ZYModel.ZYAERS;
using TelbeTo;
using ZYUtilTools;

namespace ZYBLL.FallEvent
{
    /// <summary>
    /// 跌倒事件业务逻辑BLL层 
    /// 为BFallEvent类提供接口
    /// </summary>
    public class FallEventBLL : AbstractBLL
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="hisDataObj">数据对象</param>
        public FallEventBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }

        /// <summary>
        /// 带事务的构造方法
        /// </summary>
        /// <param name="transfer">事务对象</param>
        /// <param name="hisDataObj">数据对象</param>
        public FallEventBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 添加一条跌倒新数据
        /// </summary>
        /// <param name="model">跌倒事件实体类</param>
        /// <returns>bool 成功或者失败</returns>
        public bool AddFallEventDate(FALL_EVENT model)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // One timestamp feeds both the card number and CREAT_DATE, so the two always agree,
            // and both follow the database clock rather than the web server's clock.
            DateTime dt = DataBaseInfo.GetDataBaseNow();
            //根据当前时间生成新的卡片编号
            string[] newCardNoArr = ZYComm.GetNewCardNo(
                ReportCardNameType.fallEvent,
                iFallEvent.GetMaxAndCardNo(),
                dt);
            // GetNewCardNo's result is read as a pair: element 0 becomes the numeric CARD_ID and
            // element 1 the CARD_NO text. If element 0 is not numeric, Convert.ToDecimal throws
            // and Add is never reached.
            model.CARD_ID = Convert.ToDecimal(newCardNoArr[0]);
            model.CARD_NO = newCardNoArr[1];
            model.CREAT_DATE = dt;
            //添加跌倒数据
            return iFallEvent.Add(model);
        }

        /// <summary>
        /// 修改跌倒事件数据库数据
        /// <param name="model">跌倒事件实体类</param>
        /// </summary>
        public bool UpdateFallEventData(FALL_EVENT model)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // No new card number is made on update; the model's existing CARD_ID and CARD_NO are
            // passed through unchanged to the data layer.
            return iFallEvent.Update(model);
        }

        /// <summary>
        /// 根据SQL条件，搜索视图数据库数据，返回所有满足的数据集信息
        /// </summary>
        /// <param name="strWhere">SQL条件</param>
        /// <returns>满足条件的数据集对象</returns>
        public DataSet SearchFallEventData(string strWhere, string eventType)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // Only the exact string "1" selects GetCardData. Any other value, including null or an
            // empty string, falls through to GetCardData1. strWhere is passed as-is, so the caller
            // must build and escape it.
            if (eventType == "1")
            {
                return iFallEvent.GetCardData(strWhere);
            }
            else
            {
                return iFallEvent.GetCardData1(strWhere);
            }
        }

        /// <summary>
        /// 根据卡片编号获得视图数据库数据集信息
        /// </summary>
        /// <param name="CARD_NO">卡片编号</param>
        /// <returns>数据集对象</returns>
        public DataSet GetFallEventDataByCardNo(string CARD_NO)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // The card number string is passed unchanged to GetCardDataByCardId.
            return iFallEvent.GetCardDataByCardId(CARD_NO);
        }

        /// <summary>
        /// 打印集合
        /// </summary>
        /// <param name="CARD_NO">卡片编号</param>
        /// <returns>打印数据集</returns>
        public DataSet Print(string CARD_NO)
        {
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            return iFallEvent.Print(CARD_NO);
        }

        /// <summary>
        /// 根据卡片编号，修改数据库的作废字段
        /// </summary>
        /// <param name="CARD_NO">卡片编号</param>
        /// <returns>bool 成功或失败</returns>
        public bool CancelFallEventData(string CARD_NO)
        {
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // The record is identified only by CARD_NO; no check is made here that it exists.
            return iFallEvent.CancelData(CARD_NO);
        }

        /// <summary>
        /// 修改卡片状态
        /// </summary>
        /// <param name="CARD_NO">卡片编号</param>
        /// <param name="cardState">卡片状态码</param>
        /// <returns>true/false</returns>
        public bool UpdateCardState(string CARD_NO, decimal cardState)
        {
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // cardState is forwarded without any range check, so the data layer receives whatever
            // code the caller supplies.
            return iFallEvent.UpdateCardState(CARD_NO, cardState);
        }

        /// <summary>
        /// 添加一条VTE事件新数据
        /// </summary>
        /// <param name="model">VTE事件实体类</param>
        /// <returns>bool 成功或者失败</returns>
        public bool AddVteEventDate(VTE_EVENT model)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // This follows the same steps as AddFallEventDate, but uses the vteEvent name type and
            // GetMaxAndVteCardNo. VTE cards therefore draw numbers from their own maximum rather
            // than the fall-event one.
            DateTime dt = DataBaseInfo.GetDataBaseNow();
            //根据当前时间生成新的卡片编号
            string[] newCardNoArr = ZYComm.GetNewCardNo(
                ReportCardNameType.vteEvent,
                iFallEvent.GetMaxAndVteCardNo(),
                dt);
            // Element 0 fills ID and element 1 fills CARD_NO. REPORT_TMIE takes the same database
            // time used to generate the number.
            model.ID = Convert.ToDecimal(newCardNoArr[0]);
            model.CARD_NO = newCardNoArr[1];
            model.REPORT_TMIE = dt;
            //添加VTE事件数据
            return iFallEvent.AddVteEventDate(model);
        }
        /// <summary>
        /// 根据SQL条件获得VTE事件数据集信息
        /// </summary>
        /// <param name="strWhere">SQL条件</param>
        /// <returns>数据集对象</returns>
        public DataSet SearchVteEventData(string strWhere)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // The SQL condition text goes straight through to the data layer, so quoting is the
            // caller's job.
            return iFallEvent.SearchVteEventData(strWhere);
        }
        /// <summary>
        /// 根据cardNo得到vte事件
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetVteDataByCardNo(string cardNo)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // The card number goes straight to the data layer's VTE lookup.
            return iFallEvent.GetVteDataByCardNo(cardNo);
        }
        /// <summary>
        /// 修改事件内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateVteEventDataCardNo(VTE_EVENT model)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // The VTE model is forwarded as-is; no card number or report time is regenerated on
            // update.
            return iFallEvent.UpdateVteEventDataCardNo(model);
        }
        /// <summary>
        /// 作废
        /// </summary>
        /// <param name="str_cardNo"></param>
        /// <returns></returns>
        public bool CancelVteEventData(string str_cardNo)
        {
            //提供访问数据库的接口
            IFallEvent iFallEvent = GetDALInstance<IFallEvent>(transfer);
            // Only the card number identifies which VTE record to cancel.
            return iFallEvent.CancelVteEventData(str_cardNo);
        }

    }
}
