/*
 * Keeps the shared session state for the game client: the local player, players keyed by chair id,
 * room, table and scene ids, and whether a game is in progress. AddPlayer and RefreshPlyerList
 * fill PlayerList, while the robot methods switch the IsRobot flag and keep RobotMgr in step.
 * Quit, logout and room-change flows show confirmation pops or run NetMgr and SceneLoadManager
 * calls in a fixed order. Logout clears the session, runs the registered logout callbacks and
 * loads the Login scene. A small message hub maps each UIGameMsgType to callbacks tied to Unity
 * objects. GetScreenSize derives the visible world size from the main camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;
using UnityEngine.SceneManagement;
using SimpleJson;

public class GameMgr : Singleton<GameMgr>
{
    /// <summary>
    /// The local player. InitPlayer creates it, Logout sets it to null, and the chair-based helpers
    /// return false or leave values unchanged while it is null.
    /// </summary>
    FrameWork.Player m_player;
    public Dictionary<int, FrameWork.Player> PlayerList { get; set; }
    public Dictionary<int, UIPlayer> UIPlayerList { get; set; }

    /// <summary>
    /// A multicast delegate built by AddIntoLogoutDelegate and invoked during Logout.
    /// </summary>
    private Action m_LogoutDeleg;
    

    public EN_SCENE_TYPE CurScene
    {
        get
        {
            // Names not listed here, including any new scene, fall through to FISHING.
            switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
            {
                case "Loading":
                    return EN_SCENE_TYPE.LOADING;
                case "Login":
                    return EN_SCENE_TYPE.LOGIN;
                case "MainMenu":
                    return EN_SCENE_TYPE.HALL;
                case "FishGame":
                    return EN_SCENE_TYPE.FISHING;
                case "MajorGame":
                    return EN_SCENE_TYPE.MAJOR;
                case "PopGame":
                    return EN_SCENE_TYPE.POP;
                default:
                    return EN_SCENE_TYPE.FISHING;
            }
        }
    }

    public EN_SCENE_TYPE PreScene
    {
        get 
        {

            // Uses the same name mapping as CurScene, applied to the previous scene recorded by
            // SceneLoadManager.
            switch (MonoSingleton<SceneLoadManager>.Instance().PreSceneName)
            {
                case "Loading":
                    return EN_SCENE_TYPE.LOADING;
                case "Login":
                    return EN_SCENE_TYPE.LOGIN;
                case "MainMenu":
                    return EN_SCENE_TYPE.HALL;
                case "FishGame":
                    return EN_SCENE_TYPE.FISHING;
                case "MajorGame":
                    return EN_SCENE_TYPE.MAJOR;
                case "PopGame":
                    return EN_SCENE_TYPE.POP;
                default:
                    return EN_SCENE_TYPE.FISHING;
            }
        }
    }

    private int m_curSenceId;

    public bool IsPlaying { get; set; }

    public void InitPlayer()
    {
        m_player = new FrameWork.Player();
        m_player.IsPlayer = true;
    }

    public FrameWork.Player Self
    {
        get
        {
            return m_player;
        }
    }

    FrameWork.GameType m_roomKind;
    public FrameWork.GameType RoomKindId
    {
        get { return m_roomKind; }
        // Changes are dropped while IsPlaying is true. For example, setting Major_Room during a
        // game leaves the old kind in place until IsPlaying is cleared, as ChangeRoom and Logout
        // do.
        set
        {
            if (value != m_roomKind)
            {
                if (!IsPlaying)
                    m_roomKind = value;
            }

        }
    }
    public GameMgr()
    {
        PlayerList = new Dictionary<int, FrameWork.Player>();
        UIPlayerList = new Dictionary<int, UIPlayer>();
        IsPlaying = false;
    }

    int m_tableId;
    public int TableId
    {
        get { return m_tableId; }
        set { m_tableId = value; }
    }

    int m_roomId;
    public int RoomId
    {
        get { return m_roomId; }
        set
        {
            // Negative ids are ignored, so the previous value stays.
            if (value >= 0)
                m_roomId = value;
        }
    }

    public bool IsRotated
    {
        get
        {
            // True when the local player sits in chair 2 or 3. GetPlayerPos uses this to swap
            // chair halves.
            if (m_player != null)
                return m_player.ChairId > 1;

            return false;
        }
    }

    /// <summary>
    /// Returns true when chairID is in the other half from the local player. With the local player
    /// in chair 0 or 1, chairs 2 and 3 give true. With the local player in 2 or 3, chairs 0 and 1
    /// give true. With no local player it returns false.
    /// </summary>
    public bool IsUpSeat(int chairID)
    {
        bool result = false;

        if (m_player != null)
        {
            if (m_player.ChairId > 1)
            {
                if (chairID < 2)
                {
                    result = true;
                }
            }
            else
            {
                if (chairID > 1)
                {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Depends only on the given chair, not on where the local player sits.
    /// </summary>
    public bool NeedRotate(int chairId)
    {
        if (chairId > 1) return true;
        return false;
    }

    public int GetPlayerPos(int chairId)
    {
        // When rotated, the halves swap: 0→2, 1→3, 2→0, 3→1. In that case chairId must be 0 to 3
        // or the array index throws. When not rotated, the chair id is returned unchanged.
        int[] chairArr = { 2, 3, 0, 1 };
        return IsRotated ? chairArr[chairId] : chairId;
    }

    public bool CheckUserPlayerChairId(int chairId)
    {
        if (m_player == null) return false;
        if (m_player.ChairId == chairId) return true;
        return false;
    }

    public void ClrearList()
    {
        PlayerList.Clear();
    }

    public void Logout()
    {
        // State is cleared before the callbacks run, so callbacks see an empty session.
        m_player = null;

        ClrearList();

        m_curSenceId = 0;

        IsPlaying = false;

        UIMainScene.BackFromAnotherGame = GameType.Room_Max;

        // A throwing callback is logged, and the finally block still loads the Login scene in
        // every case.
        try
        {
            if (null != m_LogoutDeleg)
            {
                m_LogoutDeleg();
            }
        }
        catch (System.Exception ex)
        {
            TimeDebug.Log("LogOut Exception" + ex);
        }
        finally
        {
            MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("Login");
        }
    }



    public void InstantiateQuitGameUI()
    {
        // Only one two-button pop can be open at a time. Confirming quits the application unless
        // VERSION_TYPE is Cptest.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.TWOBUTTONPOPVIEW))
        {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button2PopViewButtonSpecial;
            popObj.TextKey = "TEXT_LEAVE_GAME";
            popObj.CallBack = (object o) => {
                if (Define.VERSION_TYPE != VersionType.Cptest)
                {
                    Application.Quit();
                }
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
        }

    }
    public void InstantiateLogOutGameUI()    {
        // A pending tomorrow award takes priority. The award view opens in LEAVE_GAME mode and no
        // logout pop is shown.
        if (Singleton<UITommorrowMgr>.Instance().hasTommorrowAward)
        {
            Notify(UIGameMsgType.UINotigy_Open_Tomorrow_View, UITomorrowAward.INIT_TYPE.LEAVE_GAME);
            return;
        }

        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.TWOBUTTONPOPVIEW))
        {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button2PopViewButtonSpecial;
            popObj.TextKey = "TEXT_LOGOUT";
            popObj.CallBack = (object o) => {
                MonoSingleton<SDKManager>.Instance().Logout();
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
        }
    }

    public void ExitGame()
    {
        // The EXIT report is sent before the choice is made. When the SDK sets GAME_HAS_EXIT, the
        // SDK's Quit replaces this game's own quit dialog.
        MonoSingleton<SDKManager>.Instance().Report(SDKReportType.EXIT);
        if (MonoSingleton<SDKManager>.Instance().GAME_HAS_EXIT)
        {
            MonoSingleton<SDKManager>.Instance().Quit();
        }
        else
        {
            InstantiateQuitGameUI();
        }
    }
    public void InstantiateQuitRoomUI()
    {
        // CashCow rooms always get the cash pop and skip the tomorrow-award check. This path does
        // not check whether a two-button pop is already open.
        if (RoomKindId == GameType.CashCow_Room)
        {
            PopObj popObj = new PopObj(); popObj.Type = PopType.Button2PopView;
            popObj.CallBack = (object o) => {
                QuitRoom();
            };
            Singleton<UIPopsMgr>.Instance().CreateCashPop(popObj);
            return;
        }

        if (Singleton<UITommorrowMgr>.Instance().hasTommorrowAward)
        {
            Notify(UIGameMsgType.UINotigy_Open_Tomorrow_View, UITomorrowAward.INIT_TYPE.QUIT_ROOM);
            return;
        }
        PopObj popObj2 = new PopObj();
        // Major rooms use the plain two-button pop. Every other kind uses the special button
        // style.
        popObj2.Type = RoomKindId == GameType.Major_Room ? PopType.Button2PopView : PopType.Button2PopViewButtonSpecial;
        popObj2.TextKey = "TEXT_LEAVE_ROOMLIST";
        popObj2.CallBack = (object o) => {
            QuitRoom();
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj2);
    }
    public void AddIntoLogoutDelegate(System.Action action)
    {
        // A null action is ignored. Adding the same action twice makes it run twice per Logout.
        if (null == action)
        {
            return;
        }

        m_LogoutDeleg += action;
    }
    public void QuitRoom(GameType newType = GameType.Room_Max)
    {
        MonoSingleton<NetMgr>.Instance().OnQuitFromRoom();//退出游戏请求
        // The default Room_Max means "return to the current room kind". For example, QuitRoom()
        // from a Major_Room sets BackFromAnotherGame to Major_Room, while
        // QuitRoom(GameType.Regular_Room) overrides it.
        UIMainScene.BackFromAnotherGame = newType == GameType.Room_Max ? RoomKindId : newType; //通知大厅 回到捕鱼大厅
        MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("MainMenu");
    }

    /// <summary>
    /// Steps are chained through callbacks: the quit request completes, then MainMenu loads, and
    /// only after that is sitdown requested for the new room. IsPlaying is cleared first so
    /// RoomKindId can change for the new room. tableID / 100 uses integer division, so 1203 gives
    /// 12.
    /// </summary>
    public void ChangeRoom(int roomID, int tableID, int chairID)
    {
        UIMainScene.BackFromAnotherGame = GameType.None;
        IsPlaying = false;
        MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(delegate ()//退出游戏请求
        {
            MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("MainMenu", delegate () {
                MonoSingleton<NetMgr>.Instance().RequestSitdown(roomID, null, tableID, string.Empty, tableID / 100, string.Empty, chairID);
            });
        });
    }

    public void RefreshPlyerList(List<object> newPlayerListData)
    {
        // Every element must be a JsonObject, or the foreach cast throws InvalidCastException.
        foreach (JsonObject player in newPlayerListData)
        {
            FrameWork.Player newPlayer = new FrameWork.Player();
            newPlayer.SetPlayerData(player);
            AddPlayer(newPlayer, player);
        }
    }

    public void AddPlayer(FrameWork.Player player, JsonObject data = null)
    {
        //重置玩家信息
        if (CheckUserPlayerChairId(player.ChairId))
        {
            Self.SetPlayerData(data);//自己则初始化一遍，m_player为资源，不用克隆
            PlayerList[player.ChairId] = Self;
        }
        else
        {
            RemoveRobot(player.ChairId);
            PlayerList[player.ChairId] = player;
        }
    }

    public void CreateAllRobot()
    {
        // Mounts every robot-flagged player at once, whatever the current scene or play state.
        Utils.ForEach(PlayerList, (int c,FrameWork.Player p) => {
            if (p!=null&&p.IsRobot)
            {
                Singleton<RobotMgr>.Instance().MountRobots(p);
            }
        });
    }

    public void MountRobot(int id)
    {
        // Unknown chair ids are ignored. The robot is flagged in every case but only mounted
        // during play in the fishing scene, unlike InitRobot, which mounts without these checks.
        if (!PlayerList.ContainsKey(id))
            return;
        PlayerList[id].IsRobot = true;
        if (IsPlaying && CurScene == EN_SCENE_TYPE.FISHING)
            Singleton<RobotMgr>.Instance().MountRobots(PlayerList[id]);
    }


    public void InitRobot(int id)
    {
        if (!PlayerList.ContainsKey(id))
            return;
        PlayerList[id].IsRobot = true;
        Singleton<RobotMgr>.Instance().MountRobots(PlayerList[id]);
    }

    public void RemoveRobot(int id)
    {
        // The player stays in PlayerList; only the robot flag and the RobotMgr entry are removed.
        if (PlayerList.ContainsKey(id))
        {
            PlayerList[id].IsRobot = false;
            if (Singleton<RobotMgr>.Instance().Check(id))
                Singleton<RobotMgr>.Instance().Delete(id);
        }
    }

    public FrameWork.Player GetPlayer(int chairId)
    {
        if (!PlayerList.ContainsKey(chairId))
        {
            Debuger.Log("@GameMgr.GetOnePlayer : chairId = " + chairId + " dose not exist!!!");
            return null;
        }
        else
        {
            return PlayerList[chairId];
        }
    }

    public void RemovePlayer(int chairId)
    {
        if (PlayerList.ContainsKey(chairId))
        {
            // The RobotMgr entry is deleted before the player entry so no robot is left for a
            // chair that no longer exists.
            if (Singleton<RobotMgr>.Instance().Check(chairId))
                Singleton<RobotMgr>.Instance().Delete(chairId);
            PlayerList.Remove(chairId);            
        }
        else
        {
            Debuger.LogError("@GameMgr.RemovePlayer" + chairId + "dose not exist!!!");
        }
    }
    public bool HasPlayer(int chairId)
    {
        // Requires both the data entry and the UI entry for the chair.
        return PlayerList.ContainsKey(chairId) && UIPlayerList.ContainsKey(chairId);
    }


    public int CurSenceId
    {
        get { return m_curSenceId; }
        set { m_curSenceId = value; }
    }

    public bool IsInRegularRooms
    {
        get
        {
            // Room ids 1050 and 1060 count as regular whatever RoomKindId holds.
            return RoomKindId == GameType.Regular_Room || RoomId == 1050 || RoomId == 1060;
        }
    }

    /// <summary>
    /// Each message type maps to wrappers that pair a Unity object with its callback. Register
    /// creates a new wrapper on every call.
    /// </summary>
    Dictionary<UIGameMsgType, HashSet<NotifyObject>> m_notifys = new Dictionary<UIGameMsgType, HashSet<NotifyObject>>();

    public void Register(UIGameMsgType type, UnityEngine.Object obj, NotifyCallBack callBack)
    {
        if (!m_notifys.ContainsKey(type))
        {
            m_notifys[type] = new HashSet<NotifyObject>();
        }
        NotifyObject tar = new NotifyObject();//中转
        tar.Instance = obj;
        tar.CallBack = callBack;

        m_notifys[type].Add(tar);

    }

    public void RemoveRegister(UIGameMsgType type, UnityEngine.Object obj, NotifyCallBack callBack)
    {
        if (!m_notifys.ContainsKey(type))
        {
            return;
        }

        NotifyObject tar = new NotifyObject();//中转

        // Finds a wrapper matching both the object and the callback, then removes at most one
        // entry per call.
        var lst = m_notifys[type];
        foreach (var each in lst)
        {
            if (each.Instance == obj && each.CallBack == callBack)
                tar = each;
        }

        lst.Remove(tar);
    }

    public void Notify(UIGameMsgType Type, object obj = null)
    {
        // Pruning first means callbacks of destroyed objects are not invoked. Callbacks must not
        // register or unregister the same type during Notify, because changing a HashSet while it
        // is enumerated throws InvalidOperationException.
        ClearInvalidNotify(Type);

        if (!m_notifys.ContainsKey(Type))
        {
            return;
        }

        var lst = m_notifys[Type];
        foreach (NotifyObject item in lst)
        {
            if (null != item.Instance)
            {
                item.CallBack(obj);
            }
        }
    }

    /// <summary>
    /// 清除无效监听
    /// </summary>
    void ClearInvalidNotify(UIGameMsgType Type)
    {
        if (!m_notifys.ContainsKey(Type))
        {
            return;
        }

        var lst = m_notifys[Type];
        // Unity's overloaded == makes destroyed objects compare equal to null, so their wrappers
        // are removed here too.
        lst.RemoveWhere(n => n.Instance == null);
    }

    private float m_screenWidth;

    public float ScreenWidth { get { return m_screenWidth; } }
    private float m_screenHeight;
    public float ScreenHeight { get { return m_screenHeight; } }

    private int m_width;
    private int m_height;

    /// <summary>
    /// Needs Camera.main. Also stores the pixel size in m_width and m_height.
    /// </summary>
    public void GetScreenSize()
    {
        m_width = Screen.width;
        m_height = Screen.height;
        // Viewport (1,1) is the top-right corner, projected at a depth equal to the camera's
        // distance from z = 0.
        Vector3 topLeft = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs((Camera.main.transform.position.z))));
        // The left and bottom edges are found by mirroring the corner about the camera centre. For
        // example, a camera at (0,0,-10) with the corner at (8.9,5) gives a width of 17.8, a
        // height of 10, WORLD_WIDTH 8.9 and WORLD_HEIGHT 5.
        float x1 = Camera.main.transform.position.x - (topLeft.x - Camera.main.transform.position.x);
        float x2 = topLeft.x;
        float y1 = topLeft.y;
        float y2 = Camera.main.transform.position.y - (topLeft.y - Camera.main.transform.position.y);
        m_screenWidth = x2 - x1;
        m_screenHeight = y1 - y2;
        Define.WORLD_WIDTH = m_screenWidth / 2;
        Define.WORLD_HEIGHT = m_screenHeight / 2;      
    }

    public bool NeedOpenBene = false;

}
