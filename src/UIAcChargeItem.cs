using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// One row of a recharge-reward activity: amounts with colored numbers, award icons and one of
/// three buttons chosen by status. A click in Gain claims the award through ActiveMgr and switches
/// the row to HasGet locally; a click in Charge opens the recharge view. InitView must run before
/// any click, since it sets the id, awards and status the handler uses.
/// </summary>
public class UIAcChargeItem : MonoBehaviour
{
    [SerializeField] private UILabel m_labGive;
    [SerializeField] private UILabel m_labCharge;
    [SerializeField] private UIGrid m_gridAward;
    [SerializeField] private Transform m_tfBtn;
    [SerializeField] private Transform m_tfItem;

    [SerializeField] private Transform m_tfGain;
    [SerializeField] private Transform m_tfCharge;
    [SerializeField] private Transform m_tfHasGet;

    private AwardStatus m_status;
    private Utils.SimplePool<UISimpleItemIcon> m_itemPool;

    /// <summary>
    /// Sent as awardID when claiming; set from the item's Id in InitView.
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
        if (m_status == AwardStatus.Gain)
        {
            var json = new SimpleJson.JsonObject();
            json["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
            json["awardID"] = index;
            Singleton<ActiveMgr>.Instance().GetActiveAward(m_activeId, "gainActivityAward",
                json, (j) =>
                {
                    // A null reply is treated as failure and the status stays at Gain.
                    if (j != null)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_awards);
                        m_status = AwardStatus.HasGet;
                        RefreshBtn();
                    }
                });
        }
        else if (m_status == AwardStatus.Charge)
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_RechargeView, FrameWork.CHARGE_TYPE.Gold);
        }
    }

    /// <summary>
    /// Removes every non-digit from lab to collect its digits, then replaces each digit run with
    /// clor, those digits and "[-]". For "x100" with "[0BF800FF]" the result is
    /// "x[0BF800FF]100[-]".
    /// </summary>
    private string GetColorNum(string lab, string clor)
    {
        var numArray = Regex.Replace(lab, "[^0-9]+", string.Empty);
        var num = Regex.Replace(lab, @"\d+", string.Format("{0}{1}[-]", clor, numArray));
        return num;
    }

    public void InitView(ActiveInfoItem1004 it, int activeId)
    {
        m_activeId = activeId;

        m_labGive.text = GetColorNum(it.GiveMoney, "[0BF800FF]");
        m_labCharge.text = "[3084CEFF]" + GetColorNum(it.ChargeMoney, "[0F9416FF]");

        // Icons from an earlier InitView are cleared before the new awards are added.
        m_itemPool.DestoryAll();
        m_awards = it.Awards;
        for (int i = 0; i < it.Awards.Count; i++)
        {
            m_itemPool.Create(i, m_gridAward.transform, Vector3.zero, i.ToString()).InitView(it.Awards[i], 69, 0, false);
        }
        index = it.Id;
        m_gridAward.Reposition();
        m_status = it.Status;
        RefreshBtn();
    }

    void RefreshBtn()
    {
        // For these three statuses exactly one of the three buttons is visible.
        Utils.SetActive(m_tfGain, (m_status == AwardStatus.Gain));
        Utils.SetActive(m_tfCharge, (m_status == AwardStatus.Charge));
        Utils.SetActive(m_tfHasGet, (m_status == AwardStatus.HasGet));
    }
}
