/*
 * Applies a sorting order once at Start: for UI, through a Canvas with override sorting that is
 * added if absent; otherwise to every active Renderer in this object and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    //图片为UI 还是 模型 默认为UI  对于UI使用渲染顺序 对于模型使用绘制顺序
    public bool isUI = true;
    void Start()
    {
        if (isUI)
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null) canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                renderer.sortingOrder = order;
            }
        }
    }
}
