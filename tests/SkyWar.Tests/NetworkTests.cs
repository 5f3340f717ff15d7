/*
 * Each test gets its own GameServer, started in the constructor and stopped in Dispose, which
 * xUnit calls after every test. Connect registers a handler on the connected event, opens the
 * connection and pumps NetworkSys.Update until that handler has seen the expected type with
 * NoError.
 */
using System;
using System.Threading;
using SkyWarProto;
using Xunit;

// NetworkSys over NetConnection, against the game server stand-in started in-process on a free
// loopback port.
public class NetworkTests : IDisposable
{
    readonly GameServer server = new GameServer(0, false, new RoleStore());

    public NetworkTests()
    {
        server.Start();
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary>
    /// Calls Update every 10 ms until done holds or 500 rounds pass, which is about five seconds.
    /// It never fails by itself, so callers assert after it.
    /// </summary>
    static void Pump(NetworkSys net, Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            net.Update();
            Thread.Sleep(10);
        }
    }

    NetworkSys Connect(NetworkSys net, NetConnectionType type)
    {
        bool connected = false;
        net.m_OnConnectedEvent.RegisterHandler((t, r) => connected = t == type && r == NetResult.NoError);
        net.CreateNetConnection(type, "127.0.0.1", server.Port);
        Pump(net, () => connected);
        Assert.True(connected);
        return net;
    }

    [Fact]
    public void HeartbeatIsAnsweredAndRemoveSeqMsgDropsAWaitingCallback()
    {
        var net = Connect(new NetworkSys(), NetConnectionType.GameServer);
        object cancelled = new object(), kept = new object();
        bool cancelledCalled = false;
        CSHeartBeatRsp beat = null;

        net.SendCSMsgWithCallback(net.BuildCSMsg(6), (r, m) => cancelledCalled = true, cancelled);
        net.SendCSMsgWithCallback(net.BuildCSMsg(6), (r, m) => beat = m.stBody.stHeartBeatRsp, kept);
        // Removing by the owner object before any pumping means only the kept callback may run.
        net.RemoveSeqMsg(cancelled);
        Pump(net, () => beat != null);

        Assert.False(cancelledCalled);
        Assert.True(beat.uitime > 0);
    }

    [Fact]
    public void LostLinkIsReportedByTheConnectionMonitor()
    {
        var net = Connect(NetworkSys.Instance, NetConnectionType.WorldMapServer);
        var monitor = new ConnectionMonitor(NetConnectionType.WorldMapServer);
        bool lost = false;
        monitor.onLoseConnectionHandler += m => lost = true;
        monitor.StartMonitor();

        // Stopping the server drops the link. The monitor must report the loss and disable itself.
        server.Stop();
        Pump(net, () => lost);

        Assert.True(lost);
        Assert.False(monitor.Enabled);
    }
}
