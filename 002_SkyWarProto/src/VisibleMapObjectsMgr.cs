/*
 * Keeps a two-level index of visible world entities, first by actor type and then by Id, so an Id
 * only needs to be unique within its type. Add creates the inner dictionary the first time a type
 * appears, and it logs an error instead of replacing a duplicate Id. Remove logs an error when the
 * type or the Id is missing. GetObjectsEnumerator lazily yields every entity, and the dictionaries
 * must not change while it is being walked. Clear empties each inner dictionary but keeps it for
 * later adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisibleMapObjectsMgr
{
	private Dictionary<ActorType, Dictionary<int, WorldEntity>> m_rootDict;

	public VisibleMapObjectsMgr()
	{
		m_rootDict = new Dictionary<ActorType, Dictionary<int, WorldEntity>>();
	}

	public IEnumerator<WorldEntity> GetObjectsEnumerator()
	{
		var e = m_rootDict.GetEnumerator();
		while (e.MoveNext())
		{
			var d = e.Current.Value;
			var de = d.GetEnumerator();
			while (de.MoveNext())
			{
				var obj = de.Current.Value;
				yield return obj;
			}
		}
	}

	public void Remove(WorldEntity obj)
	{
		ActorType type = obj.GetSceneActorType();
		Dictionary<int, WorldEntity> dict = null;
		if (m_rootDict.TryGetValue(type, out dict))
		{
			if (dict.ContainsKey(obj.Id))
			{
				dict.Remove(obj.Id);
			}
			else
			{
				Debug.LogError("do not contains the obj");
			}
		}
		else
		{
			Debug.LogError("do not contains the dict for type:" + type);
		}
	}

	public bool Contains(WorldEntity obj)
	{
		ActorType type = obj.GetSceneActorType();
		Dictionary<int, WorldEntity> dict = null;
		return m_rootDict.TryGetValue(type, out dict) && dict.ContainsKey(obj.Id);
	}

	public void Add(WorldEntity obj)
	{
		ActorType type = obj.GetSceneActorType();
		Dictionary<int, WorldEntity> dict = null;
		if (!m_rootDict.TryGetValue(type, out dict))
		{
			dict = new Dictionary<int, WorldEntity>();
			m_rootDict.Add(type, dict);
		}

		if (dict.ContainsKey(obj.Id))
		{
			Debug.LogError("existed obj:" + obj.Id);
		}
		else
		{
			dict.Add(obj.Id, obj);
		}
	}

	public void Clear()
	{
		var e = m_rootDict.GetEnumerator();
		while (e.MoveNext())
		{
			var d = e.Current.Value;
			d.Clear();
		}
	}
}
