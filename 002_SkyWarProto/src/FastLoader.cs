/*
 * Loads resources asynchronously for a responder object, keyed so that each responder has at most
 * one pending request. Loaded resources are added to the resource cache by path, and the callback
 * fires only if that request is still the responder's pending one. CancelLoad drops the pending
 * entry, which silences its callback. LoadAndInstantiateAsync uses LoadAsync to clone a loaded
 * GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RegisterSystem(typeof(FastLoader))]
public class FastLoader : TCoreSystem<FastLoader>
{

    public delegate void FastLoaderDelegate(bool succ, UnityEngine.Object resObj);
    public delegate void FastLoaderInstantiateDelegate(bool succ, UnityEngine.GameObject obj);

    private Dictionary<object, FastLoaderDelegate> m_Dict;



    #region FastLoader

    public void LoadAsync(string path, object responer,FastLoaderDelegate callback)
    {
        if(m_Dict == null)
        {
            m_Dict = new Dictionary<object, FastLoaderDelegate>(20);
        }


        // A second request while one is pending is rejected with an error, and the first request
        // stays active.
        if(m_Dict.ContainsKey(responer))
        {
            Debug.LogError("duplicate load request not supported");
            return;
        }

        // Wrapping the callback gives this request its own delegate instance, which is compared by
        // reference when the load completes.
        FastLoaderDelegate entry = delegate (bool succ, UnityEngine.Object resObj) { callback(succ, resObj); };
        m_Dict.Add(responer, entry);

        TCoreSystem<ResourceManager>.Instance.LoadResourceAsync(path,typeof(UnityEngine.Object), delegate(UnityEngine.Object resource, string error, string resourcePath, object customParam)
        {
            if (resource != null)
            {
                // The resource is cached even if the request was cancelled.
                TCoreSystem<ResourceCacheManager>.Instance.AddToCache(path, resource);
            }

            // If the request was cancelled, or cancelled and then replaced by a newer request from
            // the same responder, the reference check fails and no callback runs.
            FastLoaderDelegate deleg = null;
            // The entry is removed when it completes, so the same responder can load again
            // afterwards.
            if(m_Dict.TryGetValue(responer,out deleg) && object.ReferenceEquals(deleg, entry))
            {
                m_Dict.Remove(responer);
                if(resource != null)
                {
                    deleg(true, resource);
                }
                else
                {
                    deleg(false, null);
                }
                    
            }
        }, null);

    }

    public void LoadAndInstantiateAsync(string path, object responser,FastLoaderInstantiateDelegate callback,Transform parent = null)
    {
        LoadAsync(path, responser, delegate (bool succ, UnityEngine.Object resObj)
        {
            if (succ)
            {
                GameObject srcObj = resObj as GameObject;
                // The clone is passed to the callback; the loaded resource itself is not modified.
                GameObject obj = GameObject.Instantiate(srcObj);
                if (parent != null)
                {
                    Transform t = obj.transform;
                    // With a parent, the clone gets zero local position, identity rotation and
                    // unit scale under it. Without one, it stays at the scene root as
                    // instantiated.
                    t.SetParent(parent);
                    t.localPosition = Vector3.zero;
                    t.localScale = Vector3.one;
                    t.localRotation = Quaternion.identity;
                }
                callback(true, obj);
            }
            else
            {
                callback(false, null);
            }
        });
    }

    public void CancelLoad(object responer)
    {
        if (m_Dict != null && m_Dict.ContainsKey(responer))
        {
            m_Dict.Remove(responer);
        }
    }
    #endregion
}
