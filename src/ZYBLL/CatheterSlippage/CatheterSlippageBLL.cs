/*
 * Creates and updates catheter-slippage report cards and their nursing track records. Every data
 * call goes through a DAL instance from GetDALInstance bound to the transfer given at
 * construction. Adding a card draws an id and card number from the current maximum key and the
 * database time, inserts the card, then writes a processing-log entry via ProcessPageBLL. For
 * report type "1" it also stamps and inserts each track record under the new card number. Updating
 * follows the same shape but assigns no number and writes no log.
 */
using System;
using System.Data;
using ZYModel;
using ZYUtilTools;
using System.Data.OleDb;

namespace ZYBLL.CatheterSlippage
{
    /// <summary>
    /// CatheterSlippage
    /// </summary>
    public class CatheterSlippageBLL : TelbeTo.AbstractBLL
    {
        public CatheterSlippageBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        public CatheterSlippageBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        
        /// <summary>
        /// 获取表主键唯一值
        /// </summary>
        /// <returns></returns>
        public String GetMaxIdentityKey()
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);

            return dal.GetMaxIdentityKey();
        }


        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="reportType">1：添加并且跟踪  2：补录</param>
        /// <returns></returns>
        public bool AddDataParentAndChild(Model.CATHETER_SLIPPAGE model,string reportType)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            // Database time, not the local clock, dates both the generated card number and each
            // track record.
            DateTime nowTime = TelbeTo.DataBaseInfo.GetDataBaseNow();
            // Index 0 holds the numeric auto id and index 1 the card number. Both are set on the
            // model before the insert so that the log entry and track records can refer to
            // CARD_NO.
            string[] file_RECORD = ZYComm.GetNewCardNo(ReportCardNameType.BIZ_CATHETER_SLIPPAGE, this.GetMaxIdentityKey(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(file_RECORD[0]);
            model.CARD_NO = file_RECORD[1];
            NurseTrackRemark.NurseTrackRemarkBLL nursetrackBLL = new NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            // Short-circuit evaluation means the processing log is written only after the card
            // insert succeeds.
            if (dal.AddData(model) && AddProcessDataWhenAddCard(model))
            {
                // Any other report type stores the card without its TRACK_RECORD children.
                if (reportType == "1")
                {
                    foreach (var modelChild in model.TRACK_RECORD)
                    {
                        modelChild.CREAT_DATE = nowTime;
                        modelChild.CARD_NO = model.CARD_NO;
                        // Stops at the first failed track insert and returns false; records
                        // inserted by earlier iterations are not removed here.
                        if (!nursetrackBLL.AddNurseTrackRemarkData(modelChild))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 添加流程数据，更新表单卡片状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(Model.CATHETER_SLIPPAGE model)
        {
            // Built with this instance's transfer, so the log write shares it.
            ProcessPage.ProcessPageBLL processPageBLL = new ProcessPage.ProcessPageBLL(transfer, hisDataObj);

            Model.DATA_PROCESSING_LOG p = new Model.DATA_PROCESSING_LOG();
            // The review message depends on the card state: Kong asks the functional departments
            // to review, ZanCunZiLiao asks the department head, and any other state asks the
            // quality-management office for a first review.
            if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.Kong))
            {
                p.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室审核";
            }
            else if (model.REPORT_CARD_STATE == Convert.ToDecimal(ReportCardState.ZanCunZiLiao))
            {
                p.PROCESSE_OPINION = "提交不良事件处理单，请科主任审核";
            }
            else
            {
                p.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            p.CARD_NAME = "非计划性拔管事件";
            p.CARD_NO = model.CARD_NO;
            p.CARD_TYPE = 0;
            // The log entry takes the reporter, the reporting department and the report date from
            // the card rather than the current time or user.
            p.PROCESSE_DATE = model.REPORT_DATE;
            p.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            p.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_CODE;
            p.PROCESSE_NAME = model.REPORT_USER_NAME;
            p.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            return processPageBLL.AddProcessDataAndUpdateCard(p);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool AddData(Model.CATHETER_SLIPPAGE model)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            return dal.AddData(model);
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool UpdateDataParentAndChild(Model.CATHETER_SLIPPAGE model, string reportType)
        {
            // No new number is assigned and no processing log is written; only the card row
            // changes, plus new track records for type "1".
            DateTime nowDate = TelbeTo.DataBaseInfo.GetDataBaseNow();

            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            NurseTrackRemark.NurseTrackRemarkBLL nursetrackBLL = new NurseTrackRemark.NurseTrackRemarkBLL(hisDataObj);
            if (dal.UpdateData(model))
            {
                if (reportType == "1")
                {
                    foreach (var modelChild in model.TRACK_RECORD)
                    {
                        // Track records are inserted rather than replaced, so each type "1" update
                        // appends another set under the same card number.
                        modelChild.CREAT_DATE = nowDate;
                        modelChild.CARD_NO = model.CARD_NO;
                        if (!nursetrackBLL.AddNurseTrackRemarkData(modelChild))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool UpdateData(Model.CATHETER_SLIPPAGE model)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            return dal.UpdateData(model);
        }


        public DataSet Print(string CARD_NO)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            // Returns whatever data set the DAL builds for printing this one card.
            return dal.Print(CARD_NO);
        }


        /// <summary>
        /// 根据条件查询列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            // strWhere reaches the DAL unchanged.
            return dal.GetList(strWhere);
        }


        /// <summary>
        /// 按照编号删除数据
        /// </summary>
        public bool CancelData(string CardNo)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            return dal.CancelData(CardNo);
        }


        /// <summary>
        /// 保存卡片时修改表单状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ZYDAL.CatheterSlippage.ICatheterSlippage dal = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            ZYDAL.CatheterSlippage.ICatheterSlippage dal1 = this.GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            // Only the card number and the old and new states are passed to the DAL.
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
    }
}
