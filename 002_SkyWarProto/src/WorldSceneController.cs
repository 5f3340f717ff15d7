/*
 * Ties the World scene's lifecycle to WorldSys. After loading, it enters WorldSys and publishes an
 * EnterWorldSceneEvent; before unloading it calls WillExit; on unload it calls Exit and drops the
 * cached camera.
 */
using UnityEngine;

public class WorldSceneController : SceneController
{
	private Camera m_mainCamera;

	public WorldSceneController() : base()
	{

	}

	public override string SceneName
	{
		get
		{
			return "World";
		}
	}

	public Camera MainCamera
	{
		get
		{
			// The camera is looked up once and cached, and the cache is cleared on unload so that
			// the next load finds that scene's camera.
			if (m_mainCamera == null)
			{
				m_mainCamera = Camera.main;
			}

			return m_mainCamera;
		}
	}

	public override void OnSceneLoaded()
	{
		base.OnSceneLoaded();
		TCoreSystem<WorldSys>.Instance.Enter();
		EnterWorldSceneEvent evt = GameEvents.Get<EnterWorldSceneEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}

	public override void OnWillUnloadScene()
	{
		base.OnWillUnloadScene();
		TCoreSystem<WorldSys>.Instance.WillExit();
	}

	public override void OnUnloadScene()
	{
		base.OnUnloadScene();
		TCoreSystem<WorldSys>.Instance.Exit();

		m_mainCamera = null;
	}
}
