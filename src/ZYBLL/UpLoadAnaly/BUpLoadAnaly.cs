/*
 * Serves AJAX requests for articles and their attachments. The constructor reads the "para"
 * request value and runs the matching handler. Each handler reads fields through ZYXmlAjaxGet,
 * calls UpLoadAnalyBll and writes one reply through ZYXmlAjaxSend. The add and delete handlers
 * hand a Transfer to the BLL, then call ExecuteAll when the BLL reports success and RollbackTran
 * otherwise. The search handler builds a WHERE fragment from the login permission, department and
 * title, escaping quotes with SqlEscape. An exception that escapes a handler before its Send call
 * is logged by the constructor and leaves the request without a reply.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ZYModel.ZYAERS;
using System.Web;
using TelbeTo;
using ZYUtilTools;


namespace ZYBLL.UpLoadAnaly
{
    public class BUpLoadAnaly : AbstractBound
    {
        private HttpRequest request;
        private HttpResponse response;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BUpLoadAnaly(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;

            try
            {
                string para = page.Request.Params["para"];

                // A missing or unknown para matches no case, so nothing is written to the
                // response.
                switch (para)
                {
                    case "DeleteArticleReportOther":
                        DeleteArticleReportOther();
                        break;
                    case "SearchData":
                        SearchData();
                        break;
                    case "AddContent":
                        AddContent();
                        break;
                    case "GetUploadfile":
                        GetUploadfile();
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }

        }

        private void GetUploadfile() {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // A missing or empty ArticleId becomes 0; a non-numeric value makes Convert.ToDecimal
            // throw, and the constructor's catch logs it.
            decimal articleId = (string.IsNullOrEmpty(ajaxGet.GetTextValue("ArticleId")))
                        ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ArticleId"));
            UpLoadAnalyBll upLoadBll = new UpLoadAnalyBll(hisDataObj);
            DataTable dt = upLoadBll.GetUploadfile(articleId);

            ajaxSend.AddTextParam("otherList", JsonTools.CCSSearch.GetJsonByDataTable(dt));
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 添加文章
        /// </summary>
        public void AddContent()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            string result = "notok";


            // The same Transfer object is passed to the BLL, so the BLL's work is committed or
            // rolled back here as one unit.
            Transfer transfer = new Transfer();
            UpLoadAnalyBll upLoadBll = new UpLoadAnalyBll(transfer, hisDataObj);

            // This runs before the try block, so an unparseable LoadTime throws straight to the
            // constructor and no "result" reply is sent.
            ANNEX_WORD model = GetArticleReportModel(ajaxGet);


            string strOtherId = ajaxGet.GetTextValue("strOtherId");


            try
            {
                decimal returnArticleReportId = upLoadBll.AddArticleReport(model, strOtherId);




                // A returned id of 0 or less counts as failure: the Transfer is rolled back and
                // result stays "notok".
                if (returnArticleReportId > 0)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok";
                    }
                    else
                    {
                        // When ExecuteAll returns false, result stays "notok" and only a log entry
                        // is written.
                        ZYHISDAL.ErrorLog.AddErrorLog("AddArticleReport、附件上传", "", "提交事务时未知程序错误,请联系管理员");
                    }

                }
                else
                {
                    transfer.RollbackTran();
                }
            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                ZYHISDAL.ErrorLog.AddErrorLog("AddArticleReport-院感教学平台-添加文章", ex, this.GetType().FullName);


            }

            #region 发送消息

            // Failures are caught above, so a reply is always sent once this point is reached.
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);

            #endregion

        }

        /// <summary>
        /// 删除文章附件
        /// </summary>
        public void DeleteArticleReportOther()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            // A missing or empty ArticleOtherId becomes 0 before it is passed to the BLL.
            decimal ArticleOtherId = (string.IsNullOrEmpty(ajaxGet.GetTextValue("ArticleOtherId")))
                        ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ArticleOtherId"));


            Transfer transfer = new Transfer();
            UpLoadAnalyBll upLoadBll = new UpLoadAnalyBll(transfer, hisDataObj);

            bool isSuccess = false;
            try
            {

                isSuccess = upLoadBll.DeleteArticleReportOther(ArticleOtherId);
                if (isSuccess)
                {
                    if (!transfer.ExecuteAll())
                    {
                        ZYHISDAL.ErrorLog.AddErrorLog("DeleteArticleReportOther、院感教学平台-删除附件", "", "提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    transfer.RollbackTran();
                }

            }
            catch (Exception ex)
            {
                transfer.RollbackTran();
                ZYHISDAL.ErrorLog.AddErrorLog("DeleteArticleReportOther-院感教学平台-删除附件", ex, this.GetType().FullName);
            }

            #region 发送消息
            // The reply is decided by the BLL's return value alone.
            ajaxSend.AddTextParam("result", isSuccess ? "ok" : "notok");
            ajaxSend.Send(response);

            #endregion
        }

        /// <summary>
        /// 模型赋值
        /// </summary>
        /// <param name="ajaxGet"></param>
        public ANNEX_WORD GetArticleReportModel(ZYXmlAjaxGet ajaxGet)
        {
            // Copies five form fields into a new ANNEX_WORD; its other properties keep their
            // defaults.
            ANNEX_WORD model = new ANNEX_WORD();


            model.TITLE = ajaxGet.GetTextValue("Titles");
            model.PERMISSON = ajaxGet.GetTextValue("ArticleLevel");

            model.REPORT_DEPT_NAME = ajaxGet.GetTextValue("deptNames");
            string LoadTime = ajaxGet.GetTextValue("LoadTime");
            // An empty LoadTime is stored as null, while a non-date string makes
            // Convert.ToDateTime throw.
            if(!string.IsNullOrEmpty(LoadTime))
            {
                model.LOAD_TIME=Convert.ToDateTime(LoadTime);
            }
            else
            {
                model.LOAD_TIME =null;
            }
            model.AAPPOINT_DEPT = ajaxGet.GetTextValue("appointDept");

            

            return model;
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        public void SearchData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            UpLoadAnalyBll upLoadBll = new UpLoadAnalyBll(hisDataObj);

            #region 权限
            string PERMISSION_ID = LoginPermissionId;
            string DeptName = ajaxGet.GetTextValue("DeptName");
            string LoginDept = LoginDeptName;
            string LoginDeptID = hisDataObj.DeptId;
            StringBuilder strWhereBuilder = new StringBuilder();

            // An empty permission id adds no restriction, the same as ids "9" and "10".
            if (PERMISSION_ID == "") {
            }
            else
            {
                if (PERMISSION_ID == "9" || PERMISSION_ID == "10")
                {
                    //SQL语句没有加条件
                }
                else 
                    strWhereBuilder.Append(" AND (REPORT_DEPT_NAME = '" + SqlEscape(LoginDept) + "' OR PERMISSON = 'All' OR AAPPOINT_DEPT='" + SqlEscape(LoginDeptID)+"')");
            }
            
            #endregion

            // This condition is ANDed with the permission clause, so a restricted user sees only
            // rows that satisfy both.
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("DeptName")))
            {
                strWhereBuilder.Append(" AND REPORT_DEPT_NAME ='" + SqlEscape(ajaxGet.GetTextValue("DeptName")) + "'");
            }

            #region 标题
            if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("title")))
            {
                // The title is wrapped in % for a contains match, e.g. "hand" gives TITLE LIKE
                // '%hand%'.
                strWhereBuilder.Append(" AND TITLE LIKE '" + '%' + SqlEscape(ajaxGet.GetTextValue("title")) + '%' + "'");
            }             
            #endregion

            #region 发布时间
            string strBeginDate = ajaxGet.GetTextValue("BeginDate");
            string strEndDate = ajaxGet.GetTextValue("EndDate");

            #endregion

            DataSet ds = upLoadBll.SearchData(strWhereBuilder.ToString());

            ajaxSend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            // The DataSet is disposed only after its first table has been turned into JSON.
            ds.Dispose();
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside its SQL string literal, e.g. a'b
            // becomes a''b; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
