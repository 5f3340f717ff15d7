// Stand-in for Unity's UnityEngine.UI.Shadow (adds an offset, tinted copy of the vertices under them): not the engine.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] protected Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;

        /// <summary>
        /// Unity's setter also marks the graphic's vertices dirty so the mesh is rebuilt; here only
        /// the field changes.
        /// </summary>
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }

        /// <summary>Returns copies of verts[start..end) moved by (x, y) in the effect colour.</summary>
        protected List<UIVertex> ShadowCopy(List<UIVertex> verts, int start, int end, float x, float y)
        {
            var copies = new List<UIVertex>();
            for (int i = start; i < end; i++)
            {
                var vt = verts[i];
                var p = vt.position;
                vt.position = new Vector3(p.x + x, p.y + y, p.z);
                Color c = m_EffectColor;
                if (m_UseGraphicAlpha)
                    c.a = c.a * (verts[i].color.a / 255f);
                vt.color = c;
                copies.Add(vt);
            }
            return copies;
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            var output = ShadowCopy(verts, 0, verts.Count, m_EffectDistance.x, m_EffectDistance.y);
            output.AddRange(verts);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }
}
