/*
 * Handles AJAX requests for drug abuse survey records. The constructor reads the "para" request
 * value and runs one of five handlers, which add, search, cancel, update or look up records by
 * card number; any exception that reaches the constructor is written to the error log under code
 * "8". Each handler reads its input through ZYXmlAjaxGet, calls DrugAbuseSurveyListBLL and writes
 * its result through ZYXmlAjaxSend to the stored response. Add and update build their record
 * through GetDrugAbuseSurveyListModel. Queries are passed as condition text that starts with " AND
 * ", has single quotes doubled in user values, and ends with the CANCEL_DATA=0 filter and
 * ordering.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using ZYDAL;
using TelbeTo;
using TelbeTo.DICT;
using ZYUtilTools;

namespace ZYBLL.DrugAbuseSurveyList
{
   public class BDrugAbuseSurveyList : AbstractBound
   {
       /// <summary>
       /// Copied from the page so each handler can build its own reader and writer; both must be
       /// set before dispatch, since the handlers run inside the constructor.
       /// </summary>
       private HttpRequest request;
       private HttpResponse response;

       public BDrugAbuseSurveyList(AbstractSubPage page)
            : base(page)
       {
           // These assignments come before the switch because every handler reads the request or
           // writes the response through these fields.
           request = page.Request;
           response = page.Response;

           try
           {
               // A missing or unknown "para" value matches no case, so nothing is written to the
               // response.
               string _param = page.Request.Params["para"];
               switch (_param)
               {
                   case "AddData":
                       AddData();
                       break;
                   case "SearchData":
                       SearchData();
                       break;
                   case "CancelData":
                       CancelData();
                       break;
                   case "UpdateData":
                       UpdateData();
                       break;
                   case "GetDataByCardNo":
                       GetDataByCardNo();
                       break;
               }
           }
           catch (Exception _err)
           {
               // GetDataByCardNo and SearchData have no catch of their own, so their failures end
               // here without a reply. So do model-building errors in AddData and UpdateData.
               ZYHISDAL.ErrorLog.AddErrorLog("8", _err, GetType().Name);
           }
       }

       /// <summary>
       /// Replies with result "1" and the matching table as "list", or result "0" when nothing is
       /// found. An empty or null card number adds no card filter, so every non-cancelled row is
       /// returned.
       /// </summary>
       private void GetDataByCardNo()
       {
           StringBuilder _strWhere = new StringBuilder();
           ZYXmlAjaxGet _ajaxGet = new ZYXmlAjaxGet(this.request);
           ZYXmlAjaxSend _ajaxSend = new ZYXmlAjaxSend();
           DrugAbuseSurveyListBLL _DrugAbuseSurveyListBLL = new DrugAbuseSurveyListBLL(hisDataObj);
           string _CardNo = _ajaxGet.GetTextValue("cardNo");
           if(_CardNo!="" && _CardNo!=null)
           {
               // Doubling quotes keeps the value inside the SQL literal; for example, AB'1 becomes
               // CARD_NO='AB''1'.
               _strWhere.Append(" AND CARD_NO='" + _CardNo.Replace("'", "''") + "'");
           }
           // ORDER BY must stay at the end of the text, so any other condition has to be appended
           // before this line.
           _strWhere.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");

           DataSet _Data = _DrugAbuseSurveyListBLL.GetList(_strWhere.ToString());
           // The null DataSet check comes first so Tables[0] is never read on a null result; an
           // empty table also gives "0".
           if (_Data == null || _Data.Tables[0] == null || _Data.Tables[0].Rows.Count <= 0)
           {
               _ajaxSend.AddTextParam("result", "0");
           }
           else
           {
               _ajaxSend.AddTextParam("result", "1");
               _ajaxSend.AddCollectParam("list", _Data.Tables[0]);
           }
           _ajaxSend.Send(this.response);
       }

       /// <summary>
       /// The "cardNo" value overwrites the CARD_NO that the model took from FormNum, so the record
       /// named by the request card is the one updated. This path uses no Transfer, unlike AddData.
       /// </summary>
       private void UpdateData()
       {
           ZYXmlAjaxGet _ajaxGet = new ZYXmlAjaxGet(this.request);
           ZYXmlAjaxSend _ajaxSend = new ZYXmlAjaxSend();
           Model.DRUG_ABUSE_SURVEY_LIST model = GetDrugAbuseSurveyListModel(_ajaxGet);
           model.CARD_NO = _ajaxGet.GetTextValue("cardNo");
           // Starting at "notok" covers both a false return from the update and a caught
           // exception.
           string _resultStr = "notok";
           try
           {
               DrugAbuseSurveyListBLL _DrugAbuseSurveyListBLL = new DrugAbuseSurveyListBLL(hisDataObj);
               if (_DrugAbuseSurveyListBLL.UpdateDataParentAndChild(model))
               {
                   _resultStr = "ok";
               }
           }
           catch (Exception)
           {
               _resultStr = "notok";
           }
           _ajaxSend.AddTextParam("result", _resultStr);
           _ajaxSend.Send(this.response);
       }

       /// <summary>
       /// Replies "ok" only when the BLL's CancelData returns true. Search and card lookup return
       /// only rows with CANCEL_DATA=0.
       /// </summary>
       private void CancelData()
       {
           ZYXmlAjaxGet _ajaxGet = new ZYXmlAjaxGet(this.request);
           ZYXmlAjaxSend _ajaxSend = new ZYXmlAjaxSend();
           string _cardNo = _ajaxGet.GetTextValue("cardNo");
           string _resultStr = "notok";
           try
           {
               DrugAbuseSurveyListBLL _DrugAbuseSurveyListBLL = new DrugAbuseSurveyListBLL(hisDataObj);
               if (_DrugAbuseSurveyListBLL.CancelData(_cardNo))
               {
                   _resultStr = "ok";
               }
           }
           catch (Exception)
           {
               _resultStr = "notok";
           }
           _ajaxSend.AddTextParam("result", _resultStr);
           _ajaxSend.Send(this.response);
       }

       /// <summary>
       /// Builds the filter from an optional date range and the operator's department, stores the
       /// table for export, and replies with the rows as JSON text under "list".
       /// </summary>
       private void SearchData()
       {
           StringBuilder _strWhere = new StringBuilder();
           ZYXmlAjaxGet _ajaxGet = new ZYXmlAjaxGet(this.request);
           ZYXmlAjaxSend _ajaxSend = new ZYXmlAjaxSend();
           DrugAbuseSurveyListBLL _DrugAbuseSurveyListBLL = new DrugAbuseSurveyListBLL(hisDataObj);
           string _TextBeginDate = _ajaxGet.GetTextValue("text_begin_date");
           string _TextEndDate = _ajaxGet.GetTextValue("text_end_date");
           string _ddlPerMissionId = LoginPermissionId;
           string _hidDeptCode = hisDataObj.DeptId; //操作员科室编码
           if (_TextBeginDate != "" && _TextBeginDate != null)
           {
               // A yyyy-mm-dd begin value gets " 00:00:00" appended, so the range starts at the
               // first second of that day in the Oracle to_date comparison.
               _strWhere.Append(" AND FILL_FORM_DATE>=to_date('" + _TextBeginDate.Replace("'", "''") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
           }

           if (_TextEndDate != "" && _TextEndDate != null)
           {
               // The end value gets " 23:59:59", so records filled in at any time on the end day
               // are still included.
               _strWhere.Append(" AND FILL_FORM_DATE<=to_date('" + _TextEndDate.Replace("'", "''") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
           }

           // Permission ids "9" and "10" skip the department filter; " AND 1=1 " adds no
           // restriction and keeps the text shape the same.
           if (_ddlPerMissionId == "9" || _ddlPerMissionId == "10")
           {
               _strWhere.Append(" AND 1=1 ");
           }
           else
           {
               // Other users see only records whose REPORT_DEPT_CODE equals their own department
               // code; a null code is concatenated as empty text.
               _strWhere.Append(" AND  REPORT_DEPT_CODE='" + (_hidDeptCode == null ? null : _hidDeptCode.Replace("'", "''")) + "'");
           }

           _strWhere.Append(" AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");

           DataSet _Data = _DrugAbuseSurveyListBLL.GetList(_strWhere.ToString());
           // Keeps the result table and the requested column list on AbstractSubPage so a later
           // export can use them.
           AbstractSubPage.ExcelDataTable = _Data.Tables[0];
           AbstractSubPage.ExcelColumns = _ajaxGet.GetTextValue("excelColumns");
           string _list = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable((_Data == null ? null : _Data.Tables[0]));
           _ajaxSend.AddTextParam("list", _list);
           _ajaxSend.Send(this.response);
       }

       private void AddData()
       {
           string _resultStr = string.Empty;
           // The Transfer is handed to the BLL, so the parent and child writes are committed by
           // ExecuteAll or undone by RollbackTran as one unit.
           Transfer trans = new Transfer();
           ZYXmlAjaxGet _ajaxGet = new ZYXmlAjaxGet(this.request);
           ZYXmlAjaxSend _ajaxSend = new ZYXmlAjaxSend();
           DrugAbuseSurveyListBLL _DrugAbuseSurveyListBLL = new DrugAbuseSurveyListBLL(trans, hisDataObj);
           Model.DRUG_ABUSE_SURVEY_LIST model = GetDrugAbuseSurveyListModel(_ajaxGet);
           try
           {
               // On success the reply is "ok," followed by the card number, for example "ok,AB1".
               bool flag = _DrugAbuseSurveyListBLL.AddDataParentAndChild(model);
               if (flag == true)
               {
                   if (trans.ExecuteAll() == true)
                   {
                       _resultStr = "ok," + model.CARD_NO;
                   }
                   else
                   {
                       _resultStr = "notok";
                       // This exception is caught below, which rolls the transfer back and keeps
                       // the result at "notok".
                       throw new Exception("提交事务时未知程序错误,请联系管理员");
                   }
               }
               else
               {
                   // A false return from the BLL rolls back whatever the transfer holds, so a
                   // partial parent or child write is not kept.
                   trans.RollbackTran();
                   _resultStr = "notok";
               }
           }
           catch (Exception)
           {
               trans.RollbackTran();
               _resultStr = "notok";
           }
           _ajaxSend.AddTextParam("result", _resultStr);
           _ajaxSend.Send(response);
       }
       
       /// <summary>
       /// 获取登记表Model
       /// </summary>
       /// <param name="ajaxGet"></param>
       /// <returns></returns>
       public Model.DRUG_ABUSE_SURVEY_LIST GetDrugAbuseSurveyListModel(ZYXmlAjaxGet ajaxGet)
       {
           // Copies each form value into the model as received, including empty ones. The two
           // dates are converted only when they are non-empty; unparsable date text makes
           // Convert.ToDateTime throw. Both callers build the model before their try block, so
           // that exception reaches the constructor's catch.
           Model.DRUG_ABUSE_SURVEY_LIST model = new Model.DRUG_ABUSE_SURVEY_LIST();
           // AddData returns this card number in its reply, while UpdateData replaces it with the
           // "cardNo" value.
           model.CARD_NO = ajaxGet.GetTextValue("FormNum");//卡号
           if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("FillFormDate")))//填表日期
           {
               model.FILL_FORM_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("FillFormDate"));
           }
           model.UNAME = ajaxGet.GetTextValue("patName");//姓名
           model.ID_CARD_NUM = ajaxGet.GetTextValue("IdCardNum");//身份证
           model.MADICAL_RECORD_NUM = ajaxGet.GetTextValue("MedicalRecordNum");//病例号
           model.HOUSEHOLE_REGISTER_PROVINCE = ajaxGet.GetTextValue("HouseProvince");//户籍地省
           model.HOUSEHOLE_REGISTER_CITY = ajaxGet.GetTextValue("HouseCity");//户籍地市
           model.HOUSEHOLE_REGISTER_COUNTY = ajaxGet.GetTextValue("HouseCounty");//户籍地县
           model.CURRENT_RESIDENCE_PROVINCE =ajaxGet.GetTextValue("Province");//现住地省
           model.CURRENT_RESIDENCE_CITY = ajaxGet.GetTextValue("City");//现住地市
           model.CURRENT_RESIDENCE_COUNTY = ajaxGet.GetTextValue("County");//现住地县
           model.SEX = ajaxGet.GetTextValue("patSex");//性别
           model.NATION =ajaxGet.GetTextValue("Nation");//民族
           if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("Brithday")))//出生日期
           {
               model.BIRTH_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("Brithday"));
           }
           model.MARRY_STATUS = ajaxGet.GetTextValue("MarryStatus");//婚姻状况
           model.EMPLOYMENT_STATUS = ajaxGet.GetTextValue("Employment");//职业
           model.EDUCTION_DEGREE = ajaxGet.GetTextValue("EducationDegree");//文化程度
           model.FIRST_ABUSE_DRUG_TIME = ajaxGet.GetTextValue("FirstAbuseTime");//首次滥用年月
           model.PAST_DRUG_ABUSE = ajaxGet.GetTextValue("DrugName");//已知滥用毒品
           model.MAIN_ABUSE_DRUG_ONE = ajaxGet.GetTextValue("AbuseDuge1");//第一主要滥用毒品
           model.FIRST_ABUSE_AGE_ONE = ajaxGet.GetTextValue("FristAbuseAge1");//第一滥用年龄
           model.GET_WAY_ONE = ajaxGet.GetTextValue("GetWay1");//第一获取方式
           model.USE_WAY_ONE = ajaxGet.GetTextValue("UseWay1");//第一使用方式
           model.ABUSE_NUM_ONE = ajaxGet.GetTextValue("AbuseNum1");//第一使用方式次数
           model.EACH_COUNT_ONE = ajaxGet.GetTextValue("EachCount1");//第一每次用量
           model.EACH_PAY_ONE = ajaxGet.GetTextValue("EachPay1");//第一每次花费
           model.MAIN_ABUSE_DRUG_TWO = ajaxGet.GetTextValue("AbuseDuge2");//第二主要滥用毒品
           model.FIRST_ABUSE_AGE_TWO = ajaxGet.GetTextValue("FristAbuseAge2");//第二滥用年龄
           model.GET_WAY_TWO = ajaxGet.GetTextValue("GetWay2");//第二获取方式
           model.USE_WAY_TWO = ajaxGet.GetTextValue("UseWay2");//第二使用方式
           model.ABUSE_NUM_TWO = ajaxGet.GetTextValue("AbuseNum2");//第二使用方式次数
           model.EACH_COUNT_TWO = ajaxGet.GetTextValue("EachCount2");//第二每次用量
           model.EACH_PAY_TWO = ajaxGet.GetTextValue("EachPay2");//第二每次花费
           model.MAIN_ABUSE_DRUG_THREE = ajaxGet.GetTextValue("AbuseDuge3");//第三主要滥用毒品
           model.FIRST_ABUSE_AGE_THREE = ajaxGet.GetTextValue("FristAbuseAge3");//第三滥用年龄
           model.GET_WAY_THREE = ajaxGet.GetTextValue("GetWay3");//第三获取方式
           model.USE_WAY_THREE = ajaxGet.GetTextValue("UseWay3");//第三使用方式
           model.ABUSE_NUM_THREE = ajaxGet.GetTextValue("AbuseNum3");//第三使用方式次数
           model.EACH_COUNT_THREE = ajaxGet.GetTextValue("EachCount3");//第三每次用量
           model.EACH_PAY_THREE = ajaxGet.GetTextValue("EachPay3");//第三每次花费
           model.IS_SHARED_SYRINGES = ajaxGet.GetTextValue("IsSharedSyringes");//是否共用针具
           model.ABUSE_DRUG_MAIN_REASON = ajaxGet.GetTextValue("AbuseDrugReason");//滥用毒品主要原因
           model.ABUSE_DRUG_MAIN_PLACE = ajaxGet.GetTextValue("AbuseDugePlace");//滥用毒品主要场所
           model.BODY_FLUID_TEST = ajaxGet.GetTextValue("PeoFluidTest");//体液检测
           model.DETECTION_DRUG = ajaxGet.GetTextValue("DetectionDrug");//检测毒品
           model.HIV_INSPECT = ajaxGet.GetTextValue("HIVCheck");//HIV检测
           model.IS_TREATMENT_ACCEPT = ajaxGet.GetTextValue("IsTreatment");//是否接受治疗
           model.IS_FIRST_TREATMENT = ajaxGet.GetTextValue("IsFristTreatment");//是否首次治疗
           model.REPORTER = ajaxGet.GetTextValue("Reporter");//报告人
           model.REPORT_UNIT = ajaxGet.GetTextValue("ReportCompany");//报告单位
           // SearchData compares this stored department code with the operator's department for
           // users whose permission is not "9" or "10".
           model.REPORT_DEPT_CODE = ajaxGet.GetTextValue("hidDeptCode");//操作员科室编码
           model.DRUG_ABUSE_HISTORY = ajaxGet.GetTextValue("DrugAbuseHistory");//药物滥用史
           model.DIAGNOSTIC_BASIS = ajaxGet.GetTextValue("DiagnosticBasis");//诊断依据
           model.DRUG_DEPENDENCE = ajaxGet.GetTextValue("DrugDependence");//药物依赖
           model.DRUG_ABUSE = ajaxGet.GetTextValue("DrugAbuse");//药物滥用
           // These free-text fields are read under the exact keys written here; Text19 and Text20
           // start with a capital letter, unlike the others.
           model.TEXT = ajaxGet.GetTextValue("text");
           model.TEXT6 = ajaxGet.GetTextValue("text6");
           model.TEXT2 = ajaxGet.GetTextValue("text2");
           model.TEXT19 = ajaxGet.GetTextValue("Text19");
           model.TEXT20 = ajaxGet.GetTextValue("Text20");
           model.TEXT3 = ajaxGet.GetTextValue("text3");
           model.TEXT7 = ajaxGet.GetTextValue("text7");
           model.TEXT8 = ajaxGet.GetTextValue("text8");
           return model;
       }
   }
}
