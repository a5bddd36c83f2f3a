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
        move.Init(Vector3.zero, new Vector3(0f, 4f, 5f), bullet, gun, () => arrived++);

        move.BulletMove();
        Assert.True(bullet.position.x < 0f);
        for (int i = 0; i < 100 && arrived == 0; i++)
        {
            move.BulletMove();
        }
        Assert.Equal(1, arrived);
        Assert.Equal(0f, bullet.position.x, 3);
        Assert.Equal(4f, bullet.position.y, 3);
        Assert.Equal(0f, bullet.position.z, 3);

        move.BulletMove();
        Assert.Equal(1, arrived);
        Assert.True(bullet.position.y > 4f);
    }
}
