/*
 * Fills one fish-wiki entry: icon (texture or sprite), optional background, name and description.
 * When isRoom is set and m_trGo exists, it binds a go button that routes by roomDesType.
 * NORMALMODEL passes a room limit check, then sits down or jumps. PERSONPROPS selects a table or
 * jumps. Any other type gates and enters the room, and the Match type queries the server first
 * when outside the hall. JumpToFishingRoom stores target state on SceneLoadManager, quits the
 * current room and loads MainMenu with an optional callback.
 */
using UnityEngine;
using SimpleJson; using FrameWork;

public class UISpecialFish : MonoBehaviour
{
    [SerializeField] UISprite m_spIcon;
    [SerializeField] UITexture m_teIcon;
    [SerializeField] UISprite m_spBg;
    [SerializeField] UILabel m_labName;
    [SerializeField] UILabel m_labDesc;
    [SerializeField] Texture[] textures;
    [SerializeField] Transform m_trGo;
    [SerializeField] bool isRoom;
    [SerializeField] bool isShow;
    /// <summary>
    /// roomtype is read only inside the click handler, so a null value is harmless unless the go
    /// button is bound and clicked.
    /// </summary>
    public void Init(string icon, string name, string desc, FishWikiMgr.RoomDesType roomtype = null, string bg = "")
    {
        // The texture path is used only when there is no sprite; if both are set, the sprite wins.
        // In either case the icon is assigned only while the object is active in the hierarchy.
        if (m_spIcon == null && m_teIcon != null)
        {
            if (m_teIcon.gameObject.activeInHierarchy)
            {
                m_teIcon.mainTexture = GetTexture(icon);
            }
        }
        else if (m_spIcon != null)
        {
            if (m_spIcon.gameObject.activeInHierarchy)
            {
                m_spIcon.spriteName = icon;
            }
            // The resize runs even when the sprite name was not assigned because the object was
            // inactive.
            Utils.ResizeSprit(m_spIcon, 90, 45);
        }
        // With isShow off, the background is left exactly as it is in the prefab.
        if (isShow)
        {
            Utils.SetActive(m_spBg, true);
            m_spBg.spriteName = bg;
        }
        m_labName.text = name;
        m_labDesc.text = desc;
        if (isRoom && m_trGo != null)
        {
            Utils.OnClick(m_trGo, o =>
            {
                if (roomtype.roomDesType == FishWikiMgr.FishWatcherType.NORMALMODEL)
                {
                    // The room template is looked up by roomId, and the handler stops silently if
                    // it is null.
                    RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[roomtype.roomId];
                    if (roomTemplate == null)
                    {
                        return;
                    }
                    Utils.CheckLimit(roomTemplate.Limit, () =>
                    {
                        // In the hall, or for HAPPY_NUCLEAR anywhere, HAPPY_NUCLEAR posts the
                        // select-room switch and other rooms sit down directly. Elsewhere, the
                        // scene reloads MainMenu and the sit-down request runs as the load
                        // callback.
                        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL || roomtype.roomId == (int)GameType.HAPPY_NUCLEAR)//如果在选场处，裂变房间选场处跳转
                        {
                            MonoSingleton<TalkingDataCommonApi>.Instance().PlayerRegularRoomEvents(roomtype.roomId);
                            if (roomtype.roomId == (int)GameType.HAPPY_NUCLEAR)
                            {
                                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearSelectRoom, true);
                            }
                            else
                                MonoSingleton<NetMgr>.Instance().RequestSitdown(roomtype.roomId);

                        }
                        else
                        {
                            JumpToFishingRoom(() =>
                            {
                                MonoSingleton<TalkingDataCommonApi>.Instance().PlayerRegularRoomEvents(roomtype.roomId);
                                MonoSingleton<NetMgr>.Instance().RequestSitdown(roomtype.roomId);
                            }, true, null);

                        }
                    }, true);
                }
                else if (roomtype.roomDesType == FishWikiMgr.FishWatcherType.PERSONPROPS)
                {
                    // In the hall, the room id is posted to the table selector; elsewhere the jump
                    // carries roomtype so the target is known after the load.
                    if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL)
                    {
                        Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, roomtype.roomId);
                    }
                    else
                    {
                        JumpToFishingRoom(null, true, roomtype);
                    }
                }
                else
                {
                    //天女机台关闭入口
                    if (roomtype.roomId == (int)GameType.MIRROR_MERMAID && !Singleton<VersionSwitch>.Instance().OpenDragonNestRoom)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_POPS_CLOSEDRAGONNESTROOM");
                        return;
                    }
                    if (roomtype.roomId != (int)GameType.MIRROR_MERMAID && !Singleton<RoomMgr>.Instance().CheckRoomLimits((GameType)roomtype.roomId))
                    {
                        return;
                    }

                    //请求服务器 对决房是否匹配到了有效的对手
                    if (roomtype.roomId == (int)GameType.Match)
                    {
                        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL)
                        {
                            MonoSingleton<NetMgr>.Instance().RequestEnterRoom((GameType)roomtype.roomId);
                        }
                        else
                        {
                            //请求服务器 对决房是否匹配到了有效的对手
                            JsonObject jo = new JsonObject();
                            jo["roomID"] = 1060;
                            MonoSingleton<Net>.Instance().Request(RequestPro.GetMatchRoomStatus, jo, jd =>
                            {
                                GetMatchRoomStatus medal = new GetMatchRoomStatus(jd);
                                if (medal.result)
                                {
                                    //直接进入房间
                                    JumpToFishingRoom(null, true, roomtype);
                                    return;
                                }
                                else
                                {
                                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(medal.message);
                                    return;
                                }

                            }, true, true);
                        }
                    }
                    else
                    {
                        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL)
                        {
                            MonoSingleton<NetMgr>.Instance().RequestEnterRoom((GameType)roomtype.roomId);
                        }
                        else
                        {
                            JumpToFishingRoom(null, true, roomtype);
                        }
                    }
                }
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
    }


    /// <summary>
    /// Searches linearly by exact name and returns the first match, or null if there is none,
    /// including when the textures array is empty.
    /// </summary>
    Texture GetTexture(string name)
    {
        foreach (Texture var in textures)
        {
            if (var.name.Equals(name))
            {
                return var;
            }
        }
        return null;
    }

    /// <summary>
    /// The SceneLoadManager flags are set before the quit and load, so they are already in place
    /// when MainMenu loads and the callback runs.
    /// </summary>
    void JumpToFishingRoom(System.Action action, bool isOpenFishkingUI, FishWikiMgr.RoomDesType type)
    {
        MonoSingleton<SceneLoadManager>.Instance().IsOpenFishingUI = isOpenFishkingUI;
        MonoSingleton<SceneLoadManager>.Instance().AfterMainSceneRoomtype = type;
        //退出房间
        MonoSingleton<NetMgr>.Instance().OnQuitFromRoom();

        MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("MainMenu", action);
    }

}
