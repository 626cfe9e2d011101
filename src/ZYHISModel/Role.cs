/*
 * Holds one role as an int id, a name and an int group id.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 角色，表 ROLE
    /// </summary>
    public class Role
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public int RoleGroupId { get; set; }
    }
}
