/// <summary>
/// Base of every core system: one instance per type, reached through Instance.
/// GameRoot creates the systems marked [RegisterSystem] and drives their frame functions.
/// </summary>
public abstract class TCoreSystem<T> : ICoreSystem where T : class, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new T();
            }
            return s_Instance;
        }
    }

    private readonly int[] m_ExecuteOrder = new int[(int)SystemModuleType.Count];

    public int GetExecuteOrder(SystemModuleType type)
    {
        return m_ExecuteOrder[(int)type];
    }

    public void SetExecuteOrder(SystemModuleType type, int value)
    {
        m_ExecuteOrder[(int)type] = value;
    }

    public virtual void Reset()
    {
    }
}
