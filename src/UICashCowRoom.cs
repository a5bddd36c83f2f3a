/*
 * Runs the cash-cow room HUD: a slide-out button panel, popups for the wiki and the sound
 * settings, the table name, and a clock. OnPush toggles m_isPop together with the tween and arrow,
 * and the wiki, settings, energy and back actions call it first. Push only ever closes the panel.
 * The clock starts at the room's entry time and is updated by server time-sync messages.
 */
using FrameWork;
using UnityEngine;

public class UICashCowRoom : UIFishingRoom
{
    [SerializeField]
    private Transform m_backButton = null;
    [SerializeField]
    private Transform m_setButton = null;
    [SerializeField]
    private Transform m_wikiButton = null;
    [SerializeField]
    private Transform m_setUnButton = null;
    [SerializeField]
    private Transform m_wikiUnButton = null;
    [SerializeField]
    private Transform m_getNuclearButton = null;
    [SerializeField]
    private Transform m_changeTableButton = null;
    [SerializeField]
    private Transform m_pushButton = null;
    [SerializeField]
    private Transform m_pushUnButton = null;
    /// <summary>
    /// The arrow is flipped vertically while the panel is out.
    /// </summary>
    [SerializeField]
    private Transform m_pushArrowTf = null;

    [SerializeField]
    private TweenPosition m_panelTween = null;

    //音乐开关部分的
    [SerializeField]
    private UIToggle m_togMusic = null;
    [SerializeField]
    private UIToggle m_togSound = null;
    [SerializeField]
    private Transform m_tickMusic = null;
    [SerializeField]
    private Transform m_tickSound = null;
    [SerializeField]
    private Transform m_closeSetBtn = null;

    [SerializeField]
    private UILabel m_lbTime = null;

    private Transform m_wikiPanel = null;
    private Transform m_setPanel = null;

    private UILabel m_labTableName = null;

    /// <summary>
    /// 房间模板类
    /// </summary>
    private RoomTemplate m_roomTemplate;

    /// <summary>
    /// True while the slide-out panel is shown; OnPush flips it.
    /// </summary>
    private bool m_isPop = false;

    protected override void InitRoom()
    {
        base.InitRoom();

        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        // Loads room template 1100, the same id this room passes when switching tables.
        TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.CheckAndGet(1100, out m_roomTemplate);

        m_isPop = false;
        m_wikiPanel = transform.Find("PopWiki");
        m_setPanel = transform.Find("PopSet");
        m_labTableName = transform.Find("Top/Table/Label").GetComponent<UILabel>();
        Utils.SetActive(m_pushUnButton, false);

        // Both popups start hidden; OpenWiki and OpenSet only call OnPush when opening, so this
        // does not toggle the panel.
        OpenWiki(false);
        OpenSet(false);
        m_labTableName.text = Singleton<CashCowMgr>.Instance().TableName;

        Utils.Register(UIGameMsgType.UINotify_Sync_ServerTime, this, OnSyncServerTime);
        // Pads both parts to two digits, so hour 9 and minute 5 show "09:05".
        m_lbTime.text = string.Format("{0:D2}:{1:D2}", Singleton<CashCowMgr>.Instance().EnterHour, Singleton<CashCowMgr>.Instance().EnterMinute);
    }

    /// <summary>
    /// Closes the panel only if it is open; calling it again has no effect.
    /// </summary>
    public void Push()
    {
        if (m_isPop)
        {
            OnPush(null);
        }
    }

