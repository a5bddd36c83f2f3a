using System;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FrameWork;
using SimpleJson;
using UnityEngine;
using Xunit;

// Rules the hall jobs rest on: guild pushes, the achievement list, the pearl draw, the daily sign-in.
public class HallTests
{
    static JsonObject Json(string text)
    {
        return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(text);
    }

    // onGuildMessage / onGuildTask pushes, as NetMgr hands them to GuildMgr
    [Fact]
    public void GuildPushes_FillTheMessageQueueUpToTheConfigLimit_AndUpdateMissions()
    {
        Engine.Reset();
        GuildMgr mgr = Singleton<GuildMgr>.Instance();
        for (int i = 0; i < 35; i++)
        {
            mgr.AddMessageQueue(new GuildMessage { Category = GuildMessage.Categorys.SystemMsg, Content = "msg" + i });
        }
        // 35 messages go in and the limit is 30, so the five oldest (msg0 to msg4) are dropped and
        // msg5 is at the head.
        Assert.Equal(30, mgr.MessageQueue.Count);   // guildConfig message_quantity
        Assert.Equal("msg5", mgr.MessageQueue.Peek().Content);
        Assert.True(mgr.HaveNewMessage);

        // Status 2 from the push maps to FINISH_NONAWARD: the mission is done but its award is not
        // yet taken.
        mgr.ChangeMissionList(GuildMissionInfo.CreateListFromJsonObject(Json("{\"101\":{\"status\":2,\"progress\":100}}")));
        Assert.Equal((int)GuildMission_Status.FINISH_NONAWARD, mgr.GuildMissionlList.Find(m => m.ID == 101).Status);
        Assert.True(mgr.CheckHasAward());                        // a finished mission waits for its award
    }

    // The guild button asks for the player's guild: the replies fill guild, member, missions, boxes and messages
    [Fact]
    public void GuildSelfInfo_RepliesFillTheGuildData()
    {
        NewPlayer(1);
        List<string> routes = new List<string>();
        MonoSingleton<Net>.Instance().Connect("127.0.0.1", Serve(routes, new Dictionary<string, string>
        {
            { RequestPro.GetSelfGuild, "{\"result\":0,\"newApply\":true,\"guild\":{\"id\":123456,\"name\":\"G\",\"badge\":2,\"level\":2,\"entryCriteria\":{\"level\":5},\"presidentInfo\":{\"faceID\":1},\"member\":3},\"member\":{\"uid\":7,\"exp\":70,\"position\":1}}" },
            { RequestPro.GetMissionList, "{\"result\":0,\"task\":{\"101\":{\"status\":1,\"progress\":3}},\"box\":[1,0,0]}" },
            { RequestPro.GuildFetchMessage, "{\"result\":0,\"messages\":[{\"type\":1,\"text\":\"joined\",\"param\":{\"kind\":1}}]}" },
        }));
        bool? isMember = null;
        GuildMgr mgr = Singleton<GuildMgr>.Instance();
        mgr.GetSelfInfo(res => isMember = res);
        Play.RunUntil(() => isMember != null);

        Assert.True(isMember);
        Assert.Equal("G", mgr.SelfGuildInfo.Name);
        // The member limit comes from the guildlevel table: level 2 allows 30.
        Assert.Equal(30, mgr.SelfGuildInfo.MemberTopLimit);     // guildlevel 2
        // Position 1 in the member reply maps to President.
        Assert.Equal(GuildPost.President, mgr.SelfMemberInfo.Post);
        Assert.True(mgr.HaveNewApply);
        Assert.Equal((int)GuildMission_Status.DOING, mgr.GuildMissionlList.Find(m => m.ID == 101).Status);
        // The member has 70 exp and box 1 needs 60. In "box":[1,0,0] only box 1 is marked, so one
        // award waits to be claimed.
        Assert.True(mgr.CheckHasAward());                        // box 1 (60 exp) reached, not yet claimed
        Assert.Contains(mgr.MessageQueue, m => m.Content == "joined");
        Assert.Contains(RequestPro.GetSelfGuild, routes);
    }

