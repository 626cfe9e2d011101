/*
 * Gives callers one entry point for user, role and system-user operations by passing each call to
 * an IUserBL, IRoleBL or ISystemUserBL object. It gets that object from
 * TelbeTo.User.UserClassFactoryBL on every call, so no business object is kept between calls. Most
 * methods hand the factory the inherited transfer and hisDataObj and return the result unchanged.
 * AddNewUser and AddNewSystemUser build a private ZYUtilTools.Transfer instead, then either roll
 * it back or run ExecuteAll. GetSysUserInfosByConfig chains two calls: it looks up a role, then
 * queries system users by that role's group.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ZYUtilTools;
using ZYHISDAL.COMM;
using ZYHISModel;

namespace TelbeTo
{
    /// <summary>
    /// Declares no fields of its own. Every method reads transfer and hisDataObj from AbstractBLL,
    /// and each call builds a new business object, so calls on one instance share only those two
    /// inherited values.
    /// </summary>
    public class FaceUserComm : AbstractBLL
    {
        /// <summary>
        /// Only the HISDataObj is supplied. What transfer then holds is set by the AbstractBLL
        /// constructor, and the pass-through methods forward that value as it is.
        /// </summary>
        public FaceUserComm(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// The ITransfer given here is the one the pass-through methods hand to UserClassFactoryBL.
        /// AddNewUser and AddNewSystemUser do not use it and create their own.
        /// </summary>
        public FaceUserComm(ITransfer transfer, HISDataObj hisDataObj) :
            base(transfer, hisDataObj)
        {
        }

        #region IUserBL 成员
        /// <summary>
        /// 查询所有用户DataSet
        /// </summary>
        /// <returns>所有用户DataSet</returns>
        public DataSet GetAllUserInfoDs()
        {
            // Unfiltered query. The DataSet from IUserBL is returned as it is.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.GetAllUserInfoDs();
        }

        /// <summary>
        /// Four-filter form with no role. Arguments keep their order, and empty strings or zero ids
        /// are not checked here.
        /// </summary>
        public DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId)
        {
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.GetAllUserInfoDs(UserName, UserClassId, HospitalId, DeptId);
        }

        /// <summary>
        /// 根据输入条件查询所有用户DataSet
        /// </summary>
        /// <param name="UserName">工号，拼音编码</param>
        /// <param name="UserClassId">用户分类</param>
        /// <param name="HospitalId">医院</param>
        /// <param name="DeptId">科室</param>
        /// <param name="RoleId">角色</param>
        /// <returns>相符合条件的用户DataSet</returns>
        public DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId)
        {
            // Same as the four-filter overload with RoleId appended. This layer gives no special
            // meaning to a zero or negative id.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.GetAllUserInfoDs(UserName, UserClassId, HospitalId, DeptId, RoleId);
        }

        /// <summary>
        /// 根据条件分页查询
        /// </summary>
        /// <param name="UserName">工号，拼音编码</param>
        /// <param name="UserClassId">用户分类</param>
        /// <param name="HospitalId">医院</param>
        /// <param name="DeptId">科室</param>
        /// <param name="RoleId">角色</param>
        /// <param name="Invalid">是否失效</param>
        /// <param name="perPageCount">每页显示的条数</param>
        /// <param name="goToPage">第几页</param>
        /// <returns>一页得用户信息</returns>
        public DataSet GetAllUserInfo(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId,
            int Invalid, int perPageCount, int goToPage)
        {
            // No paging is done here. perPageCount and goToPage go straight to SelectAllUserInfo,
            // so page numbering follows that method.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectAllUserInfo(UserName, UserClassId, HospitalId, DeptId, RoleId, Invalid, perPageCount, goToPage);
        }

        /// <summary>
        /// 根据条件查询记录条数
        /// </summary>
        /// <param name="UserName">工号，拼音编码</param>
        /// <param name="UserClassId">用户分类</param>
        /// <param name="HospitalId">医院</param>
        /// <param name="DeptId">科室</param>
        /// <param name="RoleId">角色</param>
        /// <param name="Invalid">是否失效</param>
        /// <param name="perPageCount">每页显示的条数</param>
        /// <param name="goToPage">第几页</param>
        /// <returns>记录条数</returns>
        public int SelectAllUserCountInfo(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId,
            int Invalid, int perPageCount, int goToPage)
        {
            // Takes the same eight arguments as GetAllUserInfo, paging values included, and
            // forwards all of them to SelectAllUserCountInfo.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectAllUserCountInfo(UserName, UserClassId, HospitalId, DeptId, RoleId, Invalid, perPageCount, goToPage);
        }


        /// <summary>
        /// 查询护士的操作权限设置列表
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="hospitalId">医院</param>
        /// <param name="userPerPageCount">每页显示的条数</param>
        /// <param name="userGoToPage">第几页</param>
        /// <returns>相应的记录</returns>
        public DataSet SelectUserKssjbList(string name, string hospitalId, int userPerPageCount, int userGoToPage)
        {
            // Paged list with no department filter. SelectUserCountKssjbList(name, hospitalId) is
            // the matching count call.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectUserKssjbList(name, hospitalId, userPerPageCount, userGoToPage);
        }

        /// <summary>
        /// 查询护士的操作权限设置列表
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="deptId">科室代码</param>
        /// <param name="hospitalId">医院</param>
        /// <param name="userPerPageCount">每页显示的条数</param>
        /// <param name="userGoToPage">第几页</param>
        /// <returns>相应的记录</returns>
        public DataSet SelectUserKssjbList(string name, string deptId, string hospitalId, int userPerPageCount, int userGoToPage)
        {
            // Inserts deptId between name and hospitalId. The three-string
            // SelectUserCountKssjbList overload is its matching count.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectUserKssjbList(name, deptId, hospitalId, userPerPageCount, userGoToPage);
        }

        /// <summary>
        /// 查询护士的操作权限设置列表的总数
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="hospitalId">医院</param>
        /// <returns>记录总数</returns>
        public int SelectUserCountKssjbList(string name, string hospitalId)
        {
            // Count for the four-argument SelectUserKssjbList. It takes no paging values.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectUserCountKssjbList(name, hospitalId);
        }

        /// <summary>
        /// 查询护士的操作权限设置列表的总数
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="deptId">科室代码</param>
        /// <param name="hospitalId">医院</param>
        /// <returns>记录总数</returns>
        public int SelectUserCountKssjbList(string name, string deptId, string hospitalId)
        {
            // Count for the department-filtered list. Arguments stay in name, deptId, hospitalId
            // order.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.SelectUserCountKssjbList(name, deptId, hospitalId);
        }

        /// <summary>
        /// 新增一个新的用户（user对象中userid必须为null）
        /// </summary>
        /// <param name="user">用户(user对象中userid必须为null)</param>
        /// <returns>是否成功</returns>
        public bool AddNewUser(ZYHISModel.User user)
        {
            // Starts false. Only a true from ExecuteAll can make the method report success.
            bool retBool = false;
            // A new Transfer, not this.transfer, so the insert goes through a transfer owned by
            // this call rather than the one given to the constructor.
            ZYUtilTools.Transfer newTf = new ZYUtilTools.Transfer();
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(newTf, hisDataObj);
            // The business object was built on newTf, so its insert is issued through that
            // transfer.
            retBool = iBLL.AddNewUser(user);
            // On false, the new transfer is rolled back and false is returned before ExecuteAll is
            // reached.
            if (!retBool)
            {
                newTf.RollbackTran();
                return false;
            }
            // Success needs both steps: iBLL.AddNewUser must return true, and then ExecuteAll must
            // return true. The second flag is the one returned.
            retBool = newTf.ExecuteAll();
            return retBool;
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="userInfo">要修改的用户信息(需要保留原始数值)</param>
        /// <returns>是否成功</returns>
        public bool ModiUser(ZYHISModel.User user)
        {
            // Unlike AddNewUser, no Transfer is created and neither RollbackTran nor ExecuteAll is
            // called. The update goes through this.transfer.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.ModiUser(user);
        }

        /// <summary>
        /// 修改用户信息(不修改用户的密码)
        /// </summary>
        /// <param name="userInfo">要修改的用户信息(需要保留原始数值)</param>
        /// <returns>是否成功</returns>
        public bool ModiUserWithOutPassWord(ZYHISModel.User user)
        {
            // Same path as ModiUser, but it calls ModiUserWithOutPassWord. Which columns are
            // written is decided in that method.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.ModiUserWithOutPassWord(user);
        }

        /// <summary>
        /// 根据医生的userid查找doctor对象
        /// </summary>
        /// <param name="userId">userid</param>
        /// <returns>返回doctor对象(未找到就返回null)</returns>
        public ZYHISModel.User GetUserFromUserId(string userId)
        {
            // Returns the IUserBL result directly, with no null check at this layer.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.GetUserFromUserId(userId);
        }

        /// <summary>
        ///根据医生的usercode查找doctor对象
        /// </summary>
        ///<param name="usercode">usercode</param>
        ///<returns>返回doctor对象(未找到就返回null)</returns>
        public ZYHISModel.User GetUserFromUserCode(string userCode)
        {
            // Lookup by user code rather than user id. The result is passed back unchanged.
            IUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIUserBL(this.transfer, hisDataObj);
            return iBLL.GetUserFromUserCode(userCode);
        }
        #endregion

        #region IRoleBL 成员

        /// <summary>
        /// 查询所有的角色
        /// </summary>
        /// <returns>角色的DataSet</returns>
        public DataSet GetRoleInfo()
        {
            // Role list from IRoleBL, built on the same transfer as the user methods.
            IRoleBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIRoleBL(this.transfer, hisDataObj);
            return iBLL.GetRoleInfo();
        }

        /// <summary>
        /// 查询所有的护理角色
        /// </summary>
        /// <returns>角色的DataSet</returns>
        public DataSet GetNurseRoleInfo()
        {
            // Same factory path as GetRoleInfo, calling GetNurseRoleInfo.
            IRoleBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIRoleBL(this.transfer, hisDataObj);
            return iBLL.GetNurseRoleInfo();
        }

        /// <summary>
        /// 根据roleId查询用户角色信息
        /// </summary>
        /// <param name="roleId">roleId:用户角色ID</param>
        /// <returns>用户角色信息</returns>
        public ZYHISModel.Role GetRoleById(int roleId)
        {
            // GetSysUserInfosByConfig uses this lookup and treats a null Role as having no role
            // group.
            IRoleBL iBLL = TelbeTo.User.UserClassFactoryBL.GetIRoleBL(this.transfer, hisDataObj);
            return iBLL.GetRoleById(roleId);
        }
        #endregion

        #region ISystemUserBL 成员

        /// <summary>
        /// 给用户赋权限
        /// </summary>
        /// <param name="systemUser">有效真实的对象(不能为null)</param>
        /// <returns>是否成功</returns>
        public bool AddNewSystemUser(ZYHISModel.SystemUser systemUser)
        {
            // Starts false. Only a true from ExecuteAll can make the method report success.
            bool retBool = false;
            // Private Transfer for this insert, so the transfer given to the constructor is not
            // used here.
            ZYUtilTools.Transfer newTf = new ZYUtilTools.Transfer();

            // The business object is built on newTf, so the insert below goes through it.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(newTf, hisDataObj);
            retBool = iBLL.AddNewSystemUser(systemUser);
            // A false insert result rolls back newTf and returns false without calling ExecuteAll.
            if (!retBool)
            {
                newTf.RollbackTran();
                return false;
            }
            // The returned value is ExecuteAll's flag, not the insert's flag.
            retBool = newTf.ExecuteAll();
            return retBool;
        }

        /// <summary>
        /// 修改用户权限
        /// </summary>
        /// <param name="userInfo">要修改的权限(需要保留原始值)</param>
        /// <returns>是否成功</returns>
        public bool ModiSystemUser(ZYHISModel.SystemUser systemUser)
        {
            // Uses this.transfer with no rollback or ExecuteAll of its own, unlike
            // AddNewSystemUser.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.ModiSystemUser(systemUser);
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
            // UserIdList is one string passed through untouched. This method neither builds nor
            // checks its parenthesised, quoted form.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.ModiSystemUserPower(IsAnesthesia, IsBlood, IsExpensiveMed, IsPoisonMed, IsOperation, IsPrescribe, IsRegister, UserIdList);
        }

        /// <summary>
        /// 通过用户序号，读取用户角色信息
        /// </summary>
        /// <param name="userSysId">userSysId:用户序号</param>
        /// <returns>用户信息</returns>
        public DataSet GetOneUserPowerInfoByUserSysId(string userSysId)
        {
            // Direct pass-through keyed by the system user id.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetOneUserPowerInfoByUserSysId(userSysId);
        }

        /// <summary>
        /// 根据systemUserId查找systemUser对象（带有其他信息，与GetSystemUserByUserIdAndRoleId相应）
        /// </summary>
        /// <param name="systemUserId">systemUserId</param>
        /// <returns>如果找到了返回systemUser对象，否则返回null</returns>
        public SystemUser GetSystemUserByIdWithFullInfo(string systemUserId)
        {
            // Returns the IUserBL object or null exactly as it comes back.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserByIdWithFullInfo(systemUserId);
        }

        /// <summary>
        /// 根据userId查询视图View_SystemUser的DataSet
        /// </summary>
        /// <param name="UserId">医生的userId</param>
        /// <returns>视图View_SystemUser的DataSet</returns>
        public DataSet GetSystemUserDsByUserId(string UserId)
        {
            // Forwards the user id unchanged and returns the view DataSet.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserDsByUserId(UserId); ;
        }
        /// <summary>
        /// 根据userId查询视图未失效的SystemUser的DataSet
        /// </summary>
        public DataSet GetSystemUserListByUserId(string UserId, string Type)
        {
            // Type is forwarded as a string and is not interpreted here.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserListByUserId(UserId, Type);
        }

        /// <summary>
        /// 根据deptId查询SystemUser
        /// </summary>
        public DataSet GetSystemUserDsByDeptId(string DeptId)
        {
            // Department-only filter, passed through as is.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserDsByDeptId(DeptId);
        }
        /// <summary>
        /// Six-filter search passed straight to GetSystemUserDsByCompare. No argument is defaulted
        /// or checked here.
        /// </summary>
        public DataSet GetSystemUserDsByCompare(string inputStr, string deptId, int roleId, int postTitleId, int userClassId, int flagInvalid)
        {
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserDsByCompare(inputStr, deptId, roleId, postTitleId, userClassId, flagInvalid);
        }
        /// <summary>
        /// 根据deptId查询未失效的SystemUser
        /// </summary>
        public IList<SystemUser> GetSystemUserListByDeptId(string DeptId)
        {
            // Typed-list counterpart of GetSystemUserDsByDeptId, returning IList<SystemUser>.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetSystemUserListByDeptId(DeptId);
        }

        /// <summary>
        /// 通过医院ID,科室ID,角色ID获得医生医嘱配置返回
        /// </summary>
        /// <param name="config">获取是全院(1)还是科室(2)医嘱配置</param>
        /// <param name="sysUserId">医生医嘱配置返回用户Id</param>
        /// <param name="deptId">科室ID</param>
        /// <param name="hospitalId">医院ID</param>
        /// <param name="roleId">角色ID</param>
        public DataSet GetSysUserInfosByConfig(int config, string sysUserId, string deptId, string hospitalId, int roleId)
        {
            // Looks up the role first because the downstream query takes a role group, not a role
            // id.
            Role role = GetRoleById(roleId);
            //role为null的时候rolegourp传-1
            int roleGroup = -1;
            // Example: a roleId whose Role has RoleGroupId 3 sends 3, while a roleId with no
            // matching Role sends -1.
            if (role == null)
            {
                roleGroup = -1;
            }
            else
            {
                roleGroup = role.RoleGroupId;
            }
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            // The target method is named differently. config, sysUserId, deptId and hospitalId are
            // passed unchanged, and roleGroup goes in the last position.
            return iBLL.GetSysUsersByHosIdOrDeptIdAndConfig(config, sysUserId, deptId, hospitalId, roleGroup);
        }

        /// <summary>
        /// 要根据userSysId查询医生权限返回
        /// </summary>
        /// <param name="userSysId">医生医嘱配置返回用户Id</param>
        /// <returns>医生医嘱配置DataSet</returns>
        public DataSet GetDocRoleUserByUserSysId(string userSysId)
        {
            // Pass-through keyed by userSysId.
            ISystemUserBL iBLL = TelbeTo.User.UserClassFactoryBL.GetISystemUserBL(this.transfer, hisDataObj);
            return iBLL.GetDocRoleUserByUserSysId(userSysId);
        }
        #endregion
    }
}