    protected override void UIListener()
    {
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuitRoom);
        Utils.OnClick(m_backButton, OnCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_pushButton, OnPush, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_wikiButton, (go) =>
        {
            OpenWiki(true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_setButton, (go) =>
        {
            OpenSet(true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(m_wikiUnButton, (go) =>
        {
            OpenWiki(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_getNuclearButton, GetNuclear, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClickNoScale(m_pushUnButton, OnPush, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        //音乐开关部分监听---
        Utils.OnClick(m_togMusic.transform, (go) =>
        {
            //音乐开
            OnClickSetting(Toggle.Music);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_togSound.transform, (go) =>
        {
            //音效开
            OnClickSetting(Toggle.Sound);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClickNoScale(m_closeSetBtn, (go) =>
        {
            OpenSet(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_changeTableButton, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1100);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    private void GetNuclear(GameObject button)
    {
        OnPush(null);
        Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
    }

    #region 声音开关
    private void initSet()
    {
        // Loads the saved music and sound settings into the toggles and their tick marks each time
        // the settings popup opens.
        m_togMusic.value = Singleton<SetMgr>.Instance().Get(Toggle.Music);
        m_togSound.value = Singleton<SetMgr>.Instance().Get(Toggle.Sound);

        Utils.SetActive(m_tickMusic, m_togMusic.value);
        Utils.SetActive(m_tickSound, m_togSound.value);
    }

    private void OnClickSetting(Toggle type)//设置中音乐开关
    {
        switch (type)
        {
            case Toggle.Music:
                MusicMngr.Instance().SetMusicOnOff(m_togMusic.value);
                Utils.SetActive(m_tickMusic, m_togMusic.value);
                break;
            case Toggle.Sound:
                MusicMngr.Instance().SetMusicFxOnOff(m_togSound.value);
                Utils.SetActive(m_tickSound, m_togSound.value);
                break;
        }
    }
    #endregion

    private void OpenSet(bool open)
    {
        if (open)
        {
            // OnPush toggles the panel's state rather than always closing it.
            OnPush(null);
            initSet();
        }
        Utils.SetActive(m_setPanel, open);
    }

    private void OpenWiki(bool open)
    {
        if (open)
        {
            OnPush(null);
        }
        Utils.SetActive(m_wikiPanel, open);
    }

    private void OnPush(GameObject pop)
    {
        // Each call reverses the state, so two calls leave the panel as it was.
        m_isPop = !m_isPop;
        if (m_isPop)
        {
            m_pushArrowTf.localScale = new Vector3(1f, -1f, 1f);
            m_panelTween.PlayForward();
        }
        else
        {
            // Leaving the panel hides the un-push button.
            Utils.SetActive(m_pushUnButton, false);
            m_pushArrowTf.localScale = new Vector3(1f, 1f, 1f);
            m_panelTween.PlayReverse();
        }
    }

    private void OnCancel(GameObject button)
    {
        // Toggles the panel before showing the quit-room UI.
        OnPush(null);

        //返回大厅
        Singleton<GameMgr>.Instance().InstantiateQuitRoomUI();
    }

    void OnQuitRoom(object obj)
    {
        this.gameObject.SetActive(false);
    }

    protected override void ResetRoom(bool isReconnect)
    {
        base.ResetRoom(isReconnect);

        // The scene is reloaded for the current scene id on every reset, reconnects included.
        ChangeScene.GetSingleton().ChangeCurrentScene(Singleton<GameMgr>.Instance().CurSenceId, isReconnect);
        m_labTableName.text = Singleton<CashCowMgr>.Instance().TableName;

        // Background music is changed only on a fresh reset, not on a reconnect.
        if (!isReconnect)
        {
            Singleton<CashCowMgr>.Instance().ChangeBgMusic();
        }
    }

    void Update()
    {
        // A left click over an object named "collider" closes the slide-out panel if it is open.
        if(Input.GetMouseButtonDown(0) && UICamera.hoveredObject != null && UICamera.hoveredObject.name.Equals("collider"))
        {
            Push();
        }
    }
   
    void OnSyncServerTime(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
            return;

        // The payload is a SyncServerTime; its hour and minute replace the label using the same
        // two-digit format.
        SyncServerTime data = (SyncServerTime)obj;
        m_lbTime.text = string.Format("{0:D2}:{1:D2}", data.Hour, data.Minute);
    }

   
}
