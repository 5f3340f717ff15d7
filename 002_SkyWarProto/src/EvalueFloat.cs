/// <summary>
/// The float value holder of the table rows, like EvalueInit.
/// </summary>
public class EvalueFloat
{
    public float m_value { get; set; }
}
