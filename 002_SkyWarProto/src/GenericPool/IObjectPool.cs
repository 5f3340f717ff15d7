namespace GenericPool
{
    /// <summary>
    /// Get may return null, so callers must check before use.
    /// </summary>
    public interface IObjectPool
    {
        /// <summary>
        /// Gets an available object out of the pool.
        /// </summary>
        /// <returns>An available object of the given type, or @c null</returns>
        object Get();

        /// <summary>
        /// Return reports with a bool whether the pool took the object back.
        /// </summary>
        bool Return(object o);

        /// <summary>
        /// Decommission all elements in the pool.  The pool must not be
        /// reused after this function is called.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Warm up the pool adding the requested number of objects.
        /// </summary>
        /// <param name="warmCount">The number of objects to warm cache
        ///     with</param>
        void PreWarm(int warmCount);
    }

    /// <summary>
    /// Concrete implementation of a pool of objects of type T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IObjectPool<T> : IObjectPool where T : class
    {
        /// <summary>
        /// Gets an available T out of the pool.
        /// </summary>
        /// <returns></returns>
        new T Get();

        /// <summary>
        /// Typed members hide the object versions with new, so callers using T avoid casts.
        /// </summary>
        bool Return(T o);
    }
}
