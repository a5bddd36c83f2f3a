/*
 * Shows one day's reward entry of a login-style activity and lets the player claim it. InitView
 * fills the day label, builds one pooled icon per award, and keeps the entry's id, status and
 * award list. A button click uses those to request the award. On a non-null reply it pops the
 * rewards and switches the entry to HasGet, and RefreshBtn keeps the three status markers matching
 * m_status.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIAcLoginItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labDay;
    [SerializeField]
    private UIGrid m_gridAward;
    [SerializeField]
    private Transform m_tfBtn;
    [SerializeField]
    private Transform m_tfItem;

    [SerializeField]
    private Transform m_tfGain;
    [SerializeField]
    private Transform m_tfCharge;
    [SerializeField]
    private Transform m_tfHasGet;

    /// <summary>
    /// Controls both which marker RefreshBtn shows and whether a click sends anything; InitView
    /// sets it from the entry and a successful claim advances it locally.
    /// </summary>
    private AwardStatus m_status;

    private Utils.SimplePool<UISimpleItemIcon> m_itemPool;
    /// <summary>
    /// Entry id taken from InitView and sent as awardId when claiming.
    /// </summary>
    private int index;

    private int m_activeId;
    private List<Item> m_awards;
    void Awake()
    {
        m_itemPool = new Utils.SimplePool<UISimpleItemIcon>(m_tfItem);
        Utils.OnClick(m_tfBtn, OnLock, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnLock(object obj)
    {
        // Clicks in any status other than Gain are ignored, so no request is sent for those
        // entries.
        if (m_status == AwardStatus.Gain)
        {
            SimpleJson.JsonObject data = new SimpleJson.JsonObject();
            data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
            data["awardId"] = index;
            Singleton<ActiveMgr>.Instance().GetActiveAward(m_activeId, "getAward", data, json =>
            {
                // A null reply leaves the status at Gain, so the player can click again.
                if (json != null)
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_awards);
                    m_status = AwardStatus.HasGet;
                    RefreshBtn();
                }
            });
        }
    }

    public void InitView(ActiveInfoItem1021 it,int activeId)
    {
        m_activeId = activeId;
        m_labDay.text =string.Format("{0}天",it.Day);

        // Clearing first lets a reused item be initialised again without icons from its previous
        // entry piling up in the grid.
        m_itemPool.DestoryAll();
        m_awards = it.Awards;
        for (int j = 0; j < it.Awards.Count; j++)
        {
            UISimpleItemIcon item = m_itemPool.Create(j, m_gridAward.transform, Vector3.zero, j.ToString());
            item.InitView(it.Awards[j]);
        }

        index = it.Id;
        m_gridAward.Reposition();

        m_status = it.Status;
        RefreshBtn();
    }

    private void RefreshBtn()
    {
        // Exactly one marker shows for Gain, Charge or HasGet; any other status hides all three.
        Utils.SetActive(m_tfGain, m_status == AwardStatus.Gain);
        Utils.SetActive(m_tfCharge, m_status == AwardStatus.Charge);
        Utils.SetActive(m_tfHasGet, m_status == AwardStatus.HasGet);
    }
}
