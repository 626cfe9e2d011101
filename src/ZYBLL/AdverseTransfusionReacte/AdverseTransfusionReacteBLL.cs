/*
 * Business logic for transfusion adverse-reaction report cards. Every database call is delegated
 * to an IAdverseTransfusionReacte DAL built through the inherited GetDALInstance with this
 * instance's transfer. Adding a card assigns a new card id and number from the database time and
 * the current maximum card number, then inserts the card. For some report states it also writes a
 * processing-log entry through ProcessPageBLL on the same transfer. Updates are gated by report
 * state, state changes can first cancel a related medical-nurse-event record, and the rest are
 * thin queries returning DataSets.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZYUtilTools;
using ZYDAL;
using ZYDAL.AdverseTransfusionReacte;
using ZYDAL.MedicalNurseEvent;
using TelbeTo;
using ZYBLL.ProcessPage;

namespace ZYBLL.AdverseTransfusionReacte
{
    public class AdverseTransfusionReacteBLL : AbstractBLL
    {
        #region 构造方法
        public AdverseTransfusionReacteBLL(HISDataObj hisDataObj) : base(hisDataObj) { }
        public AdverseTransfusionReacteBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj) { }
        #endregion
        #region 增加数据
        /// <summary>
        /// 增加数据
        /// </summary>
        public bool AddAdverseTransfusionReacteDatas(Model.ADVERSE_TRANSFUSION_REACTER model)
        {

            //产生一个新卡单
            DateTime creatDate = DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo returns an array whose first element becomes the numeric CARD_ID and
            // whose second becomes the CARD_NO string. The same creatDate feeds both the number
            // and CREAT_DATE.
            string[] CardNO = ZYComm.GetNewCardNo(ReportCardNameType.不良事件报告卡, GetMaxAndCardNo(), creatDate);

            model.CARD_ID = Convert.ToDecimal(CardNO[0]);
            model.CARD_NO = CardNO[1];
            model.CREAT_DATE = creatDate;
            if (AddAdverseTransfusionReacteData(model))
            {
                // Only states 2, 22, 43 and 5 write a processing-log entry; any other state, for
                // example 10, just inserts the card. If logging fails, false is returned even
                // though the card insert has already run.
                if (model.REPORT_CARD_STATE == 2 || model.REPORT_CARD_STATE == 22 || model.REPORT_CARD_STATE == 43 || model.REPORT_CARD_STATE == 5)
                {
                    if (!AddProcessDataWhenAddCard(model))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 增加一条记录到不良事件卡表
        /// </summary>
        /// <param name="model">要增加的值(其中cardno,cardid,year,creator不用赋值,程序自动赋值)</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool AddAdverseTransfusionReacteData(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objIAdverseTransfusionReacte.Add(model);
        }

        /// <summary>
        /// 插入流程表
        /// </summary>
        /// <param name="model">ADVERSE_TRANSFUSION_REACTER</param>
        /// <returns>bool</returns>
        public bool AddProcessDataWhenAddCard(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            // The process BLL shares this transfer and HIS data object, so the log write goes
            // through the same transfer as the card insert.
            ProcessPageBLL objProcessPageBLL = new ProcessPageBLL(this.transfer, this.hisDataObj);
            Model.DATA_PROCESSING_LOG objDataProcessingLog = new Model.DATA_PROCESSING_LOG();

            // The opinion text depends on the state. For 22 it asks the functional department for
            // a first review, and for 43 it asks the department head to review. Any other state,
            // such as 2 or 5 from AddAdverseTransfusionReacteDatas, gets a generic request to
            // handle the card promptly.
            if (model.REPORT_CARD_STATE == 22)
            {
                objDataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.REPORT_CARD_STATE == 43)
            {
                objDataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请科主任审核";
            }
            else
            {
                objDataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请及时处理";
            }

            // The log entry is filed under the reporting clinician. Report time, department name
            // and id, reporter name and user id are copied from the card, and NEXT_STEP_STATE and
            // CARD_TYPE are fixed at 0.
            objDataProcessingLog.NEXT_STEP_STATE = 0;
            objDataProcessingLog.CARD_NAME = "输血不良反应事件";
            objDataProcessingLog.CARD_NO = model.CARD_NO;
            objDataProcessingLog.CARD_TYPE = 0;
            objDataProcessingLog.PROCESSE_DATE = model.CLINICAL_REPORT_TIME;
            objDataProcessingLog.PROCESSE_DEPTMENT = model.CLINICAL_REPORT_DEPT_NAME;
            objDataProcessingLog.PROCESSE_DEPTMENT_ID = model.CLINICAL_REPORT_DEPT_ID;
            objDataProcessingLog.PROCESSE_NAME = model.CLINICAL_REPORTER;
            objDataProcessingLog.PROCESSE_USER_ID = model.CLINICAL_REPORT_USER_SYS_ID;

            return objProcessPageBLL.AddProcessDataAndUpdateCard(objDataProcessingLog);

        }
        #endregion
        #region 获得最大卡单号
        /// <summary>
        /// 获得最大卡单号
        /// </summary>
        public string GetMaxAndCardNo()
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objIAdverseTransfusionReacte.GetMaxAndCardNo();
        }
        #endregion
        #region 获得输血不良反应卡列表  SearchAdverseTransfusionReacteData
        /// <summary>
        /// 获得输血不良反应卡列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="OverTimeDeal">overTime或者承办科主任审阅</param>
        /// <returns>dataset</returns>
        public DataSet SearchAdverseTransfusionReacteData(string strWhere, string OverTimeDeal)
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objIAdverseTransfusionReacte.GetCardData(strWhere, OverTimeDeal);
        }
        #endregion
        #region 获得输血不良反应卡数据
        /// <summary>
        /// 获得输血不良反应卡数据
        /// </summary>
        public DataSet GetAdverseTransfusionReacteDataByCardNo(string CARD_NO)
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            // The card number is passed unchanged to the DAL's GetCardDataByCardId.
            return objIAdverseTransfusionReacte.GetCardDataByCardId(CARD_NO);
        }
        #endregion
        #region LoadPrintParameter
        public DataSet GetAdverseTransfusionReacteDataByCardNo(string CARD_NO, string printType)
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            // Same lookup as the one-argument overload, with printType also forwarded to the DAL.
            return objIAdverseTransfusionReacte.GetCardDataByCardId(CARD_NO, printType);
        }
        #endregion
        #region 更新输血不良反应卡数据
        /// <summary>
        /// 更新输血不良反应卡数据
        /// </summary>
        /// <param name="model">model</param>
        /// <returns>布尔型</returns>
        public bool UpdateAdverseTransfusionReacteByCardNo(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            IAdverseTransfusionReacte objIAdverseTransfusionReacte = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            //该段代码用于当卡单新建之后，不良事件处理卡保存的过程。
            if (model.REPORT_CARD_STATE == 10)//如果表格保存，不进行任何判断。
            {
                if (objIAdverseTransfusionReacte.Update(model))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For any state other than 10, the update runs only when select(CARD_NO) returns
                // true. Otherwise nothing is written and false is returned.
                if (objIAdverseTransfusionReacte.select(model.CARD_NO))
                {
                    return objIAdverseTransfusionReacte.Update(model);
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
        #region 取消不良事件处理卡
        /// <summary>
        ///  取消不良事件处理卡
        /// </summary>
        public bool CancelAdverseTransfusionReacteData(string CARD_NO)
        {
            IAdverseTransfusionReacte objIAvro = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objIAvro.CancelData(CARD_NO);
        }
        #endregion
        #region 更新数据的状态
        /// <summary>
        /// 更新数据的状态
        /// </summary>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            IAdverseTransfusionReacte objIAvro = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            IMedicalNurseEvent medical = this.GetDALInstance<IMedicalNurseEvent>(this.transfer);
            // The related medical-nurse-event record is cancelled through UpdateCancel only when
            // the first-trial result is 补充拟制, keyed by the card number and card_no_english. Its
            // result is not checked, and the state update below runs either way.
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                medical.UpdateCancel(CARD_NO, card_no_english);
            }
            // cardOldState, which may be null, is passed together with the new state.
            return objIAvro.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
        #endregion
        #region 输血不良反应记录表 个体信息
        /// <summary>
        /// InFectionDetailData
        /// </summary>
        /// <param name="card_no">card_no</param>
        /// <returns>dataset</returns>
        public DataSet InFectionDetailData(string card_no)
        {
            IAdverseTransfusionReacte objIAR = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objIAR.InFectionDetailData(card_no);
        }
        #endregion
        #region 按查询条件获取数据
        /// <summary>
        /// 按查询条件获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>数据集</returns>
        public DataSet LoadingTransfusionData(string strWhere)
        {
            IAdverseTransfusionReacte objiar = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objiar.LoadingTransfusionData(strWhere);
        }
        #endregion
        #region LoadingTransfusionChildData
        /// <summary>
        /// 按查询条件获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>数据集</returns>
        public DataSet LoadingTransfusionChildData(string strWhere)
        {
            IAdverseTransfusionReacte objiar = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            return objiar.LoadingTransfusionChildData(strWhere);
        }
        #endregion
        #region 更新输血反应记录
        /// <param name="model">不良反应事件卡数据</param>
        public bool AddData(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            IAdverseTransfusionReacte objiar = this.GetDALInstance<IAdverseTransfusionReacte>(this.transfer);
            // Calls the DAL's UpdateData, not Add, with the whole model.
            return objiar.UpdateData(model);
        }
        #endregion

        /// <summary>
        /// 根据CardId获取数据
        /// </summary>
        /// <param name="cardId">CardId</param>
        /// <returns>dataset</returns>
        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            // The parameterless GetDALInstance also uses this.transfer, so the DAL is set up the
            // same way as in the other methods.
            IAdverseTransfusionReacte iADVERSE_TRANSFUSION_REACTEDal = this.GetDALInstance<IAdverseTransfusionReacte>();
            return iADVERSE_TRANSFUSION_REACTEDal.GetCardDataByCardIdTL(cardId);
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="cardNo">cardNo</param>
        /// <returns>DataSet</returns>
        public DataSet PrintTL(string cardNo)
        {
            IAdverseTransfusionReacte iADVERSE_TRANSFUSION_REACTEDal = this.GetDALInstance<IAdverseTransfusionReacte>();
            return iADVERSE_TRANSFUSION_REACTEDal.PrintTL(cardNo);
        }
    }
}
