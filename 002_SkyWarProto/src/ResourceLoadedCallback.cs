/// <summary>
/// 资源加载完成的回调函数
/// </summary>
public delegate void ResourceLoadedCallback(UnityEngine.Object resource, string error, string resourcePath, object customParam);
