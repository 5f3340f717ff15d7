/*
 * Handles "initdata": starts a coroutine that publishes seven server GM commands half a second
 * apart as ExecuteGMCmdEvent, and returns success at once with no result text. HandleGMWindow
 * receives these only while it is open, and sends each with the player's UID inserted.
 */
using System.Collections.Generic;
using System.Collections;
using SkyWarProto;


public class InitDataGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "initdata";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {

        GameRoot.StartMonoCoroutine(CmdCoroutine());


        return new GMCmdResult(true);
    }

    IEnumerator CmdCoroutine()
    {
        // Seven waits of 0.5 seconds make the run take 3.5 seconds in all.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("addroleexp 666666");
        
        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("addheros 101 120");
        
        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("setmoney 10000 666666");

        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("setmoney 10020 666666");

        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("setmoney 10001 666666");

        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("setmoney 10002 666666");

        yield return new UnityEngine.WaitForSeconds(0.5f);
        ExecuteCmd("setmoney 10003 666666");

    }


    private void ExecuteCmd(string cmd)
    {
        ExecuteGMCmdEvent evt = GameEvents.Get<ExecuteGMCmdEvent>();
        evt.Cmd = cmd;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
}
