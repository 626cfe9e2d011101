using System;
using System.Collections.Generic;
using ZYDAL;
using System.Data;
using ZYHISModel;
using ZYHISModel.BrariBex;
namespace TelbeTo
{
    /// <summary>
    /// Business-layer contract for system user accounts. Several lookups come in both a model form
    /// and a DataSet form.
    /// </summary>
    public interface ISystemUserBL : IBLL
    {
        /// <summary>
        /// 根据用户系统号得到用户角色菜单信息
        /// </summary>
        /// <param name="systemUserId"></param>
        /// <returns></returns>
        Dictionary<decimal, SystemModel> GetSystemModelsBySystemUser(string systemUserId);

        SystemUser GetSystemUserById(string systemUserId);

        SystemUser GetSystemUserByIdWithFullInfo(string systemUserId);

        IList<SystemUser> GetSystemUserByUserId(string UserId);

        /// <summary>
        /// Takes the same key as GetSystemUserByUserId but returns a DataSet instead of model
        /// objects.
        /// </summary>
        DataSet GetSystemUserDsByUserId(string UserId);
        DataSet GetSystemUserListByUserId(string UserId, string Type);

        /// <summary>
        /// 新加用户系统信息
        /// </summary>
        /// <param name="systemUser"></param>
        /// <returns></returns>
        bool AddNewSystemUser(SystemUser systemUser);

        /// <summary>
        /// 修改用户系统信息
        /// </summary>
        /// <param name="systemUser"></param>
        /// <returns></returns>
        bool ModiSystemUser(SystemUser systemUser);

        /// <summary>
        /// Each permission is passed as its own flag, and the users are given as one UserIdList
        /// string rather than as a collection.
        /// </summary>
        bool ModiSystemUserPower(bool IsAnesthesia, bool IsBlood, bool IsExpensiveMed, bool IsPoisonMed,
         bool IsOperation, bool IsPrescribe, bool IsRegister, string UserIdList);
        DataSet GetOneUserPowerInfoByUserSysId(string userSysId);
        DataSet GetDoctorByInputCode(string InputCode);
        DataSet GetInDocByInputCode(string InputCode);


        /// <summary>
        /// Overload of GetInDocByInputCode that also takes a department id. Both arguments are
        /// strings, so swapping them still compiles.
        /// </summary>
        DataSet GetInDocByInputCode(string InputCode, string deptId);

        /// <summary>
        /// 根据科室ID得到相应医生信息
        /// </summary>
        /// <param name="DeptId"></param>
        /// <returns></returns>
        DataSet GetSystemUserDsByDeptId(string DeptId);

        /// <summary>
        /// 通过比较方法得到相应用户信息
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="deptId"></param>
        /// <param name="roleId"></param>
        /// <param name="postTitleId"></param>
        /// <param name="userClassId"></param>
        /// <param name="flagInvalid"></param>
        /// <returns></returns>
        DataSet GetSystemUserDsByCompare(string inputStr, string deptId,
            int roleId, int postTitleId, int userClassId, int flagInvalid);

        /// <summary>
        /// 根据科室Id得到科室职工
        /// </summary>
        /// <param name="DeptId"></param>
        /// <returns></returns>
        IList<SystemUser> GetSystemUserListByDeptId(string DeptId);

        /// <summary>
        /// 根据输入码得到开医嘱医生信息
        /// </summary>
        /// <param name="InputCode"></param>
        /// <param name="HospitalId"></param>
        /// <returns></returns>
        DataSet GetPrescribeDoctorByInputCode(string InputCode, string HospitalId);

        /// <summary>
        /// config and roleGroup are plain ints whose allowed values are set by the implementation,
        /// not by this contract.
        /// </summary>
        DataSet GetSysUsersByHosIdOrDeptIdAndConfig(int config, string sysUserId, string deptId, string hospitalId, int roleGroup);
        /// <summary>
        /// 根据用户系统号得到医师角色用户信息
        /// </summary>
        /// <param name="userSysId"></param>
        /// <returns></returns>
        DataSet GetDocRoleUserByUserSysId(string userSysId);
    }
}
