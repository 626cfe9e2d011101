/*
 * Data access for suspicious medical-device adverse-event report cards, keyed by CARD_ID, with
 * EXAMINE_VERIFY_RESULT as the card state. ModifyData and UpdateData (the discussion record) both
 * withhold the state column, so the state changes only through UpdateCardState.
 * GetCardDataByCardId, Print and IntegratedQuery read through the Card subquery, which adds alias
 * columns for query conditions. The two signature lookups each take the latest processing-log
 * entry of a given card type.
 */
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

        /// <summary>
        /// 修改卡片内容；卡片状态只经 UpdateCardState 改变，这里不写
        /// </summary>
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

        /// <summary>
        /// 保存讨论记录（DISCUSS_*）
        /// </summary>
        bool UpdateData(SUS_MED_INS_BAD_EVT model);

        /// <summary>
        /// 卡片的讨论记录，没有保存过讨论时为空
        /// </summary>
        DataSet GetCardDataByCardIdTL(string cardId);

        /// <summary>
        /// 打印的卡片，列同 GetCardDataByCardId
        /// </summary>
        DataSet Print(string cardNo);

        /// <summary>
        /// 初审（职能科室）处理人的签名图片 HLB_BLACK_PIC
        /// </summary>
        DataSet GETPICHLB(string cardNo);

        /// <summary>
        /// 科主任/护士长审核处理人的签名图片 HSZ_BLACK_PIC
        /// </summary>
        DataSet GETPICHSZ(string cardNo);

        /// <summary>
        /// HIS 器械目录下拉：按注册证号、名称或输入码前缀查找，注册证号在第五列
        /// </summary>
        DataSet GetEquipmentName(string inputStr);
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
            // EXAMINE_VERIFY_RESULT is nulled for the update and restored after it. The null is
            // what keeps the state out of the statement, and the restore leaves the caller's model
            // as it was.
            decimal? state = model.EXAMINE_VERIFY_RESULT;
            model.EXAMINE_VERIFY_RESULT = null;
            bool result = Update("SUS_MED_INS_BAD_EVT", model, "CARD_ID") > 0;
            model.EXAMINE_VERIFY_RESULT = state;
            return result;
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
            // The argument is matched against CARD_ID. Selecting A.* from Card returns the stored
            // row plus its three alias columns.
            return Query("SELECT A.*" + Card + " WHERE A.CARD_ID = :cardId", P("cardId", cardId));
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("SUS_MED_INS_BAD_EVT", "CARD_ID", "EXAMINE_VERIFY_RESULT", CARD_NO, cardOldState, cardNewState, "");
        }

        public bool UpdateData(SUS_MED_INS_BAD_EVT model)
        {
            // This is the same statement as ModifyData: the whole model goes to Update, so other
            // columns Update writes for the model are saved along with the DISCUSS_* ones.
            decimal? state = model.EXAMINE_VERIFY_RESULT;
            model.EXAMINE_VERIFY_RESULT = null;
            bool result = Update("SUS_MED_INS_BAD_EVT", model, "CARD_ID") > 0;
            model.EXAMINE_VERIFY_RESULT = state;
            return result;
        }

        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            // DISCUSS_DATE IS NOT NULL is the only test for a saved discussion, so a discussion
            // saved without DISCUSS_DATE reads back as an empty table.
            return Query("SELECT CARD_ID, CARD_NO, DISCUSS_DEPT, DISCUSS_DATE, DISCUSS_HOST, DISCUSS_TAKER, DISCUSS_PARTICIPANTS, DISCUSS_EVENT_COURSE, DISCUSS_SCIENTIFIC_COMMITTEE,"
                + " DISCUSS_DEPT_OPINIONS, DISCUSS_MEASURES FROM SUS_MED_INS_BAD_EVT WHERE CARD_ID = :cardId AND DISCUSS_DATE IS NOT NULL", P("cardId", cardId));
        }

        public DataSet Print(string cardNo)
        {
            // cardNo is passed on and compared with CARD_ID, so callers must give the card's
            // CARD_ID, not its CARD_NO.
            return GetCardDataByCardId(cardNo);
        }

        public DataSet GETPICHLB(string cardNo)
        {
            // The join is applied before ORDER BY and LIMIT. The result is therefore the picture
            // of the latest processor, among this card's log entries of type 2 or 22, who has a
            // USER_BLACK_PIC row. It holds zero or one row.
            return Query("SELECT U.BLACK_PIC AS HLB_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE IN (2, 22) ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public DataSet GETPICHSZ(string cardNo)
        {
            // This is the same lookup restricted to log type 43, returned under the column name
            // HSZ_BLACK_PIC.
            return Query("SELECT U.BLACK_PIC AS HSZ_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE = 43 ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public DataSet GetEquipmentName(string inputStr)
        {
            // The one str parameter feeds all three prefix tests, but only INPUT_CODE is compared
            // upper-cased. Input 'ab' therefore matches input code 'ABX', while a device name or
            // register number must match in case. Results are sorted by DEVICE_CODE.
            return Query("SELECT DEVICE_NAME, DEVICE_CODE, DEVICE_SPEC, FIRM_NAME, REGISTER_NO FROM HIS.DEVICE_DICT"
                + " WHERE REGISTER_NO LIKE :str || '%' OR DEVICE_NAME LIKE :str || '%' OR INPUT_CODE LIKE upper(:str) || '%' ORDER BY DEVICE_CODE", P("str", inputStr));
        }
    }
}
