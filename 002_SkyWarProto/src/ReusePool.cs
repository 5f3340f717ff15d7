/*
 * Tracks pooled components in two collections: a using list and a recycled queue whose front is
 * reused first. Recycled objects are deactivated and moved under a holder object that is created
 * on demand inside the recycle container. Reused objects are reactivated and moved back under the
 * pool's parent. PreWarm fills the queue ahead of use, and RecycleAllUsingObjects returns
 * everything at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池, 
/// 1. 池中不存在任何对象时，reuse新对象的时候实例化prefab创建对象，
/// 2. 将对象回收入池，
/// 3. 再次reuse时先从池中拿对象其次是实例化prefab来创建对象。
/// </summary>
/// <typeparam name="T"></typeparam>
public class ReusePool<T> where T : UnityEngine.Component
{
    private const string RECYCLED_PARENT_NAME = "ReusePool";

    private Transform m_parentTr;
    private T m_prefab;
    private LinkedList<T> m_recycledList;                   //双链表,
    private List<T> m_usingList;
    private Transform m_recycledParentTr;
    private Transform m_recycledParentContainerTr;


    /// <summary>
    /// 初始化对象池
    /// </summary>
    /// <param name="prefab">游戏物体预设（起控制器作用） 宝箱预设</param>
    /// <param name="parent">游戏物体预设的父物体（起控制器作用） 宝箱预设的父物体</param>
    /// <param name="recycleParent">回收池的父物体（起控制器作用）</param>
    public ReusePool(T prefab, Transform parent, Transform recycleParent = null)
    {
        m_recycledList = new LinkedList<T>();
        m_usingList = new List<T>(8);

        m_prefab = prefab;
        m_parentTr = parent;

        // Without a separate recycle parent, the holder object is created under the normal parent.
        m_recycledParentContainerTr = recycleParent != null ? recycleParent : parent;
    }


    public void PreWarm(int count)
    {
        // Zero or negative counts are logged and ignored.
        if (count < 1)
        {
            Debug.LogError("bad parameters");
            return;
        }

        for (int i = 0; i < count; ++i)
        {
            var obj = Instantiate(m_prefab, m_parentTr);
            // These objects never enter the using list, so the Remove inside Recycle finds nothing
            // to remove.
            Recycle(obj);
        }
    }


    /// <summary>
    /// 从回收池取可复用游戏物体（表现实物）T
    /// </summary>
    /// <returns></returns>
    public T Reuse()
    {
        T obj = null;
        if (m_recycledList.Count > 0)//回收池中有可复用实物
        {
            //只需要设置激活状态为true既完成取用
            obj = m_recycledList.First.Value;
            // Taking from the front while Recycle appends at the back makes the pool first-in,
            // first-out.
            m_recycledList.RemoveFirst();
            obj.gameObject.SetActive(true);
        }
        else//回收池中无可复用实物，快实例化
        {
            obj = Instantiate(m_prefab, m_parentTr);
        }

        // Moves pooled objects out of the holder; fresh instances are already under this parent.
        obj.transform.SetParent(m_parentTr);

        Debug.Log("Reuse HashCode:" + obj.GetHashCode());
        Debug.Log("using count:" + m_usingList.Count);
        Debug.Log("recycle count:" + m_recycledList.Count);

        m_usingList.Add(obj);

        return obj;
    }

    public void Recycle(T obj)
    {

        Debug.Log("Recycle HashCode:" + obj.GetHashCode());

        // The object is queued even if it was not in the using list.
        m_recycledList.AddLast(obj);
        m_usingList.Remove(obj);

        // The holder is created on the first recycle and reused afterwards.
        if (m_recycledParentTr == null)
        {
            var go = new GameObject(RECYCLED_PARENT_NAME);
            m_recycledParentTr = go.transform;
            m_recycledParentTr.SetParent(m_recycledParentContainerTr);
        }
        obj.gameObject.transform.SetParent(m_recycledParentTr);
        obj.gameObject.SetActive(false);



        Debug.Log("using count:" + m_usingList.Count);
        Debug.Log("recycle count:" + m_recycledList.Count);
    }

    /// <summary>
    /// 实例化游戏物体预设
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="parent">未复用池中实例化的对象的父物体</param>
    /// <returns></returns>
    private T Instantiate(T prefab, Transform parent)
    {

        GameObject go = GameObject.Instantiate(prefab.gameObject);
        if (parent != null)
        {
            Transform t = go.transform;
            // The local transform is reset after parenting, so the prefab's own placement is not
            // kept.
            t.SetParent(parent, true);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
        }
        return go.GetComponent<T>();

    }

    //回收使用中的所有对象
    public void RecycleAllUsingObjects(Action<T> onRecycleCallback = null)
    {
        Debug.Log("before using count:" + m_usingList.Count);
        Debug.Log("before recycle count:" + m_recycledList.Count);

        // Recycle removes each object from the using list, so taking the last element each time
        // empties the list. The callback receives the object already inactive.
        while (m_usingList.Count > 0)
        {
            var obj = m_usingList[m_usingList.Count - 1];
            Recycle(obj);
            if (onRecycleCallback != null)
                onRecycleCallback(obj);
        }

        Debug.Log("after using count:" + m_usingList.Count);
        Debug.Log("after recycle count:" + m_recycledList.Count);
    }
}
