/*
 * Carries one outgoing message as a flat property bag with no behavior. Level, admin flag, read
 * flag and cancel value are nullable decimals, so an unset one reads null rather than zero.
 */
using System;

namespace ZYModel.Message
{
    /// <summary>
    /// 发给院感系统（ZYHIMS）的消息，表 ZYHIMS_MESSAGE，由院感系统读取
    /// </summary>
    public class ZyhimsMessageModel
    {
        public string MESSAGE_TILE { get; set; }
        public string MESSAGE_INFO { get; set; }
        public string MESSAGE_FROM { get; set; }
        public decimal? MESSAGE_LEVEL { get; set; }
        /// <summary>
        /// 临床科室是否显示
        /// </summary>
        public string CLINICAL_DEPT_SHOW { get; set; }
        /// <summary>
        /// Clinical-side visibility is a string while ADMIN_SHOW is a decimal?, so code that sets
        /// both flags writes two different types.
        /// </summary>
        public string CLINICAL_DEPT_USER { get; set; }
        public string CLINICAL_DEPT_NAME { get; set; }
        /// <summary>
        /// 管理员是否显示
        /// </summary>
        public decimal? ADMIN_SHOW { get; set; }
        public string INFECTION_DEPT_USER { get; set; }
        public decimal? IS_READ { get; set; }
        public decimal? CANCEL_DATA { get; set; }
        /// <summary>
        /// 来源科室
        /// </summary>
        public string MESSAGE_CONTENT_ID_VARCHAR { get; set; }
    }
}
