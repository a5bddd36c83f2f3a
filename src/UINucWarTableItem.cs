/*
 * Fills one table entry in a room-selection list: a label naming the table, four seat slots
 * showing an occupant's face or an empty placeholder, and a turret icon in nuclear-weapon rooms.
 * InitView stores the table id, room type and index, and Refresh later reruns InitView with them
 * for the entry whose SelectTableId matches. The room type also picks which scroll view the
 * entry's UIDragScrollView drags, so VIP and normal entries each scroll their own container.
 */
using UnityEngine;
using FrameWork;
using System.Collections.Generic;

// 座位项  
public class UINucWarTableItem : MonoBehaviour
{
    // 输赢界面的
    public UILabel m_labRank_B;
    public UILabel m_labRank_Y;
    public UISprite[] m_sprite_B;
    public UISprite[] m_sprite_Y;

    // 位置上头像
    public UISprite[] m_spIcon_B;
    public UISprite[] m_spIcon_Y;

    // 炮台ICON
    public UISprite m_spPaoTaiIcon;

    private UIDragScrollView sc_drag = null;
    public UIScrollView sc = null;
    public UIScrollView vip_sc = null;

    private int m_tableId = 0;
    private int m_roomId = 0;

    private int m_index = 0;

    public Transform InviteSelfBg0;
    public Transform InviteSelfBg1;
    public Transform NormalBg0;
    public Transform NormalBg1;

    void Awake()
    {
        sc_drag = transform.GetComponent<UIDragScrollView>();
    }

    /// <summary>
    /// Only the entry whose SelectTableId equals the table this item last showed is redrawn; with
    /// no match nothing changes, and before any InitView the stored id is 0.
    /// </summary>
    public void Refresh(Dictionary<int, SelectRoomTableInfo> tableDic)
    {
        Utils.ForEach(tableDic, delegate (int k, SelectRoomTableInfo v)
        {
            var info = v;
            if (info.SelectTableId == m_tableId)
            {
                InitView(m_roomId, info, m_index);
            }
        });
    }

    public void InitView(int rt, SelectRoomTableInfo tableInfo, int Id)
    {
        // The turret icon shows only in NUCLEARWEAPONS rooms; room types outside the four branches
        // below keep the labels and drag target an earlier call set.
        Utils.SetActive(m_spPaoTaiIcon, rt == (int)EN_ROOM_TYPE.NUCLEARWEAPONS);

        m_tableId = tableInfo.SelectTableId;
        m_roomId = rt;
        m_index = Id;

        // Backgrounds go back to the normal pair first so a repeated call starts clean; only a VIP
        // table owned by the local player switches to the invite pair.
        Utils.SetActive(InviteSelfBg0, false);
        Utils.SetActive(InviteSelfBg1, false);
        Utils.SetActive(NormalBg0, true);
        Utils.SetActive(NormalBg1, true);

        //显示初始化用户名
        if (rt == (int)EN_ROOM_TYPE.ROOM_BOMB1050)//VIP场
        {
            // Ownership is tested by comparing OwnInfo.Uid with the local player's Uid converted
            // to a string.
            if (tableInfo.OwnInfo.Uid == Singleton<GameMgr>.Instance().Self.Uid.ToString())
            {
                m_labRank_B.text = m_labRank_Y.text = string.Empty;

                Utils.SetActive(InviteSelfBg0, true);
                Utils.SetActive(InviteSelfBg1, true);

                Utils.SetActive(NormalBg0, false);
                Utils.SetActive(NormalBg1, false);
            }
            else
            {
                m_labRank_B.text = m_labRank_Y.text = Utils.GetTextVipName(tableInfo.OwnInfo.Uid, tableInfo.OwnInfo.NickName);
            }

            sc_drag.scrollView = vip_sc;
        }
        else if (rt == (int)EN_ROOM_TYPE.NUCLEARWEAPONS_DAYI)//大奖赛
        {
            m_labRank_B.text = m_labRank_Y.text = string.Format(Localization.Get("TEXT_FISHPOOL_01"), Id);

            sc_drag.scrollView = sc;
        }
        else if (rt == (int)EN_ROOM_TYPE.NUCLEARWEAPONS)//核弹 
        {
            m_spPaoTaiIcon.spriteName = TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[tableInfo.NuclearPaoType].TypeName;

            m_labRank_B.text = m_labRank_Y.text = string.Format(Localization.Get("TEXT_FISHPOOL_01"), Id);

            sc_drag.scrollView = sc;
        }
        else if(rt == (int)EN_ROOM_TYPE.NUCLEARWEAPONS3_DAYI)//大奖赛3
        {
            m_labRank_B.text = m_labRank_Y.text = tableInfo.TableName;

            sc_drag.scrollView = sc;
        }

        // Seats are keyed 0 to 3 in TableUseListDic, and a null or empty dictionary marks every
        // seat empty. Each of the four sprite and icon arrays must hold at least four entries.
        bool empty = tableInfo.TableUseListDic == null || tableInfo.TableUseListDic.Count == 0;
        for (int i = 0; i < 4; i++)
        {
            if (empty || !tableInfo.TableUseListDic.ContainsKey(i))
            {
                m_sprite_Y[i].spriteName = m_sprite_B[i].spriteName = "img_hbzc_09";

                // On a VIP table owned by the local player, empty seats get a different B-sprite
                // tint; the Y-sprite tint is the same for every table.
                bool currentSelfBg = rt == (int)EN_ROOM_TYPE.ROOM_BOMB1050 
                                  && tableInfo.OwnInfo.Uid == Singleton<GameMgr>.Instance().Self.Uid.ToString();
                m_sprite_B[i].color = currentSelfBg ? NGUIMath.HexToColor(0xAA8FE9FF) : NGUIMath.HexToColor(0x6ACFE2FF);
                m_sprite_Y[i].color = NGUIMath.HexToColor(0xC46415FF);

                Utils.SetActive(m_spIcon_B[i], false);
                Utils.SetActive(m_spIcon_Y[i], false);
            }
            else
            {
                if (tableInfo.TableUseListDic != null && tableInfo.TableUseListDic.ContainsKey(i))
                {
                    m_spIcon_B[i].spriteName = Utils.GetFaceId(tableInfo.TableUseListDic[i].FaceId);
                    m_spIcon_Y[i].spriteName = Utils.GetFaceId(tableInfo.TableUseListDic[i].FaceId);
                }

                Utils.SetActive(m_spIcon_B[i], true);
                Utils.SetActive(m_spIcon_Y[i], true);
            }

            m_sprite_B[i].MakePixelPerfect();
            m_sprite_Y[i].MakePixelPerfect();
        }
    }
}
