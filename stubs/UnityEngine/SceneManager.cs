// Stand-in for the Unity engine (not the engine): scenes. Loading a scene destroys what is not DontDestroyOnLoad and
// instantiates the scene view file Assets/XGame/Scenes/<name>.scene (the prefab format, one top-level object per
// path without '/') when it exists; otherwise the scene is empty.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { name = "" };

        public static Scene GetActiveScene() => s_Active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.m_Complete = () => Load(sceneName);
            EngineLoop.Operations.Add(op);
            return op;
        }

        static void Load(string sceneName)
        {
            foreach (var go in EngineLoop.Roots.ToArray())
                if (!go.m_DontDestroy) EngineLoop.DestroyNow(go);
            s_Active = new Scene { name = sceneName };
            string file = AssetLoader.FullPath("Assets/XGame/Scenes/" + sceneName + ".scene");
            if (File.Exists(file))
            {
                var container = Cloner.CloneTree(AssetLoader.ReadView(file, sceneName), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                var tops = new List<Transform>(container.m_Transform.m_Children);
                foreach (var t in tops) { t.m_Parent = null; EngineLoop.Roots.Add(t.m_GameObject); }
                foreach (var t in tops) Cloner.ActivateTree(t.m_GameObject);
            }
            Debug.Log("Loaded scene " + sceneName);
        }
    }
}