    // getAchievementList, then onAddAchieve / onModAchieve / onDelAchieve
    [Fact]
    public void AchieveList_AddModifyDelete()
    {
        Engine.Reset();
        AchieveMgr mgr = Singleton<AchieveMgr>.Instance();
        mgr.Refresh(Json("{\"result\":0,\"1001\":{\"isPlayed\":1,\"isEquipped\":1},\"9999\":{\"isPlayed\":1}}"));
        Assert.True(mgr.Check(1001));
        // 9999 is not in the Achieve table, so Refresh leaves it out even though the reply lists
        // it.
        Assert.False(mgr.Check(9999));              // not in the Achieve table
        Assert.Equal(0, mgr.newAchieveNum());

        // An added achievement counts as new until newAchieveTipped is called for it.
        mgr.addAchieve(1002);
        Assert.Equal(1, mgr.newAchieveNum());
        AchieveTemplate first = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[1001];
        AchieveTemplate second = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[1002];
        // 1001 and 1002 are in one group, and only the highest owned one, 1002, is shown for it.
        Assert.False(mgr.CheckTempleteGroup(first));  // the group shows its highest owned one
        Assert.True(mgr.CheckTempleteGroup(second));

        mgr.modAchieve(1002);
        Assert.True(mgr.Get(1002).isEquipped);
        Assert.False(mgr.Get(1001).isEquipped);     // one equipped at a time

        mgr.newAchieveTipped(1002);
        Assert.Equal(0, mgr.newAchieveNum());
        mgr.delAchieve(1002);
        Assert.False(mgr.Check(1002));
    }

    // onLuckPearlOysterState: a win doubles the stake for the next turn, a loss ends the draw
    [Fact]
    public void PearlDraw_WinCountsATurn_LossDoesNot()
    {
        Engine.Reset();
        PearlLuckDrawMgr mgr = Singleton<PearlLuckDrawMgr>.Instance();
        // DrawTimes is read first because its starting value depends on whatever state Reset
        // leaves.
        int turns = mgr.Data.DrawTimes;
        // Result 1 is a win and counts a turn; result 0 below is a loss and counts none.
        mgr.OnLuckPearlOysterState(Json("{\"result\":1,\"number\":5}"));
        Assert.Equal(LuckDrawResult.Win, mgr.DrawResult);
        Assert.Equal(5, mgr.ResultNumber);
        Assert.Equal(turns + 1, mgr.Data.DrawTimes);

        mgr.OnLuckPearlOysterState(Json("{\"result\":0,\"number\":2}"));
        Assert.Equal(LuckDrawResult.Lose, mgr.DrawResult);
        Assert.Equal(turns + 1, mgr.Data.DrawTimes);
    }

    // The sign-in view: days before today are signed; today once the claim came back
    [Fact]
    public void DailySign_DaysBeforeTodayAreSigned_TodayAfterTheClaim()
    {
        // With loginDays 2, today is day 3: days 1 and 2 show signed, and day 3 shows signed only
        // once GetReward is 1.
        Player self = NewPlayer(2);
        DailySignTask view = OpenSignView();

        Assert.Equal(3, view.Today);
        Assert.True(view.IsSigned(2));
        Assert.False(view.IsSigned(3));

        // Setting GetReward to 1 here is what the claim reply does.
        self.GetReward = 1;
        Assert.True(view.IsSigned(3));
        Assert.False(view.IsSigned(4));
    }

