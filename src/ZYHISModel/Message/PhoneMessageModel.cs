/*
 * Holds one PHONE_MESSAGE row waiting to be sent; every value-type field is nullable, so an unset
 * SendFlag stays null rather than 0, and Sourse keeps that spelling.
 */
using System;

namespace ZYHISModel.Message
{
    /// <summary>
    /// 待发送的手机短信，表 PHONE_MESSAGE（SEND_FLAG 0未发送）
    /// </summary>
    public class PhoneMessageModel
    {
        public string SendPhonenum { get; set; }
        public string MessageContent { get; set; }
        public decimal? SendFlag { get; set; }
        public DateTime? SendTime { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? ExpectTime { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        public string Sourse { get; set; }
    }
}
