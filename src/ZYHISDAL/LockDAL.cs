/*
 * Serialises work per ward and per pharmacy through a lock row: the Insert methods make sure the
 * row exists, and the Lock methods update it so that a second transaction updating the same row
 * waits. LockNurseDept runs both steps, in that order, for a ward.
 */
namespace ZYHISDAL
{
    /// <summary>
    /// 逻辑锁：在事务中更新锁记录，其他事务更新同一记录时等待
    /// </summary>
    public interface ILockDAL
    {
        /// <summary>
        /// 病区逻辑锁不存在时创建
        /// </summary>
        bool InsertWardLock(string wardId);
        void LockWard(string wardId);
        /// <summary>
        /// 药房逻辑锁不存在时创建
        /// </summary>
        bool InsertPharmacyLock(string pharmacyId, string lockType);
        /// <summary>
        /// 锁定药房，返回锁定的记录数
        /// </summary>
        int LockPharmacyDept(string pharmacyId, string lockType);
        /// <summary>
        /// 锁定护理单元（病区）
        /// </summary>
        void LockNurseDept(string nurseDeptId);
    }

    public class LockDAL : AbstractDAL, ILockDAL
    {
        public bool InsertWardLock(string wardId)
        {
            // NOT EXISTS makes the insert do nothing when the ward already has a row; the method
            // returns true either way.
            ExecuteSql("INSERT INTO WARD_LOCK (WARD_ID, LOCK_TIME) SELECT :wardId, now() WHERE NOT EXISTS (SELECT 1 FROM WARD_LOCK WHERE WARD_ID = :wardId)",
                P("wardId", wardId));
            return true;
        }

        public void LockWard(string wardId)
        {
            // If no row exists, the update matches nothing and locks nothing, so InsertWardLock
            // has to run first.
            ExecuteSql("UPDATE WARD_LOCK SET LOCK_TIME = now() WHERE WARD_ID = :wardId", P("wardId", wardId));
        }

        public bool InsertPharmacyLock(string pharmacyId, string lockType)
        {
            ExecuteSql("INSERT INTO PHARMACY_LOCK (PHARMACY_ID, LOCK_TYPE, LOCK_TIME) SELECT :pharmacyId, :lockType, now() WHERE NOT EXISTS (SELECT 1 FROM PHARMACY_LOCK WHERE PHARMACY_ID = :pharmacyId AND LOCK_TYPE = :lockType)",
                P("pharmacyId", pharmacyId), P("lockType", lockType));
            return true;
        }

        public int LockPharmacyDept(string pharmacyId, string lockType)
        {
            // A result of 0 means no lock row exists for this pharmacy and lock type, so nothing
            // was locked.
            return ExecuteSql("UPDATE PHARMACY_LOCK SET LOCK_TIME = now() WHERE PHARMACY_ID = :pharmacyId AND LOCK_TYPE = :lockType",
                P("pharmacyId", pharmacyId), P("lockType", lockType));
        }

        public void LockNurseDept(string nurseDeptId)
        {
            // Creating the row first gives the following update a row to lock.
            InsertWardLock(nurseDeptId);
            LockWard(nurseDeptId);
        }
    }
}
