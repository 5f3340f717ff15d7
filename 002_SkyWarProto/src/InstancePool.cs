using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes GameObject instances of prefabs and keeps released ones, inactive under a root object,
/// to reuse them for the same prefab.
/// </summary>
public class InstancePool<T> where T : InstanceObject, new()
{
    private GameObject m_Root;
    private int m_MaxRecycled;
    private Dictionary<string, Stack<T>> m_Recycled = new Dictionary<string, Stack<T>>();
    private int m_RecycledCount;

    /// <summary>
    /// maxRecycled caps the released instances kept; beyond it they are destroyed. The timing
    /// values are not used: kept instances live until Clear.
    /// </summary>
    public void Initialize(string rootName, int maxRecycled, float expireTime, float checkInterval, float maxIdleTime)
    {
        m_MaxRecycled = maxRecycled;
        m_Root = new GameObject(rootName);
        m_Root.SetActive(false);
        GameObject.DontDestroyOnLoad(m_Root);
    }

    /// <summary>
    /// Calls back at once: with the instance, or with null and an error when the prefab is missing.
    /// </summary>
    public void CreateInstance(string resourcePath, InitializeInstanceCallback callback, object param)
    {
        T instance = null;
        Stack<T> stack;
        if (m_Recycled.TryGetValue(resourcePath, out stack) && stack.Count > 0)
        {
            instance = stack.Pop();
            m_RecycledCount--;
            instance.m_GameObject.transform.SetParent(null, false);
        }
        else
        {
            var prefab = TCoreSystem<ResourceManager>.Instance.LoadResource(resourcePath, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                callback(null, "no prefab at " + resourcePath, resourcePath, param);
                return;
            }
            instance = new T();
            instance.m_GameObject = GameObject.Instantiate(prefab);
            instance.m_ResourcePath = resourcePath;
        }
        callback(instance, null, resourcePath, param);
    }

    public void DestroyInstance(T instance, RecycleInstanceCallback callback, object param)
    {
        if (instance == null)
            return;
        if (callback != null)
            callback(instance, param);
        if (instance.m_GameObject == null)
            return;
        if (m_RecycledCount >= m_MaxRecycled)
        {
            GameObject.Destroy(instance.m_GameObject);
            return;
        }
        instance.m_GameObject.transform.SetParent(m_Root.transform, false);
        Stack<T> stack;
        if (!m_Recycled.TryGetValue(instance.m_ResourcePath, out stack))
        {
            stack = new Stack<T>();
            m_Recycled.Add(instance.m_ResourcePath, stack);
        }
        stack.Push(instance);
        m_RecycledCount++;
    }

    /// <summary>
    /// Forgets the kept instances; destroyObjects also destroys their GameObjects.
    /// </summary>
    public void Clear(bool destroyObjects)
    {
        foreach (var stack in m_Recycled.Values)
        {
            foreach (var instance in stack)
            {
                if (destroyObjects && instance.m_GameObject != null)
                    GameObject.Destroy(instance.m_GameObject);
            }
        }
        m_Recycled.Clear();
        m_RecycledCount = 0;
    }
}
