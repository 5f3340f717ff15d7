/// <summary>
/// Kinds of task reward: the ResItem.type of a hero card (as ItemType.Hero).
/// </summary>
public enum GameResourceType
{
    Hero = 8,
}
