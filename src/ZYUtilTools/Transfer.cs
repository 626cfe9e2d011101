/*
 * Holds one connection and transaction that several data calls share, and finishes them in one
 * step: ExecuteAll commits when every call reported success and otherwise rolls back, and either
 * way it closes and forgets the connection.
 */
using System;
using System.Data;

namespace ZYUtilTools
{
    /// <summary>
    /// 事务传递对象：同一个对象上的所有DAL调用共用一个连接和事务
    /// </summary>
    public interface ITransfer
    {
        IDbConnection Connection { get; set; }
        IDbTransaction Transaction { get; set; }
        GetSerials GetSerials { get; set; }
        bool LastOperationSuccess { get; set; }
        bool ExecuteAll();
        bool TryCommitTran();
        void RollbackTran();
    }

    public class Transfer : ITransfer
    {
        public Transfer()
        {
            // Starts true, so ExecuteAll commits unless some call set it to false; Close does not
            // reset it.
            LastOperationSuccess = true;
        }

        /// <summary>
        /// 第一次使用时由DAL打开
        /// </summary>
        public IDbConnection Connection { get; set; }
        public IDbTransaction Transaction { get; set; }
        public GetSerials GetSerials { get; set; }
        public bool LastOperationSuccess { get; set; }

        /// <summary>
        /// 提交事务，失败或者LastOperationSuccess为false时回滚并返回false
        /// </summary>
        public bool ExecuteAll()
        {
            if (!LastOperationSuccess)
            {
                RollbackTran();
                return false;
            }
            try
            {
                // With no transaction, this still returns true and closes the connection.
                if (Transaction != null)
                {
                    Transaction.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                RollbackTran();
                return false;
            }
            finally
            {
                // Close nulls both fields, so a second ExecuteAll finds nothing to commit and
                // returns true, and the next data call must open a new connection.
                Close();
            }
        }

        /// <summary>
        /// 同 ExecuteAll
        /// </summary>
        public bool TryCommitTran()
        {
            return ExecuteAll();
        }

        public void RollbackTran()
        {
            try
            {
                // Skips the rollback when the transaction is missing or already reports no
                // connection; errors from Rollback are swallowed so that closing still happens.
                if (Transaction != null && Transaction.Connection != null)
                {
                    Transaction.Rollback();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Close();
            }
        }

        private void Close()
        {
            if (Connection != null)
            {
                Connection.Close();
            }
            Transaction = null;
            Connection = null;
        }
    }
}
