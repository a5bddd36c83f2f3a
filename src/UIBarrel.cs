/*
 * Drives one seat's cannon widget: it turns the barrel toward a click, a touch or a locked fish,
 * checks money, chips, gun rate and bullet limits, and sends bullet or skill requests through
 * NetMgr while the seat's UISoter handles the visuals. Awake reads the bound widgets and
 * subscribes to GameMgr messages, and OnEnable loads the room template and gold ceiling. InitGun
 * must then supply the Player and UIPlayer before Update or most handlers can do anything. Local
 * firing goes through Fire(Vector3, ...), which picks normal bullets via CreateBullet or skills
 * via CreateSkill; robot shots arrive in OnShoot, and the public Fire(Bullet) displays a given
 * bullet. Update advances the fire cooldown, the three-second skill window and the two-second
 * recharge-popup debounce, and refreshes the rage slider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;



public class UIBarrel : MonoBehaviour
{
	/// <summary>
	/// Seconds that must pass after a shot before m_fireCD clears in Update. ChangeShootRate can
	/// replace it at runtime.
	/// </summary>
	float m_shooterRate = Define.SHOOTRATE;

	/// <summary>
	/// Fields marked with NguiBufField indices are assigned only by the DeSerilize call in Awake.
	/// They are null until Awake has run.
	/// </summary>
	[NguiBufField(0)]
	UIRageSkillSlider m_rageSkillSlider;

	[NguiBufField(1)]
	Transform m_tfLock;

	[NguiBufField(2)]
	Transform m_shooterPoint;
	[NguiBufField(3)]
    Transform m_plussButton;

    [NguiBufField(4)]
    Transform m_redusButton;

    [NguiBufField(5)]
    UILabel m_rate;

    [NguiBufField(6)]
    Transform m_barrel;

    Animator m_animator;

    Player m_player;

    UISoter m_Shooter;

    UIPlayer m_UIPlayer;

    RoomTemplate m_roomtm;

    /// <summary>
    /// Seconds accumulated since the last shot. Update resets it to 0 when it reaches
    /// m_shooterRate.
    /// </summary>
    float m_cdTimer;

    bool m_fireCD;

    /// <summary>
    /// Hold-to-fire flag set from the press message. Update fires toward the pointer every frame
    /// while it is true.
    /// </summary>
    bool m_isUp;

    /// <summary>
    /// Gold ceiling from the room template. It is ulong.MaxValue when the room has no limit, and
    /// both OnShoot and BaojiTipView treat that value as no limit.
    /// </summary>
    ulong m_maxGold;

    bool m_RobotCanShootDelay;

    /// <summary>
    /// True for three seconds after a skill fires. During that window Fire creates no normal
    /// bullet.
    /// </summary>
    bool m_isSklling;
    float m_skillTimer;

    /// <summary>
    /// Set by SetLockState. While true, Fire returns before creating anything.
    /// </summary>
    bool m_isLocked = false;

    /// <summary>
    /// Debounce for the recharge and benefit popups: once set, they are not reopened until Update
    /// clears it two seconds later.
    /// </summary>
    bool m_ispopGoldEn = false;
    float m_popGoldTimer = 0f;

    public bool isReadUpFire = false;
    /// <summary>
    /// Last rage energy shown on the slider. A change makes the slider call Shine once.
    /// </summary>
    float lastEnergy;
    bool isRageSkill;

    void Awake()
    {
        // Must run before anything touches the bound fields.
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_animator = transform.GetComponent<Animator>();
        // Root motion is turned off, presumably so the shoot animation cannot move the barrel
        // transform.
        m_animator.applyRootMotion = false;

        // These handlers are registered before InitGun has set m_player. The ones that read
        // m_player without a null check rely on InitGun having run before their message arrives.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Robot_Shoot, this, OnRobotShoot);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Mount_Robot_To_Player, this, OnMountRobot);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UInotify_Change_GunRate, this, OnChangeRate);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_AutoSkill, this, OnAutoSkill);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_ClickFire, this, OnClickFire);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_PressFire, this, OnPressShoot);

        Utils.Register(UIGameMsgType.UINotify_Guide_Rage_UpStar, this, RageGuide);
    }

    /// <summary>
    /// Runs only in room 1050 and is subscribed only for the local player's seat. When money falls
    /// below MidGunValueMoney while the rate is above MidGunValue and the gun is unlocked, the rate
    /// is pulled down to MidGunValue. When money rises above the threshold and the gun is locked,
    /// it unlocks.
    /// </summary>
    void OnChangeMoney(System.Object obj)
	{
		if (Singleton<GameMgr>.Instance().RoomId == 1050 && m_player != null && m_player.IsPlayer)
		{
            if (m_player.Money < m_roomtm.MidGunValueMoney && m_player.CurGunRate > m_roomtm.MidGunValue && !m_isLocked)
            {
                m_player.CurGunRate = m_roomtm.MidGunValue;
                m_rate.text = m_player.CurGunRate.ToString();
            }
            else if (m_player.Money > m_roomtm.MidGunValueMoney && m_player.CurGunRate > m_roomtm.MidGunValue && m_isLocked && m_isLocked)
            {
                SetLockState(false);
            }
        }
    }

    /// <summary>
    /// Wraps the room 1050 rate and then sets the lock. For example, with MidGunValue 10 and
    /// ChangeStep1 5, lockNum is 15: a rate of 20 wraps to MinGunValue and a rate equal to
    /// MaxGunValue becomes 15. After that the gun locks when money is below MidGunValueMoney and
    /// the rate is still above MidGunValue.
    /// </summary>
    void CheckInviteLimit()
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1050)
        {
            int lockNum = m_roomtm.MidGunValue + m_roomtm.ChangeStep1;
            if (m_player.CurGunRate == lockNum + m_roomtm.ChangeStep1)
            {
                m_player.CurGunRate = m_roomtm.MinGunValue;
            }
            else if (m_player.CurGunRate == m_roomtm.MaxGunValue)
            {
                m_player.CurGunRate = lockNum;
            }

            m_rate.text = m_player.CurGunRate.ToString();
            if (m_player.Money < m_roomtm.MidGunValueMoney && m_player.CurGunRate > m_roomtm.MidGunValue && !m_isLocked)
            {
                SetLockState(true);
            }
            else if (m_player.Money >= m_roomtm.MidGunValueMoney || m_player.CurGunRate <= m_roomtm.MidGunValue)
            {
                SetLockState(false);
            }
        }
    }

    /// <summary>
    /// The lock icon follows the flag. A popup naming the MidGunValueMoney threshold appears only
    /// when the gun locks, not when it unlocks.
    /// </summary>
    void SetLockState(bool isLocked)
    {
        m_isLocked = isLocked;
        Utils.SetActive(m_tfLock, m_isLocked);
        if (isLocked)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("金币需要大于" + Utils.FormartGoldNum(m_roomtm.MidGunValueMoney));
        }
    }

    /// <summary>
    /// Fires the UIPlayer's current skill with a random click distance through AutoSKill.
    /// </summary>
    void OnAutoSkill(System.Object obj)
	{
		if (!gameObject.activeInHierarchy)
			return;

        if (m_UIPlayer.CurSkill != null)
        {
            AutoSKill(m_UIPlayer.CurSkill);
        }
    }

    /// <summary>
    /// In room 1050 with low money and a rate above MidGunValue, the rate first drops to
    /// MinGunValue and the gun unlocks. PlussGunRate is still applied after that reset.
    /// </summary>
    public void OnPlussRate(GameObject pluss)
    {
        m_rate.GetComponent<TweenScale>().Replay();

        if (Singleton<GameMgr>.Instance().RoomId == 1050 && m_player.Money < m_roomtm.MidGunValueMoney && m_player.CurGunRate > m_roomtm.MidGunValue)
        {
            m_player.CurGunRate = m_roomtm.MinGunValue;
            m_rate.text = m_player.CurGunRate.ToString();

            SetLockState(false);
        }

        MonoSingletonDes<GunMgr>.Instance().PlussGunRate(m_player);
    }

    void OnReduceRate(GameObject reduce)
    {
        m_rate.GetComponent<TweenScale>().Replay();
        MonoSingletonDes<GunMgr>.Instance().ReduceGunRate(m_player);
    }

    /// <summary>
    /// The payload is a chair id. Messages for other seats are ignored. In room 1050 with low
    /// money, the new rate goes through CheckInviteLimit instead of being shown as it is.
    /// </summary>
    void OnChangeRate(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;

        if (obj == null)
            return;

        int chairId = (int)obj;
        if (m_player.ChairId != chairId)
            return;

        if (Singleton<GameMgr>.Instance().RoomId == 1050 && m_player.Money < m_roomtm.MidGunValueMoney)
        {
            CheckInviteLimit();
        }
        else
        {
            m_rate.text = m_player.CurGunRate.ToString();
        }
    }

    /// <summary>
    /// Marks this seat's player as a robot. Fire(Bullet) later clamps that seat's angles.
    /// </summary>
    void OnMountRobot(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;

        if(obj == null)
            return;

        int chairId = (int)obj;
        if(m_player != null && m_player.ChairId == chairId)
        {
            m_player.IsRobot = true;
        }
    }

    /// <summary>
    /// Wires the click handlers once per InitGun call. The local seat gets the rate buttons and a
    /// barrel click that opens the rage turret selector. In invite rooms, the seat in chair 0
    /// instead gets a kick action on the other seats' barrels.
    /// </summary>
    void Listener(bool isPlayer)
	{
		if (isPlayer)
		{
			//加汽炮倍率
			if (Singleton<GameMgr>.Instance().RoomId == 1050)
				Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);

			Utils.OnClick(m_plussButton.transform, OnPlussRate,EN_MUSIC_TYPE.MUSIC_005_GUNSHOOT);

            Utils.OnClick(m_redusButton.transform, OnReduceRate, EN_MUSIC_TYPE.MUSIC_005_GUNSHOOT);

			Utils.OnClick(transform, (GameObject bt) =>
			{
				//邀请房间 第一个玩家不能选（该玩家用它来判断是否是可踢状态）
				if (Singleton<GameMgr>.Instance().Self.ChairId != m_player.ChairId)
					return;

				// The selector is refused while a UI skill is pending or the player's skill is in
				// any state other than ORIGIN or END.
				if (m_UIPlayer.CurSkill != null || (m_player.CurSkill.curType != EN_SKILL_STATUS.ORIGIN && m_player.CurSkill.curType != EN_SKILL_STATUS.END))
				{
					Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
					return;
				}

				if (m_player.IsPlayer)
				{
					Utils.Notify(UIGameMsgType.UINotify_Open_RagePaoTaiSelect_View, transform.position);
					if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIRAGEGUID))
					{
						Utils.Notify(UIGameMsgType.UINotify_Close_RageGuide, null);
					}
				}
			},EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		}
		//邀请房间处理第二玩家踢人
		else
		{
			if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Inivite_Room 
				&& Singleton<GameMgr>.Instance().Self.ChairId == 0)
			{
				Utils.OnClick(transform, (GameObject go) =>
				{
					//由创建者踢人
					m_UIPlayer.SwitchKickPlayer();
				},EN_MUSIC_TYPE.MUSIC_001_BUTTON);
			}
		}
	}

	/// <summary>
	/// The payload is an AIFire. Only shots whose RobotId matches this seat's chair are handled.
	/// </summary>
	void OnRobotShoot(System.Object obj)
	{
		if (!gameObject.activeInHierarchy)
			return;

		if (obj == null)
			return;

		AIFire robot = (AIFire)obj;
		if (robot.RobotId != m_player.ChairId)
			return;

        OnShoot(robot);
    }

    /// <summary>
    /// Hides the slider and clears the rage notification when the room is not regular, when there
    /// is no rage skill, or when CurRageSkill.isValid is true. Otherwise it advances the skill by
    /// dt. A negative time sends a null rage notification, and any other time sends the template.
    /// </summary>
    void ChangeRageSkillSlider(float dt)
    {

        // Other seats never show the slider, whichever branch follows.
        if (!m_player.IsPlayer)
        {
            Utils.SetActive(m_rageSkillSlider, false);
        }

        if (!Singleton<GameMgr>.Instance().IsInRegularRooms || m_player.CurRageSkill == null || m_player.CurRageSkill.isValid)
        {
            m_UIPlayer.SetRageSkill(false);

            if (m_rageSkillSlider != null && m_rageSkillSlider.gameObject.activeInHierarchy)
                Utils.SetActive(m_rageSkillSlider, false);

            if (m_player.IsPlayer)
            {
                Utils.Notify(UIGameMsgType.UINotify_Change_Rage_Skill, null);
                isRageSkill = false;
            }
        }
        else
        {
            m_player.CurRageSkill.Update(dt);

            m_UIPlayer.SetRageSkill(m_player.CurRageSkill.time > 0f);

            if (m_player.IsPlayer)
            {
                if (m_rageSkillSlider != null && !m_rageSkillSlider.gameObject.activeInHierarchy)
                    Utils.SetActive(m_rageSkillSlider, true);

                // The change-energy sound plays once each time time becomes positive. isRageSkill
                // is reset only in the hidden branch above.
                if(!isRageSkill && m_player.CurRageSkill.time > 0)
                {
                    isRageSkill = true;
                    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_023_CHANGEENGER);
                }

                if(m_player.CurRageSkill.energy != lastEnergy)
                {
                    m_rageSkillSlider.Shine();
                    lastEnergy = m_player.CurRageSkill.energy;
                }
                m_rageSkillSlider.SetValue(m_player.CurRageSkill.percent, m_player.CurRageSkill.time < 0f);

                if(m_player.CurRageSkill.time < 0f)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Change_Rage_Skill, null);
                }
                else
                {
                    Utils.Notify(UIGameMsgType.UINotify_Change_Rage_Skill, m_player.CurRageSkill.template);
                }
            }
        }
    }

	/// <summary>
	/// Binds this barrel to a seat. The UISoter is found under the scene object named Shooters by
	/// the chair id. The rate buttons show only for the local player. ChangeRageSkillSlider(0) sets
	/// the slider state without advancing the timer.
	/// </summary>
	public void InitGun(Player player,UIPlayer uiplayer)
	{
		m_Shooter = GameObject.Find("Shooters").transform.Find(player.ChairId.ToString()).GetComponent<UISoter>();

		m_player = player;

		m_UIPlayer = uiplayer;

		m_fireCD = false;

		m_plussButton.gameObject.SetActive(m_player.IsPlayer);
        m_redusButton.gameObject.SetActive(m_player.IsPlayer);

        m_rate.text = m_player.CurGunRate.ToString();

        ChangeRageSkillSlider(0);

        Listener(m_player.IsPlayer);

        // Sends the rage upgrade guide message with value 3, which RageGuide maps to its upgrade
        // key.
        if (Singleton<RageSkillMgr>.Instance().CheckUpGradeItem(EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN, 1) && Singleton<GameMgr>.Instance().Self.CurRageSkill != null)
        {
            Utils.Notify(UIGameMsgType.UINotify_Guide_Rage_UpStar, 3);
        }
    }

	/// <summary>
	/// Sets the delay flag to the player's IsPlayer value, then sets it to true after a random wait
	/// of 3 to 5 seconds.
	/// </summary>
	IEnumerator WaitForShoot()
	{
		m_RobotCanShootDelay = m_player.IsPlayer;

		yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));

		m_RobotCanShootDelay = true;
	}

    /// <summary>
    /// Only the local player fires on click. In fish-lock mode the click selects a fish first, and
    /// if the lock becomes active the click is used up and nothing fires.
    /// </summary>
    void OnClickFire(System.Object collider)
    {
        if (!gameObject.activeInHierarchy)
            return;

        if (!m_player.IsPlayer)
            return;

        if(m_UIPlayer.LockFishSkill.isLockState)
        {
            m_UIPlayer.LockFishSkill.SelectFish(); 
            if(m_UIPlayer.LockFishSkill.IsLockFishActive)
            {
                return;
            }
        }

        Vector3 clickPos = Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos;

        Fire(clickPos, false, true);
    }

    /// <summary>
    /// Sends a robot's shot to the server without drawing it here. The rate is capped by what the
    /// player can pay: chips in prize and free rooms, gold in other rooms. For example, 30 chips
    /// with a gun rate of 50 fires at rate 30.
    /// </summary>
    void OnShoot(AIFire robot)
	{
		if (!m_UIPlayer.CanFire || m_UIPlayer.IsOverOcount)
			return;

		int rate = m_player.CurGunRate;

		//珍珠房子弹量为鱼剩余筹码
		if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
		{
			if (Singleton<GrandPrixMgr>.Instance().IsOver)
				return;

			if (m_player.Chips <= 0)
				return;

			if (m_player.Chips < m_player.CurGunRate)
				rate = m_player.Chips;
		}
		//普通房等
		else
		{
			// In a regular room, a player already at or above the gold ceiling does not fire.
			if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Regular_Room && m_player.Money >= m_maxGold)
				return;

			if (m_player.Money <= 0)
				return;

			if (m_player.Money < (ulong)m_player.CurGunRate)
				rate = (int)m_player.Money;
		}




		//TargetFishPos是锁定时传递的鱼坐标
		Vector3 clickPos = robot.TargetFishPos;

		//代表没有在发送鱼坐标时，锁定取消，该协议无效
		if (new Vector3(100000, 100000, 100000) == clickPos && !robot.IsLock)
			return;

		float fireAngle = 0f;

		if (robot.IsLock)
		{
			// With a lock, the angle is computed in screen space from the barrel to the target
			// position. For example, a target straight above the barrel gives atan2(0, d) = 0, so
			// the angle is 0.
			Vector3 shoterEuler = UICamera.currentCamera.WorldToScreenPoint(transform.position);

			Vector3 direction = -shoterEuler + clickPos;

			float angle = Mathf.Atan2(direction.x, direction.y);
			fireAngle = -angle * Mathf.Rad2Deg;

            // The angle is turned by 180 degrees when the two chair ids sum to 2, 3 or 4. For
            // example, this seat in chair 2 seen from self chair 0 sums to 2 and is flipped.
            if (m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId > 1 && m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId < 5)
            {
                fireAngle += 180f;
            }
		}
		else
		{
			// Without a lock, the robot's own angle is reduced with C# remainder, which keeps the
			// sign: 135 gives 45 and -100 gives -10.
			fireAngle = robot.FireAngle % 90f;
		}

		Bullet bullet = new Bullet();
		if (robot.IsLock)
			bullet.isLockState = true;

		bullet.RobotLockItem = robot.RobotLockItem;

		bullet.EquipmentId = m_player.Equipment.GunTemplate.ID;
		bullet.Angle = fireAngle;
		bullet.ChairId = m_player.ChairId;
		bullet.Rate = rate;
		bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();

		MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(bullet);
	}

	void OnPressShoot(System.Object ispress)
	{
		if (!gameObject.activeInHierarchy)
			return;

		if (m_player == null)
			return;

		if (!m_player.IsPlayer)
			return;

		m_isUp = (bool)ispress;
	}

    /// <summary>
    /// Clearing the player makes Update and the pending shooter callbacks in Fire(Bullet) exit
    /// early.
    /// </summary>
    void OnDisable()
    {
        if (m_player != null)
        {
            m_player = null;
        }
    }

	/// <summary>
	/// Aims the barrel at a screen point and returns the scene-space distance from the muzzle to
	/// that point, or 0 when needDistance is false. The result is always in the range -90 to 90
	/// degrees. A point straight above gives -180, which becomes 0. A point level to the right
	/// gives 90, which becomes -90. A point straight below gives 0, which becomes 90.
	/// </summary>
	float UpdateRotation(Vector3 mousePos, bool needDistance = false)
	{
		// 求出角度,由于炮台会旋转，则不重新获取位置
		Vector3 mDir = UICamera.currentCamera.WorldToScreenPoint(transform.position);
		Vector3 mrDir = m_barrel.localEulerAngles;
		mDir.z = 0f;
		mrDir.z = 0f;

		// 求坐标系的方向向量
		Vector3 direction = mDir - mousePos;
		float dist = 0;
		if (needDistance)
		{
			dist = Vector3.Distance(EffectMngr.Instance().UiToScenePos(m_shooterPoint.position), Camera.main.ScreenToWorldPoint(mousePos));
		}

		// 求出向量事件角度值
		float angle = Mathf.Atan2(direction.x, direction.y);
		float eulerAngel = -angle * Mathf.Rad2Deg;


		// Positive angles under 90 are raised to 90 before subtracting 180, so this branch yields
		// -90 to 0.
		if (eulerAngel > 0)
		{
			if (eulerAngel < 90)
			{
				eulerAngel = 90;
			}
			eulerAngel -= 180;
		}
		else if (eulerAngel <= 0)
		{
			// Angles from -90 to 0 are lowered to -90 before adding 180, so this branch yields 0
			// to 90.
			if (eulerAngel > -90)
			{
				eulerAngel = -90;
			}

			eulerAngel += 180;
		}

		m_barrel.localEulerAngles = new Vector3(0, 0, eulerAngel);

		return dist;
	}

	/// <summary>
	/// Entry point for local click, hold, auto and lock fire. It runs for every seat, but only the
	/// local player gets past the rate reduction. A normal bullet needs no pending skill and no
	/// active skill window. A pending skill is fired instead. When the skill window is active with
	/// no pending skill, nothing happens.
	/// </summary>
	void Fire(Vector3 clickPos, bool isAuto, bool needRefreshAngle)
	{
		// Lowers the rate step by step until the player can pay for one shot. It stops at the
		// minimum rate when even that is unaffordable. For example, 40 gold with a rate of 100
		// steps down until the rate is 40 or less.
		while (m_player.Money < (ulong)m_player.CurGunRate)
		{
			MonoSingletonDes<GunMgr>.Instance().ReduceGunRate(m_player);
			if (m_player.CurGunRate == MonoSingletonDes<GunMgr>.Instance().MinGunValue
				&& m_player.Money < (ulong)MonoSingletonDes<GunMgr>.Instance().MinGunValue)
			{
				break;
			}
		}

		if (!m_player.IsPlayer)
			return;


		//此房间锁炮，无逻辑，开锁切炮时不刷新
		if (m_isLocked)
			return;

        //创建普通子弹
        if (m_UIPlayer.CurSkill == null && !m_isSklling)
		{
			if (needRefreshAngle)
            {
				UpdateRotation(clickPos, !isAuto);
            }
            int needRate = m_player.CurGunRate;
            int bulletNum = 1;
            // In prize and free rooms the charge comes from chips. With no chips the shot costs 0,
            // and when BulletAmount is also 0 a chips-used-up message goes out. When chips only
            // just cover the rate, GunMgr chooses a reduced rate.
            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
            {
                if (Singleton<GrandPrixMgr>.Instance().IsOver)
                    return;

                if (m_player.Chips <= 0)
                {
                    m_player.Chips = 0;
                    needRate = 0;
                    if (m_UIPlayer.BulletAmount <= 0)
                    {
                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Chips_UseUp, null);
                    }
                }
                else if (m_player.Chips <= m_player.CurGunRate)
                    needRate = MonoSingletonDes<GunMgr>.Instance().AutoReduceGun(Singleton<GameMgr>.Instance().RoomKindId);
            }
            else
            {
                if (m_player.Money <= 0)
                {
                    m_player.Money = 0;
                    needRate = 0;
                }
                else if(m_player.CurRageSkill != null && m_player.CurRageSkill.time > 0 && m_player.CurRageSkill.type == EN_RAGESKILL_TYPE.XI_SU_LIE_YAN)
                {
                    bulletNum = 3;
                    if (m_player.Money <= (ulong)(m_player.CurGunRate * 3L))
                    {
                        needRate = 0;
                    }
                }
            }

            var money = m_player.Money;
            bool skipMinCheck = false;

            //余额
            if (money < (ulong)m_player.CurGunRate)
			{
                if (money >= (ulong)MonoSingletonDes<GunMgr>.Instance().MinGunValue || Singleton<GameMgr>.Instance().Self.AlmsTimes <= 0)
                {
                    if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room)
                    {
                        skipMinCheck = true;
                    }
                    else
                    {
                        if (m_UIPlayer.IsAuto)
                        {
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
                        }

                        if (!m_ispopGoldEn)
                        {
                            m_popGoldTimer = 0f;
                            m_ispopGoldEn = true;
                            MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
                        }

                        return;
                    }
                }
            }

            if (!skipMinCheck && money < (ulong)MonoSingletonDes<GunMgr>.Instance().MinGunValue)
			{
				//如果是自动的，请求停止协议
				if (m_UIPlayer.IsAuto)
				{
					Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
				}

				if (!m_ispopGoldEn)
				{
					m_popGoldTimer = 0f;
					m_ispopGoldEn = true;
					ChargeTipViewV2();//弹出低保界面
				}

				return;
			}

			if (m_fireCD)
				return;

			if (!m_player.IsPlayer)
				return;

			if (!m_UIPlayer.CanFire)
				return;

			// Fires only while BulletAmount + bulletNum stays under 12. For example, 9 bullets out
			// plus a three-bullet volley gives 12 - 9 = 3 <= 3, so the volley is refused.
			if ((12 - m_UIPlayer.BulletAmount) <= bulletNum)
				return;

			if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Boss_room && !Singleton<BossRoomMgr>.Instance().IsBossAlive)
				return;

            if (Singleton<GameMgr>.Instance().RoomId == 1060 && Singleton<GameMgr>.Instance().Self.Chips <= 0)
                return;

			// The cooldown starts before any bullet is created, so later frames in the same
			// interval return early at the m_fireCD check.
			m_fireCD = true;

            Utils.ForEach(bulletNum, i =>
            {
                // The angle from this first formula is always replaced below. The last index
                // always gets 0, and the others alternate sides by sign. With bulletNum 3, index 0
                // gets t = 1 and +15, index 1 gets t = 1 (1 / 2 truncates to 0) and -15, and index
                // 2 gets 0. Only index 0 plays the fire sound.
                float sectorAngle = i * 15 - (bulletNum - 1) * 7.5f;

                if (i == bulletNum - 1)
                {
                    sectorAngle = 0;
                }
                else
                {
                    //按索引实现左右交替偏移效;
                    int t = 1 + Mathf.Abs(i / 2);
                    sectorAngle = Mathf.Pow(-1, i) * t * 15;
                }

                CreateBullet(needRate, sectorAngle, i == 0);
            });

            // Checked after every normal volley, so reaching the gold ceiling stops hold and auto
            // fire.
            BaojiTipView();
        }
        //创建技能
        else if (m_UIPlayer.CurSkill != null)
		{
			float distance = 0f;
			if (needRefreshAngle)
				distance = UpdateRotation(clickPos, true);
			CreateSkill(m_UIPlayer.CurSkill, distance);
		}
	}

	/// <summary>
	/// When no bullets are out outside prize and free rooms, it flags the benefit view if alms
	/// remain, otherwise shows the bankrupt pop, and always opens the gold recharge view.
	/// </summary>
	void ChargeTipView()
	{
		if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
			return;

		if (m_UIPlayer.BulletAmount <= 0)
		{
			if (Singleton<GameMgr>.Instance().IsInRegularRooms)
			{
				if (Singleton<GameMgr>.Instance().Self.AlmsTimes > 0)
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

    /// <summary>
    /// Unlike ChargeTipView, it opens the benefit pop directly and clears NeedOpenBene. It also
    /// covers boss and dragon nest rooms, and it never opens the recharge view.
    /// </summary>
    void ChargeTipViewV2()
    {
        if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
            return;

        if (m_UIPlayer.BulletAmount <= 0)
        {
            if (Singleton<GameMgr>.Instance().IsInRegularRooms || Singleton<GameMgr>.Instance().RoomKindId == GameType.Boss_room || Singleton<GameMgr>.Instance().RoomKindId == GameType.DragonNest_Room)
            {
                if (Singleton<GameMgr>.Instance().Self.AlmsTimes > 0)
                {
                    Singleton<GameMgr>.Instance().NeedOpenBene = false;
                    Singleton<UIPopsMgr>.Instance().CreateBenefitPop();
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateBankruptPop();
                }
            }
        }
    }

    /// <summary>
    /// Applies only in regular rooms other than 1030 and 1040 that have a gold ceiling. At or above
    /// the ceiling it stops hold and auto fire and sends this chair id. Below the ceiling it sends
    /// the chair id plus 4.
    /// </summary>
    void BaojiTipView()
	{
		if (Singleton<GameMgr>.Instance().RoomKindId != GameType.Regular_Room)
			return;

		if (Singleton<GameMgr>.Instance().RoomId == 1030 || Singleton<GameMgr>.Instance().RoomId == 1040)
			return;

        if (m_maxGold == ulong.MaxValue)
            return;

        if(m_player.Money >= m_maxGold)
        {
			m_isUp = false;

			//如果是自动的，请求停止协议
			if (m_UIPlayer.IsAuto)
			{
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
			}

			//关闭升级，开启满级
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Display_RoomLabTip, true);
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Display_BaoJiPop, m_player.ChairId);
		}
        else if (m_player.Money < m_maxGold)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Display_BaoJiPop, m_player.ChairId + 4);
        }
    }

	/// <summary>
	/// Uses a random distance between 1 and 3 in place of a measured click distance.
	/// </summary>
	public void AutoSKill(SkillTemplate skill)
	{
		//存在范围
		CreateSkill(skill, UnityEngine.Random.Range(1f, 3f));
	}

	/// <summary>
	/// Skills fire only for the local player in regular rooms, with rate 0 and id -1. The pending
	/// UI skill is cleared even when the shooter refuses the bullet. A successful fire sends the
	/// request, marks the player's skill as FIRE and opens the three-second window that blocks
	/// normal fire.
	/// </summary>
	void CreateSkill(SkillTemplate skill, float clickDistance)
    {
		if (!m_player.IsPlayer)
			return;

		if (!Singleton<GameMgr>.Instance().IsInRegularRooms)
			return;

		Bullet bullet = new Bullet();
		bullet.Skill = skill;
        bullet.EquipmentId = m_player.Equipment.GunTemplate.ID;
		bullet.Angle = m_barrel.localEulerAngles.z;
		bullet.ChairId = m_player.ChairId;
		bullet.Rate = 0;
        bullet.ClickDistance = clickDistance;
        bullet.Id = -1;

		m_Shooter.SetRotate(m_shooterPoint, 0f);
		if (m_Shooter.Fire(bullet))
		{
			m_animator.SetTrigger("shoot");

			MonoSingleton<NetMgr>.Instance().RequestSkillToSerVer(bullet);
			MusicMngr.Instance().Play(bullet.Data.fireSoundPath, false);
			m_player.CurSkill.curType = EN_SKILL_STATUS.FIRE;
			//技能方式维护
			Utils.Notify(UIGameMsgType.UINotify_Refresh_SKill, bullet.ChairId);

			if (!m_isSklling)
			{
				m_isSklling = true;
				m_skillTimer = 0f;
			}
		}

        m_UIPlayer.CurSkill = null;
    }

	/// <summary>
	/// Builds one normal bullet offset by extraAngle from the barrel. A live rage skill takes
	/// priority over fish lock. The server request is sent from the shooter's second callback, and
	/// the first callback returns the bullet id to GunMgr's pool.
	/// </summary>
	void CreateBullet(int rate, float extraAngle, bool music = false)
    {
        Bullet bullet = new Bullet();
        // Energy state swaps in skill template 100 in place of the default skill.
        bullet.Skill = m_UIPlayer.EnergySkill.IsEnergyState ? TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[100] : m_UIPlayer.CurDefaultSkill;
        bullet.EquipmentId = m_player.Equipment.GunTemplate.ID;
        bullet.Angle = m_barrel.localEulerAngles.z + extraAngle;
        bullet.ChairId = m_player.ChairId;
        bullet.Rate = rate;

        bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();

        if (m_player.CurRageSkill != null && !m_player.CurRageSkill.isValid && m_player.CurRageSkill.time > 0)
        {
            bullet.RageSkill = m_player.CurRageSkill.template;
        }
        else if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive && m_UIPlayer.CurSkill == null && !m_isSklling)
        {
            bullet.isLockState = true;
            bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
        }
        else
        {
            bullet.isLockState = false;
        }

        m_Shooter.SetRotate(m_shooterPoint, extraAngle);
        m_Shooter.Fire(bullet, (bool isTodo) =>
        {
            MonoSingletonDes<GunMgr>.Instance().RecycleId(bullet.Id);//数据池回收
            m_UIPlayer.RemoveBullet();
        }, (bool isAdd) =>
        {
            if (isAdd)
                m_UIPlayer.AddBulletCount();

            m_animator.SetTrigger("shoot");

            if (music)
            {
                MusicMngr.Instance().Play(bullet.Data.fireSoundPath, false);
            }

            MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(bullet);
        });
    }

	/// <summary>
	/// Displays a given bullet, such as one from the server. Robot angles use C# remainder and are
	/// then clamped to ±80: for example, 100 becomes 80 and -270 becomes -80. Shots with
	/// RobotLockItem set skip the clamp.
	/// </summary>
	public void Fire(Bullet bullet)
	{

		if (m_player.IsRobot && !bullet.RobotLockItem)
		{
			//角度转化，可保证90度等正常扇形不变，其他扇形、预设角度合理化,与显示上同步,机器人角度不允许超过±90，该处处理旧版逻辑
			bullet.Angle = bullet.Angle % 360;
			if (bullet.Angle > 90)
			{
				bullet.Angle = 80;
			}
			if (bullet.Angle < -90)
			{
				bullet.Angle = -80;
			}
		}


		m_barrel.localEulerAngles = new Vector3(0, 0, bullet.Angle);
		m_Shooter.SetRotate(m_shooterPoint, 0f);

		if (bullet.Skill.isNormal)
		{
			// Lock is applied only when a lock is active, no UI skill is pending, and this is not
			// the local player inside the skill window.
			if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive && m_UIPlayer.CurSkill == null
				&& !(m_player.IsPlayer && m_isSklling))
			{
				bullet.isLockState = true;
				bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
			}
			else
			{
				bullet.isLockState = false;
				bullet.LockFishReference = null;
			}
			// Each callback checks m_player because it may run after OnDisable has cleared it.
			// Only robot seats return ids to the pool here.
			m_Shooter.Fire(bullet, delegate (bool isTodo)
			{
				if (m_player == null)
					return;

				if (m_player.IsRobot)
				{
					MonoSingletonDes<GunMgr>.Instance().RecycleId(bullet.Id);
				}
				m_UIPlayer.RemoveBullet();
			}, delegate (bool isTodo)
			{
				if (m_player == null)
					return;

				if (isTodo)
					m_UIPlayer.AddBulletCount();
			});
		}
		else
		{
			m_Shooter.Fire(bullet);
		}
		m_animator.SetTrigger("shoot");
	}

	/// <summary>
	/// Does nothing until InitGun has set a player. Lock checks run for every seat, but firing and
	/// all the timers run only for the local player.
	/// </summary>
	void Update()
	{
		if (m_player == null)
			return;


		//锁定鱼技能的更新，需要内置标识表达当前鱼的状态
		//状态判断
		m_UIPlayer.LockFishSkill.CheckState(LockStateUpdateGunRotation, m_shooterPoint, m_UIPlayer.EnergySkill.IsEnergyState);


        if(Singleton<GameMgr>.Instance().IsInRegularRooms && m_player.CurRageSkill != null)
        {
            ChangeRageSkillSlider(Time.deltaTime);
        }

		//炮台多人
		if (m_player.IsPlayer)
		{
			if (m_UIPlayer.CurSkill != null)
			{
				// A pending skill cancels hold-to-fire, so the next shot has to be a deliberate
				// click.
				m_isUp = false;
			}
			else
			{
				if (m_UIPlayer.IsAuto)
				{
					// Auto fire passes false for needRefreshAngle, so it keeps the barrel's
					// current angle.
					Fire(Vector3.zero, false, false);
				}

				if (m_isUp)
				{
					Vector3 mouse = Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos;
					Fire(mouse, false, true);
				}
			}

			if (m_fireCD)
			{
				m_cdTimer += Time.deltaTime;
				if (m_cdTimer >= m_shooterRate)
				{
					m_fireCD = false;
					m_cdTimer = 0f;
				}
			}

			if (m_isSklling)
			{
				m_skillTimer += Time.deltaTime;
				// The skill window lasts a fixed 3 seconds and is separate from m_shooterRate.
				if (m_skillTimer >= 3f)
				{
					Singleton<Equipments>.Instance().IsSkilling = false;
					m_isSklling = false;
					m_skillTimer = 0f;
				}
			}

			if (m_ispopGoldEn)
			{
				m_popGoldTimer += Time.deltaTime;
				if (m_popGoldTimer >= 2f)
				{
					m_ispopGoldEn = false;
					m_popGoldTimer = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Reloads the room ceiling each time the barrel is enabled, so a change of room takes effect
	/// before firing.
	/// </summary>
	void OnEnable()
	{
		CheckRoomMaxValue();
	}

	void CheckRoomMaxValue()
	{
		int rid = Singleton<GameMgr>.Instance().RoomId;
		RoomTemplate rt = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[rid];
		m_roomtm = rt;
		if (rt == null)
		{
			m_maxGold = ulong.MaxValue;
		}
		else
		{
			// A template without the "1003" limit key counts as unlimited.
			m_maxGold = rt.Limit.ContainsKey("1003") ? Utils.GetULong(rt.Limit, "1003", 0) : ulong.MaxValue;
		}
	}

	public void ChangeShootRate(float shootRate)
	{
		m_shooterRate = shootRate;
	}

	/// <summary>
	/// Converts the locked fish's scene position to UI space and then to screen space. It then
	/// fires as auto, so the barrel is re-aimed but no distance is measured.
	/// </summary>
	void LockStateUpdateGunRotation()
    {
        if(!m_player.IsPlayer)
        {
            return;
        }

		Vector3 pos = m_UIPlayer.LockFishSkill.lockFish.Position;
		pos = EffectMngr.Instance().SceneToUiPos(pos);
        pos = UICamera.currentCamera.WorldToScreenPoint(pos);

        Fire(pos, true, true);
    }
    
    /// <summary>
    /// The value 2 selects the first-time rage guide key and 3 selects the upgrade key. The guide
    /// opens only when CheckAcount returns false for that key and this Uid. It is then recorded
    /// through SetGuideData, so a repeated message for the same key and Uid does not reopen it.
    /// </summary>
    void RageGuide(System.Object obj)
    {
        if (Singleton<GameMgr>.Instance().IsInRegularRooms && m_player != null && m_player.IsPlayer && Singleton<GameMgr>.Instance().Self.CurRageSkill != null)
        {
            int times = (int)obj;
            string key = string.Empty;
            if (times == 2)
            {
                key = "rageGuide_scenes";
            }
            else if (times == 3)
            {
                key = "rageGuideUpstar_scenes";
            }


            if (!Singleton<RageGuideMgr>.Instance().CheckAcount(key, Singleton<GameMgr>.Instance().Self.Uid))
            {
                // Sends the barrel's world position and its parent panel depth so the guide view
                // can be placed over this barrel.
                SimpleJson.JsonObject json = new SimpleJson.JsonObject();
                json["times"] = times;
                json["x"] = transform.position.x;
                json["y"] = transform.position.y;
                json["z"] = transform.position.z;
                json["depth"] = NGUITools.FindInParents<UIPanel>(transform).depth;
                Debuger.Log("-----js----" + json);
                Utils.Notify(UIGameMsgType.UINotify_Open_RageGuide, json);

                Singleton<RageGuideMgr>.Instance().SetGuideData(key, Singleton<GameMgr>.Instance().Self.Uid);
            }
        }
    }
} 
