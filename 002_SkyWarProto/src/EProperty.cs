/// <summary>
/// Hero property ids in battle logs (ceProID); HP is 0, as HeroSkillDisplay reads it too.
/// </summary>
public enum EProperty
{
    EP_HP = 0,
}
