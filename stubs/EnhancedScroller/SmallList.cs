// Stand-in for the EnhancedScroller asset (EnhancedUI.SmallList): a growable list the scroller hands out.
using System.Collections.Generic;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        private readonly List<T> m_Items = new List<T>();

        public T this[int i] { get { return m_Items[i]; } }

        public int Count { get { return m_Items.Count; } }

        public void Add(T item) { m_Items.Add(item); }

        public bool Remove(T item) { return m_Items.Remove(item); }
    }
}
