/*
 * Room-side panel for a fish king event with three pages: a live gold pool page, a page for a gold
 * award already won, and a prop page for diamond, bomb and nuclear fish. InitView picks the page
 * and may open the rank drawer. OnRefreshTime, fed by the UINotify_Fresh_Time message, then
 * renders FishKingMgr's cached CurrentInfo and requests fresh data every 15 seconds. It also pops
 * yield prompts at minute marks, and on expiry it closes the panel and claims the gold award.
 * Awake wires up the claim button, the room quit handler and the rank drawer buttons.
 */
using FrameWork;
using UnityEngine;

public class UIFishKingRoomInfo : MonoBehaviour
{

    /// <summary>
    /// The page being shown; InitView sets it and OnRefreshTime branches on it.
    /// </summary>
    public enum PageType
    {
        GoldAward,
        GetAward,
        PropAward
    }

    public UILabel[] RankItems;

    /// <summary>
    /// Static, so every instance shares it; the 0 value marks "window not started yet".
    /// </summary>
    private static float m_lastRefreshTime = 0;
    private float m_updateTime = 15f;

    [NguiBufField(0)]
    private Transform m_tfGoldAward;

    [NguiBufField(1)]
    private Transform m_tfGetAward;

    [NguiBufField(2)]
    private Transform m_tfPropAward;

    [NguiBufField(3)]
    private UILabel m_labGoldTime;

    [NguiBufField(4)]
    private UILabel m_labGoldNum;

    [NguiBufField(5)]
    private Transform m_tfGetGold;

    [NguiBufField(6)]
    private Transform m_tfOpenRank;

    [NguiBufField(7)]
    private UILabel m_labSelfRank;

    [NguiBufField(8)]
    private UILabel m_labSelfScore;

    [NguiBufField(9)]
    private UILabel m_labGetGoldAward;

    [NguiBufField(10)]
    private UISprite m_labFishName;

    [NguiBufField(11)]
    private UISprite m_spFishAward;

    [NguiBufField(12)]
    private UILabel m_labPropTime;

    [NguiBufField(13)]
    private TweenPosition m_twPos;

    [NguiBufField(14)]
    private UISprite m_spCaistate;

    [NguiBufField(15)]
    private UISprite m_spPropstate;

    [NguiBufField(16)]
    private UIWidget m_tfRank;

    [NguiBufField(17)]
    private Transform m_tfCloseRank;

    private PageType m_page;

    /// <summary>
    /// Whether the rank drawer is open; only PushRank changes it.
    /// </summary>
    private bool IsOpenRank;
    private FishType m_fishType;

    private long m_targetGoldAward = -1L;
    private long m_step = -1L;

