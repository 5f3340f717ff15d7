// Stand-in for the Spine runtime (spine-csharp) ExposedList: a list whose backing array is public. Not Spine itself.
using System;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
                Array.Resize(ref Items, Items.Length * 2);
            Items[Count++] = item;
        }
    }
}
