/*
 * Serves the AJAX requests of the medical and nursing event pages. The constructor reads the
 * "para" request parameter and runs the matching handler. Each handler reads its inputs through
 * ZYXmlAjaxGet, calls MedicalNurseEventBLL, and writes one reply through ZYXmlAjaxSend to the
 * captured response. Search handlers build an SQL condition fragment from optional inputs,
 * doubling single quotes in each value, and several of them store their result table in the static
 * AbstractSubPage.ExcelDataTable. Most save handlers give the BLL a Transfer, then commit with
 * ExecuteAll or roll back, and answer "ok,<card number>" or "notok".
 */
using System;
using System.Linq;
using System.Text;
using ZYUtilTools;
using ZYDAL;
using ZYHISDAL;
using System.Data;
using ZYUtilTools.JsonTools;
using TelbeTo;
using ZYModel.ZYAERS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZYBLL.MedicalNurseEvent
{
    public partial class BMedicalNurseEvent : AbstractBound
    {
        /// <summary>
        /// Captured once in the constructor, before dispatch, so that every handler reads its
        /// inputs from this request and writes its single reply to this response.
        /// </summary>
        private System.Web.HttpRequest request;
        private System.Web.HttpResponse response;

        /// <summary>
        /// Dispatches on the "para" parameter. A value that matches no case sends no reply at all.
        /// An exception from any handler is logged by ErrorLog under this class name and is not
        /// rethrown, so the client gets no reply in that case either.
        /// </summary>
        public BMedicalNurseEvent(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            try
            {
                string str = page.Request.Params["para"];
                switch (str)
                {
                    case "AddMedicalNurseEventData":AddMedicalNurseEventData();
                        break;
                    case "GetReportCardDataByCardNo": GetReportCardDataByCardNo();  //根据查询条件得到数据
                        break;
                    // The shared export table and its column list are cleared before this search
                    // runs, so a search that fails before assigning its own table leaves no
                    // earlier result behind in the static slot.
                    case "SearchMedicalAdverseEventData": AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SearchMedicalAdverseEventData();  //根据查询条件得到数据
                        break;
                    case "UpdateMedicalAdverseEventData": UpdateMedicalAdverseEventData();  //修改医疗事件数据
                        break;
                    case "CancelMedicalAdverseEventData": CancelMedicalAdverseEventData();   //作废医疗事件数据
                        break;
                    case "UpdateCardState":
                        UpdateCardState();
                        break;
                    case "ReviewPage":
                        ReviewPage();
                        break;

                    case "GetNumberPatients": GetNumberPatients();
                        break;

                    //暴露接触二级页面
                    case "AddOccupationalExposureInInfectData":
                        AddOccupationalExposureInInfectData();  //添加职业暴露传染病数据
                        break;
                    case "SelectOccupationalExposureInInfectData":
                        SelectOccupationalExposureInInfectData();   //查询职业暴露传染病数据
                        break;
                    case "SelectOccupationalExposureInInfectData2":
                        // Same reset of the shared export state as for
                        // SearchMedicalAdverseEventData, done before this query runs.
                        AbstractSubPage.ExcelDataTable = null;
                        AbstractSubPage.ExcelColumns = string.Empty;
                        SelectOccupationalExposureInInfectData2();   //查询职业暴露传染病数据
                        break;
                    case "SelectOccupationalExposureInInfectDataByCardNo":
                        SelectOccupationalExposureInInfectDataByCardNo();   //查询职业暴露传染病数据
                        break;
                    case "UpdateOccupationalExposureInInfectData":
                        UpdateOccupationalExposureInInfectData();   //修改职业暴露传染病数据
                        break;
                    case "DeleteOccupationalExposureInInfectData":
                        DeleteOccupationalExposureInInfectData();   //删除职业暴露传染病数据
                        break;
                    //职业暴露跟踪记录
                    case "SearchOccupationalExposureTrackingRecord":
                        SearchOccupationalExposureTrackingRecord();
                        break;
                    case "AddOccupationalExposureTrackingRecord":
                        AddOccupationalExposureTrackingRecord();
                        break;

                    case "SearchDataDetail":
                        SearchDataDetail();
                        break;
                    case "updateOccupationalExposureTrackingRecord":
                        updateOccupationalExposureTrackingRecord();
                        break;

                    case "SelectFishChat":
                        SelectFishChat();
                        break;

                    //典型病例二级页面
                    //添加史记录
                    case "Save":
                        Save();
                        break;
                    case "GetCardDataByCardId":
                        GetCardDataByCardId();
                        break;
                    //不良事件处理
                    case "SaveDealContent":
                        SaveDealContent();
                        break;
                    case "GetDealContent":
                        GetDealContent();
                        break;
                    case "SearchDataProcessThing":
                        SearchDataProcessThing();
                        break;
                    case "GetEventTypeChildData":
                        GetEventTypeChildData();
                        break;
                    case "SearchNurseDeptNameList":
                        SearchNurseDeptNameList();
                        break;

                    //连续质量改进
                    case "SaveMedicalTrack":
                        SaveMedicalTrack();
                        break;
                    case "SearchMedicalTrack":
                        SearchMedicalTrack();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }
        }
        //连续质量改进
        public void SearchMedicalTrack()
        {
            // Lists continuous-improvement rows, filtered by card number only when one is given;
            // an empty card number leaves the condition empty. The reply carries resultNurse "0"
            // when nothing is found; otherwise it carries "1" plus the rows as listNurse.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);
            string strCardNo = ajaxGet.GetTextValue("cardNo");
            StringBuilder strWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(strCardNo))
            { 
                strWhere.Append("AND T.CARD_NO='" + strCardNo.Replace("'", "''") + "' ");
            }
            DataSet ds = FF.GetOccupationImprovementDataList(strWhere.ToString());
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("resultNurse", "0");
            }
            else
            {
                ajaxSend.AddTextParam("resultNurse", "1");
                ajaxSend.AddCollectParam("listNurse", ds.Tables[0]);
            }

            ajaxSend.Send(response);          
        }
        /// <summary>
        /// 护理部连续质量提高
        /// </summary>
        public void SaveMedicalTrack()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            //删除旧记录和写入新记录在同一事务中
            ZYUtilTools.Transfer commit = new ZYUtilTools.Transfer();
            // The BLL is built around the same Transfer that is later committed or rolled back, so
            // the delete and the update below are both settled by that one commit.
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(commit, this.hisDataObj);
            Model.OCCUPATION_IN_INFECT model = new Model.OCCUPATION_IN_INFECT();
            model.SUSPECTED_CONTINUOUS_LIST = GetSuspectedContinuousList(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
       
            string result = string.Empty;
            // If old improvement rows exist for this card, their delete is queued first, ahead of
            // the update. This search and the delete run outside the try, so an exception from
            // either reaches the constructor's catch and no reply is sent.
            DataSet dsStestco = BLL.SearchTrackFromNurse(model.CARD_NO);
            if (dsStestco.Tables[0].Rows.Count > 0)
            {
                bool flagDelect = BLL.DelectContinuousImprovement(model.CARD_NO);
            }
            try
            {
                bool flag = BLL.UpdateMedicalTrack(model);
                // ExecuteAll is called only when UpdateMedicalTrack returned true. A false from
                // either call rolls the Transfer back, and so does an exception.
                if (flag && commit.ExecuteAll())
                {
                    result = "ok,"+model.CARD_NO;
                }
                else
                {
                    commit.RollbackTran();
                    result = "notok";
                }

            }
            catch (Exception)
            {
                commit.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// 二级页面科室查询按钮
        /// </summary>
        public void SearchNurseDeptNameList()
        {

            // Builds one condition from optional inputs and picks the query by source. Start and
            // end dates are widened to whole days: a date d becomes REPORT_DATE >= d 00:00:00 and
            // REPORT_DATE <= d 23:59:59. The department filter is an exact match on
            // REPORT_DEPT_NAME.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);
            string source = ajaxGet.GetTextValue("source");
            string startTime = ajaxGet.GetTextValue("text_begin_date");
            string endTime = ajaxGet.GetTextValue("text_end_date");
            string personDeptName = ajaxGet.GetTextValue("personDeptName");
            StringBuilder strWhere = new StringBuilder();
            if (startTime != "" && startTime != null)
            {

                strWhere.Append(" AND A.REPORT_DATE>=to_date('" + startTime.Replace("'", "''") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");

            }
            if (endTime != "" && endTime != null)
            {

                strWhere.Append(" AND A.REPORT_DATE<=to_date('" + endTime.Replace("'", "''") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");

            }
            if (personDeptName != "" && personDeptName != null)
            {

                strWhere.Append(" AND A.REPORT_DEPT_NAME='" + personDeptName.Replace("'", "''") + "' ");

            }
            DataSet resList;
            string json;
            // Source "6" and "7" each select their own query and do not add the event-type filter.
            // Any other non-empty source is used as EVENT_TYPE_PARENT_ID, and an empty source
            // leaves the parent type unfiltered.
            if (source == "6")
            {
                resList = FF.SearchNurseYardSoresList(strWhere.ToString());
                // The result table is also kept in the static export slot, so the last search of
                // this kind is what other readers of ExcelDataTable see.
                AbstractSubPage.ExcelDataTable = resList.Tables[0];
                json = CCSSearch.GetJsonByDataTable(resList == null ? null : resList.Tables[0]);
                ajaxSend.AddTextParam("list", json);
            }
            else if (source == "7")
            {
                resList = FF.SearchNurseOuterYardSoresList(strWhere.ToString());
                AbstractSubPage.ExcelDataTable = resList.Tables[0];
                json = CCSSearch.GetJsonByDataTable(resList == null ? null : resList.Tables[0]);
                ajaxSend.AddTextParam("list", json);
            }
            else
            {
                if (!String.IsNullOrEmpty(source))
                {
                    strWhere.Append("AND A.EVENT_TYPE_PARENT_ID='" + source.Replace("'", "''") + "' ");
                }

                resList = FF.SearchNurseDeptNameList(strWhere.ToString());
                AbstractSubPage.ExcelDataTable = resList.Tables[0];
                json = CCSSearch.GetJsonByDataTable(resList == null ? null : resList.Tables[0]);
                ajaxSend.AddTextParam("list", json);
            }

            ajaxSend.Send(response);   
        }
        /// <summary>
        /// 查询医生工作量
        /// </summary>
        public void GetNumberPatients()
        {
            // Counts patients through the BLL, narrowed to W.UNIT_DEPT_ID when deptCode is given.
            // The reply carries result "0" when the table is missing or empty; otherwise it
            // carries "1" plus the rows as list.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);
            string deptCode = ajaxGet.GetTextValue("deptCode");
            StringBuilder strWhere = new StringBuilder();
            if (!String.IsNullOrEmpty(deptCode))
            {
                strWhere.Append("AND W.UNIT_DEPT_ID='" + deptCode.Replace("'", "''") + "' ");
            }
            DataSet resList = FF.GetNumberPatients(strWhere.ToString());
            if (resList == null || resList.Tables[0] == null || resList.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", resList.Tables[0]);
            }

            ajaxSend.Send(response);          
        }
        /// <summary>
        /// Produces month-by-month event counts for a parent event type and its child types in one
        /// year. It first orders the types, then queries counts per type, then stacks every count
        /// row into childType_Dt with that type's name and ids, and finally sends the result as
        /// JSON.
        /// </summary>
        public void GetEventTypeChildData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);
            Transfer transfer = new Transfer();
            string type_id = ajaxGet.GetTextValue("EventType");
            string year = ajaxGet.GetTextValue("txtYear");
            string whereValue = ajaxGet.GetTextValue("statisticalDate");
            //子类型
            DataTable dt = FF.GetEventChildType(type_id, year);
            // Copy followed by Clear gives an empty table with the same columns as dt, ready to
            // receive the reordered rows.
            DataTable dt_Total_child_type = dt.Copy();
            dt_Total_child_type.Clear();
            //按照先父类型后子类型的方式排列
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each top-level row (PARENT_ID "0") is added in its original order, immediately
                // followed by its direct children. For rows in the order B(2, parent 1), A(1,
                // parent 0), D(4, parent 3), C(3, parent 0), the result is A, B, C, D. A row whose
                // parent is not a top-level row of dt is not copied.
                if (dt.Rows[i]["PARENT_ID"].ToString() == "0")
                {
                    dt_Total_child_type.Rows.Add(dt.Rows[i].ItemArray);
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        if (dt.Rows[i]["TYPE_ID"].ToString() == dt.Rows[k]["PARENT_ID"].ToString())
                        {
                            dt_Total_child_type.Rows.Add(dt.Rows[k].ItemArray);
                        }
                    }
                }
            }
            //childType_Dt是添加的数据
            DataTable childType_Dt = new DataTable();
            childType_Dt.Columns.Add("MONTH", typeof(string));
            childType_Dt.Columns.Add("COUNT", typeof(string));
            childType_Dt.Columns.Add("TYPE", typeof(string));
            childType_Dt.Columns.Add("TYPE_ID", typeof(string));
            childType_Dt.Columns.Add("PARENT_ID", typeof(string));
            if (dt_Total_child_type != null)//有数据的时候
            {
                DataTable dt1 = dt_Total_child_type;
                int rows = dt1.Rows.Count;
                string[] array = new string[rows];
                for (int i = 0; i < rows; i++)
                {
                    StringBuilder sb = new StringBuilder();   //查询语句              
                    array[i] = dt1.Rows[i]["TYPE_ID"].ToString();
                    // A top-level type filters on the exact EVENT_TYPE_PARENT_ID. A child type
                    // filters with LIKE '%id%', which matches any EVENT_TYPE_CHILD text that
                    // contains the id anywhere.
                    if (Convert.ToInt32(dt1.Rows[i]["PARENT_ID"]) == 0)//说明是父类型
                    {
                        sb.Append(" and a.event_type_parent_id='" + array[i] + "' ");
                    }
                    else if (Convert.ToInt32(dt1.Rows[i]["PARENT_ID"]) != 0)//说明是子类型
                    {
                        sb.Append(" and a.event_type_child like '%" + array[i] + "%' ");
                    }
                    else
                    {
                        sb.Append(" and a.event_type_parent_id='" + array[i] + "' ");
                    }

                    //添加例次统计
                    DataTable count_Dt = FF.GetCountForEventType(sb.ToString(), type_id, year, whereValue);
                    // DataTableAddDt returns null when a type has no count rows. The ?? then keeps
                    // the table built so far, so such a type adds nothing and the loop goes on to
                    // the next type.
                    childType_Dt = DataTableAddDt(childType_Dt, count_Dt, dt1.Rows[i]["TYPE_NAME"].ToString(), dt1.Rows[i]["PARENT_ID"].ToString(), dt1.Rows[i]["TYPE_ID"].ToString()) ?? childType_Dt;
                    if (childType_Dt != null)
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            ajaxSend.AddTextParam("list", CCSSearch.GetJsonByDataTable(childType_Dt));
            ajaxSend.Send(response);

        }

        /// <summary>
        /// Appends one row to dt_Total_child_type for each row of dtChildType, copying only
        /// TYPE_NAME and TYPE_ID. It changes and returns the table that was passed in, and returns
        /// null when dtChildType is null or empty.
        /// </summary>
        public DataTable DataTableCombine(DataTable dt_Total_child_type, DataTable dtChildType)
        {
            if (dtChildType == null || dtChildType.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < dtChildType.Rows.Count; i++)
                {
                    DataRow dr = dt_Total_child_type.NewRow();
                    dr["TYPE_NAME"] = dtChildType.Rows[i]["TYPE_NAME"].ToString();
                    dr["TYPE_ID"] = dtChildType.Rows[i]["TYPE_ID"].ToString();
                    dt_Total_child_type.Rows.Add(dr);
                }
                return dt_Total_child_type;
            }

        }
        /// <summary>
        /// Adds one row to dt_Total for each month row in dtCount, copying MONTH and COUNT as text
        /// and stamping each row with the given type name, parent id and type id. For example, 3
        /// month rows for type "5" add 3 rows that all carry TYPE_ID "5". The passed table is
        /// changed and returned; null comes back when dtCount is null or empty.
        /// </summary>
        public DataTable DataTableAddDt(DataTable dt_Total, DataTable dtCount, string type_name, string parent_id, string type_id)
        {
            if (dtCount == null || dtCount.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < dtCount.Rows.Count; i++)
                {
                    DataRow dr = dt_Total.NewRow();
                    dr["MONTH"] = dtCount.Rows[i]["MONTH"].ToString();
                    dr["COUNT"] = dtCount.Rows[i]["COUNT"].ToString();
                    dr["TYPE"] = type_name;
                    dr["PARENT_ID"] = parent_id;
                    dr["TYPE_ID"] = type_id;
                    dt_Total.Rows.Add(dr);
                }
                return dt_Total;
            }
        }
        /// <summary>
        /// 暴露跟踪记录数据保存
        /// </summary>
        public void updateOccupationalExposureTrackingRecord()
        {
            // Unlike the add path, this builds the BLL without a Transfer and answers "ok" or
            // "notok" directly from the BLL's return value, with no card number in the reply.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            OCCUPATIONAL_TRACKING_RECORD model = GetExposureTrackingRecord(ajaxGet);
            string cardId = ajaxGet.GetTextValue("cardNo");
            model.CARD_NO = cardId;
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            string result = string.Empty;
            bool flag = BLL.updateOccupationalExposureTrackingRecord(model);
            if (flag)
            {
                result = "ok";
            }
            else
            {
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// 查询暴露跟踪记录
        /// </summary>
        public void SearchDataDetail()
        {
            string result = string.Empty;
            StringBuilder sqlWhere = new StringBuilder();   //查询语句
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            Transfer transfer = new Transfer();//表示事务

            string strCardNo = ajaxGet.GetTextValue("cardNo");
        
            string contactDays = ajaxGet.GetTextValue("ContactDays");

            // Looks up one card's tracking detail using the card number and the ContactDays value
            // as given. The table goes both into the shared export slot and into the JSON "list"
            // reply.
            DataSet occupationOccur = BLL.SearchDataDetail(strCardNo, contactDays);

            AbstractSubPage.ExcelDataTable = occupationOccur.Tables[0];
            string json = CCSSearch.GetJsonByDataTable(occupationOccur == null ? null : occupationOccur.Tables[0]);
           ajaxSend.AddTextParam("list", json);

            ajaxSend.Send(response);   
        }
        public void AddOccupationalExposureTrackingRecord()
        {
            string result = string.Empty;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The model is read from the request before the try. A date that Convert.ToDateTime
            // cannot parse therefore throws here and reaches the constructor's catch before any
            // transaction exists.
            ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD model = GetExposureTrackingRecord(ajaxGet);
            Transfer transfer = new Transfer();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(transfer, this.hisDataObj);
            try
            {
                bool flag = BLL.AddOccupationalExposureTrackingRecord(model);
                if (flag)
                {
                    // A failed commit throws inside the try. The catch below then rolls the
                    // Transfer back and sets the reply to "notok", so the client never sees the
                    // exception text.
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }

                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }

            }
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        /// <summary>
        /// Maps the lowercase request keys onto a new tracking record. An empty inspect_date
        /// becomes null; any other text goes through Convert.ToDateTime and must parse as a date.
        /// CONTACT_DAYS is kept as text.
        /// </summary>
        public ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD GetExposureTrackingRecord(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD model = new ZYModel.ZYAERS.OCCUPATIONAL_TRACKING_RECORD();
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            model.EXPOSURE_TYPE = ajaxGet.GetTextValue("exposure_type");
            model.SHOW_LABELS = ajaxGet.GetTextValue("show_labels");
            model.HBV_ANTIGEN = ajaxGet.GetTextValue("hbv_antigen");
            model.HBV_ANTIBODY = ajaxGet.GetTextValue("hbv_antibody");
            model.HBV_E_ANTIGEN = ajaxGet.GetTextValue("hbv_e_antigen");
            model.HBV_E_ANTIBODY = ajaxGet.GetTextValue("hbv_e_antibody");
            model.HBV_CORE_ANTIBODY = ajaxGet.GetTextValue("hbv_core_antibody");
            model.HCV_ANTIBODY = ajaxGet.GetTextValue("hcv_antibody");
            model.HIV_ANTIBODY = ajaxGet.GetTextValue("hiv_antibody");
            if (ajaxGet.GetTextValue("inspect_date") == "")
            {
                model.INSPECT_DATE = null;
            }
            else
            {
                model.INSPECT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("inspect_date"));
            }
            model.SYPHILIS_ANTIBODY = ajaxGet.GetTextValue("syphilis_antibody");
            model.DRUG_TYPE = ajaxGet.GetTextValue("drug_type");
            model.CONTACT_DAYS = ajaxGet.GetTextValue("contact_days");
            return model;
        }
        public void SearchOccupationalExposureTrackingRecord()
        {
            StringBuilder sqlWhere = new StringBuilder();   //查询语句
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            string strCardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = BLL.SearchOccupationalExposureTrackingRecord(strCardNo);
            // Besides the rows, the export column list is taken from the request's excelColumns
            // value, so the shared table and its columns are replaced together.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = ajaxGet.GetTextValue("excelColumns");
            string json = CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            ajaxSend.AddTextParam("list", json);

            ajaxSend.Send(response);
        }

        #region 暴露暴露跟踪

        /// <summary>
        /// Reads TrackingRecordNum indexed entries (keys such as ExposureType0, ExposureType1) into
        /// one model. Each pass overwrites the same fields, so with TrackingRecordNum 3 the model
        /// ends up holding the index-2 values. A count of 0 leaves the model as it was. CARD_NO
        /// comes from cardId, and CONTACT_DAYS is not set.
        /// </summary>
        public void AddOccupationalExposureTrackingRecordToModel(OCCUPATIONAL_TRACKING_RECORD model, ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            int trackingRecordNum = Convert.ToInt32(ajaxGet.GetTextValue("TrackingRecordNum"));
            for (int i = 0; i < trackingRecordNum; ++i)
            {
                model.CARD_NO = ajaxGet.GetTextValue("cardId");
                model.EXPOSURE_TYPE = ajaxGet.GetTextValue("ExposureType" + i);
                model.SHOW_LABELS = ajaxGet.GetTextValue("ShowLabels" + i);
                model.HBV_ANTIGEN = ajaxGet.GetTextValue("HbvAntigen" + i);
                model.HBV_ANTIBODY = ajaxGet.GetTextValue("HbvAntibody" + i);
                model.HBV_E_ANTIGEN = ajaxGet.GetTextValue("HbvEAntigen" + i);
                model.HBV_E_ANTIBODY = ajaxGet.GetTextValue("HbvEAntibody" + i);
                model.HBV_CORE_ANTIBODY = ajaxGet.GetTextValue("HbvCoreAntibody" + i);
                model.HCV_ANTIBODY = ajaxGet.GetTextValue("HcvAntibody" + i);
                model.HIV_ANTIBODY = ajaxGet.GetTextValue("HivAntibody" + i);
                if (ajaxGet.GetTextValue("InspectDate" + i) == "")
                {
                    model.INSPECT_DATE = null;
                }
                else
                {
                    model.INSPECT_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("InspectDate" + i));
                }
                model.SYPHILIS_ANTIBODY = ajaxGet.GetTextValue("SyphilisAntibody" + i);
                model.DRUG_TYPE = ajaxGet.GetTextValue("DrugType" + i);
            }
        }


        #endregion
        #region 典型病例二级页面
        //根据卡片编号得到一随访单数据
        public void GetCardDataByCardId()
        {
            // Queries only when the card number is non-blank and not "0". In every other case, and
            // when no rows come back, the reply is result "0"; otherwise it is "1" plus the rows
            // as list.
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);

            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = null;
            if (!String.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")
            {
                ds = FF.GetCardDataByCardId(cardNo);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            ajaxSend.Send(response);
        }

        public void SaveDealContent()
        {
            string result = string.Empty;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // The deal-content fields are parsed before the Transfer is created, and the card
            // number is taken from the CARD_NO key. The save then follows the same
            // commit-or-rollback path as AddOccupationalExposureTrackingRecord.
            Model.MEDICAL_ADVERSE_EVENT model = GetDealContentModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(transfer, this.hisDataObj);
            try
            {
                bool flag = BLL.SaveDealContent(model);
                if (flag)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }

                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }

            }
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        public void GetDealContent()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL FF = new MedicalNurseEventBLL(this.hisDataObj);

            // Same guard as GetCardDataByCardId: a blank card number or "0" skips the query and
            // answers result "0".
            string cardNo = ajaxGet.GetTextValue("cardNo");
            DataSet ds = null;
            if (!String.IsNullOrEmpty(cardNo.Trim()) && cardNo != "0")
            {
                ds = FF.GetDealContent(cardNo);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }
            ajaxSend.Send(response);
        }
        /// <summary>
        /// Builds a model holding only the tracing and handling fields. TraceDate is required here:
        /// text that Convert.ToDateTime cannot parse throws, and because this runs before
        /// SaveDealContent's try, the exception reaches the constructor's catch.
        /// </summary>
        public Model.MEDICAL_ADVERSE_EVENT GetDealContentModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            Model.MEDICAL_ADVERSE_EVENT model = new Model.MEDICAL_ADVERSE_EVENT()
            {
                TRACE_DEPT = ajaxGet.GetTextValue("TraceDept"),
                TRACE_MAN = ajaxGet.GetTextValue("TraceMan"),
                TRACE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TraceDate")),
                IS_DEAL = ajaxGet.GetTextValue("IsDeal"),
                DEAL_CONTENT = ajaxGet.GetTextValue("DealContent"),
                IS_SUCCESS_ASSESS = ajaxGet.GetTextValue("IsSuccessAssess"),
                CONTINU_IMPRO = ajaxGet.GetTextValue("ContinuImpro"),

            };
            return model;
        }

        public void Save()
        {
            string result = string.Empty;
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Saves a case-discussion record through AddData inside a Transfer. The reply is
            // "ok,<CARD_NO>" only after ExecuteAll succeeds; otherwise the Transfer is rolled back
            // and the reply is "notok".
            Model.MEDICAL_ADVERSE_EVENT model = GetDiscussModel(ajaxGet);
            model.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer transfer = new Transfer();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(transfer, this.hisDataObj);
            try
            {
                bool flag = BLL.AddData(model);
                if (flag)
                {
                    if (transfer.ExecuteAll())
                    {
                        result = "ok," + model.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }

                }
                else
                {
                    transfer.RollbackTran();
                    result = "notok";
                }

            }
            catch (Exception)
            {
                transfer.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        /// <summary>
        /// Builds a model holding only the discussion fields. DiscussDate is optional: null or
        /// empty text becomes a null date, and any other text must parse with Convert.ToDateTime.
        /// </summary>
        public Model.MEDICAL_ADVERSE_EVENT GetDiscussModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            Model.MEDICAL_ADVERSE_EVENT model = new Model.MEDICAL_ADVERSE_EVENT()
            {
                DISCUSS_DEPT = ajaxGet.GetTextValue("DiscussDept"),
                DISCUSS_DATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("DiscussDate")) ? (DateTime?)null : Convert.ToDateTime(ajaxGet.GetTextValue("DiscussDate")),
                DISCUSS_HOST = ajaxGet.GetTextValue("DiscussHost"),
                DISCUSS_TAKER = ajaxGet.GetTextValue("DiscussTaker"),
                DISCUSS_PARTICIPANTS = ajaxGet.GetTextValue("DiscussParticipants"),
                DISCUSS_EVENT_COURSE = ajaxGet.GetTextValue("DiscussEventCourse"),
                DISCUSS_SCIENTIFIC_COMMITTEE = ajaxGet.GetTextValue("DiscussScientificCommittee"),
                DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions"),
                DISCUSS_MEASURES = ajaxGet.GetTextValue("DiscussMeasures"),
                EVENT_PASS = ajaxGet.GetTextValue("EventPass"),
            };
            return model;
        }
        #endregion

    }
}
