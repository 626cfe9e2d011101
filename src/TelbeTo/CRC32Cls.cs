/*
 * Computes the standard reflected CRC-32 of a string's ASCII bytes using a 256-entry lookup table
 * and returns it as an unsigned number. GetCRC32Str rebuilds the table on every call and strips
 * CJK characters before encoding.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
//CRC32循环冗余效验码
namespace TelbeTo
{
    class CRC32Cls
    {
        protected ulong[] Crc32Table;//CRC32循环冗余效验码,处理后字符串
        /// <summary>
        /// 1.生成循环冗余效验码
        /// </summary>
        public void GetCRC32Table()
        {
            Crc32Table = new ulong[256];
            ulong Crc;
            for (int i = 0; i < 256; i++)
            {
                // Each table entry is its byte value shifted through eight steps with the
                // reflected polynomial 0xEDB88320.
                Crc = (ulong)i;
                for (int j = 8; j > 0; j--)
                {
                    if ((Crc & 1) == 1)
                        Crc = (Crc >> 1) ^ 0xEDB88320;
                    else
                        Crc >>= 1;
                }
                Crc32Table[i] = Crc;
            }
        }

       /// <summary>
       /// 2.处理字符串
       /// </summary>
       /// <param name="sInputString"></param>
       /// <returns></returns>
        public ulong GetCRC32Str(string sInputString)
        {
            Regex reg = new Regex("[\\u4e00-\\u9fa5]");
            // Characters U+4E00 to U+9FA5 are removed, and any other non-ASCII character becomes
            // '?' in the ASCII encoding.
            sInputString= reg.Replace(sInputString,"");//去掉中文字符
            //1.生成循环冗余效验码
            GetCRC32Table();

            //2.处理字符串
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(sInputString);
            ulong dwCrc32 = 0xFFFFFFFF;
            int len = buffer.Length;
            for (int i = 0; i < len; i++)
            {
                dwCrc32 = ((dwCrc32) >> 8) ^ Crc32Table[(dwCrc32 & 0xFF) ^ buffer[i]]; 
            }
            // Starts from all ones and inverts at the end, so an empty string gives 0 and
            // "123456789" gives 3421780262 (0xCBF43926).
            return dwCrc32 ^ 0xFFFFFFFF;
        }
    }
}
