/*
 * Data access for out-of-hospital adverse event cards in OUT_ADVERSE_EVENT. Each method hands the
 * table name to a helper inherited from AbstractDAL, together with the key column CARD_NO where a
 * row is matched, and turns that helper's return into the interface's result.
 */
using System;
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.OutSiteHospitalAdverseEvent
{
    /// <summary>
    /// 院外不良事件报告卡，表 OUT_ADVERSE_EVENT；卡片状态为 REPORT_STATE，作废为 CANCEL_DATA = 1
    /// </summary>
    public interface IOutSiteHospitalAdverseEvent
    {
        /// <summary>
        /// 新卡片的流水号（序列 SEQ_OUT_ADVERSE_EVENT 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();
        bool AddOutAdverseData(OUT_ADVERSE_EVENT model);

        bool UpdateOutAdverseData(OUT_ADVERSE_EVENT model);

        /// <summary>
        /// 查询未作废的卡片，条件中的列为卡片的列，可以带 ORDER BY
        /// </summary>
        DataSet GetOutAdverseDataList(string strWhere);

        /// <summary>
        /// 作废卡片，CARD_NO 为一个卡号或带引号、逗号分隔的卡号
        /// </summary>
        bool CancelOutAdverseDataData(string CARD_NO);
        bool UpdateCardState(string CARD_NO, decimal cardState, DateTime lastUpdateDate, string LastUpdateBy);
    }

    public class OutSiteHospitalAdverseEventDAL : AbstractDAL, IOutSiteHospitalAdverseEvent
    {
        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_OUT_ADVERSE_EVENT").ToString();
        }

        public bool AddOutAdverseData(OUT_ADVERSE_EVENT model)
        {
            // True only when Insert returns a positive count.
            return Insert("OUT_ADVERSE_EVENT", model) > 0;
        }

        public bool UpdateOutAdverseData(OUT_ADVERSE_EVENT model)
        {
            // Rows are matched on the model's CARD_NO, so it must be set; a number that matches no
            // row gives false.
            return Update("OUT_ADVERSE_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet GetOutAdverseDataList(string strWhere)
        {
            // strWhere follows CANCEL_DATA = 0 as written, so it must be empty or begin with AND
            // or ORDER BY, e.g. " ORDER BY CARD_NO".
            return Query("SELECT * FROM OUT_ADVERSE_EVENT WHERE CANCEL_DATA = 0 " + strWhere);
        }

        public bool CancelOutAdverseDataData(string CARD_NO)
        {
            return CancelCards("OUT_ADVERSE_EVENT", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal cardState, DateTime lastUpdateDate, string LastUpdateBy)
        {
            // The state goes to REPORT_STATE; the fragment starting with a comma adds
            // LAST_UPDATE_DATE and LAST_UPDATE_BY, and their placeholders are bound by the two
            // parameters after it.
            return SetCardState("OUT_ADVERSE_EVENT", "CARD_NO", "REPORT_STATE", CARD_NO, null, cardState, ", LAST_UPDATE_DATE = :updateDate, LAST_UPDATE_BY = :updateBy",
                P("updateDate", lastUpdateDate), P("updateBy", LastUpdateBy));
        }
    }
}
