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

    public T Peek()
    {
        return this[Count - 1];
    }
}
