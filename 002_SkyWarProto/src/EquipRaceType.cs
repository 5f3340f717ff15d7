/// <summary>
/// Equipment race; the values match ResEquipment.racetype. Terran and Mechanical name the same races as Human and Mech.
/// </summary>
public enum EquipRaceType
{
    Human = 1,
    Mech = 2,
    Terran = Human,
    Mechanical = Mech,
}
