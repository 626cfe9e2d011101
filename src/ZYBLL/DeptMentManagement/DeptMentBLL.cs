using System.Data;
using System.Web;
using ZYDAL.DeptMentManagement;
using ZYHISDAL;

namespace ZYBLL.DeptMentManagement
{
    public class DeptMentBLL : TelbeTo.AbstractBLL
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hisDataObj"></param>
        public DeptMentBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="transfer"></param>
        /// <param name="hisDataObj"></param>
        public DeptMentBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// 通过部门的输入码获取部门
        /// </summary>
        /// <param name="dept_id"></param>
        public DataSet GetDeptListByInputCode(string dept_id)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetDeptListByInputCode(dept_id);
        }

        /// <summary>
        /// 通过发生科室获取事件类型
        /// </summary>
        /// <param name="dept_id"></param>
        /// <returns></returns>
        public DataSet GetEventTypeByInputCode(string dept_id)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetEventTypeByInputCode(dept_id);
        }

        /// <summary>
        /// 通过部门的输入码获取部门 strWhere=0；全部  strWhere=1为三甲
        /// </summary>
        /// <param name="dept_id"></param>
        public DataSet GetDeptListByInputCode(string dept_id, string strWhere)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetDeptListByInputCode(dept_id, strWhere);
        }
        /// <summary>
        /// 通过部门的输入码获取部门 strWhere=0；全部  strWhere=1为三甲
        /// 用于压疮查询的
        /// </summary>
        /// <param name="dept_id"></param>
        public DataSet GetDeptListByInputCodeByPressure(string dept_id, string strWhere)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetDeptListByInputCodeByPressure(dept_id, strWhere);
        }

        /// <summary>
        /// 通过输入的首字符匹配事件类型 strWhere 为0所有信息
        /// </summary>
        /// <param name="dept_id"></param>
        /// <returns></returns>
        public DataSet GetEventByLigerCom(string dept_id, string strWhere)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetEventByLigerCom(dept_id, strWhere);
        }
        /// <summary>
        /// 通过输入的首汉字查用户 所有待办
        /// </summary>
        /// <param name="InputCode"></param>
        public DataSet GetUserListByInputCode(string InputCode)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetUserListByInputCode(InputCode);
        }

        /// <summary>
        /// 通过输入的首汉字查用户 所有待办 strWhere 为0所有信息
        /// </summary>
        /// <param name="InputCode"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetUserListByInputCode(string InputCode, string strWhere)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetUserListByInputCode(InputCode, strWhere);
        }

        /// <summary>
        ///通过输入的首汉字查用户 strWhere 为0所有信息
        /// </summary>
        /// <param name="InputCode"></param>
        /// <returns></returns>
        public DataSet GetAllUserListByInputCode(string InputCode)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetAllUserListByInputCode(InputCode);
        }

        /// <summary>
        /// 通过输入的首汉字查三甲部门
        /// </summary>
        /// <param name="InputCode"></param>
        /// <returns></returns>
        public DataSet GetHeadDeptment(string InputCode)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetHeadDeptment(InputCode);
        }

        /// <summary>
        /// 获取不良反应类型字典表
        /// </summary>
        /// <param name="InputCode"></param>
        /// <returns></returns>
        public DataSet GetComplicatCode(string InputCode)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.GetComplicatCode(InputCode);
        }


        /// <summary>
        /// 查询科室类型
        /// </summary>
        /// <param name="deptId"></param>
        /// <returns></returns>
        public DataSet SearchDeptClassId(string deptId)
        {
            IDeptment dal = this.GetDALInstance<IDeptment>(this.transfer);
            return dal.SearchDeptClassId(deptId);
        }
    }
}