    private void Awake()
    {
        IsOpenRank = false;
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfGetGold, (go) =>
        {
            // The callback hides the panel on both success and failure. Only success shows the
            // award pop, using the SingleAward that FishKingMgr holds at that moment.
            Singleton<FishKingMgr>.Instance().GetGoldAward(true, (isSuccess) =>
            {
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Close_FishKingInfo, false);
                if (isSuccess)
                {
                    var item = Singleton<FishKingMgr>.Instance().SingleAward;
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(item.ItemTemplateId, item.Num, null, false);
                }
            });
        });
        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuitRoom);
        Utils.OnClick(m_tfOpenRank, o => PushRank());
        // The close button only closes, so clicking it while the drawer is shut does nothing.
        Utils.OnClick(m_tfCloseRank, o =>
        {
            if (IsOpenRank)
                PushRank();
        });

        Utils.OnClick(m_tfPropAward, o =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_FishKingRanking, true);
        });
    }

    /// <summary>
    /// Toggles the rank drawer through alpha rather than activation, and shows the close button
    /// only while the drawer is open.
    /// </summary>
    void PushRank()
    {
        if (!IsOpenRank)
        {
            IsOpenRank = true;
            m_tfRank.alpha = 1f;
            Utils.SetActive(m_tfCloseRank, true);
        }
        else
        {
            IsOpenRank = false;
            m_tfRank.alpha = 0f;
            Utils.SetActive(m_tfCloseRank, false);
        }
    }

    /// <summary>
    /// Target of delayed Invoke calls. It closes the drawer only if it is still open, so a drawer
    /// the user already closed is not reopened.
    /// </summary>
    void AutoPushRank()
    {
        if (IsOpenRank)
        {
            PushRank();
        }
    }

    void OnEnable()
    {
        // Rank texts are blanked while the gold page is showing, so values from an earlier event
        // don't appear before the first refresh.
        if (m_tfGoldAward.gameObject.activeInHierarchy)
        {
            foreach (var item in RankItems)
            {
                item.text = string.Empty;
            }

            m_labSelfRank.text = string.Empty;
            m_labSelfScore.text = string.Empty;
        }
    }

    public void InitView(FishType fishType, bool isGetAward)
    {
        m_spCaistate.spriteName = "text_ywzt_02";
        m_spPropstate.spriteName = "text_ywzt_02";
        // Resets the shared timer so the next gold tick opens a new 15 second window.
        m_lastRefreshTime = 0;
        if (fishType == FishType.FishKing_Gold)
        {
            m_page = isGetAward ? PageType.GetAward : PageType.GoldAward;
            if (isGetAward)
            {
                m_labGetGoldAward.text = ((ulong)Singleton<FishKingMgr>.Instance().SingleAward.Num).formatMoney().ToString();
            }

            //此处判断是不是发送完奖励，然后自己打开龙王，才做排行展示的动作
            if (m_fishType != FishType.FishKing_Gold && m_page == PageType.GoldAward)
            {
                // m_fishType still holds the previous call's type here, so the drawer opens
                // automatically only when switching onto the gold page from another type. With the
                // rookie mission UI up, the drawer opens after 2 s and closes after 5 s; otherwise
                // it opens now and closes after 3 s. Either way it stays open for 3 s.
                m_tfRank.alpha = 0f;
                Utils.SetActive(m_tfCloseRank, false);
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.ROOKIEMISSION))
                {
                    Invoke("AutoPushRank", 5f);
                    Invoke("PushRank", 2f);
                }
                else
                {
                    Invoke("AutoPushRank", 3f);
                    PushRank();
                }

            }
        }
        else
        {
            m_page = PageType.PropAward;
            switch (fishType)
            {
                case FishType.FishKing_Diamond:
                    m_labFishName.spriteName = "text_ywcj_03";
                    m_spFishAward.spriteName = "ZuanShi";
                    break;
                case FishType.FishKing_Bomb:
                    m_labFishName.spriteName = "text_ywcj_04";
                    m_spFishAward.spriteName = "QuanPingIcon";
                    break;
                case FishType.FishKing_Nuclear:
                    m_labFishName.spriteName = "text_ywcj_02";
                    m_spFishAward.spriteName = "icon_nuclearbomb";
                    break;
            }
        }
        // Must stay after the comparison above, which needs the previous type.
        m_fishType = fishType;


        Utils.SetActive(m_tfGoldAward, m_page == PageType.GoldAward);
        Utils.SetActive(m_tfGetAward, m_page == PageType.GetAward);
        Utils.SetActive(m_tfPropAward, m_page == PageType.PropAward);
        // The info tween is held back while the rookie mission UI is showing.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.ROOKIEMISSION))
            PopInfo();
        Utils.Notify(UIGameMsgType.UINotify_Close_FishKingInfo, true);
    }

    public void PopInfo()
    {
        m_twPos.PlayForward();
    }

    public void PushInfo()
    {
        m_twPos.PlayReverse();
    }

    void OnRefreshDie(object obj)
    {
        m_spCaistate.spriteName = "text_ywzt_03";
        m_spPropstate.spriteName = "text_ywzt_03";
    }

    void OnRefreshTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (m_page == PageType.GetAward)
        {
            return;
        }

        // Only FISHKINGCURRENT clocks are handled; ticks with any other key are ignored.
        var time = (Clock)obj;
        if (time.Key != EN_CLOCK_TYPE.FISHKINGCURRENT)
        {
            return;
        }


        if (time.leftSecond > 0)
        {
            switch (m_page)
            {
                case PageType.GoldAward:
                    var time1 = Time.time;
                    // The first tick after a reset starts the window. Once more than 15 seconds
                    // have passed, a fresh request is sent and that tick draws nothing; every
                    // other tick draws the cached CurrentInfo.
                    if (m_lastRefreshTime == 0)
                    {
                        m_lastRefreshTime = time1;
                    }
                    if (time1 - m_lastRefreshTime > m_updateTime)
                    {
                        m_lastRefreshTime = time1;
                        Singleton<FishKingMgr>.Instance().GetCurrentInfo(m_fishType);
                    }
                    else
                    {
                        var info = Singleton<FishKingMgr>.Instance().CurrentInfo;
                        m_labGoldNum.text = info.goldAward.formatMoney();
                        m_labGoldTime.text = time.leftSecond.FomatTime();
                        for (int i = 0; i < RankItems.Length; i++)
                        {
                            // Labels beyond the received list read "0"; with 3 entries and 5
                            // labels, labels 3 and 4 show "0".
                            if (i > info.rankList.Count - 1)
                            {
                                RankItems[i].text = "0";
                            }
                            else
                            {
                                RankItems[i].text = info.rankList[i].ToString();
                            }
                        }

                        m_labSelfRank.text = info.selfRank <= 0 ? string.Empty : info.selfRank.ToString();
                        m_labSelfScore.text = info.selfScore.formatMoney();
                    }
                    break;
                case PageType.PropAward:
                    m_labPropTime.text = time.leftSecond.FomatTime();
                    break;
            }

            // Starts the UICountDown on this object when exactly 10 seconds remain.
            if (time.leftSecond == 10)
            {
                transform.GetComponent<UICountDown>().OnStart(10);
            }

            // Catches ticks within one frame's deltaTime of 240, 180, 120 or 60 seconds left, and
            // shows the yield popup only while the fish is alive.
            if ((time.leftSecond >= 240 - Time.deltaTime && time.leftSecond <= 240 + Time.deltaTime) ||
                 (time.leftSecond >= 180 - Time.deltaTime && time.leftSecond <= 180 + Time.deltaTime) ||
                 (time.leftSecond >= 120 - Time.deltaTime && time.leftSecond <= 120 + Time.deltaTime) ||
                 (time.leftSecond >= 60 - Time.deltaTime && time.leftSecond <= 60 + Time.deltaTime))
            {
                if (Singleton<FishKingMgr>.Instance().IsAlive)
                {
                  var g=  MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPFISHKINGYIELD);
                    g.GetComponent<UIPopFishkingYield>().OpenView((int)Singleton<FishKingMgr>.Instance().CurrentFishType);
                }
            }
        }
        else
        {
            // GetAward pages returned earlier, so this always holds here, and the panel closes on
            // expiry for both remaining pages.
            if (m_page == PageType.GoldAward || m_page == PageType.PropAward)
            {
                Utils.Notify(UIGameMsgType.UINotify_Close_FishKingInfo, false);
                Utils.SetActive(transform, false);
            }

            if (m_page == PageType.GoldAward)
            {
                // Only the gold page claims an award on expiry, passing false and no callback.
                Singleton<FishKingMgr>.Instance().GetGoldAward(false);
            }

            // A fish still alive when the time runs out opens the attack end popup.
            if (Singleton<FishKingMgr>.Instance().IsAlive)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPFISHKINGATTACKEND);
            }
        }
    }

    /// <summary>
    /// Leaving the room hides the panel, resets FishKingMgr and stops the FISHKINGCURRENT clock
    /// that drives OnRefreshTime.
    /// </summary>
    void OnQuitRoom(object obj)
    {
        Utils.SetActive(transform, false);
        Singleton<FishKingMgr>.Instance().InitData();
        Clock.StopClock(EN_CLOCK_TYPE.FISHKINGCURRENT);
    }
}
