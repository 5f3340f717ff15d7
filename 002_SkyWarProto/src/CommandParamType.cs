/// <summary>
/// Target kind of a world-map command (ieUnitType): 0 a city, 1 a mine dispatch, 2 a city's
/// resources (spy).
/// </summary>
public enum CommandParamType
{
    CPTCity = 0,
    CPTMineDistpatch = 1,
    CPTCityResource = 2,
}
