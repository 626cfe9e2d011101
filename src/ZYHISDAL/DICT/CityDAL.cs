/*
 * Lists cities whose INPUT_CODE starts with the upper-cased input or whose name starts with the
 * input as given, ordered by CITYID.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 城市：CITY 表
    /// </summary>
    public interface ICityDAL
    {
        IList<City> SelectCityListByPY(string inputCode);
    }

    public class CityDAL : AbstractDAL, ICityDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取城市列表，输入码为空时取全部
        /// </summary>
        public IList<City> SelectCityListByPY(string inputCode)
        {
            DataSet ds = Query("SELECT CITYID, CITYNAME FROM CITY WHERE INPUT_CODE LIKE upper(:code) || '%' OR CITYNAME LIKE :code || '%' ORDER BY CITYID",
                P("code", inputCode));
            // Each row becomes a City model, kept in query order.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<City>(row)).ToList();
        }
    }
}
