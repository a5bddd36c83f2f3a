/*
 * One store goods cell. It shows name, count, cost and the server-wide and daily stock. Buy checks
 * both limits, then sends the purchase through FriendRecruitmentMgr. While the request is pending,
 * the cell's collider is disabled to block repeat taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIRecruitmentStoreItem : MonoBehaviour 
{
    [NguiBufField(0)]
    Transform m_tfSelf;
    [NguiBufField(1)]
    UISprite m_spIcon;
    [NguiBufField(2)]
    UILabel m_labName;
    [NguiBufField(3)]
    UILabel m_labNum;
    [NguiBufField(4)]
    UILabel m_labCostNum;
    [NguiBufField(5)]
    UILabel m_labDayLimit;
    [NguiBufField(6)]
    UILabel m_labServeLimit;

    BoxCollider m_bcSelf;
    FriendsRecruitmentData.GoodsData m_data;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfSelf, Buy, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_bcSelf = m_tfSelf.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// A limit of -1 means unlimited. Otherwise a remaining count of 0 or less blocks the purchase,
    /// and the server limit is checked first.
    /// </summary>
    void Buy(object obj)
    {
        if (m_data.ServerLimit != -1 && m_data.ServerLeftLimit <= 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_FRIENDGOODS_TIP_01");
            return;
        }

        if (m_data.DayLimit != -1 && m_data.DayLeftLimit <= 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_FRIENDGOODS_TIP_02");
            return;
        }

        // The collider comes back after one second or when the response callback runs.
        m_bcSelf.enabled = false;
        Singleton<FriendRecruitmentMgr>.Instance().RequestBuy(m_data, Oncallback);
        StartCoroutine(ReleaseDelay());
    }

    IEnumerator ReleaseDelay()
    {
        yield return new WaitForSeconds(1f);
        m_bcSelf.enabled = true;
    }

    void Oncallback(object ob)
    {
        StopCoroutine("ReleaseDelay");
        m_bcSelf.enabled = true;
    }

    /// <summary>
    /// Stores the data for Buy. A limit of -1 shows fixed text, and 0 or more shows GoodsLeftCheck
    /// of left versus total. Any other value leaves that label as it was.
    /// </summary>
    public void InitItem(FriendsRecruitmentData.GoodsData data) 
    {
        m_data = data;
        m_spIcon.spriteName = data.icon;
        m_labName.text = data.name;
        m_labNum.text = data.counts.ToString();
        m_labCostNum.text = data.costNum.ToString();
        if (data.ServerLimit == -1)
        {
            m_labServeLimit.text = string.Format(Localization.Get("TEXT_FRIENDGOODS_UI_01"), "大量");
        }
        else if (data.ServerLimit >= 0)
        {
            m_labServeLimit.text = string.Format(Localization.Get("TEXT_FRIENDGOODS_UI_01"), Utils.GoodsLeftCheck(data.ServerLeftLimit, data.ServerLimit));
        }
        if (data.DayLimit == -1)
        {
            m_labDayLimit.text = string.Format(Localization.Get("TEXT_FRIENDGOODS_UI_02"), "无限制");
        }
        else if (data.DayLimit >= 0)
        {
            m_labDayLimit.text = string.Format(Localization.Get("TEXT_FRIENDGOODS_UI_02"), Utils.GoodsLeftCheck(data.DayLeftLimit, data.DayLimit));
        }
    }
}
