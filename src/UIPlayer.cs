/*
 * Drives one seat's cannon on a game table: it binds the seat's player, builds the matching barrel
 * component for the room, and reacts to messages from GameMgr and Utils. InitPlayer must run
 * before most handlers do anything, because nearly all of them return early while m_Player is
 * null. The handlers keep shared state in step: the fire gate (m_canFire), the auto-fire flag, the
 * bullet count, the active skill and the energy state. That state feeds the barrel's Fire calls
 * and the bankruptcy, kick and arrival visuals. OnDisable tears it all down so the seat can be
 * bound again.
 */
using System.Collections;
using SimpleJson;
using System;
using FrameWork;
using UnityEngine;

/// <summary>
/// Unity component for one seat. The child references tagged with NguiBufField are read in Awake,
/// and each seat object resolves its own parts.
/// </summary>
[AddComponentMenu("Game/UIPlayer")]
public class UIPlayer : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    Transform m_cannon;         //炮台图片
    [NguiBufField(new int[] { 1 })]
    Transform m_diZuoEnergy;   //炮台底座能量奖励技能特效
    [NguiBufField(new int[] { 2 })]
    Transform m_diZuoRage;     //炮台底座狂暴技能特效
    [NguiBufField(new int[] { 3 })]
    UIBatteryInfo m_PlayerInfo; //炮台信息
    [NguiBufField(new int[] { 4 })]
    Transform m_coin;           //金币
    [NguiBufField(new int[] { 5 })]
    Transform m_btnKickPlayer;  //踢人标志按钮
    [NguiBufField(new int[] { 6 })]
    TweenPosition m_sitDownTween;   //入座动画
    [NguiBufField(new int[] { 7 })]
    Transform m_tfPosEffect;    //塔身动态创建特效的四面位置
    [NguiBufField(new int[] { 8 })]
    Transform m_playerMark;		// 箭头字体
    [NguiBufField(new int[] { 9 })]
    Transform m_isBankruptcy;   // 破产字样	

    [NguiBufField(new int[] { 10 })]
    Transform m_tfInvite;

    [NguiBufField(new int[] { 11 })]
    Transform m_tfPosEnergy;

    /// <summary>
    /// Boss-hit effects created by OnStateEffect. ClearState and RevertState hand them back to the
    /// "BossEffectPools" list.
    /// </summary>
    Transform m_effect;
    Transform m_effect2;

    /// <summary>
    /// Bound by InitPlayer and dropped in OnDisable. Every message handler checks it (or the chair
    /// id it holds) before it acts.
    /// </summary>
    FrameWork.Player m_Player;
    /// <summary>
    /// The barrel script for ordinary rooms. CreateGun rebuilds it. Room 1080 destroys it for its
    /// last-attack phase, and OnChangeMoney treats a null value there as "no barrel".
    /// </summary>
    UIBarrel m_gunscript;
    UINuclearGun m_nuclearGun;       //核弹
    UIBombsGun m_bombGun;           //龙穴
    public UICashCowGun m_cashGun;

    /// <summary>
    /// Set to Dizzy by OnChangeState. Reset to None by ClearState or by the RevertState coroutine 5
    /// seconds later.
    /// </summary>
    FrameWork.PlayerState m_state;        //炮台状态

    /// <summary>
    /// Raised once AddBulletCount reaches the cap of 12. While it is set, UpdatePlayer drops
    /// incoming bullets.
    /// </summary>
    bool m_isOverCount;            //子弹已经超出上限 
    Transform m_vipEffectList;
    private UIPlayDestroyInfo m_tfNestArrow;

    private TweenPosition m_twGunPush;            //炮筒出场变换动画
    private UILabel m_labGunPushTip;              //更换炮筒提示

    public SkillTemplate CurDefaultSkill;          //当前自动技能和设定技能相同时的默认技能
    public SkillTemplate CurSkill;                 //当前正激活的激活型技能
    private int EnergyOverlay;                     //能量叠加计数

    public bool hangUp;                            //显示攻击信号控制变量

    private bool IsbankRupt;                     //标识玩家炮台是破产状态                 

    private Transform m_isBankruptcyParent;

    /// <summary>
    /// Parsed in Awake from one character of the object name, so the seat objects' naming decides
    /// this value.
    /// </summary>
    public int inTableID;
    [HideInInspector]
    public UIPillarCtrl m_pillCtr;
    [HideInInspector]
    private UISprite m_spCashBg;            //替炮角标背景图标
    [HideInInspector]
    private UILabel m_labChairId;           //替炮显示椅子号
    /// <summary>
    /// The coin transform's position. OnStateEffect anchors the boss-skill effect here.
    /// </summary>
    public UnityEngine.Vector3 PosInScene
    {
        get
        {
            return m_coin.position;
        }
    }
    public UnityEngine.Vector3 PosBattrey
    {
        get
        {
            return m_cannon.position;
        }
    }
    public Vector3 PosEffect
    {
        get
        {
            return m_tfPosEffect.position;
        }
    }

    public Vector3 PosEnergy
    {
        get
        {
            return m_tfPosEnergy.position;
        }
    }

    /// <summary>
    /// Fire gate. It starts true. OnClear, OnChangeState and OnChangeGunByDragon clear it.
    /// SetCanFire, ClearState, RevertState, InitPlayer and OnDisable set it again.
    /// </summary>
    bool m_canFire = true;
    public bool CanFire
    {
        get { return m_canFire; }
    }

    bool m_autoFire;
    public bool IsAuto
    {
        get
        {
            return m_autoFire;
        }
    }

    /// <summary>
    /// Bullets in flight for this seat, held between 0 and 12 by AddBulletCount and RemoveBullet.
    /// </summary>
    int m_amount;
    public int BulletAmount
    {
        get
        {
            return m_amount;
        }
    }
    public bool IsOverOcount
    {
        get
        {
            return m_isOverCount;
        }
    }

    public UIBarrel Gunscript
    {
        get { return m_gunscript; }
    }

    //锁定鱼类状态信息
    public LockFishSkill LockFishSkill = new LockFishSkill();
    public EnergySkill EnergySkill = new EnergySkill();
    void Awake()
    {
        // Must run first: m_sitDownTween and the other tagged fields are read right after it.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_sitDownTween.duration = 0.5f;

        if (m_btnKickPlayer != null)
        {
            Utils.OnClick(m_btnKickPlayer, OnKickPlayer, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }

        GameMgr gm = Singleton<GameMgr>.Instance();
        // The parent is cached so ShowPlayeBankruptcy can show or hide the whole bankruptcy group,
        // not just the label.
        if (m_isBankruptcy != null)
            m_isBankruptcyParent = m_isBankruptcy.parent;
        // Every handler here receives every broadcast, so each one filters by chair id, by
        // m_Player and by whether the object is active.
        gm.Register(UIGameMsgType.UINotify_Fire_Bullet, this, UpdatePlayer);
        gm.Register(UIGameMsgType.UINotify_Skill_Bullet, this, PlayerUseSkill);
        gm.Register(UIGameMsgType.UINotify_Mount_Robot_To_Player, this, OnMountRobot);
        gm.Register(UIGameMsgType.UINotify_Boss_Skill_Hited, this, OnHited);
        gm.Register(UIGameMsgType.UINotify_Change_GunType, this, OnChangeGun);
        gm.Register(UIGameMsgType.UINotify_AutoFire, this, OnAutoFire);
        gm.Register(UIGameMsgType.UINotify_Clear_Bullet, this, OnClear);
        gm.Register(UIGameMsgType.UINotify_Refresh_SKill, this, OnSkill);
        gm.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        gm.Register(UIGameMsgType.UINotify_Open_Energy_Skill, this, OnOpenEnergySkill);
        gm.Register(UIGameMsgType.UINotify_Close_Energy_Skill, this, OnCloseEnergySkill);

        Utils.Register(UIGameMsgType.UINotify_Dragon_Over, this, OnChangeGunByDragon);
        Utils.Register(UIGameMsgType.UINotify_Switch_Dragon_Pop, this, SetBombsGunFalse);
        hangUp = false;
        // Takes the single character at index 7 of the object name. If the eighth character is
        // '3', inTableID becomes 3 after parsing.
        inTableID = Utils.TryParseInt(transform.name.Substring(7, 1));

        // These children are optional. Each lookup is guarded, so seats without them keep null
        // fields. InitPlayer uses m_spCashBg and m_labChairId only in room 1100.
        if (transform.Find("Tween/UIPillar"))
        {
            m_pillCtr = transform.Find("Tween/UIPillar").GetComponent<UIPillarCtrl>();
        }
        if (transform.Find("Tween/PlayerInfo/Sprite"))
        {
            m_spCashBg = transform.Find("Tween/PlayerInfo/Sprite").GetComponent<UISprite>();
        }
        if (transform.Find("Tween/PlayerInfo/SeatId"))
        {
            m_labChairId = transform.Find("Tween/PlayerInfo/SeatId").GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Opens a two-button confirmation pop. Confirm hides the kick button and sends a KickPlayer
    /// request with the current room, table and this seat's chair id. Cancel only hides the button.
    /// </summary>
    void OnKickPlayer(GameObject go)
    {
        PopObj popObj = new PopObj();
        popObj.Type = PopType.Button2PopView;
        popObj.TextKey = "确定要踢出该玩家吗？";
        popObj.CallBack = delegate(System.Object o)
        {
            if (m_btnKickPlayer.gameObject.activeInHierarchy)
            {
                Utils.SetActive(m_btnKickPlayer, false);
            }

            JsonObject param = new JsonObject();
            param["roomID"] = Singleton<GameMgr>.Instance().RoomId;
            param["tableID"] = Singleton<GameMgr>.Instance().TableId;
            param["chairID"] = m_Player.ChairId;
            Debuger.Log(param.ToString());
            MonoSingleton<Net>.Instance().Request(RequestPro.KickPlayer, param);
        };
        popObj.CallBackOnCancel = delegate(System.Object o)
        {
            CloseKickPlayer();
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
    }

    /// <summary>
    /// Toggles the kick button. Showing it starts a 5-second auto-hide, and hiding it stops that
    /// timer. The coroutine is started and stopped by its string name, because Unity's
    /// StopCoroutine(string) only stops coroutines that were started by name.
    /// </summary>
    public void SwitchKickPlayer()
    {
        if (m_btnKickPlayer == null)
            return;
        Utils.SetActive(m_btnKickPlayer, !m_btnKickPlayer.gameObject.activeInHierarchy);
        if (m_btnKickPlayer.gameObject.activeInHierarchy)
        {
            StartCoroutine("CloseKickPlayerDelay");
        }
        else
        {
            StopCoroutine("CloseKickPlayerDelay");
        }
    }

    IEnumerator CloseKickPlayerDelay()
    {
        yield return new WaitForSeconds(5);
        CloseKickPlayer();
    }

    /// <summary>
    /// Returns early when the button is missing or already hidden, so the cancel callback and the
    /// timer can both call it without harm.
    /// </summary>
    void CloseKickPlayer()
    {
        if (m_btnKickPlayer == null || !m_btnKickPlayer.gameObject.activeInHierarchy)
            return;

        Utils.SetActive(m_btnKickPlayer, false);
        StopCoroutine("CloseKickPlayerDelay");
    }

    /// <summary>
    /// Each toggle is guarded by activeInHierarchy, so repeated calls with the same value do
    /// nothing.
    /// </summary>
    public void SetRageSkill(bool b)
    {
        if (b)
        {
            if (!m_diZuoRage.gameObject.activeInHierarchy)
                Utils.SetActive(m_diZuoRage, true);
        }
        else
        {
            if (m_diZuoRage.gameObject.activeInHierarchy)
                Utils.SetActive(m_diZuoRage, false);
        }
    }

    /// <summary>
    /// Replays skill bullets for seats whose player is not IsPlayer. Bullets for other chairs are
    /// ignored, and the barrel's Fire draws the shot.
    /// </summary>
    void PlayerUseSkill(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;
        if (m_Player == null)
            return;
        if (m_Player.IsPlayer)
            return;

        Bullet bullet = (Bullet)obj;

        if (bullet.ChairId != m_Player.ChairId)
            return;

        m_gunscript.Fire(bullet);
    }

    /// <summary>
    /// Only acts for the IsPlayer seat in regular rooms while playing, and only for its own chair
    /// id. It picks CurSkill from the player's skill status. ACTIVE with a skill other than the
    /// equipment's skill sets CurSkill and asks for auto skill. ACTIVE with the equipment's own
    /// skill shows the fly-to-icon title. CLICK sets CurSkill, shows the use title and plays a
    /// voice line. END or status 0 clears CurSkill.
    /// </summary>
    void OnSkill(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        if (!Singleton<GameMgr>.Instance().IsInRegularRooms)
            return;

        if (m_Player == null)
            return;
        if (obj == null)
            return;

        int chairId = (int)obj;

        if (chairId != m_Player.ChairId)
            return;

        if (m_Player.IsPlayer)
        {
            if (m_Player.CurSkill.curType == EN_SKILL_STATUS.ACTIVE)
            {
                if (m_Player.CurSkill.skillId != m_Player.Equipment.SKill.ID)
                {
                    CurSkill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[m_Player.CurSkill.skillId];
                    if (CurSkill != null)
                    {
                        Singleton<Equipments>.Instance().IsSkilling = true;
                        Utils.Notify(UIGameMsgType.UINotify_AutoSkill, null);
                    }
                }
                else
                {
                    SkillTemplate skillTemp = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[m_Player.CurSkill.skillId];
                    if (skillTemp != null)
                    {
                        BulletTemplate bulletTemp = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[skillTemp.bulletId];
                        if (bulletTemp != null)
                        {
                            Singleton<Equipments>.Instance().IsSkilling = true;
                            if (!string.IsNullOrEmpty(bulletTemp.activeUI))
                            {
                                // The bullet template's activeUI text is parsed case-insensitively
                                // into an EN_UI_TYPE value, so it must match an enum member name.
                                GameObject tfUI = MonoSingleton<UIMgr>.Instance().CreateUI((EN_UI_TYPE)System.Enum.Parse(typeof(EN_UI_TYPE), bulletTemp.activeUI, true));
                                tfUI.GetComponent<UISkillTitle>().InitFlyToIcon(bulletTemp);
                            }
                        }
                    }
                }
            }
            else if (m_Player.CurSkill.curType == EN_SKILL_STATUS.CLICK)
            {
                CurSkill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[m_Player.CurSkill.skillId];
                if (CurSkill != null)
                {
                    Singleton<Equipments>.Instance().IsSkilling = true;
                    BulletTemplate bulletTemp = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[CurSkill.bulletId];
                    if (bulletTemp != null)
                    {
                        if (!string.IsNullOrEmpty(bulletTemp.activeUI))
                        {
                            GameObject tfUI = MonoSingleton<UIMgr>.Instance().CreateUI((EN_UI_TYPE)System.Enum.Parse(typeof(EN_UI_TYPE), bulletTemp.activeUI, true));
                            tfUI.GetComponent<UISkillTitle>().InitUseSkill(bulletTemp);
                        }
                        // Sex 0 picks the boy sound; any other value picks the girl sound.
                        MusicMngr.Instance().Play(m_Player.Sex == 0 ? bulletTemp.soundBoy : bulletTemp.soundGirl, false);
                    }
                }
            }
            else if (m_Player.CurSkill.curType == EN_SKILL_STATUS.END || (int)m_Player.CurSkill.curType == 0)
            {
                CurSkill = null;
            }
        }
    }

    /// <summary>
    /// The message sets auto fire for the IsPlayer seat. While hangUp is true, auto fire is forced
    /// back on whatever value arrives.
    /// </summary>
    void OnAutoFire(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (m_Player == null)
            return;
        if (!m_Player.IsPlayer)
            return;

        if (obj == null)
            return;

        m_autoFire = (bool)obj;

        if (hangUp) { m_autoFire = true; }
    }

    /// <summary>
    /// Stops firing. In room 1100 it also zeroes the bullet count and clears the cap flag; other
    /// rooms keep their count.
    /// </summary>
    void OnClear(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        m_canFire = false;

        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            m_amount = 0;
            m_isOverCount = false;
        }
    }
    public void SetCanFire(bool fire)
    {
        m_canFire = fire;
    }

    /// <summary>
    /// Increments and clamps at 12. From 11, the count reaches 12, the cap flag is raised and the
    /// count stays at 12.
    /// </summary>
    public void AddBulletCount()
    {
        m_amount++;
        if (m_amount >= 12)
        {
            m_isOverCount = true;
            m_amount = 12;
        }
    }

    /// <summary>
    /// Decrements and clears the cap flag once below 12. From 12 the count becomes 11 and firing is
    /// allowed again. From 0 it drops to -1 and is clamped back to 0.
    /// </summary>
    public void RemoveBullet()
    {
        m_amount--;

        if (m_amount < 12)
        {
            m_isOverCount = false;
        }

        if (m_amount < 0)
        {
            m_amount = 0;
        }
    }

    /// <summary>
    /// Rebuilds the barrel when a gun change arrives for this chair. In room 1080 it is ignored
    /// during LastAttack. During DestroyArmor the bomb gun is destroyed and the chair id is forced
    /// to this seat's own, so every seat rebuilds, not only the one named in the message.
    /// </summary>
    void OnChangeGun(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        GameMgr gm = Singleton<GameMgr>.Instance();
        if (!gm.IsPlaying)
            return;
        if (obj == null)
            return;
        if (m_Player == null)
            return;

        # region MyRegion
        if (gm.RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.LastAttack)
            return;
        #endregion

        int chairId;
        if (gm.RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.DestroyArmor)
        {
            if (m_bombGun != null && m_bombGun.gameObject != null)
            {
                DestroyImmediate(m_bombGun.gameObject);
                m_bombGun = null;
            }
            chairId = m_Player.ChairId;
        }
        else
        {
            chairId = (int)obj;
        }

        if (m_Player.IsPlayer && chairId == m_Player.ChairId)
        {
            // For the IsPlayer seat, the cannon effect plays and an active skill is handed to the
            // current barrel before CreateGun replaces it.
            EffectMngr.Instance().CreateCannonEffect(Vector3.zero, m_cannon, 1f);
            if (CurSkill != null)
            {
                m_gunscript.AutoSKill(CurSkill);
            }
        }

        if (chairId == m_Player.ChairId)
            CreateGun();
    }

    /// <summary>
    /// 龙穴第一阶段完成后将所有玩家炮筒置为默认的炮筒
    /// </summary>
    /// <param name="obj">Object.</param>
    void SetBombsGunFalse(System.Object obj)
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1080)
            if (m_bombGun != null && m_bombGun.gameObject != null)
            {
                DestroyImmediate(m_bombGun.gameObject);
                m_bombGun = null;
            }
    }

    #region dragon
    /// <summary>
    /// Handles the end of a dragon phase. It disables firing first. During LastAttack it swaps the
    /// normal barrel for the bomb gun, re-sends the auto-fire state, resets both skill trackers and
    /// plays the push animation. Otherwise it restores the equipment and gun rate saved by
    /// CreateBombGun before rebuilding the normal barrel.
    /// </summary>
    void OnChangeGunByDragon(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        GameMgr gm = Singleton<GameMgr>.Instance();
        if (!gm.IsPlaying)
            return;
        if (obj == null)
            return;
        if (m_Player == null)
            return;
        m_canFire = false;

        if (gm.RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.LastAttack)
        {
            if (m_gunscript != null && m_gunscript.gameObject != null)
            {
                DestroyImmediate(m_gunscript.gameObject);
                m_gunscript = null;
            }
            // The auto-fire state is broadcast again so OnAutoFire re-applies hangUp after the
            // barrel swap.
            if (hangUp)
                gm.Notify(UIGameMsgType.UINotify_AutoFire, true);
            else
                gm.Notify(UIGameMsgType.UINotify_AutoFire, false);
            LockFishSkill.isLockState = false;
            m_canFire = true;
            EnergySkill.Reset();
            LockFishSkill.Reset();
            CreateBombGun(Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId);
            ChangeGunAni();
            return;
        }
        else
        {
            if (m_Player.DragonAgoGunType != null)
            {
                m_Player.Equipment = m_Player.DragonAgoGunType;
                // A saved rate of 0 falls back to the room template's DefaultGunValue. Example:
                // saved rate 0 in room 1080 restores that room's default rather than 0.
                m_Player.CurGunRate = m_Player.DragonAgoGunValue == 0 ? TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[Singleton<GameMgr>.Instance().RoomId].DefaultGunValue : m_Player.DragonAgoGunValue;
            }
        }

        int chairId;
        if (gm.RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.DestroyArmor)
        {
            if (m_bombGun != null && m_bombGun.gameObject != null)
            {
                DestroyImmediate(m_bombGun.gameObject);
                m_bombGun = null;
            }

            chairId = m_Player.ChairId;
        }
        else
        {
            chairId = (int)obj;
        }

        if (m_Player.IsPlayer && chairId == m_Player.ChairId)
        {
            EffectMngr.Instance().CreateCannonEffect(Vector3.zero, m_cannon, 1f);
            if (CurSkill != null)
            {
                m_gunscript.AutoSKill(CurSkill);
            }
        }

        // Firing is re-enabled only for the matching chair. The bankruptcy label is refreshed from
        // the restored state, and in room 1080 the push animation plays when its tip label was
        // found.
        if (chairId == m_Player.ChairId)
        {
            m_canFire = true;

            CreateGun();
            ShowPlayeBankruptcy(m_Player.Money == 0);

            if (gm.RoomId == 1080 && m_labGunPushTip != null)
            {
                ChangeGunAni();
            }
        }
    }
    #endregion

    /// <summary>
    /// Destroys any existing barrel, then instantiates the equipment's gun prefab under m_cannon at
    /// local offset (0,-15,0). It resets CurSkill, takes the equipment's normal skill as the
    /// default, and rebinds the lock-fish and energy trackers to the new barrel. The bullet count
    /// and cap flag are zeroed because the old barrel's shots no longer count.
    /// </summary>
    void CreateGun()
    {
        if (m_gunscript != null && m_gunscript.gameObject != null)
        {
            DestroyImmediate(m_gunscript.gameObject);
            m_gunscript = null;
        }

        if (m_gunscript == null)
        {
            GameObject gun = (GameObject)GameObject.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(m_Player.Equipment.GunTemplate.gunPath).gameObject);
            Transform gunshadow = gun.transform;
            gunshadow.parent = m_cannon;
            gunshadow.localPosition = new Vector3(0, -15, 0);
            gunshadow.localScale = Vector3.one;
            gunshadow.localEulerAngles = Vector3.zero;
            m_gunscript = gun.GetComponent<UIBarrel>();
        }
        Utils.SetActive(m_gunscript, true);
        CurSkill = null;
        CurDefaultSkill = m_Player.Equipment.normalSkill;
        // Only the IsPlayer seat announces its equipment skill id to the skill UI.
        if (m_Player.IsPlayer && m_Player.Equipment.SKill != null)
            Utils.Notify(UIGameMsgType.UINotify_Equipment_Skill_Change, m_Player.Equipment.SKill.ID);

        m_gunscript.GetComponent<UIBarrel>().InitGun(m_Player, this);
        // 初始化锁定鱼类
        LockFishSkill.SetPlayer(m_Player);

        Utils.SetActive(m_diZuoEnergy, false);
        EnergySkill.SetEnergySkill(m_Player, m_diZuoEnergy, m_gunscript);

        m_isOverCount = false;
        m_amount = 0;
    }

    /// <summary>
    /// Same build sequence as CreateGun, but with a fixed prefab at local y -12. It does not touch
    /// CurSkill or CurDefaultSkill.
    /// </summary>
    void CreateCashCowGun()
    {
        if (m_cashGun != null && m_cashGun.gameObject != null)
        {
            DestroyImmediate(m_cashGun.gameObject);
            m_cashGun = null;
        }

        if (m_cashGun == null)
        {
            GameObject gun = (GameObject)GameObject.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.PAOTAI_18).gameObject);
            gun.transform.parent = m_cannon;
            gun.transform.localPosition = new Vector3(0, -12, 0);
            gun.transform.localScale = Vector3.one;
            gun.transform.localEulerAngles = Vector3.zero;
            m_cashGun = gun.GetComponent<UICashCowGun>();
        }

        Utils.SetActive(m_cashGun, true);

        m_cashGun.GetComponent<UICashCowGun>().InitGun(m_Player, this);

        // 初始化锁定鱼类
        LockFishSkill.SetPlayer(m_Player);

        Utils.SetActive(m_diZuoEnergy, false);
        EnergySkill.SetEnergySkill(m_Player, m_diZuoEnergy, m_cashGun);

        m_isOverCount = false;
        m_amount = 0;
    }

    /// <summary>
    /// Builds the fixed nuclear prefab at local y -12 and rebinds the lock-fish and energy trackers
    /// to it.
    /// </summary>
    void CreateNuclearGun()
    {
        if (m_nuclearGun != null && m_nuclearGun.gameObject != null)
        {
            DestroyImmediate(m_nuclearGun.gameObject);
            m_nuclearGun = null;
        }

        if (m_nuclearGun == null)
        {
            GameObject nuclear = (GameObject)GameObject.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.PAOTAI_15).gameObject);
            nuclear.transform.parent = m_cannon;
            nuclear.transform.localPosition = new Vector3(0, -12, 0);
            nuclear.transform.localScale = Vector3.one;
            nuclear.transform.localEulerAngles = Vector3.zero;
            m_nuclearGun = nuclear.GetComponent<UINuclearGun>();
        }
        Utils.SetActive(m_nuclearGun, true);

        m_nuclearGun.GetComponent<UINuclearGun>().InitGun(m_Player, this);

        // 初始化锁定鱼类
        LockFishSkill.SetPlayer(m_Player);

        Utils.SetActive(m_diZuoEnergy, false);
        EnergySkill.SetEnergySkill(m_Player, m_diZuoEnergy, m_nuclearGun);
        m_isOverCount = false;
        m_amount = 0;
    }

    /// <summary>
    /// Builds the bomb gun for a given bullet id. Before initialising it, it saves the current
    /// equipment and gun rate into the player's DragonAgo fields, using the room default when the
    /// rate is 0, so OnChangeGunByDragon can restore them later. The energy state is switched off
    /// before the trackers are rebound.
    /// </summary>
    void CreateBombGun(int _bulletId)
    {
        if (m_bombGun != null && m_bombGun.gameObject != null)
        {
            DestroyImmediate(m_bombGun.gameObject);
            m_bombGun = null;
        }

        if (m_bombGun == null)
        {
            GameObject gun = (GameObject)GameObject.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.PAOTAI_17).gameObject);
            gun.transform.parent = m_cannon;
            gun.transform.localPosition = new Vector3(0, -15, 0);
            gun.transform.localScale = Vector3.one;
            gun.transform.localEulerAngles = Vector3.zero;
            m_bombGun = gun.GetComponent<UIBombsGun>();
        }

        m_Player.DragonAgoGunType = m_Player.Equipment;
        m_Player.DragonAgoGunValue = m_Player.CurGunRate == 0 ? TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[Singleton<GameMgr>.Instance().RoomId].DefaultGunValue : m_Player.CurGunRate;

        EnergySkill.IsEnergyState = false;

        Utils.SetActive(m_bombGun, true);

        m_bombGun.GetComponent<UIBombsGun>().InitGun(m_Player, this, _bulletId);

        // 初始化锁定鱼类
        LockFishSkill.SetPlayer(m_Player);

        Utils.SetActive(m_diZuoEnergy, false);
        EnergySkill.SetEnergySkill(m_Player, m_diZuoEnergy, m_bombGun);
        m_isOverCount = false;
        m_amount = 0;
    }

    /// <summary>
    /// A boss skill that hits this chair puts the seat into the stunned state.
    /// </summary>
    void OnHited(System.Object obj)
    {
        if (!transform.gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;
        Skill skill = (Skill)obj;
        if (skill.ChairId == m_Player.ChairId)
        {
            OnChangeState(skill.SkillId);
        }
    }

    /// <summary>
    /// Stops any pending revert, clears the effects of an earlier state, marks the seat Dizzy,
    /// blocks firing and spawns the hit effects. It then schedules RevertState by name so the next
    /// hit can cancel it through StopCoroutine(string).
    /// </summary>
    void OnChangeState(int skillId)
    {
        StopCoroutine("RevertState");
        if (m_state != PlayerState.None)
            ClearState();
        m_state = PlayerState.Dizzy;
        m_canFire = false;
        OnStateEffect(m_state, skillId);

        if (m_state != PlayerState.None)
        {
            StartCoroutine("RevertState", skillId);
        }
    }

    /// <summary>
    /// Hands both boss effects back to the pool and re-enables firing. Exceptions from the effect
    /// manager are logged and swallowed, so m_canFire stays unchanged when removal throws.
    /// </summary>
    public void ClearState()
    {
        m_state = PlayerState.None;

        try
        {
            if (m_effect != null)
            {
                EffectMngr.Instance().RemoveFromList("BossEffectPools", m_effect, 0);
            }
            if (m_effect2 != null)
            {
                EffectMngr.Instance().RemoveFromList("BossEffectPools", m_effect2, 0);
            }
            m_canFire = true;
        }
        catch (Exception e)
        {
            Debuger.Log(e);
            return;
        }
    }

    /// <summary>
    /// After 5 seconds it undoes OnChangeState: it clears the state, returns the effects and allows
    /// firing.
    /// </summary>
    IEnumerator RevertState(int skillId)
    {
        yield return new WaitForSeconds(5);
        m_state = PlayerState.None;
        if (m_effect != null)
        {
            EffectMngr.Instance().RemoveFromList("BossEffectPools", m_effect, 0);
        }
        if (m_effect2 != null)
        {
            EffectMngr.Instance().RemoveFromList("BossEffectPools", m_effect2, 0);
        }
        m_canFire = true;
    }

    /// <summary>
    /// Only states from Dizzy through Fire get effects, so this relies on the PlayerState
    /// declaration order. Boss skill id 11 picks the electric particle and any other id picks the
    /// other skill effect. Both attach at the coin, with a second effect on the seat itself.
    /// </summary>
    void OnStateEffect(PlayerState state, int bossSkillID)
    {
        if (state < PlayerState.Dizzy || state > PlayerState.Fire)
            return;

        if (bossSkillID == 11)
        {
            m_effect = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.PARTICLE_ELECTRIC, PosInScene, m_coin);
        }
        else
        {
            m_effect = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.MRY_SKILL_ONPLAYER, PosInScene, m_coin);
        }
        m_effect2 = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.TOUYUN, transform.position, transform);
    }

    /// <summary>
    /// Marks this seat's player as a robot when the message names its chair.
    /// </summary>
    void OnMountRobot(System.Object obj)
    {
        if (!transform.gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;

        int chairId = (int)obj;

        if (m_Player.ChairId == chairId)
        {
            m_Player.IsRobot = true;
        }
    }

    /// <summary>
    /// Binds the seat to the player in chairId and builds the room's gun. Room 1070 builds the
    /// nuclear gun and sets its rate unless reconnecting. Room 1100 builds the cash-cow gun and
    /// labels the seat. Room 1080 builds either the default gun or the bomb gun depending on the
    /// dragon progress. Other rooms use GunMgr's default gun. It then resets fire flags and skill
    /// state and starts the arrival sequence.
    /// </summary>
    public void InitPlayer(int chairId, bool resetRate = true, bool isReconnet = false, bool isNewEnter = false)
    {
        GameMgr gm = Singleton<GameMgr>.Instance();
        m_Player = gm.GetPlayer(chairId);

        IsbankRupt = false;

        if (gm.RoomId == 1070)
        {
            // On reconnect the rate is kept. Otherwise it comes from the nuclear gun template for
            // the player's NuclearGunLevel.
            if (!isReconnet)
                m_Player.CurGunRate = TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[m_Player.NuclearGunLevel, 1].PowerMultiply;
            CreateNuclearGun();
        }
        else if (gm.RoomId == 1100)
        {
            m_Player.CurGunRate = Singleton<CashCowMgr>.Instance().CurGunValue;
            CreateCashCowGun();
            // The seat number shown is one-based: chair 0 uses sprite "player1" and the label
            // "1#".
            m_spCashBg.spriteName = "player" + (chairId + 1);
            m_labChairId.text = (chairId + 1) + "#";
        }
        else if (gm.RoomId == 1080)
        {
            if (Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.DestroyArmor)
            {
                MonoSingletonDes<GunMgr>.Instance().SetDefaultGun(m_Player, isReconnet);
            }
            else
            {
                CreateBombGun(Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId);
            }

            // Room 1080 needs these children; the Find calls here are not guarded, unlike those in
            // Awake.
            m_tfNestArrow = transform.Find("Tween/DestroyInfo").GetComponent<UIPlayDestroyInfo>();

            m_twGunPush = transform.Find("Tween/Gun").GetComponent<TweenPosition>();
            m_labGunPushTip = transform.Find("Tween/Tip").GetComponent<UILabel>();
            m_tfNestArrow.SetPlayer(m_Player);
        }
        else
        {
            MonoSingletonDes<GunMgr>.Instance().SetDefaultGun(m_Player, isReconnet);
        }

        if (gm.RoomId == 1090 && gm.PlayerList.Count > 1)
            Utils.SetActive(m_tfInvite, false);

        // Auto fire starts on only when the build version type is Cptest.
        m_autoFire = (FrameWork.Define.VERSION_TYPE == FrameWork.VersionType.Cptest);
        m_canFire = true;

        //和能量列表有关
        EnergySkill.IsEnergyState = false;

        //清空状态，这两个方法只是为了暂时性解决炮台状态错误问题
        if (resetRate)
        {
            ClearState();
            ClearVipEffect();
        }

        // A reconnect keeps the energy and lock-fish progress; only a fresh bind resets them.
        if (!isReconnet)
        {
            EnergySkill.Reset();
            LockFishSkill.Reset();
        }


        m_PlayerInfo.SetPlayer(m_Player);

        if (m_Player.IsPlayer)
        {
            if (!gm.IsInRegularRooms)
            {
                CurSkill = null;
                // Outside regular rooms the skill status is derived from whether a skill id is
                // set: above 0 gives CLICK, otherwise NONE with the skilling flag cleared.
                if (m_Player.CurSkill.skillId > 0)
                {
                    m_Player.CurSkill.curType = EN_SKILL_STATUS.CLICK;
                }
                else
                {
                    m_Player.CurSkill.curType = EN_SKILL_STATUS.NONE;
                    Singleton<Equipments>.Instance().IsSkilling = false;
                }
                Utils.Notify(UIGameMsgType.UINotify_Refresh_SKill, m_Player.ChairId);
            }
            else
            {
                Singleton<Equipments>.Instance().IsSkilling = false;
            }
        }

        if (!isReconnet && m_Player.IsPlayer)
            Utils.Notify(UIGameMsgType.UINotify_Clear_Item_CD, null);


        // The arrival sequence runs for new entrants and for the IsPlayer seat. It is started with
        // an enumerator, not by name, and only StopAllCoroutines in OnDisable stops it.
        if (isNewEnter || m_Player.IsPlayer)
            StartCoroutine(PlayerAppear());

        // The first nuclear-war guide page is queued once: the flag is cleared before the page is
        // added.
        if (m_Player.IsPlayer && gm.RoomId == 1070)
        {
            GuideMgr guide = Singleton<GuideMgr>.Instance();
            if (guide.NeedNewGuide && guide.IsFirstNuclearWar)
            {
                guide.IsFirstNuclearWar = false;
                guide.SetGuideStatus();
                guide.AddQuery(GuidePage.NuclearWar_22);
            }
        }
    }

    /// <summary>
    /// Plays the gun-push tween and shows a tip whose text depends on whether progress is
    /// DestroyArmor. OnFinished hides the tip 3 seconds after the tween ends.
    /// </summary>
    void ChangeGunAni()
    {
        m_twGunPush.enabled = true;
        m_twGunPush.Replay();
        Utils.SetActive(m_labGunPushTip.transform, true);
        m_labGunPushTip.text = Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.DestroyArmor ? "装置已撤出" : "装置已就位";
        m_twGunPush.AddOnFinished(OnFinished);
    }

    void OnFinished()
    {
        Invoke("TipActive", 3);
        m_twGunPush.enabled = false;
    }

    void TipActive()
    {
        Utils.SetActive(m_labGunPushTip.transform, false);
    }

    /// <summary>
    /// Arrival sequence. Titles with achievement level 5 or more play the sit-down tween, announce
    /// the achievement, wait 1 second and start the VIP effect. After a further 0.5 seconds it
    /// shows the position marker, refreshes the bankruptcy label and plays glory for the chair.
    /// </summary>
    IEnumerator PlayerAppear()
    {
        AchieveTemplate achieve = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[m_Player.Title];
        if (achieve != null)
        {
            if (achieve.Level >= 5)
            {
                m_sitDownTween.enabled = true;
                m_sitDownTween.Replay();
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_TipNBAchieveCome, achieve.Name);
                yield return new WaitForSeconds(1);
                StartCoroutine("PlayVipAppearAnimation");
            }
        }

        // m_Player can be cleared by OnDisable during the wait above.
        if (m_Player == null)
            yield break;

        if (m_Player.IsPlayer)
        {
            if (Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[1] || Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[2])
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_TipSBDAchieveCome, null);
            }
        }

        yield return new WaitForSeconds(0.5f);
        ShowPlayerPosition(m_Player.IsPlayer);
        OnChangeMoney(null);
        Singleton<GloryMgr>.Instance().PlayGlory(m_Player.ChairId);
    }

    /// <summary>
    /// Spawns the arrival effect under the cannon, plays a sound and reverses the sit-down tween,
    /// then removes the effect after 2.8 seconds.
    /// </summary>
    IEnumerator PlayVipAppearAnimation()
    {
        ClearVipEffect();

        m_vipEffectList = (Transform)Transform.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.PAOTAIAPPEAR));

        m_vipEffectList.parent = m_cannon;
        m_vipEffectList.localPosition = new Vector3(0f, 0, -1f);
        m_vipEffectList.localScale = Vector3.one;

        // Turns the effect 180 degrees for a seat below centre with near-zero z rotation, or above
        // centre with z rotation over 170. Example: localPosition.y -200 with rotation 0 is
        // turned.
        if ((transform.localPosition.y < 0 && Mathf.Abs(transform.localRotation.eulerAngles.z) <= 10) || (transform.localPosition.y > 0 && Mathf.Abs(transform.localRotation.eulerAngles.z) > 170))
        {
            m_vipEffectList.Rotate(new Vector3(0f, 0f, 180));
        }
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_033_ACHIEVMENTSITDOWN);

        m_sitDownTween.PlayReverse();

        yield return new WaitForSeconds(2.8f);
        ClearVipEffect();
    }
    void ClearVipEffect()
    {
        if (m_vipEffectList != null)
        {
            DestroyObject(m_vipEffectList.gameObject);
            m_vipEffectList = null;
        }
    }

    public void DisableMark()
    {
        ShowPlayerPosition(false);
    }

    /// <summary>
    /// Showing the marker enables its label tween; hiding it resets that tween to the start so the
    /// next show replays it.
    /// </summary>
    public void ShowPlayerPosition(bool isShow)
    {
        if (m_playerMark == null)
            return;

        if (m_playerMark.Find("Label"))
        {
            if (isShow)
            {
                m_playerMark.Find("Label").GetComponent<TweenPosition>().enabled = true;
            }
            else
            {
                m_playerMark.Find("Label").GetComponent<TweenPosition>().ResetToBeginning();
            }
        }

        m_playerMark.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Refreshes the bankruptcy label from Money == 0. In room 1080, during LastAttack or while no
    /// barrel exists, the label is forced off.
    /// </summary>
    void OnChangeMoney(System.Object go)
    {
        if (m_Player == null || !gameObject.activeInHierarchy)
            return;

        # region
        if (Singleton<GameMgr>.Instance().RoomId == 1080)
        {
            if (Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.LastAttack || m_gunscript == null)
            {
                ShowPlayeBankruptcy(false);
                return;
            }
        }
        #endregion

        ShowPlayeBankruptcy(m_Player.Money == 0);
    }

    /// <summary>
    /// Does nothing when the requested state equals the cached IsbankRupt. The parent group follows
    /// the request. When showing, the scale tween is enabled only if the label was not already
    /// active; when hiding, the tween is reset before the label is turned off.
    /// </summary>
    public void ShowPlayeBankruptcy(bool isShow)
    {
        if (IsbankRupt == isShow) return;

        if (m_isBankruptcy == null)
            return;
        IsbankRupt = isShow;
        m_isBankruptcyParent.gameObject.SetActive(isShow);
        if (isShow)
        {
            if (m_isBankruptcy.gameObject.activeInHierarchy)
            {
                return;
            }
            m_isBankruptcy.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            m_isBankruptcy.GetComponent<TweenScale>().ResetToBeginning();
        }
        m_isBankruptcy.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Stops every coroutine, including the kick timer and RevertState. It resets the fire flags,
    /// bullet count, skill and trackers, unbinds the player and destroys the barrel, nuclear and
    /// bomb guns. In room 1090 it shows the invite button for the room owner. Exceptions are
    /// swallowed, so any teardown steps after a failing call are skipped.
    /// </summary>
    void OnDisable()
    {
        try
        {
            StopAllCoroutines();

            ShowPlayerPosition(false);
            ShowPlayeBankruptcy(false);
            m_isOverCount = false;
            m_canFire = true;
            m_autoFire = false;
            m_amount = 0;
            CurSkill = null;
            m_sitDownTween.PlayForward();
            m_sitDownTween.ResetToBeginning();
            m_sitDownTween.enabled = false;
            if (LockFishSkill != null) LockFishSkill.Reset();
            if (EnergySkill != null) EnergySkill.Reset();
            if (m_Player != null) m_Player = null;
            if (m_gunscript != null)
            {
                DestroyImmediate(m_gunscript.gameObject);
                m_gunscript = null;
            }
            if (m_nuclearGun != null)
            {
                Destroy(m_nuclearGun.gameObject);
                m_nuclearGun = null;
            }
            if (m_bombGun != null)
            {
                Destroy(m_bombGun.gameObject);
                m_bombGun = null;
            }

            if (Singleton<GameMgr>.Instance().RoomId == 1090 && Singleton<NineTowerMgr>.Instance().IsRoomOwener)
            {
                Utils.SetActive(m_tfInvite, true);
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Replays normal fire for seats whose player is not IsPlayer, unless the seat is at its bullet
    /// cap. The bullet data or skill is chosen per room and energy state. Example: in room 1080
    /// during LastAttack, BombId 4014 picks bullet template 57 and any other BombId picks 58, while
    /// an active energy state overrides both with 100.
    /// </summary>
    void UpdatePlayer(System.Object o)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (o == null)
            return;

        if (m_Player == null)
            return;
        if (m_Player.IsPlayer)
            return;

        if (m_isOverCount)
            return;

        Bullet bullet = (Bullet)o;
        if (bullet.ChairId != m_Player.ChairId)
            return;

        if (Singleton<GameMgr>.Instance().RoomId == 1070)
        {
            bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[EnergySkill.IsEnergyState ? 100 : 56, 1];
            m_nuclearGun.Fire(bullet);
        }
        else if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[EnergySkill.IsEnergyState ? 100 : 59, 1];
            m_cashGun.Fire(bullet);
        }
        else if (Singleton<GameMgr>.Instance().RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.LastAttack)
        {
            int bulletId = Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId == 4014 ? 57 : 58;
            bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[EnergySkill.IsEnergyState ? 100 : bulletId, 1];
            if (m_bombGun != null && m_bombGun.gameObject != null)
                m_bombGun.Fire(bullet);
        }
        else
        {
            // Outside the special rooms the skill rather than the bullet data is set: skill 100
            // while energy is active, otherwise the default skill set by CreateGun.
            bullet.Skill = EnergySkill.IsEnergyState ? TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[100] : CurDefaultSkill;
            if (m_gunscript != null && m_gunscript.gameObject != null)
                m_gunscript.Fire(bullet);
        }
    }

    /// <summary>
    /// Energy opens are counted per seat. Two opens followed by one close leave EnergyOverlay at 1,
    /// and the energy state stays on.
    /// </summary>
    void OnOpenEnergySkill(System.Object o)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (o == null)
            return;
        if (m_Player == null)
            return;
        int chairId = (int)o;

        if (chairId == m_Player.ChairId)
        {
            EnergyOverlay += 1;
            EnergySkill.IsEnergyState = true;
        }
    }

    /// <summary>
    /// Energy turns off only when the count falls to 0 or below. The count is clamped at 0, so
    /// extra closes cannot push it negative.
    /// </summary>
    void OnCloseEnergySkill(System.Object o)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (o == null)
            return;
        if (m_Player == null)
            return;

        int chairId = (int)o;

        if (chairId == m_Player.ChairId)
        {
            EnergyOverlay -= 1;
            if (EnergyOverlay <= 0)
            {
                EnergyOverlay = 0;
                EnergySkill.IsEnergyState = false;
            }
        }
    }
}
