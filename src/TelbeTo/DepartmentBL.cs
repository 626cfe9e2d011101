/*
 * Serves department lookups and maintenance by handing each call to an IDepartmentDAL resolved
 * through the base class's GetDALInstance at call time, so no data-layer object is kept between
 * calls. Some lookups pass the base class's transfer to the resolver and the rest do not. The
 * hisDataObj given at construction supplies the current hospital and department for the
 * session-scoped queries. The user-to-department lookup goes through SystemUserBL before it
 * reaches the DAL. Results come back unchanged from the DAL as DataSets, Department models, a
 * dictionary or a count.
 */
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Data;
using ZYHISDAL;
using ZYHISModel;
using ZYHISDAL.COMM;
using TelbeTo;
using ZYUtilTools;

namespace TelbeTo
{
    /// <summary>
    /// 科室管理业务逻辑类
    /// </summary>
    public class DepartmentBL : AbstractBLL, IDepartmentBL, IBLL
    {
        #region 构造函数
        /// <summary>
        /// Builds the object from the session data object alone; this overload gives the base class
        /// no transfer.
        /// </summary>
        public DepartmentBL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// Also takes a transfer, which the methods that call GetDALInstance(transfer) hand on to
        /// the resolver.
        /// </summary>
        public DepartmentBL(ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
        #endregion

        #region IDepartmentBL 成员

        /// <summary>
        /// 根据科室编码得到科室信息
        /// </summary>
        /// <param name="deptId">科室编码</param>
        /// <returns>科室对象</returns>
        public Department GetDepartmentById(string deptId)
        {
            // Resolves a new DAL for each call through the transfer-aware overload and returns the
            // Department unchanged; a missing record is not handled here.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            return dal.SelectDepartmentById(deptId);
        }

        /// <summary>
        /// 根据科室编码得到科室信息
        /// </summary>
        /// <param name="deptId">科室编码</param>
        /// <returns>科室对象</returns>
        public DataSet GetDepartmentByIdDs(string deptId)
        {
            // Uses the same key as GetDepartmentById but returns the DAL's DataSet form of the
            // record instead of a model.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            return dal.GetDepartmentById(deptId);
        }

        /// <summary>
        /// 根据医疗机构编码得到其下所有科室信息
        /// </summary>
        /// <param name="HospitalId">医疗机构编码,传 * 代表得到所有医疗机构科室信息</param>
        /// <returns>科室对象集合</returns>
        public DataSet GetDepartmentByHospitalId(string HospitalId)
        {
            // HospitalId, including the wildcard value, goes to the DAL unchanged; the DAL decides
            // how to read it.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            return dal.SelectDepartmentByHospitalId(HospitalId);
        }

        /// <summary>
        /// 根据科室编码（编码）得到科室信息
        /// </summary>
        /// <param name="code">编码值(名称别称)</param>
        /// <returns>科室对象</returns>
        public Department GetDepartmentByCode(string code)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            return dal.SelectDepartmentByCode(code);
        }

        /// <summary>
        /// Finds the department in two hops: the user is read first through a SystemUserBL that
        /// shares this object's transfer and hisDataObj, and that user's DeptId then becomes the
        /// department key.
        /// </summary>
        public Department GetDepartmentBySystemUserID(string ID)
        {
            ISystemUserBL SystemUserBL = new SystemUserBL(transfer, hisDataObj);
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            SystemUser SystemUserModel = SystemUserBL.GetSystemUserById(ID);
            // An unknown user ID returns null before any department query runs. A user whose
            // DeptId matches no department gets whatever SelectDepartmentById returns for that
            // key.
            if (null == SystemUserModel)
            {
                return null;
            }
            return dal.SelectDepartmentById(SystemUserModel.DeptId);
        }

        public IList<Department> GetDepartmentByInputCode(string InputCode)
        {
            return null;
        }

        /// <summary>
        /// 通过输入码获得挂号科室信息
        /// <ds>
        /// <p>挂号特色，公费类别；医师特色；医师公费类别；</p>
        /// </ds>
        /// </summary>
        /// <param name="InputCode">输入码</param>
        /// <returns>科室信息</returns>
        public DataSet GetRegisterDepartmentByInputCode(string InputCode)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            return dal.SelectRegisterDepartmentByInputCode(InputCode);
        }

        #endregion

        #region 药品出入库科室对应管理

        /// <summary>
        /// 根据输入码查询部门
        /// </summary>
        /// <param name="typeIO">出入库方式ID</param>
        /// <param name="classId">被对应的科室分类ID</param>
        /// <param name="InputCode">输入码</param>
        /// <returns>科室集合</returns>
        public DataSet QueryDeptForStockIO(int typeIO, int classId, string InputCode)
        {
            // The lookup takes two steps. This first step reads, as a single string of IDs, the
            // departments mapped to the session's own department (hisDataObj.DeptId) for the given
            // stock in/out type and department class.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>(transfer);
            string deptIds = dal.SelectIODeptVsDept(typeIO, classId, hisDataObj.DeptId);
            // That ID string, the session's hospital and the typed input code then select the
            // rows, so two sessions in different departments can get different results for the
            // same arguments.
            return dal.SelectDeptsForStockIO(hisDataObj.HospitalId, deptIds, InputCode);
        }

