/*
 * Tests Net, the WebSocket client, against a server on a loopback port. Each test starts from a
 * fresh Engine: the constructor resets it and runs one frame, and Dispose resets it again. Replies
 * and pushes reach their callbacks only while Engine.RunFrame runs, so tests poll with
 * RunFramesUntil instead of blocking on the socket. FreePort finds an unused port, which either
 * hosts the server or is left closed so connecting fails.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SimpleJson;
using UnityEngine;
using Xunit;

// Net, the project's WebSocket client, against the game server stand-in on 127.0.0.1.
public class NetTests : IDisposable
{
    public NetTests()
    {
        Engine.Reset();
        Engine.RunFrame();
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    static int FreePort()
    {
        // Binding port 0 lets the OS pick a free loopback port; stopping the listener at once
        // releases it for the caller.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // Runs frames until the condition holds (the socket works on other threads, so frames wait a little).
    static void RunFramesUntil(Func<bool> done)
    {
        // After 10 seconds the loop gives up, and the final assert fails the test if the condition
        // is still false.
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < end)
        {
            Engine.RunFrame();
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    [Fact]
    public async Task RequestReplyAndPushArriveOnTheMainThreadInAFrame()
    {
        int port = FreePort();
        var server = GameServer.Program.Start(port, Path.Combine(AppContext.BaseDirectory, "data.json"));
        try
        {
            Net net = Net.Instance();
            bool connected = false;
            net.On(Net.ON_CONNECTED, js => connected = true);
            net.Connect("127.0.0.1", port);
            RunFramesUntil(() => connected);

            int mainThread = Thread.CurrentThread.ManagedThreadId;
            JsonObject reply = null;
            int replyThread = -1;
            Assert.True(net.Request(RequestPro.entry, new JsonObject(), res => { reply = res; replyThread = Thread.CurrentThread.ManagedThreadId; }));
            // No frame runs during this sleep, so the callback must not fire even though 300 ms is
            // ample time for the reply to arrive.
            Thread.Sleep(300);
            Assert.Null(reply);     // the reply waits in the queue for a frame
            RunFramesUntil(() => reply != null);
            entry gate = new entry(reply);
            Assert.Equal(0, gate.result);
            Assert.Equal("127.0.0.1", gate.host);
            Assert.Equal(port, gate.port);
            // Although the socket works on other threads, the callback must run on the test's own
            // thread, the one that calls RunFrame.
            Assert.Equal(mainThread, replyThread);

            JsonObject sitDown = null;
            net.On(NotifyPro.ON_SitDown, msg => sitDown = msg);
            net.Request(RequestPro.requestSitDown, null, null);
            RunFramesUntil(() => sitDown != null);
            Assert.Equal(1001, Utils.GetInt(sitDown, "roomID"));
        }
        finally
        {
            await server.StopAsync();
        }
    }

    [Fact]
    public void ConnectionFailureIsReportedAndAPendingRequestTimesOut()
    {
        Net net = Net.Instance();
        JsonObject failed = null;
        net.On(Net.ON_CONNECT_FAILED, msg => failed = msg);
        net.Connect("127.0.0.1", FreePort());
        bool timedOut = false, answered = false;
        // Nothing listens on this port, so the reply callback never fires; only the 0.2 timeout
        // callback can set timedOut.
        net.Request(RequestPro.entry, new JsonObject(), res => answered = true, false, true, null, () => timedOut = true, 0.2f);
        RunFramesUntil(() => failed != null && timedOut);
        Assert.Equal(2, Utils.GetInt(failed, "type"));
        Assert.False(answered);
    }

    [Fact]
    public void ARequestWithAWaitKeyIsNotSentAgainWithinItsWaitTime()
    {
        Net net = Net.Instance();
        Assert.True(net.Request(RequestPro.requestRank, new JsonObject(), null, false, false, "rank", null, 15f));
        // A second request under the same wait key "rank" within its 15 wait is refused; a
        // different key ("other") is tracked separately and is accepted.
        Assert.False(net.Request(RequestPro.requestRank, new JsonObject(), null, false, false, "rank", null, 15f));
        Assert.True(net.Request(RequestPro.requestRank, new JsonObject(), null, false, false, "other", null, 15f));
    }
}
