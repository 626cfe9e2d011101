/*
 * Business layer for nurse fall reports that passes each call to an IFallEventNewHS data-access
 * object from GetDALInstance. That object is built on whatever transfer the constructor received.
 * The two insert paths first read the database's current time and the highest existing key. They
 * turn these into a new AUTO_ID and CARD_NO with ZYComm.GetNewCardNo and store both on the model
 * before inserting.
 */
using System.Data;
using ZYDAL.FallEventNewHS;
using TelbeTo;
using ZYUtilTools;

namespace ZYBLL.FallEventNewHS
{
    public class FallEventNewHSBLL : AbstractBLL
    {
        /// <summary>
        /// Used by the handler's queries, updates and cancel, which pass no Transfer.
        /// </summary>
        public FallEventNewHSBLL(HISDataObj hisDataObj)
            :base(hisDataObj)
        { 
        }

        /// <summary>
        /// Used by the add actions; the caller then runs ExecuteAll or RollbackTran on the same
        /// transfer.
        /// </summary>
        public FallEventNewHSBLL(ITransfer transfer, HISDataObj hisDataObj)
            :base(transfer, hisDataObj)
        { 
        }

        /// <summary>
        /// Supplies the current highest key that GetNewCardNo derives the next number from.
        /// </summary>
        public string GetMaxIdentityKey()
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.GetMaxIdentityKey();
        }

        public bool AddDataParentAndChild(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            System.DateTime now = DataBaseInfo.GetDataBaseNow();
            // Index 0 is the numeric id and index 1 the card number, and Convert.ToDecimal throws
            // if index 0 is not numeric. The new number is derived from the current maximum, so
            // the key must be read before the insert.
            string[] cardnoString = ZYComm.GetNewCardNo(ConfigurationHospital.ReportCardNameType.Fall_Event_New_HS, this.GetMaxIdentityKey(), now);
            model.AUTO_ID = System.Convert.ToDecimal(cardnoString[0]);
            model.CARD_NO = cardnoString[1];
            return iFallEventNewHS.AddData(model);

        }

        /// <summary>
        /// Inserts the model as given, with no number generated; the caller must already have set
        /// AUTO_ID and CARD_NO.
        /// </summary>
        public bool AddData(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.AddData(model);
        }

        /// <summary>
        /// Behaves the same as UpdateData: both call the DAL's UpdateData.
        /// </summary>
        public bool UpdateDataParentAndChild(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.UpdateData(model);
        }       

        public bool UpdateData(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.UpdateData(model);
        }


        public System.Data.DataSet Print(string CARD_NO, string MedicalNurseModel, string NurseModel)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.Print(CARD_NO, MedicalNurseModel, NurseModel);
        }

        /// <summary>
        /// strWhere is inserted into the SQL as given; the handler escapes quoted values with
        /// EscapeSqlText before building it.
        /// </summary>
        public System.Data.DataSet GetList(string strWhere)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.GetList(strWhere);
        }

        public bool CancelData(string CardNo)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            return iFallEventNewHS.CancelData(CardNo);
        }

        public bool AddDataBLYQ(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);
            System.DateTime now = DataBaseInfo.GetDataBaseNow();
            // Uses the same numbering type as AddDataParentAndChild, so main-form and BLYQ records
            // draw from one card-number sequence.
            string[] cardnoString = ZYComm.GetNewCardNo(ConfigurationHospital.ReportCardNameType.Fall_Event_New_HS, this.GetMaxIdentityKey(), now);
            model.AUTO_ID = System.Convert.ToDecimal(cardnoString[0]);
            model.CARD_NO = cardnoString[1];
            return iFallEventNewHS.AddDataBLYQ(model);
        }


        public DataSet GetBlyqList(string strWhere)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);

            return iFallEventNewHS.GetBlyqList(strWhere);
        }

        public bool UpdateBlyqData(Model.FALL_EVENT_NEW_HS model)
        {
            IFallEventNewHS iFallEventNewHS = this.GetDALInstance<IFallEventNewHS>(this.transfer);

            return iFallEventNewHS.UpdateBlyqData(model);
        }
    }
}
