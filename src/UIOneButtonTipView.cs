/*
 * A pop with one button. InitView fills the message, title and button labels from a PopObj and
 * stores its callback. The ensure button runs that callback with this pop's GameObject, then
 * OnClose hides the pop and lets UIPopBase start the next queued pop.
 */
using FrameWork;

using UnityEngine;

public class UIOneButtonTipView : UIPopBase
{
    public UIOneButtonTipView()
    {
    }

    private void Awake()
    {
        m_transform = base.transform;
        m_title = m_transform.Find("Frame/Sprite/Label").GetComponent<UILabel>();
        m_ensure = m_transform.Find("Frame/ensure").gameObject;
        m_tipMsg = m_transform.Find("Frame/TipText").GetComponent<UILabel>();
        m_btnText = m_ensure.transform.Find("Label").GetComponent<UILabel>();
        Utils.OnClick(m_ensure.transform, OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnEnsure(GameObject button)
    {
        if (m_callBack != null)
            m_callBack(base.gameObject);
        OnClose();
    }

    public void InitView(PopObj popObj)
    {
        if (popObj.args == null)
            m_tipMsg.text = Localization.Get(popObj.TextKey);
        else
            m_tipMsg.text = string.Format(Localization.Get(popObj.TextKey), popObj.args);
        // Empty title or button keys fall back to the literal strings shown, which are not passed
        // through Localization.
        m_title.text = string.IsNullOrEmpty(popObj.TitleKey) ? "TEXT_TIP" : Localization.Get(popObj.TitleKey);
        m_btnText.text = string.IsNullOrEmpty(popObj.okKey) ? "Ensure" : Localization.Get(popObj.okKey);
        m_callBack = popObj.CallBack;
    }

    private Transform m_transform;

    private GameObject m_ensure;

    private UILabel m_tipMsg;

    private UILabel m_title;

    private UILabel m_btnText;

    private NotifyCallBack m_callBack;
}
