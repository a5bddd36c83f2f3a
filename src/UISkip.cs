/*
 * Shows a loading screen with a texture and one of two logos. Set(true) fakes progress by raising
 * the load bar 0.04 every 0.05 s until it reaches 1, then hides the object.
 */
using UnityEngine;

public class UISkip : MonoBehaviour {
	private Transform mTransformLoadScene;
	private UILoadScene mLoadScene;
	private float percent;
	void Awake()
	{
		mTransformLoadScene = transform.Find("PriLoadScene");
		mLoadScene = mTransformLoadScene.GetComponent<UILoadScene>();
		UITexture _ut = transform.Find("Texture").GetComponent<UITexture>();
		_ut.mainTexture = Resources.Load<Texture2D> (MonoSingleton<UIMgr>.Instance().GetHpLoadTex()) as Texture2D;


		Transform hpLogoOff = transform.Find ("Logo");
		Transform hpLogoLeftOn = transform.Find ("LogoLeft");

		if (FrameWork.Define.HpName == 1) {
			Utils.SetActive (hpLogoOff, false);
			Utils.SetActive (hpLogoLeftOn, true);
		} else {
			Utils.SetActive (hpLogoOff, true);
			Utils.SetActive (hpLogoLeftOn, false);
		}

	}

	public void Set(bool b)
	{
		percent = 0;
		if(b)
		{
			InvokeRepeating("Skip",0.01f,0.05f);
		}else {
			mLoadScene.SetPress (percent);
		}
	}

	private void Skip()
	{
		mLoadScene.SetPress (percent);
		if(percent >= 1)
		{
			gameObject.SetActive(false);
			CancelInvoke("Skip");
		}
		// The increment comes after the check, so the last tick shows a full bar before the object
		// hides.
		percent = Mathf.Clamp(percent + 0.04f , 0 , 1);
	}
}
