/*
 * Business layer behind the menu, message, version and adverse-event-type requests. Every method
 * gets an ILeftMenuFace through GetDALInstance with the inherited transfer and returns the data
 * layer's result unchanged. No method here adds checks or transformation, so null handling and
 * query rules are left to the data layer. The two-argument constructor lets a caller share a
 * transfer; BLeftMenu uses the one-argument form.
 */
using System.Data;
using ZYUtilTools;
using TelbeTo;
using ZYDAL.LeftMenu;

namespace ZYBLL.LoginMenu
{
    public class LoginMenuBLL : AbstractBLL
    {
        public LoginMenuBLL(HISDataObj hisDataObj) : base(hisDataObj)
        {

        }
        public LoginMenuBLL(ITransfer transfer,HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {

        }
        /// <summary>
        /// With ParenMenuId, the query is limited to entries under that parent. BLeftMenu passes
        /// 1001 by default and 1005000 for help.
        /// </summary>
        public DataSet GetLeftMenuList(string permision, string userSysId, string ParenMenuId)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetLeftMenuList(permision, userSysId, ParenMenuId);
        }
        /// <summary>
        /// Without a parent id the data layer is asked for the full menu list. BLeftMenu uses this
        /// list to find each group's children.
        /// </summary>
        public DataSet GetLeftMenuList(string permision, string userSysId)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetLeftMenuList(permision, userSysId);
        }
        public DataSet GetTopMenuList(string permision, string userSysId)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetTopMenuList(permision, userSysId);
        }
        public DataSet GetAdverseEventType()
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetAdverseEventType();
        }
        public DataSet GetVersionNummber()
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetVersionNummber();
        }
        public string JudgeSQLHasThisValue(string PromptMessage)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            // The data layer's string is returned as is, and BLeftMenu sends it back as result.
            return idal.JudgeSQLHasThisValue(PromptMessage);
        }
        public bool UpdateSQLHasThisValue(string PromptMessage)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.UpdateSQLHasThisValue(PromptMessage);
        }
        public DataSet GetMenuTreeList(string userSysId)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetMenuTreeList(userSysId);
        }
        public DataSet getSelectObject(string strSqlT)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            // strSqlT is passed straight to the data layer.
            return idal.getSelectObject(strSqlT);
        }
        public bool UpdateMenuList(string MenuListNode)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.UpdateMenuList(MenuListNode);
        }
        public DataSet GetCardNameToChoose()
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.GetCardNameToChoose();
        }
        /// <summary>
        /// 加载父节点菜单列表
        /// </summary>
        /// <returns></returns>
        public DataSet LoadingParentMenuList()
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            // BLeftMenu passes this set as both the group source and the child source of its menu
            // tree.
            return idal.LoadingParentMenuList();
        }
        /// <summary>
        /// 加载子节点菜单列表
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <returns></returns>
        public DataSet LoadingChildMenuList(string LoginDeptId)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            return idal.LoadingChildMenuList(LoginDeptId);
        }
        /// <summary>
        /// 更新读消息
        /// </summary>
        /// <param name="messageNo"></param>
        /// <returns></returns>
        public bool UpdateReadMessage(string messageNo)
        {
            ILeftMenuFace idal = this.GetDALInstance<ILeftMenuFace>(transfer);
            // BLeftMenu.ReadMessage replies ok when this returns true and notok otherwise.
            return idal.UpdateReadMessage(messageNo);
        }

    }
}
