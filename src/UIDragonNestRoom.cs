/*
 * Drives the dragon nest room HUD from the DragonNestMgr singleton. InitRoom fills the
 * buffer-bound fields, registers message handlers and draws the room id, countdown, boss health
 * bar, stage list, reward amount and stage-dependent fire controls. Later messages re-run the same
 * refresh methods, which read current manager state; InitDragonStatus alone also looks at its
 * argument. Two clocks run side by side: a TimeClock timer passes each tick to SetCD for the room
 * countdown, while FixedUpdate counts down m_sitTime and then re-syncs the dragon boss fish.
 * ResetRoom repeats the sync setup after a reset or reconnect, and OnQuitRoom stops the countdown
 * timer.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIDragonNestRoom : UIFishingRoom
{
    [NguiBufField(new int[] { 0 })]
    private UISprite m_spBarrel;//炮弹框
    [NguiBufField(new int[] { 1 })]
    private UILabel m_labBarrelNum;//炮弹数量
    [NguiBufField(new int[] { 2 })]
    private UILabel m_labLeftTime;//时间
    [NguiBufField(new int[] { 3 })]
    private Transform m_tfLockFish;//锁相关
    [NguiBufField(new int[] { 4 })]
    private Transform m_tfAutoFire;//自动发炮
    [NguiBufField(new int[] { 5 })]
    private Transform m_tfBarrelItems;//炮弹框
    [NguiBufField(new int[] { 6 })]
    private UIGrid m_gridDragonStatus;//状态列表
    [NguiBufField(new int[] { 7 })]
    private Transform m_tfDragonProgressItem;//列表单体
    [NguiBufField(new int[] { 8 })]
    private Transform m_tfSkill;
    [NguiBufField(new int[] { 9 })]
    private UILabel m_labRoomId;//id
    [NguiBufField(new int[] { 10 })]
    private UIProgressBar m_proDragon;//血量
    [NguiBufField(new int[] { 11 })]
    private UISprite m_spIcon;//图标
    [NguiBufField(new int[] { 12 })]
    private Transform m_tffullGuang;
    [NguiBufField(new int[] { 13 })]
    private Transform m_tfnullGuang;
    [NguiBufField(new int[] { 14 })]
    private Transform m_tfben;//优先小怪
    [NguiBufField(new int[] { 15 })]
    private UISprite m_spGoldItem;//贡献道具
    [NguiBufField(new int[] { 16 })]
    private Transform _btnSupply;
    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;

    private RoomTemplate m_roomTemplate;
    private Utils.SimplePool<UIDragonInfo> m_dragonProPool;
    /// <summary>
    /// Seconds left on the room countdown; InitRoom takes one off before showing it and SetCD takes
    /// one off per timer tick.
    /// </summary>
    int m_leftTime = 0; //剩余时间
    float m_intervalTime = 0;
    /// <summary>
    /// Accumulator for FixedUpdate's one-second steps of m_sitTime: Time.deltaTime is subtracted
    /// each step and it is set back to 1 whenever it reaches zero.
    /// </summary>
    float m_intervalTime1 = 0;
    /// <summary>
    /// Seconds to wait before the dragon fish is re-synced; zero or less means no sync is pending.
    /// </summary>
    float m_sitTime = 0;

    /// <summary>
    /// Cached GameObjects of the two glow transforms; InitDragonStatus toggles these directly, so
    /// they must be set before it first runs.
    /// </summary>
    GameObject m_gamefullGuang;
    GameObject m_gamenullGuang;

    protected override void InitRoom()
    {
        base.InitRoom();
        DragonNestMgr drogonInfo = Singleton<DragonNestMgr>.Instance();
        // Fills every NguiBufField field from this object's hierarchy; it must run before any of
        // those fields is used below.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.CheckAndGet(1080, out m_roomTemplate);
        // Each message re-runs one refresh method; the pool and grid sort they depend on are set
        // up right after, before anything is drawn.
        Utils.Register(UIGameMsgType.UINotify_NestArrow_VChange, this, InitDragonProgress);
        Utils.Register(UIGameMsgType.UINotify_Dragon_TransitAll, this, InitDragonStatus);
        Utils.Register(UIGameMsgType.UINotify_Dragon_Over, this, ChangeView);
        Utils.Register(UIGameMsgType.UINotify_Update_DragonAward, this, ChangeAwardView);
        Utils.Register(UIGameMsgType.NotifyUI_Switch_BackFront, this, SwitchBackAndFront);
        m_dragonProPool = new Utils.SimplePool<UIDragonInfo>(m_tfDragonProgressItem);
        m_gridDragonStatus.sorting = UIGrid.Sorting.Custom;
        // Grid children are ordered by their names read as integers, so every Reposition call uses
        // SortDragonProgress.
        m_gridDragonStatus.onCustomSort = SortDragonProgress;
        m_intervalTime = 1;
        m_intervalTime1 = 1;

        m_leftTime = drogonInfo.CurLeftTime;
        // Room type 0 shows the invite code; any other type shows the numeric room id.
        if ((int)drogonInfo.NestRoomType == 0)
        {
            m_labRoomId.text = drogonInfo.InviteCode; //房间号
        }
        else
        {
            m_labRoomId.text = drogonInfo.NestRoomId.ToString();
        }
        // Pre-decrement: a CurLeftTime of 300 shows 299 and leaves m_leftTime at 299, the value
        // handed to the timer below.
        m_labLeftTime.text = Utils.FomatTimeType4(--m_leftTime);  //剩余时间

        Utils.SetIcon(m_spGoldItem, new Item(drogonInfo.CaijinItem, 1));

        // Cached here, before InitDragonStatus runs, because it calls SetActive on these objects
        // without a null check.
        m_gamefullGuang = m_tffullGuang.gameObject;
        m_gamenullGuang = m_tfnullGuang.gameObject;

        // Direct calls pass null; for InitDragonStatus that forces the stage list to be built
        // whatever the current progress.
        InitDragonProgress();
        InitDragonStatus();
        ChangeAwardView();
        ChangeView();
        // Registers CallInForeground with TimeClock under this object as key and starts it;
        // StopTimer(this) in SetCD and OnQuitRoom ends it.
        Singleton<TimeClock>.Instance().AddTimer(this, new System.Timers.ElapsedEventHandler(CallInForeground), m_leftTime, true);
        Singleton<TimeClock>.Instance().StartTimer(this);

        m_sitTime = 0;
        //第一阶段不需要做同步
        if (drogonInfo.CurDragonProgress == DragonProgress.DestroyArmor && drogonInfo.CurDragonStatus.TemplateId == 1)
        {
            m_sitTime = 0;
        }
        else {
            // Any other stage or template takes its wait from CheckOverTime on the stage start
            // time and SitDownSendTime; FixedUpdate counts it down to the actual sync.
            m_sitTime = drogonInfo.CheckOverTime(drogonInfo.FromStateTime, drogonInfo.SitDownSendTime);   
        }
        if (m_sitTime > 0)
        {
            // A pending wait sends UINotify_Switch_Dragon_Syn with 1; FixedUpdate sends the same
            // message with no value once the wait ends.
            Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, 1);
        }
        if (drogonInfo.CurDragonProgress == DragonProgress.LastAttack || m_sitTime > 0)
        {
            //按照当前的情况直接置为无鱼
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Synchroning_Fishs, false);
        }

        // Needs a child named cdTime under _btnSupply with a UILabel, or GetComponent runs on a
        // null Transform.
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();
        checkSupplyInfo();

        Singleton<LotteryTicketMgr>.Instance().ShowUI(true);
    }
    public void checkSupplyInfo() {
    }
    /// <summary>
    /// Compares names as numbers, so "2" sorts before "10", unlike string order; equal names also
    /// return -1.
    /// </summary>
    int SortDragonProgress(Transform a, Transform b)
    {
        if (int.Parse(a.name) > int.Parse(b.name))
        {
            return 1;
        }
        return -1;
    }

    public void ChangeAwardView(object obj = null)
    {
        // Shows the reward pool with two decimals, e.g. 12.5 becomes "12.50".
        m_labBarrelNum.text = Singleton<DragonNestMgr>.Instance().Caijin.ToString("0.00");
    }
    void SwitchBackAndFront(object obj) {
        // A null payload is ignored; otherwise the payload is converted to bool.
        if (obj == null) {
            return;
        }
        bool isPlayBack = Convert.ToBoolean(obj);
        DragonNestMgr dnMgr = Singleton<DragonNestMgr>.Instance();
        FishPoolMngr fpmMgr = FishPoolMngr.Instance();
        NGUIDebug.Log("SwitchBackAndFront " + isPlayBack);
        // Only the false case acts; true changes nothing here.
        if (false == isPlayBack)
        {
            NGUIDebug.Log("FishPoolMngr.Instance().Fish_ID_Dictionary ContainsKey " + fpmMgr.Fish_ID_Dictionary.ContainsKey(dnMgr.DragonSyn.FishId));
            // Creates the dragon fish when it is missing so the dictionary lookup below finds an
            // entry.
            if (false == fpmMgr.Fish_ID_Dictionary.ContainsKey(dnMgr.DragonSyn.FishId))
            {
                List<int> lFishId = new List<int>();
                lFishId.Add(dnMgr.DragonSyn.FishId);                
                fpmMgr.CreateFishAndRuning(dnMgr.DragonSyn.DragonFish, lFishId);
            }
            GameObject goCurFish = fpmMgr.Fish_ID_Dictionary[dnMgr.DragonSyn.FishId];
            // Re-syncs the boss with a zero vector, the synced runtime and the sit-down send time.
            goCurFish.GetComponent<FishBossDragon3D>()._doSync(Vector3.zero,
                dnMgr.DragonSyn.Runtime, 0, dnMgr.SitDownSendTime);            
        }
    }
    
    void InitDragonProgress(object obj = null)
    {
        // Health bar fill is current stage HP over full HP, e.g. 250 of 1000 gives 0.25; with
        // FullHp 0 the float division yields Infinity or NaN instead of throwing.
        m_proDragon.value = ((float)Singleton<DragonNestMgr>.Instance().CurStatusHp / (float)Singleton<DragonNestMgr>.Instance().CurDragonStatus.FullHp);
    }
    //状态血条显示
    void InitDragonStatus(object obj = null)
    {
        DragonNestMgr drogonInfo = Singleton<DragonNestMgr>.Instance();

        // The ben marker and the empty glow show only in LastAttack, the full glow only in
        // DestroyArmor; any other progress hides all three.
        Utils.SetActive(m_tfben, drogonInfo.CurDragonProgress == DragonProgress.LastAttack);
        m_gamefullGuang.SetActive(drogonInfo.CurDragonProgress == DragonProgress.DestroyArmor);
        m_gamenullGuang.SetActive(drogonInfo.CurDragonProgress == DragonProgress.LastAttack);

        // The list is rebuilt in DestroyArmor or on a direct null call; a message call with a
        // payload in any other stage leaves the current items in place.
        if (drogonInfo.CurDragonProgress == DragonProgress.DestroyArmor || obj == null)
        {
            m_dragonProPool.DestoryAll();
            // Builds one item per DragonBombTemplate entry with ids from 1 to Count, e.g. Count 3
            // gives items named "1", "2" and "3", which the numeric sort relies on.
            for (int i = 1; i < TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic.Count + 1; i++)//手动设置
            {
                UIDragonInfo dragonProgress = m_dragonProPool.Create(i.ToString(), m_gridDragonStatus.transform, Vector3.zero, i.ToString());
                dragonProgress.InitView(i);
            }
            m_gridDragonStatus.Reposition();
        }
    }

    void onRefreshSupplyTime(object obj)
    {
        // Skips work while hidden, and ignores clocks with any key other than SUPPLYCDTIME.
        if (false == gameObject.activeInHierarchy) return;
        Clock c = (Clock)obj;
        if (c.Key != EN_CLOCK_TYPE.SUPPLYCDTIME) return;

        // A negative leftSecond leaves the last shown text in place.
        if (c.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(c.leftSecond, false);
        }
    }
    void onSupplyTimeOver(object obj)
    {
        Utils.SetActive(_btnSupply, false);
    }
    void onShowSupplyBtn(object obj)
    {
        // The button shows only when the payload is a bool true; the supply clock is stopped in
        // either case.
        Utils.SetActive(_btnSupply, obj != null && (bool)obj);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
    }

    protected override void UIListener()
    {
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuitRoom);
        Utils.OnClick(_btnSupply, onBtnSupply, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, onShowSupplyBtn);
    }

    void onBtnSupply(GameObject obj)
    {
        // Opens the supply gift bag UI and passes it the stored _supplyInfo.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);

    }

    private void OnQuitRoom(object obj)
    {
        gameObject.SetActive(false);
        // Stops the TimeClock timer so SetCD no longer ticks once the room is left.
        Singleton<TimeClock>.Instance().StopTimer(this);
    }

    //进入情况下布局
    void ChangeView(object obj = null)
    {
        int bombId = Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId;
        ItemTemplate itmTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[bombId];
        DragonProgress drogonPro = Singleton<DragonNestMgr>.Instance().CurDragonProgress;
        // Lock, auto-fire, ammo and skill controls show only in DestroyArmor; every other progress
        // hides all four.
        Utils.SetActive(m_tfLockFish, drogonPro == DragonProgress.DestroyArmor);
        Utils.SetActive(m_tfAutoFire, drogonPro == DragonProgress.DestroyArmor); //自动发炮
        Utils.SetActive(m_tfBarrelItems, drogonPro == DragonProgress.DestroyArmor); //弹药
        Utils.SetActive(m_tfSkill, drogonPro == DragonProgress.DestroyArmor); //技能
    }
    protected override void ResetRoom(bool isReconnect)
    {
        base.ResetRoom(isReconnect);
        DragonNestMgr drogonInfo = Singleton<DragonNestMgr>.Instance();
        ChangeScene.GetSingleton().ChangeCurrentScene(30, isReconnect);
        // Background music starts only on a non-reconnect reset while the ammo items are shown,
        // which ChangeView allows only in DestroyArmor.
        if (!isReconnect && m_tfBarrelItems.gameObject.activeInHierarchy)
        {
            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR, true);
        }
        Singleton<FishKingMgr>.Instance().GetNextTime();
        FishPoolMngr.Instance().ReconnetReset();
        // Set back to a full second so a new wait does not inherit a partly spent second.
        m_intervalTime1 = 1;
        
        m_sitTime = 0;

        // Same rule as InitRoom: the first DestroyArmor stage with template 1 needs no sync, any
        // other case takes its wait from CheckOverTime.
        if (drogonInfo.CurDragonProgress == DragonProgress.DestroyArmor && drogonInfo.CurDragonStatus.TemplateId == 1)
        {
            m_sitTime = 0;
        }
        else
        {
            m_sitTime = drogonInfo.CheckOverTime(drogonInfo.FromStateTime, drogonInfo.SitDownSendTime);
        }
        if (m_sitTime > 0)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, 1);
        }
        if (drogonInfo.CurDragonProgress == DragonProgress.LastAttack || m_sitTime > 0)
        {
            //按照当前的情况直接置为无鱼
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Synchroning_Fishs, false);
        }
    }
    //倒计时呢：
    void FixedUpdate()
    {
        // While the room is hidden the wait does not count down at all.
        if (false == gameObject.activeInHierarchy) return;
        if (m_sitTime > 0)
        {
            // Inside FixedUpdate Time.deltaTime is the fixed step; e.g. a wait of 2.5 drops to
            // 1.5, 0.5 and then -0.5 over about three seconds, and the sync fires on that third
            // step.
            m_intervalTime1 -= Time.deltaTime;
            if (m_intervalTime1 <= 0)
            {
                --m_sitTime;
                if (m_sitTime <= 0)
                {
                    DragonNestMgr drogonInfo = Singleton<DragonNestMgr>.Instance();
                    // Unlike SwitchBackAndFront, this path does not create the fish, so it must
                    // already be in Fish_ID_Dictionary.
                    GameObject goCurFish = FishPoolMngr.Instance().Fish_ID_Dictionary[drogonInfo.DragonSyn.FishId];
                    goCurFish.GetComponent<FishBossDragon3D>()._doSync(Vector3.zero,
                        drogonInfo.DragonSyn.Runtime, 0, drogonInfo.SitDownSendTime);
                    Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn);
                }
                m_intervalTime1 = 1;
            }
        }
    }
    #region/// <summary>
    /// 更新时间
    /// </summary>
    private void CallInForeground(System.Object sender, System.Timers.ElapsedEventArgs avgs)
    {
        // Does no work on the timer callback itself; it passes SetCD, with a null JsonObject, to
        // Loom.CallInForeground.
        Loom.CallInForeground(SetCD, (JsonObject)null);
    }
    private void SetCD(JsonObject data)
    {
        // Each tick takes one second off and redraws; e.g. from 1 it shows zero and stops the
        // timer, so the count does not go on below zero from here.
        --m_leftTime;
        m_labLeftTime.text = Utils.FomatTimeType4(m_leftTime);
        if (m_leftTime <= 0) { Singleton<TimeClock>.Instance().StopTimer(this); }
    }
    #endregion
}
