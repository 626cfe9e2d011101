/*
 * Serves the AJAX requests behind the adverse-event detail statistics pages and answers each with
 * a JSON table. The constructor reads the "para" request value and runs one handler. Each handler
 * reads form values through ZYXmlAjaxGet and builds a SQL WHERE fragment as text, mostly starting
 * from the date conditions of ZYAERSPubClass.GetStrWhereByDateType, with each added condition
 * starting with AND. It passes that fragment to DetailStatisticForCardBll and sends the rows back
 * under "list". Several handlers also leave their result in static export slots on
 * AbstractSubPage. Free text is quoted through EscapeSqlText, and ids go in unquoted through
 * ToSqlNumber.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using ZYBLL.PublicClass;
using ZYBLL.SummaryStatistics;
using ZYHISDAL;
using TelbeTo;
using ZYUtilTools;
using System.Text;

namespace ZYBLL.DetailStatisticForCard
{
    /// <summary>
    /// Does all of its work inside the constructor, so creating an instance is what answers the
    /// request; hisDataObj, LoginUser and LoginPermissionId come from the AbstractBound base.
    /// </summary>
    public class BDetailStatisticForCard : AbstractBound
    {
        /// <summary>
        /// Request and response are captured from the page before the switch runs, because every
        /// handler is called from the constructor and reads the form from _request and writes its
        /// reply to _response.
        /// </summary>
        private readonly HttpRequest _request;
        private readonly HttpResponse _response;

        public BDetailStatisticForCard(AbstractSubPage page)
            : base(page)
        {
            _request = page.Request;
            _response = page.Response;

            try
            {
                // A missing or unrecognised "para" value matches no case, so nothing is queried
                // and this class writes no reply at all.
                switch (page.Request.Params["para"])
                {
                    //获取各类事件对应表单详细统计
                    case "GetMeidcalAndNurseDataByEventType":
                        // ExcelDataTable and ExcelColumns are reached through the type name, so
                        // they are static and outlive this request; clearing them first means that
                        // if the query throws, a later export finds nothing rather than the
                        // previous request's table.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetMeidcalAndNurseDataByEventType();
                        break;

                    //获取各类事件对应表单类别详细统计
                    case "GetMedicalAndNurseDataByDetailEventType":
                        GetMedicalAndNurseDataByDetailEventType();
                        break;

                    //获取药物详细统计数据
                    case "GetDrugStatisticDataByDrug":
                        GetDrugStatisticDataByDrug();
                        break;

                    //获取投诉分析
                    case "GetComPlaintAnaly":
                        GetComPlaintAnaly();
                        break;

                    //获取门诊事件归类统计
                    case "GetOutPatientBadEvent":
                        GetOutPatientBadEvent();
                        break;

                    //获取事件等级统计
                    case "GetEventLevelStatic":
                        GetEventLevelStatic();
                        break;

                    //获取子事件类型
                    case "GetChildEventType":
                        GetChildEventType();
                        break;

                    //获取护理类事件中一般医疗差错、隐患、护理文件书写问题、批评、表扬关联的各护理项目信息
                    case "GetNurseLevenData":
                        GetNurseLevenData();
                        break;

                    //获取护理类事件中指定病种、诊断项目的插管、肠瘘、插胃管、约束带事件指定季度，上季度，上年度的比较
                    case "GetNurseQuarterYearCompare":
                        GetNurseQuarterYearCompare();
                        break;

                    //获取事件名称详细信息列表
                    case "GetEventCauseData":
                        GetEventCauseData();
                        break;

                    //获取护理不良发生事件子表单
                    case "GetChildEventCase":
                        GetChildEventCase();
                        break;

                    //获取五元结构的床上类跌倒坠床
                    case "GetFiveYuanFallDropOfBedListType":
                        // Same reset as the first case, so a failed five-element fall query cannot
                        // leave an older table behind for export.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        GetFiveYuanFallDropOfBedListType();
                        break;
                    case "GetAnalysisReportData":
                        GetAnalysisReportData();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from a handler is logged here with category "7" and the class name
                // and is not rethrown; that includes a date that won't parse or an empty drug
                // summary. Because Send is the last step of every handler, a failed handler sends
                // no reply.
                ErrorLog.AddErrorLog("7", ex, GetType().Name);
            }
        }

        /// <summary>
        /// 获取统计分析数据表
        /// </summary>
        private void GetAnalysisReportData() {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            // Only the value "Quarter" builds the report; for any other statisticalDate the
            // DataSet stays empty and dt stays null.
            string dateType = getData.GetTextValue("statisticalDate");
            string quarterText = getData.GetTextValue("txtQuarter");
            string quarter = getData.GetTextValue("selQuarter");

            DataTable dt = null;
            DataSet ds = new DataSet();
            if (dateType == "Quarter")
            {
                //统计数据
                dt = bll.GetAnalysisReportData(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "季度数据";
                // The copy, not dt itself, goes into the DataSet, so the DataSet holds a table of
                // its own while dt is reassigned by the next query.
                ds.Tables.Add(dt.Copy());

                //事件类型统计
                dt = bll.GetNurseEventTye(quarterText, quarter,"护理不良事件统计");
                dt.TableName = "事件类型统计";
                ds.Tables.Add(dt.Copy());

                //科室分布统计
                dt = bll.GetNurseDeptType(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "科室分布统计";
                ds.Tables.Add(dt.Copy());

                //事件级别统计
                dt = bll.GetGrateType(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "事件级别统计";
                ds.Tables.Add(dt.Copy());

                //跌倒地点统计
                dt = bll.GetFallEvnetPlace(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "跌倒地点统计";
                ds.Tables.Add(dt.Copy());

                //跌倒发生科室统计
                dt = bll.GetFallEvnetDept(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "跌倒发生科室统计";
                ds.Tables.Add(dt.Copy());

                //跌倒伤害级别统计
                dt = bll.GetFallEvnetInjury(quarterText, quarter, "护理不良事件统计");
                dt.TableName = "跌倒伤害级别统计";
                ds.Tables.Add(dt.Copy());
            }

            if (dt != null) {
                dt.Dispose();
            }

            if (ds != null) {
                ds.Dispose();
            }

            // The whole DataSet of seven tables is published for export, while the "list" reply
            // below is built only from dt, which after the quarter branch refers to the last
            // query, the fall injury levels.
            AbstractSubPage.ExcelDataSet = ds;
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            sendData.Send(_response);
        }

        /// <summary>
        /// 获取五元结构的床上类跌倒坠床
        /// </summary>
        public void GetFiveYuanFallDropOfBedListType()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            // Role, user code and department come from the login session; the department id is
            // escaped because it is placed inside quoted IN('...') lists below.
            string roleId = LoginPermissionId;
            string loginUserCode = LoginUser.UserCode;
            string loginUserDeptId = EscapeSqlText(hisDataObj.DeptId);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            //护理部用户获取登陆用户权限只能看见与自己有关的卡片
            if (roleId == "7")
            {
                ZYBLL.ProcessPage.ProcessPageBLL processPageBLL =
                    new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                // The department mapped to the user code replaces the session department only when
                // the mapping returns a non-empty value; otherwise the session department stays.
                string userDeptId = processPageBLL.GetDeptMaoppingHarm(loginUserCode);
                if (!string.IsNullOrEmpty(userDeptId))
                {
                    loginUserDeptId = userDeptId;
                }

                // Adds cards whose processing log names the department as processing, head
                // processing or duty department, limited to log rows with CARD_TYPE 2 or above.
                string strRelevantCard = " OR A.CARD_NO IN " +
                                     " (SELECT DISTINCT CARD_NO " +
                                     "  FROM DATA_PROCESSING_LOG " +
                                     "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  HEAD_PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  DUTY_DEPTMENT_ID IN ('" + loginUserDeptId + "')) " +
                                     "  AND CARD_TYPE >= 2) ";
                // The parentheses keep the OR inside, giving "AND (A.REPORT_DEPT_ID IN('D') OR
                // A.CARD_NO IN (...))", so the date conditions still apply to cards found through
                // the log.
                strWhere.Append(" AND (A.REPORT_DEPT_ID IN('" + loginUserDeptId + "')").Append(strRelevantCard.ToString()).Append(")");
            }
            string pageType = getData.GetTextValue("pageType");
            string queryType = getData.GetTextValue("QueryType");
            string fiveYuanType = getData.GetTextValue("FiveYuanType");
            // FiveYuanType picks the fall category and QueryType is forwarded with the built
            // filter; the result is also kept in ExcelDataTable for export.
            DataTable dt = bll.GetFiveYuanFallDropOfBedListType(fiveYuanType, strWhere.ToString(), queryType);
            AbstractSubPage.ExcelDataTable = dt;
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取护理不良发生事件子表单
        /// </summary>
        public void GetChildEventCase()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);

            string cardType = getData.GetTextValue("CardType");
            string queryType = getData.GetTextValue("QueryType");
            string parentId = getData.GetTextValue("parentId");
            string cardState = getData.GetTextValue("CardState");
           
            // The parent id only enters the SQL as a number: "12" gives "C.PARENT_ID=12", while
            // "x" gives "C.PARENT_ID=NULL", which never compares true in SQL and so returns no
            // rows.
            strWhere.Append("  AND C.PARENT_ID=" + ToSqlNumber(parentId));
            // CardType and CardState are handed to the BLL as separate arguments rather than being
            // added to the WHERE text here.
            DataTable dt = bll.GetChildEventCase(strWhere.ToString(), cardType, cardState);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取事件发生原因统计
        /// </summary>
        public void GetEventCauseData()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);

            string cardType = getData.GetTextValue("FcCardType");
            string queryType = getData.GetTextValue("QueryType");
            string cardState = getData.GetTextValue("CardState");
            //事件来源
            string pageType = getData.GetTextValue("flag");
            //事件名称
            string cardChildType = getData.GetTextValue("FcCardTypeChild");
            
            DataTable dt = bll.GetEventCauseData(strWhere.ToString(), cardType, cardState, pageType, cardChildType);

            // The table is wrapped in a DataSet because GetMenuTreeJson takes a DataSet; it nests
            // rows by linking each PARENT_ID to a CASE_ID.
            DataSet dtSource = new DataSet();
            dtSource.Tables.Add(dt);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetMenuTreeJson(dtSource, "CASE_ID", "PARENT_ID"));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }
        
        /// <summary>
        /// 获取护理项目信息
        /// </summary>
        public void GetNurseQuarterYearCompare()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            // Starts from an empty builder instead of the shared date conditions, so the only
            // filter this handler adds is the year.
            StringBuilder strWhere = new StringBuilder();
            string roleId = getData.GetTextValue("Permission").Trim();
            string loginUserCode = getData.GetTextValue("hidLoginUserCode");
            string loginUserDeptId = getData.GetTextValue("hidLoginUserDeptId");
            string nurseTypeProcess = getData.GetTextValue("NurseTypeProcess");
            string nurseSearchType = getData.GetTextValue("NurseSearchType");
            string year = getData.GetTextValue("txtYear");
            string statisticalType = getData.GetTextValue("StatisticalType");
            //插胃管，插管，肠瘘，约束项
            string eventTypeSc = getData.GetTextValue("EventTypeSc");

            if (!string.IsNullOrEmpty(year))
            {
                // The year is matched as the four-character text from TO_CHAR, so "2023" matches
                // any report date in that calendar year; an empty year adds no filter.
                strWhere.Append(" AND TO_CHAR(A.REPORT_DATE, 'YYYY') = '" + EscapeSqlText(year) + "'");
            }

            // The year goes to the BLL again, alongside StatisticalType and the tube and restraint
            // item selection from EventTypeSc; the result is kept for export.
            DataTable dt = bll.GetNurseQuarterYearCompare(strWhere.ToString(), statisticalType, year, eventTypeSc);
            AbstractSubPage.ExcelDataTable = dt;
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取护理类事件中一般医疗差错、隐患、护理文件书写问题、批评、表扬关联的各护理项目信息
        /// </summary>
        public void GetMeidcalAndNurseDataByEventType()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            string roleId = LoginPermissionId;
            string loginUserCode = LoginUser.UserCode;
            // The session department is escaped because it is quoted inside IN('...') lists in the
            // role "7" filter.
            string loginUserDeptId = EscapeSqlText(hisDataObj.DeptId);
            string cardState = getData.GetTextValue("CardState");
            string nurseTypeProcess = getData.GetTextValue("NurseTypeProcess");
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            //护理部用户获取登陆用户权限只能看见与自己有关的卡片
            if (roleId == "7")
            {
                ZYBLL.ProcessPage.ProcessPageBLL processPageBLL =
                    new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                // Same department mapping as the other handlers: a non-empty mapped department
                // replaces the session one.
                string userDeptId = processPageBLL.GetDeptMaoppingHarm(loginUserCode);
                if (!string.IsNullOrEmpty(userDeptId))
                {
                    loginUserDeptId = userDeptId;
                }

                // Same card subquery as above: cards in the processing log for that department,
                // with CARD_TYPE 2 or above.
                string strRelevantCard = " OR A.CARD_NO IN " +
                                     " (SELECT DISTINCT CARD_NO " +
                                     "  FROM DATA_PROCESSING_LOG " +
                                     "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  HEAD_PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  DUTY_DEPTMENT_ID IN ('" + loginUserDeptId + "')) " +
                                     "  AND CARD_TYPE >= 2) ";
                // Parentheses keep the OR from escaping the date conditions already in strWhere.
                strWhere.Append(" AND (A.REPORT_DEPT_ID IN('" + loginUserDeptId + "')").Append(strRelevantCard.ToString()).Append(")");
            }
            string pageType = getData.GetTextValue("pageType");
            string queryType = getData.GetTextValue("QueryType");
            // The medical page here takes page types 1 and 11, while the detail handler below
            // takes only 1.
            if (pageType == "Medical")
            {
                strWhere.Append(" AND PAGE_TYPE IN(1,11)");
            }
            else if (pageType == "Nurse")
            {
                // The event grade is only filtered when EventGrateDict is non-empty; any other
                // pageType adds no page or grade filter.
                string gradeType = getData.GetTextValue("EventGrateDict");
                strWhere.Append("AND PAGE_TYPE = 2");
                if (!string.IsNullOrEmpty(getData.GetTextValue("EventGrateDict")))
                {
                    strWhere.Append(" AND EVENT_GRATE= '" + EscapeSqlText(gradeType) + "'");
                }
            }
            string nurseSearchType = getData.GetTextValue("NurseSearchType");
            // State "6" is widened to states 3 and 6; any other non-empty state is compared
            // exactly as quoted text, and an empty state adds no filter.
            if (!string.IsNullOrEmpty(cardState))
            {
                if (cardState == "6")
                {
                    strWhere.Append("  AND REPORT_CARD_STATE IN (3,6)");
                }
                else
                {
                    strWhere.Append("  AND REPORT_CARD_STATE='" + EscapeSqlText(cardState) + "'");
                }
            }
            // QueryType, NurseSearchType and NurseTypeProcess are passed alongside the filter, and
            // the table is kept in ExcelDataTable for export.
            DataTable dt = bll.GetMeidcalAndNurseDataByEventType(strWhere.ToString(), queryType, nurseSearchType, nurseTypeProcess);
            AbstractSubPage.ExcelDataTable = dt;
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取各类事件对应表单数据详细统计
        /// </summary>
        public void GetMedicalAndNurseDataByDetailEventType()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            string pageType = getData.GetTextValue("pageType");
            string queryType = getData.GetTextValue("QueryType");
            string roleId = LoginPermissionId;
            string cardState = getData.GetTextValue("CardState");
            string loginUserCode = LoginUser.UserCode;
            string loginUserDeptId = EscapeSqlText(hisDataObj.DeptId);
            //护理部用户获取登陆用户权限只能看见与自己有关的卡片
            if (roleId == "7")
            {
                ZYBLL.ProcessPage.ProcessPageBLL processPageBLL =
                    new ZYBLL.ProcessPage.ProcessPageBLL(hisDataObj);
                string userDeptId = processPageBLL.GetDeptMaoppingHarm(loginUserCode);
                if (!string.IsNullOrEmpty(userDeptId))
                {
                    loginUserDeptId = userDeptId;
                }

                string strRelevantCard = " OR A.CARD_NO IN " +
                                     " (SELECT DISTINCT CARD_NO " +
                                     "  FROM DATA_PROCESSING_LOG " +
                                     "  WHERE (PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  HEAD_PROCESSE_DEPTMENT_ID IN ('" + loginUserDeptId + "') OR " +
                                     "  DUTY_DEPTMENT_ID IN ('" + loginUserDeptId + "')) " +
                                     "  AND CARD_TYPE >= 2) ";
                strWhere.Append(" AND (A.REPORT_DEPT_ID IN('" + loginUserDeptId + "')").Append(strRelevantCard.ToString()).Append(")");
            }

            // Page type 1 or 2 is added only for "Medical" or "Nurse"; any other value leaves all
            // page types in.
            if (pageType == "Medical")
            {
                strWhere.Append(" AND PAGE_TYPE=1");
            }
            else if (pageType == "Nurse")
            {
                strWhere.Append(" AND PAGE_TYPE=2");
            }
            // Grouped state codes: "6" selects 3 and 6, "23" selects 1, 21 and 44, "4" selects 23
            // and 4. Any other non-empty code matches that single state, and an empty one adds
            // nothing.
            if (!string.IsNullOrEmpty(cardState))
            {
                if (cardState == "6")
                {
                    strWhere.Append("  AND A.REPORT_CARD_STATE  IN (3,6)");
                }
                else if (cardState == "23")
                {
                    strWhere.Append("  AND A.REPORT_CARD_STATE  IN (1,21,44)");
                }
                else if (cardState == "4")
                {
                    strWhere.Append("  AND A.REPORT_CARD_STATE IN (23,4)");
                }
                else
                {
                    strWhere.Append("  AND A.REPORT_CARD_STATE='" + EscapeSqlText(cardState) + "'");
                }
            }
            //数据统计详细统计
            DataTable dt = bll.GetMedicalAndNurseDataByDetailEventType(strWhere.ToString(), queryType);
            // Wrapped in a DataSet so GetMenuTreeJson can nest rows by linking PARENT_ID to
            // TYPE_ID.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetMenuTreeJson(ds, "TYPE_ID", "PARENT_ID"));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取子统计类型
        /// </summary>
        public void GetChildEventType()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            string pageType = getData.GetTextValue("pageType");
            string queryType = getData.GetTextValue("QueryType");
            string parentId = getData.GetTextValue("parentId");
            // The parent filter is only added together with a page type, so a pageType other than
            // "Medical" or "Nurse" returns child rows for every parent.
            if (pageType == "Medical")
            {
                // The parent id is numeric-only through ToSqlNumber; non-numeric input becomes
                // NULL and matches no rows.
                strWhere.Append(" AND PAGE_TYPE=1 AND G.PARENT_ID=" + ToSqlNumber(parentId));
            }
            else if (pageType == "Nurse")
            {
                strWhere.Append(" AND PAGE_TYPE=2 AND G.PARENT_ID=" + ToSqlNumber(parentId));
            }

            // Reuses the detail query of GetMedicalAndNurseDataByDetailEventType with the parent
            // filter added, but replies with a flat list instead of a tree.
            DataTable dt = bll.GetMedicalAndNurseDataByDetailEventType(strWhere.ToString(), queryType);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取药物指标统计详细
        /// </summary>
        public void GetDrugStatisticDataByDrug()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);

            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            //性别
            if (!string.IsNullOrEmpty(getData.GetTextValue("SelectSex")))
            {
                // The sex name is compared as quoted text only when one is sent.
                strWhere.Append(" AND A.SEX_NAME='" + EscapeSqlText(getData.GetTextValue("SelectSex")) + "'");
            }
            //年龄
            string ageStage = getData.GetTextValue("SelectAge");
            string cardState = getData.GetTextValue("CardState");
            // Two age schemes share one field, with lower bounds inclusive and upper bounds
            // exclusive. "0" and "5" to "9" give bands under 1, 1–4, 5–14, 15–44, 45–64 and 65 or
            // more, while "1" to "4" give under 20, 20–39, 40–59 and 60 or more. Age 45 falls in
            // "8", not "7"; any other value adds no age filter.
            switch (ageStage)
            {
                case "0":
                    strWhere.Append("  AND A.AGE<1 ");
                    break;
                case "5":
                    strWhere.Append("  AND A.AGE>=1 AND  A.AGE<5 ");
                    break;
                case "6":
                    strWhere.Append("  AND  A.AGE>=5 AND  A.AGE<15 ");
                    break;
                case "7":
                    strWhere.Append("  AND  A.AGE>=15 AND  A.AGE<45 ");
                    break;
                case "8":
                    strWhere.Append("  AND A.AGE>=45 AND  A.AGE<65 ");
                    break;
                case "9":
                    strWhere.Append("  AND  A.AGE>=65  ");
                    break;
                case "1":
                    strWhere.Append("  AND A.AGE<20 ");
                    break;
                case "2":
                    strWhere.Append("  AND A.AGE>=20 AND  A.AGE<40");
                    break;
                case "3":
                    strWhere.Append("  AND A.AGE>=40 AND  A.AGE<60");
                    break;
                case "4":
                    strWhere.Append("  AND A.AGE>=60 ");
                    break;
            }
            string statisticalType = getData.GetTextValue("StatisticalType");
            //给药途经
            string dosageType = getData.GetTextValue("DrugApproach");
            // The route is tested on alias B when any statistical type is sent and on alias D when
            // none is.
            if (!string.IsNullOrEmpty(dosageType))
            {
                if (!string.IsNullOrEmpty(statisticalType))
                {
                    strWhere.Append("  AND B.DOSAGE_TYPE ='" + EscapeSqlText(dosageType) + "'");
                }
                else
                {
                    strWhere.Append("  AND D.DOSAGE_TYPE ='" + EscapeSqlText(dosageType) + "'");
                }
            }
            string occupation = getData.GetTextValue("occupation");
            // Profession is tested on alias M when a statistical type is sent and on alias A
            // otherwise.
            if (!string.IsNullOrEmpty(occupation))
            {
                if (statisticalType != "")
                {
                    strWhere.Append("  AND M.REPORTER_PROFESSION ='" + EscapeSqlText(occupation) + "'");
                }
                else
                {
                    strWhere.Append("  AND A.REPORTER_PROFESSION ='" + EscapeSqlText(occupation) + "'");
                }
            }
            //是否正确判断
            if (!string.IsNullOrEmpty(cardState))
            {
                // Grouped codes of the examine result: "6" selects 3 and 6, "1" selects 1, 21 and
                // 44, "23" selects 23 and 4. Any other non-empty code matches exactly, and an
                // empty one adds nothing.
                if (cardState == "6")
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (3,6)");
                }
                else if (cardState == "1")
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (1,21,44)");
                }
                else if (cardState == "23")
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT   IN (23,4)");
                }
                else
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT ='" + EscapeSqlText(cardState) + "'");
                }
            }
            //药物名称
            string drugName = getData.GetTextValue("SelectDrug");
            string queryType = getData.GetTextValue("QueryType");
            // StatisticalType "1" lists by drug and passes the drug name. "2" (route) and "3"
            // (profession and type) pass QueryType instead. Any other value, empty included, runs
            // the per-drug statistics below and also sends a count.
            if (statisticalType == "1")
            {
                DataTable dt =  bll.GetStatisticalTypeList(strWhere.ToString(), statisticalType, drugName);
                sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
                if (dt != null)
                {
                    dt.Dispose();
                }

                sendData.Send(_response);
            }
            else if (statisticalType == "2")
            {
                //给药途经         
              DataTable dt=   bll.GetStatisticalTypeList(strWhere.ToString(), statisticalType, queryType);
              sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
              if (dt != null)
              {
                  dt.Dispose();
              }

              sendData.Send(_response);
            }
            else if (statisticalType == "3")
            {
                //药物职业+类型   
              DataTable dt=    bll.GetStatisticalTypeList(strWhere.ToString(), statisticalType, queryType);
              sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
              if (dt != null)
              {
                  dt.Dispose();
              }

              sendData.Send(_response);
            }
            else
            {
                //药物按品种统计
                DataTable dt = bll.GetDrugStatisticDataByDrug(strWhere.ToString(), queryType, ageStage, drugName);
                sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
                if (dt != null)
                {
                    dt.Dispose();
                }

                // drugCount is the first cell of the first row of the drug summary under the same
                // filter and age stage; an empty summary table throws, and the constructor logs
                // it, so no reply is sent.
                SummaryStatisticsBLL sumData = new SummaryStatisticsBLL(hisDataObj);
                if (!string.IsNullOrEmpty(dosageType))
                {
                    sendData.AddTextParam("drugCount", sumData.GetSummaryStatisticForDrug("", "", strWhere.ToString(), "", "", ageStage).Rows[0][0].ToString());
                }
                else
                {
                    sendData.AddTextParam("drugCount", sumData.GetSummaryStatisticForDrug("", "", strWhere.ToString(), "",  "", ageStage).Rows[0][0].ToString());
                }
                sendData.Send(_response);
            }
        }

        /// <summary>
        /// 获取投诉分析
        /// </summary>
        public void GetComPlaintAnaly()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            string queryType = getData.GetTextValue("QueryType");

            // Complaint analysis uses only the shared date conditions and QueryType.
            DataTable dt = bll.GetComPlaintAnaly(strWhere.ToString(), queryType);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            SummaryStatisticsBLL sumdata = new SummaryStatisticsBLL(hisDataObj);
            sendData.Send(_response);
        }

        /// <summary>
        /// 获取门诊事件归类统计
        /// </summary>
        public void GetOutPatientBadEvent()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            string queryType = getData.GetTextValue("QueryType");
            // Outpatient event grouping uses only the shared date conditions and QueryType.
            DataTable dt = bll.GetOutPatientBadEvent(strWhere.ToString(), queryType);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            SummaryStatisticsBLL sumdata = new SummaryStatisticsBLL(hisDataObj);
            sendData.Send(_response);
        }

        /// <summary>
        /// 获取事件等级统计
        /// </summary>
        public void GetEventLevelStatic()
        {
            // Builds its own filter instead of the shared date conditions, because the date column
            // and its format depend on the event type.
            StringBuilder strWhere = new StringBuilder();
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            string eventType = getData.GetTextValue("eventType");
            string begindate = getData.GetTextValue("text_begin_date");
            string enddate = getData.GetTextValue("text_end_date");
            // Medical/technical maps to PAGE_TYPE 1 and nursing to 2. Logistics maps to
            // ADVERSE_EVENT_TYPE 3 and security to 4. The device, drug, transfusion and infection
            // types add no type filter here, but eventType is still passed to the BLL.
            switch (eventType)
            {
                case "医疗医技":
                    strWhere.Append(" AND PAGE_TYPE = 1 ");
                    break;
                case "护理不良":
                    strWhere.Append(" AND PAGE_TYPE =2 ");
                    break;
                case "行政后勤":
                    strWhere.Append(" AND ADVERSE_EVENT_TYPE =3 ");
                    break;
                case "治安事件":
                    strWhere.Append(" AND ADVERSE_EVENT_TYPE =4 ");
                    break;
                case "医疗器械":
                    break;
                case "药物不良":
                    break;
                case "输血不良":
                    break;
                case "医院感染":
                    break;
            }
            // Transfusion events are filtered on CREAT_DATE instead of REPORT_DATE.
            if (eventType == "输血不良")
            {
                if (!string.IsNullOrEmpty(begindate))
                {
                    // Convert.ToDateTime parses with the current culture and throws on unreadable
                    // text; the output format matches the to_date mask "yyyy-mm-dd hh24:mi:ss".
                    strWhere.Append(" AND a.CREAT_DATE>=to_date('" + Convert.ToDateTime(begindate).ToString("yyyy-MM-dd HH:mm:ss") +
                    "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(enddate))
                {
                    // One day is added and compared with "<", so the whole end day is included:
                    // end day D becomes "< D+1 00:00:00", and a record at 23:59 on D still
                    // matches.
                    strWhere.Append(" AND a.CREAT_DATE<to_date('" + Convert.ToDateTime(enddate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") +
                                    "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }
            else if (eventType == "医院感染")
            {
                if (!string.IsNullOrEmpty(begindate))
                {
                    // Infection events compare REPORT_DATE with plain text literals: the start
                    // date is inserted as typed (only escaped), while the end date is parsed,
                    // moved one day on and written as yyyy-MM-dd.
                    strWhere.Append(" AND a.REPORT_DATE>=('" + EscapeSqlText(begindate) +
                    "') ");
                }
                if (!string.IsNullOrEmpty(enddate))
                {
                    strWhere.Append(" AND a.REPORT_DATE<('" + Convert.ToDateTime(enddate).AddDays(1).ToString("yyyy-MM-dd") +
                                    "') ");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(begindate))
                {
                    // Every other event type filters REPORT_DATE through to_date, with the same
                    // inclusive start and whole-end-day rule.
                    strWhere.Append(" AND a.REPORT_DATE>=to_date('" + Convert.ToDateTime(begindate).ToString("yyyy-MM-dd HH:mm:ss") +
                    "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (!string.IsNullOrEmpty(enddate))
                {
                    strWhere.Append(" AND a.REPORT_DATE<to_date('" + Convert.ToDateTime(enddate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") +
                                    "','yyyy-mm-dd hh24:mi:ss') ");
                }
            }

            DataTable dt = bll.GetEventLevelStatic(strWhere.ToString(), eventType);
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 获取护理类事件中一般医疗差错、隐患、护理文件书写问题、批评、表扬关联的各护理项目信息
        /// </summary>
        public void GetNurseLevenData()
        {
            ZYXmlAjaxGet getData = new ZYXmlAjaxGet(_request);
            ZYXmlAjaxSend sendData = new ZYXmlAjaxSend();
            DetailStatisticForCardBll bll = new DetailStatisticForCardBll(hisDataObj);
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(getData);
            // Nursing level data is filtered only by the shared date conditions.
            DataTable dt = bll.GetNurseLevenData(strWhere.ToString());
            sendData.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            if (dt != null)
            {
                dt.Dispose();
            }

            sendData.Send(_response);
        }

        /// <summary>
        /// 转义SQL字符串字面量中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null stays null, which string concatenation turns into empty text,
            // giving ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 仅允许数字进入SQL条件，否则返回NULL
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            // NumberStyles.Number accepts surrounding spaces, a leading or trailing sign, a
            // decimal point and group separators. Invariant culture fixes "." as the decimal point
            // and "," as the group separator. " 1,234.50 " parses to 1234.50 and is written back
            // as "1234.50", because decimal keeps its scale.
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            // Null, empty or non-numeric text becomes the SQL keyword NULL, so a comparison with
            // it never matches.
            return "NULL";
        }
    }
}
