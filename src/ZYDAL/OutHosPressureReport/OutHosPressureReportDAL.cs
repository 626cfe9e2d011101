/*
 * Data access for OUT_HOS_PRESSURE_REPORT cards. It covers card numbering from a sequence, insert
 * and CARD_NO-keyed update through Insert and Update, searches with caller-written conditions,
 * single-card reads, cancellation, state changes and an audit write. It also lists the HIS
 * departments that currently have inpatients.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.OutHosPressureReport
{
    /// <summary>
    /// 院外带入压力性损伤报告卡（OUT_HOS_PRESSURE_REPORT）：EXAMINE_VERIFY 审核结果及审核人、科室、时间、不通过原因
    /// </summary>
    public interface IOutHosPressureReport
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_OUT_HOS_PRESSURE_REPORT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        bool Add(Model.OUT_HOS_PRESSURE_REPORT model);

        /// <summary>
        /// 查询卡片（不含作废的）：条件中 A 为卡片
        /// </summary>
        DataSet GetCardData(string strWhere);
        DataSet GetCardDataByCardId(string CARD_NO);

        /// <summary>
        /// 打印用，与 GetCardDataByCardId(CARD_NO) 相同
        /// </summary>
        DataSet GetCardDataByCardId(string CARD_NO, string printType);

        /// <summary>
        /// 按卡号修改，模型中有值的列写入
        /// </summary>
        bool Update(Model.OUT_HOS_PRESSURE_REPORT model);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）；CARD_NO 为一个卡号或 'a','b' 形式的多个卡号
        /// </summary>
        bool CancelData(string CARD_NO);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 或 0 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);

        /// <summary>
        /// 审核卡号为 cardId 的卡片：记下审核结果、不通过原因、审核人、审核科室、审核时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        bool AuditeOutHosPressureReport(string cardId, string ExamineAndVerify, string NotPassReason, string loginUserSysId, string loginUserName, string loginUserDeptName, string ExamineVerifyTime);

        /// <summary>
        /// 有在院病人（HIS 住院记录未出院、住院号不为空）的科室
        /// </summary>
        DataSet GetAllInHospitalDeptMentForNurse();

        /// <summary>
        /// 患者的历次卡片（含作废的），条件直接接在卡片表的 WHERE 之后
        /// </summary>
        DataSet IntegratedQuery(string strSqlT);
    }

    public class OutHosPressureReportDAL : AbstractDAL, IOutHosPressureReport
    {
        public string GetMaxAndCardNo()
        {
            // Each call consumes a sequence value, so a card that is never saved leaves a gap.
            return NextVal("SEQ_OUT_HOS_PRESSURE_REPORT").ToString();
        }

        public bool Add(Model.OUT_HOS_PRESSURE_REPORT model)
        {
            // True only when a row was inserted.
            return Insert("OUT_HOS_PRESSURE_REPORT", model) > 0;
        }

        public DataSet GetCardData(string strWhere)
        {
            // CANCEL_DATA is compared with the text '0'. strWhere follows that filter, so it is
            // either empty or starts with AND. The newest reports come first.
            return Query("SELECT A.* FROM OUT_HOS_PRESSURE_REPORT A WHERE A.CANCEL_DATA = '0' " + strWhere + " ORDER BY A.REPORT_DATE DESC");
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            // Reads by card number without a cancellation filter, so a cancelled card is still
            // returned.
            return Query("SELECT * FROM OUT_HOS_PRESSURE_REPORT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetCardDataByCardId(string CARD_NO, string printType)
        {
            return GetCardDataByCardId(CARD_NO);
        }

        public bool Update(Model.OUT_HOS_PRESSURE_REPORT model)
        {
            // False when no row matched the model's CARD_NO.
            return Update("OUT_HOS_PRESSURE_REPORT", model, "CARD_NO") > 0;
        }

        public bool CancelData(string CARD_NO)
        {
            return CancelCards("OUT_HOS_PRESSURE_REPORT", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("OUT_HOS_PRESSURE_REPORT", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }

        public bool AuditeOutHosPressureReport(string cardId, string ExamineAndVerify, string NotPassReason, string loginUserSysId, string loginUserName, string loginUserDeptName, string ExamineVerifyTime)
        {
            // All values are bound as parameters. NULLIF turns an empty time string into NULL
            // before the cast, so a blank time stores NULL instead of failing; any other text must
            // parse as a timestamp. Returns false when no card has the number cardId.
            return ExecuteSql("UPDATE OUT_HOS_PRESSURE_REPORT SET EXAMINE_VERIFY = :verify, NOT_PASS_REASON = :reason, EXAMINE_VERIFY_USER_SYS_ID = :userSysId,"
                + " EXAMINE_VERIFY_MAN = :userName, EXAMINE_VERIFY_DEPT = :deptName, EXAMINE_VERIFY_TIME = CAST(NULLIF(:time, '') AS timestamp) WHERE CARD_NO = :cardNo",
                P("verify", ExamineAndVerify), P("reason", NotPassReason), P("userSysId", loginUserSysId), P("userName", loginUserName), P("deptName", loginUserDeptName),
                P("time", ExamineVerifyTime), P("cardNo", cardId)) > 0;
        }

        public DataSet GetAllInHospitalDeptMentForNurse()
        {
            // DISTINCT lists a department once however many inpatients it has. A null OUT_HOS_DATE
            // marks a patient not yet discharged, and rows without an admission number or a
            // department are skipped.
            return Query("SELECT DISTINCT DEPT_ID, DEPT_NAME FROM HIS.PAT_IN_HOSPITAL WHERE OUT_HOS_DATE IS NULL AND PAT_IN_HOS_CODE IS NOT NULL AND DEPT_ID IS NOT NULL ORDER BY DEPT_ID");
        }

        public DataSet IntegratedQuery(string strSqlT)
        {
            // WHERE 1=1 lets strSqlT be empty or start with AND. Unlike GetCardData there is no
            // CANCEL_DATA filter, so cancelled cards are listed too, newest first.
            return Query("SELECT * FROM OUT_HOS_PRESSURE_REPORT WHERE 1=1 " + strSqlT + " ORDER BY REPORT_DATE DESC");
        }
    }
}
