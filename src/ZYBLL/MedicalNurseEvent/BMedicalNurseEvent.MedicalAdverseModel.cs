/*
 * Turns one posted adverse-event form into a filled Model.MEDICAL_ADVERSE_EVENT.
 * GetMedicalAdverseModel reads the requested card action and the current user's permission id,
 * then loads workflow switches from the BasisConfig section through ConfigPageBLL. It combines
 * these with the form's pageName to choose PAGE_TYPE and the starting REPORT_CARD_STATE. After
 * that it copies the remaining form fields onto the model, turning date texts into nullable
 * DateTime values and numeric codes into decimals, with 0 for blanks. Nested lists come from
 * sibling methods of the same class, each given the same ajaxGet, and the finished model is
 * returned to the caller.
 */
using System;
using ZYUtilTools;
using System.Web;
using Model;
using TelbeTo;

namespace ZYBLL.MedicalNurseEvent
{
    //功能清单：
    //1.获取医护事件对象实体（属性）
    public partial class BMedicalNurseEvent : AbstractBound
    {
        //1.获取医护事件对象实体（属性）
        public Model.MEDICAL_ADVERSE_EVENT GetMedicalAdverseModel(ZYXmlAjaxGet ajaxGet)
        {
            // A new model is created on each call. Any property that no branch assigns keeps the
            // value the model starts with. This affects PAGE_TYPE and REPORT_CARD_STATE whenever
            // pageName is none of the five page names tested below. It also affects
            // REPORT_CARD_STATE in the Nurse cases where NurseTypeProcess is neither "0" nor "1".
            Model.MEDICAL_ADVERSE_EVENT medicalAdverseModel = new Model.MEDICAL_ADVERSE_EVENT();//不良事件对象;

            //绑定卡片状态
            string card_state = ajaxGet.GetTextValue("CardState");
            // The permission id of the logged-in user, read from a member of this instance. The
            // branches below single out only the exact strings "7" and "2". Any other id,
            // including an empty or null one, takes the final else of each permission test,
            // because C# string equality with a null operand is simply false.
            string hidPermissionId = LoginPermissionId;

            // hisDataObj is handed to ConfigPageBLL, and every switch below is read through it
            // once, before the card action is known. A plain save therefore still performs every
            // lookup. Each value is later tested with exact string equality, so text such as "1 "
            // with a trailing space matches no test and falls through to the last else of its
            // block.
            ZYBLL.ConfigPage.ConfigPageBLL configPageBLL = new ZYBLL.ConfigPage.ConfigPageBLL(hisDataObj);
            //1为医师报告；0为上报本科室护士长
            string MeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            // TechnicianRadio and TeDirector play the same roles for the MedicalTechnician page
            // that MeRadio and MeDirector play for the Medical page. They feed an identical
            // decision table, and only the PAGE_TYPE written differs.
            string TechnicianRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
            // This value comes from the submitted form, not from configuration. Only the value "1"
            // has any effect, and only when the page's Director switch is "2". With any other
            // Director value, SubmitTo is never read by the conditions that follow.
            string SubmitTo = ajaxGet.GetTextValue("SubmitTo");
            //1为护士报告；0为上报本科室护士长
            string NeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            // MDERadio drives the MedicalError page and CEERadio drives the CriticalErrorEvent
            // page. A value other than "0" sends every card on that page straight to
            // HandlerNotSubmit, whoever submits it.
            string MDERadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MDERadio");
            string CEERadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CEERadio");

            //科室主任医护事件自动审核开关 自动审核流程：0关闭 1打开
            string MeDirector = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeDirector");
            // Each Director switch is tested first for "2" together with SubmitTo "1", and then
            // for "1". Any other value, or "2" without SubmitTo "1", lands in the final else of
            // that page's decision block, which treats ordinary users differently from the two
            // director branches.
            string TeDirector = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TeDirector");
            // NeDirector is the Nurse page counterpart. Unlike the other Director switches, it is
            // combined below with NurseTypeProcess, FlowVersion and GpExamine, so its branches are
            // not a copy of the shared table.
            string NeDirector = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeDirector");
            string MDEDirector = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MDEDirector");
            string CEEDirector = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CEEDirector");
            //科护士长护理事件处理流程开关
            string NurseTypeProcess = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NurseTypeProcess");
            //流程版本
            string FlowVersion = configPageBLL.ConfigXmlSelectNode("BasisConfig", "FlowVersion");
            //良性不良事件是否需要护理部复核
            string GpExamine = configPageBLL.ConfigXmlSelectNode("BasisConfig", "GpExamine");

            // Three card actions are recognised: the word "SaveNotSubmit", the word "Submit", and
            // the numeric text of ReportCardState.HandlerNotSubmit. Anything else, including an
            // empty CardState, reaches the last else, which only sets REPORT_DATE.
            if (card_state == "SaveNotSubmit")//保存不提交
            {
                // Convert.ToDecimal on an enum value yields its underlying number, so the column
                // holds the state's numeric value, not its name. A saved draft gets no PAGE_TYPE
                // from this method, because the page tests run only for the two submit actions.
                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.SaveNotSubmit);
                // A draft carries no report date even when the form sent ReportData. Only the
                // submit paths and the final else read that key.
                medicalAdverseModel.REPORT_DATE = null;
            }
            else if (card_state == "Submit")//提交
            {
                //填报+提交
                if (ajaxGet.GetTextValue("pageName") == "Medical")
                {
                    // The PAGE_TYPE codes written in both submit blocks are: Medical 1, Nurse 2,
                    // MedicalError 8, CriticalErrorEvent 9, MedicalTechnician 11. pageName is read
                    // again from the form for every test in the chain rather than held in a local
                    // variable.
                    medicalAdverseModel.PAGE_TYPE = 1;

                    // The four non-nurse pages share one decision table. With the page's Radio
                    // switch at "0", permission "7" gets NoNurseDelegation and "2" gets
                    // HandlerReved in every sub-branch. Only other users differ: they get
                    // DirectorNotSubmit when the Director switch is "1", or "2" with SubmitTo "1",
                    // and NoNurseDelegation otherwise.
                    if (MeRadio == "0")//医师报告流程开关  0为上报本科室护士长
                    {
                        // Worked case: MeDirector "2", SubmitTo "0", permission "5". This test
                        // fails, the next one (MeDirector == "1") fails too, and the final else
                        // assigns NoNurseDelegation. The same user with SubmitTo "1" stops here
                        // and gets DirectorNotSubmit instead.
                        if (MeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                // Ordinary users are the only submitters whose state depends on
                                // the Director switch. Here they get DirectorNotSubmit, while the
                                // final else of this block gives them NoNurseDelegation.
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (MeDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            // This branch produces exactly the same three results as the one
                            // above. MeDirector "1" therefore behaves like MeDirector "2" with
                            // SubmitTo "1", whatever SubmitTo holds.
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                // In this fallback, a user who is neither "7" nor "2" ends in the
                                // same state as permission "7", NoNurseDelegation, rather than
                                // DirectorNotSubmit.
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//报本科护士长  MeRadio不为0
                    {
                        // The permission id is not consulted here. Any MeRadio other than "0",
                        // including an empty one, puts every Medical card at HandlerNotSubmit.
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "MedicalTechnician")//医技差错一览表
                {
                    // The MedicalTechnician page repeats the Medical table, driven by
                    // TechnicianRadio and TeDirector. Changing one page's outcomes means editing
                    // its block separately, because nothing is shared between the copies.
                    medicalAdverseModel.PAGE_TYPE = 11;

                    if (TechnicianRadio == "0")//医技差错流程开关  0报本科主任
                    {
                        // As on the Medical page, TeDirector "2" counts only when SubmitTo is "1".
                        // TeDirector "2" with any other SubmitTo skips the "1" test as well and
                        // ends in the final else below.
                        if (TeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (TeDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                // Ordinary technician-page submitters get NoNurseDelegation when
                                // neither Director condition holds. This is the same result as the
                                // permission-"7" case above it.
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//报本科护士长  TechnicianRadio不为0
                    {
                        // Any TechnicianRadio other than "0" gives HandlerNotSubmit for every
                        // user, with the Director switch and SubmitTo left unread.
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "Nurse")//护理不良事件报告表
                {
                    // The Nurse page is the only one whose result also depends on
                    // NurseTypeProcess, FlowVersion and GpExamine. It also has combinations that
                    // assign no REPORT_CARD_STATE at all.
                    medicalAdverseModel.PAGE_TYPE = 2;

                    if (NeRadio == "0")//护理差错流程开关  0为报本科室护士长
                    {
                        // GpExamine is not read in this branch. The outcome depends on
                        // NurseTypeProcess and, for permission "7", also on FlowVersion.
                        if (NeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            // If NurseTypeProcess is neither "0" nor "1", neither inner branch
                            // runs. REPORT_CARD_STATE then keeps the value the new model had,
                            // while PAGE_TYPE is still set to 2.
                            if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                            {
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    // Worked case: permission "7" with FlowVersion "1" gets
                                    // HandlerNotSubmit. With FlowVersion "2" or blank, it gets
                                    // NoNurseDelegation instead. Permission "2" and other users
                                    // never read FlowVersion.
                                    if (FlowVersion == "1")
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                                    }
                                    else
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                    }
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }
                            }
                            else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                            {
                                // With NurseTypeProcess "1", the permission id is ignored. Every
                                // submitter, "7" and "2" included, gets DirectorNotSubmit.
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (NeDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            // GpExamine changes only the permission-"7" result in this branch:
                            // AlreadyAdvise when it is "1", NoNurseDelegation otherwise.
                            // Permission "2", other users and the NurseTypeProcess "1" case come
                            // out the same in both halves. FlowVersion is not read anywhere on
                            // this Submit path.
                            if (GpExamine == "1")//良性不良是否护理部复核
                            {
                                if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    //SubmitTo 提交给 科主任 # 1 护士长
                                    if (hidPermissionId == "7")//科护士长API录入
                                    {
                                        // AlreadyAdvise appears only for permission "7" on the
                                        // Nurse page, and only when GpExamine is "1".
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.AlreadyAdvise);
                                    }
                                    else if (hidPermissionId == "2")//科主任API录入
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                    }
                                    else//其他
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                    }
                                }
                                else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    // As in the director-"2" branch, NurseTypeProcess values other
                                    // than "0" and "1" leave REPORT_CARD_STATE unassigned in this
                                    // half.
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }

                            }
                            else
                            {
                                // This half has the same shape as the GpExamine "1" half above.
                                // The only difference is NoNurseDelegation in place of
                                // AlreadyAdvise for permission "7".
                                if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    //SubmitTo 提交给 科主任 # 1 护士长
                                    if (hidPermissionId == "7")//科护士长API录入
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                    }
                                    else if (hidPermissionId == "2")//科主任API录入
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                    }
                                    else//其他
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                    }
                                }
                                else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    // Again only NurseTypeProcess "1" assigns here. Any other
                                    // value besides "0" leaves the state untouched.
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }
                            }

                        }
                        else//上报本科室护士长
                        {
                            // Reached when NeDirector is neither "1" nor "2" together with
                            // SubmitTo "1". NurseTypeProcess is not read here, so every value of
                            // it, including blank, still yields a state.
                            if (GpExamine == "1")//良性不良是否护理部复核
                            {
                                // Worked case: GpExamine "1" and permission "7" give
                                // AlreadyAdvise. GpExamine "0" with the same user gives
                                // NoNurseDelegation.
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.AlreadyAdvise);
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    // Ordinary users get NoNurseDelegation in both GpExamine
                                    // halves. In the two director branches above they get
                                    // DirectorNotSubmit instead.
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                            }
                            else
                            {
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                            }

                        }
                    }
                    else//护士流程开关  NeRadio != 0
                    {
                        // Any NeRadio other than "0" bypasses all the nurse switches and the
                        // permission id, giving HandlerNotSubmit.
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "MedicalError")//医嘱差错上报卡
                {
                    // The MedicalError page uses MDERadio and MDEDirector with the same table as
                    // the Medical page.
                    medicalAdverseModel.PAGE_TYPE = 8;

                    if (MDERadio == "0")//医嘱差错报告流程开关 0 直接报护士长
                    {
                        // MDEDirector "2" matters only with SubmitTo "1". Otherwise the value
                        // falls to the final else, where ordinary users get NoNurseDelegation.
                        if (MDEDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (MDEDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//直接报护士长   MDERadio不为0
                    {
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "CriticalErrorEvent")//不良事件（重）
                {
                    // The CriticalErrorEvent page uses CEERadio and CEEDirector with the same
                    // shared table once more.
                    medicalAdverseModel.PAGE_TYPE = 9;

                    if (CEERadio == "0")//严重差错报告流程开关 0 直接报护士长
                    {
                        // With CEEDirector "2" and SubmitTo "1", ordinary users get
                        // DirectorNotSubmit. With SubmitTo of any other value, they reach the last
                        // else and get NoNurseDelegation.
                        if (CEEDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (CEEDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//直接报护士长
                    {
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }

                // "ReportData" is the form key as it stands. Blank text gives a null REPORT_DATE.
                // Otherwise Convert.ToDateTime parses with the current culture and throws
                // FormatException on text it cannot read, which aborts the whole method before any
                // other field is copied.
                string reportdate = ajaxGet.GetTextValue("ReportData");
                if (!string.IsNullOrEmpty(reportdate))
                {
                    medicalAdverseModel.REPORT_DATE = Convert.ToDateTime(reportdate);
                }
                else
                    medicalAdverseModel.REPORT_DATE = null;
            }
            else if (card_state == ((int)ReportCardState.HandlerNotSubmit).ToString())//医师提交给护士长
            {
                // Entered when CardState is the decimal text of ReportCardState.HandlerNotSubmit,
                // so the client sends this state as its number, not its name. The page tables
                // repeat the Submit block. The only differences are on the Nurse page, where
                // permission "7" under NeDirector "1" also checks FlowVersion.
                if (ajaxGet.GetTextValue("pageName") == "Medical")
                {
                    medicalAdverseModel.PAGE_TYPE = 1;

                    // This is the same Medical table as in the Submit block: permission "7" gives
                    // NoNurseDelegation, "2" gives HandlerReved, and other users depend on
                    // MeDirector and SubmitTo.
                    if (MeRadio == "0")//医师报告流程开关 0为上报本科室护士长
                    {
                        if (MeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (MeDirector == "1")//自动审核流程：上报科护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长  MeRadio==0
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//报本科护士长  MeRadio不为0
                    {
                        // A non-"0" MeRadio assigns HandlerNotSubmit, the same state whose number
                        // was sent as CardState, so the card's state does not change.
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }                    
                }
                // This chain starts with a plain if, not else if, so it is evaluated even after a
                // Medical card. Because pageName holds one value, at most one of the five blocks
                // assigns anything. A Medical card only costs further reads of pageName.
                if (ajaxGet.GetTextValue("pageName") == "MedicalTechnician")//医技差错一览表
                {
                    medicalAdverseModel.PAGE_TYPE = 11;

                    // This is the MedicalTechnician table again, unchanged from the Submit block.
                    if (TechnicianRadio == "0")//医技差错流程开关  0报本科主任
                    {
                        if (TeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (TeDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报本科室护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//报本科护士长
                    {
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "Nurse")//护理不良事件报告表
                {
                    medicalAdverseModel.PAGE_TYPE = 2;

                    if (NeRadio == "0")//护理差错流程开关  0为报本科室护士长
                    {
                        if (NeDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            // As on the Submit path, NurseTypeProcess values other than "0" and
                            // "1" leave REPORT_CARD_STATE unassigned here.
                            if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                            {
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    // This matches the Submit path: FlowVersion "1" keeps a
                                    // permission-"7" card at HandlerNotSubmit, and any other
                                    // FlowVersion gives NoNurseDelegation.
                                    if (FlowVersion == "1")
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                                    }
                                    else
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                    }
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }
                            }
                            else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (NeDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            // From here on, the NeDirector "1" branch departs from the Submit
                            // block. Permission "7" now reads FlowVersion in both GpExamine
                            // halves.
                            if (GpExamine == "1")//良性不良是否护理部复核
                            {
                                if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    //SubmitTo 提交给 科主任 # 1 护士长
                                    if (hidPermissionId == "7")//科护士长API录入
                                    {
                                        // On the Submit path, this case gives AlreadyAdvise
                                        // without reading FlowVersion. Here, FlowVersion "1" sends
                                        // a permission-"7" card to HandlerNotSubmit, the very
                                        // state this block was entered with. Any other FlowVersion
                                        // gives AlreadyAdvise.
                                        if (FlowVersion == "1")
                                        {
                                            medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                                        }
                                        else
                                        {
                                            medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.AlreadyAdvise);
                                        }
                                    }
                                    else if (hidPermissionId == "2")//科主任API录入
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                    }
                                    else//其他
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                    }
                                }
                                else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    // NurseTypeProcess "1" gives DirectorNotSubmit for everyone.
                                    // Values other than "0" or "1" assign nothing.
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }

                            }
                            else
                            {
                                if (NurseTypeProcess == "0")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    //SubmitTo 提交给 科主任 # 1 护士长
                                    if (hidPermissionId == "7")//科护士长API录入
                                    {
                                        // Likewise, FlowVersion "1" keeps HandlerNotSubmit.
                                        // Otherwise the result is NoNurseDelegation, matching the
                                        // Submit path for this case.
                                        if (FlowVersion == "1")
                                        {
                                            medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                                        }
                                        else
                                        {
                                            medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                        }
                                    }
                                    else if (hidPermissionId == "2")//科主任API录入
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                    }
                                    else//其他
                                    {
                                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                    }
                                }
                                else if (NurseTypeProcess == "1")//科护士长护理事件处理流程开关 0护理部质控 1科护士长本人处理
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                                }
                            }
                           
                        }
                        else//上报本科室护士长
                        {
                            // This fallback matches the Submit path exactly. FlowVersion is not
                            // read, so permission "7" with GpExamine "1" gets AlreadyAdvise for
                            // any FlowVersion.
                            if (GpExamine == "1")//良性不良是否护理部复核
                            {
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.AlreadyAdvise);
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                            }
                            else
                            {
                                if (hidPermissionId == "7")//科护士长API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                                else if (hidPermissionId == "2")//科主任API录入
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                                }
                                else//其他
                                {
                                    medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                                }
                            }
                           
                        }
                    }
                    else//护士流程开关
                    {
                        // Any NeRadio other than "0" gives HandlerNotSubmit, leaving the card in
                        // the state it arrived with.
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "MedicalError")//医嘱差错上报卡
                {
                    // This is the MedicalError table again, identical to its Submit-block copy.
                    medicalAdverseModel.PAGE_TYPE = 8;

                    if (MDERadio == "0")//医嘱差错报告流程开关 0 直接报护士长
                    {
                        if (MDEDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (MDEDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报科护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation); 
                            }
                        }
                    }
                    else//直接报护士长
                    {
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }
                else if (ajaxGet.GetTextValue("pageName") == "CriticalErrorEvent")//不良事件（重）
                {
                    // This is the CriticalErrorEvent table again, identical to its Submit-block
                    // copy.
                    medicalAdverseModel.PAGE_TYPE = 9;

                    if (CEERadio == "0")//严重差错报告流程开关 0 直接报护士长
                    {
                        if (CEEDirector == "2" && SubmitTo == "1")//自动审核流程：上报科室主任 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else if (CEEDirector == "1")//自动审核流程：上报科护士长 1打开
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.DirectorNotSubmit);
                            }
                        }
                        else//上报护士长
                        {
                            if (hidPermissionId == "7")//科护士长API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                            else if (hidPermissionId == "2")//科主任API录入
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerReved);
                            }
                            else//其他
                            {
                                medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.NoNurseDelegation);
                            }
                        }
                    }
                    else//直接报护士长
                    {
                        medicalAdverseModel.REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.HandlerNotSubmit);
                    }
                }

                // The report date uses the same rule as the Submit block: blank gives null, and
                // unreadable text throws.
                string reportdate = ajaxGet.GetTextValue("ReportData");
                if (!string.IsNullOrEmpty(reportdate))
                {
                    medicalAdverseModel.REPORT_DATE = Convert.ToDateTime(reportdate);
                }
                else
                    medicalAdverseModel.REPORT_DATE = null;
            }
            else//正常提交
            {
                // Any other CardState, including empty, sets only REPORT_DATE here.
                // REPORT_CARD_STATE and PAGE_TYPE are not assigned, so the model keeps their
                // starting values.
                string reportdate = ajaxGet.GetTextValue("ReportData");
                if (!string.IsNullOrEmpty(reportdate))
                {
                    medicalAdverseModel.REPORT_DATE = Convert.ToDateTime(reportdate);
                }
                else
                    medicalAdverseModel.REPORT_DATE = null;
            }

            //默认值绑定
            medicalAdverseModel.HOSPITAL_ID = ajaxGet.GetTextValue("HospitalId");
            // From here on, every path copies the same fields, whether draft, submit or other.
            // Plain text fields are stored exactly as GetTextValue returns them, with no trimming,
            // length check or validation.
            medicalAdverseModel.INOROUT_PAT = ajaxGet.GetTextValue("inoroutpat");
            medicalAdverseModel.PAT_IN_HOS_ID = ajaxGet.GetTextValue("patInHosCode");
            medicalAdverseModel.PAT_DEPT_NAME = ajaxGet.GetTextValue("patDeptName");
            medicalAdverseModel.PAT_DEPT_ID = ajaxGet.GetTextValue("patDeptId");
            medicalAdverseModel.PAT_SEXNAME = ajaxGet.GetTextValue("patSexName");
            medicalAdverseModel.PAT_AGE = ajaxGet.GetTextValue("patAge");
            medicalAdverseModel.PROFESSION_ID = ajaxGet.GetTextValue("ProfessionId");
            medicalAdverseModel.OTHER_PROFESSION = ajaxGet.GetTextValue("otherProfession");
            medicalAdverseModel.PAT_PHONE_M = ajaxGet.GetTextValue("PatPhone");
            medicalAdverseModel.EDUCATION_DEGRE = ajaxGet.GetTextValue("EducationDegre");//患者文化程度
            medicalAdverseModel.DIAGNOSE_NAME = ajaxGet.GetTextValue("DiagnoseName");//初步诊断
            medicalAdverseModel.SPECIAL_PATIENT = ajaxGet.GetTextValue("SpecialPatient");//患者特殊类别
            medicalAdverseModel.SPECIAL_PATIENT_TYPE = ajaxGet.GetTextValue("SpecialPatientType");//特殊患者类型
            medicalAdverseModel.OTHER_SPECIAL_PATIENT = ajaxGet.GetTextValue("otherSpecialPatient");//患者特殊类别，对应的其他text
            medicalAdverseModel.NURSE_LEVEL_TOPAT = ajaxGet.GetTextValue("NurseLevelToPat");
            medicalAdverseModel.NURSE_WORK_YEAR = ajaxGet.GetTextValue("NurseWorkYear");//从业时间
            medicalAdverseModel.NURSE_YEAR_HERE = ajaxGet.GetTextValue("NurseYearHere");
            medicalAdverseModel.NURSE_LEVENT_PY = ajaxGet.GetTextValue("NurseLeventPy");
            medicalAdverseModel.DOC_WORK_YEAR = ajaxGet.GetTextValue("DocWorkYear");//工作年限
            medicalAdverseModel.IS_VOLUNTARY_REPORTING = ajaxGet.GetTextValue("IsVoluntaryReporting");
            // "EventDate" follows the same date rule as the report date: blank becomes null, and
            // non-blank text must parse under the current culture or the method throws.
            string eventdate = ajaxGet.GetTextValue("EventDate");//事件日期
            if (!string.IsNullOrEmpty(eventdate))
            {
                medicalAdverseModel.EVENT_DATE = Convert.ToDateTime(eventdate);
            }
            else
            {
                medicalAdverseModel.EVENT_DATE = null;
            }
            // The shift, complaint, party, education and training answers are kept as raw text.
            // Their meaning is left to whatever reads the model.
            medicalAdverseModel.BAN_CI = ajaxGet.GetTextValue("BanCi");
            medicalAdverseModel.IS_COMPLAINT = ajaxGet.GetTextValue("IsComplaint");
            medicalAdverseModel.IS_PARTY = ajaxGet.GetTextValue("IsParty");
            medicalAdverseModel.EDUCATION = ajaxGet.GetTextValue("Education");
            medicalAdverseModel.IS_TRAIN = ajaxGet.GetTextValue("IsTrain");
            medicalAdverseModel.PAT_NUM = ajaxGet.GetTextValue("PatNum");
            medicalAdverseModel.CRITICAL_PAT_NUM = ajaxGet.GetTextValue("CriticalPatNum");
            medicalAdverseModel.NURSER_NUM = ajaxGet.GetTextValue("NurserNum");
            medicalAdverseModel.WORK_NUM = ajaxGet.GetTextValue("WorkNum");
            medicalAdverseModel.EVENT_DATE_TYPE = ajaxGet.GetTextValue("EventDateType");
            // For numeric codes, a blank value becomes 0 rather than null, so 0 also stands for
            // "not chosen". Non-blank text goes through Convert.ToDecimal, which throws
            // FormatException on text such as "abc", while "12" becomes 12. Each code is read from
            // the form twice, once for the test and once for the conversion.
            medicalAdverseModel.EVENT_PLACE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventPlaceParent")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventPlaceParent"));
            medicalAdverseModel.EVENT_PLACE_CHILD = ajaxGet.GetTextValue("EventPlaceChild");
            medicalAdverseModel.EVENT_PLACE_OTHER = ajaxGet.GetTextValue("otherEventPlace");
            // "TheStateEenvironmentEvent" and "StateEenvirEvent_Other" are the form keys as they
            // stand. A lookup matches only when the posted name is spelled the same way.
            medicalAdverseModel.EVENT_ENVIRONMENT_STATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("TheStateEenvironmentEvent")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("TheStateEenvironmentEvent"));
            medicalAdverseModel.EVENT_ENVIROMENT_STATE_OTHER = ajaxGet.GetTextValue("StateEenvirEvent_Other");
            medicalAdverseModel.EVENT_PASS = ajaxGet.GetTextValue("EventPass");
            // EVENT_GRATE, EVENT_GRATE_CHILD and EVENT_GRATE_CHILD_NODES are three independent
            // codes, and each blank level turns into 0 on its own. For example, a parent of "3"
            // with both children blank gives 3, 0 and 0.
            medicalAdverseModel.EVENT_GRATE = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrate")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrate"));
            medicalAdverseModel.EVENT_GRATE_CHILD = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChild")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChild"));
            medicalAdverseModel.EVENT_GRATE_CHILD_NODES = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventGrateChildNodes")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventGrateChildNodes"));
            // EMERGENCY is assigned again from the same "Emergency" key in the nursing section, so
            // both assignments store the same text.
            medicalAdverseModel.EMERGENCY = ajaxGet.GetTextValue("Emergency");
            medicalAdverseModel.EVENT_TYPE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("EventTypeParent")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("EventTypeParent"));
            medicalAdverseModel.EVENT_TYPE_CHILD = ajaxGet.GetTextValue("EventTypeChild");
            medicalAdverseModel.EVENT_TYPE_OTHER = ajaxGet.GetTextValue("otherEventType");
            medicalAdverseModel.IS_WEATHER_CATHETER_EVENTS = ajaxGet.GetTextValue("IsWeatherCatheterEvents");
            medicalAdverseModel.NOW_TRANSFUSION_MEDICAL = ajaxGet.GetTextValue("nowTransfusionMedical");
            medicalAdverseModel.BAD_CONSEQUENCE = ajaxGet.GetTextValue("BadConsequence");
            medicalAdverseModel.HAS_BAD_CONSEQUENCE = ajaxGet.GetTextValue("HasBadConsequence");
            medicalAdverseModel.MEDICAL_ISSUE = ajaxGet.GetTextValue("MedicalIssue");
            medicalAdverseModel.IS_COMPLAINT_TY = ajaxGet.GetTextValue("IsComplaintTY");
            medicalAdverseModel.COMLIAINT_LEVEL = ajaxGet.GetTextValue("ComplaintLevel");
            medicalAdverseModel.IS_QUALIFIED = ajaxGet.GetTextValue("isqualified");
            medicalAdverseModel.REMEDY_METHOD = ajaxGet.GetTextValue("txtRemedyMethod");
            medicalAdverseModel.PAT_NAME = ajaxGet.GetTextValue("patName");
            medicalAdverseModel.PAT_BED_CODE = ajaxGet.GetTextValue("patBedCode");
            medicalAdverseModel.OTHER_EVENT =ajaxGet.GetTextValue("OtherEvent");
            medicalAdverseModel.INPEOPLE = ajaxGet.GetTextValue("InPeople");
            medicalAdverseModel.INFORMPEOPLE = ajaxGet.GetTextValue("InformPeople");//相关人员联系方式
            medicalAdverseModel.RELEVANT_FACTOR = ajaxGet.GetTextValue("RelevantFactor");
            medicalAdverseModel.JTRELEVANT_FACTOR = ajaxGet.GetTextValue("JTRelevantFactor");
            medicalAdverseModel.MANAGE_CASE = ajaxGet.GetTextValue("ManageCase");
            medicalAdverseModel.REPORT_DEPT_NAME = ajaxGet.GetTextValue("ReportDept");
            medicalAdverseModel.REPORT_DEPT_ID = ajaxGet.GetTextValue("ReportDeptId");
            // REPORT_POSITION is a decimal code with 0 for blank. The free text for an "other"
            // position goes to REPORT_POSITION_OTHER, which comes from the key
            // "OtherReporterPostType".
            medicalAdverseModel.REPORT_POSITION = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportPosition")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportPosition"));
            medicalAdverseModel.REPORT_POSITION_OTHER = ajaxGet.GetTextValue("OtherReporterPostType");//报告人职务OTHER
            // The reporter title is split into a decimal parent code (0 when blank), a child text
            // and an "other" text. The property name REPORT_TITLE_OTHRT is kept as it stands.
            medicalAdverseModel.REPORT_TITLE_PARENT_ID = string.IsNullOrEmpty(ajaxGet.GetTextValue("ReportTitle")) ? 0 : Convert.ToDecimal(ajaxGet.GetTextValue("ReportTitle"));
            medicalAdverseModel.REPORT_TITLE_CHILD = ajaxGet.GetTextValue("ReportTitleChild");
            medicalAdverseModel.REPORT_TITLE_OTHRT = ajaxGet.GetTextValue("otherReportTitle");//上报人职称Other
            // REPORT_USER_SYS_ID comes from the form as text. It is not taken from
            // LoginPermissionId or any other member of this instance.
            medicalAdverseModel.REPORT_USER_SYS_ID= ajaxGet.GetTextValue("ReportUserSysId");

            // LAST_UPDATE_BY starts as the reporter's name from the "Reporter" key. A
            // card-conversion submit below replaces it with hid_last_update_by.
            medicalAdverseModel.LAST_UPDATE_BY = ajaxGet.GetTextValue("Reporter");
            medicalAdverseModel.REPORTER = ajaxGet.GetTextValue("Reporter");



            medicalAdverseModel.NURSE_EVENT_CHILD_CARD_NO = ajaxGet.GetTextValue("NurseEventChildCardNo");
            medicalAdverseModel.HEAD_NAME = ajaxGet.GetTextValue("headName");//患者头
            // These three collections are built by sibling methods of this class from the same
            // ajaxGet. An exception raised by any of them propagates out of this method, and no
            // model is returned.
            medicalAdverseModel.EVENT_CASES = GetMedicalEventCase(ajaxGet);
            medicalAdverseModel.EVENT_PAT_STATES = GetMedicalEventPatState(ajaxGet);
            medicalAdverseModel.EVENT_PERSONS = GetMedicalPerson(ajaxGet);
            // CONVERT_CARD_FROM is set on every path. It gets a text note only when the action is
            // "Submit", pageType is "TransferCardTypeByCardNo" and history_card_no is non-blank;
            // every other case stores an empty string.
            if (card_state == "Submit") 
            {
                if (ajaxGet.GetTextValue("pageType") == "TransferCardTypeByCardNo")
                {
                    if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("history_card_no")))
                    {
                        // The note is built from 由, the old card number, 转成,转换时间, and the server's
                        // local time formatted as yyyy-MM-dd HH:mm:ss on a 24-hour clock. For
                        // history_card_no "A1", it begins "由A1转成,转换时间", followed by the moment the
                        // method ran.
                        medicalAdverseModel.CONVERT_CARD_FROM = "由" + ajaxGet.GetTextValue("history_card_no") + "转成,转换时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // On a conversion, the last editor comes from the hidden field rather than
                        // from Reporter. A blank hidden field stores a blank LAST_UPDATE_BY.
                        medicalAdverseModel.LAST_UPDATE_BY = ajaxGet.GetTextValue("hid_last_update_by");
                        if (!string.IsNullOrEmpty(ajaxGet.GetTextValue("hid_last_update_date")))
                        {
                            // LAST_UPDATE_DATE is touched only inside this conversion branch.
                            // Every other path leaves it at the model's starting value. Unreadable
                            // text here throws like the other dates.
                            medicalAdverseModel.LAST_UPDATE_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("hid_last_update_date"));
                        }
                        else
                        {
                            medicalAdverseModel.LAST_UPDATE_DATE = null;
                        }
                        // REPORT_DATE is recomputed from the same key with the same rule, so it
                        // ends equal to the value already set in the Submit block.
                        string reportdate = ajaxGet.GetTextValue("ReportData");
                        if (!string.IsNullOrEmpty(reportdate))
                        {
                            medicalAdverseModel.REPORT_DATE = Convert.ToDateTime(reportdate);
                        }
                        else
                            medicalAdverseModel.REPORT_DATE = null;
                    }
                    else
                    {
                        // An empty string, not null, marks "not converted". That holds here, where
                        // the history card number is blank, and in the two branches below.
                        medicalAdverseModel.CONVERT_CARD_FROM = "";
                    }
                }
                else 
                {
                    medicalAdverseModel.CONVERT_CARD_FROM = "";
                }
            }
            else {
                medicalAdverseModel.CONVERT_CARD_FROM = "";
            }

            //针对护理项
            medicalAdverseModel.IS_PREVENTION = ajaxGet.GetTextValue("IsPrevention");
            // This assignment repeats the one above with the same key and value, so EMERGENCY is
            // unchanged by it.
            medicalAdverseModel.EMERGENCY = ajaxGet.GetTextValue("Emergency");
            medicalAdverseModel.WORK_NURSE = ajaxGet.GetTextValue("WorkNurse");
            medicalAdverseModel.WORKING_LIFE = ajaxGet.GetTextValue("WorkingLife");
            medicalAdverseModel.PROFESSION_RANKS = ajaxGet.GetTextValue("ProfessionRanks");
            // "FindErrorDate" gives FIND_ERRORDATE by the shared rule: null when blank, parsed
            // under the current culture otherwise, and an exception for text that is not a date.
            string FindErrorDate = ajaxGet.GetTextValue("FindErrorDate");
            if (!string.IsNullOrEmpty(FindErrorDate))
            {
                medicalAdverseModel.FIND_ERRORDATE = Convert.ToDateTime(FindErrorDate);
            }
            else 
            {
                medicalAdverseModel.FIND_ERRORDATE = null;
            }
            // The fields ending in CX are copied as raw text, one key each. Only DEATH_TIME_CX
            // among them is converted, to a nullable date.
            medicalAdverseModel.MEDICAL_TYPE_CX = ajaxGet.GetTextValue("MedicalTypeCX");
            medicalAdverseModel.USAGE_CX = ajaxGet.GetTextValue("usageCX");
            medicalAdverseModel.CONSUMPTIONCX = ajaxGet.GetTextValue("ConsumptionCX");
            medicalAdverseModel.INTERACTION_CX = ajaxGet.GetTextValue("InteractionCX");
            medicalAdverseModel.OTHER_MEDICAL_TYPE_CX = ajaxGet.GetTextValue("otherMedicalTypeCX");
            medicalAdverseModel.PATIENT_INJURY_CX = ajaxGet.GetTextValue("PatientinjuryCX");
            medicalAdverseModel.DEATH_REASON_CX = ajaxGet.GetTextValue("DeathReasonCX");
            // DeathTimeCX uses the same nullable-date rule as the other dates, so blank stays null
            // rather than becoming DateTime.MinValue.
            string DeathTimeCX = ajaxGet.GetTextValue("DeathTimeCX");
            if (!string.IsNullOrEmpty(DeathTimeCX))
            {
                medicalAdverseModel.DEATH_TIME_CX = Convert.ToDateTime(DeathTimeCX);
            }
            else
            {
                medicalAdverseModel.DEATH_TIME_CX = null;
            }
            medicalAdverseModel.SALVAGE_MEASURES_CX = ajaxGet.GetTextValue("SalvageMeasuresCX");
            medicalAdverseModel.DISABILITY_CX = ajaxGet.GetTextValue("DisabilityCX");
            medicalAdverseModel.TEMPORARY_DISABILITY_CX = ajaxGet.GetTextValue("TemporaryDisabilityCX");
            medicalAdverseModel.RECOVERY_PROCESS_CX = ajaxGet.GetTextValue("RecoveryProcessCX");
            medicalAdverseModel.PRESCRIPTION_CX = ajaxGet.GetTextValue("PrescriptionCX");
            medicalAdverseModel.DRUGS_CX = ajaxGet.GetTextValue("DrugsCX");
            medicalAdverseModel.ENVIRONMENTAL_CX = ajaxGet.GetTextValue("EnvironmentalCX");
            medicalAdverseModel.PEOPLE_CX = ajaxGet.GetTextValue("PeopleCX");
            medicalAdverseModel.OTHER_ERROR_REASON_CX = ajaxGet.GetTextValue("OtherErrorReasonCX");
            medicalAdverseModel.PHYSICIAN_CX = ajaxGet.GetTextValue("PhysicianCX");
            medicalAdverseModel.PHARMACIST_CX = ajaxGet.GetTextValue("PharmacistCX");
            medicalAdverseModel.NURSE_CX = ajaxGet.GetTextValue("NurseCX");
            medicalAdverseModel.PATIENTS_CX = ajaxGet.GetTextValue("PatientsCX");
            medicalAdverseModel.OTHER_PEOPLE_CX = ajaxGet.GetTextValue("OtherPeopleCX");
            // WARD_ID is taken from the form as text. It is not derived from PAT_DEPT_ID or
            // REPORT_DEPT_ID.
            medicalAdverseModel.WARD_ID = ajaxGet.GetTextValue("wardId");
            medicalAdverseModel.FAMILY_NOTICE = ajaxGet.GetTextValue("FamilyNotice");
            medicalAdverseModel.NO_FAMILY_NOTICE = ajaxGet.GetTextValue("NoFamilyNotice");
            medicalAdverseModel.PROCESSING_RESULTS = ajaxGet.GetTextValue("ProcessingResults");
            medicalAdverseModel.OTHER_PROCESSING_RESULTS = ajaxGet.GetTextValue("otherProcessingResults");
            medicalAdverseModel.TREATMENT_METHOD = ajaxGet.GetTextValue("TreatmentMethod");
            medicalAdverseModel.OTHER_TREATMENT_METHOD = ajaxGet.GetTextValue("otherTreatmentMethod");
            // MONEY is stored as text, unlike the decimal codes above. No blank-to-zero rule or
            // numeric conversion applies, so "abc" is stored as is.
            medicalAdverseModel.MONEY = ajaxGet.GetTextValue("Money");
            medicalAdverseModel.FAMILY_NAME = ajaxGet.GetTextValue("FamilyName");
            medicalAdverseModel.FAMILY_SEX = ajaxGet.GetTextValue("FamilySex");
            medicalAdverseModel.FAMILY_AGE = ajaxGet.GetTextValue("FamilyAge");
            medicalAdverseModel.FAMILY_PHONE = ajaxGet.GetTextValue("FamilyPhone");
            medicalAdverseModel.PATIENT_RESPONSE = ajaxGet.GetTextValue("PatientResponse");
            // The vital signs before and after the event (BP, P, R, T) are stored as raw text
            // pairs. T_AFTER is assigned further down rather than beside the other after values.
            medicalAdverseModel.BP_BEFORE = ajaxGet.GetTextValue("BpBefore");
            medicalAdverseModel.P_BEFORE = ajaxGet.GetTextValue("PBefore");
            medicalAdverseModel.R_BEFORE = ajaxGet.GetTextValue("RBefore");
            medicalAdverseModel.T_BEFORE = ajaxGet.GetTextValue("TBefore");
            medicalAdverseModel.MENTAL_STATE_BEFORE = ajaxGet.GetTextValue("MentalStateBefore");
            medicalAdverseModel.OTHER_MENTAL_STATE_BEFORE = ajaxGet.GetTextValue("otherMentalStateBefore");
            medicalAdverseModel.SPORT_BEFORE = ajaxGet.GetTextValue("SportBefore");
            medicalAdverseModel.BP_AFTER = ajaxGet.GetTextValue("BpAfter");
            medicalAdverseModel.P_AFTER = ajaxGet.GetTextValue("PAfter");
            medicalAdverseModel.R_AFTER = ajaxGet.GetTextValue("RAfter");
            medicalAdverseModel.MENTAL_STATE_AFTER = ajaxGet.GetTextValue("MentalStateAfter");
            medicalAdverseModel.OTHER_MENTAL_STATE_AFTER = ajaxGet.GetTextValue("otherMentalStateAfter");
            medicalAdverseModel.SPORT_AFTER = ajaxGet.GetTextValue("SportAfter");
            medicalAdverseModel.OTHER_RESPONSIBLE_HANDLING = ajaxGet.GetTextValue("otherResponsibleHandling");
            medicalAdverseModel.RESPONSIBLE_HANDLING = ajaxGet.GetTextValue("ResponsibleHandling");
            medicalAdverseModel.T_AFTER = ajaxGet.GetTextValue("TAfter");
            medicalAdverseModel.DOCTOR_PHONE = ajaxGet.GetTextValue("DoctorPhone");
            medicalAdverseModel.HOSPITAL_CONTENT = ajaxGet.GetTextValue("HospitalContent");
            medicalAdverseModel.PERSON_SEX = ajaxGet.GetTextValue("personSex");
            medicalAdverseModel.HAPPEN_EVIRONMENT = ajaxGet.GetTextValue("HappenEvironment");
            medicalAdverseModel.INJURY_PEOPLE = ajaxGet.GetTextValue("InjuryPeople");
            medicalAdverseModel.DEATH_PEOPLE = ajaxGet.GetTextValue("DeathPeople");
            medicalAdverseModel.EVENT_MEDICAL_STATE = ajaxGet.GetTextValue("EventMedicalState");
            medicalAdverseModel.DOCTOR_DUTY = ajaxGet.GetTextValue("DoctorDuty");
            medicalAdverseModel.OTHER_DOCTOR_DUTY = ajaxGet.GetTextValue("OtherDoctorDuty");
            medicalAdverseModel.PAT_DUTY = ajaxGet.GetTextValue("PatDuty");
            medicalAdverseModel.OTHER_PAT_DUTY = ajaxGet.GetTextValue("OtherPatDuty");
            medicalAdverseModel.PAT_SHORT_MS = ajaxGet.GetTextValue("PatShortMs");
            medicalAdverseModel.DEAL_RESULTS = ajaxGet.GetTextValue("DealResults");
            medicalAdverseModel.OTHER_DEAL_RESULTS = ajaxGet.GetTextValue("otherDealResults");
            medicalAdverseModel.YUAN = ajaxGet.GetTextValue("Yuan");
            medicalAdverseModel.DEAL_FANGSHI = ajaxGet.GetTextValue("Dealfangshi");
            medicalAdverseModel.OTHER_DEAL_FANGSHI = ajaxGet.GetTextValue("otherDealfangshi");
            medicalAdverseModel.DEAL_TODUTYER = ajaxGet.GetTextValue("DealToDutyer");
            medicalAdverseModel.OTHER_DEAL_TODUTYER = ajaxGet.GetTextValue("otherDealToDutyer");
            // The admission time follows the same date rule: null when blank, and an exception
            // when the text cannot be parsed.
            string patInHosTime = ajaxGet.GetTextValue("patInHosTime");
            if (!string.IsNullOrEmpty(patInHosTime))
            {
                medicalAdverseModel.PAT_IN_HOS_TIME = Convert.ToDateTime(patInHosTime);
            }
            else
            {
                medicalAdverseModel.PAT_IN_HOS_TIME = null;
            }
            medicalAdverseModel.DISCUSS_DEPT_OPINIONS = ajaxGet.GetTextValue("DiscussDeptOpinions");
            medicalAdverseModel.PAT_IDENTITY_CX = ajaxGet.GetTextValue("PatIdentityCX");

            medicalAdverseModel.QUAITY_CX = ajaxGet.GetTextValue("QuaityCX");

            // ERROR_LEVEL and the drug name, form, specification and manufacturer fields are free
            // text with no code conversion.
            medicalAdverseModel.ERROR_LEVEL = ajaxGet.GetTextValue("Errorlevel");
            medicalAdverseModel.DRUG_COMMON_NAME = ajaxGet.GetTextValue("DrugCommonName");
            medicalAdverseModel.DRUG_COMMODITY_NAME = ajaxGet.GetTextValue("DrugCommodityName");
            medicalAdverseModel.DRUG_DOSAGEFORM = ajaxGet.GetTextValue("DrugDosageForm");
            medicalAdverseModel.DRUG_SPECIFICATIONS = ajaxGet.GetTextValue("DrugSpecifications");
            medicalAdverseModel.DRUG_MANUFACTURER = ajaxGet.GetTextValue("DrugManufacturer");
            // TRACK_RECORD is filled by another sibling method reading the same ajaxGet. Its
            // failures propagate like those of the three collections above.
            medicalAdverseModel.TRACK_RECORD = GetTrackRecord(ajaxGet);

            medicalAdverseModel.IS_USER_ERROR_DRUG = ajaxGet.GetTextValue("IsUserErrorDrug");
            medicalAdverseModel.ERROR_INVOLVE_PAT = ajaxGet.GetTextValue("ErrorInvolvePat");
            medicalAdverseModel.OTHER_FIND_WRONG_PEO = ajaxGet.GetTextValue("otherFindWrongPeo");
            medicalAdverseModel.FIND_WRONG_PEO = ajaxGet.GetTextValue("FindWrongPeo");
            medicalAdverseModel.OTHER_WRONG_PEO = ajaxGet.GetTextValue("OtherWrongPeo");
            medicalAdverseModel.OTHER_WRONG_PEOPLE = ajaxGet.GetTextValue("OtherWrongPeople");
            medicalAdverseModel.HAVE_DRUG_LABEL = ajaxGet.GetTextValue("HaveDrugLabel");
            // The related-drug list also comes from a sibling method given the same form. Its
            // result is stored unchanged on GET_ERROR_DRUGS_LIST.
            medicalAdverseModel.GET_ERROR_DRUGS_LIST = GetErrorRelaredDrugsList(ajaxGet);
            // The keys "Intevrertion", "Intevrertionone", "IntevrertionTwo" and
            // "IntevrertionThree" are used as they stand and must match the posted names exactly.
            // A misspelt posted name gives whatever GetTextValue returns for an absent key.
            medicalAdverseModel.INTERVERTION = ajaxGet.GetTextValue("Intevrertion");
            medicalAdverseModel.INTERVERTION_ONE = ajaxGet.GetTextValue("Intevrertionone");
            medicalAdverseModel.INTERVERTION_TWO = ajaxGet.GetTextValue("IntevrertionTwo");
            medicalAdverseModel.INTERVERTION_THREE = ajaxGet.GetTextValue("IntevrertionThree");
            medicalAdverseModel.METHOD_SELECT = ajaxGet.GetTextValue("MethodSelect");
            medicalAdverseModel.METHOD_SELECTONE = ajaxGet.GetTextValue("MethodSelectOne");
            medicalAdverseModel.METHOD_SELECTTWO = ajaxGet.GetTextValue("MethodSelectTwo");
            medicalAdverseModel.METHOD_SELECTTHREE = ajaxGet.GetTextValue("MethodSelectThree");
            medicalAdverseModel.METHOD_SELECTFOUR = ajaxGet.GetTextValue("MethodSelectFour");
            // The ADL, Braden, Morse and pipe-slip scores are stored as text, so no numeric range
            // or format is enforced here.
            medicalAdverseModel.ADL = ajaxGet.GetTextValue("Adl");
            medicalAdverseModel.BRADEN = ajaxGet.GetTextValue("Braden");
            medicalAdverseModel.MORSE = ajaxGet.GetTextValue("Morse");
            medicalAdverseModel.PIPE_SLIP_SCORE = ajaxGet.GetTextValue("PipeSlipScore");
            medicalAdverseModel.REPORT_PHONE = ajaxGet.GetTextValue("reportPhone");
            medicalAdverseModel.EMAIL = ajaxGet.GetTextValue("email");
            medicalAdverseModel.POSITION = ajaxGet.GetTextValue("position");
            //错误暴露者
            medicalAdverseModel.ERRORFINDING_NAME = ajaxGet.GetTextValue("errorFindingName");
            //错误触发者
            medicalAdverseModel.TRIGGERERROR_NAME = ajaxGet.GetTextValue("triggerErrorName");
            // OTHER_NAME is a separate free-text field beside the error-finding and
            // error-triggering names set just above.
            medicalAdverseModel.OTHER_NAME = ajaxGet.GetTextValue("otherName");
            //护理部意见
            medicalAdverseModel.NURSING_DEPARTMENT_OPINION = ajaxGet.GetTextValue("nursingDepartmentOpinion");
            medicalAdverseModel.NURSING_DEPARTMENTSIG_NATURE = ajaxGet.GetTextValue("nursingDepartmentsigNature");
            // The nursing department's signing time follows the shared date rule: null when blank,
            // and an exception when the text cannot be parsed.
            string nursingDepartmentsigTime = ajaxGet.GetTextValue("nursingDepartmentsigTime");
            if (!string.IsNullOrEmpty(nursingDepartmentsigTime))
            {
                medicalAdverseModel.NURSING_DEPARTMENTSIG_TIME = Convert.ToDateTime(nursingDepartmentsigTime);
            }
            else 
            {
                medicalAdverseModel.NURSING_DEPARTMENTSIG_TIME = null;
            }
            //反常事件
            medicalAdverseModel.FAN_CHANG_ONE = ajaxGet.GetTextValue("fanChangOne");
            // The FAN_CHANG fields are eight independent text values, one per key from fanChangOne
            // to fanChangEight, with no link between them in this method.
            medicalAdverseModel.FAN_CHANG_TWO = ajaxGet.GetTextValue("fanChangTwo");
            medicalAdverseModel.FAN_CHANG_THREE = ajaxGet.GetTextValue("fanChangThree");
            medicalAdverseModel.FAN_CHANG_FOUR = ajaxGet.GetTextValue("fanChangFour");
            medicalAdverseModel.FAN_CHANG_FIVE = ajaxGet.GetTextValue("fanChangFive");
            medicalAdverseModel.FAN_CHANG_SIX = ajaxGet.GetTextValue("fanChangSix");
            medicalAdverseModel.FAN_CHANG_SEVEN = ajaxGet.GetTextValue("fanChangSeven");
            medicalAdverseModel.FAN_CHANG_EIGHT = ajaxGet.GetTextValue("fanChangEight");
            medicalAdverseModel.EVENT_QUALITY = ajaxGet.GetTextValue("eventQuality");
            medicalAdverseModel.PY_PATIENTS_NUMBER = ajaxGet.GetTextValue("pyPatientsNumber");
            medicalAdverseModel.PY_NURSING_NUMBER = ajaxGet.GetTextValue("pyNursingNumber");
            // The event property and its "other" text are copied without any check that the
            // "other" text is filled only when the matching option is chosen.
            medicalAdverseModel.EVENT_PROPERTY=ajaxGet.GetTextValue("eventProperty");
            medicalAdverseModel.OTHER_PROPERTY=ajaxGet.GetTextValue("OtherProperty");
            medicalAdverseModel.MAIN_PEO = ajaxGet.GetTextValue("MainPeo");
            medicalAdverseModel.BOTTOM_PEO = ajaxGet.GetTextValue("BottomPeo");
            medicalAdverseModel.EXO_PEO = ajaxGet.GetTextValue("ExPeo");
            // The field copies above run on every path. Only PAGE_TYPE, REPORT_CARD_STATE and
            // LAST_UPDATE_DATE depend on the branch taken, and they may still hold their starting
            // values when no branch set them.
            return medicalAdverseModel;
        }
    }
}
