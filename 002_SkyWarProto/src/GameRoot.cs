using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start of the game, on the boot scene's object "_GameRoot". Awake creates every
/// [RegisterSystem] system (its TCoreSystem instance), sets their execute order and initializes
/// them; each frame it drives their Update, FixedUpdate and LateUpdate; on quit it uninitializes
/// them in reverse order. Start sets up the GM console's key listener (outside a release build)
/// and loads the Login scene.
/// </summary>
public class GameRoot : MonoBehaviour
{
    /// <summary>
    /// Systems that others need during their own Initialize, first ones first: the connections
    /// must exist before handlers register, the driven-data managers before their users, the RPC
    /// registry before demands, the scene manager before the windows and the world map subscribe
    /// to it, and the windows before a system opens one (TapTipSys). The rest follow by name.
    /// </summary>
    private static readonly string[] s_systemsFirst =
    {
        "TableLoader", "ResourceManager", "TimerSys", "NetworkSys", "DrivenDataSystem", "RpcSystem", "SceneMgr", "UISys"
    };

    public static GameRoot Instance { get; private set; }

    private readonly List<ICoreSystem> m_systems = new List<ICoreSystem>();

    /// <summary>
    /// The systems sorted for each SystemModuleType.
    /// </summary>
    private readonly List<ICoreSystem>[] m_ordered = new List<ICoreSystem>[(int)SystemModuleType.Count];

    public static Coroutine StartMonoCoroutine(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }

    public static void StopMonoCoroutine(Coroutine routine)
    {
        if (routine != null)
        {
            Instance.StopCoroutine(routine);
        }
    }

    public static void PrintConfig()
    {
        foreach (FieldInfo field in typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            Debug.Log("Constants." + field.Name + " = " + field.GetValue(null));
        }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        CreateSystems();
        for (int module = 0; module < m_ordered.Length; module++)
        {
            m_ordered[module] = Ordered((SystemModuleType)module);
        }
        foreach (ICoreSystem system in m_ordered[(int)SystemModuleType.Initializeable])
        {
            IInitializeable initializeable = system as IInitializeable;
            if (initializeable == null)
            {
                continue;
            }
            try
            {
                initializeable.Initialize();
            }
            catch (Exception e)
            {
                Debug.LogError("initialize " + system.GetType().Name + " failed");
                Debug.LogException(e);
            }
        }
    }

    private void Start()
    {
        // The GM console's key listener, as the GM button, outside a release build.
        if (!Constants.RELEASE)
        {
            GMWindowWakeupListener.Setup();
        }
        TCoreSystem<SceneMgr>.Instance.LoadScene("Login");
    }

    private void Update()
    {
        foreach (ICoreSystem system in m_ordered[(int)SystemModuleType.Updateable])
        {
            IUpdateable updateable = system as IUpdateable;
            if (updateable != null)
            {
                updateable.Update();
            }
        }
    }

    private void FixedUpdate()
    {
        foreach (ICoreSystem system in m_ordered[(int)SystemModuleType.FixedUpdateable])
        {
            IFixedUpdateable updateable = system as IFixedUpdateable;
            if (updateable != null)
            {
                updateable.FixedUpdate();
            }
        }
    }

    private void LateUpdate()
    {
        foreach (ICoreSystem system in m_ordered[(int)SystemModuleType.LateUpdateable])
        {
            ILateUpdateable updateable = system as ILateUpdateable;
            if (updateable != null)
            {
                updateable.LateUpdate();
            }
        }
    }

    private void OnApplicationQuit()
    {
        List<ICoreSystem> systems = m_ordered[(int)SystemModuleType.Initializeable];
        for (int i = systems.Count - 1; i >= 0; i--)
        {
            IInitializeable initializeable = systems[i] as IInitializeable;
            if (initializeable != null)
            {
                initializeable.UnInitialize();
            }
        }
    }

    /// <summary>
    /// A larger execute order runs earlier (ICoreSystem); equal orders keep the creation order.
    /// </summary>
    private List<ICoreSystem> Ordered(SystemModuleType type)
    {
        List<ICoreSystem> systems = new List<ICoreSystem>(m_systems);
        List<ICoreSystem> ordered = new List<ICoreSystem>(systems.Count);
        while (systems.Count > 0)
        {
            int best = 0;
            for (int i = 1; i < systems.Count; i++)
            {
                if (systems[i].GetExecuteOrder(type) > systems[best].GetExecuteOrder(type))
                {
                    best = i;
                }
            }
            ordered.Add(systems[best]);
            systems.RemoveAt(best);
        }
        return ordered;
    }

    private void CreateSystems()
    {
        List<Type> types = new List<Type>();
        foreach (Type type in typeof(GameRoot).Assembly.GetTypes())
        {
            RegisterSystemAttribute attribute = Attribute.GetCustomAttribute(type, typeof(RegisterSystemAttribute)) as RegisterSystemAttribute;
            if (attribute != null && !types.Contains(attribute.SystemType ?? type))
            {
                types.Add(attribute.SystemType ?? type);
            }
        }
        types.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));

        foreach (Type type in types)
        {
            ICoreSystem system = (ICoreSystem)typeof(TCoreSystem<>).MakeGenericType(type)
                .GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
            int order = s_systemsFirst.Length - Array.IndexOf(s_systemsFirst, type.Name);
            if (order > s_systemsFirst.Length)
            {
                order = 0;
            }
            for (int module = 0; module < (int)SystemModuleType.Count; module++)
            {
                system.SetExecuteOrder((SystemModuleType)module, order);
            }
            m_systems.Add(system);
        }
    }
}
