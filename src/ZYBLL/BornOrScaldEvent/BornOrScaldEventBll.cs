/*
 * Business layer for burn or scald event reports and catheter slippage reports, passing work to
 * the IBornOrScaldEvent DAL. When built with a transfer, the methods that write hand that transfer
 * to their DAL instance, so the writes of one save or update belong to the caller's transaction.
 * The caller then commits it or rolls it back. Saving assigns a new card number first, then stores
 * the main record and its parts. Updating rewrites the main record, deletes its parts and inserts
 * them again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYDAL;
using ZYDAL.BornOrScaldEvent;
using TelbeTo;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYUtilTools.JsonTools;

namespace ZYBLL.BornOrScaldEvent
{
    public class BornOrScaldEventBll : AbstractBLL
    {
        /// <summary>
        /// 基于his数据库
        /// </summary>
        /// <param name="hisDataObj"></param>
        public BornOrScaldEventBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        public BornOrScaldEventBll(ITransfer transfer,
          HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        //灼烫
        public bool SaveData(BORN_OR_SCALD_EVENT model)
        {
            // ZYComm.GetNewCardNo builds the card number from the database clock and the current
            // maximum returned by GetMaxAndCardNo. arr[0] becomes CARD_ID and arr[1] becomes
            // CARD_NO.
            DateTime today = DataBaseInfo.GetDataBaseNow();
            string[] arr = ZYComm.GetNewCardNo(ReportCardNameType.灼烫事件报告, GetMaxAndCardNo(), today);

            model.CARD_ID = Convert.ToDecimal(arr[0]);
            model.CARD_NO = arr[1];
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            // An empty or "0" card number returns false before anything is saved, which makes the
            // caller roll back.
            if (string.IsNullOrEmpty(model.CARD_NO) || model.CARD_NO =="0")
            {
                return false;
            }

            //第一步保存主表          
            if (SaveDataMain(model))
            {
                // Parts are stamped with the main record's new CARD_NO only after the main save
                // succeeds, overriding whatever the request supplied.
                foreach (BORN_OR_SCALD_EVENT_PART modelChild in model.SUSPECTED_DRUG_LIST)
                {
                    modelChild.CARD_NO = model.CARD_NO;
                }

                //第二步保存子表
                if (!SaveDataPart(model.SUSPECTED_DRUG_LIST))
                    return false;

            }
            else
            {
                return false;
            }
            //并返回结果
            return true;
        }

        //灼烫
        public bool SaveDataMain(BORN_OR_SCALD_EVENT model)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.SaveData(model);
        }

        //灼烫
        private bool SaveDataPart(IList<BORN_OR_SCALD_EVENT_PART> SuspectedDrugList)
        {
            // Stops at the first part that fails and returns false; an empty list returns true.
            foreach (BORN_OR_SCALD_EVENT_PART model in SuspectedDrugList)
            {
                if (!SaveDataPart(model))
                    return false;
            }
            return true;
        }

        //灼烫
        public bool SaveDataPart(BORN_OR_SCALD_EVENT_PART model)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.SaveDataPart(model);
        }

        //灼烫
        public bool UpdateData(BORN_OR_SCALD_EVENT model)
        {
            //修改主表
            if (!UpdateMainData(model))
                return false;

            //修改子表
            if (!UpdateChildData(model))
                return false;

            return true;
        }


        //灼烫
        public bool UpdateMainData(BORN_OR_SCALD_EVENT model)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.UpdateData(model);
        }
        //灼烫
        public bool UpdateChildData(BORN_OR_SCALD_EVENT model)
        {
            //删除子表
            if (!DeleteChildData("'" + (model.CARD_NO ?? "").Replace("'", "''") + "'"))
                return false;

            //插入子表
            if (!SaveDataPart(model.SUSPECTED_DRUG_LIST))
                return false;
            // Reached only after the parts were deleted by the quoted card number and every entry
            // of SUSPECTED_DRUG_LIST was inserted again. The quoting doubles embedded quotes and
            // treats null as empty, so A'1 is sent as 'A''1'.
            return true;
        }

        //灼烫
        public bool DeleteChildData(string cardIdStr)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.DeleteChildData(cardIdStr);
        }

        //灼烫
        public DataSet GetBornScaldDataByCardNo(string CARD_NO)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.GetBornScaldDataByCardNo(CARD_NO);
        }

        public DataSet GetBornScaldDataPartByCardNo(string CARD_NO)
        {
            // Unlike the other methods here, this lookup requests its DAL instance without the
            // transfer.
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>();
            return dal.GetBornScaldDataPartByCardNo(CARD_NO);
        }

        //灼烫
        public string GetMaxAndCardNo()
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.GetMaxAndCardNo();
        }

        //置管滑脱信息报告
        public bool SaveDataCatheter(PY_CATHETER_SLIPPAGE model)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            DateTime today = DataBaseInfo.GetDataBaseNow();
            // Numbered the same way as SaveData but seeded from GetMaxAndCardNoPy. The number is
            // used as returned, and the model then goes straight to the DAL.
            string[] arr = ZYComm.GetNewCardNo(ReportCardNameType.置管滑脱事件报告, dal.GetMaxAndCardNoPy(), today);
            model.CARD_ID = Convert.ToDecimal(arr[0]);
            model.CARD_NO = arr[1];
            return dal.SaveDataCatheter(model);
        }

        //置管滑脱信息报告
        public bool UpdateCatheter(PY_CATHETER_SLIPPAGE model)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.UpdateCatheter(model);
        }

        //置管滑脱信息报告
        public DataSet GetCatheterDataByCardNo(string CARD_NO)
        {
            IBornOrScaldEvent dal = GetDALInstance<IBornOrScaldEvent>(transfer);
            return dal.GetCatheterDataByCardNo(CARD_NO);
        }
    }
}
