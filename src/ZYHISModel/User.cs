/*
 * Holds one person as string properties only; each starts null until set, and SystemUser inherits
 * all of them.
 */
namespace ZYHISModel
{
    /// <summary>
    /// 用户（人员）表 USERS
    /// </summary>
    public class User
    {
        public string UserId { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string INPUT_CODE { get; set; }
    }
}
