/*
 * Thin business layer for the personal desktop view. Each public method gets an IMyDesktop
 * data-access object through GetDALInstance, using the transfer held by the base class, and
 * returns that object's DataTable unchanged. The two constructors differ only in whether a
 * transfer is supplied. No state is kept between calls, so the methods can be called in any order.
 */
#region using

using System.Data;
using System.Transactions;
using Model;
using ZYUtilTools;
using TelbeTo;

#endregion

namespace ZYBLL.MyDesktop
{
    public class MyDesktopBLL : AbstractBLL
    {
        public MyDesktopBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }
        public MyDesktopBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }
        /// <summary>
        /// 获取我的个人事件 各页签事件数量  参数中为用户id
        /// </summary>
        /// <returns></returns>
        public DataTable GetMyDutyEventNumber(string hidLoginUserDeptId)
        {
            ZYDAL.MyDesktop.IMyDesktop dal = GetDALInstance<ZYDAL.MyDesktop.IMyDesktop>(transfer);//实例化类
            return dal.GetMyDutyEventNumber(hidLoginUserDeptId);
        }
        /// <summary>
        /// 得到待处理事件 数据  根据 页签参数 ,加载对应的事件
        /// </summary>
        /// <returns></returns>
        public DataTable GetMyPendingEvent(string card_name,string strSqlT)
        {
            // card_name selects the tab and strSqlT is handed to the data layer exactly as
            // received; nothing here checks or escapes it.
            ZYDAL.MyDesktop.IMyDesktop dal = GetDALInstance<ZYDAL.MyDesktop.IMyDesktop>(transfer);//实例化类
            return dal.GetMyPendingEvent(card_name,strSqlT);
        }
        /// <summary>
        /// 得到我的相关事件数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMyRelatedEvent(string hidLoginUserSysId)
        {
            ZYDAL.MyDesktop.IMyDesktop dal = GetDALInstance<ZYDAL.MyDesktop.IMyDesktop>(transfer);//实例化类
            return dal.GetMyRelatedEvent(hidLoginUserSysId);
        }
        /// <summary>
        /// 根据 页签参数 ,加载对应的事件
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataByTerm(string card_name,string strSqlT)
        {
            ZYDAL.MyDesktop.IMyDesktop dal = GetDALInstance<ZYDAL.MyDesktop.IMyDesktop>(transfer);//实例化类
            return dal.GetDataByTerm(card_name,strSqlT);
        }
    }
}
