/*
 * Business layer for suspicious medical device adverse event cards: it saves, modifies, cancels,
 * queries and changes the state of cards through the ISusMedInsBadEvt data layer. Saving a card
 * with one of four verify-result codes also writes a first processing-log entry through
 * ProcessPageBLL, which is given the same transfer as this class, so the card save and the log
 * write go through one transfer. UpdateCardState can first clear signature data through the
 * medical nurse event data layer, then changes the state.
 */
using System.Data;
using Model;
using ZYModel;
using ZYDAL;
using ZYDAL.SusMedInsBadEvt;
using ZYUtilTools;
using TelbeTo;
using ZYBLL.ProcessPage;

namespace ZYBLL.SusMedInsBadEvt
{
    /// <summary>
    /// 可疑医疗器械不良事件
    /// </summary>
    public class SusMedInsBadEvtBLL : AbstractBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SusMedInsBadEvtBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// Use this form when the writes must join a caller's transfer. SaveData,
        /// AddProcessDataWhenAddCard and UpdateCardState hand this.transfer to the objects they
        /// create.
        /// </summary>
        public SusMedInsBadEvtBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        #region 增加

        /// <summary>
        /// 存储可疑医疗器械不良事件
        /// </summary>
        /// <param name="model">可疑医疗器械不良事件实体</param>
        /// <returns>成功true,失败false</returns>
        public bool SaveData(SUS_MED_INS_BAD_EVT model)
        {
            // The data layer is bound to this.transfer here, unlike the no-argument GetDALInstance
            // calls used by the query, modify, cancel and state methods.
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>(this.transfer);
            if (dal.SaveData(model))
            {
                // Only these four verify-result codes start the workflow. For any other value the
                // card is saved without a log entry and true is returned. For example, a result of
                // 43 creates a log asking the department head or head nurse to review.
                if (model.EXAMINE_VERIFY_RESULT == 2 || model.EXAMINE_VERIFY_RESULT == 22 || model.EXAMINE_VERIFY_RESULT == 43 || model.EXAMINE_VERIFY_RESULT == 5)
                {
                    // If the log entry fails, false is returned even though dal.SaveData already
                    // succeeded, so the caller sees the whole save as failed.
                    if (!AddProcessDataWhenAddCard(model))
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
        #endregion

        #region 修改

        /// <summary>
        /// 修改可疑医疗器械不良事件
        /// </summary>
        /// <param name="model">可疑医疗器械不良事件实体</param>
        /// <param name="CardState">状态</param>
        /// <returns>成功true,失败false</returns>
        public bool ModifyData(SUS_MED_INS_BAD_EVT model,string CardState)
        {
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>();
            if (CardState == "10") //表单完成	录入阶段自动迁移
            {
                return dal.ModifyData(model);
            }
            else
            {

                return dal.ModifyData(model);
            }
        }
        #endregion

        #region 自动把流程数据添加（在增加时）
        /// <summary>
        /// 添加数据（被动可疑医疗器械不良事件添加时）
        /// </summary>
        public bool AddProcessDataWhenAddCard(SUS_MED_INS_BAD_EVT model)
        {
            ProcessPageBLL bids = new ProcessPageBLL(this.transfer, hisDataObj);
            DATA_PROCESSING_LOG processlogmodel = new DATA_PROCESSING_LOG();
            // The opinion text names the next reviewer by verify-result code. 22 goes to the
            // functional departments, 43 goes to the department head or head nurse, and 2, 5 or
            // any other value goes to the quality management office.
            if (model.EXAMINE_VERIFY_RESULT == 22)
            {
                processlogmodel.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";//审核意见
            }
            else if (model.EXAMINE_VERIFY_RESULT == 43)
            {
                processlogmodel.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";//审核意见
            }
            else
            {
                processlogmodel.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";//审核意见
            }
            processlogmodel.CARD_NAME = "可疑医疗器械不良事件";
            // The log entry takes the card id and the reporter's department, name, user id and
            // report date. The first processing step is therefore recorded under the reporter and
            // the report date.
            processlogmodel.CARD_NO = model.CARD_ID;//1表单编号
            processlogmodel.CARD_TYPE = 0;//3表单类型
            processlogmodel.PROCESSE_DATE = model.REPORT_DATE;//7审核日期
            processlogmodel.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;//8审核科室
            processlogmodel.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_ID;//8审核科室ID
            processlogmodel.PROCESSE_NAME = model.REPORTER_AUTOGRAPH;//6审核人签名
            processlogmodel.PROCESSE_USER_ID = model.REPORTER_USER_ID;//13审核人ID
            // ProcessPageBLL was built with this.transfer, so its writes go through the same
            // transfer as the card save in SaveData.
            return bids.AddProcessDataAndUpdateCard(processlogmodel);
        }
        #endregion


        #region 综合查询

        /// <summary>
        /// 综合查询
        /// </summary>
        /// <param name="strSqlT">sqltoptop</param>
        public DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>();
            return dal.IntegratedQuery(strSqlT, OverTimeDeal);
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除表单
        /// </summary>
        /// <param name="strCardId">表单id</param>
        public bool CancelData(string strCardId)
        {
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>();
            return dal.CancelData(strCardId);
        }

        #endregion

        #region 获取数据
        /// <summary>
        /// 根据卡片ID获取的Dataset不定长具体字段就不一一写了
        /// </summary>
        /// <param name="cardId">卡片Id</param>
        /// <returns>dataset集</returns>
        public DataSet GetCardDataByCardId(string cardId)
        {
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>();
            return dal.GetCardDataByCardId(cardId);
        }
        #endregion

        #region 修改表单状态
        /// <summary>
        /// 修改表单状态（修改操作中10自动，20-修改驳回没用，30审核不通过，40审核通过，50审核评价不通过，60审核评价通过，99作废）
        /// </summary>
        /// <param name="CARD_NO">表单id</param>
        /// <param name="cardOldState">现在状态</param>
        /// <param name="cardNewState">将来的状态</param>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ISusMedInsBadEvt dal = this.GetDALInstance<ISusMedInsBadEvt>();
            // dal comes from the no-argument overload, while dalMNE is bound to this.transfer.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dalMNE = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            //院领导拟制到下一个填报人时，把表单上的签名信息清除
            if (FIRST_TRIAL_RESULT == "补充拟制") {
                // The clearing call is issued before the state change, and its result is not
                // checked.
                dalMNE.UpdateCancel(CARD_NO, card_no_english);
            }
            // The method returns only the state update's result. cardOldState may be null and is
            // passed through unchanged.
            return dal.UpdateCardState(CARD_NO,cardOldState, cardNewState);
        }
        #endregion
    }
}
