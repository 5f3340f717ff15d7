/// <summary>
/// A countdown as CountdownSys hands it out; passed back to CountdownSys.UnRegister.
/// </summary>
public interface ICountDown
{
}
