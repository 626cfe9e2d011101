/*
 * Records processing steps for adverse-event report cards and turns each step into notices for the
 * people involved. The card-type prefix that GetCardNoToGetEnglishName takes from a card number
 * decides three things: which per-type business class advances the card state, which DAL
 * GetCardDataByCardId reads the card row from, and which columns hold the reporter's department
 * and user. Notices go to the internal message table through IMessageRecordDAL, to an OA message
 * table, to a phone-message table, and to web services through TPSVService.WebServiceProxy. All
 * data access shares the transfer and hisDataObj inherited from AbstractBLL. Several catch blocks
 * call transfer.RollbackTran, so a failed notice can undo the caller's open transaction.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZYUtilTools;
using TelbeTo;
using ZYHISDAL;
using System.Web;
using ZYModel;
using ZYDAL.ProcessPage;
using ZYHISModel.COMM;
using ZYHISDAL.COMM;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Security.Cryptography;
using ZYBLL.ConfigPage;

namespace ZYBLL.ProcessPage
{
    /// <summary>
    /// Business layer for the card workflow page. It declares no fields of its own. Every method
    /// resolves its DAL through GetDALInstance, most of them passing the inherited transfer. Work
    /// done by one instance therefore runs against that transfer, and any RollbackTran here affects
    /// everything written through it.
    /// </summary>
    public class ProcessPageBLL : AbstractBLL
    {
        /// <summary>
        /// Builds the instance from hisDataObj only. Methods that pass transfer to GetDALInstance
        /// or call transfer.RollbackTran then depend on whatever transfer AbstractBLL sets up for
        /// this constructor.
        /// </summary>
        public ProcessPageBLL(HISDataObj hisDataObj)
            : base(hisDataObj) {}

        /// <summary>
        /// Builds the instance around an existing transfer, so the DAL calls and rollbacks made
        /// here take part in the caller's unit of work. The per-type business classes created in
        /// AddProcessDataAndUpdateCard receive this same transfer and hisDataObj.
        /// </summary>
        public ProcessPageBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj) { }

        /// <summary>
        /// 根据卡单号查询卡单流程
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public IList<DATA_PROCESSING_LOG> GetProcessDataByCardNo(string CARD_NO)
        {
            // Returns the log entries for the card number exactly as the DAL returns them. This
            // layer applies no filtering or ordering.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetProcessDataByCardNo(CARD_NO);
            
        }

        /// <summary>
        /// Parameterless constructor. Both transfer and hisDataObj are left to AbstractBLL's own
        /// parameterless setup, and every method here that uses them relies on the base class to
        /// provide them.
        /// </summary>
        public ProcessPageBLL()
        {
        }

        /// <summary>
        /// Passes the card number straight to the DAL and returns its collaboration table
        /// unchanged. This layer does no null or empty check.
        /// </summary>
        public DataTable SelectDeptCollaboration(string cardNo)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectDeptCollaboration(cardNo);
        }

        /// <summary>
        /// Thin pass-through: the DAL decides what counts as the last data for the card.
        /// </summary>
        public DataTable SelectLastData(string cardNo)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectLastData(cardNo);
        }

        /// <summary>
        /// 添加部门协作
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessOpnion(DATA_PROCESSING_LOG model)
        {
            // Writes one collaboration opinion row through the DAL. Unlike
            // AddProcessDataAndUpdateCard, it leaves the card state alone and sends no notice. The
            // boolean is the DAL's insert result.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.AddProcessOpnion(model);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataAndUpdateCard(DATA_PROCESSING_LOG model)
        {
            // Three stages run in order. First the log row is inserted, then an optional OA notice
            // is queued, and finally the card state is advanced in the card type's own business
            // class. Only the insert result gates the later stages. If the OA notice or the state
            // update fails, the log row has still been written through transfer, and whether it
            // persists depends on how the caller ends that transaction.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            // A failed insert returns false at once, before any notice is sent or state is
            // changed.
            if (dal.AddProcessData(model))
            {
                ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
                // Reads the SendMessageToOa switch from the BasisConfig section. Only the exact
                // string "1" turns the OA notice on; any other value, such as "true" or " 1",
                // leaves it off.
                string isOA = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "SendMessageToOa");
                // The OA notice is limited to CARD_TYPE 0 and 20. Other card types skip it even
                // when the switch is on.
                if (isOA == "1" && (model.CARD_TYPE == 0 || model.CARD_TYPE == 20))
                {
                    string mesageContent;
                    // The notice text joins the processor's name and the card name. For
                    // PROCESSE_NAME A and CARD_NAME B it reads A上报了一例B事件，请及时处理.
                    mesageContent = model.PROCESSE_NAME + "上报了一例" + model.CARD_NAME + "事件，请及时处理";
                    // Passes -1 as cardId, which SendMessageToOA stores as COMM_AUTO_ID on the OA
                    // row. The boolean result is discarded, and SendMessageToOA swallows its own
                    // exceptions. An OA failure therefore never changes what this method returns.
                    SendMessageToOA(model, -1, mesageContent);
                }
                // A NEXT_STEP_STATE of zero or less means the step does not move the card. In that
                // case the method reports success on the strength of the insert alone.
                if (model.NEXT_STEP_STATE > 0)
                {
                    bool result = false;
                    // The prefix is every ASCII letter in the card number, kept in order. A card
                    // number of ME000123 yields ME, which selects the first group below.
                    string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                    // Each prefix maps to the business class that owns that card table. A prefix
                    // that matches no case leaves result false, so the method returns false even
                    // though the log row was already inserted.
                    switch (card_no_english)
                    {
                        case "ME":
                        case "MT":
                        case "NE":
                        case "CEE":
                        case "MDE":
                            // ME, MT, NE, CEE and MDE share MedicalNurseEventBLL, and the prefix
                            // itself is passed as the last argument. The AL, PS and OE group below
                            // follows the same pattern with ALogisticsAdverseBLL, and both groups
                            // also receive the processor's name.
                            ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL blModelMe = new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(transfer, hisDataObj);
                            result = blModelMe.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.PROCESSE_NAME, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "AL":
                        case "PS":
                        case "OE":
                            ZYBLL.ALogisticsAdverse.ALogisticsAdverseBLL blModelAL = new ZYBLL.ALogisticsAdverse.ALogisticsAdverseBLL(transfer, hisDataObj);
                            result = blModelAL.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.PROCESSE_NAME, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "DE":
                            // The DE, SM, CPE, OPB, TF, CM, FEN, CS and DER updates take no
                            // processor name. They receive only the card number, type, next state,
                            // first-trial result and prefix.
                            ZYBLL.DrugBadAction.DrugBadActionBLL blModelDE = new ZYBLL.DrugBadAction.DrugBadActionBLL(transfer,hisDataObj);
                            result = blModelDE.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "SM":
                            ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL blModelSM = new ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL(transfer,hisDataObj);
                            result = blModelSM.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "CPE":
                            ZYBLL.ComplaintEvent.ComPlaintEventBll blModelCPE = new ZYBLL.ComplaintEvent.ComPlaintEventBll(transfer,hisDataObj);
                            result = blModelCPE.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "OPB":
                            ZYBLL.OutPatientBadEvent.OutPatientBadEventBll blModelOPB = new ZYBLL.OutPatientBadEvent.OutPatientBadEventBll(transfer,hisDataObj);
                            result = blModelOPB.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "TF":
                            ZYBLL.AdverseTransfusionReacte.AdverseTransfusionReacteBLL blModelTF = new ZYBLL.AdverseTransfusionReacte.AdverseTransfusionReacteBLL(transfer,hisDataObj);
                            result = blModelTF.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "CM":
                            ZYBLL.CosmeticsBadResponse.CosmeticsBadResponseBLL blModelCM = new ZYBLL.CosmeticsBadResponse.CosmeticsBadResponseBLL(transfer, hisDataObj);
                            result = blModelCM.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        // HI uses a three-argument UpdateCardState, so neither the first-trial
                        // result nor the processor name reaches the infection card update.
                        case "HI":
                            ZYBLL.HospitaInfection.HospitaInfectionBLL blModelHI = new ZYBLL.HospitaInfection.HospitaInfectionBLL(transfer,hisDataObj);
                            result = blModelHI.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE);
                            break;
                        case "OIE":
                            ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL blModelOIE = new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(transfer,hisDataObj);
                            // OIE cards are handled by the medical-nurse business class but
                            // advanced through UpdateOccupationalCardState, again with only
                            // number, type and next state.
                            result = blModelOIE.UpdateOccupationalCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE);
                            break;
                        case "FEN":
                            ZYBLL.FallEventNew.FallEventNewBLL blModelFEN = new ZYBLL.FallEventNew.FallEventNewBLL(transfer, hisDataObj);
                            result = blModelFEN.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "CS":
                            ZYBLL.CatheterSlippage.CatheterSlippageBLL blModelCS = new ZYBLL.CatheterSlippage.CatheterSlippageBLL(transfer, hisDataObj);
                            result = blModelCS.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        case "DER":
                            ZYBLL.DrugError.DrugErrorBLL blModelDER = new ZYBLL.DrugError.DrugErrorBLL(transfer, hisDataObj);
                            result = blModelDER.UpdateCardState(model.CARD_NO, model.CARD_TYPE, model.NEXT_STEP_STATE, model.FIRST_TRIAL_RESULT, card_no_english);
                            break;
                        default:
                            break;
                    }
                    // Returns the state-update result alone. Reaching this point already means the
                    // insert succeeded.
                    return result;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SendMessage(string divId, DATA_PROCESSING_LOG model,out int cardId,out string MessageContent)
        {
            // Builds one internal message for the reporter or the handling department and inserts
            // it. Which one depends on the review result in the log entry. The new record id comes
            // back in cardId and the text in MessageContent. The branches below are tried in order
            // and the first match wins: a FIRST_TRIAL_RESULT of 退回修改 sends the return notice even
            // when RETRIAL_RESULT is 继续整改. When no branch matches, nothing is inserted, cardId
            // stays 0 and the result is false.
            bool result = false;
            cardId = 0;
            MessageContent = "";
            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                // The card row read next comes from GetCardDataByCardId. If that lookup returns no
                // table or no row, indexing throws. The catch below then rolls back transfer and
                // the method returns false with cardId 0.
                string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                //获取上报科室及人员的信息
                DataRow drCardInfo = GetCardDataByCardId(model.CARD_NO, card_no_english).Tables[0].Rows[0];
                // A fresh record is created per call. Any field the chosen branch does not set is
                // inserted with the record's initial value.
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                // HI and OIE cards get no internal message from this method; they fall through
                // with result false.
                if (card_no_english != "HI" && card_no_english != "OIE")
                {
                    // Return branch: 补充拟制 and 退回修改 both notify the original reporter that the card
                    // came back.
                    if (model.FIRST_TRIAL_RESULT == "补充拟制" || model.FIRST_TRIAL_RESULT == "退回修改")
                    {
                        // Every branch, and AddSendMessage, stamps the same class id 80003, title
                        // and status "1". A change to these literals in one place has to be
                        // repeated in the others to keep the rows alike.
                        messageRecord.MessageClassId = 80003;
                        messageRecord.MessageTitle = "不良事件提示消息";
                        messageRecord.MessageContentIdVarchar = "";
                        messageRecord.MessageStatus = "1";
                        // MessageToType is 1 in the branches aimed at one reporter and 10 in the
                        // assignment branch, where UserSysId is cleared and only a department
                        // remains as recipient.
                        messageRecord.MessageToType = 1;
                        messageRecord.CreateTime = DateTime.Now;
                        messageRecord.ReadTime = DateTime.Now;
                        messageRecord.Reader = "";
                        // SourceUser and SourceDept start as the processor's ids from the log
                        // entry. SourceDept is later replaced by the HIS department found for
                        // PROCESSE_USER_ID, when one is found.
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        // Each card table names its reporter columns differently, so the switch
                        // picks the right columns for department id and reporter system id. For
                        // department X and card name Y the text reads X科室，上报的Y事件，被退回. A column
                        // absent from the row makes the DataRow indexer throw, which lands in the
                        // catch.
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            // FEN, CS and DER tables hold the reporter's department under
                            // REPORT_DEPT_CODE rather than REPORT_DEPT_ID; every branch in this
                            // method follows that mapping.
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            // AL, PS and OE tables keep the reporter's system id in USER_SYS_ID,
                            // not REPORT_USER_SYS_ID.
                            case "AL":
                            case "PS":
                            case "OE":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "OIE":
                                messageRecord.MessageContent = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，被退回";
                                messageRecord.DeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            // SM rows use the REPORT_DAPT_ columns and REPORTER_USER_ID. The
                            // spelling must match the columns the SM query returns, or the row
                            // lookup throws.
                            case "SM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                break;
                            // DE rows expose plain DEPT_NAME, DEPT_ID and USER_SYS_ID, and their
                            // text omits the 科室 prefix.
                            case "DE":
                                messageRecord.MessageContent = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                messageRecord.DeptId = drCardInfo["DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "CPE":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "OPB":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            // TF rows carry the reporter under CLINICAL_REPORT_ prefixed columns.
                            case "TF":
                                messageRecord.MessageContent = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                messageRecord.DeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                        
                        // USER_ID starts empty and is filled only when the reporter's system id
                        // resolves to a HIS user.
                        messageRecord.USER_ID = "";
                        // When the reporter's system id is non-blank, getHisUesrId supplies
                        // USER_ID, Reader and a DeptId that replaces the department read from the
                        // card. An empty result set keeps the values taken from the card. The
                        // Reader column name UESR_NAME is used exactly as the query returns it.
                        if (!string.IsNullOrEmpty(messageRecord.UserSysId.Trim()))
                        {
                            DataSet ds = dal.getHisUesrId(messageRecord.UserSysId);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = ds.Tables[0].Rows[0];
                                messageRecord.USER_ID = dr["USER_ID"].ToString();
                                messageRecord.DeptId = dr["DEPT_ID"].ToString();
                                messageRecord.Reader = dr["UESR_NAME"].ToString();
                                
                            }
                            
                        }
                        // The text is copied to the out parameter before the source lookup and
                        // insert. The caller therefore still has it if a later step throws and the
                        // method returns false.
                        MessageContent = messageRecord.MessageContent;
                        // PROCESSE_USER_ID must be non-null here because Trim is called on it.
                        // When it resolves, its HIS DEPT_ID becomes SourceDept.
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                messageRecord.SourceDept = dr["DEPT_ID"].ToString();

                            }
                        }
                        // InsertMessageRecord writes the row through transfer and reports the new
                        // id through ref cardId. That id is the value callers can pass on as
                        // cardId to SendMessageToOA or GetMesssageModel.
                        result = dal.InsertMessageRecord(messageRecord, ref cardId);
                    }
                    else if (model.FIRST_TRIAL_RESULT == "相关部门处理" || model.FIRST_TRIAL_RESULT == "责任部门处理" || model.FIRST_TRIAL_RESULT == "责任科室处理" || model.RETRIAL_RESULT == "继续整改")
                    {
                        // Assignment branch: the event goes to HEAD_PROCESSE_DEPTMENT, either on a
                        // first-trial assignment result or when the retrial result is 继续整改.
                        messageRecord.MessageClassId = 80003;
                        messageRecord.MessageTitle = "不良事件提示消息";
                        messageRecord.MessageContentIdVarchar = "";
                        messageRecord.MessageStatus = "1";
                        // MessageToType 10 pairs with the department-only recipient this branch
                        // ends up with.
                        messageRecord.MessageToType = 10;
                        messageRecord.CreateTime = DateTime.Now;
                        messageRecord.ReadTime = DateTime.Now;
                        messageRecord.Reader = "";
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                // The text names the reporting department, the card name and the
                                // assigned department. For X, Y and Z it reads X科室，上报的Y事件，分配给Z处理.
                                // The DeptId and UserSysId read here are provisional: the assigned
                                // department replaces DeptId, and UserSysId is cleared, after the
                                // switch.
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，分配给"
                                                       + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，分配给"
                                                       + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，分配给"
                                                              + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "OIE":
                                messageRecord.MessageContent = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，分配给"
                                                              + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，分配给"
                                                              + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                break;
                            case "DE":
                                messageRecord.MessageContent = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ","
                                                              + "分配给" + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "TF":
                                messageRecord.MessageContent = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，分配给"
                                                               + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                messageRecord.DeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                        
                        // The out text is set before the recipient is rewritten, so it always
                        // reflects the switch above.
                        MessageContent = messageRecord.MessageContent;
                        // HEAD_PROCESSE_DEPTMENT_ID must be non-null because Trim is called on it.
                        // When it is present and maps to a HIS department, that DEPT_ID replaces
                        // the reporter's department as the recipient. Otherwise the department
                        // read from the card stays.
                        if (!string.IsNullOrEmpty(model.HEAD_PROCESSE_DEPTMENT_ID.Trim()))
                        {
                            DataSet dsHEAD_PROCESSE_DEPTMENT = dal.getHisDeptId(model.HEAD_PROCESSE_DEPTMENT_ID);
                            if (dsHEAD_PROCESSE_DEPTMENT.Tables[0].Rows.Count > 0)
                            {
                                messageRecord.DeptId = dsHEAD_PROCESSE_DEPTMENT.Tables[0].Rows[0]["DEPT_ID"].ToString();
                            }
                        }
                        // Clearing UserSysId leaves only a department as the recipient, so no
                        // single user is named in this branch's row.
                        messageRecord.UserSysId = "";

                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                messageRecord.SourceDept = dr["DEPT_ID"].ToString();

                            }
                        }

                        result = dal.InsertMessageRecord(messageRecord, ref cardId);
                    }
                    else if (model.FIRST_TRIAL_RESULT == "非不良事件关闭" || model.FIRST_TRIAL_RESULT == "非器械不良病例" || model.RETRIAL_RESULT == "非不良事件关闭")
                    {
                        // Closure branch for cards judged not to be adverse events (非不良事件关闭 or
                        // 非器械不良病例, or a retrial result of 非不良事件关闭). The reporter is notified with
                        // MessageToType 1.
                        messageRecord.MessageClassId = 80003;
                        messageRecord.MessageTitle = "不良事件提示消息";
                        messageRecord.MessageContentIdVarchar = "";
                        messageRecord.MessageStatus = "1";
                        messageRecord.MessageToType = 1;
                        messageRecord.CreateTime = DateTime.Now;
                        messageRecord.ReadTime = DateTime.Now;
                        messageRecord.Reader = "";
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                // For the medical, cosmetic and AL-group cards, the text says the
                                // quality-control office judged the case 非不良事件 and it did not pass
                                // review.
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                // FEN, CS and DER cards use the 被退回 wording in this branch as
                                // well, not the non-adverse-event wording.
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "OIE":
                                messageRecord.MessageContent = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                break;
                            case "DE":
                                messageRecord.MessageContent = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                        
                            case "TF":
                                messageRecord.MessageContent = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                messageRecord.DeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                break;
                            default:
                                break;
                        }
                        
                        MessageContent = messageRecord.MessageContent;
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                messageRecord.SourceDept = dr["DEPT_ID"].ToString();

                            }
                        }
                        result = dal.InsertMessageRecord(messageRecord, ref cardId);
                    }
                    else if (model.RETRIAL_RESULT == "完成" || model.FIRST_TRIAL_RESULT == "通过并完成")
                    {
                        // Completion branch: a retrial result of 完成 or a first-trial result of
                        // 通过并完成 tells the reporter that the office approved the card. The
                        // recipient columns match the return branch.
                        messageRecord.MessageClassId = 80003;
                        messageRecord.MessageTitle = "不良事件提示消息";
                        messageRecord.MessageContentIdVarchar = "";
                        messageRecord.MessageStatus = "1";
                        messageRecord.MessageToType = 1;
                        messageRecord.CreateTime = DateTime.Now;
                        messageRecord.ReadTime = DateTime.Now;
                        messageRecord.Reader = "";
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageRecord.MessageContent = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "OIE":
                                messageRecord.MessageContent = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，质控办审核通过";
                                messageRecord.DeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageRecord.MessageContent = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                                messageRecord.DeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                break;
                            case "DE":
                                messageRecord.MessageContent = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                                messageRecord.DeptId = drCardInfo["DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "TF":
                                messageRecord.MessageContent = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                                messageRecord.DeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                break;
                            default:
                                break;
                        }
                        
                        MessageContent = messageRecord.MessageContent;
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                messageRecord.SourceDept = dr["DEPT_ID"].ToString();

                            }
                        }
                        if (card_no_english != "HI")
                        {
                            result = dal.InsertMessageRecord(messageRecord, ref cardId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception zeroes cardId and rolls back the whole transfer, including a card
                // lookup with no rows. Anything written earlier through the same transfer is
                // undone too. The exception is neither rethrown nor logged.
                cardId = 0;
                transfer.RollbackTran();
            }
            return result;
        }

        /// <summary>
        /// Queues one row in the OA message table for the people who must act next. The recipient
        /// follows the review result. A return goes to the reporter. A submission goes to the users
        /// from getSendMessageInfo with code 10. Some card types go to the configured handlers from
        /// getDataProcessing, and an assignment to a related department goes to that department's
        /// users. When a lookup finds nobody, the method returns true without inserting. Any
        /// exception is swallowed and leaves the result false.
        /// </summary>
        public bool SendMessageToOA(DATA_PROCESSING_LOG model, int cardId,string messageContent)
        {
            bool result = false;
            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                // The card row is read before any branch, even though only the return branch uses
                // it. A card with no row therefore throws here, and the method returns false
                // through the empty catch.
                string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                //获取上报科室及人员的信息
                DataRow drCardInfo = GetCardDataByCardId(model.CARD_NO, card_no_english).Tables[0].Rows[0];
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();

                // MessageClassId 50001 differs from the 80003 used for internal notices. The title
                // and body are both the caller's text.
                messageRecord.MessageClassId = 50001;
                messageRecord.MessageTitle = messageContent;
                messageRecord.MessageContent = messageContent;
                messageRecord.MessageContentIdVarchar = "";
                messageRecord.MessageStatus = "1";
                // MessageToType is 10 for every OA row, whether it ends up targeting one reporter
                // or a list of users.
                messageRecord.MessageToType = 10;
                messageRecord.CreateTime = DateTime.Now;
                messageRecord.ReadTime = DateTime.Now;
                // The source fields keep the processor ids from the log entry. Unlike SendMessage,
                // no HIS lookup replaces SourceDept here.
                messageRecord.SourceUser = model.PROCESSE_USER_ID;
                messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                
                
                
                // Return branch: the OA notice goes to the original reporter, whose system id is
                // read from the type-specific column.
                if (model.FIRST_TRIAL_RESULT == "退回修改" || model.FIRST_TRIAL_RESULT == "补充拟制")
                {
                    switch (card_no_english)
                    {
                        case "ME":
                        case "MT":
                        case "NE":
                        case "CEE":
                        case "MDE":
                        case "FEN":
                        case "CS":
                        case "DER":
                            // In this lookup FEN, CS and DER read REPORT_USER_SYS_ID, the same
                            // column as the medical group.
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            break;
                        case "AL":
                        case "PS":
                        case "OE":
                            messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            break;
                        case "OIE":
                            messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                            break;
                        case "SM":
                            messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                            break;
                        case "DE":
                            messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            break;
                        case "TF":
                            messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                            break;
                        case "CM":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            break;
                        default:
                            break;

                    }
                    // An empty caller text gets a fixed default title pointing the reporter to the
                    // system. A null text does not, because only "" is compared.
                    if (messageRecord.MessageTitle == "")
                    {
                        messageRecord.MessageTitle = "您有退回的不良事件单据，请到不良事件系统查看!!";
                    }
                    // USER_ID, DeptId and Reader are reset so that only a successful HIS lookup
                    // fills them. A reporter unknown to HIS still gets a row, inserted with blank
                    // recipient fields.
                    messageRecord.USER_ID = "";
                    messageRecord.DeptId = "";
                    messageRecord.Reader = "";
                    // A reporter id that resolves supplies USER_ID, DEPT_ID and UESR_NAME for the
                    // single recipient.
                    if (!string.IsNullOrEmpty(messageRecord.UserSysId.Trim()))
                    {
                        DataSet ds = dal.getHisUesrId(messageRecord.UserSysId);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            DataRow dr = ds.Tables[0].Rows[0];
                            messageRecord.USER_ID = dr["USER_ID"].ToString();
                            messageRecord.DeptId = dr["DEPT_ID"].ToString();
                            messageRecord.Reader = dr["UESR_NAME"].ToString();
                        }
                    }
                }
                else
                {
                    // Submission branch: 通过并提交 and 提交质控办 notify every user that getSendMessageInfo
                    // returns for the arguments "", "" and "10".
                    if (model.FIRST_TRIAL_RESULT == "通过并提交" || model.FIRST_TRIAL_RESULT == "提交质控办")
                    {
                        DataSet ds = dal.getSendMessageInfo("","","10");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Recipients are packed into comma-separated lists, one entry per row,
                            // in row order across all four fields. The n-th USER_ID, DeptId,
                            // Reader and UserSysId therefore belong to the same person. A field
                            // that starts null contributes nothing, since C# concatenation treats
                            // null as empty.
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                messageRecord.USER_ID = messageRecord.USER_ID + ds.Tables[0].Rows[i]["USER_ID"].ToString() + ",";
                                messageRecord.DeptId = messageRecord.DeptId + ds.Tables[0].Rows[i]["DEPT_CODE"].ToString() + ",";
                                messageRecord.Reader = messageRecord.Reader + ds.Tables[0].Rows[i]["USER_NAME"].ToString() + ",";
                                messageRecord.UserSysId = messageRecord.UserSysId + ds.Tables[0].Rows[i]["USER_SYS_ID"].ToString() + ",";
                            }
                            // Removes the comma after the last entry: rows u1 and u2 build
                            // "u1,u2," and become "u1,u2". This block runs only when there is at
                            // least one row, so each string is non-empty when trimmed.
                            messageRecord.USER_ID = messageRecord.USER_ID.Substring(0, messageRecord.USER_ID.Length - 1);
                            messageRecord.DeptId = messageRecord.DeptId.Substring(0, messageRecord.DeptId.Length - 1);
                            messageRecord.Reader = messageRecord.Reader.Substring(0, messageRecord.Reader.Length - 1);
                            messageRecord.UserSysId = messageRecord.UserSysId.Substring(0, messageRecord.UserSysId.Length - 1);
                        }
                        else
                        {
                            // No matching users means no row is inserted, yet the method reports
                            // true.
                            return true;
                        }
                    }
                    else
                    {
                        // For CARD_TYPE 0 and 20 the recipients come from getDataProcessing, which
                        // fills the four list fields on messageRecord in place. Its return value
                        // is the same object, so it is not kept.
                        if (model.CARD_TYPE == 0 || model.CARD_TYPE == 20)
                        {
                            getDataProcessing(model, messageRecord, card_no_english);
                        }
                        else if ((model.CARD_TYPE == 41 && model.FIRST_TRIAL_RESULT == "责任科室处理") || model.CARD_TYPE == 21)
                        {
                            // CARD_TYPE 21, or CARD_TYPE 41 with FIRST_TRIAL_RESULT exactly
                            // 责任科室处理, also uses the configured handlers. A default title is added
                            // when the caller's text was empty.
                            getDataProcessing(model, messageRecord, card_no_english);
                            if (messageRecord.MessageTitle == "")
                            {
                                messageRecord.MessageTitle = "您有修改后待处理不良事件单据，请到不良事件系统查看!!";
                            }
                        }
                        else if (model.FIRST_TRIAL_RESULT == "相关部门处理")
                        {
                            // An assignment to a related department needs a target. Without
                            // HEAD_PROCESSE_DEPTMENT_ID the method returns true and queues
                            // nothing.
                            if (string.IsNullOrEmpty(model.HEAD_PROCESSE_DEPTMENT_ID))
                            {
                                return true;
                            }
                            // Looks up the assigned department's users with code 7 and packs them
                            // the same way as the submission branch. No users returns true without
                            // inserting.
                            DataSet ds = dal.getSendMessageInfo(model.HEAD_PROCESSE_DEPTMENT_ID, "", "7");
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    messageRecord.USER_ID = messageRecord.USER_ID + ds.Tables[0].Rows[i]["USER_ID"].ToString() + ",";
                                    messageRecord.DeptId = messageRecord.DeptId + ds.Tables[0].Rows[i]["DEPT_CODE"].ToString() + ",";
                                    messageRecord.Reader = messageRecord.Reader + ds.Tables[0].Rows[i]["USER_NAME"].ToString() + ",";
                                    messageRecord.UserSysId = messageRecord.UserSysId + ds.Tables[0].Rows[i]["USER_SYS_ID"].ToString() + ",";
                                }
                                messageRecord.USER_ID = messageRecord.USER_ID.Substring(0, messageRecord.USER_ID.Length - 1);
                                messageRecord.DeptId = messageRecord.DeptId.Substring(0, messageRecord.DeptId.Length - 1);
                                messageRecord.Reader = messageRecord.Reader.Substring(0, messageRecord.Reader.Length - 1);
                                messageRecord.UserSysId = messageRecord.UserSysId.Substring(0, messageRecord.UserSysId.Length - 1);
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Every other result falls back to the code-10 user list used for
                            // submissions.
                            DataSet ds = dal.getSendMessageInfo("", "", "10");
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    messageRecord.USER_ID = messageRecord.USER_ID + ds.Tables[0].Rows[i]["USER_ID"].ToString() + ",";
                                    messageRecord.DeptId = messageRecord.DeptId + ds.Tables[0].Rows[i]["DEPT_CODE"].ToString() + ",";
                                    messageRecord.Reader = messageRecord.Reader + ds.Tables[0].Rows[i]["USER_NAME"].ToString() + ",";
                                    messageRecord.UserSysId = messageRecord.UserSysId + ds.Tables[0].Rows[i]["USER_SYS_ID"].ToString() + ",";
                                }
                                messageRecord.USER_ID = messageRecord.USER_ID.Substring(0, messageRecord.USER_ID.Length - 1);
                                messageRecord.DeptId = messageRecord.DeptId.Substring(0, messageRecord.DeptId.Length - 1);
                                messageRecord.Reader = messageRecord.Reader.Substring(0, messageRecord.Reader.Length - 1);
                                messageRecord.UserSysId = messageRecord.UserSysId.Substring(0, messageRecord.UserSysId.Length - 1);
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }

                // These fields are set on every path that reaches the insert. COMM_AUTO_ID carries
                // the cardId argument, which is -1 when the call comes from
                // AddProcessDataAndUpdateCard.
                messageRecord.COMM_AUTO_ID = cardId;
                messageRecord.FLAG_AUDIT = 1;
                messageRecord.CLEAR_STATUS = 0;
                messageRecord.MESSAGE_KEYWORD = "不良事件提示消息";
                messageRecord.MESSAGE_KEYID = 0;
                messageRecord.MESSAGE_RESULT = "";
                messageRecord.MESSAGE_RELA_ID = 0;
                messageRecord.DELFLAG = "0";

                // HI cards never produce an OA row; result then stays false.
                if (card_no_english != "HI")
                {
                    result = dal.InsertMessageRecordOA(messageRecord);
                }
            }
            catch (Exception ex)
            {
            }
            // The result is the OA insert outcome: true for the early no-recipient returns, and
            // false for HI cards or any exception.
            return result;
        }

        /// <summary>
        /// Builds a small XML text with ProjectType 5 and the card number as KeynoGroup. For
        /// CARD_NO ME000123 the body after the declaration is
        /// &lt;data&gt;&lt;ProjectType&gt;5&lt;/ProjectType&gt;&lt;KeynoGroup&gt;ME000123&lt;/KeynoGroup&gt;&lt;/data&gt;.
        /// Any exception, such as a null model, is swallowed and whatever text was built so far is
        /// returned, which is empty in that case.
        /// </summary>
        public string DealMesssageModel(DATA_PROCESSING_LOG model)
        {
            string ProjectType = "5";
            string PatType = "0";
            string PatCode = "";
            try
            {
                // PatType is reused to hold the card number, which the XML then emits under
                // KeynoGroup rather than PatType.
                PatType = model.CARD_NO;
                PatCode += "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>";
                PatCode += "<data>";
                PatCode += "<ProjectType>" + ProjectType + "</ProjectType>";
                PatCode += "<KeynoGroup>" + PatType + "</KeynoGroup>";
                PatCode += "</data>";
            }
            catch (Exception ex)
            {
            }
            return PatCode;
        }

        /// <summary>
        /// 生成发送给外部系统的消息报文
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cardId"></param>
        /// <param name="messageContent"></param>
        /// <returns></returns>
        public string GetMesssageModel(DATA_PROCESSING_LOG model, int cardId,string messageContent)
        {
            // Builds the XML message for the web service from the card row and the review result.
            // Most fields default to "0", and bed, patient and ward fields to empty. Card types or
            // branches that set nothing still produce a complete document with those placeholders.
            // strXml is filled only after every lookup has succeeded, so any exception makes the
            // method return an empty string.
            string ProjectType = "5";
            string PatType = "0";
            string PatCode = "";
            string bedNo = "";
            string name = "";
            string Sex = "";
            string Age = "";
            string type = "0";
            string opencall = "0";
            string Reminders = "3";
            string DoctorID = "0";
            string DoctorName = "0";
            string KeynoGroup = "0";
            string DeptID = "0";
            string DeptName = "0";
            string SourceDeptID = "0";
            string SourceUserID = "0";
            string WardID = "";
            string strXml = "";
            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                //获取上报科室及人员的信息
                DataRow drCardInfo = GetCardDataByCardId(model.CARD_NO, card_no_english).Tables[0].Rows[0];
                // PAT_IN_HOS_ID is read before the type check, so every card row must carry that
                // column. A row without it throws, and the method returns an empty string.
                string patCode = drCardInfo["PAT_IN_HOS_ID"].ToString();
                string patOutOfHosId = "";
                // Only ME, NE, DE, MDE, CEE, AL and PS cards fill PatCode. For every other type it
                // stays empty in the XML.
                if (card_no_english == "ME" || card_no_english == "NE" || card_no_english == "DE" || card_no_english=="MDE" || card_no_english == "CEE" || card_no_english == "AL" || card_no_english=="PS")
                {
                    // When INOROUT_PAT is the string 1, the stored id is converted through
                    // GetPatInfoId. Any other value, including an empty cell, uses PAT_IN_HOS_ID
                    // directly.
                    if (drCardInfo["INOROUT_PAT"].ToString() == "1")
                    {
                        patOutOfHosId = GetPatInfoId(patCode);       //住院流水号转门诊号
                    }
                    else
                    {
                        patOutOfHosId = patCode;
                    }

                }
                PatCode = patOutOfHosId;
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                
                
                //录入人科室及ID
                SourceUserID = model.PROCESSE_USER_ID;
                // SourceUserID and SourceDeptID come from the processor on the log entry, with no
                // HIS lookup.
                SourceDeptID = model.PROCESSE_DEPTMENT_ID;

                // Return branch: reporter and patient details are taken from the card row, with
                // column names chosen per type.
                if (model.FIRST_TRIAL_RESULT == "退回修改" || model.FIRST_TRIAL_RESULT == "补充拟制")
                {
                    switch (card_no_english)
                    {
                        // ME and MT read the reporter's department from REPORT_DEPT_ID and
                        // REPORT_DEPT_NAME and leave WardID empty.
                        case "ME":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["PAT_SEXNAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptID = drCardInfo["REPORT_DEPT_ID"].ToString();
                            DeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            break;
                        case "MT":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["PAT_SEXNAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptID = drCardInfo["REPORT_DEPT_ID"].ToString();
                            DeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            break;
                        // NE sets WardID but not DeptID, which keeps its "0" default.
                        case "NE":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["PAT_SEXNAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            WardID = drCardInfo["WARD_ID"].ToString();
                            break;
                        // CEE, MDE, FEN, CS and DER take the patient's department from PAT_DEPT_ID
                        // and PAT_DEPT_NAME rather than the reporter's.
                        case "CEE":
                        case "MDE":
                        case "FEN":
                        case "CS":
                        case "DER":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["PAT_SEXNAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                            DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                            WardID = drCardInfo["WARD_ID"].ToString();
                            break;
                        // AL, PS and OE tables name sex SEX_NAME and the patient department
                        // PAT_IN_DEPT_NAME. The recipient id comes from USER_SYS_ID, while
                        // DoctorID still reads REPORT_USER_SYS_ID.
                        case "AL":
                        case "PS":
                        case "OE":
                            messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["SEX_NAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                            DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                            WardID = drCardInfo["WARD_ID"].ToString();
                            break;
                        case "OIE":
                            messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                            DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            DoctorName = drCardInfo["REPORTER"].ToString();
                            bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                            name = drCardInfo["PAT_NAME"].ToString();
                            Sex = drCardInfo["SEX_NAME"].ToString();
                            Age = drCardInfo["PAT_AGE"].ToString();
                            KeynoGroup = drCardInfo["CARD_NO"].ToString();
                            DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                            DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                            WardID = drCardInfo["WARD_ID"].ToString();
                            break;
                        // SM, DE, TF and CM set only the recipient id, so their XML keeps the
                        // default doctor, patient and department placeholders.
                        case "SM":
                            messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                            break;
                        case "DE":
                            messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            break;
                        
                        case "TF":
                            messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                            break;
                        case "CM":
                            messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            break;

                        default:
                            break;

                    }

                    if (messageRecord.MessageTitle == "")
                    {
                        messageRecord.MessageTitle = "您有退回的不良事件单据，请到不良事件系统查看!!";
                    }
                }
                else
                {
                    // Non-return results. CARD_TYPE 21, or 41 with 责任科室处理, only gathers handler
                    // recipients through getDataProcessing. The XML's patient and doctor fields
                    // keep their defaults in that case.
                    if ((model.CARD_TYPE == 41 && model.FIRST_TRIAL_RESULT == "责任科室处理") || model.CARD_TYPE == 21)
                    {
                        getDataProcessing(model, messageRecord, card_no_english);
                        if (messageRecord.MessageTitle == "")
                        {
                            messageRecord.MessageTitle = "您有修改后待处理不良事件单据，请到不良事件系统查看!!";
                        }
                    }
                    else if (model.FIRST_TRIAL_RESULT == "相关部门处理")
                    {
                        // For 相关部门处理 the card details are copied only when
                        // HEAD_PROCESSE_DEPTMENT_ID is empty. With a target department set, the
                        // XML carries only the defaults and the patient code.
                        if (string.IsNullOrEmpty(model.HEAD_PROCESSE_DEPTMENT_ID))
                        {
                            switch (card_no_english)
                            {
                                // In this branch ME and MT use the patient's department columns,
                                // whereas the return branch uses the reporter's.
                                case "ME":
                                    messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                    DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                    break;
                                case "MT":
                                    messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                    DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                    break;
                                case "NE":
                                    messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                    WardID = drCardInfo["WARD_ID"].ToString();
                                    break;
                                case "CEE":
                                case "MDE":
                                case "FEN":
                                case "CS":
                                case "DER":
                                    messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                    DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                    WardID = drCardInfo["WARD_ID"].ToString();
                                    break;
                                case "AL":
                                case "PS":
                                case "OE":
                                    messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["SEX_NAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                    DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                    WardID = drCardInfo["WARD_ID"].ToString();
                                    break;
                                case "OIE":
                                    messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                    DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    DoctorName = drCardInfo["REPORTER"].ToString();
                                    bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                    name = drCardInfo["PAT_NAME"].ToString();
                                    Sex = drCardInfo["SEX_NAME"].ToString();
                                    Age = drCardInfo["PAT_AGE"].ToString();
                                    KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                    DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                    DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                    WardID = drCardInfo["WARD_ID"].ToString();
                                    break;
                                case "SM":
                                    messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                    break;
                                case "DE":
                                    messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                    break;
                                case "TF":
                                    messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                    break;
                                case "CM":
                                    messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                    break;
                                default:
                                    break;

                            }
                        }
                    }
                    else if (model.FIRST_TRIAL_RESULT == "责任部门处理")
                    {
                        // 责任部门处理 copies the same per-type fields as the related-department branch,
                        // without the empty-target condition.
                        switch (card_no_english)
                        {
                            case "ME":
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                break;
                            case "MT":
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                break;
                            case "NE":
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                WardID = drCardInfo["WARD_ID"].ToString();
                                break;
                            case "CEE":
                            case "MDE":
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["PAT_SEXNAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptID = drCardInfo["PAT_DEPT_ID"].ToString();
                                DeptName = drCardInfo["PAT_DEPT_NAME"].ToString();
                                WardID = drCardInfo["WARD_ID"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["SEX_NAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                WardID = drCardInfo["WARD_ID"].ToString();
                                break;
                            case "OIE":
                                messageRecord.UserSysId = drCardInfo["REPORTR_NAME"].ToString();
                                DoctorID = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                DoctorName = drCardInfo["REPORTER"].ToString();
                                bedNo = drCardInfo["PAT_BED_CODE"].ToString();
                                name = drCardInfo["PAT_NAME"].ToString();
                                Sex = drCardInfo["SEX_NAME"].ToString();
                                Age = drCardInfo["PAT_AGE"].ToString();
                                KeynoGroup = drCardInfo["CARD_NO"].ToString();
                                DeptID = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                DeptName = drCardInfo["PAT_IN_DEPT_NAME"].ToString();
                                WardID = drCardInfo["WARD_ID"].ToString();
                                break;
                            case "SM":
                                messageRecord.UserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                break;
                            case "DE":
                                messageRecord.UserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            case "TF":
                                messageRecord.UserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "CM":
                                messageRecord.UserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                    }
                }
                // Results matched by no branch above leave every XML field at its default. These
                // record fields carry the same values SendMessageToOA sets on its OA row.
                messageRecord.COMM_AUTO_ID = cardId;
                messageRecord.FLAG_AUDIT = 1;
                messageRecord.CLEAR_STATUS = 0;
                messageRecord.MESSAGE_KEYWORD = "不良事件提示消息";
                messageRecord.MESSAGE_KEYID = 0;
                messageRecord.MESSAGE_RESULT = "";
                messageRecord.MESSAGE_RELA_ID = 0;
                messageRecord.DELFLAG = "0";

                // The document is assembled by plain concatenation in a fixed tag order, and
                // values go in exactly as read from the card row.
                strXml += "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>";
                strXml += "<data>";
                strXml += "<ProjectType>" + ProjectType + "</ProjectType>";
                // PatType is always "0" in this method, while DealMesssageModel puts the card
                // number under KeynoGroup instead.
                strXml += "<PatType>" + PatType + "</PatType>";
                strXml += "<PatCode>" + PatCode + "</PatCode>";
                strXml += "<BedNo>" + bedNo + "</BedNo>";
                // PatName, PatSex and PatAge carry one leading space before the value, and
                // KeynoGroup one trailing space after it. The receiver sees that whitespace.
                strXml += "<PatName> " + name + "</PatName>";
                strXml += "<PatSex> " + Sex + "</PatSex>";
                strXml += "<PatAge> " + Age + "</PatAge>";
                strXml += "<Type>" + type + "</Type>";
                strXml += "<opencall>" + opencall + "</opencall>";
                strXml += "<Reminders>" + Reminders + "</Reminders>";
                strXml += "<DoctorID>" + DoctorID + "</DoctorID>";
                strXml += "<DoctorName>" + DoctorName + "</DoctorName>";
                strXml += "<KeynoGroup>" + KeynoGroup + " </KeynoGroup>";
                strXml += "<DeptID>" + DeptID + "</DeptID>";
                strXml += "<DeptName>" + DeptName + "</DeptName>";
                strXml += "<SourceDeptID>" + SourceDeptID + "</SourceDeptID>";
                strXml += "<SourceUserID>" + SourceUserID + "</SourceUserID>";
                strXml += "<WardID>" + WardID + "</WardID>";
                // TelePhone, Address and PatNo are fixed to 0 for every card.
                strXml += "<TelePhone>0</TelePhone>";
                strXml += "<Address>0</Address>";
                strXml += "<PatNo>0</PatNo>";
                strXml += "</data>";
            
            }
            catch (Exception ex)
            { 
            }
            // Returns an empty string when any lookup failed, otherwise the full document.
            return strXml; 
        }

        /// <summary>
        /// 查询卡单流程
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public string GetFirstId(string CardNo)
        {
            // Returns the DAL's string for the card as is, with no check of the card number.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetFirstId(CardNo);
        }

        /// <summary>
        /// 新上报信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddSendMessage(DATA_PROCESSING_LOG model,out int cardId,out string MessageContent)
        {
            // Builds the internal notice for a newly reported card, inserts it, and returns the
            // new id and the text through the out parameters. No card row is read, so any card
            // number works and the text comes straight from the log entry. On an exception the
            // transfer is rolled back and cardId reset to 0.
            bool result = false;
            cardId = 0;
            MessageContent = "";
            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                // Uses the same class id, title, status and MessageToType 1 as SendMessage's
                // reporter branches.
                messageRecord.MessageClassId = 80003;
                messageRecord.MessageTitle = "不良事件提示消息";
                messageRecord.MessageContentIdVarchar = "";
                messageRecord.MessageStatus = "1";
                messageRecord.MessageToType = 1;
                messageRecord.CreateTime = DateTime.Now;
                messageRecord.ReadTime = DateTime.Now;
                messageRecord.Reader = "";
                messageRecord.SourceUser = model.PROCESSE_USER_ID;
                messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;

                // For PROCESSE_NAME X and CARD_NAME Y the text is X科室，新上报的Y事件，被退回.
                messageRecord.MessageContent = model.PROCESSE_NAME + "科室，新上报的" + model.CARD_NAME + "事件，被退回";
                messageRecord.USER_ID = "";
                if (!string.IsNullOrEmpty(messageRecord.UserSysId.Trim()))
                {
                    DataSet ds = dal.getHisUesrId(messageRecord.UserSysId);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        messageRecord.USER_ID = dr["USER_ID"].ToString();
                        messageRecord.DeptId = dr["DEPT_ID"].ToString();
                        messageRecord.Reader = dr["UESR_NAME"].ToString();
                    }
                }
                //返回发送信息
                MessageContent = messageRecord.MessageContent;

                // As in SendMessage, the processor's HIS department replaces SourceDept when
                // PROCESSE_USER_ID resolves. The id must be non-null because Trim is called on it.
                if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                {
                    DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                    if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                        messageRecord.SourceDept = dr["DEPT_ID"].ToString();

                    }
                }
                // DeptId and USER_ID are set only if a HIS user was found above. Otherwise the row
                // is inserted with those fields as the record left them.
                result = dal.InsertMessageRecord(messageRecord, ref cardId);
            }
            catch (Exception ex)
            {
                cardId = 0;
                transfer.RollbackTran();
            }
            return result;
        }

        /// <summary>
        /// 获取处理人员的信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="messageRecord"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public ZYHISModel.COMM.MessageRecord getDataProcessing(DATA_PROCESSING_LOG model, ZYHISModel.COMM.MessageRecord messageRecord, string card_no_english)
        {
            // Fills messageRecord's USER_ID, DeptId, Reader and UserSysId with the handlers for a
            // card type, appending to whatever those fields already hold, and returns the same
            // object. Each listed type reads an on/off switch from BasisConfig. When the switch is
            // "0", the handlers are the users of the departments tied to a configured role,
            // fetched with code 2. Any other value falls back to the code-10 list.
            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            
            ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
            DataSet ds = null;
            DataSet dsGetSourceDeptId = null;
            // roldId stays empty unless the configured value has at least two ';'-separated parts.
            // An empty role id is still passed to getHisDeptIdS.
            string roldId = "";
            switch (card_no_english)
            {
                case "ME":
                    // MeRadio is the ME switch; only the exact string "0" turns on the role-based
                    // lookup.
                    string isHaveRadio = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "MeRadio");
                    string meDeptId = "";
                    if (isHaveRadio == "0")
                    {
                        //获取目前配置的科室信息
                        string deptMeId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
                        // The role id is the second ';'-separated part. A MeDeptId of "D01;R07"
                        // gives R07, a value without ';' gives none, and parts after the second
                        // are ignored.
                        if (deptMeId.Split(';').Length >= 2)
                        {
                            roldId = deptMeId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdMe = dal.getHisDeptIdS(roldId);
                        // Each department row adds its DEPT_ID to a comma list, trimmed of the
                        // final comma, so departments A and B give "A,B". With no rows the list
                        // stays empty, and getSendMessageInfo then receives an empty department
                        // argument with code 2.
                        if (dsHisDeptIdMe.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdMe.Tables[0].Rows.Count; i++)
                            {
                                meDeptId = meDeptId + dsHisDeptIdMe.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            meDeptId = meDeptId.Substring(0, meDeptId.Length - 1);
                        }
                    }
                    
                    // The switch value is read once and tested twice. Both tests see the same
                    // value, so the code-2 call always gets the list built just above.
                    if (isHaveRadio == "0")
                    {
                        ds = dal.getSendMessageInfo(meDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "MT":
                    // MT follows the ME pattern with the TechnicianRadio and TeDeptId keys.
                    string isHaveRadioTe = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
                    string teDeptId = "";
                    if (isHaveRadioTe == "0")
                    { 
                        //获取目前配置的科室信息
                        string deptMTId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "TeDeptId");
                        if (deptMTId.Split(';').Length >= 2)
                        {
                            roldId = deptMTId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdMt = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdMt.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdMt.Tables[0].Rows.Count; i++)
                            {
                                teDeptId = teDeptId + dsHisDeptIdMt.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            teDeptId = teDeptId.Substring(0, teDeptId.Length - 1);
                        }
                    }
                    if (isHaveRadioTe == "0")
                    {
                        ds = dal.getSendMessageInfo(teDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "NE":
                    // NE follows the same pattern with the NeRadio and NeDeptId keys.
                    string isHaveRadioNe = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "NeRadio");
                    string NeDeptId = "";
                    if (isHaveRadioNe == "0")
                    {
                        //获取目前配置的科室信息
                        string deptNeId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
                        if (deptNeId.Split(';').Length >= 2)
                        {
                            roldId = deptNeId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdNe = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdNe.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdNe.Tables[0].Rows.Count; i++)
                            {
                                NeDeptId = NeDeptId + dsHisDeptIdNe.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            NeDeptId = NeDeptId.Substring(0, NeDeptId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioNe == "0")
                    {
                        ds = dal.getSendMessageInfo(NeDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "CEE":
                    // CEE uses the CEERadio and CeeDeptId keys. The letter case differs between
                    // the two, so both must exist in the config exactly as written.
                    string isHaveRadioCee = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "CEERadio");
                    string Cee = "";
                    if (isHaveRadioCee == "0")
                    {
                        //获取目前配置的科室信息
                        string deptCeeId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
                        if (deptCeeId.Split(';').Length >= 2)
                        {
                            roldId = deptCeeId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdCee = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdCee.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdCee.Tables[0].Rows.Count; i++)
                            {
                                Cee = Cee + dsHisDeptIdCee.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            Cee = Cee.Substring(0, Cee.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioCee == "0")
                    {
                        ds = dal.getSendMessageInfo(Cee, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "MDE":
                    // MDE uses the MDERadio and MdeDeptId keys.
                    string isHaveRadioMde = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "MDERadio");
                    string MdeDeptId = "";
                    if (isHaveRadioMde == "0")
                    {
                        //获取目前配置的科室信息
                        string deptMdeId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
                        if (deptMdeId.Split(';').Length >= 2)
                        {
                            roldId = deptMdeId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdMde = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdMde.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdMde.Tables[0].Rows.Count; i++)
                            {
                                MdeDeptId = MdeDeptId + dsHisDeptIdMde.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            MdeDeptId = MdeDeptId.Substring(0, MdeDeptId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioMde == "0")
                    {
                        ds = dal.getSendMessageInfo(MdeDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "CM":
                    // CM has no switch and always uses the code-10 list.
                    ds = dal.getSendMessageInfo("", "", "10");
                    break;
                case "AL":
                    // AL uses the ALRadio and AlDeptId keys. OE has no case of its own and falls
                    // to the default.
                    string isHaveRadioAl = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "ALRadio");
                    string AlDepeId = "";
                    if (isHaveRadioAl == "0")
                    {
                        //获取目前配置的科室信息
                        string deptAlId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "AlDeptId");
                        if (deptAlId.Split(';').Length >= 2)
                        {
                            roldId = deptAlId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdAl = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdAl.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdAl.Tables[0].Rows.Count; i++)
                            {
                                AlDepeId = AlDepeId + dsHisDeptIdAl.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            AlDepeId = AlDepeId.Substring(0, AlDepeId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioAl == "0")
                    {
                        ds = dal.getSendMessageInfo(AlDepeId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "PS":
                    // PS uses the PSRadio and PsDeptId keys.
                    string isHaveRadioPs = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "PSRadio");
                    string PsDeptId = "";
                    if (isHaveRadioPs == "0")
                    {
                        //获取目前配置的科室信息
                        string deptPsId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "PsDeptId");
                        if (deptPsId.Split(';').Length >= 2)
                        {
                            roldId = deptPsId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdPs = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdPs.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdPs.Tables[0].Rows.Count; i++)
                            {
                                PsDeptId = PsDeptId + dsHisDeptIdPs.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            PsDeptId = PsDeptId.Substring(0, PsDeptId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioPs == "0")
                    {
                        ds = dal.getSendMessageInfo(PsDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "OIE":
                    // OIE uses the OIERadio and OIEDeptId keys.
                    string isHaveRadioOie = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "OIERadio");
                    string OieDeptId = "";
                    if (isHaveRadioOie == "0")
                    {
                        //获取目前配置的科室信息
                        string deptOieId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "OIEDeptId");
                        if (deptOieId.Split(';').Length >= 2)
                        {
                            roldId = deptOieId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdOie = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdOie.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdOie.Tables[0].Rows.Count; i++)
                            {
                                OieDeptId = OieDeptId + dsHisDeptIdOie.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            OieDeptId = OieDeptId.Substring(0, OieDeptId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioOie == "0")
                    {
                        ds = dal.getSendMessageInfo(OieDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "SM":
                    // SM uses the SMRadio and SmDeptId keys.
                    string isHaveRadioSm = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "SMRadio");
                    string SmDeptId = "";
                    if (isHaveRadioSm == "0")
                    {
                        //获取目前配置的科室信息
                        string deptSmId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "SmDeptId");
                        if (deptSmId.Split(';').Length >= 2)
                        {
                            roldId = deptSmId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdSm = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdSm.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdSm.Tables[0].Rows.Count; i++)
                            {
                                SmDeptId = SmDeptId + dsHisDeptIdSm.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            SmDeptId = SmDeptId.Substring(0, SmDeptId.Length - 1);
                        }
                    } 
                    
                    if (isHaveRadioSm == "0")
                    {
                        ds = dal.getSendMessageInfo(SmDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "DE":
                    // DE uses the DERadio and DeDeptId keys.
                    string isHaveRadioDe = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "DERadio");
                    string DeDeptId = "";
                    if (isHaveRadioDe == "0")
                    {
                        //获取目前配置的科室信息
                        string deptDeId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "DeDeptId");
                        if (deptDeId.Split(';').Length >= 2)
                        {
                            roldId = deptDeId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdDe = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdDe.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdDe.Tables[0].Rows.Count; i++)
                            {
                                DeDeptId = DeDeptId + dsHisDeptIdDe.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            DeDeptId = DeDeptId.Substring(0, DeDeptId.Length - 1);
                        }
                    }
                    
                    if (isHaveRadioDe == "0")
                    {
                        ds = dal.getSendMessageInfo(DeDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                case "TF":
                    // TF uses the TfRadio and TfDeptId keys.
                    string isHaveRadioTf = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "TfRadio");
                    string TfDeptId = "";
                    if (isHaveRadioTf == "0")
                    {
                        //获取目前配置的科室信息
                        string deptTfId = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "TfDeptId");
                        if (deptTfId.Split(';').Length >= 2)
                        {
                            roldId = deptTfId.Split(';')[1];
                        }
                        //根据RoleId获取人员的信息DEPT_ID
                        DataSet dsHisDeptIdTf = dal.getHisDeptIdS(roldId);
                        if (dsHisDeptIdTf.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsHisDeptIdTf.Tables[0].Rows.Count; i++)
                            {
                                TfDeptId = TfDeptId + dsHisDeptIdTf.Tables[0].Rows[i]["DEPT_ID"].ToString() + ",";
                            }
                            TfDeptId = TfDeptId.Substring(0, TfDeptId.Length - 1);
                        }
                    }
                    
                    if (isHaveRadioTf == "0")
                    {
                        ds = dal.getSendMessageInfo(TfDeptId, "", "2");
                    }
                    else
                    {
                        ds = dal.getSendMessageInfo("", "", "10");
                    }
                    break;
                default:
                    // Every other prefix, including OE, FEN, CS, DER, CPE, OPB and HI, gets the
                    // code-10 list.
                    ds = dal.getSendMessageInfo("", "", "10");
                    break;
            }
            // ds is assigned on every path, so only an empty result matters: with no rows the
            // record is returned unchanged.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Entries are appended to the existing field values. If a field already held
                    // text without a trailing comma, the first new entry joins onto it directly.
                    // Starting from null or empty gives a plain list.
                    messageRecord.USER_ID = messageRecord.USER_ID + ds.Tables[0].Rows[i]["USER_ID"].ToString() + ",";
                    messageRecord.DeptId = messageRecord.DeptId + ds.Tables[0].Rows[i]["DEPT_CODE"].ToString() + ",";
                    messageRecord.Reader = messageRecord.Reader + ds.Tables[0].Rows[i]["USER_NAME"].ToString() + ",";
                    messageRecord.UserSysId = messageRecord.UserSysId + ds.Tables[0].Rows[i]["USER_SYS_ID"].ToString() + ",";
                }
                messageRecord.USER_ID = messageRecord.USER_ID.Substring(0, messageRecord.USER_ID.Length - 1);
                messageRecord.DeptId = messageRecord.DeptId.Substring(0, messageRecord.DeptId.Length - 1);
                messageRecord.Reader = messageRecord.Reader.Substring(0, messageRecord.Reader.Length - 1);
                messageRecord.UserSysId = messageRecord.UserSysId.Substring(0, messageRecord.UserSysId.Length - 1);
                
            }
            // Returns the same instance it was given. The callers in this class rely on the
            // in-place changes and ignore the return value.
            return messageRecord;
        }
        #region 发送消息至手机
        /// <summary>
        /// 发送消息至手机
        /// </summary>
        /// <param name="divId"></param>
        public string SendMessageToPhone(string divId, DATA_PROCESSING_LOG model)
        {
            // Queues SMS rows for the department that should act on the review result. Nothing
            // happens unless the BasisConfig switch SendMessage is "1". The method returns an
            // empty string in every case, so callers cannot tell whether any row was queued.
            ZYDAL.ConfigPage.IConfigPage iConfigPageBLL = GetDALInstance<ZYDAL.ConfigPage.IConfigPage>(transfer);
            // Reads the switch through the IConfigPage DAL directly, on this instance's transfer,
            // rather than through ConfigPageBLL.
            string configXml = iConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "SendMessage");

            ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
            string newdivId = "";
            string message = "";
            if (configXml == "1")
            {
                // The card row is loaded before the result is examined. A card without a row
                // throws, and since this method has no catch, the exception reaches the caller.
                string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                //获取上报科室及人员的信息
                DataRow drCardInfo = GetCardDataByCardId(model.CARD_NO, card_no_english).Tables[0].Rows[0];
                DataTable PhoneNodr;
                string resultMessageContont;
                DataTable Messagephonenum;
                // The first pass sets the target department and a template keyword from
                // FIRST_TRIAL_RESULT.
                switch (model.FIRST_TRIAL_RESULT)
                {
                    case "相关部门处理":
                    case "责任部门处理":
                        // Assignments go to the head processing department with the keyword 分配.
                        newdivId = model.HEAD_PROCESSE_DEPTMENT_ID;
                        message = "分配";
                        break;
                    case "补充拟制":
                    case "退回修改":
                        // Returns go back to the reporter's department, read from the
                        // type-specific column, with the keyword 退回.
                        switch (card_no_english)
                        {
                            case "ME":
                            case "NE":
                            case "MT":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                newdivId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "SM":
                                newdivId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                break;
                            case "DE":
                                newdivId = drCardInfo["DEPT_ID"].ToString();
                                break;
                            
                            case "TF":
                                newdivId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                        message = "退回";
                        break;
                    // Completion and non-adverse closure go to the reporter's department with the
                    // keyword 关闭.
                    case "通过并完成":
                    case "非不良事件关闭":
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                newdivId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "SM":
                                newdivId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                break;
                            case "DE":
                                newdivId = drCardInfo["DEPT_ID"].ToString();
                                break;
                            
                            case "TF":
                                newdivId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                        message = "关闭";
                        break;
                    case "提交质控办":
                        // 提交质控办 targets the fixed department value "9" with the keyword 处理完提交.
                        newdivId = "9";
                        message = "处理完提交";
                        break;
                    default:
                        break;
                }
                // The second pass works on RETRIAL_RESULT. When it matches, it overrides whatever
                // the first pass chose, so a retrial decision takes precedence over the
                // first-trial one.
                switch (model.RETRIAL_RESULT)
                {
                    case "继续整改":
                        newdivId = model.HEAD_PROCESSE_DEPTMENT_ID;
                        message = "分配";
                        break;
                    case "完成":
                    case "非不良事件关闭":
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                newdivId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                newdivId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                break;
                            case "SM":
                                newdivId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                break;
                            case "DE":
                                newdivId = drCardInfo["DEPT_ID"].ToString();
                                break;
                            case "TF":
                                newdivId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                break;
                            default:
                                break;

                        }
                        message = "关闭";
                        break;
                    default:
                        break;
                }
                //科室发送手机消息
                PhoneNodr = dal.SelectPhoneUserMessage(newdivId); 
                resultMessageContont = "";
                // The SMS text is the MESSAGE_CONTENT of the first template row for the keyword.
                // When neither pass matched, the keyword is empty and the lookup receives "".
                Messagephonenum = dal.GetmessageContent(message);
                if (Messagephonenum.Rows.Count > 0)
                {
                    resultMessageContont = Messagephonenum.Rows[0]["MESSAGE_CONTENT"].ToString();
                }
                // Rows are queued only when a phone table came back and the template text is
                // non-empty.
                if (PhoneNodr != null && !string.IsNullOrEmpty(resultMessageContont))
                {
                    InsertPhoneMessage(resultMessageContont, PhoneNodr);
                }
            }
            return "";
        }
        #endregion

        #region 获取病人信息
        /// <summary>
        /// 获取病人信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetPatInfo(string cardNo)
        {
            // Returns the DAL's patient data set for the card as is.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetPatInfo(cardNo);
        }
        #endregion

        #region 住院号转门诊号
        /// <summary>
        /// 住院流水号转门诊号
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public string GetPatInfoId(string Id)
        {
            // Called by GetMesssageModel when INOROUT_PAT is 1. The DAL does the conversion, and
            // the result is used as PatCode.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetPatInfoId(Id);
        }
        #endregion

        #region 处理信息至物资组系统
        /// <summary>
        /// Posts the DealMesssageModel XML to the web service at Url, calling the operation
        /// synchronizationType with the XML as its only argument. Errors from creating the proxy or
        /// making the call are swallowed.
        /// </summary>
        public string DealMessageToWjz(string Url, DATA_PROCESSING_LOG model)
        {
            string Result = "";
            string StrResult = "";
            string methodName = "wsTest";//方法名称
            string str = DealMesssageModel(model);
            try
            {
                // A new proxy is created per call with the service URL and the method-name literal
                // wsTest.
                TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(Url, methodName);
                string[] parameterArray = new string[1];
                parameterArray[0] = str;
                Result = (string)webservice.ExecuteQuery("synchronizationType", parameterArray);
            }
            catch (Exception ex)
            {
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }
            return StrResult;
        }
        #endregion

        #region 发送消息至物资组系统
        /// <summary>
        /// 发送消息至物资组系统
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cardId"></param>
        public string SendMessageToWjz(DATA_PROCESSING_LOG model, int cardId,string messageContent,string JKUrl)
        {
            // Posts the GetMesssageModel XML for this card to JKUrl through the operation
            // findscvms. Errors from the proxy or the call are swallowed.
            string Result = "";
            string StrResult = "";
            string methodName = "wsTest";//方法名称
            string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
            // The payload is built before the try block. GetMesssageModel catches its own errors
            // and then returns an empty string, which is still sent.
            string str = GetMesssageModel(model, cardId,messageContent);
            try
            {
                TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(JKUrl,methodName);
                string[] parameterArray = new string[1];
                parameterArray[0] = str;
                Result = (string)webservice.ExecuteQuery("findscvms", parameterArray);
            }
            catch (Exception ex)
            {
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }
            return StrResult;
        }

        #endregion

        #region 发送消息至手机
        /// <summary>
        /// 发送消息至手机
        /// </summary>
        /// <param name="usertype"></param>
        public string SendMessageToPhone(string usertype)
        {
            // Queues the 上报 template to every phone of the given user type when the SendMessage
            // switch is "1". Unlike the card overload, the template row is indexed without a
            // row-count check, so a missing 上报 template throws to the caller. A null phone table
            // would fail inside InsertPhoneMessage.
            ZYDAL.ConfigPage.IConfigPage iConfigPageBLL = GetDALInstance<ZYDAL.ConfigPage.IConfigPage>(transfer);
            string configXml = iConfigPageBLL.ConfigXmlSelectNode("BasisConfig", "SendMessage");
            if (configXml == "1")
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                DataTable PhoneNodr = dal.SelectPhoneUserMessage(usertype);
                string resultMessageContont = dal.GetmessageContent("上报").Rows[0]["MESSAGE_CONTENT"].ToString();
                InsertPhoneMessage(resultMessageContont, PhoneNodr);
            }
            return "";
        }
        #endregion

        #region 插入消息至手机发送表
        /// <summary>
        /// 插入消息至手机发送表
        /// </summary>
        /// <param name="messageContent"></param>
        /// <param name="phoneNodr"></param>
        /// <returns></returns>
        public bool InsertPhoneMessage(string messageContent, DataTable phoneNodr)
        {
            // Inserts one phone-message row per row of phoneNodr, reading the number from
            // USER_TELPHONE. A single model object is reused and only SendPhonenum changes between
            // inserts. Every row therefore shares the same content, flag 0 and timestamps, taken
            // once before the loop.
            ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
            bool result = true;
            ZYHISModel.Message.PhoneMessageModel phoneMessageModel = new ZYHISModel.Message.PhoneMessageModel();
            phoneMessageModel.MessageContent = messageContent;
            phoneMessageModel.SendFlag = 0;
            phoneMessageModel.SendTime = DateTime.Now;
            phoneMessageModel.CreateTime = DateTime.Now;
            phoneMessageModel.ExpectTime = DateTime.Now;
            phoneMessageModel.Sourse = "不良事件反馈";

            // result holds only the last insert's outcome, so earlier failures are overwritten. An
            // empty table returns true with nothing inserted.
            for (int i = 0; i < phoneNodr.Rows.Count; i++)
            {
                phoneMessageModel.SendPhonenum = phoneNodr.Rows[i]["USER_TELPHONE"].ToString();
                result = dal.insertPhoneMessage(phoneMessageModel);
            }
            return result;
        }
        #endregion

        #region 根据卡单编号得到卡单信息
        /// <summary>
        /// Loads the card data for a card number from the DAL that owns its type, chosen by the
        /// prefix. Callers read Tables[0].Rows[0], so they throw in two cases. One is an unknown
        /// prefix, which returns a DataSet with no tables. The other is a card that has no row.
        /// </summary>
        public DataSet GetCardDataByCardId(string cardno, string card_no_english)
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable();
            // Single quotes are doubled for the types whose DAL takes a filter fragment, so A'1
            // becomes A''1. A null card number becomes an empty string here. The types that pass
            // cardno straight to their DAL receive it as given.
            string safeCardNo = (cardno ?? "").Replace("'", "''");
            // Every DAL is resolved before the switch, even though only one is used for any
            // prefix.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            ZYDAL.ALogisticsAdverse.IALogisticsAdverse dalAL = GetDALInstance<ZYDAL.ALogisticsAdverse.IALogisticsAdverse>(transfer);
            ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt dalSM =  GetDALInstance<ZYDAL.SusMedInsBadEvt.ISusMedInsBadEvt>();
            ZYDAL.DrugBadAction.IDrugBadAction dalDE = GetDALInstance<ZYDAL.DrugBadAction.IDrugBadAction>();
            ZYDAL.AdverseTransfusionReacte.IAdverseTransfusionReacte dalTF = GetDALInstance<ZYDAL.AdverseTransfusionReacte.IAdverseTransfusionReacte>(transfer);
            ZYDAL.CosmeticsBadResponse.ICosmeticsBadResponse dalCM = GetDALInstance<ZYDAL.CosmeticsBadResponse.ICosmeticsBadResponse>(transfer);
            ZYDAL.HospitaInfection.IHospitaInfection dalHI = GetDALInstance<ZYDAL.HospitaInfection.IHospitaInfection>(transfer);
            ZYDAL.FallEventNew.IFallEventNew dalFEN = GetDALInstance<ZYDAL.FallEventNew.IFallEventNew>(transfer);
            ZYDAL.CatheterSlippage.ICatheterSlippage dalCS = GetDALInstance<ZYDAL.CatheterSlippage.ICatheterSlippage>(transfer);
            ZYDAL.DrugError.IDrugError dalDER = GetDALInstance<ZYDAL.DrugError.IDrugError>(transfer);
            ZYDAL.ComPlaintEvent.IComPlaintEvent dalCPE = GetDALInstance<ZYDAL.ComPlaintEvent.IComPlaintEvent>(transfer);
            ZYDAL.IOutPatientBadEvent dalOPB = GetDALInstance<ZYDAL.IOutPatientBadEvent>(transfer);
            switch (card_no_english)
            {
                case "ME":
                case "MT":
                case "NE":
                case "CEE":
                case "MDE":
                    // The ME group queries with a filter on M.CARD_NO and the "all" mode. AL, PS
                    // and OE use the same shape on A.CARD_NO.
                    dataSet = dal.SearchMedicalAdverseEventData(" AND M.CARD_NO='" + safeCardNo + "'", "all");
                    break;
                case "AL":
                case "PS":
                case "OE":
                    dataSet = dalAL.GetList(" AND A.CARD_NO='" + safeCardNo + "'", "all");
                    break;
                case "OIE":
                    // OIE returns a DataTable, so a copy is added to the new DataSet to give
                    // callers the same Tables[0] shape.
                    dataTable = dal.SelectOccupationalExposureInInfectData(" AND T.CARD_NO='" + safeCardNo + "' ");
                    dataSet.Tables.Add(dataTable.Copy());
                    break;
                case "SM":
                    // SM, CPE, OPB, DE, TF, CM, FEN, CS and DER take the card number as an
                    // argument, and this layer adds no quoting.
                    dataSet =  dalSM.GetCardDataByCardId(cardno);
                    break;
                case "CPE":
                    dataSet = dalCPE.GetReportCardDataByCardNo(cardno);
                    break;
                case "OPB":
                    dataSet = dalOPB.GetReportCardDataByCardNo(cardno);
                    break;
                case "DE":
                    dataSet =  dalDE.GetCardDataByCardId(cardno);
                    break;
                
                case "TF":
                    dataSet = dalTF.GetCardDataByCardId(cardno);
                    break;
                case "HI":
                    dataSet = dalHI.GetList("AND  INFECT_NO='" + safeCardNo + "' ");
                    break;
                case "CM":
                    dataSet =  dalCM.GetCardDataByCardId(cardno);
                    break;
                case "FEN":
                    dataSet = dalFEN.Print(cardno);
                    break;
                case "CS":
                    dataSet = dalCS.Print(cardno);
                    break;
                case "DER":
                    dataSet = dalDER.Print(cardno);
                    break;
                // Unknown prefixes return the empty DataSet created above.
                default:
                    break;

            }
            return dataSet;
        }
        #endregion

        #region 根據卡單號修改過程勘
        /// <summary>
        /// 根據卡單號修改過程勘
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateProcessData(DATA_PROCESSING_LOG model)
        {
            // Updates the log entry described by the model through the DAL. The card table is not
            // touched here.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.UpdateProcessData(model);
        }
        #endregion

        #region 根据卡单动态修改整个过程控的LC和Time
        /// <summary>
        /// 根据卡单动态修改整个过程控的LC和Time
        /// </summary>
        /// <param name="model"></param>
        /// <param name="LC"></param>
        /// <returns></returns>
        public bool UpdateLastProcessData(DATA_PROCESSING_LOG model, string LC)
        {
            // Updates the card table for the card's prefix with LC first, and the latest log entry
            // only if that update succeeded. A failed card update returns false and leaves the log
            // as it was. Both updates run through transfer.
            string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO);
            bool result = false;
            IProcessPage dalDAL = GetDALInstance<IProcessPage>(transfer);
            bool result_talble = dalDAL.UpdateCardState(model, card_no_english, LC);
            if (result_talble)
            {
                result = dalDAL.UpdateLastProcessData(model);
            }
            return result;
        }
        
        #endregion

        #region 根据卡单号获得卡单类型
        /// <summary>
        /// 根据卡单号获得卡单类型
        /// </summary>
        /// <param name="card_no"></param>
        /// <returns></returns>
        public DataSet GetProcessCardType(string card_no)
        {
            // Returns the DAL's card-type data set for the card number unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetProcessCardType(card_no);
        }
        #endregion
        /// <summary>
        /// Runs the DAL query with strWhere as given. This layer adds no quoting of its own to the
        /// fragment.
        /// </summary>
        public DataSet QueryData(string strWhere)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.QueryData(strWhere);
        }

        /// <summary>
        /// 查询预警值班人员
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="EventType"></param>
        /// <param name="EventHappendNum"></param>
        /// <returns></returns>
        public DataSet WarningList(string strWhere, string EventType, string EventHappendNum)
        {
            // Forwards the three arguments unchanged; the DAL builds the query.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.WarningList(strWhere, EventType, EventHappendNum);
        }

        /// <summary>
        /// 查询所有预警值班人员
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="EVENT_GRATE"></param>
        /// <param name="TYPE_NAME"></param>
        /// <param name="PAGE_TYPE"></param>
        /// <returns></returns>
        public DataSet SelectWarningList(string strWhere, string EVENT_GRATE, string TYPE_NAME, string PAGE_TYPE)
        {
            // Forwards the four filter arguments in the same order, with no checks.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectWarningList(strWhere, EVENT_GRATE, TYPE_NAME, PAGE_TYPE);
        }

        /// <summary>
        /// Forwards the filter and event type unchanged; this layer adds no quoting.
        /// </summary>
        public DataSet SelectData(string strWhere, string EventType)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectData(strWhere, EventType);
        }

        /// <summary>
        /// 查询管理员确认事件信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="EventType"></param>
        /// <param name="isAlter"></param>
        /// <returns></returns>
        public DataSet IsQualifiedList(string strWhere, string EventType, string isAlter)
        {
            // Forwards to the DAL method SelectIsQualifiedList, whose name differs from this one.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectIsQualifiedList(strWhere, EventType, isAlter);
        }

        /// <summary>
        /// 查询不确定事件信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="EventType"></param>
        /// <param name="isAlter"></param>
        /// <returns></returns>
        public DataSet EventIndeterminary(string strWhere, string EventType, string EventClass, string isAlter)
        {
            // Forwards to SelectEventIndeterminary with all four arguments in the same order.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectEventIndeterminary(strWhere, EventType, EventClass, isAlter);
        }

        /// <summary>
        /// 查询不漏报
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="EventType"></param>
        /// <returns></returns>
        public DataSet NoReportDepts(string strWhere, string EventType)
        {
            // Forwards the filter and event type unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.NoReportDepts(strWhere, EventType);
        }

        /// <summary>
        /// 事件患者状态查询
        /// </summary>
        /// <param name="arrayList"></param>
        /// <param name="strSqlE"></param>
        /// <returns></returns>
        public DataSet QueryEventPatState(string arrayList, string strSqlE)
        {
            // Passes arrayList and the SQL text to the DAL as given.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.QueryEventPatState(arrayList, strSqlE);
        }

        /// <summary>
        /// 事件经过的查询语句
        /// </summary>
        /// <param name="arrayList"></param>
        /// <param name="strSqlCaseOfEvent"></param>
        /// <returns></returns>
        public DataSet QueryCaseOfEvent(string arrayList, string strSqlCaseOfEvent)
        {
            // Passes arrayList and the SQL text to the DAL as given.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.QueryCaseOfEvent(arrayList, strSqlCaseOfEvent);
        }

        /// <summary>
        /// 涉事人员查询
        /// </summary>
        /// <param name="arrayList"></param>
        /// <param name="partyState"></param>
        /// <param name="partyDeptId"></param>
        /// <returns></returns>
        public DataSet QueryPartyStateAndDept(string arrayList, string partyState, string partyDeptId)
        {
            // Builds extra filter clauses from the two optional inputs and hands them to the DAL
            // together with arrayList. An empty string skips a clause.
            StringBuilder strWhere = new StringBuilder();
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            // partyState must not be null: it is compared with "" and then used directly.
            if (partyState != "")
            {
                // Quotes are doubled first, then each comma becomes ',' to form an IN list. The
                // input "01,02" yields AND T.PERSON_STATE_ID IN ('01','02').
                strWhere.Append(" AND T.PERSON_STATE_ID IN ('" + partyState.Replace("'", "''").Replace(",", "','") + "')");
            }
            if (partyDeptId != "")
            {
                // The department id is null-coalesced and its quotes doubled before it goes into
                // an equality test. A null partyDeptId passes the != "" check and produces
                // PERSON_DEPT_ID=''.
                strWhere.Append(" AND T.PERSON_DEPT_ID='" + (partyDeptId ?? "").Replace("'", "''") + "'");
            }
            return dal.QueryPartyStateAndDept(arrayList, strWhere.ToString());
        }

        /// <summary>
        /// 过程控查询
        /// </summary>
        /// <param name="arrayList"></param>
        /// <param name="strProgess"></param>
        /// <returns></returns>
        public DataSet QueryProcessLog(string arrayList, string strProgess)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            // strProgess must be non-null because ToString is called on it. The DAL receives it
            // unchanged.
            return dal.QueryProcessLog(arrayList, strProgess.ToString());
        }

        #region 无效传染病数据编码

        /// <summary>
        /// 无效传染病数据编码
        /// </summary>
        /// <param name="me_ne_data"></param>
        /// <param name="al_ps_data"></param>
        /// <param name="hi_data"></param>
        /// <param name="de_data"></param>
        /// <param name="sm_data"></param>
        /// <param name="tf_data"></param>
        /// <returns></returns>
        public bool DeleteInvalidFectiousDataById(string me_ne_data, string al_ps_data, string hi_data, string de_data, string sm_data, string tf_data)
        {
            // Each non-empty HI, DE, SM and TF list is cancelled in that order. The || chain stops
            // at the first failure, so later lists are not attempted and the method returns false.
            if ((!string.IsNullOrEmpty(hi_data) && !DeleteHIData(hi_data)) || (!string.IsNullOrEmpty(de_data) && !DeleteDEData(de_data))
                || (!string.IsNullOrEmpty(sm_data) && !DeleteSMData(sm_data)) || (!string.IsNullOrEmpty(tf_data) && !DeleteTFData(tf_data)))
            {
                return false;
            }
            // Next the ME-group and AL-group lists are cancelled, whichever are present. When both
            // are present, && stops after a failed ME-group cancel and leaves the AL-group list
            // untouched.
            if (!string.IsNullOrEmpty(me_ne_data) && !string.IsNullOrEmpty(al_ps_data))
            {
                if (DeleteMeNeData(me_ne_data) && DeleteAlPsOeData(al_ps_data))
                {
                    return true; 
                }
            }
            else if(string.IsNullOrEmpty(me_ne_data) && !string.IsNullOrEmpty(al_ps_data))
            {
                if (DeleteAlPsOeData(al_ps_data))
                {
                    return true;
                }
            }
            else if (!string.IsNullOrEmpty(me_ne_data) && string.IsNullOrEmpty(al_ps_data))
            {
                if (DeleteMeNeData(me_ne_data))
                {
                    return true;
                }
            }
            // Reached when an ME or AL cancel failed or neither list was given. It returns true
            // only if both of those lists were empty and at least one of the other four was
            // present, and by this point that list has already been cancelled successfully. Six
            // empty inputs give false.
            return string.IsNullOrEmpty(me_ne_data + al_ps_data) && !string.IsNullOrEmpty(hi_data + de_data + sm_data + tf_data);
        }

        /// <summary>
        /// /// MZ ME NE 3个卡单类型的数据
        /// </summary>
        /// <param name="me_ne_data"></param>
        /// <returns></returns>
        public bool DeleteMeNeData(string me_ne_data)
        {
            // Drops the final character of the list before cancelling, so the input is expected to
            // end with one separator: "a,b," becomes "a,b". An empty string would throw on
            // Substring; DeleteInvalidFectiousDataById calls this only with non-empty input. The
            // business object is built from hisDataObj alone, not from this instance's transfer.
            ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL objMedicalNurseEventBLL = new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            return objMedicalNurseEventBLL.CancelMedicalAdverseEventData(me_ne_data.Substring(0, me_ne_data.Length - 1));
        }

        /// <summary>
        /// /// PSZ AL PE 3个卡单类型的数据
        /// </summary>
        /// <param name="al_ps_data"></param>
        /// <returns></returns>
        public bool DeleteAlPsOeData(string al_ps_data)
        {
            // Same trailing-character trim as DeleteMeNeData, then DeleteList on the AL-group
            // business object.
            ZYBLL.ALogisticsAdverse.ALogisticsAdverseBLL objALogisticsAdverseBLL = new ZYBLL.ALogisticsAdverse.ALogisticsAdverseBLL(hisDataObj);
            return objALogisticsAdverseBLL.DeleteList(al_ps_data.Substring(0, al_ps_data.Length - 1));
        }

        /// <summary>
        /// HIZ HI 数据集
        /// </summary>
        /// <param name="hi_data"></param>
        /// <returns></returns>
        public bool DeleteHIData(string hi_data)
        {
            // Trims the last character and hands the rest to the infection business object's
            // DeleteList.
            ZYBLL.HospitaInfection.HospitaInfectionBLL objHospitaInfectionBLL = new ZYBLL.HospitaInfection.HospitaInfectionBLL(hisDataObj);
            return objHospitaInfectionBLL.DeleteList(hi_data.Substring(0, hi_data.Length - 1));
        }

        /// <summary>
        /// DE 数据集
        /// </summary>
        /// <param name="de_data"></param>
        /// <returns></returns>
        public bool DeleteDEData(string de_data)
        {
            // Trims the last character and cancels through DrugBadActionBLL.CancelData.
            ZYBLL.DrugBadAction.DrugBadActionBLL objDrugBadActionBLL = new ZYBLL.DrugBadAction.DrugBadActionBLL(hisDataObj);
            return objDrugBadActionBLL.CancelData(de_data.Substring(0, de_data.Length - 1));
        }

        /// <summary>
        /// SM 数据集
        /// </summary>
        /// <param name="sm_data"></param>
        /// <returns></returns>
        public bool DeleteSMData(string sm_data)
        {
            // Trims the last character and cancels through SusMedInsBadEvtBLL.CancelData.
            ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL objSusMedInsBadEvtBLL = new ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL(hisDataObj);
            return objSusMedInsBadEvtBLL.CancelData(sm_data.Substring(0, sm_data.Length - 1));
        }

        /// <summary>
        /// TF 数据集
        /// </summary>
        /// <param name="tf_data"></param>
        /// <returns></returns>
        public bool DeleteTFData(string tf_data)
        {
            // Trims the last character and cancels through the transfusion business object.
            ZYBLL.AdverseTransfusionReacte.AdverseTransfusionReacteBLL objAdverseTransfusionReacteBLL = new ZYBLL.AdverseTransfusionReacte.AdverseTransfusionReacteBLL(hisDataObj);
            return objAdverseTransfusionReacteBLL.CancelAdverseTransfusionReacteData(tf_data.Substring(0, tf_data.Length - 1));
        }
        #endregion

        /// <summary>
        /// 一般不良事件统计查询
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <param name="dutyDeptId"></param>
        /// <param name="IsFinishOntime"></param>
        /// <param name="headDeptId"></param>
        /// <returns></returns>
        public DataSet SelectMedicalAdvenseEventData(string strSqlT, string EventTypeKindOther, string dutyDeptId, string newadd, string IsFinishOntime, string headDeptId)
        {
            // Forwards all six filter arguments to the DAL in the same order.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectMedicalAdvenseEventData(strSqlT, EventTypeKindOther, dutyDeptId, newadd, IsFinishOntime, headDeptId);
        }
        /// <summary>
        /// 一般不良事件统计（病例讨论查询语句）
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <param name="EventTypeKindOther"></param>
        /// <returns></returns>
        public DataSet SelectMedicalAdvenseEventCaseData(string strSqlT, string EventTypeKindOther, string EventCaseReason)
        {
            // Forwards the three filter arguments unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectMedicalAdvenseEventCaseData(strSqlT, EventTypeKindOther, EventCaseReason);
        }

        /// <summary>
        /// 护理不良事件统计查询
        /// </summary>
        /// <param name="strSqlQ"></param>
        /// <param name="dutyDeptId"></param>
        /// <param name="IsFinishOntime"></param>
        /// <param name="headDeptId"></param>
        /// <returns></returns>
        public DataSet SelectPublicAdvenseEventData(string strSqlQ, string dutyDeptId, string IsFinishOntime, string headDeptId)
        {
            // Forwards the four arguments unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SelectPublicAdvenseEventData(strSqlQ, dutyDeptId, IsFinishOntime, headDeptId);
        }

        /// <summary>
        /// 取得涉事人员最新时间的数据
        /// </summary>
        /// <param name="strSql_l"></param>
        /// <returns></returns>
        public DataTable GetLitigantPersonData(string strSql_l)
        {
            // Returns the DAL's table for the given SQL text.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetLitigantPersonData(strSql_l);
        }

        /// <summary>
        /// 事件涉及人员的数据
        /// </summary>
        /// <param name="strSql_l"></param>
        /// <returns></returns>
        public DataSet GetEventPatStatusData(string strSql_l)
        {
            // Returns the DAL's data set for the given SQL text.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetEventPatStatusData(strSql_l);
        }

        /// <summary>
        /// Returns the DAL's string for the given system id unchanged.
        /// </summary>
        public string GetAllUserSysId(string UserSysId)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetAllUserSysId(UserSysId);
        }

        /// <summary>
        /// 得到涉事人员所在科室的分管领导
        /// </summary>
        /// <param name="UserCode"></param>
        /// <returns></returns>
        public string GetDeptMaoppingHarm(string UserCode)
        {
            // Returns the DAL's string for the user code unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetDeptMaoppingHarm(UserCode);
        }

        /// <summary>
        /// Passes the card number and the two parallel name and id arrays, as strings, to the DAL.
        /// </summary>
        public bool UpdateDutyDeptMentByCardNo(string actionCustomerCardNo, string dept_name_array, string dept_id_array)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.UpdateDutyDeptMentByCardNo(actionCustomerCardNo, dept_name_array, dept_id_array);
        }


        /// <summary>
        /// 通过旧的被补充情形的卡单号获取该卡单的处理结果结果（目前是只有相关内容待补充中的。没加保密事件材料不合格的）
        /// </summary>
        /// <param name="new_card_no"></param>
        /// <param name="old_car_no"></param>
        /// <returns></returns>
        public decimal GetNewReportCardStatusByOldCardNo(string new_card_no, string old_car_no)
        {
            // Takes the prefix from the old card number, not the new one, and passes it to the DAL
            // together with both numbers.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            string cart_no_english = GetCardNoToGetEnglishName(old_car_no);
            return dal.GetNewReportCardStatusByOldCardNo(new_card_no, old_car_no, cart_no_english);
        }

        /// <summary>
        /// /// 根据新卡单号的流程记录修改该卡单的处理结果结果（目前是只有相关内容待补充中的。没加保密事件材料不合格的）
        /// </summary>
        /// <param name="new_card_no"></param>
        /// <param name="old_car_no"></param>
        /// <param name="card_english_name"></param>
        /// <returns></returns>
        public bool UpdateOldReportProcessDataByNewCardNo(string new_card_no, string old_car_no, string card_english_name)
        {
            // The caller supplies the card type name itself; unlike the method above, no prefix is
            // derived here.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.UpdateOldReportProcessDataByNewCardNo(new_card_no, old_car_no, card_english_name);
        }
        /// <summary>
        /// Keeps every ASCII letter of the input in its original order and drops everything else,
        /// so ME000123 gives ME and a1b2 gives ab. Letters are kept wherever they appear and case
        /// is preserved. The result matches the uppercase labels used across this class only when
        /// the card number's letters are uppercase. A null input throws on ToCharArray.
        /// </summary>
        public string GetCardNoToGetEnglishName(string str)
        {   
            char[] chars = str.ToCharArray();
             StringBuilder sb = new StringBuilder();
           foreach (char c in chars)
           {
               if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
               {
                   sb.Append(c);
               }
           }
           return sb.ToString();
        }

        /// <summary>
        /// 查询上次的流程数据
        /// </summary>
        /// <param name="cardno">卡单编号</param>
        /// <returns></returns>
        public DataTable FindLastData(string cardno)
        {
            // Returns the DAL's table of the card's previous log data.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.FindLastData(cardno);
        }

        /// <summary>
        /// 发送数据给质控平台
        /// </summary>
        /// <param name="userSysId"></param>
        /// <param name="userName"></param>
        /// <param name="userId"></param>
        /// <param name="userTitle"></param>
        /// <param name="patName"></param>
        /// <param name="patSex"></param>
        /// <param name="patAge"></param>
        /// <param name="outPatId"></param>
        /// <param name="patInHosId"></param>
        /// <param name="patInHosCode"></param>
        /// <param name="outCardNo"></param>
        public void SendMessageToZK(string userSysId, string userName, string userId, string userTitle, string patName, string patSex, string patAge, string outPatId, string patInHosId, string patInHosCode, string outCardNo, string type, string comPlaintsList)
        {
            // Sends one record to the quality-control web service. Patient sex codes 1 and 2
            // become 男 and 女; any other value is sent unchanged. There is no try block, so a
            // failing call throws to the caller.
            if (patSex == "1")
            {
                patSex = "男";
            }
            else if (patSex == "2")
            {
                patSex = "女";
            }

            string resultcontent = "";
            string msgcode = "";
            string msgtype;
            string msgbody;
            // type picks the message code: DE gives YPBLFY01, DEE gives YPBLFY02, MEE gives
            // BLSJ02, and anything else gives BLSJ01. msgtype is "0" and the body is built the
            // same way in all four branches.
            if (type == "DE")
            {
                msgcode = "YPBLFY01";
                msgtype = "0";
                msgbody = "{\"patName\":\"" + patName + "\",\"patSex\":\"" + patSex + "\",\"patAge\":\"" + patAge + "\",\"outPatId\":\"" + outPatId + "\",\"patInHosId\":\"" + patInHosId + "\",\"patInHosCode\":\"" + patInHosCode + "\",\"outCardNo\":\"" + outCardNo + "\"}";
            }
            else if (type == "DEE")
            {
                msgcode = "YPBLFY02";
                msgtype = "0";
                msgbody = "{\"patName\":\"" + patName + "\",\"patSex\":\"" + patSex + "\",\"patAge\":\"" + patAge + "\",\"outPatId\":\"" + outPatId + "\",\"patInHosId\":\"" + patInHosId + "\",\"patInHosCode\":\"" + patInHosCode + "\",\"outCardNo\":\"" + outCardNo + "\"}";
            }
            else if (type == "MEE")
            {
                msgcode = "BLSJ02";
                msgtype = "0";
                msgbody = "{\"patName\":\"" + patName + "\",\"patSex\":\"" + patSex + "\",\"patAge\":\"" + patAge + "\",\"outPatId\":\"" + outPatId + "\",\"patInHosId\":\"" + patInHosId + "\",\"patInHosCode\":\"" + patInHosCode + "\",\"outCardNo\":\"" + outCardNo + "\"}";
            }
            else
            {
                msgcode = "BLSJ01";
                msgtype = "0";
                msgbody = "{\"patName\":\"" + patName + "\",\"patSex\":\"" + patSex + "\",\"patAge\":\"" + patAge + "\",\"outPatId\":\"" + outPatId + "\",\"patInHosId\":\"" + patInHosId + "\",\"patInHosCode\":\"" + patInHosCode + "\",\"outCardNo\":\"" + outCardNo + "\"}";
            }
            string msgreceiver;
            string msgversion;
            string msgseq_nbr;
            // The receiver is a second JSON object holding the user's system id, name, id and
            // title, concatenated as given.
            msgreceiver = "{\"userSysId\":\"" + userSysId + "\",\"userName\":\"" + userName + "\",\"userId\":\"" + userId + "\",\"userTitle\":\"" + userTitle + "\"}";
            msgversion = "1.0.2";
            // The sequence slot carries comPlaintsList as given, and the version is fixed at
            // 1.0.2.
            msgseq_nbr = comPlaintsList;

            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            // The address comes from the DZKJKurl config node and goes to the proxy without a
            // check, unlike the YX senders, which return early on an empty address.
            string Url = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "DZKJKurl");
            string methodName = "wsTest"; //方法名称
            TPSVService.WebServiceProxy webserviceJK = new TPSVService.WebServiceProxy(Url, methodName);
            // The six arguments are positional: code, body, type, receiver, version, sequence.
            string[] parameterArrayJK = new string[6];
            parameterArrayJK[0] = msgcode;
            parameterArrayJK[1] = msgbody;
            parameterArrayJK[2] = msgtype;
            parameterArrayJK[3] = msgreceiver;
            parameterArrayJK[4] = msgversion;
            parameterArrayJK[5] = msgseq_nbr;
            // The reply is cast to string. A reply of another type throws InvalidCastException,
            // which also reaches the caller.
            resultcontent = (string)webserviceJK.ExecuteQuery("LinkQualityControl", parameterArrayJK);
        }

        /// <summary>
        /// 更新学查典型
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="flag"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool UpdateClassicCases(string strWhere, string flag, string ID)
        {
            // Forwards the filter, flag and id to the DAL unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.UpdateClassicCases(strWhere, flag, ID);
        }

        /// <summary>
        /// 更新重点追踪的数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="flag"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool UpdateTrackEvent(string strWhere, string flag, string ID)
        {
            // Forwards the filter, flag and id to the DAL unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.UpdateTrackEvent(strWhere, flag, ID);
        }

        /// <summary>
        /// 搜索学查典型列表
        /// </summary>
        /// <param name="text_begin_date"></param>
        /// <param name="text_end_date"></param>
        /// <param name="deptName"></param>
        /// <returns></returns>
        public DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType, string ClassOrTrack)
        {
            // Five-argument overload, which passes ClassOrTrack on to the DAL.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SearchClassicCasesList(text_begin_date, text_end_date, deptName, cardType, ClassOrTrack);
        }

        /// <summary>
        /// 通过消息平台发消息给医务处
        /// </summary>
        /// <param name="userSysId"></param>
        /// <param name="reporter"></param>
        /// <param name="patInHosId"></param>
        /// <param name="reporterDeptName"></param>
        /// <param name="reporterDeptId"></param>
        /// <param name="dtt"></param>
        /// <param name="oneandTwoMessage"></param>
        /// <returns></returns>
        public string SendMessageToYX(string userSysId, string reporter, string patInHosId, string reporterDeptName, string reporterDeptId, DataSet dtt, string oneandTwoMessage)
        {
            // Posts one SaveMessage request per department row in dtt.Tables[0] to the message
            // platform at YXJKurl, with the reporter as operator. Returns "1" when no address is
            // configured. Otherwise it returns the IsSucc of the last reply parsed, or "0" when
            // none was parsed.
            string Result = "";
            string StrResult = "";
            string patCode = "";
            string methodName = "wsTest"; //方法名称
            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            try
            {
                //消息平台地址
                string Url = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "YXJKurl");
                // An unset address returns "1" before any request is made.
                if (Url == "" || Url == null)
                {
                    return "1";
                }
                // A new proxy and payload are built for each row. An exception in any row ends the
                // loop, so later departments get no message.
                for (int j = 0; j < dtt.Tables[0].Rows.Count; j++)
                {
                    string[] parameterArray = new string[1];
                    TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(Url, methodName);
                    // The request JSON is concatenated by hand. Receiver id and name are blank, so
                    // addressing is by department only, and structImgUrl goes out empty.
                    parameterArray[0] = "{\"RequestType\": \"160014\",";
                    parameterArray[0] += "\"RequestParam\":[{\"recieverId\":\"\"";
                    parameterArray[0] += ",\"recieverName\":\"\"";
                    parameterArray[0] += ",\"dataSourceId\":\"160014001\"";
                    parameterArray[0] += ",\"dataSourceType\":\"160014\"";
                    // DEPT_CODE and DEPT_NAME must exist in dtt's first table. A missing column
                    // throws and stops the loop.
                    parameterArray[0] += ",\"recieveDeptId\":\"" + dtt.Tables[0].Rows[j]["DEPT_CODE"].ToString() + "\"";
                    parameterArray[0] += ",\"reieveDeptName\":\"" + dtt.Tables[0].Rows[j]["DEPT_NAME"].ToString() + "\"";
                    parameterArray[0] += ",\"patInHosId\":\"" + patInHosId + "\"";
                    // The content is reporterDeptName followed directly by oneandTwoMessage, with
                    // no separator.
                    parameterArray[0] += ",\"messageContent\":\"" + reporterDeptName + oneandTwoMessage + "\"";
                    parameterArray[0] += ",\"isAttachment\":\"0\"";
                    parameterArray[0] += ",\"messageTitle\":\"不良事件消息\"";
                    parameterArray[0] += ",\"operatorId\":\"" + userSysId + "\"";
                    parameterArray[0] += ",\"operatorName\":\"" + reporter + "\"";
                    parameterArray[0] += ",\"operatorDeptId\":\"" + reporterDeptId + "\"";
                    parameterArray[0] += ",\"operatorDeptName\":\"" + reporterDeptName + "\"";
                    parameterArray[0] += ",\"extendId\":\"-1\"";
                    parameterArray[0] += ",\"structImgUrl\":\"" + patCode + "\"}]}";

                    // Each reply must be JSON with an IsSucc property. A reply that is not JSON
                    // throws in JObject.Parse and is logged below.
                    Result = (string)webservice.ExecuteQuery("SaveMessage", parameterArray);
                    JObject jo = JObject.Parse(Result);
                    StrResult = (string)jo["IsSucc"];

                }
            }
            catch (Exception ex)
            {
                // Failures are logged through ErrorLog under the name GetMobileebService and not
                // rethrown.
                ErrorLog.AddErrorLog("GetMobileebService", ex, this.GetType().FullName);
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }
            return StrResult;
        }


        /// <summary>
        /// 通过消息平台发消息给医务处
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cardId"></param>
        public void sendYxToMessage(DATA_PROCESSING_LOG model, int cardId)
        {

            // Follows SendMessage's branch order but posts to the message platform instead of the
            // message table. The reporter from the card is the receiver and the processor is the
            // operator. The 通过并提交 branch is the exception: it addresses the quality-control office
            // department. Platform errors are swallowed per send, while an error reading the card
            // or looking up users rolls back transfer.
            string messageContents = "";
            string ReportDeptId = "";
            string ReportDeptName = "";
            string ReportUserSysId = "";
            string ConductorUesrSysId = "";
            string ConductorDeptId = "";
            string ConductorDeptName = "";
            string ConductorUserName = "";
            string Report = "";

            try
            {
                // The card row must exist. An empty lookup throws into the outer catch, which
                // rolls back the transaction.
                string card_no_english = GetCardNoToGetEnglishName(model.CARD_NO.ToString());
                //获取上报科室及人员的信息
                DataRow drCardInfo = GetCardDataByCardId(model.CARD_NO, card_no_english).Tables[0].Rows[0];
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                //录入人科室及ID
                messageRecord.SourceUser = model.PROCESSE_USER_ID;
                messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                // HI and OIE cards get no platform message.
                if (card_no_english != "HI" && card_no_english != "OIE")
                {
                    // Return branch: the receiver's department, name and system id come from the
                    // card row.
                    if (model.FIRST_TRIAL_RESULT == "补充拟制" || model.FIRST_TRIAL_RESULT == "退回修改")
                    {
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                break;
                            // FEN, CS and DER send a blank receiver id and name, so only the
                            // reporting department is addressed.
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = "";
                                Report = "";
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "OIE":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageContents = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，被退回";
                                ReportDeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DAPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "DE":
                                messageContents = drCardInfo["DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER_NAME"].ToString();
                                break;
                           
                            case "TF":
                                messageContents = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["CLINICAL_REPORTER"].ToString();
                                break;
                            default:
                                break;
                        }
                        
                        // isWork holds the trimmed processor id and is sent as the operator id.
                        // deptId, deptName and reader come from the processor's HIS record when it
                        // exists, and go out empty otherwise.
                        string isWork = "";
                        string deptId = "";
                        string deptName = "";
                        string reader = "";
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            isWork = model.PROCESSE_USER_ID.Trim();
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                deptId = dr["DEPT_ID"].ToString();
                                deptName = dr["DEPT_NAME"].ToString();
                                reader = dr["UESR_NAME"].ToString();
                            }
                        }
                        // The send has its own empty catch. A platform failure neither rolls back
                        // the transaction nor reaches the caller.
                        try
                        {
                            string resultSendMessage = InsertsendYxToMessage(messageContents, ReportDeptId, ReportDeptName, ReportUserSysId, isWork, deptId, deptName, reader, Report);
                        }
                        catch
                        {

                        }
                    }
                    else if (model.FIRST_TRIAL_RESULT == "相关部门处理" || model.FIRST_TRIAL_RESULT == "责任部门处理" || model.FIRST_TRIAL_RESULT == "责任科室处理" || model.RETRIAL_RESULT == "继续整改")
                    {
                        // Assignment branch. The text names HEAD_PROCESSE_DEPTMENT as the handler,
                        // but the receiver is still the reporter read from the card.
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，分配给"
                                                         + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                // FEN, CS and DER get the 被退回 text and a department-only receiver
                                // in this branch too.
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = "";
                                Report = "";
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，分配给"
                                                              + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "OIE":
                                messageContents = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，分配给"
                                                              + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageContents = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，分配给"
                                                             + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DAPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                Report = drCardInfo["REPORTER_AUTOGRAPH"].ToString();
                                break;
                            case "DE":
                                messageContents = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "," + "分配给" + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER_NAME"].ToString();
                                break;
                           
                            case "TF":
                                messageContents = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "，分配给"
                                                               + model.HEAD_PROCESSE_DEPTMENT + "处理";
                                ReportDeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["CLINICAL_REPORTER"].ToString();
                                break;
                            default:
                                break;

                        }
                        string isWork = "";
                        string deptId = "";
                        string deptName = "";
                        string reader = "";
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            isWork = model.PROCESSE_USER_ID.Trim();
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                deptId = dr["DEPT_ID"].ToString();
                                deptName = dr["DEPT_NAME"].ToString();
                                reader = dr["UESR_NAME"].ToString();
                            }
                        }
                        try
                        {
                            string resultSendMessage = InsertsendYxToMessage(messageContents, ReportDeptId, ReportDeptName, ReportUserSysId, isWork, deptId, deptName, reader, Report);
                        }
                        catch
                        {

                        }
                    }
                    else if (model.FIRST_TRIAL_RESULT == "非不良事件关闭" || model.FIRST_TRIAL_RESULT == "非器械不良病例" || model.RETRIAL_RESULT == "非不良事件关闭")
                    {
                        // Non-adverse closure branch. For the ME group Report is not assigned, so
                        // the receiver name goes out empty.
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                break;
                            case "FEN":
                            case "CS":
                            case "DER":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，被退回";
                                ReportDeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = "";
                                Report = "";
                                break;
                            case "AL":
                            case "PS":
                            case "OE":
                                messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "OIE":
                                messageContents = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTR_NAME"].ToString();
                                break;
                            case "SM":
                                messageContents = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                                ReportDeptName = drCardInfo["REPORT_DAPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                                Report = drCardInfo["REPORTER"].ToString();
                                break;
                            case "DE":
                                messageContents = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                                Report = drCardInfo["REPORTER_NAME"].ToString();
                                break;
                           
                            case "TF":
                                messageContents = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办判定为“非不良事件”审核未通过";
                                ReportDeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                                ReportDeptName = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString();
                                ReportUserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                                Report = drCardInfo["CLINICAL_REPORTER"].ToString();
                                break;
                            default:
                                break;
                        }
                        string isWork = "";
                        string deptId = "";
                        string deptName = "";
                        string reader = "";
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            isWork = model.PROCESSE_USER_ID.Trim();
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                deptId = dr["DEPT_ID"].ToString();
                                deptName = dr["DEPT_NAME"].ToString();
                                reader = dr["UESR_NAME"].ToString();
                            }
                        }
                        try
                        {
                            string resultSendMessage = InsertsendYxToMessage(messageContents, ReportDeptId, ReportDeptName, ReportUserSysId, isWork, deptId, deptName, reader, Report);
                        }
                        catch
                        {

                        }
                    }
                    else if (model.RETRIAL_RESULT == "完成" || model.FIRST_TRIAL_RESULT == "通过并完成")
                    {
                        // Completion branch: the reporter is told the office approved the card,
                        // using the same per-type columns as the assignment branch.
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                            ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "FEN":
                        case "CS":
                        case "DER":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                            ReportDeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "AL":
                        case "PS":
                        case "OE":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，质控办审核通过";
                            ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "OIE":
                            messageContents = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，质控办审核通过";
                            ReportDeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORTR_NAME"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "SM":
                            messageContents = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                            ReportDeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DAPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "DE":
                            messageContents = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                            ReportDeptId = drCardInfo["DEPT_ID"].ToString();
                            ReportDeptName = drCardInfo["DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER_NAME"].ToString();
                            break;
                        
                        case "TF":
                            messageContents = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",质控办审核通过";
                            ReportDeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                            ReportUserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                            ReportDeptName = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString();
                            Report = drCardInfo["CLINICAL_REPORTER"].ToString();
                            break;
                        default:
                            break;
                    }
                        string isWork = "";
                        string deptId = "";
                        string deptName = "";
                        string reader = "";
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            isWork = model.PROCESSE_USER_ID.Trim();
                            DataSet dsGetSourceDeptId = dal.getHisUesrId(model.PROCESSE_USER_ID);
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                deptId = dr["DEPT_ID"].ToString();
                                deptName = dr["DEPT_NAME"].ToString();
                                reader = dr["UESR_NAME"].ToString();
                            }
                        }
                        try
                        {
                            string resultSendMessage = InsertsendYxToMessage(messageContents, ReportDeptId, ReportDeptName, ReportUserSysId, isWork, deptId, deptName, reader, Report);
                        }
                        catch
                        {

                        }
                    }
                    else if (model.FIRST_TRIAL_RESULT == "通过并提交")
                    {
                        // Submission branch for 通过并提交. The text asks the quality-control office
                        // for a second review, and the office rather than the reporter is the
                        // receiving department.
                        messageRecord.SourceUser = model.PROCESSE_USER_ID;
                        messageRecord.SourceDept = model.PROCESSE_DEPTMENT_ID;
                        switch (card_no_english)
                        {
                            case "ME":
                            case "MT":
                            case "NE":
                            case "CEE":
                            case "MDE":
                            case "CM":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，请质控办复审";
                            ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "FEN":
                        case "CS":
                        case "DER":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，请质控办复审";
                            ReportDeptId = drCardInfo["REPORT_DEPT_CODE"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORT_USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "AL":
                        case "PS":
                        case "OE":
                            messageContents = drCardInfo["REPORT_DEPT_NAME"].ToString() + "科室，上报的" + model.CARD_NAME + "事件，请质控办复审";
                            ReportDeptId = drCardInfo["REPORT_DEPT_ID"].ToString(); 
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "OIE":
                            messageContents = drCardInfo["REPORTR_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件，请质控办复审";
                            ReportDeptId = drCardInfo["REPORTR_DEPT_NAME"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORTR_NAME"].ToString();
                            Report = drCardInfo["REPORTER"].ToString();
                            break;
                        case "SM":
                            messageContents = drCardInfo["REPORT_DAPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件,请质控办复审";
                            ReportDeptId = drCardInfo["REPORT_DAPT_ID"].ToString();
                            ReportDeptName = drCardInfo["REPORT_DAPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["REPORTER_USER_ID"].ToString();
                            Report = drCardInfo["REPORTER_AUTOGRAPH"].ToString();
                            break;
                        case "DE":
                            messageContents = drCardInfo["DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + "事件,请质控办复审";
                            ReportDeptId = drCardInfo["DEPT_ID"].ToString();
                            ReportDeptName = drCardInfo["DEPT_NAME"].ToString();
                            ReportUserSysId = drCardInfo["USER_SYS_ID"].ToString();
                            Report = drCardInfo["REPORTER_NAME"].ToString();
                            break;
                        
                        case "TF":
                            messageContents = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString() + "上报的" + model.CARD_NAME + ",请质控办复审";
                            ReportDeptId = drCardInfo["CLINICAL_REPORT_DEPT_ID"].ToString();
                            ReportUserSysId = drCardInfo["CLINICAL_REPORT_USER_SYS_ID"].ToString();
                            ReportDeptName = drCardInfo["CLINICAL_REPORT_DEPT_NAME"].ToString();
                            Report = drCardInfo["CLINICAL_REPORTER"].ToString();
                            break;
                        default:
                            break;
                    }
                        string isWork = "";
                        string deptId = "";
                        string deptName = "";
                        string reader = "";
                        if (!string.IsNullOrEmpty(model.PROCESSE_USER_ID.Trim()))
                        {
                            isWork = model.PROCESSE_USER_ID.Trim();
                            // The office comes from the first row of getQualityControlOffice,
                            // taking DEPT_CODE and DEPT_NAME. The processor's HIS record is not
                            // consulted, although the processor id must still be non-blank for
                            // this lookup to run.
                            DataSet dsGetSourceDeptId = dal.getQualityControlOffice();
                            if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                            {
                                DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                                deptId = dr["DEPT_CODE"].ToString();
                                deptName = dr["DEPT_NAME"].ToString();
                            }
                        }
                        try
                        {
                            // Uses the office variant, which puts the reporter in the operator
                            // fields and the office in the receiver fields.
                            string resultSendMessage = InsertsendYxToMessageQualityControlOffice(messageContents, ReportDeptId, ReportDeptName, ReportUserSysId, isWork, deptId, deptName, Report);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {
                // Any exception outside the per-send catches rolls back transfer and is otherwise
                // swallowed.
                transfer.RollbackTran();
            }

        }


        /// <summary>
        /// 发送消息至质控办
        /// </summary>
        /// <param name="messageContents"></param>
        /// <param name="ReportDeptId"></param>
        /// <param name="ReportDeptName"></param>
        /// <param name="ReportUserSysId"></param>
        /// <param name="ConductorUesrSysId"></param>
        /// <param name="ConductorDeptId"></param>
        /// <param name="ConductorDeptName"></param>
        /// <param name="Report"></param>
        /// <returns></returns>
        public string InsertsendYxToMessageQualityControlOffice(string messageContents, string ReportDeptId, string ReportDeptName, string ReportUserSysId, string ConductorUesrSysId, string ConductorDeptId, string ConductorDeptName, string Report)
        {
            // Posts one SaveMessage request addressed to the department passed as ConductorDeptId
            // and ConductorDeptName, with the reporter as operator. Returns "1" when no address is
            // configured. Otherwise it returns the reply's IsSucc, or "0" when that is missing or
            // the call failed.
            string Result = "";
            string StrResult = "";
            string patCode = "";
            string methodName = "wsTest"; //方法名称
            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            try
            {
                //消息平台地址
                string Url = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "YXJKurl");
                if (Url == "" || Url == null)
                {
                    return "1";
                }
                string[] parameterArray = new string[1];
                TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(Url, methodName);
                parameterArray[0] = "{\"RequestType\": \"160014\",";
                parameterArray[0] += "\"RequestParam\":[{\"recieverId\":\"\"";
                parameterArray[0] += ",\"recieverName\":\"\"";
                parameterArray[0] += ",\"dataSourceId\":\"16001401\"";
                parameterArray[0] += ",\"dataSourceType\":\"160014\"";
                // The receiver is department-only: recieverId and recieverName stay blank.
                parameterArray[0] += ",\"recieveDeptId\":\"" + ConductorDeptId + "\"";
                parameterArray[0] += ",\"reieveDeptName\":\"" + ConductorDeptName + "\"";
                parameterArray[0] += ",\"patInHosId\":\"\"";
                parameterArray[0] += ",\"messageContent\":\"" + messageContents + "\"";
                parameterArray[0] += ",\"isAttachment\":\"0\"";
                parameterArray[0] += ",\"messageTitle\":\"不良事件消息\"";
                // The operator fields carry the reporter, the reverse of InsertsendYxToMessage.
                parameterArray[0] += ",\"operatorId\":\"" + ReportUserSysId + "\"";
                parameterArray[0] += ",\"operatorName\":\"" + Report + "\"";
                parameterArray[0] += ",\"operatorDeptId\":\"" + ReportDeptId + "\"";
                parameterArray[0] += ",\"operatorDeptName\":\"" + ReportDeptName + "\"";
                parameterArray[0] += ",\"extendId\":\"-1\"";
                // StrResult is still empty when the payload is built, so structImgUrl is sent as
                // an empty string.
                parameterArray[0] += ",\"structImgUrl\":\"" + StrResult + "\"}]}";

                Result = (string)webservice.ExecuteQuery("SaveMessage", parameterArray);
                // The reply must parse as JSON. A missing IsSucc property casts to null, which is
                // turned into "0" below.
                JObject jo = JObject.Parse(Result);
                StrResult = (string)jo["IsSucc"];
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("GetMobileebService", ex, this.GetType().FullName);
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }

            return StrResult;
        }

        /// <summary>
        /// 发送消息至消息平台用户
        /// </summary>
        /// <param name="messageContents"></param>
        /// <param name="ReportDeptId"></param>
        /// <param name="ReportDeptName"></param>
        /// <param name="ReportUserSysId"></param>
        /// <param name="ConductorUesrSysId"></param>
        /// <param name="ConductorDeptId"></param>
        /// <param name="ConductorDeptName"></param>
        /// <param name="ConductorUserName"></param>
        /// <param name="Report"></param>
        /// <returns></returns>
        public string InsertsendYxToMessage(string messageContents, string ReportDeptId, string ReportDeptName, string ReportUserSysId, string ConductorUesrSysId, string ConductorDeptId, string ConductorDeptName, string ConductorUserName, string Report)
        {
            // Posts one SaveMessage request that names the reporter as receiver by id, name and
            // department, and the processor as operator. The key names, including recieverId and
            // reieveDeptName, are spelled the same way in every sender in this class.
            string Result = "";
            string StrResult = "";
            string patCode = "";
            string methodName = "wsTest"; //方法名称
            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            try
            {
                //消息平台地址
                string Url = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "YXJKurl");
                if (Url == "" || Url == null)
                {
                    return "1";
                }
                string[] parameterArray = new string[1];
                TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(Url, methodName);
                parameterArray[0] = "{\"RequestType\": \"160014\",";
                // recieverId and recieverName carry the reporter's system id and name. A blank
                // ReportUserSysId, as for FEN, CS and DER, leaves only department addressing.
                parameterArray[0] += "\"RequestParam\":[{\"recieverId\":\"" + ReportUserSysId + "\"";
                parameterArray[0] += ",\"recieverName\":\"" + Report + "\"";
                parameterArray[0] += ",\"dataSourceId\":\"16001401\"";
                parameterArray[0] += ",\"dataSourceType\":\"160014\"";
                parameterArray[0] += ",\"recieveDeptId\":\"" + ReportDeptId + "\"";
                parameterArray[0] += ",\"reieveDeptName\":\"" + ReportDeptName + "\"";
                parameterArray[0] += ",\"patInHosId\":\"\"";
                parameterArray[0] += ",\"messageContent\":\"" + messageContents + "\"";
                parameterArray[0] += ",\"isAttachment\":\"0\"";
                parameterArray[0] += ",\"messageTitle\":\"不良事件消息\"";
                // The operator fields come from the processor lookup done by sendYxToMessage, and
                // are empty when that lookup found nothing.
                parameterArray[0] += ",\"operatorId\":\"" + ConductorUesrSysId + "\"";
                parameterArray[0] += ",\"operatorName\":\"" + ConductorUserName + "\"";
                parameterArray[0] += ",\"operatorDeptId\":\"" + ConductorDeptId + "\"";
                parameterArray[0] += ",\"operatorDeptName\":\"" + ConductorDeptName + "\"";
                parameterArray[0] += ",\"extendId\":\"-1\"";
                parameterArray[0] += ",\"structImgUrl\":\"" + StrResult + "\"}]}";

                Result = (string)webservice.ExecuteQuery("SaveMessage", parameterArray);
                JObject jo = JObject.Parse(Result);
                StrResult = (string)jo["IsSucc"];
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("GetMobileebService", ex, this.GetType().FullName);
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }
            return StrResult;
        }


        /// <summary>
        /// 病例上报时候，发送消息至消息平台用户
        /// </summary>
        /// <param name="userSysId"></param>
        /// <param name="reporter"></param>
        /// <param name="patInHosId"></param>
        /// <param name="reporterDeptName"></param>
        /// <param name="reporterDeptId"></param>
        /// <param name="deptName"></param>
        /// <param name="deptCode"></param>
        /// <param name="oneandTwoMessage"></param>
        public string SendMessageToTwoYX(string userSysId, string reporter, string patInHosId, string reporterDeptName, string reporterDeptId, string deptName, string deptCode, string oneandTwoMessage)
        {
            // Single-request form of SendMessageToYX: one receiving department, the reporter as
            // operator. Returns "1" when no address is configured, otherwise IsSucc or "0".
            string Result = "";
            string StrResult = "";
            string patCode = "";
            string methodName = "wsTest"; //方法名称
            ConfigPageBLL objConfigPageBll = new ConfigPageBLL(hisDataObj);
            try
            {
                //消息平台地址
                string Url = objConfigPageBll.ConfigXmlSelectNode("BasisConfig", "YXJKurl");
                if (Url == "" || Url == null)
                {
                    return "1";
                }
                string[] parameterArray = new string[1];
                TPSVService.WebServiceProxy webservice = new TPSVService.WebServiceProxy(Url, methodName);
                parameterArray[0] = "{\"RequestType\": \"160014\",";
                parameterArray[0] += "\"RequestParam\":[{\"recieverId\":\"\"";
                parameterArray[0] += ",\"recieverName\":\"\"";
                parameterArray[0] += ",\"dataSourceId\":\"16001401\"";
                parameterArray[0] += ",\"dataSourceType\":\"160014\"";
                // The receiving department is deptCode and deptName, with blank receiver id and
                // name.
                parameterArray[0] += ",\"recieveDeptId\":\"" + deptCode + "\"";
                parameterArray[0] += ",\"reieveDeptName\":\"" + deptName + "\"";
                parameterArray[0] += ",\"patInHosId\":\"\"";
                // For reporterDeptName X and oneandTwoMessage Y the content is XY.
                parameterArray[0] += ",\"messageContent\":\"" + reporterDeptName + oneandTwoMessage + "\"";
                parameterArray[0] += ",\"isAttachment\":\"0\"";
                parameterArray[0] += ",\"messageTitle\":\"不良事件消息\"";
                parameterArray[0] += ",\"operatorId\":\"" + userSysId + "\"";
                parameterArray[0] += ",\"operatorName\":\"" + reporter + "\"";
                parameterArray[0] += ",\"operatorDeptId\":\"" + reporterDeptId + "\"";
                parameterArray[0] += ",\"operatorDeptName\":\"" + reporterDeptName + "\"";
                parameterArray[0] += ",\"extendId\":\"-1\"";
                parameterArray[0] += ",\"structImgUrl\":\"" + StrResult + "\"}]}";

                Result = (string)webservice.ExecuteQuery("SaveMessage", parameterArray);
                JObject jo = JObject.Parse(Result);
                StrResult = (string)jo["IsSucc"];
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("GetMobileebService", ex, this.GetType().FullName);
            }
            if (StrResult == "" || StrResult == null)
            {
                StrResult = "0";
            }
            return StrResult;
        }
        /// <summary>
        /// 取得学查典型病例的科室讨论记录
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public DataSet SearchClassicCasesDiscussTheRecordList(string cardNo, string cardType)
        {
            // Returns the DAL's discussion records for the card and type unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SearchClassicCasesDiscussTheRecordList(cardNo, cardType);
        }


        /// <summary>
        /// 取消选定的科室讨论的病例
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public bool CancelClassic(string cardNo,string cardType)
        {
            // Returns the DAL's result for cancelling the card's discussion selection.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.CancelClassic(cardNo, cardType);
        }

        /// <summary>
        /// 发送消息 科室上报情况
        /// </summary>
        /// <param name="deptName"></param>
        /// <param name="cardId"></param>
        /// <returns></returns>

        public bool SendMessageContent(string deptName, string countb, string count, string MessageContent, string hidLoginUserDeptId, string hidLoginUserSysId, out int cardId)
        {
            // Inserts a weekly reporting-trend notice for one department, found by name, and
            // returns the new id in cardId. SourceUser is the logged-in user's system id.
            // SourceDept is the logged-in department, replaced by that user's HIS department when
            // found.
            bool result = false;
            cardId = 0;

            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                messageRecord.MessageClassId = 80003;
                messageRecord.MessageTitle = "科室上报趋势消息";
                messageRecord.MessageContentIdVarchar = "";
                messageRecord.MessageStatus = "1";
                messageRecord.MessageToType = 10;
                messageRecord.CreateTime = DateTime.Now;
                messageRecord.ReadTime = DateTime.Now;
                messageRecord.Reader = "";
                messageRecord.SourceUser = hidLoginUserSysId;
                messageRecord.SourceDept = hidLoginUserDeptId;
                // For deptName X, countb 3, count 5 and MessageContent M the text is
                // 不良事件上报趋势：贵科室(X)本周上报3例,上周上报5例。   消息推送:M, spaces included.
                messageRecord.MessageContent = "不良事件上报趋势：贵科室(" + deptName + ")本周上报" + countb + "例,上周上报" + count + "例。   消息推送:" + MessageContent;
                if (!string.IsNullOrEmpty(deptName))
                {
                    // The receiving DeptId is looked up by department name. An unknown or empty
                    // name leaves it as the record's initial value, and the row is still inserted.
                    DataSet dsGetSourceDeptId = dal.GetDeptId(deptName);
                    if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                        messageRecord.DeptId =dr["DEPT_ID"].ToString();
                    }
                }
                messageRecord.UserSysId = "";
                messageRecord.USER_ID = "";
                if (!string.IsNullOrEmpty(messageRecord.UserSysId.Trim()))
                {
                    DataSet ds = dal.getHisUesrId(messageRecord.UserSysId);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        messageRecord.USER_ID = dr["USER_ID"].ToString();
                        messageRecord.DeptId = dr["DEPT_ID"].ToString();
                        messageRecord.Reader = dr["UESR_NAME"].ToString();
                    }
                }
                MessageContent = messageRecord.MessageContent;

                // hidLoginUserSysId is checked with IsNullOrEmpty only, so a whitespace-only id
                // still triggers the HIS lookup.
                if (!string.IsNullOrEmpty(hidLoginUserSysId))
                {
                    DataSet dsGetSourceDeptId = dal.getHisUesrId(hidLoginUserSysId);
                    if (dsGetSourceDeptId.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsGetSourceDeptId.Tables[0].Rows[0];
                        messageRecord.SourceDept = dr["DEPT_ID"].ToString();
                    }
                }
                result = dal.InsertMessageRecord(messageRecord, ref cardId);
            }
            catch (Exception ex)
            {
                // Any exception rolls back transfer and returns false.
                transfer.RollbackTran();
            }
            return result;
        }

        
        /// <summary>
        /// 得到科室的正职领导
        /// </summary>
        /// <param name="UserCode"></param>
        /// <returns></returns>
        public string GetDeptChargeHarm(string UserCode)
        {
            // Returns the DAL's string for the user code unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetDeptChargeHarm(UserCode);
        }

        /// <summary>
        /// 科室上报趋势发送消息至消息中心，同时发送至用户
        /// </summary>
        /// <param name="SendDeptName">发送人科室</param>
        /// <param name="SendDeptId">发送人科室ID</param>
        /// <param name="Sender">发送人</param>
        /// <param name="ReceiveDeptName">接收人科室</param>
        /// <param name="ReceiveDeptId">接收人科室ID</param>
        /// <param name="MessageNo">来源卡单编号</param>
        /// <param name="MessageContent">发送内容</param>
        /// <param name="SenderCode">发送人ID</param>
        /// <returns></returns>
        public bool SendMessageToZyares(string SendDeptName,string SendDeptId,string Sender,string ReceiveDeptName,string ReceiveDeptId,string MessageNo,string MessageContent,string SenderCode)
        {
            // Forwards all eight arguments to the DAL in the same order; the DAL does the sending.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SendMessageToZyares(SendDeptName,SendDeptId,Sender, ReceiveDeptName,ReceiveDeptId,MessageNo, MessageContent,SenderCode);
        }

        /// <summary>
        /// 科室上报趋势发送消息至消息中心，同时发送至用户查询消息的ID
        /// </summary>
        /// <param name="messageNo"></param>
        /// <returns></returns>
        public DataSet selectMessageRecord(string messageNo)
        {
            // Returns the DAL's message rows for the message number.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.selectMessageRecord(messageNo);
        }

        /// <summary>
        /// Returns the DAL's pending messages for the user code unchanged.
        /// </summary>
        public DataSet GetMyPendingMessage(string UserCode)
        {
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetMyPendingMessage(UserCode);
        }

        /// <summary>
        /// 查询消息列表
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet SearchMessageList(string strSql)
        {
            // The SQL text goes to the DAL as given.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SearchMessageList(strSql);
        }

        /// <summary>
        /// 取消消息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public bool CancelMessageData(string cardNo)
        {
            // Returns the DAL's cancel result for the card number.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.CancelMessageData(cardNo);
        }


        /// <summary>
        /// 药品不良反应上报提醒发送
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="cardId"></param>
        /// <param name="MessageContent"></param>
        /// <returns></returns>
        public bool SendDrug(string strId, out int cardId, out string MessageContent)
        {
            // Inserts a fixed drug-reaction reminder for the department strId, with no source user
            // or department. Returns the new id in cardId, and false on failure. Unlike the other
            // senders, it swallows exceptions without rolling back transfer. MessageContent stays
            // empty.
            bool result = false;
            cardId = 0;

            MessageContent = "";
            try
            {
                ZYHISDAL.COMM.IMessageRecordDAL dal = GetDALInstance<ZYHISDAL.COMM.IMessageRecordDAL>(transfer);
                ZYHISModel.COMM.MessageRecord messageRecord = new ZYHISModel.COMM.MessageRecord();
                messageRecord.MessageClassId = 80003;
                messageRecord.MessageTitle = "药品不良反应上报提醒";
                messageRecord.MessageContentIdVarchar = "";
                messageRecord.MessageStatus = "1";
                messageRecord.MessageToType = 10;
                messageRecord.CreateTime = DateTime.Now;
                messageRecord.ReadTime = DateTime.Now;
                messageRecord.Reader = "";
                messageRecord.SourceUser = "";
                messageRecord.SourceDept = "";
                messageRecord.MessageContent = "科室药品不良反应上报数量未达标,请及时上报";
                // DeptId takes strId directly, with no HIS lookup, and UserSysId is blank, so the
                // row targets only that department.
                messageRecord.DeptId = strId;
                messageRecord.UserSysId = "";
                result = dal.InsertMessageRecord(messageRecord, ref cardId);
            }
            catch (Exception ex)
            {
            }
            return result;
        }

        /// <summary>
        /// 通过部门名字查询部门ID
        /// </summary>
        /// <param name="DeptId"></param>
        /// <returns></returns>
        public string GetDeptId(string DeptId)
        {
            // Forwards its argument to the DAL's GetDeptId and returns the string as given.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.GetDeptId(DeptId);
        }


        /// <summary>
        /// 搜索学查典型列表
        /// </summary>
        /// <param name="text_begin_date"></param>
        /// <param name="text_end_date"></param>
        /// <param name="deptName"></param>
        /// <returns></returns>
        public DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType)
        {
            // Four-argument overload without ClassOrTrack, forwarding to the matching
            // four-argument DAL method.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SearchClassicCasesList(text_begin_date, text_end_date, deptName, cardType);
        }

        /// <summary>
        /// 搜索重点追踪列表
        /// </summary>
        /// <param name="text_begin_date"></param>
        /// <param name="text_end_date"></param>
        /// <param name="deptName"></param>
        /// <returns></returns>
        public DataSet SearchTrackingList(string text_begin_date, string text_end_date, string deptName)
        {
            // Forwards the date range and department name to the DAL unchanged.
            IProcessPage dal = GetDALInstance<IProcessPage>(transfer);
            return dal.SearchTrackingList(text_begin_date, text_end_date, deptName);
        }
    }
}
