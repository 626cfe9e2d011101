/*
 * Handles the ajax calls for the profession reveal report. The constructor reads the request's
 * para value and runs one of three actions. Each action reads its inputs through ZYXmlAjaxGet and
 * writes its reply through ZYXmlAjaxSend to the saved response. Add and update build a
 * PROFESSION_REVEAL_REPORT from the request fields with GetHighRiskPressureUlcersModel and hand it
 * to ProfessionRevealReportBLL along with a new Transfer. They call ExecuteAll only when the BLL
 * call returns true, and otherwise roll back. The read action looks up reports by card number and
 * sends back the first result table as a list.
 */
using System;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Data;

namespace ZYBLL.ProfessionRevealReport
{
    public class BProfessionRevealReport : TelbeTo.AbstractBound
    {
        /// <summary>
        /// Saved from the page in the constructor so that every action can build its ajax reader
        /// and send its reply through these fields.
        /// </summary>
        HttpRequest request;
        HttpResponse response;
        public BProfessionRevealReport(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            try
            {
                // An absent or unknown para matches no case, so no action runs and this class
                // writes no reply.
                string para = page.Request.Params["para"];
                switch (para)
                {
                    case "AddData":
                        this.AddData();
                        break;
                    case "GetProfessionRevealReportByCardNo":
                        this.GetProfessionRevealReportByCardNo();
                        break;
                    case "UpdateData":
                        this.UpdateData();
                        break;
                }
            }
            catch (Exception e)
            {
                // An exception that escapes an action is logged with "1" and the class name and is
                // not rethrown, so the client gets no reply from this class. The add and update
                // paths catch their own BLL and commit errors, so what lands here is a failed read
                // or a failure while the model is built.
                ZYHISDAL.ErrorLog.AddErrorLog("1", e, this.GetType().Name);
            }
        }
        public void AddData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            // The model is built before the try, so a bad personTitleParentId skips the rollback
            // below and goes to the constructor's catch.
            Maticsoft.Model.PROFESSION_REVEAL_REPORT model = this.GetHighRiskPressureUlcersModel(ajaxGet);
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ProfessionRevealReportBLL professionRevealReportBLL = new ProfessionRevealReportBLL(transfer, this.hisDataObj);
            string result = string.Empty;
            try
            {
                // AddDate fills CARD_ID, CARD_NO and CREAT_DATE on this same model before
                // inserting, which is why CARD_NO can be used in the reply.
                if (professionRevealReportBLL.AddDate(model))
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // This throw is caught by the catch just below, which rolls back again and
                        // keeps "notok", so the message never reaches the client.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }
        public void GetProfessionRevealReportByCardNo()
        {
            StringBuilder strSql = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            ProfessionRevealReportBLL professionRevealReportBLL = new ProfessionRevealReportBLL(this.hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL nurseTrackRemarkBLL = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(this.hisDataObj);
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = professionRevealReportBLL.GetProfessionRevealReportByCardNo(cardNo);
            // Only the first table is sent, and indexing throws if the returned set has no tables.
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(this.response);
        }
        public void UpdateData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            Maticsoft.Model.PROFESSION_REVEAL_REPORT model = this.GetHighRiskPressureUlcersModel(ajaxGet);
            // An update takes the card number sent by the client, because the model builder never
            // reads CARD_NO.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ProfessionRevealReportBLL professionRevealReportBLL = new ProfessionRevealReportBLL(transfer, this.hisDataObj);
            string result = string.Empty;
            try
            {
                if (professionRevealReportBLL.UpdateData(model))
                {
                    if (transfer.ExecuteAll())
                    {
                        // A plain "ok" is sent here; unlike adding, no card number is returned.
                        result = "ok";
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(this.response);
        }

        /// <summary>
        /// Copies the report form fields from the request into a new model and leaves CARD_ID,
        /// CARD_NO and CREAT_DATE unset for the caller or the BLL. The parent title id becomes 0
        /// when it is empty or missing, and otherwise goes through Convert.ToInt32, so "12" gives
        /// 12 while "abc" throws a FormatException to the caller.
        /// </summary>
        public Maticsoft.Model.PROFESSION_REVEAL_REPORT GetHighRiskPressureUlcersModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            Maticsoft.Model.PROFESSION_REVEAL_REPORT model = new Maticsoft.Model.PROFESSION_REVEAL_REPORT
            {
                REVEAL_NAME = ajaxGet.GetTextValue("RevealName"),
                GROUND_SITUATION = ajaxGet.GetTextValue("GroundSituation"),
                OTHER_GROUND_SITUATION = ajaxGet.GetTextValue("OtherGroundSituation"),
                INJURE_IF_CONCERN = ajaxGet.GetTextValue("InjureIfConcern"),
                SPREAD_DISEASE = ajaxGet.GetTextValue("SpreadDisease"),
                ELSE_SPREAD_DISEASE = ajaxGet.GetTextValue("ElseSpreadDisease"),
                WORK_AGE = ajaxGet.GetTextValue("WorkAge"),
                REPORT_TITLE_PARENT_ID = (decimal?)(string.IsNullOrEmpty(ajaxGet.GetTextValue("personTitleParentId")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("personTitleParentId"))),
                REPORT_TITLE_CHILD = ajaxGet.GetTextValue("PersonTitleChild"),
                REPORT_TITLE_OTHER = ajaxGet.GetTextValue("PersonTitleOther"),
            };
            return model;
        }
    }
}
