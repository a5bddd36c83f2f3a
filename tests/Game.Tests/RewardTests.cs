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

    // Job 42: the bag button opens the bag tab of the player view: an item's details, using the nuclear pieces
    // (the compose view), giving full-screen bombs to another player (a VIP-1 player may give)
    [Fact]
    public void Bag_FromTheHall_DetailsUseAndGive()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Bag");
        string bag = "UI Root/PlayerMsg(Clone)/Bag/";
        Assert.Equal("话费券", Play.Label(bag + "Detail/Name"));       // the first fixed item is shown at first
        Assert.Equal("20", Play.Label(bag + "ItemList/Grid/2/Num"));

        Play.Click(bag + "ItemList/Grid/4");
        Assert.Equal("核弹碎片", Play.Label(bag + "Detail/Name"));
        Assert.Equal("TEXT_PLAYERMSG_BAG_COMPOSE", Play.Label(bag + "Detail/Use/Label"));
        Play.Click(bag + "Detail/Use");
        Assert.NotNull(GameObject.Find("UI Root/UINuclearCompose(Clone)"));

        Singleton<GameMgr>.Instance().Self.VIP = 1;
        Play.Click(bag + "ItemList/Grid/2");
        Assert.Equal("TEXT_PLAYERMSG_BAG_SEND", Play.Label(bag + "Detail/Present/Label"));
        Play.Click(bag + "Detail/Present");
        Assert.Equal("5", GameObject.Find("UI Root/DonateView(Clone)/Frame/ItemNums/InputItemNums").GetComponent<UIInput>().value);
        Give("Friend01", "5");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "Donate_Sucess");
        Assert.Null(GameObject.Find("UI Root/DonateView(Clone)"));
        Play.RunUntil(() => Singleton<Bag>.Instance().GetItemNum(4014) == 15);   // the bag push after the reply
        Play.Click("UI Root/PlayerMsg(Clone)/Top/cancel");
        Play.Click(Hall + "Btn_Bag");
        Assert.Equal("15", Play.Label(bag + "ItemList/Grid/2/Num"));
    }

    // Giving: below VIP 1 refused; the name and count checked before sending; an unknown name refused by the server
    [Fact]
    public void Bag_GivingRules()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Bag");
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/ItemList/Grid/2");
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/Detail/Present");
        Assert.Equal("Item_Donate_VipLevel", Play.Label("UI Root/NormalPop(Clone)/label"));

        Singleton<GameMgr>.Instance().Self.VIP = 1;
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/Detail/Present");
        Assert.Equal("NICKNAME_SAME_NOWNAME", Give("Guest10001", "5"));
        Assert.Equal("Item_Donate_MinNums", Give("Friend01", "3"));
        Assert.Equal("Item_lack", Give("Friend01", "30"));
        Give("Nobody", "5");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "NICKNAME_NOT_EXIST");
    }

    static string Give(string name, string count)
    {
        string give = "UI Root/DonateView(Clone)/";
        GameObject.Find(give + "Frame/PlayerName/InputPlayerName").GetComponent<UIInput>().value = name;
        GameObject.Find(give + "Frame/ItemNums/InputItemNums").GetComponent<UIInput>().value = count;
        Play.Click(give + "DonateBtn");
        return Play.Label("UI Root/NormalPop(Clone)/label");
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
