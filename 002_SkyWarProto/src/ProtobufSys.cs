/// <summary>
/// Declares a public class with no fields, methods or state.
/// </summary>
public class ProtobufSys
{
}
