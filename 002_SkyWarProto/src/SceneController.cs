/*
 * Base for per-scene controllers, identified by SceneName, that the scene manager calls around
 * unloading and loading. The default SetupAsync fakes about one second of setup: it reports
 * clamped progress each frame, for example 0.3, 0.6, 0.9 and then 1.0 at 0.3 s per frame, followed
 * by a final call with isDone true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class SceneController
{
	public delegate void SetupProgressHandler(float percent, bool isDone);

	public abstract string SceneName
	{
		get;
	}

	protected SceneController()
	{
	}

	public virtual void OnSceneLoaded()
	{
	}

	public virtual void OnUnloadScene()
	{
	}

	public virtual void OnWillUnloadScene()
	{
	}

	public virtual IEnumerator SetupAsync(SetupProgressHandler progressHandler)
	{
		float loadTime = 0f;
		while (loadTime < 1)
		{
			loadTime += Time.deltaTime;
			if (loadTime > 1)
			{
				loadTime = 1;
			}
			if (progressHandler != null)
			{
				progressHandler(loadTime, false);
			}
			yield return null;
		}
		if (progressHandler != null)
		{
			progressHandler(1, true);
		}
	}
}
