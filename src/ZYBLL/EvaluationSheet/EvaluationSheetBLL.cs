/*
 * Business layer for catheter and fall risk assessment sheets, each a main record plus a list of
 * child rows, with every database call forwarded to an IEvaluationSheet obtained through
 * GetDALInstance. Saves write the main record first and write the children only if that succeeds.
 * Catheter saves also assign a new card number from the current maximum and copy it and the
 * patient code onto each child. Updates change the main record, then delete child rows by patient
 * code and insert the supplied list again. Any failed step returns false and stops the sequence,
 * and nothing here undoes earlier steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZYUtilTools;
using ZYModel;
using ZYModel.ZYAERS;
using ZYBLL.EvaluationSheet;
using TelbeTo;
using ZYDAL.EvaluationSheet;
using System.Data;

namespace ZYBLL.EvaluationSheet
{
    public class EvaluationSheetBLL : AbstractBLL
    {
        public EvaluationSheetBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
		{
		}
        public EvaluationSheetBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
		{
		}

        //获取高危预警人员
        public DataSet GetHighAssessPeople()
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.GetHighAssessPeople();

        }

        //留置导管流程中风险评估单保存方法
        public bool SaveCatheterAssess(CATHETER_RISK_ASSESS model)
        {
            // The new card number comes from the current maximum held as text, so GetMaxId must
            // return null, empty or a string Convert.ToInt32 can parse; anything else throws
            // instead of returning false.
            string maxId = GetMaxId();
            if (maxId == "" || maxId == null)
            {
                // With no existing card, the first one is numbered 0, not 1.
                maxId = "0";
                model.CARD_ID = maxId;
            }
            else
            {
                // Example: a maximum of "41" gives the card number "42".
                model.CARD_ID = (Convert.ToInt32(maxId) + 1).ToString();
            }

            // Child rows are only written after the main record saves; if that save fails, nothing
            // else is attempted.
            if (SaveMainTableData(model))
            {
                // Each child is stamped with the new card number and the patient code so it links
                // to the main record just written, overwriting any values it already held.
                foreach (CATHETER_RISK_ASSESS_COLUMN cathRiskAss in model.COLUMN_LIST)
                {
                    cathRiskAss.CARD_ID = model.CARD_ID;
                    cathRiskAss.PAT_IN_HOS_CODE = model.PAT_IN_HOS_CODE;
                }

                // If a child save fails, this method returns false and does not remove the main
                // record or the children saved before it.
                if (!Savecolumnlist(model.COLUMN_LIST))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;

        }

        //保存子表数据
        public bool Savecolumnlist(IList<CATHETER_RISK_ASSESS_COLUMN> list)
        {
            // Saves one row per call in list order and stops at the first failure, so later rows
            // are never attempted; an empty list returns true, and a null list throws in the
            // foreach.
            foreach (CATHETER_RISK_ASSESS_COLUMN cathRiskAss in list)
            {
                if (!Savecolumnlists(cathRiskAss))
                {
                    return false;
                }
            }
            return true;
        }

        //列表保存
        public bool Savecolumnlists(CATHETER_RISK_ASSESS_COLUMN model)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.Savecolumnlists(model);
        }

        //保存主表数据
        public bool SaveMainTableData(CATHETER_RISK_ASSESS model)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.SaveMainTableData(model);
        }

        //查找导管风险评估单方法
        public DataSet SelectCatheterAssess(string patInhosCode)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.SelectCatheterAssess(patInhosCode);
        }

        //查找导管风险评估单子表方法
        public DataSet SelectCatheterAssessChild(string patInhosCode)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.SelectCatheterAssessChild(patInhosCode);
        }

        //更新导管风险评估单
        public bool UpdateCatheterAssess(CATHETER_RISK_ASSESS model)
        {
            // The child rows are only replaced after the main update succeeds.
            if (!UpdateCatheterAssessMain(model))
            {
                return false;
            }
            else if(!UpdateCatheterAssessChild(model))
            {
                return false;
            }
            return true;

        }

        //导管增加风险评估单修改主表方法
        public bool UpdateCatheterAssessMain(CATHETER_RISK_ASSESS model)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.UpdateCatheterAssessMain(model);

        }

        //导管增加风险评估单修改子表方法
        public bool UpdateCatheterAssessChild(CATHETER_RISK_ASSESS model)
        {
            // The patient code is wrapped in single quotes before it is passed down, so ABC
            // becomes 'ABC'. The deletion runs before the new list is inserted, and if it fails,
            // nothing is inserted.
            if (!DeleteUsedCatheterAssessChild("'"+model.PAT_IN_HOS_CODE+"'"))
            {
                return false;
            }

            // Only the patient code is reset here; each child keeps whatever CARD_ID it arrived
            // with.
            foreach (CATHETER_RISK_ASSESS_COLUMN cathRiskAss in model.COLUMN_LIST)
            {
                cathRiskAss.PAT_IN_HOS_CODE = model.PAT_IN_HOS_CODE;
            }

            if (!Savecolumnlist(model.COLUMN_LIST))
            {
                return false;
            }

            return true;
            
        }




        //删除修改后的导管风险评估单子表
        public bool DeleteUsedCatheterAssessChild(string patInhosCode)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.DeleteUsedCatheterAssessChild(patInhosCode);

        }

        //获取导管风险评估单的最大值
        public string GetMaxId()
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            // The DAL value is returned unchanged; SaveCatheterAssess treats null or empty as
            // meaning no cards exist yet.
            return ies.GetMaxId();
        }

        //跌倒患者风险评估增加数据
        public bool AddDataFallEventAssess(FALL_EVENT_RISK_ASSESS model)
        {
            // Unlike the catheter save, no card number is generated, and the children are saved as
            // supplied, without the patient code or any key being copied onto them.
            if (SaveMainTableData(model))
            {
                if (!SaveFallEventAssessData(model.FALL_EVENT_RISK_ASSESS_C))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
             
        }

        //列表保存，主表数据保存后不需再处理，保存子表数据
        private bool SaveFallEventAssessData(IList<FALL_EVENT_RISK_ASSESS_C> list)
        {
            // This is the same stop-at-first-failure loop as Savecolumnlist, and both the add and
            // the modify paths for fall assessments use it.
            foreach (FALL_EVENT_RISK_ASSESS_C fallEventRiskAssess in list)
            {
                if (!SaveChildData(fallEventRiskAssess))
                {
                    return false;
                }
            }
            return true;
        }

        //按列表保存子表数据
        private bool SaveChildData(FALL_EVENT_RISK_ASSESS_C FallEventRiskAssessChild)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.SaveChildData(FallEventRiskAssessChild);
        }

        //保存主表数据
        private bool SaveMainTableData(FALL_EVENT_RISK_ASSESS model)
        {
            // This overload is picked by the argument type; it is private, while the catheter
            // overload is public.
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.SaveMainTableData(model);
        }

        //修改跌倒风险评估数据
        public bool ModifyFallEventAssessData(FALL_EVENT_RISK_ASSESS model)
        {
            // The child rows are only rewritten when the main update succeeds.
            if (!ModifyMainFallEventAssess(model))
            {
                return false;
            }
            else if (!ModifyChildFallEventAssess(model))
            {
                return false;
            }
            return true;

        }

        //修改跌倒风险评估主表
        public bool ModifyMainFallEventAssess(FALL_EVENT_RISK_ASSESS model)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.ModifyMainFallEventAssess(model);

        }

        //修改跌倒风险评估子表
        public bool ModifyChildFallEventAssess(FALL_EVENT_RISK_ASSESS model)
        {
            // Uses the same quoting and delete-then-insert order as UpdateCatheterAssessChild, but
            // the patient code is not copied onto the children here.
            if (!DeleteChildFallEventAssess("'" + model.PAT_IN_HOS_CODE + "'"))
            {
                return false;
            }
            else if (!SaveFallEventAssessData(model.FALL_EVENT_RISK_ASSESS_C))
            {
                return false;
            }
            return true;
        }

        //删除子表
        private bool DeleteChildFallEventAssess(string patInHosCode)
        {
            IEvaluationSheet ies = GetDALInstance<IEvaluationSheet>(this.transfer);
            return ies.DeleteChildFallEventAssess(patInHosCode);
        }

        //获取跌倒风险评估数据
        public DataSet GetFallEventAssessData(string patInHosCode)
        {
            // These two reads call GetDALInstance without this.transfer, while every other method
            // in the class passes it.
            IEvaluationSheet ies = this.GetDALInstance<IEvaluationSheet>();
            return ies.GetFallEventAssessData(patInHosCode);

        }

        //获取跌倒风险评估子表数据
        public DataSet GetFallEventAssessChildData(string patInHosCode)
        {
            IEvaluationSheet ies = this.GetDALInstance<IEvaluationSheet>();
            return ies.GetFallEventAssessChildData(patInHosCode);
        }
    }
}
