/*
 * End-to-end tests that drive the fishing game's UI by its scene paths. Each test starts from the
 * hall with Play.StartToHall, clicks named objects, and then steps frames with Play.RunUntil until
 * a label, a flag or an object shows the expected state. The optional JSON strings passed to
 * StartToHall hold canned server replies. Each is keyed by a route, sometimes with a parameter to
 * match, and gives a reply body and pushed messages. Most tests sit down through SitDownWithAFish,
 * which returns fish 101 once the pool holds it, and aim with Shoot. Results are read back from
 * the FishPoolMngr and GameMgr singletons.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using Xunit;

// Fishing: choose a room and sit down, play, the room's tools.
public class FishingTests
{
    /// <summary>
    /// Paths are built by concatenation, so each constant ends in a slash and the appended child
    /// name must not start with one. Battery is seat 0's panel inside Room, the seat the tests read
    /// as this player's own.
    /// </summary>
    const string Hall = "UI Root/MainViewV1(Clone)/";
    /// <summary>
    /// Entries under this list are named by room ID, such as 1001 and 1020, and are clicked by that
    /// name.
    /// </summary>
    const string RoomList = "UI Root/RegularRoomList(Clone)/Tween/Rooms/";
    const string Room = "UI Root/RegularRoom(Clone)/";
    const string Battery = Room + "Players/Player_0/PlayerInfo/";

    // 普通场 → 房间列表 → 新手场: 入座后渔场里自己的炮台显示金币
    [Fact]
    public void ChoosingARegularRoomSitsThePlayerDownInTheFishingRoom()
    {
        Play.StartToHall();
        OpenRoomList();
        Play.Click(RoomList + "1001");
        // The check repeats frame by frame because the seat is filled only after the server's
        // sit-down reply arrives.
        Play.RunUntil(() => Play.Label(Battery + "money") == "100000");
    }

    // 快速开始: 进玩家够条件的最高房间 (1010: 3级, 1万金币; 1020 要 10 级)
    [Fact]
    public void QuickStartSitsDownInTheHighestRoomThePlayerMayEnter()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_QuickStart");
        Play.RunUntil(() => Play.Label(Battery + "money") == "100000");
        // The chosen room is checked through the stored LastEnterRoomQuick preference rather than
        // on screen, since both rooms show the same battery gold.
        Assert.Equal(1010, PlayerPrefs.GetInt("LastEnterRoomQuick"));
    }

    // 等级不够的房间: 提示条件, 不入座
    [Fact]
    public void ARoomAboveThePlayersLevelShowsTheLimitAndStaysInTheHall()
    {
        Play.StartToHall();
        OpenRoomList();
        Play.Click(RoomList + "1020");
        // The popup's label is read as the text key it displays.
        Assert.Equal("TEXT_UTILSLIMIT_0110", Play.Label("UI Root/NormalPop(Clone)/label"));
        // Thirty frames give any scene change time to happen. The hall's Money object still being
        // found afterwards shows the player never left the hall.
        for (int i = 0; i < 30; i++) Engine.RunFrame();
        Assert.NotNull(GameObject.Find(Hall + "Money"));
    }

    // 鱼沿路径游进来; 朝它点一下开炮: 服务器按座位回开炮后的金币 (gunShoot), 子弹沿炮管飞去碰到鱼 (hurtFish),
    //     服务器推送捕获 (onDeleteFish): 炮台金币是服务器给的数, 死鱼回收
    [Fact]
    public void AShotAtASwimmingFishCatchesItAndTheBatteryShowsTheServersGold()
    {
        GameObject fish = SitDownWithAFish();
        float start = fish.transform.position.x;
        // The fish must move more than one unit right of where it was at sit-down, which proves it
        // follows its path before it is shot.
        Play.RunUntil(() => fish.transform.position.x > start + 1);
        Shoot(Room, fish);
        // Gold first drops to 99999 when the gunShoot reply for a gun value of 1 arrives. It then
        // rises to 100002 when the capture push lands, and both values come from the canned
        // replies.
        Play.RunUntil(() => Play.Label(Battery + "money") == "99999");
        Play.RunUntil(() => Play.Label(Battery + "money") == "100002");
        Play.RunUntil(() => !fish.activeInHierarchy);
        // The capture removes ID 101 from the pool's map as well as deactivating the fish's
        // object.
        Assert.False(FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(101));
    }

    // 朝没有鱼的水面连开 15 炮, 每一炮都发给服务器 (gunShoot; 这里服务器不回自己这一座的炮, 它的日志记作 default): 在飞的子弹
    //     满 11 颗时等打中鱼的回来; 没打中的在屏幕边上弹回, 留在渔场里
    [Fact]
    public void FifteenShotsAtOpenWaterEachGoAndTheMissesBounceAtTheScreensEdge()
    {
        // The null reply for gunShoot with chairID=0 leaves this seat's shots unanswered. Each one
        // is then logged with (default), which is what the count below relies on.
        SitDownWithAFish(@"{""routes"": {""gameFrame.frameHandler.gunShoot chairID=0"": null}}");
        UIPlayer me = Singleton<GameMgr>.Instance().UIPlayerList[0];
        string sent = Play.Printed(() =>
        {
            for (int i = 0; i < 15; i++)
            {
                // With 11 bullets in flight a click would have to wait for hits, so each shot
                // first waits for the count to drop. Otherwise fewer than 15 requests would be
                // logged.
                Play.RunUntil(() => me.BulletAmount < 11);
                Input.SetMouse(new Vector3(1200, 400, 0), false);   // 右边, 鱼游的路线下面
                Play.Click(Room + "collider");
                // Ten frames between shots let each bullet leave the barrel before the next click.
                for (int f = 0; f < 10; f++) Engine.RunFrame();
            }
            // Five more seconds of game time let the missed bullets reach the screen's edges and
            // bounce before their positions are checked.
            float later = Time.time + 5;
            Play.RunUntil(() => Time.time > later);
        });
        // Play.Printed returns the log written during the block. Exactly 15 unanswered gunShoot
        // lines means every click sent one request.
        Assert.Equal(15, System.Text.RegularExpressions.Regex.Matches(sent, @"ws gameFrame\.frameHandler\.gunShoot \(default\)").Count);
        // Every bullet left in the scene must lie within |x| < 6.5 and |y| < 3.7 world units, the
        // bounds used here as the screen. A bullet that flew off instead of bouncing fails this.
        Assert.All(Object.FindObjectsOfType<UIBullet>(), b => Assert.True(Mathf.Abs(b.transform.position.x) < 6.5f && Mathf.Abs(b.transform.position.y) < 3.7f));
    }

    // Boss 房: Boss 来了 (onOutBoss), 沿路径游; 打中它 (hurtFish), 服务器推送捕获 (onCatchBoss), 炮台金币是服务器给的数
    [Fact]
    public void ABossSwimsInAndIsCaughtByAShot()
    {
        EnterTheBossRoom(BossComes);
        // The pool itself is null-checked because it is not there until the boss room is up.
        Play.RunUntil(() => FishPoolMngr.Instance() != null && FishPoolMngr.Instance().CurBoss != null);
        GameObject boss = FishPoolMngr.Instance().CurBoss;
        float start = boss.transform.position.x;
        // The boss must move more than half a unit left of its start, the opposite direction to
        // fish 101's check above.
        Play.RunUntil(() => boss.transform.position.x < start - 0.5f);
        Shoot("UI Root/BOSSRoom(Clone)/", boss);
        // In the boss room the seat's money sits under baseTf3, not PlayerInfo. 150000 is the gold
        // in the canned onCatchBoss push.
        Play.RunUntil(() => Play.Label("UI Root/BOSSRoom(Clone)/Players/Player_0/baseTf3/money") == "150000");
        // Rank 1 comes from the onGetBOSSAward push, which follows onCatchBoss in the same
        // hurtFish reply.
        Play.RunUntil(() => Play.Label("UI Root/UIBossRoomEndView(Clone)/BossSuccess/BossSuccess/MingCiLabel") == "1");   //Boss 房结算: 名次
    }

    // Boss 房: 来的 Boss (2003) 本地的 Boss 表里没有, Boss 战的剩余时间照样显示
    [Fact]
    public void ABossMissingFromTheBossTableStillShowsTheFightsTime()
    {
        // Only the boss ID in the onOutBoss push changes. restTime 300000 ms is 05:00, so 04:59 is
        // the label after the first second has counted down.
        EnterTheBossRoom(BossComes.Replace("2002", "2003"));
        Play.RunUntil(() => Play.Label("UI Root/BOSSRoom(Clone)/m_rank/Tween/PopView/BossMsg/Time") == "04:59", 20, "the boss fight's time is not shown");
    }

    /// <summary>
    /// Starts at the hall with the given answers and opens boss selection from the hall's 1001
    /// entry. It waits for the first card's name to be filled before clicking that card's challenge
    /// button.
    /// </summary>
    static void EnterTheBossRoom(string answers)
    {
        Play.StartToHall(answers);
        Play.Click(Hall + "1001");
        Play.RunUntil(() => Play.Label("UI Root/BossSelectRoom(Clone)/Cards/0/BossName") == "黄金巨鲨");
        Play.Click("UI Root/BossSelectRoom(Clone)/Cards/0/Btn_Challenge");
    }

    // 场景载入后美人鱼 Boss (2002) 游进 Boss 房; 打中 Boss 就捕获, Boss 房结算 (名次和奖励)
    const string BossComes = @"{""routes"": {
        ""gameFrame.playerHandler.loadSceneDone roomID=2001"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""onOutBoss"", ""body"": {""bossID"": 2002, ""restTime"": 300000, ""partNum"": 4}}]},
        ""gameFrame.frameHandler.hurtFish roomID=2001"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""onCatchBoss"",
            ""body"": {""chairID"": 0, ""gold"": 150000, ""score"": 0, ""award"": 50000, ""exp"": 200}},
            {""route"": ""onGetBOSSAward"", ""body"": {""Award"": {""1001"": 50000}, ""score"": 100, ""rank"": 1}}]}}}";

    // Boss 鱼 (海龙王) 游进来: 提示 Boss 来了, 最高倍数和奖励
    [Fact]
    public void ABossFishComingInIsAnnouncedWithItsTopRate()
    {
        SitDownWithAFish();
        // Fish 201 joins the pool later than 101, so it is awaited on its own before the tip is
        // read.
        Play.RunUntil(() => FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(201));
        const string tip = "UI Root/FishFormationCome(Clone)/";
        // baseTf5 carries the top rate as text. The boss picture and reward icon are checked by
        // sprite name on baseTf3 and baseTf6.
        Assert.Equal("300", Play.Label(tip + "baseTf5"));
        Assert.Equal("bosscoming_24", GameObject.Find(tip + "baseTf3").GetComponent<UISprite>().spriteName);
        Assert.Equal("icon_jinbi", GameObject.Find(tip + "baseTf6").GetComponent<UISprite>().spriteName);
    }

    // 同桌的机器人由本客户端开炮 (gunShoot), 服务器广播回来的炮在它的炮台打出; 一分钟后它还在开炮
    [Fact]
    public void ARobotAtTheTableShootsThroughThisClient()
    {
        SitDownWithAFish();
        // Seat 1 is the robot. Its gold goes from 50000 to 49999 once its first shot is answered.
        const string mate = Room + "Players/Player_1/PlayerInfo/";
        Play.RunUntil(() => Play.Label(mate + "money") == "50000");
        Play.RunUntil(() => Play.Label(mate + "money") == "49999", 30);
        Assert.NotEmpty(Object.FindObjectsOfType<UIBullet>());
        float minute = Time.time + 60;
        Play.RunUntil(() => Time.time > minute);
        // A full minute is run first. A gunShoot request in the log of the following five seconds
        // shows the robot is still firing through this client.
        Assert.Contains("ws gameFrame.frameHandler.gunShoot", Play.Printed(() => Play.RunUntil(() => Time.time > minute + 5)));
    }

    // 炮倍: 加一档; 在最低档再减回到最高档 (新手场 1-100)
    [Fact]
    public void GunValueStepsUpAndWrapsFromTheLowestToTheHighest()
    {
        SitDownWithAFish();
        string gun = Room + "Players/Player_0/Cannon/Gun_6001(Clone)/";
        // The gun value starts at 1. baseTf3 steps it up to 2, and two presses of baseTf4 go 2 → 1
        // → 100, wrapping from the bottom to this room's top value.
        Assert.Equal("1", Play.Label(gun + "baseTf5"));
        Play.Click(gun + "baseTf3");
        Assert.Equal("2", Play.Label(gun + "baseTf5"));
        Play.Click(gun + "baseTf4");
        Play.Click(gun + "baseTf4");
        Assert.Equal("100", Play.Label(gun + "baseTf5"));
    }

    // 离开: 左边栏的返回, 确认后 leaveRoom, 回到大厅
    [Fact]
    public void LeavingTheRoomGoesBackToTheHall()
    {
        SitDownWithAFish();
        Play.Click(Room + "Bars/BarPanel/Grid/Back");
        // Leaving only happens after the confirmation popup's Ensure is clicked.
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        // The hall shows the player's 100000 gold as 10.0万. IsPlaying turning false shows the room
        // was really left.
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.0万");
        Assert.False(Singleton<GameMgr>.Instance().IsPlaying);
    }

    // 换桌: 服务器给新桌, 离开 (leaveRoom) 再坐下, 渔场重新同步鱼
    [Fact]
    public void ChangingTheTableLeavesAndSitsDownAgain()
    {
        GameObject fishBefore = SitDownWithAFish();
        System.Threading.Thread.Sleep(2000);     // entryRoom goes at most once in 2 s (its waitKey)
        // The change-table click sends entryRoom, which is why the real-time sleep above must pass
        // first.
        Play.Click(Room + "Bars/BarPanel/Grid/ChangeTab");
        Play.RunUntil(() => !fishBefore.activeInHierarchy);
        // Fish 101 is looked up again rather than reusing fishBefore. Requiring the entry to be
        // active rules out the old object, which was deactivated on leaving.
        Play.RunUntil(() => FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(101) && FishPoolMngr.Instance().mFish_ID_Dictionary[101].activeInHierarchy);
        Assert.True(Singleton<GameMgr>.Instance().IsPlaying);
        Assert.Equal("100000", Play.Label(Battery + "money"));
    }

    // 道具: 背包里没有定屏, 用钻石买 (buyGoodsFromShop) 再用 (usePropOnTable): 全场定住, 倒计时
    [Fact]
    public void AFreezeBoughtWhenShortStopsTheFishForItsTime()
    {
        SitDownWithAFish();
        // The diamond price shows only while the bag has no freeze. After the click, the countdown
        // reaching 10 proves the buy and the use both went through.
        Assert.Equal("20", Play.Label(Room + "baseTf5/FixScreen/Cost"));     // 没有时显示钻石价
        Play.Click(Room + "baseTf5/FixScreen");
        Play.RunUntil(() => Play.Label("UI Root/FixScreenCD(Clone)/Time") == "10");
    }

    // 锁定: 没有就用钻石买来用, 再点到的鱼 (引擎的射线) 被锁定
    [Fact]
    public void TheLockLocksTheFishTappedOn()
    {
        SitDownWithAFish();
        Play.RunUntil(() => FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(201));
        GameObject fish = FishPoolMngr.Instance().mFish_ID_Dictionary[201];
        UIPlayer me = Singleton<GameMgr>.Instance().UIPlayerList[0];
        // baseTf3 is the lock button. The tap on the fish counts only after isLockState is set.
        Play.Click(Room + "baseTf3");
        Play.RunUntil(() => me.LockFishSkill.isLockState);
        Input.SetMouse(Camera.main.WorldToScreenPoint(fish.transform.position), false);
        Play.Click(Room + "collider");
        // The click at fish 201's screen point goes through the engine's raycast, and the locked
        // target must be that very NormalFish component.
        Assert.Same(fish.GetComponent<NormalFish>(), me.LockFishSkill.lockFish);
    }

    // 全屏炸弹有 5 个以上: 点开选择条, 一次用 10 个 (useMultiProps), 用了进入冷却
    [Fact]
    public void TenFullScreenBombsAreUsedFromTheSelectBar()
    {
        SitDownWithAFish();
        const string ten = Room + "baseTf5/FullScreenBomb/SelectBar/Grid/10";
        Play.Click(Room + "baseTf5/FullScreenBomb");
        // The select bar opens under the bomb button, and its entry named 10 uses ten bombs at
        // once.
        Play.Click(ten);
        // The entry's CD sprite filling above zero shows the cooldown began after the use.
        Play.RunUntil(() => GameObject.Find(ten + "/CD").GetComponent<UISprite>().fillAmount > 0);
    }

    // 钻石也不够: 提示缺钻石, 不买不用
    [Fact]
    public void AFreezeWithoutDiamondsToBuyItIsRefused()
    {
        // The canned sitDownSuccess gives seat 0 only 5 diamonds, below the freeze's 20-diamond
        // price.
        SitDownWithAFish(@"{""routes"": {""gameFrame.frameHandler.requestSitDown"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""sitDownSuccess"",
            ""body"": {""roomID"": 1001, ""tableID"": 1, ""chairID"": 0, ""sceneID"": 1, ""list"": [{""uid"": 10001, ""chairID"": 0, ""gold"": 100000, ""diamond"": 5, ""level"": 5}]}}]}}}");
        Play.Click(Room + "baseTf5/FixScreen");
        Assert.Equal("钻石不足", Play.Label("UI Root/NormalPop(Clone)/label"));
        for (int i = 0; i < 30; i++) Engine.RunFrame();
        // After 30 frames no countdown popup exists, so the freeze was neither bought nor used.
        Assert.Null(Play.Find("UI Root/FixScreenCD(Clone)"));
    }

    // 狂暴技能: 房间里的入口打开技能界面, 选中已解锁的狂怒飞弹装备 (changeSkill), 入口显示装备的技能;
    //     花 1000 金币升到 2 星 (upgradeSkill), 持续时间变长
    [Fact]
    public void ARageSkillIsChosenEquippedAndUpgraded()
    {
        SitDownWithAFish();
        // The entry reads 未装备 (not equipped) before any skill is chosen.
        Assert.Equal("未装备", Play.Label(Room + "RageDoor/SkillName"));
        Play.Click(Room + "RageDoor/Button");
        const string view = "UI Root/UIRageSkill(Clone)/";
        Play.RunUntil(() => Play.Label(view + "SkillName") == "狂怒飞弹");
        Play.Click(view + "Grid/KUANG_NU_FEI_DAN/Toggle");
        Play.Click(view + "Buttons/Install");
        // The entry switches to the skill's name only after the equip request is answered, so it
        // is polled.
        Play.RunUntil(() => Play.Label(Room + "RageDoor/SkillName") == "狂怒飞弹");
        Assert.Equal("10", Play.Label(view + "LastTime"));
        Play.Click(view + "UpButton");
        // One upgrade raises the duration from 10 to 15, and the Star2 object appearing confirms
        // the second star.
        Play.RunUntil(() => Play.Label(view + "LastTime") == "15");
        Assert.NotNull(Play.Find(view + "Stars/Row/Star2"));
    }

    // 还没装备狂暴技能就升星 (upgradeSkill): 照样弹出升星结果
    [Fact]
    public void ARageSkillUpgradedBeforeAnyIsEquippedShowsTheResult()
    {
        SitDownWithAFish();
        Play.Click(Room + "RageDoor/Button");
        const string view = "UI Root/UIRageSkill(Clone)/";
        Play.RunUntil(() => Play.Label(view + "SkillName") == "狂怒飞弹");
        Play.Click(view + "Grid/KUANG_NU_FEI_DAN/Toggle");
        Play.Click(view + "UpButton");
        // The result popup is awaited by its object, with a limit and a message used if it never
        // shows.
        Play.RunUntil(() => Play.Find("UI Root/ForgePop(Clone)") != null, 20, "no upgrade result (ForgePop) shown");
    }

    // 金币不够升星: 材料图标照样显示要花的金币
    [Fact]
    public void ARageSkillShortOfGoldToUpgradeStillShowsTheMaterial()
    {
        // Seat 0 sits down with 500 gold, half of the 1000 the upgrade costs.
        SitDownWithAFish(@"{""routes"": {""gameFrame.frameHandler.requestSitDown"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""sitDownSuccess"",
            ""body"": {""roomID"": 1001, ""tableID"": 1, ""chairID"": 0, ""sceneID"": 1, ""list"": [{""uid"": 10001, ""chairID"": 0, ""gold"": 500, ""level"": 5}]}}]}}}");
        Play.Click(Room + "RageDoor/Button");
        const string view = "UI Root/UIRageSkill(Clone)/";
        // The slider shows the gold held against the gold needed, here 500/1000.
        Play.RunUntil(() => Play.Label(view + "Slider/Label") == "500/1000");
        // The material icon stays the gold sprite even while gold is short.
        Assert.Equal("JinBi2", Play.Find(view + "Material").GetComponent<UISprite>().spriteName);
    }

    // 狂暴技能的引导 (引导框点开技能界面, 带上技能): 第一次打开时提示就在列表里那个技能上
    [Fact]
    public void TheRageSkillGuidePointsAtTheSkillInTheList()
    {
        SitDownWithAFish();
        Utils.Notify(UIGameMsgType.UINotify_Open_RageSkill_View, EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN);   // as UIRageGuid's box does
        const string view = "UI Root/UIRageSkill(Clone)/";
        Play.RunUntil(() => Play.Find(view + "Guide/Hint1") != null);
        // the skill's item in the list, with its script, as the player sees it
        UIRageSingleSkill skill = System.Array.Find(Play.Find(view + "Grid").GetComponentsInChildren<UIRageSingleSkill>(), s => s.name == "KUANG_NU_FEI_DAN");
        // The hint must sit exactly 10 units above the skill's list item, in the same local
        // coordinates.
        Assert.Equal(skill.transform.localPosition + new Vector3(0, 10, 0), Play.Find(view + "Guide/Hint1").transform.localPosition);
    }

    // 炮台锻造: 大厅的锻造按钮打开, 新手炮台升到 2 级 (updateMyGun), 战力变高
    [Fact]
    public void TheForgeLevelsUpTheGun()
    {
        Play.StartToHall(Guns);
        Play.Click(Hall + "Btn_Forge");
        const string forge = "UI Root/ForgeView(Clone)/";
        Play.RunUntil(() => Play.Label(forge + "Equipment/Top/PriName") == "新手炮台");
        Assert.Equal("200", Play.Label(forge + "Equipment/Top/Fighting/FightNum"));   // 1 级 100 + 技能 100
        Play.Click(forge + "Equipment/Bottom/RightBottom/PriLevelUpBtn");
        // One forge level raises fighting strength from 200 to 250.
        Play.RunUntil(() => Play.Label(forge + "Equipment/Top/Fighting/FightNum") == "250");
    }

    // 玩家的炮台: 新手炮台 1 级装备着, 火焰炮台 1 级已有
    const string Guns = @"{""routes"": {""gameFrame.playerHandler.myAllGun"": {""body"": {""status"": 0, ""data"": {
        ""6001"": {""state"": 1, ""lv"": 1, ""awardLv"": 0, ""skillAwardLv"": [], ""skillId"": [600101]},
        ""6002"": {""state"": 0, ""lv"": 1, ""awardLv"": 0, ""skillAwardLv"": [], ""skillId"": [600201]}}}}}}";

    // 同桌互动: 点同桌的头像, 面板列出互动 (花费来自 animationSetting), 送鲜花 (playAnimation), 服务器广播的动画播放
    [Fact]
    public void ATableMateGetsAFlowerAndTheAnimationPlays()
    {
        SitDownWithAFish();
        // Any non-null money label under seat 1 means the table mate is seated before its icon is
        // clicked.
        Play.RunUntil(() => Play.Label(Room + "Players/Player_1/PlayerInfo/money") != null);
        Play.Click(Room + "Players/Player_1/PlayerInfo/icon");
        const string board = "UI Root/UIOtherPlayerDashBoard(Clone)/";
        // The cost label reads :1000 once the dashboard has loaded its interactions.
        Play.RunUntil(() => Play.Label(board + "m_labInteractiveItemNum") == ":1000");
        Assert.Equal("VIP3TEXT_NUCLEARWAR_UPDATEGUN_LABEL_1", Play.Label(board + "m_trItemsParent/101/m_labVipTip"));   // VIP 3 才能送
        Play.Click(board + "m_trItemsParent/100");
        Play.RunUntil(() => Object.FindObjectOfType<UIInteractiveAnmation>() != null);
        // After item 100 is sent, the dashboard is closed, checked by its path without the
        // trailing slash.
        Assert.Null(Play.Find(board.TrimEnd('/')));
    }

    // 破产救济: 没有金币坐下, 开炮时弹出救济金 (gainAlms 报数额), 倒计时完领取, 金币到账
    [Fact]
    public void ShootingWithNoGoldLeftOffersTheReliefAndClaimsIt()
    {
        SitDownWithAFish(@"{""routes"": {""gameFrame.frameHandler.requestSitDown"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""sitDownSuccess"",
            ""body"": {""roomID"": 1001, ""tableID"": 1, ""chairID"": 0, ""sceneID"": 1, ""list"": [{""uid"": 10001, ""chairID"": 0, ""gold"": 0, ""almsTimes"": 3, ""level"": 5}]}}]}}}");
        // Seat 0 sits down with 0 gold and 3 relief claims left.
        Assert.Equal("0", Play.Label(Battery + "money"));
        Play.Click(Room + "collider");
        const string relief = "UI Root/BenefitValuePops(Clone)/";
        Play.RunUntil(() => Play.Label(relief + "m_labGold") == "x2000");
        // Play.Command sends a raw click and returns the host's reply. While the countdown runs,
        // that reply reports a disabled collider.
        Assert.Contains("collider is disabled", Play.Command("click " + relief + "m_click"));   // the host delivers no click while it counts down
        Play.RunUntil(() => GameObject.Find(relief + "m_endWait") != null, 30);    // 5 秒后才能领
        Play.Click(relief + "m_click");
        // Claiming closes the popup, the battery shows the 2000 relief, and AlmsTimes falls from 3
        // to 2.
        Assert.Null(GameObject.Find(relief.TrimEnd('/')));
        Play.RunUntil(() => Play.Label(Battery + "money") == "2000");
        Assert.Equal(2, Singleton<GameMgr>.Instance().Self.AlmsTimes);
    }

    // 能量炮: 捕鱼时服务器给了炮台技能 (onDeleteFish 的 skillID), 点技能, 下一炮是技能炮 (releaseGunSkill): 技能炮弹飞向点到的
    //     201 号鱼, 打中报给服务器 (hurtFishBySkill, 带这条鱼), 服务器推送捕获, 炮台金币是服务器给的数; 之后的普通炮照常 (gunShoot)
    [Fact]
    public void TheEnergyCannonGivenByACatchFiresTheGunSkill()
    {
        // There are two answers. The hurtFish reply for seat 0 grants skill 600101 with value 5
        // along with catching fish 101. The skillCal reply is matched by a fish list naming fish
        // 201, and it catches that fish for a gold total of 100032.
        GameObject fish = SitDownWithAFish(@"{""routes"": {""gameFrame.frameHandler.hurtFish chairID=0"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""onDeleteFish"",
            ""body"": {""chairID"": 0, ""gold"": 100002, ""totalBet"": 3, ""gunValue"": 1, ""skillID"": 600101, ""skillValue"": 5, ""FishList"": [{""fishID"": 101, ""gold"": 3, ""fishBet"": 3}]}}]},
          ""gameFrame.frameHandler.skillCal fishList=[{\""fishID\"":201,\""fishType\"":24}]"": {""body"": {""result"": 0}, ""pushes"": [{""route"": ""onDeleteFish"",
            ""body"": {""chairID"": 0, ""gold"": 100032, ""totalBet"": 30, ""gunValue"": 1, ""FishList"": [{""fishID"": 201, ""gold"": 30, ""fishBet"": 30}]}}]}}}");
        Shoot(Room, fish);
        const string skill = Room + "Right/BulletSkill/";
        Play.RunUntil(() => Play.Find(skill + "m_skillCanClick") != null);
        Play.Click(skill + "m_skillCanClick");
        // Rate 5 is the skillValue from the first capture push.
        Assert.Equal("5", Play.Label(skill + "m_skillCanUse/Rate"));
        Shoot(Room, FishPoolMngr.Instance().mFish_ID_Dictionary[201]);
        // The can-use marker disappearing shows the skill shot was spent.
        Play.RunUntil(() => Play.Find(skill + "m_skillCanUse") == null);
        Play.RunUntil(() => Play.Label(Battery + "money") == "100032");
        float skilling = Time.time + 3;     // 技能炮之后 3 秒才能开普通炮
        Play.RunUntil(() => Time.time > skilling);
        Input.SetMouse(new Vector3(640, 660, 0), false);
        Play.Click(Room + "collider");
        // 99999 is the gold in the plain gunShoot reply, not 100032 minus one. Reaching it shows a
        // normal shot was sent and answered after the skill.
        Play.RunUntil(() => Play.Label(Battery + "money") == "99999");
    }

    // 朝游着的目标点一下 (它在屏幕上的点), 点开炮: 子弹沿炮管飞去, 碰到目标 (引擎的物理)
    static void Shoot(string room, GameObject target)
    {
        // The screen point is taken at call time, so a moving target is aimed at where it is now.
        // The hit happens later through physics, so callers wait on its results.
        Input.SetMouse(Camera.main.WorldToScreenPoint(target.transform.position), false);
        Play.Click(room + "collider");
    }

    // 入座 (快速开始), 等服务器在 loadSceneDone 后放出的 101 号鱼
    static GameObject SitDownWithAFish(string answers = null)
    {
        Play.StartToHall(answers);
        Play.Click(Hall + "Btn_QuickStart");
        // The pool is null-checked because it is not there until the room is loaded.
        Play.RunUntil(() => FishPoolMngr.Instance() != null && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(101));
        // Returns the object mapped to 101 at this moment. After a table change, the map may hold
        // a different object.
        return FishPoolMngr.Instance().mFish_ID_Dictionary[101];
    }

    static void OpenRoomList()
    {
        // The hall's 1003 entry opens the regular room list.
        Play.Click(Hall + "1003");
        // Waiting until room 1001's name is filled makes sure the entries are populated before a
        // room is clicked by ID.
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label(RoomList + "1001/RoomInfo/RoomName")));
    }
}
