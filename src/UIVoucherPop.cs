/*
 * Shows a voucher popup whose message depends on how it was opened. On confirm it runs an optional
 * callback, then hides and closes itself. Fields marked NguiBufField are filled by the NguiBuf
 * deserialization in Awake, which must happen before the Confirm label lookup.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIVoucherPop : UIPopBase
{
	public enum OpenType
	{
		NOVICE_AWARD = 0,
		NOVICE_LOGIN,
		OPEN_LOTTERY,
		GRADE_AWARD
	}

	private UILabel m_ConfirmLabel;
	[NguiBufField(0)]
	private UILabel m_SpecialInfo;
	[NguiBufField(1)]
	private Transform m_Confirm;
	[NguiBufField(2)]
	private Transform m_labhf;
	[NguiBufField(3)]
	private UISprite m_sphf;
	[NguiBufField(4)]
	private UISprite m_sphfq;
	private OpenType m_OpenType = OpenType.NOVICE_AWARD;
	private Action m_action;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, this.gameObject);
		m_ConfirmLabel = m_Confirm.Find("Label").GetComponent<UILabel>();
		Utils.OnClick(m_Confirm,OnCloseView);
	}

	public void InitView(OpenType openType, int voucherNum = 0 ,Action action = null)
	{
		m_OpenType = openType;
		m_action = action;
		// The CheckHFVip result sets the visibility of two elements and chooses the sprite name
		// used by m_sphfq.
		Utils.SetActive(m_labhf, Utils.CheckHFVip());
		Utils.SetActive(m_sphf, Utils.CheckHFVip());
		m_sphfq.spriteName = Utils.CheckHFVip()?"chouhuafei":"huafeiquan";
		switch (m_OpenType)
		{
		case OpenType.NOVICE_AWARD:
			// Only NOVICE_AWARD uses voucherNum, which is inserted into the localized format
			// string.
			m_SpecialInfo.text = string.Format(Localization.Get("TEXT_VOUCHERPOP_005"), voucherNum);
			break;
		case OpenType.NOVICE_LOGIN:
			m_SpecialInfo.text = Localization.Get("TEXT_VOUCHERPOP_006");
			break;
		case OpenType.OPEN_LOTTERY:
			m_SpecialInfo.text = Localization.Get("TEXT_VOUCHERPOP_007");
			break;
		case OpenType.GRADE_AWARD:
			m_SpecialInfo.text = Localization.Get("TEXT_VOUCHERPOP_009");
			break;
		default:
			break;
		}

	}

	private void OnCloseView(GameObject go)
	{
		// The callback runs first; then the object is deactivated and the base OnClose is called
		// with 0.
		if (m_action !=null)
		{
			m_action();
		}
		gameObject.SetActive(false);
		OnClose(0f);
	}

}
