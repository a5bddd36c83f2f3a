/*
 * Runs the in-room HUD for regular and related rooms. InitRoom binds the NguiBufField fields and
 * asks a brand-new player whether to take the guide. UIListener registers the notify callbacks.
 * ResetRoom recomputes the money limit, toggles room-specific panels, sets music, clears per-chair
 * effects and starts guide steps for room 1010. ResetRoom assigns gameMgr, m_player and m_maxGold,
 * which NeedBaoji, FishCardGuide and OnChangeMoney then read. Guide progress lives in the GuideMgr
 * singleton; each step clears its own flag and calls SetGuideStatus before queuing its page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using FrameWork;

/// <summary>
/// 常规场
/// </summary>
[AddComponentMenu("Game/UIRegularRoom")]
public class UIRegularRoom : UIFishingRoom
{
    /// <summary>
    /// 包机特效
    /// </summary>
    public Transform m_itemBaoji;

    /// <summary>
    /// 邀请场月卡显示
    /// </summary>
    [NguiBufField(new int[] { 0 })]
    Transform m_tfInviteRoomInfo;

    /// <summary>
    /// 包机显示
    /// </summary>
    [NguiBufField(new int[] { 1 })]
    Transform m_tfBaoji;


    [NguiBufField(new int[] { 2 })]
    Transform m_tfMatchRoomInfo;

    /// <summary>
    /// 锁定鱼
    /// </summary>
    [NguiBufField(new int[] { 3 })]
    Transform m_propLockFish;

    //鱼王
    [NguiBufField(new int[] { 4 })]
    Transform m_tfFishKing;

    //道具栏
    [NguiBufField(new int[] { 5 })]
    UIItemListView m_uiItemList;

    //包机钱数
    [NguiBufField(new int[] { 7 })]
    UILabel m_labBaoJi;

    //包机进度
    [NguiBufField(new int[] { 8 })]
    UIProgressBar m_progress;
    //补给

    [NguiBufField(new int[] { 9 })]
    Transform _btnSupply;

    /// <summary>
    /// Passed as-is to the gift bag view when the supply button is clicked.
    /// </summary>
    private SupplyPackageInfo _supplyInfo;//限时补给数据

    /// <summary>
    /// Label named "cdTime" under _btnSupply, looked up in InitRoom after the fields are bound.
    /// </summary>
    private UILabel _supplyCDTime;//补给倒计时

    /// <summary>
    /// Money ceiling for the progress bar, taken from the room template; ulong.MaxValue means no
    /// limit was found.
    /// </summary>
    private ulong m_maxGold;

    private Player m_player;

    private bool IsNeedBaoji;

    /// <summary>
    /// 九层塔位置
    /// </summary>
    public Transform[] m_nineTw;

    /// <summary>
    /// Cached in ResetRoom; NeedBaoji and FishCardGuide read it, so they need ResetRoom to have run
    /// first.
    /// </summary>
    private GameMgr gameMgr;

    /// <summary>
    /// Maps a chair id to the effect object cloned from m_itemBaoji for that seat, with at most one
    /// entry per chair.
    /// </summary>
    private Dictionary<int, GameObject> Id_Trans_Baoji = new Dictionary<int, GameObject>();

    GuideMgr m_guideMgr = Singleton<GuideMgr>.Instance();

    /// <summary>
    /// Level 1 players get a firing hint arrow over m_players each time this object is enabled.
    /// </summary>
    void OnEnable()
    {
        if (Singleton<GameMgr>.Instance().Self.Level == 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_players, "GUIDE_TIP_FAPAO", 150.0f, EN_POS.NONE, 3.5f);
        }
    }

    // 检测 房间上限
    void CheckRoomMaxValue()
    {
        // Looks up the current room's template, so GameMgr.RoomId must already hold the joined
        // room.
        int RoomId = Singleton<GameMgr>.Instance().RoomId;
        RoomTemplate template = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[RoomId];

        if (template == null)
        {
            m_maxGold = ulong.MaxValue;
            return;
        }

        // The limit is the template's "1003" entry when present; for example a Limit holding
        // "1003": 500000 gives m_maxGold 500000, while a missing key leaves the bar effectively
        // unbounded.
        m_maxGold = template.Limit.ContainsKey("1003") ? Utils.GetULong(template.Limit, "1003") : ulong.MaxValue;
    }

    /// <summary>
    /// Acts only while IsFirstPlayer is set, so the question is asked at most once per stored guide
    /// state.
    /// </summary>
    void CheckNewPlay()
    {
        if (m_guideMgr.IsFirstPlayer)
        {
            // Only a player at level 1 or below, with no exp and no VIP, counts as brand new.
            if (Singleton<GameMgr>.Instance().Self.Level <= 1 && Singleton<GameMgr>.Instance().Self.Exp <= 0 && Singleton<GameMgr>.Instance().Self.VIP <= 0)
            {
                PopObj pop = new PopObj();
                pop.Type = PopType.Button2PopView;
                pop.TitleKey = "TEXT_NEWPLAYGUIDE_TITLE";
                pop.TextKey = "TEXT_NEWPLAYGUIDE_CONTENT";
                pop.cancelKey = "TEXT_NEWPLAYGUIDE_CANCEL";
                pop.okKey = "TEXT_NEWPLAYGUIDE_ENSURE";
                // Accepting clears the first-player flag, turns the guide on, saves the status and
                // queues the HuaFei_0 page.
                pop.CallBack = (o) =>
                {
                    m_guideMgr.IsFirstPlayer = false;
                    m_guideMgr.NeedNewGuide = true;
                    m_guideMgr.SetGuideStatus();
                    m_guideMgr.AddQuery(GuidePage.HuaFei_0);
                };
                // Declining clears the flag and turns the guide off, and saves the status so the
                // pop is not shown again.
                pop.CallBackOnCancel = (o) =>
                {
                    m_guideMgr.IsFirstPlayer = false;
                    m_guideMgr.NeedNewGuide = false;
                    m_guideMgr.SetGuideStatus();
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(pop);
            }
            else
            {
                // Players who are not brand new opt out silently, with the same flags as a
                // decline.
                m_guideMgr.IsFirstPlayer = false;
                m_guideMgr.NeedNewGuide = false;
                m_guideMgr.SetGuideStatus();
            }
        }
    }

    protected override void InitRoom()
    {
        base.InitRoom();

        // Binding must come before the Find below, because it assigns _btnSupply.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();

        checkSupplyInfo();

        //此行必须在起手引导之前
        CheckNewPlay();

        // CheckNewPlay clears IsFirstPlayer on every path except an open, unanswered pop. So the
        // lottery UI is hidden only while that pop waits and the guide is on.
        Singleton<LotteryTicketMgr>.Instance().ShowUI(!(m_guideMgr.NeedNewGuide && Singleton<GuideMgr>.Instance().IsFirstPlayer));

    }

    public void checkSupplyInfo()
    {
    }

    /// <summary>
    /// Updates the supply countdown label, ignoring ticks while the HUD is hidden and ticks from
    /// any clock other than SUPPLYCDTIME.
    /// </summary>
    private void onRefreshSupplyTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Clock clock = (Clock)obj;

        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
        {
            return;
        }

        // A negative leftSecond leaves the last shown text unchanged.
        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond, true);
        }
    }

    private void onSupplyTimeOver(object obj)
    {
        Utils.SetActive(_btnSupply, false);
    }


    protected override void UIListener()
    {
        // In invite rooms the money callback is not registered, so the limit bar is never
        // refreshed there.
        if (Singleton<GameMgr>.Instance().RoomKindId != GameType.Inivite_Room)
        {
            Utils.Register(UIGameMsgType.UINotify_Change_Money, this, new NotifyCallBack(OnChangeMoney));
        }
        Utils.Register(UIGameMsgType.UINotify_Display_BaoJiPop, this, new NotifyCallBack(OnBaoJiPop));

        //新手指引用到
        if (m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstFishCard && Singleton<GameMgr>.Instance().RoomKindId == GameType.Regular_Room)
        {
            // Registered only when the card guide is pending in a regular room; FishCardGuide
            // checks these conditions again when it fires.
            Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Lottery_CanGet, this, new NotifyCallBack(FishCardGuide));
        }

        //新增补给
        Utils.OnClick(_btnSupply, onBtnSupply);

        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, new NotifyCallBack(onShowSupplyBtn));

        // Leaving the room removes the hall buttons and deactivates this HUD.
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuitRoom);
    }

    void OnQuitRoom(object obj)
    {

        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.HALLBUTTONS);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the bomb, then angry, then boss guide chain in room 1010. A stage whose first-time flag
    /// is set waits while IsPlay is true, checking again every DelayFishGuideTime seconds.
    /// Otherwise it clears the flag, saves, queues its page, calls its fish and schedules the next
    /// stage. A stage already done jumps straight to the next. For example, with bomb done and
    /// angry pending, the next step comes AngryFishTime seconds after BombFishTime.
    /// </summary>
    IEnumerator CallFishForGuide(int time, FishType fishType)
    {
        yield return new WaitForSeconds(time);
        // The room is checked after the wait, so leaving room 1010 during a delay ends the chain.
        if (Singleton<GameMgr>.Instance().RoomId == 1010)
        {
            if (fishType == FishType.fullScreen_Bomb)
            {
                if (m_guideMgr.IsFirstGuideBomb)
                {
                    if (m_guideMgr.IsPlay)
                    {
                        StartCoroutine(CallFishForGuide(m_guideMgr.DelayFishGuideTime, fishType));
                    }
                    else
                    {
                        m_guideMgr.IsFirstGuideBomb = false;
                        m_guideMgr.SetGuideStatus();
                        m_guideMgr.AddQuery(GuidePage.FishBomb_29);
                        m_guideMgr.CallFish(FishType.fullScreen_Bomb);
                        StartCoroutine(CallFishForGuide(m_guideMgr.AngryFishTime, FishType.Angry_Fish));
                    }
                }
                else
                {
                    StartCoroutine(CallFishForGuide(m_guideMgr.AngryFishTime, FishType.Angry_Fish));
                }
            }
            else if (fishType == FishType.Angry_Fish)
            {
                if (m_guideMgr.IsFirstGuideAngry)
                {
                    if (m_guideMgr.IsPlay)
                    {
                        StartCoroutine(CallFishForGuide(m_guideMgr.DelayFishGuideTime, fishType));
                    }
                    else
                    {
                        m_guideMgr.IsFirstGuideAngry = false;
                        m_guideMgr.SetGuideStatus();
                        m_guideMgr.AddQuery(GuidePage.FishAngry_30);
                        m_guideMgr.CallFish(FishType.Angry_Fish);
                        StartCoroutine(CallFishForGuide(m_guideMgr.PlayBossFishTime, FishType.Fish_Boss_Play));
                    }
                }
                else
                {
                    StartCoroutine(CallFishForGuide(m_guideMgr.PlayBossFishTime, FishType.Fish_Boss_Play));
                }
            }
            else if (fishType == FishType.Fish_Boss_Play)
            {
                // The boss stage is the last one and schedules nothing further.
                if (m_guideMgr.IsFirstGuideJuqing)
                {
                    if (m_guideMgr.IsPlay)
                    {
                        StartCoroutine(CallFishForGuide(m_guideMgr.DelayFishGuideTime, fishType));
                    }
                    else
                    {
                        m_guideMgr.IsFirstGuideJuqing = false;
                        m_guideMgr.SetGuideStatus();
                        m_guideMgr.AddQuery(GuidePage.FishJuqing_31);
                        m_guideMgr.CallFish(FishType.Fish_Boss_Play);
                    }
                }
            }
        }
    }

    // 起手气球翻牌提示
    void FishCardGuide(object obj)
    {
        // Shows the balloon card page once, and only when a lottery reward can be taken, outside
        // room 1001.
        if (Singleton<LotteryMgr>.Instance().CanGet && m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstFishCard && Singleton<GameMgr>.Instance().RoomKindId == GameType.Regular_Room && this.gameMgr.RoomId != 1001)
        {
            m_guideMgr.IsFirstFishCard = false;
            m_guideMgr.SetGuideStatus();
            m_guideMgr.AddQuery(GuidePage.FishCard_9);
        }
    }

    /// <summary>
    /// 能量炮引导
    /// </summary>
    /// <param name="obj"></param>
    void FishPropGuide(object obj)
    {
        // Triggered by new-item notifications; only an item id of 4020 in room 1010 shows the prop
        // page, and obj must be a boxed int.
        if (m_guideMgr.IsFirstFishProp && Singleton<GameMgr>.Instance().RoomId == 1010)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (obj == null)
            {
                return;
            }
            int itemId = (int)obj;
            if (itemId == 4020)
            {
                m_guideMgr.IsFirstFishProp = false;
                m_guideMgr.SetGuideStatus();
                m_guideMgr.AddQuery(GuidePage.FishPropGuide_7);
            }
        }
    }

    /// <summary>
    /// Refreshes the limit label and bar in the rooms where NeedBaoji holds. For example, money
    /// 250000 with a limit of 500000 gives "250000/500000" and a bar of 0.5; money above the limit
    /// is clamped to a full bar.
    /// </summary>
    void OnChangeMoney(object obj)
    {
        if (NeedBaoji())
        {
            m_labBaoJi.text = string.Format(Localization.Get("{0}/{1}"), m_player.Money, m_maxGold);
            m_progress.value = Mathf.Clamp((float)m_player.Money / m_maxGold, 0, 1f);
        }
    }

    /// <summary>
    /// 补给按钮显示
    /// </summary>
    /// <param name="obj"></param>
    private void onShowSupplyBtn(object obj)
    {
        // A null payload hides the button; the supply clock is stopped whether the button is shown
        // or hidden.
        Utils.SetActive(_btnSupply, (obj == null) ? false : (bool)obj);

        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);

    }

    bool NeedBaoji()
    {
        // True only for the regular room kind with room id 1001, 1010 or 1020.
        return gameMgr.RoomKindId == GameType.Regular_Room && (gameMgr.RoomId == 1001 || gameMgr.RoomId == 1010 || gameMgr.RoomId == 1020);
    }

    private void onBtnSupply(GameObject obj)
   {
     MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
   }

    /// <summary>
    /// On a reconnect, player caching, panel toggles and music are skipped; the steps after that
    /// block run on every call.
    /// </summary>
    protected override void ResetRoom(bool isReconnect)
    {
        base.ResetRoom(isReconnect);
        //===============================
        CheckRoomMaxValue();

        gameMgr = Singleton<GameMgr>.Instance();
        if (!isReconnect)
        {
            m_player = gameMgr.Self;

            Utils.SetActive(m_tfInviteRoomInfo, gameMgr.RoomId == 1050);
            Utils.SetActive(m_tfMatchRoomInfo, gameMgr.RoomId == 1060);

            // The limit panel starts hidden and is shown only when the room has a template and
            // NeedBaoji holds. OnChangeMoney(null) then fills it at once instead of waiting for a
            // money change.
            Utils.SetActive(m_tfBaoji, false);
            Utils.SetActive(m_tfFishKing, gameMgr.RoomId != 1060);
            if (gameMgr.RoomKindId == GameType.Regular_Room || gameMgr.RoomKindId == GameType.NineTw_Room)
            {
                RoomTemplate temp = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[gameMgr.RoomId];
                if (temp != null && NeedBaoji())
                {
                    Utils.SetActive(m_tfBaoji, true);
                    OnChangeMoney(null);
                }
            }

            if (gameMgr.RoomId == 1060)
            {
                MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_NUCLEARMATCH, true);
            }
            else
            {
                // Random.Range with int bounds 1 and 3 returns 1 or 2, so each of the two tracks
                // is picked with equal chance.
                MusicMngr.Instance().PlayBGM((EN_MUSIC_TYPE)(UnityEngine.Random.Range(1, 3) == 1 ? (int)EN_MUSIC_TYPE.MUSIC_BG_FISHROOM2 : (int)EN_MUSIC_TYPE.MUSIC_BG_LEVEL2), true);
            }
        }

        // A null payload destroys every per-chair effect left from before the reset.
        OnBaoJiPop(null);


        if (gameMgr.RoomKindId == GameType.Regular_Room)
        {
            Singleton<UIPopsMgr>.Instance().OnRookieMission();
        }
        if (gameMgr.RoomId == 1050)
        {
            m_tfInviteRoomInfo.GetComponent<UIInviteRoomInfo>().InitView();
        }
        if (gameMgr.RoomId == 1060)
        {
            ChangeScene.GetSingleton().ChangeCurrentScene(10,isReconnect);
            m_tfMatchRoomInfo.GetComponent<UINuclearMatchInfo>().InitView();
        }
        if (gameMgr.RoomId == 1080)
        {
            ChangeScene.GetSingleton().ChangeCurrentScene(30,isReconnect);
        }

        // Fish king rewards and timer are requested in every room except 1060.
        if (gameMgr.RoomId != 1060)
        {
            Singleton<FishKingMgr>.Instance().GetGoldAward(false,null);
            Singleton<FishKingMgr>.Instance().GetNextTime();
        }
        // In room 1090, m_nineTw holds one invite slot per seat, and clicking a slot asks for the
        // invite view.
        if (gameMgr.RoomId == 1090)
        {
            Singleton<UIPopsMgr>.Instance().OnNineRoomInfo();
            if (Singleton<NineTowerMgr>.Instance().SelfNineInfo.RemainedNum == 0)
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_NineTwTrans, NinePopType.Layer);
            }
            // A player who does not own the room gets no slots: their shared parent is hidden.
            if (!Singleton<NineTowerMgr>.Instance().IsRoomOwener)
            {
                Utils.SetActive(m_nineTw[0].transform.parent, false);
            }
            else
            {
                // With more than one player present, every slot is hidden but still gets its click
                // handler.
                if (gameMgr.PlayerList.Count > 1)
                {
                    for (int i = 0; i < m_nineTw.Length; i++)
                    {
                        Utils.SetActive(m_nineTw[i], false);
                        Utils.OnClick(m_nineTw[i], NineInvi);
                    }
                }
                else
                {
                    for (int i = 0; i < m_nineTw.Length; i++)
                    {
                        // An owner playing alone sees a slot wherever that seat's player UI is
                        // inactive. This indexes UIPlayerList by slot, so that list must be at
                        // least as long as m_nineTw.
                        Utils.SetActive(m_nineTw[i], !gameMgr.UIPlayerList[i].gameObject.activeInHierarchy);
                        Utils.OnClick(m_nineTw[i], NineInvi);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_nineTw.Length; i++)
            {
                Utils.SetActive(m_nineTw[i], false);
            }
        }

        //===============================
        //新手教学
        #region 进入房间后，做新手指引
        if (m_guideMgr.NeedNewGuide && gameMgr.RoomId == 1010)
        {
            // The prop guide listener is added only while that step is still pending.
            if (m_guideMgr.IsFirstFishProp)
            {
                Utils.Register(UIGameMsgType.UINotify_New_Item, this, FishPropGuide);
            }
            if (m_guideMgr.IsFirstGuideBomb || m_guideMgr.IsFirstGuideAngry || m_guideMgr.IsFirstGuideJuqing)
            {
                // Starts the fish chain if any of its three stages is pending; CallFishForGuide
                // skips the stages already done.
                StartCoroutine(CallFishForGuide(m_guideMgr.BombFishTime, FishType.fullScreen_Bomb));
            }
        }
        #endregion
    }

    void NineInvi(object obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_NineTwInvite, true);
    }

    /// <summary>
    /// The payload encodes the action. Null clears all effects. A chair id from 0 to 3 spawns an
    /// effect at that player's PosEffect if none exists. Chair id plus 4 removes that chair's
    /// effect; for example, 6 removes the effect for chair 2, and 6 with no effect for chair 2 does
    /// nothing.
    /// </summary>
    void OnBaoJiPop(object obj)
    {
        if (obj == null)
        {
            foreach (var item in Id_Trans_Baoji.Values)
            {
                GameObject.Destroy(item);
            }
            Id_Trans_Baoji.Clear();
            return;
        }

        int ChairId = System.Convert.ToInt32(obj);
        if (ChairId > 3 && Id_Trans_Baoji.ContainsKey(ChairId - 4))
        {
            GameObject.Destroy(Id_Trans_Baoji[ChairId - 4]);
            Id_Trans_Baoji.Remove(ChairId - 4);
            return;
        }
        if (ChairId > 3 && !Id_Trans_Baoji.ContainsKey(ChairId - 4))
        {
            return;
        }
        if (ChairId < 0 && !Id_Trans_Baoji.ContainsKey(ChairId - 4))
        {
            return;
        }
        if (Id_Trans_Baoji.ContainsKey(ChairId))
        {
            return;
        }
        // The clone is added to the map only when the seat's player UI exists and is active.
        GameObject itemSkillTips = GameObject.Instantiate(m_itemBaoji.gameObject) as GameObject;
        UIPlayer uiplayer = Singleton<GameMgr>.Instance().UIPlayerList[ChairId];
        if (uiplayer != null && uiplayer.gameObject.activeInHierarchy)
        {
            itemSkillTips.transform.parent = this.transform;
            itemSkillTips.transform.position = uiplayer.PosEffect;
            itemSkillTips.transform.localScale = Vector3.one;
            Id_Trans_Baoji.Add(ChairId, itemSkillTips);
        }
    }

    /// <summary>
    /// Destroys the given object 1.5 seconds after the coroutine starts.
    /// </summary>
    IEnumerator DestoryObjectTip(GameObject obj)
    {
        yield return new WaitForSeconds(1.5f);
        DestroyObject(obj);
        StopCoroutine("DestoryObjectTip");
    }

    void OnMissionStatus(object obj)
    {

        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Inivite_Room)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
    }

    /// <summary>
    /// Queues level-based guide hints when the payload is true and the HUD is active; a null
    /// payload counts as false.
    /// </summary>
    void AddIntoGuide(object obj)
    {
        bool start = (obj == null) ? false : (bool)obj;

        if (!start)
        {
            return;
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        GameMgr mgr = Singleton<GameMgr>.Instance();
        UIPopsMgr popMgr = Singleton<UIPopsMgr>.Instance();
        Guide guide = MonoSingleton<Guide>.Instance();
        int playerLevel = mgr.Self.Level;

        Transform bulletSkill = transform.Find("Right/BulletSkill");
        // IsLocked on the bullet skill gates both bullet skill hints below.
        bool isLocked = transform.Find("Right/BulletSkill").GetComponent<UIBullectSKill>().IsLocked;


        // For levels 6 to 10, the auto fire hint needs item 6075 to pass Bag.Check, and the lock
        // fish hint needs at least one item 4011.
        if (playerLevel >= 6 && playerLevel <= 10)
        {
            if (Singleton<Bag>.Instance().Check(6075))
            {
                guide.AddGuideObject(new NotifyObject()
                {
                    Instance = m_autoFire.gameObject,
                    CallBack = (o) =>
                    {
                        popMgr.CreateGuideArrow(m_autoFire.transform, "RANDOM_GUIDE_TIP_AUTO_FIRE", 150.0f, EN_POS.NONE, 3.5f);
                    }
                });
            }
            if (Singleton<Bag>.Instance().GetItemNum(4011) > 0)
            {
                guide.AddGuideObject(new NotifyObject()
                {
                    Instance = m_propLockFish.gameObject,
                    CallBack = (o) =>
                    {
                        popMgr.CreateGuideArrow(m_propLockFish.transform, "GUIDE_TIP_LOCKFISH", 150.0f, EN_POS.NONE, 3.5f);
                    }
                });
            }
        }

        // The level bands overlap. A level 6 player with a locked skill can queue up to four
        // entries: auto fire, lock fish and both bullet skill hints.
        if (playerLevel >= 5 && playerLevel <= 7 && isLocked)
        {
            guide.AddGuideObject(new NotifyObject()
            {
                Instance = bulletSkill.gameObject,
                CallBack = (o) =>
                {
                    popMgr.CreateGuideArrow(bulletSkill, "RANDOM_GUIDE_TIP_BULLET_SKILL_1", 150.0f, EN_POS.NONE, 3.5f);
                }
            });
        }

        if (playerLevel >= 6 && playerLevel <= 8 && isLocked)
        {
            guide.AddGuideObject(new NotifyObject()
            {
                Instance = bulletSkill.gameObject,
                CallBack = (o) =>
                {
                    popMgr.CreateGuideArrow(bulletSkill, "RANDOM_GUIDE_TIP_BULLET_SKILL_2", 150.0f, EN_POS.NONE, 3.5f);
                }
            });
        }

        // These arrows are shown at once, not queued. The level 2 and 5 arrows point at the
        // player's own gun, found through Self.ChairId.
        switch (playerLevel)
        {
            case 2:
                popMgr.CreateGuideArrow(mgr.UIPlayerList[mgr.Self.ChairId].Gunscript.transform.Find("PlussGun"), "GUIDE_TIP_BULLET_VALUE", 150.0f, EN_POS.NONE, 3.5f);
                break;
            case 4:
                popMgr.CreateGuideArrow(m_propLockFish.transform, "GUIDE_TIP_LOCKFISH", 150.0f, EN_POS.NONE, 3.5f);
                break;
            case 5:
                popMgr.CreateGuideArrow(mgr.UIPlayerList[mgr.Self.ChairId].Gunscript.transform, "GUIDE_TIP_BULLET_SKILL1", 150.0f, EN_POS.NONE, 3.5f);
                break;
            default:
                break;
        }
    }
}
