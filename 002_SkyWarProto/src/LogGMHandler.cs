/*
 * Handles "log": "on" and "off" enable or disable the Unity logger, "reset" filters to errors and
 * clears the saved persistence key, and any other word lets all log types through and stores that
 * in PlayerPrefs.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;


public class LogGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "log";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        // Needs at least one argument; HandleGMWindow passes null when none is given, and indexing
        // null throws.
        string cmd = parameters[0];
        if (cmd == "on")
        {
            Debug.logger.logEnabled = true;
            return new GMCmdResult("log on, Done.");
        }
        else if (cmd == "off")
        {
            Debug.logger.logEnabled = false;
            return new GMCmdResult("log off, Done.");
        }
        else if (cmd == "reset")
        {
            Debug.logger.filterLogType = LogType.Error;
            PlayerPrefs.SetInt("__LogType", 0);
            PlayerPrefs.DeleteKey("__LogPersistent");
            PlayerPrefs.Save();
            return new GMCmdResult("Set LogType to LogType.Error, Persistent. Done.");
        }
        else
        {
            Debug.logger.filterLogType = LogType.Log;
            PlayerPrefs.SetInt("__LogType",3);

            PlayerPrefs.SetString("__LogPersistent", "true");
            PlayerPrefs.Save();
            return new GMCmdResult("Set LogType to LogType.Log, Persistent. Done.");
        }
    }
}
