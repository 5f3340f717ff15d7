/*
 * Keeps one SceneController per scene name and loads scenes through ResourceManager, calling
 * controller hooks in order: OnWillUnloadScene, OnUnloadScene, setup, then OnSceneLoaded. The
 * transition events fire around the switch. The asynchronous path splits progress into 80% loading
 * and 20% controller setup. The overloads that take an IEnhancedSceneLoadProgressHandler wrap that
 * load in prepare and after coroutines, and the window overloads open a loading UI that must
 * implement that interface. Initialize must run before Register, GetSceneController or any load,
 * since all of them use the dictionary it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


[RegisterSystem(typeof(SceneMgr))]
public class SceneMgr : TCoreSystem<SceneMgr>, IInitializeable
{
    /// <summary>
    /// Receives a status message, an error string, overall progress from 0 to 1, and whether the
    /// whole load has finished.
    /// </summary>
    public delegate void SceneLoadingHandler(string loadingPhaseMsg, string error, float progress, bool isDone);
    public delegate void SceneTransitionHandler(string fromScene, string toScene);

    // Trigger before a scene transition has happened
    public event SceneTransitionHandler onSceneWillTransition;
    // Trigger after a scene transition has happened
    public event SceneTransitionHandler onSceneDidTransition;

    private Dictionary<string, SceneController> m_sceneControllerDict;
    private SceneController m_currentSceneController;

    public SceneMgr() : base()
    {
    }

    public void Initialize()
    {
        // Creates a fresh dictionary each time, dropping controllers registered earlier, then
        // registers the seven built-in scene controllers.
        m_sceneControllerDict = new Dictionary<string, SceneController>();

        Register(new LoginSceneController());
        Register(new MainLandSceneController());
        Register(new WorldSceneController());
        Register(new FightSceneController());
        Register(new StorySceneController());
        Register(new Story2SceneController());
        Register(new Story3SceneController());
    }

    public void UnInitialize()
    {
        m_sceneControllerDict = null;
    }

    public SceneController CurrentSceneController
    {
        get { return m_currentSceneController; }
    }

    public void Register(SceneController controller)
    {
        string sceneName = controller.SceneName;
        // Keyed by SceneName; a duplicate is logged and ignored, so the first controller
        // registered for a name wins.
        if (m_sceneControllerDict.ContainsKey(sceneName))
        {
            Debug.LogError("sceneController for sceneName exist:" + sceneName);
            return;
        }
        m_sceneControllerDict.Add(sceneName, controller);
    }

    /// <summary>
    /// The current controller hears OnWillUnloadScene before loading starts, but OnUnloadScene only
    /// once ResourceManager reports the load done. The will-transition event fires before the
    /// current controller is replaced, so its fromScene is the old scene. A scene without a
    /// registered controller still loads, and _SetupSceneControllerAsync then finishes it straight
    /// away.
    /// </summary>
    public void LoadSceneAsync(string sceneName, SceneLoadingHandler handler)
    {
        if (m_currentSceneController != null)
        {
            m_currentSceneController.OnWillUnloadScene();
        }
        var targetController = TCoreSystem<SceneMgr>.Instance.GetSceneController(sceneName);
        var asyncOperation = TCoreSystem<ResourceManager>.Instance.LoadSceneAsync(
            name: sceneName,
            progressHandler: (name, error, progress, isDone) =>
            {
                Debug.Log("SCENE MGR:load scene progress:" + progress);
                if (handler != null)
                {
                    // Loading progress is scaled into the first 80%, so a reported 0.5 shows as
                    // 0.4. isDone stays false here even on the last load callback, because
                    // completion is reported only after setup.
                    handler("Loading Scene:" + name, error, progress * 0.8f, false);
                }
                if (isDone)
                {
                    if (m_currentSceneController != null)
                    {
                        m_currentSceneController.OnUnloadScene();
                    }
                    NotifyWillLoadScene(sceneName);
                    m_currentSceneController = targetController;
                    // Controller setup then fills the last 20% and calls OnSceneLoaded and the
                    // did-transition event when it ends.
                    var coroutine = _SetupSceneControllerAsync(targetController, handler);

                    if (coroutine != null)
                    {
                        GameRoot.StartMonoCoroutine(coroutine);
                    }
                    else
                    {
                        if (handler != null)
                        {
                            handler("Loading Finished", error, 1.0f, true);
                        }
                        targetController.OnSceneLoaded();
                        NotifyDidLoadScene(sceneName);
                    }
                }
            }
        );
        //setup finished, can active scene
        asyncOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// 使用progressHandler来处理加载进度等参数
    /// </summary>
    public void LoadSceneAsync(string sceneName, ISceneLoadProgressHandler progressHandler)
    {
        if (progressHandler == null)
        {
            Debug.LogError("progressHandler is null");
            return;
        }
        // Adapts the interface to the delegate overload; a null handler is logged and nothing is
        // loaded.
        LoadSceneAsync(sceneName, new SceneLoadingHandler(progressHandler.OnLoadProgress));
    }

    public void LoadSceneAsync(string sceneName, IEnhancedSceneLoadProgressHandler progressHandler)
    {
        // Starts a coroutine on GameRoot, so the load begins only after the handler's prepare
        // coroutine has been stepped through.
        GameRoot.StartMonoCoroutine(this.GetLoadAsyncCoroutine(sceneName, progressHandler));
    }

    public void LoadScene(string sceneName, IEnhancedSceneLoadProgressHandler progressHandler)
    {
        // Starts the same coroutine as the LoadSceneAsync overload above, so it also takes the
        // asynchronous path.
        GameRoot.StartMonoCoroutine(this.GetLoadAsyncCoroutine(sceneName, progressHandler));
    }

    private IEnumerator GetLoadCoroutine(string sceneName,
                                         IEnhancedSceneLoadProgressHandler progressHandler)
    {
        // Each MoveNext is given a whole frame and the value yielded by the inner coroutine is
        // ignored, so a nested wait such as WaitForSeconds lasts one frame here.
        var prepareCoroutine = progressHandler.PrepareLoadCoroutine();
        while (prepareCoroutine.MoveNext())
        {
            yield return null;
        }

        // Unlike the asynchronous path, listeners are notified and the old controller is fully
        // unloaded before the load is requested.
        NotifyWillLoadScene(sceneName);

        if (m_currentSceneController != null)
        {
            m_currentSceneController.OnWillUnloadScene();
            m_currentSceneController.OnUnloadScene();
        }

        bool loadFinished = false;
        TCoreSystem<ResourceManager>.Instance.LoadScene(
            name: sceneName,
            progressHandler: (name, error, progress, isDone) =>
            {
                if (isDone)
                {
                    // The controller is looked up only on completion, so an unregistered scene
                    // leaves m_currentSceneController null and skips OnSceneLoaded.
                    var targetController = TCoreSystem<SceneMgr>.Instance.GetSceneController(sceneName);
                    m_currentSceneController = targetController;
                    if (targetController != null)
                    {
                        //setup succeed
                        targetController.OnSceneLoaded();
                    }
                    NotifyDidLoadScene(sceneName);
                    loadFinished = true;
                }
            }
        );

        // Waits frame by frame for the isDone callback before running the after coroutine.
        while (!loadFinished)
        {
            yield return null;
        }

        var afterCoroutine = progressHandler.AfterLoadCoroutine();
        while (afterCoroutine.MoveNext())
        {
            yield return null;
        }

    }
    
    private IEnumerator GetLoadAsyncCoroutine(string sceneName,
                                         IEnhancedSceneLoadProgressHandler progressHandler)
    {
        var prepareCoroutine = progressHandler.PrepareLoadCoroutine();
        while (prepareCoroutine.MoveNext())
        {
            yield return null;
        }

        bool loadFinished = false;
        // Forwards every progress report to the handler unchanged and flags completion from the
        // single callback that has isDone true.
        this.LoadSceneAsync(sceneName, new SceneLoadingHandler(delegate(string name, string error, float progress, bool isDone)
        {
            progressHandler.OnLoadProgress(name, error, progress, isDone);
            if (isDone)
            {
                loadFinished = true;
            }
        }));

        while (!loadFinished)
        {
            yield return null;
        }
        
        // Runs only after OnSceneLoaded and the did-transition event, since those happen before
        // the final isDone report.
        var afterCoroutine = progressHandler.AfterLoadCoroutine();
        while (afterCoroutine.MoveNext())
        {
            yield return null;
        }
    }

    public void LoadSceneAsync(string sceneName, string loadingWindowName = "loading_ui_window")
    {
        // The window is opened on the foreground layer before the type check; if it does not
        // implement the handler interface, an error is logged and no load starts.
        BaseWindow window = TCoreSystem<UISys>.Instance.OpenWindow(loadingWindowName, UILayer.Forground);
        IEnhancedSceneLoadProgressHandler handler = window as IEnhancedSceneLoadProgressHandler;
        if (handler == null)
        {
            Debug.LogError("window in `" + loadingWindowName + "` not implement IEnhancedSceneLoadProgressHandler");
            return;
        }
        LoadSceneAsync(sceneName, handler);
    }

    private void NotifyWillLoadScene(string sceneName)
    {
        if (onSceneWillTransition != null)
        {
            var controller = m_currentSceneController;
            // Reads the controller before it is replaced, so fromScene is the scene being left, or
            // null if none was set.
            string fromScene = controller != null ? controller.SceneName : null;
            onSceneWillTransition(fromScene, sceneName);
        }
    }

    private void NotifyDidLoadScene(string sceneName)
    {
        if (onSceneDidTransition != null)
        {
            var controller = m_currentSceneController;
            // toScene comes from the current controller, not from the argument, and fromScene is
            // always null; an unregistered scene therefore gives a null toScene.
            string toScene = controller != null ? controller.SceneName : null;
            onSceneDidTransition(null, toScene);
        }
    }

    public void LoadScene(string sceneName)
    {
        // Notifies listeners and unloads the current controller before the load request, in the
        // same order as GetLoadCoroutine.
        this.NotifyWillLoadScene(sceneName);

        if (m_currentSceneController != null)
        {
            m_currentSceneController.OnWillUnloadScene();
            m_currentSceneController.OnUnloadScene();
        }

        TCoreSystem<ResourceManager>.Instance.LoadScene(
			name:sceneName,
			progressHandler:(name, error, progress, isDone) =>
				{
					if (isDone)
					{
						var targetController = TCoreSystem<SceneMgr>.Instance.GetSceneController(sceneName);
						m_currentSceneController = targetController;
						// Here both OnSceneLoaded and the did-transition event are skipped when
						// the scene has no registered controller.
						if (targetController != null)
						{
							//setup succeed
							targetController.OnSceneLoaded();
						    NotifyDidLoadScene(sceneName);
						}
					}
				}
			);
    }

    public void LoadSceneWithUI(string sceneName, string loadingWindowName = "loading_ui_window")
    {
        BaseWindow window = TCoreSystem<UISys>.Instance.OpenWindow(loadingWindowName, UILayer.Forground);
        IEnhancedSceneLoadProgressHandler handler = window as IEnhancedSceneLoadProgressHandler;
        if (handler == null)
        {
            Debug.LogError("window in `" + loadingWindowName + "` not implement IEnhancedSceneLoadProgressHandler");
            return;
        }
        // Same check as the LoadSceneAsync window overload, but continues through LoadScene with
        // the handler.
        LoadScene(sceneName, handler);
    }

    public SceneController GetSceneController(string sceneName)
    {
        SceneController controller = null;
        // Returns null for an unknown name instead of throwing.
        if (m_sceneControllerDict.TryGetValue(sceneName, out controller))
        {
            return controller;
        }
        return null;
    }

    private IEnumerator _SetupSceneControllerAsync(SceneController controller, SceneLoadingHandler handler)
    {
        // With no controller the load is reported finished at once, and listeners receive a
        // did-transition with null toScene.
        if (controller == null)
        {
            if (handler != null)
            {
                handler("Finished", string.Empty, 1.0f, true);
            }
            NotifyDidLoadScene(null);
            yield break;
        }
        IEnumerator setupCoroutine = controller.SetupAsync(delegate(float progress, bool isDone)
        {
            if (handler != null)
            {
                // Setup progress fills the last 20%: a setup value of 0.5 becomes 0.5 × 0.2 + 0.8
                // = 0.9, and the setup's own isDone is not passed on.
                handler("Initializing...", null, progress * 0.2f + 0.8f, false);
            }
        });

        // Steps the setup coroutine one MoveNext per frame, ignoring whatever it yields.
        while (setupCoroutine.MoveNext())
        {
            yield return null;
        }

        // Completion is reported to the handler before OnSceneLoaded runs, and listeners are
        // notified last.
        if (handler != null)
        {
            handler("Finished", string.Empty, 1.0f, true);
        }
        controller.OnSceneLoaded();
        NotifyDidLoadScene(controller.SceneName);
    }
}
