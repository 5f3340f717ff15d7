/*
 * Keeps objects on a stack, so Get hands back the most recently returned one before it asks the
 * factory for a new one. Return refuses null and anything past the retain limit, and resets
 * IPoolable objects before keeping them. The nongeneric interface methods forward to the typed
 * ones.
 */
using System;
using System.Collections.Generic;

namespace GenericPool
{
    /// <summary>
    /// Pool of T made by a factory function: Get takes a kept object or makes one, Return keeps an
    /// object for reuse while fewer than MaxObjectsToRetain are kept.
    /// </summary>
    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        private readonly Func<T> m_Factory;
        private Stack<T> m_Objects;

        public int MaxObjectsToRetain { get; set; }

        public ObjectPool(Func<T> factory) : this(0, int.MaxValue, factory)
        {
        }

        public ObjectPool(int capacity, int maxObjectsToRetain, Func<T> factory)
        {
            m_Factory = factory;
            m_Objects = new Stack<T>(capacity);
            MaxObjectsToRetain = maxObjectsToRetain;
        }

        public T Get()
        {
            return m_Objects.Count > 0 ? m_Objects.Pop() : m_Factory();
        }

        public bool Return(T o)
        {
            // If MaxObjectsToRetain is lowered below the current count, the kept objects stay and
            // returns are refused until Get brings the count under the limit.
            if (o == null || m_Objects.Count >= MaxObjectsToRetain)
                return false;
            var poolable = o as IPoolable;
            if (poolable != null)
                poolable.ResetState();
            m_Objects.Push(o);
            return true;
        }

        public void Store(T o)
        {
            Return(o);
        }

        object IObjectPool.Get()
        {
            return Get();
        }

        bool IObjectPool.Return(object o)
        {
            // An object that is not a T becomes null through as, so it is refused and false is
            // returned.
            return Return(o as T);
        }

        public void Shutdown()
        {
            m_Objects.Clear();
        }

        public void PreWarm(int warmCount)
        {
            // Objects beyond the limit are made and then dropped. With a limit of 5 and 3 kept,
            // PreWarm(4) keeps 2 and discards 2.
            for (int i = 0; i < warmCount; i++)
                Return(m_Factory());
        }
    }
}
