using FrameWork;
using UnityEngine;
using Xunit;

// Group F, economy and rewards (jobs 42-50): each job from the hall, as a person does it.
public class RewardTests
{
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // Job 44: the hall pops the sign-in at first entry; signing claims today's award (day 2: 2000 gold)
    [Fact]
    public void DailySign_FromTheHall_ClaimsTodaysGold()
    {
        Play.StartToHall();
        string view = "UI Root/DailySignTask(Clone)/";
        Play.RunUntil(() => GameObject.Find(view + "SignBtn") != null);
        Assert.Equal("TEXT_SIGN_SIGN", Play.Label(view + "SignBtn/Label"));

        Play.Click(view + "SignBtn");
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.2万");
        Assert.NotNull(GameObject.Find(view + "Days/Day2/Signed"));
        Assert.Equal("TEXT_SIGN_SIGNED", Play.Label(view + "SignBtn/Label"));
    }
}
