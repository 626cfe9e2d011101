/*
 * Thin facade that lets a page-bound object reach three separate business classes for card
 * records. Each lookup builds a fresh business object from the inherited hisDataObj and returns
 * its result unchanged, so no state is kept between calls.
 */
using System.Collections.Generic;
 
using TelbeTo;
using ZYUtilTools;
using ZYBLL.MedicalNurseEvent;
using ZYBLL.ALogisticsAdverse;
using ZYBLL.ProcessPage;
using System.Collections;

namespace ZYBLL
{
    public class GetProcessData:AbstractBound
    {
        /// <summary>
        /// Passes the page to the base class, which supplies the hisDataObj that every lookup below
        /// uses.
        /// </summary>
        public GetProcessData(AbstractSubPage page)
            : base(page)
        {
        }
        /// <summary>
        /// 按卡片状态和卡片编号查询出并发症上报中相关信息
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public Model.MEDICAL_NURSE_EVENT_ADAPTER GetAdapterMedicalAdverseEventModel(string CARD_NO)
        {
            // A new business object is made on each call and nothing is cached, so the result
            // always comes straight from the underlying query.
            MedicalNurseEventBLL MEBLL = new MedicalNurseEventBLL(hisDataObj);
            return MEBLL.GetAdapterMedicalAdverseEventModel(CARD_NO);
        }

        /// <summary>
        /// 查询出医疗安全事件相关信息
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public Model.ADMIN_ADVERSE_EVENT_ADAPTER GetAdapterAdminAdverseEvent(string CARD_NO)
        {
            ALogisticsAdverseBLL MEBLL = new ALogisticsAdverseBLL(hisDataObj);
            return MEBLL.GetAdapterAdminAdverseEvent(CARD_NO);
        }

        /// <summary>
        /// 按照卡片状态生成向心内公共接口传递的字符串
        /// </summary>
        /// <param name="CardState"></param>
        /// <returns></returns>
        public string SentContentByCardState(decimal CardState)
        {
            string strReturn = string.Empty;
            return strReturn;
        }

        /// <summary>
        /// 获取过程数据记录表信息
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
       public IList<Model.DATA_PROCESSING_LOG> GetProcessDataByCardNo(string CARD_NO)
        {
            // Same pattern for the process log: the list is returned as produced, with no
            // filtering here.
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            return bll.GetProcessDataByCardNo(CARD_NO);
        }
    }
}
