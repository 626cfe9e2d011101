/*
 * Data access for the card-processing workflow: it reads and writes the per-card step rows in
 * DATA_PROCESSING_LOG, moves the state column of the card's own table, and serves lookups for
 * patients, users and departments, classic-case and tracking flags in CLASSIC_CASES, and
 * department messages in ZYARES_MESSAGE. Card numbers tie it together: EnglishName pulls the
 * letter part of a number, and CardTable maps that prefix to a table, key column and state column,
 * from which UpdateCardState and GetNewReportCardStatusByOldCardNo build their SQL. Most log
 * lookups and updates act on the card's newest row that is not a collaboration opinion, found as
 * max(ID) with the NotOpinion filter. An update therefore changes whichever step was added last.
 * All SQL goes through Query, ExecuteSql, GetSingle, Insert and the parameter helper P from
 * AbstractDAL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Model;
using Npgsql;
using ZYHISDAL;

namespace ZYDAL.ProcessPage
{
    /// <summary>
    /// 卡片处理流程：流程记录、各类卡片的审核状态、统计查询、典型案例及跟踪、调度室消息
    /// </summary>
    public interface IProcessPage
    {
        IList<DATA_PROCESSING_LOG> GetProcessDataByCardNo(string CARD_NO);
        bool AddProcessData(DATA_PROCESSING_LOG model);
        bool AddProcessOpnion(DATA_PROCESSING_LOG model);
        bool UpdateProcessData(DATA_PROCESSING_LOG model);
        bool UpdateLastProcessData(DATA_PROCESSING_LOG model);
        bool UpdateCardState(DATA_PROCESSING_LOG model, string card_no_english, string LC);
        DataTable FindLastData(string cardno);
        DataTable SelectLastData(string cardNo);
        DataTable SelectDeptCollaboration(string cardNo);
        string GetFirstId(string CardNo);
        DataSet GetProcessCardType(string card_no);
        bool UpdateDutyDeptMentByCardNo(string actionCustomerCardNo, string dept_name_array, string dept_id_array);
        decimal GetNewReportCardStatusByOldCardNo(string new_card_no, string old_car_no, string cart_no_english);
        bool UpdateOldReportProcessDataByNewCardNo(string new_card_no, string old_car_no, string card_english_name);

        DataSet GetPatInfo(string cardNo);
        string GetPatInfoId(string Id);
        string GetAllUserSysId(string UserSysId);
        string GetDeptMaoppingHarm(string UserCode);
        string GetDeptChargeHarm(string UserCode);
        string GetDeptId(string DeptId);

        DataSet QueryData(string strWhere);
        DataSet SelectMedicalAdvenseEventData(string strSqlT, string EventTypeKindOther, string dutyDeptId, string newadd, string IsFinishOntime, string headDeptId);
        DataSet SelectMedicalAdvenseEventCaseData(string strSqlT, string EventTypeKindOther, string EventCaseReason);
        DataSet SelectPublicAdvenseEventData(string strSqlQ, string dutyDeptId, string IsFinishOntime, string headDeptId);
        DataTable GetLitigantPersonData(string strSql_l);
        DataSet GetEventPatStatusData(string strSql_l);
        DataSet QueryEventPatState(string arrayList, string strSqlE);
        DataSet QueryCaseOfEvent(string arrayList, string strSqlCaseOfEvent);
        DataSet QueryPartyStateAndDept(string arrayList, string strWhere);
        DataSet QueryProcessLog(string arrayList, string strProgess);

        DataSet WarningList(string strWhere, string EventType, string EventHappendNum);
        DataSet SelectWarningList(string strWhere, string EVENT_GRATE, string TYPE_NAME, string PAGE_TYPE);
        DataSet SelectData(string strWhere, string EventType);
        DataSet SelectIsQualifiedList(string strWhere, string EventType, string isAlter);
        DataSet SelectEventIndeterminary(string strWhere, string EventType, string EventClass, string isAlter);
        DataSet NoReportDepts(string strWhere, string EventType);

        /// <summary>
        /// strWhere picks the existing CLASSIC_CASES rows to change; ID is the card number used
        /// when no row matches and a new one is inserted.
        /// </summary>
        bool UpdateClassicCases(string strWhere, string flag, string ID);
        bool UpdateTrackEvent(string strWhere, string flag, string ID);
        bool CancelClassic(string cardNo, string cardType);
        DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType, string ClassOrTrack);
        DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType);
        DataSet SearchTrackingList(string text_begin_date, string text_end_date, string deptName);
        DataSet SearchClassicCasesDiscussTheRecordList(string cardNo, string cardType);

        bool SendMessageToZyares(string SendDeptName, string SendDeptId, string Sender, string ReceiveDeptName, string ReceiveDeptId, string MessageNo, string MessageContent, string SenderCode);
        DataSet selectMessageRecord(string messageNo);
        DataSet GetMyPendingMessage(string UserCode);
        DataSet SearchMessageList(string strSql);
        bool CancelMessageData(string cardNo);
    }

    public partial class ProcessPageDAL : AbstractDAL, IProcessPage
    {
        //协作科室意见的流程记录（不是处理步骤）
        private const string NotOpinion = " AND CARD_TYPE IS DISTINCT FROM 58";

        /// <summary>
        /// 卡号字母部分对应的卡片表、卡号列、状态列
        /// </summary>
        private static string[] CardTable(string card_no_english)
        {
            // Returns { table, key column, state column }, and callers concatenate these names
            // into SQL. Matching is exact and case-sensitive, so "me" or "Me" falls to default and
            // yields null, which every caller here treats as an unknown card type.
            switch (card_no_english)
            {
                // Five prefixes share one table. For AL/PS/OE and HI the state is kept in a
                // CARD_TYPE column, and DE/SM/OIE keep it in EXAMINE_VERIFY_RESULT.
                case "ME":
                case "MT":
                case "NE":
                case "CEE":
                case "MDE":
                    return new[] { "MEDICAL_ADVERSE_EVENT", "CARD_NO", "REPORT_CARD_STATE" };
                case "AL":
                case "PS":
                case "OE":
                    return new[] { "ADMIN_ADVERSE_EVENT", "CARD_NO", "CARD_TYPE" };
                case "DE":
                    return new[] { "DRUG_BAD_ACTION", "CARD_ID", "EXAMINE_VERIFY_RESULT" };
                case "SM":
                    return new[] { "SUS_MED_INS_BAD_EVT", "CARD_ID", "EXAMINE_VERIFY_RESULT" };
                case "CPE":
                    return new[] { "COMPLAINT_EVENT", "CARD_NO", "REPORT_CARD_STATE" };
                case "OPB":
                    return new[] { "OUT_PATIENT_BADEVENT", "CARD_NO", "REPORT_CARD_STATE" };
                case "TF":
                    return new[] { "ADVERSE_TRANSFUSION_REACTER", "CARD_NO", "REPORT_CARD_STATE" };
                case "CM":
                    return new[] { "COSMETICS_BAD_RESPONSE", "CARD_NO", "REPORT_CARD_STATE" };
                case "HI":
                    return new[] { "HOSPITAL_INFECTION_MODEL", "INFECT_NO", "CARD_TYPE" };
                case "OIE":
                    return new[] { "OCCUPATION_IN_INFECT", "CARD_NO", "EXAMINE_VERIFY_RESULT" };
                case "FEN":
                    return new[] { "FALL_EVENT_NEW", "CARD_NO", "REPORT_CARD_STATE" };
                case "CS":
                    return new[] { "CATHETER_SLIPPAGE", "CARD_NO", "REPORT_CARD_STATE" };
                case "DER":
                    return new[] { "DRUG_ERROR", "CARD_NO", "REPORT_CARD_STATE" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// 卡号中的字母部分
        /// </summary>
        private static string EnglishName(string cardNo)
        {
            // Keeps only ASCII letters, in order and wherever they appear: "ME0012" gives "ME" and
            // "12CPE3" gives "CPE". Digits, punctuation and non-ASCII characters drop out, and a
            // null card number yields an empty result.
            StringBuilder sb = new StringBuilder();
            foreach (char c in cardNo ?? "")
            {
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        #region 流程记录

        /// <summary>
        /// 卡片的全部流程记录，按处理先后
        /// </summary>
        public IList<DATA_PROCESSING_LOG> GetProcessDataByCardNo(string CARD_NO)
        {
            // ID order is insertion order. Unlike the max(ID) lookups below, collaboration
            // opinions (CARD_TYPE 58) are included.
            return DataTableToList<DATA_PROCESSING_LOG>(Query("SELECT * FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo ORDER BY ID", P("cardNo", CARD_NO)).Tables[0]);
        }

        public bool AddProcessData(DATA_PROCESSING_LOG model)
        {
            // Success means Insert returned a count above zero.
            return Insert("DATA_PROCESSING_LOG", model) > 0;
        }

        /// <summary>
        /// 协作科室意见（CARD_TYPE 58）
        /// </summary>
        public bool AddProcessOpnion(DATA_PROCESSING_LOG model)
        {
            // Same insert as AddProcessData. The opinion row differs only by the CARD_TYPE 58 the
            // caller sets on the model, which NotOpinion later uses to skip it.
            return Insert("DATA_PROCESSING_LOG", model) > 0;
        }

        /// <summary>
        /// 按卡号修改该卡片最后一条处理记录：模型中有值的处理结果、意见、科室、时限
        /// </summary>
        public bool UpdateProcessData(DATA_PROCESSING_LOG model)
        {
            // COALESCE keeps the stored value wherever a parameter is NULL, so only fields the
            // model fills are overwritten. NULLIF also keeps NEXT_STEP_STATE when the model holds
            // 0. Example: a model with only PROCESSE_OPINION set and NEXT_STEP_STATE 0 changes
            // just the opinion. IS DISTINCT FROM still matches rows whose CARD_TYPE is NULL.
            // Returns false when the card has no non-opinion row.
            return ExecuteSql("UPDATE DATA_PROCESSING_LOG SET FIRST_TRIAL_RESULT = COALESCE(:first, FIRST_TRIAL_RESULT), RETRIAL_RESULT = COALESCE(:retrial, RETRIAL_RESULT),"
                + " PROCESSE_OPINION = COALESCE(:opinion, PROCESSE_OPINION), REQUIRE_DATE = COALESCE(:requireDate, REQUIRE_DATE),"
                + " HEAD_PROCESSE_DEPTMENT = COALESCE(:head, HEAD_PROCESSE_DEPTMENT), HEAD_PROCESSE_DEPTMENT_ID = COALESCE(:headId, HEAD_PROCESSE_DEPTMENT_ID),"
                + " DUTY_DEPTMENT = COALESCE(:duty, DUTY_DEPTMENT), DUTY_DEPTMENT_ID = COALESCE(:dutyId, DUTY_DEPTMENT_ID), UNPASS_REASON = COALESCE(:unpass, UNPASS_REASON),"
                + " NEXT_STEP_STATE = COALESCE(NULLIF(:nextState, 0), NEXT_STEP_STATE)"
                + " WHERE ID = (SELECT max(ID) FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo" + NotOpinion + ")",
                P("first", model.FIRST_TRIAL_RESULT), P("retrial", model.RETRIAL_RESULT), P("opinion", model.PROCESSE_OPINION), P("requireDate", model.REQUIRE_DATE),
                P("head", model.HEAD_PROCESSE_DEPTMENT), P("headId", model.HEAD_PROCESSE_DEPTMENT_ID), P("duty", model.DUTY_DEPTMENT), P("dutyId", model.DUTY_DEPTMENT_ID),
                P("unpass", model.UNPASS_REASON), P("nextState", model.NEXT_STEP_STATE), P("cardNo", model.CARD_NO)) > 0;
        }

        /// <summary>
        /// 修改卡片最后一条处理记录的处理结果（没有值的结果、科室、时限清空）
        /// </summary>
        public bool UpdateLastProcessData(DATA_PROCESSING_LOG model)
        {
            // Unlike UpdateProcessData, the result, opinion, deadline and department columns are
            // set unconditionally, so a null in the model clears them. Only CARD_TYPE (when null)
            // and NEXT_STEP_STATE (when null or 0) keep their stored values, and UNPASS_REASON is
            // not touched.
            return ExecuteSql("UPDATE DATA_PROCESSING_LOG SET FIRST_TRIAL_RESULT = :first, RETRIAL_RESULT = :retrial, PROCESSE_OPINION = :opinion, REQUIRE_DATE = :requireDate,"
                + " HEAD_PROCESSE_DEPTMENT = :head, HEAD_PROCESSE_DEPTMENT_ID = :headId, DUTY_DEPTMENT = :duty, DUTY_DEPTMENT_ID = :dutyId,"
                + " CARD_TYPE = COALESCE(:cardType, CARD_TYPE), NEXT_STEP_STATE = COALESCE(NULLIF(:nextState, 0), NEXT_STEP_STATE)"
                + " WHERE ID = (SELECT max(ID) FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo" + NotOpinion + ")",
                P("first", model.FIRST_TRIAL_RESULT), P("retrial", model.RETRIAL_RESULT), P("opinion", model.PROCESSE_OPINION), P("requireDate", model.REQUIRE_DATE),
                P("head", model.HEAD_PROCESSE_DEPTMENT), P("headId", model.HEAD_PROCESSE_DEPTMENT_ID), P("duty", model.DUTY_DEPTMENT), P("dutyId", model.DUTY_DEPTMENT_ID),
                P("cardType", model.CARD_TYPE), P("nextState", model.NEXT_STEP_STATE), P("cardNo", model.CARD_NO)) > 0;
        }

        /// <summary>
        /// 修改最后一条处理结果时，按新的处理结果改卡片状态（LC 为2时走职能科室审核的流程），新状态写回 model.NEXT_STEP_STATE
        /// </summary>
        public bool UpdateCardState(DATA_PROCESSING_LOG model, string card_no_english, string LC)
        {
            // The null check on card comes after both switches, so an unknown prefix still ends in
            // false without writing anything.
            string[] card = CardTable(card_no_english);
            decimal? state = null;
            // The first-trial result picks a state, and for several results LC "2" selects another
            // value. For example, 退回修改 gives 21 with LC "2" and 23 otherwise. Any result not
            // listed leaves state null.
            switch (model.FIRST_TRIAL_RESULT)
            {
                case "相关部门处理":
                case "责任部门处理":
                    state = LC == "2" ? 42 : 4;
                    break;
                case "补充拟制":
                    state = LC == "2" ? 21 : 1;
                    break;
                case "退回修改":
                    state = LC == "2" ? 21 : 23;
                    break;
                case "提交质控办":
                case "通过并提交":
                    state = 5;
                    break;
                case "通过并完成":
                    state = 3;
                    break;
                case "非不良事件关闭":
                    state = 30;
                    break;
            }
            // The retrial result is checked second and overrides the first switch.
            // FIRST_TRIAL_RESULT 责任部门处理 with RETRIAL_RESULT 完成 ends at 6, not 4.
            switch (model.RETRIAL_RESULT)
            {
                case "完成":
                    state = 6;
                    break;
                case "继续整改":
                    state = 4;
                    break;
                case "非不良事件关闭":
                    state = 30;
                    break;
            }
            // When the prefix is unknown or neither result matched, nothing is written and
            // model.NEXT_STEP_STATE stays as it was.
            if (card == null || state == null)
            {
                return false;
            }
            // Set on the model before the card update, so a following UpdateProcessData or
            // UpdateLastProcessData with this model stores the same state in the log.
            model.NEXT_STEP_STATE = state.Value;
            // Table and column names come from CardTable, while only the state and card number are
            // parameters. Returns false if no row in that table has the card number.
            return ExecuteSql("UPDATE " + card[0] + " SET " + card[2] + " = :state WHERE " + card[1] + " = :cardNo", P("state", state), P("cardNo", model.CARD_NO)) > 0;
        }

        /// <summary>
        /// 最后一条处理记录（不含协作科室意见）
        /// </summary>
        public DataTable FindLastData(string cardno)
        {
            // When the card has only opinion rows or none, max(ID) is NULL, nothing matches, and
            // the table has zero rows.
            return Query("SELECT * FROM DATA_PROCESSING_LOG WHERE ID = (SELECT max(ID) FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo" + NotOpinion + ")", P("cardNo", cardno)).Tables[0];
        }

        /// <summary>
        /// 最后一条分配了相关（处理）部门的记录
        /// </summary>
        public DataTable SelectLastData(string cardNo)
        {
            // Opinion rows count here too if they carry a HEAD_PROCESSE_DEPTMENT_ID. The table is
            // empty when no row has one.
            return Query("SELECT * FROM DATA_PROCESSING_LOG WHERE ID = (SELECT max(ID) FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo AND HEAD_PROCESSE_DEPTMENT_ID IS NOT NULL)",
                P("cardNo", cardNo)).Tables[0];
        }

        /// <summary>
        /// 需要协作科室的处理记录及协作科室的意见
        /// </summary>
        public DataTable SelectDeptCollaboration(string cardNo)
        {
            // IS_COLLABORATION '0' rows are the steps that asked for collaboration, and CARD_TYPE
            // 58 rows are the replies. ID order interleaves them in processing order.
            return Query("SELECT ID, CARD_NO, CARD_TYPE, IS_COLLABORATION, TXT_DEPTCOLLABORATION_DEPT, TXT_DEPTCOLLABORATION_DEPTID, TXT_DEPTCOLLABORATION_OPNION,"
                + " HEAD_PROCESSE_DEPTMENT, HEAD_PROCESSE_DEPTMENT_ID, PROCESSE_DEPTMENT, PROCESSE_DEPTMENT_ID, PROCESSE_NAME, PROCESSE_DATE"
                + " FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo AND (IS_COLLABORATION = '0' OR CARD_TYPE = 58) ORDER BY ID", P("cardNo", cardNo)).Tables[0];
        }

        /// <summary>
        /// 第一条流程记录（上报）的处理人，即上报人
        /// </summary>
        public string GetFirstId(string CardNo)
        {
            // The lowest ID is the report row. When GetSingle yields null or DBNull,
            // Convert.ToString returns an empty string.
            return Convert.ToString(GetSingle("SELECT PROCESSE_USER_ID FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo ORDER BY ID LIMIT 1", P("cardNo", CardNo)));
        }

        /// <summary>
        /// 卡片当前所在阶段：最后一条处理记录的阶段及处理科室
        /// </summary>
        public DataSet GetProcessCardType(string card_no)
        {
            // Picks the same row as FindLastData (newest non-opinion row), using ORDER BY ID DESC
            // LIMIT 1; the table is empty when no such row exists.
            return Query("SELECT CARD_TYPE, NEXT_STEP_STATE, PROCESSE_DEPTMENT_ID, PROCESSE_DEPTMENT FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo" + NotOpinion + " ORDER BY ID DESC LIMIT 1",
                P("cardNo", card_no));
        }

        /// <summary>
        /// 修改卡片（逗号分隔的多个卡号）最后一条处理记录的责任科室
        /// </summary>
        public bool UpdateDutyDeptMentByCardNo(string actionCustomerCardNo, string dept_name_array, string dept_id_array)
        {
            // The list and each CARD_NO are both wrapped in commas, so for "ME1,ME12" the text
            // ",ME1,ME12," contains ",ME1," and ",ME12," while a card ME2 gets no match. A space
            // after a comma stops that card from matching. GROUP BY takes each card's newest
            // non-opinion row, and every such row receives the same name and ID strings.
            return ExecuteSql("UPDATE DATA_PROCESSING_LOG SET DUTY_DEPTMENT = :deptName, DUTY_DEPTMENT_ID = :deptId WHERE ID IN"
                + " (SELECT max(ID) FROM DATA_PROCESSING_LOG WHERE instr(',' || :cardNos || ',', ',' || CARD_NO || ',') > 0" + NotOpinion + " GROUP BY CARD_NO)",
                P("deptName", dept_name_array), P("deptId", dept_id_array), P("cardNos", actionCustomerCardNo)) > 0;
        }

        /// <summary>
        /// 转换卡片类型（转岗）时旧卡片的状态，新卡片取同一状态；没有旧卡片时为 -99999
        /// </summary>
        public decimal GetNewReportCardStatusByOldCardNo(string new_card_no, string old_car_no, string cart_no_english)
        {
            // The state is read by old_car_no from the table that the prefix selects.
            string[] card = CardTable(cart_no_english);
            object state = null;
            if (card != null)
            {
                state = GetSingle("SELECT " + card[2] + " FROM " + card[0] + " WHERE " + card[1] + " = :cardNo", P("cardNo", old_car_no));
            }
            // -99999 stands both for an unknown prefix and for no old card row.
            return state == null ? -99999 : Convert.ToDecimal(state);
        }

        /// <summary>
        /// 转换卡片类型（转岗）后旧卡片的流程记录归新卡片；旧卡片没有流程记录时返回false
        /// </summary>
        public bool UpdateOldReportProcessDataByNewCardNo(string new_card_no, string old_car_no, string card_english_name)
        {
            // Moves every log row of the old number, opinions included, to the new number. Returns
            // false only when zero rows moved.
            return ExecuteSql("UPDATE DATA_PROCESSING_LOG SET CARD_NO = :newCardNo WHERE CARD_NO = :oldCardNo", P("newCardNo", new_card_no), P("oldCardNo", old_car_no)) > 0;
        }

        #endregion

        #region 病人、人员、科室

        /// <summary>
        /// 卡片中的病人信息：PAT_IN_HOS_ID、PAT_NAME、PAT_SEXNAME、PAT_AGE（药物不良反应卡查 DRUG_BAD_ACTION，其他查医疗不良事件）
        /// </summary>
        public DataSet GetPatInfo(string cardNo)
        {
            // Only the exact letter part "DE" switches tables, and every other prefix reads
            // MEDICAL_ADVERSE_EVENT. SEX_NAME is aliased so both branches return the same four
            // column names.
            if (EnglishName(cardNo) == "DE")
            {
                return Query("SELECT PAT_IN_HOS_ID, PAT_NAME, SEX_NAME AS PAT_SEXNAME, PAT_AGE FROM DRUG_BAD_ACTION WHERE CARD_ID = :cardNo", P("cardNo", cardNo));
            }
            return Query("SELECT PAT_IN_HOS_ID, PAT_NAME, PAT_SEXNAME, PAT_AGE FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        /// <summary>
        /// 住院流水号转门诊号
        /// </summary>
        public string GetPatInfoId(string Id)
        {
            // Joins the inpatient stay to the patient on OUT_PAT_ID in the HIS schema. The result
            // is an empty string when nothing matches.
            return Convert.ToString(GetSingle("SELECT P.OUT_PAT_CODE FROM HIS.PAT_IN_HOSPITAL I JOIN HIS.PATIENT P ON P.OUT_PAT_ID = I.OUT_PAT_ID WHERE I.PAT_IN_HOS_ID = :id", P("id", Id)));
        }

        /// <summary>
        /// 与该系统用户同科室的全部系统用户，以 ',' 分隔（拼在 IN ('...') 中）
        /// </summary>
        public string GetAllUserSysId(string UserSysId)
        {
            // The aggregate separator is a comma wrapped in quotes, so users A, B and C give
            // A','B','C, which becomes IN ('A','B','C') once wrapped. An unknown user yields no
            // department and an empty string.
            return Convert.ToString(GetSingle("SELECT string_agg(USERSYSID, ''',''' ORDER BY USERSYSID) FROM SYSTEM_USER WHERE DEPTID = (SELECT DEPTID FROM SYSTEM_USER WHERE USERSYSID = :id)",
                P("id", UserSysId)));
        }

        /// <summary>
        /// 用户（工号）权限中的责任科室，以 ',' 分隔（拼在 IN ('...') 中）
        /// </summary>
        public string GetDeptMaoppingHarm(string UserCode)
        {
            // Uses the user's permission row with the highest PERMISSION_ID among those with a
            // non-empty PER_DEPT. Each comma gets quotes around it, so 12,15 becomes 12','15,
            // ready for IN ('...').
            return Convert.ToString(GetSingle("SELECT replace(P.PER_DEPT, ',', ''',''') FROM USER_PERMISSION P JOIN USERS U ON U.USERID = P.USER_ID"
                + " WHERE U.USERCODE = :code AND nvl(P.PER_DEPT, '') <> '' ORDER BY P.PERMISSION_ID DESC LIMIT 1", P("code", UserCode)));
        }

        /// <summary>
        /// 用户（工号）权限中的管理科室，以 ',' 分隔（拼在 IN ('...') 中）
        /// </summary>
        public string GetDeptChargeHarm(string UserCode)
        {
            // Same shape as GetDeptMaoppingHarm but reads CHARGE_DEPT_ID.
            return Convert.ToString(GetSingle("SELECT replace(P.CHARGE_DEPT_ID, ',', ''',''') FROM USER_PERMISSION P JOIN USERS U ON U.USERID = P.USER_ID"
                + " WHERE U.USERCODE = :code AND nvl(P.CHARGE_DEPT_ID, '') <> '' ORDER BY P.PERMISSION_ID DESC LIMIT 1", P("code", UserCode)));
        }

        /// <summary>
        /// 按科室名称查科室ID
        /// </summary>
        public string GetDeptId(string DeptId)
        {
            // The argument is compared with DEPTNAME. When names repeat, the lowest DEPTID is
            // returned.
            return Convert.ToString(GetSingle("SELECT DEPTID FROM DEPARTMENT WHERE DEPTNAME = :name ORDER BY DEPTID LIMIT 1", P("name", DeptId)));
        }

        #endregion

        #region 典型案例、跟踪事件

        private bool UpdateFlag(string column, string strWhere, string flag, string ID)
        {
            // The date column follows the flag: CLASSIC_DATE for CLASSIC_FLAG, TRACK_DATE for any
            // other column.
            string date = column == "CLASSIC_FLAG" ? "CLASSIC_DATE" : "TRACK_DATE";
            // Update first, insert only if zero rows changed. Clearing a flag (0) on a card with
            // no row therefore still inserts one. Example: ID "CPE0007" with no row inserts
            // CARD_TYPE "CPE" and the given flag.
            if (ExecuteSql("UPDATE CLASSIC_CASES SET " + column + " = :flag, " + date + " = now() WHERE " + strWhere, P("flag", flag)) > 0)
            {
                return true;
            }
            return ExecuteSql("INSERT INTO CLASSIC_CASES (CARD_NO, CARD_TYPE, " + column + ", " + date + ") VALUES (:cardNo, :cardType, :flag, now())",
                P("cardNo", ID), P("cardType", EnglishName(ID)), P("flag", flag)) > 0;
        }

        /// <summary>
        /// 设置（flag 1）或取消（flag 0）典型案例；strWhere 为 CARD_NO='..'
        /// </summary>
        public bool UpdateClassicCases(string strWhere, string flag, string ID)
        {
            return UpdateFlag("CLASSIC_FLAG", strWhere, flag, ID);
        }

        /// <summary>
        /// 设置（flag 1）或取消（flag 0）跟踪事件；strWhere 为 CARD_NO='..'
        /// </summary>
        public bool UpdateTrackEvent(string strWhere, string flag, string ID)
        {
            return UpdateFlag("TRACK_FLAG", strWhere, flag, ID);
        }

        public bool CancelClassic(string cardNo, string cardType)
        {
            // Only rows currently flagged '1' change, so a second call returns false. CLASSIC_DATE
            // and the tracking columns are left as they are.
            return ExecuteSql("UPDATE CLASSIC_CASES SET CLASSIC_FLAG = '0' WHERE CARD_NO = :cardNo AND CLASSIC_FLAG = '1'", P("cardNo", cardNo)) > 0;
        }

        /// <summary>
        /// 典型案例（ClassOrTrack 1）或跟踪事件：卡片的上报记录（第一条流程记录）及当前状态；
        /// 按上报时间、上报科室名称、卡片类型（卡号字母部分）查询
        /// </summary>
        public DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType, string ClassOrTrack)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT C.CARD_NO, C.CARD_TYPE, C.CLASSIC_FLAG, C.CLASSIC_DATE, C.TRACK_FLAG, C.TRACK_DATE, F.CARD_NAME,");
            sql.Append(" F.PROCESSE_DEPTMENT AS REPORT_DEPT_NAME, F.PROCESSE_DEPTMENT_ID AS REPORT_DEPT_ID, F.PROCESSE_NAME AS REPORTER, F.PROCESSE_DATE AS REPORT_DATE,");
            // CARD_STATE is the newest positive NEXT_STEP_STATE in the log, skipping rows whose
            // step state is 0 or NULL.
            sql.Append(" (SELECT L.NEXT_STEP_STATE FROM DATA_PROCESSING_LOG L WHERE L.CARD_NO = C.CARD_NO AND L.NEXT_STEP_STATE > 0 ORDER BY L.ID DESC LIMIT 1) AS CARD_STATE");
            // F is the card's first log row (lowest ID), used as the report. The LEFT JOIN keeps
            // flagged cards without log rows, but any date or department filter on F then excludes
            // them.
            sql.Append(" FROM CLASSIC_CASES C LEFT JOIN DATA_PROCESSING_LOG F ON F.ID = (SELECT min(ID) FROM DATA_PROCESSING_LOG WHERE CARD_NO = C.CARD_NO)");
            // Any ClassOrTrack other than "1" lists tracked events.
            sql.Append(ClassOrTrack == "1" ? " WHERE C.CLASSIC_FLAG = '1'" : " WHERE C.TRACK_FLAG = '1'");
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                sql.Append(" AND F.PROCESSE_DATE >= :beginDate");
                // Parsed with Convert.ToDateTime and reduced to midnight of that day.
                parameters.Add(P("beginDate", Convert.ToDateTime(text_begin_date).Date));
            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                sql.Append(" AND F.PROCESSE_DATE < :endDate");
                // The end bound is the next midnight, exclusive, so the end day counts in full: a
                // report at 23:59 that day passes, one at the following midnight does not.
                parameters.Add(P("endDate", Convert.ToDateTime(text_end_date).Date.AddDays(1)));
            }
            if (!string.IsNullOrEmpty(deptName))
            {
                sql.Append(" AND F.PROCESSE_DEPTMENT = :deptName");
                parameters.Add(P("deptName", deptName));
            }
            if (!string.IsNullOrEmpty(cardType))
            {
                // Compared with the letter part stored in CLASSIC_CASES.CARD_TYPE, as written by
                // UpdateFlag.
                sql.Append(" AND C.CARD_TYPE = :cardType");
                parameters.Add(P("cardType", cardType));
            }
            sql.Append(" ORDER BY F.PROCESSE_DATE DESC, C.CARD_NO");
            return Query(sql.ToString(), parameters.ToArray());
        }

        public DataSet SearchClassicCasesList(string text_begin_date, string text_end_date, string deptName, string cardType)
        {
            // This form always lists classic cases.
            return SearchClassicCasesList(text_begin_date, text_end_date, deptName, cardType, "1");
        }

        public DataSet SearchTrackingList(string text_begin_date, string text_end_date, string deptName)
        {
            // Passes "2" for tracked events, and the empty cardType adds no card-type filter.
            return SearchClassicCasesList(text_begin_date, text_end_date, deptName, "", "2");
        }

        /// <summary>
        /// 典型案例的讨论、处理记录：卡片的流程记录
        /// </summary>
        public DataSet SearchClassicCasesDiscussTheRecordList(string cardNo, string cardType)
        {
            // Returns all log rows of the card, opinions included, in ID order.
            return Query("SELECT L.* FROM DATA_PROCESSING_LOG L WHERE L.CARD_NO = :cardNo ORDER BY L.ID", P("cardNo", cardNo));
        }

        #endregion

        #region 调度室消息

        /// <summary>
        /// 发给职能科室的消息：接收科室（ID、名称）可逗号分隔多个，每个科室一条
        /// </summary>
        public bool SendMessageToZyares(string SendDeptName, string SendDeptId, string Sender, string ReceiveDeptName, string ReceiveDeptId, string MessageNo, string MessageContent, string SenderCode)
        {
            // IDs and names are paired by position. Missing names become empty strings and extra
            // names are ignored, so IDs "3,7" with name "A" insert two rows, the second with an
            // empty RECEIVE_DEPT_NAME.
            string[] deptIds = ReceiveDeptId.Split(',');
            string[] deptNames = ReceiveDeptName.Split(',');
            for (int i = 0; i < deptIds.Length; i++)
            {
                // Each row takes its own MESSAGE_ID from SEQ_ZYARES_MESSAGE but all share
                // MessageNo, by which selectMessageRecord and CancelMessageData handle the group.
                if (ExecuteSql("INSERT INTO ZYARES_MESSAGE (MESSAGE_ID, MESSAGE_NO, SENDER_DEPT_NAME, SENDER_DEPT_ID, SENDER, SENDER_CODE, RECEIVE_DEPT_NAME, RECEIVE_DEPT_ID, MESSAGE_CONTENT, SEND_TIME)"
                    + " VALUES (nextval('SEQ_ZYARES_MESSAGE'), :messageNo, :sendDeptName, :sendDeptId, :sender, :senderCode, :receiveDeptName, :receiveDeptId, :content, now())",
                    P("messageNo", MessageNo), P("sendDeptName", SendDeptName), P("sendDeptId", SendDeptId), P("sender", Sender), P("senderCode", SenderCode),
                    P("receiveDeptName", i < deptNames.Length ? deptNames[i] : ""), P("receiveDeptId", deptIds[i]), P("content", MessageContent)) <= 0)
                {
                    // Stops at the first insert that affects no row. Rows inserted before it are
                    // not removed here.
                    return false;
                }
            }
            return true;
        }

        public DataSet selectMessageRecord(string messageNo)
        {
            // Cancelled messages (CANCEL_DATA 1) are left out. The result has one row per
            // receiving department, in MESSAGE_ID order.
            return Query("SELECT * FROM ZYARES_MESSAGE WHERE MESSAGE_NO = :messageNo AND CANCEL_DATA = 0 ORDER BY MESSAGE_ID", P("messageNo", messageNo));
        }

        /// <summary>
        /// 用户（工号）所在科室未读的消息
        /// </summary>
        public DataSet GetMyPendingMessage(string UserCode)
        {
            // Departments come from the user's entries in VIEW_SYSTEM_USER with ISSYSINVALID 0. A
            // code with several such entries collects unread messages from each department, newest
            // first.
            return Query("SELECT * FROM ZYARES_MESSAGE WHERE CANCEL_DATA = 0 AND IS_READ = 0"
                + " AND RECEIVE_DEPT_ID IN (SELECT DEPTID FROM VIEW_SYSTEM_USER WHERE USERCODE = :code AND ISSYSINVALID = 0) ORDER BY SEND_TIME DESC", P("code", UserCode));
        }

        public DataSet SearchMessageList(string strSql)
        {
            // strSql follows the CANCEL_DATA filter directly, so it must be empty or begin with
            // AND for the statement to parse.
            return Query("SELECT * FROM ZYARES_MESSAGE WHERE CANCEL_DATA = 0 " + strSql + " ORDER BY SEND_TIME DESC");
        }

        /// <summary>
        /// 作废消息（MESSAGE_NO）
        /// </summary>
        public bool CancelMessageData(string cardNo)
        {
            // The argument is matched against MESSAGE_NO and cancels every active row of that
            // message at once. Returns false when all were already cancelled.
            return ExecuteSql("UPDATE ZYARES_MESSAGE SET CANCEL_DATA = 1 WHERE MESSAGE_NO = :messageNo AND CANCEL_DATA = 0", P("messageNo", cardNo)) > 0;
        }

        #endregion
    }
}
