/*
 * Business logic for complaint event cards, delegating storage to an IComPlaintEvent data access
 * object obtained through GetDALInstance. When constructed with a transfer, SaveMainTableData,
 * ModifyMainTableData, GetMaxAndCardNo and AddProcessDataWhenAddCard pass it on, so their writes
 * join the caller's transaction. GetReportCardDataByCardNo, IntegratedQuery, CancelData,
 * PrintComplaintEvent and the card-state update call GetDALInstance without passing it. SaveData
 * generates the card number, inserts the main row and, for states other than 10, writes the first
 * process-log entry.
 */
using System;
using System.Data;
using ZYUtilTools;
using ZYModel.ZYAERS;
using ZYDAL.ComPlaintEvent;
using ZYBLL.ProcessPage;
using Model;
using ZYDAL.MedicalNurseEvent;
using TelbeTo;

namespace ZYBLL.ComplaintEvent
{
    internal class ComPlaintEventBll : TelbeTo.AbstractBLL
    {
        public ComPlaintEventBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }

        public ComPlaintEventBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }

        /// <summary>
        /// 新增不良事件记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SaveData(COMPLAINT_EVENT model)
        {
            #region 赋值
            //取当前数据服务器时间
            DateTime dtNowDate = DataBaseInfo.GetDataBaseNow();
            //调用公用方法生成  主表卡片编码和流水号
            string[] cardNoAndCardId = new string[2];
            // The new sequence number and card number are derived from the card type, the current
            // maximum read through the transfer-bound DAL, and database time. Element 0 is the
            // sequence number and element 1 is the card number; a non-numeric element 0 makes
            // Convert.ToDecimal throw.
            cardNoAndCardId = ZYComm.GetNewCardNo(ReportCardNameType.ComplaintEvent, this.GetMaxAndCardNo(), dtNowDate);
            //流水号
            model.CARD_ID = Convert.ToDecimal(cardNoAndCardId[0]);
            //卡号
            model.CARD_NO = cardNoAndCardId[1];
            // Creation time comes from the database server clock, not the web server.
            model.CREAT_DATE = dtNowDate;
            #endregion

            //判断生成的卡号是否正确
            if (string.IsNullOrEmpty(model.CARD_NO) || model.CARD_NO == "0")
            {
                return false;
            }
            else
            {
                //操作数据库保存主表数据
                if (!SaveMainTableData(model))
                {
                    return false;
                }

                // State 10 skips the process log. Any other state writes the first log entry
                // through the same transfer, and a failure there returns false so the caller rolls
                // back the main-row insert too.
                if (model.REPORT_CARD_STATE != Convert.ToDecimal("10"))
                {
                    if (!AddProcessDataWhenAddCard(model))
                        return false;
                }
                string cardNo = model.CARD_NO;
                return true;
            }
        }

        /// <summary>
        /// 修改不良事件记录
        /// </summary>
        /// <param name="model">COMPLAINT_EVENT</param>
        /// <returns>bool</returns>
        public bool ModifyComPlaintEventData(COMPLAINT_EVENT model)
        {
            //修改主表
            if (!ModifyMainTableData(model)) return false;
            return true;
        }

        /// <summary>
        /// 修改主表记录
        /// </summary>
        /// <param name="model">COMPLAINT_EVENT</param>
        /// <returns>bool</returns>
        public bool ModifyMainTableData(COMPLAINT_EVENT model)
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>(transfer);
            return dal.ModifyMainTableData(model);
        }

        /// <summary>
        /// 获取生产流水号和卡片编码
        /// </summary>
        /// <returns>返回生产流水号和卡片编码</returns>
        public string GetMaxAndCardNo()
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>(transfer);
            return dal.GetMaxAndCardNo();
        }

        /// <summary>
        /// 保存主表数据
        /// </summary>
        /// <param name="model">COMPLAINT_EVENT</param>
        /// <returns>保存成功返回true</returns>
        public bool SaveMainTableData(COMPLAINT_EVENT model)
        {

            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>(transfer);
            return dal.SaveData(model);
        }

        /// <summary>
        /// （增加了不良事件后）插入流程日志表 
        /// </summary>
        /// <param name="model"></param>
        public bool AddProcessDataWhenAddCard(COMPLAINT_EVENT model)
        {
            ProcessPageBLL blls = new ProcessPageBLL(transfer, hisDataObj);
            DATA_PROCESSING_LOG dataLog = new DATA_PROCESSING_LOG();
            // The opinion text depends on the state: ReportFillInOK and CardFinishSubDept each
            // have their own text, and every other state, such as Submitted or DeptSubmitted, gets
            // the third text.
            if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.ReportFillInOK))//上报填制完成
            {
                dataLog.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.CardFinishSubDept))
            {
                dataLog.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                dataLog.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }

            // The entry is written with CARD_TYPE 0, dated by the model's REPORT_DATE, and
            // attributed to the patient's department and to the reporter.
            dataLog.CARD_NAME = "投诉不良事件";
            dataLog.CARD_NO = model.CARD_NO;
            dataLog.CARD_TYPE = Convert.ToDecimal(0);
            dataLog.PROCESSE_DATE = model.REPORT_DATE;//上报日期即当前日期
            dataLog.PROCESSE_DEPTMENT = model.PAT_DEPT_NAME;
            dataLog.PROCESSE_DEPTMENT_ID = model.PAT_DEPT_ID;
            dataLog.PROCESSE_NAME = model.REPORTER;
            dataLog.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            return blls.AddProcessDataAndUpdateCard(dataLog);
        }

        /// <summary>
        /// 根据卡片编码(不良事件简要信息)
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public DataSet GetReportCardDataByCardNo(string cardId)
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>();
            return dal.GetReportCardDataByCardNo(cardId);
        }

        /// <summary>
        /// 修改卡片状态,卡片状态正常值不会为Null. (当前卡片状态，新卡片状态)
        /// </summary>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)//主表卡号
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>();
            // Only the medical-nurse DAL receives the transfer. UpdateCancel runs only when
            // FIRST_TRIAL_RESULT equals the literal text checked below, while the state update
            // runs in every case.
            IMedicalNurseEvent ma = this.GetDALInstance<IMedicalNurseEvent>(this.transfer);
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                ma.UpdateCancel(CARD_NO, card_no_english);
            }
            // The old and new states are handed to the DAL, which returns whether the update
            // succeeded.
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <returns>DataSet</returns>
        public DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>();
            return dal.IntegratedQuery(strSqlT, OverTimeDeal);
        }

        /// <summary>
        /// 作废不良事件
        /// </summary>
        /// <param name="strCardId">主表卡号</param>
        /// <returns></returns>
        public bool CancelData(string strCardId)
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>();
            return dal.CancelData(strCardId);
        }

        /// <summary>
        /// 打印不良事件卡片
        /// </summary>
        /// <param name="cardNo">主表卡号</param>
        /// <returns></returns>
        public DataSet PrintComplaintEvent(string cardNo)
        {
            IComPlaintEvent dal = GetDALInstance<IComPlaintEvent>();
            return dal.PrintComplaintEvent(cardNo);
        }
    }
}
