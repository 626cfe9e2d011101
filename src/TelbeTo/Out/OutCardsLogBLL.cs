/*
 * Thin business wrapper over IOutCardsLogDAL for outpatient card log rows: add, update, bulk
 * delete and query by a WHERE fragment that the caller builds. Queries return a DataSet.
 * GetModelList turns its first table into OutCardsLog objects through DataTableToList, and
 * GetModel takes the first of those. Every call resolves the DAL against the current transfer, so
 * all of them join whatever transfer the constructor was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISModel;

namespace TelbeTo.Out
{
    public class OutCardsLogBLL : AbstractBLL
    {
        public OutCardsLogBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        public OutCardsLogBLL(ZYUtilTools.ITransfer transfer,
                     ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        #region  成员方法

        public bool Add(ZYHISModel.OutCardsLog model)
        {
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            return outCardsLogDal.InserOutCardsLog(model);
        }
        public bool Update(ZYHISModel.OutCardsLog model)
        {
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            return outCardsLogDal.UpdateOutCardsLog(model);
        }
        public bool DeleteList(string strWhere)
        {
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            // strWhere goes to the DAL as given; the caller is responsible for it being a valid
            // condition.
            return outCardsLogDal.DeleteList(strWhere);
        }
        public ZYHISModel.OutCardsLog GetModel(string strWhere)
        {
            var list = GetModelList(strWhere);
            // Returns null when nothing matches; when several rows match, the first in the DAL's
            // order is used.
            return list.Count > 0 ? list[0] : null;
        }

        public DataSet GetList(string strWhere)
        {
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            return outCardsLogDal.GetList(strWhere);
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<OutCardsLog> GetModelList(string strWhere)
        {
            var outCardsLogDal = this.GetDALInstance<ZYHISDAL.Out.IOutCardsLogDAL>(this.transfer);
            DataSet ds = outCardsLogDal.GetList(strWhere);
            // Only the first table of the DataSet is converted.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// Maps each row by fixed upper-case column names; a column absent from the table makes the
        /// DataRow indexer throw ArgumentException.
        /// </summary>
        public List<ZYHISModel.OutCardsLog> DataTableToList(DataTable dt)
        {
            var modelList = new List<ZYHISModel.OutCardsLog>();
            int rowsCount = dt.Rows.Count;
            // An empty table yields an empty list, never null.
            if (rowsCount > 0)
            {
                ZYHISModel.OutCardsLog model;
                for (int i = 0; i < rowsCount; i++)
                {
                    model = new ZYHISModel.OutCardsLog();
                    // Numeric and date columns are parsed only when their text is non-empty, so
                    // DBNull, which ToString renders as empty, leaves the property at its default.
                    // Non-empty text that is not a valid number or date makes Parse throw
                    // FormatException. For example, a null LOG_TYPE leaves LogType unset, while
                    // "3" sets it to 3.
                    if (dt.Rows[i]["CARD_LOG_ID"].ToString() != "")
                    {
                        model.CardLogId = decimal.Parse(dt.Rows[i]["CARD_LOG_ID"].ToString());
                    }
                    if (dt.Rows[i]["CREATE_TIME"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(dt.Rows[i]["CREATE_TIME"].ToString());
                    }
                    if (dt.Rows[i]["OUT_CARD_ID"].ToString() != "")
                    {
                        model.OutCardId = decimal.Parse(dt.Rows[i]["OUT_CARD_ID"].ToString());
                    }
                    // String columns skip the empty check, so a DBNull becomes an empty string
                    // rather than null.
                    model.OutCardNo = dt.Rows[i]["OUT_CARD_NO"].ToString();
                    model.OperatorId = dt.Rows[i]["OPERATOR_ID"].ToString();
                    model.OperatorDeptId = dt.Rows[i]["OPERATOR_DEPT_ID"].ToString();
                    if (dt.Rows[i]["LOG_TYPE"].ToString() != "")
                    {
                        model.LogType = int.Parse(dt.Rows[i]["LOG_TYPE"].ToString());
                    }
                    if (dt.Rows[i]["OLD_CARD_TYPE"].ToString() != "")
                    {
                        model.OldCardType = int.Parse(dt.Rows[i]["OLD_CARD_TYPE"].ToString());
                    }
                    if (dt.Rows[i]["CARD_STATUS"].ToString() != "")
                    {
                        model.CardStatus = int.Parse(dt.Rows[i]["CARD_STATUS"].ToString());
                    }
                    if (dt.Rows[i]["OLD_CARD_STATUS"].ToString() != "")
                    {
                        model.OldCardStatus = int.Parse(dt.Rows[i]["OLD_CARD_STATUS"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion  成员方法


    }
}
