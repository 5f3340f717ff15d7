using System.Collections.Generic;

/// <summary>
/// A stack that is also a list: the top is the last element, and any element can be found,
/// sorted or removed.
/// </summary>
public class ListStack<T> : List<T>
{
    public ListStack()
    {
    }

    public ListStack(int capacity) : base(capacity)
    {
    }

    public void Push(T item)
    {
        Add(item);
    }

    /// <summary>The top, or default(T) (null) when empty: BuildingComponent hides its last bubble on that.</summary>
    public T Peek()
    {
        return Count > 0 ? this[Count - 1] : default(T);
    }
}
