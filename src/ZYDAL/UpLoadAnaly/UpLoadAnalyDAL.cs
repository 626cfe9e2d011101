/*
 * Stores and reads uploaded articles (ANNEX_WORD) and their attachments (ANNEX_WORD_OTHER) through
 * the parameterized helpers of AbstractDAL. An attachment ID is taken from getMaxId and then
 * passed to AddArticleReportOtherData, which inserts the row. SetArticleReportOtherTo can later
 * move attachments under an article. The list queries select OtherColumns, which leaves out
 * FILE_CONTENT, and only DownList also reads the stored file bytes.
 */
using System;
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.UpLoadAnaly
{
    /// <summary>
    /// 上传的分析文章（ANNEX_WORD）及其附件（ANNEX_WORD_OTHER：文件在服务器目录 FILE_FULL_PATH 下，文件名 TITLE）
    /// </summary>
    public interface IUpLoadAnaly
    {
        /// <summary>
        /// 新附件的ID（序列 SEQ_ANNEX_WORD_OTHER 的下一个值）
        /// </summary>
        string getMaxId();

        /// <summary>
        /// 增加附件，返回附件ID
        /// </summary>
        decimal AddArticleReportOtherData(decimal Id, decimal articleReportId, string name, string extentName, string filePath, string fileFullPath, byte[] FileContent);
        bool DeleteArticleReportOther(decimal articleReportOtherId);

        /// <summary>
        /// 文章的附件
        /// </summary>
        DataTable GetArticleReportOtherList(decimal articleReportId);
        DataTable GetArticleReportOtherListById(decimal articleReportOtherId);

        /// <summary>
        /// 文章的最大ID，没有文章时为0
        /// </summary>
        string SelectMaxData();

        /// <summary>
        /// 增加文章，返回文章ID，失败时返回-1
        /// </summary>
        decimal AddArticleReport(ANNEX_WORD model);

        /// <summary>
        /// 查询文章，条件中的列为 ANNEX_WORD 的列
        /// </summary>
        DataSet SearchData(string strsql);

        /// <summary>
        /// 把附件（strId：以逗号分隔的附件ID）归到文章下
        /// </summary>
        bool SetArticleReportOtherTo(string strId, decimal articleReportId);
        DataTable GetUploadfile(decimal articleId);

        /// <summary>
        /// 下载附件：文章 fileId 的附件 autoId，含文件内容 FILE_CONTENT
        /// </summary>
        DataTable DownList(int fileId, int autoId);
    }

    public class UpLoadAnalyDAL : AbstractDAL, IUpLoadAnaly
    {
        /// <summary>
        /// The shared column list for attachment reads leaves out FILE_CONTENT, so listing
        /// attachments does not load the file bytes.
        /// </summary>
        private const string OtherColumns = "ID, ARTICLE_REPORT_ID, TITLE, EXTENT_NAME, FILE_PATH, FILE_FULL_PATH";

        public string getMaxId()
        {
            // Each call advances the sequence, so an ID that is fetched but never inserted is
            // skipped, not reused.
            return NextVal("SEQ_ANNEX_WORD_OTHER").ToString();
        }

        public decimal AddArticleReportOtherData(decimal Id, decimal articleReportId, string name, string extentName, string filePath, string fileFullPath, byte[] FileContent)
        {
            ExecuteSql("INSERT INTO ANNEX_WORD_OTHER (ID, ARTICLE_REPORT_ID, TITLE, EXTENT_NAME, FILE_PATH, FILE_FULL_PATH, FILE_CONTENT)"
                + " VALUES (:id, :articleId, :name, :extentName, :filePath, :fileFullPath, :content)",
                P("id", Id), P("articleId", articleReportId), P("name", name), P("extentName", extentName), P("filePath", filePath), P("fileFullPath", fileFullPath), P("content", FileContent));
            // Returns the ID it was given, not a value read back, whatever row count the insert
            // reported.
            return Id;
        }

        public bool DeleteArticleReportOther(decimal articleReportOtherId)
        {
            // True only when a row with that ID existed and was deleted.
            return ExecuteSql("DELETE FROM ANNEX_WORD_OTHER WHERE ID = :id", P("id", articleReportOtherId)) > 0;
        }

        public DataTable GetArticleReportOtherList(decimal articleReportId)
        {
            return Query("SELECT " + OtherColumns + " FROM ANNEX_WORD_OTHER WHERE ARTICLE_REPORT_ID = :articleId ORDER BY ID", P("articleId", articleReportId)).Tables[0];
        }

        public DataTable GetArticleReportOtherListById(decimal articleReportOtherId)
        {
            return Query("SELECT " + OtherColumns + " FROM ANNEX_WORD_OTHER WHERE ID = :id", P("id", articleReportOtherId)).Tables[0];
        }

        public string SelectMaxData()
        {
            // coalesce gives 0 for an empty table, and the scalar comes back as an object that is
            // turned into a string.
            return Convert.ToString(GetSingle("SELECT coalesce(max(ID), 0) FROM ANNEX_WORD"));
        }

        public decimal AddArticleReport(ANNEX_WORD model)
        {
            // Insert writes only the model's non-null properties and the result reads
            // model.ID.Value, so the caller sets ID before calling.
            return Insert("ANNEX_WORD", model) > 0 ? model.ID.Value : -1;
        }

        public DataSet SearchData(string strsql)
        {
            // strsql is placed after WHERE 1=1, so a condition must start with AND, e.g. " AND
            // TITLE LIKE '%x%'". An empty string returns all articles, highest ID first.
            return Query("SELECT * FROM ANNEX_WORD WHERE 1=1 " + strsql + " ORDER BY ID DESC");
        }

        public bool SetArticleReportOtherTo(string strId, decimal articleReportId)
        {
            // CardNoList turns "'3','5'" into {"3","5"}, and these are matched against the ID cast
            // to text. The result is true when at least one attachment was updated.
            return ExecuteSql("UPDATE ANNEX_WORD_OTHER SET ARTICLE_REPORT_ID = :articleId WHERE ID::text = ANY(:ids)", P("articleId", articleReportId), P("ids", CardNoList(strId))) > 0;
        }

        public DataTable GetUploadfile(decimal articleId)
        {
            return GetArticleReportOtherList(articleId);
        }

        public DataTable DownList(int fileId, int autoId)
        {
            // Both conditions must hold, so an attachment ID only matches under its own article.
            return Query("SELECT " + OtherColumns + ", FILE_CONTENT FROM ANNEX_WORD_OTHER WHERE ARTICLE_REPORT_ID = :articleId AND ID = :id", P("articleId", fileId), P("id", autoId)).Tables[0];
        }
    }
}
