/*
 * Plays each special room end to end from the hall. It clicks UI object paths and waits with
 * Play.RunUntil on labels, on objects, or on singleton fields. Some tests pass a JSON routes table
 * to Play.StartToHall that gives a reply body and the pushes that follow it for a request route,
 * to script a refusal, a settlement or a game over. Shared helpers are the Hall path prefix,
 * JoinByCode for the invite-room keypad, and Shoot, which confirms a shot when the own gun's
 * bullet count goes up by one.
 */
using FrameWork;
using UnityEngine;
using Xunit;

// Special rooms: from the hall, open the room's entry, do its main action.
public class SpecialRoomTests
{
    /// <summary>
    /// Hall entries such as 1013, 1014 and 1016 are child names under this path, not the rooms they
    /// lead to; 1014, for example, enters room 1060.
    /// </summary>
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // 捕鱼王: 大厅显示下一条鱼王和倒计时, 点开看淘金排行
    [Fact]
    public void FishKingNextInfoInTheHallOpensTheWeeklyRank()
    {
        Play.StartToHall();
        // The test waits for the next fish king's name, then only requires the countdown label to
        // be non-empty.
        Play.RunUntil(() => Play.Label(Hall + "FishKingNext/Name") == "黄金鱼王");
        Assert.False(string.IsNullOrEmpty(Play.Label(Hall + "FishKingNext/Time")));

        // Clicking the hall panel itself opens the ranking. Rank rows are grid children named from
        // 1.
        Play.Click(Hall + "FishKingNext");
        const string rank = "UI Root/UIFishKingRanking(Clone)/";
        Play.RunUntil(() => Play.Label(rank + "RankList/Grid/1/Name") == "渔王阿海");
        Assert.Equal("小渔", Play.Label(rank + "RankList/Grid/2/Name"));
        Assert.Equal("上周渔王", Play.Label(rank + "LastWeek/Name"));
        Assert.Equal("每周前十名瓜分彩金池", Play.Label(rank + "FishKingInfo/Award"));
    }

    // 鱼王: 渔场里游出鱼王 (onAddFish 68), 提示鱼王来了; 问本场的鱼王信息 (FishKingRoomInfo), 有剩余时间就显示
    [Fact]
    public void AFishKingSwimsIntoTheRoomAndItsRoomInfoIsShown()
    {
        // FishKingComes makes the scene-load reply push one fishType 68 fish with ID 301. The
        // room-info reply carries leftSecond 60.
        Play.StartToHall(FishKingComes);
        Play.Click(Hall + "Btn_QuickStart");
        // The null check comes first so the dictionary is never read while Instance() is still
        // null; && skips the second part in that case.
        Play.RunUntil(() => FishPoolMngr.Instance() != null && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(301));
        GameObject king = FishPoolMngr.Instance().mFish_ID_Dictionary[301];
        float start = king.transform.position.x;
        // Moving more than 0.5 in x from where it appeared shows the king follows its path instead
        // of standing still.
        Play.RunUntil(() => king.transform.position.x > start + 0.5f);
        // The warning sprite's name ends in 68, the same fishType the push carries.
        Assert.Equal("bosscoming_68", Play.Find("UI Root/FishFormationCome(Clone)/baseTf9").GetComponent<UISprite>().spriteName);
        // With 60 seconds left in the scripted room-info reply, the room info view must open
        // without any click.
        Play.RunUntil(() => Play.Find("UI Root/UIFishKingRoomInfo(Clone)") != null);
    }

