/*
 * Holds the resource path used to locate a scene actor's prefab.
 */
using UnityEngine;

public class SceneActorPrefabInfo
{
    public string m_ResourcePath;
}
