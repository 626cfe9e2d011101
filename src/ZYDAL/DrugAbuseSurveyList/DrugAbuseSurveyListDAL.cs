/*
 * Reads and writes the drug-abuse survey register table DRUG_ABUSE_SURVEY_LIST. A new card number
 * comes from a database sequence, and rows are inserted, or updated by CARD_NO. A card is read
 * back by number for printing, or through a filter the caller builds. Cancelling is handed to the
 * base-class CancelCards helper.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.DrugAbuseSurveyList
{
    /// <summary>
    /// 药物滥用监测调查登记表
    /// </summary>
    public interface IDrugAbuseSurveyList
    {
        /// <summary>
        /// 新登记表的ID（序列 SEQ_DRUG_ABUSE_SURVEY_LIST 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(Model.DRUG_ABUSE_SURVEY_LIST model);
        bool UpdateData(Model.DRUG_ABUSE_SURVEY_LIST model);
        DataSet Print(string cardNo);

        /// <summary>
        /// 查询登记表，条件中的列不带别名
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废登记表（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);
    }

    public class DrugAbuseSurveyListDAL : AbstractDAL, IDrugAbuseSurveyList
    {
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_DRUG_ABUSE_SURVEY_LIST").ToString();
        }

        public bool AddData(Model.DRUG_ABUSE_SURVEY_LIST model)
        {
            return Insert("DRUG_ABUSE_SURVEY_LIST", model) > 0;
        }

        public bool UpdateData(Model.DRUG_ABUSE_SURVEY_LIST model)
        {
            // The row is matched by CARD_NO, so the model must carry an existing card number; the
            // result is true only when Update reports at least one affected row.
            return Update("DRUG_ABUSE_SURVEY_LIST", model, "CARD_NO") > 0;
        }

        public DataSet Print(string cardNo)
        {
            return Query("SELECT * FROM DRUG_ABUSE_SURVEY_LIST WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere is appended verbatim after "WHERE 1=1 ". Pass an empty string for every
            // row, or a clause starting with AND, e.g. "AND CANCEL_DATA = 0".
            return Query("SELECT * FROM DRUG_ABUSE_SURVEY_LIST WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("DRUG_ABUSE_SURVEY_LIST", "CARD_NO", CardNo);
        }
    }
}
