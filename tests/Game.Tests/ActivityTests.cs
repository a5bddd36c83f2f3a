using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The activity centre, from the hall's activity button (data: stubs/GameServer/data.json, "Activity centre").
public class ActivityTests
{
    const string Centre = "UI Root/UIActivePage(Clone)";
    const string Pages = Centre + "/m_tfContent/";
    const string AwardPop = "UI Root/GetItemAni(Clone)";

    // As shipped (ActiveMgr.OpenWebActive), the button opens the web activity page with the token the server gives
    [Fact]
    public void ActivityButton_OpensTheWebActivityPageWithTheServersToken()
    {
        Play.StartToHall();
        LuaSetsOpenWebActive(true);
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Activity");

        Play.RunUntil(() => GameObject.Find("webview") != null && GameObject.Find("webview").GetComponent<UniWebView>().url != null);
        Assert.Contains("/active?token=token-active&requestId=", GameObject.Find("webview").GetComponent<UniWebView>().url);
        Assert.Null(GameObject.Find(Centre));
    }

    // With the web page turned off (as the hot-fix Lua does), the button asks for the open activities: the centre lists
    // them, shows the first page, and its claim goes to the server and pops the award
    [Fact]
    public void ActivityCentre_ListsTheOpenActivities_AndTheRechargeGiftIsClaimed()
    {
        OpenActivityCentre();
        Assert.Equal("activity.activityHandler.getActivityIdAndName", Play.Command("lua RequestPro getOpenActivityList").Trim());   // its route, as Lua reads it
        Assert.Equal("CashLab (UnityEngine.Transform)", Play.Command("lua TweenRotation cachedTransform").Trim());   // a stand-in's (NGUI) type: the hall's voucher button's tween
        Assert.Equal("充值豪礼", Play.Label(Centre + "/m_gridTitleGrid/100401/Label"));
        Assert.Equal("重生", Play.Label(Centre + "/m_gridTitleGrid/103701/Label"));
        Assert.NotNull(GameObject.Find(Centre + "/m_gridTitleGrid/100401/new"));
        Assert.Null(GameObject.Find(Centre + "/m_gridTitleGrid/103701/new"));
        Assert.Equal("30元", Play.Label(Pages + "page_1004/m_labMoney"));
        Assert.Equal("赠送[0BF800FF]3000[-]金币", Play.Label(Pages + "page_1004/m_grid/1/m_labGive"));

        Play.Click(Pages + "page_1004/m_grid/1/m_tfBtn");
        Play.RunUntil(() => AwardShown("3000"));
        Assert.NotNull(GameObject.Find(Pages + "page_1004/m_grid/1/m_tfHasGet"));
        Assert.NotNull(GameObject.Find(Pages + "page_1004/m_grid/2/m_tfCharge"));   // 100元 not reached
    }

    // gainActivityAward with each page's interFace: VIP login (getAward), login days (getAward), materials (exchange)
    [Fact]
    public void ClaimPages_VipLoginDaysAndMaterials_ClaimThroughGainActivityAward()
    {
        OpenActivityCentre();
        ShowPage("101301", "page_1013/m_labTime");
        Assert.NotNull(GameObject.Find(Pages + "page_1013/m_grid/2/m_tfCharge"));   // VIP3 is above the player's VIP0
        ClaimAndClose("page_1013/m_grid/1/m_tfBtn", "1000");
        Assert.NotNull(GameObject.Find(Pages + "page_1013/m_grid/1/m_tfHasGet"));

        ShowPage("102101", "page_1021/m_labTime");
        Assert.Equal("2天", Play.Label(Pages + "page_1021/m_labDay"));
        Assert.NotNull(GameObject.Find(Pages + "page_1021/m_grid/1/m_tfHasGet"));
        ClaimAndClose("page_1021/m_grid/2/m_tfBtn", "2000");
        Assert.NotNull(GameObject.Find(Pages + "page_1021/m_grid/2/m_tfHasGet"));

        ShowPage("101601", "page_1016/mActiveTime");
        Assert.Equal("[00C500FF]20/10", Play.Label(Pages + "page_1016/mGrid/0/mMaterialGrid/0/mMaterialNum"));
        ClaimAndClose("page_1016/mGrid/0/mGainStatus", "5000");
        Assert.Equal("[2567B7FF]剩余可兑 [00C500FF]2", Play.Label(Pages + "page_1016/mGrid/0/mLimitNum"));
        Assert.Equal("[00C500FF]10/10", Play.Label(Pages + "page_1016/mGrid/0/mMaterialGrid/0/mMaterialNum"));
    }

