<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ZYBLL.PrintReport.PrintReportBLL print = new ZYBLL.PrintReport.PrintReportBLL(this);
        ZYUtilTools.ZYXmlAjaxGet get = new ZYUtilTools.ZYXmlAjaxGet(Request);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        string result;
        switch (Request.Params["para"])
        {
            case "PrintAdverseTransfusionReacte":
                result = print.PrintAdverseTransfusionReacte(get.GetTextValue("cardNo"));
                break;
            case "HighRiskPressureUlcers":
                result = print.HighRiskPressureUlcers(get.GetTextValue("cardNo"));
                break;
            case "PressureSkinInjury":
                result = print.PressureSkinInjury(get.GetTextValue("cardNo"));
                break;
            case "FallEvent":
                result = print.FallEvent(get.GetTextValue("cardNo"));
                break;
            case "FallOutBed":
                result = print.FallOutBed(get.GetTextValue("cardNo"));
                break;
            case "DrugBadAction":
                result = print.DrugBadAction(get.GetTextValue("cardNo"));
                break;
            case "DrugBadActionNew":
                result = print.DrugBadActionNew(get.GetTextValue("cardNo"));
                break;
            case "SusMedInsBadEvt":
                result = print.SusMedInsBadEvt(get.GetTextValue("cardNo"));
                break;
            case "HospitalInfectPrint":
                result = print.HospitalInfectPrint(get.GetTextValue("cardNo"));
                break;
            case "PrintMedicalReportCardByNo":
                result = print.PrintMedicalReportCardByNo(get.GetTextValue("cardNo"), get.GetTextValue("NurseTypeProcess"), get.GetTextValue("printqx"));
                break;
            case "PrintALogisticsAdverseEventCardByNo":
                result = print.PrintALogisticsAdverseEventCardByNo(get.GetTextValue("cardNo"));
                break;
            case "PrintOutHosPressureReportByNo":
                result = print.PrintOutHosPressureReportByNo(get.GetTextValue("cardNo"));
                break;
            case "PrintHighRiskPressureSoresByNo":
                result = print.PrintHighRiskPressureSoresByNo(get.GetTextValue("cardNo"));
                break;
            case "PrintOccupationalExposureInInfectData":
                result = print.PrintOccupationalExposureInInfectData(get.GetTextValue("cardNo"));
                break;
            case "PrintAllDocument":
                result = print.PrintAllDocument(get.GetTextValue("cardNo"));
                break;
            case "PrintAllDocument1":
                result = print.PrintAllDocument1(get.GetTextValue("cardNo"));
                break;
            case "PrintAllDocument2":
                result = print.PrintAllDocument2();
                break;
            case "PrintAllDocument3":
                result = print.PrintAllDocument3();
                break;
            case "PrintAllDocument4":
                result = print.PrintAllDocument4();
                break;
            case "FallEventNew":
                result = print.FallEventNew(get.GetTextValue("cardNo"));
                break;
            case "FallEventNewHS":
                result = print.FallEventNewHS(get.GetTextValue("cardNo"), get.GetTextValue("MedicalNurseModel"), get.GetTextValue("NurseModel"));
                break;
            case "CatheterSlippageHS":
                result = print.CatheterSlippageHS(get.GetTextValue("cardNo"));
                break;
            case "CatheterSlippage":
                result = print.CatheterSlippage(get.GetTextValue("cardNo"));
                break;
            case "DrugError":
                result = print.DrugError(get.GetTextValue("cardNo"));
                break;
            case "DrugAbuseSurveyList":
                result = print.DrugAbuseSurveyList(get.GetTextValue("cardNo"));
                break;
            case "DrugAbuseSurveyNew":
                result = print.DrugAbuseSurveyNew(get.GetTextValue("cardNo"));
                break;
            case "DrugUseEventHS":
                result = print.DrugUseEventHS(get.GetTextValue("cardNo"));
                break;
            case "GetReportUserBlackPic":
                result = print.GetReportUserBlackPic(get.GetTextValue("cardNo"));
                break;
            case "GetHlbNameBlackPic":
                result = print.GetHlbNameBlackPic(get.GetTextValue("cardNo"));
                break;
            case "GetHszNameBlackPics":
                result = print.GetHszNameBlackPics(get.GetTextValue("cardNo"), get.GetTextValue("reporter"));
                break;
            case "GetHszNameBlackPic":
                result = print.GetHszNameBlackPic(get.GetTextValue("cardNo"));
                break;
            case "AdverseEventDiscussions":
                result = print.AdverseEventDiscussions(get.GetTextValue("cardNo"));
                break;
            case "AutoCardPrint":
                result = print.AutoCardPrint(get.GetTextValue("formTypeId"), get.GetTextValue("cardNo"));
                break;
            case "IsDealPrint":
                result = print.IsDealPrint(get.GetTextValue("cardNo"));
                break;
            case "PrintLiuCheng":
                result = print.PrintLiuCheng(get.GetTextValue("cardNo"));
                break;
            case "PrintCosmeticsBadResponse":
                result = print.PrintCosmeticsBadResponse(get.GetTextValue("cardNo"));
                break;
            case "GetBlyqByCardNo":
                result = print.GetBlyqByCardNo(get.GetTextValue("cardNo"));
                break;
            case "PrintRecordPressureSoresDiscussionCardNo":
                result = print.PrintRecordPressureSoresDiscussionCardNo(get.GetTextValue("cardNo"));
                break;
            case "PrintComplaintEvent":
                result = print.PrintComplaintEvent(get.GetTextValue("cardNo"));
                break;
            case "PrintUnplannedReoperationReport":
                result = print.PrintUnplannedReoperationReport(get.GetTextValue("cardNo"));
                break;
            case "DataHanding":
                result = print.DataHanding();
                break;
            case "GetHlbNameBlackPicById":
                result = print.GetHlbNameBlackPicById(get.GetTextValue("userSysId"));
                break;
            default:
                return;
        }
        send.AddTextParam("result", result);
        send.Send(Response);
    }
</script>