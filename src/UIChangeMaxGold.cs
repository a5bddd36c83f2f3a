/*
 * Prompt that recommends a room: on enable it asks RoomMgr for the quick-start room and, if a
 * RoomSkipLabTemplate exists for it, shows that template's description. The confirm button leaves
 * the current room and sits the player down in the quick-start room in any chair. Quitting the
 * room or opening the regular-room list sends UINotify_Display_RoomLabTip false.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

/// <summary>
/// 赔率推荐界面
/// </summary>
public class UIChangeMaxGold : MonoBehaviour {
    private Transform m_transform;
    private UILabel m_msgLab;
    private Transform m_sure;
    private int m_roomId;
    private UILabel m_tipLab;
	private int m_time;
    private int m_timeIndex = 10;
    private List<Room> m_regulaeRoomList = new List<Room>();
    private RoomSkipLabTemplate m_labTemplate;
    private ArrayList m_templateList = new ArrayList();

    void Awake() {
        m_transform = transform;
        m_msgLab =  m_transform.Find("Frame/BG/msg").GetComponent<UILabel>();
        m_sure = m_transform.Find("Frame/SureBtn");
        m_tipLab = m_transform.Find("Frame/BG/tipLab").GetComponent<UILabel>();

        UIEventListener.Get(m_sure.gameObject).onClick = OnSure;

        // Collects the RoomTemplate of every regular room into m_templateList, in the order
        // RoomMgr lists them.
        m_regulaeRoomList.Clear();
        m_templateList.Clear();
        if (m_regulaeRoomList.Count <= 0)
        {
            m_regulaeRoomList = Singleton<RoomMgr>.Instance().RegularRoomList;
        }
        foreach (Room room in m_regulaeRoomList)
        {
            RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[room.RoomID];
            m_templateList.Add(roomTemplate);
        }
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, Close);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Open_RegularRoom, this, Close);
    }

    void OnSure(object obj) 
    {
        // Looked up again at click time instead of reusing the OnEnable value; the sit-down runs
        // in the quit callback so it starts only after the current room is left.
        m_roomId = Singleton<RoomMgr>.Instance().GetQuickStartRoom();
        MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(delegate  () {
            MonoSingleton<NetMgr>.Instance().RequestSitdown(m_roomId, null, (int)ChairState.AnyChair);
        }, true);
        
    }

    void Close(object o) {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Display_RoomLabTip, false);
    }

    void OnEnable()
    {
        m_roomId = Singleton<RoomMgr>.Instance().GetQuickStartRoom();
        // Without a template for the room, the label keeps its previous text.
        if (TemplateMgr<RoomSkipLabTemplateMgr, RoomSkipLabTemplate>.Dic.CheckID(m_roomId))
        {
            m_labTemplate = TemplateMgr<RoomSkipLabTemplateMgr, RoomSkipLabTemplate>.Dic[m_roomId];
            m_msgLab.text = m_labTemplate.Desc;
        }
    }

    void OnDisable()
    {
        m_timeIndex = 10;
    }
}
