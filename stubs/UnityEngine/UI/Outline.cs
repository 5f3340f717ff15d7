// Stand-in for Unity's UnityEngine.UI.Outline (four shadow copies around the vertices): not the engine.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            var d = m_EffectDistance;
            var output = new List<UIVertex>();
            output.AddRange(ShadowCopy(verts, 0, verts.Count, d.x, d.y));
            output.AddRange(ShadowCopy(verts, 0, verts.Count, d.x, -d.y));
            output.AddRange(ShadowCopy(verts, 0, verts.Count, -d.x, d.y));
            output.AddRange(ShadowCopy(verts, 0, verts.Count, -d.x, -d.y));
            output.AddRange(verts);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }
}
