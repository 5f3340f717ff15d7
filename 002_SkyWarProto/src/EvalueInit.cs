/// <summary>
/// The int value holder of the table rows; m_value reads and writes it.
/// </summary>
public class EvalueInit
{
    public int m_value { get; set; }
}
