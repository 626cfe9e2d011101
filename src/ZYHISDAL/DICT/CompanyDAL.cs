/*
 * Looks up work units by input code or name prefix, and adds new names to COMPANY, reusing the id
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
    /// 工作单位：COMPANY 表
    /// </summary>
    public interface ICompanyDAL
    {
        IList<Company> SelectCompanyListByPY(string inputCode);
        int InsertCompany(string name);
    }

    public class CompanyDAL : AbstractDAL, ICompanyDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取工作单位列表，输入码为空时取全部
        /// </summary>
        public IList<Company> SelectCompanyListByPY(string inputCode)
        {
            // The input is upper-cased before it is compared with INPUT_CODE, while the name
            // prefix is compared as given.
            DataSet ds = Query("SELECT COMPANYID, COMPANYNAME FROM COMPANY WHERE INPUT_CODE LIKE upper(:code) || '%' OR COMPANYNAME LIKE :code || '%' ORDER BY COMPANYID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Company>(row)).ToList();
        }

        /// <summary>
        /// 新增工作单位，输入码由名称生成；返回其ID，已有同名的返回原ID，名称为空返回0
        /// </summary>
        public int InsertCompany(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return 0;
            }
            // Only an exact COMPANYNAME match counts as an existing work unit.
            object id = GetSingle("SELECT COMPANYID FROM COMPANY WHERE COMPANYNAME = :name", P("name", name));
            if (id == null)
            {
                // A new id comes from SEQ_COMPANY. The stored input code is the first entry of the
                // codes generated from the name.
                id = NextVal("SEQ_COMPANY");
                ExecuteSql("INSERT INTO COMPANY (COMPANYID, COMPANYNAME, INPUT_CODE) VALUES (:id, :name, :code)",
                    P("id", id), P("name", name), P("code", TelbeTo.DICT.PYUtil.GetCodeByString(name)[0]));
            }
            // Either the existing id or the new one, converted to int.
            return Convert.ToInt32(id);
        }
    }
}
