/*
 * Plays a short gift pop-up. On enable it shows the tip, waits 0.5 s, hides the tip and tweens the
 * gift sprite into the hall's Tomorrow anchor over 0.3 s. After 0.6 s more it hides itself,
 * broadcasts the welfare status change and closes.
 */
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UITomorrowGiftAction : UIPopBase
{
	private Transform mGiftSprite;

	private Transform mTips;

	private void Awake()
	{
		this.mGiftSprite = base.transform.Find("TweenRoot/GiftSprite");
		this.mTips = base.transform.Find("TweenRoot/Label");
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		UIPopBase.isPlaying = true;
		Utils.SetActive<Transform>(this.mTips, true);
		base.StartCoroutine(this.OnCloseView());
	}

	private IEnumerator OnCloseView()
	{
		yield return new WaitForSeconds(0.5f);
		Utils.SetActive<Transform>(this.mTips, false);
		this.MoveAndScaleTo(this.mGiftSprite.gameObject);
		// The 0.6 s wait outlasts the 0.3 s tweens, so the sprite reaches the anchor before the
		// panel hides.
		yield return new WaitForSeconds(0.6f);
		Utils.SetActive<Transform>(base.transform, false);
		Utils.Notify(UIGameMsgType.UINotify_Change_Welfare_Status, null);
		this.OnClose(0f);
		yield break;
	}

	private void MoveAndScaleTo(GameObject go)
	{
		// The target is the world position of the Tomorrow anchor on the HALLBUTTONS UI, read when
		// the tween starts.
		iTween.MoveTo(go, iTween.Hash(new object[]
		{
			"position",
			MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.HALLBUTTONS).transform.Find("Anchors/Tomorrow").position,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.easeInCubic,
			"delay",
			0f
		}));
		iTween.ScaleTo(go, iTween.Hash(new object[]
		{
			"scale",
			Vector3.one,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.easeInCubic,
			"delay",
			0f
		}));
	}
}
