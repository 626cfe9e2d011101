/*
 * Provides the business layer for several kinds of clinical event report cards, each with add,
 * update, cancel and query operations, all reaching the database through the INurseEventType DAL.
 * Methods that create a new card read the database clock, get the current highest key for that
 * card type from the DAL, and pass both with a ReportCardNameType to ZYComm.GetNewCardNo. They
 * copy the returned id and card number onto the model and then insert it. Most update, cancel and
 * query methods forward their model, card number or filter text to the DAL unchanged. The fall
 * assessment card also writes its tracking remarks through NurseTrackRemarkBLL, keyed by the newly
 * generated card number.
 */
using System;
using ZYUtilTools;
using System.Data;
using TelbeTo;
using ZYDAL.NurseEventType;
using ZYModel.ZYAERS;
using System.Web.Services;
using System.ServiceModel;
using ZYModel;
using ZYBLL.NurseTrackRemark;

using Model;

namespace ZYBLL.NurseEventType
{
    /// <summary>
    /// 临床事件报告
    /// </summary>
    public class NurseEventTypeBLL : AbstractBLL
    {
        /// <summary>
        /// Both constructors pass their arguments to AbstractBLL, and the transfer held there is
        /// what every GetDALInstance&lt;INurseEventType&gt; call in this class receives.
        /// </summary>
        public NurseEventTypeBLL(HISDataObj hisDataObj)
            : base(hisDataObj) { }
        /// <summary>
        /// Use this form to supply the ITransfer that each method below hands to GetDALInstance.
        /// </summary>
        public NurseEventTypeBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj) { }
       

        #region 输血反应报告
        /// <summary>
        /// 添加输血反应报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddDataTransfusionReactionReportModel(TRANSFUSION_REACTION_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The database clock, not the local machine clock, supplies the time used to build the
            // card number, so cards made from different clients share one time source.
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // GetNewCardNo combines the card type, the current highest transfusion reaction key
            // and the time, and returns an array: element 0 is the numeric id and element 1 is the
            // card number. An array shorter than two elements throws IndexOutOfRangeException on
            // the next lines.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.输血反应报告卡, GetMaxIdentityKeyTR(), nowTime); 
            // Convert.ToDecimal throws FormatException when element 0 is not numeric text and
            // yields 0 for a null string.
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            // Both numbers are set on the model before the insert, so the caller can read AUTO_ID
            // and CARD_NO back from the model after the call, whatever the result.
            if (dal.AddDataTR(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 得到根据事件输血反应报告患者的自增列
        /// </summary>
        /// <returns></returns>
        private string GetMaxIdentityKeyTR()
        {
            // Feeds AddDataTransfusionReactionReportModel; the text is handed to GetNewCardNo
            // without any parsing here.
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            return ss.GetMaxIdentityKeyTR();
        }
        /// <summary>
        /// 查询输血反应报告表信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetListTR(string strWhere)
        {
            // strWhere reaches the DAL unchanged, so the caller writes the whole filter text and
            // any quoting inside it.
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetListTR(strWhere);
        }
        /// <summary>
        /// 修改输血反应报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateDataTransfusionReactionReport(TRANSFUSION_REACTION_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // No number is generated here, so the model must already carry the identifying values
            // of an existing card.
            return dal.UpdateDataTransfusionReactionReport(model);
        }
        /// <summary>
        /// 撤销输血反应报告卡
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelDataTR(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Cancelling works on the card number alone; no model is loaded or checked first.
            return dal.CancelDataTR(CardNo);
        }
        /// <summary>
        /// 查询输血反应报告卡列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchDataTR(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Takes the same kind of filter text as GetListTR, but it is routed to a separate DAL
            // query, SearchDataTR.
            return dal.SearchDataTR(strWhere);
        }
        #endregion

        #region 自制无痛安全导管及附属物不良事件报告卡

