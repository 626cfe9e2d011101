/*
 * Business layer for drug adverse reaction report cards: it creates, edits, cancels, prints and
 * queries cards by passing each step to the IDrugBadAction data-access object and a few shared
 * helpers. Creating a card runs a fixed chain: generate a card id, write the main row, add a
 * process log entry, write a history copy, then stamp and save every suspected and combined drug
 * row, stopping at the first step that returns false. Editing replaces the main row, adds history,
 * then deletes and re-inserts the drug rows. Write paths get data-access objects with the
 * inherited transfer object, while most lookups get them without it. Column settings for the
 * search list are also read, reshaped and sorted here.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;
using Newtonsoft.Json;
using ZYBLL.PublicClass;
using ZYDAL.PublicClass;
using TelbeTo;
using ZYHISDAL;
using ZYHISDAL.COMM;
using ZYHISModel;
using ZYHISModel.COMM;
using ZYUtilTools;

#endregion

namespace ZYBLL.DrugBadAction
{
    /// <summary>
    /// Failures that the data-access layer reports as false are passed up as false rather than
    /// turned into exceptions, so callers must check every bool result.
    /// </summary>
    internal class DrugBadActionBLL : AbstractBLL
    {
        /// <summary>
        /// Used when no transfer object is supplied; the base class receives only the HIS data
        /// object.
        /// </summary>
        public DrugBadActionBLL(HISDataObj hisDataObj) : base(hisDataObj)
        {
        }

        /// <summary>
        /// Takes the transfer object that the write methods here hand to GetDALInstance, so those
        /// writes share it.
        /// </summary>
        public DrugBadActionBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {
        }

        public bool SaveData(DRUG_BAD_ACTION model)
        {
            // Serial list id "7" and the drug card report abbreviation are passed to GetCardId,
            // which builds the id from the abbreviation, the date and a serial number; it returns
            // an empty string when no serial is found.
            model.CARD_ID = GetCardId("7", PublicClass.ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.DRUG));
            // Both an empty id and "0" count as failure, and in that case nothing is written.
            if (string.IsNullOrEmpty(model.CARD_ID) || model.CARD_ID == "0")
            {
                return false;
            }

            // The && short-circuits, so no process log is added if the main row fails. Steps
            // already written are not rolled back by this method when a later step fails.
            if (SaveMainTableData(model) && AddProcessDataWhenAddCard(model))
            {
                if (!SaveHistoryData(model))
                {
                    return false;
                }

                // Drug rows arrive without the new card id, which exists only after GetCardId
                // above, so each row is stamped here to link it to the main row. Both lists must
                // be non-null or these loops throw.
                foreach (var drug in model.SUSPECTED_DRUG_LIST)
                {
                    drug.CARD_ID = model.CARD_ID;
                }

                foreach (var drug in model.COMBINED_DRUG_LIST)
                {
                    drug.CARD_ID = model.CARD_ID;
                }

                // Suspected drugs are saved before combined drugs.
                if (!SaveUsedDrugData(model.SUSPECTED_DRUG_LIST, model.COMBINED_DRUG_LIST))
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

        public bool SaveMainTableData(DRUG_BAD_ACTION model)
        {
            // Uses the transfer object, as do the other writes in the save and modify chains.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>(transfer);
            return dal.SaveData(model);
        }

        /// <summary>
        /// 新增时添加流转信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(DRUG_BAD_ACTION model)
        {
            var bLL = new ProcessPage.ProcessPageBLL(transfer, hisDataObj);
            var processModel = new DATA_PROCESSING_LOG();
            // The review result on the model picks the opinion text. A value of 22 asks a
            // functional department for first review, 43 asks the department head or head nurse,
            // and any other value asks the quality office.
            if (model.EXAMINE_VERIFY_RESULT == 22)
            {
                processModel.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.EXAMINE_VERIFY_RESULT == 43)
            {
                processModel.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                processModel.PROCESSE_OPINION = "提交不良事件处理单，请质管办初审";
            }
            // The log entry carries the fixed card name, card type 0 and the new card id. It is
            // dated with the report date and credited to the reporter and department from the
            // model.
            processModel.CARD_NAME = "药物不良反应/事件";
            processModel.CARD_NO = model.CARD_ID;
            processModel.CARD_TYPE = 0;
            processModel.PROCESSE_DATE = model.REPORT_DATE;
            processModel.PROCESSE_DEPTMENT = model.DEPT_NAME;
            processModel.PROCESSE_DEPTMENT_ID = model.DEPT_ID;
            processModel.PROCESSE_NAME = model.REPORTER_NAME;
            processModel.PROCESSE_USER_ID = model.USER_SYS_ID;
            // AddProcessDataAndUpdateCard writes the log entry, and its bool becomes this method's
            // result.
            return bLL.AddProcessDataAndUpdateCard(processModel);
        }

        public bool SaveUsedDrugData(IList<DRUG_BAD_ACTION_USED_DRUG> SuspectedDrugList, IList<DRUG_BAD_ACTION_USED_DRUG> CombinedDrugList)
        {
            // Rows are saved one at a time, and the first failure stops the loop with earlier rows
            // left saved. Two empty lists save nothing and return true.
            foreach (DRUG_BAD_ACTION_USED_DRUG t in SuspectedDrugList)
            {
                if (!SaveSubTableData(t))
                {
                    return false;
                }
            }

            foreach (DRUG_BAD_ACTION_USED_DRUG t in CombinedDrugList)
            {
                if (!SaveSubTableData(t))
                {
                    return false;
                }
            }

            return true;
        }

        public bool SaveSubTableData(DRUG_BAD_ACTION_USED_DRUG model)
        {
            // Calls the same SaveData name as the main table, with the overload chosen by the drug
            // row type.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>(transfer);
            return dal.SaveData(model);
        }

        public bool SaveHistoryData(DRUG_BAD_ACTION model)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>(transfer);
            // Writes a history copy of the whole card. SaveData and ModifyData both call it only
            // after the main row has succeeded.
            return dal.SaveHistoryData(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool ModifyData(DRUG_BAD_ACTION model)
        {
            // Runs the main row, then history, then drug rows. A false at any step returns at once
            // without undoing earlier steps.
            if (!ModifyMainTableData(model))
            {
                return false;
            }

            if (!SaveHistoryData(model))
            {
                return false;
            }

            if (!ModifyUsedDrugData(model))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 修改主表数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool ModifyMainTableData(DRUG_BAD_ACTION model)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>(transfer);
            return dal.ModifyData(model);
        }

        public DataTable SelectData(string cardId)
        {
            // Read-only lookups such as this one get the data-access object without the transfer
            // object.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.SelectData(cardId);
        }

        public bool ModifyUsedDrugData(DRUG_BAD_ACTION model)
        {
            // All existing drug rows for the card are deleted before the lists are inserted again,
            // so the lists must hold the full set. The id is wrapped in single quotes before it is
            // passed on. Unlike SaveData, this path does not stamp CARD_ID on the drug rows, so
            // they must already carry it.
            if (!DeleteUsedDrugData("'" + model.CARD_ID + "'"))
            {
                return false;
            }

            if (!SaveUsedDrugData(model.SUSPECTED_DRUG_LIST, model.COMBINED_DRUG_LIST))
            {
                return false;
            }

            return true;
        }

        public bool DeleteUsedDrugData(string cardIdStr)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>(transfer);
            return dal.DeleteUsedDrugData(cardIdStr);
        }

        public DataSet IntegratedQuery(string strSqlT)
        {
            // The query text is passed to the data-access object unchanged.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.IntegratedQuery(strSqlT);
        }


        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.DetailPageToAskQueryDataTable(strSqlT, SelectAge);
        }

        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.DetailPageToAskQueryDataTable(strSqlT, strWhere, card_state, OverTimeDeal);
        }

        /// <summary>
        /// 作废不良反应报卡
        /// </summary>
        /// <param name="strCardId"></param>
        /// <returns></returns>
        public bool CancelData(string strCardId)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.CancelData(strCardId);
        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetCardDataByCardId(cardId);
        }

        public DataSet Print(string cardId)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.Print(cardId);
        }

        /// <summary>
        /// 检测药品
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        public DataSet GetDrugBadActionName(string inputStr)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetDrugBadActionName(inputStr);
        }

        public DataSet GetDrugBadActionName(string inputStr, string strWhere)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetDrugBadActionName(inputStr, strWhere);
        }

        /// <summary>
        /// 门诊检测药品
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="PatId"></param>
        /// <returns></returns>
        public DataSet GetMzDrugName(string inputStr, string PatId)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetMzDrugName(inputStr, PatId);
        }

        public DataSet GetDrugName(string inputStr, string PatId)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetDrugName(inputStr, PatId);
        }

        public string GetCardId(string SerialListAutoId, string CardNameAbbr)
        {
            // The date comes from the database clock, so the id's date part and the serial lookup
            // both use the server's day.
            DateTime datetime = DataBaseInfo.GetDataBaseNow();
            // ReSharper disable once StringLiteralTypo
            var drugmicrobedal = ClassBuilder.GetInstance().GetClass<IZYAERSPubClass>(transfer);
            // The serial number is looked up for this day, formatted yyyy-MM-dd, and for the given
            // serial list id.
            string serialNumber = drugmicrobedal.GetSerialNumberByAutoId(datetime.ToString("yyyy-MM-dd"), SerialListAutoId);
            string clinicalTestCardId = "";
            // When the lookup returns "nohas", the id stays empty. Otherwise the abbreviation, the
            // eight-digit yyyyMMdd date and the serial are joined: abbreviation "AB" and serial
            // "0012" give "AB", then eight date digits, then "0012".
            if (serialNumber != "nohas")
            {
                clinicalTestCardId = CardNameAbbr + datetime.ToString("yyyyMMdd") + serialNumber;
            }
            return clinicalTestCardId;
        }

        public DataSet GetDrugBadActionChildData(string CARD_NO)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetDrugBadActionChildData(CARD_NO);
        }
        /// <summary>
        /// 审核修改状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            // The state update runs without the transfer object, while the cancel call on the
            // medical nurse event data-access object uses it.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            var dal1 = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Only the exact result text 补充拟制 triggers UpdateCancel. Its result does not affect
            // what this method returns, which is the state update's result alone.
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                dal1.UpdateCancel(CARD_NO, card_no_english);
            }
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }

        public string GetCardIdByPatInHosId(string patInHosCode)
        {
            var ddal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return ddal.GetCardIdByPatInHosId(patInHosCode);
        }

        public DataSet SearchNoReport(string strSqlT)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.SearchNoReport(strSqlT);
        }

        public bool ReportByRegisterId(string deptName,string deptId, string patName,string patHosCode, string loginUserSysId, string loginUserName, string loginUserDeptId, string loginUserDeptName, out int cardId)
        {
            // cardId starts at 0 and is filled by InsertMessageRecord through its ref parameter.
            cardId = 0;
            bool result = true;
            MessageRecord model = new MessageRecord();
            IMessageRecordDAL dal = GetDALInstance<IMessageRecordDAL>(transfer);
            IDepartmentDAL departmentDAL = GetDALInstance<IDepartmentDAL>(transfer);            
            //主题
            model.MessageClassId = (int)MessageType.ReportNoticeName;
            model.MessageTitle = MessageType.ReportNoticeName.ToDescription();
            //内容
            model.MessageContent = "经检测【" + deptName + "】【" + patName + "】【" + patHosCode + "】发生药品不良事件请及时上报【药物不良反应报卡】";
            model.UserSysId = "";
            model.MessageClassId = (int)MessageType.hosCodeMessageName;
            model.MessageContentIdVarchar = "";
            model.MessageStatus = "1";
            model.MessageToType = 10;
            model.CreateTime = DateTime.Now;
            model.ReadTime = DateTime.Now;
            // The message is addressed to DeptId with an empty UserSysId, and its create and read
            // times both use the local clock.
            model.DeptId = deptId;
            model.SourceDept = loginUserDeptId;
            model.UserSysId = "";
            return dal.InsertMessageRecord(model, ref cardId);

        }
        /// <summary>
        /// 药物不良反应/事故报告表查询列表格式
        /// </summary>
        /// <returns></returns>
        public DataTable SeacrhDrugBadActionColumn()
        {
            // Builds a three-column table from the configured column list: the column name, its
            // display text and an integer sort order.
            DataTable dt = new DataTable();
            dt.Columns.Add("column_name");
            dt.Columns.Add("comments");
            dt.Columns.Add("orders", typeof(int));
            DataSet ds = SeacrhDrugBadActionColumns();
            DataRow row = dt.NewRow();
            row["column_name"] = ds.Tables[0].Rows[0]["column_name"];
            for (int i = 0; i < Convert.ToInt32(ds.Tables[0].Rows.Count); i++)
            {
                // Each stored comment may carry an order after an underscore, so "Name_3" gives
                // the text "Name" and the order 3. Without an underscore the order stays empty,
                // and any parts after a second underscore are ignored. The order part must convert
                // to int, or adding it to the row fails.
                string[] str = ds.Tables[0].Rows[i]["comments"].ToString().Split('_');
                DataRow rows = dt.NewRow();
                rows["column_name"] = ds.Tables[0].Rows[i]["column_name"];
                if (str.Length > 1)
                {
                    rows["comments"] = str[0];
                    rows["orders"] = str[1];
                }
                else
                {
                    rows["comments"] = str[0];
                }
                dt.Rows.Add(rows);
            }
            // Sorting through DefaultView and then ToTable returns a new table in ascending order.
            dt.DefaultView.Sort = "orders ASC";
            dt = dt.DefaultView.ToTable();
            return dt;
        }

        public DataSet SeacrhDrugBadActionColumns()
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.SeacrhDrugBadActionColumn();
        }
        /// <summary>
        /// 药物不良反应/事故报告表查询列表配置
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SetDrugBadActionColumn(SEARCH_DICT model)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            // Existing settings for this card type are deleted first. If the delete fails, nothing
            // new is written. The delete and the insert get their data-access objects without the
            // transfer object.
            if (DeleteColumns(model.CARD_TYPE))
            {
                if (!dal.SetDrugBadActionColumn(model))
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
        /// <summary>
        /// 删除查询列表配置
        /// </summary>
        /// <param name="card_type"></param>
        /// <returns></returns>
        public bool DeleteColumns(string card_type)
        {
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.DeleteColumns(card_type);

        }
        /// <summary>
        /// 获取查询列表配置信息
        /// </summary>
        /// <returns></returns>
        internal DataSet GetSearchDict()
        {
            // Declared internal, so only code in this assembly can read the stored search list
            // settings through it.
            var dal = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            return dal.GetSearchDict();

        }

    }
}
