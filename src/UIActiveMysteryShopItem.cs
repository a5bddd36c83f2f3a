/*
 * Binds one exchange-shop entry. It sets the award and condition icons, the award count, and the
 * remaining exchanges as "left/limit". It also shows owned versus required material, and a red dot
 * when an exchange is possible. Clicking opens the PAGE_1027_TIP1 popup with the remaining count,
 * activity id, entry id and award. MysteryShopItem is a plain holder of four public fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActiveMysteryShopItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_spIcon;  //图片
    [SerializeField]
    private UISprite m_spConditionIcon;//兑换条件icon

    [SerializeField]
    private UILabel m_labNum;//兑换物品数量

    [SerializeField]
    private UILabel m_labChargeTimes;//当日兑换次数
    [SerializeField]
    private UILabel m_labChargeAmount;
    [SerializeField]
    private UILabel m_labCurrentRemain;//所持条件物品数量
    [SerializeField]
    private Transform m_trChargeBtn;
    [SerializeField]
    private Transform m_trRedDot;

    private ActiveInfo1027.ExchangeAwardItem item;

    public void Init(string id, ActiveInfo1027.ExchangeAwardItem item, List<Item> materialInfo, Dictionary<ActiveInfo1027.ExchangeAwardItem.VipRange, int> exchangeNumLimit, int alreadTimes, int limitTimes, string activityID)
    {
        Utils.SetIcon(m_spIcon, item.award);
        Utils.SetIcon(m_spConditionIcon, item.condition);
        m_labNum.text = item.award.Num.ToString();

        // Remaining exchanges are limit minus used; for example, a limit of 5 with 2 used shows
        // "3/5".
        m_labChargeTimes.text = string.Format(Localization.Get("TEXT_ACTIVEMYSTERY_TIP4"), (limitTimes - alreadTimes) + "/" + limitTimes);
        m_labChargeAmount.text = string.Format(Localization.Get("TEXT_ACTIVEMYSTERY_TIP5"), item.award.Num);

        int currentNum = GetCurrentNum(materialInfo, item.condition);

        m_labCurrentRemain.text = string.Format(Localization.Get("TEXT_ACTIVEMYSTERY_TIP6"), currentNum, item.condition.Num);

        // The dot needs both enough material and at least one remaining exchange. For example,
        // holding 4 of a required 5 keeps it off.
        Utils.SetActive(m_trRedDot, (currentNum >= item.condition.Num && (limitTimes - alreadTimes) > 0) ? true : false);

        // The handler captures the remaining count, ids and award as they are at this Init call.
        Utils.OnClick(m_trChargeBtn, (go) => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAGE_1027_TIP1).GetComponent<UIActivePage1027Tip1>().Init(limitTimes - alreadTimes, activityID, id, item.award); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Returns the limit of the first VIP range whose bounds, both inclusive, contain the player's
    /// VIP, or 0 if none do. For example, VIP 3 matches the range 2..4.
    /// </summary>
    private int GetNumLimit(Dictionary<ActiveInfo1027.ExchangeAwardItem.VipRange, int> exchangeNumLimit)
    {
        int self_vip = Singleton<GameMgr>.Instance().Self.VIP;
        foreach (ActiveInfo1027.ExchangeAwardItem.VipRange vip in exchangeNumLimit.Keys)
        {
            if (self_vip >= vip.min && self_vip <= vip.max)
            {
                return exchangeNumLimit[vip];
            }
        }
        return 0;
    }

    /// <summary>
    /// Matches by the string form of the template id and returns the first match's count, or 0 when
    /// the material is not held.
    /// </summary>
    private int GetCurrentNum(List<Item> materialInfo, Item item)
    {
        foreach (Item _item in materialInfo)
        {
            if (_item.ItemTemplateId.ToString() == item.ItemTemplateId.ToString())
            {
                return _item.Num;
            }
        }
        return 0;
    }
}

public class MysteryShopItem
{
    public Item item;
    public int times;
    public int amount;
    public int remain;
}
