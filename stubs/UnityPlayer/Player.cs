// Stand-in for the Unity player (the host), not the engine: it builds the boot scene's object
// "_GameRoot" with the game's GameRoot, runs frames, and carries out the player's commands read
// from stdin (or from the file named as the first argument), one per line:
//   click PATH        pointer down, up and click on the active object at PATH, at the point where
//                     it is seen (a tap on the screen where a scene object outside the UI is seen)
//   type PATH TEXT    sets the InputField at PATH to TEXT and ends the edit ("PATH" if it has spaces)
//   wait SECONDS      runs frames for that long
//   tree [PATH]       prints the active objects under UIRoot (or PATH) with their texts (TextMesh too)
//   send OBJECT METHOD MESSAGE
//                     the device's native side (its sign-in, which this host lacks): delivers MESSAGE
//                     to METHOD of the active object named OBJECT, as UnitySendMessage does; the
//                     user gives the answer (e.g. "send ZendeRixRoot LoginCallBack 1;1;fb-user")
//   key KEYCODE       presses the key (a UnityEngine.KeyCode name, e.g. BackQuote) as a keyboard does: down
//                     for one frame, up in the next
//   quit              quits; so does the end of the input
// PATH is looked up under UIRoot first, then from the scene roots; "name#N" in a PATH picks the
// N-th active sibling of that name (list cells share names). Frames keep running while
// the player waits for input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    private static readonly ConcurrentQueue<string> s_commands = new ConcurrentQueue<string>();
    private static volatile bool s_inputEnded;

    private static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                s_commands.Enqueue(line);
            }
            s_inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        CreateBootScene();
        // The first frame (GameRoot.Start loads the Login scene) runs before any command.
        EngineLoop.Frame();

        while (!EngineLoop.QuitRequested)
        {
            string command;
            if (s_commands.TryDequeue(out command))
            {
                if (!Run(command.Trim()))
                {
                    break;
                }
                continue;
            }
            if (s_inputEnded)
            {
                break;
            }
            EngineLoop.RunUntil(() => !s_commands.IsEmpty || s_inputEnded, 0.1f);
        }
        EngineLoop.Quit();
        return 0;
    }

    /// <summary>
    /// The boot scene: "_GameRoot" with the audio sources AudioSystem looks up, and GameRoot added
    /// last, as the scene holds it.
    /// </summary>
    public static void CreateBootScene()
    {
        GameObject root = new GameObject("_GameRoot");
        GameObject audioMaker = new GameObject("AudioMaker");
        audioMaker.transform.SetParent(root.transform);
        foreach (string name in new[] { "BGMMaker", "SoundEffectMaker" })
        {
            GameObject maker = new GameObject(name);
            maker.transform.SetParent(audioMaker.transform);
            maker.AddComponent<AudioSource>();
        }
        root.AddComponent<GameRoot>();
    }

    /// <summary>
    /// Runs one command; false means quit.
    /// </summary>
    public static bool Run(string command)
    {
        if (command.Length == 0 || command.StartsWith("#"))
        {
            return true;
        }
        string[] parts = command.Split(new[] { ' ' }, 2);
        string verb = parts[0];
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (verb)
        {
            case "quit":
                return false;
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("[player] wait needs a number of seconds: " + command);
                    return true;
                }
                EngineLoop.RunFor(seconds);
                return true;
            case "click":
                Click(rest);
                return true;
            case "type":
                Type(rest);
                return true;
            case "tree":
                Tree(rest);
                return true;
            case "send":
                Send(rest);
                return true;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(rest, out key))
                {
                    Console.WriteLine("[player] key needs a key name: " + command);
                    return true;
                }
                Input.PressKey(key);
                EngineLoop.Frame();
                EngineLoop.Frame();
                Console.WriteLine("[player] pressed " + key);
                return true;
            default:
                Console.WriteLine("[player] unknown command: " + command);
                return true;
        }
    }

    private static GameObject FindActive(string path)
    {
        GameObject uiRoot = GameObject.Find("UIRoot");
        if (uiRoot != null && path.Length > 0)
        {
            Transform child = FindActive(uiRoot.transform, path.Split('/'), 0);
            if (child != null)
            {
                return child.gameObject;
            }
        }
        if (path.Length == 0)
        {
            return uiRoot;
        }
        // A scene object: its root by name, then the path below it as under UIRoot.
        string[] names = path.Split('/');
        GameObject sceneRoot = GameObject.Find(names[0]);
        if (sceneRoot != null && names.Length > 1)
        {
            Transform below = FindActive(sceneRoot.transform, names, 1);
            return below != null ? below.gameObject : null;
        }
        return GameObject.Find(path);
    }

    /// <summary>
    /// Siblings may share a name (the cells of a list): the path goes through the active ones, the
    /// first that leads to an active object; "name#N" takes the N-th active one of that name (from 1).
    /// </summary>
    private static Transform FindActive(Transform node, string[] names, int index)
    {
        if (index == names.Length)
        {
            return node;
        }
        string name = names[index];
        int nth = 0;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
        {
            name = name.Substring(0, hash);
        }
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (child.name != name || !child.gameObject.activeInHierarchy || (nth > 0 && --nth > 0))
            {
                continue;
            }
            Transform found = FindActive(child, names, index + 1);
            if (found != null || nth == 0 && hash > 0)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// As a finger would: down and up go to the handlers above the object, and the click to the
    /// object that took the press.
    /// </summary>
    private static void Click(string path)
    {
        GameObject target = FindActive(path);
        if (target == null)
        {
            Console.WriteLine("[player] click: no active object at " + path);
            return;
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.button = PointerEventData.InputButton.Left;
        eventData.eligibleForClick = true;
        // The finger is where the object is seen, through the camera of the press (none here, as
        // no raycaster runs: the screen point is then the world point).
        eventData.position = RectTransformUtility.WorldToScreenPoint(eventData.pressEventCamera, target.transform.position);
        GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerDownHandler);
        GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
        if (clickHandler == null && pressed == null && Camera.main != null && target.GetComponentInParent<Canvas>() == null)
        {
            // An object of the scene, not of the UI: the finger taps the screen where it is seen.
            HedgehogTeam.EasyTouch.EasyTouch.RaiseSimpleTap(Camera.main.WorldToScreenPoint(target.transform.position));
            Console.WriteLine("[player] tapped " + path);
            return;
        }
        eventData.pointerPress = pressed ?? clickHandler;
        ExecuteEvents.Execute(eventData.pointerPress ?? target, eventData, ExecuteEvents.pointerUpHandler);
        if (clickHandler != null && eventData.pointerPress == clickHandler)
        {
            ExecuteEvents.Execute(clickHandler, eventData, ExecuteEvents.pointerClickHandler);
        }
        Console.WriteLine("[player] clicked " + path);
    }

    /// <summary>
    /// A PATH with spaces is written in double quotes.
    /// </summary>
    private static void Type(string rest)
    {
        string[] parts;
        if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
        {
            int end = rest.IndexOf('"', 1);
            parts = new[] { rest.Substring(1, end - 1), rest.Substring(end + 1).Trim() };
        }
        else
        {
            parts = rest.Split(new[] { ' ' }, 2);
        }
        GameObject target = FindActive(parts[0]);
        InputField field = target == null ? null : target.GetComponent<InputField>();
        if (field == null)
        {
            Console.WriteLine("[player] type: no active InputField at " + parts[0]);
            return;
        }
        field.text = parts.Length > 1 ? parts[1] : "";
        field.onEndEdit.Invoke(field.text);
        Console.WriteLine("[player] typed into " + parts[0]);
    }

    private static void Send(string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, 3);
        GameObject target = parts.Length < 2 ? null : GameObject.Find(parts[0]);
        if (target == null)
        {
            Console.WriteLine("[player] send: no active object " + parts[0]);
            return;
        }
        Console.WriteLine("[player] sent " + parts[1] + " to " + parts[0]);
        target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "");
    }

    private static void Tree(string path)
    {
        GameObject target = FindActive(path);
        if (target == null)
        {
            Console.WriteLine("[player] tree: no active object at " + (path.Length == 0 ? "UIRoot" : path));
            return;
        }
        Print(target.transform, 0);
    }

    private static void Print(Transform node, int depth)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        Text text = node.GetComponent<Text>();
        TextMesh mesh = node.GetComponent<TextMesh>();
        string shown = text != null ? text.text : mesh != null ? mesh.text : null;
        Console.WriteLine(new string(' ', depth * 2) + node.name + (shown != null ? " \"" + shown + "\"" : ""));
        for (int i = 0; i < node.childCount; i++)
        {
            Print(node.GetChild(i), depth + 1);
        }
    }
}