    // Pressing the sign button sends gainDailyReward; the reply marks today signed in the view
    [Fact]
    public void DailySign_ClaimGoesToTheServer_AndTodayShowsSigned()
    {
        // With loginDays 0, today is day 1, which is why the check is on Days/Day1/Signed.
        Player self = NewPlayer(0);
        List<string> routes = new List<string>();
        // No bodies are given, so every route is answered with {"result":0}.
        MonoSingleton<Net>.Instance().Connect("127.0.0.1", Serve(routes, new Dictionary<string, string>()));
        DailySignTask view = OpenSignView();

        // This sends OnClick to the button the way UICamera does on a press.
        UICamera.Notify(view.transform.Find("SignBtn").gameObject, "OnClick", null);
        // GetReward changes only when the reply is handled, so frames run until it does.
        Play.RunUntil(() => self.GetReward != 0);

        // Exactly one request is made, so opening the sign view sends nothing by itself.
        Assert.Equal(new[] { RequestPro.gainDailyReward }, routes.ToArray());
        Assert.Equal(1, self.GetReward);
        Assert.True(view.transform.Find("Days/Day1/Signed").gameObject.activeSelf);
    }

    static Player NewPlayer(int loginDays)
    {
        Engine.Reset();
        Engine.RunFrame();
        Singleton<GameMgr>.Instance().InitPlayer();
        Player self = Singleton<GameMgr>.Instance().Self;
        self.LoginDays = loginDays;
        // GetReward 0 means today's reward is unclaimed; the claim reply sets it to 1.
        self.GetReward = 0;
        return self;
    }

