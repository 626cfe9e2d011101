/*
 * Business logic for high-risk pressure injury record cards: it creates, queries, edits, cancels,
 * changes the state of and audits these records. Each method resolves an IHighRiskPressureSores
 * data-access object through GetDALInstance with the inherited transfer field and forwards its
 * arguments, so the constructor used decides which transfer every data call receives. Creating a
 * card is a chain: AddHighRiskPressureSoresDatas reads database time and the current number
 * through GetMaxAndCardNo, lets ZYComm build the new identifiers, stamps them on the model and
 * then inserts it through AddHighRiskPressureSoresData.
 */
using System;
using TelbeTo;
using ZYUtilTools;
using System.Data;

namespace ZYBLL.HighRiskPressureSores
{
    /// <summary>
    /// 高危压疮
    /// </summary>
    public class HighRiskPressureSoresBLL : AbstractBLL
    {
        /// <summary>
        /// 有参构造函数
        /// </summary>
        /// <param name="hisDataObj">HIS数据对象</param>
        public HighRiskPressureSoresBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// 有参构造函数
        /// </summary>
        /// <param name="transfer">事务</param>
        /// <param name="hisDataObj">HIS数据对象</param>
        public HighRiskPressureSoresBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// 增加一张卡
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public bool AddHighRiskPressureSoresDatas(Model.HIGH_RISK_PRESSURE_SORES model)
        {
            // The timestamp comes from the database server rather than the local clock, so the
            // card number is built from the same clock however many clients create cards.
            DateTime dt = DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo takes the record type, the value from GetMaxAndCardNo and the database
            // time, and returns an array whose first element is the numeric row id and whose
            // second is the card number.
            string[] Ticket = ZYComm.GetNewCardNo(ReportCardNameType.高危压力性损伤记录, GetMaxAndCardNo(), dt);
            // Convert.ToDecimal throws if the first element is not numeric in the current culture,
            // and a null element gives 0.
            model.AUTO_ID = Convert.ToDecimal(Ticket[0]);
            model.CARD_NO = Ticket[1];
            // The model must carry AUTO_ID and CARD_NO before the insert, which is why the
            // numbering steps come first; the insert's result is returned unchanged.
            if (AddHighRiskPressureSoresData(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 增删改

        /// <summary>
        /// 给HighRiskPressureSores表添加新纪录
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public bool AddHighRiskPressureSoresData(Model.HIGH_RISK_PRESSURE_SORES model)
        {
            // A data-access object is resolved on every call and bound to the current transfer
            // rather than kept in a field.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.Add(model);
        }

        /// <summary>
        /// 获取卡片序号
        /// </summary>
        /// <returns></returns>
        public string GetMaxAndCardNo()
        {
            // The returned string is the input GetNewCardNo uses to compute the next card number
            // when a card is added.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.GetMaxAndCardNo();
        }
        /// <summary>
        /// 查询高危压力性损伤记录
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchHighRiskPressureSoresData(string strWhere)
        {
            // The filter text goes unchanged to GetCardData, so the caller must pass a condition
            // in the form that method expects.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.GetCardData(strWhere);
        }

        /// <summary>
        /// 查询高危压力性损伤记录
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <returns></returns>
        public DataSet GetHighRiskPressureSoresDataByCardNo(string CARD_NO)
        {
            // This overload looks a card up by its number alone.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.GetCardDataByCardId(CARD_NO);
        }

        /// <summary>
        /// 获取卡片记录（与上一个不一样的传参）
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <returns></returns>
        public DataSet GetHighRiskPressureSoresDataByCardNo(string CARD_NO, string printType)
        {
            // This overload passes the print type along with the card number, so the data layer
            // can shape the result for that kind of printout.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.GetCardDataByCardId(CARD_NO, printType);
        }

        /// <summary>
        /// 高危压力性损伤记录修改
        /// </summary>
        public bool UpdateHighRiskPressureSoresByCardNo(Model.HIGH_RISK_PRESSURE_SORES model)
        {
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            // The model is expected to hold the existing card's key fields; the data layer's true
            // or false is returned as is.
            if (idal.Update(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 作废卡
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <returns></returns>
        public bool CancelHighRiskPressureSoresData(string CARD_NO)
        {
            // A card is cancelled by its number, and the result reports whether the data layer
            // accepted the cancellation.
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.CancelData(CARD_NO);
        }

        /// <summary>
        /// 修改卡片状态
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <param name="cardOldState">旧状态</param>
        /// <param name="cardNewState">新状态</param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent mne = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            // The old state may be null, and it goes to the data layer together with the new state
            // for the card with this number.
            return idal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
        #endregion


        /// <summary>
        /// 高危压力性损伤记录审核
        /// </summary>
        public bool AuditeHighRiskPressureSores(string cardId, string ExamineAndVerify, string NotPassReason, string loginUserSysId, string loginUserName, string loginUserDeptId, string loginUserDeptName, string ExamineVerifyTime)
        {
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent eventDal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // The audit decision, the reason for rejection, the reviewer's identity and department
            // name, and the audit time all go to the data layer in one call.
            return idal.AuditeHighRiskPressureSores(cardId, ExamineAndVerify, NotPassReason, loginUserSysId, loginUserName, loginUserDeptName, ExamineVerifyTime);
        }

        /// <summary>
        /// Only code in the same assembly can call this; the query text goes unchanged to
        /// IntegratedQuery, and that method's data set is returned.
        /// </summary>
        internal DataSet IntegratedQuery(string strSqlT)
        {
            ZYDAL.HighRiskPressureSores.IHighRiskPressureSores idal = this.GetDALInstance<ZYDAL.HighRiskPressureSores.IHighRiskPressureSores>(this.transfer);
            return idal.IntegratedQuery(strSqlT);
        }
    }
}
