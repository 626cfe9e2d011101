/*
 * Checks a caller-supplied user timestamp against the value held for that user in the database,
 * and keeps a process-wide dictionary of the last known timestamp per user id so repeated checks
 * can read from memory. CheckSysUser fills the cache from the database when the user is not yet
 * cached. Otherwise it may refresh the entry through the second-time loader, then reads the cached
 * value back. CreateTss writes a newly created timestamp to the cache as well. Every access to the
 * shared dictionary happens under a lock on the dictionary itself, and the remaining methods pass
 * straight through to the system user data layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISDAL.COMM;

namespace TelbeTo
{
    /// <summary>
    /// 检查用户信息（主要是校验时间戳）
    /// </summary>
    public static class CheckSystemUser
    {
        //用户时间戳变量
        private static Dictionary<string, string> sysUserTsDIc = new Dictionary<string, string>(500);

        /// <summary>
        /// 核对时间戳
        /// </summary>
        /// <param name="userSysId"></param>
        /// <param name="tss"></param>
        public static bool CheckSysUser(string userSysId, string tss)
        {
            string cTss = "";
            bool cached;
            // The dictionary is shared by all requests, so the membership test takes the same lock
            // the writers use. The lock is released before any database call, so a slow lookup
            // does not hold up checks for other users.
            lock (sysUserTsDIc)
                cached = sysUserTsDIc.ContainsKey(userSysId);
            if (!cached)
            {
                // On a cache miss, the database value becomes both the stored entry and the value
                // compared with tss below.
                cTss = GetCurrentTssFromDB(userSysId);
            }
            else
            {
                //如果不匹配尝试最后获取数据库最新时间戳
                if (!tss.Equals(cTss))
                    GetCurrentTssFromDBSecondtime(userSysId);
                // Reads back whatever is cached now, which is the database value if the refresh
                // above ran. Later calls for the same user find the key and take this branch.
                lock (sysUserTsDIc)
                    cTss = sysUserTsDIc[userSysId];
            }
            // Uses an ordinal, case-sensitive comparison, and a null tss throws
            // NullReferenceException.
            return tss.Equals(cTss);
        }


        /// <summary>
        /// 尝试去数据库用户的timestamp
        /// </summary>
        /// <param name="userSysId"></param>
        public static string GetCurrentTssFromDB(string userSysId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            string tss = systemUserDal.GetCurrentTss(userSysId);

            try
            {
                // Add throws if another thread cached the same user between the check in
                // CheckSysUser and this call. The empty catch swallows that, so the earlier entry
                // stays in place while the freshly read value is still returned.
                lock (sysUserTsDIc)
                    sysUserTsDIc.Add(userSysId, tss);
            }
            catch
            { }

            return tss;
        }


        public static string GetCurrentTssFromDBSecondtime(string userSysId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            string tss = systemUserDal.GetCurrentTss(userSysId);

            try
            {
                // The indexer inserts or overwrites, so this loader works whether or not the key
                // already exists.
                lock (sysUserTsDIc)
                    sysUserTsDIc[userSysId] = tss;
            }
            catch
            { }

            return tss;
        }

        /// <summary>
        /// 创建用户标识
        /// </summary>
        /// <param name="userSysId"></param>
        public static string CreateTss(string userSysId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            string ty = systemUserDal.CreateTSS(userSysId);
            // The existence check and the insert-or-replace happen under one lock, so no other
            // thread can slip an Add in between. The next CheckSysUser for this user then reads
            // the new value.
            lock (sysUserTsDIc)
            {
                if (!sysUserTsDIc.ContainsKey(userSysId))
                {
                    sysUserTsDIc.Add(userSysId, ty);
                }
                else
                {
                    sysUserTsDIc[userSysId] = ty;
                }
            }
            return ty;
        }


        /// <summary>
        /// 更新用户标识的附加字段
        /// </summary>
        /// <param name="UseSysrId"></param>
        /// <param name="TssAppend"></param>
        public static bool UpdateTssAppend(string UseSysrId, string TssAppend)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            return systemUserDal.UpdateTssAppend(UseSysrId, TssAppend);
        }


        /// <summary>
        /// 核对用户标识的附加字段
        /// </summary>
        /// <param name="UseSysrId"></param>
        public static bool TsVsAppend(string UseSysrId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            return systemUserDal.TsVsAppend(UseSysrId);
        }

        /// <summary>
        /// 获取用户标识的附加字段
        /// </summary>
        /// <param name="UseSysrId"></param>
        public static string GetTsAppend(string UseSysrId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            return systemUserDal.GetTsAppend(UseSysrId);
        }

        /// <summary>
        /// 获取各个系统首页
        /// </summary>
        public static DataSet GetAllSysIndex()
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            return systemUserDal.GetAllSysIndex();
        }

        /// <summary>
        /// 核对权限
        /// </summary>
        /// <param name="url">网址</param>
        /// <param name="permissionId">权限ID</param>
        /// <returns>true有权限</returns>
        public static bool CheckViresAccess(string url, string permissionId)
        {
            ISystemUserDAL systemUserDal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ISystemUserDAL>();
            return systemUserDal.CheckViresAccess(url, permissionId);
        }
    }
}
