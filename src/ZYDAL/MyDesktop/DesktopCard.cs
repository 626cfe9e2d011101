/*
 * Builds the SQL text that maps each kind of report card onto one shared column set, so cards from
 * different tables can be counted and listed the same way. Card splices a table's own column
 * expressions into one aliased, cast SELECT, and Cards holds one such query per card code. Names
 * holds the tab captions, All unions the card queries, and NurseChild picks which
 * nursing-management card key a card type refers to. The strings are only built here; MyDesktopDAL
 * runs them, wrapping a card query as subquery A.
 */
using System.Collections.Generic;

namespace ZYDAL.MyDesktop
{
    /// <summary>
    /// 我的桌面的卡片：各类报告卡统一为同名列（查询中别名 A）：CARD_NO 卡号，ENAME 按卡号取明细时的页签编码，CARD_NAME 卡片名称，CARD_STATE 卡片状态，CANCEL_DATA 作废标志，
    /// CARD_KIND 卡片子类（医护卡片的 PAGE_TYPE、行政后勤卡片的 ADVERSE_EVENT_TYPE、器械卡片的 PAGE_TYPE，其他为0），PAT_NAME 患者，EVENT_GRATE 事件等级（EVENT_GRATE_DICT 的 GRATE_ID，文本），
    /// EMERGENCY 紧急重要程度，REPORT_DATE、REPORT_DEPT_ID、REPORT_DEPT_NAME、REPORT_USER_SYS_ID、REPORTER 上报日期、科室、人
    /// </summary>
    internal static class DesktopCard
    {
        /// <summary>
        /// 页签编码及名称（数量行的 ENAME、NAME）；UI、NUI、UNI、NUNI 的名称即医护卡片 EMERGENCY 的值
        /// </summary>
        public static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            { "ME", "医疗护理不良事件" },
            { "AL", "行政后勤不良事件" },
            { "HI", "医院感染事件" },
            { "TF", "输血不良反应" },
            { "DE", "药品不良反应/事件" },
            { "SM", "医疗器械不良事件" },
            { "OIE", "职业暴露事件" },
            { "NE", "护理管理事件" },
            { "CM", "化妆品不良反应" },
            { "OPB", "门诊不良事件" },
            { "CPE", "投诉事件" },
            { "UI", "紧急重要事件" },
            { "NUI", "非紧急重要事件" },
            { "UNI", "紧急非重要事件" },
            { "NUNI", "非紧急非重要事件" }
        };

