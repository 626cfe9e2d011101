/*
 * Stores the revised drug-abuse report as a parent row in DRUG_ABUSE_SURVEY_NEW, keyed by CARD_NO
 * and numbered from a sequence. Its drug child rows sit in DRUG_ABUSE_SURVEY_NEW_CHILD, and each
 * child's DRUG_NO holds the parent's CARD_NO. Children are only inserted one at a time or deleted
 * all together for a card; no single child is updated here. Both reads of the children sort by
 * CHILD_ID, so the detail list and the print list agree.
 */
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.DrugAbuseSurveyNew
{
    /// <summary>
    /// 吸毒报表新修订：母表 DRUG_ABUSE_SURVEY_NEW，所用药物子表 DRUG_ABUSE_SURVEY_NEW_CHILD（DRUG_NO 为母表 CARD_NO）
    /// </summary>
    public interface IDrugAbuseSurveyNew
    {
        /// <summary>
        /// 新报表的ID（序列 SEQ_DRUG_ABUSE_SURVEY_NEW 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(DRUG_ABUSE_SURVEY_NEW model);
        bool UpdateData(DRUG_ABUSE_SURVEY_NEW model);

        /// <summary>
        /// 增加一条所用药物
        /// </summary>
        bool AddCosmeticsBadChild(DRUG_ABUSE_SURVEY_NEW_CHILD model);

        /// <summary>
        /// 删除报表的全部所用药物（没有药物时也返回true）
        /// </summary>
        bool DelCosmeticsBadChild(string cardNo);

        /// <summary>
        /// 报表的所用药物
        /// </summary>
        DataSet InFectionDetailData(string card_no);

        /// <summary>
        /// 查询母表，条件中的列不带别名
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 作废报表（CANCEL_DATA = 1）
        /// </summary>
        bool CancelData(string CardNo);

        /// <summary>
        /// 打印：第一个表为报表，第二个表为所用药物
        /// </summary>
        DataSet Print(string cardNo);
    }

    public class DrugAbuseSurveyNewDAL : AbstractDAL, IDrugAbuseSurveyNew
    {
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_DRUG_ABUSE_SURVEY_NEW").ToString();
        }

        public bool AddData(DRUG_ABUSE_SURVEY_NEW model)
        {
            return Insert("DRUG_ABUSE_SURVEY_NEW", model) > 0;
        }

        public bool UpdateData(DRUG_ABUSE_SURVEY_NEW model)
        {
            return Update("DRUG_ABUSE_SURVEY_NEW", model, "CARD_NO") > 0;
        }

        public bool AddCosmeticsBadChild(DRUG_ABUSE_SURVEY_NEW_CHILD model)
        {
            return Insert("DRUG_ABUSE_SURVEY_NEW_CHILD", model) > 0;
        }

        public bool DelCosmeticsBadChild(string cardNo)
        {
            // The row count from ExecuteSql is discarded, so only an exception thrown by it keeps
            // this method from returning true.
            ExecuteSql("DELETE FROM DRUG_ABUSE_SURVEY_NEW_CHILD WHERE DRUG_NO = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public DataSet InFectionDetailData(string card_no)
        {
            // Matches the children through DRUG_NO, the parent's card number. Ordering by CHILD_ID
            // keeps the drugs in the same order as the second table of Print.
            return Query("SELECT * FROM DRUG_ABUSE_SURVEY_NEW_CHILD WHERE DRUG_NO = :cardNo ORDER BY CHILD_ID", P("cardNo", card_no));
        }

        public DataSet GetList(string strWhere)
        {
            return Query("SELECT * FROM DRUG_ABUSE_SURVEY_NEW WHERE 1=1 " + strWhere);
        }

        public bool CancelData(string CardNo)
        {
            return CancelCards("DRUG_ABUSE_SURVEY_NEW", "CARD_NO", CardNo);
        }

        public DataSet Print(string cardNo)
        {
            // Both statements share the one :cardNo parameter. The tables are not renamed, so
            // callers reach the report as Tables[0] and its drugs as Tables[1].
            return Query("SELECT * FROM DRUG_ABUSE_SURVEY_NEW WHERE CARD_NO = :cardNo;"
                + " SELECT * FROM DRUG_ABUSE_SURVEY_NEW_CHILD WHERE DRUG_NO = :cardNo ORDER BY CHILD_ID", P("cardNo", cardNo));
        }
    }
}
