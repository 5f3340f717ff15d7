/// <summary>
/// Currencies by item config id.
/// </summary>
public enum CurrencyType
{
    Gold = 10000,
}
