/*
 * Supplies the connection string and the cloud flag from the application config; the connection
 * string is read once and cached, and a value given to the setter takes its place.
 */
using System.Configuration;

namespace ZYHISDAL
{
    public static class PubConstant
    {
        private static string connectionString;

        /// <summary>
        /// Web.config 中名为 ZYAERS 的连接串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // While nothing is cached and there is no ZYAERS entry, the getter returns null
                // and checks again on the next call.
                if (connectionString == null && ConfigurationManager.ConnectionStrings["ZYAERS"] != null)
                {
                    connectionString = ConfigurationManager.ConnectionStrings["ZYAERS"].ConnectionString;
                }
                return connectionString;
            }
            set { connectionString = value; }
        }

        /// <summary>
        /// 云部署（多医院）时按医院过滤，appSettings 的 IsCloud
        /// </summary>
        public static bool IsCloud
        {
            // Read on every call; an absent setting gives false.
            get { return ConfigurationManager.AppSettings["IsCloud"] == "1"; }
        }
    }
}
