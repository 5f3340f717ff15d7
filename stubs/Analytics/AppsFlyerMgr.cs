// Stand-in for the AppsFlyer analytics wrapper (an outside SDK): each event is only logged.
using SGame;
using UnityEngine;

public static class AppsFlyerMgr
{
    public static void AFEvent(AppsFlyerEvent evt, string value = "")
    {
        Debug.Log("AppsFlyer event: " + evt + " " + value);
    }

    public static void AFPurchaseEvent(string revenue, string quantity)
    {
        Debug.Log("AppsFlyer purchase: " + revenue + " x" + quantity);
    }
}
