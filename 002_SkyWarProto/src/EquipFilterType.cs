/// <summary>
/// Equipment slot filter, grouped under EquipMajorType.
/// </summary>
public enum EquipFilterType
{
    NearWeapon = 1,
    RemoteWeapon = 2,
    Hat = 3,
    Clothing = 4,
    Trousers = 5,
    Boots = 6,
    Necklace = 7,
    Medal = 8,
    Bracelet = 9,
}
