/*
 * Routes desktop data requests. Public dispatchers take a card name such as "ME", "DE" or "NE",
 * pick a per-card method in a switch, and return that method's table, or an empty table when no
 * case matches. Each per-card method asks the base class for an IEricMyDeskTop data access object,
 * using the inherited transfer and hisDataObj, and forwards its arguments. Pending-list and urgent
 * methods first read BasisConfig flags through ConfigPageBLL and add a department id only when a
 * flag equals "0". Several dispatchers swap in a mapped department from ProcessPageBLL for
 * permission "7". Combined cards merge tables through GetDrugDataAndMedicalDataForNewDataTable.
 */
using System;
using System.Linq;
using ZYDAL;
using ZYDAL.MyDesktop;
using ZYModel;
using System.Data;
using ZYUtilTools;
using TelbeTo;
using ZYBLL.ConfigPage;
using ZYBLL.ProcessPage;

namespace ZYBLL.MyDesktop
{
    /// <summary>
    /// Declares no fields of its own. Every method builds its helpers per call from the inherited
    /// transfer and hisDataObj, so no state carries over between calls. The BasisConfig lookups are
    /// repeated each time a card is loaded. The two constructors only choose which base constructor
    /// sets those inherited members.
    /// </summary>
    public class EricMyDeskTopBLL : AbstractBLL
    {
        /// <summary>
        /// 不开启WCF服务的构造函数，主要用于无需提交数据操作的业务层
        /// 只要需要提交到数据的业务，都不能用该构造
        /// 参数分别是其他参数的对象和HIS数据集合的容器
        /// </summary>
        /// <param name="hisDataObj"></param>
        public EricMyDeskTopBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// 开启WCF服务的构造函数，需要传入相关的服务对象给底层服务
        /// 参数分别是服务对象接口，其他参数的对象和HIS数据集合的容器
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="hisDataObj"></param>
        public EricMyDeskTopBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 我的桌面获取待办用药安全绿色安全通道一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForDrugEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            // The data access object comes from the base class's GetDALInstance, keyed by the
            // inherited transfer. It lives only in this local. Every per-card method below obtains
            // it the same way, so changing how it is obtained means changing each of them.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // ConfigPageBLL is built on the same hisDataObj this object was given, so the
            // BasisConfig values read below come from the container shared with the caller.
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // The empty string is the default that reaches the DAL whenever the flag is not
            // exactly "0". String == is an ordinal comparison, so " 0", "00" or a null result all
            // leave it empty.
            string departmentIdDrug = "";
            // DeDeptId is read only when DERadio equals "0". For example, DERadio "1" sends "" as
            // the sixth argument, and DeDeptId is never looked up.
            if (cp.ConfigXmlSelectNode("BasisConfig", "DERadio") == "0")
            {
                departmentIdDrug = cp.ConfigXmlSelectNode("BasisConfig", "DeDeptId");
            }
            // The five caller arguments pass through untouched and in their original order, with
            // the config-derived department id appended last.
            return objserver.EricMyPendingForDrugEvent(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdDrug);
        }

