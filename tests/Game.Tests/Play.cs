using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Plays the program as a person does, in-process: the start as the host does it (Program.Boot), frames, clicks.
public static class Play
{
    static Microsoft.AspNetCore.Builder.WebApplication server;
    static int port;
    static readonly System.Collections.Generic.Dictionary<string, int> others = new System.Collections.Generic.Dictionary<string, int>();

    // The program's start up to the hall, through the tourist login against the game-server stand-in. Each call is
    // a fresh start: the world is reset and the start's registries emptied, as in a new process. The stand-in takes
    // a free port, which the login is pointed at as the GM command -setip would (the settings name 5100). With
    // answers, the login goes to a stand-in with those answers put in (Serve).
    public static void StartToHall(string answers = null, bool fromCdn = false)
    {
        StartToLogin(answers, fromCdn);
        LoginAsTourist();
    }

    // At the login screen: accepts the agreement and logs in as a tourist, up to the hall.
    public static void LoginAsTourist()
    {
        Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Click("UI Root/UILogIn(Clone)/Checkbox");
        Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        // The hall counts as reached only once the money label is filled and the loading scene is
        // gone.
        RunUntil(() => !string.IsNullOrEmpty(Label("UI Root/MainViewV1(Clone)/Money/Label")) && GameObject.Find("UI Root/LoadScene(Clone)") == null);
    }

    // The start up to the login screen, where the user agreement is shown on top of the login buttons. Once the loading
    // has read the settings, the CDN (notice and marquee files), the hot-fix and the login go to the stand-in (with the
    // answers, Serve). fromCdn: as the settings' get=false, the loading reads version.txt there (addresses, version switch,
    // update notice, hot-fix address).
    public static void StartToLogin(string answers = null, bool fromCdn = false)
    {
        Boot(answers, fromCdn);
        RunUntil(() => GameObject.Find("UI Root/UIUserAgreement(Clone)") != null);
        // The last session's player, room and lists go, as in a new process (GameMgr and the managers outlive the world):
        // the program's own logout, here where its world is up and it is already at the login.
        Singleton<GameMgr>.Instance().Logout();
    }

    // What the loading view registers at the start (UI views, prefabs, music), for tests that build part of the world
    // themselves. The registries outlive the world, so they are emptied first.
    public static void Register()
    {
        ClearRegistries();
        PrefabDefine.Register();
        MusicDefine.Register();
        UIDefine.Register();
    }

    // The program's start (a fresh install) up to the CDN check, with the CDN, the hot-fix and the login at the stand-in.
    public static void Boot(string answers = null, bool fromCdn = false)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (string kind in new[] { "config", "texture", "active" })   // what an earlier start's hot-fix wrote
        {
            string hotFixed = Path.Combine(Application.persistentDataPath, kind);
            if (Directory.Exists(hotFixed)) Directory.Delete(hotFixed, true);
        }
        ClearRegistries();
        // Cleared so the wait below sees the value that this start's loading sets.
        ResourceMgr.ResourceNoticeURL = null;
        Program.Boot();
        // The CDN and hot-fix addresses are set only after the loading view exists and before the
        // loading reads them.
        RunUntil(() => GameObject.Find("UI Root/UILoadingView") != null);
        int standIn = StandIn(answers);
        FrameWork.Define.CDN_URL = "http://127.0.0.1:" + standIn + "/";
        // the settings' hot-fix address (shipped: the stand-in's port 5100) at this stand-in's port
        var settings = ((System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>)typeof(DefineReader)
            .GetField("defineDic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Singleton<DefineReader>.Instance()))["CheckDefine"];
        settings["hotfixweb"] = System.Text.RegularExpressions.Regex.Replace(settings["hotfixweb"].ToString(), ":\\d+$", ":" + standIn);
        FrameWork.Define.ReadLocalCDN = !fromCdn;
        RunUntil(() => ResourceMgr.ResourceNoticeURL != null);
        // The login address is set after the notice has been read, so the notice still comes from
        // the CDN set above.
        PointAt(standIn);
    }

    static void ClearRegistries()
    {
        UIDefine.uiDic.Clear();
        const System.Reflection.BindingFlags Static = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        // also the loaded language table and the hot-fixes done, empty in a new process
        foreach (var registry in new[] { typeof(ResLoadManager<EN_PREFAB_TYPE, Transform>).GetField("uiDic", Static), typeof(ResLoadManager<EN_MUSIC_TYPE, AudioClip>).GetField("uiDic", Static),
                 typeof(Localization).GetField("mDictionary", Static), typeof(HotFix).GetField("checkFixOver", Static), typeof(HotFix).GetField("alreadyCheckThisTime", Static) })
            ((System.Collections.IDictionary)registry.GetValue(null)).Clear();
        UIActionBase.ClearAction();     // the hall's pop-up queues (static), empty in a new process
        UIPopBase.ClearAction();
    }

    // Clicks the active object at path; a button that comes with a server's reply may show some frames later, and a
    // person waits for it.
    public static void Click(string path)
    {
        RunUntil(() => GameObject.Find(path) != null, 20, "no active object at " + path);
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
        // One frame runs after the click, as it would after a person's click.
        Engine.RunFrame();
    }

    // Types a command to the host (Program.Command), then a frame runs, as the host runs them between commands; gives what
    // the command printed.
    public static string Command(string command)
    {
        string printed = Printed(() => Program.Command(command));
        Engine.RunFrame();
        return printed;
    }

    // What is printed while run runs: the host's answers, the stand-in's log of what the program sent it ("ws <route>",
    // "(default)" after a route its data does not answer).
    public static string Printed(Action run)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { run(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    public static string Label(string path)
    {
        GameObject go = Find(path);
        // Null when there is no active object at path; otherwise the text of its first UILabel.
        return go == null ? null : go.GetComponents<UILabel>().Select(l => l.text).FirstOrDefault();
    }

    // Runs frames (the network works on other threads, so frames wait a little) until the condition holds.
    public static void RunUntil(Func<bool> done, int seconds = 20, string what = null)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done() && DateTime.UtcNow < end)
        {
            Engine.RunFrame();
            Thread.Sleep(1);
        }
        Assert.True(done(), what);
    }

    // Types into the UIInput at path, as the host's "type" command does.
    public static void Type(string path, string text)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object at " + path);
        go.GetComponent<UIInput>().value = text;
    }

