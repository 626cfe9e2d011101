/*
 * Stores and queries medical and nursing adverse-event cards and occupational-exposure cards
 * through AbstractDAL helpers, with PostgreSQL SQL. New IDs come from sequences before Insert. A
 * card's content is written by Update with its state column blanked, and its state is changed
 * separately through SetCardState with an optional guard on the old state. Print methods build one
 * DataSet by moving the first table of several queries into it under fixed names. Many searches
 * append caller condition text after a fixed WHERE or ON, so that text must start with AND and use
 * the table aliases each query defines. The statistics queries map letter codes to PAGE_TYPE
 * through PageType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using ZYHISDAL;
using ZYModel.Message;
using ZYModel.ZYAERS;

namespace ZYDAL.MedicalNurseEvent
{
    /// <summary>
    /// 医护不良事件（医疗ME、医技MT、护理NE、用药错误MDE、用药临界差错CEE，同在 MEDICAL_ADVERSE_EVENT）及其子数据，
    /// 职业暴露卡片（OIE，OCCUPATION_IN_INFECT）及其持续改进、跟踪记录
    /// </summary>
    public interface IMedicalNurseEvent
    {
        #region 医护不良事件卡片
        /// <summary>
        /// 新卡片的ID（序列 SEQ_MEDICAL_ADVERSE_EVENT 的下一个值，各卡片类型共用）
        /// </summary>
        string GetMaxAndCardNo(decimal pageType);
        bool AddMedicalAdverseEventData(MEDICAL_ADVERSE_EVENT model);

        /// <summary>
        /// 按卡号修改卡片内容；卡片状态不在此修改（由 UpdateCardState 修改）
        /// </summary>
        bool UpdateMedicalAdverseEventData(MEDICAL_ADVERSE_EVENT model, string CardState);
        MEDICAL_NURSE_EVENT_ADAPTER GetAdapterMedicalAdverseEventModel(string CARD_NO);
        DataSet GetMedicalAdverseEventDataByCardNo(string CARD_NO);

        /// <summary>
        /// 查询卡片（不含作废的）：条件中 M 为卡片，L 为卡片最后一条处理记录（W.DEPT_ID_SYS 为其责任科室），
        /// X.UNPASS_REASON 为卡片的不通过原因，QP 为第一个当事人（NURSELEVENT、PERSON_WORK_AGE），
        /// MM 为三、四级事件类型；OverTimeDeal 为 all 或空时不限，否则只查超过要求完成时间仍未完成的卡片
        /// </summary>
        DataSet SearchMedicalAdverseEventData(string strWhere, string OverTimeDeal);

        /// <summary>
        /// 处理中的卡片：条件中 M 为卡片，M.CARD_TYPE_ID 为卡片类型（PAGE_TYPE）
        /// </summary>
        DataSet SearchDataProcessThing(string sql);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）；CARD_NO 为一个卡号或 'a','b' 形式的多个卡号
        /// </summary>
        bool CancelMedicalAdverseEventData(string CARD_NO);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 或 0 时不限原状态；补充拟制时先清除表单上的签名信息
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, DateTime lastUpdateDate, string LastUpdateBy, string FIRST_TRIAL_RESULT, string card_no_english);

        /// <summary>
        /// 补充拟制退回填报人时清除表单上的签名信息（护理部意见及签名）；只处理医护不良事件卡片，其他卡片不变
        /// </summary>
        bool UpdateCancel(string CARD_NO, string card_no_english);
        DataSet SelectReportUserId(string card_no);
        DataSet GetList(string strSql, string cardNo, string NurseTypeProcess, string printqx);

        /// <summary>
        /// 案例讨论
        /// </summary>
        bool UpdateData(MEDICAL_ADVERSE_EVENT model);
        DataSet GetCardDataByCardId(string cardId);
        DataSet Print(string cardNo);

        /// <summary>
        /// 事件处理（跟踪、处理内容、持续改进）
        /// </summary>
        bool updateDealContent(MEDICAL_ADVERSE_EVENT model);
        DataSet GetDealContent(string cardId);
        DataSet PrintIsDeal(string cardNo);

        /// <summary>
        /// 卡片的处理流程
        /// </summary>
        DataSet PrintLiuCheng(string cardNo);

        /// <summary>
        /// 卡片图片地址；type 为 OIE 时是职业暴露卡片
        /// </summary>
        bool UpdateImageURL(string cardNo, string imageURL, string type);
        #endregion

        #region 子数据：患者状态、事件情况、当事人、用药错误相关药品
        bool AddMedicalPatState(MEDICAL_EVENT_PAT_STATE model);
        IList<MEDICAL_EVENT_PAT_STATE> GetPatStateModel(string CardNo);
        DataSet GetPatStateList(string strWhere);
        bool AddMedicalEventCase(MEDICAL_EVENT_CASE model);
        IList<MEDICAL_EVENT_CASE> GetEventCaseModel(string CardNo);
        DataSet GetEventCaseList(string strWhere);
        bool AddMedicalPerson(MEDICAL_ADVERSE_EVENT_PERSON model);
        IList<MEDICAL_ADVERSE_EVENT_PERSON> GetPersonModel(string cardNo);
        DataSet GetPersonList(string strWhere);

        /// <summary>
        /// 删除卡片的患者状态、事件情况、当事人（没有时也返回真）
        /// </summary>
        bool Delete_PatState_Person_Case_Data(string cardNo);
        bool AddErrorRelatedDrugs(ERROR_RELATED_DRUGS errorModel);
        bool DeleteErrorRelatedDrugs(string cardNo);
        DataSet GetErrorDrugs(string strWhere);
        #endregion

        #region 职业暴露
        /// <summary>
        /// 新职业暴露卡片的ID（序列 SEQ_OCCUPATION_IN_INFECT 的下一个值）
        /// </summary>
        string GetMaxAndCardNoByOccInfect();
        bool AddOccupationalExposureInInfectData(OCCUPATION_IN_INFECT model);

        /// <summary>
        /// 按卡号修改卡片内容；卡片状态 EXAMINE_VERIFY_RESULT 不在此修改（由 UpdateOccupationalCardState 修改）
        /// </summary>
        bool UpdateOccupationalExposureInInfectData(OCCUPATION_IN_INFECT model);

        /// <summary>
        /// 更新职业暴露卡片状态 EXAMINE_VERIFY_RESULT，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateOccupationalCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);

        /// <summary>
        /// 删除职业暴露卡片及其持续改进、跟踪记录
        /// </summary>
        bool DeleteOccupationalExposureInInfectData(string card_no);

        /// <summary>
        /// 查询职业暴露卡片：条件中 T 为卡片，L 为卡片最后一条处理记录
        /// </summary>
        DataTable SelectOccupationalExposureInInfectData(string strSql);

        /// <summary>
        /// 查询职业暴露卡片：条件中 T 为卡片，X.UNPASS_REASON 为不通过原因；OverTimeDeal 同 SearchMedicalAdverseEventData
        /// </summary>
        DataTable SelectOccupationalExposureInInfectData2(string strSql, string OverTimeDeal);
        DataSet PrintOccupationalExposureInInfectData(string cardNo);
        bool AddZyhimsExposureInInfectData(ZyhimsMessageModel model);

        /// <summary>
        /// 持续改进（职业暴露及护理部连续质量改进共用）
        /// </summary>
        bool AddOccupationImprovementModel(OCCUPATION_CONTINUOUS_IMPROVEMENT model);
        bool DelectContinuousImprovement(string cardNo);

        /// <summary>
        /// 查询持续改进：条件中 T 为持续改进
        /// </summary>
        DataSet GetOccupationImprovementDataList(string strSql);
        DataSet SearchTrackFromNurse(string cardNo);
        DataSet SearchOccupationalExposureTrackingRecord(string cardNo);
        bool AddOccupationalExposureTrackingRecord(OCCUPATIONAL_TRACKING_RECORD model);
        DataSet SearchDataDetail(string cardNo, string ContactDays);

        /// <summary>
        /// 按卡号和暴露后天数修改跟踪记录
        /// </summary>
        bool updateOccupationalExposureTrackingRecord(OCCUPATIONAL_TRACKING_RECORD model);
        #endregion

        #region 签名图片、科室
        /// <summary>
        /// 上报人的签名图片 BLACK_PIC
        /// </summary>
        DataSet GETPIC(string cardNo);

        /// <summary>
        /// 初审（护理部）处理人的签名图片 HLB_BLACK_PIC
        /// </summary>
        DataSet GETPICHLB(string cardNo);

        /// <summary>
        /// 护士长的签名图片 HSZ_BLACK_PIC：上报人权限为 7（护士长）时是上报人的，否则是科室审核处理人的
        /// </summary>
        DataSet GETPICHSZ(string cardNo, string permission);

        /// <summary>
        /// 用户的签名图片 ISDEAL_BLACK_PIC
        /// </summary>
        DataSet GETPICHLBById(string userSysId);

        /// <summary>
        /// 上报人（系统用户ID）的权限 PERMISSION_ID
        /// </summary>
        DataSet GetRoles(string reporter);

        /// <summary>
        /// 有系统用户的科室 DEPT_CODE、DEPT_NAME
        /// </summary>
        DataSet SearchDeptUser();

        /// <summary>
        /// 科室 DEPT_CODE、DEPT_NAME；deptCode 为 'a','b' 形式的科室ID
        /// </summary>
        DataSet SearchDeptName(string deptCode);
        #endregion

        #region 统计
        /// <summary>
        /// 鱼骨图：卡片（cardNo 以 ALL 开头时为其后卡号开头的所有卡片）选中的事件情况，逗号分隔在 COLUMNNAME 中
        /// </summary>
        DataTable SelectFishChat(string cardNo);

        /// <summary>
        /// 鱼骨图：逗号分隔的事件情况及其上级 CASE_ID1、CASE_NAME1、CASE_ID2、CASE_NAME2
        /// </summary>
        DataTable SelectFishChatCase(string caseId);

        /// <summary>
        /// 卡片的事件类型名称
        /// </summary>
        string SelectEvent(string cardNo);

        /// <summary>
        /// 某类卡片（ME、NE……）的事件类型 TYPE_ID、TYPE_NAME、PARENT_ID
        /// </summary>
        DataTable GetEventChildType(string EventType, string txtYear);

        /// <summary>
        /// 某类卡片某年各月 MONTH 的例数 COUNT：条件中 A 为卡片；statisticalDate 为 1 时按事件日期，否则按上报日期
        /// </summary>
        DataTable GetCountForEventType(string items, string EventType, string txtYear, string statisticalDate);

        /// <summary>
        /// 在院病人数：条件中 W 为在院病人（UNIT_DEPT_ID 病区）
        /// </summary>
        DataSet GetNumberPatients(string strSql);

        /// <summary>
        /// 护理不良事件：条件中 A 为卡片
        /// </summary>
        DataSet SearchNurseDeptNameList(string strSql);

        /// <summary>
        /// 有院内压力性皮肤损伤的压力性损伤卡片：条件中 A 为卡片
        /// </summary>
        DataSet SearchNurseYardSoresList(string strWhere);

        /// <summary>
        /// 有院外压力性皮肤损伤的压力性损伤卡片：条件中 A 为卡片
        /// </summary>
        DataSet SearchNurseOuterYardSoresList(string strWhere);
        #endregion
    }

    public class MedicalNurseEventDAL : AbstractDAL, IMedicalNurseEvent
    {
        /// <summary>
        /// 卡号字母部分对应的卡片类型 PAGE_TYPE
        /// </summary>
        private static decimal PageType(string cardNoEnglish)
        {
            // A switch on a null string takes the default branch, so null, "ME" and any unknown
            // code all give 1. Example: "NE" gives 2, the PAGE_TYPE that SearchNurseDeptNameList
            // filters on.
            switch (cardNoEnglish)
            {
                case "MT":
                    return 11;
                case "NE":
                    return 2;
                case "MDE":
                    return 8;
                case "CEE":
                    return 9;
                default:
                    return 1;
            }
        }

        #region 医护不良事件卡片

        public string GetMaxAndCardNo(decimal pageType)
        {
            // Every card type draws from this one sequence, so IDs are unique across ME, MT, NE,
            // MDE and CEE cards.
            return NextVal("SEQ_MEDICAL_ADVERSE_EVENT").ToString();
        }

        public bool AddMedicalAdverseEventData(MEDICAL_ADVERSE_EVENT model)
        {
            return Insert("MEDICAL_ADVERSE_EVENT", model) > 0;
        }

        public bool UpdateMedicalAdverseEventData(MEDICAL_ADVERSE_EVENT model, string CardState)
        {
            // REPORT_CARD_STATE is blanked before Update to keep the state out of this write,
            // since state changes go through UpdateCardState. It is restored afterwards so the
            // caller's model comes back unchanged. If Update throws, the restore is skipped and
            // the model keeps a null state.
            decimal? state = model.REPORT_CARD_STATE;
            model.REPORT_CARD_STATE = null;
            int rows = Update("MEDICAL_ADVERSE_EVENT", model, "CARD_NO");
            model.REPORT_CARD_STATE = state;
            return rows > 0;
        }

        public MEDICAL_NURSE_EVENT_ADAPTER GetAdapterMedicalAdverseEventModel(string CARD_NO)
        {
            // GetModel builds the adapter from the DataSet of GetMedicalAdverseEventDataByCardNo,
            // so it sees exactly what that query returns for the card.
            return GetModel<MEDICAL_NURSE_EVENT_ADAPTER>(GetMedicalAdverseEventDataByCardNo(CARD_NO));
        }

        public DataSet GetMedicalAdverseEventDataByCardNo(string CARD_NO)
        {
            return Query("SELECT * FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet SearchMedicalAdverseEventData(string strWhere, string OverTimeDeal)
        {
            // QP uses DISTINCT ON with ORDER BY MEDICAL_CARD_NO, AUTO_ID, keeping one person per
            // card: the one with the lowest AUTO_ID. Every extra join is LEFT, so cards without
            // persons, types, grades or log rows still appear with nulls. MM joins the card table
            // to itself only to expose the third- and fourth-level type columns under the MM
            // alias.
            string sql = "SELECT M.*, M.REPORT_USER_SYS_ID AS USER_SYS_ID, ET.TYPE_NAME AS EVENT_TYPE_NAME, EG.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, L.DUTY_DEPTMENT, L.DUTY_DEPTMENT_ID, X.UNPASS_REASON"
                + " FROM MEDICAL_ADVERSE_EVENT M"
                + " LEFT JOIN EVENT_TYPE_DICT ET ON ET.TYPE_ID = M.EVENT_TYPE_PARENT_ID"
                + " LEFT JOIN EVENT_GRATE_DICT EG ON EG.GRATE_ID = M.EVENT_GRATE"
                + ProcessLogJoin.L("M.CARD_NO") + ProcessLogJoin.W("M.CARD_NO") + ProcessLogJoin.X("M.CARD_NO")
                + " LEFT JOIN (SELECT DISTINCT ON (MEDICAL_CARD_NO) MEDICAL_CARD_NO, NRSELEVENT AS NURSELEVENT, PERSON_WORK_AGE"
                + " FROM MEDICAL_ADVERSE_EVENT_PERSON ORDER BY MEDICAL_CARD_NO, AUTO_ID) QP ON QP.MEDICAL_CARD_NO = M.CARD_NO"
                + " LEFT JOIN (SELECT CARD_NO, EVENT_TYPE_CHILD_CHILD, EVENT_TYPE_CHILD_CHILD_CHILD FROM MEDICAL_ADVERSE_EVENT) MM ON MM.CARD_NO = M.CARD_NO"
                + " WHERE M.CANCEL_DATA = 0" + ProcessLogJoin.OverTime(OverTimeDeal, "M.CARD_NO", "M.REPORT_CARD_STATE");
            // strWhere follows the WHERE and the over-time fragment, so it must begin with AND;
            // any ORDER BY has to come from the caller.
            return Query(sql + " " + strWhere);
        }

        public DataSet SearchDataProcessThing(string sql)
        {
            // The varchar cast lets callers compare M.CARD_TYPE_ID with a text literal. Cards in
            // states 3, 6, 10 or 30 are excluded. A card with a null state also drops out, because
            // NOT IN against null is never true.
            return Query("SELECT M.*, L.PROCESSE_DATE, L.DUTY_DEPTMENT FROM (SELECT A.*, CAST(A.PAGE_TYPE AS varchar) AS CARD_TYPE_ID FROM MEDICAL_ADVERSE_EVENT A WHERE A.CANCEL_DATA = 0) M"
                + ProcessLogJoin.L("M.CARD_NO")
                + " WHERE M.REPORT_CARD_STATE NOT IN (3, 6, 10, 30) " + sql);
        }

        public bool CancelMedicalAdverseEventData(string CARD_NO)
        {
            // CARD_NO goes to the shared CancelCards helper unchanged, so a single number and a
            // quoted list are both handed on as given.
            return CancelCards("MEDICAL_ADVERSE_EVENT", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, DateTime lastUpdateDate, string LastUpdateBy, string FIRST_TRIAL_RESULT, string card_no_english)
        {
            // The string must match exactly. The signature fields are cleared first and
            // UpdateCancel's result is ignored, so the state change below runs even if clearing
            // matched no row.
            if (FIRST_TRIAL_RESULT == "补充拟制")
            {
                UpdateCancel(CARD_NO, card_no_english);
            }
            // The extra SET fragment and its two parameters go to SetCardState, so every state
            // change here also stamps LAST_UPDATE_DATE and LAST_UPDATE_BY.
            return SetCardState("MEDICAL_ADVERSE_EVENT", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, ", LAST_UPDATE_DATE = :updateDate, LAST_UPDATE_BY = :updateBy",
                P("updateDate", lastUpdateDate), P("updateBy", LastUpdateBy));
        }

        public bool UpdateCancel(string CARD_NO, string card_no_english)
        {
            // Only the five adverse-event letter codes clear the nursing-department opinion,
            // signature and time. Any other code, including null, leaves the row untouched.
            switch (card_no_english)
            {
                case "ME":
                case "MT":
                case "NE":
                case "MDE":
                case "CEE":
                    ExecuteSql("UPDATE MEDICAL_ADVERSE_EVENT SET NURSING_DEPARTMENT_OPINION = NULL, NURSING_DEPARTMENTSIG_NATURE = NULL, NURSING_DEPARTMENTSIG_TIME = NULL"
                        + " WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
                    break;
            }
            // The method returns true whether or not a row was updated.
            return true;
        }

        public DataSet SelectReportUserId(string card_no)
        {
            return Query("SELECT REPORT_USER_SYS_ID FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", card_no));
        }

        /// <summary>
        /// 打印：卡片（含事件类型、级别、地点名称）、当事人、患者状态、事件情况、追踪记录、相关药品
        /// </summary>
        public DataSet GetList(string strSql, string cardNo, string NurseTypeProcess, string printqx)
        {
            DataSet ds = new DataSet();
            // The main card table is filtered by strSql after WHERE 1=1, while the child tables
            // below use cardNo. Both must point at the same card for the printout to match. Joins
            // are LEFT, so missing dictionary entries give null names rather than dropping the
            // card.
            AddTable(ds, "MEDICAL_ADVERSE_EVENT", Query("SELECT A.*, ET.TYPE_NAME AS EVENT_TYPE_NAME, EG.GRATE_TITLE_NAME AS EVENT_GRATE_NAME, EP.PLACE_NAME AS EVENT_PLACE_NAME"
                + " FROM MEDICAL_ADVERSE_EVENT A"
                + " LEFT JOIN EVENT_TYPE_DICT ET ON ET.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " LEFT JOIN EVENT_GRATE_DICT EG ON EG.GRATE_ID = A.EVENT_GRATE"
                + " LEFT JOIN EVENT_PLACE_DICT EP ON EP.PLACE_ID = A.EVENT_PLACE_PARENT_ID"
                + " WHERE 1=1 " + strSql));
            // Each child query orders its rows, by AUTO_ID or by REMARK_DATE for track remarks, so
            // the printed order is stable.
            AddTable(ds, "MEDICAL_ADVERSE_EVENT_PERSON", Query("SELECT * FROM MEDICAL_ADVERSE_EVENT_PERSON WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo)));
            AddTable(ds, "MEDICAL_EVENT_PAT_STATE", Query("SELECT * FROM MEDICAL_EVENT_PAT_STATE WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo)));
            AddTable(ds, "MEDICAL_EVENT_CASE", Query("SELECT * FROM MEDICAL_EVENT_CASE WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo)));
            AddTable(ds, "NURSE_TRACK_REMARK", Query("SELECT * FROM NURSE_TRACK_REMARK WHERE CARD_NO = :cardNo ORDER BY REMARK_DATE", P("cardNo", cardNo)));
            AddTable(ds, "ERROR_RELATED_DRUGS", Query("SELECT * FROM ERROR_RELATED_DRUGS WHERE CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo)));
            return ds;
        }

        private static void AddTable(DataSet ds, string name, DataSet from)
        {
            // A DataTable can belong to only one DataSet, so it is removed from the query's
            // DataSet before being renamed and added. Only Tables[0] is taken; the source DataSet
            // is left without it.
            DataTable dt = from.Tables[0];
            from.Tables.Remove(dt);
            dt.TableName = name;
            ds.Tables.Add(dt);
        }

        public bool UpdateData(MEDICAL_ADVERSE_EVENT model)
        {
            // The whole model goes to Update keyed on CARD_NO. Unlike
            // UpdateMedicalAdverseEventData, REPORT_CARD_STATE is not blanked first, so whatever
            // state the model carries is passed along too.
            return Update("MEDICAL_ADVERSE_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            // Delegates to Print, so both return the same discussion columns.
            return Print(cardId);
        }

        public DataSet Print(string cardNo)
        {
            // Only the case-discussion columns and EVENT_PASS are returned, keyed by CARD_NO.
            return Query("SELECT CARD_NO, DISCUSS_DEPT, DISCUSS_DATE, DISCUSS_HOST, DISCUSS_TAKER, DISCUSS_PARTICIPANTS, DISCUSS_EVENT_COURSE,"
                + " DISCUSS_SCIENTIFIC_COMMITTEE, DISCUSS_DEPT_OPINIONS, DISCUSS_MEASURES, EVENT_PASS FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public bool updateDealContent(MEDICAL_ADVERSE_EVENT model)
        {
            // Same keyed Update as UpdateData. The model's state is not blanked here either.
            return Update("MEDICAL_ADVERSE_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet GetDealContent(string cardId)
        {
            return Query("SELECT CARD_NO, TRACE_DEPT, TRACE_MAN, TRACE_DATE, IS_DEAL, DEAL_CONTENT, IS_SUCCESS_ASSESS, CONTINU_IMPRO"
                + " FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", cardId));
        }

        public DataSet PrintIsDeal(string cardNo)
        {
            // Delegates to GetDealContent.
            return GetDealContent(cardNo);
        }

        public DataSet PrintLiuCheng(string cardNo)
        {
            // Returns the full processing log in PROCESSE_DATE order, oldest first.
            return Query("SELECT * FROM DATA_PROCESSING_LOG WHERE CARD_NO = :cardNo ORDER BY PROCESSE_DATE", P("cardNo", cardNo));
        }

        public bool UpdateImageURL(string cardNo, string imageURL, string type)
        {
            // The table name is one of two fixed literals. Any type other than "OIE", including
            // null, writes to MEDICAL_ADVERSE_EVENT. The result is false when no card has that
            // number.
            string table = type == "OIE" ? "OCCUPATION_IN_INFECT" : "MEDICAL_ADVERSE_EVENT";
            return ExecuteSql("UPDATE " + table + " SET IMAGE_URL = :imageUrl WHERE CARD_NO = :cardNo", P("imageUrl", imageURL), P("cardNo", cardNo)) > 0;
        }

        #endregion

        #region 子数据

        public bool AddMedicalPatState(MEDICAL_EVENT_PAT_STATE model)
        {
            return Insert("MEDICAL_EVENT_PAT_STATE", model) > 0;
        }

        public IList<MEDICAL_EVENT_PAT_STATE> GetPatStateModel(string CardNo)
        {
            // DataTableToList maps the rows of the first table, in AUTO_ID order. An unknown card
            // gives an empty list.
            return DataTableToList<MEDICAL_EVENT_PAT_STATE>(Query("SELECT * FROM MEDICAL_EVENT_PAT_STATE WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", CardNo)).Tables[0]);
        }

        public DataSet GetPatStateList(string strWhere)
        {
            // strWhere sits between WHERE 1=1 and ORDER BY, so it must begin with AND and must not
            // add its own ORDER BY.
            return Query("SELECT * FROM MEDICAL_EVENT_PAT_STATE WHERE 1=1 " + strWhere + " ORDER BY AUTO_ID");
        }

        public bool AddMedicalEventCase(MEDICAL_EVENT_CASE model)
        {
            return Insert("MEDICAL_EVENT_CASE", model) > 0;
        }

        public IList<MEDICAL_EVENT_CASE> GetEventCaseModel(string CardNo)
        {
            return DataTableToList<MEDICAL_EVENT_CASE>(Query("SELECT * FROM MEDICAL_EVENT_CASE WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", CardNo)).Tables[0]);
        }

        public DataSet GetEventCaseList(string strWhere)
        {
            return Query("SELECT * FROM MEDICAL_EVENT_CASE WHERE 1=1 " + strWhere + " ORDER BY AUTO_ID");
        }

        public bool AddMedicalPerson(MEDICAL_ADVERSE_EVENT_PERSON model)
        {
            return Insert("MEDICAL_ADVERSE_EVENT_PERSON", model) > 0;
        }

        public IList<MEDICAL_ADVERSE_EVENT_PERSON> GetPersonModel(string cardNo)
        {
            return DataTableToList<MEDICAL_ADVERSE_EVENT_PERSON>(Query("SELECT * FROM MEDICAL_ADVERSE_EVENT_PERSON WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo)).Tables[0]);
        }

        public DataSet GetPersonList(string strWhere)
        {
            return Query("SELECT * FROM MEDICAL_ADVERSE_EVENT_PERSON WHERE 1=1 " + strWhere + " ORDER BY AUTO_ID");
        }

        public bool Delete_PatState_Person_Case_Data(string cardNo)
        {
            // The three deletes run as separate statements, with no transaction visible here.
            // Their row counts are not checked, so a card with no child rows still gives true.
            ExecuteSql("DELETE FROM MEDICAL_EVENT_PAT_STATE WHERE MEDICAL_CARD_NO = :cardNo", P("cardNo", cardNo));
            ExecuteSql("DELETE FROM MEDICAL_EVENT_CASE WHERE MEDICAL_CARD_NO = :cardNo", P("cardNo", cardNo));
            ExecuteSql("DELETE FROM MEDICAL_ADVERSE_EVENT_PERSON WHERE MEDICAL_CARD_NO = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public bool AddErrorRelatedDrugs(ERROR_RELATED_DRUGS errorModel)
        {
            return Insert("ERROR_RELATED_DRUGS", errorModel) > 0;
        }

        public bool DeleteErrorRelatedDrugs(string cardNo)
        {
            // The result is true even when the card had no drug rows.
            ExecuteSql("DELETE FROM ERROR_RELATED_DRUGS WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public DataSet GetErrorDrugs(string strWhere)
        {
            return Query("SELECT * FROM ERROR_RELATED_DRUGS WHERE 1=1 " + strWhere + " ORDER BY AUTO_ID");
        }

        #endregion

        #region 职业暴露

        public string GetMaxAndCardNoByOccInfect()
        {
            // Occupational-exposure IDs come from their own sequence, separate from the
            // adverse-event sequence.
            return NextVal("SEQ_OCCUPATION_IN_INFECT").ToString();
        }

        public bool AddOccupationalExposureInInfectData(OCCUPATION_IN_INFECT model)
        {
            return Insert("OCCUPATION_IN_INFECT", model) > 0;
        }

        public bool UpdateOccupationalExposureInInfectData(OCCUPATION_IN_INFECT model)
        {
            // Same pattern as UpdateMedicalAdverseEventData. EXAMINE_VERIFY_RESULT is blanked for
            // the Update and then restored, so state changes stay with
            // UpdateOccupationalCardState.
            decimal? state = model.EXAMINE_VERIFY_RESULT;
            model.EXAMINE_VERIFY_RESULT = null;
            int rows = Update("OCCUPATION_IN_INFECT", model, "CARD_NO");
            model.EXAMINE_VERIFY_RESULT = state;
            return rows > 0;
        }

        public bool UpdateOccupationalCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            // An empty extra fragment and no parameters mean only the state column changes; no
            // last-update stamp is written, unlike UpdateCardState.
            return SetCardState("OCCUPATION_IN_INFECT", "CARD_NO", "EXAMINE_VERIFY_RESULT", CARD_NO, cardOldState, cardNewState, "");
        }

        public bool DeleteOccupationalExposureInInfectData(string card_no)
        {
            // Child rows are deleted before the card. Only the card delete decides the result, so
            // for an unknown number the children, if any, are still removed and false is returned.
            ExecuteSql("DELETE FROM OCCUPATION_CONTINUOUS_IMPROVEMENT WHERE CARD_NO = :cardNo", P("cardNo", card_no));
            ExecuteSql("DELETE FROM OCCUPATIONAL_TRACKING_RECORD WHERE CARD_NO = :cardNo", P("cardNo", card_no));
            return ExecuteSql("DELETE FROM OCCUPATION_IN_INFECT WHERE CARD_NO = :cardNo", P("cardNo", card_no)) > 0;
        }

        public DataTable SelectOccupationalExposureInInfectData(string strSql)
        {
            // Only T.* is selected; the L join is there so strSql can filter on the last
            // processing record. Rows come newest AUTO_ID first.
            return Query("SELECT T.* FROM OCCUPATION_IN_INFECT T" + ProcessLogJoin.L("T.CARD_NO")
                + " WHERE 1=1 " + strSql + " ORDER BY T.AUTO_ID DESC").Tables[0];
        }

        public DataTable SelectOccupationalExposureInInfectData2(string strSql, string OverTimeDeal)
        {
            // The over-time fragment follows WHERE 1=1 and uses EXAMINE_VERIFY_RESULT as this
            // card's state column. strSql comes after it and must begin with AND.
            string sql = "SELECT T.*, X.UNPASS_REASON FROM OCCUPATION_IN_INFECT T" + ProcessLogJoin.X("T.CARD_NO")
                + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "T.CARD_NO", "T.EXAMINE_VERIFY_RESULT");
            return Query(sql + " " + strSql + " ORDER BY T.AUTO_ID DESC").Tables[0];
        }

        /// <summary>
        /// 打印：卡片、持续改进、跟踪记录
        /// </summary>
        public DataSet PrintOccupationalExposureInInfectData(string cardNo)
        {
            DataSet ds = new DataSet();
            AddTable(ds, "OCCUPATION_IN_INFECT", Query("SELECT * FROM OCCUPATION_IN_INFECT WHERE CARD_NO = :cardNo", P("cardNo", cardNo)));
            // SearchTrackFromNurse returns the card's continuous-improvement rows, which become
            // the OCCUPATION_CONTINUOUS_IMPROVEMENT table of the printout.
            AddTable(ds, "OCCUPATION_CONTINUOUS_IMPROVEMENT", SearchTrackFromNurse(cardNo));
            AddTable(ds, "OCCUPATIONAL_TRACKING_RECORD", SearchOccupationalExposureTrackingRecord(cardNo));
            return ds;
        }

        public bool AddZyhimsExposureInInfectData(ZyhimsMessageModel model)
        {
            // Writes the message model into ZYHIMS_MESSAGE.
            return Insert("ZYHIMS_MESSAGE", model) > 0;
        }

        public bool AddOccupationImprovementModel(OCCUPATION_CONTINUOUS_IMPROVEMENT model)
        {
            return Insert("OCCUPATION_CONTINUOUS_IMPROVEMENT", model) > 0;
        }

        public bool DelectContinuousImprovement(string cardNo)
        {
            // Returns true even when nothing was deleted.
            ExecuteSql("DELETE FROM OCCUPATION_CONTINUOUS_IMPROVEMENT WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public DataSet GetOccupationImprovementDataList(string strSql)
        {
            // strSql must begin with AND and use the alias T.
            return Query("SELECT T.* FROM OCCUPATION_CONTINUOUS_IMPROVEMENT T WHERE 1=1 " + strSql + " ORDER BY T.AUTO_ID");
        }

        public DataSet SearchTrackFromNurse(string cardNo)
        {
            return Query("SELECT * FROM OCCUPATION_CONTINUOUS_IMPROVEMENT WHERE CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", cardNo));
        }

        public DataSet SearchOccupationalExposureTrackingRecord(string cardNo)
        {
            return Query("SELECT * FROM OCCUPATIONAL_TRACKING_RECORD WHERE CARD_NO = :cardNo ORDER BY RECORD_ID", P("cardNo", cardNo));
        }

        public bool AddOccupationalExposureTrackingRecord(OCCUPATIONAL_TRACKING_RECORD model)
        {
            return Insert("OCCUPATIONAL_TRACKING_RECORD", model) > 0;
        }

        public DataSet SearchDataDetail(string cardNo, string ContactDays)
        {
            // Each tracking row is identified by card and CONTACT_DAYS. The day count is bound as
            // the caller's string.
            return Query("SELECT * FROM OCCUPATIONAL_TRACKING_RECORD WHERE CARD_NO = :cardNo AND CONTACT_DAYS = :contactDays",
                P("cardNo", cardNo), P("contactDays", ContactDays));
        }

        public bool updateOccupationalExposureTrackingRecord(OCCUPATIONAL_TRACKING_RECORD model)
        {
            // The key is CARD_NO plus CONTACT_DAYS. Every listed column is overwritten, so null
            // model fields clear stored values. When no row exists for that pair, nothing is
            // inserted and the result is false.
            return ExecuteSql("UPDATE OCCUPATIONAL_TRACKING_RECORD SET EXPOSURE_TYPE = :exposureType, SHOW_LABELS = :showLabels, INSPECT_DATE = :inspectDate,"
                + " HBV_ANTIGEN = :hbvAntigen, HBV_ANTIBODY = :hbvAntibody, HBV_E_ANTIGEN = :hbvEAntigen, HBV_E_ANTIBODY = :hbvEAntibody,"
                + " HBV_CORE_ANTIBODY = :hbvCoreAntibody, HCV_ANTIBODY = :hcvAntibody, HIV_ANTIBODY = :hivAntibody, SYPHILIS_ANTIBODY = :syphilisAntibody,"
                + " DRUG_TYPE = :drugType WHERE CARD_NO = :cardNo AND CONTACT_DAYS = :contactDays",
                P("exposureType", model.EXPOSURE_TYPE), P("showLabels", model.SHOW_LABELS), P("inspectDate", model.INSPECT_DATE),
                P("hbvAntigen", model.HBV_ANTIGEN), P("hbvAntibody", model.HBV_ANTIBODY), P("hbvEAntigen", model.HBV_E_ANTIGEN),
                P("hbvEAntibody", model.HBV_E_ANTIBODY), P("hbvCoreAntibody", model.HBV_CORE_ANTIBODY), P("hcvAntibody", model.HCV_ANTIBODY),
                P("hivAntibody", model.HIV_ANTIBODY), P("syphilisAntibody", model.SYPHILIS_ANTIBODY), P("drugType", model.DRUG_TYPE),
                P("cardNo", model.CARD_NO), P("contactDays", model.CONTACT_DAYS)) > 0;
        }

        #endregion

        #region 签名图片、科室

        public DataSet GETPIC(string cardNo)
        {
            // The inner join gives an empty table when the reporter has no USER_BLACK_PIC row.
            return Query("SELECT U.BLACK_PIC FROM MEDICAL_ADVERSE_EVENT M JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = M.REPORT_USER_SYS_ID WHERE M.CARD_NO = :cardNo",
                P("cardNo", cardNo));
        }

        public DataSet GETPICHLB(string cardNo)
        {
            // Takes the signer of the newest log entry with CARD_TYPE 2 or 22, through ORDER BY
            // PROCESSE_DATE DESC LIMIT 1. The result is empty when no such entry exists or its
            // user has no picture.
            return Query("SELECT U.BLACK_PIC AS HLB_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE IN (2, 22) ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public DataSet GETPICHSZ(string cardNo, string permission)
        {
            // The permission is compared as the exact string "7". Only then is the reporter's own
            // picture returned under the HSZ_BLACK_PIC name.
            if (permission == "7")
            {
                return Query("SELECT U.BLACK_PIC AS HSZ_BLACK_PIC FROM MEDICAL_ADVERSE_EVENT M JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = M.REPORT_USER_SYS_ID"
                    + " WHERE M.CARD_NO = :cardNo", P("cardNo", cardNo));
            }
            // Otherwise the newest log entry with CARD_TYPE 43 supplies the user.
            return Query("SELECT U.BLACK_PIC AS HSZ_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE = 43 ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public DataSet GETPICHLBById(string userSysId)
        {
            return Query("SELECT BLACK_PIC AS ISDEAL_BLACK_PIC FROM USER_BLACK_PIC WHERE USER_SYS_ID = :userSysId", P("userSysId", userSysId));
        }

        public DataSet GetRoles(string reporter)
        {
            // Returns one row per SYSTEM_USER_INFO record of that user.
            return Query("SELECT PERMISSION_ID FROM SYSTEM_USER_INFO WHERE USER_SYS_ID = :reporter", P("reporter", reporter));
        }

        public DataSet SearchDeptUser()
        {
            // DISTINCT collapses the many users of one department into a single row. ISSYSINVALID
            // = 0 limits the list to departments with at least one such user.
            return Query("SELECT DISTINCT DEPTID AS DEPT_CODE, DEPTNAME AS DEPT_NAME FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0 ORDER BY DEPTID");
        }

        public DataSet SearchDeptName(string deptCode)
        {
            // CardNoList turns the quoted list into the value bound to :deptIds, which = ANY
            // matches against DEPTID.
            return Query("SELECT DEPTID AS DEPT_CODE, DEPTNAME AS DEPT_NAME FROM DEPARTMENT WHERE DEPTID = ANY(:deptIds) ORDER BY DEPTID", P("deptIds", CardNoList(deptCode)));
        }

        #endregion

        #region 统计

        public DataTable SelectFishChat(string cardNo)
        {
            // A prefix "ALL" turns the rest into a prefix pattern. Example: "ALLME" gives "ME%".
            // Without the prefix, cardNo is used as the LIKE pattern as given, so any % or _ in it
            // act as wildcards. A null cardNo throws before the query.
            string pattern = cardNo.StartsWith("ALL") ? cardNo.Substring(3) + "%" : cardNo;
            // string_agg yields a single row whose COLUMNNAME is null when nothing matches. Empty
            // and null EVENT_CASE_CHILD values are left out, so no empty items appear between
            // commas.
            return Query("SELECT string_agg(EVENT_CASE_CHILD, ',') AS COLUMNNAME FROM MEDICAL_EVENT_CASE WHERE MEDICAL_CARD_NO LIKE :pattern AND EVENT_CASE_CHILD <> ''",
                P("pattern", pattern)).Tables[0];
        }

        public DataTable SelectFishChatCase(string caseId)
        {
            // The list is split with string_to_array and compared as text, so " 12" with a space
            // will not match 12. A null caseId becomes an empty string, giving no rows. The inner
            // join to the parent drops cases that have no parent. The comma-separated COLUMNNAME
            // from SelectFishChat has the form this expects.
            return Query("SELECT P.CASE_ID AS CASE_ID1, P.CASE_NAME AS CASE_NAME1, C.CASE_ID AS CASE_ID2, C.CASE_NAME AS CASE_NAME2"
                + " FROM EVENT_CASE_DICT C JOIN EVENT_CASE_DICT P ON P.CASE_ID = C.PARENT_ID"
                + " WHERE C.CASE_ID::text = ANY(string_to_array(:caseIds, ',')) ORDER BY P.ORDER_NO, C.ORDER_NO", P("caseIds", caseId ?? "")).Tables[0];
        }

        public string SelectEvent(string cardNo)
        {
            object name = GetSingle("SELECT D.TYPE_NAME FROM MEDICAL_ADVERSE_EVENT M JOIN EVENT_TYPE_DICT D ON D.TYPE_ID = M.EVENT_TYPE_PARENT_ID WHERE M.CARD_NO = :cardNo",
                P("cardNo", cardNo));
            // The result is null when the card or its type is not found.
            return name == null ? null : name.ToString();
        }

        public DataTable GetEventChildType(string EventType, string txtYear)
        {
            // The filter is on PageType of EventType, so an unknown code lists the types of
            // PAGE_TYPE 1.
            return Query("SELECT TYPE_ID, TYPE_NAME, PARENT_ID FROM EVENT_TYPE_DICT WHERE FLAG_INVALID = 0 AND CARD_TYPE_ID = :cardType ORDER BY PARENT_ID, ORDER_NO",
                P("cardType", PageType(EventType))).Tables[0];
        }

        public DataTable GetCountForEventType(string items, string EventType, string txtYear, string statisticalDate)
        {
            // The column name is one of two fixed literals, chosen by the flag; any value other
            // than "1" uses REPORT_DATE.
            string dateColumn = statisticalDate == "1" ? "A.EVENT_DATE" : "A.REPORT_DATE";
            // generate_series supplies months 1 to 12, and all card filters sit in the LEFT JOIN's
            // ON clause, so every month appears, with COUNT 0 when empty. items is appended there
            // too and must begin with AND; it narrows cards, never months. lpad makes month 3 into
            // "03". The year is matched as the four-character text from to_char.
            return Query("SELECT lpad(G.MONTH_NO::text, 2, '0') AS MONTH, COUNT(A.CARD_NO) AS COUNT FROM generate_series(1, 12) G (MONTH_NO)"
                + " LEFT JOIN MEDICAL_ADVERSE_EVENT A ON to_char(" + dateColumn + ", 'yyyy') = :year AND EXTRACT(MONTH FROM " + dateColumn + ") = G.MONTH_NO"
                + " AND A.PAGE_TYPE = :pageType AND A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + items
                + " GROUP BY G.MONTH_NO ORDER BY G.MONTH_NO", P("year", txtYear), P("pageType", PageType(EventType))).Tables[0];
        }

        public DataSet GetNumberPatients(string strSql)
        {
            // Patients without OUT_HOS_DATE are counted once per department row. strSql filters W
            // after WHERE 1=1, and departments with no matching patients do not appear.
            return Query("SELECT W.UNIT_DEPT_ID, W.UNIT_DEPT_NAME, COUNT(*) AS PAT_NUM"
                + " FROM (SELECT DEPT_ID AS UNIT_DEPT_ID, DEPT_NAME AS UNIT_DEPT_NAME FROM HIS.PAT_IN_HOSPITAL WHERE OUT_HOS_DATE IS NULL) W"
                + " WHERE 1=1 " + strSql + " GROUP BY W.UNIT_DEPT_ID, W.UNIT_DEPT_NAME");
        }

        public DataSet SearchNurseDeptNameList(string strSql)
        {
            // PAGE_TYPE 2 is the value PageType gives for "NE". Cancelled cards and states 10 and
            // 30 are excluded, as in GetCountForEventType.
            return Query("SELECT A.*, ET.TYPE_NAME AS EVENT_TYPE_NAME FROM MEDICAL_ADVERSE_EVENT A LEFT JOIN EVENT_TYPE_DICT ET ON ET.TYPE_ID = A.EVENT_TYPE_PARENT_ID"
                + " WHERE A.PAGE_TYPE = 2 AND A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + strSql + " ORDER BY A.REPORT_DATE");
        }

        public DataSet SearchNurseYardSoresList(string strWhere)
        {
            // A card is listed only when at least one PRESSURE_SKIN_INJURY_CHILD row carries its
            // number. strWhere follows the EXISTS and must begin with AND.
            return Query("SELECT A.* FROM PRESSURE_SKIN_INJURY A WHERE EXISTS (SELECT 1 FROM PRESSURE_SKIN_INJURY_CHILD C WHERE C.CARD_NO_CHILD = A.CARD_NO) "
                + strWhere + " ORDER BY A.REPORT_DATE");
        }

        public DataSet SearchNurseOuterYardSoresList(string strWhere)
        {
            // Same as SearchNurseYardSoresList, with the existence test on
            // OUT_PRESSURE_SKIN_INJURY_CHILD.
            return Query("SELECT A.* FROM PRESSURE_SKIN_INJURY A WHERE EXISTS (SELECT 1 FROM OUT_PRESSURE_SKIN_INJURY_CHILD C WHERE C.CARD_NO_CHILD = A.CARD_NO) "
                + strWhere + " ORDER BY A.REPORT_DATE");
        }

        #endregion
    }
}
