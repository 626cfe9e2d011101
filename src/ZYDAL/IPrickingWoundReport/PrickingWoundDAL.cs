/*
 * Provides the same four operations for three separate report-card tables: sharps injuries,
 * inpatient drug administration errors and inpatient falls from bed. For each table it takes a new
 * ID from the table's own sequence, inserts a model, updates it by CARD_NO, and reads one card
 * back by CARD_NO. The methods share no state, and each is a single AbstractDAL call, so the three
 * tables never affect one another.
 */
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.IPrickingWoundReport
{
    /// <summary>
    /// 锐器伤登记表、住院患者给药差错报告登记表、住院患者跌倒/坠床登记表
    /// </summary>
    public interface IPrickingWound
    {
        /// <summary>
        /// 锐器伤登记表新卡片的ID（序列 SEQ_PRICKING_WOUND 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        bool AddData(PRICKING_WOUND model);

        /// <summary>
        /// 按卡号修改锐器伤登记表
        /// </summary>
        bool UpdatePrickingWoundReport(PRICKING_WOUND model);
        /// <summary>
        /// Reads by CARD_NO alone with no cancelled-card filter, like the other two single-card
        /// reads.
        /// </summary>
        DataSet GetPrickingWoundReporCardNo(string CARD_NO);

        /// <summary>
        /// 给药差错报告登记表新卡片的ID（序列 SEQ_HOSPITAL_GIVE_DRUG_ERROR 的下一个值）
        /// </summary>
        string GetMaxDosingErrorsKey();
        bool AddDataDosingErrors(HOSPITAL_GIVE_DRUG_ERROR model);

        /// <summary>
        /// 按卡号修改给药差错报告登记表
        /// </summary>
        bool UpdateInpatientDosingErrorsCardNo(HOSPITAL_GIVE_DRUG_ERROR model);
        DataSet GetInpatientDosingErrorsCardNot(string CARD_NO);

        /// <summary>
        /// 跌倒/坠床登记表新卡片的ID（序列 SEQ_TUMBLE_DROP_BED 的下一个值）
        /// </summary>
        string GetMaxTumbleDropBedKey();
        bool AddTumbleDropBed(TUMBLE_DROP_BED model);

        /// <summary>
        /// 按卡号修改跌倒/坠床登记表
        /// </summary>
        bool UpdateTumbleDropBedReportCardNo(TUMBLE_DROP_BED model);
        DataSet GetTumbleDropBedReportCardNo(string CARD_NO);
    }

    public class PrickingWoundDAL : AbstractDAL, IPrickingWound
    {
        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_PRICKING_WOUND").ToString();
        }

        public bool AddData(PRICKING_WOUND model)
        {
            // True when Insert reports at least one row; the other two inserts use the same test.
            return Insert("PRICKING_WOUND", model) > 0;
        }

        public bool UpdatePrickingWoundReport(PRICKING_WOUND model)
        {
            // CARD_NO is the key column, so a model with an unknown card number reports no rows
            // and returns false.
            return Update("PRICKING_WOUND", model, "CARD_NO") > 0;
        }

        public DataSet GetPrickingWoundReporCardNo(string CARD_NO)
        {
            return Query("SELECT * FROM PRICKING_WOUND WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public string GetMaxDosingErrorsKey()
        {
            // Each table draws from its own sequence, so IDs are unique within a table, not across
            // all three.
            return NextVal("SEQ_HOSPITAL_GIVE_DRUG_ERROR").ToString();
        }

        public bool AddDataDosingErrors(HOSPITAL_GIVE_DRUG_ERROR model)
        {
            return Insert("HOSPITAL_GIVE_DRUG_ERROR", model) > 0;
        }

        public bool UpdateInpatientDosingErrorsCardNo(HOSPITAL_GIVE_DRUG_ERROR model)
        {
            return Update("HOSPITAL_GIVE_DRUG_ERROR", model, "CARD_NO") > 0;
        }

        public DataSet GetInpatientDosingErrorsCardNot(string CARD_NO)
        {
            return Query("SELECT * FROM HOSPITAL_GIVE_DRUG_ERROR WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public string GetMaxTumbleDropBedKey()
        {
            return NextVal("SEQ_TUMBLE_DROP_BED").ToString();
        }

        public bool AddTumbleDropBed(TUMBLE_DROP_BED model)
        {
            return Insert("TUMBLE_DROP_BED", model) > 0;
        }

        public bool UpdateTumbleDropBedReportCardNo(TUMBLE_DROP_BED model)
        {
            return Update("TUMBLE_DROP_BED", model, "CARD_NO") > 0;
        }

        public DataSet GetTumbleDropBedReportCardNo(string CARD_NO)
        {
            return Query("SELECT * FROM TUMBLE_DROP_BED WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }
    }
}
