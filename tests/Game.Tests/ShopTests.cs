using FrameWork;
using UnityEngine;
using Xunit;

// Economy and rewards: shop and recharge, VIP, month card, gift packs, phone-bill rewards, exchange shop.
// Real-money purchases run to the payment order, which nothing answers: they end unpaid, nothing is granted.
public class ShopTests
{
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // The charge button opens the shop on its gold tab; a gold pack (6 yuan) goes through the daily-charge
    // query and the charge status to the payment order, which is not answered: the player is told, no gold is added
    [Fact]
    public void ShopGoldPack_RunsToThePaymentOrderAndEndsUnpaid()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Charge");
        // Wait for the gold tab's two goods before clicking one.
        Play.RunUntil(() => GameObject.Find("UI Root/RechargeView(Clone)/ScrollView1/Grid")?.transform.childCount == 2);   // goods 1001, 1002
        // Every purchase here waits for the real-name info to mark the player an adult before
        // buying.
        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);   // real-name info: an adult
        Play.Click("UI Root/RechargeView(Clone)/ScrollView1/Grid/1101");
        // The payment order is never answered, so the purchase ends in this pop.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "网络未连接,请连接后重试！");
        // No gold is added: still 100000, shown as "10.0万".
        Assert.Equal(100000UL, Singleton<GameMgr>.Instance().Self.Money);
        Assert.Equal("10.0万", Play.Label(Hall + "Money/Label"));
    }

    // The VIP button opens the VIP levels at the next level (1), with how much more charge it takes; paging on
    // shows level 2 and its privileges from the VIP tables
    [Fact]
    public void VipLevels_ShowTheNextLevelAndPageToTheNextPrivileges()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Vip");
        const string Vip = "UI Root/UIVipShowView(Clone)/VipPart/";
        // A VIP-0 player sees next level 1 in both places.
        Assert.Equal("1", Play.Label(Vip + "VipShowView/VipShow/Label"));
        Assert.Equal("1", Play.Label(Vip + "VipCard/LeftFrame/Label"));
        Assert.Equal("每日登录额外领取10钻石", Play.Label(Vip + "VipCard/LeftFrame/ContainerScroll/Grid/1/Label"));

        // Paging right shows level 2. Left appears now that level 1 lies behind.
        Play.Click(Vip + "MidFrame/Right");
        Assert.Equal("2", Play.Label(Vip + "VipCard/LeftFrame/Label"));
        Assert.Equal("每日登录额外领取50钻石", Play.Label(Vip + "VipCard/LeftFrame/ContainerScroll/Grid/1/Label"));
        Assert.NotNull(GameObject.Find(Vip + "MidFrame/Left"));
    }

    // The month-card button shows the week and month cards; the player holds the month card (20 days left,
    // today's award open), so its button claims: getAward, and the award pop shows the card's daily gold and diamonds
    [Fact]
    public void MonthCard_TheHeldCardClaimsTodaysAward()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_MonthCard");
        const string Cards = "UI Root/UIMonthCard(Clone)/Go/";
        // Card 50000 is not held (0 days), so its button buys. Card 50001 has 20 days left, so its
        // button claims.
        Assert.Equal("0", Play.Label(Cards + "50000/EndTime"));
        Assert.Equal("TEXT_MONTHCARD_02", Play.Label(Cards + "50000/Buy/Label"));    // 购买
        Assert.Equal("20", Play.Label(Cards + "50001/EndTime"));
        Assert.Equal("TEXT_ONLINE_02", Play.Label(Cards + "50001/Buy/Label"));       // 领取

        Play.Click(Cards + "50001/Buy");
        // The award pop holds two items: the card's daily gold and diamonds.
        Play.RunUntil(() => GameObject.Find("UI Root/GetItemAni(Clone)/Award/Items")?.transform.childCount == 2);
    }

    // The rookie package: active for this player (activated now, 3 days), its hall button opens it with its
    // goods and price; buying checks the package is still the player's and runs to the payment order: unpaid
    [Fact]
    public void RookiePackage_ShowsItsGoodsAndItsPurchaseEndsUnpaid()
    {
        Play.StartToLogin();
        // Serve comes before login, so the rookie query is answered at entry. An activateTime of
        // now keeps the package within its 3 days.
        Play.Serve("{\"routes\": {\"gameFrame.playerHandler.getRookiePackageID\": {\"body\": {\"result\": 0, \"id\": 60001, \"activateTime\": "
            + System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}}}}");
        Play.LoginAsTourist();
        Play.Click(Hall + "Btn_Rookie");
        const string Package = "UI Root/RookiePackage(Clone)/UIFrame/";
        Assert.Equal(2, GameObject.Find(Package + "Package/PriGrid").transform.childCount);   // 10万 gold, 100 diamonds
        Assert.Equal("40元", Play.Label(Package + "TotalPrice/Label"));

        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);
        Play.Click(Package + "PriPurchase");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "网络未连接,请连接后重试！");
        Assert.Equal(100000UL, Singleton<GameMgr>.Instance().Self.Money);
    }

    // The first entry offers the five-yuan phone bill (goods 11001) and the small gifts (goods 2003, 2004); each
    // purchase checks the goods table's row and runs to the payment order: unpaid
    [Fact]
    public void FiveYuanBillAndSmallGift_PurchasesEndUnpaid()
    {
        const string Unpaid = "网络未连接,请连接后重试！";
        // The five-yuan bill shows its donate of 50000 gold. Both small gifts have buyTimes 0 of
        // maxBuyTimes 1.
        Play.StartToHall("""
            {"routes": {
              "gameFrame.playerHandler.fetchFiveHfInfo": {"body": {"result": 0, "data": {"progress": 1, "goodsID": 11001, "price": 5, "donate": {"1001": 50000}}}},
              "gameFrame.getRewardHandler.getSmallGifts": {"body": {"result": 0, "data": {
                "2003": {"goodsId": 2003, "price": 1, "buyTimes": 0, "maxBuyTimes": 1, "awards": {"1001": 20000}},
                "2004": {"goodsId": 2004, "price": 6, "buyTimes": 0, "maxBuyTimes": 1, "awards": {"1001": 80000}}}}}}}
            """);
        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);
        Assert.Equal("50000金币", Play.Label("UI Root/FiveYuanBill(Clone)/_lbGoldNum"));
        Play.Click("UI Root/FiveYuanBill(Clone)/_btnBuy");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == Unpaid);
        // The first pop must be gone, or the second wait below would match it at once.
        Play.RunUntil(() => GameObject.Find("UI Root/NormalPop(Clone)") == null);

        Play.Click("UI Root/FiveYuanBill(Clone)/_btnClose");
        // Closing the bill brings the small gift: 0 of 1 bought shows as "仅限1次".
        Play.RunUntil(() => Play.Label("UI Root/UISmallGift(Clone)/m_one/m_lbTip") == "仅限1次");
        Play.Click("UI Root/UISmallGift(Clone)/m_one/m_btnBuy");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == Unpaid);
        Assert.Equal(100000UL, Singleton<GameMgr>.Instance().Self.Money);
    }

    // The supply pack: offered by the server (dailySupplyPackage), its hall button opens it with its price and awards;
    // buying asks the server again and runs the goods it names (10001) to the payment order: unpaid
    [Fact]
    public void SupplyPack_TheHallButtonShowsTheServersOffer_AndItsPurchaseEndsUnpaid()
    {
        Play.StartToHall("""
            {"routes": {"gameFrame.frameHandler.dailySupplyPackage": {"body": {"result": 0, "data": {"isFinish": 0, "remainingTime": 3600,
              "step": 1, "goodsID": 10001, "price": 6, "orgPrice": 30, "awardList": {"1001": 100000, "4014": 3}}}}}}
            """);
        Play.Click(Hall + "Btn_Supply");
        // orgPrice 30 shows as "原价:30元".
        Assert.Equal("原价:30元", Play.Label("UI Root/SupplyGiftBag(Clone)/_lbOrgPrice"));
        // One card for each entry of awardList: 1001 and 4014.
        Assert.Equal(2, GameObject.Find("UI Root/SupplyGiftBag(Clone)/_grid").transform.childCount);
        Assert.Equal("100000", Play.Label("UI Root/SupplyGiftBag(Clone)/_grid/_item(Clone)/_lbNum"));

        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);
        Play.Click("UI Root/SupplyGiftBag(Clone)/_btnBuy");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "网络未连接,请连接后重试！");
        Assert.Equal(100000UL, Singleton<GameMgr>.Instance().Self.Money);
    }

    // The daily super gift: open today (dailyValueBag), its hall button shows a VIP-0 player the 6-yuan gear's awards;
    // the 88-yuan gear is chosen and bought: the payment order, unpaid
    [Fact]
    public void DailySuperGift_ShowsTheGearsAwards_AndItsPurchaseEndsUnpaid()
    {
        const string Gift = "UI Root/UIDaySuperGift(Clone)/";
        Play.StartToHall("""
            {"routes": {"gameFrame.playerHandler.dailyValueBag": {"body": {"result": 0, "data": {"isOpened": true, "goods": {
              "7001": {"price": 6, "times": 0, "first": {"1001": 60000}, "second": {"2001": 60}, "ex": {"4014": 1}, "desc": "6元超值礼包"},
              "7002": {"price": 88, "times": 0, "first": {"1001": 880000}, "second": {"2001": 880}, "ex": {"4014": 5}, "desc": "88元超值礼包"},
              "7003": {"price": 888, "times": 0, "first": {"1001": 8880000}, "second": {"2001": 8880}, "ex": {"4021": 1}, "desc": "888元超值礼包"}}}}}}}
            """);
        Play.Click(Hall + "Btn_DayGift");
        // A VIP-0 player is shown gear 7001 first, whose first award is 60000.
        Play.RunUntil(() => Play.Label(Gift + "First/Grid/0/baseTf2") == "60000");
        Assert.Equal("60", Play.Label(Gift + "Second/Grid/0/baseTf2"));

        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);
        // The gear buttons are named by price.
        Play.Click(Gift + "Gears/88");
        // 880000 shows as "88万", while 60000 above was shown in full.
        Assert.Equal("88万", Play.Label(Gift + "First/Grid/0/baseTf2"));
        Play.Click(Gift + "Buy");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "网络未连接,请连接后重试！");
    }

    // The fifteen-yuan phone-bill missions (the first done) and the phone-bill pack (ready) show on the hall; the done
    // mission's award is claimed (getFifteenHf), then the pack's, its last (fetchHuaFeiPackage): its button goes
    [Fact]
    public void FifteenYuanMissionsAndPhoneBillPack_AwardsAreClaimed()
    {
        const string Missions = "UI Root/UIFifteenCost(Clone)/baseTf1/";
        // The second fetchHuaFeiPackage entry, keyed with isGetReward=true, answers the claim:
        // status 2 and next 2. The plain key answers the query with status 1.
        Play.StartToHall("""
            {"routes": {
              "gameFrame.getRewardHandler.fifteenHfMission": {"body": {"result": 0, "missions": {
                "1": {"status": 1, "status_login": 1, "status_level": 1, "progress_login": 1, "progress_level": 5},
                "2": {"status": 0, "status_login": 0, "status_level": 0, "progress_login": 1, "progress_level": 5}}}},
              "gameFrame.getRewardHandler.getFifteenHf": {"body": {"result": 0, "award": {"8201": 50}}},
              "gameFrame.getRewardHandler.fetchHuaFeiPackage": {"body": {"result": 0, "data": {"award": {"8201": 10}, "status": 1, "next": 1}}},
              "gameFrame.getRewardHandler.fetchHuaFeiPackage isGetReward=true": {"body": {"result": 2, "data": {"award": {"8201": 10}, "status": 2, "next": 2}}}}}
            """);
        Play.Click(Hall + "Btn_FifteenCost");
        Play.RunUntil(() => Play.Label(Missions + "2/baseTf5") == "1/7");      // days logged in of the second mission's 7
        Assert.Equal("5元话费", Play.Label(Missions + "1/baseTf2"));
        // Mission 1 is done, so its button claims; getFifteenHf answers with 50 of 8201.
        Play.Click(Missions + "1/baseTf0");
        Play.RunUntil(() => Play.Label("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)/baseTf1") == "50");
        Play.Click("UI Root/GetItemAni(Clone)/SureBtn");
        Play.Click("UI Root/UIFifteenCost(Clone)/baseTf0");

        // Pack status 1 shows the hall's GainAward tip.
        Assert.Equal("GainAward", Play.Label(Hall + "Btn_Huafei/Tip"));
        Play.Click(Hall + "Btn_Huafei");
        Play.RunUntil(() => Play.Label("UI Root/GetItemAni(Clone)/Award/Items/m_ItemCrad(Clone)/baseTf1") == "10");
        // After the pack's last claim its hall button is removed.
        Assert.Null(GameObject.Find(Hall + "Btn_Huafei"));
    }

    // Phone-bill state: the five-yuan bill paid (progress 2), so its phone bill waits to be claimed
    const string FiveBillPaid = "\"gameFrame.playerHandler.fetchFiveHfInfo\": {\"body\": {\"result\": 0, \"data\": {\"progress\": 2, \"goodsID\": 11001, \"price\": 5}}}";

    // The five-yuan phone bill, paid: its hall button opens the claim; a mobile number sends requestGetRealHf,
    // the server tops it up, the player is told and the button goes
    [Fact]
    public void PhoneBill_ClaimedToAMobileNumber()
    {
        Play.StartToLogin();
        // requestGetRealHf answers errCode 1, which this test expects to end in
        // TEXT_GETREALPHONEBILL_SUCC.
        Play.Serve("{\"routes\": {" + FiveBillPaid + ", \"gameFrame.playerHandler.requestGetRealHf\": {\"body\": {\"result\": 0, \"data\": {\"errCode\": 1}}}}}");
        Play.LoginAsTourist();
        // The button appears only after fetchFiveHfInfo is answered with progress 2, so wait for
        // it.
        Play.RunUntil(() => GameObject.Find(Hall + "Btn_FiveYuanBill") != null);
        Play.Click(Hall + "Btn_FiveYuanBill");
        Play.RunUntil(() => GameObject.Find("UI Root/GetPhoneBill(Clone)/_btnGet") != null);
        Play.Type("UI Root/GetPhoneBill(Clone)/_inputIphone", "13800138000");
        Play.Click("UI Root/GetPhoneBill(Clone)/_btnGet");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_GETREALPHONEBILL_SUCC");
        Assert.Null(GameObject.Find(Hall + "Btn_FiveYuanBill"));
    }

    // The phone bill's refusals: a number that is no mobile number is refused before sending; a top-up the operator
    // refuses (331) offers the JD card instead, for the same number, and the JD card is then claimed
    [Fact]
    public void PhoneBill_BadNumberIsRefused_OperatorRefusalOffersTheJDCard()
    {
        Play.StartToLogin();
        // errCode 331 from the top-up leads to the JD card offer, and getFiveHfFromJDKM then
        // succeeds.
        Play.Serve("{\"routes\": {" + FiveBillPaid + ", \"gameFrame.playerHandler.requestGetRealHf\": {\"body\": {\"result\": 0, \"data\": {\"errCode\": 331}}},"
            + " \"gameFrame.playerHandler.getFiveHfFromJDKM\": {\"body\": {\"result\": 0, \"data\": {\"errCode\": 0}}}}}");
        Play.LoginAsTourist();
        Play.RunUntil(() => GameObject.Find(Hall + "Btn_FiveYuanBill") != null);
        Play.Click(Hall + "Btn_FiveYuanBill");
        Play.RunUntil(() => GameObject.Find("UI Root/GetPhoneBill(Clone)/_btnGet") != null);
        Play.Type("UI Root/GetPhoneBill(Clone)/_inputIphone", "12345678901");
        Play.Click("UI Root/GetPhoneBill(Clone)/_btnGet");
        // Read at once, with no wait: the bad number is refused before anything is sent.
        Assert.Equal("TEXT_PHONE_ERROR_02", Play.Label("UI Root/NormalPop(Clone)/label"));

        // The claim view is opened again for the second try.
        Play.Click(Hall + "Btn_FiveYuanBill");
        Play.RunUntil(() => GameObject.Find("UI Root/GetPhoneBill(Clone)/_btnGet") != null);
        Play.Type("UI Root/GetPhoneBill(Clone)/_inputIphone", "13800138000");
        Play.Click("UI Root/GetPhoneBill(Clone)/_btnGet");
        Play.RunUntil(() => GameObject.Find("UI Root/GetJDKA(Clone)/m_JDKaBtn") != null);
        Assert.Equal("TEXT_GETREALPHONEBILL_FAILE01", Play.Label("UI Root/NormalPop(Clone)/label"));
        // The JD card view carries over the number already typed.
        Assert.Equal("13800138000", GameObject.Find("UI Root/GetJDKA(Clone)/_inputIphone").GetComponent<UIInput>().value);

        Play.Click("UI Root/GetJDKA(Clone)/m_JDKaBtn");
        Play.Click("UI Root/GetJDKA(Clone)/m_OkBtn");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_JDKA_GETSUCCESS");
        Assert.Null(GameObject.Find(Hall + "Btn_FiveYuanBill"));
    }

    // After the sign-in (its bag push is the whole bag: the vouchers stay): the voucher button opens the exchange
    // tab with the goods vouchers buy; 10元话费 (100 vouchers) is refused with 30 in the bag; 5万 gold for 10 vouchers, once
    // confirmed, goes to buyGoodsFromShop: the award shows and the bag push gives the gold and takes the vouchers
    [Fact]
    public void ExchangeShop_VouchersBuyGold()
    {
        Play.StartToHall();
        Play.Click("UI Root/DailySignTask(Clone)/SignBtn");
        // 100000 + 2000 = 102000. The sign-in's bag push is the whole bag, so the 30 vouchers
        // stay.
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "10.2万");
        Play.Click(Hall + "Btn_Voucher/CashLab");
        const string Goods = "UI Root/RechargeView(Clone)/ScrollView1/Grid/";
        Play.RunUntil(() => GameObject.Find("UI Root/RechargeView(Clone)/ScrollView1/Grid")?.transform.childCount == 2);   // goods 31001, 31002
        // Goods 1 costs 10 vouchers.
        Assert.Equal("10", Play.Label(Goods + "1/CostNum"));

        Play.Click(Goods + "2/Buy");
        // Refused at once: goods 2 costs 100, above the 30 held.
        Assert.Equal("话费券不足", Play.Label("UI Root/NormalPop(Clone)/label"));    // not enough vouchers

        Play.Click(Goods + "1/Buy");
        Assert.Equal("花费话费券X10兑换金币X50000？", Play.Label("UI Root/TwoButtonPopView(Clone)/TweenRoot/TipMsg"));
        // The exchange is sent only once the two-button pop is confirmed.
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => Play.Label(Hall + "Money/Label") == "15.0万");
        Assert.NotNull(GameObject.Find("UI Root/GetItemAni(Clone)"));
        // 30 − 10 = 20 vouchers left after the bag push.
        Assert.Equal(20, Singleton<Bag>.Instance().GetItemNum(8201));
    }
}