        /// <summary>
        /// 我的桌面获取待办职业暴露感染控制防御一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            string departmentIdOc = "";
            // Same flow as the drug card, keyed on OIERadio and OIEDeptId.
            // EricMyPendingForOccupationalExposureInInfectSc further down reads the same two keys
            // but calls the DAL's Sc method, so a change to this lookup needs repeating there to
            // keep both OIE paths alike.
            if (cp.ConfigXmlSelectNode("BasisConfig", "OIERadio") == "0")
            {
                departmentIdOc = cp.ConfigXmlSelectNode("BasisConfig", "OIEDeptId");
            }
            // The department id goes last, after the unchanged caller arguments, matching the drug
            // card's argument layout.
            return objserver.EricMyPendingForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdOc);
        }

        /// <summary>
        /// 我的桌面获取待办护理一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public DataTable EricMyPendingNurseChild(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string cardType)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // NeRadio is read once into a local and only compared. The same NeRadio/NeDeptId pair
            // is also read by both ME methods and by EricUrgentImportanceEvent, so those paths
            // share one department restriction setting in BasisConfig.
            string NeRadio = cp.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            string departmentIdNe = "";
            if (NeRadio == "0")
            {
                departmentIdNe = cp.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            // cardType sits between type and the department id. The dispatchers call this method
            // three times with "1", "2" and "3" and merge the three results into the single NE
            // card.
            return objserver.EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, cardType, departmentIdNe);
        }

        /// <summary>
        /// 我的桌面获取待办输液不良事件一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            string departmentIdSm = "";
            string departmentIdEs = "";
            // SusType is read unconditionally, so it reaches the DAL even when neither department
            // flag equals "0".
            string SusType = cp.ConfigXmlSelectNode("BasisConfig", "SusType");
            // The two flags are independent of each other. With SMRadio "0" and EsRadio "1", the
            // DAL gets the SmDeptId value, an empty Es id, and then SusType.
            if (cp.ConfigXmlSelectNode("BasisConfig", "SMRadio") == "0")
            {
                departmentIdSm = cp.ConfigXmlSelectNode("BasisConfig", "SmDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "EsRadio") == "0")
            {
                departmentIdEs = cp.ConfigXmlSelectNode("BasisConfig", "EsDeptId");
            }
            // After type, the argument order is Sm id, Es id, SusType. Swapping the two department
            // locals would exchange which filter each id lands in.
            return objserver.EricMyPendingForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdSm, departmentIdEs, SusType);
        }
        /// <summary>
        /// 我的桌面获取化妆品不良反应一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForCosmeticsBadResponse(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // This local holds the CMDeptId value, not the flag, when the CMRadio setting is "0",
            // and "" otherwise. It is the department id that goes to the DAL.
            string CMRadio = "";
            if (cp.ConfigXmlSelectNode("BasisConfig", "CMRadio") == "0")
            {
                CMRadio = cp.ConfigXmlSelectNode("BasisConfig", "CMDeptId");
            }
            return objserver.EricMyPendingForCosmeticsBadResponse(userCode, userDeptCode, userPremission, userDeptName, type, CMRadio);
        }
        /// <summary>
        /// 我的桌面获取待办医院感染事件一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            // This card reads no BasisConfig values at all, so no config-driven department
            // restriction applies. The five arguments go to the DAL unchanged.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.EricMyPendingForInFectionEvent(userCode, userDeptCode, userPremission, userDeptName, type);
        }
        /// <summary>
        /// 我的桌面获取待办输血不良反应一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // TfRadio and TfRadios hold department ids, not flags: TfDeptId and TfDeptIds
            // respectively. Both are read only when the TfRadio setting equals "0".
            string TfRadio = "";
            string TfRadios = "";
            if (cp.ConfigXmlSelectNode("BasisConfig", "TfRadio") == "0")
            {
                TfRadio = cp.ConfigXmlSelectNode("BasisConfig", "TfDeptId");
                TfRadios = cp.ConfigXmlSelectNode("BasisConfig", "TfDeptIds");
            }
            // The second id decides which DAL overload runs. A non-empty TfDeptIds selects the
            // seven-argument call, while null or "" uses the six-argument one. When the TfRadio
            // setting is not "0", both ids stay "", so the six-argument call with an empty id
            // runs.
            if (TfRadios != "" && TfRadios != null)
            {
                return objserver.EricMyPendingForTransfusionEvent(userCode, userDeptCode, userPremission, userDeptName, type, TfRadio, TfRadios);
            }
            else
            {
                // This branch is also reached when TfDeptId is set but TfDeptIds is empty; only
                // the single id is then sent.
                return objserver.EricMyPendingForTransfusionEvent(userCode, userDeptCode, userPremission, userDeptName, type, TfRadio);
            }
        }

        /// <summary>
        /// 我的桌面获取待办门诊病人不良事件一个类型的数据
        /// </summary>
        /// <param name="usercode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForOutPatientBadEvent(string usercode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // Holds the MZDeptId value, not the flag, and stays "" unless the MZRadio setting
            // equals "0".
            string MZRadio = "";
            if (cp.ConfigXmlSelectNode("BasisConfig", "MZRadio") == "0")
            {
                MZRadio = cp.ConfigXmlSelectNode("BasisConfig", "MZDeptId");
            }
            return objserver.EricMyPendingForOutPatientBadEvent(usercode, userDeptCode, userPremission, userDeptName, type, MZRadio);
        }

        /// <summary>
        /// 我的桌面获取待办投诉事件一个类型的数据
        /// </summary>
        /// <param name="usercode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForComplaintEvent(string usercode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // As with the outpatient card, the local named after the flag ends up holding the
            // CLEDeptId value when the CLERadio setting is "0".
            string CLERadio = "";
            if (cp.ConfigXmlSelectNode("BasisConfig", "CLERadio") == "0")
            {
                CLERadio = cp.ConfigXmlSelectNode("BasisConfig", "CLEDeptId");
            }
            return objserver.EricMyPendingForComplaintEvent(usercode, userDeptCode, userPremission, userDeptName, type, CLERadio);
        }

        /// <summary>
        /// 我的桌面获取待办医疗事件护理不良事件药事不良事件医疗护理事件一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <param name="page_type">1代表正常获取待办，2代表拼接待办</param>
        /// <returns></returns>
        /// 合统计医疗事件药事不良事件护士不良事件待办数据
        public DataTable EricMyPendingForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string page_type,string chargeDeptCode)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // Five independent flag/id pairs are read, each id defaulting to "": MeRadio,
            // TechnicianRadio, NeRadio, MDERadio and CEERadio. Each pair is resolved on its own,
            // so any mix is possible. For example, MeRadio "0" with the other four flags "1" sends
            // only the MeDeptId value and four empty ids.
            string MeRadio = cp.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            string departmentIdMe = "";
            string departmentIdNe = "";
            string departmentIdMde = "";
            string departmentIdCee = "";
            string departmentIdTe = "";
            if (MeRadio == "0")
            {
                departmentIdMe = cp.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
            }
            // The technician id is read second but travels last among the department ids in the
            // DAL call, after the Cee id.
            string TechnicianRadio = cp.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
            if (TechnicianRadio == "0")
            {
                departmentIdTe = cp.ConfigXmlSelectNode("BasisConfig", "TeDeptId");
            }
            string NeRadio = cp.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            if (NeRadio == "0")
            {
                departmentIdNe = cp.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "MDERadio") == "0")
            {
                departmentIdMde = cp.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "CEERadio") == "0")
            {
                departmentIdCee = cp.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
            }
            // After page_type the positions are Me, Ne, Mde, Cee, Te and then chargeDeptCode, so
            // reordering the locals changes which filter each id lands in. chargeDeptCode is
            // passed through as given. From the pending dispatchers it is either "" or the
            // charge-department string found for permission "7".
            return objserver.EricMyPendingForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, type, page_type, departmentIdMe, departmentIdNe,
                departmentIdMde, departmentIdCee, departmentIdTe, chargeDeptCode);
        }
        /// <summary>
        /// 我的桌面获取待办医疗事件护理不良事件药事不良事件医疗护理事件一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <param name="page_type">1代表正常获取待办，2代表拼接待办</param>
        /// <returns></returns>
        /// 合统计医疗事件药事不良事件护士不良事件待办数据
        public DataTable EricMyPendingForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string page_type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // Same as EricMyPendingForMedicalAndNurseEvent minus the TechnicianRadio pair and the
            // charge department. Four flag/id pairs are read, and the S variant of the DAL call is
            // used. The PermissionIdss pending dispatcher routes the ME card here.
            string MeRadio = cp.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            string departmentIdMe = "";
            string departmentIdNe = "";
            string departmentIdMde = "";
            string departmentIdCee = "";
            if (MeRadio == "0")
            {
                departmentIdMe = cp.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
            }
            string NeRadio = cp.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            if (NeRadio == "0")
            {
                departmentIdNe = cp.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "MDERadio") == "0")
            {
                departmentIdMde = cp.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "CEERadio") == "0")
            {
                departmentIdCee = cp.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
            }
            // Only four department ids follow page_type here, in the order Me, Ne, Mde, Cee.
            return objserver.EricMyPendingForMedicalAndNurseEventS(userCode, userDeptCode, userPremission, type, page_type, departmentIdMe, departmentIdNe,
                departmentIdMde, departmentIdCee);
        }

        /// <summary>
        /// 我的桌面获取待办其他事件一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyPendingForOtherEvent(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            string departmentIdAl = "";
            string departmentIdPs = "";
            // ALRadio and PSRadio are checked separately, so either id, both or neither may be
            // set. For example, both flags "0" sends the AlDeptId value followed by the PsDeptId
            // value.
            if (cp.ConfigXmlSelectNode("BasisConfig", "ALRadio") == "0")
            {
                departmentIdAl = cp.ConfigXmlSelectNode("BasisConfig", "AlDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "PSRadio") == "0")
            {
                departmentIdPs = cp.ConfigXmlSelectNode("BasisConfig", "PsDeptId");
            }
            return objserver.EricMyPendingForOtherEvent(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdAl, departmentIdPs);
        }
        /// <summary>
        /// 获取一个指定事件类型和指定数据的表
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable ReturnMyPendingDataTableByCardNameAndType(string cardName, string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string hidLoginUserCode)
        {
            // Starts as an empty table with no columns. The caller gets it back when cardName
            // matches no case, and also for NE when the first nurse table is null.
            DataTable myPendingDayaTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            // Stays "" unless the charge lookup below applies; only the ME and DE cases pass it
            // on.
            string chargeDepts = "";
            // Both ProcessPageBLL lookups run for every card and are keyed by hidLoginUserCode
            // rather than userCode, even for cards that ignore their result.
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            string chargeDept = ppb.GetDeptChargeHarm(hidLoginUserCode);
            // Only a non-empty mapping combined with a permission of exactly "7" replaces
            // userDeptCode. The parameter is a local copy, so the caller's string is untouched.
            // For example, permission "7" with mapping M sends M to every card below, while any
            // other permission keeps the caller's department.
            if (!string.IsNullOrEmpty(deptDepts) && userPremission == "7")
            {
                userDeptCode = deptDepts;
            }
            //如果不为空，并且不是管理员
            if (!string.IsNullOrEmpty(chargeDept) && userPremission == "7")
            {
                chargeDepts = chargeDept;
            }
            // Card names are matched case-sensitively and exactly. Each case calls one per-card
            // method, except DE and NE, which combine several results.
            switch (cardName)
            {
                case "OPB":
                    myPendingDayaTable = EricMyPendingForOutPatientBadEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "CPE":
                    myPendingDayaTable = EricMyPendingForComplaintEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "ME":
                    // ME asks for page_type "1" together with the charge departments. The DE case
                    // calls the same method with "2" to fetch the rows it merges.
                    myPendingDayaTable = EricMyPendingForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userDeptName, type, "1", chargeDepts);
                    break;
                case "AL":
                    myPendingDayaTable = EricMyPendingForOtherEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "HI":
                    myPendingDayaTable = EricMyPendingForInFectionEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "TF":
                    myPendingDayaTable = EricMyPendingForTransfusionEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "DE":
                    // DE starts from the drug table and then fetches the ME data with page_type
                    // "2". That data is merged in only if it has at least one row, so an empty
                    // medical result leaves the drug table as it is.
                    myPendingDayaTable = EricMyPendingForDrugEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    DataTable medical_dt = EricMyPendingForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userDeptName, type, "2", chargeDepts);
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        // With type "NUM" this adds the medical counts to row 0 of the drug table;
                        // for example, drug NUM 4 plus medical rows of 1 and 2 gives 7. With
                        // "DATA" it returns a copy holding the drug rows followed by the medical
                        // rows.
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(myPendingDayaTable, medical_dt, type);
                    }
                    break;
                case "SM":
                    myPendingDayaTable = EricMyPendingForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "OIE":
                    myPendingDayaTable = EricMyPendingForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "NE":
                    // NE is built from three calls that differ only in cardType "1", "2" and "3".
                    // The first result is the base that the other two are merged into.
                    DataTable dt = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    DataTable sj = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "2");
                    DataTable bpqk = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "3");
                    // The first merge needs both the base table and the second one. If either is
                    // null, myPendingDayaTable is still the empty table when the next step runs.
                    if (dt != null && sj != null)
                    {
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(dt, sj, type);
                    }
                    // The third table is merged into whatever the previous step produced. For type
                    // "NUM", counts of 2, 1 and 5 give 8 in row 0 of the base table.
                    if (dt != null && bpqk != null)
                    {
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(myPendingDayaTable, bpqk, type);
                    }
                    break;
                case "CM":
                    myPendingDayaTable = EricMyPendingForCosmeticsBadResponse(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
            }
            return myPendingDayaTable;
        }
        /// <summary>
        /// Narrower overload used with PermissionIdss. It serves ME, AL, HI, TF, DE, SM, OIE and
        /// NE, so OPB, CPE and CM return the empty table, and it performs no charge-department
        /// lookup.
        /// </summary>
        public DataTable ReturnMyPendingDataTableByCardNameAndType(string cardName, string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string hidLoginUserCode,
            string PermissionIdss)
        {
            DataTable myPendingDayaTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            // The permission test uses the caller's userPremission before any PermissionIdss swap
            // below, so the department mapping is decided by the original value.
            if (!string.IsNullOrEmpty(deptDepts) && userPremission == "7")
            {
                userDeptCode = deptDepts;
            }
            switch (cardName)
            {
                case "ME":
                    // A non-empty PermissionIdss replaces the permission only for this card's
                    // call; the break keeps the replacement from reaching any other case.
                    if (!string.IsNullOrEmpty(PermissionIdss))
                    {
                        userPremission = PermissionIdss;
                    }
                    // This overload uses the S variant, which carries no technician id and no
                    // charge-department argument.
                    myPendingDayaTable = EricMyPendingForMedicalAndNurseEventS(userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    break;
                case "AL":
                    myPendingDayaTable = EricMyPendingForOtherEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "HI":
                    myPendingDayaTable = EricMyPendingForInFectionEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "TF":
                    myPendingDayaTable = EricMyPendingForTransfusionEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "DE":
                    myPendingDayaTable = EricMyPendingForDrugEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    // DE passes "" as the charge-department argument, since this overload does no
                    // charge lookup. The merge rule is the same as in the other overload.
                    DataTable medical_dt = EricMyPendingForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userDeptName, type, "2", "");
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(myPendingDayaTable, medical_dt, type);
                    }
                    break;
                case "SM":
                    myPendingDayaTable = EricMyPendingForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "OIE":
                    // OIE gets the same PermissionIdss swap as ME and then uses the Sc method
                    // rather than the plain one.
                    if (!string.IsNullOrEmpty(PermissionIdss))
                    {
                        userPremission = PermissionIdss;
                    }
                    myPendingDayaTable = EricMyPendingForOccupationalExposureInInfectSc(userCode, userDeptCode, userPremission, userDeptName, type);
                    break;
                case "NE":
                    // NE assembly is identical to the other pending overload: three cardType
                    // calls, with the second and third results merged into the first.
                    DataTable dt = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    DataTable sj = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "2");
                    DataTable bpqk = EricMyPendingNurseChild(userCode, userDeptCode, userPremission, userDeptName, type, "3");
                    if (dt != null && sj != null)
                    {
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(dt, sj, type);
                    }
                    if (dt != null && bpqk != null)
                    {
                        myPendingDayaTable = GetDrugDataAndMedicalDataForNewDataTable(myPendingDayaTable, bpqk, type);
                    }
                    break;
            }
            return myPendingDayaTable;
        }
        /// <summary>
        /// Mirrors EricMyPendingForOccupationalExposureInInfect. It reads the same OIERadio and
        /// OIEDeptId keys but calls the DAL's Sc method. Within this class, only the PermissionIdss
        /// pending dispatcher calls it.
        /// </summary>
        public DataTable EricMyPendingForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userDeptName, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            string departmentIdOc = "";
            if (cp.ConfigXmlSelectNode("BasisConfig", "OIERadio") == "0")
            {
                departmentIdOc = cp.ConfigXmlSelectNode("BasisConfig", "OIEDeptId");
            }
            return objserver.EricMyPendingForOccupationalExposureInInfectSc(userCode, userDeptCode, userPremission, userDeptName, type, departmentIdOc);
        }

        /// <summary>
        /// 重新封装需要组合的待办数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="medical_dt"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable GetDrugDataAndMedicalDataForNewDataTable(DataTable dt, DataTable medical_dt, string type)
        {
            // type selects the merge. "NUM" adds counts, and "DATA" appends rows. Any other value
            // returns dt unchanged without reading medical_dt.
            if (type == "NUM")
            {
                //统计共享数据个数
                DataRow[] dr = medical_dt.Select("");
                // Select with an empty filter returns every row, so reportNum ends as the sum of
                // NUM over all of medical_dt. For example, rows holding 3 and 5 give 8.
                int reportNum = 0;
                foreach (DataRow i in dr)
                {
                    DataRow r1 = i;
                    // Each NUM is converted through its string form, so every value must be an
                    // integer string. A DBNull value turns into "", and Convert.ToInt32 then
                    // throws a FormatException.
                    reportNum += Convert.ToInt32(r1["NUM"].ToString());
                }
                // The total lands in row 0 of dt and nothing else in dt changes, so dt must have
                // at least one row and a NUM column. dt is modified in place, and the same
                // instance is returned. For example, row 0 NUM 4 plus reportNum 8 becomes 12.
                dt.Rows[0]["NUM"] = Convert.ToInt32(dt.Rows[0]["NUM"].ToString()) + reportNum;
            }
            else if (type == "DATA")
            {
                // Copy takes both the schema and the rows of dt, so the caller's original table is
                // left unchanged in this branch, unlike the NUM branch.
                DataTable dtNew = dt.Copy();
                foreach (DataRow r in medical_dt.Rows)
                {
                    // ImportRow brings each medical row into the copy's existing schema, matching
                    // columns by name. Columns that exist only in medical_dt are not added to the
                    // result.
                    dtNew.ImportRow(r);
                }
                dt = dtNew;
            }
            return dt;
        }

        /// <summary>
        /// 我的工作用药安全绿色安全通道获取关联我的事件数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForDrugEvent(string userDeptCode, string type,string begain,string end)
        {
            // The duty methods are plain pass-throughs, with no config flags and no department
            // mapping. begain and end reach the DAL as the caller's strings, without parsing or
            // validation here.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.EricMyDutyForDrugEvent(userDeptCode, type,begain,end);
        }
        
        /// <summary>
        /// 我的工作输液不良事件获取关联我的事件数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForSusMedinsBadEvent(string userDeptCode, string type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // Forwards the department, type and range for the SM card unchanged.
            return objserver.EricMyDutyForSusMedinsBadEvent(userDeptCode, type,begain,end);
        }
        /// <summary>
        /// 我的工作医院感染事件获取关联我的事件数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForInFectionEvent(string userDeptCode, string type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // HI duty data is requested with the same four values and no extra filter.
            return objserver.EricMyDutyForInFectionEvent(userDeptCode, type,begain,end);
        }
        /// <summary>
        /// 我的工作输血不良事件获取关联我的数据数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForTransfusionEvent(string userDeptCode, string type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // TF duty data uses a single call. Unlike the pending path, there is no choice between
            // overloads here.
            return objserver.EricMyDutyForTransfusionEvent(userDeptCode, type,begain,end);
        }
        /// <summary>
        /// 我的工作医疗事件医疗护理事件护理不良事件获取关联我的数据数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="page_type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForMedicalAndNurseEvent(string userDeptCode, string type, string page_type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // page_type is forwarded as given. The duty dispatcher uses "1" for ME and "2" when DE
            // pulls the medical rows.
            return objserver.EricMyDutyForMedicalAndNurseEvent(userDeptCode, type, page_type,begain,end);
        }
        /// <summary>
        /// 我的工作其他事件获取关联我的数据数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForOtherEvent(string userDeptCode, string type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // The AL duty call carries only the department, type and range.
            return objserver.EricMyDutyForOtherEvent(userDeptCode, type,begain,end);
        }
        /// <summary>
        /// 我的工作职业暴露感染控制防御获取关联我的数据数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForOccupationalExposureInInfect(string userDeptCode, string type, string begain, string end)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // OIE duty data has a single method, with no Sc counterpart for duty.
            return objserver.EricMyDutyForOccupationalExposureInInfect(userDeptCode, type,begain,end);
        }
        /// <summary>
        /// 我的工作护理管理获取关联我的数据数
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public DataTable EricMyDutyForNurseChild(string userDeptCode, string type, string begain, string end, string cardType)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // cardType selects one of the three nurse sub-results; the duty dispatcher asks for
            // "1", "2" and "3".
            return objserver.EricMyDutyForNurseChild(userDeptCode, type, begain, end, cardType);
        }
       

        /// <summary>
        /// 返回我的工作表
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataTable ReturnMyDutyDataTableByCardNameAndType(string cardName, string userDeptCode, string type, string begain, string end)
        {
            // The duty dispatcher does no department remapping and takes no user code. Only
            // userDeptCode, type and the begain/end range reach the card methods. An unknown
            // cardName returns this empty table.
            DataTable myDutyTable = new DataTable();
            switch (cardName)
            {
                case "ME":
                    // ME duty data uses page_type "1"; DE later reuses the same method with "2".
                    myDutyTable = EricMyDutyForMedicalAndNurseEvent(userDeptCode, type,"1",begain,end);

                    break;
                case "AL":
                    myDutyTable = EricMyDutyForOtherEvent(userDeptCode, type,begain,end);
                    break;
                case "HI":
                    myDutyTable = EricMyDutyForInFectionEvent(userDeptCode, type,begain,end);
                    break;
                case "TF":
                    myDutyTable = EricMyDutyForTransfusionEvent(userDeptCode, type,begain,end);
                    break;
                case "DE":
                    // DE merges the drug duty data with the medical duty data fetched under
                    // page_type "2". It does so only when that second table has rows.
                    myDutyTable = EricMyDutyForDrugEvent(userDeptCode, type,begain,end);
                    DataTable medical_dt = EricMyDutyForMedicalAndNurseEvent(userDeptCode, type, "2",begain,end);
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        myDutyTable = GetDrugDataAndMedicalDataForNewDataTable(myDutyTable, medical_dt, type);
                    }
                    break;
                case "SM":
                    myDutyTable = EricMyDutyForSusMedinsBadEvent(userDeptCode, type,begain,end);
                    break;
                case "OIE":
                    myDutyTable = EricMyDutyForOccupationalExposureInInfect(userDeptCode, type,begain,end);
                    break;
                case "NE":
                    // NE combines three duty results the same way as the pending dispatcher,
                    // merging the "2" result first and then the "3" result.
                    DataTable dt = EricMyDutyForNurseChild(userDeptCode, type, begain, end, "1");
                    DataTable sj = EricMyDutyForNurseChild(userDeptCode, type, begain, end, "2");
                    DataTable bpqk = EricMyDutyForNurseChild(userDeptCode, type, begain, end, "3");
                    if (dt != null && sj != null)
                    {
                        myDutyTable = GetDrugDataAndMedicalDataForNewDataTable(dt, sj, type);
                    }
                    if (dt != null && bpqk != null)
                    {
                        myDutyTable = GetDrugDataAndMedicalDataForNewDataTable(myDutyTable, bpqk, type);
                    }

                    break;
                case "CM":
                    // CM is served by a private method, so outside callers reach cosmetics duty
                    // data only through this dispatcher.
                    myDutyTable = EricMyDutyForCosmeticsBadResponseEvent(userDeptCode, type, begain, end);
                    break;
            }
            return myDutyTable;
        }

        /// <summary>
        /// 化妆品不良反应我的工作
        /// </summary>
        /// <param name="userDeptCode"></param>
        /// <param name="type"></param>
        /// <param name="begain"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private DataTable EricMyDutyForCosmeticsBadResponseEvent(string userDeptCode, string type, string begain, string end)
        {
            // Forwards the four values as given; no config or mapping applies.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.EricMyDutyForCosmeticsBadResponseEvent(userDeptCode, type, begain, end);
        }

        /// <summary>
        /// 我的工作用药安全绿色安全通道获取关联我的事件数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForDrugEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            // The relate methods forward five values and read no config. userBelongToDept takes
            // the position where the pending methods pass userDeptName.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.EricMyRelateForDrugEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);

        }
        /// <summary>
        /// 我的工作输液不良事件获取关联我的事件数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForSusMedinsBadEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // SM relate data with no department flags, unlike its pending counterpart, which reads
            // SMRadio, EsRadio and SusType.
            return objserver.EricMyRelateForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 我的工作医院感染事件获取关联我的事件数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForInFectionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // HI relate data, forwarded unchanged.
            return objserver.EricMyRelateForInFectionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 我的工作输血不良事件获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForTransfusionEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // TF relate data uses one DAL call, with no TfDeptIds switch.
            return objserver.EricMyRelateForTransfusionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 我的工作医疗事件医疗护理事件护理不良事件获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="page_type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForMedicalAndNurseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // page_type comes from the relate dispatchers: "1" for ME, and "2" when DE merges
            // medical rows.
            return objserver.EricMyRelateForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type, page_type);
        }
        /// <summary>
        /// 我的工作医疗事件医疗护理事件护理不良事件获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="page_type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForMedicalAndNurseEventS(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string page_type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // S variant with the same parameters; the PermissionIdss relate dispatcher routes ME
            // here.
            return objserver.EricMyRelateForMedicalAndNurseEventS(userCode, userDeptCode, userPremission, userBelongToDept, type, page_type);
        }
        /// <summary>
        /// 我的工作其他事件获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForOtherEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // AL relate data without the ALRadio or PSRadio lookups that the pending path makes.
            return objserver.EricMyRelateForOtherEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 我的工作职业暴露感染控制防御获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForOccupationalExposureInInfect(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // Plain OIE relate call; the Sc form is EricMyRelateForOccupationalExposureInInfectSc.
            return objserver.EricMyRelateForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 我的工作护理管理获取关联我的数据数
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForNruseChild(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string cardType)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // cardType "1", "2" or "3" picks the nurse sub-result; the relate dispatchers call all
            // three and merge them.
            return objserver.EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, cardType);
        }
        /// <summary>
        /// 返回我的工作待办表格式
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnMyRelateDataTableByCardNameAndType(string cardName, string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string hidLoginUserCode)
        {
            // Relate dispatcher. The department mapping is the same as for pending data, but there
            // is no charge-department step, and the card methods it calls do no config lookups.
            DataTable myRelateDataTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            // The mapping applies only for a permission of exactly "7" with a non-empty result,
            // and it changes only this method's copy of userDeptCode.
            if (!string.IsNullOrEmpty(deptDepts) && userPremission == "7")
            {
                userDeptCode = deptDepts;
            }
            switch (cardName)
            {
                case "ME":
                    // ME relate data uses page_type "1".
                    myRelateDataTable = EricMyRelateForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type, "1");
                    break;
                case "AL":
                    myRelateDataTable = EricMyRelateForOtherEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "HI":
                    myRelateDataTable = EricMyRelateForInFectionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "TF":
                    myRelateDataTable = EricMyRelateForTransfusionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "DE":
                    // DE merges the relate drug data with the relate medical data fetched under
                    // page_type "2", only if that table has rows.
                    myRelateDataTable = EricMyRelateForDrugEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    DataTable medical_dt = EricMyRelateForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type, "2");
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(myRelateDataTable, medical_dt, type);
                    }
                    break;
                case "SM":
                    myRelateDataTable = EricMyRelateForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "OIE":
                    myRelateDataTable = EricMyRelateForOccupationalExposureInInfect(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "NE":
                    // NE uses three relate calls with cardType "1", "2" and "3", and merges the
                    // later two into the first.
                    DataTable dt = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "1");
                    DataTable sj = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "2");
                    DataTable bpqk = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "3");
                    if (dt != null && sj != null)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(dt, sj, type);
                    }
                    if (dt != null && bpqk != null)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(myRelateDataTable, bpqk, type);
                    }
                    break;
                case "CM":
                    // CM relate data comes from a public method that takes the same five values.
                    myRelateDataTable = EricMyRelateForCosmeticsBadResponseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
            }
            return myRelateDataTable;
        }

        /// <summary>
        /// 化妆品不良反应的待办表格式
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricMyRelateForCosmeticsBadResponseEvent(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // Forwards the five values unchanged; no config or mapping applies.
            return objserver.EricMyRelateForCosmeticsBadResponseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }

        /// <summary>
        /// 返回我的工作待办表格式但是是新方法
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnMyRelateDataTableByCardNameAndType(string cardName, string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type, string hidLoginUserCode,
            string PermissionIdss)
        {
            // The PermissionIdss relate overload handles ME, AL, HI, TF, DE, SM, OIE and NE. CM
            // has no case, so it returns the empty table here.
            DataTable myRelateDataTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            // As in the pending overload, the "7" test runs on the original userPremission before
            // PermissionIdss may replace it.
            if (!string.IsNullOrEmpty(deptDepts) && userPremission == "7")
            {
                userDeptCode = deptDepts;
            }
            switch (cardName)
            {
                case "ME":
                    // The permission swap applies to ME only, after which the S relate method is
                    // used.
                    if (!string.IsNullOrEmpty(PermissionIdss))
                    {
                        userPremission = PermissionIdss;
                    }
                    myRelateDataTable = EricMyRelateForMedicalAndNurseEventS(userCode, userDeptCode, userPremission, userBelongToDept, type, "1");
                    break;
                case "AL":
                    myRelateDataTable = EricMyRelateForOtherEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "HI":
                    myRelateDataTable = EricMyRelateForInFectionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "TF":
                    myRelateDataTable = EricMyRelateForTransfusionEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "DE":
                    myRelateDataTable = EricMyRelateForDrugEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    DataTable medical_dt = EricMyRelateForMedicalAndNurseEvent(userCode, userDeptCode, userPremission, userBelongToDept, type, "2");
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(myRelateDataTable, medical_dt, type);
                    }
                    break;
                case "SM":
                    myRelateDataTable = EricMyRelateForSusMedinsBadEvent(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "OIE":
                    // OIE swaps the permission the same way and then calls the Sc relate method.
                    if (!string.IsNullOrEmpty(PermissionIdss))
                    {
                        userPremission = PermissionIdss;
                    }
                    myRelateDataTable = EricMyRelateForOccupationalExposureInInfectSc(userCode, userDeptCode, userPremission, userBelongToDept, type);
                    break;
                case "NE":
                    // NE assembly matches the other relate overload: the "2" and "3" results are
                    // merged into the "1" result.
                    DataTable dt = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "1");
                    DataTable sj = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "2");
                    DataTable bpqk = EricMyRelateForNruseChild(userCode, userDeptCode, userPremission, userBelongToDept, type, "3");
                    if (dt != null && sj != null)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(dt, sj, type);
                    }
                    if (dt != null && bpqk != null)
                    {
                        myRelateDataTable = GetDrugDataAndMedicalDataForNewDataTable(myRelateDataTable, bpqk, type);
                    }
                    break;
            }
            return myRelateDataTable;
        }
        /// <summary>
        /// Sc relate call with no config or mapping. Within this class, only the PermissionIdss
        /// relate dispatcher calls it.
        /// </summary>
        public DataTable EricMyRelateForOccupationalExposureInInfectSc(string userCode, string userDeptCode, string userPremission, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.EricMyRelateForOccupationalExposureInInfectSc(userCode, userDeptCode, userPremission, userBelongToDept, type);
        }
        /// <summary>
        /// 返回我的工作待办表格式但是是新方法
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnUrgentImportanceDataTableByCardNameAndType(string cardName, string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string hidLoginUserCode)
        {
            // Urgent/importance dispatcher. After the same "7" department mapping, the four
            // accepted card names all go to one method, which receives the card name itself as its
            // first argument. Any other name yields the empty table.
            DataTable urgentImprotanceDataTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            if (!string.IsNullOrEmpty(deptDepts) && userPremission == "7")
            {
                userDeptCode = deptDepts;
            }
            switch (cardName)
            {
                // UI, NUI, UNI and NUNI differ only in the cardName passed on; all four use
                // page_type "1".
                case "UI":
                    urgentImprotanceDataTable = EricUrgentImportanceEvent(cardName, userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    break;
                case "NUI":
                    urgentImprotanceDataTable = EricUrgentImportanceEvent(cardName, userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    break;
                case "UNI":
                    urgentImprotanceDataTable = EricUrgentImportanceEvent(cardName, userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    break;
                case "NUNI":
                    urgentImprotanceDataTable = EricUrgentImportanceEvent(cardName, userCode, userDeptCode, userPremission, userDeptName, type, "1");
                    break;
            }
            return urgentImprotanceDataTable;
        }
        /// <summary>
        /// 我的桌面获取待办上报数据一个类型的数据
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="userDeptCode"></param>
        /// <param name="userPremission"></param>
        /// <param name="userDeptName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable EricUrgentImportanceEvent(string cardName, string userCode, string userDeptCode, string userPremission, string userDeptName, string type, string page_type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            ConfigPageBLL cp = new ConfigPageBLL(hisDataObj);
            // Reads the same five flag/id pairs as EricMyPendingForMedicalAndNurseEvent: Me,
            // Technician, Ne, Mde and Cee. Each id stays "" unless its flag equals "0".
            string MeRadio = cp.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            string departmentIdMe = "";
            string departmentIdNe = "";
            string departmentIdMde = "";
            string departmentIdCee = "";
            string departmentIdTe = "";
            if (MeRadio == "0")
            {
                departmentIdMe = cp.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
            }
            string TechnicianRadio = cp.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
            if (TechnicianRadio == "0")
            {
                departmentIdTe = cp.ConfigXmlSelectNode("BasisConfig", "TeDeptId");
            }
            string NeRadio = cp.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            if (NeRadio == "0")
            {
                departmentIdNe = cp.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "MDERadio") == "0")
            {
                departmentIdMde = cp.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
            }
            if (cp.ConfigXmlSelectNode("BasisConfig", "CEERadio") == "0")
            {
                departmentIdCee = cp.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
            }
            // cardName leads the argument list. The department ids follow page_type in the order
            // Me, Ne, Mde, Cee, Te, with no charge-department argument.
            return objserver.EricUrgentImportanceEvent(cardName, userCode, userDeptCode, userPremission, type, page_type, departmentIdMe, departmentIdNe,
                departmentIdMde, departmentIdCee, departmentIdTe);
        }

        /// <summary>
        /// 返回未完成的待办事件
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="hidLoginUserSysId"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnUnfinishedEventsDataTableByCardNameAndType(string cardName, string hidLoginUserSysId, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type, string hidLoginUserCode)
        {
            // This unfinished-events dispatcher applies no department mapping, so LoginDeptId
            // reaches the card methods as the caller passed it. Unknown names, including NE,
            // return the empty table.
            DataTable unfinisDateTable = new DataTable();
            switch (cardName)
            {
                case "ME":
                    unfinisDateTable = UnFinishedEventForMedicalAndNurseEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type, "1");
                    break;
                case "AL":
                    unfinisDateTable = UnFinishedEventForOtherEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "HI":
                    unfinisDateTable = UnFinishedEventForInFectionEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "TF":
                    unfinisDateTable = UnFinishedEventForTransfusionEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "DE":
                    // DE merges the drug part with the medical part fetched under page_type "2",
                    // and only when that part has rows.
                    unfinisDateTable = UnFinishedEventForDrugEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    DataTable medical_dt = UnFinishedEventForMedicalAndNurseEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type, "2");
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        unfinisDateTable = GetDrugDataAndMedicalDataForNewDataTable(unfinisDateTable, medical_dt, type);//获取关联的待办数据合并
                    }
                    break;
                case "SM":
                    unfinisDateTable = UnFinishedEventForSusMedinsBadEvent(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "OIE":
                    unfinisDateTable = UnFinishedEventForOccupationalExposureInInfect(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "CM":
                    // CM uses a private method, like every unfinished card method in this class.
                    unfinisDateTable = UnFinishedEventForCosmeticsDateTable(hidLoginUserCode, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
            }
            return unfinisDateTable;
        }

        /// <summary>
        /// 未完成的化妆品不良反应
        /// </summary>
        /// <param name="hidLoginUserCode"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForCosmeticsDateTable(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            // The DAL receives LoginDeptId and type, then two empty strings in its last two
            // positions.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.UnFinishedEventForCosmeticsDateTable(LoginDeptId, type, "", "");
        }

        /// <summary>
        /// 未完成的职业暴露
        /// </summary>
        /// <param name="hidLoginUserCode"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForOccupationalExposureInInfect(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // Same argument shape as the other unfinished calls: department, type and two empty
            // strings.
            return objserver.UnFinishedEventForOccupationalExposureInInfect(LoginDeptId, type, "", "");
        }
        /// <summary>
        /// 未完成的输液不良事件
        /// </summary>
        /// <param name="hidLoginUserCode"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForSusMedinsBadEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // SM unfinished data uses the department and type, with two empty strings after them.
            return objserver.UnFinishedEventForSusMedinsBadEvent(LoginDeptId, type, "", "");

        }

        /// <summary>
        /// 未完成的桌面药品
        /// </summary>
        /// <param name="hidLoginUserCode"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForDrugEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // DE drug part of the unfinished data. The dispatchers merge the medical part into it.
            return objserver.UnFinishedEventForDrugEvent(LoginDeptId, type, "", "");
        }
        /// <summary>
        /// 输血不良反应
        /// </summary>
        /// <param name="hidLoginUserCode"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForTransfusionEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // TF unfinished data with no department flags or overload choice.
            return objserver.UnFinishedEventForTransfusionEvent(LoginDeptId, type, "", "");
        }
        /// <summary>
        /// 医院感染事件
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForInFectionEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // HI unfinished data keyed by LoginDeptId and type.
            return objserver.UnFinishedEventForInFectionEvent(LoginDeptId, type, "", "");
        }
        /// <summary>
        /// 其他事件
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForOtherEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // AL unfinished data keyed by LoginDeptId and type.
            return objserver.UnFinishedEventForOtherEvent(LoginDeptId, type, "", "");
        }
        /// <summary>
        /// 返回未完成的数据
        /// </summary>
        /// <param name="card_name"></param>
        /// <param name="hidLoginUserSysId"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnUnfinishedDataTableByCardNameAndType(string card_name, string hidLoginUserSysId, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type, string hidLoginUserCode)
        {
            // Unfinished-data dispatcher. It works like the events version but first applies the
            // department mapping, tested against hidPermissionId.
            DataTable unfinisDataTable = new DataTable();
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            // A non-empty mapping replaces LoginDeptId only when hidPermissionId is exactly "7".
            // The unfinished methods pass LoginDeptId to the DAL, so this swap changes which
            // department the query uses.
            if (!string.IsNullOrEmpty(deptDepts) && hidPermissionId == "7")
            {
                LoginDeptId = deptDepts;
            }
            switch (card_name)
            {
                case "ME":
                    // ME unfinished data uses page_type "1"; the DE case asks for the medical part
                    // with "2".
                    unfinisDataTable = UnFinishedEventForMedicalAndNurseEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type, "1");
                    break;
                case "AL":
                    unfinisDataTable = UnFinishedEventForOtherEvent(userBelongToDept, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "HI":
                    unfinisDataTable = UnFinishedEventForInFectionEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "TF":
                    unfinisDataTable = UnFinishedEventForTransfusionEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "DE":
                    unfinisDataTable = UnFinishedEventForDrugEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    // The medical part is merged only when it has at least one row; otherwise the
                    // drug result stands alone.
                    DataTable medical_dt = UnFinishedEventForMedicalAndNurseEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type, "2");
                    if (medical_dt != null && medical_dt.Rows.Count > 0)
                    {
                        unfinisDataTable = GetDrugDataAndMedicalDataForNewDataTable(unfinisDataTable, medical_dt, type);//获取关联的待办数据合并
                    }
                    break;
                case "SM":
                    unfinisDataTable = UnFinishedEventForSusMedinsBadEvent(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "OIE":
                    unfinisDataTable = UnFinishedEventForOccupationalExposureInInfect(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
                case "CM":
                    unfinisDataTable = UnFinishedEventForCosmeticsDateTable(hidLoginUserSysId, LoginDeptId, hidPermissionId, userBelongToDept, type);
                    break;
            }
            return unfinisDataTable;
        }

        /// <summary>
        /// 医疗事件，护理不良事件，药事不良事件
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="type"></param>
        /// <param name="page_type"></param>
        /// <returns></returns>
        private DataTable UnFinishedEventForMedicalAndNurseEvent(string hidLoginUserCode, string LoginDeptId, string hidPermissionId, string userBelongToDept, string type, string page_type)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // page_type is the only value beyond LoginDeptId, type and the two empty strings that
            // reaches the DAL.
            return objserver.UnFinishedEventForMedicalAndNurseEvent(LoginDeptId, type, "", "", page_type);
        }

        /// <summary>
        /// 获取列表数据
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="_card_name"></param>
        /// <returns></returns>
        public DataSet GetList(string cardNo,string _card_name)
        {
            // Starts as an empty DataSet. Card names with no case, NE among them, return it with
            // no tables.
            DataSet dsList = new DataSet();
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            switch (_card_name)
            {
                case "ME":
                    // ME list data comes from the GetListNeMe query.
                    dsList = GetListNeMe(cardNo);
                    break;
                case "AL":
                    dsList = GetListAL(cardNo);
                    break;
                case "HI":
                    dsList = GetListHi(cardNo);
                    break;
                case "TF":
                    dsList = GetListTF(cardNo);
                    break;
                case "DE":
                    dsList = GetListDE(cardNo);
                    break;
                case "SM":
                    dsList = GetListSM(cardNo);
                    break;
                case "OIE":
                    dsList = GetListOIE(cardNo);
                    break;
                case "CM":
                    dsList = GetListCM(cardNo);
                    break;
            }
            return dsList;
        }

        /// <summary>
        /// 化妆品
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListCM(string cardNo)
        {
            // Each list method forwards cardNo unchanged and returns the DAL's DataSet as is.
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListCM(cardNo);
        }

        /// <summary>
        /// 职业
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListOIE(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListOIE(cardNo);
        }

        /// <summary>
        /// 输液
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListSM(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListSM(cardNo);
        }

        /// <summary>
        /// 药品
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListDE(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListDE(cardNo);
        }

        /// <summary>
        /// 输血
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListTF(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListTF(cardNo);
        }

        /// <summary>
        /// 医院感染
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListHi(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListHi(cardNo);
        }

        /// <summary>
        /// 其他
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListAL(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            return objserver.GetListAL(cardNo);
        }

        /// <summary>
        /// 护理 不良 药品 医疗
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        private DataSet GetListNeMe(string cardNo)
        {
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            // The ME card maps to this query, which is named for both NE and ME.
            return objserver.GetListNeMe(cardNo);
        }
        
        /// <summary>
        /// 科室上报情况数据
        /// </summary>
        /// <param name="hidLoginUserSysId"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnDeptReportSituationData(string hidLoginUserSysId, string LoginDeptId, string hidPermissionId, string userBelongToDept, string hidLoginUserCode)
        {
            // Builds the department-report table from a single DAL call; the table created here is
            // replaced by that call's result.
            DataTable depReportDataTable = new DataTable();
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            if (!string.IsNullOrEmpty(deptDepts) && hidPermissionId == "7")
            {
               LoginDeptId = deptDepts;
            }

            // Only hidLoginUserSysId, hidPermissionId and userBelongToDept reach the DAL, and the
            // result is returned as is.
            depReportDataTable = objserver.DeptReportSituationData(hidLoginUserSysId, hidPermissionId, userBelongToDept);

            return depReportDataTable;
        }

        /// <summary>
        /// 事件等级缩略图数据
        /// </summary>
        /// <param name="hidLoginUserSysId"></param>
        /// <param name="LoginDeptId"></param>
        /// <param name="hidPermissionId"></param>
        /// <param name="userBelongToDept"></param>
        /// <param name="hidLoginUserCode"></param>
        /// <returns></returns>
        public DataTable ReturnEventGrateInfoData(string hidLoginUserSysId, string LoginDeptId, string hidPermissionId, string userBelongToDept, string hidLoginUserCode, string selectType)
        {
            DataTable eventGrateDataTable = new DataTable();
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            if (!string.IsNullOrEmpty(deptDepts) && hidPermissionId == "7")
            {
                LoginDeptId = deptDepts;
            }

            // selectType is passed through as the fourth argument, after the same three values
            // used for the department report.
            eventGrateDataTable = objserver.EventGrateInfoData(hidLoginUserSysId, hidPermissionId, userBelongToDept, selectType);

            return eventGrateDataTable;
        }

        /// <summary>
        /// 事件报告类型
        /// </summary>
        /// <returns></returns>
        public DataTable ReturnEventTypeInfoData(string hidLoginUserSysId, string LoginDeptId, string hidPermissionId, string userBelongToDept, string hidLoginUserCode, string selectType)
        {
            DataTable eventTypeDataTable = new DataTable();
            ProcessPageBLL ppb = new ProcessPageBLL(hisDataObj);
            IEricMyDeskTop objserver = GetDALInstance<IEricMyDeskTop>(transfer);
            //前端为了加快页面加载速度，不会加载全部的病种如果病种不是默认的病种就没有数据
            //如果病种不是默认病种就通过登录用户获取科室区分，如果是科室人员就按照科室显示
            string deptDepts = ppb.GetDeptMaoppingHarm(hidLoginUserCode);
            if (!string.IsNullOrEmpty(deptDepts) && hidPermissionId == "7")
            {
                LoginDeptId = deptDepts;
            }
            // The same three values plus selectType go to the event-type query, whose table is
            // returned unchanged.
            eventTypeDataTable = objserver.EventTypeInfoData(hidLoginUserSysId, hidPermissionId, userBelongToDept, selectType);
            return eventTypeDataTable;
        }
    }
}
