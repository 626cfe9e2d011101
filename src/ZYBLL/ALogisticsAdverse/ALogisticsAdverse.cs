/*
 * Business logic for adverse event report cards. Most methods get an IALogisticsAdverse or
 * IMedicalNurseEvent data-access object through GetDALInstance and pass the call on. Adding a card
 * submits the main record, may open its first processing-log entry and stores each involved
 * person. On a card transfer it also repoints and deletes the old card's processing data through
 * ProcessPageBLL. Updating replaces the person rows. ALogisticsData builds per-type counts by
 * merging DAL rows into a fixed table with SetDataTable, which can also add a per-department
 * PAT_LEAVE_NUM total.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;

using ZYUtilTools;
using TelbeTo;
using System.Data.SqlClient;

using ZYBLL.ProcessPage;
using ZYDAL.ALogisticsAdverse;

namespace ZYBLL.ALogisticsAdverse
{
    /// <summary>
    /// 不良事件上报
    /// </summary>
    public class ALogisticsAdverseBLL : AbstractBLL
    {

        /// <summary>
        /// Instance state that SetDataTable increments once per source row, whether that row is
        /// merged or added, and that keeps growing across calls on the same object.
        /// </summary>
        int i_out_pat_num = 0;
        #region 构造函数
        public ALogisticsAdverseBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }

        /// <summary>
        /// Most data-access lookups in this class pass this.transfer to GetDALInstance.
        /// </summary>
        public ALogisticsAdverseBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }

        #endregion

        /// <summary>
        /// 按类型统计不良事件数量
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <param name="pageType"></param>
        /// <param name="selectType"></param>
        /// <returns></returns>
        public DataTable ALogisticsData(string strWhere, string pageType, string selectType)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            var dtTitle = new DataTable();
            // ALCOUNT is typed int so the DESC sort below is numeric, putting 10 ahead of 9 rather
            // than ordering them as strings.
            dtTitle.Columns.Add("TYPE_ID");
            dtTitle.Columns.Add("TYPE_NAME");
            dtTitle.Columns.Add("PARENT_ID");
            dtTitle.Columns.Add("ALCOUNT", typeof(int));
            // Rows sharing a TYPE_NAME are merged into one. A null count filter skips the
            // OUTPATCOUNT lookup. Every column the DAL returns must also exist here, because
            // SetDataTable copies values by column name.
            dtTitle = SetDataTable(dtTitle, service.ALogisticsData(strWhere, pageType, selectType), "TYPE_NAME", null);
            DataView dv = dtTitle.DefaultView;
            dv.Sort = "ALCOUNT DESC";
            DataTable dtNew = dv.ToTable();
            return dtNew;
        }

        /// <summary>
        /// 获取表的IDENTITY_COL
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.GetMaxIdentityKey();
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <returns></returns>
        public bool AddAlogAndChildData(Model.ADMIN_ADVERSE_EVENT model, string pageType, string history_card_no)
        {
            string strData1 = string.Empty;
            string strData2 = string.Empty;

            var processService = new ZYBLL.ProcessPage.ProcessPageBLL(this.hisDataObj);
            // One timestamp is taken so that every person row saved for this card gets the same
            // CREATE_DATE.
            var nowDate = DataBaseInfo.GetDataBaseNow(); ;
            if (pageType == "TransferCardTypeByCardNo")
            {
                // On a transfer, the new card's type is derived from the old card. -99999 means
                // that lookup failed, and the method returns before anything is written.
                model.CARD_TYPE = processService.GetNewReportCardStatusByOldCardNo(model.CARD_NO, history_card_no);
                if (model.CARD_TYPE == -99999)
                {
                    return false;
                }
            }

            // The main record is written first. Any later false return comes after it has already
            // been submitted, and this method does not remove it.
            if (SubmitData(model))
            {
                // Only card types 2, 22, 43 and 5 get an initial processing-log entry, and never
                // on the transfer path.
                if ((model.CARD_TYPE == 2 || model.CARD_TYPE == 22 || model.CARD_TYPE == 43 || model.CARD_TYPE == 5) && pageType != "TransferCardTypeByCardNo")
                {
                    if (!AddProcessDataWhenAddCard(model))
                    {
                        return false;
                    }
                }

                // Each person is linked to the card and stamped with the shared date. The first
                // failed insert stops the loop and returns false.
                foreach (Model.MEDICAL_ADVERSE_EVENT_PERSON personItem in model.EVENT_PERSONS)
                {
                    personItem.MEDICAL_CARD_NO = model.CARD_NO;
                    personItem.CREATE_DATE = nowDate;
                    if (!AddMedicalPerson(personItem))
                    {
                        return false;
                    }
                }

                if (pageType == "TransferCardTypeByCardNo" && !string.IsNullOrEmpty(history_card_no))
                {
                    var historyCardNoEnglish = processService.GetCardNoToGetEnglishName(history_card_no);
                    if (!processService.UpdateOldReportProcessDataByNewCardNo(model.CARD_NO, history_card_no, historyCardNoEnglish))
                    {
                        return false;
                    }

                    // The two-character prefix of the old card number picks which argument gets
                    // it. history_card_no must be at least two characters long, or Substring
                    // throws.
                    var header = history_card_no.Substring(0, 2);
                    // Builds a quoted SQL literal with single quotes doubled and a trailing comma:
                    // "AL0001" becomes 'AL0001',. ME, NE and MT prefixes go to strData1; AL, PS
                    // and OE go to strData2; any other prefix leaves both empty.
                    var historyCardNoLiteral = "'" + history_card_no.Replace("'", "''") + "',";
                    switch (header)
                    {
                        case "ME":
                        case "NE":
                        case "MT":
                            strData1 = historyCardNoLiteral;
                            break;
                        case "AL":
                            strData2 = historyCardNoLiteral;
                            break;
                        case "PS":
                            strData2 = historyCardNoLiteral;
                            break;
                        case "OE":
                            strData2 = historyCardNoLiteral;
                            break;
                    }

                    if (!processService.DeleteInvalidFectiousDataById(strData1,strData2, "", "", "", ""))
                    {
                        return false;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public bool UpdateAlogAndChildData(Model.ADMIN_ADVERSE_EVENT model)
        {
            var medicalNurseEventDal = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);

            var nowDate = DataBaseInfo.GetDataBaseNow(); ;
            // The existing person rows are deleted only if the main update succeeded, thanks to
            // short-circuit evaluation. They are then re-added from model.EVENT_PERSONS, so the
            // list fully replaces the stored one.
            if (UpdateData(model) && medicalNurseEventDal.Delete_PatState_Person_Case_Data(model.CARD_NO))
            {
                foreach (Model.MEDICAL_ADVERSE_EVENT_PERSON personItem in model.EVENT_PERSONS)
                {
                    personItem.MEDICAL_CARD_NO = model.CARD_NO;
                    personItem.CREATE_DATE = nowDate;
                    if (!AddMedicalPerson(personItem))
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;




        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="model">数据</param>
        /// <returns></returns>
        public bool SubmitData(Model.ADMIN_ADVERSE_EVENT model)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.SubmitData(model);
        }

        /// <summary>
        /// 新增医护事项
        /// </summary>
        public bool AddMedicalPerson(Model.MEDICAL_ADVERSE_EVENT_PERSON model)
        {
            var service = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            return service.AddMedicalPerson(model);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="model">数据</param>
        /// <returns></returns>
        public bool UpdateData(Model.ADMIN_ADVERSE_EVENT model)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.UpdateData(model);
        }

        public DataSet GetList(string strWhere, string OverTimeDeal)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.GetList(strWhere, OverTimeDeal);
        }

        /// <summary>
        /// 删除不良事件上报
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool DeleteList(string cardId)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.DeleteList(cardId);

        }

        /// <summary>
        /// 获取不良事件类型
        /// </summary>
        /// <returns></returns>
        public DataSet GetPublicOrderEventType()
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.GetPublicOrderEventType();
        }

        public Model.ADMIN_ADVERSE_EVENT_ADAPTER GetAdapterAdminAdverseEvent(string CARD_NO)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.GetAdapterAdminAdverseEvent(CARD_NO);
        }

        /// <summary>
        /// 修改卡片状态(补充拟制)
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="LastUpdateBy"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string LastUpdateBy, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            var medicalNurseEventDal = this.GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);

            var lastUpdateDate = DataBaseInfo.GetDataBaseNow();
            // Only these two review results trigger UpdateCancel. Its return value is ignored, and
            // the state change below runs either way.
            if (FIRST_TRIAL_RESULT == "补充拟制" || FIRST_TRIAL_RESULT== "退回修改")
            {
                medicalNurseEventDal.UpdateCancel(CARD_NO, card_no_english);
            }
            return service.UpdateCardState(CARD_NO, cardOldState, cardNewState, lastUpdateDate, LastUpdateBy);
        }



        /// <summary>
        /// 不良事件新增的时候更新处理单的状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(Model.ADMIN_ADVERSE_EVENT model)
        {
            var processPageService = new ZYBLL.ProcessPage.ProcessPageBLL(this.transfer, hisDataObj);

            var processData = new Model.DATA_PROCESSING_LOG();

            // The opening opinion text depends on card type: 22 and 43 have their own texts, and
            // every other type, including 2 and 5 from AddAlogAndChildData, gets the default.
            if (model.CARD_TYPE == 22)
            {
                processData.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.CARD_TYPE == 43)
            {
                processData.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                processData.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            // The log entry starts at NEXT_STEP_STATE 0 with CARD_TYPE 0, independent of the
            // card's own type.
            processData.NEXT_STEP_STATE = 0;
            processData.CARD_NAME = model.CARD_NAME;
            processData.CARD_NO = model.CARD_NO;
            processData.CARD_TYPE = 0;
            // The log date is the card's report date, not the database's current time.
            processData.PROCESSE_DATE = model.REPORT_DATE;
            processData.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            processData.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_ID;
            processData.PROCESSE_NAME = model.REPORTER;
            processData.PROCESSE_USER_ID = model.USER_SYS_ID;
            return processPageService.AddProcessDataAndUpdateCard(processData);

        }
        /// <summary>
        /// 加载物流监管系统的相关信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="query_type_select"></param>
        /// <param name="selectType"></param>
        /// <returns></returns>
        public DataSet LoadingLogisticsData(string strWhere, string query_type_select,string selectType)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            return service.LoadingLogisticsData(strWhere, query_type_select, selectType);
        }

        /// <summary>
        /// 按照卡号打印卡片信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet PrintALogisticsAdverseEventCardByNo(string cardNo)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            var table = service.PrintALogisticsAdverseEventCardByNo(cardNo);

            return table;

        }

        /// <summary>
        /// Merges each row of oldDt into newDt, matching on the comma-separated column names in
        /// strId. A match only fills cells that are still empty. An unmatched row is copied in, and
        /// when outPatCountStrWhere is given it also gets an OUTPATCOUNT value, so newDt must then
        /// have that column.
        /// </summary>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt, String strId, string outPatCountStrWhere)
        {
            DataTable dtOutPatCount = null;
            if (oldDt == null) return newDt;
            foreach (DataRow dr in oldDt.Rows)
            {

                string strWhereColumn = "";
                if (!string.IsNullOrEmpty(strId))
                {
                    string[] id = strId.Split(',');
                    for (int i = 0; i < id.Length; i++)
                    {
                        // Builds one equality test per key column. strId "TYPE_NAME" with value
                        // "Fall" gives "TYPE_NAME='Fall' AND ", and Substring then strips the
                        // trailing 5-character " AND ".
                        strWhereColumn += id[i].ToString() + "='" + dr[id[i].ToString().Trim()].ToString().Replace("'", "''") + "' AND ";
                    }
                    strWhereColumn = strWhereColumn.Substring(0, strWhereColumn.Length - 5);
                }

                // SingleOrDefault throws if two rows in newDt match. With an empty strId the
                // filter is empty and selects every row, so after the first row each later row
                // merges into that single row.
                var oldRows = newDt.Select(strWhereColumn).SingleOrDefault();

                if (oldRows != null)
                {
                    foreach (DataColumn dc in oldDt.Columns)
                    {
                        // DBNull and empty strings both read as "", so those cells are filled,
                        // while existing non-empty values are kept.
                        if (String.IsNullOrEmpty(oldRows[dc.ColumnName].ToString()))
                        {
                            oldRows[dc.ColumnName] = dr[dc.ColumnName];
                        }
                    }
                }
                else
                {
                    DataRow tempRow = newDt.NewRow();
                    foreach (DataColumn dc in oldDt.Columns)
                    {
                        tempRow[dc.ColumnName] = dr[dc.ColumnName];
                    }

                    if (!string.IsNullOrEmpty(outPatCountStrWhere))
                    {
                        var dal = new ZYBLL.GetOtherSystemData.OtherSystemDataBLL(hisDataObj);
                        // The count table is fetched lazily on the first unmatched row and reused
                        // afterward. If the fetch throws, it stays null and the fetch is tried
                        // again on the next unmatched row.
                        if (dtOutPatCount == null)
                        {
                            try
                            {
                                dtOutPatCount = dal.GetOutPatCount(outPatCountStrWhere);
                            }
                            catch (Exception)
                            {
                                dtOutPatCount = null;
                            }
                        }

                        if (dtOutPatCount != null)
                        {
                            // Department names are compared after trimming, with quotes escaped.
                            // Every matching row's PAT_LEAVE_NUM is summed: two rows of 12 and 8
                            // give 20, and no match gives 0.
                            DataRow[] rows = dtOutPatCount.Select("DEPT_NAME='" + dr["REPORT_DEPT_NAME"].ToString().Trim().Replace("'", "''") + "'"); ;
                            if (rows.Length > 0)
                            {
                                int allPat = 0;
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    allPat += Convert.ToInt32(rows[i]["PAT_LEAVE_NUM"]);
                                }
                                tempRow["OUTPATCOUNT"] = allPat;
                            }
                            else
                            {
                                tempRow["OUTPATCOUNT"] = 0;
                            }
                        }
                        else
                        {
                            tempRow["OUTPATCOUNT"] = 0;
                        }
                    }

                    newDt.Rows.Add(tempRow);
                }
                i_out_pat_num++;
            }
            return newDt;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model">数据</param>
        /// <returns></returns>
        public bool AddData(Model.ADMIN_ADVERSE_EVENT model)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>(this.transfer);
            // Forwards to the DAL's UpdateDataTL method, not to UpdateData.
            return service.UpdateDataTL(model);
        }

        /// <summary>
        /// 获取输液卡片数据
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            // Unlike most methods here, this lookup passes no transfer object to GetDALInstance;
            // PrintTL below does the same.
            var service = this.GetDALInstance<IALogisticsAdverse>();
            return service.GetCardDataByCardIdTL(cardId);
        }

        public DataSet PrintTL(string cardNo)
        {
            var service = this.GetDALInstance<IALogisticsAdverse>();
            return service.PrintTL(cardNo);
        }
    }

}
