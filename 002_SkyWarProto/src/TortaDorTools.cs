/*
 * Static helpers that join objects into one string with string.Concat and fetch a Unity component,
 * adding it only when the GameObject has none.
 */
using UnityEngine;

/// <summary>
/// String and component helpers.
/// </summary>
public static class TortaDorTools
{
    public static string LinkStr(params object[] parts)
    {
        return string.Concat(parts);
    }

    public static string LinkPathStr(params object[] parts)
    {
        return string.Concat(parts);
    }

    public static T GetOrAddComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }
}
