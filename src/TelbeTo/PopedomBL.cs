/*
 * Provides permission-item (Popedom) data. Most methods get an IPopedomDAL bound to the inherited
 * transfer and return its result unchanged. A few methods add logic of their own.
 * InsertRoleSysPopedom replaces a role-system's permission set inside a Transfer it creates
 * itself. GetdhtmlxXML, GetFastdhtmlxXML and GetHMTLForFastMenu turn the permission lists from the
 * query methods into a toolbar XML document or an HTML string. The constructor used decides which
 * transfer the plain wrappers pass to GetDALInstance.
 */
using ZYHISDAL.COMM;
using System.Collections.Generic;
using System.Text;
using System;
using System.Xml;
using System.Data;

using ZYHISModel;

using ZYUtilTools;
namespace TelbeTo
{
    /// <summary>
    /// 权限设置业务逻辑层
    /// </summary>
    public class PopedomBL : AbstractBLL
    {
        /// <summary>
        /// The flag and the raw where clause are passed on unchanged, so the caller writes the
        /// condition text and the DAL applies it.
        /// </summary>
        public bool InvalidPopedom(bool Invalid, string where)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.InvalidPopedom(Invalid, where);
        }
        public bool InsertPopedom(ZYHISModel.Popedom model)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.InsertPopedom(model);
        }
        public bool UpdatePopedom(ZYHISModel.Popedom model)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.UpdatePopedom(model);
        }
        public decimal GetMaxPopDeomIdemId()
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.GetMaxPopDeomIdemId();
        }
        /// <summary>
        /// Built without an outside transfer, so the wrappers use whatever transfer the base class
        /// sets up.
        /// </summary>
        public PopedomBL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// Built with the caller's transfer, so DAL calls made here join that caller's unit of
        /// work, which the caller must then execute or roll back.
        /// </summary>
        public PopedomBL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 获取操作员权限
        /// </summary>
        /// <param name="roleid">角色标识</param>
        /// <param name="systemid">系统标识</param>
        /// <returns></returns>
        public IList<ZYHISModel.Popedom> GetPopedomBySystemUserIdSystemId(int roleid, string systemid)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectPopedom(roleid, systemid);
        }
        /// <summary>
        /// Takes the same arguments as GetPopedomBySystemUserIdSystemId but calls the DAL's
        /// SelectPopedomList instead of SelectPopedom.
        /// </summary>
        public IList<ZYHISModel.Popedom> GetPopedomList(int roleid, string systemid)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectPopedomList(roleid, systemid);
        }


        public DataSet SelectPopedomByParentId(decimal SystemId, decimal ParentId)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectPopedomByParentId(SystemId, ParentId);
        }
        /// <summary>
        /// Calls the SelectPopedom overload that takes only a system id and returns a DataSet. The
        /// role-and-system overload above returns a typed list instead.
        /// </summary>
        public DataSet GetPopedom(decimal SystemId)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectPopedom(SystemId);
        }

        /// <summary>
        /// 获取操作员快捷权限
        /// </summary>
        /// <param name="roleid">角色标识</param>
        /// <param name="systemid">系统标识</param>
        /// <returns></returns>
        public IList<ZYHISModel.Popedom> GetFastPopedomBySystemUserIdSystemId(int roleid, string systemid)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectFastPopedom(roleid, systemid);
        }



        /// <summary>
        /// 根据条件获取数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataTable SelectPopedomByWhere(string where)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);

            return dal.SelectPopedomByWhere(where);
        }
        /// <summary>
        /// 插入角色系统的权限
        /// </summary>
        /// <param name="PopedomItemId">权限项</param>
        /// <param name="RoleSysId">角色系统外键</param>
        /// <returns></returns>
        public bool InsertRoleSysPopedom(string PopedomItemId, decimal RoleSysId)
        {
            bool currentSuccess = false;
            //开启事务
            ZYUtilTools.Transfer currents = new Transfer();
            // Uses a new Transfer rather than the instance's transfer. The delete and every insert
            // therefore belong to one batch that this method executes or rolls back itself,
            // whichever constructor was used.
            IPopedomDAL currentDal = GetDALInstance<IPopedomDAL>(currents);

            //先删除角色数据
            currentSuccess = currentDal.DeleteRoleSysPopedom(RoleSysId);
            // If removing the existing rows fails, the batch is rolled back before any insert is
            // attempted.
            if (!currentSuccess)
            {
                currents.RollbackTran();
                return false;
            }


            // PopedomItemId is a comma-separated id list. For example, "3,,7," splits into "3",
            // "", "7", "", and only 3 and 7 are inserted, because empty pieces are skipped. Each
            // non-empty piece goes through decimal.Parse, which throws on text that is not a
            // number.
            string[] strPopedomItemId = PopedomItemId.Split(',');
            foreach (string s in strPopedomItemId)
            {
                if (s != "")
                {
                    currentSuccess = currentDal.InsertRoleSysPopedom(RoleSysId, decimal.Parse(s));
                    // The first failed insert rolls back the whole batch, including the delete,
                    // and returns false.
                    if (!currentSuccess)
                    {
                        currents.RollbackTran();
                        return false;
                    }
                }
            }
            // The outcome of ExecuteAll becomes the method's result. With an empty id list, only
            // the delete was called before this point.
            currentSuccess = currents.ExecuteAll();
            return currentSuccess;
        }

        /// <summary>
        /// 由权限直接生成工具栏XML
        /// </summary>
        /// <param name="roleid">角色标识</param>
        /// <param name="systemid">系统标识</param>
        /// <returns></returns>
        public XmlDocument GetdhtmlxXML(int roleid, string systemid)
        {

            // If the list is null, the document holds only an empty toolbar element.
            IList<ZYHISModel.Popedom> psam = GetPopedomBySystemUserIdSystemId( roleid, systemid);
            XmlDocument xmlDocd = XMLHelper.GetXMLObject();

            XmlElement xmlElData = xmlDocd.CreateElement("toolbar");
            if (psam != null)
            {

                foreach (Popedom p in psam)
                {
                    // A ParentId of 0 marks a top-level item, which is appended directly under the
                    // toolbar element.
                    if (p.ParentId == 0)
                    {
                        xmlElData.AppendChild(p.ToXMLNode(xmlDocd));
                    }
                    else
                    {
                        // A child is nested under the item already in the tree whose popedomid
                        // attribute equals its ParentId. The list must therefore place each parent
                        // before its children.
                        XmlElement ele = XMLHelper.GetElementByAttribute(xmlElData, "item", "popedomid", p.ParentId.ToString(), false);
                        ele.AppendChild(p.ToXMLNode(xmlDocd));
                    }
                }
            }

          
            // The toolbar element is attached to the document only after every item has been
            // added.
            xmlDocd.AppendChild(xmlElData);
            return xmlDocd;
        }



        /// <summary>
        /// Concatenates the toolbar HTML of each fast permission in list order, with no separator
        /// and no wrapping element.
        /// </summary>
        public string GetHMTLForFastMenu(int roleid, string systemid)
        {
            IList<ZYHISModel.Popedom> psam = GetFastPopedomBySystemUserIdSystemId(roleid, systemid);

            StringBuilder strSb = new StringBuilder();
            foreach (Popedom p in psam)
            {
                strSb.Append(p.ToToolBarHTML());
            }
            return strSb.ToString();
        }
        /// <summary>
        /// 由快捷权限直接生成工具栏XML
        /// </summary>
        /// <param name="roleid">角色标识</param>
        /// <param name="systemid">系统标识</param>
        /// <returns></returns>
        public XmlDocument GetFastdhtmlxXML(int roleid, string systemid)
        {

            // Unlike GetdhtmlxXML, every fast permission is appended flat under the toolbar
            // element, and ParentId is never checked.
            IList<ZYHISModel.Popedom> psam = GetFastPopedomBySystemUserIdSystemId( roleid, systemid);
            XmlDocument xmlDocd = XMLHelper.GetXMLObject();

            XmlElement xmlElData = xmlDocd.CreateElement("toolbar");
            if (psam != null)
            {
                foreach (Popedom p in psam)
                {
                    xmlElData.AppendChild(p.ToXMLNode(xmlDocd));
                }
            }

         
            xmlDocd.AppendChild(xmlElData);
            return xmlDocd;
        }

        /// <summary>
        /// 根据权限子系统判断某人是否有权限
        /// </summary>
        /// <param name="userSysId">系统用户标识</param>
        /// <param name="popedomIdArray">权限项</param>
        /// <returns>返回对应值 1具有 2不具备</returns>
        public decimal[] GettAuthorityByIds(string userSysId, decimal[] popedomIdArray)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityByIds(userSysId, popedomIdArray);
        }

        public decimal[] GetAuthorityToolBarMenu(string userSysId)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityToolBarMenu(userSysId);
        }
        public decimal[] GetNoAuthorityToolBarMenu(string userSysId)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectNoAuthorityToolBarMenu(userSysId);
        }

        /// <summary>
        /// 用类型判断是否具有权限.
        /// </summary>
        /// <param name="userSysId"></param>
        /// <param name="systemId"></param>
        /// <param name="isMenu">是否是菜单</param>
        /// <param name="isButton">是否是按钮</param>
        /// <returns>返回对应值 1具有 2不具备</returns>
        public decimal[] GetAuthorityWithCondtions(string userSysId, decimal systemId, bool isButton, bool isMenu)
        {
            // isButton comes before isMenu in the signature and is passed to the DAL in that
            // order, although the XML doc lists isMenu first.
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityWithCondtions(userSysId, systemId, isButton, isMenu);
        }
        /// <summary>
        /// This overload is chosen by the int parantValue argument and returns a DataSet instead of
        /// a decimal array.
        /// </summary>
        public DataSet GetAuthorityWithCondtions(string userSysId, decimal systemId, int parantValue)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityWithCondtions(userSysId, systemId, parantValue);
        }
        /// <summary>
        /// Takes no user or system argument, so the DAL alone decides which rows are returned.
        /// </summary>
        public DataSet GetPopdemsForNurseStationWithUrl()
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectPopdemsForNurseStationWithUrl();
        }

        public DataSet GetAuthorityWithCondtionsForDoc(string userSysId, decimal systemId, int menuType)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityWithCondtionsForDoc(userSysId, systemId, menuType);
        }

        public DataTable SelectAuthorityWithCondtionsForInDoc(string userSysId, decimal systemId, int menuType)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectAuthorityWithCondtionsForInDoc(userSysId, systemId, menuType);
        }
        public DataSet SelectPopedomDS(int roleid, string systemid)
        {
            IPopedomDAL dal = GetDALInstance<IPopedomDAL>(transfer);
            return dal.SelectPopedomDS(roleid, systemid);
        }
    }
}
