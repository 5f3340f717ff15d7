// Stand-in for Unity's UnityEngine.UI.BaseMeshEffect (a component that changes its Graphic's vertices): not the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
