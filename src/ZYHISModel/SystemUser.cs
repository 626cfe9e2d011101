/*
 * Extends User, so each instance carries every person field plus a department id, an int role id
 * of the same type as Role.RoleId, and an invalid flag.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 系统用户：人员在某科室以某角色使用系统，表 SYSTEM_USER
    /// </summary>
    public class SystemUser : User
    {
        public string UserSysId { get; set; }
        public string DeptId { get; set; }
        public int RoleId { get; set; }
        public bool IsSysInvalid { get; set; }
    }
}
