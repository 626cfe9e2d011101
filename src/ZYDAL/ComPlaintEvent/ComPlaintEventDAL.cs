/*
 * Stores complaint event report cards in COMPLAINT_EVENT and runs the integrated search over them.
 * Card content and card state change along separate paths: ModifyMainTableData writes the content
 * while holding back REPORT_CARD_STATE, and only UpdateCardState moves the state. IntegratedQuery
 * wraps the card in subselect A so that filters can use alternative column names. It joins A to
 * the process-log joins L, W and X from ProcessLogJoin, and it adds the overtime condition built
 * from OverTimeDeal before the caller's own conditions.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.ComPlaintEvent
{
    /// <summary>
    /// 投诉不良事件报告卡，表 COMPLAINT_EVENT；卡片状态为 REPORT_CARD_STATE，作废为 CANCEL_DATA = 1
    /// </summary>
    public interface IComPlaintEvent
    {
        /// <summary>
        /// 新卡片的流水号（序列 SEQ_COMPLAINT_EVENT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        bool SaveData(COMPLAINT_EVENT model);

        /// <summary>
        /// 修改卡片中有值的列，卡片状态（REPORT_CARD_STATE）不变，由 UpdateCardState 修改
        /// </summary>
        bool ModifyMainTableData(COMPLAINT_EVENT model);
        DataSet GetReportCardDataByCardNo(string cardId);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);

        /// <summary>
        /// 查询未作废的卡片：条件中 A 为卡片（上报科室又名 REPORT_DAPT_ID，上报人又名 REPORTER_USER_ID，发生日期又名 EVENT_HAPPEN_DATE），
        /// L、W、X 为流程记录（见 ProcessLogJoin）
        /// </summary>
        DataSet IntegratedQuery(string strSqlT, string OverTimeDeal);

        /// <summary>
        /// 作废卡片，strCardId 为带引号、逗号分隔的卡号
        /// </summary>
        bool CancelData(string strCardId);
        DataSet PrintComplaintEvent(string cardNo);
    }

    public class ComPlaintEventDAL : AbstractDAL, IComPlaintEvent
    {
        //查询中的 A：卡片（上报科室、上报人、发生日期另有查询条件中用的名字）
        private const string Card = " FROM (SELECT T.*, T.REPORT_DEPT_ID AS REPORT_DAPT_ID, T.REPORT_USER_SYS_ID AS REPORTER_USER_ID, T.EVENT_DATE AS EVENT_HAPPEN_DATE FROM COMPLAINT_EVENT T) A";

        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_COMPLAINT_EVENT").ToString();
        }

        public bool SaveData(COMPLAINT_EVENT model)
        {
            return Insert("COMPLAINT_EVENT", model) > 0;
        }

        public bool ModifyMainTableData(COMPLAINT_EVENT model)
        {
            // Update writes only the model's columns that have a value, so nulling
            // REPORT_CARD_STATE keeps the stored state as it is.
            decimal? state = model.REPORT_CARD_STATE;
            model.REPORT_CARD_STATE = null;
            int rows = Update("COMPLAINT_EVENT", model, "CARD_NO");
            // The saved state is put back so the caller's model looks the same after the call as
            // before it.
            model.REPORT_CARD_STATE = state;
            return rows > 0;
        }

        public DataSet GetReportCardDataByCardNo(string cardId)
        {
            return Query("SELECT A.* FROM COMPLAINT_EVENT A WHERE A.CARD_NO = :cardNo", P("cardNo", cardId));
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("COMPLAINT_EVENT", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }

        public DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            // The pieces are assembled in a fixed order: the joins, then A.CANCEL_DATA = 0, then
            // the overtime condition, then strSqlT, then newest REPORT_DATE first. strSqlT must
            // therefore be empty or start with AND.
            return Query("SELECT A.*" + Card + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.W("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.REPORT_CARD_STATE") + " " + strSqlT + " ORDER BY A.REPORT_DATE DESC");
        }

        public bool CancelData(string strCardId)
        {
            // strCardId goes whole to CancelCards, so it keeps its quotes and commas.
            return CancelCards("COMPLAINT_EVENT", "CARD_NO", strCardId);
        }

        public DataSet PrintComplaintEvent(string cardNo)
        {
            return Query("SELECT A.* FROM COMPLAINT_EVENT A WHERE A.CARD_NO = :cardNo", P("cardNo", cardNo));
        }
    }
}
