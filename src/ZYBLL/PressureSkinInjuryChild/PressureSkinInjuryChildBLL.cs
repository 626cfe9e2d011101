/*
 * Wraps the IPressureSkinInjuryChild DAL for pressure-sore child records, in both the regular and
 * the discharge variants. Each method resolves the DAL against the inherited transfer and returns
 * its result. AddPressureSkinInjuryChild has logic of its own: before inserting, it assigns the
 * model a new card id and number derived from the database time and the current maximum. Callers
 * that need commit control pass a transfer through the second constructor, as the AJAX handlers
 * do.
 */
using System;
using System.Data;

using ZYDAL.PressureSkinInjuryChild;

using TelbeTo;

using ZYUtilTools;

namespace ZYBLL.PressureSkinInjuryChild
{
    /// <summary>
    /// 压疮子表业务逻辑类
    /// </summary>
    public class PressureSkinInjuryChildBLL : AbstractBLL
    {
        /// <summary>
        /// Used for lookups in which the caller has no transaction to join.
        /// </summary>
        public PressureSkinInjuryChildBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }


        /// <summary>
        /// DAL calls made through this instance join the given transfer, and the caller must run
        /// ExecuteAll or RollbackTran on it.
        /// </summary>
        public PressureSkinInjuryChildBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }


        /// <summary>
        /// 添加压疮子表数据 
        /// </summary>
        public bool AddPressureSkinInjuryChild(Model.PRESSURE_SKIN_INJURY_CHILD model)
        {
            DateTime datetime = DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo builds the next card from the pressure-sore card type, the string from
            // GetMaxAndCardNo and the database time. Element 0 holds the numeric id and element 1
            // the card number text.
            string[] ReportCard = ZYComm.GetNewCardNo(ReportCardNameType.PressureSkin, GetMaxAndCardNo(), datetime);
            // The model is changed in place, so the caller can read the new CARD_NO_CHILD from it
            // after this call returns. Convert.ToDecimal throws before the insert if element 0 is
            // not numeric.
            model.CARD_ID_CHILD = Convert.ToDecimal(ReportCard[0]);
            model.CARD_NO_CHILD = ReportCard[1];

            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.AddChild(model);

        }


        /// <summary>
        /// 修改压疮子表数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdatePressureSkinInjuryChildData(Model.PRESSURE_SKIN_INJURY_CHILD model, string CARD_NO)
        {
            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            DateTime datetime = DataBaseInfo.GetDataBaseNow();
            // The model is passed as given. Unlike the add path, no card number is generated here.
            return DALPressureChild.UpdateChild(model, CARD_NO);


        }
        public DataSet GetPressureSkinInjuryChildDataByCardNo(string PlssureUlcersSite, string CardNo)
        {
            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.GetCardDataByCardId(PlssureUlcersSite, CardNo);


        }

        /// <summary>
        /// Returns the value that AddPressureSkinInjuryChild passes to GetNewCardNo to derive the
        /// next card.
        /// </summary>
        public string GetMaxAndCardNo()
        {

            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.GetMaxAndCardNo();
        }

        /// <summary>
        /// Inserts the model as given, without assigning a card id or number as
        /// AddPressureSkinInjuryChild does.
        /// </summary>
        public bool AddPressureSkinInjuryChildNew(Model.PRESSURE_SKIN_INJURY_CHILD model)
        {
            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.AddPressureSkinInjuryChildNew(model);
        }

        /// <summary>
        /// 根据卡号删除压疮子表数据
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public bool DeletePressureSkinChild(string cardNo)
        {
            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.DeletePressureSkinChild(cardNo);
        }
        /// <summary>
        /// 获取压疮部位
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetPressureSkinInjurySite(string cardNo)
        {
            IPressureSkinInjuryChild DALPressureChild = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return DALPressureChild.GetPressureSkinInjurySite(cardNo);
        }

        /// <summary>
        /// 添加出院压疮子表数据 
        /// </summary>
        /// <param name="modelOutChild"> 出院压疮子表数据实体 </param>
        /// <returns></returns>
        public bool AddOutPressureSkinInjuryChild(Model.OUT_PRESSURE_SKIN_INJURY_CHILD modelOutChild)
        {
            // Stores the discharge variant of the child record through the same DAL interface and
            // transfer.
            IPressureSkinInjuryChild pressure = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return pressure.AddOutPressureSkinInjuryChild(modelOutChild);

        }

        /// <summary>
        /// 根据卡号删除出院压疮子表数据
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public bool DeleteOutPressureSkinChild(string cardNo)
        {
            IPressureSkinInjuryChild pressure = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return pressure.DeleteOutPressureSkinChild(cardNo);
        }

        /// <summary>
        /// 获取出院压疮部位
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetPOutressureSkinInjurySite(string cardNo)
        {
            IPressureSkinInjuryChild pressure = GetDALInstance<IPressureSkinInjuryChild>(transfer);
            return pressure.GetPOutressureSkinInjurySite(cardNo);
        }
    }
}
