/*
 * Business layer for the newer fall event cards. Each method gets an IFallEventNew data-access
 * object through GetDALInstance with the inherited transfer and forwards the call. The two add
 * paths first read the highest auto id and the database time, then build AUTO_ID and CARD_NO with
 * ZYComm.GetNewCardNo, then insert. AddDataParentAndChild also writes a first processing-log entry
 * through a ProcessPageBLL that is handed the same transfer.
 */
using System;
using TelbeTo;
using System.Data;
using ZYUtilTools;
using ZYModel;
using Model;
using ZYDAL;
using ZYDAL.FallEventNew;
using Newtonsoft.Json;
using ZYBLL.FallEventNew;

namespace ZYBLL.FallEventNew
{
    /// <summary>
    /// 业务逻辑类FallEventNew
    /// </summary>
    public class FallEventNewBLL : AbstractBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FallEventNewBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="transfer">ITransfer接口</param>
        public FallEventNewBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        /// <summary>
        /// 获取数据库中最大的自动编号的ID
        /// </summary>
        public string GetMaxIdentityKey()
        {
            // Its result is passed to ZYComm.GetNewCardNo as the basis for the next card's AUTO_ID
            // and CARD_NO.
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.GetMaxIdentityKey();
        }
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public bool AddDataParentAndChild(Model.FALL_EVENT_NEW model)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);

            // The time comes from DataBaseInfo.GetDataBaseNow and feeds the card number together
            // with the max id.
            DateTime time = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //存储最大ID号
            string maxAutoIdentity = this.GetMaxIdentityKey();
            // Element 0 of the returned array becomes AUTO_ID, which throws if it is not numeric,
            // and element 1 becomes CARD_NO; the model carries both into the insert.
            string[] reportCardNO = ZYComm.GetNewCardNo(ReportCardNameType.CARD_NAME_FALL, maxAutoIdentity, time);
            model.AUTO_ID = Convert.ToDecimal(reportCardNO[0]);
            model.CARD_NO = reportCardNO[1];
            // Returns true only when the insert and the processing-log write both succeed. A false
            // from either returns false, and no rollback happens here.
            if (iFallEventNew.AddData(model))
            {
                if (this.AddProcessDataWhenAddCard(model))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 提交数据时的处理
        /// </summary>
        public bool AddProcessDataWhenAddCard(Model.FALL_EVENT_NEW model)
        {
            // The same transfer is handed to ProcessPageBLL, so the log write goes through the
            // same transfer object as the card insert.
            ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ZYBLL.ProcessPage.ProcessPageBLL(transfer, hisDataObj);
            DATA_PROCESSING_LOG DPL = new DATA_PROCESSING_LOG();
            // REPORT_CARD_STATE 22 and 43 each get their own opinion text; any other state gets
            // the initial-review text.
            if (model.REPORT_CARD_STATE == 22)
            {
                //质管员提交到职能科室，信息为职能人员看到的
                DPL.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室审核";
            }
            else if (model.REPORT_CARD_STATE == 43)
            {
                //普通护士向科主任提交
                DPL.PROCESSE_OPINION = "提交不良事件处理单，请科主任审核";
            }
            else
            {
                //一般护士向质管员提交
                DPL.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            DPL.CARD_NAME = "跌倒坠床事件";
            DPL.CARD_NO = model.CARD_NO;
            // The entry is stored as CARD_TYPE 0 and credited to the reporter; date, department
            // and user come from the model's report fields.
            DPL.CARD_TYPE = 0;
            DPL.PROCESSE_DATE = model.REPORT_DATE;
            DPL.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            DPL.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_CODE;

            DPL.PROCESSE_NAME = model.REPORT_USER_NAME;
            DPL.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            return processPageBLL.AddProcessDataAndUpdateCard(DPL);

        }

        /// <summary>
        /// 新增一条数据
        /// </summary>
        public bool AddData(Model.FALL_EVENT_NEW model)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.AddData(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool UpdateDataParentAndChild(Model.FALL_EVENT_NEW model)
        {
            // Calls IFallEventNew.UpdateData, the same call UpdateData makes below.
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.UpdateData(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool UpdateData(Model.FALL_EVENT_NEW model)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.UpdateData(model);
        }

        /// <summary>
        /// 根据单据条码查询该条单据数据
        /// </summary>
        /// <param name="CARD_NO">条码</param>
        /// <returns>单据实例数据集</returns>
        public DataSet Print(string CARD_NO)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.Print(CARD_NO);
        }

        /// <summary>
        /// 查询单据信息
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        public DataSet GetList(string strWhere)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.GetList(strWhere);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="CardNo">条码</param>
        /// <returns>true成功false失败</returns>
        public bool CancelData(string CardNo)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.CancelData(CardNo);
        }

        /// <summary>
        /// 更新单据状态
        /// </summary>
        /// <param name="CARD_NO">单据条码</param>
        /// <param name="cardOldState">更新前状态码,设为null表示忽略该条件</param>
        /// <param name="cardNewState">更新后状态码</param>
        /// <returns>true成功false失败</returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            IFallEventNew iFallEventNewOther = this.GetDALInstance<IFallEventNew>(transfer);
            // Only the card number and the two state values reach the data layer.
            return iFallEventNew.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }


        /// <summary>
        /// 新增一条数据
        /// </summary>
        public bool AddDataWuYuan(FALL_EVENT_NEW model)
        {
            // Numbers the card like AddDataParentAndChild but calls AddDataWuYuan and writes no
            // processing-log entry.
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);

            DateTime time = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //存储最大ID号
            string maxAutoIdentity = this.GetMaxIdentityKey();
            string[] reportCardNO = ZYComm.GetNewCardNo(ReportCardNameType.CARD_NAME_FALL, maxAutoIdentity, time);
            model.AUTO_ID = Convert.ToDecimal(reportCardNO[0]);
            model.CARD_NO = reportCardNO[1];
            if (iFallEventNew.AddDataWuYuan(model))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查询记录
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetWuYuanList(string strWhere)
        {
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.GetWuYuanList(strWhere);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        internal bool UpdateDataWuYuan(FALL_EVENT_NEW model)
        {
            // Internal, so it can only be called from inside this assembly.
            IFallEventNew iFallEventNew = this.GetDALInstance<IFallEventNew>(transfer);
            return iFallEventNew.UpdateDataWuYuan(model);
        }
    }
}
