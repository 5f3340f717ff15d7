/*
 * Handles "finishbind" by calling AccountBindMgr.NotifyServerBindSucc, then reports Done to the GM
 * window.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;
public class FinishBindTaskGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "finishbind";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        TCoreSystem<AccountBindMgr>.Instance.NotifyServerBindSucc();
        return new GMCmdResult("Done.");
    }
}
