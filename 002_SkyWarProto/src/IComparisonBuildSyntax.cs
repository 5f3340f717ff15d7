/*
 * Fluent comparer builder whose Join methods return the builder so calls can chain. GetComparer
 * yields an IComparer<T>.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 自定义比较函数的类
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IComparisonBuildSyntax<T>
{
    /// <summary>
    /// compareFunc gives an int for two items, as Comparison does.
    /// </summary>
    IComparisonBuildSyntax<T> Join(Func<T, T, int> compareFunc);

    IComparisonBuildSyntax<T> Join(IComparer<T> comparer);

    IComparer<T> GetComparer();
}
