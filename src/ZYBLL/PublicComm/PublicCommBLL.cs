/*
 * Cancels a report card of any kind given only its card number, and passes an interconnection
 * patient query through to the data layer. CancelDataByCardNo gets the card type by stripping the
 * trailing digits from the number. It then builds the business object that owns that type from
 * this instance's transfer and hisDataObj, and returns that object's cancel or delete result. A
 * number with no matching type yields false without touching any data; this includes null, empty
 * and all-digit numbers. HLHTQuery resolves an IPublicComm from transfer on each call and returns
 * its DataSet unchanged.
 */
using System.Data;
using TelbeTo;
using ZYDAL.PublicComm;
using ZYUtilTools;

namespace ZYBLL.PublicComm
{
    public class PublicCommBLL : AbstractBLL
    {
        /// <summary>
        /// Hands hisDataObj to AbstractBLL without a transfer, so the methods below use whatever
        /// transfer the base class holds.
        /// </summary>
        public PublicCommBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// Every card-type business object created in CancelDataByCardNo is built from these same
        /// two values.
        /// </summary>
        public PublicCommBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 互联互通查询病人：type 1 基本信息（按门诊ID），2 住院就诊信息（按住院ID）
        /// </summary>
        public DataSet HLHTQuery(string outPatId, string patInHosId, string type)
        {
            // The DAL is resolved from transfer on each call, all three arguments are forwarded,
            // and the result is returned as is.
            IPublicComm dal = GetDALInstance<IPublicComm>(transfer);
            return dal.HLHTQuery(outPatId, patInHosId, type);
        }

