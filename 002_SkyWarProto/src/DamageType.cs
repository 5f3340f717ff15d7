/// <summary>
/// Kind of damage shown by a damage popup.
/// </summary>
public enum DamageType
{
    Normal,
}
