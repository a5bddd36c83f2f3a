/*
 * Ranking popup with three tabs; each tab's index is cast to PageType, so the order of m_tabs must
 * follow the enum values. InitView stores the data and draws the current page. ShowPage picks the
 * tab's rank dictionary and self rank and rebuilds rows sorted by rank. A worship-times
 * notification redraws the page, refreshing counts and buttons. Each row's worship button hides
 * once the player has worshiped that person on this tab today, and on the player's own row.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

/// <summary>
/// 大佬榜：上周榜、本周积分榜、本周炸弹榜，可以膜拜榜上的大佬领取奖励
/// </summary>
public class UIGreatRank : UIPopView
{
    /// <summary>
    /// 页签，也是膜拜类型
    /// </summary>
    public enum PageType
    {
        AGOWEEK = 0,
        SCORE = 1,
        BULLET = 2,
    }

    private Transform[] m_tabs;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private UILabel m_labSelfRank;
    private UILabel m_labWorshipTimes;
    private Utils.SimplePool<Transform> m_pool;

    private GreatRankInfo m_info;
    private PageType m_page = PageType.AGOWEEK;

    void Awake()
    {
        Utils.OnClick(transform.Find("CloseBtn"), go => Utils.Notify(UIGameMsgType.UINotify_Switch_GreatRank, null), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(transform.Find("WorshipRecordBtn"), go => Utils.Notify(UIGameMsgType.UINotify_Switch_WorshipRecord, true), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_tabs = new Transform[] { transform.Find("Tabs/AgoWeek"), transform.Find("Tabs/Score"), transform.Find("Tabs/Bullet") };
        for (int i = 0; i < m_tabs.Length; i++)
        {
            // Copying i into a local gives each handler its own page; capturing i directly would
            // leave every handler seeing 3 after the loop.
            PageType page = (PageType)i;
            Utils.OnClick(m_tabs[i], go => ShowPage(page), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        m_scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        m_grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        m_labSelfRank = transform.Find("SelfRank").GetComponent<UILabel>();
        m_labWorshipTimes = transform.Find("WorshipTimes").GetComponent<UILabel>();
        m_pool = new Utils.SimplePool<Transform>(transform.Find("RankItem"));
        // The template is hidden after the pool is built from it, so only pooled copies appear.
        Utils.SetActive(transform.Find("RankItem"), false);
        Utils.Register(UIGameMsgType.UINotify_On_WorshipTimes, this, o => ShowPage(m_page));
    }

    public void InitView(GreatRankInfo info)
    {
        m_info = info;
        ShowPage(m_page);
    }

    private void ShowPage(PageType page)
    {
        // The page is stored before the null check, so a tab picked before InitView is shown once
        // data arrives.
        m_page = page;
        if (m_info == null)
            return;
        for (int i = 0; i < m_tabs.Length; i++)
        {
            Utils.SetActive(m_tabs[i].Find("Selected"), i == (int)page);
        }

        // AGOWEEK uses last week's list, SCORE this week's score list, and any other page this
        // week's bullet list.
        Dictionary<int, GreatRankItemInfo> ranks = page == PageType.AGOWEEK ? m_info.AgoWeekRank : (page == PageType.SCORE ? m_info.NowWeekRankScore : m_info.NowWeekRankBullet);
        // Only the bullet tab uses the bullet rank; the last-week and score tabs both show the
        // score rank.
        int selfRank = page == PageType.BULLET ? m_info.SelfBulletRank : m_info.SelfScoreRank;
        m_labSelfRank.text = selfRank > 0 ? selfRank.ToString() : Localization.Get("TEXT_GUILD_VALUE_NORANKING");
        m_labWorshipTimes.text = string.Format("{0}/{1}", Singleton<GreatRankMgr>.Instance().WorshipRemainTimes, m_info.TotalTimes);

        m_pool.DestoryAll();
        // Keys are sorted because dictionary order is not defined, e.g. keys {3, 1, 2} give rows
        // 1, 2, 3.
        List<int> keys = new List<int>(ranks.Keys);
        keys.Sort();
        foreach (int rank in keys)
        {
            InitItem(m_pool.Create(rank, m_grid.transform, Vector3.zero, rank.ToString()), ranks[rank], page);
        }
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    private void InitItem(Transform item, GreatRankItemInfo info, PageType page)
    {
        item.Find("Rank").GetComponent<UILabel>().text = info.Rank.ToString();
        item.Find("Icon").GetComponent<UISprite>().spriteName = Utils.GetFaceId(info.FaceID);
        item.Find("HeadFrame").GetComponent<UISprite>().spriteName = Utils.GetHeadFrame(info.AchievementID);
        item.Find("Name").GetComponent<UILabel>().text = Singleton<GreatRankMgr>.Instance().GetGreatVipName(info.Uid, info.Name);
        item.Find("Vip").GetComponent<UILabel>().text = Localization.Get("TEXT_CHARGESUCCESS_10", info.Vip);
        item.Find("Score").GetComponent<UILabel>().text = Utils.formatMoney(info.Score);
        Utils.SetActive(item.Find("Award"), info.Award != null);
        if (info.Award != null)
            item.Find("Award").GetComponent<UISprite>().SetIcon(info.Award);

        // 每位大佬每天每个榜只能膜拜一次
        bool worshiped = m_info.TodeyWorshipRecord.Exists(r => r.OtherUid == info.Uid && r.Type == (int)page);
        Transform worship = item.Find("WorshipBtn");
        // Uids are compared as strings, so the player's own numeric Uid is converted first.
        Utils.SetActive(worship, !worshiped && info.Uid != Singleton<GameMgr>.Instance().Self.Uid.ToString());
        Utils.OnClick(worship, go =>
        {
            // With no worships left, a popup is shown and no request is sent; the result callback
            // does nothing.
            if (Singleton<GreatRankMgr>.Instance().WorshipRemainTimes <= 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GREATRANK_NOWORSHIPTIMES");
                return;
            }
            Singleton<GreatRankMgr>.Instance().OnWorship(info.Uid, (int)page, ok => { });
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
