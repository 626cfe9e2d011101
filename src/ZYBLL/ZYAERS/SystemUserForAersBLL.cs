/*
 * Resolves an ISystemUserForAersDAL from transfer on each call and returns the login user record
 * or permission id straight from it, adding no checks of its own.
 */
using Model;
using ZYDAL.ZYAERS;
using ZYUtilTools;

namespace ZYBLL.ZYAERS
{
    /// <summary>
    /// 不良事件系统的登录用户信息
    /// </summary>
    public class SystemUserForAersBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// Both constructors only forward their arguments to AbstractBLL, whose transfer later
        /// resolves the DAL.
        /// </summary>
        public SystemUserForAersBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        public SystemUserForAersBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 根据系统用户ID得到登录用户的科室、医院、权限，用户不存在（或已失效）时返回null；
        /// 时间戳由 CheckSystemUser 另行核对
        /// </summary>
        public SYSTEM_USER_INFO GetSystemUserInfoById(string userSysId, string tsCheck)
        {
            ISystemUserForAersDAL dal = GetDALInstance<ISystemUserForAersDAL>(transfer);
            return dal.SelectSystemUserInfoById(userSysId);
        }

        /// <summary>
        /// 根据系统用户ID得到权限ID，没有时返回空串
        /// </summary>
        public string GetPermissionIdByUserSysId(string userSysId)
        {
            ISystemUserForAersDAL dal = GetDALInstance<ISystemUserForAersDAL>(transfer);
            return dal.SelectPermissionIdByUserSysId(userSysId);
        }
    }
}
