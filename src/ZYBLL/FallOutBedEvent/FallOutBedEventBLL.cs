/*
 * Business layer for bed-exit and fall-from-bed events, sitting over IFallOutBedEvent. Each method
 * gets the data access object from GetDALInstance, passing the inherited transfer, and forwards
 * one call. AddDataParentAndChild stamps CREAT_DATE with the database time before inserting, while
 * AUTO_ID and CARD_NO come from the caller, as BFallOutBedEvent.AddData sets them. The ITransfer
 * constructor lets inserts run under a caller's transaction object.
 */
using System;
using System.Data;
using Model;
using ZYDAL.FallOutBedEvent;
using TelbeTo;
using ZYDAL;
using ZYUtilTools;
namespace ZYBLL.FallOutBedEvent
{
    /// <summary>
    /// 离床坠床管理业务逻辑BLL层 
    /// 为BFallOutBedEvent类提供接口
    /// </summary>
    public class FallOutBedEventBLL : AbstractBLL
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="hisDataObj">数据对象</param>
        public FallOutBedEventBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }

        /// <summary>
        /// 带事务的构造方法
        /// </summary>
        /// <param name="transfer">事务对象</param>
        /// <param name="hisDataObj">数据对象</param>
        public FallOutBedEventBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        /// <summary>
        /// 获取最大主键
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            // The key is returned as text; callers such as BFallOutBedEvent.AddData convert it to
            // decimal themselves.
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            return ifb.GetMaxIdentityKey();
        }
        /// <summary>
        /// 增加一条父项和子项数据
        /// </summary>
        /// <param name="model">父项实体类</param>
        /// <returns>bool 成功或者失败</returns>
        public bool AddDataParentAndChild(FALL_BED_EVENT model)
        {
            //提供访问数据库的接口
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            // CREAT_DATE follows the database clock, not the web server's.
            DateTime dt = DataBaseInfo.GetDataBaseNow();
            string[] newCardNoArr = ZYComm.GetNewCardNo(
                ReportCardNameType.fallEvent,
                ifb.GetMaxIdentityKey(),
                dt);//根据当前时间生成新的卡片编号
            model.CREAT_DATE = dt;
            // The model is inserted with the CARD_NO and AUTO_ID the caller already assigned, plus
            // the CREAT_DATE set just above.
            return ifb.AddData(model);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddData(FALL_BED_EVENT model)
        {
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            // Unlike AddDataParentAndChild, this inserts the model exactly as given and does not
            // set CREAT_DATE.
            return ifb.AddData(model);
        }
        /// <summary>
        /// 修改父项数据和子项数据
        /// </summary>
        /// <param name="model">父项实体类</param>
        /// <returns>bool 成功或者失败</returns>
        public bool UpdateDataParentAndChild(FALL_BED_EVENT model)
        {
            //提供访问数据库的接口
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            // This and UpdateData forward to the same data access UpdateData call, so either can
            // be used.
            return ifb.UpdateData(model);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateData(FALL_BED_EVENT model)
        {
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            return ifb.UpdateData(model);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public DataSet Print(string CARD_NO)
        {
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            // The card number is passed unchanged to the data layer's print query.
            return ifb.Print(CARD_NO);
        }
        /// <summary>
        /// 根据SQL 条件查询数据集
        /// </summary>
        /// <param name="strWhere">SQL 条件</param>
        /// <returns>满足此SQL条件的数据集</returns>
        public DataSet GetList(string strWhere)
        {
            IFallOutBedEvent ifb = GetDALInstance<IFallOutBedEvent>(transfer);
            // strWhere is used as given, so quoting values is up to callers, as BFallOutBedEvent
            // does by doubling single quotes.
            return ifb.GetList(strWhere);
        }
    }
}
