using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.SusMedInsBadEvt
{
    /// <summary>
    /// 可疑医疗器械不良事件报告卡，表 SUS_MED_INS_BAD_EVT；卡号为 CARD_ID，卡片状态为 EXAMINE_VERIFY_RESULT，作废为 CANCEL_DATA = 1
    /// </summary>
    public interface ISusMedInsBadEvt
    {
        bool SaveData(SUS_MED_INS_BAD_EVT model);
        bool ModifyData(SUS_MED_INS_BAD_EVT model);

        /// <summary>
        /// 查询未作废的卡片：条件中 A 为卡片（上报科室又名 REPORT_DAPT_ID、REPORT_DAPT_NAME），L、W、X 为流程记录（见 ProcessLogJoin）
        /// </summary>
        DataSet IntegratedQuery(string strSqlT, string OverTimeDeal);

        /// <summary>
        /// 作废卡片，strCardId 为带引号、逗号分隔的卡号
        /// </summary>
        bool CancelData(string strCardId);

        /// <summary>
        /// 卡片，另有 REPORT_DAPT_ID、REPORT_DAPT_NAME（即上报科室）、PAT_IN_HOS_ID（即 PAT_IN_HOS_CODE）
        /// </summary>
        DataSet GetCardDataByCardId(string cardId);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);
    }

    public class SusMedInsBadEvtDAL : AbstractDAL, ISusMedInsBadEvt
    {
        //查询中的 A：卡片（上报科室同时名为 REPORT_DAPT_ID、REPORT_DAPT_NAME）
        private const string Card = " FROM (SELECT T.*, T.REPORT_DEPT_ID AS REPORT_DAPT_ID, T.REPORT_DEPT_NAME AS REPORT_DAPT_NAME, T.PAT_IN_HOS_CODE AS PAT_IN_HOS_ID FROM SUS_MED_INS_BAD_EVT T) A";

        public bool SaveData(SUS_MED_INS_BAD_EVT model)
        {
            return Insert("SUS_MED_INS_BAD_EVT", model) > 0;
        }

        public bool ModifyData(SUS_MED_INS_BAD_EVT model)
        {
            return Update("SUS_MED_INS_BAD_EVT", model, "CARD_ID") > 0;
        }

        public DataSet IntegratedQuery(string strSqlT, string OverTimeDeal)
        {
            return Query("SELECT A.*" + Card + ProcessLogJoin.L("A.CARD_ID") + ProcessLogJoin.W("A.CARD_ID") + ProcessLogJoin.X("A.CARD_ID")
                + " WHERE A.CANCEL_DATA = 0" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_ID", "A.EXAMINE_VERIFY_RESULT") + " " + strSqlT + " ORDER BY A.REPORT_DATE DESC");
        }

        public bool CancelData(string strCardId)
        {
            return CancelCards("SUS_MED_INS_BAD_EVT", "CARD_ID", strCardId);
        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            return Query("SELECT A.*" + Card + " WHERE A.CARD_ID = :cardId", P("cardId", cardId));
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("SUS_MED_INS_BAD_EVT", "CARD_ID", "EXAMINE_VERIFY_RESULT", CARD_NO, cardOldState, cardNewState, "");
        }
    }
}
