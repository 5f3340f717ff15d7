/*
 * Adds a Clear extension that empties a StringBuilder and shrinks its buffer.
 */
using System.Text;

public static class StringBuilder_ext
{
    public static void Clear(this StringBuilder value)
    {
        value.Length = 0;
        // Must follow the Length reset, because a Capacity below Length throws.
        value.Capacity = 0;
    }
}
