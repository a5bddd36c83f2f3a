/*
 * Popup that shows one of two privacy texts with a matching localized title. Both texts are loaded
 * once in Awake, and both buttons close the popup through the base back event.
 */
using System.IO;
using UnityEngine;

public class UIAgreementMsgPop : UIPopView
{
	[NguiBufField(0)]
	private Transform m_btnCloseMain;

	[NguiBufField(1)]
	private Transform m_btnConfirm;

	[NguiBufField(2)]
	private UILabel m_labContent;

	[NguiBufField(3)]
	private UILabel m_labTitle;

	[NguiBufField(4)]
	private UIScrollView m_ScrollView;

	private string m_sContent1;
	private string m_sContent2;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, gameObject);
		Utils.OnClick(m_btnCloseMain, new UIEventListener.VoidDelegate(OnClose), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_btnConfirm, new UIEventListener.VoidDelegate(OnClose), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		m_sContent1 = LoadPrivacyAgreement("UserPrivacy");
		m_sContent2 = LoadPrivacyAgreement("ChildPrivacy");
	}

	private void Start()
	{
	}

	/// <summary>
	/// Prefers the copy under the hot-fix config path and falls back to a TextAsset of the same
	/// name in Resources. When neither exists, it logs the path and returns an empty string.
	/// </summary>
	public string LoadPrivacyAgreement(string fileName)
	{
		string content;
		string path = HotFix.GetDataPath(FIX_TYPE.config) + "source/" + fileName + ".txt";
		if (File.Exists(path))
		{
			using (StreamReader reader = new StreamReader(path))
			{
				content = reader.ReadToEnd();
			}
		}
		else
		{
			TextAsset asset = Resources.Load<TextAsset>(fileName);
			if (asset == null)
			{
				Debug.LogError(path + "不存在");
				return string.Empty;
			}
			content = asset.text;
		}
		return content;
	}

	/// <summary>
	/// Type 1 shows the user text and type 2 the child text; any other value leaves both labels
	/// unchanged but still resets the scroll.
	/// </summary>
	public void IntiView(int type)
	{
		if (type == 1)
		{
			m_labContent.text = m_sContent1;
			m_labTitle.text = Localization.Get("TEXT_USERAGREEMENT_SUBTITLE1");
		}
		else if (type == 2)
		{
			m_labContent.text = m_sContent2;
			m_labTitle.text = Localization.Get("TEXT_USERAGREEMENT_SUBTITLE2");
		}
		m_ScrollView.ResetPosition();
	}

	private void OnClose(GameObject go)
	{
		base.OnBackEvent(go);
	}
}
