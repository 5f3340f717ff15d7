// Stand-in for Unity's UnityEngine.UI.VertexHelper (a list of UI vertices and triangle indices): not the engine.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> m_Vertices = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount { get { return m_Vertices.Count; } }

        public void Clear()
        {
            m_Vertices.Clear();
            m_Indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Vertices[i]; }

        public void SetUIVertex(UIVertex vertex, int i) { m_Vertices[i] = vertex; }

        /// <summary>One vertex per triangle corner, in index order.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in m_Indices)
                stream.Add(m_Vertices[i]);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int start = m_Vertices.Count;
            m_Vertices.AddRange(verts);
            for (int i = 0; i < verts.Count; i++)
                m_Indices.Add(start + i);
        }
    }
}
