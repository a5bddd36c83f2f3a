using UnityEngine;
using Xunit;

// G. Social and progress: each job from the start, through the hall button a person presses.
public class SocialTests
{
    // Whether the object at path is there and active, without making it (GameObject.Find on a placeholder makes blank children)
    static bool Shown(string path)
    {
        string[] parts = path.Split('/');
        Transform t = GameObject.Find(parts[0])?.transform;
        for (int i = 1; t != null && i < parts.Length; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c).name == parts[i])
                    next = t.GetChild(c);
            t = next;
        }
        return t != null && t.gameObject.activeInHierarchy;
    }

    // 51 任务: 任务按钮打开任务界面, 领取已完成的每日任务后按钮变为已领取, 弹出奖励
    [Fact]
    public void Missions_ClaimAFinishedDailyMission()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Mission");
        string grid = "UI Root/Mission(Clone)/Typepanels/2/List/Grid/";
        Play.RunUntil(() => Shown(grid + "2_20002"));
        Assert.Equal("10/10", Play.Label(grid + "2_20002/progress"));
        Assert.Equal("0%", Play.Label(grid + "1_20001/progress"));

        Play.Click(grid + "2_20002/OnClick");
        Play.RunUntil(() => Shown(grid + "3_20002/OnClick/GAINED"));
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)"));
    }

    // 52 成就: 玩家信息的成就按钮打开成就界面 (同组只显示已得的最高级), 装备一个成就
    [Fact]
    public void Achievements_ShowTheHighestOfAGroup_AndEquipOne()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/PlayerInfo/AchieveBtn");
        Play.RunUntil(() => Shown("UI Root/AchieveView(Clone)"));
        Assert.False(Shown("UI Root/AchieveView(Clone)/ScrollView/1001"));
        Assert.False(Shown("UI Root/AchieveView(Clone)/ScrollView/1002/equipTag"));

        Play.Click("UI Root/AchieveView(Clone)/ScrollView/1002");
        Assert.Equal("累计捕获10000条鱼", Play.Label("UI Root/AchieveView(Clone)/Pops/achieveDetail/ScrollView1/unlockDes"));
        Play.Click("UI Root/AchieveView(Clone)/Pops/achieveDetail/equipBtn");
        Play.RunUntil(() => Shown("UI Root/AchieveView(Clone)/ScrollView/1002/equipTag"));
        Assert.False(Shown("UI Root/AchieveView(Clone)/Pops/achieveDetail"));
    }
}
