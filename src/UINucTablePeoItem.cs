/*
 * Fills one seat slot of a selected table and handles clicks on its join button. InitView takes
 * the table info and a seat index. It shows the seated player's face, VIP icon and VIP level when
 * the table's per-seat dictionary has an entry for that index, and it wires the join button. A
 * click runs OnJoinNuclearWar, which refuses taken seats and applies per-room checks such as carry
 * energy, gun level, robot tables or an entry limit. It then reaches OnJoinRoom, which sends the
 * join or sit-down request for the table, seat and room id that InitView stored, so InitView must
 * run before any click.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UINucTablePeoItem : MonoBehaviour {


    [NguiBufField(0)]
    private UISprite m_spPeoIcon;
    [NguiBufField(1)]
    private UILabel m_labPeoName;
    [NguiBufField(2)]
    private Transform m_tfJoin;
    [NguiBufField(3)]
    private UISprite m_spVipIcon;
    [NguiBufField(4)]
    private UILabel m_vipLevelNum;

    /// <summary>
    /// True when the seat has no player. It is set only when table info is present, and
    /// OnJoinNuclearWar checks it first so that a taken seat is refused.
    /// </summary>
    private bool m_IsNull;
    private int m_nuclearPaoType;
    private int m_tableId;
    /// <summary>
    /// 是否有机器人
    /// </summary>
    private bool m_isRobot;
    private int m_index;
    /// <summary>
    /// 座位玩家
    /// </summary>
    SelectRoomTableUseInfo m_userInfo;
    SelectRoomTableInfo m_tableInfo;
    int m_roomId;
    private ulong m_minGunValue;
    private ulong m_maxGunValue;

    public void InitView(SelectRoomTableInfo tableInfo, int index, int roomId)
    {
        // Runs before every tagged field is used, because the lines below read the sprites, labels
        // and join transform.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_roomId = roomId;
        m_tableInfo = tableInfo;
        // The gun range is copied only for room 1100, and only when table info exists.
        if(m_roomId == 1100 && tableInfo != null)
        {
            m_minGunValue = (ulong)tableInfo.MinGunValue;
            m_maxGunValue = (ulong)tableInfo.MaxGunValue;
        }
        if(m_tableInfo != null)
        {
            // A missing dictionary entry for this index means an empty seat. m_userInfo is then
            // null, so the face, VIP icon and VIP level are hidden below.
            m_userInfo = m_tableInfo.TableUseListDic.ContainsKey(index) ? m_tableInfo.TableUseListDic[index] : null;
            m_IsNull = m_userInfo == null;
            
            m_nuclearPaoType = m_tableInfo.NuclearPaoType;
            m_tableId = m_tableInfo.SelectTableId;
            m_isRobot = m_tableInfo.IsRobotTable;
            Utils.SetActive(m_spPeoIcon.transform, m_userInfo != null);
            Utils.SetActive(m_spVipIcon, m_userInfo != null);
            Utils.SetActive(m_vipLevelNum, m_userInfo != null);
            // The join button is wired only in the branch where table info exists.
            Utils.OnClick(m_tfJoin, OnJoinNuclearWar, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            if (m_userInfo != null)
            {
                m_spVipIcon.spriteName = Utils.GetVipIcon(m_userInfo.Vip);
                m_vipLevelNum.text = m_userInfo.Vip.ToString();
                m_spPeoIcon.spriteName = Utils.GetFaceId(m_userInfo.FaceId);
            }
        }
        else
        {
            // With no table at all, the face icon's parent object is hidden, which hides
            // everything under it rather than only the icon.
            Utils.SetActive(m_spPeoIcon.transform.parent, false);
        }
        // The seat index is stored after both branches, and OnJoinRoom sends it as the seat
        // number.
        m_index = index;
    }

    /// <summary>
    /// Sends the join request for the stored table and seat, choosing the branch by m_roomId. A
    /// room id other than 1040, 1050, 1070 or 1100 sends nothing.
    /// </summary>
    private void OnJoinRoom()
    {
        
        if(m_roomId == 1050)
        {
            // The owner uid is compared as a string with the player's uid. The owner sets the
            // invite code and requests the seat directly, while anyone else gets the invite input
            // view, which receives the seat and the table's invite code.
            if (m_tableInfo.OwnInfo.Uid == Singleton<GameMgr>.Instance().Self.Uid.ToString())
            {
                Singleton<InviteRoomMgr>.Instance().InviteCode = m_tableInfo.InviteCode;
                Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(m_index, string.Empty);
            }
            else
            {
                MonoSingleton<UIMgr>.Instance().OpenInviteRoomInputNo(string.Empty, m_index, m_tableInfo.InviteCode);
            }
        }
        else
        {
            // These values are copied to locals so the quit callback below uses them rather than
            // the fields, which a later InitView on this item could overwrite before the callback
            // runs.
            int curTabelId = m_tableId;
            int curindex = m_index;//临时变量存储台子id
            if (m_roomId == 1040)
            {
                MonoSingleton<NetMgr>.Instance().RequestSitdown(1040, null, m_tableId, m_tableInfo.GameFrameId, -1, string.Empty, m_index);
            }
            else if(m_roomId == 1070)
            {
                // Quits the current room first and sends the sit-down request only in the quit
                // callback.
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(() =>
                {
                    Singleton<NuclearWarMgr>.Instance().RequestSitdown(curTabelId, curindex);
                }, true);
            }
            else if(m_roomId == 1100)
            {
                // Room 1100 checks the carry limit against current nuclear energy first and the
                // VIP level second, and either failure shows a pop and returns. For example,
                // CarryLimit 1,000,000 with energy 400,000 opens the convert panel and shows
                // 1,000,000 in the message.
                if((ulong)m_tableInfo.CarryLimit > Singleton<GameMgr>.Instance().Self.NuclearEnergy)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
                    string noticePlayer = Localization.Get("TEXT_UTILSLIMIT_11") + Utils.FormartGoldNum(m_tableInfo.CarryLimit);
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(noticePlayer);
                    return;
                }

                if(m_tableInfo.VipLimit > (int)Singleton<GameMgr>.Instance().Self.VIP)
                {
                    string noticePlayer = Localization.Get("TEXT_UTILSLIMIT_02") + m_tableInfo.VipLimit;
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(noticePlayer);
                    return;
                }

                Singleton<CashCowMgr>.Instance().RequestSitdown(curTabelId, curindex);
            }
        }
    }

    /// <summary>
    /// Click handler that validates the seat and the rules for each room, then reaches OnJoinRoom
    /// in one of three ways: directly, through an entry-limit check, or after quitting a running
    /// game.
    /// </summary>
    private void OnJoinNuclearWar(object obj)
    {
        if (!m_IsNull)
        {
            // The pop text tells the player that the seat is taken and asks them to pick another.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("该座位有人，请重新换座");
            return;
        }

        if (m_roomId == 1070)
        {
            // Each item with id 4021 counts as 5,000,000 extra energy. For example, 3 items add
            // 15,000,000 to the current nuclear energy before the total is compared with the table
            // template's carry limit.
            int count = Singleton<Bag>.Instance().GetItemNum(4021);
            ulong enegry = (ulong)count * 5000000;
            //携带上限
            if ((ulong)TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[m_tableInfo.NuclearPaoType].CarryLimit > Singleton<GameMgr>.Instance().Self.NuclearEnergy + enegry)
            {
                // Not enough energy even with the items, so the convert panel opens and the
                // template's limit is shown.
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
                string noticePlayer = Localization.Get("TEXT_UTILSLIMIT_11") + TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[m_tableInfo.NuclearPaoType].CarryLimit;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(noticePlayer);
                return;
            }
            //炮等级不足
            if (TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().GunLevel].PowerMultiply < TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[m_nuclearPaoType].MinPao)
            {
                // The current gun level's PowerMultiply is below the table's MinPao, so the tip
                // shows that minimum.
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_SELECTTAB_TIP_03"),
                    TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[m_nuclearPaoType].MinPao));
                return;
            }
            //机器人
            if (m_isRobot)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SELECTTAB_TIP_04");
                return;
            }
        }
        else if(m_roomId == 1050)
        {
            // In room 1050, a player who is not the table owner passes CheckLimit with the room
            // template's limit, and OnJoinRoom runs in its callback, while the owner joins at
            // once. The later 1070/1040 and 1100 branches don't match 1050, so nothing more runs.
            RoomTemplate tem = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_roomId];
            if(m_tableInfo.OwnInfo.Uid != Singleton<GameMgr>.Instance().Self.Uid.ToString())
            {
                Utils.CheckLimit(tem.Limit, delegate ()
                {
                    OnJoinRoom();
                    return;
                });

            }
            else
            {
                OnJoinRoom();
                return;
            }
        }

        // Room 1070 reaches this point only after passing the three checks above, while room 1040
        // has no checks. If a game is in progress, the player quits it first, joins in the quit
        // callback, and the table-switch notice is sent.
        if (m_roomId == 1070 || m_roomId == 1040)
        {
            //是否在玩

            if (Singleton<GameMgr>.Instance().IsPlaying)
            {
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(() =>
                {
                    OnJoinRoom();

                }, true);
                Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable);
            }
            else
            {
                OnJoinRoom();
            }
        }
        else if(m_roomId == 1100)
        {
            // Room 1100 runs its carry and VIP checks inside OnJoinRoom.
            OnJoinRoom();
        }
    }

}
