using System.Text;

/// <summary>
/// One shared builder for composing paths: Append with clear true starts a new string.
/// </summary>
public static class CommonStringBuilder
{
    private static readonly StringBuilder s_builder = new StringBuilder();

    public static void Append(string value, bool clear)
    {
        if (clear)
        {
            s_builder.Length = 0;
        }
        s_builder.Append(value);
    }

    public static void Append(char value, bool clear)
    {
        Append(value.ToString(), clear);
    }

    public static string GetString()
    {
        return s_builder.ToString();
    }
}
