/*
 * Builds two short codes for a string from DICT_PYWB: one query fetches the rows for every
 * character found in the string, then a loop walks the string in order and appends each
 * character's PY_CODE and WB_CODE. GetCodeByChar wraps the same pair as a one-entry dictionary.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ZYHISDAL.DICT
{
    /// <summary>
    /// 汉字拼音/五笔码：DICT_PYWB 表（一字一行）
    /// </summary>
    public interface IPYUtilDAL
    {
        Dictionary<string, string> GetCodeByChar(string characters);
        string[] GetSingleCodeByString(string charcters);
    }

    public class PYUtilDAL : AbstractDAL, IPYUtilDAL
    {
        /// <summary>
        /// 字符串的拼音码与五笔码（一个键值对）
        /// </summary>
        public Dictionary<string, string> GetCodeByChar(string characters)
        {
            string[] codes = GetSingleCodeByString(characters);
            // The PY code becomes the key and the WB code the value.
            return new Dictionary<string, string> { { codes[0], codes[1] } };
        }

        /// <summary>
        /// 字符串的拼音/五笔简码：汉字取码表中的码，字母数字原样大写，其他字符略去
        /// </summary>
        public string[] GetSingleCodeByString(string charcters)
        {
            // Rows are keyed by HANZI, so the table must hold one row per character, because
            // ToDictionary throws on a repeated key.
            Dictionary<string, DataRow> codes = Query("SELECT HANZI, PY_CODE, WB_CODE FROM DICT_PYWB WHERE instr(:str, HANZI) > 0", P("str", charcters))
                .Tables[0].Rows.Cast<DataRow>().ToDictionary(row => row["HANZI"].ToString());
            StringBuilder py = new StringBuilder();
            StringBuilder wb = new StringBuilder();
            foreach (char c in charcters)
            {
                DataRow row;
                // For "a-1" with no matching table rows, '-' is dropped and both codes come out as
                // "A1"; an empty string adds nothing, so both codes are empty.
                if (codes.TryGetValue(c.ToString(), out row))
                {
                    py.Append(row["PY_CODE"]);
                    wb.Append(row["WB_CODE"]);
                }
                else if (char.IsLetterOrDigit(c) && c < 128)
                {
                    py.Append(char.ToUpper(c));
                    wb.Append(char.ToUpper(c));
                }
            }
            return new string[] { py.ToString(), wb.ToString() };
        }
    }
}
