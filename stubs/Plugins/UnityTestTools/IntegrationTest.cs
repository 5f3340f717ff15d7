// Stand-in for Unity Test Tools' IntegrationTest (a test scene reports its result): logs the outcome. Not Unity Test Tools itself.
using UnityEngine;

public static class IntegrationTest
{
    public static void Pass(GameObject go)
    {
        Debug.Log("IntegrationTest passed: " + (go != null ? go.name : "(no object)"));
    }

    public static void Fail(GameObject go, string reason)
    {
        Debug.LogError("IntegrationTest failed: " + (go != null ? go.name : "(no object)") + ": " + reason);
    }
}
