/*
 * Shows a finger marker and a touch area over a target. A touch on that area or on the mask closes
 * the layer. The close then runs the follow-up for the current GuideStep. InitView sets the step
 * and position; OnClose uses the step once and then resets it to None.
 */
using UnityEngine;
using FrameWork;

public class UIGuideLayer : UIActionBase
{
	public Transform m_tfFinger;
	public Transform m_touchArea;
	public Transform m_tfMask;

	public enum GuideStep
	{
		None,
		FiveBill,
	}
	private GuideStep m_guideStep = GuideStep.None;

	void Awake()
	{
		m_bShowMask = false;

		Utils.OnClick(m_touchArea, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_tfMask, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public void InitView(Transform target, GuideStep step)
	{
		// Converts a scene object's world position into the UI camera's world space so the finger
		// lines up with it on screen.
		Vector3 uiPos = SceneToUiPos(target.position);
		InitView(uiPos, step);
	}

	public void InitView(Vector3 targetPos, GuideStep step)
	{
		Debug.Log("UIGuideLayer.InitView: " + step);
		m_guideStep = step;
		m_tfFinger.position = targetPos;
		m_touchArea.position = targetPos;
	}

	Vector3 SceneToUiPos(Vector3 scenePositon)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(scenePositon);
		// Screen z is zeroed so the UI camera converts at its own near depth, not at the scene
		// object's distance.
		screenPos.z = 0;
		Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
		return worldPos;
	}

	void OnClose(object obj)
	{
		OnBackEvent(obj);	// 返回按钮

		// For FiveBill, progress 1 opens the five-yuan bill view and progress 2 opens the
		// phone-bill view; any other progress opens nothing.
		switch (m_guideStep)
		{
			case GuideStep.FiveBill:
				AddAction(delegate
				{
					// 执行这次消息时才获取数据，中间有可能领过奖，数据更新
					GetFiveBillInfo getInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();
					if(getInfo != null && getInfo.fiveBillInfo != null)
					{
						if(getInfo.fiveBillInfo.progress == 1)
						{
							MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FIVEYUANBILL).GetComponent<UIFiveYuanBill>().initView(getInfo.fiveBillInfo);
						}
						else if(getInfo.fiveBillInfo.progress == 2)
						{
							MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETPHONEBILL).GetComponent<UIGetPhoneBill>().initView(0);
						}
					}
				});
				break;
		}

		// Resetting the step means a second close runs no follow-up until InitView sets a new
		// step.
		m_guideStep = GuideStep.None;
	}
}
