// Stand-in for Unity's UnityEngine.UI.LayoutGroup (marks an object whose children are laid out; no layout is computed): not the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
