/*
 * Drives one player's cannon in the cash-cow fishing room: it aims the barrel, fires bullets and
 * changes the gun rate. Awake registers message handlers, and InitGun must run before anything
 * else, because Update and every handler read m_player and m_UIPlayer. The local player fires in
 * one of three ways: by click, by holding the fire button (m_isUp), or by auto or lock-on fire
 * from Update. Each path goes through Fire, then CreateBullet, and then m_Shooter.FireNormal,
 * which sends the request to the server. Robot seats send a Bullet straight to the server from
 * OnShoot. Cooldowns and gates are flags counted down in Update.
 */
using FrameWork;
using System.Collections;
using UnityEngine;

public class UICashCowGun : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between local shots; Update clears m_fireCD once m_cdTimer reaches it,
    /// allowing about three shots per second.
    /// </summary>
    float m_shooterRate = 0.325f;

    /// <summary>
    /// Fire refuses a new shot while m_UIPlayer.BulletAmount is 12 or more.
    /// </summary>
    private const int MAX_BULLET_AMOUNT = 12;

    /// <summary>
    /// The NguiBufField fields are filled by NguiBuf.DeSerilize in Awake, using their index
    /// numbers.
    /// </summary>
    [NguiBufField(0)]
    private Transform m_shooterPoint = null;
    [NguiBufField(1)]
    private Transform m_plussButton = null;
    [NguiBufField(2)]
    private Transform m_redusButton = null;
    [NguiBufField(3)]
    private UILabel m_rate = null;
    [NguiBufField(4)]
    private Transform m_barrel = null;
    [NguiBufField(5)]
    private Transform m_tfLock = null;
    [SerializeField]
    private Transform m_paoKou = null;
    [SerializeField]
    private UISprite m_spGunSkin;
    [SerializeField]
    private ParticleSystem m_changeGunPar;

    private Animator m_animator;
    private Player m_player;
    private UISoter m_Shooter;
    private UIPlayer m_UIPlayer;

    /// <summary>
    /// Seconds since the last local shot; it only grows while m_fireCD is true.
    /// </summary>
    private float m_cdTimer;
    private bool m_fireCD;
    /// <summary>
    /// True while the fire button is held; Update then calls Fire every frame, and the cooldown
    /// limits the rate.
    /// </summary>
    private bool m_isUp;

    /// <summary>
    /// Starts true for the local player and false for others; WaitForShoot sets it true after 3 to
    /// 5 seconds, and OnShoot ignores robot shots until then.
    /// </summary>
    private bool m_RobotCanShootDelay;

    /// <summary>
    /// While true, Fire returns at once and a click on the cannon sends
    /// UINotify_Switch_NuclearWarUpdate.
    /// </summary>
    private bool m_isLocked;

    /// <summary>
    /// 能量枪动态提示充能值不足
    /// </summary>
    private bool m_ispopGoldEn;
    /// <summary>
    /// Counts up to 2 seconds, after which Update clears m_ispopGoldEn.
    /// </summary>
    private float m_popGoldTimer;

    /// <summary>
    /// 转换炮台类型
    /// </summary>
    private int m_lastGunType = 0, m_curGunType = 0;

    /// <summary>
    /// 转换炮值（按压加减按钮）
    /// </summary>
    private bool m_changeGunValue = true;
    /// <summary>
    /// Counts up to 0.15 seconds while m_changeGunValue is false; this spaces out repeated rate
    /// steps while a button is held.
    /// </summary>
    private float m_cdchangeGunValueTimer;

    /// <summary>
    /// Set by OnPressAdd and OnPressredus while their buttons are held down.
    /// </summary>
    private bool m_changeGunValueAddUp;
    private bool m_changeGunValueRedUp;

    /// <summary>
    /// 数据发送服务器
    /// </summary>
    private bool m_changeGSer = true;
    /// <summary>
    /// Reopens m_changeGSer after 2 seconds even if the server callback never comes.
    /// </summary>
    private float m_changeGSerTimer;

    /// <summary>
    /// 锁定炮台获得的时间
    /// </summary>
    public float m_stopFireTimer = 0.0f;

    void Awake()
    {
        // Fills the NguiBufField-marked fields; nothing else assigns them.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_animator = transform.GetComponent<Animator>();
        m_animator.applyRootMotion = false;
        Utils.Register(UIGameMsgType.UINotify_Robot_Shoot, this, OnRobotShoot);
        Utils.Register(UIGameMsgType.UINotify_Mount_Robot_To_Player, this, OnMountRobot);
        Utils.Register(UIGameMsgType.UInotify_Change_GunRate, this, OnChangeRate);
        Utils.Register(UIGameMsgType.UINotify_ClickFire, this, OnClickFire);
        Utils.Register(UIGameMsgType.UINotify_PressFire, this, OnPressShoot);
    }

    /// <summary>
    /// 炮台类型，0-100  1-10000
    /// </summary>
    /// <param name="gunValue">炮台值</param>
    /// <returns></returns>
    private int getGunValueType(int gunValue)
    {
        // Rates below 10000 give type 0 and rates of 10000 or more give type 1, so 9999 gives 0
        // and 10000 gives 1.
        int type = 0;
        if(gunValue >= 10000)
        {
            type = 1;
        }
        return type;
    }

    /// <summary>
    /// 设置Lock状态同时显示Lock图片
    /// </summary>
    /// <param name="isLocked">Is 转炮台</param>
    private void SetLockState(bool isLocked)
    {
        m_isLocked = isLocked;
        // The lock icon is shown exactly when the cannon is locked.
        Utils.SetActive(m_tfLock, m_isLocked);
    }

    void OnChangeRate(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
            return;

        if (obj == null)
            return;

        // The payload is the chair id whose rate changed; other cannons ignore it.
        int chairId = (int)obj;
        if (m_player.ChairId != chairId)
            return;

        // Only non-local seats refresh skin and lock here; the local player's skin is updated in
        // the OnChangeGunValue callback instead.
        if (!m_player.IsPlayer)
        {
            m_curGunType = getGunValueType(m_player.CurGunRate);
            if (m_lastGunType != m_curGunType)
            {
                CheckGunSkin(false);
            }
            SetLockState(false);
            // Saves the current type so the next change can detect a crossing of the 10000
            // boundary.
            m_lastGunType = getGunValueType(m_player.CurGunRate);
        }
        m_rate.text = m_player.CurGunRate.ToString();
    }

    /// <summary>
    /// 修改炮台
    /// </summary>
    void OnChangeGunValue(int changType)
    {
        if (!base.gameObject.activeInHierarchy)
            return;
        // Only one rate request is outstanding at a time; the flag reopens in the callback or
        // after 2 seconds in Update.
        if (m_changeGSer == false)
            return;
        m_changeGSer = false;

        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_ADDGUN);
        // Update passes changType 0 for the reduce button and 1 for the add button.
        Singleton<CashCowMgr>.Instance().ChangeGunValue(Singleton<GameMgr>.Instance().RoomId, Singleton<GameMgr>.Instance().TableId, changType,
            m_player.ChairId, (m_gunRate) => 
        {
            // The old type must be read before the new rate is assigned; otherwise the skin change
            // could never be detected.
            m_lastGunType = getGunValueType(m_player.CurGunRate);
            m_player.CurGunRate = m_gunRate;
            m_curGunType = getGunValueType(m_player.CurGunRate);

            if (m_lastGunType != m_curGunType)
            {//炮台类型不同改变
                CheckGunSkin(true);
            }
            m_rate.text = m_player.CurGunRate.ToString();
            m_changeGSer = true;
            // Resets the hold-repeat timer so the next step waits a full 0.15 seconds from this
            // reply.
            m_cdchangeGunValueTimer = 0;
        });
    }

   /// <summary>
   /// Chooses the sprite "cashGun_&lt;type&gt;", with "_n" appended while the energy skill is
   /// active; isPlayChange also plays the change particle. For example, type 1 in energy state
   /// gives "cashGun_1_n".
   /// </summary>
   public void CheckGunSkin(bool isPlayChange = false)
    {
        if (m_UIPlayer.EnergySkill.IsEnergyState)
        {
            m_spGunSkin.spriteName = "cashGun_" + m_curGunType +"_n";
        }
        else
        {
            m_spGunSkin.spriteName = "cashGun_" + m_curGunType;
        }

        if (isPlayChange)
        {
            Utils.SetActive(m_changeGunPar.transform, true);
            m_changeGunPar.Play();
        }

        // Resizes the sprite to match the newly chosen image.
        m_spGunSkin.MakePixelPerfect();
    }
    /// <summary>
    /// 机器人挂载到玩家
    /// </summary>
    /// <param name="obj">Object.</param>
    void OnMountRobot(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
            return;

        if (obj == null)
            return;

        int chairId = (int)obj;

        // Marks this seat as robot-controlled; Fire(Bullet) then recycles bullet ids for it when a
        // bullet is removed.
        if (m_player != null && m_player.ChairId == chairId)
        {
            m_player.IsRobot = true;
        }
    }
    /// <summary>
    /// 机器人发射
    /// </summary>
    /// <param name="obj">Object.</param>
    void OnRobotShoot(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
            return;

        if (obj == null)
            return;

        AIFire robot = (AIFire)obj;

        // The AIFire payload carries the robot's chair id, and only the matching cannon shoots.
        if (robot.RobotId != m_player.ChairId)
            return;

        OnShoot(robot);
    }

    /// <summary>
    /// Must be called before the cannon works: it resets timers and gates, finds the UISoter named
    /// after the chair id under "Shooters", and shows the plus and minus buttons only for the local
    /// player. It also starts the robot delay and applies the skin for the current rate.
    /// </summary>
    public void InitGun(Player player, UIPlayer uiplayer)
    {
        #region 数据初始
        m_changeGSerTimer = 0;
        m_changeGunValueRedUp = false;
        m_changeGunValueAddUp = false;
        m_cdchangeGunValueTimer = 0;

        Utils.SetActive(m_changeGunPar, false);
        Utils.SetActive(m_paoKou, false);

        m_changeGunValue = true;
        m_changeGSer = true;

        m_stopFireTimer = 0.0f;

        // This lookup expects a child named with the chair id, such as "2" under "Shooters".
        m_Shooter = GameObject.Find("Shooters").transform.Find(player.ChairId.ToString()).GetComponent<UISoter>();
        #endregion

        m_player = player;
        m_UIPlayer = uiplayer;
        m_fireCD = false;

        //设置炮值(带表数)
        m_rate.text = m_player.CurGunRate.ToString();
        m_lastGunType = getGunValueType(m_player.CurGunRate);

        //本地玩家增加按钮、减按钮
        m_plussButton.gameObject.SetActive(m_player.IsPlayer);
        m_redusButton.gameObject.SetActive(m_player.IsPlayer);

        if (m_player.IsPlayer)
        {
            // Clears any leftover fish-formation fire stop when the local cannon is set up.
            Singleton<CashCowMgr>.Instance().FishFormStopFire = false;
            //炮台增加按钮事件
            UIEventListener.Get(m_plussButton.gameObject).onPress = OnPressAdd;
            //炮台减按钮事件
            UIEventListener.Get(m_redusButton.gameObject).onPress = OnPressredus;
            //炮台界面的自动按钮事件
            Utils.OnClick(transform, (go) =>
            {
                if (m_isLocked)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
                }
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }

        //转炮台部分
        SetLockState(false);

        //指定时间后开炮
        StartCoroutine(WaitForShoot());
        #region 设置炮台样式
        m_lastGunType = getGunValueType(m_player.CurGunRate);
        m_curGunType = getGunValueType(m_player.CurGunRate);
        CheckGunSkin();
        #endregion
        // The rate label is turned 180 degrees for table positions 2 and 3, and left at 0 for the
        // others.
        m_rate.transform.localRotation = Quaternion.Euler(new Vector3(0,0,(m_UIPlayer.inTableID == 2 || m_UIPlayer.inTableID == 3)?180:0));
    }
    /// <summary>
    /// 按压增加、减少
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state"></param>
    void OnPressAdd(GameObject go, bool state)
    {
        if (state)
        {//按下
            // The button shrinks to 0.76 while pressed and returns to 0.85 on release.
            go.transform.localScale = new Vector3(0.76f, 0.76f, 1f);
        }
        else 
        {//松手
            go.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        m_changeGunValueAddUp = state;
    }
    void OnPressredus(GameObject go, bool state)
    {
        if (state)
        {//按下
            go.transform.localScale = new Vector3(0.76f, 0.76f, 1f);
        }
        else
        {//松手
            go.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        m_changeGunValueRedUp = state;
    }

    IEnumerator WaitForShoot()
    {
        // Local players may fire at once; robots must wait the random delay before their first
        // shot.
        m_RobotCanShootDelay = m_player.IsPlayer;
        yield return new WaitForSeconds(Random.Range(3f, 5f));
        m_RobotCanShootDelay = true;
    }


    /// <summary>
    /// 点击发射
    /// </summary>
    /// <param name="collider"></param>
    void OnClickFire(object collider)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        if (!m_player.IsPlayer)
            return;

        // In lock mode a click selects a fish; if a target is now locked, the click does not also
        // fire.
        if (m_UIPlayer.LockFishSkill.isLockState)
        {
            m_UIPlayer.LockFishSkill.SelectFish();
            //改变发射角度 锁定鱼
            if (m_UIPlayer.LockFishSkill.IsLockFishActive) 
                return;
        }

        // Uses the first touch on a mobile platform and the mouse elsewhere.
        var pos = Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos;
        Fire(pos, false, true);
    }
    /// <summary>
    /// 机器人发射
    /// </summary>
    /// <param name="robot">Robot.</param>
    void OnShoot(AIFire robot)
    {
        // Robot shots pass several gates in order: the start delay, the UI fire permission, and
        // the IsOverOcount check.
        if (!m_RobotCanShootDelay)
            return;
        if (!m_UIPlayer.CanFire)
            return;
        if(m_UIPlayer.IsOverOcount)
            return;

        int rate = m_player.CurGunRate;

        var roomKind = Singleton<GameMgr>.Instance().RoomKindId;
        // Prize and free rooms spend Chips, other rooms spend Money; the shot rate is lowered to
        // the remaining balance. For example, 30 chips with a gun rate of 100 sends a rate of 30.
        if (roomKind == GameType.Prize_Room || roomKind == GameType.Free_Room)
        {
            // 游戏结束不允许发子弹
            if (Singleton<GrandPrixMgr>.Instance().IsOver) return;
            if (m_player.Chips <= 0) return;
            if (m_player.Chips < m_player.CurGunRate) rate = m_player.Chips;
        }
        else
        {
            if (m_player.Money <= 0)
                return;
            if (m_player.Money < (ulong)m_player.CurGunRate)
                rate = (int)m_player.Money;
        }

        Vector3 mousePos = robot.TargetFishPos;
        // When both the target position and FireAngle hold these values, no shot is sent.
        if (new Vector3(100000, 100000, 100000) == mousePos && robot.FireAngle == 10000)
            return;

        float angle = 0;
        if (robot.IsLock)
        {
            Vector3 gunPos = UICamera.currentCamera.WorldToScreenPoint(transform.position);
            Vector3 direction = -gunPos + mousePos;
            // The angle is measured from the screen-up axis; negating it gives the barrel's z
            // rotation.
            float rad = Mathf.Atan2(direction.x, direction.y);
            angle = -rad * Mathf.Rad2Deg;
            // A sum of both chair ids from 2 to 4 adds 180 degrees; for example, local chair 0
            // with robot chair 3 gives 3, so the angle flips.
            if (m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId > 1 && m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId < 5)
                angle = angle + 180;
        }
        else
        {
            angle = robot.FireAngle;
        }

        Bullet bullet = new Bullet();
        bullet.EquipmentId = m_player.Equipment.GunTemplate.ID;
        bullet.Angle = angle;
        bullet.ChairId = m_player.ChairId;
        bullet.Rate = rate;
        bullet.Id = GunMgr.Instance().GetBulletId();
        bullet.InTableId = m_UIPlayer.inTableID;
        // Robot bullets go straight to the server here, without FireNormal, animation or sound.
        NetMgr.Instance().RequestFireToSerVer(bullet);
    }
    /// <summary>
    /// 按压发射
    /// </summary>
    /// <param name="ispress"></param>
    void OnPressShoot(object ispress)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        if (m_player == null)
            return;
        if (!m_player.IsPlayer)
            return;

        // The payload is the pressed state; Update reads it every frame.
        m_isUp = (bool)ispress;
    }

    void OnDisable()
    {
        if (m_player != null)
        {
            // Clearing m_player stops Update, and the callbacks in Fire(Bullet) return early after
            // this.
            m_player = null;
        }
    }

    /// <summary>
    /// Rotates the barrel toward a screen point and clamps it to between -90 and 90 degrees. A
    /// point straight above gives 0, and a point level to the right gives -90. A point below and to
    /// the right gives 45, which is raised to 90 and then shifted to -90. The distance is worked
    /// out only when needDistance is true; otherwise 0 is returned.
    /// </summary>
    float UpdateRotation(Vector3 mousePos, bool needDistance = false)
    {
        Vector3 gunPos = UICamera.currentCamera.WorldToScreenPoint(transform.position);
        Vector3 barrelAngle = m_barrel.localEulerAngles;
        // Z is dropped so only the screen x and y offset affects the angle.
        gunPos.z = 0;
        barrelAngle.z = 0;

        Vector3 direction = gunPos - mousePos;
        float distance = 0;

        if (needDistance)
        {
            Vector3 c_worldPos = m_shooterPoint.position;
            Vector3 c_uipos = EffectMngr.Instance().UiToScenePos(c_worldPos);
            // Converts the click from the UI camera to scene space so it can be compared with the
            // shooter point mapped by UiToScenePos.
            Vector3 c_spos = Camera.main.ScreenToWorldPoint(mousePos);
            distance = Vector3.Distance(c_uipos, c_spos);
        }

        float rad = Mathf.Atan2(direction.x, direction.y);
        float angle = -rad * Mathf.Rad2Deg;
        if (angle > 0)
        {
            if (angle < 90)
                angle = 90;

            angle -= 180;
        }
        else if (angle <= 0)
        {
            if (angle > -90)
                angle = -90;

            angle += 180;
        }

        m_barrel.localEulerAngles = new Vector3(0, 0, angle);
        return distance;
    }

    /// <summary>
    /// The local shot pipeline: first aim, then price the shot by nuclear energy, then pass the
    /// cooldown, formation-stop, permission and bullet-cap gates, and finally CreateBullet. With
    /// isAuto false, UpdateRotation also computes a distance.
    /// </summary>
    void Fire(Vector3 clickPos, bool isAuto, bool needRefreshAngle)
    {
        if (!m_player.IsPlayer)
            return;
        if (m_isLocked)//炮台被锁定，无法发射
            return;

        //  更新旋转角度
        if (needRefreshAngle)
        {
            UpdateRotation(clickPos, !isAuto);
        }


        // The rate is either the full gun rate or 0; energy below the gun rate gives 0.
        int rate = m_player.CurGunRate;
        if (m_player.NuclearEnergy <= 0)
        {
            m_player.NuclearEnergy = 0;
            rate = 0;
        }
        else if (m_player.NuclearEnergy < (ulong)m_player.CurGunRate)
        {
            rate = 0;
        }
        if ((rate < m_player.CurGunRate) && (rate > 0))//充能值不够
        {
            if (!m_ispopGoldEn)
            {
                m_popGoldTimer = 0;
                m_ispopGoldEn = true;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_ENERLIMIT");
            }
        }
        else
        {
            m_ispopGoldEn = false;
        }
        //充能值不足，跳转充能界面
        if (rate <= 0)
        {
            if (m_UIPlayer.IsAuto)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
            }
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
            return;
        }

        if (m_fireCD)
            return;

        if (!m_player.IsPlayer)
            return;

        if (Singleton<CashCowMgr>.Instance().FishFormStopFire)
            return;

        if (!m_UIPlayer.CanFire)
            return;

        if (MAX_BULLET_AMOUNT <= m_UIPlayer.BulletAmount)
            return;

        // Set before firing, so further calls return until Update clears it after m_shooterRate
        // seconds.
        m_fireCD = true;

        CreateBullet(rate, 0);
    }
    void CreateBullet(int rate, float extraAngle)
    {
        Bullet bullet = new Bullet();
        // The bullet takes its heading from the barrel as it stands after UpdateRotation.
        float gunAngle = m_barrel.localEulerAngles.z;
        bullet.Angle = gunAngle + extraAngle;
        bullet.ChairId = m_player.ChairId;
        bullet.Rate = rate;
        bullet.Id = GunMgr.Instance().GetBulletId();


        int bulletType = GetBulletType();

        // The template key pairs the bullet type from GetBulletType with level 1.
        bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[bulletType, 1];
        bullet.InTableId = m_UIPlayer.inTableID;

        if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
        {//按锁定状态
            bullet.isLockState = true;
            bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
        }
        else
        {
            bullet.isLockState = false;
        }


        m_Shooter.SetRotate(m_shooterPoint, extraAngle);

        // The first callback releases the bullet id and lowers the UI bullet count. The second
        // callback counts the bullet, plays the shot animation, the muzzle flash and the sound,
        // and only then sends the fire request to the server.
        m_Shooter.FireNormal(bullet, (isAdd) =>
        {
            GunMgr.Instance().RecycleId(bullet.Id);
            m_UIPlayer.RemoveBullet();
        }, (isAdd) =>
        {
            if (isAdd)
            {
                m_UIPlayer.AddBulletCount();
            }
            m_animator.SetTrigger("shoot");

            // The flash object is switched off and on so its effect restarts on every shot.
            Utils.SetActive(m_paoKou, false);
            Utils.SetActive(m_paoKou, true);

            MusicMngr.Instance().Play(bullet.Data.fireSoundPath, false);

            //请求服务器开枪
            NetMgr.Instance().RequestFireToSerVer(bullet);
        });
    }

    /// <summary>
    /// Plays a given Bullet on this cannon: it points the barrel to bullet.Angle and fires it
    /// through the shooter without sending any request. Its callbacks check m_player because
    /// OnDisable may have cleared it.
    /// </summary>
    public void Fire(Bullet bullet)
    {
        bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[GetBulletType(), 1];
        bullet.InTableId = m_UIPlayer.inTableID;
        m_barrel.localEulerAngles = new Vector3(0, 0, bullet.Angle);
        m_Shooter.SetRotate(m_shooterPoint, 0);

        if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
        {//按锁定状态
            bullet.isLockState = true;
            bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
        }
        else
        {
            bullet.isLockState = false;
            bullet.LockFishReference = null;
        }

        m_Shooter.FireNormal(bullet, (isAdd) =>
        {
            if (m_player == null)
                return;
            // Bullet ids are recycled here only for robot seats.
            if (m_player.IsRobot)
            {
                GunMgr.Instance().RecycleId(bullet.Id);
            }
            m_UIPlayer.RemoveBullet();
        }, (isAdd) =>
        {
            if (m_player == null)
                return;
            if (isAdd)
            {
                m_UIPlayer.AddBulletCount();
            }
        });

        m_animator.SetTrigger("shoot");
        Utils.SetActive(m_paoKou, false);
        Utils.SetActive(m_paoKou, true);

    }


    void Update()
    {
        if (m_player == null)
            return;

        //锁定，瞄准逻辑
        m_UIPlayer.LockFishSkill.CheckState(LockStateUpdateGunRotation, m_shooterPoint, m_UIPlayer.EnergySkill.IsEnergyState);

        if (m_player.IsPlayer)
        {
            // A selected skill cancels a held fire button so the next click goes to the skill.
            if (m_UIPlayer.CurSkill != null)
            {//现在已经是使用技能pie点击发射状态
                m_isUp = false;
            }
            else
            {
                if (m_UIPlayer.IsAuto == true)
                {
                    // Auto fire keeps the current barrel angle, since the angle is not refreshed.
                    Fire(Vector3.zero, false, false);
                }
                if (m_isUp == true)
                {
                    var pos = Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos;
                    Fire(pos, false, true);
                }
            }

            if (m_fireCD)
            {
                m_cdTimer += Time.deltaTime;
                if (m_cdTimer >= m_shooterRate)
                {
                    m_fireCD = false;
                    m_cdTimer = 0;
                }
            }
            //炮台提示充能
            if (m_ispopGoldEn)
            {
                m_popGoldTimer += Time.deltaTime;
                if (m_popGoldTimer >= 2.0f)
                {
                    m_ispopGoldEn = false;
                    m_popGoldTimer = 0;
                }
            }
            //发送服务器
            if (!m_changeGSer)
            {
                m_changeGSerTimer += Time.deltaTime;
                if (m_changeGSerTimer >= 2.0f)
                {
                    m_changeGSer = true;
                    m_changeGSerTimer = 0;
                }
            }
            // 按压变化炮台
            if (!m_changeGunValue)
            {
                m_cdchangeGunValueTimer += Time.deltaTime;
                if (m_cdchangeGunValueTimer >= 0.15f)
                {
                    m_changeGunValue = true;
                    m_cdchangeGunValueTimer = 0;
                }
            }

            //判断是否可以发射
            if (Singleton<CashCowMgr>.Instance().FishFormStopFire)
            {
                m_stopFireTimer +=Time.deltaTime;
                if(m_stopFireTimer >= 11f)
                {
                    Singleton<CashCowMgr>.Instance().FishFormStopFire = false;
                    m_stopFireTimer = 0;
                }
            }
            else
            {
                m_stopFireTimer = 0;
            }
            
            //按压减少
            if (m_changeGunValueRedUp && m_changeGunValue && m_changeGSer)
            {
                m_changeGunValue = false;
                OnChangeGunValue(0);
            }
            //按压增加
            if (m_changeGunValueAddUp && m_changeGunValue && m_changeGSer)
            {
                m_changeGunValue = false;
                OnChangeGunValue(1);
            }
        }
    }

    public int GetBulletType()
    {
        // Gun type 0 uses 59, or 61 in the energy state; type 1 uses 60, or 62 in the energy
        // state.
        int bulletType = 59;
        if (m_UIPlayer.EnergySkill.IsEnergyState)
        {
            if (m_curGunType == 0)
            {
                bulletType = 61;
            }
            else
            {
                bulletType = 62;
            }
        }
        else
        {
            if (m_curGunType == 1)
            {
                bulletType = 60;
            }
        }
        return bulletType;
    }

    public void ChangeShootRate(float shootRate)
    {
    }



    private void LockStateUpdateGunRotation()
    {
        if (!m_player.IsPlayer)
            return;

        //更改炮台的角度
        var lockFishPos = m_UIPlayer.LockFishSkill.lockFish.Position;
        // The fish position goes from the scene to UI space, then to screen space, because
        // UpdateRotation expects screen coordinates.
        lockFishPos = EffectMngr.Instance().SceneToUiPos(lockFishPos);
        lockFishPos = UICamera.currentCamera.WorldToScreenPoint(lockFishPos);
        // Passes isAuto as true, so no distance is computed; the shot still goes through every
        // Fire gate.
        Fire(lockFishPos, true, true);
    }
}
