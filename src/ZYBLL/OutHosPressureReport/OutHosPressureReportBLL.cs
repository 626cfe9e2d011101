/*
 * Business-layer wrapper for assessment cards that record pressure ulcer risk for discharged
 * patients. Each operation gets an IOutHosPressureReport data-access object through GetDALInstance
 * with the inherited transfer, passes its arguments on, and returns the data layer's bool or
 * DataSet unchanged. Creating a card is the only path with several steps. It reads the database
 * clock and the stored maximum id and card number, asks the shared common DAL for the next pair,
 * puts that pair on the model, and then inserts it.
 */
using System;
using System.Data;
using ZYUtilTools;
using Model;
using ZYDAL;
using ZYDAL.OutHosPressureReport;
using ZYDAL.MedicalNurseEvent;
using ZYComm = ZYDAL.DBCommon.CommonDAL;
/// <summary>
/// 出院病人压疮风险评估单
/// </summary>
namespace ZYBLL.OutHosPressureReport
{
    /// <summary>
    ///OutHosPressureReportBLL的摘要说明
    /// </summary>
    public class OutHosPressureReportBLL :TelbeTo.AbstractBLL
    {
        /// <summary>
        /// Builds the object without a transfer argument, so the base constructor decides which
        /// transfer GetDALInstance will use.
        /// </summary>
        public OutHosPressureReportBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }


        /// <summary>
        /// Hands an explicit ITransfer to the base so that every data-access object created later
        /// in this instance uses it.
        /// </summary>
        public OutHosPressureReportBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
       

        /// <summary>
        /// 添加一条压疮风险评估单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddOutHosPressureReportDatas(OUT_HOS_PRESSURE_REPORT model)
        {
            // Database time is used instead of the local clock, so the new card number comes from
            // the server's date.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();//当前数据库时间
            // GetMaxAndCardNo must run before the insert, because the next pair is derived from
            // the stored maximum. Element 0 of the result is the numeric id and element 1 is the
            // card number.
            string[] strCardID = ZYComm.GetNewCardNo(ReportCardNameType.OutHosPressureReport, GetMaxAndCardNo(), dtNow);//取得新的卡号 
            // Convert.ToDecimal throws a FormatException when element 0 is not numeric text, and
            // in that case the insert never runs.
            model.AUTO_ID = Convert.ToDecimal(strCardID[0]);
            model.CARD_NO = strCardID[1];

            // The model keeps the AUTO_ID and CARD_NO it was given even if the insert reports
            // false, so the caller can still read the numbers that were tried.
            if (AddOutHosPressureReportData(model))
            {
                //证明添加成功，可进入业务操作
                return true;
            }
            return false;
        }  

        /// <summary>
        /// 添加压疮风险评估单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddOutHosPressureReportData(OUT_HOS_PRESSURE_REPORT model)
        {
           
            // Inserts the model exactly as supplied and assigns no numbers; callers that need an
            // id and card number generated go through AddOutHosPressureReportDatas.
            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            return InTimeManager.Add(model);
        }

        /// <summary>
        /// 得到最大和卡号
        /// </summary>
        /// <returns></returns>
        public string GetMaxAndCardNo()
        {
            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // The returned string is not parsed here; it is passed unchanged to GetNewCardNo,
            // which reads its format.
            return InTimeManager.GetMaxAndCardNo();
        }

        /// <summary>
        /// 搜索出院病人压疮风险评估单 
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet SearchOutHosPressureReportData(string strWhere)
        {
           
            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);

            // strWhere reaches the data layer as is; this method adds no filter, quoting or
            // parameters.
            return InTimeManager.GetCardData(strWhere);
        } 

        /// <summary>
        /// 通过卡号获取出院病人压疮风险评估单 数据打印
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public DataSet GetOutHosPressureReportDataByCardNo(string CARD_NO)
        {

            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // Single-argument overload used for printing; it calls the data layer's one-argument
            // GetCardDataByCardId.
            return InTimeManager.GetCardDataByCardId(CARD_NO);
        }  
        /// <summary>
        /// 通过卡号获取出院病人压疮风险评估单 
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="printType"></param>
        /// <returns></returns>
        public DataSet GetOutHosPressureReportDataByCardNo(string CARD_NO, string printType)
        {

            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // printType is forwarded to the two-argument data-layer overload without any check at
            // this level.
            return InTimeManager.GetCardDataByCardId(CARD_NO,printType);
        }  

        /// <summary>
        /// 通过卡号对出院病人压疮风险评估单 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateOutHosPressureReportByCardNo(OUT_HOS_PRESSURE_REPORT model)
        {

            IOutHosPressureReport InTimeManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // Returns exactly what the data layer's Update reports for the row matched by the
            // model's card number.
            if (InTimeManager.Update(model))
            {
                return true;
            }
            return false;
        }  

        /// <summary>
        /// 作废出院病人压疮风险评估单 
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <returns></returns>
        public bool CancelOutHosPressureReportData(string CARD_NO)
        {
            IOutHosPressureReport cardManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // Marks the card as void through the data layer and returns its success flag.
            return cardManager.CancelData(CARD_NO);
        }

        /// <summary>
        /// 修改卡片状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        /// <param name="FIRST_TRIAL_RESULT"></param>
        /// <param name="card_no_english"></param>
        /// <returns></returns>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            IOutHosPressureReport cardManger = GetDALInstance<IOutHosPressureReport>(this.transfer);
             IMedicalNurseEvent cardEvent = GetDALInstance<IMedicalNurseEvent>(this.transfer);
            // The data layer receives the card number with the old and new state; cardOldState is
            // nullable and is passed on as is.
            return cardManger.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }

        /// <summary>
        /// 审核出院病人压疮风险评估单 
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="ExamineAndVerify"></param>
        /// <param name="NotPassReason"></param>
        /// <param name="loginUserSysId"></param>
        /// <param name="loginUserName"></param>
        /// <param name="loginUserDeptId"></param>
        /// <param name="loginUserDeptName"></param>
        /// <param name="ExamineVerifyTime"></param>
        /// <returns></returns>
        public bool AuditeOutHosPressureReport(string cardId, string ExamineAndVerify, string NotPassReason,
                                                     string loginUserSysId, string loginUserName, string loginUserDeptId,
                                                     string loginUserDeptName, string ExamineVerifyTime)
        {
            IOutHosPressureReport cardManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            IMedicalNurseEvent cardEvent = GetDALInstance<IMedicalNurseEvent>(this.transfer);
            // The review outcome, the rejection reason, the reviewer's id, name and department
            // name, and the review time string go straight through; ExamineVerifyTime is not
            // parsed here.
            return cardManager.AuditeOutHosPressureReport(cardId, ExamineAndVerify, NotPassReason, loginUserSysId,
                                                               loginUserName, loginUserDeptName, ExamineVerifyTime);
        }
        /// <summary>
        /// 取得出院病人压疮风险评估单 科室
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInHospitalDeptMentForNurse()
        {
            IOutHosPressureReport cardManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            // Returns the department list exactly as the data layer builds it.
            return cardManager.GetAllInHospitalDeptMentForNurse();
        }

        /// <summary>
        /// Declared internal, so only code in this assembly can pass strSqlT, which is forwarded
        /// unchanged to the data layer's IntegratedQuery.
        /// </summary>
        internal DataSet IntegratedQuery(string strSqlT)
        {
            IOutHosPressureReport cardManager = GetDALInstance<IOutHosPressureReport>(this.transfer);
            return cardManager.IntegratedQuery(strSqlT);
        }
    }
}