    // As the hall opens it: UIMgr makes the DAILYSIGNTASK prefab under the UI root
    static DailySignTask OpenSignView()
    {
        Play.Register();
        // UIMgr creates views under the UI root, so the root must exist before CreateUI.
        new GameObject("UI Root").AddComponent<UIRoot>();
        return MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.DAILYSIGNTASK).GetComponent<DailySignTask>();
    }

    // A WebSocket server on 127.0.0.1 that records each request's route and answers with bodies[route] or {"result":0}
    static int Serve(List<string> routes, Dictionary<string, string> bodies)
    {
        int port = Play.FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            // Only the first connection is accepted, and each request is read as one frame of at
            // most 8192 bytes, so every request in these tests has to fit in that buffer.
            WebSocket ws = (await (await listener.GetContextAsync()).AcceptWebSocketAsync(null)).WebSocket;
            byte[] buffer = new byte[8192];
            while (ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                JsonObject request = Json(Encoding.UTF8.GetString(buffer, 0, r.Count));
                string route = request["route"].ToString(), body;
                // Routes are added on the server task's thread, not the test's thread.
                lock (routes) routes.Add(route);
                if (!bodies.TryGetValue(route, out body))
                    body = "{\"result\":0}";
                // The reply carries the request's id back so the client can match it to its
                // pending request. The body is spliced in as raw text, so every entry in bodies
                // has to be valid JSON.
                byte[] reply = Encoding.UTF8.GetBytes("{\"id\":" + request["id"] + ",\"body\":" + body + "}");
                await ws.SendAsync(new ArraySegment<byte>(reply), WebSocketMessageType.Text, true, CancellationToken.None);
            }
        });
        return port;
    }

    const string Profile = "UI Root/PlayerMsg(Clone)/PlayerInfo/";

    // The hall's head opens the profile: nickname, id, level; the nickname is changed (the first time free)
    // and a sensitive word is refused; a new face is chosen
    [Fact]
    public void Profile_ShowsThePlayer_ChangesNicknameAndFace()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/PlayerInfo/Face");
        Assert.Equal("Guest10001", Play.Label(Profile + "Right/Name/name"));
        Assert.Equal("10001", Play.Label(Profile + "Right/ID/Content"));
        Assert.Equal("5", Play.Label(Profile + "Right/Level/CurLevel/level"));
        Assert.Null(GameObject.Find(Profile + "Right/Safecenter"));            // no self accounts on this channel

        Play.Click(Profile + "Right/Name/changeName");
        Play.RunUntil(() => Play.Label(Profile + "Pops/ChangeName/tip") == "TEXT_PLAYERMSG_CHANGENAME");
        // A name with a sensitive word is refused without waiting on the server; the pop is
        // checked right after the click.
        Play.Type(Profile + "Pops/ChangeName/name/Input", "外挂王");
        Play.Click(Profile + "Pops/ChangeName/ensure");
        Assert.Equal("TEXT_KEYWORDS", Play.Label("UI Root/NormalPop(Clone)/label"));
        // The accepted name does go to the server, so the label is awaited.
        Play.Type(Profile + "Pops/ChangeName/name/Input", "渔夫");
        Play.Click(Profile + "Pops/ChangeName/ensure");
        Play.RunUntil(() => Play.Label(Profile + "Right/Name/name") == "渔夫");

        Play.Click(Profile + "Left/icon");
        // Grid item 2 selects face 2, shown by the sprite TouXiang_2.
        Play.Click(Profile + "Pops/IconList/Icons/Grid/2");
        Play.Click(Profile + "Pops/IconList/ensure");
        Play.RunUntil(() => GameObject.Find(Profile + "Left/icon").GetComponent<UISprite>().spriteName == "TouXiang_2");
        Assert.Equal(2, Singleton<GameMgr>.Instance().Self.Icon);
    }

    // On a channel with self accounts (0, QA: ChannelID in DefineConfig) the profile opens the safe centre: a phone
    // is bound with an SMS code, then the password is changed on the bound phone's page
    [Fact]
    public void SafeCentre_BindsAPhone_ThenChangesThePassword()
    {
        const string Safe = "UI Root/UISafeCenter(Clone)/";
        const string Pop = "UI Root/OneButtonPop(Clone)/Frame/";
        Play.StartToHall();
        // The channel is set before the profile opens, because the profile decides on opening
        // whether Safecenter is shown.
        MonoSingleton<SDKManager>.Instance().ChannelID = 0;     // as DefineConfig's ChannelID|0 (or the GM -setchannelid)
        Play.Click("UI Root/MainViewV1(Clone)/PlayerInfo/Face");
        Play.Click(Profile + "Right/Safecenter");
        Assert.Equal("当前账号：Guest10001", Play.Label(Safe + "Account/Title"));          // no phone bound yet
        Play.Click(Safe + "Account/PhoneNum");
        Play.Type(Safe + "Bind/MobileNum", "13800138000");
        Play.Click(Safe + "Bind/IdentifyCode/getIndentifyCode");
        Play.Type(Safe + "Bind/IdentifyCode", "1234");
        Play.Click(Safe + "Bind/Modify");
        // Label can be null until the pop exists, hence the null-conditional and the comparison
        // with true.
        Play.RunUntil(() => Play.Label(Pop + "TipText")?.EndsWith("已绑定手机") == true);   // 账号<the guest account>已绑定手机
        Play.Click(Pop + "ensure");
        // The bound phone 13800138000 shows its first three and last four digits: 138****8000.
        Assert.Equal("当前账号：Guest10001，已绑定手机138****8000", Play.Label(Safe + "Account/Title"));

        Play.Click(Safe + "Account/ModifyPassWord");
        Play.Type(Safe + "ModifyPassWord/MobileNum", "13800138000");
        Play.Type(Safe + "ModifyPassWord/IdentifyCode", "5678");
        Play.Type(Safe + "ModifyPassWord/OldPassWord", "guest-password");
        Play.Type(Safe + "ModifyPassWord/PassWord", "abc123");
        Play.Type(Safe + "ModifyPassWord/IdentifyPassWord", "abc123");
        Play.Click(Safe + "ModifyPassWord/Modify");
        Play.RunUntil(() => Play.Label(Pop + "TipText") == "TEXT_SAFECENTERCODE_18");
    }

    // The settings button: music off is kept when the view opens again; a CD-key is exchanged (a used one is
    // refused); the fish wiki lists the normal fish with their rates
    [Fact]
    public void Settings_MusicIsKept_CDKeyIsExchanged_WikiListsTheFish()
    {
        const string Setting = "UI Root/Setting(Clone)/";
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Setting");
        Assert.Equal("2.0.19", Play.Label(Setting + "Version"));
        Play.Click(Setting + "Setting/music/ON_OFF/Thumb");
        Assert.False(Singleton<SetMgr>.Instance().Get(Toggle.Music));
        // Reopening the view reads music back from SetMgr, so the toggle stays off.
        Play.Click(Setting + "Frame/Cancel");
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Setting");
        Assert.False(GameObject.Find(Setting + "Setting/music/ON_OFF").GetComponent<UIToggle>().value);
        Play.Click(Setting + "Setting/music/ON_OFF/Thumb");
        Assert.True(Singleton<SetMgr>.Instance().Get(Toggle.Music));

        Play.Click(Setting + "Help/ButtonGrid/CDKey");
        // With the field empty, Exchange is refused at once with cdkey_noExist. The later keys are
        // answered by the server, so their pops are awaited.
        Play.Click(Setting + "Help/Pops/CDKeyInputPanel/CDkey/Exchange");
        Assert.Equal("cdkey_noExist", Play.Label("UI Root/NormalPop(Clone)/label"));
        Play.Type(Setting + "Help/Pops/CDKeyInputPanel/CDkey/CDkey", "USED0001");
        Play.Click(Setting + "Help/Pops/CDKeyInputPanel/CDkey/Exchange");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "cdkey_isUsed");
        Play.Type(Setting + "Help/Pops/CDKeyInputPanel/CDkey/CDkey", "GIFT2024");
        Play.Click(Setting + "Help/Pops/CDKeyInputPanel/CDkey/Exchange");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "cdkey_ok");

        Play.Click(Setting + "Help/ButtonGrid/Fishes");
        // One frame lets the wiki grid fill before its rows are read.
        Engine.RunFrame();
        Assert.Equal("FishKing_Gold", Play.Label("UI Root/UIFishingWiki(Clone)/Fishes/Grid/NormalFishForWikiTemplate/Name"));
        // The rate shows as a min-max range.
        Assert.Equal("100-300", Play.Label("UI Root/UIFishingWiki(Clone)/Fishes/Grid/NormalFishForWikiTemplate/Rate"));
    }

    // A player without real-name check opens the form from the profile; a wrong ID number is refused, a
    // valid name and ID number go to the server
    [Fact]
    public void RealName_FromTheProfile_ChecksTheIdNumber_AndSendsIt()
    {
        const string Form = "UI Root/UIAuthentication(Clone)/TweenRoot/";
        // Status 0 in the real-name reply makes the player unchecked, which puts the
        // Authentication button on the profile.
        Play.StartToHall("{\"routes\": {\"gameFrame.playerHandler.getRealNameAuthInfo\": {\"body\": {\"result\": 0, \"status\": 0, \"age\": 0}}}}");
        Assert.Equal(AccountMgr.Authen_Type.uncheck, Singleton<AccountMgr>.Instance().AuthenType);
        Play.Click("UI Root/MainViewV1(Clone)/PlayerInfo/Face");
        Assert.Equal("TEXT_PLAYERMSG_NOTAUTHEN", Play.Label(Profile + "Right/Name/Authentication/Label"));
        Play.Click(Profile + "Right/Name/Authentication");
        Play.Type(Form + "NameLabel", "张三");
        // This number differs from the accepted one only in its last character. It is refused at
        // once, with no request sent.
        Play.Type(Form + "IDLabel", "110105194912310021");
        Play.Click(Form + "Ensure");
        Assert.Equal("TEXT_UIAUTHEN_ERROR_02", Play.Label("UI Root/NormalPop(Clone)/label"));
        Play.Type(Form + "IDLabel", "11010519491231002X");
        Play.Click(Form + "Ensure");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_UIAUTHEN_01");
        // After a successful submission the form closes.
        Assert.Null(GameObject.Find("UI Root/UIAuthentication(Clone)"));
    }

    // A server message for the marquee, pushed in the hall
    static readonly string Marquee = Play.PushesInTheHall("[{\"route\": \"onLoopMsg\", \"body\": {\"channel\": -1, \"content\": \"今晚八点维护\"}}]");

    // An announcement on the server opens at the first entry and again from the hall's notice button; a server
    // message runs in the marquee (onLoopMsg); the broadcast button shows the server's top catch
    [Fact]
    public void Announcement_Marquee_BroadcastRecord()
    {
        const string Notice = "UI Root/NewAnnouncement(Clone)/";
        const string Record = "UI Root/BroadcastRecord(Clone)/";
        // Substring(1) drops the opening brace of the Marquee script, so its members join the
        // object that the http part opens. The pushes and the notice then travel in one script.
        Play.StartToHall("{\"http\": {\"/ConfigurationFiles/notice/notice.txt\": {\"0\": {\"title\": \"公告\", \"content\": \"欢迎来到捕鱼\", \"channelidList\": \"[]\"}}}, " + Marquee.Substring(1));
        Assert.Equal("公告", Play.Label(Notice + "baseTf5"));
        Assert.Equal("欢迎来到捕鱼", Play.Label(Notice + "baseTf3"));
        Play.Click(Notice + "baseTf0");
        Assert.Null(GameObject.Find("UI Root/NewAnnouncement(Clone)"));
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Notice");
        Assert.Equal("欢迎来到捕鱼", Play.Label(Notice + "baseTf3"));
        Play.RunUntil(() => Play.Label("UI Root/PaoMaDeng(Clone)/Bg/Label/Label") == "今晚八点维护");

        Play.Click("UI Root/MainViewV1(Clone)/Btn_Broad");
        Play.RunUntil(() => GameObject.Find(Record + "baseTf10") != null);
        Assert.Equal("渔王", Play.Label(Record + "baseTf5"));
        Assert.Equal("3", Play.Label(Record + "baseTf9"));
        Assert.Equal("FishKing_Gold", Play.Label(Record + "baseTf15"));
        Assert.Equal("50000", Play.Label(Record + "baseTf16"));
    }

    // An announcement that names no channels (no channelidList) opens filled all the same
    [Fact]
    public void Announcement_WithoutAChannelList_OpensFilled()
    {
        const string Notice = "UI Root/NewAnnouncement(Clone)/";
        // Unlike the other announcement, this one has no channelidList key at all.
        Play.StartToHall("{\"http\": {\"/ConfigurationFiles/notice/notice.txt\": {\"0\": {\"title\": \"公告\", \"content\": \"欢迎来到捕鱼\"}}}}");
        Assert.Equal("公告", Play.Label(Notice + "baseTf5"));
        Assert.Equal("欢迎来到捕鱼", Play.Label(Notice + "baseTf3"));
    }

    // A server broadcast of a catch (onLoopMsg type 200) runs in the marquee as its paomadeng template words it; the
    // broadcast record lists the server's other catches by their broadcast type (quanfubobao)
    [Fact]
    public void Marquee_TemplatedCatch_AndTheRecordsRows()
    {
        const string Record = "UI Root/BroadcastRecord(Clone)/";
        Play.StartToHall("""
            {"routes": {
              "gameFrame.frameHandler.autoMessage": {"body": {"result": 0}, "pushes": [{"route": "onLoopMsg",
                "body": {"type": 200, "data": {"uid": "10002", "nickName": "渔王", "fishType": 68, "award": {"1001": 50000}, "vip_level": 3}}}]},
              "plaza.plazaHandler.fullServiceBroadcast": {"body": {"result": 0, "data": {"firstInfo2": {},
                "showList2": [{"uid": "10003", "nickName": "海神", "vip_level": 1, "fishType": 68, "loopType": 200, "award": {"1001": 30000}}]}}}}}
            """);
        // Fish type 68 shows as FishKing_Gold, and item 1001 shows as 金币X with the amount.
        Play.RunUntil(() => Play.Label("UI Root/PaoMaDeng(Clone)/Bg/Label/Label") == "恭喜渔王捕获FishKing_Gold，获得 金币X50000");

        Play.Click("UI Root/MainViewV1(Clone)/Btn_Broad");
        // Row 0 of the record comes from showList2, not from the live marquee push.
        Play.RunUntil(() => Play.Label(Record + "baseTf2/0/baseTf2") == "海神");
        Assert.Equal("FishKing_Gold", Play.Label(Record + "baseTf2/0/baseTf3"));
        Assert.Equal("30000", Play.Label(Record + "baseTf2/0/baseTf4"));
    }

    // A new player's first marquee brings the guide to the broadcast record button (the guide's state goes to
    // the server); pressing that button opens the record and ends the guide
    [Fact]
    public void NewcomerGuide_PointsAtTheMarquee_UntilItsButtonIsPressed()
    {
        const string Guide = "UI Root/UINewPlayGuide(Clone)/";
        Play.StartToHall(Marquee);
        Play.RunUntil(() => Play.Label(Guide + "baseTf0") == "TEXT_NEWPLAYGUIDE_TEXT_32");
        Assert.NotNull(GameObject.Find(Guide + "m_page32"));
        Assert.Null(GameObject.Find(Guide + "m_page0"));
        // The guide sets IsFirstPaomadeng to false once it has shown, so later marquees do not
        // start it again.
        Assert.False((bool)Singleton<GuideMgr>.Instance().GuideStatusJs["IsFirstPaomadeng"]);

        Play.Click("UI Root/PaoMaDeng(Clone)/Bg/BroadRecord");
        Play.RunUntil(() => GameObject.Find("UI Root/BroadcastRecord(Clone)") != null);
        Assert.Null(GameObject.Find("UI Root/UINewPlayGuide(Clone)"));
        Assert.Equal(GuidePage.None, Singleton<GuideMgr>.Instance().m_curGuidePage);
    }

    // The hall shows the player (head: nickname, level, VIP; gold, diamonds), the server's tabs on the hall
    // buttons and, at the first entry, the pop-up queue (daily sign first); the server's pushes update the hall
    [Fact]
    public void Hall_ShowsThePlayerTabsAndPopUps_AndFollowsThePushes()
    {
        const string Hall = "UI Root/MainViewV1(Clone)/";
        Play.StartToHall(Play.PushesInTheHall("[{\"route\": \"onChangeGold\", \"body\": {\"gold\": 250000}}, {\"route\": \"onModifyPlayers\", \"body\": {\"level\": 6, \"vip_level\": 1}}]"));
        // 250000 gold shows as 25.0万: 250000 / 10000 = 25.0, with one decimal.
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "25.0万");
        Assert.Equal("500", Play.Label(Hall + "Diamond/Label"));
        Assert.Equal("Guest10001", Play.Label(Hall + "PlayerInfo/Name"));
        Play.RunUntil(() => Play.Label(Hall + "PlayerInfo/Level") == "6");
        Assert.Equal("1", Play.Label(Hall + "PlayerInfo/Vip/Num"));

        Assert.NotNull(GameObject.Find(Hall + "Btn_Charge/m_tfTab(Clone)/m_tfHotBuy"));
        Assert.Null(GameObject.Find(Hall + "Btn_Charge/m_tfTab(Clone)/m_tfLimitime"));
        Assert.NotNull(GameObject.Find("UI Root/DailySignTask(Clone)"));
        // dailySupplyPackage offers nothing to this player, so Btn_Supply is not created.
        Assert.Null(GameObject.Find(Hall + "Btn_Supply"));     // no supply pack for this player (dailySupplyPackage)
    }

    // A new player's cumulative recharge follows the sign-in at the first entry: the seven days' awards (day 1
    // charged, its award waiting; day 2 wants a charge) and day 8's big gift; day 1's award is claimed
    [Fact]
    public void NewPlayerRecharge_AfterTheSignIn_ClaimsTheChargedDay()
    {
        const string View = "UI Root/NewPlayAccRecharge(Clone)/";
        Play.StartToHall("""
            {"routes": {
              "gameFrame.frameHandler.newPlayerCumulativeRecharge": {"body": {"result": 0, "data": {"isFinish": 0, "remainingTime": 86400,
                "rechargeDays": 1, "passDay": 1, "isRechargeToday": 0, "awardDays": [1, 0, 0, 0, 0, 0, 0, 0], "awardList": {"1": {"1001": 10000},
                "2": {"1001": 20000}, "3": {"2001": 30}, "4": {"1001": 40000}, "5": {"4014": 2}, "6": {"1001": 60000}, "7": {"2001": 70}, "8": {"8201": 100}}}}},
              "gameFrame.frameHandler.newPlayerCumulativeRecharge type=2": {"body": {"result": 0, "data": {"isFinish": 0,
                "awardDays": [2, 0, 0, 0, 0, 0, 0, 0], "award": {"1001": 10000}}}}}}
            """);
        // The recharge view is next in the pop-up queue, so it opens only after the sign-in
        // closes.
        Play.Click("UI Root/DailySignTask(Clone)/CloseBtn");
        // In awardDays, 1 means charged with the award waiting (_tfCan) and 0 means a charge is
        // still wanted (_tfWant). The type=2 reply puts 2 in day 1's place, which shows as claimed
        // (_tfHas).
        Play.RunUntil(() => GameObject.Find(View + "Days/Day_1/_tfCan") != null);
        Assert.NotNull(GameObject.Find(View + "Days/Day_2/_tfWant"));
        Assert.Equal("20000", Play.Label(View + "Days/Day_2/_lbNum"));
        Assert.Equal("必得话费券哦", Play.Label(View + "_lbTipDes"));

        Play.Click(View + "Days/Day_1");
        Play.RunUntil(() => GameObject.Find(View + "Days/Day_1/_tfHas") != null);
        Play.RunUntil(() => Play.Label("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)/baseTf1") == "10000");
    }

    // The days' awards may come in any order (day 8's first): each shows in its place
    [Fact]
    public void NewPlayerRecharge_AwardsInAnyOrder_ShowInTheirPlaces()
    {
        const string View = "UI Root/NewPlayAccRecharge(Clone)/";
        Play.StartToHall("""
            {"routes": {"gameFrame.frameHandler.newPlayerCumulativeRecharge": {"body": {"result": 0, "data": {"isFinish": 0, "remainingTime": 86400,
              "rechargeDays": 1, "passDay": 1, "isRechargeToday": 0, "awardDays": [1, 0, 0, 0, 0, 0, 0, 0], "awardList": {"8": {"8201": 100},
              "2": {"1001": 20000}, "1": {"1001": 10000}, "3": {"2001": 30}, "4": {"1001": 40000}, "5": {"4014": 2}, "6": {"1001": 60000}, "7": {"2001": 70}}}}}}}
            """);
        Play.Click("UI Root/DailySignTask(Clone)/CloseBtn");
        // Days are placed by their key, not by the order of awardList, so day 2 still shows 20000.
        Play.RunUntil(() => Play.Label(View + "Days/Day_2/_lbNum") == "20000", 20, "the recharge view shows no day 2 award");
        Assert.Equal("必得话费券哦", Play.Label(View + "_lbTipDes"));
    }

    // Deleting the account in the help page asks twice, freezes it on the server (SetAccountFreeze) and logs out
    // (the next login of a frozen account gets the restore panel: AccountTests.FrozenAccount_IsRestoredFromThePanel)
    [Fact]
    public void DeleteAccount_AsksTwice_FreezesIt_AndLogsOut()
    {
        const string Help = "UI Root/Setting(Clone)/Help/";
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Setting");
        Play.Click(Help + "Delete");
        Play.Click(Help + "Pops/ConfirmDeletePanel/Delete/ConfirmBtn");
        Play.Click(Help + "Pops/ConfirmOverPanel/Delete/confirmOverYes");
        Play.RunUntil(() => GameObject.Find("UI Root/UILogIn(Clone)") != null);
        // Logging out clears Self and returns the game to the unlogged state.
        Assert.Null(Singleton<GameMgr>.Instance().Self);
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
    }
}
