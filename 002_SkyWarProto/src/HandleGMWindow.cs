/*
 * Runs the in-game GM console: typed commands starting with "cli" go to the locally registered
 * IClientGMHandler objects, and any other command is sent to the game server with the player's UID
 * inserted as the second word. Commands also arrive as ExecuteGMCmdEvent from handlers such as
 * InitDataGMHandler, but only while the window is open, since that listener and the server
 * response handlers are added in OnOpenWindow and removed in OnCloseWindow. Commands and results
 * accumulate as colored rich text in one StringBuilder that is rewritten to resultText each time.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Text;
using SkyWarProto;
using zenrelin;
using System.Collections.Generic;

public class ExecuteGMCmdEvent
{
    public string Cmd;
}

public class HandleGMWindow : BaseWindow, INeedCloseWhenSceneTransition
{
    /// <summary>
    /// Set true on open and false on close; GMWindowWakeupListener reads it to decide whether
    /// backquote opens or closes this window.
    /// </summary>
    public static bool IS_SHOWING;

    public InputField inputField;
    public Text resultText;
    private Dictionary<string, IClientGMHandler> m_clientGMHandlerDict;

    private string m_previousCmd = string.Empty;

    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        m_clientGMHandlerDict = new Dictionary<string, IClientGMHandler>();

        RegisterClientGMHandler(new ClientTimeGMHandler());
        RegisterClientGMHandler(new RecallTroopGMHandler());
        RegisterClientGMHandler(new InitDataGMHandler());
        RegisterClientGMHandler(new ClientOfflineGMHandler());
        RegisterClientGMHandler(new TroopInfoPrintGMHandler());
        RegisterClientGMHandler(new ShowMeTheMoneyHandler());
        RegisterClientGMHandler(new LogGMHandler());
        RegisterClientGMHandler(new VersionGMHandler());
        RegisterClientGMHandler(new HeartBeatGMHandler());
        RegisterClientGMHandler(new FinishBindTaskGMHandler());
    }

    private void RegisterClientGMHandler(IClientGMHandler h)
    {
        // Keyed by each handler's GetCmd text; Dictionary.Add throws if two handlers return the
        // same command.
        m_clientGMHandlerDict.Add(h.GetCmd(), h);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // Responses with id 392 are accepted from both connections; OnCloseWindow must unregister
        // the same pairs.
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(392u, OnReceiveResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(392u, OnReceiveResponse, NetConnectionType.WorldMapServer);

        inputField.Select();
        inputField.text = string.Empty;

        IS_SHOWING = true;

        TCoreSystem<EventSys>.Instance.AddListener<ExecuteGMCmdEvent>(OnExecuteGMCmdEvent);
    }

    private void OnExecuteGMCmdEvent(ExecuteGMCmdEvent evt)
    {
        ExecuteGMCmd(evt.Cmd);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(392u, OnReceiveResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(392u, OnReceiveResponse, NetConnectionType.WorldMapServer);

        IS_SHOWING = false;

        TCoreSystem<EventSys>.Instance.RemoveListener<ExecuteGMCmdEvent>(OnExecuteGMCmdEvent);
    }

    public void OnClickSubmit()
    {
        string text = inputField.text;
        // Only commands submitted here are remembered for the up-arrow recall; commands arriving
        // by event are not.
        m_previousCmd = text;

        ExecuteGMCmd(text);
    }

    private void ExecuteGMCmd(string text)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(391);

        // Splits on single spaces with no trimming, so repeated spaces produce empty words.
        string[] args = text.Split(' ');
        if (args[0] == "cli")
        {
            HandleClientGMCommand(args);
        }
        else
        {
            List<string> list = new List<string>(args);
            // "addheros 101 120" is sent as "addheros <uid> 101 120 ", with the trailing space
            // added below.
            list.Insert(1, TCoreSystem<GameDataMgr>.Instance.UID.ToString());
            string finaleText = string.Join(" ", list.ToArray());

            PrintCmd(finaleText);

            msg.stBody.stGMReq.szCmd = finaleText + " ";
            TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.GameServer);
        }
        inputField.text = string.Empty;
    }

    private void HandleClientGMCommand(string[] args)
    {
        string msg = string.Join(" ", args);
        PrintCmd(msg);

        // "cli showtime" gives subArgs null, while "cli recall 5" gives subArgs ["5"] once "cli"
        // and the sub-command are removed.
        if (args.Length > 1)
        {
            string subCmd = args[1];

            string[] subArgs = null;
            if (args.Length > 2)
            {
                List<string> list = new List<string>(args);
                list.RemoveAt(0);
                list.RemoveAt(0);
                subArgs = list.ToArray();
            }

            IClientGMHandler handler = null;
            if (m_clientGMHandlerDict.TryGetValue(subCmd, out handler))
            {
                GMCmdResult result = handler.HandleGMCommand(subArgs);
                // Null results and results with Success false, such as those from
                // TroopInfoPrintGMHandler, are not printed.
                if (result != null && result.Success)
                {
                    PrintResult(result.Result);
                }
            }
            else
            {
                Debug.LogError("cmd not registered:" + subCmd);
            }
        }
        else
        {
            Debug.LogError("invalid client gm cmd");
        }
    }

    private StringBuilder sb = new StringBuilder();

    private void PrintCmd(string cmd)
    {
        Print(cmd, "#3E7765FF", true);
    }

    private void PrintResult(string result)
    {
        Print(result, "#D5FEF1FF");
    }

    /// <summary>
    /// The whole log is reassigned to resultText on every call, so it grows until OnClickClear
    /// replaces the builder.
    /// </summary>
    private void Print(string msg, string color, bool needCmdArrow = false)
    {
        if (needCmdArrow)
        {
            sb.Append("<color=white>" + "> " + "</color>");
        }

        sb.Append("<color=");
        sb.Append(color);
        sb.Append(">");
        sb.Append(msg);
        sb.Append("</color>\n");

        resultText.text = sb.ToString();
    }

    private void OnReceiveResponse(CSMsgResult result, CSMsg msg)
    {
        string res = msg.stBody.stGMRsp.szCmd;
        PrintResult(res);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Return))
        {
            // Enter on an empty field shows a tip instead of submitting.
            if (string.IsNullOrEmpty(inputField.text))
            {
                TCoreSystem<UISys>.Instance.ShowTip("Command should not be empty, naughty boy!");
                return;
            }

            OnClickSubmit();
        }

        if (Input.GetKeyUp(KeyCode.Tab))
        {
            if (!inputField.isFocused) inputField.Select();
        }

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            // Up arrow restores only the single last submitted command; down arrow clears the
            // field.
            inputField.text = m_previousCmd;
        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            inputField.text = string.Empty;
        }
    }

    public void OnClickClear()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        resultText.text = string.Empty;
        sb = new StringBuilder();
    }
}
