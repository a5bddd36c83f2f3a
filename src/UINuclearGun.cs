/*
 * Drives one seat's cannon in nuclear war mode. It keeps the seat's gun rate within the table's
 * MinPao–MaxPao range and the upgrade level cap, aims and fires for the local player, sends server
 * fire requests for robots, and plays bullets passed in through Fire(Bullet). InitGun must run
 * first, since Update and most handlers read m_player and m_UIPlayer, and OnDisable clears
 * m_player so that Update stops. The handlers registered in Awake react to global messages, so
 * they filter by activeInHierarchy and, where a seat is passed, by ChairId. Local shots go through
 * Fire(Vector3), which picks the rate the energy allows, then CreateBullet; m_fireCD and the timer
 * in Update space these shots m_shooterRate seconds apart.
 */
using FrameWork;
using System.Collections;
using UnityEngine;

/// <summary>
/// 核弹炮管
/// </summary>
public class UINuclearGun : MonoBehaviour
{
	/// <summary>
	/// 炮口
	/// </summary>
	[NguiBufField(0)]
	private Transform m_shooterPoint;
	/// <summary>
	/// 加按钮
	/// </summary>
	[NguiBufField(1)]
	private Transform m_plussButton;
	/// <summary>
	/// 减按钮
	/// </summary>
	[NguiBufField(2)]
	private Transform m_redusButton;
	/// <summary>
	/// 炮值
	/// </summary>
	[NguiBufField(3)]
	private UILabel m_rate;

	/// <summary>
	/// 炮管
	/// </summary>
	[NguiBufField(4)]
	private Transform m_barrel;

	/// <summary>
	/// 不能开炮提示
	/// </summary>
	[NguiBufField(5)]
	private Transform m_tfLock;
	/// <summary>
	/// Its "shoot" trigger is set for each fired bullet.
	/// </summary>
	private Animator m_animator;
	private Player m_player;
	/// <summary>
	/// Looked up by seat number in InitGun and used to rotate the muzzle and fire bullets.
	/// </summary>
	private UISoter m_Shooter;
	private UIPlayer m_UIPlayer;
	[NguiBufField(6)]
	private Transform m_tfFaParen;
	/// <summary>
	/// One prefab per seat, indexed by ChairId in LoadFazhen.
	/// </summary>
	public Transform[] m_tfFaZhen;

	private float m_cdTimer;

	/// <summary>
	/// Together with m_cdTimer, blocks local shots until Update has counted m_shooterRate seconds.
	/// </summary>
	private bool m_fireCD;

	/// <summary>
	/// Seconds between local shots; it starts at Define.SHOOTRATE and can be changed through
	/// ChangeShootRate.
	/// </summary>
	private float m_shooterRate = Define.SHOOTRATE;

	/// <summary>
	/// Set by the press-fire message; while it is true, Update fires at the pointer every frame.
	/// </summary>
	private bool m_isUp;

	/// <summary>
	/// Money limit for robots in regular rooms, read in CheckRoomMaxValue.
	/// </summary>
	private ulong m_maxGold;

	/// <summary>
	/// False for robots during their random 3–5 s start delay, and true at once for the local
	/// player.
	/// </summary>
	private bool m_RobotCanShootDelay;

	/// <summary>
	/// True while the shown rate is above the level cap; it blocks Fire, and a click on the gun
	/// then opens the upgrade view.
	/// </summary>
	private bool m_isLocked;

	private int m_tableId;

	/// <summary>
	/// Limits the energy-limit notice to one every 2 s; Update clears it.
	/// </summary>
	private bool m_ispopGoldEn;