        /// <summary>
        /// 各类卡片：ME 医护（含用药错误 PAGE_TYPE 8、用药临界差错 9），AL 行政后勤，HI 医院感染，TF 输血，DE 药品，SM 器械，OIE 职业暴露，CM 化妆品，OPB 门诊，CPE 投诉；
        /// 护理管理（NE）的 FEN 跌倒坠床、DER 给药错误、CS 导管滑脱
        /// </summary>
        public static readonly Dictionary<string, string> Cards = new Dictionary<string, string>
        {
            { "ME", Card("MEDICAL_ADVERSE_EVENT", "ME", "CASE PAGE_TYPE WHEN 2 THEN '护理不良事件' WHEN 8 THEN '用药错误事件' WHEN 9 THEN '用药临界差错事件' WHEN 11 THEN '医技不良事件' ELSE '医疗不良事件' END",
                "REPORT_CARD_STATE", "PAGE_TYPE", "EVENT_GRATE", "EMERGENCY", "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORTER") },
            { "AL", Card("ADMIN_ADVERSE_EVENT", "AL", "CASE ADVERSE_EVENT_TYPE WHEN 4 THEN '治安不良事件' WHEN 5 THEN '其他不良事件' ELSE '行政后勤不良事件' END",
                "CARD_TYPE", "ADVERSE_EVENT_TYPE", "EVENT_LEVEL", "NULL", "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "USER_SYS_ID", "REPORTER") },
            { "HI", Card("HOSPITAL_INFECTION_MODEL", "HI", "'医院感染事件'", "CARD_TYPE", "0", "EVENT_GRATE", "NULL", "REPORT_DATA", "DEPT_ID", "DEPT_NAME", "USER_SYS_ID", "REPORT_NAME") },
            { "TF", Card("ADVERSE_TRANSFUSION_REACTER", "TF", "'输血不良反应'", "REPORT_CARD_STATE", "0", "EVENT_GRATE", "NULL", "CLINICAL_REPORT_TIME", "CLINICAL_REPORT_DEPT_ID",
                "CLINICAL_REPORT_DEPT_NAME", "CLINICAL_REPORT_USER_SYS_ID", "CLINICAL_REPORTER") },
            { "DE", Card("DRUG_BAD_ACTION", "DE", "'药品不良反应/事件'", "EXAMINE_VERIFY_RESULT", "0", "EVENT_GRATE", "NULL", "REPORT_DATE", "DEPT_ID", "DEPT_NAME", "USER_SYS_ID", "REPORTER_NAME") },
            { "SM", Card("SUS_MED_INS_BAD_EVT", "SM", "CASE PAGE_TYPE WHEN 2 THEN '医疗卫材不良事件' ELSE '可疑医疗器械不良事件' END", "EXAMINE_VERIFY_RESULT", "PAGE_TYPE", "EVENT_GRATE", "NULL",
                "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "REPORTER_USER_ID", "REPORTER") },
            { "OIE", Card("OCCUPATION_IN_INFECT", "OIE", "'职业暴露事件'", "EXAMINE_VERIFY_RESULT", "0", "EVENT_GRATE", "NULL", "REPORT_TIME", "REPORTR_DEPT_ID", "REPORTR_DEPT_NAME",
                "REPORTER_USER_ID", "REPORTR_NAME", "0") },
            { "CM", Card("COSMETICS_BAD_RESPONSE", "CM", "'化妆品不良反应'", "REPORT_CARD_STATE", "0", "EVENT_GRATE", "NULL", "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORTER") },
            { "OPB", Card("OUT_PATIENT_BADEVENT", "OPB", "'门诊不良事件'", "REPORT_CARD_STATE", "0", "EVENT_GRATE", "NULL", "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORTER") },
            { "CPE", Card("COMPLAINT_EVENT", "CPE", "'投诉事件'", "REPORT_CARD_STATE", "0", "EVENT_LEVEL", "NULL", "REPORT_DATE", "REPORT_DEPT_ID", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORTER") },
            { "FEN", Card("FALL_EVENT_NEW", "NE", "'跌倒/坠床事件'", "REPORT_CARD_STATE", "0", "NULL", "NULL", "REPORT_DATE", "REPORT_DEPT_CODE", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORT_USER_NAME") },
            { "DER", Card("DRUG_ERROR", "NE", "'给药错误事件'", "REPORT_CARD_STATE", "0", "NULL", "NULL", "REPORT_DATE", "REPORT_DEPT_CODE", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORT_USER_NAME") },
            { "CS", Card("CATHETER_SLIPPAGE", "NE", "'导管滑脱事件'", "REPORT_CARD_STATE", "0", "NULL", "NULL", "REPORT_DATE", "REPORT_DEPT_CODE", "REPORT_DEPT_NAME", "REPORT_USER_SYS_ID", "REPORT_USER_NAME") }
        };

        /// <param name="cancel">作废标志（职业暴露卡片没有作废，删除即可）</param>
        private static string Card(string table, string ename, string name, string state, string kind, string grate, string emergency, string date, string deptId, string deptName, string userId, string reporter,
            string cancel = "CANCEL_DATA")
        {
            // Every argument is raw SQL text, not a parameter: a column name, a CASE expression, a
            // constant such as '0', or 'NULL' for a column the table lacks. Each goes through an
            // explicit cast so the card queries agree in column names and types, which UNION ALL
            // needs; CARD_STATE and REPORT_DATE are not cast and keep the table's types. cancel
            // defaults to the CANCEL_DATA column, but the OIE entry passes '0', so its rows always
            // read as not cancelled. For example, the DER entry yields SELECT CARD_NO,
            // 'NE'::varchar AS ENAME, ... FROM DRUG_ERROR, so FEN, DER and CS rows all carry ENAME
            // NE.
            return "SELECT CARD_NO, '" + ename + "'::varchar AS ENAME, (" + name + ")::varchar AS CARD_NAME, " + state + " AS CARD_STATE, " + cancel + "::numeric AS CANCEL_DATA, " + kind + "::numeric AS CARD_KIND,"
                + " PAT_NAME::varchar AS PAT_NAME, " + grate + "::varchar AS EVENT_GRATE, " + emergency + "::varchar AS EMERGENCY, " + date + " AS REPORT_DATE, " + deptId + "::varchar AS REPORT_DEPT_ID,"
                + " " + deptName + "::varchar AS REPORT_DEPT_NAME, " + userId + "::varchar AS REPORT_USER_SYS_ID, " + reporter + "::varchar AS REPORTER FROM " + table;
        }

        /// <summary>
        /// 全部卡片
        /// </summary>
        public static string All()
        {
            // Joins the query of every Cards entry, FEN, DER and CS included, with UNION ALL,
            // which keeps duplicate rows and needs no de-duplication sort; with the 13 entries the
            // result is 13 SELECTs.
            return string.Join(" UNION ALL ", Cards.Values);
        }

        /// <summary>
        /// 护理管理页签的卡片：cardType 1 跌倒坠床，2 给药错误，3 导管滑脱
        /// </summary>
        public static string NurseChild(string cardType)
        {
            // Returns a key of Cards, not SQL: '1' gives FEN and '2' gives DER, and any other
            // value, null included, falls to CS.
            switch (cardType)
            {
                case "1":
                    return "FEN";
                case "2":
                    return "DER";
                default:
                    return "CS";
            }
        }
    }
}
