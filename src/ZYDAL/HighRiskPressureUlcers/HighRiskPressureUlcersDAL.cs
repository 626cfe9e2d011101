/*
 * Reads and writes two kinds of report card, high-risk pressure ulcer cards and medical-device
 * pressure injury cards, each keyed by CARD_NO, plus one department lookup. Each method is a
 * single call into AbstractDAL helpers: new IDs come from a table-specific sequence, inserts and
 * updates take a model object, and list queries append a caller-built WHERE fragment. Cancelling
 * sets a flag and leaves the row in place. For pressure ulcer cards only, Add and Update run a
 * second statement after a successful write, so an empty review signature is stored as NULL.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.HighRiskPressureUlcers
{
    /// <summary>
    /// 高风险压疮登记卡（HIGH_RISK_PRESSURE_ULCERS）与医疗器械相关性压力性损伤报告卡（MEDICAL_DEVICE_INJURY）
    /// </summary>
    public interface IHighRiskPressureUlcers
    {
        /// <summary>
        /// 新登记卡的ID（序列 SEQ_HIGH_RISK_PRESSURE_ULCERS 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();

        /// <summary>
        /// 添加登记卡；审核签名 REVIEW_SIGNATURSE 为空串时记为空（按未审核查询）
        /// </summary>
        bool Add(Model.HIGH_RISK_PRESSURE_ULCERS model);

        /// <summary>
        /// 查询登记卡（不含作废的）：条件中上报科室 REPORT_DEPT_ID 即患者科室 PAT_DEPT_ID
        /// </summary>
        DataSet GetCardData(string strWhere);
        /// <summary>
        /// Returns the card with this number even if it has been cancelled, because no CANCEL_DATA
        /// test is applied.
        /// </summary>
        DataSet GetCardDataByCardId(string CARD_NO);

        /// <summary>
        /// 按卡号修改登记卡，模型中有值的列写入
        /// </summary>
        bool Update(Model.HIGH_RISK_PRESSURE_ULCERS model);

        /// <summary>
        /// 作废登记卡（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CARD_NO);
        /// <summary>
        /// Sets REPORT_CARD_STATE for one card without checking its current state.
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal cardState);

        /// <summary>
        /// 新器械损伤卡的ID（序列 SEQ_MEDICAL_DEVICE_INJURY 的下一个值）
        /// </summary>
        string GetMaxAndCardNoMDI();
        /// <summary>
        /// True when the insert reports at least one row. Unlike Add, no review-signature cleanup
        /// follows.
        /// </summary>
        bool AddMedicalDeviceInjurys(Model.MEDICAL_DEVICE_INJURY model);

        /// <summary>
        /// 按卡号修改器械损伤卡，模型中有值的列写入
        /// </summary>
        bool Update(Model.MEDICAL_DEVICE_INJURY model);
        DataSet GetReportCardDataByCardNoMDI(string cardNo);

        /// <summary>
        /// 查询器械损伤卡（不含作废的）
        /// </summary>
        DataSet GetCardDataMDI(string strWhere);

        /// <summary>
        /// 作废器械损伤卡（CANCEL_DATA = 1）
        /// </summary>
        bool CancelEventDataMDI(string str_cardNo);

        /// <summary>
        /// 科室及其分类（DEPT_CLASS_ID：1门诊 2住院 3药剂 4职能）
        /// </summary>
        DataSet SearchDeptClassId(string deptId);
    }

    public class HighRiskPressureUlcersDAL : AbstractDAL, IHighRiskPressureUlcers
    {
        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_HIGH_RISK_PRESSURE_ULCERS").ToString();
        }

        public bool Add(Model.HIGH_RISK_PRESSURE_ULCERS model)
        {
            // The && short-circuits: if the insert reports no rows, the cleanup is skipped and
            // false is returned. EmptyReviewToNull always returns true, so the result depends only
            // on the insert.
            return Insert("HIGH_RISK_PRESSURE_ULCERS", model) > 0 && EmptyReviewToNull(model.CARD_NO);
        }

        /// <summary>
        /// 审核签名为空串时置为空（Oracle 中空串即空）
        /// </summary>
        private bool EmptyReviewToNull(string cardNo)
        {
            ExecuteSql("UPDATE HIGH_RISK_PRESSURE_ULCERS SET REVIEW_SIGNATURSE = NULL WHERE CARD_NO = :cardNo AND REVIEW_SIGNATURSE = ''", P("cardNo", cardNo));
            // The number of rows changed is ignored, so a card whose signature was already filled
            // in still counts as success.
            return true;
        }

        public DataSet GetCardData(string strWhere)
        {
            // strWhere comes right after WHERE 1=1, so it must be empty or begin with AND. It
            // filters the derived table T, which is why it can use the REPORT_DEPT_ID alias.
            // Cancelled cards are removed inside T before the caller's filter applies, and the
            // newest ACCEPT_DATE comes first.
            return Query("SELECT * FROM (SELECT A.*, A.PAT_DEPT_ID AS REPORT_DEPT_ID FROM HIGH_RISK_PRESSURE_ULCERS A WHERE A.CANCEL_DATA = 0) T WHERE 1=1 " + strWhere + " ORDER BY ACCEPT_DATE DESC");
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            return Query("SELECT * FROM HIGH_RISK_PRESSURE_ULCERS WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public bool Update(Model.HIGH_RISK_PRESSURE_ULCERS model)
        {
            // Same short-circuit as Add: a model whose CARD_NO matches no row returns false, and
            // the cleanup does not run.
            return Update("HIGH_RISK_PRESSURE_ULCERS", model, "CARD_NO") > 0 && EmptyReviewToNull(model.CARD_NO);
        }

        public bool CancelData(string CARD_NO)
        {
            return CancelCards("HIGH_RISK_PRESSURE_ULCERS", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal cardState)
        {
            // Passes null for the expected old state, where HospitaInfectionDAL passes the
            // caller's value.
            return SetCardState("HIGH_RISK_PRESSURE_ULCERS", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, null, cardState, "");
        }

        public string GetMaxAndCardNoMDI()
        {
            return NextVal("SEQ_MEDICAL_DEVICE_INJURY").ToString();
        }

        public bool AddMedicalDeviceInjurys(Model.MEDICAL_DEVICE_INJURY model)
        {
            return Insert("MEDICAL_DEVICE_INJURY", model) > 0;
        }

        public bool Update(Model.MEDICAL_DEVICE_INJURY model)
        {
            return Update("MEDICAL_DEVICE_INJURY", model, "CARD_NO") > 0;
        }

        public DataSet GetReportCardDataByCardNoMDI(string cardNo)
        {
            return Query("SELECT * FROM MEDICAL_DEVICE_INJURY WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public DataSet GetCardDataMDI(string strWhere)
        {
            // strWhere comes right after CANCEL_DATA = 0, so it must be empty or begin with AND.
            // Rows come back newest REPORT_DATE first.
            return Query("SELECT * FROM MEDICAL_DEVICE_INJURY WHERE CANCEL_DATA = 0 " + strWhere + " ORDER BY REPORT_DATE DESC");
        }

        public bool CancelEventDataMDI(string str_cardNo)
        {
            return CancelCards("MEDICAL_DEVICE_INJURY", "CARD_NO", str_cardNo);
        }

        public DataSet SearchDeptClassId(string deptId)
        {
            // Matches on DEPTID only, so an unknown ID gives no rows.
            return Query("SELECT DEPTID, DEPTNAME, DEPT_CLASS_ID FROM DEPARTMENT WHERE DEPTID = :deptId", P("deptId", deptId));
        }
    }
}
