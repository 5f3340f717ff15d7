/*
 * Answers the client GM command "showtime" with CountdownSys's current time as text for the GM
 * window.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;
public class ClientTimeGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "showtime";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        string time = TCoreSystem<CountdownSys>.Instance.GetCurrentTime().ToString();
        return new GMCmdResult(time.ToString());
    }
}
