/*
 * Builds the XML that the print pages read for each kind of adverse-event report card. Almost
 * every method follows one path: it creates the report's business object from the inherited
 * hisDataObj, fetches a DataSet for one card number, and returns DataSet.GetXml(). A few methods
 * build an SQL filter fragment themselves, doubling single quotes in the card number first. The
 * picture methods choose a business object by the first two letters of the card number and return
 * only one XML element. The only state involved is the inherited hisDataObj and the static
 * AbstractSubPage.ExcelDataTable read by DataHanding.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using TelbeTo;
using ZYBLL.CatheterSlippageHS;
using ZYBLL.ProcessPage;
using ZYBLL.ConfigPage;
using ZYBLL.PressureSkinInjury;
using ZYBLL.FallEventNewHS;

using ZYBLL.CatheterSlippage;
using ZYBLL.DrugBadActionNew;
using ZYBLL.DrugError;
using ZYBLL.DrugAbuseSurveyList;
using ZYBLL.DrugAbuseSurveyNew;
using ZYBLL.DrugUseEventHS;
using ZYBLL.MedicalNurseEvent;
using ZYBLL.CosmeticsBadResponse;
using ZYBLL.ComplaintEvent;
using ZYBLL.NurseEventType;
namespace ZYBLL.PrintReport
{
    /// <summary>
    /// 打印公共BLL
    /// </summary>
    public class PrintReportBLL : AbstractBound
    {
        /// <summary>
        /// The page goes only to AbstractBound; every method below builds its report business
        /// object from the inherited hisDataObj rather than from the page.
        /// </summary>
        public PrintReportBLL(AbstractSubPage page)
            : base(page)
        { }
        /// <summary>
        /// 输液反应打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string PrintAdverseTransfusionReacte(string cardNo)
        {
            string completeDate = string.Empty;
            AdverseTransfusionReacte.AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacte.AdverseTransfusionReacteBLL(hisDataObj);
            // Fetches the whole card by its number, and GetXml serializes every table and row
            // without schema. Each table becomes a repeated element and each column a child
            // element, so the print page depends on the column names the business object selects.
            DataSet ds = bll.GetAdverseTransfusionReacteDataByCardNo(cardNo);
            return ds.GetXml();
        }
        /// <summary>
        /// 高危压力性损伤风险评估表 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string HighRiskPressureUlcers(string cardNo)
        {
            ZYBLL.HighRiskPressureUlcers.HighRiskPressureUlcersBLL bll = new ZYBLL.HighRiskPressureUlcers.HighRiskPressureUlcersBLL(hisDataObj);
            // Same lookup-then-serialize shape as the transfusion card, using the high-risk
            // pressure ulcer assessment's own query by card number.
            DataSet ds = bll.GetHighRiskPressureUlcersDataByCardNo(cardNo);
            return ds.GetXml();
        }
        /// <summary>
        /// 压力性损伤 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string PressureSkinInjury(string cardNo)
        {
            PressureSkinInjuryBLL bll = new PressureSkinInjuryBLL(hisDataObj);
            // The pressure injury card uses the business object's Print method; this class only
            // turns the returned DataSet into XML.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        /// <summary>
        /// 跌倒、坠床不良事件报告表
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string FallEvent(string cardNo)
        {
            ZYBLL.FallEvent.FallEventBLL bll = new ZYBLL.FallEvent.FallEventBLL(hisDataObj);
            // Hospital fall/bed-fall card; FallOutBed below prints the township version through a
            // different business object with the same Print signature.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }
        /// <summary>
        /// 乡镇版-跌倒、坠床不良事件报告表
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string FallOutBed(string cardNo)
        {
            FallOutBedEvent.FallOutBedEventBLL bll = new FallOutBedEvent.FallOutBedEventBLL(hisDataObj);
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        //单个药物输液反应报表 打印
        public string DrugBadAction(string cardNo)
        {
            ZYBLL.DrugBadAction.DrugBadActionBLL bll = new ZYBLL.DrugBadAction.DrugBadActionBLL(hisDataObj);
            // Single-drug reaction card from the older DrugBadAction namespace; DrugBadActionNew
            // below prints the same kind of card from its own business object.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }
        //单个药物输液反应报表 打印
        public string DrugBadActionNew(string cardNo)
        {
            DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }


        //药品使用不良报告表（新）
        public string SusMedInsBadEvt(string cardNo)
        {
            SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(hisDataObj);
            // The card number is passed as the card id to GetCardDataByCardId rather than to a
            // Print method.
            DataSet ds = bll.GetCardDataByCardId(cardNo);
            return ds.GetXml();
        }


        //医院感染暴发病例调查报告表 打印
        public string HospitalInfectPrint(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            HospitaInfection.HospitaInfectionBLL bll = new HospitaInfection.HospitaInfectionBLL(hisDataObj);
            // The != "" test runs first and is true for null, so both null and empty card numbers
            // fall to the else branch without an exception.
            if ((cardNo != "") && (cardNo != null))
            {
                // Doubling each single quote keeps the value inside the quoted SQL literal; for
                // example AB'1 becomes INFECT_NO='AB''1'.
                strWhere.Append(" AND INFECT_NO='" + cardNo.Replace("'", "''") + "'");
            }
            else
            {
                // 1=5 is never true, so without a card number the filter matches no rows and the
                // XML carries no data rows.
                strWhere.Append(" AND 1=5");
            }

            // The card number is passed again on its own, unescaped and possibly null or empty,
            // besides being embedded in the filter.
            DataSet ds = bll.GetList(strWhere.ToString(), cardNo);
            return ds.GetXml();


        }
        /// <summary>
        /// 已提交护理不良事件报告卡-打印
        /// </summary>
        /// <param name="cardNo">流水号</param>
        /// <returns>innerxml</returns>
        public string PrintMedicalReportCardByNo(string cardNo, string NurseTypeProcess, string printqx)
        {
            StringBuilder strWhere = new StringBuilder();

            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            // Same guard as the infection report: null or empty card numbers get the never-true
            // 1=5 filter.
            if ((cardNo != "") && (cardNo != null))
            {
                // The card number is filtered on CARD_NO with single quotes doubled, e.g. NE'7
                // becomes CARD_NO='NE''7'.
                strWhere.Append(" AND CARD_NO='" + cardNo.Replace("'", "''") + "'");
            }
            else
            {
                strWhere.Append(" AND 1=5");
            }

            // NurseTypeProcess and printqx go to GetList unchanged; this method does not inspect
            // them.
            DataSet ds = bll.GetList(strWhere.ToString(), cardNo, NurseTypeProcess, printqx);
            return ds.GetXml();
        }

        /// <summary>
        /// 物流系统染菌不良事件报告卡-打印
        /// </summary>
        /// <param name="cardNo">流水号</param>
        /// <returns>innerxml</returns>
        public string PrintALogisticsAdverseEventCardByNo(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            ALogisticsAdverse.ALogisticsAdverseBLL bll = new ALogisticsAdverse.ALogisticsAdverseBLL(hisDataObj);
            // The logistics contamination card is read by the business object's method of the same
            // name, given the raw card number.
            DataSet ds = bll.PrintALogisticsAdverseEventCardByNo(cardNo);
            return ds.GetXml();
        }

        /// <summary>
        /// 已提交出院病人压力性损伤不良事件报告卡-打印
        /// </summary>
        /// <param name="cardNo">流水号</param>
        /// <returns>innerxml</returns>
        public string PrintOutHosPressureReportByNo(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            OutHosPressureReport.OutHosPressureReportBLL bll = new OutHosPressureReport.OutHosPressureReportBLL(hisDataObj);

            // Discharged-patient pressure injury card, looked up directly by card number with no
            // filter built here.
            DataSet ds = bll.GetOutHosPressureReportDataByCardNo(cardNo);
            return ds.GetXml();
        }

        /// <summary>
        /// 已提交护理安全-高风险患者发生压力性损伤-打印
        /// </summary>
        /// <param name="cardNo">流水号</param>
        /// <returns>innerxml</returns>
        public string PrintHighRiskPressureSoresByNo(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            HighRiskPressureSores.HighRiskPressureSoresBLL bll = new HighRiskPressureSores.HighRiskPressureSoresBLL(hisDataObj);

            // High-risk patient pressure injury card, same direct lookup by card number.
            DataSet ds = bll.GetHighRiskPressureSoresDataByCardNo(cardNo);
            return ds.GetXml();
        }

        public string PrintOccupationalExposureInInfectData(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            // Occupational exposure data is read through the nursing event business object, the
            // same one used for the general nursing card.
            DataSet ds = bll.PrintOccupationalExposureInInfectData(cardNo);
            return ds.GetXml();
        }

        public string PrintAllDocument(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            // No query is run: the XML only echoes the argument back. For cardNo "NE" it is a
            // one-row table whose single PAGE_TYPE element holds NE.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("PAGE_TYPE");
            DataRow dr = dt.NewRow();
            dr["PAGE_TYPE"] = cardNo;
            dt.Rows.Add(dr);
            // A table added with no name gets the DataSet's default name Table1, which becomes the
            // row element in the XML.
            ds.Tables.Add(dt);
            return ds.GetXml();
        }

        public string PrintAllDocument1(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            ALogisticsAdverse.ALogisticsAdverseBLL bll = new ALogisticsAdverse.ALogisticsAdverseBLL(hisDataObj);
            // Same echo as PrintAllDocument, but the one column is CARD_NAME, so the print page
            // reads the argument under that element name.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("CARD_NAME");
            DataRow dr = dt.NewRow();
            dr["CARD_NAME"] = cardNo;
            dt.Rows.Add(dr);
            ds.Tables.Add(dt);
            return ds.GetXml();
        }
        public string PrintAllDocument2()
        {
            StringBuilder strWhere = new StringBuilder();

            AdverseTransfusionReacte.AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacte.AdverseTransfusionReacteBLL(hisDataObj);
            // An empty DataSet serializes to just its root element, so this returns a document
            // with no data at all.
            DataSet ds = new DataSet();
            return ds.GetXml();
        }
        public string PrintAllDocument3()
        {
            StringBuilder strWhere = new StringBuilder();

            ZYBLL.DrugBadActionNew.DrugBadActionNewBLL bll = new ZYBLL.DrugBadActionNew.DrugBadActionNewBLL(hisDataObj);
            // Returns the same empty-DataSet XML as PrintAllDocument2.
            DataSet ds = new DataSet();
            return ds.GetXml();
        }
        public string PrintAllDocument4()
        {
            StringBuilder strWhere = new StringBuilder();

            ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL bll = new ZYBLL.SusMedInsBadEvt.SusMedInsBadEvtBLL(hisDataObj);
            // Returns the same empty-DataSet XML as PrintAllDocument2.
            DataSet ds = new DataSet();
            return ds.GetXml();
        }

        #region 医院版跌倒、坠床不良事件
        /// <summary>
        /// 跌倒、坠床不良事件报告卡 医院版
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string FallEventNew(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.FallEventNew.FallEventNewBLL bll = new ZYBLL.FallEventNew.FallEventNewBLL(hisDataObj);
            // Hospital version of the fall card, printed by its business object's Print with only
            // the card number.
            DataSet ds = bll.Print(cardNo);

            return ds.GetXml();
        }
        /// <summary>
        /// 跌倒、坠床不良事件报告卡
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string FallEventNewHS(string cardNo, string MedicalNurseModel, string NurseModel)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.FallEventNewHS.FallEventNewHSBLL bll = new ZYBLL.FallEventNewHS.FallEventNewHSBLL(hisDataObj);
            // The two model strings are passed through unchanged to the HS business object's
            // Print.
            DataSet ds = bll.Print(cardNo, MedicalNurseModel, NurseModel);

            return ds.GetXml();
        }
        #endregion

        #region 管路滑脱
        /// <summary>
        /// 非计划性事件-管路滑脱
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string CatheterSlippageHS(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.CatheterSlippageHS.CatheterSlippageHSBLL bll = new ZYBLL.CatheterSlippageHS.CatheterSlippageHSBLL(hisDataObj);
            // HS version of the catheter slippage card; CatheterSlippage below uses the other
            // business object with the same one-argument Print.
            DataSet ds = bll.Print(cardNo);

            return ds.GetXml();
        }

        public string CatheterSlippage(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.CatheterSlippage.CatheterSlippageBLL bll = new ZYBLL.CatheterSlippage.CatheterSlippageBLL(hisDataObj);
            // Catheter slippage card printed from its own business object by card number.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        #endregion


        #region 药物不良反应相关

        public string DrugError(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.DrugError.DrugErrorBLL bll = new ZYBLL.DrugError.DrugErrorBLL(hisDataObj);
            // Drug error card, printed by card number and serialized as-is.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        public string DrugAbuseSurveyList(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.DrugAbuseSurveyList.DrugAbuseSurveyListBLL bll = new ZYBLL.DrugAbuseSurveyList.DrugAbuseSurveyListBLL(hisDataObj);
            // Drug abuse survey list card, same shape.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        public string DrugAbuseSurveyNew(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.DrugAbuseSurveyNew.DrugAbuseSurveyNewBLL bll = new ZYBLL.DrugAbuseSurveyNew.DrugAbuseSurveyNewBLL(hisDataObj);
            // Newer drug abuse survey card, same shape through its own business object.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }


        public string DrugUseEventHS(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            ZYBLL.DrugUseEventHS.DrugUseEventHSBLL bll = new ZYBLL.DrugUseEventHS.DrugUseEventHSBLL(hisDataObj);
            // HS drug use event card, same shape.
            DataSet ds = bll.Print(cardNo);
            return ds.GetXml();
        }

        #endregion

        #region 不良事件相关

        /// <summary>
        /// 用户类型-计数图片
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string GetReportUserBlackPic(string cardNo)
        {
            // A null or empty card number returns null before any lookup. Callers can tell "no
            // card given" (null) from "card found but no picture" (empty string).
            if (string.IsNullOrEmpty(cardNo))
            {
                return null;
            }

            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            // GETPIC loads the rows holding the picture; the whole DataSet is serialized only so
            // one element can be cut out of the text.
            DataSet ds = bll.GETPIC(cardNo);

            string s = ds.GetXml();
            // LastIndexOf finds the last occurrence, so if several rows carry BLACK_PIC, only the
            // last row's picture is returned.
            int start = s.LastIndexOf("<BLACK_PIC>", StringComparison.Ordinal);
            int end = s.LastIndexOf("</BLACK_PIC>", StringComparison.Ordinal);
            // GetXml leaves out elements whose value is DBNull, so a missing picture leaves no tag
            // and yields "". When found, 12 is the length of "</BLACK_PIC>": with the open tag at
            // 100 and the close tag at 150, Substring(100, 62) covers both tags.
            if (start == -1 || end == -1)
                return "";
            else
                s = s.Substring(start, end - start + 12);
            // The result is an XML fragment from the opening tag through the closing tag, not a
            // full document.
            return s;
        }
        /// <summary>
        /// 护理不良事件/医师不良事件/安全指南-护理部主任-图片
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string GetHlbNameBlackPic(string cardNo)
        {
            if (string.IsNullOrEmpty(cardNo))
            {
                return null;
            }

            // Dispatch is on the first two characters, compared case-sensitively, so "ne" does not
            // match. Only null and empty are guarded, so a one-character card number makes
            // Substring throw ArgumentOutOfRangeException.
            if (cardNo.Substring(0, 2) == "ME" || cardNo.Substring(0, 2) == "NE" || cardNo.Substring(0, 2) == "CE" || cardNo.Substring(0, 2) == "MD")
            {
                MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                DataSet ds = bll.GETPICHLB(cardNo);
                // A null DataSet from the business object yields "" rather than an exception at
                // GetXml.
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    // 16 is the length of "</HLB_BLACK_PIC>", so the cut includes the whole
                    // closing tag; the last occurrence wins if there are several rows.
                    int start = s.LastIndexOf("<HLB_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HLB_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "SM")
            {
                // SM cards read the department head picture through the suspected medical
                // instrument business object, with the same cut-out logic.
                SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(hisDataObj);
                DataSet ds = bll.GETPICHLB(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HLB_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HLB_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "DE")
            {
                // DE cards read it through the newer drug reaction business object.
                DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
                DataSet ds = bll.GETPICHLB(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HLB_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HLB_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else
            {
                // Any other prefix returns null, the same value as a missing card number, not "".
                return null;
            }
        }
        /// <summary>
        /// 护理不良事件/医师不良事件/安全指南-护士长-图片
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string GetHszNameBlackPics(string cardNo, string reporter)
        {
            // Like GetHlbNameBlackPic, but for the head nurse picture; only the ME/NE/CE/MD branch
            // uses reporter.
            if (string.IsNullOrEmpty(cardNo))
            {
                return null;
            }

            if (cardNo.Substring(0, 2) == "ME" || cardNo.Substring(0, 2) == "NE" || cardNo.Substring(0, 2) == "CE" || cardNo.Substring(0, 2) == "MD")
            {
                String roles = "";
                MedicalNurseEvent.MedicalNurseEventBLL bl = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                // Looks up the reporter's roles first; Tables[0] is read directly, so GetRoles
                // must return a DataSet with at least one table.
                DataSet dsr = bl.GetRoles(reporter);

                if (!(dsr.Tables[0].Rows.Count > 0))
                {
                    roles = "";
                }
                else
                {
                    // Only the first row's PERMISSION_ID is used and further rows are ignored; a
                    // DBNull value becomes "" through ToString.
                    roles = dsr.Tables[0].Rows[0]["PERMISSION_ID"].ToString();
                }
                // The role string, empty when the reporter has no row, is passed with the card
                // number to choose the picture.
                DataSet ds = bl.GETPICHSZ(cardNo, roles);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    // Same cut-out as above; 16 is the length of "</HSZ_BLACK_PIC>".
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "SM")
            {
                // SM cards ignore reporter: GETPICHSZ here takes only the card number.
                SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(hisDataObj);
                DataSet ds = bll.GETPICHSZ(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "DE")
            {
                // DE cards also ignore reporter.
                DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
                DataSet ds = bll.GETPICHSZ(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else
            {
                // Unknown prefixes return null, as for a missing card number.
                return null;
            }
        }
        /// <summary>
        /// 护理不良事件/医师不良事件/安全指南-护士长-图片
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string GetHszNameBlackPic(string cardNo)
        {
            // Same head nurse picture lookup as GetHszNameBlackPics, without a reporter.
            if (string.IsNullOrEmpty(cardNo))
            {
                return null;
            }

            if (cardNo.Substring(0, 2) == "ME" || cardNo.Substring(0, 2) == "NE" || cardNo.Substring(0, 2) == "CE" || cardNo.Substring(0, 2) == "MD")
            {
                String roles = "";
                MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                // roles is always empty here, so the nursing business object is asked without any
                // permission id.
                DataSet ds = bll.GETPICHSZ(cardNo, roles);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "SM")
            {
                SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(hisDataObj);
                // SM branch identical to the one in GetHszNameBlackPics.
                DataSet ds = bll.GETPICHSZ(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else if (cardNo.Substring(0, 2) == "DE")
            {
                DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
                // DE branch identical to the one in GetHszNameBlackPics.
                DataSet ds = bll.GETPICHSZ(cardNo);
                if (ds == null)
                {
                    return "";
                }
                else
                {
                    string s = ds.GetXml();
                    int start = s.LastIndexOf("<HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    int end = s.LastIndexOf("</HSZ_BLACK_PIC>", StringComparison.Ordinal);
                    if (start == -1 || end == -1)
                        return "";
                    else
                        s = s.Substring(start, end - start + 16);
                    return s;
                }
            }
            else
            {
                // Unknown prefixes return null.
                return null;
            }
        }

        /// <summary>
        /// 护理不良事件相关人的评价
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string AdverseEventDiscussions(string cardNo)
        {
            // There is no null or length guard here: a null card number throws
            // NullReferenceException, and an empty or one-character one throws
            // ArgumentOutOfRangeException.
            if (cardNo.Substring(0, 2) == "ME" || cardNo.Substring(0, 2) == "NE" || cardNo.Substring(0, 2) == "CE" || cardNo.Substring(0, 2) == "MD")
            {
                MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
                // The nursing, medical and similar prefixes use the general Print of the nursing
                // business object.
                DataSet ds = bll.Print(cardNo);
                return ds.GetXml();
            }
            else if(cardNo.Substring(0, 2) == "SM")
            {
                SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL bll = new SusMedInsBadEvtNew.SusMedInsBadEvtNewBLL(hisDataObj);
                DataSet ds = bll.Print(cardNo);
                return ds.GetXml();
            }
            else if(cardNo.Substring(0, 2) == "DE")
            {
                DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
                // DE cards use PrintTL, not Print, on the drug reaction business object.
                DataSet ds = bll.PrintTL(cardNo);
                return ds.GetXml();
            }
            else if(cardNo.Substring(0, 2) == "TF")
            {
                AdverseTransfusionReacte.AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacte.AdverseTransfusionReacteBLL(hisDataObj);
                // TF cards get their discussion through the transfusion reaction business object's
                // PrintTL.
                DataSet ds = bll.PrintTL(cardNo);
                return ds.GetXml();
            }
            else if(cardNo.Substring(0, 2) == "AL" || cardNo.Substring(0, 2) == "PS")
            {
                // AL and PS share the logistics business object's PrintTL.
                ALogisticsAdverse.ALogisticsAdverseBLL bll = new ALogisticsAdverse.ALogisticsAdverseBLL(hisDataObj);
                DataSet ds = bll.PrintTL(cardNo);
                return ds.GetXml();
            }
            else
            {
                // Any other prefix falls back to the drug reaction business object's Print, so
                // unlike the picture methods an unknown prefix still returns XML rather than null.
                DrugBadActionNewBLL bll = new DrugBadActionNewBLL(hisDataObj);
                DataSet ds = bll.Print(cardNo);
                return ds.GetXml();
            }
        }

        #endregion


        #region 配置功能类（输入在一起）
        /// <summary>
        /// 配置功能类（输入在一起）-查询数据
        /// </summary>
        /// <param name="formTypeId"></param>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string AutoCardPrint(string formTypeId, string cardNo)
        {
            string err_msg = "";
            ZYBLL.ConfigPage.ConfigPageBLL bll = new ConfigPage.ConfigPageBLL(hisDataObj);
            //查询该档案数据
            DataSet dsdata = bll.Print(formTypeId, cardNo, out err_msg);
            return dsdata.GetXml();
        }
        #endregion

        #region 处理
        //处理打印
        public string IsDealPrint(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            // Prints the handling record of a card through the nursing business object.
            DataSet ds = bll.PrintIsDeal(cardNo);
            return ds.GetXml();
        }
        //处理的流程查询
        public string PrintLiuCheng(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();
            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);

            // Prints the handling flow steps recorded for the card.
            DataSet ds = bll.PrintLiuCheng(cardNo);
            return ds.GetXml();
        }
        #endregion

        #region 化妆品打印
        public string PrintCosmeticsBadResponse(string cardNo)
        {
            StringBuilder strWhere = new StringBuilder();

            CosmeticsBadResponse.CosmeticsBadResponseBLL bll = new CosmeticsBadResponse.CosmeticsBadResponseBLL(hisDataObj);
            // Cosmetics adverse reaction card, printed by card number.
            DataSet ds = bll.PrintCosmeticsBadResponse(cardNo);
            return ds.GetXml();
        }
        #endregion

        #region
        /// <summary>
        /// 查询不良事件单
        /// </summary>
        /// <returns></returns>
        public string GetBlyqByCardNo(string cardNo)
        {
            ZYBLL.FallEventNewHS.FallEventNewHSBLL bll = new ZYBLL.FallEventNewHS.FallEventNewHSBLL(hisDataObj);
            // A null card number becomes "" via ??, and quotes are doubled, e.g. NE'1 gives
            // CARD_NO='NE''1'. Only rows with CANCEL_DATA=0 are kept, highest AUTO_ID first. The
            // fragment ends with ORDER BY, so it can only sit at the very end of the statement
            // GetBlyqList builds.
            string strWhere = "AND A.CARD_NO='" + (cardNo ?? "").Replace("'", "''") + "' AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC";
            DataSet ds = bll.GetBlyqList(strWhere);
            return ds.GetXml();
        }
        #endregion

        #region 压力性皮肤损伤报告卡
        /// <summary>
        /// 压力性皮肤损伤 打印
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string PrintRecordPressureSoresDiscussionCardNo(string cardNo)
        {
            PressureSkinInjuryBLL bll = new PressureSkinInjuryBLL(hisDataObj);
            // Prints the pressure sore discussion record for the card, a separate query from the
            // PressureSkinInjury card print.
            DataSet ds = bll.PrintRecordPressureSoresDiscussionCardNo(cardNo);
            return ds.GetXml();
        }
        #endregion

        #region 投诉不良事件报告卡

        public string PrintComplaintEvent(string cardNo)
        {
            ComplaintEvent.ComPlaintEventBll bll = new ComplaintEvent.ComPlaintEventBll(hisDataObj);
            // Complaint event card, printed by card number.
            DataSet ds = bll.PrintComplaintEvent(cardNo);
            return ds.GetXml();
        }



        #endregion


        #region 计划外再次手术报告表
        public string PrintUnplannedReoperationReport(string cardNo)
        {
            ZYBLL.NurseEventType.NurseEventTypeBLL bll = new ZYBLL.NurseEventType.NurseEventTypeBLL(hisDataObj);
            // Same escaping as GetBlyqByCardNo, but with no cancel filter or ordering; the
            // fragment starts with AND.
            string strWhere = "AND A.CARD_NO='" + (cardNo ?? "").Replace("'", "''") + "'";
            DataSet ds = bll.GetList(strWhere);
            return ds.GetXml();
        }

        #endregion
        /// <summary>
        /// “非计划拔管”统计
        /// </summary>
        /// <returns></returns>
        public string DataHanding()
        {
            ProcessPageBLL bll = new ProcessPageBLL(hisDataObj);
            // Reads the static ExcelDataTable shared across all instances and pages; if it has not
            // been set, the TableName assignment below throws NullReferenceException.
            System.Data.DataTable dt = AbstractSubPage.ExcelDataTable;

            // The rename changes the shared table itself, not a copy, and sets the row element
            // name in the XML to table1. It must happen before Copy so the copy carries the name.
            dt.TableName = "table1";
            
            // Copy is used because a DataTable can belong to only one DataSet; adding the shared
            // table directly would throw if it already sits in another DataSet and would tie it to
            // this one.
            DataSet ds = new DataSet
                                {
                                    Tables = {dt.Copy()},
                                };
            
            return ds.GetXml();
        }

        #region 质控不良事件讨论的修改人的顶戴花翎
        /// <summary>
        /// 更多信息中处置人的顶戴花翎
        /// </summary>
        /// <param name="userSysId"></param>
        /// <returns></returns>
        public string GetHlbNameBlackPicById(string userSysId)
        {
            // Looks up by user id instead of card number; unlike the other picture methods, an
            // empty or null id is passed through without a guard.
            MedicalNurseEvent.MedicalNurseEventBLL bll = new MedicalNurseEvent.MedicalNurseEventBLL(hisDataObj);
            DataSet ds = bll.GETPICHLBById(userSysId);
            if (ds == null)
            {
                return "";
            }
            else
            {
                string s = ds.GetXml();
                // 19 is the length of "</ISDEAL_BLACK_PIC>"; as elsewhere, the last occurrence is
                // taken and a missing tag yields "".
                int start = s.LastIndexOf("<ISDEAL_BLACK_PIC>", StringComparison.Ordinal);
                int end = s.LastIndexOf("</ISDEAL_BLACK_PIC>", StringComparison.Ordinal);
                if (start == -1 || end == -1)
                    return "";
                else
                    s = s.Substring(start, end - start + 19);
                return s;
            }
        }
        #endregion
    }
}
