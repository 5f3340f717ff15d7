// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup (type only; no layout is computed): not the engine.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
    }
}
