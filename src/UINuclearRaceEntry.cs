/*
 * Drives the nuclear race lobby popup. Each time it is enabled it resets the rank scroll,
 * refreshes the challenge button, may queue a first-time guide page, and fires three asynchronous
 * MatchRoomMgr requests. Their success callbacks fill in the weekly champion, the daily scores and
 * date together with the pooled daily rank rows, and the award badge. Two registered notifications
 * re-run the badge and button logic later. The music saved in OnEnable is restored in OnBackEvent,
 * and OnChallenge checks cost and money before asking NetMgr to sit down in room template 1060.
 */
using FrameWork;
using System;
using UnityEngine;

public class UINuclearRaceEntry : UIPopView
{
    [NguiBufField, SerializeField]
    UILabel m_labWeekTopScore;

    [NguiBufField, SerializeField]
    UILabel m_labDayTopScore;

    [NguiBufField, SerializeField]
    UILabel m_labDayRank;

    [NguiBufField, SerializeField]
    UILabel m_labDate;

    [NguiBufField, SerializeField]
    Transform m_tfWeekRank;

    [NguiBufField, SerializeField]
    Transform m_tfDes;

    [NguiBufField, SerializeField]
    Transform m_tfAward;

    [NguiBufField, SerializeField]
    Transform m_tfChallenge;

    [NguiBufField, SerializeField]
    Transform m_tfClose;

    [NguiBufField, SerializeField]
    Transform m_tfDiamondChallenge;

    [NguiBufField, SerializeField]
    UIScrollView m_rankScrollview;

    [NguiBufField, SerializeField]
    UIGrid m_rankGrid;

    [NguiBufField, SerializeField]
    Transform m_tfNuclearRankItem;

    [NguiBufField, SerializeField]
    UINuclearRankItem m_tfWeekChampion;

    [NguiBufField, SerializeField]
    Transform m_tfAwardNew;

    /// <summary>
    /// Pool of daily rank rows cloned from m_tfNuclearRankItem; InitNuclearRank empties it and
    /// refills it on every successful daily request.
    /// </summary>
    Utils.SimplePool<UINuclearRankItem> m_NuclearRankPool;

    /// <summary>
    /// Background music that was playing before this popup opened; OnEnable sets it and OnBackEvent
    /// replays it.
    /// </summary>
    EN_MUSIC_TYPE m_preBG;

    private GuideMgr m_guideMgr;

