/*
 * Holds a ROLE_SYSTEM row: its own id, an int RoleId and a decimal SysId of the same type as
 * SystemModel.SysId.
 */
namespace ZYHISModel.BrariBex
{
    /// <summary>
    /// 角色分配的系统，表 ROLE_SYSTEM
    /// </summary>
    public class RoleSystem
    {
        public decimal RoleSysId { get; set; }
        public int RoleId { get; set; }
        public decimal SysId { get; set; }
    }
}
