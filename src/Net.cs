/*
 * Keeps one WebSocket connection at a time and matches replies to requests by an integer id, while
 * messages without an id go to route handlers. Connect aborts the previous Connection and starts
 * Open, and the Open task is the head of that connection's send chain, so Request calls made
 * during the handshake are sent once it completes. Open and Receive run off the main thread and
 * only push Received records onto a concurrent queue. Update drains that queue on the main thread,
 * drops records from replaced connections, resolves pending requests or calls handlers, then
 * expires requests whose deadline has passed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SimpleJson;
using FrameWork;

/// <summary>
/// 网络客户端：WebSocket 连接游戏服务器（ws://host:port/），每条消息一个 JSON 文本帧：
/// 请求 {"id":n,"route":"...","body":{...}}，回复 {"id":n,"body":{...}}，推送 {"route":"...","body":{...}}。
/// 后台线程收消息入队，主线程在 Update 里（同一帧）把回复和推送交给回调。
/// </summary>
public class Net : MonoSingleton<Net>
{
    public const string ON_CONNECTED = "net.connected";             // 连接成功
    public const string ON_DISCONNECT = "net.disconnect";           // 连接断开
    public const string ON_CONNECT_FAILED = "net.connectFailed";    // 连接失败：type 1 超时，2 网络异常

    const int CONNECT_TIMEOUT = 10;                                 // 连接超时（秒）
    /// <summary>
    /// Deadlines use this monotonic clock, not frame time, so they keep counting when frames stall
    /// or the time scale changes.
    /// </summary>
    static readonly Stopwatch s_clock = Stopwatch.StartNew();       // 超时按真实时间计算

    // 一条连接：之后的发送排在 sending 后面
    class Connection
    {
        public ClientWebSocket socket = new ClientWebSocket();
        /// <summary>
        /// Tail of the send chain; it starts as the Open task, so every send waits for the
        /// handshake and for the send before it.
        /// </summary>
        public Task sending;
    }

    // 收到的消息：id > 0 是回复，否则 route 是推送或连接事件
    class Received
    {
        /// <summary>
        /// Update compares this with m_conn to drop events from a connection that was closed or
        /// replaced.
        /// </summary>
        public Connection conn;
        public int id;
        public string route;
        public JsonObject body;
    }

    // 等待回复的请求
    class Pending
    {
        public Action<JsonObject> callback;
        public Action onTimeout;
        /// <summary>
        /// Absolute time on the Now clock: a request made at Now = 12.5 with maxWaitTime 60 expires
        /// once Now reaches 72.5.
        /// </summary>
        public float deadline;
        public bool showWaiting;
    }

    private Connection m_conn;
    private string m_host;
    private int m_port;
    /// <summary>
    /// Pre-incremented, so the first id is 1 and ids stay above 0, which is how Update tells a
    /// reply from a push.
    /// </summary>
    private int m_requestId;
    private int m_waitingCount;                                     // 显示等待界面的请求数
    private readonly Dictionary<string, Action<JsonObject>> m_handlers = new Dictionary<string, Action<JsonObject>>();
    private readonly Dictionary<int, Pending> m_pending = new Dictionary<int, Pending>();
    private readonly Dictionary<string, float> m_waitKeys = new Dictionary<string, float>();
    private readonly ConcurrentQueue<Received> m_received = new ConcurrentQueue<Received>();

    static float Now
    {
        get { return (float)s_clock.Elapsed.TotalSeconds; }
    }

    /// <summary>
    /// 连接服务器（先是登录返回的 gate，再是 gate 返回的 connector）；已有的连接直接关闭，不发断线事件
    /// </summary>
    public void Connect(string host, int port)
    {
        Connect(host, port, false);
    }

    /// <summary>
    /// Close runs first so the old socket is aborted; the disconnect event it later produces
    /// carries the old Connection and is ignored by Update.
    /// </summary>
    void Connect(string host, int port, bool reconnect)
    {
        Close();
        m_host = host;
        m_port = port;
        Connection conn = m_conn = new Connection();
        conn.sending = Open(conn, host, port, reconnect);
    }

    /// <summary>
    /// 断线重连：显示重连界面，重新连接上次的服务器，连上后 Main 发送 reconnectEntry；
    /// 连不上不发 ON_CONNECT_FAILED，由重连界面（UIReconnectView）倒计时内再次重连
    /// </summary>
    public void Reconnect()
    {
        MonoSingleton<Main>.Instance().GameStatus = GameStatus.GameStatus_Reconnecting;
        Singleton<UIPopsMgr>.Instance().OnNetEx();
        Connect(m_host, m_port, true);
    }

    /// <summary>
    /// 监听推送或连接事件（ON_CONNECTED、ON_DISCONNECT、ON_CONNECT_FAILED），一个 route 只保留最后一个监听
    /// </summary>
    public void On(string route, Action<JsonObject> handler)
    {
        // A null handler is stored but skipped at dispatch.
        m_handlers[route] = handler;
    }

    /// <summary>
    /// 发送请求，回复在主线程交给 callback
    /// </summary>
    /// <param name="showWaiting">等待回复时显示等待界面</param>
    /// <param name="isUIMsg">false 且有 waitKey 时，同一 waitKey 在 maxWaitTime 秒内只发送一次</param>
    /// <param name="onTimeout">maxWaitTime 秒内没有回复时调用，callback 不再调用</param>
    /// <returns>是否发送（同一 waitKey 的请求还在间隔内时不发送）</returns>
    public bool Request(string route, JsonObject msg, Action<JsonObject> callback = null, bool showWaiting = false, bool isUIMsg = false, string waitKey = "", Action onTimeout = null, float maxWaitTime = 60f)
    {
        float now = Now;
        // Throttle example: waitKey "rank" with maxWaitTime 60 sent at Now = 5 stores 65; a repeat
        // at Now = 30 returns false and sends nothing, and one at Now = 65 goes out because 65 <
        // 65 is false.
        if (!isUIMsg && !string.IsNullOrEmpty(waitKey))
        {
            float until;
            if (m_waitKeys.TryGetValue(waitKey, out until) && now < until)
            {
                return false;
            }
            m_waitKeys[waitKey] = now + maxWaitTime;
        }

        int id = ++m_requestId;
        // The entry is registered before sending so the reply can find it; with no connection it
        // stays here until the deadline fires onTimeout.
        m_pending[id] = new Pending { callback = callback, onTimeout = onTimeout, deadline = now + maxWaitTime, showWaiting = showWaiting };
        // Only the first outstanding showWaiting request raises the waiting notification; later
        // ones only raise the count that Finish lowers, and the last to finish sends the
        // notification with no payload.
        if (showWaiting && m_waitingCount++ == 0)
        {
            Utils.Notify(UIGameMsgType.UINotify_Waitting, new WaitingObj("TEXT_UIWAITING", maxWaitTime, 0, route));
        }

        JsonObject frame = new JsonObject();
        frame["id"] = id;
        frame["route"] = route;
        frame["body"] = msg ?? new JsonObject();
        Send(frame.ToString());
        return true;
    }

    public bool Request<T>(string route, JsonObject msg, Action<T> callback, bool showWaiting = false, bool isUIMsg = false, string waitKey = "", Action onTimeout = null, float maxWaitTime = 60f) where T : JsonObject
    {
        return Request(route, msg, callback == null ? null : new Action<JsonObject>(js => callback(ToType<T>(js))), showWaiting, isUIMsg, waitKey, onTimeout, maxWaitTime);
    }

    // 回复体是 JsonObject，需要派生类型时复制到新建的 T
    private static T ToType<T>(JsonObject js) where T : JsonObject
    {
        // Returns the same object when it already is a T; otherwise every key is copied into a new
        // T, and null stays null.
        T t = js as T;
        if (t == null && js != null)
        {
            t = Activator.CreateInstance<T>();
            foreach (KeyValuePair<string, object> kv in js)
            {
                t[kv.Key] = kv.Value;
            }
        }
        return t;
    }

    public bool Request(string route, JsonObject msg, Action<JsonObject> callback, float timeOut, Action failCallback)
    {
        // isUIMsg is true here, so waitKey throttling is skipped, and no waiting screen is shown.
        return Request(route, msg, callback, false, true, string.Empty, failCallback, timeOut);
    }

    void Update()
    {
        Received r;
        while (m_received.TryDequeue(out r))
        {
            if (r.conn != m_conn)
            {
                continue;   // 已关闭的连接
            }
            if (r.id > 0)
            {
                Pending p;
                if (m_pending.TryGetValue(r.id, out p))
                {
                    // Finish runs before the callback so the pending entry and waiting count are
                    // settled even if the callback throws or issues new requests.
                    Finish(r.id, p);
                    if (p.callback != null)
                    {
                        p.callback(r.body);
                    }
                }
            }
            else
            {
                Action<JsonObject> handler;
                if (r.route != null && m_handlers.TryGetValue(r.route, out handler) && handler != null)
                {
                    handler(r.body);
                }
            }
        }

        float now = Now;
        // Iterates over a copy because Finish removes entries and timeout callbacks may add new
        // ones; ContainsKey re-checks each entry against the live dictionary.
        foreach (KeyValuePair<int, Pending> p in new List<KeyValuePair<int, Pending>>(m_pending))
        {
            if (p.Value.deadline <= now && m_pending.ContainsKey(p.Key))
            {
                Finish(p.Key, p.Value);
                if (p.Value.onTimeout != null)
                {
                    p.Value.onTimeout();
                }
            }
        }
    }

    void OnDestroy()
    {
        Close();
    }

    void Finish(int id, Pending p)
    {
        m_pending.Remove(id);
        if (p.showWaiting && --m_waitingCount == 0)
        {
            Utils.Notify(UIGameMsgType.UINotify_Waitting);
        }
    }

    void Close()
    {
        if (m_conn != null)
        {
            // Abort makes the outstanding ReceiveAsync fail, which ends Receive and queues
            // ON_DISCONNECT tagged with this connection.
            m_conn.socket.Abort();
            m_conn = null;
        }
    }

    void Send(string text)
    {
        Connection conn = m_conn;
        if (conn == null)
        {
            return;     // 没有连接：请求等到超时
        }
        byte[] data = Encoding.UTF8.GetBytes(text);
        // ClientWebSocket allows one send at a time, so each send is chained after the previous
        // task; ContinueWith runs it whatever that task's outcome, and Unwrap makes the new tail
        // complete when SendAsync does.
        conn.sending = conn.sending.ContinueWith(t => conn.socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
    }

    void Enqueue(Connection conn, int id, string route, JsonObject body)
    {
        m_received.Enqueue(new Received { conn = conn, id = id, route = route, body = body });
    }

    async Task Open(Connection conn, string host, int port, bool reconnect)
    {
        using (CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(CONNECT_TIMEOUT)))
        {
            try
            {
                await conn.socket.ConnectAsync(new Uri("ws://" + host + ":" + port + "/"), timeout.Token);
            }
            catch (Exception)
            {
                if (!reconnect)
                {
                    JsonObject failed = new JsonObject();
                    // The failure type depends on whether the 10-second token has fired; during a
                    // reconnect no failure event is queued.
                    failed["type"] = timeout.IsCancellationRequested ? 1 : 2;
                    Enqueue(conn, 0, ON_CONNECT_FAILED, failed);
                }
                // Rethrowing leaves the Open task faulted, and that task heads this connection's
                // send chain.
                throw;
            }
        }
        Enqueue(conn, 0, ON_CONNECTED, new JsonObject());
        // Receive is started without awaiting, so Open, and with it the send chain, completes as
        // soon as the socket is connected.
        _ = Receive(conn);
    }

    // 后台收消息，连接关闭或出错时发断线事件
    async Task Receive(Connection conn)
    {
        byte[] buffer = new byte[16 * 1024];
        MemoryStream message = new MemoryStream();
        try
        {
            while (true)
            {
                WebSocketReceiveResult result = await conn.socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                // Fragments accumulate in message until EndOfMessage; the bytes are then decoded
                // as UTF-8 JSON and the stream is reset for the next message.
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                {
                    continue;
                }
                JsonObject frame = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(message.ToArray())) as JsonObject;
                message.SetLength(0);
                // A frame whose JSON is not an object is skipped; a missing or non-object body
                // becomes an empty JsonObject.
                if (frame == null)
                {
                    continue;
                }
                JsonObject body = (frame.ContainsKey("body") ? frame["body"] : null) as JsonObject ?? new JsonObject();
                if (frame.ContainsKey("id"))
                {
                    // Any frame carrying an id is treated as a reply with no route, so an id of 0
                    // or less matches no pending request in Update and is dropped.
                    Enqueue(conn, Convert.ToInt32(frame["id"]), null, body);
                }
                else
                {
                    Enqueue(conn, 0, Utils.GetString(frame, "route", null), body);
                }
            }
        }
        catch (Exception)
        {
        }
        // Reached after a Close frame or after any receive or parse exception.
        Enqueue(conn, 0, ON_DISCONNECT, new JsonObject());
    }
}
