using UnityEngine;
using Xunit;

// D. Special rooms (shared/jobs.md §3, jobs 25-33): from the hall, open the room's entry, do its main action.
public class SpecialRoomTests
{
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // 33 捕鱼王: 大厅显示下一条鱼王和倒计时, 点开看淘金排行
    [Fact]
    public void FishKingNextInfoInTheHallOpensTheWeeklyRank()
    {
        Play.StartToHall();
        Play.RunUntil(() => Play.Label(Hall + "FishKingNext/Name") == "黄金鱼王");
        Assert.False(string.IsNullOrEmpty(Play.Label(Hall + "FishKingNext/Time")));

        Play.Click(Hall + "FishKingNext");
        const string rank = "UI Root/UIFishKingRanking(Clone)/";
        Play.RunUntil(() => Play.Label(rank + "RankList/Grid/1/Name") == "渔王阿海");
        Assert.Equal("小渔", Play.Label(rank + "RankList/Grid/2/Name"));
        Assert.Equal("上周渔王", Play.Label(rank + "LastWeek/Name"));
        Assert.Equal("每周前十名瓜分彩金池", Play.Label(rank + "FishKingInfo/Award"));
    }
}
