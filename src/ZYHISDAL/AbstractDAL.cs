using System;
using System.Data;
using System.Data.Common;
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
        public ITransfer Transfer { get; set; }

        /// <summary>
        /// 参数，SQL中写作 :name
        /// </summary>
        protected static NpgsqlParameter P(string name, object value)
        {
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
                    Transfer.LastOperationSuccess = false;
                }
                throw;
            }
            finally
            {
                if (ownConnection)
                {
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
                    ds.Tables.Add(new DataTable());
                }
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataColumn column in dt.Columns)
                    {
                        column.ColumnName = column.ColumnName.ToUpper();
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
                if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value || !property.CanWrite)
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(model, Convert.ChangeType(row[column], type), null);
            }
            return model;
        }

        /// <summary>
        /// 下一个序列值
        /// </summary>
        protected decimal NextVal(string sequence)
        {
            return Convert.ToDecimal(GetSingle("SELECT nextval('" + sequence + "')"));
        }
    }
}
