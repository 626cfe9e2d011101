/*
 * Business layer for catheter-slippage reports. Each method gets the ICatheterSlippageHS
 * data-access instance through GetDALInstance with the inherited transfer and passes its call
 * through. The two constructors differ only in whether a transfer reaches the base class; AddData
 * in the page handler uses the transfer overload so it can execute or roll back afterwards.
 * AddDataParentAndChild alone adds logic, assigning a new id and card number before the insert.
 */
using System;
using System.Data;

namespace ZYBLL.CatheterSlippageHS
{
    #region 导管滑脱病情上报
    /// <summary>
    /// 导管滑脱病情上报
    /// </summary>
    public class CatheterSlippageHSBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// Overload without a transfer, used by the read, update and cancel handlers.
        /// </summary>
        public CatheterSlippageHSBLL(ZYUtilTools.HISDataObj hisDataObj) : base(hisDataObj) { }

        /// <summary>
        /// Overload that hands a transfer to the base, so DAL calls made through this object run
        /// under it.
        /// </summary>
        public CatheterSlippageHSBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj) : base(transfer, hisDataObj) { }


        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.GetMaxIdentityKey();
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        public bool AddDataParentAndChild(Model.CATHETER_SLIPPAGE_HS model)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            // GetNewCardNo gets the module type, the current maximum key and this time, and
            // returns an array: element 0 becomes AUTO_ID and element 1 becomes CARD_NO.
            DateTime dt = TelbeTo.DataBaseInfo.GetDataBaseNow();
            string[] cardNo= ZYUtilTools.ZYComm.GetNewCardNo(ZYUtilTools.ReportCardNameType.ModuleTongYongGeWei, GetMaxIdentityKey(), dt);
            // Convert.ToDecimal throws if element 0 is not numeric. Both keys are written onto the
            // caller's model, which lets the page handler report CARD_NO after the insert.
            model.AUTO_ID = Convert.ToDecimal(cardNo[0]);
            model.CARD_NO = cardNo[1];
            return mydal.AddData(model);
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        public bool AddData(Model.CATHETER_SLIPPAGE_HS model)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.AddData(model);
        }


        /// <summary>
        /// 修改数据
        /// </summary>
        public bool UpdateDataParentAndChild(Model.CATHETER_SLIPPAGE_HS model)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            // Does the same as UpdateData; both forward to the DAL's UpdateData.
            return mydal.UpdateData(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public bool UpdateData(Model.CATHETER_SLIPPAGE_HS model)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.UpdateData(model);
        }

        /// <summary>
        /// 打印数据
        /// </summary>
        public DataSet Print(string CARD_NO)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.Print(CARD_NO);
        }

        /// <summary>
        /// 获取列表
        /// </summary>  
        public DataSet GetList(string strWhere)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.GetList(strWhere);
        }

        /// <summary>
        /// 作废数据
        /// </summary>  
        public bool CancelData(string CardNo)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.CancelData(CardNo);
        }

        /// <summary>
        /// 获取导管滑脱Excel的数据
        /// </summary>
        /// <returns></returns>
        public DataSet SearchDataList(string strWhere) {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.SearchDataList(strWhere);
        }

        /// <summary>
        /// 作废导管滑脱病理性压力损伤原因
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelDataPressureSkinInjuryCardNO(string CardNo)
        {
            ZYDAL.CatheterSlippageHS.ICatheterSlippageHS mydal = this.GetDALInstance<ZYDAL.CatheterSlippageHS.ICatheterSlippageHS>(transfer);
            return mydal.CancelDataPressureSkinInjuryCardNO(CardNo);
        }

    }
    #endregion
}
