/*
 * Fills the boss-room selection screen. BossRoomListUI reads RoomMgr's BossRoomList and pairs each
 * room and its BossTemplate with one UIBossRoomCard; cards past the end of the list become locked
 * placeholders. A card binds its NGUI controls in Awake, fills its labels from the room's
 * RoomTemplate limits and its open and done flags, and wires its button to OnEnterBossRoom. On a
 * click, the level and gold limits are checked before the room state. Only an open, unfinished
 * room sends RequestSitdown and may switch the boss music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FrameWork;
using SimpleJson;

public class UIBossRoomCard : MonoBehaviour
{
    #region 成员
    //房间信息
    BossRoom m_bossRoom;
    /// <summary>
    /// Set by ShowBossListUI and read again in OnEnterBossRoom, so a card must be filled before its
    /// button can enter a room.
    /// </summary>
    RoomTemplate m_bt;
    Player player;

    //挑战按钮
    [NguiBufField(0)]
    Transform m_button;
    //Boss的名字
    [NguiBufField(1)]
    UILabel m_bossNameLabel;

    //Boss未解锁
    [NguiBufField(2)]
    Transform m_bottom;
    //经验要求
    [NguiBufField(3)]
    UILabel m_level;
    //消费金币
    [NguiBufField(4)]
    UILabel m_gold;

    //Boss 的图片
    [NguiBufField(5)]
    UITexture m_bossImg;
    //锁
    [NguiBufField(6)]
    Transform m_lock;
    //"开放提示"
    [NguiBufField(7)]
    UILabel m_status;
    //开放的简洁
    [NguiBufField(8)]
    UILabel m_des;
    #endregion
    void Awake()
    {
        // The tagged fields below stay null until NguiBuf fills them from this object's children.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        player = Singleton<GameMgr>.Instance().Self;
    }
    #region staticFun
    /// <summary>
    /// show boss card  ui  if there don't have a boss 
    /// </summary>
    public void EmptyCard()
    {
        m_bossNameLabel.text = "???";
        // A placeholder shows the lock and hides the requirement block, the reverse of
        // ShowBossListUI.
        m_lock.gameObject.SetActive(true);
        m_bottom.gameObject.SetActive(false);
    }

    public void ShowBossListUI(BossRoom r, BossTemplate template)
    {
        m_bossRoom = r;
        m_lock.gameObject.SetActive(false);
        m_bottom.gameObject.SetActive(true);
        m_bt = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[r.RoomID];
        // Key "1001" holds the level requirement and "1004" the gold cost, the same keys
        // OnEnterBossRoom parses as ints; a missing key leaves the label's old text.
        if (m_bt.Limit.ContainsKey("1001"))
        {
            m_level.text = Utils.GetString(m_bt.Limit, "1001", string.Empty);
        }
        if (m_bt.Limit.ContainsKey("1004"))
        {
            m_gold.text = Utils.GetString(m_bt.Limit, "1004", string.Empty);
        }
        m_des.text = m_bt.Desc;
        m_bossNameLabel.text = template.Name;
        // Open and done shows the first status key, open and not done the second, and a closed
        // room shows the localized third text with the template's GetTime inserted.
        if (r.IsOpen)
        {
            if (r.IsDone)
            {
                m_status.text = "TEXT_BOSSROOM_STATUE_01";
            }
            else if (!r.IsDone)
            {
                m_status.text = "TEXT_BOSSROOM_STATUE_02";
            }
        }
        else if (!r.IsOpen)
        {
            m_status.text = string.Format(Localization.Get("TEXT_BOSSROOM_STATUE_03"), template.GetTime);
        }
        // Assigning onClick replaces any earlier handler, so refilling a card does not stack
        // handlers.
        UIEventListener.Get(m_button.gameObject).onClick = OnEnterBossRoom;
    }

    //进入boss房间
    private void OnEnterBossRoom(GameObject obj)
    {
        // A missing key means no limit (0). Example: Limit {"1001":"10"} with player level 8 fails
        // the first test and shows LEVEL_LIMIT; a player short of both level and gold sees only
        // the level pop, because level is tested first.
        int iLevelLimit = m_bt.Limit.ContainsKey("1001") ? Utils.GetInt(m_bt.Limit, "1001", -1) : 0;
        int iGoldLimit = m_bt.Limit.ContainsKey("1004") ? Utils.GetInt(m_bt.Limit, "1004", -1) : 0;

        if (iLevelLimit <= player.Level && player.Money >= (ulong)iGoldLimit)
        {
            // The button passes its own GameObject; a call with null shows HopeOpen instead.
            if (obj != null)
            {
                if (m_bossRoom.IsOpen == false)
                {
                    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_003_TIP, false);
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("IsNotOpen");
                }
                else if (m_bossRoom.IsOpen == true)
                {
                    if (m_bossRoom.IsDone == true)
                    {
                        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_003_TIP, false);
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("Isdone");
                    }
                    else if (m_bossRoom.IsDone == false)
                    {
                        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM, false);
                        NetMgr.Instance().RequestSitdown(m_bossRoom.RoomID);

                        // Only ids 2001 and 2002 pick a boss BGM here; other ids start no boss
                        // music.
                        if (m_bossRoom.RoomID == 2001)
                        {
                            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_BOSS_01);
                        }
                        else if (m_bossRoom.RoomID == 2002)
                        {
                            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_BOSS_02);
                        }
                    }
                }
            }
            else
            {
                MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_003_TIP, false);
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("HopeOpen");
            }
        }
        else
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_003_TIP, false);
            //级别不对
            if (iLevelLimit > player.Level)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("LEVEL_LIMIT");
            }
            //钱不够
            else if ((ulong)iGoldLimit > player.Money)
            {
                // The gold pop has two buttons; confirming notifies the recharge view with
                // CHARGE_TYPE.Gold.
                PopObj popObj;
                popObj = new PopObj();
                popObj.Type = PopType.Button2PopView;
                popObj.TextKey = "GOLD_LIMIT";
                popObj.cancelKey = "TEXT_LABEL_I_KNOW";
                popObj.okKey = "TEXT_LABEL_RORECHARGE"; 
                popObj.CallBack = (object o) => { Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold); };
                Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
            }
        } 
    }
    #endregion
}

/// <summary>
/// boss房间选择界面: 房间列表里的boss房间依次显示在卡片上, 多出的卡片显示未开放
/// </summary>
public class BossRoomListUI : MonoBehaviour
{
    //boss卡片
    public UIBossRoomCard[] m_cards;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so this flag holds off the
    /// refresh until Start.
    /// </summary>
    bool m_started;

    //卡片在各自的Awake里取控件, 首次在Start里显示
    void Start()
    {
        m_started = true;
        ShowRooms();
    }

    //再次打开时刷新
    void OnEnable()
    {
        if (m_started)
        {
            ShowRooms();
        }
    }

    void ShowRooms()
    {
        List<BossRoom> rooms = Singleton<RoomMgr>.Instance().BossRoomList;
        for (int i = 0; i < m_cards.Length; i++)
        {
            // Cards and rooms pair by index: rooms past the card count are not shown, and an index
            // past the room list gives a null template and an empty card.
            BossTemplate template = i < rooms.Count ? TemplateMgr<BossTemplateMgr, BossTemplate>.Dic[rooms[i].RoomID] : null;
            if (template != null)
            {
                m_cards[i].ShowBossListUI(rooms[i], template);
            }
            else
            {
                m_cards[i].EmptyCard();
            }
        }
    }
}
