/*
 * Tracks which world buildings and troops are visible around the camera and tells the world map
 * server where the camera is. Init creates the visible-object index, hooks handlers for actor
 * creation and the troop-back event, and each created actor is recorded and then passed to
 * LoadDelegate.OnObjAppear. UpdateCamPosition sends the rounded iso x/z to the server on its first
 * call, and later only when the camera has moved more than MoveDeltaTriggerLoad or force is set.
 * On such a reload it removes buildings and troops outside a square around the camera, but keeps
 * the player's own city and troops. LoadDelegate must be set before actors are created or removed.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using System;
using GenericPool;

/// <summary>
/// 1.处理viewPort变化，2.云端同步数据
/// </summary>
public class MapObjectsLoader
{
	/// <summary>
	/// Half the side of the square kept around the camera; 50 gives a 100 by 100 area.
	/// </summary>
	public float ExtraLoadExtend = 50;
	/// <summary>
	/// A float field, so it starts at 0 unless assigned, and then any nonzero move triggers a
	/// reload.
	/// </summary>
	public float MoveDeltaTriggerLoad;

	private Vector3 m_previousLoadedCameraIsoPos;

	private Rect m_currentVisibleViewport;
	private VisibleMapObjectsMgr m_visibleObjectsMgr;

	/// <summary>
	/// The first update always notifies the server and skips the removal pass.
	/// </summary>
	private bool m_isFirstLoad = true;

	public void Init()
	{
		m_visibleObjectsMgr = new VisibleMapObjectsMgr();

		ActorFactory<WorldBuilding>.Instance.OnActorCreateEvent.RegisterHandler(OnMapBuildingAdded);
		ActorFactory<WorldTroop>.Instance.OnActorCreateEvent.RegisterHandler(OnMapTroopAdded);
		ActorFactory<WorldMine>.Instance.OnActorCreateEvent.RegisterHandler(null);

		// add event listener
		TCoreSystem<EventSys>.Instance.AddListener<WorldTroopBackEvent>(OnWorldTroopBackEvent);
	}

	public void Clean()
	{
		ActorFactory<WorldTroop>.Instance.OnActorCreateEvent.UnregisterHandler(OnMapTroopAdded);
		ActorFactory<WorldBuilding>.Instance.OnActorCreateEvent.UnregisterHandler(OnMapBuildingAdded);

		// remove event listener
		TCoreSystem<EventSys>.Instance.RemoveListener<WorldTroopBackEvent>(OnWorldTroopBackEvent);

		m_visibleObjectsMgr.Clear();
	}

	public IMapObjectsLoaderDelegate LoadDelegate
	{
		get;
		set;
	}

	private void NotifyCameraMovedTo(int x, int y)
	{
		// iBEnter is set to 1, and the point goes over the world map server connection.
		SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.MsgType.MSGTYPE_CS_ENTERBIGMAP_NC);
		SkyWarProto.CSEnterBigMapNC2S body = msg.stBody.stEnterBigMapNC2S;
		body.iBEnter = 1;
		SkyWarProto.BMPoint point = new SkyWarProto.BMPoint();
		point.ix = x;
		point.iy = y;
		body.stPoint = point;

		TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
	}

	public void UpdateCamPosition(Vector3 isoPos, bool force = false)
	{
		// The rect lies in iso x/z; for example, isoPos (120, 0, 80) with 50 gives x from 70 to
		// 170 and y from 30 to 130.
		Rect rect = new Rect(isoPos.x - ExtraLoadExtend, isoPos.z - ExtraLoadExtend, ExtraLoadExtend * 2, ExtraLoadExtend * 2);

		if (m_isFirstLoad)
		{
			m_previousLoadedCameraIsoPos = isoPos;
			m_isFirstLoad = false;

			NotifyCameraMovedTo(Mathf.RoundToInt(isoPos.x), Mathf.RoundToInt(isoPos.z));
		}
		else
		{
			float deltaMoving = (isoPos - m_previousLoadedCameraIsoPos).magnitude;

			if (force || deltaMoving > MoveDeltaTriggerLoad)
			{
				m_previousLoadedCameraIsoPos = isoPos;

				NotifyCameraMovedTo(Mathf.RoundToInt(isoPos.x), Mathf.RoundToInt(isoPos.z));
				PoolManager pm = PoolManager.Instance;
				// Entities are first gathered into a pooled list, because RemoveObj changes the
				// dictionaries that the enumerator below is walking.
				List<WorldEntity> removeList = pm.GetObject<List<WorldEntity>>();

				var dict = m_visibleObjectsMgr.GetObjectsEnumerator();
				while (dict.MoveNext())
				{
					var obj = dict.Current;
					if (obj is WorldBuilding)
					{
						//ignore self city
						if (obj.Id == TCoreSystem<WorldSys>.Instance.MyCityInfo.Id)
						{
							continue;
						}
						Vector2 pos = obj.Position;
						if (!rect.Contains(pos))
						{
							removeList.Add(obj);
						}
					}
					else if (obj is WorldTroop)
					{
						WorldTroop wobj = (obj as WorldTroop);
						//ignore self troop
						if (wobj.RoleId == (long)TCoreSystem<GameDataMgr>.Instance.UID)
						{
							continue;
						}

						Vector2 pos = wobj.Position;
						if (!rect.Contains(pos))
						{
							removeList.Add(obj);
						}
					}
				}

				for (int i = 0; i < removeList.Count; i++)
				{
					var o = removeList[i];
					RemoveObj(o);
				}

				// The list is emptied before it goes back, so the pool hands out an empty list
				// next time.
				removeList.Clear();
				pm.ReturnObject(removeList);
			}
		}
	}

	/// <summary>
	/// Forgets the entity, tells the delegate, then destroys the actor by Id through the factory
	/// for its type; other entity types are only dropped from the index and reported.
	/// </summary>
	private void RemoveObj(WorldEntity objToRemove)
	{
		m_visibleObjectsMgr.Remove(objToRemove);
		LoadDelegate.OnObjDisappear(objToRemove);

		if (objToRemove is WorldBuilding)
		{
			Debug.Log("Remove city:" + objToRemove.Id);
			ActorFactory<WorldBuilding>.Instance.DestroyActor(objToRemove.Id);
		}
		else if (objToRemove is WorldTroop)
		{
			Debug.Log("Remove troop:" + objToRemove.Id);
			ActorFactory<WorldTroop>.Instance.DestroyActor(objToRemove.Id);
		}
	}

	/// <summary>
	/// A repeated creation logs an error and returns, so the delegate is never told twice about the
	/// same entity.
	/// </summary>
	private void OnMapBuildingAdded(SceneActor buildingActor)
	{
		WorldEntity entity = buildingActor as WorldEntity;
		if (m_visibleObjectsMgr.Contains(entity))
		{
			Debug.LogError("building actor already exist in visible dict");
			return;
		}
		m_visibleObjectsMgr.Add(entity);
		LoadDelegate.OnObjAppear(buildingActor);
	}

	private void OnMapTroopAdded(SceneActor troop)
	{
		WorldEntity entity = troop as WorldEntity;
		if (m_visibleObjectsMgr.Contains(entity))
		{
			Debug.LogError("building actor already exist in visible dict");
			return;
		}

		m_visibleObjectsMgr.Add(entity);
		LoadDelegate.OnObjAppear(troop);
		Debug.Log("Troop Appear:" + troop.m_SerialID);
	}

	/// <summary>
	/// A returning troop is removed wherever it is, without the position check.
	/// </summary>
	private void OnWorldTroopBackEvent(WorldTroopBackEvent evt)
	{
		RemoveObj(evt.TheTroop);
	}
}
