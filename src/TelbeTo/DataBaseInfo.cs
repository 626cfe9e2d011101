/*
 * Reads the current time from the database server, not the local clock, through the
 * IDataBaseInfoDAL data-access class.
 */
using System;
using ZYHISDAL.DB;
namespace TelbeTo
{
    class DataBaseInfo
    {
        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetDataBaseNow()
        {
            IDataBaseInfoDAL iDataBase = ZYHISDAL.ClassBuilder.GetInstance()
                .GetClass<IDataBaseInfoDAL>();
            return iDataBase.SelectDataBaseNow();
        }
    }
}
