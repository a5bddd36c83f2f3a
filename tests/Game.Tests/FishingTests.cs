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

    static void OpenRoomList()
    {
        Play.Click(Hall + "1003");
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label(RoomList + "1001/RoomInfo/RoomName")));
    }
}
