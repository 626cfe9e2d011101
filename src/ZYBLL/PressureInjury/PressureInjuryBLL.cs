/*
 * Wraps the pressure-injury data-access interface. Each method resolves
 * ZYDAL.PressureInjury.IPressureInjury through GetDALInstance with the transfer held by the base
 * class and forwards one call. Only AddDataParentAndChild adds logic, assigning the record's keys
 * before inserting.
 */
using System;

using TelbeTo;

using System.Data.SqlClient;

using ZYUtilTools;
using System.Data;
using ZYHISDAL;

namespace ZYBLL.PressureInjury
{
    public class PressureInjuryBLL : AbstractBLL
    {
    	/// <summary>
    	/// Used by the page for searches, updates and cancels, where no Transfer is passed in.
    	/// </summary>
    	public PressureInjuryBLL(HISDataObj hisDataObj):base(hisDataObj)
		{
		}
		
        //构造方法，必须创建一个与之对应的数据对象
        public PressureInjuryBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {        
        }

        /// <summary>
        /// 查询最大的主键码
        /// </summary>
        public string GetMaxIdentityKey()
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            return dal.GetMaxIdentityKey();
        }
        
        /// <summary>
        /// 添加主子表打包方法
        /// </summary>
        public bool AddDataParentAndChild(Model.PRESSURE_INJURY model)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            // The database clock, not the web server's, is passed to card-number generation
            // together with the current maximum key.
            DateTime datenow = DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo returns a pair. Element 0 is converted to the decimal AUTO_ID and
            // element 1 becomes CARD_NO, so a non-numeric element 0 throws here before anything is
            // inserted.
            string[] cardNoKey = ZYComm.GetNewCardNo(ReportCardNameType.PRESSURE_INJURY, this.GetMaxIdentityKey(), datenow);
            model.AUTO_ID = Convert.ToDecimal(cardNoKey[0]);
            model.CARD_NO = cardNoKey[1];
            return dal.AddData(model);
        }

        /// <summary>
        /// 添加
        /// </summary>
        public bool AddData(Model.PRESSURE_INJURY model)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            // Unlike AddDataParentAndChild, this inserts the model as given, so AUTO_ID and
            // CARD_NO must already be set.
            return dal.AddData(model);
        }


        /// <summary>
        /// 修改主子表打包方法
        /// </summary>
        public bool UpdateDataParentAndChild(Model.PRESSURE_INJURY model)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            // Makes the same data-access call as UpdateData.
            return dal.UpdateData(model);
        }  
             
        /// <summary>
        /// 修改
        /// </summary>
        public bool UpdateData(Model.PRESSURE_INJURY model)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            return dal.UpdateData(model);
        }

        /// <summary>
        /// 获取打印数据
        /// </summary>
        public DataSet Print(string CARD_NO)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            return dal.Print(CARD_NO);
        }


        /// <summary>
        /// 获取列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            // strWhere is passed on unchanged; callers in BPressureInjury send a fragment that
            // starts with AND and ends in ORDER BY.
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 作废数据
        /// </summary>
        public bool CancelData(string CardNo)
        {
            ZYDAL.PressureInjury.IPressureInjury dal = GetDALInstance<ZYDAL.PressureInjury.IPressureInjury>(transfer);
            return dal.CancelData(CardNo);
        }
    }
}
