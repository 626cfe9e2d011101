/*
 * Builds Oracle WHERE-clause fragments for report statistics from request values read through
 * ZYXmlAjaxGet. It also maps a report-type code and passes serial-number lookups to the data
 * layer. Each GetStrWhere method returns a StringBuilder whose clauses all begin with " AND ", so
 * callers must append it after a condition they already have. The statisticalDate value picks a
 * custom range, a month, a quarter or a year, and any other value yields a clause that matches
 * nothing. GetStrWhereByDateTypeTb moves month, quarter and year periods back one year, and
 * GetStrWhereByDateTypeHb moves them back one period; custom ranges are used as given everywhere.
 */
using System;
using System.Linq;
using System.Text;
using ZYUtilTools;
using ZYHISDAL;

namespace ZYBLL.PublicClass
{
    public static class ZYAERSPubClass
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b, and returns null unchanged. Only the quote character is touched. The
        /// builders below apply it to text copied from the request, while values rebuilt from
        /// integers or from DateTime formatting are appended without it.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// Resolves the data-layer IZYAERSPubClass implementation through ClassBuilder on every
        /// call and returns its serial number for the given time text and card id, with inputs and
        /// result passed through unchanged.
        /// </summary>
        public static string GetSerialNumberByAutoId(string getDBaseTime, string cardId)
        {
            ZYDAL.PublicClass.IZYAERSPubClass izyAE = ClassBuilder.GetInstance().GetClass<ZYDAL.PublicClass.IZYAERSPubClass>();
            return izyAE.GetSerialNumberByAutoId(getDBaseTime, cardId);
        }
        /// <summary>
        /// In each listed case the returned code is spelled exactly like the enum member. A member
        /// with no case here, or an integer cast to the enum that names no member, falls to default
        /// and yields string.Empty. A new member therefore needs its own case to get a code.
        /// </summary>
        public static string GetGetReportNameType(ReportCardNameType type)
        {
            String strRes = string.Empty;
            switch (type)
            {
                case ReportCardNameType.ME:
                    strRes = "ME";
                    break;
                case ReportCardNameType.MT:
                    strRes = "MT";
                    break;
                case ReportCardNameType.NE:
                    strRes = "NE";
                    break;
                case ReportCardNameType.MDE:
                    strRes = "MDE";
                    break;
                case ReportCardNameType.CEE:
                    strRes = "CEE";
                    break;
                case ReportCardNameType.HI:
                    strRes = "HI";
                    break;
                case ReportCardNameType.DE:
                    strRes = "DE";
                    break;
                case ReportCardNameType.SM:
                    strRes = "SM";
                    break;
                case ReportCardNameType.TF:
                    strRes = "TF";
                    break;
                case ReportCardNameType.CM:
                    strRes = "CM";
                    break;
                case ReportCardNameType.AL:
                    strRes = "AL";
                    break;
                case ReportCardNameType.PS:
                    strRes = "PS";
                    break;
                case ReportCardNameType.OE:
                    strRes = "OE";
                    break;
                case ReportCardNameType.OH:
                    strRes = "OH";
                    break;
                case ReportCardNameType.FE:
                    strRes = "FE";
                    break;
                case ReportCardNameType.OB:
                    strRes = "OB";
                    break;
                case ReportCardNameType.KP:
                    strRes = "KP";
                    break;
                case ReportCardNameType.KPC:
                    strRes = "KPC";
                    break;
                case ReportCardNameType.HP:
                    strRes = "HP";
                    break;
                case ReportCardNameType.PR:
                    strRes = "PR";
                    break;
                case ReportCardNameType.OIE:
                    strRes = "OIE";
                    break;
                case ReportCardNameType.HRP:
                    strRes = "HRP";
                    break;
                case ReportCardNameType.OP:
                    strRes = "OP";
                    break;
                case ReportCardNameType.CS:
                    strRes = "CS";
                    break;
                case ReportCardNameType.DER:
                    strRes = "DER";
                    break;
                case ReportCardNameType.FEN:
                    strRes = "FEN";
                    break;
                case ReportCardNameType.FEH:
                    strRes = "FEH";
                    break;
                case ReportCardNameType.CSH:
                    strRes = "CSH";
                    break;
                case ReportCardNameType.PI:
                    strRes = "PI";
                    break;
                case ReportCardNameType.DUE:
                    strRes = "DUE";
                    break;
                case ReportCardNameType.DAS:
                    strRes = "DAS";
                    break;
                case ReportCardNameType.DAN:
                    strRes = "DAN";
                    break;
                case ReportCardNameType.FFS:
                    strRes = "FFS";
                    break;
                case ReportCardNameType.FOB:
                    strRes = "FOB";
                    break;
                case ReportCardNameType.NEA:
                    strRes = "NEA";
                    break;
                case ReportCardNameType.BE:
                    strRes = "BE";
                    break;
                case ReportCardNameType.PC:
                    strRes = "PC";
                    break;
                case ReportCardNameType.PWR:
                    strRes = "PWR";
                    break;
                case ReportCardNameType.IDE:
                    strRes = "IDE";
                    break;
                case ReportCardNameType.TDB:
                    strRes = "TDB";
                    break;
                case ReportCardNameType.CPE:
                    strRes = "CPE";
                    break;
                case ReportCardNameType.OPB:
                    strRes = "OPB";
                    break;
                case ReportCardNameType.UNP:
                    strRes = "UNP";
                    break;
                case ReportCardNameType.AIR:
                    strRes = "AIR";
                    break;
                case ReportCardNameType.NET:
                    strRes = "NET";
                    break;
                case ReportCardNameType.TRA:
                    strRes = "TRA";
                    break;
                case ReportCardNameType.SNF:
                    strRes = "SNF";
                    break;
                case ReportCardNameType.NCS:
                    strRes = "NCS";
                    break;
                case ReportCardNameType.PIF:
                    strRes = "PIF";
                    break;
                case ReportCardNameType.FLS:
                    strRes = "FLS";
                    break;
                case ReportCardNameType.NSR:
                    strRes = "NSR";
                    break;
                case ReportCardNameType.UE:
                    strRes = "UE";
                    break;
                case ReportCardNameType.MWL:
                    strRes = "MWL";
                    break;
                case ReportCardNameType.UHR:
                    strRes = "UHR";
                    break;
                case ReportCardNameType.MDI:
                    strRes = "MDI";
                    break;
                case ReportCardNameType.VTE:
                    strRes = "VTE";
                    break;
                default:
                    break;
            }
            return strRes;
        }
        /// <summary>
        /// Filters the selected period itself, optionally narrowed to one department. The fragment
        /// is empty when no department is given, statisticalDate is one of the four known values,
        /// and that period's inputs are blank, so the caller's query then runs with no date filter.
        /// Unparsable date text makes Convert.ToDateTime throw a FormatException, which this method
        /// does not catch.
        /// </summary>
        public static StringBuilder GetStrWhereByDateType(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strWhereSql = new StringBuilder();
            // The department name must match exactly once its quotes are doubled; GetTextValue is
            // read again for the appended text.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDeptName")))
            {
                strWhereSql.Append(" AND REPLACE_REPORT_DEPT_NAME='" + EscapeSqlLiteral(ajaxGet.GetTextValue("ReportDeptName").ToString()) + "'");
            }
            // BeginDate and EndDate feed only the SelfDate branches; the other period types read
            // txtMonth, txtQuarter with selQuarter, or txtYear further down.
            String strType = ajaxGet.GetTextValue("QueryType");
            String strDateType = ajaxGet.GetTextValue("statisticalDate");
            String strBeginDate = ajaxGet.GetTextValue("BeginDate");
            String strEndDate = ajaxGet.GetTextValue("EndDate");
            // QueryType "0" and every other value, including a missing one, reach branches that
            // append the same clauses, so an edit in one branch has a twin in the else branch.
            if (strType == "0")
            {
                
                // A custom range may be open on either side: a blank BeginDate drops the lower
                // bound and a blank EndDate drops the upper one. Dates are reformatted to
                // yyyy-MM-dd HH:mm:ss so the to_date mask yyyy-mm-dd hh24:mi:ss can parse them,
                // whatever layout Convert.ToDateTime accepted from the request.
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        // The upper bound is exclusive and falls one day after EndDate, so rows
                        // stamped at any time on the end day are kept. An EndDate of day D at
                        // midnight gives the bound midnight of D+1, and an EndDate carrying a time
                        // of day keeps that time on the next day.
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    // txtMonth is compared as text with TO_CHAR(date, 'yyyy-MM'), so it must
                    // already be a four-digit year, a dash and a two-digit month; a month sent as
                    // 3 instead of 03 matches no row.
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    // The year for a quarter comes from txtQuarter, not txtYear. Both values are
                    // needed, and if either is blank no date clause is added at all. Oracle's 'Q'
                    // format yields 1 to 4, so only those digits in selQuarter can match.
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    // Compared with TO_CHAR(date, 'YYYY'), so only four-digit year text matches.
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else
                {
                    // An unknown or missing statisticalDate appends 1=2, which is never true, so
                    // the query returns no rows instead of every row.
                    strWhereSql.Append(" AND 1=2");
                }
            }
            else
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else
                {
                    // Same no-row guard as in the QueryType "0" branch.
                    strWhereSql.Append(" AND 1=2");
                }
            }
            return strWhereSql;
        }
        /// <summary>
        /// Uses the same period choice and department filter as GetStrWhereByDateType. Month,
        /// Quarter and Year are moved one year earlier, while SelfDate ranges stay as given. The
        /// year part is parsed with Convert.ToInt32 and decremented, so non-numeric year text
        /// throws FormatException instead of producing an empty match.
        /// </summary>
        public static StringBuilder GetStrWhereByDateTypeTb(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strWhereSql = new StringBuilder();
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDeptName")))
            {
                strWhereSql.Append(" AND REPLACE_REPORT_DEPT_NAME='" + EscapeSqlLiteral(ajaxGet.GetTextValue("ReportDeptName").ToString()) + "'");
            }
            String strType = ajaxGet.GetTextValue("QueryType");
            String strDateType = ajaxGet.GetTextValue("statisticalDate");
            String strBeginDate = ajaxGet.GetTextValue("BeginDate");
            String strEndDate = ajaxGet.GetTextValue("EndDate");
            if (strType == "0")
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        // txtMonth must be at least seven characters in yyyy-MM form. The first
                        // four characters are parsed as the year and decremented, and the
                        // characters at indexes 4 to 6 (the dash and the two-digit month) are
                        // appended unchanged, e.g. year N with -07 becomes year N-1 with -07.
                        // Shorter text makes Substring throw ArgumentOutOfRangeException.
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + (Convert.ToInt32(strMonth.Substring(0, 4)) - 1).ToString() + EscapeSqlLiteral(strMonth.Substring(4, 3)) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        // Only the year is shifted and the quarter stays, so quarter 2 of year N
                        // is compared with quarter 2 of year N-1. The decremented integer is
                        // appended directly, without EscapeSqlLiteral.
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        // Year N becomes N-1; blank text skips the clause, but non-numeric text
                        // throws.
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else
                {
                    // Also matches nothing for an unknown statisticalDate, before any year is
                    // parsed.
                    strWhereSql.Append(" AND 1=2");
                }
            }
            else
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        // Same year-back rewrite as in the QueryType "0" branch above.
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + (Convert.ToInt32(strMonth.Substring(0, 4)) - 1).ToString() + EscapeSqlLiteral(strMonth.Substring(4, 3)) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else
                {
                    strWhereSql.Append(" AND 1=2");
                }
            }
            return strWhereSql;
        }
        /// <summary>
        /// Works like GetStrWhereByDateType, but Month, Quarter and Year select the period just
        /// before the one chosen. At January and at quarter 1 it rolls over into the previous year,
        /// and SelfDate ranges stay as given. Month parsing reads fixed positions, so txtMonth must
        /// use the yyyy-MM layout with the month at indexes 5 and 6.
        /// </summary>
        public static StringBuilder GetStrWhereByDateTypeHb(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strWhereSql = new StringBuilder();
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportDeptName")))
            {
                strWhereSql.Append(" AND REPLACE_REPORT_DEPT_NAME='" + EscapeSqlLiteral(ajaxGet.GetTextValue("ReportDeptName").ToString()) + "'");
            }
            String strType = ajaxGet.GetTextValue("QueryType");
            String strDateType = ajaxGet.GetTextValue("statisticalDate");
            String strBeginDate = ajaxGet.GetTextValue("BeginDate");
            String strEndDate = ajaxGet.GetTextValue("EndDate");
            if (strType == "0")
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        // Characters 5 and 6 hold the month. A result above zero means the
                        // previous month lies in the same year, so the first five characters (year
                        // and dash) are reused as they stand; month 01 goes to the else branch
                        // instead.
                        if (Convert.ToInt32(strMonth.Substring(5, 2)) - 1 > 0)
                        {
                            // The previous month must be written with two digits. Months 11 and 12
                            // give 10 and 11 directly, while months 02 to 10 give 1 to 9 and get a
                            // leading 0, e.g. 05 becomes 04.
                            if (Convert.ToInt32(strMonth.Substring(5, 2)) - 1 > 9)
                            {
                                strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth.Substring(0, 5)) + (Convert.ToInt32(strMonth.Substring(5, 2)) - 1).ToString() + "'");
                            }
                            else
                            {
                                strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth.Substring(0, 5)) + "0" + (Convert.ToInt32(strMonth.Substring(5, 2)) - 1).ToString() + "'");
                            }
                        }
                        else
                        {
                            // January rolls back to December of the previous year, built from the
                            // parsed year minus one and a literal -12, e.g. year N with month 01
                            // becomes N-1 with -12.
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + (Convert.ToInt32(strMonth.Substring(0, 4)) - 1).ToString() + "-12'");
                        }
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        // Quarters 2 to 4 step back one quarter in the same year. Quarter 1, or
                        // any value of 1 or less, goes to quarter 4 of the previous year.
                        // Non-numeric selQuarter text throws FormatException; the year text is
                        // parsed only for the rollover.
                        if (Convert.ToInt32(strQuarter) - 1 > 0)
                        {
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + (Convert.ToInt32(strQuarter) - 1) + "'");
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                        }
                        else
                        {
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '4'");
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                        }
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        // Year N becomes N-1, the same shift the Tb variant applies.
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else
                {
                    strWhereSql.Append(" AND 1=2");
                }
            }
            else
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        if (Convert.ToInt32(strMonth.Substring(5, 2)) - 1 > 0)
                        {
                            // ToString("00") pads to two digits, giving the same text as the
                            // two-way split in the QueryType "0" branch, e.g. month 10 becomes 09.
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth.Substring(0, 5)) + (Convert.ToInt32(strMonth.Substring(5, 2)) - 1).ToString("00") + "'");
                        }
                        else
                        {
                            // Month 01 rolls back to -12 of the previous year, as above.
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + (Convert.ToInt32(strMonth.Substring(0, 4)) - 1).ToString() + "-12'");
                        }
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        // Same quarter rollover as in the QueryType "0" branch.
                        if (Convert.ToInt32(strQuarter) - 1 > 0)
                        {
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + (Convert.ToInt32(strQuarter) - 1) + "'");
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                        }
                        else
                        {
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '4'");
                            strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                        }
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + (Convert.ToInt32(strYear) - 1) + "'");
                    }
                }
                else
                {
                    strWhereSql.Append(" AND 1=2");
                }
            }
            return strWhereSql;
        }
        /// <summary>
        /// Appends the same period clauses as GetStrWhereByDateType but no ReportDeptName filter,
        /// so the fragment never narrows by department. With a known statisticalDate and all its
        /// period inputs blank, it returns an empty StringBuilder.
        /// </summary>
        public static StringBuilder GetStrWhereByDateTypedRUG(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder strWhereSql = new StringBuilder();
            String strType = ajaxGet.GetTextValue("QueryType");
            String strDateType = ajaxGet.GetTextValue("statisticalDate");
            String strBeginDate = ajaxGet.GetTextValue("BeginDate");
            String strEndDate = ajaxGet.GetTextValue("EndDate");
            // As in the other builders, both QueryType branches append identical clauses.
            if (strType == "0")
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else
                {
                    // An unknown statisticalDate matches no rows, as in the other builders.
                    strWhereSql.Append(" AND 1=2");
                }
            }
            else
            {
                if (strDateType == "SelfDate")
                {
                    if (!string.IsNullOrEmpty(strBeginDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME>=to_date('" + Convert.ToDateTime(strBeginDate).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                    if (!string.IsNullOrEmpty(strEndDate))
                    {
                        strWhereSql.Append(" AND REPLACE_REPORT_DATE_NAME<to_date('" + Convert.ToDateTime(strEndDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
                    }
                }
                else if (strDateType == "Month")
                {
                    string strMonth = ajaxGet.GetTextValue("txtMonth");
                    if (!string.IsNullOrEmpty(strMonth))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'yyyy-MM') = '" + EscapeSqlLiteral(strMonth) + "'");
                    }
                }
                else if (strDateType == "Quarter")
                {
                    string strYear = ajaxGet.GetTextValue("txtQuarter");
                    string strQuarter = ajaxGet.GetTextValue("selQuarter");
                    if (!string.IsNullOrEmpty(strYear) && !string.IsNullOrEmpty(strQuarter))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'Q') = '" + EscapeSqlLiteral(strQuarter) + "'");
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else if (strDateType == "Year")
                {
                    string strYear = ajaxGet.GetTextValue("txtYear");
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        strWhereSql.Append(" AND TO_CHAR(REPLACE_REPORT_DATE_NAME, 'YYYY') = '" + EscapeSqlLiteral(strYear) + "'");
                    }
                }
                else
                {
                    strWhereSql.Append(" AND 1=2");
                }
            }
            return strWhereSql;
        }
    }
}
