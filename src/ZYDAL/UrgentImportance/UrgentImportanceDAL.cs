/*
 * Lists the valid adverse-event report cards a user may see, and reads cards joined with their
 * parties. Visible turns a permission code into a SQL condition on alias A.
 * EricUIForMedicalAndNurseEvent ORs that condition with the card types whose hosting department
 * list includes one of the user's departments. Users, departments and types are then bound as
 * array parameters.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISDAL;

namespace ZYDAL.UrgentImportance
{
    /// <summary>
    /// 紧急重要医疗护理事件：医护不良事件报告卡（MEDICAL_ADVERSE_EVENT）按紧急重要程度（EMERGENCY）查询
    /// </summary>
    public interface IUrgentImportance
    {
        /// <summary>
        /// 有效卡片的列表，条件 strSqlT 中 A 为卡片。userPremission 权限：0、1 上报人 userCode（'a','b' 形式）上报的，
        /// 2、11、7 科室 userDeptCode 上报或处理的，9、10 全部；此外登录科室是某类卡片的托管科室
        /// （MeDeptId 医疗、NeDeptId 护理、MdeDeptId 用药错误、CeeDeptId 用药临界差错、TeDeptId 医技，"权限;科室,科室"）时可见该类全部卡片。
        /// page_type 1 为正常获取
        /// </summary>
        DataTable EricUIForMedicalAndNurseEvent(string strSqlT, string userCode, string userDeptCode, string userPremission, string page_type,
            string MeDeptId, string NeDeptId, string MdeDeptId, string CeeDeptId, string TeDeptId);

        /// <summary>
        /// 卡片及其当事人：条件中 A 为卡片，B 为当事人（MEDICAL_ADVERSE_EVENT_PERSON，一人一行）
        /// </summary>
        DataSet GetList(string strWhere);
    }

    public class UrgentImportanceDAL : AbstractDAL, IUrgentImportance
    {
        /// <summary>
        /// 按权限可见的卡片（A 为卡片）：0、1 本人上报；2、11、7 本科室上报或处理过；9、10 全部（我的桌面的重点关注同此）
        /// </summary>
        internal static string Visible(string userPremission)
        {
            string term;
            // Codes not listed fall to FALSE, so such users see only the card types hosted by
            // their department.
            switch (userPremission)
            {
                case "0":
                case "1":
                    term = "A.REPORT_USER_SYS_ID = ANY(:users)";
                    break;
                case "2":
                case "11":
                case "7":
                    // :depts is a department array. A card counts if it was reported by one of
                    // these departments, or if any processing log row names one of them as the
                    // processing, head or duty department.
                    term = "A.REPORT_DEPT_ID = ANY(:depts) OR A.CARD_NO IN (SELECT CARD_NO FROM DATA_PROCESSING_LOG"
                        + " WHERE PROCESSE_DEPTMENT_ID = ANY(:depts) OR HEAD_PROCESSE_DEPTMENT_ID = ANY(:depts) OR DUTY_DEPTMENT_ID = ANY(:depts))";
                    break;
                case "9":
                case "10":
                    term = "TRUE";
                    break;
                default:
                    term = "FALSE";
                    break;
            }
            return term;
        }

        public DataTable EricUIForMedicalAndNurseEvent(string strSqlT, string userCode, string userDeptCode, string userPremission, string page_type,
            string MeDeptId, string NeDeptId, string MdeDeptId, string CeeDeptId, string TeDeptId)
        {
            string term = Visible(userPremission);
            //托管科室可见的卡片类型（PAGE_TYPE）
            string[] depts = CardNoList(userDeptCode);
            // depts already holds userDeptCode split from the form 'D1','D2' into {D1,D2}. It
            // serves both the hosting check below and the :depts parameter, and pageTypes collects
            // the hosted card types.
            List<decimal> pageTypes = new List<decimal>();
            string[] configs = { MeDeptId, NeDeptId, MdeDeptId, CeeDeptId, TeDeptId };
            // These are paired with configs by position: a match on the i-th config adds the i-th
            // page type.
            decimal[] types = { 1, 2, 8, 9, 11 };
            for (int i = 0; i < configs.Length; i++)
            {
                // A null config becomes an empty string, which splits into one part and is
                // skipped. Only the list after ';' is compared: e.g. "x;D1,D3" with departments
                // {D1,D2} matches on D1. Parts are compared exactly as split, so a space after a
                // comma keeps that department from matching.
                string[] config = (configs[i] ?? "").Split(';');
                if (config.Length > 1 && config[1].Split(',').Intersect(depts).Any())
                {
                    pageTypes.Add(types[i]);
                }
            }
            // The visibility term is wrapped in parentheses so its own ORs stay inside the AND
            // chain. An empty pageTypes array matches no card through ANY.
            string sql = "SELECT A.CARD_NO, A.PAGE_TYPE, A.REPORT_CARD_STATE, A.EMERGENCY, A.PAT_IN_HOS_ID, A.PAT_NAME, A.PAT_SEXNAME, A.PAT_AGE, A.EVENT_DATE,"
                + " A.EVENT_GRATE, EG.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, A.EVENT_TYPE_PARENT_ID AS EVENT_TYPE_ID, EVE.TYPE_NAME AS EVENT_TYPE_NAME,"
                + " A.REPORT_DATE, A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, A.REPORT_USER_SYS_ID, A.REPORTER"
                + " FROM MEDICAL_ADVERSE_EVENT A"
                + " LEFT JOIN (SELECT TYPE_ID, TYPE_NAME FROM EVENT_TYPE_DICT) EVE ON EVE.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " LEFT JOIN (SELECT GRATE_ID, GRATE_TITLE_NAME FROM EVENT_GRATE_DICT) EG ON EG.GRATE_ID = A.EVENT_GRATE"
                + " WHERE A.CANCEL_DATA = 0 " + strSqlT
                + " AND (" + term + " OR A.PAGE_TYPE = ANY(:pageTypes)) ORDER BY A.REPORT_DATE DESC";
            return Query(sql, P("users", CardNoList(userCode)), P("depts", depts), P("pageTypes", pageTypes.ToArray())).Tables[0];
        }

        public DataSet GetList(string strWhere)
        {
            // The LEFT JOIN yields one row per party, and a card without parties still appears
            // once with empty B columns. strWhere must begin with AND.
            return Query("SELECT A.*, B.* FROM MEDICAL_ADVERSE_EVENT A LEFT JOIN MEDICAL_ADVERSE_EVENT_PERSON B ON B.MEDICAL_CARD_NO = A.CARD_NO WHERE 1=1 " + strWhere);
        }
    }
}
