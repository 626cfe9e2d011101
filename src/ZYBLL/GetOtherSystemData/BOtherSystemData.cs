/*
 * Serves AJAX requests from a page, choosing one handler from the "para" request value as soon as
 * the object is built. Each handler reads its inputs through ZYXmlAjaxGet, queries
 * OtherSystemDataBLL with the inherited hisDataObj, and writes a reply to the stored response
 * through ZYXmlAjaxSend or AjaxSelectSender. List replies mostly carry a "result" flag of "0" or
 * "1", and update replies carry "ok" or "notok". The skin-injury migration is the one path that
 * runs inside a shared Transfer and commits or rolls it back itself.
 */
using System;
using System.Web;

using TelbeTo;
using ZYHISDAL;
using ZYUtilTools;

namespace ZYBLL.GetOtherSystemData
{
    public class BOtherSystemData:AbstractBound
    {
        /// <summary>
        /// Request and response are taken from the page in the constructor before dispatch, because
        /// every handler reads and writes through these fields.
        /// </summary>
        HttpRequest request;
        HttpResponse response;

        public BOtherSystemData(AbstractSubPage page)
            :base(page)
        {
            // These must be set before the switch below, since the handlers run inside the
            // constructor and would otherwise see null fields.
            request = page.Request;
            response = page.Response;
            try
            {
                // The value is matched exactly and case-sensitively; a missing or unknown para
                // matches no case, so no handler runs and nothing is sent from here.
                switch (page.Request.Params["para"])
                {
                    case "PatInFoByPatInHosCode":
                        GetPatInFoByPatInHosCode();
                        break;
                    case "PatInFoByOutPatCode":
                        GetPatInFoByOutPatCode();
                        break;
                    case "GetICDListByInputCode":
                        GetICDListByInputCode();
                        break;
                    case "GetDiagnoseNameDictList":
                        GetDiagnoseNameDictList();
                        break;
                    case"GetHisDeptList":
                        GetHisDeptList();
                        break;
                    case"UpdateHisDeptList":
                        UpdateHisDeptList();
                        break;
                    case"GetUserInfoList":
                        GetUserInfoList();
                        break;
                    case"UpdateUserInfoFromHIS":
                        UpdateUserInfoFromHIS();
                        break;
                    case"GetMedicalApparatus":
                        GetMedicalApparatus();
                        break;
                    case "GetMedicalNameDictList":
                        GetMedicalNameDictList();
                        break;
                    case"GetDrugNameDictList":
                        GetDrugNameDictList();
                        break;
                    case"GetPressureSkinInjuryData":
                        GetPressureSkinInjuryData();
                        break;
                    //获取各大系统首页病人住院信息
                    case "LoadingInPatientsInFo":
                        LoadingInPatientsInFo();
                        break;
                    //获取各大系统门诊挂号病人信息
                    case "LoadingOutPatientsInFo":
                        LoadingOutPatientsInFo();
                        break;
                        
                }
            }
            catch (Exception ex)
            {
                // Any handler exception is logged with code "8" and the class name and then
                // swallowed; a handler that throws before its Send call writes no reply from this
                // class.
                ErrorLog.AddErrorLog("8", ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// 获取各大系统门诊挂号病人信息
        /// </summary>
        public void LoadingOutPatientsInFo()
        {
            // registerId, outPatId and userSysId are passed on exactly as read, with no checks for
            // empty values.
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            string registerId = get.GetTextValue("registerId");
            string outPatId = get.GetTextValue("outPatId");
            string userSysId = get.GetTextValue("userSysId");

            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            System.Data.DataSet ds = otherSystemDataBLL.LoadingOutPatientsInFo(registerId, outPatId, userSysId);

            // The flag is "0" when there is no DataSet or its first table is empty, e.g. zero rows
            // gives result=0 and no "list"; one or more rows gives result=1 with the whole table.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", ds.Tables[0]);
            }
            // The DataSet is disposed after its table has been added to the sender but before
            // Send; the null check covers the no-data case.
            if (ds != null)
            {
                ds.Dispose();
            }
            send.Send(response);
        }
        /// <summary>
        /// 获取各大系统首页病人住院信息
        /// </summary>
        public void LoadingInPatientsInFo()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            string inPatId = get.GetTextValue("inPatId");
            string patInHosId = get.GetTextValue("patInHosId");

            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            // The third argument, patInHosCode, is always the empty string on this path.
            System.Data.DataSet ds = otherSystemDataBLL.LoadingInPatientsInFo(inPatId, patInHosId, "");

            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", ds.Tables[0]);
            }
            if (ds != null)
            {
                ds.Dispose();
            }
            send.Send(response);
        }
        /// <summary>
        /// Looks up an inpatient by hospital code; when a row is found, the BLL call also runs two
        /// follow-up HLHTQuery calls besides returning the rows.
        /// </summary>
        public void GetPatInFoByPatInHosCode()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            string PatInHosCode = get.GetTextValue("patInHosCode");
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            System.Data.DataSet ds = otherSystemDataBLL.GetPatInFoByPatInHosCode(PatInHosCode);
            // Same reply rule as the other patient lookups: result "0" for a null DataSet or an
            // empty first table, otherwise "1" plus the table as "list".
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", ds.Tables[0]);
            }
            send.Send(response);

        }
        /// <summary>
        /// Outpatient counterpart of the method above, with the same "0"/"1" reply rule.
        /// </summary>
        public void GetPatInFoByOutPatCode()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            string PatInHosCode = get.GetTextValue("patInHosCode");
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            System.Data.DataSet ds = otherSystemDataBLL.GetPatInFoByOutPatCode(PatInHosCode);
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", ds.Tables[0]);
            }
            send.Send(response);
        }
        /// <summary>
        /// 获取诊断目录
        /// </summary>
        public void GetICDListByInputCode()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            string inputCode = get.GetTextValue("inputstr");
            // The DataSet is handed to AjaxSelectSender, which writes the reply to the response
            // itself.
            System.Data.DataSet ds = otherSystemDataBLL.GetICDListByInputCode(inputCode);
            AjaxSelectSender senderAjax = new AjaxSelectSender(ds);
            senderAjax.Response(response);
        }
        /// <summary>
        /// 获取诊断名称目录
        /// </summary>
        public void GetDiagnoseNameDictList()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            string input_code = get.GetTextValue("txtKey");
            // Calls the two-argument ICD query with "1" as strWhere, and the first table is sent
            // as a JSON string under "list" with no result flag.
            System.Data.DataSet ds = otherSystemDataBLL.GetICDListByInputCode(input_code, "1");
            send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            send.Send(response);
        }

        /// <summary>
        /// 获取HIS科室列表
        /// </summary>
        public void GetHisDeptList()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            System.Data.DataSet ds = otherSystemDataBLL.GetHisDeptList();
            // Only a null DataSet yields "0"; an empty table still yields "1" with an empty JSON
            // list, unlike the patient lookups, which also test the row count.
            if (ds == null)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            }
            send.Send(response);
        }
        /// <summary>
        /// 更新HIS侧科室信息到HOS
        /// </summary>
        public void UpdateHisDeptList()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            // The BLL's bool is mapped to "ok" or "notok", and no rows or details are sent back.
            bool result = otherSystemDataBLL.UpdateHisDeptList();
            send.AddTextParam("result", result ? "ok" : "notok");
            send.Send(response);
        }
        /// <summary>
        /// 获取HIS用户列表
        /// </summary>
        public void GetUserInfoList()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            System.Data.DataSet ds = otherSystemDataBLL.GetUserInfoList();
            // Same rule as GetHisDeptList: "0" only for a null DataSet.
            if (ds == null)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                send.AddTextParam("result", "1");
                send.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            }
            send.Send(response);
        }
        /// <summary>
        /// 更新HIS侧用户信息到HOS
        /// </summary>
        public void UpdateUserInfoFromHIS()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            // The BLL reads the user list, builds insert SQL from it and runs it; the reply only
            // reports whether that succeeded.
            bool result = otherSystemDataBLL.UpdateUserInfoFromHIS();
            send.AddTextParam("result", result ? "ok" : "notok");
            send.Send(response);
        }

        /// <summary>
        /// 获取器械目录
        /// </summary>
        public void GetMedicalApparatus()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            string inputCode = get.GetTextValue("inputstr");
            // Same single-argument pattern as GetICDListByInputCode, with the reply written by
            // AjaxSelectSender.
            System.Data.DataSet ds = otherSystemDataBLL.GetMedicalApparatus(inputCode);
            AjaxSelectSender senderAjax = new AjaxSelectSender(ds);
            senderAjax.Response(response);

        }

        /// <summary>
        /// 手术名称选择--第三方接口
        /// </summary>
        public void GetMedicalNameDictList()
        {
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlsend = new ZYXmlAjaxSend();

            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);

            string input_code = ajaxget.GetTextValue("txtKey");
            // Uses the two-argument apparatus query with strWhere "1" and, like
            // GetDiagnoseNameDictList, returns the first table as JSON under "list" without a
            // result flag.
            System.Data.DataSet ds = otherSystemDataBLL.GetMedicalApparatus(input_code, "1");
            xmlsend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlsend.Send(response);
        }

        #region 药品选择

        /// <summary>
        /// 获取药品信息
        /// </summary>
        public void GetDrugNameDictList()
        {
            
            ZYXmlAjaxGet ajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlsend = new ZYXmlAjaxSend();

            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(hisDataObj);
            string input_code = ajaxget.GetTextValue("txtKey");
            // codeType decides in the BLL which patient code is used: "1" selects PatInHosCode,
            // and any other value selects PatOutCode.
            string codeType = ajaxget.GetTextValue("codeType");
            string PatInHosCode = ajaxget.GetTextValue("PatInHosCode");
            string PatOutCode = ajaxget.GetTextValue("PatOutCode");

            System.Data.DataSet ds = otherSystemDataBLL.GetDrugNameDictList(input_code, codeType, PatInHosCode, PatOutCode);
            xmlsend.AddTextParam("list", JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            xmlsend.Send(response);
           
        }
        #endregion 
        
        /// <summary>
        /// 针对各大系统数据迁移票数据
        /// </summary>
        public void GetPressureSkinInjuryData()
        {
            ZYXmlAjaxGet get = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            // One Transfer is shared by the BLL and its data-layer calls, so the parent and child
            // table writes are committed or rolled back together below.
            ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
            OtherSystemDataBLL otherSystemDataBLL = new OtherSystemDataBLL(transfer, hisDataObj);
            bool result = true;
            try
            {
                // As the commit step below shows, the writes made here are not final until
                // ExecuteAll returns true.
                result = otherSystemDataBLL.GetPressureSkinInjuryDataByMoveNurse();   //插入数据方法
                if (result)
                {
                    // If ExecuteAll returns false, the exception thrown below is caught by the
                    // handler at the end, which rolls back and reports "notok".
                    if (transfer.ExecuteAll())  //执行完上述方法后提交事务
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // A false result from the BLL, meaning the parent or the child update failed,
                    // rolls back without calling ExecuteAll.
                    transfer.RollbackTran();  //回滚数据
                    result = false;
                }
            }
            catch (Exception)
            {
                // Any exception ends here, including the one thrown after a failed commit: the
                // transfer is rolled back and result becomes false, so the reply is "notok". The
                // exception is not logged.
                transfer.RollbackTran();
                result = false;
            }
            // Reply example: a migration result of true followed by a true ExecuteAll gives "ok";
            // every other path gives "notok".
            send.AddTextParam("result", result ? "ok" : "notok");
            send.Send(response);
        }


    }
}
