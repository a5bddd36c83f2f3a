/*
 * Shows the win or lose panel with ResultNumber and plays the matching sound. After 3 s it either
 * opens the award popup (win) or closes itself (lose).
 */
using UnityEngine;

public class UIPearlLuckDrawResult : UIPopView
{
	public Transform m_tfWin;

	public Transform m_tfLose;

	public UILabel m_lbWinNumber;

	public UILabel m_lbLoseNumber;

	public void InitView(bool isWin)
	{
		this.m_tfWin.gameObject.SetActive(isWin);
		this.m_tfLose.gameObject.SetActive(!isWin);
		if (isWin)
		{
			this.m_lbWinNumber.text = PearlLuckDrawMgr.Instance().ResultNumber.ToString();
			MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLSETTLESUC, false);
			base.Invoke("onAward", 3f);
		}
		else
		{
			this.m_lbLoseNumber.text = PearlLuckDrawMgr.Instance().ResultNumber.ToString();
			MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLSETTLEFAIL, false);
			base.Invoke("onEnd", 3f);
		}
	}

	private void onEnd()
	{
		base.OnBackEvent(base.gameObject);
	}

	private void onAward()
	{
		// The award popup is opened before this popup closes through OnBackEvent.
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAWAWARD).GetComponent<UIPearlLuckDrawAward>().InitView();
		base.OnBackEvent(base.gameObject);
	}
}
