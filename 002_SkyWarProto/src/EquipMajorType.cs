/// <summary>
/// Equipment tab; the values match ResEquipment.majortype.
/// </summary>
public enum EquipMajorType
{
    All = 0,
    Weapon = 1,
    Equip = 2,
    Decoration = 3,
}
