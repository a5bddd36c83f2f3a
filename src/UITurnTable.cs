/*
 * Daily turntable view for a seven-day login cycle. Awake binds the marked fields through NguiBuf,
 * caches the child widgets and hooks the rotation tween's finish to GetAward. OnEnable recomputes
 * spin counts in Init and reloads data. A spin asks the server for gainPanReward, stores the
 * result code and index, and rotates the wheel to that slot. When the rotation ends, GetAward
 * shows the prize at that index in today's template. A winners ticker fed by panRewardBigHistory
 * starts at most one scrolling label every 0.8 seconds. Entries that have finished scrolling are
 * queued again for replay once new history runs out.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

public class UITurnTable : UIActionBase
{
    /// <summary>
    /// Each NguiBufField number is the slot NguiBuf.DeSerilize uses in Awake to fill that field.
    /// </summary>
    [NguiBufField(new int[] { 0 })]
    private TweenRotation m_RotateTween;
    [NguiBufField(new int[] { 1 })]
    private Transform m_TodaycenterButton;
    [NguiBufField(new int[] { 2 })]
    private UILabel m_TodayLabel;
    [NguiBufField(new int[] { 3 })]
    private UILabel m_Todaytimes;
    [NguiBufField(new int[] { 4 })]
    private Transform m_BackButton;
    [NguiBufField(new int[] { 5 })]
    private Transform m_WinnersGrid;
    [NguiBufField(new int[] { 6 })]
    private Transform m_TodayAwardGrid;
    [NguiBufField(new int[] { 7 })]
    private Transform m_TodayButton;
    [NguiBufField(new int[] { 8 })]
    private Transform m_TomorrowButton;
    [NguiBufField(new int[] { 9 })]
    private Transform m_TableToday;
    [NguiBufField(new int[] { 10 })]
    private Transform m_TableTomorrow;
    [NguiBufField(new int[] { 11 })]
    private Transform m_TomorrowCenterButton;
    [NguiBufField(new int[] { 12 })]
    private UILabel m_TodayfullTime;
    [NguiBufField(new int[] { 13 })]
    private UILabel m_TomorrowLabel;
    [NguiBufField(new int[] { 14 })]
    private Transform m_TomorrowAward;
    [NguiBufField(new int[] { 15 })]
    private UIGrid m_BigAwardsGrid;
    [NguiBufField(new int[] { 16 })]
    private TweenAlpha m_TodayAwards;
    [NguiBufField(new int[] { 17 })]
    private TweenAlpha m_TomorrowAwards;
    [NguiBufField(new int[] { 18 })]
    private UILabel m_TomorrowTimes;
    [NguiBufField(new int[] { 19 })]
    private UILabel m_BigLabel;
    [NguiBufField(new int[] { 20 })]
    private UILabel m_TomorrowFullTime;
    [NguiBufField(new int[] { 21 })]
    private Transform m_TodayBG;
    [NguiBufField(new int[] { 22 })]
    private Transform m_TomorrowBG;
    [NguiBufField(new int[] { 23 })]
    private Transform m_DayButton;


    /// <summary>
    /// Daily spin allowance; Init replaces this starting value with 2 for VIP players and 1 for
    /// everyone else.
    /// </summary>
    private int leftRotateTimes = 10;
    /// <summary>
    /// Spins already used today, taken as UserPanTimes minus 1 and increased when a spin starts.
    /// </summary>
    private int RotateTimes;
    /// <summary>
    /// One-based login day (LoginDays + 1), used as the template key for today.
    /// </summary>
    private int m_today;


    private List<TweenPosition> TPList = new List<TweenPosition>();
    private List<UILabel> LBList = new List<UILabel>();
    /// <summary>
    /// PWDList holds history from the server not yet shown. PWDRecord collects entries that have
    /// finished scrolling so the ticker can loop.
    /// </summary>
    private Queue<PrizeWinnerData> PWDList = new Queue<PrizeWinnerData>();
    private Queue<PrizeWinnerData> PWDRecord = new Queue<PrizeWinnerData>();
    private List<UIItemIcon> TodayAward = new List<UIItemIcon>();
    private List<UIItemIcon> TomorowAward = new List<UIItemIcon>();
    private List<UIItemIcon> BigAwardItem = new List<UIItemIcon>();


    private TurnTableCode m_code;
    /// <summary>
    /// Zero-based index into today's Award list, as returned by the server.
    /// </summary>
    private int m_index;

    /// <summary>
    /// Seconds accumulated since the ticker last tried to start an entry.
    /// </summary>
    private float checkTime;

    TweenScale m_TS = null;

    private void Awake()
    {
        // Must run first, because the click bindings and GetChild read the fields it fills.
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_TodaycenterButton, Rotate, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_BackButton, Cancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // GetChild must come before GetData, since InitTableData writes into the icon lists
        // GetChild builds.
        GetChild();
        GetData();

        foreach (TweenPosition item in TPList)
        {
            Utils.SetActive(item, false);
        }
        // While this tween is enabled the wheel counts as spinning; Rotate, both page turns and
        // Cancel return early during that time.
        m_RotateTween.AddOnFinished(GetAward);

        Utils.OnClick(m_TodayButton, TurnPageToday, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_TomorrowButton, TurnPageTomorrow, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Init sets m_today, which GetData passes on to InitTableData.
        Init();
        GetData();

        // Each opening starts the wheel from zero rotation.
        m_RotateTween.from = Vector3.zero;
        m_RotateTween.value = Quaternion.identity;
    }

    private void Update()
    {
        checkTime += Time.deltaTime;
        if (checkTime >= 0.8)
        {
            checkTime = 0;
            PrizeWinnerShow();
        }
    }

    #region 逻辑处理
    public void Init()
    {
        // For example, LoginDays 0 gives day 1.
        m_today = Singleton<GameMgr>.Instance().Self.LoginDays + 1;
        if (Singleton<GameMgr>.Instance().Self.VIP > 0)
        {
            leftRotateTimes = 2;
        }
        else
        {
            leftRotateTimes = 1;
        }
        // For example, a VIP player with UserPanTimes 2 has RotateTimes 1 and the label shows 2 -
        // 1 = 1 spin left.
        RotateTimes = Singleton<GameMgr>.Instance().Self.UserPanTimes -1 ;
        m_Todaytimes.text = (leftRotateTimes - RotateTimes).ToString();

        m_TomorrowTimes.text = "0";
        m_TomorrowFullTime.text = leftRotateTimes.ToString();
        // If spins remain, the tomorrow page is set up before the today page so today ends up
        // visible; the day button is hidden and the center button's scale tween stays on.
        // Otherwise tomorrow ends visible (except on day 7), the day button shows and the pulse
        // stops.
        if (RotateTimes < leftRotateTimes)
        {
            TurnPageTomorrow(null);
            TurnPageToday(null);
            Utils.SetActive(m_DayButton, false);
            m_TS.enabled = true;

        }
        else
        {
            TurnPageToday(null);
            if (m_today != 7)
            {
                TurnPageTomorrow(null);
            }
            Utils.SetActive(m_DayButton, true);
            m_TS.enabled = false;
        }
    }

    private void GetChild()
    {
        m_TS = m_TodaycenterButton.GetComponent<TweenScale>();
        // Each winners-grid child supplies both a TweenPosition and a "Label", so TPList[i] and
        // LBList[i] always refer to the same row.
        for (int i = 0; i < m_WinnersGrid.childCount; i++)
        {
            TPList.Add(m_WinnersGrid.GetChild(i).GetComponent<TweenPosition>());
            LBList.Add(m_WinnersGrid.GetChild(i).Find("Label").GetComponent<UILabel>());
        }

        // Slot icons start hidden until InitTableData fills them; the number of children limits
        // how many awards can be shown.
        for (int i = 0; i < m_TodayAwardGrid.childCount; i++)
        {
            TodayAward.Add(m_TodayAwardGrid.GetChild(i).GetChild(0).GetComponent<UIItemIcon>());
            Utils.SetActive(TodayAward[i], false);
        }

        for (int i = 0; i < m_TomorrowAward.childCount; i++)
        {
            TomorowAward.Add(m_TomorrowAward.GetChild(i).GetChild(0).GetComponent<UIItemIcon>());
            Utils.SetActive(TomorowAward[i], false);
        }

        for (int i = 0; i < m_BigAwardsGrid.transform.childCount; i++)
        {
            BigAwardItem.Add(m_BigAwardsGrid.transform.GetChild(i).GetComponent<UIItemIcon>());
            Utils.SetActive(BigAwardItem[i].transform, false);
        }
    }

    private void TurnPageToday(object obj)
    {
        if (m_RotateTween.enabled) return;
        // A null argument means a call from code, which makes the fade effectively instant; a
        // click passes its object and gets a one-second fade.
        if (obj == null)
        {
            m_TodayAwards.duration = 0.00001f;
        }
        else
        {
            m_TodayAwards.duration = 1f;
        }
        Utils.SetActive(m_TodayBG, true);
        Utils.SetActive(m_TomorrowBG, false);
        Utils.SetActive(m_TodayButton, false);
        Utils.SetActive(m_TodaycenterButton.parent, true);
        Utils.SetActive(m_TomorrowCenterButton.parent, false);
        Utils.SetActive(m_TodayAwards.transform.parent, true);
        Utils.SetActive(m_TomorrowAwards.transform.parent, false);
        m_TodayAwards.@from = 0;
        m_TodayAwards.to = 1;
        m_TodayAwards.Replay();
        // Once today has faded in, the tomorrow panel is re-enabled at alpha 0 so it stays
        // invisible. The tomorrow button shows only before day 7.
        m_TodayAwards.SetOnFinished(delegate
        {
            Utils.SetActive(m_TomorrowAwards.transform.parent, true);
            Utils.SetActive(m_TomorrowButton, m_today < 7);
            m_TomorrowAwards.value = 0;
        });
        BigAwardShow();
    }

    private void TurnPageTomorrow(object obj)
    {
        if (m_RotateTween.enabled) return;

        if (obj == null)
        {
            m_TomorrowAwards.duration = 0.00001f;
        }
        else
        {
            m_TomorrowAwards.duration = 1f;
        }

        Utils.SetActive(m_TodayBG, false);
        Utils.SetActive(m_TomorrowBG, true);
        Utils.SetActive(m_TomorrowButton, false);
        Utils.SetActive(m_TodaycenterButton.parent, false);
        Utils.SetActive(m_TomorrowCenterButton.parent, true);
        Utils.SetActive(m_TodayAwards.transform.parent, false);
        Utils.SetActive(m_TomorrowAwards.transform.parent, true);
        m_TomorrowAwards.@from = 0;
        m_TomorrowAwards.to = 1;
        m_TomorrowAwards.SetOnFinished(delegate
        {
            Utils.SetActive(m_TodayAwards.transform.parent, true);
            Utils.SetActive(m_TodayButton, m_today < 7);
            m_TodayAwards.value = 0;
        });
        m_TomorrowAwards.Replay();
        BigAwardShow();
    }

    private void GetData()
    {
        // The reply arrives later and replaces both ticker queues; InitTableData below runs at
        // once without waiting for it.
        MonoSingleton<Net>.Instance().Request(RequestPro.panRewardBigHistory, null, delegate (JsonObject o)
        {
            Clear();

            PanRewardBigHistory pr = new PanRewardBigHistory(o);
            foreach (PrizeWinnerData item in pr.PWDList)
            {
                EnData(item);
            }
        });
        InitTableData(m_today);
    }

    private void InitTableData(int day)
    {
        // Fills one slot icon per award of today's template, in template order.
        TurnTableTemplate templateToday = TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>.Dic[m_today];
        if (templateToday != null)
        {
            for (int i = 0; i < templateToday.Award.Count; i++)
            {
                Utils.SetActive(TodayAward[i], true);
                TodayAward[i].Set(templateToday.Award[i]);
            }
        }
        this.m_TodayLabel.text = string.Format(Localization.Get("TEXT_TURNTABLE_003"), Utils.NumToChina(m_today));

        TurnTableTemplate templateTomorrow;
        // From day 7 on, the tomorrow page reuses day 7's template and label.
        if (m_today < 7)
        {
            templateTomorrow = TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>.Dic[m_today + 1];
            this.m_TomorrowLabel.text = string.Format(Localization.Get("TEXT_TURNTABLE_003"), Utils.NumToChina(m_today + 1));
        }
        else
        {
            templateTomorrow = TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>.Dic[m_today];
            this.m_TomorrowLabel.text = string.Format(Localization.Get("TEXT_TURNTABLE_003"), Utils.NumToChina(m_today));
        }
        if (templateTomorrow != null)
        {
            for (int i = 0; i < templateTomorrow.Award.Count; i++)
            {
                Utils.SetActive(TomorowAward[i], true);
                TomorowAward[i].Set(templateTomorrow.Award[i]);
            }
        }
    }

    private void Rotate(GameObject go)
    {
        if (m_RotateTween.enabled) return;
        // A spin is requested only while the allowance is not used up; otherwise a
        // TEXT_TURNTABLE_012 popup is shown.
        if (RotateTimes < leftRotateTimes)
        {
            MonoSingleton<Net>.Instance().Request(RequestPro.gainPanReward, null, delegate (JsonObject o)
            {
                GainPanReward pr = new GainPanReward(o);
                m_code = pr.code;
                m_index = pr.index;
                if (pr.code == TurnTableCode.FAIL)
                {
                    // A FAIL code skips the animation and goes straight to GetAward, which shows
                    // the failure popup.
                    GetAward();
                    return;
                }
                // The server index is zero-based, while PlayRotate expects a one-based slot.
                PlayRotate(pr.index + 1);
            });
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_TURNTABLE_012");
        }
    }

    private void PlayRotate(int index)
    {
        MusicMngr.Instance().Play("Sounds/UISound/047_LunPan");
        // Six full turns backwards plus an odd multiple of 22.5°, the midpoint of a 45° sector.
        // Index 1 gives -2160 + 22.5 = -2137.5; index 3 gives -2160 + 112.5 = -2047.5.
        float targets = -360 * 6 + (360f / 16) * (2 * index - 1);
        // Starting from the current angle reduced mod 360 lets each spin begin where the wheel
        // last stopped, with no visible jump.
        Vector3 from = new Vector3(0, 0, m_RotateTween.transform.localEulerAngles.z % 360);
        m_RotateTween.from = from;
        m_RotateTween.to = new Vector3(0, 0, targets);
        m_RotateTween.Replay();
        // Counted when the spin starts, so the remaining-spins label updates before the prize
        // appears.
        RotateTimes++;
        this.m_Todaytimes.text = (leftRotateTimes - RotateTimes).ToString();
    }

    private void BigAwardShow()
    {
        // Template id 100 holds the big-award showcase rather than a day's prizes.
        TurnTableTemplate Template = TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>.Dic[100];
        if (Template != null)
        {
            for (int i = 0; i < Template.BigAwardShow.Count; i++)
            {
                Utils.SetActive(BigAwardItem[i].transform, true);
                BigAwardItem[i].Set(Template.BigAwardShow[i], true);
            }
        }
        m_BigAwardsGrid.Reposition();
    }

    private void GetAward()
    {
        if (m_code == TurnTableCode.SUCCESS)
        {
            TurnTableTemplate turnTable = TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>.Dic[this.m_today];
            // Shows the prize only when the server index falls inside today's Award list.
            if (turnTable != null && m_index < turnTable.Award.Count && m_index >= 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(turnTable.Award[m_index].ItemTemplateId, turnTable.Award[m_index].Num, delegate ()
                {
                    // Runs when the award popup closes. If the allowance is used up, the day
                    // button appears and, except on day 7, the view moves to tomorrow; the boxed 0
                    // argument is not null, so that move uses the one-second fade.
                    if (this.RotateTimes >= leftRotateTimes)
                    {
                        Utils.SetActive(this.m_DayButton, true);
                        if (this.m_today != 7)
                        {
                            this.TurnPageTomorrow(0);
                        }
                        m_TS.enabled = false;

                    }
                    // On day 1, when the won item has template id 8201, a novice-login voucher
                    // popup opens as well.
                    if (this.m_today == 1 && turnTable.Award[m_index].ItemTemplateId == 8201)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateVoucherPop(UIVoucherPop.OpenType.NOVICE_LOGIN, 0, null);
                    }
                    // The view closes itself once no spins remain.
                    if (this.leftRotateTimes - this.RotateTimes <= 0)
                    {
                        Cancel(null);
                    }
                });
            }
            // Sent as soon as the award popup is created, so the hall button's badge updates
            // without waiting for that popup to close.
            Utils.Notify(UIGameMsgType.UINotify_Refresh_TurnTableButton);
        }
        else if (m_code == TurnTableCode.FAIL)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_TURNTABLE_013");
        }
    }

    private void EnData(PrizeWinnerData Pd)
    {
        // Enqueues only while the count is at most 50, so the queue holds no more than 51 entries.
        if (PWDList.Count > 50) return;
        PWDList.Enqueue(Pd);
    }

    private void PrizeWinnerShow()
    {
        // New history is shown first; once it is empty, the ticker cycles through PWDRecord.
        if (PWDList.Count > 0)
        {
            PlayPosTween(PWDList);
        }
        else if (PWDRecord.Count >= 0)
        {
            PlayPosTween(PWDRecord);
        }
    }

    private void PlayPosTween(Queue<PrizeWinnerData> pwdList)
    {
        for (int i = 0; i < TPList.Count; i++)
        {
            // Only the first idle row, one whose tween is disabled, receives an entry. If every
            // row is busy, the queue is left unchanged.
            if (TPList[i].enabled == false && pwdList.Count > 0)
            {
                RePlayPosTween(TPList[i], pwdList.Dequeue(), LBList[i]);
                return;
            }
        }
    }

    private void RePlayPosTween(TweenPosition Tp, PrizeWinnerData winerData, UILabel label)
    {
        Utils.SetActive(Tp, true);
        Tp.enabled = false;
        ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[winerData.itemID];
        if (item != null)
        {
            // Shows either the player's name or a localized nickname built from the uid, as
            // ServerSwitch decides, followed by the item name and amount.
            label.text =
              string.Format(Localization.Get("TEXT_TURNTABLE_008"),
              Singleton<ServerSwitch>.Instance().ShowPlayerName ? winerData.name : Localization.Get("TEXT_PLAYERNICKNAME", winerData.uid),
              item.Name,
              winerData.itemNum);

        }
        // The label scrolls from y -40 to y 180 over 5 seconds.
        Tp.from = new Vector3(0, -40, 0);
        Tp.to = new Vector3(0, 180, 0);
        Tp.duration = 5;
        Tp.Replay();

        Tp.SetOnFinished(delegate ()
        {
            // Finished entries go back into PWDRecord, so the history keeps looping while the view
            // is open.
            PWDRecord.Enqueue(winerData);
        });
    }

    private void Clear()
    {
        PWDList.Clear();
        PWDRecord.Clear();
    }
    #endregion


    #region 响应事件
    private void Cancel(object obj)
    {
        // Leaving is blocked while the wheel spins, so a spin's result cannot be skipped.
        if (this.m_RotateTween.enabled)
        {
            return;
        }
        // Empties both ticker queues so the next opening starts from fresh history.
        this.Clear();
        OnBackEvent(null);
    }
    #endregion
}
