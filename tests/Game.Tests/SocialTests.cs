/*
 * Drives the game through its UI from a fresh start into the hall and checks the social and
 * progress screens: missions, achievements, rankings, the tycoon board, guilds, friend
 * recruitment, invites, sharing, world, room and service chat, the puzzle and GM messages. Each
 * test presses buttons by their scene path through Play, waits for the screen to change, then
 * reads labels, visibility or input values. Some tests pass a JSON route table to StartToHall to
 * set a server reply or queue pushes; the rest use the default replies.
 */
using UnityEngine;
using Xunit;

// Social and progress: each job from the start, through the hall button a person presses.
public class SocialTests
{
    /// <summary>
    /// Any non-null result from Play.Find counts as shown, so every presence check and every
    /// absence check in this class depends on how Play.Find resolves a path.
    /// </summary>
    static bool Shown(string path)
    {
        return Play.Find(path) != null;
    }

    // 任务: 任务按钮打开任务界面, 领取已完成的每日任务后按钮变为已领取, 弹出奖励
    [Fact]
    public void Missions_ClaimAFinishedDailyMission()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Mission");
        // Row names seem to carry the mission's status before the id: the finished daily mission
        // is 2_20002 here and turns into 3_20002 once claimed.
        string grid = "UI Root/Mission(Clone)/Typepanels/2/List/Grid/";
        Play.RunUntil(() => Shown(grid + "2_20002"));
        Assert.Equal("10/10", Play.Label(grid + "2_20002/progress"));
        Assert.Equal("0%", Play.Label(grid + "1_20001/progress"));

