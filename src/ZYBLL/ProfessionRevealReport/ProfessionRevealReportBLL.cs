/*
 * Business layer for the profession reveal report card, getting an IProfessionRevealReport DAL
 * through GetDALInstance with the instance's transfer for each call. Writers construct it with an
 * ITransfer so the insert or update is part of work the caller later commits or rolls back. The
 * read path uses the constructor without one.
 */
using System;
using System.Data;
using ZYUtilTools;
using ZYDAL;

namespace ZYBLL.ProfessionRevealReport
{
    public class ProfessionRevealReportBLL : TelbeTo.AbstractBLL
    {

        public ProfessionRevealReportBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }
        public ProfessionRevealReportBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        public bool AddDate(Maticsoft.Model.PROFESSION_REVEAL_REPORT model)
        {
            ZYDAL.ProfessionRevealReport.IProfessionRevealReport professionRevealReportDAL = this.GetDALInstance<ZYDAL.ProfessionRevealReport.IProfessionRevealReport>(this.transfer);
            // The database's current time serves both as CREAT_DATE and as input to card number
            // generation.
            DateTime now = TelbeTo.DataBaseInfo.GetDataBaseNow();
            // GetNewCardNo derives the next id and number from the current maximum card number and
            // that time. Element 0 is parsed as the numeric id and element 1 is the card number
            // string.
            string[] newId = ZYComm.GetNewCardNo(ZYUtilTools.ReportCardNameType.ProfessionContactReport, professionRevealReportDAL.GetMaxAndCardNo(), now);
            model.CARD_ID = Convert.ToDecimal(newId[0]);
            model.CARD_NO = newId[1];
            model.CREAT_DATE = now;
            return professionRevealReportDAL.Add(model);
        }
        /// <summary>
        /// 根据病人cardNo读取职业接触史报告卡
        /// </summary>
        /// <param name="CARD_NO"></param>
        public DataSet GetProfessionRevealReportByCardNo(string CARD_NO)
        {
            ZYDAL.ProfessionRevealReport.IProfessionRevealReport professionRevealReportDAL = this.GetDALInstance<ZYDAL.ProfessionRevealReport.IProfessionRevealReport>(this.transfer);
            // The card number is passed unchanged to the DAL method named for a card id.
            return professionRevealReportDAL.GetCardDataByCardId(CARD_NO);
        }
        /// <summary>
        /// 修改
        /// </summary>
        public bool UpdateData(Maticsoft.Model.PROFESSION_REVEAL_REPORT model)
        {
            ZYDAL.ProfessionRevealReport.IProfessionRevealReport professionRevealReportDAL = this.GetDALInstance<ZYDAL.ProfessionRevealReport.IProfessionRevealReport>(this.transfer);
            // The model's CARD_NO is whatever the caller set, and the DAL's boolean result decides
            // whether the caller commits.
            return professionRevealReportDAL.Update(model);
        }
    }
}
