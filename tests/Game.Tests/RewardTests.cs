using System;
using System.IO;
using System.Text.Json.Nodes;
using FrameWork;
using UnityEngine;
using Xunit;

// Economy and rewards: each job from the hall, as a person does it.
public class RewardTests
{
    /// <summary>
    /// Root of the hall view. Its money label shows gold in 万 with one decimal, and every claim
    /// below is checked against the 100000 the player starts with.
    /// </summary>
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // The hall pops the sign-in at first entry; signing claims today's award (day 2: 2000 gold)
    [Fact]
    public void DailySign_FromTheHall_ClaimsTodaysGold()
    {
        Play.StartToHall();
        string view = "UI Root/DailySignTask(Clone)/";
        // The sign-in pops by itself after entry, some frames later, so wait for its button before
        // reading it.
        Play.RunUntil(() => GameObject.Find(view + "SignBtn") != null);
        // This label is compared with its text key as it stands.
        Assert.Equal("TEXT_SIGN_SIGN", Play.Label(view + "SignBtn/Label"));

        Play.Click(view + "SignBtn");
        // FirstAward waits for the award pop, so it must follow the click that brings the pop.
        Assert.Equal("2000", FirstAward());
        // 100000 + 2000 = 102000, shown as "10.2万". The label may change frames later, so wait for
        // it instead of asserting.
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.2万");
        // The Signed mark on Day2 shows that the claimed day is day 2.
        Assert.NotNull(GameObject.Find(view + "Days/Day2/Signed"));
        Assert.Equal("TEXT_SIGN_SIGNED", Play.Label(view + "SignBtn/Label"));
    }

    // The mail button lists the mails; reading mail 1 and claiming its attachment brings 5000 gold;
    // the one-key delete removes the read ones
    [Fact]
    public void Mail_FromTheHall_ReadClaimAndDelete()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Mail");
        string list = "UI Root/UIEmailView(Clone)/";
        // Row 2 existing means the list has loaded, so both rows' states can be read.
        Play.RunUntil(() => GameObject.Find(list + "EmailCenterScroll/Grid/2") != null);
        Assert.NotNull(GameObject.Find(list + "EmailCenterScroll/Grid/1/TF_States/UnRead"));
        Assert.NotNull(GameObject.Find(list + "EmailCenterScroll/Grid/2/TF_States/Read"));

        // Mail 1 is the unread one. Opening it shows its text and its attachment: 5000 of item
        // 1001, the gold.
        Play.Click(list + "EmailCenterScroll/Grid/1");
        string mail = "UI Root/UIEmailTextView(Clone)/";
        Assert.StartsWith("欢迎礼包", Play.Label(mail + "Scroll View/content"));
        Assert.Equal("5000", Play.Label(mail + "AwardFrame/Grid/1001/baseTf1"));
        Play.Click(mail + "GetButton");
        // 100000 + 5000 = 105000, shown as "10.5万".
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.5万");
        // Claiming the attachment closes the mail's text view.
        Assert.Null(GameObject.Find(mail));
        Assert.Equal("5000", FirstAward());
        Play.Click("UI Root/GetItemAni(Clone)/SureBtn");

