/*
 * Popup that shows a contact message ending with VersionSwitch's CallQQCode, plays its frame's
 * scale tween each time it is enabled, and hides itself when the OK button is clicked.
 */
using UnityEngine;

public class UIConnectFix : UIPopView
{
    private UILabel m_content;
    private Transform m_btOk;
    private TweenScale m_ts;
    private NoticeVersionBoardViewMsg m_msg;

    private void Awake()
    {
        this.m_content = base.transform.Find("Frame/ScrollView/Content").GetComponent<UILabel>();
        this.m_btOk = base.transform.Find("Frame/btOk");
        this.m_ts = base.transform.Find("Frame").GetComponent<TweenScale>();
        this.UIListener();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.m_ts.PlayForward();
    }

    public void InitView(NoticeVersionBoardViewMsg msg)
    {
        // The message is kept, but the shown text comes only from VersionSwitch.
        this.m_msg = msg;
        this.m_content.text = "尊敬的玩家，请联系我们的客服QQ：" + Singleton<VersionSwitch>.Instance().CallQQCode;
    }

    private void UIListener()
    {
        Utils.OnClick(this.m_btOk, o => base.gameObject.SetActive(false), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
