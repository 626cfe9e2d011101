/*
 * Hands out serial numbers from PostgreSQL sequences, either one value through NextVal or a
 * contiguous block reserved under a transaction-scoped advisory lock keyed on the sequence name.
 */
using System;

namespace ZYHISDAL
{
    public interface ICreateSerial
    {
        /// <summary>
        /// 预留一段序列号，返回{起始,结束,容量}
        /// </summary>
        decimal[] GetNBewSerials(string type, decimal capacity);

        decimal GetNewSerial(string seqName);
    }

    /// <summary>
    /// 序列号生成（PostgreSQL 序列）
    /// </summary>
    public class CreateSerialMSSQL : AbstractDAL, ICreateSerial
    {
        public decimal[] GetNBewSerials(string type, decimal capacity)
        {
            decimal end = Convert.ToDecimal(GetSingle("SELECT setval('" + type + "', nextval('" + type + "') + :capacity - 1) FROM (SELECT pg_advisory_xact_lock(hashtext('" + type + "'))) l", P("capacity", (long)capacity)));
            // Example: capacity 10 and nextval 101 make setval store 110, so end is 110 and the
            // result is {101, 110, 10}.
            return new decimal[] { end - capacity + 1, end, capacity };
        }

        public decimal GetNewSerial(string seqName)
        {
            return NextVal(seqName);
        }
    }
}
