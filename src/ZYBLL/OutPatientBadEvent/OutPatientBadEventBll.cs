/*
 * Business logic for outpatient adverse-event report cards. SaveData allocates a new card id and
 * number from the current maximum and the database clock, then saves the main row. Unless the
 * report state is 10, it then appends a processing-log entry through ProcessPageBLL, with opinion
 * text chosen by state. UpdateCardState changes a card's state, first calling UpdateCancel on the
 * IMedicalNurseEvent DAL when the first-trial result is 补充拟制. The other members pass straight
 * through to IOutPatientBadEvent for edit, lookup, integrated query and cancel.
 */
using System;
using Model;
using System.Data;
using ZYBLL.ProcessPage;
using TelbeTo;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYDAL.MedicalNurseEvent;
using ZYDAL;
namespace ZYBLL.OutPatientBadEvent
{
    class OutPatientBadEventBll : AbstractBLL
    {
        public OutPatientBadEventBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        public OutPatientBadEventBll(ZYUtilTools.ITransfer transfer
            , HISDataObj hisDataObj
            )
            : base(transfer, hisDataObj)
        { }
        #region 保存数据集合
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public bool SaveData(OUT_PATIENT_BADEVENT model)
        {
            // The database clock, not the web server's, supplies both the time used for number
            // generation and CREAT_DATE.
            DateTime currentTime = DataBaseInfo.GetDataBaseNow();
            string[] newCardNo = new string[2];
            // The generated array is read as the id at index 0 and the number at index 1;
            // Convert.ToDecimal throws if index 0 is not numeric text.
            newCardNo = ZYComm.GetNewCardNo(ReportCardNameType.门诊不良事件, GetMaxAndCardNo(), currentTime);
            model.CARD_ID = Convert.ToDecimal(newCardNo[0]);
            model.CARD_NO = newCardNo[1];
            model.CREAT_DATE = currentTime;

            // An empty or "0" card number returns false before anything is written.
            if (string.IsNullOrEmpty(model.CARD_NO) || model.CARD_NO == "0")
            {
                return false;
            }

            if (!SaveMainTableData(model)) return false;
            // State 10 saves only the main row; any other state, e.g. 22, also adds a processing
            // log. If that step fails, false is returned after the main row has already been
            // written through the same transfer.
            if (model.REPORT_CARD_STATE != Convert.ToDecimal("10"))
            {
                if (!AddProcessDataWhenAddCard(model)) return false;
            }

            return true;
        }
        public string GetMaxAndCardNo()
        {
            IOutPatientBadEvent outPatientBadEventDal = GetDALInstance<IOutPatientBadEvent>(transfer);
            return outPatientBadEventDal.GetMaxAndCardNo();
        }
        /// <summary>
        /// 保存主表数据
        /// </summary>
        /// <returns></returns>
        public bool SaveMainTableData(OUT_PATIENT_BADEVENT model)
        {
            IOutPatientBadEvent outPatientBadEventDal = GetDALInstance<IOutPatientBadEvent>(transfer);
            return outPatientBadEventDal.SaveData(model);
        }
        /// <summary>
        /// 保存操作流程数据
        /// </summary>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(OUT_PATIENT_BADEVENT model)
        {
            // Built on this instance's transfer, so the log entry and the card update done by
            // AddProcessDataAndUpdateCard share the transfer used for the main save.
            ProcessPageBLL processPageBLL = new ProcessPageBLL(transfer, hisDataObj);
            DATA_PROCESSING_LOG dataProLog = new DATA_PROCESSING_LOG();
            // States 22 and 43 each get their own opinion text naming the next reviewer; every
            // other state falls through to the last text.
            if (model.REPORT_CARD_STATE == 22)
            {
                dataProLog.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.REPORT_CARD_STATE == 43)
            {
                dataProLog.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                dataProLog.PROCESSE_OPINION = "提交不良事件处理单，请质控办初审";
            }
            dataProLog.CARD_NAME = "门诊不良事件";
            dataProLog.CARD_NO = model.CARD_NO;
            // Every entry created here gets CARD_TYPE 0.
            dataProLog.CARD_TYPE = 0;
            dataProLog.PROCESSE_DATE = model.REPORT_DATE;
            dataProLog.PROCESSE_DEPTMENT = model.PAT_DEPT_NAME;
            dataProLog.PROCESSE_DEPTMENT_ID = model.PAT_DEPT_ID;
            dataProLog.PROCESSE_NAME = model.REPORTER;
            dataProLog.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            return processPageBLL.AddProcessDataAndUpdateCard(dataProLog);
        }
        /// <summary>
        /// 更改单据状态
        /// </summary>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            IOutPatientBadEvent outPatientBadEventDal = GetDALInstance<IOutPatientBadEvent>();
            IMedicalNurseEvent inpatientBadEventDao = GetDALInstance<IMedicalNurseEvent>(transfer);
            // Only this exact text triggers UpdateCancel with CARD_NO and card_no_english; its
            // result is ignored, and the method returns only the state update's result.
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                inpatientBadEventDao.UpdateCancel(CARD_NO, card_no_english);
            }
            return outPatientBadEventDal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
        #endregion
        /// <summary>
        /// Editing changes only the main table; no processing log is added.
        /// </summary>
        public bool ModifyOutPatientEventData(OUT_PATIENT_BADEVENT model)
        {
            if (!ModifyMainTableData(model)) return false;

            return true;
        }

        /// <summary>
        /// 修改主表数据
        /// </summary>
        /// <returns></returns>
        public bool ModifyMainTableData(OUT_PATIENT_BADEVENT model)
        {
            IOutPatientBadEvent outPatientBadEventDal = GetDALInstance<IOutPatientBadEvent>(transfer);
            return outPatientBadEventDal.ModifyMainTableData(model);
        }

        #region 数据查询

        public DataSet GetReportCardDataByCardNo(string cardId)
        {
            IOutPatientBadEvent outPatientBadEventDal =
                GetDALInstance<IOutPatientBadEvent>();
            return outPatientBadEventDal.GetReportCardDataByCardNo(cardId);
        }

        /// <summary>
        /// 综合查询
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <param name="OverTimeDeal"></param>
        /// <returns></returns>
        public DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            IOutPatientBadEvent outPatientBadEventDal =
                GetDALInstance<IOutPatientBadEvent>();
            return outPatientBadEventDal.IntegratedQuery(strSqlT, OverTimeDeal);

        }
        #endregion
        public bool CancelData(string strCardId)
        {
            IOutPatientBadEvent outPatientBadEventDal =
                GetDALInstance<IOutPatientBadEvent>();
            // strCardId is forwarded to the DAL unchanged.
            return outPatientBadEventDal.CancelData(strCardId);

        }
    }
}
