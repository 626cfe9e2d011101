/*
 * Business-layer wrapper for event version records. Each method resolves an IEventVersonDAL
 * through ClassBuilder, passing the transfer object from the base class, and returns the DAL
 * result unchanged. Records can be looked up by record ID or by system ID, either as one model or
 * as a DataSet, or fetched all together as a DataSet. Inserts and updates report success as a
 * bool.
 */
using System.Data;
using ZYHISDAL;
using ZYHISDAL.Event;
using ZYHISModel.Event;
using ZYUtilTools;

namespace TelbeTo.Event
{
    /// <summary>
    /// 通用事件版本
    /// </summary>
    public class EventVersonBL : AbstractBLL
    {
        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="hisDataObj"> </param>
        public EventVersonBL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        ///     构造方法(带有事务对象的)
        /// </summary>
        /// <param name="transfer"> 事物对象 </param>
        /// <param name="hisDataObj"> </param>
        public EventVersonBL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 添加事件版本
        /// </summary> 
        public bool AddEventVerson(EventVerson model)
        {
            // The DAL is resolved anew on every call and is given the inherited transfer object,
            // which the two-argument constructor takes from the caller, so no DAL instance is
            // cached between calls.
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.InsertEventVerson(model);
        }


        /// <summary>
        /// 修改事件版本
        /// </summary> 
        public bool ModifyEventVerson(EventVerson model)
        {
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.UpdateEventVerson(model);
        }

        /// <summary>
        /// 根据ID获得事件版本
        /// </summary> 
        public EventVerson GetEventVersonById(decimal id)
        {
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.SelectEventVersonById(id);
        }
        /// <summary>
        /// 根据系统ID获得事件版本
        /// </summary> 
        public EventVerson GetEventVersonBySysId(decimal sysId)
        {
            // Single-model counterpart of GetEventVersonDsBySysId; what comes back when no record
            // or several records match the system ID is decided by the DAL.
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.SelectEventVersonBySysId(sysId);
        }
        /// <summary>
        /// 根据系统ID获得事件版本数据集
        /// </summary> 
        public DataSet GetEventVersonDsBySysId(decimal sysId)
        {
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.SelectEventVersonDsBySysId(sysId);
        }
        /// <summary>
        /// 获得全部事件版本数据集
        /// </summary> 
        public DataSet GetEventVersonDS()
        {
            // No filter is applied here; the whole set comes back as the DAL builds it.
            IEventVersonDAL iDAL = ClassBuilder.GetInstance().GetClass<IEventVersonDAL>(transfer);
            return iDAL.SelectEventVersonDS();
        }
    }
}
