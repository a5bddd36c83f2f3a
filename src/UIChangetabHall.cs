/*
 * Handles the change-table button. A click reads the current room id from GameMgr. The public
 * rooms go through a level, VIP and cooldown check before the table change is sent through NetMgr.
 * The special rooms post a table-selection notification carrying the room id instead. Any other
 * room id does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;

//换桌脚本，换普通房间桌子和特殊房间桌子都可以
public class UIChangetabHall : MonoBehaviour
{
    void Awake ()
    {
        m_isDisable = false;

        Utils.OnClick (transform, ChangeTab, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Cooldown flag, set after each regular attempt and cleared five seconds later by
    /// DelayUnenable.
    /// </summary>
    bool m_isDisable;
    int m_curroomId;

    /// <summary>
    /// Rooms handled by ChangeTabRegular; SpecialRoomList rooms go to ChangeTabUI.
    /// </summary>
    List<int> PublicRoomList = new List<int>(){1001, 1010, 1020, 1030};
    List<int> SpecialRoomList = new List<int>(){1040, 1050, 1070};

    void ChangeTab(object obj)
    {
        m_curroomId = Singleton<GameMgr>.Instance().RoomId;

        if (PublicRoomList.Contains(m_curroomId))
        {
            ChangeTabRegular();
        }
        else if (SpecialRoomList.Contains(m_curroomId))
        {
            ChangeTabUI();
        }
    }

    void ChangeTabRegular()
    {
        if (m_isDisable)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CHANGETABLE_TIME_LIMIT");
            return;
        }

        // Both thresholds are read as localized strings and parsed to ints.
        int tableLaver = Utils.TryParseInt(Localization.Get("VALUE_CHANGETAB_LAVEL"));
        int tableVipLavel = Utils.TryParseInt(Localization.Get("VALUE_CHANGETAB_VIPLAVEL"));
        if (tableLaver > Singleton<GameMgr>.Instance().Self.Level)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_CHANGETAB_LAVELTIP"), tableLaver));
        }
        else if (tableVipLavel > Singleton<GameMgr>.Instance().Self.VIP)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_CHANGETAB_VIPLAVELTIP"), tableVipLavel));
        }
        else
        {
            MonoSingleton<NetMgr>.Instance().ChangeTab();
        }
        // The cooldown starts after every attempt that gets past the flag, including ones refused
        // for level or VIP.
        m_isDisable = true;
        // Invoke looks DelayUnenable up by name, so renaming that method stops the cooldown from
        // ever clearing.
        Invoke("DelayUnenable", 5);
    }

    void DelayUnenable()
    {
        m_isDisable = false;
    }

    void ChangeTabUI()
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, m_curroomId);
    }
}
