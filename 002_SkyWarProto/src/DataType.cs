/// <summary>
/// Driven-data manager id of hero demands; matches NativeDrivenDataSystemType.Demand.
/// </summary>
public enum DataType
{
    Data_Demand = -101,
}