    // ActiveMgr's draws (breakActiveEgg, requestActiveRoll) on the egg, dice and monster pages; the dice page's box
    // (gainActivityAward getTreasureAward) and its luck ranking (getActivityRankList)
    [Fact]
    public void DrawPages_EggDiceAndMonster_ShowWhatTheServerDrew()
    {
        OpenActivityCentre();
        ShowPage("102201", "page_1022/m_labTime");
        Assert.Equal("x100000", Play.Label(Pages + "page_1022/m_labHaveNum"));
        Assert.True(Shows(Pages + "page_1022/m_rankPage", "渔夫甲") && Shows(Pages + "page_1022/m_rankPage", "300"));   // the rank row's name and score
        Assert.Equal("00500000", Labels(Pages + "page_1022/m_goldPool/m_trNumParent", ""));                 // the gold pool's digits
        ClaimAndClose("page_1022/m_tfBreak1", "500");

        ShowPage("102301", "page_1023/m_labTime");
        Play.RunUntil(() => Shows(Pages + "page_1023/m_arRankList", "渔夫甲"));                          // the luck ranking
        ClaimAndClose("page_1023/m_trBox", "5");
        Play.Click(Pages + "page_1023/m_trBtnRoll");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_ACTIVEBIGRICH_TIP93");   // moved 3 steps
        Play.RunUntil(() => AwardShown("5"));                                                             // step 4's award
        Play.Click(AwardPop + "/SureBtn");

        ShowPage("103601", "page_1036/m_labTime");
        Assert.Equal("第3轮", Play.Label(Pages + "page_1036/m_labLun"));
        ClaimAndClose("page_1036/m_trBtn1", "1000");
    }

    // A roll that moves no step (from square 1 to 1) frees the roll button again: the next roll reaches the server
    [Fact]
    public void DicePage_ARollOfNoStep_LeavesTheRollButtonUsable()
    {
        Play.StartToHall("{\"routes\":{\"activity.activityHandler.rotatingDisk activityID=102301\":{\"body\":{\"result\":0,\"data\":"
            + "{\"award\":{},\"remainCost\":{\"2001\":490},\"treasureNum\":1,\"lastPosition\":1,\"middlePosition\":[],\"currentPosition\":1}}}}}");
        OpenActivityCentre(false);
        ShowPage("102301", "page_1023/m_labTime");
        Play.RunUntil(() => Play.Find(Pages + "page_1023/m_trPlayer") != null);                          // the piece on its square
        Play.Click(Pages + "page_1023/m_trBtnRoll");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_ACTIVEBIGRICH_TIP90");   // moved 0 steps
        float later = Time.time + 3;
        Play.RunUntil(() => Time.time > later);
        string said = null;   // the host's word on the click, then the stand-in's log of what was sent
        string sent = Play.Printed(() => { said = Play.Command("click " + Pages + "page_1023/m_trBtnRoll"); Play.RunUntil(() => Time.time > later + 1); });
        Assert.DoesNotContain("collider is disabled", said);
        Assert.Contains("ws activity.activityHandler.rotatingDisk", said + sent);
    }

