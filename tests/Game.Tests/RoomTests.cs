/*
 * Exercises two in-room behaviours by driving the engine directly instead of going through the
 * hall: how a curved bullet moves and fires its callback, and how a dragon already reported in the
 * sit-down message shows up. Each test starts with Engine.Reset. It then moves the game forward by
 * hand, either with BulletMove or with Engine.RunFrame, and checks transforms, components and
 * singleton fields.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using Xunit;

public class RoomTests
{
    // 曲线子弹 (moveType 1): 沿炮管出膛, 飞到点击处时回调一次, 之后继续飞
    [Fact]
    public void CurvedBulletLeavesAlongTheBarrelReachesTheClickPointAndHitsOnce()
    {
        Engine.Reset();
        Transform gun = new GameObject("gun").transform;
        gun.eulerAngles = new Vector3(0f, 0f, 90f);     //炮管朝左
        Transform bullet = new GameObject("bullet").transform;
        int arrived = 0;
        BultMoveBL move = new BultMoveBL();
        // Init takes the start point, the click point, the bullet, the gun and the hit callback.
        // The click's z of 5 does not last, because arrival is asserted at (0, 4, 0).
        move.Init(Vector3.zero, new Vector3(0f, 4f, 5f), bullet, gun, () => arrived++);

        // The click point is straight above the start, so a straight move would keep x at 0.
        // Ending one step left of 0 shows the bullet leaves along the barrel, which is turned 90
        // degrees.
        move.BulletMove();
        Assert.True(bullet.position.x < 0f);
        // The loop stops once the callback fires. The cap of 100 steps makes a bullet that never
        // arrives fail the count check instead of looping forever.
        for (int i = 0; i < 100 && arrived == 0; i++)
        {
            move.BulletMove();
        }
        Assert.Equal(1, arrived);
        Assert.Equal(0f, bullet.position.x, 3);
        Assert.Equal(4f, bullet.position.y, 3);
        Assert.Equal(0f, bullet.position.z, 3);

        // After arrival, one more step keeps the count at 1 and pushes y past 4. So the hit fires
        // once and the bullet keeps flying.
        move.BulletMove();
        Assert.Equal(1, arrived);
        Assert.True(bullet.position.y > 4f);
    }

    // 龙巢: 坐下时服务器带来的龙 (allFishInfo) 在鱼池的第一帧出现在配置的位置, 动画按服务器时间同步
    [Fact]
    public void DragonReportedAtSitDownAppearsInTheFirstFrameInStepWithTheServer()
    {
        Engine.Reset();
        Engine.RunFrame();
        // now minus createTime is 1700000025000 - 1700000000000 = 25000 ms, which is the 25
        // expected later as DragonSyn.Runtime.
        JsonObject sitDown = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(
            "{\"tableID\":1,\"chairID\":0,\"sceneID\":30,\"roomID\":1080,\"now\":1700000025000," +
            "\"allFishInfo\":[{\"fishIDs\":[7],\"fishType\":82,\"fishPath\":0,\"runTime\":0,\"liveTime\":-1,\"createTime\":1700000000000,\"timeStamp\":1700000025000}]}");
        Singleton<FishSynchronMgr>.Instance().Fish_SyschronDic = new ON_SitDown(sitDown).SyschroFish;
        Singleton<GameMgr>.Instance().IsPlaying = false;     //坐下之前: 还不在房间里
        Singleton<GameMgr>.Instance().RoomKindId = GameType.DragonNest_Room;
        // The first stage is built from Analysic with 1 and an empty object. It is set as the
        // current dragon status before the pool exists.
        DragonBombTemplate firstStage = new DragonBombTemplate();
        firstStage.Analysic(1, new JsonObject());
        Singleton<DragonNestMgr>.Instance().CurDragonStatus = firstStage;
        Singleton<DragonNestMgr>.Instance().SitDownSendTime = System.DateTime.Now;

        FishPoolMngr pool = new GameObject("FishPool").AddComponent<FishPoolMngr>();
        pool.mFishPrefab = new Transform[(int)FishType.FishMax];   //鱼池预制件里的鱼
        // Only the dragon's slot in the FishMax-sized array gets a prefab.
        pool.mFishPrefab[(int)FishType.Fish_Boss_Dragon] = Resources.Load<GameObject>("Prefabs/Fish/FishBossDragon3D").transform;
        // This first frame with the pool must already spawn fish 7 from the synced list. No more
        // frames run before the checks.
        Engine.RunFrame();

        FishBossDragon3D dragon = pool.Fish_ID_Dictionary[7].GetComponent<FishBossDragon3D>();
        Assert.Equal(FishType.Fish_Boss_Dragon, dragon.FishType);
        Assert.False(dragon.IsFishDead);
        Assert.Equal(new Vector3(0f, 0.5f, 0f), dragon.transform.position);
        Assert.True(dragon.transform.Find("Fish").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("swim"));
        Assert.Equal(7, Singleton<DragonNestMgr>.Instance().DragonSyn.FishId);
        Assert.Equal(25f, Singleton<DragonNestMgr>.Instance().DragonSyn.Runtime);
    }
}
