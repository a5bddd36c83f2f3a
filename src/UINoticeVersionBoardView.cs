/*
 * Version-update board. NoticeVersionBoardViewMsg bundles content, force flag, download link and
 * continue action so they can be handed to another view. UINoticeVersionBoardView shows the
 * content, sends its stored link through Utils.Notify when download is pressed, and runs a stored
 * action on continue. InitView decides what continue does.
 */
using System;
using UnityEngine;

public class NoticeVersionBoardViewMsg
{
    public string content;
    public bool isForceUpdate = false;

    public string updataLink = "https://www.baidu.com";

    public Action action;

    public NoticeVersionBoardViewMsg(string content, bool isForceUpdate = false, string updataLink = "https://www.baidu.com", Action action = null)
    {
        this.content = content;
        this.isForceUpdate = isForceUpdate;
        this.updataLink = updataLink;
        this.action = action;
    }
}

public class UINoticeVersionBoardView : UIPopView
{
    #region private field

    private UILabel m_content;

    private Transform m_continueBt;
    private Transform m_downloadBt;
    private TweenScale m_ts;

    string m_updateLink = null;
    Action m_continueGameAction;

    #endregion

    #region override method

    void Awake()
    {
        m_content = base.transform.Find("Frame/ScrollView/Content").GetComponent<UILabel>();
        m_continueBt = base.transform.Find("Frame/ContinueBt");
        m_downloadBt = base.transform.Find("Frame/DownloadBt");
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
        Utils.OnClick(m_continueBt, (o) =>
        {
            // The action is null when none was given, and the button then does nothing; continue
            // never closes the board itself.
            if (m_continueGameAction != null)
            {
                m_continueGameAction();
            }
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_downloadBt, (o) =>
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_Url, m_updateLink);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    #endregion

    #region public method

    /// <summary>
    /// 初始化信息
    /// </summary>
    public void InitView(string content, bool isForceUpdate = false, string updataLink = "https://www.baidu.com", Action action = null)
    {
        m_content.text = content;
        m_updateLink = updataLink;
        // Contact mode relabels continue and returns early, so a forced update does not hide it
        // and the caller's action is not stored directly.
        if (Singleton<VersionSwitch>.Instance().ShowContactCustomerInFix)
        {
            m_continueBt.Find("Label").GetComponent<UILabel>().text = "联系客服";
            m_continueGameAction = () =>
            {
                // Depending on the flag, the contact button opens the call view, or it opens the
                // connect-fix view with a rebuilt message.
                if (Singleton<VersionSwitch>.Instance().OpenCallQQVipLimit)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UICALLQQ);
                }
                else
                {
                    // The captured arguments are repacked so the connect-fix view receives the
                    // same content, flag, link and action.
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UICONNECTFIX).GetComponent<UIConnectFix>().InitView(new NoticeVersionBoardViewMsg(content, isForceUpdate, updataLink, action));
                }
            };
            return;
        }
        // Forced updates leave only download, moved to the title's x.
        if (isForceUpdate)
        {
            m_continueBt.gameObject.SetActive(false);
            Vector3 temp = m_downloadBt.localPosition;
            temp.x = base.transform.Find("Frame/Title").localPosition.x;
            m_downloadBt.localPosition = temp;
        }
        m_continueGameAction = action;
    }

    #endregion


}
