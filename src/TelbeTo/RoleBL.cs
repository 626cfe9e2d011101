/*
 * Implements IRoleBL by passing each call to an IRoleDAL obtained from AbstractBLL.GetDALInstance.
 * The lookup by id, the insert and the update pass this.transfer to GetDALInstance. The two role
 * lists and GetRoleId call it with no argument.
 */
using ZYUtilTools;
using ZYHISDAL.COMM;
using ZYHISModel;
using ZYHISDAL;
using ZYHISModel.BrariBex;
using System.Data;
namespace TelbeTo
{
    public class RoleBL : AbstractBLL, IRoleBL
    {
        public RoleBL(HISDataObj hisDataObj) :
            base(hisDataObj)
        {
        }
        public RoleBL(ITransfer transfer, HISDataObj hisDataObj) :
            base(transfer, hisDataObj)
        {
        }
        #region IRoleBL 成员
        /// <summary>
        /// 根据roleId查询用户角色信息
        /// </summary>
        /// <param name="roleId">roleId:用户角色ID</param>
        /// <returns>用户角色信息</returns>
        public Role GetRoleById(int roleId)
        {
            IRoleDAL dal = GetDALInstance<IRoleDAL>(this.transfer);
            return dal.SelectRoleById(roleId);
        }

        /// <summary>
        /// 新增角色
        /// </summary>
        /// <param name="role">角色</param>
        /// <returns>操作成功标识</returns>
        public bool AddNewRole(Role role)
        {
            IRoleDAL dal = GetDALInstance<IRoleDAL>(this.transfer);
            return dal.InsertNewRole(role);
        }

        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="role">角色</param>
        /// <returns>操作成功标识</returns>
        public bool ModiRole(Role role)
        {
            IRoleDAL dal = GetDALInstance<IRoleDAL>(this.transfer);
            return dal.UpdateRole(role);
        }

        /// <summary>
        /// 查询角色信息
        /// </summary>
        /// <returns>角色信息</returns>
        public DataSet GetRoleInfo()
        {
            // Called without this.transfer, as are GetNurseRoleInfo and GetRoleId.
            IRoleDAL dal = GetDALInstance<IRoleDAL>();
            return dal.SelectRoleInfo();
        }

        /// <summary>
        /// 查询护理角色信息
        /// </summary>
        /// <returns>角色信息</returns>
        public DataSet GetNurseRoleInfo()
        {
            IRoleDAL dal = GetDALInstance<IRoleDAL>();
            return dal.SelectNurseRoleInfo();
        }
        /// <summary>
        /// 查询最大角色ID
        /// </summary>
        /// <returns>最大角色ID</returns>
        public string GetRoleId()
        {
            IRoleDAL dal = GetDALInstance<IRoleDAL>();
            // Returns SelectRoleId() + 1 converted with ToString, not SelectRoleId's own value.
            return (dal.SelectRoleId() + 1).ToString();
        }
        #endregion
    }
}
