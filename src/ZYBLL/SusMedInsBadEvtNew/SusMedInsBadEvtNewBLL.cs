/*
 * Saves, queries, updates and cancels card records by forwarding each call to an ISusMedInsBadEvt
 * data-access instance from GetDALInstance. SaveData adds one step of its own: after a successful
 * save, and only for certain EXAMINE_VERIFY_RESULT values, it calls AddProcessDataWhenAddCard.
 * That method builds a DATA_PROCESSING_LOG entry from the card and hands it to ProcessPageBLL.
 * Both steps use the same this.transfer. Some methods pass this.transfer to GetDALInstance and
 * others call it without one.
 */
using System;
using System.Data;
using ZYUtilTools;
using TelbeTo;

namespace ZYBLL.SusMedInsBadEvtNew
{
    public class SusMedInsBadEvtNewBLL : AbstractBLL
    {
        public SusMedInsBadEvtNewBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { 
        }
        /// <summary>
        /// The transfer given here is what SaveData, AddProcessDataWhenAddCard, UpdateCardState and
        /// the other methods that pass this.transfer hand on to their data access.
        /// </summary>
        public SusMedInsBadEvtNewBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { 
        }

        public bool SaveData(Model.SUS_MED_INS_BAD_EVT model)
        {
            // This data-access instance is bound to this.transfer, the same transfer that
            // AddProcessDataWhenAddCard later gives to ProcessPageBLL, so the card save and the
            // log entry go through one transfer.
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevtt = GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>(this.transfer);
            if (isusmedinsbadevtt.SaveData(model))
            {
                // EXAMINE_VERIFY_RESULT is nullable, and a lifted comparison with null is false. A
                // null result, or any value other than 2, 22, 43 or 5, writes no log entry and
                // returns true; for example 43 writes a log entry, while 10 returns true without
                // one.
                if ((model.EXAMINE_VERIFY_RESULT == 2M && null != model.EXAMINE_VERIFY_RESULT)
                || (model.EXAMINE_VERIFY_RESULT == 22M && null != model.EXAMINE_VERIFY_RESULT)
                || (model.EXAMINE_VERIFY_RESULT == 43M && null != model.EXAMINE_VERIFY_RESULT)
                || (model.EXAMINE_VERIFY_RESULT == 5M && null != model.EXAMINE_VERIFY_RESULT))
                {
                    // A false return here comes after the DAL save has already reported success,
                    // so the caller gets false when only the log step failed.
                    if (!this.AddProcessDataWhenAddCard(model))
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool AddProcessDataWhenAddCard(Model.SUS_MED_INS_BAD_EVT model)
        {
            ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(this.transfer, hisDataObj);

            Model.DATA_PROCESSING_LOG processLogModel = new Model.DATA_PROCESSING_LOG();
            // Only 22 and 43 get their own opinion text. The values 2 and 5, and any other value
            // including null when this method is called directly, all take the else branch.
            if (model.EXAMINE_VERIFY_RESULT == 22M && null != model.EXAMINE_VERIFY_RESULT)
            {
                processLogModel.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.EXAMINE_VERIFY_RESULT == 43M && null != model.EXAMINE_VERIFY_RESULT)
            {
                processLogModel.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                processLogModel.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }

            processLogModel.CARD_NAME = "可疑医疗器械不良事件";
            processLogModel.CARD_NO = model.CARD_ID;//传的是主索引
            processLogModel.CARD_TYPE = 0;
            // The log entry's date, department and person all come from the report fields, so the
            // entry is attributed to the reporter and the report date rather than to the current
            // time.
            processLogModel.PROCESSE_DATE = model.REPORT_DATE;
            processLogModel.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            processLogModel.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_ID;
            processLogModel.PROCESSE_NAME = model.REPORTER_AUTOGRAPH;
            processLogModel.PROCESSE_USER_ID = model.REPORTER_USER_ID;


            // The result of AddProcessDataAndUpdateCard is returned unchanged, and it becomes
            // SaveData's result.
            return processPageBLL.AddProcessDataAndUpdateCard(processLogModel);
        }
        /// <summary>
        /// 根据卡片查询不良事件
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <param name="OverTimeDeal"></param>
        /// <returns></returns>
        public System.Data.DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            // No transfer is passed here, unlike in SaveData. The query string and the
            // OverTimeDeal flag go to the DAL without any change.
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            return isusmedinsbadevt.IntegratedQuery(strSqlT, OverTimeDeal);
        }
        public System.Data.DataSet GetCardDataByCardId(string cardId)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            return isusmedinsbadevt.GetCardDataByCardId(cardId);
        }
        public System.Data.DataSet GetCardDataByCardIdTL(string cardId)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            return isusmedinsbadevt.GetCardDataByCardIdTL(cardId);
        }
        /// <summary>
        /// 保存卡片
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Boolean ModifyData(Model.SUS_MED_INS_BAD_EVT model, String CardState)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            if (CardState == "10")
            {
                return isusmedinsbadevt.ModifyData(model);
            }
            else
            {
                return isusmedinsbadevt.ModifyData(model);
            }
        }
        /// <summary>
        /// 在处理过程界面作废卡片
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            bool result = false;
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent imedicalnurseevent = base.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            // UpdateCancel runs only on an exact match of this string and before the state change.
            // Its return value is not checked, so the result depends only on UpdateCardState.
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                imedicalnurseevent.UpdateCancel(CARD_NO, card_no_english);
            }
            // The old state is passed along with the new one, and the DAL's result is returned as
            // this method's result.
            result = isusmedinsbadevt.UpdateCardState(CARD_NO, cardOldState, cardNewState);
            return result;
        }
        /// <summary>
        /// 作废数据
        /// </summary>
        /// <param name="strCardId"></param>
        /// <returns></returns>
        public Boolean CancelData(string strCardId)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            return isusmedinsbadevt.CancelData(strCardId);
        }

        /// <summary>
        /// 获取品牌信息
        /// </summary>
        public DataSet GETPICHLB(string cardNo)
        {
            // This uses the transfer-bound instance, like GETPICHSZ below, and returns the DAL's
            // DataSet for the card number.
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>(this.transfer);
            return isusmedinsbadevt.GETPICHLB(cardNo);
        }
        /// <summary>
        /// 获取品种信息
        /// </summary>
        public DataSet GETPICHSZ(string cardNo)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>(this.transfer);
            return isusmedinsbadevt.GETPICHSZ(cardNo);
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddData(Model.SUS_MED_INS_BAD_EVT model)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>(this.transfer);
            // Despite the method name, the model goes to the DAL's UpdateData, and that call's
            // result is returned.
            return isusmedinsbadevt.UpdateData(model);
        }

        public System.Data.DataSet Print(String cardNo)
        {
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            // This runs without a transfer and returns whatever DataSet the DAL builds for
            // printing the card.
            return isusmedinsbadevt.Print(cardNo);
        }

        /// <summary>
        /// 模糊查询名称
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        public DataSet GetEquipmentName(string inputStr)
        {
            // The input text is forwarded unchanged, so any trimming or empty-input handling is
            // left to the DAL.
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt isusmedinsbadevt = base.GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>(this.transfer);
            return isusmedinsbadevt.GetEquipmentName(inputStr);
        }

    }

}
