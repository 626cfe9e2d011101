/*
 * Business layer for articles and their attachment files, passing calls to the IUpLoadAnaly data
 * layer bound to the transfer given at construction. Adding an article computes the next ID from
 * the current maximum, inserts the article, then links pending attachment rows to it, and returns
 * 0 to signal failure. Deleting an attachment reads its row to build the file path, deletes the
 * row, then removes the file from disk. The id-based reads return null without querying when the
 * id is 0 or negative.
 */
using System;
using System.Data;
using ZYModel.ZYAERS;
using ZYDAL;
using ZYModel;
using TelbeTo;
using ZYUtilTools;
using System.IO;



namespace ZYBLL.UpLoadAnaly
{
    public class UpLoadAnalyBll : AbstractBLL
    {
        #region 构造函数
        /// <summary>
        /// 构造函数1
        /// </summary>
        public UpLoadAnalyBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// 构造函数2
        /// </summary>
        public UpLoadAnalyBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
        #endregion

        #region 得到当前表的ID最大值
        /// <summary>
        /// 得到当前表的ID最大值
        /// </summary>
        public string getMaxId()
        {
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.getMaxId();

        }
        #endregion

        #region 添加附件
        public decimal AddArticleReportOtherData(decimal Id,decimal articleReportId, string name, string extentName, string filePath, string fileFullPath, byte[] FileContent)
        {

            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.AddArticleReportOtherData(Id, articleReportId, name, extentName, filePath, fileFullPath, FileContent);
        }
        #endregion

        #region 删除附件

        /// <summary>
        /// 删除附件
        /// </summary>
        public bool DeleteArticleReportOther(decimal articleReportOtherId)
        {
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            // The row is read first because the file path comes from it. A non-positive or unknown
            // id leaves dt null or empty, and the method returns false without touching anything.
            DataTable dt = GetArticleReportOtherListById(articleReportOtherId);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The path is FILE_FULL_PATH followed directly by TITLE as the file name. For
                // example, files/ and a.doc give files/a.doc. No separator is inserted, so
                // FILE_FULL_PATH has to end with one.
                string fileFullPath = dt.Rows[0]["FILE_FULL_PATH"] + dt.Rows[0]["TITLE"].ToString();

                //1、先删除数据
                bool isSuccess = dalRe.DeleteArticleReportOther(articleReportOtherId);

                // If the row was not deleted, the file is kept as well.
                if(!isSuccess)
                    return false;

                //2、再删除文件
                decimal returnvalue = Convert.ToDecimal(dt.Rows[0]["ARTICLE_REPORT_ID"]);
                DataTable dtOhter = GetArticleReportOtherList(returnvalue);
                // Calls the string overload. Because the row is already deleted, a false result
                // from the file step lets BUpLoadAnaly roll the transfer back.
                return DeleteArticleReportOther(fileFullPath);
            }
            return false;
        }

        public bool DeleteArticleReportOther(string fileFullPath)
        {
            try
            {
                FileInfo Info = new FileInfo(fileFullPath);
                // The folder check avoids the exception FileInfo.Delete throws for a missing
                // directory. A missing file inside an existing folder is not an error for
                // FileInfo.Delete, so that case also returns true.
                if (Info.Directory != null && Info.Directory.Exists)
                {
                    Info.Delete();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors such as denied access are logged and reported as false.
                ZYHISDAL.ErrorLog.AddErrorLog("DeleteArticleReportOther、删除服务器上的文件", ex, this.GetType().Name);
                return false;
            }
        }
        #endregion

        #region 获取附件数据

        /// <summary>
        /// 获取附件数据
        /// </summary>
        /// <param name="articleReportId">文章id</param>
        public DataTable GetArticleReportOtherList(decimal articleReportId)
        {
            if (articleReportId <= 0)
                return null;
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.GetArticleReportOtherList(articleReportId);
        }

        /// <summary>
        /// 根据ID获取附件数据
        /// </summary>
        /// <param name="articleReportOtherId">附件id</param>
        public DataTable GetArticleReportOtherListById(decimal articleReportOtherId)
        {
            if (articleReportOtherId <= 0)
                return null;
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.GetArticleReportOtherListById(articleReportOtherId);
        }
        #endregion
                
  

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="model">文章模型</param>
        /// <returns>文章ID</returns>
        public decimal AddArticleReport(ANNEX_WORD model,string strOtherId)
        {
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalMax = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            // SelectMaxData gives the current maximum ID as text. For example, 41 makes the new
            // article ID 42, and an empty string makes it 0.
            string maxId= dalMax.SelectMaxData();
            int idString;
            if (maxId == "")
            {
                idString = 0;
            }
            else
            {
                // Text that is not an integer throws FormatException. In AddContent that exception
                // triggers the rollback.
                idString = Convert.ToInt32(maxId);
                idString++;
            }
            model.ID = idString;
            decimal returnArticleReportId= dalRe.AddArticleReport(model);

            // A negative insert result becomes 0 so the caller's greater-than-zero test treats it
            // as failure. A result of 0 also passes through as 0.
            if (returnArticleReportId < 0) return 0;

            // A failed attachment link returns 0 as well, even though the article insert was
            // already issued on the transfer.
            bool isSuccess = SetArticleReportOtherTo(strOtherId, returnArticleReportId);
            if (!isSuccess) return 0;

            return returnArticleReportId;
        }


        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="strsql">查询条件</param>
        /// <returns>DataSet集</returns>
        public DataSet SearchData(string strsql)
        {
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.SearchData(strsql);
        }


        /// <summary>
        /// 更新附件表格
        /// </summary>
        /// <param name="strId">需要更改的id</param>
        /// <param name="articleReportId">文章id</param>
        /// <returns>true成功,false失败</returns>
        public bool SetArticleReportOtherTo(string strId, decimal articleReportId)
        {
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            // An empty strId means there is nothing to link and counts as success. A negative
            // article id also returns true without a call.
            if (string.IsNullOrEmpty(strId) || articleReportId<0 ) return true;

            return dalRe.SetArticleReportOtherTo(strId, articleReportId);
           
        }



        /// <summary>
        /// 获取此文章附件
        /// </summary>
        /// <param name="articleId">文章id</param>
        public DataTable GetUploadfile(decimal articleId)
        {
            if (articleId <= 0)
                return null;
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.GetUploadfile(articleId);
        }
        /// <summary>
        /// 下载附件
        /// </summary>
        /// <param name="fileId">文件关联id</param>
        /// <param name="autoId">附件表id</param>
        public DataTable DownList(int fileId, int autoId)
        {
             // Only fileId is range-checked. autoId is passed through as given.
             if (fileId <= 0)
                return null;
            ZYDAL.UpLoadAnaly.IUpLoadAnaly dalRe = this.GetDALInstance<ZYDAL.UpLoadAnaly.IUpLoadAnaly>(this.transfer);
            return dalRe.DownList(fileId, autoId);
        }

    }
}
