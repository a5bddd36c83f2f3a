/*
 * Runs the prize room list screen. It has tab slots 0, 1 and 3, a pooled room list in a scroll
 * grid, a description panel and an enter-tip panel. Awake finds the child objects and registers
 * the GameMgr message handlers once. Each handler does nothing while the view is inactive. Tab
 * clicks and registration or status changes send RequestEnterRoom. The fresh-room message rebuilds
 * the list from RoomMgr.PrizeRoomList and hides both panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FrameWork;
using static Utils;

public class UIAwardRoomView : MonoBehaviour
{
    public Transform m_matchItemPrefab;

    private Transform m_transform;
    private UIScrollView m_uisv;
    private UIGrid m_Grid;
    private SimplePool<UIAwardRoomItem> mPool;

    /// <summary>
    /// Slot 2 of both arrays is never filled and stays null, so every loop over them skips index 2.
    /// </summary>
    private Transform[] m_tab = new Transform[4];
    private Transform[] m_tabHightlight = new Transform[4];
    /// <summary>
    /// Used both to filter rooms by TabId and to pick the request type: tab 0 requests
    /// Prize_Room_Daily and any other tab requests Prize_Room.
    /// </summary>
    private int m_tabFocus = 0;

    private List<PrizeRoom> m_roomList = new List<PrizeRoom>();

    private Transform m_roomDesc;
    private Transform m_tipEnter;
    private Transform m_tabPanel;
    void Awake()
    {
        m_transform = transform;
        mPool = new SimplePool<UIAwardRoomItem>(m_matchItemPrefab);
        m_uisv = m_transform.Find("ListBg").GetComponent<UIScrollView>();
        m_Grid = m_transform.Find("ListBg/UIGrid").GetComponent<UIGrid>();
        m_roomDesc = m_transform.Find("RoomDesc");
        m_tipEnter = m_transform.Find("TipIsOrNot");
        m_tabPanel = m_transform.Find("Tab");
        for (int i = 0; i < 4; i++)
        {
            if (i == 2) continue;
            // Tab children are named by their index, and OnTab depends on those names parsing as
            // integers.
            m_tab[i] = m_tabPanel.Find(i.ToString());
            m_tabHightlight[i] = m_tabPanel.Find(string.Format("{0}/Hightlight",i));
        }
        UIListener();
    }
    void OnEnable()
    {
        // FocusTab(-1) resets the highlight and empties the list, then OnFreshRoom rebuilds it
        // from the room data RoomMgr already holds.
        FocusTab(-1);
        OnFreshRoom(null);
        m_roomDesc.gameObject.SetActive(false);
        m_tipEnter.gameObject.SetActive(false);
        // Pressing back while this view is on top sends the back-to-main message.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform,(_) => {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Back_To_Main, null);
        });
    }
    /// <summary>
    /// 停用视图，释放资源
    /// </summary>
    void OnDisable()
    {
        DestroyList();
    }

    private void OnChangeRoomPeople(object  obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        // Only labels are changed here. Whole-day and time-based rooms show the count alone, and
        // people-based rooms show "count/max", such as "12/50". Other room types are left
        // unchanged.
        ON_ChangePrizeRoomPeople changePrizeRoomPeople = (ON_ChangePrizeRoomPeople)obj;
        mPool.ForEach(room =>
        {
            if (room.m_prizeRoom.RoomID == changePrizeRoomPeople.RoomID)
            {
                //防止请求数据层之前切出场景后，数据层又收到发来的响应包，拿不到之前的响应信息，导致报错
                if (!room.gameObject.activeInHierarchy)
                {
                    // This return only skips the current room, because it is inside the ForEach
                    // lambda.
                    return;
                }
                if (room.m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN || room.m_prizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
                {
                    room.transform.Find("MatcherNum").GetComponent<UILabel>().text = changePrizeRoomPeople.RestrationNum.ToString();
                }
                else if (room.m_prizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
                {
                    room.transform.Find("MatcherNum").GetComponent<UILabel>().text = changePrizeRoomPeople.RestrationNum.ToString()
                        + "/" + room.m_prizeRoom.MaxPlayers.ToString();
                }

            }
        });
    }
    private void OnFreshRoom(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        UpdateListView();
        // Both panels are hidden after a rebuild, since the room they showed may no longer be
        // listed.
        m_roomDesc.gameObject.SetActive(false);
        m_tipEnter.gameObject.SetActive(false);
    }
    #region ui
    private void UIListener()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == 2) continue;
            UIEventListener.Get(m_tab[i].gameObject).onClick = OnTab;
        }
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_PrizeRoom_State, this, OnChangeRoomStatus);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Registration_Success, this, OnRegistrationSuccess);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Cancel_Registration_Success, this, OnCancelRegistrationSuccess);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Pop_PrizeRoom_Desc, this, OnDesc);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Pop_PrizeRoom_TipEnter, this, OnTipEnter);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_PrizeRoom_People, this, OnChangeRoomPeople);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Pop_PrizeRoom_CancelMatch, this, OnTipCancelMatch);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Room, this, OnFreshRoom);
    }
    private void DestroyList()
    {
        // Clears the filtered room list as well as the pooled items, so later counts start from
        // zero.
        m_roomList.Clear();
        mPool.DestoryAll();
    }

    private void UpdateListView()
    {
        Debuger.Log("Start UpdateListView");
        DestroyList();
        List<PrizeRoom> prizeRoomList = Singleton<RoomMgr>.Instance().PrizeRoomList;
        for (int i = 0; i < prizeRoomList.Count; i++)
        {
            // Free_Room lists every room, and Prize_Room lists only rooms on the focused tab. Any
            // other room kind leaves the list empty.
            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
            {
                m_roomList.Add(prizeRoomList[i]);
            }
            else if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room && prizeRoomList[i].TabId == m_tabFocus)
            {
                m_roomList.Add(prizeRoomList[i]);
            }
        }
        foreach (var room in m_roomList)
        {
            // Rooms with status -1 or -2 stay in m_roomList but get no item.
            if (room.Status == -2 || room.Status == -1) continue;//不会响应后台操作，只显示正常场次
            UIAwardRoomItem item = mPool.Create(room.RoomID.ToString(), m_Grid.transform,Vector3.zero,room.PrizeRankValue.ToString());
            item.m_prizeRoom = room;
            item.InitItem();
        }
        m_Grid.Reposition();
        m_uisv.ResetPosition();
        // The count includes the rooms skipped above, so scrolling turns on when the list holds
        // more than three rooms, even if fewer are drawn.
        if (m_roomList.Count <= 3)
        {
            m_uisv.enabled = false;
        }
        else
        {
            m_uisv.enabled = true;
        }
    }
    private void OnChangeRoomStatus(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        mPool.ForEach(room =>
        {
            // The message payload is the changed room's RoomID as an int.
            if ((int)obj == room.m_prizeRoom.RoomID)
            {
                Debuger.Log(room.m_prizeRoom.RoomID + "is The Transform is Exist:" + room.gameObject.activeInHierarchy);
                if (room.gameObject.activeInHierarchy)
                {
                    room.UpdateItem();
                }
                else
                {
                    // The room's item is inactive, so the whole list is rebuilt instead of
                    // updating one item.
                    UpdateListView();
                }
                if (m_tipEnter.gameObject.activeSelf)
                {
                    if (m_tipEnter.GetComponent<UITipView1>().prizeRoom.RoomID == (int)obj)
                    {
                        // The enter tip closes when the room it shows leaves status 1.
                        if (room.m_prizeRoom.Status != 1)
                        {
                            m_tipEnter.gameObject.SetActive(false);
                        }
                    }
                }
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.TWOBUTTONPOPVIEW);
            }
        });
        // The room data is requested again for the current tab even when no listed item matched.
        MonoSingleton<NetMgr>.Instance().RequestEnterRoom(m_tabFocus == 0 ? GameType.Prize_Room_Daily : GameType.Prize_Room,null);
    }

    private void OnRegistrationSuccess(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        mPool.ForEach(room =>
        {
            if ((int)obj == room.m_prizeRoom.RoomID)
            {
                // The registration flag is set on the shared PrizeRoom object before the item
                // redraws, so the item shows the new state right away.
                room.m_prizeRoom.IsRegistration = 1;
                room.UpdateItem();
            }
        });
        MonoSingleton<NetMgr>.Instance().RequestEnterRoom(m_tabFocus == 0 ? GameType.Prize_Room_Daily : GameType.Prize_Room, null);
    }
    private void OnCancelRegistrationSuccess(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        mPool.ForEach(room =>
        {
            if ((int)obj == room.m_prizeRoom.RoomID)
            {
                room.m_prizeRoom.IsRegistration = 0;
                room.UpdateItem();
            }
        });
        MonoSingleton<NetMgr>.Instance().RequestEnterRoom(m_tabFocus == 0 ? GameType.Prize_Room_Daily : GameType.Prize_Room, null);
    }
    private void OnDesc(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        PrizeRoom prizeRoom = (PrizeRoom)obj;
        m_roomDesc.gameObject.SetActive(true);
        // Activating the panel first runs its Awake on the first open, which creates the pool and
        // scroll view that Init needs.
        m_roomDesc.GetComponent<UIAwardRoomItemDesc>().Init(prizeRoom);
    }
    private void OnTipEnter(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        PrizeRoom prizeRoom = (PrizeRoom)obj;
        // The room is stored so OnChangeRoomStatus can compare its RoomID while the tip is
        // showing.
        m_tipEnter.GetComponent<UITipView1>().prizeRoom = prizeRoom;
        m_tipEnter.gameObject.SetActive(true);
    }
    private void OnTipCancelMatch(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        PopObj popObj = new PopObj();
        popObj.Type = PopType.Button2PopView;
        popObj.TextKey = "TEXT_CANCEL_REGISTER";
        // The cancel request is sent only if the player confirms in the two-button pop.
        popObj.CallBack = (_) => {
            PrizeRoom prizeRoom = (PrizeRoom)obj;
            MonoSingleton<NetMgr>.Instance().RequestCancelRegistration(prizeRoom.RoomID);
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
    }
    private void OnTab(GameObject obj)
    {
        int index = Convert.ToInt32(obj.name);
        // Clicking the focused tab again does nothing, which avoids clearing the list and sending
        // the request twice.
        if (m_tabFocus == index) return;
        FocusTab(index);
        MonoSingleton<NetMgr>.Instance().RequestEnterRoom(index == 0 ? GameType.Prize_Room_Daily : GameType.Prize_Room,null);
    }
    /// <summary>
    /// 选中指定页签，并请求数据层开启完成数据，显示到视图层
    /// </summary>
    private void FocusTab(int index)
    {
        // When -1 is passed, Free_Room forces tab 0. Any other room kind keeps the previous tab
        // and only refreshes its highlight.
        if (index == -1)
        {
            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
            {
                m_tabFocus = 0;
            }
            for (int i = 0; i < 4; i++)
            {
                if (i == 2) continue;
                m_tabHightlight[i].gameObject.SetActive(i == m_tabFocus);
            }
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(GameType.Free_Room, null);
        }
        else
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_001_BUTTON, false);
            for (int i = 0; i < 4; i++)
            {
                if (i == 2) continue;
                m_tabHightlight[i].gameObject.SetActive(i == index);
            }
            m_tabFocus = index;
        }
        // The list stays empty here until a fresh-room message rebuilds it.
        DestroyList();
    }

    /// <summary>
    /// 游戏从后台切回时，重新请求当前房间数据
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        // Only resuming sends a request, and it uses the current room kind rather than the focused
        // tab.
        if (!isPause)
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(Singleton<GameMgr>.Instance().RoomKindId, null);
        }
    }

    #endregion
}
