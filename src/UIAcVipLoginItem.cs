/*
 * Shows one VIP-tier reward row. InitView fills the tier labels, the icon and the pooled award
 * icons from an ActiveInfoItem1013 and stores the row's status. RefreshBtn shows the overlay that
 * matches that status. A click on the button either claims the award through ActiveMgr or opens
 * the gold recharge view. The stored status and minimum VIP are shared by the click handler and
 * RefreshBtn, so InitView must run before the button can do anything useful.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class UIAcVipLoginItem:MonoBehaviour
{
    [SerializeField]
    private UILabel m_labVip;
    [SerializeField]
    private UISprite m_spIconVip;
    [SerializeField]
    private UIGrid m_gridAward;
    [SerializeField]
    private Transform m_tfBtn;
    [SerializeField]
    private Transform m_tfItem;

    [SerializeField]
    private Transform m_tfGain;//可领取
    [SerializeField]
    private Transform m_tfNoAchei;//不可领取
    [SerializeField]
    private Transform m_tfCharge;//充值
    [SerializeField]
    private Transform m_tfHasGet;//已领取
    [SerializeField]
    private UILabel m_labVipLe;
    /// <summary>
    /// The status decides both what a click does and which overlay RefreshBtn shows. InitView sets
    /// it from the data, and a successful claim switches it to HasGet.
    /// </summary>
    private AwardStatus m_status;

    Utils.SimplePool<UISimpleItemIcon> m_itemPool;
    private int index;
    private int m_activeId;
    private int m_minVip;
    private List<Item> m_awards;
    private void Awake()
    {
        m_itemPool = new Utils.SimplePool<UISimpleItemIcon>(m_tfItem);
        Utils.OnClick(m_tfBtn, OnLock, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnLock(System.Object obj)
    {
        if (m_status==AwardStatus.Gain)
        {
            JsonObject jb = new JsonObject();
            jb["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
            // Only a non-null reply counts as success. The popup then shows the cached m_awards
            // list, and the row switches to HasGet locally without reloading any data.
            Singleton<ActiveMgr>.Instance().GetActiveAward(m_activeId, "getAward", jb, (json) =>
            {
                if (json!=null)
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_awards);
                    m_status = AwardStatus.HasGet;
                    RefreshBtn();
                }
            });
        }
        else if (m_status == AwardStatus.Charge && Singleton<GameMgr>.Instance().Self.VIP < m_minVip)
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
        }
    }


    public void InitView(ActiveInfoItem1013 it,int activeId)
    {
        m_activeId = activeId;
        m_labVip.text = it.MinVipLev.ToString();
        m_labVipLe.text = string.Format("VIP{0}", it.MinVipLev);
        m_minVip =it.MinVipLev;
        m_spIconVip.spriteName = Utils.GetVipIcon(it.MinVipLev);
        // Clears the icons left by an earlier InitView so that a reused row doesn't keep old
        // awards. Each new icon is keyed by its index.
        m_itemPool.DestoryAll();
        m_awards = it.Awards;
        for (int i = 0; i < it.Awards.Count; i++)
        {  
             m_itemPool.Create(i, m_gridAward.transform, Vector3.zero, i.ToString()).InitView(it.Awards[i], 69);
        }
        index = it.Id;
        m_gridAward.Reposition();
        m_status= it.Status;
        RefreshBtn();  
    }

    private void RefreshBtn()
    {
        Utils.SetActive(m_tfGain, m_status==AwardStatus.Gain);
        // Charge is split on the player's current VIP. With a minimum of 5, a player at VIP 3 sees
        // the recharge overlay, and a player at VIP 5 or higher sees the not-achieved overlay.
        Utils.SetActive(m_tfCharge, m_status == AwardStatus.Charge && Singleton<GameMgr>.Instance().Self.VIP < m_minVip);
        Utils.SetActive(m_tfNoAchei, m_status == AwardStatus.Charge && Singleton<GameMgr>.Instance().Self.VIP >= m_minVip);
        Utils.SetActive(m_tfHasGet, m_status == AwardStatus.HasGet);
    }
}
