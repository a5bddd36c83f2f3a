using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FrameWork;
using PopGame;
using SimpleJson;
using UnityEngine;
using Xunit;

// The two mini-games: the Water-Margin slot (a spin, its line win, the Mary bonus) and the pop game's chain rules.
public class MiniGameTests
{
    // A spin: 3 rows x 5 reels; the middle row holds four axes from the left (line 0, Award_FourAxe), the rest pays nothing.
    const string Spin = "{\"result\":0,\"cells\":[3,4,5,6,7, 0,0,0,0,1, 2,3,4,5,6],"
        + "\"lines\":[{\"isWin\":true,\"fromLeft\":1,\"fromRight\":38},{\"isWin\":false},{\"isWin\":false},{\"isWin\":false},"
        + "{\"isWin\":false},{\"isWin\":false},{\"isWin\":false},{\"isWin\":false},{\"isWin\":false}],"
        + "\"fullAward\":38,\"maxAward\":1,\"winGold\":3600,\"gold\":11800,\"mary\":[]}";

    // Hall -> mini-games -> Water-Margin (room list, sit down, the MajorGame scene) -> a spin pays its line win -> back
    [Fact]
    public void WaterMarginFromTheHall_ASpinPaysTheLineWin()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_SelectGame");
        Play.Click("UI Root/UISelectGames(Clone)/baseTf2");      // 水浒传
        Play.RunUntil(() => GameObject.Find("UI Root/UIMajor(Clone)/Start") != null);
        Assert.Equal("100000", Play.Label("UI Root/UIMajor(Clone)/Credit"));

        Play.Click("UI Root/UIMajor(Clone)/Start");
        Play.RunUntil(() => Play.Label("UI Root/UIMajor(Clone)/Win") == "3600" && MonoSingletonDes<MajorGameMgr>.Instance().State == EN_MAJOR_STATE.WAIT);
        Assert.Equal("101800", Play.Label("UI Root/UIMajor(Clone)/Credit"));     // 100000 - 200 x 9 lines + 3600

