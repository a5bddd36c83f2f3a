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

    // 53 排行榜: 捕鱼精英榜带彩金, 第一名分彩金池的 30% (rankAwardPool awardRate 1-1)
    [Fact]
    public void Rankings_TheFirstOfTheBonusBoardGetsItsShareOfThePool()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Rank");
        Play.RunUntil(() => Play.Label("UI Root/Ranking(Clone)/CaiJin/Top1/Name") == "渔王");
        Assert.Equal("30.0万", Play.Label("UI Root/Ranking(Clone)/CaiJin/Top1/CaiJinAward"));
        Assert.Equal("1", Play.Label("UI Root/Ranking(Clone)/CaiJin/Pool/7/Number"));      // 1000000 的第 7 位
        Assert.Equal("24.0万", Play.Label("UI Root/Ranking(Clone)/CaiJin/LastWeekFirst/Award"));
    }

    // 53 大佬榜: 膜拜一位大佬, 次数减一, 他的膜拜按钮消失; 膜拜记录里有他
    [Fact]
    public void TycoonBoard_WorshipATycoon_UsesATurnAndShowsInTheRecord()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_GreatRank");
        Play.RunUntil(() => Play.Label("UI Root/UIGreatRank(Clone)/WorshipTimes") == "3/3");
        Assert.Equal("渔王", Play.Label("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/Name"));

        Play.Click("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/WorshipBtn");
        Play.RunUntil(() => Play.Label("UI Root/UIGreatRank(Clone)/WorshipTimes") == "2/3");
        Assert.False(Shown("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/WorshipBtn"));
        Assert.True(Shown("UI Root/UIGreatRank(Clone)/ScrollView/Grid/2/WorshipBtn"));

        Play.Click("UI Root/UIGreatRank(Clone)/WorshipRecordBtn");
        Play.RunUntil(() => Shown("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0"));
        Assert.Equal("渔王", Play.Label("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0/Name"));
        Assert.Equal("x888", Play.Label("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0/Award/Num"));
    }

    // 54 公会: 不在公会时进入公会入口, 创建公会后进入公会大厅, 看成员, 领取公会任务奖励
    [Fact]
    public void Guild_CreateOne_SeeTheMembers_AndClaimATaskAward()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Guild");
        Play.RunUntil(() => Shown("UI Root/UIGuildEntry(Clone)/ApplyPage/ScrollView/Grid/0"));
        Assert.Equal("深海联盟", Play.Label("UI Root/UIGuildEntry(Clone)/ApplyPage/GuildInfo/Name"));

        Play.Click("UI Root/UIGuildEntry(Clone)/Tabs/Create");
        GameObject.Find("UI Root/UIGuildEntry(Clone)/CreatePage/Name").GetComponent<UIInput>().value = "深海渔夫";
        Play.Click("UI Root/UIGuildEntry(Clone)/CreatePage/Confirm");
        Play.RunUntil(() => Shown("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure"));
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => Shown("UI Root/UIGuildHall(Clone)"));
        Assert.False(Shown("UI Root/UIGuildEntry(Clone)"));
        Assert.Equal("深海渔夫", Play.Label("UI Root/UIGuildHall(Clone)/GuildInfo/Name"));

        Play.Click("UI Root/UIGuildHall(Clone)/Btns/Members");
        Play.RunUntil(() => Shown("UI Root/UIGuildMembers(Clone)/ScrollView/Grid/20002"));
        Assert.True(Shown("UI Root/UIGuildMembers(Clone)/ScrollView/Grid/10001"));

        Play.Click("UI Root/UIGuildHall(Clone)/Btns/Mission");
        string task = "UI Root/UIGuildMission(Clone)/ScrollView/Grid/101/";
        Play.RunUntil(() => Shown(task + "Status2"));          // 完成未领奖
        Play.Click(task + "Btn");
        Play.RunUntil(() => Shown(task + "Status3"));          // 已领奖
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)"));
    }
}
