/*
 * Implements IUserBL for user records. Most methods get an IUserDAL through GetDALInstance with
 * this.transfer and return its result. The system-user lists use ISystemUserDAL instead.
 * GetSystemUserFromUserCode resolves a code to a user, then that user's id to system users.
 * AddNewUser and AddNewUserReturnUSER_ID draw a new id from the USER_ID serial, write it into the
 * user and default an empty code to it before inserting. CheckUserPassword looks a user up by code
 * and compares an MD5 of the plain password with the stored value, reporting NoUser, PasswordWrong
 * or Success.
 */
using System.Collections.Generic;
using ZYUtilTools;
using ZYHISDAL.COMM;
using ZYHISModel;
using ZYHISDAL;
using System.Data;

namespace TelbeTo
{
    public class UserBL : AbstractBLL, IUserBL
    {
        public UserBL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// The transfer given here is used by every DAL call except the serial source in the two
        /// add methods.
        /// </summary>
        public UserBL(ITransfer transfer, HISDataObj hisDataObj) :
            base(transfer, hisDataObj)
        {
        }
        #region IUserBL 成员

        /// <summary>
        /// 根据医生的userid查找systemUser对象集合
        /// </summary>
        /// <param name="userId">userid</param>
        /// <returns>返回SystemUser对象集合(未找到就返回空集合)</returns>
        public IList<SystemUser> GetSystemUserFromUserId(string userId)
        {
            // Replaced by the DAL result on the next steps, so an empty list comes back only if
            // SelectSystemUserByUserId returns one.
            IList<SystemUser> iList = new List<SystemUser>();
            ISystemUserDAL iDAL = GetDALInstance<ISystemUserDAL>(this.transfer);
            iList = iDAL.SelectSystemUserByUserId(userId);
            return iList;

        }
        /// <summary>
        /// 根据医生的usercode查找systemUser对象集合
        /// </summary>
        /// <param name="usercode">usercode</param>
        /// <returns>返回SystemUser对象集合(未找到就返回空集合)</returns>
        public IList<SystemUser> GetSystemUserFromUserCode(string userCode)
        {
            // Returned as it is when the user code is unknown, so that case yields an empty list
            // rather than null.
            IList<SystemUser> iList = new List<SystemUser>();            
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // First step maps the code to a User. Its UserId is the key for the second step.
            ZYHISModel.User user = iDAL.SelectUserByUserCode(userCode);
            if (user == null)
            {
                return iList;
            }
            // The second step reuses GetSystemUserFromUserId, so both lookups run on
            // this.transfer.
            iList = GetSystemUserFromUserId(user.UserId);
            return iList;

        }

        /// <summary>
        /// 根据医生的usercode查找doctor对象
        /// </summary>
        /// <param name="usercode">usercode</param>
        /// <returns>返回doctor对象(未找到就返回null)</returns>
        public ZYHISModel.User GetUserFromUserCode(string userCode)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Used by CheckUserPassword and CheckUserCode, so a change here changes login results.
            return iDAL.SelectUserByUserCode(userCode);
        }

        /// <summary>
        /// 根据医生的userid查找doctor对象
        /// </summary>
        /// <param name="userId">userid</param>
        /// <returns>返回doctor对象(未找到就返回null)</returns>
        public ZYHISModel.User GetUserFromUserId(string userId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Lookup by user id, returned as the DAL gives it.
            return iDAL.SelectUserByUserId(userId);
        }

        /// <summary>
        /// 根据医生的UserSysId查找doctor对象
        /// </summary>
        /// <param name="userSysId">userSysId</param>
        /// <returns>返回doctor对象(未找到就返回null)</returns>
        public ZYHISModel.User GetUserFromUserSysId(string userSysId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Third lookup key, userSysId, using a separate DAL method.
            return iDAL.SelectUserByUserSysId(userSysId);
        }

