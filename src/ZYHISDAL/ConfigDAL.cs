/*
 * Loads all rows of one configuration table, chosen by an enum value, either as name-to-text pairs
 * or as name-to-parsed-XML pairs. Both reads share one query, and TableName must be set before
 * either.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace ZYHISDAL
{
    /// <summary>
    /// 配置表 ZYXT.SYSCONFIG_&lt;名称&gt;
    /// </summary>
    public enum ConfigTableName
    {
        DRUG,
        IN,
        HSZ,
        MZYSZ,
        MZSK
    }

    public interface IConfigDAL
    {
        /// <summary>
        /// Write-only. Until it is set, the field holds the enum default, DRUG.
        /// </summary>
        ConfigTableName TableName { set; }

        /// <summary>
        /// 键值形式的配置：CONFIG_NAME → CONFIG_VALUE
        /// </summary>
        IDictionary<string, string> GetConfigContent();

        /// <summary>
        /// XML形式的配置：CONFIG_NAME → &lt;root&gt;...&lt;/root&gt;
        /// </summary>
        IDictionary<string, XmlDocument> SelectAllConfigs();
    }

    public class ConfigDAL : AbstractDAL, IConfigDAL
    {
        private ConfigTableName tableName;

        public ConfigTableName TableName
        {
            set { tableName = value; }
        }

        private DataTable SelectAll()
        {
            // The enum member name completes the table name; for example, HSZ reads
            // ZYXT.SYSCONFIG_HSZ.
            return Query("SELECT CONFIG_NAME, CONFIG_VALUE FROM ZYXT.SYSCONFIG_" + tableName + " ORDER BY CONFIG_NAME").Tables[0];
        }

        public IDictionary<string, string> GetConfigContent()
        {
            IDictionary<string, string> result = new Dictionary<string, string>();
            foreach (DataRow row in SelectAll().Rows)
            {
                // Because this assigns through the indexer, a repeated CONFIG_NAME keeps the value
                // of the last row read.
                result[row["CONFIG_NAME"].ToString()] = row["CONFIG_VALUE"].ToString();
            }
            return result;
        }

        public IDictionary<string, XmlDocument> SelectAllConfigs()
        {
            IDictionary<string, XmlDocument> result = new Dictionary<string, XmlDocument>();
            foreach (DataRow row in SelectAll().Rows)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced in a value are not
                // fetched.
                doc.XmlResolver = null;
                // A value that is not well-formed XML makes LoadXml throw, which fails the whole
                // call.
                doc.LoadXml(row["CONFIG_VALUE"].ToString());
                result[row["CONFIG_NAME"].ToString()] = doc;
            }
            return result;
        }
    }
}