        Play.Click("UI Root/UIMajor(Clone)/Back");                                  // leave: back in the hall, at the mini-games
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => GameObject.Find("UI Root/UISelectGames(Clone)") != null && !Singleton<GameMgr>.Instance().IsPlaying);
    }

    // The major room found further down the room list, after another kind of room, is still sat down in
    [Fact]
    public void WaterMarginRoomNotFirstInTheList_StillOpens()
    {
        Play.StartToHall("{\"routes\": {\"gameFrame.frameHandler.getRoomList kindID=1006\": {\"body\": {\"result\": 0, \"roomList\": [{\"id\": 1001, \"gameKind\": 1003}, {\"id\": 6001, \"gameKind\": 1006}]}}}}");
        Play.Click("UI Root/MainViewV1(Clone)/Btn_SelectGame");
        Play.Click("UI Root/UISelectGames(Clone)/baseTf2");      // 水浒传
        Play.RunUntil(() => GameObject.Find("UI Root/UIMajor(Clone)/Start") != null, 20, "the Water-Margin view did not open");
    }

    // Hall -> mini-games -> pop game (room list, sit down, the PopGame scene) -> level 1 -> a chain of three scores, a tool adds steps -> back
    [Fact]
    public void PopGameFromTheHall_Level1AChainOfThreeScoresAndAToolAddsSteps()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_SelectGame");
        Play.Click("UI Root/UISelectGames(Clone)/baseTf1");      // 连连消
        Play.RunUntil(() => GameObject.Find("UI Root/UIPopGameSelect(Clone)/Grid")?.transform.childCount == 3);   // levels 1-3
        Assert.Null(GameObject.Find("UI Root/UIPopGameSelect(Clone)/Grid/Level1/Lock"));                          // open
        Assert.NotNull(GameObject.Find("UI Root/UIPopGameSelect(Clone)/Grid/Level2/Lock"));
        Play.RunUntil(() => Play.Label("UI Root/UIPopGameSelect(Clone)/SelfRank/Score") == "1260");   // this week's rank
        Assert.Equal("3", Play.Label("UI Root/UIPopGameSelect(Clone)/SelfRank/Rank"));

        Play.Click("UI Root/UIPopGameSelect(Clone)/Grid/Level1");
        Play.RunUntil(() => Singleton<PopGameMgr>.Instance().main != null && Singleton<PopGameMgr>.Instance().main.status == EN_POP_GAME_STUTAS.WAITING);
        PopGameMain main = Singleton<PopGameMgr>.Instance().main;
        Assert.Null(GameObject.Find("UI Root/UIPopGameSelect(Clone)"));
        Chain(main, 3);
        Assert.Equal("90", Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Score"));
        Assert.Equal("19", Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Step"));

        // the add-steps tool: none in the bag, bought with diamonds (buyGoodsFromShop), then used
        Play.RunUntil(() => GameObject.Find("UI Root/UIPopGameMgr(Clone)/UISameTop/Buttons/Tools/4015") != null);
        Play.Click("UI Root/UIPopGameMgr(Clone)/UISameTop/Buttons/Tools/4015");
        Play.RunUntil(() => Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Step") == "24");

        Play.Click("UI Root/UIPopGameMgr(Clone)/UISameTop/Buttons/Pause");         // leave the level, then the room
        Play.Click("UI Root/PopPaseView(Clone)/baseTf6");
        Play.Click("UI Root/UIPopGameSelect(Clone)/Back");
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => GameObject.Find("UI Root/UISelectGames(Clone)") != null && !Singleton<GameMgr>.Instance().IsPlaying);
    }

    // The pop game with the host's commands: level 1's squares are UISinglePop(Clone)[n], 7 a column from the bottom (columns 0 and
    // 4 red, 1 and 5 yellow). Each chain presses a square, drags over the two above and lets go; the three above fall in
    // its place, so two chains a column, four of each colour, finish the level: its finish is sent, the success view shows the score;
    // trying again there plays level 1 once more
    [Fact]
    public void PopLevel1IsPlayedWithTheHostsPressOverAndRelease_AndFinished()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_SelectGame");
        Play.Click("UI Root/UISelectGames(Clone)/baseTf1");
        Play.Click("UI Root/UIPopGameSelect(Clone)/Grid/Level1");
        Play.RunUntil(() => Singleton<PopGameMgr>.Instance().main != null && Singleton<PopGameMgr>.Instance().main.status == EN_POP_GAME_STUTAS.WAITING);
        PopGameMain main = Singleton<PopGameMgr>.Instance().main;
        const string square = "UI Root/UIPopGameMgr(Clone)/PopPool/UISinglePop(Clone)";
        foreach (int n in new[] { 0, 3, 28, 31, 7, 10, 35, 38 })
        {
            Play.Command("press " + square + "[" + n + "]");
            Play.Command("over " + square + "[" + (n + 1) + "]");
            Play.Command("over " + square + "[" + (n + 2) + "]");
            Play.Command("release " + square + "[" + (n + 2) + "]");
            Play.RunUntil(() => main.status == EN_POP_GAME_STUTAS.WAITING || main.status == EN_POP_GAME_STUTAS.GAMEEND);
        }
        Play.RunUntil(() => GameObject.Find("UI Root/PopChallengeSucceed(Clone)") != null, 60);   // eliminationFinishLevel answered
        Assert.Equal(Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Score"), Play.Label("UI Root/PopChallengeSucceed(Clone)/baseTf1"));

        Play.Click("UI Root/PopChallengeSucceed(Clone)/baseTf3");
        Play.RunUntil(() => Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Step") == "20", 20, "level 1 did not start again");
        Assert.Equal("第1关", Play.Label("UI Root/UIPopGameMgr(Clone)/UISameTop/Info/Level"));
    }

    // The server puts a level's cost up to what the player lacks (exchange points): playing it again from the pause shows
    // what is missing, and the level is not started
    [Fact]
    public void PopLevelAgain_ACostThePlayerLacks_IsShownAndTheLevelNotStarted()
    {
        PopGameDataTemplate level1 = TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[1];
        JsonObject tableCost = level1.Cost;
        try
        {
            Play.StartToHall(@"{""routes"": {""gameFrame.eliminationHandler.eliminationStartLevel"": {""body"": {""result"": 0, ""selfRank"": {""score"": 0}, ""cost"": {""1201"": 1, ""2003"": 999}}}}}");
            Play.Click("UI Root/MainViewV1(Clone)/Btn_SelectGame");
            Play.Click("UI Root/UISelectGames(Clone)/baseTf1");
            Play.Click("UI Root/UIPopGameSelect(Clone)/Grid/Level1");
            Play.RunUntil(() => Singleton<PopGameMgr>.Instance().main != null && Singleton<PopGameMgr>.Instance().main.status == EN_POP_GAME_STUTAS.WAITING);
            Play.Click("UI Root/UIPopGameMgr(Clone)/UISameTop/Buttons/Pause");
            Play.Click("UI Root/PopPaseView(Clone)/baseTf2");
            Assert.Equal(Localization.Get("TEXT_UTILSLIMIT_08") + 999, Play.Label("UI Root/NormalPop(Clone)/label"));
            Assert.NotNull(Play.Find("UI Root/PopPaseView(Clone)"));      // still paused, not started again
        }
        finally { level1.AddInfoToTemplate(new JsonObject { { "cost", tableCost } }); }   // the table outlives this session
    }

    [Fact]
    public void WaterMarginSpin_FourAxesFromTheLeft_CelebrateThoseFourCellsAndPayTheWin()
    {
        using var server = Start(RequestPro.waterMarginStart, Spin);
        MajorGameMgr mgr = EnterMajor();
        Transform ui = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.UIMAJOR).transform;

        Click(ui.Find("Start"));
        Assert.Equal("8200", ui.Find("Credit").GetComponent<UILabel>().text);     // 10000 less 200 x 9 lines
        RunUntil(() => mgr.State == EN_MAJOR_STATE.CHECK && Border(1, 0).activeSelf);
        for (int row = 0; row < 3; row++)
            for (int reel = 0; reel < 5; reel++)
                Assert.Equal(row == 1 && reel < 4, Border(row, reel).activeSelf);

        RunUntil(() => mgr.State == EN_MAJOR_STATE.WAIT);
        Assert.Equal(11800UL, Singleton<GameMgr>.Instance().Self.Money);
        Assert.Equal("3600", ui.Find("Win").GetComponent<UILabel>().text);
        Assert.True(Major("Lines/0-jiemi").gameObject.activeSelf);
        Assert.False(Major("Lines/1-jiemi").gameObject.activeSelf);
        Assert.True(Major("Cells/Cell 1_4").GetComponent<tk2dSpriteAnimator>().IsPlaying("spear_normal"));
    }

    [Fact]
    public void MaryBonus_ThreeSameFromTheLeft_LightsTheLeftAndAddsTheTurnWin()
    {
        // one Mary round of one turn: the light stops on an exit tile, the four middle cells are axe, axe, axe, spear
        using var server = Start(RequestPro.waterMarginStart, Spin.Replace("\"gold\":11800,\"mary\":[]", "\"gold\":12300,\"mary\":[\"-1,0,0,0,1,500\"]"));
        MajorGameMgr mgr = EnterMajor();
        Click(MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.UIMAJOR).transform.Find("Start"));

        RunUntil(() => MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIMARY));
        Transform mary = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.UIMARY).transform;
        RunUntil(() => mary.Find("HighLight_LEFT").gameObject.activeSelf);
        Assert.False(mary.Find("HighLight_MID").gameObject.activeSelf);
        Assert.Equal("4100", mary.Find("Win").GetComponent<UILabel>().text);     // 3600 from the spin + 500 from the turn

        RunUntil(() => MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIMAJOR) && mgr.State == EN_MAJOR_STATE.WAIT);
        Assert.False(MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIMARY));
        Assert.Equal(12300UL, Singleton<GameMgr>.Instance().Self.Money);
        Assert.Equal("4100", MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.UIMAJOR).transform.Find("Win").GetComponent<UILabel>().text);
    }

    [Fact]
    public void PopGame_AChainTakesSameColouredNeighboursAndNeedsThreeToCostAStep()
    {
        using var server = Start(RequestPro.eliminationStartLevel, "{\"result\":0,\"selfRank\":{\"score\":0}}");
        PopGameMain main = EnterPopLevel1();

        Press(main, 0, 0);
        Over(main, 1, 0);               // yellow next to red: not taken
        Over(main, 0, 1);
        Release(main, 0, 0);            // two are too few: no step used, nothing goes
        RunUntil(() => main.status == EN_POP_GAME_STUTAS.WAITING);
        Assert.Equal(20, main.LeftStep);
        Assert.Equal(0, main.CurScore);

        Chain(main, 3);
        Assert.Equal(90, main.CurScore);    // (10+10) + (20+10) + (30+10): the table's score by place in the chain plus the base score
        UISameTop top = main.transform.Find("UISameTop").GetComponent<UISameTop>();
        Assert.Equal(7, top.GetGoal()[0].Goals.singlePopNum);   // 10 red to go, 3 gone
        Assert.Equal(7, Pops(main).FindAll(p => p.position.x == 0 && !p.data.IsNull).Count);   // the column is filled again
    }

    [Fact]
    public void PopGame_AChainOfFiveLeavesALineBombThatFallsToTheBottom()
    {
        using var server = Start(RequestPro.eliminationStartLevel, "{\"result\":0,\"selfRank\":{\"score\":0}}");
        PopGameMain main = EnterPopLevel1();

        Chain(main, 5);
        SinglePop bomb = Pop(main, 0, 0);
        Assert.Equal(100011, bomb.id);      // PopGameDestory: five in a chain make the horizontal line bomb
        Assert.Equal(EN_POPDESTORY_TYPE.HOR, (EN_POPDESTORY_TYPE)bomb.data.BombType);
        Assert.Equal(1, Pops(main).FindAll(p => p.data.BombRange > 0).Count);
    }

    // Level 1 (the guided level) has one colour a column: red, yellow, blue, green, red, ...
    static PopGameMain EnterPopLevel1()
    {
        Singleton<GameMgr>.Instance().InitPlayer();
        GameObject prefab = Resources.Load<GameObject>("PrefabsUI/PopGame/UIPopGameMgr");
        prefab.SetActive(false);        // the prefab's own fields are set before it wakes, as its scene file did
        PopGameMain main = MonoSingleton<UIMgr>.Instance().LoadUI(EN_UI_TYPE.UIPOPGAMEMGR).GetComponent<PopGameMain>();
        prefab.SetActive(true);
        main.mStepPartic = main.transform.Find("StepPartic").gameObject;
        main.mStepOverPartic = main.transform.Find("StepOverPartic").gameObject;
        main.RightUAC = main.transform.Find("Right").GetComponent<DragonBones.UnityArmatureComponent>();
        main.LeftUAC = main.transform.Find("Left").GetComponent<DragonBones.UnityArmatureComponent>();
        main.CrabUAC = main.transform.Find("Crab").GetComponent<DragonBones.UnityArmatureComponent>();

        Singleton<PopGameMgr>.Instance().EnterLevel(1);
        RunUntil(() => Singleton<PopGameMgr>.Instance().main == main && main.status == EN_POP_GAME_STUTAS.WAITING);
        Assert.Equal(20, main.LeftStep);
        return main;
    }

    // Draws up the red column 0 from the bottom over n pops and lets go, until the board has settled.
    static void Chain(PopGameMain main, int n)
    {
        Press(main, 0, 0);
        for (int y = 1; y < n; y++)
            Over(main, 0, y);
        Release(main, 0, 0);
        RunUntil(() => main.LeftStep == 19 && main.status == EN_POP_GAME_STUTAS.WAITING);
    }

    static MajorGameMgr EnterMajor()
    {
        Singleton<GameMgr>.Instance().InitPlayer();
        Singleton<GameMgr>.Instance().Self.Money = 10000;
        MajorGameMgr mgr = MonoSingletonDes<MajorGameMgr>.Instance();
        mgr.EnterMajorWorld();
        return mgr;
    }

    static Transform Major(string path)
    {
        return GameObject.Find("MajorGame(Clone)").transform.Find(path);
    }

    static GameObject Border(int row, int reel)
    {
        return Major(string.Format("Cells/Cell {0}_{1}/Border", row, reel)).gameObject;
    }

    static void Click(Transform button)
    {
        UICamera.Notify(button.gameObject, "OnClick", null);
    }

    static List<SinglePop> Pops(PopGameMain main)
    {
        return new List<SinglePop>(main.transform.Find("PopPool").GetComponentsInChildren<SinglePop>());
    }

    static SinglePop Pop(PopGameMain main, int x, int y)
    {
        return Pops(main).Find(p => p.position.x == x && p.position.y == y && !p.data.IsNull);
    }

    static void Press(PopGameMain main, int x, int y) { UICamera.Notify(Pop(main, x, y).gameObject, "OnPress", true); }
    static void Over(PopGameMain main, int x, int y) { UICamera.Notify(Pop(main, x, y).gameObject, "OnDragOver", null); }
    static void Release(PopGameMain main, int x, int y) { UICamera.Notify(Pop(main, x, y).gameObject, "OnPress", false); }

    // Runs frames (the server answers on its own thread) until the condition holds.
    static void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!done() && DateTime.UtcNow < end)
        {
            Engine.RunFrame();
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    static RouteServer Start(string route, string body)
    {
        Engine.Reset();
        Engine.RunFrame();
        Play.Register();
        new GameObject("UI Root").AddComponent<UIRoot>();     // the scene's NGUI root
        var server = new RouteServer(route, body);
        MonoSingleton<Net>.Instance().Connect("127.0.0.1", server.Port);
        return server;
    }

    // The game server's part: a WebSocket on 127.0.0.1 that answers one route with a given body (others with result 0).
    sealed class RouteServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string route, body;
        public readonly int Port;

        public RouteServer(string route, string body)
        {
            this.route = route;
            this.body = body;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            WebSocket ws = (await (await listener.GetContextAsync()).AcceptWebSocketAsync(null)).WebSocket;
            var buffer = new byte[1 << 16];
            while (ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                if (r.MessageType == WebSocketMessageType.Close) break;
                JsonObject request = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(Encoding.UTF8.GetString(buffer, 0, r.Count));
                string reply = "{\"id\":" + request["id"] + ",\"body\":" + (request["route"].ToString() == route ? body : "{\"result\":0}") + "}";
                await ws.SendAsync(Encoding.UTF8.GetBytes(reply), WebSocketMessageType.Text, true, CancellationToken.None);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
