using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Config tables, asked for by their list type (ResXxxList) and loaded on first use. A table
/// updated by the hot update (AvailablePath/Table/ResXxxList.bytes, protobuf) comes first, else
/// StreamingAssets/TableData/lang/ResXxxList.json ({"list":[rows]}, keys named as the properties).
/// Rows are keyed by their tag-1 member (ID), in file order.
/// </summary>
[RegisterSystem(typeof(TableLoader))]
public class TableLoader : TCoreSystem<TableLoader>
{
    private readonly Dictionary<Type, Dictionary<object, IExtensible>> m_tables = new Dictionary<Type, Dictionary<object, IExtensible>>();
    private readonly Dictionary<Type, IExtensible> m_lists = new Dictionary<Type, IExtensible>();
    private readonly Dictionary<string, Dictionary<int, IExtensible>> m_maps = new Dictionary<string, Dictionary<int, IExtensible>>();
    private int m_loadingCount;

    public bool IsLoadingTable
    {
        get { return m_loadingCount > 0; }
    }

    /// <summary>
    /// The row with this ID, or null when the table or the row is missing.
    /// </summary>
    public IExtensible GetEntry<TList>(int id) where TList : class, IExtensible
    {
        var table = GetTable<TList>();
        IExtensible row;
        return table != null && table.TryGetValue(id, out row) ? row : null;
    }

    public Dictionary<object, IExtensible> GetTable<TList>() where TList : class, IExtensible
    {
        Dictionary<object, IExtensible> table;
        if (!m_tables.TryGetValue(typeof(TList), out table))
        {
            Load<TList>(out _);
            m_tables.TryGetValue(typeof(TList), out table);
        }
        return table;
    }

    /// <summary>
    /// The table's row list (a List of rows, file order), or null when the table is missing.
    /// </summary>
    public object GetTableList<TList>() where TList : class, IExtensible
    {
        return GetTable<TList>() == null ? null : ListOf(m_lists[typeof(TList)]);
    }

    /// <summary>
    /// Loads the table and hands it to the callback: (table, null), or (null, error).
    /// </summary>
    public void LoadTable<TList>(Action<IExtensible, string> callback) where TList : class, IExtensible
    {
        string error = null;
        IExtensible list;
        if (!m_lists.TryGetValue(typeof(TList), out list))
        {
            list = Load<TList>(out error);
        }
        callback(list, error);
    }

    /// <summary>
    /// Indexes the table by the int property fieldName under mapName; where rows share a value the
    /// first in file order wins. A map already built is kept.
    /// </summary>
    public void GenMap<TList>(string mapName, string fieldName) where TList : class, IExtensible
    {
        if (m_maps.ContainsKey(mapName) || GetTable<TList>() == null)
        {
            return;
        }
        var map = new Dictionary<int, IExtensible>();
        foreach (IExtensible row in ListOf(m_lists[typeof(TList)]))
        {
            int key = (int)row.GetType().GetProperty(fieldName).GetValue(row, null);
            if (!map.ContainsKey(key))
            {
                map.Add(key, row);
            }
        }
        m_maps.Add(mapName, map);
    }

    public IExtensible GetEntryFromMap(string mapName, int key)
    {
        Dictionary<int, IExtensible> map;
        IExtensible row;
        return m_maps.TryGetValue(mapName, out map) && map.TryGetValue(key, out row) ? row : null;
    }

    private TList Load<TList>(out string error) where TList : class, IExtensible
    {
        string name = typeof(TList).Name;
        string updated = Path.Combine(EZFunTools.AvailablePath, UpdateType.Table.ToString(), name + ".bytes");
        string shipped = Application.streamingAssetsPath + "/TableData/"
            + TCoreSystem<I18nSys>.Instance.Lang.ToString().ToLower() + "/" + name + ".json";
        TList list = null;
        error = null;
        m_loadingCount++;
        try
        {
            if (File.Exists(updated))
            {
                using (var stream = File.OpenRead(updated))
                {
                    list = Serializer.Deserialize<TList>(stream);
                }
            }
            else if (File.Exists(shipped))
            {
                list = (TList)FromJson(typeof(TList), LitJson.JsonMapper.ToObject(File.ReadAllText(shipped)));
            }
            else
            {
                error = "no table file " + shipped;
            }
            if (list != null)
            {
                Index(list);
            }
        }
        catch (Exception e)
        {
            list = null;
            error = "table " + name + ": " + e.Message;
        }
        finally
        {
            m_loadingCount--;
        }
        if (error != null)
        {
            Debug.LogError(error);
        }
        return list;
    }

    private void Index(IExtensible list)
    {
        var table = new Dictionary<object, IExtensible>();
        PropertyInfo key = null;
        foreach (IExtensible row in ListOf(list))
        {
            key = key ?? KeyOf(row.GetType());
            table[key.GetValue(row, null)] = row;
        }
        m_lists[list.GetType()] = list;
        m_tables[list.GetType()] = table;
    }

    private static IList ListOf(IExtensible list)
    {
        return (IList)list.GetType().GetProperty("list").GetValue(list, null);
    }

    private static PropertyInfo KeyOf(Type rowType)
    {
        foreach (PropertyInfo p in rowType.GetProperties())
        {
            var member = (ProtoMemberAttribute)Attribute.GetCustomAttribute(p, typeof(ProtoMemberAttribute));
            if (member != null && member.Tag == 1)
            {
                return p;
            }
        }
        throw new InvalidDataException(rowType.Name + " has no tag 1");
    }

    /// <summary>
    /// Builds a value of type t from JSON: ints, strings, bools, nested contracts, and lists that the
    /// contracts expose get-only (filled in place, as protobuf-net does). Unknown fields are skipped,
    /// as the contracts keep unknown tags.
    /// </summary>
    private static object FromJson(Type t, LitJson.JsonData json)
    {
        if (t == typeof(int)) return (int)json;
        if (t == typeof(string)) return (string)json;
        if (t == typeof(bool)) return (bool)json;
        object obj = Activator.CreateInstance(t);
        foreach (string field in json.Keys)
        {
            PropertyInfo p = t.GetProperty(field);
            if (p == null)
            {
                continue;
            }
            if (p.CanWrite)
            {
                p.SetValue(obj, FromJson(p.PropertyType, json[field]), null);
                continue;
            }
            IList items = (IList)p.GetValue(obj, null);
            Type itemType = p.PropertyType.GetGenericArguments()[0];
            foreach (LitJson.JsonData item in json[field])
            {
                items.Add(FromJson(itemType, item));
            }
        }
        return obj;
    }
}
