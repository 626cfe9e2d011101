/*
 * Reads and maintains permission items (POPEDOM) and their assignment to role-system pairs
 * (ROLE_SYS_POPEDOM). It also answers which items a role or a system user holds. Role-based reads
 * join POPEDOM through ROLE_SYS_POPEDOM to ROLE_SYSTEM, and user-based reads extend that join to
 * SYSTEM_USER by role and keep only valid items. Queries are built from the shared RoleSql,
 * UserSql and OrderSql fragments plus an appended condition, and ToList or ToIds turns the rows
 * into models or id arrays. Writes go through ExecuteSql and report success from its affected-row
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 权限：POPEDOM 权限项，ROLE_SYS_POPEDOM 角色系统分配的权限项
    /// </summary>
    public interface IPopedomDAL
    {
        /// <summary>
        /// 删除角色系统的全部权限（没有权限时也算成功）
        /// </summary>
        bool DeleteRoleSysPopedom(decimal roleSysId);
        bool InsertRoleSysPopedom(decimal roleSysId, decimal popedomId);
        bool InvalidPopedom(bool invalid, string where);
        bool InsertPopedom(Popedom model);
        bool UpdatePopedom(Popedom model);
        decimal GetMaxPopDeomIdemId();

        /// <summary>
        /// 角色在系统中有效的权限项，上级在前
        /// </summary>
        IList<Popedom> SelectPopedom(int roleId, string systemId);

        /// <summary>
        /// 角色在系统中的权限项（含失效的）
        /// </summary>
        IList<Popedom> SelectPopedomList(int roleId, string systemId);
        IList<Popedom> SelectFastPopedom(int roleId, string systemId);
        DataSet SelectPopedomDS(int roleId, string systemId);
        DataSet SelectPopedomByParentId(decimal systemId, decimal parentId);
        DataSet SelectPopedom(decimal systemId);
        DataTable SelectPopedomByWhere(string where);

        /// <summary>
        /// 每个权限项对应 1具有 2不具备
        /// </summary>
        decimal[] SelectAuthorityByIds(string userSysId, decimal[] popedomIdArray);

        /// <summary>
        /// 系统用户具有（不具有）的菜单权限项ID
        /// </summary>
        decimal[] SelectAuthorityToolBarMenu(string userSysId);
        decimal[] SelectNoAuthorityToolBarMenu(string userSysId);

        /// <summary>
        /// 系统用户在系统中具有的按钮和（或）菜单权限项ID
        /// </summary>
        decimal[] SelectAuthorityWithCondtions(string userSysId, decimal systemId, bool isButton, bool isMenu);
        DataSet SelectAuthorityWithCondtions(string userSysId, decimal systemId, int parantValue);

        /// <summary>
        /// 护理角色（ROLEGROUPID 1）分配的有网址的权限项
        /// </summary>
        DataSet SelectPopdemsForNurseStationWithUrl();
        DataSet SelectAuthorityWithCondtionsForDoc(string userSysId, decimal systemId, int menuType);
        DataTable SelectAuthorityWithCondtionsForInDoc(string userSysId, decimal systemId, int menuType);
    }

    public class PopedomDAL : AbstractDAL, IPopedomDAL
    {
        /// <summary>
        /// Items a role has in one system, including invalid ones. SYSID is cast to text because
        /// the system id arrives as a string, and the trailing space lets callers append "AND ..."
        /// directly.
        /// </summary>
        private const string RoleSql = "SELECT P.* FROM POPEDOM P JOIN ROLE_SYS_POPEDOM RP ON RP.POPEDOMID = P.POPEDOMID JOIN ROLE_SYSTEM RS ON RS.ROLESYSID = RP.ROLESYSID"
            + " WHERE RS.ROLEID = :roleId AND CAST(RS.SYSID AS varchar(20)) = :sysId ";
        /// <summary>
        /// Items a system user holds through its role. DISTINCT keeps one row per item when several
        /// role-system rows grant it, and P.INVALID = 0 drops invalid items from every query built
        /// on this fragment.
        /// </summary>
        private const string UserSql = "SELECT DISTINCT P.* FROM POPEDOM P JOIN ROLE_SYS_POPEDOM RP ON RP.POPEDOMID = P.POPEDOMID JOIN ROLE_SYSTEM RS ON RS.ROLESYSID = RP.ROLESYSID"
            + " JOIN SYSTEM_USER S ON S.ROLEID = RS.ROLEID WHERE S.USERSYSID = :userSysId AND P.INVALID = 0 ";
        /// <summary>
        /// Groups siblings under the same PARENTID, orders them by ORDERNO and breaks ties by
        /// POPEDOMID; the leading space lets it follow any condition.
        /// </summary>
        private const string OrderSql = " ORDER BY PARENTID, ORDERNO, POPEDOMID";

        /// <summary>
        /// Maps every row of the first result table to a Popedom in query order; an empty table
        /// gives an empty list.
        /// </summary>
        private static IList<Popedom> ToList(DataSet ds)
        {
            IList<Popedom> list = new List<Popedom>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(DataRowToModel<Popedom>(row));
            }
            return list;
        }

        /// <summary>
        /// Collects POPEDOMID from every row of the first table, so each query passed here must
        /// return that column.
        /// </summary>
        private static decimal[] ToIds(DataSet ds)
        {
            List<decimal> ids = new List<decimal>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ids.Add(Convert.ToDecimal(row["POPEDOMID"]));
            }
            return ids.ToArray();
        }

        public bool DeleteRoleSysPopedom(decimal roleSysId)
        {
            // Comparing with >= 0 instead of > 0 lets a pair that had no rows still count as
            // deleted.
            return ExecuteSql("DELETE FROM ROLE_SYS_POPEDOM WHERE ROLESYSID = :id", P("id", roleSysId)) >= 0;
        }

        public bool InsertRoleSysPopedom(decimal roleSysId, decimal popedomId)
        {
            // True only when a row was actually written.
            return ExecuteSql("INSERT INTO ROLE_SYS_POPEDOM (ROLESYSID, POPEDOMID) VALUES (:roleSysId, :popedomId)", P("roleSysId", roleSysId), P("popedomId", popedomId)) > 0;
        }

        public bool InvalidPopedom(bool invalid, string where)
        {
            // The flag is stored as 1 or 0. The caller's condition text follows WHERE unchanged,
            // so it must be a complete predicate on POPEDOM, and matching no rows still returns
            // true.
            return ExecuteSql("UPDATE POPEDOM SET INVALID = :invalid WHERE " + where, P("invalid", Convert.ToInt32(invalid))) >= 0;
        }

        public bool InsertPopedom(Popedom model)
        {
            // POPEDOMID is taken from the model, not generated here; GetMaxPopDeomIdemId reports
            // the current maximum. INVALID is not written by this insert.
            return ExecuteSql("INSERT INTO POPEDOM (POPEDOMID, SYSID, PARENTID, POPEDOMNAME, URL, IMG, ISFAST, POPEDOMTYPE, ORDERNO) VALUES (:id, :sysId, :parentId, :name, :url, :img, :isFast, :type, :orderNo)",
                P("id", model.PopedomId), P("sysId", model.SysId), P("parentId", model.ParentId), P("name", model.PopedomName), P("url", model.Url), P("img", model.Img),
                P("isFast", model.IsFast), P("type", model.PopedomType), P("orderNo", model.OrderNo)) > 0;
        }

        public bool UpdatePopedom(Popedom model)
        {
            // Every column except INVALID is overwritten from the model, so validity changes only
            // through InvalidPopedom. Returns false when no row has the given id.
            return ExecuteSql("UPDATE POPEDOM SET SYSID = :sysId, PARENTID = :parentId, POPEDOMNAME = :name, URL = :url, IMG = :img, ISFAST = :isFast, POPEDOMTYPE = :type, ORDERNO = :orderNo WHERE POPEDOMID = :id",
                P("id", model.PopedomId), P("sysId", model.SysId), P("parentId", model.ParentId), P("name", model.PopedomName), P("url", model.Url), P("img", model.Img),
                P("isFast", model.IsFast), P("type", model.PopedomType), P("orderNo", model.OrderNo)) > 0;
        }

        public decimal GetMaxPopDeomIdemId()
        {
            // coalesce makes an empty table report 0 instead of null.
            return Convert.ToDecimal(GetSingle("SELECT coalesce(max(POPEDOMID), 0) FROM POPEDOM"));
        }

        public IList<Popedom> SelectPopedom(int roleId, string systemId)
        {
            return ToList(SelectPopedomDS(roleId, systemId));
        }

        public IList<Popedom> SelectPopedomList(int roleId, string systemId)
        {
            return ToList(Query(RoleSql + OrderSql, P("roleId", roleId), P("sysId", systemId)));
        }

        public IList<Popedom> SelectFastPopedom(int roleId, string systemId)
        {
            // Adds valid-only and ISFAST = 1 to the role query.
            return ToList(Query(RoleSql + "AND P.INVALID = 0 AND P.ISFAST = 1" + OrderSql, P("roleId", roleId), P("sysId", systemId)));
        }

        public DataSet SelectPopedomDS(int roleId, string systemId)
        {
            return Query(RoleSql + "AND P.INVALID = 0" + OrderSql, P("roleId", roleId), P("sysId", systemId));
        }

        public DataSet SelectPopedomByParentId(decimal systemId, decimal parentId)
        {
            // Children of one parent within a system, regardless of role and including invalid
            // items.
            return Query("SELECT * FROM POPEDOM WHERE SYSID = :sysId AND PARENTID = :parentId" + OrderSql, P("sysId", systemId), P("parentId", parentId));
        }

        public DataSet SelectPopedom(decimal systemId)
        {
            return Query("SELECT * FROM POPEDOM WHERE SYSID = :sysId" + OrderSql, P("sysId", systemId));
        }

        public DataTable SelectPopedomByWhere(string where)
        {
            // OrderSql is appended after the caller's condition, so that condition must not carry
            // its own ORDER BY.
            return Query("SELECT * FROM POPEDOM WHERE " + where + OrderSql).Tables[0];
        }

        public decimal[] SelectAuthorityByIds(string userSysId, decimal[] popedomIdArray)
        {
            // Loads every valid item id the user holds across all systems, then marks each
            // requested id by position: 1 if held, otherwise 2. Example: held {5, 7} and request
            // [7, 9] gives [1, 2]. An empty request gives an empty array.
            List<decimal> owned = new List<decimal>(ToIds(Query(UserSql, P("userSysId", userSysId))));
            decimal[] result = new decimal[popedomIdArray.Length];
            for (int i = 0; i < popedomIdArray.Length; i++)
            {
                result[i] = owned.Contains(popedomIdArray[i]) ? 1 : 2;
            }
            return result;
        }

        public decimal[] SelectAuthorityToolBarMenu(string userSysId)
        {
            // POPEDOMTYPE 1 is the type that the isMenu flag of SelectAuthorityWithCondtions
            // selects.
            return ToIds(Query(UserSql + "AND P.POPEDOMTYPE = 1" + OrderSql, P("userSysId", userSysId)));
        }

        public decimal[] SelectNoAuthorityToolBarMenu(string userSysId)
        {
            // Returns all type-1 items whose id is not in the user's held set, with the user query
            // wrapped as derived table T. The outer query does not filter INVALID, so an invalid
            // item that the user's role grants is reported here as not held.
            return ToIds(Query("SELECT * FROM POPEDOM WHERE POPEDOMTYPE = 1 AND POPEDOMID NOT IN (SELECT POPEDOMID FROM (" + UserSql + ") T)" + OrderSql,
                P("userSysId", userSysId)));
        }

        public decimal[] SelectAuthorityWithCondtions(string userSysId, decimal systemId, bool isButton, bool isMenu)
        {
            // Flags are sent as 1 or 0: isButton admits POPEDOMTYPE 2 and isMenu admits type 1.
            // Both true returns both types, and both false returns an empty array.
            return ToIds(Query(UserSql + "AND P.SYSID = :sysId AND ((:isButton = 1 AND P.POPEDOMTYPE = 2) OR (:isMenu = 1 AND P.POPEDOMTYPE = 1))" + OrderSql,
                P("userSysId", userSysId), P("sysId", systemId), P("isButton", Convert.ToInt32(isButton)), P("isMenu", Convert.ToInt32(isMenu))));
        }

        public DataSet SelectAuthorityWithCondtions(string userSysId, decimal systemId, int parantValue)
        {
            // The user's valid items in one system whose PARENTID equals parantValue.
            return Query(UserSql + "AND P.SYSID = :sysId AND P.PARENTID = :parentId" + OrderSql, P("userSysId", userSysId), P("sysId", systemId), P("parentId", parantValue));
        }

        public DataSet SelectPopdemsForNurseStationWithUrl()
        {
            // Not tied to any user: returns every valid item with a non-null URL granted to any
            // role of group 1.
            return Query("SELECT DISTINCT P.* FROM POPEDOM P JOIN ROLE_SYS_POPEDOM RP ON RP.POPEDOMID = P.POPEDOMID JOIN ROLE_SYSTEM RS ON RS.ROLESYSID = RP.ROLESYSID"
                + " JOIN ROLE R ON R.ROLEID = RS.ROLEID WHERE R.ROLEGROUPID = 1 AND P.INVALID = 0 AND P.URL IS NOT NULL" + OrderSql);
        }

        public DataSet SelectAuthorityWithCondtionsForDoc(string userSysId, decimal systemId, int menuType)
        {
            // menuType is compared directly with POPEDOMTYPE.
            return Query(UserSql + "AND P.SYSID = :sysId AND P.POPEDOMTYPE = :menuType" + OrderSql, P("userSysId", userSysId), P("sysId", systemId), P("menuType", menuType));
        }

        public DataTable SelectAuthorityWithCondtionsForInDoc(string userSysId, decimal systemId, int menuType)
        {
            return SelectAuthorityWithCondtionsForDoc(userSysId, systemId, menuType).Tables[0];
        }
    }
}
