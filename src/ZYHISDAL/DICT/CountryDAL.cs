/*
 * Finds COUNTRY rows for a typed prefix: SelectCountryListByPY runs one query through
 * AbstractDAL's Query and maps each returned row to a Country with DataRowToModel, keeping
 * COUNTRYID order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 国家：COUNTRY 表
    /// </summary>
    public interface ICountryDAL
    {
        IList<Country> SelectCountryListByPY(string inputCode);
    }

    public class CountryDAL : AbstractDAL, ICountryDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取国家列表，输入码为空时取全部
        /// </summary>
        public IList<Country> SelectCountryListByPY(string inputCode)
        {
            // The prefix is upper-cased for INPUT_CODE but used as typed for COUNTRYNAME, so "zg"
            // matches codes starting "ZG" or names starting "zg".
            DataSet ds = Query("SELECT COUNTRYID, COUNTRYNAME FROM COUNTRY WHERE INPUT_CODE LIKE upper(:code) || '%' OR COUNTRYNAME LIKE :code || '%' ORDER BY COUNTRYID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Country>(row)).ToList();
        }
    }
}
