/*
 * Serves two AJAX queries over event records graded by urgency and importance. The constructor
 * dispatches on the "para" request value, and a logged exception leaves the request without a
 * reply. GetDataByCardNo filters by card number and returns the rows with a found flag.
 * SearchDataUI turns CheckType into an EMERGENCY condition and passes it to
 * UrgentImportanceBLL.IntegratedQuery together with the login user, department and permission.
 * SearchDataUI also writes its table and export column list into static AbstractSubPage members,
 * so each call replaces what the previous call left there.
 */
using System;
using System.Linq;
using System.Text;
using ZYModel;
using ZYDAL;
using TelbeTo;
using ZYUtilTools;
using System.Data;
using System.Web;


namespace ZYBLL.UrgentImportance
{
    public class BUrgentImportance : AbstractBound
    {
        private HttpRequest request;
        private HttpResponse response;
        /// <summary>
        /// 构造函数
        /// </summary>
        public BUrgentImportance(AbstractSubPage page)
            : base(page)
        {
            this.request = page.Request;
            this.response = page.Response;
            try
            {
                string para = page.Request.Params["para"];

                switch (para)
                {
                    case "SearchDataUI":
                        SearchDataUI();
                        break;
                    case "GetDataByCardNo":
                        GetDataByCardNo();
                        break;
                }
            }
            catch (Exception ex)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, this.GetType().Name);
            }
        }
        //通过表单ID获取一条数据
        public void GetDataByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            UrgentImportanceBLL bids = new UrgentImportanceBLL(hisDataObj);
            StringBuilder strWhereBuilder = new StringBuilder();
            string strCardNo = ajaxGet.GetTextValue("cardNo");
            // With an empty or null card number no card condition is added, so every uncancelled
            // row is returned.
            if (strCardNo != "" && strCardNo != null)
            {
                strWhereBuilder.Append(" AND A.CARD_NO='" + strCardNo.Replace("'", "''") + "'");
            }
            // The ORDER BY goes last because it ends the condition string; any further filter has
            // to be appended before this line.
            strWhereBuilder.Append("  AND A.CANCEL_DATA=0 ORDER BY b.AUTO_ID ASC");
            DataSet ds = bids.GetList(strWhereBuilder.ToString());
            // "0" means no data at all, either a null DataSet or zero rows. "1" comes with the
            // table sent as a collection, not as a JSON string.
            if (ds == null || ds.Tables[0]==null ||ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }
        //进入主页面时查询数据 EricUIForMedicalAndNurseEvent
        private void SearchDataUI()
        {
            StringBuilder strWhereBuilder = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
             //USER_ROLE_ID  查询的权限
            string PERMISSION_ID = LoginPermissionId;
            string strUserId = hisDataObj.UserSysId;
            string strUserCode = LoginUser.UserCode;
            string strUserDeptCode = hisDataObj.DeptId;
            //处理主任 显示界面判断
            string CheckType = ajaxGet.GetTextValue("CheckType");
            //DEPT_CODE 用户所属科室，显示用户服务科室
            string userBelongToDept = ajaxGet.GetTextValue("userBelongToDept");

            ProcessPage.ProcessPageBLL pagebll = new ProcessPage.ProcessPageBLL(hisDataObj);
            string userSysid = pagebll.GetAllUserSysId(strUserId);
            // The id from GetAllUserSysId replaces the login id only when both are non-empty;
            // otherwise the login id is kept.
            if (strUserId != null && strUserId != "")
            {
                if (userSysid != "" && userSysid != null)
                {

                    strUserId = userSysid;
                }
            }
            // The four codes select one EMERGENCY value each; any other CheckType, empty included,
            // adds no condition.
            if (CheckType == "UI")
            {
                strWhereBuilder.Append("AND A.EMERGENCY='紧急重要事件'");
            }
            else if (CheckType == "NUI")
            {
                strWhereBuilder.Append("AND A.EMERGENCY='非紧急重要事件'");
            }
            else if (CheckType == "UNI")
            {
                strWhereBuilder.Append("AND A.EMERGENCY='紧急非重要事件'");
            }
            else if (CheckType == "NUNI")
            {
                strWhereBuilder.Append("AND A.EMERGENCY='非紧急非重要事件'");
            }
            UrgentImportanceBLL bids = new UrgentImportanceBLL(hisDataObj);
            DataTable dt = null;
            dt = bids.IntegratedQuery(strWhereBuilder.ToString(), strUserId, strUserDeptCode, PERMISSION_ID, userBelongToDept, strUserCode);
            string strResult = "";
            // A null table sends an empty string as "list".
            if (dt != null)
            {
                strResult = JsonTools.CCSSearch.GetJsonByDataTable(dt);
            }
            // These members are reached through the type name, so they are static and shared by
            // all requests in the process.
            TelbeTo.AbstractSubPage.ExcelDataTable = dt;
            TelbeTo.AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            ajaxSend.AddTextParam("list", strResult);
            ajaxSend.Send(response);
        }
    }
}
