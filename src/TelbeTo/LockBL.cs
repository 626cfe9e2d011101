/*
 * Creates and takes ward, pharmacy and nurse-department locks through the lock data-access
 * interface. Each method gets an ILockDAL from GetDALInstance and forwards the call to it. Every
 * method except AddWardLock passes the inherited transfer, so their lock statements go through
 * whatever transfer the caller supplied. AddWardLock passes null instead.
 */
using System;
using ZYUtilTools;

namespace TelbeTo
{
    public class LockBL : AbstractBLL
    {
        public LockBL(HISDataObj hisDataObj) : base(hisDataObj)
        {

        }
        /// <summary>
        /// The transfer given here is handed to the data layer by LockWard, LockPharmacy and
        /// LockNurseDept.
        /// </summary>
        public LockBL(ITransfer transfer,HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {

        }

        /// <summary>
        /// 创建病区逻辑锁
        /// </summary>
        /// <param name="wardId">病区ID</param>
        /// <returns>成功返回true</returns>
        public bool AddWardLock(string wardId)
        {
            // Null is passed rather than the transfer that the other methods use, so this insert
            // does not go through the caller's transfer.
            ZYHISDAL.ILockDAL ldal = this.GetDALInstance<ZYHISDAL.ILockDAL>(null);
            return ldal.InsertWardLock(wardId);
        }

        /// <summary>
        /// 对病区进行锁定
        /// </summary>
        /// <param name="wardId">病区ID</param>
        public void LockWard(string wardId)
        {
            ZYHISDAL.ILockDAL ldal = this.GetDALInstance<ZYHISDAL.ILockDAL>(transfer);
            //1.检查是否存在各自的病区逻辑锁；不存在，则创建
            ldal.InsertWardLock(wardId);

            // The boolean result of InsertWardLock above is discarded, so this lock step runs
            // whether or not the insert reported success.
            ldal.LockWard(wardId);
        }
        /// <summary>
        /// 对药房进行锁定
        /// </summary>
        /// <param name="pharmacyId">药房ID</param>
        ///  <param name="lockType">锁定药房界面类型：1药剂科,2医生站，3护士站</param>
        public void LockPharmacy(string pharmacyId,string lockType)
        {
            ZYHISDAL.ILockDAL ldal = this.GetDALInstance<ZYHISDAL.ILockDAL>(transfer);
            // A count of zero means no lock row exists for this pharmacy and lock type. In that
            // case the row is inserted and the lock is tried once more. A failed insert throws,
            // and so does a second zero count.
            int count = ldal.LockPharmacyDept(pharmacyId, lockType);
            //1.检查是否存在各自的药房逻辑锁；不存在，则创建
            if (count == 0)//未找到药房
            {
                if (!ldal.InsertPharmacyLock(pharmacyId, lockType))
                {
                    throw new Exception("写入药房逻辑锁时出错！");
                }
                count = ldal.LockPharmacyDept(pharmacyId, lockType);
                if (count == 0)
                {
                    throw new Exception("锁定药房时出错！");
                }
            }
        }

        /// <summary>
        /// The result is not checked, and no lock row is created first, unlike LockPharmacy.
        /// </summary>
        public void LockNurseDept(string NurseDeptId)
        {
            ZYHISDAL.ILockDAL ldal = this.GetDALInstance<ZYHISDAL.ILockDAL>(transfer);
            ldal.LockNurseDept(NurseDeptId);
        }
    
    }
}
