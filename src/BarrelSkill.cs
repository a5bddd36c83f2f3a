/*
 * Handles a player's barrel skills. EnergySkill runs a timed energy-cannon state that halves the
 * shot interval on whichever gun the current room uses. LockFishSkill tracks the fish a player has
 * locked. Server messages switch lock mode on or off through SetLockState. CheckState then decides
 * whether locking can go on, given fish state and money or nuclear energy, and shows or hides the
 * lock label, on-fish marker and line. SelectFish picks the local player's fish by raycast and
 * reports it to the server.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// Base class holding the player that a barrel skill acts on, and Reset is a no-op unless
/// overridden.
/// </summary>
public class BarrelSkill
{
    protected Player m_player;

    public BarrelSkill()
    {
    }

    public virtual void SetPlayer(Player _player)
    {
        m_player = _player;
    }

    public virtual void Reset()
    {
    }
}


/// <summary>
/// Each SetEnergySkill overload stores one kind of gun script and leaves the others unset.
/// SetShootRate picks its gun by room, so the overload matching the room must have been called
/// first.
/// </summary>
public class EnergySkill : BarrelSkill
{
    private Transform m_barrelEnergy;
    private bool      m_isEnergyState;

    private UIBarrel      m_gunscript;

    private UINuclearGun m_nuclearGun;                                 //核弹炮台脚本
    private UIBombsGun m_bombGun;
    private UICashCowGun m_cashGun;                                 //摇钱树脚本

    public EnergySkill()
    {
    }

    public void SetEnergySkill(Player _player, Transform _barrelEnergy, UIBarrel _gunscript)
    {
        SetPlayer(_player);
        m_barrelEnergy = _barrelEnergy;
        m_gunscript = _gunscript;
    }

    public void SetEnergySkill(Player _player, Transform _barrelEnergy, UINuclearGun _nuclearGun)
    {
        SetPlayer(_player);
        m_barrelEnergy = _barrelEnergy;
        m_nuclearGun = _nuclearGun;
    }

    public void SetEnergySkill(Player _player, Transform _barrelEnergy, UIBombsGun _bombGun)
    {
        SetPlayer(_player);
        m_barrelEnergy = _barrelEnergy;
        m_bombGun = _bombGun;
    }

    public void SetEnergySkill(Player _player, Transform _barrelEnergy, UICashCowGun _cashGun)
    {
        SetPlayer(_player);
        m_barrelEnergy = _barrelEnergy;
        m_cashGun = _cashGun;
    }

    /// <summary>
    /// The setter also refreshes the cash-cow gun skin in room 1100 when that gun is set. The
    /// countdown methods write the field directly and skip that refresh.
    /// </summary>
    public bool IsEnergyState
    {
        get { return m_isEnergyState; }
        set
        {
            m_isEnergyState = value;
            if(Singleton<GameMgr>.Instance().RoomId == 1100 && m_cashGun)
                m_cashGun.CheckGunSkin(false);
        }
    }

    /// <summary>
    /// Shows the energy effect, replays its tweens and sets the shot interval to half of SHOOTRATE,
    /// so 0.2 seconds becomes 0.1.
    /// </summary>
    private void EnergyCountDownStart()
    {
        m_isEnergyState = true;
        m_barrelEnergy.gameObject.SetActive(true);
        var animation = m_barrelEnergy.Find("Name");
        animation.GetComponent<TweenPosition>().Replay();
        animation.GetComponent<TweenAlpha>().Replay();
        m_barrelEnergy.Find("Particle").localPosition = new Vector3(0, 10, 0);
        // Turns the name label so it reads upright. Unrotated, chairs 0 and 1 get 0 degrees and
        // chairs 2 and up get 180, and a rotated table swaps these.
        if (!Singleton<GameMgr>.Instance().IsRotated)
        {
            animation.localEulerAngles = m_player.ChairId < 2 ? Vector3.zero : Vector3.forward * 180;
        }
        else
        {
            animation.localEulerAngles = m_player.ChairId >= 2 ? Vector3.zero : Vector3.forward * 180;
        }
        m_barrelEnergy.Find("Animation").GetComponent<UI2DSpriteAnimation>().framerate = 20;
        List<UITweener> uiTweeners = Utils.GetAllComponents<UITweener>(m_barrelEnergy);
        Utils.ForEach(uiTweeners.Count, i => { uiTweeners[i].Replay(); });
        
        
        SetShootRate(Define.SHOOTRATE * 0.5f);
    }

    private void EnergyCountDownEnd()
    {
        m_barrelEnergy.gameObject.SetActive(false);
        SetShootRate(Define.SHOOTRATE);
        m_isEnergyState = false;
    }
    /// <summary>
    /// The sound plays before the checks, so calls for other chairs still play it. Calls for other
    /// chairs, or while already in the energy state, do nothing else, so a repeat call does not
    /// lengthen the state.
    /// </summary>
    public void SetEnergyState(int chairId, float time)                              //设置进入能量炮状态
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_023_CHANGEENGER, false);
        if (m_player == null)
        {
            return;
        }
        if (m_player.ChairId != chairId)
        {
            return;
        }
        if (!IsEnergyState)
        {
            Utils.SetActive(m_barrelEnergy, true);

            // The countdown starts after 0.2 seconds and runs for time minus 0.22. A 10-second
            // energy time therefore keeps the faster rate for 9.78 seconds.
            FlyTween.Build(m_barrelEnergy.gameObject)
                .FlyTweenSetType(FlyTweenType.VALUE)                                            //缓动类型
                .SetDelay(0.2f)
                .SetOnStart(g=>EnergyCountDownStart())                                             //开始设置计时器
                .SetTotalTime(time - 0.22f)
                .SetOnComplete(o => EnergyCountDownEnd())                                          //恢复原有计时器
                .Run();
        }
    }
    /// <summary>
    /// Ends the energy state at once, putting the particle back at the origin, hiding the effect
    /// and restoring the normal rate.
    /// </summary>
    public override void Reset()
    {
        m_isEnergyState = false;
        m_barrelEnergy.Find("Particle").localPosition = Vector3.zero;
        m_barrelEnergy.gameObject.SetActive(false);
        SetShootRate(Define.SHOOTRATE);
    }


    /// <summary>
    /// Room 1070 uses the nuclear gun, 1100 the cash-cow gun, and 1080 the bomb gun only during the
    /// dragon's last-attack phase. Every other case uses the normal barrel.
    /// </summary>
    private void SetShootRate(float rate)
    {
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        if (gameMgr.RoomId == 1070)
        {
            m_nuclearGun.ChangeShootRate(rate);
        }
        else if (gameMgr.RoomId == 1100)
        {
            m_cashGun.ChangeShootRate(rate);
        }
        else if (gameMgr.RoomId == 1080 && Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.LastAttack)
        {
            if (m_bombGun != null)
            {
                m_bombGun.ChangeShootRate(rate);
            }
        }
        else
        {
            m_gunscript.ChangeShootRate(rate);
        }
    }
}


/// <summary>
/// isLockState is the lock mode switched by the server. isLocking is true only while the locked
/// fish is valid and the player can pay for shots.
/// </summary>
public class LockFishSkill : BarrelSkill
{
    public NormalFish lockFish;
    public bool    isLockState;
    public bool    isLocking;

    private Transform m_lockFishLine;                 //锁定鱼的线条
    private Transform m_lockFishOnFish;               //锁定鱼上的特效
    private Transform m_lockFishLabel;                //锁定鱼上方的提示

    /// <summary>
    /// Records that lock mode was on, so CheckState runs Reset once when the mode ends.
    /// </summary>
    private bool      m_isEverLock;

    public LockFishSkill()
    {
    }

    /// <summary>
    /// A getter with a side effect: it clears lockFish when the fish is inactive, dead or off
    /// screen, so later reads see null.
    /// </summary>
    public bool IsLockFishActive
    {
        get
        {
            if (lockFish == null)
            {
                return false;
            }
            if (!lockFish.gameObject.activeInHierarchy ||
                lockFish.IsFishDead ||
                !lockFish.IsInScreen)
            {
                lockFish = null;
            }
            return lockFish != null;
        }
    }

    /// <summary>
    /// Hides the marker, line and label, then clears the large-fish lock display.
    /// </summary>
    private void DestoryLockTransform()
    {
        if (m_lockFishOnFish != null)
        {
            m_lockFishOnFish.gameObject.SetActive(false);
        }

        if (m_lockFishLine != null)
        {
            m_lockFishLine.gameObject.SetActive(false);
        }

        if (m_lockFishLabel != null)
        {
            m_lockFishLabel.gameObject.SetActive(false);
        }
        DestoryLockEffect();   //---删除特效
    }

    private void DestoryLockEffect()
    {
        FishPoolMngr.Instance().ClearLargeFish();
    }

    /// <summary>
    /// In lock mode it checks whether locking can go on. Room 1070 needs nuclear energy, other
    /// rooms need money, and the fish must be active. Failing that, it stops locking and hides the
    /// marker and line. Otherwise it places the marker on the fish, draws the line from the shooter
    /// to the fish and invokes the action. Outside lock mode it resets once.
    /// </summary>
    public void CheckState(Action action, Transform shooter, bool isEnergy)
    {
        if (isLockState)
        {
            m_isEverLock = true;
            GameMgr gameMgr = Singleton<GameMgr>.Instance();
            bool isNormalBullet = gameMgr.RoomId != 1070;     //普通锁定 或核弹锁定
            if (!IsLockFishActive ||
                (isNormalBullet && m_player.Money <= 0) ||
                (!isNormalBullet && m_player.NuclearEnergy <= 0))                              //不具有锁定条件
            {
                if (m_player.IsPlayer)
                {
                    if (!Utils.CheckInHierarchy(m_lockFishLabel))                                //显示锁定文字
                    {
                        m_lockFishLabel = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGLABEL);

                        m_lockFishLabel.localPosition = new Vector3(0, -200, 0);
                    }

                    FishPoolMngr.Instance().CheckLargeFish();

                    // isLocking is still true only on the first failed check after a working lock.
                    // So the energy or recharge prompts open once per loss of the lock, not on
                    // every call.
                    if (isLocking)
                    {
                        if (!isNormalBullet && m_player.NuclearEnergy <= 0)  // ---核弹能量为空
                        {
                            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
                        }
                        if (isNormalBullet && m_player.Money <= 0)      //---积分不够弹出积分购买界面
                        {
                            // In regular rooms, a player with alms left gets the benefit flag set,
                            // and one without gets the bankrupt popup. The gold recharge view
                            // opens in every case.
                            if (gameMgr.IsInRegularRooms)
                            {
                                if (m_player.AlmsTimes > 0) 
                                {
                                    Singleton<GameMgr>.Instance().NeedOpenBene = true;
                                }
                                else
                                {
                                    Singleton<UIPopsMgr>.Instance().CreateBankruptPop();
                                }
                            }

                            MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
                        }
                    }
                }

                isLocking = false;
                if (Utils.CheckInHierarchy(m_lockFishOnFish))                                    //隐藏特效
                {
                    m_lockFishOnFish.gameObject.SetActive(false);
                }

                if (Utils.CheckInHierarchy(m_lockFishLine))                                      //隐藏锁定线
                {
                    m_lockFishLine.gameObject.SetActive(false);
                }
            }
            else
            {
                isLocking = true;
                DestoryLockEffect();//---隐藏大鱼锁定
                if (Utils.CheckInHierarchy(m_lockFishLabel))
                {
                    m_lockFishLabel.gameObject.SetActive(false);
                }
                if (!Utils.CheckInHierarchy(m_lockFishOnFish))                               //显示锁定鱼特效
                {
                    m_lockFishOnFish = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGONFISH);
                }
                m_lockFishOnFish.position = (Vector2)lockFish.Position;

                if (!Utils.CheckInHierarchy(m_lockFishLine))                                  //显示锁定鱼对应的线条
                {
                    m_lockFishLine = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LOCKLINE);
                }
                // The shooter's UI position is converted to scene space, and both ends have z set
                // to 0 so the line lies flat.
                var shooterPos = EffectMngr.Instance().UiToScenePos(shooter.position);
                shooterPos.z = 0;
                Vector3 lockFishPos = lockFish.Position;
                lockFishPos.z = 0f;
                m_lockFishLine.GetComponent<LockLine>().SetLockLine(shooterPos,lockFishPos, isEnergy);

                if (action != null)
                {
                    action();
                }
            }
        }
        else
        {
            if (m_isEverLock)
            {
                Reset();
                m_isEverLock = false;
            }
        }
    }

    /// <summary>
    /// Uses the first touch on mobile or the mouse elsewhere, and raycasts on the Default layer for
    /// objects tagged fish. Only a fish different from the current one is sent to the server as
    /// prop 4011. lockFish is set locally without waiting for a reply.
    /// </summary>
    public void SelectFish()                                                      //设置自己要锁定的鱼,给服务器发消息
    {
        Vector3 mousPos;
        if (Define.IsMovePlateform)
        {
            mousPos = Input.GetTouch(0).position;
        }
        else
        {
            mousPos = Input.mousePosition;
        }
        var ray = Camera.main.ScreenPointToRay(mousPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100000f, 1 << LayerMask.NameToLayer("Default")))
        {
            if (hit.transform.tag == "fish")
            {
                NormalFish newLockingFish = hit.transform.GetComponentInParent<NormalFish>();        //找到被激中的鱼
                if (newLockingFish != lockFish)
                {
                    // The lock sound plays for every language file except Language_xj.
                    if (Define.LAUGUAGEFILE != "Language_xj")
                    {
                        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_031_PROPSUODING, false);
                    }
                    Debuger.Log("@LockingUse:Send Locking Register");
                    SimpleJson.JsonObject obj = new SimpleJson.JsonObject();
                    obj["fishID"] = newLockingFish.FishId;
                    MonoSingleton<NetMgr>.Instance().RequestUseProps(4011, 1, obj, null, -1);
                }
                lockFish = newLockingFish;
            }
        }
    }

    /// <summary>
    /// Status 0 turns lock mode on and status 2 turns it off. Status 1 sets another player's locked
    /// fish from data.fishID, or null if the pool has no such ID. A missing status reads as -1, and
    /// it and any other value are ignored.
    /// </summary>
    public void SetLockState(SimpleJson.JsonObject obj)                              //设置是否锁定状态
    {
        Debuger.Log("@LockingUse:Get Locking Notify From Server:" + obj.ToString());
        int status = Utils.GetInt(obj, "status", -1);
        SimpleJson.JsonObject data = Utils.GetJson(obj, "data");
        switch (status)
        {
            case 0:                                          //锁定
                Debuger.Log("@LockingUse:Stop of Locking" + m_player.ChairId);
                isLockState = true;
                break;
            case 1:
                Debuger.Log("@LockingUse:Start of Locking" + m_player.ChairId);
                if (m_player == null)
                {
                    return;
                }
                // The local player's lockFish comes from SelectFish, so server target updates
                // apply only to other players and only while in lock mode.
                if (m_player.IsPlayer)
                {
                    return;
                }
                if (!isLockState)
                {
                    return;
                }
                int fishId = Utils.GetInt(data, "fishID", -1);
                if (FishPoolMngr.Instance().Fish_ID_Dictionary.ContainsKey(fishId))
                {
                    lockFish = FishPoolMngr.Instance().Fish_ID_Dictionary[fishId].GetComponent<NormalFish>();
                }
                else
                {
                    lockFish = null;
                }
                break;
            case 2:
                isLockState = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides all lock visuals and stops locking. lockFish and isLockState are kept.
    /// </summary>
    public override void Reset()
    {
        DestoryLockTransform();
        isLocking = false;
    }
}
