/*
 * Returns PROVINCES rows whose input code or name begins with the given text, each mapped to a
 * Provinces object by DataRowToModel after AbstractDAL's Query.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 省份：PROVINCES 表
    /// </summary>
    public interface IProvinceDAL
    {
        IList<Provinces> SelectProvincesListByPY(string inputCode);
    }

    public class ProvinceDAL : AbstractDAL, IProvinceDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取省份列表，输入码为空时取全部
        /// </summary>
        public IList<Provinces> SelectProvincesListByPY(string inputCode)
        {
            // Sorting by PROVINCEID keeps the list order fixed; an empty input matches every row
            // with a non-null code or name.
            DataSet ds = Query("SELECT PROVINCEID, PROVINCENAME FROM PROVINCES WHERE INPUT_CODE LIKE upper(:code) || '%' OR PROVINCENAME LIKE :code || '%' ORDER BY PROVINCEID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Provinces>(row)).ToList();
        }
    }
}
