/*
 * Keeps blood-transfusion reaction report cards in ADVERSE_TRANSFUSION_REACTER, with the card
 * state in REPORT_CARD_STATE and cancellation in CANCEL_DATA. Single-card reads, both print paths
 * and InFectionDetailData all route to one SELECT of the whole row, keyed by a named parameter.
 * List and statistic queries append the caller's condition text to fixed SQL joined to the process
 * log through ProcessLogJoin. Writes go through the base Insert, Update, CancelCards and
 * SetCardState helpers.
 */
using System;
using System.Data;
using ZYHISDAL;

namespace ZYDAL.AdverseTransfusionReacte
{
    /// <summary>
    /// 输血（不良）反应报告卡 ADVERSE_TRANSFUSION_REACTER
    /// </summary>
    public interface IAdverseTransfusionReacte
    {
        bool Add(Model.ADVERSE_TRANSFUSION_REACTER model);

        /// <summary>
        /// 下一个卡片ID（序列 SEQ_ADVERSE_TRANSFUSION_REACTER）
        /// </summary>
        string GetMaxAndCardNo();

        /// <summary>
        /// 卡片列表（未作废）：条件中 A 为卡片，L、W、X 为流程记录（见 ProcessLogJoin）；OverTimeDeal 见 ProcessLogJoin.OverTime
        /// </summary>
        DataSet GetCardData(string strWhere, string OverTimeDeal);
        /// <summary>
        /// Returns the full card row for a card number; an unknown number gives an empty table.
        /// </summary>
        DataSet GetCardDataByCardId(string CARD_NO);
        DataSet GetCardDataByCardId(string CARD_NO, string printType);
        /// <summary>
        /// Writes the model's columns onto the row with the same CARD_NO.
        /// </summary>
        bool Update(Model.ADVERSE_TRANSFUSION_REACTER model);

        /// <summary>
        /// 卡片存在且未作废
        /// </summary>
        bool select(string CARD_NO);

        /// <summary>
        /// 作废：CARD_NO 为一个卡号或 'A','B' 形式的卡号列表
        /// </summary>
        bool CancelData(string CARD_NO);

        /// <summary>
        /// cardOldState 为空或0时不看原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);
        DataSet InFectionDetailData(string card_no);

        /// <summary>
        /// 按上报科室统计（NUM）
        /// </summary>
        DataSet LoadingTransfusionData(string strWhere);

        /// <summary>
        /// 按反应情况统计（NUM）
        /// </summary>
        DataSet LoadingTransfusionChildData(string strWhere);

        /// <summary>
        /// 保存专家讨论记录
        /// </summary>
        bool UpdateData(Model.ADVERSE_TRANSFUSION_REACTER model);
        DataSet GetCardDataByCardIdTL(string cardId);
        DataSet PrintTL(string cardNo);
    }

    public class AdverseTransfusionReacteDAL : AbstractDAL, IAdverseTransfusionReacte
    {
        /// <summary>
        /// Table name used by the insert and update helpers; the SQL strings below spell it out
        /// literally.
        /// </summary>
        private const string Table = "ADVERSE_TRANSFUSION_REACTER";

        public bool Add(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            return Insert(Table, model) > 0;
        }

        public string GetMaxAndCardNo()
        {
            // Each call consumes a sequence value, whether or not a card is later saved.
            return NextVal("SEQ_ADVERSE_TRANSFUSION_REACTER").ToString();
        }

        public DataSet GetCardData(string strWhere, string OverTimeDeal)
        {
            // Only uncancelled cards are listed, and the L columns come back with each card so
            // lists can show the process date and duty department. strWhere sits before the fixed
            // ORDER BY, so it cannot carry its own ordering.
            return Query("SELECT A.*, L.PROCESSE_DATE, L.DUTY_DEPTMENT, L.DUTY_DEPTMENT_ID FROM ADVERSE_TRANSFUSION_REACTER A"
                + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.W("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.REPORT_CARD_STATE") + " " + strWhere + " ORDER BY A.CARD_ID DESC");
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            return Query("SELECT A.* FROM ADVERSE_TRANSFUSION_REACTER A WHERE A.CARD_NO = :no", P("no", CARD_NO));
        }

        /// <summary>
        /// 打印与查看取同样的数据
        /// </summary>
        public DataSet GetCardDataByCardId(string CARD_NO, string printType)
        {
            return GetCardDataByCardId(CARD_NO);
        }

        public bool Update(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            return Update(Table, model, "CARD_NO") > 0;
        }

        public bool select(string CARD_NO)
        {
            // Counts matching rows: a cancelled card counts as absent, and two live rows with the
            // same number still give true.
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM ADVERSE_TRANSFUSION_REACTER WHERE CARD_NO = :no AND CANCEL_DATA = 0", P("no", CARD_NO))) > 0;
        }

        public bool CancelData(string CARD_NO)
        {
            // Accepts one number or a quoted list; CancelCards marks every listed row.
            return CancelCards("ADVERSE_TRANSFUSION_REACTER", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            // The empty extra fragment means no last-update columns are stamped, unlike the state
            // update for administrative cards.
            return SetCardState("ADVERSE_TRANSFUSION_REACTER", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }

        public DataSet InFectionDetailData(string card_no)
        {
            return GetCardDataByCardId(card_no);
        }

        public DataSet LoadingTransfusionData(string strWhere)
        {
            // Cards in states 10 and 30 are left out along with cancelled ones; departments are
            // grouped by id and name, largest count first.
            return Query("SELECT A.CLINICAL_REPORT_DEPT_ID, A.CLINICAL_REPORT_DEPT_NAME, COUNT(*) AS NUM FROM ADVERSE_TRANSFUSION_REACTER A" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + strWhere
                + " GROUP BY A.CLINICAL_REPORT_DEPT_ID, A.CLINICAL_REPORT_DEPT_NAME ORDER BY NUM DESC");
        }

        public DataSet LoadingTransfusionChildData(string strWhere)
        {
            // Uses the same filter as the department statistic, with one row for each distinct
            // reaction content value.
            return Query("SELECT A.TRANSFUSION_REACTER_CONTENT, COUNT(*) AS NUM FROM ADVERSE_TRANSFUSION_REACTER A" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + strWhere
                + " GROUP BY A.TRANSFUSION_REACTER_CONTENT ORDER BY NUM DESC");
        }

        public bool UpdateData(Model.ADVERSE_TRANSFUSION_REACTER model)
        {
            // Uses the same generic Update as Update, so whatever the model carries is written,
            // not only the discussion fields.
            return Update(Table, model, "CARD_NO") > 0;
        }

        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            // There is no DISCUSS_DATE filter, so any existing card returns a row even before a
            // discussion is saved.
            return Query("SELECT CARD_NO, DISCUSS_DEPT, DISCUSS_DATE, DISCUSS_HOST, DISCUSS_TAKER, DISCUSS_PARTICIPANTS, DISCUSS_EVENT_COURSE, DISCUSS_SCIENTIFIC_COMMITTEE, DISCUSS_DEPT_OPINIONS, DISCUSS_MEASURES"
                + " FROM ADVERSE_TRANSFUSION_REACTER WHERE CARD_NO = :no", P("no", cardId));
        }

        public DataSet PrintTL(string cardNo)
        {
            // Discussion printing returns the full card row through the single-card read.
            return GetCardDataByCardId(cardNo);
        }
    }
}
