/*
 * Serves the AJAX requests of the other-statistics pages. The constructor reads the request's para
 * value and runs the matching handler. Each handler reads its form values through ZYXmlAjaxGet,
 * builds a SQL condition string and asks OtherStatisticalBLL for a DataTable, which it converts to
 * JSON and writes back through ZYXmlAjaxSend. Date limits come either from
 * ZYAERSPubClass.GetStrWhereByDateType or from BeginDate/EndDate values that the handler turns
 * into to_date conditions itself. Some handlers also store their table in
 * AbstractSubPage.ExcelDataTable, and two return a parent/child tree instead of a flat list.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using ZYBLL.PublicClass;
using TelbeTo;
using ZYUtilTools;
using ZYUtilTools.JsonTools;

namespace ZYBLL.BOtherStatistical
{
    public class BOtherStatistical : AbstractBound
    {
        /// <summary>
        /// Captured from the page in the constructor; every handler wraps it in a ZYXmlAjaxGet to
        /// read its inputs.
        /// </summary>
        private HttpRequest request;
        /// <summary>
        /// Target of every handler's final xmlSend.Send call.
        /// </summary>
        private HttpResponse response;
        public BOtherStatistical(AbstractSubPage page)
            : base(page)
        {
            // Both fields are assigned before the switch runs, because the handler it calls reads
            // them at once.
            request = page.Request;
            response = page.Response;
            try
            {
                // Selects a handler by the para request value; a missing or unmatched value runs
                // no handler and sends nothing.
                switch (page.Request.Params["para"])
                {
                    case "GetEventPlaceStatistical":
                        GetEventPlaceStatistical();
                        break;
                    case "GetHospitalProfessionStatistical":
                        GetHospitalProfessionStatistical();
                        break;
                    case "GetEventTimeStatistic":
                        GetEventTimeStatistic();
                        break;
                    case "GetEventTimeStatisticWd":
                        GetEventTimeStatisticWd();
                        break;
                    case "GetNewEventTimeStatistic":
                        GetNewEventTimeStatistic();
                        break;
                    case "GetNewEventTimeStatisticSc":
                        GetNewEventTimeStatisticSc();
                        break;
                    case "GetDrugBadActionResultsStatistical":
                        GetDrugBadActionResultsStatistical();
                        break;
                    case "GetExposureModeStatistical":
                        GetExposureModeStatistical();
                        break;


                }
            }
            catch (Exception)
            {
                // Any failure in a handler, such as an unparseable date, reaches the caller only
                // as this fixed message; the original exception is not attached as an inner
                // exception.
                throw new Exception("出现错误");
            }
        }

        /// <summary>
        /// 只允许由逗号分隔的简单值（可带单引号）组成的列表
        /// </summary>
        private static bool IsSafeInList(string value)
        {
            // Accepts one or more tokens of letters, digits, underscores or hyphens, each
            // optionally wrapped in single quotes, separated by commas with optional spaces around
            // them; for example 1,2,3 and 'A', 'B-2' match, while 1;2, a token with a space
            // inside, or an empty string do not.
            return Regex.IsMatch(value, @"^\s*'?[\w\-]+'?(\s*,\s*'?[\w\-]+'?)*\s*$");
        }

        /// <summary>
        /// 统计分析=>其他统计分析=>接触方式、流程统计分析
        /// </summary>
        public void GetExposureModeStatistical()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);
            string OccupationMethod = xml.GetTextValue("OccupationMethod");//职业方式
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(xml);//获取开始时间和结束时间
            // Method 1 uses the plain query; any other value, including an empty one, goes to the
            // Gb query, which also receives the value itself.
            if (OccupationMethod == "1")
            {
                // This branch does not set AbstractSubPage.ExcelDataTable, so any table stored
                // there by an earlier request is left in place.
                DataTable dt = otherStatisticalBLL.GetExposureModeStatistical(strWhere.ToString());

                xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
            else
            {
                DataTable dt = otherStatisticalBLL.GetExposureModeStatisticalGb(strWhere.ToString(), OccupationMethod);

                // The same table reference is stored for later export and then disposed below;
                // ExcelDataTable is reached through the type, so it is shared rather than tied to
                // this instance.
                AbstractSubPage.ExcelDataTable = dt;
                xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
                if (dt != null)
                {
                    dt.Dispose();
                }
            }

            xmlSend.Send(response);
        }



        /// <summary>
        /// 统计分析=》其他统计分析=》残留处置不良事件发生情况分布
        /// </summary>
        public void GetDrugBadActionResultsStatistical()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);//区间类型选择
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();//返回字段
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);//业务逻辑员

            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(xml);//获取开始时间和结束时间

            // CardState maps to EXAMINE_VERIFY_RESULT conditions: three codes stand for groups of
            // result values, any other non-empty code is matched exactly, and an empty value adds
            // no condition.
            string cardType = xml.GetTextValue("CardState");//获取随访状态
            if (!string.IsNullOrEmpty(cardType))
            {
                if (cardType == "6")//随访状态
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (3,6)");
                }
                else if (cardType == "23")//核查状态
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (1,21,44)");
                }
                else if (cardType == "4")//评估状态
                {
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT  IN (23,4)");
                }
                else
                {
                    // Single quotes are doubled to form a valid SQL literal; an input of O'1
                    // becomes ='O''1'.
                    strWhere.Append("  AND A.EXAMINE_VERIFY_RESULT='" + cardType.Replace("'", "''") + "'");

                }
            }
            // The condition string carries the date range plus the optional status filter appended
            // above.
            DataTable dt = otherStatisticalBLL.GetDrugBadActionResultsStatistical(strWhere.ToString());
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 统计分析=>其他统计分析=>事务类别统计
        /// </summary>
        public void GetNewEventTimeStatisticSc()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);
            // Starts empty: unlike the handlers that use GetStrWhereByDateType, this one builds
            // its own date range from BeginDate and EndDate, and with neither given the condition
            // passed on is empty.
            StringBuilder strWhere = new StringBuilder();

            string BeginDate = xml.GetTextValue("BeginDate");//开始时间
            string EndDate = xml.GetTextValue("EndDate");//结束时间
            string selType = xml.GetTextValue("StatisticalItems");//统计项目界面选择项
            string eventType = xml.GetTextValue("EventTypeSc");
            if (!string.IsNullOrEmpty(BeginDate))
            {
                // The text is parsed with Convert.ToDateTime, which throws on unparseable input,
                // then rewritten in a fixed format matching the to_date mask; the condition refers
                // to REPORT_DATE through the A alias.
                strWhere.Append(" AND A.REPORT_DATE>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                // The end bound is exclusive and moved one day later, so a date-only EndDate on
                // day 5 gives REPORT_DATE before day 6 at 00:00:00 and keeps all of day 5; an
                // EndDate that includes a time keeps that time on the next day.
                strWhere.Append(" AND A.REPORT_DATE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The raw StatisticalItems and EventTypeSc values and the whole request go to the BLL
            // alongside the date condition.
            DataTable dt = otherStatisticalBLL.GetNewEventTimeStatisticSc(strWhere.ToString(), xml, selType, eventType);
            // Kept for export; the same reference is disposed below.
            AbstractSubPage.ExcelDataTable = dt;
            xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生场所统计
        /// </summary>
        public void GetEventPlaceStatistical()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);//区间类型选择，页面类型选择
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();//返回字段
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);//业务逻辑员


            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(xml);//获取开始时间和结束时间
            // CardState is not added to the condition string here; it goes to the BLL as a
            // separate argument.
            string cardType = xml.GetTextValue("CardState");//获取随访状态
            // CardType is inserted into the IN list as written, so it is only added when
            // IsSafeInList accepts it; a rejected value is dropped and no page type filter
            // applies.
            if (!string.IsNullOrEmpty(xml.GetTextValue("CardType")) && IsSafeInList(xml.GetTextValue("CardType")))
            {
                strWhere.Append(" AND PAGE_TYPE IN(" + xml.GetTextValue("CardType").ToString() + ")");//页面类型
            }
            // Stays an empty string when the request has no eventTypeId.
            string eventTypeId = "";//事件类别
            if (!string.IsNullOrEmpty(xml.GetTextValue("eventTypeId")))
            {
                eventTypeId = xml.GetTextValue("eventTypeId").ToString();
            }
            string selectType = xml.GetTextValue("QueryType");
            DataTable dt = otherStatisticalBLL.GetEventPlaceStatistical(strWhere.ToString(), selectType, eventTypeId, cardType);
            // GetMenuTreeJson takes a DataSet, so the single table is wrapped in one.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // Rows are nested into a tree with PLACE_ID as each row's key and PARANT_ID as its
            // parent key.
            xmlSend.AddTextParam("list", CCSSearch.GetMenuTreeJson(ds, "PLACE_ID", "PARANT_ID"));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);

        }




        /// <summary>
        /// 统计分析=》其他统计分析=》医疗机构、科室统计
        /// </summary>
        public void GetHospitalProfessionStatistical()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);//区间类型选择
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();//返回字段
            // As in the place statistics, CardState is passed to the BLL separately rather than
            // appended to the condition.
            string cardType = xml.GetTextValue("CardState");//获取随访状态

            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);//业务逻辑员
            StringBuilder strWhere = ZYAERSPubClass.GetStrWhereByDateType(xml);//获取开始时间和结束时间
            // Same IsSafeInList check as the place statistics; a rejected CardType adds no page
            // type filter.
            if (!string.IsNullOrEmpty(xml.GetTextValue("CardType")) && IsSafeInList(xml.GetTextValue("CardType")))
            {
                strWhere.Append(" AND PAGE_TYPE IN (" + xml.GetTextValue("CardType").ToString() + ")");
            }
            if (!string.IsNullOrEmpty(xml.GetTextValue("ProfessionName")))
            {
                // Matches any profession name containing the input, with single quotes doubled; an
                // input of O'B yields LIKE '%O''B%'.
                strWhere.Append(" AND HOSPITAL_PROFESSION_NAME LIKE '%" + xml.GetTextValue("ProfessionName").ToString().Replace("'", "''") + "%'");
            }
            // Passed to the BLL as received, without checking.
            string selectType = xml.GetTextValue("QueryType");//区分查询类型是医疗机构还是2级医疗机构


            DataTable dt = otherStatisticalBLL.GetHospitalProfessionStatistical(strWhere.ToString(), selectType, cardType);


            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            // Tree keyed by HOSPITAL_PROFESSION_ID with PARENT_ID as the parent key, unlike the
            // PARANT_ID column used by the place tree.
            xmlSend.AddTextParam("list", CCSSearch.GetMenuTreeJson(ds, "HOSPITAL_PROFESSION_ID", "PARENT_ID"));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计（重点关注）
        /// </summary>
        public void GetEventTimeStatistic()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);
            // The three event time handlers share this date-building code and differ only in the
            // BLL method they call; each filters on REPLACE_EVENT_DATE without a table alias.
            StringBuilder strWhere = new StringBuilder();

            string BeginDate = xml.GetTextValue("BeginDate");//开始时间
            string EndDate = xml.GetTextValue("EndDate");//结束时间
            if (!string.IsNullOrEmpty(BeginDate))
            {
                strWhere.Append(" AND REPLACE_EVENT_DATE>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                // Exclusive end one day after EndDate, so a date-only end keeps the whole final
                // day.
                strWhere.Append(" AND REPLACE_EVENT_DATE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            DataTable dt = otherStatisticalBLL.GetEventTimeStatistic(strWhere.ToString(), xml);
            // No table is kept for export here, unlike the Sc handler.
            xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }
        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计（所有）
        /// </summary>
        public void GetEventTimeStatisticWd()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);
            StringBuilder strWhere = new StringBuilder();

            string BeginDate = xml.GetTextValue("BeginDate");//开始时间
            string EndDate = xml.GetTextValue("EndDate");//结束时间
            if (!string.IsNullOrEmpty(BeginDate))
            {
                strWhere.Append(" AND REPLACE_EVENT_DATE>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                strWhere.Append(" AND REPLACE_EVENT_DATE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Same inputs as GetEventTimeStatistic; only the BLL method differs.
            DataTable dt = otherStatisticalBLL.GetEventTimeStatisticWd(strWhere.ToString(), xml);
            xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }

        /// <summary>
        /// 统计分析=》其他统计分析=》事件发生时间统计
        /// </summary>
        public void GetNewEventTimeStatistic()
        {
            ZYXmlAjaxGet xml = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlSend = new ZYXmlAjaxSend();
            OtherStatisticalBLL otherStatisticalBLL = new OtherStatisticalBLL(hisDataObj);
            StringBuilder strWhere = new StringBuilder();

            string BeginDate = xml.GetTextValue("BeginDate");//开始时间
            string EndDate = xml.GetTextValue("EndDate");//结束时间
            if (!string.IsNullOrEmpty(BeginDate))
            {
                strWhere.Append(" AND REPLACE_EVENT_DATE>=to_date('" + Convert.ToDateTime(BeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                strWhere.Append(" AND REPLACE_EVENT_DATE<to_date('" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }

            // Same date condition as the other two event time handlers, sent to
            // GetNewEventTimeStatistic.
            DataTable dt = otherStatisticalBLL.GetNewEventTimeStatistic(strWhere.ToString(), xml);
            xmlSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(dt));//将数据表转换成JSON数
            if (dt != null)
            {
                dt.Dispose();
            }
            xmlSend.Send(response);
        }







    }
}
