using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads every asset by its full asset path ("Assets/XGame/Resources/..."), and the scenes.
/// Assets cached by ResourceCacheManager are served from there first.
/// </summary>
[RegisterSystem(typeof(ResourceManager))]
public class ResourceManager : TCoreSystem<ResourceManager>
{
    public delegate void LoadResourceCallback(UnityEngine.Object resource, string error, string resourcePath, object customParam);

    /// <summary>
    /// Loads at once; the callback, if any, runs before the return with a null error on success.
    /// </summary>
    public UnityEngine.Object LoadResource(string path, Type type, LoadResourceCallback callback = null, object customParam = null)
    {
        UnityEngine.Object resource = TCoreSystem<ResourceCacheManager>.Instance.GetCached(path, type);
        if (resource == null)
        {
            resource = AssetLoader.Load(path, type);
        }
        if (resource == null)
        {
            Debug.LogWarning("no resource at path:" + path);
        }
        if (callback != null)
        {
            callback(resource, resource == null ? "no resource at path:" + path : null, path, customParam);
        }
        return resource;
    }

    public T LoadResource<T>(string path) where T : UnityEngine.Object
    {
        return LoadResource(path, typeof(T)) as T;
    }

    /// <summary>
    /// Loads on the next frame and then calls back.
    /// </summary>
    public void LoadResourceAsync(string path, Type type, LoadResourceCallback callback, object customParam)
    {
        GameRoot.StartMonoCoroutine(_LoadResourceAsync(path, type, callback, customParam));
    }

    private IEnumerator _LoadResourceAsync(string path, Type type, LoadResourceCallback callback, object customParam)
    {
        yield return null;
        LoadResource(path, type, callback, customParam);
    }

    /// <summary>
    /// A new instance of the asset; null when the asset is missing.
    /// </summary>
    public GameObject GetInstantiate(string path, Type type)
    {
        UnityEngine.Object resource = LoadResource(path, type);
        if (resource == null)
        {
            return null;
        }
        Component component = resource as Component;
        return UnityEngine.Object.Instantiate(component != null ? component.gameObject : resource as GameObject);
    }

    /// <summary>
    /// Reports progress each frame and isDone once the scene is loaded.
    /// </summary>
    public void LoadScene(string name, SceneMgr.SceneLoadingHandler progressHandler)
    {
        GameRoot.StartMonoCoroutine(_TrackSceneLoad(name, SceneManager.LoadSceneAsync(name), progressHandler));
    }

    /// <summary>
    /// The scene is not activated until the caller sets allowSceneActivation.
    /// </summary>
    public AsyncOperation LoadSceneAsync(string name, SceneMgr.SceneLoadingHandler progressHandler)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(name);
        operation.allowSceneActivation = false;
        GameRoot.StartMonoCoroutine(_TrackSceneLoad(name, operation, progressHandler));
        return operation;
    }

    private IEnumerator _TrackSceneLoad(string name, AsyncOperation operation, SceneMgr.SceneLoadingHandler progressHandler)
    {
        while (!operation.isDone)
        {
            progressHandler(name, null, operation.progress, false);
            yield return null;
        }
        progressHandler(name, null, 1f, true);
    }

    /// <summary>
    /// Inflates zlib data (the server's compressed battle logs).
    /// </summary>
    public static byte[] Decompress(byte[] data)
    {
        using (InflaterInputStream input = new InflaterInputStream(new MemoryStream(data)))
        using (MemoryStream output = new MemoryStream())
        {
            input.CopyTo(output);
            return output.ToArray();
        }
    }
}
