/*
 * Business layer for adverse drug reaction report cards. Every operation goes through a
 * data-access object obtained from GetDALInstance. Saving builds a new card ID and writes the main
 * record. It then stamps that ID onto the suspected-drug and combined-drug rows and saves them,
 * optionally writes a processing-log entry, and finally links an attachment to the report. Editing
 * overwrites the main record, deletes the card's drug rows and re-inserts them from the model.
 * Most write paths pass the inherited transfer object to the DAL, while most lookups fetch the DAL
 * without it. Attachment deletion removes the database row, clears the report's attachment flag
 * when no attachments remain, and deletes the file on disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using ZYBLL.ProcessPage;
using Model;
using ZYDAL.DrugBadActionNew;
using TelbeTo;
using ZYUtilTools;
using ZYDAL.PublicClass;
using ZYHISDAL;
using System.IO;

namespace ZYBLL.DrugBadActionNew
{
    /// <summary>
    /// Each public method either forwards to a data-access interface or chains several such calls,
    /// returning false as soon as one step fails.
    /// </summary>
    public class DrugBadActionNewBLL : AbstractBLL
    {
        /// <summary>
        /// Built with only the HIS data object; base-class setup decides what transfer holds in
        /// this case.
        /// </summary>
        public DrugBadActionNewBLL(HISDataObj hisDataObj) : base(hisDataObj) { }

        /// <summary>
        /// Built with an explicit transfer, which the write methods hand to each DAL instance they
        /// create.
        /// </summary>
        public DrugBadActionNewBLL(ZYUtilTools.ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj) { }

        /// <summary>
        /// Creates a new card and returns true only if every step succeeds. The order is fixed: the
        /// main record must be saved before the drug rows, because those rows take their CARD_ID
        /// from it. A failure at any step returns false at once. Rows already written by earlier
        /// steps are not removed here.
        /// </summary>
        public bool SaveData(Model.DRUG_BAD_ACTION model, string strOtherId)
        {
            // Serial list id "7" and the abbreviation for this report type are combined into a
            // fresh ID. An empty string means no serial number was available.
            model.CARD_ID = GetCardId("7", ZYBLL.PublicClass.ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.药物不良反应_事件报告处理单));
            // A missing ID or the value "0" stops the save before anything is written.
            if (string.IsNullOrEmpty(model.CARD_ID) || model.CARD_ID == "0")
            {
                return false;
            }
            else
            {
                if (SaveMainTableData(model))
                {
                    // Suspected drugs also inherit the card's DOSAGE_TYPE; combined drugs below
                    // keep whatever dosage type they already carry.
                    foreach (Model.DRUG_BAD_ACTION_USED_DRUG SuspectedDrug in model.SUSPECTED_DRUG_LIST)
                    {
                        SuspectedDrug.CARD_ID = model.CARD_ID;
                        SuspectedDrug.DOSAGE_TYPE = model.DOSAGE_TYPE;
                    }
                    foreach (Model.DRUG_BAD_ACTION_USED_DRUG CombinedDrug in model.COMBINED_DRUG_LIST)
                    {
                        CombinedDrug.CARD_ID = model.CARD_ID;
                    }
                    if (!SaveUsedDrugData(model.SUSPECTED_DRUG_LIST, model.COMBINED_DRUG_LIST))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // A verify result of 10 skips the processing-log entry. Any other value, such as
                // 22 or 43, adds one through AddProcessDataWhenAddCard.
                if (model.EXAMINE_VERIFY_RESULT != Convert.ToDecimal("10"))
                {
                    if (!AddProcessDataWhenAddCard(model))
                    {
                        return false;
                    }
                }

                string CARD_ID = model.CARD_ID;
                // The first two characters of the card ID are removed and the rest is read as a
                // decimal report id. For example, an ID made of two letters, eight date digits and
                // serial "001" yields the digits alone. A remainder that is not numeric makes
                // Convert.ToDecimal throw.
                bool flag = SetArticleReportOtherTo(strOtherId, Convert.ToDecimal(CARD_ID.Remove(0, 2)));
                if (!flag)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Links an uploaded attachment to the report. An empty attachment id or a non-positive
        /// report id counts as success without touching the database, so saving without an
        /// attachment still returns true.
        /// </summary>
        private bool SetArticleReportOtherTo(string strId, decimal articleReportId)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(transfer);
            if (string.IsNullOrEmpty(strId) || articleReportId <= 0)
                return true;

            return dalDrugBadActionNew.SetArticleReportOtherTo(strId, articleReportId);
        }

        /// <summary>
        /// Saves suspected drugs first, then combined drugs, one row at a time. It stops at the
        /// first row whose save fails. Empty lists succeed trivially.
        /// </summary>
        private bool SaveUsedDrugData(IList<DRUG_BAD_ACTION_USED_DRUG> SuspectedDrugList, IList<DRUG_BAD_ACTION_USED_DRUG> CombinedDrugList)
        {
            foreach (Model.DRUG_BAD_ACTION_USED_DRUG model in SuspectedDrugList)
            {
                if (!SaveSubTableData(model))
                {
                    return false;
                }
            }
            foreach (Model.DRUG_BAD_ACTION_USED_DRUG model in CombinedDrugList)
            {
                if (!SaveSubTableData(model))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as SaveUsedDrugData, but it writes DosageType onto each suspected drug itself. This
        /// is needed on the edit path, where the rows have not been stamped beforehand.
        /// </summary>
        private bool SaveUsedDrugDatas(IList<DRUG_BAD_ACTION_USED_DRUG> SuspectedDrugList, IList<DRUG_BAD_ACTION_USED_DRUG> CombinedDrugList, string DosageType)
        {
            foreach (Model.DRUG_BAD_ACTION_USED_DRUG model in SuspectedDrugList)
            {
                model.DOSAGE_TYPE = DosageType;
                if (!SaveSubTableData(model))
                {
                    return false;
                }
            }
            foreach (Model.DRUG_BAD_ACTION_USED_DRUG model in CombinedDrugList)
            {
                if (!SaveSubTableData(model))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves one drug row through the DAL SaveData overload that takes a used-drug model; it
        /// uses the transfer so it runs alongside the main-record save.
        /// </summary>
        public bool SaveSubTableData(Model.DRUG_BAD_ACTION_USED_DRUG model)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);

            return dalDrugBadActionNew.SaveData(model);
        }

        /// <summary>
        /// Writes the processing-log entry that moves a new card into review, using the reporter's
        /// department, name, user id and report date as the actor and time.
        /// </summary>
        public bool AddProcessDataWhenAddCard(Model.DRUG_BAD_ACTION model)
        {

            ZYBLL.ProcessPage.ProcessPageBLL processPageBLL = new ProcessPageBLL(transfer, hisDataObj);
            //存储处理过程表
            Model.DATA_PROCESSING_LOG dataProcessingLogModel = new Model.DATA_PROCESSING_LOG();
            // The opinion text depends on the verify result. For 22 it asks the relevant
            // functional department for initial review. For 43 it asks the department head or head
            // nurse to review. Any other value asks the quality management office for initial
            // review.
            if (model.EXAMINE_VERIFY_RESULT == 22)
            {
                dataProcessingLogModel.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.EXAMINE_VERIFY_RESULT == 43)
            {
                dataProcessingLogModel.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                dataProcessingLogModel.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            dataProcessingLogModel.CARD_NAME = "药物不良反应/事件";
            dataProcessingLogModel.CARD_NO = model.CARD_ID;
            // CARD_TYPE is set to 0 for every entry written here.
            dataProcessingLogModel.CARD_TYPE = 0;
            dataProcessingLogModel.PROCESSE_DATE = model.REPORT_DATE;
            dataProcessingLogModel.PROCESSE_DEPTMENT = model.DEPT_NAME;
            dataProcessingLogModel.PROCESSE_DEPTMENT_ID = model.DEPT_ID;
            dataProcessingLogModel.PROCESSE_NAME = model.REPORTER_NAME;
            dataProcessingLogModel.PROCESSE_USER_ID = model.USER_SYS_ID;


            // ProcessPageBLL both records the log row and updates the card; this method's result
            // is that call's result.
            return processPageBLL.AddProcessDataAndUpdateCard(dataProcessingLogModel);

        }

        /// <summary>
        /// 创建卡片ID
        /// </summary>
        /// <param name="SerialListAutoId">卡片在档案类型表中的主键</param>
        /// <param name="CardNameAbbr">卡片名称简称</param>
        /// <returns></returns>
        private string GetCardId(string SerialListAutoId, string CardNameAbbr)
        {
            // The date comes from the database server, so the serial lookup and the ID's date part
            // use the same clock.
            DateTime TodayDate = DataBaseInfo.GetDataBaseNow();
            IZYAERSPubClass dalAERSPub = ClassBuilder.GetInstance().GetClass<IZYAERSPubClass>(this.transfer);
            // The serial number for the given list id and day comes back as a string; "nohas"
            // signals that none could be issued.
            string SerialNumber = dalAERSPub.GetSerialNumberByAutoId(TodayDate.ToString("yyyy-MM-dd"), SerialListAutoId);
            string cardId = "";
            if (SerialNumber != "nohas")
                cardId = CardNameAbbr + TodayDate.ToString("yyyyMMdd") + SerialNumber;
            return cardId;

        }

        /// <summary>
        /// 存储药物不良反应主表数据
        /// </summary>
        /// <param name="model"></param>
        public bool SaveMainTableData(Model.DRUG_BAD_ACTION model)
        {
            // Uses the DAL SaveData overload for the main report model, with the same transfer as
            // the drug-row saves.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);


            return dalDrugBadActionNew.SaveData(model);
        }

        #region 查询门诊处方药品输入框药品联想数据
        /// <summary>
        /// 查询门诊处方药品输入框药品联想数据
        /// </summary>
        /// <param name="inputStr">查询药品拼音简写的字符串</param>  
        /// <param name="PatId">患者ID</param>  
        /// <returns></returns>
        public DataSet GetMzDrugName(string inputStr, string PatId)
        {
            // Lookup methods from here on fetch the DAL without the transfer argument, unlike the
            // save and edit paths.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            return dalDrugBadActionNew.GetMzDrugName(inputStr, PatId);
        }
        #endregion

        /// <summary>
        /// 查询药品输入框药品联想数据
        /// </summary>
        /// <param name="inputStr">查询药品拼音简写的字符串</param>   
        /// <param name="PatId">患者ID</param> 
        /// <param name="config_value">计费开关</param>
        /// <returns>返回药品联想查询数据表</returns>
        public DataSet GetDrugName(string inputStr, string PatId, string config_value)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // config_value is passed straight through; its effect is decided in the DAL query.
            return dalDrugBadActionNew.GetDrugName(inputStr, PatId, config_value);
        }

        /// <summary>
        /// 查询处理单名称
        /// </summary>
        /// <param name="inputStr">查询药物输入字符串首字母拼音</param> 
        /// <returns></returns>
        public DataSet GetDrugBadActionName(string inputStr)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            return dalDrugBadActionNew.GetDrugBadActionName(inputStr);
        }

        /// <summary>
        /// 查询输入框药物数据库数据
        /// </summary>
        /// <param name="inputStr">查询药物输入字符串首字母拼音</param> 
        /// <returns></returns>
        public DataSet GetDrugBadActionName(string inputStr, string strWhere)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // The two-argument overload adds a caller-supplied filter string to the name lookup.
            return dalDrugBadActionNew.GetDrugBadActionName(inputStr, strWhere);
        }

        /// <summary>
        /// 根据患者的ID查询患者的卡片序号
        /// </summary>
        /// <param name="patInHosCode">患者ID</param>
        /// <returns></returns>
        public string GetCardIdByPatInHosId(string patInHosCode)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // Returns the card number found for the given in-hospital patient code, as produced by
            // the DAL.
            return dalDrugBadActionNew.GetCardIdByPatInHosId(patInHosCode);

        }

        /// <summary>
        /// 根据卡片序号查询卡片数据
        /// </summary>
        /// <param name="cardId">卡片序号</param>
        /// <returns></returns>
        public DataSet GetCardDataByCardId(string cardId)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            return dalDrugBadActionNew.GetCardDataByCardId(cardId);
        }

        /// <summary>
        /// 获取药物不良反应处理单疑似药物和并用药物
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public System.Data.DataSet GetDrugBadActionChildData(string CARD_NO)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrug = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();
            // Returns the suspected and combined drug rows stored for one card.
            return dalDrug.GetDrugBadActionChildData(CARD_NO);
        }

        /// <summary>
        /// 获取多条件查询中返回的DataTable
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <returns></returns>
        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalIAdverseMedicine = GetDALInstance<IDrugBadActionNew>();

            // strSqlT and SelectAge are passed unchanged to the DAL, which builds and runs the
            // query.
            return dalIAdverseMedicine.DetailPageToAskQueryDataTable(strSqlT, SelectAge);
        }

        /// <summary>
        /// 获取多条件查询中返回的DataTable
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <returns></returns>
        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalIAdverseMedicine = GetDALInstance<IDrugBadActionNew>();

            // Adds a filter, a card state and an overtime-handling option to the detail query; all
            // are interpreted by the DAL.
            return dalIAdverseMedicine.DetailPageToAskQueryDataTable(strSqlT, strWhere, card_state, OverTimeDeal);
        }

        /// <summary>
        /// 获取药物不良反应事件综合查询
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <returns></returns>
        public DataSet IntegratedQuery(string strSqlT)
        {

            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrug = GetDALInstance<IDrugBadActionNew>();
            // The combined query text is supplied by the caller and run as given by the DAL.
            return dalDrug.IntegratedQuery(strSqlT);

        }
        /// <summary>
        /// 修改数据库
        /// </summary>
        /// <param name="model">卡片实体对象</param>
        /// <returns></returns>
        public bool ModifyData(Model.DRUG_BAD_ACTION model, string strOtherId)
        {
            if (!ModifyMainTableData(model))
            {
                return false;
            }
            if (!ModifyUsedDrugData(model))
            {
                return false;
            }
            string CARD_ID = model.CARD_ID;
            // Uses the same two-character strip as SaveData, so an edited card links attachments
            // to the same numeric report id.
            bool flag = SetArticleReportOtherTo(strOtherId, Convert.ToDecimal(CARD_ID.Remove(0, 2)));
            if (!flag)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 修改数据库
        /// </summary>
        /// <param name="model">卡片实体对象</param>
        /// <returns></returns>
        public bool ModifyMainTableData(Model.DRUG_BAD_ACTION model)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);


            return dalDrugBadActionNew.ModifyData(model);
        }

        /// <summary>
        /// 修改使用药物表
        /// </summary>
        /// <param name="model">卡片实体对象</param>
        /// <returns></returns>
        public bool ModifyUsedDrugData(Model.DRUG_BAD_ACTION model)
        {

            // The card ID is wrapped in single quotes before being passed, so the DAL receives it
            // as a quoted literal.
            if (!DeleteUsedDrugData("'" + model.CARD_ID + "'"))
            {
                return false;
            }

            if (!SaveUsedDrugDatas(model.SUSPECTED_DRUG_LIST, model.COMBINED_DRUG_LIST, model.DOSAGE_TYPE))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        ///修改卡片表中相关字段 
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            // This DAL comes from the DrugBadAction namespace and is fetched without the transfer,
            // while the event DAL on the next line uses it.
            ZYDAL.DrugBadAction.IDrugBadAction dalDrugBadAction = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dalMedicalNurseEvent = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(this.transfer);
            //删除不良事件退回处理单对应的不良事件的报告卡
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                dalMedicalNurseEvent.UpdateCancel(CARD_NO, card_no_english);
            }
            return dalDrugBadAction.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }

        /// <summary>
        ///删除要修改的药物的药字不良反应的药物表中物数据
        /// </summary>
        /// <param name="cardIdStr"></param>
        /// <returns></returns>
        public bool DeleteUsedDrugData(string cardIdStr)
        {
            // cardIdStr is forwarded as given. ModifyUsedDrugData passes it already quoted.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);

            return dalDrugBadActionNew.DeleteUsedDrugData(cardIdStr);
        }


        /// <summary>
        /// 作废卡片
        /// </summary>
        /// <param name="strCardId"></param>
        /// <returns></returns>
        public bool CancelData(string strCardId)
        {

            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // Cancels the card through the DAL, which decides what cancelling changes.
            return dalDrugBadActionNew.CancelData(strCardId);
        }
        /// <summary>
        /// 查询打印内容
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public System.Data.DataSet Print(string cardNo)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // Returns the data set the DAL prepares for printing the given card.
            return dalDrugBadActionNew.Print(cardNo);
        }

        public System.Data.DataSet GETPICHLB(string cardNo)
        {
            // Forwards the card number to the DAL with the transfer and returns its data set
            // unchanged.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew mipsae = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return mipsae.GETPICHLB(cardNo);
        }

        public System.Data.DataSet GETPICHSZ(string cardNo)
        {
            // Forwards the card number to the DAL with the transfer and returns its data set
            // unchanged.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew mipsae = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return mipsae.GETPICHSZ(cardNo);
        }
        /// <summary>
        /// Despite its name, this writes the model through the DAL's UpdateData, using the
        /// transfer.
        /// </summary>
        public bool AddData(Model.DRUG_BAD_ACTION model)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(transfer);


            return dalDrugBadActionNew.UpdateData(model);
        }
        /// <summary>
        /// 从卡片表中获取卡片数据
        /// </summary>
        /// <param name="cardId">卡片序号</param>
        /// <returns></returns>
        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // Card lookup variant used by the combined-query screens; it reads the same card
            // number through a separate DAL method.
            return dalDrugBadActionNew.GetCardDataByCardIdTL(cardId);
        }

        /// <summary>
        /// 药物不良反应事件报告表综合查询打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet PrintTL(string cardNo)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();

            // Print data for the combined-query report table, fetched without the transfer.
            return dalDrugBadActionNew.PrintTL(cardNo);
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        public decimal UpLoadFileDrug(decimal Id, decimal articleReportId, string name,
            string extentName, string dateStrName,
            string filePath, string fileFullPath,
            string type, string FileType, string FileTypeText, string Remark, Byte[] FileContent)
        {
            // Stores the attachment metadata and the file bytes through the DAL with the transfer.
            // The decimal result is whatever the DAL returns for the stored record.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);

            return dalDrugBadActionNew.UpLoadFileDrug(
                Id,
                articleReportId,
                name,
                extentName,
                dateStrName,
                filePath,
                fileFullPath,
                type,
                FileType,
                FileTypeText,
                Remark,
                FileContent);
        }

        /// <summary>
        /// 删除服务器上的文件
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        public bool DeleteArticleReportOtherPath(string fileFullPath)
        {
            // Returns true both when the file is deleted and when its directory does not exist.
            // FileInfo.Delete also does not throw for a missing file in an existing directory. Any
            // exception is logged and turned into false.
            try
            {
                FileInfo finfo = new FileInfo(fileFullPath);
                if (finfo.Directory != null && finfo.Directory.Exists)
                {
                    finfo.Delete();
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("DeleteArticleReportOther、删除服务器上的文件", ex, GetType().Name);
                return false;
            }
        }

        /// <summary>
        /// 查询当前表里的最大ID
        /// </summary>
        /// <returns>string</returns>
        public string getMaxId()
        {
            // Returns the DAL's maximum id as a string; the caller decides how to use it.
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew = GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return dalDrugBadActionNew.getMaxId();
        }

        /// <summary>
        /// 更新文件类型
        /// </summary>
        public bool UpdateFileInfo(string strOtherId,
            string FileType,
            string FileTypeText,
            string UpLoadRemark)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);

            // Changes only the type, type text and remark of an existing attachment row.
            return dalDrugBadActionNew.UpdateFileInfo(
                strOtherId,
                FileType,
                FileTypeText,
                UpLoadRemark);
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="articleReportOtherId"></param>
        /// <returns></returns>
        public bool DeleteArticleReportOther(string articleReportOtherId)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);

            DataTable dt = GetArticleReportOtherListById(articleReportOtherId);
            if (dt != null && dt.Rows.Count > 0)
            {
                bool flag = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The path is plain string concatenation of the stored folder, date folder and
                    // file name. Any separators must already be part of the stored values.
                    string fileFullPath = string.Concat(dt.Rows[i]["FILE_FULL_PATH"], dt.Rows[i]["DATE_STR_NAME"].ToString(), dt.Rows[i]["NAME"]);
                    flag = dalDrugBadActionNew.DeleteArticleReportOther(dt.Rows[i]["ID"].ToString());
                    if (!flag)
                        return false;

                    decimal articleReportId = Convert.ToDecimal(dt.Rows[i]["ARTICLE_REPORT_ID"]);
                    DataTable dtResult = GetArticleReportOtherList(articleReportId, "1");
                    // A null result, which comes from a non-positive report id, skips the flag
                    // update; only an empty table clears it.
                    if (dtResult != null && dtResult.Rows.Count == 0)
                    {
                        flag = SetIsHaveArticleReportOtherData(articleReportId, 0);
                        if (!flag)
                            return false;
                    }
                    flag = DeleteArticleReportOtherPath(fileFullPath);
                    if (!flag)
                        return false;
                }
                // flag is true here, because the loop ran at least once and every failure returned
                // early.
                return flag;
            }
            else
                return false;
        }

        /// <summary>
        ///根据文件类型及医院内部ID查询文件信息
        /// </summary>
        /// <param name="articleReportId"></param>
        /// <returns></returns>
        public DataTable GetArticleReportOtherList(decimal articleReportId, string type)
        {
            // A non-positive report id returns null without a query; callers must handle null as
            // well as an empty table.
            if (articleReportId <= 0)
                return null;
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return dalDrugBadActionNew.GetArticleReportOtherList(articleReportId, type);
        }

        //根据Id查询文献
        public DataTable GetArticleReportOtherListById(string articleReportOtherId)
        {
            // A null or empty id returns null without a query; DeleteArticleReportOther treats
            // this as nothing to delete.
            if (string.IsNullOrEmpty(articleReportOtherId))
                return null;
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                            GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return dalDrugBadActionNew.GetArticleReportOtherListById(articleReportOtherId);
        }

        /// <summary>
        ///根据文件类型及医院内部ID查询文件信息
        /// </summary>
        /// <param name="articleReportId"></param>
        /// <returns></returns>
        public System.Data.DataTable GetArticleReportOtherList(decimal articleReportId, decimal auto_id)
        {
            if (articleReportId <= 0)
                return null;
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            return dalDrugBadActionNew.GetArticleReportOtherList(articleReportId, auto_id);
        }

        /// <summary>
        /// 修改是否有文献数据
        /// </summary>
        /// <param name="articleReportId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetIsHaveArticleReportOtherData(decimal articleReportId, decimal value)
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>(this.transfer);
            // Sets the report's attachment flag; DeleteArticleReportOther passes 0 once the last
            // type "1" attachment is gone.
            return dalDrugBadActionNew.SetIsHaveArticleReportOtherData(articleReportId, value);
        }

        /// <summary>
        /// 匹配US的直接输入药物
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetMASSUN()
        {
            ZYDAL.DrugBadActionNew.IDrugBadActionNew dalDrugBadActionNew =
                GetDALInstance<ZYDAL.DrugBadActionNew.IDrugBadActionNew>();
            // Takes no arguments and fetches the DAL without the transfer; the result is the DAL's
            // data set unchanged.
            return dalDrugBadActionNew.GetMASSUN();
        }
    }
}
