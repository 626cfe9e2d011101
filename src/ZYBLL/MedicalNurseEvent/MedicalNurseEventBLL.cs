/*
 * Holds the business logic for adverse-event report cards (medical, medical-technology, nursing,
 * medication error and medication near-miss) and for occupational-exposure cards, sitting between
 * callers and the IMedicalNurseEvent data-access object returned by GetDALInstance. Most methods
 * fetch that object and forward a single call. The add methods first build a new card id and
 * number from the current maximum and the database time. They then insert the parent row and,
 * depending on its state, a first process-log entry, then each child list keyed by the new
 * CARD_NO. The update methods replace child rows by deleting them by card number and inserting the
 * model's lists again. Every multi-step method returns false at its first failed step and skips
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using Model;
using ZYModel;
using ZYBLL.NurseTrackRemark;
using ZYBLL.ProcessPage;
using ZYUtilTools;
using ZYBLL.ConfigPage;
using ZYModel.ZYAERS;
using ZYModel.Message;

namespace ZYBLL.MedicalNurseEvent
{
    /// <summary>
    /// 医疗不良事件逻辑类
    /// </summary>
    public class MedicalNurseEventBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// Passes only hisDataObj to the base constructor; most methods below still hand the
        /// inherited transfer field to GetDALInstance, so its value in this case comes from the
        /// base class.
        /// </summary>
        public MedicalNurseEventBLL(HISDataObj hisDataObj) : base(hisDataObj) { }
        


        /// <summary>
        /// The transfer given here is passed to the base and then reused by most methods below,
        /// both for GetDALInstance and for the ProcessPageBLL built in the log-writing overloads.
        /// </summary>
        public MedicalNurseEventBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 医疗不良事件，用药错误事件，用药临界事件添加 数据 和 它的子数据
        /// </summary>
        /// <param name="model">医疗,用药错误，用药临界差错事件父数据</param>
        public bool AddMedicalAdverseEventDataAndChildDatas(MEDICAL_ADVERSE_EVENT model, string pageType, string history_card_no)
        {
            // Builds the card number and inserts the parent card. Depending on its state it then
            // writes the first process-log entry, followed by the patient-state, event-case,
            // person and track-remark rows, and for page type 8 the related-drug rows. Each row is
            // keyed by the new CARD_NO. This ProcessPageBLL gets only hisDataObj, unlike the one
            // created in AddProcessDataWhenAddCard, which also gets transfer.
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            // Track remarks are written through their own business class, built from hisDataObj
            // only.
            NurseTrackRemarkBLL trackBll = new NurseTrackRemarkBLL(hisDataObj);

            // One database timestamp drives the card number and every CREAT_DATE/CREATE_DATE set
            // below, so the parent and all children written in this call carry the same time.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            // Filled with [id, number] by the branch matching PAGE_TYPE. For any other page type
            // both entries stay null, so CARD_ID becomes 0 (Convert.ToDecimal of a null string
            // gives 0) and CARD_NO becomes null.
            string[] cardNoANDID = new string[2];
            // Prefix name of the old card during a transfer, looked up from ProcessPageBLL further
            // down.
            string reportOldCardNoEnglishName = "";
            // Each of these two ends up holding one SQL-quoted card number with a trailing comma,
            // or stays empty; both are handed to DeleteInvalidFectiousDataById.
            string update_card_no = ""; //老卡的卡号
            string update_other_card_no = ""; //其他类型老卡的卡号
            if (model.PAGE_TYPE == 1) //医疗不良事件卡
            {
                // GetMaxAndCardNo asks the DAL for the current maximum for this page type.
                // ZYComm.GetNewCardNo combines that maximum with the card type and the database
                // time. The result is read as index 0 = numeric id and index 1 = card number.
                cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.MedicalAdverseEventCard, GetMaxAndCardNo(model.PAGE_TYPE), dtNow);
            }
            else if (model.PAGE_TYPE == 11) //医技不良事件卡
            {
                cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.MedicalTechnologyAdverseEventCard, GetMaxAndCardNo(model.PAGE_TYPE), dtNow);
            }
            else if (model.PAGE_TYPE == 2) //护理不良事件卡
            {
                cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.NurseAdverseEventCard, GetMaxAndCardNo(model.PAGE_TYPE), dtNow);
            }
            else if (model.PAGE_TYPE == 8) //用药差错上报卡
            {
                cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.DrugErrorCard, GetMaxAndCardNo(model.PAGE_TYPE), dtNow);
            }
            else if (model.PAGE_TYPE == 9) //用药临界差错上报卡
            {
                cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.DrugCriticalCard, GetMaxAndCardNo(model.PAGE_TYPE), dtNow);
            }

            // Convert.ToDecimal throws FormatException if the returned id string is not numeric.
            model.CARD_ID = Convert.ToDecimal(cardNoANDID[0]);
            model.CARD_NO = cardNoANDID[1];
            // CREAT_DATE is overwritten on every call, transfers included; only LAST_UPDATE_DATE
            // is kept from the incoming model when transferring.
            model.CREAT_DATE = dtNow;
            if (pageType != "TransferCardTypeByCardNo") //转岗时创建时间不更改
            {
                model.LAST_UPDATE_DATE = dtNow;
            }


            // In a transfer the new card takes its state from the old card instead of the
            // submitted one. The process-log state check further down is skipped for transfers
            // anyway.
            if (pageType == "TransferCardTypeByCardNo") //选择转岗卡号时执行。
            {                
                model.REPORT_CARD_STATE = bll.GetNewReportCardStatusByOldCardNo(model.CARD_NO, history_card_no); //取得当前转岗的卡状态，老卡是什么状态的，新卡也是什么状态的
                // This check runs before any insert, so a refused transfer leaves the database
                // untouched by this call.
                if (model.REPORT_CARD_STATE == -99999) //如果老卡未审核则返回
                {
                    return false;
                }
            }


            //添加父数据
            if (this.AddMedicalAdverseEventData(model))
            {
                //判断状态及是否转岗页面
                if ((model.REPORT_CARD_STATE == 45 || model.REPORT_CARD_STATE == 2 || model.REPORT_CARD_STATE == 22 || model.REPORT_CARD_STATE == 43 || model.REPORT_CARD_STATE == 5) && pageType != "TransferCardTypeByCardNo")
                {
                    //记录流动日志
                    if (!(this.AddProcessDataWhenAddCard(model)))
                    {
                        // Reached when the state is one of 45, 2, 22, 43 or 5, the page is not a
                        // transfer, and the first process-log write failed. The parent row is
                        // already inserted at this point, and no child rows are attempted.
                        return false;
                    }
                }


                //添加病人状态子表数据
                foreach (MEDICAL_EVENT_PAT_STATE patState in model.EVENT_PAT_STATES)
                {
                    // Each child list is walked in order and every item is stamped with the new
                    // card number and the shared timestamp before its insert. An empty list adds
                    // nothing. The caller's objects themselves are modified.
                    patState.MEDICAL_CARD_NO = model.CARD_NO; //外键
                    patState.CREATE_DATE = dtNow;
                    if (!this.AddMedicalPatState(patState))
                    {
                        return false;
                    }
                }

                //添加事件子表数据
                foreach (MEDICAL_EVENT_CASE eventCase in model.EVENT_CASES)
                {
                    // Event cases follow the same pattern: the foreign key and CREATE_DATE are set
                    // on the item, then it is inserted; the first failure ends the whole method.
                    eventCase.MEDICAL_CARD_NO = model.CARD_NO; //外键
                    eventCase.CREATE_DATE = dtNow;
                    if (!this.AddMedicalEventCase(eventCase))
                    {
                        return false;
                    }
                }

                //添加当事人子表数据
                foreach (MEDICAL_ADVERSE_EVENT_PERSON person in model.EVENT_PERSONS)
                {
                    // Person rows are keyed and timestamped the same way before insert.
                    person.MEDICAL_CARD_NO = model.CARD_NO; //外键
                    person.CREATE_DATE = dtNow;
                    if (!this.AddMedicalPerson(person))
                    {
                        return false;
                    }
                }

                //追踪记录
                foreach (NURSE_TRACK_REMARK nurseTrackModel in model.TRACK_RECORD)
                {
                    // Track remarks use CREAT_DATE rather than CREATE_DATE and are inserted
                    // through NurseTrackRemarkBLL instead of this class's DAL.
                    nurseTrackModel.CREAT_DATE = dtNow;
                    nurseTrackModel.CARD_NO = model.CARD_NO; //外键
                    if (!trackBll.AddNurseTrackRemarkData(nurseTrackModel))
                    {
                        return false;
                    }
                }

                #region 不良临界里面的用药错误的卡的相关药品列表
                //如果是用药差错上报卡，则保存相关药品的数据
                if (model.PAGE_TYPE == 8)
                {
                    // Only page type 8 saves related drugs; each drug row gets the card number but
                    // no timestamp here.
                    foreach (ERROR_RELATED_DRUGS drugsModel in model.GET_ERROR_DRUGS_LIST)
                    {
                        drugsModel.CARD_NO = model.CARD_NO;

                        if (!this.AddErrorRelatedDrugs(drugsModel))
                        {
                            return false;
                        }
                    }
                }
                #endregion

                #region 如果是转岗操作，则给DATA_PROCESSING_LOG表中update NEW_CARD_NO旧卡号，以及update REPORT_STATE NEW_STATE
                // Old-card cleanup runs only after all of the new card's rows are written, and is
                // skipped when no old card number is given.
                if (pageType == "TransferCardTypeByCardNo" && !string.IsNullOrEmpty(history_card_no))
                {
                    // The old card's prefix name decides both how its process log is re-pointed
                    // and which of the two delete lists it goes into.
                    reportOldCardNoEnglishName = bll.GetCardNoToGetEnglishName(history_card_no);
                    // Moves the old card's process-log rows onto the new card number. A failure
                    // returns false after the new card has already been fully written.
                    if (!bll.UpdateOldReportProcessDataByNewCardNo(model.CARD_NO, history_card_no, reportOldCardNoEnglishName))
                    {
                        return false;
                    }

                    // Sorts the old card into one of two lists by its prefix name. Example:
                    // history_card_no X'1 with name ME gives update_card_no = 'X''1', with the
                    // embedded quote doubled and a trailing comma. A name outside both groups
                    // leaves both lists empty.
                    switch (reportOldCardNoEnglishName)
                    {
                        case "ME":
                        case "MT":
                        case "NE":
                        case "MDE":
                        case "CEE":
                            update_card_no = "'" + history_card_no.Replace("'", "''") + "',";
                            break;
                        case "AL":
                        case "PS":
                        case "OE":
                            update_other_card_no = "'" + history_card_no.Replace("'", "''") + "',";
                            break;
                    }

                    // Deletes the old card's data using the two lists built above; the remaining
                    // four arguments are always empty strings in this call.
                    if (!bll.DeleteInvalidFectiousDataById(update_card_no, update_other_card_no, "", "", "", ""))
                    {
                        return false;
                    }
                }
                #endregion

                // True only when the parent, every child row and, for transfers, both old-card
                // steps succeeded.
                return true;
            }


            // The parent insert failed, so no log, child or transfer step was attempted.
            return false;

        }

        /// <summary>
        /// 用药错误
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddErrorRelatedDrugs(ERROR_RELATED_DRUGS errorModel)
        {
            // Plain forward to the DAL, called once per drug row by the add and update paths, each
            // call fetching the DAL again.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.AddErrorRelatedDrugs(errorModel);
        }

        /// <summary>
        /// 医疗不良事件，用药错误事件，用药临界事件添加父数据
        /// </summary>
        /// <param name="model">医疗,用药错误，用药临界差错事件父数据</param>
        public bool AddMedicalAdverseEventData(Model.MEDICAL_ADVERSE_EVENT model)
        {
            // Inserts only the parent row; children and logs are added by
            // AddMedicalAdverseEventDataAndChildDatas.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);

            return dal.AddMedicalAdverseEventData(model);
        }

        /// <summary>
        /// 根据报表状态得到最大卡号和它的id用utiltools
        /// </summary>
        /// <param name="cardAndType">报表状态</param>
        /// <returns>最大卡号和它的id</returns>
        public string GetMaxAndCardNo(decimal? pageType)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);


            // A null pageType reaches the DAL as 0, since Convert.ToDecimal of a boxed null
            // returns 0.
            return dal.GetMaxAndCardNo(Convert.ToDecimal(pageType));
        }

        #region 获得要显示的数据
        /// <summary>
        /// 根据卡号得到不良事件实体
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <returns>地址父类</returns>
        public MEDICAL_NURSE_EVENT_ADAPTER GetAdapterMedicalAdverseEventModel(string CARD_NO)
        {
            // Loads the parent adapter by card number, then fills the patient-state, event-case
            // and person lists with three further DAL queries; track remarks and related drugs are
            // not loaded here.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);

            // This instance is replaced by the DAL result on the next line. If the DAL returns
            // null, null is returned and no child queries run.
            MEDICAL_NURSE_EVENT_ADAPTER model = new MEDICAL_NURSE_EVENT_ADAPTER();
            model = dal.GetAdapterMedicalAdverseEventModel(CARD_NO);
            if (null != model)
            {
                // Children are looked up by the CARD_NO on the returned model, not by the
                // argument.
                model.EVENT_PAT_STATES = this.GetPatStateModel(model.CARD_NO);
                model.EVENT_CASES = this.GetEventCaseModel(model.CARD_NO);
                model.EVENT_PERSONS = this.GetPersonModel(model.CARD_NO);
            }

            return model;

        }

        /// <summary>
        /// 查询医疗不良事件数据列表
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>数据列表</returns>
        public System.Data.DataSet SearchMedicalAdverseEventData(string strWhere, string OverTimeDeal)
        {
            // strWhere and OverTimeDeal pass straight through; all filtering is done by the DAL.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.SearchMedicalAdverseEventData(strWhere, OverTimeDeal);
        }

        /// <summary>
        /// 查询处理事项内容
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public System.Data.DataSet SearchDataProcessThing(string sql)
        {
            // Caller-built SQL text is handed to the DAL unchanged.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.SearchDataProcessThing(sql);
        }

        /// <summary>
        /// 根据卡号得到不良事件实体
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <returns>不良事件实体</returns>
        public System.Data.DataSet GetMedicalAdverseEventDataByCardNo(string CARD_NO)
        {
            // Returns the raw DataSet, whereas GetAdapterMedicalAdverseEventModel builds the model
            // and its child lists.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.GetMedicalAdverseEventDataByCardNo(CARD_NO);
        }


        #endregion

        #region 修改数据
        /// <summary>
        /// 根据CARD_NO 跟新医疗不良事件的数据和它的孩子
        /// </summary>
        /// <param name="model">医疗不良事件的父数据</param>
        /// <returns></returns>
        public bool UpdateMedicalAdverseEventDataByCardNo(MEDICAL_ADVERSE_EVENT model, string CardState)
        {
            // Updates the parent with CardState, then deletes the card's patient-state, event-case
            // and person rows and inserts the model's lists again. Track remarks are inserted
            // without a delete in this method, so each item in TRACK_RECORD adds a row. Page type
            // 8 also replaces its related drugs by delete-then-insert.
            NurseTrackRemarkBLL trackBll = new NurseTrackRemarkBLL(hisDataObj);
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);

            // One database time is used for LAST_UPDATE_DATE and for every child timestamp set
            // below.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();

            model.LAST_UPDATE_DATE = dtNow;

            // CardState goes to the DAL together with the model; how it affects the update is
            // decided there.
            if (dal.UpdateMedicalAdverseEventData(model, CardState))
            {
                // Deletion must come before the inserts; otherwise the re-added rows would sit
                // next to the old ones for the same card.
                if (dal.Delete_PatState_Person_Case_Data(model.CARD_NO)) //如果先删除子数据,如果删除成功实则进行下一步
                {
                    {
                        //追踪记录
                        foreach (NURSE_TRACK_REMARK nurseTrackModel in model.TRACK_RECORD)
                        {
                            nurseTrackModel.CREAT_DATE = dtNow;
                            nurseTrackModel.CARD_NO = model.CARD_NO; //外键
                            if (!trackBll.AddNurseTrackRemarkData(nurseTrackModel))
                            {
                                return false;
                            }
                        }

                        //添加病人状态子表数据
                        foreach (MEDICAL_EVENT_PAT_STATE patState in model.EVENT_PAT_STATES)
                        {
                            // Re-inserted children get a fresh CREATE_DATE, so their original
                            // creation times are not kept.
                            patState.MEDICAL_CARD_NO = model.CARD_NO; //外键
                            patState.CREATE_DATE = dtNow;
                            if (!this.AddMedicalPatState(patState))
                            {
                                return false;
                            }
                        }

                        //添加事件子表数据
                        foreach (MEDICAL_EVENT_CASE eventCase in model.EVENT_CASES)
                        {
                            eventCase.MEDICAL_CARD_NO = model.CARD_NO; //外键
                            eventCase.CREATE_DATE = dtNow;
                            if (!this.AddMedicalEventCase(eventCase))
                            {
                                return false;
                            }
                        }

                        //添加当事人子表数据
                        foreach (MEDICAL_ADVERSE_EVENT_PERSON person in model.EVENT_PERSONS)
                        {
                            person.MEDICAL_CARD_NO = model.CARD_NO; //外键
                            person.CREATE_DATE = dtNow;
                            if (!this.AddMedicalPerson(person))
                            {
                                return false;
                            }
                        }
                    }

                    #region 如果是用药差错上报卡，则保存相关药品的数据
                    if (model.PAGE_TYPE == 8)
                    {
                        // A failed delete returns false without inserting any drug. After a
                        // successful delete, an empty GET_ERROR_DRUGS_LIST leaves the card with no
                        // related drugs.
                        if (this.DeleteErrorRelatedDrugs(model.CARD_NO)) //如果成功删除用药差错中的相关药品
                        {
                            foreach (ERROR_RELATED_DRUGS drugsModel in model.GET_ERROR_DRUGS_LIST)
                            {
                                drugsModel.CARD_NO = model.CARD_NO;

                                if (!this.AddErrorRelatedDrugs(drugsModel))
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    #endregion

                    // Reached only when the parent update, the child delete and every insert
                    // succeeded.
                    return true;
                }
                else
                {
                    // The child delete failed after the parent row had already been updated.
                    return false;
                }
            }

            // The parent update failed, so the children were not touched.
            return false;
        }
        #endregion
        #region 修改数据
        /// <summary>
        /// 根据CARD_NO 删除用药差错中的相关药品的数据
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public bool DeleteErrorRelatedDrugs(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);


            // Removes every related-drug row for the card number; the update path calls it right
            // before re-adding the list.
            return dal.DeleteErrorRelatedDrugs(cardNo);
        }


        /// <summary>
        /// 删除医疗不良事件
        /// </summary>
        /// <param name="CARD_NO">医疗不良事件的卡号</param>
        /// <returns></returns>
        public bool CancelMedicalAdverseEventData(string CARD_NO)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Whatever cancelling changes in the stored card is decided by the DAL; this layer
            // adds nothing.
            return dal.CancelMedicalAdverseEventData(CARD_NO);
        }


        /// <summary>
        /// 0处理科审核中 1待进一步明确科主任审核中,22暂存NS,科主任/护士长审核中NS,2已提交，科主任/护士长审核中NS,3处理科审核中,
        /// 4患者知情同意书 2已提交，科主任/护士长审核中NS是已驳回，11待科室确认中,待NS确认中,
        /// 待科主任确认中(NS), 待科主任确认中,暂存, 已暂存,NS确认已暂存,未在处理单位确定,待确定经手人,已提交，科主任/护士长审核中NS，机关处理中(NS),机关处理中,
        /// 待NS确认中,待(机关)二审中,待部机关二审NS中,待转发疾管办,
        /// 质管科初审中,院感办初审中,转发疾管办完成
        /// 更新表里的  REPORT_CARD_STATE ，0表示未处理，1表示处理中，2表示完成
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <param name="cardOldState">卡旧状态值</param>
        /// <param name="cardNewState">卡新状态值</param>
        /// <param name="LastUpdateBy">网页上的用户</param>
        /// <returns>更新成功返回真</returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string LastUpdateBy, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            // Passes both the old and the new state, the database time and the web user to the
            // DAL; FIRST_TRIAL_RESULT and card_no_english go through unchanged.
            return dal.UpdateCardState(CARD_NO, cardOldState, cardNewState, dtNow, LastUpdateBy, FIRST_TRIAL_RESULT, card_no_english);
        }

      /// <summary>
        /// 查询报告人的登录账号ID REPORTER_USER_ID
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public DataSet SelectReportUserId(string card_no)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Returns a DataSet; callers read the reporter's id from it.
            return dal.SelectReportUserId(card_no);
        }




        #endregion

        #region 添加流动日志

        /// <summary>
        /// 医疗安全类不良事件上报时候调用这个
        /// </summary>
        /// <param name="model">不良事件对象</param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(Model.MEDICAL_ADVERSE_EVENT model)
        {
            // Builds the first process-log entry for a newly submitted card and hands it to
            // ProcessPageBLL.AddProcessDataAndUpdateCard; this ProcessPageBLL shares this
            // instance's transfer.
            ProcessPageBLL bll = new ProcessPageBLL(transfer, hisDataObj);

            Model.DATA_PROCESSING_LOG newProcess = new Model.DATA_PROCESSING_LOG();
            ConfigPageBLL configBLL = new ConfigPageBLL(hisDataObj);
            // Read from configuration on every call; only the value 1 picks the plain medical name
            // for ME cards.
            string MedicalType = configBLL.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
            // The opinion text depends on the state. States 22 and 43 each get their own wording;
            // every other state, including 45, 2 and 5 from the calling method, gets the generic
            // text.
            if (model.REPORT_CARD_STATE == 22)
            {
                newProcess.PROCESSE_OPINION = "提交不良事件处理单，请相关职能科室初审";
            }
            else if (model.REPORT_CARD_STATE == 43)
            {
                newProcess.PROCESSE_OPINION = "提交不良事件处理单，请科主任/护士长审核";
            }
            else
            {
                newProcess.PROCESSE_OPINION = "提交不良事件处理单，请及时处理";
            }
            newProcess.NEXT_STEP_STATE = 0;
            // The card name comes from the CARD_NO prefix. Example: a number starting with ME gets
            // 医疗不良事件 when MedicalAndNurseType is 1, and 医疗医技不良事件 for any other value.
            if (model.CARD_NO.Substring(0, 2) == "ME")
            {
                if (MedicalType == "1")
                {
                    newProcess.CARD_NAME = "医疗不良事件";
                }
                else
                {
                    newProcess.CARD_NAME = "医疗医技不良事件";
                }
            }
            // This starts a new if chain instead of continuing the ME check. None of its prefixes
            // match ME, so a name set above stays. A number matching no prefix leaves CARD_NAME
            // unset.
            if(model.CARD_NO.Substring(0, 2) == "MT")
            {
                newProcess.CARD_NAME = "医技不良事件";
            }
            else if (model.CARD_NO.Substring(0, 2) == "NE")
            {
                newProcess.CARD_NAME = "护理不良事件";
            }
            else if (model.CARD_NO.Substring(0, 3) == "MDE")
            {
                newProcess.CARD_NAME = "用药错误事件";
            }
            else if (model.CARD_NO.Substring(0, 3) == "CEE")
            {
                newProcess.CARD_NAME = "用药临界差错事件";
            }
            newProcess.CARD_NO = model.CARD_NO;
            newProcess.CARD_TYPE = 0;
            // The log date is the card's REPORT_DATE, not the database time. The logged department
            // and user are the reporter's.
            newProcess.PROCESSE_DATE = model.REPORT_DATE;
            newProcess.PROCESSE_DEPTMENT = model.REPORT_DEPT_NAME;
            newProcess.PROCESSE_DEPTMENT_ID = model.REPORT_DEPT_ID;
            newProcess.PROCESSE_NAME = model.REPORTER;
            newProcess.PROCESSE_USER_ID = model.REPORT_USER_SYS_ID;

            // The outcome of the log write is this method's return value, which the add paths use
            // to decide whether to continue.
            return bll.AddProcessDataAndUpdateCard(newProcess);
        }




        /// <summary>
        /// 职业暴露主表数据添加
        /// </summary>
        /// <param name="model">数据实体</param>
        public bool AddOccupationalExposureInInfectData(Model.OCCUPATION_IN_INFECT model)
        {
            // Creates an occupational-exposure card in this order: new number, parent insert,
            // optional first log entry, then suspected-exposure rows keyed by CARD_NO. It returns
            // false at the first failure.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            #region 动态生成报表卡号
            // The database time is used only for the card number here; no creation date is set on
            // the model in this method.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();

            string[] cardNoANDID = new string[2];

            // Unlike the medical cards, the maximum comes from GetMaxAndCardNoByOccInfect, which
            // takes no page type.
            cardNoANDID = ZYComm.GetNewCardNo(ReportCardNameType.OccuExpoCard, GetMaxAndCardNoByOccInfect(), dtNow);
            #endregion

            // Index 0 goes to AUTO_ID rather than CARD_ID.
            model.AUTO_ID = Convert.ToDecimal(cardNoANDID[0]);
            model.CARD_NO = cardNoANDID[1];


            //添加父数据
            if (dal.AddOccupationalExposureInInfectData(model))
            {
                // The log is written only when EXAMINE_VERIFY_RESULT is 2, 22, 43 or 5; 45, which
                // triggers logging for medical cards, is not in this list. The call resolves to
                // the OCCUPATION_IN_INFECT overload of AddProcessDataWhenAddCard.
                if (model.EXAMINE_VERIFY_RESULT == 2 || model.EXAMINE_VERIFY_RESULT == 22 || model.EXAMINE_VERIFY_RESULT == 43 || model.EXAMINE_VERIFY_RESULT == 5)
                {
                    //记录流动日志
                    if (!(this.AddProcessDataWhenAddCard(model)))
                    {
                        return false;
                    }
                }


                //职业暴露在感染性疾病报卡下的疑似暴露传染病子表
                foreach (OCCUPATION_CONTINUOUS_IMPROVEMENT occupAtionImprovementData in model.SUSPECTED_CONTINUOUS_LIST)
                {
                    // Each row gets the new card number before insert; an empty list adds nothing
                    // and still returns true.
                    occupAtionImprovementData.CARD_NO = model.CARD_NO;
                    if (!this.AddOccupationImprovementModel(occupAtionImprovementData))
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



        /// <summary>
        /// 添加职业暴露持续改进子数据
        /// </summary>
        /// <param name="modelNurse">持续改进数据</param>
        /// <returns></returns>
        public bool AddOccupationImprovementModel(OCCUPATION_CONTINUOUS_IMPROVEMENT modelNurse)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Single-row insert shared by the add, update and UpdateMedicalTrack paths; callers
            // set CARD_NO first.
            return dal.AddOccupationImprovementModel(modelNurse);
        }


        /// <summary>
        /// 职业暴露实体数据修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateOccupationalExposureInInfectData(Model.OCCUPATION_IN_INFECT model)
        {
            // Updates the parent, deletes every improvement row for the card, then inserts the
            // model's list. The delete must come first so that the list replaces, rather than
            // extends, what is stored.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            //修改父数据
            if (dal.UpdateOccupationalExposureInInfectData(model))
            {
                // A failed delete returns false after the parent row has already been updated, and
                // nothing is re-inserted.
                if (!DelectContinuousImprovement(model.CARD_NO)) //删除职业暴露子数据
                {
                    return false;
                }

                //职业暴露在感染性疾病报卡下的疑似暴露传染病子表
                foreach (OCCUPATION_CONTINUOUS_IMPROVEMENT occupAtionImprovementData in model.SUSPECTED_CONTINUOUS_LIST)
                {
                    occupAtionImprovementData.CARD_NO = model.CARD_NO;
                    if (!this.AddOccupationImprovementModel(occupAtionImprovementData))
                    {
                        return false;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据cardNo删除它相关的持续改进信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public bool DelectContinuousImprovement(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Removes every improvement row for the card number; it is paired with re-insertion in
            // UpdateOccupationalExposureInInfectData.
            return dal.DelectContinuousImprovement(cardNo);
        }

        /// <summary>
        /// 0处理科审核中 1待进一步明确科主任审核中,22暂存NS,科主任/护士长审核中NS,2已提交，科主任/护士长审核中NS,3处理科审核中,
        /// 4患者知情同意书 2已提交，科主任/护士长审核中NS是已驳回，11待科室确认中,待NS确认中,
        /// 待科主任确认中(NS), 待科主任确认中,暂存, 已暂存,NS确认已暂存,未在处理单位确定,待确定经手人,已提交，科主任/护士长审核中NS，机关处理中(NS),机关处理中,
        /// 待NS确认中,待(机关)二审中,待部机关二审NS中,待转发疾管办,
        /// 质管科初审中,院感办初审中,转发疾管办完成
        /// 更新表里的REPORT_CARD_STATE ，0表示未处理，1表示处理中，2表示完成
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <param name="cardOldState">卡旧状态值</param>
        /// <param name="cardNewState">卡新状态值</param>
        /// <returns>更新成功返回真</returns>
        public bool UpdateOccupationalCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Unlike UpdateCardState, no timestamp, user or trial result is passed to the DAL
            // here.
            return dal.UpdateOccupationalCardState(CARD_NO, cardOldState, cardNewState);
        }

        /// <summary>
        /// 职业暴露自动记录日志
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(Model.OCCUPATION_IN_INFECT model)
        {
            // Every occupational card gets the same opinion text and card name; there is no
            // configuration read or prefix check as in the medical overload.
            ProcessPageBLL bll = new ProcessPageBLL(transfer, hisDataObj);

            Model.DATA_PROCESSING_LOG newProcess = new Model.DATA_PROCESSING_LOG();
            newProcess.PROCESSE_OPINION = "提交不良事件处理单，请求审核";
            newProcess.NEXT_STEP_STATE = 0;
            newProcess.CARD_NAME = "感染性职业暴露事件";
            newProcess.CARD_NO = model.CARD_NO;
            newProcess.CARD_TYPE = 0;
            // The date, department and user come from the report fields REPORT_TIME and REPORTR_*,
            // not from the current time.
            newProcess.PROCESSE_DATE = model.REPORT_TIME;
            newProcess.PROCESSE_DEPTMENT = model.REPORTR_DEPT_NAME;
            newProcess.PROCESSE_DEPTMENT_ID = model.REPORTR_DEPT_ID;
            newProcess.PROCESSE_NAME = model.REPORTR_NAME;
            newProcess.PROCESSE_USER_ID = model.REPORTER_USER_ID;

            return bll.AddProcessDataAndUpdateCard(newProcess);
        }

        /// <summary>
        /// 增加职业暴露上报消息
        /// </summary>
        /// <returns></returns>
        public bool AddZyhimsExposureInInfectData(OCCUPATION_IN_INFECT model)
        {
            // Builds one system message announcing a new occupational-exposure card and stores it
            // through the DAL; nothing else is written.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            ZyhimsMessageModel mod = new ZyhimsMessageModel();
            mod.MESSAGE_TILE = "职业暴露上报卡";
            // Example: department D1 and user U1 give [D1]:【U1】新上报一张职业暴露上报卡.
            mod.MESSAGE_INFO = "[" + model.REPORTR_DEPT_NAME + "]:【" + model.USER_NAME + "】新上报一张职业暴露上报卡";
            mod.MESSAGE_FROM = "System";
            mod.MESSAGE_LEVEL = 0;
            mod.CLINICAL_DEPT_SHOW = "1";

            // The message text names REPORTR_DEPT_NAME, while the target department set here is
            // USER_DEPT_NAME.
            mod.CLINICAL_DEPT_USER = model.USER_NAME;
            mod.CLINICAL_DEPT_NAME = model.USER_DEPT_NAME;

            mod.ADMIN_SHOW = 1;

            mod.INFECTION_DEPT_USER = "";
            mod.IS_READ = 0;
            mod.CANCEL_DATA = 0;
            // The reporting department's id is stored as the message's content id.
            mod.MESSAGE_CONTENT_ID_VARCHAR = model.REPORTR_DEPT_ID;

            return dal.AddZyhimsExposureInInfectData(mod);
        }


        /// <summary>
        /// 查询职业暴露列表
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataTable SelectOccupationalExposureInInfectData(string strSql)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strSql is handed to the DAL unchanged.
            return dal.SelectOccupationalExposureInInfectData(strSql);
        }

        /// <summary>
        /// 查询职业暴露列表
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <param name="OverTimeDeal">部门，是否是逾时处理查询</param>
        /// <returns></returns>
        public DataTable SelectOccupationalExposureInInfectData2(string strSql, string OverTimeDeal)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // OverTimeDeal passes through to the DAL together with the SQL.
            return dal.SelectOccupationalExposureInInfectData2(strSql, OverTimeDeal);
        }

        /// <summary>
        /// 查询打印职业暴露
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <returns></returns>
        public DataSet PrintOccupationalExposureInInfectData(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.PrintOccupationalExposureInInfectData(cardNo);
        }

        /// <summary>
        /// 得到卡号和ID用utiltools
        /// </summary>
        /// <returns></returns>
        public string GetMaxAndCardNoByOccInfect()
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Counterpart of GetMaxAndCardNo for occupational cards; its result feeds
            // ZYComm.GetNewCardNo in AddOccupationalExposureInInfectData.
            return dal.GetMaxAndCardNoByOccInfect();
        }

        /// <summary>
        /// 删除职业暴露
        /// </summary>
        /// <param name="card_no"></param>
        /// <returns></returns>
        public bool DeleteOccupationalExposureInInfectData(string card_no)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Which rows are removed for the card number is decided by the DAL.
            return dal.DeleteOccupationalExposureInInfectData(card_no);
        }
        #endregion



        #region 病人状态 PAT_STATE 子数据
        /// <summary>
        /// 7月5号添加 -- 病人状态添加
        /// </summary>
        /// <param name="model">病人状态</param>
        /// <returns>添加成功返回真</returns>
        public bool AddMedicalPatState(MEDICAL_EVENT_PAT_STATE model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Inserts one patient-state row; the add and update paths set MEDICAL_CARD_NO and
            // CREATE_DATE before calling.
            return dal.AddMedicalPatState(model);
        }

        /// <summary>
        /// 7月5号添加 --根据CARD_NO查询病人状态的实体Model
        /// </summary>
        /// <param name="CardNo">医疗不良事件的卡号</param>
        /// <returns>病人状态</returns>
        public IList<MEDICAL_EVENT_PAT_STATE> GetPatStateModel(string CardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Used by GetAdapterMedicalAdverseEventModel to fill EVENT_PAT_STATES.
            return dal.GetPatStateModel(CardNo);
        }

        /// <summary>
        /// 7月5号添加 --查询病人状态的列表
        /// </summary>     
        /// <param name="strWhere">查询的条件</param>
        /// <returns> 病人状态的列表</returns>
        public DataSet GetPatStateList(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strWhere is passed to the DAL as is.
            return dal.GetPatStateList(strWhere);
        }


        #endregion
        #region 事件情况 EVENT_CASE 子数据
        /// <summary>
        /// 7月5号添加 --事件情况添加
        /// </summary>
        /// <param name="model">事件情况</param>
        /// <returns>添加成功返回真</returns>
        public bool AddMedicalEventCase(MEDICAL_EVENT_CASE model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Inserts one event-case row; the callers in this class set its card number and date
            // first.
            return dal.AddMedicalEventCase(model);
        }

        /// <summary>
        /// 7月5号添加 --根据CARD_NO查询事件情况的实体Model
        /// </summary>
        /// <param name="CardNo">医疗不良事件的卡号</param>
        /// <returns>事件情况</returns>
        public IList<MEDICAL_EVENT_CASE> GetEventCaseModel(string CardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Used by GetAdapterMedicalAdverseEventModel to fill EVENT_CASES.
            return dal.GetEventCaseModel(CardNo);
        }

        /// <summary>
        /// 7月5号添加 --查询事件情况的列表
        /// </summary>     
        /// <param name="strWhere">查询的条件</param>
        /// <returns> 事件情况的列表</returns>
        public DataSet GetEventCaseList(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.GetEventCaseList(strWhere);
        }
        #endregion
        #region 当事人相关情况 EVENT_PERSON 子数据
        /// <summary>
        /// 7月6号添加 -- 当事人状态添加
        /// </summary>
        /// <param name="model">当事人状态</param>
        /// <returns>添加成功返回真</returns>
        public bool AddMedicalPerson(MEDICAL_ADVERSE_EVENT_PERSON model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Inserts one person row, keyed by the MEDICAL_CARD_NO the caller set.
            return dal.AddMedicalPerson(model);
        }

        /// <summary>
        /// 7月6号添加 --根据CARD_NO查询当事人状态的实体Model
        /// </summary>
        /// <param name="CardNo">医疗不良事件的卡号</param>
        /// <returns>List当事人状态</returns>
        public IList<MEDICAL_ADVERSE_EVENT_PERSON> GetPersonModel(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Used by GetAdapterMedicalAdverseEventModel to fill EVENT_PERSONS.
            return dal.GetPersonModel(cardNo);
        }

        /// <summary>
        /// 7月6号添加 --查询当事人状态的列表
        /// </summary>     
        /// <param name="strWhere">查询的条件</param>
        /// <returns> 当事人状态的列表</returns>
        public DataSet GetPersonList(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.GetPersonList(strWhere);
        }
        #endregion

        public DataSet GetList(string strSql, string cardNo, string NurseTypeProcess, string printqx)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // All four arguments pass through to the DAL unchanged.
            return dal.GetList(strSql, cardNo, NurseTypeProcess, printqx);
        }

        public DataSet GetList1()
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return null;
        }

        /// <summary>
        /// ME医技图片在线打印
        /// </summary>
        /// <returns></returns>
        public DataSet GETPIC(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Returns the print DataSet for the card number.
            return dal.GETPIC(cardNo);
        }
        /// <summary>
        /// ME医技HLB图片在线打印
        /// </summary>
        /// <returns></returns>
        public DataSet GETPICHLB(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.GETPICHLB(cardNo);
        }
        /// <summary>
        /// ME医技HSZ图片在线打印
        /// </summary>
        /// <returns></returns>
        public DataSet GETPICHSZ(string cardNo, string permission)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // permission goes to the DAL along with the card number.
            return dal.GETPICHSZ(cardNo, permission);
        }
        /// <summary>
        /// 查是否有电子流获得权限
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetRoles(string reporter)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Looks up by the reporter value, not by card number.
            return dal.GetRoles(reporter);
        }

        /// <summary>
        /// 查询所有的鱼刺消息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataTable SelectFishChat(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Returns the fishbone messages for the card number as a DataTable.
            return dal.SelectFishChat(cardNo);
        }

        public DataTable SelectFishChatCase(string caseId)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Looks up by case id instead of card number.
            return dal.SelectFishChatCase(caseId);
        }

        /// <summary>
        /// 新增改进措施的表数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddData(MEDICAL_ADVERSE_EVENT model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Forwards the whole model to the DAL's UpdateData.
            return dal.UpdateData(model);

        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            // Fetches the DAL without passing transfer; Print, GetDealContent, PrintIsDeal,
            // PrintLiuCheng and SearchDeptUser do the same.
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.GetCardDataByCardId(cardId);
        }

        /// <summary>
        /// 查看医疗报卡
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet Print(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.Print(cardNo);
        }

        #region 职业暴露接触情况跟踪记录
        /// <summary>
        /// 增加职业暴露接触情况跟踪记录
        /// </summary>
        /// <param name="model">职业暴露接触情况跟踪记录</param>
        /// <returns>bool是否成功</returns>
        public bool SaveOccupationalExposureTrackingRecord(ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD model)
        {

            return true;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet SearchOccupationalExposureTrackingRecord(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Returns the tracking records for the card number.
            return dal.SearchOccupationalExposureTrackingRecord(cardNo);
        }

        /// <summary>
        /// 增加职业暴露接触情况跟踪记录
        /// </summary>
        /// <param name="model">职业暴露接触情况跟踪记录</param>
        /// <returns>bool是否成功</returns>
        public bool AddOccupationalExposureTrackingRecord(ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Inserts one tracking record through the DAL.
            return dal.AddOccupationalExposureTrackingRecord(model);
        }

        public DataSet SearchDataDetail(string cardNo, string ContactDays)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // ContactDays passes through with the card number.
            return dal.SearchDataDetail(cardNo, ContactDays);
        }

        public bool updateOccupationalExposureTrackingRecord(ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Updates one tracking record through the DAL.
            return dal.updateOccupationalExposureTrackingRecord(model);
        }

        /// <summary>
        /// 保存处理内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SaveDealContent(MEDICAL_ADVERSE_EVENT model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Forwards the model to the DAL's updateDealContent.
            return dal.updateDealContent(model);
        }

        /// <summary>
        /// 获取处理内容
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public DataSet GetDealContent(string cardId)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.GetDealContent(cardId);
        }

        /// <summary>
        /// 打印是否处理
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet PrintIsDeal(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.PrintIsDeal(cardNo);
        }
        /// <summary>
        /// 打印电子流程
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet PrintLiuCheng(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.PrintLiuCheng(cardNo);
        }
        #endregion


        /// <summary>
        /// 查询部门人员
        /// </summary>
        /// <returns></returns>
        public DataSet SearchDeptUser()
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>();
            return dal.SearchDeptUser();
        }

        public DataSet SearchDeptName(string deptCode)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Takes a single department code string.
            return dal.SearchDeptName(deptCode);
        }


        public string getDeptId(string[] deptCode)
        {
            // Joins the codes into a single-quoted, comma-separated list, doubling embedded quotes
            // and turning null into an empty quoted value. Example: [A, B'C, null] gives
            // 'A','B''C',''. At least one element is required: an empty array leaves an empty
            // string, and Substring(0, -1) then throws ArgumentOutOfRangeException.
            string strDeptCode = "";
            for (int i = 0; i < deptCode.Length; i++)
            {
                strDeptCode += "'" + (deptCode[i] ?? "").Replace("'", "''") + "',";
            }
            // Drops the trailing comma left by the loop.
            strDeptCode = strDeptCode.Substring(0, strDeptCode.Length - 1);
            return strDeptCode;
        }

        /// <summary>
        /// 获取改进措施表里的数据列表
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet GetOccupationImprovementDataList(string strSql)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strSql is handed to the DAL unchanged.
            return dal.GetOccupationImprovementDataList(strSql);
        }

        /// <summary>
        /// 获取用药差错的相关药品
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetErrorDrugs(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strWhere is handed to the DAL unchanged.
            return dal.GetErrorDrugs(strWhere);
        }
        #region 图片上传
        /// <summary>
        /// 更新图片路径
        /// </summary>
        /// <returns></returns>
        public bool UpdateImageURL(string cardNo, string imageURL, string type)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // The card number, path and type all pass through to the DAL.
            return dal.UpdateImageURL(cardNo, imageURL, type);
        }
        #endregion

        #region 不良事件统计
        /// <summary>
        /// 获取医疗/护理不良事件统计
        /// </summary>
        /// <param name="EventType">类型：ME和NE</param>
        /// <returns></returns>
        public DataTable GetEventChildType(string EventType, string txtYear)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // EventType is ME or NE per its parameter doc; txtYear passes through.
            return dal.GetEventChildType(EventType, txtYear);
        }

        /// <summary>
        /// 根据类型（ME，NE）统计医疗/护理不良事件
        /// </summary>
        /// <param name="items">字段</param>
        /// <param name="EventType">类型：ME医疗不良事件,NE护理不良事件</param>
        /// <param name="T1">开始时间</param>
        /// <param name="T2">结束时间</param>
        /// <returns></returns>
        public DataTable GetCountForEventType(string items, string EventType, string txtYear, string statisticalDate)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // The field list, event type, year and statistical date all pass through unchanged.
            return dal.GetCountForEventType(items, EventType, txtYear, statisticalDate);
        }

        /// <summary>
        /// 根据卡号查对象
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public string SelectEvent(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Returns the result as a string rather than a DataSet.
            return dal.SelectEvent(cardNo);
        }

        #endregion


        #region 护理安全管理查询
        /// <summary>
        /// 护理安全管理病人数量
        /// </summary>
        /// <param name="TimeWhere"></param>
        /// <returns></returns>
        public System.Data.DataSet GetNumberPatients(string strSql)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strSql is handed to the DAL unchanged.
            return dal.GetNumberPatients(strSql);
        }

        public System.Data.DataSet SearchNurseDeptNameList(string strSql)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.SearchNurseDeptNameList(strSql);
        }

        /// <summary>
        /// 查询评分表数据，部门数据
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="TimeWhere"></param>
        /// <returns></returns>
        public System.Data.DataSet SearchNurseYardSoresList(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // strWhere is handed to the DAL unchanged.
            return dal.SearchNurseYardSoresList(strWhere);
        }

        public System.Data.DataSet SearchNurseOuterYardSoresList(string strWhere)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            return dal.SearchNurseOuterYardSoresList(strWhere);
        }

        public System.Data.DataSet GETPICHLBById(string userSysId)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Looks up by user system id rather than card number.
            return dal.GETPICHLBById(userSysId);
        }
        #endregion

        public bool UpdateMedicalTrack(OCCUPATION_IN_INFECT model)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);

            // Appends improvement rows for the card without deleting existing ones, unlike
            // UpdateOccupationalExposureInInfectData; the parent row is not touched.
            foreach (OCCUPATION_CONTINUOUS_IMPROVEMENT occupAtionImprovementData in model.SUSPECTED_CONTINUOUS_LIST)
            {
                occupAtionImprovementData.CARD_NO = model.CARD_NO;
                if (!this.AddOccupationImprovementModel(occupAtionImprovementData))
                {
                    // Stops at the first failed insert; rows inserted before it stay counted as
                    // written by this call.
                    return false;
                }
            }

            return true;
        }

        public DataSet SearchTrackFromNurse(string cardNo)
        {
            ZYDAL.MedicalNurseEvent.IMedicalNurseEvent dal = GetDALInstance<ZYDAL.MedicalNurseEvent.IMedicalNurseEvent>(transfer);
            // Looks up by card number.
            return dal.SearchTrackFromNurse(cardNo);
        } 
    }
}
