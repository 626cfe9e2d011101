/*
 * Returns the database server's current local timestamp, so callers share the server clock.
 */
using System;

namespace ZYHISDAL.DB
{
    public interface IDataBaseInfoDAL
    {
        DateTime SelectDataBaseNow();
    }

    public class DataBaseInfoDAL : AbstractDAL, IDataBaseInfoDAL
    {
        /// <summary>
        /// 数据库服务器时间
        /// </summary>
        public DateTime SelectDataBaseNow()
        {
            return Convert.ToDateTime(GetSingle("SELECT localtimestamp"));
        }
    }
}
