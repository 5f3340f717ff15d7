/*
 * Read-only view over one ProList, handed to actor managers. Values can be enumerated in list
 * order, or looked up by key through dictionaries built lazily on the first lookup.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;
using System.Collections;

public class ServerDrivenDataPropsIterator : IServerDrivenDataPropsIterator
{
    ProList m_proList;

    Dictionary<int, int> m_intDict;
    Dictionary<int , string> m_strDict;

    public ServerDrivenDataPropsIterator()
    {

    }

    public void Set(ProList proList)
    {
        // Dropping both dictionaries makes the next lookup rebuild them from the new list.
        m_proList = proList;
        m_intDict = null;
        m_strDict = null;
    }

    public IEnumerator<KeyValuePair<int, int>> GetIntValIterator()
    {
        List<ProInt> intList = m_proList.astProInt;
        for(int i = 0; i < intList.Count; ++i)
        {
            ProInt item = intList[i];
            // Yields lazily, so the list is read only as the enumerator advances.
            yield return new KeyValuePair<int, int>(item.iIDPro, item.iValInt);
        }
    }

    public IEnumerator<KeyValuePair<int,string>> GetStringValIterator()
    {
        List<ProString> strList = m_proList.astProString;
        for(int i = 0; i < strList.Count; ++i)
        {
            ProString item = strList[i];
            yield return new KeyValuePair<int, string>(item.iIDPro, item.szValStr);
        }
    }

    public int GetInt(int key) 
    {
        if(m_intDict == null)
        {
            BuildIntDict();
        }

        int val = 0;
        // A missing key logs an error and returns 0, which cannot be told apart from a stored 0.
        if(!m_intDict.TryGetValue(key, out val))
        {
            Debug.LogError("cannot found key:" + key);
        }

        return val;
    }

    void BuildIntDict()
    {
        m_intDict = new Dictionary<int, int>(12);
        List<ProInt> intList = m_proList.astProInt;
        for (int i = 0; i < intList.Count; ++i)
        {
            ProInt item = intList[i];
            // When a key repeats, the first value is kept.
            if(m_intDict.ContainsKey(item.iIDPro))
            {
                Debug.LogError("Duplicate key:" + item.iIDPro);
                continue;
            }
            m_intDict.Add(item.iIDPro, item.iValInt);
        }
    }

    public string GetString(int key) 
    {
        if(m_strDict == null)
        {
            BuildStrDict();
        }
        string val = null;
        // A missing key logs an error and returns null.
        if(!m_strDict.TryGetValue(key, out val))
        {
            Debug.LogError("cannot found key:" + key);
        }
        return val;
    }

    void BuildStrDict()
    {
        m_strDict = new Dictionary<int, string>(12);
        List<ProString> strList = m_proList.astProString;
        for (int i = 0; i < strList.Count; ++i)
        {
            ProString item = strList[i];
            m_strDict.Add(item.iIDPro, item.szValStr);
        }
    }
}
