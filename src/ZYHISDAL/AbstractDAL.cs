/*
 * Base for the data-access classes, giving them parameterized PostgreSQL commands through Npgsql.
 * Every helper goes through Run, which builds a command on either a fresh connection or the
 * connection and transaction held by Transfer. With a Transfer, the connection is opened and a
 * transaction begun on first use and then left open. A fresh connection is closed after each call.
 * On top of this sit reflection-based row-to-model mapping, model-driven INSERT and UPDATE, and
 * helpers for card lists, cancelling, state changes and sequences.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using System.Web;
using Npgsql;
using ZYUtilTools;

namespace ZYHISDAL
{
    /// <summary>
    /// 所有DAL的基类：有事务传递对象时使用它的连接和事务，否则每次调用单独打开连接
    /// </summary>
    public abstract class AbstractDAL : IDAL
    {
        public HISDataObj HisDataObj { get; set; }
        /// <summary>
        /// When set, all calls of this instance share the one connection and transaction kept in
        /// it; when null, each call uses its own connection.
        /// </summary>
        public ITransfer Transfer { get; set; }

        /// <summary>
        /// 本次请求中打开了连接的事务传递对象：请求结束时（Global.asax）回滚未提交的，释放连接
        /// </summary>
        public static List<ITransfer> OpenTransfers
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    // Outside a web request a new list is returned each time, so a Transfer added
                    // to it is not kept.
                    return new List<ITransfer>();
                }
                List<ITransfer> transfers = context.Items["ZYAERS.Transfers"] as List<ITransfer>;
                if (transfers == null)
                {
                    transfers = new List<ITransfer>();
                    // The list is stored in the request's Items, so it lives only for that
                    // request.
                    context.Items["ZYAERS.Transfers"] = transfers;
                }
                return transfers;
            }
        }

        /// <summary>
        /// 参数，SQL中写作 :name
        /// </summary>
        protected static NpgsqlParameter P(string name, object value)
        {
            // A null value is sent as DBNull, so the parameter still exists and SQL sees NULL.
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        private NpgsqlCommand CreateCommand(string sql, NpgsqlParameter[] parameters, out bool ownConnection)
        {
            NpgsqlConnection conn;
            NpgsqlTransaction tran = null;
            if (Transfer != null)
            {
                if (Transfer.Connection == null)
                {
                    conn = new NpgsqlConnection(PubConstant.ConnectionString);
                    conn.Open();
                    Transfer.Connection = conn;
                    Transfer.Transaction = conn.BeginTransaction();
                    // Registration happens only when the connection is opened. Later calls with
                    // the same Transfer skip this branch and reuse the stored connection and
                    // transaction, and nothing here commits.
                    OpenTransfers.Add(Transfer);
                }
                conn = (NpgsqlConnection)Transfer.Connection;
                tran = (NpgsqlTransaction)Transfer.Transaction;
                ownConnection = false;
            }
            else
            {
                conn = new NpgsqlConnection(PubConstant.ConnectionString);
                conn.Open();
                ownConnection = true;
            }
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran);
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        private T Run<T>(string sql, NpgsqlParameter[] parameters, Func<NpgsqlCommand, T> action)
        {
            bool ownConnection;
            NpgsqlCommand cmd = CreateCommand(sql, parameters, out ownConnection);
            try
            {
                return action(cmd);
            }
            catch (Exception)
            {
                if (Transfer != null)
                {
                    // Marks the shared transaction as failed before rethrowing; no rollback
                    // happens here.
                    Transfer.LastOperationSuccess = false;
                }
                throw;
            }
            finally
            {
                if (ownConnection)
                {
                    // Shared connections stay open for later calls in the same transaction.
                    cmd.Connection.Close();
                }
                cmd.Dispose();
            }
        }

        protected DataSet Query(string sql, params NpgsqlParameter[] parameters)
        {
            return Run(sql, parameters, cmd =>
            {
                DataSet ds = new DataSet();
                new NpgsqlDataAdapter(cmd).Fill(ds);
                if (ds.Tables.Count == 0)
                {
                    // Guarantees that Tables[0] exists, which GetModel and callers reading
                    // Tables[0] rely on.
                    ds.Tables.Add(new DataTable());
                }
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataColumn column in dt.Columns)
                    {
                        //Mono 中列名只改大小写时 DataSet.Merge 认不出同名的列，先改为别的名称
                        string name = column.ColumnName.ToUpper();
                        if (name != column.ColumnName)
                        {
                            // e.g. "sysid" becomes "_SYSID" and then "SYSID".
                            column.ColumnName = "_" + name;
                            column.ColumnName = name;
                        }
                    }
                }
                return ds;
            });
        }

        protected int ExecuteSql(string sql, params NpgsqlParameter[] parameters)
        {
            return Run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        protected object GetSingle(string sql, params NpgsqlParameter[] parameters)
        {
            return Run(sql, parameters, cmd =>
            {
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there are no rows and DBNull for a NULL value, and
                // both reach the caller as null.
                return obj == DBNull.Value ? null : obj;
            });
        }

        /// <summary>
        /// 第一行转为模型，按属性名取同名列；没有数据时返回null
        /// </summary>
        protected T GetModel<T>(DataSet ds) where T : new()
        {
            if (ds.Tables[0].Rows.Count == 0)
            {
                // This is null for a class model.
                return default(T);
            }
            return DataRowToModel<T>(ds.Tables[0].Rows[0]);
        }

        protected static T DataRowToModel<T>(DataRow row) where T : new()
        {
            T model = new T();
            foreach (System.Reflection.PropertyInfo property in typeof(T).GetProperties())
            {
                string column = property.Name.ToUpper();
                // Columns are looked up by the upper-cased property name, so SysId reads SYSID.
                // Missing columns, NULL cells and read-only properties leave the property at its
                // default.
                if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value || !property.CanWrite)
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Converts to the underlying type of a nullable property, e.g. a numeric column
                // read into an int? property as an int.
                property.SetValue(model, Convert.ChangeType(row[column], type), null);
            }
            return model;
        }

        protected static IList<T> DataTableToList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(DataRowToModel<T>(row));
            }
            return list;
        }

        /// <summary>
        /// 模型中对应列的属性：字符串、数值、日期（集合等子数据不在表中）
        /// </summary>
        private static IEnumerable<PropertyInfo> ColumnProperties(object model)
        {
            foreach (PropertyInfo property in model.GetType().GetProperties())
            {
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Nullable forms of these types are included; collections and other classes are
                // not treated as columns.
                if (property.CanRead && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)))
                {
                    yield return property;
                }
            }
        }

        /// <summary>
        /// 插入一行：模型中有值的属性写入同名列
        /// </summary>
        protected int Insert(string table, object model)
        {
            List<string> columns = new List<string>();
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            foreach (PropertyInfo property in ColumnProperties(model))
            {
                object value = property.GetValue(model, null);
                // Null properties are left out, so their columns take the database default.
                if (value != null)
                {
                    columns.Add(property.Name);
                    parameters.Add(P(property.Name, value));
                }
            }
            // Column and parameter names are the property names, e.g. ID and NAME give (ID, NAME)
            // VALUES (:ID, :NAME). Returns the number of rows affected.
            return ExecuteSql("INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (:" + string.Join(", :", columns) + ")", parameters.ToArray());
        }

        /// <summary>
        /// 按 key 列更新一行：模型中有值的属性写入同名列，没有值的列保持不变
        /// </summary>
        protected int Update(string table, object model, string key)
        {
            List<string> sets = new List<string>();
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            foreach (PropertyInfo property in ColumnProperties(model))
            {
                object value = property.GetValue(model, null);
                if (value != null)
                {
                    // The key is excluded from SET but is still bound for the WHERE, so the key
                    // property must hold a value.
                    if (property.Name != key)
                    {
                        sets.Add(property.Name + " = :" + property.Name);
                    }
                    parameters.Add(P(property.Name, value));
                }
            }
            return ExecuteSql("UPDATE " + table + " SET " + string.Join(", ", sets) + " WHERE " + key + " = :" + key, parameters.ToArray());
        }

        /// <summary>
        /// 一个卡号或 'a','b' 形式的多个卡号拆成各卡号
        /// </summary>
        protected static string[] CardNoList(string cardNos)
        {
            string[] values = (cardNos ?? "").Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                // e.g. "'a', 'b''c'" gives {"a", "b'c"}, while null gives a single empty string.
                values[i] = values[i].Trim().Trim('\'').Replace("''", "'");
            }
            return values;
        }

        /// <summary>
        /// 作废报告卡（CANCEL_DATA 置为1）：cardNos 为一个卡号或 'a','b' 形式的多个卡号
        /// </summary>
        protected bool CancelCards(string table, string keyColumn, string cardNos)
        {
            return CancelCards(table, keyColumn, cardNos, "CANCEL_DATA");
        }

        /// <summary>
        /// 同上，作废标志为 flagColumn 列（有的卡片写作 CANCLE_DATA）
        /// </summary>
        protected bool CancelCards(string table, string keyColumn, string cardNos, string flagColumn)
        {
            // Returns true when at least one card was flagged.
            return ExecuteSql("UPDATE " + table + " SET " + flagColumn + " = 1 WHERE " + keyColumn + " = ANY(:cardNos)", P("cardNos", CardNoList(cardNos))) > 0;
        }

        /// <summary>
        /// 修改报告卡状态：oldState 为 null 或 0（页面直接改状态时传0）时不看原状态，否则只改原状态为 oldState 的卡片；
        /// sets 为同时修改的其他列（如 ", LAST_UPDATE_BY = :updateBy"）；有卡片被修改时返回true
        /// </summary>
        protected bool SetCardState(string table, string keyColumn, string stateColumn, string cardNo, decimal? oldState, decimal newState, string sets, params NpgsqlParameter[] parameters)
        {
            // sets is spliced right after :newState, so it must start with a comma. Its parameters
            // come in through parameters.
            string sql = "UPDATE " + table + " SET " + stateColumn + " = :newState" + sets + " WHERE " + keyColumn + " = :cardNo";
            List<NpgsqlParameter> all = new List<NpgsqlParameter>(parameters) { P("newState", newState), P("cardNo", cardNo) };
            if (oldState != null && oldState != 0)
            {
                // e.g. oldState 3 makes the update apply only while the card is still in state 3,
                // so a card that has already moved returns false.
                sql += " AND " + stateColumn + " = :oldState";
                all.Add(P("oldState", oldState));
            }
            return ExecuteSql(sql, all.ToArray()) > 0;
        }

        /// <summary>
        /// 下一个序列值
        /// </summary>
        protected decimal NextVal(string sequence)
        {
            // The sequence name is put into the SQL text rather than bound as a parameter.
            return Convert.ToDecimal(GetSingle("SELECT nextval('" + sequence + "')"));
        }
    }
}
