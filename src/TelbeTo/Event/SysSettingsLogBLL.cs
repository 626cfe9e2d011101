/*
 * Business-layer wrapper for system-setting change logs. Each method resolves an
 * ISysSettingsLogDAL through ClassBuilder with the base class's transfer object and hands its
 * argument straight to the matching DAL call. Callers can add a log model, test for existence,
 * list logs as a DataTable or delete in bulk; the last three take a condition string.
 */
using System.Data;
using ZYHISDAL;
using ZYHISDAL.Event;
using ZYHISModel.Event;
using ZYUtilTools;

namespace TelbeTo.Event
{
    /// <summary>
    /// 系统参数修改日志
    /// </summary>
    public class SysSettingsLogBLL : AbstractBLL
    {
        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="hisDataObj"> </param>
        public SysSettingsLogBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        ///     构造方法(带有事务对象的)
        /// </summary>
        /// <param name="transfer"> 事物对象 </param>
        /// <param name="hisDataObj"> </param>
        public SysSettingsLogBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 添加日志
        /// </summary> 
        public bool AddLog(SysSettingsLog model)
        {
            ISysSettingsLogDAL iDAL = ClassBuilder.GetInstance().GetClass<ISysSettingsLogDAL>(transfer);
            return iDAL.AddLog(model);
        }

        /// <summary>
        /// 判断日志是否存在
        /// </summary> 
        public bool Exists(string where)
        {
            // The condition text is forwarded unchanged; how it is applied, and what an empty
            // string means, is decided by the DAL.
            ISysSettingsLogDAL iDAL = ClassBuilder.GetInstance().GetClass<ISysSettingsLogDAL>(transfer);
            return iDAL.Exists(where);
        }

        /// <summary>
        /// 获得日志列表
        /// </summary> 
        public DataTable GetLogList(string strWhere)
        {
            ISysSettingsLogDAL iDAL = ClassBuilder.GetInstance().GetClass<ISysSettingsLogDAL>(transfer);
            return iDAL.GetLogList(strWhere);
        }

        /// <summary>
        /// 批量删除日志
        /// </summary> 
        public bool DeleteList(string strWhere)
        {
            // Bulk delete by the same kind of condition string; the bool is the DAL's own result,
            // passed through untouched.
            ISysSettingsLogDAL iDAL = ClassBuilder.GetInstance().GetClass<ISysSettingsLogDAL>(transfer);
            return iDAL.DeleteList(strWhere);
        }
    }
}
