/*
 * Looks up and adds NATIVEPLACE rows: the lookup filters by a code or name prefix, and
 * InsertNativePlace first searches for the exact name, adding a row with a sequence id and a
 * generated input code only when none is found.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 籍贯：NATIVEPLACE 表
    /// </summary>
    public interface INativePlaceDAL
    {
        IList<NativePlace> SelectNativePlaceListByPY(string inputCode);
        string InsertNativePlace(string name);
    }

    public class NativePlaceDAL : AbstractDAL, INativePlaceDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取籍贯列表，输入码为空时取全部
        /// </summary>
        public IList<NativePlace> SelectNativePlaceListByPY(string inputCode)
        {
            // INPUT_CODE is tested against the upper-cased prefix and NATIVEPLACENAME against the
            // prefix as given; results come in NATIVEPLACEID order.
            DataSet ds = Query("SELECT NATIVEPLACEID, NATIVEPLACENAME FROM NATIVEPLACE WHERE INPUT_CODE LIKE upper(:code) || '%' OR NATIVEPLACENAME LIKE :code || '%' ORDER BY NATIVEPLACEID",
                P("code", inputCode));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<NativePlace>(row)).ToList();
        }

        /// <summary>
        /// 新增籍贯，输入码由名称生成；返回其ID，已有同名的返回原ID，名称为空返回空串
        /// </summary>
        public string InsertNativePlace(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return "";
            }
            // A null result is taken to mean no row has this name; when one does, its id is
            // returned and nothing is inserted.
            object id = GetSingle("SELECT NATIVEPLACEID FROM NATIVEPLACE WHERE NATIVEPLACENAME = :name", P("name", name));
            if (id == null)
            {
                // The id is drawn from SEQ_NATIVEPLACE before the insert so the same value can be
                // written and then returned.
                id = NextVal("SEQ_NATIVEPLACE");
                // INPUT_CODE is the first element of the array PYUtil.GetCodeByString returns for
                // the name.
                ExecuteSql("INSERT INTO NATIVEPLACE (NATIVEPLACEID, NATIVEPLACENAME, INPUT_CODE) VALUES (:id, :name, :code)",
                    P("id", id), P("name", name), P("code", TelbeTo.DICT.PYUtil.GetCodeByString(name)[0]));
            }
            // Both paths return the id as text, whether it came from the lookup or from the
            // sequence.
            return id.ToString();
        }
    }
}
