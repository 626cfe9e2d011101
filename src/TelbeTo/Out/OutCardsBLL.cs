/*
 * Business layer for outpatient card records. Each method gets an IOutCardsDAL through
 * GetDALInstance, bound to the current transfer, then reads or writes a card row. ChangeCardStatus
 * reads the card first and builds an OutCardsLog from its old values and the session's operator.
 * It writes that log and then updates the card, so both writes use the same transfer.
 * ChangeOutCard and ChangeCardStatus return the DAL's boolean update result.
 */
using ZYHISDAL.Out;
using ZYHISModel;

namespace TelbeTo.Out
{
    public class OutCardsBLL : AbstractBLL
    {
        public OutCardsBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        /// <summary>
        /// The transfer overload makes every DAL call below run on the caller's transfer; the
        /// single-argument overload leaves the transfer to whatever AbstractBLL sets up.
        /// </summary>
        public OutCardsBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
       
        /// <summary>
        /// 根据卡ID获取门诊读卡器实体
        /// </summary>
        /// <param name="outCardId">卡ID</param>
        /// <returns></returns>
        public OutCards GetOutCardModel(decimal outCardId)
        {
            IOutCardsDAL dal = GetDALInstance<IOutCardsDAL>(this.transfer);
            // Returns whatever SelectOutCards yields for the id; this method does not check for a
            // missing card.
            return dal.SelectOutCards(outCardId);
        }

         /// <summary>
        /// 针对某张卡进行补卡
        /// </summary>
        /// <param name="model">卡实体</param>
        public bool ChangeOutCard(OutCards model)
        {
            bool bRet = false;
            //保存到表OutCards                   
            IOutCardsDAL dalOutCards = GetDALInstance<IOutCardsDAL>(this.transfer);
            bRet = dalOutCards.UpdateOutCards(model);

            // On failure the shared transfer is flagged unsuccessful, so a caller running several
            // steps on it can see the failure; success leaves the flag untouched.
            if (!bRet)
            {
                this.transfer.LastOperationSuccess = false;
                return false;
            } 
            return bRet;
           
        }

        /// <summary>
        /// 门诊读卡器改变卡状态,锁定与解锁
        /// </summary>
        /// <param name="outCardId">卡ID</param>
        /// <param name="cardStatus">卡状态=1锁定其他的是解锁</param>
        public bool ChangeCardStatus(decimal outCardId, int cardStatus)
        {
            IOutCardsDAL dal = GetDALInstance<IOutCardsDAL>(this.transfer);
            // The current row is read before anything changes so the log can keep the old type,
            // status and number; if the lookup yields null, the field reads below throw
            // NullReferenceException.
            OutCards model = dal.SelectOutCards(outCardId);
            var log = new ZYHISModel.OutCardsLog();
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            log.OutCardId = model.OutCardId;
            log.OutCardNo = model.OutCardNo;
            log.OperatorId = this.hisDataObj.UserSysId;
            log.OperatorDeptId = this.hisDataObj.DeptId;
            log.OldCardType = model.CardType;
            log.CardStatus = cardStatus;
            log.OldCardStatus = model.CardStatus;
            log.OldOutCardNo = model.OutCardNo;
            log.SignBankCardCode = model.SignBankCardCode;
            log.CreateTime = this.hisDataObj.DateTimeNow;

            // Locking stamps the lock owner from the session user and workstation; every other
            // status clears them, with an empty string and -1 as the unlocked markers.
            if (cardStatus == (int)CardStatus.Lock)
            {
                model.LockOperatorId = this.hisDataObj.UserSysId;
                model.LockWorkstationId = this.hisDataObj.WorkStationId;
                log.LogType = (int)LogType.锁定卡;
                log.CardStatus = 1;
                log.OldCardStatus = model.CardStatus;
            }
            else
            {
                // A status value not listed here leaves LogType at its default, but the card is
                // still updated and the log still written.
                switch (cardStatus)
                {
                    case (int)CardStatus.Normal:
                        log.LogType = (int)LogType.锁定卡;
                        break;
                    case (int)CardStatus.Delete:
                        log.LogType = (int)LogType.作废;
                        break;
                    case (int)CardStatus.Refund:
                        log.LogType = (int)LogType.退卡;
                        break;
                }
                model.LockOperatorId = "";
                model.LockWorkstationId = -1;
            }
            model.CardStatus = cardStatus;
            // The log insert runs before the card update and its result is ignored; the return
            // value reflects only UpdateOutCards.
            outCardsLogDal.InserOutCardsLog(log);
            return dal.UpdateOutCards(model);
            
        }

        /// <summary>
        /// 获取最大卡读卡器号
        /// </summary>
        /// <returns></returns>
        public string GetMaxOutCardNo()
        {
            IOutCardsDAL dal = GetDALInstance<IOutCardsDAL>(Transfer);
            // Returns the DAL's highest card number as a string; how that maximum is chosen is up
            // to SelectMaxCardNo.
            return dal.SelectMaxCardNo();
        }
   
    }



}
