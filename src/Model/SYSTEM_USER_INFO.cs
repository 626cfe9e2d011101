/*
 * Holds three settable values for the user. PERMISSION_ID is a nullable decimal, so an unset
 * permission reads null, not zero.
 */
namespace Model
{
    /// <summary>
    /// 登录用户信息，视图 SYSTEM_USER_INFO
    /// </summary>
    public class SYSTEM_USER_INFO
    {
        public string DEPT_CODE { get; set; }
        public string HOSPITAL_ID { get; set; }
        public decimal? PERMISSION_ID { get; set; }
    }
}
