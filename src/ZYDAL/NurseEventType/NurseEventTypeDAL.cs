/*
 * Reads and writes nursing incident report cards by passing table, sequence and column names to
 * AbstractDAL helpers. Each card type has its own table keyed by CARD_NO and is numbered from its
 * own sequence. A sequence method yields the next number, and an Add method inserts the model,
 * which must already carry CARD_NO because nothing here sets it. Update methods rewrite the row
 * that matches the model's CARD_NO, and Cancel methods mark that row void. List and search methods
 * paste a caller-built condition after WHERE 1=1, lookups by card number bind it as a parameter,
 * and the three ledger methods share the private Ledger helper.
 */
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.NurseEventType
{
    /// <summary>
    /// 护理类报告卡：非计划再次手术、输血反应、跌倒评估（遂宁）、意外伤害、护理不良事件、护理投诉（遂宁）、压力性损伤认定、
    /// 跌倒报告（隆生）、护士针刺伤、非计划性拔管、非计划住院，各一张表一个序列；查询条件中 A 为卡片
    /// </summary>
    public interface INurseEventType
    {
        #region 输血反应报告卡
        /// <summary>
        /// 新卡片的ID（序列 SEQ_TRANSFUSION_REACTION_REPORT 的下一个值）
        /// </summary>
        string GetMaxIdentityKeyTR();
        /// <summary>
        /// Returns true only when Insert reports more than zero rows. CARD_NO is not generated by
        /// this call, so the model needs it set first, for example from GetMaxIdentityKeyTR.
        /// </summary>
        bool AddDataTR(TRANSFUSION_REACTION_REPORT model);
        /// <summary>
        /// The condition is appended as raw SQL after WHERE 1=1. Pass an empty string or text that
        /// starts with AND and names columns through alias A. An empty string returns every row,
        /// cancelled ones included.
        /// </summary>
        DataSet GetListTR(string strWhere);
        /// <summary>
        /// Locates the row by the model's CARD_NO and returns false when no row matched.
        /// </summary>
        bool UpdateDataTransfusionReactionReport(TRANSFUSION_REACTION_REPORT model);

        /// <summary>
        /// 作废卡片（CANCLE_DATA = 1）
        /// </summary>
        bool CancelDataTR(string CardNo);
        /// <summary>
        /// Runs the same query as GetListTR, so the same condition rules apply.
        /// </summary>
        DataSet SearchDataTR(string strWhere);
        #endregion

        #region 非计划再次手术报告卡
        /// <summary>
        /// 新卡片的ID（序列 SEQ_UNPLANNED_REOPERATION_REPORT 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        /// <summary>
        /// Same contract as AddDataTR: true when at least one row was inserted, with CARD_NO
        /// supplied by the caller.
        /// </summary>
        bool AddData(UNPLANNED_REOPERATION_REPORT model);
        DataSet GetList(string strWhere);
        bool UpdateDataUnplannedReoperationReport(UNPLANNED_REOPERATION_REPORT model);
        /// <summary>
        /// Forwards to GetList unchanged.
        /// </summary>
        DataSet SearchData(string strWhere);

        /// <summary>
        /// 作废卡片（CANCLE_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);
        #endregion

        #region 跌倒评估表（遂宁）
        /// <summary>
        /// 新卡片的ID（序列 SEQ_FALL_EVENT_RALRINIA 的下一个值）
        /// </summary>
        string GetMaxCardNoId();
        bool AddFallEventRalriNiaS(FALL_EVENT_RALRINIA model);
        bool UpdateFallEventRalriNiaS(FALL_EVENT_RALRINIA model);
        /// <summary>
        /// Queries FALL_EVENT_RALRINIA only, taking a raw condition fragment on alias A.
        /// </summary>
        DataSet SearchDataNurseEventType(string strWhere);
        /// <summary>
        /// Binds the card number as a parameter, so the value is not spliced into the SQL text.
        /// </summary>
        DataSet GetFallEventByCardNo(string cardNo);
        /// <summary>
        /// Names no flag column, unlike the transfusion, reoperation, injury and nursing-error
        /// cancels; CancelCards decides which column it marks.
        /// </summary>
        bool CancelDataFallEventRalriNia(string CardNo);
        #endregion

        #region 病人意外伤害报告卡
        /// <summary>
        /// 新卡片的ID（序列 SEQ_ACCIDENTAL_INJURY_REPORT 的下一个值）
        /// </summary>
        string GetMaxAccidentalInjuryKey();
        bool AddAccidentalInjuryReport(ACCIDENTAL_INJURY_REPORT model);

        /// <summary>
        /// 查询卡片（条件中的列可不带别名）
        /// </summary>
        DataSet SearchDataSn(string strWhere);
        /// <summary>
        /// SearchDataSn forwards here, so both take the same condition fragment on alias A.
        /// </summary>
        DataSet GetAccidentalInjuryReportList(string strWhere);
        bool UpdateAccidentalInjuryReportByCardNo(ACCIDENTAL_INJURY_REPORT model);

        /// <summary>
        /// 作废卡片（CANCLE_DATA = 1）
        /// </summary>
        bool CancelAccidentalData(string CardNo);
        #endregion

        #region 护理不良事件报告卡
        /// <summary>
        /// 新卡片的ID（序列 SEQ_NURSING_ERROR_REPORT 的下一个值）
        /// </summary>
        string GetMaxNursingErrorReportKey();
        bool AddNursingErrorReport(NURSING_ERROR_REPORT model);
        DataSet SearchNursingErrorList(string strWhere);
        /// <summary>
        /// Takes a condition fragment, not a bare card number; SearchNursingErrorList forwards to
        /// it unchanged.
        /// </summary>
        DataSet GetNursingErrorReportByCardNo(string strWhere);
        bool UpdateNursingErrorReportByCardNo(NURSING_ERROR_REPORT model);

        /// <summary>
        /// 作废卡片（CANCLE_DATA = '1'）
        /// </summary>
        bool CancelNursingErrorData(string CardNo);
        #endregion

        #region 护理投诉单（遂宁）
        /// <summary>
        /// 新卡片的ID（序列 SEQ_COMPLAINT_NURSE_RALRINIA 的下一个值）
        /// </summary>
        string GetMaxCardNoIdRalriNia();
        bool AddNursingComplaintS(COMPLAINT_NURSE_RALRINIA model);
        bool UpdateNursingComplaint(COMPLAINT_NURSE_RALRINIA model);
        DataSet SearchDataNursingComplaint(string strWhere);
        DataSet GetNursingComPlaintByCardNo(string strWhere);
        /// <summary>
        /// Uses the CancelCards form that names no flag column.
        /// </summary>
        bool CancelDataNursingComplaiint(string CardNo);
        #endregion

        #region 压力性损伤危险因素评估
        /// <summary>
        /// 新卡片的ID（序列 SEQ_PRESSURE_IDENTIFICATION 的下一个值）
        /// </summary>
        string GetMaxCardNoIdentification();
        bool AddIdentification(PRESSURE_IDENTIFICATION model);
        bool UpdateIdentification(PRESSURE_IDENTIFICATION model);
        DataSet SearchPressureIdentification(string strWhere);
        bool CancelDataPressureIdentification(string CardNo);
        /// <summary>
        /// Takes a condition fragment on alias A, not a bare card number;
        /// SearchPressureIdentification forwards here.
        /// </summary>
        DataSet GetPressureIdentificationByCardNo(string strWhere);

        /// <summary>
        /// 压力性损伤台账：未作废的认定记录；pressureMethoS 为逗号分隔的护理方法（NURSINGMETHOD），为空时不限
        /// </summary>
        DataTable GetPressureData(string strWhere, string selectType, string pressureMethoS);
        #endregion

        #region 跌倒报告（隆生）
        /// <summary>
        /// 新卡片的ID（序列 SEQ_FALL_EVENT_LS 的下一个值）
        /// </summary>
        string GetMaxCardLs();
        bool AddFallEventLsData(FALL_EVENT_LS model);
        bool UpdateFallEventLsData(FALL_EVENT_LS model);
        /// <summary>
        /// Parameterized lookup on CARD_NO; rows are returned whatever their cancellation state.
        /// </summary>
        DataSet GetFallEventLsDataByCardNo(string cardNo);

        /// <summary>
        /// 跌倒台账：FallEventLsd 为逗号分隔的受伤程度（FALL_EVENT_INJURYDGREE），为空时不限
        /// </summary>
        DataTable GetFallEventLs(string strWhere, string selectType, string FallEventLsd);
        #endregion

        #region 护士针刺伤报告
        /// <summary>
        /// 新卡片的ID（序列 SEQ_NURSE_SHARP_REPORT 的下一个值）
        /// </summary>
        string GetMaxCardNoIdNurseSharpReport();
        bool AddNurseSharpReport(NURSE_SHARP_REPORT model);
        DataSet GetNurseSharpReportCardNoList(string strWhere);
        bool UpdateNurseSharpReportCardNo(NURSE_SHARP_REPORT model);
        /// <summary>
        /// Despite the parameter name, strSql is only a condition fragment appended after WHERE
        /// 1=1.
        /// </summary>
        DataSet SearchDataNurseSharpReportList(string strSql);
        /// <summary>
        /// Uses the CancelCards form that names no flag column.
        /// </summary>
        bool CancelNurseSharpReportData(string CardNo);
        #endregion

        /// <summary>
        /// 导管台账：未作废的导管滑脱卡片（CATHETER_SLIPPAGE）；SlipNames 为逗号分隔的导管名称（SLIP_NAME），为空时不限
        /// </summary>
        DataTable GetCatherterSlipLs(string strWhere, string selectType, string SlipNames);

        #region 非计划性拔管
        /// <summary>
        /// 新卡片的ID（序列 SEQ_UPLAN_EXTUBATION 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        bool AddExtubationData(UPLAN_EXTUBATION model);
        bool UpdateExtubation(UPLAN_EXTUBATION model);
        /// <summary>
        /// Parameterized lookup on CARD_NO with no alias on the table.
        /// </summary>
        DataSet GetExtubation(string cardNo);
        #endregion

        #region 非计划住院事件报告卡
        /// <summary>
        /// 新卡片的ID（序列 SEQ_UNPLANNED_HOSPITAL_REPORT 的下一个值）
        /// </summary>
        string GetMaxUnplannedHospitalCardNoId();
        bool AddUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model);
        DataSet GetUnplannedHospitalByCardNo(string cardNo);
        /// <summary>
        /// Matches on the model's CARD_NO; false when nothing was updated.
        /// </summary>
        bool UpdateUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model);
        #endregion
    }

    /// <summary>
    /// Declares no fields; every public method is a single call into an AbstractDAL helper or into
    /// Ledger, so a change of table or column name is confined to one line.
    /// </summary>
    public class NurseEventTypeDAL : AbstractDAL, INurseEventType
    {
        #region 输血反应报告卡
        public string GetMaxIdentityKeyTR()
        {
            // Each call consumes a sequence value whether or not a card is later added with it, so
            // card numbers can have gaps.
            return NextVal("SEQ_TRANSFUSION_REACTION_REPORT").ToString();
        }

        public bool AddDataTR(TRANSFUSION_REACTION_REPORT model)
        {
            // Compares the affected-row count with zero instead of one, so any positive count
            // counts as success.
            return Insert("TRANSFUSION_REACTION_REPORT", model) > 0;
        }

        public DataSet GetListTR(string strWhere)
        {
            // The constant 1=1 lets an empty condition and an AND-prefixed condition both form
            // valid SQL.
            return Query("SELECT A.* FROM TRANSFUSION_REACTION_REPORT A WHERE 1=1 " + strWhere);
        }

        public bool UpdateDataTransfusionReactionReport(TRANSFUSION_REACTION_REPORT model)
        {
            return Update("TRANSFUSION_REACTION_REPORT", model, "CARD_NO") > 0;
        }

        public bool CancelDataTR(string CardNo)
        {
            // Names CANCLE_DATA as the flag column, unlike the ledger filters, which test
            // CANCEL_DATA.
            return CancelCards("TRANSFUSION_REACTION_REPORT", "CARD_NO", CardNo, "CANCLE_DATA");
        }

        public DataSet SearchDataTR(string strWhere)
        {
            // Pure delegation, so the search and list paths always return identical results.
            return GetListTR(strWhere);
        }
        #endregion

        #region 非计划再次手术报告卡
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_UNPLANNED_REOPERATION_REPORT").ToString();
        }

        public bool AddData(UNPLANNED_REOPERATION_REPORT model)
        {
            return Insert("UNPLANNED_REOPERATION_REPORT", model) > 0;
        }

        public DataSet GetList(string strWhere)
        {
            return Query("SELECT A.* FROM UNPLANNED_REOPERATION_REPORT A WHERE 1=1 " + strWhere);
        }

        public bool UpdateDataUnplannedReoperationReport(UNPLANNED_REOPERATION_REPORT model)
        {
            return Update("UNPLANNED_REOPERATION_REPORT", model, "CARD_NO") > 0;
        }

        public DataSet SearchData(string strWhere)
        {
            return GetList(strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("UNPLANNED_REOPERATION_REPORT", "CARD_NO", CardNo, "CANCLE_DATA");
        }
        #endregion

        #region 跌倒评估表（遂宁）
        public string GetMaxCardNoId()
        {
            return NextVal("SEQ_FALL_EVENT_RALRINIA").ToString();
        }

        public bool AddFallEventRalriNiaS(FALL_EVENT_RALRINIA model)
        {
            return Insert("FALL_EVENT_RALRINIA", model) > 0;
        }

        public bool UpdateFallEventRalriNiaS(FALL_EVENT_RALRINIA model)
        {
            return Update("FALL_EVENT_RALRINIA", model, "CARD_NO") > 0;
        }

        public DataSet SearchDataNurseEventType(string strWhere)
        {
            return Query("SELECT A.* FROM FALL_EVENT_RALRINIA A WHERE 1=1 " + strWhere);
        }

        public DataSet GetFallEventByCardNo(string cardNo)
        {
            // The bind name cardNo must match the name given to P.
            return Query("SELECT * FROM FALL_EVENT_RALRINIA WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public bool CancelDataFallEventRalriNia(string CardNo)
        {
            // Omits the flag-column argument that the transfusion and reoperation cancels pass.
            return CancelCards("FALL_EVENT_RALRINIA", "CARD_NO", CardNo);
        }
        #endregion

        #region 病人意外伤害报告卡
        public string GetMaxAccidentalInjuryKey()
        {
            return NextVal("SEQ_ACCIDENTAL_INJURY_REPORT").ToString();
        }

        public bool AddAccidentalInjuryReport(ACCIDENTAL_INJURY_REPORT model)
        {
            return Insert("ACCIDENTAL_INJURY_REPORT", model) > 0;
        }

        public DataSet SearchDataSn(string strWhere)
        {
            // Delegates to the list query, so conditions must be valid against alias A.
            return GetAccidentalInjuryReportList(strWhere);
        }

        public DataSet GetAccidentalInjuryReportList(string strWhere)
        {
            return Query("SELECT A.* FROM ACCIDENTAL_INJURY_REPORT A WHERE 1=1 " + strWhere);
        }

        public bool UpdateAccidentalInjuryReportByCardNo(ACCIDENTAL_INJURY_REPORT model)
        {
            return Update("ACCIDENTAL_INJURY_REPORT", model, "CARD_NO") > 0;
        }

        public bool CancelAccidentalData(string CardNo)
        {
            return CancelCards("ACCIDENTAL_INJURY_REPORT", "CARD_NO", CardNo, "CANCLE_DATA");
        }
        #endregion

        #region 护理不良事件报告卡
        public string GetMaxNursingErrorReportKey()
        {
            return NextVal("SEQ_NURSING_ERROR_REPORT").ToString();
        }

        public bool AddNursingErrorReport(NURSING_ERROR_REPORT model)
        {
            return Insert("NURSING_ERROR_REPORT", model) > 0;
        }

        public DataSet SearchNursingErrorList(string strWhere)
        {
            // Delegates without change, so any filtering comes entirely from the caller's
            // fragment.
            return GetNursingErrorReportByCardNo(strWhere);
        }

        public DataSet GetNursingErrorReportByCardNo(string strWhere)
        {
            return Query("SELECT A.* FROM NURSING_ERROR_REPORT A WHERE 1=1 " + strWhere);
        }

        public bool UpdateNursingErrorReportByCardNo(NURSING_ERROR_REPORT model)
        {
            return Update("NURSING_ERROR_REPORT", model, "CARD_NO") > 0;
        }

        public bool CancelNursingErrorData(string CardNo)
        {
            return CancelCards("NURSING_ERROR_REPORT", "CARD_NO", CardNo, "CANCLE_DATA");
        }
        #endregion

        #region 护理投诉单（遂宁）
        public string GetMaxCardNoIdRalriNia()
        {
            return NextVal("SEQ_COMPLAINT_NURSE_RALRINIA").ToString();
        }

        public bool AddNursingComplaintS(COMPLAINT_NURSE_RALRINIA model)
        {
            return Insert("COMPLAINT_NURSE_RALRINIA", model) > 0;
        }

        public bool UpdateNursingComplaint(COMPLAINT_NURSE_RALRINIA model)
        {
            return Update("COMPLAINT_NURSE_RALRINIA", model, "CARD_NO") > 0;
        }

        public DataSet SearchDataNursingComplaint(string strWhere)
        {
            return GetNursingComPlaintByCardNo(strWhere);
        }

        public DataSet GetNursingComPlaintByCardNo(string strWhere)
        {
            return Query("SELECT A.* FROM COMPLAINT_NURSE_RALRINIA A WHERE 1=1 " + strWhere);
        }

        public bool CancelDataNursingComplaiint(string CardNo)
        {
            // Three-argument CancelCards, like the fall assessment and sharp-injury cards.
            return CancelCards("COMPLAINT_NURSE_RALRINIA", "CARD_NO", CardNo);
        }
        #endregion

        #region 压力性损伤危险因素评估
        public string GetMaxCardNoIdentification()
        {
            return NextVal("SEQ_PRESSURE_IDENTIFICATION").ToString();
        }

        public bool AddIdentification(PRESSURE_IDENTIFICATION model)
        {
            return Insert("PRESSURE_IDENTIFICATION", model) > 0;
        }

        public bool UpdateIdentification(PRESSURE_IDENTIFICATION model)
        {
            return Update("PRESSURE_IDENTIFICATION", model, "CARD_NO") > 0;
        }

        public DataSet SearchPressureIdentification(string strWhere)
        {
            return GetPressureIdentificationByCardNo(strWhere);
        }

        public bool CancelDataPressureIdentification(string CardNo)
        {
            return CancelCards("PRESSURE_IDENTIFICATION", "CARD_NO", CardNo);
        }

        public DataSet GetPressureIdentificationByCardNo(string strWhere)
        {
            return Query("SELECT A.* FROM PRESSURE_IDENTIFICATION A WHERE 1=1 " + strWhere);
        }

        public DataTable GetPressureData(string strWhere, string selectType, string pressureMethoS)
        {
            // Excludes cancelled cards through T.CANCEL_DATA = 0. The card-side date column is
            // T.REPORT_DATA, the department column is T.DEPT_NAME, and ledger items are matched
            // against T.NURSINGMETHOD.
            return Ledger("PRESSURE_IDENTIFICATION", " AND T.CANCEL_DATA = 0", strWhere, selectType, "T.REPORT_DATA", "T.DEPT_NAME", "T.NURSINGMETHOD", pressureMethoS);
        }
        #endregion

        #region 跌倒报告（隆生）
        public string GetMaxCardLs()
        {
            return NextVal("SEQ_FALL_EVENT_LS").ToString();
        }

        public bool AddFallEventLsData(FALL_EVENT_LS model)
        {
            return Insert("FALL_EVENT_LS", model) > 0;
        }

        public bool UpdateFallEventLsData(FALL_EVENT_LS model)
        {
            return Update("FALL_EVENT_LS", model, "CARD_NO") > 0;
        }

        public DataSet GetFallEventLsDataByCardNo(string cardNo)
        {
            return Query("SELECT * FROM FALL_EVENT_LS WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public DataTable GetFallEventLs(string strWhere, string selectType, string FallEventLsd)
        {
            // Passes an empty cancel clause, so the ledger does not restrict by cancellation
            // state. Items are matched against T.FALL_EVENT_INJURYDGREE.
            return Ledger("FALL_EVENT_LS", "", strWhere, selectType, "T.REPORT_DATE", "T.DEPT_NAME", "T.FALL_EVENT_INJURYDGREE", FallEventLsd);
        }
        #endregion

        #region 护士针刺伤报告
        public string GetMaxCardNoIdNurseSharpReport()
        {
            return NextVal("SEQ_NURSE_SHARP_REPORT").ToString();
        }

        public bool AddNurseSharpReport(NURSE_SHARP_REPORT model)
        {
            return Insert("NURSE_SHARP_REPORT", model) > 0;
        }

        public DataSet GetNurseSharpReportCardNoList(string strWhere)
        {
            return Query("SELECT A.* FROM NURSE_SHARP_REPORT A WHERE 1=1 " + strWhere);
        }

        public bool UpdateNurseSharpReportCardNo(NURSE_SHARP_REPORT model)
        {
            return Update("NURSE_SHARP_REPORT", model, "CARD_NO") > 0;
        }

        public DataSet SearchDataNurseSharpReportList(string strSql)
        {
            return GetNurseSharpReportCardNoList(strSql);
        }

        public bool CancelNurseSharpReportData(string CardNo)
        {
            return CancelCards("NURSE_SHARP_REPORT", "CARD_NO", CardNo);
        }
        #endregion

        public DataTable GetCatherterSlipLs(string strWhere, string selectType, string SlipNames)
        {
            // The card-side department column is T.REPORT_DEPT_NAME, where the other two ledgers
            // use T.DEPT_NAME; items are matched against T.SLIP_NAME.
            return Ledger("CATHETER_SLIPPAGE", " AND T.CANCEL_DATA = 0", strWhere, selectType, "T.REPORT_DATE", "T.REPORT_DEPT_NAME", "T.SLIP_NAME", SlipNames);
        }

        #region 非计划性拔管
        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_UPLAN_EXTUBATION").ToString();
        }

        public bool AddExtubationData(UPLAN_EXTUBATION model)
        {
            return Insert("UPLAN_EXTUBATION", model) > 0;
        }

        public bool UpdateExtubation(UPLAN_EXTUBATION model)
        {
            return Update("UPLAN_EXTUBATION", model, "CARD_NO") > 0;
        }

        public DataSet GetExtubation(string cardNo)
        {
            // Binds the card number and returns all columns of matching UPLAN_EXTUBATION rows.
            return Query("SELECT * FROM UPLAN_EXTUBATION WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }
        #endregion

        #region 非计划住院事件报告卡
        public string GetMaxUnplannedHospitalCardNoId()
        {
            return NextVal("SEQ_UNPLANNED_HOSPITAL_REPORT").ToString();
        }

        public bool AddUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model)
        {
            return Insert("UNPLANNED_HOSPITAL_REPORT", model) > 0;
        }

        public DataSet GetUnplannedHospitalByCardNo(string cardNo)
        {
            // Same parameterized card-number lookup as the other single-card reads.
            return Query("SELECT * FROM UNPLANNED_HOSPITAL_REPORT WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public bool UpdateUnplannedHospital(UNPLANNED_HOSPITAL_REPORT model)
        {
            // Matches on the model's CARD_NO; false when nothing was updated.
            return Update("UNPLANNED_HOSPITAL_REPORT", model, "CARD_NO") > 0;
        }
        #endregion

        /// <summary>
        /// 台账：表 T 的记录，条件中的 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0 时换为卡片的日期、科室，
        /// 否则为流程记录的处理日期、责任科室；items 为逗号分隔的 itemColumn 的值，为空时不限
        /// </summary>
        private DataTable Ledger(string table, string cancel, string strWhere, string selectType, string dateColumn, string deptColumn, string itemColumn, string items)
        {
            // Example: " AND REPLACE_REPORT_DATE_NAME >= '2020-01-01'" with selectType "0" and
            // dateColumn T.REPORT_DATE becomes " AND T.REPORT_DATE >= '2020-01-01'". With any
            // other selectType, null included, the placeholder becomes L.PROCESSE_DATE instead.
            // The department placeholder switches between deptColumn and L.DUTY_DEPTMENT the same
            // way. A null strWhere throws here.
            string where = strWhere.Replace("REPLACE_REPORT_DATE_NAME", selectType == "0" ? dateColumn : "L.PROCESSE_DATE")
                .Replace("REPLACE_REPORT_DEPT_NAME", selectType == "0" ? deptColumn : "L.DUTY_DEPTMENT");
            // With items "A,B" the clause itemColumn = ANY(:items) is added, and the bound array
            // holds "A" and "B", so either value matches exactly. Null or empty items add no
            // clause.
            if (!string.IsNullOrEmpty(items))
            {
                where += " AND " + itemColumn + " = ANY(:items)";
            }
            // The L columns come from the join text that ProcessLogJoin.L builds on T.CARD_NO.
            // cancel follows 1=1 directly, so it must be empty or start with a space and AND.
            // Sorting always uses dateColumn, even when the filter used the process date. The
            // items parameter is bound on every call, as a one-element array holding an empty
            // string when items is empty, though the SQL references it only when the clause was
            // added. Only the first result table is returned.
            return Query("SELECT T.* FROM " + table + " T" + ProcessLogJoin.L("T.CARD_NO") + " WHERE 1=1" + cancel + " " + where + " ORDER BY " + dateColumn + " DESC",
                P("items", (items ?? "").Split(','))).Tables[0];
        }
    }
}
