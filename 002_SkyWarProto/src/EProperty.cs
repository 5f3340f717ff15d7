/// <summary>
/// Hero property ids in battle logs (ceProID).
/// </summary>
public enum EProperty
{
    EP_HP = 1,
}
