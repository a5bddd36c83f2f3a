using FrameWork;
using UnityEngine;
using Xunit;

// Economy and rewards (jobs 36-41): shop and recharge, VIP, month card, gift packs, phone-bill rewards, exchange shop.
// Real-money purchases run to the payment order, which nothing answers: they end unpaid, nothing is granted.
public class ShopTests
{
    const string Hall = "UI Root/MainViewV1(Clone)/";

    // Job 36: the charge button opens the shop on its gold tab; a gold pack (6 yuan) goes through the daily-charge
    // query and the charge status to the payment order, which is not answered: the player is told, no gold is added
    [Fact]
    public void Job36_ShopGoldPack_RunsToThePaymentOrderAndEndsUnpaid()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Charge");
        Play.RunUntil(() => GameObject.Find("UI Root/RechargeView(Clone)/ScrollView1/Grid/1101") != null);   // goods 1001
        Play.RunUntil(() => Singleton<AntiIndulgenceMgr>.Instance().playerType == AntiIndulgenceMgr.PlayerType.ADULT);   // real-name info: an adult
        Play.Click("UI Root/RechargeView(Clone)/ScrollView1/Grid/1101");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "网络未连接,请连接后重试！");
        Assert.Equal(100000UL, Singleton<GameMgr>.Instance().Self.Money);
        Assert.Equal("10.0万", Play.Label(Hall + "Money/Label"));
    }

    // Job 37: the VIP button opens the VIP levels at the next level (1), with how much more charge it takes; paging on
    // shows level 2 and its privileges from the VIP tables
    [Fact]
    public void Job37_VipLevels_ShowTheNextLevelAndPageToTheNextPrivileges()
    {
        Play.StartToHall();
        Play.Click(Hall + "Btn_Vip");
        const string Vip = "UI Root/UIVipShowView(Clone)/VipPart/";
        Assert.Equal("1", Play.Label(Vip + "VipShowView/VipShow/Label"));
        Assert.Equal("1", Play.Label(Vip + "VipCard/LeftFrame/Label"));
        Assert.Equal("每日登录额外领取10钻石", Play.Label(Vip + "VipCard/LeftFrame/ContainerScroll/Grid/1/Label"));

        Play.Click(Vip + "MidFrame/Right");
        Assert.Equal("2", Play.Label(Vip + "VipCard/LeftFrame/Label"));
        Assert.Equal("每日登录额外领取50钻石", Play.Label(Vip + "VipCard/LeftFrame/ContainerScroll/Grid/1/Label"));
        Assert.NotNull(GameObject.Find(Vip + "MidFrame/Left"));
    }
}
