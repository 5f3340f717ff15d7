/*
 * Wraps lists of ints and floats so each value is held as an EvalueInit or EvalueFloat element
 * built by EValue.InitEnLs, and rebuilt as a plain list by EValue.GetDeLs on every read.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvalueListInt
{
    public EvalueListInt() { }
    public EvalueListInt(List<int> value) { _m_value = EValue.InitEnLs(value); }
    private List<EvalueInit> _m_value = new List<EvalueInit>();
    /// <summary>
    /// A set replaces the whole stored list.
    /// </summary>
    public List<int> m_value
    {
        get { return EValue.GetDeLs(_m_value); }
        set { _m_value = EValue.InitEnLs(value); }
    }
}

public class EvalueListFloat
{
    public EvalueListFloat() { }
    public EvalueListFloat(List<float> value) { _m_value = EValue.InitEnLs(value); }
    private List<EvalueFloat> _m_value = new List<EvalueFloat>();
    public List<float> m_value
    {
        get { return EValue.GetDeLs(_m_value); }
        set { _m_value = EValue.InitEnLs(value); }
    }
}