    // 场景载入后游出一条黄金鱼王; 本场鱼王还剩 60 秒
    const string FishKingComes = @"{""routes"": {
        ""gameFrame.playerHandler.loadSceneDone"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""onAddFish"",
            ""body"": {""fishIDs"": [301], ""fishType"": 68, ""fishPath"": 0, ""runTime"": 60, ""liveTime"": 0, ""createTime"": 1700000000000, ""timeStamp"": 1700000000000}}]},
        ""plaza.plazaHandler.requestFishKingRoomInfo"": {""body"": {""result"": 0, ""leftSecond"": 60}}}}";

    // 九层塔: 大厅进入口, 领取已通关的鱼王层宝箱, 看周排行
    [Fact]
    public void NineTowerEntryClaimsAFinishedLayerBoxAndShowsTheRank()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_NineTower");
        const string entry = "UI Root/UINineTowerEntry(Clone)/";
        // Row 3 carries the layer title and, being a fish-king layer, an award box in the Finished
        // state. Row 1 has no Award child at all.
        Play.RunUntil(() => Play.Label(entry + "Towers/Grid/3/Layer1") == "第三层");
        Assert.True(Play.Find(entry + "Towers/Grid/3/Award/Box/Finished") != null);
        Assert.True(Play.Find(entry + "Towers/Grid/1/Award") == null);      // 非鱼王层: 不显示宝箱

        // Claiming swaps the box's Finished child for Gained and then plays the item-get
        // animation.
        Play.Click(entry + "Towers/Grid/3/Award/Box");
        Play.RunUntil(() => Play.Find(entry + "Towers/Grid/3/Award/Box/Gained") != null);
        Assert.True(Play.Find(entry + "Towers/Grid/3/Award/Box/Finished") == null);
        Play.RunUntil(() => Play.Find("UI Root/GetItemAni(Clone)") != null);

        Play.Click(entry + "Rank");
        const string rank = "UI Root/UINineTowerRank(Clone)/";
        // The first row's KillTime is compared as the plain string 3.
        Play.RunUntil(() => Play.Label(rank + "RankList/Grid/1/Player/Name") == "塔王");
        Assert.Equal("登塔者", Play.Label(rank + "RankList/Grid/2/Player/Name"));
        Assert.Equal("3", Play.Label(rank + "RankList/Grid/1/KillTime"));
    }

    // 九层塔: 挑战当前的第三层, 进入九层塔渔场 (房主身边的空位可邀请), 开炮
    [Fact]
    public void NineTowerChallengeEntersTheTowerRoomAtItsLayer()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_NineTower");
        Play.RunUntil(() => Play.Label("UI Root/UINineTowerEntry(Clone)/Towers/Grid/3/Layer1") == "第三层");
        // Challenge goes straight into the tower room. The own money label reaching 100000 marks
        // the room as loaded.
        Play.Click("UI Root/UINineTowerEntry(Clone)/Challenge");
        const string room = "UI Root/RegularRoom(Clone)/";
        Play.RunUntil(() => Play.Label(room + "Players/Player_0/PlayerInfo/money") == "100000");
        Assert.Equal(1090, Singleton<GameMgr>.Instance().RoomId);
        // CurLayer 3 matches the row titled 第三层 in the entry.
        Assert.Equal(3, Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurLayer);
        Assert.True(Play.Find(room + "NineTw/0") == null);     //自己的座位
        // The seat next to the owner shows its NineTw marker.
        Assert.True(Play.Find(room + "NineTw/1") != null);
        Shoot(room);
    }

    // 核弹竞速: 大厅点比赛场, 入口显示当日排行和周冠军, 可免费挑战; 打开周排行; 比赛场里开炮, 结算推送显示当日名次
    [Fact]
    public void MatchRoomEntryShowsTheDayRankAndOpensTheWeekRank()
    {
        // RaceSettledAtTheFirstShot makes the first shot in the race room answer with a settlement
        // push.
        Play.StartToHall(RaceSettledAtTheFirstShot);
        Play.Click(Hall + "1014");
        const string entry = "UI Root/UINuclearRaceEntry(Clone)/";
        Play.RunUntil(() => Play.Label(entry + "DayRankList/Grid/1/Name") == "核弹王");
        Assert.Equal("76000", Play.Label(entry + "DayRankList/Grid/2/Score"));
        // DayRank holds the own place for the day, apart from the listed rows.
        Assert.Equal("5", Play.Label(entry + "DayRank"));
        Play.RunUntil(() => Play.Label(entry + "WeekChampion/Name") == "周冠军");
        // The button shows its text key, so the free-challenge state is checked by key, not by
        // translated text.
        Assert.Equal("TEXT_NUCLEAR_BUTTON_FREECHALLENGE", Play.Label(entry + "Btn_Challenge/Label"));

        Play.Click(entry + "Btn_WeekRank");
        const string rank = "UI Root/UINuclearRaceRank(Clone)/";
        Play.RunUntil(() => Play.Label(rank + "RankList/Grid/1/Name") == "周冠军");
        Assert.Equal("TEXT_NUCLEAR_LABLE_09", Play.Label(rank + "RankList/Grid/2/Name"));

        Play.Click(entry + "Btn_Challenge");                   //免费挑战: 进入比赛场
        Play.RunUntil(() => Play.Label("UI Root/RegularRoom(Clone)/Players/Player_0/PlayerInfo/money") == "100000");
        Assert.Equal(1060, Singleton<GameMgr>.Instance().RoomId);

        // Shoot sends gunShoot from chair 0, the request the scripted settlement is tied to.
        Shoot("UI Root/RegularRoom(Clone)/");
        const string settle = "UI Root/UINuclearRaceSettle(Clone)/";
        Play.RunUntil(() => Play.Label(settle + "baseTf9") == "3");         //当日第3名
        Play.RunUntil(() => Play.Label(settle + "baseTf3") == "0");         //再战的花费 (hRoomStatus): 免费
        Assert.True(Play.Find(settle + "baseTf11") != null && Play.Find(settle + "baseTf12") == null);
    }

    /// <summary>
    /// The reply to gunShoot from chair 0 is result 0, followed by an onRaceCalculate push. Its
    /// dailyRank.rank of 3 is what the settle view must show in baseTf9.
    /// </summary>
    const string RaceSettledAtTheFirstShot = "{\"routes\": {\"gameFrame.frameHandler.gunShoot chairID=0\": {\"body\": {\"result\": 0}, \"pushes\": [{\"route\": \"onRaceCalculate\", "
        + "\"body\": {\"finalScore\": 3600, \"vip_add\": 0.1, \"times_add\": 0, \"dailyRank\": {\"rank\": 3, \"score\": 12000, \"award\": {\"2001\": 10}}}}]}}}";

    // 核弹竞速: 入口的奖励按钮打开排行奖励, 领取昨天第2名的奖励 (hGainRaceRankAward), 入口的红点消失
    [Fact]
    public void MatchRoomRankAwardIsClaimed()
    {
        Play.StartToHall();
        Play.Click(Hall + "1014");
        const string entry = "UI Root/UINuclearRaceEntry(Clone)/";
        // The New child on the award button marks an unclaimed award. It must exist before the
        // list opens and be gone after the claim.
        Play.RunUntil(() => Play.Find(entry + "Btn_Award/New") != null);
        Play.Click(entry + "Btn_Award");
        const string award = "UI Root/UINuclearRaceAward(Clone)/AwardList/Grid/";
        // Award rows are named by number. Row 31 holds the claimable second place, and row 30
        // holds an already claimed weekly award.
        Play.RunUntil(() => Play.Label(award + "31/Rank") == "2");
        Assert.Equal("2026-12-09", Play.Label(award + "31/Date"));
        Assert.True(Play.Find(award + "30/Gained") != null && Play.Find(award + "30/Weekly") != null);

        // A successful claim shows Gained, removes the claim button and clears the entry's New
        // marker, then plays the item-get animation.
        Play.Click(award + "31/Btn_Gain");
        Play.RunUntil(() => Play.Find(award + "31/Gained") != null);
        Assert.True(Play.Find(award + "31/Btn_Gain") == null);
        Assert.True(Play.Find(entry + "Btn_Award/New") == null);
        Play.RunUntil(() => Play.Find("UI Root/GetItemAni(Clone)") != null);
    }

    // 核弹竞速: 服务器拒绝领奖 (hGainRaceRankAward 回 result 1): 奖励仍可领取, 不标为已领
    [Fact]
    public void MatchRoomRankAwardRefusedByTheServerStaysToClaim()
    {
        // The only scripted route refuses hGainRaceRankAward with result 1.
        Play.StartToHall("{\"routes\": {\"plaza.plazaHandler.hGainRaceRankAward\": {\"body\": {\"result\": 1}}}}");
        Play.Click(Hall + "1014");
        Play.Click("UI Root/UINuclearRaceEntry(Clone)/Btn_Award");
        const string award = "UI Root/UINuclearRaceAward(Clone)/AwardList/Grid/";
        Play.RunUntil(() => Play.Label(award + "31/Rank") == "2");
        // Printed returns what is printed while the action runs. Finding the request in it proves
        // the claim was sent before the checks that nothing changed.
        string sent = Play.Printed(() =>
        {
            Play.Click(award + "31/Btn_Gain");
            // No visible change is expected, so there is nothing to wait on. Two seconds of game
            // time give the refusal room to arrive.
            float answered = Time.time + 2;
            Play.RunUntil(() => Time.time > answered);
        });
        Assert.Contains("ws plaza.plazaHandler.hGainRaceRankAward", sent);
        // Each message names the failure its check guards against.
        Assert.True(Play.Find(award + "31/Btn_Gain") != null, "the refused award's claim button is gone");
        Assert.True(Play.Find(award + "31/Gained") == null, "the refused award is shown as claimed");
    }

    // 龙巢: 大厅进龙巢, 用7个龙魂召唤一个公开龙穴; 私人龙穴要2000钻石, 不够时提示
    [Fact]
    public void DragonNestEntryCreatesAPublicNestAndAPrivateOneWantsDiamonds()
    {
        Play.StartToHall();
        Play.Click(Hall + "1016");
        const string create = "UI Root/UIDragonNestCreate(Clone)/";
        // The entry view must exist before its button is clicked, because the hall click itself
        // does not wait.
        Play.RunUntil(() => Play.Find("UI Root/UIDragonNestEntry(Clone)") != null);
        Play.Click("UI Root/UIDragonNestEntry(Clone)/Btn_CallDragon");
        Play.RunUntil(() => Play.Find(create + "CreateView/Ensure") != null && Play.Find(create + "SucView") == null);   // the reply: no nest of mine yet

        Play.Click(create + "CreateView/Public");      //改为私人龙穴: 钻石不够
        Play.Click(create + "CreateView/Ensure");
        // The same Public button is clicked twice in this test: first to switch to private, then
        // back. With too few diamonds, the private nest is refused with TEXT_NEST_POP_8 and the
        // create view stays open.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_NEST_POP_8");
        Assert.True(Play.Find(create + "CreateView") != null);

        Play.Click(create + "CreateView/Public");      //公开龙穴
        Play.Click(create + "CreateView/Ensure");
        // A public nest swaps the create view for SucView and shows no room code.
        Play.RunUntil(() => Play.Find(create + "SucView") != null);
        Assert.True(Play.Find(create + "CreateView") == null);
        Assert.True(Play.Find(create + "SucView/RoomCode") == null);
    }

    // 龙巢: 看排行; 进入龙穴列表, 输入私人龙穴的口令进入龙穴, 开炮; 龙穴结束, 恭喜弹窗显示名次
    [Fact]
    public void DragonNestRankAndListAreShownAndANestIsJoinedByItsCode()
    {
        // Loading room 1080's scene answers with an onDragonNestGameOver push whose myRecord.rank
        // is 2. So the nest ends right after entry and the congratulation pop shows 第2名.
        Play.StartToHall("{\"routes\": {\"gameFrame.playerHandler.loadSceneDone roomID=1080\": {\"body\": {\"result\": 0}, \"pushes\": [{\"route\": \"onDragonNestGameOver\", \"body\": {\"rankRecord\": [], \"myRecord\": {\"rank\": 2}, \"owner\": {}}}]}}}");
        Play.Click(Hall + "1016");
        const string entry = "UI Root/UIDragonNestEntry(Clone)/";
        // The rank view opens from the entry and is closed before the nest list is opened from the
        // same entry.
        Play.Click(entry + "Btn_Rank");
        const string rank = "UI Root/UIDragonNestRank(Clone)/";
        Play.RunUntil(() => Play.Label(rank + "RankList/Grid/1/Name") == "屠龙者");
        Assert.Equal("520000", Play.Label(rank + "RankList/Grid/2/Score"));
        Play.Click(rank + "Close");

        Play.Click(entry + "Btn_EnterNest");
        const string list = "UI Root/UIDragonNestList(Clone)/";
        // People shows occupants over seats, 2/4 in the first row.
        Play.RunUntil(() => Play.Label(list + "NestList/Grid/1/People") == "2/4");
        Play.Click(list + "Btn_InputNum");
        // Each character of the code is clicked as the keyboard child of the same name.
        foreach (char key in "731905") Play.Click(list + "InputNum/Keyboard/" + key);
        Play.Click(list + "InputNum/Confirm");
        const string room = "UI Root/DragonNestRoom(Clone)/";
        // The room's baseTf9 label shows the typed code. RoomId 1080 is the room the scripted game
        // over is tied to.
        Play.RunUntil(() => Play.Label(room + "baseTf9") == "731905");
        Assert.Equal(1080, Singleton<GameMgr>.Instance().RoomId);
        Shoot(room);
        Play.RunUntil(() => Play.Label("UI Root/UIPopPassDragonNest(Clone)/baseTf1") == "第2名");
    }

    // 约战房: 大厅进约战房, 用房卡创建房间, 显示邀请码
    [Fact]
    public void InviteRoomIsCreatedWithTheRoomCardAndShowsItsCode()
    {
        Play.StartToHall();
        Play.Click(Hall + "1013");
        const string create = "UI Root/UIInviteRoomCreate(Clone)/";
        Play.RunUntil(() => Play.Find(create + "CreateOrJoin/Btn_Create") != null);
        Play.Click(create + "CreateOrJoin/Btn_Create");
        // Creating asks for confirmation first. The dialog's text key is checked before Ensure is
        // clicked.
        Play.RunUntil(() => Play.Label("UI Root/TwoButtonPopView(Clone)/TweenRoot/TipMsg") == "TEXT_INVITEROOM_POP_03");
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");

        // The created room's number replaces the CreateOrJoin view.
        Play.RunUntil(() => Play.Label(create + "AlreadyCreated/RoomNo") == "520131");
        Assert.True(Play.Find(create + "CreateOrJoin") == null);
        // The count of item 4601 is 0 after creation, so the card is spent when the room is made.
        Assert.Equal(0, Singleton<Bag>.Instance().GetItemNum(4601));

        Play.Click(create + "AlreadyCreated/Btn_JoinSelf");   //进入自己的房间
        Play.RunUntil(() => Play.Label("UI Root/RegularRoom(Clone)/Players/Player_0/PlayerInfo/money") == "100000");
        Assert.Equal(1050, Singleton<GameMgr>.Instance().RoomId);
        Assert.Equal(50000UL, Singleton<InviteRoomMgr>.Instance().CurrentLevelScore);   //鱼分12000: 下一档50000
    }

    // 约战房: 输入别人的房间号加入; 错的号服务器不认, 对的号 (verifyInviteCode) 进房间, 开炮
    [Fact]
    public void InviteRoomIsJoinedByItsCodeAndAWrongCodeIsRefused()
    {
        Play.StartToHall();
        // The wrong code brings up the server's message and leaves IsPlaying false, so the second
        // JoinByCode can click the hall entry again.
        JoinByCode("123456");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "邀请码不存在");
        Assert.False(Singleton<GameMgr>.Instance().IsPlaying);

        JoinByCode("520131");
        Play.RunUntil(() => Play.Label("UI Root/RegularRoom(Clone)/Players/Player_0/PlayerInfo/money") == "100000");
        Assert.Equal(1050, Singleton<GameMgr>.Instance().RoomId);
        Shoot("UI Root/RegularRoom(Clone)/");
    }

    /// <summary>
    /// Opens the invite room from the hall, chooses Join, types the code on the keypad and
    /// confirms. The caller waits for the outcome.
    /// </summary>
    static void JoinByCode(string code)
    {
        Play.Click(Hall + "1013");
        Play.Click("UI Root/UIInviteRoomCreate(Clone)/CreateOrJoin/Btn_Join");
        const string input = "UI Root/UIInputRoomNo(Clone)/";
        foreach (char digit in code) Play.Click(input + "Keyboard/" + digit);
        // Substring(5) is the sixth character, so 520131 gives 1, which is expected in slot
        // RoomNo/5 to show all six digits went in. This assumes six-character codes.
        Assert.Equal(code.Substring(5), Play.Label(input + "RoomNo/5"));
        Play.Click(input + "Btn_Confirm");
    }

    // 大奖赛: 大厅进大奖赛列表 (报名人数有推送), 全天赛报名参赛, 进入大奖赛渔场开炮
    [Fact]
    public void PrizeRoomSignUpEntersTheGrandPrix()
    {
        Play.StartToHall();
        Play.Click(Hall + "1002");
        const string list = "UI Root/AwardSelectRoom(Clone)/";
        // The first row's name is awaited before the sign-up count.
        Play.RunUntil(() => Play.Label(list + "ListBg/UIGrid/1/m_labMatchName") == "金币大奖赛");
        Play.RunUntil(() => Play.Label(list + "ListBg/UIGrid/1/MatcherNum") == "13");     //报名人数推送 (列表是12人)
        // The push must replace the old 12, not add a new label, so no label under the row may
        // still read 12.
        Assert.DoesNotContain(GameObject.Find(list + "ListBg/UIGrid/1").GetComponentsInChildren<UILabel>(), l => l.text == "12");   //旧人数不留在别的标签上
        // The test waits until any texture is set, then checks it is the fallback named
        // XianShiShiBai.
        Play.RunUntil(() => GameObject.Find(list + "ListBg/UIGrid/1/Award/AwardImg").GetComponent<UITexture>().mainTexture != null);
        Assert.Equal("XianShiShiBai", GameObject.Find(list + "ListBg/UIGrid/1/Award/AwardImg").GetComponent<UITexture>().mainTexture.name);   //奖品图下载失败

        Play.Click(list + "ListBg/UIGrid/1/JoinBtn");
        // Joining asks for confirmation in TipIsOrNot, and Yes signs up and enters.
        Play.Click(list + "TipIsOrNot/Bg/Container/YesBtn");
        Play.RunUntil(() => Play.Label("UI Root/GrandPrix(Clone)/NameAndTime/RoomName") == "金币大奖赛");
        Assert.Equal(2101, Singleton<GameMgr>.Instance().RoomId);
        Shoot("UI Root/GrandPrix(Clone)/");
    }

    // BOSS场: 大厅进BOSS房间列表, 等级不够的房间提示, 挑战开放的房间进入BOSS渔场, 机器人开炮
    [Fact]
    public void BossRoomListRefusesALockedRoomAndEntersTheOpenOne()
    {
        Play.StartToHall();
        Play.Click(Hall + "1001");
        const string cards = "UI Root/BossSelectRoom(Clone)/Cards/";
        // Cards 0 and 1 show boss names, while card 2 shows ??? in place of a name.
        Play.RunUntil(() => Play.Label(cards + "0/BossName") == "黄金巨鲨");
        Assert.Equal("深海巨龙", Play.Label(cards + "1/BossName"));
        Assert.Equal("???", Play.Label(cards + "2/BossName"));

        Play.Click(cards + "1/Btn_Challenge");                 //巨龙房要10级
        // The pop is read right after the click with no wait, so the level refusal must appear at
        // once.
        Assert.Equal("LEVEL_LIMIT", Play.Label("UI Root/NormalPop(Clone)/label"));
        Play.Click(cards + "0/Btn_Challenge");
        Play.RunUntil(() => Play.Find("UI Root/BOSSRoom(Clone)") != null);
        Assert.Equal(2001, Singleton<GameMgr>.Instance().RoomId);
        Assert.Equal(GameType.Boss_room, Singleton<GameMgr>.Instance().RoomKindId);
        Play.RunUntil(() => Play.Find("UI Root/SynchroningFishs(Clone)") == null);     //场景载入后的第一条鱼关掉"同步鱼"提示
        // Seat 1's money reaching 49999 is the sign that the robot's shot landed.
        Play.RunUntil(() => Play.Label("UI Root/BOSSRoom(Clone)/Players/Player_1/baseTf3/money") == "49999", 30);   //同桌机器人的炮由本客户端发出
    }

    // 核战场 1070: 大厅进核弹场, 用强化石把核炮升到2级 (500倍), 再进战场, 炮台是500倍; 机器人开炮
    [Fact]
    public void NuclearWarGunIsUpgradedWithStonesAndTakenIntoTheWar()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_NuclearWar");
        Play.Click("UI Root/PanelHebaosle(Clone)/Btn_NuclearCannon");
        const string update = "UI Root/UINuclearBatteryUpdate(Clone)/";
        // Twenty stones are on hand, and row 2 of the gun list shows 500 power before the upgrade.
        Assert.Equal("20", Play.Label(update + "StoneNum"));
        Assert.Equal("500", Play.Label(update + "Guns/Grid/2/Power"));

        // UnLock asks for confirmation. The upgrade counts as done when NuclearWarMgr.GunLevel
        // reads 2.
        Play.Click(update + "Guns/Grid/2/UnLock");
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => Singleton<NuclearWarMgr>.Instance().GunLevel == 2);
        Assert.True(Play.Find(update + "Guns/Grid/2/Locked") != null);

        Play.Click(update + "Btn_GoWar");
        const string room = "UI Root/NuclearWarRoom(Clone)/";
        // The room title comes first. Then the own PaoTai_15 turret must show 500, the upgraded
        // power carried into the war.
        Play.RunUntil(() => Play.Label(room + "baseTf0") == "机甲狂鲨");
        Play.RunUntil(() => Play.Label(room + "Players/Player_0/baseTf0/PaoTai_15(Clone)/baseTf3") == "500");
        // Any UIBullet in the scene counts, whoever fired it.
        Play.RunUntil(() => Object.FindObjectsOfType<UIBullet>().Length > 0, 30);     //同桌机器人的炮由本客户端发出
    }

    // 核战场 1070: 选台界面选空座入座, 开炮; 福袋开启, 房间的福袋按钮打开福袋
    [Fact]
    public void NuclearWarSeatIsPickedAndTheRoomShootsAndOpensTheLuckyBag()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_NuclearWar");
        Play.Click("UI Root/PanelHebaosle(Clone)/Btn_JiJiaKuangSha");
        Play.Click("UI Root/NuclearWarSelectTab(Clone)/PeopleList/0/Join");
        const string room = "UI Root/NuclearWarRoom(Clone)/";
        // In this test the own turret shows 100, and seat 0 puts the player at table 107001.
        Play.RunUntil(() => Play.Label(room + "Players/Player_0/baseTf0/PaoTai_15(Clone)/baseTf3") == "100");
        Assert.Equal(107001, Singleton<GameMgr>.Instance().TableId);
        Shoot(room);

        // m_trNuclearBtn opens the lucky bag view, whose primary and high bags show prices 6 and
        // 30.
        Play.Click(room + "m_trNuclearBtn");
        const string bag = "UI Root/UINuclearFuDai(Clone)/";
        Play.RunUntil(() => Play.Label(bag + "m_fdPrimary/m_labCurrentPrice") == "6");
        Assert.Equal("30", Play.Label(bag + "m_fdHigh/m_labCurrentPrice"));
    }

    // 核战场: 限时充能 (全屏炸弹换核弹), 核弹换核能, 换方向再用核能换核弹
    [Fact]
    public void NuclearEnergyIsChargedAndConvertedBothWays()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_LimitEnergy");
        const string energy = "UI Root/UILimitedEnergy(Clone)/";
        // Twenty bombs are shown before Btn_Convert trades them for one item 4021.
        Play.RunUntil(() => Play.Label(energy + "BombNum") == "20");
        Play.Click(energy + "Btn_Convert");
        Play.RunUntil(() => Singleton<Bag>.Instance().GetItemNum(4021) == 1);
        Play.Click(energy + "Close");

        Play.Click(Hall + "Btn_NuclearWar");
        Play.Click("UI Root/PanelHebaosle(Clone)/m_btnConvertNuclear");
        const string convert = "UI Root/UINuclearEnergyConvert(Clone)/";
        Assert.Equal("50万", Play.Label(convert + "Amount/EnergyUnit"));   //一颗核弹的核能, 取自语言表
        Play.Click(convert + "Btn_Convert");                   //核弹换核能
        // Converting one item 4021 gives exactly 500000 energy and leaves none of the item.
        Play.RunUntil(() => Singleton<GameMgr>.Instance().Self.NuclearEnergy == 500000UL);
        Assert.Equal(0, Singleton<Bag>.Instance().GetItemNum(4021));
        Play.Click(convert + "Tab_Bullet");                    //核能换核弹
        Play.Click(convert + "Btn_Convert");
        // Converting back spends all 500000 energy for one item and leaves 0.
        Play.RunUntil(() => Singleton<Bag>.Instance().GetItemNum(4021) == 1);
        Assert.Equal(0UL, Singleton<GameMgr>.Instance().Self.NuclearEnergy);
        Play.Click(convert + "Btn_Convert");                   //核能不够: 不换
        // With 0 energy, the third convert only shows TEXT_NUCLEARWAR_TIP_4, and the item count
        // stays 1.
        Play.RunUntil(() => Play.Label("UI Root/OneButtonPop(Clone)/Frame/TipText") == "TEXT_NUCLEARWAR_TIP_4");
        Assert.Equal(1, Singleton<Bag>.Instance().GetItemNum(4021));
    }

    // 核战场: 背包里的核弹碎片打开合成, 合成核弹
    [Fact]
    public void NuclearPiecesAreComposedFromTheBag()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Bag");
        // Grid child 4 of the bag is selected, and Use opens the compose view showing 3 pieces.
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/ItemList/Grid/4");
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/Detail/Use");
        const string compose = "UI Root/UINuclearCompose(Clone)/";
        Assert.Equal("3", Play.Label(compose + "PieceNum"));
        Play.Click(compose + "Btn_Compose");
        // The test checks only the result message of the compose.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_NUCLEARCOMPOSE_MESSAGE_03");
    }

    // 摇钱树 1100: 大厅进核弹场选摇钱树, 选空座入座, 渔场显示桌名; 用核能开炮, 按住加号炮值变
    [Fact]
    public void CashCowTableIsChosenAndSatAt_AndTheGunValueIsPressedUp()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_NuclearWar");
        Play.Click("UI Root/PanelHebaosle(Clone)/Btn_YaoQianShu");
        const string tables = "UI Root/MoneyTreerSelectTab(Clone)/";
        // The table name 摇钱树一号桌 is shown in the select tab and again at the top of the room.
        Play.RunUntil(() => Play.Label(tables + "TableDes/RoomId") == "摇钱树一号桌");
        Assert.True(Play.Find(tables + "PeopleList/1/Icon") != null);     //1号座有人
        Assert.True(Play.Find(tables + "PeopleList/0/Icon") == null);

        // Seat 1 has an Icon child and seat 0 has none, so seat 0 is the one joined.
        Play.Click(tables + "PeopleList/0/Join");
        const string room = "UI Root/CashCowRoom(Clone)/";
        Play.RunUntil(() => Play.Label(room + "Top/Table/Label") == "摇钱树一号桌");
        Assert.Equal(1100, Singleton<GameMgr>.Instance().RoomId);
        Shoot(room);

        //按住炮值的加号 (主机的 press/release), 服务器回新炮值 (changeGunValue)
        const string gun = room + "Players/Player_0/baseTf0/PaoTai_18(Clone)/";
        // The gun value is 100 before pressing. Holding the plus button baseTf1 must raise baseTf3
        // to 200 before the release.
        Assert.Equal("100", Play.Label(gun + "baseTf3"));
        // The press stays held until the release command after the wait.
        Play.Command("press " + gun + "baseTf1");
        Play.RunUntil(() => Play.Label(gun + "baseTf3") == "200");
        Play.Command("release " + gun + "baseTf1");
    }

    // 点渔场开一炮 (gunShoot): 自己炮台的子弹多一颗
    static void Shoot(string room)
    {
        // UIPlayerList is indexed by chair id, so this is the own player's turret.
        UIPlayer self = Singleton<GameMgr>.Instance().UIPlayerList[Singleton<GameMgr>.Instance().Self.ChairId];
        int bullets = self.BulletAmount;
        for (int i = 0; i < 30; i++) Engine.RunFrame();      //一秒后 (进房的炮还没准备好, 人也先看一眼渔场)
        // The mouse is placed at (0, 300, 0) before the click on the room's collider.
        Input.SetMouse(new Vector3(0f, 300f, 0f), false);
        Play.Click(room + "collider");
        // The check uses ==, so it passes only when the count is exactly one higher; a jump of two
        // never matches.
        Play.RunUntil(() => self.BulletAmount == bullets + 1, 5);
    }
}
