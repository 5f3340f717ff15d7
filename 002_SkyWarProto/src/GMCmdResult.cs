/*
 * Outcome of a client GM command; the bool constructor leaves Result null.
 */
using UnityEngine;

public class GMCmdResult
{
    public bool Success;
    public string Result;

    public GMCmdResult(bool succ)
    {
        Success = succ;
    }

    public GMCmdResult(string result)
    {
        Success = true;
        Result = result;
    }
}
