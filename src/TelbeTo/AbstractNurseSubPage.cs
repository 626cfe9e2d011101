/*
 * Page base for ward pages: it reads the wardId query value during init and keeps one data-service
 * object per page. On every request for that object it resets the department, hospital, user,
 * workstation and ward ids on it.
 */
using System;

using System.Web;

using ZYHISDAL;
using ZYUtilTools;

namespace TelbeTo
{
    public class AbstractNurseSubPage : AbstractSubPage
    {
        public string WardId = "";

        //2015/1/29 每次实例化都重新赋值data时报错退出
        private HISDataObj _hisDataObj = null;

        public AbstractNurseSubPage()
            : base()
        {

        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            WardId = Request.QueryString["wardId"];
            if (string.IsNullOrEmpty(WardId))
            {
                WardId = "";
            }

            GetHisDataObj();
        }

        /// <summary>
        /// Every call overwrites the ids, so values changed after init reach the object. A null or
        /// empty wardId was already turned into an empty string in OnInit.
        /// </summary>
        public override HISDataObj GetHisDataObj()
        {

            if (_hisDataObj == null)
            {
                _hisDataObj = new HISDataObj(DataBaseInfo.GetDataBaseNow());
            }
            _hisDataObj.DeptId = DeptartmentId;
            _hisDataObj.HospitalId = HospitalId;
            _hisDataObj.UserSysId = UserSysId;
            _hisDataObj.WorkStationId = GetWorkStationId();
            _hisDataObj.WardId = WardId;


            return _hisDataObj;
        }
    }

}