        #endregion

        /// <summary>
        /// 根据查询条件查询科室对比字典表
        /// </summary>
        /// <returns>科室对象集合</returns>
        public DataSet QueryAllDeptCompare(string inputStr)
        {
            DataSet InfoDS = null;
            // From here on the DAL is resolved without the transfer argument, unlike the lookups
            // above.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectAllDeptCompare(inputStr);
            return InfoDS;
        }

        public DataSet SelectDeptMain()
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptMain();
            return InfoDS;
        }

        /// <summary>
        /// This overload filters by hospital. The other GetDeptMain overloads add name, class or
        /// flag filters, and each one maps to a SelectDeptMain overload with the same arguments.
        /// </summary>
        public DataSet GetDeptMain(string HospitalId)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectDeptMain(HospitalId);
        }


        public DataSet GetDeptMain(string DeptName, int DeptClassId, string HospitalId)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptMain(DeptName, DeptClassId, HospitalId);
            return InfoDS;
        }

        /// <summary>
        /// FlagInvalid and FlagRegedit are strings passed on as-is, so the values they accept are
        /// set by the DAL query.
        /// </summary>
        public DataSet GetDeptMain(string DeptId, int DeptClassId, string HospitalId, string FlagInvalid, string FlagRegedit)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptMain(DeptId, DeptClassId, HospitalId, FlagInvalid, FlagRegedit);
            return InfoDS;
        }

        public DataSet SelectDeptMainByDeptInfo(string DeptName, string HospitalId)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptMainByDeptInfo(DeptName, HospitalId);
            return InfoDS;
        }

        public DataSet SelectDeptByDeptInfo(string DeptName, string HospitalId)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptByDeptInfo(DeptName, HospitalId);
            return InfoDS;
        }

        public DataSet SelectDeptByDeptFlagInvalidIsTrueInfo(string DeptName, string HospitalId)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptByDeptFlagInvalidIsTrueInfo(DeptName, HospitalId);
            return InfoDS;
        }

        public DataSet GetDeptByDrugDeptIdAndDeptClassId(string drugDeptId, int DeptClassId)
        {
            DataSet InfoDS = null;
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            InfoDS = dal.SelectDeptByDrugDeptIdAndDeptClassId(drugDeptId, DeptClassId);
            return InfoDS;
        }

        /// <summary>
        /// Returns the DAL's success flag; this layer makes no check of related records before the
        /// delete.
        /// </summary>
        public bool DeleteDeptMain(string deptId)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.DeleteDeptMain(deptId);
        }

        /// <summary>
        /// The key/value pairs come back exactly as the DAL builds them.
        /// </summary>
        public Dictionary<string, string> SelectHosIdList()
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectHosIdList();
        }

        public int SelectHosCount()
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectHosCount();
        }

        /// <summary>
        /// 查询所有科室信息
        /// </summary>
        /// <returns>科室集合</returns>
        public DataSet QueryDeptAll(Department model)
        {
            // This is the only method here that writes this object's hisDataObj into the DAL
            // before querying. The explicit cast to IDAL throws InvalidCastException if the
            // resolved instance does not implement that interface.
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            ((IDAL)dal).HisDataObj = this.hisDataObj;
            return dal.SelectDeptAll(model);
        }

        public DataSet GetClinicDepartmentByInputCode(string InputCode)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            // Scoped to the session's hospital through hisDataObj.HospitalId instead of a hospital
            // ID from the caller.
            return dal.SelectClinicDepartmentByInputCode(InputCode, hisDataObj.HospitalId);
        }

        /// <summary>
        /// 根据科室输入码获取科室集合
        /// </summary>
        /// <param name="inputCode"></param>
        /// <returns></returns>
        public DataSet GetAllDeptByInputCode(string inputCode)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectAllDeptByInputCode(inputCode);
        }

        /// <summary>
        /// 获取所有的科室
        /// </summary>
        /// <param name="inputCode"></param>
        /// <param name="flag">是否可挂号标志</param>
        /// <returns></returns>
        public DataSet GetAllDeptByInputCode(string inputCode, int flag)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            // Adds the registrable flag to the same input-code search; the one-argument overload
            // passes no flag to the DAL.
            return dal.SelectAllDeptByInputCode(inputCode, flag);
        }

        public DataSet GetDeptDsByDeptClassID(string deptClassId)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            // Takes the class ID as a string, while the hospital-scoped variant below takes an
            // int.
            return dal.SelectDeptDsByDeptClassID(deptClassId);
        }

        public DataSet GetDeptDsByHospitalIdAddDeptClassID(string HospitalId, int deptClassId)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectDeptDsByHospitalIdAddDeptClassID(HospitalId, deptClassId);
        }

        /// <summary>
        /// 根据医疗机构编码得到其下所有药剂科室信息
        /// </summary>
        /// <param name="HospitalId">医疗机构编码</param>
        /// <returns>数据集</returns>
        public DataSet GetPharmacyDeptByHospitalId(string HospitalId)
        {
            IDepartmentDAL dal = GetDALInstance<IDepartmentDAL>();
            return dal.SelectPharmacyDeptByHospitalId(HospitalId);
        }
    }

}
