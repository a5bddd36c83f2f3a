/*
 * Base view for a fishing room. It connects the auto-fire toggle, the seat panels and a click
 * collider to the game's message system and to GameMgr. Awake finds the scene objects, registers
 * the message handlers and then calls the InitRoom and UIListener hooks. EnterRoom fills
 * GameMgr.UIPlayerList from this view's Player_ objects before refreshing the seats. Clicks and
 * presses on the collider are only forwarded as notifications. Disabling the object turns the
 * toggle off, hides every seat and calls LeaveRoom.
 */
using FrameWork;
using UnityEngine;

public class UIFishingRoom : MonoBehaviour
{
    protected Transform m_players;
    protected UIToggle m_autoFire;

    protected Transform m_mainCamera;

    protected Transform m_shooters;

    protected Transform m_collider;

    /// <summary>
    /// Toggle value saved by PauseAutoFire and restored by ResumeAutoFire; false until a pause
    /// happens.
    /// </summary>
    protected bool m_bAutoFireState = false;

    private void Awake()
    {
        m_players = transform.Find("Players");
        // The right-panel toggle is used first; the root-level AutoFire is the fallback and must
        // exist, or the GetComponent call throws.
        Transform rightAutoFire = transform.Find("Right/RightPannel/AutoFire");
        if (rightAutoFire != null)
        {
            m_autoFire = rightAutoFire.GetComponent<UIToggle>();
        }
        else
        {
            m_autoFire = transform.Find("AutoFire").GetComponent<UIToggle>();
        }
        m_collider = transform.Find("collider");

        m_mainCamera = GameObject.Find("MainCamera").transform;
        m_shooters = GameObject.Find("Shooters").transform;

        Utils.Register(UIGameMsgType.UINotify_New_Player_Enter, this, OnNewOneEnter);
        Utils.Register(UIGameMsgType.UINotify_Player_Quit, this, OnSomeOneQuit);
        Utils.Register(UIGameMsgType.UINotify_AutoFire, this, OnCancelAutoFire);
        Utils.Register(UIGameMsgType.UINotify_Unlock_AutoFire, this, OnRefreshAutoFire);
        Utils.Register(UIGameMsgType.UINotify_PauseAutoFire, this, OnNotifyPauseAutoFire);
        Utils.OnClick(m_autoFire.transform, OnAutoFire, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        InitRoom();
        UIListener();
        UIEventListener.Get(m_collider.gameObject).onClickNoChangeScare = OnClickFire;
        UIEventListener.Get(m_collider.gameObject).onPress = OnPressFire;
    }

    private void OnPressFire(GameObject go, bool state)
    {
        Utils.Notify(UIGameMsgType.UINotify_PressFire, state);
    }

    private void OnClickFire(GameObject go)
    {
        Utils.Notify(UIGameMsgType.UINotify_ClickFire, null);
    }

    protected virtual void InitRoom()
    {

    }

    protected virtual void UIListener()
    {

    }

    public void EnterRoom(bool isReconnet)
    {
        // Turns the camera 180 degrees about its view axis when GameMgr reports a rotated layout,
        // otherwise sets it back to 0.
        m_mainCamera.localEulerAngles = new Vector3(0, 0, Singleton<GameMgr>.Instance().IsRotated ? 180 : 0);
        // Seat i is bound to the Player_ object named by GetPlayerPos(i); all four entries are
        // filled before OnRefreshPlayer indexes them.
        for (int i = 0; i < 4; i++)
        {
            Singleton<GameMgr>.Instance().UIPlayerList[i] =
                m_players.Find("Player_" + Singleton<GameMgr>.Instance().GetPlayerPos(i)).GetComponent<UIPlayer>();
        }

        ChangeScene.GetSingleton().ChangeCurrentScene(Singleton<GameMgr>.Instance().CurSenceId, isReconnet);
        OnRefreshPlayer(isReconnet);
        ResetRoom(isReconnet);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_EnterNewRoom, null);
    }
    protected virtual void ResetRoom(bool isReconnnet)
    {

    }

    /// <summary>
    /// ResetView runs before LeaveRoom and catches its own exceptions, so LeaveRoom still runs if
    /// the reset fails.
    /// </summary>
    void OnDisable()
    {
        ResetView();
        LeaveRoom();
    }

    protected virtual void LeaveRoom()
    {

    }

