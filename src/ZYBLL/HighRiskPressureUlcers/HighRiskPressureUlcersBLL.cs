/*
 * Business-layer wrapper for two kinds of report card: high-risk pressure ulcer registration cards
 * and medical-device-related pressure injury cards. Each method gets an IHighRiskPressureUlcers
 * data-access instance through GetDALInstance with the inherited transfer, forwards one call to it
 * and returns that call's result. Adding a card is a three-step path: read the current maximum
 * card data from the data layer, pass it with the database clock to ZYComm.GetNewCardNo to get a
 * new ID and number, write both onto the model, then insert it.
 */
using System;
using System.Data;
using ZYDAL.HighRiskPressureUlcers;
using ZYUtilTools;
using ZYBLL;
using TelbeTo;

namespace ZYBLL.HighRiskPressureUlcers
{
    /// <summary>
    /// 高风险压疮登记卡
    /// </summary>
    public class HighRiskPressureUlcersBLL : AbstractBLL
    {
        public HighRiskPressureUlcersBLL(HISDataObj hisDataObj) : base(hisDataObj) { }

        public HighRiskPressureUlcersBLL(ZYUtilTools.ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj) { }

        /// <summary>
        /// Generates the card ID and number before the insert, so callers must not set them. The
        /// database clock is read here rather than local time.
        /// </summary>
        public bool AddHighRiskPressureUlcersDatas(Model.HIGH_RISK_PRESSURE_ULCERS model)
        {

            // The same timestamp feeds number generation and CREAT_DATE, so both agree on one
            // instant.
            DateTime now = DataBaseInfo.GetDataBaseNow();
            // 获取新的填报卡编号
            string[] cardInfo = ZYComm.GetNewCardNo(ReportCardNameType.高风险压疮登记卡,
                GetMaxAndCardNo(), now);
            // Element 0 is the numeric ID and element 1 the display number; Convert.ToDecimal
            // throws FormatException if element 0 is not numeric.
            model.CARD_ID = Convert.ToDecimal(cardInfo[0]);
            model.CARD_NO = cardInfo[1];
            model.CREAT_DATE = now;

            if (AddHighRiskPressureUlcersData(model))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts the model as given, with no number generation; AddHighRiskPressureUlcersDatas
        /// calls this after filling in the ID and number.
        /// </summary>
        public bool AddHighRiskPressureUlcersData(Model.HIGH_RISK_PRESSURE_ULCERS model)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.Add(model);
        }

        /// <summary>
        /// Returns the data layer's current maximum card data for pressure ulcer cards, which
        /// GetNewCardNo uses to derive the next number.
        /// </summary>
        public string GetMaxAndCardNo()
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(this.transfer);
            return instanceDAL.GetMaxAndCardNo();
        }

        /// <summary>
        /// strWhere is handed to the data layer unchanged as the filter.
        /// </summary>
        public DataSet SearchHighRiskPressureUlcersData(string strWhere)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.GetCardData(strWhere);
        }

        public DataSet GetHighRiskPressureUlcersDataByCardNo(string CARD_NO)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            // The card number string is passed to the data layer's GetCardDataByCardId method.
            return instanceDAL.GetCardDataByCardId(CARD_NO);
        }

        public bool UpdateHighRiskPressureUlcersByCardNo(Model.HIGH_RISK_PRESSURE_ULCERS model)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            if (instanceDAL.Update(model))
            {
                return true;
            }

            return false;
        }

        public bool CancelHighRiskPressureUlcersData(string CARD_NO)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.CancelData(CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal cardState, string LastUpdateBy)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            DateTime now = DataBaseInfo.GetDataBaseNow();
            // Only the card number and new state reach the data layer.
            return instanceDAL.UpdateCardState(CARD_NO, cardState);
        }
        /// <summary>
        /// 医疗器械相关性压力性损伤
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>

        public bool AddMedicalDeviceInjury(Model.MEDICAL_DEVICE_INJURY model)
        {

            // Same numbering flow as AddHighRiskPressureUlcersDatas, but it uses this card type
            // and the MDI maximum.
            DateTime now = DataBaseInfo.GetDataBaseNow();
            // 获取新的填报卡编号
            string[] cardInfo = ZYComm.GetNewCardNo(ReportCardNameType.医疗器械相关性压力性损伤,
                GetMaxAndCardNoMDI(), now);
            model.CARD_ID = Convert.ToDecimal(cardInfo[0]);
            model.CARD_NO = cardInfo[1];


            if (AddMedicalDeviceInjurys(model))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the MDI card type its own maximum, so its numbering is separate from pressure
        /// ulcer cards.
        /// </summary>
        public string GetMaxAndCardNoMDI()
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(this.transfer);
            return instanceDAL.GetMaxAndCardNoMDI();
        }
        public bool AddMedicalDeviceInjurys(Model.MEDICAL_DEVICE_INJURY model)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.AddMedicalDeviceInjurys(model);
        }
        public bool ModifyMedicalDeviceInjury(Model.MEDICAL_DEVICE_INJURY model)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            // The data layer's Update overload is chosen at compile time by the
            // MEDICAL_DEVICE_INJURY argument type, so it is not the one
            // UpdateHighRiskPressureUlcersByCardNo calls.
            return instanceDAL.Update(model);
        }

        public DataSet GetReportCardDataByCardNoMDI(string cardNo)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.GetReportCardDataByCardNoMDI(cardNo);
        }

        public DataSet SearchEventDataMDI(string strWhere)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.GetCardDataMDI(strWhere);
        }
        public bool CancelEventDataMDI(string str_cardNo)
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.CancelEventDataMDI(str_cardNo);
        }
        /// <summary>
        /// Looks up the department class data for the given department ID and returns the DataSet
        /// as is.
        /// </summary>
        public DataSet SearchDeptClassId(string deptId) 
        {
            IHighRiskPressureUlcers instanceDAL = GetDALInstance<IHighRiskPressureUlcers>(transfer);
            return instanceDAL.SearchDeptClassId(deptId);
        
        }
    }
}
