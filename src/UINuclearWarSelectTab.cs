/*
 * Table-picker popup for several room ids. InitView rebuilds one pooled toggle per table under one
 * of two grids and names each toggle so that OnChangeContent can turn the name back into a
 * dictionary key. It then sorts the grid and selects a default or remembered table. Selection runs
 * through OnChangeContent to InitSelect, which stores m_tableId, fills every seat item in userList
 * and sets the labels for that room id. RefreshView later pushes new table data into the existing
 * toggles and redraws the table whose id matches m_tableId.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using System;
using FrameWork;

/// <summary>
/// 核战界面选台
/// </summary>
public class UINuclearWarSelectTab : UIPopView {

    #region 属性绑定
    [NguiBufField(0)]
    private Transform m_tfClose;

    public int m_roomId;

    [NguiBufField(1)]
    private UILabel m_labRoomId;

    /// <summary>
    /// 最低炮倍数
    /// </summary>
    [NguiBufField(2)]
    private UILabel m_labMinPao;
    /// <summary>
    /// 最高炮倍数
    /// </summary>
    [NguiBufField(3)]
    private UILabel m_labMaxPao;

    [NguiBufField(4)]
    private UIGrid m_gridTable;

    [NguiBufField(5)]
    private UIScrollView m_svTable;

    [NguiBufField(6)]
    private UINucWarTableItem m_TableItem;

    /// <summary>
    /// 题目
    /// </summary>
    [NguiBufField(7)]
    private UISprite m_spTitle;
    /// <summary>
    /// vip时间
    /// </summary>
    [NguiBufField(8)]
    private UILabel m_labTime;


    [NguiBufField(9)]
    private UIScrollView m_svTableVip;
    [NguiBufField(10)]
    private UIGrid m_gridTableVip;


    [NguiBufField(11)]
    private Transform m_tfCreateRoom;

    [NguiBufField(12)]
    private UILabel m_labNoroom;
    /// <summary>
    /// Set to true once InitSelect shows an owned-room countdown. While it is false, every time
    /// tick resets m_labTime to the plain key text.
    /// </summary>
    private bool IsTimelimit;
    /// <summary>
    /// Pool keys are creation order 0..n-1, not table ids, and several places look up key 0 or
    /// m_curIndex.
    /// </summary>
    private Utils.SimplePool<UIBetterToggle> m_TableTogglePool;
    /// <summary>
    /// Rooms other than 1070 are read as keys 1..Count, so their dictionary needs exactly those
    /// keys, while room 1070 uses the dictionary's own keys.
    /// </summary>
    private Dictionary<int, SelectRoomTableInfo> m_dicTabInfo;
    private UILabel m_labInviteDes;
    [NguiBufField(13)]
    private UITexture m_texTable;
    [NguiBufField(14)]
    private Transform m_tfTableDes;
    [NguiBufField(15)]
    private TweenPosition m_roomDesMove;
    
    /// <summary>
    /// Key of the table shown when OnChangeContent gets no toggle: the first key for 1070, 1 by
    /// default, or the player's own table for 1050.
    /// </summary>
    private int m_FirsTableId;
    /// <summary>
    /// SelectTableId of the table InitSelect last showed, which RefreshView and a refreshing
    /// InitView use to find that table again.
    /// </summary>
    private int m_tableId;
    /// <summary>
    /// Pool key of the toggle that holds m_tableId, found during a refreshing InitView.
    /// </summary>
    private int m_curIndex;
    /// <summary>
    /// 创建房间提示
    /// </summary>
    [NguiBufField(16)]
    private UILabel m_lbTipCreaterRoom;
    [NguiBufField(17)]
    private Transform m_tfPeopleList;
    /// <summary>
    /// 目前台子座位用户
    /// </summary>
    public UINucTablePeoItem[] userList;
    /// <summary>
    /// Index 0 is used for room 1070 and index 1 for room 1050. Index 2 is used for every other
    /// room except 1100, which keeps the current texture.
    /// </summary>
    public Texture[] texList;

    #endregion

    #region 生命周期
    void Awake () {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_labInviteDes = m_tfCreateRoom.Find("Label").GetComponent<UILabel>();
        m_TableTogglePool = new Utils.SimplePool<UIBetterToggle>(m_TableItem.transform);
        Utils.OnClick(m_tfClose, go => {
            OnBackEvent(null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfCreateRoom, CreatInviteRoom, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Each grid resets its scroll view after repositioning, so a rebuilt list scrolls back to
        // its start.
        m_gridTable.onReposition = () => {
            m_svTable.ResetPosition();
        };
        m_gridTableVip.onReposition = () => {
            m_svTableVip.ResetPosition();
        };
        // The VIP grid sorts with SortingMission on the group_number names that InitView gives to
        // room 1050 toggles.
        m_gridTableVip.sorting = UIGrid.Sorting.Custom;
        m_gridTableVip.onCustomSort = SortingMission;
    }

    /// <summary>
    /// The toggle at pool key 0 is marked selected on disable, so it is the selected one when the
    /// popup is shown again.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        //关闭时判断是否有默认选中标签
        if (m_TableTogglePool.Dic.Count > 0 && m_TableTogglePool.Dic.ContainsKey(0))
        {
            m_TableTogglePool.Dic[0].state = EN_BETTER_TOGGLE_STATE.SELECT;
        }
    }

    //刷新界面，收到网络信息后更新item
    public void RefreshView(int roomId, Dictionary<int, SelectRoomTableInfo> tableDic, bool refresh = false)
    {
        // Unlike InitView, this keeps the existing toggles and only hands each one the new
        // dictionary.
        m_dicTabInfo = tableDic;
        m_TableTogglePool.Dic.ForEach((k, v) => {
            v.transform.GetComponent<UINucWarTableItem>().Refresh(tableDic);
        });

        tableDic.ForEach((k, v) => {
            SelectRoomTableInfo tableInfo = v;

            // The matching table is redrawn with refresh=true, which skips the description slide.
            // If no table matches, the seats keep their old data.
            if(tableInfo.SelectTableId == m_tableId)
            {
                InitSelect(tableInfo, true);
            }
        });

    }

    public void InitView(int roomId,Dictionary<int, SelectRoomTableInfo> tableDic, bool refresh = false)
    {
        // Both list panels are hidden here, and only the one for this room is shown again below.
        Utils.SetActive(m_svTable.transform.parent, false);
        Utils.SetActive(m_svTableVip.transform.parent, false);
        m_dicTabInfo = tableDic;
        m_roomId = roomId;
        // All pooled toggles are destroyed, so pool keys restart at 0 for the new list.
        m_TableTogglePool.DestoryAll();

        IsTimelimit = false;

        Utils.SetActive(m_tfCreateRoom, m_roomId == 1050);
        // The no-room label shows only for room 1050 when the table list is empty.
        Utils.SetActive(m_labNoroom, m_roomId == 1050 && tableDic.Count <= 0);

        if (m_roomId == 1070)
        {
            if (tableDic.Count > 0)
            {
                // keys[0] becomes the default table. For example, keys {7, 9} give toggles named 7
                // and 9 at pool keys 0 and 1.
                List<int> keys = new List<int>(m_dicTabInfo.Keys);
                m_FirsTableId = keys[0];
                for (int i = 0; i < m_dicTabInfo.Count; i++)
                {
                    UIBetterToggle toggle = m_TableTogglePool.Create(i, m_roomId == 1050 ? m_gridTableVip.transform : m_gridTable.transform, Vector3.zero, keys[i].ToString());
                    toggle.transform.GetComponent<UINucWarTableItem>().InitView(m_roomId, m_dicTabInfo[keys[i]], i + 1);
                    Utils.OnClickNoScale(toggle.transform, OnChangeContent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    // On a refresh, this remembers which pool key holds the table shown before, so
                    // the lower block can select it again.
                    if (refresh && m_dicTabInfo[keys[i]].SelectTableId == m_tableId)
                    {
                        m_curIndex = i;
                    }
                }
            }

        }
        else
        {
            if (tableDic.Count > 0)
            {
                // Table 1 is the default unless room 1050 finds the player's own table below.
                m_FirsTableId = 1;
                for (int i = 0; i < m_dicTabInfo.Count; i++)
                {
                    string tableName = (i + 1).ToString();
                    if(m_roomId == 1050)
                    {
                        // In room 1050 the player's own table gets the prefix 0_ and every other
                        // table 1_, and the own table's number becomes m_FirsTableId. For example,
                        // owning table 3 of 4 gives 1_1, 1_2, 0_3, 1_4, which SortingMission
                        // orders as 0_3, 1_1, 1_2, 1_4.
                        if (Utils.TryParseInt(m_dicTabInfo[i+1].OwnInfo.Uid) == Singleton<GameMgr>.Instance().Self.Uid)
                        {
                            tableName = "0_" + tableName;
                            m_FirsTableId = i + 1;
                        }
                        else
                        {
                            tableName = "1_" + tableName;
                        }
                    }
                    UIBetterToggle toggle = m_TableTogglePool.Create(i, m_roomId == 1050 ? m_gridTableVip.transform : m_gridTable.transform, Vector3.zero, tableName);
                    toggle.transform.GetComponent<UINucWarTableItem>().InitView(m_roomId, m_dicTabInfo[i + 1], i + 1);
                    Utils.OnClickNoScale(toggle.transform, OnChangeContent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    if (refresh && m_dicTabInfo[i + 1].SelectTableId == m_tableId)
                    {
                        m_curIndex = i;
                    }
                }
            }
        }

        if (m_roomId == 1050)
        {
            m_texTable.mainTexture = texList[1];
            Utils.SetActive(m_svTableVip.transform.parent, true);
            m_gridTableVip.Reposition();
            m_gridTableVip.GetComponent<UIBetterToggleGroup>().RefreshToggle();
            Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);

            // The button reads as enter-room when the player already owns a room and as
            // create-room otherwise.
            Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist(delegate (bool Exit)
            {
                if(Exit)
                {
                    m_labInviteDes.text = "进入房间";
                }
                else
                {
                    m_labInviteDes.text = "创建房间";
                }
            }, Singleton<GameMgr>.Instance().Self.Uid);

        }
        else
        {
            Utils.SetActive(m_svTable.transform.parent, true);
            // Room 1070 keeps the order in which toggles were created, room 1100 keeps the grid's
            // current sorting, and every other room sorts numerically with SortTable.
            if (m_roomId == 1070)
            {
                m_texTable.mainTexture = texList[0];
                m_gridTable.sorting = UIGrid.Sorting.None;
            }
            else if(m_roomId == 1100)
            {
                
            }
            else
            {
                m_texTable.mainTexture = texList[2];
                m_gridTable.sorting = UIGrid.Sorting.Custom;
                m_gridTable.onCustomSort = this.SortTable;
            }
            m_gridTable.Reposition();
            m_gridTable.GetComponent<UIBetterToggleGroup>().RefreshToggle();
        }

        Utils.SetActive(m_tfTableDes, m_dicTabInfo.Count > 0);

        //选中首台
        if (m_dicTabInfo.Count > 0 && m_TableTogglePool.Dic.ContainsKey(0))
        {
            // A refresh selects the remembered toggle and passes it on, so its name is parsed.
            // Otherwise the default toggle is selected and OnChangeContent gets null, which shows
            // m_FirsTableId. Room 1050 selects pool key m_FirsTableId - 1 because tables 1..n were
            // created at pool keys 0..n-1.
            if (refresh && m_TableTogglePool.Dic.ContainsKey(m_curIndex))
            {
                m_TableTogglePool.Dic[m_curIndex].state = EN_BETTER_TOGGLE_STATE.SELECT;
                OnChangeContent(m_TableTogglePool.Dic[m_curIndex].gameObject);
            }
            else
            {
                if (m_roomId == 1050)
                {
                    m_TableTogglePool.Dic[m_FirsTableId - 1].state = EN_BETTER_TOGGLE_STATE.SELECT;
                }
                else
                {
                    m_TableTogglePool.Dic[0].state = EN_BETTER_TOGGLE_STATE.SELECT;
                }
                OnChangeContent();
            }
            Utils.SetActive(m_lbTipCreaterRoom, false);
            Utils.SetActive(m_tfPeopleList, true);
        }
        else if (m_dicTabInfo.Count == 0)
        {
            // An empty list clears every seat slot and shows the create-room tip in place of the
            // seat list.
            NoRoom();
        }

        //界面Title
        string titleSpriteName = string.Empty;
        // Any room id not listed leaves the title sprite name empty.
        switch (m_roomId)
        {
            case 1050:
                titleSpriteName = "text_zzyc_00";
                break;
            case 1040:
                titleSpriteName = "text_gzzs_00";
                break;
            case 1070:
                titleSpriteName = "text_jjiaks_01";
                break;
            case 1100:
                titleSpriteName = Singleton<VersionSwitch>.Instance().IsYQS ? "text_yqs_01" : "text_yqs_02";
                break;
        }
        m_spTitle.spriteName = titleSpriteName;
    }

    /// <summary>
    /// Returns true when any table in dic has the given SelectTableId, and it scans the whole
    /// dictionary without stopping early.
    /// </summary>
    bool CheckValue(Dictionary<int, SelectRoomTableInfo> dic, int tableId)
    {
        bool have = false;
        dic.ForEach((k, v) => {
            if (v.SelectTableId == tableId)
            {
                have = true;
            }
        });
        return have;
    }

    /// <summary>
    /// Each seat item gets null table info, which hides that seat's icon parent.
    /// </summary>
    private void NoRoom()
    {
        for(int i = 0; i < userList.Length; i++)
        {
            userList[i].InitView(null, i, m_roomId);
        }
        Utils.SetActive(m_lbTipCreaterRoom, true);
        Utils.SetActive(m_tfPeopleList, false);
    }

    /// <summary>
    /// The reset to the plain text runs before the visibility and clock checks, so it happens on
    /// every tick while IsTimelimit is false. Only positive OTHERINVITEROOM seconds update the
    /// countdown, and zero leaves the last text.
    /// </summary>
    private void OnRefreshTime(object obj)
    {
        if (!IsTimelimit)
        {
            m_labTime.text = "TEXT_SELECTTAB_UI_01";
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Clock clock = obj as Clock;
        if (clock.Key != EN_CLOCK_TYPE.OTHERINVITEROOM)
        {
            return;
        }
        if(clock.leftSecond > 0)
        {
            m_labTime.text = string.Format(Localization.Get("TEXT_SELECTTAB_UI_02"), Utils.FomatTime(clock.leftSecond));
        }
    }

    /// <summary>
    /// Turns a toggle back into a dictionary key: null means m_FirsTableId, room 1050 parses the
    /// part after the underscore, and every other room parses the whole name. For example, 0_3
    /// gives key 3. The gun-rate labels show for rooms 1070 and 1100, and the time label shows for
    /// room 1050.
    /// </summary>
    private void OnChangeContent(GameObject obj = null)
    {
        string name;
        int index;
        if (obj == null)
        {
            name = m_FirsTableId.ToString();
            index = Utils.TryParseInt(name);
        }
        else
        {
            name = obj.name;
            if (m_roomId == 1050)
            {
                index = Utils.TryParseInt(name.Split('_')[1]);
            }
            else
            {
                index = Utils.TryParseInt(name);
            }
        }
        Utils.SetActive(m_labMinPao, m_roomId == 1070 || m_roomId == 1100);
        Utils.SetActive(m_labMaxPao, m_roomId == 1070 || m_roomId == 1100);
        Utils.SetActive(m_labTime, m_roomId == 1050);

        // The index must be a key of m_dicTabInfo, or the dictionary indexer throws
        // KeyNotFoundException.
        SelectRoomTableInfo tablInfo = m_dicTabInfo[index];
        InitSelect(tablInfo);
    }

    /// <summary>
    /// Only RefreshView passes refresh=true, which skips replaying the description slide.
    /// </summary>
    private void InitSelect(SelectRoomTableInfo _tableInfo, bool refresh = false)
    {
        m_tableId = _tableInfo.SelectTableId;
        for (int i = 0; i < userList.Length; i++)
        {
            userList[i].InitView(_tableInfo, i, m_roomId);
        }

        // Room 1050 asks whether the table owner's room still exists. If it does, the owner's
        // countdown is shown along with either the owner's name or a key for the player's own
        // room. If not, a tip appears and a new picker opens with freshly fetched ROOM_BOMB1050
        // data.
        if (m_roomId == 1050)
        {
            Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist(delegate (bool Exit)
            {
                if (Exit)
                {
                    m_labTime.text = string.Format(Localization.Get("TEXT_SELECTTAB_UI_02"), 
                        Utils.FomatTime(Singleton<InviteRoomMgr>.Instance().OtherLeftTime));
                    IsTimelimit = true;
                    if (_tableInfo.OwnInfo.Uid == Singleton<GameMgr>.Instance().Self.Uid.ToString())
                    {
                        m_labRoomId.text = "TEXT_SELECTTAB_UI_03";
                    }
                    else
                    {
                        m_labRoomId.text = Utils.GetTextVipName(_tableInfo.OwnInfo.Uid, _tableInfo.OwnInfo.NickName);
                    }

                    if (!refresh)
                    {
                        m_roomDesMove.Replay();
                    }
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SELECTTAB_TIP_02");
                    Singleton<RoomMgr>.Instance().GetSelectRoomData((int)EN_ROOM_TYPE.ROOM_BOMB1050, delegate (Dictionary<int, SelectRoomTableInfo> tableDic)
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView((int)EN_ROOM_TYPE.ROOM_BOMB1050, tableDic);
                    });
                }
            }, Utils.TryParseInt(_tableInfo.OwnInfo.Uid));
        }
        else if (m_roomId == 1040)
        {
            m_labRoomId.text = string.Format(Localization.Get("TEXT_FISHPOOL_01"), _tableInfo.Index);
            if (!refresh)
            {
                m_roomDesMove.Replay();
            }
        }
        else if(m_roomId == 1070)
        {
            // Room 1070 reads the gun-rate range from the battle table template keyed by
            // NuclearPaoType, while room 1100 below takes it straight from the table info.
            m_labMinPao.text = string.Format(Localization.Get("TEXT_MINGUNRATE"), TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[_tableInfo.NuclearPaoType].MinPao);
            m_labMaxPao.text = string.Format(Localization.Get("TEXT_MAXGUNRATE"), TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[_tableInfo.NuclearPaoType].MaxPao);
            m_labRoomId.text = string.Format(Localization.Get("TEXT_FISHPOOL_01"), _tableInfo.Index);

            if (!refresh)
            {
                m_roomDesMove.Replay();
            }
        }
        else if(m_roomId == 1100)
        {
            m_labMinPao.text = string.Format(Localization.Get("TEXT_MINGUNRATE"), _tableInfo.MinGunValue);
            m_labMaxPao.text = string.Format(Localization.Get("TEXT_MAXGUNRATE"), _tableInfo.MaxGunValue);
            m_labRoomId.text = _tableInfo.TableName;

            if (!refresh)
            {
                m_roomDesMove.Replay();
            }
        }
    }

    /// <summary>
    /// sort confrig is wield.as:(1_1 1_10 1_11 ...1_2 1_20)
    /// </summary>
    private int SortingMission(Transform a, Transform b)
    {
        // Names are compared numerically: a lower group comes first, and within one group a lower
        // number comes first. Equal names return 1, and a name without an underscore or with
        // non-numeric parts makes int.Parse or the index throw. For example, 1_2 sorts before
        // 1_10.
        string[] sortA = a.name.Split('_');
        string[] sortB = b.name.Split('_');
        if (int.Parse(sortA[0]) < int.Parse(sortB[0]))
        {
            return -1;
        }
        else
        {
            if(int.Parse(sortA[0]) == int.Parse(sortB[0]) && int.Parse(sortA[1]) < int.Parse(sortB[1]))
            {
                return -1;
            }
            return 1;
        }
    }

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
        // Room 1050 also stops the invite-room countdown clock when the popup is closed.
        if (m_roomId == 1050)
        {
            Clock.StopClock(EN_CLOCK_TYPE.OTHERINVITEROOM);
        }
    }

    private int SortTable(Transform a, Transform b)
    {
        // Compares plain numeric names, and equal names return -1.
        if (int.Parse(a.name) > int.Parse(b.name))
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    private void CreatInviteRoom(object obj)
    {
        // The entry limit comes from the ROOM_BOMB1050 room template.
        RoomTemplate rt = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[(int)EN_ROOM_TYPE.ROOM_BOMB1050];

        Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist(delegate (bool Exit)
        {
            if (Exit)
            {
                // When the player owns a room and is already playing in it, meaning the other
                // invite code equals their own, a tip is shown. Otherwise ownership is checked
                // again and the player joins with seat 65535. A player without a room first passes
                // the entry-limit check, and then the manager checks whether the room exists.
                if (Singleton<InviteRoomMgr>.Instance().OtherInviteCode == Singleton<InviteRoomMgr>.Instance().InviteCode && Singleton<GameMgr>.Instance().IsPlaying)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SELECTTAB_TIP_05");
                }
                else
                {
                    Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist(delegate (bool _Exit)
                    {
                        if (_Exit)
                        {
                            Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(65535, string.Empty);
                        }
                    });
                }
            }
            else
            {
                Utils.CheckLimit(rt.Limit, delegate ()
                {
                    Singleton<InviteRoomMgr>.Instance().CheckRoomExist();
                });
            }
        }, Singleton<GameMgr>.Instance().Self.Uid);
    }

    #endregion
}
