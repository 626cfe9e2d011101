/*
 * Keeps per-type pools of serial numbers: a range is first stored in SerDic, then Add copies every
 * number of that range into the type's queue, from which callers dequeue.
 */
using System.Collections.Generic;

namespace ZYUtilTools
{
    /// <summary>
    /// 序列号缓存池：SerDic保存预留的号段{起始,结束,容量}，SerContainer保存可用的序列号
    /// </summary>
    public class GetSerials
    {
        public Dictionary<string, decimal[]> SerDic = new Dictionary<string, decimal[]>();
        public Dictionary<string, Queue<decimal>> SerContainer = new Dictionary<string, Queue<decimal>>();

        /// <summary>
        /// 用预留的号段补充缓存池
        /// </summary>
        public void Add(string type)
        {
            if (!SerContainer.ContainsKey(type))
            {
                SerContainer.Add(type, new Queue<decimal>());
            }
            // Throws KeyNotFoundException if SerDic has no entry for type.
            decimal[] detail = SerDic[type];
            // The bounds are inclusive: range {101,110,...} enqueues 101 through 110, ten numbers,
            // and calling Add again for the same range enqueues them a second time.
            for (decimal i = detail[0]; i <= detail[1]; i++)
            {
                SerContainer[type].Enqueue(i);
            }
        }
    }

    /// <summary>
    /// 字典类型
    /// </summary>
    public enum HisDictType
    {
    }
}
