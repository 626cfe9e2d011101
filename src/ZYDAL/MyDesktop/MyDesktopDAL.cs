/*
 * Counts and lists cards for six card kinds. Count reuses DesktopCard.Cards so each tab is counted
 * on the shared columns, while the list methods read a raw table picked by Table plus a caller
 * condition.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.MyDesktop
{
    /// <summary>
    /// 我的桌面（旧版）：ME 医护、AL 行政后勤、HI 医院感染、DE 药品、SM 器械、TF 输血卡片
    /// </summary>
    public interface IMyDesktop
    {
        /// <summary>
        /// 各页签（NUM 数量、NAME 页签名称、ENAME 页签编码）中流程记录的责任科室有该科室的有效卡片数
        /// </summary>
        DataTable GetMyDutyEventNumber(string hidLoginUserDeptId);
        /// <summary>
        /// 一类卡片（A）的列表，条件 strSqlT 中 B 为卡片最近指定的相关部门（HEAD_PROCESSE_DEPTMENT_ID）
        /// </summary>
        DataTable GetMyPendingEvent(string card_name, string strSqlT);
        /// <summary>
        /// 各页签中这些用户（a','b 形式）上报的或处理过的有效卡片数
        /// </summary>
        DataTable GetMyRelatedEvent(string hidLoginUserSysId);
        /// <summary>
        /// 一类卡片（A）的列表
        /// </summary>
        DataTable GetDataByTerm(string card_name, string strSqlT);
    }

    public class MyDesktopDAL : AbstractDAL, IMyDesktop
    {
        /// <summary>
        /// Each code must be a key of both DesktopCard.Names and DesktopCard.Cards, or Count throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly string[] Tabs = { "ME", "AL", "HI", "DE", "SM", "TF" };

        private static string Table(string card_name)
        {
            // Any other code, null included, maps to the transfusion table.
            switch (card_name)
            {
                case "ME":
                    return "MEDICAL_ADVERSE_EVENT";
                case "AL":
                    return "ADMIN_ADVERSE_EVENT";
                case "HI":
                    return "HOSPITAL_INFECTION_MODEL";
                case "DE":
                    return "DRUG_BAD_ACTION";
                case "SM":
                    return "SUS_MED_INS_BAD_EVT";
                default:
                    return "ADVERSE_TRANSFUSION_REACTER";
            }
        }

        /// <summary>
        /// 各页签的有效卡片数
        /// </summary>
        private DataTable Count(string term, params Npgsql.NpgsqlParameter[] parameters)
        {
            string[] counts = new string[Tabs.Length];
            for (int i = 0; i < Tabs.Length; i++)
            {
                // The card query becomes subquery A, so term tests the shared columns. term is
                // parenthesized so that an OR inside it cannot bypass CANCEL_DATA = 0. The six
                // count rows are joined by UNION ALL into one query.
                counts[i] = "SELECT count(*) AS NUM, '" + DesktopCard.Names[Tabs[i]] + "' AS NAME, '" + Tabs[i] + "' AS ENAME FROM (" + DesktopCard.Cards[Tabs[i]] + ") A"
                    + " WHERE A.CANCEL_DATA = 0 AND (" + term + ")";
            }
            return Query(string.Join(" UNION ALL ", counts), parameters).Tables[0];
        }

        public DataTable GetMyDutyEventNumber(string hidLoginUserDeptId)
        {
            // && tests array overlap, so the department matches when it is one entry of the
            // comma-separated DUTY_DEPTMENT_ID. EXISTS counts a card once however many log rows
            // match.
            return Count("EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO AND string_to_array(T.DUTY_DEPTMENT_ID, ',') && ARRAY[:dept]::text[])",
                P("dept", hidLoginUserDeptId));
        }

        public DataTable GetMyRelatedEvent(string hidLoginUserSysId)
        {
            // The list from CardNoList is a single parameter, matched with ANY against both the
            // card's reporter and every log handler.
            return Count("A.REPORT_USER_SYS_ID = ANY(:users) OR EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO AND T.PROCESSE_USER_ID = ANY(:users))",
                P("users", CardNoList(hidLoginUserSysId)));
        }

        public DataTable GetMyPendingEvent(string card_name, string strSqlT)
        {
            // B holds each card's newest non-null HEAD_PROCESSE_DEPTMENT_ID. FILTER drops the
            // nulls before array_agg orders by PROCESSE_DATE descending, and [1] is the first
            // element because PostgreSQL arrays start at 1. The LEFT JOIN keeps cards that have no
            // log.
            return Query("SELECT A.* FROM " + Table(card_name) + " A LEFT JOIN (SELECT CARD_NO,"
                + " (array_agg(HEAD_PROCESSE_DEPTMENT_ID ORDER BY PROCESSE_DATE DESC) FILTER (WHERE HEAD_PROCESSE_DEPTMENT_ID IS NOT NULL))[1] AS HEAD_PROCESSE_DEPTMENT_ID"
                + " FROM DATA_PROCESSING_LOG GROUP BY CARD_NO) B ON B.CARD_NO = A.CARD_NO WHERE " + strSqlT).Tables[0];
        }

        public DataTable GetDataByTerm(string card_name, string strSqlT)
        {
            return Query("SELECT A.* FROM " + Table(card_name) + " A WHERE " + strSqlT).Tables[0];
        }
    }
}
