using System;
using System.Collections.Generic;

namespace GenericPool
{
    /// <summary>
    /// Shared pools keyed by the object's class: GetObject gives a returned object of that class
    /// or a new one. Callers empty what they return; IPoolable objects are reset on return.
    /// </summary>
    public class PoolManager
    {
        private static PoolManager s_Instance;

        public static PoolManager Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new PoolManager();
                return s_Instance;
            }
        }

        private readonly Dictionary<Type, Stack<object>> m_Pools = new Dictionary<Type, Stack<object>>();

        public T GetObject<T>() where T : class
        {
            Stack<object> pool;
            if (m_Pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
                return (T)pool.Pop();
            return Activator.CreateInstance<T>();
        }

        public void ReturnObject<T>(T obj) where T : class
        {
            if (obj == null)
                return;
            var poolable = obj as IPoolable;
            if (poolable != null)
                poolable.ResetState();
            Stack<object> pool;
            if (!m_Pools.TryGetValue(obj.GetType(), out pool))
            {
                pool = new Stack<object>();
                m_Pools.Add(obj.GetType(), pool);
            }
            pool.Push(obj);
        }
    }
}
