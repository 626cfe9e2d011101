using ZYHISModel;
using System.Data;

namespace TelbeTo {
    /// <summary>
    /// Role business contract; implementations must also satisfy IBLL.
    /// </summary>
    public interface IRoleBL : IBLL {
        /// <summary>
        /// Role lookup takes a numeric ID, while department lookups take string IDs.
        /// </summary>
        Role GetRoleById(int roleId);

        /// <summary>
        /// 增加角色
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        bool AddNewRole(Role role);

        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        bool ModiRole(Role role);

        /// <summary>
        /// 查询角色
        /// </summary>
        /// <returns></returns>
        DataSet GetRoleInfo();

        /// <summary>
        /// 页面特殊，显示护理角色功能
        /// </summary>
        /// <returns></returns>
        DataSet GetNurseRoleInfo();
    }
}
