/*
 * Runs the same card workflow as the medication-error DAL on the HS medication adverse event table
 * DRUG_USE_EVENT_HS, numbered from SEQ_DRUG_USE_EVENT_HS. Cards are inserted, updated by CARD_NO,
 * listed with caller SQL over A and B, printed by card number and cancelled by flag. There is no
 * card-state update here.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.DrugUseEventHS
{
    /// <summary>
    /// 用药不良事件报告卡（HS版）
    /// </summary>
    public interface IDrugUseEventHS
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_DRUG_USE_EVENT_HS 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(Model.DRUG_USE_EVENT_HS model);
        bool UpdateData(Model.DRUG_USE_EVENT_HS model);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 查询卡片：条件中 A 为卡片，B 为卡片的上报信息（REPORT_DATE、REPORT_USER_SYS_ID、REPORT_DEPT_CODE 又名 REPORT_DEPT_ID、CANCEL_DATA）
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);
    }

    public class DrugUseEventHSDAL : AbstractDAL, IDrugUseEventHS
    {
        //查询条件中的 B：同一张卡片的上报信息（上报科室同时名为 REPORT_DEPT_ID）
        private const string ReportInfo = " JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, REPORT_DEPT_CODE AS REPORT_DEPT_ID, CANCEL_DATA FROM DRUG_USE_EVENT_HS) B ON B.CARD_NO = A.CARD_NO";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_DRUG_USE_EVENT_HS").ToString();
        }

        public bool AddData(Model.DRUG_USE_EVENT_HS model)
        {
            return Insert("DRUG_USE_EVENT_HS", model) > 0;
        }

        public bool UpdateData(Model.DRUG_USE_EVENT_HS model)
        {
            return Update("DRUG_USE_EVENT_HS", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO)
        {
            // Unlike the medication-error print, no REPORT_DEPT_ID or REPORTER aliases are added,
            // so only the table's own columns come back; cancelled cards are still returned.
            return Query("SELECT A.* FROM DRUG_USE_EVENT_HS A WHERE A.CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            // B is a second copy of the same table joined on CARD_NO, which lets conditions filter
            // on B.REPORT_DATE and similar columns. The text must begin with AND or be empty.
            return Query("SELECT A.* FROM DRUG_USE_EVENT_HS A" + ReportInfo + " WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("DRUG_USE_EVENT_HS", "CARD_NO", CardNo);
        }
    }
}
