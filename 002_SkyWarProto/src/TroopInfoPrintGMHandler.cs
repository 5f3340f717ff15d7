/*
 * Handles "troopinfo": parses a troop id, looks the troop up in TroopSys and reports its load
 * value. A missing argument or an unknown troop returns Success false with a message, which
 * HandleGMWindow does not print.
 */
using UnityEngine;
using System.Text;

using SkyWarProto;
using zenrelin;


public class TroopInfoPrintGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "troopinfo";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {

        if (parameters != null && parameters.Length > 0)
        {
            // int.Parse throws on a non-numeric id.
            int troopId = int.Parse(parameters[0]);
            Troop t = TCoreSystem<TroopSys>.Instance.GetTroop(troopId);
            if (t != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("load:");
                
                sb.Append(t.GetLoads(false).ToString());
                return new GMCmdResult(sb.ToString());
            }
            else
            {
                var result = new GMCmdResult(false);
                result.Result = "no this troop";
                return result;
            }
        }


        var rst = new GMCmdResult(false);
        rst.Result = "need a parameter [troopId]";
        return rst;
    }
}
