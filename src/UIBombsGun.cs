/*
 * Drives one seat's bomb launcher on the dragon table. InitGun picks the seat layout and clip-name
 * suffixes, then plays the entry clips, whose "complete" events chain into looping idle clips
 * through CeleBrate and DaiJi. The local player fires through OnClickFire, from the button or from
 * auto mode in Update, which checks the bag count, a timed cooldown and m_canFire, sends a Bullet
 * to the server and starts Shoot; other seats reach Shoot through Fire. Shoot's coroutine drops
 * the bomb effect, sends the hit on the dragon fish and reopens firing. Bomb counts come from the
 * bag for the own seat and from Player for others, refreshed by registered messages.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using FrameWork;
using UnityEngine;

public class UIBombsGun : MonoBehaviour
{
	[NguiBufField(new int[] { 0 })]
	private Transform m_tfShooter;

	[NguiBufField(new int[] { 1 })]
	private UILabel m_labBarrelNum;

	[NguiBufField(new int[] { 2 })]
	private UnityArmatureComponent m_aniPao;

	[NguiBufField(new int[] { 3 })]
	private UnityArmatureComponent m_aniBulletKu;

	[NguiBufField(new int[] { 4 })]
	private UnityArmatureComponent m_aniBtn;

	[NguiBufField(new int[] { 5 })]
	private Transform m_node;

	[NguiBufField(new int[] { 6 })]
	private UILabel m_labBarrelNumR;

	[NguiBufField(new int[] { 7 })]
	private Transform m_tfShooterR;

	/// <summary>
	/// Item id of this gun's bomb; 4014 selects the "_ZD" clip set and Player.BombNum, any other id
	/// selects "_HD" and Player.NuBombNum.
	/// </summary>
	private int m_bombId;

	private Player m_player;

	private UIPlayer m_UIPlayer;

	/// <summary>
	/// m_bulletName1 is set by bomb id and m_bulletName2 by seat ("" for seats 0 and 3, "2" for
	/// seats 1 and 2); every clip name is built by joining them, e.g. "DaiJi" + "_ZD" + "2".
	/// </summary>
	private string m_bulletName1;

	private string m_bulletName2;

	private int m_bombNum;

	/// <summary>
	/// Seconds since the last fire while m_fireCD is set; Update clears both once this reaches
	/// m_shooterRate.
	/// </summary>
	private float m_cdTimer;

	private bool m_fireCD;

	protected List<NormalFish> m_fishes;

	/// <summary>
	/// Seat index parsed from the UIPlayer object's name in InitGun; it drives layout and suffixes.
	/// </summary>
	private int m_chairdiD;

	/// <summary>
	/// Set false by a fire and set true again only at the end of UsePropsDelay, so one bomb is in
	/// flight at a time; it stays false until InitGun runs.
	/// </summary>
	private bool m_canFire;

	private NormalFish m_nf;

	/// <summary>
	/// Last bullet sent by this gun; only PostBulletFire assigns it, and only the local player
	/// reaches that, so remote guns keep null and send no hit from here.
	/// </summary>
	private Bullet m_bullet;

	private float m_shooterRate = Define.SHOOTRATE;

	private void Awake()
	{
		// The NguiBufField fields get no other assignment in this class, so this runs before the
		// click and animation hooks below use them.
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		m_fishes = new List<NormalFish>();
		Utils.OnClick(m_tfShooter, OnClickFire, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_tfShooterR, OnClickFire, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		// The end of every play-once clip is routed to CeleBrate, which moves entry, press and
		// fire clips on to idle.
		m_aniPao.AddEventListener("complete", CeleBrate);
		m_aniBulletKu.AddEventListener("complete", CeleBrate);
		m_aniBtn.AddEventListener("complete", CeleBrate);
		Utils.Register(UIGameMsgType.UINotify_Dragon_Transit, this, LeaveTable);
		Utils.Register(UIGameMsgType.UINotify_New_Item, this, OnCheckBombNum);
		Utils.Register(UIGameMsgType.UINotify_Change_BombNum, this, OnChangeBombNum);
		Utils.Register(UIGameMsgType.UINotify_Change_NuBombNum, this, OnChangeBombNum);
	}

	private void OnCheckBombNum(object obj)
	{
		// Own seat only, and only when the message carries this gun's bomb id; other seats are
		// refreshed by OnChangeBombNum.
		if (base.gameObject.activeInHierarchy && obj != null && (int)obj == m_bombId && m_player.ChairId == Singleton<GameMgr>.Instance().Self.ChairId)
		{
			m_bombNum = Singleton<Bag>.Instance().GetItemNum(m_bombId);
			m_labBarrelNum.text = Singleton<Bag>.Instance().GetItemNum(m_bombId).ToString();
			m_labBarrelNumR.text = Singleton<Bag>.Instance().GetItemNum(m_bombId).ToString();
			// Swaps between the empty DanYaoKu_0 loop and the DaiJi loop only when the count
			// crosses zero, so a clip that is already right is not restarted.
			if (m_aniBulletKu.animationName == "DanYaoKu_0" + m_bulletName1 + m_bulletName2 && m_bombNum > 0)
			{
				m_aniBulletKu.animation.Play("DaiJi" + m_bulletName1 + m_bulletName2, 0);
			}
			else if (m_aniBulletKu.animationName == "DaiJi" + m_bulletName1 + m_bulletName2 && m_bombNum <= 0)
			{
				m_aniBulletKu.animation.Play("DanYaoKu_0" + m_bulletName1 + m_bulletName2, 0);
			}
		}
	}

	private void OnChangeBombNum(object obj)
	{
		// Counterpart of OnCheckBombNum for other seats: counts come from the synced Player fields
		// instead of the bag, and the payload is ignored.
		if (base.gameObject.activeInHierarchy && m_player.ChairId != Singleton<GameMgr>.Instance().Self.ChairId)
		{
			m_bombNum = ((m_bombId == 4014) ? m_player.BombNum : m_player.NuBombNum);
			m_labBarrelNum.text = ((m_bombId == 4014) ? m_player.BombNum : m_player.NuBombNum).ToString();
			m_labBarrelNumR.text = m_labBarrelNum.text;
			if (m_aniBulletKu.animationName == "DanYaoKu_0" + m_bulletName1 + m_bulletName2 && m_bombNum > 0)
			{
				m_aniBulletKu.animation.Play("DaiJi" + m_bulletName1 + m_bulletName2, 0);
			}
			else if (m_aniBulletKu.animationName == "DaiJi" + m_bulletName1 + m_bulletName2 && m_bombNum <= 0)
			{
				m_aniBulletKu.animation.Play("DanYaoKu_0" + m_bulletName1 + m_bulletName2, 0);
			}
		}
	}

	public void InitGun(Player player, UIPlayer uiplayer, int bulletId)
	{
		m_player = player;
		m_UIPlayer = uiplayer;
		// The seat is the integer after the first seven characters of the name; e.g. a name whose
		// eighth character onward is "2" gives seat 2, which selects the right-hand shooter and
		// label below.
		m_chairdiD = int.Parse(m_UIPlayer.transform.name.Substring(7));
		m_fireCD = false;
		m_bombId = bulletId;
		m_bulletName1 = ((m_bombId == 4014) ? "_ZD" : "_HD");
		if (m_player.ChairId == Singleton<GameMgr>.Instance().Self.ChairId)
		{
			m_bombNum = Singleton<Bag>.Instance().GetItemNum(m_bombId);
		}
		else
		{
			m_bombNum = ((m_bombId == 4014) ? m_player.BombNum : m_player.NuBombNum);
		}
		if (FishPoolMngr.Instance().Fish_ID_Dictionary.ContainsKey(Singleton<DragonNestMgr>.Instance().DragonSyn.FishId))
		{
			GameObject gameObject = FishPoolMngr.Instance().Fish_ID_Dictionary[Singleton<DragonNestMgr>.Instance().DragonSyn.FishId];
			m_nf = gameObject.GetComponent<NormalFish>();
		}
		// Seats 0 and 3 use the left shooter and label, seats 1 and 2 the R variants; for a remote
		// player none of these show, nor the magazine and button.
		Utils.SetActive(m_labBarrelNum.transform, m_player.IsPlayer && (m_chairdiD == 0 || m_chairdiD == 3));
		Utils.SetActive(m_labBarrelNumR.transform, m_player.IsPlayer && (m_chairdiD == 1 || m_chairdiD == 2));
		Utils.SetActive(m_tfShooter.transform, m_player.IsPlayer && (m_chairdiD == 0 || m_chairdiD == 3));
		Utils.SetActive(m_tfShooterR.transform, m_player.IsPlayer && (m_chairdiD == 1 || m_chairdiD == 2));
		Utils.SetActive(m_aniBulletKu.transform, m_player.IsPlayer);
		Utils.SetActive(m_aniBtn.transform, m_player.IsPlayer);
		Vector3 vector = m_node.position;
		// Seat offsets for m_node: seat 0 moves x by +0.008, seat 1 by -0.1, and seat 2 sets x to
		// 0.738, each forcing z to 0; seat 3 keeps its position.
		if (m_chairdiD == 0 || m_chairdiD == 3)
		{
			if (m_chairdiD == 0)
			{
				vector = new Vector3(vector.x + 0.008f, vector.y, 0f);
				m_node.position = vector;
			}
			m_bulletName2 = string.Empty;
		}
		else if (m_chairdiD == 1 || m_chairdiD == 2)
		{
			m_bulletName2 = "2";
			vector = ((m_chairdiD != 2) ? new Vector3(vector.x - 0.1f, vector.y, 0f) : new Vector3(0.738f, vector.y, 0f));
			m_node.position = vector;
		}
		// The suffixes must be set first, since JoinTable builds the entry clip names from them.
		JoinTable();
		m_canFire = true;
	}

	private void JoinTable()
	{
		string text = "RuChang";
		string animationName = text + m_bulletName1;
		// Play count 1 plays the clip once, so its "complete" event fires and CeleBrate moves on
		// to the idle loop.
		m_aniPao.animation.Play(animationName, 1);
		if (m_aniBtn.animation != null)
		{
			m_aniBtn.animation.Play(text + m_bulletName2, 1);
		}
		if (m_aniBulletKu.animation != null)
		{
			m_aniBulletKu.animation.Play(animationName + m_bulletName2, 1);
		}
	}

	private void LeaveTable(object obj)
	{
		// Exit clips play once with no idle afterwards, because CeleBrate only reacts to RuChang,
		// DianJi and FaShe names.
		Utils.SetActive(m_labBarrelNum.transform, false);
		Utils.SetActive(m_labBarrelNumR.transform, false);
		string text = "TuiChang";
		string animationName = text + m_bulletName1;
		m_aniPao.animation.Play(animationName, 1);
		if (m_aniBtn.animation != null)
		{
			m_aniBtn.animation.Play(text + m_bulletName2, 1);
		}
		if (m_aniBulletKu.animation != null)
		{
			m_aniBulletKu.animation.Play(animationName + m_bulletName2, 1);
		}
	}

	private void DaiJi(EventObject arm)
	{
		string text = "DaiJi";
		string animationName = text + m_bulletName1;
		// Tells which armature finished from its parent data name; the checks run AnNiu, DanYao,
		// Pao in that order, so a name holding several takes the first match. All three idles loop
		// (play count 0).
		string text2 = arm.armature.armatureData.parent.name;
		if (text2.Contains("AnNiu"))
		{
			m_aniBtn.animation.Play(text + m_bulletName2, 0);
		}
		else if (text2.Contains("DanYao"))
		{
			m_labBarrelNum.text = m_bombNum.ToString();
			m_labBarrelNumR.text = m_bombNum.ToString();
			// The magazine loops DaiJi while bombs remain and the empty DanYaoKu_0 clip at zero or
			// below.
			m_aniBulletKu.animation.Play((m_bombNum > 0) ? (animationName + m_bulletName2) : ("DanYaoKu_0" + m_bulletName1 + m_bulletName2), 0);
		}
		else if (text2.Contains("Pao"))
		{
			m_aniPao.animation.Play(animationName, 0);
		}
	}

	private void Shoot()
	{
		// The button press and cannon fire play once; their completion returns each to idle
		// through CeleBrate.
		m_aniBtn.animation.Play("DianJi" + m_bulletName2, 1);
		m_aniPao.animation.Play("FaShe" + m_bulletName1, 1);
		StartCoroutine(UsePropsDelay());
	}

	private void CeleBrate(string type, EventObject eventObject)
	{
		if (eventObject.animationState.name.Contains("RuChang"))
		{
			DaiJi(eventObject);
		}
		else if (eventObject.animationState.name == "DianJi")
		{
			m_aniBtn.animation.Play("DaiJi" + m_bulletName2, 1);
		}
		else if (eventObject.animationState.name == "FaShe" + m_bulletName1)
		{
			m_aniPao.animation.Play("DaiJi" + m_bulletName1, 1);
		}
	}

	/// <summary>
	/// Timeline after a shot: sound at 0 s, bomb effect at 1.2 s, hit request at 1.7 s, and at 1.9
	/// s the local player's bullet count drops and firing reopens before the dragon fish is told of
	/// the hit.
	/// </summary>
	private IEnumerator UsePropsDelay()
	{
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_048_FULLSCREEN_BOMB2);
		yield return new WaitForSeconds(1.2f);
		EffectMngr.Instance().PropsBombFall(Utils.ParseEnum(m_bombId, PropType.UnDefined));
		yield return new WaitForSeconds(0.5f);
		if (m_bullet != null)
		{
			HitFish(m_bullet);
		}
		yield return new WaitForSeconds(0.2f);
		if (m_player.IsPlayer)
		{
			m_UIPlayer.RemoveBullet();
			m_canFire = true;
		}
		m_nf.OnBulletHit();
	}

	public void OnShoot(object obj = null)
	{
		Shoot();
	}

	private void OnClickFire(object collider = null)
	{
		if (!base.gameObject.activeInHierarchy || !m_player.IsPlayer)
		{
			return;
		}
		// An empty bag turns off auto fire and opens a one-button popup whose texts depend on
		// whether the bomb is 4021; no cooldown starts in this case.
		if (Singleton<Bag>.Instance().GetItemNum(m_bombId) <= 0)
		{
			if (m_UIPlayer.IsAuto)
			{
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
			}
			PopObj popObj = new PopObj();
			popObj.Type = PopType.Button1PopView;
			popObj.TitleKey = ((m_bombId == 4021) ? Localization.Get("TEXT_NEST_POP_3") : Localization.Get("TEXT_NEST_POP_5"));
			popObj.TextKey = ((m_bombId == 4021) ? Localization.Get("TEXT_NEST_POP_4") : Localization.Get("TEXT_NEST_POP_6"));
			Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
		}
		else
		{
			if (m_fireCD)
			{
				return;
			}
			if (!m_player.IsPlayer || !m_UIPlayer.CanFire)
			{
				return;
			}
			// At most one bullet in flight per player UI.
			if (1 <= m_UIPlayer.BulletAmount)
			{
				return;
			}
			// The cooldown starts even when m_canFire blocks the shot, so held auto fire still
			// waits m_shooterRate between attempts.
			m_fireCD = true;
			if (m_canFire)
			{
				m_canFire = false;
				// Stores m_bullet, which UsePropsDelay later passes to HitFish.
				PostBulletFire(1);
				Shoot();
			}
		}
	}

	private void PostBulletFire(int rate)
	{
		m_bullet = new Bullet();
		m_bullet.Angle = 0f;
		m_bullet.ChairId = m_player.ChairId;
		m_bullet.Rate = rate;
		m_bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();
		// Template key: 100 in energy state, otherwise 57 when the current dragon status's bomb is
		// 4014 and 58 when it is not; the second key is 1.
		int num = ((Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId != 4014) ? 58 : 57);
		m_bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[(!m_UIPlayer.EnergySkill.IsEnergyState) ? num : 100, 1];
		// A locked target is copied onto the bullet only while the lock skill is both in lock
		// state and active.
		if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
		{
			m_bullet.isLockState = true;
			m_bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
		}
		else
		{
			m_bullet.isLockState = false;
		}
		// Raises BulletAmount, which blocks OnClickFire until UsePropsDelay calls RemoveBullet.
		m_UIPlayer.AddBulletCount();
		MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(m_bullet);
	}

	private void HitFish(Bullet bullet)
	{
		if (!FishPoolMngr.Instance().Fish_ID_Dictionary.ContainsKey(Singleton<DragonNestMgr>.Instance().DragonSyn.FishId))
		{
			return;
		}
		GameObject gameObject = FishPoolMngr.Instance().Fish_ID_Dictionary[Singleton<DragonNestMgr>.Instance().DragonSyn.FishId];
		// The list is rebuilt on each hit, so it holds at most the one dragon fish; the hit is
		// reported at that fish's current position.
		m_fishes.Clear();
		m_nf = gameObject.GetComponent<NormalFish>();
		if (m_nf != null && !m_fishes.Contains(m_nf))
		{
			m_fishes.Add(m_nf);
		}
		FishPoolMngr.Instance().RequestHitFish(bullet, m_fishes, gameObject.transform.position);
	}

	private void CreateBullet(int rate)
	{
		// Does the bullet setup and hit request of PostBulletFire plus HitFish in one step, on a
		// local bullet that is not stored in m_bullet.
		Bullet bullet = new Bullet();
		bullet.Angle = 0f;
		bullet.ChairId = m_player.ChairId;
		bullet.Rate = rate;
		bullet.Id = MonoSingletonDes<GunMgr>.Instance().GetBulletId();
		int num = ((Singleton<DragonNestMgr>.Instance().CurDragonStatus.BombId != 4014) ? 58 : 57);
		bullet.Data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[(!m_UIPlayer.EnergySkill.IsEnergyState) ? num : 100, 1];
		if (m_UIPlayer.LockFishSkill.isLockState && m_UIPlayer.LockFishSkill.IsLockFishActive)
		{
			bullet.isLockState = true;
			bullet.LockFishReference = m_UIPlayer.LockFishSkill.lockFish.transform;
		}
		else
		{
			bullet.isLockState = false;
		}
		m_UIPlayer.AddBulletCount();
		MonoSingleton<NetMgr>.Instance().RequestFireToSerVer(bullet);
		GameObject gameObject = FishPoolMngr.Instance().Fish_ID_Dictionary[Singleton<DragonNestMgr>.Instance().DragonSyn.FishId];
		m_fishes.Clear();
		m_nf = gameObject.GetComponent<NormalFish>();
		if (m_nf != null && !m_fishes.Contains(m_nf))
		{
			m_fishes.Add(m_nf);
		}
		FishPoolMngr.Instance().RequestHitFish(bullet, m_fishes, gameObject.transform.position);
	}

	public void Fire(Bullet bullet)
	{
		// Server-driven shots only animate remote seats; the local player's shot already animated
		// in OnClickFire.
		if (!m_player.IsPlayer)
		{
			OnShoot();
		}
	}

	public void ChangeShootRate(float shootRate)
	{
		// Read by the next cooldown check in Update; the default is Define.SHOOTRATE.
		m_shooterRate = shootRate;
	}

	private void Update()
	{
		if (m_player == null)
		{
			return;
		}
		if (m_player.IsPlayer)
		{
			// With auto and hangUp set, OnClickFire is retried every frame; its checks hold this
			// to one shot per cooldown and per bullet in flight.
			if (m_UIPlayer.IsAuto && m_UIPlayer.hangUp)
			{
				OnClickFire();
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
		}
	}
}
