/*
 * Stores and queries hospital infection report cards, keyed by INFECT_NO, with their
 * infection-site rows in HOS_INFECT_AREA_DATE, which point back to a card through CARD_NO. It also
 * reads three lookup dictionaries and produces two grouped counts. Both card lists build on the
 * Card fragment, so they exclude cancelled cards and take a caller filter appended after it. The
 * site queries and the per-site statistic link sites to cards by CARD_NO = INFECT_NO.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.HospitaInfection
{
    /// <summary>
    /// 医院感染报告卡 HOSPITAL_INFECTION_MODEL（卡号 INFECT_NO，状态 CARD_TYPE）及感染部位 HOS_INFECT_AREA_DATE
    /// </summary>
    public interface IHospitaInfection
    {
        /// <summary>
        /// 下一个卡片ID（序列 SEQ_HOSPITAL_INFECTION_MODEL）
        /// </summary>
        string GetMaxIdentityKey();
        /// <summary>
        /// Returns only entries with FLAG_INVALID = 0, in ORDER_NO order. The two dictionary reads
        /// below follow the same rule.
        /// </summary>
        DataSet GetCausateAgentList();
        DataSet GetAntibioticName();
        DataSet GetInfectAreaNameFromDict();
        bool SaveHospitaInfectionData(Model.HOSPITAL_INFECTION_MODEL model);
        bool SaveHospitaInfectionChildData(Model.HOS_INFECT_AREA_DATE model);
        bool UdateHospitaInfectionData(Model.HOSPITAL_INFECTION_MODEL model);

        /// <summary>
        /// 卡片列表（未作废）：A 卡片，A_C 上报科室
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 打印：卡片及其感染部位两个表
        /// </summary>
        DataSet GetList(string strWhere, string cardNo);

        /// <summary>
        /// 作废：cardId 为一个卡号或 'A','B' 形式的卡号列表
        /// </summary>
        bool DeleteList(string cardId);

        /// <summary>
        /// cardOldState 为空时不看原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState);

        /// <summary>
        /// 删除卡片的感染部位（没有时也成功）
        /// </summary>
        bool DeleteListForChildData(string cardNo);
        DataSet GetInfectAreaAndDate(string strSqlT);

        /// <summary>
        /// 按感染科室统计（NUM），T 卡片
        /// </summary>
        DataSet LoadingHosInfectData(string strWhere);

        /// <summary>
        /// 按感染部位统计（NUM），T 卡片
        /// </summary>
        DataSet LoadingHosInfectAreaData(string strWhere);
    }

    public class HospitaInfectionDAL : AbstractDAL, IHospitaInfection
    {
        /// <summary>
        /// Table name shared by insert and update; the other queries spell the name out.
        /// </summary>
        private const string Table = "HOSPITAL_INFECTION_MODEL";

        //卡片及上报科室
        private const string Card = " FROM HOSPITAL_INFECTION_MODEL A LEFT JOIN (SELECT DEPTID AS DEPT_ID_SYS FROM DEPARTMENT) A_C ON A_C.DEPT_ID_SYS = A.DEPT_ID WHERE A.CANCEL_DATA = 0 ";

        public string GetMaxIdentityKey()
        {
            return NextVal("SEQ_HOSPITAL_INFECTION_MODEL").ToString();
        }

        public DataSet GetCausateAgentList()
        {
            return Query("SELECT CAUSATIVE_AGENT_ID, CAUSATIVE_AGENT_NAME, INPUT_CODE FROM CAUSATIVE_AGENT_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public DataSet GetAntibioticName()
        {
            return Query("SELECT ANTIBIOTIC_ID, ANTIBIOTIC_NAME, INPUT_CODE FROM ANTIBIOTIC_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public DataSet GetInfectAreaNameFromDict()
        {
            return Query("SELECT INFECT_AREA_ID, INFECT_AREA_NAME, INPUT_CODE FROM INFECT_AREA_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool SaveHospitaInfectionData(Model.HOSPITAL_INFECTION_MODEL model)
        {
            return Insert(Table, model) > 0;
        }

        public bool SaveHospitaInfectionChildData(Model.HOS_INFECT_AREA_DATE model)
        {
            return Insert("HOS_INFECT_AREA_DATE", model) > 0;
        }

        public bool UdateHospitaInfectionData(Model.HOSPITAL_INFECTION_MODEL model)
        {
            // Keys the update on INFECT_NO, while site rows refer to the card through their
            // CARD_NO column.
            return Update(Table, model, "INFECT_NO") > 0;
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere follows WHERE A.CANCEL_DATA = 0 from Card, so it must be empty or begin
            // with AND. It may use alias A or A_C.DEPT_ID_SYS. The LEFT JOIN keeps cards whose
            // DEPT_ID is missing from DEPARTMENT; for those, DEPT_ID_SYS is null. The highest
            // AUTO_ID comes first.
            return Query("SELECT A.*" + Card + strWhere + " ORDER BY A.AUTO_ID DESC");
        }

        public DataSet GetList(string strWhere, string cardNo)
        {
            // Sends two statements in one command. cardNo binds only the second, so strWhere must
            // itself narrow the first statement to the same card. Site rows come back in
            // ORDER_INDEX order.
            return Query("SELECT A.*" + Card + strWhere + "; SELECT * FROM HOS_INFECT_AREA_DATE WHERE CARD_NO = :no ORDER BY ORDER_INDEX", P("no", cardNo));
        }

        public bool DeleteList(string cardId)
        {
            // Passes only the card table to CancelCards, so site rows in HOS_INFECT_AREA_DATE are
            // not touched here.
            return CancelCards("HOSPITAL_INFECTION_MODEL", "INFECT_NO", cardId);
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
            // The state of an infection card lives in CARD_TYPE and is matched by INFECT_NO.
            return SetCardState("HOSPITAL_INFECTION_MODEL", "INFECT_NO", "CARD_TYPE", CARD_NO, cardOldState, cardNewState, "");
        }

        public bool DeleteListForChildData(string cardNo)
        {
            ExecuteSql("DELETE FROM HOS_INFECT_AREA_DATE WHERE CARD_NO = :no", P("no", cardNo));
            // Returns true whatever number of rows was deleted. A card's sites can therefore be
            // replaced by deleting them all here and inserting each one again with
            // SaveHospitaInfectionChildData.
            return true;
        }

        public DataSet GetInfectAreaAndDate(string strSqlT)
        {
            // strSqlT must be empty or begin with AND. No cancelled-card check applies to site
            // rows.
            return Query("SELECT * FROM HOS_INFECT_AREA_DATE WHERE 1=1 " + strSqlT + " ORDER BY ORDER_INDEX");
        }

        public DataSet LoadingHosInfectData(string strWhere)
        {
            // Counts cards per INFECT_DEPT. strWhere filters through alias T and must begin with
            // AND. Example: three uncancelled cards for one department give that department NUM 3,
            // listed ahead of departments with fewer cards.
            return Query("SELECT T.INFECT_DEPT, COUNT(*) AS NUM FROM HOSPITAL_INFECTION_MODEL T WHERE T.CANCEL_DATA = 0 " + strWhere
                + " GROUP BY T.INFECT_DEPT ORDER BY NUM DESC");
        }

        public DataSet LoadingHosInfectAreaData(string strWhere)
        {
            // The inner join counts site rows, not cards. A card with two sites adds 1 to each
            // site's NUM, and a card with no site rows is not counted at all.
            return Query("SELECT D.HOS_INFECT_AREA, COUNT(*) AS NUM FROM HOSPITAL_INFECTION_MODEL T JOIN HOS_INFECT_AREA_DATE D ON D.CARD_NO = T.INFECT_NO WHERE T.CANCEL_DATA = 0 " + strWhere
                + " GROUP BY D.HOS_INFECT_AREA ORDER BY NUM DESC");
        }
    }
}
