/*
 * Serves the HS fall and bed-fall report card and the BLYQ form, which are both rows of
 * FALL_EVENT_NEW_HS numbered from SEQ_FALL_EVENT_NEW_HS. Both kinds are inserted, and updated by
 * CARD_NO, in the same way. Only the list queries differ: GetList joins report columns as B, while
 * GetBlyqList offers A alone. Nothing in these queries separates the two kinds, so any distinction
 * comes from the caller's condition.
 */
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.FallEventNewHS
{
    /// <summary>
    /// 跌倒坠床报告卡（HS版）及 BLYQ 表单：同表 FALL_EVENT_NEW_HS、同序列
    /// </summary>
    public interface IFallEventNewHS
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_FALL_EVENT_NEW_HS 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(FALL_EVENT_NEW_HS model);
        bool UpdateData(FALL_EVENT_NEW_HS model);

        /// <summary>
        /// 打印数据；MedicalNurseModel、NurseModel 为打印页面的医院版本，数据相同
        /// </summary>
        DataSet Print(string CARD_NO, string MedicalNurseModel, string NurseModel);

        /// <summary>
        /// 查询卡片：条件中 A 为卡片，B 为卡片的上报信息（REPORT_DATE、REPORT_DEPT_CODE 又名 REPORT_DEPT_ID、CANCEL_DATA）
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废卡片（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);
        bool AddDataBLYQ(FALL_EVENT_NEW_HS model);

        /// <summary>
        /// 查询 BLYQ 表单：条件中 A 为卡片
        /// </summary>
        DataSet GetBlyqList(string strWhere);
        bool UpdateBlyqData(FALL_EVENT_NEW_HS model);
    }

    public class FallEventNewHSDAL : AbstractDAL, IFallEventNewHS
    {
        //查询条件中的 B：同一张卡片的上报信息（上报科室同时名为 REPORT_DEPT_ID）
        private const string ReportInfo = " JOIN (SELECT CARD_NO, REPORT_DATE, REPORT_USER_SYS_ID, REPORT_DEPT_CODE, REPORT_DEPT_CODE AS REPORT_DEPT_ID, CANCEL_DATA FROM FALL_EVENT_NEW_HS) B ON B.CARD_NO = A.CARD_NO";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_FALL_EVENT_NEW_HS").ToString();
        }

        public bool AddData(FALL_EVENT_NEW_HS model)
        {
            return Insert("FALL_EVENT_NEW_HS", model) > 0;
        }

        public bool UpdateData(FALL_EVENT_NEW_HS model)
        {
            return Update("FALL_EVENT_NEW_HS", model, "CARD_NO") > 0;
        }

        public DataSet Print(string CARD_NO, string MedicalNurseModel, string NurseModel)
        {
            // The two page-version arguments are not used in the query; every version reads the
            // same row, cancelled or not.
            return Query("SELECT * FROM FALL_EVENT_NEW_HS WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet GetList(string strWhere)
        {
            return Query("SELECT A.* FROM FALL_EVENT_NEW_HS A" + ReportInfo + " WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("FALL_EVENT_NEW_HS", "CARD_NO", CardNo);
        }

        public bool AddDataBLYQ(FALL_EVENT_NEW_HS model)
        {
            // Same insert as AddData; a BLYQ row differs only in the values its model carries.
            return Insert("FALL_EVENT_NEW_HS", model) > 0;
        }

        public DataSet GetBlyqList(string strWhere)
        {
            // There is no B here, so a condition naming B fails; it must begin with AND or be
            // empty.
            return Query("SELECT A.* FROM FALL_EVENT_NEW_HS A WHERE 1=1 " + strWhere);
        }

        public bool UpdateBlyqData(FALL_EVENT_NEW_HS model)
        {
            return Update("FALL_EVENT_NEW_HS", model, "CARD_NO") > 0;
        }
    }
}
