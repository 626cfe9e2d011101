/*
 * Business layer for medication-error cards. Each method gets the IDrugError data object through
 * GetDALInstance with this instance's transfer, so objects built with a Transfer run their writes
 * in the caller's transaction. Objects built with the one-argument constructor pass no transfer.
 * Adding a card numbers it from the current maximum key and database time, inserts it, and then
 * writes the first processing-log row on the same transfer.
 */
using System;
using Model;
using System.Data;

using ZYDAL.DrugError;
using ZYUtilTools;
using TelbeTo;
using ZYBLL.ProcessPage;

namespace ZYBLL.DrugError
{
    /// <summary>
    /// 药物错误BLL
    /// </summary>
    public class DrugErrorBLL : AbstractBLL
    {
        /// <summary>
        /// 无事务的构造
        /// </summary>
        /// <param name="hisDataObj">当前操作信息</param>
        public DrugErrorBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// 有事务的构造
        /// </summary>
        /// <param name="transfer">事务处理</param>
        /// <param name="hisDataObj">当前操作信息</param>
        public DrugErrorBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// Reads the current maximum key, which GetNewCardNo uses as the base for the next AUTO_ID
        /// and card number.
        /// </summary>
        public string GetMaxIdentityKey()
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.GetMaxIdentityKey();
        }
        /// <summary>
        /// GetNewCardNo returns the new AUTO_ID at index 0 and the card number at index 1, and both
        /// are written onto the caller's model. Because of &amp;&amp;, the log row is skipped when
        /// the insert fails. True means both succeeded, and the caller decides whether to commit or
        /// roll back.
        /// </summary>
        public bool AddDataParentAndChild(DRUG_ERROR model)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            DateTime now = DataBaseInfo.GetDataBaseNow();
            String[] result = ZYComm.GetNewCardNo(ReportCardNameType.给药错误不良事件, GetMaxIdentityKey(), now);
            model.AUTO_ID = Convert.ToDecimal(result[0]);
            model.CARD_NO = result[1];
            if (idrugError.AddData(model) && this.AddProcessDataWhenAddCard(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool AddData(DRUG_ERROR model)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.AddData(model);
        }

        public bool AddProcessDataWhenAddCard(DRUG_ERROR model)
        {
            ProcessPageBLL ProcessPageBll = new ProcessPageBLL(this.transfer, hisDataObj);
            DATA_PROCESSING_LOG dataProcessingLog = new DATA_PROCESSING_LOG();
            // The log text follows the starting state that GetDrugErrorModel set: functional
            // department review, department director review, or quality office initial review for
            // any other value.
            if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.职能科室审核))
            {
                dataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室审核";
            }
            else if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.科主任审核))
            {
                dataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请科主任审核";
            }
            else
            {
                dataProcessingLog.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            dataProcessingLog.CARD_NAME = "给药错误不良事件";
            dataProcessingLog.CARD_NO = model.CARD_NO;
            // The first log row uses CARD_TYPE 0 and names the reporter as the processor.
            // PROCESSE_DATE is copied from the report date, so it is null when no report date was
            // given.
            dataProcessingLog.CARD_TYPE = Convert.ToDecimal(0);
            dataProcessingLog.PROCESSE_DATE = model.REPORT_DATE; ;
            dataProcessingLog.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            dataProcessingLog.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_CODE;
            dataProcessingLog.PROCESSE_NAME = model.REPORT_USER_NAME;
            dataProcessingLog.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            return ProcessPageBll.AddProcessDataAndUpdateCard(dataProcessingLog);
        }
        /// <summary>
        /// Only the card row is updated. No child rows are written, so this behaves the same as
        /// UpdateData.
        /// </summary>
        public bool UpdateDataParentAndChild(DRUG_ERROR model)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.UpdateData(model);
        }

        public bool UpdateData(DRUG_ERROR model)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.UpdateData(model);
        }

        public DataSet Print(string CARD_NO)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.Print(CARD_NO);
        }

        public DataSet GetList(string strWhere)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.GetList(strWhere);
        }

        public bool CancelData(string CardNo)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.CancelData(CardNo);
        }

        /// <summary>
        /// Only the card number and the old and new states are passed on. The result is the data
        /// object's success flag.
        /// </summary>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            IDrugError idrugError = GetDALInstance<IDrugError>(this.transfer);
            IDrugError drugError = GetDALInstance<IDrugError>(this.transfer);
            return idrugError.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
    }
}
