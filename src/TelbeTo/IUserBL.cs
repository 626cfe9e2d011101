using System.Collections.Generic;
using ZYDAL;
using System.Data;
using ZYHISModel.COMM;
using ZYHISModel;

namespace TelbeTo
{
    /// <summary>
    /// Business-layer contract for user records. The GetAllUserInfoDs overloads add filters in the
    /// order name, class, hospital, department, then role.
    /// </summary>
    public interface IUserBL : IBLL
    {

        /// <summary>
        /// Both lookups return a list, so one user id or user code may map to several system user
        /// entries.
        /// </summary>
        IList<ZYHISModel.SystemUser> GetSystemUserFromUserId(string userId);
        IList<ZYHISModel.SystemUser> GetSystemUserFromUserCode(string userCode);
        /// <summary>
        /// 通过用户代码得到用户
        /// </summary>
        /// <param name="userCode"></param>
        /// <returns></returns>
        ZYHISModel.User GetUserFromUserCode(string userCode);
        ZYHISModel.User GetUserFromUserId(string userId);
        string CreateTS(ZYHISModel.User user);
        string GetCurrentTs(string UserId);

        DataSet GetAllUserInfoDs();

        /// <summary>
        /// 通过比较方法得到相应的ds
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="UserClassId"></param>
        /// <param name="HospitalId"></param>
        /// <param name="DeptId"></param>
        /// <returns></returns>
        DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId);

        /// <summary>
        /// 通过比较方法得到相应的ds
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="UserClassId"></param>
        /// <param name="HospitalId"></param>
        /// <param name="DeptId"></param>
        /// <param name="RoleId"></param>
        /// <returns></returns>
        DataSet GetAllUserInfoDs(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId);

        /// <summary>
        /// 通过比较方式分页显示用户（准确查询查询）
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="UserClassId"></param>
        /// <param name="HospitalId"></param>
        /// <param name="DeptId"></param>
        /// <param name="RoleId"></param>
        /// <param name="Invalid">不过滤，使用注销状态:-1 显示没有注销：0，／／删除此参数，因为系统只显示没有注销用户：0也使用这个方法，而其他方法(下面)已经设置这个参数，false分页:-1 分页：0</param>
        /// <param name="perPageCount"></param>
        /// <param name="goToPage"></param>
        /// <returns></returns>
        DataSet SelectAllUserInfo(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId, int Invalid, int perPageCount, int goToPage);

        /// <summary>
        /// 通过比较方式分页显示用户数量
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="UserClassId"></param>
        /// <param name="HospitalId"></param>
        /// <param name="DeptId"></param>
        /// <param name="RoleId"></param>
        /// <param name="Invalid"></param>
        /// <param name="perPageCount"></param>
        /// <param name="goToPage"></param>
        /// <returns></returns>
        int SelectAllUserCountInfo(string UserName, int UserClassId, string HospitalId, string DeptId, int RoleId, int Invalid, int perPageCount, int goToPage);

        /// <summary>
        /// 模糊查询
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hospitalId"></param>
        /// <param name="userPerPageCount"></param>
        /// <param name="userGoToPage"></param>
        /// <returns></returns>
        DataSet SelectUserKssjbList(string name, string hospitalId, int userPerPageCount, int userGoToPage);
        
        /// <summary>
        /// Overload with deptId inserted between name and hospitalId. All three are strings, so a
        /// call with its arguments in the wrong order still compiles.
        /// </summary>
        DataSet SelectUserKssjbList(string name, string deptId,string hospitalId, int userPerPageCount, int userGoToPage);

        /// <summary>
        /// 模糊查询总数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hospitalId"></param>
        /// <returns></returns>
        int SelectUserCountKssjbList(string name,string hospitalId);

        /// <summary>
        /// Count counterpart of the five-argument SelectUserKssjbList, taking the same filters
        /// without the paging values. deptId again sits between name and hospitalId.
        /// </summary>
        int SelectUserCountKssjbList(string name, string deptId, string hospitalId);

        /// <summary>
        /// 新建一个用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        bool AddNewUser(ZYHISModel.User user);

        /// <summary>
        /// 修改一个用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        bool ModiUser(ZYHISModel.User user);

        /// <summary>
        /// 修改用户不涉及密码
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        bool ModiUserWithOutPassWord(ZYHISModel.User user);
    }
    
    /// <summary>
    /// 登陆结果
    /// </summary>
    public enum LoginResult
    {
        /// <summary>
        /// Values start at 1, so default(LoginResult), which is 0, matches no member. The numbers
        /// are explicit, so reordering the members does not change them.
        /// </summary>
        Success = 1,
        NoUser = 2,
        PasswordWrong = 3,
        UserCodeValid = 4,
        Warning = 5,
        UserExist = 6
    }

}
