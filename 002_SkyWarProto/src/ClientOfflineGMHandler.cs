/*
 * Handles the client GM command "offline" by uninitializing the network system, then reports Done.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;
public class ClientOfflineGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "offline";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        TCoreSystem<NetworkSys>.Instance.UnInitialize();

        return new GMCmdResult("Done.");
    }
}
