/*
 * Reports player actions to TalkingData game analytics. Most methods pass one key/value pair
 * through the private OnEvent, which wraps it in a one-entry dictionary. The event id is usually
 * the name of an EventsCausation member, so renaming a member changes the reported event id. The
 * two purchase methods build multi-key dictionaries and call TalkingDataGA directly. Setting
 * TDAccountName forwards the account to TDGAAccount as well as storing it.
 */
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using FrameWork;

/// <summary>
/// 统计（TalkingData）：设备号、账号，玩家行为按 EventsCausation 作为事件名上报
/// </summary>
public class TalkingDataCommonApi : MonoSingleton<TalkingDataCommonApi>
{
    private string m_accountName;

    /// <summary>设备号（游客登录的账号由它的 MD5 而来）</summary>
    public string DeviceId
    {
        get { return TalkingDataGA.GetDeviceId(); }
    }

    public string TDAccountName
    {
        get { return m_accountName; }
        set
        {
            m_accountName = value;
            TDGAAccount.SetAccount(value);
        }
    }

    /// <summary>
    /// Registration nickname and sex are sent under the same event id and are told apart only by
    /// their key.
    /// </summary>
    public void PlayerRegeisterEvents(string nickName)
    {
        OnEvent(EventsCausation.玩家注册消息.ToString(), "nickName", nickName);
    }

    public void PlayerSexEvents(int sex)
    {
        OnEvent(EventsCausation.玩家注册消息.ToString(), "sex", sex);
    }

    public void PlayerlevelEvents(int level)
    {
        // This event id is a literal string, not taken from EventsCausation.
        OnEvent("玩家等级", "level", level);
    }

    public void PlayerVipLevelEvents(int vip)
    {
        OnEvent(EventsCausation.玩家VIP等级.ToString(), "vip", vip);
    }

    public void PlayerClickButtonEvents(string button)
    {
        OnEvent(EventsCausation.游戏相关按钮点击消息.ToString(), "button", button);
    }

    public void PlayerBossChallengeEvents(int fishId)
    {
        OnEvent(EventsCausation.BOSS房消息.ToString(), "fishId", fishId);
    }

    public void PlayerGrandPrixEvents(int roomId)
    {
        OnEvent(EventsCausation.大奖赛消息.ToString(), "roomId", roomId);
    }

    public void PlayerRegularRoomEvents(int roomId)
    {
        OnEvent(EventsCausation.历练场消息.ToString(), "roomId", roomId);
    }

    public void PlayerLuckyPacketEvents(string packet, int num)
    {
        // The packet string itself becomes the parameter key, so each packet gets its own key with
        // num as its value.
        OnEvent(EventsCausation.定点红包消息.ToString(), packet, num);
    }

    public void PlayerDailyShareEvents(int itemId, int num, PlatformType platform)
    {
        // The key joins the platform name and the item id, e.g. item 3 on platform P gives key
        // "P_3".
        OnEvent(EventsCausation.每日分享.ToString(), platform.ToString() + "_" + itemId, num);
    }

    /// <summary>
    /// The caller chooses the event id through the causation argument.
    /// </summary>
    public void PopGameTd(EventsCausation causation, int level)
    {
        OnEvent(causation.ToString(), "level", level);
    }

    public void SettingOnOffEvents(string setting, bool on)
    {
        OnEvent(EventsCausation.设置开关消息.ToString(), setting, on);
    }

    public void ChangeEquipmentEvents(int equipmentId)
    {
        OnEvent(EventsCausation.更换炮台消息.ToString(), "equipmentId", equipmentId);
    }

    public void PlayerBuyRequestEvents(string orderId, GoodsTemplate goods)
    {
        TalkingDataGA.OnEvent("充值请求", new Dictionary<string, object> { { "orderId", orderId }, { "goodsId", goods.ID }, { "price", goods.Price } });
    }

    public void PlayerBuySucessEvents(GoodsTemplate goods)
    {
        TalkingDataGA.OnEvent("充值成功", new Dictionary<string, object> { { "goodsId", goods.ID }, { "price", goods.Price } });
    }

    /// <summary>
    /// Each call builds a new dictionary holding only this one pair.
    /// </summary>
    private void OnEvent(string eventId, string key, object value)
    {
        TalkingDataGA.OnEvent(eventId, new Dictionary<string, object> { { key, value } });
    }
}
