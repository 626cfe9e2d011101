/*
 * Connects the drug-use event handlers to the IDrugUseEventHS data-access object: each method
 * fetches it through GetDALInstance, using the Transfer from the base class, and passes the call
 * on. The Transfer, when one is given, comes from the two-argument constructor. Only the add path
 * does its own work: it takes the database time and the current maximum key, gets a new card
 * number, and stamps the model with it before inserting.
 */
using System;
using ZYUtilTools;
using System.Data;
using ZYDAL.DrugUseEventHS;

namespace ZYBLL.DrugUseEventHS
{
    public class DrugUseEventHSBLL : TelbeTo.AbstractBLL
    {
        public DrugUseEventHSBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// Used when the caller will commit or roll back; AddData in BDrugUseEventHS passes its
        /// Transfer here.
        /// </summary>
        public DrugUseEventHSBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }


        # region 获取最大值
        /// <summary>
        /// 获取最大值
        /// </summary>
        /// <returns></returns>
        private string GetMaxIdentityKey()
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            return AERS_NEW_Dal.GetMaxIdentityKey();
        }
        #endregion

        #region 一级光标和二级光标添加记录
        /// <summary>
        /// 一级光标和二级光标添加记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddDataParentAndChild(Model.DRUG_USE_EVENT_HS model)
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            // The database server's clock, not the web server's, is used to form the card number.
            DateTime DateNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo returns an array whose element 0 becomes the numeric AUTO_ID and
            // element 1 the card number string; Convert.ToDecimal throws if element 0 is not
            // numeric.
            string[] CardNumber = ZYComm.GetNewCardNo(ReportCardNameType.Drug_Use_Hospital, GetMaxIdentityKey(), DateNow);
            model.AUTO_ID = Convert.ToDecimal(CardNumber[0]);
            model.CARD_NO = CardNumber[1];
            // The caller reads model.CARD_NO after this returns to report the new card number.
            return AERS_NEW_Dal.AddData(model);
        }
        # endregion

        # region 根据ID及卡号查询不良事件用药报告
        /// <summary>
        /// 根据ID及卡号查询不良事件用药报告
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            return AERS_NEW_Dal.GetList(strWhere);
        }
        # endregion

        #region 修改记录

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal bool UpdateDataParentAndChild(Model.DRUG_USE_EVENT_HS model)
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            return AERS_NEW_Dal.UpdateData(model);
        }
        #endregion
        #region 根据卡号删除记录

        internal bool CancelData(string CardNo)
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            return AERS_NEW_Dal.CancelData(CardNo);
        }
        #endregion
        /// <summary>
        /// Fetches the data for one card number through the same data-access object, using the same
        /// Transfer as the other methods.
        /// </summary>
        public DataSet Print(string CARD_NO)
        {
            IDrugUseEventHS AERS_NEW_Dal = GetDALInstance<IDrugUseEventHS>(transfer);
            return AERS_NEW_Dal.Print(CARD_NO);
           
        }
    }
}
