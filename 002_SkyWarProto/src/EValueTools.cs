using System.Collections.Generic;

/// <summary>
/// Converts plain lists to value-holder lists (InitEnLs) and back (GetDeLs). GetDeLs builds a new list on
/// every call.
/// </summary>
public static class EValue
{
    public static List<EvalueInit> InitEnLs(List<int> values)
    {
        var result = new List<EvalueInit>(values.Count);
        foreach (int v in values)
        {
            result.Add(new EvalueInit { m_value = v });
        }
        return result;
    }

    public static List<EvalueFloat> InitEnLs(List<float> values)
    {
        var result = new List<EvalueFloat>(values.Count);
        foreach (float v in values)
        {
            result.Add(new EvalueFloat { m_value = v });
        }
        return result;
    }

    public static List<int> GetDeLs(List<EvalueInit> values)
    {
        return values.ConvertAll(v => v.m_value);
    }

    public static List<float> GetDeLs(List<EvalueFloat> values)
    {
        return values.ConvertAll(v => v.m_value);
    }
}
