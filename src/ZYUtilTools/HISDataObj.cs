/*
 * Carries the login context plus a clock that follows database time without querying the database
 * again.
 */
using System;

namespace ZYUtilTools
{
    /// <summary>
    /// 传递HIS数据的对象：当前登录的科室、医院、用户、工作站以及数据库时间
    /// </summary>
    public class HISDataObj
    {
        private DateTime dataBaseNow;
        private DateTime localNow;

        public HISDataObj(DateTime dataBaseNow)
        {
            this.dataBaseNow = dataBaseNow;
            this.localNow = DateTime.Now;
        }

        public string DeptId { get; set; }
        public string HospitalId { get; set; }
        public string UserSysId { get; set; }
        public int WorkStationId { get; set; }
        public string WardId { get; set; }

        /// <summary>
        /// 当前数据库时间 = 实例化时的数据库时间 + 本机经过的时间
        /// </summary>
        public DateTime DateTimeNow
        {
            // Example: a database time of 10:00:00 was given when the local clock read 09:58:00;
            // at local 09:58:30 this returns 10:00:30. Changing the local clock after construction
            // shifts the result by the same amount.
            get { return dataBaseNow.Add(DateTime.Now - localNow); }
        }
    }
}
