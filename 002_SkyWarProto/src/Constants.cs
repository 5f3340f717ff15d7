using System;

/// <summary>
/// Build settings. Every address points at this machine: the game server on 127.0.0.1:6688 and
/// the HTTP services (directory, update, CDN, pay callback) on 127.0.0.1:6680.
/// </summary>
public static class Constants
{
    public static readonly bool RELEASE = false;

    /// <summary>
    /// Set the environment variable SKYWAR_CHECK_UPDATE to 1 or true to check for updates in a
    /// non-release build.
    /// </summary>
    public static readonly bool ENABLE_CHECK_UPDATE = IsSet("SKYWAR_CHECK_UPDATE");

    /// <summary>
    /// True while the store-review server is used instead of the release one.
    /// </summary>
    public static bool IS_RELEASE_EXP = false;

    public static string SVR_DOMAIN_NAME = "127.0.0.1";
    public static string SVR_IP = "127.0.0.1";
    public static string PRE_ANDROID_SVR_DOMAIN = "127.0.0.1";
    public static string PRE_ANDROID_SVR_IP = "127.0.0.1";

    public static readonly string DIRECTORY_URL = "http://127.0.0.1:6680/directory";
    public static readonly string UPDATE_URL = "http://127.0.0.1:6680/update/";
    public static readonly string UPDATE_URL_BAK = "http://127.0.0.1:6680/update/";
    public static readonly string UPDATE_CONFIG_FILE = "update_config.json";
    /// <summary>
    /// Ends with a slash: base version, platform, resource version and file name follow.
    /// </summary>
    public static readonly string M_CDN_URL = "http://127.0.0.1:6680/cdn/";
    public static readonly string RESS_VERSION = "1.0.0";
    /// <summary>
    /// {ip} is replaced with the game server's address.
    /// </summary>
    public static readonly string TEST_PAY_CALLBACK_URL = "http://{ip}:6680/pay/callback";

    private static bool IsSet(string name)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
