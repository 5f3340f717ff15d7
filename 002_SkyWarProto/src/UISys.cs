/*
 * Manages the game's UI windows as a registered singleton system. It caches one prefab and at most
 * one live instance per relative window path, places instances under a persistent root object, and
 * drives each window's lifecycle callbacks in a fixed order. Initialize must run before any window
 * is opened, because it finds or creates the root, registers the plugins and loads the animation
 * template prefabs. Opening and closing notify every plugin before and after the window's own
 * callbacks, so plugins can react, for example by closing other windows. Separate helpers copy
 * template GeneralUIAnimator settings onto arbitrary transforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RegisterSystem(typeof (UISys))]
public class UISys : TCoreSystem<UISys>, IInitializeable
{
	private const float kCloseAnimationTimeOut = 3f;

	/// <summary>
	/// Relative path, resolved through GetWindowPath; ShowConfirm uses the same value as its
	/// default windowPath.
	/// </summary>
	public const string kDefaultConfirmWindowPath = "Common/confirm_ui_window";

	/// <summary>
	/// Another relative path that callers can pass as ShowConfirm's windowPath.
	/// </summary>
	public const string kOkOnlyConfirmWindowPath = "Common/confirm_ui_window_ok_only";

	private GameObject m_CacheUIRoot;

	private Camera m_uiCamera;

	/// <summary>
	/// Keyed by the relative path exactly as passed to OpenWindow. Entries survive closing, even
	/// with DestroyWhenClose, so the prefab is reused; only UnInitialize clears them.
	/// </summary>
	private Dictionary<string, UISys.UIData> m_dicUIData = new Dictionary<string, UISys.UIData>();

	/// <summary>
	/// Template animators read from prefab assets in Initialize; the copy and modify helpers take
	/// their settings from these arrays.
	/// </summary>
	private GeneralUIAnimator[] m_commonAni;

	private GeneralUIAnimator[] m_buildingLeftAni;

	private GeneralUIAnimator[] m_buildingRightAni;

	private GeneralUIAnimator[] m_shopAni;

	/// <summary>
	/// Plugins are called in list order for every open and close, so the registration order in
	/// Initialize decides which plugin acts first.
	/// </summary>
	public List<IUISysPlugin> m_plugins = new List<IUISysPlugin>();

	/// <summary>
	/// Set only through SetClickBldMoveBtnState; nothing in this class reads it.
	/// </summary>
	public bool m_isClickBldMoveBtn
	{
		get;
		private set;
	}

	public GameObject UIRoot
	{
		get
		{
			return this.m_CacheUIRoot;
		}
	}

	public Camera UICamera
	{
		get
		{
			// Looked up by tag on first access and cached. Unity's == null also catches a
			// destroyed camera, which triggers a new lookup. If no object carries the tag, the
			// chained GetComponent call throws.
			if (this.m_uiCamera == null)
			{
				this.m_uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
			}
			return this.m_uiCamera;
		}
	}

	public void Initialize()
	{
		// Reuses an existing scene object named UIRoot, or builds one on the UI layer with an
		// identity local transform.
		this.m_CacheUIRoot = GameObject.Find("UIRoot");
		if (this.m_CacheUIRoot == null)
		{
			this.m_CacheUIRoot = new GameObject("UIRoot");
			this.m_CacheUIRoot.AddComponent<RectTransform>();
			this.m_CacheUIRoot.layer = LayerMask.NameToLayer("UI");
			this.m_CacheUIRoot.transform.localScale = Vector3.one;
			this.m_CacheUIRoot.transform.localRotation = Quaternion.identity;
			this.m_CacheUIRoot.transform.localPosition = Vector3.zero;
		}
		// Keeps the root, and every window parented under it, alive across scene loads, so cached
		// instances in m_dicUIData stay valid.
		UnityEngine.Object.DontDestroyOnLoad(this.m_CacheUIRoot);
		this.m_plugins.Add(new DynamicSortingOrderMgr());
		this.m_plugins.Add(new StackedWindowMgr());
		this.m_plugins.Add(new UniqueWindowMgr());
		this.m_plugins.Add(new SceneWindowControlMgr());
		this.m_plugins.Add(new LastWindowHandleMgr());
		// The prefabs are loaded but not instantiated; their animators serve only as read-only
		// templates. BuildAnim must have children named "left" and "right".
		GameObject resource = GameUtils.LoadResource<GameObject>("UI/Window/Common/CommonAnim.prefab");
		this.m_commonAni = resource.GetComponentsInChildren<GeneralUIAnimator>();
		Transform transform = GameUtils.LoadResource<GameObject>("UI/Window/Common/BuildAnim.prefab").transform;
		this.m_buildingLeftAni = transform.Find("left").GetComponentsInChildren<GeneralUIAnimator>();
		this.m_buildingRightAni = transform.Find("right").GetComponentsInChildren<GeneralUIAnimator>();
		GameObject resource2 = GameUtils.LoadResource<GameObject>("UI/Window/Common/ShopAnim.prefab");
		this.m_shopAni = resource2.GetComponentsInChildren<GeneralUIAnimator>();
	}

	public void UnInitialize()
	{
		this.m_dicUIData.Clear();
	}

	/// <summary>
	/// For example, "Common/confirm_ui_window" becomes
	/// "Assets/XGame/Resources/UI/Window/Common/confirm_ui_window.prefab".
	/// </summary>
	public static string GetWindowPath(string winRelativePath)
	{
		return "Assets/XGame/Resources/UI/Window/" + winRelativePath + ".prefab";
	}

	/// <summary>
	/// Order of steps: load or reuse the prefab, instantiate if no live instance exists, plugin
	/// OnWillOpenWindow, store the layer, window OnWillOpenWindow, activate, OnOpenWindow with
	/// CheckGuide, OnWindowWillAppear, plugin OnWindowOpened, then the optional open animation.
	/// Returns null when the prefab cannot be loaded or lacks a BaseWindow.
	/// </summary>
	public BaseWindow OpenWindow(string resPath, bool animate, UILayer layer = UILayer.Invalid, params object[] openParams)
	{
		Debug.Log("open window:" + resPath);
		UISys.UIData uIData;
		// A failed first load logs an error and returns without creating a cache entry.
		if (!this.m_dicUIData.TryGetValue(resPath, out uIData))
		{
			GameObject gameObject = TCoreSystem<ResourceManager>.Instance.LoadResource(UISys.GetWindowPath(resPath), typeof(GameObject), null, null) as GameObject;
			if (gameObject == null)
			{
				Debug.LogError("no window at path:" + resPath);
				return null;
			}
			uIData = new UISys.UIData();
			uIData.m_ObjectPrefab = gameObject;
			this.m_dicUIData.Add(resPath, uIData);
		}
		bool flag = false;
		// There is no instance on the first open, or after an earlier close with DestroyWhenClose.
		if (uIData.m_UIInstance == null)
		{
			// The prefab reference is null here after a close that used UnrefResoruce, so it is
			// loaded again.
			if (uIData.m_ObjectPrefab == null)
			{
				uIData.m_ObjectPrefab = (TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/" + resPath + ".prefab", typeof(GameObject), null, null) as GameObject);
			}
			if (uIData.m_ObjectPrefab == null)
			{
				return null;
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(uIData.m_ObjectPrefab);
			// After parenting, the local transform is reset so the window sits at the root's
			// origin at unit scale.
			gameObject2.transform.SetParent(this.UIRoot.transform, true);
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localEulerAngles = Vector3.zero;
			RectTransform component = gameObject2.GetComponent<RectTransform>();
			if (component != null)
			{
				// Zero offsets make the rect's edges sit on its anchors, so a window with
				// stretched anchors fills the root.
				component.offsetMin = Vector2.zero;
				component.offsetMax = Vector2.zero;
				component.pivot = new Vector2(0.5f, 0.5f);
			}
			uIData.m_UIInstance = gameObject2.GetComponent<BaseWindow>();
			if (uIData.m_UIInstance == null)
			{
				Debug.LogError("window(" + resPath + ") doesn't have match script!");
				return null;
			}
			uIData.m_UIInstance.OnCreateWindow();
			// This is set after OnCreateWindow, so that callback cannot read m_ResPath yet.
			uIData.m_UIInstance.m_ResPath = resPath;
			flag = true;
		}
		else
		{
			flag = true;
		}
		// Plugins run before m_Layer is updated and receive the new layer only as an argument.
		// They may close other windows at this point.
		for (int i = 0; i < this.m_plugins.Count; i++)
		{
			this.m_plugins[i].OnWillOpenWindow(uIData.m_UIInstance, layer, openParams);
		}
		uIData.m_UIInstance.m_Layer = layer;
		if (uIData.m_UIInstance.gameObject.activeInHierarchy && !flag)
		{
			return uIData.m_UIInstance;
		}
		uIData.m_UIInstance.OnWillOpenWindow(openParams);
		// Activation comes after the window's OnWillOpenWindow, so that callback runs while a
		// newly created or closed window is still inactive.
		if (!uIData.m_UIInstance.gameObject.activeSelf)
		{
			uIData.m_UIInstance.gameObject.SetActive(true);
			flag = true;
		}
		if (flag)
		{
			uIData.m_UIInstance.OnOpenWindow(openParams);
			uIData.m_UIInstance.CheckGuide();
		}
		uIData.m_UIInstance.OnWindowWillAppear();
		for (int j = 0; j < this.m_plugins.Count; j++)
		{
			this.m_plugins[j].OnWindowOpened(uIData.m_UIInstance, layer, openParams);
		}
		// The open animation starts last, after every plugin has handled the opened window.
		if (animate)
		{
			uIData.m_UIInstance.OnStartOpenWindowAnimation(null);
		}
		return uIData.m_UIInstance;
	}

	public BaseWindow OpenWindow(string resPath, UILayer layer = UILayer.Invalid, params object[] openParams)
	{
		return this.OpenWindow(resPath, false, layer, openParams);
	}

	/// <summary>
	/// Finds each StackedWindowMgr among the plugins and clears win's stack in it.
	/// </summary>
	public void ClearStackedPlugin(BaseWindow win)
	{
		for (int i = 0; i < this.m_plugins.Count; i++)
		{
			StackedWindowMgr stackedWindowMgr = this.m_plugins[i] as StackedWindowMgr;
			if (stackedWindowMgr != null)
			{
				stackedWindowMgr.ClearWinStack(win);
			}
		}
	}

	/// <summary>
	/// Re-shows a window without any plugin callbacks, and only when m_open is false. It does not
	/// set m_open itself.
	/// </summary>
	public void ShowWindow(BaseWindow win)
	{
		Debug.Log("ShowWin:" + win.m_ResPath);
		if (!win.m_open)
		{
			Debug.Log("ShowWin Detail:" + win.m_ResPath);
			win.gameObject.SetActive(true);
			win.OnWindowWillAppear();
			win.OnStartOpenWindowAnimation(null);
		}
	}

	/// <summary>
	/// Deactivates the window only after its close animation reports completion. Plugins are not
	/// told and the cache entry is kept, so the window can be shown again.
	/// </summary>
	public void HideWindow(BaseWindow win)
	{
		win.m_open = false;
		win.OnStartCloseWindowAnimation(delegate
		{
			win.gameObject.SetActive(false);
		});
	}

	public void CloseWindow(BaseWindow win, bool animate, WindowFlag flag = WindowFlag.None)
	{
		this.CloseWindow(win.m_ResPath, animate, flag);
	}

	public void CloseWindow(BaseWindow win, WindowFlag flag = WindowFlag.None)
	{
		this.CloseWindow(win.m_ResPath, flag);
	}

	public void CloseWindow(string resPath, WindowFlag flag = WindowFlag.None)
	{
		this.CloseWindow(resPath, false, flag);
	}

	/// <summary>
	/// Plugins get OnWillCloseWindow before any close step, whether or not the close is animated.
	/// For a path that was never opened, no plugin is notified and the close does nothing.
	/// </summary>
	public void CloseWindow(string resPath, bool animate, WindowFlag flag = WindowFlag.None)
	{
		UISys.UIData uIData = null;
		if (this.m_dicUIData.TryGetValue(resPath, out uIData))
		{
			for (int i = 0; i < this.m_plugins.Count; i++)
			{
				this.m_plugins[i].OnWillCloseWindow(uIData.m_UIInstance);
			}
		}
		if (!animate)
		{
			this._DoCloseWindow(resPath, flag);
		}
		else
		{
			GameRoot.StartMonoCoroutine(this._CloseWindowAnimatedCoroutine(resPath, flag));
		}
	}

	/// <summary>
	/// Immediate close. Flags are bits and can be combined: DestroyWhenClose | UnrefResoruce
	/// destroys the instance and drops the prefab, so the next OpenWindow reloads and re-creates
	/// the window.
	/// </summary>
	private void _DoCloseWindow(string resPath, WindowFlag flag = WindowFlag.None)
	{
		Debug.Log("close window:" + resPath);
		UISys.UIData uIData = null;
		if (this.m_dicUIData.TryGetValue(resPath, out uIData))
		{
			if (uIData.m_ObjectPrefab != null && (flag & WindowFlag.UnrefResoruce) != WindowFlag.None)
			{
				uIData.m_ObjectPrefab = null;
			}
			if (uIData.m_UIInstance == null)
			{
				return;
			}
			// OnCloseWindow and deactivation are skipped for a window that is already inactive,
			// but plugins and OnWindowClosed still run.
			if (uIData.m_UIInstance.gameObject.activeSelf)
			{
				uIData.m_UIInstance.OnCloseWindow();
				uIData.m_UIInstance.gameObject.SetActive(false);
			}
			for (int i = 0; i < this.m_plugins.Count; i++)
			{
				this.m_plugins[i].OnWindowClosed(uIData.m_UIInstance);
			}
			uIData.m_UIInstance.OnWindowClosed();
			if ((flag & WindowFlag.DestroyWhenClose) != WindowFlag.None)
			{
				uIData.m_UIInstance.OnDestroyWindow();
				UnityEngine.Object.Destroy(uIData.m_UIInstance.gameObject);
				uIData.m_UIInstance = null;
			}
		}
	}

	/// <summary>
	/// Same sequence as _DoCloseWindow, except that the object stays active so a close animation
	/// can still play on it.
	/// </summary>
	private void _DoCloseWindowAfterAni(string resPath, WindowFlag flag = WindowFlag.None)
	{
		UISys.UIData uIData = null;
		if (this.m_dicUIData.TryGetValue(resPath, out uIData))
		{
			if (uIData.m_ObjectPrefab != null && (flag & WindowFlag.UnrefResoruce) != WindowFlag.None)
			{
				uIData.m_ObjectPrefab = null;
			}
			if (uIData.m_UIInstance == null)
			{
				return;
			}
			if (uIData.m_UIInstance.gameObject.activeInHierarchy)
			{
				uIData.m_UIInstance.OnCloseWindow();
			}
			for (int i = 0; i < this.m_plugins.Count; i++)
			{
				this.m_plugins[i].OnWindowClosed(uIData.m_UIInstance);
			}
			uIData.m_UIInstance.OnWindowClosed();
			if ((flag & WindowFlag.DestroyWhenClose) != WindowFlag.None)
			{
				uIData.m_UIInstance.OnDestroyWindow();
				UnityEngine.Object.Destroy(uIData.m_UIInstance.gameObject);
				uIData.m_UIInstance = null;
			}
		}
	}

	private IEnumerator _CloseWindowAnimatedCoroutine(string resPath, WindowFlag flag = WindowFlag.None)
	{
		// The destroy bit is masked out so the instance survives its animation. For example,
		// DestroyWhenClose | UnrefResoruce reaches the helper as UnrefResoruce alone, and the
		// destroy happens below.
		this._DoCloseWindowAfterAni(resPath, flag & ~WindowFlag.DestroyWhenClose);
		bool _animCompleted = false;
		// Real time is not affected by Time.timeScale, so the timeout still runs while the game is
		// paused.
		float _startCloseTime = Time.realtimeSinceStartup;
		UISys.UIData data = null;
		if (this.m_dicUIData.TryGetValue(resPath, out data))
		{
			data.m_UIInstance.OnStartCloseWindowAnimation(delegate
			{
				_animCompleted = true;
			});
		}
		// Checks once per end of frame until the animation callback fires or 3 seconds pass. A
		// timeout logs an error and then finishes the close anyway.
		while (!_animCompleted)
		{
			if (Time.realtimeSinceStartup - _startCloseTime >= 3f)
			{
				Debug.LogError("close window animation timeout:" + data.m_UIInstance.m_ResPath);
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		// If DestroyWhenClose was passed, the instance is destroyed here, after the animation.
		data.m_UIInstance.gameObject.SetActive(false);
		if ((flag & WindowFlag.DestroyWhenClose) != WindowFlag.None)
		{
			data.m_UIInstance.OnDestroyWindow();
			UnityEngine.Object.Destroy(data.m_UIInstance.gameObject);
			data.m_UIInstance = null;
		}
		yield break;
	}

	/// <summary>
	/// Passes the params only to a live instance. A path that was never opened or was destroyed is
	/// ignored, and no window is opened.
	/// </summary>
	public void RefreshWindow(string resPath, params object[] openParams)
	{
		UISys.UIData uIData = null;
		if (this.m_dicUIData.TryGetValue(resPath, out uIData) && uIData.m_UIInstance != null)
		{
			uIData.m_UIInstance.RefreshWindow(openParams);
		}
	}

	/// <summary>
	/// The message is the only open parameter. The window opens animated in the foreground layer.
	/// </summary>
	public void ShowMsg(string msg)
	{
		this.OpenWindow("Common/general_msg_window", true, UILayer.Forground, new object[]
		{
			msg
		});
	}

	/// <summary>
	/// Unlike ShowMsg, this path is not under Common/.
	/// </summary>
	public void ShowTip(string msg)
	{
		this.OpenWindow("general_tip_window", true, UILayer.Forground, new object[]
		{
			msg
		});
	}

	/// <summary>
	/// The callbacks are kept in static fields on HandleConfirmWindow, so only one set exists at a
	/// time. A second call made before the first is answered replaces them.
	/// </summary>
	public void ShowConfirm(string msg, Action confirmCallback, Action cancelCallback = null, string windowPath = "Common/confirm_ui_window", bool shouldCloseAfterConfirm = true)
	{
		HandleConfirmWindow.m_cancel_callback = cancelCallback;
		HandleConfirmWindow.m_confirm_callback = confirmCallback;
		HandleConfirmWindow.isCloseAfterClickConfirm = shouldCloseAfterConfirm;
		this.OpenWindow(windowPath, true, UILayer.Forground, new object[]
		{
			msg
		});
	}

	/// <summary>
	/// A null transform or any type other than the four listed does nothing.
	/// </summary>
	public void CopyGeneralUIAnimator(Transform trans, UIAniType type)
	{
		if (trans == null)
		{
			return;
		}
		UIAniType uIAniType = type;
		switch (uIAniType)
		{
		case UIAniType.Common:
			this.AddGeneralUIAnimator(trans, this.m_commonAni);
			return;
		case UIAniType.BuildingLeft:
			this.AddGeneralUIAnimator(trans, this.m_buildingLeftAni);
			return;
		case UIAniType.BuildingRight:
			this.AddGeneralUIAnimator(trans, this.m_buildingRightAni);
			return;
		default:
			if (uIAniType != UIAniType.Shop)
			{
				return;
			}
			this.AddGeneralUIAnimator(trans, this.m_shopAni);
			return;
		}
	}

	/// <summary>
	/// Adds one new component per template. Calling this twice on the same transform stacks
	/// duplicate animators.
	/// </summary>
	private void AddGeneralUIAnimator(Transform trans, GeneralUIAnimator[] animators)
	{
		this.InitTransByAniInfo(trans, animators);
		for (int i = 0; i < animators.Length; i++)
		{
			GeneralUIAnimator generalUIAnimator = trans.gameObject.AddComponent<GeneralUIAnimator>();
			this.InitGeneralAniValue(generalUIAnimator, animators[i]);
		}
	}

	/// <summary>
	/// Moves trans to the start pose of moving animators so nothing flashes at the final pose
	/// before playback.
	/// </summary>
	private void InitTransByAniInfo(Transform trans, GeneralUIAnimator[] animators)
	{
		for (int i = 0; i < animators.Length; i++)
		{
			// Scale and alpha from-values are applied only when enableMove is set, whatever
			// enableScale or enableAlpha say. If several templates enable movement, the last one
			// wins.
			if (animators[i].enableMove)
			{
				trans.localPosition = animators[i].fromPosition;
				trans.localScale = animators[i].fromScale;
				CanvasGroup canvasGroup = trans.GetOrAddComponent<CanvasGroup>();
				canvasGroup.alpha = animators[i].fromAlpha;
			}
		}
	}

	/// <summary>
	/// Overwrites the settings of animators already on the transform instead of adding new ones.
	/// </summary>
	public void ModifyGeneralUIAnimator(Transform trans, UIAniType type)
	{
		if (trans == null)
		{
			return;
		}
		UIAniType uIAniType = type;
		switch (uIAniType)
		{
		case UIAniType.Common:
			this.UpdateGeneralUIAnimator(trans, this.m_commonAni);
			return;
		case UIAniType.BuildingLeft:
			this.UpdateGeneralUIAnimator(trans, this.m_buildingLeftAni);
			return;
		case UIAniType.BuildingRight:
			this.UpdateGeneralUIAnimator(trans, this.m_buildingRightAni);
			return;
		default:
			if (uIAniType != UIAniType.Shop)
			{
				return;
			}
			this.UpdateGeneralUIAnimator(trans, this.m_shopAni);
			return;
		}
	}

	private void UpdateGeneralUIAnimator(Transform trans, GeneralUIAnimator[] animators)
	{
		// Pairs animators by index, including those on child objects. With 3 existing animators
		// and 2 templates, the first two are updated and the third is left unchanged.
		GeneralUIAnimator[] componentsInChildren = trans.GetComponentsInChildren<GeneralUIAnimator>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (i >= animators.Length)
			{
				return;
			}
			this.InitGeneralAniValue(componentsInChildren[i], animators[i]);
		}
	}

	/// <summary>
	/// Copies every setting field. The curve fields are AnimationCurve references, so the target
	/// shares the template's curve objects.
	/// </summary>
	private void InitGeneralAniValue(GeneralUIAnimator modifyAni, GeneralUIAnimator animator)
	{
		modifyAni.type = animator.type;
		modifyAni.autoPlay = animator.autoPlay;
		modifyAni.enableMove = animator.enableMove;
		modifyAni.fromPosition = animator.fromPosition;
		modifyAni.toPosition = animator.toPosition;
		modifyAni.moveCurve = animator.moveCurve;
		modifyAni.enableScale = animator.enableScale;
		modifyAni.fromScale = animator.fromScale;
		modifyAni.toScale = animator.toScale;
		modifyAni.scaleCurve = animator.scaleCurve;
		modifyAni.enableAlpha = animator.enableAlpha;
		modifyAni.fromAlpha = animator.fromAlpha;
		modifyAni.toAlpha = animator.toAlpha;
		modifyAni.alphaCurve = animator.alphaCurve;
		modifyAni.duration = animator.duration;
	}

	/// <summary>
	/// Returns null for a path that was never opened or whose instance was destroyed. Inactive
	/// instances are returned as well.
	/// </summary>
	public BaseWindow GetWindow(string path)
	{
		UISys.UIData uIData = null;
		if (this.m_dicUIData.TryGetValue(path, out uIData))
		{
			return uIData.m_UIInstance;
		}
		return null;
	}

	public void SetClickBldMoveBtnState(bool flag)
	{
		this.m_isClickBldMoveBtn = flag;
	}

	/// <summary>
	/// Loads and instantiates exactly as OpenWindow does, but without plugin or open callbacks.
	/// Does nothing if a live instance already exists.
	/// </summary>
	public void PreWarm(string resPath)
	{
		Debug.Log("PreWarm:" + resPath);
		UISys.UIData uIData;
		if (!this.m_dicUIData.TryGetValue(resPath, out uIData))
		{
			GameObject gameObject = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/" + resPath + ".prefab", typeof(GameObject), null, null) as GameObject;
			if (gameObject == null)
			{
				Debug.LogError("no window at path:" + resPath);
				return;
			}
			uIData = new UISys.UIData();
			uIData.m_ObjectPrefab = gameObject;
			this.m_dicUIData.Add(resPath, uIData);
		}
		if (uIData.m_UIInstance == null)
		{
			if (uIData.m_ObjectPrefab == null)
			{
				uIData.m_ObjectPrefab = (TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/" + resPath + ".prefab", typeof(GameObject), null, null) as GameObject);
			}
			if (uIData.m_ObjectPrefab == null)
			{
				Debug.LogError("prefab is null");
				return;
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(uIData.m_ObjectPrefab);
			gameObject2.transform.SetParent(this.UIRoot.transform, true);
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localEulerAngles = Vector3.zero;
			RectTransform component = gameObject2.GetComponent<RectTransform>();
			if (component != null)
			{
				component.offsetMin = Vector2.zero;
				component.offsetMax = Vector2.zero;
				component.pivot = new Vector2(0.5f, 0.5f);
			}
			uIData.m_UIInstance = gameObject2.GetComponent<BaseWindow>();
			if (uIData.m_UIInstance == null)
			{
				Debug.LogError("window(" + resPath + ") doesn't have match script!");
				return;
			}
			uIData.m_UIInstance.OnCreateWindow();
			uIData.m_UIInstance.m_ResPath = resPath;
			// Stays hidden until OpenWindow activates it. That call then runs the full open
			// sequence, starting with OnWillOpenWindow.
			this.SetActive(uIData.m_UIInstance, false);
		}
	}

	private void SetActive(BaseWindow w, bool active)
	{
		w.gameObject.SetActive(active);
	}

	/// <summary>
	/// Per-path cache record. The prefab and the instance can each be null on their own.
	/// </summary>
	private class UIData
	{
		public BaseWindow m_UIInstance;

		public GameObject m_ObjectPrefab;
	}
}
