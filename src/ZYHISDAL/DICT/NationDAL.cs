/*
 * Returns NATION rows whose input code or name starts with the given text, one Nation per row in
 * NATIONID order, using AbstractDAL's Query and DataRowToModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 民族：NATION 表
    /// </summary>
    public interface INationDAL
    {
        IList<Nation> SelectNationListByPY(string inputCode);
    }

    public class NationDAL : AbstractDAL, INationDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取民族列表，输入码为空时取全部
        /// </summary>
        public IList<Nation> SelectNationListByPY(string inputCode)
        {
            // An empty input turns both patterns into just '%', so every row whose INPUT_CODE or
            // NATIONNAME is not null comes back.
            DataSet ds = Query("SELECT NATIONID, NATIONNAME FROM NATION WHERE INPUT_CODE LIKE upper(:code) || '%' OR NATIONNAME LIKE :code || '%' ORDER BY NATIONID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Nation>(row)).ToList();
        }
    }
}
