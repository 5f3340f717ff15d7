/// <summary>
/// Building shop tab; the values match ResBuildingShop.shopTab.
/// </summary>
public enum BuildingShopTab
{
    Production = 1,
    Resource = 2,
    Miscellaneous = 3,
    Ornamental = 4,
}