        // Claiming changes the row's name, so the test waits on the new path 3_20002 rather than
        // on the old row.
        Play.Click(grid + "2_20002/OnClick");
        Play.RunUntil(() => Shown(grid + "3_20002/OnClick/GAINED"));
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)"));
    }

    // 任务推送: 任务表里有、玩家的任务列表里没有的任务变了状态, 推送照样处理完, 不出错
    [Fact]
    public void Missions_APushForAMissionNotInTheListIsHandled()
    {
        // Console.Error is redirected so an exception logged while the push is handled can be
        // found in the text, even if it never reaches the test thread.
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter was = System.Console.Error;
        System.Console.SetError(errors);
        try
        {
            // The mission list reply holds only 20002, while the queued onMission push names
            // 20001, a mission the player's list does not have.
            Play.StartToHall(@"{""routes"": {""gameFrame.missionHandler.getAllMissions"": {""body"": {""20002"": {""status"": 2, ""progress"": 10}},
                ""pushes"": [{""route"": ""onMission"", ""body"": {""id"": 20001, ""status"": 1, ""progress"": 3}}]}}}");
            // A fixed number of frames gives the push time to arrive and be handled; the test then
            // looks at what was logged, not at any screen.
            for (int i = 0; i < 30; i++) Engine.RunFrame();
        }
        finally { System.Console.SetError(was); }
        Assert.DoesNotContain("KeyNotFoundException", errors.ToString());
    }

    // 成就: 玩家信息的成就按钮打开成就界面 (同组只显示已得的最高级), 装备一个成就
    [Fact]
    public void Achievements_ShowTheHighestOfAGroup_AndEquipOne()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/PlayerInfo/AchieveBtn");
        Play.RunUntil(() => Shown("UI Root/AchieveView(Clone)"));
        // Achievement 1001 has no row at all, while 1002 does, so only one entry of the group is
        // built.
        Assert.False(Shown("UI Root/AchieveView(Clone)/ScrollView/1001"));
        // Before equipping, 1002 carries no equip tag; the tag shows up only after the server
        // answers the equip request.
        Assert.False(Shown("UI Root/AchieveView(Clone)/ScrollView/1002/equipTag"));

        Play.Click("UI Root/AchieveView(Clone)/ScrollView/1002");
        // Clicking a row opens its detail pop at once, with no wait, and the unlock text comes
        // from that achievement's table entry.
        Assert.Equal("累计捕获10000条鱼", Play.Label("UI Root/AchieveView(Clone)/Pops/achieveDetail/ScrollView1/unlockDes"));
        Play.Click("UI Root/AchieveView(Clone)/Pops/achieveDetail/equipBtn");
        Play.RunUntil(() => Shown("UI Root/AchieveView(Clone)/ScrollView/1002/equipTag"));
        // Equipping also closes the detail pop.
        Assert.False(Shown("UI Root/AchieveView(Clone)/Pops/achieveDetail"));
    }

    // 排行榜: 捕鱼精英榜带彩金, 第一名分彩金池的 30% (rankAwardPool awardRate 1-1)
    [Fact]
    public void Rankings_TheFirstOfTheBonusBoardGetsItsShareOfThePool()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Rank");
        // The wait is keyed on the first place name, because the award and pool labels are filled
        // from the same reply.
        Play.RunUntil(() => Play.Label("UI Root/Ranking(Clone)/CaiJin/Top1/Name") == "渔王");
        // Worked number: a pool of 1,000,000 times the first place's 30% rate is 300,000, which
        // the label writes as 30.0万.
        Assert.Equal("30.0万", Play.Label("UI Root/Ranking(Clone)/CaiJin/Top1/CaiJinAward"));
        Assert.Equal("1", Play.Label("UI Root/Ranking(Clone)/CaiJin/Pool/7/Number"));      // 1000000 的第 7 位
        // This is a separate reward for last week's winner; the test checks only how it is
        // written, not how it is worked out.
        Assert.Equal("24.0万", Play.Label("UI Root/Ranking(Clone)/CaiJin/LastWeekFirst/Award"));
    }

    // 大佬榜: 膜拜一位大佬, 次数减一, 他的膜拜按钮消失; 膜拜记录里有他
    [Fact]
    public void TycoonBoard_WorshipATycoon_UsesATurnAndShowsInTheRecord()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_GreatRank");
        // 3/3 means all three worship turns are left, and seeing it shows that the board's reply
        // has been applied.
        Play.RunUntil(() => Play.Label("UI Root/UIGreatRank(Clone)/WorshipTimes") == "3/3");
        Assert.Equal("渔王", Play.Label("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/Name"));

        Play.Click("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/WorshipBtn");
        Play.RunUntil(() => Play.Label("UI Root/UIGreatRank(Clone)/WorshipTimes") == "2/3");
        // Once the first tycoon has been worshipped his button is hidden, while row 2 keeps its
        // own, so the button is tracked per tycoon.
        Assert.False(Shown("UI Root/UIGreatRank(Clone)/ScrollView/Grid/1/WorshipBtn"));
        Assert.True(Shown("UI Root/UIGreatRank(Clone)/ScrollView/Grid/2/WorshipBtn"));

        Play.Click("UI Root/UIGreatRank(Clone)/WorshipRecordBtn");
        Play.RunUntil(() => Shown("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0"));
        Assert.Equal("渔王", Play.Label("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0/Name"));
        Assert.Equal("x888", Play.Label("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0/Award/Num"));
        // Only the shape of the record time is checked: year.month with a fixed year and month,
        // then two-digit day, hour and minute.
        Assert.Matches(@"^2025\.12\.\d\d \d\d:\d\d$", Play.Label("UI Root/UIWorshipRecord(Clone)/ScrollView/Grid/0/Time"));   // its time, in the table's pattern
    }

    // 公会: 不在公会时进入公会入口, 申请加入推荐的公会; 创建公会 (名字太短不行) 后进入公会大厅, 看成员, 领取公会任务奖励,
    // 会长在公会设置里改宣言 (hUpdateGuild)
    [Fact]
    public void Guild_ApplyOrCreate_SeeTheMembers_ClaimATaskAward_AndChangeTheSettings()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Guild");
        // The entry screen is checked only after the first recommended guild row exists, since the
        // guild info panel is filled from that list.
        Play.RunUntil(() => Shown("UI Root/UIGuildEntry(Clone)/ApplyPage/ScrollView/Grid/0"));
        Assert.Equal("深海联盟", Play.Label("UI Root/UIGuildEntry(Clone)/ApplyPage/GuildInfo/Name"));

        Play.Click("UI Root/UIGuildEntry(Clone)/ApplyPage/ApplyBtn");       // 申请加入推荐的公会
        // An applied request shows the shared success pop by its text key.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "POPS_GUILD_OPERATE_SUCCESS");

        Play.Click("UI Root/UIGuildEntry(Clone)/Tabs/Create");
        // The input's value is set directly, skipping any typing events; the length check still
        // runs when Confirm is pressed.
        Play.Find("UI Root/UIGuildEntry(Clone)/CreatePage/Name").GetComponent<UIInput>().value = "深";
        Play.Click("UI Root/UIGuildEntry(Clone)/CreatePage/Confirm");
        // No wait is needed: a one-character name is refused on the client as soon as Confirm is
        // clicked, before any request.
        Assert.Equal("POPS_GUILD_CREATE_02", Play.Label("UI Root/NormalPop(Clone)/label"));   // 名字太短
        Play.Find("UI Root/UIGuildEntry(Clone)/CreatePage/Name").GetComponent<UIInput>().value = "深海渔夫";
        Play.Click("UI Root/UIGuildEntry(Clone)/CreatePage/Confirm");
        // A valid name first brings up a two-button confirm; only Ensure sends the create request.
        Play.RunUntil(() => Shown("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure"));
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        // Once it is created, the hall replaces the entry screen, so the entry view must be gone.
        Play.RunUntil(() => Shown("UI Root/UIGuildHall(Clone)"));
        Assert.False(Shown("UI Root/UIGuildEntry(Clone)"));
        Assert.Equal("深海渔夫", Play.Label("UI Root/UIGuildHall(Clone)/GuildInfo/Name"));

        Play.Click("UI Root/UIGuildHall(Clone)/Btns/Members");
        // The member list is checked for two ids, one of them 10001; the test waits on 20002 and
        // then expects 10001 as well.
        Play.RunUntil(() => Shown("UI Root/UIGuildMembers(Clone)/ScrollView/Grid/20002"));
        Assert.True(Shown("UI Root/UIGuildMembers(Clone)/ScrollView/Grid/10001"));

        Play.Click("UI Root/UIGuildHall(Clone)/Btns/Mission");
        string task = "UI Root/UIGuildMission(Clone)/ScrollView/Grid/101/";
        // Status2 and Status3 are separate children of the task row; the claim click moves the row
        // from the first to the second, and then the award animation plays.
        Play.RunUntil(() => Shown(task + "Status2"));          // 完成未领奖
        Play.Click(task + "Btn");
        Play.RunUntil(() => Shown(task + "Status3"));          // 已领奖
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)"));

        Play.Click("UI Root/UIGuildHall(Clone)/Btns/Setting");
        // Play.Type is used here instead of setting UIInput.value, so the text reaches the
        // settings input the way typing would.
        Play.Type("UI Root/UIGuildSetting(Clone)/Declaration", "一起发财");
        Play.Click("UI Root/UIGuildSetting(Clone)/Confirm");
        // The declaration label in the hall updates from the server's reply, and the success pop
        // is shown with it.
        Play.RunUntil(() => Play.Label("UI Root/UIGuildHall(Clone)/GuildInfo/Declaration") == "一起发财");
        Assert.Equal("POPS_GUILD_OPERATE_SUCCESS", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // 好友招募: 招募界面显示好友和亲密度, 招募店用亲密度换金币礼包; 亲密度不够的钻石礼包不卖; 兑换记录
    [Fact]
    public void FriendRecruitment_BuyGoodsWithIntimacy_AndTooDearIsRefused_AndTheRecordShows()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_FriendRecruitment");
        // Closing reads 120 and Num reads 3 once the recruitment reply has been applied.
        Play.RunUntil(() => Play.Label("UI Root/UIFriendRecruitment(Clone)/Friend/Closing") == "120");
        Assert.Equal("3", Play.Label("UI Root/UIFriendRecruitment(Clone)/Friend/Num"));

        Play.Click("UI Root/UIFriendRecruitment(Clone)/StoreBtn");
        string store = "UI Root/UIRecruitmentStore(Clone)/";
        Play.RunUntil(() => Shown(store + "ScrollView/Grid/2"));
        Assert.Equal("500", Play.Label(store + "Total"));            // 玩家的亲密度
        // The player has 500 intimacy and this pack needs 1000, so the refusal shows at once, with
        // no confirm and no request.
        Play.Click(store + "ScrollView/Grid/2/BuyBtn");               // 要 1000
        Assert.Equal("亲密度不足", Play.Label("UI Root/NormalPop(Clone)/label"));

        // This pack needs 100, within the 500 the player has, so it goes through the confirm and
        // pays out an item card.
        Play.Click(store + "ScrollView/Grid/1/BuyBtn");               // 要 100
        Play.RunUntil(() => Shown("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure"));
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)"));

        Play.Click(store + "RecordBtn");
        string record = store + "RecordView/ScrollView/Grid/RecordItem(Clone)/";
        // The record view fills from its own reply, so the test waits on the name and then checks
        // the time and the 100 spent.
        Play.RunUntil(() => Play.Label(record + "Name") == "5000金币");
        Assert.Equal("2025-12-10 20:30", Play.Label(record + "Time"));
        Assert.Equal("100", Play.Label(record + "Num"));
    }

    // 邀请好友: 邀请码和已邀请人数, 领取邀请满 1 人的宝箱; 填写邀请人的邀请码领取感谢奖励, 只能领一次
    [Fact]
    public void InviteFriends_ClaimABox_AndThankTheInviterOnce()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Share");
        string view = "UI Root/InviteFriends(Clone)/";
        Play.RunUntil(() => Play.Label(view + "Label1/InviteCode") == "K7Q2M9");
        // 2/16 reads as two friends invited out of sixteen.
        Assert.Equal("2/16", Play.Label(view + "Label1/InviteFriendNum"));
        Assert.True(Shown(view + "Scroll View/UIGrid/0/Light"));     // 邀请 1 人的宝箱可以领
        Assert.False(Shown(view + "Scroll View/UIGrid/1/Light"));

        Play.Click(view + "Scroll View/UIGrid/0");
        // Claiming the box turns its light off, and an item award is shown for it.
        Play.RunUntil(() => !Shown(view + "Scroll View/UIGrid/0/Light"));
        Assert.True(Shown("UI Root/GetItemAni(Clone)"));

        // The inviter's code is set straight on the input before the thank button in the pop is
        // pressed.
        Play.Find(view + "Pops/ThanktoView/InputCode").GetComponent<UIInput>().value = "A1B2C3";
        Play.Click(view + "Pops/ThanktoView/Btn/ThanktoInviterBtn");
        Play.RunUntil(() => !Shown(view + "Pops/ThanktoView"));
        Play.Click(view + "Btn/ThanktoInviterBtn");
        // After one thank, pressing the main thank button again is refused with the no-times-left
        // tip, with no wait.
        Assert.Equal("Tip_No_Thankto_times", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // 分享: 分享卡片分享到微信, ShareSDK 替身答没有分享: 不向服务器报分享, 没有奖励
    [Fact]
    public void Share_ToWeChat_EndsNotShared()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Share");
        Play.RunUntil(() => Shown("UI Root/InviteFriends(Clone)/Btn/ShareBtn"));
        Play.Click("UI Root/InviteFriends(Clone)/Btn/ShareBtn");
        string card = "UI Root/ShareView(Clone)/Scroll View/Grid/m_sharePrefabs(Clone)/";
        Play.RunUntil(() => Play.Label(card + "TitleLab") == "TEXT_SHARE_WECHAT");
        Play.Click(card + "Sure");
        // A fixed number of frames passes before the absence checks; checking at once would pass
        // even if a success pop or award was on its way.
        for (int i = 0; i < 30; i++)
            Engine.RunFrame();
        Assert.False(Shown("UI Root/NormalPop(Clone)"));             // 没有 "ShareSucess"
        Assert.False(Shown("UI Root/GetItemAni(Clone)"));
    }

    // 分享: 微信卡片的进度从 0 开始 (0/次数)
    [Fact]
    public void Share_TheWeChatCardStartsAtNoShares()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Share");
        // ShareBtn is clicked right after the share view is asked for, without the wait the
        // previous test makes for it.
        Play.Click("UI Root/InviteFriends(Clone)/Btn/ShareBtn");
        string card = "UI Root/ShareView(Clone)/Scroll View/Grid/m_sharePrefabs(Clone)/";
        Play.RunUntil(() => Play.Label(card + "TitleLab") == "TEXT_SHARE_WECHAT");
        // The button label puts the shares done before the limit: no shares yet out of one
        // allowed.
        Assert.Equal("分享0/1", Play.Label(card + "Sure/Label"));
    }

    // 世界聊天: 发言用掉一个喇叭 (3101), 服务器收下后进入冷却, 冷却中不能再发; 空话不发
    [Fact]
    public void WorldChat_SpeakWithAHorn_ThenWaitForTheCooldown()
    {
        Play.StartToHall();
        string chat = "UI Root/UIWorldChat(Clone)/";
        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        // A shown horn count and a hidden Buy button mean the player starts in the hall holding at
        // least one horn.
        Assert.True(Shown(chat + "Num"));                             // 有喇叭
        Assert.False(Shown(chat + "Buy"));
        Play.Click(chat + "Commit");
        // Committing with an empty input is refused with an item error pop, on the same click.
        Assert.Equal("TEXT_ITEM_ERROR_09", Play.Label("UI Root/NormalPop(Clone)/label"));

        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        Play.Find(chat + "Input").GetComponent<UIInput>().value = "大家好";
        Play.Click(chat + "Commit");
        // A sent message closes the chat view right away, before the server answers.
        Assert.False(Shown("UI Root/UIWorldChat(Clone)"));

        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        // The cooldown sprite fills only after the server has accepted the message, so a fill
        // above zero shows the send went through.
        Play.RunUntil(() => Play.Find(chat + "Commit/CD").GetComponent<UISprite>().fillAmount > 0f);   // 服务器收下后冷却
        Play.Find(chat + "Input").GetComponent<UIInput>().value = "再说一句";
        Play.Click(chat + "Commit");
        // A send while the cooldown runs is refused with a second item error key, with no request
        // made.
        Assert.Equal("TEXT_ITEM_ERROR_10", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // 世界聊天: 带花括号的话也能发出, 用掉喇叭后冷却
    [Fact]
    public void WorldChat_ABraceInTheText_IsSent()
    {
        Play.StartToHall();
        string chat = "UI Root/UIWorldChat(Clone)/";
        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        // The text holds curly braces, so it checks that such text is sent like any other and is
        // not mangled or refused when the message is built.
        Play.Type(chat + "Input", "a{b}");
        Play.Click(chat + "Commit");
        Assert.False(Shown("UI Root/UIWorldChat(Clone)"), "the chat view stays open: nothing sent");
        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        // As in the plain send, a cooldown fill above zero shows the server accepted it.
        Play.RunUntil(() => Play.Find(chat + "Commit/CD").GetComponent<UISprite>().fillAmount > 0f);
    }

    // 世界聊天没有喇叭: 发言时用 10 钻石买一个 (商城 30037) 并用掉, 进入冷却
    [Fact]
    public void WorldChat_WithNoHorn_BuysOne()
    {
        // A hall push sets item 3101 to zero in the bag, and the test waits until the bag reads
        // zero before it opens chat.
        Play.StartToHall(Play.PushesInTheHall("[{\"route\": \"onModifyBag\", \"body\": {\"3101\": 0}}]"));
        Play.RunUntil(() => Singleton<Bag>.Instance().GetItemNum(3101) == 0);
        string chat = "UI Root/UIWorldChat(Clone)/";
        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        // With no horn, the Buy button is shown where the horn count would be.
        Assert.True(Shown(chat + "Buy"));
        Play.Type(chat + "Input", "大家好");
        Play.Click(chat + "Commit");
        // Worked number: a horn costs 10 diamonds, so a diamond label of 490 means 10 were taken
        // from a 500 balance.
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Diamond/Label") == "490");

        Play.Click("UI Root/MainViewV1(Clone)/Btn_WorldChat");
        Play.RunUntil(() => Play.Find(chat + "Commit/CD").GetComponent<UISprite>().fillAmount > 0f);   // 用掉后冷却
    }

    // 房间里的聊天: 点自己的炮台 → 聊天 → 表情, 自己座位旁的气泡里放这个表情; 再发一句快捷语, 气泡里是这句话
    [Fact]
    public void RoomChat_AnEmojiAndAQuickPhraseShowBySelfSeat()
    {
        Play.StartToHall();
        // Button 1003 on the main view opens the regular room list; the wait is for room 1001's
        // name to be filled in.
        Play.Click("UI Root/MainViewV1(Clone)/1003");
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label("UI Root/RegularRoomList(Clone)/Tween/Rooms/1001/RoomInfo/RoomName")));
        Play.Click("UI Root/RegularRoomList(Clone)/Tween/Rooms/1001");
        // Player_0 is the player's own seat, and the gun object appears once the room is set up.
        string gun = "UI Root/RegularRoom(Clone)/Players/Player_0/Cannon/Gun_6001(Clone)";
        Play.RunUntil(() => Shown(gun));
        string bubble = "UI Root/UIActionPop(Clone)/ChatBox(Clone)/";

        Play.Click(gun);
        Play.Click("UI Root/UIRagePaoTaiSelect(Clone)/Chat");
        Play.Click("UI Root/UIChat(Clone)/Main/Emoji/Grid/emoji_2");
        // The emoji goes into the chat bubble by the player's seat, and the sprite name must match
        // the emoji that was picked.
        Play.RunUntil(() => Shown(bubble + "AniEmoji"));
        Assert.Equal("emoji_2", Play.Find(bubble + "AniEmoji").GetComponent<UISprite>().spriteName);
        // The chat view closes on its own after the emoji is sent.
        Play.RunUntil(() => !Shown("UI Root/UIChat(Clone)"));

        Play.Click(gun);
        Play.Click("UI Root/UIRagePaoTaiSelect(Clone)/Chat");
        Play.Click("UI Root/UIChat(Clone)/Tabs/Quick");
        Play.Click("UI Root/UIChat(Clone)/Main/Quick/ScrollView/Grid/2/Box");
        // Quick phrase 2 puts its text into the same bubble.
        Play.RunUntil(() => Play.Label(bubble + "Message") == "好厉害");
        // A text message replaces the emoji, so the emoji child is hidden again.
        Assert.False(Shown(bubble + "AniEmoji"));
    }

    // 客服: 客服对话里有客服的问候, 玩家写的话发出后出现在对话里; 一分钟内不能再发
    [Fact]
    public void CustomerService_WriteToTheService()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Service");
        string view = "UI Root/UIUserFeedback(Clone)/";
        // Row 0 of the conversation holds the service's greeting, which must be there before the
        // player writes.
        Play.RunUntil(() => Play.Label(view + "ScrollView/Grid/0/Msg") == "您好，有什么可以帮您？");

        Play.Find(view + "Input").GetComponent<UIInput>().value = "充值没到账";
        Play.Click(view + "Commit");
        Play.RunUntil(() => Play.Label(view + "ScrollView/Grid/1/Msg") == "充值没到账");
        // A sent message shows up as row 1 and the input is emptied.
        Assert.Equal("", Play.Find(view + "Input").GetComponent<UIInput>().value);

        Play.Find(view + "Input").GetComponent<UIInput>().value = "还在吗";
        Play.Click(view + "Commit");
        // A second message right after the first is refused by the client with the time-limit pop,
        // with no request.
        Assert.Equal("TEXT_CHAT_TIME_LIMIT", Play.Label("UI Root/NormalPop(Clone)/label"));
    }

    // 拼图交换记录: 自己发起的那笔交换, 交换的另一方显示对方的昵称
    [Fact]
    public void PuzzleExchangeRecord_ATradeThePlayerPutUpNamesTheOtherParty()
    {
        // The one deal was put up by 10001 with 10002 as the customer, and the players map gives
        // each id its nickname.
        Play.StartToHall(@"{""routes"": {""guild.guildHandler.hFetchPlayerDeal"": {""body"": {""result"": 0, ""deals"": [{""id"": 1, ""uid"": 10001,
            ""date"": ""2026-12-01 10:00:00"", ""consume"": {""4101"": 1}, ""income"": {""4102"": 1}, ""customer"": 10002}],
            ""players"": {""10001"": {""nickName"": ""Guest10001""}, ""10002"": {""nickName"": ""Amy""}}}}}}");
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Puzzle");
        Play.Click("UI Root/UIPuzzle(Clone)/ChangeRecord");
        string record = "UI Root/UIPuzzleExchange(Clone)/baseTf2/1/";
        // The test waits for 我 in the record's own-side field, which shows the player is 10001,
        // and then expects the other field to hold 10002's nickname.
        Play.RunUntil(() => Play.Label(record + "baseTf2") == "我");
        Assert.Equal("Amy", Play.Label(record + "baseTf0"));
    }

    // 拼图: 八块已放好, 放入第九块后可以领奖, 领奖后弹出奖励; 先签到 (整个背包的推送, 碎片还在)
    [Fact]
    public void Puzzle_PutTheLastPiece_AndTakeTheAward()
    {
        Play.StartToHall();
        // Signing in sends a push for the whole bag; waiting for the new money total makes sure
        // that push has landed before the puzzle is opened, and the pieces must still be there
        // after it.
        Play.Click("UI Root/DailySignTask(Clone)/SignBtn");
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.2万");
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Puzzle");
        string view = "UI Root/UIPuzzle(Clone)/";
        // Label 1 on slot 9 is the count of the ninth piece held; slots 1 to 8 are already placed.
        Play.RunUntil(() => Play.Label(view + "Select/grid/9/Label") == "1");
        Assert.True(Shown(view + "Select/grid/8/alreadyGet"));
        Assert.False(Shown(view + "Select/grid/9/alreadyGet"));
        // The award button stays hidden while any slot is empty.
        Assert.False(Shown(view + "GetAwardBtn"));

        Play.Click(view + "Select/grid/9");
        // The slot is selected first and PutBtn then places it, so the click order matters.
        Play.Click(view + "PutBtn");
        Play.RunUntil(() => Shown(view + "Select/grid/9/alreadyGet"));
        // Placing the ninth piece brings up the award button.
        Assert.True(Shown(view + "GetAwardBtn"));

        Play.Click(view + "GetAwardBtn");
        Play.RunUntil(() => Shown("UI Root/GetItemAni(Clone)"));
    }

    // GM 消息: 进入大厅时的补偿消息 (签到等弹窗之后), 倒数 3 秒后领取, 之后大厅出现 GM 按钮, 再弹出自动消息
    [Fact]
    public void GmMessage_TakeTheCompensation_ThenTheAutoMessageShows()
    {
        Play.StartToHall();
        // The compensation message comes after the sign-in pop, so that pop is closed first.
        Play.RunUntil(() => Shown("UI Root/DailySignTask(Clone)"));
        Play.Click("UI Root/DailySignTask(Clone)/CloseBtn");
        // The new-player recharge pop is closed only if it shows, so the test works whether or not
        // it appears.
        if (Shown("UI Root/NewPlayAccRecharge(Clone)"))
            Play.Click("UI Root/NewPlayAccRecharge(Clone)/_btnClose");
        string boon = "UI Root/SkyFailBoon(Clone)/";
        Play.RunUntil(() => Play.Label(boon + "_lbTip") == "维护补偿已发放，请查收");
        // The compensation grid holds one item with an amount of 20000.
        Assert.Equal("20000", Play.Label(boon + "_grid/_item(Clone)/_lbNum"));
        // The claim button's text turns into Ensure only when the three-second countdown ends.
        Play.RunUntil(() => Play.Label(boon + "_btnGetTip") == "Ensure");

        Play.Click(boon + "_btnGet");
        // Taking the compensation closes its view and then brings the GM button onto the main
        // view.
        Play.RunUntil(() => Shown("UI Root/MainViewV1(Clone)/m_trGMButton"));
        Assert.False(Shown("UI Root/SkyFailBoon(Clone)"));
        // The automatic GM message pops up after the claim, with its own text.
        Play.RunUntil(() => Play.Label("UI Root/UIAutoGmMessage(Clone)/_lbTip") == "欢迎回来，送您一份礼物");
    }
}
