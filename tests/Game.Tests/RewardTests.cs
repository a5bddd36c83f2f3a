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
        Assert.Equal("2000", FirstAward());
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.2万");
        Assert.NotNull(GameObject.Find(view + "Days/Day2/Signed"));
        Assert.Equal("TEXT_SIGN_SIGNED", Play.Label(view + "SignBtn/Label"));
    }

    // Job 43: the mail button lists the mails; reading mail 1 and claiming its attachment brings 5000 gold;
    // the one-key delete removes the read ones
    [Fact]
    public void Mail_FromTheHall_ReadClaimAndDelete()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Mail");
        string list = "UI Root/UIEmailView(Clone)/";
        Play.RunUntil(() => GameObject.Find(list + "EmailCenterScroll/Grid/2") != null);
        Assert.NotNull(GameObject.Find(list + "EmailCenterScroll/Grid/1/TF_States/UnRead"));
        Assert.NotNull(GameObject.Find(list + "EmailCenterScroll/Grid/2/TF_States/Read"));

        Play.Click(list + "EmailCenterScroll/Grid/1");
        string mail = "UI Root/UIEmailTextView(Clone)/";
        Assert.StartsWith("欢迎礼包", Play.Label(mail + "Scroll View/content"));
        Assert.Equal("5000", Play.Label(mail + "AwardFrame/Grid/1001/baseTf1"));
        Play.Click(mail + "GetButton");
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.5万");
        Assert.Null(GameObject.Find(mail));
        Assert.Equal("5000", FirstAward());
        Play.Click("UI Root/GetItemAni(Clone)/SureBtn");

        Play.Click(list + "BottomFrame/onkeyDelete");
        Play.RunUntil(() => GameObject.Find("UI Root/NormalPop(Clone)") != null);
        Assert.Equal("TEXT_DEL_MAIL_VIC", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // The award pop (GetItemAni) brings its items in one by one: the count shown on the first
    static string FirstAward()
    {
        Transform items = null;
        Play.RunUntil(() => GameObject.Find("UI Root/GetItemAni(Clone)") != null
            && (items = GameObject.Find("UI Root/GetItemAni(Clone)").transform.Find("Award/Items")).childCount > 0);
        return items.GetChild(0).Find("baseTf1").GetComponent<UILabel>().text;
    }
}
