/*
 * Drives a two-button confirm popup. Awake looks up its labels and buttons by child path and wires
 * both buttons; InitView copies text keys and callbacks from a PopObj. Either button hides the
 * popup first, then calls its callback with the popup's GameObject.
 */
using UnityEngine;

public class UIActivePopView : MonoBehaviour {
    private Transform m_transform;
	private GameObject m_cancel;
	private GameObject m_ensure;
	private UILabel m_tipMsg;
	private NotifyCallBack m_callBack;
	private NotifyCallBack m_callBackOnCancel;
	private UILabel m_okLabel;
	private UILabel m_cancelLabel;
	private UILabel m_titleLabel;
	
	void Awake()
	{
		m_transform = transform;
		m_cancel = m_transform.Find("TweenRoot/Cancel").gameObject;
		m_ensure = m_transform.Find("TweenRoot/Ensure").gameObject;
		
        // The cancel label and the title are optional and stay null when absent. Cancel, Ensure,
        // the Ensure label and TipMsg must exist, or the lookup throws.
        if(m_transform.Find("TweenRoot/Cancel/Label"))
		    m_cancelLabel = m_transform.Find("TweenRoot/Cancel/Label").GetComponent<UILabel>();
		m_okLabel = m_transform.Find("TweenRoot/Ensure/Label").GetComponent<UILabel>();
		m_tipMsg = m_transform.Find("TweenRoot/TipMsg").GetComponent<UILabel>();
		if (m_transform.Find("TweenRoot/Sprite/Label"))
		{
			m_titleLabel = m_transform.Find("TweenRoot/Sprite/Label").GetComponent<UILabel>();
		}

		Utils.OnClick(m_cancel.transform, OnCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_ensure.transform, OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	private void OnCancel(GameObject button)
	{
		gameObject.SetActive(false);

		if (m_callBackOnCancel != null)
			m_callBackOnCancel(gameObject);
	}
    
	private void OnEnsure(GameObject button)
	{
		gameObject.SetActive(false);

		if (m_callBack != null)
			m_callBack(gameObject);
	}

	public void InitView(PopObj popObj)
	{
		Init(popObj);
	}
	
	void Init(PopObj popObj)
	{
		if (popObj.args == null)
		{
			m_tipMsg.text = Localization.Get(popObj.TextKey);
		}
		else
		{
			// With args, the localized text is used as a format string: "{0} left" with the arg 3
			// gives "3 left".
			m_tipMsg.text = string.Format(Localization.Get(popObj.TextKey), popObj.args);
		}

		// Missing keys fall back to fixed literal text that is not passed through
		// Localization.Get.
		m_okLabel.text = string.IsNullOrEmpty(popObj.okKey) ? "Ensure" : Localization.Get(popObj.okKey);
		if (m_cancelLabel != null)
		{
			m_cancelLabel.text = string.IsNullOrEmpty(popObj.cancelKey) ? "Cancel" : Localization.Get(popObj.cancelKey);
		}
		if (m_titleLabel != null)
		{
			m_titleLabel.text = string.IsNullOrEmpty(popObj.TitleKey) ? "TEXT_TIP" : Localization.Get(popObj.TitleKey);
		}
		// Both callbacks are replaced on each Init, so a reused popup never keeps the previous
		// caller's handlers.
		m_callBack = popObj.CallBack;
		m_callBackOnCancel = popObj.CallBackOnCancel;
	}
}