    // The pages that send ActivityRotatingDisk themselves: flipping a card (and its ranking), forging a shield; the
    // forge page's stone exchange (ActivityExchange) sends the count typed, refused where the diamonds don't cover it
    [Fact]
    public void RotatingDiskPages_FlipACardAndForgeAShield_AndExchangeStones()
    {
        OpenActivityCentre();
        ShowPage("102602", "page_1026/mActiveTime");
        Assert.Equal("1000/100000", Play.Label(Pages + "page_1026/mPageZero/m_labCostAndRemainOnce"));
        Play.Click(Pages + "page_1026/mPageZero/mFlipOneBtn");
        Play.RunUntil(() => Shows("UI Root/GetItemAniFor1026(Clone)", "1000"));
        Play.Click("UI Root/GetItemAniFor1026(Clone)/SureBtn");
        Play.Click(Pages + "page_1026/mToggleGroup/1");
        Assert.True(Shows(Pages + "page_1026/mPageOne", "渔夫甲") && Shows(Pages + "page_1026/mPageOne", "x50000"));   // name, award

        ShowPage("103701", "page_1037/mActiveTime");
        Assert.Equal("5", Play.Label(Pages + "page_1037/mPageZero/mMyStone"));
        Play.Click(Pages + "page_1037/mPageZero/mShieldForgeOneBtn");
        Play.RunUntil(() => Play.Label(Pages + "page_1037/mPageZero/mMyStone") == "4");
        Assert.Equal("10", Play.Label(Pages + "page_1037/mPageZero/mShieldPoint"));
        Assert.Equal("5", Play.Label(Pages + "page_1037/mPageZero/mShieldRank"));
        Play.RunUntil(() => AwardShown("2000"));                                                          // the gold restored

        Play.Click(Pages + "page_1037/mPageZero/mExchangeBtn");
        Play.Type("UI Root/UIExchangeStone(Clone)/Input", "60");                                           // 600 diamonds, 500 held
        Play.Click("UI Root/UIExchangeStone(Clone)/Confirm");
        Assert.Equal("ChangeInfoTip-1", Play.Label("UI Root/NormalPop(Clone)/label"));
        Play.Type("UI Root/UIExchangeStone(Clone)/Input", "10");
        Play.Click("UI Root/UIExchangeStone(Clone)/Confirm");
        Play.RunUntil(() => Play.Label(Pages + "page_1037/mPageZero/mMyStone") == "15");
    }

    // requestExchange in the mystery shop: the times typed, the award that many times
    [Fact]
    public void MysteryShop_ExchangesTheTimesTyped()
    {
        OpenActivityCentre();
        ShowPage("102701", "page_1027/m_labTime");
        Play.Click(Pages + "page_1027/m_gdItemParent/m_itemPrefab(Clone)/m_trChargeBtn");
        Play.RunUntil(() => GameObject.Find("UI Root/page_1027_tip1(Clone)") != null);
        Play.Type("UI Root/page_1027_tip1(Clone)/m_iptInput", "2");
        Play.Click("UI Root/page_1027_tip1(Clone)/m_trEnsure");
        Play.RunUntil(() => AwardShown("20000"));
    }

    // An item whose exchange limit names only a lowest VIP level ("2", no highest) is shown
    [Fact]
    public void MysteryShop_ShowsAnItemLimitedFromAVipLevelUp()
    {
        Play.StartToHall("{\"routes\":{\"activity.activityHandler.getPageActivityInfo activityID=102701\":{\"body\":{\"result\":0,\"data\":{"
            + "\"desc\":{\"1\":\"\"},\"activeTime\":\"2025.12.01-2025.12.31\",\"activityID\":102701,\"materialInfo\":{\"3001\":20},\"exchangeNum\":{\"1\":0},"
            + "\"exchangeNumLimit\":{\"1\":5},\"awardList\":{\"1\":{\"award\":{\"1001\":10000},\"condition\":{\"3001\":10},\"exchangeNumLimit\":{\"2\":5}}},"
            + "\"exchangeRecord\":[]}}}}}");
        OpenActivityCentre(false);
        ShowPage("102701", "page_1027/m_labTime");
        Assert.Equal("10000", Play.Label(Pages + "page_1027/m_gdItemParent/m_itemPrefab(Clone)/m_labNum"));
    }

