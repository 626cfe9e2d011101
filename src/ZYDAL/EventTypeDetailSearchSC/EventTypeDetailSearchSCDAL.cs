/*
 * Lists cards of four event types for detail searches, each with caller SQL appended after the
 * base condition. Three of the types go through Cards, which joins a table to a second copy of
 * itself on CARD_NO so that conditions can use A or B. The nursing detail card list instead joins
 * to the nursing adverse event cards that point at it. GetMaxIdentityKey draws from
 * SEQ_DRUG_ERROR, the sequence the medication-error DAL also uses, so each call to either consumes
 * a value from it.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.EventTypeDetailSearchSC
{
    /// <summary>
    /// 按事件类型的明细查询：给药错误（DRUG_ERROR）、护理分类明细卡（NURSE_EVENT_ARR）、跌倒坠床（FALL_EVENT_NEW）、导管滑脱（CATHETER_SLIPPAGE）；
    /// 条件在 WHERE 之后原样接上，可以带 ORDER BY
    /// </summary>
    public interface IEventTypeDetailSearchSC
    {
        /// <summary>
        /// 给药错误卡片新的ID（序列 SEQ_DRUG_ERROR 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();

        /// <summary>
        /// 给药错误卡片：条件中 A 为卡片，B 为卡片的上报信息（REPORT_DATE、REPORT_USER_SYS_ID、REPORT_DEPT_CODE、CANCEL_DATA）
        /// </summary>
        DataSet GetListDrugError(string strWhere);

        /// <summary>
        /// 护理分类明细卡（作废的不列）：条件中 A 为明细卡，另有指向它的护理不良事件卡片的上报人 REPORT_USER_SYS_ID；
        /// B 为那张护理不良事件卡片（NURSE_CARD_NO、REPORT_DATE、REPORT_DEPT_CODE、REPORT_DEPT_NAME、REPORTER），一并列出
        /// </summary>
        DataSet GetListArr(string strWhere);

        /// <summary>
        /// 跌倒坠床卡片：A、B 同给药错误
        /// </summary>
        DataSet SearchDataFallEvent(string strWhere);

        /// <summary>
        /// 导管滑脱卡片：A、B 同给药错误
        /// </summary>
        DataSet SearchDataCatheter(string strWhere);
    }

    public class EventTypeDetailSearchSCDAL : AbstractDAL, IEventTypeDetailSearchSC
    {
        /// <summary>
        /// 表中的卡片 A 及其上报信息 B
        /// </summary>
        private DataSet Cards(string table, string strWhere)
        {
            // B carries only report columns of the same table, so conditions such as "AND
            // B.REPORT_DEPT_CODE = ..." work. A CARD_NO that appears twice yields one row per
            // matching pair. The text follows "WHERE 1=1 " and must begin with AND or ORDER BY.
            return Query("SELECT A.* FROM " + table + " A JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, CANCEL_DATA FROM " + table + ") B ON B.CARD_NO = A.CARD_NO"
                + " WHERE 1=1 " + strWhere);
        }

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_DRUG_ERROR").ToString();
        }

        public DataSet GetListDrugError(string strWhere)
        {
            return Cards("DRUG_ERROR", strWhere);
        }

        public DataSet GetListArr(string strWhere)
        {
            // The inner subquery left-joins the nurse card to bring its REPORT_USER_SYS_ID into A,
            // so conditions can filter on A.REPORT_USER_SYS_ID. The outer left join exposes the
            // same nurse card as B, with REPORT_DEPT_ID renamed REPORT_DEPT_CODE. Both joins are
            // left joins, so a detail card without a nurse card still appears, with null B
            // columns. Only A.CANCEL_DATA is checked, so a cancelled nurse card does not hide its
            // detail card. The condition follows "A.CANCEL_DATA = 0 " and so must begin with AND.
            return Query("SELECT A.*, B.NURSE_CARD_NO, B.REPORT_DATE, B.REPORT_DEPT_CODE, B.REPORT_DEPT_NAME, B.REPORTER"
                + " FROM (SELECT N.*, M.REPORT_USER_SYS_ID FROM NURSE_EVENT_ARR N LEFT JOIN MEDICAL_ADVERSE_EVENT M ON M.NURSE_EVENT_CHILD_CARD_NO = N.CARD_NO) A"
                + " LEFT JOIN (SELECT CARD_NO AS NURSE_CARD_NO, NURSE_EVENT_CHILD_CARD_NO, REPORT_DATE, REPORT_DEPT_ID AS REPORT_DEPT_CODE, REPORT_DEPT_NAME, REPORTER"
                + " FROM MEDICAL_ADVERSE_EVENT) B ON B.NURSE_EVENT_CHILD_CARD_NO = A.CARD_NO WHERE A.CANCEL_DATA = 0 " + strWhere);
        }

        public DataSet SearchDataFallEvent(string strWhere)
        {
            return Cards("FALL_EVENT_NEW", strWhere);
        }

        public DataSet SearchDataCatheter(string strWhere)
        {
            return Cards("CATHETER_SLIPPAGE", strWhere);
        }
    }
}