    // Points the login at another game-server stand-in, whose data are data.json with the given answers put in (a
    // JSON object shaped as data.json: {"http": {path: body}, "routes": {route: {"body", "pushes"}}}). StartToLogin goes
    // there with its answers; called after StartToLogin, the notice the login read stays.
    public static void Serve(string answers)
    {
        PointAt(StandIn(answers));
    }

    // The port of the stand-in with these answers (none: data.json), started on first use; it stays up for later calls.
    static int StandIn(string answers)
    {
        if (answers == null)
        {
            if (server == null)
            {
                port = FreePort();
                server = GameServer.Program.Start(port, Path.Combine(AppContext.BaseDirectory, "data.json"));
            }
            return port;
        }
        if (!others.TryGetValue(answers, out int otherPort))
        {
            var options = new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip, AllowTrailingCommas = true };
            var data = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), null, options);
            foreach (var part in System.Text.Json.Nodes.JsonNode.Parse(answers).AsObject())
                foreach (var entry in part.Value.AsObject())
                    data[part.Key][entry.Key] = entry.Value?.DeepClone();   // null: not answered
            string file = Path.GetTempFileName();
            File.WriteAllText(file, data.ToJsonString());
            otherPort = others[answers] = FreePort();
            GameServer.Program.Start(otherPort, file);
        }
        return otherPort;
    }

    // The login at a stand-in, as the GM command -setip does.
    static void PointAt(int standIn)
    {
        FrameWork.Define.WEB_SERVER_URL = "127.0.0.1:" + standIn;
    }

    public static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int free = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    // Stops the game-server stand-in and starts it again on its port: open connections drop, as when the server goes away.
    // With downUntil, the program runs while the server is down until that holds.
    public static void RestartServer(Func<bool> downUntil = null)
    {
        server.StopAsync().GetAwaiter().GetResult();
        if (downUntil != null) RunUntil(downUntil, 60);
        // It comes back on the same port, so the program's addresses still point at it.
        server = GameServer.Program.Start(port, Path.Combine(AppContext.BaseDirectory, "data.json"));
    }

    // The active object at a path as `show` prints it: of children with the same name, the active one, as a person
    // sees it. Like GameObject.Find, it makes no blank children on a placeholder view.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject root = GameObject.Find(parts[0]);
        Transform t = root == null ? null : root.transform;
        for (int i = 1; t != null && i < parts.Length; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c).name == parts[i] && t.GetChild(c).gameObject.activeInHierarchy) next = t.GetChild(c);
            t = next;
        }
        return t == null ? null : t.gameObject;
    }

    // Answers (for StartToHall) with which the server pushes these messages in the hall, after the hall's last request
    // at the first entry (the GM auto-message): a JSON array of {"route", "body"}.
    public static string PushesInTheHall(string pushes)
    {
        // The pushes hang on the auto-message route, so they come only after the program has sent
        // that request.
        return "{\"routes\": {\"gameFrame.frameHandler.autoMessage\": {\"body\": {\"result\": 0}, \"pushes\": " + pushes + "}}}";
    }
}