        /// <summary>
        /// 得到此事件自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // AddDataUnplannedReoperationReportModel also uses this value as the base for its card
            // numbers.
            return ss.GetMaxIdentityKey();
        }
        /// <summary>
        /// 得到报告单编号自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxCardNoId()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // AddFallEventRalriNia uses this value as the base for fall assessment card numbers.
            return ss.GetMaxCardNoId();
        }
        /// <summary>
        /// 查询自制无痛安全导管及附属物不良事件报告卡数据
        /// </summary>
        /// <returns></returns>
        public DataSet SearchDataSn(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The filter text is forwarded unchanged, and the DataSet comes straight from the DAL.
            return dal.SearchDataSn(strWhere);
        }
        #endregion

        #region 非计划再次手术-报告
        /// <summary>
        /// 非计划再次手术报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddDataUnplannedReoperationReportModel(UNPLANNED_REOPERATION_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // The key comes from GetMaxIdentityKey, defined in the preceding region, combined with
            // the 非计划再次手术报告卡 card type.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.非计划再次手术报告卡, GetMaxIdentityKey(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            // Returns the insert result of the DAL; when it is false, the model still keeps the
            // AUTO_ID and CARD_NO assigned above.
            if (dal.AddData(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 查询非计划再次手术报告表信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // GetList and SearchData both take raw filter text, but they call different DAL
            // queries.
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 更新非计划再次手术报告
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateDataUnplannedReoperationReport(UNPLANNED_REOPERATION_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The model is passed as is, and its card number is not regenerated on update.
            return dal.UpdateDataUnplannedReoperationReport(model);
        }


        /// <summary>
        /// 查询非计划手术报告列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchData(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.SearchData(strWhere);
        }

        /// <summary>
        /// 撤销非计划手术报告卡
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelData(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Only the card number identifies the report to cancel.
            return dal.CancelData(CardNo);
        }
        #endregion

        #region 病人跌倒/坠床评估表

        /// <summary>
        /// 添加跌倒评估表
        /// </summary>
        /// <returns></returns>
        public bool AddFallEventRalriNia(FALL_EVENT_RALRINIA model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // One database time is read here and reused for the card number and as CREAT_DATE on
            // every tracking remark, so the report and its remarks share a timestamp.
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.跌倒评估表遂宁, GetMaxCardNoId(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO

            // The remark BLL is built from hisDataObj alone, and its methods take their DAL from
            // ClassBuilder, so remark writes do not use this object's transfer.
            NurseTrackRemarkBLL bllReamrk = new NurseTrackRemarkBLL(hisDataObj);
            // The report row is inserted first, and remarks are written only if that succeeds, so
            // a false result can come after the report is already stored.
            if (AddFallEventRalriNiaS(model))
            {
                // TRACK_RECORD must not be null, or foreach throws NullReferenceException. An
                // empty list adds just the report and returns true.
                foreach (Model.NURSE_TRACK_REMARK el in model.TRACK_RECORD)
                {
                    el.CREAT_DATE = nowTime;
                    // Each remark is tied to the report by the card number generated above,
                    // replacing any CARD_NO it arrived with.
                    el.CARD_NO = model.CARD_NO;
                    if (!bllReamrk.AddNurseTrackRemarkData(el))
                    {
                        // The loop stops at the first remark that fails. The report and any
                        // remarks written before it stay in place.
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
        /// 修改追踪记录和跌倒评估信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateFallEventRalriNia(FALL_EVENT_RALRINIA model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // This time becomes CREAT_DATE of every re-added remark, so the remarks do not keep
            // the creation times of the copies they replace.
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            NurseTrackRemarkBLL bllReamrk = new NurseTrackRemarkBLL(hisDataObj);
            // The report is updated first. Only if that succeeds does && let the deletion of the
            // card's remarks run, and a false from either step skips the re-insert and returns
            // false.
            if (dal.UpdateFallEventRalriNiaS(model) && bllReamrk.DeleteNurseTrackRemarkData(model.CARD_NO))
            {
                foreach (Model.NURSE_TRACK_REMARK el in model.TRACK_RECORD)
                {
                    el.CREAT_DATE = nowTime;
                    // CARD_NO comes from the model itself, since an update keeps the existing card
                    // number instead of generating one.
                    el.CARD_NO = model.CARD_NO;
                    if (!bllReamrk.AddNurseTrackRemarkData(el))
                    {
                        // As in AddFallEventRalriNia, a failed remark stops the loop, after the
                        // update and the deletion have already been applied.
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
        /// 添加跌倒评估表--类方法
        /// </summary>
        /// <returns></returns>
        public bool AddFallEventRalriNiaS(FALL_EVENT_RALRINIA model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Inserts only the assessment row, with no number generation and no remarks, so the
            // model must already carry AUTO_ID and CARD_NO. AddFallEventRalriNia calls it after
            // setting them.
            return dal.AddFallEventRalriNiaS(model);
        }
        /// <summary>
        /// 添加跌倒患者追踪记录解释原因
        /// </summary>
        /// <returns></returns>
        public bool AddNurseTrackRemarkData(Model.NURSE_TRACK_REMARK model)
        {
            // Gets the remark DAL from ClassBuilder, as NurseTrackRemarkBLL does, rather than from
            // GetDALInstance with transfer. The fall methods above write remarks through
            // NurseTrackRemarkBLL, not through this method.
            ZYDAL.NurseTrackRemark.INurseTrackRemark dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYDAL.NurseTrackRemark.INurseTrackRemark>();
            return dal.AddNurseTrackRemarkData(model);
        }
        

        /// <summary>
        /// 查询跌倒评估列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchDataNurseEventType(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.SearchDataNurseEventType(strWhere);
        }

        /// <summary>
        /// 根据跌倒单号加评估
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetFallEventByCardNo(string cardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Looks up one fall assessment by its card number and returns the DataSet from the DAL
            // unchanged.
            return dal.GetFallEventByCardNo(cardNo);
        }

        /// <summary>
        /// 撤销病人跌倒/坠床评估表
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelDataFallEventRalriNia(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Cancels by card number only; tracking remarks stored under the same card number are
            // not touched here.
            return dal.CancelDataFallEventRalriNia(CardNo);
        }
        #endregion

        #region 病人意外伤害报告
        /// <summary>
        /// 病人意外伤害报告，得到此事件自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxAccidentalInjuryKey()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // Public, and used by AddAccidentalInjuryReportModel as the base for the next
            // accidental injury card number.
            return ss.GetMaxAccidentalInjuryKey();
        }
        /// <summary>
        /// 添加病人意外伤害报告
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddAccidentalInjuryReportModel(ACCIDENTAL_INJURY_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // Same numbering steps as the other cards, with the accidental injury card type and
            // its own key source.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.病人意外伤害报告卡, GetMaxAccidentalInjuryKey(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            if (dal.AddAccidentalInjuryReport(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 查询病人意外伤害报告列表信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAccidentalInjuryReportList(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetAccidentalInjuryReportList(strWhere);
        }
        /// <summary>
        /// 修改病人意外伤害报告
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateAccidentalInjuryReportByCardNo(ACCIDENTAL_INJURY_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The method name says the DAL update goes by card number, so CARD_NO on the model
            // must be that of an existing report.
            return dal.UpdateAccidentalInjuryReportByCardNo(model);
        }
        /// <summary>
        /// 撤销病人意外伤害报告
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelAccidentalData(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.CancelAccidentalData(CardNo);
        }
        #endregion
        #region 护理不良事件报告卡
        /// <summary>
        /// 护理不良事件报告卡，得到此事件自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxNursingErrorReportKey()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // Public key source for nursing adverse event cards, read by AddNursingErrorReport
            // just before it builds a new number.
            return ss.GetMaxNursingErrorReportKey();
        }
        /// <summary>
        /// 护理不良事件报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddNursingErrorReport(NURSING_ERROR_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.护理不良事件报告卡, GetMaxNursingErrorReportKey(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            // Returns the insert result unchanged; the model keeps its new numbers either way.
            if (dal.AddNursingErrorReport(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 查询护理不良事件报告列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchNursingErrorList(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.SearchNursingErrorList(strWhere);
        }

        /// <summary>
        /// 根据卡号查询护理不良事件
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetNursingErrorReportByCardNo(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Despite the parameter name, the value is forwarded unchanged to the DAL's
            // by-card-number query.
            return dal.GetNursingErrorReportByCardNo(strWhere);
        }

        /// <summary>
        /// 修改护理不良事件报告
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateNursingErrorReportByCardNo(NURSING_ERROR_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateNursingErrorReportByCardNo(model);
        }

        /// <summary>
        /// 撤销护理不良事件报告卡
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelNursingErrorData(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.CancelNursingErrorData(CardNo);
        }
        #endregion

        #region 护理投诉单

        /// <summary>
        /// 得到类自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxCardNoIdRalriNia()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // Key source for nursing complaint cards, passed to GetNewCardNo by
            // AddNursingComplaint.
            return ss.GetMaxCardNoIdRalriNia();
        }

        /// <summary>
        /// 添加护理投诉单
        /// </summary>
        /// <returns></returns>
        public bool AddNursingComplaint(COMPLAINT_NURSE_RALRINIA model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.护理投诉单遂宁, GetMaxCardNoIdRalriNia(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO

            // The insert goes to the DAL method AddNursingComplaintS, after both numbers have been
            // set on the model.
            if (dal.AddNursingComplaintS(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 编辑护理投诉单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateNursingComplaint(COMPLAINT_NURSE_RALRINIA model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateNursingComplaint(model);
        }

        /// <summary>
        /// 查询护理投诉单
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchDataNursingComplaint(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.SearchDataNursingComplaint(strWhere);
        }

        /// <summary>
        /// 根据病人卡号查询护理投诉单(点击编辑时刷新)
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetNursingComPlaintByCardNo(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Forwards the text unchanged to the by-card-number complaint query and returns its
            // DataSet.
            return dal.GetNursingComPlaintByCardNo(strWhere);
        }

        /// <summary>
        /// 撤销护理投诉单
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelDataNursingComplaiint(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.CancelDataNursingComplaiint(CardNo);
        }


       
        #endregion

        #region 压力性损伤危险因素评估表

        /// <summary>
        /// 得到类自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxCardNoIdentification()
        {
            INurseEventType ss = GetDALInstance<INurseEventType>(transfer);
            // Key source for pressure injury risk assessment cards, used by AddIdentification.
            return ss.GetMaxCardNoIdentification();
        }
        /// <summary>
        /// 添加压力性损伤危险因素评估表
        /// </summary>
        /// <returns></returns>
        public bool AddIdentification(PRESSURE_IDENTIFICATION model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.压力性损伤危险因素评估, GetMaxCardNoIdentification(), nowTime);
            // This card stores the numeric id in CARD_ID, not in AUTO_ID as most cards in this
            // class do.
            model.CARD_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO

            if (dal.AddIdentification(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 编辑压力性损伤危险因素评估表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateIdentification(PRESSURE_IDENTIFICATION model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateIdentification(model);
        }

        /// <summary>
        /// 查询压力性损伤危险因素评估表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchPressureIdentification(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.SearchPressureIdentification(strWhere);
        }


        /// <summary>
        /// 撤销压力性损伤危险因素评估表
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelDataPressureIdentification(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Cancels by card number only.
            return dal.CancelDataPressureIdentification(CardNo);
        }

        /// <summary>
        /// 根据单号加载压力性损伤危险因素
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetPressureIdentificationByCardNo(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetPressureIdentificationByCardNo(strWhere);
        }

        /// <summary>
        /// 根据患者未取消的压力性损伤危险因素 用于打印
        /// </summary>
        /// <returns></returns>
        public DataTable GetPressureData(string strWhere, string selectType, string pressureMethoS)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // All three strings go to the DAL unchanged, and a DataTable, not a DataSet, comes
            // back.
            return dal.GetPressureData(strWhere, selectType, pressureMethoS);
        }



        #endregion 

        #region 跌倒报告
        /// <summary>
        /// 添加跌倒评估表
        /// </summary>
        /// <returns></returns>
        public bool AddFallEventLsData(FALL_EVENT_LS model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // Fall report numbers are based on GetMaxCardLs, a key source separate from
            // GetMaxCardNoId used by the fall assessment card above.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.隆生跌倒报告, GetMaxCardLs(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            // The insert result is returned directly; its meaning matches the if/else form used by
            // the other add methods.
            return dal.AddFallEventLsData(model);
        }

        /// <summary>
        /// 得到流水号ID，然后在转化成字符串
        /// </summary>
        /// <returns></returns>
        private string GetMaxCardLs()
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Private; only AddFallEventLsData reads it.
            return dal.GetMaxCardLs();
        }

        /// <summary>
        /// 编辑跌倒评估表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateFallEventLsData(FALL_EVENT_LS model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateFallEventLsData(model);
        }

        /// <summary>
        /// 根据卡号查询跌倒评估单
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetFallEventLsDataByCardNo(string cardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetFallEventLsDataByCardNo(cardNo);
        }

        /// <summary>
        /// 病人跌倒报告单
        /// </summary>
        /// <returns></returns>
        internal DataTable GetFallEventLs(string strWhere, string selectType, string FallEventLsd)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Internal, so only code in this assembly can call it. The three strings pass through
            // unchanged and a DataTable is returned.
            return dal.GetFallEventLs(strWhere, selectType, FallEventLsd);
        }
        #endregion

        #region 护士针刺伤报告
        /// <summary>
        /// 添加护士针刺伤报告单
        /// </summary>
        /// <returns></returns>
        public bool AddNurseSharpReport(NURSE_SHARP_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // The key comes from the private GetMaxNurseSharpReportKey, which wraps
            // GetMaxCardNoIdNurseSharpReport in the DAL.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.护士针刺伤报告, GetMaxNurseSharpReportKey(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            if (dal.AddNurseSharpReport(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到护士针刺伤报告卡最新的自增列
        /// </summary>
        /// <returns></returns>
        private string GetMaxNurseSharpReportKey()
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetMaxCardNoIdNurseSharpReport();
        }

        /// <summary>
        /// 护士针刺伤报告卡
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetNurseSharpReportCardNoList(string strWhere)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetNurseSharpReportCardNoList(strWhere);
        }

        /// <summary>
        /// 修改护士针刺伤报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateNurseSharpReportCardNo(NURSE_SHARP_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateNurseSharpReportCardNo(model);
        }

        /// <summary>
        /// 护士针刺伤报告单列表
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet SearchDataNurseSharpReportList(string strSql)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The parameter is named strSql but is forwarded unchanged like the other filters, so
            // its content is set by the caller.
            return dal.SearchDataNurseSharpReportList(strSql);
        }

        /// <summary>
        /// 撤销护士针刺伤报告单
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public bool CancelNurseSharpReportData(string CardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Cancels by card number only.
            return dal.CancelNurseSharpReportData(CardNo);
        }
        #endregion

        #region 尿 管不良事件报告
        /// <summary>
        /// 导管单的信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCatherterSlipLs(string strWhere, string selectType, string SlipNames)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The three strings are forwarded unchanged, and the DAL result is returned as a
            // DataTable.
            return dal.GetCatherterSlipLs(strWhere, selectType, SlipNames);
        }

        #endregion

        #region 未拔管报告
        /// <summary>
        /// 提交已经拔管（或已经取走导管的）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddExtubation(UPLAN_EXTUBATION model)
        {
            // No DAL instance is fetched here; the key lookup and the insert each fetch their own
            // through the private helpers.
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            //产生新的编号
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.未拔导管报告卡, GetMaxAndCardNo(), nowTime);
            // Like the pressure injury card, this card stores the numeric id in CARD_ID.
            model.CARD_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            // CREATE_TIME uses the same database time as the card number, so the recorded entry
            // time matches the number.
            model.CREATE_TIME = nowTime;//录入时间


            // The insert runs through the private AddExtubationData, and its result is passed back
            // unchanged.
            if (AddExtubationData(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 添加拔管（或已经取走导管的）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool AddExtubationData(UPLAN_EXTUBATION model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.AddExtubationData(model);
        }

        /// <summary>
        /// 编辑未拔：
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateExtubation(UPLAN_EXTUBATION model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.UpdateExtubation(model);
        }

        /// <summary>
        /// 根据卡号查询未拔管报告
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetExtubation(string cardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetExtubation(cardNo);
        }

        /// <summary>
        ///自增列
        /// </summary>
        /// <returns></returns>

        private string GetMaxAndCardNo()
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Private key source, read only by AddExtubation.
            return dal.GetMaxAndCardNo();
        }
        #endregion

        #region 非计划住院事件报告卡
        /// <summary>
        /// 添加非计划住院事件报告卡
        /// </summary>
        /// <returns></returns>
        public bool AddUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            System.DateTime nowTime = DataBaseInfo.GetDataBaseNow();//获取当前时间
            // The key comes from the public GetMaxUnplannedHospitalCardNoId, combined with the
            // unplanned hospitalisation card type.
            string[] dtCardNo = ZYComm.GetNewCardNo(ReportCardNameType.非计划住院事件报告卡, GetMaxUnplannedHospitalCardNoId(), nowTime);
            model.AUTO_ID = Convert.ToDecimal(dtCardNo[0]);//AUTO_ID
            model.CARD_NO = dtCardNo[1];//CARD_NO
            if (dal.AddUnplannedHospital(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到非计划住院事件报告卡的自增列
        /// </summary>
        /// <returns></returns>
        public string GetMaxUnplannedHospitalCardNoId()
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            return dal.GetMaxUnplannedHospitalCardNoId();
        }

        /// <summary>
        /// 根据病人卡号查询非计划住院事件报告卡
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetUnplannedHospitalByCardNo(string cardNo)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // Looks up one card by card number and returns the DataSet from the DAL.
            return dal.GetUnplannedHospitalByCardNo(cardNo);
        }

        /// <summary>
        /// 编辑非计划住院事件报告卡
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model)
        {
            INurseEventType dal = GetDALInstance<INurseEventType>(transfer);
            // The model is passed through unchanged, with no number generated, so it must identify
            // an existing card.
            return dal.UpdateUnplannedHospital(model);
        }
        #endregion
    }
}
