/*
 * Serves the AJAX calls of the drug abuse survey card page: the constructor reads the request
 * parameter "para" and runs the one matching handler, and each handler reads form values through
 * ZYXmlAjaxGet, calls DrugAbuseSurveyNewBLL and writes its reply to the response through
 * ZYXmlAjaxSend. AddData and UpdateData build a parent model with its child rows from the form,
 * run the BLL writes against a Transfer, then call ExecuteAll or RollbackTran on it and reply
 * "ok,<card number>" or "notok". The query handlers build a WHERE fragment of " AND ..." clauses
 * ending in ORDER BY and pass it to GetList. The request and response fields are set before
 * dispatch and are shared by every handler.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using TelbeTo;
using ZYModel.ZYAERS;
using System.Web.Services;
using System.ServiceModel;
using ZYUtilTools.JsonTools;
using System.Text;
using ZYHISDAL;


namespace ZYBLL.DrugAbuseSurveyNew
{
    public class BDrugAbuseSurveyNew : AbstractBound
    {
        /// <summary>
        /// Set in the constructor before any handler runs; every handler reads its input from
        /// request and writes its single reply to response.
        /// </summary>
        HttpRequest request;
        HttpResponse response;

        /// <summary>
        /// All work happens during construction: a "para" value that matches no case, or is
        /// missing, runs nothing and sends no reply.
        /// </summary>
        public BDrugAbuseSurveyNew(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                // Each case runs one handler, and that handler sends its own reply.
                switch (page.Request.Params["para"])
                {
                    case "AddData":
                        AddData();
                        break;
                    case "SearchData":
                        SearchData();
                        break;
                    case "UpdateData":
                        UpdateData();
                        break;
                    case "CancelData":
                        CancelData();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;
                    case "InFectionDetailData":
                        InFectionDetailData();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions that escape a handler end up here, are logged under category "8" with
                // the class name, and no reply is written for them.
                ZYHISDAL.ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <returns></returns>        
        private void CancelData()
        {
            // Uses a BLL built without a Transfer, so the cancel is not followed by an ExecuteAll
            // or RollbackTran call here.
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            string cardNo = ajaxget.GetTextValue("cardNo");
            // Starts as "notok" so that a false result or any swallowed exception both leave the
            // failure reply in place.
            string result = "notok";
            try
            {
                DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(hisDataObj);
                if (drugAbuseSurveyNewBLL.CancelData(cardNo))
                {
                    result = "ok";
                }
            }
            catch (Exception)
            {
            }
            ajaxsend.AddTextParam("result", result);
            ajaxsend.Send(response);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <returns></returns>        
        private void UpdateData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            // The model is built outside the try block, so an unparsable date in the form escapes
            // to the constructor's catch and no reply is sent.
            DRUG_ABUSE_SURVEY_NEW drugAbuseSurveyNewModel = GetDrugAbuseSurveyNewModel(ajaxget);
            // GetDrugAbuseSurveyNewModel never sets CARD_NO; the update needs it here because the
            // BLL updates the parent and deletes its child rows by this number.
            drugAbuseSurveyNewModel.CARD_NO = ajaxget.GetTextValue("cardNo");
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            // The BLL is given the same Transfer that ExecuteAll and RollbackTran are called on
            // below, so its DAL calls run through that object.
            DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(transfer, hisDataObj);
            string result = string.Empty;
            try
            {
                bool ok = drugAbuseSurveyNewBLL.UpdateDataParentAndChild(drugAbuseSurveyNewModel);
                if (ok)
                {
                    // A false result from ExecuteAll is turned into an exception so that the catch
                    // below rolls back; the exception message never reaches the client.
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + drugAbuseSurveyNewModel.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // The BLL reported a failed step, so everything done through the Transfer so
                    // far is rolled back.
                    transfer.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception)
            {
                // Catches both BLL exceptions and the one thrown above when ExecuteAll fails.
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxsend.AddTextParam("result", result);
            ajaxsend.Send(response);
        }


        /// <summary>
        /// 根据卡号查询
        /// </summary>
        /// <returns></returns>        
        private void GetDataByCardNo()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(hisDataObj);
            string cardNo = ajaxget.GetTextValue("cardNo");
            // With no card number no card filter is added, so every card that is not cancelled is
            // returned.
            if (cardNo != "" && cardNo != null)
            {
                // Single quotes are doubled so the value stays inside the SQL literal, for example
                // O'B becomes 'O''B'.
                strWhere.Append(" AND CARD_NO='" + cardNo.Replace("'", "''") + "'");
            }
            // The fragment always starts with AND; ORDER BY has to be appended after every filter
            // because it must end the statement. CANCEL_DATA=0 leaves out cancelled cards.
            strWhere.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");
            DataSet ds = drugAbuseSurveyNewBLL.GetList(strWhere.ToString());
            // Child rows are fetched by the same card number, even when it is empty.
            DataSet ds1 = drugAbuseSurveyNewBLL.InFectionDetailData(cardNo);
            // The two outcomes reply under different keys: "ds_CosmeticsBadChild" = "notok" when
            // there is no table, otherwise "result_CosmeticsBadChild" = "ok" plus the rows under
            // "list_CosmeticsBadChild".
            if (ds1.Tables[0] == null || ds1 == null)
            {
                ajaxsend.AddTextParam("ds_CosmeticsBadChild", "notok");
            }
            else
            {
                ajaxsend.AddTextParam("result_CosmeticsBadChild", "ok");
                ajaxsend.AddCollectParam("list_CosmeticsBadChild", ds1.Tables[0]);
            }
            // The parent rows are always sent as a collection under "list", whatever happened with
            // the child rows.
            ajaxsend.AddCollectParam("list", ds.Tables[0]);
            ds1.Dispose();
            ds.Dispose();
            ajaxsend.Send(response);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>        
        private void SearchData()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(hisDataObj);
            string beginDate = ajaxget.GetTextValue("text_begin_date");
            string endDate = ajaxget.GetTextValue("text_end_date");
            string userCode = ajaxget.GetTextValue("hidPermissionId");
            string deptCode = ajaxget.GetTextValue("hidDeptCode");
            if (beginDate != "" && beginDate != null)
            {
                // Dates are expected as yyyy-mm-dd; a value D becomes to_date('D 00:00:00', ...),
                // so the whole first day is included.
                strWhere.Append(" AND FILL_FORM_DATE>=to_date('" + beginDate.Replace("'", "''") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (endDate != "" && endDate != null)
            {
                // The end bound uses 23:59:59, so cards filled in at any time on the end day still
                // match.
                strWhere.Append(" AND FILL_FORM_DATE<=to_date('" + endDate.Replace("'", "''") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            strWhere.Append(" AND 1=1 ");
            strWhere.Append(" AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");
            DataSet ds = drugAbuseSurveyNewBLL.GetList(strWhere.ToString());
            // These static members hold the latest search result and the requested column list for
            // other code that reads them.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxget.GetTextValue("excelColumns");
            // Unlike GetDataByCardNo, this handler sends the rows as one JSON text value under
            // "list".
            string jsonStr = CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxsend.AddTextParam("list", jsonStr);
            ajaxsend.Send(response);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>        
        private void AddData()
        {
            string result = string.Empty;
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(transfer, hisDataObj);
            // Built outside the try block, so a bad date value escapes to the constructor's catch
            // without a reply or a rollback.
            DRUG_ABUSE_SURVEY_NEW drugAbuseSurveyNewModel = GetDrugAbuseSurveyNewModel(ajaxget);
            try
            {
                // The BLL assigns AUTO_ID and CARD_NO to this model, which is why the success
                // reply can read CARD_NO afterwards.
                bool ok = drugAbuseSurveyNewBLL.AddDataParentAndChild(drugAbuseSurveyNewModel);
                if (ok)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + drugAbuseSurveyNewModel.CARD_NO;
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
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxsend.AddTextParam("result", result);
            ajaxsend.Send(response);
        }
        /// <summary>
        /// 根据AjaxGet获得吸毒报表新修订（母）DRUG_ABUSE_SURVEY_NEW实体
        /// </summary>
        /// <param name="ajaxGet">ajaxGet</param> 
        /// <returns>吸毒报表新修订（母）DRUG_ABUSE_SURVEY_NEW实体</returns>      
        private DRUG_ABUSE_SURVEY_NEW GetDrugAbuseSurveyNewModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Copies each form key to one column; date fields are converted only when their key is
            // non-empty and otherwise keep the model's default, while AUTO_ID and CARD_NO are left
            // for the caller or the BLL to set.
            DRUG_ABUSE_SURVEY_NEW drugAbuseSurveyNewModel = new DRUG_ABUSE_SURVEY_NEW();
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("FillFormDate")))
            {
                drugAbuseSurveyNewModel.FILL_FORM_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("FillFormDate"));
            }
            drugAbuseSurveyNewModel.CONSULTATION_TYPE = ajaxGet.GetTextValue("ConsultationType");
            drugAbuseSurveyNewModel.OUTPATIENT_NUM = ajaxGet.GetTextValue("OutpatientNum");
            drugAbuseSurveyNewModel.P_NAME = ajaxGet.GetTextValue("PName");
            drugAbuseSurveyNewModel.P_SEX = ajaxGet.GetTextValue("PSex");
            // The key is read as "Brithday" and must match the client's key exactly.
            if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("Brithday")))
            {
                drugAbuseSurveyNewModel.BIRTH_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("Brithday"));
            }
            drugAbuseSurveyNewModel.HOUSE_REGIST_PROVINCE = ajaxGet.GetTextValue("Province");
            drugAbuseSurveyNewModel.HOUSE_REGIST_CITY = ajaxGet.GetTextValue("City");
            drugAbuseSurveyNewModel.HOUSE_REGIST_COUNTY = ajaxGet.GetTextValue("County");
            drugAbuseSurveyNewModel.CURRENT_RESIDENCE_PROVINCE = ajaxGet.GetTextValue("CurrentProvince");
            drugAbuseSurveyNewModel.CURRENT_RESIDENCE_CITY = ajaxGet.GetTextValue("Currentcity");
            drugAbuseSurveyNewModel.CURRENT_RESIDENCE_COUNTY = ajaxGet.GetTextValue("Currentcounty");
            drugAbuseSurveyNewModel.MARRY_STATUS = ajaxGet.GetTextValue("MarryStatus");
            drugAbuseSurveyNewModel.EMPLOYMENT_STATUS = ajaxGet.GetTextValue("Employment");
            drugAbuseSurveyNewModel.EDUCTION_DEGREE = ajaxGet.GetTextValue("EducationDegree");
            drugAbuseSurveyNewModel.PRIMARY_ILL = ajaxGet.GetTextValue("PrimaryIll");
            drugAbuseSurveyNewModel.THIS_CLINICAL_DIAGNOSIS = ajaxGet.GetTextValue("ThisClinicalDiagnosis");
            drugAbuseSurveyNewModel.IS_SHARED_SYRINGES = ajaxGet.GetTextValue("IsSharedSyringes");
            // Key names such as "UseDugePlace" are read exactly as the client sends them.
            drugAbuseSurveyNewModel.USE_DRUG_PLACE = ajaxGet.GetTextValue("UseDugePlace");
            drugAbuseSurveyNewModel.USE_DRUG_DESCRIPTION = ajaxGet.GetTextValue("UseDrugDescription");
            drugAbuseSurveyNewModel.DRUG_LEAD_REASULT = ajaxGet.GetTextValue("DrugLeadReasult");
            drugAbuseSurveyNewModel.PROCESSING_RESULT = ajaxGet.GetTextValue("ProcessingResult");
            drugAbuseSurveyNewModel.REPORTER = ajaxGet.GetTextValue("Reporter");
            drugAbuseSurveyNewModel.REPORT_DEPT = ajaxGet.GetTextValue("ReportDept");
            drugAbuseSurveyNewModel.REPORT_COMPANY = ajaxGet.GetTextValue("ReportCompany");
            drugAbuseSurveyNewModel.CONTACTS = ajaxGet.GetTextValue("Contacts");
            drugAbuseSurveyNewModel.MEDICAL_DRUG = ajaxGet.GetTextValue("MedicalDrug");
            drugAbuseSurveyNewModel.NON_MEDICAL_PSY_SUBSTANCES = ajaxGet.GetTextValue("NonMedicalPsySubstances");
            drugAbuseSurveyNewModel.GIVE_DRUG_ROUTE_SELECT = ajaxGet.GetTextValue("GiveDrugRouteSelect");
            drugAbuseSurveyNewModel.USE_DRUG_REASON_SELECT = ajaxGet.GetTextValue("UseDrugReasonSelect");
            drugAbuseSurveyNewModel.GET_WAY_SELECT = ajaxGet.GetTextValue("GetWaySelect");
            drugAbuseSurveyNewModel.NATION = ajaxGet.GetTextValue("Nation");
            // The "other" free-text values come from generic element keys such as "text", "text6"
            // and "Text20"; renaming those form elements on the client would leave these columns
            // empty.
            drugAbuseSurveyNewModel.OTHER_MARRY = ajaxGet.GetTextValue("text");
            drugAbuseSurveyNewModel.OTHER_WORK = ajaxGet.GetTextValue("text6");
            drugAbuseSurveyNewModel.OTHER_PLACE = ajaxGet.GetTextValue("Text20");
            drugAbuseSurveyNewModel.OTHER_MEDICAL = ajaxGet.GetTextValue("text11");
            drugAbuseSurveyNewModel.OTHER_NO_MEDICAL = ajaxGet.GetTextValue("text12");
            drugAbuseSurveyNewModel.OTHER_ROUTE = ajaxGet.GetTextValue("Text13");
            drugAbuseSurveyNewModel.OTHER_REASON = ajaxGet.GetTextValue("Text14");
            drugAbuseSurveyNewModel.OTHER_GET = ajaxGet.GetTextValue("Text15");
            drugAbuseSurveyNewModel.OTHER_NATION = ajaxGet.GetTextValue("text1");
            drugAbuseSurveyNewModel.HOSPITAL_NAME = ajaxGet.GetTextValue("Text16");
            drugAbuseSurveyNewModel.INDIVIDUAL_CLINIC = ajaxGet.GetTextValue("Text17");
            drugAbuseSurveyNewModel.RETAIL_DRUGSTORE = ajaxGet.GetTextValue("Text18");

            // The child rows travel inside the parent model, and the BLL later stamps each one
            // with the parent's card number.
            drugAbuseSurveyNewModel.DRUG_ABUSE_SURVEY_NEW_CHILD = GetCoseInfo(ajaxGet);
            return drugAbuseSurveyNewModel;
        }

        /// <summary>
        /// 根据AjaxGet获得吸毒报表新修订（子）DRUG_ABUSE_SURVEY_NEW_CHILD实体集合
        /// </summary>
        /// <param name="ajaxGet">ajaxGet</param> 
        /// <returns></returns>      
        private IList<DRUG_ABUSE_SURVEY_NEW_CHILD> GetCoseInfo(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Reads the row count from "CoseCount", then reads keys suffixed with the row index: a
            // count of "2" reads DrugName0 and DrugName1, and so on. An empty count gives an empty
            // list, while a non-numeric count throws a FormatException.
            IList<DRUG_ABUSE_SURVEY_NEW_CHILD> cosmeticsBadChildList = new List<DRUG_ABUSE_SURVEY_NEW_CHILD>();
            // The Int32 result is widened to decimal, and the loop compares the int index against
            // it.
            decimal countOrcl = String.IsNullOrEmpty(ajaxGet.GetTextValue("CoseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("CoseCount"));
            for (int i = 0; i < countOrcl; i++)
            {
                DRUG_ABUSE_SURVEY_NEW_CHILD drugAbuse = new DRUG_ABUSE_SURVEY_NEW_CHILD();
                drugAbuse.DRUG_NAME = ajaxGet.GetTextValue("DrugName" + i);
                // An empty first-use time leaves the field at its default instead of failing the
                // conversion.
                if (!String.IsNullOrEmpty(ajaxGet.GetTextValue("FirstUseTime" + i)))
                {
                    drugAbuse.FIRST_USE_DRUG_TIME = Convert.ToDateTime(ajaxGet.GetTextValue("FirstUseTime" + i));
                }
                drugAbuse.DOSAGE_FORM = ajaxGet.GetTextValue("DosageForm" + i);
                drugAbuse.SPECIFICATIONS = ajaxGet.GetTextValue("Specifications" + i);
                drugAbuse.ADMINISTRATION_DOSE = ajaxGet.GetTextValue("AdministrationDose" + i);
                drugAbuse.MEDICATION_DURATION = ajaxGet.GetTextValue("MedicationDuration" + i);
                drugAbuse.USE_DRUG_REESAON = ajaxGet.GetTextValue("UseDrugReason" + i);
                drugAbuse.GET_WAY = ajaxGet.GetTextValue("GetWay" + i);
                drugAbuse.EACH_PAY = ajaxGet.GetTextValue("EachPay" + i);
                cosmeticsBadChildList.Add(drugAbuse);
            }
            return cosmeticsBadChildList;
        }

        /// <summary>
        /// 查询感染状态
        /// </summary>
        /// <returns></returns>        
        public void InFectionDetailData()
        {
            StringBuilder strWhere = new StringBuilder();
            ZYUtilTools.ZYXmlAjaxGet ajaxget = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxsend = new ZYUtilTools.ZYXmlAjaxSend();
            DrugAbuseSurveyNewBLL drugAbuseSurveyNewBLL = new DrugAbuseSurveyNewBLL(hisDataObj);
            // This handler reads the key "card_no", unlike the "cardNo" key used by the other
            // handlers.
            string cardNo = ajaxget.GetTextValue("card_no");
            DataSet ds = drugAbuseSurveyNewBLL.InFectionDetailData(cardNo);
            // The result is sent as JSON text under "list", the same shape SearchData uses.
            ajaxsend.AddTextParam("list", CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();
            ajaxsend.Send(response);
        }
    }

}
