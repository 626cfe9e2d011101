/*
 * Business layer for nursing event records. It forwards each call to an INurseEventArr data-access
 * object from GetDALInstance, bound to the transfer given to the constructor. Adding a record
 * first generates its AUTO_ID and CARD_NO from the database time and the current maximum key, then
 * inserts. The other methods pass their arguments through and return the data layer's result. When
 * a caller supplies a Transfer, as BNurseEventArr.AddData does, that caller commits or rolls it
 * back after these methods return.
 */
#region using

using System;
using System.Data;
using System.Transactions;
using Model;
using ZYUtilTools;
using TelbeTo;

#endregion

namespace ZYBLL.NurseEventArr
{
    public class NurseEventArrBLL : AbstractBLL
    {
        public NurseEventArrBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }
        public NurseEventArrBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }
        /// <summary>
        /// 获得记录的最大主键值
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
            return dal.GetMaxIdentityKey();
        }
        /// <summary>
        /// 增加一个对象
        /// </summary>
        public bool AddDataParentAndChild(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        {

            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类

            //生成事件卡编号
            DateTime now = DataBaseInfo.GetDataBaseNow();
            // The database time and current maximum key feed ZYComm.GetNewCardNo. Its first
            // element becomes the numeric AUTO_ID and its second the CARD_NO, which the caller
            // reads back from the model afterwards.
            string[] newCardNo = ZYComm.GetNewCardNo(ReportCardNameType.NurseEventArr, GetMaxIdentityKey(), now);
            // Convert.ToDecimal throws if the first element is not numeric, and then no insert is
            // attempted.
            model.AUTO_ID = Convert.ToDecimal(newCardNo[0]);
            model.CARD_NO = newCardNo[1];

           // The model now carries the generated keys; the insert's boolean result is returned
           // unchanged.
           bool flag =dal.AddData(model);

           if (flag)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 增加一个对象--单独成事务
        /// </summary>
        public bool AddData(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        { 
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
            return dal.AddData(model);
        }
        /// <summary>
        /// 修改Data
        /// </summary>
        public bool UpdateDataParentAndChild(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
          bool flag=  dal.UpdateData(model);

          return flag;

        }

        /// <summary>
        /// 修改Data--单独成事务
        /// </summary>
        public bool UpdateData(ZYModel.ZYAERS.NURSE_EVENT_ARR model)
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
            return dal.UpdateData(model);
        }
      
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="CARD_NO">事件卡编号</param>
        /// <returns></returns>
        public DataSet Print(string CARD_NO)
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);
            return dal.Print(CARD_NO);
        }
        /// <summary>
        /// strWhere is passed on as given; the callers in BNurseEventArr build it as text that
        /// starts with AND clauses and ends with ORDER BY.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            ZYDAL.NurseEventArr.INurseEventArr mISoon = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);
            return mISoon.GetList(strWhere);
        }
        /// <summary>
        /// 单独成事物
        /// </summary>
        /// <returns></returns>
        public bool CancelData(string CardNo)
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);
            return dal.CancelData(CardNo);
        }
        /// <summary>
        /// 修改事件状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ZYDAL.NurseEventArr.INurseEventArr dal = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
            ZYDAL.NurseEventArr.INurseEventArr bll = GetDALInstance<ZYDAL.NurseEventArr.INurseEventArr>(transfer);//实例化类
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
    }
}
