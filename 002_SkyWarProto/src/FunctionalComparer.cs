/*
 * Turns comparison delegates into IComparer objects and chains several comparers into one ordered
 * tie-breaker. ComparisonBuilder keeps comparers in join order and each Join returns the builder
 * for chaining; GetComparer wraps CompareAll, and ComparisonUtil.Create starts a builder with one
 * delegate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FunctionalComparer<T> : IComparer<T>
{
    Func<T, T, int> comparer;
    public FunctionalComparer(Func<T, T, int> comparer)
    {
        this.comparer = comparer;
    }
    public static IComparer<T> Create(Func<T, T, int> comparer)
    {
        return new FunctionalComparer<T>(comparer);
    }
    public int Compare(T x, T y)
    {
        return comparer(x, y);
    }
}

public class ComparisonBuilder<T> : IComparisonBuildSyntax<T>
{
    public List<IComparer<T>> m_comparisonList = new List<IComparer<T>>();
    
    public IComparisonBuildSyntax<T> Join(IComparer<T> comparer)
    {
        m_comparisonList.Add(comparer);
        return this;
    }

    public IComparisonBuildSyntax<T> Join(Func<T,T,int> compareFunc)
    {
        return Join(FunctionalComparer<T>.Create(compareFunc));        
    }

    public IComparer<T> GetComparer()
    {
        return FunctionalComparer<T>.Create(CompareAll);
    }

    /// <summary>
    /// Returns the first nonzero result in join order, or 0 when all tie or none were joined; the
    /// list is read at call time, so joins after GetComparer still apply.
    /// </summary>
    private int CompareAll(T obj1, T obj2)
    {
        foreach (var item in m_comparisonList)
        {
            var ret = item.Compare(obj1, obj2);
            if (ret != 0) return ret;
        }
        return 0;
    }
}

public class ComparisonUtil
{
    public static IComparisonBuildSyntax<T> Create<T>(Func<T, T, int> compareFunc)
    {
        var builder = new ComparisonBuilder<T>();
        builder.Join(compareFunc);
        return builder;
    }
}
