/*
 * Looks up addresses by input code or name prefix, and adds new names to ADDRESS, reusing the id
 * of a row with the same name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 地址：ADDRESS 表
    /// </summary>
    public interface IAddressDAL
    {
        IList<Address> SelectAddressListByPY(string inputCode);
        int InsertAddress(string name);
    }

    public class AddressDAL : AbstractDAL, IAddressDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取地址列表，输入码为空时取全部
        /// </summary>
        public IList<Address> SelectAddressListByPY(string inputCode)
        {
            // The input is upper-cased before it is compared with INPUT_CODE, while the name
            // prefix is compared as given.
            DataSet ds = Query("SELECT ADDRESSID, ADDRESSNAME FROM ADDRESS WHERE INPUT_CODE LIKE upper(:code) || '%' OR ADDRESSNAME LIKE :code || '%' ORDER BY ADDRESSID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Address>(row)).ToList();
        }

        /// <summary>
        /// 新增地址，输入码由名称生成；返回其ID，已有同名的返回原ID，名称为空返回0
        /// </summary>
        public int InsertAddress(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return 0;
            }
            // Only an exact ADDRESSNAME match counts as an existing address.
            object id = GetSingle("SELECT ADDRESSID FROM ADDRESS WHERE ADDRESSNAME = :name", P("name", name));
            if (id == null)
            {
                // A new id comes from SEQ_ADDRESS. The stored input code is the first entry of the
                // codes generated from the name.
                id = NextVal("SEQ_ADDRESS");
                ExecuteSql("INSERT INTO ADDRESS (ADDRESSID, ADDRESSNAME, INPUT_CODE) VALUES (:id, :name, :code)",
                    P("id", id), P("name", name), P("code", TelbeTo.DICT.PYUtil.GetCodeByString(name)[0]));
            }
            // Either the existing id or the new one, converted to int.
            return Convert.ToInt32(id);
        }
    }
}
