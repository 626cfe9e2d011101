/*
 * Holds the config name, the pad character '0' and the key names used to look up how long each
 * kind of generated code is padded.
 */
using ZYUtilTools;

namespace TelbeTo {
    /// <summary>
    /// 表单功能：初始化各种不同类型的填充Code的长度
    /// </summary>
    public static class CodeLength {
        public const string ConfigName = "CodeLength";

        public const char CodePadChar = '0';

        public const string InCode = "InCode";
        public const string ClinicalCode = "ClinicalCode";
        public const string PrePayCode = "PrePayCode";
        public const string InvoiceCode = "InvoiceCode";
        public const string PledgeCode = "PledgeCode";
    }
}
