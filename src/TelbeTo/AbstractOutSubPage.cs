/*
 * Page base that keeps its own data-service object, created on first use and reused for the page's
 * lifetime. Department, hospital, user and workstation ids are reapplied on each call, and unlike
 * the ward variant it sets no ward id.
 */
using System;

using System.Web;

using ZYHISDAL;
using ZYUtilTools;

namespace TelbeTo
{
    public class AbstractOutSubPage : AbstractSubPage
    {
        //2015/1/29 每次实例化都重新赋值data时报错退出
        private HISDataObj _hisDataObj = null;

        public AbstractOutSubPage()
        {

        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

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

            return _hisDataObj;
        }
    }
}