        // Without this wait the one-key delete would run on the list from before the claim.
        Play.RunUntil(() => !Singleton<EmailMgr>.Instance().IsEmpty);     // the list again from the server after the claim
        // The deletion's result comes back as a NormalPop, so wait for the pop before reading its
        // label.
        Play.Click(list + "BottomFrame/onkeyDelete");
        Play.RunUntil(() => GameObject.Find("UI Root/NormalPop(Clone)") != null);
        Assert.Equal("TEXT_DEL_MAIL_VIC", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // The bag button opens the bag tab of the player view: an item's details, using the nuclear pieces
    // (the compose view), giving full-screen bombs to another player (a VIP-1 player may give)
    [Fact]
    public void Bag_FromTheHall_DetailsUseAndGive()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Bag");
        string bag = "UI Root/PlayerMsg(Clone)/Bag/";
        Assert.Equal("话费券", Play.Label(bag + "Detail/Name"));       // the first fixed item is shown at first
        // Row 2 holds item 4014: 20 now, 15 after the five are given below.
        Assert.Equal("20", Play.Label(bag + "ItemList/Grid/2/Num"));

        Play.Click(bag + "ItemList/Grid/4");
        Assert.Equal("核弹碎片", Play.Label(bag + "Detail/Name"));
        Assert.Equal("TEXT_PLAYERMSG_BAG_COMPOSE", Play.Label(bag + "Detail/Use/Label"));
        // For the nuclear pieces the Use button composes, so it opens the compose view.
        Play.Click(bag + "Detail/Use");
        Assert.NotNull(GameObject.Find("UI Root/UINuclearCompose(Clone)"));

        // Giving needs VIP 1 (Bag_GivingRules shows VIP 0 refused). The player's level is set here
        // directly.
        Singleton<GameMgr>.Instance().Self.VIP = 1;
        Play.Click(bag + "ItemList/Grid/2");
        Assert.Equal("TEXT_PLAYERMSG_BAG_SEND", Play.Label(bag + "Detail/Present/Label"));
        Play.Click(bag + "Detail/Present");
        // The give view opens with a count of 5 already filled in.
        Assert.Equal("5", GameObject.Find("UI Root/DonateView(Clone)/Frame/ItemNums/InputItemNums").GetComponent<UIInput>().value);
        Give("Friend01", "5");
        // A successful gift is reported only in the server's reply, so wait for the pop.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "Donate_Sucess");
        Assert.Null(GameObject.Find("UI Root/DonateView(Clone)"));
        Play.RunUntil(() => Singleton<Bag>.Instance().GetItemNum(4014) == 15);   // the bag push after the reply
        // Closing and reopening the bag reads the count again: 20 − 5 = 15.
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
        // At VIP 0 the give view never opens; only the refusal pops.
        Assert.Equal("Item_Donate_VipLevel", Play.Label("UI Root/NormalPop(Clone)/label"));

        Singleton<GameMgr>.Instance().Self.VIP = 1;
        Play.Click("UI Root/PlayerMsg(Clone)/Bag/Detail/Present");
        // These three labels are read in the same step as the click, so these checks run before
        // anything is sent: own name, 3 below the minimum, 30 above the 20 held.
        Assert.Equal("NICKNAME_SAME_NOWNAME", Give("Guest10001", "5"));
        Assert.Equal("Item_Donate_MinNums", Give("Friend01", "3"));
        Assert.Equal("Item_lack", Give("Friend01", "30"));
        // An unknown name passes the local checks and is refused only by the server's answer,
        // hence the wait.
        Give("Nobody", "5");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "NICKNAME_NOT_EXIST");
    }

    /// <summary>
    /// Call only while the give view is open. The returned label is read right after the click, so
    /// a caller must itself wait for answers that come from the server.
    /// </summary>
    static string Give(string name, string count)
    {
        string give = "UI Root/DonateView(Clone)/";
        GameObject.Find(give + "Frame/PlayerName/InputPlayerName").GetComponent<UIInput>().value = name;
        GameObject.Find(give + "Frame/ItemNums/InputItemNums").GetComponent<UIInput>().value = count;
        Play.Click(give + "DonateBtn");
        return Play.Label("UI Root/NormalPop(Clone)/label");
    }

    // A newcomer (newUserPanTimes 1: no turn taken today) gets the turntable at first entry instead of the sign-in: one turn a day
    // (slot 2 of day 2: 3000 gold); the hall's turntable button opens it again, on tomorrow's page, no turn left today
    [Fact]
    public void TurnTable_NewcomerTurnsOnceADay()
    {
        // PlayerWith changes only this field of the player info.
        Play.StartToHall(PlayerWith("{\"newUserPanTimes\": 1}"));
        string view = "UI Root/UITurnTable(Clone)/";
        Play.RunUntil(() => GameObject.Find("UI Root/UITurnTable(Clone)") != null);
        Assert.Null(GameObject.Find("UI Root/DailySignTask(Clone)"));
        Assert.Equal("1", Play.Label(view + "Today/Times"));
        Play.RunUntil(() => Play.Label(view + "Winners/0/Label") == "Lucky抽中话费券×3");   // the ticker: panRewardBigHistory's winner

        Play.Click(view + "Today/Center/Button");
        Assert.Equal("3000", FirstAward());
        // 100000 + 3000 = 103000, shown as "10.3万".
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.3万");
        // The day's single turn is spent: 1 → 0.
        Assert.Equal("0", Play.Label(view + "Today/Times"));

        Play.Click("UI Root/GetItemAni(Clone)/SureBtn");
        Assert.Null(GameObject.Find("UI Root/UITurnTable(Clone)"));   // no turn left: the turntable closes
        Play.Click(Hall + "Btn_TurnTable");
        Assert.Null(GameObject.Find(view + "Today/Center"));           // it opens on tomorrow's page
        // The view opens on tomorrow's page, so wait for the button that pages back to today.
        Play.RunUntil(() => GameObject.Find(view + "TodayBtn") != null);
        Play.Click(view + "TodayBtn");
        Assert.Equal("0", Play.Label(view + "Today/Times"));
        Play.Click(view + "Today/Center/Button");
        // With no turn left, pressing the centre button gives this refusal instead of an award.
        Assert.Equal("TEXT_TURNTABLE_012", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // The lucky-packet button shows this round's packets; opening the closed big one gives 8888 gold
    [Fact]
    public void LuckyPackets_FromTheHall_OpenThisRoundsPacket()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_LuckyPacket");
        string packets = "UI Root/LuckyPacket(Clone)/Packets/";
        Play.RunUntil(() => GameObject.Find("UI Root/LuckyPacket(Clone)") != null);
        Transform fan = GameObject.Find("UI Root/LuckyPacket(Clone)/Packets").transform;
        // Packet 2 is looked up below, so both packets must be out and the second one active
        // first.
        Play.RunUntil(() => fan.childCount == 2 && fan.GetChild(1).gameObject.activeSelf);   // they fan out one by one
        // Packet 1 is still closed and shows its time; it is the one to open.
        Assert.Equal("12:00", Play.Label(packets + "1/Units/top_NotOpen/time"));
        Assert.NotNull(GameObject.Find(packets + "2/Units/top_Gained"));    // already taken

        Play.Click(packets + "1/Units");
        Assert.Equal("8888", FirstAward());
        // 100000 + 8888 = 108888, shown rounded to one decimal as "10.9万".
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.9万");
        // Opening the packet closes the view.
        Assert.Null(GameObject.Find("UI Root/LuckyPacket(Clone)"));
    }

    // Online gift boxes: after a minute online the hall's box offers box 1 (1000 gold); a non-VIP player takes
    // it single (the double is a purchase)
    [Fact]
    public void Welfare_OnlineBox_AfterAMinuteOnline()
    {
        Play.StartToHall();
        // The loop caps the wait at 60 × 30 = 1800 frames and stops as soon as the box reads
        // GainAward. If the cap is hit, the assert below fails.
        for (int i = 0; i < 60 * 30 && Play.Label(Hall + "Btn_OnlineBox/time") != "GainAward"; i++)
            Engine.RunFrame();
        Assert.Equal("GainAward", Play.Label(Hall + "Btn_OnlineBox/time"));

        Play.Click(Hall + "Btn_OnlineBox");
        string boxes = "UI Root/OnlineAward(Clone)/FucntionView/Grid/";
        Assert.Equal("TEXT_ONLINE_03", Play.Label(boxes + "0/TimeLab"));    // box 0 taken before
        Assert.Equal("TEXT_ONLINE_02", Play.Label(boxes + "1/TimeLab"));    // box 1 may be taken
        // GetButton brings the single-or-double choice. NormalButton takes the single award and so
        // stays off the purchase path.
        Play.Click("UI Root/OnlineAward(Clone)/GetButton");
        Play.Click("UI Root/OnlineDoubleAward(Clone)/Container/NormalButton");
        Assert.Equal("1000", FirstAward());
        // 100000 + 1000 = 101000, shown as "10.1万".
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.1万");
    }

    // Level-up award: the hall's level gift shows what level 6 brings
    [Fact]
    public void Welfare_LevelAward_ShowsTheNextLevelsGifts()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_LevelAward");
        Assert.Equal("6000", Play.Label("UI Root/UILevelAward(Clone)/Grid/Item(Clone)/Num"));
    }

    // Next-day gift: the day after, the hall's gift button offers it; a non-VIP player takes it single
    [Fact]
    public void Welfare_NextDayGift_TakenTheDayAfter()
    {
        // The tomorrow-gift query is answered so the gift shows and can be taken; its award holds
        // 5000 of item 1001.
        Play.StartToHall("{\"routes\": {\"gameFrame.frameHandler.getTomorrowGiftInfo\": {\"body\": " +
            "{\"result\": 0, \"isShow\": true, \"status\": 1, \"award\": {\"1001\": 5000, \"8201\": 2}}}}}");
        Play.Click(Hall + "Btn_Tomorrow");
        string gift = "UI Root/UITomorrow(Clone)/";
        Play.RunUntil(() => GameObject.Find("UI Root/UITomorrow(Clone)") != null);
        Assert.Equal("TEXT_UITOMMROW_07", Play.Label(gift + "Description"));
        Play.Click(gift + "SingleButton");
        Assert.Equal("5000", FirstAward());
        // 100000 + 5000 = 105000, shown as "10.5万".
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.5万");
        Assert.Null(GameObject.Find("UI Root/UITomorrow(Clone)"));
    }

    // Novice award: a new player (level 1, no experience) is shown what he starts with, and its quick start
    // sits him down in a fishing room
    [Fact]
    public void Welfare_NoviceAward_QuickStartsANewPlayer()
    {
        // Level 1 with no experience brings the novice award at entry instead of the sign-in.
        Play.StartToHall(PlayerWith("{\"level\": 1, \"exp\": 0}"));
        string award = "UI Root/UINoviceAward(Clone)/";
        Play.RunUntil(() => GameObject.Find("UI Root/UINoviceAward(Clone)") != null);
        // The grid fills after the view appears, so wait for the gold card's 100000.
        Play.RunUntil(() => Play.Label(award + "Grid/1001/baseTf1") == "100000");
        Assert.Null(GameObject.Find("UI Root/DailySignTask(Clone)"));
        Play.Click(award + "QuickStart");
        // Quick start seats the player at Player_0 with the same 100000.
        Play.RunUntil(() => Play.Label("UI Root/RegularRoom(Clone)/Players/Player_0/PlayerInfo/money") == "100000");
    }

    // In a fishing room the lottery bar offers the level the bonus points reach (600: 白银, 500); the six cards
    // are dealt, turned and shuffled, the one picked shows its award (10000 gold) and the points are spent
    [Fact]
    public void Lottery_InTheRoom_PickACardForItsAward()
    {
        // 600 bonus points reach the 白银 level, whose cost is 500.
        Play.StartToHall(PlayerWith("{\"entityScore\": 600}"));
        Play.Click(Hall + "Btn_QuickStart");
        string bar = "UI Root/RegularRoom(Clone)/LotteryBar/";
        Play.RunUntil(() => GameObject.Find(bar + "Label") != null);
        Assert.Equal("白银抽奖", Play.Label(bar + "Button/InFormation/Label"));
        Play.Click(bar + "Label");                                                  // the bar slides out
        Play.Click(bar + "Button");

        string lottery = "UI Root/UILottery(Clone)/";
        // 600 of 500 shows green: there are enough points.
        Assert.Equal("[00FF00]600/500[-]", Play.Label(lottery + "Frame/SliderLabel/Label"));
        Play.Click(lottery + "Frame/Button");
        Play.RunUntil(() => GameObject.Find(lottery + "Lottery/Button") != null);   // dealt face up
        Play.Click(lottery + "Lottery/Button");
        Play.RunUntil(() => GameObject.Find(lottery + "Lottery/Close") != null);    // turned and shuffled
        Play.Click(lottery + "Lottery/Table/LotteryCard(Clone)");
        Assert.Equal("10000", FirstAward());
        // 600 − 500 = 100 points left, now red because that is below 500.
        Play.RunUntil(() => Play.Label(lottery + "Frame/SliderLabel/Label") == "[FF0000]100[-]/500");
    }

    // A pearl oyster caught in a fishing room (onLuckPearlOyster) offers its 2000 gold at stake: gambled, a guess
    // "big" opens the oyster with 5 pearls (a win: the server's onLuckPearlOysterState)
    [Fact]
    public void PearlDraw_InTheRoom_GambleTheOystersGold()
    {
        // OysterCaught pushes onLuckPearlOyster right after the scene finishes loading, so the
        // stake view comes up on sitting down.
        Play.StartToHall(OysterCaught);
        Play.Click(Hall + "Btn_QuickStart");
        string stake = "UI Root/UIPearlIncreaseChips(Clone)/";
        Play.RunUntil(() => Play.Label(stake + "GoldStake/Gold") == "2000");
        // The doubled stake: 2 × 2000 = 4000.
        Assert.Equal("4000", Play.Label(stake + "GoldStake/Double"));

        Play.Click(stake + "Gamble");
        string draw = "UI Root/UIPearlLuckDraw(Clone)/";
        // Gambling starts turn 1 of 3 with the doubled 4000 as the gain.
        Play.RunUntil(() => Play.Label(draw + "Turn") == "1/3");
        Assert.Equal("4000", Play.Label(draw + "Gain/Count1"));
        Play.RunUntil(() => Play.Label(draw + "Ticker/0/Name") == "Lucky");               // the lucky players (action 4)
        Assert.Equal("x8000", Play.Label(draw + "Ticker/0/Award2"));
        Play.Click(draw + "GuessBig");
        // The opened oyster shows 5 pearls: pearl 6 is gone and pearl 5 stays.
        Play.RunUntil(() => GameObject.Find(draw + "Oyster/Pearls/6") == null);
        Assert.NotNull(GameObject.Find(draw + "Oyster/Pearls/5"));
    }

    // Taking the oyster's gold instead brings the award the server sends (onGetAwards)
    [Fact]
    public void PearlDraw_TakeTheOystersGold()
    {
        Play.StartToHall(OysterCaught);
        Play.Click(Hall + "Btn_QuickStart");
        Play.RunUntil(() => GameObject.Find("UI Root/UIPearlIncreaseChips(Clone)/Back") != null);
        // Back takes the 2000 instead of gambling it.
        Play.Click("UI Root/UIPearlIncreaseChips(Clone)/Back");
        Assert.Equal("2000", FirstAward());
    }

    // As if a pearl oyster were caught as soon as the player sits down: 2000 gold, a small gun (a gold stake, no prop)
    const string OysterCaught = "{\"routes\": {\"gameFrame.playerHandler.loadSceneDone\": {\"body\": {\"result\": 0}, \"pushes\": " +
        "[{\"route\": \"onLuckPearlOyster\", \"body\": {\"gold\": 2000, \"gunValue\": 100, \"stakeItemId\": 1001, \"stakeIdList\": []}}]}}}";

    // The newcomer red packet: mission 1 done, its cash packet opens; withdrawing asks first for a phone number,
    // then shows the WeChat account to withdraw through
    [Fact]
    public void RedPacketForNew_OpenTheCashPacket_BindAPhoneToWithdraw()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_RedPacket");
        string view = "UI Root/UIRedPacketForNewbee(Clone)/";
        Play.RunUntil(() => Play.Label(view + "Packets/1/Title") == "在线10分钟");
        Assert.NotNull(GameObject.Find(view + "Packets/1/Complete"));
        Assert.Equal("1/2", Play.Label(view + "Packets/3/Progress"));     // days logged in

        Play.Click(view + "Content/OpenButton");
        // The cash packet's result comes only as a NormalPop.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "获得1.5元红包");

        Play.Click(view + "WithDraw");
        string phone = "UI Root/UIWithDrawPhoneNumber(Clone)/";
        Play.RunUntil(() => GameObject.Find(phone + "Affirm") != null);
        Engine.RunFrame();                                                 // its buttons are wired in Start
        // The number goes into both fields before Affirm.
        Play.Type(phone + "Phone", "13800138000");
        Play.Type(phone + "PhoneAgain", "13800138000");
        Play.Click(phone + "Affirm");
        Play.RunUntil(() => Play.Label("UI Root/UIWithDrawDesc(Clone)/WeChat") == "bydr_kefu");
        Assert.Null(GameObject.Find("UI Root/UIWithDrawPhoneNumber(Clone)"));
    }

    // Invite: the invited friends who count, and the packet they earned
    [Fact]
    public void RedPacketForNew_InvitedFriendsEarnAPacket()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_RedPacket");
        Play.RunUntil(() => GameObject.Find("UI Root/UIRedPacketForNewbee(Clone)/MorePacket") != null);
        Play.Click("UI Root/UIRedPacketForNewbee(Clone)/MorePacket");
        string invite = "UI Root/UIInvite(Clone)/";
        // The label is the text key followed by "1/3": one invited friend of three counts.
        Play.RunUntil(() => Play.Label(invite + "Num") == "TEXT_REDPOCKETFORNEW_INVITENUM1/3");
        Assert.Equal("TEXT_REDPOCKETFORNEW_INVITEGET", Play.Label(invite + "Get/Label"));
        Play.Click(invite + "Get");
        Play.RunUntil(() => Play.Label(invite + "Get/Label") == "TEXT_PACKET_01");   // taken
    }

    // The stand-in's player with other values in his player info (newEntry answered with them)
    static string PlayerWith(string fields)
    {
        // data.json may hold comments and trailing commas, so both are allowed when parsing.
        var options = new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip, AllowTrailingCommas = true };
        // Only the newEntry route is taken from the file; the returned object carries no other
        // route.
        JsonNode entry = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), null, options)["routes"]["connector.entryHandler.newEntry"];
        foreach (var field in JsonNode.Parse(fields).AsObject())
            entry["body"]["playerInfo"][field.Key] = field.Value.DeepClone();
        // For the same reason entry is cloned, since it still belongs to the file's document.
        return new JsonObject { ["routes"] = new JsonObject { ["connector.entryHandler.newEntry"] = entry.DeepClone() } }.ToJsonString();
    }

    // The award pop (GetItemAni) brings its items in one by one: the count shown on the first
    static string FirstAward()
    {
        // items is assigned inside the wait's condition, so the node from the last check is reused
        // after it.
        Transform items = null;
        // The pop exists before its items arrive, so wait for both. The && skips transform.Find
        // while the pop is missing.
        Play.RunUntil(() => GameObject.Find("UI Root/GetItemAni(Clone)") != null
            && (items = GameObject.Find("UI Root/GetItemAni(Clone)").transform.Find("Award/Items")).childCount > 0);
        return items.GetChild(0).Find("baseTf1").GetComponent<UILabel>().text;
    }
}
