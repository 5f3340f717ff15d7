/// <summary>
/// Game systems that open by level; the values match ResOpenFunction.ID.
/// </summary>
public enum GameSystemType
{
    Mail = 1,
    Shop = 2,
    Hero = 3,
    Explore = 4,
    Task = 5,
    Trade = 6,
    Order = 7,
}
