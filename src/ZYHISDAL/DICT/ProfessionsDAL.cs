/*
 * Returns PROFESSIONS rows whose input code or name starts with the given text, one Professions
 * object per row, through AbstractDAL's Query and DataRowToModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 职业：PROFESSIONS 表
    /// </summary>
    public interface IProfessionsDAL
    {
        IList<Professions> SelectProfessionsListByPY(string inputCode);
    }

    public class ProfessionsDAL : AbstractDAL, IProfessionsDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取职业列表，输入码为空时取全部
        /// </summary>
        public IList<Professions> SelectProfessionsListByPY(string inputCode)
        {
            // The same parameter feeds both tests: upper-cased against INPUT_CODE and unchanged
            // against PROFESSIONNAME, so "Js" matches codes starting "JS" and names starting "Js".
            DataSet ds = Query("SELECT PROFESSIONID, PROFESSIONNAME FROM PROFESSIONS WHERE INPUT_CODE LIKE upper(:code) || '%' OR PROFESSIONNAME LIKE :code || '%' ORDER BY PROFESSIONID",
                P("code", inputCode));
            // Only the first table of the data set is read; no matching rows gives an empty list.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<Professions>(row)).ToList();
        }
    }
}
