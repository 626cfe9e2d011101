/*
 * Turns DataTable rows into JSON text, either as a flat array of objects or as a tree nested by id
 * and parent-id columns, and also into the SELECT list used to insert rows. All of these go
 * through GetValueString, so every cell reaches the output as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZYUtilTools.JsonTools
{
    /// <summary>
    /// DataTable 转 JSON：[{"列名":"值",...}]
    /// </summary>
    public static class CCSSearch
    {
        public static string GetJsonByDataTable(DataTable dt)
        {
            JArray array = new JArray();
            // A null table gives "[]".
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    array.Add(GetRowObject(row));
                }
            }
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 发给质控平台（电子卡函）的卡片数据 JSON，格式同 GetJsonByDataTable：[{"列名":"值",...}]
        /// </summary>
        public static string GetJsonByDataTableDZK(DataTable dt)
        {
            return GetJsonByDataTable(dt);
        }

        /// <summary>
        /// 按 id / 父id 列生成树：每个节点的下级放在 children 中，找不到上级的行为根
        /// </summary>
        public static string GetMenuTreeJson(DataSet ds, string idColumn, string parentIdColumn)
        {
            JArray roots = new JArray();
            if (ds == null || ds.Tables.Count == 0)
            {
                return roots.ToString(Formatting.None);
            }
            // Only the first table is used.
            DataTable dt = ds.Tables[0];
            Dictionary<string, JObject> nodes = new Dictionary<string, JObject>();
            foreach (DataRow row in dt.Rows)
            {
                // The first pass registers every node by its id text, so a child row listed before
                // its parent still finds it in the second pass; a repeated id keeps the later
                // row's node.
                JObject node = GetRowObject(row);
                node["children"] = new JArray();
                nodes[GetValueString(row[idColumn])] = node;
            }
            foreach (DataRow row in dt.Rows)
            {
                JObject node = nodes[GetValueString(row[idColumn])];
                string parentId = GetValueString(row[parentIdColumn]);
                // Ids are compared as text, so 5 and "5" match and a null parent becomes "".
                // Example: id 5 with parent 5 becomes a root, and so does id 7 with parent 3 when
                // no row has id 3.
                if (parentId != GetValueString(row[idColumn]) && nodes.ContainsKey(parentId))
                {
                    ((JArray)nodes[parentId]["children"]).Add(node);
                }
                else
                {
                    roots.Add(node);
                }
            }
            return roots.ToString(Formatting.None);
        }

        private static JObject GetRowObject(DataRow row)
        {
            JObject obj = new JObject();
            foreach (DataColumn column in row.Table.Columns)
            {
                // Numbers and booleans also become JSON strings; for example, 12 is written as
                // "12".
                obj[column.ColumnName] = GetValueString(row[column]);
            }
            return obj;
        }

        /// <summary>
        /// 单元格的文本：空值为""，时间为 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string GetValueString(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            // The invariant culture keeps the decimal point as "." whatever the server culture is.
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 插入用的数据SQL：dt 每行一个 SELECT（取 columnsCsv 所列的列，值为文本常量），以 UNION ALL 相连，
        /// 供 INSERT INTO ... SELECT 使用；没有行时返回空串
        /// </summary>
        public static string GenerateInserSql(DataTable dt, string columnsCsv)
        {
            List<string> rows = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                List<string> values = new List<string>();
                foreach (string column in columnsCsv.Split(','))
                {
                    // Column names are trimmed but not quoted, and a name the table lacks makes
                    // the DataRow indexer throw.
                    object value = row[column.Trim()];
                    // Example: columns "A, B" with A = it's and B = DBNull give SELECT 'it''s' AS
                    // A, NULL AS B; dates go in as 'yyyy-MM-dd HH:mm:ss' text.
                    values.Add((value == DBNull.Value ? "NULL" : "'" + GetValueString(value).Replace("'", "''") + "'") + " AS " + column.Trim());
                }
                rows.Add("SELECT " + string.Join(", ", values));
            }
            return string.Join(" UNION ALL ", rows);
        }
    }
}
