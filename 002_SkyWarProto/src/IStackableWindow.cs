/// <summary>
/// Windows that give a string key used for stacking.
/// </summary>
public interface IStackableWindow
{
    string GetStackKey();
}
