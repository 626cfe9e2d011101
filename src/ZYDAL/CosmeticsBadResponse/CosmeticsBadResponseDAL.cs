/*
 * Stores and reads cosmetics adverse-reaction report cards and the products listed on each card,
 * and builds the card list, per-department and per-category counts and the query-analysis column
 * lists over them. Cards are keyed by CARD_NO, and product rows point back to their card through
 * COSE_CARD_NO. A card's products are written with AddCosmeticsBadChild once the card exists, and
 * can be replaced by calling DelCosmeticsBadChild and then inserting again. Lookups by card number
 * bind the number as a named parameter. The list and statistics methods instead splice
 * caller-built condition text into the SQL.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.CosmeticsBadResponse
{
    /// <summary>
    /// 化妆品不良反应报告卡 COSMETICS_BAD_RESPONSE 及所用化妆品 COSMETICS_BAD_CHILD
    /// </summary>
    public interface ICosmeticsBadResponse
    {
        bool Add(Model.COSMETICS_BAD_RESPONSE model);
        bool AddCosmeticsBadChild(Model.COSMETICS_BAD_CHILD model);

        /// <summary>
        /// 下一个卡片ID（序列 SEQ_COSMETICS_BAD_RESPONSE）
        /// </summary>
        string GetMaxAndCardNo();

        /// <summary>
        /// 卡片列表（未作废）：条件中 A 为卡片（上报科室又名 CLINICAL_REPORT_DEPT_ID、CLINICAL_REPORT_DEPT_NAME），L、W 为流程记录（见 ProcessLogJoin）
        /// </summary>
        DataSet GetCardData(string strWhere);
        DataSet GetCardDataByCardId(string CARD_NO);
        DataSet GetCardDataByCardId(string CARD_NO, string printType);
        DataSet GetCosmeticsBadResponseChild(string CARD_NO);
        bool Update(Model.COSMETICS_BAD_RESPONSE model);
        bool DelCosmeticsBadChild(string CARD_NO);

        /// <summary>
        /// 作废：CARD_NO 为一个卡号或 'A','B' 形式的卡号列表
        /// </summary>
        bool CancelData(string CARD_NO);

        /// <summary>
        /// cardOldState 为空或0时不看原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);
        DataSet InFectionDetailData(string card_no);

        /// <summary>
        /// 按上报科室统计（NUM）
        /// </summary>
        DataSet LoadingTransfusionData(string strWhere);

        /// <summary>
        /// 按化妆品类别统计（NUM）
        /// </summary>
        DataSet LoadingTransfusionChildData(string strWhere);

        /// <summary>
        /// 卡片及所用化妆品两个表
        /// </summary>
        DataSet PrintCosmeticsBadResponse(string cardNo);

        /// <summary>
        /// 查询分析保存的各卡片类型的列（SEARCH_DICT）
        /// </summary>
        DataSet GetSearchDict();

        /// <summary>
        /// 查询分析可选的列：列名及注释（显示名_顺序）
        /// </summary>
        DataSet SeacrhCosMeticsColumn();
    }

    public class CosmeticsBadResponseDAL : AbstractDAL, ICosmeticsBadResponse
    {
        private const string Table = "COSMETICS_BAD_RESPONSE";

        //卡片，统计与查询条件中的 CLINICAL_REPORT_DEPT_ID/NAME 为上报科室
        private const string Card = " FROM (SELECT C.*, C.REPORT_DEPT_ID AS CLINICAL_REPORT_DEPT_ID, C.REPORT_DEPT_NAME AS CLINICAL_REPORT_DEPT_NAME FROM COSMETICS_BAD_RESPONSE C) A";

        public bool Add(Model.COSMETICS_BAD_RESPONSE model)
        {
            return Insert(Table, model) > 0;
        }

        public bool AddCosmeticsBadChild(Model.COSMETICS_BAD_CHILD model)
        {
            return Insert("COSMETICS_BAD_CHILD", model) > 0;
        }

        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_COSMETICS_BAD_RESPONSE").ToString();
        }

        public DataSet GetCardData(string strWhere)
        {
            // strWhere is appended right after A.CANCEL_DATA = 0, so it must be empty or start
            // with AND. It may name A, including the CLINICAL_REPORT_DEPT_ alias columns, and the
            // L and W join aliases. Newest cards come first by descending AUTO_ID.
            return Query("SELECT A.*, L.PROCESSE_DATE, L.DUTY_DEPTMENT, L.DUTY_DEPTMENT_ID" + Card + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.W("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 " + strWhere + " ORDER BY A.AUTO_ID DESC");
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            // Unlike GetCardData, cancelled cards are not filtered out here. REPORT_USER_SYS_ID is
            // repeated under the name USER_SYS_ID alongside A.*.
            return Query("SELECT A.*, A.REPORT_USER_SYS_ID AS USER_SYS_ID FROM COSMETICS_BAD_RESPONSE A WHERE A.CARD_NO = :no", P("no", CARD_NO));
        }

        /// <summary>
        /// 打印与查看取同样的数据
        /// </summary>
        public DataSet GetCardDataByCardId(string CARD_NO, string printType)
        {
            return GetCardDataByCardId(CARD_NO);
        }

        public DataSet GetCosmeticsBadResponseChild(string CARD_NO)
        {
            return Query("SELECT * FROM COSMETICS_BAD_CHILD WHERE COSE_CARD_NO = :no ORDER BY CHILD_ID", P("no", CARD_NO));
        }

        public bool Update(Model.COSMETICS_BAD_RESPONSE model)
        {
            // CARD_NO is passed as the key column, and false means the call reported no rows
            // changed.
            return Update(Table, model, "CARD_NO") > 0;
        }

        /// <summary>
        /// 删除卡片的所用化妆品（没有时也成功）
        /// </summary>
        public bool DelCosmeticsBadChild(string CARD_NO)
        {
            ExecuteSql("DELETE FROM COSMETICS_BAD_CHILD WHERE COSE_CARD_NO = :no", P("no", CARD_NO));
            return true;
        }

        public bool CancelData(string CARD_NO)
        {
            // The raw card text reaches CancelCards unchanged, so the list form 'A','B' is passed
            // through as written.
            return CancelCards("COSMETICS_BAD_RESPONSE", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            return SetCardState("COSMETICS_BAD_RESPONSE", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, cardOldState, cardNewState, "");
        }

        public DataSet InFectionDetailData(string card_no)
        {
            return GetCardDataByCardId(card_no);
        }

        public DataSet LoadingTransfusionData(string strWhere)
        {
            // Counts leave out cancelled cards and states 10 and 30, and group by the
            // reporting-department alias columns. strWhere follows those fixed conditions, so it
            // must start with AND. Only the L join is added here, so conditions naming W would
            // fail.
            return Query("SELECT A.CLINICAL_REPORT_DEPT_ID, A.CLINICAL_REPORT_DEPT_NAME, COUNT(*) AS NUM" + Card + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + strWhere
                + " GROUP BY A.CLINICAL_REPORT_DEPT_ID, A.CLINICAL_REPORT_DEPT_NAME ORDER BY NUM DESC");
        }

        public DataSet LoadingTransfusionChildData(string strWhere)
        {
            // The inner join drops cards that have no products. COUNT(*) counts joined rows rather
            // than cards, so a card listing two products of one category adds to that category
            // once per product row.
            return Query("SELECT D.CATEGORY, COUNT(*) AS NUM" + Card + ProcessLogJoin.L("A.CARD_NO") + " JOIN COSMETICS_BAD_CHILD D ON D.COSE_CARD_NO = A.CARD_NO"
                + " WHERE A.CANCEL_DATA = 0 AND A.REPORT_CARD_STATE NOT IN (10, 30) " + strWhere
                + " GROUP BY D.CATEGORY ORDER BY NUM DESC");
        }

        public DataSet PrintCosmeticsBadResponse(string cardNo)
        {
            // Two statements in one command return the card first and its products second; both
            // reuse the :no parameter.
            return Query("SELECT * FROM COSMETICS_BAD_RESPONSE WHERE CARD_NO = :no; SELECT * FROM COSMETICS_BAD_CHILD WHERE COSE_CARD_NO = :no ORDER BY CHILD_ID", P("no", cardNo));
        }

        public DataSet GetSearchDict()
        {
            // Returns the saved columns for every card type, not just cosmetics cards, ordered by
            // CARD_TYPE.
            return Query("SELECT CARD_TYPE, COLUMN_NAME FROM SEARCH_DICT ORDER BY CARD_TYPE");
        }

        public DataSet SeacrhCosMeticsColumn()
        {
            // Reads PostgreSQL's catalog. ATTNUM > 0 skips system columns, ATTISDROPPED skips
            // dropped ones, and only commented columns are listed, in table column order with
            // upper-cased names. The unquoted name in the regclass literal is folded to lower case
            // when it is resolved.
            return Query("SELECT upper(A.ATTNAME) AS COLUMN_NAME, col_description(A.ATTRELID, A.ATTNUM) AS COMMENTS FROM pg_attribute A"
                + " WHERE A.ATTRELID = 'COSMETICS_BAD_RESPONSE'::regclass AND A.ATTNUM > 0 AND NOT A.ATTISDROPPED AND col_description(A.ATTRELID, A.ATTNUM) IS NOT NULL ORDER BY A.ATTNUM");
        }
    }
}
