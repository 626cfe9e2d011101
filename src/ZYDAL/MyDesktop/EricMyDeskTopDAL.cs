/*
 * Builds and runs the PostgreSQL queries behind the personal desktop: pending, duty, related,
 * urgent-importance and unfinished lists or counts per card family, single-card lookups, and chart
 * summaries. Condition fragments are joined as SQL text from constants and small helpers. User and
 * department values travel as the parameters :users and :depts, which Params builds through
 * CardNoList. Select wraps the family's card source from DesktopCard.Cards as subquery A, drops
 * cancelled cards, and returns a one-row count or the list. Period adds its own parameters, so the
 * list it fills must be the one passed to Select.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using ZYHISDAL;

namespace ZYDAL.MyDesktop
{
    /// <summary>
    /// 我的桌面：各类卡片的我的职责、我的待处理、我的相关、重点关注、未完成事件。type 为 NUM 时返回一行（NUM 数量、NAME 页签名称、ENAME 页签编码），
    /// 否则返回卡片列表（CARD_NO、ENAME 按卡号取明细时的页签编码、NAME 卡片名称、CARD_STATE、PAT_NAME、EVENT_GRATE、GRATE_TITLE_NAME、REPORT_DATE、REPORT_DEPT_ID、
    /// REPORT_DEPT_NAME、REPORTER、REPORT_USER_SYS_ID，按上报日期倒序）；作废的卡片不算。
    /// userCode 为上报人（同科室的全部系统用户），userDeptCode 为登录科室（处置人员为责任科室），均为一个值或 a','b 形式的多个值；
    /// userPremission 权限：0、1 普通用户，2、11 科主任，7 处置人员，9、10 质控办（管理员）；托管科室参数为配置值 "权限;科室,科室"。
    /// 医护卡片的 page_type 1 为医疗、护理、医技卡片，2 为用药错误、用药临界差错卡片（并入药品页签）
    /// </summary>
    public interface IEricMyDeskTop
    {
        /// <summary>
        /// 我的待处理：上报人的卡片在补充拟制（1、21）、保存未提交（10）、退回修改（23）状态；科主任另有本科室上报、待科主任审核（43）的卡片，
        /// 科主任、处置人员另有分配给本科室处理（流程记录的相关部门，状态 4、42）的卡片；质控办另有待初审（2）、职能科室审核（22）、复审（5）的卡片；
        /// 登录科室是该类卡片的托管科室时也有待初审、职能科室审核、复审的卡片
        /// </summary>
        DataTable EricMyPendingForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string departmentIdMe, string departmentIdNe, string departmentIdMde, string departmentIdCee, string departmentIdTe, string chargeDeptCode);
        /// <summary>
        /// Same as the method above, but the technical-department hosting config and the charge
        /// departments are both passed as empty strings, so neither adds cards.
        /// </summary>
        DataTable EricMyPendingForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string departmentIdMe, string departmentIdNe, string departmentIdMde, string departmentIdCee);
        /// <summary>
        /// userDeptName 为用户所属的职能部门：科主任属 MS（药品）、PO（器械）、BB（输血）、IMC（医院感染）时另有该类卡片职能科室审核（22）的卡片
        /// </summary>
        DataTable EricMyPendingForDrugEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdDrug);
        /// <summary>
        /// SusType "2" puts all device and consumable cards under the departmentIdSm hosting
        /// config. Any other value splits them, with departmentIdEs covering CARD_KIND 2 only.
        /// </summary>
        DataTable EricMyPendingForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdSm, string departmentIdEs, string SusType);
        /// <summary>
        /// Gives the same rows as the seven-argument overload with TfRadios empty, so no state 59
        /// cards are added.
        /// </summary>
        DataTable EricMyPendingForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string TfRadio);
        /// <summary>
        /// TfRadios 为输血科审核后的第二个托管科室：其中有登录科室时另有待其审核（59）的卡片
        /// </summary>
        DataTable EricMyPendingForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string TfRadio, string TfRadios);
        /// <summary>
        /// Takes no hosting config, so pending cards come only from the permission rules and the
        /// IMC department-head check.
        /// </summary>
        DataTable EricMyPendingForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type);
        DataTable EricMyPendingForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdOc);
        /// <summary>
        /// Returns the same rows as the plain occupational-exposure method.
        /// </summary>
        DataTable EricMyPendingForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdOc);
        /// <summary>
        /// When the login department is in the hosting list of CMRadio, MZRadio or CLERadio, all of
        /// that family's cards in states 2, 22 and 5 are added.
        /// </summary>
        DataTable EricMyPendingForCosmeticsBadResponse(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string CMRadio);
        DataTable EricMyPendingForOutPatientBadEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string MZRadio);
        DataTable EricMyPendingForComplaintEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string CLERadio);
        /// <summary>
        /// departmentIdAl 托管行政后勤、其他卡片，departmentIdPs 托管治安卡片
        /// </summary>
        DataTable EricMyPendingForOtherEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdAl, string departmentIdPs);
        /// <summary>
        /// 护理管理：cardType 1 跌倒坠床，2 给药错误，3 导管滑脱
        /// </summary>
        DataTable EricMyPendingNurseChild(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string cardType, string departmentIdNe);

        /// <summary>
        /// 我的职责：流程记录中责任科室有登录科室的卡片；begain、end 为上报日期起止（yyyy-MM-dd，含止日），为空时不限
        /// </summary>
        DataTable EricMyDutyForMedicalAndNurseEvent(string userDeptCode, string type, string page_type, string begain, string end);
        /// <summary>
        /// Each family below applies the same duty rule to its own card source, without the
        /// page-type split.
        /// </summary>
        DataTable EricMyDutyForDrugEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForSusMedinsBadEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForInFectionEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForTransfusionEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForOtherEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForOccupationalExposureInInfect(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForCosmeticsBadResponseEvent(string userDeptCode, string type, string begain, string end);
        DataTable EricMyDutyForNurseChild(string userDeptCode, string type, string begain, string end, string cardType);

        /// <summary>
        /// 我的相关：上报人上报的或处理过（流程记录的处理人）的卡片；科主任、处置人员另有本科室上报的或流程记录中处理科室、相关部门、责任科室、协作科室有本科室的卡片；
        /// 质控办为全部已上报的卡片及上报人保存未提交的卡片
        /// </summary>
        DataTable EricMyRelateForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type);
        /// <summary>
        /// Returns the same rows as EricMyRelateForMedicalAndNurseEvent.
        /// </summary>
        DataTable EricMyRelateForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type);
        DataTable EricMyRelateForDrugEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForOtherEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        /// <summary>
        /// Returns the same rows as the plain occupational-exposure method.
        /// </summary>
        DataTable EricMyRelateForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForCosmeticsBadResponseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type);
        DataTable EricMyRelateForNruseChild(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string cardType);

        /// <summary>
        /// 重点关注：医护卡片按紧急重要程度（cardName UI 紧急重要、NUI 非紧急重要、UNI 紧急非重要、NUNI 非紧急非重要）；权限 0、1 为上报人上报的，
        /// 2、11、7 为本科室上报或流程记录中处理科室、相关部门、责任科室为本科室的，9、10 为全部；登录科室是某类卡片的托管科室时可见该类全部卡片（同 UrgentImportanceAjax.aspx 的查询）
        /// </summary>
        DataTable EricUrgentImportanceEvent(string cardName, string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string MeDeptId, string NeDeptId, string MdeDeptId, string CeeDeptId, string TeDeptId);

        /// <summary>
        /// 未完成事件：登录科室上报、已上报而未完成（不在通过并完成 3、完成 6、非不良事件 30）的卡片；begain、end 同我的职责
        /// </summary>
        DataTable UnFinishedEventForMedicalAndNurseEvent(string LoginDeptId, string type, string begain, string end, string page_type);
        /// <summary>
        /// Each family applies the same unfinished rule to its own card source; the card key also
        /// labels the count row.
        /// </summary>
        DataTable UnFinishedEventForDrugEvent(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForSusMedinsBadEvent(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForInFectionEvent(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForTransfusionEvent(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForOtherEvent(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForOccupationalExposureInInfect(string LoginDeptId, string type, string begain, string end);
        DataTable UnFinishedEventForCosmeticsDateTable(string LoginDeptId, string type, string begain, string end);

        /// <summary>
        /// 按卡号取有效（未作废）卡片的一行（卡片表的全部列）
        /// </summary>
        DataSet GetListNeMe(string cardNo);
        /// <summary>
        /// Each method reads one table by card number with CANCEL_DATA = 0, except GetListOIE,
        /// which applies no cancel filter.
        /// </summary>
        DataSet GetListAL(string cardNo);
        DataSet GetListHi(string cardNo);
        DataSet GetListTF(string cardNo);
        DataSet GetListDE(string cardNo);
        DataSet GetListSM(string cardNo);
        DataSet GetListOIE(string cardNo);
        DataSet GetListCM(string cardNo);

        /// <summary>
        /// 科室上报情况：各科室（DEPT_ID、DEPT_NAME）上周（COUNT）、本周（COUNT_B）上报的卡片数；权限 9、10 为全院，其他为 hidLoginUserSysId 中的用户上报的。
        /// 只计已上报的卡片（不含保存未提交、非不良事件）
        /// </summary>
        DataTable DeptReportSituationData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept);
        /// <summary>
        /// 事件等级：各一级事件等级（GRATE_ID、GRATE_TITLE_NAME）的卡片数 NUM；selectType 1 本周、2 本月、3 本年，其他为不限；卡片范围同科室上报情况
        /// </summary>
        DataTable EventGrateInfoData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept, string selectType);
        /// <summary>
        /// 事件类型：各类卡片（NAME 卡片名称、ENAME 页签编码）的卡片数 NUM；selectType、卡片范围同事件等级
        /// </summary>
        DataTable EventTypeInfoData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept, string selectType);
    }

    /// <summary>
    /// The class keeps no state beyond constant condition fragments; each public method builds its
    /// SQL text and a fresh parameter list on every call.
    /// </summary>
    public class EricMyDeskTopDAL : AbstractDAL, IEricMyDeskTop
    {
        #region 条件

        //上报人待补充、提交的卡片
        private const string Own = "(A.REPORT_USER_SYS_ID = ANY(:users) AND A.CARD_STATE IN (1,10,21,23))";
        //分配给本科室处理的卡片
        private const string Head = "(A.CARD_STATE IN (4,42) AND EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO"
            + " AND string_to_array(T.HEAD_PROCESSE_DEPTMENT_ID, ',') && :depts))";
        //待初审、职能科室审核、复审的卡片
        private const string Review = "A.CARD_STATE IN (2,22,5)";

        /// <summary>
        /// 参数：users 上报人，depts 登录科室
        /// </summary>
        private static List<NpgsqlParameter> Params(string userCode, string userDeptCode)
        {
            // Binds :users and :depts to what CardNoList makes of the caller's values. The SQL
            // compares them with = ANY and with the array overlap operator &&, so they act as
            // arrays. Duty and unfinished queries pass an empty user string because their
            // conditions use only :depts.
            return new List<NpgsqlParameter> { P("users", CardNoList(userCode)), P("depts", CardNoList(userDeptCode)) };
        }

        /// <summary>
        /// Returns the pending condition for a permission code as bare OR-joined text with no outer
        /// parentheses. Callers append further ' OR ...' pieces, and Select or the caller wraps the
        /// whole term before anything is ANDed with it.
        /// </summary>
        private static string Pending(string userPremission)
        {
            switch (userPremission)
            {
                case "2":
                case "11":
                    // Department heads (2, 11) also get cards their department reported that wait
                    // in state 43, plus cards assigned through Head. Head matches when the
                    // comma-split HEAD_PROCESSE_DEPTMENT_ID shares any id with :depts; for example
                    // "101,205" matches the department list {205}.
                    return Own + " OR (A.REPORT_DEPT_ID = ANY(:depts) AND A.CARD_STATE = 43) OR " + Head;
                case "7":
                    // Handling staff (7) get their own drafts plus assigned cards, but not the
                    // state 43 head review.
                    return Own + " OR " + Head;
                case "9":
                case "10":
                    // The quality office (9, 10) gets every card in review states 2, 22 and 5 in
                    // addition to its own drafts.
                    return Own + " OR " + Review;
                default:
                    // Any other code, including 0, 1 and null, gets only the user's own cards in
                    // states 1, 10, 21 and 23.
                    return Own;
            }
        }

        /// <summary>
        /// 托管科室中有登录科室时为 true
        /// </summary>
        private static bool Managed(string departmentId, string userDeptCode)
        {
            // The config has the form "permission;dept,dept". A null config becomes empty and
            // splits into one part, which gives false.
            string[] config = (departmentId ?? "").Split(';');
            // Only the part after the first semicolon is compared, by set intersection with the
            // login departments. For example, "9;101,102" with login department 102 gives true,
            // while "9" alone has no second part and gives false.
            return config.Length > 1 && config[1].Split(',').Intersect(CardNoList(userDeptCode)).Any();
        }

        private static string Manage(string departmentId, string userDeptCode)
        {
            // Returns the review states as an ' OR ' suffix or as nothing, so the result can be
            // appended straight after Pending.
            return Managed(departmentId, userDeptCode) ? " OR " + Review : "";
        }

        /// <summary>
        /// 科主任属于该类卡片的职能部门时有职能科室审核的卡片
        /// </summary>
        private static string Belong(string userPremission, string userDeptName, string belongToDept)
        {
            // Only permissions 2 and 11 qualify, and the department name must equal the family
            // code exactly (MS, PO, BB or IMC as the callers pass it). When both hold, state 22
            // cards are added.
            return (userPremission == "2" || userPremission == "11") && userDeptName == belongToDept ? " OR A.CARD_STATE = 22" : "";
        }

        /// <summary>
        /// 医护卡片中托管科室有登录科室的卡片类型（PAGE_TYPE）
        /// </summary>
        private static decimal[] ManagedKinds(string userDeptCode, string departmentIdMe, string departmentIdNe, string departmentIdMde, string departmentIdCee, string departmentIdTe)
        {
            string[] configs = { departmentIdMe, departmentIdNe, departmentIdMde, departmentIdCee, departmentIdTe };
            // Kinds and configs pair by position: departmentIdMe maps to 1, departmentIdNe to 2,
            // departmentIdMde to 8, departmentIdCee to 9 and departmentIdTe to 11. Reordering
            // either array breaks the pairing.
            decimal[] kinds = { 1, 2, 8, 9, 11 };
            // Keeps each kind whose config hosts a login department; if only the Ne config
            // matches, the result is {2}. An empty array makes A.CARD_KIND = ANY(:kinds) false, so
            // no hosted cards are added.
            return kinds.Where((kind, i) => Managed(configs[i], userDeptCode)).ToArray();
        }

        private static string PageType(string page_type)
        {
            // Page type "2" keeps kinds 8 and 9 only; any other value, null included, keeps every
            // other kind.
            return page_type == "2" ? "A.CARD_KIND IN (8,9)" : "A.CARD_KIND NOT IN (8,9)";
        }

        private static string Related(string userPremission)
        {
            // The base relation covers cards the user reported and cards the user handled, found
            // through PROCESSE_USER_ID in the processing log.
            string mine = "A.REPORT_USER_SYS_ID = ANY(:users) OR EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO AND T.PROCESSE_USER_ID = ANY(:users))";
            switch (userPremission)
            {
                case "2":
                case "11":
                case "7":
                    // Heads and handling staff also get their department's reports and cards whose
                    // log lists the department as handling, related, duty or collaborating
                    // department. The last three columns hold comma lists and are matched with
                    // array overlap.
                    return mine + " OR A.REPORT_DEPT_ID = ANY(:depts) OR EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO AND (T.PROCESSE_DEPTMENT_ID = ANY(:depts)"
                        + " OR string_to_array(T.HEAD_PROCESSE_DEPTMENT_ID, ',') && :depts OR string_to_array(T.DUTY_DEPTMENT_ID, ',') && :depts"
                        + " OR string_to_array(T.TXT_DEPTCOLLABORATION_DEPTID, ',') && :depts))";
                case "9":
                case "10":
                    // The quality office gets every card not in state 10, plus its own state 10
                    // cards, but not other reporters' unsubmitted ones.
                    return "A.CARD_STATE <> 10 OR A.REPORT_USER_SYS_ID = ANY(:users)";
                default:
                    return mine;
            }
        }

        /// <summary>
        /// Matches cards where any log row names a login department in its comma-separated
        /// DUTY_DEPTMENT_ID.
        /// </summary>
        private const string Duty = "EXISTS (SELECT 1 FROM DATA_PROCESSING_LOG T WHERE T.CARD_NO = A.CARD_NO AND string_to_array(T.DUTY_DEPTMENT_ID, ',') && :depts)";
        /// <summary>
        /// Matches cards reported by a login department that are not in state 3, 6 or 30 and not
        /// unsubmitted (state 10).
        /// </summary>
        private const string Unfinished = "A.REPORT_DEPT_ID = ANY(:depts) AND A.CARD_STATE NOT IN (3,6,10,30)";

        /// <summary>
        /// 上报日期起止（含止日），为空时不限
        /// </summary>
        private static string Period(string begain, string end, List<NpgsqlParameter> parameters)
        {
            string term = "";
            // An empty or null bound adds no condition and no parameter.
            if (!string.IsNullOrEmpty(begain))
            {
                term += " AND A.REPORT_DATE >= :begain";
                // Convert.ToDateTime throws FormatException on text it cannot parse; the start
                // bound is inclusive.
                parameters.Add(P("begain", Convert.ToDateTime(begain)));
            }
            if (!string.IsNullOrEmpty(end))
            {
                term += " AND A.REPORT_DATE < :endDate";
                // The end day is made inclusive by moving to midnight of the following day and
                // using <, so a card reported late on the end day still counts. A time part in end
                // would shift that cut-off.
                parameters.Add(P("endDate", Convert.ToDateTime(end).AddDays(1)));
            }
            // Returns text that starts with ' AND ', or an empty string, so it must follow an
            // existing condition.
            return term;
        }

        /// <summary>
        /// 一类卡片的数量（type 为 NUM）或列表
        /// </summary>
        /// <param name="card">DesktopCard.Cards 的卡片</param>
        /// <param name="ename">数量行的页签编码</param>
        private DataTable Select(string card, string ename, string type, string term, List<NpgsqlParameter> parameters)
        {
            // Wraps the family's source SQL as subquery A, so every condition refers to columns
            // through A.
            string from = " FROM (" + DesktopCard.Cards[card] + ") A";
            // Cancelled cards are always dropped here. The caller's term is parenthesised so that
            // its top-level ORs stay inside.
            string where = " WHERE A.CANCEL_DATA = 0 AND (" + term + ")";
            if (type == "NUM")
            {
                // Count mode returns one row. The tab name from DesktopCard.Names and the ename
                // are written into the SQL as literals.
                return Query("SELECT count(*) AS NUM, '" + DesktopCard.Names[ename] + "' AS NAME, '" + ename + "' AS ENAME" + from + where, parameters.ToArray()).Tables[0];
            }
            // List mode adds the grade title through a left join on GRATE_ID cast to text, so
            // cards without a matching grade still appear with a null title. Cards with the same
            // report date are ordered by card number.
            return Query("SELECT A.CARD_NO, A.ENAME, A.CARD_NAME AS NAME, A.CARD_STATE, A.PAT_NAME, A.EVENT_GRATE, G.GRATE_TITLE_NAME, A.REPORT_DATE, A.REPORT_DEPT_ID,"
                + " A.REPORT_DEPT_NAME, A.REPORTER, A.REPORT_USER_SYS_ID" + from + " LEFT JOIN EVENT_GRATE_DICT G ON G.GRATE_ID::varchar = A.EVENT_GRATE" + where
                + " ORDER BY A.REPORT_DATE DESC, A.CARD_NO DESC", parameters.ToArray()).Tables[0];
        }

        #endregion

        #region 我的待处理

        public DataTable EricMyPendingForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string departmentIdMe, string departmentIdNe, string departmentIdMde, string departmentIdCee, string departmentIdTe, string chargeDeptCode)
        {
            List<NpgsqlParameter> parameters = Params(userCode, userDeptCode);
            // Hosted medical and nursing kinds are bound as :kinds, so the review states apply
            // only to those kinds.
            parameters.Add(P("kinds", ManagedKinds(userDeptCode, departmentIdMe, departmentIdNe, departmentIdMde, departmentIdCee, departmentIdTe)));
            string term = Pending(userPremission) + " OR (" + Review + " AND A.CARD_KIND = ANY(:kinds))";
            //管理科室的科主任审核
            if (!string.IsNullOrEmpty(chargeDeptCode))
            {
                // Adds cards reported by a department in chargeDeptCode that wait in state 43;
                // :charge is bound only when this branch is used.
                term += " OR (A.REPORT_DEPT_ID = ANY(:charge) AND A.CARD_STATE = 43)";
                parameters.Add(P("charge", CardNoList(chargeDeptCode)));
            }
            // The page type is ANDed outside the parenthesised term, so it limits every branch.
            return Select("ME", "ME", type, PageType(page_type) + " AND (" + term + ")", parameters);
        }

        public DataTable EricMyPendingForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string departmentIdMe, string departmentIdNe, string departmentIdMde, string departmentIdCee)
        {
            return EricMyPendingForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, type, page_type, departmentIdMe, departmentIdNe, departmentIdMde, departmentIdCee, "", "");
        }

        public DataTable EricMyPendingForDrugEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdDrug)
        {
            // Drug cards take the pending rule, then the MS head check, then the departmentIdDrug
            // hosting config, each appended as an OR piece.
            return Select("DE", "DE", type, Pending(userPremission) + Belong(userPremission, userDeptName, "MS") + Manage(departmentIdDrug, userDeptCode), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdSm, string departmentIdEs, string SusType)
        {
            string term = Pending(userPremission) + Belong(userPremission, userDeptName, "PO");
            //器械卫材不分开时都由器械的托管科室审核
            if (SusType == "2")
            {
                term += Manage(departmentIdSm, userDeptCode);
            }
            else
            {
                if (Managed(departmentIdSm, userDeptCode))
                {
                    // Otherwise the Sm config covers every kind except 2, and the Es config covers
                    // kind 2. A department listed in both configs gets all review cards.
                    term += " OR (" + Review + " AND A.CARD_KIND <> 2)";
                }
                if (Managed(departmentIdEs, userDeptCode))
                {
                    term += " OR (" + Review + " AND A.CARD_KIND = 2)";
                }
            }
            return Select("SM", "SM", type, term, Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string TfRadio)
        {
            // The empty second host makes Managed false, so no state 59 cards are added.
            return EricMyPendingForTransfusionEvent(userCode, userDeptCode, userPremission, userDeptName, type, TfRadio, "");
        }

        public DataTable EricMyPendingForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string TfRadio, string TfRadios)
        {
            string term = Pending(userPremission) + Belong(userPremission, userDeptName, "BB") + Manage(TfRadio, userDeptCode);
            if (Managed(TfRadios, userDeptCode))
            {
                // Adds cards waiting in state 59 for the second hosting department, on top of the
                // first host's review states.
                term += " OR A.CARD_STATE = 59";
            }
            return Select("TF", "TF", type, term, Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            // Infection cards have no hosting config, only the IMC head check.
            return Select("HI", "HI", type, Pending(userPremission) + Belong(userPremission, userDeptName, "IMC"), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdOc)
        {
            return Select("OIE", "OIE", type, Pending(userPremission) + Manage(departmentIdOc, userDeptCode), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdOc)
        {
            return EricMyPendingForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdOc);
        }

        public DataTable EricMyPendingForCosmeticsBadResponse(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string CMRadio)
        {
            return Select("CM", "CM", type, Pending(userPremission) + Manage(CMRadio, userDeptCode), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForOutPatientBadEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string MZRadio)
        {
            // Outpatient cards follow the same pattern, with MZRadio as the hosting config.
            return Select("OPB", "OPB", type, Pending(userPremission) + Manage(MZRadio, userDeptCode), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForComplaintEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string CLERadio)
        {
            return Select("CPE", "CPE", type, Pending(userPremission) + Manage(CLERadio, userDeptCode), Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingForOtherEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string departmentIdAl, string departmentIdPs)
        {
            string term = Pending(userPremission);
            if (Managed(departmentIdAl, userDeptCode))
            {
                // Administrative, logistics and other cards (any kind except 4) follow
                // departmentIdAl.
                term += " OR (" + Review + " AND A.CARD_KIND <> 4)";
            }
            if (Managed(departmentIdPs, userDeptCode))
            {
                // Kind 4 follows departmentIdPs; a department hosting both configs sees review
                // cards of every kind.
                term += " OR (" + Review + " AND A.CARD_KIND = 4)";
            }
            return Select("AL", "AL", type, term, Params(userCode, userDeptCode));
        }

        public DataTable EricMyPendingNurseChild(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string cardType, string departmentIdNe)
        {
            // The card source comes from DesktopCard.NurseChild(cardType), while counts are
            // labelled NE whatever the subtype.
            return Select(DesktopCard.NurseChild(cardType), "NE", type, Pending(userPremission) + Manage(departmentIdNe, userDeptCode), Params(userCode, userDeptCode));
        }

        #endregion

        #region 我的职责

        private DataTable SelectDuty(string card, string ename, string userDeptCode, string type, string begain, string end, string term)
        {
            // The duty condition uses only :depts, so the user list is bound from an empty string.
            List<NpgsqlParameter> parameters = Params("", userDeptCode);
            // term is either empty or a prefix ending in ' AND ', and Period appends its own ' AND
            // ' pieces after Duty. The result reads prefix AND duty AND dates.
            return Select(card, ename, type, term + Duty + Period(begain, end, parameters), parameters);
        }

        public DataTable EricMyDutyForMedicalAndNurseEvent(string userDeptCode, string type, string page_type, string begain, string end)
        {
            // Medical and nursing duty adds the page-type split as the prefix.
            return SelectDuty("ME", "ME", userDeptCode, type, begain, end, PageType(page_type) + " AND ");
        }

        public DataTable EricMyDutyForDrugEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("DE", "DE", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForSusMedinsBadEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("SM", "SM", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForInFectionEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("HI", "HI", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForTransfusionEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("TF", "TF", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForOtherEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("AL", "AL", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForOccupationalExposureInInfect(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("OIE", "OIE", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForCosmeticsBadResponseEvent(string userDeptCode, string type, string begain, string end)
        {
            return SelectDuty("CM", "CM", userDeptCode, type, begain, end, "");
        }

        public DataTable EricMyDutyForNurseChild(string userDeptCode, string type, string begain, string end, string cardType)
        {
            // Nursing subtypes use the source from DesktopCard.NurseChild(cardType) and the NE
            // label.
            return SelectDuty(DesktopCard.NurseChild(cardType), "NE", userDeptCode, type, begain, end, "");
        }

        #endregion

        #region 我的相关

        public DataTable EricMyRelateForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type)
        {
            // The page-type filter is ANDed with the parenthesised relation, because Related
            // returns bare ORs.
            return Select("ME", "ME", type, PageType(page_type) + " AND (" + Related(userPremission) + ")", Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type)
        {
            return EricMyRelateForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type, page_type);
        }

        public DataTable EricMyRelateForDrugEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            // Other families use the relation alone, and Select adds the parentheses.
            return Select("DE", "DE", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("SM", "SM", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("HI", "HI", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("TF", "TF", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForOtherEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("AL", "AL", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("OIE", "OIE", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return EricMyRelateForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }

        public DataTable EricMyRelateForCosmeticsBadResponseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            return Select("CM", "CM", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        public DataTable EricMyRelateForNruseChild(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string cardType)
        {
            // Nursing subtypes use the source from DesktopCard.NurseChild(cardType), labelled NE.
            return Select(DesktopCard.NurseChild(cardType), "NE", type, Related(userPremission), Params(userCode, userDeptCode));
        }

        #endregion

        #region 重点关注

        public DataTable EricUrgentImportanceEvent(string cardName, string userCode, string userDeptCode, string userPremission, string type, string page_type,
            string MeDeptId, string NeDeptId, string MdeDeptId, string CeeDeptId, string TeDeptId)
        {
            // The visibility rule for the permission comes from UrgentImportanceDAL.Visible and is
            // combined with the parameters built by Params.
            string term = UrgentImportance.UrgentImportanceDAL.Visible(userPremission);
            List<NpgsqlParameter> parameters = Params(userCode, userDeptCode);
            parameters.Add(P("kinds", ManagedKinds(userDeptCode, MeDeptId, NeDeptId, MdeDeptId, CeeDeptId, TeDeptId)));
            // The value compared with A.EMERGENCY is the DesktopCard.Names entry for cardName (UI,
            // NUI, UNI or NUNI), which also names the count row.
            parameters.Add(P("emergency", DesktopCard.Names[cardName]));
            // Cards always come from the ME source. Hosted kinds widen visibility, but only within
            // the chosen urgency.
            return Select("ME", cardName, type, "A.EMERGENCY = :emergency AND (" + term + " OR A.CARD_KIND = ANY(:kinds))", parameters);
        }

        #endregion

        #region 未完成事件

        public DataTable UnFinishedEventForMedicalAndNurseEvent(string LoginDeptId, string type, string begain, string end, string page_type)
        {
            List<NpgsqlParameter> parameters = Params("", LoginDeptId);
            // The page-type filter comes first, and Period appends the date range after the
            // unfinished rule.
            return Select("ME", "ME", type, PageType(page_type) + " AND " + Unfinished + Period(begain, end, parameters), parameters);
        }

        private DataTable SelectUnfinished(string card, string LoginDeptId, string type, string begain, string end)
        {
            List<NpgsqlParameter> parameters = Params("", LoginDeptId);
            // The card key is used both for the source and as the count label.
            return Select(card, card, type, Unfinished + Period(begain, end, parameters), parameters);
        }

        public DataTable UnFinishedEventForDrugEvent(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("DE", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForSusMedinsBadEvent(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("SM", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForInFectionEvent(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("HI", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForTransfusionEvent(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("TF", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForOtherEvent(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("AL", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForOccupationalExposureInInfect(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("OIE", LoginDeptId, type, begain, end);
        }

        public DataTable UnFinishedEventForCosmeticsDateTable(string LoginDeptId, string type, string begain, string end)
        {
            return SelectUnfinished("CM", LoginDeptId, type, begain, end);
        }

        #endregion

        #region 卡片明细

        private DataSet GetList(string table, string cardNo, string cancel = " AND A.CANCEL_DATA = 0")
        {
            // The default adds the not-cancelled filter, and passing "" drops it. The table name
            // is concatenated into the SQL, while the card number is bound.
            return Query("SELECT A.* FROM " + table + " A WHERE A.CARD_NO = :cardNo" + cancel, P("cardNo", cardNo));
        }

        public DataSet GetListNeMe(string cardNo)
        {
            return GetList("MEDICAL_ADVERSE_EVENT", cardNo);
        }

        public DataSet GetListAL(string cardNo)
        {
            return GetList("ADMIN_ADVERSE_EVENT", cardNo);
        }

        public DataSet GetListHi(string cardNo)
        {
            return GetList("HOSPITAL_INFECTION_MODEL", cardNo);
        }

        public DataSet GetListTF(string cardNo)
        {
            return GetList("ADVERSE_TRANSFUSION_REACTER", cardNo);
        }

        public DataSet GetListDE(string cardNo)
        {
            return GetList("DRUG_BAD_ACTION", cardNo);
        }

        public DataSet GetListSM(string cardNo)
        {
            return GetList("SUS_MED_INS_BAD_EVT", cardNo);
        }

        public DataSet GetListOIE(string cardNo)
        {
            //职业暴露卡片没有作废标志
            return GetList("OCCUPATION_IN_INFECT", cardNo, "");
        }

        public DataSet GetListCM(string cardNo)
        {
            return GetList("COSMETICS_BAD_RESPONSE", cardNo);
        }

        #endregion

        #region 缩略图

        /// <summary>
        /// 缩略图的卡片范围
        /// </summary>
        private static string Chart(string hidPermissionId)
        {
            // Limits the chart scope to cards that are not cancelled and not in state 10
            // (unsubmitted) or 30. Because the text starts with ' WHERE', it must come straight
            // after the FROM and joins.
            string term = " WHERE A.CANCEL_DATA = 0 AND A.CARD_STATE NOT IN (10,30)";
            // Permissions 9 and 10 see the whole hospital; every other code counts only cards
            // reported by :users.
            return hidPermissionId == "9" || hidPermissionId == "10" ? term : term + " AND A.REPORT_USER_SYS_ID = ANY(:users)";
        }

        private static string Since(string selectType)
        {
            // PostgreSQL's date_trunc starts the week on Monday, so "1" counts from this Monday at
            // midnight of localtimestamp. "2" counts from the start of the month and "3" from the
            // start of the year; any other value adds no limit.
            switch (selectType)
            {
                case "1":
                    return " AND A.REPORT_DATE >= date_trunc('week', localtimestamp)";
                case "2":
                    return " AND A.REPORT_DATE >= date_trunc('month', localtimestamp)";
                case "3":
                    return " AND A.REPORT_DATE >= date_trunc('year', localtimestamp)";
                default:
                    return "";
            }
        }

        public DataTable DeptReportSituationData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept)
        {
            // Uses a two-week window from last Monday to next Monday, grouped by reporting
            // department. COUNT takes the rows before this Monday (last week) and COUNT_B the rest
            // (this week). The name prefers DEPARTMENT.DEPTNAME and falls back to the card's own
            // name; max is used because only the id is grouped.
            return Query("SELECT A.REPORT_DEPT_ID AS DEPT_ID, coalesce(max(D.DEPTNAME), max(A.REPORT_DEPT_NAME)) AS DEPT_NAME,"
                + " count(*) FILTER (WHERE A.REPORT_DATE < date_trunc('week', localtimestamp)) AS COUNT,"
                + " count(*) FILTER (WHERE A.REPORT_DATE >= date_trunc('week', localtimestamp)) AS COUNT_B"
                + " FROM (" + DesktopCard.All() + ") A LEFT JOIN DEPARTMENT D ON D.DEPTID = A.REPORT_DEPT_ID" + Chart(hidPermissionId)
                + " AND A.REPORT_DATE >= date_trunc('week', localtimestamp) - interval '7 days' AND A.REPORT_DATE < date_trunc('week', localtimestamp) + interval '7 days'"
                + " GROUP BY A.REPORT_DEPT_ID ORDER BY COUNT_B DESC, A.REPORT_DEPT_ID", P("users", CardNoList(hidLoginUserSysId))).Tables[0];
        }

        public DataTable EventGrateInfoData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept, string selectType)
        {
            // Starts from valid top-level grades, so a grade with no cards still appears with NUM
            // 0, because count(E.CARD_NO) skips the null rows of the left join. Cards whose
            // EVENT_GRATE matches no top-level valid grade are not counted.
            return Query("SELECT G.GRATE_ID, G.GRATE_TITLE_NAME, count(E.CARD_NO) AS NUM FROM EVENT_GRATE_DICT G"
                + " LEFT JOIN (SELECT A.CARD_NO, A.EVENT_GRATE FROM (" + DesktopCard.All() + ") A" + Chart(hidPermissionId) + Since(selectType) + ") E ON E.EVENT_GRATE = G.GRATE_ID::varchar"
                + " WHERE G.PARENT_ID = 0 AND G.FLAG_INVALID = 0 GROUP BY G.GRATE_ID, G.GRATE_TITLE_NAME, G.ORDER_NO ORDER BY G.ORDER_NO, G.GRATE_ID",
                P("users", CardNoList(hidLoginUserSysId))).Tables[0];
        }

        public DataTable EventTypeInfoData(string hidLoginUserSysId, string hidPermissionId, string userBelongToDept, string selectType)
        {
            // Only families with at least one card in scope appear, ordered by count and then by
            // name.
            return Query("SELECT A.CARD_NAME AS NAME, A.ENAME, count(*) AS NUM FROM (" + DesktopCard.All() + ") A" + Chart(hidPermissionId) + Since(selectType)
                + " GROUP BY A.CARD_NAME, A.ENAME ORDER BY NUM DESC, NAME", P("users", CardNoList(hidLoginUserSysId))).Tables[0];
        }

        #endregion
    }
}
