/*
 * Handles fall-event and bed-fall detail forms, which belong to nursing adverse event cards
 * through MEDICAL_ADVERSE_EVENT.NURSE_EVENT_CHILD_CARD_NO, together with VTE event cards. Fall
 * events are keyed by CARD_NO for update, cancel and state changes. The list queries join each
 * detail form to its nurse card and hide rows where either side is cancelled. VTE events have
 * their own sequence and a text cancel flag CANCLE_DATA, compared with '0' and passed by name to
 * CancelCards.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.FallEvent
{
    /// <summary>
    /// 跌倒事件（FALL_EVENT）、离床坠床事件（FALL_BED_EVENT）：护理不良事件报告卡的子表单，护理卡片（MEDICAL_ADVERSE_EVENT）的
    /// NURSE_EVENT_CHILD_CARD_NO 为其卡号；VTE事件报告卡（VTE_EVENT）
    /// </summary>
    public interface IFallEvent
    {
        /// <summary>
        /// 新跌倒事件的ID（序列 SEQ_FALL_EVENT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        bool Add(FALL_EVENT model);

        /// <summary>
        /// 按卡号修改跌倒事件
        /// </summary>
        bool Update(FALL_EVENT model);

        /// <summary>
        /// 查询跌倒事件（不含作废的）：条件中 A 为跌倒事件，B 为其所属的护理卡片（CREAT_DATE、REPORT_USER_SYS_ID、REPORT_DEPT_ID、CARD_NO）
        /// </summary>
        DataSet GetCardData(string strWhere);

        /// <summary>
        /// 查询离床坠床事件（不含作废的）：条件中 A 为坠床事件，B 为其所属的护理卡片
        /// </summary>
        DataSet GetCardData1(string strWhere);

        /// <summary>
        /// 按卡号取跌倒事件（不含作废的）
        /// </summary>
        DataSet GetCardDataByCardId(string CARD_NO);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 作废跌倒事件（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CARD_NO);
        bool UpdateCardState(string CARD_NO, decimal cardState);

        /// <summary>
        /// 新VTE事件的ID（序列 SEQ_VTE_EVENT 的下一个值）
        /// </summary>
        string GetMaxAndVteCardNo();
        bool AddVteEventDate(VTE_EVENT model);

        /// <summary>
        /// 查询VTE事件（不含作废的）：条件中的列为 VTE_EVENT 的列
        /// </summary>
        DataSet SearchVteEventData(string strWhere);
        DataSet GetVteDataByCardNo(string cardNo);
        bool UpdateVteEventDataCardNo(VTE_EVENT model);

        /// <summary>
        /// 作废VTE事件（CANCLE_DATA = '1'）
        /// </summary>
        bool CancelVteEventData(string str_cardNo);
    }

    public class FallEventDAL : AbstractDAL, IFallEvent
    {
        //查询列表中护理卡片的患者与上报信息
        private const string NurseCard = ", B.CARD_NO AS NURSE_CARD_NO, B.PAT_NAME, B.PAT_IN_HOS_ID, B.REPORT_DEPT_NAME, B.REPORTER, B.REPORT_DATE";

        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_FALL_EVENT").ToString();
        }

        public bool Add(FALL_EVENT model)
        {
            return Insert("FALL_EVENT", model) > 0;
        }

        public bool Update(FALL_EVENT model)
        {
            return Update("FALL_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet GetCardData(string strWhere)
        {
            // The inner join drops fall events that no nurse card points to. The caller's
            // condition sits before the fixed ORDER BY, so it must begin with AND and must not add
            // its own ORDER BY. Results come newest CARD_ID first.
            return Query("SELECT A.*" + NurseCard + " FROM FALL_EVENT A JOIN MEDICAL_ADVERSE_EVENT B ON B.NURSE_EVENT_CHILD_CARD_NO = A.CARD_NO"
                + " WHERE A.CANCEL_DATA = 0 AND B.CANCEL_DATA = 0 " + strWhere + " ORDER BY A.CARD_ID DESC");
        }

        public DataSet GetCardData1(string strWhere)
        {
            // Same as GetCardData but for FALL_BED_EVENT, ordered by AUTO_ID descending.
            return Query("SELECT A.*" + NurseCard + " FROM FALL_BED_EVENT A JOIN MEDICAL_ADVERSE_EVENT B ON B.NURSE_EVENT_CHILD_CARD_NO = A.CARD_NO"
                + " WHERE A.CANCEL_DATA = 0 AND B.CANCEL_DATA = 0 " + strWhere + " ORDER BY A.AUTO_ID DESC");
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            // Limited to non-cancelled rows, whereas Print returns the row even after
            // cancellation.
            return Query("SELECT * FROM FALL_EVENT WHERE CARD_NO = :cardNo AND CANCEL_DATA = 0", P("cardNo", CARD_NO));
        }

        public DataSet Print(string CARD_NO)
        {
            return Query("SELECT * FROM FALL_EVENT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public bool CancelData(string CARD_NO)
        {
            return CancelCards("FALL_EVENT", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal cardState)
        {
            // Passes null as the old state, so the new state is written whatever REPORT_CARD_STATE
            // held.
            return SetCardState("FALL_EVENT", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, null, cardState, "");
        }

        public string GetMaxAndVteCardNo()
        {
            return NextVal("SEQ_VTE_EVENT").ToString();
        }

        public bool AddVteEventDate(VTE_EVENT model)
        {
            return Insert("VTE_EVENT", model) > 0;
        }

        public DataSet SearchVteEventData(string strWhere)
        {
            // CANCLE_DATA is compared as the text '0'. The caller's condition goes before ORDER BY
            // ID DESC, so it must begin with AND and hold no ORDER BY.
            return Query("SELECT * FROM VTE_EVENT WHERE CANCLE_DATA = '0' " + strWhere + " ORDER BY ID DESC");
        }

        public DataSet GetVteDataByCardNo(string cardNo)
        {
            return Query("SELECT * FROM VTE_EVENT WHERE CARD_NO = :cardNo AND CANCLE_DATA = '0'", P("cardNo", cardNo));
        }

        public bool UpdateVteEventDataCardNo(VTE_EVENT model)
        {
            return Update("VTE_EVENT", model, "CARD_NO") > 0;
        }

        public bool CancelVteEventData(string str_cardNo)
        {
            // The fourth argument names the flag column, since VTE_EVENT uses CANCLE_DATA where
            // the other tables use CANCEL_DATA.
            return CancelCards("VTE_EVENT", "CARD_NO", str_cardNo, "CANCLE_DATA");
        }
    }
}
