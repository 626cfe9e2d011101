/*
 * Creates the user, system-user and role business objects, each as a new instance from the given
 * transfer and HIS data object, and returns them as their interfaces.
 */
using ZYUtilTools;

namespace TelbeTo.User
{
    /// <summary>
    /// 用户相关业务类的创建
    /// </summary>
    public static class UserClassFactoryBL
    {
        public static IUserBL GetIUserBL(ITransfer transfer, HISDataObj hisDataObj)
        {
            return new UserBL(transfer, hisDataObj);
        }

        public static ISystemUserBL GetISystemUserBL(ITransfer transfer, HISDataObj hisDataObj)
        {
            return new SystemUserBL(transfer, hisDataObj);
        }

        public static IRoleBL GetIRoleBL(ITransfer transfer, HISDataObj hisDataObj)
        {
            return new RoleBL(transfer, hisDataObj);
        }
    }
}