    // The ranking pages: fisher elite (two lists), missions and ranking
    [Fact]
    public void RankPages_ShowTheServersRankings()
    {
        OpenActivityCentre();
        ShowPage("102901", "page_1029/m_labTime");
        Assert.Equal("渔夫甲", Play.Label(Pages + "page_1029/DaLao/Top1/m_labAchieve"));
        Assert.Equal("120", Play.Label(Pages + "page_1029/m_labScoreToday"));
        Play.Click(Pages + "page_1029/m_trEliteBtn");
        Assert.Null(GameObject.Find(Pages + "page_1029/DaLao"));
        Assert.Equal("渔夫甲 新手渔场 500 3000 金币*50000", Labels(Pages + "page_1029/m_rank/m_gdParent/m_trRankItem(Clone)/m_trInfos", " "));

        ShowPage("103001", "page_1030/mActiveTime");
        Assert.Equal("30/100", Play.Label(Pages + "page_1030/mPageZero/mMissionGrid/0/mProgress"));
        Assert.Equal("01000000", Labels(Pages + "page_1030/mPageZero/m_trNumParent", ""));   // the gold pool's digits
        Play.Click(Pages + "page_1030/mToggleGroup/1");
        Assert.Null(GameObject.Find(Pages + "page_1030/mPageZero"));
        Assert.Equal("渔夫甲", Play.Label(Pages + "page_1030/mPageOne/mRankGrid/0/mNick"));
        Assert.Equal("暂无排名", Play.Label(Pages + "page_1030/mPageOne/mMyRank"));
    }

    // Refusals from the server show their tips: no open activity (the centre stays shut), an exchange and a draw refused
    [Fact]
    public void Refusals_ShowTheirTips()
    {
        Play.StartToLogin();
        Play.Serve("{\"routes\":{\"activity.activityHandler.getActivityIdAndName\":{\"body\":{\"result\":-1}}}}");
        Play.LoginAsTourist();
        LuaSetsOpenWebActive(false);
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Activity");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "暂无活动开启");
        Assert.Null(GameObject.Find(Centre));

        Play.StartToLogin();
        Play.Serve("{\"routes\":{\"activity.activityHandler.exchange activityID=102701\":{\"body\":{\"result\":-5}},"
            + "\"activity.activityHandler.rotatingDisk activityID=103601\":{\"body\":{\"result\":-3}}}}");
        Play.LoginAsTourist();
        OpenActivityCentre(false);
        ShowPage("102701", "page_1027/m_labTime");
        Play.Click(Pages + "page_1027/m_gdItemParent/m_itemPrefab(Clone)/m_trChargeBtn");
        Play.RunUntil(() => GameObject.Find("UI Root/page_1027_tip1(Clone)") != null);
        Play.Type("UI Root/page_1027_tip1(Clone)/m_iptInput", "1");
        Play.Click("UI Root/page_1027_tip1(Clone)/m_trEnsure");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "兑换次数不足");
        ShowPage("103601", "page_1036/m_labTime");
        Play.Click(Pages + "page_1036/m_trBtn1");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "道具不足");
        Assert.Null(GameObject.Find(AwardPop));
    }

    static void OpenActivityCentre(bool start = true)
    {
        if (start)
            Play.StartToHall();
        LuaSetsOpenWebActive(false);
        Play.Click("UI Root/MainViewV1(Clone)/Btn_Activity");
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label(Pages + "page_1004/m_labMoney")));
    }

    // What the hot-fix Lua does through the generated wrapper (XLua.CSObjectWrap.ActiveMgrWrap), as the host's lua command
    // calls it: activeMgr.OpenWebActive = value
    static void LuaSetsOpenWebActive(bool value)
    {
        Play.Command("lua ActiveMgr OpenWebActive " + (value ? "true" : "false"));
        Assert.Equal(value, Singleton<ActiveMgr>.Instance().OpenWebActive);
    }

    static void ShowPage(string activityId, string shown)
    {
        Play.Click(Centre + "/m_gridTitleGrid/" + activityId);
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label(Pages + shown)));
        Engine.RunFrame();   // the page's scripts start before anyone can press its buttons
    }

    static bool AwardShown(string num)
    {
        return Shows(AwardPop, num);
    }

    // Whether an active label under the object at path shows text (looking for a deeper path first would make it,
    // on an object from a placeholder prefab)
    static bool Shows(string path, string text)
    {
        GameObject go = GameObject.Find(path);
        return go != null && go.GetComponentsInChildren<UILabel>().Any(l => l.text == text);
    }

    // The texts of the labels under the object at path, in order
    static string Labels(string path, string separator)
    {
        return string.Join(separator, GameObject.Find(path).GetComponentsInChildren<UILabel>().Select(l => l.text));
    }

    static void ClaimAndClose(string button, string num)
    {
        Play.Click(Pages + button);
        Play.RunUntil(() => AwardShown(num));
        Play.Click(AwardPop + "/SureBtn");
    }
}
