/*
 * Handles "showmethemoney": publishes five setmoney commands as ExecuteGMCmdEvent back to back
 * with no delay, which HandleGMWindow forwards to the server while it is open, and returns success
 * without text.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

public class ShowMeTheMoneyHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "showmethemoney";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {


        ExecuteCmd("setmoney 10000 666666");
       
        ExecuteCmd("setmoney 10020 666666");
        
        ExecuteCmd("setmoney 10001 666666");
      
        ExecuteCmd("setmoney 10002 666666");
       
        ExecuteCmd("setmoney 10003 666666");
        
        return new GMCmdResult(true);
    }


    private void ExecuteCmd(string cmd)
    {
        ExecuteGMCmdEvent evt = GameEvents.Get<ExecuteGMCmdEvent>();
        evt.Cmd = cmd;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
}
