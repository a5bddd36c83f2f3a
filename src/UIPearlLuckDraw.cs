/*
 * Runs the main pearl luck draw screen, where the player guesses big or small, the oyster opens on
 * the result, and a feed of lucky players scrolls past. InitView resets the buttons and the
 * 30-second countdown. It fills the stake labels from PearlLuckDrawMgr.Data, shows a countdown
 * overlay for 4.5 s and asks the manager for the lucky-player queue, which comes back through
 * StartShowLuckPlayers. A guess greys out the other button, pauses the countdown and passes the
 * number to PearlLuckDrawMgr.Gambling. OnDrawResult then plays the opening, shows ResultNumber
 * pearls and schedules what follows. Update drives both the once-per-second countdown and a rank
 * row launch every 1.3 s.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class UIPearlLuckDraw : UIActionBase
{
	/// <summary>
	/// Like every NguiBufField field here, this is bound in Awake by NguiBuf.Instance.DeSerilize
	/// using the index in the attribute.
	/// </summary>
	[NguiBufField(new int[]
	{
		0
	})]
	private Transform m_btnBack;

	[NguiBufField(new int[]
	{
		1
	})]
	private Transform m_btnGussBig;

	[NguiBufField(new int[]
	{
		2
	})]
	private Transform m_btnGussSmall;

	[NguiBufField(new int[]
	{
		3
	})]
	private Transform m_rankItem;

	[NguiBufField(new int[]
	{
		4
	})]
	private UIScrollView m_scrollView;

	[NguiBufField(new int[]
	{
		5
	})]
	private UIGrid m_grid;

	[NguiBufField(new int[]
	{
		6
	})]
	private UILabel m_lbTurn;

	[NguiBufField(new int[]
	{
		7
	})]
	private UILabel m_lbCurItemCount1;

	[NguiBufField(new int[]
	{
		8
	})]
	private UISprite m_spCurItemIcon1;

	[NguiBufField(new int[]
	{
		9
	})]
	private UILabel m_lbCurItemCount2;

	[NguiBufField(new int[]
	{
		10
	})]
	private UISprite m_spCurItemIcon2;

	[NguiBufField(new int[]
	{
		11
	})]
	private UILabel m_lbGainItemCount1;

	[NguiBufField(new int[]
	{
		12
	})]
	private UISprite m_spGainItemIcon1;

	[NguiBufField(new int[]
	{
		13
	})]
	private UILabel m_lbGainItemCount2;

	[NguiBufField(new int[]
	{
		14
	})]
	private UISprite m_spGainItemIcon2;

	[NguiBufField(new int[]
	{
		15
	})]
	private UILabel m_lbCountdown;

	[NguiBufField(new int[]
	{
		16
	})]
	private Animator m_animator;

	[NguiBufField(new int[]
	{
		17
	})]
	private Transform m_rankRoot;

	[NguiBufField(new int[]
	{
		18
	})]
	private ParticleSystem m_btnGuessBigParticle;

	[NguiBufField(new int[]
	{
		19
	})]
	private ParticleSystem m_btnGuessSmallParticle;

	[NguiBufField(new int[]
	{
		20
	})]
	private ParticleSystem m_openPearlParticle;

	[NguiBufField(new int[]
	{
		21
	})]
	private Animator m_btnGuessBigAnimator;

	[NguiBufField(new int[]
	{
		22
	})]
	private Animator m_btnGuessSmallAnimator;

	[NguiBufField(new int[]
	{
		23
	})]
	private UILabel m_btnGuessBigTitle;

	[NguiBufField(new int[]
	{
		24
	})]
	private UILabel m_btnGuessSmallTitle;

	/// <summary>
	/// Pool of rank entries cloned from the m_rankItem template; initRanks rebuilds ten of them
	/// under m_grid.
	/// </summary>
	private Utils.SimplePool<UILuckyPearlRankItem> m_pool;

	/// <summary>
	/// A guess clears this and only refreshUI sets it back, so a second click before the view
	/// refreshes gets a pop-up instead of a second Gambling call.
	/// </summary>
	private bool m_bGuessBtnEnable = true;

	/// <summary>
	/// Update and StartCountdown use the literals 1 and 30 directly rather than these two
	/// constants.
	/// </summary>
	private const float UpdateInterval = 1f;

	private const int TotalTime = 30;

	/// <summary>
	/// Seconds gathered toward the next countdown tick; Update subtracts 1 per tick, so fractions
	/// carry over into the next second.
	/// </summary>
	private float m_timer;

	private bool m_bCountdown;

	private int m_count;

	/// <summary>
	/// Seconds gathered toward the next rank row launch, which happens every 1.3 s while m_bScroll
	/// is set.
	/// </summary>
	private float m_scrollTimer;

	private bool m_bScroll;

	/// <summary>
	/// Players whose row has finished scrolling; PrizeWinnerShow replays from here once PWDList is
	/// empty, so the feed loops until stopShowLuckPlayers clears it.
	/// </summary>
	private Queue<LuckPlayer> PWDRecord = new Queue<LuckPlayer>();

	/// <summary>
	/// TPList and LPRList run in parallel: index i in both refers to the same child of m_rankRoot,
	/// as filled by GetChild.
	/// </summary>
	private List<TweenPosition> TPList = new List<TweenPosition>();

	private List<UILuckyPearlRankItem> LPRList = new List<UILuckyPearlRankItem>();

	private UIButton m_btnGuessBigScript;

	private UIButton m_btnGuessSmallScript;

	/// <summary>
	/// Queue handed over by StartShowLuckPlayers and drained by Dequeue; it is set in the same call
	/// that turns on m_bScroll, so PrizeWinnerShow never runs before it exists.
	/// </summary>
	private Queue<LuckPlayer> PWDList;

	private AnimationClip m_openClip;

	/// <summary>
	/// OnDrawResult shows the first ResultNumber of these and hides the rest.
	/// </summary>
	public Transform[] m_spPearls;

	private void Awake()
	{
		// Must run first, because every following line uses fields that this call binds.
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(this.m_btnBack, new UIEventListener.VoidDelegate(this.OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		// Big sends guess number 1 and small sends 0, matching the branches in GussBigOrSmall.
		Utils.OnClick(this.m_btnGussBig, delegate(GameObject go)
		{
			this.GussBigOrSmall(1);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_btnGussSmall, delegate(GameObject go)
		{
			this.GussBigOrSmall(0);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		this.m_pool = new Utils.SimplePool<UILuckyPearlRankItem>(this.m_rankItem);
		// Needs m_rankRoot, so it has to come after DeSerilize.
		this.GetChild();
		this.m_btnGuessSmallScript = this.m_btnGussSmall.GetComponent<UIButton>();
		this.m_btnGuessBigScript = this.m_btnGussBig.GetComponent<UIButton>();
	}

	public void OnOpenAnimationEnd()
	{
		// The result popup takes whether DrawResult is Win and decides by itself whether the award
		// popup or a plain close follows.
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAWRESULT).GetComponent<UIPearlLuckDrawResult>().InitView(PearlLuckDrawMgr.Instance().DrawResult == LuckDrawResult.Win);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Saves the previous track only when it is not already the pearl BGM, so re-enabling
		// during pearl music does not save the pearl track itself; OnDisable plays m_preBGM back.
		if (MusicMngr.Instance().PreBG != EN_MUSIC_TYPE.MUSIC_PEARLBGM)
		{
			PearlLuckDrawMgr.Instance().m_preBGM = MusicMngr.Instance().PreBG;
			MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_PEARLBGM, true);
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		MusicMngr.Instance().PlayBGM(PearlLuckDrawMgr.Instance().m_preBGM, true);
	}

	private void Update()
	{
		// One tick at most per frame: if m_timer reaches 1.2, m_count drops by one and 0.2 carries
		// over. Starting from 30, the label sits at 0 for one more full second before onCountdown
		// fires, about 31 s in all.
		if (this.m_bCountdown)
		{
			this.m_timer += Time.deltaTime;
			if (this.m_timer >= 1f)
			{
				if (this.m_count > 0)
				{
					this.m_count--;
					this.m_timer -= 1f;
					this.updateTime();
				}
				else
				{
					this.onCountdown();
				}
			}
		}
		if (this.m_bScroll)
		{
			this.m_scrollTimer += Time.deltaTime;
			if (this.m_scrollTimer >= 1.3f)
			{
				this.m_scrollTimer -= 1.3f;
				this.PrizeWinnerShow();
			}
		}
	}

	private void updateTime()
	{
		this.m_lbCountdown.text = this.m_count.ToString();
	}

	private void GussBigOrSmall(int guessNumber)
	{
		// Blocks repeat guesses until refreshUI runs again after the server round.
		if (!this.m_bGuessBtnEnable)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("您点击太频繁了，请稍等!", new string[0]);
			return;
		}
		this.m_bGuessBtnEnable = false;
		// The chosen button plays its particle while the other is disabled and greyed; refreshUI
		// restores both title colours and InitView re-enables both buttons.
		if (guessNumber == 0)
		{
			this.m_btnGuessSmallParticle.gameObject.SetActive(true);
			this.m_btnGuessBigScript.isEnabled = false;
			this.m_btnGuessBigTitle.color = Color.gray;
		}
		else if (guessNumber == 1)
		{
			this.m_btnGuessBigParticle.gameObject.SetActive(true);
			this.m_btnGuessSmallScript.isEnabled = false;
			this.m_btnGuessSmallTitle.color = Color.gray;
		}
		// The countdown is paused so time cannot run out while the result is pending, and the idle
		// button animations are stopped.
		this.PauseCountdown();
		this.m_btnGuessBigAnimator.enabled = false;
		this.m_btnGuessSmallAnimator.enabled = false;
		PearlLuckDrawMgr.Instance().Gambling(guessNumber);
	}

	private void initRanks()
	{
		this.m_pool.DestoryAll();
		// Entries are named and tagged "0" to "9"; Reposition lays them out before ResetPosition
		// moves the scroll view back to the top.
		for (int i = 0; i < 10; i++)
		{
			this.m_pool.Create(i.ToString(), this.m_grid.transform, Vector3.zero, i.ToString());
		}
		this.m_grid.Reposition();
		this.m_scrollView.ResetPosition();
	}

	/// <summary>
	/// Has two display modes. With a staked item, gold is shown unchanged and the item count
	/// doubles per won round: StakeCount 5 with DrawTimes 1 shows 10 now and 20 to gain. Without
	/// one, gold doubles instead: Gold 100 with DrawTimes 2 shows 400 and 800.
	/// </summary>
	private void refreshUI(PearlOysterData data)
	{
		if (data.StakeCount > 0)
		{
			this.m_lbCurItemCount2.gameObject.SetActive(true);
			this.m_lbGainItemCount2.gameObject.SetActive(true);
			this.m_spCurItemIcon2.gameObject.SetActive(true);
			this.m_spGainItemIcon2.gameObject.SetActive(true);
			this.m_lbCurItemCount1.text = data.Gold.ToString();
			this.m_lbGainItemCount1.text = data.Gold.ToString();
			this.m_lbCurItemCount2.text = (data.StakeCount * Math.Pow(2.0, (double)data.DrawTimes)).ToString();
			this.m_lbGainItemCount2.text = (data.StakeCount * Math.Pow(2.0, (double)(data.DrawTimes + 1))).ToString();
		}
		else
		{
			this.m_lbCurItemCount2.gameObject.SetActive(false);
			this.m_lbGainItemCount2.gameObject.SetActive(false);
			this.m_spCurItemIcon2.gameObject.SetActive(false);
			this.m_spGainItemIcon2.gameObject.SetActive(false);
			this.m_lbCurItemCount1.text = (data.Gold * Math.Pow(2.0, (double)data.DrawTimes)).ToString();
			this.m_lbGainItemCount1.text = (data.Gold * Math.Pow(2.0, (double)(data.DrawTimes + 1))).ToString();
		}
		// The turn is one-based, so DrawTimes 0 shows "1/3".
		this.m_lbTurn.text = (data.DrawTimes + 1).ToString() + "/3";
		// The icons are set even when the stake mode above has hidden them.
		Utils.SetIcon(this.m_spCurItemIcon2, data.StakeItemId, 1, -1, false);
		Utils.SetIcon(this.m_spGainItemIcon2, data.StakeItemId, 1, -1, false);
		this.m_btnGuessBigTitle.color = Color.white;
		this.m_btnGuessSmallTitle.color = Color.white;
		this.m_bGuessBtnEnable = true;
	}

	public void InitView()
	{
		// Particles and buttons from the last guess are reset, and the countdown is set back to 30
		// but not started here.
		this.m_btnGuessBigParticle.gameObject.SetActive(false);
		this.m_btnGuessSmallParticle.gameObject.SetActive(false);
		this.m_btnGuessBigScript.isEnabled = true;
		this.m_btnGuessSmallScript.isEnabled = true;
		this.StopCountdown();
		this.refreshUI(PearlLuckDrawMgr.Instance().Data);
		// CloseCountDown removes this overlay after 4.5 s and sends the three-second-countdown
		// notification.
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILUCKDRAWCOUNTDOWN);
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLCOUNTDOWN, false);
		base.Invoke("CloseCountDown", 4.5f);
		this.m_animator.Play("Oyster_anm_fudong");
		this.m_btnGuessBigAnimator.enabled = true;
		this.m_btnGuessSmallAnimator.enabled = true;
		this.m_btnGuessBigAnimator.Play("Gussbigsmall_001");
		this.m_btnGuessSmallAnimator.Play("Gussbigsmall_001");
		// Clears the old rows and replay record before the new queue can arrive through the
		// callback.
		this.stopShowLuckPlayers();
		PearlLuckDrawMgr.Instance().GetLuckPlayers(new Action<Queue<LuckPlayer>>(this.StartShowLuckPlayers));
	}

	private void CloseCountDown()
	{
		MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UILUCKDRAWCOUNTDOWN);
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PearlLuckDrawThreeSecondCountdown, null);
	}

	public void OnDrawResult()
	{
		// For example, ResultNumber 3 with five pearl objects shows the first three. A Win
		// schedules OnEnquireDrawAgain after 8 s; any other result hides the screen through OnEnd
		// after 5 s.
		this.m_animator.Play("oyster_anm_open");
		this.m_openPearlParticle.Play();
		// The open sound is delayed 0.8 s after the opening animation starts.
		base.Invoke("PlayOpenMusic", 0.8f);
		int resultNumber = PearlLuckDrawMgr.Instance().ResultNumber;
		for (int i = 0; i < this.m_spPearls.Length; i++)
		{
			if (i < resultNumber)
			{
				this.m_spPearls[i].gameObject.SetActive(true);
			}
			else
			{
				this.m_spPearls[i].gameObject.SetActive(false);
			}
		}
		if (PearlLuckDrawMgr.Instance().DrawResult == LuckDrawResult.Win)
		{
			base.Invoke("OnEnquireDrawAgain", 8f);
		}
		else
		{
			base.Invoke("OnEnd", 5f);
		}
	}

	public void PlayOpenMusic()
	{
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLOPEN, false);
	}

	public void OnEnd()
	{
		base.gameObject.SetActive(false);
	}

	public void OnEnquireDrawAgain()
	{
	}

	/// <summary>
	/// Always restarts from 30; PauseCountdown keeps m_count, but nothing here resumes from it.
	/// </summary>
	public void StartCountdown()
	{
		this.m_bCountdown = true;
		this.m_count = 30;
		this.m_timer = 0f;
	}

	public void PauseCountdown()
	{
		this.m_bCountdown = false;
		this.updateTime();
	}

	/// <summary>
	/// Resets to 30 and shows that value without starting to count.
	/// </summary>
	public void StopCountdown()
	{
		this.m_bCountdown = false;
		this.m_count = 30;
		this.m_timer = 0f;
		this.updateTime();
	}

	/// <summary>
	/// Timing out claims the award through the manager and hides the screen.
	/// </summary>
	private void onCountdown()
	{
		this.m_bCountdown = false;
		PearlLuckDrawMgr.Instance().GetAward();
		base.gameObject.SetActive(false);
	}

	private void GetChild()
	{
		for (int i = 0; i < this.m_rankRoot.childCount; i++)
		{
			// Each row is parked at world position (0, -500, 0), and its tween and rank item are
			// stored at the same index in TPList and LPRList.
			this.m_rankRoot.GetChild(i).position = new Vector3(0f, -500f, 0f);
			this.TPList.Add(this.m_rankRoot.GetChild(i).GetComponent<TweenPosition>());
			this.LPRList.Add(this.m_rankRoot.GetChild(i).GetComponent<UILuckyPearlRankItem>());
		}
	}

	private void PrizeWinnerShow()
	{
		// Fresh players from the manager take priority; recycled ones from PWDRecord fill in once
		// the fresh queue is empty.
		if (this.PWDList.Count > 0)
		{
			this.PlayPosTween(this.PWDList);
		}
		else if (this.PWDRecord.Count >= 0)
		{
			this.PlayPosTween(this.PWDRecord);
		}
	}

	/// <summary>
	/// Launches at most one row per call: the first row whose TweenPosition is disabled gets the
	/// next player. If every row is busy, the player stays queued for the next 1.3 s tick.
	/// </summary>
	private void PlayPosTween(Queue<LuckPlayer> pwdList)
	{
		for (int i = 0; i < this.TPList.Count; i++)
		{
			if (!this.TPList[i].enabled && pwdList.Count > 0)
			{
				this.RePlayPosTween(this.TPList[i], pwdList.Dequeue(), this.LPRList[i]);
				return;
			}
		}
	}

	/// <summary>
	/// Moves the row from y -260 to 260 over 8 s; with launches 1.3 s apart, up to about seven rows
	/// can be moving at once if that many exist.
	/// </summary>
	private void RePlayPosTween(TweenPosition Tp, LuckPlayer luckPlayer, UILuckyPearlRankItem rankItem)
	{
		Utils.SetActive<TweenPosition>(Tp, true);
		// The tween is disabled before Replay, so the row is only reused when a stopped tween is
		// restarted.
		Tp.enabled = false;
		rankItem.InitLuckPlayer(luckPlayer);
		Tp.from = new Vector3(0f, -260f, 0f);
		Tp.to = new Vector3(0f, 260f, 0f);
		Tp.duration = 8f;
		Tp.Replay();
		// NGUI's SetOnFinished replaces the earlier callbacks, so reusing a row does not stack
		// enqueues. A finished player rejoins PWDRecord to be shown again.
		Tp.SetOnFinished(delegate
		{
			this.PWDRecord.Enqueue(luckPlayer);
		});
	}

	/// <summary>
	/// Stops launches, empties the replay record and hides every row at its start position; PWDList
	/// is left as it is until StartShowLuckPlayers replaces it.
	/// </summary>
	private void stopShowLuckPlayers()
	{
		this.m_bScroll = false;
		this.PWDRecord.Clear();
		for (int i = 0; i < this.TPList.Count; i++)
		{
			this.TPList[i].ResetToBeginning();
			this.TPList[i].enabled = false;
			Utils.SetActive<TweenPosition>(this.TPList[i], false);
		}
	}

	/// <summary>
	/// Callback from PearlLuckDrawMgr.GetLuckPlayers; the queue is kept by reference and drained in
	/// place.
	/// </summary>
	public void StartShowLuckPlayers(Queue<LuckPlayer> luckPlayrsQueue)
	{
		this.m_bScroll = true;
		this.PWDList = luckPlayrsQueue;
	}
}
