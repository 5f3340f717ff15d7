// Stand-in for the game server (not the server): starts the game port, the world-map port (game
// port + 1) and the HTTP stand-in (stubs/GameServer/Http) for sign-in and billing. Settings: game
// port = first argument, else env SKYWAR_PORT, else 6688; HTTP port = second argument, else env
// SKYWAR_HTTP_PORT, else 6680. Runs until the process is stopped.
using System;
using System.Threading;

internal static class Program
{
    public static void Main(string[] args)
    {
        int port = Setting(args, 0, "SKYWAR_PORT", 6688);
        int httpPort = Setting(args, 1, "SKYWAR_HTTP_PORT", 6680);

        RoleStore roles = new RoleStore();
        new GameServer(port, false, roles).Start();
        new GameServer(port + 1, true, roles).Start();

        HttpStandIn.Start(httpPort);

        Thread.Sleep(Timeout.Infinite);
    }

    private static int Setting(string[] args, int index, string env, int fallback)
    {
        if (args.Length > index)
        {
            return int.Parse(args[index]);
        }
        string value = Environment.GetEnvironmentVariable(env);
        return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
    }
}
