/*
 * Holds one uploaded article's metadata. The id and load time are nullable, and the title,
 * permission and department fields are strings.
 */
using System;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 上传的分析文章，表 ANNEX_WORD；附件在 ANNEX_WORD_OTHER
    /// </summary>
    public class ANNEX_WORD
    {
        public decimal? ID { get; set; }
        public string TITLE { get; set; }
        public string PERMISSON { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public DateTime? LOAD_TIME { get; set; }
        public string AAPPOINT_DEPT { get; set; }
    }
}
