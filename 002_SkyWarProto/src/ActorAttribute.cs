/*
 * Stores an actor's attributes in three maps keyed by an integer attribute type, one each for
 * string, int and uint values. A Set call raises that type's change event when it alters a value.
 * Each map is created by its first Set call and dropped by Clear. Clear also empties every event's
 * subscriber list, so listeners must subscribe again after Clear.
 */
using System;
using System.Collections.Generic;

public class ActorAttribute
{
    /// <summary>
    /// Raised with (attribute type, old value, new value); the int and uint events below carry the
    /// same triple.
    /// </summary>
    public FastEvent<Action<int, string, string>> OnModifyStringAttributeEvent = new FastEvent<Action<int, string, string>>();
    public FastEvent<Action<int, int, int>> OnModifyIntAttributeEvent = new FastEvent<Action<int, int, int>>();
    public FastEvent<Action<int, uint, uint>> OnModifyUintAttributeEvent = new FastEvent<Action<int, uint, uint>>();

    /// <summary>
    /// Null until the first SetStringAttribute call; the getters treat a null map as every key
    /// missing.
    /// </summary>
    private Dictionary<int, string> m_dicStringAttribute;
    private Dictionary<int, int> m_dicIntAttribute;
    private Dictionary<int, uint> m_dicUintAttribute;

    public ActorAttribute()
    { }

    public void Clear()
    {
        if (null != m_dicStringAttribute)
        {
            m_dicStringAttribute.Clear();
            m_dicStringAttribute = null;
        }

        if (null != m_dicIntAttribute)
        {
            m_dicIntAttribute.Clear();
            m_dicIntAttribute = null;
        }

        if (null != m_dicUintAttribute)
        {
            m_dicUintAttribute.Clear();
            m_dicUintAttribute = null;
        }

        this.ClearCallbacks();
    }

    /// <summary>
    /// The lookup writes into a local first, so on a miss the caller's strValue is left as it was;
    /// returns whether the key was found.
    /// </summary>
    public bool GetStringAttribute(int iAttrType, ref string strValue)
    {
        string strFound;
        if (null != m_dicStringAttribute &&
            m_dicStringAttribute.TryGetValue(iAttrType, out strFound))
        {
            strValue = strFound;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns string.Empty for a missing attribute, so an attribute stored as empty and one never
    /// set look the same here.
    /// </summary>
    public string GetStringAttribute(int iAttrType)
    {
        string strValue = string.Empty;
        GetStringAttribute(iAttrType, ref strValue);

        return strValue;
    }

    /// <summary>
    /// When the map exists but lacks the key, TryGetValue writes 0 into iValue; when the map is
    /// still null, iValue keeps the caller's value. GetUintAttribute behaves the same way.
    /// </summary>
    public bool GetIntAttribute(int iAttrType, ref int iValue)
    {
        if (null != m_dicIntAttribute &&
            m_dicIntAttribute.TryGetValue(iAttrType, out iValue))
        {
            return true;
        }

        return false;
    }

    public int GetIntAttribute(int iAttrType)
    {
        int iValue = 0;

        GetIntAttribute(iAttrType, ref iValue);

        return iValue;
    }

    public bool GetUintAttribute(int iAttrType, ref uint uiValue)
    {
        if (null != m_dicUintAttribute &&
            m_dicUintAttribute.TryGetValue(iAttrType, out uiValue))
        {
            return true;
        }

        return false;
    }

    public uint GetUintAttribute(int iAttrType)
    {
        uint uiValue = 0;
        GetUintAttribute(iAttrType, ref uiValue);

        return uiValue;
    }

    public void SetStringAttribute(int iAttrType, string strValue, bool notifyChange = true)
    {
        if (null == m_dicStringAttribute)
        {
            m_dicStringAttribute = new Dictionary<int, string>();
        }


        string strOldValue = string.Empty;
        // A missing key counts as an old value of empty, so setting an empty string on an unset
        // attribute raises no event.
        if (!m_dicStringAttribute.TryGetValue(iAttrType, out strOldValue))
        {
            strOldValue = string.Empty;
        }

        // The value is stored before the event fires, so handlers that read the attribute see the
        // new value.
        m_dicStringAttribute[iAttrType] = strValue;

        if (notifyChange && string.Compare(strOldValue, strValue) != 0 && null != OnModifyStringAttributeEvent)
        {
            OnModifyStringAttributeEvent.Invoke(new object[] { iAttrType, strOldValue, strValue });
        }
    }


    public void SetIntAttribute(int iAttrType, int iValue, bool notifyChange = true)
    {
        if (null == m_dicIntAttribute)
        {
            m_dicIntAttribute = new Dictionary<int, int>();
        }

        // Example: with attribute 5 unset, SetIntAttribute(5, 0) stores 0 with no event because
        // the assumed old value is 0; a following SetIntAttribute(5, 3) raises (5, 0, 3).
        int iOldValue = 0;
        if (!m_dicIntAttribute.TryGetValue(iAttrType, out iOldValue))
        {
            iOldValue = 0;
        }

        m_dicIntAttribute[iAttrType] = iValue;

        if (notifyChange && iOldValue != iValue && null != OnModifyIntAttributeEvent)
        {
            OnModifyIntAttributeEvent.Invoke(new object[] { iAttrType, iOldValue, iValue });
        }
    }

    public void SetUintAttribute(int iAttrType, uint uiValue, bool notifyChange = true)
    {
        if (null == m_dicUintAttribute)
        {
            m_dicUintAttribute = new Dictionary<int, uint>();
        }

        uint uiOldValue = 0;
        if (!m_dicUintAttribute.TryGetValue(iAttrType, out uiOldValue))
        {
            uiOldValue = 0;
        }

        m_dicUintAttribute[iAttrType] = uiValue;

        if (notifyChange && uiOldValue != uiValue && null != OnModifyUintAttributeEvent)
        {
            OnModifyUintAttributeEvent.Invoke(new object[] { iAttrType, uiOldValue, uiValue });
        }
    }

    private void ClearCallbacks()
    {
        OnModifyStringAttributeEvent.Clear();
        OnModifyIntAttributeEvent.Clear();
        OnModifyUintAttributeEvent.Clear();
    }
}