        /// <summary>
        /// 查询所有用户DataSet
        /// </summary>
        /// <returns>所有用户DataSet</returns>
        public DataSet GetAllUserInfoDs()
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Unfiltered list from SelectAllUserInfoDs.
            return iDAL.SelectAllUserInfoDs();
        }        

        /// <summary>
        /// 根据科室得到用户
        /// </summary>
        public DataSet GetUserByDeptId(string deptId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Department filter only. No hospital or role condition is added here.
            return iDAL.GetUserByDeptId(deptId);
        }

        /// <summary>
        /// 根据用户工号、分类、医院、科室查询用户
        /// </summary>
        /// <param name="UserName">工号，拼音编码</param>
        /// <param name="UserClassId">用户分类</param>
        /// <param name="HospitalId">医院</param>
        /// <param name="DeptId">科室</param>
        /// <returns>查询的结果集</returns>
        public DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Four filters forwarded in the same order.
            return iDAL.SelectAllUserInfoDs(UserName, UserClassId, HospitalId, DeptId);
        }

        /// <summary>
        /// 根据用户工号、分类、医院、科室、角色查询用户
        /// </summary>
        /// <param name="UserName">工号，拼音编码</param>
        /// <param name="UserClassId">用户分类</param>
        /// <param name="HospitalId">医院</param>
        /// <param name="DeptId">科室</param>
        /// <param name="RoleId">角色</param>
        /// <returns>查询的结果集</returns>
        public DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Five-filter form. RoleId is appended after DeptId.
            return iDAL.SelectAllUserInfoDs(UserName, UserClassId, HospitalId, DeptId, RoleId);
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
        public DataSet SelectAllUserInfo(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId,
            int Invalid, int perPageCount, int goToPage)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // perPageCount and goToPage are passed on. Paging is carried out by the DAL.
            return iDAL.SelectAllUserInfo(UserName, UserClassId, HospitalId, DeptId, RoleId, Invalid, perPageCount, goToPage);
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
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Takes the same arguments as SelectAllUserInfo, paging values included.
            return iDAL.SelectAllUserCountInfo(UserName, UserClassId, HospitalId, DeptId, RoleId, Invalid, perPageCount, goToPage);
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
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Paged list with no department filter.
            return iDAL.SelectUserKssjbList(name, hospitalId, userPerPageCount, userGoToPage);
        }

        /// <summary>
        /// 查询护士的操作权限设置
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="deptId">科室代码</param>
        /// <param name="hospitalId">医院</param>
        /// <param name="userPerPageCount">每页显示的条数</param>
        /// <param name="userGoToPage">第几页</param>
        /// <returns>相应的记录</returns>
        public DataSet SelectUserKssjbList(string name, string deptId, string hospitalId, int userPerPageCount, int userGoToPage)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // deptId goes between name and hospitalId.
            return iDAL.SelectUserKssjbList(name, deptId, hospitalId, userPerPageCount, userGoToPage);
        }

        /// <summary>
        /// 查询护士的操作权限设置列表的总数
        /// </summary>
        /// <param name="name">工号，拼音编码</param>
        /// <param name="hospitalId">医院</param>
        /// <returns>记录总数</returns>
        public int SelectUserCountKssjbList(string name, string hospitalId)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Count matching the four-argument SelectUserKssjbList.
            return iDAL.SelectUserCountKssjbList(name, hospitalId);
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
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Count matching the department-filtered list.
            return iDAL.SelectUserCountKssjbList(name, deptId, hospitalId);
        }


        /// <summary>
        /// 新增一个新的用户（user对象中userid必须为null）
        /// </summary>
        /// <param name="user">用户(user对象中userid必须为null)</param>
        /// <returns>是否成功</returns>
        public bool AddNewUser(ZYHISModel.User user)
        {
            // This DAL uses this.transfer, while the serial source on the next line comes from the
            // ClassBuilder factory without it.
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            ICreateSerial ics = ZYHISDAL.ClassBuilder.GetInstance().Factory.GetDALInstance<ICreateSerial>();
            // A new id is drawn on every call and always overwrites user.UserId, so any value
            // already set is discarded and the caller's object is changed in place.
            string uid = ics.GetNewSerial("USER_ID").ToString();
            user.UserId = uid;
            // Only an exactly empty code is replaced; a null UserCode is left null. Example:
            // serial 2000005 with UserCode "" gives UserId and UserCode both "2000005".
            if (user.UserCode == "")
            {
                user.UserCode = uid;
            }
            // Returns the insert flag. The id written above stays on user even when the flag is
            // false.
            return iDAL.InsertNewUser(user);
        }

        /// <summary>
        /// 新增一个新的用户（user对象中userid必须为null）
        /// </summary>
        /// <param name="user">用户(user对象中userid必须为null)</param>
        /// <returns>是否成功(true or false, USER_ID or 0:操作是否成功,为USER_ID或者值0)</returns>
        public string AddNewUserReturnUSER_ID(ZYHISModel.User user)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            ICreateSerial ics = ZYHISDAL.ClassBuilder.GetInstance().Factory.GetDALInstance<ICreateSerial>();
            // Drawn the same way as in AddNewUser, and also overwrites any UserId already on the
            // object.
            string uid = ics.GetNewSerial("USER_ID").ToString();
            user.UserId = uid;
            if (user.UserCode == "")
            {
                user.UserCode = uid;
            }
            // Failure is reported as the string "0". On success the caller gets the same id
            // written into user.UserId. Example: serial 2000006 and a successful insert return
            // "2000006".
            if (iDAL.InsertNewUser(user)) return uid; else return "0";
        }

        /// <summary>
        /// 通过inputCode得到NAME，CODE，INPUTCODE的DataSet
        /// </summary>
        public DataSet GetPYCodeName(string name)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // The parameter name is passed to SelectCodeName. The summary calls it an input code.
            return iDAL.SelectCodeName(name);
        }
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="userInfo">要修改的用户信息(需要保留原始数值)</param>
        /// <returns>是否成功</returns>
        public bool ModiUser(ZYHISModel.User user)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Full update through UpdateUser. ModiUserWithOutPassWord is the variant that leaves
            // the password alone.
            return iDAL.UpdateUser(user);
        }
        /// <summary>
        /// 修改用户信息(不修改用户的密码)
        /// </summary>
        /// <param name="userInfo">要修改的用户信息(需要保留原始数值)</param>
        /// <returns>是否成功</returns>
        public bool ModiUserWithOutPassWord(ZYHISModel.User user)
        {
            IUserDAL iDAL = GetDALInstance<IUserDAL>(this.transfer);
            // Calls UpdateUserWithOutPassWord. Which columns it skips is decided in the DAL.
            return iDAL.UpdateUserWithOutPassWord(user);
        }

        /// <summary>
        /// 验证密码(先验证用户名是否存在，再验证密码)
        /// </summary>
        /// <param name="usercode">usercode</param>
        /// <param name="userpassword">userpassword(未加密)</param>
        /// <returns>合法时返回相应的doctor,不合法时返回null</returns>
        public ZYHISModel.User CheckUserPassword(string usercode, string userpassword)
        {
            LoginResult resut;
            // Delegates to the three-argument form and discards the LoginResult, so callers only
            // see a User or null.
            return CheckUserPassword(usercode, userpassword, out resut);
        }

        /// <summary>
        /// 验证密码(先验证用户名是否存在，再验证密码)
        /// </summary>
        /// <param name="usercode">usercode</param>
        /// <param name="userpassword">userpassword(未加密)</param>
        /// <param name="resut">返回判断时候的类型</param>
        /// <returns>合法时返回相应的doctor，不合法时返回null</returns>
        public ZYHISModel.User CheckUserPassword(string usercode, string userpassword, out LoginResult resut)
        {
            //1.验证用户名是否存在
            ZYHISModel.User user = GetUserFromUserCode(usercode);
            // NoUser is decided before any hashing, so callers can tell an unknown code from a
            // wrong password only through resut.
            if (user != null)
            {
                //2.验证密码
                if (StringHelper.GetMD5String(userpassword) != user.Password)
                {
                    // The check is an exact, case-sensitive string match between GetMD5String of
                    // the plain password and the stored Password, so the stored value must be in
                    // the form GetMD5String produces.
                    resut = LoginResult.PasswordWrong;
                    return null;
                }
                // The out value is set on every path before returning, as C# requires for out
                // parameters.
                resut = LoginResult.Success;
                return user;
            }
            else
            {
                resut = LoginResult.NoUser;
                return null;
            }
        }

        /// <summary>
        /// 验证UserCode是否存在
        /// </summary>
        /// <param name="userCode">userCode</param>
        /// <returns>用户名是否存在</returns>
        internal LoginResult CheckUserCode(string userCode)
        {
            ZYHISModel.User user = GetUserFromUserCode(userCode);
            // Yields only NoUser or UserExist, never Success or PasswordWrong. No password is
            // checked.
            return (user == null) ? LoginResult.NoUser : LoginResult.UserExist;

        }

        /// <summary>
        /// 新TS 更新数据库生成新TS   增加原TS校验
        /// </summary>
        /// <param name="user">修改体</param>
        public string CreateTS(ZYHISModel.User user)
        {
            IUserDAL dal = GetDALInstance<IUserDAL>(this.transfer);
            // The TS check and regeneration named in the summary happen in the DAL. This layer
            // passes the user in and returns its string.
            return dal.CreateTS(user);
        }

        /// <summary>
        /// 读取当前用户TS
        /// </summary>
        public string GetCurrentTs(string UserId)
        {
            IUserDAL dal = GetDALInstance<IUserDAL>(this.transfer);
            // Reads the TS by UserId and returns it unchanged.
            return dal.GetCurrentTs(UserId);
        }

        /// <summary>
        /// 查找最大userCode
        /// </summary>
        public string GetUserCode()
        {
            IUserDAL dal = GetDALInstance<IUserDAL>(this.transfer);
            // Returns the DAL string as it is. Unlike RoleBL.GetRoleId, nothing is added to it
            // here.
            return dal.SelectUserCode();
        }
        #endregion
    }
}
