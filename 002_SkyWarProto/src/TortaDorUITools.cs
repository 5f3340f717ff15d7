/*
 * Finds transforms by name beneath a parent using a breadth-first search, with a slash-separated
 * variant that repeats the search once per segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// UI采用工具类
/// </summary>
public class TortaDorUITools
{
    private static Queue<Transform> m_transQueue = new Queue<Transform>();

    //获取指定的子节点控件
    public static Transform GetTransOld(Transform parentTrans, string needTransName)
    {
        // The queue is static and shared, so it is cleared at the start of each search.
        m_transQueue.Clear();

        if (parentTrans == null)
            return null;

        m_transQueue.Enqueue(parentTrans);

        Transform finalTrans = null;
        while (m_transQueue.Count > 0)
        {
            finalTrans = m_transQueue.Dequeue();

            // Only descendants are compared, never parentTrans itself. The shallowest match wins,
            // and among siblings the one with the lower index wins.
            for (int i = 0; i < finalTrans.childCount; i++)
            {
                Transform trans = finalTrans.GetChild(i);
                if (trans.name.Equals(needTransName))
                {
                    return trans;
                }

                m_transQueue.Enqueue(trans);
            }
        }

        return null;
    }

    public static Transform GetTrans(Transform parentTrans, string path)
    {
        if (path == null || parentTrans == null)
        {
            return null;
        }

        
        var t = parentTrans;
        // Each segment is searched anywhere below the previous match, not only among its direct
        // children, so "A/B" finds B at any depth under A.
        var ss = path.Split('/');
        for (int i = 0; i < ss.Length; ++i)
        {           
            t = GetTransOld(t, ss[i]);
            if (t == null)
                return null;
            if (i == ss.Length - 1)
                return t;
        }

        return null;
    }


}
