/*
 * Handles the ajax requests for two kinds of nursing report cards: high-risk pressure ulcer cards
 * and medical-device-related pressure injury cards. The constructor reads the "para" request value
 * and runs the one matching handler. Each handler reads form values through ZYXmlAjaxGet, calls
 * HighRiskPressureUlcersBLL, and writes one reply through ZYXmlAjaxSend. Save handlers pass the
 * BLL a Transfer, commit it, and roll it back on any failure. Search handlers build a SQL
 * condition string of " AND ..." clauses from the filters and hand it to the BLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelbeTo;
using System.Data;
using ZYUtilTools;
using System.Collections;
using System.Web;
using ZYUtilTools.JsonTools;
using Model;

namespace ZYBLL.HighRiskPressureUlcers
{
    /// <summary>
    /// 高风险压疮BLL
    /// </summary>
    public class BHighRiskPressureUlcers : AbstractBound
    {
        /// <summary>
        /// The request and response of the page that built this object, kept so every handler reads
        /// and writes the same HTTP exchange.
        /// </summary>
        HttpRequest request = null;
        HttpResponse response = null;
        public BHighRiskPressureUlcers(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            // Only the first matching handler runs. A "para" value that matches no case does
            // nothing, so no reply is written.
            try
            {
                switch (page.Request.Params["para"])
                {
                    case "AddHighRiskPressureUlcers": AddHighRiskPressureUlcers(); break;              //添加
                    case "GetReportCardDataByCardNo": GetReportCardDataByCardNo(); break;               //根据事件ID查询事件
                    case "SearchEventData": SearchEventData(); break;             //查询事件记录
                    case "UpdateHighRiskPressureUlcers": UpdateHighRiskPressureUlcers(); break;         //修改
                    case "CancelEventData": CancelEventData(); break;             //取消本次事件
                    case "UpdateCardState": UpdateCardState(); break;             //更新状态
                    case "ReviewPage": ReviewPage(); break;                       //存cache页面点击审核或者撤销之间暂存数据
                        
                    #region 医疗器械相关性压力性损伤
                    case "AddMedicalDeviceInjury": AddMedicalDeviceInjury(); break;     //添加
                    case "ModifyMedicalDeviceInjury": ModifyMedicalDeviceInjury(); break; //修改
                    case "GetReportCardDataByCardNoMDI": GetReportCardDataByCardNoMDI(); break; //ByCardNo
                    case "SearchEventDataMDI": SearchEventDataMDI(); break;               //查询
                        #endregion


                    #region 增加护士长基本信息维护
                    case "SearchDeptClassId": SearchDeptClassId(); break;                       //查询
                        #endregion
                        
                }
            }
            catch (Exception e)
            {
                // Any exception a handler does not catch ends up here. It is logged under this
                // type's name and no reply is sent, so the client gets whatever the page had
                // written before.
                ZYHISDAL.ErrorLog.AddErrorLog("1", e, GetType().Name);
            }
        }
        #region  增加护士长基本信息维护

        /// <summary>
        /// Looks up data for the department in "deptId" and returns the first table of the result
        /// as the "list" collection.
        /// </summary>
        public void SearchDeptClassId()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);
            string deptId = ajaxGet.GetTextValue("deptId");
            DataSet ds = bll.SearchDeptClassId(deptId);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Tables[0].Dispose();
            ajaxSend.Send(response);
        }
       #endregion

        #region 医疗器械相关性压力性损伤

        /// <summary>
        /// Saves a new medical-device injury card inside a Transfer. The reply is "ok," plus the
        /// card number on success, and "notok" on any failure.
        /// </summary>
        public void AddMedicalDeviceInjury()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built before the try block, so a date value that Convert.ToDateTime
            // cannot parse is not caught here. It goes to the constructor's catch, and no reply is
            // sent.
            MEDICAL_DEVICE_INJURY model = this.GetMedicalDeviceInjury(ajaxGet);

            Transfer transfer = new Transfer();
            // The BLL gets the Transfer so its work can be committed or rolled back as one unit
            // below.
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(transfer, hisDataObj);
            string result = string.Empty;

            try
            {
                bool bOK = bll.AddMedicalDeviceInjury(model);
                if (bOK)
                {
                    if (transfer.ExecuteAll())
                    {
                        // CARD_NO is read from the model after the add call, so the reply carries
                        // whatever card number the model holds at that point.
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // This exception is caught by the catch block just below. It only routes
                        // into the rollback, and its message never reaches the client.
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
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

        }


        /// <summary>
        /// Copies the medical-device injury form fields into a new model, one request key per
        /// property. Missing keys come through as whatever GetTextValue returns for them.
        /// </summary>
        public MEDICAL_DEVICE_INJURY GetMedicalDeviceInjury(ZYXmlAjaxGet ajaxGet)
        {
            MEDICAL_DEVICE_INJURY model = new MEDICAL_DEVICE_INJURY();

            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.PAT_SEXNAME = ajaxGet.GetTextValue("patSex");
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");
            model.BED_CODE = ajaxGet.GetTextValue("bedNo");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");

            string patInhosTime = ajaxGet.GetTextValue("patInhosTime");
            // An empty or missing date becomes null rather than a default date. A non-empty value
            // must parse, or Convert.ToDateTime throws.
            if (!string.IsNullOrEmpty(patInhosTime))
            {
                model.PAT_IN_HOS_TIME = Convert.ToDateTime(patInhosTime);
            }
            else { model.PAT_IN_HOS_TIME = null; }

            model.DECLARANT = ajaxGet.GetTextValue("Declarant");
            model.HEAD_NURSE = ajaxGet.GetTextValue("HeadNurse");

            string reportDate = ajaxGet.GetTextValue("ReportDate");
            if (!string.IsNullOrEmpty(reportDate))
            {
                model.REPORT_DATE = Convert.ToDateTime(reportDate);
            }
            else { model.REPORT_DATE = null; }
            
            model.REPORT_REASON = ajaxGet.GetTextValue("ReportReason");
            model.INJURY_TYPE = ajaxGet.GetTextValue("InjuryType");
            model.MEDICAL_INJURY = ajaxGet.GetTextValue("MedicalInjury");
            model.OTHER_MEDICAL_INJURY = ajaxGet.GetTextValue("OtherMedicalInjury");
            model.WHY_REASON = ajaxGet.GetTextValue("WhyReason");
            model.PREVENT_METHOD = ajaxGet.GetTextValue("PreventMethod");
            model.OTHER_PREVENT_METHOD = ajaxGet.GetTextValue("OtherPreventMethod");
            model.PRESSURE_OPNION = ajaxGet.GetTextValue("PressureOpnion");
            model.PRESSURE_OPNIONINS = ajaxGet.GetTextValue("PressureOpnionIns");
            model.SIGN = ajaxGet.GetTextValue("Sign");
            string signDate = ajaxGet.GetTextValue("SignDate");
            if (!string.IsNullOrEmpty(signDate))
            {
                model.SIGN_DATE = Convert.ToDateTime(signDate);
            }
            else { model.SIGN_DATE = null; }
            
            model.HLB_OPNION = ajaxGet.GetTextValue("HlbOpnion");
            model.SKIN = ajaxGet.GetTextValue("Skin");
            // The reporting department comes from the hidden "hidDeptName" and "hidDeptId" fields,
            // not from the patient department fields above.
            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("hidDeptName");
            model.REPORT_DEPT_ID = ajaxGet.GetTextValue("hidDeptId");


            return model;
        }
        

        /// <summary>
        /// Uses the same form mapping and transaction steps as AddMedicalDeviceInjury, but calls
        /// the modify method and takes the card number from the request.
        /// </summary>
        public void ModifyMedicalDeviceInjury()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MEDICAL_DEVICE_INJURY model = this.GetMedicalDeviceInjury(ajaxGet);
            // CARD_NO is set after the shared mapping because GetMedicalDeviceInjury does not read
            // it. It picks out the card being changed.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");


            Transfer transfer = new Transfer();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(transfer, hisDataObj);
            string result = string.Empty;

            try
            {
                bool bOK = bll.ModifyMedicalDeviceInjury(model);
                if (bOK)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // Caught by the catch block below, which rolls back and replies "notok".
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
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

        }


        public void GetReportCardDataByCardNoMDI()
        {
            StringBuilder sbSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");
            // Returns the rows for one medical-device card as a collection. Compare
            // SearchEventDataMDI, which sends its rows as JSON text.
            DataSet ds = bll.GetReportCardDataByCardNoMDI(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);

        }

        /// <summary>
        /// Builds a condition string for the medical-device card search and replies with the
        /// matching rows as JSON text in "list".
        /// </summary>
        public void SearchEventDataMDI()
        {
            StringBuilder sbSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string txtWard = ajaxGet.GetTextValue("select_zyks");
            string reportDateBegin = ajaxGet.GetTextValue("text_begin_date");
            string reportDateEnd = ajaxGet.GetTextValue("text_end_date");
            string personDeptName = ajaxGet.GetTextValue("personDeptName");
            string personDeptId = ajaxGet.GetTextValue("personDeptId");
            string Shenhe = ajaxGet.GetTextValue("Shenhe");
            // Only the two named review opinions are matched exactly. Any other non-empty "Shenhe"
            // value appends a comparison with an empty string.
            if (!string.IsNullOrEmpty(Shenhe))
            {

                if (Shenhe == "符合压力性损伤")
                    sbSql.Append(" AND PRESSURE_OPNION = '符合压力性损伤' ");
                else if (Shenhe == "不符合压力性损伤")
                    sbSql.Append(" AND PRESSURE_OPNION = '不符合压力性损伤' ");
                else sbSql.Append(" AND PRESSURE_OPNION = '' ");
            }

            if (personDeptId != "")
            {
                // Quotes in the department id are doubled by EscapeSql before it is put inside the
                // SQL literal.
                sbSql.Append(" AND REPORT_DEPT_ID='" + EscapeSql(personDeptId) + "'");
            }

            if (!string.IsNullOrEmpty(reportDateBegin))
            {
                // The date is turned into text with DateTime's default ToString. The to_date mask
                // only reads it when that text has the form year-month-day with a 24-hour time.
                sbSql.Append(" AND REPORT_DATE>=to_date('" + Convert.ToDateTime(reportDateBegin) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(reportDateEnd))
            {
                // One day is added and the comparison is strict. For a plain end date D, the bound
                // is midnight after D, so every report on day D is included.
                sbSql.Append(" AND REPORT_DATE<to_date('" + Convert.ToDateTime(reportDateEnd).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            DataSet ds = bll.SearchEventDataMDI(sbSql.ToString());
            // Unlike the by-card-number handlers, the table is turned into JSON text here and sent
            // as a text parameter.
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Cancels one medical-device card by the number in "str_cardNo" and replies "ok" or
        /// "notok" from the BLL result. It has no try block, so exceptions reach the constructor's
        /// catch.
        /// </summary>
        public void CancelEventDataMDI()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool bOK = bll.CancelEventDataMDI(cardNo);

            ajaxSend.AddTextParam("result", bOK ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        public void AddHighRiskPressureUlcers()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is built outside the try block. An unparseable date therefore goes to the
            // constructor's catch instead of producing a "notok" reply.
            HIGH_RISK_PRESSURE_ULCERS model = this.GetHighRiskPressureUlcersModel(ajaxGet);

            Transfer transfer = new Transfer();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(transfer, hisDataObj);
            string result = string.Empty;

            try
            {
                // Returns false when the BLL refuses the data. In that case nothing is committed,
                // and the Transfer is rolled back in the else branch.
                bool bOK = bll.AddHighRiskPressureUlcersDatas(model);
                if (bOK)
                {
                    if (transfer.ExecuteAll())
                    {
                        // The card number in the reply is read from the model after the add, so
                        // the client gets whatever CARD_NO holds at that point.
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // Caught right below, which rolls back the Transfer and leaves the reply
                        // as "notok".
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
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 修改
        /// </summary>
        public void UpdateHighRiskPressureUlcers()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HIGH_RISK_PRESSURE_ULCERS model = this.GetHighRiskPressureUlcersModel(ajaxGet);
            // The shared model builder does not read CARD_NO, so it is set here from the request
            // to identify the card to update.
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");

            Transfer transfer = new Transfer();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(transfer, hisDataObj);
            string result = string.Empty;

            try
            {
                bool bOK = bll.UpdateHighRiskPressureUlcersByCardNo(model);
                if (bOK)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        // Caught right below, which rolls back the Transfer and sets the reply to
                        // "notok".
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
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

        }

        public void GetReportCardDataByCardNo()
        {
            StringBuilder sbSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");
            // Returns the high-risk pressure ulcer card with the number in "cardNo" as the first
            // table, sent as the "list" collection.
            DataSet ds = bll.GetHighRiskPressureUlcersDataByCardNo(cardNo);
            ajaxSend.AddCollectParam("list", ds.Tables[0]);
            ds.Dispose();
            ajaxSend.Send(response);

        }

        /// <summary>
        /// Builds the condition string for the high-risk card search. It applies a role limit first
        /// and then the optional filters, and replies with the rows as JSON text.
        /// </summary>
        public void SearchEventData()
        {
            StringBuilder sbSql = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string txtWard = ajaxGet.GetTextValue("select_zyks");
            string reportDateBegin = ajaxGet.GetTextValue("text_begin_date");
            string reportDateEnd = ajaxGet.GetTextValue("text_end_date");
            string shenhe = ajaxGet.GetTextValue("Shenhe");
            string personDeptName = ajaxGet.GetTextValue("personDeptName");
            string personDeptId = ajaxGet.GetTextValue("personDeptId");
            // The department used for the role limit comes from the logged-in session data, not
            // from the request.
            string loginUserDeptId = hisDataObj.DeptId;
            string loginUserSysId = ajaxGet.GetTextValue("hidLoginUserSysId");

            string Permission = LoginPermissionId;
            string hidLoginUserName = LoginUser.UserName;

            //此处的角色限制根据权限判定    "10"系统管理员(实习)  "7"护理部主任, "2"  5楼服务台人员， "9"系统管理员(正式)
            if (Permission == "10" || Permission == "9" || Permission == "2")
            { }
            else if (Permission == "7")
            {
                // The role limit and the department filter further down are joined with AND. If a
                // user with this permission filters on another department, the two conditions
                // exclude each other and no rows come back.
                sbSql.Append(" AND REPORT_DEPT_ID IN('" + EscapeSql(loginUserDeptId) + "')");
            }
            else
            {
                // Every permission not listed above sees only the cards whose DECLARANT equals
                // their own user name.
                sbSql.Append(" AND DECLARANT ='" + EscapeSql(hidLoginUserName) + "'");
            }

            if (!string.IsNullOrEmpty(shenhe))
            {
                // Only these two exact values filter on review status. Any other non-empty value
                // adds no condition.
                if (shenhe == "已审核")
                    sbSql.Append(" AND REVIEW_SIGNATURSE IS NOT NULL");
                else if (shenhe == "未审核")
                    sbSql.Append(" AND REVIEW_SIGNATURSE IS NULL");
            }
            if (personDeptId != "")
            {
                sbSql.Append(" AND REPORT_DEPT_ID='" + EscapeSql(personDeptId) + "'");
            }
            if (!string.IsNullOrEmpty(reportDateBegin))
            {
                // Unlike the medical-device search, the date filter here is on ACCEPT_DATE. The
                // date is rendered with DateTime's default ToString, so it must match the to_date
                // mask.
                sbSql.Append(" AND ACCEPT_DATE>=to_date('" + Convert.ToDateTime(reportDateBegin) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(reportDateEnd))
            {
                // With the extra day and the strict less-than, a plain end date D covers all of
                // day D.
                sbSql.Append(" AND ACCEPT_DATE<to_date('" + Convert.ToDateTime(reportDateEnd).AddDays(1) + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            DataSet ds = bll.SearchHighRiskPressureUlcersData(sbSql.ToString());
            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal. For
            // example, a'b becomes a''b. A null value is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Cancels the high-risk card whose number is in "str_cardNo" and replies "ok" or "notok"
        /// from the BLL result. Exceptions are not caught here.
        /// </summary>
        public void CancelEventData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);

            string cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool bOK = bll.CancelHighRiskPressureUlcersData(cardNo);

            ajaxSend.AddTextParam("result", bOK ? "ok" : "notok");
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Holds the submitted form in the shared ASP.NET cache for a short time and replies with a
        /// key. The page can then get the data back between its review and undo clicks.
        /// </summary>
        public void ReviewPage()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            HIGH_RISK_PRESSURE_ULCERS model = this.GetHighRiskPressureUlcersModel(ajaxGet);

            if (model != null)
            {
                // A timestamp followed by a 32-digit GUID ("N" format) makes each key unique.
                // Cache.Add therefore never meets an existing entry under the same key.
                string backStr = System.DateTime.Now.ToString("yyyyMMddHHmmsss") + System.Guid.NewGuid().ToString("N");
                // The entry expires at an absolute time 30 seconds after it is added, with no
                // sliding renewal. NotRemovable stops the cache from evicting it early under
                // memory pressure, so it lasts the full 30 seconds unless it is removed
                // explicitly.
                System.Web.HttpRuntime.Cache.Add(backStr,
                                                                                       model,
                                                                                       null,
                                                                                       System.DateTime.Now.AddSeconds(30),
                                                                                       System.Web.Caching.Cache.NoSlidingExpiration,
                                                                                       System.Web.Caching.CacheItemPriority.NotRemovable,
                                                                                       null
                                                                                       );
                // The client gets "ok," plus the key and must use it within 30 seconds, or the
                // entry is gone.
                ajaxSend.AddTextParam("result", "ok," + backStr);
            }
            else ajaxSend.AddTextParam("result", "notok");

            ajaxSend.Send(response);
        }

        /// <summary>
        /// Sets the state of one card and replies "ok" only when a state was given and the BLL
        /// reports success. Otherwise it replies "notok".
        /// </summary>
        public void UpdateCardState()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();


            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // A non-numeric CARD_STATE makes Convert.ToDecimal throw here, before the try block,
            // so the constructor logs the error and no reply is sent.
            decimal cardStatue = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));//此处用-1表示没有操作
            HighRiskPressureUlcersBLL bll = new HighRiskPressureUlcersBLL(hisDataObj);
            string result = "notok";
            try
            {

                // The -1 check comes first, so when no state was sent the && stops evaluation and
                // the BLL is never called.
                if (cardStatue != -1 && bll.UpdateCardState(cardNo, cardStatue, ""))
                {
                    result = "ok";
                }
            }
            catch (Exception)
            {
            }

            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
       

        /// <summary>
        /// Maps the high-risk pressure ulcer form into a new model. This mapping is used by add,
        /// update and the review cache alike.
        /// </summary>
        public HIGH_RISK_PRESSURE_ULCERS GetHighRiskPressureUlcersModel(ZYXmlAjaxGet ajaxGet)
        {
            HIGH_RISK_PRESSURE_ULCERS model = new HIGH_RISK_PRESSURE_ULCERS();

            string cardState = ajaxGet.GetTextValue("CardState");
            // "SaveNotSubmit" maps to the save-only state and "Submit" to the submitted state. Any
            // other value leaves REPORT_CARD_STATE at the model's default.
            if (cardState == "SaveNotSubmit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.暂存不提交);
            }
            else if (cardState == "Submit")
            {
                model.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.已经提交); 
            }

            model.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            model.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");
            model.PAT_SEXNAME = ajaxGet.GetTextValue("patSex");
            model.PAT_AGE = ajaxGet.GetTextValue("patAge");
            model.PAT_NAME = ajaxGet.GetTextValue("patName");
            model.DECLARANT = ajaxGet.GetTextValue("Declarant");
            model.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosId");
            model.HEAD_NURSE = ajaxGet.GetTextValue("HeadNurse");
            model.ACCEPT_ANCEREQUIRMENTS = ajaxGet.GetTextValue("AcceptanceRequirments");
            model.DIAGNOSE = ajaxGet.GetTextValue("Diagnose");
            model.NORTON_GRADE = ajaxGet.GetTextValue("NortonGrade");

            string date = ajaxGet.GetTextValue("Date"); 
            // The "Date" field fills ACCEPT_DATE, the column that SearchEventData filters on.
            // Empty becomes null, and text that cannot be parsed throws.
            if (!string.IsNullOrEmpty(date))
            {
                model.ACCEPT_DATE = Convert.ToDateTime(date);
            }
            else { model.ACCEPT_DATE = null; }

            model.FPRSLOT = ajaxGet.GetTextValue("FPRSLOT");
            model.COMA = ajaxGet.GetTextValue("Coma");
            model.HEPATIC_FAILURE = ajaxGet.GetTextValue("HepaticFailure");
            model.HEART_FAILURE = ajaxGet.GetTextValue("HeartFailure");
            model.RESPIRATORY_FAILURE = ajaxGet.GetTextValue("RespiratoryFailure");
            model.HEMIPLEGIA = ajaxGet.GetTextValue("Hemiplegia");
            model.HEAD_HEMIPLEGIA = ajaxGet.GetTextValue("HeadHemiplegia");
            model.HIGH_PARAPLEGIA = ajaxGet.GetTextValue("HighParaplegia");
            model.PELVICFRACTURE = ajaxGet.GetTextValue("PelvicFracture");
            model.UNSTABL_EVITAL_SIGNS = ajaxGet.GetTextValue("UnstableVitalSigns");
            model.OTHER_ESSENTIALREASON = ajaxGet.GetTextValue("OtherEssentialReason");
            model.ADVANCE_AGE = ajaxGet.GetTextValue("AdvanceAge");
            model.ALBUMIN = ajaxGet.GetTextValue("Albumin");
            model.SKELE_TONIZE = ajaxGet.GetTextValue("Skeletonize");
            model.HIGH_TEDEMA = ajaxGet.GetTextValue("HeightEdema");
            model.GATISM = ajaxGet.GetTextValue("Gatism");
            model.GATISMS = ajaxGet.GetTextValue("Gatisms");
            model.OTHER_OPTIONAL = ajaxGet.GetTextValue("OtherOptional");
            model.PRECAUTION_ARYMEASURES = ajaxGet.GetTextValue("PrecautionaryMeasures");
            model.OUTCOME_STATUS = ajaxGet.GetTextValue("OutcomeStatus");
            model.ELIGIBILITY = ajaxGet.GetTextValue("Eligibility");
            model.OPTIONAL_CONDITION = ajaxGet.GetTextValue("OptionalCondition");
            // SearchEventData treats a card as reviewed when this column is not null.
            model.REVIEW_SIGNATURSE = ajaxGet.GetTextValue("ReviewSignatures");

            string signatureDate = ajaxGet.GetTextValue("SignatureDate");
            if (!string.IsNullOrEmpty(signatureDate))
            {
                model.SIGNATURE_DATE = Convert.ToDateTime(signatureDate);
            }
            else { model.SIGNATURE_DATE = null; }
            model.DECLARANT_USER_ID = ajaxGet.GetTextValue("reportUseId");
            model.REVIEW_USER_ID = ajaxGet.GetTextValue("AuditorUseId");

            string admissionTime = ajaxGet.GetTextValue("admissionTime");
            if (!string.IsNullOrEmpty(admissionTime))
            {
                model.ADMISSION_TIME = Convert.ToDateTime(admissionTime);
            }
            else { model.ADMISSION_TIME = null; }
            model.NURSELEVEL_TOPAT = ajaxGet.GetTextValue("nurseLevelToPat");
            model.NURSING_MANAGEMENT = ajaxGet.GetTextValue("nursingManagement");
            model.PRESSURE_TOOL = ajaxGet.GetTextValue("pressureTool");
            model.REVIEW = ajaxGet.GetTextValue("Review");
            model.FOLLOW = ajaxGet.GetTextValue("follow");
            string followDate = ajaxGet.GetTextValue("followDate");
            if (!string.IsNullOrEmpty(followDate))
            {
                model.FOLLOW_DATE = Convert.ToDateTime(followDate);
            }
            else { model.FOLLOW_DATE = null; }
            model.BED_NO = ajaxGet.GetTextValue("bedNo");
            model.NURSING_MANAGEMENT_OTHER = ajaxGet.GetTextValue("nursingManagementOther");
            model.LARGE_HEADNURSE = ajaxGet.GetTextValue("largeHeadNurse");
            // Like every other date here, an empty value is stored as null and a non-empty one
            // must parse as a date.
            string largeHeadNurseTime = ajaxGet.GetTextValue("largeHeadNurseTime");
            if (!string.IsNullOrEmpty(largeHeadNurseTime))
            {
                model.LARGE_HEADNURSE_TIME = Convert.ToDateTime(largeHeadNurseTime);
            }
            else { model.LARGE_HEADNURSE_TIME = null; }
            model.ADDITIONAL_CONDITIONS = ajaxGet.GetTextValue("additionalConditions");

            model.BRADEN_SOCE = ajaxGet.GetTextValue("BradenSoce");

            return model;
        }

        /// <summary>
        /// Reads an indexed list of patient-state rows. The form sends a count and then numbered
        /// keys. For example, a count of 2 reads EventPrePatState0, PatStateChild0, otherPatState0,
        /// and then the same keys ending in 1.
        /// </summary>
        private IList<MEDICAL_EVENT_PAT_STATE> GetMedicalEventPatState(ZYXmlAjaxGet ajaxGet)
        {
            IList<MEDICAL_EVENT_PAT_STATE> list = new List<MEDICAL_EVENT_PAT_STATE>();
            // A missing or empty count gives an empty list. A count that is not a number makes
            // Convert.ToInt32 throw.
            decimal count = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatStateCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatStateCount"));
            for (int i = 0; i < count; i++)
            {
                MEDICAL_EVENT_PAT_STATE model = new MEDICAL_EVENT_PAT_STATE();
                // A missing parent id becomes 0 instead of throwing, but a non-numeric one still
                // throws.
                model.PAT_STATE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPrePatState" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventPrePatState" + i));
                model.PAT_STATE_CHILD = ajaxGet.GetTextValue("PatStateChild" + i);
                model.PAT_STATE_OTHER = ajaxGet.GetTextValue("otherPatState" + i);

                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Uses the same indexed pattern for event cases: "EventCaseCount" gives the count, and
        /// EventCase, EventCaseChild and otherEventCase plus the index give each row.
        /// </summary>
        private IList<MEDICAL_EVENT_CASE> GetMedicalEventCase(ZYXmlAjaxGet ajaxGet)
        {
            IList<MEDICAL_EVENT_CASE> list = new List<MEDICAL_EVENT_CASE>();
            decimal count = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCaseCount")) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCaseCount"));
            for (int i = 0; i < count; i++)
            {
                MEDICAL_EVENT_CASE model = new MEDICAL_EVENT_CASE();
                // An empty parent id for a row is stored as 0.
                model.EVENT_CASE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventCase" + i)) ? 0 : Convert.ToInt32(ajaxGet.GetTextValue("EventCase" + i));
                model.EVENT_CASE_CHILD = ajaxGet.GetTextValue("EventCaseChild" + i);
                model.EVENT_CASE_OTHER = ajaxGet.GetTextValue("otherEventCase" + i);

                list.Add(model);
            }
            return list;
        }
    }
}
