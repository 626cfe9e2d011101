/*
 * Returns TOWN rows whose input code or name begins with the given text, one Town per row, through
 * AbstractDAL's Query and DataRowToModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 乡镇：TOWN 表
    /// </summary>
    public interface ITownDAL
    {
        IList<Town> SelectTownListByPY(string inputCode);
    }

    public class TownDAL : AbstractDAL, ITownDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取乡镇列表，输入码为空时取全部
        /// </summary>
        public IList<Town> SelectTownListByPY(string inputCode)
        {
            // The input is upper-cased only for the INPUT_CODE test; names are matched against it
            // as given, and rows come in TOWNID order.
            DataSet ds = Query("SELECT TOWNID, TOWNNAME FROM TOWN WHERE INPUT_CODE LIKE upper(:code) || '%' OR TOWNNAME LIKE :code || '%' ORDER BY TOWNID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Town>(row)).ToList();
        }
    }
}
