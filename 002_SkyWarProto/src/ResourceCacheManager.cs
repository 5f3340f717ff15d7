using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps loaded assets by path, so that frequently used windows and models load from memory.
/// </summary>
[RegisterSystem(typeof(ResourceCacheManager))]
public class ResourceCacheManager : TCoreSystem<ResourceCacheManager>
{
    private readonly Dictionary<string, UnityEngine.Object> m_Cache = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Loads the asset in the background unless it is cached already.
    /// </summary>
    public void CacheAsync(string path)
    {
        if (m_Cache.ContainsKey(path))
        {
            return;
        }
        TCoreSystem<ResourceManager>.Instance.LoadResourceAsync(path, typeof(UnityEngine.Object), delegate(UnityEngine.Object resource, string error, string resourcePath, object customParam)
        {
            if (resource != null)
            {
                AddToCache(resourcePath, resource);
            }
        }, null);
    }

    public void AddToCache(string path, UnityEngine.Object resource)
    {
        m_Cache[path] = resource;
    }

    /// <summary>
    /// The cached asset when it is of the asked type (a cached prefab also answers for its components).
    /// </summary>
    public UnityEngine.Object GetCached(string path, Type type)
    {
        UnityEngine.Object resource;
        if (!m_Cache.TryGetValue(path, out resource) || resource == null)
        {
            return null;
        }
        if (type.IsInstanceOfType(resource))
        {
            return resource;
        }
        GameObject go = resource as GameObject;
        return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
    }
}
