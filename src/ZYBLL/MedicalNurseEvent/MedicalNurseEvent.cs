/*
 * Turns ajax request fields into filters for the adverse-event report statistics, and handles the
 * cancel, preview and card-state requests. GetQueryTermByDetailData reads the filter fields and
 * appends " AND ..." clauses to one string, which it returns. SqlText and SqlNumber format each
 * user value before it is placed into that SQL. The three void handlers each read the request,
 * call MedicalNurseEventBLL or the runtime cache, and write a "result" parameter of ok or notok to
 * the response. The handlers rely on the request, response and hisDataObj members of the class.
 */
using System;
using System.Text;
using System.Globalization;
using System.Web;

using Model;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using ZYUtilTools;

namespace ZYBLL.MedicalNurseEvent
{
    /// <summary> 医护不良事件类
    /// </summary>
    public partial class BMedicalNurseEvent : TelbeTo.AbstractBound
    {
        #region 上报统计相关

        /// <summary>
        /// 获取查询词(详细统计)
        /// </summary>
        /// <param name="ajaxGet">http://localhost:8080/HIS_ZY_Web_01/MedicalNurse/AjaxMedicalNurseEvent.do?methodName=GetQueryTermByDetailData</param>
        /// <returns></returns>
        public string GetQueryTermByDetailData(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Each clause begins with " AND", so the caller must append the returned text after a
            // WHERE that already has a condition. The text is only empty when cardState is "30"
            // and no other filter applies.
            var strSQL = new StringBuilder();
            //上报时间
            var statisticalDate = ajaxGet.GetTextValue("hidquery_type");
            //统计类型
            var statisticalType = ajaxGet.GetTextValue("hidstatisticalDate");
            //科室ID
            var hidOpenDeptId = ajaxGet.GetTextValue("hid_report_dept_id");
            //等级
            var grade = ajaxGet.GetTextValue("event_grate");
            //等级
            var gradeTitleName = ajaxGet.GetTextValue("grate_title_name");
            // Which column this id is matched against depends on NurseSearchType further down.
            var eventTypeId = ajaxGet.GetTextValue("event_type_id_item");
            //统计方式
            var select_Type = ajaxGet.GetTextValue("select_Type");
            //表单状态
            var cardState = ajaxGet.GetTextValue("cardState");
            //事件处理
            var handleResult = ajaxGet.GetTextValue("OverTime");
            //未通过原因
            var unPassReason = ajaxGet.GetTextValue("UnPassReason");
            //上报人SYSID
            var reportUserSysId = ajaxGet.GetTextValue("reportUserSysId");
            //护理是什么查询
            var NurseSearchType = ajaxGet.GetTextValue("NurseSearchType");
            //页面标识
            var pageName = ajaxGet.GetTextValue("pageName");
            //判断护理是否与医师类型一致
            ZYBLL.ConfigPage.ConfigPageBLL bllConfigPage = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            // A value of "2" makes the Medical page also include PAGE_TYPE 11 rows.
            string BasisConfigMedicalAndNurseType = bllConfigPage.ConfigXmlSelectNode("BasisConfig", "MedicalAndNurseType");
            // The literal text "undefined" is treated the same as no value.
            if (!string.IsNullOrEmpty(cardState) && cardState != "undefined")
            {
                //已完成
                if (cardState == "6")
                {
                    // A requested state of "6" also matches state 3.
                    strSQL.Append(" AND M.REPORT_CARD_STATE IN (3,6)");
                }
                else
                {
                    // Any other state is compared as quoted text after its quotes are escaped.
                    strSQL.Append(" AND M.REPORT_CARD_STATE='" + SqlText(cardState) + "'");
                }
            }
            // When select_Type is "0", the time filters apply to M.REPORT_DATE. Any other value,
            // including an empty one, filters on L.PROCESSE_DATE instead.
            if (select_Type == "0")
            {
                #region 上报统计查询
                // With an "undefined" type only a lower bound is added. Convert.ToDateTime throws
                // on empty or unparsable text, because this branch has no emptiness check.
                if (statisticalType == "undefined")
                {
                    strSQL.Append(" AND M.REPORT_DATE>=to_date('" + Convert.ToDateTime(statisticalDate.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                }
                if (statisticalType == "SelfDate")
                {
                    // The value must contain '_', or the [1] index in the end-date check throws.
                    if (!string.IsNullOrEmpty(statisticalDate.Split('_')[0]))
                    {
                        strSQL.Append(" AND M.REPORT_DATE>=to_date('" + Convert.ToDateTime(statisticalDate.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(statisticalDate.Split('_')[1]))
                    {
                        // The end bound is exclusive and moves one day past the given end date, so
                        // the whole end day is included. For example, an end of day D becomes "<
                        // D+1 00:00:00".
                        strSQL.Append(" AND M.REPORT_DATE<to_date('" + Convert.ToDateTime(statisticalDate.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                    }
                }
                if (statisticalType == "Month")
                {
                    var strDateMonth = statisticalDate;
                    if (!string.IsNullOrEmpty(strDateMonth))
                    {
                        // The month is compared as text against Oracle's 'yyyy-MM' rendering, so
                        // the input must use the same zero-padded form.
                        strSQL.Append(" AND TO_CHAR(M.REPORT_DATE, 'yyyy-MM') = '" + SqlText(strDateMonth) + "'");
                    }
                }
                if (statisticalType == "Quarter")
                {
                    // The value is "year_quarter". Oracle's 'Q' format gives 1 to 4, so the
                    // quarter part must be a single digit. Both parts must be present before
                    // either clause is added.
                    var strDateYear = statisticalDate.Split('_')[0];
                    var strDateQuart = statisticalDate.Split('_')[1];
                    if (!string.IsNullOrEmpty(strDateYear) && !string.IsNullOrEmpty(strDateQuart))
                    {
                        strSQL.Append(" AND TO_CHAR(M.REPORT_DATE, 'Q') = '" + SqlText(strDateQuart) + "'");
                        strSQL.Append(" AND TO_CHAR(M.REPORT_DATE, 'YYYY') = '" + SqlText(strDateYear) + "'");
                    }
                }
                if (statisticalType == "Year")
                {
                    var strDateYear = statisticalDate;
                    if (!string.IsNullOrEmpty(strDateYear))
                    {
                        strSQL.Append(" AND TO_CHAR(M.REPORT_DATE, 'YYYY') = '" + SqlText(strDateYear) + "'");
                    }
                }
                #endregion
            }
            else
            {
                #region 科室及事件类型统计
                // These are the same date rules, applied to the processing date. This branch has
                // no "undefined" case, so that type adds no date filter here.
                if (statisticalType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(statisticalDate.Split('_')[0]))
                    {
                        strSQL.Append(" AND L.PROCESSE_DATE>=to_date('" + Convert.ToDateTime(statisticalDate.Split('_')[0]).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                    }
                    if (!string.IsNullOrEmpty(statisticalDate.Split('_')[1]))
                    {
                        strSQL.Append(" AND L.PROCESSE_DATE<to_date('" + Convert.ToDateTime(statisticalDate.Split('_')[1]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");

                    }
                }
                if (statisticalType == "Month")
                {
                    var strDateMonth = statisticalDate;
                    if (!string.IsNullOrEmpty(strDateMonth))
                    {
                        strSQL.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'yyyy-MM') = '" + SqlText(strDateMonth) + "'");
                    }
                }
                if (statisticalType == "Quarter")
                {
                    var strDateYear = statisticalDate.Split('_')[0];
                    var strDateQuart = statisticalDate.Split('_')[1];
                    if (!string.IsNullOrEmpty(strDateYear) && !string.IsNullOrEmpty(strDateQuart))
                    {
                        strSQL.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'Q') = '" + SqlText(strDateQuart) + "'");
                        strSQL.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + SqlText(strDateYear) + "'");
                    }
                }
                if (statisticalType == "Year")
                {
                    var strDateYear = statisticalDate;
                    if (!string.IsNullOrEmpty(strDateYear))
                    {
                        strSQL.Append(" AND TO_CHAR(L.PROCESSE_DATE, 'YYYY') = '" + SqlText(strDateYear) + "'");
                    }
                }
                // This branch always limits rows to card states 3 and 6, and to rows whose
                // L.DUTY_DEPTMENT_ID is set.
                strSQL.Append(" AND M.REPORT_CARD_STATE IN (3,6) AND L.DUTY_DEPTMENT_ID IS NOT NULL");
                #endregion
            }
            // pageName selects the PAGE_TYPE rows. Any name not listed here adds no page filter.
            if (pageName == "Medical")
            {
                if (BasisConfigMedicalAndNurseType == "2")
                {
                    strSQL.Append(" AND (M.PAGE_TYPE=1 OR M.PAGE_TYPE=11)");
                }
                else
                {
                    strSQL.Append(" AND (M.PAGE_TYPE=1)");
                }
            }
            else if (pageName == "Nurse")
            {
                strSQL.Append(" AND M.PAGE_TYPE=2");
            }
            else if (pageName == "MDEDrugBadAction")
            {
                strSQL.Append(" AND M.PAGE_TYPE=8");
            }
            else if (pageName == "CEEDrugBadAction")
            {
                strSQL.Append(" AND M.PAGE_TYPE=9");
            }
            else if (pageName == "MedicalTechnician")
            {
                strSQL.Append(" AND M.PAGE_TYPE=11");
            }
            // A department id of "-1" skips the department filter, and grade then filters
            // REPORT_POSITION. A grade that is not a number becomes "= NULL", which matches no row
            // in SQL.
            if (hidOpenDeptId == "-1")
            {
                if (!string.IsNullOrEmpty(grade))
                {
                    strSQL.Append(" AND M.REPORT_POSITION=" + SqlNumber(grade));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(hidOpenDeptId))
                {
                    // The parentheses keep the OR inside this condition, so a row matches if
                    // either the W department or the reporting department equals the id.
                    strSQL.Append(" AND (W.DEPT_ID_SYS='" + SqlText(hidOpenDeptId) + "'");
                    strSQL.Append(" OR  M.REPORT_DEPT_ID='" + SqlText(hidOpenDeptId) + "')");
                }
                // "all" adds no filter. "1" means positions 1 or 2, and "2" means position 3. Any
                // other value falls through to the grade filters.
                if (gradeTitleName == "all") { }
                else if (gradeTitleName == "1")
                {
                    strSQL.Append(" AND (M.REPORT_POSITION=1 OR M.REPORT_POSITION=2) ");
                }
                else if (gradeTitleName == "2")
                {
                    strSQL.Append(" AND M.REPORT_POSITION=3 ");
                }
                else
                {
                    //数据库一级事件都在A-1层量为2
                    if (!string.IsNullOrEmpty(grade) && (grade == "6" || grade == "7" || grade == "8"))
                    {
                        // Grades 6, 7 and 8 are all stored under EVENT_GRATE '2'. The sub-grade
                        // filters below then separate them.
                        strSQL.Append(" AND M.EVENT_GRATE='2'");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(grade))
                        {
                            // Other grades must be numeric. SqlNumber turns any other text into
                            // NULL.
                            strSQL.Append(" AND M.EVENT_GRATE=" + SqlNumber(grade));
                        }
                    }
                    // These three checks depend only on gradeTitleName: 轻度 selects child grade 6,
                    // 中度 selects 7 and 重度 selects 8. They are added on top of the grade clause
                    // above.
                    if (!string.IsNullOrEmpty(gradeTitleName) && gradeTitleName == "轻度")
                    {
                        strSQL.Append(" AND EVENT_GRATE_CHILD='6'");
                    }
                    if (!string.IsNullOrEmpty(gradeTitleName) && gradeTitleName == "中度")
                    {
                        strSQL.Append(" AND EVENT_GRATE_CHILD='7'");
                    }
                    if (!string.IsNullOrEmpty(gradeTitleName) && gradeTitleName == "重度")
                    {
                        strSQL.Append(" AND EVENT_GRATE_CHILD='8'");
                    }
                }
            }
            // "3" matches the id against QP.NURSELEVENT, and "2" against QP.PERSON_WORK_AGE. Any
            // other value matches it against any of the four event-type levels on M and MM.
            if (NurseSearchType == "3")
            {
                if (!string.IsNullOrEmpty(eventTypeId))
                {
                    strSQL.Append(" AND    QP.NURSELEVENT='" + SqlText(eventTypeId) + "'");
                }
            }
            else if (NurseSearchType == "2")
            {
                if (!string.IsNullOrEmpty(eventTypeId))
                {
                    strSQL.Append(" AND QP.PERSON_WORK_AGE='" + SqlText(eventTypeId) + "'");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(eventTypeId))
                {
                    strSQL.Append(" AND (M.EVENT_TYPE_PARENT_ID='" + SqlText(eventTypeId) + "'");
                    strSQL.Append(" OR M.EVENT_TYPE_CHILD='" + SqlText(eventTypeId) + "'");
                    strSQL.Append("  OR MM.EVENT_TYPE_CHILD_CHILD='" + SqlText(eventTypeId) + "'");
                    strSQL.Append("  OR MM.EVENT_TYPE_CHILD_CHILD_CHILD='" + SqlText(eventTypeId) + "')");
                }
            }
            //查询表单状态
            if (cardState != "30")
            {
                // States 10 and 30 are left out of every query except one that asks for state
                // "30". A null cardState also gets this clause.
                strSQL.Append(" AND M.REPORT_CARD_STATE NOT IN (10,30) ");
            }
            //24小时48小时的超时上报
            if (!string.IsNullOrEmpty(handleResult))
            {
                // In Oracle, subtracting two dates gives days. Multiplying by 86400 and rounding
                // gives seconds, and dividing by 3600 gives hours. For example, a gap of 1.5 days
                // becomes 129600 s, which is 36 h: it matches "1" (over 24 h) but not "2" (over 48
                // h).
                if (handleResult == "1")
                {
                    strSQL.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>24   ");
                }
                if (handleResult == "2")
                {
                    strSQL.Append(" and (ROUND(TO_NUMBER(REPORT_DATE - EVENT_DATE) * 24 * 60 * 60))/3600>48   ");
                }
            }
            //添加不通过原因的查询条件
            if (!string.IsNullOrEmpty(unPassReason) && unPassReason != "undefined" && unPassReason != "null")
            {
                // The reason is matched as a substring. Only quotes are escaped, so % and _ typed
                // by the user still act as LIKE wildcards.
                strSQL.Append(" and X.UNPASS_REASON LIKE '%" + SqlText(unPassReason) + "%'");
            }

            /*增加上报人的查询*/
            if (!string.IsNullOrEmpty(reportUserSysId) && reportUserSysId != "undefined" && reportUserSysId != "null")
            {
                strSQL.Append(" AND M.REPORT_USER_SYS_ID= '" + SqlText(reportUserSysId) + "'");
            }
            return strSQL.ToString();
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling each single quote keeps the value inside one SQL string literal; for
            // example, a'b becomes a''b. A null value stays null, and string concatenation then
            // adds nothing.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 仅允许数字写入SQL
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            // The value is parsed with the invariant culture, and NumberStyles.Number allows a
            // sign, a decimal point, thousands separators and surrounding spaces. For example, "
            // 1,000 " becomes 1000. Text that does not parse becomes the bare SQL keyword NULL.
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
        #endregion
        /// <summary>
        /// 作废医护不良事件
        /// </summary>
        public void CancelMedicalAdverseEventData()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            MedicalNurseEventBLL bll = new MedicalNurseEventBLL(hisDataObj);
            // The card number is passed on unchanged. The BLL's boolean decides whether the reply
            // is ok or notok.
            string str_cardNo = ajaxGet.GetTextValue("str_cardNo");
            bool b = bll.CancelMedicalAdverseEventData(str_cardNo);
            ajaxSend.AddTextParam("result", b ? "ok" : "notok");
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 预览
        /// </summary>
        public void ReviewPage()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            // A null model means nothing is cached, and the client gets notok.
            Model.MEDICAL_ADVERSE_EVENT m = GetMedicalAdverseModel(ajaxGet);
            if (m != null)
            {
                // The key is a timestamp text followed by a 32-character GUID, so two calls in the
                // same second still get different keys.
                string key = DateTime.Now.ToString("yyyyMMddHHmmsss") + Guid.NewGuid().ToString("N");
                // The model stays cached for an absolute 30 seconds, with no sliding renewal.
                // NotRemovable keeps memory pressure from evicting it earlier. The client must use
                // the key after "ok," within that time.
                System.Web.HttpRuntime.Cache.Add(key, m, null, DateTime.Now.AddSeconds(30), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                ajaxSend.AddTextParam("result", "ok," + key);
            }
            else
            {
                ajaxSend.AddTextParam("result", "notok");
            }
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 修改医务不良图形化上报单状态
        /// </summary>
        public void UpdateCardState()
        {
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            ZYUtilTools.ZYXmlAjaxSend ajaxSend = new ZYUtilTools.ZYXmlAjaxSend();
            string cardNo = ajaxGet.GetTextValue("CARD_NO");
            // A missing CARD_STATE becomes the value -1, which means no update. This conversion
            // runs before the try, so non-numeric text throws here instead of producing notok.
            decimal cardState = string.IsNullOrEmpty(ajaxGet.GetTextValue("CARD_STATE")) ? -1 : Convert.ToDecimal(ajaxGet.GetTextValue("CARD_STATE"));
            MedicalNurseEventBLL bll = new MedicalNurseEventBLL(hisDataObj);
            string result = "notok";
            // Any exception from the update is caught and ignored, and the result stays notok.
            // Because && short-circuits, the BLL is never called when the state is -1. The call
            // passes 0 and three empty strings as its remaining arguments.
            try          
            {
                if (cardState != -1 && bll.UpdateCardState(cardNo, 0, cardState, "", "", ""))
                {
                    result = "ok";
                }
            }
            catch (Exception)
            { }
            // The reply carries only ok or notok, with no error detail.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
    }
}
