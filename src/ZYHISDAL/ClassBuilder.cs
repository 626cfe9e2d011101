/*
 * Creates data-access objects by interface. The first request for an interface scans this assembly
 * for a concrete class that implements it and caches that type. Every request then builds a fresh
 * instance and gives it the transfer object. One shared instance serves all callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZYUtilTools;

namespace ZYHISDAL
{
    /// <summary>
    /// DAL工厂：返回程序集中实现接口T的那个类，并绑定事务传递对象
    /// </summary>
    public class ClassBuilder
    {
        private static ClassBuilder instance = new ClassBuilder();
        /// <summary>
        /// Maps each requested interface to the class found for it. It is filled once per interface
        /// and read only under the lock.
        /// </summary>
        private static Dictionary<Type, Type> classes = new Dictionary<Type, Type>();

        public static ClassBuilder GetInstance()
        {
            return instance;
        }

        public ClassBuilder Factory
        {
            get { return this; }
        }

        public T GetClass<T>()
        {
            return GetClass<T>(null);
        }

        public T GetClass<T>(ITransfer transfer)
        {
            Type type;
            lock (classes)
            {
                if (!classes.TryGetValue(typeof(T), out type))
                {
                    // Takes the first concrete class returned by GetTypes that T is assignable
                    // from. If several qualify, only that one is ever used.
                    type = typeof(ClassBuilder).Assembly.GetTypes()
                        .FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
                    if (type == null)
                    {
                        throw new Exception("没有实现" + typeof(T).FullName + "的数据访问类");
                    }
                    classes.Add(typeof(T), type);
                }
            }
            // A new object is made on every call, since only the type is cached; the class needs a
            // public parameterless constructor.
            object obj = Activator.CreateInstance(type);
            AbstractDAL dal = obj as AbstractDAL;
            if (dal != null)
            {
                // Set even when transfer is null, so an instance built without one has a null
                // Transfer.
                dal.Transfer = transfer;
            }
            return (T)obj;
        }

        public T GetDALInstance<T>()
        {
            return GetClass<T>(null);
        }

        public DICT.IDictDAL GetDict(HisDictType dictType)
        {
            return GetClass<DICT.IDictDAL>(null);
        }

        public DICT.IDictDAL GetDict(HisDictType dictType, ITransfer transfer)
        {
            return GetClass<DICT.IDictDAL>(transfer);
        }
    }

    public interface IDAL
    {
        HISDataObj HisDataObj { get; set; }
    }
}