        /// <summary>
        /// 按卡号作废任一类型的报告卡：卡号为类型编码 + yyyyMMdd + 序号，按类型编码调用该卡的作废方法
        /// </summary>
        /// <param name="strCardNo">卡号</param>
        /// <returns></returns>
        public bool CancelDataByCardNo(string strCardNo)
        {
            // Only the final run of digits is removed, so the type code is everything before it:
            // TF followed by a date and a sequence reduces to TF, and CEE0001 reduces to CEE. A
            // null number becomes an empty string, and so does an all-digit one; both fall to
            // default.
            string strCardType = (strCardNo ?? "").TrimEnd("0123456789".ToCharArray());
            // String switch matching is ordinal and case-sensitive, so fallEvent and FALLEVENT are
            // different types. Several codes can share one handler, and one business class can
            // serve several codes through different methods.
            switch (strCardType)
            {
                // These five codes share one cancel method. Every handler receives the full card
                // number, not the stripped code.
                case "ME":
                case "MT":
                case "NE":
                case "CEE":
                case "MDE":
                    return new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(transfer, hisDataObj).CancelMedicalAdverseEventData(strCardNo);
                case "OIE":
                    return new ZYBLL.MedicalNurseEvent.MedicalNurseEventBLL(transfer, hisDataObj).DeleteOccupationalExposureInInfectData(strCardNo);
                // AL, PS and OE all go to the same DeleteList.
                case "AL":
                case "PS":
                case "OE":
                    return new ZYBLL.ALogisticsAdverse.ALogisticsAdverseBLL(transfer, hisDataObj).DeleteList(strCardNo);
                case "DE":
                    return new ZYBLL.DrugBadAction.DrugBadActionBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "SM":
                    return new ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "CPE":
                    return new ZYBLL.ComplaintEvent.ComPlaintEventBll(transfer, hisDataObj).CancelData(strCardNo);
                case "OPB":
                    return new ZYBLL.OutPatientBadEvent.OutPatientBadEventBll(transfer, hisDataObj).CancelData(strCardNo);
                case "TF":
                    return new ZYBLL.AdverseTransfusionReacte.AdverseTransfusionReacteBLL(transfer, hisDataObj).CancelAdverseTransfusionReacteData(strCardNo);
                case "CM":
                    return new ZYBLL.CosmeticsBadResponse.CosmeticsBadResponseBLL(transfer, hisDataObj).CancelCosmeticsBadResponseData(strCardNo);
                case "HI":
                    return new ZYBLL.HospitaInfection.HospitaInfectionBLL(transfer, hisDataObj).DeleteList(strCardNo);
                case "FEN":
                    return new ZYBLL.FallEventNew.FallEventNewBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "FEH":
                    return new ZYBLL.FallEventNewHS.FallEventNewHSBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "CS":
                    return new ZYBLL.CatheterSlippage.CatheterSlippageBLL(transfer, hisDataObj).CancelData(strCardNo);
                // This code is a whole word with no digits, so a matching card number is that word
                // followed only by digits.
                case "ModuleTongYongGeWei":
                    return new ZYBLL.CatheterSlippageHS.CatheterSlippageHSBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "DER":
                    return new ZYBLL.DrugError.DrugErrorBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "fallEvent":
                    return new ZYBLL.FallEvent.FallEventBLL(transfer, hisDataObj).CancelFallEventData(strCardNo);
                // fallEvent and vteEvent share FallEventBLL but call different cancel methods.
                case "vteEvent":
                    return new ZYBLL.FallEvent.FallEventBLL(transfer, hisDataObj).CancelVteEventData(strCardNo);
                case "NurseEventArr":
                    return new ZYBLL.NurseEventArr.NurseEventArrBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "OutHosPressureReport":
                    return new ZYBLL.OutHosPressureReport.OutHosPressureReportBLL(transfer, hisDataObj).CancelOutHosPressureReportData(strCardNo);
                // Codes written in Chinese text are matched the same way: the card number is that
                // text followed by its digits.
                case "高危压力性损伤记录":
                    return new ZYBLL.HighRiskPressureSores.HighRiskPressureSoresBLL(transfer, hisDataObj).CancelHighRiskPressureSoresData(strCardNo);
                case "高风险压疮登记卡":
                    return new ZYBLL.HighRiskPressureUlcers.HighRiskPressureUlcersBLL(transfer, hisDataObj).CancelHighRiskPressureUlcersData(strCardNo);
                // Same business class as the case above, but a different cancel method for this
                // card type.
                case "医疗器械相关性压力性损伤":
                    return new ZYBLL.HighRiskPressureUlcers.HighRiskPressureUlcersBLL(transfer, hisDataObj).CancelEventDataMDI(strCardNo);
                case "PressureSkinInjury":
                    return new ZYBLL.PressureSkinInjury.PressureSkinInjuryBLL(transfer, hisDataObj).CancelPressureSkinInjuryData(strCardNo);
                case "PRESSURE_INJURY":
                    return new ZYBLL.PressureInjury.PressureInjuryBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "门诊院内不良事件":
                    return new ZYBLL.OutSiteHospitalAdverseEvent.OutSiteHospitalAdverseEventBLL(transfer, hisDataObj).CancelOutAdverseDataData(strCardNo);
                case "DRUG_ABUSE_SURVEY_NEW_CARD_NAME":
                    return new ZYBLL.DrugAbuseSurveyNew.DrugAbuseSurveyNewBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "DrugAbuseSurveyListCardNo":
                    return new ZYBLL.DrugAbuseSurveyList.DrugAbuseSurveyListBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "Drug_Use_Hospital":
                    return new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(transfer, hisDataObj).CancelData(strCardNo);
                // The codes from TRA to NSR all go to NurseEventTypeBLL, each to its own cancel
                // method.
                case "TRA":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelDataTR(strCardNo);
                case "UNP":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelData(strCardNo);
                case "SNF":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelDataFallEventRalriNia(strCardNo);
                case "AIR":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelAccidentalData(strCardNo);
                case "NET":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelNursingErrorData(strCardNo);
                case "NCS":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelDataNursingComplaiint(strCardNo);
                case "PIF":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelDataPressureIdentification(strCardNo);
                case "NSR":
                    return new ZYBLL.NurseEventType.NurseEventTypeBLL(transfer, hisDataObj).CancelNurseSharpReportData(strCardNo);
                // Unknown codes return false rather than throwing, so from the result alone a
                // caller cannot tell an unrecognised number from a cancel that failed.
                default:
                    return false;
            }
        }
    }
}
