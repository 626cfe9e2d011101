/*
 * Serves AJAX requests for medical and nursing adverse-event cards: each public method reads
 * posted XML fields through ZYXmlAjaxGet, works through MedicalNurseEventBLL and writes one reply
 * with ZYXmlAjaxSend to this.response. Adding a card first derives PAGE_TYPE and the starting
 * REPORT_CARD_STATE from the page name, BasisConfig switches, the SubmitTo field and the login
 * permission. It then saves through a Transfer, commits, and only afterwards sends best-effort
 * phone, specialty and YX messages. Updating, detail loading and searching build SQL condition
 * fragments from request values, quoting text through EscapeSqlText; the searches also leave their
 * result table in AbstractSubPage's static fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using Model;
using ZYDAL;
using TelbeTo;
using ZYBLL;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;

namespace ZYBLL.MedicalNurseEvent
{
    /// <summary>
    /// 医护不良事件业务
    /// </summary>
    public partial class BMedicalNurseEvent : TelbeTo.AbstractBound
    {
        /// <summary>
        /// 根据页面类型进行判断，执行相应的新增操作
        /// </summary>

        public void AddMedicalNurseEventData()
        {
            // xmlAjaxGet reads the posted fields and xmlAjaxSend collects the reply written at the
            // end. The model comes from GetMedicalAdverseModel, and any REPORT_CARD_STATE it
            // carries stays unless a branch below overrides it.
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            MEDICAL_ADVERSE_EVENT medicalAdverseEvent = this.GetMedicalAdverseModel(xmlAjaxGet);
            string cardState = xmlAjaxGet.GetTextValue("CardState");
            // The permission id is compared below only against "7" and "2"; every other value
            // takes the final else of each branch.
            string hidPermissionId = LoginPermissionId;
            ConfigPageBLL configBLL = new ConfigPageBLL(this.hisDataObj);
            // All switches are strings read from BasisConfig and compared with literals, so a
            // missing or differently written value fails every comparison. Each page has a basis
            // flag, which must be "0" for a state to be set here and later picks the YX
            // recipients, and a director mode. The nurse page also reads NurseTypeProcess,
            // FlowVersion and GpExamine.
            string mBasis = configBLL.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            string tBasis = configBLL.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
            string nBasis = configBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            string mde = configBLL.ConfigXmlSelectNode("BasisConfig", "MDERadio");
            string cee = configBLL.ConfigXmlSelectNode("BasisConfig", "CEERadio");
            string submitto = xmlAjaxGet.GetTextValue("SubmitTo");
            string mDirector = configBLL.ConfigXmlSelectNode("BasisConfig", "MeDirector");
            string tDirector = configBLL.ConfigXmlSelectNode("BasisConfig", "TeDirector");
            string nDirector = configBLL.ConfigXmlSelectNode("BasisConfig", "NeDirector");
            string mdeDirector = configBLL.ConfigXmlSelectNode("BasisConfig", "MDEDirector");
            string ceeDirector = configBLL.ConfigXmlSelectNode("BasisConfig", "CEEDirector");
            string nurseType = configBLL.ConfigXmlSelectNode("BasisConfig", "NurseTypeProcess");
            string openZK = configBLL.ConfigXmlSelectNode("BasisConfig", "isOpenDZK");
            string flowType = configBLL.ConfigXmlSelectNode("BasisConfig", "FlowVersion");
            string openYX = configBLL.ConfigXmlSelectNode("BasisConfig", "isOpenYX");
            string gpExamine = configBLL.ConfigXmlSelectNode("BasisConfig", "GpExamine");

            //处理主表的基础数据
            if (xmlAjaxGet.GetTextValue("pageName") == "Medical")
            {
                // pageName sets PAGE_TYPE: Medical 1, MedicalTechnician 11, Nurse 2, MedicalError
                // 8, CriticalErrorEvent 9. Any other name leaves both PAGE_TYPE and the state as
                // the model had them.
                medicalAdverseEvent.PAGE_TYPE = 1;
                if (mBasis == "0")
                {
                    // The state is set only when the card is submitted; a save with another
                    // CardState keeps the model's state. In all three director branches permission
                    // "7" gets HeadSubmit and "2" gets MUWaitCheck. Others get MedeHeadSubmit,
                    // except in the last branch, where they get HeadSubmit.
                    if (cardState == "Submit")
                    {
                        // Director mode "2" counts here only with SubmitTo "1"; mode "2" with any
                        // other SubmitTo drops to the final else, the same as an unknown mode.
                        if (mDirector == "2" && submitto == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else if (mDirector == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }

                        }
                    }
                }
            }
            else if (xmlAjaxGet.GetTextValue("pageName") == "MedicalTechnician")//医技
            {
                // Same state table as the Medical page, driven by tBasis and tDirector.
                medicalAdverseEvent.PAGE_TYPE = 11;
                if (tBasis == "0")
                {
                    if (cardState == "Submit")
                    {
                        if (tDirector == "2" && submitto == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else if (tDirector == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                        }
                    }
                }
            }
            else if (xmlAjaxGet.GetTextValue("pageName") == "Nurse")
            {
                // Nurse cards add three switches. NurseTypeProcess "1" skips the permission check
                // and gives NurHeadSubmit in the first two director branches and HeadSubmit in the
                // last. A value other than "0" or "1" leaves the state unset. FlowVersion "1"
                // sends permission "7" straight to Submit in the first two branches.
                medicalAdverseEvent.PAGE_TYPE = 2;
                if (nBasis == "0")
                {
                    if (cardState == "Submit")
                    {
                        if (nDirector == "2" && submitto == "1")
                        {
                            if (nurseType == "0")
                            {
                                if (hidPermissionId == "7")
                                {

                                    if (flowType == "1")//医护不良事件流程
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submit);
                                    }
                                    else//护理不良事件单流程
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                    }
                                }
                                else if (hidPermissionId == "2")
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                                }
                                else
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                                }
                            }
                            else if (nurseType == "1")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                            }
                        }
                        else if (nDirector == "1")
                        {
                            // With director mode "1", GpExamine changes only permission "7" on a
                            // FlowVersion other than "1": HeadClosed when GpExamine is "1",
                            // HeadSubmit otherwise.
                            if (gpExamine == "1")
                            {
                                if (nurseType == "0")
                                {
                                    if (hidPermissionId == "7")
                                    {
                                        if (flowType == "1")//医护不良事件流程
                                        {
                                            medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submit);
                                        }
                                        else//护理不良事件单流程
                                        {
                                            medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadClosed);
                                        }
                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                                    }
                                    else
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                                    }
                                }
                                else if (nurseType == "1")
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                                }
                            }
                            else
                            {
                                if (nurseType == "0")
                                {
                                    if (hidPermissionId == "7")
                                    {
                                        if (flowType == "1")//医护不良事件流程
                                        {
                                            medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.Submit);
                                        }
                                        else//护理不良事件单流程
                                        {
                                            medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                        }
                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                                    }
                                    else
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                                    }
                                }
                                else if (nurseType == "1")
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NurHeadSubmit);
                                }
                            }
                        }
                        else
                        {
                            // In this fallback FlowVersion is not read. With GpExamine "1"
                            // permission "7" gets the GpExamine state; "2" always gets
                            // MUWaitCheck; everyone else gets HeadSubmit. Example: director "2",
                            // SubmitTo "0", GpExamine "1", nurse type "0", permission "7" gives
                            // GpExamine.
                            if (gpExamine == "1")
                            {
                                if (nurseType == "0")
                                {
                                    if (hidPermissionId == "7")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.GpExamine);
                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                                    }
                                    else
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                    }
                                }
                                else if (nurseType == "1")
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                }
                            }
                            else
                            {
                                if (nurseType == "0")
                                {
                                    if (hidPermissionId == "7")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                    }
                                    else if (hidPermissionId == "2")
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                                    }
                                    else
                                    {
                                        medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                    }
                                }
                                else if (nurseType == "1")
                                {
                                    medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                                }
                            }
                        }
                    }
                }
            }
            else if (xmlAjaxGet.GetTextValue("pageName") == "MedicalError")//用药错误
            {
                // Same state table as the Medical page, driven by mde and mdeDirector.
                medicalAdverseEvent.PAGE_TYPE = 8;
                if (mde == "0")
                {
                    if (cardState=="Submit")
                    {
                        if (mdeDirector == "2" && submitto == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else if (mdeDirector == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                        }
                    }
                }
            }
            else if (xmlAjaxGet.GetTextValue("pageName") == "CriticalErrorEvent")//用药临界差错
            {
                // Same state table as the Medical page, driven by cee and ceeDirector.
                medicalAdverseEvent.PAGE_TYPE = 9;
                if (cee == "0")
                {
                    if (cardState == "Submit")
                    {
                        if (ceeDirector == "2" && submitto == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else if (ceeDirector == "1")
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MedeHeadSubmit);
                            }
                        }
                        else
                        {
                            if (hidPermissionId == "7")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                            else if (hidPermissionId == "2")
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.MUWaitCheck);
                            }
                            else
                            {
                                medicalAdverseEvent.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HeadSubmit);
                            }
                        }
                    }
                }
            }

            // These fields are only passed on: pageType and history_card_no go to the save, and
            // userId with the MZ and ZY identifiers go to the specialty push.
            string pageType = xmlAjaxGet.GetTextValue("pageType");
            string history_card_no = xmlAjaxGet.GetTextValue("history_card_no");
            string userId = xmlAjaxGet.GetTextValue("userId");
            string mzId = xmlAjaxGet.GetTextValue("MZID");
            string mzCode = xmlAjaxGet.GetTextValue("MZCODE");
            string zyId = xmlAjaxGet.GetTextValue("ZYID");
            string zyCode = xmlAjaxGet.GetTextValue("ZYCODE");

            // This conversion runs before the try, so a ReportData value Convert.ToDateTime cannot
            // parse leaves the method as an exception instead of a "notok" reply.
            medicalAdverseEvent.REPORT_DATE = Convert.ToDateTime(xmlAjaxGet.GetTextValue("ReportData"));
            // The BLL is given this Transfer, and the outcome is then settled through
            // commit.ExecuteAll or commit.RollbackTran below.
            ZYUtilTools.Transfer commit = new ZYUtilTools.Transfer();
            MedicalNurseEventBLL MNEBLL = new MedicalNurseEventBLL(commit, hisDataObj);
            string result = string.Empty;
            try
            {
                bool flag = MNEBLL.AddMedicalAdverseEventDataAndChildDatas(medicalAdverseEvent, pageType, history_card_no);
                // The card is looked up by CARD_NO quoted after EscapeSqlText. This DataSet is
                // read only to build the JSON for the specialty push; ds is later reused for the
                // YX recipient lists.
                DataSet ds = MNEBLL.SearchMedicalAdverseEventData(" AND M.CARD_NO='" + EscapeSqlText(medicalAdverseEvent.CARD_NO) + "'", "all");
                // A false flag rolls back and answers "notok". When ExecuteAll fails, the throw
                // below is caught by the outer catch, which also rolls back, so both failure paths
                // end the same way.
                if (flag)
                {
                    if (commit.ExecuteAll())
                    {
                        // The card number follows a comma, so the client can split the reply to
                        // get the new CARD_NO.
                        result = "ok" + "," + medicalAdverseEvent.CARD_NO;
                        // Notifications run only after a successful commit, inside their own try
                        // with an empty catch. Any failure there, including a DeptId config value
                        // without a part after ';', stops the remaining messages but leaves the
                        // "ok" result unchanged.
                        try
                        {
                            //发送消息到手机
                            ProcessPageBLL processPageBLL = new ProcessPageBLL(this.hisDataObj);
                            // The phone message goes out on every successful save, whether or not
                            // the card was submitted.
                            processPageBLL.SendMessageToPhone("9");
                            //推送大专科
                            if (openZK == "1")
                            {
                                // The specialty push needs isOpenDZK "1", a submitted card and a
                                // PAT_NAME other than the empty string; a null PAT_NAME also
                                // passes this test.
                                if (cardState=="Submit")
                                {
                                    if (medicalAdverseEvent.PAT_NAME != "")
                                    {
                                        DataTable dtNew = ds.Tables[0];
                                        string json_new = "";
                                        if (dtNew != null)
                                        {
                                            json_new = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTableDZK(dtNew);
                                        }
                                        processPageBLL.SendMessageToZK(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, userId,
                                         "", medicalAdverseEvent.PAT_NAME, medicalAdverseEvent.PAT_SEXNAME, medicalAdverseEvent.PAT_AGE,
                                         mzId, zyId, zyCode, mzCode, "ME", json_new);
                                    }
                                }
                            }
                            //推送医信
                            if (openYX=="1")
                            {
                                // The YX push needs isOpenYX "1" and a submitted card. It covers
                                // the Medical, Nurse, MedicalError and CriticalErrorEvent pages;
                                // MedicalTechnician cards send nothing here.
                                if (cardState == "Submit")
                                {
                                    ZYUtilTools.Transfer commitYX = new ZYUtilTools.Transfer();
                                    MedicalNurseEventBLL YXBLL = new MedicalNurseEventBLL(this.hisDataObj);
                                    string content_YX = "";
                                    if (xmlAjaxGet.GetTextValue("pageName") == "Medical")
                                    {
                                        // Basis "0" takes recipients from the comma-separated
                                        // departments after the first ';' in MeDeptId, resolved
                                        // through getDeptId and SearchDeptName; basis "1" uses
                                        // SearchDeptUser; any other basis sends no YX message.
                                        // Example: a value "x;3,5" yields the array ["3", "5"].
                                        if (mBasis == "0")
                                        {
                                            var configDeptParam = configBLL.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
                                            var deptArry = configDeptParam.Split(';')[1].Split(',');
                                            var deptCode = this.getDeptId(deptArry);
                                            ds = YXBLL.SearchDeptName(deptCode);
                                            content_YX = "新上报一条【医疗医技】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER,
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                        else if (mBasis == "1")
                                        {
                                            ds = YXBLL.SearchDeptUser();
                                            content_YX = "新上报一条【医疗医技】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER,
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                    }
                                    else if (xmlAjaxGet.GetTextValue("pageName") == "Nurse")
                                    {
                                        // Same recipient choice keyed by nBasis and NeDeptId.
                                        if (nBasis == "0")
                                        {
                                            var configDeptParam = configBLL.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
                                            var deptArry = configDeptParam.Split(';')[1].Split(',');
                                            var deptCode = this.getDeptId(deptArry);
                                            ds = YXBLL.SearchDeptName(deptCode);
                                            content_YX = "新上报一条【护理】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                        else if (nBasis == "1")
                                        {

                                            ds = YXBLL.SearchDeptUser();
                                            content_YX = "新上报一条【护理】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME,
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                    }
                                    else if (xmlAjaxGet.GetTextValue("pageName") == "MedicalError")
                                    {
                                        // Same recipient choice keyed by mde and MdeDeptId.
                                        if (mde == "0")
                                        {
                                            var configDeptParam = configBLL.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
                                            var deptArry = configDeptParam.Split(';')[1].Split(',');
                                            var deptCode = this.getDeptId(deptArry);
                                            ds = YXBLL.SearchDeptName(deptCode);
                                            content_YX = "新上报一条【用药错误】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                        else if (mde == "1")
                                        {

                                            ds = YXBLL.SearchDeptUser();
                                            content_YX = "新上报一条【用药错误】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                    }
                                    else if (xmlAjaxGet.GetTextValue("pageName") == "CriticalErrorEvent")
                                    {
                                        // Same recipient choice keyed by cee and CeeDeptId.
                                        if (cee == "0")
                                        {
                                            var configDeptParam = configBLL.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
                                            var deptArry = configDeptParam.Split(';')[1].Split(',');
                                            var deptCode = this.getDeptId(deptArry);
                                            ds = YXBLL.SearchDeptName(deptCode);
                                            content_YX = "新上报一条【用药临界差错】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                        else if (cee == "1")
                                        {

                                            ds = YXBLL.SearchDeptUser();
                                            content_YX = "新上报一条【用药临界差错】不良事件";
                                            processPageBLL.SendMessageToYX(medicalAdverseEvent.REPORT_USER_SYS_ID, medicalAdverseEvent.REPORTER, 
                                                                           medicalAdverseEvent.PAT_IN_HOS_ID, medicalAdverseEvent.REPORT_DEPT_NAME, 
                                                                           medicalAdverseEvent.REPORT_DEPT_ID, ds, content_YX);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }                      
                    }
                    else
                    {
                        // This throw only hands control to the outer catch, which rolls back.
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    // The save reported failure, so whatever the Transfer holds is rolled back.
                    commit.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e1)
            {
                commit.RollbackTran();
                result = "notok";
            }
            // Every path that reaches this point sends exactly one text parameter, result.
            xmlAjaxSend.AddTextParam("result", result);
            xmlAjaxSend.Send(this.response);
        }

        /// <summary>
        /// 根据页面类型进行判断，执行相应的更新操作（不带事务）
        /// </summary>
        public void UpdateMedicalAdverseEventData()
        {
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            // The card to update is named by the posted CARD_NO, which overrides whatever the
            // model builder set.
            MEDICAL_ADVERSE_EVENT medicalAdverseEvent = this.GetMedicalAdverseModel(xmlAjaxGet);
            medicalAdverseEvent.CARD_NO = xmlAjaxGet.GetTextValue("CARD_NO");
            string cardState = xmlAjaxGet.GetTextValue("CardState");
            string ReportUserSysId = xmlAjaxGet.GetTextValue("ReportUserSysId");//当前流程的登录人
            ZYUtilTools.Transfer commit = new ZYUtilTools.Transfer();
            // Unlike the add path, this BLL is not given the Transfer, yet ExecuteAll's return
            // value still gates the "ok" reply.
            MedicalNurseEventBLL MNEBLL = new MedicalNurseEventBLL(this.hisDataObj);
            string result = string.Empty;
            try
            {
                bool flag = MNEBLL.UpdateMedicalAdverseEventDataByCardNo(medicalAdverseEvent, cardState);
                bool flagCardState = false;
                bool flagProcessData = false;
                // cardState drives the side steps: "10" or "2" also rewrite the state through
                // UpdateCardState, passing 10 and the model's REPORT_CARD_STATE, while "23" needs
                // no state update. An empty cardState skips all of this.
                if (!string.IsNullOrEmpty(cardState))
                {
                    if (cardState == "10" || cardState == "2")
                    {
                        flagCardState = MNEBLL.UpdateCardState(medicalAdverseEvent.CARD_NO
                            , 10, Convert.ToDecimal(medicalAdverseEvent.REPORT_CARD_STATE),
                            medicalAdverseEvent.LAST_UPDATE_BY, "", "");
                    }
                    // Process data may be added only if the main update succeeded and either the
                    // state update succeeded or the state is "23".
                    flagProcessData = flag && (flagCardState || cardState == "23") ? true : false;
                    // Rows[0] assumes the card exists; with no row this throws, and the catch
                    // turns that into "notok".
                    string xmlGeRenSysIdNode = MNEBLL.SelectReportUserId(medicalAdverseEvent.CARD_NO).Tables[0].Rows[0]["REPORT_USER_SYS_ID"].ToString();
                    if (flagProcessData)
                    {
                        // A process record is added for "23" when the card's reporter is not the
                        // logged-in user, or for "2" when the stored reporter equals the posted
                        // ReportUserSysId.
                        if ((cardState == "23" && medicalAdverseEvent.REPORT_USER_SYS_ID != hisDataObj.UserSysId) 
                            || (cardState == "2" && xmlGeRenSysIdNode == ReportUserSysId))
                        {
                            flagProcessData = MNEBLL.AddProcessDataWhenAddCard(medicalAdverseEvent);
                        }   
                    }                   
                }
                // The reply depends only on flag and ExecuteAll; the outcomes of the state and
                // process steps do not change it.
                if (flag)
                {
                    if (commit.ExecuteAll())
                    {
                        result = "ok";
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    commit.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception e1)
            {
                commit.RollbackTran();
                result = "notok";
            }
            xmlAjaxSend.AddTextParam("result", result);
            xmlAjaxSend.Send(this.response);
        }

        /// <summary>
        /// 明细页面下根据卡号查询数据
        /// </summary>
        public void GetReportCardDataByCardNo()
        {
            StringBuilder sbWhere = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL BLLnurse = new ZYBLL.NurseTrackRemark.NurseTrackRemarkBLL(this.hisDataObj);
            string cardNo = xmlAjaxGet.GetTextValue("cardNo");
            // The raw cardNo goes to the nurse tracking lookup, while the escaped copy is quoted
            // into every SQL fragment.
            string cardNoTerm = EscapeSqlText(cardNo);
            DataSet ds = BLL.SearchMedicalAdverseEventData(" AND M.CARD_NO='" + cardNoTerm + "'", "all");//主表数据
            // If the main record set is missing, none of the child queries run and only
            // result_MedicalEventData "notok" is sent.
            if (ds == null || ds.Tables[0] == null)
            {
                xmlAjaxSend.AddTextParam("result_MedicalEventData", "notok");
            }
            else
            {
                xmlAjaxSend.AddTextParam("result_MedicalEventData", "ok");
                xmlAjaxSend.AddCollectParam("list_MedicalEventData", ds.Tables[0]);
                // Each child set is sent with an ok or notok flag and its table under a list_
                // name; an empty table still counts as ok.
                DataSet ds_PatState = BLL.GetPatStateList(" AND MEDICAL_CARD_NO='" + cardNoTerm + "'");//患者状态
                if (ds_PatState.Tables[0] == null || ds_PatState == null)
                {
                    xmlAjaxSend.AddTextParam("result_PatStateData", "notok");
                }
                else
                {
                    xmlAjaxSend.AddTextParam("result_PatStateData", "ok");
                    xmlAjaxSend.AddCollectParam("list_PatStateData", ds_PatState.Tables[0]);
                }
                DataSet ds_EventCase = BLL.GetEventCaseList(" AND MEDICAL_CARD_NO='" + cardNoTerm + "'");//不良事件
                if (ds_EventCase.Tables[0] == null || ds_EventCase == null)
                {
                    xmlAjaxSend.AddTextParam("result_EventCaseData", "notok");
                }
                else
                {
                    xmlAjaxSend.AddTextParam("result_EventCaseData", "ok");
                    xmlAjaxSend.AddCollectParam("list_EventCaseData", ds_EventCase.Tables[0]);
                }
                DataSet ds_Person = BLL.GetPersonList(" AND MEDICAL_CARD_NO='" + cardNoTerm + "'");//查找相关当事人
                if (ds_Person.Tables[0] == null || ds_Person == null)
                {
                    xmlAjaxSend.AddTextParam("result_EventPersonData", "notok");
                }
                else
                {
                    xmlAjaxSend.AddTextParam("result_EventPersonData", "ok");
                    xmlAjaxSend.AddCollectParam("list_EventPersonData", ds_Person.Tables[0]);
                }
                // Nurse tracking and error drugs use "0" and "1" flags instead, and report "0"
                // when the table has no rows, so no list is sent then.
                DataSet ds_Nurse = BLLnurse.GetNurseTrackRemarkDataList(cardNo);//护理追踪
                if (ds_Nurse == null || ds_Nurse.Tables[0] == null || ds_Nurse.Tables[0].Rows.Count <= 0)
                {
                    xmlAjaxSend.AddTextParam("resultNurse", "0");
                }
                else
                {
                    xmlAjaxSend.AddTextParam("resultNurse", "1");
                    xmlAjaxSend.AddCollectParam("listNurse", ds_Nurse.Tables[0]);
                }
                DataSet ds_Error = BLL.GetErrorDrugs(" AND CARD_NO='" + cardNoTerm + "'");
                if (ds_Error == null || ds_Error.Tables[0] == null || ds_Error.Tables[0].Rows.Count <= 0)
                {
                    xmlAjaxSend.AddTextParam("resultError", "0");
                }
                else
                {
                    xmlAjaxSend.AddTextParam("resultError", "1");
                    xmlAjaxSend.AddCollectParam("listError", ds_Error.Tables[0]);
                }

                ds.Dispose();
                ds_PatState.Dispose();
                ds_EventCase.Dispose();
                ds_Person.Dispose();
            }
            xmlAjaxSend.Send(this.response);
        }

        /// <summary>
        /// 查询过程为处理的数据
        /// </summary>
        public void SearchDataProcessThing()
        {
            System.Text.StringBuilder sbTerm = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            string SubmitDateStart = xmlAjaxGet.GetTextValue("text_begin_date");
            string SubmitDateEnd = xmlAjaxGet.GetTextValue("text_end_date");
            string CheckType = xmlAjaxGet.GetTextValue("CheckType");
            // Each date bound is added only when supplied; the times 00:00:00 and 23:59:59 make
            // both days inclusive. The text is escaped but not parsed, so it must already match
            // Oracle's yyyy-mm-dd pattern for to_date.
            if (SubmitDateStart != "" && SubmitDateStart != null)
            {
                sbTerm.Append(" AND REPORT_DATE>=to_date('" + EscapeSqlText(SubmitDateStart) + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (SubmitDateEnd != "" && SubmitDateEnd != null)
            {
                sbTerm.Append(" AND REPORT_DATE<=to_date('" + EscapeSqlText(SubmitDateEnd) + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // The card type condition is appended every time, unlike the two date bounds.
            sbTerm.Append("AND M.CARD_TYPE_ID='" + EscapeSqlText(CheckType) + "'");
            DataTable dtAll = BLL.SearchDataProcessThing(sbTerm.ToString()).Tables[0];
            string json = "";
            if (dtAll != null)
            {
                json = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(dtAll);
            }
            // The table and the posted column list go into AbstractSubPage's static fields, which
            // outlive this request; each later search overwrites them.
            AbstractSubPage.ExcelDataTable = dtAll;
            AbstractSubPage.ExcelColumns = xmlAjaxGet.GetTextValue("excelColumns");
            xmlAjaxSend.AddTextParam("list", json);
            xmlAjaxSend.Send(this.response);
        }

        /// <summary>
        /// 根据界面操作类型分别查询数据
        /// </summary>
        public void SearchMedicalAdverseEventData()
        {
            StringBuilder sbWhere = new StringBuilder();
            ZYXmlAjaxGet xmlAjaxGet = new ZYXmlAjaxGet(this.request);
            ZYXmlAjaxSend xmlAjaxSend = new ZYXmlAjaxSend();
            MedicalNurseEventBLL BLL = new MedicalNurseEventBLL(this.hisDataObj);
            DataSet ds = null;
            string hidpageType = xmlAjaxGet.GetTextValue("hidpageType");
            string OverTimeDeal = xmlAjaxGet.GetTextValue("OverTimeDeal");
            // hidpageType "CheckDetailData" builds the condition with GetQueryTermByDetailData;
            // any other value uses GetQueryTermByStage. OverTimeDeal is passed through unchanged.
            if (hidpageType == "CheckDetailData")
            {
                ds = BLL.SearchMedicalAdverseEventData(this.GetQueryTermByDetailData(xmlAjaxGet), OverTimeDeal);
            }
            else
            {
                ds = BLL.SearchMedicalAdverseEventData(this.GetQueryTermByStage(xmlAjaxGet), OverTimeDeal);
            }
            // ds.Tables[0] is read without a check, so the BLL must return at least one table
            // here; it is kept in AbstractSubPage's static field before ds is disposed.
            AbstractSubPage.ExcelDataTable = ds.Tables[0];
            AbstractSubPage.ExcelColumns = xmlAjaxGet.GetTextValue("excelColumns");
            xmlAjaxSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds.Tables[0]));
            ds.Dispose();
            xmlAjaxSend.Send(this.response);
        }

        /// <summary>
        /// 根据页面类型查询
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public string GetQueryTermByStage(ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder sbWhere = new StringBuilder();
            string text_begin_date = ajaxGet.GetTextValue("text_begin_date");
            string text_end_date = ajaxGet.GetTextValue("text_end_date");
            string pageType = ajaxGet.GetTextValue("pageName");
            // Both dates are parsed and reformatted, so only a formatted DateTime reaches the SQL
            // text; an unparsable value makes Convert.ToDateTime throw.
            if (!string.IsNullOrEmpty(text_begin_date))
            {
                sbWhere.Append(" AND M.REPORT_DATE>=to_date('" + Convert.ToDateTime(text_begin_date).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (!string.IsNullOrEmpty(text_end_date))
            {
                // The end bound is the next midnight with a strict <, so every time on the end day
                // is included: an end date D becomes < D+1 00:00:00.
                sbWhere.Append(" AND M.REPORT_DATE<to_date('" + Convert.ToDateTime(text_end_date).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Only Medical and Nurse narrow PAGE_TYPE; other page names leave all types in the
            // result.
            if (pageType == "Medical")
            {
                sbWhere.Append(" AND M.PAGE_TYPE=1");
            }
            else if (pageType == "Nurse")
            {
                sbWhere.Append(" AND M.PAGE_TYPE=2");
            }
            // ORDER BY ends the fragment, so callers cannot append further conditions after it.
            sbWhere.Append(" ORDER BY M.CARD_ID DESC ");
            return sbWhere.ToString();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, for
            // example a'b becomes a''b; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
