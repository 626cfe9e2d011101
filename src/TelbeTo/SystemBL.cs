/*
 * Business-layer facade for system records and role–system links: each method resolves an
 * ISystemDAL from ClassBuilder and returns what that DAL call returns. Most methods bind the DAL
 * to the inherited transfer, so their work joins whatever transaction the caller set up. The
 * count, paging and full-list queries ask for a DAL without a transfer.
 * RemoveRelationshipRoleSystem builds its own Transfer and runs two DAL deletions on it. VersonBl
 * calls the version methods at the end of the class.
 */
using ZYHISDAL;
using ZYHISModel.BrariBex;
using ZYUtilTools;
using System.Collections.Generic;
using System;
using System.Data.SqlClient;
using System.Data;
using ZYHISDAL.BrariBex;
using ZYHISDAL.COMM;
using ZYHISModel;

namespace TelbeTo
{
    /// <summary>
    /// Description:SystemBL
    /// </summary>
    public class SystemBL : AbstractBLL
    {
        #region 构造函数、拷贝构造函数
        //构造函数
        public SystemBL(HISDataObj hisDataObj) : base(hisDataObj) { }

        //构造函数
        public SystemBL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        #endregion 构造函数、拷贝构造函数
        #region ISystemDAL 成员

        /// <summary>
        /// Description 根据系统ID获取系统实体_System
        /// </summary>
        /// <returns></returns>
        public SystemModel GetSystemModelById(decimal sysId)
        {
            // The DAL is resolved on every call and bound to the inherited transfer, so the lookup
            // runs under the caller's transaction when one was passed in.
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.SelectSystemModelById(sysId);
        }

        /// <summary>
        /// Description:根据系统实体修改系统
        /// </summary>
        /// <returns>是否成功</returns>
        public Boolean ModiSystem(SystemModel systemModel)
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.UpdateSystem(systemModel);
        }

        /// <summary>
        /// Description:根据角色ID获取角色系统Id和系统实体的映射
        /// </summary>
        /// <returns>映射Dictionary</returns>
        public Dictionary<Decimal, SystemModel> GetRoleSysIdAndSystemsByRoleId(int roleId)
        {
            // The decimal key type matches the roleSysid taken by RemoveRelationshipRoleSystem
            // below.
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.SelectRoleSysIdAndSystemsByRoleId(roleId);
        }

        /// <summary>
        /// Description:添加角色系统关系(角色分配系统)
        /// </summary>
        /// <returns>是否成功</returns>
        public Boolean AddRelationshipRoleSystem(RoleSystem roleSystem)
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.InsertRelationshipRoleSystem(roleSystem);
        }

        /// <summary>
        /// Description:更新(重设权限系统)一个关系实体
        /// </summary>
        /// <returns>是否成功</returns>
        public Boolean UpdateRelationshipRoleSystem(RoleSystem model)
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.UpdateRelationshipRoleSystem(model);
        }

        /// <summary>
        /// Description:根据角色ID和系统ID获取角色系统一个实体
        /// </summary>
        /// <returns>角色系统一个实体</returns>
        public RoleSystem SelectRoleSystemByRoleIdAndSysId(int RoleId, decimal SysId)
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            return ISystemDALObj.SelectRoleSystemByRoleIdAndSysId(RoleId, SysId);
        }

        /// <summary>
        /// Description:删除(取消角色分配的系统)一个角色系统关系
        /// 同时删除所有权限数据
        /// </summary>
        /// <returns>是否成功</returns>
        public Boolean RemoveRelationshipRoleSystem(decimal roleSysid)
        {
            bool bRet = false;
            // A fresh Transfer, not the inherited one, is shared by both DAL objects. This way the
            // relationship row and its permission data are removed together or not at all.
            Transfer tf = new Transfer();
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>(tf);
            IPopedomDAL ipDal = GetDALInstance<IPopedomDAL>(tf);
            // The relationship is deleted first. If the DAL reports failure, the transfer is
            // rolled back and false is returned before any permission data is touched.
            bRet = ISystemDALObj.DeleteRelationshipRoleSystem(roleSysid);
            if (!bRet)
            {
                tf.RollbackTran();
                return false;
            }
            // Permission data keyed by the same roleSysid goes next, and a failure here rolls back
            // the relationship deletion as well.
            bRet = ipDal.DeleteRoleSysPopedom(roleSysid);
            if (!bRet)
            {
                tf.RollbackTran();
                return false;
            }
            // The result of ExecuteAll on the shared transfer is the final answer, so true means
            // both steps went through it.
            bRet = tf.ExecuteAll();
            return bRet;
        }

        /// <summary>
        /// Description:获取系统表记录数
        /// </summary>
        /// <returns>系统表记录数</returns>
        public int GetSystemRowsCount()
        {
            // No transfer is passed here, so this query and the two below do not take part in a
            // caller's transaction.
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>();
            return ISystemDALObj.GetSystemRowsCount();
        }

        /// <summary>
        /// 获取系统 DataSet 分页
        /// </summary>
        /// <param name="strCondition">查询条件</param>
        /// <param name="intPageSize">每页多少条</param>
        /// <param name="intPageIndex">当前页</param>
        /// <returns>DataSet</returns>
        public DataSet GetSystemsDataSetByPage(string strCondition,int intPageSize,int intPageIndex)
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>();
            // strCondition, intPageSize and intPageIndex reach the DAL unchanged, with no range
            // check in this layer.
            return ISystemDALObj.GetSystemsDataSetByPage(strCondition, intPageSize, intPageIndex);
        }


        public DataSet GetSystemsDs()
        {
            ISystemDAL ISystemDALObj = ClassBuilder.GetInstance().GetClass<ISystemDAL>();
            return ISystemDALObj.GetSystemsDs();
        }

        #endregion


        public DataSet GetNewVersonSystem(int hoursToNew)
        {
            ISystemDAL dal = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            // hoursToNew is passed straight through. VersonBl reaches this method through a
            // SystemBL built on its data object only.
            return dal.GetNewVersonSystem(hoursToNew);
        }

        public void UpdateVerson(decimal sysid, string verson, DateTime time)
        {
            ISystemDAL dal = ClassBuilder.GetInstance().GetClass<ISystemDAL>(transfer);
            // Nothing is returned, so a failure can surface only as an exception.
            // VersonBl.UpdateVerson wraps this call in try/catch for that reason.
            dal.UpdateVerson(sysid, verson, time);
        }
    }
}
