/// <summary>
/// Answer to a hero demand (iSubmitType).
/// </summary>
public enum DemandSubmitType
{
    Submit = 0,
    Refuse = 1,
}
