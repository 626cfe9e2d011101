/*
 * Holds the four caller-supplied values of a settings log row; AddLog takes LOG_ID and LOG_TIME
 * from the database.
 */
namespace ZYHISModel.Event
{
    /// <summary>
    /// 系统参数修改日志
    /// </summary>
    public class SysSettingsLog
    {
        public string SETTING_NAME { get; set; }
        public string OLD_VALUE { get; set; }
        public string NEW_VALUE { get; set; }
        public string USER_SYS_ID { get; set; }
    }
}
