using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using Xunit;

// C. Fishing: choose a room and sit down, play, the room's tools.
public class FishingTests
{
    const string Hall = "UI Root/MainViewV1(Clone)/";
    const string RoomList = "UI Root/RegularRoomList(Clone)/Tween/Rooms/";
    const string Room = "UI Root/RegularRoom(Clone)/";
    const string Battery = Room + "Players/Player_0/baseTf3/";

    // 16. 普通场 → 房间列表 → 新手场: 入座后渔场里自己的炮台显示金币
    [Fact]
    public void ChoosingARegularRoomSitsThePlayerDownInTheFishingRoom()
    {
        Play.StartToHall();
        OpenRoomList();
        Play.Click(RoomList + "1001");
        Play.RunUntil(() => Play.Label(Battery + "money") == "100000");
    }

    // 16. 快速开始: 进玩家够条件的最高房间 (1010: 3级, 1万金币; 1020 要 10 级)
    [Fact]
    public void QuickStartSitsDownInTheHighestRoomThePlayerMayEnter()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_QuickStart");
        Play.RunUntil(() => Play.Label(Battery + "money") == "100000");
        Assert.Equal(1010, PlayerPrefs.GetInt("LastEnterRoomQuick"));
    }

    // 16. 等级不够的房间: 提示条件, 不入座
    [Fact]
    public void ARoomAboveThePlayersLevelShowsTheLimitAndStaysInTheHall()
    {
        Play.StartToHall();
        OpenRoomList();
        Play.Click(RoomList + "1020");
        Assert.Equal("TEXT_UTILSLIMIT_0110", Play.Label("UI Root/NormalPop(Clone)/label"));
        for (int i = 0; i < 30; i++) Engine.RunFrame();
        Assert.NotNull(GameObject.Find(Hall + "Money"));
    }

    // 17. 点屏幕开炮 (gunShoot), 子弹碰到鱼 (hurtFish), 服务器推送捕获 (onDeleteFish): 鱼死, 炮台金币是服务器给的数
    [Fact]
    public void AShotThatHitsAFishCatchesItAndTheBatteryShowsTheServersGold()
    {
        GameObject fish = SitDownWithAFish();
        Input.SetMouse(new Vector3(0f, 300f, 0f), false);
        Play.Click(Room + "collider");
        System.Console.WriteLine("MONEY after shot " + Play.Label(Battery + "money"));
        UIBullet bullet = Object.FindObjectOfType<UIBullet>();
        Assert.NotNull(bullet);
        // 引擎的物理: 子弹的触发器碰到鱼身上标了 fish 的碰撞体
        fish.tag = "fish";
        bullet.OnTriggerEnter(fish.GetComponent<BoxCollider>());
        Play.RunUntil(() => Play.Label(Battery + "money") == "100002");
        Assert.True(fish.GetComponent<NormalFish>().IsFishDead);
    }

    // 18. 炮倍: 加一档; 在最低档再减回到最高档 (新手场 1-100)
    [Fact]
    public void GunValueStepsUpAndWrapsFromTheLowestToTheHighest()
    {
        SitDownWithAFish();
        string gun = Room + "Players/Player_0/baseTf0/Gun_6001(Clone)/";
        Assert.Equal("1", Play.Label(gun + "baseTf5"));
        Play.Click(gun + "baseTf3");
        Assert.Equal("2", Play.Label(gun + "baseTf5"));
        Play.Click(gun + "baseTf4");
        Play.Click(gun + "baseTf4");
        Assert.Equal("100", Play.Label(gun + "baseTf5"));
    }

    // 18. 离开: 左边栏的返回, 确认后 leaveRoom, 回到大厅
    [Fact]
    public void LeavingTheRoomGoesBackToTheHall()
    {
        SitDownWithAFish();
        Play.Click(Room + "Bars/BarPanel/Grid/Back");
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.0万");
        Assert.False(Singleton<GameMgr>.Instance().IsPlaying);
    }

    // 入座 (快速开始), 等服务器在 loadSceneDone 后放出的 101 号鱼
    static GameObject SitDownWithAFish()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_QuickStart");
        Play.RunUntil(() => FishPoolMngr.Instance() != null && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(101));
        return FishPoolMngr.Instance().mFish_ID_Dictionary[101];
    }

    static void OpenRoomList()
    {
        Play.Click(Hall + "1003");
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label(RoomList + "1001/RoomInfo/RoomName")));
    }
}
