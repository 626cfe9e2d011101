/*
 * Lists charge classes matching an input code or name prefix, optionally only those usable for
 * outpatients.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYHISModel.DICT;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 费别：CHARGECLASSFULL 表，OUT_FLAG=1 为门诊可用
    /// </summary>
    public interface IChargeClassDAL
    {
        IList<ChargeClassFull> SelectChargeClassListByPY(string inputCode, bool isOut);
    }

    public class ChargeClassDAL : AbstractDAL, IChargeClassDAL
    {
        /// <summary>
        /// 按输入码（或名称开头）取费别列表，输入码为空时取全部；isOut 为真时只取门诊可用的
        /// </summary>
        public IList<ChargeClassFull> SelectChargeClassListByPY(string inputCode, bool isOut)
        {
            // The parentheses keep the two name tests together, so the outpatient condition
            // applies to both. isOut is sent as 1 or 0, and 0 switches that condition off.
            DataSet ds = Query("SELECT CHARGECLASSID, CHARGECLASSNAME FROM CHARGECLASSFULL WHERE (INPUT_CODE LIKE upper(:code) || '%' OR CHARGECLASSNAME LIKE :code || '%') AND (:isOut = 0 OR OUT_FLAG = 1) ORDER BY CHARGECLASSID",
                P("code", inputCode), P("isOut", isOut ? 1 : 0));
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => DataRowToModel<ChargeClassFull>(row)).ToList();
        }
    }
}
