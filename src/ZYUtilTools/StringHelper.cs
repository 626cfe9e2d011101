/*
 * Holds two string helpers: an MD5 hex digest, and a list joiner for building SQL-style value
 * lists.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ZYUtilTools
{
    public static class StringHelper
    {
        /// <summary>
        /// MD5（大写十六进制），用于密码
        /// </summary>
        public static string GetMD5String(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // A null input hashes like ""; the UTF-8 bytes give 16 hash bytes, so the result
                // is always 32 uppercase hex characters.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? "")))
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 用分隔符连接，withQuote 为 true 时每项加单引号
        /// </summary>
        public static string GetStrJoinFromList(List<string> list, string separator, bool withQuote)
        {
            List<string> items = new List<string>();
            foreach (string item in list)
            {
                // Quoting doubles inner single quotes: [a, b'c] joined with "," gives 'a','b''c',
                // and an empty list gives "".
                items.Add(withQuote ? "'" + item.Replace("'", "''") + "'" : item);
            }
            return string.Join(separator, items.ToArray());
        }
    }
}
