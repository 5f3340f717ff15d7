/// <summary>
/// ResText ids of hero messages.
/// </summary>
public enum TextEnum
{
    TXT_HERO_CONDITION_ERROR = 202820,
}
