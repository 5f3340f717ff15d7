/*
 * Handles "recall": parses the first argument as a troop id and asks WorldSys to recall that
 * troop, reporting "done." before any reply arrives.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

using System;


public class RecallTroopGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "recall";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        string p = parameters[0];
        Debug.Log("parameter 0:" +p);
        // Int32.Parse throws on a non-numeric id.
        var troopId = Int32.Parse(p);

        TCoreSystem<WorldSys>.Instance.RequestRecallTroop(troopId, (bool succ, string errmsg) =>
        {

        });

        return new GMCmdResult("done.");
    }
}
