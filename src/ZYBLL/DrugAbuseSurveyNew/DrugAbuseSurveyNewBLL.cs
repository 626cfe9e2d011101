/*
 * Forwards survey card operations to an IDrugAbuseSurveyNew DAL, obtained through GetDALInstance
 * with the transfer held by AbstractBLL. Adding a card takes the current highest key and the
 * database time, gets a new key and card number from ZYComm, stamps that number on each child row,
 * inserts the children and then the parent. Updating a card updates the parent, deletes its child
 * rows by card number and inserts the current ones. Both writes return false at the first failing
 * step and leave any rollback to the caller, which built this object with its own Transfer for
 * that purpose.
 */
using System;
using System.Data;
using ZYModel;
using ZYDAL;
using ZYUtilTools;
using TelbeTo;
using ZYModel.ZYAERS;

namespace ZYBLL.DrugAbuseSurveyNew
{
    internal class DrugAbuseSurveyNewBLL : AbstractBLL
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public DrugAbuseSurveyNewBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public DrugAbuseSurveyNewBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 获取最大块主键
        /// </summary>
        /// <returns></returns>
        private string GetMaxIdentityKey()
        {
            // The returned key is the input ZYComm.GetNewCardNo uses to derive the next key.
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            return drugAbuseSurveyNewDAL.GetMaxIdentityKey();
        }


        /// <summary>
        /// 增加
        /// </summary>
        /// <returns>返回true添加成功,返回false添加失败</returns>
        public bool AddDataParentAndChild(DRUG_ABUSE_SURVEY_NEW model)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            // The card number is built from the database clock rather than the web server's clock.
            DateTime datetime = DataBaseInfo.GetDataBaseNow();
            // Element 0 is the numeric key stored in AUTO_ID, and element 1 is the card number.
            string[] keyandcode = ZYComm.GetNewCardNo(ReportCardNameType.DRUG_ABUSE_SURVEY_NEW_CARD_NAME, this.GetMaxIdentityKey(), datetime);
            model.AUTO_ID = Convert.ToDecimal(keyandcode[0]);
            model.CARD_NO = keyandcode[1];
            // Child rows are inserted before the parent, each with DRUG_NO set to link it to the
            // parent. The first failure returns false without inserting the parent, and the caller
            // must roll back the children already written.
            foreach (DRUG_ABUSE_SURVEY_NEW_CHILD child in model.DRUG_ABUSE_SURVEY_NEW_CHILD)
            {
                child.DRUG_NO = model.CARD_NO;
                if (!this.AddCosmeticsBadChild(child))
                {
                    return false;
                }
            }
            // Reached only when every child insert succeeded; the parent insert's result becomes
            // the method's result.
            return drugAbuseSurveyNewDAL.AddData(model);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns>返回true添加成功,返回false添加失败</returns>
        private bool AddCosmeticsBadChild(DRUG_ABUSE_SURVEY_NEW_CHILD model)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            return drugAbuseSurveyNewDAL.AddCosmeticsBadChild(model);
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>吸毒报表新修订（母）DataSet数据集合</returns>
        public DataSet GetList(string strWhere)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            // The fragment is passed through unchanged; callers supply clauses that begin with AND
            // and may end with ORDER BY.
            return drugAbuseSurveyNewDAL.GetList(strWhere);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">吸毒报表新修订（母）DRUG_ABUSE_SURVEY_NEW实体</param> 
        /// <returns>返回true修改成功,返回false修改失败</returns>
        internal bool UpdateDataParentAndChild(DRUG_ABUSE_SURVEY_NEW model)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            // Order of steps: update the parent, delete all its child rows by card number, then
            // insert the submitted rows. An empty child list therefore leaves the card with no
            // children.
            if (drugAbuseSurveyNewDAL.UpdateData(model))
            {
                if (drugAbuseSurveyNewDAL.DelCosmeticsBadChild(model.CARD_NO))
                {
                    foreach (DRUG_ABUSE_SURVEY_NEW_CHILD child in model.DRUG_ABUSE_SURVEY_NEW_CHILD)
                    {
                        // Each reinserted child row is stamped with the parent's card number,
                        // because the rows built from the form carry none.
                        child.DRUG_NO = model.CARD_NO;
                        if (!this.AddCosmeticsBadChild(child))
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
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="CardNo">卡号</param> 
        /// <returns>返回true修改成功,返回false修改失败</returns>
        internal bool CancelData(string CardNo)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            return drugAbuseSurveyNewDAL.CancelData(CardNo);
        }

        /// <summary>
        /// 查询感染状态
        /// </summary>
        /// <param name="card_no"></param>
        /// <returns></returns>
        internal DataSet InFectionDetailData(string card_no)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            return drugAbuseSurveyNewDAL.InFectionDetailData(card_no);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        internal DataSet Print(string cardNo)
        {
            ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew drugAbuseSurveyNewDAL = GetDALInstance<ZYDAL.DrugAbuseSurveyNew.IDrugAbuseSurveyNew>(transfer);
            return drugAbuseSurveyNewDAL.Print(cardNo);
        }
    }
}
