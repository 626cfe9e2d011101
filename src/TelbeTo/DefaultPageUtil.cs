/*
 * Turns a $-separated list of key|value pairs into query-string text.
 */
using System;
using System.Linq;
using System.Text;

namespace TelbeTo
{
    public static class DefaultPageUtil
    {
        public static string getParamString(string paramstr) {
            if (string.IsNullOrEmpty(paramstr))
            {
                return "";
            }
             
            // Example: "a|1$b|2" gives "&a=1&b=2". Empty entries are dropped, an entry without '|'
            // throws IndexOutOfRangeException, and anything after a second '|' is ignored.
            string[] paramstrlist = paramstr.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder returnparamstr = new StringBuilder();
            foreach (string s in paramstrlist)
            {
                string[] keyvalues = s.Split('|');
                returnparamstr.Append("&");
                returnparamstr.Append(keyvalues[0]);
                returnparamstr.Append("=");
                returnparamstr.Append(keyvalues[1]);
            }

            return returnparamstr.ToString();
        }
         
    }
}
