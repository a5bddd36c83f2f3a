/*
 * Shows the offer to take the award or play on after a win, on a countdown supplied by
 * LuckDrawCountdown. InitView fills the labels from PearlLuckDrawMgr.Data and starts the
 * countdown. Taking the award, or letting the countdown run out, calls GetAward and ends the main
 * draw screen, while continuing calls the main screen's InitView for another round. Each path
 * hides this view.
 */
using System;
using UnityEngine;

public class UIPearlLuckDrawAgain : LuckDrawCountdown
{
	[NguiBufField(new int[]
	{
		0
	})]
	private Transform m_btnGet;

	[NguiBufField(new int[]
	{
		1
	})]
	private Transform m_btnContinue;

	[NguiBufField(new int[]
	{
		2
	})]
	private UISprite m_spItemIcon1;

	[NguiBufField(new int[]
	{
		3
	})]
	private UISprite m_spItemIcon2;

	[NguiBufField(new int[]
	{
		4
	})]
	private UILabel m_lbItemCount1;

	[NguiBufField(new int[]
	{
		5
	})]
	private UILabel m_lbItemCount2;

	[NguiBufField(new int[]
	{
		6
	})]
	private UILabel m_lbTurn;

	[NguiBufField(new int[]
	{
		7
	})]
	private UILabel m_lbCountdown;

	[NguiBufField(new int[]
	{
		8
	})]
	private Transform m_tfGameProp;

	[NguiBufField(new int[]
	{
		9
	})]
	private Transform m_tfGameGold;

	[NguiBufField(new int[]
	{
		10
	})]
	private UILabel m_lbItemCount3;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(this.m_btnGet, new UIEventListener.VoidDelegate(this.OnGetAward), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_btnContinue, new UIEventListener.VoidDelegate(this.OnContinue), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		// Passes 1 and 30 to the base countdown; Update feeds it frame time, and UpdateStep and
		// OnCountdown below override its hooks.
		base.InitCountdown(1f, 30);
	}

	private void Update()
	{
		base.UpdateFrame(Time.deltaTime);
	}

	private void OnGetAward(GameObject go)
	{
		// Stops the countdown before claiming, so the timeout path cannot claim a second time.
		base.StopCountdown();
		PearlLuckDrawMgr.Instance().GetAward();
		// CreateUI is used here to reach the main draw screen so OnEnd can hide it.
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().OnEnd();
		base.gameObject.SetActive(false);
	}

	private void OnContinue(GameObject go)
	{
		base.StopCountdown();
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().InitView();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows what the next win would pay, using the exponent DrawTimes+1. With a staked item,
	/// StakeCount 5 and DrawTimes 1 show 20 while gold stays unchanged; with gold only, Gold 100
	/// and DrawTimes 1 show 400 in both gold labels. The turn label has no "/3" suffix.
	/// </summary>
	private void refreshUI(PearlOysterData data)
	{
		this.m_lbTurn.text = (data.DrawTimes + 1).ToString();
		Utils.SetIcon(this.m_spItemIcon2, data.StakeItemId, 1, -1, false);
		if (data.StakeCount > 0)
		{
			this.m_tfGameProp.gameObject.SetActive(true);
			this.m_tfGameGold.gameObject.SetActive(false);
			this.m_lbItemCount1.text = data.Gold.ToString();
			this.m_lbItemCount2.text = (data.StakeCount * Math.Pow(2.0, (double)(data.DrawTimes + 1))).ToString();
		}
		else
		{
			this.m_tfGameProp.gameObject.SetActive(false);
			this.m_tfGameGold.gameObject.SetActive(true);
			this.m_lbItemCount1.text = (data.Gold * Math.Pow(2.0, (double)(data.DrawTimes + 1))).ToString();
			this.m_lbItemCount3.text = (data.Gold * Math.Pow(2.0, (double)(data.DrawTimes + 1))).ToString();
		}
	}

	public void InitView()
	{
		this.refreshUI(PearlLuckDrawMgr.Instance().Data);
		base.StartCountdown();
	}

	protected override void UpdateStep()
	{
		this.m_lbCountdown.text = this.m_curStep.ToString();
	}

	protected override void OnCountdown()
	{
		PearlLuckDrawMgr.Instance().GetAward();
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().OnEnd();
		base.gameObject.SetActive(false);
	}
}
