/*
 * Drives the fish-king ranking window with four tabs. Each tab click loads that fish type's info
 * panel and asks RankMgr for the ranking; the callback rebuilds the pooled list, the player's own
 * row and last week's champion, and on the gold tab only, the ten-digit prize pool. The callback
 * also stores the remaining time, which Update counts down once per second. Opening the window may
 * switch the background music, and closing restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

using SimpleJson;

public class UIFishKingRanking : MonoBehaviour
{
    [NguiBufField] private Transform m_close;
    [NguiBufField] private Transform m_help;
    [NguiBufField] private UIToggle m_toggleGold;
    [NguiBufField] private UIToggle m_toggleDiamond;
    [NguiBufField] private UIToggle m_toggleBomb;
    [NguiBufField] private UIToggle m_toggleNuclear;
    [NguiBufField] private UIFishKingInfo m_fishKingInfo;
    [NguiBufField] private UIScrollView m_scrollView;
    [NguiBufField] private UIGrid m_grid;
    [NguiBufField] private Transform m_tfRankItem;
    [NguiBufField] private UIFishKingRankItem m_selfRank;
    [NguiBufField] private UISprite m_lastWeekHeadPortrait;
    [NguiBufField] private UISprite m_lastWeekHeadFrame;
    [NguiBufField] private UILabel m_lastWeekVipLevel;
    [NguiBufField] private UILabel m_lastWeekName;
    [NguiBufField] private UISprite m_lastWeekAward;
    [NguiBufField] private UILabel m_lastWeekNumber;
    [NguiBufField] private Transform m_tfLeftTime;
    [NguiBufField] private Transform m_tfAwardPool;
    /// <summary>
    /// Seconds left in the current one-second step of the countdown in Update; below zero it resets
    /// to 1.
    /// </summary>
    private float m_byjyPerSecond = 1;
    private FishType m_fishType;
    private EN_RANKLSITTYPE m_rankType;
    private Utils.SimplePool<UIFishKingRankItem> m_pool;
    /// <summary>
    /// Remaining seconds shown by ShowTime, set from rankData.remainTime in each ranking callback.
    /// </summary>
    int m_byjyCaiJinTime;

    /// <summary>
    /// True when OnEnable replaced the background music, so OnClose knows to restore
    /// FishKingMgr.m_preBG.
    /// </summary>
    bool changeMu = false;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_close, OnClose);
        Utils.OnClick(m_help, (go) => { UIPopsMgr.Instance().ShowRuleDescribe("TEXT_RULE_TITEL_01", "TEXT_RULE_CONTENT_01"); });
        Utils.OnClickNoScale(m_toggleGold.transform, (go) => { OnToggleClick(FishType.FishKing_Gold); });
        Utils.OnClickNoScale(m_toggleDiamond.transform, (go) => { OnToggleClick(FishType.FishKing_Diamond); });
        Utils.OnClickNoScale(m_toggleBomb.transform, (go) => { OnToggleClick(FishType.FishKing_Bomb); });
        Utils.OnClickNoScale(m_toggleNuclear.transform, (go) => { OnToggleClick(FishType.FishKing_Nuclear); });
        // The time digit labels are found by fixed child paths under m_tfLeftTime; a missing path
        // throws here.
        m_labDay1 = m_tfLeftTime.Find("Day/1").GetComponent<UILabel>();
        m_labHour2 = m_tfLeftTime.Find("Hour/2").GetComponent<UILabel>();
        m_labHour1 = m_tfLeftTime.Find("Hour/1").GetComponent<UILabel>();
        m_labMinute2 = m_tfLeftTime.Find("Minute/2").GetComponent<UILabel>();
        m_labMinute1 = m_tfLeftTime.Find("Minute/1").GetComponent<UILabel>();
        m_labSecond2 = m_tfLeftTime.Find("Second/2").GetComponent<UILabel>();
        m_labSecond1 = m_tfLeftTime.Find("Second/1").GetComponent<UILabel>();
        m_pool = new Utils.SimplePool<UIFishKingRankItem>(m_tfRankItem);
    }

    void OnEnable()
    {
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, OnClose);

        m_toggleGold.value = true;
        // Resetting to an invalid type lets the next call pass the same-type check in
        // OnToggleClick, so the gold ranking reloads each time the window opens.
        m_fishType = (FishType)(-1);
        OnToggleClick(FishType.FishKing_Gold);

        changeMu = false;
        if (MusicMngr.Instance().PreBG != EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR)
        {
            changeMu = true;
            Singleton<FishKingMgr>.Instance().m_preBG = MusicMngr.Instance().PreBG;
            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR);
        }
    }

    void Start()
    {
        m_scrollView.ResetPosition();
    }

    void OnClose(object obj)
    {
        m_toggleGold.value = true;
        Utils.SetActive(transform, false);

        if (changeMu)
        {
            MusicMngr.Instance().PlayBGM(Singleton<FishKingMgr>.Instance().m_preBG);
        }


    }

    void OnToggleClick(FishType fishType)
    {
        // Clicking the tab that is already shown does not request the ranking again.
        if (m_fishType == fishType)
            return;
        m_fishType = fishType;
        m_fishKingInfo.InitView((int)m_fishType);

        m_rankType = EN_RANKLSITTYPE.FISHKING_GOLD;
        switch (fishType)
        {
            case FishType.FishKing_Gold:
                break;
            case FishType.FishKing_Diamond:
                m_rankType = EN_RANKLSITTYPE.FISHKING_DIAMOND;
                break;
            case FishType.FishKing_Bomb:
                m_rankType = EN_RANKLSITTYPE.FISHKING_BOMB;
                break;
            case FishType.FishKing_Nuclear:
                m_rankType = EN_RANKLSITTYPE.FISHKING_NUCLEAR;
                break;
        }

        // The callback reads m_rankType when it runs, not when it was requested; res is not used,
        // and all data comes from RankMgr.Data.
        Singleton<RankMgr>.Instance().getRankListInfo(m_rankType, res =>
            {
                Player player = Singleton<GameMgr>.Instance().Self;
                List<RankItem> rankItems = Singleton<RankMgr>.Instance().Data[m_rankType].rankItems;
                int selfRank = -1;
                Item selfAward = null;
                // When the list is null the pool is not cleared, and the previous rows stay on
                // screen.
                if (rankItems != null)
                {
                    m_pool.DestoryAll();

                    foreach (RankItem rankItem in rankItems)
                    {
                        int rank = rankItems.IndexOf(rankItem) + 1;
                        var item = m_pool.Create(rank.ToString(),m_grid.transform, Vector3.zero, rank.ToString());
                        item.InitView(rankItem, rank, m_rankType == EN_RANKLSITTYPE.FISHKING_GOLD);
                        // The player's own entry supplies the rank and award for the self row; if
                        // it is absent, selfRank stays -1 and selfAward stays null.
                        if (player.Uid == rankItem.UID)
                        {
                            selfRank = rank;
                            selfAward = rankItem.Award;
                        }
                    }

                    m_grid.Reposition();
                    m_scrollView.ResetPosition();
                }

                long selfScore = (long)Singleton<RankMgr>.Instance().Data[m_rankType].selfScore;
                // The self row is built from the local player's data plus the score from RankMgr,
                // whether or not the player appears in the list.
                m_selfRank.InitView(new RankItem(player.Uid, player.Icon, player.NickName, player.VIP, selfScore, player.Title, selfAward), selfRank, m_rankType == EN_RANKLSITTYPE.FISHKING_GOLD);

                RankItem lastWeekRankItem = Singleton<RankMgr>.Instance().Data[m_rankType].lastWeekChampion;
                if (lastWeekRankItem != null)
                {
                    m_lastWeekHeadPortrait.spriteName = Utils.GetFaceId(lastWeekRankItem.Icon);
                    m_lastWeekHeadFrame.spriteName = Utils.GetHeadFrame(lastWeekRankItem.Title);
                    m_lastWeekVipLevel.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), lastWeekRankItem.Vip);
                    // CheckTextVip decides between the real name and a localized name built from
                    // the UID.
                    if (Utils.CheckTextVip())
                    {
                        m_lastWeekName.text = lastWeekRankItem.Name;
                    }
                    else
                    {
                        m_lastWeekName.text = Localization.Get("TEXT_PLAYERNICKNAME",lastWeekRankItem.UID);
                    }

                    Utils.SetActive(m_lastWeekAward.transform, lastWeekRankItem.Award != null);
                    if (lastWeekRankItem.Award != null)
                    {
                        ItemTemplate template = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[lastWeekRankItem.Award.ItemTemplateId];
                        if (template != null)
                        {
                            m_lastWeekAward.spriteName = template.Icon;
                        }
                        // Item 1001 is formatted with FormartGoldNum; any other item shows its raw
                        // count.
                        if (lastWeekRankItem.Award.ItemTemplateId == 1001)
                        {
                            m_lastWeekNumber.text = Utils.FormartGoldNum(lastWeekRankItem.Award.Num);
                        }
                        else
                        {
                            m_lastWeekNumber.text = lastWeekRankItem.Award.Num.ToString();
                        }
                    }
                }

                m_byjyCaiJinTime = Singleton<RankMgr>.Instance().Data[m_rankType].rankData.remainTime;

                // The prize pool's parent is visible only on the gold tab, and only that tab
                // refreshes the digits.
                Utils.SetActive(m_tfAwardPool.parent, m_rankType == EN_RANKLSITTYPE.FISHKING_GOLD);
                if (m_rankType == EN_RANKLSITTYPE.FISHKING_GOLD)
                    ShowCaiJin(Singleton<RankMgr>.Instance().Data[m_rankType].rankData.awardPoolValue);
            }, false
        );
    }

    /// <summary>
    /// Writes the value as ten zero-padded digits into children "1" to "10", with child 1 taking
    /// the last digit. For 12345 the string is "0000012345": child 1 shows 5, child 5 shows 1 and
    /// children 6 to 10 show 0.
    /// </summary>
    void ShowCaiJin(ulong number)
    {
        //彩金值
        string caiJinNumStr = string.Format("{0:D10}", number);
        for (int i = 1; i <= 10; i++)
        {
            m_tfAwardPool.Find(i.ToString()).Find("Label").GetComponent<UILabel>().text = caiJinNumStr[10 - i].ToString();
        }
    }

    /// <summary>
    /// Coroutine that counts each digit label up from 0 to its target digit, starting with the
    /// units label, at 0.05 s per step plus a 0.05 s pause per label.
    /// </summary>
    IEnumerator TurnToNumber(ulong number)
    {
        string caiJinNumStr = string.Format("{0:D10}", number);
        for (int i = 1; i <= 10; i++)
        {
            UILabel label = m_tfAwardPool.Find(i.ToString()).Find("Label").GetComponent<UILabel>();

            int one = Utils.TryParseIntDefault(caiJinNumStr[10 - i].ToString(), 0);
            for (int j = 0; j <= one; j++)
            {
                label.text = j.ToString();

                yield return new WaitForSeconds(0.05f);
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    #region 捕鱼
    private UILabel m_labDay1;
    private UILabel m_labHour2;
    private UILabel m_labHour1;
    private UILabel m_labMinute2;
    private UILabel m_labMinute1;
    private UILabel m_labSecond2;
    private UILabel m_labSecond1;
    private void ShowTime(int time)
    {
        // Negative times and a hidden timer leave the labels unchanged.
        if (time < 0)
        {
            return;
        }

        if (!m_tfLeftTime.gameObject.activeInHierarchy)
            return;

        // Days go into one label, and hours, minutes and seconds into a tens and a units label
        // each. For 93784 s this gives 1 day, hours 0 and 2, minutes 0 and 3, and seconds 0 and 4.
        TimeSpan ts = TimeSpan.FromSeconds(time);

        m_labDay1.text = ts.Days.ToString();

        m_labHour2.text = (ts.Hours / 10).ToString();
        m_labHour1.text = (ts.Hours % 10).ToString();

        m_labMinute2.text = (ts.Minutes / 10).ToString();
        m_labMinute1.text = (ts.Minutes % 10).ToString();

        m_labSecond2.text = (ts.Seconds / 10).ToString();
        m_labSecond1.text = (ts.Seconds % 10).ToString();
    }

    #endregion
    void Update()
    {
        if (m_byjyCaiJinTime > 0)
        {
            // The step counter runs down by frame time. The frame that takes it below zero resets
            // it to 1, removes one second and redraws, so the first redraw after loading comes
            // about a second later.
            if (m_byjyPerSecond >= 0)
            {
                m_byjyPerSecond -= Time.deltaTime * 1f;
            }
            else
            {
                m_byjyPerSecond = 1f;
                m_byjyCaiJinTime--;
                ShowTime(m_byjyCaiJinTime);
            }
        }
    }
}
