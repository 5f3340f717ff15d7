/// <summary>
/// Lifecycle and frame hooks a system can opt into: initialize, uninitialize, update, fixed update
/// and late update.
/// </summary>
public interface IInitializeable
{
    void Initialize();

    void UnInitialize();
}

public interface IUpdateable
{
    void Update();
}

public interface IFixedUpdateable
{
    void FixedUpdate();
}

public interface ILateUpdateable
{
    void LateUpdate();
}
