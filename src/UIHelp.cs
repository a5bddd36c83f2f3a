/*
 * Drives the help page's button bar: a fish wiki, a CD-key redeem popup, logout, user feedback,
 * and a two-step account-deletion flow. Awake finds every child by a fixed path and binds its
 * click handler, so the prefab must contain all of these paths. OnEnable and OnDisable reset the
 * CD-key popup and its input each time the page is shown or hidden. The deletion flow goes Delete
 * button, then ConfirmDeletePanel, then ConfirmOverPanel, and only the final Yes sends the
 * request. Most exits call BackMainPanel, which fires the parent window's Cancel handler.
 */
using SimpleJson; using FrameWork;
using UnityEngine;

public class UIHelp : MonoBehaviour
{
    Transform m_pops;
    Transform m_logoutButton;
    Transform m_fishes;
    Transform m_btnUserFeedback;
    Transform m_cdkeyButton;
    Transform m_cdkeyCancel;
    Transform m_exchange;
    UIInput m_cdkey;
    Transform m_clearCDKey;
    Transform m_deleteUid;
    Transform m_teasingBtn;
    Transform m_confirmBtn;
    Transform m_teasingColseBtn;
    Transform m_confirmOverYes;
    Transform m_confirmOverNo;
    Transform m_confirmOverClose;
    Transform m_cdkeyPanel;
    Transform m_confirmDeletePanel;
    Transform m_confirmOverPanel;
    UIGrid m_grid;
    /// <summary>
    /// Starts as eDaTing until the owning window calls setType.
    /// </summary>
    private UISettingAndHelpScript.Type _type = UISettingAndHelpScript.Type.eDaTing;
    void Awake()
    {
        // Any path below that is missing gives a null, and binding its click handler then throws a
        // NullReferenceException.
        m_grid = transform.Find("ButtonGrid").GetComponent<UIGrid>();
        m_logoutButton = transform.Find("ButtonGrid/Logout");
        m_fishes = transform.Find("ButtonGrid/Fishes").GetComponent<Transform>();
        m_cdkeyButton = transform.Find("ButtonGrid/CDKey").GetComponent<Transform>();
        m_btnUserFeedback = transform.Find("ButtonGrid/UserFeedback");
        m_deleteUid = transform.Find("Delete");
        // When account deletion is off, the Delete button is hidden and the whole page moves 36
        // units left in local space, so a local x of 100 becomes 64.
        if (Singleton<VersionSwitch>.Instance().OpenDeleteAccount)
        {
            m_deleteUid.gameObject.SetActive(true);
        }
        else
        {
            m_deleteUid.gameObject.SetActive(false);
            Vector3 aa = transform.localPosition;
            aa.x = aa.x - 36;
            transform.localPosition = aa;
        }
        m_pops = transform.Find("Pops");
        m_cdkeyPanel = m_pops.Find("CDKeyInputPanel");
        m_cdkeyCancel = m_cdkeyPanel.Find("Frame/Cancel");
        m_cdkey = m_cdkeyPanel.Find("CDkey/CDkey").GetComponent<UIInput>();
        m_exchange = m_cdkeyPanel.Find("CDkey/Exchange");
        m_clearCDKey = m_cdkeyPanel.Find("CDkey/ClearKey");
        // Both confirmation panels live under Pops and must exist, because their buttons are
        // looked up on the following lines.
        if (m_confirmDeletePanel == null)
        {
            m_confirmDeletePanel = transform.Find("Pops/ConfirmDeletePanel");
        }
        if (m_confirmOverPanel == null)
        {
            m_confirmOverPanel = transform.Find("Pops/ConfirmOverPanel");
        }
        m_teasingBtn = m_confirmDeletePanel.Find("Delete/TeasingBtn");
        m_confirmBtn = m_confirmDeletePanel.Find("Delete/ConfirmBtn");
        m_teasingColseBtn = m_confirmDeletePanel.Find("Frame/Cancel");
        m_confirmOverYes = m_confirmOverPanel.Find("Delete/confirmOverYes");
        m_confirmOverNo = m_confirmOverPanel.Find("Delete/confirmOverNo");
        m_confirmOverClose = m_confirmOverPanel.Find("Frame/Cancel");

        Utils.OnClick(m_fishes, OnOpenFishs);
        Utils.OnClick(m_cdkeyButton, OnCDKeyButton);
        // Assigning UIEventListener.onClick replaces any handler already on that object rather
        // than adding to it.
        UIEventListener.Get(m_logoutButton.gameObject).onClick = OnLogout;
        UIEventListener.Get(m_exchange.gameObject).onClick = OnExchange;
        UIEventListener.Get(m_clearCDKey.gameObject).onClick = OnClearKey;
        UIEventListener.Get(m_cdkeyCancel.gameObject).onClick = OnCancelCDKey;
        UIEventListener.Get(m_deleteUid.gameObject).onClick = OnDeleteUid;
        UIEventListener.Get(m_teasingBtn.gameObject).onClick = OnTeasingBtn;
        UIEventListener.Get(m_confirmBtn.gameObject).onClick = OnConfirmBtn;
        UIEventListener.Get(m_teasingColseBtn.gameObject).onClick = OnTeasingColseBtn;
        UIEventListener.Get(m_confirmOverYes.gameObject).onClick = OnConfirmOverYes;
        UIEventListener.Get(m_confirmOverNo.gameObject).onClick = OnConfirmOverNo;
        UIEventListener.Get(m_confirmOverClose.gameObject).onClick = OnConfirmOverClose;
        Utils.OnClick(m_btnUserFeedback, o => {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
        });
    }
    /// <summary>
    /// 销毁帐号
    /// </summary>
    /// <param name="obj"></param>
    void OnDeleteUid(GameObject obj)
    {
        // Shows only the first confirmation step; nothing is sent to the server from here.
        if (m_confirmDeletePanel == null)
        {
            Debug.Log("确定删除窗口丢失");
            return;
        }
        m_confirmDeletePanel.gameObject.SetActive(true);

    }
    void OnEnable()
    {
        // Every time the page opens, the CD-key popup starts closed, and the CD-key button is
        // hidden while OpenAppraisal is on.
        m_cdkeyPanel.gameObject.SetActive(false);
        m_cdkeyButton.gameObject.SetActive(!Singleton<VersionSwitch>.Instance().OpenAppraisal);
    }
    /// <summary>
    /// Shows the logout button in the lobby type (eDaTing) and hides it in eFishing; any other
    /// value leaves it as it was.
    /// </summary>
    public void setType(UISettingAndHelpScript.Type type)
    {
        _type = type;

        if (_type == UISettingAndHelpScript.Type.eDaTing)
        {
            Utils.SetActive(m_logoutButton, true);
        }
        else if (_type == UISettingAndHelpScript.Type.eFishing)
        {
            Utils.SetActive(m_logoutButton, false);
        }
    }

