/*
 * Serves the new drug adverse-reaction card, which shares DRUG_BAD_ACTION and
 * DRUG_BAD_ACTION_USED_DRUG with the old card. Saving, cancelling and several lookups are
 * forwarded to a fresh old-card DAL built on this object's Transfer and HisDataObj. Edits, the
 * detail queries, the HIS drug search, signature pictures and discussion reads run here.
 * Attachments in DRUG_BAD_ACTION_OTHER get a caller-supplied ID and are tied to a card through
 * ARTICLE_REPORT_ID, the card number without its prefix. SetIsHaveArticleReportOtherData flags the
 * card itself.
 */
using System;
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.DrugBadActionNew
{
    /// <summary>
    /// 药物不良反应/事件报告卡（新版）：与旧版同用表 DRUG_BAD_ACTION 及其药品 DRUG_BAD_ACTION_USED_DRUG，卡号为 CARD_ID（前缀 DE）；
    /// 附件 DRUG_BAD_ACTION_OTHER 按卡号去掉前缀的数字（ARTICLE_REPORT_ID）属于一张卡片；讨论记录为卡片的 DISCUSS_* 列
    /// </summary>
    public interface IDrugBadActionNew
    {
        bool SaveData(DRUG_BAD_ACTION model);
        bool SaveData(DRUG_BAD_ACTION_USED_DRUG model);

        /// <summary>
        /// 修改卡片：写入模型中有值的列，卡片状态除外
        /// </summary>
        bool ModifyData(DRUG_BAD_ACTION model);

        /// <summary>
        /// 保存讨论记录：写入模型中有值的列
        /// </summary>
        bool UpdateData(DRUG_BAD_ACTION model);

        /// <summary>
        /// 删除卡片的药品，cardIdStr 为带引号、逗号分隔的卡号
        /// </summary>
        bool DeleteUsedDrugData(string cardIdStr);

        /// <summary>
        /// 作废卡片，strCardId 为带引号、逗号分隔的卡号
        /// </summary>
        bool CancelData(string strCardId);
        DataSet GetCardDataByCardId(string cardId);
        DataSet GetCardDataByCardIdTL(string cardId);
        DataSet GetDrugBadActionChildData(string CARD_NO);

        /// <summary>
        /// 病人（住院号）最近一张未作废卡片的卡号，没有时为空
        /// </summary>
        string GetCardIdByPatInHosId(string patInHosCode);

        /// <summary>
        /// 查询未作废的卡片：条件中 A 为卡片，DB 为卡片药品的商品名（TRADE_NAME，逗号连接）
        /// </summary>
        DataSet IntegratedQuery(string strSqlT);

        /// <summary>
        /// 明细：每张卡片每个怀疑药品一行；条件中 A 为卡片（PAT_AGE 为数值），B 为怀疑药品，L、X 为流程记录（见 ProcessLogJoin）；年龄段条件已在 strSqlT 中
        /// </summary>
        DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge);

        /// <summary>
        /// 药品明细：本卡片（条件 strSqlT，同上）与用药错误、用药临界差错卡片（条件 strWhere，A 为 MEDICAL_ADVERSE_EVENT 中 PAGE_TYPE 8、9 的卡片，
        /// DEPT_NAME 即上报科室，B 为其相关药品）合在一起；card_state 不为 30 时不含状态 30 的用药错误卡片
        /// </summary>
        DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal);

        /// <summary>
        /// 药品不良反应名称：ACTION_ID、INPUT_CODE、ACTION_NAME，按输入码或名称
        /// </summary>
        DataSet GetDrugBadActionName(string inputStr);

        /// <summary>
        /// strWhere 为 0 时全部，其他按输入码或名称
        /// </summary>
        DataSet GetDrugBadActionName(string inputStr, string strWhere);

        /// <summary>
        /// HIS 药品目录：DRUG_CODE、INPUT_CODE、DRUG_SPEC、FIRM_NAME、DRUG_NAME，按输入码或名称
        /// </summary>
        DataSet GetMzDrugName(string inputStr, string PatId);

        /// <summary>
        /// 同 GetMzDrugName；config_value（MASSUN）为 1 时只列病人（PatId）医嘱中的药品
        /// </summary>
        DataSet GetDrugName(string inputStr, string PatId, string config_value);

        /// <summary>
        /// 住院药品联想的配置 MASSUN：CONFIG_VALUE
        /// </summary>
        DataSet GetMASSUN();

        /// <summary>
        /// 打印：卡片及其药品两个表
        /// </summary>
        DataSet Print(string cardNo);

        /// <summary>
        /// 打印讨论记录：卡片
        /// </summary>
        DataSet PrintTL(string cardNo);

        /// <summary>
        /// 职能科室审核人的签名图片 HLB_BLACK_PIC
        /// </summary>
        DataSet GETPICHLB(string cardNo);

        /// <summary>
        /// 科主任审核人的签名图片 HSZ_BLACK_PIC
        /// </summary>
        DataSet GETPICHSZ(string cardNo);

        /// <summary>
        /// 附件表中最大的ID，没有附件时为空
        /// </summary>
        string getMaxId();

        /// <summary>
        /// 保存一个附件，返回其ID，失败时为0
        /// </summary>
        decimal UpLoadFileDrug(decimal Id, decimal articleReportId, string name, string extentName, string dateStrName, string filePath, string fileFullPath,
            string type, string FileType, string FileTypeText, string Remark, byte[] FileContent);

        /// <summary>
        /// 附件（strId 为逗号分隔的附件ID）归到卡片 articleReportId
        /// </summary>
        bool SetArticleReportOtherTo(string strId, decimal articleReportId);

        /// <summary>
        /// 修改附件（strOtherId 为逗号分隔的附件ID）的文件类型和说明
        /// </summary>
        bool UpdateFileInfo(string strOtherId, string FileType, string FileTypeText, string UpLoadRemark);
        bool DeleteArticleReportOther(string articleReportOtherId);

        /// <summary>
        /// 卡片的 type 类附件
        /// </summary>
        DataTable GetArticleReportOtherList(decimal articleReportId, string type);

        /// <summary>
        /// 卡片中ID为 auto_id 的附件
        /// </summary>
        DataTable GetArticleReportOtherList(decimal articleReportId, decimal auto_id);
        DataTable GetArticleReportOtherListById(string articleReportOtherId);

        /// <summary>
        /// 卡片是否有附件（IS_HAVE_OTHER）
        /// </summary>
        bool SetIsHaveArticleReportOtherData(decimal articleReportId, decimal value);
    }

    public class DrugBadActionNewDAL : AbstractDAL, IDrugBadActionNew
    {
        /// <summary>
        /// 与旧版卡片同表（DRUG_BAD_ACTION）同样的增加、作废、查询由旧版卡片的DAL做
        /// </summary>
        private DrugBadAction.DrugBadActionDAL OldCard
        {
            // A new instance is built on every access, copying Transfer and HisDataObj, so each
            // forwarded call runs on this object's values and no state survives between calls.
            get { return new DrugBadAction.DrugBadActionDAL { Transfer = Transfer, HisDataObj = HisDataObj }; }
        }

        //明细查询中的 A：本卡片（PAT_AGE 转为数值）
        private const string DrugCard = " FROM (SELECT CARD_ID, CARD_NO, PAT_NAME, SEX_NAME, CASE WHEN PAT_AGE ~ '^[0-9]+(\\.[0-9]+)?$' THEN CAST(PAT_AGE AS numeric) END AS PAT_AGE,"
            + " DEPT_ID, DEPT_NAME, USER_SYS_ID, REPORTER_NAME, REPORT_DATE, DRUG_BAD_ACTION_NAME, DRUG_BAD_ACTION_TIME, EVENT_GRATE, EVENT_GRATE_CHILD, REPORT_POSITION,"
            + " EXAMINE_VERIFY_RESULT, CANCEL_DATA FROM DRUG_BAD_ACTION) A"
            + " LEFT JOIN DRUG_BAD_ACTION_USED_DRUG B ON B.CARD_ID = A.CARD_ID AND B.USED_DRUG_TYPE = '怀疑药品'";

        /// <summary>
        /// Uses the same 13-column layout as the old card's list, so it can head the UNION ALL with
        /// MedicalDrugCard. PAT_AGE is DrugCard's number cast back to text, so '45' shows as 45,
        /// while an age such as '3个月' shows empty.
        /// </summary>
        private const string DrugColumns = "SELECT A.CARD_NO, '药物不良反应/事件' AS CARD_NAME, A.PAT_NAME, A.SEX_NAME, A.PAT_AGE::varchar AS PAT_AGE, A.DEPT_ID, A.DEPT_NAME, A.USER_SYS_ID, A.REPORT_DATE,"
            + " A.EVENT_GRATE, A.EXAMINE_VERIFY_RESULT AS CARD_STATE, B.GENERIC_NAME, B.TRADE_NAME";


        /// <summary>
        /// The OR pair is bracketed so that GetDrugName's appended AND DRUG_CODE IN (...) limits
        /// both matches. Each caller adds its own ORDER BY.
        /// </summary>
        private const string HisDrug = "SELECT DRUG_CODE, INPUT_CODE, DRUG_SPEC, FIRM_NAME, DRUG_NAME FROM HIS.DRUG_DICT"
            + " WHERE (upper(INPUT_CODE) LIKE upper(:code) || '%' OR DRUG_NAME LIKE '%' || :code || '%')";

        /// <summary>
        /// Attachment reads leave out FILE_CONTENT, so listing never loads the stored bytes.
        /// </summary>
        private const string OtherColumns = "SELECT ID, ARTICLE_REPORT_ID, NAME, EXTENT_NAME, DATE_STR_NAME, FILE_PATH, FILE_FULL_PATH, TYPE, FILE_TYPE, FILE_TYPE_TEXT, REMARK FROM DRUG_BAD_ACTION_OTHER";

        /// <summary>
        /// 逗号分隔的附件ID
        /// </summary>
        private static decimal[] OtherIds(string strId)
        {
            // Each piece from CardNoList is parsed with Convert.ToDecimal. One non-numeric piece
            // throws FormatException before any SQL runs.
            return Array.ConvertAll(CardNoList(strId), Convert.ToDecimal);
        }

        public bool SaveData(DRUG_BAD_ACTION model)
        {
            return OldCard.SaveData(model);
        }

        public bool SaveData(DRUG_BAD_ACTION_USED_DRUG model)
        {
            return OldCard.SaveData(model);
        }

        public bool ModifyData(DRUG_BAD_ACTION model)
        {
            //卡片状态不在此修改：页面修改后按原状态经 UpdateCardState 修改
            decimal? state = model.EXAMINE_VERIFY_RESULT;
            // Clearing the state and restoring it after Update hands the caller's model back with
            // the state value it came in with.
            model.EXAMINE_VERIFY_RESULT = null;
            int rows = Update("DRUG_BAD_ACTION", model, "CARD_ID");
            model.EXAMINE_VERIFY_RESULT = state;
            return rows > 0;
        }

        public bool UpdateData(DRUG_BAD_ACTION model)
        {
            // Unlike ModifyData, EXAMINE_VERIFY_RESULT is not cleared, so the model's state goes
            // to Update as it stands.
            return Update("DRUG_BAD_ACTION", model, "CARD_ID") > 0;
        }

        public bool DeleteUsedDrugData(string cardIdStr)
        {
            // The ids are bound as one array parameter and matched with = ANY, not pasted into the
            // SQL. The ">= 0" test keeps a card without drugs a success.
            return ExecuteSql("DELETE FROM DRUG_BAD_ACTION_USED_DRUG WHERE CARD_ID = ANY(:cardIds)", P("cardIds", CardNoList(cardIdStr))) >= 0;
        }

        public bool CancelData(string strCardId)
        {
            return OldCard.CancelData(strCardId);
        }

        public DataSet GetCardDataByCardId(string cardId)
        {
            return OldCard.GetCardDataByCardId(cardId);
        }

        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            // Returns only identity columns and the DISCUSS_* discussion fields; PrintTL returns
            // this same result.
            return Query("SELECT A.CARD_ID, A.CARD_NO, A.PAT_NAME, A.DEPT_NAME, A.REPORTER_NAME, A.REPORT_DATE, A.DISCUSS_DEPT, A.DISCUSS_DATE, A.DISCUSS_HOST, A.DISCUSS_TAKER,"
                + " A.DISCUSS_PARTICIPANTS, A.DISCUSS_EVENT_COURSE, A.DISCUSS_SCIENTIFIC_COMMITTEE, A.DISCUSS_DEPT_OPINIONS, A.DISCUSS_MEASURES"
                + " FROM DRUG_BAD_ACTION A WHERE A.CARD_ID = :cardId", P("cardId", cardId));
        }

        public DataSet GetDrugBadActionChildData(string CARD_NO)
        {
            return OldCard.GetDrugBadActionChildData(CARD_NO);
        }

        public string GetCardIdByPatInHosId(string patInHosCode)
        {
            return OldCard.GetCardIdByPatInHosId(patInHosCode);
        }

        public DataSet IntegratedQuery(string strSqlT)
        {
            return OldCard.IntegratedQuery(strSqlT);
        }

        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string SelectAge)
        {
            // DrugCard here turns PAT_AGE itself into a number (digits with an optional decimal
            // part, else NULL). Age ranges in strSqlT therefore test A.PAT_AGE, and a card with
            // two suspected drugs gives two rows.
            return Query(DrugColumns + DrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE 1=1 " + strSqlT + " ORDER BY REPORT_DATE DESC");
        }

        public DataSet DetailPageToAskQueryDataTable(string strSqlT, string strWhere, string card_state, string OverTimeDeal)
        {
            // Builds the same two-branch union as the old card and reuses its MedicalDrugCard.
            // Only the second branch's state filter differs: with card_state other than "30", null
            // included, just state 30 is removed, so state 10 cards stay.
            return Query(DrugColumns + DrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.EXAMINE_VERIFY_RESULT") + " " + strSqlT
                + " UNION ALL " + DrugBadAction.DrugBadActionDAL.MedicalDrugCard + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO")
                + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.REPORT_CARD_STATE") + (card_state != "30" ? " AND A.REPORT_CARD_STATE <> 30" : "") + " " + strWhere
                + " ORDER BY REPORT_DATE DESC");
        }

        public DataSet GetDrugBadActionName(string inputStr)
        {
            return OldCard.GetDrugBadActionName(inputStr);
        }

        public DataSet GetDrugBadActionName(string inputStr, string strWhere)
        {
            return OldCard.GetDrugBadActionName(inputStr, strWhere);
        }

        public DataSet GetMzDrugName(string inputStr, string PatId)
        {
            return Query(HisDrug + " ORDER BY DRUG_CODE", P("code", inputStr));
        }

        public DataSet GetDrugName(string inputStr, string PatId, string config_value)
        {
            // Only the exact string "1" narrows the list. Null, empty or any other value, e.g.
            // when GetMASSUN finds no row, gives the full catalog.
            if (config_value == "1")
            {
                // Keeps catalog drugs found in HIS.DRUG_ORDER with PAT_CODE equal to PatId, the
                // column SearchNoReport matches against an inpatient code. A drug ordered twice
                // still appears once, since IN only tests membership.
                return Query(HisDrug + " AND DRUG_CODE IN (SELECT DRUG_CODE FROM HIS.DRUG_ORDER WHERE PAT_CODE = :patId) ORDER BY DRUG_CODE", P("code", inputStr), P("patId", PatId));
            }
            return Query(HisDrug + " ORDER BY DRUG_CODE", P("code", inputStr));
        }

        public DataSet GetMASSUN()
        {
            // The config name is fixed. When the row is missing, the result is an empty table, and
            // the caller must check for that before reading CONFIG_VALUE.
            return Query("SELECT CONFIG_VALUE FROM ZYXT.SYSCONFIG_DRUG WHERE CONFIG_NAME = 'MASSUN'");
        }

        public DataSet Print(string cardNo)
        {
            DataSet ds = Query("SELECT A.* FROM DRUG_BAD_ACTION A WHERE A.CARD_ID = :cardId;"
                + " SELECT B.* FROM DRUG_BAD_ACTION_USED_DRUG B WHERE B.CARD_ID = :cardId ORDER BY B.ID", P("cardId", cardNo));
            ds.Tables[0].TableName = "DRUG_BAD_ACTION";
            ds.Tables[1].TableName = "DRUG_BAD_ACTION_USED_DRUG";
            return ds;
        }

        public DataSet PrintTL(string cardNo)
        {
            return GetCardDataByCardIdTL(cardNo);
        }

        public DataSet GETPICHLB(string cardNo)
        {
            // The JOIN runs before LIMIT 1. The result is the picture of the newest CARD_TYPE 2 or
            // 22 log entry whose handler has a USER_BLACK_PIC row; entries by users without a
            // picture are passed over.
            return Query("SELECT U.BLACK_PIC AS HLB_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE IN (2, 22) ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public DataSet GETPICHSZ(string cardNo)
        {
            // Same lookup, restricted to CARD_TYPE 43 and returned as HSZ_BLACK_PIC.
            return Query("SELECT U.BLACK_PIC AS HSZ_BLACK_PIC FROM DATA_PROCESSING_LOG L JOIN USER_BLACK_PIC U ON U.USER_SYS_ID = L.PROCESSE_USER_ID"
                + " WHERE L.CARD_NO = :cardNo AND L.CARD_TYPE = 43 ORDER BY L.PROCESSE_DATE DESC LIMIT 1", P("cardNo", cardNo));
        }

        public string getMaxId()
        {
            // MAX over no rows is NULL, which Convert.ToString turns into an empty string.
            // UpLoadFileDrug takes its ID from the caller, and no other ID source exists in this
            // class.
            return Convert.ToString(GetSingle("SELECT MAX(ID) FROM DRUG_BAD_ACTION_OTHER"));
        }

        public decimal UpLoadFileDrug(decimal Id, decimal articleReportId, string name, string extentName, string dateStrName, string filePath, string fileFullPath,
            string type, string FileType, string FileTypeText, string Remark, byte[] FileContent)
        {
            // All twelve values are bound as parameters, FILE_CONTENT as the byte array.
            // ARTICLE_REPORT_ID can be set here or changed later through SetArticleReportOtherTo.
            int rows = ExecuteSql("INSERT INTO DRUG_BAD_ACTION_OTHER (ID, ARTICLE_REPORT_ID, NAME, EXTENT_NAME, DATE_STR_NAME, FILE_PATH, FILE_FULL_PATH, TYPE, FILE_TYPE, FILE_TYPE_TEXT, REMARK, FILE_CONTENT)"
                + " VALUES (:id, :articleReportId, :name, :extentName, :dateStrName, :filePath, :fileFullPath, :type, :fileType, :fileTypeText, :remark, :fileContent)",
                P("id", Id), P("articleReportId", articleReportId), P("name", name), P("extentName", extentName), P("dateStrName", dateStrName), P("filePath", filePath),
                P("fileFullPath", fileFullPath), P("type", type), P("fileType", FileType), P("fileTypeText", FileTypeText), P("remark", Remark), P("fileContent", FileContent));
            // On success the caller's Id comes back (57 in, 57 out); 0 means no row was inserted.
            return rows > 0 ? Id : 0;
        }

        public bool SetArticleReportOtherTo(string strId, decimal articleReportId)
        {
            // True when at least one listed attachment exists and is moved; ids that match nothing
            // are ignored.
            return ExecuteSql("UPDATE DRUG_BAD_ACTION_OTHER SET ARTICLE_REPORT_ID = :articleReportId WHERE ID = ANY(:ids)",
                P("articleReportId", articleReportId), P("ids", OtherIds(strId))) > 0;
        }

        public bool UpdateFileInfo(string strOtherId, string FileType, string FileTypeText, string UpLoadRemark)
        {
            // Every listed attachment gets the same type, text and remark. The result is false
            // when none of the ids exist.
            return ExecuteSql("UPDATE DRUG_BAD_ACTION_OTHER SET FILE_TYPE = :fileType, FILE_TYPE_TEXT = :fileTypeText, REMARK = :remark WHERE ID = ANY(:ids)",
                P("fileType", FileType), P("fileTypeText", FileTypeText), P("remark", UpLoadRemark), P("ids", OtherIds(strOtherId))) > 0;
        }

        public bool DeleteArticleReportOther(string articleReportOtherId)
        {
            // The string id goes through Convert.ToDecimal before binding, so a non-numeric id
            // throws. The result is true only when a row was deleted.
            return ExecuteSql("DELETE FROM DRUG_BAD_ACTION_OTHER WHERE ID = :id", P("id", Convert.ToDecimal(articleReportOtherId))) > 0;
        }

        public DataTable GetArticleReportOtherList(decimal articleReportId, string type)
        {
            // Tables[0] is returned directly, sorted by ID; it is an empty table when the card has
            // no attachment of that type.
            return Query(OtherColumns + " WHERE ARTICLE_REPORT_ID = :articleReportId AND TYPE = :type ORDER BY ID", P("articleReportId", articleReportId), P("type", type)).Tables[0];
        }

        public DataTable GetArticleReportOtherList(decimal articleReportId, decimal auto_id)
        {
            // The card and the attachment ID must both match, so an ID that belongs to another
            // card yields an empty table.
            return Query(OtherColumns + " WHERE ARTICLE_REPORT_ID = :articleReportId AND ID = :id", P("articleReportId", articleReportId), P("id", auto_id)).Tables[0];
        }

        public DataTable GetArticleReportOtherListById(string articleReportOtherId)
        {
            // Looks up by attachment ID alone, whichever card it belongs to.
            return Query(OtherColumns + " WHERE ID = :id", P("id", Convert.ToDecimal(articleReportOtherId))).Tables[0];
        }

        /// <summary>
        /// Compares CARD_ID without its first two characters, as text, with
        /// articleReportId.ToString(). Card DE1024 matches 1024, but a stored DE01024 would not,
        /// because '01024' differs from '1024'. Both values are bound as strings.
        /// </summary>
        public bool SetIsHaveArticleReportOtherData(decimal articleReportId, decimal value)
        {
            //卡号去掉前缀 DE 即 articleReportId
            return ExecuteSql("UPDATE DRUG_BAD_ACTION SET IS_HAVE_OTHER = :value WHERE substr(CARD_ID, 3) = :articleReportId",
                P("value", value.ToString()), P("articleReportId", articleReportId.ToString())) > 0;
        }
    }
}
