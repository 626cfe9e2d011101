/*
 * Business layer for drug-abuse survey records. Each method resolves IDrugAbuseSurveyList through
 * GetDALInstance with the inherited transfer and forwards the call to it; inserts first assign a
 * generated auto id and card number.
 */
using System;
using System.Data;
using System.Data.Common;
using ZYDAL.DrugAbuseSurveyList;
using TelbeTo;
using ZYModel;
using ZYUtilTools;

namespace ZYBLL.DrugAbuseSurveyList
{
    internal class DrugAbuseSurveyListBLL : AbstractBLL
    {
        #region 初开始始化对象

        public DrugAbuseSurveyListBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        public DrugAbuseSurveyListBLL(ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {
        }

        #endregion

        
        #region 数据操作

        /// <summary>
        /// 获取自增长键
        /// </summary>
        /// <returns></returns>
        private string GetMaxIdentityKey()
        {
            // The returned key feeds the card-number generator in AddDataParentAndChild, using the
            // same transfer as the insert that follows.
            IDrugAbuseSurveyList _DAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            return _DAL.GetMaxIdentityKey();
        }

        /// <summary>
        /// 登记表录入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddDataParentAndChild(Model.DRUG_ABUSE_SURVEY_LIST model)
        {
            IDrugAbuseSurveyList _DADrugAbuseSurveyListAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            // Card numbers are generated from the database clock and the current maximum key.
            // Element 0 becomes AUTO_ID through Convert.ToDecimal, which throws if the text is not
            // numeric, and element 1 becomes CARD_NO, overwriting any value from the form.
            DateTime _Now = DataBaseInfo.GetDataBaseNow();
            string[] _CardNo = ZYComm.GetNewCardNo(ReportCardNameType.DrugAbuseSurveyListCardNo, GetMaxIdentityKey(), _Now);
            model.AUTO_ID = Convert.ToDecimal(_CardNo[0]);
            model.CARD_NO = _CardNo[1];
            return _DADrugAbuseSurveyListAL.AddData(model);
        }

        /// <summary>
        /// 查询表数据信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            IDrugAbuseSurveyList _DAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            // strWhere is passed through unchanged, so callers supply it as ready-made SQL text.
            return _DAL.GetList(strWhere);
        }

        /// <summary>
        /// 作废报表数据
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        internal bool CancelData(string CardNo)
        {
            IDrugAbuseSurveyList _DAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            return _DAL.CancelData(CardNo);
        }

        /// <summary>
        /// 更新登记表录入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal bool UpdateDataParentAndChild(Model.DRUG_ABUSE_SURVEY_LIST model)
        {
            IDrugAbuseSurveyList _DAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            return _DAL.UpdateData(model);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        internal System.Data.DataSet Print(string cardNo)
        {
            IDrugAbuseSurveyList _DAL = GetDALInstance<IDrugAbuseSurveyList>(transfer);
            return _DAL.Print(cardNo);
        }

        #endregion

    }
}