    void OnDisable()
    {
        // Clears the typed key so that it does not reappear the next time the page opens.
        m_cdkey.value = string.Empty;
    }

    void OnOpenFishs(GameObject bu)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHINGWIKI);
    }

    /// <summary>
    /// Does not log out directly; it asks GameMgr to create the logout confirmation UI.
    /// </summary>
    void OnLogout(GameObject bt)
    {
        Singleton<GameMgr>.Instance().InstantiateLogOutGameUI();
    }
    /// <summary>
    /// 玩家退出游戏
    /// </summary>
    void OnLogout()
    {
        Singleton<GameMgr>.Instance().Logout();
    }
    void OnCDKeyButton(GameObject button)
    {
        m_cdkeyPanel.gameObject.SetActive(true);
    }

    void OnExchange(GameObject ex)
    {
        // Only an exactly empty value shows the cdkey_noExist pop; any other text, spaces
        // included, is sent together with the TalkingData device id.
        string cdkey = m_cdkey.value;
        if (cdkey == string.Empty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("cdkey_noExist");
            return;
        }

        MonoSingleton<NetMgr>.Instance().RequestExchangeCDkey(cdkey, MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
    }

    void OnClearKey(GameObject clear)
    {
        m_cdkey.value = string.Empty;
    }

    /// <summary>
    /// Clears the key before hiding the popup, so a reopened popup starts empty.
    /// </summary>
    void OnCancelCDKey(GameObject cancel)
    {
        m_cdkey.value = string.Empty;
        m_cdkeyPanel.gameObject.SetActive(false);
    }


    /// <summary>
    /// OnTeasingColseBtn already hides the delete panel and calls BackMainPanel, so the main panel
    /// handler runs twice before the feedback UI opens.
    /// </summary>
    void OnTeasingBtn(GameObject obj)
    {
        OnTeasingColseBtn(obj);
        BackMainPanel();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
    }

    /// <summary>
    /// Moves from the first confirmation step to the second by swapping which panel is visible.
    /// </summary>
    void OnConfirmBtn(GameObject obj)
    {
        m_confirmDeletePanel.gameObject.SetActive(false);
        Utils.SetActive(m_confirmOverPanel, true);
    }

    void OnTeasingColseBtn(GameObject obj)
    {
        m_confirmDeletePanel.gameObject.SetActive(false);
        BackMainPanel();

    }
    /// <summary>
    /// Reaches into the parent for Frame/Cancel and calls its onClick delegate directly, passing
    /// this page's GameObject. This needs the parent to have that child with a handler already
    /// assigned, otherwise it throws.
    /// </summary>
    void BackMainPanel()
    {
        //打开主界面
        UIEventListener.Get(this.transform.parent.Find("Frame/Cancel").gameObject).onClick(this.gameObject);
    }

    /// <summary>
    /// Sends the request with 1 as the second argument, posts PauseAutoFire with false, then closes
    /// through OnConfirmOverClose. That close path calls BackMainPanel itself, so BackMainPanel
    /// runs twice.
    /// </summary>
    void OnConfirmOverYes(GameObject obj)
    {
        MonoSingleton<NetMgr>.Instance().OnRestoreUid(gameObject, 1, null);
        Utils.Notify(UIGameMsgType.UINotify_PauseAutoFire, false);
        OnConfirmOverClose(obj);
        BackMainPanel();
    }
    void OnConfirmOverNo(GameObject obj)
    {
        Utils.SetActive(m_confirmOverPanel, false);
        BackMainPanel();
    }
    /// <summary>
    /// The close button behaves exactly like No: it hides the panel and returns to the main panel.
    /// </summary>
    void OnConfirmOverClose(GameObject obj)
    {
        OnConfirmOverNo(obj);
    }

}
