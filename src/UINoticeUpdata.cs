/*
 * Notice popup with OK and contact-support buttons: Awake finds its widgets by child path and
 * wires the buttons, OnEnable replays the frame's scale tween on each showing, and initView fills
 * the scrolling text.
 */
using UnityEngine;

public class UINoticeUpdata : UIPopView
{
    #region private field

    private UILabel m_content;

    private Transform m_contacCSBt;
    private Transform m_okBt;
    private TweenScale m_ts;

    #endregion

    #region override method

    void Awake()
    {
        m_content = base.transform.Find("Frame/ScrollView/Content").GetComponent<UILabel>();
        m_contacCSBt = base.transform.Find("Frame/contacCSBt");
        m_okBt = base.transform.Find("Frame/OkBt");
        m_ts = base.transform.Find("Frame").GetComponent<TweenScale>();

        UIListener();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        m_ts.PlayForward();
    }

    #endregion

    #region private method

    void UIListener()
    {
        // Contact opens the feedback UI and then hides this notice; OK only hides it.
        Utils.OnClick(m_contacCSBt, (o) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
            this.gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_okBt, (o) =>
        {
            this.gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    #endregion

    #region public method

    /// <summary>
    /// 初始化信息
    /// </summary>
    public void initView(string content)
    {
        m_content.text = content;
        // With the VersionSwitch flag on, both buttons stay. Otherwise contact is hidden and OK
        // moves to the title's x so it sits centred alone.
        if (Singleton<VersionSwitch>.Instance().ShowContactCustomerInFix)
        {
            return;
        }
        m_contacCSBt.gameObject.SetActive(false);
        Vector3 temp = m_okBt.localPosition;
        temp.x = base.transform.Find("Frame/Title").localPosition.x;
        m_okBt.localPosition = temp;
    }

    #endregion


}