    /// <summary>
    /// 解锁自动炮
    /// </summary>
    /// <param name="obj"></param>
    void OnRefreshAutoFire(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        // A null message counts as locked; the lock hides when Bag.Check(6075) passes or the
        // message carries true.
        bool bUnLock = obj == null ? false : (bool)obj;
        bool state = Singleton<Bag>.Instance().Check(6075) || bUnLock;
        m_autoFire.transform.Find("lock").gameObject.SetActive(!state);
    }
    void OnCancelAutoFire(object obj)
    {
        // Checks activeSelf rather than activeInHierarchy, so unlike the other handlers it still
        // applies when only a parent is inactive.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (obj == null)
            return;

        m_autoFire.value = (bool)obj;
    }
    void OnNotifyPauseAutoFire(object obj)
    {
        bool pause = (bool)obj;
        if (pause)
        {
            PauseAutoFire();
        }
        else
        {
            ResumeAutoFire();
        }
    }

    /// <summary>
    /// 暂停自动炮
    /// </summary>
    public void PauseAutoFire()
    {
        // Saves the current toggle first so ResumeAutoFire can restore it; pausing twice in a row
        // saves the already-forced false.
        m_bAutoFireState = m_autoFire.value;
        OnCancelAutoFire(false);
        Utils.Notify(UIGameMsgType.UINotify_AutoFire, false);
    }

    /// <summary>
    /// 恢复自动炮
    /// </summary>
    public void ResumeAutoFire()
    {
        OnCancelAutoFire(m_bAutoFireState);
        Utils.Notify(UIGameMsgType.UINotify_AutoFire, m_bAutoFireState);
    }
    void OnRefreshPlayer(bool isReconnet)
    {
        // Refreshes the lock first, then visits each UI seat. An occupied seat that was hidden is
        // shown and initialised with true as the second argument. A visible seat is initialised
        // again with false, and an empty seat is hidden.
        if (!gameObject.activeInHierarchy) return;
        GameMgr gm = Singleton<GameMgr>.Instance();
        OnRefreshAutoFire(null);
        var players = gm.PlayerList;
        for (int i = 0; i < gm.UIPlayerList.Count; i++)
        {
            if (players.ContainsKey(i))
            {
                if (gm.UIPlayerList[i].gameObject.activeInHierarchy == false)
                {
                    gm.UIPlayerList[i].gameObject.SetActive(true);
                    gm.UIPlayerList[i].InitPlayer(i, true, isReconnet, false);
                }
                else
                {
                    gm.UIPlayerList[i].InitPlayer(i, false, isReconnet, false);
                }

            }
            else
            {
                gm.UIPlayerList[i].gameObject.SetActive(false);
            }
        }

        Utils.Notify(UIGameMsgType.UINotify_AutoFire, m_autoFire.value);
    }

    void OnAutoFire(GameObject button)
    {
        // Room 1100 first calls Push on its UICashCowRoom component, which must be on this object.
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            transform.GetComponent<UICashCowRoom>().Push();
        }
        // Without the bag item the click is undone: the toggle goes back to off and the gold
        // recharge selection opens, with no auto-fire broadcast.
        bool b = Singleton<Bag>.Instance().Check(6075);
        if (b)
        {
            Utils.Notify(UIGameMsgType.UINotify_AutoFire, m_autoFire.value);
        }
        else
        {
            m_autoFire.value = false;
            MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
        }
    }

    void OnSomeOneQuit(object obj)
    {
        if (!gameObject.activeInHierarchy) return;
        if (obj == null)
            return;
        // The message carries the seat index directly, while OnNewOneEnter gets a Player and uses
        // its ChairId.
        int ID = (int)obj;
        Singleton<GameMgr>.Instance().UIPlayerList[ID].gameObject.SetActive(false);
    }

    void OnNewOneEnter(object obj)
    {
        if (!gameObject.activeInHierarchy) return;
        if (obj == null)
            return;
        Player p = (Player)obj;
        Singleton<GameMgr>.Instance().UIPlayerList[p.ChairId].gameObject.SetActive(true);
        Singleton<GameMgr>.Instance().UIPlayerList[p.ChairId].InitPlayer(p.ChairId, true, false, true);
    }

    protected virtual void ResetView()
    {
        try
        {
            m_autoFire.value = false;
            SetPlayerList();
            ResetRoom();
        }
        catch
        {

        }
    }

    /// <summary>
    /// Parameterless overload used by ResetView, separate from the virtual ResetRoom(bool) that
    /// EnterRoom calls; it closes two panels that may be open over the room.
    /// </summary>
    private void ResetRoom()
    {
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.PANELHEBAOSLE);
        // 关闭图鉴界面
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIFISHINGWIKI);
    }

    void SetPlayerList()
    {
        for (int i = 0; i < Singleton<GameMgr>.Instance().UIPlayerList.Count; i++)
        {
            Singleton<GameMgr>.Instance().UIPlayerList[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// RobotMgr is advanced from this view's Update, so it advances only while the room object is
    /// active and enabled.
    /// </summary>
    void Update()
    {
        Singleton<RobotMgr>.Instance().Update();
    }
}