	private float m_popGoldTimer;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		m_animator = base.transform.GetComponent<Animator>();
		m_animator.applyRootMotion = false;
		Utils.Register(UIGameMsgType.UINotify_Robot_Shoot, this, OnRobotShoot);
		Utils.Register(UIGameMsgType.UINotify_Mount_Robot_To_Player, this, OnMountRobot);
		Utils.Register(UIGameMsgType.UInotify_Change_GunRate, this, OnChangeRate);
		Utils.Register(UIGameMsgType.UINotify_ClickFire, this, OnClickFire);
		Utils.Register(UIGameMsgType.UINotify_PressFire, this, OnPressShoot);
		Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp, this, OnNuclearGunLevelUp);
	}

	private void OnNuclearGunLevelUp(object obj)
	{
		// Only the local player's gun follows a level-up: the rate jumps to the new cap and is
		// then clamped to the table range.
		if (base.gameObject.activeInHierarchy && m_player != null && m_player.IsPlayer)
		{
			m_player.CurGunRate = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
			CheckPaoRage();
			m_rate.text = m_player.CurGunRate.ToString();
			SetLockState(false);
		}
	}

	private void SetLockState(bool isLocked)
	{
		m_isLocked = isLocked;
		Utils.SetActive(m_tfLock, m_isLocked);
	}

	private void OnPlussRate(GameObject pluss)
	{
		// A rate above the cap is the locked state set by CheckNoRoomList; pressing plus then
		// wraps the rate to the table minimum and unlocks. Otherwise GunMgr raises the rate.
		m_rate.GetComponent<TweenScale>().Replay();
		int gunValueMax = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
		if (m_player.CurGunRate > gunValueMax)
		{
			m_player.CurGunRate = GetRoomRageList(m_tableId)[0];
			m_rate.text = m_player.CurGunRate.ToString();
			SetLockState(false);
		}
		else
		{
			MonoSingletonDes<GunMgr>.Instance().PlussGunRate(m_player);
		}
	}

	private void OnReduceRate(GameObject reduce)
	{
		m_rate.GetComponent<TweenScale>().Replay();
		MonoSingletonDes<GunMgr>.Instance().ReduceGunRate(m_player);
	}

	private void CheckNoRoomList()
	{
		// Handles a rate above the level cap. Below the top level, the rate is set to the next
		// level's value and the gun is locked; at the top level, it is clamped to the cap.
		int gunValueMax = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
		if (m_player.CurGunRate > gunValueMax)
		{
			if (!Singleton<NuclearWarMgr>.Instance().IsMaxLevel)
			{
				m_player.CurGunRate = Singleton<NuclearWarMgr>.Instance().GetGunValueNext();
				SetLockState(true);
			}
			else
			{
				m_player.CurGunRate = gunValueMax;
				SetLockState(false);
			}
		}
		else
		{
			SetLockState(false);
		}
	}

	private void CheckPaoRage()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		if (m_player.IsPlayer)
		{
			int gunValueMax = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
			// Values outside the table range are clamped to its nearest end; only values inside
			// the range are checked against the level cap.
			if (m_player.CurGunRate > GetRoomRageList(m_tableId)[1])
			{
				m_player.CurGunRate = GetRoomRageList(m_tableId)[1];
			}
			else if (m_player.CurGunRate < GetRoomRageList(m_tableId)[0])
			{
				m_player.CurGunRate = GetRoomRageList(m_tableId)[0];
			}
			else
			{
				CheckNoRoomList();
			}
		}
	}

	private void OnChangeRate(object obj)
	{
		// The payload is a chair id; rate changes for other seats are ignored.
		if (!base.gameObject.activeInHierarchy || obj == null || m_player.ChairId != (int)obj)
		{
			return;
		}
		if (m_player.IsPlayer)
		{
			int gunValueMax = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
			// Going above the table maximum wraps to the minimum, so repeated increases cycle
			// through the range.
			if (m_player.CurGunRate > GetRoomRageList(m_tableId)[1])
			{
				m_player.CurGunRate = GetRoomRageList(m_tableId)[0];
				SetLockState(false);
			}
			else if (m_player.CurGunRate < GetRoomRageList(m_tableId)[0] && gunValueMax >= GetRoomRageList(m_tableId)[1])
			{
				// Below the table minimum, and only when the cap reaches the table maximum, the
				// rate also wraps: it goes to the table minimum if it equals room 1070's
				// MinGunValue, and to the table maximum otherwise. For example, with range [100,
				// 1000] and a cap of 1000, a rate of 50 that is not room 1070's minimum becomes
				// 1000.
				RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1070];
				m_player.CurGunRate = ((m_player.CurGunRate != roomTemplate.MinGunValue) ? GetRoomRageList(m_tableId)[1] : GetRoomRageList(m_tableId)[0]);
				SetLockState(false);
			}
			else
			{
				CheckNoRoomList();
			}
		}
		else
		{
			// Seats other than the local player's are never locked.
			SetLockState(false);
		}
		m_rate.text = m_player.CurGunRate.ToString();
	}

	private void OnMountRobot(object obj)
	{
		if (base.gameObject.activeInHierarchy && obj != null)
		{
			// The payload is a chair id; only the matching seat is marked as a robot.
			int num = (int)obj;
			if (m_player != null && m_player.ChairId == num)
			{
				m_player.IsRobot = true;
			}
		}
	}

	private void OnRobotShoot(object obj)
	{
		if (base.gameObject.activeInHierarchy && obj != null)
		{
			AIFire aIFire = (AIFire)obj;
			// Only the robot whose RobotId matches this seat's chair fires.
			if (aIFire.RobotId == m_player.ChairId)
			{
				OnShoot(aIFire);
			}
		}
	}

	private int[] GetRoomRageList(int tableId)
	{
		// Maps the table id to its NuclearPaoType through NuclearWarMgr, then reads that battle
		// table's range; element 0 is MinPao and element 1 is MaxPao.
		BattleTableTemplate battleTableTemplate = TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().m_dicTabAngType[tableId].NuclearPaoType];
		return new int[2]
		{
			battleTableTemplate.MinPao,
			battleTableTemplate.MaxPao
		};
	}

	public void InitGun(Player player, UIPlayer uiplayer)
	{
		// The shooter is found by name, as the child of "Shooters" named after the chair id.
		m_Shooter = GameObject.Find("Shooters").transform.Find(player.ChairId.ToString()).GetComponent<UISoter>();
		m_player = player;
		m_UIPlayer = uiplayer;
		m_fireCD = false;
		m_tableId = Singleton<GameMgr>.Instance().TableId;
		// The starting rate is the smaller of the cap and the table maximum; for example, a cap of
		// 500 and a maximum of 1000 give 500. It is only set when the table dictionary exists,
		// since GetRoomRageList reads it.
		if (Singleton<NuclearWarMgr>.Instance().m_dicTabAngType != null)
		{
			int gunValueMax = Singleton<NuclearWarMgr>.Instance().GetGunValueMax();
			m_player.CurGunRate = ((gunValueMax <= GetRoomRageList(m_tableId)[1]) ? gunValueMax : GetRoomRageList(m_tableId)[1]);
		}
		m_rate.text = m_player.CurGunRate.ToString();
		m_plussButton.gameObject.SetActive(m_player.IsPlayer);
		m_redusButton.gameObject.SetActive(m_player.IsPlayer);
		// Only the local player gets the rate buttons and a clickable gun. The click opens the
		// upgrade view when the gun is locked and the rate selector at the gun's position
		// otherwise.
		if (m_player.IsPlayer)
		{
			Utils.OnClick(m_plussButton.transform, OnPlussRate, EN_MUSIC_TYPE.MUSIC_005_GUNSHOOT);
			Utils.OnClick(m_redusButton.transform, OnReduceRate, EN_MUSIC_TYPE.MUSIC_005_GUNSHOOT);
			Utils.OnClick(base.transform, delegate(GameObject go)
			{
				if (m_isLocked)
				{
					Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
				}
				else
				{
					Utils.Notify(UIGameMsgType.UINotify_Open_RagePaoTaiSelect_View, base.transform.position);
				}
			}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		}
		// Every seat starts unlocked; robots then wait in WaitForShoot before OnShoot accepts
		// their shots.
		SetLockState(false);
		StartCoroutine(WaitForShoot());
	}

	private void LoadFazhen()
	{
		// Reads m_player, so it only works after InitGun, and ChairId must be a valid index into
		// m_tfFaZhen.
		Transform transform = Object.Instantiate(m_tfFaZhen[m_player.ChairId]);
		transform.SetParent(m_tfFaParen);
		transform.localPosition = new Vector3(0f, 0f, 0f);
		transform.localScale = Vector3.one;
	}

	private IEnumerator WaitForShoot()
	{
		m_RobotCanShootDelay = m_player.IsPlayer;
		yield return new WaitForSeconds(Random.Range(3f, 5f));
		m_RobotCanShootDelay = true;
	}

	private void OnClickFire(object collider)
	{
		if (base.gameObject.activeInHierarchy && m_player.IsPlayer)
		{
			// In lock-fish mode the click first tries to select a fish; if a lock is then active,
			// the click does not shoot.
			if (m_UIPlayer.LockFishSkill.isLockState)
			{
				m_UIPlayer.LockFishSkill.SelectFish();
				if (m_UIPlayer.LockFishSkill.IsLockFishActive)
				{
					return;
				}
			}
			// Uses touch 0 when Define.IsMovePlateform is set, and mouse button 0 otherwise.
			Fire(Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos);
		}
	}

	private void OnShoot(AIFire robot)
	{
		// Robots fire only after their start delay, while their UI player can fire and
		// IsOverOcount is false.
		if (!m_RobotCanShootDelay || !m_UIPlayer.CanFire || m_UIPlayer.IsOverOcount)
		{
			return;
		}
		int num = m_player.CurGunRate;
		// In prize and free rooms the shot is paid in chips and stops once the grand prix is over.
		// Elsewhere it is paid in money, and regular rooms stop once money reaches m_maxGold. In
		// both cases the rate is lowered to what is left; for example, a rate of 100 with 40 chips
		// fires at 40.
		if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
		{
			if (Singleton<GrandPrixMgr>.Instance().IsOver)
			{
				return;
			}
			if (m_player.Chips <= 0)
			{
				return;
			}
			if (m_player.Chips < m_player.CurGunRate)
			{
				num = m_player.Chips;
			}
		}
		else
		{
			if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Regular_Room && m_player.Money >= m_maxGold)
			{
				return;
			}
			if (m_player.Money <= 0)
			{
				return;
			}
			if (m_player.Money < (ulong)m_player.CurGunRate)
			{
				num = (int)m_player.Money;
			}
		}
		Vector3 zero = robot.TargetFishPos;
		// A shot with exactly this target and this angle is dropped.
		if (new Vector3(100000f, 100000f, 100000f) == zero && robot.FireAngle == 10000f)
		{
			return;
		}
		float angle = 0f;
		if (robot.IsLock)
		{
			// With a lock, the angle points from the gun's screen position to the target: Atan2(x,
			// y) measures from the up axis, and multiplying by −57.29578 turns radians into
			// degrees for the z rotation. Seats whose chair id plus the local player's chair id is
			// 2, 3 or 4 get 180 added.
			Vector3 vector = UICamera.currentCamera.WorldToScreenPoint(base.transform.position);
			Vector3 vector2 = -vector + zero;
			float f = Mathf.Atan2(vector2.x, vector2.y);
			angle = 0f - f * 57.29578f;
			if (m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId > 1 && m_player.ChairId + Singleton<GameMgr>.Instance().Self.ChairId < 5)
			{
				angle += 180f;
			}
		}
		else
		{
			angle = robot.FireAngle;
		}
		Bullet bullet = new Bullet();
		bullet.EquipmentId = m_player.Equipment.GunTemplate.ID;
		bullet.Angle = angle;
		bullet.ChairId = m_player.ChairId;
		bullet.Rate = num;
		bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();
		Bullet robotBullet = bullet;
		// Robot shots are only requested from the server; no local bullet is created here.
		MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(robotBullet);
	}

	private void OnPressShoot(object ispress)
	{
		if (base.gameObject.activeInHierarchy && m_player != null && m_player.IsPlayer)
		{
			// The payload tells whether fire is being held.
			m_isUp = (bool)ispress;
		}
	}

	private void OnDisable()
	{
		if (m_player != null)
		{
			m_player = null;
		}
	}

	private float UpdateRotation(Vector3 mousePos, bool needDistance = false)
	{
		// Turns the barrel toward the pointer and keeps it within ±90°. The direction is gun minus
		// pointer: a pointer straight above gives −180, which becomes 0 (barrel up), and a pointer
		// straight to the right gives 90, which becomes −90. A pointer below the gun is first
		// pushed to ±90, so the barrel stays level. The muzzle-to-pointer distance in scene space
		// is computed only when needDistance is set; otherwise the result is 0.
		Vector3 vector = UICamera.currentCamera.WorldToScreenPoint(base.transform.position);
		Vector3 localEulerAngles = m_barrel.localEulerAngles;
		vector.z = 0f;
		localEulerAngles.z = 0f;
		Vector3 vector2 = vector - mousePos;
		float result = 0f;
		if (needDistance)
		{
			result = Vector3.Distance(EffectMngr.Instance().UiToScenePos(m_shooterPoint.position), Camera.main.ScreenToWorldPoint(mousePos));
		}
		float f = Mathf.Atan2(vector2.x, vector2.y);
		float num = 0f - f * 57.29578f;
		if (num > 0f)
		{
			if (num < 90f)
			{
				num = 90f;
			}
			num -= 180f;
		}
		else if (num <= 0f)
		{
			if (num > -90f)
			{
				num = -90f;
			}
			num += 180f;
		}
		m_barrel.localEulerAngles = new Vector3(0f, 0f, num);
		return result;
	}

	private void Fire(Vector3 clickPos, bool isAuto = false, bool needRefreshAngle = true)
	{
		// A locked gun never fires, even while fire is held.
		if (!m_player.IsPlayer || m_isLocked)
		{
			return;
		}
		if (needRefreshAngle)
		{
			UpdateRotation(clickPos, !isAuto);
		}
		// Lowers the rate through GunMgr until the energy covers it, stopping at GunMgr's minimum
		// when even that is not covered.
		while (m_player.NuclearEnergy < (ulong)m_player.CurGunRate)
		{
			MonoSingletonDes<GunMgr>.Instance().ReduceGunRate(m_player);
			if (m_player.CurGunRate == MonoSingletonDes<GunMgr>.Instance().MinGunValue && m_player.NuclearEnergy < (ulong)MonoSingletonDes<GunMgr>.Instance().MinGunValue)
			{
				break;
			}
		}
		int num = m_player.CurGunRate;
		// Zero energy gives rate 0; energy at or below the rate lets GunMgr.AutoReduceGun pick the
		// rate for this room kind.
		if ((float)m_player.NuclearEnergy <= 0f)
		{
			m_player.NuclearEnergy = 0uL;
			num = 0;
		}
		else if (m_player.NuclearEnergy <= (ulong)m_player.CurGunRate)
		{
			num = MonoSingletonDes<GunMgr>.Instance().AutoReduceGun(Singleton<GameMgr>.Instance().RoomKindId);
		}
		// A lowered but positive rate shows the energy-limit notice outside free rooms, at most
		// once every 2 s.
		if (num < m_player.CurGunRate && num > 0 && Singleton<GameMgr>.Instance().RoomKindId != GameType.Free_Room)
		{
			if (!m_ispopGoldEn)
			{
				m_popGoldTimer = 0f;
				m_ispopGoldEn = true;
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_ENERLIMIT");
			}
		}
		else
		{
			m_ispopGoldEn = false;
		}
		// With nothing to fire, auto fire is switched off and the convert view is opened.
		if (num <= 0)
		{
			if (m_UIPlayer.IsAuto)
			{
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
			}
			Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
		}
		else if (!m_fireCD && m_player.IsPlayer && m_UIPlayer.CanFire && 12 > m_UIPlayer.BulletAmount)
		{
			// A shot needs the cooldown to be over, the UI player able to fire and BulletAmount
			// below 12; the cooldown starts at once, so held fire waits until Update clears it.
			m_fireCD = true;
			CreateBullet(num, 0f);
		}
	}

	private void CreateBullet(int rate, float extraAngle)
	{
		// Bullet template 100 is used in the energy skill state, and 56 otherwise.
		bool isEnergyState = m_UIPlayer.EnergySkill.IsEnergyState;
		int gunId = (!isEnergyState) ? 56 : 100;
		Bullet bullet = new Bullet();
		bullet.Angle = m_barrel.localEulerAngles.z + extraAngle;
		bullet.ChairId = m_player.ChairId;
		bullet.Rate = rate;
		bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();
		bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[gunId, 1];
		// The bullet follows the locked fish only when lock mode is on and a fish is actually
		// locked.
		if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
		{
			bullet.isLockState = true;
			bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
		}
		else
		{
			bullet.isLockState = false;
		}
		m_Shooter.SetRotate(m_shooterPoint, extraAngle);
		// The first callback frees the bullet id and the UI bullet count. The second, given
		// whether the bullet was added, counts it, triggers the animation and sound, and only then
		// sends the fire request to the server.
		m_Shooter.FireNormal(bullet, delegate
		{
			MonoSingletonDes<GunMgr>.Instance().RecycleId(bullet.Id);
			m_UIPlayer.RemoveBullet();
		}, delegate(bool isAdd)
		{
			if (isAdd)
			{
				m_UIPlayer.AddBulletCount();
			}
			m_animator.SetTrigger("shoot");
			MusicMngr.Instance().Play(bullet.Data.fireSoundPath, false);
			MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(bullet);
		});
	}

	public void Fire(Bullet bullet)
	{
		// Plays a bullet passed in from outside: the barrel is set directly to the bullet's angle
		// instead of being aimed, and the lock state comes from this seat's lock skill.
		m_barrel.localEulerAngles = new Vector3(0f, 0f, bullet.Angle);
		m_Shooter.SetRotate(m_shooterPoint);
		if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
		{
			bullet.isLockState = true;
			bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
		}
		else
		{
			bullet.isLockState = false;
			bullet.LockFishReference = null;
		}
		m_Shooter.FireNormal(bullet, delegate
		{
			// The callbacks can run after OnDisable has cleared m_player, so both check it first;
			// only robot bullets return their id to GunMgr here.
			if (!(m_player == null))
			{
				if (m_player.IsRobot)
				{
					MonoSingletonDes<GunMgr>.Instance().RecycleId(bullet.Id);
				}
				m_UIPlayer.RemoveBullet();
			}
		}, delegate(bool isAdd)
		{
			if (!(m_player == null) && isAdd)
			{
				m_UIPlayer.AddBulletCount();
			}
		});
		m_animator.SetTrigger("shoot");
	}

	private void Update()
	{
		if (m_player == null)
		{
			return;
		}
		// The lock skill may call LockStateUpdateGunRotation, which aims at the locked fish and
		// fires.
		m_UIPlayer.LockFishSkill.CheckState(LockStateUpdateGunRotation, m_shooterPoint, m_UIPlayer.EnergySkill.IsEnergyState);
		if (m_player.IsPlayer)
		{
			if (m_UIPlayer.CurSkill != null)
			{
				// While a skill is active, held fire is cancelled and no shot is made.
				m_isUp = false;
			}
			else
			{
				if (m_UIPlayer.IsAuto)
				{
					// Auto fire keeps the current barrel angle.
					Fire(Vector3.zero, false, false);
				}
				if (m_isUp)
				{
					Fire(Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos);
				}
			}
			// The cooldown and notice timers advance only for the local player.
			if (m_fireCD)
			{
				m_cdTimer += Time.deltaTime;
				if (m_cdTimer >= m_shooterRate)
				{
					m_fireCD = false;
					m_cdTimer = 0f;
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

	private void OnEnable()
	{
		// m_maxGold is refreshed from the current room on each enable.
		CheckRoomMaxValue();
	}

	private void CheckRoomMaxValue()
	{
		int roomId = Singleton<GameMgr>.Instance().RoomId;
		RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[roomId];
		if (roomTemplate == null)
		{
			m_maxGold = ulong.MaxValue;
		}
		else
		{
			// Uses the room's "1003" limit when present; a missing template or key means no limit.
			m_maxGold = (roomTemplate.Limit.ContainsKey("1003") ? Utils.GetULong(roomTemplate.Limit, "1003", 0uL) : ulong.MaxValue);
		}
	}

	public void ChangeShootRate(float shootRate)
	{
		m_shooterRate = shootRate;
	}

	private void LockStateUpdateGunRotation()
	{
		if (m_player.IsPlayer)
		{
			// The fish's scene position goes to UI space and then to screen space, the space
			// UpdateRotation expects; isAuto is true, so no distance is computed.
			Vector3 pos = m_UIPlayer.LockFishSkill.lockFish.Position;
			pos = EffectMngr.Instance().SceneToUiPos(pos);
			pos = UICamera.currentCamera.WorldToScreenPoint(pos);
			Fire(pos, true);
		}
	}
}
