/*
 * Business layer for message-handling records, where each method fetches an IDealDetailPage
 * data-access object bound to this.transfer and passes its argument through. When built with the
 * transfer-taking constructor, as BDealDetailPage does, its update is committed or rolled back by
 * that caller.
 */
using System.Data;
using System.Web;
using ZYDAL;
using ZYModel.ZYAERS;
using ZYUtilTools;
using TelbeTo;

namespace ZYBLL.DealDetailPage
{
    /// <summary>
    /// 处理页面的信息
    /// </summary>
    public class DealDetailPageBll : AbstractBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hisDataObj"></param>
        public DealDetailPageBll(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="hisDataObj"></param>
        public DealDetailPageBll(ZYUtilTools.ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// 显示所有信息
        /// </summary>
        public DataSet GetDealDetailPage(string UserSysId)
        {
            ZYDAL.DealDetailPage.IDealDetailPage dal = this.GetDALInstance<ZYDAL.DealDetailPage.IDealDetailPage>(this.transfer);
            // UserSysId is the ID-list string that BDealDetailPage gets from
            // ProcessPageBLL.GetAllUserSysId.
            return dal.GetDealDetailPage(UserSysId);
        }

        /// <summary>
        /// 添加处理明细
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public bool AddDealDetail(ZYModel.ZYAERS.MESSAGE_DEAL_DETAIL models)
        {
            ZYDAL.DealDetailPage.IDealDetailPage dal = this.GetDALInstance<ZYDAL.DealDetailPage.IDealDetailPage>(this.transfer);
            // Uses the same transfer, so the insert is committed or rolled back with the caller's
            // other work.
            return dal.AddDealDetail(models);
        }

        /// <summary>
        /// 修改处理状态
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool UpdateDealDetailPage(string cardId)
        {
            ZYDAL.DealDetailPage.IDealDetailPage dal = this.GetDALInstance<ZYDAL.DealDetailPage.IDealDetailPage>(this.transfer);
            // Its bool result decides whether BDealDetailPage commits or rolls back.
            return dal.UpdateDealDetailPage(cardId);
        }
    }
}
