/*
 * Shows the award popup after a win. InitView plays a sound, two particle systems and the entry
 * animation, and shows the amount before this win. After 4 s, playEndAnim switches to the doubled
 * amount and plays the closing animation. After 3 more seconds, onEnd either opens the draw-again
 * screen or shows the final awards. Each step reads PearlLuckDrawMgr.Data again.
 */
using System;
using FrameWork;
using UnityEngine;

public class UIPearlLuckDrawAward : UIPopView
{
	[NguiBufField(new int[]
	{
		0
	})]
	private UISprite m_spItemIcon1;

	[NguiBufField(new int[]
	{
		1
	})]
	private UILabel m_lbItemCount1;

	[NguiBufField(new int[]
	{
		2
	})]
	private UISprite m_spItemIcon2;

	[NguiBufField(new int[]
	{
		3
	})]
	private UILabel m_lbItemCount2;

	[NguiBufField(new int[]
	{
		4
	})]
	private Transform m_bg1;

	[NguiBufField(new int[]
	{
		5
	})]
	private Transform m_bg2;

	[NguiBufField(new int[]
	{
		6
	})]
	private ParticleSystem m_ps1;

	[NguiBufField(new int[]
	{
		7
	})]
	private ParticleSystem m_ps2;

	[NguiBufField(new int[]
	{
		8
	})]
	private TweenPosition m_tweenPos;

	[NguiBufField(new int[]
	{
		9
	})]
	private TweenPosition m_tweenPosParticle;

	[NguiBufField(new int[]
	{
		10
	})]
	private Animator m_animator1;

	[NguiBufField(new int[]
	{
		11
	})]
	private Animator m_animator2;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
	}

	/// <summary>
	/// The exponent is DrawTimes-1, floored at 0. With Gold 100 and DrawTimes 2 this shows 200, and
	/// playEndAnim later shows 100×2²=400; DrawTimes 0 shows the plain amount.
	/// </summary>
	private void refreshAward(PearlOysterData data)
	{
		int num = 0;
		if (data.DrawTimes > 0)
		{
			num = data.DrawTimes - 1;
		}
		if (data.StakeCount > 0)
		{
			Utils.SetIcon(this.m_spItemIcon1, data.StakeItemId, 1, -1, false);
			this.m_lbItemCount1.text = (data.StakeCount * Math.Pow(2.0, (double)num)).ToString();
		}
		else
		{
			// The gold amount is cut to an int and also passed as the count when setting the icon
			// for item 1001.
			int num2 = (int)(data.Gold * Math.Pow(2.0, (double)num));
			Utils.SetIcon(this.m_spItemIcon1, 1001, num2, -1, false);
			this.m_lbItemCount1.text = num2.ToString();
		}
	}

	public void InitView()
	{
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLAWARDSHOW, false);
		this.refreshAward(PearlLuckDrawMgr.Instance().Data);
		this.m_ps1.Play();
		this.m_ps2.Play();
		this.m_animator1.Play("Luckydraw award_anim_01");
		base.Invoke("playEndAnim", 4f);
	}

	private void playEndAnim()
	{
		PearlOysterData data = PearlLuckDrawMgr.Instance().Data;
		if (data.StakeCount > 0)
		{
			this.m_lbItemCount1.text = (data.StakeCount * Math.Pow(2.0, (double)data.DrawTimes)).ToString();
		}
		else
		{
			this.m_lbItemCount1.text = (data.Gold * Math.Pow(2.0, (double)data.DrawTimes)).ToString();
		}
		this.m_animator1.Play("UIpearlLuckDrawAward_over_01");
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLAWARDCLOSE, false);
		base.Invoke("onEnd", 3f);
	}

	private void onUIEnter()
	{
		this.m_tweenPosParticle.PlayForward();
	}

	private void onEnd()
	{
		// Under three rounds another draw is offered; at three, matching the "/3" turn label, the
		// final awards are shown and the main screen ends.
		if (PearlLuckDrawMgr.Instance().Data.DrawTimes < 3)
		{
			MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAWAGAIN).GetComponent<UIPearlLuckDrawAgain>().InitView();
		}
		else
		{
			PearlLuckDrawMgr.Instance().ShowWinAwards();
			MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().OnEnd();
			// Sends UINotify_PauseAutoFire with false once the series is over.
			Utils.Notify(UIGameMsgType.UINotify_PauseAutoFire, false);
		}
		base.gameObject.SetActive(false);
	}
}
