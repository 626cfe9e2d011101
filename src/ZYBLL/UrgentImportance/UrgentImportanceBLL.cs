/*
 * Business layer for the urgent/important event list. IntegratedQuery may swap the department code
 * for a mapped department, then delegates to EricUIForMedicalAndNurseEvent. That method reads five
 * radio switches from the BasisConfig section of the page configuration and fetches each matching
 * department id only when its switch is 0. It then passes all five ids to the data layer. GetList
 * passes a WHERE fragment straight to the data layer.
 */
using ZYModel;
using ZYDAL;
using TelbeTo;
using ZYUtilTools;
using System.Data;

namespace ZYBLL.UrgentImportance
{
    /// <summary>
    /// 业务逻辑
    /// </summary>
    public class UrgentImportanceBLL : AbstractBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UrgentImportanceBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        public UrgentImportanceBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// 综合查询
        /// </summary>
        /// <param name="strSqlT">sqltop</param>
        public DataTable IntegratedQuery(string strSqlT, string userCode, string userDeptCode, string userPremission, string userDeptName, string hidLoginUserCode)
        {
            DataTable datatable = new DataTable();
            ProcessPage.ProcessPageBLL bids = new ProcessPage.ProcessPageBLL(hisDataObj);
            // The mapping is looked up by login user code.
            string dept = bids.GetDeptMaoppingHarm(hidLoginUserCode);
            // Only permission 7 with a non-empty mapped department replaces userDeptCode. For any
            // other permission the posted code is kept.
            if (!string.IsNullOrEmpty(dept)&& userPremission=="7")
            {
                userDeptCode = dept;
            }
            // page_type is fixed to "1" for this query.
            datatable = EricUIForMedicalAndNurseEvent(strSqlT, userCode, userDeptCode, userPremission, userDeptName, "1");
            return datatable;
        }
        /// <summary>
        /// 紧急重要医疗护理事件
        /// </summary>
        public DataTable EricUIForMedicalAndNurseEvent(string strSqlT, string userCode, string userDeptCode, string userPremission, string userDeptName, string page_type)
        {
            ZYDAL.UrgentImportance.IUrgentImportance dal = this.GetDALInstance<ZYDAL.UrgentImportance.IUrgentImportance>(this.transfer);
            ConfigPage.ConfigPageBLL configPageBLL = new ConfigPage.ConfigPageBLL(hisDataObj);
            string MeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeRadio");
            string MeDeptId = "";
            string NeDeptId = "";
            string MdeDeptId = "";
            string CeeDeptId = "";
            string TeDeptId = "";
            // A switch value of 0 enables the department id for that event type. Any other value
            // leaves the id as an empty string.
            if (MeRadio == "0")
            {
                MeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MeDeptId");
            }
            string TechnicianRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TechnicianRadio");
            if (TechnicianRadio == "0")
            {
                TeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "TeDeptId");
            }
            string NeRadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeRadio");
            if (NeRadio == "0")
            {
                NeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "NeDeptId");
            }
            string MDERadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MDERadio");
            if (MDERadio == "0")
            {
                MdeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "MdeDeptId");
            }
            string CEERadio = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CEERadio");
            if (CEERadio == "0")
            {
                CeeDeptId = configPageBLL.ConfigXmlSelectNode("BasisConfig", "CeeDeptId");
            }
            // The ids are passed in the order Me, Ne, Mde, Cee, Te, which differs from the order
            // they are read (Te second). Keep this argument order when adding or moving a switch.
            return dal.EricUIForMedicalAndNurseEvent(strSqlT, userCode, userDeptCode, userPremission, page_type, MeDeptId, NeDeptId, MdeDeptId, CeeDeptId, TeDeptId);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>DataSet集</returns>
        public DataSet GetList(string strWhere)
        {
            ZYDAL.UrgentImportance.IUrgentImportance dal = this.GetDALInstance<ZYDAL.UrgentImportance.IUrgentImportance>(this.transfer);
            // The fragment is passed on as built by the caller, so any quoting has to be done
            // before this call.
            return dal.GetList(strWhere);
        }
    }
}
