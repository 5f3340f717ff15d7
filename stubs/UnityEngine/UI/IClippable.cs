// Stand-in for Unity's UnityEngine.UI.IClippable (an element a RectMask2D clips): not the engine.
namespace UnityEngine.UI
{
    public interface IClippable
    {
        RectTransform rectTransform { get; }
        void RecalculateClipping();
        void Cull(Rect clipRect, bool validRect);
        void SetClipRect(Rect value, bool validRect);
    }
}
