/*
 * Turns request fields from the occupational-exposure pages into Oracle WHERE-clause fragments,
 * and serves the Ajax actions that load, update and delete an exposure card and build
 * fishbone-chart text. The two builders read values from a ZYXmlAjaxGet and return strings of
 * conditions that each start with AND, for a caller to append after an existing condition on a
 * query that aliases the main table as T. Each Ajax action builds its own ZYXmlAjaxGet from
 * request, calls MedicalNurseEventBLL with hisDataObj, and answers through a ZYXmlAjaxSend written
 * to response. Text values taken from the request pass through EscapeSqlValue, and dates are
 * reparsed with Convert.ToDateTime and reformatted before they are placed inside TO_DATE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ZYUtilTools;
using ZYBLL.ProcessPage;
using System.Data;


namespace ZYBLL.MedicalNurseEvent
{
    public partial class BMedicalNurseEvent : TelbeTo.AbstractBound
    {
        #region  公共方法

        /// <summary>
        /// 护士类报表信息汇总(非Ajax请求)
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string GetQueryTOccupational(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the filter for the exposure statistics report in a fixed order: exposure
            // attribute, audit state, report-time window, department or job category, severity,
            // overdue reporting, failure reason and reporter. The fragments reference alias T, and
            // the failure-reason filter references alias X, so the caller's query must define both
            // aliases.
            StringBuilder sb = new StringBuilder();
            string _cardState = ajaxGet.GetTextValue("cardState");//职业暴露审核状态
            string _query_term = ajaxGet.GetTextValue("query_term");
            // Maps the page's period names onto the numeric codes the switches below use; any
            // other value, such as "3" or "undefined", passes through unchanged and is matched
            // directly.
            string _query_type_select = ajaxGet.GetTextValue("query_type_select");//查询条件方式
            if (_query_type_select == "SelfDate")
            {
                _query_type_select = "0";
            }
            else if (_query_type_select == "Month")
            {
                _query_type_select = "1";
            }
            else if (_query_type_select == "Quarter")
            {
                _query_type_select = "2";
            }
            else if (_query_type_select == "Year")
            {
                _query_type_select = "4";
            }
            // A department id of "-1" and an empty id behave differently below: "-1" switches to
            // job-category filtering, while an empty id adds no department filter.
            string _reportDeptId = ajaxGet.GetTextValue("report_dept_id");
            string _event_grate = ajaxGet.GetTextValue("event_grate");
            string _grate_title_name=ajaxGet.GetTextValue("grate_title_name");
            string select_Type = ajaxGet.GetTextValue("select_Type");
            string  OverTime = ajaxGet.GetTextValue("OverTime");
            string  UnPassReason = ajaxGet.GetTextValue("UnPassReason");
            string reportUserSysId = ajaxGet.GetTextValue("reportUserSysId");
            string OperatePartDgree = ajaxGet.GetTextValue("OperatePartDgree");
            string openassembly_partt_item = ajaxGet.GetTextValue("openassembly_partt_item");
            // openassembly_partt_item holds one value, and OperatePartDgree chooses which column
            // it is compared with; a degree other than 1 to 4 adds nothing, and the literal text
            // "undefined" counts as empty.
            if (!string.IsNullOrEmpty(openassembly_partt_item) && openassembly_partt_item != "undefined")
            {
                if (OperatePartDgree == "1")//暴露部位筛选
                {
                    sb.Append(" AND T.OPENASSEMBLY_PART='" + EscapeSqlValue(openassembly_partt_item) + "'");
                }
                else if (OperatePartDgree == "2")//实施操作筛选
                {
                    sb.Append(" AND T.WHAT_OPERATION_PERFORMED='" + EscapeSqlValue(openassembly_partt_item) + "'");
                }
                else if (OperatePartDgree == "3")//暴露程度筛选
                {
                    sb.Append(" AND T.EXPOSURE_DEGREE='" + EscapeSqlValue(openassembly_partt_item) + "'");
                }
                else if (OperatePartDgree == "4")//暴露种类筛选
                {
                    sb.Append(" AND T.OPENASSEMBLY_TYPE='" + EscapeSqlValue(openassembly_partt_item) + "'");
                }
            }

            // This audit-state equality is added in both modes; outside mode "0" it is further
            // combined with the IN and NOT IN restrictions below.
            if (!string.IsNullOrEmpty(_cardState) && _cardState != "undefined")
            {
                sb.Append(" AND T.EXAMINE_VERIFY_RESULT='" + EscapeSqlValue(_cardState) + "'");
            }
            // select_Type "0" applies only the time window, while any other value also limits rows
            // to audit results 3 and 6 at the end of the else branch. _query_term packs its parts
            // with an underscore, so indexing Split('_')[1] on a term without one throws
            // IndexOutOfRangeException.
            if (select_Type == "0")
            {
                switch (_query_type_select)
                {
                    // Reachable only in this branch: an unmapped period type uses the first part
                    // of the term as a lower bound and sets no upper bound.
                    case "undefined":
                        sb.Append(" AND T.REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(_query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        break;
                    // Custom range: the term is "start_end", and either side may be empty to leave
                    // that end open; Convert.ToDateTime throws FormatException on text it cannot
                    // parse.
                    case "0":
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0]))
                        {
                            sb.Append(" AND T.REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(_query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[1]))
                        {
                            // One day is added to the end date and compared with <, so the whole
                            // end day is included: an end of day D becomes REPORT_TIME < D+1
                            // 00:00:00.
                            sb.Append(" AND T.REPORT_TIME<TO_DATE('" + Convert.ToDateTime(_query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        // Month: the term is already in yyyy-MM form and is compared with the
                        // report time formatted the same way.
                        if (!string.IsNullOrEmpty(_query_term))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'yyyy-MM') = '" + EscapeSqlValue(_query_term) + "'");
                        }
                        break;
                    case "2":
                        // Quarter: the term is "year_quarter"; a quarter part of "2" matches
                        // Oracle's TO_CHAR(...,'Q') value for April to June of that year. Both
                        // parts must be present, or no filter is added.
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0])
                            && !string.IsNullOrEmpty(_query_term.Split('_')[1]))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'Q') = '" + EscapeSqlValue(_query_term.Split('_')[1]) + "'");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term.Split('_')[0]) + "'");
                        }
                        break;
                    case "3":
                        // Half-year: a second part of "1" or empty selects months 1 to 6, "2"
                        // selects months 7 to 12, and anything else adds no month bound; the year
                        // from the first part is added separately when present.
                        if (string.IsNullOrEmpty(_query_term.Split('_')[1]) 
                            || _query_term.Split('_')[1] == "1")
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') >=1");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(_query_term.Split('_')[1])
                            && _query_term.Split('_')[1] == "2")
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') >=7");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0]))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term.Split('_')[0]) + "'");
                        }
                        break;
                    case "4":
                        // Year: the whole term is compared with the four-character 'YYYY' form of
                        // the report time.
                        if (!string.IsNullOrEmpty(_query_term))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term) + "'");
                        }                       
                        break;
                }
            }
            else
            {
                // Same period handling as above, but without the "undefined" case, so an unmapped
                // type adds no time filter in this mode.
                switch (_query_type_select)
                {

                    case "0":
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0]))
                        {
                            sb.Append(" AND T.REPORT_TIME>=TO_DATE('" + Convert.ToDateTime(_query_term.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[1]))
                        {
                            sb.Append(" AND T.REPORT_TIME<TO_DATE('" + Convert.ToDateTime(_query_term.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                        }
                        break;
                    case "1":
                        if (!string.IsNullOrEmpty(_query_term))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'yyyy-MM') = '" + EscapeSqlValue(_query_term) + "'");
                        }
                        break;
                    case "2":
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0])
                            && !string.IsNullOrEmpty(_query_term.Split('_')[1]))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'Q') = '" + EscapeSqlValue(_query_term.Split('_')[1]) + "'");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term.Split('_')[0]) + "'");
                        }
                        break;
                    case "3":
                        if (string.IsNullOrEmpty(_query_term.Split('_')[1])
                            || _query_term.Split('_')[1] == "1")
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') >=1");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') <=6");
                        }
                        else if (!string.IsNullOrEmpty(_query_term.Split('_')[1])
                            && _query_term.Split('_')[1] == "2")
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') >=7");
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'MM') <=12");
                        }
                        if (!string.IsNullOrEmpty(_query_term.Split('_')[0]))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term.Split('_')[0]) + "'");
                        }
                        break;
                    case "4":
                        if (!string.IsNullOrEmpty(_query_term))
                        {
                            sb.Append(" AND TO_CHAR(T.REPORT_TIME, 'YYYY') = '" + EscapeSqlValue(_query_term) + "'");
                        }
                        break;
                }
                // Appended after the time filter whatever the period type, which narrows this mode
                // to audit results 3 and 6.
                sb.Append(" AND T.EXAMINE_VERIFY_RESULT IN (3,6) "); 
            }

            //上报科室处理
            if (_reportDeptId == "-1")
            {
                // event_grate 1 to 6 picks a job-category name. Oracle's substr(x,0,2) treats a
                // start of 0 as 1, so the first two characters of JOB_CATEGORY are compared with
                // that name.
                if (!string.IsNullOrEmpty(_event_grate))
                {
                    string _catagory = "";

                    switch (_event_grate)
                    {

                        case "1":
                            _catagory = "医疗";
                            break;
                        case "2":
                            _catagory = "医技";
                            break;
                        case "3":
                            _catagory = "护理";
                            break;
                        case "4":
                            _catagory = "行政";
                            break;
                        case "5":
                            _catagory = "后勤";
                            break;
                        case "6":
                            _catagory = "其他";
                            break;
                    }
                    sb.Append(" AND substr(T.JOB_CATEGORY,0,2)='" + _catagory + "' ");

                }
            }
            else
            {

              //局表格值为空不筛选
              if (!string.IsNullOrEmpty(_reportDeptId))
              {
                  sb.Append(" AND T.REPORTR_DEPT_ID='" + EscapeSqlValue(_reportDeptId) + "' ");
              }

              //报表二级填报的分类单独计算
              if (!string.IsNullOrEmpty(_event_grate) && (_event_grate == "6" || _event_grate == "7" || _event_grate == "8"))
              {
                  // event_grate values 6, 7 and 8 all collapse to EVENT_GRATE '2'; any finer split
                  // comes from grate_title_name mapping onto EVENT_GRATE_CHILD 6, 7 or 8 below.
                  sb.Append(" AND T.EVENT_GRATE='2'");
              }
              else
              {
                  if (!string.IsNullOrEmpty(_event_grate))
                  {
                      sb.Append(" AND T.EVENT_GRATE='" + EscapeSqlValue(_event_grate) + "'");
                  }
              }

              // "all" adds nothing, "1" and "2" filter on job-category prefixes, and the three
              // severity labels filter EVENT_GRATE_CHILD; any other value adds nothing.
              if (_grate_title_name == "all")
              {
              }
              else if (_grate_title_name == "1")
              {
                sb.Append(" AND (substr(T.JOB_CATEGORY,0,2)='医疗' OR substr(T.JOB_CATEGORY,0,2)='医技') ");
              }
              else if (_grate_title_name == "2")
              {
                sb.Append(" AND (substr(T.JOB_CATEGORY,0,2)='护理') ");
              }
              else
              {
                  if (!string.IsNullOrEmpty(_grate_title_name) && _grate_title_name == "轻度")
                  {
                      sb.Append(" AND EVENT_GRATE_CHILD='6'");
                  }
                  if (!string.IsNullOrEmpty(_grate_title_name) && _grate_title_name == "中度")
                  {
                      sb.Append(" AND EVENT_GRATE_CHILD='7'");
                  }
                  if (!string.IsNullOrEmpty(_grate_title_name) && _grate_title_name == "重度")
                  {
                      sb.Append(" AND EVENT_GRATE_CHILD='8'");
                  }
                }
            }

            //只有事后登记才会添加审核状态等
            if (select_Type == "0")
            {
            }
            else 
            {

                // Outside mode "0", audit results 10 and 30 are excluded unless the requested
                // audit state is exactly "30".
                if (_cardState != "30")
                {
                    sb.Append(" AND T.EXAMINE_VERIFY_RESULT NOT IN (10,30) ");
                }
            }

            //加入超时时间登记统计内容
            if (!string.IsNullOrEmpty(OverTime))
            {
                // Subtracting two Oracle dates gives days; multiplying by 86400 gives seconds,
                // which are rounded and divided by 3600 to get hours. A 30-hour gap gives 108000
                // seconds, or 30 hours, which passes the "1" filter (over 24) but not the "2"
                // filter (over 48).
                if (OverTime == "1")
                {
                    sb.Append(" and (ROUND(TO_NUMBER(REPORT_TIME - OPENASSEMBLY_TIME) * 24 * 60 * 60))/3600>24   ");
                }
                if (OverTime == "2")
                {
                    sb.Append(" and (ROUND(TO_NUMBER(REPORT_TIME - OPENASSEMBLY_TIME) * 24 * 60 * 60))/3600>48   ");
                }
            }
            //加入不合格原因统计内容
            if (!string.IsNullOrEmpty(UnPassReason) && UnPassReason != "undefined" && UnPassReason != "null")
            {
                // Substring match on the failure-reason column of alias X; the strings "undefined"
                // and "null" count as empty.
                sb.Append(" and X.UNPASS_REASON LIKE '%" + EscapeSqlValue(UnPassReason) + "%'");

            }

            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                // Restricts rows to one reporter by user id, and ignores the same "undefined" and
                // "null" placeholders.
                sb.Append(" AND T.REPORTER_USER_ID= '" + EscapeSqlValue(reportUserSysId) + "'");
            }
            // Every appended piece begins with a space and AND, so a non-empty result never starts
            // with WHERE and can follow any existing condition.
            return sb.ToString();
        }

        /// <summary>
        /// 根据页面动态生成查询SQL(非Ajax请求)
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string GetAjaxToNewsSql(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Builds the filter for the exposure registration list: report date range, a row
            // restriction based on the logged-in user's permission id, then optional field
            // filters, ending with the exclusion of audit result 10. Most columns are unqualified,
            // but the department branches use alias T, so the caller's query must expose these
            // columns with T as the main table.
            ProcessPageBLL processPageDB = new ProcessPageBLL(hisDataObj);
            StringBuilder buffer_sql = new StringBuilder();
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");//开始日期
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                // The date is parsed by Convert.ToDateTime and reformatted, so an unparseable date
                // throws FormatException before any SQL is built.
                buffer_sql.Append(" AND REPORT_TIME>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }
            string text_end_date = ajaxGet.GetTextValue("text_end_date");//结束日期
            if (!string.IsNullOrEmpty(text_end_date))
            {
                // Uses the same inclusive-end rule as the report filter: the bound is midnight
                // after the chosen end date.
                buffer_sql.Append(" AND REPORT_TIME<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }

            //是否可以查看全科记录,只有医生填报人权限可见部分记录，其他权限包括护士转报则全科可见
            ZYHISModel.User loginUser = LoginUser;
            string LoginUserSysName = loginUser.UserName;
            string hidPermissionId = LoginPermissionId;

            #region 科室权限处理

            string LoginDeptName = ajaxGet.GetTextValue("LoginDeptName");
            string LoginDeptId = hisDataObj.DeptId;
            string LoginUserCode = loginUser.UserCode;//添加职工工号查询过滤

            // Permission ids 9 and 10 see all rows; 1 and 0 see only rows whose REPORTR_NAME
            // equals their user name, with no restriction if that name is empty; 7, 2 and 11 get
            // department rules; any other id gets no restriction.
            if (hidPermissionId == "9" || hidPermissionId == "10")
            {

            }
            else if (hidPermissionId == "1" || hidPermissionId == "0")
            {
                if (!string.IsNullOrEmpty(LoginUserSysName))
                {
                    buffer_sql.Append(" AND  REPORTR_NAME='" + EscapeSqlValue(LoginUserSysName) + "'");
                }
            }
            else
            {
                if (hidPermissionId == "7")
                {
                    // For permission 7 the department comes from GetDeptMaoppingHarm by staff
                    // code, falling back to hisDataObj.DeptId when that returns empty. A row
                    // matches if it was reported by that department, or if its card appears in
                    // DATA_PROCESSING_LOG with that department as processing, head-processing or
                    // duty department and a CARD_TYPE of at least 2.
                    string deptId = processPageDB.GetDeptMaoppingHarm(LoginUserCode);

                    if (!string.IsNullOrEmpty(deptId))
                    {
                        LoginDeptId = deptId;
                    }
                    // The outer parentheses keep the OR inside one AND term; because AND binds
                    // tighter than OR, leaving them out would let the OR bypass every earlier
                    // condition.
                    buffer_sql.Append(" AND (REPORTR_DEPT_ID IN('" + EscapeSqlValue(LoginDeptId) + "')")
                        .Append(" OR T.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID " +
                        " IN ('" + EscapeSqlValue(LoginDeptId) + "') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('" + EscapeSqlValue(LoginDeptId) + "') OR " +
                        "DUTY_DEPTMENT_ID IN ('" + EscapeSqlValue(LoginDeptId) + "')) " +
                        " AND CARD_TYPE >= 2) ")
                        .Append(")");
                }
                else if (hidPermissionId == "2" || hidPermissionId == "11")
                {
                    // For 2 and 11 the restriction applies only when IsDept rejects the session
                    // department; in that case rows must be the user's own reports or cards logged
                    // against that department. When IsDept returns true, no restriction is added.
                    if (!IsDept(LoginDeptId))
                    {
                        buffer_sql.Append(" AND (  REPORTR_NAME='" + EscapeSqlValue(LoginUserSysName) + "'")
                            .Append(" OR T.CARD_NO IN (SELECT DISTINCT CARD_NO FROM DATA_PROCESSING_LOG WHERE (PROCESSE_DEPTMENT_ID" +
                            " = '" + EscapeSqlValue(LoginDeptId) + "' OR  HEAD_PROCESSE_DEPTMENT_ID = '" + EscapeSqlValue(LoginDeptId) + "' OR " +
                            "DUTY_DEPTMENT_ID = '" + EscapeSqlValue(LoginDeptId) + "') " +
                            " AND CARD_TYPE >= 2) ")
                            .Append(")");
                    }
                }
            }

            #endregion


            string sexName = ajaxGet.GetTextValue("sexName");
            if (!string.IsNullOrEmpty(sexName))
            {
                buffer_sql.Append(" AND  SEX_NAME='" + EscapeSqlValue(sexName) + "'");
            }

            //患者年龄
            string _patAge = ajaxGet.GetTextValue("patAge");
            string _patAgeNum = ajaxGet.GetTextValue("patAgeNum");

            if (!string.IsNullOrEmpty(_patAge))
            {
                // _patAge picks the comparison, "大于" for greater than and "小于等于" for at most; any
                // other value adds no age filter.
                if (_patAge == "大于" && !string.IsNullOrEmpty(_patAgeNum))
                {
                    buffer_sql.Append(" AND  PAT_AGE>'" + EscapeSqlValue(_patAgeNum) + "'");
                }
                else if (_patAge == "小于等于")
                {
                    buffer_sql.Append(" AND  PAT_AGE<='" + EscapeSqlValue(_patAgeNum) + "'");
                }
            }

            //暴露前预防接种情况
            string VaccinationBeforeExposure = ajaxGet.GetTextValue("VaccinationBeforeExposure");
            if (!string.IsNullOrEmpty(VaccinationBeforeExposure))
            {
                buffer_sql.Append(" AND  VACCINATION_BEFORE='" + EscapeSqlValue(VaccinationBeforeExposure) + "'");
            }
            //开放器材等使用或发生时间
            string OpenAssemblyTimeBegin = ajaxGet.GetTextValue("OpenAssemblyTimeBegin");
            if (!string.IsNullOrEmpty(OpenAssemblyTimeBegin))
            {
                // Exposure-time window, using the same inclusive end-day rule as the report dates.
                buffer_sql.Append(" AND OPENASSEMBLY_TIME>=to_date('" + Convert.ToDateTime(OpenAssemblyTimeBegin).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }
            string OpenAssemblyTimeEnd = ajaxGet.GetTextValue("OpenAssemblyTimeEnd");
            if (!string.IsNullOrEmpty(OpenAssemblyTimeEnd))
            {
                buffer_sql.Append(" AND OPENASSEMBLY_TIME<to_date('" + Convert.ToDateTime(OpenAssemblyTimeEnd).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss')  ");
            }
            //暴露程度
            string ExposureDegree = ajaxGet.GetTextValue("ExposureDegree");
            if (!string.IsNullOrEmpty(ExposureDegree))
            {
                buffer_sql.Append(" AND  EXPOSURE_DEGREE = '" + EscapeSqlValue(ExposureDegree) + "'");
            }
            //血液体液是否污染
            string BloodBodyFluidPollution = ajaxGet.GetTextValue("BloodBodyFluidPollution");
            if (!string.IsNullOrEmpty(BloodBodyFluidPollution))
            {
                buffer_sql.Append(" AND  BLOOD_BODY_FLUID_POLLUTION =  '" + EscapeSqlValue(BloodBodyFluidPollution) + "'");
            }

            //该暴露发生时正在进行的操作
            string WhatOperationPerformedWhenExposureOccurs = ajaxGet.GetTextValue("WhatOperationPerformedWhenExposureOccurs");
            if (!string.IsNullOrEmpty(WhatOperationPerformedWhenExposureOccurs))
            {
                // Free-text fields use LIKE with % on both sides, so any record containing the
                // entered text matches, whereas the single-choice fields above use equality.
                buffer_sql.Append(" AND  OTHER_WHAT_OPERATION_PERFORMED LIKE '%" + EscapeSqlValue(WhatOperationPerformedWhenExposureOccurs) + "%'");
            }

            //暴露发生后本人进行的局部处理
            string LocalTreatmentAfterExposure = ajaxGet.GetTextValue("LocalTreatmentAfterExposure");
            if (!string.IsNullOrEmpty(LocalTreatmentAfterExposure))
            {
                buffer_sql.Append(" AND  LOCAL_TREATMENT_AFTER_EXPOSURE LIKE '%" + EscapeSqlValue(LocalTreatmentAfterExposure) + "%'");
            }

            //本人是否接受预防性治疗
            string WhetherNotReceivePreventiveTreatment = ajaxGet.GetTextValue("WhetherNotReceivePreventiveTreatment");
            if (!string.IsNullOrEmpty(WhetherNotReceivePreventiveTreatment))
            {
                buffer_sql.Append(" AND  WHETHER_RECEIVE_PREVENTIVE = '" + EscapeSqlValue(WhetherNotReceivePreventiveTreatment) + "'");
            }
            //暴露源血源性传播疾病
            string ASourceBloodBorneDiseaseExposure = ajaxGet.GetTextValue("ASourceBloodBorneDiseaseExposure");
            if (!string.IsNullOrEmpty(ASourceBloodBorneDiseaseExposure))
            {
                buffer_sql.Append(" AND  SOURCE_BLOOD_BORNE LIKE '%" + EscapeSqlValue(ASourceBloodBorneDiseaseExposure) + "%'");
            }


            //去除撤销的数据
            buffer_sql.Append(" AND T.EXAMINE_VERIFY_RESULT<>10");

            // The withdrawn-record exclusion is always appended, so the returned string is never
            // empty.
            return buffer_sql.ToString();

        }


        #endregion

        /// <summary>
        /// 根据cardNo查询职业暴露管理
        /// </summary>
        /// <returns></returns>
        public void SelectOccupationalExposureInInfectDataByCardNo()
        {
            // Loads one card for the edit page from two queries that share the same card-number
            // filter. "resultNurse" is "1", together with "listNurse", only when the second query
            // returns rows; "list" is sent in either case. An empty card_no passes an empty filter
            // to both queries.
            MedicalNurseEventBLL mneBLL = new MedicalNurseEventBLL(hisDataObj);
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("card_no");//卡卡NO
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(cardNo))
            {
                sb.Append("AND T.CARD_NO='" + EscapeSqlValue(cardNo) + "' ");
            }
            DataTable dtOccupationaExposure = mneBLL.SelectOccupationalExposureInInfectData(sb.ToString());//医学类
            DataSet dsOccupationaExposure = mneBLL.GetOccupationImprovementDataList(sb.ToString());//护理类
            // The checks run left to right, so a null DataSet is caught before Tables[0] is read.
            if (dsOccupationaExposure == null || dsOccupationaExposure.Tables[0] == null || dsOccupationaExposure.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
                ajaxSend.AddCollectParam("listNurse", dsOccupationaExposure.Tables[0]);
            }
            ajaxSend.AddCollectParam("list", dtOccupationaExposure);
            ajaxSend.Send(response);

        }

        /// <summary>
        /// 更新职业暴露管理
        /// </summary>
        /// <returns></returns>
        public void UpdateOccupationalExposureInInfectData()
        {
            // 获取ajaxGet对象
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            // 获取ajaxGetSend对象
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //获取modle对象
            Model.OCCUPATION_IN_INFECT model = GetOccupationalExposureInInfectDataModel(ajaxGet, "Update");
            // Saves an edited exposure card, may change its audit state, records process data, and
            // answers "ok" or "notok". CardState is the state sent by the page, and it drives all
            // of the branching below.
            string cardState = ajaxGet.GetTextValue("CardState");
            string cardNo = ajaxGet.GetTextValue("card_no");

            //当前登陆者工作组权限(权限(7)院感科还是药剂科(2))
            string hidPermissionId = LoginPermissionId;

            // The card number from the request overrides whatever the model builder set; the state
            // update below passes model.CARD_NO.
            model.CARD_NO = cardNo;
            MedicalNurseEventBLL mneBLL = new MedicalNurseEventBLL(hisDataObj);
            string strResult = string.Empty;
            ConfigPage.ConfigPageBLL configPage = new ConfigPage.ConfigPageBLL(hisDataObj);
            string nurseProcess = configPage.ConfigXmlSelectNode("BasisConfig", "NurseTypeProcess");
            // When NurseTypeProcess is "0", REPORT_DATE is replaced by ReportDateTY, or cleared to
            // null when that field is empty; with any other setting the date from the model
            // builder is kept.
            if (nurseProcess == "0")
            {
                if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDateTY")))
                {
                    model.REPORT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("ReportDateTY"));
                }
                else
                {
                    model.REPORT_DATE = null;
                }
            }
            // The state update below runs whether or not this save succeeded, while the
            // process-data step requires it.
            bool resultInsert = mneBLL.UpdateOccupationalExposureInInfectData(model);

            bool resultUpCardStatus = false;
            bool resultAddCardStatus = false;

            //验证是否是填报护士发的登记表，才进行修改状态，审核
            //护士发的card_type=2
            if (!string.IsNullOrEmpty(cardState))
            {
                // Only states "10" and "2" lead to UpdateOccupationalCardState, which receives the
                // card number, the constant 10 and the model's verify result.
                if (cardState == "10" || cardState == "2")
                {
                    ConfigPage.ConfigPageBLL confiBll = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
                    string oIERadio = confiBll.ConfigXmlSelectNode("BasisConfig", "OIERadio");
                    //提交表单按钮
                    string cardClicked = ajaxGet.GetTextValue("SubmitTo");
                    //是否是院长
                    string isIDean = confiBll.ConfigXmlSelectNode("BasisConfig", "OIEDirector");
                    // The verify result is computed only when OIERadio is "0" and the state is
                    // "2"; otherwise the value already on the model is used. Permission 7 maps to
                    // YILIAOYUANYANGANKE, 2 to YAOJIYANGANKE, and any other id to VER93.
                    if (oIERadio == "0" && cardState == "2")
                    {
                        if (isIDean == "2" && cardClicked == "1") //「2」是院长 「1」是发送
                        {
                            if (hidPermissionId == "7")
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.YILIAOYUANYANGANKE;
                            }
                            else if (hidPermissionId == "2")
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.YAOJIYANGANKE;
                            }
                            else
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.VER93;
                            }
                        }
                        else if (isIDean == "1") //「1」不是院长
                        {
                            // OIEDirector "2" with a submit flag other than "1" fails both tests
                            // and reaches the else branch, which sets YILIAOYUANYANGANKE whatever
                            // the permission.
                            if (hidPermissionId == "7")
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.YILIAOYUANYANGANKE;
                            }
                            else if (hidPermissionId == "2")
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.YAOJIYANGANKE;
                            }
                            else
                            {
                                model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.VER93;
                            }
                        }
                        else
                        {
                            //非法数据
                            model.EXAMINE_VERIFY_RESULT = (decimal)ReportCardState.YILIAOYUANYANGANKE;
                        }
                    }
                    // This runs for states 10 and 2 even when the verify result was not computed
                    // above.
                    resultUpCardStatus = mneBLL.UpdateOccupationalCardState(model.CARD_NO, 10, Convert.ToDecimal(model.EXAMINE_VERIFY_RESULT));

                    // Folds the state update into the save result, so a failed state update also
                    // ends in "notok".
                    resultInsert = resultInsert == true && resultUpCardStatus == true ? true : false;

                }

                // Process data is added for states "23" and "2" only after the save, and for "2"
                // also the state update, succeeded.
                if (resultInsert && (cardState == "23" || cardState == "2"))
                {
                    resultAddCardStatus = mneBLL.AddProcessDataWhenAddCard(model);
                }
               
            }



            // For example, state "10" with a good save and state update gives "ok" without process
            // data, while state "23" with a good save but a failed AddProcessDataWhenAddCard gives
            // "notok". With an empty state, only the save decides the result.
            if (resultInsert == true && (resultAddCardStatus == true || !(cardState == "23" || cardState == "2")))
            {
                strResult = "ok";
            }
            else
            {
                strResult = "notok";
            }
           
            ajaxSend.AddTextParam("result", strResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 根据cardNo删除护士职业暴露登记
        /// </summary>
        /// <returns></returns>
        public void DeleteOccupationalExposureInInfectData()
        {
            // 获取ajaxGet对象
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            // 获取ajaxGetSend对象
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // cardNo
            string cardNo = ajaxGet.GetTextValue("card_no");
            // Deletes by card number; a false result and any exception both answer "notok", and
            // the exception is not passed on.
            MedicalNurseEventBLL boundInfection = new MedicalNurseEventBLL(hisDataObj);
            string strResult = string.Empty;
            try
            {
                bool result = boundInfection.DeleteOccupationalExposureInInfectData(cardNo);

                if (result)
                {
                    strResult = "ok";
                }
                else
                {
                    strResult = "notok";
                }

            }
            catch (Exception)
            {
                strResult = "notok";
            }
            ajaxSend.AddTextParam("result", strResult);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询鱼骨图
        /// </summary>
        /// <returns></returns>
        public void SelectFishChat()
        {
            // SelectFishChat returns a row whose COLUMNNAME selects the case data for
            // SelectFishChatCase, and HandFishChartData turns those rows into one pipe-delimited
            // string sent as "list".
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("cardNo");//卡卡NO
            MedicalNurseEventBLL cccsBLL = new MedicalNurseEventBLL(hisDataObj);
            // A cardNo starting with "ALL" uses the fixed heading as the chart root, and any other
            // card uses its event category from SelectEvent. cardNo needs at least three
            // characters, or Substring throws, and the first query must return a row, or Rows[0]
            // throws.
            if (cardNo.Substring(0, 3) == "ALL")
            {
                DataTable dt_nursing_event_Category_type = cccsBLL.SelectFishChat(cardNo);
                DataTable new_dt = cccsBLL.SelectFishChatCase(dt_nursing_event_Category_type.Rows[0]["COLUMNNAME"].ToString());
                string ref_data = HandFishChartData(new_dt);
                ajaxSend.AddTextParam("list", ref_data);
            }
            else
            {
                DataTable dt_nursing_event_Category_type = cccsBLL.SelectFishChat(cardNo);
                DataTable new_dt = cccsBLL.SelectFishChatCase(dt_nursing_event_Category_type.Rows[0]["COLUMNNAME"].ToString());
                string event_Category = cccsBLL.SelectEvent(cardNo);
                string ref_data = HandFishChartData(new_dt, event_Category);
                ajaxSend.AddTextParam("list", ref_data);
            }
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 鱼骨图具体案例数据处理
        /// </summary>
        /// <returns></returns>

        public string HandFishChartData(DataTable new_dt)
        {
            // Groups rows by CASE_ID1 in first-seen order: each new id emits "- CASE_NAME1|"
            // followed by "-- CASE_NAME2|" for every row with that id. Rows (1,A,a1), (1,A,a2),
            // (2,B,b1) give "原因分析|- A|-- a1|-- a2|- B|-- b1|".
            string[] str = new string[] { };
            List<string> list = str.ToList();
            string ref_data = "原因分析|";
            foreach (DataRow dr in new_dt.Rows)
            {
                string temp = "";
                string id = dr["CASE_ID1"].ToString();
                // list holds the ids already emitted and is copied to an array only to run
                // Contains; the inner loop rescans every row for each new id.
                str = list.ToArray();
                if (str.Contains(dr["CASE_ID1"].ToString()))
                {
                    continue;
                }
                else
                {
                    temp = "- " + dr["CASE_NAME1"].ToString() + "|";
                    list.Add(id);
                    foreach (DataRow dr2 in new_dt.Rows)
                    {
                        if (id == dr2["CASE_ID1"].ToString())
                        {
                            temp += "-- " + dr2["CASE_NAME2"].ToString() + "|";
                        }
                    }
                    ref_data += temp;
                }
            }
            return ref_data;
        }

        /// <summary>
        /// Same grouping as the overload above, but the root label is the supplied event category
        /// instead of the fixed heading.
        /// </summary>
        public string HandFishChartData(DataTable new_dt, string eventFL)
        {
            string[] str = new string[] { };
            List<string> list = str.ToList();
            string ref_data = eventFL + "|";
            foreach (DataRow dr in new_dt.Rows)
            {
                string temp = "";
                string id = dr["CASE_ID1"].ToString();
                str = list.ToArray();
                if (str.Contains(dr["CASE_ID1"].ToString()))
                {
                    continue;
                }
                else
                {
                    temp = "- " + dr["CASE_NAME1"].ToString() + "|";
                    list.Add(id);
                    foreach (DataRow dr2 in new_dt.Rows)
                    {
                        if (id == dr2["CASE_ID1"].ToString())
                        {
                            temp += "-- " + dr2["CASE_NAME2"].ToString() + "|";
                        }
                    }
                    ref_data += temp;
                }
            }
            return ref_data;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside a SQL string literal, for
            // example a'b becomes a''b; null stays null, which string concatenation then renders
            // as nothing.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
