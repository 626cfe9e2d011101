/*
 * Business layer for cosmetics adverse-reaction cards, where each method gets an
 * ICosmeticsBadResponse data-access object and passes the call through. Creating a card runs in a
 * fixed order: read the database time and the current maximum ID, build a new AUTO_ID and CARD_NO,
 * stamp that card number on every child row and save the children, then save the main record and
 * write the first process-log entry. Updating rewrites the main record, deletes the card's child
 * rows and re-inserts the ones on the model. Most calls share this.transfer, so a caller can
 * commit or roll back their work together; the dictionary and column queries are fetched without
 * it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using ZYDAL.CosmeticsBadResponse;
using ZYUtilTools;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace ZYBLL.CosmeticsBadResponse
{
    public class CosmeticsBadResponseBLL : TelbeTo.AbstractBLL
    {

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="hisDataObj"></param>
        public CosmeticsBadResponseBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="hisDataObj"></param>
        public CosmeticsBadResponseBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
        /// <summary>
        ///  保存新单的资料
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddCosmeticsBadResponseDatas(COSMETICS_BAD_RESPONSE model)
        {

            // The database time and the string from GetMaxAndCardNo go to ZYComm.GetNewCardNo,
            // which returns an array: element 0 becomes AUTO_ID and element 1 becomes CARD_NO.
            DateTime nowDate = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //使用新的产生卡号方法
            string[] no = ZYComm.GetNewCardNo(ReportCardNameType.CosmeticsBadEventCard
                    , GetMaxAndCardNo(), nowDate);
            //卡号自动生成
            model.AUTO_ID = Convert.ToDecimal(no[0]);
            model.CARD_NO = no[1];
            //循环显示表格信息保存
            foreach (Model.COSMETICS_BAD_CHILD childModel in model.COSMETICS_BAD_CHILD)
            {
                // Links each child to its parent by the newly generated card number, overwriting
                // any number it carried.
                childModel.COSE_CARD_NO = model.CARD_NO;
                if (!AddCosmeticsBadChild(childModel))
                {
                    // Stops at the first failed child; children already inserted are not removed
                    // here, so undoing them depends on the caller rolling back the shared
                    // transfer.
                    return false;
                }

            }
            // Because && short-circuits, the process log is written only if the main record saved;
            // either failure returns false.
            if (AddCosmeticsBadResponseData(model) && AddProcessDataWhenAddCard(model))
                return true;
            else
                return false;

        }
        /// <summary>
        /// 调用DAL层保存
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddCosmeticsBadResponseData(COSMETICS_BAD_RESPONSE model)
        {

            // Bound to this.transfer, the same transfer used for the child inserts and handed to
            // ProcessPageBLL for the log entry.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.Add(model); //呼叫DAL
        }
        public bool AddCosmeticsBadChild(COSMETICS_BAD_CHILD model)
        {

            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.AddCosmeticsBadChild(model); //呼叫DAL
        }

        /// <summary>
        /// 生成电子事件分类卡号时候,调用存储过程 添加 流程处理信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(COSMETICS_BAD_RESPONSE model)
        {
            // The log BLL is built on this BLL's transfer so the log entry is part of the same
            // unit of work as the card insert.
            ProcessPage.ProcessPageBLL bll = new ProcessPage.ProcessPageBLL(this.transfer, hisDataObj);
            DATA_PROCESSING_LOG data_log_model = new DATA_PROCESSING_LOG();
            // The first log entry records the submission itself, using the reporter's department,
            // name and user ID from the card, with NEXT_STEP_STATE and CARD_TYPE both 0.
            data_log_model.PROCESSE_OPINION = "提交不良事件处理单，请 初审";
            data_log_model.NEXT_STEP_STATE = 0;
            data_log_model.CARD_NAME = "化妆品不良反应事件";
            data_log_model.CARD_NO = model.CARD_NO;
            data_log_model.CARD_TYPE = 0;
            // The card's report date, not the current time, becomes the processing date.
            data_log_model.PROCESSE_DATE = model.REPORT_DATE;
            data_log_model.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            data_log_model.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_ID;
            data_log_model.PROCESSE_NAME = model.REPORTER;
            data_log_model.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;
            // This result is the last condition checked by AddCosmeticsBadResponseDatas, so a
            // failure here makes the whole add return false.
            return bll.AddProcessDataAndUpdateCard(data_log_model);
        }

        /// <summary>
        /// 得到最大的录入ID
        /// </summary>
        /// <returns></returns>
        public string GetMaxAndCardNo()
        {
            // The returned string is fed to ZYComm.GetNewCardNo when a new card number is built.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.GetMaxAndCardNo();
        }
        /// <summary>
        /// 查询化妆品不良反应数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchCosmeticsBadResponseData(string strWhere)
        {
            // strWhere reaches the DAL unchanged; no condition is built or checked here.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.GetCardData(strWhere);
        }

        /// <summary>
        /// 根据卡号查询化妆品不良反应事件处理单数据
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public DataSet GetCosmeticsBadResponseDataByCardNo(string CARD_NO)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.GetCardDataByCardId(CARD_NO);
        }

        public DataSet GetCosmeticsBadResponseChild(string CARD_NO)
        {
            // Returns the child rows stored for the given card number.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            return dal.GetCosmeticsBadResponseChild(CARD_NO);
        }

        /// <summary>
        /// 根据卡号查询化妆品不良反应事件处理单数据
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public DataSet GetCosmeticsBadResponseDataByCardNo(string CARD_NO, string printType)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // Same lookup as the one-argument overload, with printType passed through to the DAL.
            return dal.GetCardDataByCardId(CARD_NO, printType);
        }

        /// <summary>
        /// 根据卡号修改信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateCosmeticsBadResponseByCardNo(COSMETICS_BAD_RESPONSE model)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // Updates the main record first, then deletes every child row for the card; children
            // are re-inserted only if both return true, and the main-record update is not reverted
            // here when the delete fails.
            if (dal.Update(model) && dal.DelCosmeticsBadChild(model.CARD_NO))
            {
                // Re-inserts the model's full child list, so children missing from it stay
                // deleted, and an empty list leaves the card with no children.
                foreach (Model.COSMETICS_BAD_CHILD childModel in model.COSMETICS_BAD_CHILD)
                {
                    childModel.COSE_CARD_NO = model.CARD_NO;
                    if (!AddCosmeticsBadChild(childModel))
                    {
                        // Returns at the first failed insert; children inserted before it remain
                        // on the transfer.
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

        /// <summary>
        /// 根据卡号删除
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public bool CancelCosmeticsBadResponseData(string CARD_NO)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // The card number alone selects the record to cancel.
            return dal.CancelData(CARD_NO);
        }

        /// <summary>
        /// 修改数据添加 流程状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent ime = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            // Only the card number, the expected old state (which may be null) and the new state
            // reach the DAL.
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState);   //直接修改数据
        }


        public DataSet InFectionDetailData(string card_no)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // The card number is passed straight to the DAL query.
            return dal.InFectionDetailData(card_no);
        }
        /// <summary>
        /// 加载安全记录表信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet LoadingTransfusionData(string strWhere)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // The condition string is passed to the DAL unchanged.
            return dal.LoadingTransfusionData(strWhere);
        }
        
        /// <summary>
        /// 加载安全记录表子表信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet LoadingTransfusionChildData(string strWhere)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // Same pass-through as LoadingTransfusionData, for the child table.
            return dal.LoadingTransfusionChildData(strWhere);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet PrintCosmeticsBadResponse(string cardNo)
        {
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>(this.transfer);
            // Returns whatever DataSet the DAL builds for printing the given card.
            return dal.PrintCosmeticsBadResponse(cardNo);
        }

        /// <summary>
        /// 不良事件查询分析获取字段
        /// </summary>
        /// <returns></returns>
        public DataSet GetSearchDict()
        {
            // Unlike the card methods, the DAL is fetched without this.transfer.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>();
            return dal.GetSearchDict();
        }

        /// <summary>
        /// 不良事件查询分析结果显示字段
        /// </summary>
        /// <returns></returns>
        public DataTable SeacrhCosMeticsColumn()
        {
            // Builds a table of column name, label and sort order from the column list, then sorts
            // it by order.
            DataTable myDataTable = new DataTable();
            myDataTable.Columns.Add("column_name");
            myDataTable.Columns.Add("comments");
            // orders is typed int so sorting is numeric: 10 comes after 2, not before.
            myDataTable.Columns.Add("orders", typeof(int));
            DataSet ds = SeacrhCosMeticsColumns();
            DataRow dr = myDataTable.NewRow();
            // Reads row 0 first, so an empty column list throws here before the loop runs.
            dr["column_name"] = ds.Tables[0].Rows[0]["column_name"];
            for (int i = 0; i < Convert.ToInt32(ds.Tables[0].Rows.Count); i++)
            {
                // Each comments value of the form label_number is split on '_': for example
                // "Reporter_3" gives label "Reporter" and order 3, and "A_2_x" also uses only the
                // first two parts.
                String[] _str = ds.Tables[0].Rows[i]["comments"].ToString().Split('_');
                DataRow dr1 = myDataTable.NewRow();
                dr1["column_name"] = ds.Tables[0].Rows[i]["column_name"];
                if (_str.Length > 1)
                {
                    dr1["comments"] = _str[0];
                    // The string is converted on assignment to the int column, so a non-numeric
                    // suffix such as "A_b" throws.
                    dr1["orders"] = _str[1];
                }
                else
                {
                    // Without an underscore the whole text is the label and orders stays null.
                    dr1["comments"] = _str[0];
                }
                myDataTable.Rows.Add(dr1);
            }
            // Sorting through DefaultView and copying it with ToTable returns the rows in order as
            // a new table.
            myDataTable.DefaultView.Sort = "orders ASC";
            myDataTable = myDataTable.DefaultView.ToTable();
            return myDataTable;
        }

        /// <summary>
        /// 不良事件查询分析字段
        /// </summary>
        /// <returns></returns>
        public DataSet SeacrhCosMeticsColumns()
        {
            // Fetched without this.transfer, like GetSearchDict.
            ICosmeticsBadResponse dal = this.GetDALInstance<ICosmeticsBadResponse>();
            return dal.SeacrhCosMeticsColumn();
        }

        

    }
}
