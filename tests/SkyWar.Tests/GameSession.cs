using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The job tests' shared start: boots the game once as the player does, runs one in-process game
// server pair (game port and world map = port + 1, as WorldSys connects) and logs a role in through
// the login window's debug panel, as a user would, up to MainLand with the server data ready.
public static class GameSession
{
    public static readonly RoleStore Roles = new RoleStore();
    public static GameServer Server, World;
    public static uint Uid;

    /// <summary>Logs the role with this UID (100000 and up, as the Create button makes it) in to MainLand; creates it if
    /// new. A role made beforehand with Roles.Create (to give it state) is kept by the create request.</summary>
    public static void Login(uint uid)
    {
        if (Uid == uid && TCoreSystem<GameDataMgr>.Instance.IsDataReady && SceneManager.GetActiveScene().name == "MainLand")
            return;
        OpenLogin();
        var loginMgr = TCoreSystem<LoginMgr>.Instance;
        Run("click login_ui_window(Clone)/DebugSwitch");
        Run("type login_ui_window(Clone)/DebugPanel/UID " + uid);
        // Create's reply marks the opening story for the next scene load: a new role plays Story1 first.
        loginMgr.ShouldPlayOpenAni = false;
        Run("click login_ui_window(Clone)/DebugPanel/Create");
        Assert.True(EngineLoop.RunUntil(() => loginMgr.ShouldPlayOpenAni, 5), "no create reply");
        loginMgr.ShouldPlayOpenAni = false;
        Run("click login_ui_window(Clone)/DebugPanel/Login");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<GameDataMgr>.Instance.IsDataReady
            && SceneManager.GetActiveScene().name == "MainLand" && LoginWindow() == null, 20), "MainLand was not reached");
        Uid = uid;
        EngineLoop.RunFor(0.5f);
    }

    /// <summary>Boots once, starts the servers, logs out, and returns the login window ready for the debug panel, pointed at the server.</summary>
    public static HandleLoginWindow OpenLogin()
    {
        bool booted = GameRoot.Instance == null;
        if (booted)
        {
            Player.CreateBootScene();
            EngineLoop.Frame();
        }
        StartServers();
        HandleLoginWindow login = null;
        Func<bool> open = () => (login = LoginWindow()) != null && login.m_open;
        // Logging out (the game's own way back) gives a fresh login window whatever state an earlier test left;
        // windows an earlier test left open are closed first, as their close buttons would.
        if (!booted)
        {
            foreach (var win in TCoreSystem<UISys>.Instance.UIRoot.GetComponentsInChildren<BaseWindow>())
                if (win.gameObject.activeSelf && win.transform.parent.name == "UIRoot" && !(win is HandleTapTipWindow))
                    TCoreSystem<UISys>.Instance.CloseWindow(win);
            TCoreSystem<LoginMgr>.Instance.Logout();
        }
        Assert.True(EngineLoop.RunUntil(open, 10), "the login window did not open");
        // The window's serialized port (6688 by default) is pointed at the in-process server.
        login.port = Server.Port;
        // With no channel kept from a last session the window waits for one: Guest, as a user would pick.
        if (login.transform.Find("Channel").gameObject.activeSelf)
            Run("click login_ui_window(Clone)/Channel/Visitor");
        // The debug panel takes input once the tables are loaded (LoadResource).
        EngineLoop.RunUntil(() => !TCoreSystem<TableLoader>.Instance.IsLoadingTable, 10);
        EngineLoop.RunFor(0.2f);
        Uid = 0;
        return login;
    }

    /// <summary>The login window while it is shown (its OnCloseWindow leaves m_open set), else null.</summary>
    public static HandleLoginWindow LoginWindow()
    {
        var login = TCoreSystem<UISys>.Instance.GetWindow("login_ui_window") as HandleLoginWindow;
        return login != null && login.gameObject.activeSelf ? login : null;
    }

    /// <summary>Runs a player command (click, type, wait, tree) and returns what it printed: the tree, or the logs of the frames it ran.</summary>
    public static string Run(string command, bool echo = true) => Capture(() => Player.Run(command), echo);

    /// <summary>Runs the action and returns the logs of the frames it ran.</summary>
    public static string Capture(Action action, bool echo = true)
    {
        var old = Console.Out;
        var log = new StringWriter();
        // The in-process servers log from their own threads: the synchronized writer's lock guards the read too.
        var sync = TextWriter.Synchronized(log);
        Console.SetOut(sync);
        try { action(); }
        finally { Console.SetOut(old); }
        string text;
        lock (sync) text = log.ToString();
        if (echo)
            old.Write(text);
        return text;
    }

    /// <summary>Asserts that the tree at the path shows the text within 5 s, as a server's answer takes some frames to arrive.</summary>
    public static void Shows(string text, string path)
    {
        string tree = "";
        EngineLoop.RunUntil(() => (tree = Run("tree " + path, false)).Contains(text), 5);
        Console.Write(tree);
        Assert.Contains(text, tree);
    }

    static void StartServers()
    {
        while (World == null)
        {
            Server = new GameServer(0, false, Roles);
            Server.Start();
            try
            {
                var world = new GameServer(Server.Port + 1, true, Roles);
                world.Start();
                World = world;
            }
            catch (SocketException)
            {
                Server.Stop();
            }
        }
    }
}