    void Awake()
    {
        // Must run first, because it fills the tagged fields that every following line uses.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_guideMgr = Singleton<GuideMgr>.Instance();

        m_NuclearRankPool = new Utils.SimplePool<UINuclearRankItem>(m_tfNuclearRankItem);

        // Rows are ordered by comparing their GameObject names, which InitNuclearRank sets to each
        // row's template key string.
        m_rankGrid.sorting = UIGrid.Sorting.Custom;
        m_rankGrid.onCustomSort = SortGuildNuclearRank;
        Utils.OnClick(m_tfWeekRank, delegate (GameObject go)
        {
            // 打开排行榜界面
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearRaceRank, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfAward, delegate (GameObject go)
        {
            // 打开排行榜奖励界面
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearRaceAward, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfChallenge, OnChallenge, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // 注册任务报奖励通知
        Utils.Register(UIGameMsgType.UINotify_Update_NuclearRaceAwardNew, this, CheckAwardNew);
        // Lets other code refresh the challenge button through UINotify_Update_NuclearRaceEntry
        // while the popup stays open.
        Utils.Register(UIGameMsgType.UINotify_Update_NuclearRaceEntry, this, InitChallengeBtnShow);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Reset so that a reopened popup starts at the top of the list.
        m_rankScrollview.ResetPosition();

        InitView();

        // Captured before PlayBGM replaces it, so OnBackEvent can restore the earlier track.
        m_preBG = MusicMngr.Instance().PreBG;
        MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_NEW_LEADERBOARD, true);
    }

    protected override void OnBackEvent(object obj)
    {
        // Closing on one of the three nuclear race guide pages hands control back to the guide:
        // CheckQuery runs and the new-player guide view is notified.
        if (m_guideMgr.m_curGuidePage == GuidePage.NuclearRace_11 || m_guideMgr.m_curGuidePage == GuidePage.NuclearRace_12 || m_guideMgr.m_curGuidePage == GuidePage.NuclearRace_13)
        {
            m_guideMgr.CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
        }
        MusicMngr.Instance().PlayBGM(m_preBG, true);
        base.OnBackEvent(obj);
    }

    // 界面显示刷新
    public void InitView()
    {
        InitChallengeBtnShow();

        //当首次进入核弹赛时 提示
        if (m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstMatch)
        {
            // The flag is cleared and saved before the page is queued, so the hint is queued only
            // for the first match.
            m_guideMgr.IsFirstMatch = false;
            m_guideMgr.SetGuideStatus();
            m_guideMgr.AddQuery(GuidePage.NuclearRace_11);
        }

        // 请求本周排行榜数据
        Singleton<MatchRoomMgr>.Instance().GetNuclearRankWeekly(delegate (bool res)
        {
            if (res)
            {
                // Runs only when the request succeeds; on failure the labels keep their earlier
                // values.
                m_labWeekTopScore.text = Singleton<MatchRoomMgr>.Instance().MatchRankSelfInfo.WeekScore.ToString();

                // With no weekly entries the champion row is still drawn, and the null makes it
                // show the placeholder name and an empty score.
                if (Singleton<MatchRoomMgr>.Instance().MatchRoomRankWeekList.Count == 0)
                {
                    InitWeekChampion(null);
                }
                else
                {
                    InitWeekChampion(Singleton<MatchRoomMgr>.Instance().MatchRoomRankWeekList[0]);
                }
            }
        });

        // 请求当日排行榜数据
        Singleton<MatchRoomMgr>.Instance().GetNuclearRankDaily(delegate (bool res)
        {
            if (res)
            {
                m_labDayTopScore.text = Singleton<MatchRoomMgr>.Instance().MatchRankSelfInfo.DayScore.ToString();
                m_labDayRank.text = Singleton<MatchRoomMgr>.Instance().MatchRankSelfInfo.DayRank.ToString();
                // Uses the second and third '-'-separated fields of the date string, so the string
                // needs at least two dashes or the Split indexing throws.
                m_labDate.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_ENTRY_04"), Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayDate.Split('-')[1], Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayDate.Split('-')[2]);
                // The rows are rebuilt here because the daily front and behind lists they read are
                // filled by this request.
                InitNuclearRank();
            }
        });

        // 请求奖励任务列表
        Singleton<MatchRoomMgr>.Instance().GetNuclearRankAwardList(delegate (bool res)
        {
            if (res)
            {
                CheckAwardNew();
            }
        });
    }

    public void CheckAwardNew(object obj = null)
    {
        // The badge shows if any award in the list has Finish status; an empty list hides it.
        bool isSign = false;
        foreach (MatchRoomAward i in Singleton<MatchRoomMgr>.Instance().MatchRoomAwardList)
        {
            if (i.Status == MatchAwardStatus.Finish)
            {
                isSign = true;
                break;
            }
        }
        Utils.SetActive(m_tfAwardNew, isSign);
    }

    int SortGuildNuclearRank(Transform a, Transform b)
    {
        return a.name.CompareTo(b.name);
    }

    public void InitChallengeBtnShow(object obj = null)
    {
        // The diamond widget is hidden and the label is shown again first, so an earlier Diamond
        // state does not linger after the status changes.
        Utils.SetActive(m_tfDiamondChallenge, false);
        UILabel label = (m_tfChallenge.Find("Label")).GetComponent<UILabel>();
        Utils.SetActive(m_tfChallenge.Find("Label"), true);
        // Checked in priority order: Close, then Maintain unless already racing, then OnRacing,
        // Diamond and Free. For example, Maintain while OnRacing skips the second branch and shows
        // the racing text.
        if (Singleton<MatchRoomMgr>.Instance().RoomInfo.Status == MatchRoomStatus.Close)
        {
            label.text = "TEXT_NUCLEAR_BUTTON_RACECLOSE";
        }
        else if (Singleton<MatchRoomMgr>.Instance().RoomInfo.Status == MatchRoomStatus.Maintain && Singleton<MatchRoomMgr>.Instance().ChallengeStatus != MatchChallengeStatus.OnRacing)
        {
            label.text = "TEXT_NUCLEAR_BUTTON_RACECLOSE";
        }
        else if (Singleton<MatchRoomMgr>.Instance().ChallengeStatus == MatchChallengeStatus.OnRacing)
        {
            label.text = "TEXT_NUCLEAR_BUTTON_RACING";
        }
        else if (Singleton<MatchRoomMgr>.Instance().ChallengeStatus == MatchChallengeStatus.Diamond)
        {
            //显示钻石挑战按钮
            Utils.SetActive(m_tfChallenge.Find("Label"), false);
            // The number shown is the current room's JoinCost.Num.
            Utils.SetActive(m_tfDiamondChallenge, true);
            (m_tfDiamondChallenge.Find("Num")).GetComponent<UILabel>().text = Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num.ToString();
        }
        else if (Singleton<MatchRoomMgr>.Instance().ChallengeStatus == MatchChallengeStatus.Free)
        {
            label.text = "TEXT_NUCLEAR_BUTTON_FREECHALLENGE";
        }
    }

    void InitWeekChampion(MatchRankPlayerInfo _firstWeekInfo)
    {
        // The champion row always uses weekly template key 1.
        NuclearMatchWeeklyRankTemplate itRank = TemplateMgr<NuclearMatchWeeklyRankTemplateMgr, NuclearMatchWeeklyRankTemplate>.Dic[1];
        m_tfWeekChampion.InitViewWeekRank(itRank, _firstWeekInfo);
    }

    void InitNuclearRank(object obj = null)
    {
        // Returns all earlier rows to the pool before rebuilding.
        m_NuclearRankPool.DestoryAll();

        // Walks template keys 1 through Count, so the daily templates must be keyed contiguously
        // from 1 for every Dic[i] lookup to succeed.
        for (int i = 1; i < TemplateMgr<NuclearMatchDailyRankTemplateMgr, NuclearMatchDailyRankTemplate>.Dic.GetTotalDic.Count + 1; i++)
        {
            UINuclearRankItem item = m_NuclearRankPool.Create(i.ToString(), m_rankGrid.transform, Vector3.zero, i.ToString());

            NuclearMatchDailyRankTemplate itRank = TemplateMgr<NuclearMatchDailyRankTemplateMgr, NuclearMatchDailyRankTemplate>.Dic[i];
            // Keys 1 to 5 take players from the front list at index i-1, and keys 6 and up take
            // them from the behind list at index i-6. For example, i = 7 reads behind[1]; if the
            // behind list holds only one player, null is passed and the row shows the placeholder.
            if (i < 6)
            {
                item.InitViewDayRank(itRank, i - 1 < Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayFrontList.Count ? Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayFrontList[i - 1] : null);
            }
            else
            {
                item.InitViewDayRank(itRank, i - 6 < Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayBehindList.Count ? Singleton<MatchRoomMgr>.Instance().MatchRoomRankDayBehindList[i - 6] : null);
            }
        }
        // Repositioning after every row exists applies the custom name sort once, and the scroll
        // view is then reset to the top.
        m_rankGrid.Reposition();

        m_rankScrollview.ResetPosition();
    }


    void OnChallenge(UnityEngine.Object obj)
    {
        // Acts only when the player is not already racing and the room is OPEN; otherwise it just
        // hides the popup.
        if (Singleton<MatchRoomMgr>.Instance().ChallengeStatus != MatchChallengeStatus.OnRacing && Singleton<MatchRoomMgr>.Instance().RoomInfo.Status == MatchRoomStatus.OPEN)
        {
            if (Singleton<MatchRoomMgr>.Instance().ChallengeStatus == MatchChallengeStatus.Diamond)
            {
                // Diamond challenges must afford the join cost; if CheckCostItem fails, the method
                // returns without hiding the view.
                if (!Utils.CheckCostItem(Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.ItemTemplateId, Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num))
                {
                    return;
                }
            }
            RoomTemplate mRoomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1060];
            // Limit key "1004" gives a minimum Money; below it, a popup shows the required amount
            // and the view stays open.
            if (mRoomTemplate.Limit.ContainsKey("1004") && Singleton<GameMgr>.Instance().Self.Money < Utils.GetULong(mRoomTemplate.Limit, "1004", 0))
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("UNLOCK_MONEY_MIN", Utils.GetULong(mRoomTemplate.Limit, "1004", 0).ToString());
                return;
            }
            // While a game is running, the current room is left first and the sit-down request is
            // sent only from the quit callback, so the two requests run in order.
            if (Singleton<GameMgr>.Instance().IsPlaying)
            {
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(
                    delegate ()
                    {
                        MonoSingleton<NetMgr>.Instance().RequestSitdown(1060);
                    }
                    , true);
            }
            else
            {
                MonoSingleton<NetMgr>.Instance().RequestSitdown(1060);
            }
        }
        // Reached after a sit-down request or when the first condition fails; the early returns
        // above skip it.
        Utils.SetActive(transform, false);
    }
}
