/*
 * Runs the exchange-shop panel. InitView stores the id, requests the activity info, fills the
 * scrolling exchange log and rebuilds the item list. Refresh, registered in Start for
 * UINotify_Refresh_Active1027, reloads only the item list with the stored id, so the log is not
 * updated then. Each entry receives its award data, the player's materials, its per-VIP limits,
 * and its used and limit counts.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class UIActiveMysteryShop : UIActiveBase
{
    #region 活动1027 神秘商店
    [SerializeField]
    private UITexture m_texLogo;  //活动Logo
    [SerializeField]
    private UILabel m_labTime;//活动时间
    [SerializeField]
    private UIAutoScro m_log; //滚动条
    [SerializeField]
    private UIActiveMysteryShopItem m_itemPrefab;
    [SerializeField]
    private UIGrid m_gdItemParent;
    /// <summary>
    /// Created in Start from m_itemPrefab's transform, and cleared and refilled by every _init.
    /// </summary>
    private Utils.SimplePool<UIActiveMysteryShopItem> mPool;
    private float currentTime;

    private int activityID = 102701;
    #endregion
    private void Start()
    {
        mPool = new Utils.SimplePool<UIActiveMysteryShopItem>(m_itemPrefab.transform);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_Active1027, this, Refresh);
    }
    private void OnEnable()
    {
    }

    public override void InitView(int activeId)
    {
        activityID = activeId;
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activeId, (o) =>
        {
            if (o == null) return;
            ActiveInfo1027 info = ActiveInfo1027.CreateFromJson(o);
            GetLog(info);
            _init(info);
        });
    }

    /// <summary>
    /// Uses the id stored by the last InitView.
    /// </summary>
    private void Refresh(object obj)
    {
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activityID, (o) =>
        {
            if (o == null) return;
            ActiveInfo1027 info = ActiveInfo1027.CreateFromJson(o);
            _init(info);
        });
    }
    private void _init(ActiveInfo1027 info)
    {
        SetRule(info.desc);
        m_labTime.text = info.activeTime;
        LuaUtils.AddNetPic(m_texLogo.transform, info.logoImage);
        Dictionary<string, int> exchangeNum = info.exchangeNum;
        Dictionary<string, int> exchangeNumLimit = info.exchangeNumLimit;
        Dictionary<string, ActiveInfo1027.ExchangeAwardItem> awardList = info.awardList;
        // All entries are destroyed before the list is rebuilt from awardList.
        mPool.DestoryAll();
        // cnt is incremented before Create, so pool keys run 1..n in the dictionary's enumeration
        // order.
        int cnt = 0;
        foreach (string id in awardList.Keys)
        {
            cnt++;
            UIActiveMysteryShopItem _item = mPool.Create(cnt, m_gdItemParent.transform, Vector3.zero, null);
            ActiveInfo1027.ExchangeAwardItem _data = awardList[id];
            // A missing dictionary, an empty one or an absent id all count as 0. For example, if
            // exchangeNum lacks the id, alreadTimes is 0.
            int alreadTimes = (exchangeNum == null || exchangeNum.Count == 0 || !exchangeNum.ContainsKey(id)) ? 0 : exchangeNum[id];
            int limitTimes = (exchangeNumLimit == null || exchangeNumLimit.Count == 0 || !exchangeNumLimit.ContainsKey(id)) ? 0 : exchangeNumLimit[id];
            // Both the entry's per-VIP limit table and the flat limitTimes are passed; the item
            // computes its remaining count from limitTimes and alreadTimes.
            _item.Init(id, _data, info.materialInfo, _data.exchangeNumLimit, alreadTimes, limitTimes, activityID.ToString());
        }
        m_gdItemParent.Reposition();
    }

    private void GetLog(ActiveInfo1027 info)
    {
        List<string> loglist = new List<string>();
        if (info.exchangeRecord == null) return;

        foreach (var log in info.exchangeRecord)
        {
            // Each record uses the nickname, the icon name looked up by template id, and the raw
            // award count.
            string logtime = string.Format(Localization.Get("TEXT_ACTIVEBIGRICH_TIP0"), log.nickName, Singleton<ActiveMgr>.Instance().GetIconName(log.award.ItemTemplateId), log.award.Num);
            loglist.Add(logtime);
        }
        m_log.InitView(loglist, 15, 30, 1);
    }
}
