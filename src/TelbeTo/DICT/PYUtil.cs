/*
 * Converts Chinese text to pinyin and wubi codes by asking a data-access object, obtained from
 * ZYHISDAL.ClassBuilder, for the lookups. GetCodeByString then turns the per-character dictionary
 * into two uppercase strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelbeTo.DICT
{
    /// <summary>
    /// 将汉字转换成对应的拼音方式
    /// </summary>
    public class PYUtil
    {
        /// <summary>
        /// 根据字符取得拼音对应
        /// </summary>
        /// <param name="characters"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetCodeByChar(string characters)
        {
            // Each call fetches the data-access implementation from the shared ClassBuilder
            // instance without a transfer argument, and returns its result unchanged.
            ZYHISDAL.DICT.IPYUtilDAL pyutilDAL = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IPYUtilDAL>();
            return pyutilDAL.GetCodeByChar(characters);
        }

        /// <summary>
        /// 根据字符串取得对应的拼音/五笔
        /// </summary>
        /// <param name="charcters"></param>
        /// <returns></returns>
        public static string[] GetSingleCodeByString(string charcters)
        {
            ZYHISDAL.DICT.IPYUtilDAL pyutilDAL = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IPYUtilDAL>();
            return pyutilDAL.GetSingleCodeByString(charcters);
        }
        /// <summary>
        /// 获取字符串对应的拼音/五笔
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetCodeByString(string str)
        {
            Dictionary<string, string> codedictionary = GetCodeByChar(str);
            StringBuilder strBuilder_1 = new StringBuilder();
            StringBuilder strBuilder_2 = new StringBuilder();
            // Keys are joined into element 0 and values into element 1, both uppercased, in the
            // dictionary's enumeration order. For keys "ab" and "c" with values "x" and "yz", the
            // result is {"ABC", "XYZ"}; an empty dictionary gives two empty strings.
            foreach (KeyValuePair<string, string> var in codedictionary)
            {
                string _py = var.Key.ToUpper();
                string _wb = var.Value.ToUpper();
                strBuilder_1.Append(_py);
                strBuilder_2.Append(_wb);
            }
            return new string[] { strBuilder_1.ToString(), strBuilder_2.ToString() };
        }
    }
}
