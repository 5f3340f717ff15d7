/// <summary>
/// Building config IDs with their own behaviour (see Building.CreateBuildingComponent).
/// </summary>
public enum BuildingID
{
    HomeBase = 1,
    Gongzuowu = 17,
    CommandCenter = 18,
    zhaomuchu = 19,
    zhihuichu = 21,
}
