/*
 * Implements ISystemUserBL as a thin layer over ISystemUserDAL. Apart from
 * GetSystemModelsBySystemUser, every method gets a DAL instance through GetDALInstance with the
 * inherited transfer and returns its result unchanged. So reads and writes made through one
 * SystemUserBL share the transfer given to its constructor. GetSystemModelsBySystemUser is the one
 * composed path: it reads a system user, then asks a SystemBL built on the same transfer for the
 * modules of that user's role. Methods after the interface region set per-user grade values and
 * read or write a per-user check setting through the same DAL.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ZYUtilTools;
using ZYHISDAL.COMM;
using ZYHISModel;
using ZYHISModel.BrariBex;
namespace TelbeTo
{
    public class SystemUserBL : AbstractBLL, ISystemUserBL
    {
        public SystemUserBL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// The transfer given here reaches every DAL call and the SystemBL created in
        /// GetSystemModelsBySystemUser.
        /// </summary>
        public SystemUserBL(ITransfer transfer, HISDataObj hisDataObj) :
            base(transfer, hisDataObj)
        {
        }

        #region ISystemUserBL 成员

        /// <summary>
        /// 通过系统序号得到其可操作的模块
        /// </summary>
        public Dictionary<decimal, SystemModel> GetSystemModelsBySystemUser(string systemUserId)
        {
            // The id must match an existing system user, because RoleId is read from this result
            // on the next steps with no null check.
            SystemUser systemUser = GetSystemUserById(systemUserId);
            // Built on this.transfer and the same hisDataObj, so the module lookup runs through
            // the same transfer as the system user read.
            SystemBL systemBLL = new SystemBL(this.transfer, hisDataObj);
            // Access is resolved from RoleId alone. The dictionary is keyed by decimal, as
            // GetRoleSysIdAndSystemsByRoleId returns it.
            Dictionary<decimal, SystemModel> systemModels =
                systemBLL.GetRoleSysIdAndSystemsByRoleId(systemUser.RoleId);
            return systemModels;
        }

        /// <summary>
        /// 根据systemUserId查找systemUser对象
        /// </summary>
        /// <param name="systemUserId">systemUserId</param>
        /// <returns>如果找到了返回systemUser对象，否则返回null</returns>
        public SystemUser GetSystemUserById(string systemUserId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Plain lookup by id. GetSystemUserByIdWithFullInfo uses a different DAL method for
            // the same key.
            return iDAL.SelectSystemUserById(systemUserId);
        }

        /// <summary>
        /// 根据userId、deptId、roleId查找systemUser对象
        /// </summary>
        public SystemUser GetSystemUserByUserIdAddDeptIdAndRoleId(string UserId, string DeptId, int RoleId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // All three keys are needed together and are passed in UserId, DeptId, RoleId order.
            return iDAL.SelectSystemUserByUserIdAddDeptIdAndRoleId(UserId, DeptId, RoleId);
        }
        /// <summary>
        /// 根据deptId查询AcceptRole=2的SysUser
        /// </summary>
        public DataSet GetInCollectionByRoleIdAndDepId(string DeptId, string HospitalId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // DeptId comes first and HospitalId second, matching the DAL call. Swapping them would
            // filter on the wrong values.
            return iDAL.SelectInCollectionByRoleIdAndDepId(DeptId, HospitalId);
        }
        /// <summary>
        /// 根据systemUserId查找systemUser对象（带有其他信息，与GetSystemUserByUserIdAndRoleId相应）
        /// </summary>
        /// <param name="systemUserId">systemUserId</param>
        /// <returns>如果找到了返回systemUser对象，否则返回null</returns>
        public SystemUser GetSystemUserByIdWithFullInfo(string systemUserId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Same key as GetSystemUserById but a different DAL query,
            // SelectSystemUserByIdWithFullInfo.
            return iDAL.SelectSystemUserByIdWithFullInfo(systemUserId);
        }

        /// <summary>
        /// 根据userId查询视图View_SystemUser实体对象列表
        /// </summary>
        public IList<SystemUser> GetSystemUserByUserId(string UserId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Typed counterpart of GetSystemUserDsByUserId: same user id, list of SystemUser
            // instead of a DataSet.
            return iDAL.SelectSystemUserByUserId(UserId);
        }


        /// <summary>
        /// 根据userId查询视图View_SystemUser的DataSet
        /// </summary>
        public DataSet GetSystemUserDsByUserId(string UserId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Returns the DataSet from SelectSystemUserDsByUserId unchanged.
            return iDAL.SelectSystemUserDsByUserId(UserId);
        }
        /// <summary>
        /// 根据userId查询未失效的SystemUser的DataSet
        /// </summary>
        public DataSet GetSystemUserListByUserId(string UserId, string Type)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Type is forwarded as a string and is not interpreted at this layer.
            return iDAL.SelectSystemUserListByUserId(UserId, Type);
        }
        /// <summary>
        /// 新增一个新的系统用户对象
        /// </summary>
        /// <param name="systemUser">新的系统用户对象(不能为null)</param>
        /// <returns>是否成功</returns>
        public bool AddNewSystemUser(SystemUser systemUser)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Returns the DAL's success flag as it is. Nothing is rolled back here when it is
            // false.
            return iDAL.InsertNewSystemUser(systemUser);
        }

        /// <summary>
        /// 修改一个系统用户对象
        /// </summary>
        /// <param name="systemUser">要修改的系统用户对象(需要保留原始数值)</param>
        /// <returns>是否成功</returns>
        public bool ModiSystemUser(SystemUser systemUser)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Update through this.transfer. The flag from UpdateSystemUser is the result.
            return iDAL.UpdateSystemUser(systemUser);
        }
        /// <summary>
        /// 设置系统用户为失效
        /// </summary>
        public bool ModiSystemUserInvalid(string UserId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Keyed by UserId rather than by a system user id. The DAL method has the same name as
            // this one.
            return iDAL.ModiSystemUserInvalid(UserId);
        }
        /// <summary>
        /// 批量修改用户权限
        /// </summary>
        /// <param name="IsAnesthesia">是否开具麻醉药品权限</param>
        /// <param name="IsBlood">是否开具血制品权限</param>
        /// <param name="IsExpensiveMed">是否开具贵重药品权限</param>
        /// <param name="IsPoisonMed">是否开具毒性药品权限</param>
        /// <param name="IsOperation">是否手术医生标识</param>
        /// <param name="IsPrescribe">是否开方权限</param>
        /// <param name="IsRegister>是否操作挂号权限</param>
        /// <param name="UserIdList">用户ID列表,如:('2000000','2000001','2000002')</param>
        /// <returns>操作是否成功</returns>
        public bool ModiSystemUserPower(bool IsAnesthesia, bool IsBlood, bool IsExpensiveMed, bool IsPoisonMed, bool IsOperation, bool IsPrescribe, bool IsRegister, string UserIdList)
        {
            ISystemUserDAL dal = GetDALInstance<ISystemUserDAL>(this.transfer);
            // The signature cannot leave a flag out, so each call supplies all seven values for
            // the whole UserIdList string.
            return dal.UpdateSystemUserPower(IsAnesthesia, IsBlood, IsExpensiveMed, IsPoisonMed, IsOperation, IsPrescribe, IsRegister, UserIdList);
        }

        /// <summary>
        /// 通过用户序号，读取用户角色信息
        /// </summary>
        /// <param name="userSysId">userSysId:用户序号</param>
        /// <returns>用户信息</returns>
        public DataSet GetOneUserPowerInfoByUserSysId(string userSysId)
        {
            ISystemUserDAL dal = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Keyed by userSysId and returned unchanged.
            return dal.SelectOneUserPowerInfoByUserSysId(userSysId);
        }

        /// <summary>
        /// 根据inputCode得到视图View_SystemUser的DataSet
        /// </summary>
        public DataSet GetDoctorByInputCode(string InputCode)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Single-argument input-code search through SelectDoctorByInputCode.
            return iDAL.SelectDoctorByInputCode(InputCode);
        }

        /// <summary>
        /// 根据inputCode得到视图View_SystemUser的DataSet
        /// </summary>
        /// <param name="InputCode">拼音编码</param>
        /// <returns>住院医生信息</returns>
        public DataSet GetInDocByInputCode(string InputCode)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Input-code search with no department. The overload below adds deptId.
            return iDAL.SelectInDocByInputCode(InputCode);
        }

        /// <summary>
        /// 根据inputCode,deptId得到视图View_SystemUser的DataSet
        /// </summary>
        /// <param name="InputCode">拼音编码</param>
        /// <param name="deptId">科室ID</param>
        /// <returns>住院医生信息</returns>
        public DataSet GetInDocByInputCode(string InputCode, string deptId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Same DAL method name as the one-argument form, with deptId added as the second
            // argument.
            return iDAL.SelectInDocByInputCode(InputCode, deptId);
        }

        /// <summary>
        /// 根据deptId查询SystemUser
        /// </summary>
        public DataSet GetSystemUserDsByDeptId(string DeptId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // The DAL method here is named SelectSysUsersByDeptId.
            return iDAL.SelectSysUsersByDeptId(DeptId);
        }

        public DataSet GetSystemUserDsByCompare(string inputStr, string deptId, int roleId, int postTitleId, int userClassId, int flagInvalid)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Six filters forwarded in the same order to SelectSystemUserDsByCompare.
            return iDAL.SelectSystemUserDsByCompare(inputStr, deptId, roleId, postTitleId, userClassId, flagInvalid);
        }

        /// <summary>
        /// 根据deptId查询未失效的SystemUser
        /// </summary>
        public IList<SystemUser> GetSystemUserListByDeptId(string DeptId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Typed-list form of the department query, using a separate DAL method.
            return iDAL.SelectSystemUserListByDeptId(DeptId);
        }

        /// <summary>
        /// 根据inputCode,HospitalId得到视图View_SystemUser的DataSet
        /// </summary>
        /// <param name="InputCode">拼音编码</param>
        /// <param name="HospitalId">医院ID</param>
        /// <returns>在院医生信息</returns>
        public DataSet GetPrescribeDoctorByInputCode(string InputCode, string HospitalId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // HospitalId is the second argument, after the input code.
            return iDAL.SelectPrescribeDoctorByInputCode(InputCode, HospitalId);
        }

        /// <summary>
        /// 通过医院ID,科室ID,角色ID获得医生医嘱配置返回
        /// </summary>
        /// <param name="config">获取是全院(1)还是科室(2)医嘱配置</param>
        /// <param name="sysUserId">医生医嘱配置返回用户Id</param>
        /// <param name="deptId">科室ID</param>
        /// <param name="hospitalId">医院ID</param>
        /// <param name="roleGroup">角色ID</param>
        /// <returns>医生医嘱配置DataSet</returns>
        public DataSet GetSysUsersByHosIdOrDeptIdAndConfig(int config, string sysUserId, string deptId, string hospitalId, int roleGroup)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // config picks the whole hospital (1) or the department (2). roleGroup is a role group
            // id, which FaceUserComm derives from a role id and sets to -1 when no role is found.
            return iDAL.SelectSysUsersByHosIdOrDeptIdAndConfig(config, sysUserId, deptId, hospitalId, roleGroup);
        }

        /// <summary>
        /// 根据userSysId查询医生权限返回
        /// </summary>
        /// <param name="userSysId">医生医嘱配置返回用户Id</param>
        public DataSet GetDocRoleUserByUserSysId(string userSysId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Pass-through keyed by userSysId.
            return iDAL.SelectDocRoleUserByUserSysId(userSysId);
        }

        /// <summary>
        /// 根据inputCode及科室Id得到人员
        /// </summary>
        public DataSet GetSystemUserByInputCodeAndDeptId(string InputCode, string DeptId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Input code first, then DeptId, matching the DAL call.
            return iDAL.SelectSystemUserByInputCodeAndDeptId(InputCode, DeptId);
        }

        #endregion

        /// <summary>
        /// idStr is passed through as one string. Its format is set by the DAL's SetUserKssjb.
        /// </summary>
        public bool SetUserKssjb(string idStr, int kssjb)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            return iDAL.SetUserKssjb(idStr, kssjb);
        }

        /// <summary>
        /// Same shape as SetUserKssjb, but writes operGrade through SetUserOperGrade.
        /// </summary>
        public bool SetUserOperGrade(string idStr, int operGrade)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            return iDAL.SetUserOperGrade(idStr, operGrade);
        }

        public string GetUserOrderDrugSelectSetting(string userSysId)
        {
            // Uses the inherited transfer field directly, the same value other methods read as
            // this.transfer.
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(transfer);
            return iDAL.SelectUserOrderDrugSelectSetting(userSysId);
        }


        /// <summary>
        /// 读取最新工单领取检查方式
        /// </summary>
        /// <param name="userSysId">系统用户ID</param>
        /// <returns>检查方式</returns>
        public string GetNewLoginTssByUserSysId(string userSysId)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Reads the setting through the same transfer as every other method here.
            return iDAL.GetNewLoginTssByUserSysId(userSysId);
        }

        /// <summary>
        /// 更新最新工单领取检查方式
        /// </summary>
        /// <param name="userSysId">系统用户ID</param>
        /// <param name="tsCheck">检查方式</param>
        /// <returns>操作</returns>
        public bool UpdateNewLoginTssByUserSysId(string userSysId, string tsCheck)
        {
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            // Writes tsCheck for userSysId and returns the DAL flag.
            return iDAL.UpdateNewLoginTssByUserSysId(userSysId, tsCheck);
        }
    }
}
