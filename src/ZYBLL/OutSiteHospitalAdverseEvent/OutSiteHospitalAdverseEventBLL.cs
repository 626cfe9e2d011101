/*
 * Business layer for OUT_ADVERSE_EVENT cards. Each method resolves IOutSiteHospitalAdverseEvent
 * against the current transfer and delegates to it. Adding a card first derives a new id and
 * number from the current maximum, and state updates are stamped with the database time.
 */
using System;
using System.Data;
using TelbeTo;
using Model;
using ZYUtilTools;
using ZYDAL.OutSiteHospitalAdverseEvent;
using TelbeTo.Out;

namespace ZYBLL.OutSiteHospitalAdverseEvent
{
    public class OutSiteHospitalAdverseEventBLL : AbstractBLL
    {
        public OutSiteHospitalAdverseEventBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        public OutSiteHospitalAdverseEventBLL(ZYUtilTools.ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
        #region 保存数据集合
        /// <summary>
        /// 取得最大CARD_ID、CARD_NO
        /// </summary>
        /// <returns></returns>
        public string GetMaxAndCardNo()
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            return OutSiteHospitalAdverseEventDal.GetMaxAndCardNo();
        }
        /// <summary>
        /// 添加不良反应数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddOutAdverseData(OUT_ADVERSE_EVENT model)
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            // The new number comes from the current maximum and the model's CREAT_DATE, which the
            // request handler sets from the database clock.
            string[] newCardNo = ZYComm.GetNewCardNo(ReportCardNameType.门诊院内不良事件, (GetMaxAndCardNo()), Convert.ToDateTime(model.CREAT_DATE));
            // Index 0 of the generated array becomes CARD_ID and index 1 CARD_NO, overwriting
            // anything the caller set.
            model.CARD_ID = Convert.ToDecimal(newCardNo[0]);
            model.CARD_NO = newCardNo[1];
            return OutSiteHospitalAdverseEventDal.AddOutAdverseData(model);
        }
        #endregion

        /// <summary>
        /// 修改不良反应数据
        /// </summary>
        /// <returns></returns>
        public bool UpdateOutAdverseData(OUT_ADVERSE_EVENT model)
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            return OutSiteHospitalAdverseEventDal.UpdateOutAdverseData(model);
        }
        public DataSet GetOutAdverseDataList(string strWhere)
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            // strWhere goes to the DAL as given; the callers shown pass AND-prefixed fragments,
            // one of them ending in ORDER BY.
            return OutSiteHospitalAdverseEventDal.GetOutAdverseDataList(strWhere);
        }
        public bool CancelOutAdverseDataData(string CARD_NO)
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            // The card number is forwarded unchanged.
            return OutSiteHospitalAdverseEventDal.CancelOutAdverseDataData(CARD_NO);
        }
        /// <summary>
        /// 修改单据状态
        /// </summary>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal cardState, string LastUpdateBy)
        {
            IOutSiteHospitalAdverseEvent OutSiteHospitalAdverseEventDal = GetDALInstance<IOutSiteHospitalAdverseEvent>(transfer);
            // The update time comes from the database clock, the same source the handler uses for
            // CREAT_DATE.
            DateTime dateTimeNow = DataBaseInfo.GetDataBaseNow();    //数据库中的DATETIME
            return OutSiteHospitalAdverseEventDal.UpdateCardState(CARD_NO, cardState, dateTimeNow, LastUpdateBy);
        }
    }

}
