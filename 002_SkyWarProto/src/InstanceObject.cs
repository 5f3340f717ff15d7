using UnityEngine;

/// <summary>
/// 实例对象创建的回调函数，当Instance对象被创建时候会通过这个回调函数通知
/// InstanceObject: 实例对象,当资源是通过InstantiateMgr创建的时候，
///                 被实例化的资源会被InstantiateMgr封装成InstanceObject传递
///                 给回调函数
/// error         : 为空时说明实例化成功，否则为错误信息
/// resourcePath  : 用来实例化资源的本地磁盘路径
/// param         : 传递进来的额外参数
/// </summary>
public delegate void InitializeInstanceCallback(InstanceObject instanceObject, string error, string resourcePath, object param);


/// <summary>
/// 实例对象回收的回调函数，通知外部模块instanceObject对象被回收的情况
/// </summary>
public delegate void RecycleInstanceCallback(InstanceObject instanceObject, object param);


/// <summary>
/// 实例对象重用的回调函数，通知外部模块instanceObject对象被重用的情况
/// </summary>
public delegate void ReuseInstanceCallback(InstanceObject instanceObject, string error, string resourcePath, object param);

/// <summary>
/// A GameObject made by an InstancePool, with the resource path it was made from.
/// </summary>
public class InstanceObject
{
    public GameObject m_GameObject;
    public string m_ResourcePath;
}
