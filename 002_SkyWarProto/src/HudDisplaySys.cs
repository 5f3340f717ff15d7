/*
 * Keeps UI objects positioned over world transforms. Each bound transform maps to a HudItem
 * holding its display object and the camera that sees the target. Init must run before Bind, since
 * it stores the HUD camera and panel and creates a hidden helper object whose LateUpdate drives
 * the per-frame repositioning. UnInit destroys all display objects and that helper.
 */
using UnityEngine;
using System.Collections.Generic;

[RegisterSystemAttribute(typeof(HudDisplaySys))]
public class HudDisplaySys : TCoreSystem<HudDisplaySys>
{
    private Camera m_hudCamera;
    private GameObject m_panelObject;
    private GameObject m_innerObj;

    /// <summary>
    /// Keyed by the world transform, with one display object per transform; a second Bind for the
    /// same key is refused.
    /// </summary>
    public Dictionary<Transform, HudItem> map = new Dictionary<Transform, HudItem>();
    
	public void Init(Camera hudCamera, GameObject panelObject)
    {
        m_hudCamera = hudCamera;
        m_panelObject = panelObject;

        var go = new GameObject("HudDisplayBehaviour");
        go.hideFlags = HideFlags.HideInHierarchy;

        var behaviour = go.AddComponent<HudDisplayBehaviour>();
        behaviour.onLateUpdate += OnLateUpdate;

        m_innerObj = go;
    }

    public void UnInit()
    {
        m_hudCamera = null;
        m_panelObject = null;

        ClearMap();
        GameObject.Destroy(m_innerObj);
    }

    private void ClearMap()
    {
        foreach (var kvp in map)
        {
            var item = kvp.Value;
            GameObject.Destroy(item.DisplayObject);
        }
        map.Clear();
    }

    public void Bind(Transform bindTransform, GameObject hudDisplayObject, HudLayerItem layer = HudLayerItem.noItem, Camera fromCamera = null)
    {
        if (bindTransform == null)
            return;

        if (map.ContainsKey(bindTransform))
        {
            Debug.LogError("has binded!");
            return;
        }
        HudItem item = GetDisplayer();
        item.DisplayObject = hudDisplayObject;
        // Without a given camera, the target is projected through Camera.main as it is at bind
        // time.
        item.FromCamera = fromCamera != null ? fromCamera : Camera.main;

        map.Add(bindTransform, item);

        // The reset after parenting stops the object from carrying over an offset, scale or
        // rotation from its old parent until the first LateUpdate positions it.
        SetHudChildParent(hudDisplayObject, layer);

        hudDisplayObject.transform.localPosition = Vector3.zero;
        hudDisplayObject.transform.localScale = Vector3.one;
        hudDisplayObject.transform.localRotation = Quaternion.identity;
        (hudDisplayObject.transform as RectTransform).anchoredPosition = Vector3.zero;
    }

    private void SetHudChildParent(GameObject hudDisplayObject, HudLayerItem layer)
    {
        if (layer == HudLayerItem.noItem)
        {
            hudDisplayObject.transform.SetParent(m_panelObject.transform,true);
        }
        else
        {
            // A layer other than noItem is used as a child index under the panel, so layer values
            // must match the panel's child order.
            hudDisplayObject.transform.SetParent(m_panelObject.transform.GetChild((int)layer), true);
        }
    }

    public void UnBind(Transform bindTransform, bool autoDestroy = true)
    {
        if (bindTransform == null)
            return;
        HudItem item = null;
        if (map.TryGetValue(bindTransform, out item))
        {
            // With autoDestroy false, the caller keeps ownership of the display object.
            if (autoDestroy)
            {
                GameObject.Destroy(item.DisplayObject);
            }
            map.Remove(bindTransform);
        }
    }

    private void OnLateUpdate()
    {
        foreach (var kvp in map)
        {
            var k = kvp.Key;
            var v = kvp.Value;
            var screenPos = v.FromCamera.WorldToScreenPoint(k.position);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_panelObject.transform as RectTransform, screenPos, m_hudCamera, out localPos);
            v.DisplayObject.transform.localPosition = localPos;
        }
    }
    
    private HudItem GetDisplayer()
    {
        return new HudItem();
    }
}
